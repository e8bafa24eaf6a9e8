/*
 * Whether the navigation panel floats or docks left or right.
 */
namespace Priteza.MiroTo
{
    public enum NavigationPanelDockType
    {
        NotDock = 0,
        DockToLeft = 1,
        DockToRight = 2,
    }
}
