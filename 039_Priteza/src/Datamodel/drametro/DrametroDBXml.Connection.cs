/*
 * Reads and writes the VAR and GEO XML documents of a Drametro database and controls when those
 * documents are loaded and unloaded. OpenConnection and CloseConnection share a counter, so only
 * the first open loads the documents and only the last close unloads them. The Internal variants
 * keep their own flags outside that counter. ReadGeometryData fills the geometry maps once, and
 * Unload and ClearMaps empty them and reset the read flag so the next read starts over. The edit
 * methods load Var when needed, change the XML and the in-memory maps together, then save. Prices
 * go through a cache that is written to m_priceXml.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using System.Threading.Tasks;
using NummernSchema = Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema;

namespace Priteza.Datamodel.Drametro
{
    public partial class DrametroDBXml : IDrametroDB
    {
        /// <summary>
        /// Only overwrites an attribute that already exists and never creates one. Returns false
        /// when the node, its attribute collection or the named attribute is missing.
        /// </summary>
        bool SetStringToAttributeOfNode(XmlNode node, string attributeName, string text)
        {
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes[attributeName] != null)
                    node.Attributes[attributeName].Value = text;
                else
                    return false;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Formats with the current culture and then turns any comma into a dot, so a comma decimal
        /// separator is written as a point, e.g. 1,5 becomes "1.5".
        /// </summary>
        static string DoubleToString(double doubleValue)
        {
            return doubleValue.ToString().Replace(",", ".");
        }
        /// <summary>
        /// Booleans are stored as "1" or "0" in the node's inner text. A null node is left alone
        /// and reported as false.
        /// </summary>
        bool SetBoolToNode(XmlNode node, bool boolValue)
        {
            if (node != null)
            {
                node.InnerText = boolValue ? "1" : "0";
                return true;
            }
            else
                return false;
        }
        bool SetDoubleToNode(XmlNode node, double doubleValue)
        {
            if (node != null)
            {
                node.InnerText = DoubleToString(doubleValue);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Writes into an existing Bezeichnung/Text child only. A false result tells the caller to
        /// build the element with CreateVAR_Bezeichnung_Text, as UpdateDatabaseInfo does.
        /// </summary>
        bool Set_Bezeichnung_Text(XmlNode node, string text)
        {
            XmlElement textNode = (node != null && node["Bezeichnung"] != null) ? node["Bezeichnung"]["Text"] : null;

            if (textNode != null)
            {
                textNode.InnerText = text;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Unlike Set_Bezeichnung_Text, gives no result, so a missing Wert/Text child is skipped
        /// without any sign.
        /// </summary>
        void Set_Wert_Text(XmlNode node, string text)
        {
            XmlElement textNode = (node != null && node["Wert"] != null) ? node["Wert"]["Text"] : null;

            if (textNode != null)
                textNode.InnerText = text;
        }
        /// <summary>
        /// Builds a detached Bezeichnung element with a Text child that carries a Sprache
        /// attribute. It is owned by the Var document, so it can only be appended to nodes of that
        /// document. XmlNode.AppendChild throws for a node from another document, which is why the
        /// GEO variant exists.
        /// </summary>
        public XmlNode CreateVAR_Bezeichnung_Text(string text, string languageID = "de")
        {
            System.Xml.XmlElement bezeichnungNode = Var.XmlDocument.CreateElement("Bezeichnung");
            System.Xml.XmlElement textNode = Var.XmlDocument.CreateElement("Text");

            bezeichnungNode.AppendChild(textNode);
            System.Xml.XmlAttribute sprache = Var.XmlDocument.CreateAttribute("Sprache");
            sprache.InnerText = languageID;
            textNode.Attributes.Append(sprache);

            textNode.InnerText = text;

            return bezeichnungNode;
        }

        /// <summary>
        /// Same shape as CreateVAR_Bezeichnung_Text, but the outer element is Wert.
        /// </summary>
        public XmlNode Create_VAR_Wert_Text(string text, string languageID = "de")
        {
            System.Xml.XmlElement wertNode = Var.XmlDocument.CreateElement("Wert");
            System.Xml.XmlElement textNode = Var.XmlDocument.CreateElement("Text");

            wertNode.AppendChild(textNode);
            System.Xml.XmlAttribute sprache = Var.XmlDocument.CreateAttribute("Sprache");
            sprache.InnerText = languageID;
            textNode.Attributes.Append(sprache);

            textNode.InnerText = text;

            return wertNode;
        }
        /// <summary>
        /// GEO counterpart of CreateVAR_Bezeichnung_Text. The element is created by
        /// Geo.XmlDocument, so it can be appended into the GEO tree.
        /// </summary>
        public XmlNode CreateGEO_Bezeichnung_Text(string text, string languageID = "de")
        {
            System.Xml.XmlElement bezeichnungNode = Geo.XmlDocument.CreateElement("Bezeichnung");
            System.Xml.XmlElement textNode = Geo.XmlDocument.CreateElement("Text");

            bezeichnungNode.AppendChild(textNode);
            System.Xml.XmlAttribute sprache = Geo.XmlDocument.CreateAttribute("Sprache");
            sprache.InnerText = languageID;
            textNode.Attributes.Append(sprache);

            textNode.InnerText = text;

            return bezeichnungNode;
        }

        /// <summary>
        /// Number of open callers. OpenConnection raises it and CloseConnection lowers it, and the
        /// documents load at the first open and unload when it reaches zero.
        /// </summary>
        private int CountOpenedDatabaseConnections { get; set; }

        /// <summary>
        /// Reference-counted open. When the counter was zero, the Var document loads on a
        /// background task while Geo loads on the calling thread, and the method waits for both
        /// before it returns. A second caller only raises the counter and returns at once.
        /// </summary>
        public void OpenConnection(bool openConnectionToAddionalDb = true)
        {
            lock (m_syncConnectionCouterObject)
            {
                CountOpenedDatabaseConnections++;
            }

            Task readDataTask = null;
            if (CountOpenedDatabaseConnections <= 1)
            {
                if (!m_isMainTreeReaded)
                {
                    // Var loads in parallel with Geo. The flag records that this open loaded it,
                    // so CloseConnection unloads only what was loaded here.
                    readDataTask = Task.Run(() =>
                    {
                        Var?.LoadDocument();
                        m_OpenVarConnection = true;
                    });
                }
                
                if (!m_isGeometryReaded)
                {
                    Geo?.LoadDocument();
                    m_OpenGeoConnection = true;
                }
                if (openConnectionToAddionalDb && InfoDB != null)
                    InfoDB.TryOpen();

                // Records whether InfoDB was requested, so that CloseConnection knows whether to
                // close it.
                m_openConnectionToInfoDb = openConnectionToAddionalDb;
            }

            readDataTask?.Wait();
            
        }
        /// <summary>
        /// Paired with OpenConnection. After two opens, the first close leaves the counter at 1 and
        /// keeps everything loaded. The second brings it to 0 and unloads.
        /// </summary>
        public void CloseConnection()
        {
            lock (m_syncConnectionCouterObject)
            {
                this.CountOpenedDatabaseConnections--;
            }

            if (this.CountOpenedDatabaseConnections <= 0)
            {
                // Only documents that OpenConnection loaded are unloaded. Documents that were
                // already read when the connection opened stay as they are.
                if (m_OpenVarConnection)
                {
                    m_OpenVarConnection = false;
                    Var?.UnLoadDocument();
                }

                if (m_OpenGeoConnection)
                {
                    m_OpenGeoConnection = false;
                    Geo?.UnLoadDocument();
                }

                if (m_openConnectionToInfoDb && InfoDB != null)
                    InfoDB.CloseConnection();

                // Clamps the counter to zero, so an extra close does not leave a negative count
                // that a later open would have to make up.
                this.CountOpenedDatabaseConnections = 0;
            }
          
        }
        public void DisconnectDBConnections()
        {
            // Hard closing database disregarding the request counter
            Var?.UnLoadDocument();
            Geo?.UnLoadDocument();
            // Unlike CloseConnection, this also disposes both document wrappers after unloading
            // them.
            Var?.Dispouse();
            Geo?.Dispouse();
            if (InfoDB != null && InfoDB.IsOpen())
                InfoDB.CloseConnection();

            // Clears the flags so that a later CloseConnection does not unload the documents a
            // second time.
            m_OpenVarConnection = m_OpenGeoConnection = false;
            this.CountOpenedDatabaseConnections = 0;
        }
        /// <summary>
        /// Loads outside the reference counter, using separate flags. A public CloseConnection
        /// therefore does not unload what this loaded, and CloseConnectionInternal leaves the
        /// counted state alone.
        /// </summary>
        public void OpenConnectionInternal()
        {
            if (!m_isMainTreeReaded)
            {
                Var?.LoadDocument();
                m_OpenVarConnectionInternal = true;
            }
            if (!m_isGeometryReaded)
            {
                Geo?.LoadDocument();
                m_OpenGeoConnectionInternal = true;
            }
        }
        public void CloseConnectionInternal()
        {
            if (m_OpenVarConnectionInternal)
            {
                m_OpenVarConnectionInternal = false;
                Var?.UnLoadDocument();
            }
            if (m_OpenGeoConnectionInternal)
            {
                m_OpenGeoConnectionInternal = false;
                Geo?.UnLoadDocument();
            }
        }

        /// <summary>
        /// Unloads and then loads Var again, so the manufacturer, database, update and product
        /// group data are re-read from the file rather than taken from a cached tree.
        /// </summary>
        public void ReloadDBInfo()
        {
            try
            {
                Var.UnLoadDocument();
                Var.LoadDocument();
                ReadHerstellerInfo();
                ReadDatabaseInfo();
                ReadDataBaseUpdated();
                ReadProductGroups();
            }
            catch (Exception)
            {
                // Any failure while reading is swallowed and only marks the database as incorrect.
                // The caller gets no exception.
                this.MarkIncorrect();
            }
            finally
            {
                // The Var document is unloaded in every case, so it is not held loaded after the
                // info is refreshed.
                Var?.UnLoadDocument();
            }
        }

        /// <summary>
        /// Fills the geometry maps once, using a check, a lock and a second check inside the lock.
        /// IsReadingData makes a nested call on the same thread return at once, because lock lets
        /// the owning thread re-enter.
        /// </summary>
        public void ReadGeometryData()
        {
            if (m_isGeometryReaded)
                return;

            lock (m_geometryReadLock)
            {
                if (m_isGeometryReaded)
                    return;
                if (IsReadingData)
                    return;

                IsReadingData = true;
                try
                {
                    Var.LoadDocument();
                    Geo.LoadDocument();
                    
                    ReadBaugruppeTable();
                    ReadGeoVariationTable();
                    ReadPunktTypTable();
                    ReadPunktgruppen();
                    ReadGeometry();
                    ReadBaugruppe_Hat_Baugruppe_Geometrie_Variation_Punktgruppe();
                    ReadObjectHatBaugruppeObjektTypSet();
                    if (DrametroObject.DiagnosticMode)
                    {
                        this.CheckGeoObjectToVarObject();
                    }
                    // Set only after every step succeeds. If a step throws, the flag stays false
                    // and a later call reads everything again.
                    m_isGeometryReaded = true;
                }
                finally
                {
                    // Both documents are unloaded even on success, because the data now sits in
                    // the maps and the XML trees are no longer needed.
                    Var.UnLoadDocument();
                    Geo.UnLoadDocument();
                    IsReadingData = false;
                }
            }
        }

        /// <summary>
        /// Looks in a GEO folder beside the Geo file. For a geometry whose WrmFileName is
        /// "part.wrl", it tries GEO/part.wrl and then GEO/part.vprt. An unknown id, or neither file
        /// existing, gives an empty string.
        /// </summary>
        public string ReadVRML(uint id)
        {
            string vrmlFile = string.Empty;
            if (MapGeometry.ContainsKey(id))
            {
                Geometrie g = MapGeometry[id];
                string wrmlPath = Path.Combine(Path.GetDirectoryName(this.Geo.FullFileName), "GEO", g.WrmFileName);

                if (File.Exists(wrmlPath))
                {
                    vrmlFile = File.ReadAllText(wrmlPath);
                }
                else
                {
                    wrmlPath = Path.Combine(Path.GetDirectoryName(this.Geo.FullFileName), "GEO", Path.GetFileNameWithoutExtension(g.WrmFileName) + ".vprt");
                    if (File.Exists(wrmlPath))
                    {
                        vrmlFile = File.ReadAllText(wrmlPath);
                    }
                }
            }
            return vrmlFile;
        }

        /// <summary>
        /// Frees the geometry maps only when ObjectsCounter is zero, i.e. when no objects are
        /// counted as in use.
        /// </summary>
        public void UnloadIfPossible()
        {
            if (ObjectsCounter == 0)
                Unload();
        }

        /// <summary>
        /// Breaks the links from GeoObjects and OptionalBaugruppeVariationItems to Baugruppe
        /// objects. It then replaces the geometry maps and clears m_isGeometryReaded, so the next
        /// ReadGeometryData rebuilds them.
        /// </summary>
        private void Unload()
        {
            foreach (GeoObject go in GeoObjects.Values)
            {
                go.Children.Clear();
                go.Baugruppes.Clear();
                go.PinBaugruppes.Clear();
            }
            foreach (OptionalBaugruppeVariation optvar in OptionalBaugruppeVariations.Values)
            {
                foreach (OptionalBaugruppeVariationItem item in optvar.Values.Values)
                {
                    item.Baugruppe = null;
                }
            }
            // New instances are assigned rather than cleared, so code still holding the previous
            // map objects keeps their contents.
            m_BaugruppeMap = new BaugruppeMap();
            m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Geo.Punkt>>();
            MapPunktgruppesInternal = new Dictionary<uint, Geo.Punktgruppe>();
            MapPunktTypInternal = new Dictionary<uint, Geo.PunktTyp>();
            m_punkttypMap = new PunktTypMap();
            m_XYZMap = new Hashtable();
            m_isGeometryReaded = false;
        }

        /// <summary>
        /// Goes further than Unload. It also empties the schema, VAR object, material, variation
        /// and geometry maps, though unlike Unload it leaves PinBaugruppes on the GeoObjects
        /// untouched.
        /// </summary>
        public void ClearMaps()
        {
            foreach (GeoObject go in GeoObjects.Values)
            {
                go.Children.Clear();
                go.Baugruppes.Clear();
            }
            foreach (OptionalBaugruppeVariation optvar in OptionalBaugruppeVariations.Values)
            {
                foreach (OptionalBaugruppeVariationItem item in optvar.Values.Values)
                {
                    item.Baugruppe = null;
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
            if (MapGeometry != null)
                MapGeometry.Clear();

            m_BaugruppeMap = new BaugruppeMap();
            m_BGByDescriptionMap = new VarObjectMap();
            m_mapPunktgruppeIDToPunkts = new Dictionary<uint, List<Geo.Punkt>>();
            MapPunktTypInternal = new Dictionary<uint, Geo.PunktTyp>();
            MapPunktgruppesInternal = new Dictionary<uint, Geo.Punktgruppe>();
            m_punkttypMap = new PunktTypMap();
            m_XYZMap = new Hashtable();
            m_isGeometryReaded = false;
        }
        public void UpdateAproximateObjectSizes(SceneObject obj)
        {

        }

        /// <summary>
        /// Reads only the cache. An unknown order number returns 0, which looks the same as a
        /// stored price of 0.
        /// </summary>
        public double GetPriceByOrdernumber(string orderNumber)
        {
            double price = 0;
            if (PricesCache.ContainsKey(orderNumber))
                price = PricesCache[orderNumber];
            return price;
        }

        /// <summary>
        /// Each call writes through to the price file, because the default saveFile is true. The
        /// cache is updated after the write, so it is left unchanged if the write throws.
        /// </summary>
        public void SavePriceByOrderNumber(string orderNumber, double price)
        {
            if (PricesCache.ContainsKey(orderNumber))
            {
                UpdatePriceByOrderNumber(orderNumber, price);
                PricesCache[orderNumber] = price;
            }
            else
            {
                InsertPrice(orderNumber, price);
                PricesCache.Add(orderNumber, price);
            }
        }

        /// <summary>
        /// Batch form that passes saveFile false for each entry and writes the file once at the
        /// end. The EAN info is saved for every entry, even when its price is skipped.
        /// </summary>
        public void SavePrices(List<DrametroPriceData> prices)
        {
            foreach (DrametroPriceData data in prices)
            {
                string orderNumber = data.OrderNumber;
                double price = data.Price;

                SaveEANCodeAdditionalInfo(data.ObjectID, data.EAN);
                
                if (PricesCache.ContainsKey(orderNumber))
                {
                    // Prices within 0.001 of the cached value are treated as unchanged. With a
                    // cached 9.99, a new 9.9905 differs by 0.0005 and is skipped, while 10.00
                    // differs by 0.01 and is written. A repeated order number in the list is
                    // compared with the value the earlier entry just cached.
                    if (Math.Abs(PricesCache[orderNumber] - price) < 0.001)
                        continue;

                    UpdatePriceByOrderNumber(orderNumber, price, false);
                    PricesCache[orderNumber] = price;
                }
                else
                {
                    InsertPrice(orderNumber, price, false);
                    PricesCache.Add(orderNumber, price);
                }
            }
            // save at once
            m_priceXml.SaveFile();
        }

        public void MarkIncorrect()
        {
            m_isCorrectDrametroDB = false;
        }
        public DrametroDB.CacheableDbInfo GetCacheableInfo()
        {
            return new DrametroDB.CacheableDbInfo(m_herstellerName, m_herstellerAddress, m_herstellerMultimediaInfo, m_dbModellVersion, m_dbBestandsVersion);
        }

        private void UpdatePriceByOrderNumber(string orderNumber, double price, bool saveFile = true)
        {
            m_priceXml.UpdatePriceByOrderNumber(orderNumber, price, saveFile);
        }

        private void InsertPrice(string orderNumber, double price, bool saveFile = true)
        {
            m_priceXml.InsertPrice(orderNumber, price, saveFile);
        }

        /// <summary>
        /// A null entry for the id yields a new PinTyp, which is stored only if the id is absent.
        /// When the id holds a PunktTyp of another kind, a fresh PinTyp is returned but the map
        /// keeps the old entry.
        /// </summary>
        private PinTyp GetPinTyp(uint id)
        {
            PinTyp pt = MapPunktTyps[id] as PinTyp;
            if (pt == null)
            {
                pt = new PinTyp(id);
                if (!MapPunktTyps.Contains(id))
                {
                    MapPunktTyps.Add(id, pt);
                }
            }
            return pt;
        }
        /// <summary>
        /// Id 0 means no socket and gives null. Unlike GetPinTyp, an existing entry that is not a
        /// SocketTyp also gives null, and a new SocketTyp is created and stored only when nothing
        /// is mapped for the id.
        /// </summary>
        private SocketTyp GetSocketTyp(uint id)
        {
            if (id == 0)
                return null;

            PunktTyp abstractPt = MapPunktTyps[id];
            SocketTyp st = abstractPt as SocketTyp;
            if (st == null && abstractPt == null)
            {
                st = new SocketTyp(id);
                MapPunktTyps.Add(id, st);
            }

            return st;
        }
        /// <summary>
        /// Null or empty input gives string.Empty without calling BuildID.
        /// </summary>
        private static string GetStrID(string notNullString)
        {
            if (!string.IsNullOrEmpty(notNullString))
            {
                return DrametroDB.BuildID(notNullString);
            }
            return string.Empty;
        }
        /// <summary>
        /// A DB null becomes 0. The signed value is cast to UInt32, so in an unchecked context -1
        /// would come back as 4294967295.
        /// </summary>
        static UInt32 GetInt(OleDbDataReader r, int columnIndex)
        {
            if (r.IsDBNull(columnIndex))
                return 0;
            return (UInt32)r.GetInt32(columnIndex);
        }
        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Any, so a dot is always the decimal
        /// separator. Null, empty or unparsable input gives 0.
        /// </summary>
        public static double ParseDouble(string input)
        {
            if (String.IsNullOrEmpty(input))
                return 0;

            const NumberStyles style = NumberStyles.Any;
            double returnVal;
            if (double.TryParse(input, style, CultureInfo.InvariantCulture, out returnVal))
            {
                return returnVal;
            }
            else
            {
                // Invalid exponent pattern such as 0.0299994.8403337E-05. 
                // Fix: Remove invalid characters before doing the parsing again.

                if (s_malformedExponentRegex.IsMatch(input))
                {
                    // Cuts everything from the last dot onward. For 0.0299994.8403337E-05 this
                    // leaves 0.0299994, which then parses.
                    int lastPoint = input.LastIndexOf('.');
                    Int32 lengthRemove = input.Length - lastPoint;

                    string fixedInput = input.Remove(lastPoint, lengthRemove);
                    if (
                        double.TryParse(fixedInput, style, CultureInfo.InvariantCulture, out returnVal)
                        )
                    {
                        return returnVal;
                    }
                }
                // Also reached when the cut text still fails to parse, so the result is 0 rather
                // than an exception.
                return 0;
            }
        }
        /// <summary>
        /// Writes the warning only in diagnostic mode. Otherwise the message is dropped.
        /// </summary>
        private void Log(string message)
        {
            if (DrametroObject.DiagnosticMode)
                DrametroCommon.LogDrametroWarning(message, this, 1);
        }
        static XYZ GetXYZ(double x, double y, double z)
        {
            return new XYZ(x, y, z);
        }
        /// <summary>
        /// GetElementsByTagName searches the whole document at any depth. Zero matches and several
        /// matches both give null, so callers must handle null when the element is missing or
        /// repeated.
        /// </summary>
        public XmlNode GetInfoVARXmlNode()
        {
            //Get all info nodes.
            XmlNodeList infoNodes = this.Var.XmlDocument.GetElementsByTagName("Info");

            if (infoNodes == null || infoNodes.Count != 1)
            {
                return null;
            }
            return infoNodes[0];
        }
        public XmlNode GetHerstellerVARXmlNode()
        {
            //Get all hersteller nodes.
            XmlNodeList nodes = this.Var.XmlDocument.GetElementsByTagName("Hersteller");

            if (nodes == null || nodes.Count != 1)
            {
                return null;
            }
            return nodes[0];
        }
        public XmlNode GetInfoGEOXmlNode()
        {
            //Get all info nodes.
            XmlNodeList nodes = this.Geo.XmlDocument.GetElementsByTagName("Info");

            if (nodes == null || nodes.Count != 1)
            {
                return null;
            }
            return nodes[0];
        }
        /// <summary>
        /// Uses the same exactly-one rule as GetInfoVARXmlNode. Edit methods that call it with
        /// "Objekte" or "NummernSchemata" therefore need that element to appear exactly once.
        /// </summary>
        public XmlNode GetVARXmlNode(string nodeName)
        {
            //Get all nodes with the given name.
            XmlNodeList nodes = this.Var.XmlDocument.GetElementsByTagName(nodeName);

            if (nodes == null || nodes.Count != 1)
            {
                return null;
            }
            return nodes[0];
        }
        public XmlNode GetGeoXmlNode(string nodeName)
        {
            //Get all nodes with the given name.
            XmlNodeList nodes = this.Geo.XmlDocument.GetElementsByTagName(nodeName);

            if (nodes == null || nodes.Count != 1)
            {
                return null;
            }
            return nodes[0];
        }
        public XmlNode GetVarXmlNode(string nodeName)
        {
            //Get all nodes with the given name.
            XmlNodeList nodes = this.Var.XmlDocument.GetElementsByTagName(nodeName);

            if (nodes == null || nodes.Count != 1)
            {
                return null;
            }
            return nodes[0];
        }
        public XmlNode GetVarObjectXmlNode(VarObject varObject)
        {
            return GetVarObjectXmlNode(varObject, varObject.ObjektID);
        }
        /// <summary>
        /// Taking the ID separately lets a caller find the node under an ID the object no longer
        /// has. Children that lack either attribute are skipped, and the first match is returned.
        /// </summary>
        public XmlNode GetVarObjectXmlNode(VarObject varObject, string oldVarObjectID)
        {
            foreach (XmlNode node in GetVARXmlNode("Objekte").ChildNodes)
            {
                string objID = GetStringAttribute(node, "Objekt_ID");
                string typ = GetStringAttribute(node, "ObjektTyp");

                if (!string.IsNullOrEmpty(objID) && !string.IsNullOrEmpty(typ))
                {
                    // A VarObject flagged as ObjectFlag matches any of these four virtual types.
                    // Every other object must match its ObjektTyp text exactly. IDs are compared
                    // case-insensitively through ToUpper.
                    bool virtualObj = typ == "MF" || typ == "EN" || typ == "MFB" || typ == "ENB";
                    if (objID.ToUpper() == oldVarObjectID.ToUpper() &&
                        (typ == varObject.ObjektTyp.ToString() || (varObject.ObjektTyp == VarObjectType.ObjectFlag && virtualObj)
                        )
                    )
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches Objekt_ID against geoObject.ID.ToString() with exact, case-sensitive string
        /// equality. A null object gives null.
        /// </summary>
        public System.Xml.XmlNode GetGeoObjectXmlNode(GeoObject geoObject)
        {
            if (geoObject == null)
                return null;
            foreach (System.Xml.XmlNode node in GetGeoXmlNode("Objekte").ChildNodes)
            {
                if (GetStringAttribute(node, "Objekt_ID") == geoObject.ID.ToString())
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Copies the version, creation and manufacturer data of another database into this one's
        /// Info and Hersteller elements and into its properties. Var is saved before Geo is
        /// touched, so a failure in the GEO part leaves the VAR changes already on disk. Documents
        /// loaded here are not unloaded.
        /// </summary>
        public void UpdateDatabaseInfo(DrametroDBXml drametroDBXml)
        {
            if (!Var.IsLoaded)
                Var.LoadDocument();
            if (!Geo.IsLoaded)
                Geo.LoadDocument();

            XmlNode varInfo = GetInfoVARXmlNode();
            // EDITABLE marks a writable database. If the other database is read-only, the element
            // is removed. If it is writable and the element is missing, one is added with the text
            // "True" from bool.ToString. If the element exists, SetBoolToNode writes "1".
            XmlElement readOnly = varInfo["EDITABLE"];
            if (readOnly == null && !drametroDBXml.Readonly)
            {
                System.Xml.XmlElement editableNode = this.Var.XmlDocument.CreateElement("EDITABLE");
                editableNode.InnerText = (!drametroDBXml.Readonly).ToString();
                varInfo.AppendChild(editableNode);
            }
            else if (drametroDBXml.Readonly)
            {
                if (readOnly != null)
                    readOnly.ParentNode.RemoveChild(readOnly);
            }
            else
            {
                SetBoolToNode(readOnly, !drametroDBXml.Readonly);
            }

            SetStringToNode(varInfo["ModellVersion"], drametroDBXml.DBModellVersion);
            SetStringToNode(varInfo["BestandsVersion"], drametroDBXml.DBBestandsVersion);
            SetStringToNode(varInfo["DatenAnlage"], drametroDBXml.DBDatenAnlage);
            DBModellVersion = drametroDBXml.DBModellVersion;
            DBBestandsVersion = drametroDBXml.DBBestandsVersion;
            DBDatenAnlage = drametroDBXml.DBDatenAnlage;

            XmlNode varHersteller = GetHerstellerVARXmlNode();
            SetStringToNode(varHersteller["Hersteller_ID"], drametroDBXml.ShortName);
            SetStringToNode(varHersteller["Name"], drametroDBXml.HerstellerName);
            SetStringToNode(varHersteller["Adresse"], drametroDBXml.HerstellerAddress);

            // The info Bezeichnung is created when it is missing, so the manufacturer name is
            // always present after this call.
            if (!Set_Bezeichnung_Text(varInfo, drametroDBXml.HerstellerName))
            {
                XmlNode bezeichungsNode = CreateVAR_Bezeichnung_Text(drametroDBXml.HerstellerName);
                varInfo.AppendChild(bezeichungsNode);
            }

            Var.Save();

            XmlNode geoInfo = GetInfoGEOXmlNode();
            SetStringToNode(geoInfo["HerstellerID"], drametroDBXml.ShortName);
            SetStringToNode(geoInfo["ModellVersion"], drametroDBXml.DBModellVersion);
            SetStringToNode(geoInfo["BestandsVersion"], drametroDBXml.DBBestandsVersion);

            Geo.Save();
        }

        /// <summary>
        /// Re-adding an existing ID with the same schema text writes nothing and returns a new
        /// NummernSchema object, not the one in SchemaMap. The same ID with different text throws
        /// ArgumentException.
        /// </summary>
        public NummernSchema AddSchema(string schemaID, string schema)
        {
            if (!Var.IsLoaded)
                Var.LoadDocument();

            if (SchemaMap.ContainsKey(schemaID))
            {
                if (SchemaMap[schemaID].Schema != schema)
                {
                    throw new ArgumentException("ShcemaID contains in database with different schema");
                }
                return new NummernSchema(schemaID, schemaID, schema);
            }
            // Create node
            XmlNode nummernschemataNode = GetVARXmlNode("NummernSchemata");

            // The new schema is appended as an IndividuellesNummernSchema element with a Schema_ID
            // attribute and a Schema child, then registered in SchemaMap and saved.
            System.Xml.XmlElement nummernschema = Var.XmlDocument.CreateElement("IndividuellesNummernSchema");
            nummernschemataNode.AppendChild(nummernschema);

            System.Xml.XmlAttribute id = Var.XmlDocument.CreateAttribute("Schema_ID");
            id.InnerText = schemaID;
            nummernschema.Attributes.Append(id);

            CreateVarNode("Schema", schema, nummernschema);

            NummernSchema nSchema = new NummernSchema(schemaID, schemaID, schema);
            SchemaMap.Add(schemaID, nSchema);
            Var.Save();
            return nSchema;
        }

        /// <summary>
        /// Compares IDs case-insensitively via ToUpperInvariant and returns the first match. A null
        /// or empty ID gives null.
        /// </summary>
        public XmlNode GetIndividuellesNummernSchemaXmlNode(string schemaID)
        {
            if (string.IsNullOrEmpty(schemaID))
                return null;
            XmlNode nummernschemataNode = GetVARXmlNode("NummernSchemata");
            schemaID = schemaID.ToUpperInvariant();
            foreach (XmlNode node in nummernschemataNode.ChildNodes)
            {
                if (GetStringAttribute(node, "Schema_ID").ToUpperInvariant() == schemaID)
                {
                    return node;
                }
            }
            return null;
        }

        public void UpdateSchema(string schemaID, string newShcemaID, string schema)
        {
            if (!Var.IsLoaded)
                Var.LoadDocument();

            XmlNode bNode = GetIndividuellesNummernSchemaXmlNode(schemaID);
            SetStringToAttributeOfNode(bNode, "Schema_ID", newShcemaID);
            SetStringToNode(bNode["Schema"], schema);

            // SchemaMap keys become the upper-case ID. Renaming "abc" to "ABC" compares "abc" with
            // "ABC", finds them different, removes the "abc" key and adds "ABC".
            string interalSchemaID = newShcemaID.ToUpperInvariant();
            if (schemaID.ToLowerInvariant() != interalSchemaID)
            {
                SchemaMap.Remove(schemaID);
                SchemaMap.Add(interalSchemaID, new NummernSchema(interalSchemaID, newShcemaID, schema));
            }
            else
            {
                SchemaMap[interalSchemaID] = new NummernSchema(interalSchemaID, newShcemaID, schema);
            }

            Var.Save();
        }

        /// <summary>
        /// An unknown schema ID does nothing. Passing saveToFile false lets a caller remove several
        /// schemas and save once.
        /// </summary>
        public void DeleteSchema(string schemaID, bool saveToFile = true)
        {
            if (!Var.IsLoaded)
                Var.LoadDocument();

            XmlNode bNode = GetIndividuellesNummernSchemaXmlNode(schemaID);
            if (bNode == null)
                return;

            if (bNode.ParentNode != null)
            {
                bNode.ParentNode.RemoveChild(bNode);
                if (SchemaMap.ContainsKey(schemaID))
                    SchemaMap.Remove(schemaID);

                if (saveToFile)
                    Var.Save();
            }
        }

        /// <summary>
        /// Always appends a new Objekt element, with ObjektTyp from OriginTyp, Objekt_ID from the
        /// original ID, an empty Objekt_REFS and a Bezeichnung. For PG, PL and WG objects it also
        /// updates the matching map, the cached array and the group under Root. Other types change
        /// only the XML, and the file is saved at the end.
        /// </summary>
        public void AddVarObject(VarObject varObject)
        {
            if (!Var.IsLoaded)
                Var.LoadDocument();

            XmlNode nummernschemataNode = GetVARXmlNode("Objekte");

            System.Xml.XmlElement objektNode = Var.XmlDocument.CreateElement("Objekt");
            nummernschemataNode.AppendChild(objektNode);

            System.Xml.XmlAttribute objektTyp = Var.XmlDocument.CreateAttribute("ObjektTyp");
            objektTyp.InnerText = varObject.OriginTyp.ToString();
            objektNode.Attributes.Append(objektTyp);

            System.Xml.XmlAttribute objektID = Var.XmlDocument.CreateAttribute("Objekt_ID");
            objektID.InnerText = varObject.GetOriginalObjectID();
            objektNode.Attributes.Append(objektID);

            System.Xml.XmlElement objektRefs = Var.XmlDocument.CreateElement("Objekt_REFS");
            objektNode.AppendChild(objektRefs);

            objektNode.AppendChild(CreateVAR_Bezeichnung_Text(varObject.Description));

            if (varObject.ObjektTyp == VarObjectType.PG)
            {
                if (!PGMap.Contains(varObject.ID))
                {
                    PGMap.Add(varObject.ID, varObject);
                }
                // The cached array is rebuilt from the map values on each add, so it holds every
                // registered object of this kind.
                m_PGs = new VarObject[PGMap.Count];
                PGMap.Values.CopyTo(m_PGs, 0);

                bool pgFound = false;
                foreach (VarObject _varObject in Root.Children)
                {
                    if (_varObject.Description == "PGs")
                    {
                        _varObject.Children.Add(varObject);
                        pgFound = true;
                        break;
                    }
                }
                // When Root has no group yet, one is created from the whole array, which already
                // includes the new object.
                if (!pgFound)
                {
                    VarObject pgs = new VarObject("PGs");
                    pgs.Children.AddRange(PGs);
                    Root.Children.Add(pgs);
                }

            }
            else if (varObject.ObjektTyp == VarObjectType.PL)
            {
                if (!PLMap.Contains(varObject.ID))
                {
                    PLMap.Add(varObject.ID, varObject);
                }
                m_PLs = new VarObject[PLMap.Count];
                PLMap.Values.CopyTo(m_PLs, 0);

                bool plFound = false;
                foreach (VarObject _varObject in Root.Children)
                {
                    if (_varObject.Description == "PLs")
                    {
                        _varObject.Children.Add(varObject);
                        plFound = true;
                        // Only the PL group recalculates its scene objects after a change. The PG
                        // and WG groups do not.
                        _varObject.CalculateSceneObjects();
                        break;
                    }
                }
                if (!plFound)
                {
                    VarObject pls = new VarObject("PLs");
                    pls.Children.AddRange(m_PLs);
                    Root.Children.Add(pls);
                    pls.CalculateSceneObjects();
                }
            }
            else if (varObject.ObjektTyp == VarObjectType.WG)
            {
                if (!WGMap.Contains(varObject.ID))
                {
                    WGMap.Add(varObject.ID, varObject);
                }
                m_WGs = new VarObject[WGMap.Count];
                WGMap.Values.CopyTo(m_WGs, 0);

                bool wgFound = false;
                foreach (VarObject _varObject in Root.Children)
                {
                    if (_varObject.Description == "WGs")
                    {
                        _varObject.Children.Add(varObject);
                        wgFound = true;
                        break;
                    }
                }
                if (!wgFound)
                {
                    VarObject wgs = new VarObject("WGs");
                    wgs.Children.AddRange(WGs);
                    Root.Children.Add(wgs);
                }
            }
            Var.Save();
        }
    }
}
