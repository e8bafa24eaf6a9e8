/*
 * Holds one process-wide list of favourite sanitary sets for the current Windows user, read from
 * and written to an XML file. The lazily created instance loads the file in its constructor. After
 * that, add, remove and query calls work on the in-memory list, and writes happen only through
 * Save or a save flag. Each favourite is keyed by database name, file name and a category string.
 * Lookups turn favourites back into ObjectSet instances through ObjectsetsManager.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Priteza.Framework.Document.Selectors
{
    public class SaniFavoriteSetManager
    {
        /// <summary>
        /// Created on first access to Factory and reused afterwards; the constructor is private, so
        /// Factory is the only way in.
        /// </summary>
        static SaniFavoriteSetManager Instance { get; set; }
        /// <summary>
        /// Newest favourites sit at index 0 because AddToFavorites inserts at the front.
        /// </summary>
        List<FavoriteItem> Favorites;

        SaniFavoriteSetManager()
        {
            Load();
        }

        internal static SaniFavoriteSetManager Factory
        {
            get
            {
                if (Instance == null)
                    Instance = new SaniFavoriteSetManager();
                return Instance;
            }
        }

        private string FavoritesFile
        {
            get
            {
                String streamOwner = WindowsIdentity.GetCurrent().Name.Replace(@"\", "_");
                // Example: owner "DOMAIN_user" gives SaniFavoritesSetsPath +
                // "\SetsFavoritesDOMAIN_user.xml".
                return Get.PritezaSettings.SaniFavoritesSetsPath + @"\SetsFavorites" + streamOwner + ".xml";
            }
        }
        public void Load()
        {
            LoadXml(FavoritesFile);
        }
        public void LoadXml(string path)
        {
            try
            {
                 
                // A missing file is not an error; it simply starts an empty list.
                if (!File.Exists(path))
                {
                    Favorites = new List<FavoriteItem>();
                    return;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(List<FavoriteItem>));
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    Favorites = (List<FavoriteItem>)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure also leaves an empty list, so the manager stays usable
                // after the error is reported.
                Favorites = new List<FavoriteItem>();
                ErrorManager.Report("FavoriteSetManager::Load()", ex);
            }
        }

        public void Save()
        {
            SaveXml(FavoritesFile);
        }
        public void SaveXml(string path)
        {
            if (Favorites == null)
                return;
            try
            {
                // The read-only flag is cleared first, because deleting or overwriting a read-only
                // file would fail.
                if (File.Exists(path))
                {
                    FileAttributes attributes = File.GetAttributes(path);
                    attributes &= ~FileAttributes.ReadOnly;
                    File.SetAttributes(path, attributes);
                    File.Delete(path);
                }
                XmlSerializer serializer = new XmlSerializer(typeof(List<FavoriteItem>));
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    serializer.Serialize(stream, Favorites);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("FavoriteSetManager::SaveXml()", ex);
            }
        }

        /// <summary>
        /// Does nothing if the same DBName, FileName and category string are already present, so
        /// the list never holds duplicate keys; it writes to disk only when save is true.
        /// </summary>
        public void AddToFavorites(ObjectSet set, bool save = false)
        {
            if (Favorites == null)
                return;
            FavoriteItem item = new FavoriteItem(set.DBName, set.FileName, CategoryExtension(set.Category));
            if (Favorites.Exists(a => a.DBName == item.DBName && a.FileName == item.FileName && a.Extension == item.Extension))
                return;
            Favorites.Insert(0, item);
            if (save)
                Save();
        }
        /// <summary>
        /// Only Armature and Accessory have their own strings; every other category is stored as
        /// "sanitary".
        /// </summary>
        private string CategoryExtension(SanitaryCategoryTypes type)
        {
            switch (type)
            {
                case SanitaryCategoryTypes.Armature: return "armature";
                case SanitaryCategoryTypes.Accessory: return "accessory";
            }
            return "sanitary";
        }

        /// <summary>
        /// Inverse of CategoryExtension; an unknown string also maps to Sanitary.
        /// </summary>
        private SanitaryCategoryTypes ExtensionCategory(string extension)
        {
            switch (extension)
            {
                case "sanitary": return SanitaryCategoryTypes.Sanitary;
                case "armature": return SanitaryCategoryTypes.Armature;
                case "accessory": return SanitaryCategoryTypes.Accessory;
            }
            return SanitaryCategoryTypes.Sanitary;
        }

        public void RemoveFromFavorites(ObjectSet set, bool save = false)
        {
            if (Favorites == null)
                return;
            string db = set.DBName;
            string file = set.FileName;
            string ext = CategoryExtension(set.Category);
            // Uses the same three-part key as AddToFavorites; since that method blocks duplicates,
            // removing the first match removes the entry.
            FavoriteItem item = Favorites.Find(a => a.DBName == db && a.FileName == file && a.Extension == ext);
            if (item == null)
                return;
            Favorites.Remove(item);
            if (save)
                Save();
        }

        public bool IsFavorite(ObjectSet set)
        {
            if (Favorites == null)
                return false;
            string db = set.DBName;
            string file = set.FileName;
            string ext = CategoryExtension(set.Category);
            return Favorites.Exists(a => a.DBName == db && a.FileName == file && a.Extension == ext);
        }

        /// <summary>
        /// Keeps list order, newest first, and skips favourites that ObjectsetsManager can no
        /// longer resolve.
        /// </summary>
        public List<ObjectSet> GetFavorites(SanitaryCategoryTypes category)
        {
            List<ObjectSet> sets = new List<ObjectSet>();
            if (Favorites == null)
                return sets;
            string ext = CategoryExtension(category);
            foreach (FavoriteItem item in Favorites)
            {
                if (item.Extension != ext)
                    continue;
                ObjectSet set = ObjectsetsManager.GetSet(item.DBName, item.FileName, category);
                if (set != null)
                    sets.Add(set);
            }
            return sets;
        }

        /// <summary>
        /// Distinct database names in first-seen order, across all categories.
        /// </summary>
        public List<string> GetBrands()
        {
            if (Favorites == null)
                return new List<string>();
            List<string> brands = new List<string>();
            foreach (FavoriteItem item in Favorites)
            {
                if (!brands.Contains(item.DBName))
                    brands.Add(item.DBName);
            }
            return brands;
        }

        /// <summary>
        /// Same as GetBrands() but only for favourites whose stored category string matches
        /// category.
        /// </summary>
        public List<string> GetBrands(SanitaryCategoryTypes category)
        {
            if (Favorites == null)
                return new List<string>();
            List<string> brands = new List<string>();
            string ext = CategoryExtension(category);
            foreach (FavoriteItem item in Favorites)
            {
                if (item.Extension != ext)
                    continue;
                if (!brands.Contains(item.DBName))
                    brands.Add(item.DBName);
            }
            return brands;
        }

        public List<FavoriteSanitarySeries> GetSeries(FavoriteSanitaryBrand brand)
        {
            List<FavoriteSanitarySeries> series = new List<FavoriteSanitarySeries>();
            return series;
        }

        /// <summary>
        /// Filters by database name only, so the category for each lookup is recovered from the
        /// stored extension string.
        /// </summary>
        public List<ObjectSet> GetFavorites(string dBShortName)
        {
            List<ObjectSet> sets = new List<ObjectSet>();
            if (Favorites == null)
                return sets;
            foreach (FavoriteItem item in Favorites)
            {
                if (item.DBName != dBShortName)
                    continue;
                ObjectSet set = ObjectsetsManager.GetSet(item.DBName, item.FileName, ExtensionCategory(item.Extension));
                if (set != null)
                    sets.Add(set);
            }
            return sets;
        }

    }

    /// <summary>
    /// Public setters and the parameterless constructor let XmlSerializer rebuild items when
    /// loading the file.
    /// </summary>
    [Serializable]
    public class FavoriteItem
    {
        public string DBName { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }

        public FavoriteItem() { }

        public FavoriteItem(string db, string file, string ext)
        {
            DBName = db;
            FileName = file;
            Extension = ext;
        }
    }
}
