/*
 * Material browser sort modes and viewer modes, with explicit numbers.
 */
namespace Priteza.MiroTo.MaterialBrowser
{
    public enum MaterialBrowserSortModes
    {
        NewlyAdded = 1,
        Name = 2,
    }

    public enum ViewerModes
    {
        _3D = 10,
        Mentalray = 20,
    }
    
}
