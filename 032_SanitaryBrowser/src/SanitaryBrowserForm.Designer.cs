namespace SanitaryBrowser {
	using System.Drawing;
	using System.Windows.Forms;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Framework.UI;
	using Priteza.MiroTo.OnlineServices;
	
	partial class SanitaryBrowserForm {

		#region std

		private AdvancedPanel panelNavigator;
		private AdvancedPanel panelTree;
		internal AdvancedTabControl navigatorTabs;
		internal TabPage databaseTab;
		private TabPage favoritesTab;
		private AdvancedPanel panelTreeFavorites;
		private TabPage searchTab;
		private Splitter splitterPreview;
		private AdvancedButton buttonPreview;
		private Splitter splitterMain;
		private Panel panelBottom;
		private AdvancedButton buttonOpen;
		private AdvancedButton buttonCancel;
		private AdvancedButton buttonSettings;
		private AdvancedPanel panelPreviewObject;
		private SanitaryObjectViewer sanitaryObjectViewer;
		internal TabPage objectsTab;
		internal TabPage objectSetsTab;
		internal TabPage idmToolsTab;
		private Splitter splitterExtendedInfo;
		private Splitter splitterObjectSet;
		private Panel panelObjectSets;
		private Panel panelExtendedInfo;
		private Panel panelLightObjectBrowser;
		private Panel panelTopLightObjectBrowser;
		internal ContextMenuStrip mainContextMenu;
		private ToolStripMenuItem menuItemAddObject;
		private ToolStripMenuItem menuItemAddToFavorites;
		private ToolStripMenuItem menuItemAddToBasket;
		private ToolStripSeparator menuItemSeparatorCopyPaste;
		private ToolStripMenuItem menuItemCopy;
		private ToolStripMenuItem menuItemPaste;
		private ToolStripMenuItem menuItemDelete;
		private ToolStripSeparator menuItemSeparatorProperties;
		private ToolStripMenuItem menuItemEditDrametroInfo;
		private ToolStripMenuItem menuItemEditIdmFrontDivision;
		private ToolStripMenuItem menuItemCopyIdmFrontDivision;
		private ToolStripMenuItem menuItemPasteIdmFrontDivision;
		private ToolStripMenuItem menuItemProperties;
		private ToolStripMenuItem menuItemPrintQrCode;
		private ToolStripMenuItem menuItemCreateSet;
		internal ContextMenuStrip databaseContextMenu;
		private ToolStripMenuItem menuItemDatabaseAddSeriesToFavorites;
		private ToolStripMenuItem menuItemDatabaseGetLastPrices;
		private ToolStripMenuItem menuItemDatabaseAddSeries;
		private ToolStripMenuItem menuItemDatabaseDeleteSeries;
		private ToolStripMenuItem menuItemDatabaseProperties;
		private SanitarySearchPanel sanitarySearch;
		private TabPage picturesTab;
		private SanitaryPicturesViewer sanitaryPicturesViewer;
		private ToolStripMenuItem menuItemDatabasePaste;
		private ToolStripSeparator menuItemDatabaseSeparator1;
		private ToolStripSeparator menuItemDatabaseSeparator2;
		internal LivingWallObject3DViewer livingWallViewer;
		private ToolStripMenuItem menuItemDatabaseAddObject;
		private ToolStripMenuItem menuItemCreateSets;
		private ToolStripMenuItem menuItemExportDatabaseToFile;
		private ToolStripMenuItem menuItemImportDatabaseFromFile;
		private ToolStripMenuItem menuItemSnapping;
		private ToolStripMenuItem menuItemExportToFile;
		private ToolStripSeparator menuItemExportToFileSeparator;
		private ToolStripMenuItem menuItemCollapseAll;
		private ToolStripMenuItem menuItemDeleteFromFavorites;
		private ToolStripSeparator menuItemSeparatorCollapseExpand;
		private ToolStripSeparator menuItemSeparatorPictureGenerator;
		private ToolStripMenuItem menuItemPublishToPriteZa360;
		private TabPage priteZa360Tab;
		private TabPage sketchupTab;
		private Priteza360ChromiumBrowser priteza360WebBrowser;
		private SketchupWebBrowser sketchupWebBrowser;
		private Label labelImprovementActionFeedback;
		private AdvancedPanel panelSettings;
		private AdvancedPanel panelDialogButtons;
		private Label labelStatus;
		private AdvancedButton buttonStatusImage;
		private Panel panelStatus;
		private AdvancedButton buttonReloadDatabases;
		private AdvancedButton buttonSetConnection;
		private AdvancedButton buttonAddToNormalsRebuild;
		private AdvancedButton buttonAddToDoubleSide;
		private AdvancedButton buttonAddToFlipNormals;
		private Panel panelDebugButtons;
		private ToolStripMenuItem menuItemSynchronizeNetworkDatabase;
		#endregion
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer container, which owns both context menus.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The tab ItemSize values set here are the 96-DPI defaults that the constructor rescales.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelNavigator = new AdvancedPanel();
			this.panelTree = new AdvancedPanel();
			this.navigatorTabs = new AdvancedTabControl();
			this.databaseTab = new TabPage();
			this.databaseNavigator = new DatabaseNavigationControl();
			this.favoritesTab = new TabPage();
			this.panelTreeFavorites = new AdvancedPanel();
			this.favoritesTreeView = new SanitaryBrandTreeView();
			this.panelFavoriteGroup = new AdvancedPanel();
			this.searchTab = new TabPage();
			this.sanitarySearch = new SanitarySearchPanel();
			this.splitterPreview = new Splitter();
			this.panelPreviewObject = new AdvancedPanel();
			this.sanitaryObjectViewer = new SanitaryObjectViewer();
			this.buttonPreview = new AdvancedButton();
			this.livingWallViewer = new LivingWallObject3DViewer();
			this.splitterMain = new Splitter();
			this.panelBottom = new Panel();
			this.panelStatus = new Panel();
			this.panelDebugButtons = new Panel();
			this.buttonCopySaniWithoutVariations = new AdvancedButton();
			this.buttonSetConnection = new AdvancedButton();
			this.buttonAddToFlipNormals = new AdvancedButton();
			this.buttonAddToDoubleSide = new AdvancedButton();
			this.buttonReloadDatabases = new AdvancedButton();
			this.buttonAddToNormalsRebuild = new AdvancedButton();
			this.labelStatus = new Label();
			this.buttonStatusImage = new AdvancedButton();
			this.panelSettings = new AdvancedPanel();
			this.buttonSettings = new AdvancedButton();
			this.panelDialogButtons = new AdvancedPanel();
			this.buttonCancel = new AdvancedButton();
			this.buttonOpen = new AdvancedButton();
			this.labelImprovementActionFeedback = new Label();
			this.objectsTab = new TabPage();
			this.objectListView = new SanitaryBrowserControl();
			this.splitterExtendedInfo = new Splitter();
			this.panelExtendedInfo = new Panel();
			this.objectSetsTab = new TabPage();
			this.idmToolsTab = new TabPage();
			this.panelObjectSets = new Panel();
			this.splitterObjectSet = new Splitter();
			this.panelLightObjectBrowser = new Panel();
			this.panelTopLightObjectBrowser = new Panel();
			this.buttonCloseObjectBrowser = new AdvancedButton();
			this.mainTabs = new AdvancedTabControl();
			this.priteZa360Tab = new TabPage();
			this.priteza360WebBrowser = new Priteza360ChromiumBrowser();
			this.sketchupTab = new TabPage();
			this.sketchupWebBrowser = new SketchupWebBrowser();
			this.picturesTab = new TabPage();
			this.sanitaryPicturesViewer = new SanitaryPicturesViewer();
			this.mainContextMenu = new ContextMenuStrip(this.components);
			this.menuItemAddObject = new AdvancedToolStripMenuItem();
			this.menuItemAddToBasket = new AdvancedToolStripMenuItem();
			this.menuItemAddToFavorites = new AdvancedToolStripMenuItem();
			this.menuItemSeparatorCopyPaste = new ToolStripSeparator();
			this.menuItemCopy = new AdvancedToolStripMenuItem();
			this.menuItemPaste = new AdvancedToolStripMenuItem();
			this.menuItemDelete = new AdvancedToolStripMenuItem();
			this.menuItemSeparatorProperties = new ToolStripSeparator();
			this.menuItemSnapping = new AdvancedToolStripMenuItem();
			this.menuItemExportToFile = new AdvancedToolStripMenuItem();
			this.menuItemPublishToPriteZa360 = new AdvancedToolStripMenuItem();
			this.menuItemExportToFileSeparator = new ToolStripSeparator();
			this.menuItemPrintQrCode = new AdvancedToolStripMenuItem();
			this.menuItemCreateSet = new AdvancedToolStripMenuItem();
			this.menuItemEditDrametroInfo = new AdvancedToolStripMenuItem();
			this.menuItemEditIdmFrontDivision = new AdvancedToolStripMenuItem();
			this.menuItemCopyIdmFrontDivision = new AdvancedToolStripMenuItem();
			this.menuItemPasteIdmFrontDivision = new AdvancedToolStripMenuItem();
			this.menuItemProperties = new AdvancedToolStripMenuItem();
			this.databaseContextMenu = new ContextMenuStrip(this.components);
			this.menuItemDatabaseAddObject = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseAddSeries = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseAddSeriesToFavorites = new AdvancedToolStripMenuItem();
			this.menuItemCreateSets = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseGetLastPrices = new AdvancedToolStripMenuItem();
			this.menuItemExportDatabaseToFile = new AdvancedToolStripMenuItem();
			this.menuItemImportDatabaseFromFile = new AdvancedToolStripMenuItem();
			this.menuItemCreateDatabaseSingleSetup = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseSeparator1 = new ToolStripSeparator();
			this.menuItemDeleteFromFavorites = new AdvancedToolStripMenuItem();
			this.menuItemCollapseAll = new AdvancedToolStripMenuItem();
			this.menuItemSeparatorCollapseExpand = new ToolStripSeparator();
			this.menuItemDatabaseDeleteSeries = new AdvancedToolStripMenuItem();
			this.menuItemDatabasePaste = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseSeparator2 = new ToolStripSeparator();
			this.menuItemPictureGenerator = new AdvancedToolStripMenuItem();
			this.menuItemPrintQrCodeDb = new AdvancedToolStripMenuItem();
			this.menuItemSeparatorPictureGenerator = new ToolStripSeparator();
			this.menuItemGetLatestVersion = new AdvancedToolStripMenuItem();
			this.menuItemUninstallDatabase = new AdvancedToolStripMenuItem();
			this.menuItemSynchronizeNetworkDatabase = new AdvancedToolStripMenuItem();
			this.menuItemDatabaseProperties = new AdvancedToolStripMenuItem();
			this.panelNavigator.SuspendLayout();
			this.panelTree.SuspendLayout();
			this.navigatorTabs.SuspendLayout();
			this.databaseTab.SuspendLayout();
			this.favoritesTab.SuspendLayout();
			this.panelTreeFavorites.SuspendLayout();
			this.searchTab.SuspendLayout();
			this.panelPreviewObject.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelStatus.SuspendLayout();
			this.panelDebugButtons.SuspendLayout();
			this.panelSettings.SuspendLayout();
			this.panelDialogButtons.SuspendLayout();
			this.objectsTab.SuspendLayout();
			this.objectSetsTab.SuspendLayout();
			this.idmToolsTab.SuspendLayout();
			this.panelLightObjectBrowser.SuspendLayout();
			this.panelTopLightObjectBrowser.SuspendLayout();
			this.mainTabs.SuspendLayout();
			this.priteZa360Tab.SuspendLayout();
			this.sketchupTab.SuspendLayout();
			this.picturesTab.SuspendLayout();
			this.mainContextMenu.SuspendLayout();
			this.databaseContextMenu.SuspendLayout();
			this.SuspendLayout();

			#region "Framework objects"
			// 
			//m_panelNavigator
			// 
			this.panelNavigator.Advanced3DBorder = false;
			this.panelNavigator.BackColorGradient = Color.White;
			this.panelNavigator.BottomBorder = false;
			this.panelNavigator.Controls.Add(this.panelTree);
			this.panelNavigator.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelNavigator.Dock = DockStyle.Left;
			this.panelNavigator.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelNavigator.Location = new Point(0, 0);
			this.panelNavigator.Name = "m_panelNavigator";
			this.panelNavigator.NeedPaintDeepness = false;
			this.panelNavigator.Size = new System.Drawing.Size(304, 689);
			this.panelNavigator.TabIndex = 18;
			this.panelNavigator.TopBorder = false;
			this.panelNavigator.UseGradient = false;
			this.panelNavigator.IsCurrent = false;
			this.panelNavigator.IgnoreSkin = false;
			// 
			// m_panelTree
			// 
			this.panelTree.Advanced3DBorder = false;
			this.panelTree.BackColorGradient = Color.White;
			this.panelTree.BottomBorder = false;
			this.panelTree.Controls.Add(this.navigatorTabs);
			this.panelTree.Controls.Add(this.splitterPreview);
			this.panelTree.Controls.Add(this.panelPreviewObject);
			this.panelTree.Controls.Add(this.buttonPreview);
			this.panelTree.Controls.Add(this.livingWallViewer);
			this.panelTree.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelTree.Dock = DockStyle.Fill;
			this.panelTree.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelTree.Location = new Point(0, 0);
			this.panelTree.Name = "m_panelTree";
			this.panelTree.NeedPaintDeepness = false;
			this.panelTree.Size = new System.Drawing.Size(304, 689);
			this.panelTree.TabIndex = 20;
			this.panelTree.TopBorder = false;
			this.panelTree.UseGradient = false;
			this.panelTree.IsCurrent = false;
			this.panelTree.IgnoreSkin = false;
			// 
			//m_tabControlNavigator
			// 
			this.navigatorTabs.ActiveBackgroundColor = Color.FromArgb(((byte) (250)), ((byte) (250)), ((byte) (250)));
			this.navigatorTabs.BackColorGradient = Color.White;
			this.navigatorTabs.BackColorGradientSelected = Color.White;
			this.navigatorTabs.BoldFont = false;
			this.navigatorTabs.ControlColor = Color.FromArgb(((byte) (250)), ((byte) (250)), ((byte) (250)));
			this.navigatorTabs.Controls.Add(this.databaseTab);
			this.navigatorTabs.Controls.Add(this.favoritesTab);
			this.navigatorTabs.Controls.Add(this.searchTab);
			this.navigatorTabs.Dock = DockStyle.Fill;
			this.navigatorTabs.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.navigatorTabs.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.navigatorTabs.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			this.navigatorTabs.HotTrack = true;
			this.navigatorTabs.ItemSize = new Size(300, 32);
			this.navigatorTabs.LeftActiveLine = false;
			this.navigatorTabs.LeftBorder = false;
			this.navigatorTabs.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			this.navigatorTabs.LineStatusColor = Color.FromArgb(213, 213, 213);
			this.navigatorTabs.Location = new Point(0, 0);
			this.navigatorTabs.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			this.navigatorTabs.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			this.navigatorTabs.Multiline = true;
			this.navigatorTabs.Name = "m_tabControlNavigator";
			this.navigatorTabs.Padding = new Point(120, 3);
			this.navigatorTabs.SelectedIndex = 0;
			this.navigatorTabs.Size = new System.Drawing.Size(304, 363);
			this.navigatorTabs.SizeMode = TabSizeMode.FillToRight;
			this.navigatorTabs.Style = AdvancedTabControlStyle.Style1;
			this.navigatorTabs.TabButtonBackColor = Color.FromArgb(((byte) (235)), ((byte) (235)), ((byte) (235)));
			this.navigatorTabs.TabIndex = 0;
			this.navigatorTabs.TextColor = Color.FromArgb(((byte) (0)), ((byte) (0)), ((byte) (0)));
			this.navigatorTabs.SelectedIndexChanged += this.OnNavigatorTabChanged;
			// 
			// m_tabPageDatabase
			// 
			this.databaseTab.Controls.Add(this.databaseNavigator);
			this.databaseTab.Location = new Point(4, 100);
			this.databaseTab.Name = "m_tabPageDatabase";
			this.databaseTab.Size = new System.Drawing.Size(296, 259);
			this.databaseTab.TabIndex = 0;
			this.databaseTab.Text = "Database";
			// 
			//m_databaseNavigation
			// 
			this.databaseNavigator.Dock = DockStyle.Fill;
			this.databaseNavigator.Location = new Point(0, 0);
			this.databaseNavigator.Name = "m_databaseNavigation";
			this.databaseNavigator.Size = new System.Drawing.Size(296, 259);
			this.databaseNavigator.TabIndex = 0;
			this.databaseNavigator.AfterSelect += this.OnDatabaseNavigatorAfterSelect;
			this.databaseNavigator.ButtonAddSeriesAndObjectClick += this.OnAddSeriesClick;
			this.databaseNavigator.ContextMenuStrip = this.databaseContextMenu;
			// 
			//m_tabPageFavorites
			// 
			this.favoritesTab.Controls.Add(this.panelTreeFavorites);
			this.favoritesTab.Controls.Add(this.panelFavoriteGroup);
			this.favoritesTab.Location = new Point(4, 100);
			this.favoritesTab.Name = "m_tabPageFavorites";
			this.favoritesTab.Size = new System.Drawing.Size(296, 259);
			this.favoritesTab.TabIndex = 3;
			this.favoritesTab.Text = "Favorites";
			this.favoritesTab.Visible = false;
			// 
			// m_panelTreeFavorites
			// 
			this.panelTreeFavorites.Advanced3DBorder = false;
			this.panelTreeFavorites.BackColorGradient = Color.White;
			this.panelTreeFavorites.BottomBorder = false;
			this.panelTreeFavorites.Controls.Add(this.favoritesTreeView);
			this.panelTreeFavorites.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelTreeFavorites.Dock = DockStyle.Fill;
			this.panelTreeFavorites.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelTreeFavorites.Location = new Point(0, 9);
			this.panelTreeFavorites.Name = "m_panelTreeFavorites";
			this.panelTreeFavorites.NeedPaintDeepness = false;
			this.panelTreeFavorites.Size = new System.Drawing.Size(296, 250);
			this.panelTreeFavorites.TabIndex = 2;
			this.panelTreeFavorites.TopBorder = false;
			this.panelTreeFavorites.UseGradient = false;
			this.panelTreeFavorites.IsCurrent = false;
			this.panelTreeFavorites.IgnoreSkin = false;
			// 
			//m_favoritesTreeView
			// 
			this.favoritesTreeView.BorderStyle = BorderStyle.None;
			this.favoritesTreeView.Dock = DockStyle.Fill;
			this.favoritesTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
			this.favoritesTreeView.Font = new Font("Microsoft Sans Serif", 7.9f, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.favoritesTreeView.FullRowSelect = true;
			this.favoritesTreeView.HideSelection = false;
			this.favoritesTreeView.ImageIndex = 0;
			this.favoritesTreeView.Location = new Point(0, 0);
			this.favoritesTreeView.Name = "m_favoritesTreeView";
			this.favoritesTreeView.SelectedImageIndex = 0;
			this.favoritesTreeView.Size = new System.Drawing.Size(296, 250);
			this.favoritesTreeView.TabIndex = 0;
			this.favoritesTreeView.AfterSelect += this.OnFavoritesTreeAfterSelect;
			// 
			//m_panelFavoriteGroup
			// 
			this.panelFavoriteGroup.Advanced3DBorder = false;
			this.panelFavoriteGroup.BackColor = Color.FromArgb(233, 229, 224);
			this.panelFavoriteGroup.BackColorGradient = Color.White;
			this.panelFavoriteGroup.BottomBorder = false;
			this.panelFavoriteGroup.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelFavoriteGroup.Dock = DockStyle.Top;
			this.panelFavoriteGroup.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelFavoriteGroup.Location = new Point(0, 0);
			this.panelFavoriteGroup.Name = "m_panelFavoriteGroup";
			this.panelFavoriteGroup.NeedPaintDeepness = false;
			this.panelFavoriteGroup.Size = new System.Drawing.Size(296, 9);
			this.panelFavoriteGroup.TabIndex = 0;
			this.panelFavoriteGroup.TopBorder = false;
			this.panelFavoriteGroup.UseGradient = false;
			this.panelFavoriteGroup.IsCurrent = false;
			this.panelFavoriteGroup.IgnoreSkin = false;
			// 
			// m_tabPageSearch
			// 
			this.searchTab.BackColor = Color.FromArgb(233, 229, 224);
			this.searchTab.Controls.Add(this.sanitarySearch);
			this.searchTab.Location = new Point(4, 100);
			this.searchTab.Name = "m_tabPageSearch";
			this.searchTab.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.searchTab.Size = new System.Drawing.Size(296, 259);
			this.searchTab.TabIndex = 4;
			this.searchTab.Text = "Search";
			// 
			//m_sanitarySearch
			// 
			this.sanitarySearch.Dock = DockStyle.Fill;
			this.sanitarySearch.Location = new Point(3, 3);
			this.sanitarySearch.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.sanitarySearch.Name = "m_sanitarySearch";
			this.sanitarySearch.Size = new System.Drawing.Size(290, 256);
			this.sanitarySearch.TabIndex = 0;
			// 
			// m_splitterPreview
			// 
			this.splitterPreview.BackColor = Color.FromArgb(180, 180, 180);
			this.splitterPreview.Dock = DockStyle.Bottom;
			this.splitterPreview.Location = new Point(0, 363);
			this.splitterPreview.MinExtra = 100;
			this.splitterPreview.MinSize = 100;
			this.splitterPreview.Name = "m_splitterPreview";
			this.splitterPreview.Size = new System.Drawing.Size(304, 4);
			this.splitterPreview.TabIndex = 1;
			this.splitterPreview.TabStop = false;
			this.splitterPreview.SplitterMoved += this.OnPreviewSplitterMoved;
			// 
			// m_panelPreviewObject
			// 
			this.panelPreviewObject.Advanced3DBorder = false;
			this.panelPreviewObject.BackColor = SystemColors.Control;
			this.panelPreviewObject.BackColorGradient = Color.White;
			this.panelPreviewObject.BottomBorder = false;
			this.panelPreviewObject.Controls.Add(this.sanitaryObjectViewer);
			this.panelPreviewObject.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelPreviewObject.Dock = DockStyle.Bottom;
			this.panelPreviewObject.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelPreviewObject.Location = new Point(0, 367);
			this.panelPreviewObject.Name = "m_panelPreviewObject";
			this.panelPreviewObject.NeedPaintDeepness = false;
			this.panelPreviewObject.Size = new System.Drawing.Size(304, 257);
			this.panelPreviewObject.TabIndex = 2;
			this.panelPreviewObject.TopBorder = false;
			this.panelPreviewObject.UseGradient = false;
			this.panelPreviewObject.IsCurrent = false;
			this.panelPreviewObject.IgnoreSkin = false;
			// 
			// m_sanitaryObjectViewer
			// 
			this.sanitaryObjectViewer.Dock = DockStyle.Fill;
			this.sanitaryObjectViewer.Location = new Point(0, 0);
			this.sanitaryObjectViewer.Name = "m_sanitaryObjectViewer";
			this.sanitaryObjectViewer.ShowInfoPanel = false;
			this.sanitaryObjectViewer.ShowObjectInGrayColor = false;
			this.sanitaryObjectViewer.ViewerHidden = false;
			this.sanitaryObjectViewer.Size = new System.Drawing.Size(304, 257);
			this.sanitaryObjectViewer.TabIndex = 0;
			// 
			// m_buttonPreview
			// 
			this.buttonPreview.ActiveTextColor = false;
			this.buttonPreview.AdvancedMode = false;
			this.buttonPreview.AutoCheck = false;
			this.buttonPreview.AutoScaleIcon = false;
			this.buttonPreview.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonPreview.BackColorGradient = Color.White;
			this.buttonPreview.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonPreview.BorderStyleLeft = BorderStyles.Empty;
			this.buttonPreview.BorderStyleRight = BorderStyles.Empty;
			this.buttonPreview.BottomColorGradient = Color.Empty;
			this.buttonPreview.Checked = false;
			this.buttonPreview.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonPreview.Description = "";
			this.buttonPreview.DisabledIcon = null;
			this.buttonPreview.Dock = DockStyle.Bottom;
			this.buttonPreview.ForeColorGradient = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonPreview.Icon = null;
			this.buttonPreview.IconMouseDown = null;
			this.buttonPreview.IconMouseOver = null;
			this.buttonPreview.Id = null;
			this.buttonPreview.ImageAlign = ContentAlignment.MiddleLeft;
			this.buttonPreview.IgnoreSkin = false;
			this.buttonPreview.Location = new Point(0, 624);
			this.buttonPreview.Name = "m_buttonPreview";
			this.buttonPreview.OneLine = false;
			this.buttonPreview.Orientation = Orientation.Horizontal;
			this.buttonPreview.ShowDialogIndicator = false;
			this.buttonPreview.ShowMenuIndicator = false;
			this.buttonPreview.ShowSettingsIndicator = false;
			this.buttonPreview.Size = new System.Drawing.Size(304, 25);
			this.buttonPreview.Style = ButtonStyles.Normal;
			this.buttonPreview.TabIndex = 2;
			this.buttonPreview.Text = "Hide Preview";
			this.buttonPreview.TextAlign = ContentAlignment.MiddleRight;
			this.buttonPreview.TextAntiAlias = false;
			this.buttonPreview.TextOffset = 0;
			this.buttonPreview.UseOverline = false;
			this.buttonPreview.UseRightLine = false;
			this.buttonPreview.UseVisualStyleBackColor = false;
			this.buttonPreview.Click += this.OnPreviewButtonClick;
			// 
			//m_livingWallObject3DViewer
			// 
			this.livingWallViewer.IsAnimationPaused = true;
			this.livingWallViewer.Dock = DockStyle.Bottom;
			this.livingWallViewer.Location = new Point(0, 649);
			this.livingWallViewer.Name = "m_livingWallObject3DViewer";
			this.livingWallViewer.IsViewLocked = false;
			this.livingWallViewer.Size = new System.Drawing.Size(304, 40);
			this.livingWallViewer.TabIndex = 3;
			// 
			// m_splitterMain
			// 
			this.splitterMain.BackColor = Color.FromArgb(180, 180, 180);
			this.splitterMain.Location = new Point(304, 0);
			this.splitterMain.Name = "m_splitterMain";
			this.splitterMain.Size = new System.Drawing.Size(4, 689);
			this.splitterMain.TabIndex = 2;
			this.splitterMain.TabStop = false;
			this.splitterMain.SplitterMoved += this.OnMainSplitterMoved;
			// 
			// m_panelBottom
			// 
			this.panelBottom.Controls.Add(this.panelStatus);
			this.panelBottom.Controls.Add(this.panelSettings);
			this.panelBottom.Controls.Add(this.panelDialogButtons);
			this.panelBottom.Controls.Add(this.labelImprovementActionFeedback);
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Location = new Point(308, 605);
			this.panelBottom.Name = "m_panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(1251, 84);
			this.panelBottom.TabIndex = 1;
			// 
			// m_panelStatus
			// 
			this.panelStatus.BackColor = Color.Transparent;
			this.panelStatus.Controls.Add(this.panelDebugButtons);
			this.panelStatus.Controls.Add(this.labelStatus);
			this.panelStatus.Controls.Add(this.buttonStatusImage);
			this.panelStatus.Dock = DockStyle.Fill;
			this.panelStatus.Location = new Point(0, 0);
			this.panelStatus.Name = "m_panelStatus";
			this.panelStatus.Size = new System.Drawing.Size(676, 84);
			this.panelStatus.TabIndex = 17;
			// 
			// m_panelDebugButtons
			// 
			this.panelDebugButtons.Controls.Add(this.buttonCopySaniWithoutVariations);
			this.panelDebugButtons.Controls.Add(this.buttonSetConnection);
			this.panelDebugButtons.Controls.Add(this.buttonAddToFlipNormals);
			this.panelDebugButtons.Controls.Add(this.buttonAddToDoubleSide);
			this.panelDebugButtons.Controls.Add(this.buttonReloadDatabases);
			this.panelDebugButtons.Controls.Add(this.buttonAddToNormalsRebuild);
			this.panelDebugButtons.Dock = DockStyle.Right;
			this.panelDebugButtons.Location = new Point(359, 0);
			this.panelDebugButtons.Name = "m_panelDebugButtons";
			this.panelDebugButtons.Size = new System.Drawing.Size(317, 84);
			this.panelDebugButtons.TabIndex = 22;
			this.panelDebugButtons.Visible = false;
			// 
			// m_buttonCopySaniWithoutVariations
			// 
			this.buttonCopySaniWithoutVariations.ActiveTextColor = false;
			this.buttonCopySaniWithoutVariations.AdvancedMode = false;
			this.buttonCopySaniWithoutVariations.AutoCheck = false;
			this.buttonCopySaniWithoutVariations.AutoScaleIcon = false;
			this.buttonCopySaniWithoutVariations.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonCopySaniWithoutVariations.BackColorGradient = Color.White;
			this.buttonCopySaniWithoutVariations.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonCopySaniWithoutVariations.BorderStyleLeft = BorderStyles.Empty;
			this.buttonCopySaniWithoutVariations.BorderStyleRight = BorderStyles.Empty;
			this.buttonCopySaniWithoutVariations.BottomColorGradient = Color.Empty;
			this.buttonCopySaniWithoutVariations.Checked = false;
			this.buttonCopySaniWithoutVariations.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonCopySaniWithoutVariations.Description = "";
			this.buttonCopySaniWithoutVariations.DisabledIcon = null;
			this.buttonCopySaniWithoutVariations.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonCopySaniWithoutVariations.Icon = null;
			this.buttonCopySaniWithoutVariations.IconMouseDown = null;
			this.buttonCopySaniWithoutVariations.IconMouseOver = null;
			this.buttonCopySaniWithoutVariations.Id = null;
			this.buttonCopySaniWithoutVariations.IgnoreSkin = false;
			this.buttonCopySaniWithoutVariations.Location = new Point(144, 59);
			this.buttonCopySaniWithoutVariations.Name = "m_buttonCopySaniWithoutVariations";
			this.buttonCopySaniWithoutVariations.OneLine = false;
			this.buttonCopySaniWithoutVariations.Orientation = Orientation.Horizontal;
			this.buttonCopySaniWithoutVariations.ShowDialogIndicator = false;
			this.buttonCopySaniWithoutVariations.ShowMenuIndicator = false;
			this.buttonCopySaniWithoutVariations.ShowSettingsIndicator = false;
			this.buttonCopySaniWithoutVariations.Size = new System.Drawing.Size(126, 22);
			this.buttonCopySaniWithoutVariations.Style = ButtonStyles.Normal;
			this.buttonCopySaniWithoutVariations.TabIndex = 22;
			this.buttonCopySaniWithoutVariations.Text = "Copy / WV";
			this.buttonCopySaniWithoutVariations.TextAntiAlias = false;
			this.buttonCopySaniWithoutVariations.TextOffset = 0;
			this.buttonCopySaniWithoutVariations.UseOverline = false;
			this.buttonCopySaniWithoutVariations.UseRightLine = false;
			this.buttonCopySaniWithoutVariations.UseVisualStyleBackColor = false;
#if OTHER_VERSION
			this.buttonCopySaniWithoutVariations.Click += this.OnCopyWithoutVariationsClick;
#endif
			// 
			// m_buttonSetConnection
			// 
			this.buttonSetConnection.ActiveTextColor = false;
			this.buttonSetConnection.AdvancedMode = false;
			this.buttonSetConnection.AutoCheck = false;
			this.buttonSetConnection.AutoScaleIcon = false;
			this.buttonSetConnection.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonSetConnection.BackColorGradient = Color.White;
			this.buttonSetConnection.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonSetConnection.BorderStyleLeft = BorderStyles.Empty;
			this.buttonSetConnection.BorderStyleRight = BorderStyles.Empty;
			this.buttonSetConnection.BottomColorGradient = Color.Empty;
			this.buttonSetConnection.Checked = false;
			this.buttonSetConnection.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonSetConnection.Description = "";
			this.buttonSetConnection.DisabledIcon = null;
			this.buttonSetConnection.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonSetConnection.Icon = null;
			this.buttonSetConnection.IconMouseDown = null;
			this.buttonSetConnection.IconMouseOver = null;
			this.buttonSetConnection.Id = null;
			this.buttonSetConnection.IgnoreSkin = false;
			this.buttonSetConnection.Location = new Point(3, 34);
			this.buttonSetConnection.Name = "m_buttonSetConnection";
			this.buttonSetConnection.OneLine = false;
			this.buttonSetConnection.Orientation = Orientation.Horizontal;
			this.buttonSetConnection.ShowDialogIndicator = false;
			this.buttonSetConnection.ShowMenuIndicator = false;
			this.buttonSetConnection.ShowSettingsIndicator = false;
			this.buttonSetConnection.Size = new System.Drawing.Size(100, 16);
			this.buttonSetConnection.Style = ButtonStyles.Normal;
			this.buttonSetConnection.TabIndex = 18;
			this.buttonSetConnection.Text = "SetConnection";
			this.buttonSetConnection.TextAntiAlias = false;
			this.buttonSetConnection.TextOffset = 0;
			this.buttonSetConnection.UseOverline = false;
			this.buttonSetConnection.UseRightLine = false;
			this.buttonSetConnection.UseVisualStyleBackColor = false;
#if OTHER_VERSION
			this.buttonSetConnection.Click += this.OnSetConnectionClick;
#endif
			// 
			// m_buttonAddToFlipNormals
			// 
			this.buttonAddToFlipNormals.ActiveTextColor = false;
			this.buttonAddToFlipNormals.AdvancedMode = false;
			this.buttonAddToFlipNormals.AutoCheck = false;
			this.buttonAddToFlipNormals.AutoScaleIcon = false;
			this.buttonAddToFlipNormals.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonAddToFlipNormals.BackColorGradient = Color.White;
			this.buttonAddToFlipNormals.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonAddToFlipNormals.BorderStyleLeft = BorderStyles.Empty;
			this.buttonAddToFlipNormals.BorderStyleRight = BorderStyles.Empty;
			this.buttonAddToFlipNormals.BottomColorGradient = Color.Empty;
			this.buttonAddToFlipNormals.Checked = false;
			this.buttonAddToFlipNormals.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonAddToFlipNormals.Description = "";
			this.buttonAddToFlipNormals.DisabledIcon = null;
			this.buttonAddToFlipNormals.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonAddToFlipNormals.Icon = null;
			this.buttonAddToFlipNormals.IconMouseDown = null;
			this.buttonAddToFlipNormals.IconMouseOver = null;
			this.buttonAddToFlipNormals.Id = null;
			this.buttonAddToFlipNormals.IgnoreSkin = false;
			this.buttonAddToFlipNormals.Location = new Point(133, 34);
			this.buttonAddToFlipNormals.Name = "m_buttonAddToFlipNormals";
			this.buttonAddToFlipNormals.OneLine = false;
			this.buttonAddToFlipNormals.Orientation = Orientation.Horizontal;
			this.buttonAddToFlipNormals.ShowDialogIndicator = false;
			this.buttonAddToFlipNormals.ShowMenuIndicator = false;
			this.buttonAddToFlipNormals.ShowSettingsIndicator = false;
			this.buttonAddToFlipNormals.Size = new System.Drawing.Size(110, 15);
			this.buttonAddToFlipNormals.Style = ButtonStyles.Normal;
			this.buttonAddToFlipNormals.TabIndex = 21;
			this.buttonAddToFlipNormals.Text = "Add to Flip normals";
			this.buttonAddToFlipNormals.TextAntiAlias = false;
			this.buttonAddToFlipNormals.TextOffset = 0;
			this.buttonAddToFlipNormals.UseOverline = false;
			this.buttonAddToFlipNormals.UseRightLine = false;
			this.buttonAddToFlipNormals.UseVisualStyleBackColor = false;
			this.buttonAddToFlipNormals.Click += this.OnFlipNormalsClick;
			// 
			// m_buttonAddToDoubleSide
			// 
			this.buttonAddToDoubleSide.ActiveTextColor = false;
			this.buttonAddToDoubleSide.AdvancedMode = false;
			this.buttonAddToDoubleSide.AutoCheck = false;
			this.buttonAddToDoubleSide.AutoScaleIcon = false;
			this.buttonAddToDoubleSide.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonAddToDoubleSide.BackColorGradient = Color.White;
			this.buttonAddToDoubleSide.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonAddToDoubleSide.BorderStyleLeft = BorderStyles.Empty;
			this.buttonAddToDoubleSide.BorderStyleRight = BorderStyles.Empty;
			this.buttonAddToDoubleSide.BottomColorGradient = Color.Empty;
			this.buttonAddToDoubleSide.Checked = false;
			this.buttonAddToDoubleSide.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonAddToDoubleSide.Description = "";
			this.buttonAddToDoubleSide.DisabledIcon = null;
			this.buttonAddToDoubleSide.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonAddToDoubleSide.Icon = null;
			this.buttonAddToDoubleSide.IconMouseDown = null;
			this.buttonAddToDoubleSide.IconMouseOver = null;
			this.buttonAddToDoubleSide.Id = null;
			this.buttonAddToDoubleSide.IgnoreSkin = false;
			this.buttonAddToDoubleSide.Location = new Point(133, 12);
			this.buttonAddToDoubleSide.Name = "m_buttonAddToDoubleSide";
			this.buttonAddToDoubleSide.OneLine = false;
			this.buttonAddToDoubleSide.Orientation = Orientation.Horizontal;
			this.buttonAddToDoubleSide.ShowDialogIndicator = false;
			this.buttonAddToDoubleSide.ShowMenuIndicator = false;
			this.buttonAddToDoubleSide.ShowSettingsIndicator = false;
			this.buttonAddToDoubleSide.Size = new System.Drawing.Size(110, 15);
			this.buttonAddToDoubleSide.Style = ButtonStyles.Normal;
			this.buttonAddToDoubleSide.TabIndex = 20;
			this.buttonAddToDoubleSide.Text = "Add to Double Side";
			this.buttonAddToDoubleSide.TextAntiAlias = false;
			this.buttonAddToDoubleSide.TextOffset = 0;
			this.buttonAddToDoubleSide.UseOverline = false;
			this.buttonAddToDoubleSide.UseRightLine = false;
			this.buttonAddToDoubleSide.UseVisualStyleBackColor = false;
			this.buttonAddToDoubleSide.Click += this.OnDoubleSideClick;
			// 
			// m_buttonReloadDB
			// 
			this.buttonReloadDatabases.ActiveTextColor = false;
			this.buttonReloadDatabases.AdvancedMode = false;
			this.buttonReloadDatabases.AutoCheck = false;
			this.buttonReloadDatabases.AutoScaleIcon = false;
			this.buttonReloadDatabases.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonReloadDatabases.BackColorGradient = Color.White;
			this.buttonReloadDatabases.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonReloadDatabases.BorderStyleLeft = BorderStyles.Empty;
			this.buttonReloadDatabases.BorderStyleRight = BorderStyles.Empty;
			this.buttonReloadDatabases.BottomColorGradient = Color.Empty;
			this.buttonReloadDatabases.Checked = false;
			this.buttonReloadDatabases.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonReloadDatabases.Description = "";
			this.buttonReloadDatabases.DisabledIcon = null;
			this.buttonReloadDatabases.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonReloadDatabases.Icon = null;
			this.buttonReloadDatabases.IconMouseDown = null;
			this.buttonReloadDatabases.IconMouseOver = null;
			this.buttonReloadDatabases.Id = null;
			this.buttonReloadDatabases.IgnoreSkin = false;
			this.buttonReloadDatabases.Location = new Point(3, 12);
			this.buttonReloadDatabases.Name = "m_buttonReloadDB";
			this.buttonReloadDatabases.OneLine = false;
			this.buttonReloadDatabases.Orientation = Orientation.Horizontal;
			this.buttonReloadDatabases.ShowDialogIndicator = false;
			this.buttonReloadDatabases.ShowMenuIndicator = false;
			this.buttonReloadDatabases.ShowSettingsIndicator = false;
			this.buttonReloadDatabases.Size = new System.Drawing.Size(100, 16);
			this.buttonReloadDatabases.Style = ButtonStyles.Normal;
			this.buttonReloadDatabases.TabIndex = 17;
			this.buttonReloadDatabases.Text = "Reload databases";
			this.buttonReloadDatabases.TextAntiAlias = false;
			this.buttonReloadDatabases.TextOffset = 0;
			this.buttonReloadDatabases.UseOverline = false;
			this.buttonReloadDatabases.UseRightLine = false;
			this.buttonReloadDatabases.UseVisualStyleBackColor = false;
			this.buttonReloadDatabases.Click += this.OnReloadDatabasesClick;
			// 
			// m_buttonAddToNormalsRebuild
			// 
			this.buttonAddToNormalsRebuild.ActiveTextColor = false;
			this.buttonAddToNormalsRebuild.AdvancedMode = false;
			this.buttonAddToNormalsRebuild.AutoCheck = false;
			this.buttonAddToNormalsRebuild.AutoScaleIcon = false;
			this.buttonAddToNormalsRebuild.BackColor = Color.FromArgb(233, 229, 224);
			this.buttonAddToNormalsRebuild.BackColorGradient = Color.White;
			this.buttonAddToNormalsRebuild.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonAddToNormalsRebuild.BorderStyleLeft = BorderStyles.Empty;
			this.buttonAddToNormalsRebuild.BorderStyleRight = BorderStyles.Empty;
			this.buttonAddToNormalsRebuild.BottomColorGradient = Color.Empty;
			this.buttonAddToNormalsRebuild.Checked = false;
			this.buttonAddToNormalsRebuild.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonAddToNormalsRebuild.Description = "";
			this.buttonAddToNormalsRebuild.DisabledIcon = null;
			this.buttonAddToNormalsRebuild.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonAddToNormalsRebuild.Icon = null;
			this.buttonAddToNormalsRebuild.IconMouseDown = null;
			this.buttonAddToNormalsRebuild.IconMouseOver = null;
			this.buttonAddToNormalsRebuild.Id = null;
			this.buttonAddToNormalsRebuild.IgnoreSkin = false;
			this.buttonAddToNormalsRebuild.Location = new Point(3, 56);
			this.buttonAddToNormalsRebuild.Name = "m_buttonAddToNormalsRebuild";
			this.buttonAddToNormalsRebuild.OneLine = false;
			this.buttonAddToNormalsRebuild.Orientation = Orientation.Horizontal;
			this.buttonAddToNormalsRebuild.ShowDialogIndicator = false;
			this.buttonAddToNormalsRebuild.ShowMenuIndicator = false;
			this.buttonAddToNormalsRebuild.ShowSettingsIndicator = false;
			this.buttonAddToNormalsRebuild.Size = new System.Drawing.Size(126, 22);
			this.buttonAddToNormalsRebuild.Style = ButtonStyles.Normal;
			this.buttonAddToNormalsRebuild.TabIndex = 19;
			this.buttonAddToNormalsRebuild.Text = "Add to Normals rebuild";
			this.buttonAddToNormalsRebuild.TextAntiAlias = false;
			this.buttonAddToNormalsRebuild.TextOffset = 0;
			this.buttonAddToNormalsRebuild.UseOverline = false;
			this.buttonAddToNormalsRebuild.UseRightLine = false;
			this.buttonAddToNormalsRebuild.UseVisualStyleBackColor = false;
			this.buttonAddToNormalsRebuild.Click += this.OnNormalsRebuildClick;
			// 
			// m_labelStatus
			// 
			this.labelStatus.BackColor = Color.Transparent;
			this.labelStatus.Dock = DockStyle.Fill;
			this.labelStatus.Font = new Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
			this.labelStatus.ImageAlign = ContentAlignment.MiddleLeft;
			this.labelStatus.Location = new Point(40, 0);
			this.labelStatus.Name = "m_labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(636, 84);
			this.labelStatus.TabIndex = 15;
			this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_labelStatusImage
			// 
			this.buttonStatusImage.ActiveTextColor = false;
			this.buttonStatusImage.AdvancedMode = false;
			this.buttonStatusImage.AutoCheck = false;
			this.buttonStatusImage.AutoScaleIcon = false;
			this.buttonStatusImage.BackColor = Color.Transparent;
			this.buttonStatusImage.BackColorGradient = Color.White;
			this.buttonStatusImage.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonStatusImage.BorderStyleLeft = BorderStyles.Empty;
			this.buttonStatusImage.BorderStyleRight = BorderStyles.Empty;
			this.buttonStatusImage.BottomColorGradient = Color.Empty;
			this.buttonStatusImage.Checked = false;
			this.buttonStatusImage.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonStatusImage.Description = "";
			this.buttonStatusImage.DisabledIcon = null;
			this.buttonStatusImage.Dock = DockStyle.Left;
			this.buttonStatusImage.Enabled = false;
			this.buttonStatusImage.Font = new Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
			this.buttonStatusImage.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonStatusImage.Icon = null;
			this.buttonStatusImage.IconMouseDown = null;
			this.buttonStatusImage.IconMouseOver = null;
			this.buttonStatusImage.Id = null;
			this.buttonStatusImage.IgnoreSkin = false;
			this.buttonStatusImage.Location = new Point(0, 0);
			this.buttonStatusImage.Name = "m_labelStatusImage";
			this.buttonStatusImage.OneLine = false;
			this.buttonStatusImage.Orientation = Orientation.Horizontal;
			this.buttonStatusImage.ShowDialogIndicator = false;
			this.buttonStatusImage.ShowMenuIndicator = false;
			this.buttonStatusImage.ShowSettingsIndicator = false;
			this.buttonStatusImage.Size = new System.Drawing.Size(40, 84);
			this.buttonStatusImage.Style = ButtonStyles.Flat;
			this.buttonStatusImage.TabIndex = 16;
			this.buttonStatusImage.TextAlign = ContentAlignment.MiddleLeft;
			this.buttonStatusImage.TextAntiAlias = false;
			this.buttonStatusImage.TextOffset = 0;
			this.buttonStatusImage.UseOverline = false;
			this.buttonStatusImage.UseRightLine = false;
			this.buttonStatusImage.UseVisualStyleBackColor = false;
			// 
			// advancedPanel1
			// 
			this.panelSettings.Advanced3DBorder = false;
			this.panelSettings.BackColor = Color.Transparent;
			this.panelSettings.BackColorGradient = Color.White;
			this.panelSettings.BottomBorder = false;
			this.panelSettings.Controls.Add(this.buttonSettings);
			this.panelSettings.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelSettings.Dock = DockStyle.Right;
			this.panelSettings.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelSettings.Location = new Point(676, 0);
			this.panelSettings.Name = "advancedPanel1";
			this.panelSettings.NeedPaintDeepness = false;
			this.panelSettings.Size = new System.Drawing.Size(427, 84);
			this.panelSettings.TabIndex = 14;
			this.panelSettings.TopBorder = false;
			this.panelSettings.UseGradient = false;
			this.panelSettings.IsCurrent = false;
			this.panelSettings.IgnoreSkin = false;
			// 
			// m_buttonSettings
			// 
			this.buttonSettings.ActiveTextColor = false;
			this.buttonSettings.AdvancedMode = false;
			this.buttonSettings.AutoCheck = false;
			this.buttonSettings.AutoScaleIcon = false;
			this.buttonSettings.BackColor = Color.Transparent;
			this.buttonSettings.BackColorGradient = Color.White;
			this.buttonSettings.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonSettings.BorderStyleLeft = BorderStyles.Empty;
			this.buttonSettings.BorderStyleRight = BorderStyles.Empty;
			this.buttonSettings.BottomColorGradient = Color.Empty;
			this.buttonSettings.Checked = false;
			this.buttonSettings.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonSettings.Description = "";
			this.buttonSettings.DisabledIcon = null;
			this.buttonSettings.Dock = DockStyle.Right;
			this.buttonSettings.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonSettings.Icon = null;
			this.buttonSettings.IconMouseDown = null;
			this.buttonSettings.IconMouseOver = null;
			this.buttonSettings.Id = null;
			this.buttonSettings.IgnoreSkin = false;
			this.buttonSettings.Location = new Point(347, 0);
			this.buttonSettings.Name = "m_buttonSettings";
			this.buttonSettings.OneLine = false;
			this.buttonSettings.Orientation = Orientation.Horizontal;
			this.buttonSettings.ShowDialogIndicator = false;
			this.buttonSettings.ShowMenuIndicator = false;
			this.buttonSettings.ShowSettingsIndicator = false;
			this.buttonSettings.Size = new System.Drawing.Size(80, 84);
			this.buttonSettings.Style = ButtonStyles.Flat;
			this.buttonSettings.TabIndex = 5;
			this.buttonSettings.Text = "Settings...";
			this.buttonSettings.TextAlign = ContentAlignment.BottomCenter;
			this.buttonSettings.TextAntiAlias = false;
			this.buttonSettings.TextOffset = 0;
			this.buttonSettings.UseOverline = false;
			this.buttonSettings.UseRightLine = false;
			this.buttonSettings.UseVisualStyleBackColor = false;
			this.buttonSettings.Click += this.OnSettingsClick;
			// 
			// advancedPanel2
			// 
			this.panelDialogButtons.Advanced3DBorder = false;
			this.panelDialogButtons.BackColor = Color.Transparent;
			this.panelDialogButtons.BackColorGradient = Color.White;
			this.panelDialogButtons.BottomBorder = false;
			this.panelDialogButtons.Controls.Add(this.buttonCancel);
			this.panelDialogButtons.Controls.Add(this.buttonOpen);
			this.panelDialogButtons.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.panelDialogButtons.Dock = DockStyle.Right;
			this.panelDialogButtons.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.panelDialogButtons.Location = new Point(1103, 0);
			this.panelDialogButtons.Name = "advancedPanel2";
			this.panelDialogButtons.NeedPaintDeepness = false;
			this.panelDialogButtons.Size = new System.Drawing.Size(148, 84);
			this.panelDialogButtons.TabIndex = 14;
			this.panelDialogButtons.TopBorder = false;
			this.panelDialogButtons.UseGradient = false;
			this.panelDialogButtons.IsCurrent = false;
			this.panelDialogButtons.IgnoreSkin = false;
			// 
			// m_buttonCancel
			// 
			this.buttonCancel.ActiveTextColor = false;
			this.buttonCancel.AdvancedMode = false;
			this.buttonCancel.AutoCheck = false;
			this.buttonCancel.AutoScaleIcon = false;
			this.buttonCancel.BackColor = Color.Transparent;
			this.buttonCancel.BackColorGradient = Color.White;
			this.buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonCancel.BorderStyleLeft = BorderStyles.Empty;
			this.buttonCancel.BorderStyleRight = BorderStyles.Empty;
			this.buttonCancel.BottomColorGradient = Color.Empty;
			this.buttonCancel.Checked = false;
			this.buttonCancel.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonCancel.Description = "";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.DisabledIcon = null;
			this.buttonCancel.Dock = DockStyle.Right;
			this.buttonCancel.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonCancel.Icon = null;
			this.buttonCancel.IconMouseDown = null;
			this.buttonCancel.IconMouseOver = null;
			this.buttonCancel.Id = null;
			this.buttonCancel.IgnoreSkin = false;
			this.buttonCancel.Location = new Point(0, 0);
			this.buttonCancel.Name = "m_buttonCancel";
			this.buttonCancel.OneLine = false;
			this.buttonCancel.Orientation = Orientation.Horizontal;
			this.buttonCancel.ShowDialogIndicator = false;
			this.buttonCancel.ShowMenuIndicator = false;
			this.buttonCancel.ShowSettingsIndicator = false;
			this.buttonCancel.Size = new System.Drawing.Size(74, 84);
			this.buttonCancel.Style = ButtonStyles.Flat;
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			this.buttonCancel.TextAntiAlias = false;
			this.buttonCancel.TextOffset = 0;
			this.buttonCancel.UseOverline = false;
			this.buttonCancel.UseRightLine = false;
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += this.OnCancelButtonClick;
			// 
			// m_buttonOpen
			// 
			this.buttonOpen.ActiveTextColor = false;
			this.buttonOpen.AdvancedMode = false;
			this.buttonOpen.AutoCheck = false;
			this.buttonOpen.AutoScaleIcon = false;
			this.buttonOpen.BackColor = Color.Transparent;
			this.buttonOpen.BackColorGradient = Color.White;
			this.buttonOpen.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonOpen.BorderStyleLeft = BorderStyles.Empty;
			this.buttonOpen.BorderStyleRight = BorderStyles.Empty;
			this.buttonOpen.BottomColorGradient = Color.Empty;
			this.buttonOpen.Checked = false;
			this.buttonOpen.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonOpen.Description = "";
			this.buttonOpen.DialogResult = DialogResult.OK;
			this.buttonOpen.DisabledIcon = null;
			this.buttonOpen.Dock = DockStyle.Right;
			this.buttonOpen.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonOpen.Icon = null;
			this.buttonOpen.IconMouseDown = null;
			this.buttonOpen.IconMouseOver = null;
			this.buttonOpen.Id = null;
			this.buttonOpen.IgnoreSkin = false;
			this.buttonOpen.Location = new Point(74, 0);
			this.buttonOpen.Name = "m_buttonOpen";
			this.buttonOpen.OneLine = false;
			this.buttonOpen.Orientation = Orientation.Horizontal;
			this.buttonOpen.ShowDialogIndicator = false;
			this.buttonOpen.ShowMenuIndicator = false;
			this.buttonOpen.ShowSettingsIndicator = false;
			this.buttonOpen.Size = new System.Drawing.Size(74, 84);
			this.buttonOpen.Style = ButtonStyles.Flat;
			this.buttonOpen.TabIndex = 0;
			this.buttonOpen.Text = "OK";
			this.buttonOpen.TextAlign = ContentAlignment.BottomCenter;
			this.buttonOpen.TextAntiAlias = false;
			this.buttonOpen.TextOffset = 0;
			this.buttonOpen.UseOverline = false;
			this.buttonOpen.UseRightLine = false;
			this.buttonOpen.UseVisualStyleBackColor = false;
			// 
			// m_labelDrametroImprovementActionFeedback
			// 
			this.labelImprovementActionFeedback.AutoSize = true;
			this.labelImprovementActionFeedback.Location = new Point(17, 19);
			this.labelImprovementActionFeedback.Name = "m_labelDrametroImprovementActionFeedback";
			this.labelImprovementActionFeedback.Size = new System.Drawing.Size(0, 13);
			this.labelImprovementActionFeedback.TabIndex = 13;

			// 
			// m_tabPageObjects
			// 
			this.objectsTab.AutoScroll = true;
			this.objectsTab.Controls.Add(this.objectListView);
			this.objectsTab.Controls.Add(this.splitterExtendedInfo);
			this.objectsTab.Controls.Add(this.panelExtendedInfo);
			this.objectsTab.Location = new Point(4, 44);
			this.objectsTab.Name = "m_tabPageObjects";
			this.objectsTab.Size = new System.Drawing.Size(1243, 557);
			this.objectsTab.TabIndex = 0;
			this.objectsTab.Text = "Objects";
			// 
			// m_objectListView
			// 
			this.objectListView.AllowDrop = true;
			this.objectListView.Dock = DockStyle.Fill;
			this.objectListView.IntegrationMode = false;
			this.objectListView.IntegrationToolMode = false;
			this.objectListView.Location = new Point(0, 0);
			this.objectListView.IsIdmSelected = false;
			this.objectListView.Name = "m_objectListView";
			this.objectListView.ShowPolygonsCount = false;
			this.objectListView.Size = new System.Drawing.Size(767, 557);
			this.objectListView.TabIndex = 0;
			this.objectListView.CellValueChanged += this.OnCellValueChanged;
			this.objectListView.SelectedIndexChanged += this.OnObjectSelectionChanged;
			this.objectListView.DoubleClick += this.OnObjectDoubleClick;
			this.objectListView.BackButtonClick += this.OnBackButtonClick;
			this.objectListView.LandingControlItemClick += this.OnLandingItemClick;
			this.objectListView.PriceDoubleClick += this.OnPriceDoubleClick;
			this.objectListView.ButtonExportPriceClick += this.OnExportPriceClick;
			this.objectListView.ButtonImportPriceClick += this.OnImportPriceClick;
			this.objectListView.ButtonExtendedInfoClick += this.OnExtendedInfoClick;
			this.objectListView.ItemDrag += this.OnItemDrag;
			this.objectListView.DragOver += this.OnObjectListDragOver;
			this.objectListView.DragDrop += this.OnObjectListDragDrop;
			this.objectListView.ContextMenuStrip = this.mainContextMenu;
			// 
			//m_splitterExtendedInfo
			// 
			this.splitterExtendedInfo.BorderStyle = BorderStyle.Fixed3D;
			this.splitterExtendedInfo.Dock = DockStyle.Right;
			this.splitterExtendedInfo.Location = new Point(767, 0);
			this.splitterExtendedInfo.Name = "m_splitterExtendedInfo";
			this.splitterExtendedInfo.Size = new System.Drawing.Size(6, 557);
			this.splitterExtendedInfo.TabIndex = 1;
			this.splitterExtendedInfo.TabStop = false;
			this.splitterExtendedInfo.Visible = false;
			// 
			// m_panelExtendedInfo
			// 
			this.panelExtendedInfo.Dock = DockStyle.Right;
			this.panelExtendedInfo.Location = new Point(773, 0);
			this.panelExtendedInfo.Name = "m_panelExtendedInfo";
			this.panelExtendedInfo.Size = new System.Drawing.Size(470, 557);
			this.panelExtendedInfo.TabIndex = 2;
			this.panelExtendedInfo.Visible = false;
			// 
			// m_tabPageObjectSets
			// 
			this.objectSetsTab.AutoScroll = true;
			this.objectSetsTab.Controls.Add(this.panelObjectSets);
			this.objectSetsTab.Controls.Add(this.splitterObjectSet);
			this.objectSetsTab.Controls.Add(this.panelLightObjectBrowser);
			this.objectSetsTab.Location = new Point(4, 44);
			this.objectSetsTab.Name = "m_tabPageObjectSets";
			this.objectSetsTab.Size = new System.Drawing.Size(1243, 557);
			this.objectSetsTab.TabIndex = 0;
			this.objectSetsTab.Text = "Object sets";
			// 
			// m_tabPageIDMTools
			// 
			this.idmToolsTab.AutoScroll = true;
			this.idmToolsTab.Location = new Point(4, 44);
			this.idmToolsTab.Name = "m_tabPageIDMTools";
			this.idmToolsTab.Size = new System.Drawing.Size(1243, 557);
			this.idmToolsTab.TabIndex = 0;
			this.idmToolsTab.Text = "IDM Tools";
			// 
			// m_panelObjectSets
			// 
			this.panelObjectSets.Dock = DockStyle.Fill;
			this.panelObjectSets.Location = new Point(0, 0);
			this.panelObjectSets.Name = "m_panelObjectSets";
			this.panelObjectSets.Size = new System.Drawing.Size(594, 557);
			this.panelObjectSets.TabIndex = 2;
			// 
			// m_splitterObjectSet
			// 
			this.splitterObjectSet.BorderStyle = BorderStyle.Fixed3D;
			this.splitterObjectSet.Dock = DockStyle.Right;
			this.splitterObjectSet.Location = new Point(594, 0);
			this.splitterObjectSet.Name = "m_splitterObjectSet";
			this.splitterObjectSet.Size = new System.Drawing.Size(6, 557);
			this.splitterObjectSet.TabIndex = 1;
			this.splitterObjectSet.TabStop = false;
			this.splitterObjectSet.Visible = false;
			// 
			//m_panelLightObjectBrowser
			// 
			this.panelLightObjectBrowser.Controls.Add(this.panelTopLightObjectBrowser);
			this.panelLightObjectBrowser.Dock = DockStyle.Right;
			this.panelLightObjectBrowser.Location = new Point(600, 0);
			this.panelLightObjectBrowser.Name = "m_panelLightObjectBrowser";
			this.panelLightObjectBrowser.Size = new System.Drawing.Size(643, 557);
			this.panelLightObjectBrowser.TabIndex = 2;
			this.panelLightObjectBrowser.Visible = false;
			// 
			//m_panelTopLightObjectBrowser
			// 
			this.panelTopLightObjectBrowser.Controls.Add(this.buttonCloseObjectBrowser);
			this.panelTopLightObjectBrowser.Dock = DockStyle.Top;
			this.panelTopLightObjectBrowser.Location = new Point(0, 0);
			this.panelTopLightObjectBrowser.Name = "m_panelTopLightObjectBrowser";
			this.panelTopLightObjectBrowser.Size = new System.Drawing.Size(643, 28);
			this.panelTopLightObjectBrowser.TabIndex = 1;
			// 
			// m_buttonCloseObjectBrowser
			// 
			this.buttonCloseObjectBrowser.ActiveTextColor = false;
			this.buttonCloseObjectBrowser.AdvancedMode = false;
			this.buttonCloseObjectBrowser.AutoCheck = false;
			this.buttonCloseObjectBrowser.AutoScaleIcon = false;
			this.buttonCloseObjectBrowser.BackColor = Color.Transparent;
			this.buttonCloseObjectBrowser.BackColorGradient = Color.White;
			this.buttonCloseObjectBrowser.BackgroundImageLayout = ImageLayout.Stretch;
			this.buttonCloseObjectBrowser.BorderStyleLeft = BorderStyles.Empty;
			this.buttonCloseObjectBrowser.BorderStyleRight = BorderStyles.Empty;
			this.buttonCloseObjectBrowser.BottomColorGradient = Color.Empty;
			this.buttonCloseObjectBrowser.Checked = false;
			this.buttonCloseObjectBrowser.DarkShadeColor = Color.FromArgb(((byte) (168)), ((byte) (155)), ((byte) (140)));
			this.buttonCloseObjectBrowser.Description = "Close";
			this.buttonCloseObjectBrowser.DisabledIcon = null;
			this.buttonCloseObjectBrowser.Dock = DockStyle.Left;
			this.buttonCloseObjectBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.buttonCloseObjectBrowser.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.buttonCloseObjectBrowser.Icon = null;
			this.buttonCloseObjectBrowser.IconMouseDown = null;
			this.buttonCloseObjectBrowser.IconMouseOver = null;
			this.buttonCloseObjectBrowser.Id = null;
			this.buttonCloseObjectBrowser.IgnoreSkin = false;
			this.buttonCloseObjectBrowser.Location = new Point(0, 0);
			this.buttonCloseObjectBrowser.Name = "m_buttonCloseObjectBrowser";
			this.buttonCloseObjectBrowser.OneLine = false;
			this.buttonCloseObjectBrowser.Orientation = Orientation.Horizontal;
			this.buttonCloseObjectBrowser.ShowDialogIndicator = false;
			this.buttonCloseObjectBrowser.ShowMenuIndicator = false;
			this.buttonCloseObjectBrowser.ShowSettingsIndicator = false;
			this.buttonCloseObjectBrowser.Size = new System.Drawing.Size(32, 28);
			this.buttonCloseObjectBrowser.Style = ButtonStyles.Flat;
			this.buttonCloseObjectBrowser.TabIndex = 15;
			this.buttonCloseObjectBrowser.TextAntiAlias = false;
			this.buttonCloseObjectBrowser.TextOffset = 0;
			this.buttonCloseObjectBrowser.UseOverline = false;
			this.buttonCloseObjectBrowser.UseRightLine = false;
			this.buttonCloseObjectBrowser.UseVisualStyleBackColor = false;
			this.buttonCloseObjectBrowser.Click += this.OnCloseObjectBrowserClick;
			// 
			//m_tabControlMain
			// 
			this.mainTabs.ActiveBackgroundColor = Color.FromArgb(((byte) (250)), ((byte) (250)), ((byte) (250)));
			this.mainTabs.BackColorGradient = Color.White;
			this.mainTabs.BackColorGradientSelected = Color.White;
			this.mainTabs.BoldFont = false;
			this.mainTabs.ControlColor = Color.FromArgb(((byte) (250)), ((byte) (250)), ((byte) (250)));
			this.mainTabs.Controls.Add(this.objectsTab);
			this.mainTabs.Controls.Add(this.objectSetsTab);
			this.mainTabs.Controls.Add(this.priteZa360Tab);
			this.mainTabs.Controls.Add(this.sketchupTab);
			this.mainTabs.Controls.Add(this.picturesTab);
			this.mainTabs.Controls.Add(this.idmToolsTab);
			this.mainTabs.Dock = DockStyle.Fill;
			this.mainTabs.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.mainTabs.ForeColorGradient = Color.FromArgb(((byte) (233)), ((byte) (229)), ((byte) (224)));
			this.mainTabs.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			this.mainTabs.HotTrack = true;
			this.mainTabs.ItemSize = new Size(200, 40);
			this.mainTabs.LeftActiveLine = false;
			this.mainTabs.LeftBorder = false;
			this.mainTabs.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			this.mainTabs.LineStatusColor = Color.FromArgb(213, 213, 213);
			this.mainTabs.Location = new Point(308, 0);
			this.mainTabs.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			this.mainTabs.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			this.mainTabs.Name = "m_tabControlMain";
			this.mainTabs.Padding = new Point(65, 3);
			this.mainTabs.SelectedIndex = 0;
			this.mainTabs.Size = new System.Drawing.Size(1251, 605);
			this.mainTabs.SizeMode = TabSizeMode.Fixed;
			this.mainTabs.Style = AdvancedTabControlStyle.Style1;
			this.mainTabs.TabButtonBackColor = Color.FromArgb(((byte) (235)), ((byte) (235)), ((byte) (235)));
			this.mainTabs.TabIndex = 0;
			this.mainTabs.TextColor = Color.FromArgb(((byte) (0)), ((byte) (0)), ((byte) (0)));
			this.mainTabs.SelectedIndexChanged += this.OnMainTabChanged;
			// 
			//m_tabPagePriteZa360
			// 
			this.priteZa360Tab.BackColor = SystemColors.Control;
			this.priteZa360Tab.Controls.Add(this.priteza360WebBrowser);
			this.priteZa360Tab.Location = new Point(4, 44);
			this.priteZa360Tab.Name = "m_tabPagePriteZa360";
			this.priteZa360Tab.Padding = new System.Windows.Forms.Padding(3);
			this.priteZa360Tab.Size = new System.Drawing.Size(1243, 557);
			this.priteZa360Tab.TabIndex = 2;
			this.priteZa360Tab.Text = "PriteZa 360";
			// 
			//m_priteza360WebBrowser
			// 
			this.priteza360WebBrowser.AllowFillBasicCustomerInfo = true;
			this.priteza360WebBrowser.AllowOpenSharedElements = true;
			this.priteza360WebBrowser.CurrentSharedElementID = null;
			this.priteza360WebBrowser.CurrentViewerType = null;
			this.priteza360WebBrowser.DefaultHomePage = "Home";
			this.priteza360WebBrowser.Dock = DockStyle.Fill;
			this.priteza360WebBrowser.IsLogged = false;
			this.priteza360WebBrowser.Location = new Point(3, 3);
			this.priteza360WebBrowser.Name = "m_priteza360WebBrowser";
			this.priteza360WebBrowser.Size = new System.Drawing.Size(1237, 551);
			this.priteza360WebBrowser.TabIndex = 0;
			// 
			//m_tabPageSketchup3dwarehouse
			// 
			this.sketchupTab.BackColor = SystemColors.Control;
			this.sketchupTab.Controls.Add(this.sketchupWebBrowser);
			this.sketchupTab.Location = new Point(4, 44);
			this.sketchupTab.Name = "m_tabPageSketchup3dwarehouse";
			this.sketchupTab.Padding = new System.Windows.Forms.Padding(3);
			this.sketchupTab.Size = new System.Drawing.Size(1243, 557);
			this.sketchupTab.TabIndex = 2;
			this.sketchupTab.Text = "Sketchup 3D Warehouse";
			// 
			//m_sketchupWebBrowser
			// 
			this.sketchupWebBrowser.CurrentViewerModelID = null;
			this.sketchupWebBrowser.Dock = DockStyle.Fill;
			this.sketchupWebBrowser.HomeUrl = null;
			this.sketchupWebBrowser.Location = new Point(3, 3);
			this.sketchupWebBrowser.Name = "m_sketchupWebBrowser";
			this.sketchupWebBrowser.Size = new System.Drawing.Size(1237, 551);
			this.sketchupWebBrowser.TabIndex = 0;
			// 
			// m_tabPagePictures
			// 
			this.picturesTab.Controls.Add(this.sanitaryPicturesViewer);
			this.picturesTab.Location = new Point(4, 44);
			this.picturesTab.Name = "m_tabPagePictures";
			this.picturesTab.Size = new System.Drawing.Size(1243, 557);
			this.picturesTab.TabIndex = 1;
			this.picturesTab.Text = "Pictures";
			this.picturesTab.UseVisualStyleBackColor = true;
			// 
			// m_sanitaryPicturesViewer
			// 
			this.sanitaryPicturesViewer.Dock = DockStyle.Fill;
			this.sanitaryPicturesViewer.Location = new Point(0, 0);
			this.sanitaryPicturesViewer.Margin = new System.Windows.Forms.Padding(0);
			this.sanitaryPicturesViewer.Name = "m_sanitaryPicturesViewer";
			this.sanitaryPicturesViewer.Size = new System.Drawing.Size(1243, 557);
			this.sanitaryPicturesViewer.TabIndex = 0;
			// 
			// m_contextMenuMainView
			// 
			this.mainContextMenu.Items.AddRange(new ToolStripItem[]
				{this.menuItemAddObject, this.menuItemAddToBasket, this.menuItemAddToFavorites, this.menuItemSeparatorCopyPaste, this.menuItemCopy, this.menuItemPaste, this.menuItemDelete, this.menuItemSeparatorProperties, this.menuItemSnapping, this.menuItemExportToFile, this.menuItemPublishToPriteZa360, this.menuItemExportToFileSeparator, this.menuItemCreateSet, this.menuItemPrintQrCode, this.menuItemEditDrametroInfo, this.menuItemEditIdmFrontDivision, this.menuItemCopyIdmFrontDivision, this.menuItemPasteIdmFrontDivision, this.menuItemProperties});
			this.mainContextMenu.Name = "m_contextMenuMainView";
			this.mainContextMenu.Size = new Size(196, 352);
			this.mainContextMenu.Opening += this.OnMainContextMenuOpening;
			// 
			// m_menuItemAddObject
			// 
			this.menuItemAddObject.Name = "m_menuItemAddObject";
			this.menuItemAddObject.Size = new Size(195, 22);
			this.menuItemAddObject.Text = "Add Object ...";
			this.menuItemAddObject.Click += this.OnAddObjectClick;
			// 
			// m_menuItemAddToBasket
			// 
			this.menuItemAddToBasket.Name = "m_menuItemAddToBasket";
			this.menuItemAddToBasket.Size = new Size(195, 22);
			this.menuItemAddToBasket.Text = "Add to Basket";
			this.menuItemAddToBasket.Click += this.OnAddToBasketClick;
			// 
			// m_menuItemAddToFavorites
			// 
			this.menuItemAddToFavorites.Name = "m_menuItemAddToFavorites";
			this.menuItemAddToFavorites.Size = new Size(195, 22);
			this.menuItemAddToFavorites.Text = "Add to Favorites";
			this.menuItemAddToFavorites.Click += this.OnAddToFavoritesClick;
			// 
			// m_menuItemSeparatorCopyPaste
			// 
			this.menuItemSeparatorCopyPaste.Name = "m_menuItemSeparatorCopyPaste";
			this.menuItemSeparatorCopyPaste.Size = new System.Drawing.Size(192, 6);
			// 
			// m_menuItemCopy
			// 
			this.menuItemCopy.Name = "m_menuItemCopy";
			this.menuItemCopy.Size = new System.Drawing.Size(195, 22);
			this.menuItemCopy.Text = "Copy";
			this.menuItemCopy.Click += this.OnCopyClick;
			// 
			// m_menuItemPaste
			// 
			this.menuItemPaste.Name = "m_menuItemPaste";
			this.menuItemPaste.Size = new Size(195, 22);
			this.menuItemPaste.Text = "Paste";
			this.menuItemPaste.Click += this.OnPasteClick;
			// 
			// m_menuItemDelete
			// 
			this.menuItemDelete.Name = "m_menuItemDelete";
			this.menuItemDelete.Size = new Size(195, 22);
			this.menuItemDelete.Text = "Delete";
			this.menuItemDelete.Click += this.OnDeleteClick;
			// 
			// m_menuItemSeparatorPropertie
			// 
			this.menuItemSeparatorProperties.Name = "m_menuItemSeparatorPropertie";
			this.menuItemSeparatorProperties.Size = new System.Drawing.Size(192, 6);
			// 
			// m_menuItemSnapping
			// 
			this.menuItemSnapping.Name = "m_menuItemSnapping";
			this.menuItemSnapping.Size = new Size(195, 22);
			this.menuItemSnapping.Text = "Add snapping point";
			this.menuItemSnapping.Click += this.OnAddSnappingPointClick;
			// 
			// m_menuItemExportToFile
			// 
			this.menuItemExportToFile.Name = "m_menuItemExportToFile";
			this.menuItemExportToFile.Size = new Size(195, 22);
			this.menuItemExportToFile.Text = "Export to file ...";
			this.menuItemExportToFile.Click += this.OnExportToFileClick;
			// 
			// m_menuItemPublishToPriteZa360
			// 
			this.menuItemPublishToPriteZa360.Name = "m_menuItemPublishToPriteZa360";
			this.menuItemPublishToPriteZa360.Size = new Size(195, 22);
			this.menuItemPublishToPriteZa360.Text = "Publish to PriteZa 360";
			this.menuItemPublishToPriteZa360.Click += this.OnPublishToPriteZa360Click;
			// 
			// m_menuItemExportToFileSeparator
			// 
			this.menuItemExportToFileSeparator.Name = "m_menuItemExportToFileSeparator";
			this.menuItemExportToFileSeparator.Size = new System.Drawing.Size(192, 6);
			// 
			// m_menuItemPrintQrCode
			// 
			this.menuItemPrintQrCode.Name = "m_menuItemPrintQrCode";
			this.menuItemPrintQrCode.Size = new Size(195, 22);
			this.menuItemPrintQrCode.Text = "Print QR code...";
			this.menuItemPrintQrCode.Click += this.OnPrintQrCodeDbClick;
			// 
			// m_menuItemCreateSet
			// 
			this.menuItemCreateSet.Name = "m_menuItemCreateSet";
			this.menuItemCreateSet.Size = new Size(195, 22);
			this.menuItemCreateSet.Text = "Create set";
			this.menuItemCreateSet.Click += this.OnCreateSetClick;
			// 
			// m_menuItemEditDrametroInfo
			// 
			this.menuItemEditDrametroInfo.Name = "m_menuItemEditDrametroInfo";
			this.menuItemEditDrametroInfo.Size = new Size(195, 22);
			this.menuItemEditDrametroInfo.Text = "Edit Drametro info";
			this.menuItemEditDrametroInfo.Click += this.OnEditDrametroInfoClick;
			// 
			// m_menuItemEditIDMFrontDivision
			// 
			this.menuItemEditIdmFrontDivision.Name = "m_menuItemEditIDMFrontDivision";
			this.menuItemEditIdmFrontDivision.Size = new Size(195, 22);
			this.menuItemEditIdmFrontDivision.Text = "Edit IDM Front Division";
			this.menuItemEditIdmFrontDivision.Click += this.OnEditIdmFrontDivisionClick;
			// 
			// m_menuItemCopyIDMFrontDivision
			// 
			this.menuItemCopyIdmFrontDivision.Name = "m_menuItemCopyIDMFrontDivision";
			this.menuItemCopyIdmFrontDivision.Size = new Size(195, 22);
			this.menuItemCopyIdmFrontDivision.Text = "Copy Front Division";
			this.menuItemCopyIdmFrontDivision.Click += this.OnCopyFrontDivisionClick;
			// 
			// m_menuItemPasteIDMFrontDivision
			// 
			this.menuItemPasteIdmFrontDivision.Name = "m_menuItemPasteIDMFrontDivision";
			this.menuItemPasteIdmFrontDivision.Size = new Size(195, 22);
			this.menuItemPasteIdmFrontDivision.Text = "Paste Front Division";
			this.menuItemPasteIdmFrontDivision.Click += this.OnPasteFrontDivisionClick;
			// 
			// m_menuItemProperties
			// 
			this.menuItemProperties.Name = "m_menuItemProperties";
			this.menuItemProperties.Size = new Size(195, 22);
			this.menuItemProperties.Text = "Properties";
			this.menuItemProperties.Click += this.OnPropertiesClick;
			// 
			// m_contextMenuDatabase
			// 
			this.databaseContextMenu.Items.AddRange(new ToolStripItem[]
				{this.menuItemDatabaseAddObject, this.menuItemDatabaseAddSeries, this.menuItemDatabaseAddSeriesToFavorites, this.menuItemCreateSets, this.menuItemDatabaseGetLastPrices, this.menuItemExportDatabaseToFile, this.menuItemImportDatabaseFromFile, this.menuItemCreateDatabaseSingleSetup, this.menuItemDatabaseSeparator1, this.menuItemDeleteFromFavorites, this.menuItemCollapseAll, this.menuItemSeparatorCollapseExpand, this.menuItemDatabaseDeleteSeries, this.menuItemDatabasePaste, this.menuItemDatabaseSeparator2, this.menuItemPictureGenerator, this.menuItemPrintQrCodeDb, this.menuItemSeparatorPictureGenerator, this.menuItemUninstallDatabase, this.menuItemGetLatestVersion, this.menuItemSynchronizeNetworkDatabase, this.menuItemDatabaseProperties});
			this.databaseContextMenu.Name = "m_contextMenuDatabase";
			this.databaseContextMenu.Size = new Size(201, 424);
			this.databaseContextMenu.Opening += this.OnDatabaseContextMenuOpening;
			// 
			// m_menuItemDatabaseAddObject
			// 
			this.menuItemDatabaseAddObject.Name = "m_menuItemDatabaseAddObject";
			this.menuItemDatabaseAddObject.Size = new Size(200, 22);
			this.menuItemDatabaseAddObject.Text = "Add Object ...";
			this.menuItemDatabaseAddObject.Click += this.OnAddObjectClick;
			// 
			// m_menuItemDatabaseAddSeries
			// 
			this.menuItemDatabaseAddSeries.Name = "m_menuItemDatabaseAddSeries";
			this.menuItemDatabaseAddSeries.Size = new Size(200, 22);
			this.menuItemDatabaseAddSeries.Text = "Add Series ...";
			this.menuItemDatabaseAddSeries.Click += this.OnAddSeriesClick;
			// 
			// m_menuItemDatabaseAddSeriesToFavorites
			// 
			this.menuItemDatabaseAddSeriesToFavorites.Name = "m_menuItemDatabaseAddSeriesToFavorites";
			this.menuItemDatabaseAddSeriesToFavorites.Size = new Size(200, 22);
			this.menuItemDatabaseAddSeriesToFavorites.Text = "Add to Favorites";
			this.menuItemDatabaseAddSeriesToFavorites.Click += this.OnAddSeriesToFavoritesClick;
			// 
			// m_menuItemCreateSets
			// 
			this.menuItemCreateSets.Name = "m_menuItemCreateSets";
			this.menuItemCreateSets.Size = new Size(200, 22);
			this.menuItemCreateSets.Text = "Create sets";
			this.menuItemCreateSets.Click += this.OnCreateSetsClick;
			// 
			// m_menuItemDatabaseGetLastPrices
			// 
			this.menuItemDatabaseGetLastPrices.Name = "m_menuItemDatabaseGetLastPrices";
			this.menuItemDatabaseGetLastPrices.Size = new Size(200, 22);
			this.menuItemDatabaseGetLastPrices.Text = "Get last prices";
			this.menuItemDatabaseGetLastPrices.Click += this.OnGetLastPricesClick;
			// 
			// m_menuItemExportDatabaseToFile
			// 
			this.menuItemExportDatabaseToFile.Name = "m_menuItemExportDatabaseToFile";
			this.menuItemExportDatabaseToFile.Size = new Size(200, 22);
			this.menuItemExportDatabaseToFile.Text = "Export to file ...";
			this.menuItemExportDatabaseToFile.Click += this.OnExportDatabaseClick;
			// 
			// m_menuItemImportDatabaseFromFile
			// 
			this.menuItemImportDatabaseFromFile.Name = "m_menuItemImportDatabaseFromFile";
			this.menuItemImportDatabaseFromFile.Size = new Size(200, 22);
			this.menuItemImportDatabaseFromFile.Text = "Import from file ...";
			this.menuItemImportDatabaseFromFile.Click += this.OnImportDatabaseClick;
			// 
			// m_menuItemCreateDatabaseSingleSetup
			// 
			this.menuItemCreateDatabaseSingleSetup.Name = "m_menuItemCreateDatabaseSingleSetup";
			this.menuItemCreateDatabaseSingleSetup.Size = new Size(200, 22);
			this.menuItemCreateDatabaseSingleSetup.Text = "Create Database Setup ...";
			this.menuItemCreateDatabaseSingleSetup.Click += this.OnCreateDatabaseSetupClick;
			// 
			// m_menuItemdatabaseSeparator1
			// 
			this.menuItemDatabaseSeparator1.Name = "m_menuItemdatabaseSeparator1";
			this.menuItemDatabaseSeparator1.Size = new System.Drawing.Size(197, 6);
			// 
			// m_menuItemDeleteFromFavorites
			// 
			this.menuItemDeleteFromFavorites.Name = "m_menuItemDeleteFromFavorites";
			this.menuItemDeleteFromFavorites.Size = new Size(200, 22);
			this.menuItemDeleteFromFavorites.Text = "Remove from Favorites";
			this.menuItemDeleteFromFavorites.Click += this.OnRemoveFromFavoritesClick;
			// 
			// m_menuItemCollapseAll
			// 
			this.menuItemCollapseAll.Name = "m_menuItemCollapseAll";
			this.menuItemCollapseAll.Size = new Size(200, 22);
			this.menuItemCollapseAll.Text = "Collapse All";
			this.menuItemCollapseAll.Click += this.OnCollapseAllClick;
			// 
			// m_menuItemSeparatorCollapseExpand
			// 
			this.menuItemSeparatorCollapseExpand.Name = "m_menuItemSeparatorCollapseExpand";
			this.menuItemSeparatorCollapseExpand.Size = new System.Drawing.Size(197, 6);
			// 
			// m_menuItemDatabaseDeleteSeries
			// 
			this.menuItemDatabaseDeleteSeries.Name = "m_menuItemDatabaseDeleteSeries";
			this.menuItemDatabaseDeleteSeries.Size = new Size(200, 22);
			this.menuItemDatabaseDeleteSeries.Text = "Delete Series ...";
			this.menuItemDatabaseDeleteSeries.Click += this.OnDeleteSeriesClick;
			// 
			// m_menuItemDatabasePaste
			// 
			this.menuItemDatabasePaste.Name = "m_menuItemDatabasePaste";
			this.menuItemDatabasePaste.Size = new Size(200, 22);
			this.menuItemDatabasePaste.Text = "Paste";
			this.menuItemDatabasePaste.Click += this.OnDatabasePasteClick;
			// 
			// m_menuItemdatabaseSeparator2
			// 
			this.menuItemDatabaseSeparator2.Name = "m_menuItemdatabaseSeparator2";
			this.menuItemDatabaseSeparator2.Size = new System.Drawing.Size(197, 6);
			// 
			// m_menuItemPictureGenerator
			// 
			this.menuItemPictureGenerator.Name = "m_menuItemPictureGenerator";
			this.menuItemPictureGenerator.Size = new Size(200, 22);
			this.menuItemPictureGenerator.Text = "Generate Pictures ...";
			this.menuItemPictureGenerator.Click += this.OnGeneratePicturesClick;
			// 
			// m_menuItemPrintQrCodeDb
			// 
			this.menuItemPrintQrCodeDb.Name = "m_menuItemPrintQrCodeDb";
			this.menuItemPrintQrCodeDb.Size = new Size(200, 22);
			this.menuItemPrintQrCodeDb.Text = "Print QR code...";
			this.menuItemPrintQrCodeDb.Click += this.OnPrintQrCodeDbClick;
			// 
			// m_menuItemSeparatorPictureGenerator
			// 
			this.menuItemSeparatorPictureGenerator.Name = "m_menuItemSeparatorPictureGenerator";
			this.menuItemSeparatorPictureGenerator.Size = new System.Drawing.Size(197, 6);
			// 
			// m_menuItemUninstallDatabase
			// 
			this.menuItemUninstallDatabase.Name = "m_menuItemUninstallDatabase";
			this.menuItemUninstallDatabase.Size = new Size(200, 22);
			this.menuItemUninstallDatabase.Text = "Uninstall database";
			this.menuItemUninstallDatabase.Click += this.OnUninstallDatabaseClick;
			// 
			// m_menuItemGetLatestVersion
			// 
			this.menuItemGetLatestVersion.Name = "m_menuItemGetLatestVersion";
			this.menuItemGetLatestVersion.Size = new Size(200, 22);
			this.menuItemGetLatestVersion.Text = "Get Latest Version ...";
			this.menuItemGetLatestVersion.Click += this.OnGetLatestVersionClick;
			// 
			// m_menuItemSynchronizeNetworkDatabase
			// 
			this.menuItemSynchronizeNetworkDatabase.Name = "m_menuItemSynchronizeNetworkDatabase";
			this.menuItemSynchronizeNetworkDatabase.Size = new Size(200, 22);
			this.menuItemSynchronizeNetworkDatabase.Text = "Synchronize database ...";
			this.menuItemSynchronizeNetworkDatabase.Click += this.OnSynchronizeDatabaseClick;
			// 
			// m_menuItemDatabaseProperties
			// 
			this.menuItemDatabaseProperties.Name = "m_menuItemDatabaseProperties";
			this.menuItemDatabaseProperties.Size = new Size(200, 22);
			this.menuItemDatabaseProperties.Text = "Properties ...";
			this.menuItemDatabaseProperties.Click += this.OnDatabasePropertiesClick;
			#endregion
			
			// 
			//SanitaryBrowserForm
			// 
			this.AcceptButton = this.buttonOpen;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1559, 689);
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.mainTabs);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.splitterMain);
			this.Controls.Add(this.panelNavigator);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.MinimumSize = new System.Drawing.Size(500, 600);
			this.Name = "SanitaryBrowserForm";
			this.Text = "Sanitary Browser";

			this.panelNavigator.ResumeLayout(false);
			this.panelTree.ResumeLayout(false);
			this.navigatorTabs.ResumeLayout(false);
			this.databaseTab.ResumeLayout(false);
			this.favoritesTab.ResumeLayout(false);
			this.panelTreeFavorites.ResumeLayout(false);
			this.searchTab.ResumeLayout(false);
			this.panelPreviewObject.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.panelStatus.ResumeLayout(false);
			this.panelDebugButtons.ResumeLayout(false);
			this.panelSettings.ResumeLayout(false);
			this.panelDialogButtons.ResumeLayout(false);
			this.objectsTab.ResumeLayout(false);
			this.objectSetsTab.ResumeLayout(false);
			this.idmToolsTab.ResumeLayout(false);
			this.panelLightObjectBrowser.ResumeLayout(false);
			this.panelTopLightObjectBrowser.ResumeLayout(false);
			this.mainTabs.ResumeLayout(false);
			this.priteZa360Tab.ResumeLayout(false);
			this.sketchupTab.ResumeLayout(false);
			this.picturesTab.ResumeLayout(false);
			this.mainContextMenu.ResumeLayout(false);
			this.databaseContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
