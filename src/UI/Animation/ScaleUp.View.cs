/*
 * Scales the anchored position from zero at f 0 to _defaultPosition at f 1, then hands the same f
 * to Fade as the alpha.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI.Animation
{
    [RequireComponent(typeof(RectTransform))]
    public partial class ScaleUp : Fade
    {
        private RectTransform _rectTransform;
        private Vector3 _defaultPosition;

        public void UpdateView(float f)
        {
            _rectTransform.anchoredPosition = _defaultPosition * f;
            base.UpdateAlpha(f);
        }
    }
}
