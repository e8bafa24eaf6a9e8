/*
 * A WPF user control that shows update items as a grid of cards and lets the user act on each
 * card. SetItems stores the full collection, and ShowList (a number of rows) or ShowAllList
 * (everything) copies items into m_itemsToShow, which is bound as the list's ItemsSource. Resizing
 * rebuilds the row-limited view and loads thumbnails only for cards inside ParentPanel. Once the
 * edition loads, UpdateTaskManager events update the status and progress of shown items, matched
 * by ID, with progress changes queued to the UI thread through Dispatcher.BeginInvoke. Clicks open
 * a card in the browser, queue a download or retry an install, depending on the item's status and
 * on read-only mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFControls.UpdatesManager;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.WelcomeScreen.Resources.Styles;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    public partial class UpdatesListViewControl: UserControl
    {
        /// <summary>
        /// Full collection given to SetItems, kept by reference; null until SetItems is called.
        /// </summary>
        private ObservableCollection<UpdateInfoListItem> m_allItems;
        /// <summary>
        /// True after ShowAllList, so a resize does not cut the view back to m_rowCount rows.
        /// </summary>
        private bool m_showAllList;
        /// <summary>
        /// Card width used to work out how many columns fit in ActualWidth.
        /// </summary>
        private double m_itemWidth = 231;
        /// <summary>
        /// Row count last passed to ShowList; while it is 0, a resize does not rebuild the list.
        /// </summary>
        private int m_rowCount;
        /// <summary>
        /// Items currently bound to the list; every task-manager handler searches only this
        /// collection, so items that are not shown get no status or progress updates.
        /// </summary>
        public ObservableCollection<UpdateInfoListItem> m_itemsToShow = new ObservableCollection<UpdateInfoListItem>();
        /// <summary>
        /// State of the show more / show less toggle; true means the full list is shown and the
        /// label reads "show less".
        /// </summary>
        private bool m_showMore;

        public UpdatesListViewControl()
        {
            InitializeComponent();
            // Task-manager events are subscribed only after the edition has loaded, in
            // OnEditionManager_EditionLoadedEvent.
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            this.SizeChanged += ProjectsListControlNew_SizeChanged;
        }

        /// <summary>
        /// Sets the label text again from resources to match the current toggle state, without
        /// changing what is shown.
        /// </summary>
        public void InitStringResources()
        {
            if (m_showMore)
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
            }
            else
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            }
        }
        /// <summary>
        /// A new width can change the column count, so the row-limited view is rebuilt with the
        /// same row count; cards that have scrolled or resized into view then get their thumbnails.
        /// </summary>
        private void ProjectsListControlNew_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!m_showAllList)
                if (m_rowCount > 0)
                {
                    ShowList(m_rowCount);
                }
            UpdateRenderThumbnailVisibility();
        }

        /// <summary>
        /// Resets the toggle to the collapsed state but shows nothing itself; ShowList or
        /// ShowAllList must be called afterwards to fill the list.
        /// </summary>
        public void SetItems(ObservableCollection<UpdateInfoListItem> items)
        {
            m_showMore = false;
            m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
            foreach (var item in items)
            {
                item.AllowGetImageResources = false;              
                // Each item's render image path is taken from the first picture found for its
                // shared element IDs.
                item.RenderFilePath = OnlineServices.Updates.UpdateItemPageBuilder.GetFirstPicturePathFromSharedElementIDs(item.SharedElmentIDs);
            }
            m_allItems = items;
        }

        /// <summary>
        /// Fills m_itemsToShow with at most rowCount * columnCount items. Example: if
        /// GetColumnCount returns 3 for ActualWidth 800, stubWidth is (int)(800 - 693) = 107, the
        /// label's right margin becomes 122, and rowCount 1 shows the first three items.
        /// </summary>
        public void ShowList(int rowCount)
        {
            m_rowCount = rowCount;
            m_showAllList = false;
            m_itemsToShow.Clear();
            int columnCount = CauntColumnConverter.GetColumnCount(ActualWidth, m_itemWidth);
            // Leftover width not filled by whole columns; adding it to the label's right margin
            // lines the label up with the right edge of the last column.
            int stubWidth = (int)(ActualWidth - (m_itemWidth * columnCount));
            m_showMoreLabel.Margin = new Thickness(0, 2, 15 + stubWidth, 0);
            var allItemsCount = 0;
            if (m_allItems != null)
            {
                allItemsCount += m_allItems.Count;
                for (int i = 0; i < (rowCount * columnCount); i++)
                {
                    // Stops early when the collection is shorter than the number of grid slots.
                    if (m_allItems.Count <= i)
                        break;
                    m_itemsToShow.Add(m_allItems[i]);
                }
            }
            // The label is hidden when every item fits in one row, whatever rowCount is, and also
            // when m_allItems is null, since the count stays 0.
            if (allItemsCount <= columnCount)
            {
                m_showMoreLabel.Visibility = Visibility.Hidden;
            }
            else
            {
                m_showMoreLabel.Visibility = Visibility.Visible;

            }
            m_listViewMain.ItemsSource = m_itemsToShow;
        }

        internal void SetHeaderText(string name)
        {
            m_headerLabel.Content = name;
        }

        /// <summary>
        /// Shows every item, and marks the view as full so later resizes keep all items.
        /// </summary>
        public void ShowAllList()
        {
            m_showAllList = true;
            m_itemsToShow.Clear();
            if (m_allItems != null)
            {
                foreach (var item in m_allItems)
                {
                    m_itemsToShow.Add(item);
                }
            }
            // Assigning ItemsSource makes WPF regenerate containers for the whole list, so a wait
            // cursor is shown while that happens.
            using (new WaitCursor())
            {
                m_listViewMain.ItemsSource = m_itemsToShow;
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances; card visibility is measured against it, and
        /// while it is null no thumbnails are loaded.
        /// </summary>
        public static FrameworkElement ParentPanel { get; set; }

        /// <summary>
        /// Loads the logo and render thumbnail only for shown items whose generated container is
        /// inside ParentPanel; items with no container yet are skipped.
        /// </summary>
        public void UpdateRenderThumbnailVisibility()
        {
            List<object> items = new List<object>();
            foreach (var item in m_itemsToShow)
            {
                var listViewItem = m_listViewMain.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                var itemIsUserVisible = IsUserVisible(listViewItem);
                if (!itemIsUserVisible)
                {
                    continue;
                }

                item.Thumbnail = item.GetLogoImage(false);
                item.RenderThumbnail = item.GetRenderThumbnail();
                items.Add(item);
            }
        }

        /// <summary>
        /// Maps a fixed 300 x 200 rectangle from the card's coordinates into ParentPanel's. The
        /// card counts as visible when its top-left or bottom-right corner falls inside the panel.
        /// Example: a card at y = -150 has its top-left corner outside the panel, but its
        /// bottom-right corner at y = 50 is inside, so it is visible.
        /// </summary>
        private static bool IsUserVisible(FrameworkElement element)
        {
            if (element == null || ParentPanel == null)
                return false;

            var bounds = element.TransformToAncestor(ParentPanel)
                .TransformBounds(new Rect(0.0, 0.0, 300.0, 200.0));
            var rect = new Rect(0.0, 0.0, ParentPanel.ActualWidth, ParentPanel.ActualHeight);
            return rect.Contains(bounds.TopLeft) || rect.Contains(bounds.BottomRight);
        }
        private void OnEditionManager_EditionLoadedEvent()
        {
            UpdateTaskManager.Instance.ItemStatusChanged += OnTaskManager_ItemStatusChanged;
            UpdateTaskManager.Instance.DownloadItemProgressChanged += OnTaskManager_DownloadItemProgressChanged;
            UpdateTaskManager.Instance.DownloadItemProgressPercentageChanged += OnTaskManager_DownloadItemProgressPercentageChanged;
            UpdateTaskManager.Instance.CountTasksChanged += OnTaskManager_CountTasksChanged;
            UpdateTaskManager.Instance.TotalUpdatesInstalled += OnTaskManager_TotalUpdatesInstalled;
        }

        /// <summary>
        /// Returns the collection passed to SetItems, or null before that call.
        /// </summary>
        public ObservableCollection<UpdateInfoListItem> Items
        {
            get { return m_allItems; }
        }
        public delegate void ButtonClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// Checks run in order: items whose source is not an UpdateItemInfo are ignored; restricted
        /// items that cannot be downloaded open the manufacturer page instead; a failed version
        /// check stops here. Otherwise the item is marked WaitingToDownload before it is queued.
        /// Any exception is shown in a message box, so it does not escape into the mouse handler.
        /// </summary>
        private void StartDownloadingInternal(UpdateInfoListItem itemToDownload)
        {
            try
            {
                var itemInfo = itemToDownload.SourceType as UpdateItemInfo;
                if(itemInfo == null)
                    return;

                if (itemInfo.IsRestricted && !itemInfo.CanDownload)
                {
                    UpdateCommonFunctionality.ShowRestrictedManufacturerUrlInBrowser(itemInfo);
                    return;
                }

                if (!UpdateItemManager.CheckRequiredPritezaVersion(itemInfo))
                    return;

                UpdateInfoListItemHelper.SetItemStatus(itemToDownload, UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload);
                UpdateTaskManager.Instance.AddToTask(itemInfo);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// Raised with a null sender just before the browser operation runs.
        /// </summary>
        public event EventHandler ShowItemInBrowser;

        private void OnActionBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var fe = sender as FrameworkElement;
            var updateInfoListItem = fe?.DataContext as UpdateInfoListItem;
            if (updateInfoListItem == null)
                return;
            // In read-only mode, only Installed, Has_new_update and Not_installed items react, and
            // all three open the browser; nothing is downloaded or queued.
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                switch (updateInfoListItem.StatusType)
                {
                    case UpdateInfoListItem.UpdateStatusTypes.Installed:
                    case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                    case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                        ShowItemInBrowser?.Invoke(null, EventArgs.Empty);
                        // The operation is called through its signature string, with a null form
                        // and the item's source object as arguments.
                        Get.OperationManager.Execute("void MiroTo::ShowBrowserForItem(Form form, object updateItem)", null, updateInfoListItem.SourceType);
                        break;
                    default:
                        break;
                }
                return;
            }
            // In normal mode, installed items open in the browser, missing or outdated ones start
            // downloading, and downloaded, hash-error, waiting or not-started items are retried.
            switch (updateInfoListItem.StatusType)
            {
                case UpdateInfoListItem.UpdateStatusTypes.Installed:
                    ShowItemInBrowser?.Invoke(null, EventArgs.Empty);
                    Get.OperationManager.Execute("void MiroTo::ShowBrowserForItem(Form form, object updateItem)", null, updateInfoListItem.SourceType);
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                    StartDownloadingInternal(updateInfoListItem);
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED:
                case UpdateInfoListItem.UpdateStatusTypes.ERROR_HACH_NOT_CORRECT:
                case UpdateInfoListItem.UpdateStatusTypes.WAITING:
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED_NOT_STARTED:
                    RefreshDounloading(updateInfoListItem);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Asks the task manager for the item's current task status by ID. An item that is
        /// downloaded but not started is put in the install queue; any other status goes back
        /// through StartDownloadingInternal and its checks.
        /// </summary>
        private void RefreshDounloading(UpdateInfoListItem infoListItem)
        {
            var itemToDownload = infoListItem.SourceType as UpdateItemInfo;
            if (itemToDownload == null)
                return;

            UpdateInfoListItem.UpdateStatusTypes taskStatus = UpdateTaskManager.Instance.GetTaskStatus(itemToDownload.ID);
            if (taskStatus == UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED_NOT_STARTED)
                UpdateTaskManager.Instance.AddToInstallQueue(itemToDownload);
            else
                StartDownloadingInternal(infoListItem);
        }
        private void OnSourceBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            var fe = sender as FrameworkElement;
            var updateInfoListItem = fe?.DataContext as UpdateInfoListItem;
            if (updateInfoListItem == null)
            {
                return;
            }
            updateInfoListItem.MouseOver(true);
            // Hover shows the action a click would take: the browser action for installed items
            // and the refresh action for the statuses the click handler retries. Other statuses
            // only get the mouse-over flag.
            switch (updateInfoListItem.StatusType)
            {
                case UpdateInfoListItem.UpdateStatusTypes.Installed:
                    updateInfoListItem.SetShowInBrowserAction();
                    return;
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED:
                case UpdateInfoListItem.UpdateStatusTypes.ERROR_HACH_NOT_CORRECT:
                case UpdateInfoListItem.UpdateStatusTypes.WAITING:
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED_NOT_STARTED:
                    updateInfoListItem.SetRefreshAction();
                    return;
            }
        }

        private void OnSourceBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            var fe = sender as FrameworkElement;
            var updateInfoListItem = fe?.DataContext as UpdateInfoListItem;
            if (updateInfoListItem == null)
            {
                return;
            }
            updateInfoListItem.MouseOver(false);
            // Puts back the resting action for the status. Downloaded and not-started items show
            // the stopped action, while hash-error and waiting items show the error action.
            switch (updateInfoListItem.StatusType)
            {
                case UpdateInfoListItem.UpdateStatusTypes.Installed:
                    updateInfoListItem.SetInstalledAction();
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED:
                case UpdateInfoListItem.UpdateStatusTypes.DOWNLOADED_NOT_STARTED:
                    updateInfoListItem.SetStoppedAction();
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.ERROR_HACH_NOT_CORRECT:
                case UpdateInfoListItem.UpdateStatusTypes.WAITING:
                    updateInfoListItem.SetErrorAction();
                    break;
                default:
                    break;
            }
        }


        private void OnTaskManager_ItemStatusChanged(UpdateItemInfo updateItem, UpdateInfoListItem.UpdateStatusTypes status)
        {

            // Updates are ignored while the control is hidden, and only for items currently shown.
            if (!IsVisible)
                return;
            var item = m_itemsToShow.FirstOrDefault(i => i.ID == updateItem.ID);
            if (item == null)
                return; 

            // Installed status is applied with the extra false argument and without copying the
            // local-server flag; every other status copies HasLocalSever first.
            if (status == UpdateInfoListItem.UpdateStatusTypes.Installed)
            {
                UpdateInfoListItemHelper.SetItemStatus(item, status, false);
                return;
            }

            item.LocalServer = updateItem.HasLocalSever;
            UpdateInfoListItemHelper.SetItemStatus(item, status);
        }

        private void OnTaskManager_DownloadItemProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if(!IsVisible)
                return;

            if(e == null || sender == null)
                return;

            var updateItem = sender as UpdateItemInfo;
            if(updateItem == null)
                return;

            if (m_itemsToShow == null)
                return;

            Dispatcher.BeginInvoke(new Action(() => {
                // Loops over a snapshot of m_itemsToShow, taken when the queued action runs on the
                // UI thread.
                var items = new ObservableCollection<UpdateInfoListItem>(m_itemsToShow);
                foreach (var item in items)
                {
                    if(item == null)
                        continue;

                    if(item.ID != updateItem.ID)
                        continue;

                    // A negative TotalBytesToReceive means the total size is unknown, so the
                    // percentage is worked out from the item's declared Size instead. Example:
                    // 5,000,000 bytes received of 20,000,000 gives 25. A Size of 0 gives 0 and
                    // avoids division by zero.
                    if (e.TotalBytesToReceive < 0)
                    {
                        if (updateItem.Size != 0)
                            item.ProgressValue = (int)Math.Round(e.BytesReceived * 100M / updateItem.Size);
                        else
                            item.ProgressValue = 0;
                    }
                    else
                    {
                        item.ProgressValue = e.ProgressPercentage;
                        // The progress bar shows a marquee while progress is still 0.
                        item.MarqueeProgressBarStyle = item.ProgressValue == 0;
                    }

                    // A paused item gets its paused status applied again; any other item not yet
                    // INSTALLING is switched to INSTALLING. In both cases the action ends here.
                    if(item.StatusType == UpdateInfoListItem.UpdateStatusTypes.PAUSED)
                    {
                       UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.PAUSED);
                        return;
                    }
                    if (item.StatusType != UpdateInfoListItem.UpdateStatusTypes.INSTALLING)
                    {
                        UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.INSTALLING);
                        return;
                    }
                    // IDs are matched one item at a time, so the loop stops at the first match.
                    break;
                }
            }));
        }

        /// <summary>
        /// Uses the same update rules as the byte-based handler, but the percentage arrives
        /// ready-made and is applied directly.
        /// </summary>
        private void OnTaskManager_DownloadItemProgressPercentageChanged(int persentage, UpdateItemInfo updateItem)
        {
            if (!IsVisible)
                return;

            Dispatcher.BeginInvoke(new Action(() => {
                var item = m_itemsToShow.FirstOrDefault(i => i.ID == updateItem.ID);
                if (item == null)
                    return;
                item.ProgressValue = persentage;
                item.MarqueeProgressBarStyle = item.ProgressValue == 0;

                if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.PAUSED)
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.PAUSED);
                    return;
                }
                if (item.StatusType != UpdateInfoListItem.UpdateStatusTypes.INSTALLING)
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateInfoListItem.UpdateStatusTypes.INSTALLING);
                    return;
                }
            }));
        }
        private void OnTaskManager_CountTasksChanged(object sender, EventArgs e)
        {
            var isTasks = IsVisible;
        }

        private void OnTaskManager_TotalUpdatesInstalled(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var showAttempt = IsVisible;            
        }

        /// <summary>
        /// Expanding shows the whole list; collapsing always returns to one row, whatever row count
        /// was used before.
        /// </summary>
        private void OnLabelShowMore_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_showMore = !m_showMore;
            if (m_showMore)
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_LESS;
                ShowAllList();
            }
            else
            {
                m_showMoreLabel.Content = ControlsStrings.SHOW_MORE;
                ShowList(1);
            }

        }
        /// <summary>
        /// Walks up the logical Parent chain to the nearest ScrollViewer. It returns null when the
        /// chain ends or reaches a parent that is not a FrameworkElement.
        /// </summary>
        private FrameworkElement GetParentScrollViewer(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element.Parent is ScrollViewer)
            {
                return element.Parent as FrameworkElement;
            }

            return GetParentScrollViewer(element.Parent as FrameworkElement);
        }

        /// <summary>
        /// Sends the wheel delta to the enclosing ScrollViewer, so scrolling over the list moves
        /// the outer page. Marking the event handled stops the list from using it. Example: offset
        /// 300 with Delta 120 becomes 180.
        /// </summary>
        private void OnListViewMain_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var viewer = GetParentScrollViewer(sender as FrameworkElement);
            if (viewer == null)
                return;

            if (viewer is ScrollViewer scroll)
            {
                scroll.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta);
                e.Handled = true;
            }
        }
    }
}
