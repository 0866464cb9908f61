/*
 * Extends the partial interface with two members, each returning a Unity GameObject.
 */
using UnityEngine;

namespace JALNERO.Editors.UI
{
    public partial interface IModalView
    {
        GameObject getModalGameObject();
        GameObject getMyGameObject();
    }
}
