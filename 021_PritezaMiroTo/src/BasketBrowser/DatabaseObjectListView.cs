using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser.FilterControls;
using Priteza.MiroTo.SelectionBasket;
using Priteza.Framework.Document;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// User control to display a list of database objects in Image list view for various types of Sanitary values like selection of tiles.
    /// Main functionality involves displaying the list, searching, basic filter and specialised filters(advanced filter).
    /// </summary>
    public partial class DatabaseObjectListView : UserControl
    {
        private CustomGridViewColumn DataGridViewColumn;
        private CancellationTokenSource PossibleLayoutParametersUpdateCancellationTokenSource = null;
        private Thread LayoutFiltersThread;
        private bool m_isHandleCreated = false;
        private List<IDatabaseObject> m_CurrentPageObjects;
        private List<ToolStripItem> m_MenuItemsList1;
        private ToolStripItem m_QrBasketMenuItem;
        private ToolStripItem m_AdditionalMenuItem;
        private List<ToolStripItem> m_MenuItemsList2;
        private List<ToolStripItem> m_MenuItemsList3;
        private List<ToolStripItem> m_MenuItemsList4;
        private ToolStripMenuItem m_MenuItem1;
        private ToolStripMenuItem m_MenuItem2;
        private ToolStripMenuItem m_MenuItem3;
        private List<ToolStripItem> m_MenuItemsList5;
        private List<ToolStripItem> m_MenuItemsList6;
        private ToolStripMenuItem m_MenuItem4;
        private List<ToolStripItem> m_MenuItemsList7;
        private ToolStripMenuItem m_MenuItem5;
        private ToolStripMenuItem m_MenuItem6;
        private ToolStripMenuItem m_MenuItem7;
        private ToolStripMenuItem m_MenuItem8;
        private ToolStripMenuItem m_MenuItem9;
        private ToolStripMenuItem m_MenuItem10;
        private ToolStripMenuItem m_MenuItem11;
        private ToolStripMenuItem m_MenuItem12;
        private ToolStripMenuItem m_MenuItem13;
        private ToolStripMenuItem m_MenuItem14;
        private ToolStripMenuItem m_MenuItem15;
        private ToolStripMenuItem m_MenuItem16;
        private List<ToolStripItem> m_MenuItemsList8;
        private UserControl m_HelperPanelHost;
        private AdditionalFilterPanel m_AdditionalFilterPanel;
        private FiltersControl m_FiltersControl;
        private IContainer components;
        protected AdvancedLabel labelInfo;
        protected ImageListView imageListView;
        private AdvancedPanel panelToolBar;
        private AdvancedButton buttonZoomOut;
        private AdvancedButton buttonShowCaptions;
        private AdvancedButton buttonResetZoom;
        private AdvancedButton buttonZoomIn;
        private SearchObjectTextBoxControl searchTextBox;
        private PageControl pageControl;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem menuItemProportionalThumbs;
        private ToolStripMenuItem menuItemShowInfoSymbols;
        private ToolStripMenuItem menuItemAddToBasket;
        private ToolStripMenuItem menuItemAddToFavorites;
        private ToolStripMenuItem menuItemRemoveFromFavorites;
        private ToolStripMenuItem menuItemShowInBrowser;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem menuItemProperties;
        private ToolStripMenuItem menuItemDelete;
        private AdvancedPanel panelFilters;
        private AdvancedButton buttonFilters;
        private List<ToolStripItem> m_environmentMenuItems;
        private Framework.UI.AdvancedToolStripMenuItem m_menuItemEnvironmentDelete;
        private List<ToolStripItem> m_projectMenuItems;
        private Framework.UI.AdvancedToolStripMenuItem m_menuItemProjectCopy;
        private Framework.UI.AdvancedToolStripMenuItem m_menuItemProjectPaste;
        private Framework.UI.AdvancedToolStripMenuItem m_projectInfoMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectImportFromArchiveMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectExportMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectExportAndSendMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectPublishMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectMarkAsReadonlyMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectDeleteMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectRenameMenuItem;
        private Framework.UI.AdvancedToolStripMenuItem m_projectCreateSanitaryLayoutsMenuItem;
        private List<ToolStripItem> m_projectMediaMenuItems;
        private Framework.UI.AdvancedToolStripMenuItem m_publishItem;

        /// <summary>
        /// Per database type: whether the list shows big previews (toggled from the toolbar).
        /// </summary>
        private Dictionary<DatabaseTypes, bool> m_bigPreviewByDatabaseType = new Dictionary<DatabaseTypes, bool>();

        /// <summary>
        /// Set by SetBothViewMode for the next UpdateViewMode only.
        /// </summary>
        private bool m_bothViewModeRequested;

        /// <summary>
        /// Projects in the subfolders of the current project brand, cached until the next page rebuild.
        /// </summary>
        private List<IDatabaseObject> m_recentParentProjects;

        /// <summary>
        /// List view item size for each type of database.
        /// </summary>
        readonly Dictionary<DatabaseTypes, Size> _mapDatabaseTypeToListViewSize = new Dictionary<DatabaseTypes, Size>();

        /// <summary>
        /// State for each database type if filters are loaded for the type.
        /// </summary>
        Dictionary<DatabaseTypes, bool> FiltersAreLoadedDictionary = new Dictionary<DatabaseTypes, bool>();

        /// <summary>
        /// Whether a different object is selected in list view.
        /// Whether side browser should react to SelectedIndexChanged event from ListView.
        /// </summary>
        public bool ReactOnSelectedIndexChanged { get; set; } = true;

        /// <summary>
        /// Side Browser mode will enable/disable List View toolbar,filter panel
        /// </summary>
        public bool SideBrowserMode { get; set; } = true;

        /// <summary>
        /// Option to disable default mouse handlers.
        /// </summary>
        public bool ReactOnMouseClick { get; set; } = true;

        SelectionBasketEventProcessor _selectionBasketEventProcessor = new SelectionBasketEventProcessor();

        CustomerInfo _customerInfo = new CustomerInfo();
        private SideBrowserHelperPanelsController _sideBrowserHelperPanelsController = new SideBrowserHelperPanelsController();

        public DatabaseObjectListView()
        {
            InitializeComponent();
            searchTextBox.TextChanged += new EventHandler(SearchObjects);
            searchTextBox.KeyUp += new KeyEventHandler(SearchObjectsInListView);
            labelInfo.Font = Get.SkinManager.GetDefaultFont(10f, FontStyle.Regular);
        }

        public void InitControl(bool initPanels = true)
        {
            panelToolBar.BackColor = ColorSchema.PanelBackgroundColor;
            imageListView.BackColor = ColorSchema.ListViewBackColor;
            imageListView.AutoFocusWhileDragItem = true;
            imageListView.EnableAdvancedScrollbar = true;

            if (initPanels == false)
            {
                imageListView.ShowAdvancedScrollbar = true;
            }

            imageListView.ViewMode = ImageListViewMode.LargeIcons;
            imageListView.LargeImgList = new ImageList() { ImageSize = new Size(256, 256) };

            var scaledSize = new Size(100, 100);
            imageListView.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(scaledSize));
            imageListView.SetBothModeImageSize(DpiCompensateHelper.CompensateDpi(scaledSize));

            imageListView.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            imageListView.SmallImgList = new ImageList() { ImageSize = new Size(20, 20) };
            imageListView.DragOver += onDragOver;

            imageListView.InitStandardImages();
            imageListView.ImagesLoaded += new EventHandler(OnListViewObjectsImagesLoaded);
            imageListView.Sorted = SortOrder.Ascending;
            imageListView.ShowItemToolTip = true;
            imageListView.UseActiveControlColorForSelectedCell = false;

            imageListView.ShowItemText = false;

            imageListView.SetRowHeadersVisibility(false);
            imageListView.SetColumnHeadersVisibility(false);

            DataGridViewColumn = new CustomGridViewColumn(new BaseGridViewCell());

            imageListView.SetDataGridViewColumns(new List<DataGridViewColumn> { DataGridViewColumn }, true);

            if (initPanels)
            {
                ApplySkin();
            }

            buttonFilters.Checked = ModuleProperties.Instance.ShowSideBrowserFiltersPanel;

            InitializeLocalization();
            if (initPanels)
            {
                _sideBrowserHelperPanelsController.InitPanels(this);
            }

            ContextMenuRenderer.SetContextMenuStyle(contextMenuStrip);

            Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
            LightsTemplatesDatabaseManager.DataChanged += OnLightsTemplatesDatabaseManagerDataChanged;
            TileDatabaseManager.FavouritesChanged += OnTileDatabaseManagerFavouritesChanged;
            SaniDatabaseManager.FavouritesChanged += OnSaniDatabaseManagerFavouritesChanged;
            Get.UIManager.ChangeLanguageEvent += OnUICommandsFactoryChangeLanguageEvent;
            panelFilters.TopBorder = true;
            panelFilters.Padding = new Padding(0, DpiCompensateHelper.CompensateDpi(2), 0, 0);
            panelToolBar.BottomBorder = true;

            //Register general Layout manager event
            Get.SaniSelector.LayoutManager.PossibleLayoutParametersChanged += LayoutManager_PossibleLayoutParametersChanged;
            Get.SaniSelector.LayoutManager.GeneratedNewLayoutEvent += LayoutManager_GeneratedNewLayoutEvent;
            Get.SaniSelector.LayoutManager.OnFullUpdate += LayoutManager_OnFullUpdate;
            Get.SaniSelector.LayoutManager.OnCancelGeneratingLayout += LayoutManager_OnCancelGeneratingLayout;
            _sideBrowserHelperPanelsController.AdditionalFilterChanged += OnAdditionalFilterChanged;
        }

        private void LayoutManager_OnCancelGeneratingLayout(object sender, EventArgs e)
        {
            PossibleLayoutParametersUpdateCancellationTokenSource?.Cancel();
        }

        private void LayoutManager_OnFullUpdate()
        {
            RunSaniLayoutUpdate();
        }

        private void LayoutManager_GeneratedNewLayoutEvent(LayoutParameters obj)
        {
            // Layout updates only matter while the sanitary layouts catalog is shown. This check
            // runs before marshalling, so other catalogs never block on the UI thread.
            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.SanitairLayouts)
            {
                return;
            }

            // The layout manager can raise this event from a worker thread. The call is marshalled
            // so that list items and previews are only touched on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<LayoutParameters>(LayoutManager_GeneratedNewLayoutEvent), obj);
                return;
            }

            // With no possible layouts there is no slot to update. Without this return, the index
            // below would become -1.
            if (Get.SaniSelector.LayoutManager.PossibleLayoutParameters.Count == 0)
            {
                return;
            }

            // The new layout goes into the last possible-layout slot. That slot is at position
            // Count, 1-based. If the list starts with a current-room entry, everything shifts down
            // by one. For example, 3 possible layouts plus a current-room first item gives slot 4,
            // which is item index 3.
            int indexPrv = Get.SaniSelector.LayoutManager.PossibleLayoutParameters.Count;
            if (imageListView.Items.Count > 0 && imageListView.Items[0].Tag is SanitaryLayoutDatabaseObject layoutFirtsObject && layoutFirtsObject.IsCurrentRoomLayout)
            {
                indexPrv++;
            }

            // If the list has not yet been filled up to that slot, the event is dropped rather
            // than indexing out of range.
            if (imageListView.Items.Count < indexPrv)
            {
                return;
            }

            var layoutSelectedIndex = imageListView.Items[indexPrv - 1];

            // Items that are not layout objects are left untouched.
            if (!(layoutSelectedIndex.Tag is SanitaryLayoutDatabaseObject layoutSelected))
            {
                return;
            }

            layoutSelected.Layout = obj;
            // The preview is regenerated from the current room and the new layout, so the
            // thumbnail matches the assigned layout.
            layoutSelected.Preview = SaniFastThumbManager.GenerateLayoutThumbnail(Get.CurRoom, obj, (SizeF)GetItemSize());

            // Only the one item is refreshed, which avoids repopulating the whole page.
            imageListView.RefreshSingleItem(imageListView.Items[indexPrv - 1], false, false);
            imageListView.Invalidate();
        }

        private void LayoutManager_PossibleLayoutParametersChanged()
        {
            // Same catalog guard as for generated layouts: only the sanitary layouts view reacts.
            // The check runs before Invoke.
            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.SanitairLayouts)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(LayoutManager_PossibleLayoutParametersChanged));
                return;
            }

            // The list is rebuilt only when the number of possible layouts differs from the number
            // of shown items. An equal count leaves the view as it is.
            if (Get.SaniSelector.LayoutManager.PossibleLayoutParameters.Count != imageListView.Items.Count)
            {
                this.SuspendLayout();
                int indexPrv = -1;
                // The selected position is remembered before the rebuild, because
                // UpdateListViewItems replaces the items.
                if (imageListView.SelectedItem != null)
                {
                    indexPrv = imageListView.Items.IndexOf(imageListView.SelectedItem);
                }

                UpdateListViewItems();

                if (indexPrv != -1)
                {
                    // Selection is restored by index with ReactOnSelectedIndexChanged switched
                    // off, so restoring it is not treated as a user choice. The flag is set back
                    // to true afterwards.
                    ReactOnSelectedIndexChanged = false;
                    imageListView.SetSelectedIndex(indexPrv);
                    ReactOnSelectedIndexChanged = true;
                }

                this.ResumeLayout();
            }
        }

        public Room RoomCopy { get; set; }

        public bool RunSaniLayoutUpdate()
        {
            // Each of the following guards returns false, meaning no background calculation was
            // started. The guards are: no room, updates disabled by the layout manager, the
            // control is hidden, a different catalog is shown, or no full update is needed.
            if (Get.CurRoom == null)
            {
                return false;
            }

            if (Get.SaniSelector.LayoutManager.UpdateSideBrowserListView == false)
            {
                return false;
            }

            if (this.Visible == false)
            {
                return false;
            }

            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.SanitairLayouts)
            {
                return false;
            }

            // A changed room forces a full update even if none was pending.
            if (Get.SaniSelector.LayoutManager.IsRoomChanged(Get.CurRoom))
            {
                Get.SaniSelector.LayoutManager.SetNeedFullUpdateSilent(true, true);
            }

            if (Get.SaniSelector.LayoutManager.NeedFullUpdate == false)
            {
                return false;
            }

            Get.OperationManager.Execute("void RoomEditor::SetCurrentSanitarySet()");

            // FillEmptyItems is switched on only around this refill, then switched off again, so
            // other fills of the layout manager are unaffected.
            SanitaryLayoutDatabaseManager.FillEmptyItems = true;
            this.SuspendLayout();
            UpdateListViewItems();
            this.ResumeLayout();
            SanitaryLayoutDatabaseManager.FillEmptyItems = false;

            var databases = Get.SaniSelector.LayoutManager.GetSaniSetManufacturer();

            // Any calculation still running is cancelled before a new token source replaces it.
            // Otherwise two calculators could run for the same list.
            PossibleLayoutParametersUpdateCancellationTokenSource?.Cancel();
            LayoutCalculator.MaxCount = 0;
            PossibleLayoutParametersUpdateCancellationTokenSource = new CancellationTokenSource();

            // The thread captures this token source locally. A later call that replaces the field
            // cancels this run through the source it cancels, rather than through the new one.
            var ct = PossibleLayoutParametersUpdateCancellationTokenSource;

            // RoomCopy, when set, takes precedence over the current room as the calculation input.
            var currentRoom = RoomCopy;
            if (currentRoom == null)
            {
                currentRoom = Get.CurRoom;
            }

            // The layout calculation runs on a separate thread so the UI stays responsive. Results
            // come back through the layout manager events handled above.
            new Thread(delegate ()
            {
                try
                {
#if OTHER_VERSION // another version's layout calculator API; this version's layout manager generates the variants and applies the first itself
                    LayoutCalculator calculator = Get.SaniSelector.LayoutManager.GetLayoutCalculator(databases);

                    // A null calculator means there is nothing to calculate for these databases.
                    if (calculator == null)
                    {
                        return;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }

                    // A 50 ms polling timer watches for the calculator to finish. Once calculated,
                    // it clears the full-update flag, requests the most likely layout, and
                    // disables itself so this happens once per run.
                    System.Timers.Timer timer = null;
                    timer = new System.Timers.Timer();
                    timer.AutoReset = true;
                    timer.Interval = 50;
                    timer.Elapsed += delegate (Object s, System.Timers.ElapsedEventArgs args)
                    {
                        if (calculator != null && calculator.Calculated)
                        {
                            Get.SaniSelector.LayoutManager.SetNeedFullUpdateSilent(false, false);
                            Get.SaniSelector.LayoutManager.GenerateNewMostLikelyLayoutDelayedNonBlocking();
                            timer.Enabled = false;
                        }
                    };
                    timer.Enabled = true;

                    calculator.InpLayoutPathFull = "";
                    // GenerateLayoutsMaxCountNonBlocking returns without waiting. Completion is
                    // detected by the timer above, not by this call.
                    calculator.GenerateLayoutsMaxCountNonBlocking(currentRoom, false, ct.Token);
#else
                    Get.SaniSelector.LayoutManager.ForcedUpdate(currentRoom, ct);
#endif
                }
                catch (OperationCanceledException)
                {
                    // Nothing special. Just to prevent unhandled exception.
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("DatabaseObjectListView::RunSaniLayoutUpdate()", ex);
                }
            }).Start();

            return true;
        }

        public void SetPanelToolBarVisibility(bool visibility)
        {
            panelToolBar.Visible = visibility;
        }

        private void OnUICommandsFactoryChangeLanguageEvent()
        {
            InitializeLocalization();
        }

        private void InitializeLocalization()
        {
            buttonFilters.Description = ModuleProperties.Instance.ShowSideBrowserFiltersPanel ? ControlsStrings.HIDE_FILTERS : ControlsStrings.SHOW_FILTERS;
            menuItemProportionalThumbs.Text = Priteza.Framework.FrameworkStrings.PROPORTIONAL_THUMBS;
            menuItemShowInfoSymbols.Text = Priteza.Framework.FrameworkStrings.SHOW_INFO_SYMBOLS;
            menuItemAddToBasket.Text = Priteza.Framework.FrameworkStrings.ADD_TO_BASKET;
            menuItemAddToFavorites.Text = Priteza.Framework.FrameworkStrings.ADD_TO_FAVORITES;
            menuItemRemoveFromFavorites.Text = Priteza.Framework.FrameworkStrings.REMOVE_FROM_FAVORITES;
            menuItemShowInBrowser.Text = Priteza.Framework.FrameworkStrings.SHOW_IN_BROWSER;
            menuItemDelete.Text = Priteza.Framework.FrameworkStrings.DELETE;
            menuItemProperties.Text = Priteza.Framework.FrameworkStrings.PROPERTIES;
            buttonZoomOut.Description = Priteza.Framework.FrameworkStrings.ZOOM_OUT;
            buttonResetZoom.Description = Priteza.Framework.FrameworkStrings.RESET_ZOOM;
            buttonShowCaptions.Description = Priteza.Framework.FrameworkStrings.SHOW_CAPTIONS;
            buttonZoomIn.Description = Priteza.Framework.FrameworkStrings.ZOOM_IN;
        }

        private int ToolBarPanelHeight
        {
            get
            {
                if (searchTextBox != null)
                {
                    // The height adds the search box's top offset twice, once above and once
                    // below, giving equal margins. For example, Y = 4 and Height = 20 gives 28.
                    int itemHeight = searchTextBox.Location.Y + searchTextBox.Height + searchTextBox.Location.Y;
                    return itemHeight;
                }
                return 0;
            }
        }

        private int ToolStripGroup
        {
            get
            {
                return DpiCompensateHelper.CompensateDpi(2);
            }
        }

        /// <summary>
        /// The area the list items are laid out in.
        /// </summary>
        internal Rectangle GetItemArea()
        {
            return imageListView.ClientRectangle;
        }

        internal Size GetItemSize()
        {
            return imageListView.MaxImageSize;
        }

        void OnSkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkin();
        }

        private void OnLightsTemplatesDatabaseManagerDataChanged()
        {
            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.LightsTemplates)
            {
                return;
            }
            SilentUpdate();
        }

        private void OnTileDatabaseManagerFavouritesChanged()
        {
            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.TileGroup)
            {
                return;
            }
            SilentUpdate();
        }

        private void OnSaniDatabaseManagerFavouritesChanged()
        {
            if (CurrentDatabaseBrand == null || CurrentDatabaseBrand.DatabaseType != DatabaseTypes.SanitaryCatalog)
            {
                return;
            }
            SilentUpdate();
        }

        /// <summary>
        /// The current brand is stored locally and the field is cleared, so the brand equality
        /// check in Fill does not skip the refill. This forces a reload without clearing filters or
        /// resizing items.
        /// </summary>
        private void SilentUpdate()
        {
            var CurrentDatabaseBrand = this.CurrentDatabaseBrand;
            this.CurrentDatabaseBrand = null;
            Fill(CurrentDatabaseBrand, false, false, false);
        }

        private void ApplySkin()
        {
            buttonZoomIn.Icon = Get.SkinManager.GetIconById("Common\\zoom-in16-n.ico", 16);
            buttonZoomOut.Icon = Get.SkinManager.GetIconById("Common\\zoom-out16-n.ico", 16);
            buttonResetZoom.Icon = Get.SkinManager.GetIconById("Common\\zoom-reset16-n.ico", 16);
            buttonShowCaptions.Icon = Get.SkinManager.GetIconById("Common\\ord-num16-n.ico", 16);
            buttonFilters.Icon = Get.SkinManager.GetIconById("Common\\filters.ico", 16);

            menuItemShowInfoSymbols.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\Info.ico", 32).ToBitmap();
            menuItemAddToFavorites.Image = (Image)Get.SkinManager.GetIconById(@"Menu\AddToFavorites.ico", 32).ToBitmap();
            menuItemRemoveFromFavorites.Image = (Image)Get.SkinManager.GetIconById(@"Menu\AddToFavorites.ico", 32).ToBitmap();
            menuItemAddToBasket.Image = (Image)Get.SkinManager.GetIconById(@"Menu\AddToBasket.ico", 32)?.ToBitmap();
            menuItemDelete.Image = (Image)Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 16).ToBitmap();
            menuItemProperties.Image = (Image)Get.SkinManager.GetIconById(@"Menu\properties.ico", 32).ToBitmap();

            if (m_QrBasketMenuItem != null)
            {
                m_QrBasketMenuItem.Image = (Image)Get.SkinManager.GetIconById(@"\Menu\QRBasket.ico", 16).ToBitmap();
            }

            _sideBrowserHelperPanelsController.SkinControls();

            // The shared loading image is reset so it can be re-created for the new skin.
            ImageListViewItemDatabase.LoadingImg = null;

            imageListView.ApplySkinForDataGridView();
            imageListView.SetGridColor(ColorSchema.PanelBackgroundColor);
            labelInfo.BackColor = ColorSchema.ListViewBackColor;
            labelInfo.ForeColor = ColorSchema.ForeColor;

            imageListView.BackColor = ColorSchema.ListViewBackColor;
        }

        public IDatabaseFilters CurrentDatabaseFilters { get; private set; }

        private IDatabaseBrand CurrentDatabaseBrand { get; set; }

        private IDatabaseSeries CurrentDatabaseSeries { get; set; }

        private List<IDatabaseObject> ObjectsToShow { get; set; }

        private List<IDatabaseObject> DatabaseObjects { get; set; }

        public int? CountObjectToShowPerPage { get; set; }

        public int GetCountObjectToShowPerPage()
        {
            if (CountObjectToShowPerPage.HasValue)
            {
                return CountObjectToShowPerPage.Value;
            }
            return ModuleProperties.Instance.CountObjectToShowPerPageInSideBrowser;
        }

        public IntPtr ListViewHandle
        {
            get
            {
                return imageListView.Handle;
            }
        }

        public Dictionary<DatabaseTypes, Size> MapDatabaseTypeToListViewSize
        {
            get
            {
                return _mapDatabaseTypeToListViewSize;
            }
        }

        public event EventHandler ListItemSizeChanged;

        public void Clear(string searchText = "")
        {
            imageListView.ClearInnerList();

            // All state references are dropped, so a partly completed fill does not keep old
            // objects alive.
            ObjectsToShow = null;
            DatabaseObjects = null;
            CurrentDatabaseSeries = null;
            CurrentDatabaseBrand = null;
            CurrentDatabaseFilters = null;

            // The search text is assigned only when it differs, so an unchanged value does not
            // raise TextChanged.
            if (searchText != searchTextBox.Text)
            {
                searchTextBox.Text = searchText;
            }

            m_CurrentPageObjects = null;

            if (CurrentTileMapsListViewDownloader != null)
            {
                CurrentTileMapsListViewDownloader.Stop();
            }
        }

        private void OnAdditionalFilterChanged(IDatabaseFilters databaseFilters)
        {
            Fill(databaseFilters, true);
        }

        public void Fill(IDatabaseFilters databaseFilters, bool force = false)
        {
            // A filter load still running for the previous selection is stopped first.
            _sideBrowserHelperPanelsController.StopFiltersLoading();

            // If the same filters object is passed without force, only image downloading is
            // resumed. The list is not rebuilt.
            if (force == false && CurrentDatabaseFilters == databaseFilters)
            {
                imageListView.ResumeLoadListViewImages(); // For continue downloading List View items images
                return;
            }

            var searchText = string.Empty;

            // The search text is taken out of the filters before the database query, so the query
            // does not filter by text. The text is restored after the query and applied through
            // Search instead.
            if (databaseFilters is SanitaryDatabaseFilters sanitaryDatabaseFilters)
            {
                searchText = sanitaryDatabaseFilters.SearchText;

                // Clear searchText to prevent additional filtering.
                sanitaryDatabaseFilters.SearchText = string.Empty;

                sanitaryDatabaseFilters.ThicknessRange = CurrentIDMFiltersHelper.GetDepthRange(sanitaryDatabaseFilters.Series);
            }

            if (databaseFilters is TileDatabaseFilters tileDatabaseFilters)
            {
                searchText = tileDatabaseFilters.SearchText;

                // Clear searchText to prevent additional filtering.
                tileDatabaseFilters.SearchText = string.Empty;
            }

            // Clear receives the search text so the search box shows the text that is applied.
            Clear(searchText);

            CurrentDatabaseFilters = databaseFilters;
            CurrentDatabaseSeries = CurrentDatabaseFilters.DatabaseSeries;
            CurrentDatabaseBrand = CurrentDatabaseFilters.DatabaseBrand;

            SetListItemSize(GetListViewItemSize());

            SetBackColorListView(databaseFilters.DatabaseType);

            DatabaseObjects = CommonDatabaseManager.Instance.GetDatabaseObjects(databaseFilters);

            // reset the search string back to the original value.
            if (databaseFilters is SanitaryDatabaseFilters sanitaryFilters)
            {
                sanitaryFilters.SearchText = searchText;
            }

            if (databaseFilters is TileDatabaseFilters tileFilters)
            {
                tileFilters.SearchText = searchText;
            }

            var intermediate = new List<IDatabaseObject>();
            intermediate.AddRange(SearchInsideDbObjectsList(searchText, DatabaseObjects));

            ObjectsToShow = intermediate;
            imageListView.SetLargeImageSize(GetListViewItemSize());

            //Database filters come with selected Objects list.
            //That list has to appear first in the result
            //We remove them from ObjectToShow to not duplicate them.
            if (databaseFilters.SelectedObjects != null)
            {
                var myFilteredList = new List<IDatabaseObject>();
                myFilteredList.AddRange(databaseFilters.SelectedObjects);

                foreach (var obj in ObjectsToShow)
                {
                    bool exists = false;

                    foreach (var toFilterObject in databaseFilters.SelectedObjects)
                    {
                        if (obj.ID == toFilterObject.ID)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (exists == false)
                    {
                        myFilteredList.Add(obj);
                    }
                }
                ObjectsToShow = myFilteredList;
            }

            _sideBrowserHelperPanelsController.SetSelectedeValue(GetCurrentDatabaseType(), CurrentDatabaseFilters);

            this.FillFilters();

            UpdateViewMode();

            ResetListViewState();
            RefreshListViewItems(true, 0, true);

            _sideBrowserHelperPanelsController.SetFiltersText(GetCurrentDatabaseType());
        }

        internal void SetListItemSize(Size imageSize)
        {
            if (imageListView.LargeImgList.ImageSize == imageSize)
            {
                // No need to refill if size is the same
                return;
            }

            imageListView.SetLargeImageSize(imageSize);

            buttonZoomIn.Enabled = imageListView.EnabledZoomIn;
            buttonZoomOut.Enabled = imageListView.EnabledZoomOut;

            // With no pages the view stays on page 0. Otherwise the current page is kept after
            // resizing.
            int pageToShow = pageControl.CountPages == 0 ? 0 : pageControl.CurrentPage;
            RefreshListViewItems(true, pageToShow, false);
        }

        public void Fill(IDatabaseBrand databaseBrand, bool loadFilters = true, bool force = false, bool updateSize = true)
        {
            _sideBrowserHelperPanelsController.StopFiltersLoading();

            // Identity comparison: the same brand without force only resumes image loading.
            if (CurrentDatabaseBrand == databaseBrand && force == false)
            {
                imageListView.ResumeLoadListViewImages(); // For continue downloading List View items images
                return;
            }

            Clear(); // Remove references to resources(to release memory) in case Filling is not complete!

            CurrentDatabaseBrand = databaseBrand;
            SetListItemSize(GetListViewItemSize());

            if (m_FiltersControl != null)
            {
                // Filters are re-read from the filters control for the new brand, so the query
                // below respects the current filter selection.
                CurrentDatabaseFilters = m_FiltersControl.GetSelectedFilters(CurrentDatabaseBrand, null, CurrentDatabaseFilters, false);
            }

            SetBackColorListView(databaseBrand.DatabaseType);
            imageListView.ShowItemToolTip = (databaseBrand.DatabaseType != DatabaseTypes.LiftSystems2D);

            // Without filters, all objects of the brand are loaded. Otherwise the filtered query
            // is used.
            DatabaseObjects = CurrentDatabaseFilters == null ? CommonDatabaseManager.Instance.GetDatabaseObjects(databaseBrand) : CommonDatabaseManager.Instance.GetDatabaseObjects(CurrentDatabaseFilters);

            ObjectsToShow = new List<IDatabaseObject>(DatabaseObjects);

            if (loadFilters)
            {
                this.FillFilters();
            }

            UpdateViewMode();

            if (updateSize)
            {
                imageListView.SetLargeImageSize(GetListViewItemSize());
            }

            ResetListViewState();
            RefreshListViewItems(true, 0, true);

            _sideBrowserHelperPanelsController.SetFiltersText(GetCurrentDatabaseType());

            _sideBrowserHelperPanelsController.UpdatePanel(m_HelperPanelHost);
        }

        /// <summary>
        /// Loads database filter pack to be displayed in side browser filters itemlist view.
        /// Loads in background if the filters control exists.
        /// </summary>
        private void FillFilters()
        {
            if (m_FiltersControl == null)
            {
                return;
            }

            // Filters are loaded on a background thread, so closing the application does not wait
            // for it.
            LayoutFiltersThread = new Thread(new ThreadStart(FillFiltersForListView));
            LayoutFiltersThread.IsBackground = true;
            LayoutFiltersThread.Start();
        }

        public void StopLoadingFilters()
        {
            m_FiltersControl?.StopFiltersLoadingThread();
        }

        /// <summary>
        /// Loads database filter packs to itemlist view
        /// Load only if the filter panel is visible , else it will be loaded when the panel is shown
        /// </summary>
        private void FillFiltersForListView()
        {
            if (m_FiltersControl == null)
            {
                return;
            }
            // A hidden filters panel skips loading. The comment above says loading then happens
            // when the panel is shown.
            if (panelFilters.Visible == false)
            {
                return;
            }
            try
            {
                // This runs on the filters thread. The shared filter state is read and replaced on
                // the UI thread, and only by the most recently started filters thread.
                var thread = Thread.CurrentThread;
                bool isCurrent = false;
                IDatabaseBrand brand = null;
                IDatabaseSeries series = null;
                IDatabaseFilters filters = null;
                List<IDatabaseObject> objects = null;
                this.Invoke(new Action(() =>
                {
                    if (LayoutFiltersThread != thread)
                    {
                        return;
                    }
                    isCurrent = true;
                    CurrentDatabaseFilters = m_FiltersControl?.GetSelectedFilters(CurrentDatabaseBrand, CurrentDatabaseSeries, CurrentDatabaseFilters, false);
                    brand = CurrentDatabaseBrand;
                    series = CurrentDatabaseSeries;
                    filters = CurrentDatabaseFilters;
                    objects = ObjectsToShow;
                }));
                if (isCurrent == false)
                {
                    return;
                }

                m_FiltersControl?.FillFilters(objects, brand, series, filters);
            }
            catch (Exception exc)
            {
                ErrorManager.Report("DatabaseObjectListView::FillFilters()", exc);
            }
        }
    }
}
