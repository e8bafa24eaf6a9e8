/*
 * Event delegate signature that takes a sender and ViewPanelEventArgs.
 */
namespace Priteza.Framework.UI
{
	public delegate void ViewPanelEvent(object sender, ViewPanelEventArgs e);
}
