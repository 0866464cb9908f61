/*
 * Extends the partial interface with a parameterless boolean call and a GameObject accessor.
 */
using UnityEngine;

namespace JALNERO.UI.Animation
{
    public partial interface IAnimatable
    {
        bool startEffect();

        GameObject getContainer();
    }
}
