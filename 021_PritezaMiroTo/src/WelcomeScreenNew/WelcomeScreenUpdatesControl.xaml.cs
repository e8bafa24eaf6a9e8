/*
 * Shows the welcome-screen update panel: an optional block for updating the application itself, a
 * list of database items with new updates, and a list of databases not yet installed. InitControl,
 * the refresh button, a received batch of update infos or a restored connection all lead to
 * RefreshDataUpdatesListView, which rebuilds everything from UpdateItemManager and
 * UpdateTaskManager data. Task-manager and network events are subscribed only after the edition
 * has loaded, and their handlers follow just the one application item stored by the last
 * successful refresh. Most UI changes are queued through the control's Dispatcher, and most
 * handlers do nothing while the control is not visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.InternetUpdate;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using WPFControls.UpdatesManager;
using Image = System.Windows.Controls.Image;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Логика взаимодействия для WelcomeScreenUpdatesControl.xaml
    /// </summary>
    public partial class WelcomeScreenUpdatesControl : System.Windows.Controls.UserControl
    {
        #region Events

        /// <summary>
        /// Raised with this control as sender and empty EventArgs when the updates-manager border
        /// is clicked; nothing happens if no handler is attached.
        /// </summary>
        public event EventHandler OpenUpdatesManager;

        /// <summary>
        /// Relays the same-named event from either list view, but this control replaces the
        /// original sender, so subscribers cannot tell which list or item raised it.
        /// </summary>
        public event EventHandler ShowItemInBrowser;

        #endregion

        #region Fields

        /// <summary>
        /// Database items with new updates from the last refresh that got past both connection
        /// checks; OnUpdateAllBorder_MouseDown iterates this collection, so it stays null until
        /// such a refresh has run.
        /// </summary>
        private ObservableCollection<UpdateInfoListItem> m_updateItems;

        /// <summary>
        /// Application item from the last refresh that found one; a later refresh finding none only
        /// hides the block and keeps this value, so the task handlers still match against it.
        /// </summary>
        private UpdateInfoListItem m_applicationUpdateItem;

        #endregion

        #region Properties

        /// <summary>
        /// One for a found application update plus every item in m_updateItems, whatever its
        /// status; new databases are not counted. For example, an application update and 3 database
        /// updates give 4. A disconnected refresh sets it to 0.
        /// </summary>
        public int CountOfUpdates { get; internal set; }

        #endregion

        #region Constructor

        public WelcomeScreenUpdatesControl()
        {
            InitializeComponent();
            // Only the list-view events are wired here; task, update-info and network
            // subscriptions wait for the edition to load.
            Priteza.Framework.Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            m_updatesListView.ShowItemInBrowser += OnShowItemInBrowser;
            m_notInstalledListView.ShowItemInBrowser += OnShowItemInBrowser;
        }

        #endregion

        #region Event handling

        private void OnEditionManager_EditionLoadedEvent()
        {
            // From here on the control reacts to task status changes, both kinds of download
            // progress, received update infos and connection changes.
            UpdateTaskManager.Instance.ItemStatusChanged += OnTaskManager_ItemStatusChanged;
            UpdateTaskManager.Instance.DownloadItemProgressChanged += OnTaskManager_DownloadItemProgressChanged;
            UpdateTaskManager.Instance.DownloadItemProgressPercentageChanged += OnTaskManager_DownloadItemProgressPercentageChanged;
            UpdateItemManager.ReceivedUpdateItemInfos += UpdateItemManager_ReceivedUpdateItemInfos;
            NetworkHelper.ConnectionError += OnNetworkHelper_ConnectionError;
            NetworkHelper.ConnectionRestored += OnNetworkHelper_ConnectionRestored;
        }

        private void OnNetworkHelper_ConnectionRestored(object sender, EventArgs e)
        {
            // A hidden control skips the rebuild. The rebuild is queued on the control's
            // dispatcher, so it touches the UI elements on their own thread whatever thread raised
            // the event.
            if (!this.IsVisible)
                return;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshDataUpdatesListView();
            }));
        }

        private void OnNetworkHelper_ConnectionError(object sender, EventArgs e)
        {
            if (!this.IsVisible)
                return;
            ShowMessageNoConnection();
        }

        private void ShowMessageNoConnection()
        {
            // While a connection attempt is still running, a "connecting" text is shown instead of
            // the message built from NetworkHelper.ConnectionException.
            if (NetworkHelper.IsConnectingToServer())
            {
                ShowErorrMessage(ControlsStrings.CONNECTING_TO_UPDATE_SERVER + " ...");
                return;
            }

            ShowErorrMessage(NetworkHelper.GetErrorMessage(NetworkHelper.ConnectionException));
        }

        /// <summary>
        /// Uses synchronous Invoke, so the caller waits until the error panel, its text and the
        /// refresh button are visible.
        /// </summary>
        public void ShowErorrMessage(string text)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                m_TextBlockErorrs.Text = text;
                m_DockPanelErorrs.Visibility = Visibility.Visible;
                m_TextBlockErorrs.Visibility = Visibility.Visible;
                m_buttonRefresh.Visibility = Visibility.Visible;
                m_buttonRefresh.Content = FrameworkStrings.REFRESH;
            }));
        }

        private void OnButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Asks for a reload from the server, then rebuilds at once from the data
            // UpdateItemManager holds now; a later ReceivedUpdateItemInfos event rebuilds again if
            // the control is still shown.
            UpdateItemManager.ReloadUpdateItemsFromServer();
            RefreshDataUpdatesListView();
        }

        private void UpdateItemManager_ReceivedUpdateItemInfos(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Tests the Visibility property rather than IsVisible, so only this control's own
                // setting matters here, not whether an ancestor is hidden.
                if(this.Visibility == Visibility.Visible)
                {
                    RefreshDataUpdatesListView();
                }
            }));
        }

        private void OnTaskManager_ItemStatusChanged(UpdateItemInfo updateItem, UpdateInfoListItem.UpdateStatusTypes status)
        {
            if (!this.IsVisible)
                return;
            // Only the stored application item is tracked; status changes for any other item are
            // ignored by this handler.
            if (m_applicationUpdateItem is null)
                return;
            if (m_applicationUpdateItem.ID == updateItem.ID)
            {
                // Installed is applied with a third argument of false; any other status first
                // copies HasLocalSever onto LocalServer and uses the default call. Either way the
                // application block is then redrawn.
                if (status == UpdateInfoListItem.UpdateStatusTypes.Installed)
                {
                    UpdateInfoListItemHelper.SetItemStatus(m_applicationUpdateItem, status, false);
                }
                else
                {
                    m_applicationUpdateItem.LocalServer = updateItem.HasLocalSever;
                    UpdateInfoListItemHelper.SetItemStatus(m_applicationUpdateItem, status);
                }
                UpdateApplicationBlock(m_applicationUpdateItem);
            }
        }

        private void OnTaskManager_DownloadItemProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            if (!this.IsVisible)
                return;
            if (e is null || sender is null)
                return;
            if (!(sender is UpdateItemInfo item))
                return;

            if (m_applicationUpdateItem is null)
                return;

            if (m_applicationUpdateItem.ID == item.ID)
            {
                // A negative TotalBytesToReceive means the download size is unknown, so the
                // percentage comes from the item's own Size. For example, 2,500,000 bytes received
                // of Size 10,000,000 gives 25. The decimal arithmetic keeps the multiplication
                // from overflowing and rounds the result, and a Size of 0 yields 0 instead of
                // dividing by zero.
                if (e.TotalBytesToReceive < 0)
                {
                    if (item.Size != 0)
                    {
                        m_applicationUpdateItem.ProgressValue = (int)Math.Round((decimal)e.BytesReceived * 100 / item.Size);
                    }
                    else
                    {
                        m_applicationUpdateItem.ProgressValue = 0;
                    }
                }
                else
                {
                    m_applicationUpdateItem.ProgressValue = e.ProgressPercentage;
                }

                // The bar value is scaled to the bar's Maximum, so with a Maximum of 200, 25
                // percent sets 50.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    m_percentageLabel.Content = m_applicationUpdateItem.ProgressValue.ToString() + "%";
                    m_progressBar.Value = m_progressBar.Maximum * m_applicationUpdateItem.ProgressValue / 100.0;
                }));

                // StopDownload is re-applied as it is; any other status except Installing becomes
                // Installing. This handler does not call UpdateApplicationBlock, so the visible
                // block shows the new status only on the block's next redraw.
                if (m_applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownload)
                {
                    UpdateInfoListItemHelper.SetItemStatus(m_applicationUpdateItem, UpdateInfoListItem.UpdateStatusTypes.StopDownload);
                }
                else if(m_applicationUpdateItem.StatusType != UpdateInfoListItem.UpdateStatusTypes.Installing)
                {
                    UpdateInfoListItemHelper.SetItemStatus(m_applicationUpdateItem, UpdateInfoListItem.UpdateStatusTypes.Installing);
                }
            }
        }

        /// <summary>
        /// Unlike the byte-based handler, this one writes to the label and bar without the
        /// dispatcher, so it relies on being raised on the control's own thread.
        /// </summary>
        private void OnTaskManager_DownloadItemProgressPercentageChanged(int persentage, UpdateItemInfo updateItem)
        {
            if (!this.IsVisible)
                return;
            if (m_applicationUpdateItem is null)
                return;
            if (m_applicationUpdateItem.ID == updateItem.ID)
            {
                m_applicationUpdateItem.ProgressValue = persentage;
                m_percentageLabel.Content = persentage.ToString() + "%";
                m_progressBar.Value = m_progressBar.Maximum * persentage / 100.0;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the whole panel in a fixed order: connection state, application block, update
        /// list with its badge and label, new-database list, then the empty-state text.
        /// CountOfUpdates is set by the application step and increased by the update-list step.
        /// </summary>
        internal void RefreshDataUpdatesListView()
        {
            m_noItemsTextBlock.Visibility = Visibility.Collapsed;
            // This early return hides only the empty-state text; the lists, error panel and
            // counters keep whatever the previous refresh left.
            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer || Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                // isned't necessary to use updates in home sceen id Local mode
                return;
            }

            // When disconnected, every section is hidden, the count is reset and the connection
            // message replaces the content.
            if (!NetworkHelper.IsConnectedToServer())
            {
                CountOfUpdates = 0;
                m_notInstalledListView.Visibility = System.Windows.Visibility.Collapsed;
                m_updatesListView.Visibility = System.Windows.Visibility.Collapsed;
                m_updateAllBorder.Visibility = System.Windows.Visibility.Collapsed;
                m_programUpdateBorder.Visibility = System.Windows.Visibility.Collapsed;
                ShowMessageNoConnection();
                return;
            }

            m_DockPanelErorrs.Visibility = System.Windows.Visibility.Collapsed;

            // ParentPanel is set through the type, not this instance, so every
            // UpdatesListViewControl sees this scroll viewer.
            UpdatesListViewControl.ParentPanel = m_scrollViever;
            if (!NetworkHelper.IsConnectedToServer())
            {
                UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed(true);
                return;
            }
            // Takes the first item from the Updates tab, filtered to the available version, whose
            // Type equals the APPLICATION string; null when there is none.
            UpdateInfoListItem applicationUpdateItem = UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Updates, DatabaseFilterStatusTypes.OnlyAvailableVersion, "", UpdateItemSortModes.SortByDate).FirstOrDefault(i => i.Type == FrameworkStrings.APPLICATION);
            // A queued task's status overrides the item's own status, except Installed, which
            // leaves the item's status unchanged.
            if (applicationUpdateItem != null && UpdateTaskManager.Instance.IsContainsInTasks(applicationUpdateItem.ID))
            {
                UpdateInfoListItem.UpdateStatusTypes taskStatus = UpdateTaskManager.Instance.GetTaskStatus(applicationUpdateItem.ID);
                if (taskStatus != UpdateInfoListItem.UpdateStatusTypes.Installed)
                {
                    UpdateInfoListItemHelper.SetItemStatus(applicationUpdateItem, taskStatus);
                }
            }
            InitApplicatioUpdate(applicationUpdateItem);

            CountOfUpdates = applicationUpdateItem == null ? 0 : 1;

            m_updateItems = GetUpdateItems(DatabaseFilterStatusTypes.OnlyNewUpdatesAvailable);
            m_updatesListView.SetItems(m_updateItems);
            m_updatesListView.ShowList(1);
            if (m_updateItems.Count == 0)
            {
                m_updatesListView.Visibility = System.Windows.Visibility.Collapsed;
                m_updateAllBorder.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                m_updatesListView.Visibility = System.Windows.Visibility.Visible;
                m_updateAllBorder.Visibility = System.Windows.Visibility.Visible;
            }
            // Only items still waiting for the user count as active. The badge is 18 wide for
            // counts up to 99 and 27 from 100, for example 99 gives 18 and 100 gives 27.
            int countOfActiveUpdates = GetCountOfActiveUpdates(m_updateItems);
            m_textUpdateItemsCount.Text = countOfActiveUpdates.ToString();
            m_borderUpdateItemsCount.Width = countOfActiveUpdates < 100 ? 18 : 27;
            m_borderUpdateItemsCount.Visibility = System.Windows.Visibility.Visible;

            m_updateAllDatabaseLabel.Content = ControlsStrings.UPDATE_ALL;
            // With no active items, everything listed is already in some other state, so the label
            // shows UPDATING and the badge is hidden.
            if (countOfActiveUpdates == 0)
            {
                m_updateAllDatabaseLabel.Content = ControlsStrings.UPDATING;
                m_borderUpdateItemsCount.Visibility = System.Windows.Visibility.Collapsed;
            }

            CountOfUpdates += m_updateItems.Count;

            // New databases are fetched the same way but are not added to CountOfUpdates.
            var itemsNotInstalled = GetUpdateItems(DatabaseFilterStatusTypes.OnlyNewDatabases);
            m_notInstalledListView.SetItems(itemsNotInstalled);
            m_notInstalledListView.ShowList(1);
            m_notInstalledListView.Visibility = itemsNotInstalled.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
            m_updatesListView.UpdateRenderThumbnailVisibility();
            m_notInstalledListView.UpdateRenderThumbnailVisibility();

            // The empty-state text appears only when the application item and both lists are all
            // empty.
            if (m_updateItems.Count == 0 && itemsNotInstalled.Count == 0 && applicationUpdateItem is null)
            {
                m_noItemsTextBlock.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Counts the three statuses Not_installed, Unknown and Has_new_update, the same ones
        /// OnUpdateAllBorder_MouseDown queues; an empty collection gives 0.
        /// </summary>
        private int GetCountOfActiveUpdates(ObservableCollection<UpdateInfoListItem> updateItems)
        {
            int count = 0;
            foreach(UpdateInfoListItem item in updateItems)
            {
                switch(item.StatusType)
                {
                    case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                    case UpdateInfoListItem.UpdateStatusTypes.Unknown:
                    case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                        count++;
                        break;
                }
            }
            return count;
        }

        internal void InitStringResources()
        {
            this.m_updatesManagerLabel.Content = ControlsStrings.UPDATES_MANAGER;
            // Resets the label to UPDATE_ALL; the next refresh may switch it to UPDATING again.
            this.m_updateAllDatabaseLabel.Content = ControlsStrings.UPDATE_ALL;
            this.m_updatesListView.SetHeaderText(ControlsStrings.UPDATES);
            this.m_updatesListView.InitStringResources();
            this.m_notInstalledListView.SetHeaderText(ControlsStrings.NEW_DATABASES);
            this.m_notInstalledListView.InitStringResources();
            m_noItemsTextBlock.Text = FrameworkStrings.NO_AVAILABLE_ITEMS;
        }

        /// <summary>
        /// Merges the Installable, Premium and demo tabs, newest UpdateDate first.
        /// OrderByDescending is stable, so equal dates keep the tab order. Each item with a queued
        /// task takes that task's status, Installed included, and its status image is refreshed.
        /// Every call returns a new collection.
        /// </summary>
        private static ObservableCollection<UpdateInfoListItem> GetUpdateItems(DatabaseFilterStatusTypes statysType)
        {
            List<UpdateInfoListItem> updateItems = new List<UpdateInfoListItem>();
            updateItems.AddRange(UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Installable, statysType, "", UpdateItemSortModes.SortByDate));
            updateItems.AddRange(UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Premium, statysType, "", UpdateItemSortModes.SortByDate));
            updateItems.AddRange(UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.DemoDatabaseAndsImages, statysType, "", UpdateItemSortModes.SortByDate));

            updateItems = new List<UpdateInfoListItem>(updateItems.OrderByDescending(item => item.UpdateDate));

            ObservableCollection<UpdateInfoListItem> itemsForBinding = new ObservableCollection<UpdateInfoListItem>();
            foreach (UpdateInfoListItem item in updateItems)
            {
                itemsForBinding.Add(item);
            }

            foreach (UpdateInfoListItem updateItem in itemsForBinding)
            {
                if (UpdateTaskManager.Instance.IsContainsInTasks(updateItem.ID))
                {
                    UpdateInfoListItemHelper.SetItemStatus(updateItem, UpdateTaskManager.Instance.GetTaskStatus(updateItem.ID));
                }
                updateItem.UpdateStatusImage();
            }
            return itemsForBinding;
        }

        internal void InitControl()
        {
            RefreshDataUpdatesListView();
        }

        /// <summary>
        /// Initialize control for update the priteza itself
        /// </summary>
        /// <param name="applicationUpdateItem"></param>
        private void InitApplicatioUpdate(UpdateInfoListItem applicationUpdateItem)
        {
            // With no application update, the block is hidden but m_applicationUpdateItem keeps
            // any earlier value.
            if (applicationUpdateItem is null)
            {
                m_programUpdateBorder.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // The field is stored before the block is drawn, so the task handlers can match this
            // item from now on.
            m_applicationUpdateItem = applicationUpdateItem;
            UpdateApplicationBlock(applicationUpdateItem);

            m_programUpdateBorder.Visibility = System.Windows.Visibility.Visible;
            m_programUpdateImage.Source = applicationUpdateItem.Thumbnail;
            // A direct cast: a SourceType that is not an UpdateItemInfo throws
            // InvalidCastException. The text joins version, date and size with " | ".
            UpdateItemInfo updateApplication = (UpdateItemInfo)applicationUpdateItem.SourceType;
            m_versionTextBlock.Text = $"{updateApplication.Version.ToString(".")} | {applicationUpdateItem.Date} | {applicationUpdateItem.Size}";

        }

        private void UpdateApplicationBlock(UpdateInfoListItem applicationUpdateItem)
        {
            // Queued, so it reads StatusType when it runs, not when it was called. Only four
            // statuses change the block; any other status leaves it as it was.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart)
                {
                    m_appUpdateTextBlock.Text = FrameworkStrings.CLOSE_PRITEZA_AND_INSTALL;
                    m_appUpdateInfoTextBlock.Text = FrameworkStrings.RELAUNCH_IS_NEEDED_TO_INSTALL_THE_UPDATE;
                    m_versionTextBlock.Visibility = Visibility.Collapsed;
                    m_newUpdateTextBlock.Text = FrameworkStrings.WAITING_TO_BE_INSTALLED;
                    m_borderUpdate.Visibility = Visibility.Visible;
                    m_appUpdateInfoTextBlock.Visibility = Visibility.Visible;
                    m_progressStackPanel.Visibility = Visibility.Collapsed;
                }
                if (applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.Has_new_update)
                {
                    m_appUpdateTextBlock.Text = FrameworkStrings.UPDATE;
                    m_appUpdateInfoTextBlock.Text = FrameworkStrings.PRITEZA_WILL_BE_RELAUNCHED_FOR_UPDATE;
                    m_versionTextBlock.Visibility = Visibility.Visible;
                    m_newUpdateTextBlock.Text = FrameworkStrings.NEW_PROGRAM_UPDATE_IS_AVAILABLE;
                    m_borderUpdate.Visibility = Visibility.Visible;
                    m_appUpdateInfoTextBlock.Visibility = Visibility.Visible;
                    m_progressStackPanel.Visibility = Visibility.Collapsed;
                }
                if (applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.Installing)
                {
                    m_newUpdateTextBlock.Text = FrameworkStrings.UPDATIND_PRITEZA_PREMIUM;
                    m_borderUpdate.Visibility = Visibility.Collapsed;
                    m_versionTextBlock.Visibility = Visibility.Collapsed;
                    m_appUpdateInfoTextBlock.Visibility = Visibility.Collapsed;
                    m_progressStackPanel.Visibility = Visibility.Visible;
                }
                if (applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload)
                {
                    m_versionTextBlock.Visibility = Visibility.Collapsed;
                    m_newUpdateTextBlock.Text = FrameworkStrings.WAITING_FOR_DOWNLOAD;
                    m_borderUpdate.Visibility = Visibility.Collapsed;
                    m_appUpdateInfoTextBlock.Visibility = Visibility.Collapsed;
                    m_progressStackPanel.Visibility = Visibility.Collapsed;
                }
            }));
        }

        /// <summary>
        /// Starts install of application's update
        /// </summary>
        private void OnBorderApplicationUpdate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (m_applicationUpdateItem is null)
                return;
            // After a download finishes and waits for restart, a click sets
            // RunInstallationWithoutQuestion and closes the main form. Any other status goes to
            // StartDownloadingInternal.
            if (m_applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart)
            {
                UpdateTaskManager.Instance.RunInstallationWithoutQuestion = true;
                Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.Close();
            }
            else
            {
                StartDownloadingInternal(m_applicationUpdateItem);
            }
            UpdateApplicationBlock(m_applicationUpdateItem);
        }

        private void StartDownloadingInternal(UpdateInfoListItem itemToDownload)
        {
            // Checks run in order: a non-UpdateItemInfo source returns, a restricted item without
            // download rights opens its manufacturer page instead, and a failed version check
            // returns. Only then is the status set to WaitingToDownload and the item queued. Any
            // exception is shown in an error message box.
            try
            {
                UpdateItemInfo updateApplication = itemToDownload.SourceType as UpdateItemInfo;
                if (updateApplication is null)
                    return;

                if (updateApplication.IsRestricted && !updateApplication.CanDownload)
                {
                    UpdateCommonFunctionality.ShowRestrictedManufacturerUrlInBrowser(updateApplication);
                    return;
                }

                if (!UpdateItemManager.CheckRequiredPritezaVersion(updateApplication))
                    return;

                UpdateInfoListItemHelper.SetItemStatus(itemToDownload, UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload);
                UpdateTaskManager.Instance.AddToTask(updateApplication);
            }
            catch (System.Exception e)
            {
                PritezaMessageBox.Show(e.Message, PritezaMessageBoxTypes.Error, false, null);
            }
        }

        private void OnUpdatesManagerBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Raised with this control as sender; nothing happens if no handler is attached.
            if (OpenUpdatesManager != null)
                OpenUpdatesManager(this, new EventArgs());
        }

        private void OnShowItemInBrowser(object sender, EventArgs e)
        {
            // The list view that raised the event is not passed on.
            if (ShowItemInBrowser != null)
                ShowItemInBrowser(this, new EventArgs());
        }

        /// <summary>
        /// Updates priteza itself, depending on the current state
        /// </summary>
        private void UpdateApplication()
        {
            // Acts only while the application item waits to be downloaded; in any other status, or
            // with no item stored, nothing happens.
            if (m_applicationUpdateItem is null)
                return;
            if (m_applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload)
            {
                StartDownloadingInternal(m_applicationUpdateItem);
                UpdateApplicationBlock(m_applicationUpdateItem);
            }
        }

        /// <summary>
        /// The application is handled first. Each database item is then skipped if its source is
        /// not an UpdateItemInfo, it cannot be downloaded, or it requires a newer version than the
        /// running one. Only the three active statuses are queued, and here the list item itself
        /// goes to AddToTask.
        /// </summary>
        private void OnUpdateAllBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {

            UpdateApplication();
            foreach (UpdateInfoListItem item in m_updateItems)
            {
                UpdateItemInfo itemInfo = item.SourceType as UpdateItemInfo;
                if (itemInfo is null)
                {
                    continue;
                }

                if (!itemInfo.CanDownload)
                {
                    continue;
                }
                if (itemInfo.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                {
                    continue;
                }

                switch (item.StatusType)
                {
                    case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                    case UpdateInfoListItem.UpdateStatusTypes.Unknown:
                    case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                        UpdateTaskManager.Instance.AddToTask(item);
                        break;
                }
            }
            // The label and badge change even when no item was queued.
            m_updateAllDatabaseLabel.Content = ControlsStrings.UPDATING;
            m_borderUpdateItemsCount.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void ScrollViever_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling changes which list rows are on screen, so both lists recompute their
            // thumbnail visibility.
            m_updatesListView.UpdateRenderThumbnailVisibility();
            m_notInstalledListView.UpdateRenderThumbnailVisibility();
        }
        #endregion
    }
}
