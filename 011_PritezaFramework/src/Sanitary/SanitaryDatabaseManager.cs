/*
 * Gives one entry point over three kinds of sanitary catalogue, Sani, Drametro and IDM, for
 * listing catalogues, listing and re-finding objects, and reading or writing prices and EAN codes.
 * A single lazily created instance is reached through Instance, and its methods delegate to the
 * singleton managers of each catalogue kind, wrapping what they return in the shared
 * ISanitaryDatabase and ISanitary types. Listing methods join the kinds in a fixed order, can skip
 * Drametro catalogues that have a Sani import, and pass results through SanitaryFilterHelper to
 * drop hidden brands or excluded series. Object queries dispatch on DatabaseType, or on the
 * concrete class of a series, group, product line or product type. Drametro objects built by the
 * listing paths get price data through GetDrametroObjectData before they are wrapped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Price;
using Priteza.Framework.DB.Sani;

namespace Priteza.Framework.Sanitary
{
    /// <summary>
    /// Class for comfortable access to active databases of sanitary manufacturers
    /// </summary>
    public class SanitaryDatabaseManager
    {
        #region Static Data

        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance creates the
        /// manager. The class holds no other instance state, so every method works from the shared
        /// catalogue managers.
        /// </summary>
        private static SanitaryDatabaseManager ger;
        /// <summary>
        /// Brand id of the aperture catalogue. RemoveApertureDatabase compares it ignoring case, so
        /// any casing of this id matches.
        /// </summary>
        private const string APERTURES_DATABASE_ID = "Priteza apertures";

        #endregion Static Data

        #region Constructors

        /// <summary>
        /// default constructor
        /// Sei einfach ein SanitaryDatabaseManager
        /// </summary>
        private SanitaryDatabaseManager() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Access to instance of database manager.
        /// </summary>
        public static SanitaryDatabaseManager Instance
        {
            get
            {
                // The instance is created on first access and then reused, so all callers share
                // one manager object.
                if (ger == null)
                {
                    ger = new SanitaryDatabaseManager();
                }

                return ger;
            }
        }

        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Get list of all sanitary databases
        /// </summary>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetAllDatabases()
        {
            // Lists Sani, then Drametro, then IDM catalogues, in that order. Drametro catalogues are kept
            // even when they were imported into Sani, and IDM catalogues go through the kitchen
            // licence check. Aperture and hidden-brand filtering are not applied here.
            List<ISanitaryDatabase> dbSanitaryConstructorDatas = new List<ISanitaryDatabase>();

            dbSanitaryConstructorDatas.AddRange(GetSaniDatabases());
            dbSanitaryConstructorDatas.AddRange(GetDrametroDatabases(false));
            dbSanitaryConstructorDatas.AddRange(GetIDMDatabases());

            return dbSanitaryConstructorDatas;
        }

        /// <summary>
        /// Получить все уникальные базы данных сантехники
        /// </summary>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetAllUniqueDatabases(bool checkActivation = true)
        {
            // Same order as GetAllDatabases, but Drametro catalogues already imported into a Sani
            // catalogue are skipped, so each manufacturer appears once. The aperture catalogue is
            // then removed.
            List<ISanitaryDatabase> dbSanitaryConstructorDatas = new List<ISanitaryDatabase>();
            dbSanitaryConstructorDatas.AddRange(GetSaniDatabases());
            dbSanitaryConstructorDatas.AddRange(GetDrametroDatabases(true));
            // checkActivation is passed on as the IDM licence flag. With false, every IDM
            // catalogue is listed regardless of the kitchen module allowance.
            dbSanitaryConstructorDatas.AddRange(GetIDMDatabases(checkActivation));

            // Removal happens after the three sources are merged, so an aperture catalogue from
            // any source is caught, but only the first match is removed.
            this.RemoveApertureDatabase(dbSanitaryConstructorDatas);

            return dbSanitaryConstructorDatas;
        }

        /// <summary>
        /// Sani and Drametro catalogues only, with duplicates and the aperture catalogue removed, and
        /// hidden brands filtered out. IDM catalogues are never included.
        /// </summary>
        public List<ISanitaryDatabase> GetAllUniqueSaniDatabases()
        {
            List<ISanitaryDatabase> dbSanitaryConstructorDatas = new List<ISanitaryDatabase>();
            dbSanitaryConstructorDatas.AddRange(GetSaniDatabases());
            dbSanitaryConstructorDatas.AddRange(GetDrametroDatabases(true));

            this.RemoveApertureDatabase(dbSanitaryConstructorDatas);
            // Hidden brands are dropped last, after the aperture catalogue has already left the
            // list.
            return SanitaryFilterHelper.FilterHidenManufacturers(dbSanitaryConstructorDatas);
        }

        /// <summary>
        /// Combines GetAllUniqueDatabases, with the IDM licence check on and the aperture catalogue
        /// removed, with the hidden-brand filter. It gives the catalogue list as a user would see
        /// it.
        /// </summary>
        public List<ISanitaryDatabase> GetActualDatabases()
        {
            return SanitaryFilterHelper.FilterHidenManufacturers(GetAllUniqueDatabases());
        }

        /// <summary>
        /// IDM catalogues only, with the kitchen licence check applied by the default argument and
        /// hidden brands then removed.
        /// </summary>
        public List<ISanitaryDatabase> GetActualIDMDatabases()
        {
            return SanitaryFilterHelper.FilterHidenManufacturers(GetIDMDatabases());
        }

        /// <summary>
        /// Static pass-through, so callers can read the hidden brand ids without going through
        /// Instance.
        /// </summary>
        public static List<string> GetIDsHidenManufactures()
        {
            return SanitaryFilterHelper.GetIDsHidenManufactures();
        }

        /// <summary>
        /// Removes at most one catalogue whose BrandID equals the aperture id, ignoring case.
        /// </summary>
        private void RemoveApertureDatabase(List<ISanitaryDatabase> databases)
        {

            // Returning straight after Remove is what lets the list be changed inside its own
            // foreach. Another step of the enumerator after a Remove would throw, because the list
            // was modified during enumeration.
            foreach (ISanitaryDatabase database in databases)
            {
                if (string.Compare(database.BrandID, APERTURES_DATABASE_ID, true) == 0)
                {
                    databases.Remove(database);
                    return;
                }
            }
        }

        /// <summary>
        /// Get database with given brand id
        /// 
        /// </summary>
        /// <param name="brandID"></param>
        /// <returns></returns>
        public ISanitaryDatabase GetDatabase(string brandID)
        {
            // Brand ids are upper-cased with the invariant culture before every lookup. Sani takes
            // precedence over Drametro, and Drametro over IDM, when an id exists in more than one. Null or
            // unknown ids return null.
            if (SaniDBManager.Instance.ContainsDB(brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
            {
                // The id is upper-cased again here, so the manager lookup uses the same key that
                // ContainsDB just matched.
                return new SaniDatabase(SaniDBManager.Instance.GetManufacturerDBManager(brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).DBInfo);
            }
            else if (Priteza.Datamodel.Drametro.DrametroDBManager.Instance.ContainsDB(brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
            {
                // The Drametro manager is indexed directly with the upper-cased id, which
                // ContainsDB has just confirmed is present.
                return new DrametroDatabase(Priteza.Datamodel.Drametro.DrametroDBManager.Instance[brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)]);
            }
            else if (IDMDbManager.Instance.ContainsDB(brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
            {
                // The IDM manager supplies its info through DatabseInfo, which is then wrapped as
                // an IDMSanitaryDatabase.
                return new IDMSanitaryDatabase(IDMDbManager.Instance.GetManufacturerDBManager(brandID?.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).DatabseInfo);
            }

            return null;
        }

        /// <summary>
        /// Get list of all Drametro sanitary databases
        /// </summary>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetDrametroDatabases(bool skipIfExistSaniAnalog = false)
        {
            // With skipIfExistSaniAnalog set, an Drametro catalogue whose ShortName is listed in
            // OriginalDrametroIDs is left out, because its content is served by the matching Sani
            // catalogue instead.
            List<ISanitaryDatabase> dbSanitaryConstructorDatas = new List<ISanitaryDatabase>();
            // Enumerates the Drametro manager itself, which yields each registered Drametro
            // catalogue in its own order.
            foreach (IDrametroDB drametroDb in Priteza.Datamodel.Drametro.DrametroDBManager.Instance)
            {
                // OriginalDrametroIDs is matched against ShortName, case as stored. A Drametro
                // catalogue whose ShortName differs only in case from the recorded id is still
                // listed.
                if (skipIfExistSaniAnalog && SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroDb.ShortName))
                {
                    continue;
                }
                
                DrametroDatabase database = new DrametroDatabase(drametroDb);
                dbSanitaryConstructorDatas.Add(database);
            }

            return dbSanitaryConstructorDatas;
        }

        /// <summary>
        /// Get list of all Sani sanitary databases
        /// </summary>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetSaniDatabases()
        {
            List<ISanitaryDatabase> saniDatabases = new List<ISanitaryDatabase>();
            // The Sani catalogue order is the order the Sani manager returns.
            foreach (SaniManufacturerDBManager manufacturerDBManager in SaniDBManager.Instance.GetManufacturersDBManagers())
            {
                // The display name of the custom catalogue is overwritten on the shared DBInfo
                // object, not on a copy. The new name therefore persists for every later user of
                // that DBInfo, and is written again on every call.
                if (manufacturerDBManager.DBInfo.BrandID.ToUpperInvariant() == SaniDBInfo.CUSTOM_DATABASE_ID.ToUpperInvariant())
                {
                    // The display name becomes a dot followed by the localised custom-objects
                    // label.
                    manufacturerDBManager.DBInfo.BrandName = "." + FrameworkStrings.CUSTOM_OBJECTS;
                }

                // The customer check runs once per catalogue. When it passes, the two brand ids
                // below get one fixed shared display name, again written on the shared DBInfo.
                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                {
                    if (manufacturerDBManager.DBInfo.BrandID.ToUpperInvariant() == "BRAVEREX" || manufacturerDBManager.DBInfo.BrandID.ToUpperInvariant() == "WELRIREL")
                    {
                        manufacturerDBManager.DBInfo.BrandName = "Сантехника";
                    }
                }
               
                SaniDatabase saniDatabase = new SaniDatabase(manufacturerDBManager.DBInfo);
                saniDatabases.Add(saniDatabase);
            }

            return saniDatabases;
        }

        /// <summary>
        /// Get list of all IDM sanitary databases
        /// </summary>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetIDMDatabases(bool checkKitchenModuleActivation = true)
        {
            // Builds the IDM list under a licence rule. The basic kitchen catalogue is free, and
            // the other catalogues are admitted in manager order until allowedKitchenDBCount of
            // them have been taken.
            List<ISanitaryDatabase> dbSanitaryConstructorDatas = new List<ISanitaryDatabase>();
            List<IDMManufacturerDBManager> idmManufacturersDBManagers = IDMDbManager.Instance.GetManufacturersDBManagers();
            // Both values start as "nothing allowed". If none of the branches below change them,
            // only the basic kitchen catalogue gets through the loop's check.
            int allowedKitchenDBCount = 0;
            bool isKitchenActivated = false;

            if (checkKitchenModuleActivation)
            {
                // The add-on manager is asked about activation only if some catalogue other than
                // the basic kitchen one is present. With just the basic catalogue, or none, no
                // licence query is made.
                bool containsOnlyKitchenBasicDB = idmManufacturersDBManagers.Count == 1 && IDMDbManager.Instance.GetManufacturerDBManager("PriteZa_Kitchen_Basic") != null;
                if (idmManufacturersDBManagers.Count > 0 && !containsOnlyKitchenBasicDB)//есть доп. базы данных
                {
                    // Activation decides where the allowance comes from. An activated module reads
                    // its count from the add-on manager, and an unactivated one falls back to the
                    // time-limited branch below.
                    isKitchenActivated = AddOn.AddOnsManager.IsKitchenModuleActivated();
                    if (!isKitchenActivated)
                    {
                        // Until a fixed cut-off date an unactivated install still gets a small
                        // fixed allowance. After that date allowedKitchenDBCount stays 0, and only
                        // the basic catalogue remains.
                        if (DateTime.Now <= new DateTime(2026, 1, 1))
                        {
                            allowedKitchenDBCount = 5;
                        }
                    }
                    else
                    {
                        // For an activated module the allowance is whatever count the add-on
                        // manager reports for this licence.
                        allowedKitchenDBCount = AddOn.AddOnsManager.GetAmountAllowedKitchenDatabases();
                    }
                }

                // An integration-tool build without activation is treated as activated, and the
                // cap is raised so high that it does not limit in practice.
                if (!isKitchenActivated && ProductVersionInfo.IsKitchenIntegrationTool())
                {
                    isKitchenActivated = true;
                    allowedKitchenDBCount = 1000;
                }
            }
            // The customer override runs even when checkKitchenModuleActivation is false. It only
            // has an effect inside the loop, though, and the loop reads these values only when the
            // check is on.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsNORRINO())
            {
                isKitchenActivated = true;
                allowedKitchenDBCount = 10;

            }
            // idx counts the catalogues already admitted that are not the basic kitchen catalogue.
            // It is compared with allowedKitchenDBCount before each admission.
            int idx = 0;
            foreach (IDMManufacturerDBManager manufacturerDBManager in idmManufacturersDBManagers)
            {
                // The basic kitchen catalogue is matched by lower-casing both sides, so it
                // bypasses the cap and never uses up a slot. Example with an allowance of 2 and
                // managers [A, Basic, B, C]: A passes (idx 0→1), Basic passes (idx stays 1), B
                // passes (idx 1→2), and C is skipped because idx 2 >= 2. The result is A, Basic,
                // B.
                if (checkKitchenModuleActivation && manufacturerDBManager?.DatabaseID?.ToLower() != "PriteZa_Kitchen_Basic".ToLower())
                {
                    if (!isKitchenActivated || idx >= allowedKitchenDBCount)
                        continue;
                }

                IDMSanitaryDatabase dbSanitaryConstructorData = new IDMSanitaryDatabase(manufacturerDBManager.DatabseInfo);
                dbSanitaryConstructorDatas.Add(dbSanitaryConstructorData);
                // Without the check (checkKitchenModuleActivation false) idx still counts up, but
                // nothing reads it, so every catalogue is added.
                if (manufacturerDBManager?.DatabaseID?.ToLower() != "PriteZa_Kitchen_Basic".ToLower())
                {
                    idx++;
                }
            }

            return dbSanitaryConstructorDatas;
        }

        /// <summary>
        /// Get list of all sanitary databases, which contain sanitary objects of given subcategory type
        /// </summary>
        /// <param name="subCategoryType"></param>
        /// <returns></returns>
        public List<ISanitaryDatabase> GetDatabases(SanitarySubCategoryTypes subCategoryType, CancelEventArgs e = null)
        {
            // Resolves the subcategory once. Each Sani manager then tests for objects of its
            // types, and the Drametro manager returns the matching Drametro catalogues.
            SanitarySubCategory subCategory = SanitaryObjectTypeManager.Instance.GetSubcategory(subCategoryType);

            List<ISanitaryDatabase> databases = new List<ISanitaryDatabase>();
            foreach (SaniManufacturerDBManager manufacturerDBManager in SaniDBManager.Instance.GetManufacturersDBManagers())
            {
                // On cancellation the method returns null, not a partial list, so callers that
                // pass CancelEventArgs must handle a null result.
                if (e != null && e.Cancel) return null;
                if (manufacturerDBManager.HasObjectsOfTypeIDs(subCategory))
                {
                    SaniDatabase database = new SaniDatabase(manufacturerDBManager.DBInfo);
                    databases.Add(database);
                }
            }

            // The Drametro side is queried through a static manager method, not by testing each
            // catalogue here.
            foreach (IDrametroDB drametroManufacturer in DrametroDBManager.GetDatabasesBySubCategoryType(subCategory))
            {
                if (e != null && e.Cancel) return null;

                // Skips Drametro catalogues already covered by an imported Sani catalogue, so the
                // manufacturer is not listed twice.
                if (SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroManufacturer.ShortName))
                {
                    continue;
                }

                DrametroDatabase database = new DrametroDatabase(drametroManufacturer);
                databases.Add(database);
            }

            // Hidden brands are dropped once, after both sources are merged.
            databases = SanitaryFilterHelper.FilterHidenManufacturers(databases);
            return databases;
        }

        /// <summary>
        /// Same as the single-subcategory overload, but matches on a flat list of object type ids
        /// and offers no cancellation.
        /// </summary>
        public List<ISanitaryDatabase> GetDatabases(List<SanitarySubCategoryTypes> subCategoryTypes)
        {
            // Object type ids from all requested subcategories are concatenated. If two
            // subcategories share a type, its id appears twice, and the matching calls receive the
            // duplicates as they are.
            List<uint> subCategoryObjectIDs = new List<uint>();
            foreach (SanitarySubCategoryTypes subCategoryType in subCategoryTypes)
            {
                SanitarySubCategory subCategory = SanitaryObjectTypeManager.Instance.GetSubcategory(subCategoryType);
                subCategoryObjectIDs.AddRange(subCategory.ObjectTypes.Select(o => o.ObjectTypeID).ToList());
            }

            List<ISanitaryDatabase> databases = new List<ISanitaryDatabase>();
            foreach (SaniManufacturerDBManager manufacturerDBManager in SaniDBManager.Instance.GetManufacturersDBManagers())
            {
                if (manufacturerDBManager.HasObjectsOfTypeIDs(subCategoryObjectIDs))
                {
                    SaniDatabase database = new SaniDatabase(manufacturerDBManager.DBInfo);
                    databases.Add(database);
                }
            }

            // Drametro catalogues are picked by the same flat id list, and those with a Sani
            // import are again skipped.
            foreach (IDrametroDB drametroManufacturer in DrametroDBManager.GetDatabasesBySubCategoryType(subCategoryObjectIDs))
            {
                if (SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroManufacturer.ShortName))
                {
                    continue;
                }

                DrametroDatabase database = new DrametroDatabase(drametroManufacturer);
                databases.Add(database);
            }

            databases = SanitaryFilterHelper.FilterHidenManufacturers(databases);
            return databases;
        }

        /// <summary>
        /// Данные для формирования фильтра
        /// </summary>
        /// <returns></returns>
        public List<SanitarySubCategory> GetAllSubCutegories()
        {
            // Collects the distinct object types across all catalogues into one bag. Contains here
            // is the LINQ linear search with default equality, so two type objects count as
            // duplicates only when they compare equal.
            ConcurrentBag<SanitaryObjectType> objectTypes = new ConcurrentBag<SanitaryObjectType>();
            List<SanitarySubCategory> sanitarySubCategorys = new List<SanitarySubCategory>();

            // Sani catalogues are scanned first, one after the other, through their manager's
            // object type list.
            foreach (SaniManufacturerDBManager sanitaryManufacturerDbManager in SaniDBManager.Instance.GetManufacturersDBManagers())
            {
                foreach (SanitaryObjectType sanitaryObjectType in sanitaryManufacturerDbManager.GetObjectTypes())
                {
                    if (!objectTypes.Contains(sanitaryObjectType))
                    {
                        objectTypes.Add(sanitaryObjectType);
                    }
                }
            }
            // A degree of parallelism of 1 makes Parallel.ForEach process one Drametro catalogue at a
            // time. That keeps the Contains-then-Add check on the bag from racing. Raising j would
            // allow duplicate object types to be added.
            int j = 1;
            // The Drametro catalogues are copied into a list first, so that Parallel.ForEach
            // receives a plain materialised sequence.
            List<IDrametroDB> drametroDatabases = new List<IDrametroDB>();
            foreach (IDrametroDB closableDrametroDatabase in Priteza.Datamodel.Drametro.DrametroDBManager.Instance)
            {
                drametroDatabases.Add(closableDrametroDatabase);
            }
            Parallel.ForEach(drametroDatabases, new ParallelOptions() { MaxDegreeOfParallelism = j },
                    (drametroDb) =>
                    {
                        // Each Drametro catalogue reports only object type ids. A null id list
                        // means the catalogue adds nothing.
                        var objTypesId = drametroDb.GetObjectTypeIds();
                        if (objTypesId != null)
                        {
                            foreach (var objTypeId in objTypesId)
                            {
                                // Each id is turned into the shared SanitaryObjectType, so the
                                // Contains test compares it with the instances already collected
                                // from Sani.
                                var objType = SanitaryObjectTypeManager.Instance.GetObjectType(objTypeId);
                                if (!objectTypes.Contains(objType))
                                {
                                    objectTypes.Add(objType);
                                }
                            }
                        }
                    });

            // Subcategories are deduplicated with List.Contains. Their order follows the bag's
            // enumeration order, and ConcurrentBag does not guarantee insertion order.
            foreach (SanitaryObjectType objectType in objectTypes)
            {
                if (!(sanitarySubCategorys.Contains(objectType.SubCategory)))
                {
                    sanitarySubCategorys.Add(objectType.SubCategory);
                }
            }

            return sanitarySubCategorys;
        }

        /// <summary>
        /// Get list of sanitary objects of given sanitary database
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitaryDatabase database)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            // A null catalogue gives an empty list, not an exception.
            if (database == null)
            {
                return sanitaryObjects;
            }

            // The cast picks the wrapper class that matches DatabaseType. A type not handled by
            // the three branches falls through and yields an empty list.
            if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                sanitaryObjects.AddRange(GetObjects((database as DrametroDatabase).DrametroDb));
            }
            else if (database.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                sanitaryObjects.AddRange(GetObjects((database as SaniDatabase).Database));
            }
            else if (database.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                sanitaryObjects.AddRange(GetObjects((database as IDMSanitaryDatabase).Database));
            }

            // For IDM catalogues this is the only excluded-series filter. The Sani and Drametro
            // paths have already filtered inside GetObjects, so running it again on them leaves
            // the result unchanged only if the filter gives the same answer when run twice.
            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);
            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of sanitary objects of given Drametro database
        /// </summary>
        /// <param name="drametroDb"></param>
        /// <returns></returns>
        public List<ISanitary> GetObjects(IDrametroDB drametroDb, bool filterExcludedSeries = true)
        {
            // Unknown Drametro catalogues return an empty list. Series filtering is skipped when
            // filterExcludedSeries is false.
            ConcurrentBag<ISanitary> objects = new ConcurrentBag<ISanitary>();

            // The check is by ShortName against the Drametro manager, so a catalogue object that
            // has been unregistered returns an empty list before any connection is opened.
            if (!DrametroDBManager.Instance.ContainsDB(drametroDb.ShortName))
            {
                return objects.ToList();
            }

            // dbLoaded records whether this call opened the connection. Only in that case does the
            // finally block close it, so a catalogue that was already open when the call began is
            // left open for its owner.
            bool dbLoaded = false;
            try
            {
                if (!drametroDb.IsDatabaseLoaded())
                {
                    dbLoaded = true;
                    drametroDb.OpenConnection();
                    // The connection is opened before the root database is loaded. If the root has
                    // no Database, only the connection is opened.
                    drametroDb.Root.Database?.LoadDatabase();
                }
                // Objects are built in parallel on up to one thread per processor. The
                // ConcurrentBag takes the concurrent Adds, and the resulting order varies from
                // call to call.
                ParallelOptions po = new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount };
                Parallel.ForEach(drametroDb.Root.SceneObjects.Cast<SceneObject>(), po, item =>
                {
                    DrametroObjectData obj = GetDrametroObjectData(item);
                    objects.Add(obj);
                });
            }
            finally
            {
                // The close sits in finally, so a failure while building objects still releases a
                // connection this call opened.
                if (dbLoaded && drametroDb != null)
                {
                    drametroDb.CloseConnection();
                }
            }

            if (filterExcludedSeries)
            {
                return SanitaryFilterHelper.FilterExcludedSeries(objects.ToList());
            }

            return objects.ToList();
        }

        private List<ISanitary> GetObjects(SaniDBInfo saniDb)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // An unknown catalogue gives an empty list.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniDb);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            // A failure while reading objects is reported and not thrown again. The objects read
            // before the failure are still filtered and returned.
            try
            {
                foreach (SaniObject saniObject in manufacturerDBManager.GetAllSaniObjects())
                {
                    SaniObjectData obj = new SaniObjectData(saniObject);
                    objects.Add(obj);
                }
            }
            catch (Exception ex)
            {
                Diagnostics.ErrorManager.Report("SanitaryDatabaseManager::GetObjects(SaniDBInfo saniDb)", ex);
            }

            return SanitaryFilterHelper.FilterExcludedSeries(objects);
        }

        private List<ISanitary> GetObjects(IDMDatabaseInfo idmDb)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // No excluded-series filter is applied here, so on the
            // GetSanitaryObjects(ISanitaryDatabase) path IDM objects are filtered only by the
            // caller.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmDb);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (IDMObject idmObj in manufacturerDBManager.GetAllIDMObjects())
            {
                IDMObjectData obj = new IDMObjectData(idmObj);
                objects.Add(obj);
            }

            return objects;
        }

        /// <summary>
        /// Get list of sanitary objects of given serie
        /// </summary>
        /// <param name="series"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitarySeries series)
        {
            // Dispatches on the concrete series class. The IDM type-key series is tested before
            // the plain IDM series. Unknown series types, or null, give an empty list. No
            // hidden-series filter is applied at this level; the Sani and Drametro overloads filter on
            // their own.
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            DrametroSanitarySeries drametroSanitarySerie = series as DrametroSanitarySeries;
            SaniSanitarySeries saniSanitarySerie = series as SaniSanitarySeries;

            IDMSanitaryTypeKeySeries idmTopLevelProductGroupSerie = series as IDMSanitaryTypeKeySeries;
            IDMSanitarySeries idmSanitarySerie = series as IDMSanitarySeries;
            IDMSanitarySeriesProductGroup idmSanitarySeriesProductGroup = series as IDMSanitarySeriesProductGroup;

            if (drametroSanitarySerie != null)
            {
                // The variable's static type is the concrete series class, so overload resolution
                // picks the matching private overload and not this public one, and the call does
                // not recurse. The same holds for every branch below.
                sanitaryObjects.AddRange(GetSanitaryObjects(drametroSanitarySerie));
            }
            else if (saniSanitarySerie != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(saniSanitarySerie));
            }
            else if (idmTopLevelProductGroupSerie != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmTopLevelProductGroupSerie));
            }
            else if (idmSanitarySerie != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmSanitarySerie));
            }
            else if (idmSanitarySeriesProductGroup != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmSanitarySeriesProductGroup));
            }

            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of sanitary objects of given serie
        /// </summary>
        /// <param name="seriese"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitarySeries seriese, SanitarySubCategoryTypes subCategoryType)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            // All objects of the series are loaded first and then filtered, so the cost is that of
            // the whole series, whatever the subcategory.
            List<ISanitary> allSanitaryObjects = GetSanitaryObjects(seriese);
            foreach (ISanitary sanitary in allSanitaryObjects)
            {
                // The match is on the subcategory of each object's type, compared by its Type
                // value.
                if (sanitary.GetObjectType().SubCategory.Type == subCategoryType)
                {
                    sanitaryObjects.Add(sanitary);
                }
            }

            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of sanitary objects of given serie group
        /// </summary>
        /// <param name="seriesGroup"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitarySeriesGroup seriesGroup)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            // Only Sani and IDM series groups are handled. Any other implementation gives an empty
            // list.
            SaniSanitarySeriesGroup saniSanitarySeriesGroup = seriesGroup as SaniSanitarySeriesGroup;

            IDMSanitarySeriesGroup idmSanitarySeriesGroup = seriesGroup as IDMSanitarySeriesGroup;

            if (saniSanitarySeriesGroup != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(saniSanitarySeriesGroup));
            }
            else if (idmSanitarySeriesGroup != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmSanitarySeriesGroup));
            }

            // IDM groups are filtered for excluded series only at this step. The Sani overload has
            // already filtered its part.
            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);
            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of sanitary objects of given product line
        /// </summary>
        /// <param name="productLine"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitaryProductLine productLine)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            // Only Drametro and IDM product lines are handled. A Sani product line, or null, gives
            // an empty list.
            DrametroProductLine drametroProductLine = productLine as DrametroProductLine;
            IDMSanitaryProductLine idmProductLine = productLine as IDMSanitaryProductLine;

            if (drametroProductLine != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(drametroProductLine));
            }
            else if (idmProductLine != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmProductLine));
            }

            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);
            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of sanitary objects of given product type
        /// </summary>
        /// <param name="productType"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitaryProductType productType)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            // All three catalogue kinds have a product-type class, and each is routed to its own
            // private overload.
            DrametroProductType drametroProductType = productType as DrametroProductType;
            SaniProductType saniProductType = productType as SaniProductType;
            IDMProductType idmProductType = productType as IDMProductType;

            if (drametroProductType != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(drametroProductType));
            }
            else if (saniProductType != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(saniProductType));
            }
            else if (idmProductType != null)
            {
                sanitaryObjects.AddRange(GetSanitaryObjects(idmProductType));
            }

            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);
            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of all sanitary objects of given sanitary subcategory type
        /// </summary>
        /// <param name="subCategoryType"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(SanitarySubCategoryTypes subCategoryType)
        {
            // Collects Drametro and Sani objects of the subcategory. IDM catalogues are not searched.
            // Drametro objects already imported into Sani catalogues are not removed here.
            List<ISanitary> sanitaryObjects = new List<ISanitary>();
            SanitarySubCategory subCategory = SanitaryObjectTypeManager.Instance.GetSubcategory(subCategoryType);

            // The Drametro objects of the subcategory come from a static manager query over all
            // Drametro catalogues.
            foreach (DrametroObject drametroObject in Priteza.Datamodel.Drametro.DrametroDBManager.GetObjectsIdBySubCategoryType(subCategory))
            {
                DrametroObjectData obj = GetDrametroObjectData(drametroObject);
                sanitaryObjects.Add(obj);
            }

            foreach (SaniManufacturerDBManager manufacturerDBManager in SaniDBManager.Instance.GetManufacturersDBManagers())
            {
                // Each Sani manager is asked for its objects of the subcategory, and they are
                // added after all Drametro objects.
                foreach (SaniObject saniObject in manufacturerDBManager.GetSaniObjects(subCategory))
                {
                    sanitaryObjects.Add(new SaniObjectData(saniObject));
                }
            }

            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);

            return sanitaryObjects;
        }

        /// <summary>
        /// Get list of all sanitary objects of given sanitary subcategory type
        /// </summary>
        /// <param name="subCategoryType"></param>
        /// <returns></returns>
        public List<ISanitary> GetSanitaryObjects(ISanitaryDatabase database, SanitarySubCategoryTypes subCategoryType)
        {
            List<ISanitary> sanitaryObjects = new List<ISanitary>();

            // The whole catalogue is loaded and already filtered for excluded series before the
            // subcategory test, so cost grows with catalogue size, not with the number of matches.
            List<ISanitary> allObjects = GetSanitaryObjects(database);
            foreach (ISanitary sanitaryObject in allObjects)
            {
                if (sanitaryObject.GetObjectType().SubCategory.Type == subCategoryType)
                {
                    sanitaryObjects.Add(sanitaryObject);
                }
            }

            // Filtering again after narrowing keeps this overload's output filtered even for IDM
            // catalogues, which GetSanitaryObjects(database) filters only once.
            sanitaryObjects = SanitaryFilterHelper.FilterExcludedSeries(sanitaryObjects);

            return sanitaryObjects;
        }

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// The Drametro catalogue is loaded before its scene objects are enumerated. The list is filled
        /// in parallel, so its order varies between calls and every Add has to be made under the
        /// lock.
        /// </summary>
        private List<ISanitary> GetSanitaryObjects(DrametroSanitarySeries series)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // A series without a database gives an empty list, and nothing is loaded.
            if (series.VarObject.Database == null)
            {
                return objects;
            }

            // The database is loaded each call, and no connection is opened or closed here, unlike
            // GetObjects(IDrametroDB).
            series.VarObject.Database.LoadDatabase();

            // Parallel.ForEach here uses the default degree of parallelism. The lock around Add is
            // needed because List<T> does not support concurrent writers.
            Parallel.ForEach(series.VarObject.SceneObjects.Cast<SceneObject>(), item =>
            {
                DrametroObjectData obj = GetDrametroObjectData(item);
                lock (objects)
                {
                    objects.Add(obj);
                }
            });

            return objects;
        }

        /// <summary>
        /// Scene objects are read in their stored order. No load step is made, so the product
        /// line's objects must be reachable as they stand.
        /// </summary>
        private List<ISanitary> GetSanitaryObjects(DrametroProductLine productLine)
        {
            List<ISanitary> objects = new List<ISanitary>();
            foreach (SceneObject sceneObject in productLine.VarObject.SceneObjects)
            {
                DrametroObjectData obj = GetDrametroObjectData(sceneObject);
                objects.Add(obj);
            }

            objects = SanitaryFilterHelper.FilterExcludedSeries(objects);

            return objects;
        }

        /// <summary>
        /// Works like the product-line overload, but over the scene objects of the product type.
        /// </summary>
        private List<ISanitary> GetSanitaryObjects(DrametroProductType productType)
        {
            List<ISanitary> objects = new List<ISanitary>();
            foreach (SceneObject sceneObject in productType.VarObject.SceneObjects)
            {
                DrametroObjectData obj = GetDrametroObjectData(sceneObject);
                objects.Add(obj);
            }

            objects = SanitaryFilterHelper.FilterExcludedSeries(objects);

            return objects;
        }

        /// <summary>
        /// Every Drametro object is given its price-database entry before it is wrapped. All Drametro
        /// listing paths go through here, so prices stay consistent.
        /// </summary>
        private static DrametroObjectData GetDrametroObjectData(SceneObject sceneObject)
        {
            // The scene object is first turned into a DrametroObject, so both overloads share the
            // same pricing step.
            return GetDrametroObjectData(sceneObject.CreateDrametroObject());
        }

        private static DrametroObjectData GetDrametroObjectData(DrametroObject drametroObject)
        {
            DatabasePriceManager.Instance.SetPriceInfoIfContainsInPriceDB(drametroObject);
            return new DrametroObjectData(drametroObject);
        }

        private List<ISanitary> GetSanitaryObjects(SaniSanitarySeries saniSeries)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The Sani manager is found through the series' own DBInfo. A catalogue that is no
            // longer registered gives an empty list.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniSeries.Series.DBInfo);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            // The Sani manager filters by the series object itself, and the excluded-series filter
            // then runs on the result.
            foreach (SaniObject saniObject in manufacturerDBManager.GetSaniObjects(saniSeries.Series))
            {
                SaniObjectData saniObjectData = new SaniObjectData(saniObject);
                objects.Add(saniObjectData);
            }

            objects = SanitaryFilterHelper.FilterExcludedSeries(objects);
            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMSanitaryTypeKeySeries typeKeySeries)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The IDM manager is looked up by the series' BrandID, then queried by the series'
            // type key.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(typeKeySeries.Database.BrandID);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (IDMObject idmObject in manufacturerDBManager.GetIDMObjectsByTypeKey(typeKeySeries.TypeKey))
            {
                IDMObjectData objectData = new IDMObjectData(idmObject);
                objects.Add(objectData);
            }

            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMSanitarySeries idmSeries)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The IDM series lookup uses BrandID, then asks for the objects of the wrapped
            // IdmSeries.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmSeries.Database.BrandID);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (IDMObject idmObject in manufacturerDBManager.GetIDMObjects(idmSeries.IdmSeries))
            {
                IDMObjectData objectData = new IDMObjectData(idmObject);
                objects.Add(objectData);
            }

            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMSanitarySeriesProductGroup idmSeries)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // Same lookup as the plain IDM series, but the query is by the product group, not the
            // series.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmSeries.Database.BrandID);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (IDMObject idmObject in manufacturerDBManager.GetIDMObjects(idmSeries.ProductGroup))
            {
                IDMObjectData objectData = new IDMObjectData(idmObject);
                objects.Add(objectData);
            }

            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMSanitaryProductLine idmProductLine)
        {
            List<ISanitary> objects = new List<ISanitary>();
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmProductLine.Database.BrandID);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            // An IDM product line is queried by its IdmSeries, the same call a plain IDM series
            // uses.
            foreach (IDMObject idmObject in manufacturerDBManager.GetIDMObjects(idmProductLine.IdmSeries))
            {
                IDMObjectData objectData = new IDMObjectData(idmObject);
                objects.Add(objectData);
            }

            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(SaniSanitarySeriesGroup saniSeriesGroup)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The Sani manager is found through the series group's DBInfo, then asked for the
            // group's objects.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniSeriesGroup.SeriesGroup.DBInfo);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (SaniObject saniObject in manufacturerDBManager.GetSaniObjects(saniSeriesGroup.SeriesGroup))
            {
                SaniObjectData saniObjectData = new SaniObjectData(saniObject);
                objects.Add(saniObjectData);
            }

            objects = SanitaryFilterHelper.FilterExcludedSeries(objects);
            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMSanitarySeriesGroup idmSeriesGroup)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // Unlike the other IDM overloads, the manager here is found through the series'
            // DatabaseInfo, not a BrandID string.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmSeriesGroup.Series.DatabaseInfo);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (IDMObject idmObject in manufacturerDBManager.GetIDMObjects(idmSeriesGroup.Series))
            {
                IDMObjectData objectData = new IDMObjectData(idmObject);
                objects.Add(objectData);
            }

            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(SaniProductType saniProductType)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The Sani manager is found by the brand id of the product type's catalogue, and
            // objects are selected by the product type's ObjectTypeID.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniProductType.Database.BrandID);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            foreach (SaniObject saniObject in manufacturerDBManager.GetSaniObjects(saniProductType.ObjectType.ObjectTypeID))
            {
                SaniObjectData saniObjectData = new SaniObjectData(saniObject);
                objects.Add(saniObjectData);
            }

            objects = SanitaryFilterHelper.FilterExcludedSeries(objects);
            return objects;
        }

        private List<ISanitary> GetSanitaryObjects(IDMProductType idmProductType)
        {
            List<ISanitary> objects = new List<ISanitary>();
            // The manager comes from the IDM database builder for the catalogue wrapped by the
            // product type, not from IDMDbManager. The cast assumes that catalogue is an
            // IDMSanitaryDatabase.
            var manufacturerDBManager = Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager((idmProductType.Database as IDMSanitaryDatabase).Database);
            if (manufacturerDBManager == null)
            {
                return objects;
            }

            // Every object of the catalogue is scanned, and only those whose TK_TYPE equals the
            // product type's TypeKey are kept, so the cost grows with catalogue size.
            foreach (IDMObject idmObject in manufacturerDBManager.GetAllIDMObjects())
            {
                if (idmObject.TypeKey.TK_TYPE == idmProductType.TypeKey)
                {
                    IDMObjectData objectData = new IDMObjectData(idmObject);
                    objects.Add(objectData);
                }
            }

            return objects;
        }

        /// <summary>
        /// Re-reads a Sani object from its catalogue. Drametro objects give null. The lookup is by
        /// ObjectID first. If nothing is found, or the GlobalUniqueID differs from the caller's, a
        /// lookup by global unique id takes over. This keeps references correct after object ids
        /// change in a catalogue update.
        /// </summary>
        public ISanitary GetSANIObjectByUniqueID(ISanitary sanitaryObject)
        {
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return null;
            }

            // Any type other than Drametro is handled as a Sani object from here on, and its brand
            // id picks the Sani manager through the builder.
            SaniObjectData saniObjectData = sanitaryObject as SaniObjectData;
            ISaniDatabaseManager saniDatabaseManager = SaniObject.Builder.GetSaniDatabaseManager(saniObjectData.BrandID);
            if (saniDatabaseManager == null)
            {
                return null;
            }

            SaniObject saniObject = saniDatabaseManager.GetSaniObject(saniObjectData.SaniObject.ObjectID);
            if (saniObject == null)
            {
                saniObject = saniDatabaseManager.GetSaniObjectByGlobalUniqueID(sanitaryObject.GlobalUniqueObjectID);
            }

            if (saniObject == null)
            {
                return null;
            }

            // Example: the stored ObjectID 42 still resolves, but to an object with another
            // GlobalUniqueID, because ids were renumbered. The lookup then switches to the
            // caller's global id. If that also fails, the result is null below and not the wrong
            // object.
            if (sanitaryObject.GlobalUniqueObjectID != saniObject.GlobalUniqueID)
            {
                saniObject = saniDatabaseManager.GetSaniObjectByGlobalUniqueID(sanitaryObject.GlobalUniqueObjectID);
            }

            if (saniObject == null)
            {
                return null;
            }

            return new SaniObjectData(saniObject);
        }

        /// <summary>
        /// Get sanitary object by sanitary object data
        /// </summary>
        /// <param name="recentSanitaryObj"></param>
        /// <returns></returns>
        public ISanitary GetSanitaryObject(RecentlySelectedSanitaryObject recentSanitaryObj)
        {
            // Rebuilds a live object from stored references, picking the lookup path by catalogue
            // kind. Any miss gives null.
            if (recentSanitaryObj.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                // A Drametro object that cannot be loaded falls through to the final return null.
                DrametroObject drametroObject = DrametroDBManager.LoadDrametroObject(recentSanitaryObj.DatabaseID, recentSanitaryObj.ObjectID);
                if (drametroObject != null)
                {
                    return new DrametroObjectData(drametroObject);
                }
            }
            else if (recentSanitaryObj.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                // Sani references go through the string overload, which also requires a brand id
                // longer than two characters and a numeric object id.
                return GetSanitaryObject(recentSanitaryObj.DatabaseID, recentSanitaryObj.ObjectID);
            }
            else if (recentSanitaryObj.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(recentSanitaryObj.DatabaseID);
                if (manufacturerDBManager == null)
                {
                    return null;
                }

                // IDM object ids are passed as they are stored, without parsing.
                IDMObject idmObject = manufacturerDBManager.GetIDMObject(recentSanitaryObj.ObjectID);
                if (idmObject == null)
                {
                    return null;
                }

                return new IDMObjectData(idmObject);
            }

            return null;
        }

        /// <summary>
        /// Sani objects give null, because they already are the Sani form. Only brands listed in
        /// OriginalDrametroIDs are searched.
        /// </summary>
        public ISanitary FindCorrespondingDrametroObjectInSANIDatabase(ISanitary sanitaryObject)
        {
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                return null;
            }

            // The brand must be listed among the imported Drametro ids. The string overload checks
            // this again, so it can also be called directly.
            if (!SaniDBManager.Instance.OriginalDrametroIDs.Contains(sanitaryObject.BrandID))
            {
                return null;
            }

            // The Drametro object id is passed as a string, because the Sani manager searches its
            // imported records by the Drametro id.
            return FindCorrespondingDrametroObjectInSANIDatabase(sanitaryObject.BrandID, sanitaryObject.ObjectID.ToString());
        }

        /// <summary>
        /// For matching articles from Drametro databases ("Candy DE (Original)") , imported into sani DB custom database
        /// </summary>
        /// <param name="drametroBrandID"></param>
        /// <param name="drametroObjectID"></param>
        /// <returns></returns>
        public ISanitary FindCorrespondingDrametroObjectInSANIDatabase(string drametroBrandID, string drametroObjectID)
        {
            // Maps an Drametro article to its copy in the Sani catalogue it was imported into, using
            // the Drametro object id. Returns null if the brand was never imported or the article is
            // absent.
            if (!SaniDBManager.Instance.OriginalDrametroIDs.Contains(drametroBrandID))
            {
                return null;
            }

            // The Sani manager that imported this Drametro brand is found by the original Drametro
            // id, not by a Sani brand id.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManagerByOrigialDrametroID(drametroBrandID);
            if (manufacturerDBManager == null)
            {
                return null;
            }

            SaniObject saniObject = manufacturerDBManager.GetSaniObjectByDrametroID(drametroObjectID);
            if (saniObject != null)
            {
                return new SaniObjectData(saniObject);
            }

            return null;
        }

        /// <summary>
        /// Only Sani catalogues carry variation order numbers. Drametro and IDM return an empty list.
        /// </summary>
        public List<string> FindObjectIDsInVariationOrderNumbes(ISanitaryDatabase database, string orderNumber)
        {
            if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                return new List<string>();
            }

            if (database.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                return new List<string>();
            }

            // Every type other than Drametro and IDM reaches this point and is looked up as a Sani
            // catalogue by BrandID.
            SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(database.BrandID);
            // The manager returns numeric object ids, and each is turned into a string for the
            // caller.
            return manufacturerDBManager.GetObjectIDsInVariationOrderNumbers(orderNumber).Select(i => i.ToString()).ToList();
        }

        /// <summary>
        /// Get sanitary object price
        /// </summary>
        /// <param name="sanitaryObject"></param>
        /// <returns></returns>
        public double GetPrice(ISanitary sanitaryObject, string orderNumber)
        {
            // Drametro prices come straight from the object's catalogue by order number. Sani prices
            // missing from the catalogue, and every other catalogue type, give 0.0, so 0.0 can
            // mean either no price or a real zero.
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                // The Drametro price is read from the catalogue that owns the object's scene
                // object. The scene object is cast to VarObject to reach that catalogue.
                return ((VarObject)(sanitaryObject as DrametroObjectData).DrametroObject.SceneObject).DB.GetPriceByOrdernumber(orderNumber);
            }
            else if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData obj = (sanitaryObject as SaniObjectData);
                // The Sani manager is found through the object's own DBInfo. If that catalogue is
                // gone, the price is 0.0.
                SaniManufacturerDBManager saniManufacturer = SaniDBManager.Instance.GetManufacturerDBManager(obj.SaniObject.DBInfo);
                if (saniManufacturer == null)
                {
                    return 0.0;
                }

                // The price is looked up for this object id and the given order number, which can
                // be the main one or a variation.
                double? price = saniManufacturer.GetPrice(obj.SaniObject.ObjectID, orderNumber);
                if (!price.HasValue)
                {
                    return 0.0;
                }

                return price.Value;
            }

            return 0.0;
        }

        /// <summary>
        /// Get sanitary object EAN
        /// </summary>
        /// <param name="sanitaryObject"></param>
        /// <returns></returns>
        public string GetEAN(ISanitary sanitaryObject, string orderNumber)
        {
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                // For Drametro the order number is ignored, and the object's single EAN is
                // returned. A data object of the wrong class gives null.
                return (sanitaryObject as DrametroObjectData)?.DrametroObject.GetEANCode();
            }
            else if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData obj = (sanitaryObject as SaniObjectData);
                if (obj == null)
                {
                    return string.Empty;
                }

                // For the object's own order number the EAN already held by the data object is
                // used, with no catalogue query.
                if (obj.OrderNumber == orderNumber)
                {
                    return obj.EANCode;
                }
                else
                {
                    // Other order numbers are looked up in the catalogue. A missing manager gives
                    // null, not an empty string.
                    return SaniDBManager.Instance.GetManufacturerDBManager(obj.SaniObject.DBInfo)?.GetEAN(obj.SaniObject.ObjectID, orderNumber);
                }
            }

            return string.Empty;
        }

        public void UpdatePrices(string brandId, List<Priteza.Datamodel.Priteza.Datamodel.drametro.DrametroPriceData> drametroPrices)
        {
            // Unknown Drametro brand ids are ignored silently.
            if (!DrametroDBManager.Instance.ContainsDB(brandId))
            {
                return;
            }

            // The whole price list is handed to the brand's Drametro catalogue in one call.
            DrametroDBManager.Instance[brandId].SavePrices(drametroPrices);
        }

        /// <summary>
        /// Set sanitary object price
        /// </summary>
        /// <param name="brandID"></param>
        /// <param name="price"></param>
        public bool UpdatePrice(string brandID, string objectID, string orderNumber, double price, string EAN = "")
        {
            // Drametro is tried first. Any brand id not in Drametro is treated as Sani. An empty order
            // number falls back to the object id for Drametro. For Sani, objectID must be a numeric
            // uint or uint.Parse throws.
            if (Datamodel.Drametro.DrametroDBManager.Instance.ContainsDB(brandID))
            {
                IDrametroDB drametroManufacturer = Datamodel.Drametro.DrametroDBManager.Instance[brandID];

                if (string.IsNullOrEmpty(orderNumber))
                {
                    orderNumber = objectID;
                }

                // The result is true once the Drametro save call returns. The return value reports
                // only which path was taken, not whether a row changed.
                drametroManufacturer.SavePriceByOrderNumber(orderNumber, price);
                return true;
            }
            else
            {
                SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(brandID);
                if (manufacturerDBManager == null)
                {
                    return false;
                }

                uint objectId = uint.Parse(objectID);
                // Price and EAN are written together in the default currency. Passing no EAN sends
                // the default argument through as well.
                manufacturerDBManager.UpdatePriceAndEAN(objectId, orderNumber, price, Currency.Default, EAN);
                return true;
            }
        }

        /// <summary>
        /// Set sanitary object price
        /// </summary>
        /// <param name="sanitaryObject"></param>
        /// <param name="newPrice"></param>
        public void UpdatePrice(ISanitary sanitaryObject, string orderNumber, double newPrice)
        {
            // The cast assumes the class matches DatabaseType. An empty Drametro order number falls
            // back to the object id.
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                DrametroObjectData obj = (sanitaryObject as DrametroObjectData);
                if (string.IsNullOrEmpty(orderNumber))
                {
                    orderNumber = obj.ObjectID;
                }

                obj.DrametroObject.DB.SavePriceByOrderNumber(orderNumber, newPrice);
            }
            else if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData obj = (sanitaryObject as SaniObjectData);
                SaniManufacturerDBManager saniManufacturer = SaniDBManager.Instance.GetManufacturerDBManager(obj.SaniObject.DBInfo);
                if (saniManufacturer == null)
                {
                    return;
                }

                // When the order number is the object's main one, the in-memory object gets the
                // price too, so the caller's object agrees with the catalogue without a reload.
                if (obj.SaniObject.OrderNumber == orderNumber)
                {
                    obj.SaniObject.SetPrice(newPrice);
                }

                // The catalogue is updated for every order number, main or variation, in the
                // default currency.
                saniManufacturer.UpdatePrice(obj.SaniObject.ObjectID, orderNumber, newPrice, Currency.Default);
            }
        }

        public void UpdateEAN(ISanitary sanitaryObject, string orderNumber, string EAN)
        {
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                DrametroObjectData obj = (sanitaryObject as DrametroObjectData);
                if (string.IsNullOrEmpty(orderNumber))
                {
                    orderNumber = obj.ObjectID;
                    return;
                }
            }
            else if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniObjectData obj = (sanitaryObject as SaniObjectData);
                SaniManufacturerDBManager saniManufacturer = SaniDBManager.Instance.GetManufacturerDBManager(obj.SaniObject.DBInfo);
                if (saniManufacturer == null)
                {
                    return;
                }

                // For the main order number the EAN is set on the object, and the whole object is
                // saved through UpdateSaniObject.
                if (obj.SaniObject.OrderNumber == orderNumber)
                {
                    obj.SaniObject.SetEAN(EAN);
                    saniManufacturer.UpdateSaniObject(obj.SaniObject);
                    return;
                }

                // For variation order numbers only the EAN row of that object id and order number
                // is updated.
                saniManufacturer.UpdateEAN(obj.SaniObject.ObjectID, orderNumber, EAN);
            }
        }

        public ISanitary GetSanitaryObject(string brandId, string objectId)
        {
            // A brand id's length decides whether it is tried as Sani. For example "AB" returns
            // null at once, while "ABC" is looked up in the Sani manager.
            bool IsSaniObject = brandId.Length > 2;
            if (IsSaniObject)
            {
                SaniManufacturerDBManager saniManufacturer = SaniDBManager.Instance.GetManufacturerDBManager(brandId);
                if (saniManufacturer == null)
                {
                    return null;
                }

                uint objId = 0U;
                // A non-numeric object id gives null here, where UpdatePrice with a string object
                // id would throw.
                if (!uint.TryParse(objectId, out objId))
                {
                    return null;
                }

                SaniObject saniObject = saniManufacturer.GetSaniObject(objId);
                if (saniObject == null)
                {
                    return null;
                }

                return new SaniObjectData(saniObject);
            }

            return null;
        }

        public ISanitary GetSanitaryObjectByOrderNumber(string brandId, string orderNumber)
        {
            bool IsSaniObject = brandId.Length > 2;
            if (IsSaniObject)
            {
                SaniManufacturerDBManager saniManufacturer = SaniDBManager.Instance.GetManufacturerDBManager(brandId);
                if (saniManufacturer == null)
                {
                    return null;
                }

                // The lookup is by order number, not by numeric id, so no parsing is needed.
                SaniObject saniObject = saniManufacturer.GetSaniObject(orderNumber);
                if (saniObject == null)
                {
                    return null;
                }

                return new SaniObjectData(saniObject);
            }

            return null;
        }

        public ISanitary GetIDMObject(string brandId, string objectId)
        {
            // IDM lookups use the same length rule: brand ids of two characters or fewer give
            // null.
            bool IsIDObject = brandId.Length > 2;
            if (IsIDObject)
            {
                IDMManufacturerDBManager idmManufacturer = IDMDbManager.Instance.GetManufacturerDBManager(brandId);
                if (idmManufacturer == null)
                {
                    return null;
                }

                IDMObject idmObject = idmManufacturer.GetIDMObject(objectId);
                if (idmObject == null)
                {
                    return null;
                }

                return new IDMObjectData(idmObject);
            }

            return null;
        }

        public ISanitary GetDrametroObject(string brandId, string objectId)
        {
            // No length rule applies to Drametro. Any brand id is passed straight to the Drametro
            // loader, and a miss gives null.
            DrametroObject drametroObject = DrametroDBManager.LoadDrametroObject(brandId, objectId);
            if (drametroObject == null)
            {
                return null;
            }

            return new DrametroObjectData(drametroObject);
        }

        /// <summary>
        /// Проверить принадлежит ли объект базе сантехники.
        /// Используется для .КЕ для принятия решения - взять объект из базы параметров или из сантехники
        /// </summary>
        /// <param name="sanitaryObject"></param>
        /// <returns></returns>
        public bool IsObjectInDatabase(ISanitary sanitaryObject)
        {
            // Tells whether the object still exists in its current catalogue. Sani checks by
            // ObjectID, Drametro by reloading the object. IDM and other types always give false.
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
            {
                SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(sanitaryObject.BrandID);
                if (dbManager == null)
                {
                    return false;
                }

                var saniData = sanitaryObject as SaniObjectData;
                if (saniData == null)
                {
                    return false;
                }

                // The object counts as present when its ObjectID still resolves. The object
                // returned is not compared with the caller's object.
                return dbManager.GetSaniObject(saniData.SaniObject.ObjectID) != null;
            }
            else if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
            {
                // For Drametro, presence means the object can be loaded again by brand and object
                // id.
                return DrametroDBManager.LoadDrametroObject(sanitaryObject.BrandID, sanitaryObject.ObjectID) != null;
            }

            return false;
        }

        #endregion Private Functions
    }
}
