using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and UIController are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALNERO.Tests
{
    /// <summary>
    /// Each test starts from an empty scene at time 0 on an 800x600 screen.
    /// </summary>
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            Host.ClearScene();
            Host.SetScreenSize(800, 600);
        }

        protected static void Play(int frames, float seconds)
        {
            for (int i = 0; i < frames; i++)
            {
                Host.PlayFrame(seconds);
            }
        }

        protected static GameObject Child(string name, GameObject parent, params Type[] components)
        {
            GameObject child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform, false);
            Array.ForEach(components, type => child.AddComponent(type));
            return child;
        }

        /// <summary>
        /// An element with two Images (its own and a child's), a Text and a Button.
        /// </summary>
        protected static GameObject Element()
        {
            GameObject element = new GameObject("Element", typeof(Image), typeof(Button));
            Child("Icon", element, typeof(Image));
            Child("Label", element, typeof(Text));
            return element;
        }

        /// <summary>
        /// What the inspector does: sets a script's private serialized field.
        /// </summary>
        protected static void SetSerialized(object script, string field, object value)
        {
            script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
        }
    }
}
