/*
 * Declares a modal view contract: a container object, show and hide, and a query for whether the
 * view is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace JALNERO.Editors.UI
{
    public partial interface IModalView
    {
        GameObject modalContainer();

        void show();

        void hide();
        bool isActive();
    }
}
