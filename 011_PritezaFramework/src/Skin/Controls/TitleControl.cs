/*
 * Overlay that covers a parent control with a 50% white hatch over a transparent background. Show
 * docks it to fill the parent and adds it on top, Hide removes it again, and IsVisible reports
 * whether it is currently attached to a parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for TitleControl.
	/// </summary>
	public class TitleControl : UserControl
	{

		private System.ComponentModel.Container components = null;

		public TitleControl()
		{
			InitializeComponent();

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			BackColor = Color.Transparent;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion Component Designer generated code

		public bool IsVisible
		{
			get
			{
				return (Parent != null);
			}
		}

		public void Show(Control parent)
		{
			if(parent == null)
				throw new ArgumentNullException("parent");
			
			// Already attached, so showing twice does nothing.
			if(Parent != null)
				return;

			// Kept invisible while it is docked and added, then shown, brought to the front and
			// painted at once with Invalidate and Update.
			Visible = false;
			Dock= DockStyle.Fill;
			parent.Controls.Add(this);
			Visible = true;
			BringToFront();
			Visible= true;
			Invalidate();
			Update();
		}

		public void Hide()
		{
			if(Parent == null)
				return;
			
			// Only detaches the control; it is not disposed and can be shown again.
			Parent.Controls.Remove(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Half the pixels are white and half transparent, which dims whatever lies beneath.
			Brush b= new HatchBrush(HatchStyle.Percent50, Color.White, Color.Transparent);
			e.Graphics.FillRectangle(b, ClientRectangle);
			b.Dispose();
		}
	}
}
