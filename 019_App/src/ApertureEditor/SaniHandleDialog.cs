/*
 * A selection dialog whose constructor only runs designer setup: a component container, font
 * scaling and a caption.
 */
using System.Windows.Forms;
using Priteza.Framework.Forms;
using Priteza.Framework.UI;

namespace ApertureEditor
{
	public class SaniHandleDialog : SelectionDialog
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Dispose and InitializeComponent
		public SaniHandleDialog()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is released only on an explicit Dispose call, not from a finalizer,
			// and before the base class cleans up.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "SelectSaniHandleDialog";
		}

		#endregion //Dispose and InitializeComponent
	}
}
