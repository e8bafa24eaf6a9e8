/*
 * A WinForms user control that lists the restrictions of an IDM sanitary database on the left and,
 * for the selected restriction, its option combinations on the right. SetDatabase stores the
 * database in CurrentDB, runs the one-time setup in InitControls3 on first use, and refills the
 * restriction list from IdmObjectsEditor. Selecting a restriction rebuilds the right-hand list
 * from that restriction's OptionCombinations. The view combo box switches the restriction list
 * between details and thumbnails. Its handler is attached only after setup, so choosing the
 * initial entry does not trigger a refill. Add, Edit and Delete open RestrictionPropertiesForm or
 * a confirmation box, checking writability through SanitaryHelpers2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;

namespace SanitaryBrowser
{
    /// <summary>
    /// Control listing the installer restrictions IDM data.
    /// </summary>
    public class RestrictionsViewControl : UserControl
    {
        private AdvancedButton m_buttonDeleteRestriction;
        private AdvancedButton m_buttonEditRestriction;
        private AdvancedButton m_buttonAddRestriction;
        private AdvancedComboBox m_comboBoxViewMode;
        private ToolStripMenuItem m_menuItemRestrictionProperties;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem m_menuItemPasteRestriction;
        private ToolStripMenuItem m_menuItemCopyRestriction;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem m_menuItemAddRestriction;
        private ContextMenuStrip m_contextMenuStripFeature;
        private IContainer components;
        private ToolStripMenuItem m_menuItemDeleteRestriction;
        private Label m_labelViewMode;
        private ImageListView m_listViewRestrictions;
        private Panel m_panelLeft;
        private Splitter m_splitterLeft;
        private Panel m_panelMain;
        private Splitter m_splitter_OPTION_COMBINATION;
        private ImageListView m_listViewOptionCombinations;
        private Panel m_panelTopOptionCombination;
        private SearchObjectTextBoxControl m_textBoxQuickSearchInOptions;
        private Label m_labelQuickSearch;
        private AdvancedButton m_buttonVariationZoomOut;
        private AdvancedButton m_buttonVariationZoomIn;
        private Panel m_panelTopRestrictionList;
        private Panel m_panel_OPTION_COMBINATION;

        /// <summary>
        /// Becomes true only after every step in InitControls3 has succeeded. If setup throws, it
        /// stays false, so the next SetDatabase or InitControls3 call runs the whole setup again.
        /// </summary>
        private bool m_viewInitialized;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RestrictionsViewControl()
        {
            // Builds only the layout and wires the button and list events. Icons, image lists,
            // columns and combo entries come later from InitControls3, which must run before the
            // lists are filled.
            InitializeComponent();
        }

        /// <summary>
        /// Creates the layout: a top bar with search and Add/Edit/Delete, the restriction list
        /// docked left with a splitter, and a main panel holding the option-combination list, its
        /// view/zoom bar and a bottom-docked panel. The form-level Controls.Add order matters
        /// because WinForms docks the last-added control first. The top bar claims the top, then
        /// the left panel and splitter take their strips, and m_panelMain, added first, fills what
        /// remains.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_menuItemRestrictionProperties = new AdvancedToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            m_menuItemPasteRestriction = new AdvancedToolStripMenuItem();
            m_menuItemCopyRestriction = new AdvancedToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            m_menuItemAddRestriction = new AdvancedToolStripMenuItem();
            m_contextMenuStripFeature = new ContextMenuStrip(components);
            m_menuItemDeleteRestriction = new AdvancedToolStripMenuItem();
            m_labelViewMode = new Label();
            m_panelTopRestrictionList = new System.Windows.Forms.Panel();
            m_textBoxQuickSearchInOptions = new SearchObjectTextBoxControl();
            m_labelQuickSearch = new System.Windows.Forms.Label();
            m_buttonDeleteRestriction = new AdvancedButton();
            m_buttonEditRestriction = new AdvancedButton();
            m_buttonAddRestriction = new AdvancedButton();
            m_comboBoxViewMode = new AdvancedComboBox();
            m_listViewRestrictions = new ImageListView();
            m_panelLeft = new System.Windows.Forms.Panel();
            m_splitterLeft = new System.Windows.Forms.Splitter();
            m_panelMain = new System.Windows.Forms.Panel();
            m_listViewOptionCombinations = new ImageListView();
            m_panelTopOptionCombination = new System.Windows.Forms.Panel();
            m_buttonVariationZoomOut = new AdvancedButton();
            m_buttonVariationZoomIn = new AdvancedButton();
            m_splitter_OPTION_COMBINATION = new System.Windows.Forms.Splitter();
            m_panel_OPTION_COMBINATION = new System.Windows.Forms.Panel();
            m_contextMenuStripFeature.SuspendLayout();
            m_panelTopRestrictionList.SuspendLayout();
            m_panelLeft.SuspendLayout();
            m_panelMain.SuspendLayout();
            m_panelTopOptionCombination.SuspendLayout();
            SuspendLayout();
            // 
            // m_menuItemRestrictionProperties
            // 
            m_menuItemRestrictionProperties.Name = "m_menuItemRestrictionProperties";
            m_menuItemRestrictionProperties.Size = new Size(249, 38);
            m_menuItemRestrictionProperties.Text = "Properties";
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(246, 6);
            // 
            // m_menuItemPasteRestriction
            // 
            m_menuItemPasteRestriction.Name = "m_menuItemPasteRestriction";
            m_menuItemPasteRestriction.Size = new Size(249, 38);
            m_menuItemPasteRestriction.Text = "Paste";
            // 
            // m_menuItemCopyRestriction
            // 
            m_menuItemCopyRestriction.Name = "m_menuItemCopyRestriction";
            m_menuItemCopyRestriction.Size = new Size(249, 38);
            m_menuItemCopyRestriction.Text = "Copy";
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(246, 6);
            // 
            // m_menuItemAddRestriction
            // 
            m_menuItemAddRestriction.Name = "m_menuItemAddRestriction";
            m_menuItemAddRestriction.Size = new Size(249, 38);
            m_menuItemAddRestriction.Text = "Add Restriction";
            // 
            // m_contextMenuStripFeature
            // 
            m_contextMenuStripFeature.ImageScalingSize = new System.Drawing.Size(32, 32);
            m_contextMenuStripFeature.Items.AddRange(new ToolStripItem[]{
            m_menuItemAddRestriction,
            toolStripMenuItem2,
            m_menuItemCopyRestriction,
            m_menuItemPasteRestriction,
            m_menuItemDeleteRestriction,
            toolStripMenuItem1,
            m_menuItemRestrictionProperties});
            m_contextMenuStripFeature.Name = "m_contextMenuStripFeature";
            m_contextMenuStripFeature.Size = new Size(250, 206);
            // 
            // m_menuItemDeleteRestriction
            // 
            m_menuItemDeleteRestriction.Name = "m_menuItemDeleteRestriction";
            m_menuItemDeleteRestriction.Size = new Size(249, 38);
            m_menuItemDeleteRestriction.Text = "Delete";
            // 
            // m_labelViewMode
            // 
            m_labelViewMode.Location = new System.Drawing.Point(9, 22);
            m_labelViewMode.Margin = new Padding(4, 0, 4, 0);
            m_labelViewMode.Name = "m_labelViewMode";
            m_labelViewMode.Size = new Size(132, 44);
            m_labelViewMode.TabIndex = 17;
            m_labelViewMode.Text = "View :";
            m_labelViewMode.TextAlign = ContentAlignment.MiddleRight;
            // 
            // m_panelTopRestrictionList
            // 
            m_panelTopRestrictionList.Controls.Add(m_textBoxQuickSearchInOptions);
            m_panelTopRestrictionList.Controls.Add(m_labelQuickSearch);
            m_panelTopRestrictionList.Controls.Add(m_buttonDeleteRestriction);
            m_panelTopRestrictionList.Controls.Add(m_buttonEditRestriction);
            m_panelTopRestrictionList.Controls.Add(m_buttonAddRestriction);
            m_panelTopRestrictionList.Dock = DockStyle.Top;
            m_panelTopRestrictionList.Location = new System.Drawing.Point(0, 0);
            m_panelTopRestrictionList.Margin = new Padding(4);
            m_panelTopRestrictionList.Name = "m_panelTopRestrictionList";
            m_panelTopRestrictionList.Size = new Size(2437, 101);
            m_panelTopRestrictionList.TabIndex = 28;
            // 
            // m_textBoxQuickSearchInOptions
            // 
            m_textBoxQuickSearchInOptions.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            m_textBoxQuickSearchInOptions.BackgroundImageLayout = ImageLayout.None;
            m_textBoxQuickSearchInOptions.Location = new System.Drawing.Point(38, 45);
            m_textBoxQuickSearchInOptions.Margin = new Padding(12);
            m_textBoxQuickSearchInOptions.MinimumSize = new Size(200, 38);
            m_textBoxQuickSearchInOptions.Name = "m_textBoxQuickSearchInOptions";
            m_textBoxQuickSearchInOptions.Size = new Size(263, 38);
            m_textBoxQuickSearchInOptions.TabIndex = 47;
            // 
            // m_labelQuickSearch
            // 
            m_labelQuickSearch.Location = new System.Drawing.Point(40, 9);
            m_labelQuickSearch.Margin = new Padding(6, 0, 6, 0);
            m_labelQuickSearch.Name = "m_labelQuickSearch";
            m_labelQuickSearch.Size = new Size(261, 31);
            m_labelQuickSearch.TabIndex = 48;
            m_labelQuickSearch.Text = "Search:";
            m_labelQuickSearch.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_buttonDeleteRestriction
            // 
            m_buttonDeleteRestriction.ActiveTextColor = false;
            m_buttonDeleteRestriction.AdvancedMode = false;
            m_buttonDeleteRestriction.AutoCheck = false;
            m_buttonDeleteRestriction.AutoScaleIcon = false;
            m_buttonDeleteRestriction.BackColor = System.Drawing.Color.Transparent;
            m_buttonDeleteRestriction.BackColorGradient = System.Drawing.Color.White;
            m_buttonDeleteRestriction.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonDeleteRestriction.BorderStyleLeft = BorderStyles.None;
            m_buttonDeleteRestriction.BorderStyleRight = BorderStyles.None;
            m_buttonDeleteRestriction.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonDeleteRestriction.Checked = false;
            m_buttonDeleteRestriction.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonDeleteRestriction.Description = "";
            m_buttonDeleteRestriction.DialogResult = DialogResult.No;
            m_buttonDeleteRestriction.DisabledIcon = null;
            m_buttonDeleteRestriction.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonDeleteRestriction.Icon = null;
            m_buttonDeleteRestriction.IconMouseDown = null;
            m_buttonDeleteRestriction.IconMouseOver = null;
            m_buttonDeleteRestriction.Id = null;
            m_buttonDeleteRestriction.IgnoreSkin = false;
            m_buttonDeleteRestriction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonDeleteRestriction.Location = new System.Drawing.Point(809, 20);
            m_buttonDeleteRestriction.Margin = new Padding(6);
            m_buttonDeleteRestriction.Name = "m_buttonDeleteRestriction";
            m_buttonDeleteRestriction.OneLine = false;
            m_buttonDeleteRestriction.Orientation = Orientation.Horizontal;
            m_buttonDeleteRestriction.ShowDialogIndicator = false;
            m_buttonDeleteRestriction.ShowMenuIndicator = false;
            m_buttonDeleteRestriction.ShowSettingsIndicator = false;
            m_buttonDeleteRestriction.Size = new Size(182, 63);
            m_buttonDeleteRestriction.Style = ButtonStyles.Default;
            m_buttonDeleteRestriction.TabIndex = 46;
            m_buttonDeleteRestriction.Text = "Delete";
            m_buttonDeleteRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonDeleteRestriction.TextAntiAlias = false;
            m_buttonDeleteRestriction.TextOffset = 0;
            m_buttonDeleteRestriction.UseOverline = false;
            m_buttonDeleteRestriction.UseRightLine = false;
            m_buttonDeleteRestriction.UseVisualStyleBackColor = false;
            m_buttonDeleteRestriction.Click += DeleteRestriction_Click;
            // 
            // m_buttonEditRestriction
            // 
            m_buttonEditRestriction.ActiveTextColor = false;
            m_buttonEditRestriction.AdvancedMode = false;
            m_buttonEditRestriction.AutoCheck = false;
            m_buttonEditRestriction.AutoScaleIcon = false;
            m_buttonEditRestriction.BackColor = System.Drawing.Color.Transparent;
            m_buttonEditRestriction.BackColorGradient = System.Drawing.Color.White;
            m_buttonEditRestriction.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonEditRestriction.BorderStyleLeft = BorderStyles.None;
            m_buttonEditRestriction.BorderStyleRight = BorderStyles.None;
            m_buttonEditRestriction.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonEditRestriction.Checked = false;
            m_buttonEditRestriction.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonEditRestriction.Description = "";
            m_buttonEditRestriction.DialogResult = DialogResult.No;
            m_buttonEditRestriction.DisabledIcon = null;
            m_buttonEditRestriction.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonEditRestriction.Icon = null;
            m_buttonEditRestriction.IconMouseDown = null;
            m_buttonEditRestriction.IconMouseOver = null;
            m_buttonEditRestriction.Id = null;
            m_buttonEditRestriction.IgnoreSkin = false;
            m_buttonEditRestriction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonEditRestriction.Location = new System.Drawing.Point(617, 20);
            m_buttonEditRestriction.Margin = new Padding(6);
            m_buttonEditRestriction.Name = "m_buttonEditRestriction";
            m_buttonEditRestriction.OneLine = false;
            m_buttonEditRestriction.Orientation = Orientation.Horizontal;
            m_buttonEditRestriction.ShowDialogIndicator = false;
            m_buttonEditRestriction.ShowMenuIndicator = false;
            m_buttonEditRestriction.ShowSettingsIndicator = false;
            m_buttonEditRestriction.Size = new Size(182, 63);
            m_buttonEditRestriction.Style = ButtonStyles.Default;
            m_buttonEditRestriction.TabIndex = 45;
            m_buttonEditRestriction.Text = "Edit";
            m_buttonEditRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonEditRestriction.TextAntiAlias = false;
            m_buttonEditRestriction.TextOffset = 0;
            m_buttonEditRestriction.UseOverline = false;
            m_buttonEditRestriction.UseRightLine = false;
            m_buttonEditRestriction.UseVisualStyleBackColor = false;
            m_buttonEditRestriction.Click += EditRestriction_Click;
            // 
            // m_buttonAddRestriction
            // 
            m_buttonAddRestriction.ActiveTextColor = false;
            m_buttonAddRestriction.AdvancedMode = false;
            m_buttonAddRestriction.AutoCheck = false;
            m_buttonAddRestriction.AutoScaleIcon = false;
            m_buttonAddRestriction.BackColor = System.Drawing.Color.Transparent;
            m_buttonAddRestriction.BackColorGradient = System.Drawing.Color.White;
            m_buttonAddRestriction.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonAddRestriction.BorderStyleLeft = BorderStyles.None;
            m_buttonAddRestriction.BorderStyleRight = BorderStyles.None;
            m_buttonAddRestriction.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonAddRestriction.Checked = false;
            m_buttonAddRestriction.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonAddRestriction.Description = "";
            m_buttonAddRestriction.DialogResult = DialogResult.No;
            m_buttonAddRestriction.DisabledIcon = null;
            m_buttonAddRestriction.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonAddRestriction.Icon = null;
            m_buttonAddRestriction.IconMouseDown = null;
            m_buttonAddRestriction.IconMouseOver = null;
            m_buttonAddRestriction.Id = null;
            m_buttonAddRestriction.IgnoreSkin = false;
            m_buttonAddRestriction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonAddRestriction.Location = new System.Drawing.Point(421, 20);
            m_buttonAddRestriction.Margin = new Padding(6);
            m_buttonAddRestriction.Name = "m_buttonAddRestriction";
            m_buttonAddRestriction.OneLine = false;
            m_buttonAddRestriction.Orientation = Orientation.Horizontal;
            m_buttonAddRestriction.ShowDialogIndicator = false;
            m_buttonAddRestriction.ShowMenuIndicator = false;
            m_buttonAddRestriction.ShowSettingsIndicator = false;
            m_buttonAddRestriction.Size = new Size(182, 63);
            m_buttonAddRestriction.Style = ButtonStyles.Default;
            m_buttonAddRestriction.TabIndex = 44;
            m_buttonAddRestriction.Text = "Add ";
            m_buttonAddRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonAddRestriction.TextAntiAlias = false;
            m_buttonAddRestriction.TextOffset = 0;
            m_buttonAddRestriction.UseOverline = false;
            m_buttonAddRestriction.UseRightLine = false;
            m_buttonAddRestriction.UseVisualStyleBackColor = false;
            m_buttonAddRestriction.Click += AddRestriction_Click;
            // 
            // m_comboBoxViewMode
            // 
            m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            m_comboBoxViewMode.DrawMode = DrawMode.OwnerDrawVariable;
            m_comboBoxViewMode.DrawText = true;
            m_comboBoxViewMode.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxViewMode.FlatStyle = FlatStyle.Flat;
            m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            m_comboBoxViewMode.FormattingEnabled = true;
            m_comboBoxViewMode.ItemImageShift = 0;
            m_comboBoxViewMode.ItemTextShift = 0F;
            m_comboBoxViewMode.Location = new System.Drawing.Point(149, 28);
            m_comboBoxViewMode.Margin = new Padding(4);
            m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            m_comboBoxViewMode.Size = new Size(246, 33);
            m_comboBoxViewMode.TabIndex = 18;
            // 
            // m_listViewRestrictions
            // 
            m_listViewRestrictions.Alignment = ListViewAlignment.Top;
            m_listViewRestrictions.AllowColumnReorder = false;
            m_listViewRestrictions.AscendingSortedImg = null;
            m_listViewRestrictions.AutoFocusWhileDragItem = false;
            m_listViewRestrictions.BorderStyle = BorderStyle.Fixed3D;
            m_listViewRestrictions.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            m_listViewRestrictions.CorruptImg = null;
            m_listViewRestrictions.DescendingSortedImg = null;
            m_listViewRestrictions.Dock = DockStyle.Fill;
            m_listViewRestrictions.EditMode = true;
            m_listViewRestrictions.FullRowSelect = true;
            m_listViewRestrictions.HideSelectionAdvanced = true;
            m_listViewRestrictions.IsLastColumnFill = true;
            m_listViewRestrictions.LabelEdit = false;
            m_listViewRestrictions.LoadingImg = null;
            m_listViewRestrictions.Location = new System.Drawing.Point(0, 0);
            m_listViewRestrictions.Margin = new Padding(6);
            m_listViewRestrictions.MultiSelect = true;
            m_listViewRestrictions.NAImg = null;
            m_listViewRestrictions.Name = "m_listViewRestrictions";
            m_listViewRestrictions.OverrideZoomingOnMouseWheel = false;
            m_listViewRestrictions.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            m_listViewRestrictions.ShowItemText = true;
            m_listViewRestrictions.ShowProgressBar = true;
            m_listViewRestrictions.Size = new Size(1652, 1012);
            m_listViewRestrictions.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            m_listViewRestrictions.Sorted = SortOrder.Ascending;
            m_listViewRestrictions.SortedColumn = -1;
            m_listViewRestrictions.Sorting = SortOrder.Ascending;
            m_listViewRestrictions.TabIndex = 30;
            m_listViewRestrictions.ViewMode = ImageListViewMode.ThumbnailsView;
            m_listViewRestrictions.SelectedIndexChanged += RestrictionListView_SelectedIndexChanged;
            // 
            // m_panelLeft
            // 
            m_panelLeft.Controls.Add(m_listViewRestrictions);
            m_panelLeft.Dock = DockStyle.Left;
            m_panelLeft.Location = new System.Drawing.Point(0, 101);
            m_panelLeft.Name = "m_panelLeft";
            m_panelLeft.Size = new Size(1652, 1012);
            m_panelLeft.TabIndex = 31;
            // 
            // m_splitterLeft
            // 
            m_splitterLeft.Location = new System.Drawing.Point(1652, 101);
            m_splitterLeft.Name = "m_splitterLeft";
            m_splitterLeft.Size = new Size(4, 1012);
            m_splitterLeft.TabIndex = 32;
            m_splitterLeft.TabStop = false;
            // 
            // m_panelMain
            // 
            m_panelMain.Controls.Add(m_listViewOptionCombinations);
            m_panelMain.Controls.Add(m_panelTopOptionCombination);
            m_panelMain.Controls.Add(m_splitter_OPTION_COMBINATION);
            m_panelMain.Controls.Add(m_panel_OPTION_COMBINATION);
            m_panelMain.Dock = DockStyle.Fill;
            m_panelMain.Location = new System.Drawing.Point(1656, 101);
            m_panelMain.Name = "m_panelMain";
            m_panelMain.Size = new Size(781, 1012);
            m_panelMain.TabIndex = 33;
            // 
            // m_listViewOptionCombinations
            // 
            m_listViewOptionCombinations.Alignment = ListViewAlignment.Top;
            m_listViewOptionCombinations.AllowColumnReorder = false;
            m_listViewOptionCombinations.AscendingSortedImg = null;
            m_listViewOptionCombinations.AutoFocusWhileDragItem = false;
            m_listViewOptionCombinations.BorderStyle = BorderStyle.Fixed3D;
            m_listViewOptionCombinations.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            m_listViewOptionCombinations.CorruptImg = null;
            m_listViewOptionCombinations.DescendingSortedImg = null;
            m_listViewOptionCombinations.Dock = DockStyle.Fill;
            m_listViewOptionCombinations.EditMode = true;
            m_listViewOptionCombinations.FullRowSelect = true;
            m_listViewOptionCombinations.HideSelectionAdvanced = true;
            m_listViewOptionCombinations.IsLastColumnFill = true;
            m_listViewOptionCombinations.LabelEdit = false;
            m_listViewOptionCombinations.LoadingImg = null;
            m_listViewOptionCombinations.Location = new System.Drawing.Point(0, 83);
            m_listViewOptionCombinations.Margin = new Padding(6);
            m_listViewOptionCombinations.MultiSelect = true;
            m_listViewOptionCombinations.NAImg = null;
            m_listViewOptionCombinations.Name = "m_listViewOptionCombinations";
            m_listViewOptionCombinations.OverrideZoomingOnMouseWheel = false;
            m_listViewOptionCombinations.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            m_listViewOptionCombinations.ShowItemText = true;
            m_listViewOptionCombinations.ShowProgressBar = true;
            m_listViewOptionCombinations.Size = new Size(781, 569);
            m_listViewOptionCombinations.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            m_listViewOptionCombinations.Sorted = SortOrder.Ascending;
            m_listViewOptionCombinations.SortedColumn = -1;
            m_listViewOptionCombinations.Sorting = SortOrder.Ascending;
            m_listViewOptionCombinations.TabIndex = 20;
            m_listViewOptionCombinations.ViewMode = ImageListViewMode.ThumbnailsView;
            // 
            // m_panelTopOptionCombination
            // 
            m_panelTopOptionCombination.Controls.Add(m_buttonVariationZoomOut);
            m_panelTopOptionCombination.Controls.Add(m_buttonVariationZoomIn);
            m_panelTopOptionCombination.Controls.Add(m_comboBoxViewMode);
            m_panelTopOptionCombination.Controls.Add(m_labelViewMode);
            m_panelTopOptionCombination.Dock = DockStyle.Top;
            m_panelTopOptionCombination.Location = new System.Drawing.Point(0, 0);
            m_panelTopOptionCombination.Name = "m_panelTopOptionCombination";
            m_panelTopOptionCombination.Size = new Size(781, 83);
            m_panelTopOptionCombination.TabIndex = 21;
            // 
            // m_buttonVariationZoomOut
            // 
            m_buttonVariationZoomOut.ActiveTextColor = false;
            m_buttonVariationZoomOut.AdvancedMode = false;
            m_buttonVariationZoomOut.AutoCheck = false;
            m_buttonVariationZoomOut.AutoScaleIcon = false;
            m_buttonVariationZoomOut.BackColor = System.Drawing.Color.Transparent;
            m_buttonVariationZoomOut.BackColorGradient = System.Drawing.Color.White;
            m_buttonVariationZoomOut.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonVariationZoomOut.BorderStyleLeft = BorderStyles.None;
            m_buttonVariationZoomOut.BorderStyleRight = BorderStyles.None;
            m_buttonVariationZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonVariationZoomOut.Checked = false;
            m_buttonVariationZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonVariationZoomOut.Description = "";
            m_buttonVariationZoomOut.DisabledIcon = null;
            m_buttonVariationZoomOut.Dock = DockStyle.Right;
            m_buttonVariationZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonVariationZoomOut.Icon = null;
            m_buttonVariationZoomOut.IconMouseDown = null;
            m_buttonVariationZoomOut.IconMouseOver = null;
            m_buttonVariationZoomOut.Id = null;
            m_buttonVariationZoomOut.IgnoreSkin = false;
            m_buttonVariationZoomOut.Location = new System.Drawing.Point(581, 0);
            m_buttonVariationZoomOut.Margin = new Padding(4);
            m_buttonVariationZoomOut.Name = "m_buttonVariationZoomOut";
            m_buttonVariationZoomOut.OneLine = false;
            m_buttonVariationZoomOut.Orientation = Orientation.Horizontal;
            m_buttonVariationZoomOut.ShowDialogIndicator = false;
            m_buttonVariationZoomOut.ShowMenuIndicator = false;
            m_buttonVariationZoomOut.ShowSettingsIndicator = false;
            m_buttonVariationZoomOut.Size = new Size(100, 83);
            m_buttonVariationZoomOut.Style = ButtonStyles.Default;
            m_buttonVariationZoomOut.TabIndex = 20;
            m_buttonVariationZoomOut.TextAlign = ContentAlignment.BottomCenter;
            m_buttonVariationZoomOut.TextAntiAlias = false;
            m_buttonVariationZoomOut.TextOffset = 0;
            m_buttonVariationZoomOut.UseOverline = false;
            m_buttonVariationZoomOut.UseRightLine = false;
            m_buttonVariationZoomOut.UseVisualStyleBackColor = false;
            // 
            // m_buttonVariationZoomIn
            // 
            m_buttonVariationZoomIn.ActiveTextColor = false;
            m_buttonVariationZoomIn.AdvancedMode = false;
            m_buttonVariationZoomIn.AutoCheck = false;
            m_buttonVariationZoomIn.AutoScaleIcon = false;
            m_buttonVariationZoomIn.BackColor = System.Drawing.Color.Transparent;
            m_buttonVariationZoomIn.BackColorGradient = System.Drawing.Color.White;
            m_buttonVariationZoomIn.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonVariationZoomIn.BorderStyleLeft = BorderStyles.None;
            m_buttonVariationZoomIn.BorderStyleRight = BorderStyles.None;
            m_buttonVariationZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonVariationZoomIn.Checked = false;
            m_buttonVariationZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonVariationZoomIn.Description = "";
            m_buttonVariationZoomIn.DisabledIcon = null;
            m_buttonVariationZoomIn.Dock = DockStyle.Right;
            m_buttonVariationZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonVariationZoomIn.Icon = null;
            m_buttonVariationZoomIn.IconMouseDown = null;
            m_buttonVariationZoomIn.IconMouseOver = null;
            m_buttonVariationZoomIn.Id = null;
            m_buttonVariationZoomIn.IgnoreSkin = false;
            m_buttonVariationZoomIn.Location = new System.Drawing.Point(681, 0);
            m_buttonVariationZoomIn.Margin = new Padding(4);
            m_buttonVariationZoomIn.Name = "m_buttonVariationZoomIn";
            m_buttonVariationZoomIn.OneLine = false;
            m_buttonVariationZoomIn.Orientation = Orientation.Horizontal;
            m_buttonVariationZoomIn.ShowDialogIndicator = false;
            m_buttonVariationZoomIn.ShowMenuIndicator = false;
            m_buttonVariationZoomIn.ShowSettingsIndicator = false;
            m_buttonVariationZoomIn.Size = new Size(100, 83);
            m_buttonVariationZoomIn.Style = ButtonStyles.Default;
            m_buttonVariationZoomIn.TabIndex = 19;
            m_buttonVariationZoomIn.TextAlign = ContentAlignment.BottomCenter;
            m_buttonVariationZoomIn.TextAntiAlias = false;
            m_buttonVariationZoomIn.TextOffset = 0;
            m_buttonVariationZoomIn.UseOverline = false;
            m_buttonVariationZoomIn.UseRightLine = false;
            m_buttonVariationZoomIn.UseVisualStyleBackColor = false;
            // 
            // m_splitter_OPTION_COMBINATION
            // 
            m_splitter_OPTION_COMBINATION.Dock = DockStyle.Bottom;
            m_splitter_OPTION_COMBINATION.Location = new System.Drawing.Point(0, 652);
            m_splitter_OPTION_COMBINATION.Name = "m_splitter_OPTION_COMBINATION";
            m_splitter_OPTION_COMBINATION.Size = new Size(781, 3);
            m_splitter_OPTION_COMBINATION.TabIndex = 1;
            m_splitter_OPTION_COMBINATION.TabStop = false;
            // 
            // m_panel_OPTION_COMBINATION
            // 
            m_panel_OPTION_COMBINATION.Dock = DockStyle.Bottom;
            m_panel_OPTION_COMBINATION.Location = new System.Drawing.Point(0, 655);
            m_panel_OPTION_COMBINATION.Name = "m_panel_OPTION_COMBINATION";
            m_panel_OPTION_COMBINATION.Size = new Size(781, 357);
            m_panel_OPTION_COMBINATION.TabIndex = 0;
            // 
            // RestrictionsViewControl
            // 
            Controls.Add(m_panelMain);
            Controls.Add(m_splitterLeft);
            Controls.Add(m_panelLeft);
            Controls.Add(m_panelTopRestrictionList);
            Name = "IDMRestrictionsViewControl";
            Size = new Size(2437, 1113);
            m_contextMenuStripFeature.ResumeLayout(false);
            m_panelTopRestrictionList.ResumeLayout(false);
            m_panelLeft.ResumeLayout(false);
            m_panelMain.ResumeLayout(false);
            m_panelTopOptionCombination.ResumeLayout(false);
            ResumeLayout(false);

        }
        /// <summary>
        /// Set only by SetDatabase. A null value makes FillRestrictions and LoadOptionCombinations
        /// leave their lists empty. The button handlers cast it to ISanitaryDatabase.
        /// </summary>
        public IDMSanitaryDatabase CurrentDB { get; private set; }

        /// <summary>
        /// Sets the database whose restrictions are shown.
        /// </summary>
        /// <param name="db">The sanitary database.</param>
        /// <param name="optionDbId">View mode entry to select in the view combo box. If empty string is provided;
        ///  the selection is not changed.</param>
        public void SetDatabase(IDMSanitaryDatabase db, string optionDbId = "")
        {
            // Stored before setup and filling, because FillRestrictionList and the item
            // constructors read CurrentDB.Database.
            CurrentDB = db;

            if (!m_viewInitialized)
            {
                // Setup must come before the first fill, since the image lists and details columns
                // used by the restriction list are created there.
                InitControls3();
            }

            // The default empty string leaves the current combo selection unchanged.
            if (!String.IsNullOrEmpty(optionDbId))
            {
                // Once setup has attached the handler, a changed selection fires
                // m_comboBoxViewMode_SelectedIndexChanged, which switches the view and fills the
                // list before the fill below runs.
                m_comboBoxViewMode.SelectedItem = optionDbId;
            }

            FillRestrictions();
        }

        private void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the displayed text with the resource strings. Details also calls ZoomOut,
            // thumbnails needs no extra step, and any other entry only refills.
            if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
            {
                SetRestrictionViewMode(true);
                m_listViewRestrictions.ZoomOut();
            }
            else if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
            {
                SetRestrictionViewMode(false);
            }

            // The refill is needed because switching to thumbnails clears the items, and details
            // rows need their sub-items built again.
            FillRestrictions();
        }
        private void FillRestrictions()
        {
            // With no database the list is emptied rather than left showing the previous
            // database's restrictions.
            if (CurrentDB == null)
            {
                m_listViewRestrictions.Clear();
                return;
            }
            // IdmObjectsEditor supplies the restriction objects for the underlying Database, and
            // FillRestrictionList returns early if it gives null.
            List<IDMRestriction> curItems = IdmObjectsEditor.Instance.GetRestrictions(CurrentDB?.Database);

            FillRestrictionList(curItems);
        }

        /// <summary>
        /// Initializes the controls once.
        /// </summary>
        public void InitControls3()
        {
            // Makes repeated calls harmless; SetDatabase already checks the same flag.
            if (m_viewInitialized)
            {
                return;
            }
            // Any exception is reported through ErrorManager instead of propagating, and the flag
            // stays false so setup is retried later.
            try
            {
                InitUIControls();
                // InitLoadOptions must run before the view-mode calls below, which read and clear
                // SmallImgList and LargeImgList and would fail on lists that were never created.
                InitLoadOptions();
                InitLoadVariationViewOptions();

                // Both lists start in details mode, which also installs their column sets.
                SetRestrictionViewMode(true);
                SetOptionViewMode(true);
                // Attached last so that the SelectedIndex set in InitLoadVariationViewOptions does
                // not fire the handler before the image lists and columns exist.
                m_comboBoxViewMode.SelectedIndexChanged += m_comboBoxViewMode_SelectedIndexChanged;
                m_viewInitialized = true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("IDMRestrictionsViewControl::InitControls()",
                    ex);
            }
        }

        /// <summary>
        /// Loads 32-pixel icons from the skin for the buttons. Menu items take an Image, so the
        /// icons are converted with ToBitmap, and the context menu gets the shared renderer style.
        /// </summary>
        private void InitUIControls()
        {
            this.m_buttonVariationZoomIn.Icon = SkinManager.GetIconById(@"\Main\ZoomIn.ico", 32);
            this.m_buttonVariationZoomOut.Icon = SkinManager.GetIconById(@"\Main\ZoomOut.ico", 32);

            this.m_buttonAddRestriction.Icon = SkinManager.GetIconById(@"Main\AddTemplate.ico", 32);
            this.m_buttonDeleteRestriction.Icon = SkinManager.GetIconById(@"Main\Delete.ico", 32);
            this.m_buttonEditRestriction.Icon = SkinManager.GetIconById(@"Main\EditFile_24.ico", 32);

            this.m_menuItemAddRestriction.Image = SkinManager.GetIconById(@"\Menu\AddPage.ico", 32).ToBitmap();
            this.m_menuItemPasteRestriction.Image = SkinManager.GetIconById(@"\Menu\paste.ico", 32).ToBitmap();
            this.m_menuItemCopyRestriction.Image = SkinManager.GetIconById(@"\Menu\copy.ico", 32).ToBitmap();
            this.m_menuItemDeleteRestriction.Image = SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();
            this.m_menuItemRestrictionProperties.Image = SkinManager.GetIconById(@"\Menu\properties.ico", 32).ToBitmap();

            ContextMenuRenderer.SetContextMenuStyle(this.m_contextMenuStripFeature);
        }

        /// <summary>
        /// Gives both list views the same setup: thumbnail mode, a 24-bit large image list sized
        /// 120×120, a 100×100 small image list and a 50×50 size for both modes. Every size passes
        /// through DpiCompensateHelper so it follows the display scaling.
        /// </summary>
        private void InitLoadOptions()
        {
            m_listViewRestrictions.ViewMode = ImageListViewMode.ThumbnailsView;
            m_listViewRestrictions.LargeImgList = new ImageList();
            m_listViewRestrictions.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));

            m_listViewRestrictions.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewRestrictions.SmallImgList = new ImageList()
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))
            };
            m_listViewRestrictions.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(50, 50));
            m_listViewRestrictions.InitStandardImages();
            m_listViewRestrictions.SetRowHeadersVisibility(false);


            m_listViewOptionCombinations.ViewMode = ImageListViewMode.ThumbnailsView;
            m_listViewOptionCombinations.LargeImgList = new ImageList();
            m_listViewOptionCombinations.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));

            m_listViewOptionCombinations.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewOptionCombinations.SmallImgList = new ImageList()
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100))
            };
            m_listViewOptionCombinations.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(50, 50));
            m_listViewOptionCombinations.InitStandardImages();
            m_listViewOptionCombinations.SetRowHeadersVisibility(false);
        }

        /// <summary>
        /// True selects details mode and false selects thumbnails. In details mode SmallImgList is
        /// made to reference the same ImageList as LargeImgList, so from then on clearing either
        /// one clears both. The thumbnail branch also clears Items, so callers must refill the list
        /// afterwards, as the combo handler does.
        /// </summary>
        public void SetRestrictionViewMode(bool init)
        {

            if (init)
            {
                m_listViewRestrictions.ViewMode = ImageListViewMode.DetailsView;
                m_listViewRestrictions.SmallImgList.Images.Clear();
                m_listViewRestrictions.SmallImgList = m_listViewRestrictions.LargeImgList;
                m_listViewRestrictions.LargeImgList.Images.Clear();
                InitSetupListDetailsColWidthAndCaptions();
            }
            else
            {
                m_listViewRestrictions.LargeImgList.Images.Clear();
                m_listViewRestrictions.SmallImgList.Images.Clear();
                m_listViewRestrictions.Items.Clear();
                m_listViewRestrictions.ViewMode = ImageListViewMode.ThumbnailsView;
            }
        }

        /// <summary>
        /// Mirrors SetRestrictionViewMode for the option-combination list. True selects details
        /// with the single Name column, and false empties the list and switches to thumbnails.
        /// </summary>
        public void SetOptionViewMode(bool init)
        {
            if (init)
            {
                m_listViewOptionCombinations.ViewMode = ImageListViewMode.DetailsView;
                m_listViewOptionCombinations.SmallImgList.Images.Clear();
                m_listViewOptionCombinations.SmallImgList = m_listViewOptionCombinations.LargeImgList;
                m_listViewOptionCombinations.LargeImgList.Images.Clear();
                InitOptionColWidthAndCaptions();
            }
            else
            {
                m_listViewOptionCombinations.LargeImgList.Images.Clear();
                m_listViewOptionCombinations.SmallImgList.Images.Clear();
                m_listViewOptionCombinations.Items.Clear();
                m_listViewOptionCombinations.ViewMode = ImageListViewMode.ThumbnailsView;
            }
        }

        /// <summary>
        /// Defines seven read-only, auto-sorting columns whose order must match
        /// FillRestrictionListItemForDetailsView. The key goes in the item text, followed by six
        /// sub-items: Name, FEATURE_1 to FEATURE_3, VALIDATION and TEST.
        /// </summary>
        private void InitSetupListDetailsColWidthAndCaptions()
        {
            DataGridViewColumn colKey = new DataGridViewColumn();
            colKey.HeaderText = "Key";
            colKey.Name = "Key";
            colKey.Tag = "Key";

            DataGridViewColumn colName = new DataGridViewColumn();
            colName.HeaderText = "Name";
            colName.Name = "Name";
            colName.Tag = "Name";

            DataGridViewColumn colFeat1 = new DataGridViewColumn();
            colFeat1.HeaderText = "FEATURE_1";
            colFeat1.Name = "FEATURE_1_NO";
            colFeat1.Tag = "FEATURE_1_NO";

            DataGridViewColumn colFeat2 = new DataGridViewColumn();
            colFeat2.HeaderText = "FEATURE_2";
            colFeat2.Name = "FEATURE_2_NO";
            colFeat2.Tag = "FEATURE_2_NO";

            DataGridViewColumn colFeat3 = new DataGridViewColumn();
            colFeat3.HeaderText = "FEATURE_3";
            colFeat3.Name = "FEATURE_3_NO";
            colFeat3.Tag = "FEATURE_3_NO";

            DataGridViewColumn colVal = new DataGridViewColumn();
            colVal.HeaderText = "VALIDATION";
            colVal.Name = "VALIDATION_TYPE";
            colVal.Tag = "VALIDATION_TYPE";

            DataGridViewColumn colTest = new DataGridViewColumn();
            colTest.HeaderText = "TEST";
            colTest.Name = "TEST_ID";
            colTest.Tag = "TEST_ID";

            List<DataGridViewColumn> curDataGridViewColumns = new List<DataGridViewColumn>()
            {
                colKey,
                colName,
                colFeat1,
                colFeat2,
                colFeat3,
                colVal,
                colTest,
            };
            foreach (DataGridViewColumn curCol in curDataGridViewColumns)
            {
                curCol.ReadOnly = true;
                curCol.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewRestrictions.SetDataGridViewColumns(curDataGridViewColumns, false);
        }

        /// <summary>
        /// Clears the sub-items first so that filling an item twice does not append a second set of
        /// columns. For example, a restriction with RESTRICTION_NO 7 shows "7" in the Key column
        /// and its name in the next.
        /// </summary>
        private void FillRestrictionListItemForDetailsView(ImageListViewItem item, IDMRestriction restriction)
        {
            item.SubItems.Clear();
            item.Text = restriction.RESTRICTION_NO.ToString();

            item.Tag = restriction;

            item.SubItems.Add(restriction.Name);
            item.SubItems.Add(restriction.FEATURE_1_NO.ToString());
            item.SubItems.Add(restriction.FEATURE_2_NO.ToString());
            item.SubItems.Add(restriction.FEATURE_3_NO.ToString());
            item.SubItems.Add(restriction.ValidationType.ToString());
            item.SubItems.Add(restriction.TestID.ToString());
        }

        /// <summary>
        /// The list holds THUMBNAILS then DETAILS, so IndexOf returns 0 here. The -1 fallback keeps
        /// SelectedIndex valid if THUMBNAILS is ever absent from the entries. BeginUpdate/EndUpdate
        /// hold back repainting while the items change.
        /// </summary>
        private void InitLoadVariationViewOptions()
        {
            m_comboBoxViewMode.BeginUpdate();
            m_comboBoxViewMode.Items.Clear();
            m_comboBoxViewMode.Items.AddRange(new object[]
            {
                DrametroResourceStrings.THUMBNAILS,
                DrametroResourceStrings.DETAILS
            });
            int idx = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
            if (idx == -1)
            {
                idx = 0;
            }
            m_comboBoxViewMode.SelectedIndex = idx;

            m_comboBoxViewMode.EndUpdate();
        }

        /// <summary>
        /// Starts with Clear so that a null list shows an empty view. Each restriction becomes an
        /// ImageListViewItemIDMVariation built from CurrentDB.Database with a DPI-scaled 256×256
        /// image size, which requires CurrentDB to be non-null; FillRestrictions guarantees this.
        /// </summary>
        private void FillRestrictionList(List<IDMRestriction> items, IDMRestriction selectRestriction = null)
        {
            m_listViewRestrictions.Clear();

            if (items == null)
            {
                return;
            }
            m_listViewRestrictions.BeginUpdate();
            foreach (IDMRestriction curRestriction in items)
            {
                ImageListViewItemIDMVariation curItem = new ImageListViewItemIDMVariation(CurrentDB.Database,
                    curRestriction,
                    DpiCompensateHelper.CompensateDpi(new Size(256, 256)));
                curItem.Tag = curRestriction;
                // Sub-items are built only outside thumbnail mode, where the details columns are
                // shown.
                if (m_listViewRestrictions.ViewMode != ImageListViewMode.ThumbnailsView)
                {
                    FillRestrictionListItemForDetailsView(curItem, curRestriction);
                }
                m_listViewRestrictions.Items.Add(curItem);
            }
            m_listViewRestrictions.EndUpdate();
            m_listViewRestrictions.Refresh();

            // Scroll on the start of the list.
            m_listViewRestrictions.ScrollToTop();
        }

        /// <summary>
        /// Filles the option combi list.
        /// </summary>
        public void LoadOptionCombinations(IDMRestriction restriction)
        {
            // Clears first, so a null database or a null restriction, such as when the selection
            // becomes empty, leaves the list empty.
            m_listViewOptionCombinations.Clear();

            if (CurrentDB == null)
            {
                return;
            }
            if (restriction == null)
            {
                return;
            }

            // The try/finally guarantees EndUpdate even if building an item throws, so the list is
            // not left suspended.
            m_listViewOptionCombinations.BeginUpdate();
            try
            {
                foreach (IDMOptionCombination curItemComb in restriction.OptionCombinations)
                {
                    var curItem = new ImageListViewItemIDMVariation(CurrentDB.Database,
                        restriction,
                        curItemComb,
                        DpiCompensateHelper.CompensateDpi(new Size(256, 256)));

                    curItem.Tag = curItemComb;
                    // Unlike the restriction list, sub-items are filled whatever the current view
                    // mode.
                    FillOptionCombiListItemForDetailsView(curItem, curItemComb);
                    m_listViewOptionCombinations.Items.Add(curItem);
                }
            }
            finally
            {
                m_listViewOptionCombinations.EndUpdate();
            }
            m_listViewOptionCombinations.Refresh();

            // Scroll on the start of the list.
            m_listViewOptionCombinations.ScrollToTop();
        }

        /// <summary>
        /// A single read-only, auto-sorting Name column whose header comes from
        /// FrameworkStrings.NAME.
        /// </summary>
        private void InitOptionColWidthAndCaptions()
        {
            DataGridViewColumn colTextDlg = new DataGridViewColumn();
            colTextDlg.HeaderText = FrameworkStrings.NAME;
            colTextDlg.Name = "Name";
            colTextDlg.Tag = "Name";

            List<DataGridViewColumn> curDataGridViewColumns = new List<DataGridViewColumn>()
            {
                colTextDlg
            };
            foreach (DataGridViewColumn curCol in curDataGridViewColumns)
            {
                curCol.ReadOnly = true;
                curCol.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewOptionCombinations.SetDataGridViewColumns(curDataGridViewColumns, false);
        }

        /// <summary>
        /// The item text concatenates "FeatureID - OptionKey =&gt; " for each OptionRef entry in
        /// dictionary order. For example, refs (3, "A") and (5, "B") give "3 - A =&gt; 5 - B =&gt;
        /// ", and an empty OptionRef gives an empty text.
        /// </summary>
        private void FillOptionCombiListItemForDetailsView(ImageListViewItem item, IDMOptionCombination optionCombi)
        {
            item.SubItems.Clear();
            string tmpOptionText = string.Empty;
            foreach (KeyValuePair<uint, IDMOptionRef> curOptionPair in optionCombi.OptionRef)
            {

                tmpOptionText += $"{curOptionPair.Value.FeatureID} - {curOptionPair.Value.OptionKey} => ";
            }
            item.Text = tmpOptionText;
            item.Tag = optionCombi;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the m_listViewRestrictions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RestrictionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A wait cursor is shown while the combinations load. With multi-select on, only the
            // first selected item counts. No selection, or a Tag that is not an IDMRestriction,
            // yields null, which empties the right-hand list.
            using (new WaitCursor(this))
            {
                IDMRestriction tmpSelectedRestriciton 
                    = m_listViewRestrictions.SelectedItems.FirstOrDefault()?.Tag as IDMRestriction;

                LoadOptionCombinations(tmpSelectedRestriciton);
            }

        }
        /// <summary>
        /// Restriction Dlg: Add
        /// </summary>
        private void AddRestriction_Click(object sender, EventArgs e)
        {
            // The dialog receives a new IDMRestriction with RESTRICTION_NO 0 and a placeholder
            // name. On OK the handler calls CheckDatabaseWritable. The explicit cast throws
            // InvalidCastException if a non-null CurrentDB does not implement ISanitaryDatabase.
            var dlg = new RestrictionPropertiesForm();
            var item = new IDMRestriction()
            {
                RESTRICTION_NO = 0,
                Name = "New Restriction"
            };

            dlg.ShowRestriction(item, CurrentDB);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB);
            }
        }


        /// <summary>
        /// Restriction Dlg: edit
        /// </summary>
        private void EditRestriction_Click(object sender, EventArgs e)
        {
            // Edits the first selected restriction; with nothing selected, null is passed to
            // ShowRestriction. On OK the same writability call runs as in AddRestriction_Click.
            var curRestriction = m_listViewRestrictions.SelectedItems.FirstOrDefault()?.Tag as IDMRestriction;

            var dlg = new RestrictionPropertiesForm();
            dlg.ShowRestriction(curRestriction, CurrentDB);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB);
            }
        }

        /// <summary>
        /// Restriction Dlg: Delete
        /// </summary>
        private void DeleteRestriction_Click(object sender, EventArgs e)
        {
            // Returns early when CheckDatabaseWritable returns true. Otherwise it shows a Yes/No
            // box whose text is the two resource strings joined by an exclamation mark and a
            // newline.
            if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
            {
                return;
            }
            PritezaMessageBox.Show(
                $"{DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST}!\n" +
                    $"{DrametroResourceStrings.ARE_YOU_SURE}",
                    PritezaMessageBoxTypes.YesNo);
        }
    }
}
