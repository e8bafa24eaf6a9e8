/*
 * A snap marker that draws one line stretched across the view's visible area.
 */
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents snap entity of single line.
    /// </summary>
    public sealed class SingleLineSnapEntity : SnapEntity
    {
        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        /// <param name="line">Snap line.</param>
        public SingleLineSnapEntity(Line2D line)
        {
            Line = line;
        }

        private Line2D Line { get; set; }

        public override Rectangle2D GetBounds()
        {
            return Rectangle2D.Empty;
        }

        public override void Draw(Graphic2D g, double scale)
        {
            // Without a view nothing is drawn, because the line cannot be stretched.
            if (View != null)
            {
                var bounds = View.GetArea();
                Line2D extendedLine = ShapeTools.ExtendLineToFitRectangle(Line, bounds);
                // A NaN result from the extension is skipped rather than drawn.
                if (!extendedLine.IsNaN())
                {
                    g.DrawLine(perimeterHover.Value, extendedLine);
                }
            }
        }
    }
}
