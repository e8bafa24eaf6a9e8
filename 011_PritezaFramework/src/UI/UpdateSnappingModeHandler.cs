/*
 * Parameterless void delegate signature named for updating the snapping mode.
 */
namespace Priteza.Framework.UI
{
	public delegate void UpdateSnappingModeHandler();
}
