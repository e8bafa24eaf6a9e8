using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Framework.Document;
using System.Collections.Generic;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>   List view containing thumbnails of different items          </summary>
    public partial class DatabaseObjectListView : UserControl
    {
        #region Constants

        /// <summary>   The thumbnail size scale.   </summary>
        private static readonly Size m_thumbnailSizeScale = DpiCompensateHelper.CompensateDpi(new Size(256, 256));

        #endregion

        #region Declarations

        /// <summary>   The m_object database links.    </summary>
        internal static List<ProjectRecord> m_projectsSource = new List<ProjectRecord>();

        #endregion

        /// <summary>
        /// Filter string for a zip file dialog; the text before the bar is the visible label and
        /// the part after it is the pattern.
        /// </summary>
        public static String ZipFileFilter = "Zip file (*.zip) | *.zip";
        /// <summary>
        /// Bare extension with no leading dot, so callers add the dot themselves when they build a
        /// file name.
        /// </summary>
        public static String ZipExtension = "zip";

        #region Designer generated code

        /// <summary>   Required method for Designer support - do not modify 
        ///             the contents of this method with the code 
        ///             editor.  </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelToolBar = new Framework.Skin.Controls.AdvancedPanel();
            this.buttonFilters = new Framework.Skin.Controls.AdvancedButton();
            this.panelFilters = new Framework.Skin.Controls.AdvancedPanel();
            this.searchTextBox = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.buttonZoomOut = new Framework.Skin.Controls.AdvancedButton();
            this.buttonShowCaptions = new Framework.Skin.Controls.AdvancedButton();
            this.buttonResetZoom = new Framework.Skin.Controls.AdvancedButton();
            this.buttonZoomIn = new Framework.Skin.Controls.AdvancedButton();
            this.imageListView = new Framework.Skin.Controls.ImageListView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemProportionalThumbs = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemShowInfoSymbols = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemAddToBasket = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemAddToFavorites = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemRemoveFromFavorites = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemShowInBrowser = new Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDelete = new Framework.UI.AdvancedToolStripMenuItem();
            this.menuItemProperties = new Framework.UI.AdvancedToolStripMenuItem();
            this.labelInfo = new Framework.Skin.Controls.AdvancedLabel();
            this.pageControl = new Priteza.MiroTo.BasketBrowser.PageControl();
            this.panelToolBar.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.buttonFilters);
            this.panelToolBar.Controls.Add(this.panelFilters);
            this.panelToolBar.Controls.Add(this.searchTextBox);
            this.panelToolBar.Controls.Add(this.buttonZoomOut);
            this.panelToolBar.Controls.Add(this.buttonShowCaptions);
            this.panelToolBar.Controls.Add(this.buttonResetZoom);
            this.panelToolBar.Controls.Add(this.buttonZoomIn);
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolBar.Location = new System.Drawing.Point(0, 0);
            this.panelToolBar.Name = "m_panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(246, 57);
            this.panelToolBar.TabIndex = 0;
            // 
            // m_buttonShowFilters
            // 
            this.buttonFilters.AdvancedMode = true;
            this.buttonFilters.AutoCheck = false;
            this.buttonFilters.BackColor = System.Drawing.Color.Transparent;
            this.buttonFilters.BackColorGradient = System.Drawing.Color.White;
            this.buttonFilters.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonFilters.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonFilters.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonFilters.Checked = false;
            this.buttonFilters.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonFilters.Description = "Show filters";
            this.buttonFilters.DisabledIcon = null;
            this.buttonFilters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFilters.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonFilters.Icon = null;
            this.buttonFilters.IconMouseDown = null;
            this.buttonFilters.IconMouseOver = null;
            this.buttonFilters.IgnoreSkin = false;
            this.buttonFilters.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonFilters.Location = new System.Drawing.Point(88, 4);
            this.buttonFilters.Name = "m_buttonShowFilters";
            this.buttonFilters.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonFilters.ShowDialogIndicator = false;
            this.buttonFilters.ShowSettingsIndicator = false;
            this.buttonFilters.Size = new System.Drawing.Size(18, 18);
            this.buttonFilters.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonFilters.TabIndex = 7;
            this.buttonFilters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonFilters.TextAntiAlias = false;
            this.buttonFilters.TextOffset = 0;
            this.buttonFilters.UseVisualStyleBackColor = false;
            this.buttonFilters.Click += new System.EventHandler(this.onShowHideFilter);
            // 
            // m_panelFilters
            // 
            this.panelFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFilters.Location = new System.Drawing.Point(0, 28);
            this.panelFilters.Name = "m_panelFilters";
            this.panelFilters.Size = new System.Drawing.Size(244, 27);
            this.panelFilters.TabIndex = 6;
            // 
            // m_searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.BackColor = System.Drawing.Color.White;
            this.searchTextBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.searchTextBox.Location = new System.Drawing.Point(111, 4);
            this.searchTextBox.Name = "m_searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(131, 20);
            this.searchTextBox.TabIndex = 4;
            // 
            // m_buttonZoomOut
            // 
            this.buttonZoomOut.AdvancedMode = true;
            this.buttonZoomOut.AutoCheck = false;
            this.buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonZoomOut.Checked = false;
            this.buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonZoomOut.Description = "Zoom Out";
            this.buttonZoomOut.DisabledIcon = null;
            this.buttonZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonZoomOut.Icon = null;
            this.buttonZoomOut.IconMouseDown = null;
            this.buttonZoomOut.IconMouseOver = null;
            this.buttonZoomOut.IgnoreSkin = false;
            this.buttonZoomOut.Location = new System.Drawing.Point(24, 4);
            this.buttonZoomOut.Name = "m_buttonZoomOut";
            this.buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonZoomOut.ShowDialogIndicator = false;
            this.buttonZoomOut.ShowSettingsIndicator = false;
            this.buttonZoomOut.Size = new System.Drawing.Size(18, 18);
            this.buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonZoomOut.TabIndex = 1;
            this.buttonZoomOut.TextAntiAlias = false;
            this.buttonZoomOut.TextOffset = 0;
            this.buttonZoomOut.UseVisualStyleBackColor = false;
            this.buttonZoomOut.Click += new System.EventHandler(this.DecreaseIconSizeButtonClick);
            // 
            // m_buttonShowOrderNumbers
            // 
            this.buttonShowCaptions.AdvancedMode = true;
            this.buttonShowCaptions.AutoCheck = false;
            this.buttonShowCaptions.BackColor = System.Drawing.Color.Transparent;
            this.buttonShowCaptions.BackColorGradient = System.Drawing.Color.White;
            this.buttonShowCaptions.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonShowCaptions.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonShowCaptions.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonShowCaptions.Checked = false;
            this.buttonShowCaptions.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonShowCaptions.Description = "Show captions";
            this.buttonShowCaptions.DisabledIcon = null;
            this.buttonShowCaptions.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonShowCaptions.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonShowCaptions.Icon = null;
            this.buttonShowCaptions.IconMouseDown = null;
            this.buttonShowCaptions.IconMouseOver = null;
            this.buttonShowCaptions.IgnoreSkin = false;
            this.buttonShowCaptions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonShowCaptions.Location = new System.Drawing.Point(66, 4);
            this.buttonShowCaptions.Name = "m_buttonShowOrderNumbers";
            this.buttonShowCaptions.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonShowCaptions.ShowDialogIndicator = false;
            this.buttonShowCaptions.ShowSettingsIndicator = false;
            this.buttonShowCaptions.Size = new System.Drawing.Size(18, 18);
            this.buttonShowCaptions.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonShowCaptions.TabIndex = 3;
            this.buttonShowCaptions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonShowCaptions.TextAntiAlias = false;
            this.buttonShowCaptions.TextOffset = 0;
            this.buttonShowCaptions.UseVisualStyleBackColor = false;
            this.buttonShowCaptions.Click += new System.EventHandler(this.m_buttonShowOrderNumbers_Click);
            // 
            // m_buttonResetZoom
            // 
            this.buttonResetZoom.AdvancedMode = true;
            this.buttonResetZoom.AutoCheck = false;
            this.buttonResetZoom.BackColor = System.Drawing.Color.Transparent;
            this.buttonResetZoom.BackColorGradient = System.Drawing.Color.White;
            this.buttonResetZoom.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonResetZoom.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonResetZoom.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonResetZoom.Checked = false;
            this.buttonResetZoom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonResetZoom.Description = "Reset Zoom";
            this.buttonResetZoom.DisabledIcon = null;
            this.buttonResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResetZoom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonResetZoom.Icon = null;
            this.buttonResetZoom.IconMouseDown = null;
            this.buttonResetZoom.IconMouseOver = null;
            this.buttonResetZoom.IgnoreSkin = false;
            this.buttonResetZoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonResetZoom.Location = new System.Drawing.Point(44, 4);
            this.buttonResetZoom.Name = "m_buttonResetZoom";
            this.buttonResetZoom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonResetZoom.ShowDialogIndicator = false;
            this.buttonResetZoom.ShowSettingsIndicator = false;
            this.buttonResetZoom.Size = new System.Drawing.Size(18, 18);
            this.buttonResetZoom.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonResetZoom.TabIndex = 2;
            this.buttonResetZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonResetZoom.TextAntiAlias = false;
            this.buttonResetZoom.TextOffset = 0;
            this.buttonResetZoom.UseVisualStyleBackColor = false;
            this.buttonResetZoom.Click += new System.EventHandler(this.ResetIconSizeButtonClick);
            // 
            // m_buttonZoomIn
            // 
            this.buttonZoomIn.AdvancedMode = true;
            this.buttonZoomIn.AutoCheck = false;
            this.buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonZoomIn.Checked = false;
            this.buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonZoomIn.Description = "Zoom In";
            this.buttonZoomIn.DisabledIcon = null;
            this.buttonZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonZoomIn.Icon = null;
            this.buttonZoomIn.IconMouseDown = null;
            this.buttonZoomIn.IconMouseOver = null;
            this.buttonZoomIn.IgnoreSkin = false;
            this.buttonZoomIn.Location = new System.Drawing.Point(4, 4);
            this.buttonZoomIn.Name = "m_buttonZoomIn";
            this.buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonZoomIn.ShowDialogIndicator = false;
            this.buttonZoomIn.ShowSettingsIndicator = false;
            this.buttonZoomIn.Size = new System.Drawing.Size(18, 18);
            this.buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonZoomIn.TabIndex = 0;
            this.buttonZoomIn.TextAntiAlias = false;
            this.buttonZoomIn.TextOffset = 0;
            this.buttonZoomIn.UseVisualStyleBackColor = false;
            this.buttonZoomIn.Click += new System.EventHandler(this.IncreaseIconSizeButtonClick);
            // 
            // m_listViewObjects
            // 
            this.imageListView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.imageListView.AllowColumnReorder = false;
            this.imageListView.AllowDrop = true;
            this.imageListView.AscendingSortedImg = null;
            this.imageListView.AutoFocusWhileDragItem = false;
            this.imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.imageListView.ContextMenuStrip = this.contextMenuStrip;
            this.imageListView.CorruptImg = null;
            this.imageListView.DescendingSortedImg = null;
            this.imageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListView.EditMode = true;
            this.imageListView.FullRowSelect = true;
            this.imageListView.HideSelectionAdvanced = true;
            this.imageListView.LabelEdit = false;
            this.imageListView.LoadingImg = null;
            this.imageListView.Location = new System.Drawing.Point(0, 57);
            this.imageListView.MultiSelect = true;
            this.imageListView.NAImg = null;
            this.imageListView.Name = "m_listViewObjects";
            this.imageListView.ShowProgressBar = true;
            this.imageListView.Size = new System.Drawing.Size(246, 572);
            this.imageListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.imageListView.Sorted = System.Windows.Forms.SortOrder.None;
            this.imageListView.SortedColumn = -1;
            this.imageListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.imageListView.TabIndex = 1;
            this.imageListView.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbsView;
            this.imageListView.SelectedIndexChanged += new System.EventHandler(this.OnListViewObjects_SelectedIndexChanged);
            this.imageListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnListViewObjectsg_ItemDrop);
            this.imageListView.DoubleClick += new System.EventHandler(this.OnListViewObjects_DoubleClick);
            this.imageListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListViewObjects_KeyPress);
            this.imageListView.ItemMouseUp += new System.EventHandler(this.OnListViewObjects_Click);
            this.imageListView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnListViewObjects_MouseWheel);
            this.imageListView.ListViewMouseLeave += new System.EventHandler(this.OnListViewObjects_MouseLeave);
            this.imageListView.ListViewMouseEnter += new System.EventHandler(this.OnListViewObjects_MouseEnter);
            this.imageListView.ListViewNCAreaMouseLeave += new System.EventHandler(this.OnListViewObjects_NCAreaMouseLeave);
            this.imageListView.EmptySpaceMouseUp += new System.EventHandler(this.OnListViewObjects_EmptySpaceMouseUp);
            this.imageListView.EmptySpaceMouseDown += new System.EventHandler(this.OnListViewObjects_EmptySpaceMouseDown);
            // 
            // m_contextMenuList
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemProportionalThumbs,
            this.menuItemShowInfoSymbols,
            this.menuItemAddToBasket,
            this.menuItemAddToFavorites,
            this.menuItemRemoveFromFavorites,
            this.menuItemShowInBrowser,
            this.toolStripSeparator,
            this.menuItemDelete,
            this.menuItemProperties});
            this.contextMenuStrip.AutoSize = true;
            this.contextMenuStrip.Name = "m_contextMenuList";
            this.contextMenuStrip.Size = new System.Drawing.Size(180, 160);
            this.contextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.OnContextMenuClosed);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_toolStripLvMaterial_Opening);
            // 
            // m_menuItemProportionalThumbnails
            // 
            this.menuItemProportionalThumbs.Name = "m_menuItemProportionalThumbnails";
            this.menuItemProportionalThumbs.Size = new System.Drawing.Size(180, 32);
            this.menuItemProportionalThumbs.Text = "Proportional thumbnails";
            this.menuItemProportionalThumbs.Click += new System.EventHandler(this.showProportionalThumbnailsToolStripMenuItem_Click);
            // 
            // m_menuItemShowInfoSymbols
            // 
            this.menuItemShowInfoSymbols.Name = "m_menuItemShowInfoSymbols";
            this.menuItemShowInfoSymbols.Size = new System.Drawing.Size(180, 32);
            this.menuItemShowInfoSymbols.Text = "Show info symbols";
            this.menuItemShowInfoSymbols.Click += new System.EventHandler(this.showInfoSymbolsToolStripMenuItem_Click);
            // 
            // m_menuItemAddToBasket
            // 
            this.menuItemAddToBasket.Name = "m_menuItemAddToBasket";
            this.menuItemAddToBasket.Size = new System.Drawing.Size(180, 32);
            this.menuItemAddToBasket.Text = "Add to Basket";
            // 
            // m_menuItemAddToFavorites
            // 
            this.menuItemAddToFavorites.Name = "m_menuItemAddToFavorites";
            this.menuItemAddToFavorites.Size = new System.Drawing.Size(161, 32);
            this.menuItemAddToFavorites.Text = "Add to Favorites";
            this.menuItemAddToFavorites.Click += new System.EventHandler(this.ButtonAddToFavoritesClick);
            // 
            // m_menuItemRemoveFromFavorites
            // 
            this.menuItemRemoveFromFavorites.Name = "m_menuItemRemoveFromFavorites";
            this.menuItemRemoveFromFavorites.Size = new System.Drawing.Size(161, 32);
            this.menuItemRemoveFromFavorites.Text = "Remove to Favorites";
            this.menuItemRemoveFromFavorites.Click += new System.EventHandler(this.ButtonClickRemoveFromFavorites);
            // 
            // m_menuItemShowInBrowser
            // 
            this.menuItemShowInBrowser.Name = "m_menuItemShowInBrowser";
            this.menuItemShowInBrowser.Size = new System.Drawing.Size(161, 32);
            this.menuItemShowInBrowser.Text = "Show in Browser";
            this.menuItemShowInBrowser.Click += new System.EventHandler(this.m_showInBrowser_Click);
            // 
            // m_toolStripSeparator1
            // 
            this.toolStripSeparator.Name = "m_toolStripSeparator1";
            this.toolStripSeparator.Size = new System.Drawing.Size(158, 6);
            // 
            // m_menuItemDelete
            // 
            this.menuItemDelete.Enabled = false;
            this.menuItemDelete.Name = "m_menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(161, 32);
            this.menuItemDelete.Text = "Delete";
            this.menuItemDelete.Visible = false;
            // 
            // m_menuItemProperties
            // 
            this.menuItemProperties.Name = "m_menuItemProperties";
            this.menuItemProperties.Size = new System.Drawing.Size(161, 32);
            this.menuItemProperties.Text = "Properties";
            this.menuItemProperties.Click += new System.EventHandler(this.OnPropertiesClick);
            // 
            // m_noItemsLabel
            // 
            this.labelInfo.AutoSize = false;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo.Location = new System.Drawing.Point(29, 26);
            this.labelInfo.Name = "m_noItemsLabel";
            this.labelInfo.Size = new System.Drawing.Size(215, 17);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "No items";
            this.labelInfo.Visible = false;
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_pageControl
            // 
            this.pageControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageControl.Location = new System.Drawing.Point(0, 627);
            this.pageControl.Name = "m_pageControl";
            this.pageControl.Size = new System.Drawing.Size(246, 24);
            this.pageControl.TabIndex = 2;
            this.pageControl.ChangePage += new Priteza.MiroTo.BasketBrowser.PageControl.ChangePageDelegate(this.m_pageControl_ChangePage);
            // 
            // DatabaseObjectListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.imageListView);
            this.Controls.Add(this.pageControl);
            this.Controls.Add(this.panelToolBar);
            this.Name = "DatabaseObjectListView";
            this.Size = new System.Drawing.Size(246, 651);
            this.panelToolBar.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
