/*
 * Presents accessory sets to the database browsing layer as brands, series and objects. Brands are
 * a built-in favorites brand followed by the sanitary databases that ObjectsetsManager lists under
 * "accessory", minus hidden manufacturers. Series come from the wrapped sanitary database. Objects
 * come from ObjectsetsManager by brand ID, or from an operation result for the favorites brand.
 * The favorites database is built lazily and cached, and ChangeLanguage clears that cache so the
 * next access rebuilds it with the current localized name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.DB.Managers
{
    public class AccessorySetsDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// GetDatabaseObjects compares brand.ID with this value to choose the favorites path, so
        /// any brand carrying this ID is served favorites.
        /// </summary>
        public const string FAVORITES_BRAND_ID = "favoritesAccessorySet_id";

        public AccessorySetsDatabaseManager()
        {
            this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.AccessorySets, FrameworkStrings.ACCESSORY_SETS, false, true);
        }

        /// <summary>
        /// Built on first access and then cached; FrameworkStrings.FAVORITES is used for both name
        /// fields, with an empty Version, today's date twice and empty strings for the rest.
        /// </summary>
        private SaniDatabase FavoritesSaniDatabase
        {
            get
            {
                if (_favoritesSaniDatabase != null)
                    return _favoritesSaniDatabase;
                string text = FrameworkStrings.FAVORITES;
                SaniDBInfo saniDBInfo = new SaniDBInfo(FAVORITES_BRAND_ID, text, text, false, new Version(), DateTime.Today, DateTime.Today, string.Empty, string.Empty, string.Empty);
                _favoritesSaniDatabase = new SaniDatabase(saniDBInfo);
                return _favoritesSaniDatabase;
            }
        }

        /// <summary>
        /// Clearing the cache makes the next FavoritesSaniDatabase access rebuild it, so its name
        /// follows the new language just as DatabaseInfo's name does.
        /// </summary>
        protected override void ChangeLanguage()
        {
            this.DatabaseInfo.SetName(FrameworkStrings.ACCESSORY_SETS);
            _favoritesSaniDatabase = null;
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            // The favorites brand is placed first in the list.
            List<IDatabaseBrand> brands = new List<IDatabaseBrand> { new AccessorySetDatabaseBrand(FavoritesSaniDatabase) };
            // Database IDs that SanitaryDatabaseManager can't resolve give null and are dropped
            // before the hidden-manufacturer filter runs.
            List<ISanitaryDatabase> databases = ObjectsetsManager.Instance.LoadDatabasesList("accessory")
                .Select(dbID => SanitaryDatabaseManager.Instance.GetDatabase(dbID)).Where(db => db != null).ToList();
            databases = SanitaryFilterHelper.FilterHidenManufacturers(databases);
            brands.AddRange(databases.Select(database => new AccessorySetDatabaseBrand(database)).Cast<IDatabaseBrand>().ToList());

            return brands;
        }

        public override IDatabaseBrand GetBrand(string brandID)
        {
            // Only SanitaryDatabaseManager is consulted here, not the favorites branch used by
            // GetBrands; null comes back when no database is found.
            ISanitaryDatabase database = SanitaryDatabaseManager.Instance.GetDatabase(brandID);
            return database != null ? new AccessorySetDatabaseBrand(database) : null;
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            // Gives null, not an empty list, when dbBrand is null or not an
            // AccessorySetDatabaseBrand, or when the database returns no list.
            List<ISanitarySeries> series = (dbBrand as AccessorySetDatabaseBrand)?.Database.GetSeries(true);
            return series?.Select(item => new AccessorySetDatabaseSeries(item)).Cast<IDatabaseSeries>().ToList();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            // List.Find gives the first series whose ID matches, or null, which becomes a null
            // result.
            ISanitarySeries series = (dbBrand as AccessorySetDatabaseBrand)?.Database.GetSeries(true).Find(serie => serie.SeriesID == seriesID);
            return series != null ? new AccessorySetDatabaseSeries(series) : null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // A null brand and a brand of the wrong type both raise ArgumentException.
            if (databaseBrand == null)
                throw new ArgumentException("databaseBrand == null");

            AccessorySetDatabaseBrand brand = databaseBrand as AccessorySetDatabaseBrand;
            if (brand == null)
                throw new ArgumentException();

            if (brand.ID == FAVORITES_BRAND_ID)
            {
                // return favorites
                List<IDatabaseObject> result = new List<IDatabaseObject>();
                // The operation's result is cast directly to List<ObjectSet>. Entries that are not
                // AccessorySet are skipped. Each kept set is wrapped with no series and the flag
                // set to true.
                foreach (ObjectSet objectSet in (List<ObjectSet>)Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", SanitaryCategoryTypes.Accessory))
                {
                    AccessorySet asset;
                    if ((asset = objectSet as AccessorySet) != null)
                    {
                        AccessorySetDatabaseObject dbObject = new AccessorySetDatabaseObject(asset, (AccessorySetDatabaseSeries)null, true);
                        result.Add(dbObject);
                    }
                }

                return result;
            }
            else
            {
                List<AccessorySet> accessorySetsToShow = new List<AccessorySet>();
                // Sets are fetched by the brand's ID with the last argument false.
                accessorySetsToShow.AddRange(ObjectsetsManager.Instance.GetSetsForDatabase<AccessorySet>(brand.ID, SanitaryCategoryTypes.Accessory, false));

                return accessorySetsToShow.Select(accSet => new AccessorySetDatabaseObject(accSet)).Cast<IDatabaseObject>().ToList();
            }
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null)
                throw new ArgumentException("databaseSeries == null");

            AccessorySetDatabaseSeries series = databaseSeries as AccessorySetDatabaseSeries;
            if (series == null)
                throw new ArgumentException();

            List<AccessorySet> accessorySetsToShow = new List<AccessorySet>();
            // Sets are looked up by the series' brand ID, so every series of one brand yields the
            // same sets, each wrapped with that series and the flag false.
            accessorySetsToShow.AddRange(ObjectsetsManager.Instance.GetSetsForDatabase<AccessorySet>(series.Brand.ID, SanitaryCategoryTypes.Accessory, false));

            return accessorySetsToShow.Select(accSet => new AccessorySetDatabaseObject(accSet, series, false)).Cast<IDatabaseObject>().ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null)
                throw new ArgumentException("databaseFilters == null");

            AccessorySetsDatabaseFilters filters = databaseFilters as AccessorySetsDatabaseFilters;
            if (filters == null)
                throw new ArgumentException();

            // The check is on filters.Series, but filters.DatabaseSeries is what is passed. When
            // Series is null the brand overload runs, which throws if DatabaseBrand is null.
            return filters.Series != null ? GetDatabaseObjects(filters.DatabaseSeries) : GetDatabaseObjects(filters.DatabaseBrand);
        }

        /// <summary>
        /// Null until the first FavoritesSaniDatabase access and again after each ChangeLanguage.
        /// </summary>
        private SaniDatabase _favoritesSaniDatabase;
    }
}
