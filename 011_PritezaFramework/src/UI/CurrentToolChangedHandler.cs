/*
 * Parameterless void delegate signature named for a change of the current tool.
 */
namespace Priteza.Framework.UI
{
	public delegate void CurrentToolChangedHandler();
}
