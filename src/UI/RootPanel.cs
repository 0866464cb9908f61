/*
 * Marker component with empty Start and Update. UIController finds these by type and activates
 * them by object name.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace JALNERO.UI
{
    public class RootPanel : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
