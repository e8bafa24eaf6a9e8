/*
 * Builds the configurator's column controls, keeps them in m_mapPanels keyed by column, and turns
 * their events into changes of the shared selection state in ConfiguratorCurrentSelectionManager,
 * TileSelector and the sanitary layout manager. CreateAllColumnsSettings filters the visible
 * columns by work mode and calls CreateColumn, which first builds the shared context menus once
 * and then makes a tile tree, a ConfiguratorPanel or an object list and wires its events. A pick
 * in an object list, or a synthetic pick after a browser closes, goes through
 * AddTenantOrLayoutRoomTabToElement, which updates the selection and raises UpdateLayouts,
 * StylesChanged or CurrentDBTypeChanged. Top buttons open the sanitary or tile browser through
 * string-keyed OperationManager.Execute calls. The tile browser reports back later through
 * TileBrowserClosedSanitary, which depends on m_currentColon and m_tileBrowserClosedHandler being
 * set before the browser opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Sanitary.Sets;
using ObjectSet = Priteza.Datamodel.Sanitary.Sets.ObjectSet;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document.Selectors;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.Variation;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using Priteza.MiroTo.Configurator.CustomColumns;
using WPFControls.Sanitary.ItemVariations;

namespace Priteza.MiroTo.Configurator
{
    public partial class ConfiguratorColumnManager
    {
        /// <summary>
        /// Menu renderer for the accessory and armature set menus. After drawing the normal
        /// background, it paints a colour swatch for any item whose Tag is an
        /// ISanitaryVariationItem, using that variation's DiffuseColor. Those tagged items are
        /// built in GetSubItemsForContextMEnuFromAccessorySet; other items keep the default look.
        /// </summary>
        private class Renderer : ContextMenuRenderer
        {
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                // The base background is drawn first so the swatch lies on top of it; in the other
                // order the base renderer would paint over the swatch.
                base.OnRenderMenuItemBackground(e);

                var toolStripMenuItem = e.Item as ToolStripMenuItem;
                // Items without a variation Tag, such as the "Remove from favorites" entry, leave
                // here and keep the plain background.
                var variationItem = toolStripMenuItem?.Tag as ISanitaryVariationItem;
                if (variationItem == null)
                    return;

                var g = e.Graphics;
                // The swatch is a square whose side is the item height, anchored at the item's
                // top-left corner. An item 32 pixels high gets a 32 by 32 square at (0, 0) in item
                // coordinates.
                Rectangle rect = new Rectangle(0, 0, e.Item.Size.Height, e.Item.Size.Height);
                // A brush is created and disposed on every paint because this runs on each repaint
                // of each item.
                using (SolidBrush swatchBrush = new SolidBrush(variationItem.DiffuseColor))
                {
                    g.FillRectangle(swatchBrush, rect);
                }
            }
        }


        #region Events Variables

        /// <summary>
        /// Raised from the Styles case of AddTenantOrLayoutRoomTabToElement with the picked item's
        /// ConfiguratorObject cast to string, or null if that object is not a string.
        /// </summary>
        public delegate void StyleChangedHandler(string message);
        public static event StyleChangedHandler StylesChanged;

        /// <summary>
        /// Raised with a null sender after selections that change the sanitary layout: furniture,
        /// shower tray or drain, sanitary set or basket, and layout settings from the properties
        /// control.
        /// </summary>
        public static event EventHandler UpdateLayouts;

        /// <summary>
        /// Delegate for CurrentDBTypeChanged, which passes the column that has just changed.
        /// </summary>
        public delegate void CurrentDBTypeHandler(ConfiguratorColumns databaseType);
        /// <summary>
        /// Raised at the end of every AddTenantOrLayoutRoomTabToElement call with a non-null item,
        /// carrying that item's column, and also by the three tile setters.
        /// </summary>
        public static event CurrentDBTypeHandler CurrentDBTypeChanged;

        /// <summary>
        /// Delegate for SelectionChanged, which passes the picked database object together with the
        /// panel's database type.
        /// </summary>
        public delegate void SelectionChangedHandler(IDatabaseObject item, DatabaseTypes databaseType);
        /// <summary>
        /// Passes on, unchanged, the selection changes of ConfiguratorPanel columns (sanitary
        /// layout and tiling optimization); object list picks do not go through this event.
        /// </summary>
        public static event SelectionChangedHandler SelectionChanged;

        #endregion

        #region Public Static Fields

        /// <summary>
        /// Registry of the live control for each created column. CreateColumn overwrites a column's
        /// entry each time it runs, so rebuilding the columns replaces the old controls here. Most
        /// readers check ContainsKey and use an "as" cast, so a missing column, or a control of a
        /// different kind, comes back as null.
        /// </summary>
        public static Dictionary<ConfiguratorColumns, Control> m_mapPanels { get; } = new Dictionary<ConfiguratorColumns, Control>();

        // Developer mode: how long each column took to load last (ConfiguratorForm measures it).
        private static readonly Dictionary<ConfiguratorColumns, TimeSpan> m_controlLoadingTimes = new Dictionary<ConfiguratorColumns, TimeSpan>();

        /// <summary>
        /// The panel of a column; null when the column has no configurator panel.
        /// </summary>
        public static ConfiguratorPanel GetConfiguratorControl(ConfiguratorColumns column)
        {
            // Returns null both for a column never created and for one whose control is not a
            // ConfiguratorPanel.
            return GetPanelByType(column);
        }

        /// <summary>
        /// Only the latest measurement per column is kept; a second report for the same column
        /// replaces the first.
        /// </summary>
        public static void SetControlLoadingTime(ConfiguratorColumns column, TimeSpan loadingTime)
        {
            m_controlLoadingTimes[column] = loadingTime;
        }

        /// <summary>
        /// Writes the loading times kept since the last call to the debug output, then forgets them.
        /// </summary>
        public static void PrintControlLoadingTimes()
        {
            // Prints one "Column: N ms" line per entry, for example "Styles: 42.5 ms", in
            // dictionary enumeration order.
            foreach (var loadingTime in m_controlLoadingTimes)
            {
                System.Diagnostics.Debug.WriteLine($"{loadingTime.Key}: {loadingTime.Value.TotalMilliseconds} ms");
            }
            // Clearing means each print shows only the times reported since the previous print.
            m_controlLoadingTimes.Clear();
        }

        /// <summary>
        /// Set when CreateColumn builds the FloorTiles column and null until then;
        /// UpdateTileFilterControl and the floor-tile helpers skip it while it is null.
        /// </summary>
        public static TileSeriasTreeView m_floorTileFilterTreeControl { get; private set; }

        /// <summary>
        /// Set when CreateColumn builds the MainWallTiles column; UpdateWallMainTileFilterControl
        /// returns early while it is null.
        /// </summary>
        public static TileSeriasTreeView m_wallMainTileFilterTreeControl { get; private set; }

        /// <summary>
        /// Set when CreateColumn builds the AccentWallTile column;
        /// UpdateWallAccentTileFilterControl returns early while it is null.
        /// </summary>
        public static TileSeriasTreeView m_accentWallTileFilterTreeControl { get; private set; }

        /// <summary>
        /// Created only in the Properties case of CreateColumn; InitSkinResources uses a
        /// null-conditional call because this may not exist yet.
        /// </summary>
        public static ConfiguratorPropertiesControl m_configuratorPropertiesControl { get; private set; }

        /// <summary>
        /// The close callback handed to the tile browser. It is kept in this field so that the same
        /// delegate instance can be unsubscribed when the browser closes, and it is reset to null
        /// after that.
        /// </summary>
        private static TileBrowserClosedHandler m_tileBrowserClosedHandler;

        /// <summary>
        /// Column whose top button last opened the tile browser. TileBrowserClosedSanitary reads it
        /// to decide whether the chosen tile goes to floor, main wall or accent wall, or whether a
        /// tile set is added to favourites. It is not reset after use.
        /// </summary>
        private static ConfiguratorColumns m_currentColon;

        /// <summary>
        /// Menu shared by every object list and ConfiguratorPanel. It is set from outside through
        /// SetContextMenu and handed to controls when they are created, so it must be set before
        /// the columns are built for them to receive it.
        /// </summary>
        private static ContextMenuStrip m_configuratorCreateLayoutTabMenu;

        /// <summary>
        /// Built once in InitioalizeContextMenu; its items are rebuilt on every opening from the
        /// current accessory set.
        /// </summary>
        private static ContextMenuStrip m_accessorySetContextMenu;

        /// <summary>
        /// Built once in InitioalizeContextMenu; its items are rebuilt on every opening from the
        /// current armature set.
        /// </summary>
        private static ContextMenuStrip m_armatureSetContextMenu;

        /// <summary>
        /// Fixed menu for the wall tile composition column with three items: generate previews,
        /// automatic previews toggle and edit.
        /// </summary>
        private static ContextMenuStrip m_configuratorCompositionContextMenu;

        private static ToolStripMenuItem m_menuItemGeneratePreviews;

        private static ToolStripMenuItem m_menuItemEditTilingComposition;

        /// <summary>
        /// Its Checked state mirrors ModuleProperties.GenerateCompositionPreviewsAutomatically; the
        /// click handler keeps the two equal.
        /// </summary>
        private static ToolStripMenuItem m_menuItemGeneratePreviewsSautomatically;

        private static ContextMenuStrip m_styleContextMenu;

        private static ToolStripMenuItem m_menuItemRemoveStyle;

        /// <summary>
        /// Each favourites menu item below routes to M_menuItemRemoveFromFavorekts_Click, which
        /// tells the columns apart only by comparing the sender against these fields.
        /// </summary>
        private static ContextMenuStrip furnitureRemoveFromFavorietsContextMenu;

        private static ToolStripMenuItem menuItemRemoveFromFavoritesFurniture;

        private static ContextMenuStrip m_sanitaryRemoveFromFavorietsContextMenu;

        private static ToolStripMenuItem menuItemRemoveFromFavoritesSani;

        private static ContextMenuStrip m_objectTileSetRemoveFromFavorietsContextMenu;

        private static ToolStripMenuItem menuItemRemoveFromFavoritesWallTileSets;

        /// <summary>
        /// Created lazily on the first opening of the armature menu rather than in
        /// InitioalizeContextMenu.
        /// </summary>
        private static ToolStripMenuItem menuItemRemoveFromFavoritesArmature;

        /// <summary>
        /// Created lazily on the first opening of the accessory menu rather than in
        /// InitioalizeContextMenu.
        /// </summary>
        private static ToolStripMenuItem menuItemRemoveFromFavoritesAccessory;

        #endregion Public Static Fields

        #region Public Static Methods

        /// <summary>
        /// Reapplies the skin to each registered control according to its type, then to the
        /// properties control if it exists. The type checks are independent, so a control matching
        /// more than one type receives each matching call.
        /// </summary>
        public static void InitSkinResources()
        {
            foreach (var panelItem in m_mapPanels)
            {
                if (panelItem.Value is ConfiguratorObjectListView objectListView)
                    objectListView.InitSkinResources();

                if (panelItem.Value is TileSeriasTreeView treeView)
                    treeView.InitSkinResources();

                if (panelItem.Value is ConfiguratorPanel panel)
                    panel.InitSkinResources();
            }

            m_configuratorPropertiesControl?.InitSkinResources();
        }

        /// <summary>
        /// Only tile trees have their strings refreshed here; other column kinds are left as they
        /// are.
        /// </summary>
        public static void InitStringResources()
        {
            foreach (var panelItem in m_mapPanels)
            {
                if (panelItem.Value is TileSeriasTreeView treeView)
                    treeView.InitStringResources();
            }
        }

        /// <summary>
        /// Refills a column and then restores its highlight from the current selection state. The
        /// refill alone would lose the highlight. For a column that is not an object list the cast
        /// gives null, both calls do nothing, and an uncreated column is ignored.
        /// </summary>
        public static void FillControl(ConfiguratorColumns columnType)
        {
            if (m_mapPanels.ContainsKey(columnType))
            {
                var listView = m_mapPanels[columnType] as ConfiguratorObjectListView;
                listView?.Fill();
                SetObjectListViewSelection(listView);
            }
        }

        /// <summary>
        /// The ID must use the same key format the list assigns its items;
        /// SetObjectListViewSelection shows the formats used per column.
        /// </summary>
        public static void SetSelection(ConfiguratorColumns columnType, string ID)
        {
            if (m_mapPanels.ContainsKey(columnType))
            {
                var listView = m_mapPanels[columnType] as ConfiguratorObjectListView;
                listView?.SetSelectedItem(ID);
            }
        }

        /// <summary>
        /// Passes the room to the sanitary layout panel; nothing happens if that column was not
        /// created or is not a ConfiguratorPanel.
        /// </summary>
        internal static void StackLayout_CurrentDBChanged(Room sender)
        {
            if (!m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
                return;

            (m_mapPanels[ConfiguratorColumns.SanitaryLayout] as ConfiguratorPanel)?.SetRoomCopy(sender);
        }

        /// <summary>
        /// Asks the layout panel to update itself. Only if it reports false is the plainer
        /// UpdateObjectsView refresh run as a fallback.
        /// </summary>
        public static void RunSaniLayoutUpdate()
        {
            if (!m_mapPanels.ContainsKey(ConfiguratorColumns.SanitaryLayout))
                return;

            var panel = m_mapPanels[ConfiguratorColumns.SanitaryLayout] as ConfiguratorPanel;
            if (panel != null && !panel.TryUpdateSaniLayout())
                panel.UpdateObjectsView();
        }

        /// <summary>
        /// Maps a control back to its column, or null for null or for an unknown control. A
        /// ConfiguratorPanel is converted through its DatabaseType by a plain cast, which relies on
        /// DatabaseTypes and ConfiguratorColumns sharing numeric values, the same assumption
        /// CreateColumn makes in the opposite direction.
        /// </summary>
        internal static ConfiguratorColumns? SelectedConfiguratorColumn(Control selected)
        {
            if (selected == null)
                return null;

            if (selected is ConfiguratorPanel panel)
                return (ConfiguratorColumns)panel.DatabaseType;

            if (selected is ConfiguratorPropertiesControl)
                return ConfiguratorColumns.Properties;

            if (selected is TileSeriasTreeView treeView)
                return treeView.ConfiguratorColumnType;

            if (selected is ConfiguratorObjectListView listView)
                return listView.ColumnType;

            return null;
        }

        /// <summary>
        /// Builds fresh controls for the visible columns allowed by the work mode, sizing each and
        /// showing splitters only when automatic width is off. Because GetColumn always creates new
        /// controls, this also replaces the entries in m_mapPanels. The list comes back reversed:
        /// visible columns [Properties, Styles, Furniture] give [Furniture, Styles, Properties].
        /// </summary>
        internal static List<Control> CreateAllColumnsSettings(ConfiguratorForm.WorckModes worckModes)
        {
            List<ConfiguratorColumns> enabledColumns = ConfiguratorPropertyHelper.GetVisibleTypes();
            enabledColumns = GetColumnSettingsForWorckMode(enabledColumns, worckModes);
            List<Control> result = new List<Control>();
            foreach (var item in enabledColumns)
            {
                // GetColumn registers the control in m_mapPanels as a side effect.
                Control column = GetColumn(item);
                // Width is applied here for every kind of control, including trees and the
                // properties control, whose constructors do not set one.
                column.Width = GetPanelWidth(item);
                if (column is TileSeriasTreeView treeView)
                {
                    // Splitters let the user resize a column by hand, so they are hidden when the
                    // width is managed automatically.
                    treeView.SetSpliterVisibility(!ModuleProperties.Instance.ConfiguratorAutoWidth);
                }

                if (column is ConfiguratorObjectListView objectListView)
                {
                    objectListView.SetSpliterVisibility(!ModuleProperties.Instance.ConfiguratorAutoWidth);
                }

                if (column is ConfiguratorPanel panel)
                {
                    panel.SetNeedUseSplitter(!ModuleProperties.Instance.ConfiguratorAutoWidth);
                }

                result.Add(column);
            }

            // The caller receives the controls in the opposite order to the visible-column list.
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Returns the width stored for the column in the properties. Only when none is stored does
        /// it fall back to the module default, scaled by DpiCompensateHelper. A stored width of 320
        /// is returned as 320 without DPI scaling.
        /// </summary>
        private static int GetPanelWidth(ConfiguratorColumns item)
        {
            var value = ConfiguratorPropertyHelper.GetColumnWidth(item);
            if (value != null)
                return (int)value;

            return DpiCompensateHelper.CompensateDpi(ModuleProperties.Instance.ConfiguratorPanelsWidth);
        }

        /// <summary>
        /// In Default mode the input list itself is returned unchanged. In any other mode the
        /// sanitary group is kept only for AllInOneSanitary, the tile group only for AllInOneTile,
        /// Styles is always kept, and every other column is dropped, with order preserved. For
        /// AllInOneTile, [Properties, FloorTiles, Styles] becomes [FloorTiles, Styles].
        /// </summary>
        private static List<ConfiguratorColumns> GetColumnSettingsForWorckMode(List<ConfiguratorColumns> inputColumns, ConfiguratorForm.WorckModes worckModes)
        {
            if (worckModes == ConfiguratorForm.WorckModes.Default)
                return inputColumns;

            List<ConfiguratorColumns> resultColumns = new List<ConfiguratorColumns>();
            foreach (var column in inputColumns)
            {
                switch (column)
                {
                    case ConfiguratorColumns.Properties:
                    case ConfiguratorColumns.AccessorySets:
                    case ConfiguratorColumns.ArmatureSets:
                    case ConfiguratorColumns.LightTemplates:
                    case ConfiguratorColumns.ShowerDrainGroups:
                    case ConfiguratorColumns.SanitaryLayout:
                    case ConfiguratorColumns.SanitarySetsAndBaskets:
                    case ConfiguratorColumns.Furniture:
                        if (worckModes == ConfiguratorForm.WorckModes.AllInOneSanitary)
                            resultColumns.Add(column);
                        break;
                    case ConfiguratorColumns.FloorTiles:
                    case ConfiguratorColumns.FloorTileFilters:
                    case ConfiguratorColumns.TilingOptimization:
                    case ConfiguratorColumns.WallTileBoards:
                    case ConfiguratorColumns.FloorTileBoards:
                    case ConfiguratorColumns.WallTileSets:
                    case ConfiguratorColumns.FloorTileSets:
                    case ConfiguratorColumns.MainWallTiles:
                    case ConfiguratorColumns.WallTileCompositions:
                    case ConfiguratorColumns.AccentWallTile:
                        if (worckModes == ConfiguratorForm.WorckModes.AllInOneTile)
                            resultColumns.Add(column);
                        break;
                    case ConfiguratorColumns.Styles:
                        resultColumns.Add(column);
                        break;
                    // Columns in neither group, and not Styles, are left out in every non-default
                    // mode.
                    default:
                        break;
                }
            }

            return resultColumns;
        }

        internal static Control GetColumn(ConfiguratorColumns columnType)
        {
            // Each call creates a new control and replaces any earlier one for that column in
            // m_mapPanels.
            return CreateColumn(columnType);
        }

        /// <summary>
        /// Builds the control of a column and keeps it in m_mapPanels: the properties, a tile tree
        /// for each of the three tile columns, a panel for the layouts and the tile optimization,
        /// and an object list with its context menu for every other column.
        /// </summary>
        private static Control CreateColumn(ConfiguratorColumns columnType)
        {
            // Must run before the switch: the default branch puts these menu fields into its
            // dictionary, and without this they could still be null. Each menu is built only once,
            // so calling this for every column costs nothing after the first.
            InitioalizeContextMenu();
            Control column;
            switch (columnType)
            {
                case ConfiguratorColumns.Properties:
                    m_configuratorPropertiesControl = new ConfiguratorPropertiesControl();
                    m_configuratorPropertiesControl.InitControl();
                    m_configuratorPropertiesControl.InitSkinResources();
                    m_configuratorPropertiesControl.SetConfiguratorName(ConfiguratorPropertyHelper.GetTranslation(columnType));
                    // The properties control reports layout, shower and furniture option changes;
                    // each is routed to a handler that refreshes the affected column or the
                    // layouts.
                    m_configuratorPropertiesControl.UpdateLayouts += SanitaryLayoutSettingsChanged;
                    m_configuratorPropertiesControl.UpdateShowerControl += ShowerGroupsIsOpenChanged;
                    m_configuratorPropertiesControl.UpdateFurnitureControl += FurnitureListIsOpenChanged;
                    column = m_configuratorPropertiesControl;
                    break;
                case ConfiguratorColumns.FloorTiles:
                    // The chained assignment stores the tree both in its static field, used by the
                    // filter update methods, and in the column to be registered.
                    column = m_floorTileFilterTreeControl = CreateTileTree(columnType, SetFloorTile);
                    break;
                case ConfiguratorColumns.MainWallTiles:
                    column = m_wallMainTileFilterTreeControl = CreateTileTree(columnType, SetWallTile);
                    break;
                case ConfiguratorColumns.AccentWallTile:
                    column = m_accentWallTileFilterTreeControl = CreateTileTree(columnType, SetAccentWallTile);
                    break;
                case ConfiguratorColumns.SanitaryLayout:
                case ConfiguratorColumns.TilingOptimization:
                    // ConfiguratorColumns is cast to DatabaseTypes here, which relies on the two
                    // enums sharing numeric values for these members.
                    column = AddConfiguratorPanel((DatabaseTypes)columnType);
                    break;
                default:
                    ConfiguratorObjectListView listView = AddConfiguratorOjectListView(columnType);
                    // Only the columns listed here get an image-list menu; every object list still
                    // carries the shared layout tab menu from AddConfiguratorOjectListView.
                    Dictionary<ConfiguratorColumns, ContextMenuStrip> menus = new Dictionary<ConfiguratorColumns, ContextMenuStrip>
                    {
                        { ConfiguratorColumns.Styles, m_styleContextMenu },
                        { ConfiguratorColumns.WallTileCompositions, m_configuratorCompositionContextMenu },
                        { ConfiguratorColumns.ArmatureSets, m_armatureSetContextMenu },
                        { ConfiguratorColumns.AccessorySets, m_accessorySetContextMenu },
                        { ConfiguratorColumns.Furniture, furnitureRemoveFromFavorietsContextMenu },
                        { ConfiguratorColumns.SanitarySetsAndBaskets, m_sanitaryRemoveFromFavorietsContextMenu },
                        { ConfiguratorColumns.WallTileSets, m_objectTileSetRemoveFromFavorietsContextMenu },
                    };
                    if (menus.ContainsKey(columnType))
                        listView.SetImageListContextMenu(menus[columnType]);
                    column = listView;
                    break;
            }
            // Registered last, so m_mapPanels never holds a half-built control for this column.
            m_mapPanels[columnType] = column;
            return column;
        }

        /// <summary>
        /// Builds one of the three tile trees. The tileChanged argument decides which tile role
        /// (floor, main wall or accent wall) a pick updates. The filter, width, new-tileset and top
        /// button handlers are shared by all three trees and tell them apart by column type or
        /// sender. The column type is set before InitControl, as the later calls may read it.
        /// </summary>
        private static TileSeriasTreeView CreateTileTree(ConfiguratorColumns columnType, TileSeriasTreeView.TileChangedHandler tileChanged)
        {
            TileSeriasTreeView treeView = new TileSeriasTreeView();
            treeView.ConfiguratorColumnType = columnType;
            treeView.Dock = DockStyle.Left;
            treeView.InitControl();
            treeView.InitSkinResources();
            treeView.InitStringResources();
            treeView.SetHeaderText(ConfiguratorPropertyHelper.GetTranslation(columnType));
            treeView.LoadItemSize();
            treeView.TileChanged += tileChanged;
            // Filter edits call the one-argument UpdateTileFilterControl, which copies the checked
            // filters of only the matching tree into the selection manager.
            treeView.FilterChanged += UpdateTileFilterControl;
            treeView.WidthChanged += AddColumnWidthToProperties;
            treeView.CreateNewTileset += AddTileSetToFavoritesBtn_Click;
            treeView.TopButtonClick += TopButtonClick;
            return treeView;
        }

        /// <summary>
        /// Highlights the item matching the current selection state, using each column's key
        /// format. Furniture keys join the furniture ID and brand ID with nothing between. Wall
        /// board keys are "setID/boardName". Floor board keys are "setID/" plus the numeric board
        /// type, so set 12 with a board type of value 3 gives "12/3". Columns not listed are left
        /// untouched, and a null list is ignored.
        /// </summary>
        public static void SetObjectListViewSelection(ConfiguratorObjectListView listView)
        {
            if (listView == null)
                return;

            ConfiguratorColumns type = listView.ColumnType;
            switch (type)
            {
                case ConfiguratorColumns.LightTemplates:
                    if (ConfiguratorCurrentSelectionManager.CurrentLightTemplate != null)
                        listView.SetSelectedItem(ConfiguratorSettingsManager.GetLightTemplateName(ConfiguratorCurrentSelectionManager.CurrentLightTemplate));
                    break;
                case ConfiguratorColumns.AccessorySets:
                    if (ConfiguratorCurrentSelectionManager.CurrentAccessorySet != null)
                        listView.SetSelectedItem(ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentAccessorySet));
                    break;
                case ConfiguratorColumns.ArmatureSets:
                    if (ConfiguratorCurrentSelectionManager.CurrentArmatureSet != null)
                        listView.SetSelectedItem(ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentArmatureSet));
                    break;
                // When a basket from the configurator is in use, the basket's FolderName is the
                // key; otherwise the current sanitary set's name is.
                case ConfiguratorColumns.SanitarySetsAndBaskets:

                    if (Priteza.Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator)
                    {
                        var basket = Priteza.Framework.Get.SaniSelector.LayoutManager.SelectedConfiguratorBasket;
                        if (basket != null)
                            listView.SetSelectedItem(basket.FolderName);
                    }
                    else
                    {
                        string id = ConfiguratorSettingsManager.GetSanitarySetName(ConfiguratorCurrentSelectionManager.CurrentSanitarySet);
                        listView.SetSelectedItem(id);
                    }
                    break;
                case ConfiguratorColumns.Furniture:
                    // Both IDs are concatenated as they are; SetSelectedItem is called even when
                    // neither is set.
                    listView.SetSelectedItem(ConfiguratorCurrentSelectionManager.SelectedFurnitureID + ConfiguratorCurrentSelectionManager.SelectedFurnitureBrandID);
                    break;
                case ConfiguratorColumns.ShowerDrainGroups:
                    // With a shower, the tray is selected, falling back to the first entry when no
                    // tray is chosen; otherwise the current drain ID is used.
                    if (Priteza.Framework.Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Shower)
                    {
                        if (ConfiguratorCurrentSelectionManager.CurrentShowerTray == null)
                            listView.SetSelectedIndex(0);
                        else
                            listView.SetSelectedItem(ConfiguratorCurrentSelectionManager.CurrentShowerTray.ObjectID);
                    }
                    else
                    {
                        listView.SetSelectedItem(ConfiguratorCurrentSelectionManager.CurrentDrainID);
                    }

                    break;
                case ConfiguratorColumns.WallTileCompositions:
                    // A composition is highlighted only while composition mode is on; otherwise
                    // the list keeps whatever it showed.
                    if (ConfiguratorCurrentSelectionManager.UseWallTileComposition)
                        listView.SetSelectedItem(ConfiguratorCurrentSelectionManager.SelectedWallTileComposition);

                    break;
                case ConfiguratorColumns.WallTileSets:
                    if (TileSelector.CurrentWallTileSet != null)
                        listView.SetSelectedItem(TileSelector.CurrentWallTileSet.ID.ToString());
                    break;
                case ConfiguratorColumns.FloorTileSets:
                    if (TileSelector.CurrentFloorTileSet != null)
                        listView.SetSelectedItem(TileSelector.CurrentFloorTileSet.ID.ToString());
                    break;
                case ConfiguratorColumns.WallTileBoards:
                    // Boards are highlighted only outside composition mode and only when both a
                    // wall tile set and a board are current, since the key needs both.
                    if (!ConfiguratorCurrentSelectionManager.UseWallTileComposition)
                        if (TileSelector.CurrentWallTileSet != null)
                            if (ConfiguratorCurrentSelectionManager.CurrentWallTileBoard != null)
                                listView.SetSelectedItem(TileSelector.CurrentWallTileSet.ID + "/" + ConfiguratorCurrentSelectionManager.CurrentWallTileBoard.Name);
                    break;
                case ConfiguratorColumns.FloorTileBoards:
                    // Floor boards need both a current floor tile set and a floor board for the
                    // key.
                    if (TileSelector.CurrentFloorTileSet != null && ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard != null)
                    {
                        var boardType = ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard.GetFloorBoardType();
                        listView.SetSelectedItem(TileSelector.CurrentFloorTileSet.ID + "/" + (int)boardType);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates an object list for a column. The column type is set before InitControl and Fill
        /// so the list loads the right data. A user pick is routed to
        /// AddTenantOrLayoutRoomTabToElement. The shared layout tab menu is attached after filling;
        /// CreateColumn may then add an image-list menu on top.
        /// </summary>
        private static ConfiguratorObjectListView AddConfiguratorOjectListView(ConfiguratorColumns type)
        {
            ConfiguratorObjectListView objectListView = new ConfiguratorObjectListView();

            objectListView.SetColumnType(type);
            objectListView.SetPanelName(ConfiguratorPropertyHelper.GetTranslation(type));
            // The width is computed here and again in CreateAllColumnsSettings; the later
            // assignment wins when both run.
            objectListView.Width = GetPanelWidth(type);
            objectListView.Dock = DockStyle.Left;

            objectListView.SelectedItemChanged += AddTenantOrLayoutRoomTabToElement;
            objectListView.WidthChanged += AddColumnWidthToProperties;
            objectListView.TopButtonClick += TopButtonClick;

            objectListView.InitControl();
            objectListView.InitSkinResources();

            objectListView.Fill();

            objectListView.SetContextMenuStrip(m_configuratorCreateLayoutTabMenu);
            return objectListView;
        }

        /// <summary>
        /// Builds a custom tile set from the current main wall, accent wall and floor tiles, and
        /// returns without doing anything if any of the three IDs finds no tile. The set is saved,
        /// added to favourites, the favourites file is written, and the WallTileSets list is
        /// refilled. The new set is then pushed through the normal pick path, so it becomes the
        /// current wall tile set.
        /// </summary>
        private static void AddTileSetToFavoritesBtn_Click(object sender, EventArgs e)
        {
            Tile tile1 = Priteza.Framework.Get.TileDBManager.GetTileByID(ConfiguratorCurrentSelectionManager.WallMainTileID);
            Tile tile2 = Priteza.Framework.Get.TileDBManager.GetTileByID(ConfiguratorCurrentSelectionManager.WallAccentTileID);
            Tile tile3 = Priteza.Framework.Get.TileDBManager.GetTileByID(ConfiguratorCurrentSelectionManager.FloorTileID);
            if (tile1 == null || tile2 == null || tile3 == null)
                return;

            var tiles = new TileCollection()
            {
                tile1, tile2, tile3
            };

            // The operation is found by its signature string, and its result is cast to TileSet.
            var newTileSet = OperationManager.Execute($"{nameof(TileSet)} TilingFunctionality::CreateTileset()", tiles) as TileSet;

            // Each role gets its own one-tile collection after creation, so the main, accent and
            // floor tiles are fixed to the three current picks.
            newTileSet.SetWallMainTile(new TileCollection() { tile1 });
            newTileSet.SetWallAccentTile(new TileCollection() { tile2 });
            newTileSet.SetFloorTile(new TileCollection() { tile3 });
            newTileSet.IsCustom = true;
            // The set takes its main series' name, or null when there is no main series.
            newTileSet.Name = newTileSet.MainSeries?.Name;

            TilesetManager.Instance.SaveTileset(newTileSet, "");
            TileSelector.Favorites.AddTileSet(newTileSet);

            // Errors writing the favourites file are swallowed, so the set stays in the in-memory
            // favourites even when the save fails.
            try
            {
                TileSelector.Favorites.SaveToFile();
            }
            catch { }

            // A synthetic item is used below because refilling does not raise the list's own
            // selection event.
            var tileSetListView = m_mapPanels[ConfiguratorColumns.WallTileSets] as ConfiguratorObjectListView;
            if (tileSetListView != null)
            {
                tileSetListView.Fill();

                if (newTileSet != null)
                {
                    // This runs the same path as a user click on the set: it becomes the current
                    // wall tile set, the tile filters follow it, and the wall boards are refilled.
                    ConfiguratorImageListViewItem configuratorImageListViewItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileSets, newTileSet.Name, string.Empty, newTileSet, newTileSet.ID.ToString());
                    AddTenantOrLayoutRoomTabToElement(configuratorImageListViewItem, ConfiguratorColumns.WallTileSets);
                }

                // Called after the synthetic pick so the highlight reflects the new current set.
                SetObjectListViewSelection(tileSetListView);
            }
        }

        /// <summary>
        /// Handles a column's top button. Expanded tile trees are first collapsed back to list
        /// view, and the column is taken from the sender. The three sanitary columns open the
        /// sanitary browser and then refresh their lists at once. Tile and tile-set columns open
        /// the tile browser, whose result arrives later in TileBrowserClosedSanitary. A sender that
        /// is neither a list nor a tree, or any other column, does nothing.
        /// </summary>
        private static void TopButtonClick(object sender, EventArgs e)
        {
            HideTileSeriasTree();
            ConfiguratorColumns? type = null;
            if (sender is ConfiguratorObjectListView objectListView)
            {
                type = objectListView.ColumnType;
            }

            if (sender is TileSeriasTreeView treeViewi)
            {
                type = treeViewi.ConfiguratorColumnType;
            }

            if (type == null)
                return;

            bool returnBackToWindow = false;
            ObjectSet selectedSet = null;
            switch (type)
            {
                case ConfiguratorColumns.SanitarySetsAndBaskets:
                    // The browser gets the category and the current set as a starting point; its
                    // bool result decides whether a set is read back and made a favourite.
                    var isSanitarySasOrBasket = (bool)OperationManager.Execute($"bool {nameof(ElneNo)}::ShowSaniBrowserConfiguratorMode({nameof(SanitaryCategoryTypes)})",
                        SanitaryCategoryTypes.AllInformation,
                        ConfiguratorCurrentSelectionManager.CurrentSanitarySet);
                    if (isSanitarySasOrBasket)
                        selectedSet = GetSelectedObjectSetFromSanitaryBrowser();
                    // Set even when the browser returned false, so the sanitary lists are
                    // refreshed either way, with a null set in that case.
                    returnBackToWindow = true;
                    break;
                case ConfiguratorColumns.ArmatureSets:
                    var isArmateureSet = (bool)OperationManager.Execute($"bool {nameof(ElneNo)}::ShowSaniBrowserConfiguratorMode({nameof(SanitaryCategoryTypes)})",
                        SanitaryCategoryTypes.Armature,
                        ConfiguratorCurrentSelectionManager.CurrentArmatureSet);
                    if (isArmateureSet)
                        selectedSet = GetSelectedObjectSetFromSanitaryBrowser();
                    returnBackToWindow = true;
                    break;
                case ConfiguratorColumns.AccessorySets:
                    var isAccessorySet = (bool)OperationManager.Execute($"bool {nameof(ElneNo)}::ShowSaniBrowserConfiguratorMode({nameof(SanitaryCategoryTypes)})",
                        SanitaryCategoryTypes.Accessories,
                        ConfiguratorCurrentSelectionManager.CurrentAccessorySet);
                    if (isAccessorySet)
                        selectedSet = GetSelectedObjectSetFromSanitaryBrowser();
                    returnBackToWindow = true;
                    break;
                case ConfiguratorColumns.WallTileSets:
                    // Both the column and the callback must be set before the browser is shown,
                    // because the close callback reads them.
                    m_currentColon = type.Value;
                    m_tileBrowserClosedHandler = TileBrowserClosedSanitary;
                    // The tile set selected in the list, if any, is preselected in the browser;
                    // null when nothing is selected or the sender is not a list.
                    TileSet selectedSubTileSet = null;
                    var subListView = sender as ConfiguratorObjectListView;
                    if (subListView != null)
                    {
                        var item = subListView.GetSelectedItem();
                        if (item != null)
                            selectedSubTileSet = item.ConfiguratorObject as TileSet;
                    }

                    OperationManager.Execute($"void TilingFunctionality::SetSelectedTileSet({nameof(TileSet)})", selectedSubTileSet);
                    // The browser opens in tile-set mode and gets the callback that will run on
                    // close.
                    OperationManager.Execute($"void TilingFunctionality::ShowTilesBrowserInConfiguratorMode({nameof(TBViewModes)})", TBViewModes.Sets, m_tileBrowserClosedHandler);
                    break;
                case ConfiguratorColumns.FloorTiles:
                case ConfiguratorColumns.MainWallTiles:
                case ConfiguratorColumns.AccentWallTile:
                    Tile selectedTile = null;
                    var objectTreeView = sender as TileSeriasTreeView;
                    if (objectTreeView != null)
                    {
                        // The tree's selected tile, or null when the sender is not a tree, is
                        // preselected in the browser.
                        selectedTile = objectTreeView.GetSelectedTile();
                    }

                    m_currentColon = type.Value;
                    m_tileBrowserClosedHandler = TileBrowserClosedSanitary;
                    OperationManager.Execute($"void TilingFunctionality::SetSelectedTile({nameof(Tile)})", selectedTile);
                    // The browser opens in single-tile mode; the column stored in m_currentColon
                    // later decides which role the chosen tile fills.
                    OperationManager.Execute($"void TilingFunctionality::ShowTilesBrowserInConfiguratorMode({nameof(TBViewModes)})", TBViewModes.Tiles, m_tileBrowserClosedHandler);
                    break;
            }

            if (returnBackToWindow)
                ReturnBackToConfiguratorFormAfterSelectionChanged(selectedSet);
        }

        /// <summary>
        /// Close callback of the tile browser. It unsubscribes itself first so that later closes of
        /// a browser opened elsewhere do not run it. The tile and tile set are read only when the
        /// result is OK. The choice is then applied to the column stored in m_currentColon, and the
        /// handler field is cleared.
        /// </summary>
        private static void TileBrowserClosedSanitary(DialogResult sender)
        {
            OperationManager.Execute($"void TilingFunctionality::UnSubscribeForCloseFromConfiguratorEvent({nameof(TileBrowserClosedHandler)})", m_tileBrowserClosedHandler);

            Tile tileAfterClose = null;
            TileSet tileSetAfterClose = null;
            if (sender == DialogResult.OK)
            {
                tileAfterClose = OperationManager.Execute($"{nameof(Tile)} TilingFunctionality::GetSelectedTile(void)") as Tile;
                tileSetAfterClose = OperationManager.Execute($"{nameof(TileSet)} TilingFunctionality::GetSelectedTileset()") as TileSet;
            }

            // For the tile columns a cancelled or empty choice changes nothing, because each
            // branch needs a non-null tile.
            switch (m_currentColon)
            {
                case ConfiguratorColumns.MainWallTiles:
                    if (tileAfterClose != null)
                        SetWallMainTileFilterToCurrentTile(tileAfterClose);

                    break;
                case ConfiguratorColumns.AccentWallTile:
                    if (tileAfterClose != null)
                        SetWallAccentTileFilterToCurrentTile(tileAfterClose);

                    break;
                case ConfiguratorColumns.FloorTiles:
                    if (tileAfterClose != null)
                        SetFloorTileFilterToCurrentTile(tileAfterClose);

                    break;
                case ConfiguratorColumns.WallTileSets:
                    // For tile sets a missing choice, including Cancel, falls back to the current
                    // wall tile set, so that set is added to favourites and the list is refreshed
                    // anyway.
                    if (tileSetAfterClose == null)
                        tileSetAfterClose = TileSelector.CurrentWallTileSet;
                    AddTileSetToFavorites(tileSetAfterClose);
                    break;
            }

            m_tileBrowserClosedHandler = null;
        }

        /// <summary>
        /// Adds a set to the tile-set favourites, refills the WallTileSets list and pushes the set
        /// through the normal pick path. With a null set it skips the add and the pick but still
        /// refills and restores the highlight. It returns at once if the WallTileSets control is
        /// not an object list.
        /// </summary>
        private static void AddTileSetToFavorites(TileSet tileSetAfterClose)
        {
            var tileSetListView = m_mapPanels[ConfiguratorColumns.WallTileSets] as ConfiguratorObjectListView;
            if (tileSetListView == null)
                return;

            if (tileSetAfterClose != null)
            {
                TileSelector.Favorites.AddTileSet(tileSetAfterClose);
                try
                {
                    // Save failures are swallowed, as in AddTileSetToFavoritesBtn_Click.
                    TileSelector.Favorites.SaveToFile();
                }
                catch { }
            }

            // Refilling happens whether or not a set was added, so the list reflects the
            // favourites after every close of the browser.
            tileSetListView.Fill();

            if (tileSetAfterClose != null)
            {
                ConfiguratorImageListViewItem configuratorImageListViewItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.WallTileSets, tileSetAfterClose.Name, string.Empty, tileSetAfterClose, tileSetAfterClose.ID);
                AddTenantOrLayoutRoomTabToElement(configuratorImageListViewItem, ConfiguratorColumns.WallTileSets);
            }

            SetObjectListViewSelection(tileSetListView);
        }

        /// <summary>
        /// Runs after the sanitary browser. It refills each of the three sanitary lists that exist
        /// and restores their highlights from the current state. If a set came back, it then
        /// selects the set in its own list and runs the normal pick path, which makes it current.
        /// Only the first matching type is handled: sanitary set, then armature, then accessory.
        /// </summary>
        private static void ReturnBackToConfiguratorFormAfterSelectionChanged(ObjectSet selectedSet)
        {
            ConfiguratorObjectListView armatureListView = null;
            ConfiguratorObjectListView accessoryListView = null;
            ConfiguratorObjectListView sanitaryListView = null;
            if (m_mapPanels.ContainsKey(ConfiguratorColumns.ArmatureSets))
            {
                armatureListView = m_mapPanels[ConfiguratorColumns.ArmatureSets] as ConfiguratorObjectListView;
                armatureListView?.Fill();

                SetObjectListViewSelection(armatureListView);
            }

            if (m_mapPanels.ContainsKey(ConfiguratorColumns.AccessorySets))
            {
                accessoryListView = m_mapPanels[ConfiguratorColumns.AccessorySets] as ConfiguratorObjectListView;
                accessoryListView?.Fill();

                SetObjectListViewSelection(accessoryListView);
            }

            if (m_mapPanels.ContainsKey(ConfiguratorColumns.SanitarySetsAndBaskets))
            {
                sanitaryListView = m_mapPanels[ConfiguratorColumns.SanitarySetsAndBaskets] as ConfiguratorObjectListView;
                sanitaryListView?.Fill();

                SetObjectListViewSelection(sanitaryListView);
            }

            // The lists are refilled before this point so the returned set, just added to
            // favourites, can be found in its list.
            if (selectedSet != null)
            {
                SanitarySet sanitarySet = selectedSet as SanitarySet;
                ArmatureSet armatureSet = selectedSet as ArmatureSet;
                AccessorySet accessorySet = selectedSet as AccessorySet;
                if (sanitarySet != null)
                {
                    sanitaryListView?.SetSelectedItem(ConfiguratorSettingsManager.GetSanitarySetName(sanitarySet));
                    string id = ConfiguratorSettingsManager.GetSanitarySetName(sanitarySet);
                    ConfiguratorImageListViewItem configuratorImageListViewItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.SanitarySetsAndBaskets, sanitarySet.Name, string.Empty, sanitarySet, id);
                    AddTenantOrLayoutRoomTabToElement(configuratorImageListViewItem, ConfiguratorColumns.SanitarySetsAndBaskets);
                }
                else if (armatureSet != null)
                {
                    armatureListView?.SetSelectedItem(ConfiguratorSettingsManager.GetSanitarySetName(armatureSet));
                    string id = ConfiguratorSettingsManager.GetSanitarySetName(armatureSet);
                    ConfiguratorImageListViewItem configuratorImageListViewItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.ArmatureSets, armatureSet.Name, string.Empty, armatureSet, id);
                    AddTenantOrLayoutRoomTabToElement(configuratorImageListViewItem, ConfiguratorColumns.ArmatureSets);
                }
                else if (accessorySet != null)
                {
                    accessoryListView?.SetSelectedItem(ConfiguratorSettingsManager.GetSanitarySetName(accessorySet));
                    string id = ConfiguratorSettingsManager.GetSanitarySetName(accessorySet);
                    ConfiguratorImageListViewItem configuratorImageListViewItem = new ConfiguratorImageListViewItem(ConfiguratorColumns.AccessorySets, accessorySet.Name, string.Empty, accessorySet, id);
                    AddTenantOrLayoutRoomTabToElement(configuratorImageListViewItem, ConfiguratorColumns.AccessorySets);
                }
            }
        }

        /// <summary>
        /// Reads the set chosen in the sanitary browser and returns null if none was chosen.
        /// Otherwise it adds the set to favourites when it is not already there, passing true as
        /// the second argument, and returns it.
        /// </summary>
        private static ObjectSet GetSelectedObjectSetFromSanitaryBrowser()
        {
            var selectedSet = OperationManager.Execute($"object {nameof(ElneNo)}::GetSelectedSet(void)", null) as ObjectSet;
            if (selectedSet == null)
                return null;

            var isFavorite = (bool)OperationManager.Execute($"void {nameof(ElneNo)}::IsSetFavorite({nameof(ObjectSet)})", selectedSet);
            if (isFavorite == false)
            {
                OperationManager.Execute($"void {nameof(ElneNo)}::AddSetToFavorites({nameof(ObjectSet)}, bool)", selectedSet, true);
            }

            return selectedSet;
        }

        /// <summary>
        /// Stores a user-dragged width so GetPanelWidth returns it the next time the column is
        /// built.
        /// </summary>
        private static void AddColumnWidthToProperties(int width, ConfiguratorColumns type)
        {
            ConfiguratorPropertyHelper.SetColumnWidth(type, width);
        }

        /// <summary>
        /// Copies the checked brands, series, formats and colours of the tree that raised the
        /// change into the matching selection lists. Only the tree whose column equals the type is
        /// read, and only if it exists.
        /// </summary>
        private static void UpdateTileFilterControl(ConfiguratorColumns type)
        {
            if (m_floorTileFilterTreeControl != null && type == ConfiguratorColumns.FloorTiles)
            {
                ConfiguratorCurrentSelectionManager.SelectedFloorTileBrands = m_floorTileFilterTreeControl.GetCheckedBrands();
                ConfiguratorCurrentSelectionManager.SelectedFloorTileSeries = m_floorTileFilterTreeControl.GetCheckedSeries();
                ConfiguratorCurrentSelectionManager.SelectedFloorTileFormats = m_floorTileFilterTreeControl.GetCheckedFormats();
                ConfiguratorCurrentSelectionManager.SelectedFloorTileColors = m_floorTileFilterTreeControl.GetCheckedColors();
            }

            if (m_wallMainTileFilterTreeControl != null && type == ConfiguratorColumns.MainWallTiles)
            {
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileBrands = m_wallMainTileFilterTreeControl.GetCheckedBrands();
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileSeries = m_wallMainTileFilterTreeControl.GetCheckedSeries();
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileFormats = m_wallMainTileFilterTreeControl.GetCheckedFormats();
                ConfiguratorCurrentSelectionManager.SelectedWallMainTileColors = m_wallMainTileFilterTreeControl.GetCheckedColors();
            }

            if (m_accentWallTileFilterTreeControl != null && type == ConfiguratorColumns.AccentWallTile)
            {
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileBrands = m_accentWallTileFilterTreeControl.GetCheckedBrands();
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileSeries = m_accentWallTileFilterTreeControl.GetCheckedSeries();
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileFormats = m_accentWallTileFilterTreeControl.GetCheckedFormats();
                ConfiguratorCurrentSelectionManager.SelectedWallAccentTileColors = m_accentWallTileFilterTreeControl.GetCheckedColors();
            }
        }

        /// <summary>
        /// Rebuilds the floor tree from the selection state: build, restore checked filters,
        /// filter, select the floor tile, then return to list view. The tree is built around the
        /// current floor tile ID, except when the current wall tile set is the one recorded in
        /// CurrentTileSetID and has a floor tile. Example: FloorTileID 100, matching set with floor
        /// tile 205: the tree is built for 205, while 100 is still the tile selected.
        /// </summary>
        public static void UpdateTileFilterControl()
        {
            if (m_floorTileFilterTreeControl == null)
                return;

            uint tileId = ConfiguratorCurrentSelectionManager.FloorTileID;
            if (TileSelector.CurrentWallTileSet != null)
                if (TileSelector.CurrentWallTileSet.ID == ConfiguratorCurrentSelectionManager.CurrentTileSetID)
                {
                    var augm = TilingComposition.GetTilesFormSet(TileSelector.CurrentWallTileSet);
                    if (augm.floorTile != null)
                        tileId = augm.floorTile.TileID;
                }

            // The checks must be restored after BuildTree and before FilterTile, so filtering uses
            // the stored selections rather than the tree's defaults.
            m_floorTileFilterTreeControl.BuildTree(tileId);
            m_floorTileFilterTreeControl.SetCheckedBrands(ConfiguratorCurrentSelectionManager.SelectedFloorTileBrands);
            m_floorTileFilterTreeControl.SetCheckedSeries(ConfiguratorCurrentSelectionManager.SelectedFloorTileSeries);
            m_floorTileFilterTreeControl.SetCheckedFormats(ConfiguratorCurrentSelectionManager.SelectedFloorTileFormats);
            m_floorTileFilterTreeControl.SetCheckedColors(ConfiguratorCurrentSelectionManager.SelectedFloorTileColors);
            m_floorTileFilterTreeControl.FilterTile();
            // false is passed along as the second argument when selecting the tile.
            m_floorTileFilterTreeControl.SetSelectedTile(ConfiguratorCurrentSelectionManager.FloorTileID, false);

            m_floorTileFilterTreeControl.ShowListView();
        }

        /// <summary>
        /// Switches any tile tree that is showing its tree view back to its list view; trees
        /// already in list view and uncreated trees are left alone.
        /// </summary>
        public static void HideTileSeriasTree()
        {
            if (m_floorTileFilterTreeControl != null && m_floorTileFilterTreeControl.ShowTreeView)
                m_floorTileFilterTreeControl.ShowListView();

            if (m_wallMainTileFilterTreeControl != null && m_wallMainTileFilterTreeControl.ShowTreeView)
                m_wallMainTileFilterTreeControl?.ShowListView();

            if (m_accentWallTileFilterTreeControl != null && m_accentWallTileFilterTreeControl.ShowTreeView)
                m_accentWallTileFilterTreeControl?.ShowListView();
        }

        /// <summary>
        /// Does for the main wall tree what UpdateTileFilterControl does for the floor tree, using
        /// the set's main tile when the current wall tile set matches CurrentTileSetID.
        /// </summary>
        public static void UpdateWallMainTileFilterControl()
        {
            if (m_wallMainTileFilterTreeControl == null)
                return;

            uint tileId = ConfiguratorCurrentSelectionManager.WallMainTileID;
            if (TileSelector.CurrentWallTileSet != null)
                if (TileSelector.CurrentWallTileSet.ID == ConfiguratorCurrentSelectionManager.CurrentTileSetID)
                {
                    var augm = TilingComposition.GetTilesFormSet(TileSelector.CurrentWallTileSet);
                    if (augm.mainTile != null)
                        tileId = augm.mainTile.TileID;
                }

            m_wallMainTileFilterTreeControl.BuildTree(tileId);
            m_wallMainTileFilterTreeControl.SetCheckedBrands(ConfiguratorCurrentSelectionManager.SelectedWallMainTileBrands);
            m_wallMainTileFilterTreeControl.SetCheckedSeries(ConfiguratorCurrentSelectionManager.SelectedWallMainTileSeries);
            m_wallMainTileFilterTreeControl.SetCheckedFormats(ConfiguratorCurrentSelectionManager.SelectedWallMainTileFormats);
            m_wallMainTileFilterTreeControl.SetCheckedColors(ConfiguratorCurrentSelectionManager.SelectedWallMainTileColors);
            m_wallMainTileFilterTreeControl.FilterTile();
            m_wallMainTileFilterTreeControl.SetSelectedTile(ConfiguratorCurrentSelectionManager.WallMainTileID, false);

            m_wallMainTileFilterTreeControl.ShowListView();
        }

        /// <summary>
        /// Does the same for the accent wall tree, using the set's accent tile under the same
        /// condition.
        /// </summary>
        public static void UpdateWallAccentTileFilterControl()
        {
            if (m_accentWallTileFilterTreeControl == null)
                return;

            uint tileId = ConfiguratorCurrentSelectionManager.WallAccentTileID;
            if (TileSelector.CurrentWallTileSet != null)
                if (TileSelector.CurrentWallTileSet.ID == ConfiguratorCurrentSelectionManager.CurrentTileSetID)
                {
                    var augm = TilingComposition.GetTilesFormSet(TileSelector.CurrentWallTileSet);
                    if (augm.accentTile != null)
                        tileId = augm.accentTile.TileID;
                }

            m_accentWallTileFilterTreeControl.BuildTree(tileId);
            m_accentWallTileFilterTreeControl.SetCheckedBrands(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileBrands);
            m_accentWallTileFilterTreeControl.SetCheckedSeries(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileSeries);
            m_accentWallTileFilterTreeControl.SetCheckedFormats(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileFormats);
            m_accentWallTileFilterTreeControl.SetCheckedColors(ConfiguratorCurrentSelectionManager.SelectedWallAccentTileColors);
            m_accentWallTileFilterTreeControl.FilterTile();
            m_accentWallTileFilterTreeControl.SetSelectedTile(ConfiguratorCurrentSelectionManager.WallAccentTileID, false);

            m_accentWallTileFilterTreeControl.ShowListView();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Stores the menu that AddConfiguratorOjectListView and AddConfiguratorPanel attach to new
        /// controls. Controls created before this call keep the value they were given.
        /// </summary>
        internal static void SetContextMenu(ContextMenuStrip contextMenu)
        {
            m_configuratorCreateLayoutTabMenu = contextMenu;
        }

        /// <summary>
        /// Tree callback for a main wall tile pick. It records the tile, raises
        /// CurrentDBTypeChanged, regenerates composition previews if automatic previews are on, and
        /// applies the composition when auto-apply is on. The two other tile setters follow the
        /// same order.
        /// </summary>
        private static void SetWallTile(Tile tile)
        {
            ConfiguratorCurrentSelectionManager.TileWallMainSelected(tile);
            CurrentDBTypeChanged?.Invoke(ConfiguratorColumns.FloorTiles);

            // Passing false means previews are rebuilt only when the automatic preview setting is
            // on.
            GenerateCompositionPreviewsWizout(false);

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
                ConfiguratorCurrentSelectionManager.ApplyComposition(false);
        }

        private static void SetFloorTile(Tile tile)
        {
            ConfiguratorCurrentSelectionManager.TileFloorSelected(tile);
            CurrentDBTypeChanged?.Invoke(ConfiguratorColumns.MainWallTiles);

            GenerateCompositionPreviewsWizout(false);

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
                ConfiguratorCurrentSelectionManager.ApplyComposition(false);
        }

        private static void SetAccentWallTile(Tile tile)
        {
            ConfiguratorCurrentSelectionManager.TileWallAccentSelected(tile);
            CurrentDBTypeChanged?.Invoke(ConfiguratorColumns.AccentWallTile);

            GenerateCompositionPreviewsWizout(false);

            if (ModuleProperties.Instance.ConfiguratorAutoApply)
                ConfiguratorCurrentSelectionManager.ApplyComposition(false);
        }

        /// <summary>
        /// Central handler for a pick in an object list. It is also called with synthetic items
        /// after a browser closes or a set is created. It returns at once for a null item.
        /// Otherwise it updates the selection state for the column and raises CurrentDBTypeChanged
        /// at the end for every column, including those with no case below.
        /// </summary>
        private static void AddTenantOrLayoutRoomTabToElement(ConfiguratorImageListViewItem configuratorImageListViewItem, ConfiguratorColumns type)
        {
            if (configuratorImageListViewItem == null)
                return;
            switch (type)
            {
                case ConfiguratorColumns.Furniture:
                    // UpdateLayouts is raised even when the object is not a sanitary database
                    // object, in which case the furniture selection stays as it was.
                    if (configuratorImageListViewItem.ConfiguratorObject is ISanitaryDatabaseObject sanitaryObject)
                    {
                        ConfiguratorCurrentSelectionManager.FurnitureSelected(sanitaryObject.SanitaryObject);
                    }

                    UpdateLayouts?.Invoke(null, new EventArgs());
                    break;
                case ConfiguratorColumns.Styles:
                    StylesChanged?.Invoke(configuratorImageListViewItem.ConfiguratorObject as string);
                    break;
                case ConfiguratorColumns.ShowerDrainGroups:
                    // The three type checks below are independent, so an object matching more than
                    // one of them gets each matching action and more than one UpdateLayouts.
                    if (configuratorImageListViewItem.ConfiguratorObject is ISanitaryDatabaseObject databaseTray)
                    {
                        ConfiguratorCurrentSelectionManager.SetSelectedShwerTray(databaseTray.SanitaryObject);
                        UpdateLayouts?.Invoke(null, new EventArgs());
                    }

                    if (configuratorImageListViewItem.ConfiguratorObject is ISanitary tray)
                    {
                        ConfiguratorCurrentSelectionManager.SetSelectedShwerTray(tray);
                        UpdateLayouts?.Invoke(null, new EventArgs());
                    }

                    if (configuratorImageListViewItem.ConfiguratorObject is ShowerDrainGroupDatabaseObject drainDatabaseData)
                    {
                        ConfiguratorCurrentSelectionManager.ShowerDrainSelected(drainDatabaseData.ID);
                        GroupObjectSelector.ShowerGroup = drainDatabaseData.Properties.Group;

                        //Reset the current layout, we select the drain group from properties not from already designed layout.
                        SanitaryLayoutDatabaseManager.AddCurrentLayout = false;
                        UpdateLayouts?.Invoke(null, new EventArgs());
                        // The flag is set back to true afterwards, not to whatever value it held
                        // before.
                        SanitaryLayoutDatabaseManager.AddCurrentLayout = true;
                    }
                    break;
                case ConfiguratorColumns.WallTileCompositions:
                    // Clears the selection in the wall board list, since a composition and a board
                    // are alternatives.
                    SetAutoLoad(ConfiguratorColumns.WallTileBoards);
                    if (configuratorImageListViewItem.ConfiguratorObject is TilingComposition composition)
                    {
                        ConfiguratorCurrentSelectionManager.TileCompositionSelected(composition);
                    }
                    break;

                case ConfiguratorColumns.SanitarySetsAndBaskets:

                    // Reset the selected tray, we place set not tray as current shower tray.
                    ConfiguratorCurrentSelectionManager.SetSelectedShwerTray(null);

                    if (configuratorImageListViewItem.ConfiguratorObject is SanitarySet sanitarySet)
                    {
                        // A plain set and a basket are alternatives: this flag records which one
                        // the layout manager uses, and SetObjectListViewSelection reads it to
                        // choose the key.
                        Priteza.Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator = false;
                        ConfiguratorCurrentSelectionManager.SetSelectedSanitarySet(sanitarySet);
                        UpdateLayouts?.Invoke(null, new EventArgs());
                        ConfiguratorCurrentSelectionManager.SanitarySetSelected();
                    }

                    if (configuratorImageListViewItem.ConfiguratorObject is SelectionBasketItems selectionBasketItems)
                    {
                        Priteza.Framework.Get.SaniSelector.LayoutManager.UseBasketFromConfigurator = true;
                        Priteza.Framework.Get.SaniSelector.LayoutManager.SelectedConfiguratorBasket = selectionBasketItems;
                        UpdateLayouts?.Invoke(null, new EventArgs());
                    }

                    // With a shower placed, the shower/drain list is refilled so it follows the
                    // newly picked set or basket.
                    if (Priteza.Framework.Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Shower)
                    {
                        FillControl(ConfiguratorColumns.ShowerDrainGroups);
                    }

                    break;
                case ConfiguratorColumns.ArmatureSets:
                    ConfiguratorCurrentSelectionManager.SetSelectedArmatureSet(configuratorImageListViewItem.ConfiguratorObject as ArmatureSet);
                    ConfiguratorCurrentSelectionManager.ArmatureSetSelected();
                    break;
                case ConfiguratorColumns.AccessorySets:
                    ConfiguratorCurrentSelectionManager.SetSelectedAccessorySet(configuratorImageListViewItem.ConfiguratorObject as AccessorySet);
                    ConfiguratorCurrentSelectionManager.AccessorySetSelected();
                    break;
                case ConfiguratorColumns.LightTemplates:
                    LightsTemplatesDatabaseManager.RefreshLightTemplates();
                    ConfiguratorCurrentSelectionManager.SetLightTemplate(configuratorImageListViewItem.ConfiguratorObject as LightTemplateProperties);
                    ConfiguratorCurrentSelectionManager.LightTemplateSelectedPrivate();
                    break;
                case ConfiguratorColumns.WallTileSets:
                    var set = configuratorImageListViewItem.ConfiguratorObject as TileSet;
                    // The set becomes current, its ID is recorded for the ID checks in the filter
                    // updates, and set mode is turned on. The tile trees are then synced to the
                    // set's tiles, and the boards list is refilled for this set.
                    TileSelector.CurrentWallTileSet = set;
                    ConfiguratorCurrentSelectionManager.CurrentTileSetID = set.ID;
                    ConfiguratorCurrentSelectionManager.UseSetForComposition = true;
                    SetSelectedTileFiltersToCurrentTile();
                    GenerateCompositionPreviewsWizout(false);
                    FillControl(ConfiguratorColumns.WallTileBoards);
                    ConfiguratorCurrentSelectionManager.WallTileBoardSelected();
                    break;
                case ConfiguratorColumns.WallTileBoards:
                    // Picking a board turns composition mode off and clears the composition list
                    // selection before the board becomes current.
                    var board = configuratorImageListViewItem.ConfiguratorObject as WallTileBoard;
                    ConfiguratorCurrentSelectionManager.UseWallTileComposition = false;
                    SetAutoLoad(ConfiguratorColumns.WallTileCompositions);
                    ConfiguratorCurrentSelectionManager.CurrentWallTileBoard = board;
                    ConfiguratorCurrentSelectionManager.WallTileBoardSelected();
                    break;
                case ConfiguratorColumns.FloorTileSets:
                    var tileSet = configuratorImageListViewItem.ConfiguratorObject as TileSet;
                    TileSelector.CurrentFloorTileSet = tileSet;
                    // The floor board mode flag is set before refilling so the boards for this set
                    // are shown.
                    ConfiguratorCurrentSelectionManager.UseFloorTileBoard = true;
                    FillControl(ConfiguratorColumns.FloorTileBoards);
                    ConfiguratorCurrentSelectionManager.FloorTileBoardSelected();
                    break;
                case ConfiguratorColumns.FloorTileBoards:
                    var tileBoard = configuratorImageListViewItem.ConfiguratorObject as FloorTileBoard;
                    ConfiguratorCurrentSelectionManager.CurrentFloorTileBoard = tileBoard;
                    ConfiguratorCurrentSelectionManager.UseFloorTileBoard = true;
                    ConfiguratorCurrentSelectionManager.FloorBoardSelected();
                    break;
                default:
                    break;
            }

            CurrentDBTypeChanged?.Invoke(type);
        }

        /// <summary>
        /// Resizes items in every registered control by type; ConfiguratorPanels adjust their
        /// thumbnails for the current movement mode.
        /// </summary>
        internal static void ResizeObjectLists()
        {
            foreach (var panelItem in m_mapPanels)
            {
                if (panelItem.Value is ConfiguratorObjectListView objectListView)
                    objectListView.UpdateItemSize();

                if (panelItem.Value is TileSeriasTreeView treeView)
                    treeView.UpdateItemSize();

                if (panelItem.Value is ConfiguratorPanel panel)
                    panel.AdjustThumbsSizeForMovementMode();
            }
        }

        /// <summary>
        /// Refreshes the layouts with AddCurrentLayout turned off for the duration of the event,
        /// then sets it back to true, as in the drain pick above.
        /// </summary>
        private static void SanitaryLayoutSettingsChanged(object sender, EventArgs e)
        {
            SanitaryLayoutDatabaseManager.AddCurrentLayout = false;
            UpdateLayouts?.Invoke(null, new EventArgs());
            SanitaryLayoutDatabaseManager.AddCurrentLayout = true;
        }

        /// <summary>
        /// Runs when the shower option changes in the properties control. The shower/drain list is
        /// refilled and enabled only while a shower is placed. When enabled it selects the tray
        /// (first entry if none) or the drain, as SetObjectListViewSelection does; when disabled
        /// its selection is cleared.
        /// </summary>
        private static void ShowerGroupsIsOpenChanged(object sender, EventArgs e)
        {
            if (m_mapPanels.ContainsKey(ConfiguratorColumns.ShowerDrainGroups))
            {
                if (m_mapPanels[ConfiguratorColumns.ShowerDrainGroups] is ConfiguratorObjectListView objectListView)
                {
                    objectListView.Fill();
                    objectListView.IsEnabled = Priteza.Framework.Get.SaniSelector.LayoutManager.PlaceShower;

                    if (objectListView.IsEnabled)
                    {
                        if (Priteza.Framework.Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Shower)
                        {
                            if (ConfiguratorCurrentSelectionManager.CurrentShowerTray == null)
                                objectListView.SetSelectedIndex(0);
                            else
                                objectListView.SetSelectedItem(ConfiguratorCurrentSelectionManager.CurrentShowerTray.ObjectID);
                        }
                        else
                        {
                            objectListView.SetSelectedItem(ConfiguratorCurrentSelectionManager.CurrentDrainID);
                        }
                    }
                    else
                    {
                        objectListView.ClearSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a timing on a column in the way each control supports: in the list's panel name,
        /// in the tree's region mapping text, or as button information on a ConfiguratorPanel.
        /// Missing columns are ignored.
        /// </summary>
        internal static void SetMessage(ConfiguratorColumns type, TimeSpan message)
        {
            if (!m_mapPanels.ContainsKey(type))
                return;

            ConfiguratorObjectListView panel = m_mapPanels[type] as ConfiguratorObjectListView;
            if (panel != null)
                panel.SetPanelNameWithTiming(message);

            var treeView = m_mapPanels[type] as TileSeriasTreeView;
            if (treeView != null)
                treeView.SetRegionMappingText(message);

            var checBoxPanel = m_mapPanels[type] as ConfiguratorPanel;
            if (checBoxPanel != null)
                checBoxPanel.ShowButtonInformation(message);
        }

        /// <summary>
        /// Enables the furniture list according to IsEnabledFurniture, restoring the highlight when
        /// enabled and clearing it when disabled. The selected furniture is then set to null in
        /// every case, even when the list is enabled or missing.
        /// </summary>
        private static void FurnitureListIsOpenChanged(object sender, EventArgs e)
        {
            if (m_mapPanels.ContainsKey(ConfiguratorColumns.Furniture))
            {
                if (m_mapPanels[ConfiguratorColumns.Furniture] is ConfiguratorObjectListView objectListView)
                {
                    objectListView.IsEnabled = ConfiguratorCurrentSelectionManager.IsEnabledFurniture;

                    if (objectListView.IsEnabled)
                    {
                        SetObjectListViewSelection(objectListView);
                    }
                    else
                    {
                        objectListView.ClearSelection();
                    }
                }
            }

            ConfiguratorCurrentSelectionManager.FurnitureSelected(null);
        }

        /// <summary>
        /// Creates a ConfiguratorPanel for a database type. FillByDbType runs before Init and the
        /// final Fill. Selections are forwarded through SelectionChanged and width changes are
        /// stored. The shared layout tab menu is attached as it stands at this moment.
        /// </summary>
        private static ConfiguratorPanel AddConfiguratorPanel(DatabaseTypes type)
        {
            ConfiguratorPanel panel = new ConfiguratorPanel();
            panel.FillByDbType(type);
            panel.Width = GetPanelWidth((ConfiguratorColumns)type);
            panel.Dock = DockStyle.Left;
            panel.SelectionChanged += ConfiguratorPanelOnSelectionChanged;
            panel.WidthChanged += ConfiguratorPanelOnWidthChanged;
            panel.Init(false);
            panel.InitSkinResources();
            panel.SetGroupCaption(ConfiguratorPropertyHelper.GetTranslation((ConfiguratorColumns)type));
            panel.SetMenu(m_configuratorCreateLayoutTabMenu);
            panel.Fill();
            return panel;
        }

        /// <summary>
        /// The panel reports its DatabaseTypes value, which is cast back to a column; this relies
        /// on both enums sharing numeric values.
        /// </summary>
        private static void ConfiguratorPanelOnWidthChanged(int width, DatabaseTypes databaseType)
        {
            ConfiguratorPropertyHelper.SetColumnWidth((ConfiguratorColumns)databaseType, width);
        }


        private static void ConfiguratorPanelOnSelectionChanged(IDatabaseObject item, DatabaseTypes databaseType)
        {
            SelectionChanged?.Invoke(item, databaseType);
        }

        /// <summary>
        /// Returns null both for a column never created and for a column whose control is not a
        /// ConfiguratorPanel.
        /// </summary>
        internal static ConfiguratorPanel GetPanelByType(ConfiguratorColumns type)
        {
            if (!m_mapPanels.ContainsKey(type))
                return null;

            return m_mapPanels[type] as ConfiguratorPanel;
        }

        /// <summary>
        /// Clears the selection of an object-list column; other columns use it to drop the
        /// highlight of an alternative choice, such as boards against compositions.
        /// </summary>
        internal static void SetAutoLoad(ConfiguratorColumns column)
        {
            if (m_mapPanels.ContainsKey(column))
            {
                (m_mapPanels[column] as ConfiguratorObjectListView).ClearSelection();
            }
        }

        /// <summary>
        /// Regenerates composition images and refills the compositions column, but only if that
        /// column exists and previews are either forced or set to automatic. With force false and
        /// the setting off, nothing happens.
        /// </summary>
        internal static void GenerateCompositionPreviewsWizout(bool forceGenerateImages = false)
        {
            if (m_mapPanels.ContainsKey(ConfiguratorColumns.WallTileCompositions))
            {
                if (forceGenerateImages || ModuleProperties.Instance.GenerateCompositionPreviewsAutomatically)
                {
                    TileCompositionManager.GenerateImages();
                    FillControl(ConfiguratorColumns.WallTileCompositions);
                }
            }
        }

        /// <summary>
        /// Points all three tile trees at the tiles of the current wall tile set, in the order
        /// floor, main wall, accent wall. Nothing happens without a current set. A wall-only floor
        /// tile stops only the floor step.
        /// </summary>
        internal static void SetSelectedTileFiltersToCurrentTile()
        {
            if (TileSelector.CurrentWallTileSet == null)
                return;

            var tilingComposition = TilingComposition.GetTilesFormSet(TileSelector.CurrentWallTileSet);

            SetFloorTileFilterToCurrentTile(tilingComposition.floorTile);
            SetWallMainTileFilterToCurrentTile(tilingComposition.mainTile);
            SetWallAccentTileFilterToCurrentTile(tilingComposition.accentTile);
        }

        /// <summary>
        /// Moves the floor tree and its stored filters to one tile. Brands and colours are cleared,
        /// and series and format are narrowed to the tile's own, so the filtered tree shows that
        /// tile's series and format only.
        /// </summary>
        private static void SetFloorTileFilterToCurrentTile(Tile floorTileTile)
        {
            // A tile meant only for walls is refused with an error message, and the floor
            // selection is left unchanged.
            if (floorTileTile.Destination.Enum == Destinations.Wall)
            {
                PritezaMessageBox.Show("Current tile is only for wall.", PritezaMessageBoxTypes.Error);
                return;
            }

            m_floorTileFilterTreeControl?.SetTileWithFilter(floorTileTile);
            // The stored ID is set even when the floor tree does not exist, so the tree picks it
            // up when it is later built or updated.
            ConfiguratorCurrentSelectionManager.FloorTileID = floorTileTile.TileID;
            ConfiguratorCurrentSelectionManager.SelectedFloorTileBrands = new List<string>();
            ConfiguratorCurrentSelectionManager.SelectedFloorTileSeries = new List<string>() { floorTileTile.Series.Name };
            ConfiguratorCurrentSelectionManager.SelectedFloorTileFormats = new List<string>() { floorTileTile.Format.Name };
            ConfiguratorCurrentSelectionManager.SelectedFloorTileColors = new List<string>();
        }

        /// <summary>
        /// Moves the main wall tree and its stored filters to one tile: brands and colours cleared,
        /// series and format narrowed to the tile's own. No destination check is made here.
        /// </summary>
        private static void SetWallMainTileFilterToCurrentTile(Tile mainWallTile)
        {
            m_wallMainTileFilterTreeControl?.SetTileWithFilter(mainWallTile);
            ConfiguratorCurrentSelectionManager.WallMainTileID = mainWallTile.TileID;
            ConfiguratorCurrentSelectionManager.SelectedWallMainTileBrands = new List<string>();
            ConfiguratorCurrentSelectionManager.SelectedWallMainTileSeries = new List<string>() { mainWallTile.Series.Name };
            ConfiguratorCurrentSelectionManager.SelectedWallMainTileFormats = new List<string>() { mainWallTile.Format.Name };
            ConfiguratorCurrentSelectionManager.SelectedWallMainTileColors = new List<string>();
        }

        /// <summary>
        /// Does the same for the accent wall tree and its stored filters.
        /// </summary>
        private static void SetWallAccentTileFilterToCurrentTile(Tile accenWallTile)
        {
            m_accentWallTileFilterTreeControl?.SetTileWithFilter(accenWallTile);
            ConfiguratorCurrentSelectionManager.WallAccentTileID = accenWallTile.TileID;
            ConfiguratorCurrentSelectionManager.SelectedWallAccentTileBrands = new List<string>();
            ConfiguratorCurrentSelectionManager.SelectedWallAccentTileSeries = new List<string>() { accenWallTile.Series.Name };
            ConfiguratorCurrentSelectionManager.SelectedWallAccentTileFormats = new List<string>() { accenWallTile.Format.Name };
            ConfiguratorCurrentSelectionManager.SelectedWallAccentTileColors = new List<string>();
        }

        /// <summary>
        /// Builds each shared context menu once, skipping any already built. The accessory and
        /// armature menus use the swatch Renderer and get their items on each opening. The
        /// composition, style and favourites menus get fixed items here and the common look from
        /// ContextMenuRenderer.SetContextMenuStyle.
        /// </summary>
        private static void InitioalizeContextMenu()
        {
            if (m_accessorySetContextMenu == null)
            {
                m_accessorySetContextMenu = new ContextMenuStrip();
                m_accessorySetContextMenu.AutoSize = true;
                m_accessorySetContextMenu.Name = "m_accessoryContextMenu";
                m_accessorySetContextMenu.Size = new Size(180, 160);
                m_accessorySetContextMenu.Renderer = new Renderer();
                // Both set menus share one Opening handler, which tells them apart by sender.
                m_accessorySetContextMenu.Opening += M_configuratorCreateLayoutTabMenu_Opening;
            }

            if (m_armatureSetContextMenu == null)
            {
                m_armatureSetContextMenu = new ContextMenuStrip();
                m_armatureSetContextMenu.AutoSize = true;
                m_armatureSetContextMenu.Name = "m_armatureContextMenu";
                m_armatureSetContextMenu.Size = new Size(180, 160);
                m_armatureSetContextMenu.Renderer = new Renderer();
                m_armatureSetContextMenu.Opening += M_configuratorCreateLayoutTabMenu_Opening;
            }

            if (m_configuratorCompositionContextMenu == null)
            {
                m_configuratorCompositionContextMenu = new ContextMenuStrip();
                m_configuratorCompositionContextMenu.AutoSize = true;
                m_configuratorCompositionContextMenu.Name = "m_armatureContextMenu";
                m_configuratorCompositionContextMenu.Size = new Size(180, 160);

                m_menuItemGeneratePreviews = new AdvancedToolStripMenuItem();
                m_menuItemGeneratePreviews.Name = "m_menuItemGeneratePreviews";
                m_menuItemGeneratePreviews.AccessibleDescription = "ConfiguratorColumnManager";
                m_menuItemGeneratePreviews.Size = new Size(170, 32);
                m_menuItemGeneratePreviews.Text = "Generate previews";
                m_menuItemGeneratePreviews.Click += M_menuItemGeneratePreviews_Click;

                m_menuItemGeneratePreviewsSautomatically = new AdvancedToolStripMenuItem();
                m_menuItemGeneratePreviewsSautomatically.Name = "m_menuItemGeneratePreviewsAutomaticaly";
                m_menuItemGeneratePreviewsSautomatically.AccessibleDescription = "ConfiguratorColumnManager";
                m_menuItemGeneratePreviewsSautomatically.Size = new Size(170, 32);
                m_menuItemGeneratePreviewsSautomatically.Text = "Generate previews automaticaly";
                m_menuItemGeneratePreviewsSautomatically.Checked = ModuleProperties.Instance.GenerateCompositionPreviewsAutomatically;
                m_menuItemGeneratePreviewsSautomatically.Click += M_menuItemGeneratePreviewsAutomatically_Click;

                m_menuItemEditTilingComposition = new AdvancedToolStripMenuItem();
                m_menuItemEditTilingComposition.Name = "m_menuItemEdit";
                m_menuItemEditTilingComposition.AccessibleDescription = "ConfiguratorColumnManager";
                m_menuItemEditTilingComposition.Size = new Size(170, 32);
                m_menuItemEditTilingComposition.Text = "Edit";
                m_menuItemEditTilingComposition.Click += MenuItemEditTilingComposition_Click;


                m_configuratorCompositionContextMenu.Items.Add(m_menuItemGeneratePreviews);
                m_configuratorCompositionContextMenu.Items.Add(m_menuItemGeneratePreviewsSautomatically);
                m_configuratorCompositionContextMenu.Items.Add(m_menuItemEditTilingComposition);
                // The composition menu keeps the default renderer and is styled by the shared
                // helper instead.
                ContextMenuRenderer.SetContextMenuStyle(m_configuratorCompositionContextMenu);
            }

            if (m_styleContextMenu == null)
            {
                m_styleContextMenu = new ContextMenuStrip();
                m_styleContextMenu.AutoSize = true;
                m_styleContextMenu.Name = "m_styleContextMenu";
                m_styleContextMenu.Size = new Size(180, 160);

                m_menuItemRemoveStyle = new AdvancedToolStripMenuItem();
                m_menuItemRemoveStyle.Name = "m_menuItemRemoveStyle";
                m_menuItemRemoveStyle.AccessibleDescription = "ConfiguratorColumnManager";
                m_menuItemRemoveStyle.Size = new Size(170, 32);
                m_menuItemRemoveStyle.Text = "Remove style";
                m_menuItemRemoveStyle.Click += M_menuItemRemoveStyle_Click;

                m_styleContextMenu.Items.Add(m_menuItemRemoveStyle);
                ContextMenuRenderer.SetContextMenuStyle(m_styleContextMenu);
            }

            if (furnitureRemoveFromFavorietsContextMenu == null)
            {
                furnitureRemoveFromFavorietsContextMenu = new ContextMenuStrip();
                furnitureRemoveFromFavorietsContextMenu.AutoSize = true;
                furnitureRemoveFromFavorietsContextMenu.Name = "m_removeFromFavorietsFurnitureContextMenu";
                furnitureRemoveFromFavorietsContextMenu.Size = new Size(180, 160);

                menuItemRemoveFromFavoritesFurniture = new AdvancedToolStripMenuItem();
                menuItemRemoveFromFavoritesFurniture.Name = "m_menuItemRemoveFromFavoritesFurniture";
                menuItemRemoveFromFavoritesFurniture.AccessibleDescription = "ConfiguratorColumnManager";
                menuItemRemoveFromFavoritesFurniture.Size = new Size(170, 32);
                menuItemRemoveFromFavoritesFurniture.Text = "Remove from favorites";
                menuItemRemoveFromFavoritesFurniture.Click += M_menuItemRemoveFromFavorekts_Click;

                furnitureRemoveFromFavorietsContextMenu.Items.Add(menuItemRemoveFromFavoritesFurniture);
                ContextMenuRenderer.SetContextMenuStyle(furnitureRemoveFromFavorietsContextMenu);
            }

            if (m_sanitaryRemoveFromFavorietsContextMenu == null)
            {
                m_sanitaryRemoveFromFavorietsContextMenu = new ContextMenuStrip();
                m_sanitaryRemoveFromFavorietsContextMenu.AutoSize = true;
                m_sanitaryRemoveFromFavorietsContextMenu.Name = "m_removeFromSanitaryFavorietsContextMenu";
                m_sanitaryRemoveFromFavorietsContextMenu.Size = new Size(180, 160);

                menuItemRemoveFromFavoritesSani = new AdvancedToolStripMenuItem();
                menuItemRemoveFromFavoritesSani.Name = "m_menuItemRemoveFromFavoritesSani";
                menuItemRemoveFromFavoritesSani.AccessibleDescription = "ConfiguratorColumnManager";
                menuItemRemoveFromFavoritesSani.Size = new Size(170, 32);
                menuItemRemoveFromFavoritesSani.Text = "Remove from favorites";
                menuItemRemoveFromFavoritesSani.Click += M_menuItemRemoveFromFavorekts_Click;

                m_sanitaryRemoveFromFavorietsContextMenu.Items.Add(menuItemRemoveFromFavoritesSani);
                ContextMenuRenderer.SetContextMenuStyle(m_sanitaryRemoveFromFavorietsContextMenu);
            }

            if (m_objectTileSetRemoveFromFavorietsContextMenu == null)
            {
                m_objectTileSetRemoveFromFavorietsContextMenu = new ContextMenuStrip();
                m_objectTileSetRemoveFromFavorietsContextMenu.AutoSize = true;
                m_objectTileSetRemoveFromFavorietsContextMenu.Name = "m_removeFromFavorietsWallTileSetsContextMenu";
                m_objectTileSetRemoveFromFavorietsContextMenu.Size = new Size(180, 160);

                menuItemRemoveFromFavoritesWallTileSets = new AdvancedToolStripMenuItem();
                menuItemRemoveFromFavoritesWallTileSets.AccessibleDescription = "ConfiguratorColumnManager";
                menuItemRemoveFromFavoritesWallTileSets.Name = "m_menuItemRemoveFromFavoritesWallTileSets";
                menuItemRemoveFromFavoritesWallTileSets.Size = new Size(170, 32);
                menuItemRemoveFromFavoritesWallTileSets.Text = "Remove from favorites";
                menuItemRemoveFromFavoritesWallTileSets.Click += M_menuItemRemoveFromFavorekts_Click;

                m_objectTileSetRemoveFromFavorietsContextMenu.Items.Add(menuItemRemoveFromFavoritesWallTileSets);
                ContextMenuRenderer.SetContextMenuStyle(m_objectTileSetRemoveFromFavorietsContextMenu);
            }
        }

        /// <summary>
        /// Removes the selected item of one column from favourites and refills that column. The
        /// column is found by comparing the sender with the menu item fields, so only one branch
        /// runs per click. Tile sets are removed through TileSelector.Favorites; sanitary sets and
        /// furniture through string-keyed operations. The refill happens even when the selected
        /// object is not of the expected type.
        /// </summary>
        private static void M_menuItemRemoveFromFavorekts_Click(object sender, EventArgs e)
        {
            if (sender == menuItemRemoveFromFavoritesWallTileSets)
            {
                if (m_mapPanels.ContainsKey(ConfiguratorColumns.WallTileSets))
                {
                    var panel = m_mapPanels[ConfiguratorColumns.WallTileSets] as ConfiguratorObjectListView;
                    var selectedItem = panel.GetSelectedItem();
                    // true is passed along as the second argument of RemoveTileSet.
                    if (selectedItem.ConfiguratorObject is TileSet subTileSet)
                    {
                        TileSelector.Favorites.RemoveTileSet(subTileSet, true);
                    }
                    FillControl(ConfiguratorColumns.WallTileSets);
                }
            }

            if (sender == menuItemRemoveFromFavoritesAccessory)
            {
                if (m_mapPanels.ContainsKey(ConfiguratorColumns.AccessorySets))
                {
                    var panel = m_mapPanels[ConfiguratorColumns.AccessorySets] as ConfiguratorObjectListView;
                    var selectedItem = panel.GetSelectedItem();
                    if (selectedItem.ConfiguratorObject is AccessorySet subSet)
                    {
                        OperationManager.Execute($"void {nameof(ElneNo)}::RemoveSetFromFavorites({nameof(ObjectSet)}, bool)", subSet, true);
                    }
                    FillControl(ConfiguratorColumns.AccessorySets);
                }
            }

            if (sender == menuItemRemoveFromFavoritesArmature)
            {
                if (m_mapPanels.ContainsKey(ConfiguratorColumns.ArmatureSets))
                {
                    var panel = m_mapPanels[ConfiguratorColumns.ArmatureSets] as ConfiguratorObjectListView;
                    var selectedItem = panel.GetSelectedItem();
                    if (selectedItem.ConfiguratorObject is ArmatureSet subSet)
                    {
                        OperationManager.Execute($"void {nameof(ElneNo)}::RemoveSetFromFavorites({nameof(ObjectSet)}, bool)", subSet, true);
                    }
                    FillControl(ConfiguratorColumns.ArmatureSets);
                }
            }

            if (sender == menuItemRemoveFromFavoritesSani)
            {
                if (m_mapPanels.ContainsKey(ConfiguratorColumns.SanitarySetsAndBaskets))
                {
                    var panel = m_mapPanels[ConfiguratorColumns.SanitarySetsAndBaskets] as ConfiguratorObjectListView;
                    var selectedItem = panel.GetSelectedItem();
                    if (selectedItem.ConfiguratorObject is SanitarySet subSet)
                    {
                        OperationManager.Execute($"void {nameof(ElneNo)}::RemoveSetFromFavorites({nameof(ObjectSet)}, bool)", subSet, true);
                    }
                    FillControl(ConfiguratorColumns.SanitarySetsAndBaskets);
                }
            }

            if (sender == menuItemRemoveFromFavoritesFurniture)
            {
                if (m_mapPanels.ContainsKey(ConfiguratorColumns.Furniture))
                {
                    var panel = m_mapPanels[ConfiguratorColumns.Furniture] as ConfiguratorObjectListView;
                    var selectedItem = panel.GetSelectedItem();
                    if (selectedItem.ConfiguratorObject is ISanitaryDatabaseObject subSanitaryDatabaseObject)
                    {
                        // Furniture is removed only when its database object carries a sanitary
                        // object.
                        if (subSanitaryDatabaseObject.SanitaryObject != null)
                            OperationManager.Execute($"void {nameof(ElneNo)}::RemoveObjectFromFavorites({nameof(ISanitary)})", subSanitaryDatabaseObject.SanitaryObject);
                    }
                    FillControl(ConfiguratorColumns.Furniture);
                }
            }
        }


        /// <summary>
        /// Opens the composition settings form for the selected composition. The file path is the
        /// composition name plus ".xml" in the serializer's default folder, for example "Bath"
        /// gives "Bath.xml" there. With no match the path stays empty and a null composition is
        /// passed. Afterwards the cached compositions are dropped and the column is refilled.
        /// </summary>
        private static void MenuItemEditTilingComposition_Click(object sender, EventArgs e)
        {
            var composition = TileCompositionManager.GetCompositionByName(ConfiguratorCurrentSelectionManager.SelectedWallTileComposition);
            string filePath = "";
            if (composition != null)
            {
                filePath = Path.Combine(TilingCompositionXmlSerializer.DefaultFolderPath, composition.Name + ".xml");
                // The composition is handed to the selection manager before the form opens.
                ConfiguratorCurrentSelectionManager.ModifyComposition(composition);
            }

            OperationManager.Execute("void TilingFunctionality::ShowTilingCompositionSettingsForm(string)", filePath, composition);
            TileCompositionManager.ClearCompositions();
            FillControl(ConfiguratorColumns.WallTileCompositions);
        }

        private static void M_menuItemRemoveStyle_Click(object sender, EventArgs e)
        {
            if (m_mapPanels.ContainsKey(ConfiguratorColumns.Styles))
            {
                var panel = m_mapPanels[ConfiguratorColumns.Styles] as ConfiguratorObjectListView;
                var selectedItem = panel.GetSelectedItem();
                // The style is deleted by the selected item's ID, which is null when nothing is
                // selected, and the list is refilled either way.
                ConfiguratorSettingsManager.Delete(selectedItem?.ID);
                FillControl(ConfiguratorColumns.Styles);
            }
        }

        /// <summary>
        /// Flips the menu check and copies it to the module setting, so the check and
        /// GenerateCompositionPreviewsAutomatically stay equal.
        /// </summary>
        private static void M_menuItemGeneratePreviewsAutomatically_Click(object sender, EventArgs e)
        {
            m_menuItemGeneratePreviewsSautomatically.Checked = !m_menuItemGeneratePreviewsSautomatically.Checked;
            ModuleProperties.Instance.GenerateCompositionPreviewsAutomatically = m_menuItemGeneratePreviewsSautomatically.Checked;
        }

        /// <summary>
        /// Passes true to regenerate previews even when the automatic setting is off.
        /// </summary>
        private static void M_menuItemGeneratePreviews_Click(object sender, EventArgs e)
        {
            GenerateCompositionPreviewsWizout(true);
        }

        /// <summary>
        /// Rebuilds the accessory or armature menu each time it opens: the remove item (created
        /// once and reused) comes first, then one item per variation of the current set. Clearing
        /// first stops items from earlier openings from piling up.
        /// </summary>
        private static void M_configuratorCreateLayoutTabMenu_Opening(object sender, CancelEventArgs e)
        {
            if (sender == m_accessorySetContextMenu)
            {
                m_accessorySetContextMenu.Items.Clear();

                if (menuItemRemoveFromFavoritesAccessory == null)
                {
                    menuItemRemoveFromFavoritesAccessory = new AdvancedToolStripMenuItem();
                    menuItemRemoveFromFavoritesAccessory.AccessibleDescription = "ConfiguratorColumnManager";
                    menuItemRemoveFromFavoritesAccessory.Name = "m_menuItemRemoveFromFavoritesAccessory";
                    menuItemRemoveFromFavoritesAccessory.Size = new Size(170, 32);
                    menuItemRemoveFromFavoritesAccessory.Text = "Remove from favorites";
                    menuItemRemoveFromFavoritesAccessory.Click += M_menuItemRemoveFromFavorekts_Click;
                }

                m_accessorySetContextMenu.Items.Add(menuItemRemoveFromFavoritesAccessory);


                // Variation items are made fresh on each opening, so they follow the set that is
                // current at that moment.
                m_accessorySetContextMenu.Items.AddRange(GetSubItemsForContextMEnuFromAccessorySet(ConfiguratorCurrentSelectionManager.CurrentAccessorySet).ToArray());
            }

            if (sender == m_armatureSetContextMenu)
            {
                m_armatureSetContextMenu.Items.Clear();

                if (menuItemRemoveFromFavoritesArmature == null)
                {
                    menuItemRemoveFromFavoritesArmature = new AdvancedToolStripMenuItem();
                    menuItemRemoveFromFavoritesArmature.AccessibleDescription = "ConfiguratorColumnManager";
                    menuItemRemoveFromFavoritesArmature.Name = "m_menuItemRemoveFromFavoritesArmature";
                    menuItemRemoveFromFavoritesArmature.Size = new Size(170, 32);
                    menuItemRemoveFromFavoritesArmature.Text = "Remove from favorites";
                    menuItemRemoveFromFavoritesArmature.Click += M_menuItemRemoveFromFavorekts_Click;
                }

                m_armatureSetContextMenu.Items.Add(menuItemRemoveFromFavoritesArmature);

                m_armatureSetContextMenu.Items.AddRange(GetSubItemsForContextMEnuFromAccessorySet(ConfiguratorCurrentSelectionManager.CurrentArmatureSet).ToArray());
            }
        }

        /// <summary>
        /// Makes one menu item per variation of the first variation group found among the set's
        /// objects, scanning objects in order. If object A has no groups and object B has two, B's
        /// first group is used. Each item carries its variation in Tag for the swatch renderer and
        /// the click handler. If no object has a group, the list is empty.
        /// </summary>
        private static List<ToolStripItem> GetSubItemsForContextMEnuFromAccessorySet(ObjectSet set)
        {
            List<ToolStripItem> result = new List<ToolStripItem>();
            var sanitaries = set.GetAllObjects();
            ISanitaryVariationGroup variationGroup = null;
            foreach (var item in sanitaries)
            {
                var svm = new SanitaryVariationManager(item);
                if (svm.VariationGroups.Count > 0)
                {
                    variationGroup = svm.VariationGroups[0];
                    break;
                }
            }

            if (variationGroup == null)
                return result;

            foreach (var variation in variationGroup.VariationItems)
            {
                ToolStripItem toolStripMenuItem = new AdvancedToolStripMenuItem();
                toolStripMenuItem.Name = variation.Description;
                toolStripMenuItem.Text = variation.Description;
                toolStripMenuItem.AccessibleDescription = "ConfiguratorColumnManager";
                toolStripMenuItem.Tag = variation;
                toolStripMenuItem.Click += ToolStripMenuItem_Click;
                result.Add(toolStripMenuItem);
            }

            return result;
        }

        /// <summary>
        /// Applies the variation carried in the clicked item's Tag to the room and regenerates the
        /// configurator images; clicks on items without a variation do nothing.
        /// </summary>
        private static void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            var variationItem = item?.Tag as ISanitaryVariationItem;
            if (variationItem != null)
            {
                VariationsHelper.Instance.ApplyVariationChangeToTheRoom(variationItem);
                ConfiguratorCurrentSelectionManager.GenerateImages();
            }
        }

        #endregion

    }
}
