/*
 * Shows one configurator column of tiles as a thumbnail list with a header button, and swaps that
 * list for a floating filter tree when the hosted filter button is toggled. InitControl must run
 * before the filter, selection or list-view members are used, because it creates TopButton and
 * FilterTreeControl. The filter tree reports its result through FilterChanged into tileList.
 * Returning to list view data-binds tileList, reselects the tile held in selectedTile and restarts
 * the background region calculation. A split container across the header lets the user drag the
 * control's right edge; the new width is reported through WidthChanged. The manualSelection flag
 * keeps selections made in code from raising TileChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using Priteza.MiroTo.BasketBrowser;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    /// <summary>
    /// A WinForms user control that combines a WinForms image list with WPF content: a button
    /// hosted in elementHost1 and a separate filter tree control that is placed in screen
    /// coordinates.
    /// </summary>
    public class TileSeriasTreeView : UserControl
    {
        /// <summary>
        /// Reads a window's style bits so the native vertical scrollbar of the inner list can be
        /// detected.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        private static extern int GetWindowLong(nint hWnd, int nIndex);

        /// <summary>
        /// Index passed to GetWindowLong to get the window style; WS_VSCROLL is the style bit
        /// tested in it.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_VSCROLL = 0x00200000;
        private const int WS_HSCROLL = 0x00100000;

        //needed to hide spliter leftand right edges
        bool presetingSplitterDistance = false;

        /// <summary>
        /// When false, the splitter is pushed to the full width so no drag strip is left, and
        /// SplitterMoved does nothing.
        /// </summary>
        bool allowSplitterMove = true;

        /// <summary>
        /// Null until InitControl runs, which is why the size handler checks it before use.
        /// </summary>
        TileSeriasButton TopButton;
        TileSeriasTreeViewControl FilterTreeControl;

        /// <summary>
        /// Set around selections made in code so that SelectedIndexChanged neither updates
        /// selectedTile nor raises TileChanged.
        /// </summary>
        bool manualSelection = false;

        /// <summary>
        /// Holds the tiles last reported by the filter tree; this is what DataBind shows when
        /// switching back to list view.
        /// </summary>
        List<Tile> tileList = new List<Tile>();

        //Used for preserving tile selected after reinitializing data
        uint selectedTile = 0;

        /// <summary>
        /// Kept so the header can be restored after SetRegionMappingText appends a timing to it.
        /// </summary>
        string headerText;

        /// <summary>
        /// The item that was selected when the mouse went down on empty space, so it can be
        /// reselected on mouse up.
        /// </summary>
        ImageListViewItem contextmenuSelectedItem;


        /// <summary>
        /// Both scrollbar panels take the system scrollbar width, so the fake panel covers exactly
        /// the strip a native scrollbar occupies. The two SizeChanged handlers run in the order
        /// they are added.
        /// </summary>
        public TileSeriasTreeView()
        {
            InitializeComponent();

           this.SizeChanged += TileSeriasTreeView_SizeChangedUpdateView;
           m_fakeScrollbarPanel.Width = SystemInformation.VerticalScrollBarWidth;
           m_scrollButtonPanel.Width = SystemInformation.VerticalScrollBarWidth;
           this.SizeChanged += TileSeriasTreeView_SizeChanged;
        }

        /// <summary>
        /// Every resize moves the splitter again, so the drag strip stays at the right edge.
        /// </summary>
        void TileSeriasTreeView_SizeChanged(object sender, EventArgs e)
        {
            PresetSplitterDistance();
        }

        /// <summary>
        /// Showing or hiding the splitter also repositions it at once for the current width.
        /// </summary>
        public void SetSpliterVisibility(bool visible)
        {
            allowSplitterMove = visible;

            PresetSplitterDistance();
        }

        /// <summary>
        /// The flag is raised while SplitterDistance is set here, so SplitterMoved treats the
        /// change as one made in code. With moving allowed, a 200 px wide control gets a distance
        /// of 200 minus the compensated 2 px, leaving that strip as the grab handle. When hidden,
        /// the distance equals the width, and Panel2 (minimum size 0) shrinks to nothing.
        /// </summary>
        void PresetSplitterDistance()
        {
            presetingSplitterDistance = true;
            if (allowSplitterMove)
            {
                mainSplitContainer.SplitterDistance = this.Width - DpiCompensateHelper.CompensateDpi(2);
            }
            else
            {
                mainSplitContainer.SplitterDistance = this.Width;
            }

            presetingSplitterDistance = false;
        }

        /// <summary>
        /// Only a user drag gets past the guard. The control's new width is the splitter position
        /// plus the 2 px strip: a drag to 150 gives 152 at 100% scaling. Listeners receive the
        /// width before it is applied. Setting Width then raises SizeChanged, which puts the strip
        /// back at the new edge.
        /// </summary>
        void mainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (presetingSplitterDistance || !allowSplitterMove)
                return;


            Cursor.Current = Cursors.Default;
            if (WidthChanged != null)
                WidthChanged(mainSplitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2), ConfiguratorColumnType);
            this.Width = mainSplitContainer.SplitterDistance + DpiCompensateHelper.CompensateDpi(2);
        }

        /// <summary>
        /// Within the last compensated 5 px of the container the cursor stays the default arrow;
        /// elsewhere during a drag it shows the split cursor.
        /// </summary>
        void mainSplitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            if (e.MouseCursorX > mainSplitContainer.Width - DpiCompensateHelper.CompensateDpi(5))
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                if(Cursor.Current != Cursors.VSplit)
                    Cursor.Current = Cursors.VSplit;
            }
        }

        /// <summary>
        /// True when the WS_VSCROLL bit is set in the window style.
        /// </summary>
        public static bool IsVerticalScrollBarVisible(nint Handle)
        {
            return (GetWindowLong(Handle, GWL_STYLE) & WS_VSCROLL) != 0;
        }

        public event WidthChangedHandler WidthChanged;

        /// <summary>
        /// In tree mode the list is hidden and the tree is laid out again for the new size;
        /// otherwise the list is shown.
        /// </summary>
        void TileSeriasTreeView_SizeChangedUpdateView(object sender, EventArgs e)
        {
            if (TopButton == null)
                return;


            if (TopButton.ShowTreeView)
            {
                m_imageListView.Visible = false;
                FilterTreeControl.UpdateTree();
                return;
            }

            m_imageListView.Visible = true;

        }

        /// <summary>
        /// Also wired to leaving the non-client area. The fake panel covers the native scrollbar
        /// only when that scrollbar exists and the cursor is truly outside the client area. Moving
        /// from the client area onto the scrollbar raises a leave while the cursor is still over
        /// the list.
        /// </summary>
        void m_imageListView_ListViewMouseLeave(object sender, EventArgs e)
        {
            if (!IsVerticalScrollBarVisible((sender as ListViewEx).Handle))
                return;

            if (MouseOverList())
                return;

            m_fakeScrollbarPanel.Visible = true;
        }
        bool MouseOverList()
        {
            // The cursor is converted to list coordinates and tested against the client rectangle,
            // which excludes the scrollbar.
            return m_imageListView.ClientRectangle.Contains(m_imageListView.PointToClient(Cursor.Position));
        }


        private void m_imageListView_ListViewMouseEnter(object sender, EventArgs e)
        {
            m_fakeScrollbarPanel.Visible = false;
        }

        /// <summary>
        /// The empty list passed to the skin manager is taken as-is; the hierarchy starting at this
        /// control is skinned.
        /// </summary>
        public void InitSkinResources()
        {
            mainSplitContainer.BackColor = ColorSchema.PanelBackgroundColor;
            m_buttonsPanel.BackColor = ColorSchema.PanelBackgroundColor;
            Priteza.Framework.Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
        }

        public void InitStringResources()
        {
            if (FilterTreeControl != null)
                FilterTreeControl.InitStringResources();
        }

        public event EventHandler TopButtonClick;

        void m_topButton_Click(object sender, EventArgs e)
        {
            if (TopButtonClick != null)
                TopButtonClick(this, new EventArgs());
        }

        /// <summary>
        /// When true, hovering the header shows a folder icon; the icon is cleared on mouse leave
        /// either way.
        /// </summary>
        public bool ShowBrowserIcon { get; set; }

        void m_topButton_MouseLeave(object sender, EventArgs e)
        {
            m_topButton.Icon = null;
            mainSplitContainer.BackColor = ColorSchema.PanelBackgroundColor;
        }

        void m_topButton_MouseEnter(object sender, EventArgs e)
        {
            if (ShowBrowserIcon)
            {
                m_topButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\openFolder_24.ico", 24);
            }
            mainSplitContainer.BackColor = ColorSchema.HeaderSeparatorColor;
        }

        /// <summary>
        /// The 256x256 image list size is replaced straight away by a DPI-compensated 200x200 item
        /// size. Zoom, selection and empty-space events are wired here rather than in
        /// InitializeComponent.
        /// </summary>
        public void InitControl()
        {
            TopButton = new TileSeriasButton();

            FilterTreeControl = new TileSeriasTreeViewControl();
            FilterTreeControl.FilterChanged += m_filterTreeControl_FilterChanged;
            FilterTreeControl.InitStringResources();

            TopButton.FilterButtonClick += m_topButton_FilterButtonClick;

            elementHost1.Child = TopButton;

            m_imageListView.BackColor = ColorSchema.ListViewBackColor;
            m_imageListView.ShowAdvancedScrollbar = true;
            m_imageListView.ViewMode = ImageListViewMode.JustificationThumbnails;
            m_imageListView.LargeImgList = new ImageList();
            m_imageListView.LargeImgList.ImageSize = new Size(256, 256);
            m_imageListView.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_imageListView.SmallImgList = new ImageList();
            m_imageListView.SmallImgList.ImageSize = new Size(20, 20);
            m_imageListView.InitStandardImages();

            m_imageListView.OverrideZoomingOnMouseWheel = true;
            m_imageListView.SelectedIndexChanged += m_imageListView_SelectedIndexChanged;
            m_imageListView.ZoomChanged += m_imageListView_ZoomChanged;
            m_imageListView.EmptySpaceMouseUp += m_imageListView_EmptySpaceMouseUp;
            m_imageListView.EmptySpaceMouseDown += m_imageListView_EmptySpaceMouseDown;

            

            m_imageListView.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(200, 200)));
            m_imageListView.ShowItemToolTip = true;
            m_imageListView.Sorted = SortOrder.Ascending;

            m_imageListView.ContextMenuStrip = m_contextMenu;
        }

        public event EventHandler CreateNewTileset;
        void m_menuItemCreateTileSet_Click(object sender, EventArgs e)
        {
            if (CreateNewTileset != null)
                CreateNewTileset(this, new EventArgs());
        }

        /// <summary>
        /// The zoomed image size is divided by the DPI ratio before saving, so the stored size is
        /// unscaled. At 150% scaling a 300x300 image is saved as 200x200, and LoadItemSize scales
        /// it back up.
        /// </summary>
        void m_imageListView_ZoomChanged()
        {
            double ratio = DpiCompensateHelper.CompensateDpi(1d);

            Size size = new Size((int)(m_imageListView.LargeImgList.ImageSize.Width / ratio), (int)(m_imageListView.LargeImgList.ImageSize.Height / ratio));

            ConfiguratorPropertyHelper.SetListItemSize(ConfiguratorColumnType, size);

            if (tileList == null)
                return;


            RefreshImageListView();
        }

        /// <summary>
        /// Selections made by the user update selectedTile, so the same tile can be reselected
        /// after the next rebind.
        /// </summary>
        void m_imageListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (manualSelection)
                return;

            Tile tile;

            if ((tile = (m_imageListView.SelectedItem?.Tag as Tile)) != null)
            {
                selectedTile = tile.TileID;

                if (TileChanged != null)
                    TileChanged(tile);
            }
        }
        /// <summary>
        /// Returns null when nothing is selected or the selected item carries no Tile.
        /// </summary>
        public Tile GetSelectedTile()
        {
            return m_imageListView.SelectedItem?.Tag as Tile;
        }

        public event TileChangedHandler TileChanged;

        public ConfiguratorColumns ConfiguratorColumnType { get; set; }

        /// <summary>
        /// Each item is labelled "format, colour", for example "30x60, White", or just the format
        /// when the colour name is empty. When the format is null and a colour exists, the label
        /// starts with ", ". Selection is restored quietly by tile ID after the rebuild. Region
        /// calculation starts only after the list has been filled.
        /// </summary>
        void DataBind(List<Tile> tiles)
        {
            m_imageListView.BeginUpdate();

            m_imageListView.Clear();

            m_imageListView.SetIconSpacing(15,  15);

            foreach (Tile tile in tiles)
            {
                string tileDescription = tile.Format?.Name;

                if (!string.IsNullOrEmpty(tile.TileColor?.Name))
                {
                    tileDescription += ", " + tile.TileColor?.Name;
                }
                TiledRegionListViewItem item = new TiledRegionListViewItem(tileDescription, tile);
                item.ToolTipText = tile.Brand?.Name + "/" + tile.Series?.Name;
                item.Tag = tile;
                m_imageListView.Items.Add(item);
            }
            m_imageListView.EndUpdate();

            m_imageListView.Refresh();

            manualSelection = true;

            foreach (ImageListViewItem item in m_imageListView.Items)
            {
                Tile tile = item.Tag as Tile;

                if (tile != null && tile.TileID == selectedTile)
                    m_imageListView.SetSelectedItem(item);
            }

            manualSelection = false;
            StartTiledRegionCalculation();
        }

        TileMapsListViewDownloader CurrentTileMapsListViewDownloader { get; set; }
        /// <summary>
        /// The previous downloader is stopped before a new one starts, so only one of them works on
        /// the list at a time.
        /// </summary>
        void StartTiledRegionCalculation()
        {
            if (CurrentTileMapsListViewDownloader != null)
                CurrentTileMapsListViewDownloader.Stop();

            CurrentTileMapsListViewDownloader = new TileMapsListViewDownloader();

            CurrentTileMapsListViewDownloader.StartDownloadAsync(m_imageListView);
        }

        /// <summary>
        /// Items are made square and as wide as the control minus the fake scrollbar and a
        /// compensated 20 px margin. For example, 200 − 17 − 20 gives 163 at 100% scaling. The
        /// result never drops below the compensated 20 px.
        /// </summary>
        public void UpdateItemSize()
        {
            m_fakeScrollbarPanel.BringToFront();
            int deltaSpace = DpiCompensateHelper.CompensateDpi(20);

            int itemSize = this.Width - m_fakeScrollbarPanel.Width - deltaSpace;

            if (itemSize < DpiCompensateHelper.CompensateDpi(20))
                itemSize = DpiCompensateHelper.CompensateDpi(20);

            Size size = new Size(itemSize, itemSize);

            m_imageListView.SetLargeImageSize(size);
            RefreshImageListView();

            if (IsVerticalScrollBarVisible(m_imageListView.InnerListViewHandle))
                m_fakeScrollbarPanel.Visible = !MouseOverList();
        }

        /// <summary>
        /// The saved per-column size is scaled for DPI. If none is saved, the basket browser
        /// setting is used, looked up by casting the column type to DatabaseTypes, and it is
        /// applied without DPI scaling. If both are empty, the current item size is kept.
        /// </summary>
        internal void LoadItemSize()
        {
            Size itemSize = DpiCompensateHelper.CompensateDpi(ConfiguratorPropertyHelper.GetListItemSize(ConfiguratorColumnType));

            if (itemSize.IsEmpty)
            {
                Dictionary<DatabaseTypes, BasketBrowserSettings> settings = SystemDialogController.Instance.BasketBrowserControl.MapDBSettings;
                if (settings.ContainsKey((DatabaseTypes)ConfiguratorColumnType))
                {
                    itemSize = settings[(DatabaseTypes)ConfiguratorColumnType].ListItemSize;
                }
            }

            if (!itemSize.IsEmpty)
            {
                m_imageListView.SetLargeImageSize(itemSize);
                RefreshImageListView();
            }

            if (IsVerticalScrollBarVisible(m_imageListView.InnerListViewHandle))
                m_fakeScrollbarPanel.Visible = !MouseOverList();
        }

        /// <summary>
        /// The items are copied, cleared and re-added so the list lays itself out again at the new
        /// image size. An empty list returns early. The selection is restored by its old index,
        /// with manualSelection set so TileChanged is not raised.
        /// </summary>
        public void RefreshImageListView()
        {
            ImageListViewItemCollection items = new ImageListViewItemCollection();

            items.AddRange(m_imageListView.Items);

            if (items == null || items.Count == 0)
            {
                return;
            }

            ImageListViewItem selItem = m_imageListView.SelectedItem;

            int selectedindex = m_imageListView.Items.IndexOf(selItem);

            m_imageListView.BeginUpdate();

            m_imageListView.Clear();

            m_imageListView.SetIconSpacing(15, 15);

            m_imageListView.Items.AddRange(items);
            m_imageListView.EndUpdate();

            m_imageListView.Refresh();

            if (selectedindex >= 0)
            {
                manualSelection = true;

                m_imageListView.SetSelectedIndex(selectedindex);
                manualSelection = false;
            }
        }

        /// <summary>
        /// When react is false, the selection is made quietly. selectedTile is stored even if no
        /// item matches, so a later DataBind can still select that tile.
        /// </summary>
        public void SetSelectedTile(uint tileID, bool react)
        {
            manualSelection = !react;

            selectedTile = tileID;

            foreach (ImageListViewItem item in m_imageListView.Items)
            {
                Tile tile = item.Tag as Tile;

                if (tile != null && tile.TileID == selectedTile)
                    m_imageListView.SetSelectedItem(item);
            }

            manualSelection = false;
        }

        /// <summary>
        /// The button's ShowTreeView state decides which way to switch. In tree mode the list is
        /// hidden and the header shows the count of filtered tiles. The tree is placed just below
        /// the button in screen coordinates, multiplied by the DPI scale into WPF units, and is
        /// made at least as wide as the filter panel. In list mode the tree is hidden and the list
        /// is rebuilt from tileList.
        /// </summary>
        void m_topButton_FilterButtonClick(object sender, EventArgs e)
        {
            if (TopButton.ShowTreeView)
            {
                m_imageListView.Visible = false;

                TopButton.SetButtonText(ControlsStrings.SHOW_TILES + " (" + tileList.Count + ")");
                FilterTreeControl.UpdateTree();

                m_fakeScrollbarPanel.Visible = false;

                m_imageListView.Location = new Point(0, DpiCompensateHelper.CompensateDpi(30));
                double dpiScaleX, dpiScaleY;
                LayoutUtils.GetDPIScale(out dpiScaleX, out dpiScaleY);

                if (FilterTreeControl.Visibility == System.Windows.Visibility.Hidden ||
                    FilterTreeControl.Visibility == System.Windows.Visibility.Collapsed)
                {
                    Point p = this.PointToScreen(new Point(0, elementHost1.Height + m_filterPanel.Location.Y));

                    FilterTreeControl.Left = p.X * dpiScaleX;
                    FilterTreeControl.Top = p.Y * dpiScaleY;
                    FilterTreeControl.Visibility = System.Windows.Visibility.Visible;
                }

                FilterTreeControl.Show();

                var treeViewWidth = FilterTreeControl.GetDesiredWidth();
                if (m_filterPanel.Width > treeViewWidth)
                    treeViewWidth = m_filterPanel.Width;

                FilterTreeControl.Width = treeViewWidth * dpiScaleX;
                FilterTreeControl.Height = (m_filterPanel.Height - elementHost1.Height) * dpiScaleX;

                return;
            }

            m_imageListView.Visible = true;
            FilterTreeControl.Visibility = System.Windows.Visibility.Hidden;

            DataBind(tileList);
            TopButton.SetButtonText(ControlsStrings.SHOW_FILTERS);

            if (IsVerticalScrollBarVisible(m_imageListView.InnerListViewHandle))
                m_fakeScrollbarPanel.Visible = true;
        }

        public event FilterChangedHandler FilterChanged;

        /// <summary>
        /// Stores the filtered tiles for the next rebind and refreshes the count on the button
        /// before telling listeners which column changed.
        /// </summary>
        void m_filterTreeControl_FilterChanged(List<Tile> retTiles)
        {
            tileList = retTiles;

            TopButton.SetButtonText(ControlsStrings.SHOW_TILES + " (" + tileList.Count + ")");

            if (FilterChanged != null)
                FilterChanged(ConfiguratorColumnType);
        }

        /// <summary>
        /// The tree is built for this column type with the given tile ID; the button then reads
        /// "show filters".
        /// </summary>
        public void BuildTree(uint tileID)
        {
            FilterTreeControl.BuildTreeView(ConfiguratorColumnType, tileID);
            TopButton.SetButtonText(ControlsStrings.SHOW_FILTERS);
        }

        public List<string> GetCheckedBrands()
        {
            return FilterTreeControl.GetCheckedBrands();
        }

        public List<string> GetCheckedSeries()
        {
            return FilterTreeControl.GetCheckedSeries();
        }

        public List<string> GetCheckedFormats()
        {
            return FilterTreeControl.GetCheckedFormats();
        }

        public List<string> GetCheckedColors()
        {
            return FilterTreeControl.GetCheckedColors();
        }

        public void FilterTile()
        {
            FilterTreeControl.FilterTile();
        }

        public void SetCheckedBrands(List<string> brands)
        {
            FilterTreeControl.SelectBrands(brands);
        }

        public void SetCheckedSeries(List<string> series)
        {
            FilterTreeControl.SelectSeries(series);
        }

        public void SetCheckedSeries(uint seriesID)
        {
            FilterTreeControl.SelectSeriesByID(seriesID);
        }

        public void SetCheckedFormats(List<string> formats)
        {
            FilterTreeControl.SelectFormats(formats);
        }

        public void SetCheckedColors(List<string> colors)
        {
            FilterTreeControl.SelectColors(colors);
        }
        /// <summary>
        /// The menu is attached to the WinForms header button, not to the hosted filter button.
        /// </summary>
        internal void EnableTextButtonContextMenu(ContextMenuStrip contextMenu)
        {
            m_topButton.ContextMenuStrip = contextMenu;
        }

        public bool ShowTreeView
        {
            get
            {
                return TopButton.ShowTreeView;
            }
        }

        /// <summary>
        /// Switches to the list in code: it sets the button state, hides the tree and rebuilds the
        /// list from tileList.
        /// </summary>
        public void ShowListView()
        {
            TopButton.ShowTreeView = false;
            FilterTreeControl.Visibility = System.Windows.Visibility.Hidden;
            m_imageListView.Visible = true;

            DataBind(tileList);
            TopButton.SetButtonText(ControlsStrings.SHOW_FILTERS);
        }

        public void SetHeaderText(string headerText)
        {
            this.headerText = headerText;
            m_topButton.Text = headerText;
        }

        /// <summary>
        /// Reselects the item remembered on mouse down, quietly, so a click on empty space leaves
        /// the earlier selection and raises no TileChanged.
        /// </summary>
        void m_imageListView_EmptySpaceMouseUp(object sender, EventArgs e)
        {
            if (contextmenuSelectedItem == null)
                return;

            manualSelection = true;

            m_imageListView.SetSelectedItem(contextmenuSelectedItem);

            manualSelection = false;
        }

        void m_imageListView_EmptySpaceMouseDown(object sender, EventArgs e)
        {

            contextmenuSelectedItem = m_imageListView.SelectedItem;
        }

        /// <summary>
        /// Order matters: the tree is built first, then series and format are checked and filtering
        /// runs, and only then is the list shown and the tile selected without raising TileChanged.
        /// </summary>
        public void SetTileWithFilter(Tile tile)
        {
            uint tileId = tile == null ? 0 : tile.TileID;
            BuildTree(tileId);
            SetCheckedSeries(tile.Series.SeriesID);
            SetCheckedFormats(new List<string> { tile.Format.Name });
            FilterTile();

            ShowListView();

            SetSelectedTile(tileId, false);
        }

        /// <summary>
        /// Appends the elapsed seconds rounded to two places: 1.2345 s gives "header (1.23)".
        /// </summary>
        internal void SetRegionMappingText(TimeSpan result)
        {
            m_topButton.Text = headerText + " (" + Math.Round(result.TotalSeconds, 2) + ")";
        }

        internal void SetDefaultHeaderText()
        {
            m_topButton.Text = headerText;
        }

        public event EventHandler DoubleClick;
        /// <summary>
        /// List double-clicks are forwarded with the image list, not this control, as sender.
        /// </summary>
        void m_imageListView_DoubleClick(object sender, EventArgs e)
        {
            DoubleClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private AdvancedPanel m_scrollButtonPanel;
        private AdvancedPanel m_buttonPanel;
        private AdvancedPanel m_topPanel;
        private ElementHost elementHost1;
        private AdvancedPanel m_buttonsPanel;
        private ImageListView m_imageListView;
        private AdvancedPanel m_filterPanel;
        private SplitContainer mainSplitContainer;
        private AdvancedButton m_topButton;
        private AdvancedPanel m_fakeScrollbarPanel;
        private ContextMenuStrip m_contextMenu;
        private ToolStripMenuItem m_menuItemCreateTileSet;

        /// <summary>
        /// The top panel holds the split container, whose Panel1 carries the header button and
        /// whose empty Panel2 acts as the drag strip. The filter panel fills the rest with the
        /// list, the fake scrollbar panel and the hosted button row. Both the list and the fake
        /// panel start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenu = new ContextMenuStrip(this.components);
            this.m_menuItemCreateTileSet = new AdvancedToolStripMenuItem();
            this.m_topPanel = new AdvancedPanel();
            this.m_buttonPanel = new AdvancedPanel();
            this.m_scrollButtonPanel = new AdvancedPanel();
            this.elementHost1 = new ElementHost();
            this.m_buttonsPanel = new AdvancedPanel();
            this.m_topButton = new AdvancedButton();
            this.m_fakeScrollbarPanel = new AdvancedPanel();
            this.m_filterPanel = new AdvancedPanel();
            this.m_imageListView = new ImageListView();
            this.mainSplitContainer = new SplitContainer();
            this.m_buttonPanel.SuspendLayout();
            this.m_topPanel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.m_filterPanel.SuspendLayout();
            ((ISupportInitialize)this.mainSplitContainer).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new ToolStripItem[] { this.m_menuItemCreateTileSet });
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new Size(171, 170);
            // 
            // m_menuItemCreateTileSet
            // 
            this.m_menuItemCreateTileSet.Name = "m_menuItemCreateTileSet";
            this.m_menuItemCreateTileSet.Size = new Size(170, 32);
            this.m_menuItemCreateTileSet.Text = "Create tilset";
            this.m_menuItemCreateTileSet.Click += new EventHandler(this.m_menuItemCreateTileSet_Click);
            // 
            // m_topPanel
            // 
            this.m_topPanel.Advanced3DBorder = false;
            this.m_topPanel.BackColorGradient = Color.White;
            this.m_topPanel.BottomBorder = false;
            this.m_topPanel.Controls.Add(this.mainSplitContainer);
            this.m_topPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_topPanel.Dock = DockStyle.Top;
            this.m_topPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_topPanel.IgnoreSkin = false;
            this.m_topPanel.IsCurrent = false;
            this.m_topPanel.Location = new Point(0, 0);
            this.m_topPanel.Name = "m_topPanel";
            this.m_topPanel.NeedPaintDeepness = false;
            this.m_topPanel.Size = new Size(200, 42);
            this.m_topPanel.TabIndex = 5;
            this.m_topPanel.TopBorder = false;
            this.m_topPanel.UseGradient = false;
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Advanced3DBorder = false;
            this.m_buttonPanel.BackColorGradient = Color.White;
            this.m_buttonPanel.BottomBorder = false;
            this.m_buttonPanel.Controls.Add(this.elementHost1);
            this.m_buttonPanel.Controls.Add(this.m_scrollButtonPanel);
            this.m_buttonPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonPanel.Dock = DockStyle.Top;
            this.m_buttonPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonPanel.IgnoreSkin = false;
            this.m_buttonPanel.IsCurrent = false;
            this.m_buttonPanel.Location = new Point(0, 32);
            this.m_buttonPanel.Name = "m_buttonPanel";
            this.m_buttonPanel.NeedPaintDeepness = false;
            this.m_buttonPanel.Size = new Size(200, 30);
            this.m_buttonPanel.TabIndex = 5;
            this.m_buttonPanel.TopBorder = false;
            this.m_buttonPanel.UseGradient = false;
            // 
            // m_scrollButtonPanel
            // 
            this.m_scrollButtonPanel.Advanced3DBorder = false;
            this.m_scrollButtonPanel.BackColorGradient = Color.White;
            this.m_scrollButtonPanel.BottomBorder = false;
            this.m_scrollButtonPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_scrollButtonPanel.Dock = DockStyle.Right;
            this.m_scrollButtonPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_scrollButtonPanel.IgnoreSkin = false;
            this.m_scrollButtonPanel.IsCurrent = false;
            this.m_scrollButtonPanel.Location = new Point(183, 0);
            this.m_scrollButtonPanel.Name = "m_scrollButtonPanel";
            this.m_scrollButtonPanel.NeedPaintDeepness = false;
            this.m_scrollButtonPanel.Size = new Size(17, 30);
            this.m_scrollButtonPanel.TabIndex = 5;
            this.m_scrollButtonPanel.TopBorder = false;
            this.m_scrollButtonPanel.UseGradient = false;
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Advanced3DBorder = false;
            this.m_buttonsPanel.BackColorGradient = Color.White;
            this.m_buttonsPanel.BottomBorder = false;
            this.m_buttonsPanel.Controls.Add(this.m_topButton);
            this.m_buttonsPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonsPanel.Dock = DockStyle.Top;
            this.m_buttonsPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonsPanel.IgnoreSkin = false;
            this.m_buttonsPanel.IsCurrent = false;
            this.m_buttonsPanel.Location = new Point(0, 0);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.NeedPaintDeepness = false;
            this.m_buttonsPanel.Size = new Size(200, 42);
            this.m_buttonsPanel.TabIndex = 5;
            this.m_buttonsPanel.TopBorder = false;
            this.m_buttonsPanel.UseGradient = false;
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Location = new Point(0, 0);
            this.mainSplitContainer.Name = "m_splitContainer";
            this.mainSplitContainer.Size = new Size(500, 42);
            this.mainSplitContainer.Panel1.Controls.Add(this.m_buttonsPanel);
            this.mainSplitContainer.Panel1.Name = "m_splitContainerPanel1";
            this.mainSplitContainer.Panel2.Name = "m_splitContainerPanel2";
            this.mainSplitContainer.Panel2MinSize = 0;
            this.mainSplitContainer.SplitterDistance = 300;
            this.mainSplitContainer.TabIndex = 2;
            this.mainSplitContainer.SplitterMoving += new SplitterCancelEventHandler(this.mainSplitContainer_SplitterMoving);
            this.mainSplitContainer.SplitterMoved += new SplitterEventHandler(this.mainSplitContainer_SplitterMoved);
            // 
            // m_topButton
            // 
            this.m_topButton.ActiveTextColor = false;
            this.m_topButton.AdvancedMode = false;
            this.m_topButton.AutoCheck = false;
            this.m_topButton.AutoScaleIcon = false;
            this.m_topButton.BackColor = Color.Transparent;
            this.m_topButton.BackColorGradient = Color.White;
            this.m_topButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_topButton.BorderStyleLeft = BorderStyles.None;
            this.m_topButton.BorderStyleRight = BorderStyles.None;
            this.m_topButton.BottomColorGradient = Color.Empty;
            this.m_topButton.Checked = false;
            this.m_topButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_topButton.Description = "";
            this.m_topButton.DisabledIcon = null;
            this.m_topButton.Dock = DockStyle.Top;
            this.m_topButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
            this.m_topButton.Icon = null;
            this.m_topButton.IconMouseDown = null;
            this.m_topButton.IconMouseOver = null;
            this.m_topButton.Id = null;
            this.m_topButton.IgnoreSkin = false;
            this.m_topButton.Location = new Point(0, 0);
            this.m_topButton.Name = "m_topButton";
            this.m_topButton.Orientation = Orientation.Horizontal;
            this.m_topButton.ShowDialogIndicator = false;
            this.m_topButton.ShowMenuIndicator = false;
            this.m_topButton.ShowSettingsIndicator = false;
            this.m_topButton.Size = new Size(200, 42);
            this.m_topButton.Style = ButtonStyles.Normal;
            this.m_topButton.TabIndex = 1;
            this.m_topButton.TextAlign = ContentAlignment.MiddleRight;
            this.m_topButton.TextAntiAlias = false;
            this.m_topButton.TextOffset = 0;
            this.m_topButton.UseOverline = false;
            this.m_topButton.UseRightLine = false;
            this.m_topButton.UseVisualStyleBackColor = true;
            this.m_topButton.MouseEnter += new EventHandler(this.m_topButton_MouseEnter);
            this.m_topButton.MouseLeave += new EventHandler(this.m_topButton_MouseLeave);
            this.m_topButton.Click += new EventHandler(this.m_topButton_Click);
            // 
            // m_filterPanel
            // 
            this.m_filterPanel.Advanced3DBorder = false;
            this.m_filterPanel.BackColorGradient = Color.White;
            this.m_filterPanel.BottomBorder = false;
            this.m_filterPanel.Controls.Add(this.m_fakeScrollbarPanel);
            this.m_filterPanel.Controls.Add(this.m_imageListView);
            this.m_filterPanel.Controls.Add(this.m_buttonPanel);
            this.m_filterPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_filterPanel.Dock = DockStyle.Fill;
            this.m_filterPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_filterPanel.IgnoreSkin = false;
            this.m_filterPanel.IsCurrent = false;
            this.m_filterPanel.Location = new Point(0, 42);
            this.m_filterPanel.Name = "m_mainPanel";
            this.m_filterPanel.NeedPaintDeepness = false;
            this.m_filterPanel.Size = new Size(200, 684);
            this.m_filterPanel.TabIndex = 6;
            this.m_filterPanel.TopBorder = false;
            this.m_filterPanel.UseGradient = false;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(200, 30);
            this.elementHost1.TabIndex = 6;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // m_imageListView
            // 
            this.m_imageListView.Alignment = ListViewAlignment.Top;
            this.m_imageListView.AllowColumnReorder = false;
            this.m_imageListView.AscendingSortedImg = null;
            this.m_imageListView.AutoFocusWhileDragItem = false;
            this.m_imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListView.CellSelectionColor = Color.FromArgb(235, 93, 11);
            this.m_imageListView.CorruptImg = null;
            this.m_imageListView.DescendingSortedImg = null;
            this.m_imageListView.Dock = DockStyle.Fill;
            this.m_imageListView.EditMode = false;
            this.m_imageListView.FullRowSelect = false;
            this.m_imageListView.HideSelectionAdvanced = true;
            this.m_imageListView.IsLastColumnFill = true;
            this.m_imageListView.LabelEdit = false;
            this.m_imageListView.LoadingImg = null;
            this.m_imageListView.Location = new Point(0, 62);
            this.m_imageListView.MultiSelect = false;
            this.m_imageListView.NAImg = null;
            this.m_imageListView.Name = "m_imageListView";
            this.m_imageListView.RowSelectionColor = Color.FromArgb(235, 235, 235);
            this.m_imageListView.ShowProgressBar = true;
            this.m_imageListView.Size = new Size(200, 684);
            this.m_imageListView.SizeImageOfBothMode = new Size(60, 60);
            this.m_imageListView.Sorted = SortOrder.None;
            this.m_imageListView.SortedColumn = -1;
            this.m_imageListView.Sorting = SortOrder.None;
            this.m_imageListView.TabIndex = 1;
            this.m_imageListView.ViewMode = ImageListViewMode.JustificationThumbnails;
            this.m_imageListView.Visible = false;
            this.m_imageListView.ListViewMouseLeave += new EventHandler(this.m_imageListView_ListViewMouseLeave);
            this.m_imageListView.ListViewMouseEnter += new EventHandler(this.m_imageListView_ListViewMouseEnter);
            this.m_imageListView.ListViewNCAreaMouseLeave += new EventHandler(this.m_imageListView_ListViewMouseLeave);
            this.m_imageListView.DoubleClick += new EventHandler(this.m_imageListView_DoubleClick);
            // 
            // m_fakeScrollbarPanel
            // 
            this.m_fakeScrollbarPanel.Advanced3DBorder = false;
            this.m_fakeScrollbarPanel.BackColorGradient = Color.White;
            this.m_fakeScrollbarPanel.BottomBorder = false;
            this.m_fakeScrollbarPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_fakeScrollbarPanel.Dock = DockStyle.Right;
            this.m_fakeScrollbarPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_fakeScrollbarPanel.IgnoreSkin = false;
            this.m_fakeScrollbarPanel.IsCurrent = false;
            this.m_fakeScrollbarPanel.Location = new Point(162, 0);
            this.m_fakeScrollbarPanel.Name = "m_fakeScrollbarPanel";
            this.m_fakeScrollbarPanel.NeedPaintDeepness = false;
            this.m_fakeScrollbarPanel.Size = new Size(38, 684);
            this.m_fakeScrollbarPanel.TabIndex = 2;
            this.m_fakeScrollbarPanel.TopBorder = false;
            this.m_fakeScrollbarPanel.UseGradient = false;
            this.m_fakeScrollbarPanel.Visible = false;
            // 
            // TileSeriasTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_filterPanel);
            this.Controls.Add(this.m_topPanel);
            this.Name = "TileSeriasTreeView";
            this.Size = new Size(200, 522);
            this.m_topPanel.ResumeLayout(false);
            this.m_buttonPanel.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.m_filterPanel.ResumeLayout(false);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.mainSplitContainer).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raised with the column whose filter result changed.
        /// </summary>
        public delegate void FilterChangedHandler(ConfiguratorColumns column);
        public delegate void TileChangedHandler(Tile tile);
        /// <summary>
        /// Carries the new control width in pixels and the column it belongs to.
        /// </summary>
        public delegate void WidthChangedHandler(int width, ConfiguratorColumns databaseType);
    }
}
