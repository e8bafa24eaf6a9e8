/*
 * Represents a straight line of an Area outline, stored upper end first so every query can rely on
 * y0 <= y1. The base direction records which end the outline actually starts from. The start and
 * end getters and setters, and GetSegment, translate between stored top-to-bottom order and
 * outline order. xmin and xmax are cached and refreshed whenever an end moves; crossing and
 * comparison code uses them as quick rejects before solving for intersections.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A line of an Area outline, stored top (x0, y0) to bottom (x1, y1).
    /// </summary>
    [Serializable]
    public class Order1 : Curve
    {
        private double x0;
        private double y0;
        private double x1;
        private double y1;
        /// <summary>
        /// Cached horizontal extent; UpdateXRange must run after any change to x0 or x1.
        /// </summary>
        private double xmin;
        private double xmax;

        /// <summary>
        /// (x0, y0) must be the upper end; direction tells which end the outline starts from.
        /// </summary>
        public Order1(double x0, double y0, double x1, double y1, int direction)
            : base(direction)
        {
            this.x0 = x0;
            this.y0 = y0;
            this.x1 = x1;
            this.y1 = y1;
            UpdateXRange();
        }

        protected Order1(Order1 s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            x0 = s.x0;
            y0 = s.y0;
            x1 = s.x1;
            y1 = s.y1;
            xmin = s.xmin;
            xmax = s.xmax;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Order1(this, mapDict);
        }

        private void UpdateXRange()
        {
            xmin = Math.Min(x0, x1);
            xmax = Math.Max(x0, x1);
        }

        public override int GetOrder() { return 1; }
        public override double GetXTop() { return x0; }
        public override double GetYTop() { return y0; }
        public override double GetXBot() { return x1; }
        public override double GetYBot() { return y1; }
        public override double GetXMin() { return xmin; }
        public override double GetXMax() { return xmax; }
        /// <summary>
        /// For Increasing the outline starts at the stored top end; for Decreasing start and end
        /// swap to the bottom and top.
        /// </summary>
        public override double GetX0() { return direction == Increasing ? x0 : x1; }
        public override double GetY0() { return direction == Increasing ? y0 : y1; }
        public override double GetX1() { return direction == Decreasing ? x0 : x1; }
        public override double GetY1() { return direction == Decreasing ? y0 : y1; }

        public override void SetStartPoint(double x, double y)
        {
            if (direction == Increasing)
            {
                x0 = x;
                y0 = y;
            }
            else
            {
                x1 = x;
                y1 = y;
            }
            UpdateXRange();
        }

        public override void SetEndPoint(double x, double y)
        {
            if (direction == Decreasing)
            {
                x0 = x;
                y0 = y;
            }
            else
            {
                x1 = x;
                y1 = y;
            }
            UpdateXRange();
        }

        public override double XforY(double y)
        {
            // Rows outside the line clamp to the nearer end, and a vertical line gives x0 for
            // every row. For the line (0,0)-(10,20), row 5 gives 0 + 5 * 10 / 20 = 2.5.
            if (x0 == x1 || y <= y0) return x0;
            if (y >= y1) return x1;
            return x0 + (y - y0) * (x1 - x0) / (y1 - y0);
        }

        public override double TforY(double y)
        {
            // Fraction of the way down the line, clamped to [0, 1]; with y0 = 10, y1 = 30 and y =
            // 15 it is 0.25.
            if (y <= y0) return 0;
            if (y >= y1) return 1;
            return (y - y0) / (y1 - y0);
        }

        public override double XforT(double t) { return x0 + t * (x1 - x0); }
        public override double YforT(double t) { return y0 + t * (y1 - y0); }

        public override double DXforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return XforT(t);
                case 1: return x1 - x0;
                default: return 0;
            }
        }

        public override double DYforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return YforT(t);
                case 1: return y1 - y0;
                default: return 0;
            }
        }

        public override double NextVertical(double t0, double t1) { return t1; }

        public override bool AccumulateCrossings(Crossings c)
        {
            double xlo = c.GetXLo();
            double ylo = c.GetYLo();
            double xhi = c.GetXHi();
            double yhi = c.GetYHi();
            // A line whose whole X extent is at or right of xhi cannot affect the rectangle.
            if (xmin >= xhi)
            {
                return false;
            }
            double xstart, ystart, xend, yend;
            // Clips the line to the rectangle's rows. A line ending at or above ylo, or starting
            // at or below yhi, misses them.
            if (y0 < ylo)
            {
                if (y1 <= ylo)
                {
                    return false;
                }
                ystart = ylo;
                xstart = XforY(ylo);
            }
            else
            {
                if (y0 >= yhi)
                {
                    return false;
                }
                ystart = y0;
                xstart = x0;
            }
            if (y1 > yhi)
            {
                yend = yhi;
                xend = XforY(yhi);
            }
            else
            {
                yend = y1;
                xend = x1;
            }
            // Wholly right of the rectangle within those rows: no effect.
            if (xstart >= xhi && xend >= xhi)
            {
                return false;
            }
            // A clipped end right of xlo means the line enters or crosses the rectangle. This is
            // reported by returning true, without recording anything.
            if (xstart > xlo || xend > xlo)
            {
                return true;
            }
            // Wholly left over the clipped rows: the span is recorded with the line's direction.
            // For a rectangle spanning 0..10 and the line (-5,-5)-(-5,20), rows 0..10 are
            // recorded.
            c.Record(ystart, yend, direction);
            return false;
        }

        public override void Enlarge(Rectangle2D r)
        {
            r.Add(x0, y0);
            r.Add(x1, y1);
        }

        public override Curve GetSubCurve(double ystart, double yend, int dir)
        {
            // The full range needs no split, only the requested direction.
            if (ystart == y0 && yend == y1)
            {
                return GetWithDirection(dir);
            }
            if (x0 == x1)
            {
                return new Order1(x0, ystart, x1, yend, dir);
            }
            // New ends are interpolated at the given rows. For (0,0)-(10,20) with rows 5..10,
            // xstart is 0 + 5 * -10 / -20 = 2.5 and xend is 5.
            double numer = x0 - x1;
            double denom = y0 - y1;
            double xstart = x0 + (ystart - y0) * numer / denom;
            double xend = x0 + (yend - y0) * numer / denom;
            return new Order1(xstart, ystart, xend, yend, dir);
        }

        public override Curve GetReversedCurve()
        {
            // Keeps the stored top-first ends and flips only the direction.
            return new Order1(x0, y0, x1, y1, -direction);
        }

        /// <summary>
        /// Two lines are ordered at the top of their common rows, and the valid range ends where
        /// they cross.
        /// </summary>
        public override int CompareTo(Curve other, double[] yrange)
        {
            // Other kinds of curve fall back to the general comparison in the base class.
            Order1 c1 = other as Order1;
            if (c1 == null)
            {
                return base.CompareTo(other, yrange);
            }
            // yrange[0] is the row being compared and yrange[1] the lowest row the answer must
            // hold for; the range must be non-empty on entry.
            if (yrange[1] <= yrange[0])
            {
                throw new InternalError("yrange already screwed up...");
            }
            // The answer can hold no lower than either line's bottom end.
            yrange[1] = Math.Min(Math.Min(yrange[1], y1), c1.y1);
            if (yrange[1] <= yrange[0])
            {
                throw new InternalError("backstepping from " + yrange[0] + " to " + yrange[1]);
            }
            // Disjoint X extents decide at once. The result is 0 only when both lines are vertical
            // at the same x; otherwise the line wholly to the left is -1.
            if (xmax <= c1.xmin)
            {
                return (xmin == c1.xmax) ? 0 : -1;
            }
            if (xmin >= c1.xmax)
            {
                return 1;
            }
            // xA(y) == xB(y) solved for y.
            double dxa = x1 - x0;
            double dya = y1 - y0;
            double dxb = c1.x1 - c1.x0;
            double dyb = c1.y1 - c1.y0;
            // The cross-multiplied form of x0 + (y - y0) dxa / dya = c1.x0 + (y - c1.y0) dxb /
            // dyb; a zero denom means equal slopes.
            double denom = dxb * dya - dxa * dyb;
            double y;
            if (denom != 0)
            {
                double numer = (x0 - c1.x0) * dya * dyb - y0 * dxa * dyb + c1.y0 * dxb * dya;
                y = numer / denom;
                if (y <= yrange[0])
                {
                    // The crossing lies above: compare at the lowest common row.
                    y = Math.Min(y1, c1.y1);
                }
                else
                {
                    // A crossing inside the range shortens it, because the order flips below that
                    // row.
                    if (y < yrange[1])
                    {
                        yrange[1] = y;
                    }
                    y = Math.Max(y0, c1.y0);
                }
            }
            else
            {
                // Parallel lines.
                y = Math.Max(y0, c1.y0);
            }
            // Both lines are evaluated at the chosen row, and OrderOf decides from the two x
            // values.
            return OrderOf(XforY(y), c1.XforY(y));
        }

        public override PathIteratorSeg GetSegment(double[] coords)
        {
            // Only the far end is emitted, since the start is the previous segment's end: the
            // bottom for Increasing, the top otherwise.
            if (direction == Increasing)
            {
                coords[0] = x1;
                coords[1] = y1;
            }
            else
            {
                coords[0] = x0;
                coords[1] = y0;
            }
            return PathIteratorSeg.LineTo;
        }
    }
}
