/*
 * Opens the fill editor for the current region when the main tile of its tiling schema is a
 * Parquet; IsAvailable mirrors IsEnabled.
 */
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public class ParquetTileCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                // The checks run in order, and the first failure disables the command: a visible
                // region with an area of at least 1, a parent that is not a FreeBorderRegion, a
                // TiledRegion with a tiling schema, then a Parquet main tile. For example, a tiled
                // region with an area of 0.5 is rejected before its tiles are looked at.
                VisibleRegion vr = RegionCommands.CurrentRegion as VisibleRegion;

                if (vr == null)
                {
                    return false;
                }

                if (vr.Area.CalculateArea() < 1)
                {
                    return false;
                }

                if (vr.ParentRegion is FreeBorderRegion)
                {
                    return false;
                }

                TiledRegion tr = vr as TiledRegion;
                if (tr == null)
                {
                    return false;
                }

                if (tr.TilingSchema == null)
                {
                    return false;
                }

                Priteza.Datamodel.Tiles.Tile t = tr.TilingSchema.MainTile;

                if (t != null && t is Priteza.Datamodel.Tiles.Parquet)
                {
                    return true;
                }

                return false;
            }
        }

        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            AutoEdgeCommand.EditCurrentRegionFill();
        }
    }
}
