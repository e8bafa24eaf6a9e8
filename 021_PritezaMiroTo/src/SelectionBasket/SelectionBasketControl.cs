/*
 * A sidebar user control that shows the active selection basket in four tabbed list views: tiles,
 * room objects, materials and groups. Every read of the basket goes through
 * SelectionBasketManager.Instance.ActiveBasket. The Update* methods rebuild a list from scratch,
 * with standard images at the first image-list slots followed by thumbnails read from storage.
 * Items come in by drag and drop, handled by SelectionBasketDragDropHelper, and leave by
 * PictureDragDrop drags. Context-menu and key commands act on the selection of whichever tab is
 * open. Load must run first: it subscribes to UIManager and SkinManager events and creates the
 * standard images the Update* methods place. For QR baskets, tabs are pruned and thumbnails are
 * fetched asynchronously; downloads are stopped before each rebuild, tab change or visibility
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Command;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using static Priteza.Framework.Document.TileSelector;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.QrBasket;
using View = System.Windows.Forms.View;

namespace Priteza.MiroTo.SelectionBasket
{
    public partial class SelectionBasketControl : UserControl
    {

        #region private members

        private ListViewEx m_listViewTiles;
        private AdvancedTabControl m_tabControlModes;
        private AdvancedButton m_buttonDatabase;
        private TabPage m_tabPageTiles;
        private TabPage m_tabPageSanitary;
        private ListViewEx m_listViewSanitary;
        /// <summary>
        /// Created in the constructor, not by the designer. HandleDragOut arms it on drag leave, on
        /// mouse leave and after a drop. MouseMove restarts a running countdown, and list focus
        /// loss stops it. When a countdown completes, OnDeactivateBasket is raised.
        /// </summary>
        private Timer m_autoHideTimer;
        private TabPage m_tabPageMaterials;
        private ListViewEx m_listViewMaterials;
        private ContextMenuStrip m_contextMenuBasket;
        private ToolStripMenuItem m_menuItemDelete;
        private ToolStripMenuItem m_menuItemDeleteAll;
        private ToolStripMenuItem m_menuItemProperties;
        private TabPage m_tabPageGroups;
        private ListViewEx m_listViewGroups;
        private ToolStripSeparator m_menuItemSeparator3;
        private ToolStripMenuItem m_menuItemSaveToDatabase;
        private ToolStripMenuItem m_menuItemSelectAll;
        private ToolStripMenuItem m_menuItemExportToFile;
        private ToolStripMenuItem m_menuItemImportFromFile;
        private Panel m_panelBasketToolBar;
        private AdvancedButton m_buttonZoomIn;
        private AdvancedButton m_buttonZoomOut;
        private AdvancedButton m_buttonResetZoom;
        private AdvancedButton m_buttonShowOrderNumbers;
        private AdvancedButton m_buttonSaveBasket;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem m_menuItemOpenBasket;
        private ToolStripMenuItem m_menuItemSaveBasket;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Docked to fill the whole control and hidden at start. ShowQRBasketConnectionControl and
        /// ResetQRBasketConnection bring it in front of the tabs while a QR session is being set
        /// up.
        /// </summary>
        private QRBasketConnectionControl m_qrBasketConnectionControl;
        private QRBasketTopButtonsPanel m_qrBasketTopPanel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The tile entry that the tile browser is replacing. m_menuItemReplaceFromBrowser_Click
        /// sets it, and OnClosedTileTreeEventHandler removes it from the basket once the browser
        /// closes with OK.
        /// </summary>
        private TileBasketItem m_currentTileBasketItem;
        /// <summary>
        /// Holds the delegate passed to SubscribeForClosingEvent so that the very same instance can
        /// be passed to UnSubscribeForClosingEvent. It is set to null once the browser has closed.
        /// </summary>
        private TileBrowserClosedHandler m_treeClosedHandler;
        private const string Npathroot = "Material.jpg";
        /// <summary>
        /// MouseLeave on the database button restores the normal font colour only while this field
        /// does not point at that button, so a selected button keeps its highlight.
        /// </summary>
        private AdvancedButton m_selectedButton;
        private ToolStripMenuItem m_menuItemReplaceObjects;
        private ToolStripMenuItem m_menuItemReplaceFromBrowser;
        private ToolStripMenuItem m_menuItemCreateSets;
        private ToolStripSeparator m_menuItemSeparator1;
        private ToolStripSeparator m_menuItemSeparator2;
        private ToolStripMenuItem m_menuItemApplyAll;
        private ToolStripMenuItem m_menuItemMoveTo;
        private ToolStripMenuItem m_menuItemCopyTo;
        /// <summary>
        /// Makes HandleContextInit run on the first Load only, so the UIManager and SkinManager
        /// subscriptions are not added twice if Load fires again.
        /// </summary>
        private bool shouldAttach = true;
        /// <summary>
        /// Receives the tile, material, room object or group picked in a list; EventProcessor
        /// exposes it to the host.
        /// </summary>
        private SelectionBasketEventProcessor m_selectionBasketEventProcessor;

        /// <summary>
        /// The control as MainPritezaForm makes it: its controls, the image lists of the four pages,
        /// the auto-hide timer (when it runs out the panel hides, as when the pointer leaves it) and
        /// the processor that the lists hand a chosen item to. The zoom limits are those of the
        /// framework's ImageListView.
        /// </summary>
        public SelectionBasketControl()
        {
            // The zoom values are fixed here, before InitializeComponent, and scaled for DPI.
            // Where CompensateDpi leaves values unchanged, each zoom step adds 16 px and
            // thumbnails stay between 58x58 and 256x256.
            ZoomStep = DpiCompensateHelper.CompensateDpi(16);
            MaxImageSize = DpiCompensateHelper.CompensateDpi(new Size(256, 256));
            MinImageSize = DpiCompensateHelper.CompensateDpi(new Size(58, 58));
            // The container is created before the timer and the image lists, which are registered
            // with it, so that Dispose releases all of them in one call.
            components = new System.ComponentModel.Container();
            m_autoHideTimer = new Timer(components) { Interval = 1000 };
            // The handler disables the timer before raising the event, so each arming produces at
            // most one deactivation.
            m_autoHideTimer.Tick += (sender, e) =>
            {
                m_autoHideTimer.Enabled = false;
                OnDeactivateBasket?.Invoke(null, EventArgs.Empty);
            };
            // The four image lists are built here rather than by the designer. The Update* methods
            // attach each one to its list view and refill it on every rebuild.
            m_tileImageList = new ImageList(components);
            m_sanitaryImageList = new ImageList(components);
            m_materialImageList = new ImageList(components);
            m_groupsImageList = new ImageList(components);
            // Designer setup must come before UpdatePanelView, because that method writes
            // localized texts into the menu items created here, replacing the designer's English
            // texts.
            InitializeComponent();
            m_selectionBasketEventProcessor = new SelectionBasketEventProcessor();
            UpdatePanelView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the auto-hide timer and the four image lists, so disposing it frees
            // them together with the designer's components.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_listViewTiles = new ListViewEx();
            this.m_contextMenuBasket = new ContextMenuStrip();
            this.m_menuItemSelectAll = new AdvancedToolStripMenuItem();
            this.m_menuItemReplaceObjects = new AdvancedToolStripMenuItem();
            this.m_menuItemCreateSets = new AdvancedToolStripMenuItem();
            this.m_menuItemApplyAll = new AdvancedToolStripMenuItem();
            this.m_menuItemSeparator2 = new ToolStripSeparator();
            this.m_menuItemDelete = new AdvancedToolStripMenuItem();
            this.m_menuItemDeleteAll = new AdvancedToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.m_menuItemMoveTo = new AdvancedToolStripMenuItem();
            this.m_menuItemCopyTo = new AdvancedToolStripMenuItem();
            this.m_menuItemSeparator3 = new ToolStripSeparator();
            this.m_menuItemSaveToDatabase = new AdvancedToolStripMenuItem();
            this.m_menuItemReplaceFromBrowser = new AdvancedToolStripMenuItem();
            this.m_menuItemExportToFile = new AdvancedToolStripMenuItem();
            this.m_menuItemImportFromFile = new AdvancedToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.m_menuItemOpenBasket = new AdvancedToolStripMenuItem();
            this.m_menuItemSaveBasket = new AdvancedToolStripMenuItem();
            this.m_menuItemSeparator1 = new ToolStripSeparator();
            this.m_menuItemProperties = new AdvancedToolStripMenuItem();
            this.m_tabControlModes = new AdvancedTabControl();
            this.m_tabPageTiles = new TabPage();
            this.m_panelBasketToolBar = new Panel();
            this.m_buttonZoomOut = new AdvancedButton();
            this.m_buttonSaveBasket = new AdvancedButton();
            this.m_buttonShowOrderNumbers = new AdvancedButton();
            this.m_buttonResetZoom = new AdvancedButton();
            this.m_buttonZoomIn = new AdvancedButton();
            this.m_buttonDatabase = new AdvancedButton();
            this.m_tabPageSanitary = new TabPage();
            this.m_listViewSanitary = new ListViewEx();
            this.m_tabPageMaterials = new TabPage();
            this.m_listViewMaterials = new ListViewEx();
            this.m_tabPageGroups = new TabPage();
            this.m_listViewGroups = new ListViewEx();
            this.m_qrBasketConnectionControl = new QRBasketConnectionControl();
            this.m_qrBasketTopPanel = new QRBasketTopButtonsPanel();
            this.m_tabControlModes.SuspendLayout();
            this.m_tabPageTiles.SuspendLayout();
            this.m_panelBasketToolBar.SuspendLayout();
            this.m_tabPageSanitary.SuspendLayout();
            this.m_tabPageMaterials.SuspendLayout();
            this.m_tabPageGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_listViewTiles
            // 
            this.m_listViewTiles.AllowDrop = true;
            this.m_listViewTiles.BorderStyle = BorderStyle.None;
            this.m_listViewTiles.BottomTextMargin = 1;
            this.m_listViewTiles.ContextMenuStrip = this.m_contextMenuBasket;
            this.m_listViewTiles.Dock = DockStyle.Fill;
            this.m_listViewTiles.GradientLightenPercentage = 50;
            this.m_listViewTiles.HideSelectionAdvanced = true;
            this.m_listViewTiles.Location = new Point(0, 20);
            this.m_listViewTiles.NAImg = null;
            this.m_listViewTiles.Name = "m_listViewTiles";
            this.m_listViewTiles.ShadowHeight = 4;
            this.m_listViewTiles.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_listViewTiles.ShadowWidth = 4;
            this.m_listViewTiles.Size = new Size(152, 613);
            this.m_listViewTiles.TabIndex = 1;
            this.m_listViewTiles.TopImageMargin = 1;
            this.m_listViewTiles.UseCompatibleStateImageBehavior = false;
            this.m_listViewTiles.ItemDrag += new ItemDragEventHandler(this.m_listViewTiles_ItemDrag);
            this.m_listViewTiles.SelectedIndexChanged += new EventHandler(this.m_listViewTiles_SelectedIndexChanged);
            this.m_listViewTiles.DragDrop += new DragEventHandler(this.OnBasket_DragDrop);
            this.m_listViewTiles.DragEnter += new DragEventHandler(this.OnBasket_DragEnter);
            this.m_listViewTiles.DragOver += new DragEventHandler(this.OnBaseket_DragOver);
            this.m_listViewTiles.DragLeave += new EventHandler(this.OnBasket_DragLeave);
            this.m_listViewTiles.DoubleClick += new EventHandler(this.m_listViewTiles_DoubleClick);
            this.m_listViewTiles.KeyDown += new KeyEventHandler(this.SelectionBasketControl_KeyDown);
            this.m_listViewTiles.LostFocus += new EventHandler(this.OnListView_LostFocus);
            this.m_listViewTiles.MouseClick += new MouseEventHandler(this.m_listViewTiles_MouseClick);
            this.m_listViewTiles.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.m_listViewTiles.MouseMove += new MouseEventHandler(this.SelectionBasket_MouseMove);
            this.m_listViewTiles.MouseWheel += new MouseEventHandler(this.OnSelectionBasketControl_MouseWheel);
            this.m_listViewTiles.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listView_PreviewKeyDown);
            // 
            // m_contextMenuBasket
            // 
            this.m_contextMenuBasket.Items.AddRange(new ToolStripItem[] {
            this.m_menuItemSelectAll,
            this.m_menuItemReplaceObjects,
            this.m_menuItemCreateSets,
            this.m_menuItemApplyAll,
            this.m_menuItemSeparator2,
            this.m_menuItemDelete,
            this.m_menuItemDeleteAll,
            this.toolStripSeparator5,
            this.m_menuItemReplaceFromBrowser,
            this.m_menuItemMoveTo,
            this.m_menuItemCopyTo,
            this.m_menuItemSeparator3,
            this.m_menuItemSaveToDatabase,
            this.m_menuItemExportToFile,
            this.m_menuItemImportFromFile,
            this.toolStripSeparator1,
            this.m_menuItemOpenBasket,
            this.m_menuItemSaveBasket,
            this.m_menuItemSeparator1,
            this.m_menuItemProperties});
            this.m_contextMenuBasket.Name = "m_contextMenuBasket";
            this.m_contextMenuBasket.Opened += new EventHandler(this.OnBasketContextMenu_Opened);
            this.m_contextMenuBasket.Margin = new Padding(25, 25, 25, 25);
            // 
            // m_menuItemSelectAll
            // 
            this.m_menuItemSelectAll.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
            this.m_menuItemSelectAll.Name = "m_menuItemSelectAll";
            this.m_menuItemSelectAll.Text = "Select All";
            this.m_menuItemSelectAll.Click += new EventHandler(this.OnMenuItemSelectAll_Click);
            // 
            // m_menuItemReplaceObjects
            // 
            this.m_menuItemReplaceObjects.Name = "m_menuItemReplaceObjects";
            this.m_menuItemReplaceObjects.Text = "Replace objects in the room";
            this.m_menuItemReplaceObjects.Click += new EventHandler(m_menuItemReplaceObjects_Click);
            // 
            // m_menuItemCreateSets
            // 
            this.m_menuItemCreateSets.Name = "m_menuItemCreateSets";
            this.m_menuItemCreateSets.Text = "Create sets";
            this.m_menuItemCreateSets.Click += new EventHandler(m_menuItemCreateSets_Click);
            // 
            // m_menuItemApplyAll
            // 
            this.m_menuItemApplyAll.Name = "m_menuItemApplyAll";
            this.m_menuItemApplyAll.Text = "Apply all";
            this.m_menuItemApplyAll.Click += new EventHandler(this.OnMenuItemApplyAll_Click);
            // 
            // m_menuItemDelete
            // 
            this.m_menuItemDelete.ShortcutKeys = ((Keys)(Keys.Delete));
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += new EventHandler(this.OnMenuItemDelete_Click);
            // 
            // m_menuItemDeleteAll
            // 
            this.m_menuItemDeleteAll.Name = "m_menuItemDeleteAll";
            this.m_menuItemDeleteAll.Text = "Delete All";
            this.m_menuItemDeleteAll.Click += new EventHandler(OnMenuItemDeleteAll_Click);
            // 
            // m_menuItemMoveTo
            // 
            this.m_menuItemMoveTo.Name = "m_menuItemMoveTo";
            this.m_menuItemMoveTo.Text = "Move to";
            // 
            // m_menuItemCopyTo
            // 
            this.m_menuItemCopyTo.Name = "m_menuItemCopyTo";
            this.m_menuItemCopyTo.Text = "Copy to";
            // 
            // m_menuItemReplaceFromBrowser
            // 
            this.m_menuItemReplaceFromBrowser.Name = "m_menuItemReplaceFromBrowser";
            this.m_menuItemReplaceFromBrowser.Text = "Replace from browser";
            this.m_menuItemReplaceFromBrowser.Click += new EventHandler(this.m_menuItemReplaceFromBrowser_Click);
            // 
            // m_menuItemSaveToDatabase
            // 
            this.m_menuItemSaveToDatabase.Name = "m_menuItemSaveToDatabase";
            this.m_menuItemSaveToDatabase.Text = "Save to database";
            this.m_menuItemSaveToDatabase.Click += new EventHandler(this.OnMenuItemSaveToDatabase_Click);
            // 
            // m_menuItemExportToFile
            // 
            this.m_menuItemExportToFile.Name = "m_menuItemExportToFile";
            this.m_menuItemExportToFile.Text = "Export to file ...";
            this.m_menuItemExportToFile.Click += new EventHandler(this.OnMenuItemExportToFile_Click);
            // 
            // m_menuItemImportFromFile
            // 
            this.m_menuItemImportFromFile.Name = "m_menuItemImportFromFile";
            this.m_menuItemImportFromFile.Text = "Import from file...";
            this.m_menuItemImportFromFile.Click += new EventHandler(this.OnMenuItemImportFromFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Text = "-";
            // 
            // m_menuItemOpenBasket
            // 
            this.m_menuItemOpenBasket.Name = "m_menuItemOpenBasket";
            this.m_menuItemOpenBasket.Text = "Open basket";
            this.m_menuItemOpenBasket.Click += new EventHandler(this.OnMenuItemOpenBasket_Click);
            // 
            // m_menuItemSaveBasket
            // 
            this.m_menuItemSaveBasket.Name = "m_menuItemSaveBasket";
            this.m_menuItemSaveBasket.Text = "Save Basket";
            this.m_menuItemSaveBasket.Click += new EventHandler(this.OnMenuItemSaveBasket_Click);
            // 
            // m_menuItemProperties
            // 
            this.m_menuItemProperties.Name = "m_menuItemProperties";
            this.m_menuItemProperties.Text = "Properties";
            this.m_menuItemProperties.Click += new EventHandler(this.OnMenuItemProperties_Click);
            // 
            // m_tabControlModes
            // 
            this.m_tabControlModes.BackColorGradient = Color.Empty;
            this.m_tabControlModes.BackColorGradientSelected = Color.Empty;
            this.m_tabControlModes.BoldFont = false;
            this.m_tabControlModes.ContextMenuStrip = this.m_contextMenuBasket;
            this.m_tabControlModes.Controls.Add(this.m_tabPageTiles);
            this.m_tabControlModes.Controls.Add(this.m_tabPageSanitary);
            this.m_tabControlModes.Controls.Add(this.m_tabPageMaterials);
            this.m_tabControlModes.Controls.Add(this.m_tabPageGroups);
            this.m_tabControlModes.Dock = DockStyle.Fill;
            this.m_tabControlModes.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.m_tabControlModes.ForeColorGradient = Color.Empty;
            this.m_tabControlModes.ForeColorGradientSelected = Color.Empty;
            this.m_tabControlModes.HotTrack = true;
            this.m_tabControlModes.ItemSize = new Size(200, 30);
            this.m_tabControlModes.Location = new Point(0, 32);
            this.m_tabControlModes.Multiline = true;
            this.m_tabControlModes.Name = "m_tabControlModes";
            this.m_tabControlModes.Padding = new Point(100, 3);
            this.m_tabControlModes.SelectedIndex = 0;
            this.m_tabControlModes.Size = new Size(160, 689);
            this.m_tabControlModes.SizeMode = TabSizeMode.FillToRight;
            this.m_tabControlModes.Style = AdvancedTabControlStyle.AutoFixed;
            this.m_tabControlModes.TabIndex = 0;
            this.m_tabControlModes.SelectedIndexChanged += new EventHandler(this.OnTabControlModes_SelectedIndexChanged);
            this.m_tabControlModes.DragEnter += new DragEventHandler(this.OnBasket_DragEnter);
            this.m_tabControlModes.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.m_tabControlModes.MouseMove += new MouseEventHandler(this.SelectionBasket_MouseMove);
            // 
            // m_tabPageTiles
            // 
            this.m_tabPageTiles.Controls.Add(this.m_listViewTiles);
            this.m_tabPageTiles.Controls.Add(this.m_panelBasketToolBar);
            this.m_tabPageTiles.Location = new Point(4, 124);
            this.m_tabPageTiles.Name = "m_tabPageTiles";
            this.m_tabPageTiles.Size = new Size(152, 561);
            this.m_tabPageTiles.TabIndex = 0;
            this.m_tabPageTiles.Text = "Tiles";
            this.m_tabPageTiles.DragEnter += new DragEventHandler(this.OnBasket_DragEnter);
            this.m_tabPageTiles.DragOver += new DragEventHandler(this.OnBaseket_DragOver);
            // 
            // m_panelBasketToolBar
            // 
            this.m_panelBasketToolBar.Controls.Add(this.m_buttonZoomOut);
            this.m_panelBasketToolBar.Controls.Add(this.m_buttonSaveBasket);
            this.m_panelBasketToolBar.Controls.Add(this.m_buttonShowOrderNumbers);
            this.m_panelBasketToolBar.Controls.Add(this.m_buttonResetZoom);
            this.m_panelBasketToolBar.Controls.Add(this.m_buttonZoomIn);
            this.m_panelBasketToolBar.Dock = DockStyle.Top;
            this.m_panelBasketToolBar.Location = new Point(0, 0);
            this.m_panelBasketToolBar.Name = "m_panelBasketToolBar";
            this.m_panelBasketToolBar.Size = new Size(152, 26);
            this.m_panelBasketToolBar.TabIndex = 0;
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.AdvancedMode = true;
            this.m_buttonZoomOut.AutoCheck = false;
            this.m_buttonZoomOut.BackColor = Color.Transparent;
            this.m_buttonZoomOut.BackColorGradient = Color.White;
            this.m_buttonZoomOut.BorderStyleLeft = BorderStyles.None;
            this.m_buttonZoomOut.BorderStyleRight = BorderStyles.None;
            this.m_buttonZoomOut.BottomColorGradient = Color.Empty;
            this.m_buttonZoomOut.Checked = false;
            this.m_buttonZoomOut.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonZoomOut.Description = "Zoom Out";
            this.m_buttonZoomOut.DisabledIcon = null;
            this.m_buttonZoomOut.FlatStyle = FlatStyle.Popup;
            this.m_buttonZoomOut.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonZoomOut.Icon = null;
            this.m_buttonZoomOut.IconMouseDown = null;
            this.m_buttonZoomOut.IconMouseOver = null;
            this.m_buttonZoomOut.IgnoreSkin = false;
            this.m_buttonZoomOut.Location = new Point(22, 3);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Orientation = Orientation.Horizontal;
            this.m_buttonZoomOut.ShowDialogIndicator = false;
            this.m_buttonZoomOut.ShowSettingsIndicator = false;
            this.m_buttonZoomOut.Size = new Size(18, 18);
            this.m_buttonZoomOut.Style = ButtonStyles.Default;
            this.m_buttonZoomOut.TabIndex = 1;
            this.m_buttonZoomOut.TextAntiAlias = false;
            this.m_buttonZoomOut.TextOffset = 0;
            this.m_buttonZoomOut.UseVisualStyleBackColor = false;
            this.m_buttonZoomOut.Click += new EventHandler(this.OnButtonZoomOut_Click);
            // 
            // m_buttonSaveBasket
            // 
            this.m_buttonSaveBasket.AdvancedMode = true;
            this.m_buttonSaveBasket.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonSaveBasket.AutoCheck = false;
            this.m_buttonSaveBasket.BackColor = Color.Transparent;
            this.m_buttonSaveBasket.BackColorGradient = Color.White;
            this.m_buttonSaveBasket.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSaveBasket.BorderStyleRight = BorderStyles.None;
            this.m_buttonSaveBasket.BottomColorGradient = Color.Empty;
            this.m_buttonSaveBasket.Checked = false;
            this.m_buttonSaveBasket.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonSaveBasket.Description = "Save Basket";
            this.m_buttonSaveBasket.DisabledIcon = null;
            this.m_buttonSaveBasket.FlatStyle = FlatStyle.Popup;
            this.m_buttonSaveBasket.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonSaveBasket.Icon = null;
            this.m_buttonSaveBasket.IconMouseDown = null;
            this.m_buttonSaveBasket.IconMouseOver = null;
            this.m_buttonSaveBasket.IgnoreSkin = false;
            this.m_buttonSaveBasket.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonSaveBasket.Location = new Point(130, 3);
            this.m_buttonSaveBasket.Name = "m_buttonSaveBasket";
            this.m_buttonSaveBasket.Orientation = Orientation.Horizontal;
            this.m_buttonSaveBasket.ShowDialogIndicator = false;
            this.m_buttonSaveBasket.ShowSettingsIndicator = false;
            this.m_buttonSaveBasket.Size = new Size(18, 18);
            this.m_buttonSaveBasket.Style = ButtonStyles.Default;
            this.m_buttonSaveBasket.TabIndex = 3;
            this.m_buttonSaveBasket.TextAlign = ContentAlignment.MiddleRight;
            this.m_buttonSaveBasket.TextAntiAlias = false;
            this.m_buttonSaveBasket.TextOffset = 0;
            this.m_buttonSaveBasket.UseVisualStyleBackColor = false;
            this.m_buttonSaveBasket.Click += new EventHandler(this.OnButtonSaveBasket_Click);
            // 
            // m_buttonShowOrderNumbers
            // 
            this.m_buttonShowOrderNumbers.AdvancedMode = true;
            this.m_buttonShowOrderNumbers.AutoCheck = false;
            this.m_buttonShowOrderNumbers.BackColor = Color.Transparent;
            this.m_buttonShowOrderNumbers.BackColorGradient = Color.White;
            this.m_buttonShowOrderNumbers.BorderStyleLeft = BorderStyles.None;
            this.m_buttonShowOrderNumbers.BorderStyleRight = BorderStyles.None;
            this.m_buttonShowOrderNumbers.BottomColorGradient = Color.Empty;
            this.m_buttonShowOrderNumbers.Checked = false;
            this.m_buttonShowOrderNumbers.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonShowOrderNumbers.Description = "Show Order Numbers";
            this.m_buttonShowOrderNumbers.DisabledIcon = null;
            this.m_buttonShowOrderNumbers.FlatStyle = FlatStyle.Popup;
            this.m_buttonShowOrderNumbers.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonShowOrderNumbers.Icon = null;
            this.m_buttonShowOrderNumbers.IconMouseDown = null;
            this.m_buttonShowOrderNumbers.IconMouseOver = null;
            this.m_buttonShowOrderNumbers.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonShowOrderNumbers.Location = new Point(66, 3);
            this.m_buttonShowOrderNumbers.Name = "m_buttonShowOrderNumbers";
            this.m_buttonShowOrderNumbers.Orientation = Orientation.Horizontal;
            this.m_buttonShowOrderNumbers.ShowDialogIndicator = false;
            this.m_buttonShowOrderNumbers.ShowSettingsIndicator = false;
            this.m_buttonShowOrderNumbers.Size = new Size(18, 18);
            this.m_buttonShowOrderNumbers.Style = ButtonStyles.Default;
            this.m_buttonShowOrderNumbers.TabIndex = 2;
            this.m_buttonShowOrderNumbers.TextAlign = ContentAlignment.MiddleRight;
            this.m_buttonShowOrderNumbers.TextAntiAlias = false;
            this.m_buttonShowOrderNumbers.TextOffset = 0;
            this.m_buttonShowOrderNumbers.UseVisualStyleBackColor = false;
            this.m_buttonShowOrderNumbers.Click += new EventHandler(this.OnButtonShowOrderNumbers_Click);
            // 
            // m_buttonResetZoom
            // 
            this.m_buttonResetZoom.AdvancedMode = true;
            this.m_buttonResetZoom.AutoCheck = false;
            this.m_buttonResetZoom.BackColor = Color.Transparent;
            this.m_buttonResetZoom.BackColorGradient = Color.White;
            this.m_buttonResetZoom.BorderStyleLeft = BorderStyles.None;
            this.m_buttonResetZoom.BorderStyleRight = BorderStyles.None;
            this.m_buttonResetZoom.BottomColorGradient = Color.Empty;
            this.m_buttonResetZoom.Checked = false;
            this.m_buttonResetZoom.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonResetZoom.Description = "Reset Zoom";
            this.m_buttonResetZoom.DisabledIcon = null;
            this.m_buttonResetZoom.FlatStyle = FlatStyle.Popup;
            this.m_buttonResetZoom.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonResetZoom.Icon = null;
            this.m_buttonResetZoom.IconMouseDown = null;
            this.m_buttonResetZoom.IconMouseOver = null;
            this.m_buttonResetZoom.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonResetZoom.Location = new Point(42, 3);
            this.m_buttonResetZoom.Name = "m_buttonResetZoom";
            this.m_buttonResetZoom.Orientation = Orientation.Horizontal;
            this.m_buttonResetZoom.ShowDialogIndicator = false;
            this.m_buttonResetZoom.ShowSettingsIndicator = false;
            this.m_buttonResetZoom.Size = new Size(18, 18);
            this.m_buttonResetZoom.Style = ButtonStyles.Default;
            this.m_buttonResetZoom.TabIndex = 8;
            this.m_buttonResetZoom.TextAlign = ContentAlignment.MiddleRight;
            this.m_buttonResetZoom.TextAntiAlias = false;
            this.m_buttonResetZoom.TextOffset = 0;
            this.m_buttonResetZoom.UseVisualStyleBackColor = false;
            this.m_buttonResetZoom.Click += new EventHandler(this.OnButtonResetZoom_Click);
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.AdvancedMode = true;
            this.m_buttonZoomIn.AutoCheck = false;
            this.m_buttonZoomIn.BackColor = Color.Transparent;
            this.m_buttonZoomIn.BackColorGradient = Color.White;
            this.m_buttonZoomIn.BorderStyleLeft = BorderStyles.None;
            this.m_buttonZoomIn.BorderStyleRight = BorderStyles.None;
            this.m_buttonZoomIn.BottomColorGradient = Color.Empty;
            this.m_buttonZoomIn.Checked = false;
            this.m_buttonZoomIn.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonZoomIn.Description = "Zoom In";
            this.m_buttonZoomIn.DisabledIcon = null;
            this.m_buttonZoomIn.FlatStyle = FlatStyle.Popup;
            this.m_buttonZoomIn.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonZoomIn.Icon = null;
            this.m_buttonZoomIn.IconMouseDown = null;
            this.m_buttonZoomIn.IconMouseOver = null;
            this.m_buttonZoomIn.Location = new Point(2, 3);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Orientation = Orientation.Horizontal;
            this.m_buttonZoomIn.ShowDialogIndicator = false;
            this.m_buttonZoomIn.ShowSettingsIndicator = false;
            this.m_buttonZoomIn.Size = new Size(18, 18);
            this.m_buttonZoomIn.Style = ButtonStyles.Default;
            this.m_buttonZoomIn.TabIndex = 0;
            this.m_buttonZoomIn.TextAntiAlias = false;
            this.m_buttonZoomIn.TextOffset = 0;
            this.m_buttonZoomIn.UseVisualStyleBackColor = false;
            this.m_buttonZoomIn.Click += new EventHandler(this.OnButtonZoomIn_Click);
            // 
            // m_tabPageSanitary
            // 
            this.m_tabPageSanitary.Controls.Add(this.m_listViewSanitary);
            this.m_tabPageSanitary.Location = new Point(4, 124);
            this.m_tabPageSanitary.Name = "m_tabPageSanitary";
            this.m_tabPageSanitary.Size = new Size(152, 593);
            this.m_tabPageSanitary.TabIndex = 1;
            this.m_tabPageSanitary.Text = "Objects";
            // 
            // m_listViewSanitary
            // 
            this.m_listViewSanitary.AllowDrop = true;
            this.m_listViewSanitary.BorderStyle = BorderStyle.None;
            this.m_listViewSanitary.BottomTextMargin = 1;
            this.m_listViewSanitary.ContextMenuStrip = this.m_contextMenuBasket;
            this.m_listViewSanitary.Dock = DockStyle.Fill;
            this.m_listViewSanitary.GradientLightenPercentage = 50;
            this.m_listViewSanitary.HideSelectionAdvanced = true;
            this.m_listViewSanitary.Location = new Point(0, 0);
            this.m_listViewSanitary.NAImg = null;
            this.m_listViewSanitary.Name = "m_listViewSanitary";
            this.m_listViewSanitary.ShadowHeight = 4;
            this.m_listViewSanitary.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_listViewSanitary.ShadowWidth = 4;
            this.m_listViewSanitary.Size = new Size(152, 593);
            this.m_listViewSanitary.TabIndex = 0;
            this.m_listViewSanitary.TopImageMargin = 1;
            this.m_listViewSanitary.UseCompatibleStateImageBehavior = false;
            this.m_listViewSanitary.ItemDrag += new ItemDragEventHandler(this.m_listViewSanitary_ItemDrag);
            this.m_listViewSanitary.SelectedIndexChanged += new EventHandler(this.m_listViewSanitary_SelectedIndexChanged);
            this.m_listViewSanitary.DragDrop += new DragEventHandler(this.OnBasket_DragDrop);
            this.m_listViewSanitary.DragEnter += new DragEventHandler(this.OnBasket_DragEnter);
            this.m_listViewSanitary.DragOver += new DragEventHandler(this.OnBaseket_DragOver);
            this.m_listViewSanitary.DragLeave += new EventHandler(this.OnBasket_DragLeave);
            this.m_listViewSanitary.DoubleClick += new EventHandler(this.m_listViewSanitary_DoubleClick);
            this.m_listViewSanitary.KeyDown += new KeyEventHandler(this.SelectionBasketControl_KeyDown);
            this.m_listViewSanitary.LostFocus += new EventHandler(this.OnListView_LostFocus);
            this.m_listViewSanitary.MouseClick += new MouseEventHandler(this.m_listViewSanitary_MouseClick);
            this.m_listViewSanitary.MouseDown += new MouseEventHandler(this.listView_MouseDown);
            this.m_listViewSanitary.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.m_listViewSanitary.MouseWheel += new MouseEventHandler(this.OnSelectionBasketControl_MouseWheel);
            this.m_listViewSanitary.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listView_PreviewKeyDown);
            // 
            // m_tabPageMaterials
            // 
            this.m_tabPageMaterials.Controls.Add(this.m_listViewMaterials);
            this.m_tabPageMaterials.Location = new Point(4, 124);
            this.m_tabPageMaterials.Name = "m_tabPageMaterials";
            this.m_tabPageMaterials.Size = new Size(152, 593);
            this.m_tabPageMaterials.TabIndex = 2;
            this.m_tabPageMaterials.Text = "Materials";
            // 
            // m_listViewMaterials
            // 
            this.m_listViewMaterials.BorderStyle = BorderStyle.None;
            this.m_listViewMaterials.BottomTextMargin = 1;
            this.m_listViewMaterials.Dock = DockStyle.Fill;
            this.m_listViewMaterials.GradientLightenPercentage = 50;
            this.m_listViewMaterials.HideSelectionAdvanced = true;
            this.m_listViewMaterials.Location = new Point(0, 0);
            this.m_listViewMaterials.NAImg = null;
            this.m_listViewMaterials.Name = "m_listViewMaterials";
            this.m_listViewMaterials.ShadowHeight = 4;
            this.m_listViewMaterials.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_listViewMaterials.ShadowWidth = 4;
            this.m_listViewMaterials.Size = new Size(152, 593);
            this.m_listViewMaterials.TabIndex = 0;
            this.m_listViewMaterials.TopImageMargin = 1;
            this.m_listViewMaterials.UseCompatibleStateImageBehavior = false;
            this.m_listViewMaterials.ItemDrag += new ItemDragEventHandler(this.m_listViewMaterials_ItemDrag);
            this.m_listViewMaterials.SelectedIndexChanged += new EventHandler(this.m_listViewMaterials_SelectedIndexChanged);
            this.m_listViewMaterials.DoubleClick += new EventHandler(this.m_listViewMaterials_DoubleClick);
            this.m_listViewMaterials.KeyDown += new KeyEventHandler(this.SelectionBasketControl_KeyDown);
            this.m_listViewMaterials.LostFocus += new EventHandler(this.OnListView_LostFocus);
            this.m_listViewMaterials.MouseClick += new MouseEventHandler(this.m_listViewMaterials_MouseClick);
            this.m_listViewMaterials.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.m_listViewMaterials.MouseMove += new MouseEventHandler(this.SelectionBasket_MouseMove);
            this.m_listViewMaterials.MouseWheel += new MouseEventHandler(this.OnSelectionBasketControl_MouseWheel);
            this.m_listViewMaterials.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listView_PreviewKeyDown);
            // 
            // m_tabPageGroups
            // 
            this.m_tabPageGroups.Controls.Add(this.m_listViewGroups);
            this.m_tabPageGroups.Location = new Point(4, 124);
            this.m_tabPageGroups.Name = "m_tabPageGroups";
            this.m_tabPageGroups.Size = new Size(152, 593);
            this.m_tabPageGroups.TabIndex = 3;
            this.m_tabPageGroups.Text = "Groups";
            // 
            // m_listViewGroups
            // 
            this.m_listViewGroups.BorderStyle = BorderStyle.None;
            this.m_listViewGroups.BottomTextMargin = 1;
            this.m_listViewGroups.Dock = DockStyle.Fill;
            this.m_listViewGroups.GradientLightenPercentage = 50;
            this.m_listViewGroups.HideSelectionAdvanced = true;
            this.m_listViewGroups.Location = new Point(0, 0);
            this.m_listViewGroups.NAImg = null;
            this.m_listViewGroups.Name = "m_listViewGroups";
            this.m_listViewGroups.ShadowHeight = 4;
            this.m_listViewGroups.ShadowStartColor = Color.FromArgb(100, 100, 100);
            this.m_listViewGroups.ShadowWidth = 4;
            this.m_listViewGroups.Size = new Size(152, 593);
            this.m_listViewGroups.TabIndex = 0;
            this.m_listViewGroups.TopImageMargin = 1;
            this.m_listViewGroups.UseCompatibleStateImageBehavior = false;
            this.m_listViewGroups.ItemDrag += new ItemDragEventHandler(this.m_listViewGroups_ItemDrag);
            this.m_listViewGroups.SelectedIndexChanged += new EventHandler(this.m_listViewGroups_SelectedIndexChanged);
            this.m_listViewGroups.DoubleClick += new EventHandler(this.m_listViewGroups_DoubleClick);
            this.m_listViewGroups.KeyDown += new KeyEventHandler(this.SelectionBasketControl_KeyDown);
            this.m_listViewGroups.LostFocus += new EventHandler(this.OnListView_LostFocus);
            this.m_listViewGroups.MouseClick += new MouseEventHandler(this.m_listViewGroups_MouseClick);
            this.m_listViewGroups.MouseDown += new MouseEventHandler(this.listView_MouseDown);
            this.m_listViewGroups.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.m_listViewGroups.MouseMove += new MouseEventHandler(this.SelectionBasket_MouseMove);
            this.m_listViewGroups.MouseWheel += new MouseEventHandler(this.OnSelectionBasketControl_MouseWheel);
            this.m_listViewGroups.PreviewKeyDown += new PreviewKeyDownEventHandler(this.listView_PreviewKeyDown);
            // 
            // m_qrBasketConnectionControl
            // 
            this.m_qrBasketConnectionControl.Dock = DockStyle.Fill;
            this.m_qrBasketConnectionControl.Location = new Point(0, 0);
            this.m_qrBasketConnectionControl.Name = "m_qrBasketConnectionControl";
            this.m_qrBasketConnectionControl.Size = new Size(160, 721);
            this.m_qrBasketConnectionControl.TabIndex = 2;
            this.m_qrBasketConnectionControl.Visible = false;
            this.m_qrBasketConnectionControl.ReceiveBasketTile += new EventHandler(this.m_qrBasketConnectionControl_ReceiveBasketTile);
            // 
            // m_qrBasketTopPanel
            // 
            this.m_qrBasketTopPanel.Dock = DockStyle.Top;
            this.m_qrBasketTopPanel.Location = new Point(0, 0);
            this.m_qrBasketTopPanel.Name = "m_qrBasketTopPanel";
            this.m_qrBasketTopPanel.Size = new Size(160, 32);
            this.m_qrBasketTopPanel.TabIndex = 2;
            this.m_qrBasketTopPanel.Visible = false;
            this.m_qrBasketTopPanel.ResetConnection += new EventHandler(this.m_qrBasketTopPanel_ResetConnection);
            this.m_qrBasketTopPanel.UpdateBasket += new EventHandler(this.M_QrBasketTopPanel_UpdateBasket);
            this.m_qrBasketTopPanel.ActivatePriteZaLive += new EventHandler(this.OnActivatedPriteZaLive);
            // 
            // m_buttonDatabase
            // 
            this.m_buttonDatabase.AdvancedMode = false;
            this.m_buttonDatabase.AutoCheck = false;
            this.m_buttonDatabase.BackColorGradient = Color.White;
            this.m_buttonDatabase.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonDatabase.BorderStyleLeft = BorderStyles.None;
            this.m_buttonDatabase.BorderStyleRight = BorderStyles.None;
            this.m_buttonDatabase.BottomColorGradient = Color.Empty;
            this.m_buttonDatabase.Checked = false;
            this.m_buttonDatabase.DarkShadeColor = Color.Empty;
            this.m_buttonDatabase.Description = "";
            this.m_buttonDatabase.DisabledIcon = null;
            this.m_buttonDatabase.Dock = DockStyle.Top;
            this.m_buttonDatabase.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonDatabase.ForeColorGradient = Color.FromArgb(0, 0, 0);
            this.m_buttonDatabase.Icon = null;
            this.m_buttonDatabase.IconMouseDown = null;
            this.m_buttonDatabase.IconMouseOver = null;
            this.m_buttonDatabase.IgnoreSkin = false;
            this.m_buttonDatabase.ImageAlign = ContentAlignment.MiddleRight;
            this.m_buttonDatabase.Location = new Point(0, 0);
            this.m_buttonDatabase.Name = "m_buttonDatabase";
            this.m_buttonDatabase.Orientation = Orientation.Horizontal;
            this.m_buttonDatabase.OneLine = true;
            this.m_buttonDatabase.ShowDialogIndicator = false;
            this.m_buttonDatabase.ShowSettingsIndicator = false;
            this.m_buttonDatabase.Size = new Size(460, 32);
            this.m_buttonDatabase.Style = ButtonStyles.Default;
            this.m_buttonDatabase.TabIndex = 0;
            this.m_buttonDatabase.Text = "";
            this.m_buttonDatabase.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonDatabase.TextAntiAlias = true;
            this.m_buttonDatabase.TextOffset = 0;
            this.m_buttonDatabase.UseMnemonic = false;
            this.m_buttonDatabase.UseVisualStyleBackColor = false;
            this.m_buttonDatabase.Click += new EventHandler(this.m_buttonDatabase_Click);
            this.m_buttonDatabase.MouseEnter += new EventHandler(this.m_buttonDatabase_MouseEnter);
            this.m_buttonDatabase.MouseLeave += new EventHandler(this.m_buttonDatabase_MouseLeave);
            // 
            // SelectionBasketControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AllowDrop = true;
            this.Controls.Add(this.m_qrBasketTopPanel);
            this.Controls.Add(this.m_tabControlModes);
            this.Controls.Add(this.m_buttonDatabase);
            this.Controls.Add(this.m_qrBasketConnectionControl);
            this.Name = "SelectionBasketControl";
            this.Size = new Size(160, 721);
            this.Load += new EventHandler(this.OnSelectionBasket_Load);
            this.VisibleChanged += new EventHandler(this.OnSelectionBasket_VisibleChanged);
            this.DragDrop += new DragEventHandler(this.OnBasket_DragDrop);
            this.DragEnter += new DragEventHandler(this.OnBasket_DragEnter);
            this.DragOver += new DragEventHandler(this.OnBaseket_DragOver);
            this.KeyDown += new KeyEventHandler(this.SelectionBasketControl_KeyDown);
            this.MouseEnter += new EventHandler(this.SelectionBasket_Enter);
            this.MouseLeave += new EventHandler(this.SelectionBasket_Leave);
            this.m_tabControlModes.ResumeLayout(false);
            this.m_tabPageTiles.ResumeLayout(false);
            this.m_panelBasketToolBar.ResumeLayout(false);
            this.m_tabPageSanitary.ResumeLayout(false);
            this.m_tabPageMaterials.ResumeLayout(false);
            this.m_tabPageGroups.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        /// <summary>
        /// Wraps the manager singleton, so each call reads SelectionBasketManager.Instance afresh.
        /// </summary>
        private SelectionBasketManager SelectionBasketManager
        {
            get { return SelectionBasketManager.Instance; }
        }

        /// <summary>
        /// Not cached: each read returns the manager's ActiveBasket at that moment, so a basket
        /// switch made elsewhere changes what every method in this control reads and edits.
        /// </summary>
        public SelectionBasketItems SelectionBasketItems
        {
            get
            {
                return SelectionBasketManager.Instance.ActiveBasket;
            }
        }

        #region Events

        /// <summary>
        /// The first Load wires up icons, standard images and event subscriptions, then clears
        /// shouldAttach so later Load events do nothing.
        /// </summary>
        private void OnSelectionBasket_Load(object sender, System.EventArgs e)
        {
            if (shouldAttach)
            {
                HandleContextInit();
                shouldAttach = false;
            }
        }

        /// <summary>
        /// Icons and the standard images come first because every list rebuild places m_imageObject
        /// and m_imageLoadingImage at the start of its image list. Only after that does it
        /// subscribe to basket changes, work-mode changes and skin theme changes.
        /// </summary>
        private void HandleContextInit()
        {
            UpdateIcons();
            InitStandardImages();

            Get.UIManager.ChangeDataInSelectionBasketEvent += SelectionBasketManager_OnChangeDataInSelectionBasket;
            Get.UIManager.WorkModeChanged += OnUIManager_WorkModeChanged;
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        /// <summary>
        /// A theme change reloads the icons and redraws the loading picture with the new colours;
        /// the lists themselves are not rebuilt here.
        /// </summary>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
            InitStandardImages();
        }

        /// <summary>
        /// Menu icons are requested at size 32 and button icons at size 16. The move, copy and
        /// select-all lookups use a null-conditional call, so a missing icon there leaves the item
        /// without an image instead of throwing.
        /// </summary>
        private void UpdateIcons()
        {
            m_menuItemDelete.Image = (Image)Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 32).ToBitmap();
            m_menuItemDeleteAll.Image = (Image)Get.SkinManager.GetIconById(@"Menu\deleteAll.ico", 32).ToBitmap();
            m_menuItemImportFromFile.Image = (Image)Get.SkinManager.GetIconById(@"Menu\Import.ico", 32).ToBitmap();
            m_menuItemExportToFile.Image = (Image)Get.SkinManager.GetIconById(@"Menu\Export.ico", 32).ToBitmap();
            m_menuItemSaveToDatabase.Image = (Image)Get.SkinManager.GetIconById(@"Menu\Save.ico", 32).ToBitmap();
            m_menuItemOpenBasket.Image = (Image)Get.SkinManager.GetIconById(@"Menu\openDocument.ico", 32).ToBitmap();
            m_menuItemSaveBasket.Image = (Image)Get.SkinManager.GetIconById(@"Menu\Save.ico", 32).ToBitmap();
            m_menuItemProperties.Image = (Image)Get.SkinManager.GetIconById(@"Menu\properties.ico", 32).ToBitmap();
            m_menuItemMoveTo.Image = (Image)Get.SkinManager.GetIconById(@"Menu\move.ico", 32)?.ToBitmap();
            m_menuItemCopyTo.Image = (Image)Get.SkinManager.GetIconById(@"Menu\copy.ico", 32)?.ToBitmap();
            m_menuItemSelectAll.Image = (Image)Get.SkinManager.GetIconById(@"Menu\SelectAll.ico", 32)?.ToBitmap();
            m_buttonZoomIn.Icon = Get.SkinManager.GetIconById(@"Common\zoom-in16-n.ico", 16);
            m_buttonZoomOut.Icon = Get.SkinManager.GetIconById(@"Common\zoom-out16-n.ico", 16);
            m_buttonResetZoom.Icon = Get.SkinManager.GetIconById(@"Common\zoom-reset16-n.ico", 16);
            m_buttonShowOrderNumbers.Icon = Get.SkinManager.GetIconById(@"Common\ord-num16-n.ico", 16);
            m_buttonSaveBasket.Icon = Get.SkinManager.GetIconById(@"Common\save16-n.ico", 16);
            m_buttonDatabase.Icon = Get.SkinManager.GetIconById(@"Main\arrow_ri_2.ico", 16);

            // The toolbar and all four lists take the panel background colour from the current
            // colour schema, so a theme change recolours them too.
            m_panelBasketToolBar.BackColor = ColorSchema.PanelBackgroundColor;

            m_listViewSanitary.BackColor = ColorSchema.PanelBackgroundColor;
            m_listViewMaterials.BackColor = ColorSchema.PanelBackgroundColor;
            m_listViewGroups.BackColor = ColorSchema.PanelBackgroundColor;
            m_listViewTiles.BackColor = ColorSchema.PanelBackgroundColor;
        }
        #region UIManager events

        /// <summary>
        /// Only acts while the control is visible and the side panel is showing the basket. It
        /// selects the tab that matches the new work mode and rebuilds that tab only when the
        /// selection actually changes. For example, entering MaterialTool while Tiles is open
        /// selects Materials and rebuilds the material list. A tab removed for a QR basket is never
        /// forced back into view.
        /// </summary>
        private void OnUIManager_WorkModeChanged()
        {
            if (!ModuleImpl.MainForm.SelectionBasketControl.Visible)
                return;

            if (MainPritezaOperations.GetSelectedSidePanelWorkMode != SidePanelWorkModes.SelectionBasket)
                return;

            switch (Get.UIManager.WorkMode)
            {
                // Tile-related modes (tiling, room editing, adding tiles, tile samples) all lead
                // to the Tiles tab.
                case WorkModes.TilesTool:
                case WorkModes.Tile_From_RegionMaterial:
                case WorkModes.RoomTool:
                case WorkModes.AddTilesToRoom:
                case WorkModes.TileSample:
                    if (m_tabControlModes.TabPages.Contains(m_tabPageTiles))
                    {
                        if (m_tabControlModes.SelectedTab != m_tabPageTiles)
                        {
                            m_tabControlModes.SelectedTab = m_tabPageTiles;
                            UpdateCurrentPage();
                        }
                    }
                    break;
                case WorkModes.MaterialTool:
                case WorkModes.RegionMaterial_From_Tile:
                    if (m_tabControlModes.TabPages.Contains(m_tabPageMaterials))
                    {
                        if (m_tabControlModes.SelectedTab != m_tabPageMaterials)
                        {
                            m_tabControlModes.SelectedTab = m_tabPageMaterials;
                            UpdateCurrentPage();
                        }
                    }
                    break;
                // Object placement shows the Groups tab.
                case WorkModes.ObjectPlacement:
                    if (m_tabControlModes.TabPages.Contains(m_tabPageGroups))
                    {
                        if (m_tabControlModes.SelectedTab != m_tabPageGroups)
                        {
                            m_tabControlModes.SelectedTab = m_tabPageGroups;
                            UpdateCurrentPage();
                        }
                    }
                    break;
                // Adding a room object and taking one from IDM both show the Objects tab.
                case WorkModes.AddRoomObjectToRoom:
                case WorkModes.RoomObject_From_IDM:
                    {
                        if (m_tabControlModes.TabPages.Contains(m_tabPageSanitary) && m_tabControlModes.SelectedTab != m_tabPageSanitary)
                        {
                            m_tabControlModes.SelectedTab = m_tabPageSanitary;
                            UpdateCurrentPage();
                        }
                        break;
                    }
                // Room-from-IDM mode also uses the Objects tab; its entries are then applied
                // through double click or Apply all.
                case WorkModes.RoomFromIDM:
                    if (m_tabControlModes.TabPages.Contains(m_tabPageSanitary) && m_tabControlModes.SelectedTab != m_tabPageSanitary)
                    {
                        m_tabControlModes.SelectedTab = m_tabPageSanitary;
                        UpdateCurrentPage();
                    }
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Runs under a wait cursor. Any exception is reported and swallowed, so a failed drop
        /// leaves the lists as they were and the auto-hide timer unarmed.
        /// </summary>
        private void OnBasket_DragDrop(object sender, DragEventArgs e)
        {
            using (new WaitCursor(this))
            {
                try
                {
                    PerformDragDrop(e);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("SelectionBasketControl::OnBasket_DragDrop", ex);
                }
            }
        }

        /// <summary>
        /// The helper adds the dropped data to the active basket and returns its kind. Unknown
        /// returns at once, with no refresh and no auto-hide. Otherwise focus moves to the list of
        /// that kind, and the open tab (already chosen during DragOver) is rebuilt. The timer is
        /// then armed so the panel hides one second after the drop.
        /// </summary>
        private void PerformDragDrop(DragEventArgs e)
        {
            var usd = SelectionBasketDragDropHelper.PerformDrop(e, SelectionBasketItems);
            switch (usd)
            {
                case DragDropDataType.Unknown:
                    return;

                case DragDropDataType.Tile:
                case DragDropDataType.TileCollection:
                case DragDropDataType.TileFileFormat:
                    m_listViewTiles.Focus();
                    break;

                case DragDropDataType.ISanitary:
                case DragDropDataType.RoomObject:
                case DragDropDataType.ListISanitary:
                case DragDropDataType.CompatibleGeometryFiles:
                    m_listViewSanitary.Focus();
                    break;

                case DragDropDataType.RegionMaterialCollection:
                case DragDropDataType.RegionMaterial:
                case DragDropDataType.CompatibleTextuteFiles:
                    m_listViewMaterials.Focus();
                    break;

                case DragDropDataType.CustomMural:
                case DragDropDataType.GroupObject:
                case DragDropDataType.VeltaZaFile:
                    m_listViewGroups.Focus();
                    break;
            }
            UpdateCurrentPage();

            HandleDragOut();
        }

        /// <summary>
        /// Reads an image from a texture source's stream. When ImageUtil.DecodeStream yields a
        /// decoded stream, that stream is read and disposed here; otherwise the raw stream is read
        /// and left to the outer using. Returns null when the source gives no stream.
        /// </summary>
        private Image ReadFromPath(TextureSource textureSource)
        {
            using (var stream = textureSource.GetStream())
            {
                if (stream != null)
                {
                    var decodedStream = ImageUtil.DecodeStream(stream);

                    var shouldDispose = decodedStream != null;
                    if (decodedStream == null)
                        decodedStream = stream;

                    try
                    {
                        return ImageUtil.ReadImageFromStream(decodedStream, true);
                    }
                    finally
                    {
                        if (shouldDispose)
                            decodedStream.Dispose();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Arms the one-second auto-hide countdown; the timer's Tick raises OnDeactivateBasket.
        /// </summary>
        private void HandleDragOut()
        {
            m_autoHideTimer.Enabled = true;
        }

        private void OnSelectionBasket_MouseEnter(object sender, EventArgs e)
        {
            if (OnDeactivateBasket != null)
                OnDeactivateBasket(null, EventArgs.Empty);

            m_autoHideTimer.Enabled = false;
        }

        /// <summary>
        /// A read-only basket ignores drags. So does a drag that carries the very object this
        /// control started dragging, so pulling an item out does not reopen the panel. Otherwise,
        /// suitable data raises OnActivateBasket.
        /// </summary>
        private void OnBasket_DragEnter(object sender, DragEventArgs e)
        {
            if (SelectionBasketManager.Instance.ActiveBasket.Readonly)
                return;

            if (ReadonlyCheckData(e))
                return;

            if (IsSuitableObject(e.Data))
            {
                if (OnActivateBasket != null)
                    OnActivateBasket(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Compares references, not values: it returns true only when one of the typed payloads is
        /// the same instance stored in CurrentDragDropObject by an ItemDrag handler. With no stored
        /// object the answer is false.
        /// </summary>
        private bool ReadonlyCheckData(DragEventArgs e)
        {
            if (CurrentDragDropObject == null)
                return false;

            if (CurrentDragDropObject == e.Data.GetData(typeof(Tile)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(Parquet)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(RoomObject)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(GroupObject)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(RegionMaterial)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(DrametroObjectData)) ||
               CurrentDragDropObject == e.Data.GetData(typeof(SaniObjectData)))
                return true;

            return false;
        }

        /// <summary>
        /// Leaving a list or the control during a drag starts the auto-hide countdown.
        /// </summary>
        private void OnBasket_DragLeave(object sender, EventArgs e)
        {
            HandleDragOut();
        }

        /// <summary>
        /// Raised on a suitable drag entering, or on mouse entry when the active form uses the
        /// basket as a data source.
        /// </summary>
        public event EventHandler OnActivateBasket;
        /// <summary>
        /// Raised when the auto-hide timer expires or a list loses focus.
        /// </summary>
        public event EventHandler OnDeactivateBasket;

        /// <summary>
        /// Sets the drag effect first: None for a read-only basket, Link for suitable data, None
        /// otherwise. It then opens the tab for the first matching payload in a fixed order: tiles,
        /// parquet, tile collections, sanitary data, material data, groups, then files. A drag
        /// carrying both a Tile and files therefore opens Tiles. File payloads overwrite the effect
        /// set earlier.
        /// </summary>
        private void OnBaseket_DragOver(object sender, DragEventArgs e)
        {
            if (SelectionBasketManager.Instance.ActiveBasket.Readonly)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (IsSuitableObject(e.Data))
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;

            if (e.Data.GetData(typeof(Tile)) is Tile)
            {
                m_tabControlModes.SelectedTab = m_tabPageTiles;
                return;
            }

            if (e.Data.GetData(typeof(Parquet)) is Parquet)
            {
                m_tabControlModes.SelectedTab = m_tabPageTiles;
                return;
            }

            if (e.Data.GetData(typeof(TileCollection)) is TileCollection)
            {
                m_tabControlModes.SelectedTab = m_tabPageTiles;
                return;
            }

            if (SelectionBasketDragDropHelper.IsSanitaryData(e.Data))
            {
                m_tabControlModes.SelectedTab = m_tabPageSanitary;
                return;
            }

            if (e.Data.GetData(typeof(List<ISanitary>)) is List<ISanitary>)
            {
                m_tabControlModes.SelectedTab = m_tabPageSanitary;
                return;
            }

            if (e.Data.GetData(typeof(RegionMaterialCollection)) is RegionMaterialCollection)
            {
                m_tabControlModes.SelectedTab = m_tabPageMaterials;
                return;
            }

            if (e.Data.GetData(typeof(RegionMaterial)) is RegionMaterial)
            {
                m_tabControlModes.SelectedTab = m_tabPageMaterials;
                return;
            }

            if (SelectionBasketDragDropHelper.IsGroupObject(e.Data))
            {
                m_tabControlModes.SelectedTab = m_tabPageGroups;
                return;
            }

            // Geometry files get All rather than Link and go to the Objects tab.
            if (SelectionBasketDragDropHelper.HasGeometryFiles(e.Data))
            {
                e.Effect = DragDropEffects.All;

                m_tabControlModes.SelectedTab = m_tabPageSanitary;
                return;
            }

            // VeltaZa files are shown on the Groups tab, where PerformDragDrop also moves focus
            // for them.
            if (DragDropHandler.IsVeltaZaFile(e.Data))
            {
                e.Effect = DragDropEffects.Link;

                m_tabControlModes.SelectedTab = m_tabPageGroups;
                return;
            }

            if (DragDropHandler.IsTileFileFormat(e.Data))
            {
                e.Effect = DragDropEffects.Link;
                m_tabControlModes.SelectedTab = m_tabPageTiles;

                return;
            }

            // Texture files are the last check; when nothing matches, the open tab is left
            // unchanged.
            if (SelectionBasketDragDropHelper.HasTextureFiles(e.Data))
            {
                e.Effect = DragDropEffects.All;
                m_tabControlModes.SelectedTab = m_tabPageMaterials;
            }
        }

        /// <summary>
        /// Lets a host forward drag events that reach it outside this control to the same handlers
        /// the lists use.
        /// </summary>
        public void PerformDragEnter(object sender, DragEventArgs e)
        {
            OnBasket_DragEnter(sender, e);
        }

        public void PerformDragDrop(object sender, DragEventArgs e)
        {
            OnBasket_DragDrop(sender, e);
        }

        public void PerformDragOver(object sender, DragEventArgs e)
        {
            OnBaseket_DragOver(sender, e);
        }

        /// <summary>
        /// Selecting a tab here raises SelectedIndexChanged, which moves the toolbar and may
        /// rebuild the list.
        /// </summary>
        public void SelectTexturePage()
        {
            m_tabControlModes.SelectedTab = m_tabPageMaterials;
        }

        public void SelectSanitaryPage()
        {
            m_tabControlModes.SelectedTab = m_tabPageSanitary;
        }

        public void SelectTilesPage()
        {
            m_tabControlModes.SelectedTab = m_tabPageTiles;
        }

        public void SelectGroupsPage()
        {
            m_tabControlModes.SelectedTab = m_tabPageGroups;
        }

        /// <summary>
        /// True when the data holds any payload kind the basket accepts, including group objects
        /// checked separately at the end. Exceptions thrown while reading the data are reported and
        /// the data is treated as unsuitable.
        /// </summary>
        private static bool IsSuitableObject(IDataObject idataObject)
        {
            try
            {
                if ((idataObject.GetData(typeof(Tile)) is Tile) ||
                   (idataObject.GetData(typeof(Parquet)) is Tile) ||
                   (idataObject.GetData(typeof(TileCollection)) is TileCollection) ||
                   SelectionBasketDragDropHelper.IsSanitaryData(idataObject) ||
                   (idataObject.GetData(typeof(List<ISanitary>)) is List<ISanitary>) ||
                   (idataObject.GetData(typeof(RegionMaterialCollection)) is RegionMaterialCollection) ||
                   (idataObject.GetData(typeof(RegionMaterial)) is RegionMaterial) ||
                   SelectionBasketDragDropHelper.HasGeometryFiles(idataObject) ||
                   DragDropHandler.IsVeltaZaFile(idataObject) ||
                   DragDropHandler.IsTileFileFormat(idataObject) ||
                   SelectionBasketDragDropHelper.HasTextureFiles(idataObject))
                    return true;

                if (SelectionBasketDragDropHelper.IsGroupObject(idataObject))
                    return true;
            }
            catch (Exception exc)
            {
                ErrorManager.Report("SelectionBasketControl::IsObjectSuitableForBasket", exc);
            }

            return false;
        }

        private void OnUpdateContent(object sender, EventArgs e)
        {
            UpdateContentAllTabs();
        }

        /// <summary>
        /// Same action as the Delete key in SelectionBasketControl_KeyDown, but without the
        /// read-only and QR checks made there.
        /// </summary>
        private void OnMenuItemDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedItems();
        }

        /// <summary>
        /// Acts on the open tab only. It gathers the basket entries behind the selected rows,
        /// removes them in one manager call and then rebuilds that tab. With nothing selected it
        /// removes nothing and does not refresh. The tile branch keeps only tags that are
        /// TileBasketItem instances.
        /// </summary>
        private void DeleteSelectedItems()
        {
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                if (m_listViewTiles.SelectedItems.Count > 0)
                {
                    var items = new List<TileBasketItem>();
                    foreach (ListViewItem item in m_listViewTiles.SelectedItems)
                    {
                        if (item.Tag is TileBasketItem tileItem)
                            items.Add(tileItem);
                    }

                    SelectionBasketManager.RemoveItems(SelectionBasketItems, items);
                    UpdateCurrentPage();
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                if (m_listViewMaterials.SelectedItems.Count > 0)
                {
                    var items = new List<TextureBasketItem>();
                    foreach (ListViewItem item in m_listViewMaterials.SelectedItems)
                    {
                        items.Add(item.Tag as TextureBasketItem);
                    }

                    SelectionBasketManager.RemoveItems(SelectionBasketItems, items);
                    UpdateCurrentPage();
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                if (m_listViewSanitary.SelectedItems.Count > 0)
                {
                    var items = new List<SanitaryBasketItem>();
                    foreach (ListViewItem item in m_listViewSanitary.SelectedItems)
                    {
                        items.Add(item.Tag as SanitaryBasketItem);
                    }

                    SelectionBasketManager.RemoveItems(SelectionBasketItems, items);
                    UpdateCurrentPage();
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageGroups && m_listViewGroups.SelectedItems.Count > 0)
            {
                var items = new List<GroupBasketItem>();
                foreach (ListViewItem item in m_listViewGroups.SelectedItems)
                {
                    items.Add(item.Tag as GroupBasketItem);
                }

                SelectionBasketManager.RemoveItems(SelectionBasketItems, items);
                UpdateCurrentPage();
            }
        }

        /// <summary>
        /// Selects every row of the open tab's list.
        /// </summary>
        private void OnMenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Works only on the Objects tab in room-from-IDM mode. It uses every row, not just the
        /// selected ones, skips rows whose entry does not resolve to a RoomObject, and passes the
        /// rest to one AutoCreateRoomFromBasketCommand.
        /// </summary>
        private void OnMenuItemApplyAll_Click(object sender, EventArgs e)
        {
            if (m_tabControlModes.SelectedTab == m_tabPageSanitary && Get.UIManager.WorkMode == WorkModes.RoomFromIDM)
            {
                var rooms = new List<RoomObject>();
                foreach (ListViewItem item in m_listViewSanitary.Items)
                {
                    var srcData = item.Tag as SanitaryBasketItem;
                    if (srcData == null)
                        continue;

                    var roomObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, srcData);
                    if (roomObject == null)
                        continue;

                    rooms.Add(roomObject);
                }

                new AutoCreateRoomFromBasketCommand(rooms).Invoke(true);
            }
        }

        /// <summary>
        /// Uses every row of the objects list, whether selected or not.
        /// </summary>
        private void m_menuItemReplaceObjects_Click(object sender, EventArgs e)
        {
            List<RoomObject> elements = new List<RoomObject>();
            foreach (ListViewItem item in m_listViewSanitary.Items)
            {
                elements.Add(SelectionBasketManager.GetSanitary(SelectionBasketItems, item.Tag as SanitaryBasketItem));
            }

            // Each basket object replaces the first object of its kind in the current room; one
            // with none of its kind there is left out.
            foreach (RoomObject element in elements)
            {
                if (ApertureCommands.ReplaceSanitaryObjectCommand.CanReplaceInRoom(Get.CurRoom, element))
                {
                    new ApertureCommands.ReplaceSanitaryObjectCommand(element).Invoke(true);
                }
            }
        }

        /// <summary>
        /// For each object row it first looks up the database object by the entry's brand and
        /// object IDs. If that fails, it falls back to the sanitary object of the basket's
        /// RoomObject, and skips the row when both are missing. All collected objects go to one
        /// automatic set creation under the names "Basket" and "Default".
        /// </summary>
        private void m_menuItemCreateSets_Click(object sender, EventArgs e)
        {
            List<ISanitary> rooms = new List<ISanitary>();
            foreach (ListViewItem item in m_listViewSanitary.Items)
            {
                SanitaryBasketItem srcData = (SanitaryBasketItem)item.Tag;
                ISanitary sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(srcData.BrandID, srcData.ObjectID);

                if (sanitaryObject == null)
                {
                    var room = SelectionBasketManager.GetSanitary(SelectionBasketItems, srcData);
                    sanitaryObject = room?.SanitaryObject;
                    if (sanitaryObject == null)
                        continue;
                }

                rooms.Add(sanitaryObject);
            }

            ObjectsetsManager.Instance.CreateSetsAutomatically(rooms, "Basket", "Default", null);
        }

        /// <summary>
        /// Asks for confirmation, then clears only the kind shown on the open tab. If no known tab
        /// is selected, changed stays false and nothing is rebuilt.
        /// </summary>
        private void OnMenuItemDeleteAll_Click(object sender, EventArgs e)
        {
            var secondConfirmation = PritezaMessageBox.Show(FrameworkStrings.ARE_YOU_SURE_YOU_WANT_TO_DELETE_ALL_DATA,
              PritezaMessageBoxTypes.YesNo, false);
            if (secondConfirmation != DialogResult.Yes)
                return;

            var changed = true;
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                SelectionBasketManager.ClearTiles(SelectionBasketItems);
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                SelectionBasketManager.ClearMaterials(SelectionBasketItems);
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                SelectionBasketManager.ClearSanitary(SelectionBasketItems);
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
            {
                SelectionBasketManager.ClearGroups(SelectionBasketItems);
            }
            else
            {
                changed = false;
            }

            if (changed)
                UpdateCurrentPage();
        }

        /// <summary>
        /// Every browser call goes through OperationManager string signatures. It switches the tile
        /// selector to Simple mode, preselects the tile to be replaced, shows the browser, turns
        /// off the start tool and subscribes for the close. OnClosedTileTreeEventHandler undoes
        /// each of these steps.
        /// </summary>
        protected void OpenTileBrowserEventHandler(Tile tileToReplace)
        {
            Get.TileSelector.CurrentTileDBMode = TileDBModes.Simple;

            Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", new object[] { tileToReplace });
            Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { TBViewModes.RealType, true, true });
            Get.OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)", null);
            Get.TileSelector.EnabledStartTool = false;
            m_treeClosedHandler = OnClosedTileTreeEventHandler;
            Get.OperationManager.Execute("void TilingFunctionality::SubscribeForClosingEvent(TileBrowserClosedHandler)", new object[] { m_treeClosedHandler });
        }

        /// <summary>
        /// Runs whether the browser was confirmed or not. It restores the start tool, unsubscribes
        /// the same delegate and puts the selector back in Project mode.
        /// </summary>
        private void OnClosedTileTreeEventHandler(DialogResult closedAction)
        {
            Get.TileSelector.EnabledStartTool = true;
            Get.OperationManager.Execute("void TilingFunctionality::UnSubscribeForClosingEvent(TileBrowserClosedHandler)", new object[] { m_treeClosedHandler });
            Get.TileSelector.CurrentTileDBMode = TileDBModes.Project;

            // Only OK replaces the tile. The new tile is added before the old entry is removed, so
            // if the browser returned no tile the old entry stays.
            if (closedAction == DialogResult.OK)
            {
                var selectedTile = Get.OperationManager.Execute("Tile TilingFunctionality::GetSelectedTile(void)", null) as Tile;

                if (selectedTile != null)
                {
                    SelectionBasketManager.AddItem(SelectionBasketItems, selectedTile, true);
                    SelectionBasketManager.RemoveItem(SelectionBasketItems, m_currentTileBasketItem, true);
                    UpdateCurrentPage();
                }
            }
            m_treeClosedHandler = null;
        }

        /// <summary>
        /// Runs under a wait cursor; what is saved depends on the open tab.
        /// </summary>
        private void OnMenuItemSaveToDatabase_Click(object sender, System.EventArgs e)
        {
            using (new WaitCursor())
            {
                SaveToDatabase();
            }
        }

        /// <summary>
        /// The three checks are independent but at most one can match. On the Materials tab nothing
        /// is saved.
        /// </summary>
        public void SaveToDatabase()
        {
            if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
                SaveRoomObjectToDatabase();

            if (m_tabControlModes.SelectedTab == m_tabPageGroups)
                SaveGroupObjectsToDatabase();

            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
                SaveTilesToDatabase();
        }

        private void OnMenuItemExportToFile_Click(object sender, System.EventArgs e)
        {
            using (new WaitCursor())
            {
                ExportToFile();
            }
        }

        private void OnMenuItemImportFromFile_Click(object sender, System.EventArgs e)
        {
            using (new WaitCursor())
            {
                ImportFromFile();
            }
        }

        /// <summary>
        /// Saves only selected rows that are neither IsAvailable nor NeedDownload, the same two
        /// flags that make UpdateRoomObjects show a standard image. So only entries that show a
        /// stored thumbnail are written to the database.
        /// </summary>
        private void SaveRoomObjectToDatabase()
        {
            foreach (ListViewItem item in m_listViewSanitary.SelectedItems)
            {
                SanitaryBasketItem srcData = item.Tag as SanitaryBasketItem;
                if (srcData != null && !srcData.IsAvailable && !srcData.NeedDownload)
                {
                    RoomObject room = SelectionBasketManager.GetSanitary(SelectionBasketItems, srcData);
                    Get.OperationManager.Execute("void ElneNo::AddRoomObjectToDatabase(RoomObject)", new object[] { room });
                }
            }
        }

        /// <summary>
        /// Same filter as the object save. Each resolved group is wrapped in a one-item list,
        /// because the database operation takes a list of room elements.
        /// </summary>
        private void SaveGroupObjectsToDatabase()
        {
            foreach (ListViewItem item in m_listViewGroups.SelectedItems)
            {
                GroupBasketItem srcData = item.Tag as GroupBasketItem;
                if (srcData != null && !srcData.IsAvailable && !srcData.NeedDownload)
                {
                    GroupObject group = SelectionBasketManager.GetGroupObject(SelectionBasketItems, srcData);
                    if (group != null)
                    {
                        List<RoomElement> items = new List<RoomElement>() { group };
                        Get.OperationManager.Execute("bool ElneNo::AddObjectToDatabase(List<RoomElement> roomElements)", new object[] { items });
                    }
                }
            }
        }

        /// <summary>
        /// Same filter again. A clone of each tile is handed to the custom database, so the
        /// basket's tile instance is not shared with it.
        /// </summary>
        private void SaveTilesToDatabase()
        {
            foreach (ListViewItem item in m_listViewTiles.SelectedItems)
            {
                TileBasketItem srcData = item.Tag as TileBasketItem;
                if (srcData != null && !srcData.IsAvailable && !srcData.NeedDownload)
                {
                    Tile tile = SelectionBasketManager.GetTile(SelectionBasketItems, srcData);
                    if (tile != null)
                    {
                        Get.OperationManager.Execute("void TilingFunctionality::AddTileToCustomDatabase(Tile)", new object[] { tile.Clone() });
                    }
                }
            }
        }

        /// <summary>
        /// Opens a file dialog suited to the open tab and adds the loaded items to the active
        /// basket. On the Materials tab it does nothing. Cancelling the dialog returns without
        /// changes. Errors are reported and shown to the user in a message box.
        /// </summary>
        public void ImportFromFile()
        {
            try
            {
                if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.InitialDirectory = ".";
                    openFileDialog.Multiselect = false;
                    openFileDialog.Filter = ControlsStrings.VELTAZA_FILES + " (*.VeltaZa)|*.VeltaZa";

                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                        return;

                    using (new WaitCursor())
                    {
                        List<GroupObject> groupObjects = GroupObjectUtil.LoadVeltaZaFiles(openFileDialog.FileName, true);

                        // On the Objects tab only groups with exactly one child and one room
                        // object are taken, and the room object itself is added; larger groups in
                        // the file are ignored.
                        foreach (var groupObject in groupObjects)
                            if (groupObject.Children.Count == 1 && groupObject.RoomObjects.Count == 1)
                                SelectionBasketManager.AddItem(SelectionBasketItems, groupObject.RoomObjects[0], false, true, "");
                    }
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.InitialDirectory = ".";
                    openFileDialog.Multiselect = false;
                    openFileDialog.Filter = ControlsStrings.VELTAZA_FILES + " (*.VeltaZa)|*.VeltaZa";

                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                        return;

                    using (new WaitCursor())
                    {
                        List<GroupObject> groupObjects = GroupObjectUtil.LoadVeltaZaFiles(openFileDialog.FileName, true);

                        // On the Groups tab every loaded group is added as a whole.
                        foreach (var groupObject in groupObjects)
                            SelectionBasketManager.AddItem(SelectionBasketItems, groupObject);
                    }
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageTiles)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.InitialDirectory = ".";
                    openFileDialog.Multiselect = false;
                    openFileDialog.Filter = ControlsStrings.TILES_FILES + " (*.tiles)|*.tiles";

                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                        return;

                    using (new WaitCursor())
                    {
                        TileCollection tiles = TileUtil.LoadTileCollectionFromFile(openFileDialog.FileName);

                        // Each tile in the .tiles collection is added on its own.
                        foreach (Tile tile in tiles)
                            SelectionBasketManager.AddItem(SelectionBasketItems, tile, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ErrorManager.Report("SelectionBasketControl::ExportToFile",
                                   ex);

                PritezaMessageBox.Show(string.Format(FrameworkStrings.BT_ERROR_EXPORT_FAILED, ex.Message),
                   PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// For objects, the rows are resolved here and passed on; the group and tile exporters read
        /// the selection themselves. Only selected rows are exported, and the Materials tab exports
        /// nothing.
        /// </summary>
        public void ExportToFile()
        {
            try
            {
                if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
                {
                    var roomObjects = new List<RoomObject>();
                    foreach (ListViewItem item in m_listViewSanitary.SelectedItems)
                    {
                        var roomObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, item.Tag as SanitaryBasketItem);
                        roomObjects.Add(roomObject);
                    }

                    ExportRoomObjectsToFile(roomObjects);
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
                {
                    ExportGroupObjectsToFile();
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageTiles)
                {
                    ExportTilesToFile();
                }
            }
            catch (System.Exception ex)
            {
                ErrorManager.Report("SelectionBasketControl::ExportToFile",
                                   ex);

                PritezaMessageBox.Show(string.Format(FrameworkStrings.BT_ERROR_EXPORT_FAILED, ex.Message),
                   PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// If the chosen file already exists, FileNameGenerator picks another name and the existing
        /// file is left untouched. The group and tile exporters write to the chosen name as it is.
        /// </summary>
        public void ExportRoomObjectsToFile(IList<RoomObject> roomObjects)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = ControlsStrings.VELTAZA_FILES + " (*.VeltaZa)|*.VeltaZa";
            saveFileDialog.FileName = ControlsStrings.BASKET_OBJECTS + ".VeltaZa";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            using (new WaitCursor())
            {
                string name = saveFileDialog.FileName;
                if (File.Exists(name))
                    name = FileNameGenerator.GenerateNextFileName(name);

                GroupObjectUtil.SaveToVeltaZaFile(name, roomObjects);
            }
        }

        /// <summary>
        /// Resolves every selected group row and writes them all to one VeltaZa file at the chosen
        /// path.
        /// </summary>
        public void ExportGroupObjectsToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = ControlsStrings.VELTAZA_FILES + " (*.VeltaZa)|*.VeltaZa";
            saveFileDialog.FileName = ControlsStrings.BASKET_GROUPS + ".VeltaZa";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            List<GroupObject> groups = new List<GroupObject>();
            using (new WaitCursor())
            {
                foreach (ListViewItem item in m_listViewGroups.SelectedItems)
                {
                    GroupBasketItem srcData = item.Tag as GroupBasketItem;
                    GroupObject group = SelectionBasketManager.GetGroupObject(SelectionBasketItems, srcData);

                    groups.Add(group);
                }

                GroupObjectUtil.SaveToVeltaZaFile(saveFileDialog.FileName, groups);
            }
        }

        /// <summary>
        /// Rows whose tag is not a tile entry are skipped. Clones of the resolved tiles are
        /// written, so saving does not touch the basket's tiles.
        /// </summary>
        public void ExportTilesToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = ControlsStrings.TILES_FILES + " (*.tiles)|*.tiles";
            saveFileDialog.FileName = ControlsStrings.BASKET_TILES + ".tiles";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            using (new WaitCursor())
            {
                TileCollection tiles = new TileCollection();
                foreach (ListViewItem item in m_listViewTiles.SelectedItems)
                {
                    TileBasketItem srcData = item.Tag as TileBasketItem;
                    if (srcData == null)
                        continue;

                    Tile tile = SelectionBasketManager.GetTile(SelectionBasketItems, srcData);
                    tiles.Add(tile.Clone());
                }

                TileUtil.SaveTileCollectionToFile(saveFileDialog.FileName, tiles);
            }
        }

        /// <summary>
        /// Opens the tile browser to replace the selected basket tile; OnClosedTileTreeEventHandler
        /// takes the chosen tile.
        /// </summary>
        private void m_menuItemReplaceFromBrowser_Click(object sender, EventArgs e)
        {
            if (m_tabControlModes.SelectedTab != m_tabPageTiles || m_listViewTiles.SelectedItems.Count == 0)
                return;

            // Only the first selected row is replaced; it is remembered for the browser's close
            // handler.
            m_currentTileBasketItem = m_listViewTiles.SelectedItems[0].Tag as TileBasketItem;
            var tile = SelectionBasketManager.GetTile(SelectionBasketItems, m_currentTileBasketItem);
            if (tile != null)
                OpenTileBrowserEventHandler(tile);
        }

        /// <summary>
        /// Shows the properties of the one selected item of the open tab: a tile in the tiling
        /// module's dialog (on a copy), a material or a sanitary object read-only in its viewer.
        /// </summary>
        private void OnMenuItemApplyToSelectedObject()
        {
            // The Groups tab and any selection other than exactly one row show nothing.
            if (m_tabControlModes.SelectedTab == m_tabPageTiles && m_listViewTiles.SelectedItems.Count == 1)
            {
                var tile = SelectionBasketManager.GetTile(SelectionBasketItems, m_listViewTiles.SelectedItems[0].Tag as TileBasketItem);
                if (tile != null)
                    Get.OperationManager.Execute("void TilingFunctionality::ShowTilesProperties(Tile)", new object[] { tile.Clone() });
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials && m_listViewMaterials.SelectedItems.Count == 1)
            {
                var material = SelectionBasketManager.GetRegionMaterial(SelectionBasketItems, m_listViewMaterials.SelectedItems[0].Tag as TextureBasketItem);
                if (material == null)
                    return;
                SystemDialogController.Instance.MaterialPropertiesForm.SetMaterialObject(material, true);
                SystemDialogController.Instance.MaterialPropertiesForm.ShowDialog(this);
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary && m_listViewSanitary.SelectedItems.Count == 1)
            {
                var roomObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, m_listViewSanitary.SelectedItems[0].Tag as SanitaryBasketItem);
                if (roomObject?.SanitaryObject != null)
                    Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(roomObject.SanitaryObject, out bool rebuildPreview, true);
            }
        }

        /// <summary>
        /// Opens the basket browser, where the user chooses which basket this control shows.
        /// </summary>
        private void m_buttonDatabase_Click(object sender, EventArgs e)
        {
            MainPritezaOperations.ShowBasketBrowser();
        }

        /// <summary>
        /// Properties delegates to OnMenuItemApplyToSelectedObject.
        /// </summary>
        private void OnMenuItemProperties_Click(object sender, System.EventArgs e)
        {
            OnMenuItemApplyToSelectedObject();
        }

        /// <summary>
        /// For a QR basket without the live add-on, every item is disabled and nothing else is set.
        /// Otherwise it enables everything and rebuilds the move and copy submenus. It then hides
        /// the tab-specific items and shows and enables them again per tab from row counts. Last,
        /// for a read-only basket it disables the items that would change that basket; Copy to
        /// stays available.
        /// </summary>
        private void OnBasketContextMenu_Opened(object sender, EventArgs e)
        {
            if (SelectionBasketItems.IsQrBasket && !AddOnsManager.IsLiveActivated())
            {
                foreach (ToolStripItem item in m_contextMenuBasket.Items)
                {
                    item.Enabled = false;
                }
                return;
            }
            foreach (ToolStripItem item in m_contextMenuBasket.Items)
            {
                item.Enabled = true;
            }

            UpdateMoveToBasketItems();

            m_menuItemSaveToDatabase.Visible = false;
            m_menuItemExportToFile.Visible = false;
            m_menuItemImportFromFile.Visible = false;
            m_menuItemSeparator3.Visible = false;
            // Properties stays visible but disabled unless exactly one row is selected and its
            // entry resolves to an object.
            m_menuItemProperties.Visible = true;
            m_menuItemProperties.Enabled = false;
            m_menuItemReplaceObjects.Visible = false;
            m_menuItemCreateSets.Visible = false;
            m_menuItemApplyAll.Visible = false;
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                m_menuItemReplaceFromBrowser.Visible = true;

                m_menuItemDelete.Enabled = m_listViewTiles.SelectedItems.Count > 0;
                m_menuItemDeleteAll.Enabled = m_listViewTiles.Items.Count > 0;
                m_menuItemSelectAll.Enabled = m_listViewTiles.Items.Count > 0;

                m_menuItemReplaceFromBrowser.Enabled = m_listViewTiles.SelectedItems.Count > 0;

                // Move and copy need at least one basket in the manager's list and at least one
                // selected row.
                m_menuItemMoveTo.Enabled = m_menuItemCopyTo.Enabled =
                    SelectionBasketManager.Instance.Baskets.Count > 0 && m_listViewTiles.SelectedItems.Count > 0;

                // Export and Save to database appear only when rows are selected; Import is always
                // offered on this tab.
                m_menuItemExportToFile.Visible =
                    m_menuItemSaveToDatabase.Visible = m_listViewTiles.SelectedItems.Count > 0;
                m_menuItemImportFromFile.Visible = true;
                m_menuItemSeparator3.Visible = true;

                if (m_listViewTiles.SelectedItems.Count == 1)
                {
                    var tileItem = m_listViewTiles.SelectedItems[0].Tag as TileBasketItem;
                    if (tileItem != null)
                    {
                        var tile = SelectionBasketManager.GetTile(SelectionBasketItems, tileItem);
                        m_menuItemProperties.Enabled = tile != null;
                    }
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                m_menuItemReplaceFromBrowser.Visible = true;

                m_menuItemDelete.Enabled = m_listViewMaterials.SelectedItems.Count > 0;
                m_menuItemDeleteAll.Enabled = m_listViewMaterials.Items.Count > 0;
                m_menuItemSelectAll.Enabled = m_listViewMaterials.Items.Count > 0;

                m_menuItemReplaceFromBrowser.Enabled = m_listViewMaterials.SelectedItems.Count > 0;

                m_menuItemMoveTo.Enabled = m_menuItemCopyTo.Enabled =
                    SelectionBasketManager.Instance.Baskets.Count > 0 && m_listViewMaterials.SelectedItems.Count > 0;

                if (m_listViewMaterials.SelectedItems.Count == 1)
                {
                    var srcData = m_listViewMaterials.SelectedItems[0].Tag as TextureBasketItem;
                    if (srcData != null)
                    {
                        var roomMaterial = SelectionBasketManager.GetRegionMaterial(SelectionBasketItems, srcData);
                        m_menuItemProperties.Enabled = roomMaterial != null;
                    }
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                m_menuItemReplaceFromBrowser.Visible = true;
                m_menuItemReplaceObjects.Visible = true;
                m_menuItemCreateSets.Visible = true;
                // Apply all is offered only in room-from-IDM mode, the only mode its handler acts
                // in.
                m_menuItemApplyAll.Visible = Get.UIManager.WorkMode == WorkModes.RoomFromIDM;
                m_menuItemApplyAll.Enabled = m_menuItemApplyAll.Visible && m_listViewSanitary.Items.Count > 0;
                m_menuItemReplaceObjects.Enabled = m_listViewSanitary.Items.Count > 0;
                m_menuItemCreateSets.Enabled = m_listViewSanitary.Items.Count > 0;
                m_menuItemDelete.Enabled = m_listViewSanitary.SelectedItems.Count > 0;
                m_menuItemDeleteAll.Enabled = m_listViewSanitary.Items.Count > 0;
                m_menuItemSelectAll.Enabled = m_listViewSanitary.Items.Count > 0;
                m_menuItemReplaceFromBrowser.Enabled = m_listViewSanitary.SelectedItems.Count > 0;

                m_menuItemMoveTo.Enabled = m_menuItemCopyTo.Enabled = SelectionBasketManager.Instance.Baskets.Count > 0 && m_listViewSanitary.SelectedItems.Count > 0;

                m_menuItemExportToFile.Visible =
                    m_menuItemSaveToDatabase.Visible = m_listViewSanitary.SelectedItems.Count > 0;
                m_menuItemImportFromFile.Visible = true;
                m_menuItemSeparator3.Visible = true;

                if (m_listViewSanitary.SelectedItems.Count == 1)
                {
                    var tileItem = m_listViewSanitary.SelectedItems[0].Tag as SanitaryBasketItem;
                    if (tileItem != null)
                    {
                        var r = SelectionBasketManager.GetSanitary(SelectionBasketItems, tileItem);
                        // Objects that came from the sanitary editor get no Properties entry, even
                        // when resolved.
                        m_menuItemProperties.Enabled = r?.SanitaryObject != null && r.ObjectOrigin != RoomObject.ObjectOrigins.SanitaryEditor;
                    }
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
            {
                // The Groups tab has no Properties and no Replace from browser entry.
                m_menuItemDelete.Enabled = m_listViewGroups.SelectedItems.Count > 0;
                m_menuItemDeleteAll.Enabled = m_listViewGroups.Items.Count > 0;
                m_menuItemSelectAll.Enabled = m_listViewGroups.Items.Count > 0;

                m_menuItemMoveTo.Enabled = m_menuItemCopyTo.Enabled = SelectionBasketManager.Instance.Baskets.Count > 0 && m_listViewGroups.SelectedItems.Count > 0;

                m_menuItemExportToFile.Visible =
                    m_menuItemSaveToDatabase.Visible = m_listViewGroups.SelectedItems.Count > 0;
                m_menuItemImportFromFile.Visible = true;
                m_menuItemSeparator3.Visible = true;

                m_menuItemProperties.Visible = false;
                m_menuItemReplaceFromBrowser.Visible = false;
            }

            // The separator follows Properties, so it is hidden on the Groups tab.
            m_menuItemSeparator1.Visible = m_menuItemProperties.Visible;

            // Runs after the per-tab settings so that it overrides them.
            if (SelectionBasketManager.ActiveBasket.Readonly)
            {
                m_menuItemMoveTo.Enabled = false;
                m_menuItemDelete.Enabled = false;
                m_menuItemDeleteAll.Enabled = false;
                m_menuItemReplaceFromBrowser.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilt each time the menu opens, so newly created baskets appear. The project basket
        /// comes first, then one entry per basket in the manager. The entry for the basket being
        /// shown is disabled. Move and copy get separate item instances because a ToolStripItem can
        /// belong to only one item collection at a time.
        /// </summary>
        private void UpdateMoveToBasketItems()
        {
            m_menuItemMoveTo.DropDownItems.Clear();
            m_menuItemCopyTo.DropDownItems.Clear();

            ToolStripMenuItem projectItemMove = new AdvancedToolStripMenuItem(ControlsStrings.PROJECT);
            projectItemMove.Name = "projectMenuItem";
            projectItemMove.Tag = Get.Document.ProjectSelectionBasketItems;
            projectItemMove.Enabled = SelectionBasketItems != Get.Document.ProjectSelectionBasketItems;
            projectItemMove.Click += OnMenuItemMoveSubitem_Click;
            projectItemMove.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();

            m_menuItemMoveTo.DropDownItems.Add(projectItemMove);

            ToolStripMenuItem projectItemCopy = new AdvancedToolStripMenuItem(ControlsStrings.PROJECT);
            projectItemCopy.Name = "projectMenuItem";
            projectItemCopy.Tag = Get.Document.ProjectSelectionBasketItems;
            projectItemCopy.Enabled = SelectionBasketItems != Get.Document.ProjectSelectionBasketItems;
            projectItemCopy.Click += OnMenuItemCopySubitem_Click;
            projectItemCopy.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();

            m_menuItemCopyTo.DropDownItems.Add(projectItemCopy);


            foreach (SelectionBasketItems basket in SelectionBasketManager.Instance.Baskets)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)new AdvancedToolStripMenuItem(basket.Name);
                item.Name = "basketMenuItem" + basket.Name;
                item.Tag = basket;
                if (SelectionBasketItems == basket)
                    item.Enabled = false;
                item.Click += OnMenuItemMoveSubitem_Click;
                item.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();

                m_menuItemMoveTo.DropDownItems.Add(item);

                item = (ToolStripMenuItem)new AdvancedToolStripMenuItem(basket.Name);
                item.Name = "basketMenuItem" + basket.Name;
                item.Tag = basket;
                if (SelectionBasketItems == basket)
                    item.Enabled = false;
                item.Click += OnMenuItemCopySubitem_Click;
                item.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();

                m_menuItemCopyTo.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// A copy is a move that leaves the source entry in place.
        /// </summary>
        private void OnMenuItemCopySubitem_Click(object sender, EventArgs e)
        {
            OnMenuItemMoveSubitem(sender, false);
        }

        private void OnMenuItemMoveSubitem_Click(object sender, EventArgs e)
        {
            OnMenuItemMoveSubitem(sender, true);
        }

        /// <summary>
        /// The target basket comes from the clicked item's Tag. For each selected row on the open
        /// tab, it resolves the object from the shown basket, adds it to the target and, when
        /// moving, removes the source entry. All tabs are then rebuilt. On an exception, rows
        /// already handled stay moved, and the error is reported and shown.
        /// </summary>
        private void OnMenuItemMoveSubitem(object sender, bool deleteSource)
        {
            try
            {
                var senderItem = sender as ToolStripMenuItem;
                if (senderItem == null)
                    return;

                SelectionBasketItems dest = senderItem.Tag as SelectionBasketItems;
                if (dest == null)
                    return;

                if (m_tabControlModes.SelectedTab == m_tabPageTiles)
                {
                    foreach (ListViewItem item in m_listViewTiles.SelectedItems)
                    {
                        var srcData = item.Tag as TileBasketItem;
                        if (srcData != null)
                        {
                            Tile tile = SelectionBasketManager.GetTile(SelectionBasketItems, srcData);
                            SelectionBasketManager.AddItem(dest, tile, true);

                            if (deleteSource)
                                SelectionBasketManager.RemoveItem(SelectionBasketItems, srcData, true);
                        }
                    }
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
                {
                    foreach (ListViewItem item in m_listViewMaterials.SelectedItems)
                    {
                        var srcData = item.Tag as TextureBasketItem;
                        if (srcData != null)
                        {
                            RegionMaterial roomMaterial = SelectionBasketManager.GetRegionMaterial(SelectionBasketItems, srcData);
                            SelectionBasketManager.AddItem(dest, roomMaterial);

                            if (deleteSource)
                                SelectionBasketManager.RemoveItem(SelectionBasketItems, srcData);
                        }
                    }
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
                {
                    foreach (ListViewItem item in m_listViewSanitary.SelectedItems)
                    {
                        var srcData = item.Tag as SanitaryBasketItem;
                        if (srcData != null)
                        {
                            // Object rows that do not resolve to a RoomObject are skipped and stay
                            // in the source basket.
                            RoomObject r = SelectionBasketManager.GetSanitary(SelectionBasketItems, srcData);
                            if (r != null)
                            {
                                SelectionBasketManager.AddItem(dest, r, false, true, "");

                                if (deleteSource)
                                    SelectionBasketManager.RemoveItem(SelectionBasketItems, srcData, true);
                            }
                        }
                    }
                }
                else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
                {
                    foreach (ListViewItem item in m_listViewGroups.SelectedItems)
                    {
                        var srcData = item.Tag as GroupBasketItem;
                        if (srcData != null)
                        {
                            GroupObject g = SelectionBasketManager.GetGroupObject(SelectionBasketItems, srcData);
                            SelectionBasketManager.AddItem(dest, g);

                            if (deleteSource)
                                SelectionBasketManager.RemoveItem(SelectionBasketItems, srcData);
                        }
                    }
                }
                UpdateContentAllTabs();
            }
            catch (System.Exception exception)
            {
                ErrorManager.Report("SelectionBAsketControl::OnMenuItemMoveSubitem_Click", exception);
                PritezaMessageBox.Show(ControlsStrings.MOVE_TO_BASKET + ". \n" + exception.Message, PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// Lets the host subscribe to the items the lists hand over when picked.
        /// </summary>
        public SelectionBasketEventProcessor EventProcessor
        {
            get { return m_selectionBasketEventProcessor; }
        }

        /// <summary>
        /// Same result as Ctrl+A in SelectionBasketControl_KeyDown, but reached through the menu
        /// item.
        /// </summary>
        private void SelectAll()
        {
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                foreach (ListViewItem item in m_listViewTiles.Items)
                {
                    item.Selected = true;
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                foreach (ListViewItem item in m_listViewMaterials.Items)
                {
                    item.Selected = true;
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                foreach (ListViewItem item in m_listViewSanitary.Items)
                {
                    item.Selected = true;
                }
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
            {
                foreach (ListViewItem item in m_listViewGroups.Items)
                {
                    item.Selected = true;
                }
            }
        }
        #endregion

        #region basket view events

        #region Tile

        /// <summary>
        /// Acts only on a single selection. Entries still flagged NeedDownload are ignored. The
        /// resolved tile goes to the event processor.
        /// </summary>
        private void m_listViewTiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listViewTiles.SelectedItems.Count == 1)
            {
                TileBasketItem tileItem = m_listViewTiles.SelectedItems[0].Tag as TileBasketItem;
                if (tileItem == null || tileItem.NeedDownload)
                    return;

                var tile = SelectionBasketManager.GetTile(SelectionBasketItems, tileItem);
                if (tile != null)
                    m_selectionBasketEventProcessor.OnSelectTile(tile);
            }
        }
        #endregion

        #region RegionMaterial
        /// <summary>
        /// A single selected material that resolves is handed to the event processor.
        /// </summary>
        private void m_listViewMaterials_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listViewMaterials.SelectedItems.Count == 1)
            {
                var basketItem = m_listViewMaterials.SelectedItems[0].Tag as TextureBasketItem;
                RegionMaterial roomMaterial = SelectionBasketManager.GetRegionMaterial(SelectionBasketItems, basketItem);
                if (roomMaterial != null)
                    m_selectionBasketEventProcessor.OnSelectMaterial(roomMaterial);
            }
        }
        #endregion

        #region Sanitary
        /// <summary>
        /// Ignored in room-from-IDM mode, where double click handles objects. It also requires the
        /// last mouse button pressed on the list to be the left one, so a right-click that opens
        /// the context menu does not start placement.
        /// </summary>
        private void m_listViewSanitary_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Get.UIManager.WorkMode == WorkModes.RoomFromIDM)
                return;

            if (m_listViewSanitary.SelectedItems.Count == 1
                && PressedMouseButton == MouseButtons.Left)
            {
                var basketItem = m_listViewSanitary.SelectedItems[0].Tag as SanitaryBasketItem;
                RoomObject channelObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, basketItem);
                if (channelObject != null)
                    m_selectionBasketEventProcessor.OnSelectSanitary(channelObject);
            }
        }

        /// <summary>
        /// Set only by MouseDown on the objects and groups lists. It starts as None, so selection
        /// by keyboard before any click hands nothing over.
        /// </summary>
        private MouseButtons PressedMouseButton { get; set; }

        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            PressedMouseButton = e.Button;
        }
        #endregion

        #region Group
        /// <summary>
        /// Same left-button rule as the objects list.
        /// </summary>
        private void m_listViewGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listViewGroups.SelectedItems.Count == 1
                && PressedMouseButton == MouseButtons.Left)
            {
                var basketItem = m_listViewGroups.SelectedItems[0].Tag as GroupBasketItem;
                GroupObject group = SelectionBasketManager.GetGroupObject(SelectionBasketItems, basketItem);
                if (group != null)
                    m_selectionBasketEventProcessor.OnSelectGroup(group);
            }
        }
        #endregion

        /// <summary>
        /// Clicking a row that is already selected raises no SelectedIndexChanged, so these click
        /// handlers rerun the selection logic to hand the item over again.
        /// </summary>
        private void m_listViewTiles_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listViewTiles.SelectedItems.Count == 1)
            {
                m_listViewTiles_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        private void m_listViewSanitary_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listViewSanitary.SelectedItems.Count == 1)
            {
                m_listViewSanitary_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        private void m_listViewMaterials_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listViewMaterials.SelectedItems.Count == 1)
            {
                m_listViewMaterials_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        private void m_listViewGroups_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listViewGroups.SelectedItems.Count == 1)
            {
                m_listViewGroups_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike the other lists, a tile double click does not switch work mode; it only hands the
        /// tile over again if it resolves.
        /// </summary>
        private void m_listViewTiles_DoubleClick(object sender, EventArgs e)
        {
            if (m_listViewTiles.SelectedItems.Count > 0)
            {
                var tileItem = m_listViewTiles.SelectedItems[0].Tag as TileBasketItem;
                var tile = SelectionBasketManager.GetTile(SelectionBasketItems, tileItem);
                if (tile == null)
                    return;

                m_listViewTiles_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Switches to adding a room object unless that mode or object placement is already active,
        /// in which case nothing happens. Otherwise, after the switch the group is handed over
        /// through the selection handler.
        /// </summary>
        private void m_listViewGroups_DoubleClick(object sender, EventArgs e)
        {
            if (m_listViewGroups.SelectedItems.Count > 0)
            {
                if (Get.UIManager.WorkMode == WorkModes.AddRoomObjectToRoom || Get.UIManager.WorkMode == WorkModes.ObjectPlacement)
                    return;

                Get.UIManager.SwitchWorkMode(WorkModes.AddRoomObjectToRoom);
                m_listViewGroups_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// In the free 2D view a double click does nothing. Otherwise it switches to
        /// material-from-tile mode and hands the material over.
        /// </summary>
        private void m_listViewMaterials_DoubleClick(object sender, EventArgs e)
        {
            if (m_listViewMaterials.SelectedItems.Count > 0 && //selecting material in another material mode will lead to an error
                Get.UIManager.GetCurrentWorkModeCategory() != WorkModeCategory.RegionMaterialEditor)
            {
                if (Get.UIManager.ViewMode == ViewModes.Free2D)
                    return;

                Get.UIManager.SwitchWorkMode(WorkModes.RegionMaterial_From_Tile);
                m_listViewMaterials_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// IDM objects switch to room-from-IDM mode, are reloaded from the database and are handed
        /// over directly, because the selection handler returns early in that mode. Other objects
        /// switch to adding a room object, unless that mode is already active.
        /// </summary>
        private void m_listViewSanitary_DoubleClick(object sender, EventArgs e)
        {
            if (m_listViewSanitary.SelectedItems.Count == 0)
                return;

            var tileItem = m_listViewSanitary.SelectedItems[0].Tag as SanitaryBasketItem;
            RoomObject roomObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, tileItem);
            bool isIdmObject = roomObject != null && roomObject.SanitaryObject?.GetIDMObjectData() != null;
            if (isIdmObject)
            {
                if (Get.UIManager.WorkMode != WorkModes.RoomFromIDM)
                    Get.UIManager.SwitchWorkMode(WorkModes.RoomFromIDM);

                if (roomObject.SanitaryObject.GetIDMObjectData() != null)
                    roomObject.ReloadSanitaryObjectFromDatabase();
                m_selectionBasketEventProcessor.OnSelectSanitary(roomObject);
            }

            else if (Get.UIManager.WorkMode != WorkModes.AddRoomObjectToRoom)
            {
                Get.UIManager.SwitchWorkMode(WorkModes.AddRoomObjectToRoom);
                m_listViewSanitary_SelectedIndexChanged(sender, EventArgs.Empty);
            }
        }
        #endregion

        #region Dragging

        private void ClearDragDropState()
        {
            CurrentDragDropObject = null;

            CleanUserDataOnChangeBasket();
            if (SelectionBasketManager.Instance.ActiveBasket != null && SelectionBasketManager.Instance.ActiveBasket.ProjectBasket)
            {
                SelectionBasketManager.Instance.ActiveBasket = null;
            }
        }

        private void CleanUserDataOnChangeBasket()
        {
            if (SelectionBasketItems != null && SelectionBasketItems.ProjectBasket)
            {
                m_listViewGroups.Items.Clear();
                m_listViewSanitary.Items.Clear();
                m_listViewMaterials.Items.Clear();
                m_listViewTiles.Items.Clear();
            }
        }

        #region Objects Dragging

        /// <summary>
        /// Only a single selection can be dragged. The entry is stored in the helper before the
        /// material is resolved. The drag uses the entry's thumbnail file as its picture.
        /// CurrentDragDropObject lets DragEnter recognise this control's own drag, and the helper's
        /// stored items are cleared once DoDragDrop returns.
        /// </summary>
        private void m_listViewMaterials_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_listViewMaterials.SelectedItems.Count != 1)
                return;

            var srcData = m_listViewMaterials.SelectedItems[0].Tag as TextureBasketItem;
            SelectionBasketDragDropHelper.StoreDragItems(SelectionBasketItems, srcData);

            RegionMaterial roomMaterial = SelectionBasketManager.GetRegionMaterial(SelectionBasketItems, srcData);
            if (roomMaterial == null)
                return;

            Get.UIManager.SetDefaultToolType();
            var filename = SelectionBasketManager.GetThumbnailFileName(SelectionBasketItems, srcData);
            CurrentDragDropObject = roomMaterial;
            PictureDragDrop.DoDragDrop(filename, roomMaterial, DragDropEffects.All);
            SelectionBasketDragDropHelper.ClearItems();
        }

        /// <summary>
        /// True when the active tool handles drag and drop itself; the tile drag and
        /// UpdateContentAllTabs then leave that tool active.
        /// </summary>
        private bool ShouldKeepToolInDragDrop()
        {
            var activeTool = UIManager.GetActiveTool();
            return activeTool != null && activeTool.CustomDragDropProcessing;
        }

        /// <summary>
        /// The tile's picture comes from TileImageManager rather than a thumbnail file. The drag
        /// offers copy, move, link and scroll effects.
        /// </summary>
        private void m_listViewTiles_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_listViewTiles.SelectedItems.Count != 1)
                return;

            TileBasketItem tileItem = m_listViewTiles.SelectedItems[0].Tag as TileBasketItem;
            var tile = SelectionBasketManager.GetTile(SelectionBasketItems, tileItem);
            if (tile == null)
                return;

            if (!ShouldKeepToolInDragDrop())
                Get.UIManager.SetDefaultToolType();

            SelectionBasketDragDropHelper.StoreDragItems(SelectionBasketItems, tileItem);

            var image = TileImageManager.GetTileImage(tile, false);
            CurrentDragDropObject = tile;
            PictureDragDrop.DoDragDrop(image, tile, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
            SelectionBasketDragDropHelper.ClearItems();
        }

        /// <summary>
        /// The object last dragged out of a list; ReadonlyCheckData compares incoming drags against
        /// it.
        /// </summary>
        private object CurrentDragDropObject { get; set; }

        /// <summary>
        /// IDM objects are reloaded from the database before the drag starts, so the dropped object
        /// carries current data.
        /// </summary>
        private void m_listViewSanitary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_listViewSanitary.SelectedItems.Count != 1)
                return;

            var srcData = m_listViewSanitary.SelectedItems[0].Tag as SanitaryBasketItem;
            SelectionBasketDragDropHelper.StoreDragItems(SelectionBasketItems, srcData);

            RoomObject channelObject = SelectionBasketManager.GetSanitary(SelectionBasketItems, srcData);
            if (channelObject == null)
                return;

            if (channelObject.SanitaryObject?.GetIDMObjectData() != null)
                channelObject.ReloadSanitaryObjectFromDatabase();

            Get.UIManager.SetDefaultToolType();

            var filename = SelectionBasketManager.GetThumbnailFileName(SelectionBasketItems, srcData);
            CurrentDragDropObject = channelObject;
            PictureDragDrop.DoDragDrop(filename, channelObject, DragDropEffects.All);
            SelectionBasketDragDropHelper.ClearItems();
        }

        /// <summary>
        /// The group drag uses the entry's thumbnail file as its picture.
        /// </summary>
        private void m_listViewGroups_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_listViewGroups.SelectedItems.Count != 1)
                return;

            var srcData = m_listViewGroups.SelectedItems[0].Tag as GroupBasketItem;
            SelectionBasketDragDropHelper.StoreDragItems(SelectionBasketItems, srcData);

            GroupObject group = SelectionBasketManager.GetGroupObject(SelectionBasketItems, srcData);
            if (group == null)
                return;

            Get.UIManager.SetDefaultToolType();

            var filename = SelectionBasketManager.GetThumbnailFileName(SelectionBasketItems, srcData);
            CurrentDragDropObject = group;
            PictureDragDrop.DoDragDrop(filename, group, DragDropEffects.All);
            SelectionBasketDragDropHelper.ClearItems();
        }

        /// <summary>
        /// Lets a host forward mouse entry from outside this control.
        /// </summary>
        public void PerformMouseEnter(object sender, EventArgs e)
        {
            SelectionBasket_Enter(sender, e);
        }

        /// <summary>
        /// Raises OnActivateBasket only when the active form implements IGlobalDragDrop and uses
        /// the basket as a data source; otherwise mouse entry changes nothing.
        /// </summary>
        private void SelectionBasket_Enter(object sender, EventArgs e)
        {
            var form = Form.ActiveForm;
            if (form != null && form is IGlobalDragDrop vform && vform.UseBasketAsDataSource)
            {
                if (OnActivateBasket != null)
                    OnActivateBasket(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Leaving the control starts the one-second auto-hide countdown.
        /// </summary>
        private void SelectionBasket_Leave(object sender, EventArgs e)
        {
            HandleDragOut();
        }

        /// <summary>
        /// Only a running countdown is restarted. Disabling and re-enabling a WinForms Timer starts
        /// its interval over, so pointer movement delays the hide by a full second.
        /// </summary>
        private void SelectionBasket_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_autoHideTimer.Enabled)
            {
                m_autoHideTimer.Enabled = false;
                m_autoHideTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Only Ctrl with the wheel zooms, acting on the list under the wheel. A positive delta
        /// zooms in. The event is marked handled so the list does not also scroll.
        /// </summary>
        private void OnSelectionBasketControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!ModifierKeys.HasFlag(Keys.Control))
                return;

            if (e.Delta > 0)
            {
                ButtonZoomIn_Click(sender as ListViewEx);
            }
            else
            {
                ButtonZoomOut_Click(sender as ListViewEx);
            }

            var handledMouseEventArgs = e as HandledMouseEventArgs;
            handledMouseEventArgs.Handled = true;
        }

        /// <summary>
        /// Focus leaving a list deactivates the basket at once and cancels any pending auto-hide.
        /// </summary>
        private void OnListView_LostFocus(object sender, EventArgs e)
        {
            if (OnDeactivateBasket != null)
                OnDeactivateBasket(null, EventArgs.Empty);

            m_autoHideTimer.Enabled = false;
        }

        /// <summary>
        /// Stops QR thumbnail downloads whenever the control is shown or hidden, and puts focus on
        /// the tiles list.
        /// </summary>
        private void OnSelectionBasket_VisibleChanged(object sender, EventArgs e)
        {
            m_listViewTiles.Focus();
            CancelAsyncImageLoading();
        }

        #endregion
        #endregion

        #region base members
        /// <summary>
        /// define the texts of the contextmenu's menu items.
        /// </summary>
        private void UpdatePanelView()
        {
            m_menuItemDelete.Text = FrameworkStrings.DELETE;
            m_menuItemApplyAll.Text = FrameworkStrings.APPLY_ALL;
            m_menuItemCreateSets.Text = FrameworkStrings.CREATE_SETS;
            m_menuItemSelectAll.Text = FrameworkStrings.SELECT_ALL;
            m_menuItemReplaceObjects.Text = CommandsStrings.REPLACE_OBJECTS_IN_ROOM;
            // Delete All is built from two localized words joined by a space.
            m_menuItemDeleteAll.Text = FrameworkStrings.DELETE + " " + FrameworkStrings.ALL;

            m_menuItemMoveTo.Text = Priteza.MiroTo.ControlsStrings.MOVE_TO_BASKET;
            m_menuItemCopyTo.Text = Priteza.MiroTo.ControlsStrings.COPY_TO_BASKET;

            m_menuItemImportFromFile.Text = Priteza.MiroTo.ControlsStrings.IMPORT_FROM_FILE;
            m_menuItemExportToFile.Text = Priteza.MiroTo.ControlsStrings.EXPORT_TO_FILE;

            m_menuItemSaveToDatabase.Text = Priteza.MiroTo.ControlsStrings.SAVE_TO_DATABASE;

            m_menuItemOpenBasket.Text = Priteza.MiroTo.ControlsStrings.OPEN_BASKET;
            m_menuItemSaveBasket.Text = Priteza.MiroTo.ControlsStrings.SAVE_BASKET;

            m_menuItemProperties.Text = FrameworkStrings.PROPERTIES;
        }

        /// <summary>
        /// Basket changes reported by UIManager rebuild only the open tab.
        /// </summary>
        private void SelectionBasketManager_OnChangeDataInSelectionBasket()
        {
            UpdateCurrentPage();
        }

        /// <summary>
        /// Stops downloads and moves the toolbar into the new page. The list is rebuilt only if its
        /// thumbnail size differs from the stored size, or if its labels do not match the
        /// order-number setting. For example, after zooming tiles to 116 px, opening Materials with
        /// 100 px images rebuilds it. For a QR basket, the download for the tiles or objects tab
        /// restarts.
        /// </summary>
        private void OnTabControlModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            CancelAsyncImageLoading();
            UpdateToolBarPosition();
            var view = GetCurrentListView();
            if (view?.LargeImageList != null)
            {
                if (view.LargeImageList.ImageSize != ModuleProperties.Instance.CurrentBasketThumbSize ||
                    (view.Items.Count > 0 && (
                     (String.IsNullOrEmpty(view.Items[0].Text) && ModuleProperties.Instance.ShowOrderNumbersInBasket) ||
                     (!String.IsNullOrEmpty(view.Items[0].Text) && !ModuleProperties.Instance.ShowOrderNumbersInBasket)))
                )
                {
                    UpdateCurrentPage();
                }
            }
            if (SelectionBasketItems.IsQrBasket)
            {
                if (m_tabControlModes.SelectedTab == m_tabPageTiles)
                    QrBasketTilesDownload();
                if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
                    QrBasketSanitaryDownload();
            }
        }

        /// <summary>
        /// One toolbar panel is shared by all pages; adding it to the selected page's controls
        /// moves it there from its previous parent.
        /// </summary>
        private void UpdateToolBarPosition()
        {
            m_tabControlModes.SelectedTab?.Controls.Add(m_panelBasketToolBar);
            m_panelBasketToolBar.Dock = DockStyle.Top;
            m_tabControlModes.SelectedTab?.BringToFront();
        }

        private void OnButtonZoomIn_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                var listViewEx = GetCurrentListView();
                ButtonZoomIn_Click(listViewEx);
            }
        }

        /// <summary>
        /// Grows the stored size by ZoomStep and caps it at MaxImageSize, disabling zoom in once
        /// the cap is reached. Only the width is compared. For example, 100 becomes 116, while 250
        /// would become 266 and is capped at 256. The stored size is shared by every tab.
        /// </summary>
        private void ButtonZoomIn_Click(ListViewEx listView)
        {
            if (listView == null)
                return;

            Size currentSize = ModuleProperties.Instance.CurrentBasketThumbSize;
            Size newSize = new Size(currentSize.Width + ZoomStep, currentSize.Height + ZoomStep);
            if (newSize.Width > MaxImageSize.Width)
            {
                newSize = MaxImageSize;
                m_buttonZoomIn.Enabled = false;
            }

            m_buttonZoomOut.Enabled = true;

            listView.SetLargeImageSize(newSize);
            ModuleProperties.Instance.CurrentBasketThumbSize = newSize;
            m_buttonZoomOut.Enabled = true;
            UpdateCurrentPage();
        }

        /// <summary>
        /// Set once in the constructor and read by zoom and GetCurrentThumbnailSize.
        /// </summary>
        public int ZoomStep { get; }
        public Size MaxImageSize { get; }
        public Size MinImageSize { get; }

        private void OnButtonZoomOut_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                var listViewEx = GetCurrentListView();
                ButtonZoomOut_Click(listViewEx);
            }
        }

        /// <summary>
        /// Shrinks the stored size by ZoomStep and stops at MinImageSize, disabling zoom out there.
        /// For example, 66 becomes 50 and is raised to 58. Zoom in is enabled again.
        /// </summary>
        private void ButtonZoomOut_Click(ListViewEx listView)
        {
            if (listView == null)
                return;

            var currentSize = ModuleProperties.Instance.CurrentBasketThumbSize;
            Size newSize = new Size(currentSize.Width - ZoomStep, currentSize.Height - ZoomStep);
            if (newSize.Width < MinImageSize.Width)
            {
                newSize = MinImageSize;
                m_buttonZoomOut.Enabled = false;
            }

            m_buttonZoomIn.Enabled = true;
            listView.SetLargeImageSize(newSize);
            ModuleProperties.Instance.CurrentBasketThumbSize = newSize;

            UpdateCurrentPage();
        }

        /// <summary>
        /// The stored size is reset to a DPI-scaled 100x100 even when no tab is open; the list and
        /// the buttons update only when one is.
        /// </summary>
        private void OnButtonResetZoom_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.CurrentBasketThumbSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));
            var view = GetCurrentListView();
            if (view == null)
                return;
            var newSize = ModuleProperties.Instance.CurrentBasketThumbSize;
            m_buttonZoomOut.Enabled = true;
            m_buttonZoomIn.Enabled = true;
            view.SetLargeImageSize(newSize);
            UpdateCurrentPage();
        }

        /// <summary>
        /// Toggles item labels for every tab, but only the open one is rebuilt now; the others are
        /// rebuilt when selected.
        /// </summary>
        private void OnButtonShowOrderNumbers_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.ShowOrderNumbersInBasket = !ModuleProperties.Instance.ShowOrderNumbersInBasket;
            UpdateCurrentPage();
        }

        /// <summary>
        /// The label spacing passed to SetIconSpacing: 15 px of room when names are shown, 5 px
        /// otherwise.
        /// </summary>
        private Size GetTextSize()
        {
            if (ModuleProperties.Instance.ShowOrderNumbersInBasket)
                return new Size(15, 15); //large enough for number
            else
                return new Size(5, 5);
        }

        private void OnButtonSaveBasket_Click(object sender, EventArgs e)
        {
            SaveBasket();
        }

        /// <summary>
        /// A QR basket is saved only with the live add-on active. If it is not active, the add-on
        /// activation operation runs first, and its result, cast to bool, decides whether saving
        /// goes ahead. Other baskets are always saved.
        /// </summary>
        private static void SaveBasket()
        {
            var saveResult = true;
            if (SelectionBasketManager.Instance.ActiveBasket.IsQrBasket)
            {
                if (!AddOnsManager.IsLiveActivated())
                {
                    saveResult = (bool)Get.OperationManager.Execute("void MiroTo::ActivateAddOn(uint addOnID)", new object[] { 10000012u });
                }
            }

            if (saveResult)
            {
                BasketImportExporter.SaveBasket(SelectionBasketManager.Instance.ActiveBasket);
            }
        }

        /// <summary>
        /// Delete removes the selected rows unless the basket is read-only or is a QR basket
        /// without the live add-on. Ctrl+A selects every row of the open list.
        /// </summary>
        private void SelectionBasketControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !SelectionBasketItems.Readonly &&
                !(SelectionBasketItems.IsQrBasket && !AddOnsManager.IsLiveActivated()))
            {
                DeleteSelectedItems();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.A && e.Control)
            {
                var view = GetCurrentListView();
                if (view == null)
                    return;

                foreach (ListViewItem item in view.Items)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Marks Delete and Ctrl+A as input keys so the list passes them on to the KeyDown handler.
        /// </summary>
        private void listView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || (e.KeyCode == Keys.A && e.Control))
                e.IsInputKey = true;
        }
        #endregion

        #region Menu items OnClick events

        /// <summary>
        /// Loads a basket from file into the currently active basket.
        /// </summary>
        private void OnMenuItemOpenBasket_Click(object sender, EventArgs e)
        {
            BasketImportExporter.OpenBasket(SelectionBasketManager.Instance
                .ActiveBasket);
        }

        private void OnMenuItemSaveBasket_Click(object sender, EventArgs e)
        {
            SaveBasket();
        }
        #endregion
        #region QR Basket Control

        /// <summary>
        /// Hides both the QR connection control and its top button panel.
        /// </summary>
        public void HideQRBasketConnectionControl()
        {
            m_qrBasketConnectionControl.Visible = false;
            m_qrBasketTopPanel.Visible = false;
        }

        /// <summary>
        /// With a live session only the top panel is shown. Without one, the connection view is
        /// built, and a session is started unless a QR code has already been received. The view is
        /// then shown in front of the tabs.
        /// </summary>
        public void ShowQRBasketConnectionControl()
        {
            if (ViConnectManager.IsSessionAvailable)
            {
                m_qrBasketTopPanel.Visible = true;
            }
            else
            {
                m_qrBasketConnectionControl.CreateViconectView();
                if (!m_qrBasketConnectionControl.IsQRCodeReceived)
                    m_qrBasketConnectionControl.InitSession();

                m_qrBasketConnectionControl.Visible = true;
                m_qrBasketConnectionControl.BringToFront();
            }
        }

        /// <summary>
        /// Stops downloads before awaiting the basket update. A false result puts the connection
        /// view back. Either way, it opens the Objects tab if the basket now holds more objects
        /// than tiles.
        /// </summary>
        private async void M_QrBasketTopPanel_UpdateBasket(object sender, EventArgs e)
        {
            CancelAsyncImageLoading();
            var result = await m_qrBasketConnectionControl.UpdateBasket();
            if (!result)
            {
                ResetQRBasketConnection();
            }

            QrBasketSwitchOnSanitaryTabIfNeeded();
        }

        /// <summary>
        /// Refreshes the open tab after the live add-on has been activated.
        /// </summary>
        private void OnActivatedPriteZaLive(object sender, EventArgs e)
        {
            UpdateCurrentPage();
        }

        /// <summary>
        /// Opens the Objects tab only when objects outnumber tiles and the tab exists. For example,
        /// 3 objects and 2 tiles open it, while 2 and 2 leave the current tab. Any running
        /// downloads are stopped and the object download starts.
        /// </summary>
        private void QrBasketSwitchOnSanitaryTabIfNeeded()
        {
            var sanitaryCount = SelectionBasketItems.Sanitary.Count;
            var tilesCount = SelectionBasketItems.Tiles.Count;
            if ((sanitaryCount > tilesCount) && m_tabControlModes.TabPages.Contains(m_tabPageSanitary))
            {
                m_tabControlModes.SelectedTab = m_tabPageSanitary;
                CancelAsyncImageLoading();
                QrBasketSanitaryDownload();
            }
        }

        /// <summary>
        /// Highlights the database button and records it as selected, which keeps the highlight
        /// through MouseLeave.
        /// </summary>
        private void SelectDatabaseButton()
        {
            m_buttonDatabase.ForeColor = ColorSchema.ActiveControlColor;
            m_selectedButton = m_buttonDatabase;
        }

        /// <summary>
        /// Hover highlights the database button.
        /// </summary>
        private void m_buttonDatabase_MouseEnter(object sender, EventArgs e)
        {
            m_buttonDatabase.ForeColor = ColorSchema.ActiveControlColor;
        }

        private void m_buttonDatabase_MouseLeave(object sender, EventArgs e)
        {
            if (m_buttonDatabase != m_selectedButton)
                m_buttonDatabase.ForeColor = ColorSchema.FontColor;
        }

        private void m_qrBasketTopPanel_ResetConnection(object sender, EventArgs e)
        {
            ResetQRBasketConnection();
        }

        /// <summary>
        /// Shows the connection view in front of the tabs and resets the session there; running
        /// downloads are stopped.
        /// </summary>
        private void ResetQRBasketConnection()
        {
            m_qrBasketConnectionControl.Visible = true;
            m_qrBasketConnectionControl.BringToFront();
            m_qrBasketConnectionControl.ResetConnection();
            CancelAsyncImageLoading();
        }

        /// <summary>
        /// The first item received shows the top panel and starts the session timer. The top panel
        /// and toolbar are then sent to the back so that, in WinForms docking order, they dock
        /// before the other controls.
        /// </summary>
        private void m_qrBasketConnectionControl_ReceiveBasketTile(object sender, EventArgs e)
        {
            if (!m_qrBasketTopPanel.Visible)
            {
                m_qrBasketTopPanel.Visible = true;
                if (ViConnectManager.Timer != null)
                    ViConnectManager.Timer.Start();

                m_qrBasketTopPanel.SendToBack();
                m_panelBasketToolBar.SendToBack();
            }

            QrBasketSwitchOnSanitaryTabIfNeeded();
        }

        #endregion
        #region standard images

        /// <summary>
        /// The loading picture matches the tile list's image size, or a DPI-scaled 200x150 before a
        /// list exists. It is drawn in the control's colours with the localized loading text.
        /// m_imageObject is the skin image shown for available entries and used as a thumbnail
        /// fallback. A missing skin file is rethrown with its own message.
        /// </summary>
        public void InitStandardImages()
        {
            try
            {
                var imageSize = DpiCompensateHelper.CompensateDpi(new Size(200, 150));
                if (m_listViewTiles?.LargeImageList != null)
                {
                    imageSize = m_listViewTiles.LargeImageList.ImageSize;
                }
                m_imageLoadingImage = ImageUtil.GetTextPicture(imageSize, BackColor, ForeColor,
                    FrameworkStrings.LOADING_STRING, (float)DpiCompensateHelper.GetDpiFactor());
                m_imageObject = Get.SkinManager.GetImageById("na_big.jpg");
            }
            catch (System.IO.FileNotFoundException)
            {
                throw new System.IO.FileNotFoundException("Cannot read skin files for ImageListView standard images");
            }
        }
        #endregion
        #region update content methods
        /// <summary>
        /// updates virtual lists and fills them with the current data.
        /// reads textuers and gets thumbnails for every item in the virtual lists.
        /// </summary>
        public void UpdateContentAllTabs()
        {
            using (new WaitCursor())
            {
                // The database button shows the project label for the project basket and the
                // basket's name for any other.
                m_buttonDatabase.Text = SelectionBasketItems == Get.Document.ProjectSelectionBasketItems ? ControlsStrings.PROJECT : SelectionBasketItems.Name;

                CancelAsyncImageLoading();

                // Tabs are adjusted before the lists are filled, so a QR basket's tabs are in
                // place first.
                UpdateTabPages();

                UpdateTiles();
                UpdateRoomObjects();
                UpdateMaterials();
                UpdateGroups();

                //default tool gets lost by creating new layouter
                if (!ShouldKeepToolInDragDrop())
                    Get.UIManager.SetDefaultToolType();

                UpdatePanelHeader();
            }
        }

        /// <summary>
        /// For a QR basket, Tiles always stays; Objects is shown only when the basket holds
        /// objects; Materials and Groups are removed. Other baskets get every page back.
        /// TabPages.Add appends, so restored pages go to the end of the strip.
        /// </summary>
        public void UpdateTabPages()
        {
            if (SelectionBasketItems.IsQrBasket)
            {
                if (SelectionBasketItems.Sanitary.Count == 0)
                {
                    if (m_tabControlModes.TabPages.Contains(m_tabPageSanitary))
                        m_tabControlModes.TabPages.Remove(m_tabPageSanitary);
                }
                else
                {
                    if (!m_tabControlModes.TabPages.Contains(m_tabPageSanitary))
                        m_tabControlModes.TabPages.Add(m_tabPageSanitary);
                }

                if (m_tabControlModes.TabPages.Contains(m_tabPageMaterials))
                    m_tabControlModes.TabPages.Remove(m_tabPageMaterials);

                if (m_tabControlModes.TabPages.Contains(m_tabPageGroups))
                    m_tabControlModes.TabPages.Remove(m_tabPageGroups);
            }
            else
            {
                if (!m_tabControlModes.TabPages.Contains(m_tabPageSanitary))
                    m_tabControlModes.TabPages.Add(m_tabPageSanitary);

                if (!m_tabControlModes.TabPages.Contains(m_tabPageMaterials))
                    m_tabControlModes.TabPages.Add(m_tabPageMaterials);

                if (!m_tabControlModes.TabPages.Contains(m_tabPageGroups))
                    m_tabControlModes.TabPages.Add(m_tabPageGroups);
            }
        }

        /// <summary>
        /// Tab titles show the row count of each list, for example "Tiles (3)". An empty list shows
        /// just the title.
        /// </summary>
        private void UpdatePanelHeader()
        {
            m_tabPageTiles.Text = FrameworkStrings.TILES +
                (m_listViewTiles.Items.Count > 0 ? (" (" + m_listViewTiles.Items.Count + ")") : "");
            m_tabPageMaterials.Text = FrameworkStrings.MATERIALS +
                (m_listViewMaterials.Items.Count > 0 ? (" (" + m_listViewMaterials.Items.Count + ")") : "");
            m_tabPageSanitary.Text = FrameworkStrings.OBJECTS +
                (m_listViewSanitary.Items.Count > 0 ? (" (" + m_listViewSanitary.Items.Count + ")") : "");
            m_tabPageGroups.Text = FrameworkStrings.GROUPS +
                (m_listViewGroups.Items.Count > 0 ? (" (" + m_listViewGroups.Items.Count + ")") : "");
        }

        /// <summary>
        /// Rebuilds only the open tab. Titles are then set from each list's current row count. It
        /// also resets the default tool.
        /// </summary>
        public void UpdateCurrentPage()
        {
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                UpdateTiles();
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                UpdateRoomObjects();
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                UpdateMaterials();
            }
            else if (m_tabControlModes.SelectedTab == m_tabPageGroups)
            {
                UpdateGroups();
            }

            Get.UIManager.SetDefaultToolType();
            UpdatePanelHeader();
        }

        /// <summary>
        /// Returns null when no known tab is selected; the zoom and key handlers return early on
        /// null.
        /// </summary>
        public ListViewEx GetCurrentListView()
        {
            if (m_tabControlModes.SelectedTab == m_tabPageTiles)
            {
                return m_listViewTiles;
            }

            if (m_tabControlModes.SelectedTab == m_tabPageSanitary)
            {
                return m_listViewSanitary;
            }

            if (m_tabControlModes.SelectedTab == m_tabPageMaterials)
            {
                return m_listViewMaterials;
            }

            if (m_tabControlModes.SelectedTab == m_tabPageGroups)
            {
                return m_listViewGroups;
            }

            return null;
        }

        #region Add Contents
        /// <summary>
        /// Rebuilt on every update. Slot 0 holds m_imageObject, and slot 1 holds the loading
        /// picture on the tiles and objects lists only. Thumbnails follow after these.
        /// </summary>
        private ImageList m_materialImageList;
        private Image m_imageLoadingImage;
        private Image m_imageObject;
        private ImageList m_sanitaryImageList;
        private ImageList m_groupsImageList;
        private ImageList m_tileImageList;

        /// <summary>
        /// Items flagged IsAvailable show slot 0, and items flagged NeedDownload show the loading
        /// picture in slot 1. Any other item gets its stored thumbnail scaled and appended, taking
        /// the last index; for example, three such tiles get indexes 2, 3 and 4. A QR basket list
        /// is enabled only with the live add-on and starts its download.
        /// </summary>
        private void UpdateTiles()
        {
            m_tileImageList.Images.Clear();
            m_tileImageList.Images.Add(m_imageObject);
            m_tileImageList.Images.Add(m_imageLoadingImage);

            m_tileImageList.ColorDepth = ColorDepth.Depth32Bit;

            m_listViewTiles.Items.Clear();

            //load L1 image from DB
            m_listViewTiles.View = View.LargeIcon;
            m_listViewTiles.LargeImageList = m_tileImageList;
            m_listViewTiles.LargeImageList.ImageSize = GetCurrentThumbnailSize();
            m_listViewTiles.SmallImageList = m_tileImageList;

            m_listViewTiles.SetIconSpacing(GetTextSize().Width, GetTextSize().Height);

            foreach (BasketItem item in SelectionBasketItems.Tiles)
            {
                ListViewItem itemObject = new ListViewItem();
                // A name label appears only when order numbers are shown; otherwise the text is
                // null and the row shows only its image.
                itemObject.Text = ModuleProperties.Instance.ShowOrderNumbersInBasket ? item.Name : null;
                itemObject.Tag = item;
                if (item.IsAvailable)
                {
                    itemObject.ImageIndex = 0;
                }
                else if (item.NeedDownload)
                {
                    itemObject.ImageIndex = 1;
                }
                else
                {
                    Image image = ReadThumbnailFromDatabase(SelectionBasketItems, item);
                    m_tileImageList.Images.Add(ImageUtil.FitImageToScale(image,
                        m_listViewTiles.LargeImageList.ImageSize));

                    itemObject.ImageIndex = m_tileImageList.Images.Count - 1;
                }
                m_listViewTiles.Items.Add(itemObject);
            }
            m_listViewTiles.Enabled = true;
            if (SelectionBasketItems.IsQrBasket)
            {
                m_listViewTiles.Enabled = AddOnsManager.IsLiveActivated();
                QrBasketTilesDownload();
            }
        }

        /// <summary>
        /// Clamps the stored size, checking each dimension on its own. For example, 40x40 becomes
        /// 58x58, and 300x200 becomes 256x256 because the width is too large.
        /// </summary>
        private Size GetCurrentThumbnailSize()
        {
            var size = ModuleProperties.Instance.CurrentBasketThumbSize;
            if (size.Width < MinImageSize.Width || size.Height < MinImageSize.Height)
            {
                size = MinImageSize;
            }

            if (size.Width > MaxImageSize.Width || size.Height > MaxImageSize.Height)
            {
                size = MaxImageSize;
            }
            return size;
        }
        #region src load texts
        /// <summary>
        /// One downloader per QR list; each new start stops the previous one first.
        /// </summary>
        private Priteza.MiroTo.BasketBrowser.QrBasketObjectsDownloader CurrentTileMapsListViewDownloader { get; set; }
        private Priteza.MiroTo.BasketBrowser.QrBasketObjectsDownloader CurrentSaniMapsListViewDownloader { get; set; }

        /// <summary>
        /// Stops both QR downloads; called before any list is cleared or hidden.
        /// </summary>
        private void CancelAsyncImageLoading()
        {
            CurrentTileMapsListViewDownloader?.Stop();
            CurrentSaniMapsListViewDownloader?.Stop();
        }

        /// <summary>
        /// A new download starts only when the Objects tab is open and the side panel shows the
        /// basket.
        /// </summary>
        private void QrBasketSanitaryDownload()
        {
            CurrentSaniMapsListViewDownloader?.Stop();

            if (m_tabControlModes.SelectedTab == m_tabPageSanitary &&
                MainPritezaOperations.GetSelectedSidePanelWorkMode == SidePanelWorkModes.SelectionBasket)
            {
                CurrentSaniMapsListViewDownloader = new Priteza.MiroTo.BasketBrowser.QrBasketObjectsDownloader();
                CurrentSaniMapsListViewDownloader.StartDownloadAsync(m_listViewSanitary);
            }
        }

        /// <summary>
        /// Same rule for the Tiles tab and the tiles list.
        /// </summary>
        private void QrBasketTilesDownload()
        {
            CurrentTileMapsListViewDownloader?.Stop();

            if (m_tabControlModes.SelectedTab == m_tabPageTiles &&
                MainPritezaOperations.GetSelectedSidePanelWorkMode == SidePanelWorkModes.SelectionBasket)
            {
                CurrentTileMapsListViewDownloader = new Priteza.MiroTo.BasketBrowser.QrBasketObjectsDownloader();
                CurrentTileMapsListViewDownloader.StartDownloadAsync(m_listViewTiles);
            }
        }
        #endregion

        /// <summary>
        /// Decodes the thumbnail file the manager names for the entry. A decoding exception gives
        /// the skin's not-found picture. A null result, including a null entry, gives
        /// m_imageObject.
        /// </summary>
        private Image ReadThumbnailFromDatabase(SelectionBasketItems basket, BasketItem item)
        {
            Image resultImage = null;
            if (item != null)
            {
                string path = SelectionBasketManager.Instance.GetThumbnailFileName(basket, item);
                try
                {
                    resultImage = ImageUtil.DecodeVsJpeg(path, true);
                }
                catch (Exception)
                {
                    resultImage = Get.SkinManager.GetImageById(@"NothingFound.png");
                }
            }

            //if image is null then decoding error occured or image doesn't exist in db
            if (resultImage == null)
            {
                resultImage = m_imageObject;
            }

            return resultImage;
        }

        /// <summary>
        /// Follows the same slot rules as tiles. In addition, each row's tooltip carries the full
        /// name, and the visible label is shortened by GetText to a length derived from the
        /// thumbnail width.
        /// </summary>
        private void UpdateRoomObjects()
        {
            m_sanitaryImageList.Images.Clear();

            m_sanitaryImageList.Images.Add(m_imageObject);
            m_sanitaryImageList.Images.Add(m_imageLoadingImage);

            m_sanitaryImageList.ColorDepth = ColorDepth.Depth32Bit;

            m_listViewSanitary.Items.Clear();

            //load L1 image from DB
            m_listViewSanitary.View = View.LargeIcon;
            m_listViewSanitary.LargeImageList = m_sanitaryImageList;
            m_listViewSanitary.LargeImageList.ImageSize = GetCurrentThumbnailSize();
            m_listViewSanitary.SmallImageList = m_sanitaryImageList;

            m_listViewSanitary.SetIconSpacing(GetTextSize().Width, GetTextSize().Height);

            m_listViewSanitary.ShowItemToolTips = true;
            // Number of characters allowed in a label for the current thumbnail width.
            int widthfor5string = GetWidthForCharacters(m_listViewSanitary.LargeImageList.ImageSize.Width);
            foreach (BasketItem basketItem in SelectionBasketItems.Sanitary)
            {
                ListViewItem item = new ListViewItem();
                item.Text = GetText(widthfor5string, ModuleProperties.Instance.ShowOrderNumbersInBasket ? basketItem.Name : null);
                item.Tag = basketItem;
                item.ToolTipText = basketItem.Name;
                if (basketItem.IsAvailable)
                {
                    item.ImageIndex = 0;
                }
                else if (basketItem.NeedDownload)
                {
                    item.ImageIndex = 1;
                }
                else
                {
                    Image image = ReadThumbnailFromDatabase(SelectionBasketItems, basketItem);
                    m_sanitaryImageList.Images.Add(ImageUtil.FitImageToScale(image,
                        m_listViewSanitary.LargeImageList.ImageSize));
                    var id = m_sanitaryImageList.Images.Count - 1;
                    item.ImageIndex = id;
                }
                m_listViewSanitary.Items.Add(item);
            }
            m_listViewSanitary.Enabled = true;
            if (SelectionBasketItems.IsQrBasket)
            {
                m_listViewSanitary.Enabled = AddOnsManager.IsLiveActivated();
                QrBasketSanitaryDownload();
            }
        }

        /// <summary>
        /// Cuts the text to length characters and appends "..." when it is longer. Line breaks can
        /// shorten the limit. If the first break falls after half the limit but before it, only the
        /// first line is kept. Otherwise the limit moves to the third break, if it falls within the
        /// limit. With length 8, "Basin\nWhite" gives "Basin...". With length 30,
        /// "Basin\nWhite\nLarge\nItem" keeps the first three lines and appends "...".
        /// </summary>
        public string GetText(int length, string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            int newLineIndex = text.IndexOf("\n");
            if (newLineIndex != -1)
            {
                if (newLineIndex * 2 > length && newLineIndex < length)
                {
                    length = newLineIndex;
                }
                else
                {
                    newLineIndex = text.IndexOf("\n", newLineIndex + 1);
                    // One more line
                    if (newLineIndex != -1)
                        newLineIndex = text.IndexOf("\n", newLineIndex + 1);
                    if (newLineIndex != -1 && length > newLineIndex)
                        length = newLineIndex;
                }
            }

            if (text.Length > length)
                return text.Substring(0, length) + "...";
            else
                return text;
        }

        /// <summary>
        /// Assumes about five pixels per character, scaled for DPI, then multiplies by 2.5. Where
        /// CompensateDpi(1d) returns 1, a 100 px thumbnail allows 100 / 5 * 2.5 = 50 characters.
        /// </summary>
        int GetWidthForCharacters(int widthInPixels)
        {
            var widthInPixelsForCharacter = 5d * DpiCompensateHelper.CompensateDpi(1d);
            return (int)(widthInPixels / widthInPixelsForCharacter * 2.5);
        }

        /// <summary>
        /// Materials have only slot 0 as a standard image, and every entry's thumbnail is read
        /// regardless of flags, so indexes start at 1. There is no QR handling and the list's
        /// enabled state is not changed.
        /// </summary>
        private void UpdateMaterials()
        {
            m_materialImageList.Images.Clear();
            m_materialImageList.Images.Add(m_imageObject);
            m_materialImageList.ColorDepth = ColorDepth.Depth32Bit;

            m_listViewMaterials.Items.Clear();

            //load L1 image from DB
            m_listViewMaterials.View = View.LargeIcon;
            m_listViewMaterials.LargeImageList = m_materialImageList;
            m_listViewMaterials.LargeImageList.ImageSize = GetCurrentThumbnailSize();
            m_listViewMaterials.SmallImageList = m_materialImageList;
            m_listViewMaterials.SetIconSpacing(GetTextSize().Width,GetTextSize().Height);

            foreach (BasketItem item in SelectionBasketItems.Textures)
            {
                ListViewItem itemObject = new ListViewItem();

                string textLabel = String.Empty;
                // The label is the entry name, set only when order numbers are shown.
                textLabel += item.Name;

                if (ModuleProperties.Instance.ShowOrderNumbersInBasket)
                {
                    itemObject.Text = textLabel;

                }
                else
                {
                    itemObject.Text = null;
                }

                itemObject.Tag = item;

                Image image = ReadThumbnailFromDatabase(SelectionBasketItems, item);
                m_materialImageList.Images.Add(ImageUtil.FitImageToScale(image, m_listViewMaterials.LargeImageList.ImageSize));
                var id = m_materialImageList.Images.Count - 1;

                itemObject.ImageIndex = id;

                m_listViewMaterials.Items.Add(itemObject);
            }
        }

        /// <summary>
        /// Groups follow the material pattern: one standard image and a stored thumbnail for every
        /// entry.
        /// </summary>
        private void UpdateGroups()
        {
            m_groupsImageList.Images.Clear();
            m_groupsImageList.Images.Add(m_imageObject);
            m_groupsImageList.ColorDepth = ColorDepth.Depth32Bit;

            m_listViewGroups.Items.Clear();

            //load L1 image from DB
            m_listViewGroups.View = View.LargeIcon;
            m_listViewGroups.LargeImageList = m_groupsImageList;
            m_listViewGroups.LargeImageList.ImageSize = GetCurrentThumbnailSize();
            m_listViewGroups.SmallImageList = m_groupsImageList;
            m_listViewGroups.SetIconSpacing(GetTextSize().Width, GetTextSize().Height);

            foreach (BasketItem item in SelectionBasketItems.Groups)
            {
                ListViewItem itemObject = new ListViewItem();
                if (ModuleProperties.Instance.ShowOrderNumbersInBasket)
                {
                    itemObject.Text = item.Name;
                }
                else
                {
                    itemObject.Text = null;
                }
                itemObject.Tag = item;

                Image image = ReadThumbnailFromDatabase(SelectionBasketItems, item);
                m_groupsImageList.Images.Add(ImageUtil.FitImageToScale(image, m_listViewGroups.LargeImageList.ImageSize));
                var id = m_groupsImageList.Images.Count - 1;

                itemObject.ImageIndex = id;

                m_listViewGroups.Items.Add(itemObject);
            }
        }
        #endregion
        #endregion
    }
}
