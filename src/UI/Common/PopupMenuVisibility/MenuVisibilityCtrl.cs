using JALNERO.UI.Animation;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


namespace JALNERO.UI.Common.PopupMenuVisibility
{
    [RequireComponent(typeof(Fade))]
    public partial class MenuVisibilityCtrl : MonoBehaviour
    {
        /// <summary>
        /// Background prefab for the popup. A Fade is required on the same object.
        /// </summary>
        [SerializeField]
        private GameObject _invisibleBGPrefab;

        private GameObject _invisibleBG;

        /// <summary>
        /// Puts the background just behind the menu, so a click anywhere else closes it, and shows
        /// the menu.
        /// </summary>
        public void show()
        {
            _invisibleBG = Instantiate(_invisibleBGPrefab, transform.parent);
            _invisibleBG.transform.SetSiblingIndex(transform.GetSiblingIndex());
            _invisibleBG.GetComponent<InvisibleBGCtrl>().setParentCtrl(this);
            GetComponent<Fade>().UpdateAlpha(1);
        }

        public void hide()
        {
            Destroy(_invisibleBG);
            GetComponent<Fade>().UpdateAlpha(0);
        }

    }
}
