/*
 * A Windows Forms part control that captions itself with the frame-control level string and owns a
 * component container, created in its constructor and disposed with it.
 */
using System.Windows.Forms;
using Priteza.LevelEditor;

namespace ApertureControls
{
	public class FrameCaptionControl : AperturePartControl
	{
		private System.ComponentModel.IContainer box;

		public FrameCaptionControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// The flag is ignored, so every call sets the same caption.
        /// </summary>
        protected override void InitializeApertureProperties(bool e)
        {
            base.SetCaptionText(LevelStrings.FRAME_CONTROL, false);
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && box != null)
			{
				box.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			box = new System.ComponentModel.Container();
		}
	}
}
