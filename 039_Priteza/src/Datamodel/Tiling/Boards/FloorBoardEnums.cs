/*
 * Defines the codes for floorboard and wallboard layouts: align points, section height rules,
 * section kinds, board patterns and the nine parts of a board view. Many members are aliases of
 * another value, so they compare equal.
 */
namespace Priteza.Datamodel.Tiling.Boards
{
	/// <summary>
	/// Each side takes one bit and Center takes 0x10, so corners are unions: TopLeft = 0x02 | 0x01
	/// = 0x03, and BottomRight = 0x08 | 0x04 = 0x0C.
	/// </summary>
	[System.Flags]
	public enum TilingAlignPoint
	{
		none = 0,
		Left = 0x01,
		Top = 0x02,
		Right = 0x04,
		Bottom = 0x08,
		Center = 0x10,
		TopLeft = Top | Left,
		BottomRight = Bottom | Right
	}

	public enum WBVerticalAlignPoint
	{
		Bottom = 0,
		Center,
		/// <summary>
		/// Bottom is 0, Center is 1 and Top is 0x03, so the value 2 has no name.
		/// </summary>
		Top = 0x03
	}

	/// <summary>
	/// FB means floorboard
	/// </summary>
	public enum FBSectionHeightType
	{
		Absolute,
		AbsoluteFitToTile,
		Tile,
		Floor,
		Fill
	}

	/// <summary>
	/// WB means wallboard
	/// </summary>
	public enum WBSectionHeightType
	{
		Absolute, AbsoluteFitToTile, Tile, Wall, Fill,
		AllLeft = Fill,
		FillHeight = Fill,
		Fixed = Tile,
		FromFloorToAbsoluteHeight = Absolute,
		FromFloorToHeight = Absolute,
		FromFloorToTileEdge = AbsoluteFitToTile,
		/// <summary>
		/// Maximum is 11, which comes after the five base values and the six aliases before it.
		/// </summary>
		Maximum = 11,
		ToCeiling = 12,
		WorkingHeight = 13,
	}


	#region SectionType
	/// <summary>
	/// FB means floorboard
	/// </summary>
	public enum FBSectionType
	{
		Uni = 0,
		Border,
		Texture,
		Sokel,
		Empty,
		Fries,
		OuterBorder,
		FloorTile = 7,
	}

	/// <summary>
	/// WB means wallboard
	/// </summary>
	public enum WBSectionType
	{
		Uni = 0,
		Border,
		Texture,
		Sokel,
		Empty,
		Body = Uni,
		Ceramic = Uni,
		CORNER = 7,
		Fill = Uni,
		NORMAL = Uni,
		PartitionalSection = 10,
		Plinth = Sokel,
		WallTileBoardSection = 12,
	}
	#endregion SectionType

	public enum FloorBoardTypes
	{
		None = 0, //UNI
		Streight = 1,//BOR
		StreightCheckboard = 2,//MOS
		Diagonal = 3,//BOR-D
		DiagonalCheckboard = 4,// MOS-D
		Ausgleichsfries = 5,//USF
		AusglBorderFries = 6,//USFR 
		AusglDiagonal = 7,//USF-D
		AusglBorderDiagonal = 8,//UFSRD
		Randfries = 9,//REF
		RandfriesDiagonal = 10,//REF-D
		Bandage = 11,//BAN
		BandageDiagonal = 12,//BAND-D
		Fishbone = 13,
		CornerWall = 14,
		LeftWall = 15,
		RightWall = 16,
		SquareWalls = 17,
		StraightWall = 18,
	}


	/// <summary>
	/// The parts run row by row, so value = row * 3 + column; e.g. Bottom = 2 * 3 + 1 = 7.
	/// </summary>
	public enum BoardViewPart
	{
		TopLeft = 0,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}
}
