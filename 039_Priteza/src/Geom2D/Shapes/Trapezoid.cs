/*
 * Models a four-corner shape with two parallel sides. The constructor checks the two input
 * segments and reorients them before storing four corner points. It reverses segments so both
 * sides point the same way, then swaps them if needed, which fixes the corner order. The queries
 * all work from those four points: GetPointsClockwise walks the outline, GetSegments turns it into
 * four chained edges, and the bounds, containment, intersection and distance checks read those
 * edges. The private constructor lets Copy rebuild an instance from stored corners without
 * checking them again.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    public class Trapezoid : Shape, ICloneableShape
    {
        /// <summary>
        /// Throws ArgumentException if either segment has near-zero length, if the two are not
        /// parallel, or if they lie on one line. Otherwise it flips and swaps them into a fixed
        /// orientation. The same eps is compared with squared lengths and with dot products of
        /// vectors that are not normalized, so the real tolerance grows with the length of the
        /// sides.
        /// </summary>
        public Trapezoid(Segment2D top, Segment2D bottom)
        {
            const double eps = 1e-3;
            if (top.LengthSqr < eps || bottom.LengthSqr < eps)
                throw new ArgumentException("Trapezoid side == 0");
            Vector2D ortX = top.Vector;
            Vector2D vTop = ortX.Normal();
            Vector2D vBot = bottom.Vector;
            // vTop is perpendicular to top, so its dot product with bottom's direction is near
            // zero only when the two sides are parallel.
            if (Math.Abs(vTop * vBot) > eps)
                throw new ArgumentException("sides top and bottom considered to be parallel are not parallel");
            // Projects the offset from top.P1 to bottom.P1 onto top's normal; a near-zero result
            // means bottom.P1 lies on top's line, so the sides are collinear.
            if (Math.Abs(vTop * new Vector2D(top.P1, bottom.P1)) < eps)
                throw new ArgumentException("segments are on the same line");
            // A dot product with OrtX is simply top's X component. When that is below 1e-6 (top
            // nearly vertical), -Y is used instead. Afterwards top points toward +X, or toward -Y
            // when it is vertical.
            double cross = ortX * Vector2D.OrtX;
            if (Math.Abs(cross) < eps * eps)
                cross = -ortX * Vector2D.OrtY;
            if (cross < 0)
                top = new Segment2D(top.P2, top.P1);
            // Makes bottom point the same way as top, so both P1 corners sit at one end and both
            // P2 corners at the other.
            if (top.Vector * vBot < 0)
                bottom = new Segment2D(bottom.P2, bottom.P1);
            // Top and bottom are exchanged when needed so that bottom lies on the same side of
            // top's line as +Y lies of +X, which keeps the winding fixed.
            Vector2D vLeft = new Vector2D(top.P1, bottom.P1);
            // OrtX.Normal() is (0,-1), so the second factor is always -1. Example: top
            // (0,0)-(4,0), bottom (0,-2)-(4,-2) gives a normal of (0,-4) and vLeft of (0,-2), so
            // the product is 8 * -1 = -8 and the segments are swapped; the stored top is the y =
            // -2 side.
            cross = (top.Vector.Normal() * vLeft) * (Vector2D.OrtX.Normal() * Vector2D.OrtY);
            if (cross < 0)
            {
                Segment2D sw = top;
                top = bottom;
                bottom = sw;
            }
            BaseTopSideP1 = top.P1;
            BaseTopSideP2 = top.P2;
            BaseBottomSideP1 = bottom.P1;
            BaseBottomSideP2 = bottom.P2;
        }

        /// <summary>
        /// Takes corners already normalized by the public constructor. It does no validation, so
        /// only Copy should feed it.
        /// </summary>
        private Trapezoid(Point2D topLeft, Point2D topRight, Point2D bottomLeft, Point2D bottomRight)
        {
            BaseTopSideP1 = topLeft;
            BaseTopSideP2 = topRight;
            BaseBottomSideP1 = bottomLeft;
            BaseBottomSideP2 = bottomRight;
        }

        /// <summary>
        /// Only the top side is tested, with a 1e-3 tolerance on X; the bottom side is parallel to
        /// it, so the result holds for both.
        /// </summary>
        public bool IsVertical()
        {
            return (Math.Abs(BaseTopSideP1.X - BaseTopSideP2.X) < 1e-3);
        }

        public bool IsHorizontal()
        {
            return (Math.Abs(BaseTopSideP1.Y - BaseTopSideP2.Y) < 1e-3);
        }


        public Point2D BaseTopSideP1 { get; private set; }
        public Point2D BaseTopSideP2 { get; private set; }
        public Point2D BaseBottomSideP1 { get; private set; }
        public Point2D BaseBottomSideP2 { get; private set; }

        #region ICloneableShape Members

        public Shape Copy()
        {
            return new Trapezoid(BaseTopSideP1, BaseTopSideP2, BaseBottomSideP1, BaseBottomSideP2);
        }

        #endregion

        /// <summary>
        /// Because both sides point the same way, the order top P1, top P2, bottom P2, bottom P1
        /// traces the outline without crossing itself.
        /// </summary>
        private Point2DCollection GetPointsClockwise()
        {
            return new Point2DCollection
                       {
                           BaseTopSideP1,
                           BaseTopSideP2,
                           BaseBottomSideP2,
                           BaseBottomSideP1
                       };
        }

        /// <summary>
        /// The closing edge (bottom P1 to top P1) goes in first, followed by the three edges in
        /// point order. Every edge runs head to tail in one turning sense, which the half-plane
        /// test in Contains relies on.
        /// </summary>
        private Segment2DCollection GetSegments()
        {
            Point2DCollection points = GetPointsClockwise();
            Segment2DCollection segments = new Segment2DCollection { new Segment2D(points[3], points[0]) };
            for (int i = 0; i < points.Count - 1; i++)
            {
                segments.Add(new Segment2D(points[i], points[i + 1]));
            }
            return segments;
        }

        #region Shape Members

        public Rectangle2D GetBounds()
        {
            Point2DCollection points = GetPointsClockwise();
            double minX = points.GetMinX();
            double minY = points.GetMinY();
            return new Rectangle2D(minX, minY, points.GetMaxX() - minX, points.GetMaxY() - minY);
        }

        public bool Contains(double x, double y)
        {
            return Contains(new Point2D(x, y));
        }

        /// <summary>
        /// The bounding-box checks reject distant points cheaply. A point is then inside only if it
        /// lies on the non-positive side of every edge's Normal; a point exactly on an edge gives 0
        /// and counts as inside.
        /// </summary>
        public bool Contains(Point2D p)
        {
            Point2DCollection points = GetPointsClockwise();
            if (p.X < points.GetMinX() || p.X > points.GetMaxX())
                return false;
            if (p.Y < points.GetMinY() || p.Y > points.GetMaxY())
                return false;
            // сторона луча сегмента к точке p отрицательная (внешняя нормаль вектора) во всех случаях
            foreach (Segment2D s in GetSegments())
            {
                if (s.Normal * new Vector2D(s.P1, p) > 0)
                    return false;
            }
            return true;
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            return Intersects(new Rectangle2D(x, y, w, h));
        }

        /// <summary>
        /// Rejects the rectangle if its box is disjoint from the trapezoid's box. Otherwise the
        /// answer is whether any rectangle edge crosses any trapezoid edge.
        /// </summary>
        public bool Intersects(Rectangle2D r)
        {
            Point2DCollection trapezoidPoints = GetPointsClockwise();
            if (r.MinX > trapezoidPoints.GetMaxX()) return false;
            if (r.MinY > trapezoidPoints.GetMaxY()) return false;
            if (r.MaxX < trapezoidPoints.GetMinX()) return false;
            if (r.MaxY < trapezoidPoints.GetMinY()) return false;

            Segment2DCollection rectSegments = r.GetSegments();
            Segment2DCollection trapezoidSegments = GetSegments();

            return rectSegments.HasCrosses(trapezoidSegments);
        }

        public bool Contains(double x, double y, double w, double h)
        {
            return Contains(new Rectangle2D(x, y, w, h));
        }

        /// <summary>
        /// Every point returned by GetBoundPoints must pass the point test, so the result inherits
        /// that test's treatment of boundary points as inside.
        /// </summary>
        public bool Contains(Rectangle2D r)
        {
            foreach (Point2D p in r.GetBoundPoints())
            {
                if (!Contains(p))
                    return false;
            }
            return true;
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            return new TrapezoidIterator(this, at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            return new TrapezoidIterator(this, at);
        }

        /// <summary>
        /// Returns the smallest distance to any of the four edges. GetSegments always returns four
        /// edges, so indexing entry 0 cannot fail.
        /// </summary>
        public double GetDistanceFromPoint(Point2D point)
        {
            Segment2DCollection points = GetSegments();
            double dist = points[0].Distance(point);
            for (int i = 1; i < points.Count; i++)
            {
                double temp = points[i].Distance(point);
                if (dist > temp)
                    dist = temp;
            }
            return dist;
        }

        #endregion

    }
}
