/*
 * Holds an image with an optional display name and a free Tag. ToString returns the name, so list
 * controls show it as the item text; that text is empty when the item is built from the image
 * alone.
 */
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
    public class ImageDropDownItem
    {
        public ImageDropDownItem(Image image)
            : this(image, string.Empty)
        {
        }


        public ImageDropDownItem(Image image, string name)
        {
            Name = name;
            Image = image;
        }

        public string Name { get; }

        public virtual Image Image { get; }

        public object Tag { get; set; }


        public override string ToString()
        {
            return Name;
        }
    }
}
