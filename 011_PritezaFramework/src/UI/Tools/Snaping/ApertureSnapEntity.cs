using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Represents apertures snap entity.
    /// </summary>
    public sealed class ApertureSnapEntity : SnapEntity 
    {
        /// <summary>
        /// Gets the snap entity bounds.
        /// </summary>
        /// <returns>Snap entity bounds.</returns>
        public override Rectangle2D GetBounds()
        {
            // Empty bounds and an empty Draw mean this entity adds no redraw area and draws no
            // guide.
            return Rectangle2D.Empty;
        }

        public override void Draw(Graphic2D g, double scale)
        {
        }
    }
}
