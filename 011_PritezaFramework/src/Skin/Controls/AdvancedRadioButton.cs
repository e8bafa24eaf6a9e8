/*
 * Paints a skinned radio button as a flat antialiased circle, with an inner dot when checked.
 * While the mouse is over the control it adds an active-color ring and draws the dot in the active
 * color. A shadowing Enabled property keeps base.Enabled, the text color and AutoCheck in step.
 */
using System.Windows.Forms;
using Priteza.Framework.Util;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedRadioButton : RadioButton
	{
		private bool m_bEnabled = true;
        public AdvancedRadioButton()
		{
            AutoSize = true;
		}

		protected override bool ShowFocusCues => false;

		/// <summary>
		/// The setter writes base.Enabled only when the values differ, which ends the round trip
		/// through OnEnabledChanged. Setting false also clears AutoCheck.
		/// </summary>
		public new bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
				if (m_bEnabled != base.Enabled)
				{
					base.Enabled = m_bEnabled;
				}
				ForeColor = (m_bEnabled ? ColorSchema.FontColor : ColorSchema.InActiveTextColor);
				AutoCheck = value;
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			Enabled = base.Enabled;
			base.OnEnabledChanged(e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			OnPaintBackground(pevent);

			double dpiFactor = Math.Ceiling(DpiCompensateHelper.GetDpiFactor());
			// The rounded-up DPI factor shrinks the diameter: a factor of 1.5 has a ceiling of 2
			// and subtracts 1.
			int iCheckSize = DpiCompensateHelper.CompensateDpi(14) - (int)(dpiFactor - 1);
			int markSize = DpiCompensateHelper.CompensateDpi(3) + 1;
			// The dot is inset markSize on every side. If CompensateDpi returns 14 and 3, the
			// circle is 14, markSize is 4, and the dot is 6 wide at (5,5).
			int markSizeBigger = iCheckSize - 2 * markSize;
			int shift = 1;

			Rectangle k_CheckRect = new Rectangle(shift, shift, iCheckSize, iCheckSize);
			Rectangle k_MarkRect = new Rectangle(k_CheckRect.X + markSize, k_CheckRect.Y + markSize,
				markSizeBigger, markSizeBigger);
			int iTextOffset = k_CheckRect.Width + 4;
			int iTextYOffset = ClientRectangle.Y + 1;

			using (SolidBrush textBrush = new SolidBrush(ForeColor))
				pevent.Graphics.DrawString(Text, Font, textBrush, new Rectangle(iTextOffset, iTextYOffset, ClientRectangle.Width, ClientRectangle.Height));

			// The smoothing mode is saved here and restored at the end, so later painting on the
			// shared Graphics is not antialiased.
			SmoothingMode smoothMode = pevent.Graphics.SmoothingMode;
			pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			using (SolidBrush button = new SolidBrush(ColorSchema.ButtonHoverColor))
				pevent.Graphics.FillEllipse(button, k_CheckRect);

			// Hover uses the live cursor position at paint time and applies whether or not the
			// control is enabled.
			bool hover = ClientRectangle.Contains(PointToClient(Control.MousePosition));

			Color markColor = (m_bEnabled)
				? (ColorSchema.AdvancedRadiobuttonCheckMarkColor)
				: (ColorSchema.InActiveTextColor);
			// While hovering, the dot is drawn in the active color further down instead.
			if (Checked && !hover)
			{
				using (Brush checkBrush = new SolidBrush(markColor))
					pevent.Graphics.FillEllipse(checkBrush, k_MarkRect);
			}

			if (hover)
			{
				int borderWidth = DpiCompensateHelper.CompensateDpi(1);
				using (Pen activeBorderPen = new Pen(ColorSchema.ActiveControlColor, borderWidth))
				using (Brush checkBrush = new SolidBrush(ColorSchema.ActiveControlColor))
				{
					if (Checked)
					{
						pevent.Graphics.DrawEllipse(activeBorderPen, k_CheckRect);
						pevent.Graphics.FillEllipse(checkBrush, k_MarkRect);
					}
					else
					{
						pevent.Graphics.DrawEllipse(activeBorderPen, k_CheckRect);
					}
				}
			}

			pevent.Graphics.SmoothingMode = smoothMode;
		}
	}
}
