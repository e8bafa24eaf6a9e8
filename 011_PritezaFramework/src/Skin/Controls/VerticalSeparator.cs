/*
 * Double-buffered, user-painted control that draws one vertical line in DarkColor down its middle,
 * stopping 3 pixels short of the top and bottom edges.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
	public class VerticalSeparator : UserControl
	{
		private System.ComponentModel.Container components = null;
		private Color m_darkColor= Color.Black;


		public VerticalSeparator()
		{
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Opaque, false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Name = "VerticalSeparator";
			this.Size = new System.Drawing.Size(2, 32);
		}
		#endregion Component Designer generated code

		public Color DarkColor
		{
			set
			{
				// Does not invalidate, so a new colour shows only at the next repaint.
				m_darkColor = value;
			}
			get
			{
				return m_darkColor;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// For the default 2x32 size, the line is drawn at x = 0 from y = 3 to y = 29.
			int width = (Width / 2) - 1;

			Pen drawPen = new Pen(DarkColor);
			int margin= 3;
			e.Graphics.DrawLine(drawPen, width, margin, width, Height - margin);

			drawPen.Dispose();
		}
	}
}
