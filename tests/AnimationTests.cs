/*
 * Drive Fade, HighlightWipe and ScaleUp frame by frame with Host.PlayFrame and check the element
 * after each step: graphic alphas and enabled flags, scale, position, CanvasGroup settings and
 * whether the object still exists. Times add up across frames, so two frames of 0.16 s reach the
 * end of the 0.32 s fade or scale. Destruction is read with == null, which Unity's object equality
 * reports as true once an object is destroyed.
 */
using System.Linq;
using JALNERO.UI.Animation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace JALNERO.Tests
{
    public class AnimationTests : SceneTest
    {
        [Fact]
        public void Fade_on_brings_every_image_and_text_from_transparent_to_opaque_in_032_seconds()
        {
            GameObject element = Element();
            element.AddComponent<Fade>().on();
            Graphic[] graphics = element.GetComponentsInChildren<Graphic>();

            // Three Graphics are the element's Image, the Icon's Image and the Label's Text, so
            // this count shows that Fade adds none.
            Assert.Equal(3, graphics.Length);
            Assert.All(graphics, g => Assert.Equal(0, g.color.a));
            Host.PlayFrame(0.16f);
            // At 0.16 s, half of 0.32 s, alpha is 0.5; the third argument compares to three
            // decimals, since summed float frame times need not land exactly.
            Assert.All(graphics, g => Assert.Equal(0.5f, g.color.a, 3));
            Host.PlayFrame(0.16f);
            Assert.All(graphics, g => Assert.Equal(1, g.color.a));
        }

        [Fact]
        public void Fade_off_stops_clicks_at_once_then_destroys_the_container_once_transparent()
        {
            GameObject element = Element();
            Fade fade = element.AddComponent<Fade>();
            fade.container = element;
            Graphic[] graphics = element.GetComponentsInChildren<Graphic>();

            // With container set, off(true) blocks the button before any frame plays; the object
            // survives 0.16 s and is destroyed at 0.32 s.
            fade.off(true);
            Assert.False(element.GetComponent<Button>().interactable);
            Host.PlayFrame(0.16f);
            Assert.False(element == null);
            Host.PlayFrame(0.16f);
            Assert.All(graphics, g => Assert.Equal(0, g.color.a));
            Assert.True(element == null);
        }

        [Fact]
        public void Fade_off_without_an_image_destroys_nothing()
        {
            GameObject label = new GameObject("Label", typeof(Text));
            Fade fade = label.AddComponent<Fade>();
            fade.container = label;

            fade.off(true);
            // With only a Text the fade still reaches alpha 0 after 0.64 s, but the container is
            // kept.
            Play(2, 0.32f);
            Assert.Equal(0, label.GetComponent<Text>().color.a);
            Assert.False(label == null);
        }

        [Fact]
        public void Fade_UpdateAlpha_lets_the_group_take_clicks_only_above_zero()
        {
            Fade fade = Element().AddComponent<Fade>();
            // Element has no CanvasGroup and none is added here, so this one came with Fade.
            CanvasGroup group = fade.GetComponent<CanvasGroup>();

            fade.UpdateAlpha(0);
            Assert.Equal(0, group.alpha);
            Assert.False(group.interactable);
            Assert.False(group.blocksRaycasts);
            fade.UpdateAlpha(0.4f);
            Assert.Equal(0.4f, group.alpha);
            Assert.True(group.interactable);
            Assert.True(group.blocksRaycasts);
        }

        [Fact]
        public void HighlightWipe_on_hides_the_element_under_a_bar_that_grows_then_shrinks_away()
        {
            GameObject element = Element();
            ((RectTransform)element.transform).sizeDelta = new Vector2(200, 50);
            HighlightWipe wipe = element.AddComponent<HighlightWipe>();
            Transform bar = GameObject.Find("Wipe effect").transform;
            Image barImage = bar.GetComponent<Image>();
            Graphic[] renderers = element.GetComponentsInChildren<Graphic>().Where(g => g != barImage).ToArray();

            Assert.True(bar.parent == element.transform);
            // The bar made when HighlightWipe is added sits at minus half the element's 200 by 50
            // size.
            Assert.Equal(new Vector3(-100, -25, 0), bar.localPosition);
            // on hides the other graphics at once; at 0.08 s the bar is full width and they show
            // again; two more frames shrink the bar to 0 and make it transparent.
            wipe.on();
            Assert.All(renderers, r => Assert.False(r.enabled));
            Host.PlayFrame(0.08f);
            Assert.Equal(1, bar.localScale.x);
            Assert.All(renderers, r => Assert.True(r.enabled));
            Play(2, 0.08f);
            Assert.Equal(0, bar.localScale.x);
            Assert.Equal(0, barImage.color.a);
        }

        [Fact]
        public void HighlightWipe_off_hides_the_element_once_covered_then_destroys_it()
        {
            GameObject element = Element();
            HighlightWipe wipe = element.AddComponent<HighlightWipe>();
            Graphic[] renderers = element.GetComponentsInChildren<Graphic>();

            // off blocks the button but keeps the graphics shown until the bar covers the element
            // at 0.08 s; the object is destroyed at 0.16 s.
            wipe.off(true);
            Assert.False(element.GetComponent<Button>().interactable);
            Assert.All(renderers, r => Assert.True(r.enabled));
            Host.PlayFrame(0.08f);
            // This list holds the bar too, which stays enabled, so it is left out by name.
            Assert.All(renderers.Where(r => r.name != "Wipe effect"), r => Assert.False(r.enabled));
            Assert.False(element == null);
            Host.PlayFrame(0.08f);
            Assert.True(element == null);
        }

        [Fact]
        public void HighlightWipe_on_before_its_Awake_does_nothing()
        {
            GameObject element = Element();
            // Unity runs no Awake on an inactive object, so this on() comes before Awake and must
            // leave every graphic enabled.
            element.SetActive(false);
            HighlightWipe wipe = element.AddComponent<HighlightWipe>();

            wipe.on();
            Assert.All(element.GetComponentsInChildren<Graphic>(true), r => Assert.True(r.enabled));
        }

        [Fact]
        public void HighlightWipe_UpdateAlpha_takes_clicks_by_its_flag_whatever_the_alpha()
        {
            GameObject element = Element();
            CanvasGroup group = element.AddComponent<CanvasGroup>();
            HighlightWipe wipe = element.AddComponent<HighlightWipe>();
            // With interactable false the group takes the alpha but neither clicks nor raycasts,
            // unlike Fade, where both follow the alpha.
            wipe.interactable = false;

            wipe.UpdateAlpha(0.3f);
            Assert.Equal(0.3f, group.alpha);
            Assert.False(group.interactable);
            Assert.False(group.blocksRaycasts);
        }

        [Fact]
        public void ScaleUp_through_IAnimatable_grows_the_element_then_shrinks_and_destroys_it()
        {
            GameObject element = Element();
            Transform transform = element.transform;
            // Held as IAnimatable so that on and off go through the interface.
            IAnimatable scale = element.AddComponent<ScaleUp>();

            scale.on();
            Assert.Equal(0, transform.localScale.y);
            Host.PlayFrame(0.16f);
            Assert.Equal(0.5f, transform.localScale.y, 3);
            Host.PlayFrame(0.16f);
            Assert.Equal(1, transform.localScale.y);
            // off(true) plays the same 0.32 s backwards, blocking the button at once and
            // destroying the element at the end.
            scale.off(true);
            Assert.False(element.GetComponent<Button>().interactable);
            Host.PlayFrame(0.16f);
            Assert.False(element == null);
            Host.PlayFrame(0.16f);
            Assert.Equal(0, transform.localScale.y);
            Assert.True(element == null);
        }

        [Fact]
        public void ScaleUp_UpdateView_moves_the_element_toward_its_origin_and_fades_it_alike()
        {
            GameObject element = Element();
            ((RectTransform)element.transform).anchoredPosition = new Vector2(40, 20);
            ScaleUp scale = element.AddComponent<ScaleUp>();

            scale.UpdateView(0.5f);
            // At 0.5 the position is halfway from (40, 20) to the origin, and the CanvasGroup that
            // ScaleUp added has alpha 0.5.
            Assert.Equal(new Vector2(20, 10), ((RectTransform)element.transform).anchoredPosition);
            Assert.Equal(0.5f, element.GetComponent<CanvasGroup>().alpha);
        }
    }
}
