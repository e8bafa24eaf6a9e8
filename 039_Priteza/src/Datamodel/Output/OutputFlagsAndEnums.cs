using System;
using System.Windows.Forms;

namespace Priteza.Datamodel.Output
{
	#region ItemAligningTypes
	[Flags]
	public enum ItemAligningTypes
	{
		//Creating
		None			= 16,
		/// <summary>
		/// Center is 0, so it is the value of an unset field, and HasFlag(Center) is true for every
		/// value. None is a separate bit, 16.
		/// </summary>
		Center			= 0,
		Left			= 0x01,
		Right			= 0x02,
		Top				= 0x04,
		Bottom			= 0x08,
		/// <summary>
		/// Corners are bit combinations: TopLeft 0x05 = Top 0x04 | Left 0x01, and BottomRight 0x0A
		/// = Bottom 0x08 | Right 0x02.
		/// </summary>
		TopLeft			= 0x05,
		TopRight		= 0x06,
		BottomLeft		= 0x09,
		BottomRight		= 0x0A,
	}
	#endregion ItemAligningTypes

	#region DrawingLayers
	/// <summary>
	/// Not a flags enum. Values are sequential ids grouped in ranges (0x0a.., 0x1e.., 0x3c..), and
	/// DrawingLayerTypes holds the bit-mask form.
	/// </summary>
	public enum DrawingLayersTypes
	{
		None				 = 0x00000000,

		ParallelProjection   = 0x00000001,
		WallsOutline		 = 0x00000002,

		/// <summary>
		/// This shows why these ids must not be OR-combined: ParallelProjection (1) | WallsOutline
		/// (2) gives 3, which is DoorWindowFilling.
		/// </summary>
		DoorWindowFilling    = 0x00000003,
		DoorWindowTexture    = 0x00000004,

		SanitaryOutline			 = 0x0000000a,
		SanitaryTexture			 = 0x0000000b,
		SanitaryAccessibilityArea = 0x0000000c,
		SanitaryIndices			 = 0x0000000d,
		SanitaryBounds			 = 0x0000000e,

		RoomDecorations		= 0x0000000f,
		RoomAccessories		= 0x00000010,

		Regions				 = 0x0000001e,
		RegionTexture		 = 0x0000001f,
		TileGrid			 = 0x00000020,
		TileCuts			 = 0x00000021,
		TileTexture			 = 0x00000022,
		TileStartpoints		 = 0x00000023,
		TileIndices			 = 0x00000024,
		AdjoiningSurfaces	 = 0x00000025,
		TileCutsOutline		 = 0x00000026,
		RegionArea			 = 0x00000027,
		TileOffcutReusage	 = 0x00000028,

		TechnicalRegions		=0x00000029,

		Dimensions				  = 0x0000003c,
		Labels					  = 0x0000003d,
		ElevationMarks			  = 0x0000003e,
		WallMuralIndices		  = 0x0000003f,
		OutputLabelsAndFrames	  = 0x00000040,
		OutputSanitaryReference	  = 0x00000041,
		OutputTileReference		  = 0x00000042,
		OutputKitchenReference	  = 0x00000043,
		OutputLegend			  = 0x00000044
	}

	/// <summary>
	/// Bit-mask form: each layer has its own bit, so a set of layers fits in one int.
	/// TechnicalRegions at 0x40000000 is the highest bit below the sign bit. The bit order differs
	/// from the ids in DrawingLayersTypes (WallsOutline is 2 there and 0x01000000 here), so
	/// converting between the two must go by name, not by arithmetic.
	/// </summary>
	[Flags]
	internal enum DrawingLayerTypes
	{
		None					 = 0x00,

		ParallelProjection	     = 0x00000001,
		SanitaryOutline		   = 0x00000002,
		SanitaryTexture		   = 0x00000004,
		SanitaryAccessibilityArea = 0x00000008,
		SanitaryIndices		   = 0x00000010,
		Regions				 = 0x00000020,
		RegionTexture		 = 0x00000040,
		TileGrid			 = 0x00000080,
		TileCuts			 = 0x00000100,
		TileTexture			 = 0x00000200,
		TileStartpoints		 = 0x00000400,
		TileIndices			 = 0x00000800,
		DoorWindowFilling	 = 0x00001000,
		DoorWindowTexture	 = 0x00002000,
		Dimensions			 = 0x00004000,
		Labels				 = 0x00008000,
		WallMuralIndices		  = 0x00010000,
		AdjoiningSurfaces		  = 0x00020000,
		OutputLabelsAndFrames	  = 0x00040000,
		OutputSanitaryReference	  = 0x00080000, //not needed at the moment (missing own stencil)
		OutputTileReference		  = 0x00100000,
		ElevationMarks			  = 0x00200000,
		SanitaryBounds			  = 0x00400000, //not needed at the moment (missing own stencil)
		TileCutsOutline			  = 0x00800000,
		WallsOutline			  = 0x01000000,
		RegionArea				  = 0x02000000,
		RoomDecorations			  = 0x04000000,
		RoomAccessories			  = 0x08000000,
		TileOffcutReusage		  = 0x10000000,
		OutputKitchenReference	  = 0x20000000,
		TechnicalRegions		  = 0x40000000
	}

	#endregion DrawingLayers

	#region GeneralDimensionTypes
	/// <summary>
	/// Flags, so several dimension groups can be chosen at once. For example, Walls | Apertures =
	/// 0x09.
	/// </summary>
	[Flags]
	public enum GeneralDimensionTypes
	{
		None					= 0x00000000,

		Walls					= 0x00000001,
		RawWalls				= 0x00000002,
		Roofs					= 0x00000004,
		Apertures				= 0x00000008,
		Murals					= 0x00000010,
		RoomElementGroups		= 0x00000020, 
		RoomObjects				= 0x00000040,
		Regions					= 0x00000080
	}
	#endregion GeneralDimensionTypes
}
