/*
 * Hosts and configures a browser control for sanitary objects: a WinForms ImageListView for
 * thumbnails, details and a combined mode, plus a WPF ObjectTypeViewer and a landing control
 * hosted through ElementHost. The constructor prepares the designer controls and empty object
 * lists, then InitializeListView must run once before use; it applies the skin, builds the grid
 * columns, fills the view-mode and sort combos and wires drag, hover and tooltip events. Skin and
 * column-layout changes arrive through global events and lead to ApplySkin or to a column reload
 * followed by FillListView. Selection state lives in the Current* properties, which
 * ResetCurrentSelection clears and HasNoSelection tests, and FilterByUpdateDate narrows
 * SanitaryObjects in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.ElneNo;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using WPFControls.LandingControl;
using WPFControls.ObjectTypesViewer;
using Timer = System.Windows.Forms.Timer;

namespace SanitaryBrowser
{
    public partial class SanitaryBrowserControl : UserControl
    {
        private SanitaryObjectToolTip filtersPanel;
        /// <summary>
        /// Readonly pool returned by AllSanitaryObjects as the same list instance, so callers that
        /// change it change this field's contents.
        /// </summary>
        private readonly List<ISanitary> sanitaryObjectPool = new List<ISanitary>();
        private ElementHost listHost;
        /// <summary>
        /// Built once by InitGridColumns; later calls reuse these column objects instead of
        /// creating new ones.
        /// </summary>
        private List<DataGridViewColumn> gridColumns;
        /// <summary>
        /// True after LoadColumnsFromLayout has applied the columns from GridColumnManager, false
        /// after InitGridColumns has applied the built-in set.
        /// </summary>
        private bool columnsFromLayout;
        /// <summary>
        /// The Polygons column; it is kept in its own field because InitGridColumns sets its sort
        /// mode again on every call.
        /// </summary>
        private DataGridViewColumn developerColumn;
        private bool collapsedState;
        private SanitarySubCategory selectedSubCategory;
        private SanitaryObjectType selectedObjectType;
        private List<SanitarySubCategory> subCategories;
        private List<SanitaryObjectType> objectTypes;
        private List<SanitaryObjectSizeRange> firstSizeRanges;
        private List<SanitaryObjectSizeRange> filteredSizeRanges;
        private List<SanitaryObjectSizeRange> heightSizeRanges;
        private CancellationTokenSource loadCancellation;
        private Timer hoverTimer;
        private int currentPage;
        private Dictionary<uint, List<uint>> connectedObjectIds;
        private Dictionary<uint, uint> parentIds;
        /// <summary>
        /// Unlike most other lookup fields, these two dictionaries start out empty rather than
        /// null.
        /// </summary>
        private Dictionary<ConnectionPointTypes, List<uint>> connectionPointIds = new Dictionary<ConnectionPointTypes, List<uint>>();
        private Dictionary<ConnectionPointTypes, List<string>> connectionPointNames = new Dictionary<ConnectionPointTypes, List<string>>();
        private Dictionary<string, Dictionary<string, List<OrderNumberSchema>>> orderNumberSchemas;
        private Dictionary<string, List<SaniPrice>> saniPrices;
        private List<ISanitary> baseSanitaryObjects;
        private bool landingShown;
        /// <summary>
        /// Static, so one landing control is shared by every instance of this class; each use goes
        /// through ?. because it may be null.
        /// </summary>
        private static SeriesLandingControl landingControl;
        private IContainer components = null;
        private AdvancedButton filterButton;
        private AdvancedButton actionButton;
        private AdvancedButton exportPriceButton;
        private AdvancedButton scrollPrevButton;
        private AdvancedButton scrollNextButton;
        private Label headerLabel;
        private AdvancedComboBox viewModeComboBox;
        private AdvancedTabControl mainTabs;
        protected ImageListView objectView;
        private AdvancedButton backButton;
        private AdvancedButton clearFilterButton;
        private ComboBoxEx objectTypeCombo;
        internal ComboBoxEx objectTypeComboBox;
        private SearchObjectTextBoxControl searchBox;
        private Label resultCountLabel;
        protected AdvancedPanel objectsPanel;
        protected AdvancedPanel contentPanel;
        private ComboBoxEx idmFilterCombo1;
        private ComboBoxEx idmFilterCombo2;
        private ComboBoxEx idmFilterCombo3;
        private ComboBoxEx idmFilterCombo4;
        private ComboBoxEx databaseComboBox;
        private ComboBoxEx filterSubCategoryComboBox;
        private ComboBoxEx idmFilterCombo7;
        private ComboBoxEx depthComboBox;
        private ComboBoxEx firstSizeComboBox;
        private ComboBoxEx filteredRangeComboBox;
        private ComboBoxEx heightRangeComboBox;
        private AdvancedPanel toolbarPanel;
        private AdvancedButton extendedInfoButton;
        private AdvancedPanel contentPanel2;
        private AdvancedPanel rightPanel;
        private AdvancedPanel buttonPanel;
        private AdvancedButton tooltipButton;
        private AdvancedButton infoSymbolsButton;
        private AdvancedButton collectionsButton;
        private AdvancedPanel sortPanel;
        private AdvancedLabel sortedByLabel;
        private AdvancedComboBox sortComboBox;
        private AdvancedPanel sortContainerPanel;
        private ComboBoxEx filterComboBox;
        protected AdvancedLabel overlayLabel;
        private ElementHost landingHost;
        /// <summary>
        /// These three flags start out true.
        /// </summary>
        private bool isInitialized = true;
        private bool showPrices = true;
        private bool allowFiltering = true;
        private ContextMenuStrip landingMenu;
        private ToolStripMenuItem extendedInfoMenuItem;
        private ToolStripMenuItem infoMenuItem;

        public SanitaryBrowserControl()
        {
            // Must come first: every statement below reads controls that InitializeComponent
            // creates.
            this.InitializeComponent();
            // When the device DPI is anything other than 0x60, the tab item size of 70 by 0x19 is
            // scaled through DpiCompensateHelper; at that DPI the designer size stays.
            if (base.DeviceDpi != 0x60)
            {
                this.mainTabs.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(70, 0x19));
            }
            this.objectView.BackColor = ColorSchema.ListViewBackColor;
            // Both lists start empty rather than null, so code that reads them before a load sees
            // zero objects; FilteredSanitaryObjects is not set here and starts as null.
            this.SanitaryObjects = new List<ISanitary>();
            this.SanitaryObjectsToShow = new List<ISanitary>();
            this.overlayLabel.Font = Get.SkinManager.GetDefaultFont(10f, FontStyle.Regular);
        }

        private List<ISanitary> SanitaryObjects { get; set; }

        private List<ISanitary> SanitaryObjectsToShow { get; set; }

        private List<ISanitary> FilteredSanitaryObjects { get; set; }

        /// <summary>
        /// Returns the pool list itself, not a copy.
        /// </summary>
        private List<ISanitary> AllSanitaryObjects
        {
            get
            {
                return this.sanitaryObjectPool;
            }
        }

        private ISanitaryDatabase CurrentDatabase { get; set; }

        private ISanitarySeries CurrentSeries { get; set; }

        private ISanitarySeriesGroup CurrentSeriesGroup { get; set; }

        private ISanitaryProductLine CurrentProductLine { get; set; }

        private ISanitaryProductType CurrentProductType { get; set; }

        private SanitarySubCategory CurrentSanitarySubCategory { get; set; }

        private SanitarySubCategory CurrentFilterSanitarySubCategory { get; set; }

        private IDMCombinationObjectFilter CurrentIDMObjectFilter { get; set; }

        private bool IsFillingListView { get; set; }

        /// <summary>
        /// Read from ModuleProperties on each access, so a change to that setting takes effect on
        /// the next read without a restart.
        /// </summary>
        private static int ObjectsPerPage
        {
            get
            {
                return ModuleProperties.Instance.CountObjectToShowPerPage;
            }
        }

        public bool IsExtendedInfoChecked
        {
            get
            {
                return this.extendedInfoButton.Checked;
            }
        }

        private SanitaryListViewItem CurrentChengedListViewItem { get; set; }

        public event CellValueChangedHandler CellValueChanged;

        public event SanitaryObjectEventHandler SelectedIndexChanged;

        public event EventHandler DoubleClick;

        public event EventHandler PriceDoubleClick;

        public event ExportPriceClickHandler ButtonExportPriceClick;

        public event EventHandler ButtonImportPriceClick;

        public event ExtendedInfoClickHandler ButtonExtendedInfoClick;

        public IList<ISanitary> ReadOnlySanitaryObjects
        {
            get;
        }

        /// <summary>
        /// Read only the first time InitGridColumns builds the columns, so it has to be set before
        /// InitializeListView; a change made later does not alter the column ReadOnly flags.
        /// </summary>
        public bool IntegrationMode { get; set; } = false;

        /// <summary>
        /// Meant to run once after construction; every event handler here is added, not replaced,
        /// so a second call would attach each handler again and it would then run twice per event.
        /// </summary>
        public void InitializeListView()
        {
            this.objectView.BackColor = ColorSchema.ListViewBackColor;
            this.ApplySkin();
            this.SetFiltersPanelVisible(ModuleProperties.Instance.ShowFiltersPanel);
            this.objectView.ViewMode = ImageListViewMode.LargeImage;
            // The large image list takes its size from the view's MaxImageSize, and the actual
            // thumbnail sizes are then set from the stored settings.
            this.objectView.LargeImgList = new ImageList {
                ImageSize = this.objectView.MaxImageSize
            };
            this.objectView.SetLargeImageSize(ModuleProperties.Instance.CurrentThumbSize);
            this.objectView.SetBothModeImageSize(ModuleProperties.Instance.CurrentBothModeThumbSize);
            this.objectView.SetRowHeadersVisibility(false);
            this.objectView.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            // Small icons are 20 by 20, scaled for DPI like the tab size in the constructor.
            this.objectView.SmallImgList = new ImageList {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(20, 20))
            };
            this.objectView.ItemDrag += new ItemDragEventHandler(this.OnItemDrag);
            this.objectView.DragOver += new DragEventHandler(this.OnDragOver);
            this.objectView.DragDrop += new DragEventHandler(this.OnDragDrop);
            this.objectView.InitStandardImages();
            this.objectView.OverrideZoomingOnMouseWheel = true;
            // Columns, the WPF type viewer and both combos are set up here, before the
            // SortedColumn reset, so the view starts with no sorted column and ascending order.
            this.InitGridColumns();
            this.InitTypesListView();
            this.InitViewModeComboBox();
            this.InitSortComboBox();
            this.objectView.SortedColumn = -1;
            this.objectView.Sorted = SortOrder.Ascending;
            // A top-level form cannot be added to a Controls collection, so TopLevel is cleared
            // before the panel is added below.
            this.filtersPanel = new SanitaryObjectToolTip {
                TopLevel = false
            };
            this.filtersPanel.VisibleChanged += new EventHandler(this.OnListViewLeave);
            this.Controls.Add(this.filtersPanel);
            this.objectView.ItemMouseHover += new EventHandler(this.OnItemMouseHover);
            this.objectView.ItemMouseLeave += new EventHandler(this.OnTooltipMouseMove);
            this.objectView.ListViewMouseLeave += new EventHandler(this.OnTooltipDeactivate);
            this.objectView.MouseWheel += new MouseEventHandler(this.OnTooltipMouseLeave);
            this.tooltipButton.Checked = ModuleProperties.Instance.ShowSaniToolTip;
            this.infoSymbolsButton.Checked = ModuleProperties.Instance.ShowSaniInfoSymbols;
            this.searchBox.SetHint(string.Empty);
            // The timer is created with a 500 ms interval but not started here; OnHoverCounterTick
            // runs only once something starts it.
            this.hoverTimer = new Timer();
            this.hoverTimer.Interval = 500;
            this.hoverTimer.Tick += new EventHandler(this.OnHoverCounterTick);
            // The extended-info button is hidden when the customer environment says so; otherwise
            // its visibility from the designer stays.
            if (!CustomerEnvironmentHelper.ShowExtemdedInfoInBrowsers())
            {
                this.extendedInfoButton.Visible = false;
            }
            // Both are global events, so this control receives skin and column-layout changes made
            // anywhere in the application.
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
            GridColumnManager.ColumnsChanged += new EventHandler(this.OnColumnsChanged);
            this.collectionsButton.Checked = Get.PritezaSettings.CurrentUserSettings.ShowLandingPageInSaniBrowser;
        }

        /// <summary>
        /// Switches the grid to the user's column layout and refills the list for the tab that is
        /// selected now; the wait cursor is restored when the using block ends, even if the refill
        /// throws.
        /// </summary>
        private void OnColumnsChanged(object sender, EventArgs e)
        {
            using (WaitCursor waitCursor = new WaitCursor())
            {
                this.LoadColumnsFromLayout();
                this.FillListView(false, this.mainTabs.SelectedIndex, true);
            }
        }

        /// <summary>
        /// Toggles by calling the button's click handler, so all of its side effects run; when the
        /// button already has the requested state nothing happens.
        /// </summary>
        public void SetExtendedInfoChecked(bool state)
        {
            if (this.extendedInfoButton.Checked != state)
            {
                this.OnExtendedInfoClick(this.extendedInfoButton, EventArgs.Empty);
            }
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            this.ApplySkin();
        }

        /// <summary>
        /// Reloads every toolbar icon at size 0x20 and the colours from ColorSchema, so after a
        /// theme switch all buttons, the list and the overlay follow the new skin; the shared
        /// landing control is refreshed only if one exists.
        /// </summary>
        private void ApplySkin()
        {
            this.scrollNextButton.Icon = Get.SkinManager.GetIconById(@"\Main\ZoomIn.ico", 0x20);
            this.scrollPrevButton.Icon = Get.SkinManager.GetIconById(@"\Main\ZoomOut.ico", 0x20);
            this.actionButton.Icon = Get.SkinManager.GetIconById(@"Main\import-price.ico", 0x20);
            this.exportPriceButton.Icon = Get.SkinManager.GetIconById(@"Main\export-price.ico", 0x20);
            this.extendedInfoButton.Icon = Get.SkinManager.GetIconById(@"\TileDBBrowser\Extended_Info.ico", 0x20);
            this.tooltipButton.Icon = Get.SkinManager.GetIconById(@"TileDBBrowser\TooltipInfo.ico", 0x20);
            this.infoSymbolsButton.Icon = Get.SkinManager.GetIconById(@"TileDBBrowser\info.ico", 0x20);
            this.collectionsButton.Icon = Get.SkinManager.GetIconById(@"Main\Collections_32.ico", 0x20);
            this.backButton.Icon = Get.SkinManager.GetIconById(@"Main\Back_32.ico", 0x20);
            this.filterButton.Icon = Get.SkinManager.GetIconById(@"Main\filter.ico", 0x20);
            this.BackColor = ColorSchema.ControlBackColor;
            this.objectView.BackColor = ColorSchema.ListViewBackColor;
            this.overlayLabel.BackColor = ColorSchema.ListViewBackColor;
            this.sortedByLabel.Text = FrameworkStrings.SORTED_BY;
            this.objectView.ApplySkinForDataGridView();
            landingControl?.InitSkinResources();
            ContextMenuRenderer.SetContextMenuStyle(this.landingMenu);
        }

        /// <summary>
        /// Hosts the WPF ObjectTypeViewer in an ElementHost and puts it at child index 0, the front
        /// of the z-order; any exception is reported through ErrorManager and not rethrown.
        /// </summary>
        private void InitTypesListView()
        {
            try
            {
                this.listHost = new ElementHost();
                ObjectTypeViewer child = new ObjectTypeViewer();
                child.SelectionChanged += new Action<List<ISanitary>>(this.OnTypesSelectionChanged);
                // This copies the DoubleClick delegate as it is at this moment, so handlers added
                // to DoubleClick after InitializeListView are not called when the viewer raises
                // ItemDoubleClicked.
                child.ItemDoubleClicked += this.DoubleClick;
                child.ItemDrag += new System.Windows.DragEventHandler(this.OnTypesItemDrag);
                this.listHost.Child = child;
                this.Controls.Add(this.listHost);
                this.Controls.SetChildIndex(this.listHost, 0);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SanitaryBrowserForm::InitTypesListViewControl", ex);
            }
        }

        /// <summary>
        /// Stops background loading in both views: the image thread of the thumbnail list and the
        /// loading in the WPF type viewer.
        /// </summary>
        public void StopLoading2()
        {
            this.objectView.StopThread();
            (this.listHost.Child as ObjectTypeViewer).StopLoading();
        }

        /// <summary>
        /// Thumbnail loading resumes only when there are objects to show; the type viewer is
        /// refilled with the same list only when its host is visible.
        /// </summary>
        public void ResumeImageLoading()
        {
            if (this.SanitaryObjectsToShow != null && this.SanitaryObjectsToShow.Count > 0)
            {
                this.objectView.ResumeLoadListViewImages();
            }
            if (this.listHost != null && this.listHost.Visible)
            {
                this.FillObjectTypeViewer(this.SanitaryObjectsToShow);
            }
        }

        public void SetExportPriceVisible(bool visible)
        {
            this.exportPriceButton.Visible = visible;
        }

        public void SetImportPriceVisible(bool visible)
        {
            this.actionButton.Visible = visible;
        }

        public void SetExtendedInfoVisible(bool visible)
        {
            this.extendedInfoButton.Visible = visible;
        }

        public void SetCollectionsVisible(bool visible)
        {
            this.collectionsButton.Visible = visible;
        }

        public void SetTooltipVisible(bool visible)
        {
            this.tooltipButton.Visible = visible;
        }

        public void SetInfoSymbolsVisible(bool visible)
        {
            this.infoSymbolsButton.Visible = visible;
        }

        /// <summary>
        /// Adds the given control to contentPanel2; it keeps the docking and position the caller
        /// has set.
        /// </summary>
        public void AddContentControl(Control basketControl)
        {
            this.contentPanel2.Controls.Add(basketControl);
        }

        public void AddContentControlDirect(Control control)
        {
            this.contentPanel2.Controls.Add(control);
        }

        /// <summary>
        /// Each combo's text and items are cleared along with the backing list in the field next to
        /// it: objectTypeCombo with objectTypes, objectTypeComboBox with subCategories, and each
        /// size-range combo with its range list, so no combo keeps entries whose list is gone.
        /// </summary>
        private void ClearComboBoxes()
        {
            this.objectTypeCombo.Text = string.Empty;
            this.objectTypeCombo.Items.Clear();
            this.objectTypes = null;
            this.objectTypeComboBox.Text = string.Empty;
            this.objectTypeComboBox.Items.Clear();
            this.subCategories = null;
            this.firstSizeComboBox.Text = string.Empty;
            this.firstSizeComboBox.Items.Clear();
            this.firstSizeRanges = null;
            this.filteredRangeComboBox.Text = string.Empty;
            this.filteredRangeComboBox.Items.Clear();
            this.filteredSizeRanges = null;
            this.heightRangeComboBox.Text = string.Empty;
            this.heightRangeComboBox.Items.Clear();
            this.heightSizeRanges = null;
        }

        /// <summary>
        /// Refills the list for tab index 0, whereas OnColumnsChanged refills for the tab that is
        /// selected now.
        /// </summary>
        public void ReloadListView()
        {
            this.FillListView(true, 0, true);
        }

        /// <summary>
        /// Text colour is chosen from the HSL lightness of the background: navy (0,0,128) gives
        /// about 0.25, so the text turns white; light gray (211,211,211) gives about 0.83, so the
        /// text turns black.
        /// </summary>
        public void SetListViewColor(Color color)
        {
            if (color.GetBrightness() < 0.5f)
            {
                this.objectView.ForeColor = Color.White;
            }
            else
            {
                this.objectView.ForeColor = Color.Black;
            }
            this.objectView.BackColor = color;
            // The loading placeholder image is drawn against the background colour, so it is
            // redrawn after the colour changes.
            this.objectView.RefreshLoadingImage();
            // When the stored background setting is -1, the landing items' background override is
            // cleared with null; any other value passes the colour on as an opaque WPF brush,
            // because FromRgb drops alpha.
            if (ModuleProperties.Instance.ObjectListViewBackgroundColor == -1)
            {
                landingControl?.OverrideItemBackground((System.Windows.Media.SolidColorBrush)null);
                return;
            }
            landingControl?.OverrideItemBackground(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B)));
        }

        /// <summary>
        /// Item order is thumbnails, object types, details, both; a stored mode string that matches
        /// none of them falls back to index 0, thumbnails, so after this call an item is always
        /// selected.
        /// </summary>
        internal void InitViewModeComboBox()
        {
            this.viewModeComboBox.BeginUpdate();
            this.viewModeComboBox.Items.Clear();
            this.viewModeComboBox.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.OBJECT_TYPES, DrametroResourceStrings.DETAILS, DrametroResourceStrings.BOTH });
            int index = this.viewModeComboBox.Items.IndexOf(ModuleProperties.Instance.ObjectsListViewMode);
            if (index == -1)
            {
                index = 0;
            }
            this.viewModeComboBox.SelectedIndex = index;
            this.viewModeComboBox.EndUpdate();
        }

        /// <summary>
        /// Picks the entry that matches the stored sanitary sort mode: ByDescriptionAscending
        /// selects the ARGEOBJECT_SERIES entry, ByUpdatedDescending selects NEWLY_ADDED, and every
        /// other mode selects ORDER_NUMBER.
        /// </summary>
        internal void InitSortComboBox()
        {
            this.sortComboBox.BeginUpdate();
            this.sortComboBox.Items.Clear();
            this.sortComboBox.Text = string.Empty;
            this.sortComboBox.Items.Add(FrameworkStrings.ORDER_NUMBER);
            this.sortComboBox.Items.Add(FrameworkStrings.ARGEOBJECT_SERIES);
            this.sortComboBox.Items.Add(FrameworkStrings.DESCRIPTION);
            this.sortComboBox.Items.Add(FrameworkStrings.TYPE);
            this.sortComboBox.Items.Add(DrametroResourceStrings.NEWLY_ADDED);
            this.sortComboBox.Items.Add(FrameworkStrings.PRICE);
            if (Get.PritezaSettings.SanitarySortedMode == SortedModes.ByDescriptionAscending)
            {
                this.sortComboBox.SelectedItem = FrameworkStrings.ARGEOBJECT_SERIES;
            }
            else if (Get.PritezaSettings.SanitarySortedMode == SortedModes.ByUpdatedDescending)
            {
                this.sortComboBox.SelectedItem = DrametroResourceStrings.NEWLY_ADDED;
            }
            else
            {
                this.sortComboBox.SelectedItem = FrameworkStrings.ORDER_NUMBER;
            }
            this.sortComboBox.EndUpdate();
            this.sortComboBox.BringToFront();
        }

        /// <summary>
        /// Swaps in the kitchen sort entries; ByTypeAscending selects TYPE, ByProductLineAscending
        /// selects GROUP_TYPE, and every other mode, ByUpdatedDescending included, selects
        /// NEWLY_ADDED.
        /// </summary>
        internal void InitKitchenSortComboBox()
        {
            this.sortComboBox.BeginUpdate();
            this.sortComboBox.Items.Clear();
            this.sortComboBox.Text = string.Empty;
            this.sortComboBox.Items.Add(FrameworkStrings.TYPE);
            this.sortComboBox.Items.Add(DrametroResourceStrings.GROUP_TYPE);
            this.sortComboBox.Items.Add(DrametroResourceStrings.NEWLY_ADDED);
            this.sortComboBox.Items.Add(FrameworkStrings.PRICE);
            if (Get.PritezaSettings.KitchenSortedMode == SortedModes.ByTypeAscending)
            {
                this.sortComboBox.SelectedItem = FrameworkStrings.TYPE;
            }
            else if (Get.PritezaSettings.KitchenSortedMode == SortedModes.ByProductLineAscending)
            {
                this.sortComboBox.SelectedItem = DrametroResourceStrings.GROUP_TYPE;
            }
            else if (Get.PritezaSettings.KitchenSortedMode == SortedModes.ByUpdatedDescending)
            {
                this.sortComboBox.SelectedItem = DrametroResourceStrings.NEWLY_ADDED;
            }
            else
            {
                this.sortComboBox.SelectedItem = DrametroResourceStrings.NEWLY_ADDED;
            }
            this.sortComboBox.EndUpdate();
            this.sortComboBox.BringToFront();
        }

        /// <summary>
        /// The column objects are built only on the first call; each later call reapplies the same
        /// instances to the view and resets columnsFromLayout, which undoes any layout loaded by
        /// LoadColumnsFromLayout.
        /// </summary>
        private void InitGridColumns()
        {
            if (this.gridColumns == null)
            {
                DataGridViewColumn column = new DataGridViewColumn
                {
                    HeaderText = DrametroResourceStrings.OBJECTID,
                    Name = "ObjectID",
                    Tag = "ObjectID"
                };
                DataGridViewColumn column2 = new DataGridViewColumn
                {
                    HeaderText = DrametroResourceStrings.DESCRIPTION,
                    Name = "Description",
                    Tag = "Description"
                };
                DataGridViewColumn column3 = new DataGridViewColumn
                {
                    HeaderText = DrametroResourceStrings.SHORTDBNAME,
                    Name = "ShortDBname",
                    Tag = "ShortDBname"
                };
                DataGridViewColumn column4 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.ORDER_NUMBER,
                    Name = "OrderNumber",
                    Tag = "OrderNumber"
                };
                DataGridViewColumn column5 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.WIDTH,
                    Name = "Width",
                    Tag = "Width"
                };
                column5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column6 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.THICKNESS,
                    Name = "Thickness",
                    Tag = "Thickness"
                };
                column6.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column7 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.HEIGHT,
                    Name = "Height",
                    Tag = "Height"
                };
                column7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column8 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.MOUNTING_HEIGHT,
                    Name = "MountingHeight",
                    Tag = "MountingHeight"
                };
                column8.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column9 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.MOUNTING_PIVOT,
                    Name = "MountingPivot",
                    Tag = "MountingPivot"
                };
                column9.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column10 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.TYPE,
                    Name = "Type",
                    Tag = "Type"
                };
                column10.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridViewColumn column11 = new DataGridViewColumn
                {
                    HeaderText = "EAN",
                    Name = "EAN",
                    Tag = "EAN"
                };
                column11.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column12 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.PRICE,
                    Name = "Price",
                    Tag = "Price"
                };
                column12.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                DataGridViewColumn column13 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.PRICE_UNIT,
                    Name = "PriceUnit",
                    Tag = "PriceUnit"
                };
                column13.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridViewColumn column14 = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.QUANTITY_AVAILABLE,
                    Name = "QuantityAvailable",
                    Tag = "QuantityAvailable"
                };
                column14.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.developerColumn = new DataGridViewColumn
                {
                    HeaderText = FrameworkStrings.POLYGONS,
                    Name = "Polygons",
                    Tag = "Polygons"
                };
                this.developerColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Only the columns in this list are handed to the view; each starts read-only and
                // sortable, and exceptions are made below.
                this.gridColumns = new List<DataGridViewColumn> { column, column2, column4, column5, column6, column7, column8, column9, column10, column11, column12, column13, column14, this.developerColumn };
                foreach (DataGridViewColumn items in this.gridColumns)
                {
                    items.ReadOnly = true;
                    items.SortMode = DataGridViewColumnSortMode.Automatic;
                }
                // In integration mode description, order number, mounting height and mounting
                // pivot become editable as well.
                if (this.IntegrationMode)
                {
                    column8.ReadOnly = false;
                    column9.ReadOnly = false;
                    column2.ReadOnly = false;
                    column4.ReadOnly = false;
                }
                // Price is always editable and never sortable, whatever the mode.
                column12.ReadOnly = false;
                column12.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            this.objectView.SetDataGridViewColumns(this.gridColumns, false);
            this.columnsFromLayout = false;
            // Set again on every call, outside the one-time build block.
            this.developerColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        /// <summary>
        /// Uses the column order from GridColumnManager and makes every column read-only and
        /// sortable, price included, so price cells that are editable under InitGridColumns cannot
        /// be edited under a loaded layout.
        /// </summary>
        private void LoadColumnsFromLayout()
        {
            List<DataGridViewColumn> collection = GridColumnManager.GetOrderedColumns();
            foreach (DataGridViewColumn column in collection)
            {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            this.objectView.SetDataGridViewColumns(collection, false);
            this.columnsFromLayout = true;
        }

        /// <summary>
        /// Calls ToString on SelectedItem, so it relies on InitViewModeComboBox having selected an
        /// item first.
        /// </summary>
        public string CurrentViewMode
        {
            get
            {
                return this.viewModeComboBox.SelectedItem.ToString();
            }
        }

        public bool IsSearchFocused()
        {
            return this.searchBox.Focused;
        }

        /// <summary>
        /// Focus is moved only while contentPanel is visible; Select then puts the keyboard cursor
        /// in the box.
        /// </summary>
        public void FocusSearchBox()
        {
            if (this.contentPanel.Visible)
            {
                this.searchBox.Focus();
                this.searchBox.Select();
            }
        }

        /// <summary>
        /// Clears all eight selection properties, after which HasNoSelection returns true.
        /// </summary>
        private void ResetCurrentSelection()
        {
            this.CurrentDatabase = null;
            this.CurrentProductLine = null;
            this.CurrentProductType = null;
            this.CurrentSeriesGroup = null;
            this.CurrentSeries = null;
            this.CurrentSanitarySubCategory = null;
            this.CurrentFilterSanitarySubCategory = null;
            this.CurrentIDMObjectFilter = null;
        }

        /// <summary>
        /// True only when every one of the eight selection properties is null; any single one being
        /// set makes it false.
        /// </summary>
        private bool HasNoSelection()
        {
            if (this.CurrentDatabase == null && this.CurrentProductLine == null && this.CurrentProductType == null && this.CurrentSeriesGroup == null && this.CurrentSeries == null && this.CurrentSanitarySubCategory == null && this.CurrentFilterSanitarySubCategory == null && this.CurrentIDMObjectFilter == null)
            {
                return true;
            }
            return false;
        }

        public Nullable<DateTime> UpdateFromDate { get; set; }

        /// <summary>
        /// Keeps only objects whose Updated time is strictly later than UpdateFromDate, so an
        /// object updated exactly at that moment is dropped. SanitaryObjects is replaced by a new
        /// list rather than changed in place. When either the date or the list is null,
        /// SanitaryObjects is left unchanged.
        /// </summary>
        private void FilterByUpdateDate()
        {
            if (this.UpdateFromDate == null)
            {
                return;
            }
            if (this.SanitaryObjects == null)
            {
                return;
            }
            DateTime updateFromDate = (DateTime)this.UpdateFromDate;
            List<ISanitary> list = new List<ISanitary>();
            foreach (ISanitary sanitary in this.SanitaryObjects)
            {
                if (sanitary.Updated > updateFromDate)
                {
                    list.Add(sanitary);
                }
            }
            this.SanitaryObjects = list;
        }
    }
}
