/*
 * Parameterless delegate signature with no return value, named for a palette being opened.
 */
namespace Priteza.Framework.Skin.Controls
{
    public delegate void PaletteOpened();
}
