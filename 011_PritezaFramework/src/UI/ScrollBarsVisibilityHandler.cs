/*
 * Delegate that receives horizontal and vertical scroll bar visibility as two bools.
 */
namespace Priteza.Framework.UI
{
	public delegate void ScrollBarsVisibilityHandler(bool hscrol, bool vscrol);
}
