/*
 * Presents the sanitary catalogue as brands, series and object lists for the shared database
 * browser, on top of SanitaryDatabaseManager.Instance. Two synthetic brands, one for recently used
 * and one for favourite objects, are built lazily and placed in front of the real databases. Every
 * lookup recognises them by their fixed IDs and routes them to FavoriteSanitaryHelper or the
 * recent-objects operation instead of the catalogue. Real brand and series object lists are sorted
 * by the configured sort mode and kept in a single-entry cache keyed by the requesting object.
 * Filter queries go through the static GetDatabaseObjectsBase and GetSanitaryObjectsBase, which
 * apply category, type, IDM, size and search-text filters in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.DB.Managers
{
    public class SaniDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Lazily built synthetic brand for recently used objects; null until RecentSaniDatabase is
        /// first read, and reset to null on a language change.
        /// </summary>
        private SaniDatabase recentSaniDatabase;

        /// <summary>
        /// Sentinel brand ID that lookups check to keep the recent brand away from the catalogue:
        /// GetSeries gives it no series, and the filter path returns the recent list for it
        /// unfiltered.
        /// </summary>
        private const string RECENT_DATABASE_ID = "recent_id";
        /// <summary>
        /// Sentinel brand ID for the favourites brand, compared against both brand IDs and filter
        /// Database.BrandID values.
        /// </summary>
        public const string FAVORITES_BRAND_ID = "favorites_id";

        private SaniDatabase favoriteSaniDatabase;

        public SaniDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Sanitary, FrameworkStrings.SANITARY);
        }

        protected override void ChangeLanguage()
        {
            // Both synthetic databases are dropped so that their next access rebuilds them with
            // names in the new language.
            DatabaseInfo.SetName(FrameworkStrings.SANITARY);
            favoriteSaniDatabase = null;
            recentSaniDatabase = null;
        }

        private SaniDatabase RecentSaniDatabase
        {
            get
            {
                if (recentSaniDatabase == null)
                {
                    string saniRecentlyText = FrameworkStrings.RECENT;
                    // The localized text serves as both name fields; the other values are today's
                    // date, an empty Version and empty strings.
                    SaniDBInfo saniRecentlyDbInfo = new SaniDBInfo(RECENT_DATABASE_ID, saniRecentlyText, saniRecentlyText, false, new Version(), DateTime.Today, DateTime.Today, string.Empty, string.Empty, string.Empty);
                    recentSaniDatabase = new SaniDatabase(saniRecentlyDbInfo);
                }

                return recentSaniDatabase;
            }
        }

        private SaniDatabase FavoriteSaniDatabase
        {
            get
            {
                if (favoriteSaniDatabase == null)
                {
                    string saniFavoriteText = FrameworkStrings.FAVORITES;
                    // Same shape as the recent database, differing only in ID and text.
                    SaniDBInfo saniRecentlyDbInfo = new SaniDBInfo(FAVORITES_BRAND_ID, saniFavoriteText, saniFavoriteText,
                        false, new Version(), DateTime.Today, DateTime.Today, string.Empty, string.Empty, string.Empty);
                    favoriteSaniDatabase = new SaniDatabase(saniRecentlyDbInfo);
                }

                return favoriteSaniDatabase;
            }
        }

        /// <summary>
        /// The order is fixed: recent first, favourites second, then each database
        /// SanitaryDatabaseManager reports as unique, each wrapped in a new SanitaryDatabaseBrand.
        /// </summary>
        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> result = new List<IDatabaseBrand>
            {
                new SanitaryDatabaseBrand(RecentSaniDatabase),
                new SanitaryDatabaseBrand(FavoriteSaniDatabase)
            };
            List<ISanitaryDatabase> databases = SanitaryDatabaseManager.Instance.GetAllUniqueSaniDatabases();

            result.AddRange(databases.Select(database => new SanitaryDatabaseBrand(database)).Cast<IDatabaseBrand>().ToList());

            return result;
        }

        /// <summary>
        /// Resolves only through SanitaryDatabaseManager, so a null return means that manager has
        /// no database with this ID; the synthetic brands are not built here.
        /// </summary>
        public override IDatabaseBrand GetBrand(string brandID)
        {
            ISanitaryDatabase database = SanitaryDatabaseManager.Instance.GetDatabase(brandID);
            if (database == null)
            {
                return null;
            }

            return new SanitaryDatabaseBrand(database);
        }

        /// <summary>
        /// A null or non-sanitary brand and the recent brand both yield an empty list. Favourites
        /// return the helper's favourite series. Other brands list their database series (requested
        /// with true), each wrapped with false.
        /// </summary>
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            SanitaryDatabaseBrand saniBrand = dbBrand as SanitaryDatabaseBrand;
            if (saniBrand == null || saniBrand.ID == RECENT_DATABASE_ID)
            {
                return new List<IDatabaseSeries>();
            }

            if (saniBrand.ID == FAVORITES_BRAND_ID)
            {
                return FavoriteSanitaryHelper.GetFavoriteSaniSeries();
            }

            return saniBrand.Database.GetSeries(true).Select(s => new SanitaryDatabaseSeries(s, false)).Cast<IDatabaseSeries>()
                .ToList();
        }

        /// <summary>
        /// Expects a SanitaryDatabaseBrand, since the cast result is dereferenced directly.
        /// Searches the same series list the other GetSeries overload uses and returns null when no
        /// series ID matches.
        /// </summary>
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            var saniBrand = dbBrand as SanitaryDatabaseBrand;
            var saniSeries = saniBrand.Database.GetSeries(true).Find(s => s.SeriesID == seriesID);
            if (saniSeries == null)
            {
                return null;
            }

            return new SanitaryDatabaseSeries(saniSeries, false);
        }

        /// <summary>
        /// Single-entry cache. The key is the brand, series or filters object that produced the
        /// list, compared by reference with ==, so an equal but distinct object misses. The default
        /// value has a null key, which never matches because callers reject null first.
        /// </summary>
        private KeyValuePair<object, List<IDatabaseObject>> cachedObjects;

        /// <summary>
        /// Favourite brands are answered by the helper before the cache is consulted. The cache is
        /// checked before the synthetic IDs, but favourites and recent lists are never stored, so
        /// those are rebuilt on each call; only catalogue lists reach the cache.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null) throw new ArgumentException("databaseBrand == null");

            FavoriteSanitaryDatabaseBrand favSanDb = databaseBrand as FavoriteSanitaryDatabaseBrand;
            if (favSanDb != null)
            {
                return
                    FavoriteSanitaryHelper.GetFavoriteSanitaryObjectsForBrand(favSanDb);
            }

            SanitaryDatabaseBrand saniBrand = databaseBrand as SanitaryDatabaseBrand;
            if (saniBrand == null)
            {
                throw new ArgumentException();
            }

            if (cachedObjects.Key == saniBrand)
                return cachedObjects.Value;

            if (saniBrand.ID == FAVORITES_BRAND_ID)
            {
                return FavoriteSanitaryHelper.GetFavoriteSanitaryObjects();
            }

            if (saniBrand.ID == RECENT_DATABASE_ID)
                return GetRecentlyUsedSaniObjects();

            List<ISanitary> sanitaries = SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniBrand.Database);

            // A null list from the catalogue becomes an empty result and is not cached, so the
            // next call asks again.
            if (sanitaries == null)
            {
                return new List<IDatabaseObject>();
            }

            // Sorting happens in place on the catalogue list before wrapping, using the mode read
            // from the settings at call time. A later change of sort mode is not seen while the
            // cached entry stays.
            SanitaryUtil.SortSanitaryObjects(sanitaries, Get.PritezaSettings.SanitarySortedMode);
            List<IDatabaseObject> result = sanitaries.Select(san => new SanitaryDatabaseObject(san)).Cast<IDatabaseObject>()
                .ToList();

            // Replaces whatever entry was cached before, including one stored for a series or
            // filters.
            cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseBrand, result);
            return result;
        }

        /// <summary>
        /// Fetches the recent objects by executing a named operation through the operation manager.
        /// The untyped result is cast to the expected list type and each entry is wrapped.
        /// </summary>
        private static List<IDatabaseObject> GetRecentlyUsedSaniObjects()
        {
            var recentlySelectedSaniObjects =
                Get.OperationManager.Execute("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentObjects()",
                    Array.Empty<object>()) as
                    List<RecentlySelectedSanitaryObject>;

            return
                recentlySelectedSaniObjects.Select(a => new RecentlySelectedSanitaryDatabaseObject(a))
                    .Cast<IDatabaseObject>()
                    .ToList();
        }

        /// <summary>
        /// Same pattern as the brand overload: favourite series go to the helper uncached, other
        /// sanitary series are fetched, sorted and cached, and any other series type throws
        /// ArgumentException.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null) throw new ArgumentException("databaseSeries == null");

            FavoriteSanitaryDatabaseSeries favSanSeries = databaseSeries as FavoriteSanitaryDatabaseSeries;
            if (favSanSeries != null)
            {
                return
                    FavoriteSanitaryHelper.GetFavoriteSanitaryObjects(favSanSeries);
            }

            SanitaryDatabaseSeries saniSeries = databaseSeries as SanitaryDatabaseSeries;
            if (saniSeries == null)
            {
                throw new ArgumentException();
            }

            if (cachedObjects.Key == saniSeries)
                return cachedObjects.Value;

            List<ISanitary> sanitaries = SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniSeries.Series);
            SanitaryUtil.SortSanitaryObjects(sanitaries, Get.PritezaSettings.SanitarySortedMode);

            List<IDatabaseObject> result = sanitaries.Select(san => new SanitaryDatabaseObject(san)).Cast<IDatabaseObject>()
                .ToList();

            cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseSeries, result);
            return result;
        }

        /// <summary>
        /// Delegates to the static filter path and stores the result under the filters object,
        /// displacing any brand or series entry. The cache is not read here, so each call filters
        /// afresh.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null) throw new ArgumentException("databaseFilters == null");

            var database = databaseFilters as SanitaryDatabaseFilters;
            if (database == null)
            {
                throw new ArgumentException();
            }

            List<IDatabaseObject> result = GetDatabaseObjectsBase(databaseFilters);

            cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>(databaseFilters, result);
            return result;
        }

        /// <summary>
        /// Precedence is: a FavoriteBrand that is a FavoriteSanitaryDatabaseBrand, then a
        /// FavoriteSeries that is a FavoriteSanitaryDatabaseSeries, then a favourites or recent
        /// Database when no Series is set, and finally the catalogue filter. Favourites only get
        /// the category, object type and subcategory filters; size, IDM and search text are not
        /// applied to them. Recent objects get no filtering.
        /// </summary>
        public static List<IDatabaseObject> GetDatabaseObjectsBase(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null) throw new ArgumentException("databaseFilters == null");

            SanitaryDatabaseFilters saniBase = databaseFilters as SanitaryDatabaseFilters;
            if (saniBase == null)
            {
                throw new ArgumentException();
            }

            if (saniBase.FavoriteBrand != null)
            {
                var faveBrand = saniBase.FavoriteBrand as FavoriteSanitaryDatabaseBrand;
                if (faveBrand != null) 
                {
                    return ReturnFavedObjectGood(FavoriteSanitaryHelper.GetFavoriteSanitaryObjectsForBrand(faveBrand), saniBase);
                }
            }

            if (saniBase.FavoriteSeries != null)
            {
                var faveSeries = saniBase.FavoriteSeries as FavoriteSanitaryDatabaseSeries;
                if (faveSeries != null)
                {
                        return ReturnFavedObjectGood(FavoriteSanitaryHelper.GetFavoriteSanitaryObjects(faveSeries), saniBase);;
                }
            }

            //!!! WARNING !!! Please check if FavoriteBrand, FavoriteSeries information is set properly for the object search. Otherwise the code can fall into this part.
            if (saniBase.Series == null && saniBase.Database != null)
            {
                if (saniBase.Database.BrandID == FAVORITES_BRAND_ID)
                {
                    return ReturnFavedObjectGood(FavoriteSanitaryHelper.GetFavoriteSanitaryObjects(), saniBase);
                }
                if (saniBase.Database.BrandID == RECENT_DATABASE_ID)
                {
                    return GetRecentlyUsedSaniObjects();
                }
            }

            // All other cases use the catalogue filter with sorting on, wrapping each result.
            return GetSanitaryObjectsBase(saniBase).Select(san => new SanitaryDatabaseObject(san)).Cast<IDatabaseObject>().ToList();
        }

        /// <summary>
        /// Picks the source list: the series when set, otherwise the database, otherwise an empty
        /// list. It then narrows that list step by step, applying each filter only when its value
        /// is set. With sorting false, results keep their filter order, though the search grouping
        /// still applies.
        /// </summary>
        public static List<ISanitary> GetSanitaryObjectsBase(IDatabaseFilters databaseFilters, bool sorting = true)
        {
            SanitaryDatabaseFilters saniBase = databaseFilters as SanitaryDatabaseFilters;
            if (saniBase == null)
            {
                throw new ArgumentException();
            }

            List<ISanitary> sanitaries = new List<ISanitary>();

            if (saniBase.Series == null)
            {
                if (saniBase.Database != null)
                {
                    // Synthetic databases have no catalogue objects, so they yield an empty list
                    // before any filter runs.
                    if (saniBase.Database.BrandID == FAVORITES_BRAND_ID)
                    {
                        return new List<ISanitary>();
                    }
                    if (saniBase.Database.BrandID == RECENT_DATABASE_ID)
                    {
                        return new List<ISanitary>();;
                    }
                    sanitaries = SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniBase.Database);
                }
            }
            else
            {
                sanitaries = SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniBase.Series);
            }

            List<ISanitary> resultSaniObjs = new List<ISanitary>();

            // The three classification filters run in one pass; an object must pass each filter
            // that is set to be kept.
            if ((saniBase.Category != null) || (saniBase.ObjectType != null) || (saniBase.SubCategory != null))
            {
                foreach (ISanitary san in sanitaries)
                {
                    if (saniBase.Category != null)
                    {
                        // An object whose type, subcategory or category cannot be resolved gets a
                        // null category and is kept by the category filter rather than excluded.
                        SanitaryCategory category = san.GetObjectType()?.SubCategory?.Category;
                        if (category != null && saniBase.Category.Type != category.Type)
                        {
                            continue;
                        }
                    }

                    // Keeps the object only when no type filter is set or the IDs match; the
                    // subcategory check below follows the same form.
                    if (!((saniBase.ObjectType == null) || ((saniBase.ObjectType != null) && (saniBase.ObjectType.ObjectTypeID == san.GetObjectTypeID()))))
                    {
                        continue;
                    }

                    if (!((saniBase.SubCategory == null) || ((saniBase.SubCategory != null) && (saniBase.SubCategory.Type == san.GetObjectSubcategory()))))
                    {
                        continue;
                    }

                    resultSaniObjs.Add(san);
                }

                sanitaries = resultSaniObjs;
            }

            // IDM combination filtering, then the width, thickness and height ranges, each replace
            // the list with their output in this order.
            if (saniBase.IDMObjectFilter != null)
            {
                sanitaries = IDMCombinationFilters.FilterObjects(sanitaries, saniBase.IDMObjectFilter);
            }

            if (saniBase.WidthRange != null)
            {
                sanitaries = SanitaryObjectSizeRange.FilterBySize(sanitaries, saniBase.WidthRange, SanitarySizeTypes.Width);
            }

            if (saniBase.ThicknessRange != null)
            {
                sanitaries = SanitaryObjectSizeRange.FilterBySize(sanitaries, saniBase.ThicknessRange, SanitarySizeTypes.Thickness);
            }

            if (saniBase.HeightRange != null)
            {
                sanitaries = SanitaryObjectSizeRange.FilterBySize(sanitaries, saniBase.HeightRange, SanitarySizeTypes.Height);
            }

            if (!string.IsNullOrEmpty(saniBase.SearchText))
            {
                // Search is case-insensitive and splits matches into two groups. Example with the
                // text "wc": order number "WC" goes to the front of this group, description "WC
                // bowl" is appended to it, "Wall WC" later falls into the second group, and
                // "Basin" is dropped.
                List<ISanitary> exactValue = new List<ISanitary>();

                foreach (ISanitary san in sanitaries)
                {
                    if (san.OrderNumber.ToLower() == saniBase.SearchText.ToLower())
                    {
                        // Inserting at index 0 puts order-number hits first, the latest
                        // encountered first. This order only survives when sorting is off, since
                        // the sort below reorders the group.
                        exactValue.Insert(0, san);
                    }
                    else if (san.DescriptionExtended.ToLower().StartsWith(saniBase.SearchText.ToLower()))
                    {
                        exactValue.Add(san);
                    }
                }

                List<ISanitary> notExactValue = new List<ISanitary>();
                
                // A second pass collects description substring matches not already taken, so no
                // object appears twice.
                foreach (ISanitary san in sanitaries)
                {
                    if (!exactValue.Contains(san) && san.DescriptionExtended.ToLower().Contains(saniBase.SearchText.ToLower()))
                    {
                        notExactValue.Add(san);
                    }
                }

                // Each group is sorted on its own, so order-number and prefix matches always stay
                // ahead of plain substring matches.
                if (sorting)
                {
                    SanitaryUtil.SortSanitaryObjects(exactValue, Get.PritezaSettings.SanitarySortedMode);
                    SanitaryUtil.SortSanitaryObjects(notExactValue, Get.PritezaSettings.SanitarySortedMode);
                }

                // exactValue itself becomes the result list, and the second group is appended to
                // it.
                sanitaries = exactValue;
                sanitaries.AddRange(notExactValue);
            }
            else
            {
                if (sorting)
                {
                    SanitaryUtil.SortSanitaryObjects(sanitaries, Get.PritezaSettings.SanitarySortedMode);
                }
            }

            return sanitaries;
        }

        /// <summary>
        /// Applies the category, object type and subcategory filters to a favourites list.
        /// Favourite entries are checked through their stored object type ID. Other entries must be
        /// ISanitaryDatabaseObject and are checked through their sanitary object; anything else is
        /// dropped.
        /// </summary>
        private static List<IDatabaseObject> ReturnFavedObjectGood(List<IDatabaseObject> list, SanitaryDatabaseFilters filter)
        {
            List<IDatabaseObject> result = new List<IDatabaseObject>();
            foreach (IDatabaseObject source in list)
            {
                var gn = source as FavoriteSanitaryDatabaseObject;
                if (gn != null)
                {
                    uint objTypeID = gn.FavoriteSanitary.ObjectTypeID;
                    var objType = SanitaryObjectTypeManager.Instance.GetObjectType(objTypeID);
                    // An unknown object type, or one without a subcategory, yields a null
                    // subcategory type and category here.
                    var objTypeSub = objType?.SubCategory?.Type;

                    // As in the catalogue filter, an unresolved category passes the category
                    // filter.
                    SanitaryCategory objCategory = objType?.SubCategory?.Category;
                    if (objCategory != null)
                    {
                        if (filter.Category != null && filter.Category.Type != objCategory.Type)
                        {
                            continue;
                        }
                    }

                    if (!((filter.ObjectType == null) || ((filter.ObjectType != null) && (filter.ObjectType.ObjectTypeID == objTypeID))))
                    {
                        continue;
                    }

                    // When a subcategory filter is set, an unresolved type is compared against a
                    // null subcategory type here.
                    if (!((filter.SubCategory == null) || ((filter.SubCategory != null) && (filter.SubCategory.Type == objTypeSub))))
                    {
                        continue;
                    }
                    result.Add(gn);
                }
                else
                {

                    var saniObj = source as ISanitaryDatabaseObject;

                    if (saniObj != null)
                    {
                        if (filter.Category != null)
                        {
                            SanitaryCategory objCategory = saniObj.SanitaryObject.GetObjectType()?.SubCategory?.Category;
                            if (objCategory != null)
                            {
                                if (filter.Category.Type != objCategory.Type)
                                {
                                    continue;
                                }
                            }
                        }

                        if (!((filter.ObjectType == null) || ((filter.ObjectType != null) && (filter.ObjectType.ObjectTypeID == saniObj.SanitaryObject.GetObjectTypeID()))))
                        {
                            continue;
                        }

                        if (!((filter.SubCategory == null) || ((filter.SubCategory != null) && (filter.SubCategory.Type == saniObj.SanitaryObject.GetObjectSubcategory()))))
                        {
                            continue;
                        }
                        result.Add(saniObj);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resetting to the default pair leaves a null key, so the next brand or series request
        /// rebuilds its list.
        /// </summary>
        public override void ClearCachedObjects()
        {
            cachedObjects = new KeyValuePair<object, List<IDatabaseObject>>();
        }
        
        /// <summary>
        /// Static, so it notifies every subscriber of FavouritesChanged regardless of instance; it
        /// does nothing when there are no subscribers.
        /// </summary>
        public static void RefreshFavourites()
        {
            FireFavouritesChanged();
        }

        /// <summary>
        /// Static event, so subscribers stay registered independently of any manager instance.
        /// </summary>
        public static event Action FavouritesChanged;

        private static void FireFavouritesChanged()
        {
            FavouritesChanged?.Invoke();
        }
    }
}
