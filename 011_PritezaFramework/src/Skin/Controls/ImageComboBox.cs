/*
 * A drop-down list that draws an image beside each item, taking it from ImageDropDownItem entries.
 * DropDownList style prevents free text entry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
    public class ImageComboBox : AdvancedComboBox
    {
        public ImageComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ItemTextShift = 2.0F;
            this.ItemImageShift = 2;
        }

        protected override Image GetItemImage(DrawItemEventArgs e)
        {
            // A negative index has no item behind it, so no image is drawn.
            if (e.Index < 0)
            {
                return null;
            }

            return (this.Items[e.Index] as ImageDropDownItem)?.Image;
        }
    }
}
