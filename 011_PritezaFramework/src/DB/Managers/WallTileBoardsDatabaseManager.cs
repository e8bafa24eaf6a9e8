/*
 * Offers the wall tile boards of the current wall tile set as database objects under one fixed
 * brand. The board list is fetched through the operation manager and cached together with the tile
 * set it was fetched for. It is fetched again only when the selector's current wall tile set
 * differs from the remembered one. Series and filter queries return empty results.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
    public class WallTileBoardsDatabaseManager : BaseDBManager
    {
        private string brandID = "wall_tile_boards";
        private string seriesID = "Default";

        /// <summary>
        /// The tile set for which wallTileBoards was last fetched.
        /// </summary>
        private TileSet lastWallTileSet;
        List<Tuple<string, WallTileBoard>> wallTileBoards = null;

        public WallTileBoardsDatabaseManager()
            : base()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.WallTileBoards, FrameworkStrings.WALL_TILE_BOARDS, false, false);
        }

        public override IDatabaseBrand GetBrand(string barndID)
        {
            return new WallTileBoardsDatabaseBrand(brandID, seriesID);
        }
        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>() { new WallTileBoardsDatabaseBrand(brandID, seriesID) };
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // On the first call both values start out null. If no wall tile set is selected, the
            // fetch is skipped and an empty list results.
            if (Get.TileSelector.CurrentWallTileSet != lastWallTileSet)
            {
                wallTileBoards = Get.OperationManager.Execute("List<Tuple<string, WallTileBoard>> TilingFunctionality::GetCurrrentWallTileBoards()") as List<Tuple<string, WallTileBoard>>;
            }

            // The set is remembered even when the fetch returned null, so a null result is not
            // retried until the selected set changes.
            lastWallTileSet = Get.TileSelector.CurrentWallTileSet;

            if (wallTileBoards == null)
                return new List<IDatabaseObject>();

            List<IDatabaseObject> result = new List<IDatabaseObject>();
            foreach (var item in wallTileBoards)
            {
                // Each tuple holds (name, board), while the wrapper's constructor takes the board
                // first.
                result.Add(new WallTileBoardDatabaseObject(item.Item2, item.Item1));
            }

            return result;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.WALL_TILE_BOARDS);
        }
    }
}
