using System.Drawing;
using System.Windows.Forms;

namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
    public static class ExpanderHelper
    {
        /// <summary>
        /// Builds a label, makes it the expander's header, and wires a click on it to toggle the
        /// expander.
        /// </summary>
        public static Label CreateLabelHeader(Expander expander, string text, Color backColor,
            Image collapsedImage = null, Image expandedImage = null, int height = 25, Font font = null)
        {
            //create label heder
            Label headerLabel = new Label();
            headerLabel.Text = text;
            headerLabel.AutoSize = false;
            headerLabel.Height = height;
            if (font != null)
                headerLabel.Font = font;
            headerLabel.TextAlign = ContentAlignment.MiddleLeft;
            //set expand collapse images on the header label
            if (collapsedImage != null && expandedImage != null)
            {
                // The collapsed image is shown first even though the expander starts expanded; the
                // StateChanged handler below swaps images on each toggle.
                headerLabel.Image = collapsedImage;
                headerLabel.ImageAlign = ContentAlignment.MiddleRight;
            }

            //set the same back color for header and its label
            headerLabel.BackColor = backColor;

            //register events handlers to update images and toggle expander's state
            if (collapsedImage != null && expandedImage != null)
                expander.StateChanged += (sender, e) => headerLabel.Image = expander.Expanded ? collapsedImage : expandedImage;
            headerLabel.Click += (sender, e) => expander.Toggle();
            //set created label as header for the expander
            expander.Header = headerLabel;
            //return the header label
            return headerLabel;
        }
    }
}
