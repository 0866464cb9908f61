/*
 * Shows the leading part of a serialized message in the legacy Text component. For example,
 * percentage 0.5 on a 10-character message shows 5 characters.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


namespace JALNERO.UI.Animation
{
    [RequireComponent(typeof(Text))]
    public partial class TextPrinter : MonoBehaviour
    {
        [SerializeField]
        private string _finalMessage;

        public void UpdateMessage(float percentage)
        {
            textComponent.text = _finalMessage.Substring(0, (int)(percentage * _finalMessage.Length));

        }
    }
}
