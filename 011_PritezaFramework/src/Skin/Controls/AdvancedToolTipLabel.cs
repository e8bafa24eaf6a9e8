/*
 * A label that can reserve a square at its right edge, as tall as the control, and paint a
 * question or info icon there. The room is made by adding a suffix of spaces and a dot to Text.
 * While the mouse is over that icon, an owner-drawn ToolTip is active. The tooltip shows the list
 * of (text, bold) lines passed to SetToolTipText: ToolTip_Popup sizes the tooltip and ToolTip_Draw
 * paints the lines stacked top to bottom. Icons are loaded again on each skin theme change, and
 * Dispose detaches that handler and frees the tooltip and the bold font.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedToolTipLabel : AdvancedLabel
    {
        private ToolTip toolTip;

        public bool IsQuestion { get; set; } = true;

        private List<KeyValuePair<string, bool>> toolTips;
        private Icon helpIcon;
        private Icon infoIcon;
        private bool drawInfoImage = true;
        /// <summary>
        /// This is both the wrap width used when measuring and drawing tooltip lines and the
        /// default tooltip width.
        /// </summary>
        private int TOOL_TIP_MAX_WIDTH = DpiCompensateHelper.CompensateDpi(230);
        private Font boldTooltipFont = new Font("Arial", 8.25f, FontStyle.Bold);

        public AdvancedToolTipLabel() : base()
        {
            this.MouseMove += AdvancedToolTipLabel_MouseMove;
            this.MouseLeave += AdvancedToolTipLabel_MouseLeave;

            SetIcons();

            SetIcons();

            // This subscription is paired with the unsubscription in Dispose.
            Get.SkinManager.SkinThemeChanged += Instance_SkinThemeChanged;
            this.TextChanged += AdvancedToolTipLabel_TextChanged;
        }

        private void AdvancedToolTipLabel_TextChanged(object sender, System.EventArgs e)
        {
            UpdateText();
        }

        /// <summary>
        /// Setting Text raises TextChanged, which calls UpdateText again. The EndsWith checks stop
        /// that second pass from changing anything. For example, "Name" becomes "Name      ." and,
        /// when the image is turned off, goes back to "Name".
        /// </summary>
        private void UpdateText()
        {
            if(DrawInfoImage)
            {
                if(!Text.EndsWith("      ."))
                {
                    Text = Text + "      .";
                }
            }
            else
            {
                if(Text.EndsWith("      ."))
                {
                    // Trailing dots are trimmed first and then the spaces before them, so the
                    // whole suffix is removed.
                    string text = Text.TrimEnd(new char[] {'.'});
                    Text = text.TrimEnd(new char[] {' '});
                }
            }
        }

        public bool DrawInfoImage
        {
            get { return drawInfoImage; }
            set
            {
                drawInfoImage = value; 
                UpdateText();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                Get.SkinManager.SkinThemeChanged -= Instance_SkinThemeChanged;
                if(toolTip != null)
                {
                    toolTip.Dispose();
                    toolTip = null;
                }
                boldTooltipFont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Instance_SkinThemeChanged(object sender, System.EventArgs e)
        {
            SetIcons();
        }

        private void SetIcons()
        {
            helpIcon = Get.SkinManager.GetIconById("Menu\\ToolTipQuestion.ico", 16);
            infoIcon = Get.SkinManager.GetIconById("Menu\\Info.ico", 16);
        }

        private void AdvancedToolTipLabel_MouseLeave(object sender, System.EventArgs e)
        {
            if(toolTip != null)
            {
                toolTip.Active = false;
            }
        }

        /// <summary>
        /// This hit-tests the mouse against the icon square. The tooltip is turned on only while
        /// the pointer is inside it.
        /// </summary>
        private void AdvancedToolTipLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if(!DrawInfoImage)
            {
                return;
            }

            // The DPI factor is rounded up, so a factor of 1.25 becomes 2 and the icon hit area
            // shrinks by one pixel.
            double dpifactor = System.Math.Ceiling(DpiCompensateHelper.GetDpiFactor());
            int iconSize = DpiCompensateHelper.CompensateDpi(14) - (int)(dpifactor - 1);
            int xPadding = DpiCompensateHelper.CompensateDpi(3) + 1;
            int yPadding = 1;

            // The hit area starts at Width - Height, the left edge of the square that OnPaint
            // fills for the icon.
            Rectangle infoImgRect = new Rectangle(this.ClientRectangle.Width - this.ClientRectangle.Height, yPadding, iconSize, iconSize);

            // Control.MousePosition is in screen coordinates, so it is converted to client
            // coordinates before the test.
            bool active = infoImgRect.Contains(PointToClient(Control.MousePosition));
            if(toolTip != null)
                toolTip.Active = active;
        }

        /// <summary>
        /// The list is stored by reference and read again on each popup and draw. The ToolTip is
        /// created only on the first call and reused after that.
        /// </summary>
        public void SetToolTipText(List<KeyValuePair<string, bool>> toolTip)
        {
            toolTips = toolTip;
            if(this.toolTip == null)
            {
                this.toolTip = new ToolTip();
                this.toolTip.ShowAlways = true;
                this.toolTip.AutoPopDelay = 1000000;
                this.toolTip.InitialDelay = 50;
                this.toolTip.OwnerDraw = true;
                this.toolTip.Draw += ToolTip_Draw;
                this.toolTip.Popup += ToolTip_Popup;
            }

            // If DrawInfoImage is false, the TextChanged this line raises makes UpdateText strip
            // the suffix again. So the suffix stays only when the image is drawn.
            if(!Text.EndsWith("      ."))
            {
                Text = Text + "      .";
            }
            // A one-space caption registers the control with the tooltip. The visible content
            // comes from ToolTip_Draw, not from this text.
            this.toolTip.SetToolTip(this, " ");
        }

        /// <summary>
        /// With more than one line, the width is TOOL_TIP_MAX_WIDTH. With a single line, the width
        /// is that line measured in the label's Font. The extra 10 covers the 5-pixel margin on
        /// each side that ToolTip_Draw uses.
        /// </summary>
        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            if(toolTips != null)
            {
                int height = 0;
                using(var g = e.AssociatedControl.CreateGraphics())
                {
                    height = GetToolTipHeight(g);
                }
                int width = TOOL_TIP_MAX_WIDTH;
                if(toolTips.Count == 1)
                {
                    width = TextRenderer.MeasureText(toolTips[0].Key, Font).Width;
                }
                e.ToolTipSize = new Size(width + 10, height);
            }
        }

        private int GetToolTipHeight(Graphics g)
        {
            // Starting at 10 gives the 5-pixel top and bottom margins, matching yPos = 5 in
            // ToolTip_Draw.
            int height = 10;
            foreach(var tip in toolTips)
            {
                height += GetToolTipHeight(g, tip.Key, tip.Value);
            }

            return height;
        }

        private int GetToolTipHeight(Graphics g, string tip, bool bold = false)
        {
            Font font;
            if(bold)
            {
                font = boldTooltipFont;
            }
            else
            {
                font = Get.SkinManager.DefaultFont;
            }
            // Passing a width makes MeasureString wrap the text, so a long line counts as several
            // rows. The cast to int drops the fraction.
            return (int)g.MeasureString(tip, font, TOOL_TIP_MAX_WIDTH).Height;
        }

        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            int height = GetToolTipHeight(e.Graphics);

            using(var backBrush = new SolidBrush(ColorSchema.PanelBackgroundColor))
            {
                // The background is always filled TOOL_TIP_MAX_WIDTH + 10 wide, whatever width
                // ToolTip_Popup chose. Anything outside the tooltip window is clipped.
                e.Graphics.FillRectangle(backBrush, 0, 0, TOOL_TIP_MAX_WIDTH + 10, height);
            }

            e.DrawBorder();

            if(toolTips != null)
            {
                int yPos = 5;
                foreach(var tip in toolTips)
                {
                    // Each line is measured with the same font it is drawn in, so the next line
                    // starts right below the wrapped block of this one.
                    int tooltipHeight = GetToolTipHeight(e.Graphics, tip.Key, tip.Value);
                    Font font;
                    if(tip.Value)
                    {
                        font = boldTooltipFont;
                    }
                    else
                    {
                        font = Get.SkinManager.DefaultFont;
                    }

                    using(var foreBrush = new SolidBrush(ColorSchema.FontColor))
                    {
                        e.Graphics.DrawString(tip.Key, font, foreBrush, 
                                           new RectangleF(5, yPos, 
                                                          TOOL_TIP_MAX_WIDTH,
                                                          tooltipHeight + yPos));
                    }
                    yPos += tooltipHeight;
                }
            }
        }

        /// <summary>
        /// When the label is disabled, the base paint is skipped and the text is drawn by hand in
        /// the inactive colour, converting TextAlign into a StringFormat.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(Enabled)
            {
                base.OnPaint(e);
            }
            else
            {
                OnPaintBackground(e);
                using(var brush = new SolidBrush(ColorSchema.InActiveTextColor))
                {
                    StringFormat format = new StringFormat();
                    // ContentAlignment values are powers of two from TopLeft = 1 to BottomRight =
                    // 1024. Their log2 is 0–2, 4–6 or 8–10, so dividing by 4 gives the row and the
                    // remainder gives the column. For example, MiddleRight = 64 gives 6, which is
                    // LineAlignment Center (1) and Alignment Far (2).
                    int align = (int)(System.Math.Log((int)this.TextAlign, 2));
                    format.LineAlignment = (StringAlignment)(align / 4);
                    format.Alignment = (StringAlignment)(align % 4);
                    e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
                }
            }

            // The square at the right is painted over with the panel background, which covers the
            // suffix text, before the icon is drawn.
            if(DrawInfoImage)
            {
                using(var backBrush = new SolidBrush(ColorSchema.PanelBackgroundColor))
                {
                    e.Graphics.FillRectangle(backBrush, ClientRectangle.Width - ClientRectangle.Height, 0, ClientRectangle.Height, ClientRectangle.Height);
                }
                if(IsQuestion)
                {
                    e.Graphics.DrawIcon(helpIcon, ClientRectangle.Width - ClientRectangle.Height - 2, -1);
                }
                else
                {
                    e.Graphics.DrawIcon(infoIcon, ClientRectangle.Width - ClientRectangle.Height - 2, 0);
                }
            }
        }
    }
}
