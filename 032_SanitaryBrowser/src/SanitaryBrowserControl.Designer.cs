using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.BasketBrowser;

namespace SanitaryBrowser
{
    public partial class SanitaryBrowserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Builds the toolbar, filter and object list layout; filter panel, collections host and
        /// tabs start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.objectView = new Priteza.Framework.Skin.Controls.ImageListView();
            this.overlayLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.contentPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.toolbarPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.filterSubCategoryComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.databaseComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.idmFilterCombo4 = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.idmFilterCombo3 = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.idmFilterCombo2 = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.idmFilterCombo1 = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.depthComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.idmFilterCombo7 = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.heightRangeComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.filteredRangeComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.firstSizeComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.filterComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.searchBox = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.resultCountLabel = new System.Windows.Forms.Label();
            this.objectTypeCombo = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.objectTypeComboBox = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.sortPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.sortedByLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.sortComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.mainTabs = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.objectsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.filterButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.contentPanel2 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.exportPriceButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.actionButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.extendedInfoButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.tooltipButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.infoSymbolsButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.collectionsButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.scrollPrevButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.scrollNextButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.rightPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.buttonPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.viewModeComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.headerLabel = new System.Windows.Forms.Label();
            this.clearFilterButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.landingHost = new System.Windows.Forms.Integration.ElementHost();
            this.backButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.sortContainerPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.landingMenu = new System.Windows.Forms.ContextMenuStrip();
            this.extendedInfoMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.infoMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.contentPanel.SuspendLayout();
            this.toolbarPanel.SuspendLayout();
            this.sortPanel.SuspendLayout();
            this.objectsPanel.SuspendLayout();
            this.contentPanel2.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelMain
            // 
            this.buttonPanel.Advanced3DBorder = false;
            this.buttonPanel.BackColorGradient = System.Drawing.Color.White;
            this.buttonPanel.BottomBorder = false;
            this.buttonPanel.Controls.Add(this.objectView);
            this.buttonPanel.Controls.Add(this.landingHost);
            this.buttonPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonPanel.IgnoreSkin = false;
            this.buttonPanel.IsCurrent = false;
            this.buttonPanel.Location = new System.Drawing.Point(0, 120);
            this.buttonPanel.Name = "m_panelMain";
            this.buttonPanel.NeedPaintDeepness = false;
            this.buttonPanel.Size = new System.Drawing.Size(1768, 552);
            this.buttonPanel.TabIndex = 8;
            this.buttonPanel.TopBorder = false;
            this.buttonPanel.UseGradient = false;
            // 
            // m_landingHost
            // 
            this.landingHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.landingHost.Location = new System.Drawing.Point(0, 0);
            this.landingHost.Name = "m_landingHost";
            this.landingHost.Size = new System.Drawing.Size(1768, 552);
            this.landingHost.TabIndex = 6;
            this.landingHost.Text = "m_landingHost";
            this.landingHost.Visible = false;
            this.landingHost.Child = null;
            // 
            // m_listViewObjects
            // 
            this.objectView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.objectView.AllowColumnReorder = false;
            this.objectView.AllowDrop = true;
            this.objectView.AscendingSortedImg = null;
            this.objectView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.objectView.CorruptImg = null;
            this.objectView.DescendingSortedImg = null;
            this.objectView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectView.EditMode = true;
            this.objectView.FullRowSelect = true;
            this.objectView.HideSelectionAdvanced = true;
            this.objectView.LabelEdit = false;
            this.objectView.LoadingImg = null;
            this.objectView.Location = new System.Drawing.Point(0, 0);
            this.objectView.MultiSelect = true;
            this.objectView.Name = "m_listViewObjects";
            this.objectView.NAImg = null;
            this.objectView.ShowProgressBar = true;
            this.objectView.Size = new System.Drawing.Size(1768, 552);
            this.objectView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.objectView.Sorted = System.Windows.Forms.SortOrder.None;
            this.objectView.SortedColumn = -1;
            this.objectView.Sorting = SortOrder.None;
            this.objectView.TabIndex = 16;
            this.objectView.ViewMode = global::Priteza.Framework.Skin.Controls.ImageListViewMode.DataGridVisul;
            this.objectView.ZoomChanged += new Action(this.UpdateZoomButtons);
            this.objectView.SelectedIndexChanged += new System.EventHandler(this.OnObjectSelectionChanged);
            this.objectView.DoubleClick += new System.EventHandler(this.OnItemDoubleClick);
            this.objectView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnCellMouseDoubleClick);
            this.objectView.ChangedValue += new ImageListView.ChangedValueDelegate(this.RaiseCellValueChanged);
            this.objectView.ColumnHeaderMouseClickDataGrid += new ImageListView.ColumnHeaderMouseClickDelegate(this.OnColumnHeaderClick);
            this.objectView.ImagesLoaded += new System.EventHandler(this.OnPreviewTimerTick);
            // 
            // m_noItemsLabel
            // 
            this.overlayLabel.AutoSize = false;
            this.overlayLabel.Dock = DockStyle.Fill;
            this.overlayLabel.BackColor = System.Drawing.Color.Transparent;
            this.overlayLabel.Location = new System.Drawing.Point(29, 26);
            this.overlayLabel.Name = "m_noItemsLabel";
            this.overlayLabel.Size = new System.Drawing.Size(215, 17);
            this.overlayLabel.TabIndex = 0;
            this.overlayLabel.Text = "No items";
            this.overlayLabel.Visible = false;
            this.overlayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_panelFilters
            // 
            this.contentPanel.Advanced3DBorder = false;
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.contentPanel.BackColorGradient = System.Drawing.Color.White;
            this.contentPanel.Controls.Add(this.toolbarPanel);
            this.contentPanel.Controls.Add(this.searchBox);
            this.contentPanel.Controls.Add(this.resultCountLabel);
            this.contentPanel.Controls.Add(this.objectTypeCombo);
            this.contentPanel.Controls.Add(this.objectTypeComboBox);
            this.contentPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.contentPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.contentPanel.IgnoreSkin = false;
            this.contentPanel.IsCurrent = false;
            this.contentPanel.Location = new System.Drawing.Point(0, 66);
            this.contentPanel.Name = "m_panelFilters";
            this.contentPanel.NeedPaintDeepness = false;
            this.contentPanel.Size = new System.Drawing.Size(1888, 54);
            this.contentPanel.TabIndex = 17;
            this.contentPanel.TopBorder = false;
            this.contentPanel.UseGradient = false;
            this.contentPanel.Visible = false;
            // 
            // m_additionalFilterPanel
            // 
            this.toolbarPanel.Advanced3DBorder = false;
            this.toolbarPanel.BackColorGradient = System.Drawing.Color.White;
            this.toolbarPanel.Controls.Add(this.databaseComboBox);
            this.toolbarPanel.Controls.Add(this.filterSubCategoryComboBox);
            this.toolbarPanel.Controls.Add(this.idmFilterCombo4);
            this.toolbarPanel.Controls.Add(this.idmFilterCombo3);
            this.toolbarPanel.Controls.Add(this.idmFilterCombo2);
            this.toolbarPanel.Controls.Add(this.idmFilterCombo1);
            this.toolbarPanel.Controls.Add(this.depthComboBox);
            this.toolbarPanel.Controls.Add(this.idmFilterCombo7);
            this.toolbarPanel.Controls.Add(this.heightRangeComboBox);
            this.toolbarPanel.Controls.Add(this.filteredRangeComboBox);
            this.toolbarPanel.Controls.Add(this.firstSizeComboBox);
            this.toolbarPanel.Controls.Add(this.filterComboBox);
            this.toolbarPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.toolbarPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.toolbarPanel.IsCurrent = false;
            this.toolbarPanel.Location = new System.Drawing.Point(488, 0);
            this.toolbarPanel.Name = "m_additionalFilterPanel";
            this.toolbarPanel.NeedPaintDeepness = false;
            this.toolbarPanel.Size = new System.Drawing.Size(1381, 52);
            this.toolbarPanel.TabIndex = 7;
            this.toolbarPanel.UseGradient = false;
            // 
            // m_comboBoxIDMCarcaseShapeNumber
            // 
            this.databaseComboBox.BackColor = System.Drawing.Color.Transparent;
            this.databaseComboBox.Caption = "Carcase shape";
            this.databaseComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.databaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.databaseComboBox.ItemHeight = 13;
            this.databaseComboBox.Location = new System.Drawing.Point(1260, 0);
            this.databaseComboBox.MarginsSize = 4;
            this.databaseComboBox.MaxDropDownItems = 8;
            this.databaseComboBox.Name = "m_comboBoxIDMCarcaseShapeNumber";
            this.databaseComboBox.SelectedIndex = -1;
            this.databaseComboBox.SelectedItem = null;
            this.databaseComboBox.SelectedText = "";
            this.databaseComboBox.Size = new System.Drawing.Size(120, 52);
            this.databaseComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.databaseComboBox.Sorted = false;
            this.databaseComboBox.TabIndex = 7;
            this.databaseComboBox.VisibleButtons = true;
            this.databaseComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.databaseComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnCarcaseShapeDropDown);
            // 
            // m_comboBoxIDMFrontDivision
            // 
            this.filterSubCategoryComboBox.BackColor = System.Drawing.Color.Transparent;
            this.filterSubCategoryComboBox.Caption = "Front division";
            this.filterSubCategoryComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterSubCategoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.filterSubCategoryComboBox.ItemHeight = 13;
            this.filterSubCategoryComboBox.Location = new System.Drawing.Point(1140, 0);
            this.filterSubCategoryComboBox.MarginsSize = 4;
            this.filterSubCategoryComboBox.MaxDropDownItems = 8;
            this.filterSubCategoryComboBox.Name = "m_comboBoxIDMFrontDivision";
            this.filterSubCategoryComboBox.SelectedIndex = -1;
            this.filterSubCategoryComboBox.SelectedItem = null;
            this.filterSubCategoryComboBox.SelectedText = "";
            this.filterSubCategoryComboBox.Size = new System.Drawing.Size(120, 52);
            this.filterSubCategoryComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.filterSubCategoryComboBox.Sorted = false;
            this.filterSubCategoryComboBox.TabIndex = 7;
            this.filterSubCategoryComboBox.VisibleButtons = true;
            this.filterSubCategoryComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.filterSubCategoryComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnFrontDivisionDropDown);
            // 
            // m_comboBoxIDMInstallationInformation
            // 
            this.idmFilterCombo4.BackColor = System.Drawing.Color.Transparent;
            this.idmFilterCombo4.Caption = "Installation";
            this.idmFilterCombo4.Dock = System.Windows.Forms.DockStyle.Left;
            this.idmFilterCombo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.idmFilterCombo4.ItemHeight = 13;
            this.idmFilterCombo4.Location = new System.Drawing.Point(1020, 0);
            this.idmFilterCombo4.MarginsSize = 4;
            this.idmFilterCombo4.MaxDropDownItems = 8;
            this.idmFilterCombo4.Name = "m_comboBoxIDMInstallationInformation";
            this.idmFilterCombo4.SelectedIndex = -1;
            this.idmFilterCombo4.SelectedItem = null;
            this.idmFilterCombo4.SelectedText = "";
            this.idmFilterCombo4.Size = new System.Drawing.Size(120, 52);
            this.idmFilterCombo4.SizeButtons = new System.Drawing.Size(20, 20);
            this.idmFilterCombo4.Sorted = false;
            this.idmFilterCombo4.TabIndex = 7;
            this.idmFilterCombo4.VisibleButtons = true;
            this.idmFilterCombo4.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.idmFilterCombo4.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnInstallationDropDown);
            // 
            // m_comboBoxIDMMaterial
            // 
            this.idmFilterCombo3.BackColor = System.Drawing.Color.Transparent;
            this.idmFilterCombo3.Caption = "Material";
            this.idmFilterCombo3.Dock = System.Windows.Forms.DockStyle.Left;
            this.idmFilterCombo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.idmFilterCombo3.ItemHeight = 13;
            this.idmFilterCombo3.Location = new System.Drawing.Point(900, 0);
            this.idmFilterCombo3.MarginsSize = 4;
            this.idmFilterCombo3.MaxDropDownItems = 8;
            this.idmFilterCombo3.Name = "m_comboBoxIDMMaterial";
            this.idmFilterCombo3.SelectedIndex = -1;
            this.idmFilterCombo3.SelectedItem = null;
            this.idmFilterCombo3.SelectedText = "";
            this.idmFilterCombo3.Size = new System.Drawing.Size(120, 52);
            this.idmFilterCombo3.SizeButtons = new System.Drawing.Size(20, 20);
            this.idmFilterCombo3.Sorted = false;
            this.idmFilterCombo3.TabIndex = 7;
            this.idmFilterCombo3.VisibleButtons = true;
            this.idmFilterCombo3.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.idmFilterCombo3.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnMaterialDropDown);
            // 
            // m_comboBoxIDMShape
            // 
            this.idmFilterCombo2.BackColor = System.Drawing.Color.Transparent;
            this.idmFilterCombo2.Caption = "Shape";
            this.idmFilterCombo2.Dock = System.Windows.Forms.DockStyle.Left;
            this.idmFilterCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.idmFilterCombo2.ItemHeight = 13;
            this.idmFilterCombo2.Location = new System.Drawing.Point(780, 0);
            this.idmFilterCombo2.MarginsSize = 4;
            this.idmFilterCombo2.MaxDropDownItems = 8;
            this.idmFilterCombo2.Name = "m_comboBoxIDMShape";
            this.idmFilterCombo2.SelectedIndex = -1;
            this.idmFilterCombo2.SelectedItem = null;
            this.idmFilterCombo2.SelectedText = "";
            this.idmFilterCombo2.Size = new System.Drawing.Size(120, 52);
            this.idmFilterCombo2.SizeButtons = new System.Drawing.Size(20, 20);
            this.idmFilterCombo2.Sorted = false;
            this.idmFilterCombo2.TabIndex = 7;
            this.idmFilterCombo2.VisibleButtons = true;
            this.idmFilterCombo2.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.idmFilterCombo2.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnShapeDropDown);
            // 
            // m_comboBoxIDMTypeClass
            // 
            this.idmFilterCombo1.BackColor = System.Drawing.Color.Transparent;
            this.idmFilterCombo1.Caption = "Type class";
            this.idmFilterCombo1.Dock = System.Windows.Forms.DockStyle.Left;
            this.idmFilterCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.idmFilterCombo1.ItemHeight = 13;
            this.idmFilterCombo1.Location = new System.Drawing.Point(660, 0);
            this.idmFilterCombo1.MarginsSize = 4;
            this.idmFilterCombo1.MaxDropDownItems = 8;
            this.idmFilterCombo1.Name = "m_comboBoxIDMTypeClass";
            this.idmFilterCombo1.SelectedIndex = -1;
            this.idmFilterCombo1.SelectedItem = null;
            this.idmFilterCombo1.SelectedText = "";
            this.idmFilterCombo1.Size = new System.Drawing.Size(120, 52);
            this.idmFilterCombo1.SizeButtons = new System.Drawing.Size(20, 20);
            this.idmFilterCombo1.Sorted = false;
            this.idmFilterCombo1.TabIndex = 7;
            this.idmFilterCombo1.VisibleButtons = true;
            this.idmFilterCombo1.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.idmFilterCombo1.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnTypeKeyDropDown);
            // 
            // m_comboBoxIDMEquipment
            // 
            this.depthComboBox.BackColor = System.Drawing.Color.Transparent;
            this.depthComboBox.Caption = "Equipment";
            this.depthComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.depthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.depthComboBox.ItemHeight = 13;
            this.depthComboBox.Location = new System.Drawing.Point(540, 0);
            this.depthComboBox.MarginsSize = 4;
            this.depthComboBox.MaxDropDownItems = 8;
            this.depthComboBox.Name = "m_comboBoxIDMEquipment";
            this.depthComboBox.SelectedIndex = -1;
            this.depthComboBox.SelectedItem = null;
            this.depthComboBox.SelectedText = "";
            this.depthComboBox.Size = new System.Drawing.Size(120, 52);
            this.depthComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.depthComboBox.Sorted = false;
            this.depthComboBox.TabIndex = 7;
            this.depthComboBox.VisibleButtons = true;
            this.depthComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.depthComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnEquipmentDropDown);
            // 
            // m_comboBoxIDMFrontAppearance
            // 
            this.idmFilterCombo7.BackColor = System.Drawing.Color.Transparent;
            this.idmFilterCombo7.Caption = "Front appearance";
            this.idmFilterCombo7.Dock = System.Windows.Forms.DockStyle.Left;
            this.idmFilterCombo7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.idmFilterCombo7.ItemHeight = 13;
            this.idmFilterCombo7.Location = new System.Drawing.Point(420, 0);
            this.idmFilterCombo7.MarginsSize = 4;
            this.idmFilterCombo7.MaxDropDownItems = 8;
            this.idmFilterCombo7.Name = "m_comboBoxIDMFrontAppearance";
            this.idmFilterCombo7.SelectedIndex = -1;
            this.idmFilterCombo7.SelectedItem = null;
            this.idmFilterCombo7.SelectedText = "";
            this.idmFilterCombo7.Size = new System.Drawing.Size(120, 52);
            this.idmFilterCombo7.SizeButtons = new System.Drawing.Size(20, 20);
            this.idmFilterCombo7.Sorted = false;
            this.idmFilterCombo7.TabIndex = 7;
            this.idmFilterCombo7.VisibleButtons = true;
            this.idmFilterCombo7.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.idmFilterCombo7.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnFrontAppearanceDropDown);
            // 
            // m_comboBoxHeight
            // 
            this.heightRangeComboBox.BackColor = System.Drawing.Color.Transparent;
            this.heightRangeComboBox.Caption = "Height";
            this.heightRangeComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.heightRangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.heightRangeComboBox.ItemHeight = 13;
            this.heightRangeComboBox.Location = new System.Drawing.Point(320, 0);
            this.heightRangeComboBox.MarginsSize = 4;
            this.heightRangeComboBox.MaxDropDownItems = 8;
            this.heightRangeComboBox.Name = "m_comboBoxHeight";
            this.heightRangeComboBox.SelectedIndex = -1;
            this.heightRangeComboBox.SelectedItem = null;
            this.heightRangeComboBox.SelectedText = "";
            this.heightRangeComboBox.Size = new System.Drawing.Size(100, 52);
            this.heightRangeComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.heightRangeComboBox.Sorted = false;
            this.heightRangeComboBox.TabIndex = 9;
            this.heightRangeComboBox.VisibleButtons = true;
            this.heightRangeComboBox.ComboBoxEnterKeyDown += new System.EventHandler(this.OnSizeTextChanged);
            this.heightRangeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnThirdSizeClick);
            this.heightRangeComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnThirdSizeDropDown);
            // 
            // m_comboBoxThickness
            // 
            this.filteredRangeComboBox.BackColor = System.Drawing.Color.Transparent;
            this.filteredRangeComboBox.Caption = "Thickness";
            this.filteredRangeComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.filteredRangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.filteredRangeComboBox.ItemHeight = 13;
            this.filteredRangeComboBox.Location = new System.Drawing.Point(220, 0);
            this.filteredRangeComboBox.MarginsSize = 4;
            this.filteredRangeComboBox.MaxDropDownItems = 8;
            this.filteredRangeComboBox.Name = "m_comboBoxThickness";
            this.filteredRangeComboBox.SelectedIndex = -1;
            this.filteredRangeComboBox.SelectedItem = null;
            this.filteredRangeComboBox.SelectedText = "";
            this.filteredRangeComboBox.Size = new System.Drawing.Size(100, 52);
            this.filteredRangeComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.filteredRangeComboBox.Sorted = false;
            this.filteredRangeComboBox.TabIndex = 8;
            this.filteredRangeComboBox.VisibleButtons = true;
            this.filteredRangeComboBox.ComboBoxEnterKeyDown += new System.EventHandler(this.OnSizeTextChanged);
            this.filteredRangeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSecondSizeClick);
            this.filteredRangeComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnSecondSizeDropDown);
            // 
            // m_comboBoxWidth
            // 
            this.firstSizeComboBox.BackColor = System.Drawing.Color.Transparent;
            this.firstSizeComboBox.Caption = "Width";
            this.firstSizeComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.firstSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.firstSizeComboBox.ItemHeight = 13;
            this.firstSizeComboBox.Location = new System.Drawing.Point(120, 0);
            this.firstSizeComboBox.MarginsSize = 4;
            this.firstSizeComboBox.MaxDropDownItems = 8;
            this.firstSizeComboBox.Name = "m_comboBoxWidth";
            this.firstSizeComboBox.SelectedIndex = -1;
            this.firstSizeComboBox.SelectedItem = null;
            this.firstSizeComboBox.SelectedText = "";
            this.firstSizeComboBox.Size = new System.Drawing.Size(100, 52);
            this.firstSizeComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.firstSizeComboBox.Sorted = false;
            this.firstSizeComboBox.TabIndex = 7;
            this.firstSizeComboBox.VisibleButtons = true;
            this.firstSizeComboBox.ComboBoxEnterKeyDown += new System.EventHandler(this.OnSizeTextChanged);
            this.firstSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFirstSizeClick);
            this.firstSizeComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnFirstSizeDropDown);
            // 
            // m_comboBoxIDMProgrammStyle
            // 
            this.filterComboBox.BackColor = System.Drawing.Color.Transparent;
            this.filterComboBox.Caption = "Programm/Style";
            this.filterComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.filterComboBox.ItemHeight = 13;
            this.filterComboBox.Location = new System.Drawing.Point(0, 0);
            this.filterComboBox.MarginsSize = 4;
            this.filterComboBox.MaxDropDownItems = 8;
            this.filterComboBox.Name = "m_comboBoxIDMProgrammStyle";
            this.filterComboBox.SelectedIndex = -1;
            this.filterComboBox.SelectedItem = null;
            this.filterComboBox.SelectedText = "";
            this.filterComboBox.Size = new System.Drawing.Size(120, 52);
            this.filterComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.filterComboBox.Sorted = false;
            this.filterComboBox.TabIndex = 8;
            this.filterComboBox.VisibleButtons = true;
            this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterComboChanged);
            this.filterComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnIdmOptionDropDown);
            // 
            // m_textBoxQuickSearch
            // 
            this.searchBox.Location = new System.Drawing.Point(7, 23);
            this.searchBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.searchBox.Name = "m_textBoxQuickSearch";
            this.searchBox.Size = new System.Drawing.Size(168, 20);
            this.searchBox.TabIndex = 4;
            this.searchBox.TextChanged += new System.EventHandler(this.OnSearchTextChanged);
            // 
            // m_labelQuickSearch
            // 
            this.resultCountLabel.Location = new System.Drawing.Point(8, 4);
            this.resultCountLabel.Name = "m_labelQuickSearch";
            this.resultCountLabel.Size = new System.Drawing.Size(168, 16);
            this.resultCountLabel.TabIndex = 6;
            this.resultCountLabel.Text = "Quick Search:";
            this.resultCountLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_comboBoxType
            // 
            this.objectTypeCombo.BackColor = System.Drawing.Color.Transparent;
            this.objectTypeCombo.Caption = "Type";
            this.objectTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.objectTypeCombo.ItemHeight = 13;
            this.objectTypeCombo.Location = new System.Drawing.Point(316, 0);
            this.objectTypeCombo.MarginsSize = 4;
            this.objectTypeCombo.MaxDropDownItems = 8;
            this.objectTypeCombo.Name = "m_comboBoxType";
            this.objectTypeCombo.SelectedIndex = -1;
            this.objectTypeCombo.SelectedItem = null;
            this.objectTypeCombo.SelectedText = "";
            this.objectTypeCombo.Size = new System.Drawing.Size(175, 48);
            this.objectTypeCombo.SizeButtons = new System.Drawing.Size(20, 20);
            this.objectTypeCombo.Sorted = true;
            this.objectTypeCombo.TabIndex = 2;
            this.objectTypeCombo.VisibleButtons = true;
            this.objectTypeCombo.SelectedIndexChanged += new System.EventHandler(this.OnObjectTypeChanged);
            this.objectTypeCombo.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnObjectTypeDropDown);
            // 
            // m_comboBoxSubCategory
            // 
            this.objectTypeComboBox.BackColor = System.Drawing.Color.Transparent;
            this.objectTypeComboBox.Caption = "Subcategory";
            this.objectTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.objectTypeComboBox.ItemHeight = 13;
            this.objectTypeComboBox.Location = new System.Drawing.Point(179, 0);
            this.objectTypeComboBox.MarginsSize = 4;
            this.objectTypeComboBox.MaxDropDownItems = 20;
            this.objectTypeComboBox.Name = "m_comboBoxSubCategory";
            this.objectTypeComboBox.SelectedIndex = -1;
            this.objectTypeComboBox.SelectedItem = null;
            this.objectTypeComboBox.SelectedText = "";
            this.objectTypeComboBox.Size = new System.Drawing.Size(140, 50);
            this.objectTypeComboBox.SizeButtons = new System.Drawing.Size(20, 20);
            this.objectTypeComboBox.Sorted = true;
            this.objectTypeComboBox.TabIndex = 0;
            this.objectTypeComboBox.VisibleButtons = true;
            this.objectTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSubCategoryChanged);
            this.objectTypeComboBox.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.OnSubCategoryDropDown);
            // 
            // m_panelSorting
            // 
            this.sortPanel.Advanced3DBorder = false;
            this.sortPanel.BackColorGradient = System.Drawing.Color.White;
            this.sortPanel.BottomBorder = false;
            this.sortPanel.Controls.Add(this.sortedByLabel);
            this.sortPanel.Controls.Add(this.sortComboBox);
            this.sortPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.sortPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.sortPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.sortPanel.IgnoreSkin = false;
            this.sortPanel.IsCurrent = false;
            this.sortPanel.Location = new System.Drawing.Point(224, 0);
            this.sortPanel.Name = "m_panelSorting";
            this.sortPanel.NeedPaintDeepness = false;
            this.sortPanel.Size = new System.Drawing.Size(110, 64);
            this.sortPanel.TabIndex = 9;
            this.sortPanel.TopBorder = false;
            this.sortPanel.UseGradient = false;
            // 
            // m_labelSortBy
            // 
            this.sortedByLabel.AutoSize = true;
            this.sortedByLabel.Location = new System.Drawing.Point(0, 7);
            this.sortedByLabel.Name = "m_labelSortBy";
            this.sortedByLabel.Size = new System.Drawing.Size(55, 13);
            this.sortedByLabel.TabIndex = 10;
            this.sortedByLabel.Text = "Sorted by:";
            // 
            // m_comboBoxSortBy
            // 
            this.sortComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.sortComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.sortComboBox.DrawText = true;
            this.sortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sortComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sortComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.sortComboBox.ItemImageShift = 0;
            this.sortComboBox.ItemTextShift = 0F;
            this.sortComboBox.Location = new System.Drawing.Point(0, 28);
            this.sortComboBox.Name = "m_comboBoxSortBy";
            this.sortComboBox.Size = new System.Drawing.Size(100, 21);
            this.sortComboBox.TabIndex = 8;
            this.sortComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSortModeChanged);
            // 
            // m_tabControlCounter
            // 
            this.mainTabs.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.mainTabs.BackColorGradient = System.Drawing.Color.White;
            this.mainTabs.BackColorGradientSelected = System.Drawing.Color.White;
            this.mainTabs.BoldFont = false;
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTabs.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.mainTabs.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.mainTabs.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.mainTabs.HotTrack = true;
            this.mainTabs.ItemSize = new System.Drawing.Size(70, 25);
            this.mainTabs.Location = new System.Drawing.Point(0, 672);
            this.mainTabs.Name = "m_tabControlCounter";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(1768, 24);
            this.mainTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.mainTabs.Style = global::Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Standard;
            this.mainTabs.TabIndex = 15;
            this.mainTabs.Visible = false;
            this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.OnSortChanged);
            // 
            // m_panelTools
            // 
            this.objectsPanel.Advanced3DBorder = false;
            this.objectsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.objectsPanel.BackColorGradient = System.Drawing.Color.White;
            this.objectsPanel.Controls.Add(this.filterButton);
            this.objectsPanel.Controls.Add(this.contentPanel2);
            this.objectsPanel.Controls.Add(this.scrollPrevButton);
            this.objectsPanel.Controls.Add(this.scrollNextButton);
            this.objectsPanel.Controls.Add(this.sortPanel);
            this.objectsPanel.Controls.Add(this.rightPanel);
            this.objectsPanel.Controls.Add(this.clearFilterButton);
            this.objectsPanel.Controls.Add(this.backButton);
            this.objectsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.objectsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.objectsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.objectsPanel.IsCurrent = false;
            this.objectsPanel.Location = new System.Drawing.Point(0, 0);
            this.objectsPanel.Name = "m_panelTools";
            this.objectsPanel.NeedPaintDeepness = false;
            this.objectsPanel.Size = new System.Drawing.Size(1768, 64);
            this.objectsPanel.TabIndex = 14;
            this.objectsPanel.UseGradient = false;
            this.objectsPanel.SizeChanged += new System.EventHandler(this.OnToolbarResize);
            // 
            // m_buttonIDMGridColumn
            // 
            this.filterButton.ActiveTextColor = false;
            this.filterButton.AdvancedMode = false;
            this.filterButton.AutoCheck = false;
            this.filterButton.AutoScaleIcon = false;
            this.filterButton.BackColor = System.Drawing.Color.Transparent;
            this.filterButton.BackColorGradient = System.Drawing.Color.Empty;
            this.filterButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.filterButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.filterButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.filterButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.filterButton.Checked = false;
            this.filterButton.DarkShadeColor = System.Drawing.Color.Empty;
            this.filterButton.Description = "";
            this.filterButton.DisabledIcon = null;
            this.filterButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterButton.ForeColorGradient = System.Drawing.Color.Empty;
            this.filterButton.Icon = null;
            this.filterButton.IconMouseDown = null;
            this.filterButton.IconMouseOver = null;
            this.filterButton.Id = null;
            this.filterButton.IgnoreSkin = false;
            this.filterButton.Location = new System.Drawing.Point(734, 0);
            this.filterButton.Name = "m_buttonIDMGridColumn";
            this.filterButton.OneLine = false;
            this.filterButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.filterButton.ShowDialogIndicator = false;
            this.filterButton.ShowMenuIndicator = false;
            this.filterButton.ShowSettingsIndicator = false;
            this.filterButton.Size = new System.Drawing.Size(80, 64);
            this.filterButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.filterButton.TabIndex = 4;
            this.filterButton.Text = "Filter columns";
            this.filterButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.filterButton.TextAntiAlias = false;
            this.filterButton.TextOffset = 0;
            this.filterButton.UseOverline = false;
            this.filterButton.UseRightLine = false;
            this.filterButton.UseVisualStyleBackColor = false;
            this.filterButton.Visible = false;
            this.filterButton.Click += new System.EventHandler(this.OnFilterColumnsClick);
            // 
            // m_panelTopButtons
            // 
            this.contentPanel2.Advanced3DBorder = false;
            this.contentPanel2.BackColorGradient = System.Drawing.Color.White;
            this.contentPanel2.BottomBorder = false;
            this.contentPanel2.Controls.Add(this.exportPriceButton);
            this.contentPanel2.Controls.Add(this.actionButton);
            this.contentPanel2.Controls.Add(this.extendedInfoButton);
            this.contentPanel2.Controls.Add(this.tooltipButton);
            this.contentPanel2.Controls.Add(this.infoSymbolsButton);
            this.contentPanel2.Controls.Add(this.collectionsButton);
            this.contentPanel2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.contentPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.contentPanel2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.contentPanel2.IgnoreSkin = false;
            this.contentPanel2.IsCurrent = false;
            this.contentPanel2.Location = new System.Drawing.Point(334, 0);
            this.contentPanel2.Name = "m_panelTopButtons";
            this.contentPanel2.NeedPaintDeepness = false;
            this.contentPanel2.Size = new System.Drawing.Size(480, 64);
            this.contentPanel2.TabIndex = 9;
            this.contentPanel2.TopBorder = false;
            this.contentPanel2.UseGradient = false;
            // 
            // m_buttonExportPrices
            // 
            this.exportPriceButton.ActiveTextColor = false;
            this.exportPriceButton.AdvancedMode = false;
            this.exportPriceButton.AutoCheck = false;
            this.exportPriceButton.AutoScaleIcon = false;
            this.exportPriceButton.BackColor = System.Drawing.Color.Transparent;
            this.exportPriceButton.BackColorGradient = System.Drawing.Color.White;
            this.exportPriceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.exportPriceButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.exportPriceButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.exportPriceButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.exportPriceButton.Checked = false;
            this.exportPriceButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.exportPriceButton.Description = "";
            this.exportPriceButton.DisabledIcon = null;
            this.exportPriceButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.exportPriceButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.exportPriceButton.Icon = null;
            this.exportPriceButton.IconMouseDown = null;
            this.exportPriceButton.IconMouseOver = null;
            this.exportPriceButton.IgnoreSkin = false;
            this.exportPriceButton.Location = new System.Drawing.Point(0, 0);
            this.exportPriceButton.Name = "m_buttonExportPrices";
            this.exportPriceButton.OneLine = false;
            this.exportPriceButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.exportPriceButton.ShowDialogIndicator = false;
            this.exportPriceButton.ShowMenuIndicator = false;
            this.exportPriceButton.ShowSettingsIndicator = false;
            this.exportPriceButton.Size = new System.Drawing.Size(80, 64);
            this.exportPriceButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.exportPriceButton.TabIndex = 5;
            this.exportPriceButton.Text = "Export Prices...";
            this.exportPriceButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.exportPriceButton.TextAntiAlias = false;
            this.exportPriceButton.TextOffset = 0;
            this.exportPriceButton.UseOverline = false;
            this.exportPriceButton.UseRightLine = false;
            this.exportPriceButton.UseVisualStyleBackColor = false;
            this.exportPriceButton.Click += new System.EventHandler(this.OnExportPriceClick);
            // 
            // m_buttonImportPrices
            // 
            this.actionButton.ActiveTextColor = false;
            this.actionButton.AdvancedMode = false;
            this.actionButton.AutoCheck = false;
            this.actionButton.AutoScaleIcon = false;
            this.actionButton.BackColor = System.Drawing.Color.Transparent;
            this.actionButton.BackColorGradient = System.Drawing.Color.White;
            this.actionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.actionButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.actionButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.actionButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.actionButton.Checked = false;
            this.actionButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.actionButton.Description = "";
            this.actionButton.DisabledIcon = null;
            this.actionButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.actionButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.actionButton.Icon = null;
            this.actionButton.IconMouseDown = null;
            this.actionButton.IconMouseOver = null;
            this.actionButton.Id = null;
            this.actionButton.IgnoreSkin = false;
            this.actionButton.Location = new System.Drawing.Point(80, 0);
            this.actionButton.Name = "m_buttonImportPrices";
            this.actionButton.OneLine = false;
            this.actionButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.actionButton.ShowDialogIndicator = false;
            this.actionButton.ShowMenuIndicator = false;
            this.actionButton.ShowSettingsIndicator = false;
            this.actionButton.Size = new System.Drawing.Size(80, 64);
            this.actionButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.actionButton.TabIndex = 6;
            this.actionButton.Text = "Import Prices...";
            this.actionButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.actionButton.TextAntiAlias = false;
            this.actionButton.TextOffset = 0;
            this.actionButton.UseOverline = false;
            this.actionButton.UseRightLine = false;
            this.actionButton.UseVisualStyleBackColor = false;
            this.actionButton.Click += new System.EventHandler(this.OnImportPriceClick);
            // 
            // m_buttonExtendedInfo
            // 
            this.extendedInfoButton.ActiveTextColor = false;
            this.extendedInfoButton.AdvancedMode = false;
            this.extendedInfoButton.AutoCheck = false;
            this.extendedInfoButton.AutoScaleIcon = false;
            this.extendedInfoButton.BackColor = System.Drawing.Color.Transparent;
            this.extendedInfoButton.BackColorGradient = System.Drawing.Color.White;
            this.extendedInfoButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.extendedInfoButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.extendedInfoButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.extendedInfoButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.extendedInfoButton.Checked = false;
            this.extendedInfoButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.extendedInfoButton.Description = "";
            this.extendedInfoButton.DisabledIcon = null;
            this.extendedInfoButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.extendedInfoButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.extendedInfoButton.Icon = null;
            this.extendedInfoButton.IconMouseDown = null;
            this.extendedInfoButton.IconMouseOver = null;
            this.extendedInfoButton.Id = null;
            this.extendedInfoButton.IgnoreSkin = false;
            this.extendedInfoButton.Location = new System.Drawing.Point(160, 0);
            this.extendedInfoButton.Name = "m_buttonExtendedInfo";
            this.extendedInfoButton.OneLine = false;
            this.extendedInfoButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.extendedInfoButton.ShowDialogIndicator = false;
            this.extendedInfoButton.ShowMenuIndicator = false;
            this.extendedInfoButton.ShowSettingsIndicator = false;
            this.extendedInfoButton.Size = new System.Drawing.Size(80, 64);
            this.extendedInfoButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.extendedInfoButton.TabIndex = 7;
            this.extendedInfoButton.Text = "Extended Info";
            this.extendedInfoButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.extendedInfoButton.TextAntiAlias = false;
            this.extendedInfoButton.TextOffset = 0;
            this.extendedInfoButton.UseOverline = false;
            this.extendedInfoButton.UseRightLine = false;
            this.extendedInfoButton.UseVisualStyleBackColor = false;
            this.extendedInfoButton.Click += new System.EventHandler(this.OnExtendedInfoClick);
            // 
            // m_buttonSaniToolTip
            // 
            this.tooltipButton.ActiveTextColor = false;
            this.tooltipButton.AdvancedMode = false;
            this.tooltipButton.AutoCheck = false;
            this.tooltipButton.AutoScaleIcon = false;
            this.tooltipButton.BackColor = System.Drawing.Color.Transparent;
            this.tooltipButton.BackColorGradient = System.Drawing.Color.White;
            this.tooltipButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tooltipButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.tooltipButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.tooltipButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.tooltipButton.Checked = false;
            this.tooltipButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.tooltipButton.Description = "Show sanitary object information in tooltip";
            this.tooltipButton.DisabledIcon = null;
            this.tooltipButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.tooltipButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.tooltipButton.Icon = null;
            this.tooltipButton.IconMouseDown = null;
            this.tooltipButton.IconMouseOver = null;
            this.tooltipButton.Id = null;
            this.tooltipButton.IgnoreSkin = false;
            this.tooltipButton.Location = new System.Drawing.Point(240, 0);
            this.tooltipButton.Name = "m_buttonSaniToolTip";
            this.tooltipButton.OneLine = false;
            this.tooltipButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.tooltipButton.ShowDialogIndicator = false;
            this.tooltipButton.ShowMenuIndicator = false;
            this.tooltipButton.ShowSettingsIndicator = false;
            this.tooltipButton.Size = new System.Drawing.Size(80, 64);
            this.tooltipButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.tooltipButton.TabIndex = 8;
            this.tooltipButton.Text = "Tooltip Info";
            this.tooltipButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tooltipButton.TextAntiAlias = false;
            this.tooltipButton.TextOffset = 0;
            this.tooltipButton.UseOverline = false;
            this.tooltipButton.UseRightLine = false;
            this.tooltipButton.UseVisualStyleBackColor = false;
            this.tooltipButton.Click += new System.EventHandler(this.OnTooltipButtonClick);
            // 
            // m_buttonShowInfoSymbols
            // 
            this.infoSymbolsButton.ActiveTextColor = false;
            this.infoSymbolsButton.AdvancedMode = false;
            this.infoSymbolsButton.AutoCheck = false;
            this.infoSymbolsButton.AutoScaleIcon = false;
            this.infoSymbolsButton.BackColor = System.Drawing.Color.Transparent;
            this.infoSymbolsButton.BackColorGradient = System.Drawing.Color.Empty;
            this.infoSymbolsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.infoSymbolsButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.infoSymbolsButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.infoSymbolsButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.infoSymbolsButton.Checked = true;
            this.infoSymbolsButton.DarkShadeColor = System.Drawing.Color.Empty;
            this.infoSymbolsButton.Description = "";
            this.infoSymbolsButton.DisabledIcon = null;
            this.infoSymbolsButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoSymbolsButton.ForeColorGradient = System.Drawing.Color.Empty;
            this.infoSymbolsButton.Icon = null;
            this.infoSymbolsButton.IconMouseDown = null;
            this.infoSymbolsButton.IconMouseOver = null;
            this.infoSymbolsButton.Id = null;
            this.infoSymbolsButton.IgnoreSkin = false;
            this.infoSymbolsButton.Location = new System.Drawing.Point(320, 0);
            this.infoSymbolsButton.Name = "m_buttonShowInfoSymbols";
            this.infoSymbolsButton.OneLine = false;
            this.infoSymbolsButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.infoSymbolsButton.ShowDialogIndicator = false;
            this.infoSymbolsButton.ShowMenuIndicator = false;
            this.infoSymbolsButton.ShowSettingsIndicator = false;
            this.infoSymbolsButton.Size = new System.Drawing.Size(80, 64);
            this.infoSymbolsButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.infoSymbolsButton.TabIndex = 4;
            this.infoSymbolsButton.Text = "Info Symbols";
            this.infoSymbolsButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.infoSymbolsButton.TextAntiAlias = false;
            this.infoSymbolsButton.TextOffset = 0;
            this.infoSymbolsButton.UseVisualStyleBackColor = false;
            this.infoSymbolsButton.Click += new System.EventHandler(this.OnInfoSymbolsClick);
            // 
            // m_buttonLanding
            // 
            this.collectionsButton.AdvancedMode = false;
            this.collectionsButton.AutoCheck = false;
            this.collectionsButton.BackColor = System.Drawing.Color.Transparent;
            this.collectionsButton.BackColorGradient = System.Drawing.Color.Empty;
            this.collectionsButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.collectionsButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.collectionsButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.collectionsButton.Checked = false;
            this.collectionsButton.DarkShadeColor = System.Drawing.Color.Empty;
            this.collectionsButton.Description = "";
            this.collectionsButton.DisabledIcon = null;
            this.collectionsButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.collectionsButton.ForeColorGradient = System.Drawing.Color.Empty;
            this.collectionsButton.Icon = null;
            this.collectionsButton.IconMouseDown = null;
            this.collectionsButton.IconMouseOver = null;
            this.collectionsButton.IgnoreSkin = false;
            this.collectionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.collectionsButton.Location = new System.Drawing.Point(400, 0);
            this.collectionsButton.Name = "m_buttonLanding";
            this.collectionsButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.collectionsButton.ShowDialogIndicator = false;
            this.collectionsButton.ShowSettingsIndicator = true;
            this.collectionsButton.Size = new System.Drawing.Size(80, 64);
            this.collectionsButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.collectionsButton.Visible = false;
            this.collectionsButton.TabIndex = 11;
            this.collectionsButton.Text = "Collections";
            this.collectionsButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.collectionsButton.TextAntiAlias = false;
            this.collectionsButton.TextOffset = 0;
            this.collectionsButton.UseVisualStyleBackColor = false;
            this.collectionsButton.Click += new System.EventHandler(this.OnLandingButtonClick);
            this.collectionsButton.RightClick += new System.EventHandler(this.ShowLandingMenu);

            //
            // m_contextMenuLandingView
            //
            this.landingMenu.Name = "m_contextMenuLandingView";
            this.landingMenu.Items.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this.extendedInfoMenuItem,
            this.infoMenuItem});
            this.landingMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnLandingMenuOpening);
            // 
            // m_menuItemRoomPictureView
            // 
            this.extendedInfoMenuItem.Text = "Room picture / object collage previews";
            this.extendedInfoMenuItem.Name = "m_menuItemRoomPictureView";
            this.extendedInfoMenuItem.Click += new System.EventHandler(this.OnPreviewModeItemClick);
            // 
            // m_menuItemObjectPreviewsView
            // 
            this.infoMenuItem.Text = "Object collage previews";
            this.infoMenuItem.Name = "m_menuItemObjectPreviewsView";
            this.infoMenuItem.Click += new System.EventHandler(this.OnPreviewModeItemClick);
            // 
            // m_buttonZoomOut
            // 
            this.scrollPrevButton.ActiveTextColor = false;
            this.scrollPrevButton.AdvancedMode = false;
            this.scrollPrevButton.AutoCheck = false;
            this.scrollPrevButton.AutoScaleIcon = false;
            this.scrollPrevButton.BackColor = System.Drawing.Color.Transparent;
            this.scrollPrevButton.BackColorGradient = System.Drawing.Color.White;
            this.scrollPrevButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scrollPrevButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.scrollPrevButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.scrollPrevButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.scrollPrevButton.Checked = false;
            this.scrollPrevButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.scrollPrevButton.Description = "";
            this.scrollPrevButton.DisabledIcon = null;
            this.scrollPrevButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollPrevButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.scrollPrevButton.Icon = null;
            this.scrollPrevButton.IconMouseDown = null;
            this.scrollPrevButton.IconMouseOver = null;
            this.scrollPrevButton.Id = null;
            this.scrollPrevButton.IgnoreSkin = false;
            this.scrollPrevButton.Location = new System.Drawing.Point(1608, 0);
            this.scrollPrevButton.Name = "m_buttonZoomOut";
            this.scrollPrevButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scrollPrevButton.ShowDialogIndicator = false;
            this.scrollPrevButton.ShowSettingsIndicator = false;
            this.scrollPrevButton.Size = new System.Drawing.Size(80, 64);
            this.scrollPrevButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.scrollPrevButton.TabIndex = 4;
            this.scrollPrevButton.Text = "Zoom Out";
            this.scrollPrevButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.scrollPrevButton.TextAntiAlias = false;
            this.scrollPrevButton.TextOffset = 0;
            this.scrollPrevButton.UseOverline = false;
            this.scrollPrevButton.UseRightLine = false;
            this.scrollPrevButton.UseVisualStyleBackColor = false;
            this.scrollPrevButton.Click += new System.EventHandler(this.OnZoomOutClick);
            // 
            // m_buttonZoomIn
            // 
            this.scrollNextButton.ActiveTextColor = false;
            this.scrollNextButton.AdvancedMode = false;
            this.scrollNextButton.AutoCheck = false;
            this.scrollNextButton.AutoScaleIcon = false;
            this.scrollNextButton.BackColor = System.Drawing.Color.Transparent;
            this.scrollNextButton.BackColorGradient = System.Drawing.Color.White;
            this.scrollNextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.scrollNextButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.scrollNextButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.scrollNextButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.scrollNextButton.Checked = false;
            this.scrollNextButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.scrollNextButton.Description = "";
            this.scrollNextButton.DisabledIcon = null;
            this.scrollNextButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollNextButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.scrollNextButton.Icon = null;
            this.scrollNextButton.IconMouseDown = null;
            this.scrollNextButton.IconMouseOver = null;
            this.scrollNextButton.Id = null;
            this.scrollNextButton.IgnoreSkin = false;
            this.scrollNextButton.Location = new System.Drawing.Point(1688, 0);
            this.scrollNextButton.Name = "m_buttonZoomIn";
            this.scrollNextButton.OneLine = false;
            this.scrollNextButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scrollNextButton.ShowDialogIndicator = false;
            this.scrollNextButton.ShowMenuIndicator = false;
            this.scrollNextButton.ShowSettingsIndicator = false;
            this.scrollNextButton.Size = new System.Drawing.Size(80, 64);
            this.scrollNextButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.scrollNextButton.TabIndex = 3;
            this.scrollNextButton.Text = "Zoom In";
            this.scrollNextButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.scrollNextButton.TextAntiAlias = false;
            this.scrollNextButton.TextOffset = 0;
            this.scrollNextButton.UseOverline = false;
            this.scrollNextButton.UseRightLine = false;
            this.scrollNextButton.UseVisualStyleBackColor = false;
            this.scrollNextButton.Click += new System.EventHandler(this.OnZoomInClick);
            // 
            // m_panelViewMode
            // 
            this.rightPanel.Advanced3DBorder = false;
            this.rightPanel.BackColorGradient = System.Drawing.Color.White;
            this.rightPanel.BottomBorder = false;
            this.rightPanel.Controls.Add(this.viewModeComboBox);
            this.rightPanel.Controls.Add(this.headerLabel);
            this.rightPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.rightPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.rightPanel.IgnoreSkin = false;
            this.rightPanel.IsCurrent = false;
            this.rightPanel.Location = new System.Drawing.Point(80, 0);
            this.rightPanel.Name = "m_panelViewMode";
            this.rightPanel.NeedPaintDeepness = false;
            this.rightPanel.Size = new System.Drawing.Size(144, 64);
            this.rightPanel.TabIndex = 8;
            this.rightPanel.TopBorder = false;
            this.rightPanel.UseGradient = false;
            // 
            // m_comboBoxViewMode
            // 
            this.viewModeComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.viewModeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.viewModeComboBox.DrawText = true;
            this.viewModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.viewModeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.viewModeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.viewModeComboBox.ItemImageShift = 0;
            this.viewModeComboBox.ItemTextShift = 0F;
            this.viewModeComboBox.Location = new System.Drawing.Point(12, 28);
            this.viewModeComboBox.Name = "m_comboBoxViewMode";
            this.viewModeComboBox.Size = new System.Drawing.Size(120, 21);
            this.viewModeComboBox.TabIndex = 2;
            this.viewModeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnViewModeChanged);
            // 
            // m_labelViewMode
            // 
            this.headerLabel.Location = new System.Drawing.Point(12, 7);
            this.headerLabel.Name = "m_labelViewMode";
            this.headerLabel.Size = new System.Drawing.Size(120, 16);
            this.headerLabel.TabIndex = 1;
            this.headerLabel.Text = "View :";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonBackToBrands
            // 
            this.backButton.AdvancedMode = false;
            this.backButton.AutoCheck = false;
            this.backButton.BackColor = System.Drawing.Color.Transparent;
            this.backButton.BackColorGradient = System.Drawing.Color.Empty;
            this.backButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.backButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.backButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.backButton.Checked = false;
            this.backButton.DarkShadeColor = System.Drawing.Color.Empty;
            this.backButton.Description = "";
            this.backButton.DisabledIcon = null;
            this.backButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.backButton.ForeColorGradient = System.Drawing.Color.Empty;
            this.backButton.Icon = null;
            this.backButton.IconMouseDown = null;
            this.backButton.IconMouseOver = null;
            this.backButton.IgnoreSkin = false;
            this.backButton.Location = new System.Drawing.Point(0, 0);
            this.backButton.Name = "m_buttonBackToBrands";
            this.backButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.backButton.ShowDialogIndicator = false;
            this.backButton.ShowSettingsIndicator = false;
            this.backButton.Size = new System.Drawing.Size(80, 64);
            this.backButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.backButton.Visible = false;
            this.backButton.TabIndex = 2;
            this.backButton.Text = "Back";
            this.backButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.backButton.TextAntiAlias = false;
            this.backButton.TextOffset = 0;
            this.backButton.UseVisualStyleBackColor = false;
            this.backButton.Click += new System.EventHandler(this.btnShowBrands_Click);
            // 
            // m_buttonShowFilters
            // 
            this.clearFilterButton.ActiveTextColor = false;
            this.clearFilterButton.AdvancedMode = false;
            this.clearFilterButton.AutoCheck = false;
            this.clearFilterButton.AutoScaleIcon = false;
            this.clearFilterButton.BackColor = System.Drawing.Color.Transparent;
            this.clearFilterButton.BackColorGradient = System.Drawing.Color.Empty;
            this.clearFilterButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.clearFilterButton.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.clearFilterButton.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.Normal;
            this.clearFilterButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.clearFilterButton.Checked = false;
            this.clearFilterButton.DarkShadeColor = System.Drawing.Color.Empty;
            this.clearFilterButton.Description = "";
            this.clearFilterButton.DisabledIcon = null;
            this.clearFilterButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.clearFilterButton.ForeColorGradient = System.Drawing.Color.Empty;
            this.clearFilterButton.Icon = null;
            this.clearFilterButton.IconMouseDown = null;
            this.clearFilterButton.IconMouseOver = null;
            this.clearFilterButton.Id = null;
            this.clearFilterButton.IgnoreSkin = false;
            this.clearFilterButton.Location = new System.Drawing.Point(0, 0);
            this.clearFilterButton.Name = "m_buttonShowFilters";
            this.clearFilterButton.OneLine = false;
            this.clearFilterButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.clearFilterButton.ShowDialogIndicator = false;
            this.clearFilterButton.ShowMenuIndicator = false;
            this.clearFilterButton.ShowSettingsIndicator = false;
            this.clearFilterButton.Size = new System.Drawing.Size(80, 64);
            this.clearFilterButton.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.clearFilterButton.TabIndex = 7;
            this.clearFilterButton.Text = "Show Filters";
            this.clearFilterButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.clearFilterButton.TextAntiAlias = false;
            this.clearFilterButton.TextOffset = 0;
            this.clearFilterButton.UseOverline = false;
            this.clearFilterButton.UseRightLine = false;
            this.clearFilterButton.UseVisualStyleBackColor = false;
            this.clearFilterButton.Click += new System.EventHandler(this.OnToggleFiltersClick);
            // 
            // m_filterToolsSeparetorPanel
            // 
            this.sortContainerPanel.Advanced3DBorder = false;
            this.sortContainerPanel.BackColorGradient = System.Drawing.Color.White;
            this.sortContainerPanel.BottomBorder = false;
            this.sortContainerPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.sortContainerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.sortContainerPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.sortContainerPanel.IgnoreSkin = false;
            this.sortContainerPanel.IsCurrent = false;
            this.sortContainerPanel.Location = new System.Drawing.Point(0, 64);
            this.sortContainerPanel.Name = "m_filterToolsSeparetorPanel";
            this.sortContainerPanel.NeedPaintDeepness = false;
            this.sortContainerPanel.Size = new System.Drawing.Size(1768, 2);
            this.sortContainerPanel.TabIndex = 18;
            this.sortContainerPanel.TopBorder = true;
            this.sortContainerPanel.UseGradient = false;
            // 
            // SanitaryBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.overlayLabel);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.sortContainerPanel);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.objectsPanel);
            this.Name = "SanitaryObjectListView";
            this.Size = new System.Drawing.Size(1768, 696);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.toolbarPanel.ResumeLayout(false);
            this.sortPanel.ResumeLayout(false);
            this.sortPanel.PerformLayout();
            this.objectsPanel.ResumeLayout(false);
            this.contentPanel2.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
