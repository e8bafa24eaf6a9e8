/*
 * Draws a group box entirely in OnPaint instead of the standard frame. The outline is shifted down
 * by half the font height so the top edge runs through the caption. A patch in
 * ColorSchema.PanelBackgroundColor is then filled under the caption to hide that stretch of line,
 * and the text is drawn on top in ForeColor. The gradient colour properties and the flag property
 * only store their values.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for AdvancedGroupBox.
	/// </summary>
    public class AdvancedGroupBox : GroupBox
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose; nothing is added to it here.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private bool m_invertedGradient = false;
        private Color m_foreColorGradient = Color.FromArgb(233, 229, 224);
        private Color m_backColorGradient = Color.Black;

        public AdvancedGroupBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes components only on explicit disposal (disposing true); base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public Color ForeColorGradient
        {
            get { return m_foreColorGradient; }
            set { m_foreColorGradient = value; }
        }
        public Color BackColorGradient
        {
            get { return m_backColorGradient; }
            set { m_backColorGradient = value; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle clientRectangle = ClientRectangle;
            // Half the font height. For a 14 px font, yOffset is 7, so a 100 px high client area
            // becomes Y = 7 and Height = 93.
            int yOffset = Font.Height / 2;
            clientRectangle.Y += yOffset;
            clientRectangle.Height -= yOffset;
            Color foreColor = this.ForeColor;
            // Two pens, both gray, separate the left/top segments from the right/bottom ones.
            using (Pen penForeLeftTop = new Pen(Color.Gray))
            {
                using (Pen penForeRightBottom = new Pen(Color.Gray))
                {
                    using (SolidBrush brushBack = new SolidBrush(ColorSchema.PanelBackgroundColor))
                    {
                        using (SolidBrush backBrush = new SolidBrush(foreColor))
                        {
                            // The outline is four segments drawn clockwise from the top-left
                            // corner. The right and bottom edges sit 2 px inside the client edge:
                            // at width 200 the right edge is x = 198.
                            Point pointStart = new Point(clientRectangle.Left, clientRectangle.Top);
                            Point pointStop = new Point(clientRectangle.Right - 2, clientRectangle.Top);
                            e.Graphics.DrawLine(penForeLeftTop, pointStart, pointStop);
                            pointStart = pointStop;
                            pointStop = new Point(clientRectangle.Right - 2, clientRectangle.Bottom - 2);
                            e.Graphics.DrawLine(penForeRightBottom, pointStart, pointStop);
                            pointStart = pointStop;
                            pointStop = new Point(clientRectangle.Left, clientRectangle.Bottom - 2);
                            e.Graphics.DrawLine(penForeRightBottom, pointStart, pointStop);
                            pointStart = pointStop;
                            pointStop = new Point(clientRectangle.Left, clientRectangle.Top);
                            e.Graphics.DrawLine(penForeLeftTop, pointStart, pointStop);
                            StringFormat format = new StringFormat();
                            // The caption box moves back up by yOffset to the original top and
                            // starts 16 px from the left. It is sized to the measured text,
                            // truncated to whole pixels.
                            Rectangle rect = clientRectangle;
                            rect.Y -= yOffset;
                            rect.X += 16;
                            System.Drawing.SizeF size = e.Graphics.MeasureString(this.Text, this.Font);
                            rect.Width = (int)size.Width;
                            rect.Height = (int)size.Height;
                            // The fill must come before DrawString so that it erases the outline
                            // under the caption without covering the text.
                            e.Graphics.FillRectangle(brushBack, rect);
                            // The text starts 2 px inside the patch and gets 10 px of extra width,
                            // so the text box extends past the right end of the patch.
                            rect.X += 2;
                            rect.Width += 10;
                            e.Graphics.DrawString(this.Text, this.Font, backBrush, rect, format);
                        }
                    }
                }
            }
        }
        public bool InverdedGradient
        {
            get { return m_invertedGradient; }
            set { m_invertedGradient = value; }
        }
    }
}
