/*
 * Projects 3D polylines to the screen and draws each segment as a UI line Image under one folder
 * object, reusing a pool of Images across calls. Segments partly behind the camera are clipped at
 * their visible end, and segments entirely behind it are dropped. With an outline enabled, every
 * segment is drawn twice: first wide in the outline colour, then thin in its own colour. Pool
 * entries left over after a call are deactivated rather than destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



namespace JALNERO.UI.Utility.Line
{
    public class LineGroup
    {
        /// <summary>
        /// Pool of every Image created, in creation order. Entries are only added here, and reuse
        /// always takes them from the front.
        /// </summary>
        private List<Image> lines = new List<Image>();
        private GameObject lineFolder;
        private Camera camera;
        private bool outlineEnable;
        private Color outlineColor = Color.black;

        public LineGroup(RectTransform parent = null, string name = null, Camera camera = null)
        {
            // The folder has a RectTransform so it can serve as MakeLine's RectTransform parent.
            lineFolder = new GameObject("", typeof(RectTransform));
            if (parent != null)
            {
                lineFolder.transform.SetParent(parent);
            }
            if (name != null)
            {
                lineFolder.name = name;
            }
            else
            {
                lineFolder.name = "LineGroup Folder";
            }
            if (camera == null)
            {
                // Without a camera argument, the first entry of Camera.allCameras is used.
                this.camera = Camera.allCameras[0];
            }
            else
            {
                this.camera = camera;
            }
        }

        public void destroy()
        {
            GameObject.Destroy(lineFolder);
        }

        public void setOutline(bool outline, Color c)
        {
            outlineEnable = outline;
            outlineColor = c;
        }

        public void enable(bool status)
        {
            // SetActive is called only when the state actually changes.
            if (lineFolder.activeSelf != status)
            {
                lineFolder.SetActive(status);
            }
        }

        public bool isActive()
        {
            return lineFolder.activeSelf;
        }

        public void createLinesFromVector3(List<List<Vector3>> vectorList, List<Color> c, List<float> scales = null)
        {
            // A working copy consumed from the front, so pooled Images are reused in pool order
            // and the drawn lines are always lines[0] to lines[lineCounter-1].
            var existingLines = new List<Image>(lines);
            int oldLengths = lines.Count;
            int lineCounter = 0;
            int runs = 1;

            if (outlineEnable)
            {
                // The outline pass runs first at width 3. The thin pass creates or reuses images
                // later in the pool, which sit later among the folder's children and so render on
                // top.
                runs = 2;
            }


            for (int o = 0; o < runs; o++)
            {

                for (int i = 0; i < vectorList.Count; i++)
                {
                    Color col;
                    float width;
                    if (outlineEnable && o == 0)
                    {
                        width = 3;
                        col = outlineColor;
                    }
                    else
                    {
                        width = 1;
                        // c, and scales when given, are indexed per polyline, so each must have at
                        // least vectorList.Count entries.
                        col = c[i];
                    }
                    float scale = 1;
                    if (scales != null)
                    {
                        scale = scales[i];
                    }
                    // Each consecutive pair of points forms a segment. A polyline with fewer than
                    // two points draws nothing.
                    for (int n = 0; n < vectorList[i].Count - 1; n++)
                    {
                        // Signed depth along the camera's forward axis. A negative value means the
                        // point is behind the camera.
                        float ptAZ1 = Vector3.Dot(camera.transform.forward, vectorList[i][n] - camera.transform.position);
                        float ptAZ2 = Vector3.Dot(camera.transform.forward, vectorList[i][n + 1] - camera.transform.position);
                        Vector3 lineStart;
                        Vector3 lineEnd;
                        if (ptAZ1 >= 0 && ptAZ2 >= 0)
                        {
                            lineStart = camera.WorldToScreenPoint(vectorList[i][n]);
                            lineEnd = camera.WorldToScreenPoint(vectorList[i][n + 1]);
                        }
                        else if (ptAZ1 < 0 && ptAZ2 >= 0)
                        {

                            lineEnd = camera.WorldToScreenPoint(vectorList[i][n + 1]);
                            // The hidden start is replaced by a point moved from the visible end
                            // toward it, by the visible end's screen z. A visible end at depth 4
                            // moves 4 units along the segment.
                            var moved = Vector3.MoveTowards(vectorList[i][n + 1], vectorList[i][n], Mathf.Abs(lineEnd.z));
                            lineStart = camera.WorldToScreenPoint(moved);
                        }
                        else if (ptAZ2 < 0 && ptAZ1 >= 0)
                        {
                            lineStart = camera.WorldToScreenPoint(vectorList[i][n]);
                            var moved = Vector3.MoveTowards(vectorList[i][n], vectorList[i][n + 1], Mathf.Abs(lineStart.z));
                            lineEnd = camera.WorldToScreenPoint(moved);
                        }
                        else
                        {
                            // Both points are behind the camera. Equal zero vectors fail the check
                            // below, so the segment is skipped.
                            lineStart = Vector3.zero;
                            lineEnd = Vector3.zero;
                        }
                        if (lineStart != lineEnd)
                        {
                            Image line;
                            bool newLine = false;
                            if (existingLines.Count > 0)
                            {
                                line = existingLines[0];
                            }
                            else
                            {
                                line = null;
                                newLine = true;
                            }
                            // MakeLine returns null for culled lines without touching the given
                            // Image, so that pooled Image stays at the front for the next segment.
                            line = Line.MakeLine(lineStart, lineEnd, col, lineFolder.transform as RectTransform, line, width, scale);
                            if (line != null)
                            {
                                if (!line.gameObject.activeSelf)
                                {
                                    line.gameObject.SetActive(true);
                                }
                                // New Images join the pool, and reused Images leave the working
                                // copy.
                                if (newLine)
                                {
                                    lines.Add(line);
                                }

                                else
                                {
                                    existingLines.RemoveAt(0);
                                }

                                lineCounter++;
                            }
                        }
                    }
                }
            }
            // Any pool entries past the drawn count are hidden. For example, with 10 pooled and 6
            // drawn, lines[6] to lines[9] are deactivated.
            if (lineCounter < oldLengths)
            {
                for (int i = lineCounter; i < oldLengths; i++)
                {
                    if (lines[i].gameObject.activeSelf)
                    {
                        lines[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
