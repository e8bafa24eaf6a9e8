/*
 * Helpers for nearest points and lines, and for splitting a line into pieces that skip given point
 * pairs. GetLinesFromLine recurses through CreateLinesRecursively, which removes pairs from the
 * caller's list. The final point is left in the static m_lastMainPoint for the caller to read and
 * reset.
 */
namespace Priteza.Geom2D.Shapes.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class LineTools
    {
        /// <summary>
        /// Shared across calls: set during the recursion, then reset to NaN by GetLinesFromLine.
        /// </summary>
        private static Point2D m_lastMainPoint;

        /// <summary>
        /// For each candidate, measures from mainLine's P1 and from its P2 to the candidate's
        /// nearer endpoint, and takes the candidate only if neither distance grows; ties go to the
        /// later line. Distances of (1, 5) followed by (2, 1) keep the first line, since the second
        /// improves one distance but worsens the other.
        /// </summary>
        public static Line2D GetNearestLine(Line2D mainLine, Line2DCollection lines)
        {
            var resultLine = lines[0];
            double minLength1 = double.MaxValue;
            double minLength2 = double.MaxValue;

            var p1 = mainLine.GetP1();
            var p2 = mainLine.GetP2();

            foreach (var line in lines)
            {
                var nearestPoint1 = GetNearestPoint(p1, new List<Point2D> { line.GetP1(), line.GetP2() });
                var nearestPoint2 = GetNearestPoint(p2, new List<Point2D> { line.GetP1(), line.GetP2() });

                double length1 = p1.Distance(nearestPoint1);
                double length2 = p2.Distance(nearestPoint2);

                if (length1 <= minLength1 && length2 <= minLength2)
                {
                    resultLine = line;
                    minLength1 = length1;
                    minLength2 = length2;            
                }
            }
            return resultLine;
        }

        /// <summary>
        /// Returns NaN for null or empty input; on equal distances the earlier point is kept.
        /// </summary>
        public static Point2D GetNearestPoint(Point2D mainPoint, List<Point2D> points)
        {
            if (points == null || !points.Any())
                return Point2D.NaN;

            var nearestPoint = points[0];
            var minDistance = mainPoint.Distance(points[0]);

            foreach (var point in points.Skip(1))
            {
                double distance = mainPoint.Distance(point);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearestPoint = point;
                }
            }

            return nearestPoint;
        }

        /// <summary>
        /// Considers only points p for which the line from lineP1 to p contains point, and takes
        /// the one nearest to point by squared distance. maxDistance holds the running minimum. If
        /// no point qualifies, it falls back to the collection's nearest point.
        /// </summary>
        public static Point2D GetNearestPointToCreateLine(Point2D point, Point2D lineP1, Point2DCollection points)
        {
            if (point.IsNaN())
                throw new ArgumentException("point");

            var nearestPoint = Point2D.NaN;
            var maxDistance = double.MaxValue;
            foreach (var p in points)
            {
                var distance = p.DistanceSqr(point);
                if (distance < maxDistance && new Line2D(lineP1, p).IsPointBelongToLine(point))
                {
                    maxDistance = distance;
                    nearestPoint = p;
                }
            }
            if (nearestPoint.IsNaN())
                return points.GetNearestPointTo(point);
            return nearestPoint;
        }

        /// <summary>
        /// Starting at mainLine's P1, repeatedly draws a line to the nearer endpoint of the nearest
        /// pair and jumps to that pair's other endpoint, then finishes at P2. Example: line
        /// (0,0)-(10,0) with pairs {(2,0),(3,0)} and {(6,0),(5,0)} gives (0,0)-(2,0), (3,0)-(5,0)
        /// and (6,0)-(10,0). The pairs list is left empty.
        /// </summary>
        public static List<Line2D> GetLinesFromLine(Line2D mainLine,
                                                    List<Tuple<Point2D, Point2D>> pointPairs)
        {
            var lines = new List<Line2D>();
            CreateLinesRecursively(mainLine.GetP1(), pointPairs, lines);
            // The final segment is added even when short, unlike inner segments, which need a
            // length above 0.1.
            lines.Add(new Line2D(m_lastMainPoint, mainLine.GetP2()));
            m_lastMainPoint = Point2D.NaN;
            return lines;
        }

        private static void CreateLinesRecursively(Point2D mainPoint,
                                                   List<Tuple<Point2D, Point2D>> pointPairs,
                                                   List<Line2D> lines)
        {
            if (!pointPairs.Any())
            {
                m_lastMainPoint = mainPoint;
                return;
            }

            var nearestPointsPair = GetNearestPointsPair(mainPoint, pointPairs);
            // Removing the chosen pair limits the recursion to one call per pair.
            pointPairs.Remove(nearestPointsPair);

            var nearestPoint = GetNearestPoint(mainPoint, new List<Point2D>
                                 {
                                     nearestPointsPair.Item1, 
                                     nearestPointsPair.Item2
                                 });

            // Continue from the pair's far endpoint.
            var newMainPoint = nearestPointsPair.Item1 == nearestPoint
                                            ? nearestPointsPair.Item2
                                            : nearestPointsPair.Item1;

            var newLine = new Line2D(mainPoint, nearestPoint);
            if (newLine.Length > 0.1)
                lines.Add(new Line2D(mainPoint, nearestPoint));

            m_lastMainPoint = newMainPoint;
            CreateLinesRecursively(newMainPoint, pointPairs, lines);

        }

        private static Tuple<Point2D, Point2D> GetNearestPointsPair(Point2D mainPoint,
                                                                    List<Tuple<Point2D, Point2D>> pointPairs)
        {
            var points = new List<Point2D>();
            foreach (var pointPair in pointPairs)
            {
                points.Add(pointPair.Item1);
                points.Add(pointPair.Item2);
            }

            var nearestPoint = GetNearestPoint(mainPoint, points);

            // Returns the first pair that holds the nearest endpoint.
            return pointPairs.FirstOrDefault(t => t.Item1 == nearestPoint || t.Item2 == nearestPoint);
        }
    }
}
