/*
 * Handle positions: None is 0, the four sides are 1 to 4, and Center is 5.
 */
namespace Priteza.Framework.Sanitary.IDM
{
	public enum IDMHandlePositionTypes
	{
		None	= 0x00,
		Left	= 0x01,
		Top		= 0x02,
		Right	= 0x03,
		Bottom	= 0x04,
		Center	= 0x05,
	}
}
