using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions.Borders
{
    /// <summary>
    /// A region a straight border cut, with its area and tiling start point from before the cut,
    /// so the cut can be undone.
    /// </summary>
    [Serializable]
    public class ChangedRegionByBorder
    {
        public ChangedRegionByBorder(Region region, Area previousArea, Point2D startingPoint)
        {
            Region = region;
            PreviousArea = previousArea;
            StartingPoint = startingPoint;
        }

        public Region Region { get; private set; }

        public Area PreviousArea { get; private set; }

        /// <summary>
        /// Tiling start point of a tiled region before the cut; NaN for other regions.
        /// </summary>
        public Point2D StartingPoint { get; private set; }
    }
}
