/*
 * Shows a half-transparent, click-through picture window that follows the cursor while a WinForms
 * drag-and-drop runs, and closes it when the drag ends. The public DoDragDrop overloads scale an
 * image, or use none, and lead into MoveImageAndStartDragDrop. That method builds the window,
 * centres it on the cursor and starts the blocking drag from it. While the drag runs, the
 * QueryContinueDrag handler moves the window, forwards watched keys and Ctrl releases to the
 * active tool, and tears the window down. MainPictureForm is the shared state: it is non-null
 * while a drag window exists, so a second drag cannot start during one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.Skin.Controls
{
	public class PictureDragDrop
	{
		private PictureDragDrop() {}

		[DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
		static extern short GetAsyncKeyState(int VKey);
		/// <summary>
		/// Size saved by HideImage and put back by RestoreImage; Size.Empty means nothing is saved.
		/// </summary>
		static Size preDragSize= Size.Empty;

		/// <summary>
		/// Keys polled on every drag tick; the order matters because TestKeyState reports only the
		/// first one found down.
		/// </summary>
		static Keys[] KeysToWatch= new Keys[] {Keys.H, Keys.V, Keys.Add, Keys.Subtract, Keys.Multiply, Keys.Divide};

		private static PictureForm MainPictureForm
		{
			get;
			set;
		}

		private static void MoveImageAndStartDragDrop(Image image, object data, DragDropEffects allowedEffects)
		{
			// A non-null form means a drag is already running, so a nested call does nothing.
			if(MainPictureForm == null)
			{
				Form activeForm= Form.ActiveForm;

				MainPictureForm= new PictureForm();
				// Overrides the constructor's 10x10 minimum so that a call without an image gets a
				// 1x1 window.
				MainPictureForm.MinimumSize= new Size(1, 1);
				int width= ((image != null) ? image.Width : 1);
				int height= ((image != null) ? image.Height : 1);
				
				MainPictureForm.Size= new Size(width, height);
				// Centres the window on the cursor: a 70x70 image with the cursor at (500, 300) is
				// placed at (465, 265).
				MainPictureForm.DesktopLocation= new Point(Form.MousePosition.X - MainPictureForm.Width/2, Form.MousePosition.Y- MainPictureForm.Height/2);

				if(image != null)
				{
					MainPictureForm.BackgroundImage= image;
				}
				MainPictureForm.Show();			
				MainPictureForm.Size= new Size(width, height);
				// Show can activate the new window, so activation is given back to the form that
				// was active before.
				if(activeForm != null)
				{
					activeForm.Activate();
				}

				// Resets the Ctrl tracking so a Ctrl release from an earlier drag is not reported.
				LastControlKeyState= false;
				MainPictureForm.QueryContinueDrag += new QueryContinueDragEventHandler(MainPictureForm_QueryContinueDrag);
				// Blocks until the drag ends; QueryContinueDrag fires repeatedly on this form in
				// the meantime.
				MainPictureForm.DoDragDrop(data, allowedEffects);
			}
		}

		public static void DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			MoveImageAndStartDragDrop(null, data, allowedEffects);
		}

		public static void DoDragDrop(string fileName, object data, DragDropEffects allowedEffects)
		{
			// Decodes the file and goes through the 70x70 overload.
			DoDragDrop(ImageUtil.DecodeVsJpeg(fileName, true), data, allowedEffects);
		}

		
		public static void DoDragDrop(Image image, object data, DragDropEffects allowedEffects)
		{
			DoDragDrop(image, new Size(70, 70), data, allowedEffects);
		}
		
		public static void DoDragDrop(Image image, Size size, object data, DragDropEffects allowedEffects)
		{
			Image imageToShow= null;
			try
			{
				// A null scaled image means no drag is started at all.
				imageToShow= ImageUtil.ScaleImage(image, size, false);
				if(imageToShow != null)
				{
					MoveImageAndStartDragDrop(imageToShow, data, allowedEffects);
				}
			}
			catch(Exception exx)
			{
				ErrorManager.Report("PictureDragDrop::DoDragDrop", "", exx, "", true);
			}
			finally
			{
				// Runs only after the blocking drag has finished, so the image is not disposed
				// while the window still shows it.
				imageToShow?.Dispose();
			}
		}
		
		public static void HideImage()
		{
			if (MainPictureForm!= null)
			{
				// Shrinks the window to 1x1 instead of hiding it, so the window that owns the drag
				// stays alive.
				preDragSize= MainPictureForm.Size;
				MainPictureForm.Size= new Size(1,1);
			}
		}
		public static void RestoreImage()
		{
			if (MainPictureForm!= null)
			{
				// Restores once per HideImage; clearing preDragSize makes a second call do
				// nothing.
				if(!preDragSize.IsEmpty)
				{
					MainPictureForm.Size= preDragSize;
					preDragSize= Size.Empty;
				}
			}
		}

		private static bool LastControlKeyState { get; set; }
		private static Keys? TestKeyState()
		{
			foreach (Keys key in KeysToWatch)
			{
				// The high bit (32768) of GetAsyncKeyState is set while the key is down; with H
				// and V both held, only H is returned.
				if ((GetAsyncKeyState((int)(key)) & 32768) != 0)
					return key;
			}
			return null;
		}
		private static void MainPictureForm_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if(MainPictureForm != null)
			{
				// Keeps the window centred under the cursor and in front on every tick.
				MainPictureForm.DesktopLocation= new Point(Form.MousePosition.X - MainPictureForm.Width/2, Form.MousePosition.Y- MainPictureForm.Height/2);
				MainPictureForm.BringToFront();
				Keys? key= TestKeyState();
				if(key != null)
				{
					Get.UIManager.ProcessKeyDownByActiveTool(key.Value);
				}
			
				// Parses binary 1000 to 8, the Ctrl bit of KeyState.
				int compareWith= Convert.ToInt32("1000", 2);
				bool controlPressed= ((e.KeyState & compareWith) == compareWith);
				// Only the change from pressed to released is forwarded; pressing or holding Ctrl
				// sends nothing here.
				if(!controlPressed && LastControlKeyState)
				{
					Get.UIManager.ProcessKeyUpByActiveTool(Keys.Control);
				}
				LastControlKeyState= controlPressed;
				bool rightMouseButton= ((Form.MouseButtons & MouseButtons.Right) == MouseButtons.Right);
				// The drag ends when neither the left nor the right button is held, or when Escape
				// is pressed; holding only the right button keeps it running.
				if (((Form.MouseButtons & MouseButtons.Left) != MouseButtons.Left && !rightMouseButton) || e.EscapePressed)
				{
					// If some button is still down, for example Escape with the left button held,
					// the drag is cancelled; with no button down, e.Action keeps the value the
					// framework gave it.
					if (Form.MouseButtons != MouseButtons.None)
						e.Action = DragAction.Cancel;

					LastControlKeyState= false;
					// Unsubscribes, closes and nulls the form so the next call builds a fresh
					// window.
					MainPictureForm.QueryContinueDrag -= new QueryContinueDragEventHandler(MainPictureForm_QueryContinueDrag);
					MainPictureForm.Close();
					MainPictureForm.BackgroundImage= null;
					MainPictureForm= null;
				}
			}
		}
		private class PictureForm : Form
		{
			const int WM_NCHITTEST = 0x0084;
			const int HTTRANSPARENT = -1;

			public PictureForm()
			{
				// Borderless, half opaque, topmost and absent from the taskbar; Manual start
				// position lets the DesktopLocation set before Show take effect.
				ShowInTaskbar= false;
				Opacity= 0.5;
				StartPosition= FormStartPosition.Manual;
				FormBorderStyle= FormBorderStyle.None;
				MinimumSize= new Size(10, 10);
				Name= "PictureForm";
				TopMost= true;
			}
			protected override void WndProc(ref Message m)
			{
				// Answering every hit test with HTTRANSPARENT lets mouse input fall through to the
				// windows beneath, so the drop target under the cursor is reached.
				if (m.Msg == WM_NCHITTEST)
				{
					m.Result = (IntPtr)HTTRANSPARENT;
				}
				else
				{
					base.WndProc(ref m);
				}
			}
		}
	}
}
