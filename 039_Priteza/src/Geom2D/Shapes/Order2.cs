/*
 * Represents a quadratic curve of an Area outline that only descends in Y from its stored top end
 * to its stored bottom end; the base direction gives the outline's real orientation. Insert and
 * AddInstance turn an arbitrary quadratic into such pieces: they split it at its Y turning point,
 * flip rising pieces and drop pieces whose ends share a row. Each instance caches its X extent and
 * its power-form coefficients, so XforT and YforT are plain polynomial evaluations.
 * UpdateCoefficients must follow any change to the points. TforY inverts the Y polynomial for
 * row-based work such as XforY and GetSubCurve.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A quadratic curve of an Area outline, monotonic in Y, stored top (x0, y0) over the control
    /// point (cx0, cy0) to bottom (x1, y1).
    /// </summary>
    [Serializable]
    public class Order2 : Curve
    {
        private double x0;
        private double y0;
        private double cx0;
        private double cy0;
        private double x1;
        private double y1;
        /// <summary>
        /// Because the control point is included, xmin and xmax bound the curve but can be wider
        /// than it.
        /// </summary>
        private double xmin;
        private double xmax;
        /// <summary>
        /// Power form value(t) = coeff2 t^2 + coeff1 t + coeff0, expanded from (1-t)^2 p0 + 2t(1-t)
        /// c + t^2 p1. This gives coeff1 = 2c - 2p0 and coeff2 = p0 - 2c + p1.
        /// </summary>
        private double xcoeff0;
        private double xcoeff1;
        private double xcoeff2;
        private double ycoeff0;
        private double ycoeff1;
        private double ycoeff2;

        /// <summary>
        /// Adds the curve split at its turning point in Y, if it has one.
        /// </summary>
        public static void Insert(List<Curve> curves, double[] tmp, double x0, double y0, double cx0, double cy0, double x1, double y1, int direction)
        {
            // For Y values 0, 10, 0 the turning point is t = 0.5 and two pieces are added; a curve
            // that is monotonic in Y goes in whole.
            int numparams = GetHorizontalParams(y0, cy0, y1, tmp);
            if (numparams == 0)
            {
                AddInstance(curves, x0, y0, cx0, cy0, x1, y1, direction);
                return;
            }
            // tmp is reused, so the parameter is read out before the points overwrite slot 0.
            // Split writes the second piece into slots 4..9, so tmp needs at least ten slots.
            double t = tmp[0];
            tmp[0] = x0;
            tmp[1] = y0;
            tmp[2] = cx0;
            tmp[3] = cy0;
            tmp[4] = x1;
            tmp[5] = y1;
            Split(tmp, 0, t);
            // The piece at slot 0 is added first for Increasing, and the piece at slot 4 first
            // otherwise.
            int i0 = direction == Increasing ? 0 : 4;
            int i1 = 4 - i0;
            AddInstance(curves, tmp[i0], tmp[i0 + 1], tmp[i0 + 2], tmp[i0 + 3], tmp[i0 + 4], tmp[i0 + 5], direction);
            AddInstance(curves, tmp[i1], tmp[i1 + 1], tmp[i1 + 2], tmp[i1 + 3], tmp[i1 + 4], tmp[i1 + 5], direction);
        }

        /// <summary>
        /// Adds the curve turned top down; a horizontal one is left out.
        /// </summary>
        public static void AddInstance(List<Curve> curves, double x0, double y0, double cx0, double cy0, double x1, double y1, int direction)
        {
            // A rising curve is stored with its ends swapped and its direction negated; when y0
            // equals y1 nothing is added.
            if (y0 > y1)
            {
                curves.Add(new Order2(x1, y1, cx0, cy0, x0, y0, -direction));
            }
            else if (y1 > y0)
            {
                curves.Add(new Order2(x0, y0, cx0, cy0, x1, y1, direction));
            }
        }

        /// <summary>
        /// The parameter in (0, 1) where the curve with the coordinates c0, cp, c1 turns (its
        /// derivative is zero), stored in ret[0]; returns how many (0 or 1).
        /// </summary>
        public static int GetHorizontalParams(double c0, double cp, double c1, double[] ret)
        {
            // Values ordered c0 <= cp <= c1 cannot turn inside; any other order, including a
            // falling one, goes through the test below.
            if (c0 <= cp && cp <= c1)
            {
                return 0;
            }
            c0 -= cp;
            c1 -= cp;
            double denom = c0 + c1;
            if (denom == 0)
            {
                return 0;
            }
            // Here the derivative (cp - c0)(1 - t) + (c1 - cp)t is zero. For 0, 10, 0, the shifted
            // values are -10 and -10, so t = 0.5. A result on or outside (0, 1) means the values
            // are monotonic over the curve.
            double t = c0 / denom;
            if (t <= 0 || t >= 1)
            {
                return 0;
            }
            ret[0] = t;
            return 1;
        }

        /// <summary>
        /// Splits the curve at coords[pos..pos+5] at t into the pieces at coords[pos..pos+5] and
        /// coords[pos+4..pos+9].
        /// </summary>
        public static void Split(double[] coords, int pos, double t)
        {
            double px0 = coords[pos], py0 = coords[pos + 1];
            double cx = coords[pos + 2], cy = coords[pos + 3];
            double px1 = coords[pos + 4], py1 = coords[pos + 5];
            // Halving at t: q0 and q1 lie on the legs, and the point between them lies on the
            // curve. The pieces are p0, q0, mid and mid, q1, p1, sharing the mid point at pos+4.
            // For Y values 0, 10, 0 at t = 0.5, both q values and the mid point are 5.
            double qx0 = px0 + (cx - px0) * t;
            double qy0 = py0 + (cy - py0) * t;
            double qx1 = cx + (px1 - cx) * t;
            double qy1 = cy + (py1 - cy) * t;
            coords[pos + 2] = qx0;
            coords[pos + 3] = qy0;
            coords[pos + 4] = qx0 + (qx1 - qx0) * t;
            coords[pos + 5] = qy0 + (qy1 - qy0) * t;
            coords[pos + 6] = qx1;
            coords[pos + 7] = qy1;
            coords[pos + 8] = px1;
            coords[pos + 9] = py1;
        }

        public Order2(double x0, double y0, double cx0, double cy0, double x1, double y1, int direction)
            : base(direction)
        {
            // Rounding in the splits can push the control point a bit out of the Y range.
            if (cy0 < y0)
            {
                cy0 = y0;
            }
            else if (cy0 > y1)
            {
                cy0 = y1;
            }
            this.x0 = x0;
            this.y0 = y0;
            this.cx0 = cx0;
            this.cy0 = cy0;
            this.x1 = x1;
            this.y1 = y1;
            UpdateCoefficients();
        }

        protected Order2(Order2 s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            x0 = s.x0;
            y0 = s.y0;
            cx0 = s.cx0;
            cy0 = s.cy0;
            x1 = s.x1;
            y1 = s.y1;
            UpdateCoefficients();
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Order2(this, mapDict);
        }

        private void UpdateCoefficients()
        {
            xmin = Math.Min(Math.Min(x0, x1), cx0);
            xmax = Math.Max(Math.Max(x0, x1), cx0);
            xcoeff0 = x0;
            xcoeff1 = cx0 + cx0 - x0 - x0;
            xcoeff2 = x0 - cx0 - cx0 + x1;
            ycoeff0 = y0;
            ycoeff1 = cy0 + cy0 - y0 - y0;
            ycoeff2 = y0 - cy0 - cy0 + y1;
        }

        public override int GetOrder() { return 2; }
        public override double GetXTop() { return x0; }
        public override double GetYTop() { return y0; }
        public override double GetXBot() { return x1; }
        public override double GetYBot() { return y1; }
        public override double GetXMin() { return xmin; }
        public override double GetXMax() { return xmax; }
        public override double GetX0() { return direction == Increasing ? x0 : x1; }
        public override double GetY0() { return direction == Increasing ? y0 : y1; }
        public double GetCX0() { return cx0; }
        public double GetCY0() { return cy0; }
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

        public override double XforY(double y)
        {
            if (y <= y0) return x0;
            if (y >= y1) return x1;
            return XforT(TforY(y));
        }

        public override double TforY(double y)
        {
            if (y <= y0) return 0;
            if (y >= y1) return 1;
            return TforY(y, ycoeff0, ycoeff1, ycoeff2);
        }

        /// <summary>
        /// Root in [0, 1] of ycoeff2 t^2 + ycoeff1 t + ycoeff0 = y; y is expected within the curve.
        /// </summary>
        public static double TforY(double y, double ycoeff0, double ycoeff1, double ycoeff2)
        {
            // Subtracting y turns the query into finding a root of the quadratic.
            ycoeff0 -= y;
            if (ycoeff2 == 0.0)
            {
                // When ycoeff2 is 0, ycoeff1 equals y1 - y0, so this is plain linear
                // interpolation.
                double root = -ycoeff0 / ycoeff1;
                if (root >= 0 && root <= 1)
                {
                    return root;
                }
            }
            else
            {
                double d = ycoeff1 * ycoeff1 - 4.0 * ycoeff2 * ycoeff0;
                if (d >= 0.0)
                {
                    d = Math.Sqrt(d);
                    // Choose the sign so that ycoeff1 + d grows in magnitude (no cancellation).
                    if (ycoeff1 < 0.0)
                    {
                        d = -d;
                    }
                    // q / ycoeff2 and ycoeff0 / q are the two roots, and each is tried against [0,
                    // 1]. For Y values 0, 0, 10 and y = 2.5, q = -5; the first gives -0.5 and is
                    // rejected, and the second gives 0.5.
                    double q = (ycoeff1 + d) / -2.0;
                    double root = q / ycoeff2;
                    if (root >= 0 && root <= 1)
                    {
                        return root;
                    }
                    if (q != 0.0)
                    {
                        root = ycoeff0 / q;
                        if (root >= 0 && root <= 1)
                        {
                            return root;
                        }
                    }
                }
            }
            // No root found through rounding: take the end nearer to y.
            double ystart = ycoeff0;
            // ystart and yend are the end heights less y. A positive mean puts y above the middle
            // of the ends, which gives t = 0.
            double yend = ycoeff0 + ycoeff1 + ycoeff2;
            return (0 < (ystart + yend) / 2) ? 0.0 : 1.0;
        }

        public override double XforT(double t) { return (xcoeff2 * t + xcoeff1) * t + xcoeff0; }
        public override double YforT(double t) { return (ycoeff2 * t + ycoeff1) * t + ycoeff0; }

        public override double DXforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return (xcoeff2 * t + xcoeff1) * t + xcoeff0;
                case 1: return 2 * xcoeff2 * t + xcoeff1;
                case 2: return 2 * xcoeff2;
                default: return 0;
            }
        }

        public override double DYforT(double t, int deriv)
        {
            switch (deriv)
            {
                case 0: return (ycoeff2 * t + ycoeff1) * t + ycoeff0;
                case 1: return 2 * ycoeff2 * t + ycoeff1;
                case 2: return 2 * ycoeff2;
                default: return 0;
            }
        }

        public override double NextVertical(double t0, double t1)
        {
            // The vertical tangent is where 2 xcoeff2 t + xcoeff1 is zero. When xcoeff2 is 0, the
            // division yields an infinity or NaN, which fails the range test, so t1 is returned.
            double t = -xcoeff1 / (2 * xcoeff2);
            if (t > t0 && t < t1)
            {
                return t;
            }
            return t1;
        }

        public override void Enlarge(Rectangle2D r)
        {
            r.Add(x0, y0);
            // Besides the ends, only the X extreme is added, which keeps the box tighter than one
            // through the control point. Y needs no such point, since the curve is monotonic in Y.
            double t = -xcoeff1 / (2 * xcoeff2);
            if (t > 0 && t < 1)
            {
                r.Add(XforT(t), YforT(t));
            }
            r.Add(x1, y1);
        }

        public override Curve GetSubCurve(double ystart, double yend, int dir)
        {
            double t0, t1;
            // Rows become parameters, and rows past the ends clamp to 0 and 1.
            if (ystart <= y0)
            {
                if (yend >= y1)
                {
                    return GetWithDirection(dir);
                }
                t0 = 0;
            }
            else
            {
                t0 = TforY(ystart, ycoeff0, ycoeff1, ycoeff2);
            }
            if (yend >= y1)
            {
                t1 = 1;
            }
            else
            {
                t1 = TforY(yend, ycoeff0, ycoeff1, ycoeff2);
            }
            double[] eqn = new double[10];
            eqn[0] = x0;
            eqn[1] = y0;
            eqn[2] = cx0;
            eqn[3] = cy0;
            eqn[4] = x1;
            eqn[5] = y1;
            // Cutting at t1 first leaves the wanted start in the first piece, whose parameter
            // spans [0, t1], so t0 is rescaled to t0 / t1 there. For example, t0 = 0.2 and t1 =
            // 0.5 split that piece at 0.4, and the result is read from slot 4.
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
                i = 4;
            }
            // The requested rows replace the computed end heights, so pieces cut at the same row
            // meet exactly; the constructor clamps the control row into range.
            return new Order2(eqn[i], ystart, eqn[i + 2], eqn[i + 3], eqn[i + 4], yend, dir);
        }

        public override Curve GetReversedCurve()
        {
            // Keeps the stored top-to-bottom points and flips only the direction.
            return new Order2(x0, y0, cx0, cy0, x1, y1, -direction);
        }

        public override PathIteratorSeg GetSegment(double[] coords)
        {
            // QuadTo carries the control point and the far end in outline order; the start is the
            // previous segment's end.
            coords[0] = cx0;
            coords[1] = cy0;
            if (direction == Increasing)
            {
                coords[2] = x1;
                coords[3] = y1;
            }
            else
            {
                coords[2] = x0;
                coords[3] = y0;
            }
            return PathIteratorSeg.QuadTo;
        }
    }
}
