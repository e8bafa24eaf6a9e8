/*
 * Orders reuse data for sorting: unique entries rank before all others and tie with each other,
 * while non-unique entries are ranked by ShapeBounds height, then width, both ascending. Null
 * arguments throw.
 */
using System;
using System.Collections.Generic;


namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    public class TileReuseHeightComparer<T> : IComparer<T> where T : TileReuseData
    {
        public int Compare(T x, T y)
        {
            if (x == null || y == null)
            {
                throw new ArgumentNullException();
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

            return CompareByHeight(x, y);
        }

        protected int CompareByHeight(T x, T y)
        {
            var xb = x.ShapeBounds;
            var yb = y.ShapeBounds;

            double xx = xb.Width;
            double yx = yb.Width;

            double xy = xb.Height;
            double yy = yb.Height;

            // Sizes within 0.1 count as equal. Heights 10 and 10.05 fall through to the width
            // test, while heights 10 and 12 return -1.
            if (System.Math.Abs(xy - yy) > 0.1)
            {
                return xy.CompareTo(yy);
            }

            if (System.Math.Abs(xx - yx) > 0.1)
            {
                return xx.CompareTo(yx);
            }

            return 0;
        }
    }
}
