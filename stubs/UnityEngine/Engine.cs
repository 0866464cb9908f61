// Stand-in for Unity: clock, screen, camera, resources and the canvas components.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }

        public static int height { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public static Camera[] allCameras => Scene.roots.SelectMany(r => r.gameObject.GetComponentsInChildren<Camera>()).Where(c => c.enabled).ToArray();

        /// <summary>
        /// Pinhole projection with a 60 degree vertical field of view onto the screen's pixels,
        /// origin bottom-left; z is the depth along the camera's forward axis.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            float focal = Screen.height / 2f / MathF.Tan(MathF.PI / 6);
            return new Vector3(Screen.width / 2f + local.x * focal / local.z, Screen.height / 2f + local.y * focal / local.z, local.z);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// The file at path, whatever its extension, under the Resources folder beside the program,
        /// named after the file; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new T { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1;

        [field: SerializeField] public bool interactable { get; set; } = true;

        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    }
}
