/*
 * Exposes armature items from the sanitary database as brands, series and objects, keeping only
 * content whose subcategory is among ArmatureSet's supported types. Brands wrap sanitary
 * databases, and series wrap their series, kept only when they hold at least one supported object.
 * Objects are sanitary objects wrapped for the browser. The brand list is built once and cached,
 * while the other lookups query SanitaryDatabaseManager.Instance on each call.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using System.Linq;

namespace Priteza.Framework.DB.Managers
{
    public class ArmatureDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Filled on the first GetBrands call and not cleared anywhere in this class, so later
        /// calls return the same list instance; GetBrand bypasses it.
        /// </summary>
        private List<IDatabaseBrand> _brands;

        public ArmatureDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Armature, FrameworkStrings.ARMATURE);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.ARMATURE);
        }

        #region Database

        public override List<IDatabaseBrand> GetBrands()
        {
            if (_brands != null)
            {
                return _brands;
            }
            var dbs = new List<ISanitaryDatabase>();
            // The supported types are passed to the manager, and the databases it returns are
            // wrapped without further checks here.
            var wastewaterDb = SanitaryDatabaseManager.Instance.GetDatabases(ArmatureSet.GetSupportedTypes());
            dbs.AddRange(wastewaterDb);

            _brands = new List<IDatabaseBrand>();
            foreach (var item in dbs)
            {
                _brands.Add(new ArmatureDatabaseBrand(item));
            }
            return _brands;
        }

        public override IDatabaseBrand GetBrand(string brandID)
        {
            // The database is looked up live by ID and rejected when it holds no supported object;
            // that check loads all of its objects.
            var db = SanitaryDatabaseManager.Instance.GetDatabase(brandID);
            if (db is null || !IsSupportedDatabase(db))
            {
                return null;
            }

            return new ArmatureDatabaseBrand(db);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            var brand = dbBrand as ArmatureDatabaseBrand;
            if (brand is null)
            {
                return null;
            }
            // Each series is kept only if it holds a supported object, which costs one object
            // query per series.
            var series = brand.Database.GetSeries();
            var wastewaterSeries = new List<IDatabaseSeries>();
            foreach (var item in series)
            {
                if (IsSupportedSeries(item))
                {
                    wastewaterSeries.Add(new ArmatureDatabaseSeries(item));
                }
            }
            return wastewaterSeries;
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            var brand = dbBrand as ArmatureDatabaseBrand;
            // A brand of another type makes the Find short-circuit to null, so the method returns
            // null; the SeriesID comparison is case-sensitive.
            var series = brand?.Database.GetSeries().Find(x => x.SeriesID == seriesID && IsSupportedSeries(x));
            if(series != null)
            {
                return new ArmatureDatabaseSeries(series);
            }
            return null;
        }

        #endregion

        #region IOProjectProcess

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand is null)
            {
                // A null argument and a brand of the wrong type both throw ArgumentException,
                // whereas GetSeries returns null for a wrong type.
                throw new ArgumentException("databaseBrand == null");
            }
            var brand = databaseBrand as ArmatureDatabaseBrand;
            if (brand is null)
            {
                throw new ArgumentException();
            }
            var objects = new List<ISanitary>();
            var types = ArmatureSet.GetSupportedTypes();
            // Objects are queried once per supported type and concatenated in the order the types
            // are returned.
            foreach (var type in types)
            {
                objects.AddRange(SanitaryDatabaseManager.Instance.GetSanitaryObjects(brand.Database, type));
            }
            
            return objects?.Select(a => new SanitaryDatabaseObject(a)).Cast<IDatabaseObject>().ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries is null)
            {
                throw new ArgumentException("databaseSeries == null");
            }
            var series = databaseSeries as ArmatureDatabaseSeries;
            if (series is null)
            {
                throw new ArgumentException();
            }
            // A series query returns every object in the series, so the supported subcategories
            // are filtered here.
            var sanitaryObjects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(series.Series);
            var types = ArmatureSet.GetSupportedTypes();
            return sanitaryObjects.Where(x => types.Contains(x.GetObjectSubcategory())).Select(a => new SanitaryDatabaseObject(a)).Cast<IDatabaseObject>().ToList();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // This runs the shared filtered search, keeps only sanitary objects of a supported
            // subcategory, and wraps them as ArmatureDatabaseObject, unlike the other overloads,
            // which use SanitaryDatabaseObject.
            var objects = SaniDatabaseManager.GetDatabaseObjectsBase(databaseFilters);
            var types = ArmatureSet.GetSupportedTypes();
            var result = new List<IDatabaseObject>();
            foreach (var obj in objects)
            {
                if (obj is ISanitaryDatabaseObject sanObject)
                {
                    if (types.Contains(sanObject.SanitaryObject.GetObjectSubcategory()))
                    {
                        result.Add(new ArmatureDatabaseObject(sanObject.SanitaryObject));
                    }
                }
            }
            return result;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true if any object in the database has a supported subcategory; Any stops at the
        /// first match, but the whole object list is fetched first.
        /// </summary>
        private bool IsSupportedDatabase(ISanitaryDatabase db)
        {
            var objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(db);
            var types = ArmatureSet.GetSupportedTypes();
            return objects.Select(a => a.GetObjectSubcategory()).Any(a => types.Contains(a));
        }

        /// <summary>
        /// Same test as IsSupportedDatabase, applied to one series' objects.
        /// </summary>
        private bool IsSupportedSeries(ISanitarySeries series)
        {
            var objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(series);
            var types = ArmatureSet.GetSupportedTypes();
            return objects.Any(a => types.Contains(a.GetObjectSubcategory()));
        }
        #endregion
    }
}
