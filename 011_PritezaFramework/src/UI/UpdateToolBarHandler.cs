/*
 * Parameterless void delegate signature named for updating the toolbar.
 */
namespace Priteza.Framework.UI
{
	public delegate void UpdateToolBarHandler();
}
