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
		Wallboard
	}
}
