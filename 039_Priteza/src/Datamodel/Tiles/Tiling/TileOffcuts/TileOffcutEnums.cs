namespace Priteza.Datamodel.Tiles.Tiling.TileOffcuts
{
	/// <summary>
	/// Lists all supported shapes for a tile-offcut
	/// </summary>
	public enum TileOffcutShapeTypes
	{
		Rectangle = 0,
		Triangle = 1,
		Trapezoid = 2,
		TileSizePentagon = 3,
		Free = 4
	}

	/// <summary>
	/// Lists the supported TileOffcutLocations
	/// </summary>
	public enum TileOffcutLocationTypes
	{
		/// <summary>
		/// The eight edge and corner positions take values 0 to 7. Free (8) is outside that set.
		/// </summary>
		Top = 0,
		TopLeft = 1,
		TopRight = 2,
		Right = 3,
		BottomRight = 4,
		Bottom = 5,
		BottomLeft = 6,
		Left = 7,
		Free = 8,
		/// <summary>
		/// Used by the worktop tile reuse calculator: a candidate strip whose place in the tile is
		/// not worked out (Unknown, Other), or a strip still to be cut along the tile (ToBeCutHorizontal).
		/// </summary>
		Unknown = 9,
		Other = 10,
		ToBeCutHorizontal = 11
	}
}
