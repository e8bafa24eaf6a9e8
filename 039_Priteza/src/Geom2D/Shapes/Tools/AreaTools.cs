/*
 * Splits and tidies Area outlines. AreaSplitter walks an Area's path and turns each subpath into a
 * GeneralPath, sorting them into outer bounds and holes by the sign of their area. It attaches
 * each hole to the smallest bound containing it and returns one Area per bound. AreaTools supplies
 * the clean-up passes that CleanShape chains: drop short curves, straighten nearly straight
 * curves, merge collinear line runs, then drop rings of tiny area. It also picks a 2D section from
 * a plane cut through a 3D object, and GetOuterPath reduces a point set to a left-to-right outline
 * polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Results live in instance state: ProcessInternal fills m_holes and m_bounds through
    /// CloseCurPath. Those lists are never cleared, so one instance processes one area.
    /// </summary>
    public class AreaSplitter
    {
        /// <summary>
        /// A hole path together with its first point, which is later tested for containment in each
        /// bound.
        /// </summary>
        public class GenealPathAndPoint
        {
            public GeneralPath GeneralPath;

            public Point2D Point;

            public GenealPathAndPoint(GeneralPath gp, Point2D p)
            {
                GeneralPath = gp;
                Point = p;
            }
        }

        /// <summary>
        /// A bound path with its area; the area is the sort key.
        /// </summary>
        public class GenealPathAndArea : IComparable
        {
            public GeneralPath GeneralPath;
            public double Area;

            public GenealPathAndArea(GeneralPath gp, double area)
            {
                GeneralPath = gp;
                Area = area;

            }

            /// <summary>
            /// Orders ascending by Area so that List.Sort puts the smallest bounds first. obj must
            /// be another GenealPathAndArea, or the cast throws.
            /// </summary>
            public int CompareTo(object obj)
            {
                var p = (GenealPathAndArea)obj;
                if (Area < p.Area)
                    return -1;
                if (Area == p.Area)
                    return 0;
                return 1;
            }
        }

        /// <summary>
        /// Start point of the subpath being built, recorded at each MoveTo and stored with the path
        /// if it turns out to be a hole.
        /// </summary>
        private Point2D m_firstPoint;

        /// <summary>
        /// Each call uses a new splitter, so the hole and bound lists start empty.
        /// </summary>
        public static Area[] Process(Area area)
        {
            return new AreaSplitter().ProcessInternal(area);
        }

        readonly List<GenealPathAndPoint> m_holes = new List<GenealPathAndPoint>();

        readonly List<GenealPathAndArea> m_bounds = new List<GenealPathAndArea>();

        private AreaSplitter()
        {

        }

        /// <summary>
        /// Processing runs in the constructor. GetHoles and GetBoundsCollection then expose the
        /// results, with the holes already appended to their bounds.
        /// </summary>
        public AreaSplitter(Area area)
        {
            ProcessInternal(area);
        }

        public List<GenealPathAndPoint> GetHoles()
        {
            return m_holes;
        }

        public List<GenealPathAndArea> GetBoundsCollection()
        {
            return m_bounds;
        }

        private GeneralPath CurPath { get; set; }

        /// <summary>
        /// Classifies the finished subpath by the sign of RingTools.CalculateShapeArea: negative
        /// means hole, and zero or positive means bound. Resetting CurPath to null lets
        /// ProcessInternal tell whether a subpath is still open.
        /// </summary>
        private void CloseCurPath()
        {
            CurPath.ClosePath();
            double area = RingTools.CalculateShapeArea(CurPath.GetPathIterator(null));
            if (area < 0)
                m_holes.Add(new GenealPathAndPoint(CurPath, m_firstPoint));
            else
                m_bounds.Add(new GenealPathAndArea(CurPath, area));
            CurPath = null;
        }
        private void NewCurPath()
        {
            CurPath = new GeneralPath();
        }

        /// <summary>
        /// Close segments are ignored; a subpath is finished when the next MoveTo arrives or the
        /// iterator ends. Segments that arrive before any MoveTo start a path that has no move of
        /// its own.
        /// </summary>
        private Area[] ProcessInternal(Area originalArea)
        {
            var coords = new double[6];
            PathIterator iterator = originalArea.GetPathIterator(null);
            while (!iterator.IsDone())
            {
                PathIteratorSeg segment = iterator.CurrentSegment(coords);
                switch (segment)
                {
                    case PathIteratorSeg.MoveTo: // a single pair of coords.
                        if (CurPath != null)
                            CloseCurPath();
                        NewCurPath();
                        m_firstPoint = new Point2D(coords[0], coords[1]);
                        CurPath.MoveTo(m_firstPoint);
                        break;
                    case PathIteratorSeg.LineTo:
                        if (CurPath == null)
                            CurPath = new GeneralPath();
                        CurPath.LineTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo: // two pairs of coords (first contains quad control point)
                        if (CurPath == null)
                            CurPath = new GeneralPath();
                        CurPath.QuadTo(coords[0], coords[1], coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo: // three pairs of coords (first two are control points of a cubic curve)
                        if (CurPath == null)
                            CurPath = new GeneralPath();
                        CurPath.CurveTo(
                            coords[0], coords[1],
                            coords[2], coords[3],
                            coords[4], coords[5]
                        );
                        break;
                    case PathIteratorSeg.Close:
                        break;
                }
                iterator.Next();
            }
            // An area with no segments produces no subpath and so returns an empty array.
            if (CurPath == null)
                return new Area[0];
            CloseCurPath();
            // Sorting smallest first sends each hole to the smallest bound that contains its first
            // point, which is the innermost one when bounds nest. A hole that no bound contains is
            // dropped.
            m_bounds.Sort();
            foreach (var hole in m_holes)
            {
                foreach (var bound in m_bounds)
                {
                    if (bound.GeneralPath.Contains(hole.Point))
                    {
                        // connect is false so the hole stays a separate subpath inside the bound.
                        bound.GeneralPath.Append(hole.GeneralPath, false);
                        break;
                    }
                }
            }
            var areas = new Area[m_bounds.Count];
            // Filling from the end reverses the ascending order, so the largest bound comes first:
            // bounds of area 50 and 200 give [200, 50].
            int i = m_bounds.Count - 1;
            foreach (var bound in m_bounds)
                areas[i--] = new Area(bound.GeneralPath);
            return areas;
        }


    }

    public static class AreaTools
    {
        /// <summary>
        /// Compared with the squared chord length, so CleanShape drops curves whose endpoints are
        /// closer than about 0.316.
        /// </summary>
        private const double MIN_SEGMENT_LENGTH_SQR = 0.1;
        /// <summary>
        /// PointsOnOneLineCheck results below this count as points on one line.
        /// </summary>
        private const double MIN_POINT_ON_LINE_CHECK = 1.0;
        /// <summary>
        /// Rings whose absolute area is under this are removed by RemoveSmallRings.
        /// </summary>
        private const double MIN_ALLOWABLE_RING_AREA = 1.0;


        /// <summary>
        /// Rebuilds the shape from the path iterator that takes linearization as its flattening
        /// tolerance. Null and NaN are rejected, as is a negative value; zero passes the checks.
        /// </summary>
        public static Area GetLinearizedArea(Shape area, double linearization)
        {
            if (area == null)
            {
                throw new ArgumentNullException("area");
            }
            if (double.IsNaN(linearization))
            {
                throw new ArgumentException("Linearization coefficient can't be NaN", "linearization");
            }
            if (linearization < 0)
            {
                throw new ArgumentOutOfRangeException("linearization", "Linearization coefficient must be larger than 1");
            }
            PathIterator iter = area.GetPathIterator(null, linearization);
            GeneralPath path = new GeneralPath();
            path.Append(iter, false);
            return new Area(path);
        }

        /// <summary>
        /// Returns one Area per closed subpath. With fewer than two curves, the input itself is the
        /// only item.
        /// </summary>
        public static List<Area> SeparateArea(this Area area)
        {
            if (area == null)
                throw new ArgumentNullException("area");

            var list = new List<Area>();
            if (area.curves.Count < 2)
            {
                list.Add(area);
                return list;
            }

            var path = new GeneralPath();
            PathIterator iter = area.GetPathIterator(null);
            while (!iter.IsDone())
            {
                var coords = new double[6];
                switch (iter.CurrentSegment(coords))
                {
                    // A MoveTo starts a fresh path, and only subpaths ended by a Close segment are
                    // added to the list.
                    case PathIteratorSeg.MoveTo:
                        path = new GeneralPath();
                        path.MoveTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.LineTo:
                        path.LineTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo:
                        path.QuadTo(coords[0], coords[1], coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        path.CurveTo(coords[0], coords[1], coords[2], coords[3], coords[4], coords[5]);
                        break;
                    case PathIteratorSeg.Close:
                        path.ClosePath();
                        list.Add(new Area(path));
                        break;
                    default:
                        throw new InvalidOperationException("Unknown path segment type");
                }
                iter.Next();
            }

            return list;
        }

        /// <summary>
        /// Clean-up pipeline: drop short curves, turn nearly straight quads and cubics into lines,
        /// remove a trailing order-0 curve, merge collinear line runs with RemoveRepeatingPoints,
        /// and remove small rings. Fewer than two curves in, or a single curve left at the end,
        /// yields an empty Area.
        /// </summary>
        public static Area CleanShape(this Area area)
        {
            if (area.curves.Count < 2)
                return new Area();

            var newCurves = new List<Curve>();
            for (int i = 0; i < area.curves.Count; i++)
            {
                var curve = area.curves[i];
                int order = curve.GetOrder();
                // Order-0 curves are kept untouched; RemoveSmallRings uses them as ring
                // boundaries.
                if (order == 0)
                {
                    newCurves.Add(curve);
                    continue;
                }
                double x0 = curve.GetX0();
                double y0 = curve.GetY0();
                double x1 = curve.GetX1();
                double y1 = curve.GetY1();
                int dir = curve.GetDirection();
                double dx = x1 - x0;
                double dy = y1 - y0;
                // Example: a curve from (0,0) to (0.2,0.2) has squared length 0.08, below 0.1, so
                // it is dropped.
                if ((dx * dx + dy * dy) < MIN_SEGMENT_LENGTH_SQR)
                    continue;

                Point2D mainP = new Point2D(x0, y0);
                Point2D lastP = new Point2D(x1, y1);
                if (order == 2)
                {
                    var cCurve = (Order2)curve;
                    Point2D subP = new Point2D(cCurve.GetCX0(), cCurve.GetCY0());
                    // A quad whose control point passes the on-line check against its chord
                    // becomes an Order1 line with the same endpoints and direction. When the
                    // direction is not Curve.Increasing, the endpoint pairs are handed to Order1
                    // in reverse.
                    if (Point2D.PointsOnOneLineCheck(mainP, subP, lastP) < MIN_POINT_ON_LINE_CHECK)
                    {
                        newCurves.Add(dir == Curve.Increasing ? new Order1(x0, y0, x1, y1, dir) : (Curve)new Order1(x1, y1, x0, y0, dir));
                        continue; 
                    }
                }
                else if (order == 3)
                {
                    var cCurve = (Order3)curve;
                    Point2D subP1 = new Point2D(cCurve.GetCX0(), cCurve.GetCY0());
                    Point2D subP2 = new Point2D(cCurve.GetCX1(), cCurve.GetCY1());
                    var check1 = Point2D.PointsOnOneLineCheck(mainP, subP1, lastP);
                    var check2 = Point2D.PointsOnOneLineCheck(mainP, subP2, lastP);
                    // A cubic is straightened only when both of its control points pass the check.
                    if (check1 < MIN_POINT_ON_LINE_CHECK && check2 < MIN_POINT_ON_LINE_CHECK)
                    {
                        newCurves.Add(dir == Curve.Increasing ? new Order1(x0, y0, x1, y1, dir) : (Curve)new Order1(x1, y1, x0, y0, dir));
                        continue; 
                    }
                }
                newCurves.Add(curve);
            }
            var cleanArea = new Area {curves = newCurves};

            // A trailing order-0 curve has no edges after it.
            if (cleanArea.curves[cleanArea.curves.Count - 1].GetOrder() == 0)
                cleanArea.curves.RemoveAt(cleanArea.curves.Count - 1);

            // Only the Area rebuilt by RemoveRepeatingPoints is kept; RemoveSmallRings then edits
            // its curve list in place.
            cleanArea = RemoveRepeatingPoints(cleanArea);

            RemoveSmallRings(cleanArea.curves);
            if (cleanArea.curves.Count == 1)
                return new Area();
            
            return cleanArea;
        }

        /// <summary>
        /// Walks the list ring by ring, each ring starting at an order-0 curve, and removes a ring
        /// in place when its absolute area is under MIN_ALLOWABLE_RING_AREA. list collects the
        /// current ring, which ends at the next order-0 curve or at the last curve; the last curve
        /// is added to the ring first. Example: take [M0, a, b, M1, c, d] where the ring M0, a, b
        /// is too small. At i = 3 the range 0..2 is removed, giving [M1, c, d]; i goes back to 0
        /// and M1 starts the next ring.
        /// </summary>
        private  static void RemoveSmallRings(List<Curve> curves)
        {
            int lastMoveTo = 0;
            int i = 0;
            var list = new List<Curve>();
            for (; i < curves.Count && curves.Count > 0; i++)
            {
                var curve = curves[i];
                bool isLast = i == curves.Count - 1;
                if (curve.GetOrder() == 0 || isLast)
                {
                    if (list.Count > 0)
                    {
                        if (isLast)
                        {
                            list.Add(curve);
                        }

                        if (Math.Abs(new Area { curves = list }.CalculateArea()) < MIN_ALLOWABLE_RING_AREA)
                        {
                            // The last curve belongs to its ring, so it is removed as well.
                            int removeLenth = i - lastMoveTo;
                            if (isLast)
                                removeLenth++;
                            curves.RemoveRange(lastMoveTo, removeLenth);

                            // A lone remaining curve cannot form a ring, so the list is emptied.
                            if (curves.Count == 1)
                                curves.Clear();
                            // After the removal, the curve that ended the ring sits at lastMoveTo,
                            // so the scan resumes there.
                            i = lastMoveTo;
                        }

                        list.Clear();
                    }
                    lastMoveTo = i;
                }
                list.Add(curve);
            }
        }
        /// <summary>
        /// Rebuilds the area subpath by subpath with the even-odd rule. Consecutive line segments
        /// whose points pass the on-line check against minLength are merged by moving the path's
        /// last point, while quads and cubics are copied as they are. A subpath reaches the result
        /// only when its Close segment is seen.
        /// </summary>
        public static Area RemoveRepeatingPoints(Area area, double minLength)
        {
            var path = new GeneralPath(PathIteratorWindRule.EvenOdd);
            PathIterator it = area.GetPathIterator(null);
            var coords = new double[6];
            var lastSegment = PathIteratorSeg.MoveTo;
            double lastX = double.NaN;
            double lastY = double.NaN;
            Point2D prevPoint = Point2D.NaN;
            // prevPoint is the start of the current straight run and pLinePoint2 is the end of the
            // segment before the new one; each new point is tested against both.
            Point2D pLinePoint2 = Point2D.NaN;

            GeneralPath currPath = new GeneralPath(PathIteratorWindRule.EvenOdd);
            // First line of the current subpath, kept to test the closing corner.
            Line2D lastLine = null;

            while (!it.IsDone())
            {
                PathIteratorSeg segment = it.CurrentSegment(coords);
                switch (segment)
                {
                    case PathIteratorSeg.MoveTo:
                        currPath = new GeneralPath(PathIteratorWindRule.EvenOdd);
                        lastLine = null;

                        lastX = coords[0];
                        lastY = coords[1];
                        currPath.MoveTo(lastX, lastY);
                        break;
                    case PathIteratorSeg.LineTo:
                        if (lastSegment == PathIteratorSeg.MoveTo)
                            lastLine = new Line2D(lastX, lastY, coords[0], coords[1]);
                        if (lastSegment == PathIteratorSeg.LineTo)
                        {
                            var mainP = new Point2D(coords[0], coords[1]);
                            
                            // Example: if (0,0), (5,0) and (10,0) pass the check, the point (5,0)
                            // is moved to (10,0) and the subpath keeps one segment. Otherwise a
                            // new segment is added and the run restarts at the previous end.
                            if (Point2D.PointsOnOneLineCheck(prevPoint, pLinePoint2, mainP) < minLength)
                                currPath.SetLastPointCoords(coords[0], coords[1]);
                            else
                            {
                                currPath.LineTo(coords[0], coords[1]);
                                prevPoint = new Point2D(lastX, lastY);
                            }

                            pLinePoint2 = new Point2D(coords[0], coords[1]);
                        }
                        else
                        {
                            // A line after a MoveTo or a curve starts a new run.
                            prevPoint = new Point2D(lastX, lastY);
                            pLinePoint2 = new Point2D(coords[0], coords[1]);
                            currPath.LineTo(coords[0], coords[1]);
                        }

                        lastX = coords[0];
                        lastY = coords[1];
                        break;
                    case PathIteratorSeg.QuadTo:
                        currPath.QuadTo(coords[0], coords[1], coords[2], coords[3]);
                        lastX = coords[2];
                        lastY = coords[3];
                        break;
                    case PathIteratorSeg.CubicTo:
                        currPath.CurveTo(coords[0], coords[1], coords[2], coords[3], coords[4], coords[5]);
                        lastX = coords[4];
                        lastY = coords[5];
                        break;
                    case PathIteratorSeg.Close:
                        currPath.ClosePath();
                        
                        // At the close, the last point is tested with the first line's start and
                        // end. When the last point coincides with that start, prevPoint stands in
                        // for it.
                        if (lastSegment == PathIteratorSeg.LineTo && lastLine != null)
                        {
                            var mainP = new Point2D(lastX, lastY);
                            // 0.00001 is a squared distance, so points closer than about 0.0032
                            // count as the same point.
                            if (mainP.DistanceSqr(lastLine.GetP1()) < 0.00001)
                                mainP = prevPoint;
                            if (Point2D.PointsOnOneLineCheck(mainP, lastLine.GetP1(), lastLine.GetP2()) < minLength)
                            {
                                var p = new GeneralPath();
                                p.MoveTo(mainP);
                                p.LineTo(lastLine.GetP1());
                                p.LineTo(lastLine.GetP2());
                                p.ClosePath();

                                // The three points are appended as a separate closed triangle;
                                // under the even-odd rule this flips the inside state of that thin
                                // triangle region.
                                currPath.Append(p, false);
                            }
                        }

                        path.Append(currPath, false);
                        break;
                    default:
                        throw new InvalidOperationException("Unknown path segment type");
                }
                lastSegment = segment;
                it.Next();
            }
            return new Area(path);
        }

        /// <summary>
        /// Uses MIN_POINT_ON_LINE_CHECK as the threshold.
        /// </summary>
        public static Area RemoveRepeatingPoints(Area area)
        {
            return RemoveRepeatingPoints(area, MIN_POINT_ON_LINE_CHECK);
        }

        /// <summary>
        /// minLength is compared with the squared chord length, so 0.25 drops curves shorter than
        /// 0.5. A dropped curve's end point is given to the last kept curve of the same ring so the
        /// chain stays connected. A short curve right after an order-0 curve is dropped with
        /// nothing stretched. Fewer than two curves yields an empty Area.
        /// </summary>
        public static Area RemoveSmallSegments(Area area, double minLength)
        {
            if (area.curves.Count < 2)
                return new Area();

            var newCurves = new List<Curve>();
            Curve lastAddedCurve = null;

            for (int i = 0; i < area.curves.Count; i++)
            {
                var curve = area.curves[i];

                if (curve.GetOrder() == 0)
                {
                    lastAddedCurve = null;
                    newCurves.Add(curve);
                    continue;
                }

                double dx = curve.GetX1() - curve.GetX0();
                double dy = curve.GetY1() - curve.GetY0();
                if ((dx * dx + dy * dy) < minLength)
                {
                    if (lastAddedCurve != null)
                        lastAddedCurve.SetEndPoint(curve.GetX1(), curve.GetY1());
                    continue;
                }
                newCurves.Add(curve);
                lastAddedCurve = curve;
            }

            return new Area { curves = newCurves };
        }

        /// <summary>
        /// Cuts the object with the plane, converts each outer ring to an Area and drops rings
        /// whose bounds are under 5 in width or height. With fewer than two rings, the union is
        /// returned. Otherwise the rules below choose the union's outline from GetOuterPath, the
        /// union of two similar rings, or the smallest remaining ring.
        /// </summary>
        public static Area GetIntersection(Plane plane, Object3D transformedObj3d)
        {
            var rings = RingTools.GetOutterRings(transformedObj3d.BuildIntersection(plane));

            var combinedArea = new Area();
            var areas = new List<Area>();
            foreach (var ring in rings)
            {
                var area = RingTools.RingToArea(ring);
                var bounds2 = area.GetBounds();
                if (bounds2.Width < 5 || bounds2.Height < 5)
                    continue;

                combinedArea.Add(area);
                areas.Add(area);
            }
            if (rings.Count < 2)
                return combinedArea;
            var result = combinedArea;
            double maxArea = combinedArea.CalculateArea();
            var bounds = combinedArea.GetBounds();

            var resultCollection = new List<Tuple<Area,double>>();
            bool areAreasEqual = true;
            if (bounds.Width > 1 && bounds.Height > 1)
            {
                // spread and parts compare the union with each ring. A ring more than ten times
                // smaller in either measure is skipped, as is a ring over 100 whose area is within
                // 1 of the union's.
                for (int i = areas.Count - 1; i >= 0;  i--)
                {
                    var ar = areas[i];
                    var arBounds = ar.GetBounds();
                    var spread = Math.Max(bounds.Width/arBounds.Width, bounds.Height/arBounds.Height);
                    var arArea = ar.CalculateArea();
                    var parts = maxArea / arArea;
                    if (spread > 10 || parts > 10)
                        continue;

                    if (arArea > 100 && Math.Abs(arArea - maxArea) < 1)
                        continue;

                    resultCollection.Add(new Tuple<Area,double>(ar, arArea));

                    if (areAreasEqual)
                    {
                        // areAreasEqual stays true only while each kept ring's ratio is within
                        // 0.001 of 1 or at least 1.8. For a union of 1000, a ring of 600 gives
                        // parts 1.67 and clears the flag.
                        if (Math.Abs(parts - 1) > 0.001 && parts < 1.8)
                            areAreasEqual = false;
                    }
                }
            }

            // More than four kept rings, or more than five rings with the flag still set, are
            // replaced by the outline polygon from GetOuterPath.
            if (resultCollection.Count > 4 || (areas.Count > 5 && areAreasEqual))
            {
                result = new Area(GetOuterPath(result));
                return result;
            }

            // Two kept rings whose areas differ by less than 200 are merged; rings of 400 and 500
            // give their union. Add changes the first ring's Area object.
            if (resultCollection.Count == 2 && Math.Abs(resultCollection[0].Item2 - resultCollection[1].Item2) < 200)
            {
                result = resultCollection[0].Item1;
                result.Add(resultCollection[1].Item1);
                return result;
            }

            // Otherwise the smallest kept ring wins, so 400 is chosen over 700. If no ring was
            // kept, the union from above is returned.
            var min = double.MaxValue;
            foreach (var val in resultCollection)
            {
                var valArea = val.Item2;
                if (valArea > 100 && Math.Abs(valArea - maxArea) < 1)
                    continue;

                if (valArea < min)
                {
                    min = valArea;
                    result = val.Item1;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a polygon around the area's points with one column per distinct X, each keeping
        /// its smallest and largest Y. The path starts on the first column from largest to smallest
        /// Y and runs left to right along one chain. It then returns right to left through
        /// upperPoints, which is filled by inserting at the front.
        /// </summary>
        public static GeneralPath GetOuterPath(Area area)
        {
            CleanShape(area);
            var points = ShapeTools.CreatePointsFromShape(area, true);

            // SortedList keeps the columns in ascending X, and points with exactly equal X share a
            // column.
            var map = new SortedList<double, Tuple<double, double>>();
            foreach (var point in points)
            {
                if (map.ContainsKey(point.X))
                {
                    var t = map[point.X];
                    if (t.Item1 > point.Y)
                        map[point.X] = new Tuple<double, double>(point.Y, t.Item2);
                    if (t.Item2 < point.Y)
                        map[point.X] = new Tuple<double, double>(t.Item1, point.Y);
                }
                else
                {
                    map.Add(point.X, new Tuple<double, double>(point.Y, point.Y));
                }
            }

            var x = map.Keys[0];
            var minY = map[x].Item1;
            var maxY = map[x].Item2;

            var path = new GeneralPath();
            path.MoveTo(x, maxY);
            // minY and maxY remain those of the first column for the whole loop, so this test
            // picks one strategy for every column.
            if (Math.Abs(minY - maxY) > 0.001)
                path.LineTo(x, minY);

            var upperPoints = new List<Point2D>();

            var startP = new Point2D(x, minY);
            var prevTopP = startP;

            foreach (var p in map)
            {
                var value = p.Value;
                // With a tall first column, every column's smallest Y joins the forward chain and
                // its largest Y goes into upperPoints.
                if (Math.Abs(minY - maxY) > 0.001)
                {
                    upperPoints.Insert(0, new Point2D(p.Key, value.Item2));
                    prevTopP = new Point2D(p.Key, value.Item1);
                    path.LineTo(prevTopP);
                }
                else
                {
                    // With a single-point first column, each column's smallest Y is assigned to
                    // one of the two chains. While the chain still sits at the start point, it
                    // takes only points with smaller Y. Afterwards a point joins the chain when it
                    // is closer to the chain's last point than to the newest upperPoints entry, or
                    // to the start if upperPoints is empty. Largest Y values are not used on this
                    // branch.
                    var newTopP = new Point2D(p.Key, value.Item1);
                    if (prevTopP.Equals(startP, 0.001))
                    {
                        if (newTopP.Y < startP.Y)
                        {
                            prevTopP = newTopP;
                            path.LineTo(prevTopP);
                        }
                        else
                            upperPoints.Insert(0, newTopP);
                    }
                    else
                    {

                        var distToImm = (upperPoints.Count == 0 ? startP : upperPoints[0]).Distance(newTopP);
                        var distToPrev = prevTopP.Distance(newTopP);

                        if (distToImm > distToPrev)
                        {
                            prevTopP = newTopP;
                            path.LineTo(prevTopP);
                        }
                        else
                            upperPoints.Insert(0, newTopP);
                    }
                }
            }

            // upperPoints runs from right to left, leading the polygon back toward the first
            // column before ClosePath.
            foreach (var point in upperPoints)
            {
                path.LineTo(point);
            }
            path.ClosePath();
            return path;
        }
    }
}
