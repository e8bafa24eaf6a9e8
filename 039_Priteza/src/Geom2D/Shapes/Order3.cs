/*
 * Represents one Y-monotonic cubic Bezier piece of an area outline and provides the root finding,
 * splitting and evaluation that the area operations need. Insert finds where a cubic turns in Y
 * with GetHorizontalParams, cuts it there with Split in a shared scratch array, and hands each
 * piece to AddInstance, which stores it top-down and flips the direction when needed. Each
 * instance keeps power-basis coefficients of x(t) and y(t), which UpdateCoefficients rebuilds
 * whenever an end point changes. TforY inverts y(t) analytically, polishes the estimate with
 * Refine and caches the last three answers; XforY and GetSubCurve build on it.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A cubic curve of an Area outline, monotonic in Y, stored top (x0, y0) over the control
    /// points (cx0, cy0), (cx1, cy1) to bottom (x1, y1).
    /// </summary>
    [Serializable]
    public class Order3 : Curve
    {
        /// <summary>
        /// Stored with the top end first; after the constructor cy0 is not less than y0 and cy1 is
        /// not greater than y1, and direction tells which stored end is the path start.
        /// </summary>
        private double x0;
        private double y0;
        private double cx0;
        private double cy0;
        private double cx1;
        private double cy1;
        private double x1;
        private double y1;
        /// <summary>
        /// Bounds of the end and control points, which contain the curve but may be wider than it.
        /// </summary>
        private double xmin;
        private double xmax;
        /// <summary>
        /// Power-basis coefficients, so x(t) = xcoeff0 + xcoeff1 t + xcoeff2 t^2 + xcoeff3 t^3, and
        /// likewise for y.
        /// </summary>
        private double xcoeff0;
        private double xcoeff1;
        private double xcoeff2;
        private double xcoeff3;
        private double ycoeff0;
        private double ycoeff1;
        private double ycoeff2;
        private double ycoeff3;

        // The last three solved rows, since the area operations ask for the same rows often.
        private double TforY1;
        private double YforT1;
        private double TforY2;
        private double YforT2;
        private double TforY3;
        private double YforT3;

        /// <summary>
        /// Adds the curve split at its turning points in Y. tmp needs 23 entries.
        /// </summary>
        public static void Insert(List<Curve> curves, double[] tmp, double x0, double y0, double cx0, double cy0, double cx1, double cy1, double x1, double y1, int direction)
        {
            // tmp[0..2] first hold the quadratic's coefficients and then the up to two turning
            // parameters.
            int numparams = GetHorizontalParams(y0, cy0, cy1, y1, tmp);
            if (numparams == 0)
            {
                AddInstance(curves, x0, y0, cx0, cy0, cx1, cy1, x1, y1, direction);
                return;
            }
            // The curve goes at tmp[3..10]. After the splits its pieces sit at 3, 9 and 15, each 8
            // values long and sharing its end point with the next. The second split writes up to
            // tmp[22], hence the 23 entries.
            tmp[3] = x0;
            tmp[4] = y0;
            tmp[5] = cx0;
            tmp[6] = cy0;
            tmp[7] = cx1;
            tmp[8] = cy1;
            tmp[9] = x1;
            tmp[10] = y1;
            double t = tmp[0];
            // Sorting the two parameters puts the earlier turning point first, so the later one
            // still lies in the tail piece left by the first split.
            if (numparams > 1 && t > tmp[1])
            {
                tmp[0] = tmp[1];
                tmp[1] = t;
                t = tmp[0];
            }
            Split(tmp, 3, t);
            if (numparams > 1)
            {
                // The second parameter relative to the remaining range [t, 1].
                t = (tmp[1] - t) / (1 - t);
                // For example, turning points 0.25 and 0.75 give (0.75 - 0.25) / (1 - 0.25) = 2/3
                // on the tail piece that starts at tmp[9].
                Split(tmp, 9, t);
            }
            int index = 3;
            // A decreasing curve adds its pieces from the last to the first, starting at 3 +
            // numparams * 6. The loop always adds numparams + 1 pieces.
            if (direction == Decreasing)
            {
                index += numparams * 6;
            }
            while (numparams >= 0)
            {
                AddInstance(curves, tmp[index], tmp[index + 1], tmp[index + 2], tmp[index + 3], tmp[index + 4], tmp[index + 5], tmp[index + 6], tmp[index + 7], direction);
                numparams--;
                if (direction == Increasing)
                {
                    index += 6;
                }
                else
                {
                    index -= 6;
                }
            }
        }

        public static void AddInstance(List<Curve> curves, double x0, double y0, double cx0, double cy0, double cx1, double cy1, double x1, double y1, int direction)
        {
            // Each piece is stored with its smaller Y first. A piece that runs upward is reversed
            // point by point and gets the opposite direction, and a piece whose end Ys are equal
            // is dropped.
            if (y0 > y1)
            {
                curves.Add(new Order3(x1, y1, cx1, cy1, cx0, cy0, x0, y0, -direction));
            }
            else if (y1 > y0)
            {
                curves.Add(new Order3(x0, y0, cx0, cy0, cx1, cy1, x1, y1, direction));
            }
        }

        /// <summary>
        /// The parameters in (0, 1) where the curve with the coordinates c0, cp0, cp1, c1 turns,
        /// stored in ret; returns how many (0 to 2).
        /// </summary>
        public static int GetHorizontalParams(double c0, double cp0, double cp1, double c1, double[] ret)
        {
            // Control values that never decrease give a curve that never decreases, so it needs no
            // split; every other case goes to the solver.
            if (c0 <= cp0 && cp0 <= cp1 && cp1 <= c1)
            {
                return 0;
            }
            // The derivative is d0 (1-t)^2 + 2 d1 t (1-t) + d2 t^2 with the differences d.
            double d0 = cp0 - c0;
            double d1 = cp1 - cp0;
            double d2 = c1 - cp1;
            // Expanding that form gives d0 + 2 (d1 - d0) t + (d0 - 2 d1 + d2) t^2, whose three
            // coefficients are written into ret.
            ret[0] = d0;
            ret[1] = (d1 - d0) * 2;
            ret[2] = d2 - d1 - d1 + d0;
            // ret is both input and output; SolveQuadratic reads all three coefficients before it
            // writes a root. A -1 result for a constant derivative skips the loop and yields 0.
            int numroots = SolveQuadratic(ret, ret);
            int j = 0;
            for (int i = 0; i < numroots; i++)
            {
                double t = ret[i];
                // Roots at exactly 0 or 1, or outside that range, are dropped, and the kept ones
                // are packed to the front of ret.
                if (t > 0 && t < 1)
                {
                    ret[j++] = t;
                }
            }
            return j;
        }

        /// <summary>
        /// Roots of eqn[0] + eqn[1] t + eqn[2] t^2 = 0 stored in res; -1 when the equation is
        /// constant.
        /// </summary>
        private static int SolveQuadratic(double[] eqn, double[] res)
        {
            double a = eqn[2];
            double b = eqn[1];
            double c = eqn[0];
            int roots = 0;
            // With a zero t^2 term the equation is linear and has the single root -c / b.
            if (a == 0.0)
            {
                if (b == 0.0)
                {
                    return -1;
                }
                res[roots++] = -c / b;
            }
            else
            {
                double d = b * b - 4.0 * a * c;
                if (d < 0.0)
                {
                    return 0;
                }
                d = Math.Sqrt(d);
                // q takes the sign of b so that b and d never cancel, and the second root comes
                // from c / q. For t^2 - 3t + 2: d = 1, turned to -1 since b < 0, q = (-3 - 1) / -2
                // = 2, and the roots are 2 / 1 = 2 and 2 / 2 = 1.
                if (b < 0.0)
                {
                    d = -d;
                }
                double q = (b + d) / -2.0;
                res[roots++] = q / a;
                // q is 0 only when b and d are both 0, a double root at 0, which is then stored
                // once.
                if (q != 0.0)
                {
                    res[roots++] = c / q;
                }
            }
            return roots;
        }

        /// <summary>
        /// Splits the curve at coords[pos..pos+7] at t into the pieces at coords[pos..pos+7] and
        /// coords[pos+6..pos+13].
        /// </summary>
        public static void Split(double[] coords, int pos, double t)
        {
            // Works in place by de Casteljau: q are the first averages and r the second, and the
            // value written at pos+6 is the curve point at t, shared by both halves. The array
            // needs room up to coords[pos+13]. For t = 0.5 on the Y values 0, 0, 1, 1, the split
            // point's Y is 0.5.
            double px0 = coords[pos], py0 = coords[pos + 1];
            double pcx0 = coords[pos + 2], pcy0 = coords[pos + 3];
            double pcx1 = coords[pos + 4], pcy1 = coords[pos + 5];
            double px1 = coords[pos + 6], py1 = coords[pos + 7];
            double qx0 = px0 + (pcx0 - px0) * t;
            double qy0 = py0 + (pcy0 - py0) * t;
            double qx1 = pcx0 + (pcx1 - pcx0) * t;
            double qy1 = pcy0 + (pcy1 - pcy0) * t;
            double qx2 = pcx1 + (px1 - pcx1) * t;
            double qy2 = pcy1 + (py1 - pcy1) * t;
            double rx0 = qx0 + (qx1 - qx0) * t;
            double ry0 = qy0 + (qy1 - qy0) * t;
            double rx1 = qx1 + (qx2 - qx1) * t;
            double ry1 = qy1 + (qy2 - qy1) * t;
            coords[pos + 2] = qx0;
            coords[pos + 3] = qy0;
            coords[pos + 4] = rx0;
            coords[pos + 5] = ry0;
            coords[pos + 6] = rx0 + (rx1 - rx0) * t;
            coords[pos + 7] = ry0 + (ry1 - ry0) * t;
            coords[pos + 8] = rx1;
            coords[pos + 9] = ry1;
            coords[pos + 10] = qx2;
            coords[pos + 11] = qy2;
            coords[pos + 12] = px1;
            coords[pos + 13] = py1;
        }

        public Order3(double x0, double y0, double cx0, double cy0, double cx1, double cy1, double x1, double y1, int direction)
            : base(direction)
        {
            // Rounding in the splits can push the control points a bit out of the Y range.
            if (cy0 < y0)
            {
                cy0 = y0;
            }
            if (cy1 > y1)
            {
                cy1 = y1;
            }
            this.x0 = x0;
            this.y0 = y0;
            this.cx0 = cx0;
            this.cy0 = cy0;
            this.cx1 = cx1;
            this.cy1 = cy1;
            this.x1 = x1;
            this.y1 = y1;
            UpdateCoefficients();
        }

        /// <summary>
        /// The copy takes only the defining points and rebuilds the coefficients, so its solved-row
        /// cache starts reset rather than copied.
        /// </summary>
        protected Order3(Order3 s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            x0 = s.x0;
            y0 = s.y0;
            cx0 = s.cx0;
            cy0 = s.cy0;
            cx1 = s.cx1;
            cy1 = s.cy1;
            x1 = s.x1;
            y1 = s.y1;
            UpdateCoefficients();
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Order3(this, mapDict);
        }

        private void UpdateCoefficients()
        {
            xmin = Math.Min(Math.Min(x0, x1), Math.Min(cx0, cx1));
            xmax = Math.Max(Math.Max(x0, x1), Math.Max(cx0, cx1));
            xcoeff0 = x0;
            // Expanding the Bernstein form x0 (1-t)^3 + 3 cx0 t (1-t)^2 + 3 cx1 t^2 (1-t) + x1 t^3
            // gives these coefficients. They sum to x1, so XforT(1) returns the bottom end.
            xcoeff1 = (cx0 - x0) * 3.0;
            xcoeff2 = (cx1 - cx0 - cx0 + x0) * 3.0;
            xcoeff3 = x1 - (cx1 - cx0) * 3.0 - x0;
            ycoeff0 = y0;
            ycoeff1 = (cy0 - y0) * 3.0;
            ycoeff2 = (cy1 - cy0 - cy0 + y0) * 3.0;
            ycoeff3 = y1 - (cy1 - cy0) * 3.0 - y0;
            // Any change of the points invalidates the cached rows, so each slot is reset to the
            // pair (y0, 0), which TforY already answers without the cache.
            YforT1 = YforT2 = YforT3 = y0;
            TforY1 = TforY2 = TforY3 = 0;
        }

        public override int GetOrder() { return 3; }
        public override double GetXTop() { return x0; }
        public override double GetYTop() { return y0; }
        public override double GetXBot() { return x1; }
        public override double GetYBot() { return y1; }
        public override double GetXMin() { return xmin; }
        public override double GetXMax() { return xmax; }
        /// <summary>
        /// The top and bottom getters follow storage order. The 0 and 1 getters follow the path
        /// direction, swapping the ends and the control points for a decreasing curve.
        /// </summary>
        public override double GetX0() { return direction == Increasing ? x0 : x1; }
        public override double GetY0() { return direction == Increasing ? y0 : y1; }
        public double GetCX0() { return direction == Increasing ? cx0 : cx1; }
        public double GetCY0() { return direction == Increasing ? cy0 : cy1; }
        public double GetCX1() { return direction == Decreasing ? cx0 : cx1; }
        public double GetCY1() { return direction == Decreasing ? cy0 : cy1; }
        public override double GetX1() { return direction == Decreasing ? x0 : x1; }
        public override double GetY1() { return direction == Decreasing ? y0 : y1; }

        public override void SetStartPoint(double x, double y)
        {
            // The path start is the stored top end for an increasing curve and the bottom end
            // otherwise. The coefficients and the cache are rebuilt after the change.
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
            UpdateCoefficients();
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
            UpdateCoefficients();
        }

        /// <summary>
        /// First root in [0, 1] of the cubic YforT(t) = y (Numerical Recipes 5.6), polished by
        /// Newton steps, with bisection as the fallback.
        /// </summary>
        public override double TforY(double y)
        {
            // A Y at or beyond the ends clamps t to 0 or 1. After that, the last three solved rows
            // are tried by exact equality.
            if (y <= y0) return 0;
            if (y >= y1) return 1;
            if (y == YforT1) return TforY1;
            if (y == YforT2) return TforY2;
            if (y == YforT3) return TforY3;
            // Without a cubic term the equation is at most quadratic and goes to Order2.TforY.
            if (ycoeff3 == 0.0)
            {
                return Order2.TforY(y, ycoeff0, ycoeff1, ycoeff2);
            }
            // Dividing by ycoeff3 gives t^3 + a t^2 + b t + c = 0. Here q and r are the
            // reduced-cubic quantities, and r2 < q3 means there are three real roots.
            double a = ycoeff2 / ycoeff3;
            double b = ycoeff1 / ycoeff3;
            double c = (ycoeff0 - y) / ycoeff3;
            double q = (a * a - 3.0 * b) / 9.0;
            double r = (2.0 * a * a * a - 9.0 * a * b + 27.0 * c) / 54.0;
            double r2 = r * r;
            double q3 = q * q * q;
            double a3 = a / 3.0;
            double t;
            if (r2 < q3)
            {
                // The three trigonometric roots are tried in turn until Refine accepts one in
                // range.
                double theta = Math.Acos(r / Math.Sqrt(q3));
                q = -2.0 * Math.Sqrt(q);
                t = Refine(y, q * Math.Cos(theta / 3.0) - a3);
                if (t < 0)
                {
                    t = Refine(y, q * Math.Cos((theta + Math.PI * 2.0) / 3.0) - a3);
                }
                if (t < 0)
                {
                    t = Refine(y, q * Math.Cos((theta - Math.PI * 2.0) / 3.0) - a3);
                }
            }
            else
            {
                // Otherwise there is one real root, built from the cube root of |r| + s and given
                // the sign opposite to r.
                bool neg = r < 0.0;
                double s = Math.Sqrt(r2 - q3);
                if (neg)
                {
                    r = -r;
                }
                double aa = Math.Pow(r + s, 1.0 / 3.0);
                if (!neg)
                {
                    aa = -aa;
                }
                double bb = (aa == 0.0) ? 0.0 : (q / aa);
                t = Refine(y, (aa + bb) - a3);
            }
            // If no analytic root landed in range, plain bisection on [0, 1] runs until the
            // midpoint no longer moves; it relies on y(t) rising from y0 to y1.
            if (t < 0)
            {
                double t0 = 0;
                double t1 = 1;
                while (true)
                {
                    t = (t0 + t1) / 2;
                    if (t == t0 || t == t1)
                    {
                        break;
                    }
                    double yt = YforT(t);
                    if (yt < y)
                    {
                        t0 = t;
                    }
                    else if (yt > y)
                    {
                        t1 = t;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Only accepted results enter the cache: the newest goes to slot 1 and the one in slot
            // 3 is dropped.
            if (t >= 0)
            {
                TforY3 = TforY2;
                YforT3 = YforT2;
                TforY2 = TforY1;
                YforT2 = YforT1;
                TforY1 = t;
                YforT1 = y;
            }
            return t;
        }

        /// <summary>
        /// Polishes the root estimate t of YforT(t) = target; -1 when t lies clearly outside
        /// [0, 1].
        /// </summary>
        private double Refine(double target, double t)
        {
            // Estimates more than 0.1 outside [0, 1] are rejected at once, so TforY moves on to
            // its next candidate root.
            if (t < -0.1 || t > 1.1)
            {
                return -1;
            }
            double y = YforT(t);
            double t0, t1;
            // The estimate splits [0, 1], and the bracket is the side where the target lies, since
            // y(t) rises with t.
            if (y < target)
            {
                t0 = t;
                t1 = 1;
            }
            else
            {
                t0 = 0;
                t1 = t;
            }
            // Newton steps are used while they land strictly inside the bracket. A flat slope, or
            // a step that leaves the bracket or fails to move, switches to bisection for the rest
            // of the loop, which ends when the bracket can no longer be halved.
            bool useslope = true;
            while (y != target)
            {
                if (!useslope)
                {
                    double t2 = (t0 + t1) / 2;
                    if (t2 == t0 || t2 == t1)
                    {
                        break;
                    }
                    t = t2;
                }
                else
                {
                    double slope = DYforT(t, 1);
                    if (slope == 0)
                    {
                        useslope = false;
                        continue;
                    }
                    double t2 = t + ((target - y) / slope);
                    if (t2 == t || t2 <= t0 || t2 >= t1)
                    {
                        useslope = false;
                        continue;
                    }
                    t = t2;
                }
                y = YforT(t);
                if (y < target)
                {
                    t0 = t;
                }
                else if (y > target)
                {
                    t1 = t;
                }
                else
                {
                    break;
                }
            }
            return (t > 1) ? -1 : t;
        }

        public override double XforY(double y)
        {
            if (y <= y0) return x0;
            if (y >= y1) return x1;
            return XforT(TforY(y));
        }

        /// <summary>
        /// Horner evaluation of the power-basis coefficients.
        /// </summary>
        public override double XforT(double t) { return ((xcoeff3 * t + xcoeff2) * t + xcoeff1) * t + xcoeff0; }
        public override double YforT(double t) { return ((ycoeff3 * t + ycoeff2) * t + ycoeff1) * t + ycoeff0; }

        public override double DXforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return ((xcoeff3 * t + xcoeff2) * t + xcoeff1) * t + xcoeff0;
                // For deriv 1 to 3 these are the derivatives of the cubic; any higher order is 0.
                case 1: return (3 * xcoeff3 * t + 2 * xcoeff2) * t + xcoeff1;
                case 2: return 6 * xcoeff3 * t + 2 * xcoeff2;
                case 3: return 6 * xcoeff3;
                default: return 0;
            }
        }

        public override double DYforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return ((ycoeff3 * t + ycoeff2) * t + ycoeff1) * t + ycoeff0;
                case 1: return (3 * ycoeff3 * t + 2 * ycoeff2) * t + ycoeff1;
                case 2: return 6 * ycoeff3 * t + 2 * ycoeff2;
                case 3: return 6 * ycoeff3;
                default: return 0;
            }
        }

        public override double NextVertical(double t0, double t1)
        {
            // Coefficients of dx/dt, whose roots are where the tangent is vertical.
            double[] eqn = { xcoeff1, 2 * xcoeff2, 3 * xcoeff3 };
            int numroots = SolveQuadratic(eqn, eqn);
            // Each root inside (t0, t1) narrows t1, so the earliest such root is returned, or t1
            // itself when there is none. A -1 count for a constant derivative skips the loop.
            for (int i = 0; i < numroots; i++)
            {
                if (eqn[i] > t0 && eqn[i] < t1)
                {
                    t1 = eqn[i];
                }
            }
            return t1;
        }

        /// <summary>
        /// The Y extremes are the end points, since the curve is monotonic in Y. The X extremes
        /// also come from the roots of dx/dt inside (0, 1).
        /// </summary>
        public override void Enlarge(Rectangle2D r)
        {
            r.Add(x0, y0);
            double[] eqn = { xcoeff1, 2 * xcoeff2, 3 * xcoeff3 };
            int numroots = SolveQuadratic(eqn, eqn);
            for (int i = 0; i < numroots; i++)
            {
                double t = eqn[i];
                if (t > 0 && t < 1)
                {
                    r.Add(XforT(t), YforT(t));
                }
            }
            r.Add(x1, y1);
        }

        public override Curve GetSubCurve(double ystart, double yend, int dir)
        {
            // A range covering the whole curve returns it unchanged except for its direction.
            if (ystart <= y0 && yend >= y1)
            {
                return GetWithDirection(dir);
            }
            // The 14 entries hold the curve plus the extra piece that Split writes after it.
            double[] eqn = new double[14];
            double t0 = TforY(ystart);
            double t1 = TforY(yend);
            eqn[0] = x0;
            eqn[1] = y0;
            eqn[2] = cx0;
            eqn[3] = cy0;
            eqn[4] = cx1;
            eqn[5] = cy1;
            eqn[6] = x1;
            eqn[7] = y1;
            if (t0 > t1)
            {
                // Happens only when ystart and yend are very close and the roots cross over.
                double t = t0;
                t0 = t1;
                t1 = t;
            }
            // The first split keeps [0, t1] at eqn[0..7], and the second works on that piece, so
            // t0 is rescaled to it. For example, t0 = 0.2 and t1 = 0.8 split at 0.25, and the
            // wanted piece starts at eqn[6].
            if (t1 < 1)
            {
                Split(eqn, 0, t1);
            }
            int i;
            if (t0 <= 0)
            {
                i = 0;
            }
            else
            {
                Split(eqn, 0, t0 / t1);
                i = 6;
            }
            // The end Ys are set to ystart and yend exactly rather than to the split results, so
            // the new curve spans exactly the requested rows.
            return new Order3(eqn[i], ystart, eqn[i + 2], eqn[i + 3], eqn[i + 4], eqn[i + 5], eqn[i + 6], yend, dir);
        }

        public override Curve GetReversedCurve()
        {
            // The points stay the same and the direction is negated, so the path runs the other
            // way over the same shape.
            return new Order3(x0, y0, cx0, cy0, cx1, cy1, x1, y1, -direction);
        }

        public override PathIteratorSeg GetSegment(double[] coords)
        {
            // Writes the three points that follow the path start, in path order; the start point
            // itself is not written.
            if (direction == Increasing)
            {
                coords[0] = cx0;
                coords[1] = cy0;
                coords[2] = cx1;
                coords[3] = cy1;
                coords[4] = x1;
                coords[5] = y1;
            }
            else
            {
                coords[0] = cx1;
                coords[1] = cy1;
                coords[2] = cx0;
                coords[3] = cy0;
                coords[4] = x0;
                coords[5] = y0;
            }
            return PathIteratorSeg.CubicTo;
        }
    }
}
