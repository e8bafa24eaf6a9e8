/*
 * Orders tile reuse data for sorting. Unique items come before non-unique ones, and two unique
 * items count as equal. The remaining pairs are compared by the longer side of their bounds, then
 * by the shorter side, and sides within 0.1 of each other count as equal. Example: 30x10 against
 * 30.05x20 has longer sides only 0.05 apart, so the shorter sides decide: 10 < 20 gives -1.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    public class TileReuseSizeComparer<T> : IComparer<T> where T : TileReuseData
    {
        public int Compare(T x, T y)
        {
            // Throws ArgumentNullException if either item is null.
            if (x == null || y == null)
            {
                throw new System.ArgumentNullException();
            }

            if (x.IsUnique && y.IsUnique)
            {
                return 0;
            }

            if (x.IsUnique && !y.IsUnique)
            {
                return -1;
            }

            if (y.IsUnique && !x.IsUnique)
            {
                return 1;
            }

            return CompareBySize(x, y);
        }

        protected int CompareBySize(T x, T y)
        {
            Rectangle2D xBounds = x.GetBounds();
            Rectangle2D yBounds = y.GetBounds();

            double xMaxDim = Math.Max(xBounds.Width, xBounds.Height);
            double yMaxDim = Math.Max(yBounds.Width, yBounds.Height);

            double xMinDim = Math.Min(xBounds.Height, xBounds.Width);
            double yMinDim = Math.Min(yBounds.Height, yBounds.Width);

            if (Math.Abs(xMaxDim - yMaxDim) > 0.1)
            {
                return xMaxDim.CompareTo(yMaxDim);
            }

            if (Math.Abs(xMinDim - yMinDim) > 0.1)
            {
                return xMinDim.CompareTo(yMinDim);
            }

            return 0;
        }
    }
}
