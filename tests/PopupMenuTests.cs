/*
 * Check that MenuVisibilityCtrl.show puts a click-catching background from its prefab under the
 * menu's canvas, and that clicking it hides the menu and removes the background.
 */
using JALNERO.UI.Common.PopupMenuVisibility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace JALNERO.Tests
{
    public class PopupMenuTests : SceneTest
    {
        [Fact]
        public void show_puts_a_background_behind_the_menu_and_a_click_on_it_hides_the_menu()
        {
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
            Child("Panel", canvas);
            GameObject menu = Child("Menu", canvas, typeof(MenuVisibilityCtrl));
            MenuVisibilityCtrl ctrl = menu.GetComponent<MenuVisibilityCtrl>();
            SetSerialized(ctrl, "_invisibleBGPrefab", new GameObject("Background", typeof(InvisibleBGCtrl)));
            CanvasGroup group = menu.GetComponent<CanvasGroup>();

            // Two rounds show that a second show after hiding makes one fresh background and that
            // the earlier one is gone.
            for (int round = 0; round < 2; round++)
            {
                ctrl.show();
                InvisibleBGCtrl background = Assert.Single(canvas.GetComponentsInChildren<InvisibleBGCtrl>());
                Assert.True(background.transform.parent == canvas.transform);
                // The background sits just before the menu among the canvas's children, so it
                // draws behind the menu but over the panel.
                Assert.Equal(menu.transform.GetSiblingIndex() - 1, background.transform.GetSiblingIndex());
                Assert.Equal(1, group.alpha);
                Assert.True(group.interactable);

                ((IPointerClickHandler)background).OnPointerClick(new PointerEventData());
                Assert.Equal(0, group.alpha);
                Assert.False(group.interactable);
                Assert.False(group.blocksRaycasts);
                Assert.True(background == null);
            }
        }
    }
}
