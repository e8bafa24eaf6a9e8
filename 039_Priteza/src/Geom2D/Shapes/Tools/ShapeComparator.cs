using System;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Compares the position of outlines.
    /// </summary>
    public static class ShapeComparator
    {
        /// <summary>
        /// Outlines closer than this count as touching.
        /// </summary>
        private const double AdjustTolerance = 0.1;

        /// <summary>
        /// Whether the two areas overlap or touch: either outline has a vertex on (or within the
        /// tolerance of) the other one.
        /// </summary>
        public static bool IsAjusted(Area area1, Area area2)
        {
            if (area1.IsEmpty() || area2.IsEmpty())
            {
                return false;
            }
            Area common = area1.Clone();
            common.Intersect(area2);
            if (!common.IsEmpty())
            {
                return true;
            }
            return Math.Min(ShapeTools.GetDistanceBetweenShapes(area1, area2), ShapeTools.GetDistanceBetweenShapes(area2, area1)) <= AdjustTolerance;
        }
    }
}
