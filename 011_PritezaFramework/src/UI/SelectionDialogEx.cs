/*
 * Implements a file-picking dialog with a folder tree on the left and an image list of files on
 * the right. Subclasses supply the root path, file extension, display names and the create, copy
 * and paste actions through virtual hooks. Selecting a tree node runs OnGroupChanged and then
 * FillListView, which lists matching files in that folder, each with a same-named .jpg preview.
 * Selecting an item stores a path relative to GetPath in _resultFileName, which FormResult keeps
 * when the dialog closes. The ShowDialog overloads call InitDialog first so an existing file can
 * be preselected; special tree nodes swap the list for an STSpecialControl.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Specialized;
using Priteza.Framework.Skin.Controls;
using System.Collections.Generic;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.Network;

namespace Priteza.Framework.UI
{
	public class SelectionDialogEx : StandardDialog
	{
		#region members

		protected ImageListView m_listView;
		protected FoldersTreeControl m_foldersTreeControl;
		protected Splitter m_splitter;
		protected List<TreeNode> m_readOnlyNodes = new List<TreeNode>();
		protected ContextMenuStrip m_contextMenu;
		private ToolStripMenuItem m_menuItemDelete;
		private ToolStripMenuItem m_menuItemCreate;
		private ToolStripMenuItem m_menuItemCopy;
		private ToolStripMenuItem m_menuItemPaste;
		private AdvancedButton m_buttonDelete;
		private AdvancedButton m_buttonCreate;
		private AdvancedPanel m_panelDetails;
		private IContainer components;
		private Icon m_iconLogo;

		/// <summary>
		/// Backing field for EnableSpecialItems; it is copied into the tree control and reset to
		/// false each time the dialog is hidden.
		/// </summary>
		private bool m_enableSpecialItems;
		/// <summary>
		/// Path relative to GetPath, such as "Wood\Oak.mat". It is null when nothing is chosen,
		/// when the requested file is missing, or after a delete.
		/// </summary>
		private string _resultFileName;

		/// <summary>
		/// Control shown over the list while a special node is selected; FreeSpecialControl removes
		/// it before each refill of the list.
		/// </summary>
		private STSpecialControl _specialControl;
		#endregion

		#region constructors / destructors

		public SelectionDialogEx()
		{
			InitializeComponent();

			// The buttons and tree images are resized only when the DPI factor is not 1. InitForm
			// later replaces the tree image size with GetGroupImageSize.
			if (DpiCompensateHelper.GetDpiFactor() != 1)
			{
				m_buttonDelete.Size = DpiCompensateHelper.CompensateDpi(new Size(74, 74));
				m_foldersTreeControl.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));
			}
		}

		public INetworkItemWorker NetworkItemWorker { get; set; }

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region controls generation

		/// <summary>
		/// The Delete and Create buttons are built here but not put on the form; InitForm adds them
		/// to BottomPanel only when their Show flags allow it. The SetChildIndex calls leave the
		/// list view at index 0 and the tree last. Docking handles the highest index first, so the
		/// tree, splitter and details panel take their edges and the list fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			m_listView = new Priteza.Framework.Skin.Controls.ImageListView();
			m_contextMenu = new ContextMenuStrip();
			m_menuItemDelete = new AdvancedToolStripMenuItem();
			m_menuItemCreate = new AdvancedToolStripMenuItem();
			m_menuItemCopy = new AdvancedToolStripMenuItem();
			m_menuItemPaste = new AdvancedToolStripMenuItem();
			m_foldersTreeControl = new Priteza.Framework.Skin.Controls.FoldersTreeControl();
			m_splitter = new Splitter();
			m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_buttonCreate = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_panelDetails = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			SuspendLayout();

			//
			// ListView of images
			//
			m_listView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
			m_listView.AllowColumnReorder = false;
			m_listView.AscendingSortedImg = null;
			m_listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_listView.ContextMenuStrip = m_contextMenu;
			m_listView.CorruptImg = null;
			m_listView.DescendingSortedImg = null;
			m_listView.Dock = System.Windows.Forms.DockStyle.Fill;
			m_listView.EditMode = false;
			m_listView.FullRowSelect = false;
			m_listView.HideSelectionAdvanced = true;
			m_listView.LabelEdit = false;
			m_listView.LoadingImg = null;
			m_listView.Location = new System.Drawing.Point(234, 0);
			m_listView.MultiSelect = false;
			m_listView.NAImg = null;
			m_listView.Name = "m_listView";
			m_listView.ShowProgressBar = true;
			m_listView.Size = new System.Drawing.Size(566, 488);
			m_listView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
			m_listView.Sorted = System.Windows.Forms.SortOrder.None;
			m_listView.SortedColumn = -1;
			m_listView.Sorting = System.Windows.Forms.SortOrder.None;
			m_listView.TabIndex = 7;
			m_listView.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.LargeIcon;
			m_listView.SelectedIndexChanged += new System.EventHandler( this.m_listView_SelectedIndexChanged );
			m_listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler( this.m_listView_ItemDrag );
			m_listView.DoubleClick += new System.EventHandler( this.m_listView_DoubleClick );
			m_listView.Resize += new System.EventHandler( this.m_listView_Resize );

			//
			// context of objects
			//
			m_contextMenu.Name = "m_contextMenu";
			m_contextMenu.Items.AddRange( new ToolStripItem[] { m_menuItemCopy, m_menuItemPaste, m_menuItemDelete, m_menuItemCreate } );
			m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler( this.m_contextMenu_Opening );

			//
			// menu item delete
			//
			m_menuItemDelete.ShortcutKeys = Keys.Delete;
			m_menuItemDelete.Name = "m_menuItemDelete";
			m_menuItemDelete.Text = "";
			m_menuItemDelete.Click += new EventHandler( this.m_menuItemDelete_Click );

			//
			// create menu item
			//
			m_menuItemCreate.Name = "m_menuItemCreate";
			m_menuItemCreate.Text = "";
			m_menuItemCreate.Click += new EventHandler( this.m_menuItemCreate_Click );

			m_menuItemCopy.Name = "m_menuItemCopy";
			m_menuItemCopy.Text = "";
			m_menuItemCopy.Click += new EventHandler( this.m_menuItemCopy_Click );

			//
			// paste menu item
			//
			m_menuItemPaste.Name = "m_menuItemPaste";
			m_menuItemPaste.Text = "";
			m_menuItemPaste.Click += new EventHandler( this.m_menuItemPaste_Click );

			//
			// folders tree control
			//
			m_foldersTreeControl.AllowDrop = true;
			m_foldersTreeControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
			m_foldersTreeControl.CurrentFolderPath = "";
			m_foldersTreeControl.Dock = System.Windows.Forms.DockStyle.Left;
			m_foldersTreeControl.EnableSpecialItems = false;
			m_foldersTreeControl.ImageSize = new System.Drawing.Size( 16, 16 );
			m_foldersTreeControl.Location = new System.Drawing.Point( 0, 0 );
			m_foldersTreeControl.MinimumSize = new System.Drawing.Size( 160, 0 );
			m_foldersTreeControl.Name = "m_foldersTreeControl";
			m_foldersTreeControl.NetworkFolderWorker = null;
			m_foldersTreeControl.NewFolderName = "New folder";
			m_foldersTreeControl.RootPath = "";
			m_foldersTreeControl.ShowRootNode = false;
			m_foldersTreeControl.ShowToolbar = true;
			m_foldersTreeControl.Size = new System.Drawing.Size( 230, 560 );
			m_foldersTreeControl.TabIndex = 8;
			m_foldersTreeControl.AfterSelect += new EventHandler( this.m_foldersTreeControl_AfterSelect );

			//
			// splitter
			//
			m_splitter.Location = new System.Drawing.Point( 230, 0 );
			m_splitter.MinExtra = 300;
			m_splitter.MinSize = 160;
			m_splitter.Name = "m_splitter";
			m_splitter.Size = new System.Drawing.Size( 2, 560 );
			m_splitter.TabIndex = 11;
			m_splitter.TabStop = false;

			//
			// button: delete object
			//
			m_buttonDelete.AdvancedMode = false;
			m_buttonDelete.AutoCheck = false;
			m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
			m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
			m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonDelete.Checked = false;
			m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 168 ) ), ( (System.Byte)( 155 ) ), ( (System.Byte)( 140 ) ) );
			m_buttonDelete.Description = "";
			m_buttonDelete.DisabledIcon = null;
			m_buttonDelete.Dock = System.Windows.Forms.DockStyle.Right;
			m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb( ( (System.Byte)( 233 ) ), ( (System.Byte)( 229 ) ), ( (System.Byte)( 224 ) ) );
			m_buttonDelete.Icon = null;
			m_buttonDelete.IconMouseDown = null;
			m_buttonDelete.IconMouseOver = null;
			m_buttonDelete.Location = new System.Drawing.Point( 190, 6 );
			m_buttonDelete.Name = "m_buttonDelete";
			m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
			m_buttonDelete.ShowDialogIndicator = false;
			m_buttonDelete.ShowSettingsIndicator = false;
			m_buttonDelete.Size = new System.Drawing.Size( 72, 72 );
			m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			m_buttonDelete.TabIndex = 3;
			m_buttonDelete.Text = "Delete";
			m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_buttonDelete.TextAntiAlias = false;
			m_buttonDelete.TextOffset = 0;
			m_buttonDelete.UseVisualStyleBackColor = false;
			m_buttonDelete.Click += new EventHandler( this.m_buttonDelete_Click );

			//
			// button: add new object
			//
			m_buttonCreate.AdvancedMode = false;
			m_buttonCreate.AutoCheck = false;
			m_buttonCreate.BackColor = System.Drawing.Color.Transparent;
			m_buttonCreate.BackColorGradient = System.Drawing.Color.White;
			m_buttonCreate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			m_buttonCreate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			m_buttonCreate.BottomColorGradient = System.Drawing.Color.Empty;
			m_buttonCreate.Checked = false;
			m_buttonCreate.DarkShadeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 168 ) ), ( (System.Byte)( 155 ) ), ( (System.Byte)( 140 ) ) );
			m_buttonCreate.Description = "";
			m_buttonCreate.DisabledIcon = null;
			m_buttonCreate.Dock = System.Windows.Forms.DockStyle.Right;
			m_buttonCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			m_buttonCreate.ForeColorGradient = System.Drawing.Color.FromArgb( ( (System.Byte)( 233 ) ), ( (System.Byte)( 229 ) ), ( (System.Byte)( 224 ) ) );
			m_buttonCreate.Icon = null;
			m_buttonCreate.IconMouseDown = null;
			m_buttonCreate.IconMouseOver = null;
			m_buttonCreate.Location = new System.Drawing.Point( 292, 6 );
			m_buttonCreate.Name = "m_buttonCreate";
			m_buttonCreate.Orientation = System.Windows.Forms.Orientation.Horizontal;
			m_buttonCreate.ShowDialogIndicator = false;
			m_buttonCreate.ShowSettingsIndicator = false;
			m_buttonCreate.Size = new System.Drawing.Size( 72, 72 );
			m_buttonCreate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			m_buttonCreate.TabIndex = 3;
			m_buttonCreate.Text = "Create";
			m_buttonCreate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_buttonCreate.TextAntiAlias = false;
			m_buttonCreate.TextOffset = 0;
			m_buttonCreate.UseVisualStyleBackColor = false;
			m_buttonCreate.Click += new EventHandler( this.m_buttonCreate_Click );

			//
			// panel: object detail
			//
			m_panelDetails.BackColor = System.Drawing.Color.Transparent;
			m_panelDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_panelDetails.Location = new System.Drawing.Point( 234, 488 );
			m_panelDetails.Name = "m_panelDetails";
			m_panelDetails.Size = new System.Drawing.Size( 566, 72 );
			m_panelDetails.TabIndex = 12;
			m_panelDetails.Visible = false;

			//
			// dialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size( 800, 560 );
			Controls.Add( m_listView );
			Controls.Add( m_panelDetails );
			Controls.Add( m_splitter );
			Controls.Add( m_foldersTreeControl );
			Name = "SelectionDialogEx";
			Text = "";
			this.Controls.SetChildIndex( this.m_foldersTreeControl, 0 );
			this.Controls.SetChildIndex( this.m_splitter, 0 );
			this.Controls.SetChildIndex( this.m_panelDetails, 0 );
			this.Controls.SetChildIndex( this.m_listView, 0 );
			ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// The background is set before base.OnLoad. The tree is filled only at run time, not in
		/// the designer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			BackColor = System.Drawing.Color.White;

			base.OnLoad(e);
			if (DesignMode)
				return;
			m_foldersTreeControl.Fill();
		}

		/// <summary>
		/// Showing the dialog refills the list, so files added while it was hidden appear. Hiding
		/// it turns special items off, so callers must enable them again before the next show, and
		/// stops the list's loading thread.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && !DesignMode)
			{
				Get.UIManager.RaiseDialogShown();
				
				FillListView();
			}
			if (!Visible) {
				EnableSpecialItems = false;
				m_listView.StopThread();
			}
		}

		void m_listView_Resize(object sender, EventArgs e)
		{
			OnFormResize();
		}

		#region initialization
		/// <summary>
		/// The tree setup runs in a try block: if a subclass's GetPath or image-size hook throws,
		/// the error is reported and the rest of the setup still runs. Create sits 8 px right of
		/// Delete; with a 72 px Delete button at x=6, Create lands at 6+72+8=86.
		/// </summary>
		protected override void InitForm() {
			base.InitForm();
			UIManager.ResizeFormToScreen(this, 30);
			m_buttonDelete.Location = new System.Drawing.Point( 6, 6 );
			m_buttonDelete.ForeColor = ColorSchema.FontColor;
			m_buttonCreate.Location = new System.Drawing.Point( m_buttonDelete.Location.X + m_buttonDelete.Width + 8, 6 );
			m_buttonCreate.ForeColor = ColorSchema.FontColor;
			if (ShowDeleteButton) {
				BottomPanel.Controls.Add(m_buttonDelete);
				BottomPanel.Controls.SetChildIndex(m_buttonDelete, 0);
			}
			if (ShowCreateButton)
			{
				BottomPanel.Controls.Add(m_buttonCreate);
				BottomPanel.Controls.SetChildIndex(m_buttonCreate, 0);
			}
			m_menuItemDelete.Visible = ShowDeleteButton;
			m_menuItemCreate.Visible = ShowCreateButton;
			m_menuItemCopy.Visible = ShowCopyItem && m_listView.SelectedItem != null;
			m_menuItemPaste.Visible = ShowPasteItem;
			m_menuItemCopy.Text = FrameworkStrings.COPY;
			m_menuItemPaste.Text = FrameworkStrings.PASTE;
			m_menuItemDelete.Text = FrameworkStrings.DELETE;
			m_menuItemCreate.Text = CreateItemText + "...";
			m_buttonDelete.Text = FrameworkStrings.DELETE;
			m_buttonCreate.Text = CreateItemText + "...";

			try
			{
				m_foldersTreeControl.RootPath = GetPath();
				m_foldersTreeControl.ImageSize = GetGroupImageSize();
				m_foldersTreeControl.CurrentFolderPath = CurrentFolder;
				m_foldersTreeControl.TranslateName = TranslateFileName;
				m_foldersTreeControl.EnableSpecialItems = EnableSpecialItems;
				m_listView.InitStandardImages();
				m_listView.SetLargeImageSize(GetListImageSize());
			}
			catch (Exception exc)
			{
				ErrorManager.Report("SelectionDialog::InitForm", "", exc);
			}

			m_foldersTreeControl.ShowToolbar = ShowCreateDeleteFolderButtons;
			UpdateVisibility();
			m_splitter.SendToBack();
			// Sent to the back after the splitter, so the tree is docked first against the left
			// edge and the splitter sits beside it.
			m_foldersTreeControl.SendToBack();
			m_menuItemDelete.Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenu);
			OnFormResize();
		}

		/// <summary>
		/// The logo icon is stored in m_iconLogo; no other code in this class reads it.
		/// </summary>
		protected override void InitSkinResources()
		{
			base.InitSkinResources();
			m_buttonDelete.Icon = Get.SkinManager.GetIconById("Main\\TextureDelete.ico", 32);
			m_buttonCreate.Icon = Get.SkinManager.GetIconById("Main\\addItem24.ico", 32);
			m_iconLogo = Get.SkinManager.GetIconById("Main\\PritezaLogo.ico", 32);
			m_panelDetails.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
		}

		/// <summary>
		/// Base label for the Create button and menu item; InitForm appends "..." to it.
		/// </summary>
		protected virtual string CreateItemText { get { return FrameworkStrings.CREATE; } }

		protected virtual Size GetGroupImageSize()
		{
			return DpiCompensateHelper.CompensateDpi(new Size(24, 24));
		}

		protected virtual Size GetListImageSize()
		{
			return DpiCompensateHelper.CompensateDpi(new Size(100, 100));
		}

		/// <summary>
		/// Subclasses return the extension without a dot, because callers prepend "." or "*." to
		/// it.
		/// </summary>
		protected virtual string GetFileExtension()
		{
			return string.Empty;
		}

		/// <summary>
		/// An item whose file name, with the extension removed, matches this value
		/// case-insensitively is put at the top of the list.
		/// </summary>
		protected virtual string GetFirstItemName()
		{
			return string.Empty;
		}

		protected virtual string GetFirstFolderPath()
		{
			return string.Empty;
		}

		public string CurrentFolder
		{
			get { return m_foldersTreeControl.CurrentFolderPath; }
			// Assigning null falls back to GetDafaultFolder.
			set { m_foldersTreeControl.CurrentFolderPath = value ?? GetDafaultFolder(); }
		}

		protected virtual string GetDafaultFolder()
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns the directory part of a relative file path; for example "Wood\Oak.mat" gives
		/// "Wood". A null or empty name gives the default folder.
		/// </summary>
		protected string GetFileFolder(string filename)
		{
			if (!string.IsNullOrEmpty(filename))
				return Path.GetDirectoryName(filename);
			return GetDafaultFolder();
		}
		#endregion initialization

		/// <summary>
		/// Rebuilds the list for the selected tree node. With GetPath "C:\Lib", group "Wood" and
		/// extension "mat", it searches C:\Lib\Wood\*.mat and turns "Oak.mat" into an item named
		/// "Oak" with preview C:\Lib\Wood\Oak.jpg.
		/// </summary>
		protected virtual void FillListView()
		{
			if (m_foldersTreeControl.SelectedNode == null)
			{
				m_listView.ClearInnerList();
				UpdateVisibility();
				return;
			}
			// The loading thread is stopped before the items are cleared.
			m_listView.StopThread();

			string groupName;
			string fileExtension = GetFileExtension();
			m_listView.ClearItems();

			string firstItemName = GetFirstItemName();
			bool hasFirst = false;
			if (firstItemName != string.Empty)
			{
				firstItemName = System.IO.Path.GetFileNameWithoutExtension(firstItemName);
				hasFirst = true;
			}
			FreeSpecialControl();

			if (m_foldersTreeControl.SelectedNode != null)
			{
				groupName = GetGroupName();
				// A special node shows its own control and returns, leaving the list empty.
				if (EnableSpecialItems && m_foldersTreeControl.SpecialNodes.Contains(m_foldersTreeControl.SelectedNode))
				{
					CreateSpecialControl(m_foldersTreeControl.SelectedNode);
					return;
				}

				if (!m_listView.Visible)
					m_listView.Visible = true;
				string path = System.IO.Path.Combine(GetPath(), groupName);
				// A missing folder returns before Refresh and UpdateVisibility, so the list stays
				// empty.
				if (!System.IO.Directory.Exists(path))
					return;
				string[] files = System.IO.Directory.GetFiles(path, "*." + fileExtension);
				foreach (string file in files)
				{
					string fileName = System.IO.Path.GetFileNameWithoutExtension(file);
					ImageListViewItem item = new ImageListViewItem(TranslateFileName(fileName),
					                                               fileName,
					                                               file.Replace("." + fileExtension, ".jpg"));
					bool isFirst = hasFirst && string.Compare(fileName, firstItemName, true) == 0;
					if (isFirst)
						m_listView.Items.Insert(0, item);
					else
						m_listView.Items.Add(item);
					// Reselects the previous result by comparing full paths case-insensitively. A
					// matching first item sits at index 0; any other item was just appended, so it
					// is the last one.
					if (!string.IsNullOrEmpty(_resultFileName) && string.Compare(file, System.IO.Path.Combine(GetPath(), _resultFileName), true) == 0)
						m_listView.Items[isFirst? 0: m_listView.Items.Count-1].Selected = true;
				}
			}
			else if (!m_listView.Visible)
				m_listView.Visible = true;
			m_listView.Refresh();
			m_listView.EnsureVisibleSelected();
			UpdateVisibility();
		}

		/// <summary>
		/// A double-click acts like OK, but only when an item is selected.
		/// </summary>
		void m_listView_DoubleClick(object sender, EventArgs e)
		{
			if (m_listView.SelectedItem != null)
				OnOkClick(this, EventArgs.Empty);
		}

		/// <summary>
		/// The node's path relative to the tree root; it is used both as the folder to list and as
		/// the prefix of result names.
		/// </summary>
		protected virtual string GetGroupName()
		{
			return m_foldersTreeControl.RelativeNodePath();
		}

		protected virtual string GetPath()
		{
			return string.Empty;
		}

		public bool EnableSpecialItems
		{
			get
			{
				return m_enableSpecialItems;
			}
			set
			{
				m_enableSpecialItems = value;
				m_foldersTreeControl.EnableSpecialItems = m_enableSpecialItems;
			}
		}

		/// <summary>
		/// OnGroupChanged runs before the refill so a subclass can update its state for the new
		/// folder first.
		/// </summary>
		private void m_foldersTreeControl_AfterSelect(object sender, System.EventArgs e)
		{
			OnGroupChanged();
			FillListView();
		}

		protected virtual void OnGroupChanged()
		{
		}

		public string GetResultFileName()
		{
			return _resultFileName;
		}

		protected void SetResultFileName(string value)
		{
			_resultFileName = value;
		}

		public void ShowDialog(EventHandler handler, string itemFileName)
		{
			ShowDialog(Form.ActiveForm, handler, itemFileName);
			m_listView.Focus();
		}

		/// <summary>
		/// Removes the GetPath prefix so InitDialog gets a relative path. For example,
		/// "C:\Lib\Wood\Oak.mat" becomes "\Wood\Oak.mat", and InitDialog strips the leading
		/// backslash.
		/// </summary>
		public void ShowDialog(IWin32Window owner, EventHandler handler, string itemFileName)
		{
			string change = !string.IsNullOrEmpty(itemFileName)? itemFileName.Replace(GetPath(), string.Empty): itemFileName;
			InitDialog(change);
			ShowDialog(owner, handler);
		}

		/// <summary>
		/// Unlike the overload above, the name is passed on unchanged, so it must already be
		/// relative to GetPath.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner, string itemFileName)
		{
			InitDialog(itemFileName);
			return ShowDialog(owner);
		}


		public void ShowDialogForFolder(string rootFolderName, string currentFolder, EventHandler handler)
		{
			InitDialogForFolder(rootFolderName, currentFolder);
			ShowDialog(Form.ActiveForm, handler);
		}

		/// <summary>
		/// Folder mode sets the root and the current folder directly; a blank current folder
		/// becomes empty.
		/// </summary>
		private void InitDialogForFolder(string rootFolderName, string currentFolder)
		{
			m_foldersTreeControl.RootPath = rootFolderName;
			m_foldersTreeControl.CurrentFolderPath = string.IsNullOrWhiteSpace(currentFolder)? string.Empty: currentFolder;
		}

		/// <summary>
		/// Resets to the default folder, then preselects the file only if it exists under GetPath.
		/// In that case the current folder moves to the file's directory; otherwise the previous
		/// result is cleared.
		/// </summary>
		private void InitDialog(string itemFileName)
		{
			CurrentFolder = GetDafaultFolder();
			if (!string.IsNullOrEmpty(itemFileName))
			{
				while (itemFileName[0] == '\\')
					itemFileName = itemFileName.Remove(0, 1);
				if (System.IO.File.Exists(System.IO.Path.Combine(GetPath(), itemFileName)))
				{
					_resultFileName = itemFileName;
					CurrentFolder = GetFileFolder(itemFileName);
				}
				else
					_resultFileName = null;
			}
			else
				_resultFileName = null;
		}

		/// <summary>
		/// Keeps the earlier result when nothing is selected, and moves CurrentFolder to the
		/// result's folder so the next opening starts there.
		/// </summary>
		protected override void FormResult()
		{
			string fileName = GetFileName();
			if (!string.IsNullOrEmpty(fileName))
				_resultFileName = fileName;
			CurrentFolder = GetFileFolder(_resultFileName);
		}

		/// <summary>
		/// Builds "group\name.ext" from the tree node and the selected item. It returns empty when
		/// the list is empty or nothing is selected.
		/// </summary>
		protected string GetFileName()
		{
			if (m_listView.Items.Count == 0)
				return "";
			// closing by ok or closing by x
			if (m_listView.SelectedItem == null
			    || m_foldersTreeControl.SelectedNode == null)
				return string.Empty;
			string path = GetGroupName();
			string file = m_listView.SelectedItem.Name;
			return path + "\\" + file + "." + GetFileExtension();
		}

		#region dialog customization
		private void OnPaint(object sender, PaintEventArgs e)
		{
			int headerWidth = 80;
			Rectangle rect = new Rectangle(headerWidth, 0, Width, 60);
			LinearGradientBrush b = new LinearGradientBrush( rect, BackColor, Color.FromArgb( 100, 100, 180), LinearGradientMode.Horizontal);
			Rectangle r = rect;
			r.X++;
			e.Graphics.FillRectangle(b, r);

			if (m_iconLogo != null)
				e.Graphics.DrawIcon(m_iconLogo, 0, 0);
			System.Drawing.StringFormat strFormat = new System.Drawing.StringFormat();
			strFormat.Alignment = System.Drawing.StringAlignment.Far;
			Rectangle place = new Rectangle( 0, 10, Width - 10, 60 );
			e.Graphics.DrawString(Text, new Font("Arial Black", 20), Brushes.White, place, strFormat);
		}

		private void OnParentSizeChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		#endregion dialog customization

		/// <summary>
		/// The display label for a file name; it is used for list captions and handed to the tree
		/// control.
		/// </summary>
		protected virtual string TranslateFileName(string str)
		{
			return str;
		}

		/// <summary>
		/// The folderName argument is not used here; the result depends only on whether the tree
		/// marks the selected node read-only.
		/// </summary>
		protected virtual bool EnableDeleteItem(string folderName)
		{
			return !m_foldersTreeControl.IsNodeReadOnly(m_foldersTreeControl.SelectedNode);
		}

		/// <summary>
		/// All action flags are off by default, except the folder toolbar.
		/// </summary>
		protected virtual bool ShowCreateButton { get { return false; } }
		protected virtual bool ShowDeleteButton { get { return false; } }
		protected virtual bool ShowCopyItem { get { return false; } }
		protected virtual bool ShowPasteItem { get { return false; } }
		protected virtual bool ShowCreateDeleteFolderButtons { get { return true; } }

		#region updates

		/// <summary>
		/// Update item visibility
		/// </summary>
		protected void UpdateVisibility()
		{
			// With no folder selected, every create and delete action is disabled. Otherwise
			// Create needs ShowCreateButton and a writable folder, and Delete also needs a
			// selected item.
			if (m_foldersTreeControl.SelectedNode == null)
			{
				m_menuItemDelete.Enabled = false;
				m_buttonDelete.Enabled = false;
				m_menuItemCreate.Enabled = false;
				m_buttonCreate.Enabled = false;
			}
			else
			{
				bool bReadOnly = !EnableDeleteItem(m_foldersTreeControl.SelectedNode.Name);
				bool directory = ShowCreateButton && !bReadOnly;
				bool itemRemove = m_listView.SelectedItem != null && !bReadOnly;
				m_menuItemDelete.Enabled = itemRemove;
				m_buttonDelete.Enabled = itemRemove;
				m_menuItemCreate.Enabled = directory;
				m_buttonCreate.Enabled = directory;
			}
			m_menuItemCopy.Visible = ShowCopyItem && m_listView.SelectedItem != null;
			m_menuItemPaste.Visible = ShowPasteItem;
		}

		#endregion updates

		#region event handling

		#region contextMenu
		private void m_contextMenu_Opening(object sender, CancelEventArgs e)
		{
			// Re-evaluated on each opening so the menu matches the current selection.
			UpdateVisibility();
		}
		private void m_buttonDelete_Click(object sender, EventArgs e)
		{
			// The button and the Delete menu item (including its Delete shortcut) share one
			// routine.
			m_menuItemDeleteFolder_Click();
		}

		private void m_menuItemDelete_Click(object sender, EventArgs e)
		{
			m_menuItemDeleteFolder_Click();
		}

		private void m_menuItemCreate_Click(object sender, EventArgs e)
		{
			CreateItems();
		}

		private void m_buttonCreate_Click(object sender, EventArgs e)
		{
			CreateItems();
		}

		private void m_menuItemCopy_Click(object sender, EventArgs e)
		{
			if (m_listView.SelectedItem == null)
				return;
			// Unlike GetFileName, this is a full path, such as C:\Lib\Wood\Oak.mat.
			var selected = System.IO.Path.Combine(GetPath(), GetGroupName(), m_listView.SelectedItem.Name + "." + GetFileExtension());
			CopyItems(selected);
		}

		/// <summary>
		/// After pasting, the list is refilled so new files show up.
		/// </summary>
		private void m_menuItemPaste_Click(object sender, EventArgs e)
		{
			PasteItems();
			FillListView();
			UpdateVisibility();
		}

		protected virtual void CopyItems(string selected)
		{
		}

		protected virtual void PasteItems()
		{
		}

		protected virtual void CreateItems()
		{
			// In network folders, nothing happens unless modify permission is granted.
			if (m_foldersTreeControl.IsSelectedNetworkFolder() && !NetworkOperation.CheckPermissionForModifyData(FindForm()))
				return;
			// RootPath and CurrentFolderPath are joined as plain strings, with no separator added.
			CreateItemsInDirectory(m_foldersTreeControl.RootPath + m_foldersTreeControl.CurrentFolderPath);
			FillListView();
			UpdateVisibility();
		}

		protected virtual void CreateItemsInDirectory(string directoryPath)
		{
		}

		/// <summary>
		/// For example, GetPath "C:\Lib", group "Wood", item "Oak" and extension "mat" delete
		/// C:\Lib\Wood\Oak.mat, C:\Lib\Wood\Oak.jpg and the folder C:\Lib\Wood\_textures\Oak. In
		/// network folders, NetworkItemWorker deletes both files before the local delete.
		/// </summary>
		protected void m_menuItemDeleteFolder_Click()
		{
			if (m_foldersTreeControl.IsSelectedNetworkFolder() && !NetworkOperation.CheckPermissionForModifyData(FindForm()))
				return;
			string groupName;
			groupName = GetGroupName();
			string file = m_listView.SelectedItem.Name;
			string path = GetPath() + "\\" + groupName + "\\" + file + ".";
			try
			{
				string f = path + GetFileExtension();
				string jpg = path + "jpg";
				if (m_foldersTreeControl.IsSelectedNetworkFolder())
				{
					NetworkItemWorker.DeleteItem(f);
					NetworkItemWorker.DeleteItem(jpg);
				}
				File.Delete(path + GetFileExtension());
				File.Delete(path + "jpg");

				_resultFileName = null;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionDialog::RemoveItem", "", ex);
				PritezaMessageBox.Show(this, ex.Message, PritezaMessageBoxTypes.Error);
			}
			// The textures folder is removed in its own try block; a failure there is only
			// reported, not shown to the user.
			try
			{
				string folder = System.IO.Path.Combine(GetPath(), groupName, "_textures", file);
				if (System.IO.Directory.Exists(folder))
					System.IO.Directory.Delete(folder, true);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("SelectionDialog::RemoveItem", "Can't remove textures of object", ex);
			}
			FillListView();
			UpdateVisibility();
		}
		#endregion contextMenu

		#region menu items
		/// <summary>
		/// The hook always gets GetPath plus a separator, even when nothing is selected.
		/// _resultFileName changes only when a file is selected, so clearing the selection keeps
		/// the previous choice.
		/// </summary>
		private void m_listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateVisibility();
			string path = GetFileName();
			OnSelectedObjectChanged(GetPath() + "\\" + path, m_listView.SelectedItem);
			if (!string.IsNullOrEmpty(path))
				_resultFileName = path;
		}

		protected virtual void OnSelectedObjectChanged(string fileName, ImageListViewItem selItem)
		{
		}

		/// <summary>
		/// Passes the relative path of each selected item to OnItemDrag.
		/// </summary>
		private void m_listView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (m_listView.SelectedItems.Count == 0 || m_foldersTreeControl.SelectedNode == null)
				return;
			System.Collections.Specialized.StringCollection result = new System.Collections.Specialized.StringCollection();
			string path = m_foldersTreeControl.RelativeNodePath(m_foldersTreeControl.SelectedNode);
			foreach (ImageListViewItem item in m_listView.SelectedItems)
			{
				string file = path + "\\" + item.Name + "." + GetFileExtension();
				result.Add(file);
			}
			OnItemDrag(result);
		}

		protected virtual void OnItemDrag(StringCollection resultCollection)
		{
		}

		/// <summary>
		/// The panel takes the control's height. A non-null control is added without removing
		/// earlier ones; null hides the panel and clears it.
		/// </summary>
		protected void SetDetailsControl(Control control)
		{
			if (control != null)
			{
				m_panelDetails.Height = control.Height;
				control.Dock = DockStyle.Fill;
				m_panelDetails.Controls.Add(control);
				m_panelDetails.Visible = true;
			}
			else
			{
				m_panelDetails.Visible = false;
				m_panelDetails.Controls.Clear();
			}
		}

		/// <summary>
		/// Gets value indicating that exists details control
		/// </summary>
		public bool ExistDetailsControl
		{
			get
			{
				return m_panelDetails.Controls.Count > 0;
			}
		}
		#endregion menu items
		#endregion event handling

		#region special control

		/// <summary>
		/// The default returns null, so CreateSpecialControl does nothing and the list stays empty.
		/// </summary>
		protected virtual STSpecialControl GetSpecialControl(TreeNode item)
		{
			return null;
		}
		
		protected STSpecialControl SpecialControl
		{
			get { return _specialControl; }
		}

		/// <summary>
		/// Deactivates, hides and removes the control, then drops the reference.
		/// </summary>
		private void FreeSpecialControl()
		{
			if (_specialControl != null)
			{
				_specialControl.Deactivate();
				_specialControl.Visible = false;
				Controls.Remove(_specialControl);
				_specialControl = null;
			}
		}

		private void CreateSpecialControl(TreeNode item)
		{
			var control = GetSpecialControl(item);
			if (control == null)
				return;
			_specialControl = control;
			var r = m_listView.Bounds;
			const int brd = 1;
			// The bounds copy the list view's rectangle inset by 1 px, but the Dock = Fill set
			// next decides the final layout.
			control.SetBounds(r.X + brd, r.Y + brd, r.Width - brd*2, r.Height - brd*2);
			control.Dock = DockStyle.Fill;
			control.BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(control);
			// Brought to the front so it covers the list view, which fills the same area.
			control.BringToFront();
			control.Visible = true;
			OnSetSpecialControl(control);
			var shortName = Path.GetFileName(item.Name);
			// Activated with the last path segment of the node's Name.
			control.Activate(shortName);
		}

		protected virtual void OnSetSpecialControl(STSpecialControl control)
		{
		}

		protected void CreateSpecialNode(string name, string group, string moduleName)
		{
			m_foldersTreeControl.CreateSpecialNode(name, group, moduleName);
		}

		#endregion
		private void OnFormResize()
		{
		}
	}
}
