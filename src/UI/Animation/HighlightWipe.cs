/*
 * Covers an element with a light grey bar that sweeps across it, and swaps the element's own
 * images and texts on or off at the midpoint of the sweep. Awake builds the bar as a child object
 * that stretches over the element and starts with zero x scale. on() hides the content, grows the
 * bar from the left edge, and then flips the pivot to the right so the bar shrinks toward the
 * right edge while fading, with the content shown again. off() runs the same sweep in reverse
 * order: it shows the content, disables the buttons, hides the content under the full bar, and can
 * destroy the container at the end. Tweens advance on unscaled time.
 */
using Glide;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALNERO.UI.Animation;

namespace JALNERO.UI.Animation
{
    public partial class HighlightWipe : MonoBehaviour, IAnimatable
    {
        /// <summary>
        /// Transform and Image of the generated wipe bar, not of the element being animated.
        /// </summary>
        private RectTransform rt;
        private UnityEngine.UI.Image im;
        
        /// <summary>
        /// Set in Awake to this object's transform if unassigned. getContainer falls back to its
        /// GameObject.
        /// </summary>
        private RectTransform referenceItem;
        private Tweener tweener;

        private UnityEngine.UI.Button[] buttonComponents;
        private bool markedForDeath = false;
        /// <summary>
        /// Renderers to hide and show, rebuilt by updateRendererLists. The bar's own image is
        /// always left out.
        /// </summary>
        private List<Image> imageComponents = new List<Image>();
        private List<UnityEngine.UI.Text> textComponents = new List<UnityEngine.UI.Text>();
        /// <summary>
        /// The grow phase uses half of this, 0.08 s. The shrink phase takes the full 0.16 s in
        /// on(), but only 0.08 s in off().
        /// </summary>
        private float duration = 0.16f;
        public bool doStartEffect = false;
        /// <summary>
        /// When true, on() collects the renderers again at the midpoint, so children added during
        /// the first half are also shown.
        /// </summary>
        public bool updateRenderersDuringEffect = false;
        public GameObject container;

        private UnityEngine.UI.Image[] arrImageComponents;
        private UnityEngine.UI.Text[] arrTextComponents;


        /// <summary>
        /// Runs on every activation, not just the first, so re-enabling the object replays the
        /// entry wipe.
        /// </summary>
        void OnEnable()
        {
            if (doStartEffect) { on(); }
        }


        void Awake()
        {
            if (referenceItem == null)
                referenceItem = (RectTransform)transform;
            if (crossFade == null)
                crossFade = GetComponent<CanvasGroup>();
            tweener = new Tweener();
            GameObject g = new GameObject();
            g.name = "Wipe effect";
            g.transform.parent = transform;
            rt = g.AddComponent<RectTransform>();
            LayoutElement l = g.AddComponent<LayoutElement>();
            // Ignoring layout keeps parent layout groups from moving or resizing the bar.
            l.ignoreLayout = true;
            rt.pivot = new Vector2 (0, 0);
            rt.anchorMin = new Vector2(0, 0);
            // Anchors stretched to the parent make the bar cover the element. A sizeDelta of (1,1)
            // adds one unit in each direction, and x scale 0 keeps the bar invisible until a sweep
            // starts.
            rt.anchorMax = new Vector2(1, 1);
            rt.sizeDelta = new Vector2(1, 1);
            rt.localScale = new Vector3(0, 1, 1);
            // Offsets by the parent's pivot so the bar's pivot lands on the parent's bottom-left
            // corner. For a 200x50 parent with pivot (0.5,0.5), the position is (-100,-25).
            rt.localPosition = new Vector2(-referenceItem.pivot.x * referenceItem.rect.width, -referenceItem.pivot.y * referenceItem.rect.height);
            im = g.AddComponent<Image>();
            // Opaque light grey. init resets it on each run because on() fades the alpha to zero.
            im.color = new Color (0.8f, 0.8f, 0.8f, 1);
        }


        void Update()
        {
            tweener.Update(Time.unscaledDeltaTime);
            tweener.Resume();
        }

        private void init()
        {
            // Renderers and buttons are collected again on every run, so content that changed
            // since Awake is included.
            updateRendererLists();
            buttonComponents = gameObject.GetComponentsInChildren<UnityEngine.UI.Button>();
            im.color = new Color(0.8f, 0.8f, 0.8f, 1);
        }

        private void updateRendererLists()
        {
            imageComponents.Clear();
            textComponents.Clear();
            // Passing true includes inactive children, so their renderers are toggled too.
            arrImageComponents = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>(true);
            arrTextComponents = gameObject.GetComponentsInChildren<UnityEngine.UI.Text>(true);

            for (int i = 0; i < arrImageComponents.Length; i++)
            {
                // Leaves out the bar's own image, so hiding the content never hides the wipe
                // itself.
                if (arrImageComponents[i] != im)
                {
                    imageComponents.Add(arrImageComponents[i]);
                }
            }
            for (int i = 0; i < arrTextComponents.Length; i++)
            {
                textComponents.Add(arrTextComponents[i]);
            }
        }

        public void on()
        {
            // rt exists only after Awake, so before that on() does nothing.
            if (rt != null)
            {
                init();
                wipePrepareFirst();
                hideRenderers();
                // First half: with the pivot on the left, x scale grows from 0 to 1 over 0.08 s
                // and the bar covers the element from left to right.
                GlideUtils.GlideVector3.TweenVector3(tweener, rt, "localScale", new Vector3(1, 1, 1), duration / 2).OnComplete(() =>
                {
                    // Second half: with the pivot on the right, the bar shrinks toward the right
                    // edge and fades out, uncovering content that is enabled at this moment.
                    wipePrepareSecond();
                    GlideUtils.GlideVector3.TweenVector3(tweener, rt, "localScale", new Vector3(0, 1, 1), duration);
                    GlideUtils.GlideColor.TweenColor(tweener, im, "color", new Color(0.8f, 0.8f, 0.8f, 0), duration);
                    if (updateRenderersDuringEffect) { updateRendererLists(); }
                    showRenderers();
                });
            }
        }

        public void off(bool destroy = true)
        {
            init();
            wipePrepareFirst();
            // Content stays visible at first, so the bar sweeps over it before it disappears.
            showRenderers();
            deactivate();
            if (destroy)
            {
                markedForDeath = true;
            }
            GlideUtils.GlideVector3.TweenVector3(tweener, rt, "localScale", new Vector3(1, 1, 1), duration / 2).OnComplete(() =>
            {
                wipePrepareSecond();
                // The final shrink lasts duration/2. Its completion callback destroys the
                // container when destroy was requested.
                GlideUtils.GlideVector3.TweenVector3(tweener, rt, "localScale", new Vector3(0, 1, 1), duration/2).OnComplete(() =>
                {
                    if (destroy)
                    {
                        Destroy(getContainer());
                    }
                });
                // Runs right after the shrink is scheduled, while the bar still fully covers the
                // element, so the content vanishes behind it.
                hideRenderers();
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

        public void wipePrepareFirst()
        {
            // Scaling happens about the pivot. With pivot x at 0, a growing x scale extends
            // rightward from the left edge.
            rt.pivot = new Vector2(0, 0);
            rt.localScale = new Vector3(0, 1, 1);
        }

        public void wipePrepareSecond()
        {
            // With pivot x at 1 and full scale, reducing x scale pulls the bar back toward the
            // right edge.
            rt.pivot = new Vector2(1, 0);
            rt.localScale = new Vector3(1, 1, 1);
        }

        public void hideRenderers()
        {
            for (int i = 0; i < imageComponents.Count; i++)
            {
                imageComponents[i].enabled = false;
            }
            for (int i = 0; i < textComponents.Count; i++)
            {
                textComponents[i].enabled = false;
            }
        }

        public void showRenderers()
        {
            for (int i = 0; i < imageComponents.Count; i++)
            {
                // Null-checked because this also runs from tween callbacks, frames after the lists
                // were built, when entries may already have been destroyed.
                if (imageComponents[i] != null)
                {
                    imageComponents[i].enabled = true;
                }
            }
            for (int i = 0; i < textComponents.Count; i++)
            {
                if (textComponents[i] != null)
                {
                    textComponents[i].enabled = true;
                }
            }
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
            // With no container assigned, the exit destroys the referenceItem's object.
            if (container != null)
            {
                return container;
            }
            return referenceItem.gameObject;
        }
    }
}
