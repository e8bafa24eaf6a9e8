/*
 * Holds a snapping contour made of an area, a set of line segments, node points, extra "highlight"
 * lines and helper "custom lines", and moves points or line sets onto it. Point snapping tries the
 * nearest node first, then the nearest line endpoint, then the nearest point on the nearest line,
 * which may be refined to a grid point; a hit is wrapped in a ContourSnapEntity. Line snapping
 * merges the helper lines with the contour lines, passes them to SnapGeneralContour and shifts
 * every matched line by the returned vector. Helper lines are derived from the contour lines, so
 * the constructors and the matrix Transform rebuild them after the lines change. Line and point
 * collections handed in are kept by reference and changed in place by Add, AddHighlight(s) and
 * Transform.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// This class represents contour entity.
    /// Class supports snapping mechanisms, such as snap to object ( closes part of the contour)
    /// or snap to grid objects ( node points, grid knots)
    /// </summary>
    public class Contour : SnappingObject
    {
        /// <summary>
        /// Private copy of the area; Add and Transform change it in place, and GetContourArea
        /// builds it from the lines only when it is null.
        /// </summary>
        private Area contourArea;
        /// <summary>
        /// Held by reference, so lines added through Add, AddHighlight(s) or changed by Transform
        /// also show up in the caller's collection.
        /// </summary>
        private Line2DCollection linesObject;
        /// <summary>
        /// Helper lines used only by SnapLines; set by CalculateCustomLines or replaced wholesale
        /// by SetCustomLines.
        /// </summary>
        private Line2DCollection customLines;
        /// <summary>
        /// Lines marked as highlights; point snapping reports a snapped line as highlight only when
        /// it is in this set, unless told otherwise.
        /// </summary>
        private Line2DCollection highlights = new Line2DCollection();
        //holds nodes of the contour
        private Point2DCollection pointsObject;

        /// <summary>
        /// Creates an instance of the class Contour
        /// </summary>
        /// <param name="area">contour area</param>
        /// <param name="lines">lines</param>
        /// <param name="points">contour points</param>
        public Contour(Area area, Line2DCollection lines, Point2DCollection points) : base()
        {
            if( lines == null )
            {
                throw new ArgumentNullException("lines");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            // The area is cloned so later Add, Subtract and Transform calls do not change the
            // caller's Area, while lines and points are kept as given.
            contourArea = area.Clone();
            linesObject = lines;
            pointsObject = points;
            // Helper lines depend on the final line set, so they are built last.
            CalculateCustomLines();
        }

        /// <summary>
        /// Creates an instance of the class Contour
        /// </summary>
        /// <param name="shape">shape</param>
        /// <param name="points">points</param>
        private Contour(Area shape, Point2DCollection points) : base()
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            contourArea = shape.Clone();
            // Lines come from the shape outline, so the contour always has segments to snap to
            // even without an explicit line set.
            linesObject = ShapeTools.CreateLinesFromShape(shape, null, double.NaN);
            pointsObject = points;
            // Only curve end points are added as nodes; straight-segment corners are still
            // reachable as line endpoints in TransformToLineOrGrid.
            pointsObject.AddRange(ToPointsEnum(shape));
            CalculateCustomLines();
        }

        /// <summary>
        /// Creates an instance of the class contour
        /// </summary>
        /// <param name="shape">shape</param>
        public Contour(Area shape) : this(shape, new Point2DCollection())
        {
        }

        /// <summary>
        /// Creates an instance of the class contour
        /// </summary>
        /// <param name="area">contour area</param>
        /// <param name="lines">lines</param>
        public Contour(Area area, Line2DCollection lines) : this(area, lines, new Point2DCollection())
        {
        }

        /// <summary>
        /// Creates an instance of the class contour
        /// </summary>
        public Contour() : this(Area.Empty, new Line2DCollection(), new Point2DCollection())
        {
        }

        /// <summary>
        /// Creates an empty instance of the contour
        /// </summary>
        public static Contour Empty
        {
            // A new instance on every get, so callers can change it without affecting anyone else.
            get { return new Contour(); }
        }
#region Methods
        /// <summary>
        /// Adds a contour.
        /// </summary>
        /// <param name="contour">contour</param>
        /// <param name="area">area</param>
        /// <param name="addArea">indicates to add area</param>
        public void Add(Contour contour, Area area, bool addArea)
        {
            if (contour == null)
            {
                throw new ArgumentNullException("contour");
            }

            // The other contour's lines and nodes are appended; its highlight copies go to the
            // front of highlights. CustomLines is not rebuilt here, so it still reflects the lines
            // present before the call.
            Lines.AddRange(contour.Lines);
            highlights.InsertRange(0, contour.GetCustomLines());
            pointsObject.AddRange(contour.Points);

            // With addArea true the given area is united with this one, otherwise cut out of it; a
            // null area leaves the area untouched.
            if (area != null && contourArea != null)
            {
                if (addArea)
                    contourArea.Add(area);
                else
                    contourArea.Subtract(area);
            }
        }

        /// <summary>
        /// Gets a contour polygon
        /// </summary>
        /// <returns></returns>
        public Area GetContourArea()
        {
            // A non-null cached area is returned as is, even when empty; the lines are only used
            // to build it when it is null.
            if (contourArea != null)
                return contourArea;

            if (Lines == null)
                return Area.Empty;

            // The lines are joined into a closed path and the resulting area is cached for later
            // calls.
            Area a = new Area(new GeneralPath(Lines, true));
            contourArea = a;
            return a;
        }
#endregion

#region Properties
        /// <summary>
        /// Contour area
        /// </summary>
        public Area Area
        {
            get { return contourArea; }
        }

        /// <summary>
        /// Lines
        /// </summary>
        public Line2DCollection Lines
        {
            get { return linesObject; }
        }

        /// <summary>
        /// Highlights go to the front of the lines, so in this class's strict less-than searches
        /// they win ties against equally near contour lines.
        /// </summary>
        public void AddHighlights(List<Line2D> lines)
        {
            if (lines == null)
            {
                return;
            }

            linesObject.InsertRange(0, lines);
            highlights.AddRange(lines);
        }

        /// <summary>
        /// Unlike AddHighlights, a single highlight is appended at the end of the lines.
        /// </summary>
        public void AddHighlight(Line2D line)
        {
            if (line == null)
            {
                return;
            }

            linesObject.Add(line);
            highlights.Add(line);
        }

        internal List<Line2D> GetCustomLines()
        {
            // Returns a copy so callers cannot change the highlight set.
            return new List<Line2D>(highlights);
        }

        /// <summary>
        /// Gets lines created during snapping process
        /// </summary>
        public Line2DCollection CustomLines
        {
            get { return customLines; }
        }

        /// <summary>
        /// Gets contour nodes
        /// </summary>
        protected Point2DCollection Points
        {
            get { return pointsObject; }
        }

        /// <summary>
        /// Returns true if the grid is drawn in the active view and snapping to grid is supported
        /// </summary>
        protected bool IsGridInUse
        {
            get
            {
                // Grid snapping is never used in the 3D view mode.
                if (Get.UIManager.ViewMode == ViewModes.View3D)
                {
                    return false;
                }

                PritezaView view = Get.UIManager.GetActiveView();
                // Needs an active view, grid drawing switched on and the ToGrid snap mode enabled.
                return view != null && view.EnableDrawGrid && PritezaSnapping.IsSnapModeSupported(ToolSnapModes.ToGrid);
            }
        }

        protected bool IsSnapToGridCenterSupported
        {
            get
            {
                if (Get.UIManager.ViewMode == ViewModes.View3D)
                {
                    return false;
                }

                PritezaView view = Get.UIManager.GetActiveView();
                // Same checks as IsGridInUse but for ToGridCenter; the result is passed to
                // Grid.Transform to choose centre snapping.
                return view != null && view.EnableDrawGrid && PritezaSnapping.IsSnapModeSupported(ToolSnapModes.ToGridCenter);
            }
        }

        /// <summary>
        /// Both grid values are passed unchanged to Grid.Transform when a line snap is refined to
        /// the grid.
        /// </summary>
        public double GridDensity { get; set; }
        public Point2D GridOrigin { get; set; }
#endregion

        /// <summary>
        /// Disposes instance of the class object
        /// </summary>
        public override void Dispose()
        {
            // After this, TransformToNode and TransformToLineOrGrid see null collections and
            // return NaN, so point snapping finds nothing.
            base.Dispose();
            pointsObject = null;
            linesObject = null;
            highlights.Clear();
        }

        /// <summary>
        /// Set lines
        /// </summary>
        /// <param name="lines">lines</param>
        public void SetCustomLines(Line2DCollection lines)
        {
            // Stays in place until the next CalculateCustomLines call, which the matrix Transform
            // makes, overwrites it.
            customLines = lines;
        }

        /// <summary>
        /// Snap point p
        /// </summary>
        /// <param name="p">2D point</param>
        /// <param name="snapDistance">snap distance</param>
        /// <param name="snapEntity">snap entity</param>
        /// <returns></returns>
        public override Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity)
        {
            // Public entry: a snapped line counts as highlight only if it belongs to the highlight
            // set.
            return Transform(p, snapDistance, false, out snapEntity);
        }

        /// <summary>
        /// Snap point p
        /// </summary>
        /// <param name="p">2D point</param>
        /// <param name="snapDistance">snap distance</param>
        /// <param name="snapEntity">snap entity</param>
        /// <returns></returns>
        protected Point2D Transform(Point2D p, double snapDistance, bool takeNotHighlights, out SnapEntity snapEntity)
        {
            // Priority is node, then line endpoint, then point on a line; the first stage that
            // finds a hit wins.
            snapEntity = null;
            Point2D nearestNodePoint = TransformToNode(p, snapDistance);
            if (!nearestNodePoint.IsNaN())
            {
                // A node snap never carries a highlight line.
                snapEntity = new ContourSnapEntity(Points, Lines, nearestNodePoint, null);
                return nearestNodePoint;
            }

            Object highLightObject;
            Point2D nearestLineOrGridPoint = TransformToLineOrGrid(p, snapDistance, out highLightObject);
            if (!nearestLineOrGridPoint.IsNaN())
            {
                Line2D hl = highLightObject as Line2D;
                // When an endpoint was hit, highLightObject is a Point2D, so the cast gives null
                // and no highlight is reported.
                Line2D highLight = hl != null && ( takeNotHighlights || highlights.ContainsLine(hl))
                    ? hl
                    : null;
                snapEntity = new ContourSnapEntity(Points, Lines, nearestLineOrGridPoint, highLight);
            }

            // NaN when nothing is within snapDistance, and snapEntity then stays null.
            return nearestLineOrGridPoint;
        }

        /// <summary>
        /// Property returns snap modes supported by contour
        /// </summary>
        public override ToolSnapModes SupportedSnapModes
        {
            get { return ToolSnapModes.ToObjects; }
        }

        /// <summary>
        /// Returns the intersection points of line with an entity
        /// </summary>
        /// <param name="snapPoint">snap point</param>
        /// <param name="line">line</param>
        /// <param name="snapDistance">snap distance</param>
        /// <returns></returns>
        public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
        {
            Point2DCollection points = new Point2DCollection();
            // The nearest node is added first if it lies strictly within snapDistance of
            // snapPoint.
            Point2D p = ShapeTools.SearchNearestPoint(pointsObject, snapPoint);
            if (!p.IsNaN() && p.Distance(snapPoint) < snapDistance)
            {
                points.Add(p);
            }

            foreach (Line2D l in Lines)
            {
                // Lines whose PtLineDist from snapPoint exceeds snapDistance are skipped, keeping
                // only lines near the cursor.
                if (l.PtLineDist(snapPoint) > snapDistance)
                {
                    continue;
                }

                if (!l.IntersectsLine(line))
                {
                    continue;
                }

                // A node and a cross point at the same spot are both added; the result may hold
                // duplicates.
                Point2D point = l.CalculateCrossPoint(line);
                if (!point.IsNaN())
                {
                    points.Add(point);
                }
            }

            return points;
        }

        /// <summary>
        /// Linear scan over the nodes using squared distances; it stops early once a squared
        /// distance falls below 1e-5, that is, a real distance under about 0.0032.
        /// </summary>
        private Point2D TransformToNode(Point2D p, double snapDistance)
        {
            if (pointsObject == null || pointsObject.Count == 0)
            {
                return Point2D.NaN;
            }

            Point2D nearestPoint = Point2D.NaN;
            double distance = double.MaxValue;
            foreach (Point2D point in pointsObject)
            {
                double d = p.DistanceSqr(point);
                if (d < distance)
                {
                    distance = d;
                    nearestPoint = point;
                }

                if (Math.Abs(distance) < 1e-5)
                    break;
            }

            // The negated comparison also rejects a NaN distance, since any comparison with NaN is
            // false.
            if (!(p.Distance(nearestPoint) < snapDistance))
            {
                return Point2D.NaN;
            }

            return nearestPoint;
        }

        /// <summary>
        /// Two stages: line endpoints first, then the projection onto the nearest line, optionally
        /// moved to a grid point.
        /// </summary>
        private Point2D TransformToLineOrGrid(Point2D p, double snapDistance, out Object highlight)
        {
            highlight = null;
            if (Lines == null || Lines.Count == 0)
            {
                return Point2D.NaN;
            }

            Point2D nearestPoint = Point2D.NaN;
            double distance = double.MaxValue;
            foreach (Line2D l in Lines)
            {
                double sqrP1 = l.GetP1().DistanceSqr(p);
                double sqrP2 = l.GetP2().DistanceSqr(p);
                if (sqrP1 < distance)
                {
                    distance = sqrP1;
                    nearestPoint = l.GetP1();
                }

                if (sqrP2 < distance)
                {
                    distance = sqrP2;
                    nearestPoint = l.GetP2();
                }
            }

            // An endpoint wins even if a line is closer: with snapDistance 5, an endpoint at 3 is
            // returned although a line passes at 1.
            if (p.Distance(nearestPoint) < snapDistance)
            {
                highlight = nearestPoint;
                return nearestPoint;
            }

            Line2D nearestLine = ShapeTools.SearchNearestLine(Lines, p);
            if (nearestLine != null)
            {
                // Projects p onto the nearest line; the snap succeeds only if that projection is
                // within snapDistance.
                nearestPoint = RingTools.FindNearestPoint(nearestLine, p);
                if (nearestPoint.Distance(p) < snapDistance)
                {
                    highlight = nearestLine;
                    if (IsGridInUse)
                    {
                        Point2D gridPoint = Grid.Transform(nearestPoint, snapDistance, GridDensity, GridOrigin, 
                            IsSnapToGridCenterSupported);
                        // A grid point is used only if it lies on the line within a 0.1 tolerance,
                        // otherwise the plain projection is returned.
                        if (!gridPoint.IsNaN() && nearestLine.IsPointBelongToLine(gridPoint, 0.1))
                        {
                            return gridPoint;
                        }
                    }
                    return nearestPoint;
                }
            }

            return Point2D.NaN;
        }

        /// <summary>
        /// Builds two helper segments per slanted line, each starting at one endpoint and running
        /// along the line's normal; horizontal and vertical lines get none.
        /// </summary>
        private void CalculateCustomLines()
        {
            Line2DCollection lines = new Line2DCollection();
            foreach (Line2D line in Lines)
            {
                if (line.IsHorizontal() || line.IsVertical())
                    continue;

                Vector2D normalVector = line.GetNormal(true);
                lines.Add(new Line2D(line.GetP1(), line.GetP1() + normalVector));
                lines.Add(new Line2D(line.GetP2(), line.GetP2() + normalVector));
            }

            customLines = lines;
        }

        public Contour Clone()
        {
            // Shallow copy: the clone shares the collections and the area, so Add or Transform on
            // either one affects both.
            return (Contour)MemberwiseClone();
        }

        /// <summary>
        /// Transforms to matrix
        /// </summary>
        /// <param name="matrix">matrix</param>
        public void Transform(AffineTransform matrix)
        {
            if (matrix == null)
            {
                throw new ArgumentNullException("matrix");
            }

            // Changes nodes, lines and the cached area in place, then recalculates the helper
            // lines.
            for (int i = 0; i < pointsObject.Count; i++)
            {
                // Points are replaced inside the same collection, so callers holding it see the
                // transformed nodes.
                pointsObject[i] = matrix.Transform(pointsObject[i]);
            }

            for (int i = 0; i < Lines.Count; i++)
            {
                // Line2D.Transform returns a new line, which is stored back in its slot.
                Lines[i] = Lines[i].Transform(matrix);
            }

            if (contourArea != null)
            {
                contourArea.Transform(matrix);
            }

            // Rebuilding discards any lines set through SetCustomLines.
            CalculateCustomLines();
        }

        /// <summary>
        /// Collects only the end points of quadratic and cubic segments; move, line and close
        /// segments add nothing.
        /// </summary>
        private static IEnumerable<Point2D> ToPointsEnum(Shape shape)
        {
            Point2DCollection points = new Point2DCollection();
            PathIterator pIt = shape.GetPathIterator(null);
            double[] p = new double[6];
            while (!pIt.IsDone())
            {
                switch (pIt.CurrentSegment(p))
                {
                    case PathIteratorSeg.QuadTo:
                    {
                        // The coordinate array holds up to three x,y pairs and the segment end is
                        // the last pair used: indexes 2,3 for quadratic and 4,5 for cubic.
                        points.Add(p[2], p[3]);
                        break;
                    }

                    case PathIteratorSeg.CubicTo:
                    {
                        points.Add(p[4], p[5]);
                        break;
                    }
                }

                // The iterator must be advanced on every pass, including ignored segment types, or
                // the loop would never end.
                pIt.Next();
            }

            return points;
        }

        /// <summary>
        /// Calculates snap vector between lines and contour
        /// </summary>
        /// <param name="lines">lines</param>
        /// <param name="snapDistance">snap distance</param>
        /// <param name="snapEntity">snap entity</param>
        /// <returns></returns>
        public override Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            // Helper lines come first, then the contour lines, and both are offered to
            // SnapGeneralContour as targets.
            Line2DCollection combined = new Line2DCollection();
            if(CustomLines != null)
            {
                combined.AddRange(CustomLines);
            }
            combined.AddRange(Lines);

            List<System.Tuple<Line2D, Line2D>> snappedLines;
            Vector3D snapVector = SnapGeneralContour(combined, lines, snapDistance, out snappedLines);         
            snapEntity = null;

            if (snappedLines.Count > 0)
            {
                // Only the X and Y parts of the snap vector are used to shift the matched lines.
                AffineTransform translate = AffineTransform.GetTranslateInstance(snapVector.X, snapVector.Y);
                foreach (Tuple<Line2D, Line2D> line in snappedLines)
                {
                    // Moves the first line of each matched pair in place by the snap vector.
                    line.Item1.ApplyTransformation(translate);
                }

                // The entity is created only when at least one pair matched; otherwise snapEntity
                // stays null.
                snapEntity = new ContourLinesSnapEntity(snappedLines);
            }
            return snapVector;
        }

        /// <summary>
        /// Among lines parallel to the given one, finds the one at the smallest bounded distance,
        /// or null if none are parallel.
        /// </summary>
        public Line2D FindNearestParallelLine(Line2D line)
        {
            Line2D nearest = null;
            double distance = double.MaxValue;
            foreach (Line2D l in Lines)
            {
                if (ShapeTools.AreLinesParallel(line, l))
                {
                    double currentDistance = ShapeTools.GetDistanceBetweenLinesWithBoundPoints(line, l);
                    if (currentDistance >= distance)
                        continue;

                    distance = currentDistance;
                    nearest = l;
                    // A distance below 1e-5 means the lines coincide, so the search stops.
                    if (Math.Abs(distance - 0) < 1e-5)
                        break;
                }
            }

            return nearest;
        }

        public double CalculateDistance(IEnumerable<Line2D> lines)
        {
            // Returns double.MinValue when no line has a parallel match; otherwise the largest
            // gap, e.g. gaps 2 and 5 give 5.
            double maxDistance = double.MinValue;
            foreach (Line2D line in lines)
            {
                Line2D parallel = FindNearestParallelLine(line);
                if (parallel != null)
                {
                    double distance = ShapeTools.GetDistanceBetweenLinesWithBoundPoints(line, parallel);
                    if (distance > maxDistance)
                        maxDistance = distance;
                }
            }

            return maxDistance;
        }

        public bool OverlapsObject(Shape objectShape, Line2DCollection lines, Line2DCollection excludeLines)
        {
            // Clones the contour area into a local that shadows the field, so the cached area is
            // not changed.
            Area contourArea = GetContourArea().Clone();
            if (objectShape != null)
            {
                // The object shape is copied through ICloneableShape before building the area; the
                // result is true when the part outside the contour exceeds 1e-5.
                Area shapeArea = new Area(((ICloneableShape)objectShape).Copy());
                shapeArea.Subtract(contourArea);
                return shapeArea.CalculateArea() > 1e-5;
            }

            Line2DCollection excluded = new Line2DCollection();
            // Without a shape, the lines that are not listed in excludeLines form a closed area,
            // and the part of it outside the contour is tested instead.
            excluded.AddRange(lines.Where(l => !excludeLines.ContainsLine(l)));
            Area area = new Area(new GeneralPath(excluded, true));
            area.Subtract(contourArea);
            double dd = area.CalculateArea();
            return dd > 1e-5;
        }
    }
}
