// Stand-in for Unity's UI, event system and TextMeshPro components: the state that the project's
// scripts read and write. Nothing is drawn and no layout is computed.
using UnityEngine;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;

        [field: SerializeField] public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
    }

    public class LayoutElement : MonoBehaviour
    {
        [field: SerializeField] public bool ignoreLayout { get; set; }
    }

    public class ContentSizeFitter : MonoBehaviour
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// The body here does nothing, whereas Unity's call rebuilds the layout of layoutRoot and
        /// its children immediately, before returning.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }
}
