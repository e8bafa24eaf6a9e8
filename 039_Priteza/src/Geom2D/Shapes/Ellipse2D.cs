using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Ellipse inscribed in its rectangular frame.
    /// </summary>
    [Serializable]
    public class Ellipse2D : RectangularShape
    {
        /// <summary>
        /// Bezier control distance for a quarter of a unit circle: 4/3 * (sqrt(2) - 1).
        /// </summary>
        private const double Kappa = 0.5522847498307933;

        public Ellipse2D()
        {
        }

        public Ellipse2D(double x, double y, double w, double h)
            : base(x, y, w, h)
        {
        }

        /// <summary>
        /// Circle around the center.
        /// </summary>
        public Ellipse2D(Point2D center, double radius)
            : base(center.X - radius, center.Y - radius, 2 * radius, 2 * radius)
        {
        }

        protected Ellipse2D(Ellipse2D s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Ellipse2D(this, mapDict);
        }

        public override bool IsEmpty()
        {
            return Width <= 0.0 || Height <= 0.0;
        }

        public override bool Contains(double x, double y)
        {
            if (Width <= 0.0 || Height <= 0.0)
            {
                return false;
            }
            double normx = (x - X) / Width - 0.5;
            double normy = (y - Y) / Height - 0.5;
            return (normx * normx + normy * normy) < 0.25;
        }

        /// <summary>
        /// Looks for the point of the rectangle nearest to the center, in coordinates where the
        /// ellipse is the circle of radius 0.5.
        /// </summary>
        public override bool Intersects(double x, double y, double w, double h)
        {
            if (w <= 0.0 || h <= 0.0 || Width <= 0.0 || Height <= 0.0)
            {
                return false;
            }
            double normx0 = (x - X) / Width - 0.5;
            double normx1 = normx0 + w / Width;
            double normy0 = (y - Y) / Height - 0.5;
            double normy1 = normy0 + h / Height;
            double nearx = normx0 > 0.0 ? normx0 : (normx1 < 0.0 ? normx1 : 0.0);
            double neary = normy0 > 0.0 ? normy0 : (normy1 < 0.0 ? normy1 : 0.0);
            return (nearx * nearx + neary * neary) < 0.25;
        }

        public override bool Contains(double x, double y, double w, double h)
        {
            return Contains(x, y) && Contains(x + w, y) && Contains(x, y + h) && Contains(x + w, y + h);
        }

        /// <summary>
        /// The outline as four cubic curves, starting at the right end of the horizontal axis.
        /// </summary>
        public override PathIterator GetPathIterator(AffineTransform at)
        {
            GeneralPath path = new GeneralPath();
            if (Width >= 0 && Height >= 0)
            {
                double rx = Width / 2;
                double ry = Height / 2;
                double cx = CenterX;
                double cy = CenterY;
                double kx = rx * Kappa;
                double ky = ry * Kappa;
                path.MoveTo(cx + rx, cy);
                path.CurveTo(cx + rx, cy + ky, cx + kx, cy + ry, cx, cy + ry);
                path.CurveTo(cx - kx, cy + ry, cx - rx, cy + ky, cx - rx, cy);
                path.CurveTo(cx - rx, cy - ky, cx - kx, cy - ry, cx, cy - ry);
                path.CurveTo(cx + kx, cy - ry, cx + rx, cy - ky, cx + rx, cy);
                path.ClosePath();
            }
            return path.GetPathIterator(at);
        }

        /// <summary>
        /// The ellipse as a polygon whose sides are no farther than flatness from it.
        /// </summary>
        public Area GetLinearizedArea(double flatness)
        {
            return new Area(this, flatness);
        }

        public override Shape Copy()
        {
            return new Ellipse2D(X, Y, Width, Height);
        }
    }
}
