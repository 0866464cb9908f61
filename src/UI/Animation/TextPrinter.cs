/*
 * Typewriter effect that reveals a string over at most 0.5 s, writing to either a TextMeshPro
 * component or a legacy Text component. Setting the text restarts the reveal timer. Each Update
 * computes the elapsed fraction and writes the visible prefix, followed by the rest wrapped in a
 * fully transparent colour tag, so the tail keeps its space without showing. When the time is up,
 * the plain string is written once. A LocalizeStringEvent, when assigned, feeds new strings in,
 * and disabling the component writes the full text immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization.Components;
using UnityEngine.Localization;

namespace JALNERO.UI.Animation
{
    public partial class TextPrinter : MonoBehaviour
    {
        public TextMeshProUGUI textComponentTM;
        public Text textComponent;
        public LocalizeStringEvent localizedStringEvent;

        /// <summary>
        /// Chosen in OnEnable. The legacy Text wins when both components are present.
        /// </summary>
        private bool usingTm;
        public string _text = "";
        /// <summary>
        /// Only a changed value restarts the reveal. Assigning the same string again does nothing.
        /// </summary>
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    textStartTime = Time.unscaledTime;
                    // 0.03 s per character, capped at 0.5 s. For example, 10 characters take 0.3
                    // s, and 40 characters would take 1.2 s but are capped to 0.5 s.
                    textDrawTime = Mathf.Min(textDrawRate * text.Length, maxTextDrawTime);
                    done = false;
                }
            }
        }

        private float textDrawRate = 0.03f;
        private float textDrawTime = 0.5f;
        private float maxTextDrawTime = 0.5f; //Don't let it go over
        private Color _color;
        public Color color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        private float textStartTime;
        private bool done;
        private string finalString;

        public void OnEnable()
        {
            // Components are looked up only when neither is assigned, and TextMeshPro is tried
            // only if no Text is found.
            if (textComponent == null && textComponentTM == null)
            {
                textComponent = gameObject.GetComponent<Text>();
                if (textComponent == null)
                {
                    textComponentTM = gameObject.GetComponent<TextMeshProUGUI>();
                }
            }
            if (textComponent != null)
            {
                usingTm = false;
            } else if (textComponentTM != null)
            {
                usingTm = true;
            }
            // Restarting the timer makes the reveal replay every time the object is enabled.
            textStartTime = Time.unscaledTime;
            if (localizedStringEvent != null)
                localizedStringEvent.OnUpdateString.AddListener(OnStringChanged);

            //This just avoids text settings overriding localized text
            if (text == "")
            {
                if (localizedStringEvent != null)
                {
                    // Seeds empty text from the localized string, or else from whatever the
                    // component already shows. This goes through the setter, which resets the
                    // timer.
                    setText(localizedStringEvent.StringReference.GetLocalizedString());
                } else if (usingTm)
                {
                    setText(textComponentTM.text);
                } else
                {
                    setText(textComponent.text);
                }
            }
            // A fraction of 0 renders the whole string transparent, so nothing flashes before the
            // first Update.
            updateText(0);
            // Cleared so that Update writes the plain string at the end even when the text did not
            // change.
            done = false;
        }

        public void OnDisable()
        {
            // On disable, the plain full text is written and the reveal is marked finished.
            done = true;
            if (localizedStringEvent != null)
                localizedStringEvent.OnUpdateString.RemoveListener(OnStringChanged);
            if (usingTm)
            {
                textComponentTM.text = text;
            } else
            {
                textComponent.text = text;
            }
        }

        private void OnStringChanged(string arg0)
        {
            setText(arg0);
        }

        /// <summary>
        /// Intended for setting from anywhere in code.
        /// </summary>
        /// <param name="newText"></param>
        public void setText(string newText)
        {
            text = newText;
        }

        /// <summary>
        /// Bypasses the setter, so no reveal starts. With the start time at 0, Update's fraction is
        /// far past 1, and done stops it from writing again.
        /// </summary>
        public void setTextInstant(string newText)
        {
            textStartTime = 0;
            done = true;
            _text = newText;
            if (usingTm)
            {
                textComponentTM.text = newText;
            } else
            {
                textComponent.text = newText;
            }
        }

        private void updateText(float fraction)
        {
            // "Hello" at fraction 0.5 gives ceil(2.5) = 3, producing
            // "Hel<color=#ffffff00>lo</color>". Alpha 00 hides "lo" while keeping its layout
            // space.
            finalString = text.Substring(0, Mathf.CeilToInt(text.Length * fraction)) + "<color=#ffffff00>" + text.Substring(Mathf.CeilToInt(text.Length * fraction)) + "</color>";

            if (usingTm)
            {
                textComponentTM.text = finalString;
            } else
            {
                textComponent.text = finalString;
            }
        }

        public void Update()
        {
            // For empty text, the draw time is 0. The division then gives infinity or NaN, neither
            // passes interp < 1, and the plain branch runs.
            float interp = (Time.unscaledTime - textStartTime) / textDrawTime;
            if (interp < 1)
            {
                updateText(interp);
            } else
            {
                if (!done)
                {
                    // Written once, without the colour tag, so finished text holds no markup.
                    finalString = text;
                    done = true;
                    if (usingTm)
                    {
                        textComponentTM.text = finalString;
                    } else
                    {
                        textComponent.text = finalString;
                    }
                }
            }
        }
    }
}
