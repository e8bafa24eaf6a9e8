/*
 * Presents the kitchen object catalogue to a database browser as brands, series and objects,
 * wrapping the sanitary databases from SanitaryDatabaseManager in Kitchen* wrapper types. A
 * synthetic recent brand is listed first, and its objects come from an operation call rather than
 * from a database. A synthetic "Custom filter" series made by GetCustomFiltersSeries switches the
 * filter query to a similarity search against the static reference object set by
 * SetCustomFilterObject or SetReferenceFilterObject. The GetDatabaseObjects overloads share one
 * cached list, keyed by the brand, series or filter object that produced it, and
 * ClearCachedObjects drops it. ChangeLanguage renames the database and discards the lazily built
 * synthetic databases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.IDM;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.DB.Managers
{
    public class KitchenDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// GetSeries, GetDatabaseObjects and the filter query compare brand IDs against this value
        /// to route requests away from the real databases.
        /// </summary>
        public const string RECENT_BRAND_ID = "recentKitchen_id";
        public const string FAVORITES_BRAND_ID = "favoritesKitchen_id";
        public static event Action FavouritesChanged;

        private IDMSanitaryDatabase _customFiltersDatabase;
        private IDMSanitaryDatabase _customFiltersDatabaseFavourites;

        /// <summary>
        /// Built on first access, with the localized "recent" text as both name and native brand
        /// name. ChangeLanguage nulls the backing field so the next access rebuilds it in the
        /// current language.
        /// </summary>
        private IDMSanitaryDatabase _recentBrand
        {
            get
            {
                if (_customFiltersDatabase == null)
                {
                    string recent = FrameworkStrings.RECENT;
                    IDMDatabaseInfo dbInfo = new IDMDatabaseInfo()
                    {
                        ID = RECENT_BRAND_ID,
                        Name = recent,
                        NativeBrandName = recent
                    };
                    _customFiltersDatabase = new IDMSanitaryDatabase(dbInfo);
                }

                return _customFiltersDatabase;
            }
        }

        private IDMSanitaryDatabase _favouritesBrand
        {
            get
            {
                if (_customFiltersDatabaseFavourites == null)
                {
                    string recent = FrameworkStrings.FAVORITES;
                    IDMDatabaseInfo dbInfo = new IDMDatabaseInfo()
                    {
                        ID = RECENT_BRAND_ID,
                        Name = recent,
                        NativeBrandName = recent
                    };
                    _customFiltersDatabaseFavourites = new IDMSanitaryDatabase(dbInfo);
                }
                return _customFiltersDatabaseFavourites;
            }
        }

        public KitchenDatabaseManager()
        {
            // The database's display name is localized here and refreshed again in ChangeLanguage.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Kitchen, FrameworkStrings.KITCHEN);
        }

        /// <summary>
        /// Gets the custom filters series, from the entered database.
        /// </summary>
        /// <param name="database">The database.</param>
        public static KitchenDatabaseSeries GetCustomFiltersSeries(ISanitaryDatabase database)
        {
            // Only IDM databases get a custom filter series; any other database yields null. The
            // series ID "Custom filter" is the marker that GetDatabaseObjects(IDatabaseFilters)
            // checks to switch to the similarity search.
            if (database is IDMSanitaryDatabase idmDatabase)
            {
                IDMSeries series = new IDMSeries
                {
                    DatabaseInfo = idmDatabase.Database,
                    ID = "Custom filter",
                    Name = FrameworkStrings.SIZE_TYPE_VARIATIONS,
                    SeriesID = "Custom filter",
                    Description = "Custom filter"
                };
                IDMSanitarySeries kitchenDatabase = new IDMSanitarySeries(series);
                return new KitchenDatabaseSeries(kitchenDatabase);
            }

            return null;
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.KITCHEN);
            // Clearing both lazy databases makes the next _recentBrand or _favouritesBrand access
            // rebuild them with names in the new language.
            _customFiltersDatabaseFavourites = null;
            _customFiltersDatabase = null;
        }

        #region Reading

        public override List<IDatabaseBrand> GetBrands()
        {
            // The recent brand always comes first, ahead of the real databases.
            List<IDatabaseBrand> databaseBrands = new List<IDatabaseBrand>
            {
                new KitchenDatabaseBrand(_recentBrand)
            };

            var databases = SanitaryDatabaseManager.Instance.GetActualIDMDatabases();
            databaseBrands.AddRange(databases.Select(database => new KitchenDatabaseBrand(database)).Cast<IDatabaseBrand>().ToList());
            return databaseBrands;
        }
        public override IDatabaseBrand GetBrand(string brandID)
        {
            var database = SanitaryDatabaseManager.Instance.GetDatabase(brandID);
            if (database == null)
            {
                return null;
            }

            return new KitchenDatabaseBrand(database);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            // Both the recent brand and any brand that is not a KitchenDatabaseBrand get an empty
            // series list rather than an exception.
            if(!(dbBrand is KitchenDatabaseBrand kitchenBrand) || kitchenBrand.ID == RECENT_BRAND_ID)
            {
                return new List<IDatabaseSeries>();
            }

            if(kitchenBrand.ID == FAVORITES_BRAND_ID)
            {
                return new List<IDatabaseSeries>();
            }

            return kitchenBrand.Database.GetSeries(true).Select(series => new KitchenDatabaseSeries(series)).Cast<IDatabaseSeries>().ToList();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            // Callers must pass a KitchenDatabaseBrand; the lookup matches on SeriesID, and the
            // first match wins.
            var series = (dbBrand as KitchenDatabaseBrand).Database.GetSeries(true).Find(a => a.SeriesID == seriesID);
            if (series == null)
            {
                return null;
            }

            return new KitchenDatabaseSeries(series);
        }

        /// <summary>
        /// A single cache entry shared by all GetDatabaseObjects overloads. The key is the brand,
        /// series or filters object used for the request and is compared by reference, because it
        /// is typed as object. The default pair has a null key, which matches no argument, since
        /// every caller has already rejected null.
        /// </summary>
        private KeyValuePair<object, List<IDatabaseObject>> _cachedObjects;
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null)
            {
                throw new ArgumentException("databaseBrand == null");
            }
            if (!(databaseBrand is KitchenDatabaseBrand kitchenBrand))
            {
                throw new ArgumentException();
            }

            // A repeated request with the same brand instance returns the same list instance
            // without querying or sorting again.
            if (_cachedObjects.Key == kitchenBrand)
            {
                return _cachedObjects.Value;
            }

            // Recent objects are fetched fresh on every call and are never stored in the cache.
            if (kitchenBrand.ID == RECENT_BRAND_ID)
            {
                return GetRecentlySelectedSanitaryObjects();
            }

            var sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(kitchenBrand.Database);
            if (sanitaryObjects == null)
            {
                return new List<IDatabaseObject>();
            }

            var idmObjectsSorting = new IDMObjectsSorting();
            // The sort result is ignored here, so the order comes from what Sort does to the
            // passed list.
            idmObjectsSorting.Sort(sanitaryObjects, databaseBrand);

            List<IDatabaseObject> result =
                sanitaryObjects.Select(sanitaryObject => new KitchenDatabaseObject(sanitaryObject, false))
                    .Cast<IDatabaseObject>().ToList();
            // This overwrites whatever the previous overload cached, so alternating between two
            // brands refetches each time.
            _cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseBrand, result);
            return result;
        }
        public static List<IDatabaseObject> GetRecentlySelectedSanitaryObjects()
        {
            // The operation result is cast to List<RecentlySelectedSanitaryObject> with 'as'. Each
            // entry is wrapped as a RecentlySelectedSanitaryDatabaseObject.
            var recentObjects = Get.OperationManager.Execute("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentKitchenObjects()");
            List<IDatabaseObject> result = (recentObjects as List<RecentlySelectedSanitaryObject>).Select(a => new RecentlySelectedSanitaryDatabaseObject(a)).Cast<IDatabaseObject>().ToList();
            return result;
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null)
            {
                throw new ArgumentException("databaseSeries == null");
            }
            if (!(databaseSeries is KitchenDatabaseSeries kitchenSeries))
            {
                throw new ArgumentException();
            }

            if (_cachedObjects.Key == kitchenSeries)
            {
                return _cachedObjects.Value;
            }

            // The returned list is used directly, and its order comes from the in-place call on
            // the next lines.
            List<ISanitary> sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(kitchenSeries.Series);
            var idmObjectsSorting = new IDMObjectsSorting();
            idmObjectsSorting.Sort(sanitaryObjects, databaseSeries);

            var result = sanitaryObjects.Select(sanitaryObject => new KitchenDatabaseObject(sanitaryObject, false)).Cast<IDatabaseObject>().ToList();
            _cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseSeries, result);
            return result;
        }

        public static void SetCustomFilterObject(RoomObject sani)
        {
            // Setting a room object also makes its sanitary object the reference for similarity
            // filtering. Passing null clears both properties.
            CustomFilterObject = sani;
            RefFilterObject = sani?.SanitaryObject;
        }
        public static void SetReferenceFilterObject(ISanitary sani)
        {
            // Changes only the reference used for similarity filtering; CustomFilterObject keeps
            // its value.
            RefFilterObject = sani;
        }

        public static RoomObject CustomFilterObject { get; private set; }
        public static ISanitary RefFilterObject { get; private set; }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null)
            {
                throw new ArgumentException("databaseFilters == null");
            }
            if (!(databaseFilters is SanitaryDatabaseFilters kitchenFilters))
            {
                throw new ArgumentException();
            }

            // The custom filter path runs only when the filter's series is the synthetic one from
            // GetCustomFiltersSeries and a reference object has been set; otherwise the normal
            // paths below apply.
            if (kitchenFilters.Series != null && kitchenFilters.Series.SeriesID == "Custom filter" && RefFilterObject != null)
            {
                var objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(kitchenFilters.Series.Database);
                var filteredObjects = new List<ISanitary>();
                foreach (var obj in objects)
                {
                    if (IDMOrderNumberParser.IsSimilarObject(RefFilterObject, obj))
                    {
                        filteredObjects.Add(obj);
                    }
                }

                // Case-insensitive ranking by order number. An exact match is inserted at the
                // front, so several exact matches end up in reverse encounter order. Prefix
                // matches follow in encounter order. Then come objects that only contain the text,
                // sorted by Width. For the search "ab": "AB" (exact), then "ABC" (prefix), then
                // "XAB" and "ZAB" (contains), narrower first.
                if (!string.IsNullOrEmpty(kitchenFilters.SearchText))
                {
                    var exactMatches = new List<ISanitary>();
                    foreach (var obj in filteredObjects)
                    {
                        if (obj.OrderNumber.ToLower() == kitchenFilters.SearchText.ToLower())
                        {
                            exactMatches.Insert(0, obj);
                        }
                        else if (obj.OrderNumber.ToLower().StartsWith(kitchenFilters.SearchText.ToLower()))
                        {
                            exactMatches.Add(obj);
                        }
                    }

                    var containingMatches = new List<ISanitary>();
                    foreach (var obj in filteredObjects)
                    {
                        // Objects already ranked as exact or prefix matches are skipped, so none
                        // appears twice.
                        if (!exactMatches.Contains(obj) && obj.OrderNumber.ToLower().Contains(kitchenFilters.SearchText.ToLower()))
                        {
                            containingMatches.Add(obj);
                        }
                    }

                    filteredObjects = exactMatches;
                    containingMatches.Sort((a, b) => a.Width.CompareTo(b.Width));
                    filteredObjects.AddRange(containingMatches);
                }
                else
                {
                    // Without search text, every similar object is ordered by Width ascending.
                    filteredObjects.Sort((a, b) => a.Width.CompareTo(b.Width));
                }

                // Custom filter results are built with the second argument true, unlike the other
                // paths. They are not cached.
                return filteredObjects.Select(a => new KitchenDatabaseObject(a, true)).Cast<IDatabaseObject>().ToList();
            }

            // The recent brand is searched in memory over the fetched recent objects, using the
            // same exact, prefix and contains ranking as above.
            if (kitchenFilters.Database != null && kitchenFilters.Database.BrandID == RECENT_BRAND_ID)
            {
                var recentObjects = GetRecentlySelectedSanitaryObjects();
                if (!string.IsNullOrEmpty(kitchenFilters.SearchText))
                {
                    var exactMatches = new List<IDatabaseObject>();
                    foreach (var recentObject in recentObjects)
                    {
                        if (recentObject.OrderNumber.ToLower() == kitchenFilters.SearchText.ToLower())
                        {
                            exactMatches.Insert(0, recentObject);
                        }
                        else if (recentObject.OrderNumber.ToLower().StartsWith(kitchenFilters.SearchText.ToLower()))
                        {
                            exactMatches.Add(recentObject);
                        }
                    }

                    var containingMatches = new List<IDatabaseObject>();
                    foreach (var recentObject in recentObjects)
                    {
                        if (!exactMatches.Contains(recentObject) && recentObject.OrderNumber.ToLower().Contains(kitchenFilters.SearchText.ToLower()))
                        {
                            containingMatches.Add(recentObject);
                        }
                    }
                    
                    // Unlike the custom filter path, contains-only matches here are ordered by
                    // order number using string.CompareTo, which compares with the current
                    // culture.
                    containingMatches.Sort((a, b) => a.OrderNumber.CompareTo(b.OrderNumber));
                    exactMatches.AddRange(containingMatches);
                    return exactMatches;
                }
                // With no search text, recent objects are returned in the order the operation
                // supplied them.
                return recentObjects;
            }

            List<ISanitary> sanitaryObjects = SaniDatabaseManager.GetSanitaryObjectsBase(databaseFilters, false);
            // Sorting is applied only without search text, so a text search keeps the order from
            // GetSanitaryObjectsBase. A null sort result leaves that order unchanged.
            if (string.IsNullOrEmpty(kitchenFilters.SearchText))
            {
                var idmObjectsSorting = new IDMObjectsSorting();
                var orderedSanitaryObjects = idmObjectsSorting.Sort(sanitaryObjects, kitchenFilters);
                if (orderedSanitaryObjects != null)
                {
                    sanitaryObjects = orderedSanitaryObjects;
                }
            }

            List<IDatabaseObject> result =
                sanitaryObjects.Select(sanitaryObject => new KitchenDatabaseObject(sanitaryObject, false))
                    .Cast<IDatabaseObject>().ToList();
            // This overload stores its result in the shared cache but never reads from it, so each
            // call queries again. The stored entry can only be hit by a later call whose key is
            // the same instance.
            _cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseFilters, result);
            return result;
        }

        public override void ClearCachedObjects()
        {
            // Resets to the default pair, whose null key matches no request, so the next call of
            // any overload rebuilds its list.
            _cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>();
        }
        #endregion
    }
}
