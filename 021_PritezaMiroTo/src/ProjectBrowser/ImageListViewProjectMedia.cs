/*
 * Shows media files as image thumbnails, optionally split into pages of CountObjectToShowPerPage
 * items with one bottom tab per page. FillControl stores the file list, rebuilds the page tabs
 * when ShowTabs is set, then fills the inner ImageListView with the slice for the selected tab;
 * switching tabs refills it from the same stored list. Each item's Tag holds the source FileInfo,
 * which the selection helpers match by its string form. Selection and double-click events of the
 * inner view are re-raised as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Used by ImageListView optimise displayer
    /// </summary>
    public class ImageListViewProjectMedia : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// True while the control's height includes the tab strip's height; CorrectHeight uses it
        /// so the height is adjusted only once per change of tab visibility.
        /// </summary>
        private bool m_isTabViewCorrected;
        private System.ComponentModel.IContainer components;
        private Priteza.Framework.Skin.Controls.ImageListView m_imageListView;
        private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControl;

        /// <summary>
        /// Page size, also the divisor in page counting and page lookup, so zero makes
        /// FillTabControl and a matching GetPageIndex throw DivideByZeroException.
        /// </summary>
        public int CountObjectToShowPerPage { get; set; } = 50;
        public bool ShowTabs { get; set; } = true;
        /// <summary>
        /// Whole list from the last FillControl call; pages are taken from it by index only when a
        /// tab is shown.
        /// </summary>
        List<System.IO.FileInfo> m_listFiles = new List<System.IO.FileInfo>();

        public ImageListViewProjectMedia()
        {
            InitializeComponent();
            // The designer's tab size is in unscaled pixels, so it is rescaled whenever the DPI
            // factor differs from 1.
            if (DpiCompensateHelper.GetDpiFactor() != 1)
            {
                m_tabControl.ItemSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(70, 25));
            }
        }

        /// <summary>
        /// Size of the inner list's large images; FillImageListViewFromTabs also passes it to each
        /// item for panorama previews.
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            get { return m_imageListView.LargeImgList.ImageSize; }
            set { m_imageListView.LargeImgList.ImageSize = value; }
        }

        public ImageListViewItem SelectedItem { get { return m_imageListView.SelectedItem; } }
        public ImageListViewItemCollection SelectedItems { get { return m_imageListView.SelectedItems; } }

        public MediaTypes MediaTypes { get; set; }

        public ImageListViewItemCollection Items
        {
            get { return m_imageListView.Items; }
        }

        public System.Windows.Forms.ListViewAlignment Alignment
        {
            get { return m_imageListView.Alignment; }
            set { m_imageListView.Alignment = value; }
        }

        public void StopThread()
        {
            m_imageListView.StopThread();
        }	
		
		// might be optimised, but not worth as the figures are so small!
        private void FillPageTabs(int numberOfPages, int countOfObject)
        {
            // Tab labels are 1-based ranges and each Tag is the 0-based page. Example: 120 files
            // at 50 per page give 1..50, 51..100 and 101..120, the last ending at the file count
            // instead of 150.
            m_tabControl.TabPages.Clear();
            for (int i = 0; i < numberOfPages; i++)
            {
                int startIndex = i * CountObjectToShowPerPage + 1;
                int endIndex = (i + 1) * CountObjectToShowPerPage;
                if (i == numberOfPages - 1)	// last page
                    endIndex = countOfObject;
				
                TabPage tabPage = new TabPage(startIndex + ".." + endIndex) { Tag = i };
                m_tabControl.TabPages.Add(tabPage);
            }

            // One page needs no tabs, so the strip shows only for two or more pages; CorrectHeight
            // reacts to this visibility.
            m_tabControl.Visible = numberOfPages > 1;
        }

        /// <summary>
        /// We need to do that because TabControl don't refreshes over a ImageListView
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            m_imageListView.Refresh();
        }

        private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillImageListViewFromTabs();
        }

        public void FillControl(List<System.IO.FileInfo> mediaFiles)
        {
            // Kept by reference, not copied, so the caller's later changes to the list appear when
            // tabs are switched.
            m_listFiles = mediaFiles;
            if (ShowTabs)
                FillTabControl();
            FillImageListViewFromTabs();
        }

        private void FillTabControl()
        {
            int countOfObject = m_listFiles.Count;
            // Ceiling division: 120 files at 50 per page give (120 + 49) / 50 = 3 pages, 100 files
            // give 2, and no files give 0.
            int numberOfPages = (countOfObject + CountObjectToShowPerPage - 1) / CountObjectToShowPerPage;
            FillPageTabs(numberOfPages, countOfObject);
        }

        public void ClearItems()
        {
            m_imageListView.Clear();
            m_tabControl.TabPages.Clear();
        }

        private void FillImageListViewFromTabs()
        {
            // Cleared first, so with no selected tab, as when no tabs were built, the view is left
            // empty and only refreshed.
            m_imageListView.Items.Clear();
            List<System.IO.FileInfo> currentFiles = GetFilesFromCurrentTab();
            if (currentFiles == null)
            {
                this.Refresh();
                return;
            }

            List<ImageListViewItemProjectMedia> items = new List<ImageListViewItemProjectMedia>();
            foreach (System.IO.FileInfo info in currentFiles)
            {
                ImageListViewItemProjectMedia item;
                // Panoramas load from their own file through the item's GetImage override; other
                // media show the path from GetTumbnailFilename, which for a video is its .jpg
                // sibling or a skin placeholder, while Tag keeps the original FileInfo.
                if (MediaDataProcessor.IsPanorama(info.FullName))
                    item = new ImageListViewItemProjectMedia(System.IO.Path.GetFileNameWithoutExtension(info.Name), info.FullName);
                else
                {
                    var displayFilePath = MediaDataProcessor.GetTumbnailFilename(info.FullName);
                    item = new ImageListViewItemProjectMedia(System.IO.Path.GetFileNameWithoutExtension(displayFilePath), displayFilePath);
                    item.CanReadCodedImages = false;
                }
                items.Add(item);
                item.Tag = info;
                item.SetImageSize(this.ImageSize);
            }
            m_imageListView.Items.AddRange(items.ToArray());
            Refresh();
        }

        private List<System.IO.FileInfo> GetFilesFromCurrentTab()
        {
            // Without tabs the whole list is one page.
            if (!ShowTabs)
                return m_listFiles;

            int id = m_tabControl.SelectedIndex;
            // No tab is selected, which is the case when no tabs exist.
            if (id == -1)
                return null;

            int startIndex = id * CountObjectToShowPerPage;
            // The last page takes only the remainder: with 120 files on tab 2, startIndex is 100
            // and 100 + 50 < 120 is false, so 120 - 100 = 20 files are returned.
            int countField = startIndex + CountObjectToShowPerPage < m_listFiles.Count ?
                CountObjectToShowPerPage : m_listFiles.Count - startIndex;

            return m_listFiles.GetRange(startIndex, countField);
        }

        public void CorrectHeight()
        {
            // Call after FillControl, since tab visibility is set there; growing by the strip's
            // height keeps the docked thumbnail area the same size when the strip appears, and the
            // second branch undoes it when the strip hides.
            if (!m_isTabViewCorrected && m_tabControl.Visible)
            {
                this.Height += m_tabControl.Height;
                m_isTabViewCorrected = true;
            }

            if (m_isTabViewCorrected && !m_tabControl.Visible)
            {
                this.Height -= m_tabControl.Height;
                m_isTabViewCorrected = false;
            }
        }

        public void SelectItemByFileName(string mediaFileName)
        {
            if (ShowTabs)
            {
                // Moving to the page that holds the file lets the loop below find its item among
                // the loaded ones; a name not in the list leaves the selection unchanged.
                int newPageIndex = GetPageIndex(mediaFileName);
                if (newPageIndex == -1)
                    return;

                if (newPageIndex != m_tabControl.SelectedIndex)     // in this case FillImageListViewFromTabs will be called and then post-processing in foreach too
                    m_tabControl.SelectTab(newPageIndex);
            }

            foreach (ImageListViewItem curItem in m_imageListView.Items)
            {
                // Matches against the item's tag, which holds the original media file for all
                // media types.
                if (mediaFileName == curItem.Tag?.ToString())
                {
                    m_imageListView.SetSelectedItem(curItem);
                    break;
                }
            }
        }

        private int GetPageIndex(string mediaFileName)
        {
            for (int i = 0; i < m_listFiles.Count; i++)
                if (m_listFiles[i].ToString() == mediaFileName)
                    return i / CountObjectToShowPerPage;
            return -1;
        }

        public void SelectItem(int i)
        {
            // The index is relative to the loaded page, not the whole file list; indexes at or
            // past the page's item count are ignored.
            if (m_imageListView.Items.Count > i)
                m_imageListView.Items[i].Selected = true;
        }

        public void SetSelectedItem(Priteza.Framework.Skin.Controls.ImageListViewItem item)
        {
            m_imageListView.SetSelectedItem(item);
        }

        public void EnsureVisibleSelected()
        {
            m_imageListView.EnsureVisibleSelected();
        }

        public event System.EventHandler SelectedIndexChanged;

        //------------------------------------------------------------------------------------------
        private void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Re-raised with the inner list view as sender, since this handler is wired to that
            // view's event.
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(sender, e);
        }

        public event System.EventHandler DoubleClick;

        //------------------------------------------------------------------------------------------
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            // Same forwarding as selection changes, with the inner list view as sender.
            if (this.DoubleClick != null)
                this.DoubleClick(sender, e);
        }

        public void InitStandardImages()
        {
            m_imageListView.InitStandardImages();
        }

        public bool ShowAdvancedScrollbar
        {
            get { return m_imageListView.ShowAdvancedScrollbar; }
            set { m_imageListView.ShowAdvancedScrollbar = value; }
        }

        public void SelectListItemByTag(string tag)
        {
            // Items built by FillImageListViewFromTabs carry a FileInfo Tag, so the tag string is
            // compared with its string form; only the first match is selected.
            if (string.IsNullOrEmpty(tag) || Items.Count == 0)
                return;

            foreach (ImageListViewItem item in Items)
            {
                if (tag == item.Tag.ToString())
                {
                    SetSelectedItem(item);
                    break;
                }
            }
        }

        public List<string> GetPathsFromSelectedItemTag()
        {
            // One Tag string per selected item, in the selection collection's order.
            return SelectedItems.Cast<ImageListViewItem>().Select(a => a.Tag.ToString()).ToList();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_imageListView = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_tabControl = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.m_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imageListView
            // 
            this.m_imageListView.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.m_imageListView.AllowColumnReorder = false;
            this.m_imageListView.AscendingSortedImg = null;
            this.m_imageListView.AutoFocusWhileDragItem = false;
            this.m_imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListView.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_imageListView.CorruptImg = null;
            this.m_imageListView.DescendingSortedImg = null;
            this.m_imageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_imageListView.EditMode = false;
            this.m_imageListView.FullRowSelect = false;
            this.m_imageListView.HideSelectionAdvanced = true;
            this.m_imageListView.IsLastColumnFill = true;
            this.m_imageListView.LabelEdit = false;
            this.m_imageListView.LoadingImg = null;
            this.m_imageListView.Location = new System.Drawing.Point(0, 0);
            this.m_imageListView.MultiSelect = true;
            this.m_imageListView.NAImg = null;
            this.m_imageListView.Name = "m_imageListView";
            this.m_imageListView.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_imageListView.ShowProgressBar = true;
            this.m_imageListView.Size = new System.Drawing.Size(688, 466);
            this.m_imageListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_imageListView.Sorted = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.SortedColumn = -1;
            this.m_imageListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.TabIndex = 0;
            this.m_imageListView.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.LargeImage;
            this.m_imageListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.m_imageListView.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.m_tabControl.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControl.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControl.BoldFont = false;
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.m_tabControl.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_tabControl.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.m_tabControl.HotTrack = true;
            this.m_tabControl.Location = new System.Drawing.Point(0, 466);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Visible = false;
            this.m_tabControl.Size = new System.Drawing.Size(688, 24);
            this.m_tabControl.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.ByTemplate;
            this.m_tabControl.TabIndex = 1;
            this.m_tabControl.ItemSize = new System.Drawing.Size(70, 25);
            this.m_tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);

            // 
            // ImageListViewProjectMedia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_imageListView);
            this.Controls.Add(this.m_tabControl);
            this.Name = "ImageListViewProjectMedia";
            this.Size = new System.Drawing.Size(688, 498);
            this.m_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
