using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI.Animation
{
    [RequireComponent(typeof(CanvasGroup))]
    public partial class Fade : MonoBehaviour
    {
        /// <summary>
        /// Stores the alpha, then calls UpdateState so the new value takes effect.
        /// </summary>
        public void UpdateAlpha(float a)
        {
            alpha = a;
            UpdateState();
        }

    }
}
