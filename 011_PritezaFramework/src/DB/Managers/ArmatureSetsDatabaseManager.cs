/*
 * Presents armature sets through the generic database browsing interface as brands, series and set
 * objects. The brand list starts with a synthetic favorites entry. It is followed by each armature
 * database ID from ObjectsetsManager that SanitaryDatabaseManager resolves and that the
 * hidden-manufacturer filter keeps. Object queries branch on the brand ID: the favorites ID pulls
 * sets from a named operation, and any other ID loads the sets stored for that database. The
 * favorites database is cached in a field and dropped on a language change, so its localized name
 * is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.DB.Managers
{
    public class ArmatureSetsDatabaseManager : BaseDBManager
    {
    
        /// <summary>
        /// GetDatabaseObjects compares a brand's ID with this value to take the favorites path
        /// instead of loading stored sets.
        /// </summary>
        public const string FAVORITES_BRAND_ID = "favoritesArmatureSet_id";
        /// <summary>
        /// Cached favorites database; it stays null until FavoritesDatabase first reads it, and
        /// ChangeLanguage resets it to null.
        /// </summary>
        SaniDatabase favoritesDatabase;
        private SaniDatabase FavoritesDatabase
        {
            get
            {
                if (favoritesDatabase == null)
                {
                    string favoritesName = FrameworkStrings.FAVORITES;
                    // Both names use the localized favorites string as read at creation time; the
                    // version is a default Version, both dates are today and the other text fields
                    // are empty.
                    var favoritesInfo = new SaniDBInfo(FAVORITES_BRAND_ID, favoritesName, favoritesName, false,
                        new Version(), DateTime.Today, DateTime.Today, string.Empty, string.Empty, string.Empty);
                    favoritesDatabase = new SaniDatabase(favoritesInfo);
                }
                return favoritesDatabase;
            }
        }

        public ArmatureSetsDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.ArmatureSets,
                FrameworkStrings.ARMATURE_SETS, false, true);
        }
        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.ARMATURE_SETS);
            // Dropping the cache makes the next read rebuild the favorites database with its name
            // in the new language.
            favoritesDatabase = null;
        }
        public override List<IDatabaseBrand> GetBrands()
        {
            var result = new List<IDatabaseBrand>();
            // Favorites is always the first brand, ahead of every manufacturer.
            result.Add(new ArmatureSetDatabaseBrand(FavoritesDatabase));
            var databaseIDs = ObjectsetsManager.Instance.LoadDatabasesList("armature");
            // IDs that SanitaryDatabaseManager cannot resolve give null and are dropped before the
            // hidden-manufacturer filter runs.
            var databases = databaseIDs.Select(databaseID => SanitaryDatabaseManager.Instance.GetDatabase(databaseID))
                .Where(database => database != null).ToList();
            databases = SanitaryFilterHelper.FilterHidenManufacturers(databases);
            result.AddRange(databases.Select(database => new ArmatureSetDatabaseBrand(database)).Cast<IDatabaseBrand>().ToList());
            return result;
        }

     
        public override IDatabaseBrand GetBrand(string brandID)
        {
            // Looks only in SanitaryDatabaseManager, not in the cached favorites database; no
            // match returns null.
            var database = SanitaryDatabaseManager.Instance.GetDatabase(brandID);

            if (database != null)
            {
                return new ArmatureSetDatabaseBrand(database);
            }

            return null;
        }
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            // Null when the brand is not an ArmatureSetDatabaseBrand or its database gives no
            // series list; callers then get null, not an empty list.
            var abd = (dbBrand as ArmatureSetDatabaseBrand)?.Database.GetSeries(true);
            if (abd == null)
            {
                return null;
            }
            return abd.Select(someItem => new ArmatureSetDatabaseSeries(someItem)).Cast<IDatabaseSeries>().ToList();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            // Takes the first series whose SeriesID equals the requested ID exactly; null when
            // none matches or the brand is of another type.
            var aS = (dbBrand as ArmatureSetDatabaseBrand)?.Database.GetSeries(true)
                .Find(someItem => someItem.SeriesID == seriesID);
            if (aS != null)
            {
                return new ArmatureSetDatabaseSeries(aS);
            }
            return null;
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null)
            {
                throw new ArgumentException("databaseBrand == null");
            }
            var armaturesDatabaseBrand = databaseBrand as ArmatureSetDatabaseBrand;
            if (armaturesDatabaseBrand == null)
            {
                throw new ArgumentException();
            }
            
            // Favorites have no stored sets; the list comes from a named operation run for the
            // armature category, and entries that are not ArmatureSet are skipped.
            if (armaturesDatabaseBrand.ID == FAVORITES_BRAND_ID)
            {
                var favoritesArmatureSets = new List<IDatabaseObject>();
                var favoriteSets = (List<ObjectSet>)Get.OperationManager.Execute(
                    "List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)",
                    new object[] { SanitaryCategoryTypes.Armature });
                foreach (var someObjectSet in favoriteSets)
                {
                    var armatureSet = someObjectSet as ArmatureSet;
                    if (armatureSet != null)
                    {
                        var favoriteArmatureSet = new ArmatureSetDatabaseObject(armatureSet, null, true);
                        favoritesArmatureSets.Add(favoriteArmatureSet);
                    }
                }
                return favoritesArmatureSets;
            }

         
            var someArmatureSets = new List<ArmatureSet>();
            someArmatureSets.AddRange(ObjectsetsManager.Instance.GetSetsForDatabase<ArmatureSet>(armaturesDatabaseBrand.ID, SanitaryCategoryTypes.Armature, false));
            return someArmatureSets.Select(someArmatureSet => new ArmatureSetDatabaseObject(someArmatureSet)).Cast<IDatabaseObject>()
                .ToList();
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null)
            {
                throw new ArgumentException("databaseSeries == null");
            }
            var series = databaseSeries as ArmatureSetDatabaseSeries;
            if (series == null)
            {
                throw new ArgumentException();
            }

            var someArmatureSets = new List<ArmatureSet>();
            // Sets are loaded by the series' brand ID rather than by the series, so every series
            // of one brand returns the same sets, each tagged with the series it was requested
            // through.
            someArmatureSets.AddRange(ObjectsetsManager.Instance.GetSetsForDatabase<ArmatureSet>(series.Brand.ID, SanitaryCategoryTypes.Armature, false));
            return someArmatureSets.Select(someArmatureSet => new ArmatureSetDatabaseObject(someArmatureSet, series, false)).Cast<IDatabaseObject>().ToList();
        }
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null)
            {
                throw new ArgumentException("databaseFilters == null");
            }
            var armaturesDatabaseFilters = databaseFilters as ArmatureSetsDatabaseFilters;
            if (armaturesDatabaseFilters == null)
            {
                throw new ArgumentException();
            }

            // Series decides the branch, but DatabaseSeries is what gets passed; with no series
            // the brand overload runs, and that overload also handles favorites.
            if (armaturesDatabaseFilters.Series != null)
            {
                return GetDatabaseObjects(armaturesDatabaseFilters.DatabaseSeries);
            }
            return GetDatabaseObjects(armaturesDatabaseFilters.DatabaseBrand);
        }

}
}
