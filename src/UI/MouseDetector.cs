/*
 * Empty component whose RequireComponent attributes ensure a RectTransform and a Canvas on its
 * object.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace JALNERO.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Canvas))]
    public class MouseDetector : MonoBehaviour
    {
    }
}
