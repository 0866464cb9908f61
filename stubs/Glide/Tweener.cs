// Replacement for the Glide tween library, which NuGet does not serve: a small working version
// written from the project's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Glide
{
    public class Tweener
    {
        private readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Starts moving each float property of target that dests names (an object whose
        /// properties give the end values) from its value now, over the given seconds.
        /// </summary>
        public Tween Tween(object target, object dests, float seconds)
        {
            Tween tween = new Tween(target, dests, seconds);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Steps every running tween; tweens started by a callback take their first step next time.
        /// </summary>
        public void Update(float seconds)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.Step(seconds))
                {
                    tweens.Remove(tween);
                }
            }
        }

        /// <summary>
        /// Nothing here pauses a tweener, so there is nothing to resume.
        /// </summary>
        public void Resume()
        {
        }
    }

    public class Tween
    {
        private readonly object target;
        private readonly List<(PropertyInfo member, float from, float to)> members = new List<(PropertyInfo, float, float)>();
        private readonly float duration;
        private float elapsed;
        private Action onUpdate;
        private Action onComplete;

        internal Tween(object target, object dests, float duration)
        {
            this.target = target;
            this.duration = duration;
            foreach (PropertyInfo dest in dests.GetType().GetProperties())
            {
                PropertyInfo member = target.GetType().GetProperty(dest.Name);
                members.Add((member, (float)member.GetValue(target), (float)dest.GetValue(dests)));
            }
        }

        public Tween OnUpdate(Action callback)
        {
            onUpdate = callback;
            return this;
        }

        public Tween OnComplete(Action callback)
        {
            onComplete = callback;
            return this;
        }

        /// <summary>
        /// Moves the members linearly; true once the tween has ended.
        /// </summary>
        internal bool Step(float seconds)
        {
            elapsed += seconds;
            float progress = elapsed >= duration ? 1 : elapsed / duration;
            foreach ((PropertyInfo member, float from, float to) in members)
            {
                member.SetValue(target, from + (to - from) * progress);
            }
            onUpdate?.Invoke();
            if (progress < 1)
            {
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }
}
