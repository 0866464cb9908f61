/*
 * Defines the on/off contract that UIController uses to start entry effects and exit effects, plus
 * a status enum.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI.Animation
{
    public enum AnimationStatus { enabling, enabled, disabling, disabled, in_reset };


    public partial interface IAnimatable
    {
        void on();

        /// <summary>
        /// When off() is called through this interface, death defaults to false. The implementing
        /// classes' own default of true applies only when they are called directly.
        /// </summary>
        void off(bool death = false);
        bool isMarkedForDeath();
    }
}
