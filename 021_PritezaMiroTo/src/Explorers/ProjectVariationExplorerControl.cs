/*
 * Shows a document's room snapshots as thumbnails in a list view and lets the user create, apply,
 * delete, rename and re-thumbnail them through buttons, double-click, drag and a context menu.
 * Each action is handed to the ProjectVariationsDialog reached through SystemDialogController, and
 * the list and button states are rebuilt only when that call reports success. InitControl must be
 * called after construction to apply the skin and texts and to subscribe to variation,
 * document-close and theme events. Refreshes run only while the control is visible, and becoming
 * visible triggers a full rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.ProjectVariations;
using WPFControls.Explorers;
using AdvancedMenu = Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace Priteza.MiroTo.Explorers
{
	public class ProjectVariationExplorerControl : UserControl, IExplorer
	{
		private IContainer components;
		private SeparatedGroupBox m_panelTop;
		private AdvancedButton m_buttonApply;
		private AdvancedButton m_buttonDelete;
		private AdvancedButton m_buttonCreateNew;
		private ListViewEx m_listViewVariations;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem m_menuItemRename;
		private ToolStripMenuItem m_menuItemSelectPreview;
		private ToolStripMenuItem m_menuItemDelete;
		/// <summary>
		/// Upper bound for the image list size; only its Width is compared with the larger side of
		/// the first thumbnail, so a 400x300 thumbnail gives 256x256 while 200x150 stays 200x150.
		/// </summary>
		private Size m_thumbSize = new Size(256, 256);

		public ProjectVariationExplorerControl()
		{
			InitializeComponent();
			// Attached here so right-clicking the list opens the menu; contextMenu_Opening sets
			// which items are enabled.
			m_listViewVariations.ContextMenuStrip = contextMenu;
		}

		public ExplorerType Type => ExplorerType.ProjectVariation;

		public void InitControl()
		{
			Priteza.Framework.Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());

			m_buttonDelete.Text = FrameworkStrings.DELETE;
			m_buttonCreateNew.Text = FrameworkStrings.CREATE;
			m_buttonApply.Text = FrameworkStrings.APPLY;

			// These override the designer's selection colour and gradient percentage.
			m_listViewVariations.SelectedItemBackColor = Color.FromArgb(229, 229, 229);
			m_listViewVariations.GradientLightenPercentage = 55;

			_UpdateSkin();

			// Subscriptions use +=, so each further call to InitControl adds the handlers again.
			VariationsManager.CurrentProjectVariationInfoChanged += OnCurrentProjectVariationInfoChanged;
			Get.DocumentManager.OnCloseMainDocument += OnCloseMainDocument;

			Get.SkinManager.SkinThemeChanged += SkinThemeChanged;
		}

		protected bool IsExplorerInForm { get; set; }

		private void SkinThemeChanged(object sender, EventArgs e)
		{
			_UpdateSkin();
		}


		private void _UpdateSkin()
		{
			m_buttonCreateNew.Icon = Get.SkinManager.GetIconById(@"Main\AddItem.ico", 32);
			m_buttonDelete.Icon = Get.SkinManager.GetIconById(@"Main\DeleteItem.ico", 32);
			m_buttonApply.Icon = Get.SkinManager.GetIconById(@"Main\apply32.ico", 32);

			m_menuItemDelete.Image = Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 16).ToBitmap();
			m_menuItemRename.Image = Get.SkinManager.GetIconById(@"\Menu\rename.ico", 16)?.ToBitmap();

			AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(contextMenu);
		}

		/// <summary>
		/// Set while _UpdateListView rebuilds the list, so a call made during a rebuild returns at
		/// once instead of clearing the half-built list.
		/// </summary>
		bool m_bLocked = false;

		private void _UpdateListView()
		{
			if (m_bLocked)
			{
				return;
			}
			m_bLocked = true;

			m_listViewVariations.BeginUpdate();
			m_listViewVariations.Items.Clear();

			ImageList thumbList = new ImageList
			{
				ColorDepth = ColorDepth.Depth32Bit
			};

			int index = 0;

			SnapshotInfo tmpSnapInfo = VariationsDialog.GetCurrentSnapshotInfoToDisplay();

			bool firstSnap = false;
			foreach (RoomSnapshot rSnap in Get.Document.VariationsManager.RoomSnapshots)
			{
				// The image list size comes from the first snapshot only; ImageList scales every
				// later thumbnail to that size.
				if (!firstSnap)
				{
					Size picSize = new Size(rSnap.ThumbnailImage.Width, rSnap.ThumbnailImage.Height);
					if (Math.Max(picSize.Width, picSize.Height) > m_thumbSize.Width)
					{
						picSize = m_thumbSize;
					}

					thumbList.ImageSize = picSize;
					firstSnap = true;
				}

				// The entry for the document's current variation shows the thumbnail returned by
				// DrawSelectedEntry, which is how it is marked in the list.
				bool currItem = rSnap.Info == Get.Document.CurrentProjectVariationInfo;
				// The image index equals the item position because each snapshot adds exactly one
				// image; Tag holds the snapshot for the other handlers.
				ListViewItem item = new ListViewItem(rSnap.Name, index)
				{
					Tag = rSnap
				};

				Image image = rSnap.ThumbnailImage;
				Image imageOfCurr = currItem ? VariationsDialog.DrawSelectedEntry(image) : image;
				thumbList.Images.Add(imageOfCurr);
				m_listViewVariations.Items.Add(item);

				index++;
			}

			// Adds one untagged entry for the dialog's current snapshot info; other methods treat
			// a null Tag as the current variation, and its image is added only when it has a
			// thumbnail.
			if (tmpSnapInfo != null && Get.CurRoom != null)
			{
				ListViewItem listItem = new ListViewItem(tmpSnapInfo.Name, index);
				if (tmpSnapInfo.Thumbnail != null)
				{
					thumbList.Images.Add(VariationsDialog.DrawSelectedEntry(tmpSnapInfo.Thumbnail));
				}
				m_listViewVariations.Items.Add(listItem);
				index++;

				// With no room snapshots the size comes from this thumbnail, each side clamped to
				// 256 separately, so 300x200 becomes 256x200.
				if (!firstSnap && tmpSnapInfo.Thumbnail != null)
				{
					int width = Math.Min(256, tmpSnapInfo.Thumbnail.Width);
					int height = Math.Min(256, tmpSnapInfo.Thumbnail.Height);
					thumbList.ImageSize = new Size(width, height);
				}
			}

			m_listViewVariations.LargeImageList = thumbList;
			m_listViewVariations.SmallImageList = thumbList;

			m_listViewVariations.EndUpdate();
			m_bLocked = false;
		}

		/// <summary>
		/// With fewer than two items only New can be enabled, and only with an open room. Otherwise
		/// New is on and Delete follows any selection. A single tagged selection enables Apply and
		/// Delete only when it is not the current variation, and a single untagged selection
		/// disables Delete.
		/// </summary>
		private void _UpdateButtonsState()
		{
			int count = m_listViewVariations.Items.Count;
			if (count < 2)
			{
				m_buttonDelete.Enabled = false;
				m_buttonCreateNew.Enabled = Get.CurRoom != null;
				m_buttonApply.Enabled = false;
				return;
			}

			m_buttonCreateNew.Enabled = true;
			m_buttonApply.Enabled = false;

			int selected = m_listViewVariations.SelectedItems.Count;

			m_buttonDelete.Enabled = selected > 0;

			if (selected == 1)
			{
				object tag = m_listViewVariations.SelectedItems[0].Tag;
				if (tag != null)
				{
					RoomSnapshot snap = (RoomSnapshot)tag;
					m_buttonApply.Enabled = snap.Info != Get.Document.CurrentProjectVariationInfo;
					m_buttonDelete.Enabled = m_buttonApply.Enabled;
					return;
				}

				m_buttonDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Ignored while hidden; OnVisibleChanged rebuilds everything when the control is shown
		/// again.
		/// </summary>
		private void OnCurrentProjectVariationInfoChanged()
		{
			if (Visible)
			{
				_UpdateListView();
				_UpdateButtonsState();
			}
		}

		private void m_buttonCreateNew_Click(object sender, EventArgs e)
		{
			AddNewSnapshot();
		}

		private void m_buttonDelete_Click(object sender, EventArgs e)
		{
			_deleteSelectedSnapshot();
		}

		private void m_buttonApply_Click(object sender, EventArgs e)
		{
			_applySelectedSnapshot();
		}

		private void m_listViewVariations_SelectedIndexChanged(object sender, EventArgs e)
		{
			_UpdateButtonsState();
		}

		private void m_listViewVariations_DoubleClick(object sender, EventArgs e)
		{

			// Applies the first selected snapshot unless no room is open, nothing is selected, or
			// the selection includes the current or untagged entry.
			if (Get.CurRoom != null)
			{
				if (_isCurrentSelectedVariant())
				{
					return;
				}

				List<RoomSnapshot> snaps = _getSelectedSnapshots();
				if (snaps.Count == 0)
				{
					return;
				}

				if (VariationsDialog.ApplySnapshot(snaps[0]))
				{
					_UpdateButtonsState();
				}
			}
		}

		private void OnCloseMainDocument()
		{
			// After clearing, the item count is below two, so the button update disables Delete
			// and Apply.
			m_listViewVariations.Items.Clear();
			if (Visible)
				_UpdateButtonsState();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				_UpdateListView();
				_UpdateButtonsState();
			}
		}

		private void m_listViewVariations_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only a single selected, tagged snapshot that is not the current variation can be
			// dragged; its thumbnail and the snapshot are passed with a Link effect.
			if (!(e.Item is ListViewItem))
			{
				return;
			}

			if (m_listViewVariations.SelectedItems.Count != 1)
			{
				return;
			}

			RoomSnapshot snap = (e.Item as ListViewItem).Tag as RoomSnapshot;
			if (snap == null || snap.Info == Get.Document.CurrentProjectVariationInfo)
			{
				return;
			}

			PictureDragDrop.DoDragDrop(snap.ThumbnailImage, snap, DragDropEffects.Link);
		}

		public void AddNewSnapshot()
		{
			// The list is rebuilt only when the dialog reports that a snapshot was added.
			using (new WaitCursor())
			{
				if (VariationsDialog._ExecAddNewSnapshot())
				{
					_UpdateListView();
					_UpdateButtonsState();
				}
			}
		}

		private void _selectNamedSnaphot(string name)
		{
			// Selects the first item whose name matches case-insensitively; the untagged entry is
			// matched by the current variation's name.
			m_listViewVariations.SelectedItems.Clear();
			foreach (ListViewItem item in m_listViewVariations.Items)
			{
				RoomSnapshot snap = (RoomSnapshot)item.Tag;
				string snaphotName = (snap == null) ? Priteza.Framework.Get.Document.CurrentProjectVariationInfo.Name : snap.Name;

				if (string.Compare(snaphotName, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					item.Selected = true;
					break;
				}
			}
		}

		private void _applySelectedSnapshot()
		{
			if (Get.CurRoom != null)
			{
				if (_isCurrentSelectedVariant())
				{
					return;
				}

				List<RoomSnapshot> snaps = _getSelectedSnapshots();
				if (snaps.Count == 0)
				{
					return;
				}

				// Only the buttons are refreshed here; the list is not rebuilt by this method.
				if (VariationsDialog.ApplySnapshot(snaps[0]))
				{
					_UpdateButtonsState();
				}
			}
		}

		private void _deleteSelectedSnapshot()
		{
			if (m_listViewVariations?.SelectedItems == null)
			{
				return;
			}

			bool isCurrentVariantSelected = _isCurrentSelectedVariant();

			List<RoomSnapshot> snaps;

			// A lone selection of the current entry passes a null list with the flag set;
			// otherwise the selected snapshots are passed, with null entries for untagged items.
			if (isCurrentVariantSelected && m_listViewVariations.SelectedItems.Count == 1)
			{
				snaps = null;
			}
			else
			{
				snaps = _getSelectedSnapshots();
			}

			if (VariationsDialog.DeleteSnapshots(isCurrentVariantSelected, snaps))
			{
				_UpdateListView();
				_UpdateButtonsState();
			}
		}

		private ProjectVariationsDialog VariationsDialog => SystemDialogController.Instance.ProjectVariationsDialog;

		/// <summary>
		/// Returns true when any selected item is untagged or matches the document's current
		/// variation, and false for an empty selection.
		/// </summary>
		private bool _isCurrentSelectedVariant()
		{
			if (m_listViewVariations?.SelectedItems == null)
			{
				return false;
			}

			SnapshotInfo info = Get.Document.CurrentProjectVariationInfo;

			foreach (ListViewItem item in m_listViewVariations.SelectedItems)
			{
				RoomSnapshot snap = item.Tag as RoomSnapshot;
				if (snap == null)
				{
					return true;
				}
				if (snap.Info == info)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the selection order and adds null for items whose Tag is not a RoomSnapshot.
		/// </summary>
		private List<RoomSnapshot> _getSelectedSnapshots()
		{
			List<RoomSnapshot> result = new List<RoomSnapshot>();
			foreach (ListViewItem item in m_listViewVariations.SelectedItems)
			{
				RoomSnapshot snap = item.Tag as RoomSnapshot;
				result.Add(snap);
			}
			return result;
		}

		/// <summary>
		/// With no selection the snapshot is looked up by the current variation's name; with one
		/// selected its Tag is used, and an untagged entry yields null. More than one selection
		/// does nothing.
		/// </summary>
		private void _selectPreview()
		{
			int selected = m_listViewVariations.SelectedItems.Count;
			if (selected > 1)
			{
				return;
			}

			object selsnap = (selected == 0) ? Get.Document.VariationsManager.GetSnapshotByName(Get.Document.CurrentProjectVariationInfo.Name) : m_listViewVariations.SelectedItems[0].Tag;

			if (VariationsDialog.UpdateSnapshotThumbnail(selsnap as RoomSnapshot))
			{
				_UpdateListView();
			}
		}

		/// <summary>
		/// A null or empty name from the dialog leaves the list unchanged; otherwise the list is
		/// rebuilt and the renamed entry selected again.
		/// </summary>
		private void _renameSnapshot()
		{
			string newSnaphotName = VariationsDialog.ShowNameSelectorDialog(_getSelectedSnapshots());
			if (!string.IsNullOrEmpty(newSnaphotName))
			{
				_UpdateListView();
				_selectNamedSnaphot(newSnaphotName);
			}
		}

		public void ShowExplorer()
		{
			Visible = true;
			BringToFront();
			// Setting Visible raises OnVisibleChanged, which rebuilds the list; Update then paints
			// at once.
			Update();
		}

		public void HideExplorer()
		{
			Visible = false;
		}

		public void SetExplorerInForm(bool value)
		{
			IsExplorerInForm = true;
		}

		private void m_menuItemRename_Click(object sender, EventArgs e)
		{
			_renameSnapshot();
		}

		private void m_menuItemSelectPreview_Click(object sender, EventArgs e)
		{
			_selectPreview();
		}

		private void m_menuItemDelete_Click(object sender, EventArgs e)
		{
			_deleteSelectedSnapshot();
		}

		/// <summary>
		/// Delete mirrors the Delete button, so it depends on _UpdateButtonsState having run. With
		/// fewer than two items, Rename and Select preview follow whether a room is open. Otherwise
		/// Rename needs exactly one selection, and Select preview needs either none or one entry
		/// that is untagged or current.
		/// </summary>
		private void contextMenu_Opening(object sender, CancelEventArgs e)
		{
			m_menuItemDelete.Enabled = m_buttonDelete.Enabled;

			int snapCount = m_listViewVariations.Items.Count;
			if (snapCount < 2)
			{
				bool room = Get.CurRoom != null;
				m_menuItemRename.Enabled = room;
				m_menuItemSelectPreview.Enabled = room;
				return;
			}

			int selected = m_listViewVariations.SelectedItems.Count;
			m_menuItemRename.Enabled = selected == 1;
			m_menuItemSelectPreview.Enabled = selected == 0;
			if (selected == 1)
			{
				if (m_listViewVariations.SelectedItems[0].Tag == null)
				{
					m_menuItemSelectPreview.Enabled = true;
				}
				else
				{
					RoomSnapshot snap = (RoomSnapshot)m_listViewVariations.SelectedItems[0].Tag;
					m_menuItemSelectPreview.Enabled = snap.Info == Get.Document.CurrentProjectVariationInfo;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Three 80-pixel buttons are docked left in a 72-pixel top panel and the list fills the
		/// rest; InitControl later replaces the button texts and list colours set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelTop = new Priteza.Framework.Skin.Controls.SeparatedGroupBox();
			this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCreateNew = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_listViewVariations = new Priteza.Framework.Skin.Controls.ListViewEx();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemRename = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemSelectPreview = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_panelTop.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelTop
			// 
			this.m_panelTop.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Outside;
			this.m_panelTop.Controls.Add(this.m_buttonApply);
			this.m_panelTop.Controls.Add(this.m_buttonDelete);
			this.m_panelTop.Controls.Add(this.m_buttonCreateNew);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(250, 72);
			this.m_panelTop.TabIndex = 0;
			this.m_panelTop.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			// 
			// m_buttonApply
			// 
			this.m_buttonApply.ActiveTextColor = false;
			this.m_buttonApply.AdvancedMode = false;
			this.m_buttonApply.AutoCheck = false;
			this.m_buttonApply.AutoScaleIcon = false;
			this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonApply.Checked = false;
			this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonApply.Description = "";
			this.m_buttonApply.DisabledIcon = null;
			this.m_buttonApply.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonApply.Icon = null;
			this.m_buttonApply.IconMouseDown = null;
			this.m_buttonApply.IconMouseOver = null;
			this.m_buttonApply.Id = null;
			this.m_buttonApply.IgnoreSkin = false;
			this.m_buttonApply.Location = new System.Drawing.Point(160, 0);
			this.m_buttonApply.Name = "m_buttonApply";
			this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonApply.ShowDialogIndicator = false;
			this.m_buttonApply.ShowSettingsIndicator = false;
			this.m_buttonApply.Size = new System.Drawing.Size(80, 72);
			this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Light;
			this.m_buttonApply.TabIndex = 8;
			this.m_buttonApply.Text = "Apply";
			this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonApply.TextAntiAlias = false;
			this.m_buttonApply.TextOffset = 0;
			this.m_buttonApply.UseOverline = false;
			this.m_buttonApply.UseRightLine = false;
			this.m_buttonApply.UseVisualStyleBackColor = true;
			this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
			// 
			// m_buttonDelete
			// 
			this.m_buttonDelete.ActiveTextColor = false;
			this.m_buttonDelete.AdvancedMode = false;
			this.m_buttonDelete.AutoCheck = false;
			this.m_buttonDelete.AutoScaleIcon = false;
			this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonDelete.Checked = false;
			this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonDelete.Description = "";
			this.m_buttonDelete.DisabledIcon = null;
			this.m_buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonDelete.Icon = null;
			this.m_buttonDelete.IconMouseDown = null;
			this.m_buttonDelete.IconMouseOver = null;
			this.m_buttonDelete.Id = null;
			this.m_buttonDelete.IgnoreSkin = false;
			this.m_buttonDelete.Location = new System.Drawing.Point(80, 0);
			this.m_buttonDelete.Name = "m_buttonDelete";
			this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonDelete.ShowDialogIndicator = false;
			this.m_buttonDelete.ShowSettingsIndicator = false;
			this.m_buttonDelete.Size = new System.Drawing.Size(80, 72);
			this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Light;
			this.m_buttonDelete.TabIndex = 7;
			this.m_buttonDelete.Text = "Delete";
			this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonDelete.TextAntiAlias = false;
			this.m_buttonDelete.TextOffset = 0;
			this.m_buttonDelete.UseOverline = false;
			this.m_buttonDelete.UseRightLine = false;
			this.m_buttonDelete.UseVisualStyleBackColor = true;
			this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
			// 
			// m_buttonCreateNew
			// 
			this.m_buttonCreateNew.ActiveTextColor = false;
			this.m_buttonCreateNew.AdvancedMode = false;
			this.m_buttonCreateNew.AutoCheck = false;
			this.m_buttonCreateNew.AutoScaleIcon = false;
			this.m_buttonCreateNew.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCreateNew.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCreateNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCreateNew.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCreateNew.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCreateNew.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCreateNew.Checked = false;
			this.m_buttonCreateNew.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCreateNew.Description = "";
			this.m_buttonCreateNew.DisabledIcon = null;
			this.m_buttonCreateNew.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonCreateNew.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonCreateNew.Icon = null;
			this.m_buttonCreateNew.IconMouseDown = null;
			this.m_buttonCreateNew.IconMouseOver = null;
			this.m_buttonCreateNew.Id = null;
			this.m_buttonCreateNew.IgnoreSkin = false;
			this.m_buttonCreateNew.Location = new System.Drawing.Point(0, 0);
			this.m_buttonCreateNew.Name = "m_buttonCreateNew";
			this.m_buttonCreateNew.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCreateNew.ShowDialogIndicator = false;
			this.m_buttonCreateNew.ShowSettingsIndicator = false;
			this.m_buttonCreateNew.Size = new System.Drawing.Size(80, 72);
			this.m_buttonCreateNew.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Light;
			this.m_buttonCreateNew.TabIndex = 6;
			this.m_buttonCreateNew.Text = "New";
			this.m_buttonCreateNew.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCreateNew.TextAntiAlias = false;
			this.m_buttonCreateNew.TextOffset = 0;
			this.m_buttonCreateNew.UseOverline = false;
			this.m_buttonCreateNew.UseRightLine = false;
			this.m_buttonCreateNew.UseVisualStyleBackColor = true;
			this.m_buttonCreateNew.Click += new System.EventHandler(this.m_buttonCreateNew_Click);
			// 
			// m_listViewVariations
			// 
			this.m_listViewVariations.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_listViewVariations.BottomTextMargin = 1;
			this.m_listViewVariations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewVariations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_listViewVariations.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_listViewVariations.GradientLightenPercentage = 50;
			this.m_listViewVariations.HideSelectionAdvanced = true;
			this.m_listViewVariations.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
			this.m_listViewVariations.Location = new System.Drawing.Point(0, 72);
			this.m_listViewVariations.NAImg = null;
			this.m_listViewVariations.Name = "m_listViewVariations";
			this.m_listViewVariations.SelectedItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_listViewVariations.SelectedItemTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_listViewVariations.ShadowHeight = 4;
			this.m_listViewVariations.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
			this.m_listViewVariations.ShadowWidth = 4;
			this.m_listViewVariations.Size = new System.Drawing.Size(250, 298);
			this.m_listViewVariations.TabIndex = 1;
			this.m_listViewVariations.TopImageMargin = 1;
			this.m_listViewVariations.UseCompatibleStateImageBehavior = false;
			this.m_listViewVariations.SelectedIndexChanged += new System.EventHandler(this.m_listViewVariations_SelectedIndexChanged);
			this.m_listViewVariations.DoubleClick += new System.EventHandler(this.m_listViewVariations_DoubleClick);
			this.m_listViewVariations.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_listViewVariations_ItemDrag);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemRename,
            this.m_menuItemSelectPreview,
            this.m_menuItemDelete});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(150, 70);
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			// 
			// m_menuItemRename
			// 
			this.m_menuItemRename.Name = "m_menuItemRename";
			this.m_menuItemRename.Size = new System.Drawing.Size(149, 22);
			this.m_menuItemRename.Text = "Rename";
			this.m_menuItemRename.Click += new System.EventHandler(this.m_menuItemRename_Click);
			// 
			// m_menuItemSelectPreview
			// 
			this.m_menuItemSelectPreview.Name = "m_menuItemSelectPreview";
			this.m_menuItemSelectPreview.Size = new System.Drawing.Size(149, 22);
			this.m_menuItemSelectPreview.Text = "Select preview";
			this.m_menuItemSelectPreview.Click += new System.EventHandler(this.m_menuItemSelectPreview_Click);
			// 
			// m_menuItemDelete
			// 
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Size = new System.Drawing.Size(149, 22);
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.Click += new System.EventHandler(this.m_menuItemDelete_Click);
			// 
			// ProjectVariationExplorerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_listViewVariations);
			this.Controls.Add(this.m_panelTop);
			this.Name = "ProjectVariationExplorerControl";
			this.Size = new System.Drawing.Size(250, 370);
			this.m_panelTop.ResumeLayout(false);
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
