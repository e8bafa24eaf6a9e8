/*
 * 3D view interaction modes: Navigation 0 (the default) or Decorationing 1.
 */
namespace Priteza.Framework.UI
{
    public enum View3DInteractionModes
    {
        Navigation=0,
        Decorationing=1
    }
}
