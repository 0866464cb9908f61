/*
 * Check UIController's static helpers: loading size and effect icons, registering root panels and
 * switching among them, cloning templates beside themselves, and removing buttons. Calling init or
 * tacticalInit a second time neither reloads the icons nor duplicates the panels.
 */
using JALNERO.UI;
using JALNERO.UI.Animation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace JALNERO.Tests
{
    public class UIControllerTests : SceneTest
    {
        [Fact]
        public void init_loads_the_size_and_stat_icons_once()
        {
            // Calling init twice gives back the same Sprite, so the second call does not reload
            // the icons.
            UIController.init();
            Sprite heavy = UIController.getSizeIcon("Heavy");
            UIController.init();

            Assert.Equal("heavy", heavy.name);
            Assert.Same(heavy, UIController.getSizeIcon("Heavy"));
            Assert.Equal("stationSize", UIController.getSizeIcon("Station").name);
            // Frigate and null both get the medium icon.
            Assert.Equal("medium", UIController.getSizeIcon("Frigate").name);
            Assert.Equal("medium", UIController.getSizeIcon(null).name);
            // Effect keys can share one sprite: hull and hullBuff both map to armour.
            Assert.Equal("armour", UIController.effectIcons["hull"].name);
            Assert.Equal("armour", UIController.effectIcons["hullBuff"].name);
            Assert.Equal("resources", UIController.effectIcons["cost"].name);
        }

        [Fact]
        public void tacticalInit_registers_every_root_panel_and_shows_only_the_game_UI()
        {
            GameObject canvas = new GameObject("Canvas_Game", typeof(RectTransform));
            GameObject gameUI = Child("RootPanel_GameUI", canvas, typeof(RootPanel));
            GameObject map = Child("RootPanel_Map", canvas, typeof(RootPanel));
            // The map panel starts inactive yet is still registered, so the panel search includes
            // inactive objects.
            map.SetActive(false);

            UIController.tacticalInit();
            Assert.Equal(2, UIController.rootPanels.Count);
            Assert.True(gameUI.activeSelf);
            Assert.False(map.activeSelf);
            UIController.activateRootPanel("RootPanel_Map");
            Assert.False(gameUI.activeSelf);
            Assert.True(map.activeSelf);
            // An unknown name deactivates every panel and activates none.
            UIController.activateRootPanel("Nowhere");
            Assert.False(gameUI.activeSelf);
            Assert.False(map.activeSelf);

            gameUI.SetActive(true);
            // A second tacticalInit leaves two entries, not four.
            UIController.tacticalInit();
            Assert.Equal(2, UIController.rootPanels.Count);
        }

        [Fact]
        public void createFromTemplate_makes_a_separate_clone_beside_the_template_that_fades_in()
        {
            GameObject list = new GameObject("List", typeof(RectTransform));
            GameObject template = Element();
            template.transform.SetParent(list.transform, false);
            template.AddComponent<Fade>();

            // The clone lands under the template's parent, active, and its Fade points at the
            // clone, not the template; its images fade from 0 to 1 over 0.32 s while the
            // template's stay at 1.
            GameObject clone = UIController.createFromTemplate(template);
            Assert.True(clone.transform.parent == list.transform);
            Assert.True(clone.activeSelf);
            Assert.Same(clone.transform, clone.GetComponent<Fade>().referenceItem);
            Image[] images = clone.GetComponentsInChildren<Image>();
            Assert.Equal(2, images.Length);
            Assert.All(images, i => Assert.Equal(0, i.color.a));
            Play(2, 0.16f);
            Assert.All(images, i => Assert.Equal(1, i.color.a));
            Assert.All(template.GetComponentsInChildren<Image>(), i => Assert.Equal(1, i.color.a));
        }

        [Fact]
        public void An_inactive_clone_animates_nothing_and_the_generic_form_returns_the_clones_component()
        {
            GameObject template = Element();
            Fade templateFade = template.AddComponent<Fade>();

            // Passing false leaves the clone inactive, so its Fade plays nothing and its images
            // keep alpha 1.
            GameObject hidden = UIController.createFromTemplate(template, false);
            Host.PlayFrame(0.16f);
            Assert.False(hidden.activeSelf);
            Assert.All(hidden.GetComponentsInChildren<Image>(true), i => Assert.Equal(1, i.color.a));
            Fade fade = UIController.createFromTemplate<Fade>(template);
            Assert.NotSame(templateFade, fade);
            Assert.True(fade.gameObject.activeSelf);
        }

        [Fact]
        public void removeButton_fades_an_animated_button_out_once_and_destroys_a_plain_one_at_once()
        {
            GameObject button = Element();
            button.AddComponent<Fade>().container = button;
            Image image = button.GetComponent<Image>();

            // The fade blocks the button at once; a second removeButton at 0.16 s does not restart
            // it, since alpha at 0.24 s is 0.25, that is 1 - 0.24 / 0.32, and the button is gone
            // at 0.32 s.
            UIController.removeButton(button);
            Assert.False(button.GetComponent<Button>().interactable);
            Play(2, 0.08f);
            UIController.removeButton(button);
            Host.PlayFrame(0.08f);
            Assert.Equal(0.25f, image.color.a, 3);
            Host.PlayFrame(0.08f);
            Assert.True(button == null);

            GameObject plain = new GameObject("Plain", typeof(Button));
            // With no Fade on it, the button is destroyed at once.
            UIController.removeButton(plain);
            Assert.True(plain == null);
        }
    }
}
