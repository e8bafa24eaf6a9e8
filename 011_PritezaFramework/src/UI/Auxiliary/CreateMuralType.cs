/*
 * Mural creation kinds numbered 0 to 9; Divider is 0 and is therefore the default.
 */
namespace Priteza.Framework.UI.Auxiliary
{
	public enum CreateMuralType
	{
		Divider		= 0x00,
		Block		= 0x01,
		Corner		= 0x02,
		Column		= 0x03,
		Free		= 0x04,
        RoofCorner  = 0x05,
		RoofCornerTriangular	= 0x06,
		PipeShaft   = 0x07,
        Countertop  = 0x08,
		FromClipboard = 0x09
	}
}
