/*
 * Base for draft element outlines: subclasses turn view scale factors and orientation into a
 * drawable shape and a bounding rectangle, and the contour defaults to null.
 */
using Priteza.Framework;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Tools.Snaping;

namespace Priteza.Framework.DraftElements
{
	public abstract class DraftElementShell
	{
		public abstract Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView);

		public abstract Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView);
		public virtual Contour GetContour()
		{
			return null;
		}
	}
}
