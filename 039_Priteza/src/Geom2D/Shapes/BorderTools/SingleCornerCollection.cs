/*
 * List of SingleCorner values with neighbour lookups that wrap around only for closed sequences.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class SingleCornerCollection : List<SingleCorner>
    {
        public SingleCornerCollection Clone()
        {
            var col = new SingleCornerCollection();
            col.AddRange(this);
            return col;
        }

        /// <summary>
        /// Past the end, wraps to the first corner only when isClosed and there are more than two
        /// corners; otherwise it returns a corner of NaN points. With three corners, GetNext(2,
        /// true) gives this[0].
        /// </summary>
        public SingleCorner GetNext(int index, bool isClosed)
        {
            if (index < Count-1)
                return this[index + 1];
            if (isClosed && Count > 2)
                return this[0];
            return new SingleCorner(Point2D.NaN, Point2D.NaN, Point2D.NaN, Point2D.NaN, false, false);
        }

        /// <summary>
        /// Before the start, wraps to the last corner under the same rule; with two corners,
        /// GetPrev(0, true) returns the NaN corner.
        /// </summary>
        public SingleCorner GetPrev(int index, bool isClosed)
        {
            if (index > 0)
                return this[index - 1];
            if (isClosed && Count > 2)
                return this[Count - 1];
            return new SingleCorner(Point2D.NaN, Point2D.NaN, Point2D.NaN, Point2D.NaN, false, false);
        }
    }
}
