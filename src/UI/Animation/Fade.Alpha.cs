using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI.Animation
{
    [RequireComponent(typeof(CanvasGroup))]
    public partial class Fade : MonoBehaviour
    {
        private float alpha;

        /// <summary>
        /// Stores the alpha, then calls UpdateState so the new value takes effect.
        /// </summary>
        public void UpdateAlpha(float a)
        {
            alpha = a;
            UpdateState();
        }

        /// <summary>
        /// Puts alpha on the CanvasGroup, which takes clicks only while alpha is above 0.
        /// </summary>
        private void UpdateState()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = alpha;
            group.interactable = alpha > 0;
            group.blocksRaycasts = alpha > 0;
        }

    }
}
