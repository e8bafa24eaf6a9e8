/*
 * Compares Point2D values on Y only, so points with equal Y tie at 0 whatever their X;
 * ReduceToEndPoints sorts runs along Y with it.
 */
using System.Collections;
using Priteza.Geom2D;

namespace SanitaryBrowser
{
	public class PointYComparer:System.Collections.IComparer
	{
		public PointYComparer()
		{
		}
		int System.Collections.IComparer.Compare(object lhs, object rhs)
		{ 
			Priteza.Geom2D.Point2D first = (Priteza.Geom2D.Point2D)lhs;
			Priteza.Geom2D.Point2D second = (Priteza.Geom2D.Point2D)rhs;
			if (first.Y > second.Y)
			{
				return 1;
			}
			else if (first.Y < second.Y)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		} 
	}
}
