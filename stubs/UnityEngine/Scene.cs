// Stand-in for Unity: the scene that the engine keeps, the messages it sends to scripts, and the
// host's few calls (Host) that play a frame, set the screen and clear the scene. Not Unity API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// PlayFrame collects the scripts under every root before calling any, so scripts created
    /// during a frame wait for the next frame to get Start and Update. Scene turns activation
    /// changes into Awake, OnEnable and OnDisable, takes destroyed trees out, and clones trees for
    /// Instantiate, pointing references into each tree at their copies.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Advances the unscaled clock, then runs Start (once) and Update on the enabled scripts of
        /// active objects.
        /// </summary>
        public static void PlayFrame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            MonoBehaviour[] scripts = Scene.roots.ToArray().SelectMany(r => r.gameObject.GetComponentsInChildren<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Scene.Running(s)))
            {
                script.started = true;
                Scene.Send(script, "Start");
            }
            // Each script is checked as its turn comes, since an earlier one may destroy it.
            foreach (MonoBehaviour script in scripts.Where(Scene.Running))
            {
                Scene.Send(script, "Update");
            }
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void ClearScene()
        {
            Scene.roots.Clear();
            Time.unscaledTime = 0;
            Time.unscaledDeltaTime = 0;
        }
    }

    internal static class Scene
    {
        internal static readonly List<Transform> roots = new List<Transform>();

        internal static bool Running(MonoBehaviour script) => script != null && script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>
        /// Calls the message method found by name on the script's type, most derived first.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); component is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled)
            {
                Send(component, "OnEnable");
            }
        }

        /// <summary>
        /// Sends the messages of an object, and of its descendants, that became active or inactive.
        /// </summary>
        internal static void Activate(GameObject obj, bool active)
        {
            foreach (Component component in obj.components.ToArray())
            {
                if (active)
                {
                    Wake(component);
                }
                else if (component is Behaviour behaviour && behaviour.enabled)
                {
                    Send(component, "OnDisable");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Destroy(GameObject obj)
        {
            // Object.Destroy hands a component over as null, so destroying a component does
            // nothing here, while Unity removes that component.
            if (obj == null)
            {
                return;
            }
            if (obj.activeInHierarchy)
            {
                Activate(obj, false);
            }
            // The tree is destroyed at once and compares equal to null right after the call; Unity
            // instead delays destruction until the current Update loop has ended.
            obj.transform.SetParent(null, false);
            roots.Remove(obj.transform);
            foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// Copies the tree, then its scripts' public and [SerializeField] fields, pointing references
        /// into the tree at their copies; an active copy then gets its Awake.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                        }
                    }
                }
            }
            copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copies[original] = copy;
            if (original.transform is RectTransform)
            {
                copy.transform.ReplaceWith(new RectTransform());
            }
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
            }
            copy.active = original.active;
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            if (value is Object[] array)
            {
                Array mapped = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    mapped.SetValue(Remap(array[i], copies), i);
                }
                return mapped;
            }
            return value;
        }
    }
}
