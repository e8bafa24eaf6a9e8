/*
 * Represents a cubic Bezier curve by its two end points and two control points, kept in eight
 * double properties that all setters, moves and transforms rewrite through SetCurve. Geometry
 * queries build a fresh one-curve path through GetPathIterator and pass it to the Curve crossing
 * tests. Helpers compute control points for a curve through four given points, split the curve at
 * its middle and give normals at both ends.
 */
using System;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Cubic Bezier curve from (X1, Y1) to (X2, Y2) with the control points (CtrlX1, CtrlY1) and
    /// (CtrlX2, CtrlY2). As a shape it encloses the region between the curve and its chord.
    /// </summary>
    [Serializable]
    public class CubicCurve2D : Shape, ICloneableShape, ShapePart
    {
        public CubicCurve2D()
        {
        }

        public CubicCurve2D(double x1, double y1, double ctrlx1, double ctrly1, double ctrlx2, double ctrly2, double x2, double y2)
        {
            SetCurve(x1, y1, ctrlx1, ctrly1, ctrlx2, ctrly2, x2, y2);
        }

        public CubicCurve2D(Point2D p1, Point2D ctrl1, Point2D ctrl2, Point2D p2)
            : this(p1.X, p1.Y, ctrl1.X, ctrl1.Y, ctrl2.X, ctrl2.Y, p2.X, p2.Y)
        {
        }

        public double X1 { get; set; }

        public double Y1 { get; set; }

        public double CtrlX1 { get; set; }

        public double CtrlY1 { get; set; }

        public double CtrlX2 { get; set; }

        public double CtrlY2 { get; set; }

        public double X2 { get; set; }

        public double Y2 { get; set; }

        /// <summary>
        /// Control points of the curve through p0 (t = 0), p1 (t = 1/3), p2 (t = 2/3) and
        /// p3 (t = 1).
        /// </summary>
        public static Point2D[] FindControlPoints(Point2D p0, Point2D p1, Point2D p2, Point2D p3)
        {
            // B(1/3) = (8 p0 + 12 c1 + 6 c2 + p3) / 27 and B(2/3) = (p0 + 6 c1 + 12 c2 + 8 p3) / 27.
            double ax = 27 * p1.X - 8 * p0.X - p3.X;
            double ay = 27 * p1.Y - 8 * p0.Y - p3.Y;
            double bx = 27 * p2.X - p0.X - 8 * p3.X;
            double by = 27 * p2.Y - p0.Y - 8 * p3.Y;
            // Removing the known end terms leaves a = 12 c1 + 6 c2 and b = 6 c1 + 12 c2, so 2a - b
            // = 18 c1 and 2b - a = 18 c2. The points (0,0), (1,0), (2,0), (3,0) give a = 24 and b
            // = 30 in x, so c1 = (1, 0) and c2 = (2, 0).
            return new[]
            {
                new Point2D((2 * ax - bx) / 18, (2 * ay - by) / 18),
                new Point2D((2 * bx - ax) / 18, (2 * by - ay) / 18)
            };
        }

        public void SetCurve(double x1, double y1, double ctrlx1, double ctrly1, double ctrlx2, double ctrly2, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            CtrlX1 = ctrlx1;
            CtrlY1 = ctrly1;
            CtrlX2 = ctrlx2;
            CtrlY2 = ctrly2;
            X2 = x2;
            Y2 = y2;
        }

        public void SetCurve(Point2D p1, Point2D ctrl1, Point2D ctrl2, Point2D p2)
        {
            SetCurve(p1.X, p1.Y, ctrl1.X, ctrl1.Y, ctrl2.X, ctrl2.Y, p2.X, p2.Y);
        }

        public void SetCurve(CubicCurve2D c)
        {
            SetCurve(c.X1, c.Y1, c.CtrlX1, c.CtrlY1, c.CtrlX2, c.CtrlY2, c.X2, c.Y2);
        }

        public Point2D GetP1()
        {
            return new Point2D(X1, Y1);
        }

        public void SetP1(Point2D p)
        {
            X1 = p.X;
            Y1 = p.Y;
        }

        public Point2D GetP2()
        {
            return new Point2D(X2, Y2);
        }

        public void SetP2(Point2D p)
        {
            X2 = p.X;
            Y2 = p.Y;
        }

        public Point2D GetCtrlP1()
        {
            return new Point2D(CtrlX1, CtrlY1);
        }

        public void SetCtrlP1(Point2D p)
        {
            CtrlX1 = p.X;
            CtrlY1 = p.Y;
        }

        public Point2D GetCtrlP2()
        {
            return new Point2D(CtrlX2, CtrlY2);
        }

        public void SetCtrlP2(Point2D p)
        {
            CtrlX2 = p.X;
            CtrlY2 = p.Y;
        }

        /// <summary>
        /// Normal at the start: the tangent towards the first control point turned 90 degrees.
        /// </summary>
        public Vector2D GetN1()
        {
            // The vector used is P1 minus the first control point, which points from the control
            // point back to P1 before the quarter turn.
            Vector2D vector = (GetP1() - GetCtrlP1()).Rotate(Math.PI / 2);
            vector.Normalize();
            return vector;
        }

        /// <summary>
        /// Normal at the end: the tangent from the second control point turned 90 degrees.
        /// </summary>
        public Vector2D GetN2()
        {
            // P2 minus the second control point is the direction in which the curve arrives at P2.
            Vector2D vector = (GetP2() - GetCtrlP2()).Rotate(Math.PI / 2);
            vector.Normalize();
            return vector;
        }

        public void MoveToVector(Vector2D vector)
        {
            // Every curve point is a weighted average of the four points, so shifting all four by
            // one vector shifts the whole curve by it.
            SetCurve(GetP1() + vector, GetCtrlP1() + vector, GetCtrlP2() + vector, GetP2() + vector);
        }

        public void ApplyTransformation(AffineTransform transform)
        {
            // An affine map of the four points maps the whole curve exactly, so no resampling is
            // needed.
            SetCurve(transform.Transform(GetP1()), transform.Transform(GetCtrlP1()),
                transform.Transform(GetCtrlP2()), transform.Transform(GetP2()));
        }

        /// <summary>
        /// Splits the curve at t = 0.5 into left and right.
        /// </summary>
        public void Subdivide(CubicCurve2D left, CubicCurve2D right)
        {
            // All values are read into locals before either SetCurve runs, so this same curve may
            // be passed as left or right without spoiling the other half.
            double x1 = X1, y1 = Y1, x2 = X2, y2 = Y2;
            double ctrlx1 = (X1 + CtrlX1) / 2.0;
            double ctrly1 = (Y1 + CtrlY1) / 2.0;
            double ctrlx2 = (X2 + CtrlX2) / 2.0;
            double ctrly2 = (Y2 + CtrlY2) / 2.0;
            double centerx = (CtrlX1 + CtrlX2) / 2.0;
            double centery = (CtrlY1 + CtrlY2) / 2.0;
            double ctrlx12 = (ctrlx1 + centerx) / 2.0;
            double ctrly12 = (ctrly1 + centery) / 2.0;
            double ctrlx21 = (ctrlx2 + centerx) / 2.0;
            double ctrly21 = (ctrly2 + centery) / 2.0;
            // De Casteljau at t = 0.5: (0,0), (0,2), (2,2), (2,0) give the midpoints (0,1), (1,2)
            // and (2,1), then (0.5,1.5) and (1.5,1.5), and finally the shared point (1, 1.5).
            double midx = (ctrlx12 + ctrlx21) / 2.0;
            double midy = (ctrly12 + ctrly21) / 2.0;
            // A null half is skipped, so callers can ask for only one side.
            if (left != null)
            {
                left.SetCurve(x1, y1, ctrlx1, ctrly1, ctrlx12, ctrly12, midx, midy);
            }
            if (right != null)
            {
                right.SetCurve(midx, midy, ctrlx21, ctrly21, ctrlx2, ctrly2, x2, y2);
            }
        }

        #region Shape

        /// <summary>
        /// Bounds of the end and control points.
        /// </summary>
        public Rectangle2D GetBounds2D()
        {
            // The curve lies inside the convex hull of its four points, so these bounds enclose it
            // but can be larger than the curve itself.
            double left = Math.Min(Math.Min(X1, X2), Math.Min(CtrlX1, CtrlX2));
            double top = Math.Min(Math.Min(Y1, Y2), Math.Min(CtrlY1, CtrlY2));
            double right = Math.Max(Math.Max(X1, X2), Math.Max(CtrlX1, CtrlX2));
            double bottom = Math.Max(Math.Max(Y1, Y2), Math.Max(CtrlY1, CtrlY2));
            return new Rectangle2D(left, top, right - left, bottom - top);
        }

        public Rectangle2D GetBounds()
        {
            return GetBounds2D();
        }

        public bool Contains(double x, double y)
        {
            // An odd crossing count counts the point as inside.
            return (Curve.PointCrossingsForPath(GetPathIterator(null), x, y) & 1) != 0;
        }

        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            // A rectangle with zero or negative width or height neither intersects nor is
            // contained.
            if (w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            return crossings == Curve.RectIntersects || crossings != 0;
        }

        public bool Intersects(Rectangle2D r)
        {
            return Intersects(r.X, r.Y, r.Width, r.Height);
        }

        public bool Contains(double x, double y, double w, double h)
        {
            if (w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            // Containment needs a non-zero crossing result other than Curve.RectIntersects, the
            // value that Intersects above also accepts.
            return crossings != Curve.RectIntersects && crossings != 0;
        }

        public bool Contains(Rectangle2D r)
        {
            return Contains(r.X, r.Y, r.Width, r.Height);
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            // The path is built from the current values on each call, so iterators from earlier
            // calls keep the points the curve had then.
            GeneralPath path = new GeneralPath();
            path.MoveTo(X1, Y1);
            path.CurveTo(CtrlX1, CtrlY1, CtrlX2, CtrlY2, X2, Y2);
            return path.GetPathIterator(at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            // Wraps the exact iterator so the curve comes out as line segments within the given
            // flatness.
            return new FlatteningPathIterator(GetPathIterator(at), flatness);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return ShapeTools.GetDistanceFromPoint(this, point);
        }

        public Shape Copy()
        {
            // A memberwise copy is independent here because the only state is the eight double
            // properties.
            return (CubicCurve2D)MemberwiseClone();
        }

        #endregion
    }
}
