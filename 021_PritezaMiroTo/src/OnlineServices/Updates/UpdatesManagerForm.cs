/*
 * Runs the update manager dialog. It is a WinForms form that hosts a WPF filter panel and a WPF
 * item list through ElementHost controls, plus a CefSharp browser pane that is created only when
 * needed and shows a details page for the selected item. Tab switches, filters, sorting and
 * refreshes all lead to ShowUpdateItemInfo. That method pulls items from UpdateItemManager or the
 * UpdateTaskManager singleton, overlays live task statuses, fills the list and recomputes the
 * counters. Download actions from the list, its context menu and the Update All button queue work
 * in the task manager, whose progress and status events patch matching list rows in place.
 * Selecting an item restarts a 600 ms timer whose callback loads a remote page or a generated temp
 * HTML file into the browser. Handlers for task-manager and network events return early while the
 * form is hidden.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Timers;
using System.Collections.ObjectModel;
using System.Web;
using System.Windows.Media.Imaging;
using System.Linq;

using CefSharp;
using CefSharp.WinForms;

using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Skin;
using Priteza.Framework.Settings;
using Priteza.Framework.Diagnostics;

using Priteza.CommonInternet.TransferData;


using Priteza.Web.Services.Model;

using Priteza.InternetUpdate;

using Priteza.Utils.WPF;

using Priteza.MiroTo.OnlineServices.Updates;

using WPFControls.UpdatesManager;

using Priteza.Datamodel.Drametro;

namespace Priteza.MiroTo.OnlineServices.Updates
{
	public partial class UpdatesManagerForm : PritezaDialog
	{
        /// <summary>
        /// Reference width for centring the filter panel: any list-view width beyond this value is
        /// split in half to form the panel's left margin.
        /// </summary>
        private const int minFormWidth = 770;
        #region Variables
        // Context menu
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStripUpdateManager;
        /// <summary>
        /// Designer-built WinForms menu that is never shown itself. SetupContextMenuItems reads the
        /// state of its items and rebuilds them as WPF menu items inside the list view's own
        /// context menu, so item order here is the order the user sees.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        
        // Menu Items
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemExtendedInfo;
        /// <summary>
        /// This item and the next two are created in InitForm, not in the designer, and live in
        /// m_contextMenuStripUpdateManager, the menu opened by the filter panel's settings button.
        /// SortItems keeps m_menuItemSort's text in step with m_currentSortMode.
        /// </summary>
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSort;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemRefreshAction;
        private Priteza.Framework.UI.AdvancedToolStripMenuItem m_menuItemSettings;
        /// <summary>
        /// Made available only on the ProcessingItems tab, where it removes the selected items from
        /// the task list.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRemoveTaskItem;
        private System.Windows.Forms.ToolStripSeparator m_menuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemProperties;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStopDownload;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemShowHomepage;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemStartDownloadImmediatly;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemShowBrowser;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRefresh;
        /// <summary>
        /// Its CheckedChanged handler writes the auto-update flag for every selected row.
        /// SetupContextMenuItems detaches that handler while it syncs the check mark.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemAutoUpdate;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemUninstall;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemSortByName;
        /// <summary>
        /// Parent of the four database-type filter items. It is offered only in developers mode on
        /// the SanitaryItems tab.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterItems;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterAll;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterSani;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterDrametro;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemFilterIDM;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRefreshManager;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemClearTaskList;
        // =================================================

        // Service providers
        private UpdateTaskManager TaskManager{ get { return UpdateTaskManager.Instance; } }
        // =================================================

        // Controlls
        private System.Windows.Forms.Panel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelMain;
        /// <summary>
        /// ElementHost bridges that place the WPF filter panel and list view inside WinForms
        /// panels. Their children are assigned in the constructor.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost m_elementHostFilterPanel;
        private System.Windows.Forms.Integration.ElementHost m_elementHostListView;
        private WPFControls.UpdatesManager.UpdateItemListView m_updateItemListView;
        private WPFControls.UpdatesManager.UpdatesManagerFilterPanel m_updatesManagerFilterPanel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_UpToDateLabel;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelUpToDate;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelChromium;
        /// <summary>
        /// Stays null until InitChromiumWebBrowser succeeds while connected to the server. Every
        /// use either checks for null or goes through the null-conditional operator.
        /// </summary>
        private CefSharp.WinForms.ChromiumWebBrowser m_chromiumWebBrowser;
        // =================================================

        // Elements        
        private ObjectDatabaseType m_selectedObjectDatabaseType = ObjectDatabaseType.All;
        /// <summary>
        /// Tab shown at the last refresh. TabPageSelectedChanged compares it with the panel's
        /// current tab and clears the search text only when the tab really changed. OnShown seeds
        /// it with TabPageToSelect.
        /// </summary>
        private TabPageTypes m_lastSelectedTabPageType = TabPageTypes.None;
        /// <summary>
        /// Debounce timer for the details page, with an interval of 600 ms. As a
        /// System.Timers.Timer it raises Elapsed on a thread-pool thread. Its handler stops it
        /// first, so each restart yields at most one page load.
        /// </summary>
        private System.Timers.Timer m_refreshTimer;
        /// <summary>
        /// Designer timer, enabled in InitializeComponent, whose Tick starts
        /// UpdateItemManager.ReloadUpdateItemsFromServerInSeparateThread.
        /// </summary>
        private System.Windows.Forms.Timer m_timerReloadUpdates;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        /// <summary>
        /// Snapshot of the selection that the timer callback reads. SelectedUpdateItemChanged sets
        /// it together with m_lastItemStatus and m_lastItemType.
        /// </summary>
        private UpdateItemInfo m_selectedUpdateItem;
        private UpdateInfoListItem.UpdateStatusTypes m_lastItemStatus;
        private string m_lastItemType;
        /// <summary>
        /// Passed to UpdateInfoListItemHelper.GetUpdateItems. SortItems toggles it between ByName
        /// and ByDate.
        /// </summary>
        private UpdateItemSortModes m_currentSortMode = UpdateItemSortModes.ByName;
        /// <summary>
        /// Container for the designer components, the reload timer and m_contextMenuStrip. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        // =================================================

        public UpdatesManagerForm()
		{
			// Must run first, because SetContextMenuItemsText and the wiring below dereference
			// menu items and hosts that it creates.
			InitializeComponent();
            this.OverrideFullScreenMode = true;

            // The options menu starts empty. InitForm fills it, and buttonOptions_ButtonClick
            // shows it.
            m_contextMenuStripUpdateManager = new System.Windows.Forms.ContextMenuStrip();

            SetContextMenuItemsText();
            try
            {
                // New WPF instances replace the ones built in InitializeComponent. Only these are
                // placed in the hosts and given the event handlers below.
                m_updatesManagerFilterPanel = new UpdatesManagerFilterPanel();
                m_updateItemListView = new UpdateItemListView();

                m_elementHostListView.Child = m_updateItemListView;
                m_elementHostFilterPanel.Child = m_updatesManagerFilterPanel;

                // A filter change on the panel takes the same path as a tab switch, so both reload
                // the list the same way.
                m_updatesManagerFilterPanel.FiltersChanged += TabPageSelectedChanged;
                m_updatesManagerFilterPanel.SettingsButtonClick += buttonOptions_ButtonClick;
                m_updatesManagerFilterPanel.UpdateAllButtonClick += m_buttonUpdateAll_Click;

                
                m_updateItemListView.DownloadButtonClicked += new UpdateItemListView.ButtonClickedDelegate(UpdateItemListView_DownloadButtonClicked);
                m_updateItemListView.LockButtonClicked += new UpdateItemListView.ButtonClickedDelegate(m_updateItemListView_LockButtonClicked);
                m_updateItemListView.CancelImageClicked += new UpdateItemListView.CancelImageClickedDelegate(UpdateItemListView_StopDownload);
                m_updateItemListView.RefreshImageClicked += new UpdateItemListView.RefreshImageClickedDelegate(m_updateItemListView_RefreshImageClicked);
                m_updateItemListView.UpdateApplicationImageClicked += new UpdateItemListView.UpdateApplicationImageClickedDelegate(m_updateItemListView_UpdateApplicationImageClicked);
                m_updateItemListView.HiperlinkClicked += new UpdateItemListView.HiperlinkClick(m_updateItemListView_HiperlinkClicked);
                m_updateItemListView.SelectionChanged += new UpdateItemListView.SelectionChangedHandler(m_updateItemListView_SelectionChanged);

                // These events are raised through static members. Their handlers check Visible
                // before touching the UI.
                UpdateItemManager.ReceivedUpdateItemInfos += ReceivedUpdateItemInfosHandler;
                NetworkHelper.ConnectionError += ConnectionErrorHandler;
                // The list view's settings-button event triggers a synchronous reload from the
                // server, not the preferences dialog.
                m_updateItemListView.ClickButtonSettings += m_menuItemRefreshOnContext_Click;
                m_updateItemListView.ShowItemInBrowser += new EventHandler(m_updateItemListView_ShowItemInBrowser);
                m_updateItemListView.SizeChanged += m_updateManagerContentPresenter_SizeChanged;
            }
            catch (Exception ex)
            {
                // If any step above throws, the error is reported, the handlers after that step
                // stay unwired, and construction carries on.
                ErrorManager.Report("UpdatesManager::UpdatesManagerForm()", ex);
            }

            // Task-manager and reconnect subscriptions are deferred to
            // CefSharpInitializeTileEditionManagerBinding_EditionLoadedEvent, which runs once the
            // edition has loaded.
            Get.EditionManager.EditionLoadedEvent += CefSharpInitializeTileEditionManagerBinding_EditionLoadedEvent;
            // Created stopped. Only SelectedUpdateItemChanged starts it.
            m_refreshTimer = new System.Timers.Timer(600);
            m_refreshTimer.Elapsed += new ElapsedEventHandler(WhatsNewHTMLSourceLoading);
            // At any DPI other than 96 the designer splitter distance of 850 is rescaled through
            // DpiCompensateHelper.
            if (DeviceDpi != 96)
            {
                m_splitContainer.SplitterDistance = DpiCompensateHelper.CompensateDpi(850);
            }

            // The form starts fully transparent.
            Opacity = 0;
            ChangeOpacityOnHide = true;
        }

        /// <summary>
        /// Raised by CefSharp when the browser's initialization state changes. Re-running
        /// HandleItemSelection then loads the page for whatever item is selected at that moment.
        /// </summary>
        void WBrowser_IsBrowserInitializedChanged(object sender, EventArgs e)
        { 
            HandleItemSelection(); 
        }

        /// <summary>
        /// Centres the filter panel over the list by giving it half of the list's extra width as a
        /// left margin. At a width of 1000 the difference is 230, so the margin is 115. At 700 the
        /// difference is -70, the half is -35 and doubling gives -70, which the clamp below turns
        /// into 0. Any width under 770 therefore yields a margin of 0.
        /// </summary>
        private void m_updateManagerContentPresenter_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            double diffSize = (e.NewSize.Width - minFormWidth);
            double theLeftMarginFilterPanel = diffSize / 2;
            if (e.NewSize.Width < minFormWidth)
            {
                theLeftMarginFilterPanel = theLeftMarginFilterPanel * 2;
            }
            m_updatesManagerFilterPanel?.SetLeftMarginFilterPanel(theLeftMarginFilterPanel > 0? theLeftMarginFilterPanel : 0);
        }

        /// <summary>
        /// Runs on every list selection change, but only when the extended-info setting is on. The
        /// browser is created here on first use.
        /// </summary>
        private void m_updateItemListView_SelectionChanged(UpdateInfoListItem updateItemInfo)
        {
            if (!ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger)
            {
                return;
            }
            if (m_chromiumWebBrowser == null)
            {
                InitChromiumWebBrowser();
            }
            // Rows whose source is not an UpdateItemInfo, and UConfig items, have no details page,
            // so the browser is hidden for them instead of showing stale content.
            UpdateItemInfo beginningVerInfo = updateItemInfo.SourceType as UpdateItemInfo;
            if (beginningVerInfo == null || beginningVerInfo.Type == VersionType.UConfig)
            {
                ShowChromiumBrowser(false);
                return;
            }
            SelectedUpdateItemChanged(beginningVerInfo, updateItemInfo.StatusType, updateItemInfo.Type);
            ShowChromiumBrowser(true);
        }

        /// <summary>
        /// Opens the clicked link through the operation manager, which looks up the operation by
        /// its string signature and is passed this form and the url.
        /// </summary>
        private void m_updateItemListView_HiperlinkClicked(string url)
        {
            Get.OperationManager.Execute("void MiroTo::ShowSimpleChromiumBrowserForm(form, string)", this,  url);
        }

        /// <summary>
        /// Sets the task manager's RunInstallationWithoutQuestion flag and then closes the current
        /// edition's main form. The flag is set first so it is already in place while that form
        /// closes.
        /// </summary>
        private void m_updateItemListView_UpdateApplicationImageClicked(UpdateInfoListItem updateItemInfo)
        {
            UpdateTaskManager.Instance.RunInstallationWithoutQuestion = true;
            Get.EditionManager.CurrentEdtion.MainForm.Close();           
        }

        /// <summary>
        /// The list view asks to show an item elsewhere, so this dialog just hides itself.
        /// </summary>
        private void m_updateItemListView_ShowItemInBrowser(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Runs when an edition has loaded. It attaches the task-manager progress, status and count
        /// events and the network-restored event, then rereads the menu texts.
        /// </summary>
        private void CefSharpInitializeTileEditionManagerBinding_EditionLoadedEvent()
        {
            TaskManager.ItemStatusChanged += new UpdateTaskManager.ItemStatusChangedDelegate(ItemStatusChanged);
            TaskManager.DownloadItemProgressChanged += new System.Net.DownloadProgressChangedEventHandler(UpdateTaskManager_DownloadItemProgressChanged);
            TaskManager.DownloadItemProgressPercentageChanged += new UpdateTaskManager.DownloadProgressChangedDelegate(HandleDownloadItemProgressPercentage);
            TaskManager.CountTasksChanged += new EventHandler(UpdateTaskManager_CountTasksChanged);
            TaskManager.TotalUpdatesInstalled += new ProgressChangedEventHandler(UpdateTaskManager_DownloadItemProgressChanged);

            NetworkHelper.ConnectionRestored += ConnectionRestoreHandler;

            SetContextMenuItemsText();
        }

        /// <summary>
        /// Set texts for menu items and captions in UpdatesManager
        /// </summary>
        private void SetContextMenuItemsText()
        {
            // Copies the localized strings onto the designer menu items and the up-to-date label.
            // Repeated calls simply overwrite the earlier texts.
            m_menuItemAutoUpdate.Text = ControlsStrings.AUTO_UPDATE;
            m_menuItemStartDownloadImmediatly.Text = ControlsStrings.START_DOWNLOAD_IMMEDIATLY;
            m_menuItemStopDownload.Text = ControlsStrings.STOP_DOWNLOAD;
            m_menuItemRemoveTaskItem.Text = ControlsStrings.REMOVE_TASK;
            m_menuItemShowHomepage.Text = ControlsStrings.VISIT_WEBSITE;
            m_menuItemProperties.Text = Priteza.Framework.FrameworkStrings.PROPERTIES;
            m_menuItemUninstall.Text = ControlsStrings.UNINSTALL_DATABASE;
            m_menuItemRefresh.Text = ControlsStrings.REFRESH;
            m_menuItemSelectAll.Text = ControlsStrings.SELECTALL;
            m_menuItemClearTaskList.Text = ControlsStrings.CLEAR_TASKS_LIST;
            m_menuItemShowBrowser.Text = ControlsStrings.SHOW_IN_BROWSER;
            m_menuItemRefreshManager.Text = ControlsStrings.REFRESH;
            m_menuItemFilterItems.Text = ControlsStrings.FILTER_BY_TYPE;
            m_menuItemFilterAll.Text = Priteza.Framework.FrameworkStrings.ALL; 
            m_UpToDateLabel.Text = ControlsStrings.Program_Is_Up_To_Date; 
            // The label's designer font is replaced by the skin's default font at size 16.
            m_UpToDateLabel.Font = Get.SkinManager.GetDefaultFont(16, FontStyle.Regular);

            // The sort item names the active mode: SORT_BY_NAME while ByName is active,
            // SORT_BY_DATE otherwise.
            if (m_currentSortMode == UpdateItemSortModes.ByName)
                m_menuItemSortByName.Text = ControlsStrings.SORT_BY_NAME;
            else
                m_menuItemSortByName.Text = ControlsStrings.SORT_BY_DATE;
        }
		#endregion

        #region Property
        /// <summary>
        /// Tab to open on the next OnShown. None lets OnShown choose ProcessingItems when tasks are
        /// active and AvailableItems otherwise. OnClosing resets it to None.
        /// </summary>
        public TabPageTypes TabPageToSelect { get; set; }
        #endregion

        /// <summary>
        /// Drops the options menu near the form's top-right corner. X is the form width minus the
        /// menu width minus a DPI-compensated 20, and Y is a DPI-compensated 60, both relative to
        /// this form.
        /// </summary>
        private void buttonOptions_ButtonClick(object sender, EventArgs e)
        {
            m_contextMenuStripUpdateManager.Show(this, new Point(this.Width - m_contextMenuStripUpdateManager.Width - DpiCompensateHelper.CompensateDpi(20), DpiCompensateHelper.CompensateDpi(60)));
        }
	
        /// <summary>
        /// Builds the options menu, hooks the list's context-menu Opened event and applies the skin
        /// theme. SkinThemeChanged assigns images to the three menu items created here, so it has
        /// to run after they exist.
        /// </summary>
        protected override void InitForm()
        {
            try
            {
                // If the skin has no such icon, the exception is swallowed and the form keeps its
                // current icon.
                Icon = Get.SkinManager.GetIconById("Menu\\Updates_manager_2D.ico", 16);
            }
            catch (Exception)
            {
            }
            

            // Each time the list's WPF context menu opens, SetupContextMenuItems rebuilds it from
            // m_contextMenuStrip.
            m_updateItemListView.ListViewContextMenu.Opened += m_updateItemListView_ContextMenuOpened;


            try
            {
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri("https://update.example/logos/tiles/Sample-Brand_wide.jpg", UriKind.Absolute);
                bi.EndInit();
            }
            catch
            {
            }

            // Initial pane visibility follows the saved setting. SetupExtendedInfoVisibility
            // refines it later, once it knows whether a browser exists.
            m_panelChromium.Visible = ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger;
            m_splitContainer.Panel2Collapsed = !ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger;

            // Checkable entry that toggles the extended-info pane. Its check mark starts from the
            // saved setting.
            m_menuItemExtendedInfo = new Priteza.Framework.UI.AdvancedToolStripMenuItem(ControlsStrings.EXTENDED_INFO + "...", null, m_contextMenu_Click);
            m_menuItemExtendedInfo.Name = "m_menuItemExtendedInfo";
            m_menuItemExtendedInfo.AccessibleDescription = "UpdatesManagerForm";
            m_menuItemExtendedInfo.Checked = ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger;

            m_menuItemSort = new Priteza.Framework.UI.AdvancedToolStripMenuItem(m_currentSortMode == UpdateItemSortModes.ByName ? ControlsStrings.SORT_BY_NAME : ControlsStrings.SORT_BY_DATE + "...", null, m_menuItemSort_Click);
            m_menuItemSort.Name = "m_menuItemSort";
            m_menuItemSort.AccessibleDescription = "UpdatesManagerForm";

            m_menuItemRefreshAction = new Priteza.Framework.UI.AdvancedToolStripMenuItem(ControlsStrings.REFRESH + "...", null, m_menuItemRefreshManager_Click);
            m_menuItemRefreshAction.Name = "m_menuItemRefreshAction";
            m_menuItemRefreshAction.AccessibleDescription = "UpdatesManagerForm";

            m_menuItemSettings = new Priteza.Framework.UI.AdvancedToolStripMenuItem(ControlsStrings.SETTINGS + "...", null, m_buttonSettings_Click);
            m_menuItemSettings.Name = "m_menuItemSettings";
            m_menuItemSettings.AccessibleDescription = "UpdatesManagerForm";

            // Menu order is extended info, a separator, sort and refresh, with settings appended
            // below when allowed.
            m_contextMenuStripUpdateManager.Items.Add(m_menuItemExtendedInfo);
            m_contextMenuStripUpdateManager.Items.Add(new ToolStripSeparator());
            m_contextMenuStripUpdateManager.Items.Add(m_menuItemSort);
            m_contextMenuStripUpdateManager.Items.Add(m_menuItemRefreshAction);

            // ProductVersionInfo.IsPriteZaServerProduct decides whether the settings entry is
            // added. OnShown also hides it in read-only mode.
            if (!ProductVersionInfo.IsPriteZaServerProduct())
                m_contextMenuStripUpdateManager.Items.Add(m_menuItemSettings);
                        
            // The 24×24 image slot is rescaled for the current DPI.
            m_contextMenuStripUpdateManager.ImageScalingSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));
            // Applies the current theme once now, then again on every theme change.
            SkinThemeChanged();
            Get.SkinManager.SkinThemeChanged += SkinThemeChanged;
        }

        /// <summary>
        /// Flips the extended-info setting and mirrors it in the check mark. When the setting
        /// becomes on, HandleItemSelection creates the browser if needed and loads the selected
        /// item's page. The pane's visibility is recomputed in either case.
        /// </summary>
        private void m_contextMenu_Click(object sender, EventArgs e)
        {
            bool val = !m_menuItemExtendedInfo.Checked;
            ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger = val;
            m_menuItemExtendedInfo.Checked = val;
            if (ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger)
            {
                HandleItemSelection();
            }
            SetupExtendedInfoVisibility();
        }

        /// <summary>
        /// Creates the embedded browser, which fills m_panelChromium, and then loads the blank
        /// page. An exception is swallowed and can leave m_chromiumWebBrowser null, in which case
        /// the pane stays hidden.
        /// </summary>
        private void InitChromiumWebBrowser()
        {
            // Offline, no browser is created and the field stays null. The next selection change
            // or toggle tries again.
            if (!NetworkHelper.IsConnectedToServer())
            {
                return;
            }
            try
            {
                #region chromium
                // CefSharp settings are initialized before the control is constructed.
                Priteza360BrowserHelper.InitializeCefSettings();
                m_chromiumWebBrowser = new CefSharp.WinForms.ChromiumWebBrowser("http://", null)
                {               
                     Dock = DockStyle.Fill,
                     Location = new System.Drawing.Point(0, 0),
                     MinimumSize = new System.Drawing.Size(20, 20),
                     Name = "m_chromiumWebBrowser",
                     Size = new System.Drawing.Size(980, 592),
                     TabIndex = 1
                 };

                m_panelChromium.Controls.Add(m_chromiumWebBrowser);
                m_chromiumWebBrowser.BringToFront();
                // Re-handles the selection once the browser finishes initializing, via
                // WBrowser_IsBrowserInitializedChanged.
                m_chromiumWebBrowser.IsBrowserInitializedChanged += WBrowser_IsBrowserInitializedChanged;
                #endregion

                LoadEmptyPage();

            }        
            catch
            {

            }
        }

        private void SkinThemeChanged()
        {
            SkinThemeChanged(null, null);
        }
        
        /// <summary>
        /// Restyles the options menu and reloads the 16-pixel menu icons and the up-to-date panel
        /// colour for the current theme.
        /// </summary>
        private void SkinThemeChanged(object sender, EventArgs e)
        {
            ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStripUpdateManager);
            m_menuItemRemoveTaskItem.Image = Get.SkinManager.GetIconById("Menu\\delete_small.ico", 16).ToBitmap();
            m_menuItemProperties.Image = Get.SkinManager.GetIconById("Menu\\properties.ico", 16).ToBitmap();
            m_menuItemStartDownloadImmediatly.Image = Get.SkinManager.GetIconById("TasksControl\\Running.ico", 16).ToBitmap();
            m_panelUpToDate.BackColor = ColorSchema.UpdateManagerListBackColor;
            m_menuItemExtendedInfo.Image = Priteza.Framework.Get.SkinManager.GetIconById("TileDBBrowser\\Extended_Info.ico", 16).ToBitmap();
            m_menuItemRefreshAction.Image = Priteza.Framework.Get.SkinManager.GetIconById("Explorer\\Refresh_Active.ico", 16).ToBitmap();
            m_menuItemSettings.Image = Get.SkinManager.GetIconById("Main\\settings_s.ico", 16).ToBitmap();
        }

        /// <summary>
        /// Central refresh of the list for the current tab, filter, search text and sort mode. It
        /// builds the items, adjusts the application row, applies the database-type filter, fills
        /// the list, updates the counters, selects the first row and recomputes pane visibility.
        /// Every action that changes data ends by calling it.
        /// </summary>
        internal void ShowUpdateItemInfo()
        {
            // Offline, the list shows a connection message and keeps its previous contents.
            if (!NetworkHelper.IsConnectedToServer())
            {
                NetworkErrorOccured();
                return;
            }
            ObservableCollection<UpdateInfoListItem> items;
            UpdateInfoListItem uImfo;
            // The ProcessingItems tab lists the task manager's items, filtered by the search text.
            // The other tabs come from UpdateInfoListItemHelper.
            if (m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                items = TaskManager.GetProcessinItems(m_updatesManagerFilterPanel.GetSearchText());
            }
            else
            {
                DatabaseFilterStatusTypes databaseFilterStatusType = m_updatesManagerFilterPanel.SelectedDatabaseFilterStatusType;
                // The InstalledItems tab ignores the panel's status filter and always asks for
                // Programs.
                if (m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.InstalledItems)
                {
                    databaseFilterStatusType = DatabaseFilterStatusTypes.Programs;
                }
                items = UpdateInfoListItemHelper.GetUpdateItems(m_updatesManagerFilterPanel.SelectedTabPageType,
                    databaseFilterStatusType, m_updatesManagerFilterPanel.GetSearchText(), m_currentSortMode);
                // Overlays live task status. Rows that have a task get its status unless that
                // status is Idle, in which case the helper's own status is kept.
                foreach (var item in items)
                {
                    if (TaskManager.IsContainsInTasks(item.ID))
                    {
                        UpdateInfoListItem.UpdateStatusTypes status = TaskManager.GetTaskStatus(item.ID);
                        if (status != UpdateInfoListItem.UpdateStatusTypes.Idle)
                        {
                            UpdateInfoListItemHelper.SetItemStatus(item, status);
                        }
                    }
                }
            }
            // Finds the first row typed as an application. If there is one, its admin-role warning
            // is shown when the role detector returns the string "No".
            uImfo = GetProgramItemWithWarning(items);
            if (uImfo != null)
            {
                uImfo.SetShowAdminRoleWarning(WindowsUserRoleDetector.HasAdminRole() == "No");             
            }
            // On the InstalledItems tab, when no application row came back, an
            // installed-application row is inserted at the top.
            if ((m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.InstalledItems) && (uImfo == null))
            {
                items.Insert(0, UpdateInfoListItemHelper.GetInstalledAppUpdateInfoItem());
            }
            
            // The database-type filter from the context menu applies only on the SanitaryItems
            // tab, and only when it is not All.
            if ((m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.SanitaryItems) && (m_selectedObjectDatabaseType != ObjectDatabaseType.All))
            {
                items = FilterItemsByDatabaseType(items, m_selectedObjectDatabaseType);
            }
            // The second argument is false only for the InstalledItems tab.
            m_updateItemListView.Fill(items, (m_updatesManagerFilterPanel.SelectedTabPageType != TabPageTypes.InstalledItems));
            // Status-filter counters are not refreshed on the processing tab, which has no such
            // filter.
            if (m_updatesManagerFilterPanel.SelectedTabPageType != TabPageTypes.ProcessingItems)
            {
                SetupCountOfDataBasesText();
            }
            CalcTabPagesCountItems();
            m_updateItemListView.SelectFirstItem();
            SetupExtendedInfoVisibility();
        }

        /// <summary>
        /// Keeps only rows whose UpdateItemInfo group ID belongs to the chosen type, in their
        /// original order. Group IDs 20 and 30 match ObjectDatabaseType.Drametro. 40, 50, 55 and 56
        /// match ObjectDatabaseType.Sani. 1100 and 1110 match ObjectDatabaseType.IDM. Rows with any
        /// other group ID, or with no UpdateItemInfo source, are always dropped. For example, with
        /// IDM chosen, rows with group IDs 20, 1100 and 1110 leave the last two.
        /// </summary>
        private ObservableCollection<UpdateInfoListItem> FilterItemsByDatabaseType(ObservableCollection<UpdateInfoListItem> items, ObjectDatabaseType objectDatabaseType)
        {
            ObservableCollection<UpdateInfoListItem> filteredItems = new ObservableCollection<UpdateInfoListItem>();
            foreach (var item in items)
            {
                UpdateItemInfo ui = item.SourceType as UpdateItemInfo;
                if (ui == null)
                {
                    continue;
                }
                switch (ui.GroupID)
                {
                    case 20:
                    case 30:
                        if (objectDatabaseType != ObjectDatabaseType.Drametro)
                        {
                            continue;
                        }
                        filteredItems.Add(item);
                        continue;
                    case 40:
                    case 50:
                    case 55:
                    case 56:
                        if (objectDatabaseType != ObjectDatabaseType.Sani)
                        {
                            continue;
                        }
                        filteredItems.Add(item);
                        continue;
                    case 1100:
                    case 1110:
                        if (objectDatabaseType != ObjectDatabaseType.IDM)
                        {
                            continue;
                        }
                        filteredItems.Add(item);
                        continue;
                    default:
                        continue;
                }
            }

            return filteredItems;
        }

        /// <summary>
        /// Sets the number shown with the Update All button. On the processing tab it is the count
        /// of active tasks. For Tile, Sani and Materials tabs it is the count of new updates, or of
        /// not-installed items under the NotInstalled filter. Any other tab shows 0.
        /// </summary>
        private void CalcTabPagesCountItems()
        {
            if (m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                m_updatesManagerFilterPanel.SetUpdateAllCount(TaskManager.CountActiveTasks);
                return;
            }
            VersionType versionType = UpdateInfoListItemHelper.GetVersionType(m_updatesManagerFilterPanel.SelectedTabPageType);

            switch (versionType)
            {
                case VersionType.Tile:
                case VersionType.Sani:
                case VersionType.Materials:
                    switch (m_updatesManagerFilterPanel.SelectedDatabaseFilterStatusType)
                    {
                        case DatabaseFilterStatusTypes.All:
                        case DatabaseFilterStatusTypes.Installed:
                        case DatabaseFilterStatusTypes.NotUpdated:
                            {
                                m_updatesManagerFilterPanel.SetUpdateAllCount(UpdateItemManager.GetNewUpdates(versionType).Count);
                                break;
                            }
                        case DatabaseFilterStatusTypes.NotInstalled: 
                            {
                                m_updatesManagerFilterPanel.SetUpdateAllCount(UpdateItemManager.GetNotInstalledUpdates(versionType).Count);
                                break;
                            }
                    }
                    break;
                default:
                    {
                        m_updatesManagerFilterPanel.SetUpdateAllCount(0);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the first row whose Type string equals FrameworkStrings.APPLICATION, or null for
        /// an empty list or when no row matches.
        /// </summary>
        private UpdateInfoListItem GetProgramItemWithWarning(ObservableCollection<UpdateInfoListItem> items)
        {
            foreach (UpdateInfoListItem ii in items)
            {
                if (ii.Type == FrameworkStrings.APPLICATION)
                {                  
                    return ii;
                }
            }

            return null;
        }

        /// <summary>
        /// The browser pane is shown only when a browser exists, the setting is on and the current
        /// tab is not ProcessingItems. Collapsing Panel2 hands its width to the list.
        /// </summary>
        private void SetupExtendedInfoVisibility()
        {
            bool isVisible = true;
            if (m_chromiumWebBrowser == null || !ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger || m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                isVisible = false;
            }

            m_panelChromium.Visible = isVisible;
            m_splitContainer.Panel2Collapsed = !isVisible;
        }
        
        /// <summary>
        /// Counts new updates per category for the filter panel's badges. Application and UConfig
        /// updates are merged into one programs count, and a null list counts as 0. For example, 3
        /// application updates and 1 UConfig update give a programs badge of 4.
        /// </summary>
        void CalcNewItemsCounts()
        {
            List<UpdateItemInfo> NewTilesItems = UpdateItemManager.GetNewUpdates(VersionType.Tile);
            List<UpdateItemInfo> NewSanisItems = UpdateItemManager.GetNewUpdates(VersionType.Sani);
            List<UpdateItemInfo> NewMaterialsItems = UpdateItemManager.GetNewUpdates(VersionType.Materials);
            List<UpdateItemInfo> NewProgramsUpdateItems = UpdateItemManager.GetNewUpdates(VersionType.Application);
            List<UpdateItemInfo> NewProgramsUpdateItems1 = UpdateItemManager.GetNewUpdates(VersionType.UConfig);
            // When the application list is null the UConfig list is used on its own. If both are
            // null, the programs count below is 0.
            if (NewProgramsUpdateItems != null)
            {
                NewProgramsUpdateItems.AddRange(NewProgramsUpdateItems1);
            }
            else
            {
                NewProgramsUpdateItems = NewProgramsUpdateItems1;
            }

            int countTiles = NewTilesItems != null ? NewTilesItems.Count : 0;
            int countSani = NewSanisItems != null ? NewSanisItems.Count : 0;
            int countMaterials = NewMaterialsItems != null ? NewMaterialsItems.Count : 0;
            int countProgramsUpdates = NewProgramsUpdateItems != null ? NewProgramsUpdateItems.Count : 0;
            // In read-only mode the counts are still computed, but the panel is told not to show
            // them.
            bool showCountOfUpdates = !CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode();
            // Posted to the UI thread, because ItemStatusChanged and the refresh paths can call
            // this method.
            BeginInvoke(new Action(() =>
                m_updatesManagerFilterPanel.SetCountNewUpdates(showCountOfUpdates, countTiles, countSani, countMaterials, countProgramsUpdates)));
        }
        
        void SetupCountOfActiveUpdateTasks()
        {
            m_updatesManagerFilterPanel.SetCountTasks(TaskManager.CountActiveTasks);
        }


        /// <summary>
        /// Fills the status-filter counters for data tabs. All is the sum of installed and
        /// not-installed databases: 12 installed and 5 not installed show All 17, NotInstalled 5
        /// and Installed 12, and NotUpdated shows the count of new updates. Other tabs leave the
        /// counters unchanged.
        /// </summary>
        void SetupCountOfDataBasesText()
        {
            VersionType versionType = UpdateInfoListItemHelper.GetVersionType(m_updatesManagerFilterPanel.SelectedTabPageType);
            switch (versionType)
            {
                case VersionType.Tile:
                case VersionType.Sani:
                case VersionType.Materials:
                    int allItems = UpdateItemManager.GetInstalledDatabasesInfo(versionType).Count
                        + UpdateItemManager.GetNotInstalledUpdates(versionType).Count;
                    int countOfNewItems = UpdateItemManager.GetNewUpdates(versionType).Count;
                    int countNotInstalledItems = UpdateItemManager.GetNotInstalledUpdates(versionType).Count;
                    int countInstalledItems = UpdateItemManager.GetInstalledDatabasesInfo(versionType).Count;
                    m_updatesManagerFilterPanel.SetUpdateTypeFilterCount(DatabaseFilterStatusTypes.All, allItems);
                    m_updatesManagerFilterPanel.SetUpdateTypeFilterCount(DatabaseFilterStatusTypes.NotUpdated, countOfNewItems);
                    m_updatesManagerFilterPanel.SetUpdateTypeFilterCount(DatabaseFilterStatusTypes.NotInstalled, countNotInstalledItems);
                    m_updatesManagerFilterPanel.SetUpdateTypeFilterCount(DatabaseFilterStatusTypes.Installed, countInstalledItems);
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Recomputes each template item's availability, enabled state and check mark from the
        /// current selection and tab, then copies the available items into the list's WPF context
        /// menu. The first selected row decides most flags.
        /// </summary>
        void SetupContextMenuItems()
        {
            // Resets availability first, so that flags hidden during the last opening do not carry
            // over.
            foreach (ToolStripItem menuItem in m_contextMenuStrip.Items)
            {
                menuItem.Available = true;
            }
            m_updateItemListView.ListViewContextMenu.Items.Clear();

            // The database-type filter is offered only in developers mode on the SanitaryItems
            // tab. Its sub-items are checked to match m_selectedObjectDatabaseType.
            m_menuItemFilterItems.Available = Get.PritezaSettings.CurrentUserSettings.DevelopersMode && m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.SanitaryItems;
            m_menuItemFilterAll.Checked = m_selectedObjectDatabaseType == ObjectDatabaseType.All;
            m_menuItemFilterSani.Checked = m_selectedObjectDatabaseType == ObjectDatabaseType.Sani;
            m_menuItemFilterDrametro.Checked = m_selectedObjectDatabaseType == ObjectDatabaseType.Drametro;
            m_menuItemFilterIDM.Checked = m_selectedObjectDatabaseType == ObjectDatabaseType.IDM;

            m_menuItemAutoUpdate.Enabled = Get.PritezaSettings.EnableAutoUpdate;

            UpdateItemInfo vInfo = GetSelectedVersionInfo();
            // Remove task
            m_menuItemRemoveTaskItem.Available = m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems;

            // Auto update
            m_menuItemAutoUpdate.CheckedChanged -= m_menuItemAutoUpdate_CheckedChanged;
            // The CheckedChanged handler is detached around this assignment, so syncing the check
            // mark to the first selected item does not write auto-update status back to the whole
            // selection.
            m_menuItemAutoUpdate.Checked = (vInfo != null && AutoUpdateItemManager.IsAutoUpdateItem(vInfo));
            m_menuItemAutoUpdate.CheckedChanged += m_menuItemAutoUpdate_CheckedChanged;
            // Stop download item
            UpdateInfoListItem uii = GetSelectedUpdateItemInfo();
            m_menuItemStopDownload.Enabled = uii != null && uii.StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading;
            // Start-now needs a downloadable first item with a non-zero ID that is not already
            // importing or installing.
            m_menuItemStartDownloadImmediatly.Enabled = vInfo != null 
                && vInfo.CanDownload
                && uii != null
                && uii.ID != 0
                && uii.StatusType != UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation
                && uii.StatusType != UpdateInfoListItem.UpdateStatusTypes.Installing
                ;

            // Stop needs exactly one selected row that is downloading or in OnlyDBImportation,
            // matching the two cases m_menuItemStopDownload_Click handles.
            m_menuItemStopDownload.Enabled = (m_updateItemListView.SelectedItems.Count == 1 && uii != null 
                && (uii.StatusType == UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation
                || uii.StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading));

            // Show homepage
            m_menuItemShowHomepage.Enabled = UpdateCommonFunctionality.HasHomePage(vInfo);
            // Show properties
            m_menuItemProperties.Enabled = uii != null && !uii.NotInstalled;
            // Uninstall database
            m_menuItemUninstall.Enabled = m_updatesManagerFilterPanel.SelectedTabPageType != TabPageTypes.ProcessingItems && uii != null && !uii.NotInstalled;
            // Clear tasklist
            m_menuItemClearTaskList.Available = m_updateItemListView.SelectedItems.Count > 0 && m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems;

            // Show in browser
            m_menuItemShowBrowser.Enabled = vInfo != null? uii != null && !uii.NotInstalled : false;
            // Application and UConfig items cannot be browsed, inspected or uninstalled from this
            // menu.
            if (vInfo != null)
            {
                if (vInfo.Type == VersionType.UConfig || vInfo.Type == VersionType.Application)
                {

                    m_menuItemShowBrowser.Enabled = false;
                    m_menuItemProperties.Enabled = false;
                    m_menuItemUninstall.Enabled = false;
                }
            }
            // Only available items are copied. Separators become WPF separators, and every other
            // item is converted, with only the auto-update item made checkable at top level.
            foreach (ToolStripItem menuItem in m_contextMenuStrip.Items)
            {
                if (menuItem.Available)
                {
                    if (menuItem is ToolStripSeparator)
                    {
                        m_updateItemListView.ListViewContextMenu.Items.Add(new System.Windows.Controls.Separator());
                    }
                    else
                    {
                        m_updateItemListView.ListViewContextMenu.Items.Add(GetMenuItem(menuItem as ToolStripMenuItem, m_menuItemAutoUpdate == menuItem));
                    }
                }
            }
        }
        
        /// <summary>
        /// Converts one WinForms menu item, including its dropdown children, into a WPF MenuItem.
        /// Tag keeps the source item, and the header, enabled state, check mark and visibility are
        /// copied over.
        /// </summary>
        protected System.Windows.Controls.MenuItem GetMenuItem(ToolStripMenuItem item, bool isCheckManu = false)
        {
            System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem
            {
                Header = item.Text,
                Tag = item,
                IsEnabled = item.Enabled,
                IsCheckable = isCheckManu,
                IsChecked = item.Checked
            };
            menuItem.Visibility = item.Available ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            // A disabled item's icon is drawn at half opacity. An item without an image gets a
            // fully transparent 16×16 image instead.
            menuItem.Icon = item.Image !=null ? new System.Windows.Controls.Image { Source = WpfImageUtils.ToImageSource(item.Image), Opacity = item.Enabled ? 1d : 0.5d} : new System.Windows.Controls.Image { Source = WpfImageUtils.ToImageSource(new Bitmap(16, 16)), Opacity = 0 };

            // Children are converted recursively, and each child is checkable when its source item
            // has CheckOnClick set. Entries that are not ToolStripMenuItem, such as separators,
            // are skipped.
            if (item.DropDownItems.Count > 0)
            {
                foreach (var it in item.DropDownItems)
                {
                    ToolStripMenuItem ti = it as ToolStripMenuItem;
                    if (ti != null)
                    {
                        menuItem.Items.Add(GetMenuItem(ti, ti.CheckOnClick));
                    }
                }
            }

            return menuItem;
        }
		
        /// <summary>
        /// Synchronous full refresh. It reloads the data, rebuilds the list and badges from that
        /// data, restarts failed tasks and then raises the installed-updates notification, in that
        /// order.
        /// </summary>
        private void ReloadUpdateItemsFromServer()
        {
            UpdateItemManager.ReloadUpdateItemsFromServer();
            ShowUpdateItemInfo();
            CalcNewItemsCounts();
            TaskManager.RestartTasksWithErrors();
            TaskManager.NotifyTotalUpdatesInstalled();
        }

        /// <summary>
        /// In read-only mode, marking the Opened event handled stops the menu from being rebuilt.
        /// </summary>
        private void m_updateItemListView_ContextMenuOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                e.Handled = true;
                return;
            }
            SetupContextMenuItems();
        }
		
		#region Override
        /// <summary>
        /// Override OnShown
        /// </summary>
        /// <param name="e">EvenArgs</param>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);

            // When not connected, asks UpdateItemManager for the latest update info before the
            // list is built.
            if (!NetworkHelper.IsConnectedToServer())
            {
                UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed(true);
            }

            // With no requested tab, the form opens on ProcessingItems if tasks are active and on
            // AvailableItems otherwise.
            if (TabPageToSelect == TabPageTypes.None)
            {
                if (TaskManager.CountActiveTasks > 0)
                {
                    TabPageToSelect = TabPageTypes.ProcessingItems;
                }
                else
                {
                    TabPageToSelect = TabPageTypes.AvailableItems;
                }
            }

            // Read-only mode always opens on AvailableItems and hides the settings entry,
            // overriding any requested tab.
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                m_menuItemSettings.Visible = false;
                TabPageToSelect = TabPageTypes.AvailableItems;
            }
            else
            {
                m_menuItemSettings.Visible = true;
            }

            m_lastSelectedTabPageType = TabPageToSelect;
            m_updatesManagerFilterPanel.SetSelectedDatabaseType(TabPageToSelect);
            m_updatesManagerFilterPanel.SetReadOnlyMode(CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode());
            // The list is filled before the first row is selected and before the counters are
            // computed.
            ShowUpdateItemInfo();
            SetupExtendedInfoVisibility();
            m_updateItemListView.SelectFirstItem();
            CalcNewItemsCounts();
            SetupCountOfActiveUpdateTasks();
            bool visible = true;
            // The search box is hidden on InstalledItems, and on ProcessingItems when there are no
            // tasks at all.
            if (m_lastSelectedTabPageType == TabPageTypes.InstalledItems || (m_lastSelectedTabPageType == TabPageTypes.ProcessingItems && TaskManager.AllTasksCount == 0))
            {
                visible = false;
            }
            m_updatesManagerFilterPanel.SetSearchBoxVisibility(visible);
            SetupUpdateAllButton();
            m_updatesManagerFilterPanel.SetFocusToSearchTextBox();
        }

        /// <summary>
        /// Override OnLoad
        /// </summary>
        /// <param name="e">EvenArgs</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Sizes the form to the screen it is on and centres it. On a 1600×900 screen the width
            // is below 1800, so the margin is 20: the height is 880, the width is 1600 - 60 =
            // 1540, and the offset from the screen origin is (30, 10).
            Rectangle screenBounds = Screen.GetBounds(this);

            int scrWidth = screenBounds.Width;
            int scrHeight = screenBounds.Height;
            int margin = DpiCompensateHelper.CompensateDpi(50);
            if (scrWidth < 1800)
            {
                margin = 20;
            }
            this.Height = scrHeight - margin;
            this.Width = scrWidth - margin*3;
            // Under the IsLorleRelProduct check the form gets half that height and is centred on
            // its parent instead.
            if(ProductVersionInfo.IsLorleRelProduct())
            {
                this.Height = this.Height / 2;
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                this.Location = new System.Drawing.Point(screenBounds.Location.X + (scrWidth - this.Width) / 2,
                screenBounds.Location.Y + (scrHeight - this.Height) / 2);
            }

            // Enforces a minimum splitter distance of 790 after DPI compensation.
            if (m_splitContainer.SplitterDistance < DpiCompensateHelper.CompensateDpi(790))
            {
                m_splitContainer.SplitterDistance = DpiCompensateHelper.CompensateDpi(790);
            }
        }

        /// <summary>
        /// Override OnClosing
        /// </summary>
        /// <param name="e">CancelEventArgs</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Clears the requested tab, so the next OnShown chooses a default again.
            TabPageToSelect = TabPageTypes.None;
        }
		
        /// <summary>
        /// Override OnVisibleChanged
        /// </summary>
        /// <param name="e">EvenArgs</param>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // On hide, the browser is reset to the blank page, the search text is cleared and the
            // database-type filter returns to All.
            if (!Visible && m_chromiumWebBrowser != null)
            {
                LoadEmptyPage();
            }

            if (!Visible)
            {
                m_updatesManagerFilterPanel.ClearSearchText();
                m_selectedObjectDatabaseType = ObjectDatabaseType.All;
            }
        }
		
        /// <summary>
        /// Override OnResize
        /// </summary>
        /// <param name="e">EvenArgs</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Minimizing closes the dialog. The state is restored to Normal first, so the form is
            // not left minimized.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.Close();
            }
        }
		#endregion
		
        #region events handler
        /// <summary>
        /// The lock icon on a restricted item opens that manufacturer's page through
        /// UpdateCommonFunctionality.
        /// </summary>
        private void m_updateItemListView_LockButtonClicked(UpdateInfoListItem updateItemInfo)
        {
            UpdateItemInfo item = updateItemInfo.SourceType as UpdateItemInfo;
            if (item != null)
            {
                UpdateCommonFunctionality.ShowRestrictedManufacturerUrlInBrowser(item);
            }
        }

        /// <summary>
        /// Queues the clicked row under a wait cursor. DownloadSelectedItem shows any error in a
        /// message box.
        /// </summary>
        private void UpdateItemListView_DownloadButtonClicked(UpdateInfoListItem updateItemInfo)
        {
            using (var ws = new Priteza.Framework.Util.WaitCursor())
            {
                DownloadSelectedItem(updateItemInfo);
            }
        }
        
        /// <summary>
        /// The clicked row only chooses which stop call is made: OnlyDBImportation stops the
        /// tile-maps import, and any other status stops the current update item.
        /// </summary>
        private void UpdateItemListView_StopDownload(UpdateInfoListItem updateItemInfo)
        {
            UpdateItemInfo itemInfo = updateItemInfo.SourceType as UpdateItemInfo;
            if (TaskManager.GetTaskStatus(itemInfo.ID) == UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation)
            {
                TaskManager.StopDownloadCurrentTileMapsItem();
                return;
            }
            TaskManager.StopDownloadCurrentUpdateItem(true);
        }
        
        /// <summary>
        /// Rows that failed with a connection error are re-queued through AddToInstallQueue. Any
        /// other status goes through DownloadSelectedItem, with its restriction and version checks.
        /// </summary>
        private void m_updateItemListView_RefreshImageClicked(UpdateInfoListItem updateItem)
        {
            UpdateItemInfo itemInfo = updateItem.SourceType as UpdateItemInfo;
            if (itemInfo == null)
            {
                return;
            }
            if (TaskManager.GetTaskStatus(itemInfo.ID) == UpdateInfoListItem.UpdateStatusTypes.InternetConnectionError)
            {
                TaskManager.AddToInstallQueue(itemInfo);
                return;
            }
            DownloadSelectedItem(updateItem);
            return;
        }

        
        /// <summary>
        /// Reloads everything for a tab or filter change; SortItems also calls it with null
        /// arguments. The browser goes blank first, the search text is cleared only when the tab
        /// changed, and the list is rebuilt. With no rows, HandleItemSelection hides the browser.
        /// </summary>
        private void TabPageSelectedChanged(object sender, EventArgs e)
        {
            using (var ws = new Priteza.Framework.Util.WaitCursor())
            {
                LoadEmptyPage();
                if (m_lastSelectedTabPageType != m_updatesManagerFilterPanel.SelectedTabPageType)
                {
                    m_updatesManagerFilterPanel.ClearSearchText();
                }
                m_lastSelectedTabPageType = m_updatesManagerFilterPanel.SelectedTabPageType;
                SetupUpdateAllButton();
                ShowUpdateItemInfo();
                m_updateItemListView.SelectFirstItem();
                bool visible = true;
                if (m_lastSelectedTabPageType == TabPageTypes.InstalledItems || (m_lastSelectedTabPageType == TabPageTypes.ProcessingItems && TaskManager.AllTasksCount == 0))
                {
                    visible = false;
                }
                m_updatesManagerFilterPanel.SetSearchBoxVisibility(visible);
                SetupExtendedInfoVisibility();
                if (m_updateItemListView.Items == null || m_updateItemListView.Items.Count == 0)
                {
                    HandleItemSelection();
                }
                if (!NetworkHelper.IsConnectedToServer())
                {
                    UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed(true);
                }
                return;
            }
        }
        
        /// <summary>
        /// Shows the details page for the first selected row, or blanks and hides the browser when
        /// the list or the selection is empty. It does nothing while the extended-info setting is
        /// off.
        /// </summary>
        private void HandleItemSelection()
        {
            if (!ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger)
            {
                return;
            }
            if (m_chromiumWebBrowser == null)
            {
                InitChromiumWebBrowser();
            }
            if (m_updateItemListView.Items == null || m_updateItemListView.Items.Count == 0)
            {
                LoadEmptyPage();
                ShowChromiumBrowser(false);
                return;
            }
            if (m_updateItemListView.SelectedItems == null || m_updateItemListView.SelectedItems.Count == 0)
            {
                LoadEmptyPage();
                ShowChromiumBrowser(false);
                return;
            }
            UpdateItemInfo beginningVerInfo;
            // Rows that are not UpdateItemInfo start no page load, but the browser is still made
            // visible.
            if ((beginningVerInfo = m_updateItemListView.SelectedItems[0].SourceType as UpdateItemInfo) != null)
            {
                SelectedUpdateItemChanged(beginningVerInfo, m_updateItemListView.SelectedItems[0].StatusType, m_updateItemListView.SelectedItems[0].Type);
            }
            
            ShowChromiumBrowser(true);
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It picks the page for m_selectedUpdateItem, in
        /// this order: no item gives the blank page; a WhatsNewUrl is loaded directly; an
        /// application item gets the program page; a not-updated item in read-only mode gets a data
        /// page with its locally installed date; anything else gets the plain data page.
        /// </summary>
        private void WhatsNewHTMLSourceLoading(object sender, ElapsedEventArgs e)
        {
            // Stopping first ends the timer's auto-repeat, so the page loads once per selection.
            m_refreshTimer.Stop();
            string htmlSource = string.Empty;
            if (m_selectedUpdateItem == null)
            {
                htmlSource = UpdateItemPageBuilder.BuildEmptyPage();
            }
            else
            {
                if (!string.IsNullOrEmpty(m_selectedUpdateItem.WhatsNewUrl))
                {
                    // The language goes in as a single query parameter. If GetCultureName returned
                    // "de-DE", the url would be WhatsNewUrl followed by "?language=de-DE".
                    string url = m_selectedUpdateItem.WhatsNewUrl + "?language=" + UpdateCommonFunctionality.GetCultureName(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                    m_chromiumWebBrowser?.Load(url);
                    return;                    
                }
                else if (m_selectedUpdateItem.Type == VersionType.Application)
                {
                    htmlSource = UpdateItemPageBuilder.BuildPageForProgramUpdate(m_selectedUpdateItem);
                }
                else if(m_lastItemStatus == UpdateInfoListItem.UpdateStatusTypes.NotUpdated && CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
                {
                    // A separate UpdateItemInfo is built, so the installed date written below does
                    // not change the shared selected item.
                    UpdateItemInfo updateItemInfo = new UpdateItemInfo();
                    updateItemInfo.ID = m_selectedUpdateItem.ID;
                    updateItemInfo.Version = m_selectedUpdateItem.Version;
                    updateItemInfo.Name = m_selectedUpdateItem.Name;
                    updateItemInfo.Type = m_selectedUpdateItem.Type;
                    updateItemInfo.HomePage = m_selectedUpdateItem.HomePage;
                    updateItemInfo.BrandID = m_selectedUpdateItem.BrandID;

                    uint brandID;
                    // Only a tile brand ID that parses as uint is looked up. A non-numeric ID
                    // leaves UpdateDate unset.
                    if ((m_lastItemType == FrameworkStrings.TILES) && (uint.TryParse(m_selectedUpdateItem.BrandID, out brandID)))
                    {
                        Priteza.Datamodel.Tiles.Brand tileBrand = Get.TileDBManager.GetBrandByID(brandID);
                        updateItemInfo.UpdateDate = tileBrand.LastUpdate;
                    }
                    
                    if (m_lastItemType == FrameworkStrings.SANITARY)
                    {
                        if (DrametroDBManager.Instance.ContainsDB(m_selectedUpdateItem.BrandID))
                        {
                            updateItemInfo.UpdateDate = DrametroDBManager.Instance[m_selectedUpdateItem.BrandID]?.DBUpdated;
                        }

                        // When both database managers contain the brand, the Sani manager's date
                        // is assigned last and wins over the Drametro date.
                        if (Priteza.Framework.DB.Sani.SaniDBManager.Instance.ContainsDB(m_selectedUpdateItem.BrandID))
                        {
                            updateItemInfo.UpdateDate = Priteza.Framework.DB.Sani.SaniDBManager.Instance.GetManufacturerDBManager(m_selectedUpdateItem.BrandID)?.DBInfo?.Updated;
                        }
                    }

                    htmlSource = UpdateItemPageBuilder.BuildPageForDataUpdate(updateItemInfo);
                }
                else
                {
                    htmlSource = UpdateItemPageBuilder.BuildPageForDataUpdate(m_selectedUpdateItem);
                }
            }

            // Every page is written to a new temp file with a fresh Guid, so no load reuses an
            // earlier file.
            string filePathName = CreatHTMLFile(htmlSource, Guid.NewGuid().ToString());
            m_chromiumWebBrowser?.Load(filePathName);
        }

        /// <summary>
        /// Loads the generated blank page. It does nothing when the setting is off or there is no
        /// browser.
        /// </summary>
        private void LoadEmptyPage()
        {
            if (!ModuleProperties.Instance.ShowExtendedInfoInUpdatesManger || m_chromiumWebBrowser == null)
            {
                return;
            }
            string htmlSource = UpdateItemPageBuilder.BuildEmptyPage();
            string filePathName = CreatHTMLFile(htmlSource, Guid.NewGuid().ToString());
            m_chromiumWebBrowser?.Load(filePathName);
        }

        /// <summary>
        /// Writes the HTML to TempPath\UpdateItem{guid}.html, creating the folder if needed. A guid
        /// of "abc" gives "…\UpdateItemabc.html". Write errors are swallowed, and the path is
        /// returned either way.
        /// </summary>
        private string CreatHTMLFile(string source, string guid)
        {
            string tempHtmlFilePathName = string.Format("{0}\\UpdateItem{1}.html", Get.PritezaSettings.TempPath, guid);
            try
            {
                string dir = Path.GetDirectoryName(tempHtmlFilePathName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllText(tempHtmlFilePathName, source);
            }
            catch
            {
            }
            return tempHtmlFilePathName;
        }

        /// <summary>
        /// Event handler, sets new selected UpdateInfoListItem and starts timer
        /// </summary>
        /// <param name="updateItemInfo">UpdateItemInfo</param>
        /// <param name="status">UpdateInfoListItem.UpdateStatusTypes</param>
        private void SelectedUpdateItemChanged(UpdateItemInfo updateItemInfo, UpdateInfoListItem.UpdateStatusTypes status, string type)
        {
            m_refreshTimer.Stop(); // Delay WhatsNew page initialization
            m_selectedUpdateItem = updateItemInfo;
            m_lastItemStatus = status;          
            // Each selection change restarts the 600 ms countdown, so only the last selection in a
            // burst loads. Selecting A at 0 ms and B at 300 ms loads one page, for B, at about 900
            // ms.
            m_refreshTimer.Start();
            m_lastItemType = type;
        }

        /// <summary>
        /// Shows/Hides CefSharp.Browser
        /// </summary>
        /// <param name="visible">bool</param>
        private void ShowChromiumBrowser(bool visible)
        {
            // Does nothing without a browser. When called off the browser's UI thread, it
            // re-enters itself through Invoke.
            if (m_chromiumWebBrowser == null)
            {
                return;
            }
            if (m_chromiumWebBrowser.InvokeRequired)
            {
                SetVisibilityCallback d = new SetVisibilityCallback(ShowChromiumBrowser);
                m_chromiumWebBrowser.Invoke(d, new object[] { visible });
            }
            else
            {
                m_chromiumWebBrowser.Visible = visible;
            }
        }

        /// <summary>
        /// Handles ProgressChanged event from UpdateTaskManager and updates progressbar
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ProgressChangedEventArgs</param>
        private void UpdateTaskManager_DownloadItemProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Updates the progress of the row whose ID matches the downloading item. Only the
            // first match is touched, and the row's status moves to Downloading unless it is
            // importing.
            if (!Visible)
            {
                return;
            }

            // Progress without a sender, or whose sender is not an UpdateItemInfo, is ignored.
            if (e == null || sender == null)
            {
                return;
            }

            UpdateItemInfo itemInfo = sender as UpdateItemInfo;
            if (itemInfo == null)
            {
                return;
            }
            if (m_updateItemListView == null || m_updateItemListView.Items == null)
            {
                return;
            }
            // Iterates a copy of the rows, so changes to the list during the loop do not break the
            // enumeration.
            ObservableCollection<UpdateInfoListItem> items = new ObservableCollection<UpdateInfoListItem>(m_updateItemListView.Items);

            foreach (UpdateInfoListItem item in items)
            {
                if (item == null || item.ID != itemInfo.ID)
                {
                    continue;
                }
                // A negative total means the size is unknown, so the percentage comes from the
                // item's own Size. 512000 bytes received of 2048000 gives 100×512000/2048000 = 25.
                // A Size of 0 gives 0.
                if (e.TotalBytesToReceive < 0)
                {
                    if (itemInfo.Size != 0)
                    {
                        item.ProgressValue = (int)Math.Round((decimal)(100 * e.BytesReceived) / itemInfo.Size);
                    }
                    else
                    {
                        item.ProgressValue = 0;
                    }
                }
                else
                {
                    // A known total uses the event's percentage. A value of 0 switches the row to
                    // a marquee bar.
                    item.ProgressValue = e.ProgressPercentage;
                    item.MarqueeProgressBarStyle = item.ProgressValue == 0;
                }
                // An OnlyDBImportation row gets the same status set again. A Downloading row is
                // left as it is. Any other status becomes Downloading.
                if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation)
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation);
                    break;
                }
                else if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading)
                {
                    break;
                }
                else
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.Downloading);
                    break;
                }
            }
        }

        /// <summary>
        /// Handles ProgressChanged event from UpdateTaskManager and updates progressbar
        /// </summary>
        /// <param name="e">int</param>
        /// <param name="itemInfo">UpdateItemInfo</param>
        private void HandleDownloadItemProgressPercentage(int e, UpdateItemInfo itemInfo)
        {
            // Same row update as the byte-progress handler, but the percentage arrives directly as
            // e. Unlike that handler, it iterates the live Items collection.
            if (!Visible)
            {
                return;
            }

            if (m_updateItemListView.Items == null)
            {
                return;
            }
            foreach (UpdateInfoListItem item in m_updateItemListView.Items)
            {
                if (item.ID != itemInfo.ID)
                {
                    continue;
                }
                item.ProgressValue = e;
                item.MarqueeProgressBarStyle = item.ProgressValue == 0;
                if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation)
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation);
                    break;
                }
                else if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading)
                {
                    break;
                }
                else
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.Downloading);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Refreshes the task-count badge directly. The Update All button text is posted through
        /// BeginInvoke.
        /// </summary>
        private void UpdateTaskManager_CountTasksChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            SetupCountOfActiveUpdateTasks();
            BeginInvoke(new Action(() => { SetupUpdateAllButton(); }));
        }
        
        /// <summary>
        /// Handler for TotalUpdatesInstalled. It performs the same badge and button refresh as a
        /// task-count change.
        /// </summary>
        private void UpdateTaskManager_DownloadItemProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            SetupCountOfActiveUpdateTasks();
            BeginInvoke(new Action(() => { SetupUpdateAllButton(); }));
        }
        
        /// <summary>
        /// Fresh update info has arrived, so the list, the badges and the task count are rebuilt on
        /// the UI thread and failed tasks are restarted.
        /// </summary>
        private void ReceivedUpdateItemInfosHandler(object sender, EventArgs args)        
        {
            if (!Visible)
            {
                return;
            }
            BeginInvoke(new Action(() =>
                {
                    ShowUpdateItemInfo();
                    CalcNewItemsCounts();
                    SetupCountOfActiveUpdateTasks();
                    TaskManager.RestartTasksWithErrors();
                }));
        }

        /// <summary>
        /// While visible, replaces the list with a connection message.
        /// </summary>
        private void ConnectionErrorHandler(object sender, EventArgs args)
        {
            if (!Visible)
            {
                return;
            }
            NetworkErrorOccured();
        }
        
        /// <summary>
        /// Shows "connecting" while a connection attempt is in progress. Otherwise it shows
        /// NetworkHelper's message for the last connection exception.
        /// </summary>
        private void NetworkErrorOccured()
        {
            if (NetworkHelper.IsConnectingToServer())
            {
                m_updateItemListView.ShowErorrMessage(ControlsStrings.CONNECTING_TO_UPDATE_SERVER + " ...");
            }
            else
            {
                m_updateItemListView.ShowErorrMessage(NetworkHelper.GetErrorMessage(NetworkHelper.ConnectionException));
            }
        }
         
        /// <summary>
        /// Applies a task status change to the first row with the same ID. Idle is set with the
        /// extra false argument and also recomputes the new-update badges. Other statuses copy
        /// HasLocalSever to the row before setting the status.
        /// </summary>
        private void ItemStatusChanged(UpdateItemInfo updateItemInfo, UpdateInfoListItem.UpdateStatusTypes status)
        {
            if (!Visible)
            {
                return;
            }
            if (m_updateItemListView.Items == null)
            {
                return;
            }
            foreach (UpdateInfoListItem item in m_updateItemListView.Items)
            {
                if (item.ID != updateItemInfo.ID)
                {
                    continue;
                }
                if (status == UpdateInfoListItem.UpdateStatusTypes.Idle)
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, status, false);
                    CalcNewItemsCounts();
                    break;
                }
                else
                {
                    item.LocalServer =  updateItemInfo.HasLocalSever;                    
                }
                UpdateInfoListItemHelper.SetItemStatus(item, status);
                break;
            }

        }

        /// <summary>
        /// Returns selected version info
        /// </summary>
        /// <returns>VersionInfo</returns>
        private UpdateItemInfo GetSelectedVersionInfo()
        {
            // Returns the first selected row's source as an UpdateItemInfo. The result is null
            // when nothing is selected or that source has another type.
            if (m_updateItemListView.SelectedItems.Count > 0)
            {
                UpdateItemInfo updateItemInfo = m_updateItemListView.SelectedItems[0].SourceType as UpdateItemInfo;
                return updateItemInfo;
            }
            return null;
        }

        /// <summary>
        /// Returns selected UpdateItemInfo
        /// </summary>
        /// <returns>UpdateItemInfo</returns>
        private UpdateInfoListItem GetSelectedUpdateItemInfo()
        {
            if (m_updateItemListView.SelectedItems.Count > 0)
            {
                return m_updateItemListView.SelectedItems[0];
            }
            return null;
        }
		
        /// <summary>
        /// F5 reloads synchronously and returns false without calling the base method. Delete
        /// removes the selected tasks on the processing tab and still passes the key on to the base
        /// method.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                using (new WaitCursor())
                {
                    ReloadUpdateItemsFromServer();
                }
                return false;
            }

            if (keyData == Keys.Delete && m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                RemoveTaskItem();
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Update the online info.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_menuItemRefreshOnContext_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                ReloadUpdateItemsFromServer();
            }
        }

        /// <summary>
        /// Tick handler of m_timerReloadUpdates. It starts a reload on a separate thread and does
        /// not wait for it.
        /// </summary>
        private void m_menuItemRefreshManager_OnLinkClicked(object sender, EventArgs e)
        {
            UpdateItemManager.ReloadUpdateItemsFromServerInSeparateThread();
        }

        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemRemoveTaskItem"/>. Remove the selected
        /// UpdateInfoListItem from updateItemListView and from tasklist.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_menuItemRemoveTaskItem_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                RemoveTaskItem();
            }
        }
        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemUninstall"/>. Removes and uninstalls
        /// seeection databases.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_menuItemUninstall_Click(object sender, EventArgs e)
        {
            // Nothing is uninstalled unless the user answers Yes. The list is rebuilt afterwards.
            if (PritezaMessageBox.Show(ControlsStrings.ALL_DATA_OF_SELECTED_DATABASE_WILL_BE_LOST + "!\n" + ControlsStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.Question, false, null) != DialogResult.Yes)
            {
                return;
            }
            using (new WaitCursor())
            {
                UnInstallSelectedDatabases();
                ShowUpdateItemInfo();
            }
        }

        /// <summary>
        /// Removes selected update item
        /// </summary>
        private void RemoveTaskItem()
        {
            // Collects the selected rows that wrap an UpdateItemInfo, removes them from the task
            // manager in one call and rebuilds the list.
            List<UpdateItemInfo> versionInfos = new List<UpdateItemInfo>();
            foreach (UpdateInfoListItem uii in m_updateItemListView.SelectedItems)
            {
                UpdateItemInfo vInfo = uii.SourceType as UpdateItemInfo;
                if (vInfo != null)
                {
                    versionInfos.Add(vInfo);
                }
            }
            TaskManager.RemoveTaskItems(versionInfos);

            ShowUpdateItemInfo();
        }

        /// <summary>
        /// Uninstalls selected databases
        /// </summary>
        private void UnInstallSelectedDatabases()
        {
            // Uninstalls each selected database and then drops its task. An exception ends the
            // loop and is reported, so the rows after the failing one are left alone.
            try
            {
                foreach (UpdateInfoListItem uii in m_updateItemListView.SelectedItems)
                {
                    UpdateItemInfo beginningVerInfo = uii.SourceType as UpdateItemInfo;
                    if (beginningVerInfo != null)
                    {
                        UpdateCommonFunctionality.UninstallDatabase(beginningVerInfo);
                        TaskManager.RemoveTaskItem(beginningVerInfo, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("UpdatesManager::UnInstallSelectedDatabases", ex);
            }
        }
        
        /// <summary>
        /// Raises the form when it is already open, restoring it if it was minimized.
        /// </summary>
        public void ShowForm()
        {
            // Restores a minimized form before bringing it to the front and activating it.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            BringToFront();
            Activate();
        }

        public void HideTopPanel()
        {
            m_panelTop.Visible = false;
        }

        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemShowBrowser"/>. Search selected database in the browser.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_menuItemShowBrowser_Click(object sender, EventArgs e)
        {
            // Works only with exactly one selected row. The dialog hides before the browser for
            // the item opens.
            if (m_updateItemListView.SelectedItems.Count != 1)
            {
                return;
            }
            using (new Priteza.Framework.Util.WaitCursor())
            {
                UpdateItemInfo beginningVerInfo = GetSelectedVersionInfo();
                Hide();
                UpdateCommonFunctionality.ShowCorrespondingBrowserForUpdateItem(this.ParentForm, beginningVerInfo);
            }
        }
        
        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemShowHomepage"/>. Open the selected database homepage.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void m_menuItemShowHomepage_Click(object sender, EventArgs e)
        {
            // Opens the homepage only when exactly one row is selected.
            if (m_updateItemListView.SelectedItems.Count == 1)
            {
                UpdateItemInfo itemInfo = m_updateItemListView.SelectedItems[0].SourceType as UpdateItemInfo;
                UpdateCommonFunctionality.ShowHomePage(itemInfo);
            }
        }
        
        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemProperties"/>: shows what is known of the
        /// selected installed item.
        /// </summary>
        private void m_menuItemProperties_Click(object sender, EventArgs e)
        {
            // Shows the selected item's ToString text in an information box.
            UpdateItemInfo itemInfo = GetSelectedVersionInfo();
            if (itemInfo != null)
                PritezaMessageBox.Show(this, itemInfo.ToString(), PritezaMessageBoxTypes.Information);
        }

        private void m_menuItemRefresh_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                ReloadUpdateItemsFromServer();
            }
        }

        private void m_menuItemStartDownloadImmediatly_Click(object sender, EventArgs e)
        {
            // The first selected item must pass CheckRequiredPritezaVersion and starts at once.
            // The other selected rows are only queued, and any whose required version is above the
            // running version is skipped.
            if (m_updateItemListView.SelectedItems.Count == 0)
            {
                return;
            }
            UpdateItemInfo item = m_updateItemListView.SelectedItems[0].SourceType as UpdateItemInfo;
            if (!UpdateItemManager.CheckRequiredPritezaVersion(item))
            {
                return;
            }
            TaskManager.StartDownloadImmediately(item);
            foreach (UpdateInfoListItem info in m_updateItemListView.SelectedItems)
            {
                if (info != m_updateItemListView.SelectedItems[0])
                {
                    item = info.SourceType as UpdateItemInfo;
                    if (item != null)
                    {
                        if (item.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                        {
                            continue;
                        }
                    }
                    TaskManager.AddToTask(item);
                }
            }
        }

        /// <summary>
        /// A single downloading row stops the current update item. A single row in
        /// OnlyDBImportation stops the tile-maps import. Any other selection does nothing.
        /// </summary>
        private void m_menuItemStopDownload_Click(object sender, EventArgs e)
        {
            if (m_updateItemListView.SelectedItems.Count == 1 
                && m_updateItemListView.SelectedItems[0].StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading)
            {
                TaskManager.StopDownloadCurrentUpdateItem(true);
                return;
            }
            if (m_updateItemListView.SelectedItems.Count == 1
                && m_updateItemListView.SelectedItems[0].StatusType == UpdateInfoListItem.UpdateStatusTypes.OnlyDBImportation)
            {
                TaskManager.StopDownloadCurrentTileMapsItem();
                return;
            }
        }
        
        /// <summary>
        /// Writes the new check state to every selected row, not only the first row that set the
        /// check mark.
        /// </summary>
        private void m_menuItemAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            foreach (UpdateInfoListItem uii in m_updateItemListView.SelectedItems)
            {
                AutoUpdateItemManager.SetAutoUpdateStatus(uii, m_menuItemAutoUpdate.Checked);
            }
        }

        private void m_menuItemSortByName_Click(object sender, EventArgs e)
        {
            SortItems();
        }

        /// <summary>
        /// Toggles between ByName and ByDate, relabels both sort items, and reloads through
        /// TabPageSelectedChanged so the new order is applied.
        /// </summary>
        private void SortItems()
        {
            if (m_currentSortMode == UpdateItemSortModes.ByName)
            {
                m_currentSortMode = UpdateItemSortModes.ByDate;
                m_menuItemSortByName.Text = ControlsStrings.SORT_BY_DATE;
                m_menuItemSort.Text = ControlsStrings.SORT_BY_DATE;
            }
            else
            {
                m_currentSortMode = UpdateItemSortModes.ByName;
                m_menuItemSortByName.Text = ControlsStrings.SORT_BY_NAME;
                m_menuItemSort.Text = ControlsStrings.SORT_BY_NAME;
            }
            TabPageSelectedChanged(null, null);
        }

        private void m_menuItemSelectAll_Click(object sender, EventArgs e)
        {
            m_updateItemListView.SelectAllItems();
        }

        /// <summary>
        /// The clicked item decides the filter; the checks shown on the submenu are reset from
        /// m_selectedObjectDatabaseType the next time the menu is built. The new filter applies at
        /// once through ShowUpdateItemInfo.
        /// </summary>
        private void m_menuItemFilterDBTypeChanged_Click(object sender, EventArgs e)
        {
            if (sender == m_menuItemFilterAll)
            {
                m_selectedObjectDatabaseType = ObjectDatabaseType.All;
            }
            if (sender == m_menuItemFilterSani)
            {
                m_selectedObjectDatabaseType = ObjectDatabaseType.Sani;
            }
            if (sender == m_menuItemFilterDrametro)
            {
                m_selectedObjectDatabaseType = ObjectDatabaseType.Drametro;
            }
            if (sender == m_menuItemFilterIDM)
            {
                m_selectedObjectDatabaseType = ObjectDatabaseType.IDM;
            }

            ShowUpdateItemInfo();
        }

        private void m_menuItemRefreshManager_Click(object sender, System.EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                ReloadUpdateItemsFromServer();
            }
        }

        private void m_menuItemSort_Click(System.Object sender, System.EventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                SortItems();
            }
        }

        private void m_buttonSettings_Click(object sender, EventArgs e)
        {
            // Does nothing for the product name tested here or in read-only mode. Otherwise it
            // opens preferences on the update page and refreshes the list when the dialog returns
            // OK.
            if (System.Windows.Forms.Application.ProductName == "PriteZa Server")
            {
                return;
            }
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                return;
            }
            SystemDialogController.Instance.PreferencesForm.SetSelectedUpdateSettingsTapPage();
            DialogResult dr = SystemDialogController.Instance.PreferencesForm.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                ShowUpdateItemInfo();
            }
        }

        /// <summary>
        /// Shows the split cursor while the splitter is being dragged, and restores the default
        /// cursor once the drag ends.
        /// </summary>
        private void m_splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            Cursor.Current = Cursors.VSplit;
        }

        private void m_splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// On the processing tab, starts or stops the task manager. Elsewhere it queues every
        /// listed row that can be downloaded and whose required version is not above the running
        /// one. Under the NotInstalled filter, only NotInstalled rows are queued; under any other
        /// filter, only NotUpdated rows. For example, with filter All, a NotInstalled row is
        /// skipped.
        /// </summary>
        private void m_buttonUpdateAll_Click(object sender, EventArgs e)
        {
            if (m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                using (new WaitCursor())
                {
                    StartStopUpdateTaskManager();
                }
                return;
            }                       

            foreach (UpdateInfoListItem uii in m_updateItemListView.Items)
            {
                UpdateItemInfo itemInfo = uii.SourceType as UpdateItemInfo;
                if (itemInfo != null)
                {
                    if (itemInfo.CanDownload && itemInfo.RequiredPritezaVersion <= VersionManager.GetPritezaVersionInfo().Version)
                    {
                        if (m_updatesManagerFilterPanel.SelectedDatabaseFilterStatusType != DatabaseFilterStatusTypes.NotInstalled && uii.StatusType == UpdateInfoListItem.UpdateStatusTypes.NotUpdated)
                        {
                            TaskManager.AddToTask(uii);
                        }
                        else if (m_updatesManagerFilterPanel.SelectedDatabaseFilterStatusType == DatabaseFilterStatusTypes.NotInstalled && uii.StatusType == UpdateInfoListItem.UpdateStatusTypes.NotInstalled)
                        {
                            TaskManager.AddToTask(uii);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Stops the task manager if it is running. Otherwise it starts it and restarts the tasks
        /// that failed, then relabels the button.
        /// </summary>
        private void StartStopUpdateTaskManager()
        {
            if (TaskManager.IsRunningTasks())
            {
                TaskManager.Stop();
            }
            else
            {
                TaskManager.Run();
                TaskManager.RestartTasksWithErrors();
            }
            SetupUpdateAllButton();
        }

        /// <summary>
        /// Processing tab: the button reads stop or run depending on whether tasks are running, and
        /// is disabled when no tasks are active. NotInstalled filter: the button reads install all.
        /// Otherwise it reads update all.
        /// </summary>
        private void SetupUpdateAllButton()
        {
            m_updatesManagerFilterPanel.SetUpdateAllButtonIsEnabled(true);
            if (m_updatesManagerFilterPanel.SelectedTabPageType == TabPageTypes.ProcessingItems)
            {
                if (TaskManager.CountActiveTasks > 0)
                {
                    if (TaskManager.IsRunningTasks())
                    {
                        m_updatesManagerFilterPanel.SetUpdateAllButtonText(ControlsStrings.STOP_ALL_DOWNLOADS);
                    }
                    else
                    {
                        m_updatesManagerFilterPanel.SetUpdateAllButtonText(ControlsStrings.RUN_ALL_DOWNLOADS);
                    }
                }
                else
                {
                    m_updatesManagerFilterPanel.SetUpdateAllButtonIsEnabled(false);
                    m_updatesManagerFilterPanel.SetUpdateAllButtonText(ControlsStrings.STOP_ALL_DOWNLOADS);
                }
            }
            else if (m_updatesManagerFilterPanel.SelectedDatabaseFilterStatusType == DatabaseFilterStatusTypes.NotInstalled)
            {
                m_updatesManagerFilterPanel.SetUpdateAllButtonText(ControlsStrings.INSTALL_ALL);
            }
            else
            {
                m_updatesManagerFilterPanel.SetUpdateAllButtonText(ControlsStrings.UPDATE_ALL);
            }
        }
        
        /// <summary>
        /// Downloads selected update item
        /// </summary>
        /// <param name="updateItemInfo"></param>
        void DownloadSelectedItem(UpdateInfoListItem updateItemInfo)
        {
            // Restricted items that cannot be downloaded open the manufacturer page instead of
            // being queued. Items that fail the version check are ignored. The row is marked as
            // queued before AddToTask, and any exception is shown in a message box.
            try
            {
                
                UpdateItemInfo itemInfo = updateItemInfo.SourceType as UpdateItemInfo;
                if (itemInfo == null)
                {
                    return;
                }
                
                if (itemInfo.IsRestricted && !itemInfo.CanDownload)
                {
                    UpdateCommonFunctionality.ShowRestrictedManufacturerUrlInBrowser(itemInfo);
                    return;
                }

                if (!UpdateItemManager.CheckRequiredPritezaVersion(itemInfo))
                {
                    return;
                }
                
                UpdateInfoListItemHelper.SetItemStatus(updateItemInfo, UpdateInfoListItem.UpdateStatusTypes.AddedInInstallationQueue);
                TaskManager.AddToTask(itemInfo);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
            }
        }

        /// <summary>
        /// Closes the form on Esc. 
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the dialog and consumes the key.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handles the Click event of <see cref="m_menuItemClearTaskList"/>. Clears active
        /// task list.
        /// </summary>
        private void m_menuItemClearTaskList_Click(object sender, EventArgs e)
        {
            // Removes every task and rebuilds the list.
            using (new WaitCursor())
            {
                TaskManager.RemoveAllTasks();
                ShowUpdateItemInfo();
            }
        }
        
        /// <summary>
        /// After reconnecting, performs the same refresh on the UI thread as when fresh update info
        /// arrives.
        /// </summary>
        private void ConnectionRestoreHandler(object sender, EventArgs args)
        {
            if (!Visible)
            {
                return;
            }
            BeginInvoke(new Action(() =>
            {
                ShowUpdateItemInfo();
                CalcNewItemsCounts();
                SetupCountOfActiveUpdateTasks();
                TaskManager.RestartTasksWithErrors();
            }));
        }

        #endregion

        #region Inintialize component
        /// <summary>
        /// Disposes the designer container and its components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top panel hosting the filter panel, a split container with the list
        /// on the left and the browser panel on the right, a hidden up-to-date banner, the reload
        /// timer and the template context menu. The designer list and filter instances are replaced
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_elementHostFilterPanel = new System.Windows.Forms.Integration.ElementHost();
            this.m_updatesManagerFilterPanel = new WPFControls.UpdatesManager.UpdatesManagerFilterPanel();
            this.m_panelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_elementHostListView = new System.Windows.Forms.Integration.ElementHost();
            this.m_updateItemListView = new WPFControls.UpdatesManager.UpdateItemListView();
            this.m_panelChromium = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelUpToDate = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_UpToDateLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_timerReloadUpdates = new System.Windows.Forms.Timer(this.components);
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemAutoUpdate = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemStartDownloadImmediatly = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemStopDownload = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemRemoveTaskItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemClearTaskList = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemUninstall = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemShowBrowser = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemShowHomepage = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemSelectAll = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemSortByName = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemFilterItems = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemFilterAll = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemFilterSani = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemFilterDrametro = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemFilterIDM = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemRefreshManager = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuItemProperties = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemRefresh = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelTop.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_panelUpToDate.SuspendLayout();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.BackColor = System.Drawing.Color.White;
            this.m_panelTop.Controls.Add(this.m_elementHostFilterPanel);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(1584, 140);
            this.m_panelTop.TabIndex = 2;
            // 
            // m_elementHostFilterPanel
            // 
            this.m_elementHostFilterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_elementHostFilterPanel.Location = new System.Drawing.Point(0, 0);
            this.m_elementHostFilterPanel.Name = "m_elementHostFilterPanel";
            this.m_elementHostFilterPanel.Size = new System.Drawing.Size(1584, 140);
            this.m_elementHostFilterPanel.TabIndex = 0;
            this.m_elementHostFilterPanel.Text = "elementHost1";
            // 
            // m_panelMain
            // 
            this.m_panelMain.Advanced3DBorder = false;
            this.m_panelMain.BackColor = System.Drawing.Color.White;
            this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_panelMain.BottomBorder = false;
            this.m_panelMain.Controls.Add(this.m_splitContainer);
            this.m_panelMain.Controls.Add(this.m_panelUpToDate);
            this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelMain.IgnoreSkin = false;
            this.m_panelMain.IsCurrent = false;
            this.m_panelMain.Location = new System.Drawing.Point(0, 200);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.NeedPaintDeepness = false;
            this.m_panelMain.Size = new System.Drawing.Size(1584, 558);
            this.m_panelMain.TabIndex = 3;
            this.m_panelMain.TopBorder = false;
            this.m_panelMain.UseGradient = false;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 92);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Panel1.Controls.Add(this.m_elementHostListView);
            this.m_splitContainer.Panel1.Name = "m_splitContainerPanel1";
            this.m_splitContainer.Panel2.Controls.Add(this.m_panelChromium);
            this.m_splitContainer.Panel2.Name = "m_splitContainerPanel2";
            this.m_splitContainer.Size = new System.Drawing.Size(1584, 474);
            this.m_splitContainer.SplitterDistance = 850;
            this.m_splitContainer.TabIndex = 2;
            this.m_splitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.m_splitContainer_SplitterMoving);
            this.m_splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitContainer_SplitterMoved);
            // 
            // m_elementHostListView
            // 
            this.m_elementHostListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_elementHostListView.Location = new System.Drawing.Point(0, 0);
            this.m_elementHostListView.Name = "m_elementHostListView";
            this.m_elementHostListView.Size = new System.Drawing.Size(1050, 474);
            this.m_elementHostListView.TabIndex = 0;
            this.m_elementHostListView.Text = "elementHost1";
            // 
            // m_panelChromium
            // 
            this.m_panelChromium.Advanced3DBorder = false;
            this.m_panelChromium.BackColorGradient = System.Drawing.Color.White;
            this.m_panelChromium.BottomBorder = false;
            this.m_panelChromium.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelChromium.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelChromium.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelChromium.IgnoreSkin = false;
            this.m_panelChromium.IsCurrent = false;
            this.m_panelChromium.Location = new System.Drawing.Point(0, 0);
            this.m_panelChromium.Name = "m_chromiumPanel";
            this.m_panelChromium.NeedPaintDeepness = false;
            this.m_panelChromium.Size = new System.Drawing.Size(530, 474);
            this.m_panelChromium.TabIndex = 1;
            this.m_panelChromium.TopBorder = false;
            this.m_panelChromium.UseGradient = false;
            // 
            // m_panelUpToDate
            // 
            this.m_panelUpToDate.Advanced3DBorder = false;
            this.m_panelUpToDate.BackColorGradient = System.Drawing.Color.White;
            this.m_panelUpToDate.BottomBorder = false;
            this.m_panelUpToDate.Controls.Add(this.m_UpToDateLabel);
            this.m_panelUpToDate.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelUpToDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelUpToDate.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelUpToDate.IgnoreSkin = false;
            this.m_panelUpToDate.IsCurrent = false;
            this.m_panelUpToDate.Location = new System.Drawing.Point(0, 0);
            this.m_panelUpToDate.Name = "m_upToDatePanel";
            this.m_panelUpToDate.NeedPaintDeepness = false;
            this.m_panelUpToDate.Size = new System.Drawing.Size(1584, 92);
            this.m_panelUpToDate.TabIndex = 1;
            this.m_panelUpToDate.TopBorder = false;
            this.m_panelUpToDate.UseGradient = false;
            this.m_panelUpToDate.Visible = false;
            // 
            // m_UpToDateLabel
            // 
            this.m_UpToDateLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_UpToDateLabel.AutoSize = true;
            this.m_UpToDateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.m_UpToDateLabel.Location = new System.Drawing.Point(643, 38);
            this.m_UpToDateLabel.Name = "m_UpToDateLabel";
            this.m_UpToDateLabel.Size = new System.Drawing.Size(358, 36);
            this.m_UpToDateLabel.TabIndex = 0;
            this.m_UpToDateLabel.Text = "The program is up-to-date";
            // 
            // m_timerReloadUpdates
            // 
            this.m_timerReloadUpdates.Enabled = true;
            this.m_timerReloadUpdates.Interval = 40000000;
            this.m_timerReloadUpdates.Tick += new System.EventHandler(this.m_menuItemRefreshManager_OnLinkClicked);
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAutoUpdate,
            this.m_menuItemStartDownloadImmediatly,
            this.m_menuItemStopDownload,
            this.toolStripMenuItem3,
            this.m_menuItemRemoveTaskItem,
            this.m_menuItemClearTaskList,
            this.m_menuItemUninstall,
            this.toolStripMenuItem1,
            this.m_menuItemShowBrowser,
            this.m_menuItemShowHomepage,
            this.toolStripMenuItem2,
            this.m_menuItemFilterItems,
            this.m_menuItemSortByName,
            this.m_menuItemSelectAll,
            this.m_menuItemRefreshManager,
            this.m_menuItemSeparator,
            this.m_menuItemProperties});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(224, 270);
            // 
            // m_menuItemAutoUpdate
            // 
            this.m_menuItemAutoUpdate.Checked = true;
            this.m_menuItemAutoUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_menuItemAutoUpdate.Name = "m_menuItemAutoUpdate";
            this.m_menuItemAutoUpdate.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemAutoUpdate.Text = "Auto update";
            this.m_menuItemAutoUpdate.CheckedChanged += new System.EventHandler(this.m_menuItemAutoUpdate_CheckedChanged);
            // 
            // m_menuItemStartDownloadImmediatly
            // 
            this.m_menuItemStartDownloadImmediatly.Name = "m_menuItemStartDownloadImmediatly";
            this.m_menuItemStartDownloadImmediatly.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemStartDownloadImmediatly.Text = "Start download immediately";
            this.m_menuItemStartDownloadImmediatly.Click += new System.EventHandler(this.m_menuItemStartDownloadImmediatly_Click);
            // 
            // m_menuItemStopDownload
            // 
            this.m_menuItemStopDownload.Enabled = false;
            this.m_menuItemStopDownload.Name = "m_menuItemStopDownload";
            this.m_menuItemStopDownload.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemStopDownload.Text = "Stop download";
            this.m_menuItemStopDownload.Click += new System.EventHandler(this.m_menuItemStopDownload_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(220, 6);
            // 
            // m_menuItemRemoveTaskItem
            // 
            this.m_menuItemRemoveTaskItem.Name = "m_menuItemRemoveTaskItem";
            this.m_menuItemRemoveTaskItem.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemRemoveTaskItem.Text = "Remove task";
            this.m_menuItemRemoveTaskItem.Click += new System.EventHandler(this.m_menuItemRemoveTaskItem_Click);
            // 
            // m_menuItemClearTaskList
            // 
            this.m_menuItemClearTaskList.Name = "m_menuItemClearTaskList";
            this.m_menuItemClearTaskList.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemClearTaskList.Text = "Clear tasklist";
            this.m_menuItemClearTaskList.Click += new System.EventHandler(this.m_menuItemClearTaskList_Click);
            // 
            // m_menuItemUninstall
            // 
            this.m_menuItemUninstall.Name = "m_menuItemUninstall";
            this.m_menuItemUninstall.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemUninstall.Text = "Uninstall Database";
            this.m_menuItemUninstall.Click += new System.EventHandler(this.m_menuItemUninstall_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(220, 6);
            // 
            // m_menuItemShowBrowser
            // 
            this.m_menuItemShowBrowser.Enabled = false;
            this.m_menuItemShowBrowser.Name = "m_menuItemShowBrowser";
            this.m_menuItemShowBrowser.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemShowBrowser.Text = "Show Browser";
            this.m_menuItemShowBrowser.Click += new System.EventHandler(this.m_menuItemShowBrowser_Click);
            // 
            // m_menuItemShowHomepage
            // 
            this.m_menuItemShowHomepage.Name = "m_menuItemShowHomepage";
            this.m_menuItemShowHomepage.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemShowHomepage.Text = "Visit Website";
            this.m_menuItemShowHomepage.Click += new System.EventHandler(this.m_menuItemShowHomepage_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(220, 6);
            // 
            // m_menuItemSortByName
            // 
            this.m_menuItemSortByName.Name = "m_menuItemSortByName";
            this.m_menuItemSortByName.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemSortByName.Text = "Sort by Name";
            this.m_menuItemSortByName.Click += new System.EventHandler(this.m_menuItemSortByName_Click);
            // 
            // m_menuItemFilterItems
            // 
            this.m_menuItemFilterItems.Name = "m_menuItemFilterItems";
            this.m_menuItemFilterItems.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemFilterItems.Text = "Filter by type:";
            this.m_menuItemFilterItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemFilterAll,
            this.m_menuItemFilterSani,
            this.m_menuItemFilterDrametro,
            this.m_menuItemFilterIDM});
            // 
            // m_menuItemFilterAll
            // 
            this.m_menuItemFilterAll.Name = "m_menuItemFilterAll";
            this.m_menuItemFilterAll.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemFilterAll.Text = "All";
            this.m_menuItemFilterAll.CheckOnClick = true;
            this.m_menuItemFilterAll.Click += new System.EventHandler(this.m_menuItemFilterDBTypeChanged_Click);
            // 
            // m_menuItemFilterSani
            // 
            this.m_menuItemFilterSani.Name = "m_menuItemFilterSani";
            this.m_menuItemFilterSani.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemFilterSani.Text = "Sani";
            this.m_menuItemFilterSani.CheckOnClick = true;
            this.m_menuItemFilterSani.Click += new System.EventHandler(this.m_menuItemFilterDBTypeChanged_Click);
            // 
            // m_menuItemFilterDrametro
            // 
            this.m_menuItemFilterDrametro.Name = "m_menuItemFilterAll";
            this.m_menuItemFilterDrametro.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemFilterDrametro.Text = "Drametro";
            this.m_menuItemFilterDrametro.CheckOnClick = true;
            this.m_menuItemFilterDrametro.Click += new System.EventHandler(this.m_menuItemFilterDBTypeChanged_Click);
            // 
            // m_menuItemFilterIDM
            // 
            this.m_menuItemFilterIDM.Name = "m_menuItemFilterIDM";
            this.m_menuItemFilterIDM.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemFilterIDM.Text = "IDM";
            this.m_menuItemFilterIDM.CheckOnClick = true;
            this.m_menuItemFilterIDM.Click += new System.EventHandler(this.m_menuItemFilterDBTypeChanged_Click);
            // 
            // m_menuItemSelectAll
            // 
            this.m_menuItemSelectAll.Name = "m_menuItemSelectAll";
            this.m_menuItemSelectAll.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemSelectAll.Text = "Select All";
            this.m_menuItemSelectAll.Click += new System.EventHandler(this.m_menuItemSelectAll_Click);
            // 
            // m_menuItemRefreshManager
            // 
            this.m_menuItemRefreshManager.Name = "m_menuItemRefreshManager";
            this.m_menuItemRefreshManager.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemRefreshManager.Text = "Refresh";
            this.m_menuItemRefreshManager.Click += new System.EventHandler(this.m_menuItemRefreshManager_Click);
            // 
            // m_menuItemSeparator
            // 
            this.m_menuItemSeparator.Name = "m_menuItemSeparator";
            this.m_menuItemSeparator.Size = new System.Drawing.Size(220, 6);
            // 
            // m_menuItemProperties
            // 
            this.m_menuItemProperties.Name = "m_menuItemProperties";
            this.m_menuItemProperties.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemProperties.Text = "Properties";
            this.m_menuItemProperties.Click += new System.EventHandler(this.m_menuItemProperties_Click);
            // 
            // m_menuItemRefresh
            // 
            this.m_menuItemRefresh.Name = "m_menuItemRefresh";
            this.m_menuItemRefresh.Size = new System.Drawing.Size(223, 22);
            this.m_menuItemRefresh.Text = "Refresh";
            this.m_menuItemRefresh.Click += new System.EventHandler(this.m_menuItemRefresh_Click);
            // 
            // UpdatesManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1800, 1160);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = "UpdatesManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Manager";
            this.m_panelTop.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_panelUpToDate.ResumeLayout(false);
            this.m_panelUpToDate.PerformLayout();
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
        
        #region Nested type
        /// <summary>
        /// Database-type filter chosen from the context menu. FilterItemsByDatabaseType maps each
        /// value other than All to fixed group IDs, and All applies no filtering.
        /// </summary>
        public enum ObjectDatabaseType
        {
            All = 1,
            Sani = 2,
            Drametro = 3,
            IDM = 4
        }

        /// <summary>
        /// Signature ShowChromiumBrowser uses to re-invoke itself on the browser's thread.
        /// </summary>
        private delegate void SetVisibilityCallback(bool visible);
        #endregion
    }
}
