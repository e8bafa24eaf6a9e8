/*
 * Keeps favorite style collections per brand and reads styling files shipped in a database folder.
 * The favorites are loaded once, when the singleton is first created, into a map keyed by the
 * upper-cased brand folder name. Each brand has one binary-serialized list file under the user
 * data path in Kitchen/StyleFavorites/<brand>, plus optional JPEG previews named by style ID.
 * Adding or removing a favorite updates the list in memory and then rewrites that brand's whole
 * file. The database-folder methods read .kstyling files, and JPEG files whose names link a style
 * to a default option group; they leave the favorites untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Sanitary.IDM.Variation
{
    public class IDMFavoritesStylesManager
    {
        public const string STYLING_EXTENSION = ".kstyling";

        /// <summary>
        /// Brand keys are always upper-cased with the invariant culture, so lookups work whatever
        /// case callers pass.
        /// </summary>
        private Dictionary<string, List<IDMBrandVariationPropertiesLayers>> BrandsWithStyles;

        private static IDMFavoritesStylesManager _instance;
        public static IDMFavoritesStylesManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDMFavoritesStylesManager();
                }
                return _instance;
            }
        }

        const string FAVORITE_LINKED_IDM_STYLE_FILE_NAME = "FavoritesIDMStyles.favor";
        /// <summary>
        /// Building the instance reads every favorite file, so the first access to Instance does
        /// this disk work.
        /// </summary>
        private IDMFavoritesStylesManager()
        {
            LoadFavoritesStylesFromFile();
        }


        private void LoadFavoritesStylesFromFile()
        {
            // The map is created before any check, so a missing folder or unreadable files give an
            // empty map, never a null one.
            BrandsWithStyles = new Dictionary<string, List<IDMBrandVariationPropertiesLayers>>();

            string filePath = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen", "StyleFavorites");

            if (!Directory.Exists(filePath))
            {
                return;
            }

            try
            {
                //Load all favorit styles
                foreach (string dir in Directory.GetDirectories(filePath))
                {
                    string brandFilePath = Path.Combine(dir, FAVORITE_LINKED_IDM_STYLE_FILE_NAME);
                    if (File.Exists(brandFilePath))
                    {
                        // A file that cannot be read is skipped and the other brands still load.
                        // The outer catch covers a failure to list the folders.
                        try
                        {
                            using (FileStream file = new FileStream(brandFilePath, FileMode.Open))
                            {
                                DocumentSerializationBinder sb = new DocumentSerializationBinder();
                                BinaryFormatter df = new BinaryFormatter() { Binder = sb };
                                var cc = (List<IDMBrandVariationPropertiesLayers>)df.Deserialize(file);
                                // If two folder names differ only in case, Add throws for the
                                // second one; that exception is caught here, so the second folder
                                // is skipped.
                                BrandsWithStyles.Add(Path.GetFileName(dir).ToUpperInvariant(), cc);
                            }
                        }
                        catch (Exception)
                        {
                            //File corrupt
                        }
                    }
                }
            }
            catch (Exception)
            {
                //File corrupt
            }
        }

        /// <summary>
        /// Builds a favorite name not yet used for the brand. The base is "Style", or "&lt;option
        /// key&gt; &lt;option name&gt; Style" when the first layer has a program style found in
        /// feature 1. Numbers from 1 to 98 are appended until a free name is found; e.g. "Style1"
        /// is returned unless it is taken, then "Style2" is tried.
        /// </summary>
        public string GetNextStyleName(IDMBrandVariationPropertiesLayers brandStyleLayers)
        {
            string style = "Style";
            string tempName = "";

            //Get style from brand style layer
            IDMManufacturerDBManager dbManager = IDMDbManager.Instance.GetManufacturerDBManager(brandStyleLayers.DatabaseID);
            if (dbManager != null)
            {
                //First layer is minimum alway available
                IDMVariationProperties properties = brandStyleLayers.MapVariationPropertiesLayers[IDMTypeKeys.Undefyned].Variations;
                if (properties.ContainsKey(IDMVariationTypes.Programm_Style))
                {
                    string styleId = properties.GetValue(IDMVariationTypes.Programm_Style);
                    if (dbManager.MapFeatures.ContainsKey(1u))
                    {
                        var option = dbManager.MapFeatures[1u].GetOptionByOptionKey(styleId);
                        style = option.OptionKey + " " + option.Name + " Style";
                    }
                }
            }

            //Check name if it is unique
            for (int i = 1; i < 99; i++)
            {
                tempName = style + i;
                if (!CheckNameExists(tempName, brandStyleLayers.DatabaseID))
                    break;
            }

            return tempName;
        }

        /// <summary>
        /// The comparison ignores case, and a brand with no favorites has no names.
        /// </summary>
        private bool CheckNameExists(string name, string brandId)
        {
            if (BrandsWithStyles.ContainsKey(brandId.ToUpperInvariant()))
            {
                foreach (var style in BrandsWithStyles[brandId.ToUpperInvariant()])
                {
                    if (style.Name.ToUpperInvariant() == name.ToUpperInvariant())
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the name and a fresh GUID as ID on the passed object itself, stores the object
        /// under its brand and saves the brand file. The ID also names the preview image.
        /// </summary>
        public void AddToFavorite(IDMBrandVariationPropertiesLayers brandStyles, string styleName, Image image)
        {
            brandStyles.Name = styleName;
            brandStyles.ID = Guid.NewGuid().ToString();

            if (!BrandsWithStyles.ContainsKey(brandStyles.DatabaseID.ToUpperInvariant()))
            {
                BrandsWithStyles.Add(brandStyles.DatabaseID.ToUpperInvariant(), new List<IDMBrandVariationPropertiesLayers>());
            }
            BrandsWithStyles[brandStyles.DatabaseID.ToUpperInvariant()].Add(brandStyles);

            // Saving first creates the brand folder, which the image save below writes into.
            SaveToFile(brandStyles.DatabaseID);

            //Save image
            try
            {
                // No image is required. Any failure to save it is ignored, which leaves the
                // favorite saved without a preview.
                if (image != null)
                {
                    string filePath = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen", "StyleFavorites", brandStyles.DatabaseID);
                    image.Save(Path.Combine(filePath, brandStyles.ID + ".jpg"));
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// The brand must already have an entry in the map. Otherwise the lookup throws, and that
        /// exception is only reported, like any I/O error.
        /// </summary>
        private void SaveToFile(string brandId)
        {
            string filePath = Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen", "StyleFavorites", brandId);
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            string brandFilePath = Path.Combine(filePath, FAVORITE_LINKED_IDM_STYLE_FILE_NAME);
            try
            {
                // delete if file is allready present
                if (File.Exists(brandFilePath))
                {
                    // The read-only attribute is cleared first, because File.Delete fails on a
                    // read-only file.
                    File.SetAttributes(brandFilePath, File.GetAttributes(brandFilePath) & ~FileAttributes.ReadOnly);
                    File.Delete(brandFilePath);
                }

                // create new file on hard disc with informations
                using (FileStream fs = new FileStream(brandFilePath, FileMode.Create))
                {
                    BinaryFormatter df = new BinaryFormatter();
                    df.Serialize(fs, BrandsWithStyles[brandId.ToUpperInvariant()]);
                }
            }
            catch (Exception e)
            {
                // Failures are reported and not rethrown, so the list in memory may then differ
                // from the file.
                ErrorManager.Report("IDMFavoritesStylesManager::SaveToFile", e);
            }

        }

        /// <summary>
        /// Returns the stored list itself, so changes to it change the favorites in memory. An
        /// unknown brand gets a new empty list that is not stored.
        /// </summary>
        public List<IDMBrandVariationPropertiesLayers> GetFavorites(string brandID)
        {
            if (BrandsWithStyles.ContainsKey(brandID.ToUpperInvariant()))
            {
                return BrandsWithStyles[brandID.ToUpperInvariant()];
            }
            return new List<IDMBrandVariationPropertiesLayers>();
        }

        /// <summary>
        /// A favorite is included when any of its layers has a program style equal to styleID,
        /// compared exactly. The break keeps each favorite from being added more than once.
        /// </summary>
        public List<IDMBrandVariationPropertiesLayers> GetFavorites(string brandID, string styleID)
        {
            List<IDMBrandVariationPropertiesLayers> allBrandStyles = GetFavorites(brandID);

            List<IDMBrandVariationPropertiesLayers> styles = new List<IDMBrandVariationPropertiesLayers>();

            foreach (IDMBrandVariationPropertiesLayers style in allBrandStyles)
            {
                //Search inside all layers
                foreach (KeyValuePair<IDMTypeKeys, IDMVariationPropertiesLayer> pair in style.MapVariationPropertiesLayers)
                {
                    if (pair.Value.Variations.ContainsKey(IDMVariationTypes.Programm_Style))
                    {
                        if (pair.Value.Variations[IDMVariationTypes.Programm_Style] == styleID)
                        {
                            styles.Add(style);
                            break;
                        }
                    }
                }
            }

            return styles;
        }

        /// <summary>
        /// Matches by ID, not by reference, so passing a copy of a stored favorite also removes it.
        /// The brand file is rewritten even when nothing matched, an unknown brand does nothing,
        /// and the preview image stays on disk.
        /// </summary>
        public void RemoveFavorites(IDMBrandVariationPropertiesLayers favorStyle)
        {
            string brandID = favorStyle.DatabaseID.ToUpperInvariant();
            if (BrandsWithStyles.ContainsKey(brandID))
            {
                //Search for favorit style in list
                IDMBrandVariationPropertiesLayers foundStyle = null;
                foreach (IDMBrandVariationPropertiesLayers style in BrandsWithStyles[brandID])
                {
                    if (favorStyle.ID == style.ID)
                    {
                        foundStyle = style;
                        break;
                    }
                }

                //If found remove it
                if (foundStyle != null)
                {
                    BrandsWithStyles[brandID].Remove(foundStyle);
                }

                this.SaveToFile(favorStyle.DatabaseID);

            }
        }

        /// <summary>
        /// Builds the same path that AddToFavorite writes the preview to. The file exists only if
        /// an image was saved.
        /// </summary>
        public string GetPreviewPath(IDMBrandVariationPropertiesLayers item)
        {
            return Path.Combine(Get.PritezaSettings.UserDataPath, "Kitchen", "StyleFavorites", item.DatabaseID, item.ID + ".jpg");
        }

        /// <summary>
        /// Writes one style collection to any given path, replacing an existing file. Errors are
        /// reported, not thrown.
        /// </summary>
        public void SaveStylingToFile(string fileName, IDMBrandVariationPropertiesLayers stylingLayers)
        {
            string brandFilePath = fileName;
            try
            {
                // delete if file is allready present
                if (File.Exists(brandFilePath))
                {
                    File.SetAttributes(brandFilePath, File.GetAttributes(brandFilePath) & ~FileAttributes.ReadOnly);
                    File.Delete(brandFilePath);
                }

                // create new file on hard disc with informations
                using (FileStream fs = new FileStream(brandFilePath, FileMode.Create))
                {
                    BinaryFormatter df = new BinaryFormatter();
                    df.Serialize(fs, stylingLayers);
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("IDMFavoritesStylesManager::SaveStylingToFile", e);
            }
        }

        /// <summary>
        /// True when the database's StylingCollection folder holds any .kstyling file. Failing
        /// that, it is true when at least one JPEG there links to a known style and default option
        /// group. Any exception gives false.
        /// </summary>
        public bool HasStylingCollectionInDbFolder(IDMDatabaseInfo databaseInfo)
        {
            string dbFolderPath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseInfo.ID, "StylingCollection");
            if (!Directory.Exists(dbFolderPath))
            {
                return false;
            }
            try
            {
                var fInfo = new DirectoryInfo(dbFolderPath);
                if (fInfo.GetFiles("*" + STYLING_EXTENSION).ToList().OrderByDescending(f => f.LastAccessTimeUtc).Count() > 0)
                {
                    return true;
                }

                Dictionary<string, IDMDefaultOptionGroup> linkedStatingFilePathStyles = this.LoadLinkedStylingFromDbFolder(databaseInfo);

                if (linkedStatingFilePathStyles != null && linkedStatingFilePathStyles.Count > 0)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Maps each .kstyling file's full path to its deserialized content, most recently accessed
        /// first. The catch sits outside the loop, so a file that cannot be read stops the reading,
        /// and only the files read before it are returned.
        /// </summary>
        public Dictionary<string, IDMBrandVariationPropertiesLayers> LoadStylingFromDbFolder(IDMDatabaseInfo databaseInfo)
        {
            Dictionary<string, IDMBrandVariationPropertiesLayers> filePathStyles = new Dictionary<string, IDMBrandVariationPropertiesLayers>();

            string dbFolderPath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseInfo.ID, "StylingCollection");
            if (!Directory.Exists(dbFolderPath))
            {
                return filePathStyles;
            }
            try
            {
                var fInfo = new DirectoryInfo(dbFolderPath);
                foreach (FileInfo file in fInfo.GetFiles("*" + STYLING_EXTENSION).ToList().OrderByDescending(f => f.LastAccessTimeUtc))
                {
                    using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open))
                    {
                        DocumentSerializationBinder sb = new DocumentSerializationBinder();
                        BinaryFormatter df = new BinaryFormatter() { Binder = sb };
                        var styleLayers = (IDMBrandVariationPropertiesLayers)df.Deserialize(fileStream);
                        filePathStyles.Add(file.FullName, styleLayers);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("IDMFavoritesStylesManager::LoadStylingFromDbFolder", e);
            }
            return filePathStyles;
        }

        /// <summary>
        /// Links JPEG files in the StylingCollection folder to default option groups of the
        /// database's styles, keyed by full file path.
        /// </summary>
        public Dictionary<string, IDMDefaultOptionGroup> LoadLinkedStylingFromDbFolder(IDMDatabaseInfo databaseInfo)
        {
            Dictionary<string, IDMDefaultOptionGroup> filePathDefaultOptionGroups = new Dictionary<string, IDMDefaultOptionGroup>();

            string dbFolderPath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseInfo.ID, "StylingCollection");
            if (!Directory.Exists(dbFolderPath))
            {
                return filePathDefaultOptionGroups;
            }
            try
            {
                var fInfo = new DirectoryInfo(dbFolderPath);
                var pictureFiles = fInfo.GetFiles("*" + ".jpg").ToList().OrderByDescending(f => f.LastAccessTimeUtc);

                List<IDMStyle> styles = null;
                var db_manager = IDMDbManager.Instance.GetManufacturerDBManager(databaseInfo);
                // Variation data is read before MapStyles is used; without styles, the empty map
                // is returned.
                db_manager.ReadVariationsDataIfNecessary();
                if (db_manager.MapStyles != null)
                {
                    styles = new List<IDMStyle>(db_manager.MapStyles.Values.ToList());
                }

                if (styles == null)
                {
                    return filePathDefaultOptionGroups;
                }

                foreach (FileInfo file in pictureFiles)
                {
                    // The name is lower-cased, stripped of ".jpg" and split at "---" by way of
                    // "@". For example, "s1---3.jpg" gives style ID "s1" and group "3". Names with
                    // no separator or more than one are skipped.
                    string[] splitIDs = file.Name.ToLower().Replace(".jpg", "").Replace("---", "@").Split('@');
                    if (splitIDs.Length == 2)
                    {
                        string styleId = splitIDs[0];
                        string defaultOptionGroupID = splitIDs[1];
                        var fittingStyle = styles.FirstOrDefault(a => a.ID == styleId);
                        if (fittingStyle != null)
                        {
                            // The group number is compared as text with the second part, and a
                            // style with no default option groups matches nothing.
                            var defOptGroup = fittingStyle.DefaultOptionGroups?.Where(a => a.OPTION_GROUP_NO.ToString() == defaultOptionGroupID).FirstOrDefault();
                            if (defOptGroup != null)
                            {
                                filePathDefaultOptionGroups.Add(file.FullName, defOptGroup);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("IDMFavoritesStylesManager::LoadLinkedStylingFromDbFolder", e);
            }
            return filePathDefaultOptionGroups;
        }
    }
}
