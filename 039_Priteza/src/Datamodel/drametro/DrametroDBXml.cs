/*
 * Loads one Drametro product database from its XML files (Var, Geo, price and, when present, an
 * additional info source) into in-memory maps. The manager-based public constructor builds the
 * file paths from the manager's RootDir and loads the Var document. It reads only the header
 * (Hersteller, Info, update time, PG objects) and then unloads the document again, so construction
 * stays cheap. The bulk content is read lazily. The first access to any of the PL/PG/WG/BG/AR/AS
 * maps, arrays or Root runs ReadMainTree, which loads Var and Geo, calls the table readers in a
 * fixed order, and then unloads both documents and closes the info DB connection. ReadVarObjekt
 * sorts every Objekt node by its ObjektTyp into those maps, attaching the sanitary type overrides
 * and EAN codes that ReadMainTree loaded before it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Drametro.Geo;
using System.Globalization;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Database for xml format
    /// </summary>
    public partial class DrametroDBXml : IDrametroDB
    {
        #region Fields

        /// <summary>
        /// Always stored upper-cased (invariant culture) by every constructor. ReadHerstellerInfo
        /// compares it against the upper-cased Hersteller_ID.
        /// </summary>
        private string m_shortName;
        private string m_herstellerName = "";
        private string m_herstellerAddress = "";
        private string m_herstellerMultimediaInfo = "";
        private string m_dbModellVersion = "";
        private string m_dbBestandsVersion = "";
        private string m_dbDatenAnlage = "";
        private DateTime m_dbUpdated = DateTime.MinValue;
        /// <summary>
        /// NeuheitVon and NeuheitBis stay DateTime.MinValue unless the Info element carries a date
        /// for them.
        /// </summary>
        public DateTime NeuheitVon { get; set; } = DateTime.MinValue;
        public DateTime NeuheitBis { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Defaults to true and is only changed by ReadInfo, which sets it to the negation of the
        /// Info element's EDITABLE flag.
        /// </summary>
        public bool Readonly { get; set; } = true;

        /// <summary>
        /// Starts true. The manager-based public constructor calls MarkIncorrect from its catch
        /// when any header read throws.
        /// </summary>
        private bool m_isCorrectDrametroDB = true;

        /// <summary>
        /// Keyed by the ID GetStrID returns for a schema's Schema_ID attribute. After
        /// ReadIndividuellesNummernschema it also holds an entry for the empty key, so MF/EN
        /// objects without a schema reference resolve to NummernSchema.Empty().
        /// </summary>
        private Dictionary<string, NummernSchema> m_schemaMap = new Dictionary<string, NummernSchema>();

        //to solve sanitary object integer generationg system and avoud creation of separate sani database
        private readonly Dictionary<string, uint> OverridedSaniObjectTypeMap = new Dictionary<string, uint>();

        /// <summary>
        /// Keyed by ObjektID. ReadVarObjekt copies a matching entry into the EANCode of AS and
        /// MF/EN/MFB/ENB objects when it creates them, so this map must be filled before
        /// ReadVarObjekt runs.
        /// </summary>
        private Dictionary<string, string> EANCodesMap = new Dictionary<string, string>();

        private Dictionary<string, DrametroInfoObject> AdditionalDrametroInfo = new Dictionary<string, DrametroInfoObject>();

        private VarObject[] m_PLs;
        private VarObject[] m_PGs;
        private VarObject[] m_WGs;
        private SceneObject[] m_ARs;
        private SceneObject[] m_ASs;

        private string m_varFileName;
        private string m_geoFileName;
        private string m_priceFileName;

        /// <summary>
        /// The XML document managers and the info adapter are excluded from serialization along
        /// with the other NonSerialized maps.
        /// </summary>
        [System.NonSerialized]
        private BaseXml m_geoXml;
        [System.NonSerialized]
        private PriceXmlManager m_priceXml;
        [System.NonSerialized]
        private BaseXml m_varXml;
        [System.NonSerialized]
        private IAdditionalInfoDB m_infoDbAdapter;

        volatile private bool m_isGeometryReaded;

        [System.NonSerialized]
        private readonly DrametroDbHelper m_DbHelper;

        volatile private bool m_OpenVarConnection;
        volatile private bool m_OpenGeoConnection;
        volatile private bool m_OpenVarConnectionInternal;
        volatile private bool m_OpenGeoConnectionInternal;

        private List<uint> m_ObjectTypes;

        private readonly object m_geometryReadLock = new object();

        private readonly Dictionary<uint, global::Priteza.Datamodel.drametro.Geo.GeoVariation> m_geoVariations = new Dictionary<uint, global::Priteza.Datamodel.drametro.Geo.GeoVariation>();

        private object m_syncConnectionCouterObject = new object();
        private bool m_openConnectionToInfoDb = true;

#endregion
        #region Properties

        public string ShortName { get { return m_shortName; } }

        public string HerstellerName { get { return m_herstellerName; } set { m_herstellerName = value; } }
        public string HerstellerAddress { get { return m_herstellerAddress; } set { m_herstellerAddress = value; } }

        public string HerstellerMultimediaInfo
        {
            get { return m_herstellerMultimediaInfo; }
            private set { m_herstellerMultimediaInfo = value; }
        }
        public string DBModellVersion { get { return m_dbModellVersion; } set { m_dbModellVersion = value; } }
        public string DBBestandsVersion { get { return m_dbBestandsVersion; } set { m_dbBestandsVersion = value; } }
        public string DBDatenAnlage { get { return m_dbDatenAnlage; } set { m_dbDatenAnlage = value; } }
        public DateTime DBUpdated { get { return m_dbUpdated; } private set { m_dbUpdated = value; } }

        /// <summary>
        /// Indicates if DB file was read correctly and not corrupted!
        /// </summary>
        public bool IsCorrectDrametroDB { get { return m_isCorrectDrametroDB; } }

        public Dictionary<string, NummernSchema> SchemaMap { get { return m_schemaMap; } }


        [System.NonSerialized]
        private VarObjectMap m_PLMap = new VarObjectMap();

        /// <summary>
        /// Every map and array getter of the tree calls ReadMainTree first, so the first touch
        /// triggers the full read. While that read runs, ReadVarObjekt itself goes through these
        /// getters. The nested ReadMainTree call re-enters the same lock on the same thread and
        /// returns at once because IsReadingData is already true.
        /// </summary>
        private VarObjectMap PLMap
        {
            get
            {
                ReadMainTree();
                return m_PLMap;
            }
        }
        public VarObject[] PLs
        {
            get
            {
                ReadMainTree();
                return m_PLs;
            }
        }


        [System.NonSerialized]
        private VarObjectMap m_PGMap = new VarObjectMap();
        /// <summary>
        /// Unlike the other maps, this one already holds the PG objects after the manager-based
        /// public constructor, because ReadProductGroups adds to m_PGMap directly without going
        /// through this getter. ReadVarObjekt later skips PG IDs that are already present.
        /// </summary>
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

        [System.NonSerialized]
        private VarObjectMap m_WGMap = new VarObjectMap();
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

        [System.NonSerialized]
        private VarObjectMap m_BGMap = new VarObjectMap();
        /// <summary>
        /// Maps Artikel to Baugruppe. Key is asID_bgID.
        /// </summary>                 
        public VarObjectMap BaugruppeToArticleMap
        {
            get
            {
                ReadMainTree();
                return m_BGMap;
            }
        }

        [System.NonSerialized]
        private VarObjectMap m_BGByDescriptionMap = new VarObjectMap();
        /// <summary>
        /// Maps baugruppe via Text. BGTex are collected accross the asID.
        /// Raw text will be parsed to have ID (via method DrametroDB.MakeIDFromBezichnung).
        /// </summary>
        private VarObjectMap BGByDescriptionMap
        {
            get
            {
                return m_BGByDescriptionMap;
            }
        }


        [System.NonSerialized]
        private SceneObjectMap m_ARMap = new SceneObjectMap();
        /// <summary>
        /// ARMap holds the MF, EN, MFB and ENB objects. ReadVarObjekt creates them as SceneObjects
        /// and stores their concrete kind in OriginTyp.
        /// </summary>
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

        [System.NonSerialized]
        private SceneObjectMap m_ASMap = new SceneObjectMap();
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

        private Dictionary<uint, Geometrie> m_mapGeometry = new Dictionary<uint, Geometrie>();
        public Dictionary<uint, Geometrie> MapGeometry
        {
            get { return m_mapGeometry; }
        }

        private VarObject m_root = new VarObject();
        /// <summary>
        /// Returns the root VarObject only after the main tree has been read, like the other tree
        /// accessors.
        /// </summary>
        public VarObject Root
        {
            get
            {
                ReadMainTree();
                return m_root;
            }
        }

        private VariationPropertyMap m_variations = new VariationPropertyMap();

        public VariationPropertyMap Variations
        {
            get { return m_variations; }
        }

        private OptionalBaugruppeVariationMap m_OptionalBaugruppeVariations = new OptionalBaugruppeVariationMap();
        public OptionalBaugruppeVariationMap OptionalBaugruppeVariations
        {
            get { return m_OptionalBaugruppeVariations; }
        }

        [System.NonSerialized]
        private Dictionary<string, double> m_PricesCache = null;
        /// <summary>
        /// Read once on first access and kept for the lifetime of this instance. Because of the ??
        /// operator, a null result from ReadPrices would be read again on the next access.
        /// </summary>
        public Dictionary<string, double> PricesCache
        {
            get { return m_PricesCache ?? (m_PricesCache = ReadPrices()); }
        }

        private Dictionary<string, double> ReadPrices()
        {
            // Loads the price document only if it is not already loaded. The document is not
            // unloaded afterwards here.
            if (!m_priceXml.IsLoaded) m_priceXml.LoadDocument();
            return m_priceXml.ReadPrices();
        }

        [System.NonSerialized]
        private GeoObjectMap m_GeoObjectMap = new GeoObjectMap();
        /// <summary>
        /// Key is geoID_asGeoID
        /// </summary>
        public GeoObjectMap GeoObjects
        {
            // Like Baugruppes, Materialdefinitions and Materials below, this getter does not call
            // ReadMainTree. It returns whatever the map holds at the moment of access.
            get { return m_GeoObjectMap; }
        }

        [System.NonSerialized]
        private BaugruppeMap m_BaugruppeMap = new BaugruppeMap();
        /// <summary>
        /// Maps Geo to Baugruppe. Key is geoID_bgID.
        /// </summary>
        public BaugruppeMap Baugruppes
        {
            get { return m_BaugruppeMap; }
        }

        /// <summary>
        /// Capacity passed to every GeometryCache this instance creates.
        /// </summary>
        private readonly int GEOMETRY_CACHE_SIZE = 32;
        [System.NonSerialized]
        private GeometryCache m_geometrieCache = null;
        /// <summary>
        /// Created on first access with this database and a capacity of 32. ClearGeometryCache
        /// drops the instance, so the next access builds a fresh, empty cache.
        /// </summary>
        public GeometryCache GeometryCache
        {
            get
            {
                if (m_geometrieCache == null)
                {
                    m_geometrieCache = new GeometryCache(this, GEOMETRY_CACHE_SIZE);
                }
                return m_geometrieCache;
            }
        }
        public void ClearGeometryCache()
        {
            m_geometrieCache = null;
        }

        /// <summary>
        /// Volatile so the unlocked first check in ReadMainTree sees a value written by another
        /// thread. It is set only after every table reader has succeeded.
        /// </summary>
        volatile private bool m_isMainTreeReaded = false;
        private readonly object m_mainTreeLock = new object();
        /// <summary>
        /// Guards against re-entrant ReadMainTree calls made through the map getters during the
        /// read itself. It is reset in ReadMainTree's finally block on every exit path.
        /// </summary>
        volatile private bool m_isReadingData = false;
        public bool IsReadingData
        {
            get { return m_isReadingData; }
            private set { m_isReadingData = value; }
        }

        private DrametroDBManager m_dbManager = null;

        public int ObjectsCounter { get; set; }

        public DrametroDBManager DbManager
        {
            get { return m_dbManager; }
        }

        private const double m_defaultDouble = 0d;

        [System.NonSerialized]
        private MaterialdefinitionMap m_materialdefinitionMap = new MaterialdefinitionMap();
        public MaterialdefinitionMap Materialdefinitions
        {
            get { return m_materialdefinitionMap; }
        }

        private MaterialMap m_materialMap = new MaterialMap();
        public MaterialMap Materials
        {
            get { return m_materialMap; }
        }

        private PunktTypMap m_punkttypMap = new PunktTypMap();
        public PunktTypMap MapPunktTyps
        {
            get { return m_punkttypMap; }
        }

        private Dictionary<uint, List<Punkt>> m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Punkt>>();
        public Dictionary<uint, List<Punkt>> MapPunktgruppeIDToPunkts
        {
            get { return m_mapPunktgruppeIDToPunkts; }
        }

        public Dictionary<uint, Punktgruppe> MapPunktgruppesInternal = new Dictionary<uint, Punktgruppe>();

        public Dictionary<uint, PunktTyp> MapPunktTypInternal = new Dictionary<uint, PunktTyp>();

        [System.NonSerialized]
        private Hashtable m_XYZMap = new Hashtable();

        private BaseXml Geo { get { return m_geoXml; } }
        private BaseXml Var { get { return m_varXml; } }
        private IAdditionalInfoDB InfoDB { get { return m_infoDbAdapter; } }

        public Dictionary<uint, global::Priteza.Datamodel.drametro.Geo.GeoVariation> GeoVariations
        {
            get { return m_geoVariations; }
        }
        #endregion

        /// <summary>
        /// Constructor without manager.
        /// </summary>
        /// <param name="shortName"></param>
        public DrametroDBXml(string shortName)
        {
            // Only the upper-cased short name is set. No file paths, XML managers, helper or info
            // adapter are created, and DbManager stays null.
            m_shortName = shortName.ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shortName">The short name of XML Database without extension.</param>
        /// <param name="dbManager">XML database manager that creates this DB.</param>
        public DrametroDBXml(string shortName, DrametroDBManager dbManager)
        {
            // make the name in upper characters
            m_shortName = shortName.ToUpper(CultureInfo.InvariantCulture);
            // The manager must be non-null, because its RootDir is read immediately below.
            m_dbManager = dbManager;
            // Paths are built by plain string concatenation, not Path.Combine, so any directory
            // separator has to come from RootDir or from the generated file names.
            string rootPath = DbManager.RootDir;
            m_geoFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlGeoName(shortName);
            m_varFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlVarName(shortName);
            m_priceFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlPriceName(shortName);
            // Creating the BaseXml and PriceXmlManager objects only records the file names. The
            // documents are loaded later, on demand.
            m_varXml = new BaseXml(m_varFileName);
            m_geoXml = new BaseXml(m_geoFileName);
            m_priceXml = new global::Priteza.Datamodel.Priteza.Datamodel.drametro.PriceXmlManager(m_priceFileName);
            m_DbHelper = new DrametroDbHelper(m_shortName, rootPath);
            // The helper is given this instance's GetObjectIds method as a delegate, so it can ask
            // this database for object IDs.
            m_DbHelper.SetFunctionGetObjectIds(GetObjectIds);

            // The XML info file takes precedence. Only when it is missing is the other info file
            // opened through BaseDB and wrapped in AdditionalInfoDBAdapter. If neither exists,
            // m_infoDbAdapter stays null, and ReadMainTree's InfoDB?.CloseConnection() then does
            // nothing.
            var infoXml = rootPath + DrametroCommon.DrametroDBName.GetXmlInfoName(ShortName);
            if (File.Exists(infoXml)) {
                m_infoDbAdapter = new AdditionalInfoDBXml(infoXml);
            }
            else {
                var infoPath = rootPath + DrametroCommon.DrametroDBName.GetInfoName(ShortName);
                if (File.Exists(infoPath)) {
                    var baseDb = new BaseDB(infoPath, false);
                    m_infoDbAdapter = new AdditionalInfoDBAdapter(baseDb);
                }
            }

            // The Var document must be loaded before the header readers run, because each of them
            // queries m_varXml.XmlDocument directly.
            m_varXml.LoadDocument();
            try
            {
                // The order matters only for the exception. ReadHerstellerInfo throws on a
                // Hersteller ID mismatch, which stops the later readers from running.
                ReadHerstellerInfo();
                ReadDatabaseInfo();
                ReadDataBaseUpdated();
                ReadProductGroups();
            }
            catch (Exception ex)
            {
                // Any failure while reading the header, including a Hersteller ID that does not
                // match the file name, makes the instance report IsCorrectDrametroDB as false. The
                // constructor does not throw.
                MarkIncorrect();
            }
            finally
            {
                // The Var document is unloaded whether or not the header read succeeded.
                // ReadMainTree loads it again when the tree is needed.
                m_varXml?.UnLoadDocument();
            }
        }

        /// <summary>
        /// Creates DBXml without manager. Used when managers uses this constructor to create itself!
        /// </summary>
        /// <param name="shortName">Indetificator of DRAMETRO DB, also the name of xml files.</param>
        /// <param name="cachedDbInfo">Version, updated, vventually other static meta data.</param>
        /// <param name="dbManager">Parent xml manager.</param>
        internal DrametroDBXml(string shortName, DrametroDB.CacheableDbInfo cachedDbInfo, DrametroDBManager dbManager)
        {
            // make the name in upper characters
            m_shortName = shortName.ToUpper(CultureInfo.InvariantCulture);
            // This constructor does not load the Var document or read any header data. It only
            // looks for the non-XML info file, so an XML info file is not used by instances built
            // this way.
            m_dbManager = dbManager;
            string rootPath = DbManager.RootDir;
            m_geoFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlGeoName(shortName);
            m_varFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlVarName(shortName);
            m_priceFileName = rootPath + DrametroCommon.DrametroDBName.GetXmlPriceName(shortName);
            m_varXml = new BaseXml(m_varFileName);
            m_geoXml = new BaseXml(m_geoFileName);
            m_priceXml = new PriceXmlManager(m_priceFileName);
            m_DbHelper = new DrametroDbHelper(m_shortName, rootPath);
            m_DbHelper.SetFunctionGetObjectIds(GetObjectIds);

            var infoPath = rootPath + DrametroCommon.DrametroDBName.GetInfoName(ShortName);
            if (File.Exists(infoPath)) {
                var baseDb = new BaseDB(infoPath, false);
                m_infoDbAdapter = new AdditionalInfoDBAdapter(baseDb);
            }
        }

        #region Read data from Xml
        /// <summary>
        /// Reads the Hersteller element only when exactly one exists. With zero or several of them,
        /// the name, address and multimedia info keep their empty defaults.
        /// </summary>
        private void ReadHerstellerInfo()
        {
            XmlNodeList nodesHersteller = m_varXml.XmlDocument.GetElementsByTagName(@"Hersteller");
            if (nodesHersteller.Count == 1)
            {
                XmlNode hersteller = nodesHersteller[0];
                XmlNode idNode = hersteller[@"Hersteller_ID"];
                XmlNode nameNode = hersteller[@"Name"];
                XmlNode adrNode = hersteller[@"Adresse"];
                XmlNode multmediaNode = hersteller[@"MultimediaInfo"];

                // A missing Hersteller_ID yields null, which differs from ShortName and so also
                // throws below. For example, with short name "abc" stored as "ABC", an ID of "Abc"
                // upper-cases to "ABC" and passes.
                string dbName = idNode?.InnerText.ToUpper(CultureInfo.InvariantCulture);
                // The template identifier is accepted regardless of the database name.
                if ((ShortName != dbName) && ("XXX_TEMPLATE__" != dbName))
                {
                    Log($"DrametroDBXml::ReadHerstellerInfo - Hersteller Id is diffrent from DB xml name. {dbName}");
                    throw new DrametroDBXmlException($"Hersteller Id is diffrent from DB Xml name. ({dbName})");
                }

                // Missing child elements leave these properties null rather than empty.
                HerstellerName = nameNode?.InnerText;
                HerstellerAddress = adrNode?.InnerText;
                HerstellerMultimediaInfo = multmediaNode?.InnerText;
            }
        }

        /// <summary>
        /// Like ReadHerstellerInfo, this only reads when exactly one Info element exists. Otherwise
        /// the version strings stay empty and the dates keep their defaults.
        /// </summary>
        private void ReadDatabaseInfo()
        {
            XmlNodeList nodes = m_varXml.XmlDocument.GetElementsByTagName(@"Info");
            if (nodes.Count == 1)
            {
                ReadInfo(nodes[0]);
            }
        }

        /// <summary>
        /// Reads attributes stored in Info element of the XML file.
        /// </summary>
        /// <param name="node">Parent element of read attributes.</param>
        private void ReadInfo(XmlNode node)
        {
            // Each value comes from the child element of the given name, read through
            // GetStringNode.
            DBModellVersion = GetStringNode(node, @"ModellVersion");
            DBBestandsVersion = GetStringNode(node, @"BestandsVersion");
            DBDatenAnlage = GetStringNode(node, @"DatenAnlage");

            // A missing or unparsable date leaves the existing value, normally DateTime.MinValue.
            DateTime? neuheit = GetDateNode(node, @"NeuheitVon");
            if (neuheit.HasValue)
            {
                NeuheitVon = neuheit.Value;
            }

            DateTime? neuheitBis = GetDateNode(node, @"NeuheitBis");
            if (neuheitBis != null)
            {
                NeuheitBis = neuheitBis.Value;
            }
            // A missing EDITABLE flag reads as false here, which makes the database read-only.
            Readonly = !GetBoolNode(node, @"EDITABLE");
        }

        /// <summary>
        /// Uses the Geo file's last write time, not the Var file's, as the database update time. It
        /// only does so while DBUpdated is still MinValue.
        /// </summary>
        private void ReadDataBaseUpdated()
        {
            if (DBUpdated == DateTime.MinValue)
            {

                // get the last modification
                string rootPath = DbManager.RootDir;
                string fileName = rootPath + DrametroCommon.DrametroDBName.GetXmlGeoName(m_shortName);
                if (!File.Exists(fileName))
                    return;

                // If the Geo file is missing, the return above leaves DBUpdated at
                // DateTime.MinValue.
                DBUpdated = File.GetLastWriteTime(fileName);
            }
        }


        /// <summary>
        /// Read main table of tree and maps them.
        /// 
        /// Tables: 
        /// o- Individuelles Nummernschema
        /// o- AdditionalObjectInfo, Overrides the object's Sanitrary type field from .GEO  
        /// o- OverridenEANObject   
        /// o- DrametroInfo
        /// o- Material templates
        /// o- Objekt (Var)
        /// o- Zuordnung (Var)
        /// o- Auspraegung_REF (Var)
        /// o- ObjektHatMerkmal_REF (Var)
        /// o- GeoObjekt (Geo)       
        /// o- Materialdefinition (Geo)
        /// o- Material (Geo) 
        /// </summary>
        public void ReadMainTree()
        {
            // Check if the table is already read, if so no re-reading!
            if (m_isMainTreeReaded)
                return;

            // Double-checked locking. The volatile flag lets callers skip the lock once the tree
            // is read, and the second check inside handles threads that waited while another
            // thread finished the read.
            lock (m_mainTreeLock)
            {
                // Double Lock Pattern
                // Check if the table is already read, if so no re-reading!
                if (m_isMainTreeReaded)
                    return;

                // The lock is re-entrant for the thread doing the read. Without this check,
                // getters called from the table readers would start a second, nested read.
                if (IsReadingData)
                    return;
                IsReadingData = true;

                try
                {
                    Var.LoadDocument();
                    bool success = Geo.LoadDocument();
                    // If the Geo document fails to load, the method returns without setting
                    // m_isMainTreeReaded, so the next access tries again. The finally block still
                    // unloads both documents.
                    if (!success)
                    {
                        IsReadingData = false;
                        return;
                    }

                    // The schema map must exist before ReadVarObjekt, which resolves each
                    // MF/EN/MFB/ENB object's IndividuellesNummernSchema_REF against it.
                    ReadIndividuellesNummernschema();

                    // The override and EAN maps must be filled before ReadVarObjekt, because it
                    // copies their values into each AS and MF/EN object at the moment it is
                    // created.
                    ReadOverridedSaniObjectTypes();
                    ReadEANCodes();
                    ReadAdditionalDrametroInfo();
                    ReadMaterialTemplates();

                    ReadVarObjekt();
                    ReadZuordnungTable();
                    ReadGeoObjektTable();
                    ReadMaterialdefinitionTable();
                    ReadMaterialTable();
                    ReadAuspraegungTable();
                    ReadAuspraegungTable_REFF();
                    ReadObjektHatMerkmalTable();

                    // Reached only when every reader returned normally. An exception propagates to
                    // the caller with the flag still false, after the finally block has run.
                    m_isMainTreeReaded = true;
                }
                finally
                {
                    // Runs on every exit, including the early return and exceptions, so the
                    // documents are never left loaded by this method.
                    Geo.UnLoadDocument();
                    Var.UnLoadDocument();
                    InfoDB?.CloseConnection();
                    IsReadingData = false;
                }
            }
        }

        /// <summary>
        /// 2018-09-18. Read Individuelles Nummernschema in m_schemaMap
        /// </summary>
        private void ReadIndividuellesNummernschema()
        {
            // Only a single NummernSchemata element with child nodes is read. Otherwise the map
            // ends up holding just the empty entry added at the end.
            XmlNodeList xmlNodes_nummernSchema = Var.XmlDocument.GetElementsByTagName(@"NummernSchemata");
            if (xmlNodes_nummernSchema.Count == 1 && (xmlNodes_nummernSchema[0]?.HasChildNodes ?? false))
            {
                foreach (XmlNode node in xmlNodes_nummernSchema[0]?.ChildNodes)
                {
                    if (node == null) continue;
                    String originalSchemaID = node.Attributes?[@"Schema_ID"]?.InnerText;
                    // The map key is the ID from GetStrID, while the raw attribute value is kept
                    // in the schema as OriginalSchemaID. ReadVarObjekt compares the two to log
                    // mismatches.
                    string schemaID = GetStrID(originalSchemaID);
                    String schema = node[@"Schema"]?.InnerText;

                    NummernSchema nummernSchema = new NummernSchema(schemaID, originalSchemaID, schema);

                    // When two schemas give the same key, the first one is kept and later ones are
                    // ignored.
                    if (!SchemaMap.ContainsKey(schemaID))
                        SchemaMap.Add(schemaID, nummernSchema);
                }
            }

            // Fügt empty schema hinzu
            SchemaMap[@""] = NummernSchema.Empty();
        }

        /// <summary>
        /// Runs from the manager-based public constructor, before the main tree is read. It writes
        /// straight into m_PGMap, because the PGMap getter would trigger ReadMainTree. It does not
        /// check for duplicate PG IDs.
        /// </summary>
        private void ReadProductGroups()
        {
            // Lesen aller Nodes mit Bezeichnung "Objekt".
            XmlNodeList objektNodes = this.Var.XmlDocument.GetElementsByTagName(@"Objekt");

            // An empty Objekt list simply leaves the PG map empty. Objects of every other type are
            // skipped here.
            if (objektNodes.Count <= 0)
                return;

            foreach (XmlNode node in objektNodes)
            {
                string objektId = GetStringAttribute(node, @"Objekt_ID");
                string objektTyp = GetStringAttribute(node, @"ObjektTyp");

                string bezeichnung;
                try
                {
                    bezeichnung = GetBezeichnung(node);
                }
                catch (Exception ex)
                {
                    Log($"DrametroDB::ReadVarObjekt - Cannot parse Bezeichnung in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                    throw new DrametroDBException($"Cannot parse Bezeichnung in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                }

                var objektTableFkey = new VarDatabaseObjektTableForignKey(objektTyp, objektId);

                if (objektTyp == @"PG")
                {
                    VarObject obj = new VarObject(VarObjectType.PG, objektTableFkey, bezeichnung, this);
                    m_PGMap.Add(obj.ID, obj);
                }
            }
        }

        /// <summary>
        /// Called only from ReadMainTree while the Var document is loaded. Each Objekt node becomes
        /// a VarObject or SceneObject, filed by ObjektTyp. Any parse failure or unknown type throws
        /// a DrametroDBException, which aborts the whole tree read.
        /// </summary>
        private void ReadVarObjekt()
        {
            //Lesen aller Nodes mit Bezeichnung "Objekt".
            XmlNodeList objektNodes = Var.XmlDocument.GetElementsByTagName(@"Objekt");

            if (objektNodes.Count <= 0)
                return;

            foreach (XmlNode node in objektNodes)
            {
                string objektId = GetStringAttribute(node, @"Objekt_ID");
                string objektTyp = GetStringAttribute(node, @"ObjektTyp");

                string bezeichnung;
                try
                {
                    bezeichnung = GetBezeichnung(node);
                }
                catch (Exception ex)
                {
                    Log($"DrametroDB::ReadVarObjekt - Cannot parse Bezeichnung in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                    throw new DrametroDBException($"Cannot parse Bezeichnung in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                }

                var objektTableFkey = new VarDatabaseObjektTableForignKey(objektTyp, objektId);

                // PL and BG objects are added without a duplicate check. PG, WG, AS and the MF/EN
                // family keep the first object per ID and ignore later duplicates.
                switch (objektTyp)
                {
                    case @"PL":
                        {
                            VarObject obj = new VarObject(VarObjectType.PL, objektTableFkey, bezeichnung, this);
                            PLMap.Add(obj.ID, obj);
                            break;
                        }
                    // PGs were usually already added by ReadProductGroups in the constructor, so
                    // this check keeps those instances instead of replacing them.
                    case @"PG":
                        {
                            VarObject obj = new VarObject(VarObjectType.PG, objektTableFkey, bezeichnung, this);
                            if (!PGMap.Contains(obj.ID))
                                PGMap.Add(obj.ID, obj);
                            break;
                        }
                    case @"WG":
                        {
                            VarObject obj = new VarObject(VarObjectType.WG, objektTableFkey, bezeichnung, this);
                            if (!WGMap.Contains(obj.ID))
                                WGMap.Add(obj.ID, obj);
                            break;
                        }
                    case @"BG":
                        {
                            // BG objects get an empty Bezeichnung. Their text is instead turned
                            // into a key by MakeIDFromBezichnung, and the first BG object for each
                            // key is kept in BGByDescriptionMap.
                            VarObject varObject = new VarObject(VarObjectType.BG, objektTableFkey, string.Empty, this);
                            BaugruppeToArticleMap.Add(varObject.ID, varObject);

                            string id = DrametroDB.MakeIDFromBezichnung(bezeichnung);
                            if (!BGByDescriptionMap.Contains(id))
                                BGByDescriptionMap.Add(id, varObject);
                            break;
                        }
                    case @"AS":
                        {
                            // A mass that is missing or empty stays at 0. For example, a node with
                            // only MassX "120" gives dimensions (120, 0, 0).
                            double massX = m_defaultDouble;
                            double massY = m_defaultDouble;
                            double massZ = m_defaultDouble;

                            if (!string.IsNullOrEmpty(node[@"MassX"]?.InnerText))
                                massX = ParseDouble(node[@"MassX"].InnerText);
                            if (!string.IsNullOrEmpty(node[@"MassY"]?.InnerText))
                                massY = ParseDouble(node[@"MassY"].InnerText);
                            if (!string.IsNullOrEmpty(node[@"MassZ"]?.InnerText))
                                massZ = ParseDouble(node[@"MassZ"].InnerText);

                            SceneObject obj = new SceneObject(VarObjectType.AS, objektTableFkey, bezeichnung, NummernSchema.Empty(), this, massX, massY, massZ);

                            // The Wann date is optional. Without it, UpdateDate keeps whatever
                            // SceneObject sets by default.
                            DateTime? update = GetDateNode(node, @"Wann");
                            if (update.HasValue)
                            {
                                obj.UpdateDate = update.Value;
                            }
                            // Overrides and EAN codes are looked up by ObjektID, not by the
                            // composite ID used as the map key.
                            if (OverridedSaniObjectTypeMap.ContainsKey(obj.ObjektID))
                                obj.OverridedSaniObjectTypeID = OverridedSaniObjectTypeMap[obj.ObjektID];

                            if (EANCodesMap.ContainsKey(obj.ObjektID))
                                obj.EANCode = EANCodesMap[obj.ObjektID];
                            

                            if (!ASMap.Contains(obj.ID))
                                ASMap.Add(obj.ID, obj);
                            break;
                        }

                    case @"MF":
                    case @"EN":
                    case @"MFB":
                    case @"ENB":
                        // The four object types share one branch. They differ only in the
                        // OriginTyp set after construction.
                        string originalSchemaID = String.Empty;
                        string schemaID = String.Empty;

                        try
                        {
                            // Without an Objekt_REFS element, schemaID stays empty and the object
                            // gets NummernSchema.Empty().
                            if (node[@"Objekt_REFS"] != null)
                            {
                                originalSchemaID = node[@"Objekt_REFS"]?[@"IndividuellesNummernSchema_REF"]?.Attributes[@"Schema_ID"]?.InnerText;
                                schemaID = GetStrID(originalSchemaID);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log($"DrametroDB::ReadVarObjekt - Cannot parse IndividuellesNummernSchema_REF in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                            throw new DrametroDBException($"Cannot parse IndividuellesNummernSchema_REF in _Var/Objekt xml file, exception:\"{ex.Message}\"");
                        }

                        NummernSchema nummernSchema = NummernSchema.Empty();

                        // A referenced schema that is not in SchemaMap only produces a log entry,
                        // and the object falls back to the empty schema, so the read continues.
                        if (!string.IsNullOrEmpty(schemaID))
                        {
                            if (SchemaMap.ContainsKey(schemaID))
                            {
                                nummernSchema = SchemaMap[schemaID];
                                // A mismatch between the raw IDs is only logged. The schema found
                                // by the GetStrID key is still used.
                                if (nummernSchema.OriginalSchemaID != originalSchemaID)
                                    Log($"SchemaID is not equal to ID in Schema Table. {nummernSchema.OriginalSchemaID} != {originalSchemaID} for Object: { objektId }");
                            }
                            else
                                Log($"IndividuellesNummernSchema does not exist :\"{originalSchemaID}\" for Object: {objektId}");
                        }

                        double arMassX = m_defaultDouble;
                        double arMassY = m_defaultDouble;
                        double arMassZ = m_defaultDouble;

                        if (!string.IsNullOrEmpty(node[@"MassX"]?.InnerText))
                            arMassX = ParseDouble(node[@"MassX"].InnerText);
                        if (!string.IsNullOrEmpty(node[@"MassY"]?.InnerText))
                            arMassY = ParseDouble(node[@"MassY"].InnerText);
                        if (!string.IsNullOrEmpty(node[@"MassZ"]?.InnerText))
                            arMassZ = ParseDouble(node[@"MassZ"].InnerText);

                        // Created with the generic ObjectFlag type. Since this branch is reached
                        // only for MF, EN, MFB or ENB, exactly one of the following assignments
                        // always sets OriginTyp.
                        SceneObject objM = new SceneObject(VarObjectType.ObjectFlag, objektTableFkey, bezeichnung, nummernSchema, this, arMassX, arMassY, arMassZ);

                        // change OriginTyp to the wanted type MF, EN, MFB or ENB
                        if (objektTyp == @"MF")
                            objM.OriginTyp = VarObjectType.MF;
                        else if (objektTyp == @"EN")
                            objM.OriginTyp = VarObjectType.EN;
                        else if (objektTyp == @"MFB")
                            objM.OriginTyp = VarObjectType.MFB;
                        else if (objektTyp == @"ENB")
                            objM.OriginTyp = VarObjectType.ENB;

                        // Same optional Wann handling as for AS objects.
                        DateTime? updateM = GetDateNode(node, @"Wann");
                        if (updateM.HasValue)
                        {
                            objM.UpdateDate = updateM.Value;
                        }

                        if (OverridedSaniObjectTypeMap.ContainsKey(objM.ObjektID))
                            objM.OverridedSaniObjectTypeID = OverridedSaniObjectTypeMap[objM.ObjektID];

                        if (EANCodesMap.ContainsKey(objM.ObjektID))
                            objM.EANCode = EANCodesMap[objM.ObjektID];

                        // All four types share ARMap, so IDs must be unique across MF, EN, MFB and
                        // ENB. The first object per ID wins.
                        if (!ARMap.Contains(objM.ID))
                            ARMap.Add(objM.ID, objM);
                        break;

                    // Any ObjektTyp not listed above is logged and aborts ReadMainTree through the
                    // exception, and the main tree then stays unread.
                    default:
                        Log($"DrametroDB::ReadVarObjekt - Unsupported type of object in Object(VAR) Table \"{objektTyp}\"");
                        throw new DrametroDBException($"Unsupported type of object in Object(VAR) Table \"{objektTyp}\"");
                }
            }
        }
        #endregion
    }
}
