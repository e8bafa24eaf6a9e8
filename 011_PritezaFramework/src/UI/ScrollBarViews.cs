namespace Priteza.Framework.UI
{
	/// <summary>
	/// Scroll bar orientations with the bit values 1 and 2; there is no zero member.
	/// </summary>
	public enum ScrollBarViews
	{
		Vertical	= 0x01,
		Horizontal	= 0x02
	}
}
