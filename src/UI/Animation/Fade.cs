/*
 * Fades a RectTransform's child images and texts in or out by tweening their alpha with a Glide
 * tweener that runs on unscaled time. Awake collects the child components once. on() sets their
 * alpha to zero, then tweens it to one. off() first makes the buttons non-interactive, then tweens
 * the alpha to zero, and can destroy the container when the fade ends. UIController reaches these
 * methods through IAnimatable.
 */
using JALNERO.UI.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace JALNERO.UI.Animation
{
    public partial class Fade : MonoBehaviour, IAnimatable
    {
        /// <summary>
        /// Root of the faded hierarchy. If unassigned, Awake uses this object's own RectTransform.
        /// </summary>
        public RectTransform referenceItem;
        public Glide.Tweener tweener;

        public UnityEngine.UI.Image[] imageComponents;
        public UnityEngine.UI.Text[] textComponents;
        public UnityEngine.UI.Button[] buttonComponents;
        /// <summary>
        /// Set by off(true). UIController.removeButton reads it through isMarkedForDeath so it does
        /// not start a second exit on the same object.
        /// </summary>
        public bool markedForDeath = false;

        public bool doStartEffect = false;
        /// <summary>
        /// Object destroyed after a fade-out with destroy set. getContainer returns this field
        /// unchanged, with no fallback.
        /// </summary>
        public GameObject container;


        void Awake()
        {
            if (referenceItem == null)
                referenceItem = gameObject.GetComponent<RectTransform>();
            tweener = new Glide.Tweener();

            // Collected once, and only from active objects, so children added or activated later
            // are not faded or disabled.
            imageComponents = referenceItem.gameObject.GetComponentsInChildren<UnityEngine.UI.Image>();
            textComponents = referenceItem.gameObject.GetComponentsInChildren<UnityEngine.UI.Text>();
            buttonComponents = referenceItem.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>();
            // Runs after the arrays are filled, because on() iterates them.
            if (doStartEffect) { on(); }
        }

        void Update()
        {
            // Unscaled delta time lets fades keep running while Time.timeScale is zero.
            tweener.Update(Time.unscaledDeltaTime);
            tweener.Resume();
        }

        public void on()
        {
            for (int i = 0; i < imageComponents.Length; i++)
            {
                Color c = imageComponents[i].color;

                // Alpha is forced to zero before tweening, so every fade-in starts fully
                // transparent and ends at alpha 1, whatever the original alpha was. An image
                // authored at 0.5 ends at 1.
                c.a = 0;
                imageComponents[i].color = c;
                c.a = 1;
                GlideUtils.GlideColor.TweenColor(tweener, imageComponents[i], "color", c, 0.32f);
            }
            for (int i = 0; i < textComponents.Length; i++)
            {
                Color c = textComponents[i].color;

                c.a = 0;
                textComponents[i].color = c;
                c.a = 1;
                GlideUtils.GlideColor.TweenColor(tweener, textComponents[i], "color", c, 0.32f);
            }
        }

        public void off(bool destroy = true)
        {

            // Buttons lose interactivity before the fade starts, so clicks during the exit are
            // ignored.
            deactivate();
            if (destroy)
            {
                markedForDeath = true;
            }
            for (int i = 0; i < imageComponents.Length; i++)
            {
                Color c = imageComponents[i].color;
                c.a = 0;
                // Only the first image's tween gets the completion callback. Every tween here
                // lasts 0.32 s and starts in the same call, so that tween finishing marks the end
                // of the whole fade.
                if (i == 0)
                {
                    GlideUtils.GlideColor.TweenColor(tweener, imageComponents[i], "color", c, 0.32f).OnComplete(() =>
                        {
                            if (destroy) { Destroy(getContainer()); }
                        }
                    );
                }
                else
                {
                    GlideUtils.GlideColor.TweenColor(tweener, imageComponents[i], "color", c, 0.32f);
                }
            }
            for (int i = 0; i < textComponents.Length; i++)
            {
                Color c = textComponents[i].color;
                c.a = 0;
                GlideUtils.GlideColor.TweenColor(tweener, textComponents[i], "color", c, 0.32f);
            }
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
