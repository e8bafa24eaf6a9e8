/*
 * Represents a single point among the curves of an Area outline, serving as the MoveTo that opens
 * a ring. Every coordinate query returns that point and every derivative is zero. Since it spans
 * no rows, it records no crossings, and sub-curve and reversal both return the object itself. Deep
 * cloning goes through the protected copy constructor, passing along the map of objects already
 * cloned.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A single point of an Area outline: it marks the start (MoveTo) of a ring.
    /// </summary>
    [Serializable]
    public class Order0 : Curve
    {
        private double x;
        private double y;

        /// <summary>
        /// A point has no orientation of its own, so Increasing is passed to the base.
        /// </summary>
        public Order0(double x, double y)
            : base(Increasing)
        {
            this.x = x;
            this.y = y;
        }

        protected Order0(Order0 s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            x = s.x;
            y = s.y;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Order0(this, mapDict);
        }

        public override int GetOrder() { return 0; }
        public override double GetXTop() { return x; }
        public override double GetYTop() { return y; }
        public override double GetXBot() { return x; }
        public override double GetYBot() { return y; }
        public override double GetXMin() { return x; }
        public override double GetXMax() { return x; }
        public override double GetX0() { return x; }
        public override double GetY0() { return y; }
        public override double GetX1() { return x; }
        public override double GetY1() { return y; }

        public override void SetStartPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Start and end are the same point, so moving either end moves the whole point.
        /// </summary>
        public override void SetEndPoint(double x, double y)
        {
            SetStartPoint(x, y);
        }

        public override double XforY(double y) { return y; }
        public override double TforY(double y) { return 0; }
        public override double XforT(double t) { return x; }
        public override double YforT(double t) { return y; }
        public override double DXforT(double t, int deriv) { return 0; }
        public override double DYforT(double t, int deriv) { return 0; }
        /// <summary>
        /// A point has no vertical tangent, so the end of the range, t1, is returned.
        /// </summary>
        public override double NextVertical(double t0, double t1) { return t1; }

        public override int CrossingsFor(double x, double y)
        {
            return 0;
        }

        /// <summary>
        /// A point strictly inside the rectangle counts as running through it.
        /// </summary>
        public override bool AccumulateCrossings(Crossings c)
        {
            // Touching an edge does not count. A point at (5, 5) against a rectangle spanning
            // 0..10 on both axes gives true, while (0, 5) gives false.
            return x > c.GetXLo() && x < c.GetXHi() && y > c.GetYLo() && y < c.GetYHi();
        }

        public override void Enlarge(Rectangle2D r)
        {
            r.Add(x, y);
        }

        public override Curve GetSubCurve(double ystart, double yend, int dir)
        {
            // A point has nothing in Y to trim, so the same instance serves any range; dir is not
            // applied.
            return this;
        }

        public override Curve GetReversedCurve()
        {
            return this;
        }

        public override PathIteratorSeg GetSegment(double[] coords)
        {
            coords[0] = x;
            coords[1] = y;
            return PathIteratorSeg.MoveTo;
        }
    }
}
