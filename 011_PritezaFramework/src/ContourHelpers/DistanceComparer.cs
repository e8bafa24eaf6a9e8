/*
 * Orders ConnectedObject items for List.Sort by the value PtSegDistSq gives between each item's
 * floor line and a fixed reference point, smallest first.
 */
using System.Collections.Generic;
using Priteza.Framework.Util;
using Priteza.Geom2D;

namespace ContourHelpers
{
    internal sealed class DistanceComparer : IComparer<ConnectedObject>
    {
        private readonly Point2D referencePoint;

        public DistanceComparer(Point2D point)
        {
            // A NaN point is refused up front instead of being accepted as a reference.
            if (point.IsNaN())
            {
                throw new System.ArgumentException("Point cannot contain NaN values.");
            }
            this.referencePoint = point;
        }

        public int Compare(ConnectedObject x, ConnectedObject y)
        {
            double distanceX = x.GetFloorLine().PtSegDistSq(this.referencePoint);
            double distanceY = y.GetFloorLine().PtSegDistSq(this.referencePoint);
            // Equal values return 0, so ties keep no defined order under List.Sort.
            if (distanceX > distanceY)
            {
                return 1;
            }
            if (distanceY > distanceX)
            {
                return -1;
            }
            return 0;
        }
    }
}
