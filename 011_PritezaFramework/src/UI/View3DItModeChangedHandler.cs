/*
 * Parameterless void delegate signature named for a change of the 3D view's mode.
 */
namespace Priteza.Framework.UI
{
    public delegate void View3DItModeChangedHandler();
}
