/*
 * Shows the control's text in a label, followed by a horizontal line that fills the rest of the
 * row. Both are restyled when the skin theme or the active color changes. The line control works
 * out its end points from its size and padding, and it draws them on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for GroupSeparator.
	/// </summary>
	public partial class GroupSeparator : System.Windows.Forms.UserControl
	{
		public GroupSeparator()
		{
			InitializeComponent();

			// Styling is applied once here so that the label matches the current theme before any
			// theme change event fires.
			ApplySkin();
			Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
		}

		void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			ApplySkin();
		}

		void ApplySkin()
		{
			m_labelText.ForeColor = ColorSchema.FontColor;
			m_labelText.Font = Get.SkinManager.DefaultFont;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			// Text is mirrored into the label, because the UserControl itself does not draw its
			// text.
			m_labelText.Text = Text;
		}

		private class PanelLine : Control
		{
			Pen f_PenLine;
			Point f_startPoint, f_endPoint;

			public PanelLine()
			{
				this.SetStyle(ControlStyles.DoubleBuffer, true);
				this.SetStyle(ControlStyles.UserPaint, true);
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.Opaque, false);
				this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

				ColorSchema.ActiveColorChanged += new EventHandler(ColorSchema_ActiveColorChanged);

				f_PenLine = new Pen(ColorSchema.ActiveControlColor, 2);
			}

			void ColorSchema_ActiveColorChanged(object sender, EventArgs e)
			{
				// The new pen takes effect at the next paint.
				f_PenLine = new Pen(ColorSchema.ActiveControlColor, 2);
			}

			protected override void OnSizeChanged(EventArgs e)
			{
				base.OnSizeChanged(e);
				Reload();
			}

			protected override void OnPaddingChanged(EventArgs e)
			{
				base.OnPaddingChanged(e);
				Reload();
			}

			/// <summary>
			/// Places the line at half the height, starting after the left padding. At 137×20 with
			/// a padding of 3 on each side, it runs from (3,10) to (131,10).
			/// </summary>
			void Reload()
			{
				f_startPoint = new Point(this.Padding.Left, Height / 2);
				f_endPoint = new Point(Width - this.Padding.Left - this.Padding.Right, f_startPoint.Y);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				e.Graphics.DrawLine(f_PenLine, f_startPoint, f_endPoint);
			}
		}
	}
}
