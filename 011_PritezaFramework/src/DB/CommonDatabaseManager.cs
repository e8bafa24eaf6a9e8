/*
 * Keeps one shared registry of per-type database managers, built on first read of Instance. The
 * private constructor registers a fixed set of managers through AddDBManager, which keys each
 * manager by its DatabaseInfo.DatabaseType and also appends that info to the Databases list in
 * registration order. The lookup methods route a brand, series or filter request to the manager
 * registered for the type carried by the argument. They return null when no manager is registered
 * for that type and throw ArgumentException when the argument itself is null. SelectionChanged is
 * raised only through NotifySelectionChanged.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.Managers;

namespace Priteza.Framework.DB
{
    public class CommonDatabaseManager
    {
        #region Members

        /// <summary>
        /// Single shared instance, assigned the first time Instance is read and reused afterwards.
        /// </summary>
        private static CommonDatabaseManager m_Instance;

        private readonly List<DatabaseInfo> m_Databases = new List<DatabaseInfo>();
        /// <summary>
        /// The same dictionary object is returned by the DBManagers property, so both names reach
        /// one map from database type to its manager.
        /// </summary>
        public readonly Dictionary<DatabaseTypes, BaseDBManager> DbManagers = new Dictionary<DatabaseTypes, BaseDBManager>();

        #endregion

        #region Delegates

        public delegate void SelectionChangedDelegate(DatabaseTypes dbtype);

        #endregion

        #region Events

        public event SelectionChangedDelegate SelectionChanged;

        #endregion

        #region Constructions

        /// <summary>
        /// The call order here fixes the order of DatabaseInfo entries in Databases; adding a
        /// manager whose type is already registered makes Dictionary.Add throw, which escapes the
        /// constructor and leaves Instance unassigned.
        /// </summary>
        private CommonDatabaseManager()
        {
            AddDBManager(new ProjectDatabaseManager());
            AddDBManager(new TileDatabaseManager());
            AddDBManager(new SaniDatabaseManager());
            AddDBManager(new KitchenDatabaseManager());
            AddDBManager(new KitchenTemplateDatabaseManager());
            AddDBManager(new SanitarySetsDatabaseManager());
            AddDBManager(new MuralDatabaseManager());
            AddDBManager(new CustomMuralDatabaseManager());
            AddDBManager(new ArmatureDatabaseManager());
            AddDBManager(new ArmatureSetsDatabaseManager());
            AddDBManager(new AccessoryDatabaseManager());
            AddDBManager(new AccessorySetsDatabaseManager());
            AddDBManager(new MaterialsDatabaseManager());
            AddDBManager(new ApertureDatabaseManager());
            AddDBManager(new TileBoardsDatabaseManager());
            AddDBManager(new TileCustomPatternsDatabaseManager());
            AddDBManager(new TilePatternDatabaseManager());
            AddDBManager(new GroutDatabaseManager());
            AddDBManager(new QuickRoomsDatabaseManager());
            AddDBManager(new RoofDatabaseManager());
            AddDBManager(new LightsDatabaseManager());
            AddDBManager(new ProjectMediaDatabaseManager());
            AddDBManager(new EnvironmentDatabaseManager());
            AddDBManager(new LightsTemplatesDatabaseManager());
            AddDBManager(new EdgeDatabaseManager());
            AddDBManager(new OutputSymbolsDatabaseManager());
            AddDBManager(new ShowerDrainGroupDatabaseManager());
            AddDBManager(new TilingOptimizationDatabaseManager());
            AddDBManager(new SanitaryLayoutDatabaseManager());
            AddDBManager(new SaniLayoutTemplateDatabaseManager());
            AddDBManager(new TileSetsDatabaseManager());
            AddDBManager(new WallTileBoardsDatabaseManager());
            AddDBManager(new FloorTileBoardsDatabaseManager());
            AddDBManager(new SanitarySetAndBasketDatabaseManager());
            AddDBManager(new ViewpointsDatabaseManager());
        }

        #endregion

        #region Properties

        public static CommonDatabaseManager Instance
        {
            get
            {
                if (m_Instance == null) m_Instance = new CommonDatabaseManager();

                return m_Instance;
            }
        }

        public List<DatabaseInfo> Databases
        {
            get { return m_Databases; }
        }

        public Dictionary<DatabaseTypes, BaseDBManager> DBManagers
        {
            get { return DbManagers; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The dictionary is filled before the list, so a duplicate DatabaseType throws before its
        /// info reaches Databases, keeping the two collections in step.
        /// </summary>
        private void AddDBManager(BaseDBManager manager)
        {
            DBManagers.Add(manager.DatabaseInfo.DatabaseType, manager);
            Databases.Add(manager.DatabaseInfo);
        }

        /// <summary>
        /// Returns null rather than an empty list for an unregistered type, so callers must check
        /// for null before iterating.
        /// </summary>
        public List<IDatabaseBrand> GetDatabaseBrands(DatabaseTypes databaseType)
        {
            if (DBManagers.ContainsKey(databaseType))
                return DBManagers[databaseType].GetBrands();
            return null;
        }

        /// <summary>
        /// The brand ID string is passed through unchanged; how it is matched is up to the chosen
        /// manager.
        /// </summary>
        public IDatabaseBrand GetDatabaseBrand(DatabaseTypes databaseType, string barndID)
        {
            if (DBManagers.ContainsKey(databaseType))
                return DBManagers[databaseType].GetBrand(barndID);
            return null;
        }

        /// <summary>
        /// The manager is chosen by the brand's own DatabaseType, so no separate type argument is
        /// needed; a null brand throws ArgumentException, not ArgumentNullException.
        /// </summary>
        public List<IDatabaseSeries> GetDatabaseSeries(IDatabaseBrand dbBrand)
        {
            if (dbBrand == null) throw new ArgumentException("dbBrand == null");

            if (DBManagers.ContainsKey(dbBrand.DatabaseType)) return DBManagers[dbBrand.DatabaseType].GetSeries(dbBrand);

            return null;
        }

        /// <summary>
        /// Same routing as the list overload, but asks the manager for a single series by its ID
        /// within the brand.
        /// </summary>
        public IDatabaseSeries GetDatabaseSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            if (dbBrand == null) throw new ArgumentException("dbBrand == null");

            if (DBManagers.ContainsKey(dbBrand.DatabaseType)) return DBManagers[dbBrand.DatabaseType].GetSeries(dbBrand, seriesID);

            return null;
        }

        /// <summary>
        /// The filters object carries the DatabaseType that selects the manager; the filter
        /// contents themselves are interpreted only by that manager.
        /// </summary>
        public List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            if (databaseFilters == null) throw new ArgumentException("databaseFilters == null");

            if (DBManagers.ContainsKey(databaseFilters.DatabaseType)) return DBManagers[databaseFilters.DatabaseType].GetDatabaseObjects(databaseFilters);

            return null;
        }

        /// <summary>
        /// Routes on the brand's DatabaseType and returns every object the manager gives for that
        /// brand, or null for an unregistered type.
        /// </summary>
        public List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            if (databaseBrand == null) throw new ArgumentException("databaseBrand == null");

            if (DBManagers.ContainsKey(databaseBrand.DatabaseType)) return DBManagers[databaseBrand.DatabaseType].GetDatabaseObjects(databaseBrand);

            return null;
        }

        /// <summary>
        /// Routes on the series' DatabaseType the same way; null series throws before any lookup
        /// happens.
        /// </summary>
        public List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            if (databaseSeries == null) throw new ArgumentException("databaseSeries == null");

            if (DBManagers.ContainsKey(databaseSeries.DatabaseType)) return DBManagers[databaseSeries.DatabaseType].GetDatabaseObjects(databaseSeries);

            return null;
        }

        #endregion

        #region WorldExecutionObjects

        /// <summary>
        /// Passes the type straight to subscribers; with no subscribers the call does nothing.
        /// </summary>
        public void NotifySelectionChanged(DatabaseTypes databaseType)
        {
            if (SelectionChanged != null) SelectionChanged(databaseType);
        }

        #endregion
    }
}
