/*
 * Bit flags: All and Default are both 7, which is Read|Write|Execute.
 */
namespace Flags
{
	using System;

	[Flags]
	public enum Permissions
	{
		All = 0x07,
		Default = 0x07,
		Read = 0x01,
		Write = 0x02,
		Execute = 0x04,
		Delete = 0x08,
	}
}
