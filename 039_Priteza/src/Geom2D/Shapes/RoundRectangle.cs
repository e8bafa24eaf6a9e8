/*
 * Answers hit tests and draws the outline of a rectangle with elliptically rounded corners. The
 * corner radii are derived again on every use from the current Width, Height, ArcWidth and
 * ArcHeight, so Contains, Intersects and GetPathIterator always agree. Intersects builds on the
 * path, and the rectangle form of Contains builds on the point test. Deep cloning runs through the
 * protected copy constructor.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Rectangle whose corners are rounded by quarter ellipses ArcWidth wide and ArcHeight high.
    /// </summary>
    [Serializable]
    public class RoundRectangle : RectangularShape
    {
        /// <summary>
        /// Multiplied by each radius to place the control points of the cubic curve that draws a
        /// corner; see GetPathIterator.
        /// </summary>
        private const double Kappa = 0.5522847498307933;

        public RoundRectangle()
        {
        }

        public RoundRectangle(double x, double y, double w, double h, double arcWidth, double arcHeight)
            : base(x, y, w, h)
        {
            ArcWidth = arcWidth;
            ArcHeight = arcHeight;
        }

        protected RoundRectangle(RoundRectangle s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            ArcWidth = s.ArcWidth;
            ArcHeight = s.ArcHeight;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoundRectangle(this, mapDict);
        }

        public double ArcWidth { get; set; }

        public double ArcHeight { get; set; }

        // Corner radii, at most half the side.
        private double RadiusX
        {
            // Negative arc sizes count by magnitude; e.g. Width 10 and ArcWidth 30 give 10 / 2 =
            // 5, so the curves of opposite corners never overlap.
            get { return Math.Min(Math.Abs(Width), Math.Abs(ArcWidth)) / 2; }
        }

        private double RadiusY
        {
            get { return Math.Min(Math.Abs(Height), Math.Abs(ArcHeight)) / 2; }
        }

        public override bool IsEmpty()
        {
            return Width <= 0.0 || Height <= 0.0;
        }

        public override bool Contains(double x, double y)
        {
            if (IsEmpty() || x < MinX || y < MinY || x >= MaxX || y >= MaxY)
            {
                return false;
            }
            double rx = RadiusX;
            double ry = RadiusY;
            // Outside the corner squares the rectangle decides alone.
            double cx = x < MinX + rx ? MinX + rx : (x > MaxX - rx ? MaxX - rx : x);
            // Clamping to the inner rectangle shrunk by the radii gives the nearest corner-ellipse
            // centre. With a radius of 0 the clamp always returns the coordinate unchanged, so the
            // early return below avoids dividing by zero.
            double cy = y < MinY + ry ? MinY + ry : (y > MaxY - ry ? MaxY - ry : y);
            if (cx == x || cy == y)
            {
                return true;
            }
            double nx = (x - cx) / rx;
            double ny = (y - cy) / ry;
            // Example: a 10 by 10 frame at the origin with arcs of 4 has radii 2; point (0.5, 0.5)
            // clamps to (2, 2), giving nx = ny = -0.75 and 1.125 > 1, so the point is outside.
            return nx * nx + ny * ny <= 1.0;
        }

        public override bool Intersects(double x, double y, double w, double h)
        {
            if (IsEmpty() || w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            // Any nonzero crossing count from the outline, the RectIntersects marker included,
            // counts as an intersection.
            return crossings == Curve.RectIntersects || crossings != 0;
        }

        public override bool Contains(double x, double y, double w, double h)
        {
            return Contains(x, y) && Contains(x + w, y) && Contains(x, y + h) && Contains(x + w, y + h);
        }

        public override PathIterator GetPathIterator(AffineTransform at)
        {
            GeneralPath path = new GeneralPath();
            double rx = RadiusX;
            double ry = RadiusY;
            double kx = rx * Kappa;
            double ky = ry * Kappa;
            double x0 = MinX, y0 = MinY, x1 = MaxX, y1 = MaxY;
            path.MoveTo(x0, y0 + ry);
            // The outline starts on the left edge below the top-left corner and runs top-left,
            // top, top-right, right, bottom-right, bottom, bottom-left; each corner curve meets
            // its sides tangentially, with control points kx or ky from its ends.
            path.CurveTo(x0, y0 + ry - ky, x0 + rx - kx, y0, x0 + rx, y0);
            path.LineTo(x1 - rx, y0);
            path.CurveTo(x1 - rx + kx, y0, x1, y0 + ry - ky, x1, y0 + ry);
            path.LineTo(x1, y1 - ry);
            path.CurveTo(x1, y1 - ry + ky, x1 - rx + kx, y1, x1 - rx, y1);
            path.LineTo(x0 + rx, y1);
            path.CurveTo(x0 + rx - kx, y1, x0, y1 - ry + ky, x0, y1 - ry);
            path.ClosePath();
            return path.GetPathIterator(at);
        }

        public override Shape Copy()
        {
            return new RoundRectangle(X, Y, Width, Height, ArcWidth, ArcHeight);
        }
    }
}
