using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel;
using Priteza.Datamodel.Output.PartList;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;

namespace WPFControls.Explorers.TilesExplorer
{
    public partial class TileListControl
    {
        #region Fields

        #region Private

        /// <summary>
        ///     Indicates if the event handlers are already attached
        /// </summary>
        private bool handlersAttached;

        /// <summary>
        ///     Every item selected
        /// </summary>
        private readonly List<(Tile, RegionAllocationTypes)> m_selectedTiles = new List<(Tile, RegionAllocationTypes)>();

        /// <summary>
        ///     Mouse relative position on the listView
        /// </summary>
        private Point m_initialPositionOfMouse;

        /// <summary>
        ///     Max size of image to be loaded. Images with size bigger than this size will
        ///     be resized to a smaller size for avoiding OutOfMemory errors
        /// </summary>
        private Size m_maxImageSize;

        #region ImprovedExplorers

        /// <summary>
        ///     List of current visible items
        /// </summary>
        private ObservableCollection<TileItem> m_tileItems;

        /// <summary>
        ///     List of tiles from every tile group
        /// </summary>
        private ObservableCollection<TileItem> m_allTileItems;

        #endregion

        #endregion
        
       

        #endregion

        #region Constructors

        public TileListControl()
        {
            InitializeComponent();

            // Watch out! m_tileItems cannnot be null when listview's ItemSource is assigned. Otherweise the virtualization gets broken
            m_tileItems = new ObservableCollection<TileItem>();
            // The list, context menu and empty label are scaled to cancel system DPI scaling,
            // which keeps the fixed row sizes in the template consistent.
            LayoutUtils.CompensateDpiScaling(this, m_listViewMain);
            ExplorerContextMenu = (ContextMenu) TryFindResource("m_contextMenu");
            LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu);

            LayoutUtils.CompensateDpiScaling(this, m_labelNoElements);

            InitStringResources();

            Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.DocumentManager.OnDocumentLoaded += DocumentManager_OnDocumentLoaded;

            // Dynamic language changed
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;

            // Thumbnails at or above this size in both dimensions are shrunk to 300x300 before
            // conversion. The web platform allows a larger source before shrinking.
            m_maxImageSize = new Size(2048, 2048);
            if (ApplicationPlatform.GetPlatform() == Platform.Web)
                m_maxImageSize = new Size(8192, 8192);
        }

        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();

            // Items are dropped before the rebuild so that labels and strings built under the
            // previous edition are not kept. The list is rebuilt only while the control is shown.
            CleanExplorer();
            if (IsVisible)
                RefreshExplorer();
        }

        private void InitStringResources()
        {
            m_labelNoElements.Content = FrameworkStrings.NO_TILES;
        }

        #endregion

        #region Properties

        #region Public

        ///// <summary>
        /////     Implementation of abstract method for subscribing to the framework events. Called by the MenuControllerBase
        ///// </summary>
        public override void SubscribeEvents()
        {
            // This flag stops a repeated SubscribeEvents call from attaching UpdateData twice,
            // which would rebuild the view twice per document change.
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateData;
                handlersAttached = true;
            }
        }

        ///// <summary>
        /////     Implementation of abstract method for unsubscribing from the framework events. Called by the
        /////     MenuControllerBase
        ///// </summary>
        public override void UnsubscribeEvents()
        {
            // The -= is skipped when the event has no subscribers at all. The flag is reset either
            // way, so the next SubscribeEvents call attaches again.
            if (ChangeManager.ModifyingDocumentEvent != null)
                ChangeManager.ModifyingDocumentEvent -= UpdateData;

            handlersAttached = false;
        }

        /// <summary>
        ///     Refreshes the list
        /// </summary>
        public override void RefreshExplorer()
        {
            base.RefreshExplorer();

            if (IsVisible)
                BuildView();
        }

        #endregion

        #region ImprovedExplorers

        private ObservableCollection<TileItem> TileItems
        {
            get { return m_tileItems; }
        }

        private ObservableCollection<TileItem> AllTileItems
        {
            get { return m_allTileItems; }
        }

        #endregion

        #endregion

        #region Others

        private void BuildView()
        {
            // Without a room, the previous items and thumbnails stay as they are.
            if (Room == null)
                return;

            // New tile items
            m_tileItems = new ObservableCollection<TileItem>();
            m_allTileItems = new ObservableCollection<TileItem>();

            // Parquet excluded
            var packetsInfo = (List<TilePacketInfo>) Get.OperationManager.Execute("List<TilePacketInfo> Output::TilePacketInfos()");
            foreach (var packetInfo in packetsInfo)
            {
                // Parquet is listed by other means, so it never appears in this explorer.
                if (packetInfo.Tile is Parquet)
                    continue;

                // Other tiles
                var newTileItem = new TileItem
                {
                    OrderNumber = packetInfo.TileOrderNumber,
                    Brand = packetInfo.Tile.Brand == null ? string.Empty : packetInfo.Tile.Brand.Name,
                    Series = packetInfo.Tile.Series == null ? string.Empty : packetInfo.Tile.Series.Name,
                    AmountToOrder = packetInfo.Amount.ToString(),
                    Unit = packetInfo.PriceUnitName,
                    SourceType = packetInfo.Tile
                };

                var image = TileImageManager.GetTileImage(newTileItem.SourceType, true);
                // Both width and height must reach the limit. A 4000x1000 image under the 2048
                // limit is kept at full size.
                if (image.Width >= m_maxImageSize.Width && image.Height >= m_maxImageSize.Height)
                    image = ImageUtil.ResizeImage(image, new System.Drawing.Size(300, 300), true);

                var imageSource = WpfImageUtils.ToImageSource(image);
                newTileItem.Thumbnail = imageSource;

                m_allTileItems.Add(newTileItem);
            }

            // From here on, the visible list and the full list are the same collection. Sort
            // reorders both, and only Search gives m_tileItems a separate filtered collection.
            m_tileItems = m_allTileItems;

            // Sort
            Sort(Get.PritezaSettings.CurrentUserSettings.DefaultTileSortingType);

            // Set items source of listview
            m_listViewMain.ItemsSource = m_tileItems;

            if (!m_tileItems.Any())
                ShowNoElements();
            else
                ShowList();
        }

        #endregion

        #region Show/Hide

        public override void ShowList()
        {
            base.ShowList();

            m_labelNoElements.Visibility = Visibility.Hidden;
        }

        public override void ShowNoElements()
        {
            base.ShowNoElements();

            m_labelNoElements.Visibility = Visibility.Visible;
        }

        #endregion
        
        /// <summary>
        ///     Updates the data when the loading task is finished
        /// </summary>
        private void UpdateData()
        {
            // A hidden control skips the rebuild. RefreshExplorer rebuilds the list when it is
            // shown again.
            if (!IsVisible || Room == null)
                return;

            BuildView();
        }

        /// <summary>
        ///     Gets the listview item that was clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="listView"></param>
        /// <returns></returns>
        private ListViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
        {
            // Translate to original coords
            var point = sender.TranslatePoint(new Point(0, 0), listView);

            // Find the element that was clicked
            var hit = listView.InputHitTest(point) as DependencyObject;
            // The hit element is usually a text block or border inside the row template, so the
            // search climbs the visual tree to the owning ListViewItem. It returns null when the
            // point lies outside any row.
            while (hit != null && !(hit is ListViewItem))
                hit = VisualTreeHelper.GetParent(hit);

            return hit as ListViewItem;
        }

        #region Event Handlers

        /// <summary>
        ///     Conserves the tile info selected for giving support to drag & drop operations
        /// </summary>
        private void OnViewMain_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Get the initial position
            m_initialPositionOfMouse = e.GetPosition(m_listViewMain);

            var listViewItemClicked = GetListViewItemClicked((FrameworkElement) e.OriginalSource, m_listViewMain);

            // Make sure we hit
            if (listViewItemClicked == null)
                return;

            var hit = listViewItemClicked.Content as TileItem;

            // Determine if we have hit a group of children
            
            if (e.RightButton == MouseButtonState.Pressed && m_selectedTiles.Count > 1 && m_selectedTiles.Contains((hit.SourceType, GetRegionType(hit))))
                return;
            
                    

            // Determine select type (single, control, shift)
            var controlKey = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            var shiftKey = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            // Add item
            if (controlKey)
            {
                UpdateSelectionFromTree(hit, true);
            }
            // Select element in range of items
            else if (shiftKey)
            {
                // Shift selects the inclusive range between the ListView's current SelectedIndex
                // and the clicked item, in either direction. For example, index 5 to a click on
                // index 2 selects 2, 3, 4 and 5.
                UpdateSelectionFromTree(GetElementsToSelect(m_listViewMain.SelectedIndex,hit));
            }
            // Single selection
            else
            {
                SelectSingleItem(hit);
            }
        }

        /// <summary>
        ///     Main selection algorithm for the tiles in list view
        /// </summary>
        /// <param name="selectedTile">object of the item clicket</param>
        /// <param name="multiSelection"></param>
        private void UpdateSelectionFromTree(TileItem selectedTile, bool multiSelection)
        {
            if (multiSelection)
            {
                // With Ctrl held, a click toggles the tile: it is removed if its (tile,
                // allocation) pair is already selected, and added otherwise.
                selectedTile.IsSelectedItem = !m_selectedTiles.Contains((selectedTile.SourceType, GetRegionType(selectedTile)));
                if (selectedTile.IsSelectedItem)
                    m_selectedTiles.Add((selectedTile.SourceType, GetRegionType(selectedTile)));
                else
                    m_selectedTiles.Remove((selectedTile.SourceType, GetRegionType(selectedTile)));
            }
            else
            {
                // Clear old selection
                m_selectedTiles.Clear();

                // Add newer
                m_selectedTiles.Add((selectedTile.SourceType, GetRegionType(selectedTile)));
                selectedTile.IsSelectedItem = true;
            }
        }

        private RegionAllocationTypes GetRegionType(TileItem item)
        {
            // A part number starting with "(*)" marks a tile allocated to the background. Every
            // other tile counts as frontal. Selection entries pair the tile with this type, so the
            // same tile can appear once per allocation.
            if (item.OrderNumber.StartsWith("(*)"))
                return RegionAllocationTypes.Background;

            return RegionAllocationTypes.Frontal;
        }

        private List<TileItem> GetElementsToSelect(int start, TileItem sel)
        {
            // The index is looked up in the visible list, so after a search the range covers
            // filtered positions only.
            var fin = m_tileItems.IndexOf(sel);
            var result = new List<TileItem>();

            if (start < 0)
                start = fin;
            var minV = Math.Min(start, fin);
            var maxV = Math.Max(start, fin);
            for (int i = minV; i <= maxV; i++)
                result.Add(m_tileItems[i]);

            return result;
        }

        private void UpdateSelectionFromTree(List<TileItem> selItems)
        {
            // Clear old selection
            m_selectedTiles.Clear();
            foreach (var item in m_tileItems)
                item.IsSelectedItem = false;

            foreach (var item in selItems)
            {
                m_selectedTiles.Add((item.SourceType, GetRegionType(item)));
                item.IsSelectedItem = true;
            }
        }

        private void DocumentManager_OnDocumentLoaded(object sender, EventArgs e)
        {   
            UpdateData();
        }

        private void CleanExplorer()
        {
            // Each item is disposed before the collection is cleared, so that item resources are
            // released. The full list is walked when it exists.
            foreach (var tile in m_allTileItems ?? m_tileItems)
                tile.Dispose();
            m_tileItems.Clear();
            if (m_allTileItems != null)
                m_allTileItems.Clear();
            m_selectedTiles.Clear();
            ClearContextMenuItems();
        }

        private void SelectSingleItem(TileItem sel)
        {
            if (sel == null)
                return;

            // All highlight flags are cleared first, because the range and Ctrl paths set flags
            // without clearing the others.
            foreach (var item in m_tileItems) 
                item.IsSelectedItem = false;

            sel.IsSelectedItem = true;

            // Clear old selection
            m_selectedTiles.Clear();

            // Add newer
            m_selectedTiles.Add((sel.SourceType, GetRegionType(sel)));

            // Select in top editor
            Get.TileSelector.SelectTileInCurrentMorkMode(sel.SourceType);            
        }

        /// <summary>
        ///     Event fired after popup menu item has been clicked
        /// </summary>
        private void OnMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = e.OriginalSource as MenuItem;
            // Each generated menu item carries its action in Tag: the wrapper's action, or an
            // EventHandler. Items with neither do nothing on click.
            var handler = menuItem.Tag as EventHandler;
            if (handler != null) handler(null, EventArgs.Empty);
            (menuItem.Tag as DralaVan.CommandAction)?.PerformClick();
        }

        /// <summary>
        ///     Event fired after right click mouse event in the item
        /// </summary>
        private void OnItemRightMouseClick(object sender, MouseButtonEventArgs e)
        {
            // Restart context menu
            ExplorerContextMenu = (ContextMenu) TryFindResource("m_contextMenu");

            // Make sure we have a valid information
            ClearContextMenuItems();

            // Generate context menu
            var allItems = new List<(Tile, RegionAllocationTypes)>();
            foreach (var item in m_tileItems)
                allItems.Add((item.SourceType, GetRegionType(item)));

            // The wrapper receives every listed tile as well as the selection, so actions can
            // apply to either set.
            var tileActionsWrapper = new TileActionsWrapper(allItems, m_selectedTiles ?? new List<(Tile, RegionAllocationTypes)>());

            tileActionsWrapper.CreateItems();
            AddItemsToContextMenu(tileActionsWrapper.GetItems());
            tileActionsWrapper = null;
        }

        /// <summary>
        ///     Drag Control class for the tile list view
        /// </summary>
        private void OnListView_MouseMove(object sender, MouseEventArgs e)
        {
            // For dragging with mouse, the left button must be pressed
            var pos = e.GetPosition(m_listViewMain);
            var diff = m_initialPositionOfMouse - pos;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Check that the unchecking process is not in making with a toggle box pressed
                if (e.OriginalSource is System.Windows.Controls.Primitives.ToggleButton)
                    return;

                // Make sure that the we just dragged 
                if (diff.Length < 20)
                    return;

                // Only the first selected tile is dragged, even when several are selected.
                if (m_selectedTiles.Count == 0)
                    return;

                // Inside a form, the raw Tile is the drag payload. Elsewhere it is wrapped in a
                // TileDragWrapper, so drop targets must expect the matching type.
                if (IsExplorerInForm)
                    DragDrop.DoDragDrop(m_listViewMain, m_selectedTiles[0].Item1, DragDropEffects.Link);
                else
                {
                    var tileDragWrapper = new TileDragWrapper(m_selectedTiles[0].Item1);
                    DragDrop.DoDragDrop(m_listViewMain, tileDragWrapper, DragDropEffects.Link);
                }
            }
        }

        private void OnListViewMain_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every visible tile, including one of each allocation type. Marking
            // the event handled keeps the ListView's own select-all from running.
            if (((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) && Keyboard.IsKeyDown(Key.A))
            {
                // Rellenar y seleccionar los elementos
                UpdateSelectionFromTree(new List<TileItem>(m_tileItems));
                e.Handled = true;
            }
        }

        #endregion

        #region Sort,Filter

        public void Sort(TileSortingTypes tag)
        {
            TileExplorerManager.Sort(m_tileItems, tag);
        }

        public void Search(string searchText)
        {
            // The full list is re-sorted with the user's default order before filtering, so the
            // search results keep that order regardless of any earlier Sort call.
            TileExplorerManager.Sort(m_allTileItems, Get.PritezaSettings.CurrentUserSettings.DefaultTileSortingType);
            m_tileItems = TileExplorerManager.Search(m_allTileItems, searchText);
            // The ListView is rebound because m_tileItems now refers to a different collection,
            // and the old binding would keep showing the previous one.
            m_listViewMain.ItemsSource = m_tileItems;
        }

        #endregion
    }
}
