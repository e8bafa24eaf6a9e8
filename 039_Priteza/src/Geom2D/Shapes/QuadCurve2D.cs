/*
 * Stores a quadratic Bezier as six plain coordinates, with getters and setters for its three
 * points. It offers geometry helpers such as subdivision, end normals, translation and affine
 * transformation. Shape queries build a GeneralPath with one quadratic segment on each call and
 * count crossings with the Curve helpers. All state lives in the six doubles, which every setter
 * writes directly.
 */
using System;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Quadratic Bezier curve from (X1, Y1) to (X2, Y2) with the control point (CtrlX, CtrlY).
    /// As a shape it encloses the region between the curve and its chord.
    /// </summary>
    [Serializable]
    public class QuadCurve2D : Shape, ICloneableShape, ShapePart
    {
        public QuadCurve2D()
        {
        }

        public QuadCurve2D(double x1, double y1, double ctrlx, double ctrly, double x2, double y2)
        {
            SetCurve(x1, y1, ctrlx, ctrly, x2, y2);
        }

        public QuadCurve2D(Point2D p1, Point2D ctrl, Point2D p2)
            : this(p1.X, p1.Y, ctrl.X, ctrl.Y, p2.X, p2.Y)
        {
        }

        public double X1 { get; set; }

        public double Y1 { get; set; }

        public double CtrlX { get; set; }

        public double CtrlY { get; set; }

        public double X2 { get; set; }

        public double Y2 { get; set; }

        /// <summary>
        /// Control point of the curve through p1 (at t = 0), p2 (at t = 0.5) and p3 (at t = 1).
        /// </summary>
        public static Point2D FindControlPoint(Point2D p1, Point2D p2, Point2D p3)
        {
            // A quadratic at t = 0.5 equals (p1 + 2 c + p3) / 4, so c = 2 p2 - (p1 + p3) / 2. For
            // p1 (0, 0), p2 (2, 2) and p3 (4, 0), the control point is (2, 4).
            return new Point2D(2 * p2.X - (p1.X + p3.X) / 2, 2 * p2.Y - (p1.Y + p3.Y) / 2);
        }

        public void SetCurve(double x1, double y1, double ctrlx, double ctrly, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            CtrlX = ctrlx;
            CtrlY = ctrly;
            X2 = x2;
            Y2 = y2;
        }

        public void SetCurve(Point2D p1, Point2D ctrl, Point2D p2)
        {
            SetCurve(p1.X, p1.Y, ctrl.X, ctrl.Y, p2.X, p2.Y);
        }

        public void SetCurve(QuadCurve2D c)
        {
            SetCurve(c.X1, c.Y1, c.CtrlX, c.CtrlY, c.X2, c.Y2);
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

        public Point2D GetCtrlPt()
        {
            return new Point2D(CtrlX, CtrlY);
        }

        /// <summary>
        /// The only control point; GetCtrlP1 and GetCtrlP2 both return it.
        /// </summary>
        public Point2D GetCtrlP1()
        {
            return GetCtrlPt();
        }

        /// <summary>
        /// Both control setters write the single control point, so the last call wins.
        /// </summary>
        public void SetCtrlP1(Point2D p)
        {
            CtrlX = p.X;
            CtrlY = p.Y;
        }

        public Point2D GetCtrlP2()
        {
            return GetCtrlPt();
        }

        public void SetCtrlP2(Point2D p)
        {
            SetCtrlP1(p);
        }

        /// <summary>
        /// Normal at the start: the tangent towards the control point turned 90 degrees.
        /// </summary>
        public Vector2D GetN1()
        {
            // The vector from the control point to P1 is rotated by a quarter turn and scaled to
            // unit length.
            Vector2D vector = (GetP1() - GetCtrlPt()).Rotate(Math.PI / 2);
            vector.Normalize();
            return vector;
        }

        /// <summary>
        /// Normal at the end: the tangent from the control point turned 90 degrees.
        /// </summary>
        public Vector2D GetN2()
        {
            // Built the same way, from the vector from the control point to P2.
            Vector2D vector = (GetP2() - GetCtrlPt()).Rotate(Math.PI / 2);
            vector.Normalize();
            return vector;
        }

        public void MoveToVector(Vector2D vector)
        {
            // Translating all three points translates the whole curve.
            SetCurve(GetP1() + vector, GetCtrlPt() + vector, GetP2() + vector);
        }

        public void ApplyTransformation(AffineTransform transform)
        {
            // An affine map of a Bezier curve is the curve of the mapped points, so mapping the
            // three points is enough.
            SetCurve(transform.Transform(GetP1()), transform.Transform(GetCtrlPt()), transform.Transform(GetP2()));
        }

        /// <summary>
        /// Splits the curve at t = 0.5 into left and right.
        /// </summary>
        public void Subdivide(QuadCurve2D left, QuadCurve2D right)
        {
            // De Casteljau at t = 0.5: the two half-way points become the new control points, and
            // their midpoint becomes the shared end. For X1 0, CtrlX 2 and X2 4, that gives
            // controls 1 and 3 and the split point 2.
            double ctrlx1 = (X1 + CtrlX) / 2.0;
            double ctrly1 = (Y1 + CtrlY) / 2.0;
            double ctrlx2 = (X2 + CtrlX) / 2.0;
            double ctrly2 = (Y2 + CtrlY) / 2.0;
            double midx = (ctrlx1 + ctrlx2) / 2.0;
            double midy = (ctrly1 + ctrly2) / 2.0;
            // The end points are read into locals before any SetCurve, so this curve itself may be
            // passed as left or right. Either argument may be null to skip that half.
            double x1 = X1, y1 = Y1, x2 = X2, y2 = Y2;
            if (left != null)
            {
                left.SetCurve(x1, y1, ctrlx1, ctrly1, midx, midy);
            }
            if (right != null)
            {
                right.SetCurve(midx, midy, ctrlx2, ctrly2, x2, y2);
            }
        }

        #region Shape

        /// <summary>
        /// Bounds of the end and control points.
        /// </summary>
        public Rectangle2D GetBounds2D()
        {
            // The box covers the end and control points, which always enclose the curve but may be
            // larger than it.
            double left = Math.Min(Math.Min(X1, X2), CtrlX);
            double top = Math.Min(Math.Min(Y1, Y2), CtrlY);
            double right = Math.Max(Math.Max(X1, X2), CtrlX);
            double bottom = Math.Max(Math.Max(Y1, Y2), CtrlY);
            return new Rectangle2D(left, top, right - left, bottom - top);
        }

        public Rectangle2D GetBounds()
        {
            return GetBounds2D();
        }

        public bool Contains(double x, double y)
        {
            // An odd crossing count means the point is inside.
            return (Curve.PointCrossingsForPath(GetPathIterator(null), x, y) & 1) != 0;
        }

        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            // A rectangle without positive width and height never intersects.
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
            // A rectangle without positive width and height is never contained.
            if (w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            return crossings != Curve.RectIntersects && crossings != 0;
        }

        public bool Contains(Rectangle2D r)
        {
            return Contains(r.X, r.Y, r.Width, r.Height);
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(X1, Y1);
            path.QuadTo(CtrlX, CtrlY, X2, Y2);
            return path.GetPathIterator(at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            return new FlatteningPathIterator(GetPathIterator(at), flatness);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return ShapeTools.GetDistanceFromPoint(this, point);
        }

        public Shape Copy()
        {
            // MemberwiseClone copies the six coordinate fields by value.
            return (QuadCurve2D)MemberwiseClone();
        }

        #endregion
    }
}
