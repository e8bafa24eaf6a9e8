/*
 * Supplies the colours that the professional tool strip renderer uses for context menus, mapping
 * its properties to ColorSchema values. Each getter reads ColorSchema whenever it is called, so a
 * later repaint picks up the current schema values. The three image margin stops share one colour,
 * which leaves the margin flat. A selected item's fill is ColorSchema.Blend of the active colour
 * and the background colour with a factor of 0.5.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    public class ContextMenuColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// With a transparent border, a hovered item shows only its selection fill.
        /// </summary>
        public override Color MenuItemBorder => Color.Transparent;

        public override Color MenuItemSelected => ColorSchema.Blend(ColorSchema.ActiveControlColor, ColorSchema.ContextMenuBackground, 0.5);

        public override Color ImageMarginGradientBegin => ColorSchema.ContextMenuBackground;

        public override Color ImageMarginGradientMiddle => ColorSchema.ContextMenuBackground;

        public override Color ImageMarginGradientEnd => ColorSchema.ContextMenuBackground;

        public override Color CheckBackground => ColorSchema.ActiveControlColor;

        public override Color ButtonCheckedHighlightBorder => ColorSchema.ActiveControlColor;

        public override Color ButtonSelectedBorder => ColorSchema.ActiveControlColor;

        public override Color ButtonCheckedHighlight => ColorSchema.ActiveControlColor;

        public override Color CheckSelectedBackground => ColorSchema.ActiveControlColor;

        public override Color CheckPressedBackground => ColorSchema.ActiveControlColor;

        public override Color ToolStripGradientBegin => ColorSchema.ContextMenuBackground;

        public override Color ToolStripGradientEnd => ColorSchema.ContextMenuBackground;

        public override Color ToolStripDropDownBackground => ColorSchema.ContextMenuBackground;
    }
}
