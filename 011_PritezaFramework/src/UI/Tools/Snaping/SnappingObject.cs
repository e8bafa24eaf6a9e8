using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Snapping object. Base abstraction for Snapping objects.
    /// </summary>
    public abstract class SnappingObject: System.IDisposable
    {
        /// <summary>
        /// Transform the point to a new point.
        /// </summary>
        /// <param name="p">Input point.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="snapEntity">Snap entity as output.</param>
        /// <returns>Transformed point.</returns>
        public abstract Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity);

        /// <summary>
        /// Snap line collection.
        /// </summary>
        /// <param name="lines">Line collection.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="wasSnapAlreadyPerformed">In case already some snap was performed on this line collection.</param>
        /// <param name="snapEntity">Snap entity on line that prolongation was used (if any).</param>
        /// <returns>Vector of snapping if any.</returns>
        public abstract Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity);

        /// <summary>
        /// Supported snapping modes.
        /// </summary>
        public abstract ToolSnapModes SupportedSnapModes { get; }

        /// <summary>
        /// Get intersection points.
        /// </summary>
        /// <param name="snapPoint">Snap point.</param>
        /// <param name="line">Line.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <returns>Intersection points.</returns>
        public abstract Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance);

        /// <summary>
        /// Reset snapped objects (no object snapped for next iterations).
        /// </summary>
        public virtual void ResetSnappedObjects()
        {
        }

        /// <summary>
        /// Snaps general contour (not PhysContour or ProfilContour).
        /// </summary>
        /// <param name="snappableContourLines">Snappable contour lines.</param>
        /// <param name="selectedContourLines">User selected contour lines.</param>
        /// <param name="snapDistance">Snap distance.</param>
        /// <param name="snappedContourLines">Returns all line pairs that will be snapped and form a contour together.</param>
        /// <returns>Snapping distance for the contour.</returns>
        protected Vector3D SnapGeneralContour(Line2DCollection snappableContourLines, Line2DCollection selectedContourLines, 
            double snapDistance, out List<System.Tuple<Line2D, Line2D>> snappedContourLines)
        {
            //lines that are selectecd are in the same direction and are close to snappableContourLines
            snappedContourLines = new List<System.Tuple<Line2D, Line2D>>();
            // Collects at most two pairs of parallel, close lines, each with a direction not
            // already taken, so the contour can be fixed in two directions.
            foreach (Line2D line in snappableContourLines)
            {
                foreach (Line2D mouseLine in selectedContourLines)
                {
                    //test for shared parallelization
                    if (!ShapeTools.AreLinesParallel(line, mouseLine))
                    {
                        continue;
                    }

                    double dist = ShapeTools.GetDistanceBetweenParallelLines(line, mouseLine);
                    // The lines must be close both as infinite lines and at their bounding points,
                    // so far-off collinear edges are skipped.
                    if (!double.IsNaN(dist) && dist < snapDistance &&
                            ShapeTools.GetDistanceBetweenLinesWithBoundPoints(line, mouseLine) < snapDistance && !IsContourLinesPairInCollection(snappedContourLines, line, mouseLine))
                    {
                            // Only one pair per direction is kept; a second parallel pair would
                            // add the same shift twice.
                            if (!System.Linq.Enumerable.Any(snappedContourLines, t => ShapeTools.AreLinesParallel(t.Item1, line)))
                            {
                                // The snappable line is copied so the stored pair does not follow
                                // later changes to the original.
                                snappedContourLines.Add(new System.Tuple<Line2D, Line2D>((Line2D)line.Copy(), mouseLine));                                
                            }
                    }

                    if (snappedContourLines.Count >= 2)
                    {
                        break;
                    }
                }

                if (snappedContourLines.Count >= 2)
                {
                    break;
                }
            }

            // NaN means nothing matched, which callers can tell apart from a zero shift.
            if (snappedContourLines.Count == 0)
            {
                return Vector3D.NaN;
            }

            Vector3D res = new Vector3D();

            AffineTransform affneT = new AffineTransform();

            foreach (var lpair in snappedContourLines)
            {
                var line = lpair.Item1;
                var mouseLine = lpair.Item2;

                // The offset between the two lines is measured on the perpendicular through the
                // snappable line's first point.
                Point2D tmp = line.GetPerpendicularLineAtPoint(line.GetP1()).CalculateCrossPoint(mouseLine);
                if (!tmp.IsNaN())
                {
                    Vector2D snapVec = line.GetP1() - tmp;
                    // Shifts in two non-parallel directions are added together, moving the
                    // selection onto both edges.
                    res += new Vector3D(snapVec, 0);
                    affneT.Translate(snapVec.X, snapVec.Y);
                }
            }

            return res;
        }       

        private bool IsContourLinesPairInCollection(List<System.Tuple<Line2D, Line2D>> smLines, Line2D line, Line2D contourLine)
        {
            // Pairs are compared with Equals on both lines, so the same edge pair is never added
            // twice.
            return System.Linq.Enumerable.Any(smLines, pair => pair.Item1.Equals(line) && pair.Item2.Equals(contourLine));
        }        

        /// <summary>
        /// Gets if object is disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return _disposed;
            }
        }

        bool _disposed = false;

        /// <summary>
        /// Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Represents a collection of SnappingObject types.
    /// </summary>
    public class SnappingObjectCollection : System.Collections.Generic.List<SnappingObject>
    {
    }
}
