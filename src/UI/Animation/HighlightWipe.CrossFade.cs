/*
 * Puts f on the crossFade group's alpha, while clicks and raycasts follow the interactable field
 * alone, so the group still takes them at alpha 0.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI.Animation
{
    public partial class HighlightWipe : MonoBehaviour
    {
        private CanvasGroup crossFade;
        public bool interactable = true;

        public void UpdateAlpha(float f)
        {
            crossFade.alpha = f;
            crossFade.interactable = interactable;
            crossFade.blocksRaycasts = interactable;

        }
    }
}
