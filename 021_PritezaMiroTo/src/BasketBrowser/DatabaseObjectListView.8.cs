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
            this.gsh = new System.ComponentModel.Container();
            this.gsk = new Framework.Skin.Controls.AdvancedPanel();
            this.gsv = new Framework.Skin.Controls.AdvancedButton();
            this.gsu = new Framework.Skin.Controls.AdvancedPanel();
            this.gsp = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.gsl = new Framework.Skin.Controls.AdvancedButton();
            this.gsm = new Framework.Skin.Controls.AdvancedButton();
            this.gsn = new Framework.Skin.Controls.AdvancedButton();
            this.gso = new Framework.Skin.Controls.AdvancedButton();
            this.gsj = new Framework.Skin.Controls.ImageListView();
            this.gsr = new System.Windows.Forms.ContextMenuStrip(this.gsh);
            this.gss = new Framework.UI.AdvancedToolStripMenuItem();
            this.D = new Framework.UI.AdvancedToolStripMenuItem();
            this.e = new Framework.UI.AdvancedToolStripMenuItem();
            this.E = new Framework.UI.AdvancedToolStripMenuItem();
            this.f = new Framework.UI.AdvancedToolStripMenuItem();
            this.F = new Framework.UI.AdvancedToolStripMenuItem();
            this.gst = new System.Windows.Forms.ToolStripSeparator();
            this.G = new Framework.UI.AdvancedToolStripMenuItem();
            this.g = new Framework.UI.AdvancedToolStripMenuItem();
            this.gsi = new Framework.Skin.Controls.AdvancedLabel();
            this.gsq = new Priteza.MiroTo.BasketBrowser.PageControl();
            this.gsk.SuspendLayout();
            this.gsr.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelToolBar
            // 
            this.gsk.Controls.Add(this.gsv);
            this.gsk.Controls.Add(this.gsu);
            this.gsk.Controls.Add(this.gsp);
            this.gsk.Controls.Add(this.gsl);
            this.gsk.Controls.Add(this.gsm);
            this.gsk.Controls.Add(this.gsn);
            this.gsk.Controls.Add(this.gso);
            this.gsk.Dock = System.Windows.Forms.DockStyle.Top;
            this.gsk.Location = new System.Drawing.Point(0, 0);
            this.gsk.Name = "m_panelToolBar";
            this.gsk.Size = new System.Drawing.Size(246, 57);
            this.gsk.TabIndex = 0;
            // 
            // m_buttonShowFilters
            // 
            this.gsv.AdvancedMode = true;
            this.gsv.AutoCheck = false;
            this.gsv.BackColor = System.Drawing.Color.Transparent;
            this.gsv.BackColorGradient = System.Drawing.Color.White;
            this.gsv.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsv.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsv.BottomColorGradient = System.Drawing.Color.Empty;
            this.gsv.Checked = false;
            this.gsv.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.gsv.Description = "Show filters";
            this.gsv.DisabledIcon = null;
            this.gsv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gsv.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.gsv.Icon = null;
            this.gsv.IconMouseDown = null;
            this.gsv.IconMouseOver = null;
            this.gsv.IgnoreSkin = false;
            this.gsv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gsv.Location = new System.Drawing.Point(88, 4);
            this.gsv.Name = "m_buttonShowFilters";
            this.gsv.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.gsv.ShowDialogIndicator = false;
            this.gsv.ShowSettingsIndicator = false;
            this.gsv.Size = new System.Drawing.Size(18, 18);
            this.gsv.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.gsv.TabIndex = 7;
            this.gsv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gsv.TextAntiAlias = false;
            this.gsv.TextOffset = 0;
            this.gsv.UseVisualStyleBackColor = false;
            this.gsv.Click += new System.EventHandler(this.ButtonShowFilters_Click);
            // 
            // m_panelFilters
            // 
            this.gsu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gsu.Location = new System.Drawing.Point(0, 28);
            this.gsu.Name = "m_panelFilters";
            this.gsu.Size = new System.Drawing.Size(244, 27);
            this.gsu.TabIndex = 6;
            // 
            // m_searchTextBox
            // 
            this.gsp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gsp.BackColor = System.Drawing.Color.White;
            this.gsp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.gsp.Location = new System.Drawing.Point(111, 4);
            this.gsp.Name = "m_searchTextBox";
            this.gsp.Size = new System.Drawing.Size(131, 20);
            this.gsp.TabIndex = 4;
            // 
            // m_buttonZoomOut
            // 
            this.gsl.AdvancedMode = true;
            this.gsl.AutoCheck = false;
            this.gsl.BackColor = System.Drawing.Color.Transparent;
            this.gsl.BackColorGradient = System.Drawing.Color.White;
            this.gsl.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsl.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsl.BottomColorGradient = System.Drawing.Color.Empty;
            this.gsl.Checked = false;
            this.gsl.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.gsl.Description = "Zoom Out";
            this.gsl.DisabledIcon = null;
            this.gsl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gsl.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.gsl.Icon = null;
            this.gsl.IconMouseDown = null;
            this.gsl.IconMouseOver = null;
            this.gsl.IgnoreSkin = false;
            this.gsl.Location = new System.Drawing.Point(24, 4);
            this.gsl.Name = "m_buttonZoomOut";
            this.gsl.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.gsl.ShowDialogIndicator = false;
            this.gsl.ShowSettingsIndicator = false;
            this.gsl.Size = new System.Drawing.Size(18, 18);
            this.gsl.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.gsl.TabIndex = 1;
            this.gsl.TextAntiAlias = false;
            this.gsl.TextOffset = 0;
            this.gsl.UseVisualStyleBackColor = false;
            this.gsl.Click += new System.EventHandler(this.m_buttonZoomOut_Click);
            // 
            // m_buttonShowOrderNumbers
            // 
            this.gsm.AdvancedMode = true;
            this.gsm.AutoCheck = false;
            this.gsm.BackColor = System.Drawing.Color.Transparent;
            this.gsm.BackColorGradient = System.Drawing.Color.White;
            this.gsm.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsm.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsm.BottomColorGradient = System.Drawing.Color.Empty;
            this.gsm.Checked = false;
            this.gsm.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.gsm.Description = "Show captions";
            this.gsm.DisabledIcon = null;
            this.gsm.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gsm.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.gsm.Icon = null;
            this.gsm.IconMouseDown = null;
            this.gsm.IconMouseOver = null;
            this.gsm.IgnoreSkin = false;
            this.gsm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gsm.Location = new System.Drawing.Point(66, 4);
            this.gsm.Name = "m_buttonShowOrderNumbers";
            this.gsm.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.gsm.ShowDialogIndicator = false;
            this.gsm.ShowSettingsIndicator = false;
            this.gsm.Size = new System.Drawing.Size(18, 18);
            this.gsm.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.gsm.TabIndex = 3;
            this.gsm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gsm.TextAntiAlias = false;
            this.gsm.TextOffset = 0;
            this.gsm.UseVisualStyleBackColor = false;
            this.gsm.Click += new System.EventHandler(this.m_buttonShowOrderNumbers_Click);
            // 
            // m_buttonResetZoom
            // 
            this.gsn.AdvancedMode = true;
            this.gsn.AutoCheck = false;
            this.gsn.BackColor = System.Drawing.Color.Transparent;
            this.gsn.BackColorGradient = System.Drawing.Color.White;
            this.gsn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gsn.BottomColorGradient = System.Drawing.Color.Empty;
            this.gsn.Checked = false;
            this.gsn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.gsn.Description = "Reset Zoom";
            this.gsn.DisabledIcon = null;
            this.gsn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gsn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.gsn.Icon = null;
            this.gsn.IconMouseDown = null;
            this.gsn.IconMouseOver = null;
            this.gsn.IgnoreSkin = false;
            this.gsn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gsn.Location = new System.Drawing.Point(44, 4);
            this.gsn.Name = "m_buttonResetZoom";
            this.gsn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.gsn.ShowDialogIndicator = false;
            this.gsn.ShowSettingsIndicator = false;
            this.gsn.Size = new System.Drawing.Size(18, 18);
            this.gsn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.gsn.TabIndex = 2;
            this.gsn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gsn.TextAntiAlias = false;
            this.gsn.TextOffset = 0;
            this.gsn.UseVisualStyleBackColor = false;
            this.gsn.Click += new System.EventHandler(this.m_buttonResetZoom_Click);
            // 
            // m_buttonZoomIn
            // 
            this.gso.AdvancedMode = true;
            this.gso.AutoCheck = false;
            this.gso.BackColor = System.Drawing.Color.Transparent;
            this.gso.BackColorGradient = System.Drawing.Color.White;
            this.gso.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gso.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.gso.BottomColorGradient = System.Drawing.Color.Empty;
            this.gso.Checked = false;
            this.gso.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.gso.Description = "Zoom In";
            this.gso.DisabledIcon = null;
            this.gso.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gso.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.gso.Icon = null;
            this.gso.IconMouseDown = null;
            this.gso.IconMouseOver = null;
            this.gso.IgnoreSkin = false;
            this.gso.Location = new System.Drawing.Point(4, 4);
            this.gso.Name = "m_buttonZoomIn";
            this.gso.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.gso.ShowDialogIndicator = false;
            this.gso.ShowSettingsIndicator = false;
            this.gso.Size = new System.Drawing.Size(18, 18);
            this.gso.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.gso.TabIndex = 0;
            this.gso.TextAntiAlias = false;
            this.gso.TextOffset = 0;
            this.gso.UseVisualStyleBackColor = false;
            this.gso.Click += new System.EventHandler(this.m_buttonZoomIn_Click);
            // 
            // m_listViewObjects
            // 
            this.gsj.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.gsj.AllowColumnReorder = false;
            this.gsj.AllowDrop = true;
            this.gsj.AscendingSortedImg = null;
            this.gsj.AutoFocusWhileDragItem = false;
            this.gsj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gsj.ContextMenuStrip = this.gsr;
            this.gsj.CorruptImg = null;
            this.gsj.DescendingSortedImg = null;
            this.gsj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gsj.EditMode = true;
            this.gsj.FullRowSelect = true;
            this.gsj.HideSelectionAdvanced = true;
            this.gsj.LabelEdit = false;
            this.gsj.LoadingImg = null;
            this.gsj.Location = new System.Drawing.Point(0, 57);
            this.gsj.MultiSelect = true;
            this.gsj.NAImg = null;
            this.gsj.Name = "m_listViewObjects";
            this.gsj.ShowProgressBar = true;
            this.gsj.Size = new System.Drawing.Size(246, 572);
            this.gsj.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.gsj.Sorted = System.Windows.Forms.SortOrder.None;
            this.gsj.SortedColumn = -1;
            this.gsj.Sorting = System.Windows.Forms.SortOrder.None;
            this.gsj.TabIndex = 1;
            this.gsj.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.ThumbsView;
            this.gsj.SelectedIndexChanged += new System.EventHandler(this.ListViewItemSelected);
            this.gsj.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ImageListView_ItemDrag);
            this.gsj.DoubleClick += new System.EventHandler(this.ImageListView_DoubleClick);
            this.gsj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageListView_KeyDown);
            this.gsj.ItemMouseUp += new System.EventHandler(this.ListViewMouseUp);
            this.gsj.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.m_listViewObjects_MouseWheel);
            this.gsj.ListViewMouseLeave += new System.EventHandler(this.ListViewMouseLeave);
            this.gsj.ListViewMouseEnter += new System.EventHandler(this.ListViewMouseEnter);
            this.gsj.ListViewNCAreaMouseLeave += new System.EventHandler(this.ListViewNCAreaMouseLeave);
            this.gsj.EmptySpaceMouseUp += new System.EventHandler(this.ListViewEmptySpaceMouseUp);
            this.gsj.EmptySpaceMouseDown += new System.EventHandler(this.ListViewEmptySpaceMouseDown);
            // 
            // m_contextMenuList
            // 
            this.gsr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gss,
            this.D,
            this.e,
            this.E,
            this.f,
            this.F,
            this.gst,
            this.G,
            this.g});
            this.gsr.AutoSize = true;
            this.gsr.Name = "m_contextMenuList";
            this.gsr.Size = new System.Drawing.Size(180, 160);
            this.gsr.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.ListContextMenuHeaderClosed);
            this.gsr.Opening += new System.ComponentModel.CancelEventHandler(this.ListContextMenuOpening);
            // 
            // m_menuItemProportionalThumbnails
            // 
            this.gss.Name = "m_menuItemProportionalThumbnails";
            this.gss.Size = new System.Drawing.Size(180, 32);
            this.gss.Text = "Proportional thumbnails";
            this.gss.Click += new System.EventHandler(this.ProportionalThumbnailsCheckedChanged);
            // 
            // m_menuItemShowInfoSymbols
            // 
            this.D.Name = "m_menuItemShowInfoSymbols";
            this.D.Size = new System.Drawing.Size(180, 32);
            this.D.Text = "Show info symbols";
            this.D.Click += new System.EventHandler(this.InfoSymbolsCheckedChanged);
            // 
            // m_menuItemAddToBasket
            // 
            this.e.Name = "m_menuItemAddToBasket";
            this.e.Size = new System.Drawing.Size(180, 32);
            this.e.Text = "Add to Basket";
            // 
            // m_menuItemAddToFavorites
            // 
            this.E.Name = "m_menuItemAddToFavorites";
            this.E.Size = new System.Drawing.Size(161, 32);
            this.E.Text = "Add to Favorites";
            this.E.Click += new System.EventHandler(this.ButtonAddToFavoritesClick);
            // 
            // m_menuItemRemoveFromFavorites
            // 
            this.f.Name = "m_menuItemRemoveFromFavorites";
            this.f.Size = new System.Drawing.Size(161, 32);
            this.f.Text = "Remove to Favorites";
            this.f.Click += new System.EventHandler(this.ButtonClickRemoveFromFavorites);
            // 
            // m_menuItemShowInBrowser
            // 
            this.F.Name = "m_menuItemShowInBrowser";
            this.F.Size = new System.Drawing.Size(161, 32);
            this.F.Text = "Show in Browser";
            this.F.Click += new System.EventHandler(this.OpenObjectLinkInBrowserMenuItem_Click);
            // 
            // m_toolStripSeparator1
            // 
            this.gst.Name = "m_toolStripSeparator1";
            this.gst.Size = new System.Drawing.Size(158, 6);
            // 
            // m_menuItemDelete
            // 
            this.G.Enabled = false;
            this.G.Name = "m_menuItemDelete";
            this.G.Size = new System.Drawing.Size(161, 32);
            this.G.Text = "Delete";
            this.G.Visible = false;
            // 
            // m_menuItemProperties
            // 
            this.g.Name = "m_menuItemProperties";
            this.g.Size = new System.Drawing.Size(161, 32);
            this.g.Text = "Properties";
            this.g.Click += new System.EventHandler(this.OnPropertiesClick);
            // 
            // m_noItemsLabel
            // 
            this.gsi.AutoSize = false;
            this.gsi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gsi.BackColor = System.Drawing.Color.Transparent;
            this.gsi.Location = new System.Drawing.Point(29, 26);
            this.gsi.Name = "m_noItemsLabel";
            this.gsi.Size = new System.Drawing.Size(215, 17);
            this.gsi.TabIndex = 0;
            this.gsi.Text = "No items";
            this.gsi.Visible = false;
            this.gsi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_pageControl
            // 
            this.gsq.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gsq.Location = new System.Drawing.Point(0, 627);
            this.gsq.Name = "m_pageControl";
            this.gsq.Size = new System.Drawing.Size(246, 24);
            this.gsq.TabIndex = 2;
            this.gsq.ChangePage += new Priteza.MiroTo.BasketBrowser.PageControl.ChangePageDelegate(this.m_pageControl_ChangePage);
            // 
            // DatabaseObjectListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gsi);
            this.Controls.Add(this.gsj);
            this.Controls.Add(this.gsq);
            this.Controls.Add(this.gsk);
            this.Name = "DatabaseObjectListView";
            this.Size = new System.Drawing.Size(246, 651);
            this.gsk.ResumeLayout(false);
            this.gsr.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
