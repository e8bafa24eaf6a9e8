/*
 * List view item that supplies an extra image, where to draw it, and whether to paint it.
 */
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
    public interface IListViewItemWithImage
    {
        Point GetLocation();

        Image GetAdditionalImage();

        bool PaintAdditionalImage();
    }
}
