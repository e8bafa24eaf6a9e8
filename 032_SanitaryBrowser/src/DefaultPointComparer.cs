/*
 * Lets non-generic sorts such as ArrayList.Sort order Point2D values; an argument that is not a
 * Point2D makes the cast throw.
 */
using System.Collections;

namespace SanitaryBrowser
{
	public class DefaultPointComparer:System.Collections.IComparer
	{
		public DefaultPointComparer()
		{
		}
		// Orders points by X, then by Y.
		int System.Collections.IComparer.Compare(object lhs, object rhs)
		{
			Priteza.Geom2D.Point2D first = (Priteza.Geom2D.Point2D)lhs;
			Priteza.Geom2D.Point2D second = (Priteza.Geom2D.Point2D)rhs;
			int result = first.X.CompareTo(second.X);
			return result != 0 ? result : first.Y.CompareTo(second.Y);
		}
	}
}
