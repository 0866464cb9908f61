using UnityEngine;

namespace JALNERO.UI.Animation
{
    /// <summary>
    /// Common contract for UI animations that can be played in, played out and removed.
    /// </summary>
    public interface IAnimatable
    {
        void on();

        //if true, destroy on completion of the animation.
        void off(bool destroy = true);

        bool isMarkedForDeath();

        /// <summary>
        /// True if the animation should play automatically when the element appears.
        /// </summary>
        bool startEffect();

        GameObject getContainer();
    }
}
