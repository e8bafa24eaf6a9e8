using System.Windows;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Values skip 1 and 10: UNI starts at 2 and MOS is 11. These are fixed codes, not positions.
	/// </summary>
	public enum TileTypes
	{
		Undefined = 0,
        UNI = 2,
        SOK = 3,
        DEK = 4,
        BOR = 5,
        ECK = 6,
        EIN = 7,
        BIL = 8,
        EDG = 9,
        MOS = 11,
        DecorativeTile = DEK,
        Glass = 13,
	}

	/// <summary>
	/// Tile type codes of the tile server that TileTypes does not name (TileType.TyleTypeID);
	/// sensor tiles are laid in the no-wall mode. The code follows Glass.
	/// </summary>
	public enum TileTypeServer
	{
		TTYPE_SENSOR = 14,
	}

	/// <summary>
	/// Defines possible destination values for a tiles filter.
	/// </summary>
	public enum Destinations
	{
		/// <summary/>
		Undefined = 0,		
		/// <summary/>
		Wall = 2,					
		/// <summary/>
		Floor = 3,
		/// <summary/>
		WallFloor = 4,
		/// <summary/>
		Stairs = 5,
		/// <summary/>
		Edge = 6,
		/// <summary/>
		Ceiling = 7,
		/// <summary>Suits every destination.</summary>
		All = 8,
		// Rubber flooring, which the configurator's tile tree leaves out; its number follows All.
		RUBBER = 9
	}

	/// <summary>
	/// Defines possible tile-usageareas
	/// </summary>
	public enum UsageAreas
	{
		Undefined = 0,
		Bathroom,
		Livingroom,
		Kitchen,
		Pool,
		PublicArea,
		Exterior
	}
	/// <summary>
	/// Choose which lines to order
	/// </summary>
	public enum OrderDirections
	{
		/// <summary>
		/// Starts at 1, so 0 is not a valid direction.
		/// </summary>
		Top = 1,
		Up = 2,
		Down = 3,
		Bottom = 4
	}

	/// <summary>
	/// Defines the units a price can refer to.
	/// </summary>
	public enum PriceUnits
	{
		/// <summary>
		/// Metric and imperial units are separate members: SqMeter 2 and SqFoot 6, LinMeter 3 and
		/// LinFoot 7.
		/// </summary>
		Undefined = 0,
		Piece = 1,
		SqMeter = 2,
		LinMeter = 3,
		Set = 4,
		Board = 5,
		SqFoot = 6,
		LinFoot = 7,
		Box = 8,
		Kilogram = 9
	}

	/// <summary>
	/// Available quality filters
	/// </summary>
	public enum TileFilterQualityTypes
	{
		/// <summary>No tile-quality filter</summary>
		None = 0,
		/// <summary>Returns only high-quality tiles</summary>
		Hight = 10,
		/// <summary>Returns only multiple-tiles</summary>
		MultiTiles = 20,
		/// <summary>Returns high-quality multiple-tiles</summary>
		Hight_And_MultiTiles = 30
	}
}
