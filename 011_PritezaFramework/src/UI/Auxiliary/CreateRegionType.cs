/*
 * Region creation kinds, whose only member, FromClipboard, is 0; values convert through
 * EnumTypeConverter.
 */
using System.ComponentModel;

namespace Priteza.Framework.UI.Auxiliary
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum CreateRegionType
	{
		FromClipboard				= 0x00
	}
}
