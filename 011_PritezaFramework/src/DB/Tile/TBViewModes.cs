namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// Represents wich view is actual selected.
	/// </summary>
	public enum TBViewModes
	{
		/// <summary>
		/// Tile view
		/// </summary>
		Tiles = 1,

		/// <summary>
		/// TileSet view
		/// </summary>
		Tilesets = 2,

		/// <summary>
		/// Presets view
		/// </summary>
		Presets = 3,

		/// <summary>
		/// Boards viwe
		/// </summary>
		Boards = 4,

		/// <summary>
		/// Picture Manager view
		/// </summary>
		Pictures = 5,

		/// <summary>
		/// Pattern view.
		/// </summary>
		Patterns = 6,

		/// <summary>
		/// WTBoard Assistant form.
		/// </summary>
		WTBoardAssistant = 7,

		/// <summary>
		/// FTBoard Assistant form.
		/// </summary>
		FTBoardAssistant = 8,

		/// <summary>
		/// Module Assistant form.
		/// </summary>
		ModuleAssistant = 9,
		// Names the MiroTo browsers use for the members above.
		ShowTilesInBrowser = Tiles,
		RealType = Tiles,
		TileSets = Tilesets,
		Sets = Tilesets,
		TileBoards = Boards,
		CustomPatterns = Patterns,
	}
}
