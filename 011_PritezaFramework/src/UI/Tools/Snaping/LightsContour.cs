using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
	/// <summary>
	/// This class represents a simple platonic shape which is created by modifing an existing platonic Contour.
	/// </summary>
	public class LightsContour:Contour
	{
		/// <summary>
		/// Instantiate a new object from a collection of new Lines and Points.
		/// </summary>
        public LightsContour(Line2DCollection lines,Point2DCollection points)
            : base(Area.Empty,lines,points)
        { }

        /// <summary>
        /// Transforms the point to the snapping point. If the point can't be snapped to the figure,
        /// the point is returned and no snapping is done.
        /// </summary>
        /// <param name="p">Tarnsforming point.</param>
        /// <param name="snapDistance">Minimal distance which must igts the globaly transormed point
        /// and the point for a succesfull snap. In SCU.</param>
        /// <param name="snapEntity"></param>
        /// <returns>Snapped point.</returns>
        public override Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity)
        {
            // The true flag is passed to the shared snap search; if nothing lies within
            // snapDistance, p comes back unchanged.
            return Transform(p, snapDistance, true, out snapEntity);
        }

	}
}
