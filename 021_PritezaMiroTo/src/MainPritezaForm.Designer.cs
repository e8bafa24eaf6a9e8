using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;

namespace Priteza.MiroTo
{
    public partial class MainPritezaForm
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_mainMenuSetting = new MenuSetting();
            this.m_contextMenuFile = new ContextMenu();
            this.m_menuItemNew = new AdvancedMenuItem();
            this.m_menuItemOpen = new AdvancedMenuItem();
            this.m_menuItemSave = new AdvancedMenuItem();
            this.m_menuItemSaveAs = new AdvancedMenuItem();
            this.m_menuItemPrint = new AdvancedMenuItem();
            this.m_menuItemPrintCurView = new AdvancedMenuItem();
            this.m_menuItemCustomerInfo = new AdvancedMenuItem();
            this.m_menuItemAutoRecovery = new AdvancedMenuItem();
            this.m_menuItemRendering = new AdvancedMenuItem();
            this.m_menuItemSavePicture = new AdvancedMenuItem();
            this.m_menuItemSaveVideo = new AdvancedMenuItem();
            this.m_menuItemSavePanorama = new AdvancedMenuItem();
            this.m_menuItemRenderingSeparator = new AdvancedMenuItem();
            this.m_menuItemPhotoTuningFast = new AdvancedMenuItem();
            this.m_menuItemPhotoTuning = new AdvancedMenuItem();
            this.m_menuItemRenderingQueue = new AdvancedMenuItem();
            this.m_menuItemRenderCluster = new AdvancedMenuItem();
            this.m_menuItemPublishToPriteza360 = new AdvancedMenuItem();
            this.m_menuItemPublihs3D = new AdvancedMenuItem();
            this.m_menuItemPublihsMedia = new AdvancedMenuItem();
            this.m_menuItemPublihsProject = new AdvancedMenuItem();
            this.m_menuItemPublishToBrivaliaPriteza360 = new AdvancedMenuItem();
            this.menuItem8 = new AdvancedMenuItem();
            this.m_separatorFile10 = new AdvancedMenuItem();
            this.m_menuItemExportToBraverex = new AdvancedMenuItem();
            this.m_menuItemImport = new AdvancedMenuItem();
            this.m_menuItemImportProjectFromArchive = new AdvancedMenuItem();
            this.m_menuItemCreateProjectFromTemplate = new AdvancedMenuItem();
            this.m_menuItem7 = new AdvancedMenuItem();
            this.m_menuItemImportObject3D = new AdvancedMenuItem();
            this.m_menuItemImportBim = new AdvancedMenuItem();
            this.m_menuItemImportSeparator = new AdvancedMenuItem();
            this.m_menuItemImportRegionFromCadFile = new AdvancedMenuItem();
            this.m_menuItemSeperatorImportRegion = new AdvancedMenuItem();
            this.m_menuItemImportSaniPrices = new AdvancedMenuItem();
            this.m_menuItemImportTilePrices = new AdvancedMenuItem();
            this.m_menuItemImportWebMobileProject = new AdvancedMenuItem();
            this.m_menuItemImportPriteza360 = new AdvancedMenuItem();
            this.m_menuItemImportWebFile = new AdvancedMenuItem();
            this.m_menuItemImportARProject = new AdvancedMenuItem();
            this.m_menuItemExport = new AdvancedMenuItem();
            this.m_menuItemExportToArchive = new AdvancedMenuItem();
            this.m_menuItemExportToArchiveAndSendByMail = new AdvancedMenuItem();
            this.m_menuItem6 = new AdvancedMenuItem();
            this.m_menuItemExport3D = new AdvancedMenuItem();
            this.m_menuItemExportMural3D = new AdvancedMenuItem();
            this.m_menuItemExportCurrentMural3D = new AdvancedMenuItem();
            this.m_menuItemExportAllMurals3D = new AdvancedMenuItem();
            this.m_menuItemExportCurrentGroup3D = new AdvancedMenuItem();
            this.m_menuItemExportViewer = new AdvancedMenuItem();
            this.m_menuItem4 = new AdvancedMenuItem();
            this.m_menuItemDXF2D = new AdvancedMenuItem();
            this.m_menuItemExportRegionToCadFile = new AdvancedMenuItem();
            this.m_menuItemExportTileCutsToCadFile = new AdvancedMenuItem();
            this.m_menuItemExportMural2D = new AdvancedMenuItem();
            this.m_menuItemExportCurrentMural2D = new AdvancedMenuItem();
            this.m_menuItemExportAllMurals2D = new AdvancedMenuItem();
            this.m_menuItemExportCurrentGroup2D = new AdvancedMenuItem();
            this.m_menuItem2 = new AdvancedMenuItem();
            this.m_menuItemPartListCsvExport = new AdvancedMenuItem();
            this.m_menuItemPartListExcelExport = new AdvancedMenuItem();
            this.m_menuItemExportPartListToMdb = new AdvancedMenuItem();
            this.m_menuItemGAEBExport = new AdvancedMenuItem();
            this.m_menuItemHydrolexExport = new AdvancedMenuItem();
            this.m_menuItemExportFavoritesTooArchive = new AdvancedMenuItem();
            this.m_menuItem5 = new AdvancedMenuItem();
            this.m_menuItemExportSaniPrices = new AdvancedMenuItem();
            this.m_menuItemExportTilePrices = new AdvancedMenuItem();
            this.m_menuItemSeparatorExportMedia = new AdvancedMenuItem();
            this.m_menuItemExportPicture = new AdvancedMenuItem();
            this.m_menuItemExportVideo = new AdvancedMenuItem();
            this.m_mainMenuSeparator6 = new AdvancedMenuItem();
            this.m_menuItemVariations = new AdvancedMenuItem();
            this.m_menuItemAddVariation = new AdvancedMenuItem();
            this.menuItem9 = new AdvancedMenuItem();
            this.m_menuItemShowVariations = new AdvancedMenuItem();
            this.m_menuItemPrevVariation = new AdvancedMenuItem();
            this.m_menuItemNextVariation = new AdvancedMenuItem();
            this.m_menuItemSeparator5 = new AdvancedMenuItem();
            this.m_menuItemPreferences = new AdvancedMenuItem();
            this.m_menuItemSeparator8 = new AdvancedMenuItem();
            this.m_menuItemExit = new AdvancedMenuItem();
            this.m_contextMenuEdit = new ContextMenu();
            this.m_menuItemEditUndo = new AdvancedMenuItem();
            this.m_menuItemEditRedo = new AdvancedMenuItem();
            this.m_menuItemSeparator4 = new AdvancedMenuItem();
            this.m_contextMenuHelp = new ContextMenu();
            this.m_menuItemWhatsNew = new AdvancedMenuItem();
            this.m_menuItemHelpDynamic = new AdvancedMenuItem();
            this.m_menuItemShortcuts = new AdvancedMenuItem();
            this.m_menuItmeHelpRegistrationInfo = new AdvancedMenuItem();
            this.m_menuItemSeparator12 = new AdvancedMenuItem();
            this.m_menuItemHelpCheckUpdates = new AdvancedMenuItem();
            this.m_menuItemUpdateManager = new AdvancedMenuItem();
            this.m_menuItemNetworkUpdate = new AdvancedMenuItem();
            this.m_menuItemSeparator11 = new AdvancedMenuItem();
            this.m_menuItemPritezaMessages = new AdvancedMenuItem();
            this.m_menuItemPriteZa360OnlineService = new AdvancedMenuItem();
            this.m_menuItemSingOutPortalUser = new AdvancedMenuItem();
            this.m_menuItemSeparator13 = new AdvancedMenuItem();
            this.m_menuItemSendReportErrors = new AdvancedMenuItem();
            this.m_menuItemStartTeamViewer = new AdvancedMenuItem();
            this.m_menuItemSeparator14 = new AdvancedMenuItem();
            this.m_menuItemHelpPriteZaWeb = new AdvancedMenuItem();
            this.m_menuItemRunBackUpTool = new AdvancedMenuItem();
            this.m_menuItemAbout = new AdvancedMenuItem();
            this.m_labelPrevNext = new System.Windows.Forms.Label();
            this.m_contextMenuView = new ContextMenu();
            this.m_menuItemViewViews = new AdvancedMenuItem();
            this.m_menuItemFloorView = new AdvancedMenuItem();
            this.m_menuItemWallView = new AdvancedMenuItem();
            this.m_menuItemSeparator2 = new AdvancedMenuItem();
            this.m_menuItemMuralsView = new AdvancedMenuItem();
            this.m_menuItemMuralCapsView = new AdvancedMenuItem();
            this.m_menuItemApertureSidesView = new AdvancedMenuItem();
            this.m_menuItemCeilingView = new AdvancedMenuItem();
            this.m_menuItemDormerView = new AdvancedMenuItem();
            this.m_menuItemSeparator6 = new AdvancedMenuItem();
            this.m_menuItem3DView = new AdvancedMenuItem();
            this.m_menuItemSeparator1 = new AdvancedMenuItem();
            this.m_menuItemViewExplorer = new AdvancedMenuItem();
            this.m_menuItemExplorerProjectVariations = new AdvancedMenuItem();
            this.m_menuItemExplorerWalls = new AdvancedMenuItem();
            this.m_menuItemExplorerAperture = new AdvancedMenuItem();
            this.m_menuItemExplorerRoofs = new AdvancedMenuItem();
            this.m_menuItemExplorerTiles = new AdvancedMenuItem();
            this.m_menuItemExplorerMaterials = new AdvancedMenuItem();
            this.m_menuItemExplorerEdges = new AdvancedMenuItem();
            this.m_menuItemExplorerRoomElement = new AdvancedMenuItem();
            this.m_menuItemExplorerKitchenElement = new AdvancedMenuItem();
            this.m_menuItemExplorerLights = new AdvancedMenuItem();
            this.m_menuItemExplorerViewpoints = new AdvancedMenuItem();
            this.m_menuItemExplorerOutput = new AdvancedMenuItem();
            this.m_menuItemViewSidebrowser = new AdvancedMenuItem();
            this.m_menuItemSeparatorSidebrowser = new AdvancedMenuItem();
            this.m_menuItemViewBasket = new AdvancedMenuItem();
            this.m_menuItemBasketCreateBasket = new AdvancedMenuItem();
            this.m_menuItemHelpStartViewer = new AdvancedMenuItem();
            this.m_menuItemRunPriteZaHQViewer = new AdvancedMenuItem();
            this.m_menuItemViewSeparator = new AdvancedMenuItem();
            this.m_menuItemFullScreenView = new AdvancedMenuItem();
            this.m_menuItemConsultationMode = new AdvancedMenuItem();
            this.m_menuItemConfigurator = new AdvancedMenuItem();
            this.m_menuItemColorSchema = new AdvancedMenuItem();
            this.m_menuItemSeparator7 = new AdvancedMenuItem();
            this.m_menuItemPriceSummary = new AdvancedMenuItem();
            this.m_menuItemLivingWall = new AdvancedMenuItem();
            this.m_panelNavigationCotrols = new System.Windows.Forms.Panel();
            this.m_dockNavigationPanel = new System.Windows.Forms.Panel();
            this.m_panelNavigationPrevNext = new System.Windows.Forms.Panel();
            this.m_buttonPrevView = new AdvancedButton();
            this.m_buttonNextView = new AdvancedButton();
            this.m_buttonNavigationPanel = new AdvancedButton();
            this.m_panelToolBar = new AdvancedPanel();
            this.m_panelTopSeparator = new AdvancedPanel();
            this.m_panelFunctional = new System.Windows.Forms.Panel();
            this.m_splitterNavigationPanel = new System.Windows.Forms.Splitter();
            this.m_timerPressedNavigationButton = new System.Windows.Forms.Timer(this.components);
            this.m_panelWorkArea = new ViewPanelContainer();
            this.TopPanel = new AdvancedPanel();
            this.m_mainMenu = new Priteza.Framework.Skin.Controls.AdvancedMenu.AdvancedMainMenu();
            this.m_panelTopLeft = new AdvancedPanel();
            this.m_panelTopMenuButtons = new AdvancedPanel();
            this.m_customerEditionalFunctionlButton = new AdvancedButton();
            this.m_buttonDalvazaExportInBeratungCenter = new AdvancedButton();
            this.m_editionalFunctionlSecondButton = new AdvancedButton();
            this.m_separator6 = new VerticalSeparator();
            this.m_updatesManagerInfoPanel = new Priteza.MiroTo.OnlineServices.Updates.UpdatesManagerInfoPanel();
            this.m_panelProjectName = new AdvancedPanel();
            this.m_separatorProjectNameVariation = new VerticalSeparator();
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_panelSeparatorPrevVariation = new System.Windows.Forms.Panel();
            this.m_panelVariations = new System.Windows.Forms.Panel();
            this.m_buttonPrevVariation = new AdvancedButton();
            this.m_labelVariationName = new System.Windows.Forms.Label();
            this.m_panelPrice = new System.Windows.Forms.Panel();
            this.m_buttonPrice = new AdvancedButton();
            this.m_panelUserInfo = new System.Windows.Forms.Panel();
            this.m_buttonUserInfo = new AdvancedButton();
            this.m_buttonNextVariation = new AdvancedButton();
            this.m_panelSeparatorNextVariation = new System.Windows.Forms.Panel();
            this.m_buttonVariations = new AdvancedButton();
            this.m_separator4 = new VerticalSeparator();
            this.m_separator2 = new VerticalSeparator();
            this.m_buttonPriteZa360 = new AdvancedButton();
            this.m_buttonRedo = new AdvancedButton();
            this.m_separator5 = new VerticalSeparator();
            this.m_buttonUndo = new AdvancedButton();
            this.m_buttonMessage = new AdvancedButton();
            this.m_buttonOpen = new AdvancedButton();
            this.m_buttonSave = new AdvancedButton();
            this.m_buttonPhotoTuningFast = new AdvancedButton();
            this.m_buttonPhotoTuning = new AdvancedButton();
            this.m_buttonSavePanorama = new AdvancedButton();
            this.m_buttonSavePicture = new AdvancedButton();
            this.m_buttonViMotion = new AdvancedButton();
            this.m_buttonNew = new AdvancedButton();
            this.m_pictureBoxPritezaLogoRight = new System.Windows.Forms.PictureBox();
            this.m_panelLogo = new AdvancedPanel();
            this.m_buttonOpenWelcomeScreen = new AdvancedButton();
            this.m_panelSeparatorLogo = new AdvancedPanel();
            this.m_pictureBoxPritezaLogo = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxPritezaLogoText = new System.Windows.Forms.PictureBox();
            this.m_panelTopRight = new AdvancedPanel();
            this.m_buttonMinimize = new AdvancedButton();
            this.m_separator3 = new VerticalSeparator();
            this.m_buttonWindowMode = new AdvancedButton();
            this.m_buttonClose = new AdvancedButton();
            this.m_splitterSidePanel = new SelectionBasket.BasketTabButtonControl();
            this.m_panelSelectionBasket = new System.Windows.Forms.Panel();
            this.m_panelBottomBasket = new System.Windows.Forms.Panel();
            this.m_panelBasketTabCtrl = new System.Windows.Forms.Panel();
            this.m_panelTop = new AdvancedPanel();
            this.m_buttonDockUnDockBasketBrowser = new AdvancedButton();
            this.m_buttonShowCorrespondingBigBrowser = new AdvancedButton();
            this.m_labelBasketTitle = new System.Windows.Forms.Label();
            this.m_providerGlobal = new Framework.Util.GlobalHook.GlobalEventProvider();
            this.m_panelFunctional.SuspendLayout();
            this.m_panelNavigationCotrols.SuspendLayout();
            this.m_dockNavigationPanel.SuspendLayout();
            this.m_panelNavigationPrevNext.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.m_panelTopLeft.SuspendLayout();
            this.m_panelTopMenuButtons.SuspendLayout();
            this.m_panelProjectName.SuspendLayout();
            this.m_panelSeparatorPrevVariation.SuspendLayout();
            this.m_panelVariations.SuspendLayout();
            this.m_panelPrice.SuspendLayout();
            this.m_panelUserInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoText)).BeginInit();
            this.m_panelTopRight.SuspendLayout();
            this.m_panelLogo.SuspendLayout();
            this.m_panelSeparatorLogo.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenuFile
            // 
            this.m_contextMenuFile.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemNew, this.m_menuItemOpen, this.m_menuItemSave, this.m_menuItemSaveAs, this.m_menuItemPrint, 
                        this.m_menuItemPrintCurView, this.m_menuItemCustomerInfo, this.m_menuItemAutoRecovery, this.menuItem8, 
                        this.m_menuItemRendering, this.m_menuItemPublishToPriteza360, this.m_menuItemPublishToBrivaliaPriteza360, 
                        this.m_separatorFile10, this.m_menuItemExportToBraverex, this.m_menuItemImport, this.m_menuItemExport, 
                        this.m_mainMenuSeparator6, this.m_menuItemVariations, this.m_menuItemSeparator5, 
                        this.m_menuItemPreferences, this.m_menuItemSeparator8, this.m_menuItemExit
                    });
            this.m_contextMenuFile.Name = "m_contextMenuFile";
            // 
            // m_menuItemNew
            // 
            this.m_menuItemNew.Index = 0;
            this.m_menuItemNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.m_menuItemNew.Text = "New";
            this.m_menuItemNew.Name = "m_menuItemNew";
            this.m_menuItemNew.Click += this.OnCloseClick;
            // 
            // m_menuItemOpen
            // 
            this.m_menuItemOpen.Index = 1;
            this.m_menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.m_menuItemOpen.Name = "m_menuItemOpen";
            this.m_menuItemOpen.Text = "Open Project ...";
            this.m_menuItemOpen.Click += this.OnOpenClick;
            // 
            // m_menuItemSave
            // 
            this.m_menuItemSave.Index = 2;
            this.m_menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.m_menuItemSave.Name = "m_menuItemSave";
            this.m_menuItemSave.Text = "Save";
            this.m_menuItemSave.Click += this.OnFileSave;
            // 
            // m_menuItemSaveAs
            // 
            this.m_menuItemSaveAs.Index = 3;
            this.m_menuItemSaveAs.Name = "m_menuItemSaveAs";
            this.m_menuItemSaveAs.Text = "Save As ...";
            this.m_menuItemSaveAs.Click += this.OnSaveAsClick;
            // 
            // m_menuItemPrint
            // 
            this.m_menuItemPrint.Index = 4;
            this.m_menuItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.m_menuItemPrint.Name = "m_menuItemPrint";
            this.m_menuItemPrint.Text = "Print ...";
            this.m_menuItemPrint.Click += this.OnFilePrint;
            // 
            // m_menuItemPrintCurView
            // 
            this.m_menuItemPrintCurView.Index = 5;
            this.m_menuItemPrintCurView.Name = "m_menuItemPrintCurView";
            this.m_menuItemPrintCurView.Text = "Print Current View...";
            this.m_menuItemPrintCurView.Click += this.OnFilePrintCurView;
            // 
            // m_menuItemCustomerInfo
            // 
            this.m_menuItemCustomerInfo.Index = 6;
            this.m_menuItemCustomerInfo.Name = "m_menuItemCustomerInfo";
            this.m_menuItemCustomerInfo.Text = "Project Info ...";
            this.m_menuItemCustomerInfo.Click += this.OnCustomerInfo;
            // 
            // m_menuItemAutoRecovery
            // 
            this.m_menuItemAutoRecovery.Index = 7;
            this.m_menuItemAutoRecovery.Name = "m_menuItemAutoRecovery";
            this.m_menuItemAutoRecovery.Text = "Load Auto Recovery...";
            this.m_menuItemAutoRecovery.Click += this.OnLoadAutoRecovery;
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 8;
            this.menuItem8.Name = "menuItem8";
            this.menuItem8.Text = "-";
            // 
            // m_menuItemRendering
            // 
            this.m_menuItemRendering.Index = 9;
            this.m_menuItemRendering.MenuItems.AddRange(
                new[]
                {
                    this.m_menuItemSavePicture, this.m_menuItemSaveVideo, this.m_menuItemSavePanorama, this.m_menuItemRenderingSeparator,
                    this.m_menuItemPhotoTuningFast, this.m_menuItemPhotoTuning, this.m_menuItemRenderingQueue, this.m_menuItemRenderCluster
                });
            this.m_menuItemRendering.Name = "m_menuItemRendering";
            this.m_menuItemRendering.Text = "Rendering";
            // 
            // m_menuItemSavePicture
            // 
            this.m_menuItemSavePicture.Index = 0;
            this.m_menuItemSavePicture.Name = "m_menuItemSavePicture";
            this.m_menuItemSavePicture.Text = "Save Picture...";
            this.m_menuItemSavePicture.Click += this.SavePictureMenuItem_Click;
            // 
            // m_menuItemSaveVideo
            // 
            this.m_menuItemSaveVideo.Index = 1;
            this.m_menuItemSaveVideo.Name = "m_menuItemSaveVideo";
            this.m_menuItemSaveVideo.Text = "Save Video...";
            this.m_menuItemSaveVideo.Click += this.SaveVideoMenuItem_Click;
            // 
            // m_menuItemSavePanorama
            // 
            this.m_menuItemSavePanorama.Index = 2;
            this.m_menuItemSavePanorama.Name = "m_menuItemSavePanorama";
            this.m_menuItemSavePanorama.Text = "Save Panorama...";
            this.m_menuItemSavePanorama.Click += this.SavePanoramaMenuItem_Click;
            // 
            // m_menuItemRenderingSeparator
            // 
            this.m_menuItemRenderingSeparator.Index = 3;
            this.m_menuItemRenderingSeparator.Name = "m_menuItemRenderingSeparator";
            this.m_menuItemRenderingSeparator.Text = "-";
            // 
            // m_menuItemPhotoTuningFast
            // 
            this.m_menuItemPhotoTuningFast.Index = 6;
            this.m_menuItemPhotoTuningFast.Name = "m_menuItemPhotoTuningFast";
            this.m_menuItemPhotoTuningFast.Text = "Photo Tuning Fast";
            this.m_menuItemPhotoTuningFast.Shortcut = Shortcut.CtrlF10;
            this.m_menuItemPhotoTuningFast.Click += OnPhototuningFastClick;
            // 
            // m_menuItemPhotoTuning
            // 
            this.m_menuItemPhotoTuning.Index = 5;
            this.m_menuItemPhotoTuning.Name = "m_menuItemPhotoTuning";
            this.m_menuItemPhotoTuning.Text = "Photo Tuning...";
            this.m_menuItemPhotoTuning.Shortcut = Shortcut.F10;
            this.m_menuItemPhotoTuning.Click += OnShowPhototuningForm;
            // 
            // m_menuItemRenderingQueue
            // 
            this.m_menuItemRenderingQueue.Index = 6;
            this.m_menuItemRenderingQueue.Name = "m_menuItemRenderingQueue";
            this.m_menuItemRenderingQueue.Text = "Rendering Queue...";
            this.m_menuItemRenderingQueue.Click += this.OnShowPhototuningRenderQueue;
            // 
            // m_menuItemRenderCluster
            // 
            this.m_menuItemRenderCluster.Index = 7;
            this.m_menuItemRenderCluster.Name = "m_menuItemRenderCluster";
            this.m_menuItemRenderCluster.Text = "Cluster Rendering...";
            this.m_menuItemRenderCluster.Click += this.OnClusterRenderingMenuItem_Click;
            // 
            // m_menuItemPublishToPriteza360
            // 
            this.m_menuItemPublishToPriteza360.Index = 10;
            this.m_menuItemPublishToPriteza360.MenuItems.AddRange(
                new[] { this.m_menuItemPublihs3D, this.m_menuItemPublihsMedia, this.m_menuItemPublihsProject });
            this.m_menuItemPublishToPriteza360.Name = "m_menuItemPublishToPriteza360";
            this.m_menuItemPublishToPriteza360.Text = "Publish to PriteZa 360";
            // 
            // m_menuItemPublihs3D
            // 
            this.m_menuItemPublihs3D.Index = 0;
            this.m_menuItemPublihs3D.Name = "m_menuItemPublihs3D";
            this.m_menuItemPublihs3D.Text = "Publish 3D...";
            this.m_menuItemPublihs3D.Click += this.OnPublishGeometryTo360;
            // 
            // m_menuItemPublihsMedia
            // 
            this.m_menuItemPublihsMedia.Index = 1;
            this.m_menuItemPublihsMedia.Name = "m_menuItemPublihsMedia";
            this.m_menuItemPublihsMedia.Text = "Publish Media...";
            this.m_menuItemPublihsMedia.Click += this.OnPublishTo360;
            // 
            // m_menuItemPublihsProject
            // 
            this.m_menuItemPublihsProject.Index = 2;
            this.m_menuItemPublihsProject.Name = "m_menuItemPublihsProject";
            this.m_menuItemPublihsProject.Text = "Publish Project...";
            this.m_menuItemPublihsProject.Click += this.OnPublishProjectTo360;
            // 
            // m_menuItemPublishToBrivaliaPriteza360
            // 
            this.m_menuItemPublishToBrivaliaPriteza360.Index = 11;
            this.m_menuItemPublishToBrivaliaPriteza360.Name = "m_menuItemPublishToBrivaliaPriteza360";
            this.m_menuItemPublishToBrivaliaPriteza360.Text = "Publish to Brivalia 360";
            this.m_menuItemPublishToBrivaliaPriteza360.Click += this.OnPublishTo360;
            // 
            // m_separatorFile10
            // 
            this.m_separatorFile10.Index = 12;
            this.m_separatorFile10.Name = "m_separatorFile10";
            this.m_separatorFile10.Text = "-";
            // 
            // m_menuItemExportToBraverex
            // 
            this.m_menuItemExportToBraverex.Index = 13;
            this.m_menuItemExportToBraverex.Name = "m_menuItemExportToBraverex";
            this.m_menuItemExportToBraverex.Text = "Перейти в Комплексную продажу";
            this.m_menuItemExportToBraverex.Click += this.GoToBraverex;
            // 
            // m_menuItemImport
            // 
            this.m_menuItemImport.Index = 14;
            this.m_menuItemImport.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemImportProjectFromArchive, this.m_menuItemCreateProjectFromTemplate, this.m_menuItem7,
                        this.m_menuItemImportObject3D, this.m_menuItemImportBim, this.m_menuItemImportRegionFromCadFile,
                        this.m_menuItemSeperatorImportRegion, this.m_menuItemImportSaniPrices, this.m_menuItemImportTilePrices,
                        this.m_menuItemImportWebMobileProject, this.m_menuItemImportARProject
                    });
            this.m_menuItemImport.Name = "m_menuItemImport";
            this.m_menuItemImport.Text = "Import";
            // 
            // m_menuItemImportProjectFromArchive
            // 
            this.m_menuItemImportProjectFromArchive.Index = 0;
            this.m_menuItemImportProjectFromArchive.Name = "m_menuItemImportProjectFromArchive";
            this.m_menuItemImportProjectFromArchive.Text = "Import project from archive ...";
            this.m_menuItemImportProjectFromArchive.Click += this.OnImportProject;
            // 
            // m_menuItemCreateProjectFromTemplate
            // 
            this.m_menuItemCreateProjectFromTemplate.Index = 1;
            this.m_menuItemCreateProjectFromTemplate.Name = "m_menuItemCreateProjectFromTemplate";
            this.m_menuItemCreateProjectFromTemplate.Text = "Create project from template...";
            this.m_menuItemCreateProjectFromTemplate.Click += this.OnCreateProjectFromTemplate;
            // 
            // m_menuItem7
            // 
            this.m_menuItem7.Index = 2;
            this.m_menuItem7.Name = "menuItem7";
            this.m_menuItem7.Text = "-";
            // 
            // m_menuItemImportObject3D
            // 
            this.m_menuItemImportObject3D.Index = 3;
            this.m_menuItemImportObject3D.Name = "m_menuItemImportObject3D";
            this.m_menuItemImportObject3D.Text = "Import 3D Object ...";
            this.m_menuItemImportObject3D.Click += this.OnMenuItemImportObject_Click;
            // 
            // m_menuItemImportBim
            // 
            this.m_menuItemImportBim.Index = 4;
            this.m_menuItemImportBim.Name = "m_menuItemImportBim";
            this.m_menuItemImportBim.Text = "Import from IFC file ...";
            this.m_menuItemImportBim.Click += this.OnMenuItemImportBimRoom_Click;
            // 
            // m_menuItemImportRegionFromCadFile
            // 
            this.m_menuItemImportRegionFromCadFile.Index = 5;
            this.m_menuItemImportRegionFromCadFile.Name = "m_menuItemImportRegionFromCadFile";
            this.m_menuItemImportRegionFromCadFile.Text = "Import region from CAD file";
            this.m_menuItemImportRegionFromCadFile.Click += this.AddRegionToCmpGroup;
            // 
            // m_menuItemSeperatorImportRegion
            // 
            this.m_menuItemSeperatorImportRegion.Index = 6;
            this.m_menuItemSeperatorImportRegion.Name = "m_menuItemSeperatorImportRegion";
            this.m_menuItemSeperatorImportRegion.Text = "-";
            // 
            // m_menuItemImportSaniPrices
            // 
            this.m_menuItemImportSaniPrices.Index = 7;
            this.m_menuItemImportSaniPrices.Name = "m_menuItemImportSaniPrices";
            this.m_menuItemImportSaniPrices.Text = "Import sanitary prices...";
            this.m_menuItemImportSaniPrices.Click += this.OnMenuItemOutputImportPrices_Click;
            // 
            // m_menuItemImportTilePrices
            // 
            this.m_menuItemImportTilePrices.Index = 8;
            this.m_menuItemImportTilePrices.Name = "m_menuItemImportTilePrices";
            this.m_menuItemImportTilePrices.Text = "Import tile prices...";
            this.m_menuItemImportTilePrices.Click += this.OnMenuItemOutputImportTilePrices_Click;
            // 
            // m_menuItemImportWebMobileProject
            // 
            this.m_menuItemImportWebMobileProject.Index = 9;
            this.m_menuItemImportWebMobileProject.MenuItems.AddRange(
                new[] { this.m_menuItemImportPriteza360, this.m_menuItemImportWebFile });
            this.m_menuItemImportWebMobileProject.Name = "m_menuItemImportWebMobileProject";
            this.m_menuItemImportWebMobileProject.Text = "Import web or mobile project";
            // 
            // m_menuItemImportPriteza360
            // 
            this.m_menuItemImportPriteza360.Index = 0;
            this.m_menuItemImportPriteza360.Name = "m_menuItemImportPriteza360";
            this.m_menuItemImportPriteza360.Text = "PriteZa 360...";
            this.m_menuItemImportPriteza360.Click += this.OnMenuItemPriteza360ViPlanImport_Click;
            // 
            // m_menuItemImportWebFile
            // 
            this.m_menuItemImportWebFile.Index = 1;
            this.m_menuItemImportWebFile.Name = "m_menuItemImportWebFile";
            this.m_menuItemImportWebFile.Text = "From file...";
            this.m_menuItemImportWebFile.Click += this.OnMenuItemWebPlannerProjectImport_Click;
            // 
            // m_menuItemImportARProject
            // 
            this.m_menuItemImportARProject.Index = 10;
            this.m_menuItemImportARProject.Name = "m_menuItemImportARProject";
            this.m_menuItemImportARProject.Text = "Import AR project...";
            this.m_menuItemImportARProject.Click += this.OnMenuItemARMeasureProjectImport_Click;
            // 
            // m_menuItemExport
            // 
            this.m_menuItemExport.Index = 15;
            this.m_menuItemExport.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemExportToArchive, this.m_menuItemExportToArchiveAndSendByMail, this.m_menuItem6, this.m_menuItemExport3D,
                        this.m_menuItemExportMural3D, this.m_menuItemExportViewer, this.m_menuItem4, this.m_menuItemDXF2D,
                        this.m_menuItemExportRegionToCadFile, this.m_menuItemExportTileCutsToCadFile, this.m_menuItemExportMural2D,
                        this.m_menuItem2, this.m_menuItemPartListCsvExport, this.m_menuItemPartListExcelExport,
                        this.m_menuItemExportPartListToMdb, this.m_menuItemGAEBExport, this.m_menuItemHydrolexExport,
                        this.m_menuItemExportFavoritesTooArchive, this.m_menuItem5, this.m_menuItemExportSaniPrices,
                        this.m_menuItemExportTilePrices, this.m_menuItemSeparatorExportMedia, this.m_menuItemExportVideo,
                        this.m_menuItemExportPicture
                    });
            this.m_menuItemExport.Name = "m_menuItemExport";
            this.m_menuItemExport.Text = "Export";
            // 
            // m_menuItemExportToArchive
            // 
            this.m_menuItemExportToArchive.Index = 0;
            this.m_menuItemExportToArchive.Name = "m_menuItemExportToArchive";
            this.m_menuItemExportToArchive.Text = "Export project to archive...";
            this.m_menuItemExportToArchive.Click += this.OnDocumentPackAndSave;
            // 
            // m_menuItemExportToArchiveAndSendByMail
            // 
            this.m_menuItemExportToArchiveAndSendByMail.Index = 1;
            this.m_menuItemExportToArchiveAndSendByMail.Name = "m_menuItemExportToArchiveAndSendByMail";
            this.m_menuItemExportToArchiveAndSendByMail.Text = "Export project to archive and send by mail...";
            this.m_menuItemExportToArchiveAndSendByMail.Click += this.OnSendReportByMail;
            // 
            // m_menuItem6
            // 
            this.m_menuItem6.Index = 2;
            this.m_menuItem6.Name = "menuItem6";
            this.m_menuItem6.Text = "-";
            // 
            // m_menuItemExport3D
            // 
            this.m_menuItemExport3D.Index = 3;
            this.m_menuItemExport3D.Name = "m_menuItemExport3D";
            this.m_menuItemExport3D.Text = "Export 3D model...";
            this.m_menuItemExport3D.Click += this.OnMenuItemExportScene_Click;
            // 
            // m_menuItemExportMural3D
            // 
            this.m_menuItemExportMural3D.Index = 4;
            this.m_menuItemExportMural3D.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemExportCurrentMural3D, this.m_menuItemExportAllMurals3D, this.m_menuItemExportCurrentGroup3D
                    });
            this.m_menuItemExportMural3D.Name = "m_menuItemExportMural3D";
            this.m_menuItemExportMural3D.Text = "Export mural 3D geometry";
            // 
            // m_menuItemExportCurrentMural3D
            // 
            this.m_menuItemExportCurrentMural3D.Index = 0;
            this.m_menuItemExportCurrentMural3D.Name = "m_menuItemExportCurrentMural3D";
            this.m_menuItemExportCurrentMural3D.Text = "Current mural";
            this.m_menuItemExportCurrentMural3D.Click += this.OnExportMural3DCurrentMural;
            // 
            // m_menuItemExportAllMurals3D
            // 
            this.m_menuItemExportAllMurals3D.Index = 1;
            this.m_menuItemExportAllMurals3D.Name = "m_menuItemExportAllMurals3D";
            this.m_menuItemExportAllMurals3D.Text = "All murals";
            this.m_menuItemExportAllMurals3D.Click += this.OnExportMural3DAllMurals;
            // 
            // m_menuItemExportCurrentGroup3D
            // 
            this.m_menuItemExportCurrentGroup3D.Index = 2;
            this.m_menuItemExportCurrentGroup3D.Name = "m_menuItemExportCurrentGroup3D";
            this.m_menuItemExportCurrentGroup3D.Text = "Current group";
            this.m_menuItemExportCurrentGroup3D.Click += this.OnExportMural3DCurrentGroup;
            // 
            // m_menuItemExportViewer
            // 
            this.m_menuItemExportViewer.Index = 5;
            this.m_menuItemExportViewer.Name = "m_menuItemExportViewer";
            this.m_menuItemExportViewer.Text = "Export to PriteZa Viewer...";
            this.m_menuItemExportViewer.Click += this.OnExportViewer;
            // 
            // m_menuItem4
            // 
            this.m_menuItem4.Index = 6;
            this.m_menuItem4.Name = "menuItem4";
            this.m_menuItem4.Text = "-";
            // 
            // m_menuItemDXF2D
            // 
            this.m_menuItemDXF2D.Index = 7;
            this.m_menuItemDXF2D.Name = "m_menuItemDXF2D";
            this.m_menuItemDXF2D.Text = "Export 2D view to CAD file...";
            this.m_menuItemDXF2D.Click += OnExport2D;
            // 
            // m_menuItemExportRegionToCadFile
            // 
            this.m_menuItemExportRegionToCadFile.Index = 8;
            this.m_menuItemExportRegionToCadFile.Name = "m_menuItemExportRegionToCadFile";
            this.m_menuItemExportRegionToCadFile.Text = "Export region to CAD file...";
            this.m_menuItemExportRegionToCadFile.Click += this.OnExportRegionsToCadFile;
            // 
            // m_menuItemExportTileCutsToCadFile
            // 
            this.m_menuItemExportTileCutsToCadFile.Index = 9;
            this.m_menuItemExportTileCutsToCadFile.Name = "m_menuItemExportTileCutsToCadFile";
            this.m_menuItemExportTileCutsToCadFile.Text = "Export tile cuts to CAD file…";
            this.m_menuItemExportTileCutsToCadFile.Click += this.OnExportTileCutsToCad;
            // 
            // m_menuItemExportMural2D
            // 
            this.m_menuItemExportMural2D.Index = 10;
            this.m_menuItemExportMural2D.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemExportCurrentMural2D, this.m_menuItemExportAllMurals2D, this.m_menuItemExportCurrentGroup2D
                    });
            this.m_menuItemExportMural2D.Name = "m_menuItemExportMural2D";
            this.m_menuItemExportMural2D.Text = "Export mural 2D geometry";
            // 
            // m_menuItemExportCurrentMural2D
            // 
            this.m_menuItemExportCurrentMural2D.Index = 0;
            this.m_menuItemExportCurrentMural2D.Name = "m_menuItemExportCurrentMural2D";
            this.m_menuItemExportCurrentMural2D.Text = "Current mural";
            this.m_menuItemExportCurrentMural2D.Click += this.OnExportMural2DCurrentMural;
            // 
            // m_menuItemExportAllMurals2D
            // 
            this.m_menuItemExportAllMurals2D.Index = 1;
            this.m_menuItemExportAllMurals2D.Name = "m_menuItemExportAllMurals2D";
            this.m_menuItemExportAllMurals2D.Text = "All murals";
            this.m_menuItemExportAllMurals2D.Click += this.OnExportMural2DAllMurals;
            // 
            // m_menuItemExportCurrentGroup2D
            // 
            this.m_menuItemExportCurrentGroup2D.Index = 2;
            this.m_menuItemExportCurrentGroup2D.Name = "m_menuItemExportCurrentGroup2D";
            this.m_menuItemExportCurrentGroup2D.Text = "Current group";
            this.m_menuItemExportCurrentGroup2D.Click += this.OnExportMural2DCurrentGroup;
            // 
            // m_menuItem2
            // 
            this.m_menuItem2.Index = 11;
            this.m_menuItem2.Name = "menuItem2";
            this.m_menuItem2.Text = "-";
            // 
            // m_menuItemPartListCsvExport
            // 
            this.m_menuItemPartListCsvExport.Index = 12;
            this.m_menuItemPartListCsvExport.Name = "m_menuItemPartListCsvExport";
            this.m_menuItemPartListCsvExport.Text = "Export part lists to CSV";
            this.m_menuItemPartListCsvExport.Click += this.OnExportPartListToCsv;
            // 
            // m_menuItemPartListExcelExport
            // 
            this.m_menuItemPartListExcelExport.Index = 13;
            this.m_menuItemPartListExcelExport.Name = "m_menuItemPartListExcelExport";
            this.m_menuItemPartListExcelExport.Text = "Export part lists to Excel...";
            this.m_menuItemPartListExcelExport.Click += this.exportWPFExcelMenuItem_Click;
            // 
            // m_menuItemExportPartListToMdb
            // 
            this.m_menuItemExportPartListToMdb.Index = 14;
            this.m_menuItemExportPartListToMdb.Name = "m_menuItemExportPartListToMdb";
            this.m_menuItemExportPartListToMdb.Text = "Export part lists to mdb...";
            this.m_menuItemExportPartListToMdb.Click += this.OnMenuItemExportPartListsToMDB_Click;
            // 
            // m_menuItemGAEBExport
            // 
            this.m_menuItemGAEBExport.Index = 15;
            this.m_menuItemGAEBExport.Name = "m_menuItemGAEBExport";
            this.m_menuItemGAEBExport.Text = "Export to GAEB XML";
            this.m_menuItemGAEBExport.Click += this.OnExportPartList;
            // 
            // m_menuItemHydrolexExport
            // 
            this.m_menuItemHydrolexExport.Index = 16;
            this.m_menuItemHydrolexExport.Name = "m_menuItemHydrolexExport";
            this.m_menuItemHydrolexExport.Text = "Export to Hydrolex...";
            this.m_menuItemHydrolexExport.Click += this.OnMenuItemHydroLexExport_Click;
            // 
            // m_menuItemExportFavoritesTooArchive
            // 
            this.m_menuItemExportFavoritesTooArchive.Index = 17;
            this.m_menuItemExportFavoritesTooArchive.Name = "m_menuItemExportFavoritesTooArchive";
            this.m_menuItemExportFavoritesTooArchive.Text = "Export Favorites to archive...";
            this.m_menuItemExportFavoritesTooArchive.Click += this.OnMenuItemSaveFavoritesToArchive_Click;
            // 
            // m_menuItem5
            // 
            this.m_menuItem5.Index = 18;
            this.m_menuItem5.Name = "menuItem5";
            this.m_menuItem5.Text = "-";
            // 
            // m_menuItemExportSaniPrices
            // 
            this.m_menuItemExportSaniPrices.Index = 19;
            this.m_menuItemExportSaniPrices.Name = "m_menuItemExportSaniPrices";
            this.m_menuItemExportSaniPrices.Text = "Export sanitary prices...";
            this.m_menuItemExportSaniPrices.Click += this.OnMenuItemOutputExportPrices_Click;
            // 
            // m_menuItemExportTilePrices
            // 
            this.m_menuItemExportTilePrices.Index = 20;
            this.m_menuItemExportTilePrices.Name = "m_menuItemExportTilePrices";
            this.m_menuItemExportTilePrices.Text = "Export tile prices...";
            this.m_menuItemExportTilePrices.Click += this.OnMenuItemOutputExportTilePrices_Click;
            // 
            // m_menuItemSeparatorExportMedia
            // 
            this.m_menuItemSeparatorExportMedia.Index = 21;
            this.m_menuItemSeparatorExportMedia.Name = "m_menuItemSeparatorExportMedia";
            this.m_menuItemSeparatorExportMedia.Text = "-";
            // 
            // m_menuItemExportPicture
            // 
            this.m_menuItemExportPicture.Index = 22;
            this.m_menuItemExportPicture.Name = "m_menuItemExportPicture";
            this.m_menuItemExportPicture.Text = "Export Picture ...";
            this.m_menuItemExportPicture.Click += this.ExportPicture;
            // 
            // m_menuItemExportVideo
            // 
            this.m_menuItemExportVideo.Index = 23;
            this.m_menuItemExportVideo.Name = "m_menuItemExportVideo";
            this.m_menuItemExportVideo.Text = "Export Video ...";
            this.m_menuItemExportVideo.Click += this.ExportVideoMenuItem_Click;
            // 
            // m_mainMenuSeparator6
            // 
            this.m_mainMenuSeparator6.Index = 16;
            this.m_mainMenuSeparator6.Name = "m_mainMenuSeparator6";
            this.m_mainMenuSeparator6.Text = "-";
            // 
            // m_menuItemVariations
            // 
            this.m_menuItemVariations.Index = 17;
            this.m_menuItemVariations.MenuItems.AddRange(
                new[]
                {
                    this.m_menuItemAddVariation, this.menuItem9, this.m_menuItemShowVariations, this.m_menuItemPrevVariation,
                    this.m_menuItemNextVariation
                });
            this.m_menuItemVariations.Name = "m_menuItemVariations";
            this.m_menuItemVariations.Text = "Variations";
            // 
            // m_menuItemAddVariation
            // 
            this.m_menuItemAddVariation.Index = 0;
            this.m_menuItemAddVariation.Name = "m_menuItemAddVariation";
            this.m_menuItemAddVariation.Text = "New...";
            this.m_menuItemAddVariation.Click += this.OnAddVariation;
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 1;
            this.menuItem9.Name = "menuItem9";
            this.menuItem9.Text = "-";
            this.menuItem9.Visible = false;
            // 
            // m_menuItemShowVariations
            // 
            this.m_menuItemShowVariations.Index = 2;
            this.m_menuItemShowVariations.Name = "m_menuItemShowVariations";
            this.m_menuItemShowVariations.Text = "Show Variations...";
            this.m_menuItemShowVariations.Click += this.OnShowVariationsListDialog;
            // 
            // m_menuItemPrevVariation
            // 
            this.m_menuItemPrevVariation.Index = 3;
            this.m_menuItemPrevVariation.Name = "m_menuItemPrevVariation";
            this.m_menuItemPrevVariation.Shortcut = Shortcut.F6;
            this.m_menuItemPrevVariation.Text = "Previous Variation";
            this.m_menuItemPrevVariation.Click += this.OnPrevVariation;
            // 
            // m_menuItemNextVariation
            // 
            this.m_menuItemNextVariation.Index = 4;
            this.m_menuItemNextVariation.Name = "m_menuItemNextVariation";
            this.m_menuItemNextVariation.Shortcut = Shortcut.F7;
            this.m_menuItemNextVariation.Text = "Next Variation";
            this.m_menuItemNextVariation.Click += this.OnNextVariation;
            // 
            // m_menuItemSeparator5
            // 
            this.m_menuItemSeparator5.Index = 18;
            this.m_menuItemSeparator5.Name = "m_menuItemSeparator5";
            this.m_menuItemSeparator5.Text = "-";
            // 
            // m_menuItemPreferences
            // 
            this.m_menuItemPreferences.Index = 19;
            this.m_menuItemPreferences.Shortcut = Shortcut.CtrlK;
            this.m_menuItemPreferences.Name = "m_menuItemPreferences";
            this.m_menuItemPreferences.Text = "Preferences ...";
            this.m_menuItemPreferences.Click += this.OnEditPreferences;
            // 
            // m_menuItemSeparator8
            // 
            this.m_menuItemSeparator8.Index = 20;
            this.m_menuItemSeparator8.Name = "m_menuItemSeparator8";
            this.m_menuItemSeparator8.Text = "-";
            // 
            // m_menuItemExit
            // 
            this.m_menuItemExit.Index = 21;
            this.m_menuItemExit.Shortcut = Shortcut.AltF4;
            this.m_menuItemExit.Name = "m_menuItemExit";
            this.m_menuItemExit.Text = "Exit";
            this.m_menuItemExit.Click += this.OnExitClick;
            // 
            // m_contextMenuEdit
            // 
            this.m_contextMenuEdit.MenuItems.AddRange(new[] { this.m_menuItemEditUndo, this.m_menuItemEditRedo });
            this.m_contextMenuEdit.Name = "m_contextMenuEdit";
            // 
            // m_menuItemEditUndo
            // 
            this.m_menuItemEditUndo.Index = 0;
            this.m_menuItemEditUndo.Shortcut = Shortcut.CtrlZ;
            this.m_menuItemEditUndo.Name = "m_menuItemEditUndo";
            this.m_menuItemEditUndo.Text = "Undo";
            this.m_menuItemEditUndo.Click += this.OnMenuItemUndo_Clicked;
            // 
            // m_menuItemEditRedo
            // 
            this.m_menuItemEditRedo.Index = 1;
            this.m_menuItemEditRedo.Shortcut = Shortcut.CtrlY;
            this.m_menuItemEditRedo.Name = "m_menuItemEditRedo";
            this.m_menuItemEditRedo.Text = "Redo";
            this.m_menuItemEditRedo.Click += this.OnMenuItemRedo_Clicked;
            // 
            // m_menuItemSeparator4
            // 
            this.m_menuItemSeparator4.Index = -1;
            this.m_menuItemSeparator4.Name = "m_menuItemSeparator4";
            this.m_menuItemSeparator4.Text = "-";
            // 
            // m_contextMenuHelp
            // 
            this.m_contextMenuHelp.MenuItems.AddRange(
                new[]
                {
                    this.m_menuItemWhatsNew, this.m_menuItemHelpDynamic, this.m_menuItemShortcuts, this.m_menuItmeHelpRegistrationInfo,
                    this.m_menuItemSeparator12, this.m_menuItemHelpCheckUpdates, this.m_menuItemSeparator11, this.m_menuItemPritezaMessages,
                    this.m_menuItemPriteZa360OnlineService, this.m_menuItemSingOutPortalUser, this.m_menuItemSeparator13,
                    this.m_menuItemSendReportErrors, this.m_menuItemStartTeamViewer, this.m_menuItemSeparator14, this.m_menuItemHelpPriteZaWeb,
                    this.m_menuItemRunBackUpTool, this.m_menuItemAbout
                });
            this.m_contextMenuHelp.Name = "m_contextMenuHelp";
            // 
            // m_menuItemWhatsNew
            // 
            this.m_menuItemWhatsNew.Index = 0;
            this.m_menuItemWhatsNew.Name = "m_menuItemWhatsNew";
            this.m_menuItemWhatsNew.Text = "What's new...";
            this.m_menuItemWhatsNew.Click += this.OnMenuItemHelpWhatsNew_Click;
            // 
            // m_menuItemHelpDynamic
            // 
            this.m_menuItemHelpDynamic.Index = 1;
            this.m_menuItemHelpDynamic.Shortcut = Shortcut.F1;
            this.m_menuItemHelpDynamic.Name = "m_menuItemHelpDynamic";
            this.m_menuItemHelpDynamic.Text = "PriteZa Help...";
            this.m_menuItemHelpDynamic.Click += this.OnMenuItemHelpHowDoI_Click;
            // 
            // m_menuItemShortcuts
            // 
            this.m_menuItemShortcuts.Index = 2;
            this.m_menuItemShortcuts.Name = "m_menuItemShortcuts";
            this.m_menuItemShortcuts.Text = "Shortcuts...";
            this.m_menuItemShortcuts.Click += this.OnMenuItemShortcuts_Click;
            // 
            // m_menuItmeHelpRegistrationInfo
            // 
            this.m_menuItmeHelpRegistrationInfo.Index = 3;
            this.m_menuItmeHelpRegistrationInfo.Name = "m_menuItmeHelpRegistrationInfo";
            this.m_menuItmeHelpRegistrationInfo.Text = "Registration info...";
            this.m_menuItmeHelpRegistrationInfo.Click += this.OnMenuItemLicense_Click;
            // 
            // m_menuItemSeparator12
            // 
            this.m_menuItemSeparator12.Index = 4;
            this.m_menuItemSeparator12.Name = "m_menuItemSeparator12";
            this.m_menuItemSeparator12.Text = "-";
            // 
            // m_menuItemHelpCheckUpdates
            // 
            this.m_menuItemHelpCheckUpdates.Index = 5;
            this.m_menuItemHelpCheckUpdates.MenuItems.AddRange(
                new[] { this.m_menuItemUpdateManager, this.m_menuItemNetworkUpdate });
            this.m_menuItemHelpCheckUpdates.Name = "m_menuItemHelpCheckUpdates";
            this.m_menuItemHelpCheckUpdates.Text = "Check for Updates...";
            this.m_menuItemHelpCheckUpdates.Click += this.OnMenuItemCheckUpdates_Click;
            // 
            // m_menuItemUpdateManager
            // 
            this.m_menuItemUpdateManager.Index = 0;
            this.m_menuItemUpdateManager.Name = "m_menuItemUpdateManager";
            this.m_menuItemUpdateManager.Text = "Internet update...";
            this.m_menuItemUpdateManager.Click += this.ShowUpdatesManagerForm;
            // 
            // m_menuItemNetworkUpdate
            // 
            this.m_menuItemNetworkUpdate.Index = 1;
            this.m_menuItemNetworkUpdate.Name = "m_menuItemNetworkUpdate";
            this.m_menuItemNetworkUpdate.Text = "PriteZa Server update...";
            this.m_menuItemNetworkUpdate.Click += this.OnShowUpdateNetworkDialog;
            // 
            // m_menuItemSeparator11
            // 
            this.m_menuItemSeparator11.Index = 6;
            this.m_menuItemSeparator11.Name = "m_menuItemSeparator11";
            this.m_menuItemSeparator11.Text = "-";
            // 
            // m_menuItemPritezaMessages
            // 
            this.m_menuItemPritezaMessages.Index = 7;
            this.m_menuItemPritezaMessages.Name = "m_menuItemPritezaMessages";
            this.m_menuItemPritezaMessages.Text = "PriteZa Message Center...";
            this.m_menuItemPritezaMessages.Click += this.OnPritezaMessengerControl_Clicked;
            // 
            // m_menuItemPriteZa360OnlineService
            // 
            this.m_menuItemPriteZa360OnlineService.Index = 8;
            this.m_menuItemPriteZa360OnlineService.Name = "m_menuItemPriteZa360OnlineService";
            this.m_menuItemPriteZa360OnlineService.Text = "PriteZa 360 Online Service...";
            this.m_menuItemPriteZa360OnlineService.Click += this.ShowPriteza360WebBrowser;
            // 
            // m_menuItemSingOutPortalUser
            // 
            this.m_menuItemSingOutPortalUser.Index = 9;
            this.m_menuItemSingOutPortalUser.Name = "m_menuItemSingOutPortalUser";
            this.m_menuItemSingOutPortalUser.Text = "Log Out";
            this.m_menuItemSingOutPortalUser.Visible = false;
            this.m_menuItemSingOutPortalUser.Click += this.LogOutPriteza360;
            // 
            // m_menuItemSeparator13
            // 
            this.m_menuItemSeparator13.Index = 10;
            this.m_menuItemSeparator13.Name = "m_menuItemSeparator13";
            this.m_menuItemSeparator13.Text = "-";
            // 
            // m_menuItemSendReportErrors
            // 
            this.m_menuItemSendReportErrors.Index = 11;
            this.m_menuItemSendReportErrors.Name = "m_menuItemSendReportErrors";
            this.m_menuItemSendReportErrors.Text = "Send error report ...";
            this.m_menuItemSendReportErrors.Click += this.OnMenuItemSendPritezaErrors_Click;
            this.m_menuItemSendReportErrors.Visible = false;
            // 
            // m_menuItemStartTeamViewer
            // 
            this.m_menuItemStartTeamViewer.Index = 12;
            this.m_menuItemStartTeamViewer.Name = "m_menuItemStartTeamViewer";
            this.m_menuItemStartTeamViewer.Text = "Start TeamViewer";
            this.m_menuItemStartTeamViewer.Click += this.OnMenuItemStartTeamViewer_Click;
            // 
            // m_menuItemSeparator14
            // 
            this.m_menuItemSeparator14.Index = 13;
            this.m_menuItemSeparator14.Name = "m_menuItemSeparator14";
            this.m_menuItemSeparator14.Text = "-";
            // 
            // m_menuItemHelpPriteZaWeb
            // 
            this.m_menuItemHelpPriteZaWeb.Index = 14;
            this.m_menuItemHelpPriteZaWeb.Name = "m_menuItemHelpPriteZaWeb";
            this.m_menuItemHelpPriteZaWeb.Text = "PriteZa in Internet";
            this.m_menuItemHelpPriteZaWeb.Click += this.OnMenuItemHelpPritezaWeb_Click;
            // 
            // m_menuItemRunBackUpTool
            // 
            this.m_menuItemRunBackUpTool.Index = 15;
            this.m_menuItemRunBackUpTool.Name = "m_menuItemRunBackUpTool";
            this.m_menuItemRunBackUpTool.Text = "Run BackUpTool";
            this.m_menuItemRunBackUpTool.Click += OnMenuItemBackUpTool_Click;
            // 
            // m_menuItemAbout
            // 
            this.m_menuItemAbout.Index = 16;
            this.m_menuItemAbout.Name = "m_menuItemAbout";
            this.m_menuItemAbout.Text = "About ...";
            this.m_menuItemAbout.Click += this.OnMenuItemHelpAbout_Click;
            // 
            // m_labelPrevNext
            // 
            this.m_labelPrevNext.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.m_labelPrevNext.BackColor = System.Drawing.Color.LightSteelBlue;
            this.m_labelPrevNext.Location = new System.Drawing.Point(1, 1);
            this.m_labelPrevNext.Name = "m_labelPrevNext";
            this.m_labelPrevNext.Size = new System.Drawing.Size(112, 24);
            this.m_labelPrevNext.TabIndex = 0;
            this.m_labelPrevNext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_contextMenuView
            // 
            this.m_contextMenuView.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemViewViews, this.m_menuItemSeparator1, this.m_menuItemViewExplorer, this.m_menuItemViewSidebrowser,
                        this.m_menuItemViewBasket, this.m_menuItemSeparatorSidebrowser, this.m_menuItemHelpStartViewer, this.m_menuItemRunPriteZaHQViewer,
                        this.m_menuItemViewSeparator, this.m_menuItemFullScreenView, this.m_menuItemConsultationMode, this.m_menuItemConfigurator,
                        this.m_menuItemColorSchema, this.m_menuItemSeparator7, this.m_menuItemPriceSummary, this.m_menuItemLivingWall
                    });
            this.m_contextMenuView.Name = "m_contextMenuView";
            // 
            // m_menuItemViewViews
            // 
            this.m_menuItemViewViews.Index = 0;
            this.m_menuItemViewViews.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemFloorView, this.m_menuItemWallView, this.m_menuItemSeparator2, this.m_menuItemMuralsView,
                        this.m_menuItemMuralCapsView, this.m_menuItemApertureSidesView, this.m_menuItemCeilingView, this.m_menuItemDormerView,
                        this.m_menuItemSeparator6, this.m_menuItem3DView
                    });
            this.m_menuItemViewViews.Name = "m_menuItemViewViews";
            this.m_menuItemViewViews.Text = "Views";
            // 
            // m_menuItemFloorView
            // 
            this.m_menuItemFloorView.Index = 0;
            this.m_menuItemFloorView.Name = "m_menuItemFloorView";
            this.m_menuItemFloorView.Text = "Floor view";
            this.m_menuItemFloorView.Click += this.OnView;
            // 
            // m_menuItemWallView
            // 
            this.m_menuItemWallView.Index = 1;
            this.m_menuItemWallView.Name = "m_menuItemWallView";
            this.m_menuItemWallView.Text = "Wall view";
            this.m_menuItemWallView.Click += this.OnView;
            // 
            // m_menuItemSeparator2
            // 
            this.m_menuItemSeparator2.Index = 2;
            this.m_menuItemSeparator2.Name = "m_menuItemSeparator2";
            this.m_menuItemSeparator2.Text = "-";
            // 
            // m_menuItemMuralsView
            // 
            this.m_menuItemMuralsView.Index = 3;
            this.m_menuItemMuralsView.Name = "m_menuItemMuralsView";
            this.m_menuItemMuralsView.Text = "Murals view";
            this.m_menuItemMuralsView.Click += this.OnView;
            // 
            // m_menuItemMuralCapsView
            // 
            this.m_menuItemMuralCapsView.Index = 4;
            this.m_menuItemMuralCapsView.Name = "m_menuItemMuralCapsView";
            this.m_menuItemMuralCapsView.Text = "Mural Top / Bottom view";
            this.m_menuItemMuralCapsView.Click += this.OnView;
            // 
            // m_menuItemApertureSidesView
            // 
            this.m_menuItemApertureSidesView.Index = 5;
            this.m_menuItemApertureSidesView.Name = "m_menuItemApertureSidesView";
            this.m_menuItemApertureSidesView.Text = "Door / Window sides view";
            this.m_menuItemApertureSidesView.Click += this.OnView;
            // 
            // m_menuItemCeilingView
            // 
            this.m_menuItemCeilingView.Index = 6;
            this.m_menuItemCeilingView.Name = "m_menuItemCeilingView";
            this.m_menuItemCeilingView.Text = "Ceiling view";
            this.m_menuItemCeilingView.Click += this.OnView;
            // 
            // m_menuItemDormerView
            // 
            this.m_menuItemDormerView.Index = 7;
            this.m_menuItemDormerView.Name = "m_menuItemDormerView";
            this.m_menuItemDormerView.Text = "Dormer view";
            this.m_menuItemDormerView.Click += this.OnView;
            // 
            // m_menuItemSeparator6
            // 
            this.m_menuItemSeparator6.Index = 8;
            this.m_menuItemSeparator6.Name = "m_menuItemSeparator6";
            this.m_menuItemSeparator6.Text = "-";
            // 
            // m_menuItem3DView
            // 
            this.m_menuItem3DView.Index = 9;
            this.m_menuItem3DView.Name = "m_menuItem3DView";
            this.m_menuItem3DView.Text = "3D view";
            this.m_menuItem3DView.Click += this.OnView;
            // 
            // m_menuItemSeparator1
            // 
            this.m_menuItemSeparator1.Index = 1;
            this.m_menuItemSeparator1.Name = "m_menuItemSeparator1";
            this.m_menuItemSeparator1.Text = "-";
            // 
            // m_menuItemViewExplorer
            // 
            this.m_menuItemViewExplorer.Index = 2;
            this.m_menuItemViewExplorer.MenuItems.AddRange(
                new[]
                    {
                        this.m_menuItemExplorerProjectVariations, this.m_menuItemExplorerWalls, this.m_menuItemExplorerAperture,
                        this.m_menuItemExplorerRoofs, this.m_menuItemExplorerTiles, this.m_menuItemExplorerMaterials, this.m_menuItemExplorerEdges,
                        this.m_menuItemExplorerRoomElement, this.m_menuItemExplorerKitchenElement, this.m_menuItemExplorerLights,
                        this.m_menuItemExplorerViewpoints, this.m_menuItemExplorerOutput
                    });
            this.m_menuItemViewExplorer.Name = "m_menuItemViewExplorer";
            this.m_menuItemViewExplorer.Text = "Explorer";
            // 
            // m_menuItemExplorerProjectVariations
            // 
            this.m_menuItemExplorerProjectVariations.Index = 0;
            this.m_menuItemExplorerProjectVariations.Name = "m_menuItemExplorerProjectVariations";
            this.m_menuItemExplorerProjectVariations.Text = "Project Variations";
            this.m_menuItemExplorerProjectVariations.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerWalls
            // 
            this.m_menuItemExplorerWalls.Index = 1;
            this.m_menuItemExplorerWalls.Name = "m_menuItemExplorerWalls";
            this.m_menuItemExplorerWalls.Text = "Walls";
            this.m_menuItemExplorerWalls.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerAperture
            // 
            this.m_menuItemExplorerAperture.Index = 2;
            this.m_menuItemExplorerAperture.Name = "m_menuItemExplorerAperture";
            this.m_menuItemExplorerAperture.Text = "Doors/Windows";
            this.m_menuItemExplorerAperture.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerRoofs
            // 
            this.m_menuItemExplorerRoofs.Index = 3;
            this.m_menuItemExplorerRoofs.Name = "m_menuItemExplorerRoofs";
            this.m_menuItemExplorerRoofs.Text = "Roofs/Dormers";
            this.m_menuItemExplorerRoofs.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerTiles
            // 
            this.m_menuItemExplorerTiles.Index = 4;
            this.m_menuItemExplorerTiles.Name = "m_menuItemExplorerTiles";
            this.m_menuItemExplorerTiles.Text = "Tiles";
            this.m_menuItemExplorerTiles.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerMaterials
            // 
            this.m_menuItemExplorerMaterials.Index = 5;
            this.m_menuItemExplorerMaterials.Name = "m_menuItemExplorerMaterials";
            this.m_menuItemExplorerMaterials.Text = "Materials";
            this.m_menuItemExplorerMaterials.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerEdges
            // 
            this.m_menuItemExplorerEdges.Index = 6;
            this.m_menuItemExplorerEdges.Name = "m_menuItemExplorerEdges";
            this.m_menuItemExplorerEdges.Text = "Edges";
            this.m_menuItemExplorerEdges.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerRoomElement
            // 
            this.m_menuItemExplorerRoomElement.Index = 7;
            this.m_menuItemExplorerRoomElement.Name = "m_menuItemExplorerRoomElement";
            this.m_menuItemExplorerRoomElement.Text = "Room elements";
            this.m_menuItemExplorerRoomElement.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerKitchenElement
            // 
            this.m_menuItemExplorerKitchenElement.Index = 8;
            this.m_menuItemExplorerKitchenElement.Name = "m_menuItemExplorerKitchenElement";
            this.m_menuItemExplorerKitchenElement.Text = "Kitchen elements";
            this.m_menuItemExplorerKitchenElement.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerLights
            // 
            this.m_menuItemExplorerLights.Index = 9;
            this.m_menuItemExplorerLights.Name = "m_menuItemExplorerLights";
            this.m_menuItemExplorerLights.Text = "Lights";
            this.m_menuItemExplorerLights.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerViewpoints
            // 
            this.m_menuItemExplorerViewpoints.Index = 10;
            this.m_menuItemExplorerViewpoints.Name = "m_menuItemExplorerViewpoints";
            this.m_menuItemExplorerViewpoints.Text = "Viewpoints";
            this.m_menuItemExplorerViewpoints.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemExplorerOutput
            // 
            this.m_menuItemExplorerOutput.Index = 11;
            this.m_menuItemExplorerOutput.Name = "m_menuItemExplorerOutput";
            this.m_menuItemExplorerOutput.Text = "Output";
            this.m_menuItemExplorerOutput.Click += this.OnShowExplorerTabPage;
            // 
            // m_menuItemViewSidebrowser
            // 
            this.m_menuItemViewSidebrowser.Index = 3;
            this.m_menuItemViewSidebrowser.Name = "m_menuItemViewSidebrowser";
            this.m_menuItemViewSidebrowser.Text = "Side browser";
            // 
            // m_menuItemSeparatorSidebrowser
            // 
            this.m_menuItemSeparatorSidebrowser.Index = 5;
            this.m_menuItemSeparatorSidebrowser.Name = "m_menuItemSeparatorSidebrowser";
            this.m_menuItemSeparatorSidebrowser.Text = "-";
            // 
            // m_menuItemViewBasket
            // 
            this.m_menuItemViewBasket.Index = 4;
            this.m_menuItemViewBasket.MenuItems.AddRange(new[] { this.m_menuItemBasketCreateBasket });
            this.m_menuItemViewBasket.Name = "m_menuItemViewBasket";
            this.m_menuItemViewBasket.Text = "Basket";
            // 
            // m_menuItemBasketCreateBasket
            // 
            this.m_menuItemBasketCreateBasket.Index = 0;
            this.m_menuItemBasketCreateBasket.Name = "m_menuItemBasketCreateBasket";
            this.m_menuItemBasketCreateBasket.Text = "Create new basket";
            this.m_menuItemBasketCreateBasket.Click += this.OnMenuItemNewBasket_Click;
            // 
            // m_menuItemHelpStartViewer
            // 
            this.m_menuItemHelpStartViewer.Index = 6;
            this.m_menuItemHelpStartViewer.Name = "m_menuItemHelpStartViewer";
            this.m_menuItemHelpStartViewer.Text = "Run PriteZa Viewer...";
            this.m_menuItemHelpStartViewer.Click += this.OnRunViewer;
            // 
            // m_menuItemRunPriteZaHQViewer
            // 
            this.m_menuItemRunPriteZaHQViewer.Index = 15;
            this.m_menuItemRunPriteZaHQViewer.Name = "m_menuItemRunPriteZaHQViewer";
            this.m_menuItemRunPriteZaHQViewer.Text = "Run ViMotion";
            this.m_menuItemRunPriteZaHQViewer.Click += this.OnPritezaHQExport;
            // 
            // m_menuItemViewSeparator
            // 
            this.m_menuItemViewSeparator.Index = 7;
            this.m_menuItemViewSeparator.Name = "m_menuItemViewSeparator";
            this.m_menuItemViewSeparator.Text = "-";
            // 
            // m_menuItemFullScreenView
            // 
            this.m_menuItemFullScreenView.Index = 8;
            this.m_menuItemFullScreenView.Shortcut = Shortcut.F11;
            this.m_menuItemFullScreenView.Name = "m_menuItemFullScreenView";
            this.m_menuItemFullScreenView.Text = "Full Screen View";
            this.m_menuItemFullScreenView.Click += this.OnMenuItemFullscreen_Click;
            // 
            // m_menuItemConsultationMode
            // 
            this.m_menuItemConsultationMode.Index = 9;
            this.m_menuItemConsultationMode.Shortcut = Shortcut.CtrlF11;
            this.m_menuItemConsultationMode.Name = "m_menuItemConsultationMode";
            this.m_menuItemConsultationMode.Text = "Consultation Mode";
            this.m_menuItemConsultationMode.Click += this.OnMenuItemConsultationMode_Click;
            // 
            // m_menuItemConfigurator
            // 
            this.m_menuItemConfigurator.Index = 10;
            this.m_menuItemConfigurator.Shortcut = Shortcut.CtrlF9;
            this.m_menuItemConfigurator.Name = "m_menuItemConfigurator";
            this.m_menuItemConfigurator.Text = "Ultimate";
            this.m_menuItemConfigurator.Click += this.OnViewConfigurator;
            // 
            // m_menuItemColorSchema
            // 
            this.m_menuItemColorSchema.Enabled = false;
            this.m_menuItemColorSchema.Index = 11;
            this.m_menuItemColorSchema.Name = "m_menuItemColorSchema";
            this.m_menuItemColorSchema.Text = "Color Schema";
            this.m_menuItemColorSchema.Visible = false;
            this.m_menuItemColorSchema.Click += this.OnMenuItemColorSchemasSelection_Click;
            // 
            // m_menuItemSeparator7
            // 
            this.m_menuItemSeparator7.Index = 12;
            this.m_menuItemSeparator7.Name = "m_menuItemSeparator7";
            this.m_menuItemSeparator7.Text = "-";
            // 
            // m_menuItemPriceSummary
            // 
            this.m_menuItemPriceSummary.Index = 13;
            this.m_menuItemPriceSummary.Name = "m_menuItemPriceSummary";
            this.m_menuItemPriceSummary.Text = "Price Summary";
            this.m_menuItemPriceSummary.Click += this.OnMenuItemPriceSummary_Click;
            // 
            // m_menuItemLivingWall
            // 
            this.m_menuItemLivingWall.Index = 14;
            this.m_menuItemLivingWall.Shortcut = Shortcut.F8;
            this.m_menuItemLivingWall.Name = "m_menuItemLivingWall";
            this.m_menuItemLivingWall.Text = "Living Wall";
            this.m_menuItemLivingWall.Click += this.OnLivingWallContStateChanged;
            // 
            // m_panelNavigationCotrols
            // 
            this.m_panelNavigationCotrols.BackColor = System.Drawing.Color.Transparent;
            this.m_panelNavigationCotrols.Controls.Add(this.m_dockNavigationPanel);
            this.m_panelNavigationCotrols.Controls.Add(this.m_buttonNavigationPanel);
            this.m_panelNavigationCotrols.Dock = DockStyle.Bottom;
            this.m_panelNavigationCotrols.Location = new System.Drawing.Point(0, 720);
            this.m_panelNavigationCotrols.Name = "m_panelNavigationCotrols";
            this.m_panelNavigationCotrols.Size = new System.Drawing.Size(300, 48);
            this.m_panelNavigationCotrols.TabIndex = 1;
            this.m_panelNavigationCotrols.Paint += this.OnNavigationPanelPaint;
            // 
            // m_dockNavigationPanel
            // 
            this.m_dockNavigationPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_dockNavigationPanel.Dock = DockStyle.Fill;
            this.m_dockNavigationPanel.Location = new System.Drawing.Point(0, 0);
            this.m_dockNavigationPanel.Name = "m_dockNavigationPanel";
            this.m_dockNavigationPanel.Size = new System.Drawing.Size(300, 200);
            this.m_dockNavigationPanel.TabIndex = 1;
            // 
            // m_panelNavigationPrevNext
            // 
            this.m_panelNavigationPrevNext.Controls.Add(this.m_buttonPrevView);
            this.m_panelNavigationPrevNext.Controls.Add(this.m_buttonNextView);
            this.m_panelNavigationPrevNext.Controls.Add(this.m_labelPrevNext);
            this.m_panelNavigationPrevNext.Location = new System.Drawing.Point(16, 0);
            this.m_panelNavigationPrevNext.Name = "m_panelNavigationPrevNext";
            this.m_panelNavigationPrevNext.Size = new System.Drawing.Size(114, 44);
            this.m_panelNavigationPrevNext.TabIndex = 1;
            this.m_panelNavigationPrevNext.Paint += this.OnPaintPrevNext;
            // 
            // m_buttonPrevView
            // 
            this.m_buttonPrevView.AdvancedMode = false;
            this.m_buttonPrevView.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.m_buttonPrevView.AutoCheck = false;
            this.m_buttonPrevView.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrevView.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrevView.BorderStyleLeft = BorderStyles.Etched;
            this.m_buttonPrevView.BorderStyleRight = BorderStyles.Raised;
            this.m_buttonPrevView.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrevView.Checked = false;
            this.m_buttonPrevView.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPrevView.Description = "";
            this.m_buttonPrevView.DisabledIcon = null;
            this.m_buttonPrevView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPrevView.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrevView.Icon = null;
            this.m_buttonPrevView.IconMouseDown = null;
            this.m_buttonPrevView.IconMouseOver = null;
            this.m_buttonPrevView.IgnoreSkin = false;
            this.m_buttonPrevView.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPrevView.Location = new System.Drawing.Point(1, 24);
            this.m_buttonPrevView.Name = "m_buttonPrevView";
            this.m_buttonPrevView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrevView.ShowDialogIndicator = false;
            this.m_buttonPrevView.ShowSettingsIndicator = false;
            this.m_buttonPrevView.Size = new System.Drawing.Size(56, 20);
            this.m_buttonPrevView.Style = ButtonStyles.Middle;
            this.m_buttonPrevView.TabIndex = 0;
            this.m_buttonPrevView.TabStop = false;
            this.m_buttonPrevView.TextAntiAlias = false;
            this.m_buttonPrevView.TextOffset = 0;
            this.m_buttonPrevView.UseVisualStyleBackColor = false;
            this.m_buttonPrevView.Click += this.OnPrevView;
            // 
            // m_buttonNextView
            // 
            this.m_buttonNextView.AdvancedMode = false;
            this.m_buttonNextView.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.m_buttonNextView.AutoCheck = false;
            this.m_buttonNextView.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNextView.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNextView.BorderStyleLeft = BorderStyles.Sunken;
            this.m_buttonNextView.BorderStyleRight = BorderStyles.Etched;
            this.m_buttonNextView.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNextView.Checked = false;
            this.m_buttonNextView.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNextView.Description = "";
            this.m_buttonNextView.DisabledIcon = null;
            this.m_buttonNextView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonNextView.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNextView.Icon = null;
            this.m_buttonNextView.IconMouseDown = null;
            this.m_buttonNextView.IconMouseOver = null;
            this.m_buttonNextView.IgnoreSkin = false;
            this.m_buttonNextView.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonNextView.Location = new System.Drawing.Point(57, 24);
            this.m_buttonNextView.Name = "m_buttonNextView";
            this.m_buttonNextView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNextView.ShowDialogIndicator = false;
            this.m_buttonNextView.ShowSettingsIndicator = false;
            this.m_buttonNextView.Size = new System.Drawing.Size(56, 20);
            this.m_buttonNextView.Style = ButtonStyles.Middle;
            this.m_buttonNextView.TabIndex = 0;
            this.m_buttonNextView.TabStop = false;
            this.m_buttonNextView.TextAntiAlias = false;
            this.m_buttonNextView.TextOffset = 0;
            this.m_buttonNextView.UseVisualStyleBackColor = false;
            this.m_buttonNextView.Click += this.OnNextView;
            // 
            // m_buttonNavigationPanel
            // 
            this.m_buttonNavigationPanel.AdvancedMode = false;
            this.m_buttonNavigationPanel.Dock = DockStyle.Bottom;
            this.m_buttonNavigationPanel.AutoCheck = false;
            this.m_buttonNavigationPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNavigationPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNavigationPanel.BorderStyleLeft = BorderStyles.None;
            this.m_buttonNavigationPanel.BorderStyleRight = BorderStyles.None;
            this.m_buttonNavigationPanel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNavigationPanel.Checked = false;
            this.m_buttonNavigationPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNavigationPanel.Description = "Navigation Panel";
            this.m_buttonNavigationPanel.DisabledIcon = null;
            this.m_buttonNavigationPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonNavigationPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonNavigationPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNavigationPanel.Icon = null;
            this.m_buttonNavigationPanel.IconMouseDown = null;
            this.m_buttonNavigationPanel.IconMouseOver = null;
            this.m_buttonNavigationPanel.IgnoreSkin = false;
            this.m_buttonNavigationPanel.Location = new System.Drawing.Point(0, 0);
            this.m_buttonNavigationPanel.Name = "m_buttonNavigationPanel";
            this.m_buttonNavigationPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNavigationPanel.ShowDialogIndicator = false;
            this.m_buttonNavigationPanel.ShowSettingsIndicator = false;
            this.m_buttonNavigationPanel.Size = new System.Drawing.Size(220, 48);
            this.m_buttonNavigationPanel.Style = ButtonStyles.Last;
            this.m_buttonNavigationPanel.TabIndex = 0;
            this.m_buttonNavigationPanel.TabStop = false;
            this.m_buttonNavigationPanel.Text = "Navigation Panel";
            this.m_buttonNavigationPanel.TextAntiAlias = false;
            this.m_buttonNavigationPanel.UseVisualStyleBackColor = false;
            this.m_buttonNavigationPanel.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.m_buttonNavigationPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonNavigationPanel.CheckedChanged += this.OnNavigationPanel;
            // 
            // m_panelToolBar
            // 
            this.m_panelToolBar.Dock = DockStyle.Bottom;
            this.m_panelToolBar.Location = new System.Drawing.Point(0, 720);
            this.m_panelToolBar.Name = "m_panelToolBar";
            this.m_panelToolBar.Size = new System.Drawing.Size(1260, 48);
            this.m_panelToolBar.TabIndex = 3;
            this.m_panelToolBar.TopBorder = true;
            this.m_panelToolBar.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            // 
            // m_panelTopSeparator
            // 
            this.m_panelTopSeparator.Dock = DockStyle.Top;
            this.m_panelTopSeparator.Location = new System.Drawing.Point(0, 720);
            this.m_panelTopSeparator.Name = "m_panelTopSeparator";
            this.m_panelTopSeparator.Size = new System.Drawing.Size(1260, 2);
            this.m_panelTopSeparator.TabIndex = 3;
            this.m_panelTopSeparator.TopBorder = true;
            // 
            // m_panelFunctional
            // 
            this.m_panelFunctional.Controls.Add(this.m_panelNavigationCotrols);
            this.m_panelFunctional.Controls.Add(this.m_splitterNavigationPanel);
            this.m_panelFunctional.Dock = DockStyle.Right;
            this.m_panelFunctional.Location = new System.Drawing.Point(1260, 37);
            this.m_panelFunctional.Name = "m_panelFunctional";
            this.m_panelFunctional.Size = new System.Drawing.Size(300, 731);
            this.m_panelFunctional.TabIndex = 1;
            // 
            // m_splitterNavigationPanel
            // 
            this.m_splitterNavigationPanel.Dock = DockStyle.Bottom;
            this.m_splitterNavigationPanel.Location = new System.Drawing.Point(0, 718);
            this.m_splitterNavigationPanel.Name = "m_splitterNavigationPanel";
            this.m_splitterNavigationPanel.Size = new System.Drawing.Size(300, 2);
            this.m_splitterNavigationPanel.TabIndex = 1;
            this.m_splitterNavigationPanel.TabStop = false;
            this.m_splitterNavigationPanel.Visible = false;
            // 
            // m_timerPressedNavigationButton
            // 
            this.m_timerPressedNavigationButton.Interval = 400;
            this.m_timerPressedNavigationButton.Tick += this.OnTimerTickNavigButtonPressed;
            // 
            // m_panelWorkArea
            // 
            this.m_panelWorkArea.BackColor = System.Drawing.SystemColors.Window;
            this.m_panelWorkArea.Dock = DockStyle.Fill;
            this.m_panelWorkArea.IsCurrent = false;
            this.m_panelWorkArea.Location = new System.Drawing.Point(0, 60);
            this.m_panelWorkArea.Name = "m_panelWorkArea";
            this.m_panelWorkArea.Size = new System.Drawing.Size(1260, 660);
            this.m_panelWorkArea.TabIndex = 2;
            this.m_panelWorkArea.Controls.Add(this.m_panelTopSeparator);
            // 
            // TopPanel
            // 
            this.TopPanel.Advanced3DBorder = false;
            this.TopPanel.AutoSize = false;
            this.TopPanel.Controls.Add(this.m_panelTopLeft);
            this.TopPanel.Controls.Add(this.m_panelLogo);
            this.TopPanel.Controls.Add(this.m_panelTopRight);
            this.TopPanel.Dock = DockStyle.Top;
            this.TopPanel.IgnoreSkin = false;
            this.TopPanel.IsCurrent = false;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.NeedPaintDeepness = false;
            this.TopPanel.Size = new System.Drawing.Size(1560, 34);
            this.TopPanel.TabIndex = 1;
            this.TopPanel.UseGradient = false;
            this.TopPanel.BottomBorder = false;
            this.TopPanel.Padding = new System.Windows.Forms.Padding(0);
            // 
            // m_splitterSidePanel
            // 
            this.m_splitterSidePanel.AllowDrop = true;
            this.m_splitterSidePanel.ButtonStartOffset = 20;
            this.m_splitterSidePanel.Location = new System.Drawing.Point(123, 56);
            this.m_splitterSidePanel.MinExtra = 0;
            this.m_splitterSidePanel.MinSize = 0;
            this.m_splitterSidePanel.Name = "m_splitterSidePanel";
            this.m_splitterSidePanel.Size = new System.Drawing.Size(6, 560);
            this.m_splitterSidePanel.TabIndex = 5;
            this.m_splitterSidePanel.TabStop = false;
            this.m_splitterSidePanel.DragEnter += this.OnBasketDragEnter;
            this.m_splitterSidePanel.OnActivateBasket += this.basketControl_OnActivateBasket;
            this.m_splitterSidePanel.MouseEnter += this.OnBasketMouseEnter;
            this.m_splitterSidePanel.SplitterMoved += this.OnSplitterMoved;
            // 
            // m_panelSelectionBasket
            // 
            this.m_panelSelectionBasket.Dock = DockStyle.Left;
            this.m_panelSelectionBasket.Location = new System.Drawing.Point(0, 56);
            this.m_panelSelectionBasket.Name = "m_panelSelectionBasket";
            this.m_panelSelectionBasket.Size = new System.Drawing.Size(123, 560);
            this.m_panelSelectionBasket.TabIndex = 45;
            this.m_panelSelectionBasket.Controls.Add(this.m_panelBasketTabCtrl);
            this.m_panelSelectionBasket.Controls.Add(this.m_panelTop);
            this.m_panelSelectionBasket.Controls.Add(this.m_panelBottomBasket);
            // 
            // m_panelBottomBasket
            // 
            this.m_panelBottomBasket.Dock = DockStyle.Bottom;
            this.m_panelBottomBasket.Location = new System.Drawing.Point(0, 260);
            this.m_panelBottomBasket.Name = "m_panelBottomBasket";
            this.m_panelBottomBasket.Size = new System.Drawing.Size(123, 300);
            this.m_panelBottomBasket.TabIndex = 4;
            this.m_panelBottomBasket.Visible = false;
            // 
            // m_panelBasketTabCtrl
            // 
            this.m_panelBasketTabCtrl.Dock = DockStyle.Fill;
            this.m_panelBasketTabCtrl.Location = new System.Drawing.Point(0, 56);
            this.m_panelBasketTabCtrl.Name = "m_panelSelectionBasket";
            this.m_panelBasketTabCtrl.Size = new System.Drawing.Size(123, 560);
            this.m_panelBasketTabCtrl.TabIndex = 4;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Advanced3DBorder = false;
            this.m_panelTop.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTop.Controls.Add(this.m_buttonDockUnDockBasketBrowser);
            this.m_panelTop.Controls.Add(this.m_buttonShowCorrespondingBigBrowser);
            this.m_panelTop.Controls.Add(this.m_labelBasketTitle);
            this.m_panelTop.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelTop.Dock = DockStyle.Top;
            this.m_panelTop.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelTop.IgnoreSkin = false;
            this.m_panelTop.IsCurrent = false;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTopBasket";
            this.m_panelTop.NeedPaintDeepness = false;
            this.m_panelTop.Size = new System.Drawing.Size(260, 28);
            this.m_panelTop.TabIndex = 3;
            this.m_panelTop.UseGradient = false;
            this.m_panelTop.BottomBorder = true;
            this.m_panelTop.TopBorder = true;
            // 
            // m_labelBasketTitle
            // 
            this.m_labelBasketTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.m_labelBasketTitle.AutoSize = false;
            this.m_labelBasketTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelBasketTitle.Location = new System.Drawing.Point(0, 2);
            this.m_labelBasketTitle.Padding = new System.Windows.Forms.Padding(2);
            this.m_labelBasketTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_labelBasketTitle.Name = "m_labelBasketTitle";
            this.m_labelBasketTitle.Size = new System.Drawing.Size(150, 24);
            this.m_labelBasketTitle.TabIndex = 46;
            this.m_labelBasketTitle.UseMnemonic = false;
            this.m_labelBasketTitle.Click += this.OnMouseClick;
            this.m_labelBasketTitle.MouseEnter += this.OnMouseEnter;
            this.m_labelBasketTitle.MouseLeave += this.OnMouseLeave;
            // 
            // m_buttonDockUnDockBasketBrowser
            // 
            this.m_buttonDockUnDockBasketBrowser.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonDockUnDockBasketBrowser.Location = new System.Drawing.Point(236, 2);
            this.m_buttonDockUnDockBasketBrowser.Name = "m_buttonDockUnDockBasketBrowser";
            this.m_buttonDockUnDockBasketBrowser.Size = new System.Drawing.Size(24, 24);
            this.m_buttonDockUnDockBasketBrowser.Style = ButtonStyles.Standart;
            this.m_buttonDockUnDockBasketBrowser.TabIndex = 2;
            this.m_buttonDockUnDockBasketBrowser.Click += this.OnSelectionBasketShow;
            // 
            // m_buttonShowCorrespondingBigBrowser
            // 
            this.m_buttonShowCorrespondingBigBrowser.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonShowCorrespondingBigBrowser.Location = new System.Drawing.Point(212, 2);
            this.m_buttonShowCorrespondingBigBrowser.Name = "m_buttonShowCorrespondingBigBrowser";
            this.m_buttonShowCorrespondingBigBrowser.Size = new System.Drawing.Size(24, 24);
            this.m_buttonShowCorrespondingBigBrowser.Style = ButtonStyles.Standart;
            this.m_buttonShowCorrespondingBigBrowser.TabIndex = 3;
            this.m_buttonShowCorrespondingBigBrowser.Click += this.OnSelectionBasketBigBrowserShow;
            // 
            // m_mainMenu
            // 
            this.m_mainMenu.Dock = DockStyle.Left;
            this.m_mainMenu.IndexItem = -1;
            this.m_mainMenu.Location = new System.Drawing.Point(60, 0);
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.ShowContextMainMenu = false;
            this.m_mainMenu.Size = new System.Drawing.Size(295, 35);
            this.m_mainMenu.TabIndex = 6;
            // 
            // m_panelTopLeft
            // 
            this.m_panelTopLeft.Advanced3DBorder = false;
            this.m_panelTopLeft.Controls.Add(this.m_buttonDalvazaExportInBeratungCenter);
            this.m_panelTopLeft.Controls.Add(this.m_customerEditionalFunctionlButton);
            this.m_panelTopLeft.Controls.Add(this.m_editionalFunctionlSecondButton);
            this.m_panelTopLeft.Controls.Add(this.m_separator6);
            this.m_panelTopLeft.Controls.Add(this.m_panelTopMenuButtons);
            this.m_panelTopLeft.Controls.Add(this.m_panelProjectName);
            this.m_panelTopLeft.Controls.Add(this.m_mainMenu);
            this.m_panelTopLeft.Controls.Add(this.m_panelVariations);
            this.m_panelTopLeft.Controls.Add(this.m_panelPrice);
            this.m_panelTopLeft.Controls.Add(this.m_panelUserInfo);
            this.m_panelTopLeft.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTopLeft.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopLeft.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelTopLeft.Dock = DockStyle.Fill;
            this.m_panelTopLeft.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelTopLeft.IgnoreSkin = false;
            this.m_panelTopLeft.IsCurrent = false;
            this.m_panelTopLeft.Location = new System.Drawing.Point(80, 0);
            this.m_panelTopLeft.Name = "m_panelTopLeft";
            this.m_panelTopLeft.NeedPaintDeepness = false;
            this.m_panelTopLeft.Size = new System.Drawing.Size(1340, 34);
            this.m_panelTopLeft.TabIndex = 5;
            this.m_panelTopLeft.UseGradient = false;
            this.m_panelTopLeft.Padding = new System.Windows.Forms.Padding(0);
            // 
            // m_panelTopMenuButtons
            // 
            this.m_panelTopMenuButtons.Advanced3DBorder = false;
            this.m_panelTopMenuButtons.Dock = DockStyle.Left;
            this.m_panelTopMenuButtons.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTopMenuButtons.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonPhotoTuningFast);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonPhotoTuning);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonSavePanorama);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonSavePicture);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonViMotion);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonVariations);
            this.m_panelTopMenuButtons.Controls.Add(this.m_updatesManagerInfoPanel);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonPriteZa360);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonMessage);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonRedo);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonUndo);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonSave);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonOpen);
            this.m_panelTopMenuButtons.Controls.Add(this.m_buttonNew);
            this.m_panelTopMenuButtons.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelTopMenuButtons.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelTopMenuButtons.IgnoreSkin = false;
            this.m_panelTopMenuButtons.IsCurrent = false;
            this.m_panelTopMenuButtons.Location = new System.Drawing.Point(80, 0);
            this.m_panelTopMenuButtons.Name = "m_panelTopMenuButtons";
            this.m_panelTopMenuButtons.NeedPaintDeepness = false;
            this.m_panelTopMenuButtons.Size = new System.Drawing.Size(370, 34);
            this.m_panelTopMenuButtons.TabIndex = 5;
            this.m_panelTopMenuButtons.UseGradient = false;
            // 
            // m_customerEditionalFunctionlButton
            // 
            this.m_customerEditionalFunctionlButton.AdvancedMode = true;
            this.m_customerEditionalFunctionlButton.AutoCheck = false;
            this.m_customerEditionalFunctionlButton.BackColor = System.Drawing.Color.Transparent;
            this.m_customerEditionalFunctionlButton.BackColorGradient = System.Drawing.Color.White;
            this.m_customerEditionalFunctionlButton.BorderStyleLeft = BorderStyles.None;
            this.m_customerEditionalFunctionlButton.BorderStyleRight = BorderStyles.None;
            this.m_customerEditionalFunctionlButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_customerEditionalFunctionlButton.Checked = false;
            this.m_customerEditionalFunctionlButton.Dock = DockStyle.Left;
            this.m_customerEditionalFunctionlButton.Description = "";
            this.m_customerEditionalFunctionlButton.DisabledIcon = null;
            this.m_customerEditionalFunctionlButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_customerEditionalFunctionlButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_customerEditionalFunctionlButton.Icon = null;
            this.m_customerEditionalFunctionlButton.IconMouseDown = null;
            this.m_customerEditionalFunctionlButton.IconMouseOver = null;
            this.m_customerEditionalFunctionlButton.IgnoreSkin = false;
            this.m_customerEditionalFunctionlButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_customerEditionalFunctionlButton.Location = new System.Drawing.Point(272, 0);
            this.m_customerEditionalFunctionlButton.Name = "m_customerEditionalFunctionlButton";
            this.m_customerEditionalFunctionlButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_customerEditionalFunctionlButton.ShowDialogIndicator = false;
            this.m_customerEditionalFunctionlButton.ShowSettingsIndicator = false;
            this.m_customerEditionalFunctionlButton.Size = new System.Drawing.Size(128, 34);
            this.m_customerEditionalFunctionlButton.Style = ButtonStyles.Standart;
            this.m_customerEditionalFunctionlButton.TabIndex = 19;
            this.m_customerEditionalFunctionlButton.TabStop = false;
            this.m_customerEditionalFunctionlButton.Text = "Комплексная продажа";
            this.m_customerEditionalFunctionlButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_customerEditionalFunctionlButton.TextAntiAlias = false;
            this.m_customerEditionalFunctionlButton.TextOffset = 0;
            this.m_customerEditionalFunctionlButton.UseVisualStyleBackColor = false;
            this.m_customerEditionalFunctionlButton.Visible = false;
            this.m_customerEditionalFunctionlButton.Click += this.OnCustomerEditionalFunction;
            // 
            // m_buttonDalvazaExportInBeratungCenter
            // 
            this.m_buttonDalvazaExportInBeratungCenter.AdvancedMode = true;
            this.m_buttonDalvazaExportInBeratungCenter.AutoCheck = false;
            this.m_buttonDalvazaExportInBeratungCenter.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDalvazaExportInBeratungCenter.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDalvazaExportInBeratungCenter.BorderStyleLeft = BorderStyles.None;
            this.m_buttonDalvazaExportInBeratungCenter.BorderStyleRight = BorderStyles.None;
            this.m_buttonDalvazaExportInBeratungCenter.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDalvazaExportInBeratungCenter.Checked = false;
            this.m_buttonDalvazaExportInBeratungCenter.Dock = DockStyle.Left;
            this.m_buttonDalvazaExportInBeratungCenter.Description = "";
            this.m_buttonDalvazaExportInBeratungCenter.DisabledIcon = null;
            this.m_buttonDalvazaExportInBeratungCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonDalvazaExportInBeratungCenter.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonDalvazaExportInBeratungCenter.Icon = null;
            this.m_buttonDalvazaExportInBeratungCenter.IconMouseDown = null;
            this.m_buttonDalvazaExportInBeratungCenter.IconMouseOver = null;
            this.m_buttonDalvazaExportInBeratungCenter.IgnoreSkin = false;
            this.m_buttonDalvazaExportInBeratungCenter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDalvazaExportInBeratungCenter.Location = new System.Drawing.Point(272, 0);
            this.m_buttonDalvazaExportInBeratungCenter.Name = "m_buttonDalvazaExportInBeratungCenter";
            this.m_buttonDalvazaExportInBeratungCenter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDalvazaExportInBeratungCenter.ShowDialogIndicator = false;
            this.m_buttonDalvazaExportInBeratungCenter.ShowSettingsIndicator = false;
            this.m_buttonDalvazaExportInBeratungCenter.Size = new System.Drawing.Size(128, 34);
            this.m_buttonDalvazaExportInBeratungCenter.Style = ButtonStyles.Standart;
            this.m_buttonDalvazaExportInBeratungCenter.TabIndex = 19;
            this.m_buttonDalvazaExportInBeratungCenter.TabStop = false;
            this.m_buttonDalvazaExportInBeratungCenter.Text = "Export in Beratungscenter";
            this.m_buttonDalvazaExportInBeratungCenter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDalvazaExportInBeratungCenter.TextAntiAlias = false;
            this.m_buttonDalvazaExportInBeratungCenter.TextOffset = 0;
            this.m_buttonDalvazaExportInBeratungCenter.UseVisualStyleBackColor = false;
            this.m_buttonDalvazaExportInBeratungCenter.Visible = false;
            this.m_buttonDalvazaExportInBeratungCenter.Click += this.OnExportInBeratungCenter;
            // 
            // m_editionalFunctionlSecondButton
            // 
            this.m_editionalFunctionlSecondButton.AdvancedMode = true;
            this.m_editionalFunctionlSecondButton.AutoCheck = false;
            this.m_editionalFunctionlSecondButton.BackColor = System.Drawing.Color.Transparent;
            this.m_editionalFunctionlSecondButton.BackColorGradient = System.Drawing.Color.White;
            this.m_editionalFunctionlSecondButton.BorderStyleLeft = BorderStyles.None;
            this.m_editionalFunctionlSecondButton.BorderStyleRight = BorderStyles.None;
            this.m_editionalFunctionlSecondButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_editionalFunctionlSecondButton.Checked = false;
            this.m_editionalFunctionlSecondButton.Dock = DockStyle.Left;
            this.m_editionalFunctionlSecondButton.Description = "";
            this.m_editionalFunctionlSecondButton.DisabledIcon = null;
            this.m_editionalFunctionlSecondButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_editionalFunctionlSecondButton.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_editionalFunctionlSecondButton.Icon = null;
            this.m_editionalFunctionlSecondButton.IconMouseDown = null;
            this.m_editionalFunctionlSecondButton.IconMouseOver = null;
            this.m_editionalFunctionlSecondButton.IgnoreSkin = false;
            this.m_editionalFunctionlSecondButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_editionalFunctionlSecondButton.Location = new System.Drawing.Point(400, 0);
            this.m_editionalFunctionlSecondButton.Name = "m_editionalFunctionlSecondButton";
            this.m_editionalFunctionlSecondButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_editionalFunctionlSecondButton.ShowDialogIndicator = false;
            this.m_editionalFunctionlSecondButton.ShowSettingsIndicator = false;
            this.m_editionalFunctionlSecondButton.Size = new System.Drawing.Size(128, 34);
            this.m_editionalFunctionlSecondButton.Style = ButtonStyles.Standart;
            this.m_editionalFunctionlSecondButton.TabIndex = 100;
            this.m_editionalFunctionlSecondButton.TabStop = false;
            this.m_editionalFunctionlSecondButton.Text = "Angebotsanlage";
            this.m_editionalFunctionlSecondButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_editionalFunctionlSecondButton.TextAntiAlias = false;
            this.m_editionalFunctionlSecondButton.TextOffset = 0;
            this.m_editionalFunctionlSecondButton.UseVisualStyleBackColor = false;
            this.m_editionalFunctionlSecondButton.Visible = false;
            this.m_editionalFunctionlSecondButton.Click += this.OnEditionalFunctionSecond;
            // 
            // m_separator6
            // 
            this.m_separator6.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator6.Dock = DockStyle.Left;
            this.m_separator6.Location = new System.Drawing.Point(515, 2);
            this.m_separator6.Name = "m_separator6";
            this.m_separator6.Size = new System.Drawing.Size(2, 30);
            this.m_separator6.TabIndex = 18;
            this.m_separator6.Visible = false;
            // 
            // m_updatesManagerInfoPanel
            // 
            this.m_updatesManagerInfoPanel.Dock = DockStyle.Left;
            this.m_updatesManagerInfoPanel.BackColor = System.Drawing.Color.Red;
            this.m_updatesManagerInfoPanel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.m_updatesManagerInfoPanel.Description = "Updates";
            this.m_updatesManagerInfoPanel.Location = new System.Drawing.Point(604, 0);
            this.m_updatesManagerInfoPanel.Name = "m_updatesManagerInfoPanel";
            this.m_updatesManagerInfoPanel.Size = new System.Drawing.Size(56, 35);
            this.m_updatesManagerInfoPanel.TabIndex = 17;
            this.m_updatesManagerInfoPanel.Id = "Update";
            this.m_updatesManagerInfoPanel.Visible = true;
            this.m_updatesManagerInfoPanel.ButtonClick += this.OnUpdatesManagerInfoPanelClick;
            // 
            // m_panelProjectName
            // 
            this.m_panelProjectName.Dock = DockStyle.Right;
            this.m_panelProjectName.Controls.Add(this.m_labelProjectName);
            this.m_panelProjectName.Location = new System.Drawing.Point(0, 3);
            this.m_panelProjectName.Name = "m_panelProjectName";
            this.m_panelProjectName.Size = new System.Drawing.Size(200, 36);
            this.m_panelProjectName.TabIndex = 16;
            this.m_panelProjectName.BackColor = System.Drawing.Color.Transparent;
            this.m_panelProjectName.IgnoreSkin = false;
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.m_labelProjectName.Dock = DockStyle.Fill;
            this.m_labelProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelProjectName.Location = new System.Drawing.Point(0, 0);
            this.m_labelProjectName.Padding = new System.Windows.Forms.Padding(0, 2, 10, 0);
            this.m_labelProjectName.Name = "m_labelProjectName";
            this.m_labelProjectName.Size = new System.Drawing.Size(200, 34);
            this.m_labelProjectName.TabIndex = 12;
            this.m_labelProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelProjectName.UseMnemonic = false;
            // 
            // m_panelSeparatorPrevVariation
            // 
            this.m_panelSeparatorPrevVariation.Controls.Add(this.m_separatorProjectNameVariation);
            this.m_panelSeparatorPrevVariation.Dock = DockStyle.Right;
            this.m_panelSeparatorPrevVariation.Location = new System.Drawing.Point(547, 0);
            this.m_panelSeparatorPrevVariation.Name = "m_panelSeparatorPrevVariation";
            this.m_panelSeparatorPrevVariation.Size = new System.Drawing.Size(16, 34);
            this.m_panelSeparatorPrevVariation.TabIndex = 18;
            // 
            // m_separatorProjectNameVariation
            // 
            this.m_separatorProjectNameVariation.DarkColor = System.Drawing.Color.Transparent;
            this.m_separatorProjectNameVariation.Location = new System.Drawing.Point(6, 2);
            this.m_separatorProjectNameVariation.Name = "m_separatorProjectNameVariation";
            this.m_separatorProjectNameVariation.Size = new System.Drawing.Size(2, 30);
            this.m_separatorProjectNameVariation.TabIndex = 13;
            // 
            // m_panelVariations
            // 
            this.m_panelVariations.AutoSize = true;
            this.m_panelVariations.Controls.Add(this.m_buttonPrevVariation);
            this.m_panelVariations.Controls.Add(this.m_labelVariationName);
            this.m_panelVariations.Controls.Add(this.m_buttonNextVariation);
            this.m_panelVariations.Controls.Add(this.m_panelSeparatorNextVariation);
            this.m_panelVariations.Dock = DockStyle.Right;
            this.m_panelVariations.Location = new System.Drawing.Point(563, 0);
            this.m_panelVariations.Name = "m_panelVariations";
            this.m_panelVariations.Size = new System.Drawing.Size(0, 34);
            this.m_panelVariations.TabIndex = 17;
            // 
            // m_buttonPrevVariation
            // 
            this.m_buttonPrevVariation.AdvancedMode = true;
            this.m_buttonPrevVariation.AutoCheck = false;
            this.m_buttonPrevVariation.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPrevVariation.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrevVariation.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPrevVariation.BorderStyleRight = BorderStyles.None;
            this.m_buttonPrevVariation.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrevVariation.Checked = false;
            this.m_buttonPrevVariation.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPrevVariation.Description = "Apply previous variation";
            this.m_buttonPrevVariation.DisabledIcon = null;
            this.m_buttonPrevVariation.Dock = DockStyle.Right;
            this.m_buttonPrevVariation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPrevVariation.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrevVariation.Icon = null;
            this.m_buttonPrevVariation.IconMouseDown = null;
            this.m_buttonPrevVariation.IconMouseOver = null;
            this.m_buttonPrevVariation.IgnoreSkin = false;
            this.m_buttonPrevVariation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPrevVariation.Location = new System.Drawing.Point(0, 0);
            this.m_buttonPrevVariation.Name = "m_buttonPrevVariation";
            this.m_buttonPrevVariation.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrevVariation.ShowDialogIndicator = false;
            this.m_buttonPrevVariation.ShowSettingsIndicator = false;
            this.m_buttonPrevVariation.Size = new System.Drawing.Size(16, 34);
            this.m_buttonPrevVariation.Style = ButtonStyles.First;
            this.m_buttonPrevVariation.TabIndex = 17;
            this.m_buttonPrevVariation.TabStop = false;
            this.m_buttonPrevVariation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPrevVariation.TextAntiAlias = false;
            this.m_buttonPrevVariation.TextOffset = 0;
            this.m_buttonPrevVariation.UseVisualStyleBackColor = false;
            this.m_buttonPrevVariation.Click += this.OnPrevVariation;
            // 
            // m_labelVariationName
            // 
            this.m_labelVariationName.AutoEllipsis = true;
            this.m_labelVariationName.AutoSize = true;
            this.m_labelVariationName.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.m_labelVariationName.Dock = DockStyle.Right;
            this.m_labelVariationName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelVariationName.Location = new System.Drawing.Point(16, 0);
            this.m_labelVariationName.Name = "m_labelVariationName";
            this.m_labelVariationName.Padding = new System.Windows.Forms.Padding(4, 9, 4, 12);
            this.m_labelVariationName.Size = new System.Drawing.Size(16, 34);
            this.m_labelVariationName.TabIndex = 13;
            this.m_labelVariationName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_labelVariationName.UseMnemonic = false;
            this.m_labelVariationName.Click += this.OnOpenSelectedVariation;
            this.m_labelVariationName.MouseEnter += this.OnProjectVariationLabelMouseEnter;
            this.m_labelVariationName.MouseLeave += this.OnProjectVariationLabelMouseLeave;
            // 
            // m_panelPrice
            // 
            this.m_panelPrice.AutoSize = true;
            this.m_panelPrice.Controls.Add(this.m_buttonPrice);
            this.m_panelPrice.Dock = DockStyle.Right;
            this.m_panelPrice.Location = new System.Drawing.Point(563, 0);
            this.m_panelPrice.Name = "m_panelPrice";
            this.m_panelPrice.Size = new System.Drawing.Size(34, 34);
            this.m_panelPrice.TabIndex = 18;
            // 
            // m_buttonPrice
            // 
            this.m_buttonPrice.AdvancedMode = true;
            this.m_buttonPrice.AutoCheck = false;
            this.m_buttonPrice.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPrice.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrice.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPrice.BorderStyleRight = BorderStyles.None;
            this.m_buttonPrice.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrice.Checked = false;
            this.m_buttonPrice.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPrice.Description = "Price summary";
            this.m_buttonPrice.DisabledIcon = null;
            this.m_buttonPrice.Dock = DockStyle.Right;
            this.m_buttonPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPrice.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrice.Icon = null;
            this.m_buttonPrice.IconMouseDown = null;
            this.m_buttonPrice.IconMouseOver = null;
            this.m_buttonPrice.IgnoreSkin = false;
            this.m_buttonPrice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPrice.Location = new System.Drawing.Point(0, 0);
            this.m_buttonPrice.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
            this.m_buttonPrice.Name = "m_buttonPrice";
            this.m_buttonPrice.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrice.ShowDialogIndicator = false;
            this.m_buttonPrice.ShowSettingsIndicator = true;
            this.m_buttonPrice.Size = new System.Drawing.Size(34, 34);
            this.m_buttonPrice.Style = ButtonStyles.First;
            this.m_buttonPrice.TabIndex = 16;
            this.m_buttonPrice.TabStop = false;
            this.m_buttonPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPrice.TextAntiAlias = false;
            this.m_buttonPrice.TextOffset = 0;
            this.m_buttonPrice.UseVisualStyleBackColor = false;
            this.m_buttonPrice.Click += this.btPrices_Click;
            this.m_buttonPrice.RightClick += this.btPriceSummary_Click;
            // 
            // m_panelUserInfo
            // 
            this.m_panelUserInfo.Controls.Add(this.m_buttonUserInfo);
            this.m_panelUserInfo.Dock = DockStyle.Right;
            this.m_panelUserInfo.Location = new System.Drawing.Point(563, 0);
            this.m_panelUserInfo.Name = "m_panelUserInfo";
            this.m_panelUserInfo.Size = new System.Drawing.Size(34, 34);
            this.m_panelUserInfo.TabIndex = 19;
            // 
            // m_buttonUserInfo
            // 
            this.m_buttonUserInfo.AdvancedMode = true;
            this.m_buttonUserInfo.AutoCheck = false;
            this.m_buttonUserInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonUserInfo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUserInfo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonUserInfo.BorderStyleRight = BorderStyles.None;
            this.m_buttonUserInfo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUserInfo.Checked = false;
            this.m_buttonUserInfo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonUserInfo.DisabledIcon = null;
            this.m_buttonUserInfo.Dock = DockStyle.Right;
            this.m_buttonUserInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonUserInfo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonUserInfo.Icon = null;
            this.m_buttonUserInfo.IconMouseDown = null;
            this.m_buttonUserInfo.IconMouseOver = null;
            this.m_buttonUserInfo.IgnoreSkin = false;
            this.m_buttonUserInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonUserInfo.Location = new System.Drawing.Point(0, 0);
            this.m_buttonUserInfo.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
            this.m_buttonUserInfo.Name = "m_buttonUserInfo";
            this.m_buttonUserInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUserInfo.ShowDialogIndicator = false;
            this.m_buttonUserInfo.ShowSettingsIndicator = false;
            this.m_buttonUserInfo.Size = new System.Drawing.Size(34, 34);
            this.m_buttonUserInfo.Style = ButtonStyles.First;
            this.m_buttonUserInfo.TabIndex = 16;
            this.m_buttonUserInfo.TabStop = false;
            this.m_buttonUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonUserInfo.TextAntiAlias = false;
            this.m_buttonUserInfo.TextOffset = 0;
            this.m_buttonUserInfo.UseVisualStyleBackColor = false;
            this.m_buttonUserInfo.Click += this.btAccount_Click;
            // 
            // m_buttonNextVariation
            // 
            this.m_buttonNextVariation.AdvancedMode = true;
            this.m_buttonNextVariation.AutoCheck = false;
            this.m_buttonNextVariation.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNextVariation.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNextVariation.BorderStyleLeft = BorderStyles.None;
            this.m_buttonNextVariation.BorderStyleRight = BorderStyles.None;
            this.m_buttonNextVariation.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNextVariation.Checked = false;
            this.m_buttonNextVariation.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNextVariation.Description = "Apply next variation";
            this.m_buttonNextVariation.DisabledIcon = null;
            this.m_buttonNextVariation.Dock = DockStyle.Right;
            this.m_buttonNextVariation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonNextVariation.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNextVariation.Icon = null;
            this.m_buttonNextVariation.IconMouseDown = null;
            this.m_buttonNextVariation.IconMouseOver = null;
            this.m_buttonNextVariation.IgnoreSkin = false;
            this.m_buttonNextVariation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonNextVariation.Location = new System.Drawing.Point(32, 0);
            this.m_buttonNextVariation.Margin = new System.Windows.Forms.Padding(3, 3, 13, 3);
            this.m_buttonNextVariation.Name = "m_buttonNextVariation";
            this.m_buttonNextVariation.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNextVariation.ShowDialogIndicator = false;
            this.m_buttonNextVariation.ShowSettingsIndicator = false;
            this.m_buttonNextVariation.Size = new System.Drawing.Size(16, 34);
            this.m_buttonNextVariation.Style = ButtonStyles.First;
            this.m_buttonNextVariation.TabIndex = 16;
            this.m_buttonNextVariation.TabStop = false;
            this.m_buttonNextVariation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonNextVariation.TextAntiAlias = false;
            this.m_buttonNextVariation.TextOffset = 0;
            this.m_buttonNextVariation.UseVisualStyleBackColor = false;
            this.m_buttonNextVariation.Click += this.OnNextVariation;
            // 
            // m_panelSeparatorNextVariation
            // 
            this.m_panelSeparatorNextVariation.Dock = DockStyle.Right;
            this.m_panelSeparatorNextVariation.Location = new System.Drawing.Point(48, 0);
            this.m_panelSeparatorNextVariation.Name = "m_panelSeparatorNextVariation";
            this.m_panelSeparatorNextVariation.Size = new System.Drawing.Size(8, 34);
            this.m_panelSeparatorNextVariation.TabIndex = 18;
            // 
            // m_buttonVariations
            // 
            this.m_buttonVariations.AdvancedMode = true;
            this.m_buttonVariations.AutoCheck = false;
            this.m_buttonVariations.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonVariations.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonVariations.BorderStyleLeft = BorderStyles.Etched;
            this.m_buttonVariations.BorderStyleRight = BorderStyles.Etched;
            this.m_buttonVariations.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonVariations.Checked = false;
            this.m_buttonVariations.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonVariations.Description = "Show project Variations";
            this.m_buttonVariations.DisabledIcon = null;
            this.m_buttonVariations.Dock = DockStyle.Left;
            this.m_buttonVariations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonVariations.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonVariations.Icon = null;
            this.m_buttonVariations.Id = "Variations";
            this.m_buttonVariations.IconMouseDown = null;
            this.m_buttonVariations.IconMouseOver = null;
            this.m_buttonVariations.IgnoreSkin = false;
            this.m_buttonVariations.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonVariations.Location = new System.Drawing.Point(484, 0);
            this.m_buttonVariations.Name = "m_buttonVariations";
            this.m_buttonVariations.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonVariations.ShowDialogIndicator = false;
            this.m_buttonVariations.ShowSettingsIndicator = false;
            this.m_buttonVariations.Size = new System.Drawing.Size(36, 35);
            this.m_buttonVariations.Style = ButtonStyles.First;
            this.m_buttonVariations.TabIndex = 0;
            this.m_buttonVariations.TabStop = false;
            this.m_buttonVariations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonVariations.TextAntiAlias = false;
            this.m_buttonVariations.TextOffset = 0;
            this.m_buttonVariations.UseVisualStyleBackColor = false;
            this.m_buttonVariations.Click += this.OnShowVariationsListDialog;
            this.m_buttonVariations.MouseEnter += this.OnVariationsMouseEnter;
            this.m_buttonVariations.MouseLeave += this.OnVariationsMouseLeave;
            // 
            // m_separator4
            // 
            this.m_separator4.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator4.Location = new System.Drawing.Point(141, 2);
            this.m_separator4.Name = "m_separator4";
            this.m_separator4.Size = new System.Drawing.Size(2, 30);
            this.m_separator4.TabIndex = 12;
            // 
            // m_separator2
            // 
            this.m_separator2.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator2.Location = new System.Drawing.Point(239, 2);
            this.m_separator2.Name = "m_separator2";
            this.m_separator2.Size = new System.Drawing.Size(2, 30);
            this.m_separator2.TabIndex = 9;
            // 
            // m_buttonPriteZa360
            // 
            this.m_buttonPriteZa360.AdvancedMode = true;
            this.m_buttonPriteZa360.Dock = DockStyle.Left;
            this.m_buttonPriteZa360.AutoCheck = false;
            this.m_buttonPriteZa360.BorderStyleLeft = BorderStyles.Etched;
            this.m_buttonPriteZa360.BorderStyleRight = BorderStyles.Etched;
            this.m_buttonPriteZa360.Checked = false;
            this.m_buttonPriteZa360.Description = "PriteZa360";
            this.m_buttonPriteZa360.DisabledIcon = null;
            this.m_buttonPriteZa360.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPriteZa360.Id = "PriteZa360";
            this.m_buttonPriteZa360.Icon = null;
            this.m_buttonPriteZa360.IconMouseDown = null;
            this.m_buttonPriteZa360.IconMouseOver = null;
            this.m_buttonPriteZa360.IgnoreSkin = false;
            this.m_buttonPriteZa360.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPriteZa360.Location = new System.Drawing.Point(484, 0);
            this.m_buttonPriteZa360.Name = "m_buttonPriteZa360";
            this.m_buttonPriteZa360.Orientation = Orientation.Horizontal;
            this.m_buttonPriteZa360.ShowDialogIndicator = false;
            this.m_buttonPriteZa360.ShowSettingsIndicator = false;
            this.m_buttonPriteZa360.Size = new System.Drawing.Size(36, 35);
            this.m_buttonPriteZa360.Style = ButtonStyles.First;
            this.m_buttonPriteZa360.TabIndex = 8;
            this.m_buttonPriteZa360.TabStop = false;
            this.m_buttonPriteZa360.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPriteZa360.TextAntiAlias = false;
            this.m_buttonPriteZa360.TextOffset = 0;
            this.m_buttonPriteZa360.UseVisualStyleBackColor = false;
            this.m_buttonPriteZa360.Click += this.OnOpenPriteza360Esite;
            // 
            // m_buttonRedo
            // 
            this.m_buttonRedo.Dock = DockStyle.Left;
            this.m_buttonRedo.AdvancedMode = true;
            this.m_buttonRedo.AutoCheck = false;
            this.m_buttonRedo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRedo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRedo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRedo.BorderStyleRight = BorderStyles.None;
            this.m_buttonRedo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRedo.Checked = false;
            this.m_buttonRedo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRedo.Description = "Redo";
            this.m_buttonRedo.DisabledIcon = null;
            this.m_buttonRedo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRedo.Id = "Redo";
            this.m_buttonRedo.Icon = null;
            this.m_buttonRedo.IconMouseDown = null;
            this.m_buttonRedo.IconMouseOver = null;
            this.m_buttonRedo.IgnoreSkin = false;
            this.m_buttonRedo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonRedo.Location = new System.Drawing.Point(282, 0);
            this.m_buttonRedo.Name = "m_buttonRedo";
            this.m_buttonRedo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRedo.ShowDialogIndicator = false;
            this.m_buttonRedo.ShowSettingsIndicator = false;
            this.m_buttonRedo.Size = new System.Drawing.Size(36, 35);
            this.m_buttonRedo.Style = ButtonStyles.First;
            this.m_buttonRedo.TabIndex = 8;
            this.m_buttonRedo.TabStop = false;
            this.m_buttonRedo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonRedo.TextAntiAlias = false;
            this.m_buttonRedo.TextOffset = 0;
            this.m_buttonRedo.UseVisualStyleBackColor = false;
            this.m_buttonRedo.Click += this.OnRedoClick;
            // 
            // m_separator5
            // 
            this.m_separator5.DarkColor = System.Drawing.Color.Transparent;
            this.m_separator5.Location = new System.Drawing.Point(333, 2);
            this.m_separator5.Name = "m_separator5";
            this.m_separator5.Size = new System.Drawing.Size(2, 30);
            this.m_separator5.TabIndex = 15;
            // 
            // m_buttonUndo
            // 
            this.m_buttonUndo.Dock = DockStyle.Left;
            this.m_buttonUndo.AdvancedMode = true;
            this.m_buttonUndo.AutoCheck = false;
            this.m_buttonUndo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonUndo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUndo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonUndo.BorderStyleRight = BorderStyles.None;
            this.m_buttonUndo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUndo.Checked = false;
            this.m_buttonUndo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonUndo.Description = "Undo";
            this.m_buttonUndo.DisabledIcon = null;
            this.m_buttonUndo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonUndo.Id = "Undo";
            this.m_buttonUndo.Icon = null;
            this.m_buttonUndo.IconMouseDown = null;
            this.m_buttonUndo.IconMouseOver = null;
            this.m_buttonUndo.IgnoreSkin = false;
            this.m_buttonUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonUndo.Location = new System.Drawing.Point(240, 0);
            this.m_buttonUndo.Name = "m_buttonUndo";
            this.m_buttonUndo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUndo.ShowDialogIndicator = false;
            this.m_buttonUndo.ShowSettingsIndicator = false;
            this.m_buttonUndo.Size = new System.Drawing.Size(36, 35);
            this.m_buttonUndo.Style = ButtonStyles.First;
            this.m_buttonUndo.TabIndex = 7;
            this.m_buttonUndo.TabStop = false;
            this.m_buttonUndo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonUndo.TextAntiAlias = false;
            this.m_buttonUndo.TextOffset = 0;
            this.m_buttonUndo.UseVisualStyleBackColor = false;
            this.m_buttonUndo.Click += this.OnUndoClick;
            // 
            // m_buttonMessage
            // 
            this.m_buttonMessage.Dock = DockStyle.Left;
            this.m_buttonMessage.AdvancedMode = true;
            this.m_buttonMessage.AutoCheck = false;
            this.m_buttonMessage.BorderStyleLeft = BorderStyles.Etched;
            this.m_buttonMessage.BorderStyleRight = BorderStyles.Etched;
            this.m_buttonMessage.Checked = false;
            this.m_buttonMessage.Description = "Message Center";
            this.m_buttonMessage.DisabledIcon = null;
            this.m_buttonMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonMessage.Id = "Message";
            this.m_buttonMessage.Icon = null;
            this.m_buttonMessage.IconMouseDown = null;
            this.m_buttonMessage.IconMouseOver = null;
            this.m_buttonMessage.IgnoreSkin = false;
            this.m_buttonMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonMessage.Location = new System.Drawing.Point(324, 0);
            this.m_buttonMessage.Name = "m_buttonMessage";
            this.m_buttonMessage.Orientation = Orientation.Horizontal;
            this.m_buttonMessage.ShowDialogIndicator = false;
            this.m_buttonMessage.ShowSettingsIndicator = false;
            this.m_buttonMessage.Size = new System.Drawing.Size(36, 35);
            this.m_buttonMessage.Style = ButtonStyles.First;
            this.m_buttonMessage.TabIndex = 14;
            this.m_buttonMessage.TabStop = false;
            this.m_buttonMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonMessage.TextAntiAlias = false;
            this.m_buttonMessage.TextOffset = 0;
            this.m_buttonMessage.UseVisualStyleBackColor = false;
            this.m_buttonMessage.Click += this.OnPritezaMessengerPictureBox_Clicked;
            // 
            // m_buttonOpen
            // 
            this.m_buttonOpen.Dock = DockStyle.Left;
            this.m_buttonOpen.AdvancedMode = true;
            this.m_buttonOpen.AutoCheck = false;
            this.m_buttonOpen.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOpen.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOpen.BorderStyleLeft = BorderStyles.None;
            this.m_buttonOpen.BorderStyleRight = BorderStyles.None;
            this.m_buttonOpen.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOpen.Checked = false;
            this.m_buttonOpen.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOpen.Description = "Open project";
            this.m_buttonOpen.DisabledIcon = null;
            this.m_buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonOpen.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonOpen.Id = "Open";
            this.m_buttonOpen.Icon = null;
            this.m_buttonOpen.IconMouseDown = null;
            this.m_buttonOpen.IconMouseOver = null;
            this.m_buttonOpen.IgnoreSkin = false;
            this.m_buttonOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOpen.Location = new System.Drawing.Point(52, 0);
            this.m_buttonOpen.Name = "m_buttonOpen";
            this.m_buttonOpen.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOpen.ShowDialogIndicator = false;
            this.m_buttonOpen.ShowSettingsIndicator = false;
            this.m_buttonOpen.Size = new System.Drawing.Size(36, 34);
            this.m_buttonOpen.Style = ButtonStyles.Standart;
            this.m_buttonOpen.TabIndex = 0;
            this.m_buttonOpen.TabStop = false;
            this.m_buttonOpen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonOpen.TextAntiAlias = false;
            this.m_buttonOpen.TextOffset = 0;
            this.m_buttonOpen.UseVisualStyleBackColor = false;
            this.m_buttonOpen.Click += this.OnOpenClick;
            // 
            // m_buttonSave
            // 
            this.m_buttonSave.Dock = DockStyle.Left;
            this.m_buttonSave.AdvancedMode = true;
            this.m_buttonSave.AutoCheck = false;
            this.m_buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSave.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSave.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSave.BorderStyleRight = BorderStyles.None;
            this.m_buttonSave.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSave.Checked = false;
            this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSave.Description = "Save project";
            this.m_buttonSave.DisabledIcon = null;
            this.m_buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSave.Id = "Save";
            this.m_buttonSave.Icon = null;
            this.m_buttonSave.IconMouseDown = null;
            this.m_buttonSave.IconMouseOver = null;
            this.m_buttonSave.IgnoreSkin = false;
            this.m_buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSave.Location = new System.Drawing.Point(96, 0);
            this.m_buttonSave.Name = "m_buttonSave";
            this.m_buttonSave.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSave.ShowDialogIndicator = false;
            this.m_buttonSave.ShowSettingsIndicator = false;
            this.m_buttonSave.Size = new System.Drawing.Size(36, 34);
            this.m_buttonSave.Style = ButtonStyles.Standart;
            this.m_buttonSave.TabIndex = 0;
            this.m_buttonSave.TabStop = false;
            this.m_buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonSave.TextAntiAlias = false;
            this.m_buttonSave.TextOffset = 0;
            this.m_buttonSave.UseVisualStyleBackColor = false;
            this.m_buttonSave.Click += this.OnSaveButtonClick;
            // 
            // m_buttonPhotoTuningFast
            // 
            this.m_buttonPhotoTuningFast.AdvancedMode = true;
            this.m_buttonPhotoTuningFast.Dock = DockStyle.Left;
            this.m_buttonPhotoTuningFast.AutoCheck = false;
            this.m_buttonPhotoTuningFast.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPhotoTuningFast.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPhotoTuningFast.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPhotoTuningFast.BorderStyleRight = BorderStyles.None;
            this.m_buttonPhotoTuningFast.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPhotoTuningFast.Checked = false;
            this.m_buttonPhotoTuningFast.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPhotoTuningFast.Description = "Photo Tunitg Fast";
            this.m_buttonPhotoTuningFast.DisabledIcon = null;
            this.m_buttonPhotoTuningFast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPhotoTuningFast.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPhotoTuningFast.Id = "PhotoTuningFast";
            this.m_buttonPhotoTuningFast.Icon = null;
            this.m_buttonPhotoTuningFast.IconMouseDown = null;
            this.m_buttonPhotoTuningFast.IconMouseOver = null;
            this.m_buttonPhotoTuningFast.IgnoreSkin = false;
            this.m_buttonPhotoTuningFast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPhotoTuningFast.Location = new System.Drawing.Point(664, 0);
            this.m_buttonPhotoTuningFast.Name = "m_buttonPhotoTuningFast";
            this.m_buttonPhotoTuningFast.Orientation = Orientation.Horizontal;
            this.m_buttonPhotoTuningFast.ShowDialogIndicator = false;
            this.m_buttonPhotoTuningFast.ShowSettingsIndicator = false;
            this.m_buttonPhotoTuningFast.Size = new System.Drawing.Size(36, 34);
            this.m_buttonPhotoTuningFast.Style = ButtonStyles.Standart;
            this.m_buttonPhotoTuningFast.TabIndex = 0;
            this.m_buttonPhotoTuningFast.TabStop = false;
            this.m_buttonPhotoTuningFast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPhotoTuningFast.TextAntiAlias = false;
            this.m_buttonPhotoTuningFast.TextOffset = 0;
            this.m_buttonPhotoTuningFast.UseVisualStyleBackColor = false;
            this.m_buttonPhotoTuningFast.Visible = false;
            this.m_buttonPhotoTuningFast.Click += OnPhototuningFastClick;
            // 
            // m_buttonPhotoTuning
            // 
            this.m_buttonPhotoTuning.AdvancedMode = true;
            this.m_buttonPhotoTuning.Dock = DockStyle.Left;
            this.m_buttonPhotoTuning.AutoCheck = false;
            this.m_buttonPhotoTuning.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPhotoTuning.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPhotoTuning.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPhotoTuning.BorderStyleRight = BorderStyles.None;
            this.m_buttonPhotoTuning.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPhotoTuning.Checked = false;
            this.m_buttonPhotoTuning.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPhotoTuning.Description = "Photo Tuning";
            this.m_buttonPhotoTuning.DisabledIcon = null;
            this.m_buttonPhotoTuning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonPhotoTuning.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPhotoTuning.Id = "PhotoTuning";
            this.m_buttonPhotoTuning.Icon = null;
            this.m_buttonPhotoTuning.IconMouseDown = null;
            this.m_buttonPhotoTuning.IconMouseOver = null;
            this.m_buttonPhotoTuning.IgnoreSkin = false;
            this.m_buttonPhotoTuning.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPhotoTuning.Location = new System.Drawing.Point(628, 0);
            this.m_buttonPhotoTuning.Name = "m_buttonPhotoTuning";
            this.m_buttonPhotoTuning.Orientation = Orientation.Horizontal;
            this.m_buttonPhotoTuning.ShowDialogIndicator = false;
            this.m_buttonPhotoTuning.ShowSettingsIndicator = false;
            this.m_buttonPhotoTuning.Size = new System.Drawing.Size(36, 34);
            this.m_buttonPhotoTuning.Style = ButtonStyles.Standart;
            this.m_buttonPhotoTuning.TabIndex = 0;
            this.m_buttonPhotoTuning.TabStop = false;
            this.m_buttonPhotoTuning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPhotoTuning.TextAntiAlias = false;
            this.m_buttonPhotoTuning.TextOffset = 0;
            this.m_buttonPhotoTuning.UseVisualStyleBackColor = false;
            this.m_buttonPhotoTuning.Visible = false;
            this.m_buttonPhotoTuning.Click += OnShowPhototuningForm;
            // 
            // m_buttonSavePanorama
            // 
            this.m_buttonSavePanorama.AdvancedMode = true;
            this.m_buttonSavePanorama.Dock = DockStyle.Left;
            this.m_buttonSavePanorama.AutoCheck = false;
            this.m_buttonSavePanorama.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSavePanorama.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSavePanorama.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSavePanorama.BorderStyleRight = BorderStyles.None;
            this.m_buttonSavePanorama.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSavePanorama.Checked = false;
            this.m_buttonSavePanorama.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSavePanorama.Description = "Save Panorama";
            this.m_buttonSavePanorama.DisabledIcon = null;
            this.m_buttonSavePanorama.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonSavePanorama.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSavePanorama.Id = "SavePanorama";
            this.m_buttonSavePanorama.Icon = null;
            this.m_buttonSavePanorama.IconMouseDown = null;
            this.m_buttonSavePanorama.IconMouseOver = null;
            this.m_buttonSavePanorama.IgnoreSkin = false;
            this.m_buttonSavePanorama.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSavePanorama.Location = new System.Drawing.Point(592, 0);
            this.m_buttonSavePanorama.Name = "m_buttonSavePanorama";
            this.m_buttonSavePanorama.Orientation = Orientation.Horizontal;
            this.m_buttonSavePanorama.ShowDialogIndicator = false;
            this.m_buttonSavePanorama.ShowSettingsIndicator = false;
            this.m_buttonSavePanorama.Size = new System.Drawing.Size(36, 34);
            this.m_buttonSavePanorama.Style = ButtonStyles.Standart;
            this.m_buttonSavePanorama.TabIndex = 0;
            this.m_buttonSavePanorama.TabStop = false;
            this.m_buttonSavePanorama.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonSavePanorama.TextAntiAlias = false;
            this.m_buttonSavePanorama.TextOffset = 0;
            this.m_buttonSavePanorama.UseVisualStyleBackColor = false;
            this.m_buttonSavePanorama.Visible = false;
            this.m_buttonSavePanorama.Click += this.SavePanoramaMenuItem_Click;
            // 
            // m_buttonSavePicture
            // 
            this.m_buttonSavePicture.AdvancedMode = true;
            this.m_buttonSavePicture.Dock = DockStyle.Left;
            this.m_buttonSavePicture.AutoCheck = false;
            this.m_buttonSavePicture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSavePicture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSavePicture.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSavePicture.BorderStyleRight = BorderStyles.None;
            this.m_buttonSavePicture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSavePicture.Checked = false;
            this.m_buttonSavePicture.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSavePicture.Description = "Save Picture";
            this.m_buttonSavePicture.DisabledIcon = null;
            this.m_buttonSavePicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonSavePicture.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSavePicture.Id = "SavePicture";
            this.m_buttonSavePicture.Icon = null;
            this.m_buttonSavePicture.IconMouseDown = null;
            this.m_buttonSavePicture.IconMouseOver = null;
            this.m_buttonSavePicture.IgnoreSkin = false;
            this.m_buttonSavePicture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSavePicture.Location = new System.Drawing.Point(556, 0);
            this.m_buttonSavePicture.Name = "m_buttonSavePicture";
            this.m_buttonSavePicture.Orientation = Orientation.Horizontal;
            this.m_buttonSavePicture.ShowDialogIndicator = false;
            this.m_buttonSavePicture.ShowSettingsIndicator = false;
            this.m_buttonSavePicture.Size = new System.Drawing.Size(36, 34);
            this.m_buttonSavePicture.Style = ButtonStyles.Standart;
            this.m_buttonSavePicture.TabIndex = 0;
            this.m_buttonSavePicture.TabStop = false;
            this.m_buttonSavePicture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonSavePicture.TextAntiAlias = false;
            this.m_buttonSavePicture.TextOffset = 0;
            this.m_buttonSavePicture.UseVisualStyleBackColor = false;
            this.m_buttonSavePicture.Visible = false;
            this.m_buttonSavePicture.Click += this.SavePictureMenuItem_Click;
            // 
            // m_buttonViMotion
            // 
            this.m_buttonViMotion.AdvancedMode = true;
            this.m_buttonViMotion.Dock = DockStyle.Left;
            this.m_buttonViMotion.AutoCheck = false;
            this.m_buttonViMotion.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonViMotion.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonViMotion.BorderStyleLeft = BorderStyles.None;
            this.m_buttonViMotion.BorderStyleRight = BorderStyles.None;
            this.m_buttonViMotion.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonViMotion.Checked = false;
            this.m_buttonViMotion.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonViMotion.Description = "Run ViMotion";
            this.m_buttonViMotion.DisabledIcon = null;
            this.m_buttonViMotion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonViMotion.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonViMotion.Id = "ViMotion";
            this.m_buttonViMotion.Icon = null;
            this.m_buttonViMotion.IconMouseDown = null;
            this.m_buttonViMotion.IconMouseOver = null;
            this.m_buttonViMotion.IgnoreSkin = false;
            this.m_buttonViMotion.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonViMotion.Location = new System.Drawing.Point(520, 0);
            this.m_buttonViMotion.Name = "m_buttonViMotion";
            this.m_buttonViMotion.Orientation = Orientation.Horizontal;
            this.m_buttonViMotion.ShowDialogIndicator = false;
            this.m_buttonViMotion.ShowSettingsIndicator = false;
            this.m_buttonViMotion.Size = new System.Drawing.Size(36, 34);
            this.m_buttonViMotion.Style = ButtonStyles.Standart;
            this.m_buttonViMotion.TabIndex = 0;
            this.m_buttonViMotion.TabStop = false;
            this.m_buttonViMotion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonViMotion.TextAntiAlias = false;
            this.m_buttonViMotion.TextOffset = 0;
            this.m_buttonViMotion.UseVisualStyleBackColor = false;
            this.m_buttonViMotion.Visible = false;
            this.m_buttonViMotion.Click += this.OnPritezaHQExport;
            // 
            // m_buttonNew
            // 
            this.m_buttonNew.Dock = DockStyle.Left;
            this.m_buttonNew.AdvancedMode = true;
            this.m_buttonNew.AutoCheck = false;
            this.m_buttonNew.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNew.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNew.BorderStyleLeft = BorderStyles.None;
            this.m_buttonNew.BorderStyleRight = BorderStyles.None;
            this.m_buttonNew.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNew.Checked = false;
            this.m_buttonNew.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNew.Description = "Create new document";
            this.m_buttonNew.DisabledIcon = null;
            this.m_buttonNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonNew.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNew.Id = "New";
            this.m_buttonNew.Icon = null;
            this.m_buttonNew.IconMouseDown = null;
            this.m_buttonNew.IconMouseOver = null;
            this.m_buttonNew.IgnoreSkin = false;
            this.m_buttonNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonNew.Location = new System.Drawing.Point(8, 0);
            this.m_buttonNew.Name = "m_buttonNew";
            this.m_buttonNew.Orientation = Orientation.Horizontal;
            this.m_buttonNew.ShowDialogIndicator = false;
            this.m_buttonNew.ShowSettingsIndicator = false;
            this.m_buttonNew.Size = new System.Drawing.Size(36, 34);
            this.m_buttonNew.Style = ButtonStyles.Standart;
            this.m_buttonNew.TabIndex = 0;
            this.m_buttonNew.TabStop = false;
            this.m_buttonNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonNew.TextAntiAlias = false;
            this.m_buttonNew.TextOffset = 0;
            this.m_buttonNew.UseVisualStyleBackColor = false;
            this.m_buttonNew.Click += this.OnCloseClick;
            // 
            // m_pictureBoxPritezaLogoRight
            // 
            this.m_pictureBoxPritezaLogoRight.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_pictureBoxPritezaLogoRight.Location = new System.Drawing.Point(71, 0);
            this.m_pictureBoxPritezaLogoRight.Name = "m_pictureBoxPritezaLogoRight";
            this.m_pictureBoxPritezaLogoRight.Size = new System.Drawing.Size(118, 60);
            this.m_pictureBoxPritezaLogoRight.TabIndex = 8;
            this.m_pictureBoxPritezaLogoRight.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxPritezaLogoRight.TabStop = false;
            this.m_pictureBoxPritezaLogoRight.Visible = false;
            this.m_pictureBoxPritezaLogoRight.MouseClick += this.OnOpenWelcomeScreen;
            // 
            // m_panelLogo
            // 
            this.m_panelLogo.Advanced3DBorder = false;
            this.m_panelLogo.Controls.Add(this.m_buttonOpenWelcomeScreen);
            this.m_panelLogo.Controls.Add(this.m_panelSeparatorLogo);
            this.m_panelLogo.Controls.Add(this.m_pictureBoxPritezaLogo);
            this.m_panelLogo.Controls.Add(this.m_pictureBoxPritezaLogoText);
            this.m_panelLogo.Dock = DockStyle.Left;
            this.m_panelLogo.IgnoreSkin = false;
            this.m_panelLogo.IsCurrent = false;
            this.m_panelLogo.Location = new System.Drawing.Point(0, 0);
            this.m_panelLogo.Name = "m_panelLogo";
            this.m_panelLogo.NeedPaintDeepness = false;
            this.m_panelLogo.Size = new System.Drawing.Size(220, 35);
            this.m_panelLogo.TabIndex = 68;
            this.m_panelLogo.UseGradient = false;
            this.m_panelLogo.BottomBorder = false;
            // 
            // m_buttonOpenWelcomeScreen
            // 
            this.m_buttonOpenWelcomeScreen.AdvancedMode = true;
            this.m_buttonOpenWelcomeScreen.AutoCheck = false;
            this.m_buttonOpenWelcomeScreen.Checked = false;
            this.m_buttonOpenWelcomeScreen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_buttonOpenWelcomeScreen.Dock = DockStyle.Left;
            this.m_buttonOpenWelcomeScreen.DisabledIcon = null;
            this.m_buttonOpenWelcomeScreen.Icon = null;
            this.m_buttonOpenWelcomeScreen.IconMouseDown = null;
            this.m_buttonOpenWelcomeScreen.IconMouseOver = null;
            this.m_buttonOpenWelcomeScreen.IgnoreSkin = false;
            this.m_buttonOpenWelcomeScreen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonOpenWelcomeScreen.Location = new System.Drawing.Point(0, 0);
            this.m_buttonOpenWelcomeScreen.Name = "m_buttonOpenWelcomeScreen";
            this.m_buttonOpenWelcomeScreen.Orientation = Orientation.Horizontal;
            this.m_buttonOpenWelcomeScreen.ShowDialogIndicator = false;
            this.m_buttonOpenWelcomeScreen.ShowSettingsIndicator = false;
            this.m_buttonOpenWelcomeScreen.Size = new System.Drawing.Size(44, 35);
            this.m_buttonOpenWelcomeScreen.Style = ButtonStyles.First;
            this.m_buttonOpenWelcomeScreen.TabIndex = 11;
            this.m_buttonOpenWelcomeScreen.TabStop = false;
            this.m_buttonOpenWelcomeScreen.TextAntiAlias = false;
            this.m_buttonOpenWelcomeScreen.TextOffset = 0;
            this.m_buttonOpenWelcomeScreen.UseVisualStyleBackColor = false;
            this.m_buttonOpenWelcomeScreen.Click += this.OnOpenWelcomeScreenButton;
            // 
            // m_panelSeparatorLogo
            // 
            this.m_panelSeparatorLogo.Advanced3DBorder = false;
            this.m_panelSeparatorLogo.Dock = DockStyle.Left;
            this.m_panelSeparatorLogo.IgnoreSkin = true;
            this.m_panelSeparatorLogo.IsCurrent = false;
            this.m_panelSeparatorLogo.Location = new System.Drawing.Point(44, 0);
            this.m_panelSeparatorLogo.Name = "m_panelSeparatorLogo";
            this.m_panelSeparatorLogo.NeedPaintDeepness = false;
            this.m_panelSeparatorLogo.Size = new System.Drawing.Size(2, 35);
            this.m_panelSeparatorLogo.UseGradient = false;
            this.m_panelSeparatorLogo.BottomBorder = false;
            // 
            // m_pictureBoxPritezaLogo
            // 
            this.m_pictureBoxPritezaLogo.Dock = DockStyle.Left;
            this.m_pictureBoxPritezaLogo.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxPritezaLogo.Location = new System.Drawing.Point(46, 0);
            this.m_pictureBoxPritezaLogo.Name = "m_pictureBoxPritezaLogo";
            this.m_pictureBoxPritezaLogo.Size = new System.Drawing.Size(80, 35);
            this.m_pictureBoxPritezaLogo.TabIndex = 8;
            this.m_pictureBoxPritezaLogo.TabStop = false;
            this.m_pictureBoxPritezaLogo.Visible = false;
            this.m_pictureBoxPritezaLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxPritezaLogo.MouseDown += this.OnOpenWelcomeScreen;
            this.m_pictureBoxPritezaLogo.MouseEnter += this.OnPritezaLogoMouseEnter;
            this.m_pictureBoxPritezaLogo.MouseLeave += this.OnPritezaLogoMouseLeave;
            // 
            // m_pictureBoxPritezaLogoText
            // 
            this.m_pictureBoxPritezaLogoText.Dock = DockStyle.Left;
            this.m_pictureBoxPritezaLogoText.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxPritezaLogoText.Location = new System.Drawing.Point(46, 0);
            this.m_pictureBoxPritezaLogoText.Name = "m_pictureBoxPritezaLogoText";
            this.m_pictureBoxPritezaLogoText.Size = new System.Drawing.Size(100, 35);
            this.m_pictureBoxPritezaLogoText.TabIndex = 36;
            this.m_pictureBoxPritezaLogoText.TabStop = false;
            this.m_pictureBoxPritezaLogoText.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pictureBoxPritezaLogoText.MouseDown += this.OnOpenWelcomeScreen;
            this.m_pictureBoxPritezaLogoText.MouseEnter += this.OnPritezaLogoMouseEnter;
            this.m_pictureBoxPritezaLogoText.MouseLeave += this.OnPritezaLogoMouseLeave;
            // 
            // m_panelTopRight
            // 
            this.m_panelTopRight.Advanced3DBorder = false;
            this.m_panelTopRight.Controls.Add(this.m_buttonMinimize);
            this.m_panelTopRight.Controls.Add(this.m_buttonWindowMode);
            this.m_panelTopRight.Controls.Add(this.m_buttonClose);
            this.m_panelTopRight.Dock = DockStyle.Right;
            this.m_panelTopRight.IgnoreSkin = false;
            this.m_panelTopRight.IsCurrent = false;
            this.m_panelTopRight.Location = new System.Drawing.Point(1419, 0);
            this.m_panelTopRight.Name = "m_panelTopRight";
            this.m_panelTopRight.NeedPaintDeepness = false;
            this.m_panelTopRight.Size = new System.Drawing.Size(141, 35);
            this.m_panelTopRight.TabIndex = 6;
            this.m_panelTopRight.UseGradient = false;
            this.m_panelTopRight.BottomBorder = false;
            // 
            // m_buttonMinimize
            // 
            this.m_buttonMinimize.AdvancedMode = true;
            this.m_buttonMinimize.AutoCheck = false;
            this.m_buttonMinimize.Checked = false;
            this.m_buttonMinimize.Dock = DockStyle.Right;
            this.m_buttonMinimize.Description = "Minimize PriteZa";
            this.m_buttonMinimize.DisabledIcon = null;
            this.m_buttonMinimize.Icon = null;
            this.m_buttonMinimize.IconMouseDown = null;
            this.m_buttonMinimize.IconMouseOver = null;
            this.m_buttonMinimize.IgnoreSkin = false;
            this.m_buttonMinimize.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonMinimize.Location = new System.Drawing.Point(5, 0);
            this.m_buttonMinimize.Name = "m_buttonMinimize";
            this.m_buttonMinimize.Orientation = Orientation.Horizontal;
            this.m_buttonMinimize.ShowDialogIndicator = false;
            this.m_buttonMinimize.ShowSettingsIndicator = false;
            this.m_buttonMinimize.Size = new System.Drawing.Size(45, 35);
            this.m_buttonMinimize.Style = ButtonStyles.First;
            this.m_buttonMinimize.TabIndex = 11;
            this.m_buttonMinimize.TabStop = false;
            this.m_buttonMinimize.TextAntiAlias = false;
            this.m_buttonMinimize.TextOffset = 0;
            this.m_buttonMinimize.UseVisualStyleBackColor = false;
            this.m_buttonMinimize.Click += this.OnMinimizeClick;
            // 
            // m_buttonWindowMode
            // 
            this.m_buttonWindowMode.AdvancedMode = true;
            this.m_buttonWindowMode.AutoCheck = false;
            this.m_buttonWindowMode.Checked = false;
            this.m_buttonWindowMode.Dock = DockStyle.Right;
            this.m_buttonWindowMode.Description = "";
            this.m_buttonWindowMode.DisabledIcon = null;
            this.m_buttonWindowMode.Icon = null;
            this.m_buttonWindowMode.IconMouseDown = null;
            this.m_buttonWindowMode.IconMouseOver = null;
            this.m_buttonWindowMode.IgnoreSkin = false;
            this.m_buttonWindowMode.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonWindowMode.Location = new System.Drawing.Point(50, 0);
            this.m_buttonWindowMode.Name = "m_buttonWindowMode";
            this.m_buttonWindowMode.Orientation = Orientation.Horizontal;
            this.m_buttonWindowMode.ShowDialogIndicator = false;
            this.m_buttonWindowMode.ShowSettingsIndicator = false;
            this.m_buttonWindowMode.Size = new System.Drawing.Size(45, 35);
            this.m_buttonWindowMode.Style = ButtonStyles.First;
            this.m_buttonWindowMode.TabIndex = 11;
            this.m_buttonWindowMode.TabStop = false;
            this.m_buttonWindowMode.TextAntiAlias = false;
            this.m_buttonWindowMode.TextOffset = 0;
            this.m_buttonWindowMode.UseVisualStyleBackColor = false;
            this.m_buttonWindowMode.Click += this.OnMaximizeRestoreClick;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.AdvancedMode = true;
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.Dock = DockStyle.Right;
            this.m_buttonClose.Description = "Exit PriteZa";
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonClose.Location = new System.Drawing.Point(95, 0);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Orientation = Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new System.Drawing.Size(45, 35);
            this.m_buttonClose.Style = ButtonStyles.First;
            this.m_buttonClose.TabIndex = 12;
            this.m_buttonClose.TabStop = false;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            this.m_buttonClose.Click += this.OnExitClick;
            // 
            // MainPritezaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1560, 768);
            this.Controls.Add(this.m_panelWorkArea);
            this.Controls.Add(this.m_splitterSidePanel);
            this.Controls.Add(this.m_panelSelectionBasket);
            this.Controls.Add(this.m_panelToolBar);
            this.Controls.Add(this.m_panelFunctional);
            this.Controls.Add(this.TopPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "MainPritezaForm";
            this.ShowInTaskbar = true;
            this.Text = "PriteZa";
            this.m_panelFunctional.ResumeLayout(false);
            this.m_panelNavigationCotrols.ResumeLayout(false);
            this.m_dockNavigationPanel.ResumeLayout(false);
            this.m_panelNavigationPrevNext.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            this.m_panelTopLeft.ResumeLayout(false);
            this.m_panelTopMenuButtons.ResumeLayout(false);
            this.m_panelProjectName.ResumeLayout(false);
            this.m_panelProjectName.PerformLayout();
            this.m_panelSeparatorPrevVariation.ResumeLayout(false);
            this.m_panelVariations.ResumeLayout(false);
            this.m_panelVariations.PerformLayout();
            this.m_panelPrice.ResumeLayout(false);
            this.m_panelPrice.PerformLayout();
            this.m_panelUserInfo.ResumeLayout(false);
            this.m_panelUserInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoText)).EndInit();
            this.m_panelTopRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
