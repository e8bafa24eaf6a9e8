/*
 * Keeps a per-user, most-recent-first list of object sets the user picked, stored with
 * BinaryFormatter in a file named after the Windows account. The single instance loads that file
 * when it is first requested. AddToRecent moves a matching entry to the front, or inserts a new
 * one there, and then writes the whole list back through Save. Each entry records the set's
 * database name, set name, an extension string derived from its category, a brand-to-database-type
 * map of its objects and a creation time. GetOutdatedSetBrands reads only the front entry, so its
 * result depends on the order AddToRecent maintains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Sanitary
{
    public class RecentObjectSetManager
    {
        /// <summary>
        /// Serializable snapshot of an object set. The string keys used in GetObjectData and in the
        /// serialization constructor must stay identical, or files written earlier will no longer
        /// load.
        /// </summary>
        [Serializable]
        public class RecentObjectSet : ISerializable
        {
            public RecentObjectSet(ObjectSet set)
            {
                LocationDatabaseName = set.DBName;
                SetName = set.Name;
                Extenion = GetExtensionFromType(set.Category);
                DBList = new Dictionary<string, SanitaryDatabaseTypes>();

                // Only the first DatabaseType seen for each BrandID is kept; later objects of the
                // same brand are skipped, since Add would throw on a duplicate key.
                foreach (ISanitary obj in set.GetAllObjects())
                {
                    if (!DBList.ContainsKey(obj.BrandID))
                    {
                        DBList.Add(obj.BrandID, obj.DatabaseType);
                    }
                }
                // Local time of the snapshot, which GetOutdatedSetBrands compares with
                // DateTime.Now.
                Date = DateTime.Now;
            }

            public String LocationDatabaseName { get; set; }

            public String SetName { get; set; }

            public String Extenion { get; set; }

            public DateTime Date { get; set; }

            public Dictionary<string, SanitaryDatabaseTypes> DBList { get; set; }

            /// <summary>
            /// Used by the formatter during Load; each GetValue name matches a key written in
            /// GetObjectData below.
            /// </summary>
            protected RecentObjectSet(SerializationInfo info, StreamingContext context)
            {
                LocationDatabaseName = (string)info.GetValue("LocationDatabaseName", typeof(string));
                SetName = (string)info.GetValue("SetName", typeof(string));
                Extenion = (string)info.GetValue("Extenion", typeof(string));
                DBList = (Dictionary<string, SanitaryDatabaseTypes>)info.GetValue("DBList", typeof(Dictionary<string, SanitaryDatabaseTypes>));
                Date = (DateTime)info.GetValue("Date", typeof(DateTime));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("LocationDatabaseName", LocationDatabaseName);
                info.AddValue("SetName", SetName);
                info.AddValue("Extenion", Extenion);
                info.AddValue("DBList", DBList);
                info.AddValue("Date", Date);
            }
        }

        /// <summary>
        /// Created lazily by Instance and not reset afterwards.
        /// </summary>
        private static RecentObjectSetManager _instance;
        /// <summary>
        /// Index 0 is the most recently used set; Load replaces this list as a whole.
        /// </summary>
        private List<RecentObjectSet> _favoritesSet = new List<RecentObjectSet>();

        private RecentObjectSetManager()
        {
            // Because the file is read here, the first access to Instance performs disk I/O and
            // may report a load error.
            Load();
        }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        /// <value>The instance.</value>
        public static RecentObjectSetManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RecentObjectSetManager();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Gets the full path to the recent object sets file of current user.
        /// </summary>
        /// <returns>Returns the full path to the recent object sets file.</returns>
        private String GetFavoritesFileName()
        {
            string name = WindowsIdentity.GetCurrent().Name;
            string fileName = "RecentObjectSet_" + name.Replace("\\", ".") + ".dat";
            return Path.Combine(Get.PritezaSettings.UserDataPath, "Sanitary", fileName);
        }
        /// <summary>
        /// Loads the recent object sets of the user.
        /// </summary>
        public void Load()
        {
            string fileName = GetFavoritesFileName();
            // With no file yet, the list stays empty.
            if (!File.Exists(fileName)) return;

            IFormatter formatter = new BinaryFormatter();
            // The binder is set only for reading; Save writes with a plain formatter.
            formatter.Binder = new DocumentSerializationBinder();

            try
            {
                Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                List<RecentObjectSet> deserializedItems = (List<RecentObjectSet>)formatter.Deserialize(stream);
                stream.Close();

                _favoritesSet = deserializedItems;
            }
            catch (Exception ex)
            {
                // On any read or cast failure the error is reported and the current list is kept
                // unchanged.
                ErrorManager.Report("RecentObjectSetManager::Load()", ex.Message, true, true, "");
            }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers affect what Save writes.
        /// </summary>
        public List<RecentObjectSet> FavoritesSet => _favoritesSet;

        /// <summary>
        /// Saves the RecentObjects list of user.
        /// </summary>
        public void Save()
        {
            // Nothing is written while the list is null.
            if (_favoritesSet == null) return;

            string fileName = GetFavoritesFileName();
            try
            {
                if (File.Exists(fileName))
                {
                    // The read-only flag is cleared first because File.Delete fails on a read-only
                    // file.
                    File.SetAttributes(fileName, File.GetAttributes(fileName) & ~FileAttributes.ReadOnly);
                    File.Delete(fileName);
                }

                IFormatter formatter = new BinaryFormatter();
                Stream stream = new FileStream(fileName, FileMode.Create);
                formatter.Serialize(stream, FavoritesSet);
                stream.Close();

            }
            catch (Exception ex)
            {
                // Failures are only reported; the list in memory is unaffected.
                ErrorManager.Report("RecentObjectSetManager::Save()", "Error saving Favorites", ex, "", true);
            }
        }

        /// <summary>
        /// Maps a category to the Extenion string stored in each entry: Armature gives "armature",
        /// Accessory gives "accessory", and every other category falls back to "sanitary".
        /// </summary>
        public static string GetExtensionFromType(SanitaryCategoryTypes setType)
        {
            switch (setType)
            {
                case SanitaryCategoryTypes.Armature: { return "armature"; }
                case SanitaryCategoryTypes.Accessory: { return "accessory"; }
            }
            return "sanitary";
        }

        internal List<string> GetOutdatedSetBrands()
        {
            if (FavoritesSet.Count == 0)
            {
                return new List<string>();
            }
            else
            {
                List<string> outdatedIDManufatures = new List<string>();
                // Only the newest entry is inspected.
                DateTime date = FavoritesSet[0].Date;
                date = date.AddDays(14);
                // Once 14 days have passed since that entry's Date, the result is empty. For
                // example, an entry made 20 days ago gives an empty list, while one made 3 days
                // ago gives its Drametro brands.
                if (date < DateTime.Now)
                {
                    return new List<string>();

                }
                foreach (KeyValuePair<string, SanitaryDatabaseTypes> pair in (FavoritesSet[0].DBList))
                {
                    // Only brands whose objects came from the Drametro database type are
                    // collected.
                    if (pair.Value == SanitaryDatabaseTypes.Drametro)
                    {
                        outdatedIDManufatures.Add(pair.Key);
                    }
                }

                return outdatedIDManufatures;
            }



        }

        public void AddToRecent(ObjectSet lastSelectedSet)
        {
            foreach (var item in FavoritesSet)
            {
                // An existing entry counts as the same set when its database name, set name and
                // extension all match.
                if (item.LocationDatabaseName == lastSelectedSet.DBName && item.SetName == lastSelectedSet.Name && item.Extenion == GetExtensionFromType(lastSelectedSet.Category))
                {
                    FavoritesSet.Remove(item);
                    // The break is required, because removing an item inside a foreach makes the
                    // enumerator throw on its next step; at most one matching entry is removed.
                    break; 
                }
            }
            // The new snapshot goes to the front with a fresh Date and brand map. The list is not
            // trimmed here and is saved at once.
            FavoritesSet.Insert(0, new RecentObjectSet(lastSelectedSet));
            Save();
        }
    }
}
