namespace Priteza.Datamodel.Tiles.Tiling
{
	public enum HorizontalAlign
	{
		Undefined =0,
        Left,
        Center,
        Right
	}

	/// <summary>
	/// AccentTile is 0, so an unset TilingTypes reads as AccentTile.
	/// </summary>
	public enum TilingTypes
	{
		AccentTile,
		MainTile, 
		FloorTile, 
		Wallboard,
		Accent = 4,
		Board = 5,
		Floor = 6,
		Main = 7,
		Sanitary = 8,
		Square_30cm = 9,
		Square_cm = 10,
		Wall = 11,
		Whole = 12,
	}
}
