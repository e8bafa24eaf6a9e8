/*
 * Compares Point2D values on X only, so points with equal X tie at 0 whatever their Y;
 * ReduceToEndPoints sorts runs along X with it.
 */
using System.Collections;
using Priteza.Geom2D;

namespace SanitaryBrowser
{
	public class PointXComparer:System.Collections.IComparer
	{
		public PointXComparer()
		{
		}
		int System.Collections.IComparer.Compare(object lhs, object rhs)
		{ 
			Priteza.Geom2D.Point2D first = (Priteza.Geom2D.Point2D)lhs;
			Priteza.Geom2D.Point2D second = (Priteza.Geom2D.Point2D)rhs;
			if (first.X > second.X)
			{
				return 1;
			}
			else if (first.X < second.X)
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
