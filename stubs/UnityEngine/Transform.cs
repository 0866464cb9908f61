// Stand-in for Unity: Transform and RectTransform. Rotations follow Unity's Euler order (z, then x,
// then y); positions ignore the parents' scale.
using System;
using System.Collections.Generic;
using Matrix = System.Numerics.Matrix4x4;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
    /// <summary>
    /// Derives world position and rotation by walking up parentTransform. siblings is the parent's
    /// child list, or Scene.roots for a root, so reparenting and sibling indices act on that list.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] private Rotation localRotation = Rotation.Identity;

        [field: SerializeField] public Vector3 localPosition { get; set; }

        [field: SerializeField] public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        private List<Transform> siblings => parentTransform is null ? Scene.roots : parentTransform.children;

        private Rotation rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Rotation.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + Rotate(parentTransform.rotation, localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformDirection(value - parentTransform.position);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Matrix m = Matrix.CreateFromQuaternion(rotation);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-m.M32, -1, 1))), Degrees(MathF.Atan2(m.M31, m.M33)), Degrees(MathF.Atan2(m.M12, m.M22)));
            }
            set => rotation = Rotation.CreateFromYawPitchRoll(value.y * MathF.PI / 180, value.x * MathF.PI / 180, value.z * MathF.PI / 180);
        }

        public Vector3 forward => Rotate(rotation, new Vector3(0, 0, 1));

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Rotation worldRotation = rotation;
            siblings.Remove(this);
            parentTransform = parent;
            siblings.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int GetSiblingIndex() => siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            siblings.Remove(this);
            siblings.Insert(index, this);
        }

        /// <summary>
        /// Moves along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += Rotate(rotation, translation);
        }

        public Vector3 InverseTransformDirection(Vector3 direction) => Rotate(Rotation.Inverse(rotation), direction);

        /// <summary>
        /// Puts next in this Transform's place, as Unity does when a RectTransform is added.
        /// </summary>
        internal void ReplaceWith(Transform next)
        {
            next.localPosition = localPosition;
            next.localRotation = localRotation;
            next.localScale = localScale;
            next.parentTransform = parentTransform;
            siblings[siblings.IndexOf(this)] = next;
            next.children.AddRange(children);
            children.ForEach(child => child.parentTransform = next);
            next.gameObject = gameObject;
            gameObject.components[0] = next;
            destroyed = true;
        }

        private static Vector3 Rotate(Rotation rotation, Vector3 v)
        {
            System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        private static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
    }

    public class RectTransform : Transform
    {
        [field: SerializeField] public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        [field: SerializeField] public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        [field: SerializeField] public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        [field: SerializeField] public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // anchoredPosition is plain localPosition here; in Unity it is measured from the
            // anchor reference point, so the two differ there once the anchors or the parent's
            // pivot are off centre.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// sizeDelta plus the parent's size across the anchors, placed around the pivot.
        /// </summary>
        public Rect rect
        {
            get
            {
                Rect parentRect = parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
                float width = sizeDelta.x + (anchorMax.x - anchorMin.x) * parentRect.width;
                float height = sizeDelta.y + (anchorMax.y - anchorMin.y) * parentRect.height;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }
    }
}
