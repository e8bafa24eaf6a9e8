/*
 * Provides static 2D and 3D geometry helpers for building-model objects: converting Xbim points
 * and vectors, measuring areas, distances, overlaps and intersections, and turning point sets or
 * paths into line outlines. The outline path runs from ConvertGeneralPathToLines, which flattens a
 * path into one line per subpath and removes repeated lines, to GetMergedSameDirectionLines, which
 * repeatedly chains the lines with SortLines and joins neighbours that have equal direction
 * vectors. GetLinesFromPoints builds an outline from the convex hull found by MakeConvexHull,
 * which first drops points with HullCull and GetMinMaxBox and then wraps the rest using the
 * AngleValue pseudo-angle. No state is shared between calls, apart from the TOLERANCE constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Xbim.Common.Geometry;

namespace BimLibrary
{
    public static class IfcGeometry
    {
        /// <summary>
        /// Distance and difference threshold used to match chain endpoints in SortLines, to treat Y
        /// values as tied in MakeConvexHull and to detect parallel lines in GetIntersectionPoint.
        /// </summary>
        private const double TOLERANCE = 0.000000001;

        /// <summary>
        /// The lines are appended into one path and closed, so the result is Unknown unless
        /// RingTools finds exactly one ring in it; otherwise the winding of that ring's points is
        /// returned.
        /// </summary>
        public static Directions FindLinesDirection(IEnumerable<Line2D> lines)
        {
            GeneralPath gp = new GeneralPath();
            foreach (var line2D in lines) gp.Append(line2D, true);
            gp.ClosePath();
            RingCollection rings = RingTools.ShapeToRingCollection(gp, 10);
            if (rings.Count != 1) return Directions.Unknown;
            Directions direction = DirectionCalculator.GetRingBypassDirection(rings[0].Points);
            return direction;
        }

        /// <summary>
        /// Moves the point by distance along the direction (xDirection, yDirection), of which only
        /// the angle is used, and rounds both coordinates to 2 decimals; e.g. point (1,1),
        /// direction (0,5), distance 2 gives (1,3).
        /// </summary>
        public static Point2D TransformPoint(Point2D point, double yDirection, double xDirection, double distance)
        {
            double angle = Math.Atan2(yDirection, xDirection);
            double cosAngle = Math.Cos(angle);
            double sinAngle = Math.Sin(angle);
            double x = distance * cosAngle + point.X;
            double y = distance * sinAngle + point.Y;
            return new Point2D(Math.Round(x, 2), Math.Round(y, 2));
        }

        public static Point3D ToPoint3D(this XbimVector3D vector)
        {
            return new Point3D(vector.X, vector.Y, vector.Z);
        }

        public static Point3D ToPoint3D(this XbimPoint3D point)
        {
            return new Point3D(point.X, point.Y, point.Z);
        }

        public static Vector3D GetVectorAbs(this Vector3D vector)
        {
            return new Vector3D(Math.Abs(vector.X), Math.Abs(vector.Y), Math.Abs(vector.Z));
        }

        public static Vector2D GetVectorAbs(this Vector2D vector)
        {
            return new Vector2D(Math.Abs(vector.X), Math.Abs(vector.Y));
        }

        public static BoundingBox2D GetBoundingBox2D(IEnumerable<Point2D> points)
        {
            var box = new BoundingBox2D();
            foreach (var point2D in points)
            {
                box.Add(point2D);
            }
            return box;
        }

        public static List<Line2D> RotateToNearestAxis(IEnumerable<Line2D> lines)
        {
            var result = new List<Line2D>();
            // The first of the longest lines sets the reference vector; an empty sequence makes
            // Max throw.
            double maxLength = lines.Max(x => x.Length);
            Vector2D biggestLineVector = lines.First(x => x.Length == maxLength).GetVector(false);

            // Atan2(y,0) is π/2 for positive Y and atan2(0,x) is π for negative X, so (1,1) picks
            // OrtX and (-1,1) picks OrtY.
            var directionToRight = Math.Atan2(biggestLineVector.Y, 0) > Math.Atan2(0, biggestLineVector.X) ? Vector2D.OrtX : Vector2D.OrtY;

            biggestLineVector -= directionToRight;

            double angle = Math.Atan2(biggestLineVector.Y, biggestLineVector.X);


            for (int i = 0; i < result.Count; i++)
            {
                result[i] = result[i].Transform(AffineTransform.GetRotateInstance(angle));
            }

            return result;
        }

        public static Line2DCollection GetMergedSameDirectionLines(IEnumerable<Line2D> lines)
        {
            // SortLines keys each line by its hash code string, so two lines with equal hash codes
            // make ToDictionary throw; a null result from an empty input becomes an empty
            // collection.
            var result = new Line2DCollection((SortLines(lines.ToDictionary(x => x.GetHashCode().ToString(), x => x)) ?? new Dictionary<string, Line2D>()).Select(x => x.Value));
            var ignoreLines = new List<Line2D>();
            while (true)
            {
                bool somethingMerged = false;
                // The chain is sorted again on every pass because a merged line is added at the
                // end, which breaks the adjacency the pairwise scan depends on.
                result = new Line2DCollection((SortLines(result.ToDictionary(x => x.GetHashCode().ToString(), x => x)) ?? new Dictionary<string, Line2D>()).Select(x => x.Value));
                for (int i = 1; i < result.Count(); i++)
                {
                    var previousLine = result[i - 1];
                    var currentLine = result[i];
                    if (previousLine.GetVector(true) == currentLine.GetVector(true))
                    {
                        Point2D[] tmp =
                        {
                            previousLine.GetP1(),
                            previousLine.GetP2(),
                            currentLine.GetP1(),
                            currentLine.GetP2()
                        };
                        // The shared joint point occurs twice and is dropped, leaving the outer
                        // ends; e.g. (0,0)-(1,0) and (1,0)-(3,0) become (0,0)-(3,0).
                        tmp = tmp.Where(x => tmp.Count(y => y == x) == 1).ToArray();
                        result.Remove(previousLine);
                        result.Remove(currentLine);
                        result.Add(new Line2D(tmp.FirstOrDefault(), tmp.LastOrDefault()));
                        somethingMerged = true;
                        // The scan restarts after each merge because the collection was changed;
                        // the loop ends on the first pass that merges nothing.
                        break;
                    }
                }

                if (!somethingMerged) break;
            }

            return result;
        }

        /// <summary>
        /// Walks from the first entry along endpoint links within TOLERANCE, so only lines
        /// reachable from that entry are returned; entries it takes are removed from the passed
        /// dictionary, so the caller's dictionary is changed.
        /// </summary>
        public static Dictionary<string, Line2D> SortLines(Dictionary<string, Line2D> linesDictionary)
        {
            // An empty input returns null rather than an empty dictionary, which callers must
            // handle.
            if (linesDictionary.Count < 1)
            {
                return default(Dictionary<string, Line2D>);
            }

            Dictionary<string, Line2D> orderedLines = new Dictionary<string, Line2D>()
            {
                { linesDictionary.ElementAt(0).Key, (linesDictionary.ElementAt(0).Value)},
            };

            // orderedLines grows inside the loop, so each added line is visited in turn and the
            // walk follows the chain to its end.
            for (int i = 0; i < orderedLines.Count; i++)
            {
                // Looks for a line that starts where line i ends; the key check stops a line from
                // matching itself.
                var nextLine = linesDictionary.FirstOrDefault(x => x.Value.GetP1().Distance(orderedLines.ElementAt(i).Value.GetP2()) < TOLERANCE && x.Key != orderedLines.ElementAt(i).Key);
                if (nextLine.Value != null)
                {
                    // A line already in the chain ends work on line i, and the end-to-end search
                    // below is skipped for it.
                    if (orderedLines.ContainsKey(nextLine.Key)) continue;
                    orderedLines.Add(nextLine.Key, nextLine.Value);
                    linesDictionary.Remove(nextLine.Key);
                }
                // A line whose end point meets line i's end point is passed through Inverse before
                // it is added to the chain.
                nextLine = linesDictionary.FirstOrDefault(x => x.Value.GetP2().Distance(orderedLines.ElementAt(i).Value.GetP2()) < TOLERANCE && x.Key != orderedLines.ElementAt(i).Key);
                if (nextLine.Value != null && !orderedLines.ContainsKey(nextLine.Key))
                {
                    var line2D = nextLine.Value;
                    line2D.Inverse();
                    orderedLines.Add(nextLine.Key, line2D);
                    linesDictionary.Remove(nextLine.Key);
                }
            }

            return orderedLines;
        }

        /// <summary>
        /// Trapezoid (shoelace) sum over the closed ring; the absolute value makes the result the
        /// same for either winding. A non-null empty sequence fails on pointsList[0].
        /// </summary>
        public static double GetPolygonArea(IEnumerable<Point2D> points)
        {
            if (points == null)
            {
                return 0;
            }

            var result = 0d;
            var pointsList = points.ToList();
            var pointsCount = pointsList.Count();
            Point2D[] pt = new Point2D[pointsCount + 1];
            pointsList.CopyTo(pt, 0);
            // The first point is repeated at the end so the last edge closes the polygon.
            pt[pointsCount] = pointsList[0];

            for (int i = 0; i < pointsCount; i++)
            {
                // Square (0,0),(2,0),(2,2),(0,2): the terms are 0, 0, (0-2)*(2+2)/2 = -4 and 0, so
                // the area is 4.
                result += (pt[i + 1].X - pt[i].X) * (pt[i + 1].Y + pt[i].Y) / 2;
            }

            return Math.Abs(result);
        }

        public static Point2D GetClosestPoint(Point2D[] points, Point2D point)
        {
            Point2DCollection pointscol = new Point2DCollection();
            pointscol.AddRange(points);
            Point2D nearestPoint = pointscol.GetNearestPointTo(point);
            return nearestPoint;
        }

        public static bool IsObjectsIntersects(IEnumerable<Line2D> ifcObjectLines1, IEnumerable<Line2D> ifcObjectLines2)
        {
            var minDistance = double.MaxValue;
            foreach (var line2D in ifcObjectLines1)
            {
                foreach (var secondLine in ifcObjectLines2)
                {
                    // Minimum endpoint-based distance over all pairs, used for the proximity
                    // threshold below.
                    var distance = FindDistanceBetweenSegments(line2D, secondLine);
                    minDistance = minDistance > distance ? distance : minDistance;

                    if (line2D.IsPointBelongToLine(secondLine.GetP1()) || line2D.IsPointBelongToLine(secondLine.GetP1()))
                    {
                        return true;
                    }
                }
            }

            // Objects count as intersecting when the closest pair is within 100.1.
            // FindDistanceBetweenSegments only measures from endpoints, so the IntersectsLine pass
            // also catches pairs that cross away from those endpoints.
            var resultDistance = minDistance <= 100.1;
            resultDistance = resultDistance || ifcObjectLines1.SelectMany(item => ifcObjectLines2, (item, subItem) => new { item, subItem })
                .Where(t => t.item.IntersectsLine(t.subItem))
                .Select(t => t.item).Any();
            return resultDistance;
        }

        /// <summary>
        /// Uses the centres of the two shortest lines; for a 10 by 2 rectangle the short sides give
        /// centres (0,1) and (10,1), the long centre line. Fewer than two lines give Line2D.Empty.
        /// </summary>
        public static Line2D GetCenterLineFromBoundingBox(IEnumerable<Line2D> ifcObjectLines)
        {
            var listOfBoundingBox = ifcObjectLines.OrderBy(x => x.Length).ToList();
            if (listOfBoundingBox.Count < 2) return Line2D.Empty;
            var p1 = listOfBoundingBox.ElementAt(0).GetCenterPoint();
            var p2 = listOfBoundingBox.ElementAt(1).GetCenterPoint();

            return new Line2D(p1, p2);
        }

        public static Line2DCollection ConvertGeneralPathToLines(GeneralPath spaceHull)
        {
            try
            {
                var transform = new AffineTransform();
                // Identity transform with flatness 1, so curves come back as line segments.
                var pathIterator = spaceHull.GetPathIterator(transform, 1);

                // Only the first two values of each segment are read, which is enough for move-to
                // and line-to segments.
                double[] data = new double[2];

                bool newFig = true;

                List<List<Point2D>> points2DLists = new List<List<Point2D>>();

                List<Point2D> linePoints = new List<Point2D>();

                while (!pathIterator.IsDone())
                {
                    var pathSeg = pathIterator.CurrentSegment(data);

                    switch (pathSeg)
                    {
                        case PathIteratorSeg.SegLineto:
                            linePoints.Add(new Point2D(data[0], data[1]));
                            break;
                        case PathIteratorSeg.SegMoveto:

                            // A move-to closes off the current point group unless it is the first
                            // figure or comes right after a close, which has already saved it.
                            if (!newFig)
                            {
                                points2DLists.Add(linePoints.Select(x => x).ToList());
                                linePoints.Clear();
                            }

                            newFig = false;
                            linePoints.Add(new Point2D(data[0], data[1]));
                            break;
                        case PathIteratorSeg.SegClose:
                            points2DLists.Add(linePoints.Select(x => x).ToList());
                            linePoints.Clear();
                            newFig = true;
                            break;
                    }

                    pathIterator.Next();
                }

                // An open last subpath, not ended by a close, is still kept.
                if (linePoints.Count > 0)
                {
                    points2DLists.Add(linePoints.Select(x => x).ToList());
                    linePoints.Clear();
                }

                // Each point group becomes a single line from its first point to its last; any
                // points in between are not used.
                var lines2D = points2DLists.Select(x => new Line2D(x.FirstOrDefault(), x.LastOrDefault()));

                var resultLines = new List<Line2D>();

                var scaledTolerance = 0.01;

                foreach (var item in lines2D)
                {
                    // Lines whose ends match within 0.01 in either orientation are treated as
                    // duplicates, and only the first one is kept.
                    if (!resultLines.Any(x => (x.GetP1().Distance(item.GetP1()) < scaledTolerance && x.GetP2().Distance(item.GetP2()) < scaledTolerance)
                    || (x.GetP1().Distance(item.GetP2()) < scaledTolerance && x.GetP2().Distance(item.GetP1()) < scaledTolerance)))
                        resultLines.Add(item);
                }

                var mergedLines = GetMergedSameDirectionLines(resultLines);
                return mergedLines;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Duplicate points are removed, then consecutive hull points are joined and the last is
        /// joined back to the first, giving a closed outline.
        /// </summary>
        public static Line2DCollection GetLinesFromPoints(IEnumerable<Point2D> objectPoints)
        {
            var objectPointsList = objectPoints.Distinct().ToList();
            var hull = MakeConvexHull(objectPointsList);
            var resultLines = new Line2DCollection();

            for (var i = 1; i < hull.Count; i++)
            {
                resultLines.Add(new Line2D(hull[i - 1], hull[i]));
            }

            resultLines.Add(new Line2D(hull.LastOrDefault(), hull.FirstOrDefault()));

            return resultLines;
        }

        /// <summary>
        /// Gift wrapping: it starts at the lowest point, with ties broken by smaller X, and
        /// repeatedly takes the point with the smallest pseudo-angle that is not below the previous
        /// step's angle. At least two points must survive HullCull, or source[0] fails.
        /// </summary>
        public static Point2DCollection MakeConvexHull(IEnumerable<Point2D> points2D)
        {
            // Create the convex hull's points list.
            List<Point2D> source = points2D.ToList();

            // Cull.
            source = HullCull(source);

            // Find the remaining point with the smallest Y value.
            // if (Y is the same, pick the one with the smallest X.
            Point2D best_pt = source[0];
            foreach (Point2D pt in
                source.Where(pt => (pt.Y < best_pt.Y) ||
                                   ((Math.Abs(pt.Y - best_pt.Y) < TOLERANCE) && (pt.X < best_pt.X))))
            {
                best_pt = pt;
            }

            // This is the starting point.
            Point2DCollection hull = new Point2DCollection() { best_pt };

            // Find the hull.
            source.Remove(best_pt);
            // Pseudo-angles only grow during the wrap, so candidates behind the current direction
            // are skipped.
            double lastAngle = 0;
            do
            {
                // Find the point with the smallest angle that is not below the last angle.
                double prevX = hull[hull.Count - 1].X;
                double prevY = hull[hull.Count - 1].Y;
                best_pt = source[0];
                // 3600 equals AngleValue for a point coincident with the previous one (40 * 90),
                // so such a point never wins the strict comparison.
                double bestAngle = 3600;
                foreach (Point2D pt in source)
                {
                    double checkAngle = AngleValue(prevX, prevY, pt.X, pt.Y);
                    if (checkAngle >= lastAngle && bestAngle > checkAngle)
                    {
                        bestAngle = checkAngle;
                        best_pt = pt;
                    }
                }

                double firstAngle = AngleValue(
                    prevX, prevY,
                    hull[0].X, hull[0].Y);
                // The wrap stops once heading back to the start point is allowed and is no steeper
                // than the best candidate, which closes the hull.
                if ((firstAngle >= lastAngle) && (bestAngle >= firstAngle))
                {
                    break;
                }

                hull.Add(best_pt);
                source.Remove(best_pt);
                lastAngle = bestAngle;

            } while (source.Count != 0);

            // Return the hull as a collection of points.
            return hull;
        }

        /// <summary>
        /// Endpoints are compared with ==, with no tolerance, and the line itself is left out of
        /// the count.
        /// </summary>
        public static bool IsConnectedLine(Line2D line2D, List<Line2D> list)
        {
            int count1 = list.Where(x => (x != line2D)).Count(x => (line2D.GetP1() == x.GetP1() || line2D.GetP1() == x.GetP2()));
            int count2 = list.Where(x => (x != line2D)).Count(x => (line2D.GetP2() == x.GetP1() || line2D.GetP2() == x.GetP2()));
            return (count1 + count2) > 0;
        }

        /// <summary>
        /// Midpoint of a and b moved perpendicular, to the left of a→b, by sqrt(r² − (L/2)²); e.g.
        /// a(0,0), b(2,0), r=√2 gives L=2, an offset of 1 and the centre (1,1).
        /// </summary>
        public static Point2D GetCircleCenter(Point2D a, Point2D b, double radius)
        {
            double offset2 = radius * radius;
            double L = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
            double x3 = (a.X + b.X) / 2;
            double y3 = (a.Y + b.Y) / 2;

            double xOffset = Math.Sqrt((offset2 - (L / 2) * (L / 2))) * ((a.Y - b.Y) / L);

            // When the radius is shorter than half the chord the square root is NaN, and the
            // centre falls back to the midpoint.
            if (double.IsNaN(xOffset))
            {
                xOffset = 0;
            }

            double centerX = x3 + xOffset;

            var yOffset = Math.Sqrt((offset2 - (L / 2) * (L / 2))) * ((b.X - a.X) / L);
            if (double.IsNaN(yOffset))
            {
                yOffset = 0;
            }

            double centerY = y3 + yOffset;

            return new Point2D(centerX, centerY);
        }

        /// <summary>
        /// Like the direction-based overload, but the angle is given directly in radians; the
        /// result is still rounded to 2 decimals.
        /// </summary>
        public static Point2D TransformPoint(Point2D point, double angle, double distance)
        {
            double cosAngle = Math.Cos(angle);
            double sinAngle = Math.Sin(angle);
            double x = distance * cosAngle + point.X;
            double y = distance * sinAngle + point.Y;
            return new Point2D(Math.Round(x, 2), Math.Round(y, 2));
        }

        /// <summary>
        /// Minimum of the four distances from each segment's endpoints to the other line.
        /// </summary>
        public static double FindDistanceBetweenSegments(Line2D l1, Line2D l2)
        {
            double distance = double.MaxValue;
            double testDistance = l2.GetDistanceFromPoint(l1.GetP1());
            if (testDistance < distance) distance = testDistance;
            testDistance = l2.GetDistanceFromPoint(l1.GetP2());
            if (testDistance < distance) distance = testDistance;
            testDistance = l1.GetDistanceFromPoint(l2.GetP1());
            if (testDistance < distance) distance = testDistance;
            testDistance = l1.GetDistanceFromPoint(l2.GetP2());
            if (testDistance < distance) distance = testDistance;
            return distance;
        }

        /// <summary>
        /// Compares only X and Y location and X and Y size within the tolerance; Z is ignored.
        /// </summary>
        public static bool CompareXBimRect3D(XbimRect3D x, XbimRect3D y, double tolerance = 200) =>
            (Math.Abs(x.Location.X - y.Location.X) < tolerance)
            && (Math.Abs(x.Location.Y - y.Location.Y) < tolerance)
            && (Math.Abs(x.SizeX - y.SizeX) < tolerance)
            && (Math.Abs(x.SizeY - y.SizeY) < tolerance);

        /// <summary>
        /// Length of the overlap of [objectMinZ, objectMaxZ] with [spaceMinZ, spaceMaxZ]; 0 when
        /// they are disjoint. Example: space 0..300 and object 250..400 give 50.
        /// </summary>
        public static double GetZLengthInContainer(double spaceMaxZ, double spaceMinZ, double objectMaxZ, double objectMinZ)
        {
            if (objectMinZ > spaceMaxZ || objectMaxZ < spaceMinZ)
            {
                return 0;
            }

            // maxZ holds the lower end of the overlap and minZ the upper end; each starts at the
            // object's bound and is clamped to the space's bound.
            double maxZ = objectMinZ;
            double minZ = objectMaxZ;

            if (spaceMaxZ <= objectMaxZ)
            {
                minZ = spaceMaxZ;
            }

            if (spaceMinZ >= objectMinZ)
            {
                maxZ = spaceMinZ;
            }

            var lengthInSpace = Math.Abs(minZ - maxZ);
            return lengthInSpace;
        }

        public static Point2D GetIntersectionPoint(Line2D a, Line2D b)
        {
            // Direction differences of the two lines; their cross product is the determinant.
            var line1Params = new Point2D(a.GetP1().X - a.GetP2().X, a.GetP1().Y - a.GetP2().Y); //l1
            var line2Params = new Point2D(b.GetP1().X - b.GetP2().X, b.GetP1().Y - b.GetP2().Y); //l2
            // if determinant == 0 so location is parallel
            var determinant = line1Params.X * line2Params.Y - line1Params.Y * line2Params.X;
            // A near-zero determinant means the lines are parallel or collinear, and NaN is
            // returned.
            if (Math.Abs(determinant) < TOLERANCE)
                return Point2D.NaN; // parallel
            else
            {
                // Intersection of the infinite lines, which may lie outside both segments; e.g.
                // (0,0)-(2,2) and (0,2)-(2,0) give det −8, fraction2 −4 and the point (1,1).
                var fraction1 = a.GetP1().X * a.GetP2().Y - a.GetP1().Y * a.GetP2().X;
                var fraction2 = b.GetP1().X * b.GetP2().Y - b.GetP1().Y * b.GetP2().X;
                double x = (fraction1 * line2Params.X - fraction2 * line1Params.X) / determinant;
                double y = (fraction1 * line2Params.Y - fraction2 * line1Params.Y) / determinant;
                return new Point2D(x, y);
            }
        }

        /// <summary>
        /// Picks the extreme points along the four diagonals: ul has the smallest X+Y, ur the
        /// largest X−Y, ll the largest Y−X and lr the largest X+Y.
        /// </summary>
        private static void GetMinMaxCorners(List<Point2D> points, ref Point2D ul, ref Point2D ur, ref Point2D ll, ref Point2D lr)
        {
            // start with all corners at the first point.
            ul = points[0];
            ur = ul;
            ll = ul;
            lr = ul;

            foreach (Point2D pt in points)
            {
                if ((-pt.X - pt.Y) > (-ul.X - ul.Y)) ul = pt;
                if ((pt.X - pt.Y) > (ur.X - ur.Y)) ur = pt;
                if ((-pt.X + pt.Y) > (-ll.X + ll.Y)) ll = pt;
                if ((pt.X + pt.Y) > (lr.X + lr.Y)) lr = pt;
            }
        }

        public static IEnumerable<Line2D> GetConnectedPoints(IEnumerable<Point2D> point2Ds)
        {
            var resultList = new List<Line2D>();
            // The sequence is counted and indexed again on each pass, so a lazily built sequence
            // is enumerated many times.
            for (int i = 1; i < point2Ds.Count(); i++)
            {
                resultList.Add(new Line2D(point2Ds.ElementAt(i - 1), point2Ds.ElementAt(i)));
            }
            resultList.Add(new Line2D(point2Ds.LastOrDefault(), point2Ds.FirstOrDefault()));
            return resultList;
        }

        /// <summary>
        /// The box is bounded by the inner of each pair of diagonal extremes: xMin = max(ul.X,
        /// ll.X), xMax = min(ur.X, lr.X), yMin = max(ul.Y, ur.Y), yMax = min(lr.Y, ll.Y).
        /// </summary>
        private static Rectangle2D GetMinMaxBox(List<Point2D> points)
        {
            var ul = new Point2D(0, 0);
            var ur = ul;
            var ll = ul;
            var lr = ul;
            GetMinMaxCorners(points, ref ul, ref ur, ref ll, ref lr);


            double xMin = ul.X;
            double yMin = ul.Y;
            double xMax = ur.X;
            double yMax = lr.Y;

            if (yMin < ur.Y) yMin = ur.Y;
            if (xMax > lr.X) xMax = lr.X;
            if (xMin < ll.X) xMin = ll.X;
            if (yMax > ll.Y) yMax = ll.Y;

            var minMax = new Rectangle2D(xMin, yMin, xMax - xMin, yMax - yMin);
            return minMax;
        }

        /// <summary>
        /// Points lying strictly inside the box from GetMinMaxBox are dropped before wrapping, and
        /// points on or outside its edges are kept.
        /// </summary>
        private static List<Point2D> HullCull(List<Point2D> points)
        {
            // Find the minimum and maximum points for the four compass directions.
            Rectangle2D min_max = GetMinMaxBox(points);

            // Cull the points.
            List<Point2D> results = new List<Point2D>();
            foreach (Point2D pt in points)
            {
                if ((pt.X <= min_max.X) ||
                    (pt.X >= min_max.MaxX) ||
                    (pt.Y <= min_max.Y) ||
                    (pt.Y >= min_max.MaxY))
                {
                    results.Add(pt);
                }
            }

            return results;
        }

        /// <summary>
        /// Pseudo-angle of the direction from (x1,y1) to (x2,y2) in [0,360), which grows with the
        /// true angle without using trigonometry: (1,1) gives 45, (-1,0) gives 180 and (0,-1) gives
        /// 270.
        /// </summary>
        private static double AngleValue(double x1, double y1, double x2, double y2)
        {
            // precomputing to simplify the return expression and make it easier to read
            double dotprod = x2 - x1;
            double pseudoNormDotprod = Math.Abs(dotprod);
            double diffprod = y2 - y1;
            double pseudoNormDiffprod = Math.Abs(diffprod);

            double edgy;
            // Identical points have no direction and get the out-of-range value 3600.
            if (pseudoNormDotprod + pseudoNormDiffprod == 0)
            {
                edgy = 40;
            }
            else
            {
                edgy = diffprod / (pseudoNormDotprod + pseudoNormDiffprod);
            }

            // dy/(|dx|+|dy|) lies in [-1,1]; these shifts move the left half into 1..3 and the
            // lower-right quarter into 3..4, so the value keeps rising around the circle.
            if (dotprod < 0)
            {
                edgy = 2 - edgy;
            }
            else if (diffprod < 0)
            {
                edgy = 4 + edgy;
            }

            return edgy * 90.0;
        }
    }
}
