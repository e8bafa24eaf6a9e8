/*
 * Defines horizontal alignment, with Undefined as zero, and tiling types in which the short names
 * alias the first four values.
 */
namespace Priteza.Datamodel.Tiles.Tiling
{
	public enum HorizontalAlign
	{
		Undefined =0,
        Left,
        Center,
        Right
	}

	public enum TilingTypes
	{
		AccentTile,
		MainTile, 
		FloorTile, 
		Wallboard,
		Accent = AccentTile,
		Board = Wallboard,
		Floor = FloorTile,
		Main = MainTile,
		Sanitary = 8,
		Square_30cm = 9,
		Square_cm = 10,
		Wall = 11,
		Whole = 12,
	}
}
