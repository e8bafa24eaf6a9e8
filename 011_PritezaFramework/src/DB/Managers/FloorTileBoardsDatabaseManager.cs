/*
 * Lists the floor tile boards of the currently selected floor tile set as a database with one
 * fixed brand. The board list is fetched through an OperationManager command string only when the
 * current floor tile set differs from the last one seen. Otherwise the cached list is reused.
 * Series, series objects and filtered objects are always empty.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class FloorTileBoardsDatabaseManager : BaseDBManager
	{
		private string brand = "floor_tile_boards";
		private string brandName = "Default";

		private TileSet _currentTileSet;

		/// <summary>
		/// Each tuple pairs a string with a board; both come from the operation result.
		/// </summary>
		private List<Tuple<string, FloorTileBoard>> _boards;

		public FloorTileBoardsDatabaseManager()
			: base()
		{
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.FloorTileBoards, FrameworkStrings.FLOOR_TILE_BOARDS, false, false);
		}

		public override IDatabaseBrand GetBrand(string barndID)
		{
			return new FloorTileBoardsDatabaseBrand(this.brand, this.brandName);
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			return new List<IDatabaseBrand>
			{
				new FloorTileBoardsDatabaseBrand(this.brand, this.brandName)
			};
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			// On the first call _currentTileSet is null, so a fetch happens unless the current set
			// is also null.
			if (Get.TileSelector.CurrentFloorTileSet != this._currentTileSet)
				this._boards = Get.OperationManager.Execute("List<Tuple<string, FloorTileBoard>> TilingFunctionality::GetCurrrentFloorTileBoards()") as List<Tuple<string, FloorTileBoard>>;

			// Recorded after the fetch, so the next call with the same set reuses _boards.
			this._currentTileSet = Get.TileSelector.CurrentFloorTileSet;

			var boards = this._boards;
			// A null or non-matching operation result gives an empty list.
			if (boards == null)
				return new List<IDatabaseObject>();

			var result = new List<IDatabaseObject>();

			// New wrapper objects are built on every call, even from a cached list; the tuple's
			// string goes second to the constructor.
			foreach (var board in boards)
				result.Add(new FloorTileBoardDatabaseObject(board.Item2, board.Item1));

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
			this.DatabaseInfo.SetName(FrameworkStrings.FLOOR_TILE_BOARDS);
		}
	}
}
