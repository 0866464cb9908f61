/*
 * Lets a tweener that moves only float properties by name drive a whole Color or Vector3 member.
 * Each wrapper exposes the struct's parts as float properties and writes the full struct back on
 * every set. The static helpers pair a wrapper with an anonymous object whose property names match
 * the wrapper's, and that object gives the end values.
 */
using System.Reflection;
using UnityEngine;

namespace GlideUtils
{
    /// <summary>
    /// One named property or field of a target, read and written whole, so that a Glide tween can
    /// move its float parts.
    /// </summary>
    public abstract class GlideMember<T>
    {
        private readonly object target;
        private readonly PropertyInfo property;
        private readonly FieldInfo fieldMember;

        protected GlideMember(object target, string memberName)
        {
            this.target = target;
            // Only public members are looked up, and a property wins over a field of the same
            // name; if neither exists, current throws NullReferenceException on first use rather
            // than here.
            property = target.GetType().GetProperty(memberName);
            fieldMember = target.GetType().GetField(memberName);
        }

        protected T current
        {
            get
            {
                // The unbox fails with InvalidCastException when the member's type is not T.
                return (T)(property != null ? property.GetValue(target) : fieldMember.GetValue(target));
            }
            set
            {
                if (property != null)
                    property.SetValue(target, value);
                else
                    fieldMember.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// Tweens a Color member, such as Image.color, through its channels.
    /// </summary>
    public class GlideColor : GlideMember<Color>
    {
        private GlideColor(object target, string memberName) : base(target, memberName)
        {
        }

        /// <summary>
        /// The setter reads the whole colour, changes one channel and writes it back, because Color
        /// is a struct and changing a copy would leave the member as it was; setting all four
        /// channels takes four reads and four writes.
        /// </summary>
        public float r { get { return current.r; } set { Color c = current; c.r = value; current = c; } }
        public float g { get { return current.g; } set { Color c = current; c.g = value; current = c; } }
        public float b { get { return current.b; } set { Color c = current; c.b = value; current = c; } }
        public float a { get { return current.a; } set { Color c = current; c.a = value; current = c; } }

        public static Glide.Tween TweenColor(Glide.Tweener tweener, object target, string memberName, Color to, float seconds)
        {
            return tweener.Tween(new GlideColor(target, memberName), new { r = to.r, g = to.g, b = to.b, a = to.a }, seconds);
        }
    }

    /// <summary>
    /// Tweens a Vector3 member, such as RectTransform.localScale, through its axes.
    /// </summary>
    public class GlideVector3 : GlideMember<Vector3>
    {
        private GlideVector3(object target, string memberName) : base(target, memberName)
        {
        }

        public float x { get { return current.x; } set { Vector3 v = current; v.x = value; current = v; } }
        public float y { get { return current.y; } set { Vector3 v = current; v.y = value; current = v; } }
        public float z { get { return current.z; } set { Vector3 v = current; v.z = value; current = v; } }

        public static Glide.Tween TweenVector3(Glide.Tweener tweener, object target, string memberName, Vector3 to, float seconds)
        {
            return tweener.Tween(new GlideVector3(target, memberName), new { x = to.x, y = to.y, z = to.z }, seconds);
        }
    }
}
