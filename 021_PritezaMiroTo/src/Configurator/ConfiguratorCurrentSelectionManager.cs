/*
 * Holds the configurator's current choices in shared static state and turns them into changes to
 * the current room. The choices cover tile IDs and filter lists for floor, main wall and accent
 * wall, a tiling composition, furniture, sanitary, armature and accessory sets, a shower tray and
 * drain, a light template, and wall and floor tile boards. Many selection methods record a choice
 * and, when ModuleProperties.Instance.ConfiguratorAutoApply is on, apply it at once; otherwise the
 * public Apply methods do it later. Tiling applications remember what they last applied in private
 * fields and skip repeated work unless forced. A second class is a list item that picks its image
 * by column type.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Sanitary.Sets;
using ObjectSet = Priteza.Datamodel.Sanitary.Sets.ObjectSet;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DB.Drametro;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

#endregion

namespace Priteza.MiroTo.Configurator {
    /// <summary>
    /// Every member is static, so all callers share one selection state.
    /// </summary>
    public class ConfiguratorCurrentSelectionManager {

        #region Fields

        /// <summary>
        /// ConvertTilesToString joins with this character and GetSelectedTileFilter(string) splits
        /// on it, so a list survives the round trip only when no item contains it.
        /// </summary>
        private const char TILE_FILTER_SEPARATOR = ';';
        /// <summary>
        /// Last tile applied by TileFloor(bool). It is compared by reference to skip reapplying,
        /// and RemoveAppliedItem clears it.
        /// </summary>
        private static Tile appliedTile;
        /// <summary>
        /// Composition chosen through TileCompositionSelected. When it is null, ApplyComposition
        /// looks it up by SelectedWallTileComposition.
        /// </summary>
        private static TilingComposition appliedTilingComposition;
        private static TileSet appliedTileSet;
        /// <summary>
        /// Snapshots of the tile IDs taken at the last ApplyComposition. They are compared with the
        /// current IDs to decide whether that call can be skipped.
        /// </summary>
        private static uint appliedTileWallMain;
        private static uint appliedTileWallAccent;
        private static uint appliedTileWallFloor;
        /// <summary>
        /// Composition that ApplyComposition last applied. Null makes the next ApplyComposition run
        /// in full.
        /// </summary>
        private static TilingComposition lastApply;

        #endregion

        #region Properties

        /// <summary>
        /// Filter lists are not filled in this class. GetSelectedTileFilter converts them to and
        /// from a semicolon-joined string, and a null list there gives an empty string.
        /// </summary>
        public static List<string> SelectedFloorTileBrands { get; set; }
        public static List<string> SelectedFloorTileSeries { get; set; }
        public static List<string> SelectedFloorTileFormats { get; set; }
        public static List<string> SelectedFloorTileColors { get; set; }

        public static List<string> SelectedWallMainTileBrands { get; set; }
        public static List<string> SelectedWallMainTileSeries { get; set; }
        public static List<string> SelectedWallMainTileFormats { get; set; }
        public static List<string> SelectedWallMainTileColors { get; set; }

        public static List<string> SelectedWallAccentTileBrands { get; set; }
        public static List<string> SelectedWallAccentTileSeries { get; set; }
        public static List<string> SelectedWallAccentTileFormats { get; set; }
        public static List<string> SelectedWallAccentTileColors { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised with a null sender and null arguments, so handlers must not rely on either.
        /// </summary>
        public static event EventHandler ApplyingChanged;

        /// <summary>
        /// Raises ApplyingChanged without changing the room, so listeners react as if a change had
        /// been applied.
        /// </summary>
        public static void GenerateImages() {
            ApplyingChanged?.Invoke(null, null);
        }

        #endregion

        #region Floor tiling

        /// <summary>
        /// IDs resolved through Get.TileDBManager.GetTileByID by TileFloor(bool) and
        /// ModifyComposition. An ID with no matching tile makes those steps leave that tile out.
        /// </summary>
        public static uint FloorTileID { get; set; }
        public static uint WallMainTileID { get; set; }
        public static uint WallAccentTileID { get; set; }

        public static string SelectedFurnitureID { get; set; }
        public static string SelectedFurnitureBrandID { get; set; }
        public static bool IsEnabledFurniture { get; set; }

        /// <summary>
        /// Name that ApplyComposition uses to look up a composition when none is held.
        /// </summary>
        public static string SelectedWallTileComposition { get; set; }
        public static bool UseFloorTileBoard { get; set; }

        #region internal

        /// <summary>
        /// Only records the ID; TileFloor(bool) or ApplyComposition does the tiling later. Clearing
        /// UseSetForComposition makes ApplyComposition compare individual tile IDs, not the wall
        /// tile set, when it decides whether to skip.
        /// </summary>
        internal static void TileFloorSelected(Tile tile) {
            UseFloorTileBoard = false;
            UseSetForComposition = false;
            FloorTileID = tile.TileID;
        }

        internal static void TileWallMainSelected(Tile tile) {
            UseSetForComposition = false;
            WallMainTileID = tile.TileID;
        }

        internal static void TileWallAccentSelected(Tile tile) {
            UseSetForComposition = false;
            WallAccentTileID = tile.TileID;
        }

        #endregion

        #region Furniture

        /// <summary>
        /// The IDs are stored even when furniture is disabled, so FurnitureEnabled can rebuild the
        /// calculator's furniture later. A null sanitary stores null IDs.
        /// </summary>
        internal static void FurnitureSelected(ISanitary sanitary) {
            SelectedFurnitureID = sanitary?.ObjectID;
            SelectedFurnitureBrandID = sanitary?.BrandID;
            if (IsEnabledFurniture) {
                LayoutCalculator.Instance.Furniture = sanitary;
            }
            else {
                LayoutCalculator.Instance.Furniture = null;
            }
            if (ModuleProperties.Instance.ConfiguratorAutoApply) ApplyFurniture();
        }



        /// <summary>
        /// Puts the calculator's furniture into the room's furniture slot as a new RoomObject's
        /// sanitary object. If that slot already holds the same object ID, it is left alone, but
        /// ApplyingChanged still fires. Nothing happens when there is no calculator furniture or no
        /// matching room object.
        /// </summary>
        public static void ApplyFurniture() {
            var furniture = GetFurnitureObjectFromCurrentRoom();
            if (LayoutCalculator.Instance.Furniture != null && furniture != null) {
                var newProperties = new RoomObject(LayoutCalculator.Instance.Furniture, true);
                bool clear = (furniture.SanitaryObject != null && furniture.SanitaryObject.EqualsObjectID(LayoutCalculator.Instance.Furniture));
                if (!clear) furniture.ReplaceSanitaryObject(newProperties.SanitaryObject);
                ApplyingChanged?.Invoke(null, null);
            }

        }

        private static RoomObject GetFurnitureObjectFromCurrentRoom() {
            // The first room object whose sanitary type ID equals this value is treated as the
            // furniture slot.
            var toFind = 301001u;

            foreach (var item in Get.CurRoom.RoomObjects) {
                if (item.SanitaryObject != null && item.SanitaryObject.GetObjectTypeID() == toFind) {
                    return item;
                }
            }
            return null;
        }
        #endregion

        #region select
        /// <summary>
        /// Rebuilds the calculator's furniture from the stored brand and object IDs. The sanitary
        /// database is tried first and the Drametro database second. It is cleared when furniture is
        /// disabled or either ID is empty.
        /// </summary>
        internal static void FurnitureEnabled() {
            if (IsEnabledFurniture && !string.IsNullOrEmpty(SelectedFurnitureBrandID) && !string.IsNullOrEmpty(SelectedFurnitureID)) {
                ISanitary sanitary = SanitaryDatabaseManager.Instance.GetSanitaryObject(SelectedFurnitureBrandID, SelectedFurnitureID);
                if (sanitary == null) sanitary = SanitaryDatabaseManager.Instance.GetDrametroObject(SelectedFurnitureBrandID, SelectedFurnitureID);
                LayoutCalculator.Instance.Furniture = sanitary;
            }
            else {
                LayoutCalculator.Instance.Furniture = null;
            }
        }

        /// <summary>
        /// Stores all three values, then resolves the object the same way as FurnitureEnabled: the
        /// sanitary database first, the Drametro database second. Unlike FurnitureSelected, it
        /// never applies anything to the room.
        /// </summary>
        public static void SetFurniture(string brandID, string furnitureID, bool isEnabled) {
            SelectedFurnitureID = furnitureID;
            SelectedFurnitureBrandID = brandID;
            IsEnabledFurniture = isEnabled;
            if (isEnabled && !string.IsNullOrEmpty(brandID) && !string.IsNullOrEmpty(furnitureID)) {
                ISanitary sanitary = SanitaryDatabaseManager.Instance.GetSanitaryObject(brandID, furnitureID);
                if (sanitary == null) sanitary = SanitaryDatabaseManager.Instance.GetDrametroObject(brandID, furnitureID);
                LayoutCalculator.Instance.Furniture = sanitary;
            }
            else {
                LayoutCalculator.Instance.Furniture = null;
            }
        }



        /// <summary>
        /// Resolves FloorTileID and returns silently when there is no tile. It also returns when
        /// that same tile instance is already applied and force is false. Otherwise it sets the
        /// selector's tile and schema and switches the view.
        /// </summary>
        public static void TileFloor(bool force = false) {
            var tile = Get.TileDBManager.GetTileByID(FloorTileID);
            if (tile == null) return;

            // The check compares references, so it skips only when the database returns the very
            // object that was last applied.
            if (!force && appliedTile == tile) {
                return;
            }

            appliedTile = tile;


            Get.TileSelector.CurrentTile = tile;
            // A result that is not a TilingSchema becomes null through the cast and takes the
            // simple-schema path below.
            var schema = Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", tile) as TilingSchema;
            if (schema != null) {
                // When the autopattern holds exactly this one tile, its entry is refreshed from
                // the loaded tile and its materials are invalidated. An autopattern with two
                // tiles, or with a different single tile, is used as loaded.
                if (schema.Tiles.Count == 1 && schema.Tiles[0].TileID == tile.TileID) {
                    schema.Tiles[0].SetTileValue(tile);
                    schema.InvalidateMaterials();
                }
                Get.TileSelector.CurrentTilingSchema = schema;
            }
            else {
                // With no autopattern, a single-tile schema in the tile's initial orientation is
                // built and then rebuilt.
                Get.TileSelector.CurrentTilingSchema = new SimpleSchema(tile, Get.TileSelector.GetInitialTilesOrientation(tile));
                Get.TileSelector.RebuildCurrentTilingSchema();
            }

            // Switches to the room perspective in arranging mode so the applied floor is visible.
            Get.UIManager.ViewMode = ViewModes.RoomPerspective;
            Get.UIManager.TilePlaceMode = TilePlaceModes.Arranging;
            ApplyingChanged?.Invoke(null, null);
        }
        #endregion

        /// <summary>
        /// Clears the tile, composition and tile set memories so the next TileFloor(bool) and
        /// ApplyComposition run in full. The ID snapshots and appliedTilingComposition are kept,
        /// but a null lastApply alone fails the skip test.
        /// </summary>
        public static void RemoveAppliedItem() {
            appliedTile = null;
            lastApply = null;
            appliedTileSet = null;
        }

        public static string GetSelectedTileFilter(List<string> list) {
            return ConvertTilesToString(list);
        }

        /// <summary>
        /// Example: ["A","B"] gives "A;B", and null or an empty list gives "". A separator is added
        /// only after text has been collected, so ["", "B"] gives "B", while ["A", "", "C"] gives
        /// "A;;C".
        /// </summary>
        private static string ConvertTilesToString(List<string> items) {
            var filter = string.Empty;
            if (items == null) return string.Empty;
            foreach (var item in items) {
                if (!string.IsNullOrEmpty(filter)) filter += TILE_FILTER_SEPARATOR;
                filter += item;
            }

            return filter;
        }

        /// <summary>
        /// Example: "A;B" gives ["A","B"], and null or "" gives an empty list. Empty entries are
        /// kept, so "A;" gives ["A",""].
        /// </summary>
        public static List<string> GetSelectedTileFilter(string filter) {
            if (string.IsNullOrEmpty(filter)) return new List<string>();
            return new List<string>(filter.Split(TILE_FILTER_SEPARATOR));
        }



        #endregion

        #region Sanitary

        /// <summary>
        /// These are written only through the Set methods below, and each of those raises
        /// SanitarySetChanged.
        /// </summary>
        public static SanitarySet CurrentSanitarySet { get; private set; }
        public static AccessorySet CurrentAccessorySet { get; private set; }
        public static ArmatureSet CurrentArmatureSet { get; private set; }

        public static ISanitary CurrentShowerTray { get; private set; }

        public static string CurrentDrainID { get; private set; }
        public static LightTemplateProperties CurrentLightTemplate { get; internal set; }

        /// <summary>
        /// Only stores the template. It neither places lights nor raises an event.
        /// </summary>
        public static void SetLightTemplate(LightTemplateProperties light) {
            CurrentLightTemplate = light;
        }

        /// <summary>
        /// The layout manager gets the set before the event fires, so handlers see it there as
        /// well. The room is changed only by SanitarySetSelected.
        /// </summary>
        public static void SetSelectedSanitarySet(SanitarySet set) {
            Get.SaniSelector.LayoutManager.ConfiguratorSelectedSet = set;
            CurrentSanitarySet = set;
            SanitarySetChanged?.Invoke(null, null);
        }
        public static event EventHandler SanitarySetChanged;

        /// <summary>
        /// Armature and accessory sets are only stored here; they are not passed to the layout
        /// manager.
        /// </summary>
        public static void SetSelectedArmatureSet(ArmatureSet set) {
            CurrentArmatureSet = set;
            SanitarySetChanged?.Invoke(null, null);
        }

        public static void SetSelectedAccessorySet(AccessorySet set) {
            CurrentAccessorySet = set;
            SanitarySetChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Hands the tray to the layout manager, stores it, raises SanitarySetChanged and, with
        /// auto-apply on, applies it.
        /// </summary>
        public static void SetSelectedShwerTray(ISanitary drain) {
            Get.SaniSelector.LayoutManager.ConfiguratorSelectedShower = drain;
            CurrentShowerTray = drain;
            SanitarySetChanged?.Invoke(null, null);
            if (ModuleProperties.Instance.ConfiguratorAutoApply) ApplyShowerTray();
        }


        public static void ApplyShowerTray() {
            // With the standard shower type the room is not touched and no event fires.
            if (Get.SaniSelector.LayoutManager.ShowerType == ShowerTypes.Standard) return;
            var room = GetShowerTrayObjectFromCurrentRoom();
            if (CurrentShowerTray != null && room != null) {
                var newProperties = new RoomObject(CurrentShowerTray, true);

                // An object with the same ID is left in place; any other is replaced.
                // ApplyingChanged fires in both cases.
                bool clear = (room.SanitaryObject != null && room.SanitaryObject.EqualsObjectID(CurrentShowerTray));

                if (!clear) room.ReplaceSanitaryObject(newProperties.SanitaryObject);
                ApplyingChanged?.Invoke(null, null);
            }

        }

        /// <summary>
        /// Returns the first room object whose sanitary type belongs to the ShowerTray subcategory.
        /// Objects without a sanitary object are skipped.
        /// </summary>
        private static RoomObject GetShowerTrayObjectFromCurrentRoom() {
            foreach (var item in Get.CurRoom.RoomObjects) {
                if (item.SanitaryObject != null) {
                    var stype = SanitaryObjectTypeManager.Instance.GetObjectType(item.SanitaryObject.GetObjectTypeID());
                    if (stype.SubCategory.Type == SanitarySubCategoryTypes.ShowerTray) return item;
                }
            }
            return null;
        }


        /// <summary>
        /// Records the ID, then scans every drain group. Each match sets the shower group, so with
        /// duplicate IDs the last match wins. An unknown ID still updates CurrentDrainID but leaves
        /// the group as it was.
        /// </summary>
        internal static void ShowerDrainSelected(string id) {
            CurrentDrainID = id;
            var list = ShowerDrainGroupDatabaseManager.GetDrains(false);
            foreach (ShowerDrainGroupDatabaseObject item in list) {
                if (item.ID == id) {
                    Get.GroupObjectSelector.ShowerGroup = item.Properties.Group;
                }
            }
        }


        #endregion

        #region Tile Composition

        /// <summary>
        /// Starts true. While it is true, WallTileBoardSelected applies the composition instead of
        /// a wall board.
        /// </summary>
        public static bool UseWallTileComposition { get; internal set; } = true;

        /// <summary>
        /// A null composition clears both the held composition and its name.
        /// </summary>
        internal static void TileCompositionSelected(TilingComposition composition) {
            UseWallTileComposition = true;
            appliedTilingComposition = composition;
            SelectedWallTileComposition = composition?.Name;
            if (ModuleProperties.Instance.ConfiguratorAutoApply) ApplyComposition();
        }

        public static bool UseSetForComposition { get; set; }
        public static string CurrentTileSetID { get; set; }

        public static void ApplyComposition(bool force = false) {
            // Looks up by name only when no composition is held.
            if (appliedTilingComposition == null) appliedTilingComposition = TileCompositionManager.GetCompositionByName(SelectedWallTileComposition);
            if (appliedTilingComposition == null) return;
            var tileset = Get.TileSelector.CurrentWallTileSet;
            // Skips only when the composition and floor ID match the last run and the wall part
            // also matches. In set mode that means the same wall tile set; in tile mode it means
            // the same main and accent IDs. Example: in tile mode, an accent ID changed from 10 to
            // 12 makes the call run.
            if (!force && lastApply == appliedTilingComposition && appliedTileWallFloor == FloorTileID) {
                if ((UseSetForComposition && appliedTileSet == tileset) || (!UseSetForComposition && appliedTileWallMain == WallMainTileID && appliedTileWallAccent == WallAccentTileID)) {
                    return;
                }
            }
            // The snapshot is taken before the work, so the next call compares against these
            // values.
            lastApply = appliedTilingComposition;
            appliedTileSet = tileset;
            appliedTileWallMain = WallMainTileID;
            appliedTileWallAccent = WallAccentTileID;
            appliedTileWallFloor = FloorTileID;
            // Changes the held composition object itself before the command uses it.
            ModifyComposition(appliedTilingComposition);
            new ApertureCommands.ApplyTilingCompositionCommand(appliedTilingComposition, Get.CurRoom, false).Invoke();
            // FloorTileApplied is raised before ApplyingChanged.
            FloorTileApplied?.Invoke(null, null);
            ApplyingChanged?.Invoke(null, null);
        }

        public static event EventHandler FloorTileApplied;

        /// <summary>
        /// Overwrites only the parts that resolve, so an ID with no tile leaves the composition's
        /// earlier tile in place. UseTileSet is always set to false here, whatever
        /// UseSetForComposition says.
        /// </summary>
        public static void ModifyComposition(TilingComposition composition) {
            var set = Get.TileSelector.CurrentWallTileSet;
            if (set != null) {
                composition.TileSet = set;
            }
            var floor = Get.TileDBManager.GetTileByID(FloorTileID);
            if (floor != null) {
                composition.FloorTile = floor;
            }
            composition.UseTileSet = false;
            var main = Get.TileDBManager.GetTileByID(WallMainTileID);
            if (main != null) {
                composition.MainTile = main;
            }
            var accent = Get.TileDBManager.GetTileByID(WallAccentTileID);
            if (accent != null) {
                composition.AccentTile = accent;
            }
        }


        #endregion

        #region Sets

        /// <summary>
        /// Runs only with auto-apply on; otherwise the choice stays stored in CurrentSanitarySet.
        /// </summary>
        internal static void SanitarySetSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) SanitarySetSelectedPrivate();
        }



        /// <summary>
        /// All sanitary and Drametro manufacturer connections stay open while the set is loaded and
        /// applied, and they are closed in finally even if a step throws. The change event fires
        /// only after they are closed. CurrentSanitarySet must be set before this call.
        /// </summary>
        private static void SanitarySetSelectedPrivate() {
            // Both lists are fetched before the try block, so finally closes exactly the managers
            // whose opening was attempted.
            var managersIv = Get.SaniSelector.LayoutManager.GetSaniSetManufacturer();
            var drametroIv = Get.SaniSelector.LayoutManager.GetDrametroSetManufacturer();
            try {
                foreach (var item in managersIv) {
                    item.OpenConnection();
                }
                foreach (var d in drametroIv) {
                    d.OpenConnection();
                }
                // Reloads the set by database name, name and category instead of applying the held
                // instance, then fills in defaults where needed.
                var set = ObjectsetsManager.GetSet(CurrentSanitarySet.DBName, CurrentSanitarySet.Name, CurrentSanitarySet.Category) as SanitarySet;
                ObjectsetsManager.Instance.FillWithDefaultIfNecessary(set);

                // Armature and accessory sets are passed as null here and applied afterwards from
                // the stored choices.
                ApplySanitarySet(set, null, null);
                if (CurrentArmatureSet != null) ApplyArmatureSet(CurrentArmatureSet);
                if (CurrentAccessorySet != null) ApplyAccessorySet(CurrentAccessorySet);
            }
            finally {
                foreach (var item in managersIv) {
                    item.CloseConnection();
                }
                foreach (var d in drametroIv) {
                    d.CloseConnection();
                }
            }
            ApplyingChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Applies only the armature set, not the sanitary set. The event fires even when no
        /// armature set is chosen.
        /// </summary>
        internal static void ArmatureSetSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) ArmatureSetSelectedPrivate();
        }

        private static void ArmatureSetSelectedPrivate() {
            if (CurrentArmatureSet != null) ApplyArmatureSet(CurrentArmatureSet);
            ApplyingChanged?.Invoke(null, null);
        }

        internal static void AccessorySetSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) AccessorySetSelectedPrivate();
        }

        private static void AccessorySetSelectedPrivate() {
            if (CurrentAccessorySet != null) ApplyAccessorySet(CurrentAccessorySet);
            ApplyingChanged?.Invoke(null, null);
        }

        /// <summary>
        /// With auto-apply on, it places the current template if there is one and raises
        /// ApplyingChanged even when there is none. With auto-apply off, it does nothing.
        /// </summary>
        internal static void LightTemplateSelectedPrivate() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) {
                if (CurrentLightTemplate != null) ApplyLightTemplate(CurrentLightTemplate);
                ApplyingChanged?.Invoke(null, null);
            }
        }



        #endregion

        #region TileBoards

        /// <summary>
        /// The configurator's own board choices, separate from Get.TileSelector's boards, which
        /// TileWall and TileFloor(FloorTileBoard) overwrite.
        /// </summary>
        public static WallTileBoard CurrentWallTileBoard { get; set; }
        public static FloorTileBoard CurrentFloorTileBoard { get; set; }

        #region internal

        /// <summary>
        /// In composition mode it calls ApplyComposition. Otherwise it reloads the wall board from
        /// the settings by CurrentTileSetID and board name and applies the fresh copy. When no
        /// board is found, nothing is tiled, but ApplyingChanged still fires.
        /// </summary>
        internal static void WallTileBoardSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) {
                if (UseWallTileComposition) { ApplyComposition(); }
                else if (CurrentWallTileBoard != null) {
                    var board = ConfiguratorSettingsManager.GetWallTileBoard(CurrentTileSetID, CurrentWallTileBoard.Name);
                    if (board != null) {
                        CurrentWallTileBoard = board;
                        WallTileBoardSelectedPrivate();
                    }
                }
                ApplyingChanged?.Invoke(null, null);
            }
        }

        private static void WallTileBoardSelectedPrivate() {
            // Uses a clone of the configurator's floor board, or of the selector's when there is
            // none, so the wall tiling gets its own copy. The result is null when neither board
            // exists.
            FloorTileBoard board = null;
            if (CurrentFloorTileBoard == null) {
                board = Get.TileSelector.CurrentFloorTileBoard?.Clone();
            }
            else {
                board = CurrentFloorTileBoard.Clone();
            }
            // The "Base Materials" connection stays open only while the room is tiled, and a
            // missing manager is skipped.
            var floor = MaterialLibraryDBManager.Instance.GetManufacturerDBManager("Base Materials");
            try {
                floor?.OpenConnection();
                TileWall(CurrentWallTileBoard, board);
            }
            finally {
                floor?.CloseConnection();
            }
        }

        /// <summary>
        /// Reapplies the current wall board with the chosen floor board, without reloading the wall
        /// board from the settings.
        /// </summary>
        internal static void FloorBoardForWallBoardSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) {
                WallTileBoardSelectedPrivate();
                ApplyingChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Applies CurrentFloorTileBoard as it stands, whereas FloorTileBoardSelected first reloads
        /// it from the settings.
        /// </summary>
        internal static void FloorBoardSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) {
                FloorTileBoardSelectedPrivate();
                ApplyingChanged?.Invoke(null, null);
            }
        }




        internal static void FloorTileBoardSelected() {
            if (ModuleProperties.Instance.ConfiguratorAutoApply) {
                // Without a current floor tile set, it returns before raising any event.
                if (Get.TileSelector.CurrentFloorTileSet == null) return;
                if (CurrentFloorTileBoard != null) {
                    // Looks the board up by the selector's tile set ID and the current board's
                    // type, both cast to int.
                    var floorBoard = ConfiguratorSettingsManager.GetFloorTileBoard((int)Get.TileSelector.CurrentFloorTileSet.TileSetID, (int)CurrentFloorTileBoard.GetFloorBoardType());
                    if (floorBoard != null) {
                        CurrentFloorTileBoard = floorBoard;
                        FloorTileBoardSelectedPrivate();
                    }
                }
                ApplyingChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Same connection pattern as the wall case, but tiles only the floor through the board
        /// overload of TileFloor.
        /// </summary>
        private static void FloorTileBoardSelectedPrivate() {
            var manager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager("Base Materials");
            try {
                manager?.OpenConnection();
                TileFloor(CurrentFloorTileBoard);
            }
            finally {
                manager?.CloseConnection();
            }
        }







        #endregion
        #endregion

        #region Applying

        // The configurator's changes to the room, through the program's own commands. The chosen
        // boards tile the current room at once.

        public static void ApplySanitarySet(SanitarySet set, ArmatureSet armatureSet, AccessorySet accessorySet) {
            // Every command here carries the same undo caption.
            new ApertureCommands.ReplaceSanitaryObjectsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, set).Invoke();
            if (armatureSet != null) ApplyArmatureSet(armatureSet);
            if (accessorySet != null) ApplyAccessorySet(accessorySet);
        }

        public static void ApplyArmatureSet(ArmatureSet set) {
            new ApertureCommands.ArmatureInsertCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, set).Invoke();
        }

        public static void ApplyAccessorySet(AccessorySet set) {
            new ApertureCommands.AccessorySetCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, set).Invoke();
        }

        /// <summary>
        /// Without a template the current one is placed; with neither nothing happens.
        /// </summary>
        public static void ApplyLightTemplate(LightTemplateProperties template = null) {
            template = template ?? CurrentLightTemplate;
            if (template != null) ApertureCommands.LightPlacer.PlaceLights(template);
        }

        /// <summary>
        /// The selector's boards are set before the command runs, so the selector holds the boards
        /// the room was tiled with.
        /// </summary>
        public static void TileWall(WallTileBoard wallBoard, FloorTileBoard floorBoard) {
            Get.TileSelector.CurrentWallTileBoard = wallBoard;
            Get.TileSelector.CurrentFloorTileBoard = floorBoard;
            new ApertureCommands.TileSurfacesCommand(wallBoard, floorBoard, false).Invoke();
        }

        public static void TileFloor(FloorTileBoard board) {
            Get.TileSelector.CurrentFloorTileBoard = board;
            new ApertureCommands.FloorTileRoomCommand(board).Invoke();
        }

        #endregion
    }



    /// <summary>
    /// List item that carries a configurator object and the column it belongs to. GetImage uses the
    /// column to choose how the image is produced.
    /// </summary>
    public class ConfiguratorImageListViewItem : Priteza.Framework.Skin.Controls.ImageListViewItem {
        public ConfiguratorImageListViewItem(ConfiguratorColumns columnType, string text, string fileName, object configuratorObject, string id) : base(text, fileName) {
            this.ConfiguratorObject = configuratorObject;
            this.ID = id;
            this.ColumnType = columnType;

        }



        /// <summary>
        /// The column and the object are fixed at construction; only ID can change afterwards.
        /// </summary>
        public ConfiguratorColumns ColumnType { get; }

        public object ConfiguratorObject { get; }
        public string ID { get; internal set; }

        /// <summary>
        /// Objects that carry their own image return it at once. For the other columns, an image is
        /// produced once into m_image through SetImage, or into m_imageFileName, and then returned
        /// by base.GetImage.
        /// </summary>
        public override System.Drawing.Image GetImage() {
            var drain = ConfiguratorObject as ShowerDrainGroupDatabaseObject;
            if (ColumnType == ConfiguratorColumns.ShowerDrainGroups) {
                if (drain != null) {
                    // The preview is built only when missing and is stored on the drain's
                    // properties.
                    if (drain.Preview == null) drain.Properties.Preview = ShowerDrainGroupDatabaseManager.CreateGroupPreview(drain.Properties);
                    return drain?.Preview;
                }
            }

            if (ColumnType == ConfiguratorColumns.WallTileCompositions) {
                var composition = ConfiguratorObject as TilingComposition;
                // A fixed skin image stands in when the object is not a composition.
                if (composition == null) return Get.SkinManager.GetImageById("\\LanlaNo\\Variations.png");
                // A stored image for the composition's name is preferred. Otherwise a 200 by 200
                // thumbnail is generated, and it is not kept by this item.
                var thumb = TileCompositionManager.GetImage(composition.Name);
                if (thumb != null) return thumb;
                return ThumbnailGenerator.GenerateThumbnail(new System.Drawing.Size(200, 200), composition);
            }

            if (ColumnType == ConfiguratorColumns.SanitarySetsAndBaskets) {
                if (ConfiguratorObject is ObjectSet) return (ConfiguratorObject as ObjectSet).Image;
                // Basket images are built once and cached in m_imageFileName. They are returned through
                // base.GetImage at the end.
                if (ConfiguratorObject is SelectionBasketItems) {
                    if (m_imageFileName == null) {
                        m_imageFileName = ConfiguratorListViewItemManager.GetBasketImage(ConfiguratorObject as SelectionBasketItems);
                    }
                }
                if (ConfiguratorObject is GroupBasketItem) {
                    if (m_imageFileName == null) {
                        m_imageFileName = ConfiguratorListViewItemManager.GetDefaultImage(ConfiguratorObject as GroupBasketItem);
                    }
                }
            }

            if (ColumnType == ConfiguratorColumns.ArmatureSets) {
                var img = (ConfiguratorObject as ArmatureSet)?.Image;
                if (img != null) return img;
            }

            if (ColumnType == ConfiguratorColumns.AccessorySets) {
                var image = (ConfiguratorObject as AccessorySet)?.Image;
                if (image != null) return image;
            }

            // The template image is loaded only while m_image is null, so later calls reuse it.
            if (ColumnType == ConfiguratorColumns.LightTemplates && m_image==null) {
                SetImage(LightsTemplatesDatabaseManager.GetImage(ConfiguratorObject as LightTemplateProperties));
            }

            if (ColumnType == ConfiguratorColumns.WallTileSets || ColumnType == ConfiguratorColumns.FloorTileSets) {
                if (ConfiguratorObject is TileSet) return TileSetsDatabaseManager.TileSetImageManaget.Instance.GetImage(ConfiguratorObject as TileSet, false);
            }

            // Board thumbnails come from the operation manager once per item and are kept through
            // SetImage.
            if (ColumnType == ConfiguratorColumns.WallTileBoards && m_image == null) {
                if (ConfiguratorObject is WallTileBoard) {
                    SetImage(Get.OperationManager.Execute("Image TilingFunctionality::CreateThumbnailFromWallTileBoard()", ConfiguratorObject as WallTileBoard) as System.Drawing.Image);
                }
            }

            if (ColumnType == ConfiguratorColumns.FloorTileBoards && m_image == null) {
                if (ConfiguratorObject is FloorTileBoard) {
                    SetImage(Get.OperationManager.Execute("Image TilingFunctionality::CreateThumbnailFromFloorTileBoard()", ConfiguratorObject as FloorTileBoard) as System.Drawing.Image);
                }
            }
            // Reached by columns with no early return, and by armature or accessory sets whose own
            // image is null.
            return base.GetImage();
        }
    }

}
