/*
 * Carries out the actions a browser offers on a database item, choosing each action by the item's
 * database type. It can show the item in the matching browser or dialog, add it to a selection
 * basket, and add, remove, query or save favorites. It also decides whether an item counts as
 * read-only, and creates or renames light, shower-drain and layout template entries. Most work is
 * handed to OperationManager.Execute by signature string, or to shared forms from CommonForms and
 * SystemDialogController. Two pieces of state are shared across calls:
 * DocumentManager.CurrentFolderOfProjects is changed before the project browser opens and restored
 * afterwards, and the light template properties form carries values from its dialog into template
 * creation. Every method here is static.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Framework.XmlSerializers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Database;
using System.Drawing;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Document;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Materials;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.MiroTo.ProjectBrowser;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Framework.DB;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.MiroTo.BasketBrowser
{
    internal partial class DatabaseItemActionHelper
    {
        #region Show On Plan

        /// <summary>
        /// Dispatches on the database type to the browser, dialog or placement action for the item.
        /// Each branch casts the object to the class it expects and does nothing when the cast
        /// fails. The type argument matters only when dbObject is null. That lets callers open some
        /// views with no item at all: the quick room dialog, the media browser or the light
        /// template form.
        /// </summary>
        public static void ShowItemInBrowser(IDatabaseObject dbObject, DatabaseTypes databaseType = DatabaseTypes.Undefined)
        {
            // Determine logical database type either from the object or from the provided type.
            if (dbObject != null)
            {
                // An object's own DatabaseType always overrides the argument, so a type passed
                // together with an object is ignored.
                databaseType = dbObject.DatabaseType;
            }
            else if (databaseType == DatabaseTypes.Undefined)
            {
                // With neither an object nor a type there is nothing to dispatch on.
                return;
            }

            // A tile is selected in the tiles browser on its ordinary tile view.
            if (databaseType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (dbObject is TileDatabaseObject tileDbObject)
                {
                    ShowTileInBrowser(tileDbObject.Tile, TBViewModes.ShowTilesInBrowser);
                }
            }
            else if ((int)databaseType == 160)
            {
                // Projects, Plans
                SystemDialogController.Instance.ProjectBrowserForm.BrowserMode = ProjectBrowserModes.Projects;
                // The browser mode is switched to projects before the cast. If the cast fails, no
                // dialog is shown and only the mode has changed.
                if (dbObject is ProjectDatabaseObject projectDbObject)
                {
                    // The projects folder in use is kept here so it can be put back if the dialog
                    // does not end with a new folder.
                    string currentFolderOfProjects = Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects;
                    string fileName = Path.GetFileName(projectDbObject.FilePath);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        int length = fileName.Length + projectDbObject.Name.Length + 1;
                        fileName = projectDbObject.FilePath.Remove(projectDbObject.FilePath.Length - length, length);
                        // The browser then opens on the folder that contains the project's folder.
                        Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = fileName;
                    }
                    else
                    {
                        // With no file name the folder is left as it was, and fileName now holds
                        // the saved folder for the comparison below.
                        fileName = currentFolderOfProjects;
                    }
                    // The new folder is kept only when the user confirms the dialog and ends in a
                    // folder other than the one it opened on. A cancel, or an OK in the same
                    // folder, restores the saved folder.
                    if (SystemDialogController.Instance.ProjectBrowserForm.ShowDialog() != DialogResult.OK
                        || Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects == fileName)
                    {
                        Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = currentFolderOfProjects;
                        return;
                    }
                }
            }
            else if (databaseType == DatabaseTypes.Rooms)
            {
                // Room Layouts
                string name = dbObject == null || dbObject.Name == FrameworkStrings.DRAW_WALLS
                    ? string.Empty
                    : dbObject.Name;
                // A missing object and the draw-walls entry both open the quick room dialog with
                // an empty name. Any other item passes its own name.
                OperationManager.Execute("void LevelEditor::ShowQuickRoomDialog(string)", name);
            }
            else if (databaseType == DatabaseTypes.TileBoards)
            {
                // TileBoards
                if (dbObject is TileBoardDatabaseObject tileBoardDbObject)
                {
                    // Tile boards are shown through their series. An unknown series name returns
                    // null, and then nothing is shown.
                    Series tileSeriesByName = TileBoardsDatabaseManager.GetTileSeriesByName(tileBoardDbObject.SeriesName);
                    if (tileSeriesByName != null)
                    {
                        ShowTileSeriesInBrowser(tileSeriesByName, TBViewModes.TileBoards);
                    }
                }
            }
            else if ((int)databaseType == 175)
            {
                // TileCustomPatterns
                if (dbObject is TileCustomPatternDatabaseObject tileCustomPatternDatabaseObject)
                {
                    // Custom patterns follow the tile board route but open the custom patterns
                    // view of the tiles browser.
                    Series tileSeriesByName2 = TileBoardsDatabaseManager.GetTileSeriesByName(tileCustomPatternDatabaseObject.SeriesName);
                    if (tileSeriesByName2 !=null)
                    {
                        ShowTileSeriesInBrowser(tileSeriesByName2, TBViewModes.CustomPatterns);
                    }
                }
            }
            else if (databaseType == DatabaseTypes.Sanitary || databaseType == DatabaseTypes.Armatures || (int)databaseType == 200 || databaseType == DatabaseTypes.CabinetProduct)
            {
                // SanitaryObjects
                if (dbObject is ISanitaryDatabaseObject sanDbObject)
                {
                    // Four sanitary-like types share the sanitary browser, and the object itself
                    // becomes the selection.
                    ShowSanitaryInBrowser(sanDbObject.SanitaryObject);
                }
            }
            else if ((int)databaseType == 350) // Cabinet Products
            {
                // This type uses its own browser operation and passes the sanitary object to it as
                // an argument.
                ISanitaryDatabaseObject sanitaryDbObject = dbObject as ISanitaryDatabaseObject;
                if (sanitaryDbObject != null)
                {
                    ShowIdmSanitaryInBrowser(sanitaryDbObject.SanitaryObject);
                }
            }
            else if (databaseType == DatabaseTypes.Materials)
            {
                // Material
                if (dbObject is MaterialDatabaseObject materialDbObject)
                {
                    // The material library opens with this material preselected.
                    ShowMaterialInBrowser(materialDbObject.MaterialObject);
                }
            }
            else if (databaseType == DatabaseTypes.CustomMural)
            {
                // CustomMuralImages (Groups) 
                if (dbObject is CustomMuralDatabaseObject customMuralDbObject)
                {
                    // The dialog opens at the item's path. The callback reads the chosen file name
                    // from the dialog when it fires and places that file as a group.
                    CommonForms.SelectCustomMuralDialog.ShowDialog(null, (o, e) =>
                    {
                        DragDropHandler.PlaceGroup(o, CommonForms.SelectCustomMuralDialog.GetResultFileName());
                    }, customMuralDbObject.Path);
                }
            }
            else if ((int)databaseType == 190)
            {
                // Sanitary Sets
                if (dbObject is SanitarySetDatabaseObject sanitarySetDbObject)
                {
                    // The set's database is looked up by its DBName and passed together with the
                    // set. The event handler given is empty, so raising it does nothing.
                    string dbName = sanitarySetDbObject.SanitarySet.DBName;
                    ISanitaryDatabase db = SanitaryDatabaseManager.Instance.GetDatabase(dbName);
                    OperationManager.Execute("void ElneNo::ShowObjectsetBrowser(EventHandler)", new EventHandler((o, e) =>
                        { }), db, sanitarySetDbObject.SanitarySet);
                }
            }
            else if ((int)databaseType == 210)
            {
                // Armature Sets
                if (dbObject is ArmatureSetDatabaseObject armatureSetDbObject)
                {
                    // Armature sets follow the same route as sanitary sets.
                    string dbName = armatureSetDbObject.ArmatureSet.DBName;
                    ISanitaryDatabase db = SanitaryDatabaseManager.Instance.GetDatabase(dbName);
                    OperationManager.Execute("void ElneNo::ShowObjectsetBrowser(EventHandler)", new EventHandler((o, e) =>
                        { }), db, armatureSetDbObject.ArmatureSet);
                }
            }
            else if (databaseType == DatabaseTypes.Accessory)
            {
                // Accessory Sets
                if (dbObject is AccessorySetDatabaseObject accessorySetDbObject)
                {
                    // Accessory sets follow the same route as the other two set types.
                    string dbName = accessorySetDbObject.AccessorySet.DBName;
                    ISanitaryDatabase db = SanitaryDatabaseManager.Instance.GetDatabase(dbName);
                    OperationManager.Execute("void ElneNo::ShowObjectsetBrowser(EventHandler)", 
                        new EventHandler((o, e) => { }), db, accessorySetDbObject.AccessorySet);
                }
            }
            else if ((int)databaseType == 180)
            {
                // Media Files
                var mediaDbObject = dbObject as ProjectMediaDatabaseObject;
                // The as-cast gives null for a missing object or one of another class.
                // ShowMediaInBrowser then opens the browser without changing folders.
                ShowMediaInBrowser(mediaDbObject);
            }
            else if ((int)databaseType == 250)
            {
                // OutputSymbols
                if (dbObject is OutputSymbolsDatabaseObject outputSymbolsDbObject)
                {
                    // The item itself is not passed on. The output symbol dialog opens with
                    // nothing preselected.
                    OperationManager.Execute("void Output::ShowSelectOutputSymbolDialog()");
                }
            }
            else if ((int)databaseType == 150)
            {
                // Grouts
                if (dbObject is GroutDatabaseObject groutDatabaseObject && groutDatabaseObject.Grout != null)
                {
                    // The joint colour dialog starts from the item's grout. Its result is used
                    // only when it is a Grout, so a cancel or any other result changes nothing.
                    object jointColor = OperationManager.Execute("JointColor TilingFunctionality::ShowJointColorFormAndSelectGrout(Grout)", groutDatabaseObject.Grout);
                    if (jointColor is Grout selectedGrout)
                    {
                        Get.JointSelector.SelectedGrout = selectedGrout;
                        // Passing false routes the grout to the wall joint colour. The floor joint
                        // colour is never set from this path.
                        DatabaseItemActionHelper.JointSelector_JointChanged(selectedGrout, false);
                    }
                }
            }
            else if ((int)databaseType == 230)
            {
                // Environments
                if (dbObject is EnvironmentDatabaseObject environmentDbObject)
                {
                    // The environment is placed by its ID, with null as the first argument.
                    DragDropHandler.PlaceSunSky(null, environmentDbObject.ID);
                }
            }
            else if (databaseType == DatabaseTypes.Apertures)
            {
                // Apertures
                if (dbObject is ApertureDatabaseObject apertureDatabaseObject)
                {
                    // The item's aperture type chooses which constructor opens.
                    OperationManager.Execute("void LevelEditor::ShowApertureConstructor(ApertureTypes)", apertureDatabaseObject.ApertureType);
                }
            }
            else if ((int)databaseType == 170)
            {
                if (dbObject is TilePatternDatabaseObject tilePatternDatabaseObject)
                {
                    // The configuration is set before the pattern assistant opens, so the
                    // assistant sees the item's tiling schema. The assistant's DialogResult is
                    // ignored.
                    OperationManager.Execute("void TilingFunctionality::SetCurrentTSConfiguration(TilingSchemaConfiguration)", 
                        tilePatternDatabaseObject.TilingSchemaConfiguration);
                    OperationManager.Execute("DialogResult TilingFunctionality::ShowPatternAssistant(void)");
                }               
            }
            else if ((int)databaseType == 240)
            {
                // LightTemplates
                ShowLightTemplateProperties(dbObject as LightTemplateDatabaseObject);
            }
            else if ((int)databaseType == 320)
            {
                // TileSets
                if (dbObject is TileSetDatabaseObject tileSetDatabaseObject)
                {
                    // The tile set is selected first, and then the tiles browser opens in
                    // configurator mode on its tile sets view, with null and false as the
                    // remaining arguments.
                    OperationManager.Execute("void TilingFunctionality::SetSelectedTileSet(TileSet)", tileSetDatabaseObject.TileSet);
                    OperationManager.Execute("void TilingFunctionality::ShowTilesBrowserInConfiguratorMode(TBViewModes)", TBViewModes.TileSets, null, false);
                }
            }
        }

        /// <summary>
        /// The grout picked becomes the joint colour of the floor or of the walls.
        /// </summary>
        private static void JointSelector_JointChanged(Grout grout, bool floor)
        {
            // true writes the floor joint colour; false writes the wall joint colour.
            if (floor)
                Get.JointSelector.CurrentFloorJointColor = grout;
            else
                Get.JointSelector.CurrentWallJointColor = grout;
        }

        /// <summary>
        /// Opens the project browser in media mode. For an item whose thumbnail lies under a
        /// "Pictures" folder, the browser starts on the folder that holds that project.
        /// </summary>
        private static void ShowMediaInBrowser(ProjectMediaDatabaseObject mediaDbObject)
        {
            SystemDialogController.Instance.ProjectBrowserForm.BrowserMode = ProjectBrowserModes.Media;
            if (mediaDbObject != null)
            {
                string thumbnailFileName = mediaDbObject.ThumbnailFileName;
                // The path is split on backslashes only.
                string[] parts = thumbnailFileName.Split('\\');
                int length = 0;

                // Walks back from the last segment, adding each segment's length plus one for its
                // separator, until it reaches a "Pictures" segment; the segment before it is then
                // added too. For "C:\Proj\MyProj\Pictures\a.jpg" this gives 6 + 9 + 7 = 22.
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    length = length + parts[i].Length + 1;

                    if (parts[i] == "Pictures")
                    {
                        // няма проекти
                        if (i == 0)
                        {
                            // "Pictures" as the first segment has no parent to add. The length
                            // then covers the whole path plus one, so the else branch below runs.
                            break;
                        }

                        length = length + parts[i - 1].Length + 1;
                        break;
                    }
                }   

                // Caches the folder path for the Media database in temp variable
                string currentFolderOfProjects = Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects;
                // With no "Pictures" segment, length sums every segment plus one separator each,
                // which is one more than the path length, so this test fails and the folder stays.
                // In the example, 29 > 22, so the path becomes "C:\Proj".
                if (length > 0 && thumbnailFileName.Length > length)
                {
                    // Fill thumbnailFileName with the path to the Projects folder
                    thumbnailFileName = thumbnailFileName.Remove(thumbnailFileName.Length - length, length);
                    // The browser opens on the folder above the project.
                    Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = thumbnailFileName;
                }
                else
                {
                    // Fill thumbnailFileName with the old CurrentFolderOfProjects
                    thumbnailFileName = currentFolderOfProjects;
                }

                // Same keep-or-restore rule as for projects: only an OK that lands in a different
                // folder keeps it.
                if (SystemDialogController.Instance.ProjectBrowserForm.ShowDialog() != DialogResult.OK
                    || Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects == thumbnailFileName)
                {
                    Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = currentFolderOfProjects;
                    return;
                }
            }
            else
            {
                // With no item, the browser opens in media mode on the current folder, and its
                // result is ignored.
                SystemDialogController.Instance.ProjectBrowserForm.ShowDialog();
            }
        }
        /// <summary>
        /// Handles only tile series. A series of another database type, or of another class, does
        /// nothing.
        /// </summary>
        public static void ShowItemInBrowser(IDatabaseSeries series, DatabaseTypes dbType)
        {
            if (dbType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (series is TileDatabaseSeries tileSeries)
                {
                    Series series2 = tileSeries.Series;
                    // The series is selected in the tiles browser on its ordinary tile view.
                    ShowTileSeriesInBrowser(series2, TBViewModes.ShowTilesInBrowser);
                }
            }
        }

        /// <summary>
        /// Handles only tile brands. Any other type or class does nothing.
        /// </summary>
        public static void ShowItemInBrowser(IDatabaseBrand brand, DatabaseTypes dbType)
        {
            if (dbType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (brand is TileDatabaseBrand tileDatabaseBrand)
                {
                    Brand brand2 = tileDatabaseBrand.Brand;
                    ShowTileBrandInBrowser(brand2, TBViewModes.ShowTilesInBrowser);
                }
            }
        }

        /// <summary>
        /// Shared sequence for showing a tile-related selection. The variations panel is hidden,
        /// the selection operation runs with its context, the tiles browser opens on the given view
        /// with two false flags, and finally the region editor is asked to show the selected tile.
        /// The selection is set before the browser is shown.
        /// </summary>
        private static void ShowBasketBrowserItemInSpecifiedBrowserTab(TBViewModes index, string opName, object context)
        {
            OperationManager.Execute("void RoomEditor::HideVariationsPanel()");
            OperationManager.Execute(opName, context);
            OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", index, false, false);
            OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)");
        }

        private static void ShowTileInBrowser(Priteza.Datamodel.Tiles.Tile tile, TBViewModes index)
        {
            // Each of these three helpers differs only in the selection operation it passes: tile,
            // brand or series.
            ShowBasketBrowserItemInSpecifiedBrowserTab(index, "void TilingFunctionality::SetSelectedTile(Tile)", tile);
        }

        private static void ShowTileBrandInBrowser(Brand brand, TBViewModes index)
        {
            ShowBasketBrowserItemInSpecifiedBrowserTab(index, "void TilingFunctionality::SetSelectedTileBrand(Brand)", brand);
        }

        private static void ShowTileSeriesInBrowser(Series series, TBViewModes index)
        {               
            ShowBasketBrowserItemInSpecifiedBrowserTab(index, "void TilingFunctionality::SetSelectedTileSeries(Series)", series);
        }

        private static void ShowSanitaryInBrowser(ISanitary sanitaryObject)
        {
            // The selection is set before the sanitary browser opens.
            OperationManager.Execute("void ElneNo::SetSelectedSanitaryObject(ISanitary)", sanitaryObject);
            OperationManager.Execute("void ElneNo::ShowSanitaryBrowser(void)");
        }
        
        /// <summary>
        /// Opens the material library browser on the material.
        /// </summary>
        private static void ShowMaterialInBrowser(Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject materialObject)
        {
            CommonForms.MaterialLibraryBrowser.SetSelectedMaterial(materialObject);
            CommonForms.MaterialLibraryBrowser.ShowDialog(Get.EditionManager.CurrentEdtion.MainForm);
        }

        private static void ShowIdmSanitaryInBrowser(ISanitary sanitaryObject)
        {
            // Unlike ShowSanitaryInBrowser, no separate selection step is taken; the object is
            // passed to the browser operation itself.
            OperationManager.Execute("void ElneNo::ShowIDMSanitaryBrowser()",sanitaryObject);
        }
        
        #endregion
        #region Add to Basket

        /// <summary>
        /// Adds the item to the given basket. Sanitary objects, tiles and materials are handled;
        /// other types and missing inner objects add nothing. dbObject must not be null, because
        /// every non-sanitary object reads DatabaseType.
        /// </summary>
        internal static void AddDatabaseObjectToSelectionBasket(IDatabaseObject dbObject, SelectionBasketItems selectionBasketItems)
        {
            // The interface test runs before any type test, so a sanitary object is never routed
            // by its DatabaseType. If its SanitaryObject is null, nothing is added and the method
            // ends.
            if (dbObject is ISanitaryDatabaseObject sanitaryDbObject)
            {
                ISanitary sanitaryObject = sanitaryDbObject.SanitaryObject;
                if (sanitaryObject != null)
                {
                    // The sanitary object is wrapped in a RoomObject with true. AddItem receives
                    // false, true and an empty string as its remaining arguments.
                    RoomObject item = new RoomObject(sanitaryObject, true);
                    SelectionBasketManager.Instance.AddItem(selectionBasketItems, item, false, true, "");
                    return;
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (dbObject is TileDatabaseObject tileDbObject)
                {
                    Priteza.Datamodel.Tiles.Tile tile = tileDbObject.Tile;
                    if (tile != null)
                    {
                        // The tile itself goes into the basket, with true as the third argument.
                        SelectionBasketManager.Instance.AddItem(selectionBasketItems, tile, true);
                        return;
                    }
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Materials)
            {
                // Materials
                if (dbObject is MaterialDatabaseObject materialDbObject)
                {
                    MaterialObject mtrlObj = materialDbObject.MaterialObject;
                    if (mtrlObj != null)
                    {
                        // A material is turned into a region material first, and that is what the
                        // basket stores.
                        RegionMaterial item = MaterialsHelper.CreateRegionMaterial(mtrlObj);
                        SelectionBasketManager.Instance.AddItem(selectionBasketItems, item);
                    }
                }
            }
        }

        #endregion
        #region Add to Favorites

        /// <summary>
        /// Adds the item to the favorites of its kind: sanitary objects and sets through
        /// operations, tiles through the tile selector's list. Saving is separate: SaveFavorites
        /// handles sanitary objects and tiles.
        /// </summary>
        internal static void AddDatabaseObjectToFavorites(IDatabaseObject dbObject)
        {
            if (dbObject is ISanitaryDatabaseObject sanitaryDbObject)
            {
                ISanitary sanitaryObject = sanitaryDbObject.SanitaryObject;
                if (sanitaryObject != null)
                {
                    OperationManager.Execute("void ElneNo::AddObjectToFavorites(ISanitary)", sanitaryObject);
                    return;
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (dbObject is TileDatabaseObject tileDbObject)
                {
                    Priteza.Datamodel.Tiles.Tile tile = tileDbObject.Tile;
                    if (tile != null)
                    {
                        // The Contains check keeps a tile from being listed twice. A tile already
                        // present leaves the list unchanged.
                        if (!Get.TileSelector.Favorites.Tiles.Contains(tile))
                        {
                            Get.TileSelector.Favorites.Tiles.Add(tile);
                            return;
                        }
                    }
                }
            }
            else if ((int)dbObject.DatabaseType == 190
                || (int)dbObject.DatabaseType == 210 
                || dbObject.DatabaseType == DatabaseTypes.Accessory)
            {
                // The three class tests are independent. The object's class, not its type number,
                // decides which set is added, and true is passed as the second argument in each
                // case.
                if (dbObject is SanitarySetDatabaseObject sanSet)
                {
                    OperationManager.Execute("void ElneNo::AddSetToFavorites(ObjectSet, bool)", sanSet.SanitarySet, true);
                }
                if (dbObject is ArmatureSetDatabaseObject armature)
                {
                    OperationManager.Execute("void ElneNo::AddSetToFavorites(ObjectSet, bool)", armature.ArmatureSet, true);
                }
                if (dbObject is AccessorySetDatabaseObject acc)
                {
                    OperationManager.Execute("void ElneNo::AddSetToFavorites(ObjectSet, bool)", acc.AccessorySet, true);
                }
            }
        }

        /// <summary>
        /// True while the item is not in the favorites yet: the menu then offers "Add to
        /// Favorites" instead of "Add to Basket".
        /// </summary>
        internal static bool IsAddBasketStripMiVisible(IDatabaseObject dbObject)
        {
            // IsInFavorites returns false for every case it does not handle, so this returns true
            // for those items.
            return !IsInFavorites(dbObject);
        }

        internal static bool IsInFavorites(IDatabaseObject dbObject)
        {
            // Routes by interface and type in the same order as the add and remove methods. Any
            // case left unmatched ends at the final false, including a sanitary item without an
            // object and a set type whose object is none of the three classes.
            if (dbObject is ISanitaryDatabaseObject sanitaryDbObject)
            {
                ISanitary sanitaryObject = sanitaryDbObject.SanitaryObject;
                if (sanitaryObject != null)
                {

                    // The operation's result is unboxed to bool, so the operation must return a
                    // bool for this call.
                    return (bool)OperationManager.Execute("void ElneNo::IsObjectFavorite(ISanitary)", sanitaryObject);

                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (dbObject is TileDatabaseObject tileDbObject)
                {
                    Priteza.Datamodel.Tiles.Tile tile = tileDbObject.Tile;
                    if (tile != null)
                    {
                        // A tile counts as favorite when the tile selector's favorites list
                        // contains it.
                        return Get.TileSelector.Favorites.Tiles.Contains(tile);
                    }
                }
            }
            else if ((int)dbObject.DatabaseType == 190 || (int)dbObject.DatabaseType == 210 || dbObject.DatabaseType == DatabaseTypes.Accessory)
            {
                // Sets
                if (dbObject is SanitarySetDatabaseObject sanSet)
                {
                    // Each set class asks the same operation with its own set.
                    return (bool)OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", sanSet.SanitarySet);
                }
                if (dbObject is ArmatureSetDatabaseObject armature)
                {
                    return (bool)OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", armature.ArmatureSet);
                }
                if (dbObject is AccessorySetDatabaseObject acc)
                {
                    return (bool)OperationManager.Execute("void ElneNo::IsSetFavorite(ObjectSet)", acc.AccessorySet);
                }
            }
            return false;
        }

        internal static void SaveFavorites(IDatabaseObject dbObject)
        {
            // A null item saves nothing.
            if (dbObject == null)
            {
                return;
            }

            if (dbObject is ISanitaryDatabaseObject)
            {
                // Sanitary favorites are saved by one operation. Sets fall to neither branch and
                // are not saved here.
                OperationManager.Execute("void ElneNo::SaveFavorites()");
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Tiles)
            {
                // Tiles

                try
                {
                    // Any exception from writing the tile favorites is caught and dropped, so the
                    // caller gets no sign that saving failed.
                    Get.TileSelector.Favorites.SaveToFile();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Mirrors AddDatabaseObjectToFavorites. A tile is removed only when present. Sets pass
        /// true as the second argument. Nothing is saved here.
        /// </summary>
        internal static void RemoveDatabaseObjectFromFavorites(IDatabaseObject dbObject)
        {
            if (dbObject is ISanitaryDatabaseObject sanitaryDbObject)
            {
                ISanitary sanitaryObject = sanitaryDbObject.SanitaryObject;
                if (sanitaryObject != null)
                {
                    OperationManager.Execute("void ElneNo::RemoveObjectFromFavorites(ISanitary)", sanitaryObject);
                    return;
                }
            }
            else if (dbObject.DatabaseType == DatabaseTypes.Tiles)
            {
                // Tiles
                if (dbObject is TileDatabaseObject tileDbObject)
                {
                    Priteza.Datamodel.Tiles.Tile tile = tileDbObject.Tile;
                    if (tile != null)
                    {
                        // A tile not in the list is left alone.
                        if (Get.TileSelector.Favorites.Tiles.Contains(tile))
                        {
                            Get.TileSelector.Favorites.Tiles.Remove(tile);
                            return;
                        }
                    }
                }
            }
            else if ((int)dbObject.DatabaseType == 190
                || (int)dbObject.DatabaseType == 210
                || dbObject.DatabaseType == DatabaseTypes.Accessory)
            {
                // As when adding, the object's class picks which set is removed.
                if (dbObject is SanitarySetDatabaseObject sanSet)
                {
                    OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", sanSet.SanitarySet, true);
                }
                if (dbObject is ArmatureSetDatabaseObject armature)
                {
                    OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", armature.ArmatureSet, true);
                }
                if (dbObject is AccessorySetDatabaseObject acc)
                {
                    OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", acc.AccessorySet, true);
                }
            }
        }

        #endregion
        #region Light Templates

        /// <summary>
        /// With an object, the form is filled from its properties; with null, the form keeps
        /// whatever it last held. On OK, the edited properties are read back from the form and
        /// handed to UpdateLightTemplate.
        /// </summary>
        private static void ShowLightTemplateProperties(LightTemplateDatabaseObject dbObject)
        {
            if (dbObject != null)
            {
                // SetProperties must run before ShowDialog so the form opens on this template's
                // values.
                CommonForms.LightTemplatePropertiesForm.SetProperties(dbObject.Properties);
            }
            if (CommonForms.LightTemplatePropertiesForm.ShowDialog() == DialogResult.OK)
            {
                UpdateLightTemplate(dbObject, CommonForms.LightTemplatePropertiesForm.GetTemplateProperties());
            }
        }

        /// <summary>
        /// Stores the edited properties under the template's ID and refreshes the preview of the
        /// selected list item. A null object makes the edits from the dialog go nowhere.
        /// </summary>
        private static void UpdateLightTemplate(LightTemplateDatabaseObject dbObject, LightTemplateProperties properties)
        {
            if (dbObject != null)
            {
                LightsTemplatesDatabaseManager.UpdateTemplate(dbObject.ID, properties);
                // The preview shown is read from dbObject.Properties after UpdateTemplate has run.
                SystemDialogController.Instance.BasketBrowserControl.ReloadPreviewOfSelectedListViewItem(dbObject.Properties.Preview);
            }
        }
        #endregion
        #region Sanitary UI

        /// <summary>
        /// Shows the sanitary properties viewer with true as its third argument.
        /// </summary>
        internal static void ShowPropertiesForm(ISanitary sanitaryObject)
        {
            bool assetChanged = false;
            bool propsChanged = CommonForms.Instance.SanitaryPropertiesViewer.ShowProperties(sanitaryObject, out assetChanged, true);
            // The thumbnail is regenerated only when the viewer reports both an asset change and a
            // properties change; either one alone leaves the preview as it is.
            if (assetChanged && propsChanged)
            {
                // The thumbnail operation's result is cast to Image and becomes the selected list
                // item's new preview.
                Image preview = (Image)OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", sanitaryObject);
                SystemDialogController.Instance.BasketBrowserControl.ReloadPreviewOfSelectedListViewItem(preview);
            }
        }

        #endregion

        /// <summary>
        /// Decides whether an item counts as read-only. Read-only is the default: true is returned
        /// unless a rule below finds a writable item. A null item is read-only.
        /// </summary>
        internal static bool ReadOnlyCtxTmFilter(IDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return true;
            }

            // These four type values are read-only outright, whatever the object.
            if ((int)dbObject.DatabaseType == 180 || (int)dbObject.DatabaseType == 240)
            {
                return true;
            }
            if ((int)dbObject.DatabaseType == 260)
            {
                return true;
            }
            if ((int)dbObject.DatabaseType == 250)
            {
                return true;
            }
            // For sanitary-like types the answer comes from the database of the object's series. A
            // missing object falls through to the final true.
            if (dbObject.DatabaseType == DatabaseTypes.Sanitary
                || (int)dbObject.DatabaseType == 200
                || dbObject.DatabaseType == DatabaseTypes.Armatures
                || dbObject.DatabaseType == DatabaseTypes.CabinetProduct
                || (int)dbObject.DatabaseType == 350)
            {
                ISanitaryDatabaseObject sanDb = dbObject as ISanitaryDatabaseObject;
                ISanitary sanObj = (sanDb == null) ? null : sanDb.SanitaryObject;
                if (sanObj != null)
                {
                    return sanObj.Series.Database.IsReadOnly;
                }
            }
            else
            {
                // For the three set types, an item is writable only when it is of the matching set
                // class. Any other object under that type number is read-only.
                if ((int)dbObject.DatabaseType == 190)
                {
                    SanitarySetDatabaseObject sanSetDb = dbObject as SanitarySetDatabaseObject;
                    return sanSetDb == null;
                }
                if ((int)dbObject.DatabaseType == 210)
                {
                    ArmatureSetDatabaseObject armtSetDb = dbObject as ArmatureSetDatabaseObject;
                    return armtSetDb == null;
                }
                if (dbObject.DatabaseType == DatabaseTypes.Accessory)
                {
                    AccessorySetDatabaseObject accSetDb = dbObject as AccessorySetDatabaseObject;
                    return accSetDb == null;
                }
                if ((int)dbObject.DatabaseType == 240)
                {
                    LightTemplateDatabaseObject templDb = dbObject as LightTemplateDatabaseObject;
                    return templDb == null;
                }
                // A tile takes its brand's read-only flag. A missing tile falls through to true.
                if (dbObject.DatabaseType == DatabaseTypes.Tiles)
                {
                    // Tiles
                    if (dbObject is TileDatabaseObject tileDbObject)
                    {
                        Priteza.Datamodel.Tiles.Tile tile = tileDbObject.Tile;
                        if (tile != null)
                        {
                            return tile.Brand.ReadOnly;
                        }
                    }
                }
                else if (dbObject.DatabaseType == DatabaseTypes.Materials)
                {
                    // Materials
                    if (dbObject is MaterialDatabaseObject materialDbObject)
                    {
                        MaterialObject mtrlObj = materialDbObject.MaterialObject;
                        if (mtrlObj != null)
                        {
                            // A material takes its brand's read-only flag.
                            return materialDbObject.MaterialObject.Brand.IsReadOnly;
                        }
                    }
                }
                else if ((int)dbObject.DatabaseType == 160 
                    || (int)dbObject.DatabaseType == 230 
                    || (int)dbObject.DatabaseType == 340)
                {
                    return true;
                }
                else if ((int)dbObject.DatabaseType == 355)
                {
                    // templates
                    return true;
                }
                else if ((int)dbObject.DatabaseType == 285)
                {
                    // templates
                    return true;
                }

            }
            // Every type not decided above, and every item whose inner object is missing, ends
            // here as read-only.
            return true;
        }

        /// <summary>
        /// Creates a new entry for the four template types that support creation. Any dialog is
        /// owned by the control's top-level window, which is null when control is null. Every other
        /// type returns null.
        /// </summary>
        internal static IDatabaseObject CreateNewDatabaseObject(Control control, DatabaseTypes dbType)
        {
            if ((int)dbType == 240)
            {
                // LightTemplates
                return CreateLightTemplateDatabaseObject(control?.TopLevelControl);
            }

            if ((int)dbType == 260)
            {
                // ShowerDrainGroups
                return CreateShowerTemplateDatabaseObject(control?.TopLevelControl);
            }

            if ((int)dbType == 355)
            {
                // KitchenTemplates
                return CreateIDMKitchenLayoutDatabaseObject(control?.TopLevelControl);
            }

            if ((int)dbType == 285)
            {
                // SaniLayoutTemplates
                return CreateIDMSanitaryLayoutDatabaseObject(control?.TopLevelControl);
            }

            // Database manager does not support this.
            return null;
        }

        /// <summary>
        /// Differs from the overload without a tag in two ways. Light templates skip the properties
        /// dialog and use whatever the properties form already holds. Shower groups come from tag
        /// instead of a dialog, and a tag of another class gives null. Layout templates behave as
        /// in the other overload.
        /// </summary>
        internal static IDatabaseObject CreateNewDatabaseObject(Control control, DatabaseTypes dbType, object tag)
        {
            if ((int)dbType == 240)
            {
                // LightTemplates
                return AddNewLightTemplateDatabaseObject(control?.TopLevelControl);
            }

            if ((int)dbType == 260)
            {
                // ShowerDrainGroups
                return AddNewShowerTemplateDatabaseObject(control?.TopLevelControl, tag as ShowerDrainGroup);
            }

            if ((int)dbType == 355)
            {
                // KitchenTemplates
                return CreateIDMKitchenLayoutDatabaseObject(control?.TopLevelControl);
            }

            if ((int)dbType == 285)
            {
                // SaniLayoutTemplates
                return CreateIDMSanitaryLayoutDatabaseObject(control?.TopLevelControl);
            }

            // Database manager does not support this.
            return null;
        }

        /// <summary>
        /// The properties dialog runs first because AddNewLightTemplateDatabaseObject reads its
        /// values back from the same form. A cancel returns null without asking for a name.
        /// </summary>
        private static LightTemplateDatabaseObject CreateLightTemplateDatabaseObject(IWin32Window ownerWindow)
        {
            if (CommonForms.LightTemplatePropertiesForm.ShowDialog() == DialogResult.OK)
            {
                return AddNewLightTemplateDatabaseObject(ownerWindow);
            }
            return null;
        }

        /// <summary>
        /// Gets a new template path from the manager, asks for a name, builds template properties
        /// from the properties form, writes the template and registers it with the light template
        /// manager. An empty name, meaning the rename dialog was cancelled or cleared, returns null
        /// before anything is written.
        /// </summary>
        internal static LightTemplateDatabaseObject AddNewLightTemplateDatabaseObject(IWin32Window ownerWindow)
        {
            string tempFilepath = LightsTemplatesDatabaseManager.GetNewTemplatePath();
            // The rename form suggests the new path's file name without extension.
            string templateName = ShowRenameForm(ownerWindow, tempFilepath);

            if (!string.IsNullOrEmpty(templateName))
            {
                LightTemplateProperties resultProperties = CommonForms.LightTemplatePropertiesForm.GetTemplateProperties();
                // The fill and focus light IDs go to the constructor; SetProperties then copies
                // the rest of the form's values.
                LightTemplateProperties lightTempProperties = new LightTemplateProperties(tempFilepath, templateName, resultProperties.FillLightId, resultProperties.FocusLightId);
                lightTempProperties.SetProperties(resultProperties);
                // The template is written to its path before the manager is asked to create the
                // entry.
                LightTemplateXmlSerializer.SaveTemplate(tempFilepath, lightTempProperties);
                LightsTemplatesDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.LightTemplates] as LightsTemplatesDatabaseManager;
                // A missing manager, or one of another class, gives null.
                return templManager?.CreateNewDatabaseObject(lightTempProperties);
            }
            return null;
        }

        /// <summary>
        /// Shows the shared rename form and returns its text on OK, or an empty string on cancel.
        /// Every caller treats an empty result as cancelled.
        /// </summary>
        private static string ShowRenameForm(IWin32Window ownerWindow, string filepath, bool incrementName = false, string defaultName = null)
        {
            RenameForm renameForm = CommonForms.RenameForm;
            renameForm.Header = FrameworkStrings.RENAME;
            renameForm.LabelCaption = FrameworkStrings.PLEASE_ENTER_THE_NAME;
            // A non-empty defaultName is offered unchanged, and incrementName then has no effect.
            string str = defaultName;
            if (string.IsNullOrEmpty(str))
            {
                // Without a default, the suggestion is the file name without its extension.
                str = System.IO.Path.GetFileNameWithoutExtension(filepath);
                if (incrementName)
                {
                    // With incrementName, the scan runs back to the last non-digit and keeps only
                    // the trailing digits, parsed as an integer. For "Group12" it stops at 'p'
                    // (index 4), moves i to 5, takes "12", and suggests "12". Parsing drops
                    // leading zeros, so "Group007" becomes "7".
                    for (int i = str.Length - 1; i >= 0; i--)
                    {
                        if (!char.IsDigit(str[i]))
                        {
                            if (i >= str.Length)
                            {
                                break;
                            }
                            i++;
                            string s = str.Substring(i, str.Length - i);
                            str = int.Parse(s).ToString();
                            break;
                        }
                    }
                }
            }
            renameForm.TextBoxString = str;
            if (renameForm.ShowDialog(ownerWindow) == DialogResult.OK)
            {
                return renameForm.TextBoxString;
            }
            return string.Empty;
        }

        private static ShowerDrainGroupDatabaseObject CreateShowerTemplateDatabaseObject(IWin32Window ownerWindow)
        {
            // The dialog's result goes through an as-cast. Anything other than a ShowerDrainGroup
            // becomes null, and AddNewShowerTemplateDatabaseObject then returns null.
            var obj = OperationManager.Execute("ShowerDrainGroup RoomEditor::ShowShowerDrainSystemPropertiesDialog(ShowerDrainGroupProperties, string)") as ShowerDrainGroup;
            return AddNewShowerTemplateDatabaseObject(ownerWindow, obj);
        }

        internal static TemplatesDatabaseObject CreateIDMKitchenLayoutDatabaseObject(IWin32Window ownerWindow)
        {
            // No kitchen template manager, or one of another class, gives null before any dialog
            // opens.
            KitchenTemplateDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.TemplatesIDMKitchens] as KitchenTemplateDatabaseManager;
            if (templManager == null)
            {
                return null;
            }
            // Kitchen layouts are saved as ".bin" files in the kitchen templates directory.
            return AddIDMLayoutEtalonDatabaseObject(ownerWindow, IDMKitchenLayoutXmlSerializer.Instance, templManager, AllUsersDataPaths.KitchenTemplatesDirectoryPath, ".bin");
        }

        internal static TemplatesDatabaseObject CreateIDMSanitaryLayoutDatabaseObject(IWin32Window ownerWindow)
        {
            SaniLayoutTemplateDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.TemplatesIDMSanLayout] as SaniLayoutTemplateDatabaseManager;
            if (templManager == null)
            {
                return null;
            }
            // Sanitary layouts use their own serializer and the templates path from settings, also
            // with ".bin".
            return AddIDMLayoutEtalonDatabaseObject(ownerWindow, Priteza.Framework.XmlSerializers.SanitaryLayout.SanitaryLayoutXmlSerializer.Instance, templManager, Get.PritezaSettings.SanitaryLayoutTemplatesPath, ".bin");
        }

        /// <summary>
        /// Asks for a name, saves the current layout under it in targetPath, writes a preview image
        /// next to it, and registers the entry with the manager. Returns null when the dialog is
        /// cancelled, the name is not a valid file name, or the file already exists.
        /// </summary>
        internal static TemplatesDatabaseObject AddIDMLayoutEtalonDatabaseObject(IWin32Window ownerWindow, ILayoutXmlSerializer layoutXmlSerializer, TemplateDatabaseManager templManager, string targetPath, string extension)
        {
            if (templManager == null)
            {
                return null;
            }

            CommonForms.SetTitleForm.Text = FrameworkStrings.NAME;
            CommonForms.SetTitleForm.LabelText = FrameworkStrings.NAME + ":";

            // The title form offers the current document's file name as its only suggestion.
            string docName = Document.FileName;
            CommonForms.SetTitleForm.FillTitles(new List<string> { docName }, true);
            if (CommonForms.SetTitleForm.ShowDialog(ownerWindow) == DialogResult.OK)
            {
                string text = CommonForms.SetTitleForm.Title;
                // An invalid file name shows a message and creates nothing.
                if (!Priteza.Framework.Util.FileUtils.IOUtils.IsValidFileName(text))
                {
                    PritezaMessageBox.Show(FrameworkStrings.INPT_STRING_IS_NOT_IN_CORRECT_FORMAT);
                    return null;
                }
                string filePath = Path.Combine( targetPath, CommonForms.SetTitleForm.Title + extension);
                // An existing file is never overwritten; the user gets a message and null is
                // returned.
                if (File.Exists(filePath))
                {
                    PritezaMessageBox.Show(CommandsStrings.FILE_ALREADY_EXIST);
                    return null;
                }

                // The wait cursor covers the save and the thumbnail and is disposed when the block
                // is left, including by the return inside it.
                using (new WaitCursor())
                {
                    layoutXmlSerializer.SaveLayout(filePath);


                    // The preview is a 600 by 600 pixel thumbnail of the current project.
                    Image previewImage = ProjectThumbnailMaker.GetThumbnail(new Size(600, 600));
                    // Drops the last four characters and appends ".jpg", which replaces a
                    // four-character extension such as ".bin": "Kitchen.bin" becomes
                    // "Kitchen.jpg".
                    string imagePath = filePath.Remove(filePath.Length - 4) + ".jpg";

                    previewImage.Save(imagePath);

                    // The manager gets the layout path and the preview image.
                    return templManager.CreateNewDatabaseObject(filePath, previewImage);
                }
            }
            return null;

        }

        /// <summary>
        /// Saves a shower drain group as a new template and registers it with the shower drain
        /// template manager. A null group returns null at once.
        /// </summary>
        internal static ShowerDrainGroupDatabaseObject AddNewShowerTemplateDatabaseObject(IWin32Window ownerWindow, ShowerDrainGroup showerDrainObj)
        {
            if (showerDrainObj == null)
            {
                return null;
            }

            string tempFilepath = ShowerDrainGroupDatabaseManager.GetNewGroupPath();

            // A group that already has a name uses it without asking. Otherwise the rename form
            // suggests the drain's sanitary description. If that is null or empty, the suggestion
            // is the new file name with only its trailing digits kept.
            string templateName = !string.IsNullOrEmpty(showerDrainObj.Name)
                ? showerDrainObj.Name
                : ShowRenameForm(ownerWindow, tempFilepath, true, showerDrainObj.DrainObject?.SanitaryObject?.Description);

            // An empty name, meaning the dialog was cancelled, creates nothing.
            if (!string.IsNullOrEmpty(templateName))
            {
                // The group's current properties are wrapped into template properties and written
                // to the new path before the manager creates the entry.
                ShowerDrainGroupProperties resultProperties = showerDrainObj.GetProperties();
                ShowerGroupTemplateProperties lightTempProperties = new ShowerGroupTemplateProperties(tempFilepath, templateName, resultProperties);
                ShowerGroupTemplateXmlSerializer.SaveTemplate(tempFilepath, lightTempProperties);
                ShowerDrainGroupDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.TemplatesShowerDrains] as ShowerDrainGroupDatabaseManager;
                // A missing manager, or one of another class, gives null after the template has
                // been written.
                return templManager?.CreateNewDatabaseObject(lightTempProperties);
            }
            return null;
        }

        /// <summary>
        /// Renames an entry of one of the four template types and returns the new name. It returns
        /// an empty string when the item is null, the type is unsupported, the dialog is cancelled,
        /// the name is unchanged or the rename fails.
        /// </summary>
        internal static string RenameDatabaseObject(IWin32Window ownerWindow, IDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return string.Empty;
            }

            if ((int)dbObject.DatabaseType == 240)
            {
                // LightTemplates
                return RenameDatabaseObject(ownerWindow, dbObject as LightTemplateDatabaseObject);
            }

            if ((int)dbObject.DatabaseType == 260)
            {
                // ShowerDrainGroups
                return RenameDatabaseObject(ownerWindow, dbObject as ShowerDrainGroupDatabaseObject);
            }

            if ((int)dbObject.DatabaseType == 355)
            {
                // KitchenTemplates
                return RenameDatabaseObject(ownerWindow, dbObject as KitchenTemplatesDatabaseObject);
            }

            if ((int)dbObject.DatabaseType == 285)
            {
                // SaniLayoutTemplates
                return RenameDatabaseObject(ownerWindow, dbObject as SaniLayoutTemplatesDatabaseObject);
            }

            // Database manager does not support this.
            return string.Empty;
        }

        /// <summary>
        /// The rename form offers the current name. The kitchen template manager performs the
        /// rename, and a false result from it gives an empty string.
        /// </summary>
        private static string RenameDatabaseObject(IWin32Window ownerWindow, KitchenTemplatesDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return string.Empty;
            }

            string templateName = ShowRenameForm(ownerWindow, string.Empty, false, dbObject.Name);
            // An empty or unchanged name counts as no change, and the manager is not consulted.
            if (!string.IsNullOrEmpty(templateName) && templateName != dbObject.Name)
            {
                KitchenTemplateDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.TemplatesIDMKitchens] as KitchenTemplateDatabaseManager;
                if (templManager == null)
                {
                    return string.Empty;
                }

                if (templManager.RenameDatabaseObject(dbObject, templateName))
                {
                    return templateName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sanitary layout templates are renamed through their own manager, following the same
        /// rules as kitchen templates.
        /// </summary>
        private static string RenameDatabaseObject(IWin32Window ownerWindow, SaniLayoutTemplatesDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return string.Empty;
            }

            string templateName = ShowRenameForm(ownerWindow, string.Empty, false, dbObject.Name);
            if (!string.IsNullOrEmpty(templateName) && templateName != dbObject.Name)
            {
                SaniLayoutTemplateDatabaseManager templManager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.TemplatesIDMSanLayout] as SaniLayoutTemplateDatabaseManager;
                if (templManager == null)
                {
                    return string.Empty;
                }

                if (templManager.RenameDatabaseObject(dbObject, templateName))
                {
                    return templateName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A light template is renamed in its properties and rewritten to whatever Filepath holds
        /// after Rename. No manager takes part.
        /// </summary>
        private static string RenameDatabaseObject(IWin32Window ownerWindow, LightTemplateDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return string.Empty;
            }

            LightTemplateProperties tempateProperties = dbObject.Properties;

            string templateName = ShowRenameForm(ownerWindow, string.Empty, false, tempateProperties.Name);
            // An empty or unchanged name leaves the template untouched.
            if (!string.IsNullOrEmpty(templateName) && templateName != tempateProperties.Name)
            {
                tempateProperties.Rename(templateName);
                LightTemplateXmlSerializer.SaveTemplate(tempateProperties.Filepath, tempateProperties);
                return templateName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Shower drain templates follow the same route as light templates, with their own
        /// serializer.
        /// </summary>
        private static string RenameDatabaseObject(IWin32Window ownerWindow, ShowerDrainGroupDatabaseObject dbObject)
        {
            if (dbObject == null)
            {
                return string.Empty;
            }

            ShowerGroupTemplateProperties tempateProperties = dbObject.Properties;

            string templateName = ShowRenameForm(ownerWindow, string.Empty, false, tempateProperties.Name);
            // An empty or unchanged name leaves the template untouched.
            if (!string.IsNullOrEmpty(templateName) && templateName != tempateProperties.Name)
            {
                tempateProperties.Rename(templateName);
                ShowerGroupTemplateXmlSerializer.SaveTemplate(tempateProperties.Filepath, tempateProperties);
                return templateName;
            }
            return string.Empty;
        }
    }
}
