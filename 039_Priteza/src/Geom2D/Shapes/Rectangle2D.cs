using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Axis aligned rectangle given by its upper-left corner (X, Y), Width and Height. It is
    /// mutable: Add, Enlarge, Reduce, Scale and Translate change the rectangle itself.
    /// </summary>
    [Serializable]
    public class Rectangle2D : RectangularShape
    {
        /// <summary>
        /// A new empty rectangle (0, 0, 0, 0) on every read, so it may be changed freely.
        /// </summary>
        public static Rectangle2D Empty
        {
            get { return new Rectangle2D(); }
        }

        public Rectangle2D()
        {
        }

        public Rectangle2D(double x, double y, double w, double h)
            : base(x, y, w, h)
        {
        }

        /// <summary>
        /// Rectangle of the given size at the origin.
        /// </summary>
        public Rectangle2D(double w, double h)
            : base(0, 0, w, h)
        {
        }

        /// <summary>
        /// The smallest rectangle holding both points.
        /// </summary>
        public Rectangle2D(Point2D p1, Point2D p2)
        {
            SetFrameFromDiagonal(p1, p2);
        }

        public Rectangle2D(Rectangle2D r)
            : this(r.X, r.Y, r.Width, r.Height)
        {
        }

        protected Rectangle2D(Rectangle2D s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Rectangle2D(this, mapDict);
        }

        public void SetRect(double x, double y, double w, double h)
        {
            SetFrame(x, y, w, h);
        }

        public void SetRect(Rectangle2D r)
        {
            SetFrame(r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Width times height.
        /// </summary>
        public double Area
        {
            get { return Width * Height; }
        }

        public override bool IsEmpty()
        {
            return Width <= 0.0 || Height <= 0.0;
        }

        /// <summary>
        /// True if any of the coordinates is NaN.
        /// </summary>
        public bool IsNan()
        {
            return double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Width) || double.IsNaN(Height);
        }

        public Rectangle2D Clone()
        {
            return new Rectangle2D(X, Y, Width, Height);
        }

        public override Shape Copy()
        {
            return Clone();
        }

        public Rectangle2D GetBounds2D()
        {
            return Clone();
        }

        public override Rectangle2D GetBounds()
        {
            return Clone();
        }

        /// <summary>
        /// Half open test: the left and upper edges belong to the rectangle, the right and lower
        /// ones don't.
        /// </summary>
        public override bool Contains(double x, double y)
        {
            double x0 = X;
            double y0 = Y;
            return x >= x0 && y >= y0 && x < x0 + Width && y < y0 + Height;
        }

        public override bool Intersects(double x, double y, double w, double h)
        {
            if (IsEmpty() || w <= 0 || h <= 0)
            {
                return false;
            }
            double x0 = X;
            double y0 = Y;
            return x + w > x0 && y + h > y0 && x < x0 + Width && y < y0 + Height;
        }

        public override bool Contains(double x, double y, double w, double h)
        {
            if (IsEmpty() || w <= 0 || h <= 0)
            {
                return false;
            }
            double x0 = X;
            double y0 = Y;
            return x >= x0 && y >= y0 && (x + w) <= x0 + Width && (y + h) <= y0 + Height;
        }

        /// <summary>
        /// Tells on which sides of the rectangle the point lies outside of it.
        /// </summary>
        public RectangleOut Outcode(double x, double y)
        {
            RectangleOut result = 0;
            if (Width <= 0)
            {
                result |= RectangleOut.Left | RectangleOut.Right;
            }
            else if (x < X)
            {
                result |= RectangleOut.Left;
            }
            else if (x > X + Width)
            {
                result |= RectangleOut.Right;
            }
            if (Height <= 0)
            {
                result |= RectangleOut.Top | RectangleOut.Bottom;
            }
            else if (y < Y)
            {
                result |= RectangleOut.Top;
            }
            else if (y > Y + Height)
            {
                result |= RectangleOut.Bottom;
            }
            return result;
        }

        /// <summary>
        /// Tests whether the segment (x1, y1)-(x2, y2) touches the rectangle, by clipping it side
        /// after side.
        /// </summary>
        public bool IntersectsLine(double x1, double y1, double x2, double y2)
        {
            RectangleOut out1, out2;
            if ((out2 = Outcode(x2, y2)) == 0)
            {
                return true;
            }
            while ((out1 = Outcode(x1, y1)) != 0)
            {
                if ((out1 & out2) != 0)
                {
                    return false;
                }
                if ((out1 & (RectangleOut.Left | RectangleOut.Right)) != 0)
                {
                    double x = X;
                    if ((out1 & RectangleOut.Right) != 0)
                    {
                        x += Width;
                    }
                    y1 = y1 + (x - x1) * (y2 - y1) / (x2 - x1);
                    x1 = x;
                }
                else
                {
                    double y = Y;
                    if ((out1 & RectangleOut.Bottom) != 0)
                    {
                        y += Height;
                    }
                    x1 = x1 + (y - y1) * (x2 - x1) / (y2 - y1);
                    y1 = y;
                }
            }
            return true;
        }

        public bool IntersectsLine(Line2D line)
        {
            return IntersectsLine(line.X1, line.Y1, line.X2, line.Y2);
        }

        /// <summary>
        /// Clips the line (as a segment) to the rectangle. p1 and p2 get the ends of the clipped
        /// piece in the direction of the line; both are NaN when the segment misses the rectangle.
        /// </summary>
        public bool IntersectWithLine(Line2D line, out Point2D p1, out Point2D p2)
        {
            double x1 = line.X1;
            double y1 = line.Y1;
            double dx = line.X2 - x1;
            double dy = line.Y2 - y1;
            double t0 = 0.0;
            double t1 = 1.0;
            // Liang-Barsky: each side limits the parameter range of the segment.
            if (ClipSide(-dx, x1 - MinX, ref t0, ref t1) && ClipSide(dx, MaxX - x1, ref t0, ref t1)
                && ClipSide(-dy, y1 - MinY, ref t0, ref t1) && ClipSide(dy, MaxY - y1, ref t0, ref t1))
            {
                p1 = new Point2D(x1 + t0 * dx, y1 + t0 * dy);
                p2 = new Point2D(x1 + t1 * dx, y1 + t1 * dy);
                return true;
            }
            p1 = Point2D.NaN;
            p2 = Point2D.NaN;
            return false;
        }

        private static bool ClipSide(double p, double q, ref double t0, ref double t1)
        {
            if (p == 0)
            {
                return q >= 0;
            }
            double r = q / p;
            if (p < 0)
            {
                if (r > t1)
                {
                    return false;
                }
                if (r > t0)
                {
                    t0 = r;
                }
            }
            else
            {
                if (r < t0)
                {
                    return false;
                }
                if (r < t1)
                {
                    t1 = r;
                }
            }
            return true;
        }

        /// <summary>
        /// Points where the line (as a segment) crosses the border of the rectangle, nearest to
        /// the start of the line first.
        /// </summary>
        public Point2DCollection GetIntersectionPoints(Line2D line)
        {
            Point2DCollection result = new Point2DCollection();
            Point2D start = line.GetP1();
            foreach (Line2D side in ToLines())
            {
                if (Line2D.LinesIntersect(side, line))
                {
                    Point2D p = side.CalculateCrossPoint(line);
                    if (!p.IsNaN())
                    {
                        result.AddUnique(p, 1e-9);
                    }
                }
            }
            result.Sort((a, b) => a.DistanceSqr(start).CompareTo(b.DistanceSqr(start)));
            return result;
        }

        /// <summary>
        /// Grows the rectangle so that it holds the point.
        /// </summary>
        public void Add(double newx, double newy)
        {
            double x1 = Math.Min(MinX, newx);
            double x2 = Math.Max(MaxX, newx);
            double y1 = Math.Min(MinY, newy);
            double y2 = Math.Max(MaxY, newy);
            SetRect(x1, y1, x2 - x1, y2 - y1);
        }

        public void Add(Point2D p)
        {
            Add(p.X, p.Y);
        }

        /// <summary>
        /// Grows the rectangle so that it holds the other one.
        /// </summary>
        public void Add(Rectangle2D r)
        {
            double x1 = Math.Min(MinX, r.MinX);
            double x2 = Math.Max(MaxX, r.MaxX);
            double y1 = Math.Min(MinY, r.MinY);
            double y2 = Math.Max(MaxY, r.MaxY);
            SetRect(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// Moves each side outwards by distance (inwards when negative).
        /// </summary>
        public void Enlarge(double distance)
        {
            SetRect(X - distance, Y - distance, Width + 2 * distance, Height + 2 * distance);
        }

        /// <summary>
        /// Moves the left and right sides outwards by dx and the bottom and top by dy.
        /// </summary>
        public void Enlarge(double dx, double dy)
        {
            SetRect(X - dx, Y - dy, Width + 2 * dx, Height + 2 * dy);
        }

        /// <summary>
        /// Moves each side inwards by distance, in place, and returns this rectangle.
        /// </summary>
        public Rectangle2D Reduce(double distance)
        {
            Enlarge(-distance);
            return this;
        }

        /// <summary>
        /// Adds a margin of scale times the width on the left and right and scale times the
        /// height on the top and bottom.
        /// </summary>
        public void Scale(double scale)
        {
            double dx = Width * scale;
            double dy = Height * scale;
            SetRect(X - dx, Y - dy, Width + 2 * dx, Height + 2 * dy);
        }

        public void Translate(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        public void Translate(Vector2D vector)
        {
            Translate(vector.X, vector.Y);
        }

        /// <summary>
        /// The four corners, counterclockwise from (MinX, MinY) in a y-up system.
        /// </summary>
        public Point2D[] GetBoundPoints()
        {
            return new[]
            {
                new Point2D(MinX, MinY),
                new Point2D(MaxX, MinY),
                new Point2D(MaxX, MaxY),
                new Point2D(MinX, MaxY)
            };
        }

        /// <summary>
        /// The four sides, each from one corner of GetBoundPoints to the next.
        /// </summary>
        public Line2DCollection ToLines()
        {
            Line2DCollection result = new Line2DCollection();
            Point2D[] points = GetBoundPoints();
            for (int i = 0; i < points.Length; i++)
            {
                result.Add(new Line2D(points[i], points[(i + 1) % points.Length]));
            }
            return result;
        }

        public Segment2DCollection GetSegments()
        {
            Segment2DCollection result = new Segment2DCollection();
            foreach (Line2D line in ToLines())
            {
                result.Add(new Segment2D(line));
            }
            return result;
        }

        public override PathIterator GetPathIterator(AffineTransform at)
        {
            GeneralPath path = new GeneralPath();
            if (Width >= 0 && Height >= 0)
            {
                path.MoveTo(X, Y);
                path.LineTo(X + Width, Y);
                path.LineTo(X + Width, Y + Height);
                path.LineTo(X, Y + Height);
                path.LineTo(X, Y);
                path.ClosePath();
            }
            return path.GetPathIterator(at);
        }

        public override PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            return GetPathIterator(at);
        }

        public static explicit operator RectangleF(Rectangle2D r)
        {
            return new RectangleF((float)r.X, (float)r.Y, (float)r.Width, (float)r.Height);
        }

        public override string ToString()
        {
            return "Rectangle2D[x=" + X + ",y=" + Y + ",w=" + Width + ",h=" + Height + "]";
        }
    }
}
