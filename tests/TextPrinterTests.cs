/*
 * Check TextPrinter, which types a string into a Text or a TextMeshPro over a short span,
 * optionally from a localized entry. The constructor builds the printer on an inactive object, so
 * each test can set fields first and the printer's start-up code runs only when the test activates
 * it.
 */
using JALNERO.UI.Animation;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using Xunit;

namespace JALNERO.Tests
{
    public class TextPrinterTests : SceneTest
    {
        private readonly TextPrinter printer;
        private readonly Text text;

        public TextPrinterTests()
        {
            GameObject obj = new GameObject("Printer");
            obj.SetActive(false);
            printer = obj.AddComponent<TextPrinter>();
            // No Text was added here, so it came with TextPrinter.
            text = printer.GetComponent<Text>();
        }

        [Fact]
        public void setText_reveals_the_text_left_to_right_keeping_the_rest_transparent()
        {
            printer.gameObject.SetActive(true);
            printer.setText("Hello world");

            // Characters not yet revealed stay in the string inside a colour tag with zero alpha,
            // so they keep their place in the layout; by 0.34 s all eleven are shown.
            Host.PlayFrame(0.165f);
            Assert.Equal("Hello <color=#ffffff00>world</color>", text.text);
            Host.PlayFrame(0.175f);
            Assert.Equal("Hello world", text.text);
        }

        [Fact]
        public void The_reveal_is_capped_at_half_a_second_is_not_restarted_by_the_same_text_and_is_instant_when_empty()
        {
            printer.gameObject.SetActive(true);
            printer.setText("Seventeen letters");
            Host.PlayFrame(0.45f);
            Assert.Contains("<color=", text.text);
            // At 0.45 s, still under the half-second cap, the tag remains; giving the same text
            // again does not restart the reveal, so 0.06 s more finishes it.
            printer.setText("Seventeen letters");
            Host.PlayFrame(0.06f);
            Assert.Equal("Seventeen letters", text.text);

            printer.setText("");
            Host.PlayFrame(0.01f);
            Assert.Equal("", text.text);
        }

        [Fact]
        public void setTextInstant_shows_the_whole_text_at_once_and_keeps_it()
        {
            printer.gameObject.SetActive(true);
            Host.PlayFrame(1);

            printer.setTextInstant("Done");
            Assert.Equal("Done", text.text);
            Play(2, 0.1f);
            Assert.Equal("Done", text.text);
        }

        [Fact]
        public void A_localized_printer_types_its_entry_and_types_again_when_the_entry_changes()
        {
            LocalizedString.StringTable["greeting"] = "Bonjour";
            printer.localizedStringEvent = printer.gameObject.AddComponent<LocalizeStringEvent>();
            printer.localizedStringEvent.StringReference.TableEntryReference = "greeting";

            printer.gameObject.SetActive(true);
            // Activation types the current entry; a refreshed entry is typed anew, with two
            // letters of Salut showing after 0.05 s.
            Host.PlayFrame(0.5f);
            Assert.Equal("Bonjour", text.text);
            LocalizedString.StringTable["greeting"] = "Salut";
            printer.localizedStringEvent.RefreshString();
            Host.PlayFrame(0.05f);
            Assert.Equal("Sa<color=#ffffff00>lut</color>", text.text);

            // Deactivating completes the current text, and an entry changed while inactive is not
            // taken up.
            printer.gameObject.SetActive(false);
            Assert.Equal("Salut", text.text);
            LocalizedString.StringTable["greeting"] = "Hallo";
            printer.localizedStringEvent.RefreshString();
            Assert.Equal("Salut", printer.text);
        }

        [Fact]
        public void A_printer_given_only_a_TextMeshPro_types_into_it()
        {
            // With textComponentTM set, the output goes to the TextMeshPro and the Text stays
            // empty.
            printer.textComponentTM = printer.gameObject.AddComponent<TextMeshProUGUI>();
            printer.gameObject.SetActive(true);

            printer.setText("Hi");
            Host.PlayFrame(0.1f);
            Assert.Equal("Hi", printer.textComponentTM.text);
            Assert.Equal("", text.text);
        }

        [Fact]
        public void UpdateMessage_shows_that_share_of_the_final_message()
        {
            SetSerialized(printer, "_finalMessage", "Hello world");
            printer.gameObject.SetActive(true);

            // A share of 0.5 of the 11-character message shows Hello.
            printer.UpdateMessage(0.5f);
            Assert.Equal("Hello", text.text);
            printer.UpdateMessage(1);
            Assert.Equal("Hello world", text.text);
        }
    }
}
