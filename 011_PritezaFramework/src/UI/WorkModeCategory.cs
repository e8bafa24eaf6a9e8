using System.ComponentModel;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Not flags. Category values are single bits, and Custom sits far above them at 0x10000.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum WorkModeCategory
	{
		none		= 0x00,
        Level = 0x08,
        Room    = 0x010,
		Tile		= 0x20,
        Ceiling = 0x80,                    
        ThreeDimensional    = 0x40,
		Custom				= 0x10000,
		RegionMaterialEditor = 0x20000,
		// The level editor's views: its plan, roof, sun and wall face views work on the level.
		LevelEditor = Level,
		RoofEditor = Level,
		BuildingProject = Level,
		MEASUREMENT = Level,
	}
}
