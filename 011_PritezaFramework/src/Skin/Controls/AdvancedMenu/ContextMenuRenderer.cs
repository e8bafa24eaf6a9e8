/*
 * Paints context menus in the skin's colours. It takes its palette from ContextMenuColorTable and
 * replaces how separators, item text and submenu arrows are drawn. SetContextMenuStyle installs a
 * new renderer on a ContextMenuStrip and sets the item margins.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    public class ContextMenuRenderer : ToolStripProfessionalRenderer
    {
        public ContextMenuRenderer()
            : base(new ContextMenuColorTable())
        {
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            // Bounds are local to the separator item, so the line runs along its top edge from x 2
            // to width minus 4. The base separator drawing is not called.
            var bounds = new Rectangle(Point.Empty, e.Item.Size);
            using (var forty = new Pen(ColorSchema.InActiveTextColor))
            {
                e.Graphics.DrawLine(forty, 2, 0, bounds.Width - 4, 0);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Font and colour are set on the event args before the base call, which then draws the
            // text with them.
            e.TextFont = Get.SkinManager.GetDefaultFont(9f, FontStyle.Regular);
            e.TextColor = ColorSchema.FontColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            ToolStripMenuItem item = e.Item as ToolStripMenuItem;
            if (item != null)
            {
                // Enabled menu items get the font colour and disabled ones the inactive colour;
                // arrows of other item types keep their default colour.
                e.ArrowColor = (item.Enabled) ? e.ArrowColor = ColorSchema.FontColor : ColorSchema.InActiveTextColor;
            }
            base.OnRenderArrow(e);
        }

        /// <SUMMARY>
        /// Sets the style of the context menu. All items in the context menu get the specific
        /// bar-style, boundaries and appearance.
        /// </SUMMARY>
        /// <PARAM name="stripMenu">The MenuStrip control</PARAM>
        public static void SetContextMenuStyle(ContextMenuStrip stripMenu)
        {
            // A null strip is ignored. Only the items present now get margins of 2 DPI-scaled
            // pixels on the left, top and bottom and none on the right; items added later keep
            // their own margins.
            if (stripMenu == null)
                return;

            stripMenu.Renderer = new ContextMenuRenderer();
            foreach (var item in stripMenu.Items)
                ((ToolStripItem)item).Margin = new Padding(DpiCompensateHelper.CompensateDpi(2), DpiCompensateHelper.CompensateDpi(2), 0, DpiCompensateHelper.CompensateDpi(2));
        }
    }
}
