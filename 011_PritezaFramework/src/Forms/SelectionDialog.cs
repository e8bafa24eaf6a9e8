/*
 * Shows a two-pane picker: the left pane lists the subfolders of GetPath() as groups, and the
 * right pane lists the files with GetFileExtension() in the selected group, each drawn from a
 * same-named .jpg thumbnail. Subclasses steer it through virtual hooks for the path, extension,
 * image sizes, display names, deletion rights and extra panels. OnLoad fills the group pane once,
 * and each group selection or showing of the dialog rebuilds the file list through FillListView.
 * When special items are enabled and one is selected as a group, an STSpecialControl covers the
 * file list instead of files. On OK, FormResult stores the choice as "group\file.ext", relative to
 * GetPath().
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Summary description for SelectionDialog.
    /// </summary>
    public class SelectionDialog : StandardDialog
    {
        protected ImageListView m_listView;
        private ImageListView m_groupListView;
        private System.Windows.Forms.Splitter m_splitter;
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDelete;
        private AdvancedButton m_buttonDelete;
        /// <summary>
        /// Extra group entries appended after the folder groups when EnableSpecialItems is on;
        /// FillListView tests membership here to show a special control instead of files.
        /// </summary>
        private readonly ImageListViewItemCollection m_specialItems = new ImageListViewItemCollection();

        #region Data Members
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel m_panelDetails;
        private Icon m_mainIcon;
        /// <summary>
        /// Written by FormResult only when a file is selected, and cleared to null by
        /// GetSelectedFileName when the file list is empty, so an earlier result can outlive a
        /// later empty OK.
        /// </summary>
        private string m_resultFileName;
        /// <summary>
        /// The special control currently laid over the file list; UpdateSpecialControl removes it
        /// at the start of every FillListView.
        /// </summary>
        private STSpecialControl m_specialControl;
        #endregion

        #region Implementation

        protected SelectionDialog()
        {
            // Off by default, and OnVisibleChanged turns it off again on every hide, so it must be
            // set again before each showing for special groups to open their control.
            EnableSpecialItems = false;
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_listView = new ImageListView();
            m_contextMenu = new System.Windows.Forms.ContextMenuStrip();
            m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            m_groupListView = new ImageListView();
            m_splitter = new System.Windows.Forms.Splitter();
            m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_panelDetails = new Panel();
            SuspendLayout();
            // 
            // m_listView
            // 
            m_listView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            m_listView.AllowColumnReorder = false;
            m_listView.AscendingSortedImg = null;
            m_listView.BorderStyle = BorderStyle.None;
            m_listView.ContextMenuStrip = m_contextMenu;
            m_listView.CorruptImg = null;
            m_listView.DescendingSortedImg = null;
            m_listView.Dock = DockStyle.Fill;
            m_listView.EditMode = false;
            m_listView.FullRowSelect = false;
            m_listView.HideSelectionAdvanced = true;
            m_listView.LabelEdit = false;
            m_listView.LoadingImg = null;
            m_listView.Location = new System.Drawing.Point(174, 0);
            m_listView.MultiSelect = false;
            m_listView.NAImg = null;
            m_listView.Name = "m_listView";
            m_listView.ShowProgressBar = true;
            m_listView.Size = new System.Drawing.Size(626, 399);
            m_listView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            m_listView.Sorted = SortOrder.None;
            m_listView.SortedColumn = -1;
            m_listView.Sorting = SortOrder.None;
            m_listView.TabIndex = 7;
            m_listView.ViewMode = ImageListViewMode.LargeIcon;
            m_listView.SelectedIndexChanged += OnItemSelected;
            m_listView.ItemDrag += OnItemDrag;
            m_listView.DoubleClick += listView_DoubleClick;
            // 
            // m_contextMenu
            // 
            m_contextMenu.Name = "m_contextMenu";
            // 
            // m_menuItemDelete
            // 
            m_menuItemDelete.Text = "";
            m_menuItemDelete.Name = "m_menuItemDelete";
            m_menuItemDelete.Click += OnContextDeleteMenuClicked;
            m_contextMenu.Items.AddRange(new ToolStripItem[] {
            m_menuItemDelete});
            m_contextMenu.Opening += OnContextMenuStripOpening;
            // 
            // m_groupListView
            // 
            m_groupListView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            m_groupListView.AllowColumnReorder = false;
            m_groupListView.AscendingSortedImg = null;
            m_groupListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_groupListView.CorruptImg = null;
            m_groupListView.DescendingSortedImg = null;
            m_groupListView.Dock = System.Windows.Forms.DockStyle.Left;
            m_groupListView.EditMode = false;
            m_groupListView.FullRowSelect = false;
            m_groupListView.HideSelectionAdvanced = false;
            m_groupListView.LabelEdit = false;
            m_groupListView.LoadingImg = null;
            m_groupListView.Location = new System.Drawing.Point(0, 0);
            m_groupListView.MultiSelect = false;
            m_groupListView.NAImg = null;
            m_groupListView.Name = "m_groupListView";
            m_groupListView.ShowProgressBar = false;
            m_groupListView.Size = new System.Drawing.Size(170, 471);
            m_groupListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            m_groupListView.Sorted = System.Windows.Forms.SortOrder.None;
            m_groupListView.SortedColumn = -1;
            m_groupListView.Sorting = System.Windows.Forms.SortOrder.None;
            m_groupListView.TabIndex = 8;
            m_groupListView.ViewMode = ImageListViewMode.LargeIcon;
            m_groupListView.SelectedIndexChanged += OnGroupItemSelected;
            // 
            // m_splitter
            // 
            m_splitter.Location = new System.Drawing.Point(170, 0);
            m_splitter.Name = "m_splitter";
            m_splitter.Size = new System.Drawing.Size(4, 471);
            m_splitter.TabIndex = 11;
            m_splitter.TabStop = false;
            // 
            // m_buttonDelete
            // 
            m_buttonDelete.AdvancedMode = false;
            m_buttonDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            m_buttonDelete.AutoCheck = false;
            m_buttonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            m_buttonDelete.BorderStyleLeft = BorderStyles.Border;
            m_buttonDelete.BorderStyleRight = BorderStyles.Border;
            m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonDelete.Checked = false;
            m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            m_buttonDelete.Description = "";
            m_buttonDelete.DisabledIcon = null;
            m_buttonDelete.FlatStyle = FlatStyle.Flat;
            m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            m_buttonDelete.Icon = null;
            m_buttonDelete.IconMouseDown = null;
            m_buttonDelete.IconMouseOver = null;
            m_buttonDelete.Location = new System.Drawing.Point(190, 8);
            m_buttonDelete.Name = "m_buttonDelete";
            m_buttonDelete.Orientation = Orientation.Horizontal;
            m_buttonDelete.ShowDialogIndicator = false;
            m_buttonDelete.ShowSettingsIndicator = false;
            m_buttonDelete.Size = new System.Drawing.Size(96, 32);
            m_buttonDelete.Style = ButtonStyles.Gradient;
            m_buttonDelete.TabIndex = 3;
            m_buttonDelete.Text = "Delete";
            m_buttonDelete.TextAntiAlias = false;
            m_buttonDelete.TextOffset = 0;
            m_buttonDelete.UseVisualStyleBackColor = false;
            m_buttonDelete.Click += OnDeleteButtonClicked;
            // 
            // m_panelDetails
            // 
            m_panelDetails.BackColor = System.Drawing.Color.Transparent;
            m_panelDetails.Location = new Point(174, 399);
            m_panelDetails.Name = "m_panelDetails";
            m_panelDetails.Size = new Size(626, 72);
            m_panelDetails.TabIndex = 12;
            m_panelDetails.Visible = false;
            m_panelDetails.Dock = DockStyle.Bottom;
            // 
            // SelectionDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(800, 555);
            Controls.Add(m_listView);
            Controls.Add(m_panelDetails);
            Controls.Add(m_splitter);
            Controls.Add(m_groupListView);
            Name = "SelectionDialog";
            Text = "";
            Controls.SetChildIndex(m_groupListView, 0);
            Controls.SetChildIndex(m_splitter, 0);
            Controls.SetChildIndex(m_panelDetails, 0);
            Controls.SetChildIndex(m_listView, 0);
            ResumeLayout(false);
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            BackColor = Color.White;

            base.OnLoad(e);

            // Group folders are only enumerated at run time; the designer gets an empty pane.
            if (!DesignMode)
            {
                FillComboBox(m_groupListView);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible && !DesignMode)
            {
                Get.UIManager.RaiseDialogShown();
                // Rebuilding on every showing lists files added or deleted since the dialog was
                // last visible.
                FillListView();
            }
            if (!Visible)
            {
                EnableSpecialItems = false;
                // The list views' threads are stopped whenever the dialog hides.
                m_listView.StopThread();
                m_groupListView.StopThread();
            }
        }

        protected override void InitForm()
        {
            base.InitForm();

            UIManager.ResizeFormToScreen(this, 30);
            // Without this opt-in the context menu is the only way to delete.
            if (ShowDeleteButton)
            {
                BottomPanel.Controls.Add(m_buttonDelete);
            }

            m_menuItemDelete.Text = FrameworkStrings.DELETE;
            m_buttonDelete.Text = FrameworkStrings.DELETE;


            // A failure here is reported and the form still opens with the lists' current image
            // sizes.
            try
            {
                m_groupListView.SetLargeImageSize(GetGroupImageSize());
                m_listView.SetLargeImageSize(GetListImageSize());
            }
            catch (Exception e)
            {

                ErrorManager.Report("SelectionDialog::InitForm", "", e);
            }

            m_splitter.BackColor = Color.White;

            // Nothing is selected yet, so this leaves both delete controls disabled.
            EnableDeleteButton();
            m_menuItemDelete.Image = Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenu);
        }

        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            m_buttonDelete.Icon = Get.SkinManager.GetIconById(@"Main\delete.ico", 32);
            m_mainIcon = Get.SkinManager.GetIconById(@"Main\PritezaLogo.ico", 32);
            m_listView.InitStandardImages();
            m_groupListView.InitStandardImages();

            var img = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
            m_listView.CorruptImg = img;
            m_listView.NAImg = img;

            string strSize = "";
            // Picks the larger folder bitmap for wide group images: width 100 (the default) loads
            // Folder_big.bmp, width 64 loads Folder.bmp.
            if (GetGroupImageSize().Width >= 80)
                strSize = "_big";

            var img1 = Get.SkinManager.GetImageById(@"\ImageListView\Folder"+strSize+".bmp");
            m_groupListView.CorruptImg = img1;
            m_groupListView.NAImg = img1;

        }
        #endregion

        protected virtual Size GetGroupImageSize()
        {
            return new Size(100, 100);
        }

        protected virtual Size GetListImageSize()
        {
            return new Size(100, 100);
        }

        /// <summary>
        /// Returned without a leading dot; callers add "." or "*." themselves.
        /// </summary>
        protected virtual string GetFileExtension()
        {
            return "";
        }

        protected virtual string GetFirstItemName()
        {
            return "";
        }

        /// <summary>
        /// Rebuilds the file pane for the one selected group, or clears it when no single group is
        /// selected.
        /// </summary>
        protected virtual void FillListView()
        {
            if (m_groupListView.SelectedItems == null ||
                m_groupListView.SelectedItems.Count != 1)
            {
                m_listView.ClearInnerList();
                EnableDeleteButton();
                return;
            }
            // Stops the list's thread before its items are cleared and rebuilt.
            m_listView.StopThread();

            string strExt = GetFileExtension();

            m_listView.Clear();
            // The preferred item is matched by stem, ignoring case: "Default.xml" becomes
            // "Default", and a file "default.xml" is inserted at index 0 so it leads the list.
            string strName = GetFirstItemName();
            bool b = false;
            if (strName != string.Empty)
            {
                strName = System.IO.Path.GetFileNameWithoutExtension(strName);

                b = true;
            }
            // Any special control from the previous group is removed before either path below
            // runs.
            UpdateSpecialControl();

            //add selected group item
            if (SelectedGroupListViewItem != null)
            {
                string strGroupName = SelectedGroupListViewItem.Name;


                // This early return leaves the file list empty behind the special control and
                // skips Refresh and EnableDeleteButton.
                if (EnableSpecialItems && m_specialItems.Contains(SelectedGroupListViewItem))
                {
                    AddSpecialControl(SelectedGroupListViewItem);
                    return;
                }

                //show m_listView after user clicks at groupitem
                if (!m_listView.Visible)
                    m_listView.Visible = true;

                // The group folder is GetPath() + name + "\", so GetPath() is expected to end with
                // a separator. Example: "C:\Lib\" and group "Red" with extension "xml" lists
                // "C:\Lib\Red\a.xml", whose thumbnail becomes "C:\Lib\Red\a.jpg".
                foreach (string file in Directory.GetFiles(GetPath() + strGroupName + "\\", "*." + strExt))
                {
                    string strTemp = System.IO.Path.GetFileNameWithoutExtension(file);
                    // Text shows the translated name; Name keeps the raw stem, which every path
                    // built later relies on.
                    ImageListViewItem item = new ImageListViewItem(TranslateFileName(strTemp), strTemp, file.Replace("." + strExt, ".jpg"));
                    if (b && string.Compare(strTemp, strName, true) == 0)
                    {

                        m_listView.Items.Insert(0, item);
                    }
                    else
                        m_listView.Items.Add(item);
                }
            }

            else
                //show m_listView after user clicks at groupitem
                if (!m_listView.Visible)
                    m_listView.Visible = true;
            m_listView.Refresh();
            EnableDeleteButton();
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts as OK only when a file is selected.
            if (m_listView.SelectedItem != null)
                OkButton.PerformClick();
        }

        protected virtual string GetPath()
        {
            return "";
        }

        protected ImageListView GroupListView
        {
            get { return m_groupListView; }
        }

        /// <summary>
        /// Clears and refills the group pane, putting folder groups first and special items after
        /// them.
        /// </summary>
        private void FillComboBox(ImageListView groupListView)
        {
            groupListView.Items.Clear();

            FillGroupListView(groupListView);

            if (EnableSpecialItems)
            {
                foreach (ImageListViewItem item in SpecialItems)
                {
                    groupListView.Items.Add(item);
                }
            }

            groupListView.Refresh();
            EnableDeleteButton();
        }

        public bool EnableSpecialItems
        {
            get;
            set;
        }

        /// <summary>
        /// Each subdirectory becomes a group named by cutting the base path off the front:
        /// "C:\Lib\Red" under "C:\Lib\" gives "Red", with thumbnail "C:\Lib\Red.jpg". The first
        /// group is selected. An error is reported and leaves the groups added so far.
        /// </summary>
        protected virtual void FillGroupListView(ImageListView imageListView)
        {
            string path = GetPath();
            try
            {
                string[] array = Directory.GetDirectories(path);
                ImageListViewItem firstItem = null;
                foreach (string name in array)
                {
                    string strTemp = name.Remove(0, path.Length);
                    ImageListViewItem item = new ImageListViewItem(TranslateFileName(strTemp), strTemp, name+".jpg");
                    imageListView.Items.Add(item);
                    if (firstItem == null)
                        firstItem = item;
                }
                if (firstItem != null)
                    firstItem.Selected = true;
            }
            catch (Exception e)
            {
                ErrorManager.Report("SelectionDialog::FillGroupListView", "", e);
            }
        }

        protected ImageListViewItemCollection SpecialItems
        {
            get { return m_specialItems; }
        }

        private void OnGroupItemSelected(object sender, EventArgs e)
        {
            // Selection events with nothing selected are ignored, so the last chosen group stays
            // in SelectedGroupListViewItem.
            if (m_groupListView.SelectedItem == null)
                return;
            SelectedGroupListViewItem = m_groupListView.SelectedItem;

            FillListView();
            OnGroupChanged();
        }

        protected virtual void OnGroupChanged()
        {
        }

        /// <summary>
        /// Holds the "group\file.ext" path from the last OK with a selection, null after an OK on
        /// an empty list, or null if no result has been set.
        /// </summary>
        public string GetResultFileName()
        {
            return m_resultFileName;
        }

        protected void SetResultFileName(string str)
        {
            m_resultFileName = str;
        }

        protected ImageListViewItem SelectedGroupListViewItem
        {
            get;
            private set;
        }

        /// <summary>
        /// An OK with no selected file keeps the earlier result.
        /// </summary>
        protected override void FormResult()
        {
            string strResultFileName = GetSelectedFileName();
            if (!string.IsNullOrEmpty(strResultFileName))
                m_resultFileName = strResultFileName;
        }

        /// <summary>
        /// Returns "group\file.ext" relative to GetPath(), e.g. group "Red", item "a", extension
        /// "xml" gives "Red\a.xml". It returns an empty string when the list is empty, nothing is
        /// selected, or no group is known; only the empty-list case also clears the stored result.
        /// </summary>
        protected string GetSelectedFileName()
        {
            if (m_listView.Items.Count == 0)
            {
                m_resultFileName = null;
                return "";
            }
            if (m_listView.SelectedItem == null)
            {
                return string.Empty;
            }
            if (SelectedGroupListViewItem == null)
                return string.Empty;
            string strGroupName = SelectedGroupListViewItem.Name;
            string strFileName = m_listView.SelectedItem.Name;
            return strGroupName + "\\" + strFileName + "." + GetFileExtension();
        }

        protected virtual string TranslateFileName(string str)
        {
            return str;
        }


        protected virtual bool EnableDeleteItem(string folderName)
        {
            return false;
        }

        protected virtual bool ShowDeleteButton
        {
            get { return false; }
        }

        private void OnContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EnableDeleteButton();
        }

        private void OnDeleteButtonClicked(object sender, EventArgs e)
        {
            RemoveItem();
        }

        private void OnContextDeleteMenuClicked(object sender, EventArgs e)
        {
            RemoveItem();
        }

        /// <summary>
        /// Uses both selections without null checks and depends on EnableDeleteButton having
        /// disabled the delete controls when either is missing. A failed thumbnail delete is only
        /// reported, while a failed delete of the main file is also shown to the user; the list is
        /// rebuilt either way.
        /// </summary>
        private void RemoveItem()
        {
            string strGroupName = SelectedGroupListViewItem.Name;
            string strFileName = m_listView.SelectedItem.Name;
            string strFullName = GetPath() + "\\" + strGroupName + "\\" + strFileName + ".";
            try
            {
                File.Delete(strFullName + "jpg");
            }
            catch (Exception e)
            {

                ErrorManager.Report("SelectionDialog::RemoveItem", "", e);
            }
            try
            {
                File.Delete(strFullName + GetFileExtension());
            }
            catch (Exception e)
            {
                ErrorManager.Report("SelectionDialog::RemoveItem", "", e);
                PritezaMessageBox.Show(e.Message, PritezaMessageBoxTypes.Error);
            }
            FillListView();
            EnableDeleteButton();
        }

        /// <summary>
        /// Menu item and button always share one state: both disabled without a group and a file,
        /// otherwise both follow EnableDeleteItem for the group name.
        /// </summary>
        private void EnableDeleteButton()
        {
            if (SelectedGroupListViewItem == null ||
                m_listView.SelectedItem == null)
            {
                m_menuItemDelete.Enabled = false;
                m_buttonDelete.Enabled = false;
            }
            else
            {
                bool b = EnableDeleteItem(SelectedGroupListViewItem.Name);
                m_menuItemDelete.Enabled = b;
                m_buttonDelete.Enabled = b;
            }
        }

        private void OnItemSelected(object sender, EventArgs e)
        {
            EnableDeleteButton();
            // Passes GetPath() + "\" + the relative name; with no selection the relative part is
            // empty and selItem is null.
            OnSelectedObjectChanged(GetPath() + "\\" + GetSelectedFileName(), m_listView.SelectedItem);
        }

        protected virtual void OnSelectedObjectChanged(string fileName, ImageListViewItem selItem)
        {
        }
        
        private void OnItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // Drags are only handled when both panes have a selection; each selected file becomes
            // a "group\file.ext" entry for the hook.
            if (m_listView.SelectedItems.Count == 0 || m_groupListView.SelectedItems.Count == 0)
                return;
            StringCollection resultCollection = new StringCollection();

            string strGroupName = SelectedGroupListViewItem.Name;

            foreach (ImageListViewItem item in m_listView.SelectedItems)
            {
                string strResultFileName = strGroupName + "\\" + item.Name + "." + GetFileExtension();
                resultCollection.Add(strResultFileName);
            }
            OnItemDrag(resultCollection);
        }

        protected virtual void OnItemDrag(StringCollection resultCollection)
        {
        }

        /// <summary>
        /// A non-null control sets the panel to its height, fills the panel and shows it; null
        /// hides the panel and clears it.
        /// </summary>
        protected void SetDetailsControl(Control cl)
        {
            if (cl != null)
            {
                m_panelDetails.Height = cl.Height;
                cl.Dock = DockStyle.Fill;
                m_panelDetails.Controls.Add(cl);
                m_panelDetails.Visible = true;
            }
            else
            {
                m_panelDetails.Visible = false;
                m_panelDetails.Controls.Clear();
            }
        }
        
        public bool ExistDetailsControl
        {
            // True while the details panel holds any control.
            get { return m_panelDetails.Controls.Count > 0; }
        }

        protected virtual STSpecialControl GetSpecialControl(ImageListViewItem item)
        {
            return null;
        }

        protected STSpecialControl SpecialControl
        {
            get { return m_specialControl; }
        }

        /// <summary>
        /// Deactivates, hides and removes the current special control before forgetting it; calls
        /// with none present change nothing.
        /// </summary>
        private void UpdateSpecialControl()
        {
            if (m_specialControl != null)
            {
                m_specialControl.Deactivate();

                m_specialControl.Visible = false;
                Controls.Remove(m_specialControl);

                m_specialControl = null;
            }
        }

        /// <summary>
        /// A null from GetSpecialControl leaves the file list showing. Otherwise the control covers
        /// the list's bounds inset by one pixel on each side, e.g. list (174,0,626,399) gives
        /// (175,1,624,397). OnSetSpecialControl runs before Activate receives the group name.
        /// </summary>
        private void AddSpecialControl(ImageListViewItem item)
        {
            STSpecialControl control = GetSpecialControl(item);
            if (control == null)
                return;
            m_specialControl = control;

            Rectangle rect = m_listView.Bounds;

            int border = 1;
            control.SetBounds(rect.X + border, rect.Y + border, rect.Width - border*2, rect.Height - border*2);

            Controls.Add(control);
            control.BringToFront();
            control.Visible = true;

            OnSetSpecialControl(control);

            control.Activate(item.Name);
        }

        protected virtual void OnSetSpecialControl(STSpecialControl control)
        {}
    }

}
