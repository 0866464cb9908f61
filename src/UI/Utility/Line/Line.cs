/*
 * Draws a straight 2D line as a thin UI Image that is rotated and stretched from one point to
 * another in the parent's local space. The line is skipped when neither endpoint lies within the
 * screen's pixel bounds. An existing Image can be passed in to be reused, so callers can pool
 * lines. LineGroup feeds it projected screen points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JALNERO.UI.Utility.Line
{
    public static class Line
    {
        public static Image MakeLine(Vector2 from, Vector2 to, Color c, RectTransform parent = null, Image existingComponent = null, float width = 1f, float lengthScale = 1, bool dontCull = false, float startMargin = 0f, float finishMargin = 0f)
        {
            GameObject line_obj;
            Image NewImage = null;
            // Checked against raw Screen pixel bounds, ignoring the parent, so callers are
            // expected to pass screen-like coordinates.
            bool fromOnscreen = pointOnScreen(from, parent);
            bool toOnscreen = pointOnScreen(to, parent);

            if (!dontCull)
            {
                if (!fromOnscreen && !toOnscreen)
                {
                    return null;
                }
            }
            // When only the start is offscreen, the endpoints are swapped so the line is anchored
            // at the visible end, and the later length clamp trims only the far end.
            if (!dontCull && !fromOnscreen)
            {
                Vector2 oldFrom = from;
                from = to;
                to = oldFrom;
            }


            if (existingComponent == null)
            {
                line_obj = new GameObject();
                NewImage = line_obj.AddComponent<Image>();
                // Lines are not raycast targets, so they never block clicks on the UI beneath.
                NewImage.raycastTarget = false;
            }

            else
            {
                line_obj = existingComponent.gameObject;
                NewImage = existingComponent;
            }



            if (parent != null && line_obj.transform.parent != parent)
            {
                line_obj.transform.SetParent(parent, false);
            }


            var transform = NewImage.transform as RectTransform;

            transform.anchorMin = Vector2.zero;
            transform.anchorMax = Vector2.zero;
            transform.sizeDelta = new Vector2(1, 1);
            // Pivot at bottom centre: rotation turns about the start point, and height extends
            // toward the end point.
            transform.pivot = new Vector2(0.5f, 0);
            var delta = to - from;
            var angle = Vector2.Angle(new Vector2(0, 1), delta);
            // Vector2.Angle is unsigned, from 0 to 180 degrees from straight up. For delta (1,0)
            // the angle is 90, and x > 0 turns it into 270, which rotates the up axis to point
            // right.
            if (delta.x > 0) angle = 360 - angle;
            NewImage.transform.eulerAngles = new Vector3(0, 0, angle);
            NewImage.transform.localPosition = from;
            float tot_length = Vector2.Distance(from, to) * lengthScale;
            // Margins are scaled like the length. A distance of 100 with scale 1 and margins 10
            // and 5 gives 85.
            tot_length -= (startMargin + finishMargin) * lengthScale;
            if (!dontCull)
            {
                // At 1920x1080 the cap is 3000.
                float lengthMax = Screen.width + Screen.height;
                if (tot_length > lengthMax) tot_length = lengthMax;
            }
            transform.sizeDelta = new Vector2(width, tot_length);
            // Moves the image along its own rotated up axis, toward the end point, so the visible
            // stroke begins startMargin in from the start.
            if (startMargin != 0f) NewImage.transform.Translate(new Vector3(0, startMargin * lengthScale, 0));
            NewImage.color = c;
            return NewImage;
        }

        private static bool pointOnScreen(Vector2 point, RectTransform parent = null)
        {
            var correction = new Vector2(Screen.width, Screen.height);
            // Valid positions run from 0 to width-1 and from 0 to height-1 in pixels.
            if (point.x < 0 || point.y < 0 || point.x > correction.x - 1 || point.y > correction.y - 1)
            {
                return false;
            }
            return true;
        }

    }
}
