using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFControls.UpdatesManager
{
    /// <summary>
    /// Interaction logic for UpdateItemListView.xaml
    /// </summary>
    public partial class UpdateItemListView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// This delegate is called when a user clicks a button.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance that represents the button that was
        /// clicked.
        /// </param>
        public delegate void ButtonClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// This delegate is called when a user clicks the X button, cancelling 
        /// the downloading of an update.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance that represents the button that was
        /// clicked.
        /// </param>
        public delegate void CancelImageClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// This delegate is called when a user checks or unchecks the filter.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance.
        /// </param>
        public delegate void CheckBoxCheckedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// This delegate is called when a user clicks an highlighted link.
        /// </summary>
        /// <param name="webSiteUrl">
        /// The URL.
        /// </param>
        public delegate void HiperlinkClick(string webSiteUrl);

        /// <summary>
        /// This delegate is called when a user clicks the refresh button,
        /// resparking the download of an update.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance.
        /// </param>
        public delegate void RefreshImageClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// This delegate is called whenever an item in the list of updates is
        /// selected.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance offering the information about the
        /// newly selected update.
        /// </param>
        public delegate void SelectionChangedHandler(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// This delegate is called when the user clicks the restart icon of an update,
        /// starting the restart and the installing process.
        /// </summary>
        /// <param name="updateInfoListItem">
        /// The UpdateInfoListItem instance.
        /// </param>
        public delegate void UpdateApplicationImageClickedDelegate(UpdateInfoListItem updateInfoListItem);

        /// <summary>
        /// Called when the user checks the filter check box.
        /// </summary>
        public CheckBoxCheckedDelegate CheckBoxChecked;

        /// <summary>
        /// Called when the user asks for an update to be downloaded.
        /// </summary>
        public ButtonClickedDelegate DownloadButtonClicked;

        /// <summary>
        /// Called when the user clicks the lock image.
        /// </summary>
        public ButtonClickedDelegate LockButtonClicked;

        /// <summary>
        /// Called when the user cancels the downloading of an update.
        /// </summary>
        public CancelImageClickedDelegate CancelImageClicked;

        /// <summary>
        /// Called when the user restarts the download of an update.
        /// </summary>
        public RefreshImageClickedDelegate RefreshImageClicked;

        /// <summary>
        /// Called when the user asks for the program to restart and install
        /// an update.
        /// </summary>
        public UpdateApplicationImageClickedDelegate UpdateApplicationImageClicked;

        /// <summary>
        /// The ObservableCollection of the selected items (strongly linked with the 
        /// observable collection of Items)
        /// </summary>
        readonly ObservableCollection<UpdateInfoListItem> m_selectedItems = new ObservableCollection<UpdateInfoListItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateItemListView"/> 
        /// class.
        /// </summary>
        public UpdateItemListView()
        {
            // The XAML resources and named elements must exist before the DPI compensation and
            // resource lookups below, so this call has to stay first.
            InitializeComponent();

            Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, m_listViewMain);

            // The context menu lives in the control's resources, so it is looked up rather than
            // created; TryFindResource yields null instead of throwing if the key is missing.
            ListViewContextMenu = TryFindResource("m_contextMenu") as ContextMenu;
            Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(
                this, ListViewContextMenu);

            // Must run before the template is shown, because the template reads these keys through
            // DynamicResource and would display nothing until they exist.
            InitStringResources(); // init string resources for restricted items

            // This subscription and the skin one below are never removed, so the static framework
            // managers keep this control reachable for as long as they live.
            Priteza.Framework.Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;

            InitSkinResources();

            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
        }

        /// <summary>
        /// Invoked when a skin theme has been changed.
        /// </summary>
        /// <param name="sender">
        /// The SkinManager instance.
        /// </param>
        /// <param name="e">
        /// The EventArgs instance offering information about the event.
        /// </param>
        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            // The skin icons are held statically on UpdateInfoListItem, so a theme change
            // refreshes them for every list at once.
            InitSkinResources();
        }

        /// <summary>
        /// Initializes the application icons depending on the current skin.
        /// </summary>
        private void InitSkinResources()
        {
            UpdateInfoListItem.InitSkinResources();
        }

        /// <summary>
        /// Gets or sets the ContextMenu containing the menu items used for 
        /// checking the filter type to display.
        /// </summary>
        public ContextMenu ListViewContextMenu { get; set; }

        /// <summary>
        /// Gets the collection of UpdateInfoListItem instances, each representing
        /// the details about an available update.
        /// </summary>
        public ObservableCollection<UpdateInfoListItem> Items { get; private set; }

        /// <summary>
        /// Gets the collection of selected UpdateInfoListItem instances, each
        /// representing the details about the selected update (if any).
        /// </summary>
        public ObservableCollection<UpdateInfoListItem> SelectedItems
        {
            get { return m_selectedItems; }
        }

        /// <summary>
        /// Gets or sets the UpdateInfoListItem instance being last hovered by 
        /// the user.
        /// </summary>
        UpdateInfoListItem PreviouseMouseOvereItem { get; set; }

        /// <summary>
        /// Invoked when the edition manager loads a new edition.
        /// </summary>
        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        /// <summary>
        /// Initializes the string resources to use.
        /// </summary>
        private void InitStringResources()
        {
            // Remove then Add replaces the entry; Add alone would throw because the key already
            // exists after the first call. Replacing the entry also notifies every DynamicResource
            // reference to pick up the new text.
            Resources.Remove("m_restrictedText");
            Resources.Add("m_restrictedText", Priteza.Framework.FrameworkStrings.RESTRICTED_MANUFACTURER);

            Resources.Remove("m_learnMore");
            Resources.Add("m_learnMore", Priteza.Framework.FrameworkStrings.LEARN_MORE);

            // The admin-privileges text is split at its first double quote. The part before the
            // quote is shown plain and the rest is shown bold. The rest drops the last character,
            // which the code takes to be the closing quote. For example, 'Run as "admin"' becomes
            // 'Run as ' and 'admin'.
            string text = Priteza.Framework.FrameworkStrings.TO_INSTALL_THIS_UPDATE_YOU_NEED_TO_HAVE_AN_ADMINISTRATOR_PRIVILEGES;
            string plainPart = text;
            string boldPart = string.Empty;
            // Without a quote the whole text stays plain and the bold run gets an empty string.
            // With a quote as the last character, the length works out to -1 and Substring throws.
            if (text.Contains("\""))
            {
                int index = text.IndexOf('"');
                plainPart = text.Substring(0, index);
                boldPart = text.Substring(index + 1, text.Length - index - 2);
            }

            Resources.Remove("m_adminPrivileges");
            Resources.Add("m_adminPrivileges", plainPart);

            Resources.Remove("m_adminPrivilegesBold");
            Resources.Add("m_adminPrivilegesBold", boldPart);
        }

        /// <summary>
        /// Fills the list with items.
        /// </summary>
        /// <param name="updateItems">
        /// The list of items to add.
        /// </param>
        /// <param name="showNoAvailableLabel">
        /// Indicate if 'No Items' label should be shown when list is empty.
        /// </param>
        public void Fill(
            ObservableCollection<UpdateInfoListItem> updateItems,
            bool showNoAvailableLabel)
        {
            // Items is set outside the dispatcher call. Other members read it right away, so it
            // reflects the new list even before the UI thread applies it.
            Items = updateItems; // The items that should be initialized too
            // Invoke is synchronous, so the caller waits until the UI is updated; calling Fill
            // from a background thread is allowed.
            Dispatcher.Invoke(() =>
            {
                m_DockPanelErorrs.Visibility = Visibility.Collapsed;
                m_labelNoElements.Visibility = Visibility.Collapsed;

                m_listViewMain.ItemsSource = Items;

                if (!showNoAvailableLabel)
                {
                    // The list is still bound at this point; only the empty-list label is
                    // suppressed.
                    return; // don't show no avalilable elements
                }

                // A null list counts as empty here, but members that iterate Items (selection,
                // keyboard) would throw on null.
                if (updateItems == null || updateItems.Count == 0)
                {
                    this.m_labelNoElements.Content =
                        Priteza.Framework.FrameworkStrings.NO_AVAILABLE_ITEMS;
                    this.m_labelNoElements.Visibility = Visibility.Visible;
                }
            });
        }

        /// <summary>
        /// Shows erorr messages on list items.
        /// </summary>
        /// <param name="text">
        /// The text of the message to show.
        /// </param>
        public void ShowErorrMessage(string text)
        {
            Dispatcher.Invoke(() =>
            {
                m_labelNoElements.Visibility = Visibility.Collapsed;
                m_TextBlockErorrs.Text = text;

                m_DockPanelErorrs.Visibility = Visibility.Visible;
                m_TextBlockErorrs.Visibility = Visibility.Visible;

                m_buttonRefresh.Visibility = Visibility.Visible;
                m_buttonRefresh.Content = Priteza.Framework.FrameworkStrings.REFRESH;

                // Unbinding hides the stale items behind the error panel. A later Fill rebinds
                // them and collapses the panel again.
                m_listViewMain.ItemsSource = null;
            });
        }

        /// <summary>
        /// Invoked when the user mouses move in the list view.
        /// </summary>
        /// <param name="sender">
        /// The list view instance.
        /// </param>
        /// <param name="e">
        /// The MouseEventArgs instance offering more about the event.
        /// </param>
        private void OnListView_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;
            if (lvi == null)
            {
                return;
            }

            UpdateInfoListItem infoItem = lvi.Content as UpdateInfoListItem;
            if (infoItem == null)
            {
                return;
            }

            // Remembered so that the MouseLeave handler can restore this item, since MouseLeave is
            // raised on the container and does not carry the item.
            PreviouseMouseOvereItem = infoItem;
            infoItem.Grayscale = false;

            if (!string.IsNullOrEmpty(infoItem.LinkToNewsInUpdate))
            {
                infoItem.ShowLinkToNewsInUpdate = true;
            }
        }

        /// <summary>
        /// Invoked when the user mouses leaves the list view.
        /// </summary>
        /// <param name="sender">
        /// The ListView instance.
        /// </param>
        /// <param name="e">
        /// The MouseEventArgs instance offering more about the event.
        /// </param>
        private void OnListView_MouseLeave(object sender, MouseEventArgs e)
        {
            if (PreviouseMouseOvereItem != null)
            {
                // Hovering always clears the grayscale effect. On leave it is restored only for
                // items that are not installed.
                PreviouseMouseOvereItem.Grayscale = PreviouseMouseOvereItem.NotInstalled;
                // A selected item keeps its news link visible after the mouse leaves, matching how
                // the selection code shows it.
                if (!PreviouseMouseOvereItem.IsSelectedItem)
                {
                    PreviouseMouseOvereItem.ShowLinkToNewsInUpdate = false;
                }
            }
        }

        /// <summary>
        /// Invoked when the user clicks anywhere on the control.
        /// </summary>
        /// <param name="sender">
        /// The element being clicked.
        /// </param>
        /// <param name="e">
        /// The MouseEventArgs instance offering more information about the 
        /// event.
        /// </param>
        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement frameWork = e.OriginalSource as FrameworkElement;
            if (frameWork == null)
            {
                return;
            }

            // The hit test starts from the clicked element's origin in list coordinates, so a
            // click on any nested part of the template still resolves to its ListViewItem.
            ListViewItem currentListViewItemItem = GetListViewItemClicked(
                frameWork, m_listViewMain);
            if (currentListViewItemItem == null)
            {
                return;
            }

            UpdateInfoListItem selectedItem = currentListViewItemItem.Content as UpdateInfoListItem;
            if (selectedItem == null)
            {
                return;
            }

            // Only the right-button state is passed on; any other button is treated like a left
            // click.
            SelectItems(selectedItem, e.RightButton == MouseButtonState.Pressed);
        }

        /// <summary>
        /// Selects the specified item.
        /// </summary>
        /// <param name="selectedItem">
        /// The UpdateInfoListItem instance to select.
        /// </param>
        /// <param name="pressedRightButton">
        /// True if the event was triggered by a right click, false otherwise.
        /// </param>
        private void SelectItems(UpdateInfoListItem selectedItem, bool pressedRightButton)
        {
            // Right-clicking inside an existing multi-selection keeps that selection, so a context
            // action applies to the whole group.
            if (pressedRightButton && m_selectedItems.Count > 1 &&
                m_selectedItems.Contains(selectedItem))
            {
                return; // No need to do anything
            }

            // Ctrl toggles membership of one item without touching the rest. SelectionChanged is
            // raised only on the single-select path, so Ctrl and Shift changes do not raise it.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // Add or Remove the eenty in selection
                if (m_selectedItems.Contains(selectedItem))
                {
                    m_selectedItems.Remove(selectedItem);
                    selectedItem.IsSelectedItem = false;
                }
                else
                {
                    if (!string.IsNullOrEmpty(selectedItem.LinkToNewsInUpdate))
                    {
                        selectedItem.ShowLinkToNewsInUpdate = true;
                    }
                    m_selectedItems.Add(selectedItem);
                    selectedItem.IsSelectedItem = true;
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                // Selected more items at the same time (begin > enddddddd)
                foreach (UpdateInfoListItem stale in m_selectedItems.Where(s => !Items.Contains(s)).ToList())
                {
                    m_selectedItems.Remove(stale);
                }
                if (m_selectedItems.Count > 0)
                {
                    // The range is taken from the lowest and highest indices currently selected,
                    // not from an anchor item. For example, with selections at 2 and 5 and a click
                    // at 7, indices 2 through 7 become selected.
                    int currentMinIndex = Items.IndexOf(m_selectedItems[0]);
                    int currentMaxIndex = Items.IndexOf(m_selectedItems[0]);

                    // Determinate the minIindex and maximusm
                    foreach (UpdateInfoListItem item in m_selectedItems)
                    {
                        int tempIndex = Items.IndexOf(item);
                        if (tempIndex < currentMinIndex)
                        {
                            currentMinIndex = tempIndex;
                        }
                        if (tempIndex > currentMaxIndex)
                        {
                            currentMaxIndex = tempIndex;
                        }
                    }

                    // Now selected the item relativated foew selection
                    int newItemIndex = Items.IndexOf(selectedItem);

                    if (newItemIndex > currentMaxIndex)
                    {
                        // We need to select added items
                        for (int i = currentMinIndex; i <= newItemIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                            {
                                m_selectedItems.Add(Items[i]);
                            }

                            Items[i].IsSelectedItem = true;
                            if (!string.IsNullOrEmpty(Items[i].LinkToNewsInUpdate))
                            {
                                Items[i].ShowLinkToNewsInUpdate = true;
                            }
                        }
                    }
                    else if (newItemIndex < currentMinIndex)
                    {
                        // We need to select items because we go in a backward direction
                        for (int i = newItemIndex; i < currentMaxIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                            {
                                m_selectedItems.Add(Items[i]);
                            }

                            Items[i].IsSelectedItem = true;
                            if (!string.IsNullOrEmpty(Items[i].LinkToNewsInUpdate))
                            {
                                Items[i].ShowLinkToNewsInUpdate = true;
                            }
                        }
                    }
                    else if (newItemIndex > currentMinIndex && newItemIndex < currentMaxIndex)
                    {
                        // We forward and backward in same time....
                        for (int i = currentMinIndex; i <= newItemIndex; i++)
                        {
                            if (!m_selectedItems.Contains(Items[i]))
                            {
                                m_selectedItems.Add(Items[i]);
                            }

                            Items[i].IsSelectedItem = true;
                            if (!string.IsNullOrEmpty(Items[i].LinkToNewsInUpdate))
                            {
                                Items[i].ShowLinkToNewsInUpdate = true;
                            }
                        }

                        for (int i = newItemIndex + 1; i <= currentMaxIndex; i++)
                        {
                            m_selectedItems.Remove(Items[i]);
                            Items[i].IsSelectedItem = false;
                            Items[i].ShowLinkToNewsInUpdate = false;
                        }
                    }
                }
                else
                {
                    // We add the first item
                    m_selectedItems.Add(selectedItem);
                    selectedItem.IsSelectedItem = true;
                    if (!string.IsNullOrEmpty(selectedItem.LinkToNewsInUpdate))
                    {
                        selectedItem.ShowLinkToNewsInUpdate = true;
                    }
                }
            }
            else
            {
                SelectSingleItem(selectedItem);
            }
        }

        /// <summary>
        /// This event is triggered when the user selects an update in the list.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;

        /// <summary>
        /// Selects the specified UpdateInfoListItem instance.
        /// </summary>
        /// <param name="selecteInfoListItem">
        /// The UpdateInfoListItem instance that should be selected.
        /// </param>
        private void SelectSingleItem(UpdateInfoListItem selecteInfoListItem)
        {
            if (selecteInfoListItem == null)
            {
                return;
            }

            // Clears flags on every item, not only on the tracked selection, so no item stays
            // highlighted even if it was flagged outside m_selectedItems.
            foreach (UpdateInfoListItem item in Items)
            {
                item.IsSelectedItem = false;
                item.ShowLinkToNewsInUpdate = false;
            }

            if (!string.IsNullOrEmpty(selecteInfoListItem.LinkToNewsInUpdate))
            {
                selecteInfoListItem.ShowLinkToNewsInUpdate = true;
            }
            selecteInfoListItem.IsSelectedItem = true;
            m_selectedItems.Clear();
            m_selectedItems.Add(selecteInfoListItem);
            // Raised only after the collection and flags are consistent, so handlers see the final
            // selection.
            if (SelectionChanged != null)
            {
                SelectionChanged(selecteInfoListItem);
            }
        }

        /// <summary>
        /// Selects all items in the list.
        /// </summary>
        public void SelectAllItems()
        {
            // Items must be set by Fill first; on null this throws. SelectionChanged is not raised
            // here.
            m_selectedItems.Clear();
            foreach (UpdateInfoListItem item in Items)
            {
                m_selectedItems.Add(item);
                if (!string.IsNullOrEmpty(item.LinkToNewsInUpdate))
                {
                    item.ShowLinkToNewsInUpdate = true;
                }
                item.IsSelectedItem = true;
            }
        }

        /// <summary>
        /// Invoked when the user right click an item in the list.
        /// </summary>
        /// <param name="sender">The item being clicked.</param>
        /// <param name="e">
        /// The MouseEventArgs instance offering more information about the 
        /// event.
        /// </param>
        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Invoked when the user checks the check box that should allow the 
        /// filtering of multiple available updates.
        /// </summary>
        /// <param name="sender">The check box being checked.</param>
        /// <param name="e">The RoutedEventArgs instance.</param>
        private void OnCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (CheckBoxChecked != null)
            {
                // These handlers act on the first selected item only and throw if nothing is
                // selected.
                CheckBoxChecked(m_selectedItems[0]);
            }
        }

        /// <summary>
        /// Invoked when the user clicks the downloading image.
        /// </summary>
        /// <param name="sender">The image clicked.</param>
        /// <param name="e">The MouseButtonEventArgs instance.</param>
        private void OnDownloadImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DownloadButtonClicked != null)
            {
                DownloadButtonClicked(m_selectedItems[0]);
            }
        }

        /// <summary>
        /// Gets the item in the list view that was clicked.
        /// </summary>
        /// <param name="sender">
        /// The UIElement that was clicked.
        /// </param>
        /// <param name="listView">
        /// The ListView instance.
        /// </param>
        /// <returns>
        /// The ListViewItem instance containing the UIElement that was clicked.
        /// </returns>
        private ListViewItem GetListViewItemClicked(
            UIElement sender,
            UIElement listView)
        {
            // Starting the hit test from the translated point, rather than using the sender
            // directly, finds whatever is topmost at that point in the list. The loop then climbs
            // the visual tree until it reaches a ListViewItem or the root, where it returns null.
            Point point = sender.TranslatePoint(new Point(0, 0), listView);
            DependencyObject sourceObject = listView.InputHitTest(point) as DependencyObject;

            while ((sourceObject != null) && !(sourceObject is ListViewItem))
            {
                sourceObject = VisualTreeHelper.GetParent(sourceObject);
            }

            return sourceObject as ListViewItem;
        }

        /// <summary>
        /// Invoked when the user clicks the progress bar.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The MouseButtonEventArgs instance offering more information about 
        /// the event.
        /// </param>
        private void OnProgressBar_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Invoked when the user clicks the X image.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The MouseButtonEventArgs instance offering more information about 
        /// the event.
        /// </param>
        private void OnCancelImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (CancelImageClicked != null)
            {
                CancelImageClicked(m_selectedItems[0]);
            }
        }

        /// <summary>
        /// Invoked when the user clicks an item in the list view.
        /// </summary>
        /// <param name="sender">
        /// The MenuItem instance that was clicked.
        /// </param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering more information about the 
        /// event.
        /// </param>
        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each WPF menu item carries its Windows Forms counterpart in Tag, and the click is
            // forwarded there. An item without such a Tag throws here.
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem =
                (e.OriginalSource as MenuItem).Tag as System.Windows.Forms.ToolStripMenuItem;
            toolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Invoked when the user clicks an item in the list view.
        /// </summary>
        /// <param name="sender">
        /// The MenuItem instance that was clicked.
        /// </param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering more information about the 
        /// event.
        /// </param>
        private void OnMenuItem_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked share this handler; the Windows Forms item's Checked state is
            // mirrored from IsChecked.
            MenuItem wpfMenuItem = e.OriginalSource as MenuItem;
            (wpfMenuItem.Tag as System.Windows.Forms.ToolStripMenuItem).Checked =
                (bool)wpfMenuItem.IsChecked;
        }

        /// <summary>
        /// Invoked when the user clicks the restart image.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The MouseButtonEventArgs instance offering more information about 
        /// the event.
        /// </param>
        private void OnRefreshImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (RefreshImageClicked != null)
            {
                RefreshImageClicked(m_selectedItems[0]);
            }
        }

        /// <summary>
        /// Invoked when a user presses a keyboard key on the ListView.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// The KeyEventArgs instance offering more information about the event.
        /// </param>
        private void OnViewMain_OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Invoked when a user presses a keyboard key on the ListView.
        /// </summary>
        /// <param name="e">
        /// The KeyEventArgs instance offering more information about the event.
        /// </param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Only the left Ctrl key triggers select-all here, unlike mouse selection, which
            // accepts either Ctrl. The key states are polled rather than read from e.Key, so every
            // key pressed while Ctrl+A is held repeats this.
            if (Items != null && Keyboard.IsKeyDown(Key.A) && Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                // The command for select all items
                m_selectedItems.Clear();
                foreach (UpdateInfoListItem item in Items)
                {
                    m_selectedItems.Add(item);
                    if (!string.IsNullOrEmpty(item.LinkToNewsInUpdate))
                    {
                        item.ShowLinkToNewsInUpdate = true;
                    }
                    item.IsSelectedItem = true;
                }
            }

            if (Keyboard.IsKeyDown(Key.Up) && m_selectedItems != null && m_selectedItems.Count > 0)
            {
                // Navigation moves from the most recently added selection entry, not from the
                // topmost one. It goes through SelectItems, so holding Ctrl or Shift extends the
                // selection instead of replacing it.
                UpdateInfoListItem selected = m_selectedItems[m_selectedItems.Count - 1];
                if (Items.Contains(selected))
                {
                    // Nothing happens at index 0. The Down branch likewise stops at the last item.
                    int newIndex = Items.IndexOf(selected) - 1;
                    if (newIndex >= 0)
                    {
                        SelectItems(Items[newIndex], false);
                    }
                }
            }

            if (Keyboard.IsKeyDown(Key.Down) && m_selectedItems != null && m_selectedItems.Count > 0)
            {
                // Selected item navigation
                UpdateInfoListItem selected = m_selectedItems[m_selectedItems.Count - 1];
                if (Items.Contains(selected))
                {
                    int newIndex = Items.IndexOf(selected) + 1;
                    if (Items.Count > newIndex)
                    {
                        SelectItems(Items[newIndex], false);
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the user presses the lock image.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The MouseButtonEventArgs instance offering more information about 
        /// the event.
        /// </param>
        private void OnLockImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (LockButtonClicked != null)
            {
                LockButtonClicked(m_selectedItems[0]);
            }
        }

        /// <summary>
        /// Invoked when the user clicks the refresh button.
        /// </summary>
        /// <param name="sender">
        /// The button that was clicked.
        /// </param>
        /// <param name="e">
        /// The RoutedEventHandler instance offering more information about the 
        /// event.
        /// </param>
        private void OnButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // The refresh button has no logic of its own; the host decides what refreshing means
            // through ClickButtonSettings.
            if (ClickButtonSettings != null)
                ClickButtonSettings(sender, e);
        }

        /// <summary>
        /// Indicates if button refresh is clicked.
        /// </summary>
        public event EventHandler ClickButtonSettings;
        public event EventHandler ShowItemInBrowser;

        /// <summary>
        /// Invoked when an item in the list of available updates is hovered.
        /// </summary>
        /// <param name="sender">
        /// The View instance displaying the available updates list.
        /// </param>
        /// <param name="e">
        /// The MouseEventArgs instancinf offering more information about the 
        /// event.
        /// </param>
        private void OnItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hard casts: the sender must be the template's Border and its DataContext an
            // UpdateInfoListItem, otherwise this throws.
            Border selectedItem = (Border)sender;
            UpdateInfoListItem attributes = (UpdateInfoListItem)selectedItem.DataContext;

            attributes.MouseOver(true);

            // While hovered, an installed item offers show-in-browser, and stopped or failed items
            // offer retry. MouseLeave puts back the matching resting action for each of these
            // states.
            if (attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.Installed)
            {
                attributes.SetShowInBrowserAction();
            }
            else if (attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownload ||
                attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorDownload ||
                attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorInstall ||
                attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownloadingTileMaps)
            {
                attributes.SetRefreshAction();
            }
        }

        /// <summary>
        /// Invoked when the user moves the mouse away from the item.
        /// </summary>
        /// <param name="sender">The item the mouse leaves.</param>
        /// <param name="e">
        /// The MouseEventArgs instance offering more information about the 
        /// event.
        /// </param>
        private void OnItem_MouseLeave(object sender, MouseEventArgs e)
        {
            Border selectedItem = (Border)sender;
            UpdateInfoListItem attributes = (UpdateInfoListItem)selectedItem.DataContext;

            attributes.MouseOver(false);
            // Each state swapped on MouseEnter is restored here. States left alone on enter are
            // left alone on leave.
            if (attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.Installed)
            {
                attributes.SetInstalledAction();
            }
            else if (attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownload ||
                     attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownloadingTileMaps)
            {
                attributes.SetStoppedAction();
            }
            else if (attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorDownload ||
                    attributes.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorInstall)
            {
                attributes.SetErrorAction();
            }
        }

        /// <summary>
        /// Invoked when the user clicks the image associated with an update - 
        /// to either download or install the update, depending on its 
        /// installation status.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering information about the event.
        /// </param>
        private void OnActionImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image selectedItem = (Image)sender;
            UpdateInfoListItem item = (UpdateInfoListItem)selectedItem.DataContext;

            // The same status-to-action mapping as ActionButton_Click, but without the read-only
            // mode check.
            if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.Installed)
            {
                // Listeners are notified before the browser opens. The operation is dispatched by
                // its signature string, so that text must match the registered operation exactly.
                ShowItemInBrowser?.Invoke(null, EventArgs.Empty);
                Priteza.Framework.Get.OperationManager.Execute(
                    "void MiroTo::ShowBrowserForItem(Form form, object updateItem)", null, item.SourceType);
            }
            else if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.Has_new_update ||
                     item.StatusType == UpdateInfoListItem.UpdateStatusTypes.Not_installed)
            {
                DownloadButtonClicked?.Invoke(item);
            }
            else if (item.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownload ||
                     item.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorDownload ||
                    item.StatusType == UpdateInfoListItem.UpdateStatusTypes.ErrorInstall ||
                    item.StatusType == UpdateInfoListItem.UpdateStatusTypes.StopDownloadingTileMaps)
            {
                RefreshImageClicked?.Invoke(item);
            }
            else if (item.StatusType ==
                UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart)
            {
                UpdateApplicationImageClicked?.Invoke(item);
            }
        }

        /// <summary>
        /// Invoked when the size of the text of an item in the list of available
        /// updates has changed.
        /// </summary>
        /// <param name="sender">The object that was clicked.</param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering information about the event.
        /// </param>
        private void OnTextBlockError_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock text = (TextBlock)sender;
            // The item may be null while the container is being recycled; the null-conditional
            // check below covers that case.
            UpdateInfoListItem item = text.DataContext as UpdateInfoListItem;
            // Measuring with unbounded space gives the untrimmed text width. If the actual width
            // is smaller, the message is being cut off by the ellipsis, and only then is a tooltip
            // with the full message shown.
            text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            if (text.ActualWidth < text.DesiredSize.Width &&
                !string.IsNullOrEmpty(item?.ErrorMessage))
            {
                ToolTipService.SetToolTip(text, item.ErrorMessage);
            }
            else
            {
                ToolTipService.SetToolTip(text, null);
            }
        }

        /// <summary>
        /// This event is triggered when the user clicks a hyperlink.
        /// </summary>
        public event HiperlinkClick HiperlinkClicked;

        /// <summary>
        /// Invoked when the user clicks a hyperlink.
        /// </summary>
        /// <param name="sender">The link that was clicked.</param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering more details about the event.
        /// </param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            FrameworkContentElement originalElement = e.OriginalSource as FrameworkContentElement;
            if (originalElement == null)
            {
                return;
            }

            // The Run or Hyperlink inherits the item as DataContext from its template. Items
            // without a link are ignored and the event keeps routing.
            UpdateInfoListItem selectedItem = originalElement.DataContext as UpdateInfoListItem;
            if (selectedItem == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(selectedItem.LinkToNewsInUpdate))
            {
                return;
            }

            HiperlinkClicked?.Invoke(selectedItem.LinkToNewsInUpdate);
            // Marked handled so that the click does not also reach the item's selection logic.
            e.Handled = true;
        }

        /// <summary>
        /// Selects the first item in the list of available updates.
        /// </summary>
        public void SelectFirstItem()
        {
            if (Items != null && Items.Count > 0)
            {
                SelectSingleItem(Items[0]);
            }
        }

        /// <summary>
        /// Invoked when the user clicks the action button.
        /// </summary>
        /// <param name="sender">
        /// The button that was clicked.
        /// </param>
        /// <param name="e">
        /// The RoutedEventArgs instance offering more information about the event.
        /// </param>
        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            var item = (UpdateInfoListItem)((FrameworkElement)sender).DataContext;
            // In read-only mode, download, install and retry are suppressed; only showing the item
            // in the browser remains. All other states do nothing.
            if (Priteza.Framework.Settings.CustomerEnvironmentHelper.
                ShowUpdatesManagerReadOnlyMode())
            {
                switch (item.StatusType)
                {
                    case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                    case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                    case UpdateInfoListItem.UpdateStatusTypes.Installed:
                        {
                            ShowItemInBrowser?.Invoke(null, EventArgs.Empty);
                            Priteza.Framework.Get.OperationManager.Execute(
                                "void MiroTo::ShowBrowserForItem(Form form, object updateItem)", null, item.SourceType);
                        }
                        break;
                }
                return;
            }

            // Each status maps to exactly one action. WaitingToProgramRestart hands off to the
            // host to restart and install, and statuses not listed are ignored.
            switch (item.StatusType)
            {
                case UpdateInfoListItem.UpdateStatusTypes.Installed:
                    {
                        ShowItemInBrowser?.Invoke(null, EventArgs.Empty);
                        Priteza.Framework.Get.OperationManager.Execute(
                            "void MiroTo::ShowBrowserForItem(Form form, object updateItem)", null, item.SourceType);
                    }
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.Has_new_update:
                case UpdateInfoListItem.UpdateStatusTypes.Not_installed:
                    {
                        DownloadButtonClicked?.Invoke(item);
                    }
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.StopDownload:
                case UpdateInfoListItem.UpdateStatusTypes.ErrorDownload:
                case UpdateInfoListItem.UpdateStatusTypes.ErrorInstall:
                case UpdateInfoListItem.UpdateStatusTypes.StopDownloadingTileMaps:
                    {
                        RefreshImageClicked?.Invoke(item);
                    }
                    break;
                case UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart:
                    {
                        UpdateApplicationImageClicked?.Invoke(item);
                    }
                    break;
            }
        }
    }
}
