/*
 * Provides a borderless PictureBox with a hand cursor that records each click through
 * UserInteractionAnalyzer before normal click handling. Background painting is deferred:
 * OnPaintBackground only sets a flag, and OnPaint then paints the background before the image.
 * After the image, OnPaint adds a 3D border unless the style is Flat, plus optional settings and
 * dialog indicators. None of the setters invalidate, so callers must trigger a repaint themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for AdvancedPictureBox.
	/// </summary>
    public class AdvancedPictureBox : PictureBox
    {
        /// <summary>
        /// Settings indicator flag. It draws only while IsMouseEnter is also true.
        /// </summary>
        private bool m_showSettingsIndicator;
        private bool m_showDialogIndicator;
        /// <summary>
        /// Set only from outside through IsMouseEnter; this class never changes it.
        /// </summary>
        private bool m_isMouseEnter;
        /// <summary>
        /// Set by OnPaintBackground and cleared by OnPaint once the background has been painted.
        /// </summary>
        private bool m_allowPaint = false;
        private AdvancedPictureBoxStyle m_style = AdvancedPictureBoxStyle.Standard;
        private Color m_darkShadeColor = Color.FromArgb(168, 155, 140);

        public AdvancedPictureBox()
        {
            BorderStyle = BorderStyle.None;
            Cursor = Cursors.Hand;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged (e);
            if (Visible)
            {
                // BorderStyle is reset to None whenever the control becomes visible, so a style
                // assigned while it was hidden does not survive.
                BorderStyle = BorderStyle.None;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Recorded before base.OnClick, so the analyzer sees the click before any Click
            // handlers run.
            UserInteractionAnalyzer.Instance.RecordPictureBoxClick(this);
            base.OnClick(e);
        }
        
        public Color DarkShadeColor
        {
            get { return m_darkShadeColor; }
            set { m_darkShadeColor = value; }
        }
        
        public bool ShowSettingsIndicator
        {
            get { return m_showSettingsIndicator; }
            set { m_showSettingsIndicator = value;	}
        }
        public bool ShowDialogIndicator
        {
            get { return m_showDialogIndicator; }
            set { m_showDialogIndicator = value;	}
        }
        public bool IsMouseEnter
        {
            get { return m_isMouseEnter; }
            set { m_isMouseEnter = value; }
        }
        public AdvancedPictureBoxStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }
        
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // No background is painted here. The flag makes the next OnPaint paint it instead.
            m_allowPaint = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is painted only if OnPaintBackground ran since the last paint. An
            // OnPaint without a preceding background pass draws the image over the existing
            // pixels.
            if (m_allowPaint)
            {
                base.OnPaintBackground(e);
                m_allowPaint = false;
            }
            base.OnPaint(e);

            // Both colours are DarkShadeColor, so the border comes out in a single shade.
            Color lightColor = DarkShadeColor;
            Color darkColor = DarkShadeColor;

            if (Style != AdvancedPictureBoxStyle.Flat)
            {
                CommonGraphicMethods.Draw3DBorder(e.Graphics, ClientRectangle, 0, darkColor, lightColor);
            }

            // Needs both flags. Since IsMouseEnter is only set externally, the indicator depends
            // on the caller updating it.
            if (ShowSettingsIndicator && IsMouseEnter)
            {
                CommonGraphicMethods.DrawSettingsIndicator(e.Graphics, ClientRectangle, BackColor, Enabled);
            }
            if (ShowDialogIndicator)
            {
                CommonGraphicMethods.DrawDialogIndicator(e.Graphics, ClientRectangle, BackColor, Enabled);
            }
        }
    }
}
