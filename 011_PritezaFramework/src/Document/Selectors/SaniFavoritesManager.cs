/*
 * Keeps the current user's favorite sanitary objects in memory, grouped into lists by brand ID,
 * and persists them with binary serialization. Load picks the first source it finds: the per-user
 * file, then a shared legacy file in the same folder, then an older Drametro favorites file whose
 * entries are converted one by one. Save always writes the whole dictionary back to the per-user
 * file. The add, remove and update methods edit the lists in place, and the batch versions raise
 * FavoritesCollectionChanged afterwards. The query methods walk the dictionary to build brand,
 * series and object lists, and turn favorites back into live ISanitary objects through
 * FavoriteSanitaryHelper. The dictionary starts empty, so Load should run before any query.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Sanitary;
using System.IO;
using System.Security.Principal;
using Priteza.Datamodel.Drametro.Tools;
using Priteza.Framework.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Framework.UI;
using Priteza.Datamodel.Drametro;
using Priteza.Framework.DB.Sani;

namespace Priteza.Framework.Document.Selectors
{
    public class SaniFavoritesManager
    {
        #region Fields

        /// <summary>
        /// Maps a brand ID to the favorites stored under it. AddObjectIfNotAddedBefore keeps at
        /// most one entry per database type and object ID in each list. Load(string) replaces the
        /// whole dictionary rather than merging into it.
        /// </summary>
        private Dictionary<string, List<FavoriteSanitaryObject>> favoriteSanitaryCollection = new Dictionary<string, List<FavoriteSanitaryObject>>();
        /// <summary>
        /// File name of the legacy shared favorites file. Load reads it only when no per-user file
        /// exists.
        /// </summary>
        private readonly string favoriteFileName = "SaniFavorites.dat";

        #endregion


        #region Construction

        /// <summary>
        /// Internal, so instances are only created inside this assembly. A new instance starts with
        /// an empty collection and IsLoaded set to false.
        /// </summary>
        internal SaniFavoritesManager()
        { 

        }

        #endregion


        #region Properties

        private Dictionary<string, List<FavoriteSanitaryObject>> FavoriteSanitaryCollection
        {
            get { return favoriteSanitaryCollection; }
        }

        private string GetFavoriteFile()
        { 
            string user =  WindowsIdentity.GetCurrent().Name.Replace("\\","_");
            return Get.PritezaSettings.SaniFavoritesPath + "\\SaniFavorites" + user + ".dat";
        }

        /// <summary>
        /// Becomes true once a source has been read. It stays false if Load(string) finds no file
        /// or the file cannot be deserialized.
        /// </summary>
        public bool IsLoaded
        { 
            get;
            private set;
        }

        #endregion


        #region Methods

        /// <summary>
        /// The per-user file wins. The legacy shared file is read only when there is no per-user
        /// file, and the Drametro conversion runs only when neither file exists. Data read from
        /// either legacy source reaches the per-user file only when Save is called.
        /// </summary>
        public void Load()
        {
            string path = GetFavoriteFile();
            if (!File.Exists(path))
            {
                //Old sanitary favorites
                path = Path.Combine(Get.PritezaSettings.SaniFavoritesPath, favoriteFileName);
                if (File.Exists(path))
                {
                    this.Load(path);
                }
                else
                {
                    //Old Drametro sanitary favorites
                    List<FavoriteSanitaryObject> oldObjects = LoadOldFavorites();

                    // LoadOldFavorites returns null when its file is absent. Each entry goes
                    // through AddObjectIfNotAddedBefore, so repeated objects in the old file
                    // collapse into one. No change event is raised while loading.
                    if (oldObjects != null && oldObjects.Count > 0)
                    {
                        foreach (var item in oldObjects)
                        {
                            this.AddObjectIfNotAddedBefore(item);
                        }
                    }
                    // Set even when no old favorites were found, so an empty favorites set still
                    // counts as loaded.
                    IsLoaded = true;
                }
            }
            else
            {
                this.Load(path);
            }
        }

        /// <summary>
        /// Deserializes a dictionary of brand ID to favorite lists through
        /// DocumentSerializationBinder and replaces the in-memory collection with it, so anything
        /// added earlier is discarded. A missing file is reported through ErrorManager and a
        /// SerializationException is ignored. In both cases the previous collection and IsLoaded
        /// are left as they were.
        /// </summary>
        public void Load(string path)
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DocumentSerializationBinder();
            try
            {
                Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                var loadedObject = (Dictionary<string, List<FavoriteSanitaryObject>>)formatter.Deserialize(stream);
                stream.Close();
                // Assigned only after the read and the cast have both succeeded.
                favoriteSanitaryCollection = loadedObject;
                IsLoaded = true;
            }
            catch (FileNotFoundException e)
            {
                ErrorManager.Report("SanitaryBrowserForm::LoadFavorites()", "File not found: " + path, e, "", true);
            }
            catch (SerializationException)
            {
            }
        }

        /// <summary>
        /// Converts the older Drametro favorites file into FavoriteSanitaryObject entries. The path
        /// is favorites.dat appended directly to DrametroDatabasePath, with no separator added.
        /// Returns null when the file does not exist, and an empty list when opening it throws
        /// FileNotFoundException.
        /// </summary>
        private List<FavoriteSanitaryObject> LoadOldFavorites()
        {
            string path = Get.PritezaSettings.DrametroDatabasePath + "favorites.dat";
            if (!File.Exists(path))
            {
                return null;
            }

            List<FavoriteSanitaryObject> result = new List<FavoriteSanitaryObject>();

            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DocumentSerializationBinder();
            try
            {
                Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                FavoriteObjectCollection loadedObject = (FavoriteObjectCollection)formatter.Deserialize(stream);
                stream.Close();
                foreach (FavoriteObject favoriteObject in loadedObject)
                {
                    FavoriteSanitaryObject item = null;
                    // Each old entry is first looked up in the SANI database by its short database
                    // name and ID. A match becomes a full favorite built from the found object and
                    // stamped with its database version.
                    var search = SanitaryDatabaseManager.Instance.FindCorrespondingDrametroObjectInSANIDatabase(favoriteObject.ShortDBName, favoriteObject.ID);
                    if (search != null)
                    {
                        string dbVersion = this.GetDatabaseVersion(search);
                        item = new FavoriteSanitaryObject(search, dbVersion);
                    }
                    else
                    {
                        // No match was found, so the stored Drametro fields are kept as they are
                        // and typed as a Drametro favorite without a database version.
                        item = new FavoriteSanitaryObject(Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes.Drametro, favoriteObject.ShortDBName, favoriteObject.BrandName, favoriteObject.GroupName, favoriteObject.NodeText, favoriteObject.ID, favoriteObject.Description);
                    }

                    result.Add(item);
                }
            }
            catch (FileNotFoundException e)
            {
                ErrorManager.Report("FavoriteManager::LoadOldFavorites()", "File not found: " + path, e, "", true);
            }

            return result;
        }

        public void Save()
        {
            this.Save(this.GetFavoriteFile());
        }

        /// <summary>
        /// Nothing is written when the collection is empty and no file exists yet, so an empty set
        /// never creates a file. An existing file is still overwritten with an empty dictionary, so
        /// removing the last favorite is persisted.
        /// </summary>
        public void Save(string path)
        {
            if (FavoriteSanitaryCollection.Count == 0 && !File.Exists(path))
            {
                return;
            }
            try
            {
                if (File.Exists(path))
                {
                    // Clears the read-only attribute first, because File.Delete fails on a
                    // read-only file.
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                    File.Delete(path);
                }

                // No binder is set here, because a binder only affects reading.
                IFormatter formatter = new BinaryFormatter();
                Stream s = new FileStream(path, FileMode.Create);
                formatter.Serialize(s, this.FavoriteSanitaryCollection);
                s.Close();
            }
            catch (Exception ex)
            {
                // Any exception during the delete or the write shows an error box to the user and
                // is also reported through ErrorManager.
                PritezaMessageBox.Show("Can not save Favorites", PritezaMessageBoxTypes.Error, false, null);
                ErrorManager.Report("FavoriteManager::Save()", "Error saving Favorites", ex, "", true);
            }
        }

        #endregion
        #region Event


        public event EventHandler FavoritesCollectionChanged;

        /// <summary>
        /// Raised with a null sender, so handlers cannot rely on the sender. The batch add and
        /// remove methods call it, as do RemoveSeries and RemoveBrand.
        /// Remove(FavoriteSanitaryObject), Remove(ISanitary) and UpdateFavoriteSanitaryObject do
        /// not.
        /// </summary>
        private void OnFavoritesCollectionChanged()
        {
            if (FavoritesCollectionChanged != null)
            {
                FavoritesCollectionChanged(null, EventArgs.Empty);
            }
        }
        #endregion

        #region New Favorites

        /// <summary>
        /// Collects distinct series across all brands. List.Contains uses the Equals method of
        /// FavoriteSanitarySeries, and a null Series can appear once in the result.
        /// </summary>
        public   List<FavoriteSanitarySeries> GetSaniSeries ()
        {
            List <FavoriteSanitarySeries> favSeries = new List<FavoriteSanitarySeries>();

            foreach (var item in this.FavoriteSanitaryCollection)
            {
                foreach (var fav in item.Value)
                {
                    if (!favSeries.Contains (fav.Series))
                    {
                        favSeries.Add (fav.Series);
                    }
                }
            }

            return favSeries;
        }

        /// <summary>
        /// Wraps each object with its database version and adds it unless it is already present.
        /// The change event is raised once for the whole batch, even when nothing new was added.
        /// </summary>
        public void AddToFavorites(List<ISanitary> objects)
        {
            foreach (ISanitary sanitary in objects)
            {
                string dbVersion = this.GetDatabaseVersion(sanitary);
                this.AddObjectIfNotAddedBefore(new FavoriteSanitaryObject(sanitary, dbVersion));
            }

            this.OnFavoritesCollectionChanged();
        }


        /// <summary>
        /// A List&lt;ISanitary&gt; argument binds to the overload above, so this one serves other
        /// IList implementations such as arrays.
        /// </summary>
        public void AddToFavorites(IList<ISanitary> objects)
        {
            foreach (ISanitary sanitary in objects)
            {
                string dbVersion = this.GetDatabaseVersion(sanitary);
                this.AddObjectIfNotAddedBefore(new FavoriteSanitaryObject(sanitary, dbVersion));
            }

            this.OnFavoritesCollectionChanged();
        }


        public void AddToFavorites(ISanitary sanitaryObject)
        {
            string dbVersion = this.GetDatabaseVersion(sanitaryObject);
            this.AddObjectIfNotAddedBefore(new FavoriteSanitaryObject(sanitaryObject, dbVersion));
            this.OnFavoritesCollectionChanged();
        }

        /// <summary>
        /// Returns the version of the database the object comes from. Drametro objects look up
        /// their brand in DrametroDBManager and Sani objects in SaniDBManager. The result is null
        /// when the brand's database is not registered, and an empty string for any other database
        /// type.
        /// </summary>
        private string GetDatabaseVersion(ISanitary sanitary)
        {
            if (sanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                IDrametroDB adb = DrametroDBManager.Instance[sanitary.BrandID];
                if (adb == null)
                {
                    return null;
                }
                DrametroDatabase database = new DrametroDatabase(adb);
                return database.Version;
            }
            else if (sanitary.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniManufacturerDBManager sani = SaniDBManager.Instance.GetManufacturerDBManager(sanitary.BrandID);
                if (sani == null)
                {
                    return null;
                }
                SaniDatabase database = new SaniDatabase(sani.DBInfo);
                return database.Version;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Files the favorite under its Brand.BrandID. The duplicate test compares both database
        /// type and object ID, so the same object ID from a Drametro and a Sani database under one
        /// brand ID is kept twice.
        /// </summary>
        private void AddObjectIfNotAddedBefore(FavoriteSanitaryObject favoriteSanitary)
        {
            List<FavoriteSanitaryObject> list;
            if (!this.FavoriteSanitaryCollection.ContainsKey(favoriteSanitary.Brand.BrandID))
            {
                list = new List<FavoriteSanitaryObject>();
                list.Add(favoriteSanitary);
                this.FavoriteSanitaryCollection.Add(favoriteSanitary.Brand.BrandID, list);
            }
            else
            {
                bool found = false;
                foreach (var item in this.FavoriteSanitaryCollection[favoriteSanitary.Brand.BrandID])
                {
                    if (item.DatabaseType == favoriteSanitary.DatabaseType && item.ObjectID == favoriteSanitary.ObjectID)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    this.FavoriteSanitaryCollection[favoriteSanitary.Brand.BrandID].Add(favoriteSanitary);
                }
            }
        }

        /// <summary>
        /// Searches only the list under the favorite's brand and removes the first entry with the
        /// same object ID, whatever its database type. No event is raised. The brand key stays in
        /// the dictionary when its list becomes empty; GetBrands skips empty lists.
        /// </summary>
        public void Remove(FavoriteSanitaryObject favoriteSanitary)
        {
                if (this.FavoriteSanitaryCollection.ContainsKey(favoriteSanitary.Brand.BrandID))
                {
                    FavoriteSanitaryObject fso = null;
                    foreach (var item in this.FavoriteSanitaryCollection[favoriteSanitary.Brand.BrandID])
                    {
                        if (item.ObjectID == favoriteSanitary.ObjectID)
                        {
                            fso = item;
                            break;
                        }
                    }
                    if (fso != null)
                    {
                        this.FavoriteSanitaryCollection[favoriteSanitary.Brand.BrandID].Remove(fso);
                    }
                }
        }

        /// <summary>
        /// Removes each object through the ISanitary overload and raises one change event at the
        /// end.
        /// </summary>
        public void Remove(IList<ISanitary> sanitaryObjects)
        {
            foreach (var sanitary in sanitaryObjects)
            {
                this.Remove(sanitary);
            }

            this.OnFavoritesCollectionChanged();
        }

        /// <summary>
        /// Compares entries against the string form of the object's ID. Unlike the overload that
        /// takes a favorite, this one drops the brand key when its list becomes empty.
        /// </summary>
        public void Remove(ISanitary sanitaryObject)
        {
            string brandID = sanitaryObject.BrandID;
            if (this.FavoriteSanitaryCollection.ContainsKey(brandID))
            {
                FavoriteSanitaryObject fso = null;

                foreach (var item in this.FavoriteSanitaryCollection[brandID])
                {
                    if (item.ObjectID == sanitaryObject.ObjectID.ToString())
                    {
                        fso = item;
                        break;
                    }
                }
                if (fso != null)
                {
                    this.FavoriteSanitaryCollection[brandID].Remove(fso);
                }

                if (this.FavoriteSanitaryCollection[brandID].Count == 0)
                {
                    this.FavoriteSanitaryCollection.Remove(brandID);
                }
            }
        }

        /// <summary>
        /// Gathers the matches first and removes them afterwards, because removing from a list
        /// while it is being enumerated throws. An entry matches on brand ID, database type and
        /// series ID, and favorites without a series are skipped.
        /// </summary>
        public void RemoveSeries(FavoriteSanitarySeries series)
        {
            List<FavoriteSanitaryObject> remove = new List<FavoriteSanitaryObject>();
                foreach (var item in this.FavoriteSanitaryCollection)
                {
                    foreach (var obj in item.Value)
                    {
                        if (series.Brand.BrandID == obj.Brand.BrandID && series.Brand.DatabaseType == obj.DatabaseType
                            && obj.Series != null && series.SeriesID == obj.Series.SeriesID)
                        {
                            remove.Add(obj);
                        }
                    }
                }

            foreach (var item in remove)
            {
                this.Remove(item);
            }

            this.OnFavoritesCollectionChanged();
        }

        /// <summary>
        /// Uses the same two-pass pattern as RemoveSeries. Entries whose database type differs from
        /// the brand's are kept, even when they share its brand ID.
        /// </summary>
        public void RemoveBrand(FavoriteSanitaryBrand brand)
        {
            List<FavoriteSanitaryObject> remove = new List<FavoriteSanitaryObject>();
                foreach (var item in this.FavoriteSanitaryCollection)
                {
                    foreach (var obj in item.Value)
                    {
                        if (brand.BrandID == obj.Brand.BrandID && brand.DatabaseType == obj.DatabaseType)
                        {
                            remove.Add(obj);
                        }
                    }
                }
            
            foreach (var item in remove)
            {
                this.Remove(item);
            }

            this.OnFavoritesCollectionChanged();
        }

        /// <summary>
        /// Looks only in the list under the object's brand ID and returns true at the first entry
        /// with the same ObjectID.
        /// </summary>
        public bool IsFavorite(ISanitary sanitaryObject)
        {
            if (!this.FavoriteSanitaryCollection.ContainsKey(sanitaryObject.BrandID))
            {
                return false;
            }

            foreach (var item in this.FavoriteSanitaryCollection[sanitaryObject.BrandID])
            {
                if (item.ObjectID == sanitaryObject.ObjectID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the Brand of the first entry in each non-empty list to stand for that key. The
        /// result follows the dictionary's enumeration order.
        /// </summary>
        public List<FavoriteSanitaryBrand> GetBrands()
        {
            var brands = new Dictionary<string, FavoriteSanitaryBrand>();

            foreach (var item in this.FavoriteSanitaryCollection)
            {
                if (item.Value.Count > 0)
                {
                    FavoriteSanitaryBrand brand = item.Value[0].Brand;
                    if (!brands.ContainsKey(brand.BrandID))
                    {
                        brands.Add(brand.BrandID, brand);
                    }
                }
            }

            var outBrands = new List<FavoriteSanitaryBrand>();

            foreach (FavoriteSanitaryBrand brand in brands.Values)
            {
                outBrands.Add(brand);
            }

            return outBrands;
        }

        /// <summary>
        /// Returns the distinct series under the brand's key, keyed by SeriesID; the first favorite
        /// seen for a SeriesID supplies the series object. Entries without a series are left out,
        /// and the database type is not checked.
        /// </summary>
        public List<FavoriteSanitarySeries> GetSeries(FavoriteSanitaryBrand brand)
        {
            var series = new Dictionary<string, FavoriteSanitarySeries>();

            foreach (var item in this.FavoriteSanitaryCollection)
            {
                if (item.Key == brand.BrandID)
                {
                    if (item.Value.Count > 0)
                    {
                        foreach (var obj in item.Value)
                        {
                            if (obj.Series != null && !series.ContainsKey(obj.Series.SeriesID))
                            {
                                series.Add(obj.Series.SeriesID, obj.Series);
                            }
                        }
                    }
                }
            }

            var outSeries = new List<FavoriteSanitarySeries>();

            foreach (var item in series.Values)
            {
                outSeries.Add(item);
            }

            return outSeries;
        }

        /// <summary>
        /// Turns each matching favorite into a live ISanitary through FavoriteSanitaryHelper.
        /// Favorites that resolve to null are left out, so the result can be shorter than
        /// GetFavoriteSanitaryObject(brand).
        /// </summary>
        public List<ISanitary> GetSanitaryObjects(FavoriteSanitaryBrand brand)
        {
            var outObjects = new List<ISanitary>();

            foreach (var item in this.FavoriteSanitaryCollection)
            {
                foreach (var obj in item.Value)
                {
                    if (brand.BrandID == obj.Brand.BrandID && brand.DatabaseType == obj.DatabaseType)
                    {
                        ISanitary js = FavoriteSanitaryHelper.GetSantaryObject(obj);
                        if (js != null)
                        {
                            outObjects.Add(js);
                        }
                    }
                }
            }

            return outObjects;
        }

        /// <summary>
        /// Both series overloads pass the series, brand and database type to the private overload
        /// below.
        /// </summary>
        public List<ISanitary> GetSanitaryObjects(FavoriteSanitarySeries series)
        {
            return GetSanitaryObjects(series.SeriesID, series.Brand.BrandID, series.Brand.DatabaseType);
        }

        public List<ISanitary> GetSanitaryObjects(ISanitarySeries series)
        {
            return GetSanitaryObjects(series.SeriesID, series.Database.BrandID, series.Database.DatabaseType);
        }

        /// <summary>
        /// Returns the stored favorites, not live objects, found under the series's brand key that
        /// have the same SeriesID.
        /// </summary>
        public List<FavoriteSanitaryObject> GetFavoriteSanitaryObject(FavoriteSanitarySeries series)
        {
            var outObjects = new List<FavoriteSanitaryObject>();

            if (this.favoriteSanitaryCollection.ContainsKey(series.Brand.BrandID))
            {
                foreach (var item in this.favoriteSanitaryCollection[series.Brand.BrandID])
                {
                    if (item.Series.SeriesID == series.SeriesID)
                    {
                        outObjects.Add(item);
                    }
                }
            }

            return outObjects;
        }

        /// <summary>
        /// Returns a new list holding the brand's entries, so changing the list does not change the
        /// collection. The entry objects themselves are shared.
        /// </summary>
        public List<FavoriteSanitaryObject> GetFavoriteSanitaryObject(FavoriteSanitaryBrand brand)
        {
            var outObjects = new List<FavoriteSanitaryObject>();

            if (this.favoriteSanitaryCollection.ContainsKey(brand.BrandID))
            {
                outObjects.AddRange(this.favoriteSanitaryCollection[brand.BrandID]);
            }

            return outObjects;
        }

        /// <summary>
        /// Scans every list rather than only the brand's key, matching brand ID, database type and
        /// series ID. Favorites that resolve to null are left out.
        /// </summary>
        private List<ISanitary> GetSanitaryObjects(string seriesID, string brandID, SanitaryDatabaseTypes databaseType)
        {
            var outObjects = new List<ISanitary>();
            foreach (var item in this.FavoriteSanitaryCollection)
            {
                foreach (var obj in item.Value)
                {
                    if (brandID == obj.Brand.BrandID && databaseType == obj.DatabaseType && obj.Series != null && seriesID == obj.Series.SeriesID)
                    {
                        ISanitary js = FavoriteSanitaryHelper.GetSantaryObject(obj);
                        if (js != null)
                        {
                            outObjects.Add(js);
                        }
                    }
                }
            }

            return outObjects;
        }

        /// <summary>
        /// Uses the same dispatch as GetDatabaseVersion but returns the database object. Returns
        /// null for an unregistered brand or any other database type.
        /// </summary>
        public ISanitaryDatabase GetSanitaryDatabase(FavoriteSanitaryBrand brand)
        {
            if (brand.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                IDrametroDB adb = DrametroDBManager.Instance[brand.BrandID];
                if (adb == null)
                {
                    return null;
                }
                return new DrametroDatabase(adb);
            }
            else if (brand.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniManufacturerDBManager sani = SaniDBManager.Instance.GetManufacturerDBManager(brand.BrandID);
                if (sani == null)
                {
                    return null;
                }
                return new SaniDatabase(sani.DBInfo);
            }

            return null;
        }

        /// <summary>
        /// Returns a flat copy of all favorites, in the dictionary's enumeration order.
        /// </summary>
        public List<FavoriteSanitaryObject> GetSanitaryObjects()
        {
            List<FavoriteSanitaryObject> objects = new List<FavoriteSanitaryObject>();

            foreach (var item in this.favoriteSanitaryCollection)
            {
                objects.AddRange (item.Value);
            }
        
            return objects;
        }

        /// <summary>
        /// Replaces the stored favorite with a new one built from the object's current state and
        /// database version. It is inserted at the old index, so the list keeps its order. Does
        /// nothing when the object is not a favorite, and raises no event.
        /// </summary>
        public void UpdateFavoriteSanitaryObject (ISanitary sani)
        {
            string brandID = sani.BrandID;
            if (this.FavoriteSanitaryCollection.ContainsKey(brandID))
            {
                FavoriteSanitaryObject fso = null;

                foreach (var item in this.FavoriteSanitaryCollection[brandID])
                {
                    if (item.ObjectID == sani.ObjectID.ToString())
                    {
                        fso = item;
                        break;
                    }
                }
                if (fso != null)
                {
                    int index = this.FavoriteSanitaryCollection[brandID].IndexOf(fso);
                    this.FavoriteSanitaryCollection[brandID].Remove(fso);
                    FavoriteSanitaryObject obj = new FavoriteSanitaryObject(sani, GetDatabaseVersion(sani));
                    this.FavoriteSanitaryCollection[brandID].Insert(index, obj);
                }
            }
        
        }
    
    #endregion
    }
}
