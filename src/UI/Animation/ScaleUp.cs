/*
 * Scales an element vertically from zero height to full height and back, tweening localScale over
 * 0.32 s on unscaled time. On every tween step it forces an immediate layout rebuild of a
 * ContentSizeFitter found at or above the element. off() disables the buttons, marks the object
 * for death when asked, and destroys the container once the collapse finishes. UIController calls
 * these methods through IAnimatable.
 */
using UnityEngine;
using UnityEngine.UI;
using JALNERO.UI.Animation;

namespace JALNERO.UI.Animation
{
    public partial class ScaleUp : IAnimatable
    {
        public RectTransform referenceItem;
        public Glide.Tweener tweener;
        public bool markedForDeath = false;
        public bool doStartEffect = false;
        public UnityEngine.UI.Button[] buttonComponents;
        /// <summary>
        /// Always this GameObject, set in Awake, so an exit with destroy removes the object itself.
        /// </summary>
        private GameObject container;
        public ContentSizeFitter contentSizeFitter;

        void Awake()
        {
            container = gameObject;
            if (referenceItem == null)
                referenceItem = gameObject.GetComponent<RectTransform>();
            _rectTransform = gameObject.GetComponent<RectTransform>();
            _defaultPosition = _rectTransform.anchoredPosition;
            if (contentSizeFitter == null)
                contentSizeFitter = gameObject.GetComponentInParent<ContentSizeFitter>(true);
            tweener = new Glide.Tweener();
            buttonComponents = referenceItem.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>();
            // Runs after the tweener and buttons exist, because on() needs the tweener.
            if (doStartEffect) { on(); }
        }

        void Update()
        {
            tweener.Update(Time.unscaledDeltaTime);
            tweener.Resume();
        }

        public void on()
        {
            // Y scale is zeroed first, so each on() starts fully collapsed.
            referenceItem.localScale = new Vector3(1, 0, 1);
            GlideUtils.GlideVector3.TweenVector3(tweener, referenceItem, "localScale", new Vector3(1, 1, 1), 0.32f)
                .OnUpdate(() =>
                {
                    if (contentSizeFitter != null)
                    {
                        // Rebuilds the fitter's layout immediately on every tween step rather than
                        // waiting for Unity's next layout pass.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(contentSizeFitter.GetComponent<RectTransform>());
                    }
                });
        }

        public void off(bool destroy = true)
        {
            deactivate();
            if (destroy)
            {
                markedForDeath = true;
            }
            GlideUtils.GlideVector3.TweenVector3(tweener, referenceItem, "localScale", new Vector3(1, 0, 1), 0.32f)
                .OnUpdate(() =>
                {
                    if (contentSizeFitter != null)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(contentSizeFitter.GetComponent<RectTransform>());
                    }
                }).OnComplete(() =>
                {
                    // Reads the field rather than the argument. After an earlier off(true), a
                    // later off(false) still ends in destruction.
                    if (markedForDeath)
                    {
                        Destroy(getContainer());
                    }
                });

        }

        public bool isMarkedForDeath()
        {
            return markedForDeath;
        }

        public bool startEffect()
        {
            return doStartEffect;
        }

        public void deactivate()
        {
            for (int i = 0; i < buttonComponents.Length; i++)
            {
                buttonComponents[i].interactable = false;
            }
        }

        public GameObject getContainer()
        {
            return container;
        }
    }
}
