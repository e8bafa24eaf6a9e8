/*
 * Paints a hue-by-luminance gradient and lets the user pick a color from it by clicking,
 * left-dragging or pressing arrow keys, marking the picked pixel with a small cross. The gradient
 * bitmap is rebuilt on every resize and built lazily in OnPaint if still missing. Mouse and
 * keyboard picks read the pixel under the pick point and store it through SelectedColor. A color
 * assigned from outside is matched to the nearest bitmap pixel, and the marker moves there.
 * Keyboard picks set f_bInternalChange around the assignment so the setter skips that pixel
 * search, because the marker position is already known.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
	public class GradientPanel : Control
	{
		/// <summary>
		/// Client coordinates of the pick marker drawn in OnPaint and moved by the arrow keys.
		/// </summary>
		Point point = new Point(0, 0);
		Bitmap bitmap;
		/// <summary>
		/// While true, the SelectedColor setter does not search the bitmap for the closest pixel.
		/// </summary>
		bool f_bInternalChange;
		Color m_Color;

		#region Constructor
		public GradientPanel()
		{
			InitializeComponent();

			// Each resize rebuilds the gradient so that it stretches across the new client area.
			this.SizeChanged += new EventHandler(GradientPanel_SizeChanged);

			// Selectable lets the control take focus, which ProcessCmdKey needs to receive the
			// arrow keys.
			SetStyle((ControlStyles.UserPaint
				| (ControlStyles.Selectable
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer)),
				true);
		}
		#endregion

		private void GradientPanel_SizeChanged(object sender, EventArgs e)
		{
			this.bitmap = CreateGradient(this.ClientSize);
		}

		#region Overriden methods
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Call the OnPaint method of the base class. 
			base.OnPaint(pe);

			if (bitmap == null)
				this.bitmap = CreateGradient(this.ClientSize);

			pe.Graphics.DrawImage(this.bitmap, this.ClientRectangle);

			// The marker is four two-pixel segments that leave a gap around the picked pixel, so
			// the pixel itself stays visible; a focused control draws them with a 2-pixel pen.
			using (Pen penBorder = new Pen(Pens.LightGreen.Brush, (Focused == true) ? 2 : 1))
			{
				pe.Graphics.DrawLine(penBorder, point.X - 4, point.Y, point.X - 2, point.Y);
				pe.Graphics.DrawLine(penBorder, point.X + 4, point.Y, point.X + 2, point.Y);
				pe.Graphics.DrawLine(penBorder, point.X, point.Y - 4, point.X, point.Y - 2);
				pe.Graphics.DrawLine(penBorder, point.X, point.Y + 4, point.X, point.Y + 2);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.X >= 0 && e.Y > 0 && e.X < bitmap.Width && e.Y < bitmap.Height)
			{
				this.SelectedColor = bitmap.GetPixel(e.X, e.Y);
				this.SetPickPoint(new Point(e.X, e.Y));
			}

			// Focus is taken on click so that the arrow keys can then nudge the marker.
			if (this.Focused == false)
				this.Focus();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Only a left-button drag moves the pick; plain hovering is ignored.
			if (e.Button == MouseButtons.Left)
			{
				if (e.X >= 0 && e.Y > 0 && e.X < bitmap.Width && e.Y < bitmap.Height)
				{
					this.SelectedColor = bitmap.GetPixel(e.X, e.Y);
					this.SetPickPoint(new Point(e.X, e.Y));
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Point newPoint = new Point();
			bool internalArrowKeyDown = false;

			// keyData is compared for exact equality, so an arrow pressed with Shift, Ctrl or Alt
			// does not match and falls through to the base class.
			if (keyData == Keys.Up)
			{
				newPoint = new Point(point.X, point.Y - 1);
				internalArrowKeyDown = true;
			}
			if (keyData == Keys.Down)
			{
				newPoint = new Point(point.X, point.Y + 1);
				internalArrowKeyDown = true;
			}
			if (keyData == Keys.Left)
			{
				newPoint = new Point(point.X - 1, point.Y);
				internalArrowKeyDown = true;
			}
			if (keyData == Keys.Right)
			{
				newPoint = new Point(point.X + 1, point.Y);
				internalArrowKeyDown = true;
			}

			if (internalArrowKeyDown == true)
			{
				// The point is clamped first so that GetPixel stays inside the bitmap, for example
				// Left at x 0 stays at 0.
				newPoint = ValidatePoint(newPoint);
				f_bInternalChange = true;
				this.SelectedColor = bitmap.GetPixel(newPoint.X, newPoint.Y);
				this.SetPickPoint(newPoint);
				f_bInternalChange = false;

				// Returning true consumes the arrow key, so it does not move focus to another
				// control.
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Repaints so that the marker pen switches between 1 and 2 pixels.
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
		}
		#endregion

		#region Static methods
		/// <summary>
		/// Converts HSL with all inputs in 0..1 to RGB through the two bounds q and p = 2L - q.
		/// With hue 0, saturation 0.8 and luminance 0.5, q = 0.9 and p = 0.1, sextant 0 gives red
		/// 0.9, green 0.1 and blue 0.1. With luminance 1, q = p = 1, so every channel is 1 and the
		/// color is white.
		/// </summary>
		static Color HSLColor(double hue, double saturation, double luminance)
		{
			double red = luminance;
			double green = luminance;
			double blue = luminance;
			double q = luminance <= 0.5f ? luminance * (1.0f + saturation) : luminance + saturation - luminance * saturation;

			if (q > 0)
			{
				double p = luminance + luminance - q;
				double sixthDifference = (q - p) / q;
				hue *= 6.0f;
				int sextant = (int)hue;
				double fraction = hue - sextant;
				double vsf = q * sixthDifference * fraction;
				double t = p + vsf;
				double vsfq = q - vsf;

				switch (sextant)
				{
					case 0:
						{
							red = q;
							green = t;
							blue = p;
							break;
						}
					case 1:
						{
							red = vsfq;
							green = q;
							blue = p;
							break;
						}
					case 2:
						{
							red = p;
							green = q;
							blue = t;
							break;
						}
					case 3:
						{
							red = p;
							green = vsfq;
							blue = q;
							break;
						}
					case 4:
						{
							red = t;
							green = p;
							blue = q;
							break;
						}
					case 5:
						{
							red = q;
							green = p;
							blue = vsfq;
							break;
						}
				}
			}

			byte r = Convert.ToByte(red * 255.0f);
			byte g = Convert.ToByte(green * 255.0f);
			byte b = Convert.ToByte(blue * 255.0f);

			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Returns the squared distance across all four ARGB channels, for example 25 for red 255
		/// against red 250 when the other channels match. The largest value, 4 × 255², still fits
		/// in an Int32.
		/// </summary>
		static Int32 GetMatch(Color c1, Color c2)
		{
			int redDifference;
			int greenDifference;
			int blueDifference;
			int alphaDifference;
			int finalValue;

			alphaDifference = c1.A - c2.A;
			redDifference = c1.R - c2.R;
			greenDifference = c1.G - c2.G;
			blueDifference = c1.B - c2.B;

			alphaDifference *= alphaDifference;
			redDifference *= redDifference;
			greenDifference *= greenDifference;
			blueDifference *= blueDifference;

			finalValue = alphaDifference + redDifference + greenDifference + blueDifference;
			return finalValue;
		}

		static Bitmap CreateGradient(Size size)
		{
			// Don't attempt to create a zero length or width bitmap if we go into design mode.
			if (size.Width <= 0 || size.Height <= 0)
				return null;

			// Columns carry hue and rows carry luminance. For a width of 200, column 100 gets hue
			// 0.5. Row 0 gets luminance 1.0, which is white, and lower rows get darker.
			Bitmap retBitmap = new Bitmap(size.Width, size.Height);

			retBitmap = new Bitmap(size.Width, size.Height);

			// Pixels are written straight into the locked buffer as 32-bit ARGB, at row offset y ×
			// Stride plus 4 bytes per column.
			System.Drawing.Imaging.BitmapData bitmapData =
				 retBitmap.LockBits(
				 new Rectangle(0, 0, retBitmap.Width, retBitmap.Height),
				 System.Drawing.Imaging.ImageLockMode.WriteOnly,
				 System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			try
			{
				for (int x = 0; x < size.Width; x++)
				{
					for (int y = 0; y < size.Height; y++)
					{
						float hue = (float)x / size.Width;
						float lum = 1.0f - (float)y / size.Height;

						Color myColor = HSLColor(hue, 0.8, lum);

						int offset = y * bitmapData.Stride + x * 4;
						System.Runtime.InteropServices.Marshal.WriteInt32(bitmapData.Scan0, offset, myColor.ToArgb());
					}
				}
			}
			finally
			{
				// The unlock sits in finally so that the bitmap is released even if a write
				// throws.
				retBitmap.UnlockBits(bitmapData);
			}

			return retBitmap;
		}

		/// <summary>
		/// Scans every client pixel column by column and keeps the first one with the smallest
		/// GetMatch distance. The test is strictly less than, so a later pixel with an equal
		/// distance does not replace it. It needs a built bitmap that covers ClientSize.
		/// </summary>
		void SelectClosestColor()
		{
			Point newPoint = new Point(0, 0);
			Int32 lastColorDifference = GetMatch(m_Color, bitmap.GetPixel(newPoint.X, newPoint.Y));

			for (int x = 0; x < this.ClientSize.Width; x++)
			{
				for (int y = 0; y < this.ClientSize.Height; y++)
				{
					Int32 newColorDifference = GetMatch(m_Color, bitmap.GetPixel(x, y));
					if (newColorDifference < lastColorDifference)
					{
						newPoint = new Point(x, y);
						lastColorDifference = newColorDifference;
					}
				}
			}

			this.SetPickPoint(newPoint);
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Clamps each coordinate into 0..size-1. With a width of 207, x 207 becomes 206 and x -1
		/// becomes 0.
		/// </summary>
		Point ValidatePoint(Point pt)
		{
			if (pt.X < 0)
				pt.X = 0;
			if (pt.X >= this.ClientSize.Width)
				pt.X = this.ClientSize.Width - 1;
			if (pt.Y < 0)
				pt.Y = 0;
			if (pt.Y >= this.ClientSize.Height)
				pt.Y = this.ClientSize.Height - 1;

			return pt;
		}

		void SetPickPoint(Point pt)
		{
			point = pt;
			// Invalidates so that OnPaint redraws the marker at the new point.
			this.Invalidate();
		}

		/// <summary>
		/// The selected color of the color picker, set this to set the color
		/// location on this picker.  Setting this to a color too far outside the gamut
		/// will result in placing that color on the color picker as its closest equivilent.
		/// </summary>
		public Color SelectedColor
		{
			get { return m_Color; }
			set
			{
				// Assigning the color already held does nothing and raises no event, even though
				// the marker may still be moved by the caller.
				if (m_Color.Equals(value) == false)
				{
					m_Color = value;

					if (f_bInternalChange == false)
						SelectClosestColor();
					OnSelectedColorChanged();
				}
			}
		}

		#endregion
		#region Events

		/// <summary>
		/// Raised when the <see cref="SelectedColor"/> property value changes.
		/// </summary>
		public event EventHandler SelectedColorChanged;

		/// <summary>
		/// SelectedColorChanged event raiser.
		/// </summary>
		protected void OnSelectedColorChanged()
		{
			if (SelectedColorChanged != null)
				SelectedColorChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GradientPanel
			// 
			this.Name = "GradientPanel";
			this.Size = new System.Drawing.Size(207, 49);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
