/*
 * Hosts a list of update entries and keeps its own multi-selection in step with each item's
 * IsSelectedItem flag. Fill binds a collection to the list view, shows an empty-list label and
 * flags the application entry for an admin-rights warning. Mouse-down handling runs hit testing to
 * find the entry under the cursor and applies plain, Ctrl or Shift selection rules. A plain click
 * selects one entry and, depending on its status, raises an event asking the host to start a
 * download or restart the application. A string resource is also split into plain and bold parts
 * whenever the edition manager reports a loaded edition.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Utils.WPF;


namespace WPFControls.UpdatesManager
{
    public partial class UpdateItemListViewSimple : UserControl
    {
        /// <summary>
        /// Backing store for SelectedItems; the same instance is always returned, and every add or
        /// remove here is paired with setting the item's IsSelectedItem flag so bindings and
        /// membership agree.
        /// </summary>
        private readonly ObservableCollection<UpdateInfoListItem> m_selectedItems = new ObservableCollection<UpdateInfoListItem>();

        public delegate void CheckBoxCheckedDelegate(UpdateInfoListItem updateInfoListItem);
        public delegate void ButtonClickedDelegate(UpdateInfoListItem updateInfoListItem);
        public delegate void CancelImageClickedDelegate(UpdateInfoListItem updateInfoListItem);
        public delegate void RefreshImageClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// These are public delegate fields rather than events, so a host can overwrite an existing
        /// handler by plain assignment.
        /// </summary>
        public CheckBoxCheckedDelegate CheckBoxChecked;
        public ButtonClickedDelegate DownloadButtonClicked;
        public ButtonClickedDelegate LockButtonClicked;
        public CancelImageClickedDelegate CancelImageClicked;
        public RefreshImageClickedDelegate RefreshImageClicked;

        public UpdateItemListViewSimple()
        {
            InitializeComponent();
            // TryFindResource returns null rather than throwing when the key is absent, so
            // ListViewContextMenu may be null.
            ListViewContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, MainControl, false);
            LayoutUtils.CompensateDpiScaling(this, ListViewContextMenu, false);
            InitStringResources();
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        /// <summary>
        /// Splits the admin-privileges message at its first double quote: the text before it goes
        /// to one resource and the text after it, minus the final character, goes to the bold one.
        /// For example, Need "admin" gives "Need " and "admin". With no quote the whole text is
        /// plain and the bold part is empty.
        /// </summary>
        private void InitStringResources()
        {
            string adminPrivileges = FrameworkStrings.TO_INSTALL_THIS_UPDATE_YOU_NEED_TO_HAVE_AN_ADMINISTRATOR_PRIVILEGES;
            string adminPrivilegesLeft = adminPrivileges;
            string adminPrivilegesBold = string.Empty;
            if (adminPrivileges.Contains("\""))
            {
                int index = adminPrivileges.IndexOf('"');
                adminPrivilegesLeft = adminPrivileges.Substring(0, index);
                adminPrivilegesBold = adminPrivileges.Substring(index + 1, adminPrivileges.Length - index - 2);
            }
            // Remove runs before Add because a resource dictionary throws when Add is given a key
            // it already holds, which happens on every rerun from the edition-loaded event.
            Resources.Remove("m_adminPrivileges");
            Resources.Add("m_adminPrivileges", adminPrivilegesLeft);
            Resources.Remove("m_adminPrivilegesBold");
            Resources.Add("m_adminPrivilegesBold", adminPrivilegesBold);
        }

        public ContextMenu ListViewContextMenu { get; set; }

        public ObservableCollection<UpdateInfoListItem> Items { get; private set; }

        public ObservableCollection<UpdateInfoListItem> SelectedItems
        {
            get { return m_selectedItems; }
        }
        private UpdateInfoListItem PreviouseMouseOvereItem { get; set; }

        public UpdateInfoListItem GetItemById(decimal updateitemid)
        {
            if (Items == null)
                return null;
            return Items.FirstOrDefault(i => i.ID == updateitemid);

        }

        /// <summary>
        /// Replaces the bound collection outright; the label is hidden first so refilling with
        /// items clears an earlier "no items" message.
        /// </summary>
        public void Fill(ObservableCollection<UpdateInfoListItem> updateItems, bool showNoAwaliableLabel = true)
        {
            Items = updateItems;
            m_labelNoElements.Visibility = Visibility.Hidden;
            m_listViewMain.ItemsSource = Items;
            var applicationItem = GetApplicationItem(updateItems);
            if (applicationItem != null)
            {
                // HasAdminRole returns a string, and the warning is shown only when it is exactly
                // "No".
                applicationItem.SetShowAdminRoleWarning(WindowsUserRoleDetector.HasAdminRole() == "No");
            }
            if (!showNoAwaliableLabel)
                return;
            if (updateItems == null || updateItems.Count == 0)
            {
                m_labelNoElements.Content = FrameworkStrings.NO_AVAILABLE_ITEMS;
                m_labelNoElements.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns the first entry whose Type equals the application type string, or null when
        /// there is none or the list is null.
        /// </summary>
        private UpdateInfoListItem GetApplicationItem(ObservableCollection<UpdateInfoListItem> listItems)
        {
            if (listItems == null)
                return null;
            foreach (var listItem in listItems)
            {
                if (listItem.Type == FrameworkStrings.APPLICATION) 
                {
                    return listItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Hovering removes grayscale from the entry under the cursor and remembers it; only that
        /// last remembered entry is restored when the mouse leaves the list.
        /// </summary>
        private void OnListView_MouseMove(object sender, MouseEventArgs e)
        {
            var item = GetItemUnderCursor(e);
            if (item == null)
                return;

            PreviouseMouseOvereItem = item;
            item.Grayscale = false;
        }

        private void OnListView_MouseLeave(object sender, MouseEventArgs e)
        {
            if(PreviouseMouseOvereItem != null)
                PreviouseMouseOvereItem.Grayscale = PreviouseMouseOvereItem.NotInstalled;
        }

        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }
            SelectItems(e);
        }

        /// <summary>
        /// Applies selection rules for the clicked entry: Ctrl toggles it, Shift extends a range
        /// from the current selection, and a plain click selects it alone.
        /// </summary>
        private void SelectItems(MouseButtonEventArgs e)
        {
            var item = GetItemUnderCursor(e);
            if (item == null)
                return;

            // Keeps an existing multi-selection intact when the right button is also held on one
            // of its members, so the group stays selected.
            if (e.RightButton == MouseButtonState.Pressed && m_selectedItems.Count > 1 && m_selectedItems.Contains(item))
            {
                return;
            }
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (m_selectedItems.Contains(item))
                {
                    m_selectedItems.Remove(item);
                    item.IsSelectedItem = false;
                }
                else
                {
                    m_selectedItems.Add(item);
                    item.IsSelectedItem = true;
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                // Drops selected entries that are no longer in Items, as after Fill swaps
                // collections, since IndexOf would return -1 for them and corrupt the range
                // bounds.
                foreach (var stale in m_selectedItems.Where(s => !Items.Contains(s)).ToList())
                    m_selectedItems.Remove(stale);
                if (m_selectedItems.Count > 0)
                {
                    // Both bounds start at the first selected entry's index, and the loop widens
                    // them to the lowest and highest selected indexes.
                    int firstSelectedItemIndex = Items.IndexOf(m_selectedItems[0]);
                    int secondSelectedItemIndex = Items.IndexOf(m_selectedItems[0]);
                    foreach (var updateInfoListItem in m_selectedItems)
                    {
                        int index = Items.IndexOf(updateInfoListItem);
                        if (index < firstSelectedItemIndex)
                            firstSelectedItemIndex = index;
                        if (index > secondSelectedItemIndex)
                            secondSelectedItemIndex = index;
                    }
                    int selectedIndex = Items.IndexOf(item);
                    // Traced with indexes 2 and 4 selected: clicking 6 selects 2 through 6;
                    // clicking 0 runs i from 0 while i < 4, selecting 0 through 3 with 4 already
                    // selected; clicking 3 selects 2 and 3 and deselects 4. Clicking exactly 2 or
                    // 4 changes nothing.
                    if (selectedIndex > secondSelectedItemIndex)
                    {
                        for (int i = firstSelectedItemIndex; i <= selectedIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                                m_selectedItems.Add(Items[i]);
                            Items[i].IsSelectedItem = true;
                        }
                    }
                    else if (selectedIndex < firstSelectedItemIndex)
                    {
                        for (int i = selectedIndex; i < secondSelectedItemIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                                m_selectedItems.Add(Items[i]);
                            Items[i].IsSelectedItem = true;
                        }
                    }
                    else if (selectedIndex > firstSelectedItemIndex && selectedIndex < secondSelectedItemIndex)
                    {
                        for (int i = firstSelectedItemIndex; i <= selectedIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                                m_selectedItems.Add(Items[i]);
                            Items[i].IsSelectedItem = true;
                        }
                        for (int i = selectedIndex + 1; i <= secondSelectedItemIndex; i++)
                        {
                            m_selectedItems.Remove(Items[i]);
                            Items[i].IsSelectedItem = false;
                        }
                    }
                }
                else
                {
                    // With nothing selected, Shift acts as a plain add and the clicked entry
                    // becomes the range anchor.
                    m_selectedItems.Add(item);
                    item.IsSelectedItem = true;
                }
            }
            else
            {
                SelectSingleItem(item);
            }
        }

        /// <summary>
        /// Clears every flag and the selection, selects the entry, then acts on its status;
        /// statuses not listed in the switch only select.
        /// </summary>
        private void SelectSingleItem(UpdateInfoListItem selecteInfoListItem)
        {
            if (selecteInfoListItem == null)
                return;

            foreach (var updateInfoListItem in Items)
            {
                updateInfoListItem.IsSelectedItem = false;
            }
            selecteInfoListItem.IsSelectedItem = true;
            m_selectedItems.Clear();
            m_selectedItems.Add(selecteInfoListItem);

            switch (selecteInfoListItem.StatusType)
            {
                case UpdateInfoListItem.UpdateStatusTypes.Unknown:
                case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                case UpdateInfoListItem.UpdateStatusTypes.ErrorDownload:
                case UpdateInfoListItem.UpdateStatusTypes.ErrorInstall:
                case UpdateInfoListItem.UpdateStatusTypes.FailedInstallation:
                    StartDownloadingInUpdatesManager(selecteInfoListItem);
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart:
                    UpdateApplication();
                    break;

            }
        }


        /// <summary>
        /// Raised for entries whose status calls for a new download, error retry or first install.
        /// </summary>
        public delegate void OpenUpdatesManagerDelegate(UpdateInfoListItem selecteInfoListItem);

        public event OpenUpdatesManagerDelegate OnStartDownloadingInOpenUpdatesManager;
        private void StartDownloadingInUpdatesManager(UpdateInfoListItem selecteInfoListItem)
        {
            if (OnStartDownloadingInOpenUpdatesManager != null)
                OnStartDownloadingInOpenUpdatesManager(selecteInfoListItem);
        }

        public event Action UpdateApplicationImageClicked;
        private void UpdateApplication()
        {
            if (UpdateApplicationImageClicked != null)
                UpdateApplicationImageClicked();
        }

        /// <summary>
        /// Rebuilds the selection from Items in order; Items must already be set by Fill, since a
        /// null collection would throw here.
        /// </summary>
        public void SelectAllItems()
        {
            m_selectedItems.Clear();
            foreach (var item in Items)
            {
                m_selectedItems.Add(item);
                item.IsSelectedItem = true;
            }
        }

        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Hit tests at the cursor and walks up visual parents until a ListViewItem is found, so
        /// clicks on any inner element map to their row; returns null outside rows.
        /// </summary>
        private UpdateInfoListItem GetItemUnderCursor(MouseEventArgs e)
        {
            Point point = e.GetPosition(this);
            DependencyObject hit = VisualTreeHelper.HitTest(this, point).VisualHit;
            while (hit != null)
            {
                if (hit is ListViewItem)
                    break;
                hit = VisualTreeHelper.GetParent(hit);
            }
            var listViewItem = hit as ListViewItem;
            return listViewItem == null ? null : listViewItem.Content as UpdateInfoListItem;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Ctrl+A is checked through the keyboard state and only the left Ctrl key counts; the
            // Items null check covers use before Fill.
            if (Items != null && Keyboard.IsKeyDown(Key.A) && Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                m_selectedItems.Clear();
                foreach (var item in Items)
                {
                    m_selectedItems.Add(item);
                    item.IsSelectedItem = true;
                }
            }
        }

        private void StartPritezaInternetUpdate()
        {
            string exePath = "";
            try
            {
                exePath = System.IO.Path.Combine(Get.PritezaSettings.PritezaPath, "InternetUpdate.exe");
                Environment.CurrentDirectory = Get.PritezaSettings.PritezaPath;
                Process.Start(exePath, "Application:install");
            }
            catch
            {
                ErrorManager.Report("MessageOperations::CheckInternetUpdates",
                                    "Cannot start: " + exePath, true, true, "");
            }
        }

        /// <summary>
        /// Registers with handledEventsToo set to true, so wheel events the list view already
        /// marked handled still reach OnMouseWheel.
        /// </summary>
        private void OnScroll_Loaded(object sender, RoutedEventArgs e)
        {
            m_listViewMain.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnMouseWheel), true);
        } 

        private void OnMouseWheel(object sender, RoutedEventArgs e)
        {
            // Subtracts the wheel delta from the outer scroll offset: a wheel-up delta of 120 at
            // offset 300 scrolls to 180, and scrolling down moves the offset higher.
            double deltaValue = ((MouseWheelEventArgs)e).Delta;
            var offset = Scroll.VerticalOffset;

            Scroll.ScrollToVerticalOffset(offset - deltaValue);
        }
    }
}
