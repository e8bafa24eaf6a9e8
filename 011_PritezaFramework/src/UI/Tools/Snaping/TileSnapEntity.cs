using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents tile snap entity.
    /// </summary>
    public sealed class TileSnapEntity : SnapEntity
    {
        private readonly List<System.Tuple<Line2D, Line2D>> snapLines;

        /// <summary>
        /// Instantiates a new object.
        /// </summary>
        /// <param name="snapLines">Snap lines.</param>
        public TileSnapEntity(List<System.Tuple<Line2D, Line2D>> snapLines)
        {
            this.snapLines = snapLines;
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
                // Both lines of every pair are drawn at their own length, without extending them
                // to the view.
                g.DrawLine(perimeterHover.Value, item.Item1);    
                g.DrawLine(perimeterHover.Value, item.Item2);    
            }
        }
    }
}
