/*
 * Selection modes: Crossing 0 (the default), Window 1, Additive 2.
 */
namespace Priteza.Framework.UI.Tools
{
    public enum SelectionMode
    {
        Crossing,
        Window,
        Additive
    }
}
