/*
 * Snap targets as Flags bits, combined with OR. For example, ToGrid | ToTile gives 0x05, and none
 * (0) sets no bit.
 */
using System;
using System.ComponentModel;

namespace Priteza.Framework.UI.Tools
{
	[Flags]
	[TypeConverter(typeof(EnumTypeConverter))]
    public enum ToolSnapModes
	{
		none			= 0x00,
		ToGrid			= 0x01,
		ToGridCenter	= 0x02,
		ToTile			= 0x04,
		ToTileCenter	= 0x08,

		ToObjects		= 0x20,
		ToGoldenRatio	= 0x40,
        ToRoomLight = 0x80,
	}
}
