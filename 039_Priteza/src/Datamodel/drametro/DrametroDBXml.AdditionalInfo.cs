/*
 * Adds DrametroDBXml members that read and write a brand's additional-info data, plus two helper
 * classes. Most writes go first to the MDB adapter, when AdditionalInfoDBAdapter.GetMDBAdapter
 * returns one, and then to InfoDB, so both stores get the same change. Reads use InfoDB directly
 * or in-memory maps that the private Read methods fill. Each Read method checks
 * InfoDB.DBInfo.Version before it reads, because each kind of data needs a minimum version.
 * BaseXml wraps one XML file, counts its loads and unloads, retries loading with ISO-8859-1
 * decoding, and can block saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Parser der NichtMaßstäblichen daten der DRAMETRO-Datenbank.
    /// </summary>
    public partial class DrametroDBXml : IDrametroDB
    {
        /// <summary>
        /// The same points for the object go to the MDB adapter when one exists, then to InfoDB.
        /// </summary>
        public void SaveConnectionPoints(PunktCollection listPunkts, string objectID)
        {
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.AppendConnectionPointr(listPunkts, objectID);
            InfoDB.AppendConnectionPointr(listPunkts, objectID);
        }

        /// <summary>
        /// Unlike SaveConnectionPoints, this writes only to InfoDB and not to the MDB adapter.
        /// </summary>
        public void UpdateConnectionPoint(Punkt connectionPoint, string objectID)
        {
            InfoDB.UpdateConnectionPointr(connectionPoint, objectID);
        }

        public uint GetSaniObjectTypeIDfromAdditionalInfo(string objectID)
        {
            return InfoDB.GetObjectTypeID(objectID);
        }

        /// <summary>
        /// A null result means InfoDB is absent, while an empty list means no object matched.
        /// </summary>
        public List<string> GetObjectsIdBySubCategoryType(SanitarySubCategory subCategory)
        {
            if (InfoDB==null) return null;
            // An object is selected when its stored type ID is among the subcategory's type IDs;
            // for example, types {3, 7} and the map {A→3, B→5} give [A].
            var subCategoryTypeIds = subCategory.ObjectTypes.Select(t => t.ObjectTypeID).ToList();
            var selectedIds = new List<string>();
            foreach (var pair in InfoDB.GetObjectIdToTypeID())
            {
                if(subCategoryTypeIds.Contains(pair.Value)) selectedIds.Add(pair.Key);
            }
            return selectedIds;
        }

        public List<string> GetObjectIds()
        {
            var ids = new List<string>();
            // Each ID is built by creating an DRAMETRO object for every scene object, so the cost
            // grows with the size of the scene.
            foreach (SceneObject o in Root.SceneObjects)
            {
                ids.Add(o.CreateDrametroObject().ID);
            }
            return ids;
        }

        /// <summary>
        /// Returns null when InfoDB is absent, in the same way as GetObjectsIdBySubCategoryType.
        /// </summary>
        public List<uint> GetObjectTypeIds()
        {
            if(InfoDB==null) return null;
            return InfoDB.GetObjectTypeIDs();
        }

        /// <summary>
        /// Gives one of three results: null when InfoDB is absent, true at the first object whose
        /// type ID is in objectTypeIds, and false when none matches or the map is empty.
        /// </summary>
        public bool? HasObjectsOfTypesInInfoDB(List<uint> objectTypeIds)
        {
            if (InfoDB == null) return null;
            foreach (var pair in InfoDB.GetObjectIdToTypeID())
            {
                if (objectTypeIds.Contains(pair.Value)) return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts or overwrites the in-memory override first, so later lookups in this instance
        /// see the new type, then persists it to the MDB adapter when present and to InfoDB.
        /// </summary>
        public void SaveObjectTypeIDToAdditionalInfo(string objectID,uint saniObjectTypeID)
        {
            if (OverridedSaniObjectTypeMap.ContainsKey(objectID))
                OverridedSaniObjectTypeMap[objectID] = saniObjectTypeID;
            else
                OverridedSaniObjectTypeMap.Add(objectID, saniObjectTypeID);
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.SaveObjectTypeID(objectID, saniObjectTypeID);
            InfoDB.SaveObjectTypeID(objectID, saniObjectTypeID);
        }

        public List<string> GetObjectsIdWithConnection(ConnectionPointTypes connectionType)
        {
            return InfoDB.GetObjectsIdWithConnection(connectionType);
        }

        /// <summary>
        /// EAN codes are read only from info databases of version 1.2 or higher; with an older or
        /// unknown version, EANCodesMap is left as it is.
        /// </summary>
        private void ReadEANCodes()
        {
            if (InfoDB == null) return;
            if (InfoDB.DBInfo == null || InfoDB.DBInfo.Version < new Version(1, 2)) return;
            var map = InfoDB.GetAllEANCodes();
            // The new Dictionary copies the entries, so later changes to EANCodesMap do not touch
            // the dictionary that GetAllEANCodes returned.
            EANCodesMap = new Dictionary<string, string>(map);

        }

        /// <summary>
        /// Uses the same pattern as ReadEANCodes, but needs version 1.5 and fills
        /// AdditionalDrametroInfo with mounting-height info keyed by object ID.
        /// </summary>
        private void ReadAdditionalDrametroInfo()
        {
            if (InfoDB == null) return;
            if (InfoDB.DBInfo == null || InfoDB.DBInfo.Version < new Version(1, 5)) return;
            var map = InfoDB.GetAllMountingHeight();
            AdditionalDrametroInfo = new Dictionary<string, DrametroInfoObject>(map);
        }

        public void ReadMaterialTemplates()
        {
            if (InfoDB == null) return;
            // Returns early when templates are already loaded, so repeated calls do not reopen the
            // connection.
            if (InfoDB.IsLoadedMaterialTemplates()) return;
            try
            {
                InfoDB.OpenConnection();

                // The version is checked only after the connection is open: version 1.3 adds
                // general material templates and 1.4 adds per-object ones. For example, a 1.3
                // database reads the general templates and returns before the object templates.
                if (InfoDB.DBInfo == null || InfoDB.DBInfo.Version < new Version(1, 3)) return;
                InfoDB.ReadAllMaterialTemplates();

                if (InfoDB.DBInfo == null || InfoDB.DBInfo.Version < new Version(1, 4)) return;
                InfoDB.ReadAllObjectMaterialTemplates();
            }
            finally
            {
                // The finally block closes the connection on every exit, including the
                // version-based early returns above.
                InfoDB?.CloseConnection();
            }
        }

        /// <summary>
        /// Returns null for an unknown ID instead of throwing, as a direct indexer lookup would.
        /// </summary>
        public DrametroInfoObject GetAdditionalDrametroInfo(string objectID)
        {
            if (AdditionalDrametroInfo.ContainsKey(objectID))
            {
                return AdditionalDrametroInfo[objectID];
            }
            return null;
        }

        /// <summary>
        /// Stores the info in the cache under objectID, whether the key is new or existing, then
        /// persists it only to InfoDB, not to the MDB adapter.
        /// </summary>
        public void SetAdditionalDrametroInfo(string objectID, DrametroInfoObject info)
        {
            if (!AdditionalDrametroInfo.ContainsKey(objectID))
            {
                AdditionalDrametroInfo.Add(objectID, null);
            }
            AdditionalDrametroInfo[objectID] = info;
            InfoDB.SaveDrametroInfoObject(objectID, info);
        }

        public void SaveEANCodeAdditionalInfo(string objectID, string ean)
        {
            if (InfoDB == null) return;
            // DBInfo is checked for null here, as in ReadEANCodes.
            if (InfoDB.DBInfo == null || InfoDB.DBInfo.Version < new Version(1, 2)) return;
            // Nothing is stored below version 1.2, not even in the cache. From there on, the code
            // inserts or overwrites the cached code and then writes to the MDB adapter, when
            // present, and to InfoDB.
            if (EANCodesMap.ContainsKey(objectID))
                EANCodesMap[objectID] = ean;
            else
                EANCodesMap.Add(objectID, ean);
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.SaveEANCode(objectID, ean);
            InfoDB.SaveEANCode(objectID, ean);
        }
        /// <summary>
        /// Returns null when HasAdditionaInfoDB is false; otherwise it reads the info from InfoDB
        /// again on each call rather than caching it.
        /// </summary>
        public AdditionalInfoDrametro GetAdditionalInfo()
        {
            return !HasAdditionaInfoDB ? null : InfoDB.ReadInfo();
        }

        public void UpdateAdditionalInfo(AdditionalInfoDrametro infoDrametro)
        {
            // The MDB adapter is updated before InfoDB, in the same order as the other write
            // methods.
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.UpdateInfo(infoDrametro);
            InfoDB.UpdateInfo(infoDrametro);
        }

        /// <summary>
        /// Fills the override map with every object-ID-to-type-ID pair stored in InfoDB; it does
        /// nothing when InfoDB is absent.
        /// </summary>
        private void ReadOverridedSaniObjectTypes()
        {
            if (InfoDB == null) return;
            foreach (var pair in InfoDB.GetObjectIdToTypeID())
            {
               
                OverridedSaniObjectTypeMap.Add(pair.Key, pair.Value);
            }
        }
        /// <summary>
        /// Returns all series names from varTree.
        /// </summary>
        public List<string> GetSeriesName()
        {
            var result = new List<string>();
            // Adds one description per var object in m_PGMap, in the map's enumeration order;
            // repeated descriptions are kept.
            foreach (VarObject v in m_PGMap.Values)
            {
                result.Add(v.Description);
            }
            return result;
        }

        #region Material Templates

        public string GetMaterialTemplateName(string materialName)
        {
            // The null-conditional call returns null when InfoDB is absent;
            // GetObjectMaterialTemplateName below behaves the same way.
            return InfoDB?.GetMaterialTemplateName(materialName);
        }

        public string GetObjectMaterialTemplateName(string objectID, string materialName)
        {
            return InfoDB?.GetObjectMaterialTemplateName(objectID, materialName);
        }

        /// <summary>
        /// Each template change here and below is written to the MDB adapter first, when one
        /// exists, then to InfoDB.
        /// </summary>
        public void InsertMaterialTemplate(string materialName, string templateName)
        {
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.InsertMaterialTemplate(materialName, templateName);
            InfoDB.InsertMaterialTemplate(materialName, templateName);
        }

        public void RemoveMaterialTemplate(string materialName)
        {
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.RemoveMaterialTemplate(materialName);
            InfoDB.RemoveMaterialTemplate(materialName);
        }

        public void RemoveObjectMaterialTemplate(string objectID, string materialName)
        {
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.RemoveObjectMaterialTemplate(objectID, materialName);
            InfoDB.RemoveObjectMaterialTemplate(objectID, materialName);
        }

        public void InsertObjectMaterialTemplate(string objectID, string materialName, string templateName)
        {
            AdditionalInfoDBAdapter.GetMDBAdapter(this)?.InsertObjectMaterialTemplate(objectID, materialName, templateName);
            InfoDB.InsertObjectMaterialTemplate(objectID, materialName, templateName);
        }

        #endregion Material Templates

        /// <summary>
        /// Reads Geo and Var Xml Databases.
        /// </summary>
        public void LoadDatabase()
        {
            // Returns at once when both parts are read. Otherwise the main tree is read before the
            // geometry, under a lock on this instance, so concurrent callers run the readers one
            // at a time.
            if (m_isGeometryReaded && m_isMainTreeReaded)
                return;
            lock (this)
            {
                ReadMainTree();
                ReadGeometryData();
            }
        }
        public bool IsDatabaseLoaded()
        {
           return  m_isMainTreeReaded && m_isGeometryReaded;
        }

        /// <summary>
        /// Converts only when the XML info file is missing. For ShortName "kf" the path is RootDir
        /// plus "kf\KF_INFO.xml". After converting, m_infoDbAdapter is replaced by an XML adapter
        /// on the new file; if the file already exists, the current adapter is kept.
        /// </summary>
        public void ConvertMDBInfoToXML()
        {
            var filePath = DbManager.RootDir + DrametroCommon.DrametroDBName.GetXmlInfoName(ShortName);
            if (File.Exists(filePath)) return;
            MDBInfoToXMLConverter.Convert(m_infoDbAdapter, filePath);
            m_infoDbAdapter = new AdditionalInfoDBXml(filePath);
        }

        /// <summary>
        /// Erstellt einen Sring aus  DRAMETRO hersteller, modell und bestandsversion
        /// </summary>
        public override string ToString()
        {
            return ShortName + " : " + HerstellerName + " : " + DBBestandsVersion + "-" + DBModellVersion;
        }

        #region Flip Object Part
        /// <summary>
        /// Returns false when InfoDB is absent; otherwise InfoDB decides for this object part and
        /// database version.
        /// </summary>
        public bool FlipObjectPart(string objectID, uint objectPartID, string dbVersion)
        {
            if (InfoDB == null) return false;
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
        #endregion

        #region UpdateNew
        /// <summary>
        /// Returns 0 instead of an update ID when InfoDB is absent; InsertObjectInUpdate likewise
        /// does nothing in that case.
        /// </summary>
        public int CreateNewUpdate(string dataCreate)
        {
            if (InfoDB == null) return 0;

            return InfoDB.CreateNewUpdate(dataCreate);
            
        }

        public void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID)
        {
            if (InfoDB == null) return;
            InfoDB.InsertObjectInUpdate(UpdateNewInDatabaseID, ObjectID);
        }

        public Dictionary<int,string> ReadAllListUpdate()
        {
            return InfoDB.ReadAllListUpdate();
        }

        public List<string> ReadAllObjectInUpdate(int UpdateNewInDatabaseID)
        {
            return InfoDB.ReadAllObjectInUpdate(UpdateNewInDatabaseID);
        }
        #endregion

        #region Regex
        /// <summary>
        /// Matches a whole string made of one digit, "E-", digits, a dot and digits; for example,
        /// "1E-5.0" matches and "1E-5" does not.
        /// </summary>
        private static readonly Regex s_malformedExponentRegex = new Regex(@"^\dE-[0-9]*\.[0-9]*$", RegexOptions.Compiled);
        #endregion
    }

    public class DrametroDBXmlException : Exception
    {
        public DrametroDBXmlException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Holds one XML file in memory. LoadDocument and UnLoadDocument count up and down, so the
    /// document is released only when every load has a matching unload. LockSaveToFile makes Save
    /// skip writing until UnLockSaveToFile is called.
    /// </summary>
    internal class BaseXml
    {
        private bool m_isLoaded;
        public string FullFileName
        {
            get
            {
                return m_fullFileName;
            }
        }
        public System.Xml.XmlDocument XmlDocument
        {
            get
            {
                return m_xmlDocument;
            }
        }
        public bool IsLoaded
        {
            get
            {
                return m_isLoaded;
            }
        }

        /// <summary>
        /// Open-load counter: it is raised on every LoadDocument call and lowered by
        /// UnLoadDocument.
        /// </summary>
        private int CountLoads { get; set; }
        private readonly string m_fullFileName = "";
        private System.Xml.XmlDocument m_xmlDocument;

        public BaseXml(string fullFileName)
        {
            m_fullFileName = fullFileName;
        }
        private bool m_LockSaveToFile { get; set; }
        public void LockSaveToFile()
        {
            m_LockSaveToFile = true;
        }

        public void UnLockSaveToFile()
        {
            m_LockSaveToFile = false;
        }

        public bool LoadDocument()
        {
            // The counter goes up even when loading fails, so each call needs a matching
            // UnLoadDocument. For example, two loads read the file once and set the count to 2;
            // the first unload keeps the document and the second releases it.
            CountLoads++;
            if (!m_isLoaded)
            {
                try
                {
                    m_xmlDocument = new System.Xml.XmlDocument();
                    // An XmlException here leads to a second attempt that reads the same file
                    // through an ISO-8859-1 StreamReader into the same XmlDocument instance.
                    m_xmlDocument.Load(m_fullFileName);
                    m_isLoaded = true;
                }
                catch (System.Xml.XmlException)
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(m_fullFileName, Encoding.GetEncoding("ISO-8859-1")))
                        {
                            m_xmlDocument.Load(reader);
                            m_isLoaded = true;
                        }
                    }
                    catch (System.Exception)
                    {
                        // When the ISO-8859-1 retry fails, or any non-XML error occurs, the result
                        // is false and m_isLoaded stays false.
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            // Also returns true when the document was already loaded; the file is not read again.
            return true;
        }
        public bool Save()
        {
            // Returns false while saving is locked. Returns true when nothing is loaded, since
            // nothing is written, and true after a successful write; it returns false only if the
            // write throws.
            if (m_LockSaveToFile) return false;
            if (m_isLoaded)
            {
                try
                {
                    m_xmlDocument.Save(m_fullFileName);
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return true;
        }

        public void UnLoadDocument()
        {
            CountLoads--;
            // The counter can go below zero after extra unloads; the "<= 0" check still releases
            // the document in that case.
            if (CountLoads <= 0)
            {
                m_isLoaded = false;
                m_xmlDocument?.RemoveAll();
                m_xmlDocument = null;
            }
        }

        public void Dispouse()
        {
            // Unlike UnLoadDocument, this resets the counter to zero and releases the document no
            // matter how many loads are outstanding.
            CountLoads = 0;
            m_isLoaded = false;
            m_xmlDocument?.RemoveAll();
            m_xmlDocument = null;
        }
    }
}
