using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
	/// <summary>
	/// Compares tileoffcut objects and tells which one to be filled first.
	/// Sorting: offcuts with a smaller Y come first, then offcuts with a smaller X.
	/// </summary>
	public class TileOffcutFreeLocationComparer : IComparer<TileOffcut>
	{
		public int Compare(TileOffcut x, TileOffcut y)
		{
			// Null offcuts throw instead of sorting first, so lists passed to Sort must hold no
			// nulls.
			if (x == null || y == null)
			{
				throw new ArgumentNullException();
			}

			double xBoundsX = x.Bounds.X;
			double yBoundsX = y.Bounds.X;
			double xBoundsY = x.Bounds.Y;
			double yBoundsY = y.Bounds.Y;

			// Positions closer than 0.1 count as equal. This tolerance can make the ordering
			// non-transitive for points that lie in a chain of near values.
			if (System.Math.Abs(xBoundsY - yBoundsY) > 0.1)
			{
				return xBoundsY.CompareTo(yBoundsY);
			}
			if (System.Math.Abs(xBoundsX - yBoundsX) > 0.1)
			{
				return xBoundsX.CompareTo(yBoundsX);
			}

			return 0;
		}
	}
}
