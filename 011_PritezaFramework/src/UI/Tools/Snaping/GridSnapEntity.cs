using System;
using System.Drawing;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents snap entity of grid.
    /// </summary>
    public sealed class GridSnapEntity : SnapEntity
    {
        /// <summary>
        /// The pen is created on first use and is never used by Draw.
        /// </summary>
        private readonly Lazy<Pen> snapGridPen = new Lazy<Pen>(()=>new Pen(ColorSchema.GridSnapColor, 2f)); 

        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        /// <param name="p">Point.</param>
        public GridSnapEntity(Point2D p)
        {
            Point = p;
        }
        
        /// <summary>
        /// Snapping point.
        /// </summary>
        public Point2D Point { get; private set; }

        /// <summary>
        /// Set snapping point to <paramref name="point"/>.
        /// </summary>
        /// <param name="point">Snapping point to set.</param>
        public void SetPoint(Point2D point)
        {
            Point = point;
        }

        /// <summary>
        /// Transform itself.
        /// </summary>
        /// <param name="transform">Transform to use.</param>
        public void Transform(AffineTransform transform)
        {
            Point = transform.Transform(Point);
        }

        /// <summary>
        /// Gets the snap entity bounds.
        /// </summary>
        /// <returns>Snap entity bounds.</returns>
        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.Empty;
        }

        public override void Draw(Graphic2D g, double scale)
        {
            if (View != null)
            {
                var bounds = View.GetArea();

                // A vertical and a horizontal line through the snap point are extended to the view
                // area; any line that comes back NaN is not drawn.
                Line2D yLine = new Line2D(Point, Vector2D.OrtY);
                Line2D xLine = new Line2D(Point, Vector2D.OrtX);

                yLine = ShapeTools.ExtendLineToFitRectangle(yLine, bounds);
                xLine = ShapeTools.ExtendLineToFitRectangle(xLine, bounds);

                if (!yLine.IsNaN())
                {
                    g.DrawLine(perimeterHover.Value, yLine);
                }

                if (!xLine.IsNaN())
                {
                    g.DrawLine(perimeterHover.Value, xLine);
                }
            }
        }
    }
}
