/*
 * TrackBarItemState values do not follow declaration order (Normal 1, Hot 2, Active 3, Disabled
 * 5), and none is 0, so its default value matches no member. TrackBarOwnerDrawParts is a Flags set
 * with Ticks 1, Thumb 2 and Channel 4. Both enums use EnumTypeConverter.
 */
using System;
using System.ComponentModel;

namespace Priteza.Framework.Skin.Controls
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum TrackBarItemState
    {
        Active = 3,
        Disabled = 5,
        Hot = 2,
        Normal = 1
    }

    [TypeConverter(typeof(EnumTypeConverter))]
    [Flags]
    public enum TrackBarOwnerDrawParts
    {
        Channel = 0x4,
        None = 0x0,
        Thumb = 0x2,
        Ticks = 0x1
    }
}
