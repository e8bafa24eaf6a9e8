/*
 * Opens the fill editor for the current region when it is tiled with a main tile that is not a
 * Parquet, and only in one of the listed adding work modes.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class TileEditCommand : RegionCommandBase2
    {
        public override bool IsEnabled
        {
            get
            {
                // The listed work modes fall through to the region checks; any other mode disables
                // the command at once.
                switch (Priteza.Framework.Get.UIManager.WorkMode)
                {
                    case WorkModes.AddRegionPolygons:
                    case WorkModes.AddMaterialRectangle:
                    case WorkModes.AddMaterialPolygon:
                    case WorkModes.AddMaterialCircle:
                    case WorkModes.AddParquetPolygons:
                        break;
                    default:
                        return false;
                }

                VisibleRegion vr = RegionCommands.CurrentRegion as VisibleRegion;

                if (vr == null)
                {
                    return false;
                }

                if (vr.Area.CalculateArea() < 1)
                {
                    return false;
                }

                if (vr.ParentRegion is Priteza.Datamodel.Regions.Borders.IBorder)
                {
                    return false;
                }

                // The null-conditional chain gives null for a non-tiled region or one without a
                // schema, which disables the command; a Parquet main tile also disables it.
                Priteza.Datamodel.Tiles.Tile t = (vr as TiledRegion)?.TilingSchema?.MainTile;
                if (t != null && !(t is Priteza.Datamodel.Tiles.Parquet))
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
