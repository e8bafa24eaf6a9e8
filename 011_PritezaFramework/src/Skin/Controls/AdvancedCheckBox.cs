/*
 * Paints a skinned check box: the text, a flat square in a theme color, the skin's check image
 * when checked (faded when disabled), and a highlight border while the mouse is over an enabled
 * box. The check image is reloaded from the skin manager on each theme change, and every Click is
 * passed to the user interaction analyzer. A shadowing Enabled property stays in step with
 * base.Enabled, so the text color and AutoCheck follow the enabled state.
 */
using System.Windows.Forms;
using Priteza.Framework.Util;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedCheckBox : CheckBox
	{
		private Image m_imageCheckBox;

		private bool m_bEnabled = true;

		public AdvancedCheckBox()
		{
			// Loads the image before subscribing. The handler ignores its arguments, so passing
			// null is harmless.
			OnSkinThemeChanged(null, null);
			AutoSize = true;
			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
			Click += AdvancedCheckbox_Click;
		}

		private void AdvancedCheckbox_Click(object sender, EventArgs e)
		{
			UserInteractionAnalyzer.Instance.RecordCheckBoxCheckedChanged(this);
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			m_imageCheckBox = Get.SkinManager.GetImageById("Main\\checkBox.png");
		}

		protected override bool ShowFocusCues => false;

		/// <summary>
		/// Hides Control.Enabled. The setter writes base.Enabled only when the two differ, so the
		/// round trip through OnEnabledChanged ends after one pass. Setting false also clears
		/// AutoCheck, so clicks no longer toggle Checked.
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
			// Pulls the shadow field back in line when base.Enabled is changed through a Control
			// reference.
			Enabled = base.Enabled;
			base.OnEnabledChanged(e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			OnPaintBackground(pevent);

			double dpiFactor = Math.Ceiling(DpiCompensateHelper.GetDpiFactor());
			int iCheckSize = DpiCompensateHelper.CompensateDpi(14);
			int markSize = DpiCompensateHelper.CompensateDpi(3) + 1;
			int shift = 0;

			Rectangle k_CheckRect = new Rectangle(0, 0, iCheckSize, iCheckSize);
			Rectangle k_MarkRect = new Rectangle(k_CheckRect.X + DpiCompensateHelper.CompensateDpi(1), k_CheckRect.Y,
				k_CheckRect.Width - DpiCompensateHelper.CompensateDpi(2), k_CheckRect.Height - DpiCompensateHelper.CompensateDpi(2));
			// The hover border is offset by (int)(dpiFactor - 1), with the factor rounded up
			// first: a factor of 1.25 gives a ceiling of 2, so the border starts at (1,1).
			Rectangle k_BigCheckRect = new Rectangle(shift + (int)(dpiFactor - 1), shift + (int)(dpiFactor - 1),
				iCheckSize - 1, iCheckSize - 1);
			int iTextOffset = k_CheckRect.Width + 4;
			int iTextYOffset = ClientRectangle.Y + 1;

			int VERY_WEIRd = DpiCompensateHelper.CompensateDpi(14);
			// The text starts 4 pixels right of the square, and its width is the client width less
			// the DPI-compensated 14.
			using (SolidBrush textBrush = new SolidBrush(ForeColor))
				pevent.Graphics.DrawString(Text, Font, textBrush, new Rectangle(iTextOffset, iTextYOffset, ClientRectangle.Width - VERY_WEIRd, ClientRectangle.Height));
			using (SolidBrush button = new SolidBrush(((m_bEnabled) ? ColorSchema.ButtonHoverColor : ColorSchema.ButtonHoverColor)))
				pevent.Graphics.FillRectangle(button, k_CheckRect);
			if (Checked)
			{
				// Matrix33 scales alpha, so a disabled box draws the mark at 30% opacity.
				ColorMatrix k_ColorMatrix = new ColorMatrix { Matrix33 = Enabled ? 1.0f : 0.3f };
				ImageAttributes k_ImageAttr = new ImageAttributes();

				k_ImageAttr.SetColorMatrix(k_ColorMatrix, ColorMatrixFlag.Default,
					  ColorAdjustType.Bitmap);

				if (m_imageCheckBox != null)
					pevent.Graphics.DrawImage(m_imageCheckBox, k_MarkRect, 0, 0, m_imageCheckBox.Width,
						m_imageCheckBox.Height, GraphicsUnit.Pixel, k_ImageAttr);
			}
			if (m_bEnabled)
			{
				// Hover is tested against the live cursor position at paint time.
				if (ClientRectangle.Contains(PointToClient(Control.MousePosition)))
				{
					int borderWidth = DpiCompensateHelper.CompensateDpi(1);
					using (Pen activeBorderPen = new Pen(ColorSchema.ActiveControlColor, borderWidth))
					{
						// With no text the border frames the whole client area; otherwise it
						// frames only the square.
						if (Text == string.Empty)
						{
							pevent.Graphics.DrawRectangle(activeBorderPen, new Rectangle(shift + (int)(dpiFactor - 1), shift + (int)(dpiFactor - 1),
								ClientRectangle.Width - (int)Math.Round(dpiFactor), ClientRectangle.Height - (int)Math.Round(dpiFactor)));
						}
						else
						{
							pevent.Graphics.DrawRectangle(activeBorderPen, k_BigCheckRect);
						}
					}
				}
			}
		}
	}
}
