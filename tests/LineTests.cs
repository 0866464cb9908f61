/*
 * Check Line.MakeLine, which lays a UI Image along the segment between two screen points, and
 * LineGroup, which projects 3D polylines through the scene camera into such images under a Route
 * object. The 800 by 600 screen from SceneTest decides which points count as off screen and where
 * the world origin lands.
 */
using System.Collections.Generic;
using JALNERO.UI.Utility.Line;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace JALNERO.Tests
{
    public class LineTests : SceneTest
    {
        private static readonly Color Red = new Color(1, 0, 0, 1);
        private readonly RectTransform parent = (RectTransform)new GameObject("Parent", typeof(RectTransform)).transform;

        private static Vector2 Size(Image line) => ((RectTransform)line.transform).sizeDelta;

        [Fact]
        public void MakeLine_stretches_and_turns_an_image_from_one_point_to_the_other()
        {
            // For a horizontal 100-pixel line the image sits at the start point, is turned to 270
            // degrees about z and is 1 wide and 100 tall, so its height runs along the line.
            Image line = Line.MakeLine(new Vector2(100, 100), new Vector2(200, 100), Red, parent);

            Assert.True(line.transform.parent == parent);
            Assert.False(line.raycastTarget);
            Assert.Equal(new Vector3(100, 100, 0), line.transform.localPosition);
            Assert.Equal(270, line.transform.eulerAngles.z, 3);
            Assert.Equal(new Vector2(1, 100), Size(line));
            Assert.Equal(Red, line.color);
        }

        [Fact]
        public void MakeLine_leaves_the_margins_off_both_ends()
        {
            // Margins of 10 at each end cut the length from 100 to 80 and move the start 10 along
            // the line, to (110, 100).
            Image margined = Line.MakeLine(new Vector2(100, 100), new Vector2(200, 100), Red, parent, startMargin: 10, finishMargin: 10);
            Assert.Equal(80, Size(margined).y);
            Assert.Equal(110, margined.transform.localPosition.x, 3);
            Assert.Equal(100, margined.transform.localPosition.y, 3);
        }

        [Fact]
        public void MakeLine_culls_off_screen_lines_pivots_on_the_visible_end_caps_the_length_and_reuses_an_image()
        {
            // Both ends lie left of the screen, so no image is made unless dontCull is set.
            Assert.Null(Line.MakeLine(new Vector2(-10, -10), new Vector2(-20, 900), Red, parent));
            Assert.Empty(parent.gameObject.GetComponentsInChildren<Image>());
            Assert.NotNull(Line.MakeLine(new Vector2(-10, -10), new Vector2(-20, 900), Red, parent, dontCull: true));

            // Only the finish is on screen, so the line is placed at (100, 100), the visible end,
            // rather than at the start.
            Image swapped = Line.MakeLine(new Vector2(-50, 100), new Vector2(100, 100), Red, parent);
            Assert.Equal(new Vector3(100, 100, 0), swapped.transform.localPosition);
            // A 4990-pixel span is cut to 1400.
            Image capped = Line.MakeLine(new Vector2(10, 10), new Vector2(10, 5000), Red, parent);
            Assert.Equal(1400, Size(capped).y);

            // Passing an existing image returns that same image, so the three images are the
            // dontCull line, the swapped one and the capped one.
            Assert.Same(capped, Line.MakeLine(new Vector2(10, 10), new Vector2(50, 10), Red, parent, capped));
            Assert.Equal(3, parent.gameObject.GetComponentsInChildren<Image>().Length);
        }

        private static List<List<Vector3>> Polyline(params Vector3[] points) => new List<List<Vector3>> { new List<Vector3>(points) };

        private static Image[] Lines(bool includeHidden = false) => GameObject.Find("Route").GetComponentsInChildren<Image>(includeHidden);

        private LineGroup RouteSeenFromBehind()
        {
            // The camera sits at z = -10, so points at z = 0 are in front of it and the world
            // origin projects to the screen centre, (400, 300).
            new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
            return new LineGroup(null, "Route");
        }

        [Fact]
        public void LineGroup_projects_a_polyline_and_reuses_its_images_between_calls()
        {
            LineGroup route = RouteSeenFromBehind();
            List<Color> colours = new List<Color> { Red };

            route.createLinesFromVector3(Polyline(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0)), colours);
            Image[] drawn = Lines();
            Assert.Equal(2, drawn.Length);
            Assert.Equal(400, drawn[0].transform.localPosition.x, 3);
            Assert.Equal(300, drawn[0].transform.localPosition.y, 3);

            // With one segment fewer, the spare image is hidden, not destroyed, and the next
            // three-point call shows the same two images again in the same order.
            route.createLinesFromVector3(Polyline(new Vector3(0, 0, 0), new Vector3(1, 0, 0)), colours);
            Assert.Single(Lines());
            Assert.Equal(2, Lines(true).Length);
            route.createLinesFromVector3(Polyline(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0)), colours);
            Assert.Equal(drawn, Lines(true));
            Assert.Equal(2, Lines().Length);
        }

        [Fact]
        public void LineGroup_draws_an_outline_pass_first_and_skips_what_is_behind_the_camera()
        {
            LineGroup route = RouteSeenFromBehind();
            route.setOutline(true, Color.black);

            // The outline pass makes two black images 3 wide before the two red ones 1 wide, so
            // the outlines come first among the siblings and draw underneath.
            route.createLinesFromVector3(Polyline(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0)), new List<Color> { Red });
            Image[] drawn = Lines();
            Assert.Equal(new[] { 3f, 3f, 1f, 1f }, System.Array.ConvertAll(drawn, l => Size(l).x));
            Assert.Equal(new[] { Color.black, Color.black, Red, Red }, System.Array.ConvertAll(drawn, l => l.color));

            route.setOutline(false, Color.black);
            // Both points are behind the camera at z = -10, so nothing is drawn; with only one end
            // behind it, the segment is still drawn.
            route.createLinesFromVector3(Polyline(new Vector3(0, 0, -20), new Vector3(1, 0, -30)), new List<Color> { Red });
            Assert.Empty(Lines());
            route.createLinesFromVector3(Polyline(new Vector3(0, 0, 0), new Vector3(1, 0, -20)), new List<Color> { Red });
            Assert.Single(Lines());
        }

        [Fact]
        public void LineGroup_can_be_hidden_and_destroyed()
        {
            LineGroup route = RouteSeenFromBehind();

            route.enable(false);
            Assert.False(route.isActive());
            // Re-enabled before destroy so that Find, which skips inactive objects, can return
            // null only because Route is gone.
            route.enable(true);
            route.destroy();
            Assert.Null(GameObject.Find("Route"));
        }
    }
}
