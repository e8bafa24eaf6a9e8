/*
 * Prepares a one-shot placement of the tile under the cursor. It sets the tile place mode to
 * Oneshot, selects that tile for the current work mode and starts the single-tile tool with it.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Clipboard;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class TilePlaceCommand : RegionCommandBase2
    {
        public override bool IsEnabled

        {
            get
            {
                if (RegionCommands.GetSelectedRegions().Count > 1)
                {
                    return false;
                }

                TileRegion tr = GetTileUnderCursor();
                if (tr == null)
                {
                    return false;
                }

                Priteza.Datamodel.Tiles.Tile tile = tr.Tile;
                if (tile == null)
                {
                    return false;
                }

                // Parquet tiles are accepted only in the AddParquetPolygons work mode; other tiles
                // pass in any mode.
                if (tile is Priteza.Datamodel.Tiles.Parquet && (Priteza.Framework.Get.UIManager.WorkMode != WorkModes.AddParquetPolygons))
                {
                    return false;
                }

                return true;
            }
        }

        public override bool IsAvailable => IsEnabled;

        protected override void OnInitialize()
        {
            Priteza.Framework.Get.UIManager.TilePlaceMode = TilePlaceModes.Oneshot;
            
            // The tile is looked up again at the cursor rather than kept from IsEnabled, so the
            // same tile must still be under the cursor.
            Priteza.Datamodel.Tiles.Tile tile = GetTileUnderCursor().Tile;
            
            TileSelector.SelectTileInCurrentMorkMode(tile);

            AutoEdgeCommand.StartSingleTileTool(tile);
        }
    }
}
