/*
 * A rectangular offcut whose location is given by the caller and whose approximate area is its
 * bounds' width times height.
 */
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
    public class RectangleTileOffcut : TileOffcut
    {
        public Rectangle2D AcceptorRegionBounds;
        public RectangleTileOffcut(Rectangle2D bounds, TileOffcutLocationTypes location) :
          base(bounds, TileOffcutShapeTypes.Rectangle)
        {
            Location = location;
            ApproximateArea = bounds.Width * bounds.Height;
        }

        public RectangleTileOffcut(Rectangle2D bounds, TileOffcutLocationTypes location, TileRegion acceptorTileRegion, Rectangle2D acceptorRegionBounds)
        : this(bounds, location)
        {
            // The acceptor region is recorded with its bounds as its shape, using the acceptor's
            // area. ApproximateArea is then reset to the offcut's own area, e.g. 2 by 3 gives 6.
            SetAcceptorRegion(acceptorTileRegion, acceptorRegionBounds, acceptorRegionBounds.Width * acceptorRegionBounds.Height);
            AcceptorRegionBounds = acceptorRegionBounds;
            ApproximateArea = bounds.Width * bounds.Height;
        }


        public override TileOffcut Copy()
        {
            // The copy keeps only the bounds and location, not the acceptor region.
            return new RectangleTileOffcut(Bounds, Location);
        }
    }
}
