/*
 * Represents one top-level entry of the advanced menu bar: a MenuItem that owns the
 * ContextMainMenu opened for it and paints and measures its own caption. Draw picks a filled
 * selected look or a plain look, and both put the text at the same DPI-scaled offset.
 * GetMeasureItem returns the size of the entry from the measured caption.
 */
namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    using System.Drawing;
    using System.Windows.Forms;
    using Priteza.Framework;
    using Priteza.Framework.Skin;
    using Priteza.Framework.UI;
    using Priteza.Framework.Util;

    internal class MenuItemControl : MenuItem
    {
        private ContextMainMenu contextMainMenu;
        /// <summary>
        /// Both offsets pass through DpiCompensateHelper once, at construction, so they stay fixed
        /// for the life of the item.
        /// </summary>
        private int textTopOffset = DpiCompensateHelper.CompensateDpi(11);
        /// <summary>
        /// Half of this goes to the left of the text when drawing, and the whole value is added to
        /// the measured width.
        /// </summary>
        private int horizontalPadding = DpiCompensateHelper.CompensateDpi(15);

        public MenuItemControl(string nameMenu, ContextMenu cMenu, AdvancedMainMenu amenu)
        {
            // The dropdown is built from cMenu and shares amenu, so it takes its settings from the
            // same main menu.
            this.contextMainMenu = new ContextMainMenu(cMenu, amenu);
            this.Text = nameMenu;
        }

        public void Draw(DrawItemEventArgs e, bool contextMenuIsVisible, MenuSetting msetting)
        {
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                this.DrawSelected(e, contextMenuIsVisible, msetting);
            }
            else
            {
                this.DrawNormal(e, msetting);
            }
        }

        private void DrawSelected(DrawItemEventArgs e, bool contextMenuIsVisible, MenuSetting msetting)
        {
            // The selection color is used while the dropdown is open and the hover color
            // otherwise; the brush is disposed right after the fill.
            Brush brush = new SolidBrush(contextMenuIsVisible ? msetting.SelectionMainItemColor : ColorSchema.ButtonHoverColor);
            e.Graphics.FillRectangle(brush, e.Bounds);
            brush.Dispose();

            Point point = new Point(e.Bounds.Left + (this.horizontalPadding / 2), e.Bounds.Top + this.textTopOffset);
            this.DrawText(e, this.Text, point, msetting);
        }

        private void DrawNormal(DrawItemEventArgs e, MenuSetting msetting)
        {
            Point point = new Point(e.Bounds.Left + (this.horizontalPadding / 2), e.Bounds.Top + this.textTopOffset);
            this.DrawText(e, this.Text, point, msetting);
        }

        private void DrawText(DrawItemEventArgs e, string text, Point location, MenuSetting msetting)
        {
            Brush brush = new SolidBrush(ColorSchema.FontColor);
            e.Graphics.DrawString(text, e.Font, brush, (PointF)location);
            brush.Dispose();
        }

        public SizeF GetMeasureItem(Graphics g, MenuSetting msetting)
        {
            SizeF ef;
            SizeF ef2;

            ef = new SizeF();
            ef2 = new SizeF();

            ef2 = g.MeasureString(this.Text, msetting.Font);

            // A caption measuring 40.7 by 15.2 gives a height of (int)24.32 = 24 and a width of 40
            // plus the padding.
            ef.Height = (float)((int)(ef2.Height * 1.6));
            ef.Width = (float)(((int)ef2.Width) + this.horizontalPadding);
            return ef;
        }

        public ContextMainMenu ContextMainMenu
        {
            get
            {
                return this.contextMainMenu;
            }
        }
    }
}
