/*
 * A borderless popup that lists up to nine recently selected sanitary objects as rendered
 * thumbnails near the right edge of the main form's screen. ShowForm sizes and shows the popup,
 * then fills the list from RecentSanitaryStore. Picking an item raises SelectedObjectChanged with
 * that item and the mouse press that led to it. Losing focus, Escape or Return hides the popup,
 * and every visibility change repositions it.
 */
using System.Windows.Forms;
using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using System.ComponentModel;
using System;

namespace SanitaryBrowser
{
	public class RecentSanitaryForm : Form
	{
		/// <summary>
		/// mouseEvent is the last mouse-down on the list, or null when a key press came after it.
		/// </summary>
		public delegate void SelectedObjectChangedHandler(RecentlySelectedSanitaryObject recentSanitary, MouseEventArgs mouseEvent);

		private readonly ImageList imageList = new ImageList();

		private int left;

		private int top;

		private int height;

		private int width;

		private int maxHeight;

		/// <summary>
		/// Caps both the number of items FillList adds and the row count PositionForm sizes for, so
		/// the two stay in step.
		/// </summary>
		private readonly int maxItems = 9;

		/// <summary>
		/// MouseDown sets this and ProcessDialogKey clears it, so subscribers can tell a
		/// click-driven selection from a keyboard-driven one.
		/// </summary>
		private MouseEventArgs lastMouseEvent;

		private IContainer components;

		private ListViewEx listView;

		public event SelectedObjectChangedHandler SelectedObjectChanged;

		public RecentSanitaryForm()
		{
			InitializeComponent();
			SetupListView();
			listView.LostFocus += OnListLostFocus;
			listView.SelectedIndexChanged += OnSelectedIndexChanged;
			listView.MouseDown += OnListMouseDown;
		}

		private void OnListMouseDown(object sender, MouseEventArgs e)
		{
			lastMouseEvent = e;
		}

		private void SetupListView()
		{
			listView.MultiSelect = false;
			listView.BackColor = ColorSchema.PanelBackgroundColor;
		}

		/// <summary>
		/// Fires only for a single selected item whose Tag holds the recent object that AddListItem
		/// stored there.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				if (listView.SelectedItems.Count == 1)
				{
					RecentlySelectedSanitaryObject recentlySelectedSanitaryObject = (RecentlySelectedSanitaryObject)listView.SelectedItems[0].Tag;
					if (recentlySelectedSanitaryObject != null && this.SelectedObjectChanged != null)
					{
						this.SelectedObjectChanged.Invoke(recentlySelectedSanitaryObject, lastMouseEvent);
					}
				}
			}
		}

		/// <summary>
		/// Any click or focus change away from the list dismisses the popup.
		/// </summary>
		private void OnListLostFocus(object sender, EventArgs e)
		{
			if (base.Visible)
			{
				Hide();
			}
		}

		/// <summary>
		/// Runs on both show and hide, so the size follows the current number of recent objects.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			PositionForm();
		}

		/// <summary>
		/// Example, if CompensateDpi returns its input unchanged, on a 1920x1080 screen at origin
		/// 0,0: top = 325, maxHeight = 1080 - 325 - 4 = 751. With 12 recent objects the count is
		/// capped to 9, so height = 9 * 72 = 648, which is under 751. Then left = 1920 - 268 - 16 =
		/// 1636.
		/// </summary>
		private void PositionForm()
		{
			top = UIManager.GetMainFormScreen().Bounds.Top + DpiCompensateHelper.CompensateDpi(325);
			width = DpiCompensateHelper.CompensateDpi(268);
			maxHeight = UIManager.GetMainFormScreen().Bounds.Height - top - 4;
			int num = RecentSanitaryStore.RecentSanitaryObjects.Count;
			if (num > maxItems)
			{
				num = maxItems;
			}
			height = num * DpiCompensateHelper.CompensateDpi(72);
			if (height > maxHeight)
			{
				height = maxHeight;
			}
			left = UIManager.GetMainFormScreen().Bounds.Left + UIManager.GetMainFormScreen().Bounds.Width - width - 16;
			base.Size = new Size(width, height);
			base.Location = new Point(left, top);
		}

		/// <summary>
		/// Any dialog key drops the remembered mouse press, so a selection made by keyboard reports
		/// null. Escape and Return both close the popup, and the key still reaches the base
		/// handler.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			lastMouseEvent = null;
			if (keyData == Keys.Escape)
			{
				Hide();
			}
			else if (keyData == Keys.Return)
			{
				Hide();
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Rebuilds the items between BeginUpdate and EndUpdate so the list redraws once. It stops
		/// after maxItems so the list matches the height PositionForm chose.
		/// </summary>
		private void FillList()
		{
			imageList.ColorDepth = ColorDepth.Depth24Bit;
			imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(256, 50));
			imageList.TransparentColor = Color.Transparent;
			listView.BeginUpdate();
			listView.Items.Clear();
			listView.LargeImageList = imageList;
			listView.SetIconSpacing(0, 4);
			int num = 0;
			foreach (RecentlySelectedSanitaryObject item in RecentSanitaryStore.RecentSanitaryObjects)
			{
				AddListItem(item);
				num++;
				if (num >= maxItems)
				{
					break;
				}
			}
			listView.EndUpdate();
		}

		private void AddListItem(RecentlySelectedSanitaryObject recentSanitary)
		{
			if (recentSanitary == null)
			{
				return;
			}
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Tag = recentSanitary;
			Image image = RecentSanitaryStore.RenderThumbnail(recentSanitary);
			imageList.Images.Add(image);
			// The thumbnail was just appended, so its index is the last one in the image list.
			int imageIndex = imageList.Images.Count - 1;
			listViewItem.ImageIndex = imageIndex;
			listView.Items.Add(listViewItem);
		}

		/// <summary>
		/// Does nothing when there are no recent objects, so an empty popup never opens. The list
		/// gets focus after filling, so a later loss of focus hides the popup again. Errors while
		/// filling are reported through ErrorManager instead of being thrown to the caller.
		/// </summary>
		public void ShowForm(Control frameEditor)
		{
			if (RecentSanitaryStore.RecentSanitaryObjects.Count != 0)
			{
				PositionForm();
				base.TopMost = true;
				listView.Scrollable = false;
				listView.GotFocus += OnListGotFocus;
				Show(frameEditor);
				try
				{
					if (base.Visible)
					{
						FillList();
						listView.Focus();
						// Scrolling is forced off again after filling, because the visible rows
						// are already limited by maxItems and the computed height.
						if (listView.Scrollable)
						{
							listView.Scrollable = false;
						}
					}
				}
				catch (Exception e)
				{
					ErrorManager.Report("SanitaryStackForm::ShowForm", e);
				}
			}
		}

		/// <summary>
		/// If the list takes focus while it is not visible, the main form is activated, unless it
		/// already has focus.
		/// </summary>
		private void OnListGotFocus(object sender, EventArgs e)
		{
			if (!listView.Visible && !Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.Focused)
			{
				Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.Activate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The 244x360 size set here is replaced by PositionForm each time the form is shown or
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			listView = new Priteza.Framework.Skin.Controls.ListViewEx();
			SuspendLayout();
			listView.BottomTextMargin = 1;
			listView.Dock = DockStyle.Fill;
			listView.Location = new System.Drawing.Point(0, 0);
			listView.NAImg = null;
			listView.Name = "m_listView";
			listView.Size = new System.Drawing.Size(244, 360);
			listView.TabIndex = 0;
			listView.TopImageMargin = 1;
			listView.UseCompatibleStateImageBehavior = false;
			base.ClientSize = new System.Drawing.Size(244, 360);
			base.Controls.Add(listView);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Name = "SanitaryStackForm";
			base.ShowInTaskbar = false;
			Text = "SanitaryStackForm";
			ResumeLayout(false);
		}
	}
}
