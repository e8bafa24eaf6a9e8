using System;
using System.ComponentModel;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Single-bit modes come first. The composites after them share bits with those modes, so a
    /// HasFlag test can match a composite.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum WorkModes
	{
		none				= 0x00000000,
		Walls				= 0x00000008,
		Mural				= 0x00000010,
		RoomObject          = 0x00000020,
		Aperture			= 0x00000040,
		Regions				= 0x00000080,
		Borders				= 0x00000100,
		ThreeDimensional        = 0x00000400,
		Roof				= 0x00000800,
		RoofDormer          = 0x00001000,
		Emotion				= 0x00002000,
		Choose				= 0x00004000,
		PlaceTiles          = 0x00008000,
		Decor				= 0x00010000,
		Mobile		        = 0x00020000,
        Light               = 0x00040000,
		Edges               = 0x00080000,
		OutputPlan          = 0x00100000,
		OutputPartList		= 0x00200000,
		OutputPicture       = 0x00400000,
		PrintPreview		= 0x00800000,
		Parquet = 0x01000000,
		Material = 0x02000000,


		// ------------------
		// skladani modu

		SaniFast				= 0x00000021,
		/// <summary>
		/// 0x8001 = PlaceTiles|0x1, so HasFlag(PlaceTiles) is true for PlaceMaterial. The same
		/// holds for TileComposition (0x8002).
		/// </summary>
		PlaceMaterial			= 0x00008001,
		/// <summary>
		/// 0x40001 = Light|0x1.
		/// </summary>
		SunSky					= 0x00040001,
		/// <summary>
		/// 0x23 = RoomObject|0x3. SaniFast (0x21) also contains RoomObject.
		/// </summary>
		Kitchen                 = 0x00000023,
		TileComposition         = 0x00008002,
		LightGroup              = 0x00040002
	}
}
