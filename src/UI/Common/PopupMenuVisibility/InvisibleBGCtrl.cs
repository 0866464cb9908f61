/*
 * Click catcher for popup menus: any pointer click on it calls hide() on the MenuVisibilityCtrl it
 * was linked to.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace JALNERO.UI.Common.PopupMenuVisibility
{
    [RequireComponent(typeof(RectTransform))]
    public class InvisibleBGCtrl : MonoBehaviour, IPointerClickHandler
    {
        private MenuVisibilityCtrl _parentCtrl;

        public void Awake()
        {

        }

        /// <summary>
        /// MenuVisibilityCtrl.show calls this right after instantiating the background, before any
        /// click can arrive.
        /// </summary>
        public void setParentCtrl(MenuVisibilityCtrl ctrl)
        {
            _parentCtrl = ctrl;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _parentCtrl.hide();
        }
    }
}
