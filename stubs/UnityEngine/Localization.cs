// Stand-in for Unity's events and its Localization package: a string entry looked up in a table
// that the host fills, and the component that raises the entry's string when asked to refresh.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.Localization
{
    public class LocalizedString
    {
        /// <summary>
        /// The current locale's string table, filled by the host.
        /// </summary>
        public static readonly Dictionary<string, string> StringTable = new Dictionary<string, string>();

        public string TableEntryReference { get; set; }

        public string GetLocalizedString() => StringTable[TableEntryReference];
    }
}

namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
        [field: SerializeField] public LocalizedString StringReference { get; set; } = new LocalizedString();

        [field: SerializeField] public UnityEvent<string> OnUpdateString { get; set; } = new UnityEvent<string>();

        /// <summary>
        /// Raises OnUpdateString with the entry's string, looked up anew.
        /// </summary>
        public void RefreshString() => OnUpdateString.Invoke(StringReference.GetLocalizedString());
    }
}
