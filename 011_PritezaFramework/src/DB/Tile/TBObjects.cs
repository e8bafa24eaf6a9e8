namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// Represents wich object is selected.
	/// </summary>
	public enum TBObjects
	{
		/// <summary>
		/// Nothing is selected.
		/// </summary>
		Nothing = 0,

		/// <summary>
		/// Brand group is selected.
		/// </summary>
		BrandGroup = 1,

		/// <summary>
		/// Brand is selected.
		/// </summary>
		Brand = 2,

		/// <summary>
		/// Series group is selected.
		/// </summary>
		SeriesGroup = 3,

		/// <summary>
		/// Series is selected.
		/// </summary>
		Series = 4,

		/// <summary>
		/// Tile is selected.
		/// </summary>
		Tile = 5,

		/// <summary>
		/// Tileset is selected.
		/// </summary>
		Tileset = 6,

		/// <summary>
		/// Board is selected.
		/// </summary>
		Board = 7,

		/// <summary>
		/// Trim board is selected.
		/// </summary>
		WTBoard = 8,

		/// <summary>
		/// Floor trim board is selected.
		/// </summary>
		FTBoard = 9,

		/// <summary>
		/// Pattern is selected;
		/// </summary>
		Pattern = 10,
	
		/// <summary>
		/// Pictures are selected.
		/// </summary>
		Picture = 11,
	}
}
