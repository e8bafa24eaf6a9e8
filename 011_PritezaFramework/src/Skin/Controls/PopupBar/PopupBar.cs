using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Priteza.Framework.Skin;
using Priteza.Geom2D;

namespace Priteza.Framework.Skin.Controls.PopupBar
{
	/// <summary>
	/// Event driven collection of my controls.
	/// We'll use it to calculate the necessary size for the container form
	/// </summary>
	public class ControlsList : List<Control>
	{
		/// <summary>
		/// List wrapper that raises events from Add and Remove. Because they are declared new, the
		/// events do not fire when called through a List&lt;Control&gt; or IList reference, or
		/// through AddRange, Insert or Clear.
		/// </summary>
		public delegate void AddRemoveHandler(Control control);
		public event AddRemoveHandler OnAdd;
		public event AddRemoveHandler OnRemove;

		public new void Add(Control control)
		{
			base.Add(control);
			if (OnAdd != null)
			{
				OnAdd(control);
			}
		}

		public new void Remove(Control control)
		{
			base.Remove(control);
			if (OnRemove != null)
			{
				OnRemove(control);
			}
		}
	}

	/// <summary>
	/// The form container for DropBar controls
	/// </summary>
	/// 
	public class DropBarContainer : Form
	{

		/// <summary>
		/// Step per animation tick for both opacity and height: ten ticks from 0 to 1.
		/// </summary>
		private readonly float SPEED_SHOWHIDE = 0.1f;
		/// <summary>
		/// False while the show/hide effect is running
		/// </summary>
		private static bool lightUpdate = true;

		public DropBarContainer()
		{
			// Borderless topmost tool window that is shown without taking focus and is never
			// closed: OnClosing always cancels it, so it is hidden instead.
			TopMost = true;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Width = 0; ;
			Height = 0;
			Opacity = 1;
		}

		/// <summary>
		/// To tell the outside world what's going on with me
		/// </summary>
		public bool ShowHideActive
		{
			get { return !lightUpdate; }
		}

		#region Methods to redefine
		protected override bool ShowFocusCues
		{
			get
			{
				return false;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// Hides only while the latch is held. Otherwise losing activation leaves the form
			// visible.
			if (!lightUpdate)
			{
				Hide();
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			PopulateAndResize();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			PopulateAndResize();
		}

		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}
		#endregion

		private void PopulateAndResize()
		{
			// The 1 px margin leaves room for the gray border drawn in OnPaint. Controls are
			// stacked vertically; the size is the largest width by the sum of heights, plus the
			// margin on both sides.
			int margin = 1;

			int top = margin;

			// Recalculate controls' locations
			foreach (Control c in Controls)
			{
				c.Location = new Point(margin, top);
				top += c.Height;
			}

			// Resize container
			int w = 0; int h = 0;
			List<Size> l = Sizes();
			foreach (Size pt in l)
			{
				h += pt.Height;
				if (pt.Width > w)
				{
					w = pt.Width;
				}
			}

			Width = w + 2 * margin;
			Height = h + 2 * margin;
		}

		private List<Size> Sizes()
		{
			List<Size> l = new List<Size>(Controls.Count);
			foreach (Control c in Controls)
			{
				l.Add(c.Size);
			}

			return l;
		}

		#region Show/Hide effect
		/// <summary>
		/// Makes a picture of the form and its controls
		/// </summary>
		private Bitmap PictureMe()
		{
			bool oldVisible = Visible;

			// If we are already visible, clicking on something within the form 
			// will cause restart of showhide procedure. To avoid this case we have to set latch the state 
			lightUpdate = false;
			// And save the old setting we also have to take care of opacity because we don't want flickering while showhide is running
			double oldOpacity = Opacity;
			// Made visible at zero opacity so DrawToBitmap can capture the form without it
			// flashing on screen.
			Opacity = 0;

			Visible = true;
			Bitmap bmp = new Bitmap(Bounds.Width, Bounds.Height, CreateGraphics());
			DrawToBitmap(bmp, new Rectangle(0, 0, Bounds.Width, Bounds.Height));

			// restore old state 
			if (!oldVisible)
			{
				Visible = false;
			}

			Opacity = oldOpacity;
			lightUpdate = true;

			return bmp;
		}

		/// <summary>
		/// Hide my controls
		/// </summary>
		private void HideAll()
		{
			foreach (Control c in Controls)
			{
				c.Hide();
			}
		}

		private void ShowAll()
		{
			foreach (Control c in Controls)
			{
				c.Show();
			}
		}
		#endregion
		#region Show/Hide procedures
		public new void Show()
		{
			if (!lightUpdate)
			{
				base.Show();
				return;
			}

			lightUpdate = false;
			// Draw nice effect while changing form's height
			Bitmap picture = PictureMe();
			HideAll();

			BackgroundImage = picture;
			int userHeight = Height;
			// Example: a height of 200 gives 20 px per tick. The fractional part is dropped by the
			// int cast, so the final assignment after the loop sets the exact height.
			float speedHeight = Height / (1 / SPEED_SHOWHIDE);

			Height = 0;
			Opacity = 0;

			// Lets pending paint messages run before the loop; the loop then blocks the UI thread
			// for about ten 3 ms sleeps.
			Application.DoEvents();
			Visible = true;

			while (Opacity < 1)
			{
				System.Threading.Thread.Sleep(3);
				Opacity += SPEED_SHOWHIDE;
				Height += (int)speedHeight;
				if (Height > userHeight)
				{
					Height = userHeight;
				}
			}

			Height = userHeight;
			ShowAll();
			lightUpdate = true;
		}

		public new void Hide()
		{
			if (!lightUpdate)
			{
				base.Hide();
				return;
			}

			lightUpdate = false;
			// Draw nice effect while changing form's height
			Bitmap picture = PictureMe();
			HideAll();

			BackgroundImage = picture;
			Opacity = 1;
			Visible = true;

			int userHeight = Height;
			float speedHeight = Height / (1 / SPEED_SHOWHIDE);

			while (Opacity > 0)
			{
				System.Threading.Thread.Sleep(3);
				Opacity -= SPEED_SHOWHIDE;
				// The height may go negative here; base.Hide comes first, and the saved height is
				// restored afterwards so the next Show starts from the real size.
				Height -= (int)speedHeight;
			}

			base.Hide();
			ShowAll();

			Height = userHeight;
			lightUpdate = true;
		}
		#endregion
	}
}
