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
            // Rejected up front so that no distance is ever measured from a NaN point.
            if (point.IsNaN())
            {
                throw new System.ArgumentException("Point cannot contain NaN values.");
            }
            this.referencePoint = point;
        }

        public int Compare(ConnectedObject x, ConnectedObject y)
        {
            // Squared distance to the floor line segment, which orders the same as the true
            // distance. Elements without a side face connector are measured against Line2D.Empty.
            double num = x.GetFloorLine().PtSegDistSq(this.referencePoint);
            double num2 = y.GetFloorLine().PtSegDistSq(this.referencePoint);
            if (num > num2)
            {
                return 1;
            }
            if (num2 > num)
            {
                return -1;
            }
            return 0;
        }
    }
}
