/*
 * A snap marker that draws its optional snap line across the whole visible area of the view. The
 * points and lines are stored but not drawn here.
 */
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents contour snap entity.
    /// </summary>
    public sealed class ContourSnapEntity : SnapEntity
    {
        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="lines">Lines.</param>
        /// <param name="snapPoint">Snap point.</param>
        /// <param name="snapLine"></param>
        public ContourSnapEntity(Point2DCollection points, Line2DCollection lines, Point2D snapPoint,Line2D snapLine = null)
        {
            this.Points = points;
            this.Lines = lines;
            SnapLine = snapLine;
        }
        
        private Point2DCollection Points { get; set; }

        private Line2DCollection Lines { get; set; }

        private Line2D SnapLine { get; set; }

        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.Empty;
        }

        public override void Draw(Graphic2D g, double scale)
        {
            // Nothing is drawn when the line is missing or has NaN coordinates.
            if (SnapLine != null && !SnapLine.IsNaN())
            {
                Line2D extendedLine = SnapLine;
                // Without a view the line is drawn at its stored length.
                if (View != null)
                {
                    Rectangle2D bounds = View.GetArea();
                    extendedLine = ShapeTools.ExtendLineToFitRectangle(extendedLine, bounds);
                }

                // If stretching to the view bounds yields NaN, the original line is drawn instead,
                // so the hint still shows.
                if (extendedLine.IsNaN())
                    extendedLine = SnapLine;

                g.DrawLine(perimeterHover.Value, extendedLine);    
            }

            base.Draw(g, scale);
        }
    }
}
