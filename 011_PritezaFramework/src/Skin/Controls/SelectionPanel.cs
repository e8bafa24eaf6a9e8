/*
 * Borderless pop-up form that lists items as 64x64 images in a list view, for subclasses to fill
 * and react to. The list is filled once, on the first Load, through InitForm and the overridable
 * FillListView, typically with AddImageListViewItem. ShowDialog places and shows the panel without
 * blocking. Picking one item hides the panel, calls OnSelectItem and then raises SelectItem;
 * losing focus also hides it. Closing is cancelled, so the same instance is hidden and shown again
 * instead of being rebuilt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for SelectionPanel.
	/// </summary>
	public class SelectionPanel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView m_listViewApertures;	// <- Windows Form designer: null warning, sigh...
		private System.ComponentModel.Container components;	// <- Windows Form designer: null warning, sigh...
		private System.Windows.Forms.ImageList m_imageList = new System.Windows.Forms.ImageList();
		/// <summary>
		/// True until the first Load has filled the list.
		/// </summary>
		private bool initForm = true;

		public SelectionPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CreateImageList(System.Windows.Forms.ColorDepth.Depth24Bit, new Size(64, 64), Color.Transparent);
			m_listViewApertures.LargeImageList = m_imageList;
		}

		protected void CreateImageList(System.Windows.Forms.ColorDepth depth,
			Size imageSize, Color transparentColor)
		{
			m_imageList.ColorDepth = depth;
			m_imageList.ImageSize = imageSize;
			m_imageList.TransparentColor = transparentColor;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_listViewApertures = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_listViewApertures
			// 
			this.m_listViewApertures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewApertures.Location = new System.Drawing.Point(0, 0);
			this.m_listViewApertures.Name = "m_listViewApertures";
			this.m_listViewApertures.Size = new System.Drawing.Size(296, 320);
			this.m_listViewApertures.TabIndex = 0;
			this.m_listViewApertures.LostFocus += new System.EventHandler(this.m_listViewApertures_LostFocus);
			this.m_listViewApertures.SelectedIndexChanged += new System.EventHandler(this.m_listViewApertures_SelectedIndexChanged);
			// 
			// SelectionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(296, 320);
			this.ControlBox = false;
			this.Controls.Add(this.m_listViewApertures);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SelectionPanel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion


		protected virtual void FillListView()
		{
		}

		protected void AddImageListViewItem(string text, Image image, object tag)
		{
			System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(text);
			// Items without an image are not added to the list view; only their Tag is set.
			if(image != null)
			{
				m_imageList.Images.Add(image);
				m_listViewApertures.Items.Add(item);
				// The item uses the image just appended, at index Count - 1.
				item.ImageIndex= m_imageList.Images.Count - 1;
			}
			item.Tag =  tag;
		}

		private void m_listViewApertures_LostFocus(object sender, EventArgs e)
		{
			// Clicking elsewhere dismisses the panel by hiding it.
			this.Hide();
		}

		#region public functions
		public void ShowDialog(Point location, Size size)
		{
			// Clearing the selection lets the same item be picked again; it also raises
			// SelectedIndexChanged with nothing selected, which only hides the panel before it is
			// shown.
			m_listViewApertures.SelectedItems.Clear();
			m_listViewApertures.Focus();
			Location = location;
			Size = size;
			TopMost = true;
			this.Show();
		}

		#endregion public functions

		#region override methods

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancels every close request, so the form survives and is reused through Hide and
			// Show.
			e.Cancel = true;
			base.OnClosing (e);
		}

		#endregion override methods

		#region public events
		public event EventHandler SelectItem;

		#endregion public events


		#region private events
		private void m_listViewApertures_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListViewItem item = null;
			// Anything other than exactly one selected item, such as the empty selection after a
			// clear, hides the panel without reporting a choice.
			if(m_listViewApertures.SelectedItems.Count == 1)
			{
				item = m_listViewApertures.SelectedItems[0];
			}
			this.Hide();
			if(item != null)
			{
				// Subclasses see the item before subscribers of SelectItem are notified.
				OnSelectItem(item);
				if(SelectItem != null)
				{
					SelectItem(this, new EventArgs());
				}
			}
		}
		protected virtual void OnSelectItem(ListViewItem item)
		{

		}
		#endregion private events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if(initForm)
			{
				InitForm();
				initForm = false;
			}
		}

		protected virtual void InitForm()
		{
			FillListView();
		}
	}
}
