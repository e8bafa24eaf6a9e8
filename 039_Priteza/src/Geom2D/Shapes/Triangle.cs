/*
 * A triangle shape whose vertices are checked and set only in the constructor, which rejects NaN
 * points and points that fail the collinearity check. Bounds, containment and intersection all
 * start from the min and max of the three vertices. Point containment then uses an
 * orientation-adjusted half-plane test per edge, and rectangle intersection falls back to crossing
 * tests between sides. Outlines come either as a GeneralPath or as a TriangleIterator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Geom2D.Shapes
{
    public class Triangle : Shape, ICloneableShape
    {

        public Triangle(Point2D p1, Point2D p2, Point2D p3)
        {
            if (p1.IsNaN() || p2.IsNaN() || p3.IsNaN())
            {
                throw new ArgumentException("point is NaN");
            }
            // Only a positive result from PointsOnOneLineCheck is accepted; zero or negative
            // rejects the points as lying on one line.
            if (Point2D.PointsOnOneLineCheck(p1, p2, p3) <= 0)
            {
                throw new ArgumentException("points are on the same line");
            }
            P1 = p1;
            P2 = p2;
            P3 = p3;

        }

        public Point2D P1 { get; private set; }
        public Point2D P2 { get; private set; }
        public Point2D P3 { get; private set; }

        public bool IsRight()
        {
            // The tolerance is absolute, not scaled by side length, so very long or very short
            // sides change how close to 90 degrees counts as right.
            double eps = 1E-6;
            Vector2D v1 = new Vector2D(P1, P2);
            Vector2D v2 = new Vector2D(P1, P3);
            // This first check tests the angle at P1; the next two test the angles at P2 and P3.
            if (Math.Abs(v1 * v2) < eps)
            {
                return true;
            }
            Vector2D v3 = new Vector2D(P2, P3);
            if (Math.Abs(v1 * v3) < eps)
            {
                return true;
            }
            if (Math.Abs(v2 * v3) < eps)
            {
                return true;
            }
            return false;

        }

        public double GetArea()
        {
            // Area is half of base times height: the base is P1P2 and the height is P3's distance
            // to its projection on that line. For example, (0,0), (4,0), (1,3) projects to (1,0),
            // giving height 3 and area 3*4/2 = 6.
            Line2D line = new Line2D(P1, P2);
            Point2D p = line.GetProjection(P3);
            return p.Distance(P3) * P1.Distance(P2) / 2;
        }

        /// <summary>
        /// Copy goes back through the constructor, so the NaN and collinearity checks run again.
        /// </summary>
        public Shape Copy()
        {
            return new Triangle(P1, P2, P3);
        }

        public Rectangle2D GetBounds()
        {
            // For example, vertices (0,0), (4,0), (1,3) give bounds x=0, y=0, width 4, height 3.
            double x = MinX;
            double y = MinY;
            return new Rectangle2D(x, y,
                                    MaxX - x, MaxY - y);
        }

        public GeneralPath GetPath()
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(P1);
            path.LineTo(P2);
            path.LineTo(P3);
            path.ClosePath();
            return path;
        }

        private double MinX
        {
            get { return Math.Min(Math.Min(P1.X, P2.X), P3.X); }
        }

        private double MinY
        {
            get { return Math.Min(Math.Min(P1.Y, P2.Y), P3.Y); }
        }

        private double MaxX
        {
            get { return Math.Max(Math.Max(P1.X, P2.X), P3.X); }
        }

        private double MaxY
        {
            get { return Math.Max(Math.Max(P1.Y, P2.Y), P3.Y); }
        }

        public bool Contains(double x, double y)
        {
            return Contains(new Point2D(x, y));
        }


        public bool Contains(Point2D p)
        {
            // Cheap bounding-box rejection runs before the edge tests; points on the box boundary
            // pass on to them.
            if (p.X < MinX || p.X > MaxX)
            {
                return false;
            }
            if (p.Y < MinY || p.Y > MaxY)
            {
                return false;
            }
            // The sign of the turn direction makes one normal test work for either vertex order,
            // clockwise or counter-clockwise.
            int turnDir = (Point2D.ThreePointsTurnDir(P1, P2, P3) >= 0 ? 1 : -1);
            List<StreightLine2D> lines = new List<StreightLine2D>();
            lines.Add(new StreightLine2D(P1, P2));
            lines.Add(new StreightLine2D(P2, P3));
            lines.Add(new StreightLine2D(P3, P1));
            foreach (StreightLine2D line in lines)
            {
                Vector2D n = line.Normal;
                // p is rejected when its offset from the edge start, taken against the
                // orientation-adjusted normal, is positive; a zero product, as for a point on an
                // edge line, does not reject.
                if (((double)turnDir * n * new Vector2D(line.P1, p)) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            return Intersects(new Rectangle2D(x, y, w, h));
        }

        public bool Intersects(Rectangle2D r)
        {
            // The bounding boxes are compared first; boxes that merely touch continue to the side
            // tests.
            if (r.MinX > MaxX)
            {
                return false;
            }
            if (r.MinY > MaxY)
            {
                return false;
            }
            if (r.MaxX < MinX)
            {
                return false;
            }
            if (r.MaxY < MinY)
            {
                return false;
            }

            Segment2DCollection segmentsBoundRect = r.GetSegments();
            List<Segment2D> lineSegments = new List<Segment2D>()
            {
                    {new Segment2D(P1, P2)},
                    {new Segment2D(P2, P3)},
                    {new Segment2D(P3, P1)}
            };
            // Once the boxes overlap, the answer comes from HasCrosses between the rectangle's
            // sides and the three triangle sides.
            return segmentsBoundRect.HasCrosses(lineSegments);

        }

        public bool Contains(double x, double y, double w, double h)
        {
            return (Contains(new Rectangle2D(x, y, w, h)));
        }

        public bool Contains(Rectangle2D r)
        {
            // Every point from GetBoundPoints must pass the point test; an empty array would give
            // true.
            Point2D[] pointsRectBound = r.GetBoundPoints();
            foreach (Point2D p in pointsRectBound)
            {
                if (Contains(p) == false)
                {
                    return false;
                }
            }
            return true;
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            return new TriangleIterator(this, at);
        }

        /// <summary>
        /// flatness is not used, since the outline has only straight segments and needs no
        /// flattening.
        /// </summary>
        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            return new TriangleIterator(this, at);
        }

        /// <summary>
        /// The result is the smallest of the three edge-segment distances, so a point inside the
        /// triangle gets its distance to the nearest edge, not zero.
        /// </summary>
        public double GetDistanceFromPoint(Point2D point)
        {
            double result = new Segment2D(P1, P2).Distance(point);
            double result1 = new Segment2D(P2, P3).Distance(point);
            if (result > result1) result = result1;
            result1 = new Segment2D(P3, P1).Distance(point);
            return (result > result1 ? result1 : result);
        }
    }
}
