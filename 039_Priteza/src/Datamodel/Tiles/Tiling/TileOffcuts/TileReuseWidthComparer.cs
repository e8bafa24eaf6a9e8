/*
 * Orders tile reuse data like the size comparer, with unique items first. Non-unique items are
 * compared by bounds width, then height, each with a 0.1 tolerance. This makes it
 * orientation-sensitive. For example, 20x50 against 50x20 gives -1, while the size comparer would
 * call them equal.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    public class TileReuseWidthComparer<T> : IComparer<T> where T : TileReuseData
    {
        public int Compare(T x, T y)
        {
            if (x == null || y == null)
            {
                // Throws ArgumentNullException if either item is null.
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

            return CompareByWidth(x, y);
        }

        protected int CompareByWidth(T x, T y)
        {
            Rectangle2D xBounds = x.GetBounds();
            Rectangle2D yBounds = y.GetBounds();

            double xWidth = xBounds.Width;
            double yWidth = yBounds.Width;
            double xHeight = xBounds.Height;
            double yHeight = yBounds.Height;

            if (Math.Abs(xWidth - yWidth) > 0.1)
            {
                return xWidth.CompareTo(yWidth);
            }

            if (Math.Abs(xHeight - yHeight) > 0.1)
            {
                return xHeight.CompareTo(yHeight);
            }

            return 0;
        }
    }
}
