using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// One closed outline cut into its edge bars.
    /// </summary>
    public class ReducedShape
    {
        public ReducedShape(List<BorderLine> borderLines)
        {
            BorderLines = borderLines;
        }

        /// <summary>
        /// Bars in the order of the outline, running counter-clockwise.
        /// </summary>
        public List<BorderLine> BorderLines { get; private set; }
    }

    /// <summary>
    /// Cuts the outlines of a shape into bars of a given width along their inside, mitred at the
    /// corners.
    /// </summary>
    public static class ShapeReducer
    {
        private const double EPS_SAME_POINT = 1e-9;

        /// <summary>
        /// Each closed outline of the area (flattened with the given flatness, turned
        /// counter-clockwise) gives one reduced shape. Its bar k runs along edge k from corner k to
        /// corner k+1; a corner holds the outline's point (m_sourceCrossPoint) and the matching
        /// point of the outline moved width inwards (ScaledCrossPoint), so the mitre between two
        /// bars runs from the first to the second. Outlines with fewer than three points are
        /// skipped.
        /// </summary>
        public static List<ReducedShape> ReduceShape(Area area, double flatness, double width)
        {
            var result = new List<ReducedShape>();
            foreach (List<Point2D> ring in GetRings(area, flatness))
            {
                if (ring.Count < 3)
                {
                    continue;
                }
                if (SignedArea(ring) < 0)
                {
                    ring.Reverse();
                }
                int n = ring.Count;
                var directions = new Vector2D[n];
                var inward = new Vector2D[n];
                for (int i = 0; i < n; i++)
                {
                    Vector2D d = ring[(i + 1) % n] - ring[i];
                    d.Normalize();
                    directions[i] = d;
                    // Normal() turns to the right, which is outside for a counter-clockwise outline.
                    inward[i] = -d.Normal();
                }

                var corners = new BorderCorner[n];
                for (int k = 0; k < n; k++)
                {
                    int previous = (k + n - 1) % n;
                    Point2D source = ring[k];
                    Point2D normalPt1 = source + inward[previous] * width;
                    Point2D normalPt2 = source + inward[k] * width;
                    Point2D scaled = Intersection.Lines(normalPt1, normalPt1 + directions[previous], normalPt2, normalPt2 + directions[k]);
                    if (scaled.IsNaN())
                    {
                        // Edges in one line: the inner point lies straight inside.
                        scaled = normalPt2;
                    }
                    corners[k] = new BorderCorner(Polygon(source, normalPt1, scaled), Polygon(source, scaled, normalPt2), null, null)
                    {
                        m_sourceCrossPoint = source,
                        ScaledCrossPoint = scaled,
                        NormalPt1 = normalPt1,
                        NormalPt2 = normalPt2,
                        IsAcuteCorner = -directions[previous] * directions[k] > 0
                    };
                }

                var lines = new List<BorderLine>(n);
                for (int k = 0; k < n; k++)
                {
                    BorderCorner start = corners[k];
                    BorderCorner end = corners[(k + 1) % n];
                    var line = new BorderLine(Polygon(start.m_sourceCrossPoint, end.m_sourceCrossPoint, end.ScaledCrossPoint, start.ScaledCrossPoint),
                        directions[k], new Segment2D(start.m_sourceCrossPoint, end.m_sourceCrossPoint), start, end);
                    start.BorderLine2 = line;
                    end.BorderLine1 = line;
                    lines.Add(line);
                }
                result.Add(new ReducedShape(lines));
            }
            return result;
        }

        private static List<List<Point2D>> GetRings(Area area, double flatness)
        {
            var rings = new List<List<Point2D>>();
            List<Point2D> ring = null;
            double[] coords = new double[6];
            PathIterator iterator = area.GetPathIterator(null, flatness);
            while (!iterator.IsDone())
            {
                PathIteratorSeg segment = iterator.CurrentSegment(coords);
                if (segment == PathIteratorSeg.MoveTo)
                {
                    ring = new List<Point2D>();
                    rings.Add(ring);
                }
                if (segment != PathIteratorSeg.Close && ring != null)
                {
                    var point = new Point2D(coords[0], coords[1]);
                    if (ring.Count == 0 || ring[ring.Count - 1].Distance(point) > EPS_SAME_POINT)
                    {
                        ring.Add(point);
                    }
                }
                iterator.Next();
            }
            foreach (List<Point2D> r in rings)
            {
                if (r.Count > 1 && r[0].Distance(r[r.Count - 1]) <= EPS_SAME_POINT)
                {
                    r.RemoveAt(r.Count - 1);
                }
            }
            return rings;
        }

        private static double SignedArea(List<Point2D> ring)
        {
            double area = 0;
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
            {
                area += ring[j].X * ring[i].Y - ring[i].X * ring[j].Y;
            }
            return area / 2;
        }

        private static Area Polygon(params Point2D[] points)
        {
            var path = new GeneralPath();
            path.MoveTo(points[0]);
            for (int i = 1; i < points.Length; i++)
            {
                path.LineTo(points[i]);
            }
            path.ClosePath();
            return new Area(path);
        }
    }
}
