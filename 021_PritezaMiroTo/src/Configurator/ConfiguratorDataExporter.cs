/*
 * Backs up and restores configurator settings by copying them between the application's own stores
 * and a folder the user picks. Export asks for a parent folder and finds a fresh
 * ExportedConfiguratorData folder name inside it. It then writes styles, Drametro sets, tile
 * favourites, baskets, panel properties and tiling compositions, in that order. Import reads such
 * a folder back in a different order, ending with tiles. Both run under a wait cursor and report
 * any exception that escapes a step, which stops the steps after it. The tile and Drametro imports
 * also gather brand IDs and queue matching not-installed updates for download.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.SelectionBasket;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.Configurator
{
    /// <summary>
    /// Copies configurator settings to a new folder under a user-chosen directory and restores them
    /// from such a folder. Each data kind lives in its own subfolder (Styles, Drametro, Tiles, Basket,
    /// Properties, Compositions), so import skips any kind whose subfolder or file is absent.
    /// </summary>
    public class ConfiguratorDataExporter
    {
        /// <summary>
        /// Holds the configurator layout values stored in
        /// Properties/ConfiguratorPropertiesItem.xml. Because it implements IXmlSerializable,
        /// XmlSerializer writes the root element itself and hands the element contents to WriteXml
        /// and ReadXml. Export fills only five of its nine values, and import applies only those
        /// same five. The style name, style visibility, style panel position and style list item
        /// size are therefore written with their defaults (null, False, 0 and 0 by 0).
        /// </summary>
        public class ConfiguratorPropertiesItem : IXmlSerializable
        {
            public string ConfiguratorProperties
            {
                get;
                set;
            }

            public int ConfiguratorPanelsWidth
            {
                get;
                set;
            }

            public string ConfiguratorSelectedStyleName
            {
                get;
                set;
            }

            public bool ShowConfiguratorStyle
            {
                get;
                set;
            }

            public int ConfiguratorStylePanelPosition
            {
                get;
                set;
            }

            public string ConfiguratorListItemsSizes
            {
                get;
                set;
            }

            public string ProductionListItemsSizes
            {
                get;
                set;
            }

            public Size ConfiguratorStyleListItemsSize
            {
                get;
                set;
            }

            public bool ConfiguratorApplyAutomatically
            {
                get;
                set;
            }

            /// <summary>
            /// Returning null is the usual IXmlSerializable answer; no schema is offered to the
            /// serializer.
            /// </summary>
            public XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(XmlReader reader)
            {
                // Children are read strictly by position: each ReadElementString expects the named
                // element to come next. The order here must therefore match WriteXml exactly, or
                // the reader throws and deserialization fails.
                reader.MoveToContent();
                // The empty flag is taken before ReadStartElement consumes the root. For a
                // self-closing root there is no end element to read, and every property keeps its
                // default.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    ConfiguratorProperties = reader.ReadElementString("ConfiguratorProperties");
                    // int.Parse and bool.Parse throw on blank or malformed text, so these elements
                    // must hold real values. bool.Parse accepts the "True"/"False" text that
                    // WriteXml produces.
                    ConfiguratorPanelsWidth = int.Parse(reader.ReadElementString("ConfiguratorPanelsWidth"));
                    ConfiguratorSelectedStyleName = reader.ReadElementString("ConfiguratorSelectedStyleName");
                    ShowConfiguratorStyle = bool.Parse(reader.ReadElementString("ShowConfiguratorStyle"));
                    ConfiguratorStylePanelPosition = int.Parse(reader.ReadElementString("ConfiguratorStylePanelPosition"));
                    ConfiguratorListItemsSizes = reader.ReadElementString("ConfiguratorListItemsSizes");
                    int width = int.Parse(reader.ReadElementString("ConfiguratorStyleListItemsWidth"));
                    int height = int.Parse(reader.ReadElementString("ConfiguratorStyleListItemsHeight"));
                    // The size is stored as two separate elements, width then height, and is
                    // rebuilt here from both.
                    ConfiguratorStyleListItemsSize = new Size(width, height);
                    ConfiguratorApplyAutomatically = bool.Parse(reader.ReadElementString("ConfiguratorApplyAutomatically"));
                    // ProductionListItemsSizes is the last element and the only one read under a
                    // catch. If reading it fails, the property stays null and reading goes on with
                    // the end element.
                    try
                    {
                        ProductionListItemsSizes = reader.ReadElementString("ProductionListItemsSizes");
                    }
                    catch
                    {
                        // ignored
                    }
                    reader.ReadEndElement();
                }
            }

            /// <summary>
            /// Runs inside the root element that XmlSerializer opens. A null string is written as
            /// an empty element, which ReadXml later returns as an empty string rather than null.
            /// </summary>
            public void WriteXml(XmlWriter writer)
            {
                writer.WriteElementString("ConfiguratorProperties", ConfiguratorProperties);
                writer.WriteElementString("ConfiguratorPanelsWidth", ConfiguratorPanelsWidth.ToString());
                writer.WriteElementString("ConfiguratorSelectedStyleName", ConfiguratorSelectedStyleName);
                writer.WriteElementString("ShowConfiguratorStyle", ShowConfiguratorStyle.ToString());
                writer.WriteElementString("ConfiguratorStylePanelPosition", ConfiguratorStylePanelPosition.ToString());
                writer.WriteElementString("ConfiguratorListItemsSizes", ConfiguratorListItemsSizes);
                writer.WriteElementString("ConfiguratorStyleListItemsWidth", ConfiguratorStyleListItemsSize.Width.ToString());
                writer.WriteElementString("ConfiguratorStyleListItemsHeight", ConfiguratorStyleListItemsSize.Height.ToString());
                writer.WriteElementString("ConfiguratorApplyAutomatically", ConfiguratorApplyAutomatically.ToString());
                writer.WriteElementString("ProductionListItemsSizes", ProductionListItemsSizes);
            }
        }

        public static void Export()
        {
            // The folder picker and all export steps run while the wait cursor is shown.
            // Cancelling the picker does nothing.
            using (WaitCursor waitCursor = new WaitCursor())
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The chosen folder is only the parent: data goes into a new subfolder
                        // from GetExportPath. If no free name is found, the export stops silently
                        // before anything is created.
                        string exportPath = GetExportPath(dialog.SelectedPath);
                        if (string.IsNullOrEmpty(exportPath))
                        {
                            return;
                        }
                        // The steps share one try block. An exception from one stops every step
                        // after it and leaves a partly filled export folder; ExportPropertiesData
                        // catches its own file errors, so those do not stop the chain.
                        Directory.CreateDirectory(exportPath);
                        ExportStylesData(exportPath);
                        ExportDrametroData(exportPath);
                        ExportTilesData(exportPath);
                        ExportBaskets(exportPath);
                        ExportPropertiesData(exportPath);
                        ExportCompositionsData(exportPath);
                    }
                    catch (Exception e)
                    {
                        ErrorManager.Report("ConfiguratorDataExporter::Export()", e);
                    }
                }
            }
        }

        /// <summary>
        /// Copies five current module settings into a ConfiguratorPropertiesItem and serializes it
        /// with XmlSerializer. Any failure while creating the folder or writing the file is
        /// ignored, so an export can finish without a Properties file.
        /// </summary>
        private static void ExportPropertiesData(string exportPath)
        {
            ConfiguratorPropertiesItem item = new ConfiguratorPropertiesItem
            {
                ConfiguratorProperties = ModuleProperties.Instance.VisibleConfiguratorColumns,
                ConfiguratorPanelsWidth = ModuleProperties.Instance.ConfiguratorPanelsWidth,
                ConfiguratorListItemsSizes = ModuleProperties.Instance.ConfigurationListItemsSizes,
                ProductionListItemsSizes = ModuleProperties.Instance.ProductionListItemsSizes,
                ConfiguratorApplyAutomatically = ModuleProperties.Instance.ConfiguratorAutoApply
            };
            string directory = Path.Combine(exportPath, "Properties");
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                string file = Path.Combine(directory, "ConfiguratorPropertiesItem.xml");
                XmlSerializer serializer = new XmlSerializer(typeof(ConfiguratorPropertiesItem));
                using (TextWriter textWriter = new StreamWriter(file))
                {
                    serializer.Serialize(textWriter, item);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Exports only baskets that are neither QR nor project baskets, have EnableInUltimate set
        /// and hold at least one group. Each goes to Basket/FolderName. When two baskets share a
        /// FolderName, the first one claims the folder and the later one is skipped.
        /// </summary>
        private static void ExportBaskets(string exportPath)
        {
            string basketsDir = Path.Combine(exportPath, "Basket");
            Directory.CreateDirectory(basketsDir);
            foreach (SelectionBasketItems basket in SelectionBasketManager.Instance.AllBaskets)
            {
                if (!basket.IsQrBasket && !basket.ProjectBasket && basket.EnableInUltimate && basket.Groups.Count > 0)
                {
                    string basketFilePath = Path.Combine(basketsDir, basket.FolderName);
                    if (!Directory.Exists(basketFilePath))
                    {
                        BasketImportExporter.ExportBasketToDirectory(basket, basketFilePath);
                    }
                }
            }
        }

        public static bool Import()
        {
            // Same picker and wait cursor as Export, but the selected folder itself is read, not a
            // subfolder of it.
            using (WaitCursor waitCursor = new WaitCursor())
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Returns true only when the picked folder exists and every import step
                    // finishes without an exception. Cancelling, a folder that no longer exists,
                    // or an exception reported below all return false; steps finished before an
                    // exception stay applied.
                    string path = dialog.SelectedPath;
                    if (!Directory.Exists(path))
                    {
                        return false;
                    }
                    try
                    {
                        // The order differs from Export, with tiles imported last. Each step
                        // checks for its own subfolder or file and returns early when it is
                        // absent, so a partial export folder imports whatever it contains.
                        ImportStylesData(path);
                        ImportDrametroData(path);
                        ImportBasketData(path);
                        ImportPropertiesData(path);
                        ImportCompositions(path);
                        ImportTilesData(path);
                        return true;
                    }
                    catch (Exception e)
                    {
                        ErrorManager.Report("ConfiguratorDataExporter::Import()", e);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only the five values that Export fills are applied; the other four read from the file
        /// are ignored. The assignments run after the whole file has been deserialized, so a file
        /// that fails to read changes none of the settings, and the failure is swallowed.
        /// </summary>
        private static void ImportPropertiesData(string p)
        {
            string directory = Path.Combine(p, "Properties");
            string file = Path.Combine(directory, "ConfiguratorPropertiesItem.xml");
            if (!File.Exists(file))
            {
                return;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfiguratorPropertiesItem));
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    ConfiguratorPropertiesItem properties = (ConfiguratorPropertiesItem)serializer.Deserialize(stream);
                    ModuleProperties.Instance.VisibleConfiguratorColumns = properties.ConfiguratorProperties;
                    ModuleProperties.Instance.ConfiguratorPanelsWidth = properties.ConfiguratorPanelsWidth;
                    ModuleProperties.Instance.ConfigurationListItemsSizes = properties.ConfiguratorListItemsSizes;
                    ModuleProperties.Instance.ProductionListItemsSizes = properties.ProductionListItemsSizes;
                    ModuleProperties.Instance.ConfiguratorAutoApply = properties.ConfiguratorApplyAutomatically;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Passes each plain file directly inside Basket to
        /// BasketImportExporter.ImportBasketFromDirectory, in the order Directory.GetFiles returns
        /// them. Subfolders are not visited here.
        /// </summary>
        private static void ImportBasketData(string importPath)
        {
            string basketDir = Path.Combine(importPath, "Basket");
            if (!Directory.Exists(basketDir))
            {
                return;
            }
            string[] files = Directory.GetFiles(basketDir);
            foreach (string basketFilePath in files)
            {
                BasketImportExporter.ImportBasketFromDirectory(basketFilePath);
            }
        }

        /// <summary>
        /// Deserializes one GroupObject with BinaryFormatter, mapping types through
        /// DocumentSerializationBinder. A SerializationException is reported and yields null, while
        /// other exceptions propagate; the stream is closed in every case.
        /// </summary>
        private static GroupObject ReadGroupObject(string filePath)
        {
            GroupObject groupObject = null;
            FileStream readStream = new FileStream(filePath, FileMode.Open);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new DocumentSerializationBinder();
                groupObject = (GroupObject)formatter.Deserialize(readStream);
            }
            catch (System.Runtime.Serialization.SerializationException se)
            {
                ErrorManager.Report("SelectionBasketManager::GetGroupObject", se);
            }
            finally
            {
                readStream.Close();
            }
            return groupObject;
        }

        /// <summary>
        /// Tries the base name ExportedConfiguratorData, then that name with 1 to 98 appended, and
        /// returns the first one that does not exist. For example, if the base and base1 exist, the
        /// loop returns base2. When all 99 names are taken it returns an empty string, and Export
        /// treats that as a reason to stop.
        /// </summary>
        private static string GetExportPath(string basePath)
        {
            string retVal = Path.Combine(basePath, "ExportedConfiguratorData");
            string originPath = retVal;
            for (int i = 1; i < 100; i++)
            {
                if (!Directory.Exists(retVal))
                {
                    return retVal;
                }
                retVal = originPath + i;
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes tilesets and single favourite tiles to two files without extensions,
        /// FavorTilesets and FavorTiles.
        /// </summary>
        private static void ExportTilesData(string exportPath)
        {
            string tileDir = Path.Combine(exportPath, "Tiles");
            Directory.CreateDirectory(tileDir);
            foreach (TileSet tileSet in Get.TileSelector.Favorites.Tilesets)
            {
                // A favourite tileset with a null or empty tile list is filled through
                // TilesetManager before saving, so the saved file carries its tiles.
                if (tileSet.Tiles == null || tileSet.Tiles.Count == 0)
                {
                    TilesetManager.Instance.UpdateTileCollection(tileSet);
                }
            }
            string favorTilesetPath = Path.Combine(tileDir, "FavorTilesets");
            Get.TileSelector.Favorites.SaveTilesetsToFile(favorTilesetPath);
            string favorTilesPath = Path.Combine(tileDir, "FavorTiles");
            Get.TileSelector.Favorites.SaveTileToFile(favorTilesPath);
        }

        /// <summary>
        /// Loads each favourites file that exists and then walks the whole favourites collection.
        /// Every tileset is saved through TilesetManager, and brand IDs from tileset series and
        /// from tiles are gathered once each. For a tileset whose series brand is 12, holding tiles
        /// of brands 12 and 7, brandIds becomes "12", "7".
        /// </summary>
        private static void ImportTilesData(string importPath)
        {
            string tileDir = Path.Combine(importPath, "Tiles");
            bool hasOtherItem = false;
            List<string> brandIds = new List<string>();
            string favorTilesetPath = Path.Combine(tileDir, "FavorTilesets");
            if (File.Exists(favorTilesetPath))
            {
                Get.TileSelector.Favorites.LoadFavoritesTileSets(favorTilesetPath);
                hasOtherItem = true;
                foreach (TileSet item in Get.TileSelector.Favorites.Tilesets)
                {
                    // Each tileset is saved before its brands are read. A null Tiles list skips
                    // only the tile brands, not the save.
                    TilesetManager.Instance.SaveTileset(item, "");
                    if (item.MainSeries?.Brand != null && !brandIds.Contains(item.MainSeries.Brand.BrandID.ToString()))
                    {
                        brandIds.Add(item.MainSeries.Brand.BrandID.ToString());
                    }
                    if (item.Tiles == null)
                    {
                        continue;
                    }
                    foreach (TSetTileContainer tileContainer in item.Tiles)
                    {
                        if (tileContainer.Tile?.Brand != null)
                        {
                            string brandId = tileContainer.Tile.Brand.BrandID.ToString();
                            if (!brandIds.Contains(brandId))
                            {
                                brandIds.Add(brandId);
                            }
                        }
                    }
                }
            }
            string favorTilesPath = Path.Combine(tileDir, "FavorTiles");
            if (File.Exists(favorTilesPath))
            {
                Get.TileSelector.Favorites.LoadFavoritesTile(favorTilesPath);
                hasOtherItem = true;
                foreach (Tile favoriteTile in Get.TileSelector.Favorites.Tiles)
                {
                    if (favoriteTile?.Brand != null)
                    {
                        string brandId2 = favoriteTile.Brand.BrandID.ToString();
                        if (!brandIds.Contains(brandId2))
                        {
                            brandIds.Add(brandId2);
                        }
                    }
                }
            }
            // Favourites are written back only when at least one of the two files was loaded. The
            // update lookup runs even when no brand was found, and then queues nothing.
            if (hasOtherItem)
            {
                Get.TileSelector.Favorites.SaveToFile();
            }
            DownloadTilingUpdateItems(brandIds);
        }

        /// <summary>
        /// Compares every not-installed tile update with the collected brand IDs, ignoring case. An
        /// update is added to the download queue once for each entry of brandIds that it matches.
        /// </summary>
        private static void DownloadTilingUpdateItems(List<string> brandIds)
        {
            List<UpdateItemInfo> notInstalledUpdateItems = UpdateItemManager.GetNotInstalledUpdates(VersionType.Tiles);
            foreach (UpdateItemInfo notInstalledUpdateItem in notInstalledUpdateItems)
            {
                foreach (string brandId in brandIds)
                {
                    if (string.Equals(brandId, notInstalledUpdateItem.BrandID, StringComparison.OrdinalIgnoreCase))
                    {
                        UpdateTaskManager.Instance.AddToDownloadQueue(notInstalledUpdateItem);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers favourite sets for the mirror, accessory and cabinet categories through named
        /// operations. Each set is copied into Drametro/DBName/Sets, or into Drametro/CustomSet/DBName/Sets
        /// for custom sets. A failure on one set is reported and skipped. The favourites files are
        /// always written afterwards.
        /// </summary>
        private static void ExportDrametroData(string exportPath)
        {
            // Each named operation returns a list that is cast directly. The mirror list is then
            // extended in place with the accessory and cabinet lists, so a set returned by more
            // than one call appears more than once.
            List<Priteza.Datamodel.Sanitary.Sets.ObjectSet> sets = (List<Priteza.Datamodel.Sanitary.Sets.ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategoryTypes._Mirror);
            sets.AddRange((List<Priteza.Datamodel.Sanitary.Sets.ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategoryTypes._Accessory));
            sets.AddRange((List<Priteza.Datamodel.Sanitary.Sets.ObjectSet>)Priteza.Framework.Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategoryTypes._Cabinet));
            string drametroDir = Path.Combine(exportPath, "Drametro");
            Directory.CreateDirectory(drametroDir);
            string customSetFolder = "CustomSet";
            foreach (Priteza.Datamodel.Sanitary.Sets.ObjectSet set in sets)
            {
                try
                {
                    string setDir;
                    // Custom sets get an extra CustomSet level, so a custom set and a normal set
                    // with the same DBName land in different folders.
                    if (set.IsCustom)
                    {
                        setDir = Path.Combine(drametroDir, customSetFolder, set.DBName);
                        if (!Directory.Exists(Path.Combine(drametroDir, customSetFolder)))
                        {
                            Directory.CreateDirectory(Path.Combine(drametroDir, customSetFolder));
                        }
                    }
                    else
                    {
                        setDir = Path.Combine(drametroDir, set.DBName);
                    }
                    if (!Directory.Exists(setDir))
                    {
                        Directory.CreateDirectory(setDir);
                    }
                    string setSetsFolder = Path.Combine(setDir, "Sets");
                    if (!Directory.Exists(setSetsFolder))
                    {
                        Directory.CreateDirectory(setSetsFolder);
                    }
                    // The source path comes from ObjectsetsManager. A set with no path, or whose
                    // file is missing, still gets its empty folders but no file.
                    string setFilePath = Priteza.Framework.Document.Selectors.ObjectsetsManager.GetSetPath(set.DBName, set.Name, set.Category);
                    if (!string.IsNullOrEmpty(setFilePath) && File.Exists(setFilePath))
                    {
                        string newSetFilePath = Path.Combine(setSetsFolder, set.Name + "." + Priteza.Framework.Document.Selectors.ObjectsetsManager.GetExtensionFromType(set.Category));
                        // File.Copy does not overwrite, so a second set with the same name and
                        // extension in the same folder throws. The catch below reports it and
                        // moves on to the next set.
                        File.Copy(setFilePath, newSetFilePath);
                    }
                }
                catch (Exception ex)
                {
                    Priteza.Framework.Diagnostics.ErrorManager.Report("ConfiguratorDataExporter::ExportDrametro()", ("Can not export: " + set.DBName) + ", " + set.Name, ex, "", true);
                    continue;
                }
            }
            // Both favourites files are written even when every set failed, because these calls
            // sit outside the loop's try.
            string favorSetPath = Path.Combine(drametroDir, "SetsFavorites.xml");
            Priteza.Framework.Get.OperationManager.Execute("void ElneNo::SaveFavoritesSetsToFile(string)", favorSetPath);
            string saniFavorPath = Path.Combine(drametroDir, "SaniFavorites.dat");
            Priteza.Framework.Get.OperationManager.Execute("void ElneNo::SaveSaniFavorites(string)", saniFavorPath);
        }

        /// <summary>
        /// Folder names under Drametro are treated as brand IDs. That holds for top-level set folders,
        /// whose files are not copied, and for CustomSet subfolders, whose Sets files are copied
        /// into the local custom set folder, replacing files of the same name. Updates are queued
        /// before the favourites are loaded and saved.
        /// </summary>
        private static void ImportDrametroData(string importPath)
        {
            string drametroDir = Path.Combine(importPath, "Drametro");
            if (!Directory.Exists(drametroDir))
            {
                return;
            }
            string customSetFolder = "CustomSet";
            List<string> brandIds = new List<string>();
            string[] directories = Directory.GetDirectories(drametroDir);
            foreach (string setFolder in directories)
            {
                string folderName = Path.GetFileName(setFolder);
                // The comparison is case-sensitive. Only a folder named exactly CustomSet holds
                // custom sets; any other name, including a differently cased one, is taken as a
                // brand ID.
                if (folderName == customSetFolder)
                {
                    string[] subDirs = Directory.GetDirectories(setFolder);
                    foreach (string customSetDir in subDirs)
                    {
                        // The local custom-set root, the brand folder and its Sets subfolder are
                        // all created before the source is checked. A custom brand without a Sets
                        // folder therefore still leaves empty local folders and still counts as a
                        // brand ID.
                        if (!Directory.Exists(Priteza.Framework.Document.Selectors.ObjectsetsManager.CustomSetFolderPath))
                        {
                            Directory.CreateDirectory(Priteza.Framework.Document.Selectors.ObjectsetsManager.CustomSetFolderPath);
                        }
                        string setFolderName = Path.GetFileName(customSetDir);
                        if (!brandIds.Contains(setFolderName))
                        {
                            brandIds.Add(setFolderName);
                        }
                        if (!Directory.Exists(Path.Combine(Priteza.Framework.Document.Selectors.ObjectsetsManager.CustomSetFolderPath, setFolderName)))
                        {
                            Directory.CreateDirectory(Path.Combine(Priteza.Framework.Document.Selectors.ObjectsetsManager.CustomSetFolderPath, setFolderName));
                        }
                        string destSetsDir = Path.Combine(Priteza.Framework.Document.Selectors.ObjectsetsManager.CustomSetFolderPath, setFolderName, "Sets");
                        if (!Directory.Exists(destSetsDir))
                        {
                            Directory.CreateDirectory(destSetsDir);
                        }
                        string sourceSetsDir = Path.Combine(customSetDir, "Sets");
                        if (!Directory.Exists(sourceSetsDir))
                        {
                            continue;
                        }
                        string[] files = Directory.GetFiles(sourceSetsDir);
                        foreach (string setFile in files)
                        {
                            string setFileName = Path.GetFileName(setFile);
                            string destSetFile = Path.Combine(destSetsDir, setFileName);
                            // Deleting first lets the copy replace a same-named local file,
                            // because File.Copy without overwrite throws when the target exists.
                            if (File.Exists(destSetFile))
                            {
                                File.Delete(destSetFile);
                            }
                            File.Copy(setFile, destSetFile);
                        }
                    }
                }
                else if (!brandIds.Contains(folderName))
                {
                    brandIds.Add(folderName);
                }
            }
            DownloadDrametroUpdateItems(brandIds);
            // Each favourites file is loaded into the running application and then saved by a
            // separate operation. A missing file leaves those favourites untouched.
            string favorSetPath = Path.Combine(drametroDir, "SetsFavorites.xml");
            if (File.Exists(favorSetPath))
            {
                Priteza.Framework.Get.OperationManager.Execute("void ElneNo::LoadFavoritesSetsFromFile(string)", favorSetPath);
                Priteza.Framework.Get.OperationManager.Execute("void ElneNo::SaveFavoritesSets()");
            }
            string saniFavorPath = Path.Combine(drametroDir, "SaniFavorites.dat");
            if (File.Exists(saniFavorPath))
            {
                Priteza.Framework.Get.OperationManager.Execute("void ElneNo::LoadFavoritesFromFile(string)", saniFavorPath);
                Priteza.Framework.Get.OperationManager.Execute("void ElneNo::SaveFavorites()");
            }
        }

        /// <summary>
        /// Uses the same matching as DownloadTilingUpdateItems, but over not-installed Drametro
        /// updates.
        /// </summary>
        private static void DownloadDrametroUpdateItems(List<string> brandIds)
        {
            List<UpdateItemInfo> notInstalledUpdateItems = UpdateItemManager.GetNotInstalledUpdates(VersionType.Drametro);
            foreach (UpdateItemInfo notInstalledUpdateItem in notInstalledUpdateItems)
            {
                foreach (string brandId in brandIds)
                {
                    if (string.Equals(brandId, notInstalledUpdateItem.BrandID, StringComparison.OrdinalIgnoreCase))
                    {
                        UpdateTaskManager.Instance.AddToDownloadQueue(notInstalledUpdateItem);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the whole local tiling composition folder tree into Compositions. If the local
        /// folder is missing, no Compositions folder appears, and import then skips compositions.
        /// </summary>
        private static void ExportCompositionsData(string exportPath)
        {
            string destDirPath = Path.Combine(exportPath, "Compositions");
            string sourceDirPath = TilingCompositionXmlSerializer.DefaultFolderPath;
            if (!Directory.Exists(sourceDirPath))
            {
                return;
            }
            CopyFiles(sourceDirPath, destDirPath, isRecursive: true);
        }

        /// <summary>
        /// Works like ExportCompositionsData, copying from the folder that
        /// ConfiguratorSettingsManager.GetStylesPath returns into Styles.
        /// </summary>
        private static void ExportStylesData(string exportPath)
        {
            string destDirPath = Path.Combine(exportPath, "Styles");
            string sourceDirPath = ConfiguratorSettingsManager.GetStylesPath();
            if (!Directory.Exists(sourceDirPath))
            {
                return;
            }
            CopyFiles(sourceDirPath, destDirPath, isRecursive: true);
        }

        /// <summary>
        /// Replaces rather than merges: the local composition folder is deleted with everything in
        /// it before the copy, so local compositions absent from the import are lost. Starting from
        /// an empty folder also keeps CopyFiles, which never overwrites, from failing on existing
        /// files.
        /// </summary>
        private static void ImportCompositions(string importPath)
        {
            string sourceDirPath = Path.Combine(importPath, "Compositions");
            if (!Directory.Exists(sourceDirPath))
            {
                return;
            }
            string destDirPath = TilingCompositionXmlSerializer.DefaultFolderPath;
            if (Directory.Exists(destDirPath))
            {
                Directory.Delete(destDirPath, recursive: true);
            }
            CopyFiles(sourceDirPath, destDirPath, isRecursive: true);
        }

        /// <summary>
        /// Uses the same delete-then-copy as ImportCompositions for styles.
        /// ConfiguratorSettingsManager.ForceRefreshConfiguratorsStyles is called only after the
        /// copy completes.
        /// </summary>
        private static void ImportStylesData(string importPath)
        {
            string sourceDirPath = Path.Combine(importPath, "Styles");
            if (!Directory.Exists(sourceDirPath))
            {
                return;
            }
            string destDirPath = ConfiguratorSettingsManager.GetStylesPath();
            if (Directory.Exists(destDirPath))
            {
                Directory.Delete(destDirPath, recursive: true);
            }
            CopyFiles(sourceDirPath, destDirPath, isRecursive: true);
            ConfiguratorSettingsManager.ForceRefreshConfiguratorsStyles();
        }

        /// <summary>
        /// Copies the files of sourceDirPath into destDirPath, creating it when needed, and when
        /// isRecursive is set repeats for each subfolder under the same name. It throws
        /// DirectoryNotFoundException for a missing source. A file already present at the
        /// destination makes CopyTo throw, because overwrite is off.
        /// </summary>
        private static void CopyFiles(string sourceDirPath, string destDirPath, bool isRecursive)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirPath);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirPath);
            }
            // Subfolders are listed before the destination is created, so a destination placed
            // inside the source is not copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();
            Directory.CreateDirectory(destDirPath);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(destDirPath, file.Name);
                file.CopyTo(tempPath, overwrite: false);
            }
            if (!isRecursive)
            {
                return;
            }
            foreach (DirectoryInfo subDir in dirs)
            {
                string destSubDirPath = Path.Combine(destDirPath, subDir.Name);
                CopyFiles(subDir.FullName, destSubDirPath, isRecursive);
            }
        }
    }
}
