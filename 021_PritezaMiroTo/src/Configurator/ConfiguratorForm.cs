using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Common;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Edition;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Layouts;
using System.Drawing.Imaging;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.Configurator.CustomColumns;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Architect;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Tiling.Boards;
using System.Threading;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.Document.Selectors;
using Priteza.Datamodel.Tiling;
using SizeF = System.Drawing.SizeF;
using TextBox = System.Windows.Forms.TextBox;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework.Util;
using System.Windows.Media;
using Image = System.Drawing.Image;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.MiroTo.Configurator
{
    public partial class ConfiguratorForm : PritezaDialog
    {
        #region Fields

        /// <summary>
        /// Floating WPF window that shows a loading message while previews are rebuilt; its owner
        /// is set to this form's handle in the constructor so it stays above the dialog.
        /// </summary>
        private WPFControls.View3DStates.RealTime3DEngineStatesPresenterView m_loadingControl;
        /// <summary>
        /// Debounce timer for auto-apply. Each request restarts it, so the rebuild runs only after
        /// 100 ms pass without another request.
        /// </summary>
        private System.Timers.Timer m_splitTimer;
        /// <summary>
        /// Keyed by brand ID. The bool records whether this form has opened the connection, so a
        /// manager is never opened twice and only opened ones are closed.
        /// </summary>
        private Dictionary<string, KeyValuePair<SaniManufacturerDBManager, bool>> m_dbManagersCurrentlyOpen = new Dictionary<string, KeyValuePair<SaniManufacturerDBManager, bool>>();
        private bool m_useBasket;
        /// <summary>
        /// Snapshot of the room taken on first show. The column list views are filled from it, so
        /// they keep reflecting the room as it was when the dialog opened.
        /// </summary>
        private Room m_startRoomCopy;
        /// <summary>
        /// Camera "initialized" state saved on show and written back on hide.
        /// </summary>
        private bool m_currentViewNoInitAtStart;
        private bool m_needToUpdateLightTemplate;
        private string m_startLoadedFolder;
        private ConfiguratorImageControl m_controlImage;
        private LayoutParameters m_newLayout;
        // The tiling optimisation chosen in its column; applied to the room and shown again when the column reloads.
        private TilingSchemaConfiguration m_tilingConfiguration;
        /// <summary>
        /// When false, selection events from the columns are ignored. It is cleared around every
        /// programmatic selection or Init call so that code-driven changes do not re-enter the
        /// apply logic.
        /// </summary>
        private bool _eventsWork = true;
        /// <summary>
        /// Set once a new sanitary layout has been applied. The tiling optimization column is
        /// refreshed only after that.
        /// </summary>
        private bool m_newTiling;
        /// <summary>
        /// Last applied values. Apply compares each current selection with these by reference and
        /// re-applies only what changed. They are all cleared on hide, so the next apply after
        /// reopening re-applies every set that is present.
        /// </summary>
        private LayoutParameters m_currentLayout;
        private AccessorySet m_currentAccessorySet;
        private ArmatureSet m_currentArmatureSet;
        private SanitarySet m_currentSanitarySet;
        private LightTemplateProperties m_currentLightTemplateProperties;
        private FloorTileBoard m_currentFloorTileBoard;
        private WallTileBoard m_currentWallTileBoard;
        /// <summary>
        /// False while an apply or update is in progress, so UpdateConfiguratorControls and the
        /// timer callback do not start a preview rebuild in the middle of it.
        /// </summary>
        private bool m_needUpdate = true;
        /// <summary>
        /// Set when a new or loaded document needs a first layout. The first GeneratedNewLayout
        /// event while visible consumes it, and later events are ignored.
        /// </summary>
        private bool _needInit;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public ConfiguratorForm()
        {
            // Showing the form starts at opacity 0; the base dialog is expected to fade it in.
            InitializeComponent();
            OverrideFullScreenMode = true;
            Load += ConfiguratorForm_Load;
            SizeChanged += _panelsPanel_SizeChanged;

            // The Timers.Timer fires on a pool thread, which is why the Elapsed handler marshals
            // back with Invoke.
            m_splitTimer = new System.Timers.Timer(100);
            m_splitTimer.Elapsed += m_splitTimer_Elapsed;

            m_loadingControl = new WPFControls.View3DStates.RealTime3DEngineStatesPresenterView();

            // Makes the WPF loading window owned by this WinForms window. Reading Handle forces
            // the handle to be created here, in the constructor.
            System.Windows.Interop.WindowInteropHelper w3 = new System.Windows.Interop.WindowInteropHelper(m_loadingControl);
            w3.Owner = Handle;

            Opacity = 0;
            ChangeOpacityOnHide = true;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Refreshes the menu state before each popup: the living wall check mark, and
        /// import/export, which are hidden for one particular customer ID. The menu opens near the
        /// top-right corner with a DPI-scaled offset.
        /// </summary>
        void m_menuItemMoreActions_Click(object sender, EventArgs e)
        {
            bool bIsVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
            m_menuItemStartLivingWall.Checked = bIsVisible;

            m_menuItemExport.Visible = !Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia();
            m_menuItemImport.Visible = !Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia();

            m_contextMenuMoreActions.Show(this, new Point(Width - m_contextMenuMoreActions.Width - DpiCompensateHelper.CompensateDpi(10), DpiCompensateHelper.CompensateDpi(30)));

        }

        /// <summary>
        /// Walks up the parent chain from the control that opened the context menu until it reaches
        /// the enclosing UserControl, which is the column itself. It returns null when there is
        /// none.
        /// </summary>
        private Control GetConfiguratorControl(Control control)
        {
            if (control == null)
                return null;

            if (control is UserControl)
                return control;

            return GetConfiguratorControl(control.Parent);
        }

        /// <summary>
        /// Hides a column by unchecking every property item with that column type. It then saves
        /// the items and rebuilds the panels, so the choice persists.
        /// </summary>
        private void m_menuItemRemoveColumn_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            Control configuratorSender = GetConfiguratorControl((menuItem.Owner as ContextMenuStrip)?.SourceControl);

            ConfiguratorColumns? databaseTypes = ConfiguratorColumnManager.SelectedConfiguratorColumn(configuratorSender);

            if (!databaseTypes.HasValue)
                return;

            var objs = ConfiguratorPropertyHelper.GetConfiguratorPropertyItems();
            foreach (ConfiguratorPropertyItem obj in objs)
            {
                if (obj.DatabaseType == databaseTypes.Value)
                    obj.IsChecked = false;
            }

            ConfiguratorPropertyHelper.SaveConfiguratorPropertyItems(objs);

            InitConfigurationPanels();
            UpdateControlLayouts();
        }

        /// <summary>
        /// Moves a column one place to the right. Columns are stored in reverse order in
        /// m_mainPanel.Controls; the docking order appears to be reversed, so the right-hand
        /// neighbour sits at idx - 1. Index 0 (the rightmost) cannot move, and an idx of -1 also
        /// returns here.
        /// </summary>
        private void m_menuItemMoveRight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            Control configuratorSender = GetConfiguratorControl((menuItem.Owner as ContextMenuStrip)?.SourceControl);
            ConfiguratorColumns? databaseTypes1 = ConfiguratorColumnManager.SelectedConfiguratorColumn(configuratorSender);

            if (!databaseTypes1.HasValue)
                return;

            var idx = m_mainPanel.Controls.IndexOf(configuratorSender);

            if (idx <= 0)
                return;

            Control rightSibling = m_mainPanel.Controls[idx - 1];

            ConfiguratorColumns? databaseTypes2 = ConfiguratorColumnManager.SelectedConfiguratorColumn(rightSibling);

            if (!databaseTypes2.HasValue)
                return;

            // Ordering lives in the saved property item list, not in the panel. The two items'
            // indices are found and one is moved to the other's position, then the panels are
            // rebuilt from the saved order.
            var objs = ConfiguratorPropertyHelper.GetConfiguratorPropertyItems();
            ConfiguratorPropertyItem o1 = null;
            ConfiguratorPropertyItem o2 = null;
            foreach (ConfiguratorPropertyItem obj in objs)
            {
                if (obj.DatabaseType == databaseTypes1.Value)
                    o1 = obj;

                if (obj.DatabaseType == databaseTypes2.Value)
                    o2 = obj;
            }

            // Nothing changes if either column has no property item.
            if (o1 == null || o2 == null)
                return;

            int indexOf1 = objs.IndexOf(o1);
            int indexOf2 = objs.IndexOf(o2);

            objs.Move(indexOf1, indexOf2);

            ConfiguratorPropertyHelper.SaveConfiguratorPropertyItems(objs);

            InitConfigurationPanels();
            UpdateControlLayouts();

        }

        /// <summary>
        /// Mirror of move-right. The left-hand neighbour is at idx + 1, and the last control cannot
        /// move further left.
        /// </summary>
        private void m_menuItemMoveLeft_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            Control configuratorSender = GetConfiguratorControl((menuItem.Owner as ContextMenuStrip)?.SourceControl);

            ConfiguratorColumns? databaseTypes1 = ConfiguratorColumnManager.SelectedConfiguratorColumn(configuratorSender);
            
            if (!databaseTypes1.HasValue)
                return;

            var idx = m_mainPanel.Controls.IndexOf(configuratorSender);
            // A column that is not found (idx -1) would pass this check and read Controls[0], but
            // the later type lookups still have to succeed before anything moves.
            if (idx >= m_mainPanel.Controls.Count - 1)
                return;

            Control leftSibling = m_mainPanel.Controls[idx + 1];
            ConfiguratorColumns? databaseTypes2 = ConfiguratorColumnManager.SelectedConfiguratorColumn(leftSibling);

            if (!databaseTypes2.HasValue)
                return;
            
            
            var objs = ConfiguratorPropertyHelper.GetConfiguratorPropertyItems();
            ConfiguratorPropertyItem o1 = null;
            ConfiguratorPropertyItem o2 = null;

            foreach (ConfiguratorPropertyItem obj in objs)
            {
                if (obj.DatabaseType == databaseTypes1.Value)
                    o1 = obj;

                if (obj.DatabaseType == databaseTypes2.Value)
                    o2 = obj;
            }

            if (o1 == null || o2 == null)
                return;

            int indexOf1 = objs.IndexOf(o1);
            int indexOf2 = objs.IndexOf(o2);

            objs.Move(indexOf1, indexOf2);

            ConfiguratorPropertyHelper.SaveConfiguratorPropertyItems(objs);

            InitConfigurationPanels();
            UpdateControlLayouts();
        }

        /// <summary>
        /// Each show-only mode switches to the single large image control (true). Show-all uses the
        /// three small view boxes (false).
        /// </summary>
        private void m_menuItemShowOnlySanitary_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.AllInOneSanitary;

            CreateImageControl(true);
            InitConfigurationPanels();
            UpdateControlLayouts();
            UpdateConfiguratorControls();
        }

        private void m_menuItemShowOnlyTile_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.AllInOneTile;

            CreateImageControl(true);

            InitConfigurationPanels();
            UpdateControlLayouts();
            UpdateConfiguratorControls();
        }

        private void m_menuItemShowOnlyOther_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.Other;

            CreateImageControl(true);
            InitConfigurationPanels();
            UpdateControlLayouts();
            UpdateConfiguratorControls();
        }

        private void m_menuItemShowAll_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.AllInOne;

            CreateImageControl(false);
            InitConfigurationPanels();
            UpdateControlLayouts();
            UpdateConfiguratorControls();
        }

        /// <summary>
        /// Escape closes the dialog. Enter triggers an apply and is then still passed to the base,
        /// so the focused control also sees it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            if (keyData == Keys.Enter)
                ApplyConfiguratooor(null, null);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Keeps the preview column square-ish: the view panel width and each of the three picture
        /// heights equal a third of the right panel's height. For example, a height of 673 gives
        /// 224.
        /// </summary>
        void _panelsPanel_SizeChanged(object sender, EventArgs e)
        {
            int nWidth = _rightControlsPanel.Height / 3;

            _viewPanel.Width = nWidth;
            m_topPictureBox.Height = nWidth;
            m_leftViewPictureBox.Height = nWidth;
            m_rightViewPictureBox.Height = nWidth;
        }

        /// <summary>
        /// Subscribes to framework-wide events and preloads data. None of these subscriptions are
        /// removed anywhere in the shown code, so they live as long as the framework objects do.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            SetSkinResources();

            Framework.Get.SaniSelector.LayoutManager.GeneratedNewLayoutEvent += LayoutManager_GeneratedNewLayoutEvent;

            Framework.Get.EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;
            InitStringResources();
            Framework.Get.DocumentManager.OnNewMainDocumentCreated += DocumentManager_OnNewMainDocumentCreated;
            Framework.Get.DocumentManager.OnDocumentLoaded += DocumentManager_OnDocumentLoaded;

            // A first layout event must initialize the layout column.
            _needInit = true;

            InitFirstStyle();
            // Collects the distinct DRAMETRO database IDs from the armature and accessory sets and
            // starts loading them in background threads before the columns need them. Duplicates
            // are skipped so no database is queued twice.
            var drametroDatabaseIdsToLoad = new List<string>();
            if (ConfiguratorCurrentSelectionManager.CurrentArmatureSet != null)
                drametroDatabaseIdsToLoad = ConfiguratorCurrentSelectionManager.CurrentArmatureSet.GetDRAMETRODatabaseIds();
            if (ConfiguratorCurrentSelectionManager.CurrentAccessorySet != null)
            {
                var accessoryIds = ConfiguratorCurrentSelectionManager.CurrentAccessorySet.GetDRAMETRODatabaseIds();
                foreach (var id in accessoryIds)
                {
                    if (!drametroDatabaseIdsToLoad.Contains(id))
                        drametroDatabaseIdsToLoad.Add(id);
                }
            }

            if (drametroDatabaseIdsToLoad.Count > 0)
                DrametroDBManager.LoadDatabasesInSeparateThreads(drametroDatabaseIdsToLoad, true, null);

            ConfiguratorColumnManager.UpdateLayouts += ConfiguratorColumnManager_UpdateLayouts;
            ConfiguratorColumnManager.StylesChanged += ConfiguratorColumnManager_StylesChanged;
            ConfiguratorColumnManager.SelectionChanged += (item, databaseType) => _configuratorPanel_OnObjectSelect(item, (ConfiguratorColumns)databaseType);
            ConfiguratorColumnManager.CurrentDBTypeChanged += ConfiguratorColumnManager_CurrentDBTypeChanged;
            ConfiguratorCurrentSelectionManager.ApplyingChanged += ConfiguratorCurrentSelectionManager_ApplyingChanged;
            ConfiguratorCurrentSelectionManager.FloorTileApplied += ConfiguratorCurrentSelectionManager_FloorTileApplied;

            ConfiguratorCurrentSelectionManager.SanitarySetChanged += ConfiguratorCurrentSelectionManager_SanitarySetChanged;

            ConfiguratorColumnManager.SetContextMenu(m_contextMenuBasket);
            
            m_contextMenuMoreActions.ImageScalingSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));
            m_contextMenuBasket.ImageScalingSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24));

            _topViewCtrl.SetSelectedWorckMode(ModuleProperties.Instance.SelectedConfiguratorWorckMode);
            _topViewCtrl.SetApplyButtonActive(ModuleProperties.Instance.ConfiguratorAutoApply);
            _topViewCtrl.CloseButtonClick += m_goOut3DButton_Click;
            _topViewCtrl.ShowMoreButtonClick += m_menuItemMoreActions_Click;
            _topViewCtrl.PlayButtonClick += m_goTo3DButton_Click;
            _topViewCtrl.ApplyButtonClick += ApplyConfiguratooor;
            _topViewCtrl.SelectedModeChanged += TopViewControlSelectedModeChanged;

            // The menu check mark and the top view apply button both mirror the persisted
            // auto-apply flag.
            m_autoApply.Checked = ModuleProperties.Instance.ConfiguratorAutoApply;
        }

        private void EditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        private void InitStringResources()
        {
            // Mode 0 is AllInOne. The menu text names the mode to switch to, not the current one.
            if ((int)ModuleProperties.Instance.SelectedConfiguratorWorckMode == 0)
                m_menuItemChangeMode.Text = ControlsStrings.STEP_BY_STEP;
            else
                m_menuItemChangeMode.Text = ControlsStrings.ALL_IN_ONE;

            m_menuItemSaveStyle.Text = ControlsStrings.SAVE_STYLE;
            m_menuItemSettings.Text = ControlsStrings.SETTINGS;
            m_menuItemImport.Text = ControlsStrings.IMPORT_FROM_FILE;
            m_menuItemExport.Text = ControlsStrings.EXPORT_TO_FILE;
            m_autoApply.Text = ControlsStrings.APPLY_CHANGES_AUTOMATICALLY;
            _topViewCtrl.InitStringResources();

            ConfiguratorColumnManager.InitStringResources();
        }

        private void ConfiguratorColumnManager_CurrentDBTypeChanged(ConfiguratorColumns configuratorColumn)
        {
            ModuleProperties.Instance.CurrentConfiguratorColumn = configuratorColumn;
        }

        /// <summary>
        /// After a floor tile is applied, the tiling optimization column is refreshed only if it is
        /// shown and a new layout has been applied.
        /// </summary>
        void ConfiguratorCurrentSelectionManager_FloorTileApplied(object sender, EventArgs e)
        {
            if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization) && m_newTiling)
            {
                ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();
            }
        }

        /// <summary>
        /// In auto-apply mode, any change to the applied state forces fresh previews. When
        /// auto-apply is off, the previews wait for an explicit apply.
        /// </summary>
        void ConfiguratorCurrentSelectionManager_ApplyingChanged(object sender, EventArgs e)
        {
            if (ModuleProperties.Instance.ConfiguratorAutoApply)
            {
                PreviewGenerator.RegeneratePreview = true;
                UpdateConfiguratorControls();
            }
        }

        /// <summary>
        /// A different sanitary set can need other manufacturer databases, so the open connections
        /// are resynced.
        /// </summary>
        void ConfiguratorCurrentSelectionManager_SanitarySetChanged(object sender, EventArgs e)
        {
            UpdateDBManagers();
            ConfiguratorColumnManager.m_configuratorPropertiesControl?.SetDefaultState();
        }

        private void InitFirstStyle()
        {
            var settings = ConfiguratorSettingsManager.GetDefaultConfiguratorStyles();
            OnCurrentSettingsChanged(settings);
        }

        /// <summary>
        /// Pushes a saved style (or the defaults when settings is null) into the shared selection
        /// manager. A lookup that finds nothing leaves the previous selection unchanged. The order
        /// matters: boards and sets are set first, and SetCurrentSanitarySet runs last so it sees
        /// all of them.
        /// </summary>
        void OnCurrentSettingsChanged(ConfiguratorSettingsItem settings)
        {
            LightTemplateProperties lightTemplateProperties = ConfiguratorSettingsManager.GetLightTemplate(settings?.CurrentLightTemplate);

            if (lightTemplateProperties != null)
                ConfiguratorCurrentSelectionManager.SetLightTemplate(lightTemplateProperties);

            ObjectSet newArmatureSet = GetObjectSet(SanitaryCategoryTypes.Armature, settings?.CurrentArmatureSet);
            if (newArmatureSet != null)
                ConfiguratorCurrentSelectionManager.SetSelectedArmatureSet(newArmatureSet as ArmatureSet);

            ObjectSet newAccessorySet = GetObjectSet(SanitaryCategoryTypes.Accessory, settings?.CurrentAccessorySet);
            if (newAccessorySet != null)
                ConfiguratorCurrentSelectionManager.SetSelectedAccessorySet(newAccessorySet as AccessorySet);

            WallTileBoard newWallTileBoard = ConfiguratorSettingsManager.GetWallTileBoard(settings?.CurrentWallTileBoard);

            if (newWallTileBoard != null)
                ConfiguratorCurrentSelectionManager.CurrentWallTileBoard = newWallTileBoard;

            // Restores the wall tile set only when the style names one that still exists.
            if (settings != null && !string.IsNullOrEmpty(settings.TileSetID))
            {
                TileSet tileSet = GetTileSetFromBDSettings(settings.TileSetID, Destinations.Wall);
                if (tileSet != null)
                    Priteza.Framework.Get.TileSelector.CurrentWallTileSet = tileSet;
            }

            // With no saved settings, defaults are taken from the first wall tile set and the
            // first tile composition, if there are any.
            if (settings == null)
            {
                List<ConfiguratorImageListViewItem> items = ConfiguratorListViewItemManager.GetListViewItems(ConfiguratorColumns.WallTileSets);

                if (items.Count > 0)
                {
                    TileSet tileSet = GetTileSetFromBDSettings(((TileSet)items[0].ConfiguratorObject).ID, Destinations.Wall);
                    if (tileSet != null)
                        Priteza.Framework.Get.TileSelector.CurrentWallTileSet = tileSet;

                }

                ConfiguratorColumnManager.UpdateTileFilterControl();

                List<TilingComposition> compositions = TileCompositionManager.GetCompositions();

                if (compositions.Count > 0)
                {
                    ConfiguratorCurrentSelectionManager.SelectedWallTileComposition = compositions[0].Name;
                }
            }

            FloorTileBoard newFloorTileBoard = ConfiguratorSettingsManager.GetFloorTileBoard(settings?.CurrentFloorTileBoard);

            if (newFloorTileBoard != null)
                ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard = newFloorTileBoard;

            ObjectSet obj = GetObjectSet(SanitaryCategoryTypes.LayoutSanitarySets, settings?.CurrentSanitarySet);
            if (obj != null)
                ConfiguratorCurrentSelectionManager.SetSelectedSanitarySet(obj as SanitarySet);

            // Everything below applies only to a real saved style. A null settings object leaves
            // the filters, basket and furniture as they are.
            if (settings != null)
            {
                m_useBasket = settings.UseBasket;
                Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator = settings.UseBasket;

                Priteza.Datamodel.Document.Basket.SelectionBasketItems basket = SelectionBasketManager.Instance.GetBasketByFolder(settings.CurrentBasket);
                Framework.Get.SaniSelector.LayoutManager.SelectedConfiguratorBasket = basket;

                ConfiguratorCurrentSelectionManager.SelectedFloorTileBrands = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentFloorTileBrandsIDs);
                ConfiguratorCurrentSelectionManager.SelectedFloorTileSeries = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentFloorTileSeriesIDs);
                ConfiguratorCurrentSelectionManager.SelectedFloorTileFormats = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentFloorTileFormatIDs);
                ConfiguratorCurrentSelectionManager.SelectedFloorTileColors = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentFloorTileColorIDs);

                ConfiguratorCurrentSelectionManager.FloorTileID = settings.CurrentFloorTileID;

                ConfiguratorCurrentSelectionManager.SelectedWallMainTileBrands = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallMainTileBrandsIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileSeries = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallMainTileSeriesIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileFormats = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallMainTileFormatIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileColors = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallMainTileColorIDs);

                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileBrands = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallAccentTileBrandsIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileSeries = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallAccentTileSeriesIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileFormats = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallAccentTileFormatIDs);
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileColors = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(settings.CurrentWallAccentTileColorIDs);

                ConfiguratorCurrentSelectionManager.UseFloorTileBoard = settings.UseFloorTileBoard;

                ConfiguratorCurrentSelectionManager.SelectedWallTileComposition = settings.SelectedWallTileComposition;

                ConfiguratorCurrentSelectionManager.ShowerDrainSelected(settings.SelectedShwerDrainID);
                ConfiguratorCurrentSelectionManager.SetFurniture(settings.SelectedFurnitureBrandID, settings.SelectedFurnitureID, settings.IsEnabledFurniture);

                ConfiguratorCurrentSelectionManager.UseWallTileComposition = settings.UseWallTileComposition;
                ConfiguratorCurrentSelectionManager.UseSetForComposition = settings.UseSetForComposition;

                ConfiguratorCurrentSelectionManager.WallMainTileID = settings.WallMainTileID;
                ConfiguratorCurrentSelectionManager.WallAccentTileID = settings.WallAccentTileID;

                ConfiguratorCurrentSelectionManager.CurrentTileSetID = settings.TileSetID;
            }

            Framework.Get.OperationManager.Execute("void RoomEditor::SetCurrentSanitarySet()");
        }

        /// <summary>
        /// Looks the set up by name. If it is missing or the name is null, it falls back to the
        /// first item listed in the matching column. Layout sanitary sets use the
        /// SanitarySetsAndBaskets column, which is the default for any other category. The result
        /// is null when that column is empty.
        /// </summary>
        private ObjectSet GetObjectSet(SanitaryCategoryTypes category, string name)
        {
            ObjectSet newSet = ConfiguratorSettingsManager.GetSanitarySet(name, category);

            if (newSet == null)
            {
                ConfiguratorColumns configurator = ConfiguratorColumns.SanitarySetsAndBaskets;

                if (category == SanitaryCategoryTypes.Accessory)
                    configurator = ConfiguratorColumns.AccessorySets;

                if (category == SanitaryCategoryTypes.Armature)
                    configurator = ConfiguratorColumns.ArmatureSets;

                List<ConfiguratorImageListViewItem> items = ConfiguratorListViewItemManager.GetListViewItems(configurator);

                if (items.Count > 0)
                    newSet = ConfiguratorSettingsManager.GetSanitarySet(items[0].ID, category);
            }

            return newSet;
        }

        /// <summary>
        /// Keeps exactly the needed manufacturer connections open. It opens those that became
        /// needed and closes those no longer needed. Entries that have been closed stay in the
        /// dictionary with a false flag, so they can be reopened cheaply.
        /// </summary>
        void UpdateDBManagers()
        {
            List<SaniManufacturerDBManager> managers = GetSelectDBManagers();

            foreach (SaniManufacturerDBManager manager in managers)
            {
                if (!m_dbManagersCurrentlyOpen.ContainsKey(manager.DBInfo.BrandID))
                    m_dbManagersCurrentlyOpen.Add(manager.DBInfo.BrandID, new KeyValuePair<SaniManufacturerDBManager, bool>(manager, false));

                // Dictionary values are immutable pairs, so the flag is changed by replacing the
                // whole pair.
                if (!m_dbManagersCurrentlyOpen[manager.DBInfo.BrandID].Value)
                {
                    m_dbManagersCurrentlyOpen[manager.DBInfo.BrandID] = new KeyValuePair<SaniManufacturerDBManager, bool>(manager, true);
                    m_dbManagersCurrentlyOpen[manager.DBInfo.BrandID].Key.OpenConnection();
                }
            }

            // Keys are collected first because the dictionary cannot be modified while it is being
            // enumerated.
            List<string> close = new List<string>();
            foreach (var pair in m_dbManagersCurrentlyOpen)
            {
                if (!managers.Contains(pair.Value.Key))
                    close.Add(pair.Key);
            }
            for (int i = 0; i < close.Count; i++)
            {
                var item = m_dbManagersCurrentlyOpen[close[i]];
                if (item.Value)
                {
                    m_dbManagersCurrentlyOpen[close[i]] = new KeyValuePair<SaniManufacturerDBManager, bool>(item.Key, false);
                    item.Key.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Calls CloseConnection on every tracked manager regardless of its open flag. The caller
        /// clears the dictionary afterwards.
        /// </summary>
        void CloseDBManagerConnections()
        {
            foreach (var pair in m_dbManagersCurrentlyOpen)
                pair.Value.Key.CloseConnection();
        }

        /// <summary>
        /// Union of the manufacturers behind the current layout sets, accessory set, armature set,
        /// furniture and shower tray. Each manager appears once, and objects whose database is not
        /// a SaniDatabase are skipped.
        /// </summary>
        private List<SaniManufacturerDBManager> GetSelectDBManagers()
        {
            List<SaniManufacturerDBManager> managers = Framework.Get.SaniSelector.LayoutManager.GetSaniSetManufacturer();
            if (ConfiguratorCurrentSelectionManager.CurrentAccessorySet != null)
            {
                var objects = ConfiguratorCurrentSelectionManager.CurrentAccessorySet.GetAllObjects();
                foreach (var obj in objects)
                {
                    var db = SanitaryDatabaseManager.Instance.GetDatabase(obj.BrandID);
                    if (db is SaniDatabase sanidb)
                    {
                        var manager = SaniDBManager.Instance.GetManufacturerDBManager(sanidb.Database);
                        if (manager != null && !managers.Contains(manager))
                            managers.Add(manager);
                    }
                }
            }
            if (ConfiguratorCurrentSelectionManager.CurrentArmatureSet != null)
            {
                var objects = ConfiguratorCurrentSelectionManager.CurrentArmatureSet.GetAllObjects();
                foreach (var obj in objects)
                {
                    var db = SanitaryDatabaseManager.Instance.GetDatabase(obj.BrandID);
                    if (db is SaniDatabase sanidb)
                    {
                        var manager = SaniDBManager.Instance.GetManufacturerDBManager(sanidb.Database);
                        if (manager != null && !managers.Contains(manager))
                            managers.Add(manager);
                    }
                }
            }
            if (!string.IsNullOrEmpty(ConfiguratorCurrentSelectionManager.SelectedFurnitureID))
            {
                var db = SanitaryDatabaseManager.Instance.GetDatabase(ConfiguratorCurrentSelectionManager.SelectedFurnitureBrandID);
                if (db is SaniDatabase sanidb)
                {
                    var manager = SaniDBManager.Instance.GetManufacturerDBManager(sanidb.Database);
                    if (manager != null && !managers.Contains(manager))
                        managers.Add(manager);
                }
            }
            if (ConfiguratorCurrentSelectionManager.CurrentShowerTray != null)
            {
                var db = SanitaryDatabaseManager.Instance.GetDatabase(ConfiguratorCurrentSelectionManager.CurrentShowerTray.BrandID);
                if (db is SaniDatabase sanidb)
                {
                    var manager = SaniDBManager.Instance.GetManufacturerDBManager(sanidb.Database);
                    if (manager != null && !managers.Contains(manager))
                        managers.Add(manager);
                }
            }
            return managers;
        }

        private TileSet GetTileSetFromBDSettings(string id, Destinations destination)
        {
            TileSet set = TilesetManager.Instance.GetTileSetByID(id);
            if(set != null)
                return set;
            else
                return null;
        }

        /// <summary>
        /// A new or loaded document invalidates the cached tiling, the start folder and the
        /// previews, and requests a fresh first layout.
        /// </summary>
        void DocumentManager_OnNewMainDocumentCreated()
        {
            m_startLoadedFolder = string.Empty;
            m_newTiling = false;
            m_tilingConfiguration = null;
            _needInit = true;
            InitImageControls();
        }

        void DocumentManager_OnDocumentLoaded(object sender, EventArgs e)
        {
            m_startLoadedFolder = string.Empty;
            m_newTiling = false;
            m_tilingConfiguration = null;
            _needInit = true;
            InitImageControls();
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            SetSkinResources();
        }

        private void SetSkinResources()
        {
            m_menuItemSaveStyle.Image = Framework.Get.SkinManager.GetIconById("Main\\Save.ico", 16).ToBitmap();
            m_menuItemSettings.Image = Framework.Get.SkinManager.GetIconById("Main\\properties.ico", 16).ToBitmap();
            m_menuItemImport.Image = Framework.Get.SkinManager.GetIconById("Main\\import.ico", 16).ToBitmap();
            m_menuItemExport.Image = Framework.Get.SkinManager.GetIconById("Main\\export.ico", 16).ToBitmap();
            m_menuItemChangeMode.Image = Framework.Get.SkinManager.GetIconById("Main\\configuration.ico", 16).ToBitmap();

            ConfiguratorColumnManager.InitSkinResources();

            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuBasket);
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuMoreActions);
            _topViewCtrl.InitSkinResources();
        }
        
        private void ConfiguratorForm_Load(object sender, EventArgs e)
        {
            Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 0, null);
        }

        /// <summary>
        /// Showing hides the main toolbars and remembers the camera state. Hiding undoes the
        /// session: it cancels layout generation, persists the current selections as the current
        /// settings, resets the framework flags and closes the database connections. The base call
        /// is guarded so that a failure there does not skip this bookkeeping.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            try
            {
                base.OnVisibleChanged(e);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ConfiguratorForm::OnVisibleChanged", ex);
            }

            if (Visible)
            {
                m_currentViewNoInitAtStart = Framework.Get.CurLevel.Document.Camera.Initialized;
                Framework.Get.UIManager.StandardToolBar.Visible = false;
                Framework.Get.UIManager.StandardToolBar3D.Visible = false;
            }
            else
            {
                ConfiguratorColumnManager.HideTileSeriasTree();

                Framework.Get.CurLevel.Document.Camera.Initialized = m_currentViewNoInitAtStart;
                Framework.Get.SaniSelector.LayoutManager.CancelGeneratingLayout();
                // The settings must be captured before the basket flag is reset below, because
                // they record UseBasketFromConfigurator.
                ConfiguratorSettingsItem currentSettings = SaveCurrentConfiguratorSetting();
                m_useBasket = Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator;
                Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator = false;
                Framework.Get.SaniSelector.LayoutManager.UseSetFromConfigurator = false;
                ConfiguratorSettingsManager.SaveDefaultConfiguratorStyles(currentSettings);
                LightsTemplatesDatabaseManager.NotUpdateTemplate = false;
                m_needToUpdateLightTemplate = true;

                m_startRoomCopy = null;
                ConfiguratorColumnManager.StackLayout_CurrentDBChanged(null);

                if (ConfiguratorCurrentSelectionManager.CurrentSanitarySet != null)
                    RecentObjectSetManager.Instance.AddToRecent(ConfiguratorCurrentSelectionManager.CurrentSanitarySet);

                // Clearing the last-applied cache means the next apply after reopening re-applies
                // every set that is present.
                m_currentLayout = null;
                m_currentArmatureSet = null;
                m_currentAccessorySet = null;
                m_currentLightTemplateProperties = null;
                m_currentFloorTileBoard = null;
                m_currentWallTileBoard = null;
                m_currentSanitarySet = null;

                ConfiguratorCurrentSelectionManager.RemoveAppliedItem();

                CloseDBManagerConnections();
                m_dbManagersCurrentlyOpen.Clear();

                MainPritezaForm main = Framework.Get.EditionManager?.CurrentEdtion?.MainForm as MainPritezaForm;

                main?.SetToolBar();

                // When leaving a 3D session, the current camera is turned into an unnamed
                // viewpoint and re-activated, so the view and the hidden objects carry over.
                if (Framework.Get.UIManager.ViewMode == ViewModes.View3D)
                {
                    Viewpoint oldView = new Viewpoint(string.Empty);
                    oldView.Assign(Framework.Get.Camera);
                    oldView.SaveInvisibleObjects(Framework.Get.CurLevel);

                    Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(oldView, Framework.Get.CurRoom);
                }
                
                bool bIsVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
                if (bIsVisible)
                    Priteza.Framework.Get.OperationManager.Execute("void LivingWall::Close()", null);
            }
        }

        /// <summary>
        /// Returns true unless the document folder is still the one that was open when the dialog
        /// was shown. An empty start folder (a new or loaded document) always asks.
        /// </summary>
        public bool AskToSaveProject()
        {
            if (string.IsNullOrEmpty(m_startLoadedFolder))
                return true;

            return m_startLoadedFolder != Framework.Get.Document.FolderPath;
        }

        /// <summary>
        /// Two guarded phases. If the framework setup fails, the panels are still built.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            try
            {
                base.OnShown(e);

                m_startLoadedFolder = Framework.Get.Document.FolderPath;

                // The room is copied only once per session; the copy is cleared on hide.
                if (m_startRoomCopy == null)
                    m_startRoomCopy = Priteza.Framework.UI.Auxiliary.Copier.LightRoomCopyWithImpacts(Framework.Get.CurRoom);

                UpdateDBManagers();

                Framework.Get.SaniSelector.LayoutManager.UseSetFromConfigurator = true;
                if (m_useBasket)
                    Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator = true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ConfiguratorForm::OnShown", ex);
            }

            try
            {

                InitConfigurationPanels();

                if (m_needToUpdateLightTemplate)
                    ConfiguratorColumnManager.FillControl(ConfiguratorColumns.LightTemplates);

                UpdateControlLayouts();

                ConfiguratorColumnManager.RunSaniLayoutUpdate();

                // The remembered layout is selected without triggering the selection handler.
                _eventsWork = false;
                if (m_newLayout != null && ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
                {
                    ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout).SelectProductInGallery(m_newLayout);
                }
                _eventsWork = true;

                // Without a layout column there is no layout event to trigger the first preview,
                // so it is built here directly.
                if (ModuleProperties.Instance.ConfiguratorAutoApply && !ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
                {
                    PreviewGenerator.RegeneratePreview = true;
                    UpdateConfiguratorControls();
                }

                // Set after the first fill, so later template refreshes within the session are
                // suppressed. It is reset on hide.
                LightsTemplatesDatabaseManager.NotUpdateTemplate = true;
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ConfiguratorForm::OnShown2", ex);
            }
        }

        /// <summary>
        /// Rebuilds all columns for the current mode. Property panels get a fixed width of 195
        /// DPI-scaled pixels. When auto width is on, the other columns share the rest equally. For
        /// example, a form width of 1424 minus a view of 219, a splitter of 2 and one property
        /// panel of 195 leaves 1008, so 4 list columns get 252 each. With no list columns, no
        /// column is resized.
        /// </summary>
        public void InitConfigurationPanels()
        {
            ConfiguratorColumnManager.HideTileSeriasTree();

            m_mainPanel.SuspendLayout();

            using (new WaitCursor())
            {
                m_mainPanel.AutoScroll = true;
                m_mainPanel.Controls.Clear();

                // Mode 0 (AllInOne) uses the three small previews; every other mode uses the
                // single image control.
                CreateImageControl(((int) ModuleProperties.Instance.SelectedConfiguratorWorckMode) != 0);

                List<Control> items = ConfiguratorColumnManager.CreateAllColumnsSettings(ModuleProperties.Instance.SelectedConfiguratorWorckMode);

                int nPanelsWidth = 0;
                List<Control> listControls = new List<Control>();

                foreach (var item in items)
                {
                    if (item is ConfiguratorPropertiesControl)
                    {
                        item.Width = DpiCompensateHelper.CompensateDpi(195);
                        nPanelsWidth += item.Width;
                    }
                    else
                    {
                        listControls.Add(item);
                    }
                }

                // Gives the list views the start-of-session room copy to compare against.
                ConfiguratorColumnManager.StackLayout_CurrentDBChanged(m_startRoomCopy);

                int count = listControls.Count;
                int wholeWidth = Width - (_viewPanel.Width + _splitterLeftRight.Width + nPanelsWidth);
                int configuratorWidth = count > 0 ? wholeWidth / count : 0;

                foreach (var item in listControls)
                {
                    if (ModuleProperties.Instance.ConfiguratorAutoWidth)
                    {
                        item.Width = configuratorWidth;
                        
                        if(item is ConfiguratorPanel configuratorPanel)
                            configuratorPanel.AdjustThumbsSizeForMovementMode();

                        if (item is ConfiguratorObjectListView configuratorObjectListView)
                           configuratorObjectListView.UpdateItemSize();

                        if(item is TileSeriasTreeView tileSeriasTreeView)
                            tileSeriasTreeView.UpdateItemSize();
                    }
                    else
                    {
                        if (item is ConfiguratorPanel configuratorPanelC)
                            configuratorPanelC.ApplyThumbsSizeForCurrentDb();

                        if (item is ConfiguratorObjectListView configuratorObjectListView)
                            configuratorObjectListView.SetItemSize();

                        if (item is TileSeriasTreeView data)
                            data.LoadItemSize();
                    }
                }
                // All items are added, including the property panels; only the list columns are
                // resized here.
                m_mainPanel.Controls.AddRange(items.ToArray());
            }

            m_mainPanel.ResumeLayout(true);
        }

        void m_mainPanel_Scroll(object sender, ScrollEventArgs e)
        {
            ConfiguratorColumnManager.HideTileSeriasTree();
        }

        /// <summary>
        /// Swaps the right panel between three small view boxes and one large image control. It
        /// returns early if the wanted layout is already present, so repeated calls do not rebuild
        /// it. A saved splitter position of 0 means none is stored, and the default is used: a
        /// third of the height, or half of the form width.
        /// </summary>
        void CreateImageControl(bool onlyImageControl)
        {
            if (_rightControlsPanel.Controls.Contains(m_controlImage) == onlyImageControl)
                return;

            _rightControlsPanel.Controls.Clear();

            if (!onlyImageControl)
            {
                int nHeight = _rightControlsPanel.Height / 3;

                if (ModuleProperties.Instance.AllInOneSpliterPosition != 0)
                    nHeight = ModuleProperties.Instance.AllInOneSpliterPosition;

                _viewPanel.Width = nHeight;
                m_topPictureBox.Height = nHeight;
                m_leftViewPictureBox.Height = nHeight;
                m_rightViewPictureBox.Height = nHeight;

                _rightControlsPanel.Controls.Add(m_rightViewPictureBox);
                _rightControlsPanel.Controls.Add(m_leftViewPictureBox);
                _rightControlsPanel.Controls.Add(m_topPictureBox);
            }
            else
            {
                if (m_controlImage == null)
                {
                    m_controlImage = new ConfiguratorImageControl();
                    m_controlImage.Cursor = Cursors.Hand;
                    m_controlImage.Dock = DockStyle.Fill;
                    m_controlImage.Location = new Point(0, 0);
                    m_controlImage.Name = "m_topViewPictureBox";
                    m_controlImage.Size = new Size(Width / 2, Height);
                    m_controlImage.TabIndex = 0;
                    m_controlImage.TabStop = false;
                    m_controlImage.BorderStyle = BorderStyle.None;
                    m_controlImage.SetVisibleLabel(ModuleProperties.Instance.ConfiguratorAutoApply);
                }

                int nWidth = Width / 2;

                if (ModuleProperties.Instance.SelectedConfiguratorWorckMode == WorckModes.AllInOneSanitary && ModuleProperties.Instance.AllInOneSanitarySpliterPosition != 0)
                    nWidth = ModuleProperties.Instance.AllInOneSanitarySpliterPosition;

                if (ModuleProperties.Instance.SelectedConfiguratorWorckMode == WorckModes.AllInOneTile && ModuleProperties.Instance.AllInOneTileSpliterPosition != 0)
                    nWidth = ModuleProperties.Instance.AllInOneTileSpliterPosition;

                _viewPanel.Width = nWidth;

                _rightControlsPanel.BringToFront();
                _rightControlsPanel.Controls.Add(m_controlImage);
            }
        }

        void ConfiguratorColumnManager_UpdateLayouts(object sender, EventArgs e)
        {
            ReUploadLayouts();
        }

        /// <summary>
        /// Forces a full regeneration of the candidate layouts and re-inits the layout column,
        /// suppressing selection events while it does.
        /// </summary>
        private void ReUploadLayouts()
        {
            Framework.Get.SaniSelector.LayoutManager.NeedFullUpdate = true;
            ConfiguratorPanel panel = ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout);
            if (panel != null)
            {
                _eventsWork = false;
                panel.ApplyLayoutParameters((LayoutParameters)null);
                _eventsWork = true;
            }
        }

        private void ConfiguratorColumnManager_StylesChanged(string newStyle)
        {
            SetNewStyle(newStyle);
        }

        /// <summary>
        /// Handles a user selection in a column. Only the tiling optimization and sanitary layout
        /// columns act here. With auto-apply on, they change the model immediately and request a
        /// preview. Other columns only record the current column. m_needUpdate is held false during
        /// the work so no preview starts halfway through.
        /// </summary>
        private void _configuratorPanel_OnObjectSelect(Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject item, ConfiguratorColumns databaseType)
        {
            if (!_eventsWork)
                return;

            if (item == null)
                return;

            bool needUpdateModel = ModuleProperties.Instance.ConfiguratorAutoApply;
            bool needApplyAll = false;

            m_needUpdate = false;
            ModuleProperties.Instance.CurrentConfiguratorColumn = databaseType;

            switch (databaseType)
            {
                case ConfiguratorColumns.TilingOptimization:
                    {
                        var obj = item as TileOptimizationDatabaseObject;
                        m_tilingConfiguration = obj?.Tag as TilingSchemaConfiguration;
                        if (needUpdateModel)
                        {
                            needApplyAll = true;
                            if (m_tilingConfiguration != null)
                            {
                                Framework.Get.OperationManager.Execute("void TilingFunctionality::SetTileOptimization(TilingSchemaConfiguration)", m_tilingConfiguration);
                            }
                        }
                        break;
                    }
                // A new layout replaces the fixtures, so the armature and accessory sets and the
                // wall composition are re-applied on top of it afterwards.
                case ConfiguratorColumns.SanitaryLayout:
                    {
                        SanitaryLayoutDatabaseObject sanitaryLayoutDBObject = item as SanitaryLayoutDatabaseObject;
                        m_newLayout = sanitaryLayoutDBObject?.Layout;
                        if (needUpdateModel)
                        {
                            needApplyAll = true;
                            if (sanitaryLayoutDBObject != null)
                            {
                                Framework.Get.OperationManager.Execute("void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", sanitaryLayoutDBObject.Layout, false);
                                m_newTiling = true;
                            }
                            
                            if (ConfiguratorCurrentSelectionManager.CurrentArmatureSet != null)
                                ConfiguratorCurrentSelectionManager.ApplyArmatureSet(ConfiguratorCurrentSelectionManager.CurrentArmatureSet);

                            if (ConfiguratorCurrentSelectionManager.CurrentAccessorySet != null)
                                ConfiguratorCurrentSelectionManager.ApplyAccessorySet(ConfiguratorCurrentSelectionManager.CurrentAccessorySet);

                            if (ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard != null && ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization))
                            {
                                ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();
                            }
                            
                            if (ConfiguratorCurrentSelectionManager.UseWallTileComposition)
                                ConfiguratorCurrentSelectionManager.ApplyComposition(true);

                            ConfiguratorColumnManager.RunSaniLayoutUpdate();
                            ConfiguratorCurrentSelectionManager.RemoveAppliedItem();
                        }
                        
                        // Light templates depend on the layout, so they are refreshed even when
                        // auto-apply is off.
                        LightsTemplatesDatabaseManager.RefreshLightTemplates();
                        ConfiguratorColumnManager.FillControl(ConfiguratorColumns.LightTemplates);

                        break;
                    }
            }

            m_needUpdate = true;

            if (needApplyAll)
            {
                // перерисовка
                PreviewGenerator.RegeneratePreview = true;
                UpdateConfiguratorControls();
            }
        }

        /// <summary>
        /// Re-applies the lighting and tiling from the current selections, with each manufacturer
        /// connection held open only for its call. The floor is tiled from the board when boards
        /// are used, otherwise by the default path unless a composition handles it.
        /// </summary>
        private void UpdateAllControls()
        {
            m_needUpdate = false;

            if (ConfiguratorCurrentSelectionManager.CurrentLightTemplate != null)
            {
                string brandID = ConfiguratorCurrentSelectionManager.CurrentLightTemplate.FillLight?.BrandID;
                SaniManufacturerDBManager lightManager = string.IsNullOrEmpty(brandID) ? null : SaniDBManager.Instance.GetManufacturerDBManager(brandID);

                try
                {
                    lightManager?.OpenConnection();
                    ConfiguratorCurrentSelectionManager.ApplyLightTemplate(ConfiguratorCurrentSelectionManager.CurrentLightTemplate);
                }
                finally
                {
                    lightManager?.CloseConnection();
                }
            }

            MaterialLibraryManufacturerDBManager materialManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager("Base Materials");
            try
            {
                materialManager?.OpenConnection();

                if (ConfiguratorCurrentSelectionManager.UseWallTileComposition)
                {
                    ConfiguratorCurrentSelectionManager.ApplyComposition(false);
                }
                else if (ConfiguratorCurrentSelectionManager.CurrentWallTileBoard != null)
                {
                    ConfiguratorCurrentSelectionManager.TileWall(ConfiguratorCurrentSelectionManager.CurrentWallTileBoard, ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard);
                }

                if (ConfiguratorCurrentSelectionManager.UseFloorTileBoard && ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard != null)
                    ConfiguratorCurrentSelectionManager.TileFloor(ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard);

                if (!ConfiguratorCurrentSelectionManager.UseFloorTileBoard && !ConfiguratorCurrentSelectionManager.UseWallTileComposition)
                    ConfiguratorCurrentSelectionManager.TileFloor(false);

                if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization) && m_newTiling)
                    ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();
                
                ConfiguratorColumnManager.RunSaniLayoutUpdate();
            }
            finally
            {
                materialManager?.CloseConnection();
            }


            m_needUpdate = true;
        }

        /// <summary>
        /// Shows the loading window, then rebuilds the previews. With auto-apply on, the rebuild is
        /// debounced through the timer; with it off, it happens synchronously.
        /// </summary>
        public void UpdateConfiguratorControls()
        {
            if (!m_needUpdate)
                return;

            m_loadingControl.UpdateMessage(ControlsStrings.LOADING);
            if (!m_loadingControl.IsVisible)
                m_loadingControl.Show(this, DpiCompensateHelper.CompensateDpi(50), DpiCompensateHelper.CompensateDpi(30));

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
            {
                m_splitTimer.Stop();
                m_splitTimer.Start();
            }
            else
                BuldingRoom();
        }

        /// <summary>
        /// Renders the previews into whichever preview layout is active. Painting of the living
        /// wall 3D view is suspended meanwhile and always resumed. The small layout expects at
        /// least three preview images, in the order top, left, right. Each box keeps its viewpoint
        /// in Tag for click-to-view.
        /// </summary>
        private void BuldingRoom()
        {
            System.DateTime now = System.DateTime.Now;

            bool bIsVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);

            try
            {
                if (bIsVisible)
                    Priteza.Framework.Get.OperationManager.Execute("void LivingWall::SuspendPaint3DView()", null);

                if (_rightControlsPanel.Controls.Contains(m_controlImage))
                {
                    m_controlImage.SetImages();
                }
                else
                {
                    List<KeyValuePair<Image, Viewpoint>> images = PreviewGenerator.GetSmallImageControlPreviews(new System.Drawing.Size(600, 600));
                    m_topPictureBox.Image = images[0].Key;
                    m_topPictureBox.Tag = images[0].Value;
                    m_leftViewPictureBox.Image = images[1].Key;
                    m_leftViewPictureBox.Tag = images[1].Value;
                    m_rightViewPictureBox.Image = images[2].Key;
                    m_rightViewPictureBox.Tag = images[2].Value;
                }

                if (m_loadingControl.IsVisible)
                    m_loadingControl.Hide();

                var end = System.DateTime.Now;
                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    _topViewCtrl.Apply_MouseEnter(end - now);
            }
            finally
            {
                if (bIsVisible)
                    Framework.Get.OperationManager.Execute("void LivingWall::ResumePaint3DView()", null);
            }
        }

        private void InitImageControls()
        {
            m_leftViewPictureBox.Image = null;
            m_leftViewPictureBox.Tag = null;
            m_rightViewPictureBox.Image = null;
            m_rightViewPictureBox.Tag = null;
            m_topPictureBox.Image = null;
            m_topPictureBox.Tag = null;
        }

        private void View_Click(object sender, MouseEventArgs e)
        {
            if (sender is AdvancedPictureBox box)
            {
                if (box.Tag is Viewpoint viewpoint)
                    Framework.Get.DocumentManager.ViewpointManager.ActivateViewpoint(viewpoint, Framework.Get.CurRoom);
            }
        }

        /// <summary>
        /// Runs on a pool thread. The rebuild must happen on the UI thread, hence Invoke. It is
        /// skipped if an apply is in progress.
        /// </summary>
        void m_splitTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_splitTimer.Stop();

            if (!m_needUpdate)
                return;

            Invoke(new MethodInvoker(() =>
            {
                BuldingRoom();
            }));
        }

        #endregion

        #region Render image functions

        /// <summary>
        /// Hides the dialog and switches the main window to the advanced 3D view before activating
        /// rendering.
        /// </summary>
        private void m_goTo3DButton_Click(object sender, EventArgs e)
        {
            Hide();

            Framework.Get.UIManager.SendMessageUrgent(
                   new ChangeUIModeExMessage(
                   Framework.Get.EditionManager.CurrentEdtion.MainForm,
                   "FUNCPANEL/VIEW/ADVANCED",
                   new AssociatedMode(
                   Framework.Get.CurLevel,
                   WorkModeCategories.World,
                   (int)ViewModes.View3D)));

#if OTHER_VERSION // the render module of another version; here the 3D view starts the engine itself
            ModuleImpl.RenderModule.Activate();
#endif
        }

        #endregion

        #region Save and Load style

        /// <summary>
        /// Applies all pending selections with document change notifications blocked, then releases
        /// the block and performs one update. The finally block ensures the block is always
        /// released. In fast ultimate mode with tiles-only, the sanitary part is skipped.
        /// </summary>
        private void ApplyConfiguratooor(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            var hasNewLayout = false;
            var updatePreview = false;
            m_needUpdate = false;
            ChangeManager.Blocked = true;
            ChangeManager.BlockedModifyingDocument = true;

            try
            {
                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.PrintControlLoadingTimes();

                if (ModuleProperties.Instance.SelectedConfiguratorWorckMode != WorckModes.AllInOneTile || !Framework.Get.UIManager.FastUltimateMode)
                    hasNewLayout = ApplySelections(out updatePreview);

                ApplyNewSelections(updatePreview);
                m_needUpdate = true;
            }
            finally
            {
                ChangeManager.Blocked = false;
                ChangeManager.BlockedModifyingDocument = false;
                ChangeManager.PerformUpdate();

                // With auto edges and auto-optimized tiling, profile and miter edges depend on the
                // new geometry, so the whole level is invalidated.
                if (Framework.Get.PritezaSettings.CurrentUserSettings.AutocreateEdges && Framework.Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling)
                {
                    EdgeTypes edgeType = Framework.Get.PritezaSettings.CurrentUserSettings.DefaultEdgeType;
                    if (edgeType == EdgeTypes.Profile || edgeType == EdgeTypes.Miter)
                        ChangeManager.InvalidateLevel(Framework.Get.CurLevel);
                }
            }

            // After a new layout, the layout list is rebuilt without adding the current room
            // layout as an entry, and the applied layout is reselected silently.
            if (hasNewLayout)
            {
                ConfiguratorPanel panel = ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout);
                if (panel != null)
                {
                    SanitaryLayoutDatabaseManager.AddCurrentLayout = false;
                    panel.UpdateObjectsView();
                    SanitaryLayoutDatabaseManager.AddCurrentLayout = true;
                    
                    _eventsWork = false;
                    panel.SelectProductInGallery(m_currentLayout);
                    
                    _eventsWork = true;
                }
            }
            var end = DateTime.Now;
            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                _topViewCtrl.Apply_MouseLeave(end - now);
            
            PreviewGenerator.RegeneratePreview = true;
            UpdateConfiguratorControls();
        }

        /// <summary>
        /// Tiles walls (a board or a composition), then the floor, shower tray and tiling
        /// optimization. Each step runs only when its selection changed by reference or
        /// updatePreview forces it. When no floor board is chosen, a clone of the selector's floor
        /// board is passed to the wall tiling, so the floor's own board is not modified.
        /// </summary>
        private void ApplyNewSelections(bool updatePreview)
        {
            if (!ConfiguratorCurrentSelectionManager.UseWallTileComposition)
            {
                if (updatePreview || (ConfiguratorCurrentSelectionManager.CurrentWallTileBoard != null && m_currentWallTileBoard != ConfiguratorCurrentSelectionManager.CurrentWallTileBoard))
                {
                    DateTime now = DateTime.Now;

                    m_currentWallTileBoard = ConfiguratorCurrentSelectionManager.CurrentWallTileBoard;

                    FloorTileBoard floorBoard = null;
                    if (ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard == null)
                        floorBoard = Framework.Get.TileSelector.CurrentFloorTileBoard != null ? Framework.Get.TileSelector.CurrentFloorTileBoard.Clone() : null;
                    else
                        floorBoard = ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard.Clone();

                    MaterialLibraryManufacturerDBManager materialManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager("Base Materials");
                    try
                    {
                        materialManager?.OpenConnection();

                        ConfiguratorCurrentSelectionManager.TileWall(ConfiguratorCurrentSelectionManager.CurrentWallTileBoard, floorBoard);
                        ConfiguratorCurrentSelectionManager.ApplyLightTemplate();
                    }
                    finally
                    {
                        materialManager?.CloseConnection();
                    }

                    DateTime end = DateTime.Now;

                    if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                        ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.WallTileBoards, end - now);
                }
            }
            else
            {
                DateTime now = DateTime.Now;

                ConfiguratorCurrentSelectionManager.ApplyComposition(updatePreview);

                DateTime end = DateTime.Now;
                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.WallTileCompositions, end - now);
            }

            if (ConfiguratorCurrentSelectionManager.UseFloorTileBoard)
            {
                if (updatePreview || (ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard != null && m_currentFloorTileBoard != ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard))
                {
                    DateTime now = DateTime.Now;

                    m_currentFloorTileBoard = ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard;

                    MaterialLibraryManufacturerDBManager materialManager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager("Base Materials");
                    try
                    {
                        materialManager?.OpenConnection();
                        ConfiguratorCurrentSelectionManager.TileFloor(ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard);
                    }
                    finally
                    {
                        materialManager?.CloseConnection();
                    }

                    DateTime end = DateTime.Now;
                    
                    if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                        ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.FloorTileBoards, end - now);
                }
            }

            if (!ConfiguratorCurrentSelectionManager.UseFloorTileBoard && !ConfiguratorCurrentSelectionManager.UseWallTileComposition)
            {
                DateTime now = DateTime.Now;

                ConfiguratorCurrentSelectionManager.TileFloor(updatePreview);

                DateTime end = DateTime.Now;

                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.FloorTiles, end - now);
            }

            if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization) && m_newTiling)
                ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();

            DateTime nowDrains = DateTime.Now;
            ConfiguratorCurrentSelectionManager.ApplyShowerTray();
            DateTime endDrains = DateTime.Now;

            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.ShowerDrainGroups, endDrains - nowDrains);

            // Re-inits the optimization column with the cached configuration, then applies
            // whatever it has selected.
            if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization))
            {
                if (m_tilingConfiguration != null && ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization))
                    ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();

                DateTime now = DateTime.Now;

                if (ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).GetSelectedItem() is TileOptimizationDatabaseObject obj)
                    Framework.Get.OperationManager.Execute("void TilingFunctionality::SetTileOptimization(TilingSchemaConfiguration)", obj.Tag);

                DateTime end = DateTime.Now;

                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.TilingOptimization, end - now);
            }
        }

        /// <summary>
        /// Applies the layout, sanitary set, armature, accessory, light template and furniture. It
        /// returns true if a new layout was applied. needUpdateTiles becomes true when the layout
        /// or the set changed, and that forces everything after it to re-apply. The layout that is
        /// already in the room is never re-applied.
        /// </summary>
        private bool ApplySelections(out bool needUpdateTiles)
        {
            needUpdateTiles = false;
            bool newLayout = false;

            if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
            {
                IDatabaseObject item = ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout).GetSelectedItem();

                if (item is SanitaryLayoutDatabaseObject obj)
                {
                    if (!obj.IsCurrentRoomLayout && m_currentLayout != obj.Layout)
                    {
                        DateTime now = DateTime.Now;

                        m_currentLayout = obj.Layout;
                        Framework.Get.OperationManager.Execute("void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", obj.Layout, false);

                        m_newTiling = true;
                        needUpdateTiles = true;
                        newLayout = true;

                        DateTime end = DateTime.Now;
                        if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                            ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.SanitaryLayout, end - now);

                        m_currentSanitarySet = ConfiguratorCurrentSelectionManager.CurrentSanitarySet;
                    }
                }
            }

            // The set is applied directly only when no basket is used and no new layout already
            // brought it in. Its manufacturer and DRAMETRO connections are opened around the call and
            // always closed afterwards.
            if ((!m_useBasket && !needUpdateTiles && (m_currentSanitarySet != ConfiguratorCurrentSelectionManager.CurrentSanitarySet)))
            {
                DateTime now = DateTime.Now;

                needUpdateTiles = true;

                m_currentSanitarySet = ConfiguratorCurrentSelectionManager.CurrentSanitarySet;

                List<SaniManufacturerDBManager> open = Framework.Get.SaniSelector.LayoutManager.GetSaniSetManufacturer();
                List<IDrametroDB> openDrametro = Framework.Get.SaniSelector.LayoutManager.GetDrametroSetManufacturer();

                try
                {
                    foreach (var manager in open)
                        manager.OpenConnection();
                    foreach (IDrametroDB manager in openDrametro)
                        manager.OpenConnection(true);

                    // The set is looked up afresh by database, name and category, and gaps are
                    // filled with defaults before it is applied.
                    SanitarySet set = ObjectsetsManager.GetSet(
                        ConfiguratorCurrentSelectionManager.CurrentSanitarySet.DBName,
                        ConfiguratorCurrentSelectionManager.CurrentSanitarySet.Name,
                        ConfiguratorCurrentSelectionManager.CurrentSanitarySet.Category) as SanitarySet;

                    ObjectsetsManager.Instance.FillWithDefaultIfNecessary(set);

                    ConfiguratorCurrentSelectionManager.ApplySanitarySet(set, null, null);
                }
                finally
                {
                    foreach (var manager in open)
                        manager.CloseConnection();

                    foreach (IDrametroDB manager in openDrametro)
                        manager.CloseConnection();
                }

                DateTime end = DateTime.Now;
                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.SanitarySetsAndBaskets, end - now);
            }

            if (needUpdateTiles || (ConfiguratorCurrentSelectionManager.CurrentArmatureSet != null && m_currentArmatureSet != ConfiguratorCurrentSelectionManager.CurrentArmatureSet))
            {
                DateTime now = DateTime.Now;
                m_currentArmatureSet = ConfiguratorCurrentSelectionManager.CurrentArmatureSet;
                ConfiguratorCurrentSelectionManager.ApplyArmatureSet(ConfiguratorCurrentSelectionManager.CurrentArmatureSet);

                DateTime end = DateTime.Now;
                
                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.ArmatureSets, end - now);
            }

            if (needUpdateTiles || (ConfiguratorCurrentSelectionManager.CurrentAccessorySet != null && m_currentAccessorySet != ConfiguratorCurrentSelectionManager.CurrentAccessorySet))
            {
                DateTime now = DateTime.Now;

                m_currentAccessorySet = ConfiguratorCurrentSelectionManager.CurrentAccessorySet;
                ConfiguratorCurrentSelectionManager.ApplyAccessorySet(ConfiguratorCurrentSelectionManager.CurrentAccessorySet);
                DateTime end = DateTime.Now;

                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.AccessorySets, end - now);
            }

            if (needUpdateTiles || (ConfiguratorCurrentSelectionManager.CurrentLightTemplate != null && m_currentLightTemplateProperties != ConfiguratorCurrentSelectionManager.CurrentLightTemplate))
            {
                DateTime now = DateTime.Now;

                m_currentLightTemplateProperties = ConfiguratorCurrentSelectionManager.CurrentLightTemplate;

                LightsTemplatesDatabaseManager.FillFocusPoints(ConfiguratorCurrentSelectionManager.CurrentLightTemplate);
                ConfiguratorCurrentSelectionManager.ApplyLightTemplate(ConfiguratorCurrentSelectionManager.CurrentLightTemplate);
                DateTime end = DateTime.Now;

                if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                    ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.LightTemplates, end - now);
            }

            var nowFurniture = DateTime.Now;

            // Furniture is applied on every call, not just when it changes.
            ConfiguratorCurrentSelectionManager.ApplyFurniture();
            
            var endFurniture = DateTime.Now;
            
            if (Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                ConfiguratorColumnManager.SetControlLoadingTime(ConfiguratorColumns.Furniture, endFurniture - nowFurniture);

            return newLayout;
        }

        /// <summary>
        /// Restores the column selections from cached state without firing selection events.
        /// </summary>
        void UpdateControlLayouts()
        {
            _eventsWork = false;

            if (m_newLayout != null && ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
            {
                ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout).SelectProductInGallery(m_newLayout);
            }

            if (ConfiguratorColumnManager.m_mapPanels.ContainsKey(ConfiguratorColumns.TilingOptimization))
            {
                if (m_newTiling)
                    ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();

                if (m_tilingConfiguration != null)
                    ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.TilingOptimization).UpdateObjectsView();
            }

            _eventsWork = true;
        }

        /// <summary>
        /// Loads a named style. An unknown name does nothing. The filters, list selections and
        /// layouts are refreshed to match, and the style is applied at once when auto-apply is on.
        /// </summary>
        private void SetNewStyle(string style)
        {
            var newSettings = ConfiguratorSettingsManager.GetStyle(style);
            if (newSettings == null)
                return;

            OnCurrentSettingsChanged(newSettings);

            ConfiguratorColumnManager.UpdateTileFilterControl();
            ConfiguratorColumnManager.UpdateWallMainTileFilterControl();
            ConfiguratorColumnManager.UpdateWallAccentTileFilterControl();

            foreach (KeyValuePair<ConfiguratorColumns, Control> panel in ConfiguratorColumnManager.m_mapPanels)
            {
                if (panel.Value is ConfiguratorObjectListView listView)
                    ConfiguratorColumnManager.SetObjectListViewSelection(listView);
            }

            ConfiguratorColumnManager.m_configuratorPropertiesControl?.SetDefaultState();
            ReUploadLayouts();

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
            {
                ApplyConfiguratooor(null, null);
            }
        }

        /// <summary>
        /// Ignored while hidden or once a first layout has been handled. The flag is cleared before
        /// marshaling, so a second event arriving during Invoke is dropped. The event can arrive
        /// from another thread, so handling happens on the UI thread.
        /// </summary>
        private void LayoutManager_GeneratedNewLayoutEvent(LayoutParameters layout)
        {
            if(!Visible || !_needInit)
                return;

            _needInit = false;

            if(InvokeRequired)
            {
                Invoke(new Action<LayoutParameters>(LayoutManager_GeneratedNewLayout), layout);
                return;
            }

            LayoutManager_GeneratedNewLayout(layout);

        }

        void LayoutManager_GeneratedNewLayout(LayoutParameters layout)
        {
            ConfiguratorPanel panel = ConfiguratorColumnManager.GetConfiguratorControl(ConfiguratorColumns.SanitaryLayout);
            if (panel != null)
            {
                _eventsWork = false;
                panel.ApplyLayoutParameters(layout);
                _eventsWork = true;
            }

            _needInit = false;

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
                ApplyConfiguratooor(null, null);
        }

        /// <summary>
        /// Toggles the living wall and syncs the toolbar button with whatever state results.
        /// </summary>
        private void m_controlViewPictureBox_Click(object sender, EventArgs e)
        {
            bool bIsVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);

            if (bIsVisible)
            {
                Priteza.Framework.Get.OperationManager.Execute("void LivingWall::Close()", null);
            }
            else
            {
                Scenario();

                Priteza.Framework.Get.OperationManager.Execute("void LivingWall::HideLivingWallToolBar()", null);
            }

            bIsVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
            Priteza.Framework.Get.UIManager.StandardToolBarUltimate.SetLivingWallButtonChecked(bIsVisible);
        }

        internal void Scenario()
        {
            using (new WaitCursor())
            {
#if OTHER_VERSION // another version's scenario check, in none of this commit's operations
                MainPritezaOperations.CheckMutants(this);
#endif
            }
        }

        private void m_menuItemSaveStyle_Click(object sender, EventArgs e)
        {
            string settingsName = ConfiguratorSettingsManager.GetNewStyleName();

            SystemDialogController.Instance.SaveConfigurationStyleDialog.StyleName = settingsName;

            if (SystemDialogController.Instance.SaveConfigurationStyleDialog.ShowDialog(this) == DialogResult.OK)
            {
                settingsName = SystemDialogController.Instance.SaveConfigurationStyleDialog.StyleName;

                ConfiguratorSettingsItem settings = SaveCurrentConfiguratorSetting();
                ConfiguratorSettingsManager.Save(settings, settingsName, GetLegendImage());

                ConfiguratorColumnManager.FillControl(ConfiguratorColumns.Styles);
            }
        }

        /// <summary>
        /// Captures the shared selection state as a settings item. Sets are stored by name and
        /// filters by ID, and the basket is stored by folder only when one is selected.
        /// </summary>
        private ConfiguratorSettingsItem SaveCurrentConfiguratorSetting()
        {
            ConfiguratorSettingsItem configuratorSettings = new ConfiguratorSettingsItem();

            configuratorSettings.CurrentArmatureSet = ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentArmatureSet);
            configuratorSettings.CurrentAccessorySet = ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentAccessorySet);
            configuratorSettings.CurrentLightTemplate = ConfiguratorSettingsManager.GetLightTemplateName(ConfiguratorCurrentSelectionManager.CurrentLightTemplate);
            configuratorSettings.CurrentWallTileBoard = ConfiguratorSettingsManager.GetWallTileBoardValue(ConfiguratorCurrentSelectionManager.CurrentWallTileBoard);
            configuratorSettings.CurrentFloorTileBoard = ConfiguratorSettingsManager.GetFloorTileBoardValue(ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard);
            configuratorSettings.CurrentSanitarySet = ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentSanitarySet);

            configuratorSettings.UseBasket = Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator;
            Priteza.Datamodel.Document.Basket.SelectionBasketItems basket = Framework.Get.SaniSelector.LayoutManager.SelectedConfiguratorBasket;
            if (basket != null)
                configuratorSettings.CurrentBasket = basket.FolderName;

            configuratorSettings.CurrentFloorTileBrandsIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedFloorTileBrands);

            configuratorSettings.CurrentFloorTileSeriesIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedFloorTileSeries);
            configuratorSettings.CurrentFloorTileFormatIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedFloorTileFormats);
            configuratorSettings.CurrentFloorTileColorIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedFloorTileColors);

            configuratorSettings.CurrentWallMainTileBrandsIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallMainTileBrands);
            configuratorSettings.CurrentWallMainTileSeriesIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallMainTileSeries);
            configuratorSettings.CurrentWallMainTileFormatIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallMainTileFormats);
            configuratorSettings.CurrentWallMainTileColorIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallMainTileColors);

            configuratorSettings.CurrentWallAccentTileBrandsIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileBrands);
            configuratorSettings.CurrentWallAccentTileSeriesIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileSeries);
            configuratorSettings.CurrentWallAccentTileFormatIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileFormats);
            configuratorSettings.CurrentWallAccentTileColorIDs = ConfiguratorCurrentSelectionManager.GetSelectedTileFilter(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileColors);

            configuratorSettings.CurrentFloorTileID = ConfiguratorCurrentSelectionManager.FloorTileID;

            configuratorSettings.UseFloorTileBoard = ConfiguratorCurrentSelectionManager.UseFloorTileBoard;

            configuratorSettings.SelectedFurnitureID = ConfiguratorCurrentSelectionManager.SelectedFurnitureID;

            configuratorSettings.SelectedFurnitureBrandID = ConfiguratorCurrentSelectionManager.SelectedFurnitureBrandID;

            configuratorSettings.IsEnabledFurniture = ConfiguratorCurrentSelectionManager.IsEnabledFurniture;

            configuratorSettings.SelectedShwerDrainID = ConfiguratorCurrentSelectionManager.CurrentDrainID;

            configuratorSettings.SelectedWallTileComposition = ConfiguratorCurrentSelectionManager.SelectedWallTileComposition;
            configuratorSettings.UseWallTileComposition = ConfiguratorCurrentSelectionManager.UseWallTileComposition;
            configuratorSettings.UseSetForComposition = ConfiguratorCurrentSelectionManager.UseSetForComposition;

            configuratorSettings.WallMainTileID = ConfiguratorCurrentSelectionManager.WallMainTileID;
            configuratorSettings.WallAccentTileID = ConfiguratorCurrentSelectionManager.WallAccentTileID;
            configuratorSettings.TileSetID = ConfiguratorCurrentSelectionManager.CurrentTileSetID;

            return configuratorSettings;
        }

        /// <summary>
        /// The legend uses the washbasin side view when the room supports it, and falls back to the
        /// left view otherwise.
        /// </summary>
        private Image GetLegendImage()
        {
            var view = new SideViewOfWashBasin();
            if (view.IsEnabled(Framework.Get.CurRoom))
                return Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetThumbnail(new System.Drawing.Size(600, 600), view, true);

            return Priteza.Framework.Document.Thumbnails.ProjectThumbnailMaker.GetThumbnail(new System.Drawing.Size(600, 600), new LeftViewpoint(), true);
        }
    
        private void m_menuItemSettings_Click(object sender, EventArgs e)
        {
            ConfiguratorColumnManager.HideTileSeriasTree();

            if (SystemDialogController.Instance.ConfiguratorPropertyDialog.ShowDialog(this) == DialogResult.OK)
            {
                InitConfigurationPanels();
                UpdateControlLayouts();
            }
        }

        /// <summary>
        /// After a successful import, the panel map is cleared so every column is rebuilt from the
        /// imported data and each list view is refilled.
        /// </summary>
        private void m_menuItemImport_Click(object sender, EventArgs e)
        {
            if (!ConfiguratorDataExporter.Import())
                return;

            if (ConfiguratorColumnManager.m_configuratorPropertiesControl != null)
                ConfiguratorColumnManager.m_configuratorPropertiesControl.Width = DpiCompensateHelper.CompensateDpi(ModuleProperties.Instance.ConfiguratorPanelsWidth);

            OnCurrentSettingsChanged(ConfiguratorSettingsManager.GetDefaultConfiguratorStyles());

            ConfiguratorColumnManager.m_mapPanels.Clear();

            InitConfigurationPanels();

            foreach (KeyValuePair<ConfiguratorColumns, Control> panel in ConfiguratorColumnManager.m_mapPanels)
            {
                if (panel.Value is ConfiguratorObjectListView listView)
                    listView.Fill();
            }

            ConfiguratorColumnManager.UpdateTileFilterControl();
            ConfiguratorColumnManager.UpdateWallMainTileFilterControl();
            ConfiguratorColumnManager.UpdateWallAccentTileFilterControl();
            UpdateControlLayouts();

            (Framework.Get.EditionManager.CurrentEdtion.MainForm as MainPritezaForm)?.InitBaskets();
        }

        private void m_menuItemExport_Click(object sender, EventArgs e)
        {
            ConfiguratorDataExporter.Export();
        }

        private void m_menuItemApplyAutomatically_Click(object sender, EventArgs e)
        {
            bool active = !m_autoApply.Checked;
            ModuleProperties.Instance.ConfiguratorAutoApply = active;
            _topViewCtrl.SetApplyButtonActive(ModuleProperties.Instance.ConfiguratorAutoApply);
            m_autoApply.Checked = active;
        }

        /// <summary>
        /// Toggles between AllInOne (0) and AllInOneSanitary. These menu texts are fixed English,
        /// unlike the localized ones set in InitStringResources.
        /// </summary>
        private void m_menuItemChangeMode_Click(object sender, EventArgs e)
        {
            bool oldMode = (int) ModuleProperties.Instance.SelectedConfiguratorWorckMode == 0;
            if (oldMode)
                ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.AllInOneSanitary;
            else
                ModuleProperties.Instance.SelectedConfiguratorWorckMode = WorckModes.AllInOne;

            if ((int) ModuleProperties.Instance.SelectedConfiguratorWorckMode == 0)
                m_menuItemChangeMode.Text = "Step by step mode";
            else
                m_menuItemChangeMode.Text = "All in one mode";

            _topViewCtrl.SetSelectedWorckMode(ModuleProperties.Instance.SelectedConfiguratorWorckMode);

            InitConfigurationPanels();
            ConfiguratorColumnManager.RunSaniLayoutUpdate();
            UpdateControlLayouts();
            UpdateConfiguratorControls();
        }

        /// <summary>
        /// Previews are refreshed only if some have already been generated.
        /// </summary>
        private void TopViewControlSelectedModeChanged(object sender, EventArgs e)
        {
            ModuleProperties.Instance.SelectedConfiguratorWorckMode = _topViewCtrl.SelectedMode;
            InitConfigurationPanels();
            ConfiguratorColumnManager.RunSaniLayoutUpdate();
            UpdateControlLayouts();

            if (PreviewGenerator.IsPreviewGenerated())
                UpdateConfiguratorControls();
        }

        private void m_goOut3DButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Stores the splitter position per mode, so each mode restores its own width, and then
        /// rebuilds the columns for the new space.
        /// </summary>
        void _controlSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if ((int)ModuleProperties.Instance.SelectedConfiguratorWorckMode == 0)
                ModuleProperties.Instance.AllInOneSpliterPosition = _splitterLeftRight.SplitPosition;

            if (ModuleProperties.Instance.SelectedConfiguratorWorckMode == WorckModes.AllInOneSanitary)
                ModuleProperties.Instance.AllInOneSanitarySpliterPosition = _splitterLeftRight.SplitPosition;

            if (ModuleProperties.Instance.SelectedConfiguratorWorckMode == WorckModes.AllInOneTile)
                ModuleProperties.Instance.AllInOneTileSpliterPosition = _splitterLeftRight.SplitPosition;

            InitConfigurationPanels();
        }

        #endregion Save and Load style
    }
}
