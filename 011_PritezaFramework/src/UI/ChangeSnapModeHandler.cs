/*
 * Parameterless void delegate signature named for a change of snap mode.
 */
namespace Priteza.Framework.UI
{
	public delegate void ChangeSnapModeHandler();
}
