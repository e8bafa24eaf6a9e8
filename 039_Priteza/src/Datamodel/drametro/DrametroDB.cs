/*
 * Loads one manufacturer's catalogue from .mdb files through OLE DB into in-memory maps and object
 * trees. A Var database supplies objects, assignments, characteristics, number schemas,
 * manufacturer data and prices. A Geo database supplies geometry objects, assemblies, materials,
 * points and transform variations. An optional additional-info store is backed by either an XML
 * file or a further .mdb file. Construction opens only the Var database, to read manufacturer,
 * version and product-group data. The product tree is filled lazily by ReadMainTree, and geometry
 * by ReadGeometryData; each has a read-once flag and both share the IsReadingData flag. Every
 * table reader opens and closes its own connection and resolves ids against maps that earlier
 * readers filled, so the call order inside the two load methods matters. Writes to the info store
 * go first to a legacy .mdb adapter when one is returned, and then to the current store.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data.Common;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Datamodel.drametro.Geo;
using MaterialVariationItem = Priteza.Datamodel.Drametro.Var.MaterialVariationItem;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Serializable, but the connection wrappers, the info adapter, the price cache and most lookup
    /// maps are marked NonSerialized, so they are not part of the serialized state. A formatter
    /// that rebuilds the object does not run field initializers, so those fields come back null
    /// rather than empty.
    /// </summary>
    [Serializable]
    public class DrametroDB : IDrametroDB
    {
        /// <summary>
        /// Supplies RootDir. RootDir is prefixed to every database and info-file path and is also
        /// used by the file-date check in ReadDataBaseUpdated.
        /// </summary>
        private DrametroDBManager m_dbManager;
        /// <summary>
        /// A reference count kept by callers through ObjectsCounter. UnloadIfPossible drops the
        /// geometry-side data only while this count is zero.
        /// </summary>
        private int m_objectsCounter = 0;

        /// <summary>
        /// True if writing to the database has failed; no further writes are attempted.
        /// </summary>
        private bool m_isDrametroInReadOnlyMode;

        /// <summary>
        /// Wraps the Geo database. Geometry objects, assemblies, materials, points and transform
        /// variations are read through it.
        /// </summary>
        [NonSerialized] private BaseDB m_geoDB;
        /// <summary>
        /// Wraps the Var database. Objects, assignments, characteristics, schemas and manufacturer
        /// data are read through it, and prices and approximate sizes are written to it.
        /// </summary>
        [NonSerialized] private BaseDB m_varDB;
        /// <summary>
        /// Set by CreateDBConnection to an XML-backed adapter when the XML info file exists,
        /// otherwise to an .mdb-backed adapter when that file exists, otherwise left null. Callers
        /// that tolerate a missing info store test it for null; the rest dereference it directly.
        /// </summary>
        [NonSerialized] private IAdditionalInfoDB m_infoDbAdapter;
        /// <summary>
        /// Records whether the last OpenConnection opened the info store, so that CloseConnection
        /// closes the store only in that case. It starts as true, so a CloseConnection without an
        /// earlier OpenConnection still closes the store.
        /// </summary>
        private bool m_openConnectionToInfoDb = true;

        /// <summary>
        /// Maps a table name, exactly as passed, to that table's upper-cased column names. The key
        /// comparison is case-sensitive and does not record which connection produced the list. An
        /// entry stays until Unload empties the cache, so later schema changes are not seen before
        /// then.
        /// </summary>
        private Dictionary<string, List<string>> m_tableColumnsCache = new Dictionary<string, List<string>>();

        /// <summary>
        /// Opens a database from the files on disk. It reads the manufacturer row, the version row,
        /// the Geo file date and the product groups. An exception from any of these reads marks the
        /// instance incorrect instead of propagating, so callers must check IsCorrectDrametroDB.
        /// Failures while creating the connection wrappers still propagate.
        /// </summary>
        public DrametroDB(string shortName, DrametroDBManager dbManager)
        {
            m_dbManager = dbManager;
            // The short name is upper-cased with the invariant culture because ReadHerstellerInfo
            // compares it with the upper-cased HerstellerID. For example, "abc" becomes "ABC".
            m_shortName = shortName.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            string rootDir = DbManager.RootDir;
            // The helper takes the same normalized short name and root directory. It handles the
            // per-object normal and double-side flags that are queried at the end of the class.
            m_DbHelper = new DrametroDbHelper(m_shortName, rootDir);
            // GetObjectIds reads Root, whose getter runs ReadMainTree. Any use of this callback by
            // the helper therefore loads the product tree first.
            m_DbHelper.SetFunctionGetObjectIds(GetObjectIds);
            // The first attempt always uses the current driver flag. Only the cache-based
            // constructor retries with the old driver.
            CreateDBConnection(rootDir, false);
            try
            {
                // Var is held open around the whole block, and each reader inside it also opens
                // and closes Var itself. The outer finally closes Var whether or not a reader
                // threw.
                Var.Open();
                ReadHerstellerInfo();
                ReadDatabaseInfo();
                ReadDataBaseUpdated();
                ReadProductGroups();
            }
            catch (Exception)
            {
                // The flag is only ever set, never cleared, so one failed read here keeps the
                // instance marked incorrect for its whole lifetime.
                MarkIncorrect();
            }
            finally
            {
                Var.Close();
            }
        }

        /// <summary>
        /// Creates the Geo and Var wrappers and chooses the info store. An existing XML info file
        /// takes precedence over the .mdb info file. When neither file exists, m_infoDbAdapter
        /// keeps its current value, which is null on the first call.
        /// </summary>
        private void CreateDBConnection(string rootDir, bool oldDBDriver)
        {
            // Paths are plain string concatenation of RootDir and the generated file name, so
            // RootDir must already end in a separator.
            m_geoDB = new BaseDB(rootDir + DrametroCommon.DrametroDBName.GetGeoName(ShortName), oldDBDriver);
            m_varDB = new BaseDB(rootDir + DrametroCommon.DrametroDBName.GetVarName(ShortName), oldDBDriver);

            string xmlInfoName = rootDir + DrametroCommon.DrametroDBName.GetXmlInfoName(ShortName);
            // Returning here skips the .mdb info file even when it also exists, so only one info
            // store is ever attached.
            if (File.Exists(xmlInfoName))
            {
                m_infoDbAdapter = new AdditionalInfoDBXml(xmlInfoName);
                return;
            }

            string infoName = rootDir + DrametroCommon.DrametroDBName.GetInfoName(ShortName);
            if (File.Exists(infoName))
            {
                // The info .mdb file is opened with the new-driver flag even when the Var and Geo
                // wrappers are being rebuilt for the old driver.
                BaseDB infoDB = new BaseDB(infoName, false);
                m_infoDbAdapter = new AdditionalInfoDBAdapter(infoDB);
            }
        }

        /// <summary>
        /// Builds an instance from previously cached manufacturer and version values instead of
        /// reading the Hersteller and Info tables. ReadProductGroups is not called here, so m_PGMap
        /// stays empty until ReadMainTree runs. A failure to open Var propagates, except for the
        /// one handled retry.
        /// </summary>
        internal DrametroDB(string shortName, CacheableDbInfo cachedDbInfo, DrametroDBManager dbManager)
        {
            m_dbManager = dbManager;
            m_shortName = shortName.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            m_DbHelper = new DrametroDbHelper(m_shortName, DbManager.RootDir);
            m_DbHelper.SetFunctionGetObjectIds(GetObjectIds);
            CreateDBConnection(DbManager.RootDir, false);
            try
            {
                // Opening Var is used as a probe: it decides whether the current driver can read
                // the files.
                Var.Open();
            }
            catch (OleDbException ex)
            {
                // Only this specific native error code on the first OLE DB error triggers a
                // rebuild of all connections with the old-driver flag and a second open attempt.
                // Any other OLE DB error is rethrown. If the second attempt fails, that exception
                // also propagates.
                if (ex.Errors.Count > 0 && ex.Errors[0].NativeError == -66716667)
                {
                    // retry with the old database driver
                    CreateDBConnection(DbManager.RootDir, true);
                    Var.Open();
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes whichever Var wrapper is current. After a retry, that is the old-driver
                // one.
                Var?.Close();
            }

            // The cached values replace the reads done by the public constructor. DBDatenAnlage is
            // not part of the cache and keeps its empty default.
            m_herstellerName = cachedDbInfo.HerstellerName;
            m_herstellerAddress = cachedDbInfo.HerstellerAddress;
            m_herstellerMultimediaInfo = cachedDbInfo.HerstellerMultimediaInfo;
            m_dbModellVersion = cachedDbInfo.DBModellVersion;
            m_dbBestandsVersion = cachedDbInfo.DBBestandsVersion;
            try
            {
                // Only the file date is read from disk on this path. A failure marks the instance
                // incorrect instead of throwing.
                ReadDataBaseUpdated();
            }
            catch (Exception)
            {
                MarkIncorrect();
            }
        }

        /// <summary>
        /// Snapshots the five values that the cache-based constructor accepts. Storing this object
        /// and passing it back later avoids reading the Hersteller and Info tables again.
        /// </summary>
        public CacheableDbInfo GetCacheableInfo()
        {
            return new CacheableDbInfo(m_herstellerName, m_herstellerAddress, m_herstellerMultimediaInfo, m_dbModellVersion, m_dbBestandsVersion);
        }

        /// <summary>
        /// Repeats the constructor's reads on a live instance. ReadDataBaseUpdated does nothing
        /// once DBUpdated is set, so the file date is not refreshed by a reload. Any failure marks
        /// the instance incorrect.
        /// </summary>
        public void ReloadDBInfo()
        {
            try
            {
                ReadHerstellerInfo();
                ReadDatabaseInfo();
                ReadDataBaseUpdated();
                ReadProductGroups();
            }
            catch (Exception)
            {
                MarkIncorrect();
            }
        }

        /// <summary>
        /// Opens database connections to .mdb tables.
        /// </summary>
        /// <param name="openConnectionToInfoDb">
        /// Set to false to keep the information database closed.
        /// </param>
        public void OpenConnection(bool openConnectionToInfoDb = true)
        {
            // The counter is static, so it counts open requests across every instance.
            // CloseConnection decrements it and DisconnectDBConnections resets it.
            ++CountOpenedDatabaseConnections;
            if (Var != null)
            {
                Var.Open();
            }
            if (Geo != null)
            {
                Geo.Open();
            }

            // The info store is opened only when requested. The choice is stored below so that the
            // matching CloseConnection can mirror it.
            if (openConnectionToInfoDb && (InfoDB != null))
            {
                InfoDB.OpenConnection();
            }

            m_openConnectionToInfoDb = openConnectionToInfoDb;
        }

        /// <summary>
        /// A static property shared by all instances. Only OpenConnection, CloseConnection and
        /// DisconnectDBConnections change it.
        /// </summary>
        private static int CountOpenedDatabaseConnections
        {
            get;
            set;
        }

        /// <summary>
        /// The counterpart of OpenConnection. It closes Var and Geo, and closes the info store only
        /// when the last OpenConnection opened it.
        /// </summary>
        public void CloseConnection()
        {
            if (Var != null)
            {
                Var.Close();
            }
            if (Geo != null)
            {
                Geo.Close();
            }

            if ((InfoDB != null) && m_openConnectionToInfoDb)
            {
                InfoDB.CloseConnection();
            }

            --CountOpenedDatabaseConnections;
            // Clamps the shared counter at zero so that extra closes cannot drive it negative. For
            // example, one open followed by two closes goes 1, 0, then -1, which is reset to 0.
            if (CountOpenedDatabaseConnections < 0)
            {
                CountOpenedDatabaseConnections = 0;
            }
        }

        /// <summary>
        /// Closes each connection only if it reports being open, then zeroes the shared counter.
        /// Because the counter is static, this also resets the count that other instances
        /// contributed.
        /// </summary>
        public void DisconnectDBConnections()
        {
            if (Var != null && Var.IsOpen())
            {
                Var.Close();
            }
            if (Geo != null && Geo.IsOpen())
            {
                Geo.Close();
            }
            if (InfoDB != null && InfoDB.IsOpen())
            {
                InfoDB.CloseConnection();
            }
            CountOpenedDatabaseConnections = 0;
        }

        /// <summary>
        /// Creation of list of Columns in the table.
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public List<string> GetTableColumns(string table, DbConnection connection)
        {
            // Returns the table's column names, upper-cased, so that callers can test for optional
            // columns by comparing against upper-cased literals.
            var columns = new List<string>();
            try
            {
                // TryGetValue sets columns to null on a miss, so a fresh list is created before
                // the schema is read. A cached list is returned as it is, even when a different
                // connection is passed in.
                if (!m_tableColumnsCache.TryGetValue(table, out columns))
                {
                    columns = new List<string>();
                    if (connection == null)
                    {
                        // With a cold cache and no connection, the result is null and nothing is
                        // cached.
                        return null;
                    }
                    // GetSchema("columns") returns the columns of every table. The row filter
                    // keeps only those whose TABLE_NAME equals the given name, which is embedded
                    // in quotes in the filter expression.
                    foreach (System.Data.DataRow col in connection.GetSchema("columns").Select("TABLE_NAME = '" + table + "'"))
                    {
                        // Upper-casing uses the current culture here, whereas callers upper-case
                        // their literals with ToUpper. For ASCII names such as "Wann", both
                        // produce "WANN".
                        columns.Add((col["COLUMN_NAME"].ToString()).ToUpper());
                    }

                    // The list is cached only when the schema read completes. If GetSchema throws,
                    // the empty catch returns the partly filled list uncached, and the next call
                    // tries again.
                    m_tableColumnsCache.Add(table, columns);
                }
            }
            catch
            { }
            return columns;
        }

        /// <summary>
        /// Converting database schema to the latest existed version.
        /// </summary>
        public void ConvertExtendedInfoDBToLatestVersion()
        {
            // GetMDBAdapter returns a legacy .mdb adapter for this database or null. When one
            // exists, it is upgraded before the current store. InfoDB is dereferenced without a
            // null check, so an info store must be attached.
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if (legacyDB != null)
            {
                legacyDB.ConvertDBStructureToLastVersion();
            }

            InfoDB.ConvertDBStructureToLastVersion();
        }

        /// <summary>
        /// Performs the same two-store upgrade and also writes the brand id and brand name into
        /// each store's info record. The in-memory DBInfo is changed first, and UpdateInfo then
        /// persists it.
        /// </summary>
        public void ConvertExtendedInfoDBToLatestVersion(string dbName, string id)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if (legacyDB != null)
            {
                legacyDB.ConvertDBStructureToLastVersion();

                legacyDB.DBInfo.SetBrandID(id);
                legacyDB.DBInfo.BrandName = dbName;
                legacyDB.UpdateInfo(legacyDB.DBInfo);
            }

            InfoDB.ConvertDBStructureToLastVersion();

            InfoDB.DBInfo.SetBrandID(id);
            InfoDB.DBInfo.BrandName = dbName;
            InfoDB.UpdateInfo(InfoDB.DBInfo);
        }

        /// <summary>
        /// WARNING: THIS IS INTERNAL USE ONLY!!!
        /// Use OpenConnection()\CloseConnection() INSTEAD!!!
        /// Opens connection to .mdb. Counter of opened connections doesn't affected!!!
        /// </summary>
        public void OpenConnectionInternal()
        {
            // Opens only Var and Geo. It neither touches the info store nor changes the shared
            // counter, so it must be paired with CloseConnectionInternal rather than
            // CloseConnection.
            Var.Open();
            Geo.Open();
        }

        /// <summary>
        /// WARNING: THIS IS INTERNAL USE ONLY!!!
        /// Use OpenConnection()\CloseConnection() INSTEAD!!!
        /// Closes connection to .mdb. Counter of opened connections doesn't affected!!!
        /// </summary>
        public void CloseConnectionInternal()
        {
            Var.Close();
            Geo.Close();
        }

        /// <summary>
        /// Equvivalents of DBName for displayng, compare with DBName
        /// </summary>		
        public string ShortName
        {
            get
            {
                return m_shortName;
            }
        }
        /// <summary>
        /// Holds the invariant upper-cased name from the constructor. It builds file names, the
        /// texture path prefix and the BrandID of each material, and ToString shows it.
        /// </summary>
        private string m_shortName;

        /// <summary>
        /// 	Name of Manufacturer of mDB
        /// </summary>		
        public string HerstellerName
        {
            get
            {
                return m_herstellerName;
            }
            private set
            {
                m_herstellerName = value;
            }
        }

        /// <summary>
        /// Starts empty. ReadHerstellerInfo fills it when the Hersteller table has a row, and the
        /// cache-based constructor fills it from the cached values.
        /// </summary>
        private string m_herstellerName = "";

        /// <summary>
        /// 	Address of Manufacturer of mDB
        /// </summary>		
        public string HerstellerAddress
        {
            get
            {
                return m_herstellerAddress;
            }
            private set
            {
                m_herstellerAddress = value;
            }
        }
        private string m_herstellerAddress = "";

        /// <summary>
        /// 	MultimediumInfo of Manufacturer of mDB
        /// </summary>		
        public string HerstellerMultimediaInfo
        {
            get
            {
                return m_herstellerMultimediaInfo;
            }
            private set
            {
                m_herstellerMultimediaInfo = value;
            }
        }
        private string m_herstellerMultimediaInfo = "";

        /// <summary>
        /// Version of the database "normal",i.e. "General"
        /// </summary>
        public string DBModellVersion
        {
            get
            {
                return m_dbModellVersion;
            }
            private set
            {
                m_dbModellVersion = value;
            }
        }
        /// <summary>
        /// Filled from the ModellVersion column of the first Info row, or from the cache. It stays
        /// empty when the Info table has no rows.
        /// </summary>
        private string m_dbModellVersion = "";

        /// <summary>
        /// BestandsVersion - version of the database files, i.e "Refurbished".. compare DBVersion
        /// </summary>
        public string DBBestandsVersion
        {
            get
            {
                return m_dbBestandsVersion;
            }
            private set
            {
                m_dbBestandsVersion = value;
            }
        }
        /// <summary>
        /// Filled as text from the BestandsVersion column. CacheableDbInfo stores it as an integer,
        /// so any non-numeric value does not survive a round trip through the cache.
        /// </summary>
        private string m_dbBestandsVersion = "";

        /// <summary>
        /// 	DatenAnlage - some optional "Creation".. compare DBArchitektVersion
        /// </summary>	
        public string DBDatenAnlage
        {
            get
            {
                return m_dbDatenAnlage;
            }
            private set
            {
                m_dbDatenAnlage = value;
            }
        }
        private string m_dbDatenAnlage = "";




        public DateTime NeuheitVon
        {
            get;
            set;
        } = DateTime.MinValue;

        public DateTime NeuheitBis
        {
            get;
            set;
        } = DateTime.MinValue;

        public bool Readonly
        {
            get;
            // Defaults to true. Nothing in this class reads it; the write paths here are guarded
            // by m_isDrametroInReadOnlyMode instead.
            set;
        } = true;

        /// <summary>
        /// Last modification timedate of any .mdb-file of the database		
        /// </summary>		
        public DateTime DBUpdated
        {
            get
            {
                return m_dbUpdated;
            }
            private set
            {
                m_dbUpdated = value;
            }
        }
        /// <summary>
        /// MinValue means "not read yet". ReadDataBaseUpdated reads the file date only while the
        /// value is still MinValue.
        /// </summary>
        private DateTime m_dbUpdated = DateTime.MinValue;

        /// <summary>
        /// If any errors in the database are occured -this falg is false
        /// </summary>
        public bool IsCorrectDrametroDB
        {
            get
            {
                return m_isCorrectDrametroDB;
            }
        }
        /// <summary>
        /// Starts as true. MarkIncorrect is the only code that changes it, and nothing sets it
        /// back.
        /// </summary>
        private bool m_isCorrectDrametroDB = true;

        /// <summary>
        /// If you have some error in DB (you can't read it) you should call this sub to mark DB bad.
        /// </summary>
        public void MarkIncorrect()
        {
            m_isCorrectDrametroDB = false;
        }

        /// <summary>
        /// Dictionary of schemes, where
        /// Key - scheme id, and
        /// value - NummernSchema object
        /// </summary>		
        public Dictionary<string, NummernSchema> SchemaMap
        {
            get
            {
                return m_schemaMap;
            }
        }
        /// <summary>
        /// Filled by ReadIndividuellesNummernschema. After that read, the map always contains the
        /// empty-string key, which maps to an empty schema, so blank SchemaID values resolve
        /// without a special case.
        /// </summary>
        private Dictionary<string, NummernSchema> m_schemaMap = new Dictionary<string, NummernSchema>();


        /// <summary>
        /// Contains for each sani object id (5 chars) an object type id every object has
        /// (not only san) but only for those we need to overwrite, for all othe wie use null
        /// </summary>
        private readonly Dictionary<string, uint> OverridedSaniObjectTypeMap = new Dictionary<string, uint>();

        /// <summary>
        /// Contains for each sani object id (5 chars) an ean code the object has, if no ean code use null.
        /// </summary>
        private Dictionary<string, string> EANCodesMap = new Dictionary<string, string>();

        /// <summary>
        /// Contains for each sani object id (5 chars) an AdditionalDrametroInfo the object has.
        /// </summary>
        private Dictionary<string, DrametroInfoObject> AdditionalDrametroInfo = new Dictionary<string, DrametroInfoObject>();

        #region "Tables readers and corresponded fields"
        /// <summary>
        /// Product-line objects, keyed by VarObject.ID. ReadVarObjekt fills this map and
        /// ReadZuordnungTable links its entries to product groups.
        /// </summary>
        [NonSerialized()]
        private VarObjectMap m_PLMap = new VarObjectMap();

        /// <summary>
        /// Geo, Var and InfoDB are plain accessors over the fields. They return null for an
        /// instance rebuilt by a formatter, because those fields are marked NonSerialized.
        /// </summary>
        private BaseDB Geo
        {
            get
            {
                return m_geoDB;
            }
        }

        private BaseDB Var
        {
            get
            {
                return m_varDB;
            }
        }

        private IAdditionalInfoDB InfoDB
        {
            get
            {
                return m_infoDbAdapter;
            }
        }

        /// <summary>
        /// Product groups. ReadProductGroups fills this map first, and ReadVarObjekt adds only the
        /// PG ids that are not yet present.
        /// </summary>
        [NonSerialized()]
        private VarObjectMap m_PGMap = new VarObjectMap();
        /// <summary>
        /// Groups of type WG. ReadZuordnungTable links them to articles, article sets and product
        /// groups.
        /// </summary>
        [NonSerialized()]
        private VarObjectMap m_WGMap = new VarObjectMap();

        /// <summary>
        /// BG objects keyed by ID. An "AB" assignment attaches each of them to an article, and
        /// ReadBaugruppeTable resolves assemblies to them by SelZiel.
        /// </summary>
        [NonSerialized()]
        private VarObjectMap m_BGMap = new VarObjectMap();
        /// <summary>
        /// The same BG objects, keyed by description with spaces and underscores removed and
        /// upper-cased. The first BG with a given key wins. ReadBaugruppeTable uses this map to
        /// replace an assembly's BG with the one named by its VarAuswahl.
        /// </summary>
        [NonSerialized()]
        private VarObjectMap m_BGByDescriptionMap = new VarObjectMap();

        /// <summary>
        /// Scene objects read from rows of type MF, EN, MFB and ENB, keyed by ID. The first object
        /// with a given ID is kept.
        /// </summary>
        [NonSerialized()]
        SceneObjectMap m_ARMap = new SceneObjectMap();
        /// <summary>
        /// Scene objects read from rows of type AS, keyed by ID. The first object with a given ID
        /// is kept.
        /// </summary>
        [NonSerialized()]
        SceneObjectMap m_ASMap = new SceneObjectMap();		

        /// <summary>
        /// Root of the navigation tree. ReadZuordnungTable adds one synthetic child node per
        /// non-empty category and puts every article and article set into its scene-object list.
        /// </summary>
        private VarObject m_root = new VarObject();

        /// <summary>
        /// These arrays are snapshots of the map values. ReadZuordnungTable builds them after all
        /// links are made, and they stay null until then.
        /// </summary>
        private VarObject[] m_PLs;
        private VarObject[] m_PGs;
        private VarObject[] m_WGs;
        private SceneObject[] m_ARs;
        private SceneObject[] m_ASs;

        /// <summary>
        /// Characteristic variations keyed by characteristic id and version. GetOrCreateVariation
        /// adds entries on first sight while the AUSPRAEGUNG table is read.
        /// </summary>
        private VariationPropertyMap m_variations = new VariationPropertyMap();
        /// <summary>
        /// Optional-assembly variations keyed by version alone. For a repeated version, the first
        /// variation registered is kept, and ReadBaugruppeTable resolves VarVersion against this
        /// map.
        /// </summary>
        private OptionalBaugruppeVariationMap m_OptionalBaugruppeVariations = new OptionalBaugruppeVariationMap();


        private const double ModellVersion_2_2_02 = 2.0199999809265137f;

        /// <summary>
        /// Each tree accessor calls ReadMainTree first. While a read is running, IsReadingData
        /// makes that call return at once, which lets the table readers use these properties
        /// without re-entering the load.
        /// </summary>
        private VarObjectMap PLMap
        {
            get
            {
                ReadMainTree();
                return m_PLMap;
            }
        }

        /// <summary>
        /// Returns null if ReadMainTree has not completed. That happens, for example, while
        /// ReadGeometryData holds IsReadingData and the main tree was never loaded.
        /// </summary>
        public VarObject[] PLs
        {
            get
            {
                ReadMainTree();
                return m_PLs;
            }
        }

        public VarObjectMap PGMap
        {
            get
            {
                ReadMainTree();
                return m_PGMap;
            }
        }

        public VarObject[] PGs
        {
            get
            {
                ReadMainTree();
                return m_PGs;
            }
        }

        private VarObjectMap WGMap
        {
            get
            {
                ReadMainTree();
                return m_WGMap;
            }
        }

        public VarObject[] WGs
        {
            get
            {
                ReadMainTree();
                return m_WGs;
            }
        }

        public VarObjectMap BaugruppeToArticleMap
        {
            get
            {
                ReadMainTree();
                return m_BGMap;
            }
        }

        /// <summary>
        /// Unlike its siblings, this accessor does not call ReadMainTree. It is only used during
        /// the main-tree and geometry reads.
        /// </summary>
        private VarObjectMap BGByDescriptionMap
        {
            get
            {
                return m_BGByDescriptionMap;
            }
        }

        public SceneObjectMap ARMap
        {
            get
            {
                ReadMainTree();
                return m_ARMap;
            }
        }

        public SceneObject[] ARs
        {
            get
            {
                ReadMainTree();
                return m_ARs;
            }

        }

        public SceneObjectMap ASMap
        {
            get
            {
                ReadMainTree();
                return m_ASMap;
            }
        }

        public SceneObject[] ASs
        {
            get
            {
                ReadMainTree();
                return m_ASs;
            }
        }

        public VarObject Root
        {
            get
            {
                ReadMainTree();
                return m_root;
            }
        }

        /// <summary>
        /// Does not trigger ReadMainTree, so the map is empty until the main tree has been read.
        /// </summary>
        public VariationPropertyMap Variations
        {
            get
            {
                return m_variations;
            }
        }

        public OptionalBaugruppeVariationMap OptionalBaugruppeVariations
        {
            get
            {
                return m_OptionalBaugruppeVariations;
            }
        }


        /// <summary>
        /// Cache prices
        /// </summary>
        [NonSerialized()]
        Dictionary<string, double> m_PricesCache = null;
        /// <summary>
        /// DB with mappings to geometries
        /// </summary>
        private Dictionary<uint, Geometrie> m_mapGeometry = new Dictionary<uint, Geometrie>();


        /// <summary>
        /// DB with GeoObject objects
        /// </summary>
        [NonSerialized()]
        private GeoObjectMap m_GeoObjectMap = new GeoObjectMap();
        /// <summary>
        /// DB with Baugruppe objects
        /// </summary>
        [NonSerialized()]
        private BaugruppeMap m_BaugruppeMap = new BaugruppeMap();
        /// <summary>
        /// Cache of articles geometries 
        /// </summary>
        [NonSerialized()]
        private GeometryCache m_geometrieCache = null;

        /// <summary>
        /// If it's read - it's true
        /// </summary>
        private bool m_isMainTreeReaded = false;
        /// <summary>
        /// If it's true - articles shouldn't be loaded from .mdb if cache is empty (tables was cleared)
        /// </summary>
        private bool m_isGeometryReaded = false;

        #region "Cache prices"

        /// <summary>
        /// Read prices once from mDB
        /// </summary>
        public Dictionary<string, double> PricesCache
        {
            // Loads the UVP table on first access. An OLE DB error is taken to mean the table is
            // missing: the cache becomes empty and the table is created. Any other exception also
            // yields an empty cache, but no table is created.
            get
            {
                if (m_PricesCache == null)
                {
                    try
                    {
                        m_PricesCache = ReadPrices();
                    }
                    catch (OleDbException) // если таблицы нет DrametroDB - добавляем
                    {
                        m_PricesCache = new Dictionary<string, double>();
                        // The cache is assigned before the table is created, so if creation
                        // throws, the exception leaves the getter, but later accesses return the
                        // empty cache without retrying.
                        CreateTableUVP();
                    }
                    catch
                    {
                        m_PricesCache = new Dictionary<string, double>();
                    }
                }
                return m_PricesCache;
            }
        }
        #endregion

        /// <summary>
        /// Dictionary of geometrios, where
        /// Key - geometrioID
        /// Value - Geometrie object 
        /// </summary>
        public Dictionary<uint, Geometrie> MapGeometry
        {
            get
            {
                return this.m_mapGeometry;
            }
        }

        /// <summary>
        /// Dictionary of GeoObject objects, where
        /// Key - ObjektID
        /// Value - GeoObject object 
        /// </summary>
        public GeoObjectMap GeoObjects
        {
            get
            {
                return m_GeoObjectMap;
            }
        }
        /// <summary>
        /// Dictionary of Baugruppe objects, where
        /// Key - BaugruppeID
        /// Value - Baugruppe object 
        /// </summary>
        public BaugruppeMap Baugruppes
        {
            get
            {
                return m_BaugruppeMap;
            }
        }
        /// <summary>
        /// Size of geo cache!
        /// </summary>
        private readonly int GEOMETRY_CACHE_SIZE = 32;

        /// <summary>
        /// Cache of articles geometries 
        /// </summary>
        /// <remarks>
        /// Doesn't use from file every time.
        /// Reads all items geometries needed to build the Scene first time user selects it to show.
        /// Keeps only last GEOMETRY_CACHE_SIZE used.
        /// </remarks>
        public GeometryCache GeometryCache
        {
            get
            {
                if (m_geometrieCache == null)
                {
                    // Created on demand and bound to this instance. After ClearGeometryCache, the
                    // next access builds a fresh cache, so every geometry is loaded again.
                    m_geometrieCache = new GeometryCache(this, GEOMETRY_CACHE_SIZE);
                }
                return m_geometrieCache;
            }
        }

        /// <summary>
        /// Clear geometry and materials cache
        /// </summary>
        /// <remarks>
        /// This function is called in case of update file reload to force all geometries and materials were reloaded.
        /// </remarks>
        public void ClearGeometryCache()
        {
            // The methods that change normal or double-side flags call this, so that geometries
            // built with the old flags are discarded.
            m_geometrieCache = null; // Cache is cleared in the constructor.
        }

        [NonSerialized()]
        private MaterialdefinitionMap m_materialdefinitionMap = new MaterialdefinitionMap();

        /// <summary>
        /// 	Dictionary of Materialieins, where
        /// 	Key - MaterialDefID
        /// 	Value - Materialdefinition object 
        /// </summary>
        public MaterialdefinitionMap Materialdefinitions
        {
            get
            {
                return this.m_materialdefinitionMap;
            }
        }
        /// <summary>
        /// Materials keyed by MaterialID. They are built from Materialdefinitions, so the
        /// definition table must be read first. Characteristic items and assembly geometries look
        /// up their material here.
        /// </summary>
        private MaterialMap m_materialMap = new MaterialMap();

        /// <summary>
        /// 	Dictionary of Material items, where
        /// 	Key - MaterialID
        /// 	Value - Material object 
        /// </summary>
        public MaterialMap Materials
        {
            get
            {
                return this.m_materialMap;
            }
        }

        /// <summary>
        /// Point types keyed by type id. Each entry is either a PinTyp or a SocketTyp, as created
        /// by GetPinTyp and GetSocketTyp.
        /// </summary>
        private PunktTypMap m_punkttypMap = new PunktTypMap();
        /// <summary>
        /// Points keyed by PunktID. Each is a Pin or a Socket, depending on its type entry.
        /// </summary>
        private PunktMap m_punktMap = new PunktMap();
        /// <summary>
        /// For each point-group id, the list of pins and sockets listed for it in
        /// PunktgruppeHatPunkt, in table order.
        /// </summary>
        private Dictionary<uint, List<Punkt>> m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Punkt>>();

        public PunktTypMap MapPunktTyps
        {
            get
            {
                return this.m_punkttypMap;
            }
        }

        public PunktMap Punkts
        {
            get
            {
                return this.m_punktMap;
            }
        }

        public Dictionary<uint, List<Punkt>> MapPunktgruppeIDToPunkts
        {
            get
            {
                return this.m_mapPunktgruppeIDToPunkts;
            }
        }

        public Dictionary<uint, Punktgruppe> MapPunktgruppesInternal = new Dictionary<uint, Punktgruppe>();

        /// <summary>
        /// Interning table used by GetXYZ. Each vector is stored as both key and value, so that
        /// equal triples, as XYZ equality defines them, share one instance.
        /// </summary>
        [NonSerialized()]
        private Hashtable m_XYZMap = new Hashtable();


        #endregion

        #region "Support Methods"
        /// <summary>
        /// A NULL flag reads as false.
        /// </summary>
        private static bool GetBool(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
            {
                return false;
            }
            else
            {
                return r.GetBoolean(columnIndex);
            }
        }

        /// <summary>
        /// Reads a key column as text, applies the Cyrillic-to-German replacement, trims trailing
        /// blanks and upper-cases it. A NULL column is logged and gives an empty string. For
        /// example, "ab12  " becomes "AB12".
        /// </summary>
        public static string GetStrID(OleDbDataReader r, int columnIndex)
        {
            string value;
            try
            {
                value = GetStringNotNull(r, columnIndex);
            }
            catch (DrametroDBException)
            {
                return string.Empty;
            }
            return BuildID(value);
        }


        /// <summary>
        /// NULL gives an empty string here too. For a SchemaID column, that empty string is exactly
        /// the key under which SchemaMap holds the empty schema.
        /// </summary>
        private static string GetStrIDOrNull(OleDbDataReader r, int columnIndex)
        {
            return BuildID(GetString(r, columnIndex, true));
        }

        /// <summary>
        /// The null branch covers only a reader that returns null. A database NULL arrives as
        /// DBNull, which Convert.ToString turns into an empty string, so it yields an empty id. The
        /// encoding replacement is applied before the id is built.
        /// </summary>
        private static string GetStrIDOrEmpty(OleDbDataReader r, string columnName)
        {
            object value = r[columnName];
            if (value == null)
            {
                DrametroCommon.LogDrametroWarning("DrametroDB::GetStrID - Unexpected NULL value in result set  in " + columnName + " column");
                return string.Empty;
            }
            return BuildID(Convert.ToString(FixStringEncodingRuDe(Convert.ToString(value))));
        }

        /// <summary>
        /// The by-name variant without the encoding replacement. A DBNull value becomes an empty id
        /// through Convert.ToString.
        /// </summary>
        private static string GetStrID(OleDbDataReader r, string columnName)
        {
            object value = r[columnName];
            if (value == null)
            {
                DrametroCommon.LogDrametroWarning("DrametroDB::GetStrID - Unexpected NULL value in result set  in " + columnName + " column");
                return string.Empty;
            }
            return BuildID(Convert.ToString(value));
        }


        /// <summary>
        /// NULL gives an empty string. The optional flag decides whether the Cyrillic-to-German
        /// replacement runs; it runs by default.
        /// </summary>
        private static string GetString(OleDbDataReader r, int columnIndex, bool fixCyrilicCharacters = true)
        {
            if (r.IsDBNull(columnIndex))
            {
                return "";
            }
            string value = r.GetString(columnIndex);
            return fixCyrilicCharacters ? FixStringEncodingRuDe(value) : value;
        }

        /// <summary>
        /// The by-name counterpart. It tests against DBNull.Value and converts any other value with
        /// Convert.ToString, so it also accepts non-text columns.
        /// </summary>
        private static string GetString(OleDbDataReader r, string columnName, bool fixCyrilicCharacters = true)
        {
            object value = r[columnName];
            if (value == DBNull.Value)
            {
                return "";
            }

            string vlaueString = Convert.ToString(value);
            return fixCyrilicCharacters ? FixStringEncodingRuDe(vlaueString) : vlaueString;
        }

        /// <summary>
        /// NULL becomes DateTime.MinValue. Any other value goes through Convert.ToDateTime.
        /// </summary>
        private static DateTime GetDateTime(OleDbDataReader r, string columnName)
        {
            object value = r[columnName];
            if (value == DBNull.Value)
            {
                return DateTime.MinValue;
            }

            return Convert.ToDateTime(value);
        }

        /// <summary>
        /// NULL is logged and returned as an empty string; no exception is thrown. Non-null text
        /// goes through the encoding replacement.
        /// </summary>
        private static string GetStringNotNull(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
            {
                DrametroCommon.LogDrametroWarning("DrametroDB::GetStringNotNull - Unexpected NULL value in result set  in " + r.GetName(columnIndex) + " column");
                return string.Empty;
            }
            return FixStringEncodingRuDe(r.GetString(columnIndex));
        }
        /// <summary>
        /// Get rid of cyrilic characters for Russian DB mapped into "Cyrillic extended A" code page
        /// </summary>
        /// <param name="unicodeString"></param>
        /// <returns></returns>
        public static string FixStringEncodingRuDe(string unicodeString)
        {
            /*
            Cyrillic OLE DB unicode char index			Unicode correspondend char index	Symbol				Latin symbol 
            1068	B4	    228	    E4	        ä		    [cyrillic small letter ae]                  [latin small letter a with diaeresis] 
            1036	AC	    196	    C4	        Ä		    [cyrillic capital letter ae]                [latin capital letter A with diaeresis] 
            1094	B6	    246	    F6	        ö		    [cyrillic small letter o with diaeresis]    [latin small letter o with diaeresis] 
            1062	AA	    214 	D6	        Ö		    [cyrillic capital letter o with diaeresis]  [latin capital letter O with diaeresis] 
            1068	BC	    252	    FC	        ü		    [cyrillic small letter ue]                  [latin small letter u with diaeresis] 
            1068	DC	    220	    DC	        Ü	        [cyrillic capital letter ue]                [latin capital letter u with diaeresis] 
            1071	AF	    223	    DF	        ß	        [cyrillic capital letter sharp s]           [latin small letter sharp s]
            1078	8E	    263	    107	        ć       */
            unicodeString = unicodeString.Replace('ь', 'ü');
            // Each call swaps one Cyrillic letter for the Latin letter shown in the table above;
            // 'ь', for instance, becomes 'ü'. None of the target letters is itself replaced, so
            // the order of the calls does not matter. Every Cyrillic letter of this set in the
            // input is changed, wherever it appears. For example, "Mьller Дach" becomes "Müller
            // Äach".
            unicodeString = unicodeString.Replace('Ь', 'Ü');
            unicodeString = unicodeString.Replace('Я', 'ß');
            unicodeString = unicodeString.Replace('д', 'ä');
            unicodeString = unicodeString.Replace('Д', 'Ä');
            unicodeString = unicodeString.Replace('ц', 'ö');
            unicodeString = unicodeString.Replace('Ц', 'Ö');
            unicodeString = unicodeString.Replace('ж', 'ć');

            return unicodeString;
        }

        /// <summary>
        /// NULL reads as 0. The signed value is cast to uint, so in the default unchecked context a
        /// stored -1 becomes 4294967295.
        /// </summary>
        private static uint GetInt(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
            {
                return 0;
            }
            else
            {
                return (uint)r.GetInt32(columnIndex);
            }
        }

        /// <summary>
        /// NULL reads as 0. Convert.ToUInt32 accepts any numeric or numeric-text value, but throws
        /// OverflowException on a negative number, unlike the index overload.
        /// </summary>
        private static uint GetInt(OleDbDataReader r, string columnName)
        {

            object value = r[columnName];
            if ((value == null) || (value == DBNull.Value))
            {
                return 0;
            }

            return Convert.ToUInt32(value);

        }

        /// <summary>
        /// NULL reads as 0. A non-null value must come from a double column for GetDouble to accept
        /// it.
        /// </summary>
        private static double GetDouble(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
            {
                return 0;
            }
            else
            {
                return r.GetDouble(columnIndex);
            }
        }

        /// <summary>
        /// Used for key columns: NULL is logged and thrown as DrametroDBException, which aborts the
        /// whole table read.
        /// </summary>
        private static uint GetIntNotNull(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
            {
                DrametroCommon.LogDrametroWarning("DrametroDB::GetIntNotNull - Unexpected NULL value in result set  in " + r.GetName(columnIndex) + " column");
                // None of the table readers catches this exception. It therefore leaves
                // ReadMainTree or ReadGeometryData with that method's read-once flag still false.
                throw new DrametroDBException("Unexpected NULL value in result set  in " + r.GetName(columnIndex) + " column");
            }
            else
            {
                return (uint)r.GetInt32(columnIndex);
            }
        }

        /// <summary>
        /// 	Make id string from identify
        /// </summary>
        /// <param name="originalString"></param>
        /// <returns></returns>
        public static string BuildID(string originalString)
        {
            // Only trailing blanks are removed, and letters are upper-cased with the invariant
            // culture. For example, " ab " becomes " AB", keeping its leading blank. A null input
            // throws.
            return originalString.TrimEnd().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void Log(string message)
        {            
        }
        #endregion

        #region "Public methods"

        /// <summary>
        /// Read main information from .mdb files
        /// </summary>
        public void ReadMainTree()
        {
            // Once the whole read has completed, later calls cost nothing. The flag is set only
            // after every reader has returned.
            if (m_isMainTreeReaded)
            {
                return;
            }

            // IsReadingData is shared with ReadGeometryData. A call that arrives while either load
            // is running returns with no data; this is also what stops the lazy tree properties
            // from re-entering during the read. The flag is a plain field, so only LoadDatabase
            // serializes the loads with a lock.
            if (IsReadingData)
            {
                return;
            }

            IsReadingData = true;
            try
            {
                // read tables
                Var.Open();
                Geo.Open();
                // The info store stays open across every reader that consults it. The finally
                // block closes it again.
                if (InfoDB != null)
                {
                    InfoDB.OpenConnection();
                }

                // The order matters. Schemas come first because ReadVarObjekt resolves SchemaID
                // through SchemaMap. Type overrides and EAN codes are loaded before ReadVarObjekt
                // copies them onto each scene object it creates. Materials are loaded before
                // AUSPRAEGUNG, which looks items up by material id. Geo objects are read after the
                // Var objects and their links, so they can be attached to articles.
                ReadIndividuellesNummernschema();

                // Adds with Dictionary.Add, which throws ArgumentException if an object id is
                // already in the map.
                ReadOverridedSaniObjectTypes();
                ReadEANCodes();
                ReadAdditionalDrametroInfo();

                // Opens and closes the info store itself, inside the block that already holds the
                // store open.
                ReadMaterialTemplates();

                ReadVarObjekt();
                ReadZuordnungTable();
                ReadGeoObjektTable();
                ReadMaterialdefinitionTable();
                ReadMaterialTable();
                ReadAuspraegungTable();
                ReadObjektHatMerkmalTable();

                // Set only when every reader has succeeded. After an exception, the next access
                // runs the whole read again against maps that already hold the entries added
                // before the failure.
                m_isMainTreeReaded = true;
            }
            finally
            {
                // The connections are closed and IsReadingData is cleared even when a reader
                // throws, so a failed load does not block later attempts.
                Geo.Close();
                Var.Close();
                if (InfoDB != null)
                {
                    InfoDB.CloseConnection();
                }

                IsReadingData = false;
            }
        }

        public void ReadMaterialTemplates()
        {
            // Nothing is done without an info store, or when the store reports that its templates
            // are already loaded.
            if (InfoDB == null)
            {
                return;
            }

            if ((InfoDB != null) && InfoDB.IsLoadedMaterialTemplates())
            {
                return;
            }

            try
            {
                InfoDB.OpenConnection();

                // The version gates step up. Below 1.3 nothing is read; 1.3 reads the general
                // material templates; 1.4 and above also reads the per-object templates. For
                // example, a store at version 1.3 skips the second read. Each return inside the
                // try still runs the finally, which closes the store.
                if ((InfoDB.DBInfo == null) || (InfoDB.DBInfo.Version < new Version(1, 3)))
                {
                    return;
                }

                InfoDB.ReadAllMaterialTemplates();

                if ((InfoDB.DBInfo == null) || (InfoDB.DBInfo.Version < new Version(1, 4)))
                {
                    return;
                }

                InfoDB.ReadAllObjectMaterialTemplates();

            }
            finally
            {
                if (InfoDB != null)
                {
                    InfoDB.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Shared guard for both loads. It is true only while ReadMainTree or ReadGeometryData is
        /// running, and only those methods change it.
        /// </summary>
        public bool IsReadingData
        {
            get;
            private set;
        }


        /// <summary>
        /// Read main information geometry objects and materials from .mdb files
        /// </summary>
        public void ReadGeometryData()
        {

            // Does not call ReadMainTree itself. The maps it consults, such as PGMap,
            // BaugruppeToArticleMap, GeoObjects, Materials and OptionalBaugruppeVariations, are
            // filled by the main-tree read, and their lazy getters return at once while
            // IsReadingData is set. The main tree must therefore be read first, which LoadDatabase
            // ensures.
            if (m_isGeometryReaded)
            {
                return;
            }

            if (IsReadingData)
            {
                return;
            }

            IsReadingData = true;
            try
            {

                Var.Open();
                Geo.Open();

                // The order matters. Set members need the geo objects from the main tree.
                // Assemblies exist before their parent-child links. Geometry headers exist before
                // assemblies reference them. Point types, points and point groups are read before
                // groups attach pins and sockets to assemblies. Variations exist before their
                // links. Object-to-assembly links come last, because they check whether an
                // assembly already carries pins.
                ReadGeoSetHatObjektTable();
                ReadBaugruppeTable();
                ReadBaugruppeHatBaugruppeTable();
                ReadGeometry();
                ReadBaugruppeHatGeometrieTable();
                ReadPunktTypTable();
                ReadPunktTable();
                ReadPunktgruppeHatPunktTable();
                ReadBaugruppeHatPunktgruppeTable();
                ReadVariationTable();
                ReadBaugruppeHatVariationTable();
                ReadObjectHatBaugruppeTable();

                // As with the main tree, the flag is set only after every reader succeeds. Unload
                // sets it back to false.
                m_isGeometryReaded = true;
            }
            finally
            {
                Var.Close();
                Geo.Close();

                IsReadingData = false;
            }
        }

        /// <summary>
        /// Read DATABASENAME, HERSTELLERNAME, HERSTELLERADRESSE, HERSTELLERMULTIMEDIAINFO
        /// from mDB Hersteller table
        /// </summary>
        private void ReadHerstellerInfo()
        {
            // Only the first Hersteller row is read. Without rows, the manufacturer fields keep
            // their earlier values and no error is raised.
            Var.Open();

            try
            {
                // select HERSTELLERNAME from mDB Hersteller table
                const string sql =
                   "select HerstellerID, Name, Adresse, MultimediaInfo from Hersteller";
                var cmd = new OleDbCommand(sql, m_varDB.Connection);
                const int columnKey = 0;
                const int columnName = 1;
                OleDbDataReader r = cmd.ExecuteReader();
                if (r.Read())
                {
                    // The HerstellerID goes through the encoding replacement and is upper-cased,
                    // but it is not trimmed. It must equal ShortName exactly, so a trailing blank
                    // makes the check fail. For example, a short name "ABC" matches a stored
                    // "abc", but not "ABC ".
                    string sVarID = GetStringNotNull(r, columnKey).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    if (ShortName != sVarID)
                    {
                        DrametroCommon.LogDrametroWarning("DrametroDB::ReadHerstellerInfo - Hersteller Id is diffrent from DB name.");
                        // The exception reaches the constructor or ReloadDBInfo, which marks the
                        // instance incorrect.
                        throw new DrametroDBException("Hersteller Id is diffrent from DB name.");
                    }
                    // Columns 2 and 3 hold the address and the multimedia text. A NULL in either
                    // gives an empty string.
                    HerstellerName = GetString(r, columnName);
                    HerstellerAddress = GetString(r, 2);
                    HerstellerMultimediaInfo = GetString(r, 3);
                }
            }
            finally
            {
                Var.Close();
            }
        }

        /// <summary>
        /// Read HERSTELLER VERSION from mDB Info table
        /// </summary>
        private void ReadDatabaseInfo()
        {
            this.Var.Open();

            try
            {
                // Reads all columns and takes the two versions by name from the first Info row. An
                // empty table leaves both versions unchanged.
                var cmd =
                    new OleDbCommand("SELECT * FROM Info", this.m_varDB.Connection);
                OleDbDataReader r = cmd.ExecuteReader();
                if (r.Read())
                {
                    this.DBModellVersion = GetString(r, "ModellVersion");
                    this.DBBestandsVersion = GetString(r, "BestandsVersion");
                }
            }
            finally
            {
                this.Var.Close();
            }
        }

        /// <summary>
        /// Get Last write time of "GeoMap.mdb" file
        /// </summary>
        private void ReadDataBaseUpdated()
        {
            // Reads the date only while it is still unset. It is the last write time of the Geo
            // file alone, in local time as File.GetLastWriteTime returns it.
            if (DBUpdated == DateTime.MinValue)
            {
                string filePath = this.DbManager.RootDir + DrametroCommon.DrametroDBName.GetGeoName(m_shortName);
                // A missing Geo file leaves the date at MinValue, so the next call checks again.
                if (!File.Exists(filePath))
                {
                    return;
                }

                DBUpdated = File.GetLastWriteTime(filePath);
            }
        }

        /// <summary>
        /// Fills a caller-supplied dictionary from this database's ObjektTyp table. The first
        /// description seen for a type is kept. Access is locked on the dictionary, so several
        /// databases can fill one shared dictionary concurrently.
        /// </summary>
        public void ReadTypesFromDB(IDictionary typesList)
        {
            this.Geo.Open();

            try
            {
                string sql = "select ObjektTyp,Bezeichnung from ObjektTyp";
                var cmd = new OleDbCommand(sql, this.Geo.Connection);
                const int columnTyp = 0;
                const int columnBezeichnung = 1;
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        uint nTyp = GetIntNotNull(r, columnTyp); ;
                        string sBezeichnung = GetString(r, columnBezeichnung);
                        lock (typesList)
                        {
                            // Keys are boxed uint values, so an entry already stored under an int
                            // key with the same number is not recognized as a duplicate.
                            if (!typesList.Contains(nTyp))
                            {
                                typesList.Add(nTyp, sBezeichnung);
                            }
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                this.Geo.Close();
            }
        }

        /// <summary>
        /// Sets the entries by key, so a second call (a retried main tree read) replaces them.
        /// </summary>
        private void ReadIndividuellesNummernschema()
        {
            Var.Open();

            try
            {
                string sql = "select SchemaID, Schema FROM IndividuellesNummernschema";
                var cmd = new OleDbCommand(sql, Var.Connection);
                const int columnSchemaID = 0;
                const int columnSchema = 1;
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // The trimmed, upper-cased id serves as both the id and the name of the
                        // schema. A repeated id keeps the last row.
                        string sSchemaID = GetStrID(r, columnSchemaID);
                        string sSchema = GetStringNotNull(r, columnSchema);
                        var pSchema = new NummernSchema(sSchemaID, sSchemaID, sSchema);

                        SchemaMap[sSchemaID] = pSchema;
                    }
                    // Written after all the rows, so the empty id always ends up mapping to the
                    // empty schema, even if a row's id also reduced to an empty string.
                    SchemaMap[""] = NummernSchema.Empty();
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Var.Close();
            }
        }

        private void ReadOverridedSaniObjectTypes()
        {
            if (InfoDB == null)
            {
                return;
            }

            // Copies the store's object-to-type mapping into memory, so that ReadVarObjekt can
            // apply the overrides as it creates scene objects.
            foreach (var objectIDTypeID in InfoDB.GetObjectIdToTypeID())
            {
                OverridedSaniObjectTypeMap.Add(objectIDTypeID.Key, objectIDTypeID.Value);
            }
        }

        /// <summary>
        /// A cheap early read used only by the constructors. It reads the names of the PG rows, so
        /// that product groups are known before the full tree is loaded.
        /// </summary>
        private void ReadProductGroups()
        {
            Var.Open();

            try
            {
                string sql = "select ObjektTyp, ObjektID, Bezeichnung FROM Objekt";
                var cmd = new OleDbCommand(sql, Var.Connection);
                const int columnObjektTyp = 0;
                const int columnObjektID = 1;
                const int columnBezeichnung = 2;

                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        string sObjektTyp = GetStringNotNull(r, columnObjektTyp);
                        string sObjektID = GetStringNotNull(r, columnObjektID);
                        string sBezeichnung = GetString(r, columnBezeichnung);

                        var key = new VarDatabaseObjektTableForignKey(sObjektTyp, sObjektID);

                        // Types are compared exactly and case-sensitively. Rows of every type
                        // other than PG are ignored here.
                        if (sObjektTyp == "PG")
                        {
                            VarObject pObject = new VarObject(VarObjectType.PG, key, sBezeichnung, null);
                            m_PGMap.Add(pObject.ID, pObject);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Var.Close();
            }
        }

        private void ReadVarObjekt()
        {
            Var.Open();
            try
            {
                // Probes whether the optional Wann column exists, so the query selects it only
                // when present. "Wann".ToUpper() gives "WANN", which matches the upper-cased
                // cached names.
                var columns = this.GetTableColumns("Objekt", this.m_varDB.Connection);
                string sql = "select ObjektTyp, ObjektID, Bezeichnung, SchemaID, MassX, MassY, MassZ ";

                bool hasWannColumn = false;
                if (columns.Contains(("Wann").ToUpper()))
                {
                    sql += ", Wann ";
                    hasWannColumn = true;
                }
                sql += " FROM Objekt ";

                var cmd = new OleDbCommand(sql, this.m_varDB.Connection);
                // The ordinal positions match the select list above. The optional Wann column is
                // read by name instead, because it may be absent.
                const int columnObjektTyp = 0;
                const int columnObjektID = 1;
                const int columnBezeichnung = 2;
                const int columnSchemaID = 3;
                const int columnMassX = 4;
                const int columnMassY = 5;
                const int columnMassZ = 6;

                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Type and id are neither trimmed nor upper-cased here. The switch below
                        // needs an exact type code, and the id is handed to the key object as
                        // read.
                        string sObjektTyp = GetStringNotNull(r, columnObjektTyp);
                        string sObjektID = GetStringNotNull(r, columnObjektID);
                        string sBezeichnung = GetString(r, columnBezeichnung);

                        var key = new VarDatabaseObjektTableForignKey(sObjektTyp, sObjektID);

                        switch (sObjektTyp)
                        {
                            // PL objects are added without a presence check. The map getter
                            // re-enters ReadMainTree, which returns at once because IsReadingData
                            // is set.
                            case "PL":
                                VarObject pPL = new VarObject(VarObjectType.PL, key, sBezeichnung, null);
                                this.PLMap.Add(pPL.ID, pPL);
                                break;

                            case "PG":
                                VarObject pPG = new VarObject(VarObjectType.PG, key, sBezeichnung, null);
                                // Skips ids that ReadProductGroups already added, so the
                                // constructor's earlier entries are kept.
                                if (!PGMap.Contains(pPG.ID))
                                {
                                    this.PGMap.Add(pPG.ID, pPG);
                                }
                                break;

                            case "WG":
                                VarObject pWG = new VarObject(VarObjectType.WG, key, sBezeichnung, null);
                                this.WGMap.Add(pWG.ID, pWG);
                                break;

                            case "BG":
                                // The BG description is used only to build the search key below;
                                // the object itself gets an empty description.
                                VarObject pBG = new VarObject(VarObjectType.BG, key, "", null); // for performance
                                this.BaugruppeToArticleMap.Add(pBG.ID, pBG);
                                // Builds the search key from the description. For example, "Wand
                                // Hänge_Set" becomes "WANDHÄNGESET". The first BG with a given key
                                // wins.
                                string forSearch = MakeIDFromBezichnung(sBezeichnung);
                                if (!BGByDescriptionMap.Contains(forSearch))
                                {
                                    this.BGByDescriptionMap.Add(forSearch, pBG);
                                }
                                break;

                            case "AS":
                                {
                                    // Masses are multiplied by 1000 on read.
                                    // UpdateAproximateObjectSizes divides by 1000 before writing,
                                    // so a stored 0.45 becomes 450 in memory and is written back
                                    // as 0.45.
                                    double massX = GetDouble(r, columnMassX) * 1000.0;
                                    double massY = GetDouble(r, columnMassY) * 1000.0;
                                    double massZ = GetDouble(r, columnMassZ) * 1000.0;

                                    // Article sets always get the empty schema; their SchemaID
                                    // column is not consulted.
                                    SceneObject pAS = new SceneObject(VarObjectType.AS, key, sBezeichnung, NummernSchema.Empty(), this, massX, massY, massZ);
                                    if (hasWannColumn)
                                    {
                                        DateTime wann = GetDateTime(r, "Wann");
                                        pAS.UpdateDate = wann;
                                    }

                                    // The override and the EAN code are copied at creation time.
                                    // Later edits through SaveObjectTypeIDToAdditionalInfo or
                                    // SaveEANCodeAdditionalInfo update the maps only, not the
                                    // objects already built.
                                    if (OverridedSaniObjectTypeMap.ContainsKey(pAS.ObjektID))
                                    {
                                        pAS.OverridedSaniObjectTypeID = OverridedSaniObjectTypeMap[pAS.ObjektID];
                                    }

                                    if (EANCodesMap.ContainsKey(pAS.ObjektID))
                                    {
                                        pAS.EANCode = EANCodesMap[pAS.ObjektID];
                                    }

                                    // The first set with a given ID is kept, and later duplicates
                                    // are dropped.
                                    if (!ASMap.Contains(pAS.ID))
                                    {
                                        this.ASMap.Add(pAS.ID, pAS);
                                    }
                                }
                                break;

                            case "MF":
                            case "EN":
                            case "MFB":
                            case "ENB":
                                {
                                    // The SchemaID is trimmed and upper-cased. A NULL or unknown
                                    // id leaves the empty schema in place.
                                    string strTemp = GetStrIDOrNull(r, columnSchemaID);
                                    NummernSchema pNummernSchema = NummernSchema.Empty();
                                    if (this.SchemaMap.ContainsKey(strTemp))
                                    {
                                        pNummernSchema = this.SchemaMap[strTemp];
                                    }

                                    double massX = GetDouble(r, columnMassX) * 1000.0;
                                    double massY = GetDouble(r, columnMassY) * 1000.0;
                                    double massZ = GetDouble(r, columnMassZ) * 1000.0;

                                    // All four article types share one object type. OriginTyp
                                    // records the source code, so the four remain distinguishable.
                                    SceneObject pAR = new SceneObject(
                                        VarObjectType.ObjectFlag, key, sBezeichnung, pNummernSchema, this, massX, massY, massZ);
                                    //because old objects type (MF, EN, MFB and ENB) are mapped onto one -
                                    //2 new fields OriginTyp and IsKsObject was added  
                                    //to support backward compatability with Drametro kernel particulary:
                                    //binary serialization and deserialization
                                    if (sObjektTyp == "MF")
                                    {
                                        pAR.OriginTyp = VarObjectType.MF;
                                    }
                                    else if (sObjektTyp == "EN")
                                    {
                                        pAR.OriginTyp = VarObjectType.EN;
                                    }
                                    else if (sObjektTyp == "MFB")
                                    {
                                        pAR.OriginTyp = VarObjectType.MFB;
                                    }
                                    else if (sObjektTyp == "ENB")
                                    {
                                        pAR.OriginTyp = VarObjectType.ENB;
                                    }
                                    if (hasWannColumn)
                                    {
                                        DateTime wann = GetDateTime(r, "Wann");
                                        pAR.UpdateDate = wann;
                                    }

                                    if (OverridedSaniObjectTypeMap.ContainsKey(pAR.ObjektID))
                                    {
                                        pAR.OverridedSaniObjectTypeID = OverridedSaniObjectTypeMap[pAR.ObjektID];
                                    }

                                    if (EANCodesMap.ContainsKey(pAR.ObjektID))
                                    {
                                        pAR.EANCode = EANCodesMap[pAR.ObjektID];
                                    }

                                    // The first article with a given ID is kept. The same object
                                    // is later found by the assignment, characteristic and geo
                                    // readers.
                                    if (!ARMap.Contains(pAR.ID))
                                    {
                                        this.ARMap.Add(pAR.ID, pAR);
                                    }
                                }
                                break;

                            default:
                                // Any type code outside the handled set aborts the whole main-tree
                                // read, because nothing catches this exception.
                                DrametroCommon.LogDrametroWarning("DrametroDB::ReadVarObjekt - Unsupported type of object in Object(VAR) Table \"" + sObjektTyp + "\"");
                                throw new DrametroDBException("Unsupported type of object in Object(VAR) Table \"" + sObjektTyp + "\"");
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Var.Close();
            }
        }

        /// <summary>
        /// Removes spaces and underscores, then upper-cases with the invariant culture. For
        /// example, "Bad_Set 2" becomes "BADSET2". A null description yields an empty key, because
        /// StringBuilder treats null as empty.
        /// </summary>
        internal static string MakeIDFromBezichnung(string bezeichnung)
        {
            System.Text.StringBuilder strID = new System.Text.StringBuilder(bezeichnung);
            strID.Replace(" ", "");
            strID.Replace("_", "");
            return strID.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void ReadZuordnungTable()
        {
            Var.Open();

            // The query and the command are built before the try block, so the finally below
            // closes Var only once execution has passed this point.
            string sql = "SELECT ObjektID,ObjektIDZiel,Inhalt FROM ZUORDNUNG";
            var cmd = new OleDbCommand(sql, m_varDB.Connection);
            const int columnObjektID = 0;
            const int columnZielID = 1;
            const int columnInhalt = 2;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // All three columns are normalized ids. The content code is therefore
                        // matched after trimming and upper-casing.
                        string txtObjektID = GetStrID(r, columnObjektID);
                        string sObjektIDZiel = GetStrID(r, columnZielID);
                        string sInhalt = GetStrID(r, columnInhalt);

                        // The content code selects which maps are used. WA and WS put an article
                        // or an article set into a WG's scene objects. PA and PS do the same for a
                        // PG. AB makes a BG a child of an article. WP and PW link a WG and a PG in
                        // either direction, and LP makes a PG a child of a PL. Unknown codes fall
                        // through silently, and a row whose source or target is missing is
                        // skipped.
                        switch (sInhalt)
                        {
                            case "WA":
                                VarObject varObject1 = WGMap[txtObjektID];
                                if (varObject1 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                SceneObject pArtikel1 = ARMap[sObjektIDZiel];
                                if (pArtikel1 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject1.SceneObjects.Add(pArtikel1);
                                break;

                            case "WS":
                                VarObject varObject2 = WGMap[txtObjektID];
                                if (varObject2 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                SceneObject pArtikel2 = ASMap[sObjektIDZiel];
                                if (pArtikel2 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject2.SceneObjects.Add(pArtikel2);
                                break;

                            case "PA":
                                VarObject varObject3 = PGMap[txtObjektID];
                                if (varObject3 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                SceneObject pArtikel3 = ARMap[sObjektIDZiel];
                                if (pArtikel3 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject3.SceneObjects.Add(pArtikel3);
                                break;

                            case "PS":
                                VarObject varObject4 = PGMap[txtObjektID];
                                if (varObject4 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                SceneObject pArtikel4 = ASMap[sObjektIDZiel];
                                if (pArtikel4 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject4.SceneObjects.Add(pArtikel4);
                                break;

                            case "AB":
                                SceneObject varObject5 = ARMap[txtObjektID];
                                if (varObject5 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                VarObject pBaugruppe = BaugruppeToArticleMap[sObjektIDZiel];
                                if (pBaugruppe == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject5.Children.Add(pBaugruppe);
                                break;

                            case "WP":
                                VarObject varObject6 = WGMap[txtObjektID];
                                if (varObject6 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                VarObject varObject7 = PGMap[sObjektIDZiel];
                                if (varObject7 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject6.Children.Add(varObject7);
                                break;

                            case "PW":
                                VarObject varObject8 = PGMap[txtObjektID];
                                if (varObject8 == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                VarObject varObject9 = WGMap[sObjektIDZiel];
                                if (varObject9 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                varObject8.Children.Add(varObject9);
                                break;

                            case "LP":
                                VarObject op = PLMap[txtObjektID];
                                if (op == null)
                                {
                                    Log("Zuordnung table has refference to " + txtObjektID + " object in ObjektID column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                VarObject varObject10 = PGMap[sObjektIDZiel];
                                if (varObject10 == null)
                                {
                                    Log("Zuordnung table has refference to " + sObjektIDZiel + " object in ObjektIDZeil column, but Objekt table has no such object. Record ignored.");
                                    break;
                                }
                                op.Children.Add(varObject10);
                                break;
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                m_varDB.Close();
            }

            {
                // The arrays are taken after all links exist, in the map's enumeration order.
                // Every later tree step works from these snapshots.
                m_PLs = new VarObject[this.PLMap.Count];
                PLMap.Values.CopyTo(m_PLs, 0);
            }
            {
                m_PGs = new VarObject[this.PGMap.Count];
                PGMap.Values.CopyTo(m_PGs, 0);
            }
            {
                m_WGs = new VarObject[this.WGMap.Count];
                WGMap.Values.CopyTo(m_WGs, 0);
            }
            {
                m_ARs = new SceneObject[this.ARMap.Count];
                ARMap.Values.CopyTo(m_ARs, 0);
            }
            {
                m_ASs = new SceneObject[this.ASMap.Count];
                ASMap.Values.CopyTo(m_ASs, 0);
            }

            // создать дерево с полной инфой

            if (PLs.Length != 0)
            {
                // A synthetic grouping node. Its children are all the product lines, and
                // CalculateSceneObjects runs on it once they are attached.
                VarObject pNodePL = new VarObject("PLs"); ;
                pNodePL.Children.AddRange(PLs);
                pNodePL.CalculateSceneObjects();
                Root.Children.Add(pNodePL);
            }
            if (PGs.Length != 0)
            {
                VarObject pNodePG = new VarObject("PGs");
                pNodePG.Children.AddRange(PGs);
                pNodePG.CalculateSceneObjects();
                //fill PGs in Scenes
                foreach (VarObject pPG in PGs)
                {
                    // Back-links each scene object to every PG that lists it, so one article can
                    // carry several product groups.
                    foreach (SceneObject pSO in pPG.SceneObjects)
                    {
                        pSO.PGs.Add(pPG);
                    }
                }
                Root.Children.Add(pNodePG);
            }
            if (WGs.Length != 0)
            {
                VarObject pNodeWG = new VarObject("WGs");
                pNodeWG.Children.AddRange(WGs);
                pNodeWG.CalculateSceneObjects();
                //fill WGs in Scenes
                foreach (VarObject pWG in WGs)
                {
                    foreach (SceneObject pSO in pWG.SceneObjects)
                    {
                        // A scene object holds only one WG. When several WGs list it, the last one
                        // in WGs order wins.
                        pSO.WG = pWG;
                    }
                }
                Root.Children.Add(pNodeWG);
            }
            if (ARs.Length != 0)
            {
                // Articles and article sets get their own nodes, which hold the objects directly
                // as scene objects rather than as children.
                VarObject pNodeSO = new VarObject("Artikels");
                pNodeSO.SceneObjects.AddRange(ARs);
                pNodeSO.CalculateSceneObjects();
                Root.Children.Add(pNodeSO);
            }
            if (ASs.Length != 0)
            {
                VarObject pNodeSO = new VarObject("ArtikelSets");
                pNodeSO.SceneObjects.AddRange(ASs);
                pNodeSO.CalculateSceneObjects();
                Root.Children.Add(pNodeSO);
            }
            // Root lists every article set and then every article, and the list is sorted
            // afterwards, so the order of the two AddRange calls does not decide the final order.
            Root.SceneObjects.AddRange(ASs);
            Root.SceneObjects.AddRange(ARs);
            // Sorting  SceneObjects.
            Root.SortSceneObjects();
        }

        private void ReadAuspraegungTable()
        {
            Var.Open();

            // Key is an optional column. It is selected only when present, so columnKey at
            // position 11 is valid only when hasKeyName is true.
            string sql = "SELECT MerkmalsID, Version, Code, SekMerkmalsID, SekVersion, SekCode, Auswahl, Geometriegruppe, Wert, Standard, Infotext";
            var columns = GetTableColumns("AUSPRAEGUNG", m_varDB.Connection);
            bool hasKeyName = false;
            if (columns.Contains(("Key").ToUpper()))
            {
                sql += ", Key ";
                hasKeyName = true;
            }
            sql += " FROM AUSPRAEGUNG";
            var cmd = new OleDbCommand(sql, m_varDB.Connection);

            const int columnMerkmalsID = 0;
            const int columnVersion = 1;
            const int columnCode = 2;
            const int columnSekMerkmalsID = 3;
            const int columnSekVersion = 4;
            const int columnSekCode = 5;
            const int columnAuswahl = 6;
            const int columnGeometriegruppe = 7;
            const int columnWert = 8;
            const int columnStandard = 9;
            const int columnInfotext = 10;
            const int columnKey = 11;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // GetVariation registers a variation the first time it is seen. An
                        // unsupported characteristic yields null, and the row is skipped.
                        string sMerkmalsID = GetStrID(r, columnMerkmalsID);
                        string sVersion = GetStrID(r, columnVersion);
                        var pVariation = GetVariation(sMerkmalsID, sVersion);
                        if (pVariation == null)
                        {
                            Log("Not supported variation type (" + sMerkmalsID + "  " + sVersion + ")");
                            continue;
                        }
                        string sCode = GetStrID(r, columnCode);
                        // The item for this code within the variation. Properties set below
                        // accumulate on it across all rows that carry the same code.
                        VariationPropertyItem pVariationItem = pVariation.GetItem(sCode);

                        if (!pVariation.IsSecondary)
                        {
                            // Only the first row of a primary variation sets its description, even
                            // when that value is an empty string, because GetString never returns
                            // null.
                            if (pVariation.Description == null)
                            {
                                pVariation.Description = GetString(r, columnInfotext);
                            }

                            pVariationItem.Description = GetString(r, columnWert);
                            bool hasDefault = GetBool(r, columnStandard);
                            // A later row flagged as standard replaces an earlier default, so the
                            // last flagged row decides.
                            if (hasDefault)
                            {
                                pVariation.Values.Default = pVariationItem;
                            }
                        }

                        string sSekMerkmalsID = GetString(r, columnSekMerkmalsID);

                        // The length is tested before trimming. A value of blanks therefore passes
                        // this test, becomes an empty id and finds no variation.
                        if (sSekMerkmalsID.Length > 0)
                        {
                            sSekMerkmalsID = BuildID(sSekMerkmalsID);
                            string sSekVersion = GetStrID(r, columnSekVersion);
                            VariationProperty pSecondaryVariation = GetVariation(sSekMerkmalsID, sSekVersion);
                            string sSekCode = GetStrID(r, columnSekCode);

                            if (pSecondaryVariation != null)
                            {
                                VariationPropertyItem pSecondaryVariationItem = pSecondaryVariation.GetItem(sSekCode);

                                // Links the item to the item of the secondary characteristic,
                                // which GetItem looks up under the secondary code.
                                pVariationItem.Secondary = pSecondaryVariationItem;
                            }
                            else
                            {
                                Log("Not supported secondary variation type (" + sSekMerkmalsID + "  " + sSekVersion + ")");
                            }
                        }

                        switch (sMerkmalsID)
                        {
                            case "ADJ":
                            case "GL":
                            case "FP":
                                {
                                    string sGeometriegruppe = GetStrID(r, columnGeometriegruppe);

                                    // The cast holds because GetOrCreateVariation creates a
                                    // MaterialVariation for exactly these three ids. The geometry
                                    // group is set on every row, so the last row wins.
                                    MaterialVariation pMaterialVariation = (MaterialVariation)pVariation;
                                    pMaterialVariation.Geometriegruppe = sGeometriegruppe;

                                    MaterialVariationItem pMaterialVariationItem = (MaterialVariationItem)pVariationItem;
                                    // Auswahl must be numeric text. uint.Parse throws on an empty
                                    // or non-numeric value and aborts the load. The material must
                                    // already be in Materials, which is why the material tables
                                    // are read first.
                                    pMaterialVariationItem.Material = Materials[uint.Parse(GetStringNotNull(r, columnAuswahl))];
                                }
                                break;
                            case "KG":
                            case "VB":
                            case "AT":
                            case "AV":
                                {
                                    // For option-type characteristics, the selection code is
                                    // stored normalized. The Key value is read only when the
                                    // column exists.
                                    pVariationItem.Auswahl = GetStrID(r, columnAuswahl);
                                    if (hasKeyName)
                                    {
                                        pVariationItem.Key = GetInt(r, columnKey);
                                    }
                                }
                                break;
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                m_varDB.Close();
            }
        }

        /// <summary>
        /// Binds the shared lookup-or-create routine to this instance's two variation maps and its
        /// Log method.
        /// </summary>
        private VariationProperty GetVariation(string merkmalsID, string version)
        {
            return GetOrCreateVariation(Variations, OptionalBaugruppeVariations, merkmalsID, version, Log);
        }

        /// <summary>
        /// Shared by the Access and the XML database: looks the variation up in the given maps and
        /// creates it on first use.
        /// </summary>
        internal static VariationProperty GetOrCreateVariation(VariationPropertyMap Variations,
            OptionalBaugruppeVariationMap OptionalBaugruppeVariations, string merkmalsID, string version,
            Action<string> Log)
        {
            // Looks up by characteristic id and version. Only a miss reaches the switch below.
            var pVariation = Variations[merkmalsID, version];

            if (pVariation == null)
            {
                switch (merkmalsID)
                {
                    case "ADJ":
                    case "GL":
                    case "FP":
                        pVariation = new MaterialVariation();
                        break;
                    case "VB":
                    case "KG":
                    case "AV":
                        // Optional-assembly variations are also indexed by version alone. When
                        // that version already exists there, the new object is still added to
                        // Variations, but the version index keeps pointing at the first object.
                        var val = new OptionalBaugruppeVariation();
                        if (OptionalBaugruppeVariations.Contains(version))
                        {
                            Log("Optional BaugruppeVariation version exists: " + version);

                        }
                        else
                        {
                            OptionalBaugruppeVariations.Add(version, val);
                        }
                        pVariation = val;
                        break;
                    case "AT":
                        pVariation = new LeftRightVariation();
                        break;

                    // открытые размеры
                    case "BR":
                    // Open-dimension characteristics and unknown ids return null and are not
                    // registered, so each later row for them runs this switch again.
                    case "HO":
                    case "DP":
                        // пока пропускаем
                        return null;

                    default:
                        // непонятный тип
                        return null;
                }
                // Stamps the key fields before adding, so the map can index the new variation
                // under its id and version.
                pVariation.MerkmalsID = merkmalsID;
                pVariation.Version = version;
                Variations.Add(pVariation);
            }
            return pVariation;
        }


        private void ReadObjektHatMerkmalTable()
        {
            Var.Open();
            // Reads all columns and takes them by name. The object id goes through the encoding
            // replacement, while the type and characteristic columns do not.
            string sql = "SELECT * FROM ObjektHatMerkmal";
            var cmd = new OleDbCommand(sql, Var.Connection);
            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        string objektTyp = GetStrID(r, "ObjektTyp");
                        string sObjektID = GetStrIDOrEmpty(r, "ObjektID");
                        VarObject pVarObject = null;
                        // The type code decides which map is searched. All four article codes
                        // share ARMap. PL and any other code leave the object null, and the row is
                        // skipped.
                        switch (objektTyp)
                        {
                            case "PG":
                                pVarObject = PGMap[sObjektID];
                                break;
                            case "WG":
                                pVarObject = WGMap[sObjektID];
                                break;
                            case "BG":
                                pVarObject = BaugruppeToArticleMap[sObjektID];
                                break;
                            case "AS":
                                pVarObject = ASMap[sObjektID];
                                break;
                            case "MF":
                            case "EN":
                            case "MFB":
                            case "ENB":
                                //Because of a bug
                                pVarObject = ARMap[sObjektID];
                                break;
                        }
                        if (pVarObject == null)
                        {
                            Log("Var object " + objektTyp + " " + sObjektID + " not found or variation not supported (table ObjektHatMerkmal)");
                            continue;
                        }

                        string sMerkmalsID = GetStrID(r, "MerkmalsID");
                        string sVersion = GetStrID(r, "Version");
                        // Only variations already registered while AUSPRAEGUNG was read are
                        // accepted, so that table has to be read first.
                        VariationProperty pVariation = Variations[sMerkmalsID, sVersion];

                        if (pVariation == null)
                        {
                            Log("variation not found " + sMerkmalsID + " " + sVersion);
                            continue;
                        }

                        string txtSchemaID = GetStrID(r, "SchemaID");
                        NummernSchema pNummernSchema = NummernSchema.Empty();
                        // A NULL or unknown schema id leaves the empty schema in place.
                        if (this.SchemaMap.ContainsKey(txtSchemaID))
                        {
                            pNummernSchema = this.SchemaMap[txtSchemaID];
                        }
                        // NULL reads as 0. A negative stored value throws OverflowException
                        // through Convert.ToUInt32.
                        uint nPosition = GetInt(r, "Position");
                        uint nAnzZeichen = GetInt(r, "AnzZeichen");

                        HatVariation pHatVariation = new HatVariation(pVariation, pNummernSchema, nPosition, nAnzZeichen);

                        //2005.11.06: Version und MerkmalsId Wechseln
                        pVarObject.Variations.Add(pHatVariation);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                m_varDB.Close();
            }
        }

    #endregion

        #region "Read Geo" and supporting

        private void ReadGeoObjektTable()
        {
            Geo.Open();
            // Reads one geo object per row of the Geo database's OBJEKT table. Each carries
            // rotation and scale vectors and three height and distance values.
            string sql =
                "SELECT ObjektID, Artikelnummer, ObjektTyp, " +
                "rotationX, rotationY, rotationZ, " +
                "skalierungX, skalierungY, skalierungZ, " +
                "einbauhoehe, bezugshoehe, wandabstand " +
                "FROM OBJEKT";
            var cmd = new OleDbCommand(sql, this.Geo.Connection);
            const int columnObjektID = 0;
            const int columnArtikelnummer = 1;
            const int columnObjektTyp = 2;
            const int columnRotationX = 3;
            const int columnRotationY = 4;
            const int columnRotationZ = 5;
            const int columnSkalierungX = 6;
            const int columnSkalierungY = 7;
            const int columnSkalierungZ = 8;
            const int columnEinbauhoehe = 9;
            const int columnBezugshoehe = 10;
            const int columnWandabstand = 11;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // The id must be non-NULL, while a NULL type reads as 0. All the measures
                        // default to 0 when NULL.
                        uint objektID = GetIntNotNull(r, columnObjektID);
                        uint nObjektTyp = GetInt(r, columnObjektTyp);
                        double rotationX = GetDouble(r, columnRotationX);
                        double rotationY = GetDouble(r, columnRotationY);
                        double rotationZ = GetDouble(r, columnRotationZ);
                        double skalierungX = GetDouble(r, columnSkalierungX);
                        double skalierungY = GetDouble(r, columnSkalierungY);
                        double skalierungZ = GetDouble(r, columnSkalierungZ);
                        double nEinbaugruppe = GetDouble(r, columnEinbauhoehe);
                        double nBezugsgruppe = GetDouble(r, columnBezugshoehe);
                        double nGeostellgruppe = GetDouble(r, columnWandabstand);

                        GeoObject pGeoObject = new GeoObject(objektID, nObjektTyp,
                            GetXYZ(rotationX, rotationY, rotationZ),
                            GetXYZ(skalierungX, skalierungY, skalierungZ),
                            nEinbaugruppe, nBezugsgruppe, nGeostellgruppe);
                        // Every row is registered, whether or not an article claims it, so that
                        // set members and assembly links can still resolve the id.
                        GeoObjects.Add(objektID, pGeoObject);

                        // Linken geometrische  Objekte with Zwischenobjekten

                        // Geo object should know VarObject to perform SetAllowDoubleSide() correctly.
                        string strObjektID = BuildID(GetString(r, columnArtikelnummer));
                        // The article number is normalized and looked up first in the articles,
                        // then in the article sets. An id present in both resolves to the article.
                        SceneObject drametroWrappeObject = this.ARMap[strObjektID];
                        if (drametroWrappeObject == null)
                        {
                            drametroWrappeObject = this.ASMap[strObjektID];
                        }
                        if (drametroWrappeObject != null)
                        {
                            // The first geo object that claims an article or set is kept. Later
                            // ones stay in GeoObjects but are not attached.
                            if (drametroWrappeObject.GeoObject != null)
                            {
                                Log("Multiple refferences to VarObject " + strObjektID);
                            }
                            else
                            {
                                drametroWrappeObject.GeoObject = pGeoObject;
                            }
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        /// <summary>
        /// Check existing of objects by types
        /// </summary>
        /// <param name="objectTypeIDs"> list of types </param>
        /// <returns></returns>
        public bool HasObjectsOfTypes(List<uint> objectTypeIDs)
        {
            // Answers with a single COUNT over the Geo OBJEKT table. The type ids are joined into
            // an IN list; for example, [3, 7] becomes "3, 7". The list must not be empty, or the
            // IN clause has no members.
            Geo.Open();
            bool result = false;
            string strTypes = string.Empty;
            foreach (var nObjektTyp in objectTypeIDs)
            {
                if (strTypes == string.Empty)
                {
                    strTypes = nObjektTyp.ToString();
                }
                else
                {
                    strTypes = strTypes + ", " + nObjektTyp;
                }
            }
            string sql =
                "SELECT Count(*) AS countObjects " +
                "FROM OBJEKT WHERE ObjektTyp in ( " + strTypes + " )";
            try
            {
                var cmd = new OleDbCommand(sql, this.Geo.Connection);
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        uint count = GetInt(r, 0);
                        // Any positive count makes the result true. A NULL count reads as 0.
                        if (count > 0)
                        {
                            result = true;
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
            return result;
        }

        private void ReadGeoSetHatObjektTable()
        {
            Geo.Open();
            string sql =
                "SELECT ObjektID, SetID, " +
                "translationX, translationY, translationZ, " +
                "rotationX, rotationY, rotationZ " +
                "FROM SETHATOBJEKT";
            var cmd = new OleDbCommand(sql, this.Geo.Connection);


            const int columnObjektID = 0;
            const int columnSetID = 1;
            const int columnTranslationX = 2;
            const int columnTranslationY = 3;
            const int columnTranslationZ = 4;
            const int columnRotationX = 5;
            const int columnRotationY = 6;
            const int columnRotationZ = 7;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Both ids must be non-NULL. They resolve against GeoObjects, which the
                        // main-tree read filled.
                        uint pSetID = GetIntNotNull(r, columnSetID);
                        GeoObject pSetGeoObject = GeoObjects[pSetID];
                        uint pObjektID = GetIntNotNull(r, columnObjektID);
                        GeoObject pGeoObject = GeoObjects[pObjektID];


                        double nTranslationX = GetDouble(r, columnTranslationX);
                        double nTranslationY = GetDouble(r, columnTranslationY);
                        double nTranslationZ = GetDouble(r, columnTranslationZ);

                        double rotationX = GetDouble(r, columnRotationX);
                        double rotationY = GetDouble(r, columnRotationY);
                        double rotationZ = GetDouble(r, columnRotationZ);

                        // A row that refers to an unknown set or member is skipped; the measures
                        // read above are discarded.
                        if (pSetGeoObject == null || pGeoObject == null)
                        {
                            Log("Refference in SetHatObject to unexisting ObjektID " + pSetID + " or " + pObjektID);
                            continue;
                        }

                        // The member is attached with its translation and rotation. This table
                        // carries no scale.
                        HatGeoObject hatSetHatObjekt = new HatGeoObject(
                            pGeoObject,
                            GetXYZ(nTranslationX, nTranslationY, nTranslationZ),
                            GetXYZ(rotationX, rotationY, rotationZ));
                        pSetGeoObject.Children.Add(hatSetHatObjekt);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        private void ReadBaugruppeTable()
        {
            Geo.Open();
            // Auspraegung_Key is optional. It is selected and read only when the cached column
            // list contains it.
            string sql =
                "SELECT BaugruppeID, SelZiel, SelProduktgruppe, VarVersion, VarAuswahl, VarGeometriegruppe ";
            var columns = GetTableColumns("BAUGRUPPE", this.Geo.Connection);
            bool hasAuspraegung_Key = false;
            if (columns.Contains(("Auspraegung_Key").ToUpper()))
            {
                sql += ", Auspraegung_Key ";
                hasAuspraegung_Key = true;
            }
            sql += " FROM BAUGRUPPE";

            var cmd = new OleDbCommand(sql, Geo.Connection);
            const int columnBaugruppeID = 0;
            const int columnSelZiel = 1;
            const int columnSelProduktgruppe = 2;
            const int columnVarVersion = 3;
            const int columnVarAuswahl = 4;
            const int columnVarGeometriegruppe = 5;
            const int columnAuspraegung_Key = 6;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    // Groups assemblies into interchangeable sets for this one read. The key is
                    // "1" plus the geometry group, or "2" plus SelZiel when the group is blank;
                    // for example, "1GRP" or "2BG01". The prefixes keep the two kinds from
                    // colliding.
                    var optionalBaugruppeCollectionA = new BaugruppeCollectionMap();

                    while (r.Read())
                    {
                        uint nBaugruppeID = GetIntNotNull(r, columnBaugruppeID);
                        string sSelZiel = BuildID(GetString(r, columnSelZiel));
                        string sVarGeometriegruppe = BuildID(GetString(r, columnVarGeometriegruppe));

                        Baugruppe pBaugruppe = new Baugruppe(nBaugruppeID);
                        // Every assembly is registered, including those that carry no selection
                        // data, so that later link tables can find them.
                        Baugruppes.Add(nBaugruppeID, pBaugruppe);
                        if (hasAuspraegung_Key)
                        {
                            pBaugruppe.Auspraegung_Key = GetInt(r, columnAuspraegung_Key);
                        }

                        // Rows with neither a target nor a geometry group take no part in any
                        // option set.
                        if (sSelZiel == "" && sVarGeometriegruppe == "")
                        {
                            continue;
                        }

                        pBaugruppe.VarGeometryGroup = sVarGeometriegruppe;
                        pBaugruppe.SelZiel = sSelZiel;

                        string sSelKey = sVarGeometriegruppe != "" ? "1" + sVarGeometriegruppe : "2" + sSelZiel;
                        BaugruppeCollection cl = optionalBaugruppeCollectionA[sSelKey];
                        if (cl == null)
                        {
                            cl = new BaugruppeCollection();
                            optionalBaugruppeCollectionA.Add(sSelKey, cl);
                        }
                        cl.Add(pBaugruppe);

                        // All members of one set share the same collection instance, so each
                        // assembly sees its siblings through OptionalBaugruppes.
                        pBaugruppe.OptionalBaugruppes = cl;

                        string sProduktgruppe = BuildID(GetString(r, columnSelProduktgruppe));
                        // The PG and the BG are resolved only when a product group is named. A
                        // missing PG or BG leaves the corresponding property unset.
                        if (sProduktgruppe != "")
                        {
                            VarObject pProduktgruppe = this.PGMap[sProduktgruppe];
                            if (pProduktgruppe == null)
                            {
                                Log("Refference to nonexisting PG in Baugruppe table (" + sProduktgruppe + ")");
                            }
                            else
                            {
                                pBaugruppe.PG = pProduktgruppe;
                            }

                            VarObject pBaugruppeBG = BaugruppeToArticleMap[sSelZiel];
                            if (pBaugruppeBG == null)
                            {
                                Log("Refference to nonexisting BG in Baugruppe table (" + sSelZiel + ")");
                            }
                            else
                            {
                                pBaugruppe.BG = pBaugruppeBG;
                            }
                        }

                        pBaugruppe.SelProduktgruppe = sProduktgruppe;

                        string sVarVersion = BuildID(GetString(r, columnVarVersion));
                        if (sVarVersion != "")
                        {
                            pBaugruppe.VarVersion = sVarVersion;

                            // VarVersion is resolved against the version index that
                            // GetOrCreateVariation filled while AUSPRAEGUNG was read.
                            OptionalBaugruppeVariation pVariation = OptionalBaugruppeVariations[sVarVersion];
                            if (pVariation == null)
                            {
                                Log("Refference to non-existing Version in Baugruppe table (" + sVarVersion + ")");
                            }
                            else
                            {
                                string sVarAuswahl = BuildID(GetString(r, columnVarAuswahl));
                                pBaugruppe.VarAuswahl = sVarAuswahl;
                                List<OptionalBaugruppeVariationItem> pVariationItemList = pVariation.GetItemByAuswahl(sVarAuswahl);

                                // When no item matches the selection, the selection is kept in
                                // BadAuswahl, and the assembly gets no variation items.
                                if (pVariationItemList.Count == 0)
                                {
                                    pBaugruppe.BadAuswahl = sVarAuswahl;

                                    Log("Refference to nonexisting Version in Baugruppe table (" + sVarVersion + ")");
                                }
                                else
                                {
                                    if (pBaugruppe.VariationPropertyItems == null)
                                    {
                                        pBaugruppe.VariationPropertyItems = new List<OptionalBaugruppeVariationItem>();
                                    }
                                    pBaugruppe.VariationPropertyItems.AddRange(pVariationItemList);
                                    foreach (OptionalBaugruppeVariationItem pItem in pVariationItemList)
                                    {
                                        //dieser Aufruf wird gebraucht, wenn eine Optionalevariation zwei Artikel enthaelt
                                        //die gleiche Baugruppe aber verschiedene Variationen (z.B.: Baugruppe mit verschiedenen Fugenfarben link/rechts)
                                        if (pItem.Baugruppe == null)
                                        {
                                            // Each item keeps the first assembly that claimed it.
                                            // Later assemblies only add the item to their own
                                            // list.
                                            pItem.Baugruppe = pBaugruppe;
                                        }
                                    }
                                }

                                // Whether or not items matched, a BG whose description reduces to
                                // the same key as VarAuswahl replaces the BG found through
                                // SelZiel.
                                VarObject pArtikelBG = BGByDescriptionMap[MakeIDFromBezichnung(sVarAuswahl)];
                                if (pArtikelBG != null)
                                {
                                    pBaugruppe.BG = pArtikelBG; // заместили тот артикул, который неправильно был указан
                                }
                            }
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadObjectHatBaugruppeTable()
        {
            Geo.Open();
            string sql =
                "SELECT ObjektID, BaugruppeID, " +
                "translationX, translationY, translationZ, " +
                "rotationX, rotationY, rotationZ, " +
                "skalierungX, skalierungY, skalierungZ " +
                "FROM ObjektHatBaugruppe";

            var cmd = new OleDbCommand(sql, Geo.Connection);
            const int columnObjektID = 0;
            const int columnBaugruppeID = 1;
            const int columnTranslationX = 2;
            const int columnTranslationY = 3;
            const int columnTranslationZ = 4;
            const int columnRotationX = 5;
            const int columnRotationY = 6;
            const int columnRotationZ = 7;
            const int columnSkalierungX = 8;
            const int columnSkalierungY = 9;
            const int columnSkalierungZ = 10;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Both ids must be non-NULL and must resolve. If either is unknown, the
                        // row is skipped.
                        uint nObjektID = GetIntNotNull(r, columnObjektID);
                        GeoObject pGeoObject = GeoObjects[nObjektID];

                        uint nBaugruppeID = GetIntNotNull(r, columnBaugruppeID);
                        Baugruppe pBaugruppe = Baugruppes[nBaugruppeID];

                        if (pGeoObject == null || pBaugruppe == null)
                        {
                            if (pGeoObject == null)
                            {
                                Log("ObjectHatBaugruppe contains refference to unegzisting object " + nObjektID);
                            }
                            else
                            {
                                Log("ObjectHatBaugruppe contains refference to unegzisting baugruppe " + nBaugruppeID);
                            }
                            continue;
                        }

                        // An assembly that carries pins, directly or through its option set, is
                        // recorded only as a pin assembly, without the transform from this row.
                        if (pBaugruppe.HasPins || pBaugruppe.HasPinsOptionalBaugruppes)
                        {
                            // добавляем в список пинов обертки
                            pGeoObject.PinBaugruppes.Add(pBaugruppe);
                        }
                        else
                        {
                            List<Baugruppe> pinGroupBaugruppen = pBaugruppe.GetPinBaugruppes();
                            // Otherwise, any pin-carrying assemblies returned for it are recorded
                            // as pin assemblies, and the assembly itself is still attached with
                            // its translation, rotation and scale.
                            if (pinGroupBaugruppen.Count > 0)
                            {
                                // если в детях есть пины, надо использовать их, а не саму группу
                                pGeoObject.PinBaugruppes.AddRange(pinGroupBaugruppen);
                            }
                            double nTranslationX = GetDouble(r, columnTranslationX);
                            double nTranslationY = GetDouble(r, columnTranslationY);
                            double nTranslationZ = GetDouble(r, columnTranslationZ);

                            double nRotationX = GetDouble(r, columnRotationX);
                            double nRotationY = GetDouble(r, columnRotationY);
                            double nRotationZ = GetDouble(r, columnRotationZ);

                            double nSkalierungX = GetDouble(r, columnSkalierungX);
                            double nSkalierungY = GetDouble(r, columnSkalierungY);
                            double nSkalierungZ = GetDouble(r, columnSkalierungZ);

                            HatBaugruppe hatBaugruppe = new HatBaugruppe(pBaugruppe,
                                GetXYZ(nTranslationX, nTranslationY, nTranslationZ),
                                GetXYZ(nRotationX, nRotationY, nRotationZ),
                                GetXYZ(nSkalierungX, nSkalierungY, nSkalierungZ));
                            pGeoObject.Baugruppes.Add(hatBaugruppe);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadBaugruppeHatGeometrieTable()
        {
            Geo.Open();
            const string yukon = "SELECT BaugruppeID, GeometrieID, MaterialID, Geometriegruppe, "
                + "translationX, translationY, translationZ, "
                + "rotationX, rotationY, rotationZ, "
                + "skalierungX, skalierungY, skalierungZ "
                + "FROM BaugruppeHatGeometrie";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            const int columnBaugruppeID = 0;
            const int columnGeometriegruppeID = 1;
            const int columnMaterialID = 2;
            const int columnGeometriegruppe = 3;
            const int columnTranslationX = 4;
            const int columnTranslationY = 5;
            const int columnTranslationZ = 6;
            const int columnRotationX = 7;
            const int columnRotationY = 8;
            const int columnRotationZ = 9;
            const int columnSkalierungX = 10;
            const int columnSkalierungY = 11;
            const int columnSkalierungZ = 12;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // An unknown assembly or material skips the row. The material must already
                        // be in Materials from the main-tree read.
                        uint nBaugruppeID = GetIntNotNull(r, columnBaugruppeID);
                        Baugruppe pBaugruppe = this.Baugruppes[nBaugruppeID];
                        if (pBaugruppe == null)
                        {
                            Log("Refference to unegsisting or damaged baugruppe in BaugruppeHateometry table " + nBaugruppeID);
                            continue;
                        }

                        uint nGeometrieID = GetIntNotNull(r, columnGeometriegruppeID);
                        uint nMaterialID = GetIntNotNull(r, columnMaterialID);
                        Material pMaterial = Materials[nMaterialID];
                        if (pBaugruppe == null || pMaterial == null)
                        {
                            if (pBaugruppe == null)
                            {
                                Log("BaugruppeHatGeometrie contains refference to unegzisting baugruppe " + nBaugruppeID);
                            }
                            else
                            {
                                Log("BaugruppeHatGeometrie contains refference to unegzisting material " + nMaterialID);
                            }
                            continue;
                        }
                        // The geometry group name is normalized like an id. The three vectors are
                        // interned through GetXYZ.
                        string strGeometriegruppe = GetStrID(r, columnGeometriegruppe);

                        double nTranslationX = GetDouble(r, columnTranslationX);
                        double nTranslationY = GetDouble(r, columnTranslationY);
                        double nTranslationZ = GetDouble(r, columnTranslationZ);

                        double nRotationX = GetDouble(r, columnRotationX);
                        double nRotationY = GetDouble(r, columnRotationY);
                        double nRotationZ = GetDouble(r, columnRotationZ);

                        double nSkalierungX = GetDouble(r, columnSkalierungX);
                        double nSkalierungY = GetDouble(r, columnSkalierungY);
                        double nSkalierungZ = GetDouble(r, columnSkalierungZ);

                        HatGeometrie pHatGeometrie = new HatGeometrie(nGeometrieID, pMaterial, strGeometriegruppe,
                            GetXYZ(nTranslationX, nTranslationY, nTranslationZ),
                            GetXYZ(nRotationX, nRotationY, nRotationZ),
                            GetXYZ(nSkalierungX, nSkalierungY, nSkalierungZ));
                        // The link is added before its geometry is resolved. A link whose geometry
                        // id is missing from MapGeometry stays attached, with no geometry
                        // assigned.
                        pBaugruppe.Geometries.Add(pHatGeometrie);

                        // MapGeometry holds headers only; the geometry text is fetched later
                        // through ReadVRML.
                        if (MapGeometry.ContainsKey(nGeometrieID))
                        {
                            pHatGeometrie.Geometrie = MapGeometry[nGeometrieID];
                        }
                        else
                        {
                            Log("Geometry with id = " + nGeometrieID + " not found. Table BaugruppeHatGeometrie");
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        private void ReadBaugruppeHatBaugruppeTable()
        {
            Geo.Open();
            string sql =
              "SELECT BaugruppeIDParent, BaugruppeIDChild, " +
              "translationX, translationY, translationZ, " +
              "rotationX, rotationY, rotationZ, " +
              "skalierungX, skalierungY, skalierungZ " +
              "FROM BaugruppeHatBaugruppe";

            var cmd = new OleDbCommand(sql, this.Geo.Connection);
            const int columnBaugruppeIDParent = 0;
            const int columnBaugruppeIDChild = 1;
            const int columnTranslationX = 2;
            const int columnTranslationY = 3;
            const int columnTranslationZ = 4;
            const int columnRotationX = 5;
            const int columnRotationY = 6;
            const int columnRotationZ = 7;
            const int columnSkalierungX = 8;
            const int columnSkalierungY = 9;
            const int columnSkalierungZ = 10;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Both ids must be non-NULL and must resolve. One child can appear under
                        // several parents, each with its own transform.
                        uint nParentBaugruppeID = GetIntNotNull(r, columnBaugruppeIDParent);
                        Baugruppe pBaugruppeParent = Baugruppes[nParentBaugruppeID];

                        uint nChildBaugruppeID = GetIntNotNull(r, columnBaugruppeIDChild);
                        Baugruppe pBaugruppeChild = Baugruppes[nChildBaugruppeID];

                        if (pBaugruppeParent == null || pBaugruppeChild == null)
                        {
                            Log("BaugruppeHatBaugruppe contains refference to unegzisting baugruppe " + nParentBaugruppeID + " or " + nChildBaugruppeID);
                            continue;
                        }

                        double nTranslationX = GetDouble(r, columnTranslationX);
                        double nTranslationY = GetDouble(r, columnTranslationY);
                        double nTranslationZ = GetDouble(r, columnTranslationZ);

                        double nRotationX = GetDouble(r, columnRotationX);
                        double nRotationY = GetDouble(r, columnRotationY);
                        double nRotationZ = GetDouble(r, columnRotationZ);

                        double nSkalierungX = GetDouble(r, columnSkalierungX);
                        double nSkalierungY = GetDouble(r, columnSkalierungY);
                        double nSkalierungZ = GetDouble(r, columnSkalierungZ);

                        HatBaugruppe pHatBaugruppe = new HatBaugruppe(
                            pBaugruppeChild,
                            GetXYZ(nTranslationX, nTranslationY, nTranslationZ),
                            GetXYZ(nRotationX, nRotationY, nRotationZ),
                            GetXYZ(nSkalierungX, nSkalierungY, nSkalierungZ));
                        pBaugruppeParent.Baugruppes.Add(pHatBaugruppe);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadMaterialdefinitionTable()
        {
            Geo.Open();
            // Reads colours and lighting values per material definition. Every NULL numeric value
            // becomes 0.
            const string yukon =
                "SELECT MaterialDefID, DiffuseR, DiffuseG, DiffuseB, "
                + "EmissiveR, EmissiveG, EmissiveB, "
                + "SpecularR, SpecularG, SpecularB, "
                + "AmbientIntensity, Shininess, IdealeReflexion, Transparency, Bezeichnung "
                + "FROM Materialdefinition";
            var cmd = new OleDbCommand(yukon, Geo.Connection);
            const int columnMaterialdefID = 0;
            const int columnDiffuseR = 1;
            const int columnDiffuseG = 2;
            const int columnDiffuseB = 3;
            const int columnEmissiveR = 4;
            const int columnEmissiveG = 5;
            const int columnEmissiveB = 6;
            const int columnSpecularR = 7;
            const int columnSpecularG = 8;
            const int columnSpecularB = 9;
            const int columnAmbientIntensity = 10;
            const int columnShininess = 11;
            const int columnIdealeReflexion = 12;
            const int columnTransparency = 13;
            const int columnBezeichnung = 14;
            const string templateDelimiter = "__template__";

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        uint nMaterialdefID = GetIntNotNull(r, columnMaterialdefID);
                        double nDiffuseR = GetDouble(r, columnDiffuseR);
                        double nDiffuseG = GetDouble(r, columnDiffuseG);
                        double nDiffuseB = GetDouble(r, columnDiffuseB);
                        double nSpecularR = GetDouble(r, columnSpecularR);
                        double nSpecularG = GetDouble(r, columnSpecularG);
                        double nSpecularB = GetDouble(r, columnSpecularB);
                        double nEmissiveR = GetDouble(r, columnEmissiveR);
                        double nEmissiveG = GetDouble(r, columnEmissiveG);
                        double nEmissiveB = GetDouble(r, columnEmissiveB);
                        double nShininess = GetDouble(r, columnShininess);
                        double nAmbientIntensity = GetDouble(r, columnAmbientIntensity);
                        double nIdealeReflexion = GetDouble(r, columnIdealeReflexion);
                        double nTransparency = GetDouble(r, columnTransparency);
                        // The description is trimmed and upper-cased, and NULL becomes an empty
                        // string.
                        string strBezeichnung = GetStrIDOrNull(r, columnBezeichnung);

                        string templateName = null;
                        // A description may carry a template name after the last delimiter. The
                        // search ignores case because the description is already upper-cased. For
                        // example, "CHROME__TEMPLATE__METAL" gives the name "CHROME" and the
                        // template "METAL".
                        int index = strBezeichnung.LastIndexOf(templateDelimiter, StringComparison.InvariantCultureIgnoreCase);
                        if (index != -1)
                        {
                            templateName = strBezeichnung.Substring(index + templateDelimiter.Length);
                            strBezeichnung = strBezeichnung.Substring(0, index);
                        }

                        Materialdefinition pMaterialdefinition = new Materialdefinition(nMaterialdefID,
                            strBezeichnung, templateName,
                            nDiffuseR, nDiffuseG, nDiffuseB, nSpecularR, nSpecularG, nSpecularB,
                            nEmissiveR, nEmissiveG, nEmissiveB, nTransparency, nAmbientIntensity, nShininess, nIdealeReflexion);
                        Materialdefinitions.Add(nMaterialdefID, pMaterialdefinition);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadMaterialTable()
        {
            Geo.Open();
            const string yukon = "SELECT MaterialID, MaterialDefID, TexturDatei FROM Material";
            var cmd = new OleDbCommand(yukon, Geo.Connection);
            const int columnMaterialID = 0;
            const int nMaterialdefID = 1;
            const int columnTextur = 2;
            // This flag is passed as the replacement switch below. The Cyrillic-to-German
            // replacement on texture names therefore runs exactly when the current culture name
            // contains "de", as "de-AT" does, or the OEM code page is 850.
            bool noNeedToFixEnc = System.Globalization.CultureInfo.CurrentCulture.Name.ToLower().Contains(("de")) || (System.Globalization.CultureInfo.CurrentCulture.TextInfo.OEMCodePage == 850);

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        uint nMaterialID = GetIntNotNull(r, columnMaterialID);
                        uint nMaterialDefID = GetIntNotNull(r, nMaterialdefID);

                        string strTextur = GetString(r, columnTextur, noNeedToFixEnc);
                        // A non-empty texture name is made relative to the database folder. For
                        // example, "wood.jpg" in database "ABC" becomes "ABC\mat\wood.jpg". An
                        // empty name stays empty.
                        if (strTextur.Length > 0)
                        {
                            // BugID 67082
                            strTextur = this.ShortName + "\\mat\\" + strTextur;
                        }
                        Materialdefinition pMaterialdefinition = Materialdefinitions[nMaterialDefID];
                        // A material whose definition is unknown is skipped, so any characteristic
                        // or geometry that refers to it later finds nothing.
                        if (pMaterialdefinition == null)
                        {
                            Log("Refference to unegzisting Materialdefinition in Material table " + nMaterialDefID);
                            continue;
                        }

                        // Each material gets the generated name "mat_" plus its id; id 42, for
                        // example, gives "mat_42". BrandID is then set to this database's short
                        // name.
                        Material pMaterial = new Material(nMaterialID, 0, pMaterialdefinition, strTextur, "mat_" + nMaterialID, true, true);
                        this.Materials.Add(nMaterialID, pMaterial);

                        pMaterial.BrandID = this.ShortName;

                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadPunktTypTable()
        {
            Geo.Open();
            const string yukon = "SELECT PunktTyp, Verknuepfung, Wechselgruppe, VarAuswahl FROM PunktTyp";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            const int columnPunktTyp = 0;
            const int columnVerknuepfung = 1;
            const int columnWechselgruppe = 2;
            const int columnVarAuswahl = 3;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Both values read NULL as 0. Only a row whose link is non-zero and
                        // differs from its own type creates anything.
                        uint punktTyp = GetInt(r, columnPunktTyp);
                        uint verknuepfungPinTyp = GetInt(r, columnVerknuepfung);

                        if (verknuepfungPinTyp != 0 && verknuepfungPinTyp != punktTyp)
                        {
                            // The linked id becomes a pin type and the row's own id a socket type
                            // tied to it. For example, type 5 linked to 3 gives socket 5 with
                            // Verknuepfung set to pin 3. Rows with no link, or linked to
                            // themselves, register nothing, so points of those types are later
                            // skipped.
                            PinTyp pinTyp = GetPinTyp(verknuepfungPinTyp);
                            SocketTyp socketTyp = GetSocketTyp(punktTyp);
                            socketTyp.Verknuepfung = pinTyp;
                            // A change-group id of 0 gives null through GetSocketTyp.
                            socketTyp.Wechselgruppe = GetSocketTyp(GetInt(r, columnWechselgruppe));
                            socketTyp.VarAuswahl = GetString(r, columnVarAuswahl);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        /// <summary>
        /// Returns the registered PinTyp for the id, or creates and registers one. If the id is
        /// already registered as a socket type, a new PinTyp is returned without being stored, and
        /// the map keeps the socket.
        /// </summary>
        private PinTyp GetPinTyp(uint id)
        {
            PinTyp pinTyp = MapPunktTyps[id] as PinTyp;
            if (pinTyp == null)
            {
                pinTyp = new PinTyp(id);
                if (!MapPunktTyps.Contains(id))
                {
                    MapPunktTyps.Add(id, pinTyp);
                }
            }
            return pinTyp;
        }

        private SocketTyp GetSocketTyp(uint id)
        {
            // An id of 0 means "none", so it returns null and registers nothing.
            if (id == 0)
            {
                return null;
            }
            // The mirror of GetPinTyp. An id already held by a pin type yields a new, unstored
            // SocketTyp.
            SocketTyp socketTyp = MapPunktTyps[id] as SocketTyp;
            {
                if (socketTyp == null)
                {
                    socketTyp = new SocketTyp(id);
                    if (!MapPunktTyps.Contains(id))
                    {
                        MapPunktTyps.Add(id, socketTyp);
                    }
                }
            }
            return socketTyp;
        }

        private void ReadPunktTable()
        {
            Geo.Open();
            const string yukon =
                "SELECT PunktID, PunktTyp, KoordinateX, KoordinateY, KoordinateZ, Vektor1X, Vektor1Y, Vektor1Z, Vektor2X, Vektor2Y, Vektor2Z FROM Punkt";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            const int columnPunktTyp = 0;
            const int columnPunktTypID = 1;
            const int columnKoordinateX = 2;
            const int columnKoordinateY = 3;
            const int columnKoordinateZ = 4;
            const int columnVector1X = 5;
            const int columnVector1Y = 6;
            const int columnVector1Z = 7;
            const int columnVector2X = 8;
            const int columnVector2Y = 9;
            const int columnVector2Z = 10;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // The first column is the PunktID and the key under which the point is
                        // stored. The second column is its type.
                        uint nPunktTypID = GetIntNotNull(r, columnPunktTyp);
                        uint nPunktTyp = GetIntNotNull(r, columnPunktTypID);

                        PunktTyp pPunktTyp = MapPunktTyps[nPunktTyp];
                        // A point whose type was never registered is skipped, so only types
                        // created from linked PunktTyp rows produce points.
                        if (pPunktTyp == null)
                        {
                            Log("Punk typ with id = " + nPunktTyp + " not found. Punkt id = " + nPunktTypID);
                            continue;
                        }

                        double nKoordinateX = GetDouble(r, columnKoordinateX);
                        double nKoordinateY = GetDouble(r, columnKoordinateY);
                        double nKoordinateZ = GetDouble(r, columnKoordinateZ);
                        double nVector1X = GetDouble(r, columnVector1X);
                        double nVector1Y = GetDouble(r, columnVector1Y);
                        double nVector1Z = GetDouble(r, columnVector1Z);
                        double nVector2X = GetDouble(r, columnVector2X);
                        double nVector2Y = GetDouble(r, columnVector2Y);
                        double nVector2Z = GetDouble(r, columnVector2Z);

                        Punkt pPunkt;
                        // PinTyp types give pins. Every other registered type is cast to
                        // SocketTyp, which holds because only those two kinds are added to the
                        // map.
                        if (pPunktTyp is PinTyp)
                        {
                            pPunkt = new Pin((PinTyp)pPunktTyp,
                                nKoordinateX, nKoordinateY, nKoordinateZ,
                                nVector1X, nVector1Y, nVector1Z,
                                nVector2X, nVector2Y, nVector2Z);
                        }
                        else
                        {
                            pPunkt = new Socket((SocketTyp)pPunktTyp,
                                nKoordinateX, nKoordinateY, nKoordinateZ,
                                nVector1X, nVector1Y, nVector1Z,
                                nVector2X, nVector2Y, nVector2Z);
                        }
                        Punkts.Add(nPunktTypID, pPunkt);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }


        private void ReadBaugruppeHatPunktgruppeTable()
        {
            Geo.Open();
            const string sql = "SELECT BaugruppeID, PunktgruppeID FROM BaugruppeHatPunktgruppe";
            var cmd = new OleDbCommand(sql, Geo.Connection);

            const int columnBaugruppeID = 0;
            const int columnPunktgruppe = 1;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {

                        // The points come from the per-group lists built by
                        // ReadPunktgruppeHatPunktTable, so that table must be read first.
                        uint nBaugruppeID = GetIntNotNull(r, columnBaugruppeID);
                        uint nPunktgruppeID = GetIntNotNull(r, columnPunktgruppe);

                        Baugruppe pBaugruppe = Baugruppes[nBaugruppeID];
                        if (pBaugruppe == null)
                        {
                            Log("Baugruppe with id = " + nBaugruppeID + " not found. Table BaugruppeHatPunktgruppe");
                            continue;
                        }

                        List<Punkt> mapPunkt = null;
                        if (MapPunktgruppeIDToPunkts.ContainsKey(nPunktgruppeID))
                        {
                            mapPunkt = MapPunktgruppeIDToPunkts[nPunktgruppeID];
                        }

                        if (mapPunkt == null)
                        {
                            Log("Punktgruppe with id = " + nPunktgruppeID + " not found. Table BaugruppeHatPunktgruppe");
                            continue;
                        }

                        // Pins are appended to one flat list. The sockets of each group are
                        // collected into a new collection, which is added as a single entry, so
                        // Sockets holds one collection per group; a group that has only pins adds
                        // an empty one.
                        SocketCollection sockets = new SocketCollection();
                        foreach (Punkt elem in mapPunkt)
                        {
                            if (elem is Pin)
                            {
                                pBaugruppe.Pins.Add((Pin)elem);
                            }
                            else if (elem is Socket)
                            {
                                sockets.Add(elem as Socket);
                            }
                        }
                        pBaugruppe.Sockets.Add(sockets);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }

        }


        private void ReadPunktgruppeHatPunktTable()
        {
            Geo.Open();
            const string sql = "SELECT PunktgruppeID, PunktID FROM PunktgruppeHatPunkt";
            var cmd = new OleDbCommand(sql, Geo.Connection);

            const int columnPunktgruppe = 0;
            const int columnPunktID = 1;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Both ids must be non-NULL. Points not found in Punkts are skipped.
                        uint pPunktgruppe = GetIntNotNull(r, columnPunktgruppe);
                        uint pPunktID = GetIntNotNull(r, columnPunktID);
                        Punkt punkt = Punkts[pPunktID];
                        if (punkt == null)
                        {
                            Log("Punkt with id = " + pPunktID + " not found. Table PunktgruppeHatPunkt");
                            continue;
                        }

                        // A group's list is created when its first point arrives. Pins and sockets
                        // share the list, in table order.
                        List<Punkt> lst = null;
                        if (MapPunktgruppeIDToPunkts.ContainsKey(pPunktgruppe))
                        {
                            lst = MapPunktgruppeIDToPunkts[pPunktgruppe];
                        }


                        if (punkt is Pin)
                        {
                            if (punkt is Pin)
                            {
                                if (lst == null)
                                {
                                    lst = new List<Punkt>();
                                    MapPunktgruppeIDToPunkts.Add(pPunktgruppe, lst);
                                }
                                else
                                {
                                    if (lst == null)
                                    {
                                        Log("Error in PunktgruppeHatPunkt. PunktgruppeID=" + pPunktgruppe + ", PunktID=");
                                        continue;
                                    }
                                }
                                lst.Add((Pin)punkt);
                            }
                        }
                        else
                        {
                            if (lst == null)
                            {
                                lst = new List<Punkt>();
                                MapPunktgruppeIDToPunkts.Add(pPunktgruppe, lst);
                            }
                            else
                            {
                                if (lst == null)
                                {
                                    Log("Error in PunktgruppeHatPunkt. PunktgruppeID=" + pPunktgruppe + ", PunktID=");
                                    continue;
                                }
                            }
                            // Every point that is not a pin was created as a Socket in
                            // ReadPunktTable, so the cast holds.
                            lst.Add((Socket)punkt);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        private void ReadGeometry()
        {
            Geo.Open();
            const string yukon = "SELECT GeometrieID, GeometrieTyp, Bezeichnung FROM Geometrie ";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // Reads by name. NULL reads as 0, and negative values throw.
                        uint nGeometrieID = GetInt(r, "GeometrieID");
                        uint nGeometrieTyp = GetInt(r, "GeometrieTyp");

                        // Only the header is stored here, with an empty file text. ReadVRML loads
                        // the text for one id when it is needed.
                        string strWrlDatei = "";

                        string strBezeichnung = GetString(r, "Bezeichnung");

                        // The first row for an id wins. Unload does not clear MapGeometry, so a
                        // later geometry read reuses the existing objects.
                        if (!MapGeometry.ContainsKey(nGeometrieID))
                        {
                            Geometrie pGeometrie = new Geometrie(nGeometrieID, strWrlDatei, nGeometrieTyp, strBezeichnung);
                            MapGeometry.Add(nGeometrieID, pGeometrie);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        /// <summary>
        /// Loads the geometry text for one id; a missing id throws DrametroDBException.
        /// </summary>
        public string ReadVRML(uint id)
        {
            Geo.Open();
            // The id is a uint and is embedded in the query text. Only the first matching row is
            // used, and a NULL text returns an empty string.
            string sql = "SELECT WrlDatei FROM Geometrie WHERE GeometrieID=" + id;
            var cmd = new OleDbCommand(sql, Geo.Connection);
            const int columnWrlDatei = 0;

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    if (r.Read())
                    {
                        return GetString(r, columnWrlDatei);
                    }
                    else
                    {
                        DrametroCommon.LogDrametroWarning("DrametroDB::ReadVRML - Geometrie not found id=" + id);
                        // A missing row is logged and thrown. The reader and Geo are closed on the
                        // way out by the two finally blocks.
                        throw new DrametroDBException("Geometrie not found id=" + id);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }

        }

        /// <summary>
        /// Returns one shared instance per distinct vector. For example, every row with rotation
        /// (0, 0, 0) gets the same XYZ object. Unload and ClearMaps replace the table, so vectors
        /// interned before that are no longer shared with new ones.
        /// </summary>
        private XYZ GetXYZ(double x, double y, double z)
        {
            XYZ value = new XYZ(x, y, z);
            XYZ xyz = (XYZ)m_XYZMap[value];
            if (xyz == null)
            {
                m_XYZMap.Add(value, value);
                return value;
            }
            return xyz;
        }

        #endregion

        #region "Misc"

        public override string ToString()
        {
            // For example, short name "ABC" with manufacturer "Maker" gives "ABC : Maker".
            return this.ShortName + " : " + this.HerstellerName;
        }
        public DrametroDBManager DbManager
        {
            get
            {
                return m_dbManager;
            }
        }

        public int ObjectsCounter
        {
            get
            {
                return m_objectsCounter;
            }
            set
            {
                m_objectsCounter = value;
            }
        }

        /// <summary>
        /// Unloads only while no caller holds a reference count. Callers maintain the count through
        /// ObjectsCounter.
        /// </summary>
        public void UnloadIfPossible()
        {
            if (this.ObjectsCounter == 0)
            {
                Unload();
            }
        }

        /// <summary>
        /// Drops geometry-side data so that ReadGeometryData rebuilds it. It clears each geo
        /// object's lists, unlinks optional-variation items from their assemblies, and replaces the
        /// assembly, point, point-type and vector maps. Resetting the flag allows the rebuild. The
        /// main tree, MapGeometry, GeoVariations and the materials are kept, and the geometry and
        /// variation readers skip ids they already hold.
        /// </summary>
        private void Unload()
        {
            foreach (GeoObject pGeo in GeoObjects.Values)
            {
                pGeo.Children.Clear();
                pGeo.Baugruppes.Clear();
                pGeo.PinBaugruppes.Clear();
            }
            foreach (OptionalBaugruppeVariation pVariation in OptionalBaugruppeVariations.Values)
            {
                foreach (OptionalBaugruppeVariationItem pItem in pVariation.Values.Values)
                {
                    pItem.Baugruppe = null;
                }
            }
            m_BaugruppeMap = new BaugruppeMap();
            m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Punkt>>();
            m_punktMap = new PunktMap();
            m_punkttypMap = new PunktTypMap();
            m_XYZMap = new Hashtable();
            this.m_isGeometryReaded = false;
            if (m_tableColumnsCache != null)
            {
                // Clearing the column cache makes the next reads probe the optional columns again.
                m_tableColumnsCache.Clear();
            }
        }

        /// <summary>
        /// Clears both the tree maps and the geometry maps and resets the geometry flag.
        /// m_isMainTreeReaded is left as it is, so the tree properties do not read again. The PLs,
        /// PGs, WGs, ARs and ASs arrays, Root's children, GeoVariations, the EAN map and the type
        /// overrides are not touched.
        /// </summary>
        public void ClearMaps()
        {
            foreach (GeoObject pGeo in GeoObjects.Values)
            {
                pGeo.Children.Clear();
                pGeo.Baugruppes.Clear();
            }
            foreach (OptionalBaugruppeVariation pVariation in OptionalBaugruppeVariations.Values)
            {
                foreach (OptionalBaugruppeVariationItem pItem in pVariation.Values.Values)
                {
                    pItem.Baugruppe = null;
                }
            }
            m_schemaMap.Clear();
            m_ARMap.Clear();
            m_ASMap.Clear();
            m_BGMap.Clear();
            m_PGMap.Clear();
            m_PLMap.Clear();
            m_WGMap.Clear();
            m_GeoObjectMap.Clear();
            m_materialdefinitionMap.Clear();
            m_materialMap.Clear();

            m_OptionalBaugruppeVariations.Clear();

            m_variations.Clear();

            m_materialMap.Clear();
            m_GeoObjectMap.Clear();
            this.MapGeometry.Clear();

            m_BaugruppeMap = new BaugruppeMap();
            m_BGByDescriptionMap = new VarObjectMap();
            m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Punkt>>();
            m_punktMap = new PunktMap();
            m_punkttypMap = new PunktTypMap();
            m_XYZMap = new Hashtable();
            this.m_isGeometryReaded = false;
        }
        #endregion


        public void UpdateAproximateObjectSizes(SceneObject obj)
        {
            // After the first failed write, every later call returns at once for the rest of the
            // instance's life.
            if (m_isDrametroInReadOnlyMode)
            {
                return;
            }

            // Divides by 1000 to undo the scaling applied on read. The invariant format keeps the
            // decimal point; for example, 450 is written as "0.45".
            var sMassX = (obj.MassX / 1000.0).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            var sMassY = (obj.MassY / 1000.0).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            var sMassZ = (obj.MassZ / 1000.0).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

            Var.Open();

            try
            {
                var sql = "UPDATE OBJEKT SET MassX=" + sMassX + ",  MassY=" + sMassY + ",  MassZ=" + sMassZ + "  WHERE ObjektTyp=? AND ObjektID=?";
                var cmd = new OleDbCommand(sql, this.m_varDB.Connection);
                // OLE DB binds '?' placeholders by position. The names given here are not matched,
                // so the order of these two calls must follow the WHERE clause.
                cmd.Parameters.AddWithValue("@ObjektTyp", obj.DbKey.ObjektTyp);
                cmd.Parameters.AddWithValue("@ObjektID", obj.DbKey.ObjektID);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                // Any exception, not only a database error, switches the instance to read-only.
                this.m_isDrametroInReadOnlyMode = true;
            }
            finally
            {
                Var.Close();
            }
        }

        #region "PriceCache"

        /// <summary>
        /// Read prices from mDB
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, double> ReadPrices()
        {
            var pricesList = new Dictionary<string, double>();

            Var.Open();
            try
            {
                // Only the article number and the price are used; the other selected columns are
                // ignored.
                const string yukon = "SELECT Artikelnummer, UVP, Menge, Mengeneinheit, Waehrung FROM UVP ";
                var cmd = new OleDbCommand(yukon, Var.Connection);
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        string strArt = "";
                        double uvp = 0.0;
                        // A NULL article number becomes the empty key, and a NULL price becomes 0.
                        object obj = r["Artikelnummer"];
                        if (obj != DBNull.Value)
                        {
                            strArt = Convert.ToString(obj);
                        }
                        obj = r["UVP"];
                        if (obj != DBNull.Value)
                        {
                            uvp = Convert.ToDouble(obj);
                        }

                        // The first row for an article number wins. Keys are kept exactly as
                        // stored, neither trimmed nor upper-cased, so lookups must use the same
                        // text.
                        if (!pricesList.ContainsKey(strArt))
                        {
                            pricesList.Add(strArt, uvp);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Var.Close();
            }
            return pricesList;
        }

        public double GetPriceByOrdernumber(string orderNumber)
        {
            // An unknown number returns 0.0, which cannot be told apart from a stored zero price.
            // A null number throws from the dictionary lookup.
            double price = 0.0;
            if (PricesCache.ContainsKey(orderNumber))
            {
                price = PricesCache[orderNumber];
            }
            return price;
        }

        private bool CheckExistPrice(string orderNumber)
        {
            bool result = false;
            uint count = 0;
            Var.Open();
            try
            {
                const string sql = "SELECT Count(*)  as countRow  FROM UVP WHERE Artikelnummer = ?";
                var cmd = new OleDbCommand(sql, Var.Connection);
                cmd.Parameters.AddWithValue("@Artikelnummer", orderNumber ?? string.Empty);
                try
                {
                    OleDbDataReader r = cmd.ExecuteReader();
                    try
                    {
                        while (r.Read())
                        {
                            object obj = r["countRow"];
                            if (obj != DBNull.Value)
                            {
                                count = Convert.ToUInt32(obj);
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        r.Close();
                    }
                }
                catch (OleDbException)
                {
                    throw;
                }
            }
            finally
            {
                Var.Close();
            }
            if (count > 0)
            {
                result = true;
            }
            return result;
        }

        public void SavePrices(List<DrametroPriceData> prices)
        {
            // For each entry, the price is saved first and then the EAN code. The EAN write is
            // skipped silently when there is no info store or its version is below 1.2.
            foreach (DrametroPriceData pxElem in prices)
            {
                SavePriceByOrderNumber(pxElem.OrderNumber, pxElem.Price);
                SaveEANCodeAdditionalInfo(pxElem.ObjectID, pxElem.EAN);
            }
        }

        public void SavePriceByOrderNumber(string orderNumber, double price)
        {
            // Update or insert is decided from the cache, not the table. The cache is changed even
            // when the database write fails, because those writes swallow OLE DB errors.
            if (PricesCache.ContainsKey(orderNumber))
            {
                // Update price
                UpdatePriceByOrderNumber(orderNumber, price);

                PricesCache[orderNumber] = price; // Overrides value
            }
            else
            {
                // Insert
                InsertPrice(orderNumber, price);
                PricesCache.Add(orderNumber, price);
            }
        }

        private void CreateTableUVP()
        {
            Var.Open();
            try
            {
                // Creates the price table with the five columns that ReadPrices and InsertPrice
                // use.
                string queryInsert = "Create Table UVP(Artikelnummer VarChar, UVP double, Menge integer, " +
                    "Mengeneinheit VarChar, Waehrung VarChar)";

                var cmd = new OleDbCommand(queryInsert, Var.Connection);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                Var.Close();
            }
        }

        private void UpdatePriceByOrderNumber(string orderNumber, double price)
        {
            Var.Open();
            try
            {
                // The price is formatted with the current culture, and a comma is turned into a
                // point; for example, German "12,5" is written as 12.5. The article number is
                // bound as a parameter. OLE DB errors are ignored.
                string queryInsert = "Update UVP Set UVP = " + price.ToString().Replace(",", ".") + " WHERE Artikelnummer = ?";

                var cmd = new OleDbCommand(queryInsert, Var.Connection);
                cmd.Parameters.AddWithValue("@Artikelnummer", orderNumber ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException)
            {
            }
            finally
            {
                Var.Close();
            }
        }

        private void InsertPrice(string orderNumber, double price)
        {
            Var.Open();
            try
            {
                // New rows get a fixed quantity of 1, the unit 'PCE' and the currency 'Euro'. Only
                // the article number is parameterized.
                string queryInsert = "Insert Into UVP (Artikelnummer, UVP, Menge, Mengeneinheit, Waehrung) " +
                    " Values (?, " + price.ToString().Replace(",", ".") + ", 1, 'PCE', 'Euro')";

                var cmd = new OleDbCommand(queryInsert, Var.Connection);
                cmd.Parameters.AddWithValue("@Artikelnummer", orderNumber ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (OleDbException)
            {
            }
            finally
            {
                Var.Close();
            }
        }
        #endregion

        #region "Variations"
        private void ReadBaugruppeHatVariationTable()
        {
            Geo.Open();

            const string yukon = "SELECT BaugruppeID, VariationID, VarAuswahl FROM BaugruppeHatVariation";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // The columns are read by position, following the select list.
                        uint nBaugruppeID = GetIntNotNull(r, 0);
                        uint nVariationID = GetIntNotNull(r, 1);
                        string sVarAuswahl = GetString(r, 2);

                        Baugruppe pBaugruppe = Baugruppes[nBaugruppeID];
                        if (pBaugruppe == null)
                        {
                            Log("Baugruppe with id = " + nBaugruppeID + " not found. Table BaugruppeHatVariation");
                            continue;
                        }

                        // Both ids must resolve, and the variation must already have been read by
                        // ReadVariationTable.
                        GeoVariation pGeoVariation = GeoVariations[nVariationID];
                        if (pGeoVariation == null)
                        {
                            Log("geovariaton with id = " + nVariationID + " not found. Table BaugruppeHatVariation");
                            continue;
                        }
                        // Only translation and rotation variations are attached; every other type
                        // is dropped here.
                        if (pGeoVariation.TransformationType != TransformationTypes.Translation &&
                            pGeoVariation.TransformationType != TransformationTypes.Rotation)
                        {
                            continue;
                        }

                        // The variation object is shared by every assembly that uses it. The first
                        // link row that supplies a non-empty selection therefore sets it for all
                        // of them.
                        if (pGeoVariation.VarAuswahl == string.Empty)
                        {
                            pGeoVariation.VarAuswahl = sVarAuswahl;
                        }
                        pBaugruppe.Variations.Add(pGeoVariation);
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        private void ReadVariationTable()
        {
            Geo.Open();

            const string yukon =
                "SELECT VariationID, SekVariationID, Bezeichnung, VariationsTyp, VarVersion, VarAuswahl, Vorschrift, "
              + "WertX, WertY, WertZ, RotvektorX, RotvektorY, RotvektorZ, RotWinkel, Korrekturfaktor FROM Variation";
            var cmd = new OleDbCommand(yukon, Geo.Connection);

            try
            {
                OleDbDataReader r = cmd.ExecuteReader();
                try
                {
                    while (r.Read())
                    {
                        // The columns are read by position. The secondary id and the version are
                        // selected but not read.
                        uint pVariationID = GetIntNotNull(r, 0);
                        string pBezeichnung = GetString(r, 2);
                        string pVariationsTyp = GetString(r, 3);
                        string pVarAuswahl = GetString(r, 5);
                        string pVorschrift = GetString(r, 6);

                        double nWertX = GetDouble(r, 7);
                        double nWertY = GetDouble(r, 8);
                        double nWertZ = GetDouble(r, 9);

                        double nRotvektorX = GetDouble(r, 10);
                        double nRotvektorY = GetDouble(r, 11);
                        double nRotvektorZ = GetDouble(r, 12);
                        double nRotWinkel = GetDouble(r, 13);
                        double nKorektur = GetDouble(r, 14);

                        GeoVariation pGeoVariation = new GeoVariation(pVariationID, pBezeichnung, pVariationsTyp,
                            pVarAuswahl, pVorschrift,
                            nWertX, nWertY, nWertZ, nRotvektorX, nRotvektorY, nRotvektorZ, nRotWinkel, nKorektur);
                        // The first variation read for an id is kept, and the map is never
                        // cleared, so ids survive Unload and ClearMaps.
                        if (!GeoVariations.ContainsKey(pVariationID))
                        {
                            GeoVariations.Add(pVariationID, pGeoVariation);
                        }
                    }
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                Geo.Close();
            }
        }

        private readonly Dictionary<uint, GeoVariation> m_geoVariations = new Dictionary<uint, GeoVariation>();
        public Dictionary<uint, GeoVariation> GeoVariations
        {
            get
            {
                return m_geoVariations;
            }
        }

        #endregion

        /// <summary>
        /// Created in each constructor with the normalized short name. The normal and double-side
        /// queries and setters below delegate to it.
        /// </summary>
        private readonly DrametroDbHelper m_DbHelper;

        public bool NeedRebuildNormals(string objectID)
        {
            return m_DbHelper.NeedRebuildNormals(objectID);
        }

        public bool NeedFlipNormalsAndFaces(string objectID)
        {
            return m_DbHelper.NeedFlipNormalsAndFaces(objectID);
        }

        public bool AllowDoubleSide(string objectID)
        {
            return m_DbHelper.AllowDoubleSide(objectID);
        }


        /// <summary>
        /// Updates each object's flag and then clears the geometry cache, so the geometries are
        /// rebuilt with the new setting.
        /// </summary>
        public void SetAsAllowDoubleSideObjects(List<string> saniObjectIds, bool isAllow)
        {
            foreach (var objectId in saniObjectIds)
            {
                m_DbHelper.SetAsAllowDoubleSideObject(objectId, isAllow);
            }
            ClearGeometryCache();
        }

        public void SetAsNormalsRebuildObjects(List<string> saniObjectIds, bool isNormalsRebuild, double? parameter)
        {
            foreach (var objectId in saniObjectIds)
            {
                m_DbHelper.SetAsNormalsRebuildObject(objectId, parameter, isNormalsRebuild);
            }
            ClearGeometryCache();
        }

        public void SetAsNormalsFlipObjects(List<string> saniObjectIds, bool isNormalsFlip)
        {
            foreach (var objectId in saniObjectIds)
            {
                m_DbHelper.SetAsNormalsFlipObject(objectId, isNormalsFlip);
            }
            ClearGeometryCache();
        }

        /// <summary>
        /// Unlike the flag setters above, this does not clear the geometry cache, so already built
        /// geometries keep the previous parameter.
        /// </summary>
        public void SetSmoothingParameter(string objectId, double? smoothingParameter)
        {
            m_DbHelper.SetSmoothingParameter(objectId, smoothingParameter);
        }

        public double? GetSmoothingParameter(string drametroObjectId)
        {
            return m_DbHelper.GetSmoothingParameter(drametroObjectId);
        }

        public string DBFormat
        { 
            get {
                return "mdb";
            }
        }

        public bool HasAdditionaInfoDB
        {
            get
            {
                return (InfoDB != null);
            }
        }

        /// <summary>
        /// Requires an info store with a loaded DBInfo, since both are dereferenced without checks.
        /// </summary>
        public bool InfoDB_HasLatestStructure
        { 
            get {
                return InfoDB.DBInfo.Version >= AdditionalInfoDBAdapter.SupportedVersion;
            }
        }

        public bool InfoDB_SupportMaterialTemplate
        { get { return InfoDB.DBInfo.Version >= new Version(1, 4); } }

        public PunktCollection ReadConnectionPoints(string objectID)
        {
            return InfoDB.ReadConnectionPoints(objectID);
        }

        /// <summary>
        /// Attach list of connection points to an object.
        /// </summary>
        /// <param name="listPunkts">List of punkt to an belonging object.</param>
        /// <param name="objectID">ID of an object belonging to the structure.</param>
        public void SaveConnectionPoints(PunktCollection listPunkts, string objectID)
        {
            // Writes to the legacy .mdb store first when one exists, then to the current store. An
            // exception from the first write stops the second.
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.AppendConnectionPointr(listPunkts, objectID);
            }

            InfoDB.AppendConnectionPointr(listPunkts, objectID);
        }

        /// <summary>
        /// Update connection points for an defined object.
        /// </summary>
        /// <param name="connectionPoint">List of unknown punkt belonging to the structure.</param>
        /// <param name="objectID">ID of an object belonging to the structure.</param>
        public void UpdateConnectionPoint(Punkt connectionPoint, string objectID)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.UpdateConnectionPointr(connectionPoint, objectID);
            }

            InfoDB.UpdateConnectionPointr(connectionPoint, objectID);
        }

        /// <summary>
        /// Reads straight from the info store. Overrides held only in OverridedSaniObjectTypeMap
        /// are not consulted.
        /// </summary>
        public uint GetSaniObjectTypeIDfromAdditionalInfo(string objectID)
        {
            return InfoDB.GetObjectTypeID(objectID);
        }

        public List<string> GetObjectsIdBySubCategoryType(Architect.SanitaryObjects.SanitarySubCategory subCategory)
        {
            if (InfoDB == null)
            {
                return null;
            }
            // Collects the sub-category's type ids, then returns every object whose stored type is
            // among them. Without an info store, the result is null rather than an empty list.
            var objectTypeIDs = subCategory.ObjectTypes.Select(t => t.ObjectTypeID).ToList();
            
            var result = new List<string>();

            foreach (var info in InfoDB.GetObjectIdToTypeID())
            {
                if (objectTypeIDs.Contains(info.Value))
                {
                    result.Add(info.Key);
                }
            }
            return result;
        }

        /// <summary>
        /// Reading Root triggers ReadMainTree. The ids follow Root's sorted order, and each is
        /// produced by creating the object's counterpart through CreateDrametroObject.
        /// </summary>
        public List<string> GetObjectIds()
        {
            List<string> ids = new List<string>();
            foreach (SceneObject obj in this.Root.SceneObjects)
            {
                ids.Add(obj.CreateDrametroObject().ID);
            }
            return ids;
        }

        public List<uint> GetObjectTypeIds()
        {
            if(InfoDB == null)
            {
                return null;
            }
            return InfoDB.GetObjectTypeIDs();
        }

        /// <summary>
        /// Three states: null without an info store, true at the first object whose type is listed,
        /// and false otherwise.
        /// </summary>
        public bool? HasObjectsOfTypesInInfoDB(List<uint> objectTypeIds)
        {
            if (InfoDB == null)
            {
                return null;
            }
            foreach (var info in InfoDB.GetObjectIdToTypeID())
            {
                if (objectTypeIds.Contains(info.Value))
                {
                    return true;
                }
            }
            return false;
        }

        public void SaveObjectTypeIDToAdditionalInfo(string objectID, uint saniObjectTypeID)
        {
            // The in-memory map is updated first, so objects created by a later tree read pick up
            // the new type. Scene objects that already exist keep the value copied when they were
            // created.
            if (OverridedSaniObjectTypeMap.ContainsKey(objectID))
            {
                OverridedSaniObjectTypeMap[objectID] = saniObjectTypeID;
            }
            else
            {
                OverridedSaniObjectTypeMap.Add(objectID, saniObjectTypeID);
            }

            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.SaveObjectTypeID(objectID, saniObjectTypeID);
            }

            // The current store is written without a null check, so an info store must be
            // attached.
            InfoDB.SaveObjectTypeID(objectID, saniObjectTypeID);
        }

        public List<string> GetObjectsIdWithConnection(ConnectionPointTypes connectionType)
        {
            return InfoDB.GetObjectsIdWithConnection(connectionType);
        }

        private void ReadEANCodes()
        {
            if (InfoDB == null)
            {
                return;
            }

            // EAN codes exist only from store version 1.2. DBInfo is dereferenced here without the
            // null check that ReadAdditionalDrametroInfo makes.
            if (InfoDB.DBInfo.Version < new Version(1, 2))
            {
                return;
            }

            Dictionary<string, string> newMap = InfoDB.GetAllEANCodes();

            // Replaces the map with a copy, so later edits to EANCodesMap do not alter the
            // dictionary the store returned.
            EANCodesMap = new Dictionary<string, string>(newMap);
        }

        private void ReadAdditionalDrametroInfo()
        {
            if (InfoDB == null)
            {
                return;
            }

            // The mounting-height data exists only from store version 1.5. Older stores leave the
            // map empty.
            if ((InfoDB.DBInfo == null) || (InfoDB.DBInfo.Version < new Version(1, 5)))
            {
                return;
            }

            Dictionary<string, DrametroInfoObject> newMap = InfoDB.GetAllMountingHeight();

            AdditionalDrametroInfo = new Dictionary<string, DrametroInfoObject>(newMap);
        }

        /// <summary>
        /// Returns an DrametroInfoObject with all known additional information
        /// Returns "null" if no information is available
        /// </summary>
        /// <param name="objectID">string in the form of an SAnI ID with 5 chars</param>
        /// <returns>Returns DrametroInfoObject with data or null</returns>
        public DrametroInfoObject GetAdditionalDrametroInfo(string objectID)
        {
            // Serves only what was loaded during the tree read or set since then; the store is not
            // consulted here.
            if (AdditionalDrametroInfo.ContainsKey(objectID))
            {
                return AdditionalDrametroInfo[objectID];
            }
            return null;
        }
        /// <summary>
        /// Saves an DrametroInfoObject to the database
        /// </summary>
        /// <param name="objectID">string in the form of an SAnI ID with 5 chars</param>
        /// <param name="info">DrametroInfoObject containing the data as mounting height</param>
        public void SetAdditionalDrametroInfo(string objectID, DrametroInfoObject info)
        {
            // Stores the value in memory and in the current store only. The legacy .mdb adapter is
            // not written by this method.
            if (!AdditionalDrametroInfo.ContainsKey(objectID))
            {
                AdditionalDrametroInfo.Add(objectID, null);
            }
            AdditionalDrametroInfo[objectID] = info;
            InfoDB.SaveDrametroInfoObject(objectID, info);
        }


        public void SaveEANCodeAdditionalInfo(string objectID, string ean)
        {
            if (InfoDB == null)
            {
                return;
            }

            // Below version 1.2, the call does nothing, and the in-memory map is not updated
            // either.
            if (InfoDB.DBInfo.Version < new Version(1, 2))
            {
                return;
            }

            if (EANCodesMap.ContainsKey(objectID))
            {
                EANCodesMap[objectID] = ean;
            }
            else
            {
                EANCodesMap.Add(objectID, ean);
            }

            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.SaveEANCode(objectID, ean);
            }

            InfoDB.SaveEANCode(objectID, ean);
        }

        public AdditionalInfoDrametro GetAdditionalInfo()
        {
            // Returns null when there is no info store; otherwise the store reads the info record.
            if (HasAdditionaInfoDB == false)
            {
                return null;
            }

            AdditionalInfoDrametro result = InfoDB.ReadInfo();
            return result;
        }

        public void UpdateAdditionalInfo(AdditionalInfoDrametro infoDrametro)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.UpdateInfo(infoDrametro);
            }

            InfoDB.UpdateInfo(infoDrametro);
        }

        public List<string> GetSeriesName()
        {
            List<string> seriesName = new List<string>();
            // Reads m_PGMap directly without triggering the tree read. Before ReadMainTree runs,
            // it lists only the groups that ReadProductGroups found, and after the cache-based
            // constructor it lists none.
            foreach (VarObject varObject in m_PGMap.Values)
            {
                seriesName.Add(varObject.Description);
            }
            return seriesName;
        }

        public string GetMaterialTemplateName(string materialName)
        {
            // Returns null without an info store; otherwise it is the store's answer.
            return InfoDB?.GetMaterialTemplateName(materialName);
        }

        public string GetObjectMaterialTemplateName(string objectID, string materialName)
        {
            return InfoDB?.GetObjectMaterialTemplateName(objectID, materialName);
        }

        public void InsertMaterialTemplate(string materialName, string templateName)
        {
            // Legacy store first, then the current one; the current store must exist.
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.InsertMaterialTemplate(materialName, templateName);
            }

            InfoDB.InsertMaterialTemplate(materialName, templateName);
        }

        public void RemoveMaterialTemplate(string materialName)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.RemoveMaterialTemplate(materialName);
            }

            InfoDB.RemoveMaterialTemplate(materialName);
        }

        public void RemoveObjectMaterialTemplate(string objectID, string materialName)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.RemoveObjectMaterialTemplate(objectID, materialName);
            }

            InfoDB.RemoveObjectMaterialTemplate(objectID, materialName);
        }

        public void InsertObjectMaterialTemplate(string objectID, string materialName, string templateName)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if(legacyDB != null)
            {
                legacyDB.InsertObjectMaterialTemplate(objectID, materialName, templateName);
            }

            InfoDB.InsertObjectMaterialTemplate(objectID, materialName, templateName);
        }

        public void LoadDatabase()
        {
            // Locking the instance serializes concurrent LoadDatabase calls and fixes the required
            // order, main tree before geometry. Lazy property access elsewhere does not take this
            // lock.
            lock (this)
            {
                this.ReadMainTree();
                this.ReadGeometryData();
            }
        }

        public bool IsDatabaseLoaded()
        {
            // True only when both loads have completed. Unload clears the geometry flag, so it
            // turns false again after an unload.
            return (m_isMainTreeReaded && m_isGeometryReaded);
        }

        public DrametroAdditionalInfoTypes DrametroAdditionalInfoType
        {
            get
            {
                // Requires an info store, since InfoDB is dereferenced without a check.
                return InfoDB.DrametroAdditionalInfoType;
            }
        }

        public void ConvertMDBInfoToXML()
        {
            // Converts only when no XML file exists yet. The current store is written to XML, and
            // the instance then switches to the XML store, which CreateDBConnection also prefers
            // on the next start.
            string dbName = DbManager.RootDir + DrametroCommon.DrametroDBName.GetXmlInfoName(ShortName);
            if (!File.Exists(dbName))
            {
                global::Priteza.Datamodel.Priteza.Datamodel.drametro.Info.MDBInfoToXMLConverter.Convert(m_infoDbAdapter, dbName);
                m_infoDbAdapter = new global::Priteza.Datamodel.Priteza.Datamodel.drametro.AdditionalInfoDBXml(dbName);
            }
        }

        public bool FlipObjectPart(string objectID, uint objectPartID, string dbVersion)
        {
            // Without an info store, no object part is flipped.
            if (InfoDB == null)
            {
                return false;
            }
            return InfoDB.FlipObjectPart(objectID, objectPartID, dbVersion);
        }

        public void InsertFlipObjectPart(string objectID, uint objectPartID, string drametroDBVersion)
        {
            InfoDB.InsertFlipObjectPart(objectID, objectPartID, drametroDBVersion);
        }

        public void RemoveFlipObjectPart(string objectID, uint objectPartID)
        {
            InfoDB.RemoveFlipObjectPart(objectID, objectPartID);
        }

        public int CreateNewUpdate(string dataCreate)
        {
            // Creates the update record in both stores. When a legacy store exists, its id is
            // returned, and callers pass that same id back to InsertObjectInUpdate for both
            // stores.
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            int? legacyID = null;
            if (legacyDB != null)
            {
                legacyID = legacyDB.CreateNewUpdate(dataCreate);
            }
            int newID = InfoDB.CreateNewUpdate(dataCreate);
            return legacyID ?? newID;
        }

        public void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID)
        {
            var legacyDB = AdditionalInfoDBAdapter.GetMDBAdapter(this);
            if (legacyDB != null)
            {
                legacyDB.InsertObjectInUpdate(UpdateNewInDatabaseID, ObjectID);
            }

            InfoDB.InsertObjectInUpdate(UpdateNewInDatabaseID, ObjectID);
        }

        public Dictionary<int, string> ReadAllListUpdate()
        {
            var listUpdate = InfoDB.ReadAllListUpdate();
            return listUpdate;
        }

        public List<string> ReadAllObjectInUpdate(int UpdateNewInDatabaseID)
        {
            var listObjectInUpdate = InfoDB.ReadAllObjectInUpdate(UpdateNewInDatabaseID);
            return listObjectInUpdate;
        }

        /// <summary>
        /// Holds the five values that let the cache-based constructor skip reading the Hersteller
        /// and Info tables. Custom serialization controls the stored key names and types.
        /// </summary>
        [Serializable]
        public class CacheableDbInfo : System.Runtime.Serialization.ISerializable
        {
            public CacheableDbInfo(string herstellerName,
                string herstellerAddress,
                string herstellerMultimediaInfo,
                string dbModellVersion,
                string dbBestandsVersion)
            {
                this.HerstellerName = herstellerName;
                this.HerstellerAddress = herstellerAddress;
                this.HerstellerMultimediaInfo = herstellerMultimediaInfo;
                this.DBModellVersion = dbModellVersion;
                this.DBBestandsVersion = dbBestandsVersion;
            }

            public string HerstellerName
            {
                get;
                private set;
            }

            public string HerstellerAddress
            {
                get;
                private set;
            }

            public string HerstellerMultimediaInfo
            {
                get;
                private set;
            }

            public string DBModellVersion
            {
                get;
                private set;
            }

            public string DBBestandsVersion
            {
                get;
                private set;
            }


            /// <summary>
            /// Deserialization constructor.
            /// </summary>
            /// <param name="info">Serialized data holders</param>
            /// <param name="context">Streaming context</param>
            public CacheableDbInfo(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
            {
                // Reads each value under the same key that GetObjectData writes. The second
                // argument of each call is the value given for that key when it is absent.
                var sInfo = new SerializationInfoEx(info);

                this.HerstellerName = sInfo.GetValue<string>("HerstellerName", string.Empty);
                this.HerstellerAddress = sInfo.GetValue<string>("HerstellerAddress", string.Empty);
                this.HerstellerMultimediaInfo = sInfo.GetValue<string>("HerstellerMultimediaInfo", string.Empty);
                this.DBModellVersion = sInfo.GetValue<string>("DBModellVersion", string.Empty);
                // BestandsVersion travels as an integer and is turned back into text. For example,
                // "12" stays "12", "007" becomes "7", and a non-numeric "2.1" becomes "0" after a
                // round trip.
                int bestVers = sInfo.GetValue<int>("DBBestandsVersion", 0);
                this.DBBestandsVersion = bestVers.ToString();
            }

            public void GetObjectData(
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
            {
                info.AddValue("HerstellerName", this.HerstellerName);
                info.AddValue("HerstellerAddress", this.HerstellerAddress);
                info.AddValue("HerstellerMultimediaInfo", this.HerstellerMultimediaInfo);
                info.AddValue("DBModellVersion", this.DBModellVersion);
                int intBestVer = 0;
                // A version text that is not an integer fails TryParse and is stored as 0.
                int.TryParse(this.DBBestandsVersion, out intBestVer);
                info.AddValue("DBBestandsVersion", intBestVer);
            }
        }
    }
}
