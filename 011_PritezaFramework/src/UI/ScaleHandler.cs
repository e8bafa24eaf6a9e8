/*
 * Parameterless void delegate signature named for scaling.
 */
namespace Priteza.Framework.UI
{
	public delegate void ScaleHandler();
}
