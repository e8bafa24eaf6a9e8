using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents contour lines snap entity.
    /// </summary>
    public sealed class ContourLinesSnapEntity : SnapEntity
    {
        private readonly List<Tuple<Line2D, Line2D>> snapLines;

        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        /// <param name="snapLines">Snap lines.</param>
        public ContourLinesSnapEntity(List<Tuple<Line2D, Line2D>> snapLines)
        {
            this.snapLines = snapLines;
        }

        /// <summary>
        /// Get snapping lines.
        /// </summary>
        /// <param name="shift">Vector by which is translation.</param>
        /// <returns>Lines.</returns>
        public Line2DCollection GetSnappedLines(Vector3D shift)
        {
            // The shift argument is not used; the first lines of the pairs come back as they are,
            // without being moved.
            return new Line2DCollection(snapLines.Select(a => a.Item1));
        }

        /// <summary>
        /// Apply transformation on contour line.
        /// </summary>
        /// <param name="transform">Used  transformation.</param>
        public void ApplyTransformation(AffineTransform transform)
        {
            // Only the first line of each pair is transformed, while the second keeps its
            // coordinates.
            foreach (var line2DCollection in snapLines)
            {
                line2DCollection.Item1.ApplyTransformation(transform);
            }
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
            base.Draw(g, scale);

            foreach (var item in snapLines)
            {
                // The second line of each pair is drawn as given, and the first line is drawn
                // extended to the view.
                g.DrawLine(perimeterHover.Value, item.Item2);    
                
                var line = (Line2D) item.Item1.Copy();
                // A line shorter than about 0.003 units has no usable direction, so the
                // perpendicular through its centre is drawn instead.
                if (line.LengthSqr < 0.00001)
                {
                    line = line.GetPerpendicularLineAtPoint(line.GetCenterPoint());
                }

                var rect = View.GetArea().GetBounds2D();
                line = ShapeTools.ExtendLineToFitRectangle(line, rect);

                g.DrawLine(perimeterHover.Value,line);    
            }
        }
    }
}
