/*
 * Provides a ViewPanel that paints either a vertical gradient or the base panel paint, then layers
 * optional decorations on top. The order is deepness border and dialog indicator, the 3D border,
 * the bottom separator, then the top separator. Most setters call Invalidate so a change repaints
 * at once. DarkShadeColor and IgnoreSkin only store the value, so a new shade shows on the next
 * repaint.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for AdvancedPanel.
	/// </summary>
    public class AdvancedPanel : ViewPanel
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private bool m_advanced3DBorder = false;
        private bool m_bottomBorder = false;
        private bool m_topBorder = false;
        /// <summary>
        /// Shade colour passed to Draw3DBorder for the border and deepness drawing.
        /// </summary>
        private Color m_darkShadeColor = Color.FromArgb(168, 155, 140);
        private bool m_needPaintDeepness = false;
        private Color m_foreColorGradient = Color.FromArgb(233, 229, 224);
        private Color m_backColorGradient = Color.White;
        private bool m_useGradient = false;
        private bool m_ignoreSkin = false;
        
        public AdvancedPanel()
        {
            InitializeComponent();

            // Runs after the ViewPanel constructor, so it replaces any Dock value that constructor
            // set; the panel starts undocked.
            Dock = System.Windows.Forms.DockStyle.None;
        }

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

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // With UseGradient set, the gradient fill takes the place of base.OnPaint. At angle 90
            // the colours run from ForeColorGradient at the top to BackColorGradient at the bottom
            // across ClientRectangle.
            if (UseGradient)
            {
                using (System.Drawing.Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, ForeColorGradient, BackColorGradient, 90, true))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            else
            {
                base.OnPaint(e);
            }
            // White and DarkShadeColor are passed to Draw3DBorder as its last two colour arguments
            // in the order shown, for both border calls below.
            Color darkColor = Color.White;
            Color lightColor = DarkShadeColor;

            // If NeedPaintDeepness and Advanced3DBorder are both set, Draw3DBorder runs twice with
            // identical arguments.
            if (NeedPaintDeepness)
            {
                CommonGraphicMethods.Draw3DBorder(graphics, ClientRectangle, 0, lightColor, darkColor);
                CommonGraphicMethods.DrawDialogIndicator(graphics, ClientRectangle, Color.White);
            }

            if (Advanced3DBorder)
            {
                CommonGraphicMethods.Draw3DBorder(graphics, ClientRectangle, 0, lightColor, darkColor);
            }

            if (BottomBorder)
            {
                // The pen width is whatever DpiCompensateHelper.CompensateDpi(2) returns, and both
                // separators use the same width.
                using (Pen pen = new Pen(ColorSchema.HeaderSeparatorColor,DpiCompensateHelper.CompensateDpi(2)))
                {
                    // The line sits at Height minus half the pen width, so the centred stroke ends
                    // exactly at the bottom edge. With width 2 on a 50 px panel, y is 49 and the
                    // stroke covers 48 to 50.
                    e.Graphics.DrawLine(pen, (float)ClientRectangle.X, ClientRectangle.Height - pen.Width / 2.0f, (float)(ClientRectangle.X + ClientRectangle.Width), ClientRectangle.Height - pen.Width / 2.0f);
                }
            }

            if (TopBorder)
            {
                using (Pen pen = new Pen(ColorSchema.HeaderSeparatorColor, DpiCompensateHelper.CompensateDpi(2)))
                {
                    // This mirrors the bottom line: at Y plus half the pen width, the stroke
                    // begins at the top edge, and it spans the full client width.
                    e.Graphics.DrawLine(pen, (float)ClientRectangle.X, ClientRectangle.Y + pen.Width / 2.0f, (float)(ClientRectangle.X + ClientRectangle.Width), ClientRectangle.Y + pen.Width / 2.0f);
                }
            }
        }
        
        public bool Advanced3DBorder
        {
            get { return m_advanced3DBorder; }
            set { m_advanced3DBorder = value; Invalidate(); }
        }
        public bool BottomBorder
        {
            get { return m_bottomBorder; }
            set { m_bottomBorder = value; Invalidate(); }
        }
        public bool TopBorder
        {
            get { return m_topBorder; }
            set { m_topBorder = value; Invalidate(); }
        }
        public Color DarkShadeColor
        {
            get { return m_darkShadeColor; }
            // No Invalidate here, unlike the other appearance setters.
            set { m_darkShadeColor = value; }
        }
        public bool NeedPaintDeepness
        {
            get { return m_needPaintDeepness; }
            set { m_needPaintDeepness = value; Invalidate(); }
        }
        public bool UseGradient
        {
            get { return m_useGradient; }
            set { m_useGradient = value; Invalidate(); }
        }
        public Color ForeColorGradient
        {
            get { return m_foreColorGradient; }
            set { m_foreColorGradient = value; Invalidate(); }
        }
        public Color BackColorGradient
        {
            get { return m_backColorGradient; }
            set { m_backColorGradient = value; Invalidate(); }
        }
        public bool IgnoreSkin
        {
            get { return m_ignoreSkin; }
            set { m_ignoreSkin = value; }
        }
    }
}
