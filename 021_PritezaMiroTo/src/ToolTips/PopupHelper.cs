/*
 * Wraps a given control in a borderless panel and hosts that panel as the single item of a
 * ToolStripDropDown, so the control shows as a popup. The popup and the panel are pinned to the
 * control's size when built, and again each time the control raises Resize. Show opens the
 * dropdown at a screen point and then focuses the control. Dispose unhooks the Resize handler and
 * disposes the popup and the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.MiroTo.ToolTips
{
	/// <summary>
	/// Helper class that wraps a popup around a control.  
	/// The helper will also resize the popup to the size of the control.
	/// </summary>
	public sealed class PopupHelper : IDisposable
	{
		#region Variables

		private readonly Control ctrl;
		private readonly ToolStripDropDown popup;
		private readonly Panel panel;

		#endregion

		#region Constructor

		public PopupHelper(Control pControl)
		{
			this.panel = new Panel();
			this.panel.Padding = Padding.Empty;
			this.panel.Margin = Padding.Empty;
			this.panel.TabStop = false;
			this.panel.BorderStyle = BorderStyle.None;
			this.panel.BackColor = Color.Transparent;

			this.popup = new ToolStripDropDown();
			this.popup.CausesValidation = false;
			this.popup.Padding = Padding.Empty;
			this.popup.Margin = Padding.Empty;
			this.popup.Opacity = 0.9;

			this.ctrl = pControl;
			this.ctrl.CausesValidation = false;
			this.ctrl.Resize += this.resize;

			this.panel.Controls.Add(this.ctrl);

			this.popup.Padding = Padding.Empty;
			this.popup.Margin = Padding.Empty;
			// Setting minimum, maximum and current size to the same value stops the dropdown from
			// sizing itself by layout, so a 200x80 control gives a 200x80 popup.
			this.popup.MinimumSize = this.popup.MaximumSize = this.popup.Size = pControl.Size;
			this.panel.MinimumSize = this.panel.MaximumSize = this.panel.Size = pControl.Size;
			this.popup.Items.Add(new ToolStripControlHost(this.panel));
		}
		#endregion

		#region Private Methods

		private void resizeBox()
		{
			// This repeats the pinning from the constructor, so the popup keeps following the
			// control after it changes size.
			this.popup.MinimumSize = this.popup.MaximumSize = this.popup.Size = this.ctrl.Size;
			this.panel.MinimumSize = this.panel.MaximumSize = this.panel.Size = this.ctrl.Size;
		}

		private void resize(object sender, EventArgs e) { 
			this.resizeBox(); 
		}
		#endregion

		public void Show(Point location)
		{
			this.popup.Show(location);
			// Focus is moved only after the dropdown is on screen.
			this.ctrl.Focus();
		}

		public void Close()
		{
			this.popup.Close();
		}


		public void Dispose()
		{
			// Unhooking the handler means a later Resize of the control no longer reaches this
			// disposed helper.
			this.ctrl.Resize -= this.resize;
			this.popup.Dispose();
			this.panel.Dispose();
		}
	}
}
