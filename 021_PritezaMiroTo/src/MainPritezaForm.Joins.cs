// Members that MainPritezaForm.Designer.cs, the form's other parts and ModuleImpl use under names
// the first commit does not declare. Where the form already holds the control or method under
// another name, the name below only points at it; the handlers run what the form's parts or
// MainPritezaOperations already hold for that menu item or button.
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.SelectionBasket;
using Timer = System.Windows.Forms.Timer;

namespace Priteza.MiroTo
{
    public partial class MainPritezaForm
    {
        #region Names of controls the designer creates under another name

        // The side panel with the browser, explorer and basket, as ModuleImpl reads it.
        internal BasketTabButtonControl MPanel => m_splitterSidePanel;

        private AdvancedButton ButtonCustomerSettings => m_buttonUserInfo;

        // The window mode button of the top right corner: maximize, or restore down in full screen.
        private AdvancedButton buttonMinimizePanel => m_buttonWindowMode;

        // The separator right of the home button; the logo text is placed after it.
        private AdvancedPanel panelIcon => m_panelSeparatorLogo;

        private AdvancedButton buttonHiddenPanelHome => m_buttonOpenWelcomeScreen;

        // The function panel tab control with the Room, Tile, Object, View and Output tabs.
        private ViewPanelTabControl _functionTab => m_functionTabControl;

        // The tile placing tab control, which holds the Parquet tab.
        private ViewPanelTabControl m_tabButtonsContainer => m_tilePlaceTabControl;

        private ViewPanelContainer multipleViewsPanel => m_panelWorkArea;

        private AdvancedPanel buttonsPanel => m_panelTopMenuButtons;

        private Panel pricePluginButton => m_panelPrice;

        // The header of the side panel and its "open in browser" button, shown with the browser.
        private AdvancedPanel basketItemsTabControl => m_panelTop;

        private AdvancedButton selectBasketTabPage => m_buttonShowCorrespondingBigBrowser;

        private Control standardToolBar3DLite => Get.UIManager.StandardToolBar3D;

        private AdvancedPanel m_myUserControl1 => m_panelTopLeft;

        // The View menu: its Basket entry lists the baskets after "create basket", its Side browser
        // entry the catalogues.
        private ContextMenu m_eventContextMenu => m_contextMenuView;

        private MenuItem m_eventBasketList => m_menuItemViewBasket;

        private MenuItem m_windowMenu => m_menuItemBasketCreateBasket;

        private MenuItem m_eventBrowserList => m_menuItemViewSidebrowser;

        private MenuItem m_eventSeparator => m_menuItemSeparatorSidebrowser;

        // The Help menu holds the sign-out and TeamViewer entries InitToolsMenuItem updates.
        private ContextMenu m_toolContextMenu => m_contextMenuHelp;

        // The message center is a page of the welcome screen.
        private WelcomeScreenNew.WelcomeScreenControlNew m_pritezaMessageControl => m_welcomeScreen;

        private Icon m_imageNewMessage => _mainMenuInfoHighlightIcon;

        private Icon m_imageOldMessage => _mainMenuInfoIcon;

        private Control m_homeControl => m_panelNavigationPrevNext;

        // The prev/next buttons fill the bottom of their group; the frame fades out above them.
        private Control m_viewPanel => m_buttonPrevView;

        #endregion

        #region State and entries of another version's menus

        private bool m_initializeForm = true;

        // Set until the form is loaded; FunctionArea_SelectedViewPanelGroupChanged ignores panel
        // changes while it is set.
        private bool m_needClosing = true;

        // Narrower than this, the caption shows no project and variation name.
        private const int FRAME_CAPION_SHOW_MODE_WIDTH = 60;

        private int m_messageWarningIterations;

        private Timer m_messageWarningTimerInstance;

        private readonly KeySendHelper _keySendHelper = new KeySendHelper();

        // No camera tutorial window exists in this version; SetToolBar treats it as not shown.
        private System.Windows.Window cameraTutorialForm = null;

        // Entries of another version's File, Help, Export and Edit menus that Menu_InitMenuBarIcons,
        // Panel_InitPanelIcons and the Edit menu popup use. This designer has no place for them, so
        // they stand in no menu.
        private readonly AdvancedMenuItem Menu_FileSaveProjectAndAutoview = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileSaveProjectAndAutoviewAs = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonHelpCreditsOpenSource = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonProduktOrder = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonExportProductOrder = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonPriceOverview = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonExportProductList = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonSaveCADData = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonLoadCADData = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_ButtonNewSession = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Autoview = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_RenderingVimotion = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_RenderingScheduler = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_RenderingSchedulerSmallOnly = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_PriceReport = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_PriceReportSmallOnly = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_ProjectSpecificationsDialog = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_ProjectSpecificationsDialogSmallOnly = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_CutLists = new AdvancedMenuItem();
        private readonly AdvancedMenuItem Menu_FileExports_ShoppingList = new AdvancedMenuItem();
        private readonly AdvancedMenuItem m_undoRedoMenu = new AdvancedMenuItem();
        private readonly AdvancedMenuItem m_submenuSeparator = new AdvancedMenuItem("-");
        private readonly AdvancedButton buttonMovePanelToLeft = new AdvancedButton();
        private readonly AdvancedButton buttonMovePanelToRight = new AdvancedButton();
        private readonly Label m_nrOfMessagesControl = new Label();

        // Blinks the message button while unread messages wait (MessageWarningTimer_Tick).
        private Timer m_messageWarningTimer
        {
            get
            {
                if (m_messageWarningTimerInstance == null)
                {
                    m_messageWarningTimerInstance = new Timer { Interval = 500 };
                    m_messageWarningTimerInstance.Tick += MessageWarningTimer_Tick;
                }
                return m_messageWarningTimerInstance;
            }
        }

        #endregion

        #region Methods called under names the first commit does not declare

        /// <summary>
        /// Switches the main view to the mode (the "void ChangeViewMode(ViewMode)" operation): the
        /// view of the mode's associated object is shown, then the tool bar follows.
        /// </summary>
        internal void SwitchViewMode(ViewModes viewMode)
        {
            MainPritezaOperations.SwitchViewMode(viewMode);
            SetToolBar();
        }

        /// <summary>
        /// The function panels edit the project; the preview shows it only, so they are disabled
        /// there.
        /// </summary>
        internal void ProhibitMakeChanges()
        {
            m_panelFunctional.Enabled = CurrentViewMode != ViewModes.Preview;
        }

        /// <summary>
        /// Runs the menu entry whose shortcut is the key with the modifiers held now. Returns
        /// whether one ran; the message filter then drops the key.
        /// </summary>
        internal bool ProcessKey(Keys key)
        {
            if (ActiveForm != this)
            {
                return false;
            }
            string shortcut = ((Shortcut)(int)(key | ModifierKeys)).ToString();
            foreach (ContextMenu menu in new[] { m_contextMenuFile, m_contextMenuEdit, m_contextMenuView, m_contextMenuHelp })
            {
                foreach (MenuItem item in menu.MenuItems)
                {
                    if (ProcessMenuShortcut(item, shortcut))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // A panel of the View, Light or Output tabs was shown: the tool bar follows its view.
        private void OnFunctionPanelShown(object sender, ViewPanelEventArgs e)
        {
            SetToolBar();
        }

        private void OnWelcomeScreenVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            MainForm_UpdateNavigationPanel();
        }

        private void MainForm_InitNavigationPanel()
        {
            MainForm_PositionRepairNavigationPanel();
            m_buttonNavigationPanel.Checked = ModuleProperties.Instance.ShowNavigationPanelIn2DView;
            MainForm_UpdateNavigationPanel();
        }

        // The navigation panel is shown with the form when the user keeps it on, and not over the
        // welcome screen.
        private void MainForm_UpdateNavigationPanel()
        {
            if (m_navigationViewPanel == null)
            {
                return;
            }
            if (Visible && !isWelcomePanelVisible() && ModuleProperties.Instance.ShowNavigationPanelIn2DView)
            {
                m_navigationViewPanel.Show(this);
            }
            else
            {
                m_navigationViewPanel.Hide();
            }
        }

        private void RefreshExplorer()
        {
            SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
        }

        // The File menu popup: printing needs a room.
        private void InitFileMenuItem()
        {
            bool canPrint = (Get.Document != null) && (Get.CurRoom != null);
            m_menuItemPrint.Enabled = canPrint;
            m_menuItemPrintCurView.Enabled = canPrint;
        }

        // Whether the user keeps the top button shown (UserSettings.MenuButtonsOrder: "id,visible").
        private bool IsShownPritezaMessageControl(string id)
        {
            foreach (string order in Get.PritezaSettings.CurrentUserSettings.MenuButtonsOrder)
            {
                string[] parts = order.Split(',');
                if (parts.Length >= 2 && parts[0] == id)
                {
                    return Convert.ToBoolean(parts[1]);
                }
            }
            return true;
        }

        #endregion

        #region Handlers that MainPritezaForm.Designer.cs wires

        // Printing is done from the output pages.
        private void OnFilePrint(object sender, EventArgs e)
        {
            Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/OUTPUT");
        }

        private void OnFilePrintCurView(object sender, EventArgs e)
        {
            ShowFloorPlanInPriteZaClick(sender, e);
        }

        private void OnPublishTo360(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("DialogResult MiroTo::ShowMediaBrowser(Form form)", this);
        }

        private void OnPublishProjectTo360(object sender, EventArgs e)
        {
            ManageOnlineProjects();
        }

        private void GoToBraverex(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                MainPritezaOperations.UploadProjectItemsInfoToBraverex(this);
            }
        }

        private void AddRegionToCmpGroup(object sender, EventArgs e)
        {
            MainPritezaOperations.ImportDrawing(this);
        }

        private void OnExportMural3DCurrentMural(object sender, EventArgs e)
        {
            new ApertureCommands.ExportCurrentMuralDxfAction(false).Invoke(this, null);
        }

        private void OnExportMural3DAllMurals(object sender, EventArgs e)
        {
            new ApertureCommands.ExportMuralsDxfAction(false).Invoke(this, null);
        }

        private void OnExportMural3DCurrentGroup(object sender, EventArgs e)
        {
            new ApertureCommands.ExportGroupDxfAction(false).Invoke(this, null);
        }

        private void OnExportMural2DCurrentMural(object sender, EventArgs e)
        {
            new ApertureCommands.ExportCurrentMuralDxfAction(true).Invoke(this, null);
        }

        private void OnExportMural2DAllMurals(object sender, EventArgs e)
        {
            new ApertureCommands.ExportMuralsDxfAction(true).Invoke(this, null);
        }

        private void OnExportMural2DCurrentGroup(object sender, EventArgs e)
        {
            new ApertureCommands.ExportGroupDxfAction(true).Invoke(this, null);
        }

        private void OnExportRegionsToCadFile(object sender, EventArgs e)
        {
            MainPritezaOperations.DXFExport2D();
        }

        private void OnExportTileCutsToCad(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Output::SaveTileReuseDxfData()");
        }

        private void OnExportPartListToCsv(object sender, EventArgs e)
        {
            partListsMenuItem_Click(sender, e);
        }

        private void ExportPicture(object sender, EventArgs e)
        {
            SavePictureMenuItem_Click(sender, e);
        }

        private void OnAddVariation(object sender, EventArgs e)
        {
            SystemDialogController.Instance.ProjectVariationsDialog.AddNewSnapshot();
            UpdateProjectNameLabel();
        }

        private void OnPrevVariation(object sender, EventArgs e)
        {
            ApplyNeighbourVariation(-1);
        }

        private void OnNextVariation(object sender, EventArgs e)
        {
            ApplyNeighbourVariation(1);
        }

        // Applies the variation before (-1) or after (+1) the current one, wrapping around.
        private void ApplyNeighbourVariation(int step)
        {
            if (Get.Document == null || Get.Document.VariationsManager.RoomSnapshots.Count == 0)
            {
                return;
            }
            int count = Get.Document.VariationsManager.RoomSnapshots.Count;
            int index = Get.Document.VariationsManager.GetSnapshotIndexByName(Get.Document.CurrentProjectVariationInfo.Name);
            index = index < 0 ? (step > 0 ? 0 : count - 1) : (index + step + count) % count;
            RoomSnapshot snapshot = Get.Document.VariationsManager.RoomSnapshots[index];
            if (SystemDialogController.Instance.ProjectVariationsDialog.ApplySnapshot(snapshot))
            {
                UpdateProjectNameLabel();
            }
        }

        private void OnShowUpdateNetworkDialog(object sender, EventArgs e)
        {
            MainPritezaOperations.CheckForUpdates();
        }

        private void OnPritezaHQExport(object sender, EventArgs e)
        {
            ViMotionHelper.StartViMotionViewer(this);
        }

        private void OnLivingWallContStateChanged(object sender, EventArgs e)
        {
            FunctionArea_ButtonLivingWall_Click(sender, e);
        }

        // A separator line along the top of the navigation controls.
        private void OnNavigationPanelPaint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(ColorSchema.HeaderSeparatorColor))
            {
                e.Graphics.DrawLine(pen, 0, 0, m_panelNavigationCotrols.Width, 0);
            }
        }

        private void OnPaintPrevNext(object sender, PaintEventArgs e)
        {
            OnHomeControl_Paint(sender, e);
        }

        private void OnPrevView(object sender, EventArgs e)
        {
            ActivateNeighbourViewpoint(-1);
        }

        private void OnNextView(object sender, EventArgs e)
        {
            ActivateNeighbourViewpoint(1);
        }

        private int m_viewpointIndex = -1;

        // Shows the document's viewpoint before (-1) or after (+1) the one shown last, wrapping
        // around, as the viewpoint menu of the 3D tool bar does.
        private void ActivateNeighbourViewpoint(int step)
        {
            if (Get.Document == null || Get.Document.Viewpoints.Count == 0)
            {
                return;
            }
            int count = Get.Document.Viewpoints.Count;
            m_viewpointIndex = m_viewpointIndex < 0 ? (step > 0 ? 0 : count - 1) : (m_viewpointIndex + step + count) % count;
            Get.DocumentManager.ViewpointManager.ActivateViewpoint(ViewpointsUtil.GetCurrentViewpoint(), Get.Document.Viewpoints[m_viewpointIndex], Get.CurRoom, false);
            Get.DocumentManager.PerformUpdateViewPointsEvent();
        }

        // While a prev/next button is held, the timer repeats its step.
        private void OnTimerTickNavigButtonPressed(object sender, EventArgs e)
        {
            if (m_buttonPrevView.Capture)
            {
                OnPrevView(sender, e);
            }
            else if (m_buttonNextView.Capture)
            {
                OnNextView(sender, e);
            }
            else
            {
                m_timerPressedNavigationButton.Stop();
            }
        }

        private void OnSelectionBasketBigBrowserShow(object sender, EventArgs e)
        {
            PanelTilesGoWeb_Click(sender, e);
        }

        private void OnCustomerEditionalFunction(object sender, EventArgs e)
        {
            OnPrimaryActionClick(sender, e);
        }

        private void OnExportInBeratungCenter(object sender, EventArgs e)
        {
            OnUploadBeratungCenterPopUpMenuItemClick(sender, e);
        }

        private void OnEditionalFunctionSecond(object sender, EventArgs e)
        {
            OnSecondaryActionClick(sender, e);
        }

        private void OnUpdatesManagerInfoPanelClick(object sender, EventArgs e)
        {
            ShowUpdatesManagerForm(sender, e);
        }

        private void OnOpenSelectedVariation(object sender, EventArgs e)
        {
            OnShowVariationsListDialog(sender, e);
        }

        private void OnProjectVariationLabelMouseEnter(object sender, EventArgs e)
        {
            m_labelVariationName.ForeColor = ColorSchema.ActiveControlColor;
        }

        private void OnProjectVariationLabelMouseLeave(object sender, EventArgs e)
        {
            m_labelVariationName.ForeColor = ColorSchema.ForeColor;
        }

        private void OnVariationsMouseEnter(object sender, EventArgs e)
        {
            OnProjectVariationLabelMouseEnter(sender, e);
        }

        private void OnVariationsMouseLeave(object sender, EventArgs e)
        {
            OnProjectVariationLabelMouseLeave(sender, e);
        }

        private void OnOpenPriteza360Esite(object sender, EventArgs e)
        {
            ShowPriteza360WebBrowser(sender, e);
        }

        private void OnPritezaLogoMouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = ColorSchema.ActiveControlColor;
        }

        private void OnPritezaLogoMouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = m_panelLogo.BackColor;
        }

        #endregion
    }
}
