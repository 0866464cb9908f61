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

    }
}
