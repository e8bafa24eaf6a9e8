/*
 * Keeps extra data for each object (EAN codes, object type IDs, mounting measurements, material
 * templates, connection points and flipped-part records) in one XML file reached through BaseXml.
 * The file also holds a brand info header and lists of updates. Nearly every public method loads
 * the document, reads or edits it, and unloads it in a finally block. Writers save just before
 * unloading and swallow exceptions, so a failure before Save leaves the file as it was and reports
 * nothing. Object data sits under one DrametroObjects element, whose DrametroObject children are
 * keyed by a DrametroObjectID attribute and found or created on write. Lazy caches mirror parts of
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    /// <summary>
    /// Apart from the cache fields below, nothing carries over between calls, because each method
    /// reloads the file through the wrapper and unloads it again.
    /// </summary>
    public class AdditionalInfoDBXml : IAdditionalInfoDB
    {
        /// <summary>
        /// Methods here use its XmlDocument only between their own LoadDocument and UnLoadDocument
        /// calls.
        /// </summary>
        private BaseXml Database { get; set; }

        /// <summary>
        /// This class issues no LoadDocument here; the first call to it happens inside whichever
        /// method runs first.
        /// </summary>
        public AdditionalInfoDBXml(string path)
        {
            Database = new BaseXml(path);
        }

        public void OpenConnection()
        {
            // Loading here does not keep the document open for later calls, since every reader and
            // writer below ends with UnLoadDocument in its finally block.
            Database?.LoadDocument();
        }

        public void CloseConnection()
        {
            Database?.UnLoadDocument();
        }

        public bool IsOpen()
        {
            // Right after any reader or writer below returns, this reflects the UnLoadDocument
            // call that method made on exit.
            return Database.IsLoaded;
        }

        public void TryOpen()
        {
            // Same as OpenConnection; there is no check of the result and no retry.
            OpenConnection();
        }

        /// <summary>
        /// Header info cache, filled on the first DBInfo access. While ReadInfo keeps returning
        /// null, the field stays null and every access tries the read again.
        /// </summary>
        private AdditionalInfoDrametro m_DBInfo;
        /// <summary>
        /// Material name to template name, filled only by ReadAllMaterialTemplates. Null means not
        /// read yet, and lookups then return an empty string.
        /// </summary>
        private Dictionary<string, string> m_materialNameMapTemplates;
        /// <summary>
        /// Object ID to a map from material name to template name, filled only by
        /// ReadAllObjectMaterialTemplates.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_objectMaterialNameMapTemplates;
        /// <summary>
        /// Object ID to its parsed DrametroInfoObject, filled lazily by LoadDrametroInfo on the
        /// first EAN, type or mounting read. Writers that set it to null force a reload on the next
        /// read.
        /// </summary>
        private Dictionary<string, DrametroInfoObject> m_drametroInfo;
        /// <summary>
        /// Object ID to a map from part ID to DBVersion text, filled by ReadAllFlipObjectPart on
        /// the first FlipObjectPart call.
        /// </summary>
        private Dictionary<string, Dictionary<uint, string>> m_flipObjectParts;
        public AdditionalInfoDrametro DBInfo
        {
            get
            {
                if (m_DBInfo == null)
                {
                    m_DBInfo = ReadInfo();
                }
                return m_DBInfo;
            }
        }

        public DrametroAdditionalInfoTypes DrametroAdditionalInfoType => DrametroAdditionalInfoTypes.Xml;

        /// <summary>
        /// The XML structure is never migrated; the method reports success without touching the
        /// file.
        /// </summary>
        public bool ConvertDBStructureToLastVersion()
        {
            return true;
        }

        /// <summary>
        /// Builds a fresh dictionary from the cache that holds only objects whose EAN element was
        /// present. For example, object A with an EAN and object B without one give just A.
        /// Changing the result does not touch the cache.
        /// </summary>
        public Dictionary<string, string> GetAllEANCodes()
        {
            var res = new Dictionary<string, string>();
            if (m_drametroInfo == null)
            {
                // LoadDrametroInfo assigns a new dictionary before it reads anything, so even
                // after a failed load the loop below gets a dictionary, possibly empty, never
                // null.
                LoadDrametroInfo();
            }
            foreach (var item in m_drametroInfo)
            {
                if (item.Value.HasEAN)
                {
                    res.Add(item.Key, item.Value.EAN);
                }
            }
            return res;
        }

        /// <summary>
        /// An unknown object and an object with no EAN element both give an empty string, so
        /// callers cannot tell the two apart.
        /// </summary>
        public string GetEANCode(string objectID)
        {
            if (m_drametroInfo == null)
            {
                LoadDrametroInfo();
            }
            if (!m_drametroInfo.ContainsKey(objectID))
            {
                return string.Empty;
            }
            if (m_drametroInfo[objectID].HasEAN)
            {
                return m_drametroInfo[objectID].EAN;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes or replaces the text of one object's EAN element. The info cache is dropped first
        /// so the next read reflects the file. Both the normal path and the catch return 0.
        /// </summary>
        public int SaveEANCode(string objectID, string ean)
        {
            m_drametroInfo = null;
            try
            {
                Database.LoadDocument();
                // GetElementsByTagName matches elements with that name at any depth, so a
                // DrametroObjects element nested anywhere counts toward the single-element check.
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                // With no DrametroObjects element, or more than one, nothing changes, but the document
                // is still saved.
                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    // Linear search for the first child whose DrametroObjectID attribute equals
                    // objectID. Children without attributes, such as text or comment nodes, yield
                    // null from the null-conditional chain.
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    // With no match, a new DrametroObject carrying only the ID attribute is
                    // appended at the end of DrametroObjects.
                    if (foundNode == null)
                    {
                        foundNode = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        foundNode.Attributes.Append(objectIDAttribute);
                        iNodeList[0].AppendChild(foundNode);
                    }
                    // The first existing EAN child is reused, so a second call overwrites its text
                    // instead of adding another element.
                    if (foundNode["EAN"] == null)
                    {
                        var eanElement = Database.XmlDocument.CreateElement("EAN");
                        foundNode.AppendChild(eanElement);
                    }
                    foundNode["EAN"].InnerText = ean;
                }
                Database.Save();
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                // Runs on every path, including the return inside the catch.
                Database.UnLoadDocument();
            }
            return 0;
        }

        #region ObjectType

        /// <summary>
        /// Only cached objects flagged with a type ID appear. GetUintNode has already turned
        /// unparsable ObjectTypeID text into 0 before it reached the cache.
        /// </summary>
        public Dictionary<string, uint> GetObjectIdToTypeID()
        {
            if (m_drametroInfo == null)
            {
                LoadDrametroInfo();
            }
            var res = new Dictionary<string, uint>();
            foreach (var item in m_drametroInfo)
            {
                if (item.Value.HasObjectTypeID)
                {
                    res.Add(item.Key, item.Value.ObjectTypeID);
                }
            }
            return res;
        }

        /// <summary>
        /// Filters GetObjectIdToTypeID by membership in objectTypesIds. For example, types {A:3,
        /// B:5, C:3} with the list [3] give A and C, in the order the dictionary enumerates them. A
        /// null list throws, since there is no catch here.
        /// </summary>
        public List<string> GetObjectIDsByObjectTypeIds(List<uint> objectTypesIds)
        {
            var objectTypeIDs = GetObjectIdToTypeID();
            var result = new List<string>();
            foreach (var item in objectTypeIDs)
            {
                if (objectTypesIds.Contains(item.Value))
                {
                    result.Add(item.Key);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 0 both for an unknown object and for one without a type, so a stored type 0
        /// looks the same as no type.
        /// </summary>
        public uint GetObjectTypeID(string objectID)
        {
            if (m_drametroInfo == null)
            {
                LoadDrametroInfo();
            }
            if (!m_drametroInfo.ContainsKey(objectID))
            {
                return 0;
            }
            if (m_drametroInfo[objectID].HasObjectTypeID)
            {
                return m_drametroInfo[objectID].ObjectTypeID;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Collects distinct type IDs by checking each one against those already gathered. For
        /// example, types 3, 5, 3 give [3, 5].
        /// </summary>
        public List<uint> GetObjectTypeIDs()
        {
            if (m_drametroInfo == null)
            {
                LoadDrametroInfo();
            }
            var res = new List<uint>();
            foreach (var item in m_drametroInfo)
            {
                if (item.Value.HasObjectTypeID)
                {
                    if (!res.Contains(item.Value.ObjectTypeID))
                    {
                        res.Add(item.Value.ObjectTypeID);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Follows the same find-or-create flow as SaveEANCode and writes the decimal form of
        /// saniObjectTypeId into ObjectTypeID. Failures are swallowed and the method simply
        /// returns.
        /// </summary>
        public void SaveObjectTypeID(string objectID, uint saniObjectTypeId)
        {
            m_drametroInfo = null;
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    if (foundNode == null)
                    {
                        foundNode = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        foundNode.Attributes.Append(objectIDAttribute);
                        iNodeList[0].AppendChild(foundNode);
                    }
                    if (foundNode["ObjectTypeID"] == null)
                    {
                        var eanElement = Database.XmlDocument.CreateElement("ObjectTypeID");
                        foundNode.AppendChild(eanElement);
                    }
                    // Written with uint.ToString, which the uint.TryParse in GetUintNode reads
                    // back unchanged.
                    foundNode["ObjectTypeID"].InnerText = saniObjectTypeId.ToString();
                }
                Database.Save();
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// The argument order differs from SaveObjectTypeID: type ID first, then object ID.
        /// </summary>
        public void UpdateObjectType(uint typeId, string objectID)
        {
            SaveObjectTypeID(objectID, typeId);
        }

        #endregion

        /// <summary>
        /// Stops at the first object whose type is in objectTypesIds. The nullable return is only
        /// ever true or false here.
        /// </summary>
        public bool? HasObjectsOfTypes(List<uint> objectTypesIds)
        {
            var objectIDTypeID = GetObjectIdToTypeID();
            var objectsIDs = new List<string>();
            foreach (var item in objectIDTypeID)
            {
                if (objectTypesIds.Contains(item.Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the header from the single Info element. Returns null when Info is missing,
        /// repeated or empty, or when any parse inside throws.
        /// </summary>
        public AdditionalInfoDrametro ReadInfo()
        {
            AdditionalInfoDrametro res = null;

            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("Info");
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    var infoNode = iNodeList[0];

                    #region reading info data

                    var brandID = GetStringNode(infoNode, "BrandID");
                    var brandName = GetStringNode(infoNode, "BrandName");
                    var versionStructure = GetStringNode(infoNode, "VersionStructure");
                    var updated = GetDateNode(infoNode, "Updated");
                    var homepage = GetStringNode(infoNode, "HomePage");
                    var country = GetStringNode(infoNode, "Country");
                    var description = GetStringNode(infoNode, "Description");
                    var deeplink = GetStringNode(infoNode, "DeepLink");
                    var login = GetStringNode(infoNode, "DeepLinkLogin");
                    var passwordDeeplink = GetStringNode(infoNode, "DeepLinkPassword");
                    var shortBrandName = GetStringNode(infoNode, "ShortBrandName");

                    #endregion

                    // Version.Parse throws on an empty or malformed VersionStructure, and a
                    // missing element arrives here as an empty string. The whole result is then
                    // null, never a partial header. A missing Updated value becomes
                    // DateTime.MinValue.
                    res = new AdditionalInfoDrametro(brandID,
                        brandName,
                        Version.Parse(versionStructure),
                        !updated.HasValue ? DateTime.MinValue : updated.Value,
                        homepage,
                        country, description, shortBrandName);
                    // The three DeepLink values are not passed to the constructor call, so they
                    // are assigned afterwards.
                    res.DeepLink = deeplink;
                    res.DeepLinkLogin = login;
                    res.DeepLinkPassword = passwordDeeplink;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            return res;
        }

        /// <summary>
        /// Overwrites the text of each field inside the single Info element and saves. Every named
        /// child except ShortBrandName must already exist; a missing one throws on InnerText, the
        /// catch returns, and nothing is saved. m_DBInfo is not reset, so DBInfo keeps returning
        /// the header it read before.
        /// </summary>
        public void UpdateInfo(AdditionalInfoDrametro infoDrametro)
        {
            try
            {
                Database.LoadDocument();
                if (Database.XmlDocument.GetElementsByTagName("DrametroInfo") == null)
                {
                    var newInfoElement = Database.XmlDocument.CreateElement("DrametroInfo");
                    Database.XmlDocument.AppendChild(newInfoElement);
                }
                var iNodeList = Database.XmlDocument.GetElementsByTagName("Info");
                if (iNodeList == null)
                {
                    var newInfoElement = Database.XmlDocument.CreateElement("Info");
                    Database.XmlDocument.AppendChild(newInfoElement);

                    var brandIDElement = Database.XmlDocument.CreateElement("BrandID");
                    newInfoElement.AppendChild(brandIDElement);
                    var brandNameElement = Database.XmlDocument.CreateElement("BrandName");
                    newInfoElement.AppendChild(brandNameElement);
                    var versionStructureElement = Database.XmlDocument.CreateElement("VersionStructure");
                    newInfoElement.AppendChild(versionStructureElement);
                    var updatedElement = Database.XmlDocument.CreateElement("Updated");
                    newInfoElement.AppendChild(updatedElement);
                    var homepagElement = Database.XmlDocument.CreateElement("HomePage");
                    newInfoElement.AppendChild(homepagElement);
                    var countryElement = Database.XmlDocument.CreateElement("Country");
                    newInfoElement.AppendChild(countryElement);
                    var descriptionElement = Database.XmlDocument.CreateElement("Description");
                    newInfoElement.AppendChild(descriptionElement);
                    var deeplinkElement = Database.XmlDocument.CreateElement("DeepLink");
                    newInfoElement.AppendChild(deeplinkElement);
                    var loginDeeplinkElement = Database.XmlDocument.CreateElement("DeepLinkLogin");
                    newInfoElement.AppendChild(loginDeeplinkElement);
                    var passwordDeeplinkElement = Database.XmlDocument.CreateElement("DeepLinkPassword");
                    newInfoElement.AppendChild(passwordDeeplinkElement);
                    var shortBrandNameElement = Database.XmlDocument.CreateElement("ShortBrandName");
                    newInfoElement.AppendChild(shortBrandNameElement);
                    iNodeList = Database.XmlDocument.GetElementsByTagName("Info");
                }
                // With several Info elements nothing is changed or saved.
                if (iNodeList.Count == 1)
                {
                    var node = iNodeList[0];
                    node["BrandID"].InnerText = infoDrametro.BrandID;
                    node["BrandName"].InnerText = infoDrametro.BrandName;
                    // Version.ToString gives the dotted form that Version.Parse in ReadInfo reads
                    // back.
                    node["VersionStructure"].InnerText = infoDrametro.Version.ToString();
                    // Written as yyyy-MM-dd, the only format GetDateNode accepts when reading the
                    // value back.
                    node["Updated"].InnerText = infoDrametro.Updated.ToString("yyyy-MM-dd");
                    node["HomePage"].InnerText = infoDrametro.HomePage;
                    node["Country"].InnerText = infoDrametro.Country;
                    node["Description"].InnerText = infoDrametro.Description;
                    node["DeepLink"].InnerText = infoDrametro.DeepLink;
                    node["DeepLinkLogin"].InnerText = infoDrametro.DeepLinkLogin;
                    node["DeepLinkPassword"].InnerText = infoDrametro.DeepLinkPassword;
                    // Only ShortBrandName is created when absent, so an Info element that lacks it
                    // can still be updated.
                    if (node["ShortBrandName"] == null)
                    {
                        var shortBrandNameElement = Database.XmlDocument.CreateElement("ShortBrandName");
                        node.AppendChild(shortBrandNameElement);
                    }
                    node["ShortBrandName"].InnerText = infoDrametro.ShortBrandName;
                    Database.Save();
                }
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }
        /// <summary>
        /// A null node and a missing child both give an empty string. node[nodeName] takes the
        /// first child element with that name.
        /// </summary>
        private string GetStringNode(System.Xml.XmlNode node, string nodeName)
        {
            if (node == null)
            {
                return string.Empty;
            }
            var res = node[nodeName]?.InnerText;
            if (res == null)
            {
                res = string.Empty;
            }
            return res;
        }

        /// <summary>
        /// A missing child, or text that is not a valid uint such as "-1" or "abc", gives 0.
        /// </summary>
        private uint GetUintNode(System.Xml.XmlNode node, string nodeName)
        {
            if (node == null)
            {
                return 0;
            }
            var res = node[nodeName]?.InnerText;
            if (res == null)
            {
                return 0;
            }
            uint uiData;
            bool success = uint.TryParse(res, out uiData);
            if (success)
            {
                return uiData;
            }
            return 0;
        }

        /// <summary>
        /// Missing or empty text gives null. Any other text must match yyyy-MM-dd exactly or
        /// ParseExact throws, leaving the caller's catch to handle it. The null provider means the
        /// current culture is used.
        /// </summary>
        private DateTime? GetDateNode(System.Xml.XmlNode node, string nodeName)
        {
            if (node == null)
            {
                return null;
            }
            var res = node[nodeName]?.InnerText;
            if (string.IsNullOrEmpty(res))
            {
                return null;
            }
            return DateTime.ParseExact(res, "yyyy-MM-dd", null);
        }

        /// <summary>
        /// Loads nothing itself. Until ReadAllMaterialTemplates has run, or after
        /// InsertMaterialTemplate or RemoveMaterialTemplate has cleared the cache, every lookup
        /// returns an empty string.
        /// </summary>
        public string GetMaterialTemplateName(string materialName)
        {
            if (m_materialNameMapTemplates == null)
            {
                return string.Empty;
            }
            if (m_materialNameMapTemplates.ContainsKey(materialName))
            {
                return m_materialNameMapTemplates[materialName];
            }
            return string.Empty;
        }

        /// <summary>
        /// Two-level lookup. Any missing level, including a cache not yet filled by
        /// ReadAllObjectMaterialTemplates, gives an empty string.
        /// </summary>
        public string GetObjectMaterialTemplateName(string objectId, string materialName)
        {
            if (m_objectMaterialNameMapTemplates == null)
            {
                return string.Empty;
            }
            if (!m_objectMaterialNameMapTemplates.ContainsKey(objectId))
            {
                return string.Empty;
            }
            if (!m_objectMaterialNameMapTemplates[objectId].ContainsKey(materialName))
            {
                return string.Empty;
            }
            return m_objectMaterialNameMapTemplates[objectId][materialName];
        }

        /// <summary>
        /// True only when both ReadAll methods have run since the last call that cleared either
        /// cache.
        /// </summary>
        public bool IsLoadedMaterialTemplates()
        {
            return m_materialNameMapTemplates != null &&
                m_objectMaterialNameMapTemplates != null;
        }

        /// <summary>
        /// Reads every child of the single MaterialTemplates element into a fresh map and caches
        /// it, even when reading fails or finds nothing. Later calls then return early until a
        /// writer clears the cache.
        /// </summary>
        public void ReadAllMaterialTemplates()
        {
            if (m_materialNameMapTemplates != null)
            {
                return;
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("MaterialTemplates");
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            // A child without MaterialName is stored under the empty-string key.
                            // When two children share a material, the later TemplateName wins:
                            // Steel->A followed by Steel->B leaves Steel->B.
                            var material = GetStringNode(item, "MaterialName");
                            var template = GetStringNode(item, "TemplateName");
                            if (!result.ContainsKey(material))
                            {
                                result.Add(material, string.Empty);
                            }
                            result[material] = template;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            m_materialNameMapTemplates = result;
        }

        /// <summary>
        /// Gathers the ObjectMaterialTemplates block of every DrametroObject that has a non-empty
        /// one. Objects without such a block are left out instead of getting empty maps.
        /// </summary>
        public void ReadAllObjectMaterialTemplates()
        {
            if (m_objectMaterialNameMapTemplates != null)
            {
                return;
            }
            var result = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var objectTemplatesElement = item["ObjectMaterialTemplates"];
                            if (objectTemplatesElement != null && objectTemplatesElement.HasChildNodes)
                            {
                                var objectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                                // A missing DrametroObjectID gives a null key, and ContainsKey throws
                                // on it; the catch keeps only what was read before.
                                if (!result.ContainsKey(objectID))
                                {
                                    result.Add(objectID, new Dictionary<string, string>());
                                }
                                foreach (System.Xml.XmlNode iter in objectTemplatesElement.ChildNodes)
                                {
                                    if (iter != null)
                                    {
                                        var material = GetStringNode(iter, "MaterialName");
                                        var template = GetStringNode(iter, "TemplateName");
                                        // Dictionary.Add throws when one object lists the same
                                        // material twice. The catch then caches only what was read
                                        // up to that point.
                                        result[objectID].Add(material, template);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            // Assigned even after a failure, so a partial map stays cached until
            // InsertObjectMaterialTemplate or RemoveObjectMaterialTemplate clears it.
            m_objectMaterialNameMapTemplates = result;
        }

        /// <summary>
        /// Adds or updates one material's template under MaterialTemplates and creates that block
        /// when absent. Because the cache is cleared first, lookups return empty until
        /// ReadAllMaterialTemplates runs again.
        /// </summary>
        public void InsertMaterialTemplate(string material, string templateName)
        {
            m_materialNameMapTemplates = null;
            try
            {
                Database.LoadDocument();
                var iMaterialTemplatesList = Database.XmlDocument.GetElementsByTagName("MaterialTemplates");
                // The new block goes under the first DrametroInfo element; if there is none, indexing
                // throws and nothing is saved.
                if (iMaterialTemplatesList.Count == 0)
                {
                    var infoElementList = Database.XmlDocument.GetElementsByTagName("DrametroInfo");
                    var newBlockOfMaterials = Database.XmlDocument.CreateElement("MaterialTemplates");
                    infoElementList[0].AppendChild(newBlockOfMaterials);
                    iMaterialTemplatesList = Database.XmlDocument.GetElementsByTagName("MaterialTemplates");
                }
                // With several MaterialTemplates elements nothing changes, but the document is
                // still saved.
                if (iMaterialTemplatesList.Count == 1)
                {
                    System.Xml.XmlNode findedTemplate = null;
                    foreach (System.Xml.XmlNode item in iMaterialTemplatesList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            // Matching uses the exact, case-sensitive MaterialName text, and only
                            // the first match is updated.
                            var xmlMaterial = GetStringNode(item, "MaterialName");
                            if (material == xmlMaterial)
                            {
                                findedTemplate = item;
                                break;
                            }
                        }
                    }
                    // A new MaterialTemplate gets its MaterialName now; the TemplateName child is
                    // added by the check that follows.
                    if (findedTemplate == null)
                    {
                        findedTemplate = Database.XmlDocument.CreateElement("MaterialTemplate");
                        var materialElement = Database.XmlDocument.CreateElement("MaterialName");
                        materialElement.InnerText = material;
                        findedTemplate.AppendChild(materialElement);
                        iMaterialTemplatesList[0].AppendChild(findedTemplate);
                    }
                    if (findedTemplate["TemplateName"] == null)
                    {
                        var templateNameElement = Database.XmlDocument.CreateElement("TemplateName");
                        findedTemplate.AppendChild(templateNameElement);
                    }
                    findedTemplate["TemplateName"].InnerText = templateName;
                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Two-level find-or-create: first the DrametroObject by ID, then its
        /// ObjectMaterialTemplates block, then the entry whose MaterialName matches, and finally
        /// its TemplateName. Existing entries are updated in place, so repeating a call adds no
        /// duplicates.
        /// </summary>
        public void InsertObjectMaterialTemplate(string objectID, string material, string templateName)
        {
            m_objectMaterialNameMapTemplates = null;
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    if (foundNode == null)
                    {
                        foundNode = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        foundNode.Attributes.Append(objectIDAttribute);
                        iNodeList[0].AppendChild(foundNode);
                    }
                    if (foundNode["ObjectMaterialTemplates"] == null)
                    {
                        var objectTemplatesElement = Database.XmlDocument.CreateElement("ObjectMaterialTemplates");
                        foundNode.AppendChild(objectTemplatesElement);
                    }
                    System.Xml.XmlNode foundMTemplateNode = null;
                    foreach (System.Xml.XmlNode item in foundNode["ObjectMaterialTemplates"].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlMaterial = GetStringNode(item, "MaterialName");
                            if (material == xmlMaterial)
                            {
                                foundMTemplateNode = item;
                                break;
                            }
                        }
                    }
                    if (foundMTemplateNode == null)
                    {
                        foundMTemplateNode = Database.XmlDocument.CreateElement("ObjectMaterialTemplate");
                        var materialElement = Database.XmlDocument.CreateElement("MaterialName");
                        materialElement.InnerText = material;
                        foundMTemplateNode.AppendChild(materialElement);
                        foundNode["ObjectMaterialTemplates"].AppendChild(foundMTemplateNode);
                    }
                    if (foundMTemplateNode["TemplateName"] == null)
                    {
                        var templateNameElement = Database.XmlDocument.CreateElement("TemplateName");
                        foundMTemplateNode.AppendChild(templateNameElement);
                    }
                    foundMTemplateNode["TemplateName"].InnerText = templateName;

                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }


        /// <summary>
        /// The material cache is cleared first, so the next read reloads it from the file.
        /// </summary>
        public void RemoveMaterialTemplate(string material)
        {
            m_materialNameMapTemplates = null;
            try
            {
                Database.LoadDocument();
                var iMaterialTemplatesList = Database.XmlDocument.GetElementsByTagName("MaterialTemplates");
                // Only the first matching MaterialTemplate is removed, so a later copy of the same
                // material stays in the file. An unknown material still saves the document without
                // changes.
                if (iMaterialTemplatesList.Count == 1)
                {
                    System.Xml.XmlNode findedTemplate = null;
                    foreach (System.Xml.XmlNode item in iMaterialTemplatesList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlMaterial = GetStringNode(item, "MaterialName");
                            if (material == xmlMaterial)
                            {
                                findedTemplate = item;
                                break;
                            }
                        }
                    }
                    if (findedTemplate != null)
                    {
                        iMaterialTemplatesList[0].RemoveChild(findedTemplate);
                    }
                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        public void RemoveObjectMaterialTemplate(string objectID, string material)
        {
            // Cleared even when nothing ends up being removed, so lookups need
            // ReadAllObjectMaterialTemplates to run again.
            m_objectMaterialNameMapTemplates = null;
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");

                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    // These returns inside try skip Save but still run the finally, so an unknown
                    // object or material leaves the file untouched.
                    if (foundNode == null)
                    {
                        return;
                    }
                    if (foundNode["ObjectMaterialTemplates"] == null)
                    {
                        return;
                    }
                    System.Xml.XmlNode foundMTemplateNode = null;
                    foreach (System.Xml.XmlNode item in foundNode["ObjectMaterialTemplates"].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlMaterial = GetStringNode(item, "MaterialName");
                            if (material == xmlMaterial)
                            {
                                foundMTemplateNode = item;
                                break;
                            }
                        }
                    }
                    if (foundMTemplateNode == null)
                    {
                        return;
                    }
                    foundNode["ObjectMaterialTemplates"].RemoveChild(foundMTemplateNode);
                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Reads Database.XmlDocument without loading it; callers must call LoadDocument first.
        /// Returns the first DrametroObject with a matching DrametroObjectID, or null when there is none or
        /// when the DrametroObjects element is missing or repeated.
        /// </summary>
        public System.Xml.XmlNode GetDrametroObjectNode(string objectID)
        {
            var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
            if (iNodeList.Count == 1)
            {
                foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                {
                    if (item != null)
                    {
                        var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                        if (objectID == xmlObjectID)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the whole ConnectionPoints list of one object with listPunkts instead of adding
        /// to it, and creates the object and the list element when absent. An empty listPunkts
        /// leaves an empty ConnectionPoints element.
        /// </summary>
        public void AppendConnectionPointr(PunktCollection listPunkts, string objectID)
        {
            try
            {
                Database.LoadDocument();
                var drametroObjectsNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (drametroObjectsNodeList.Count == 1)
                {
                    // GetDrametroObjectNode expects the document to be loaded already, which
                    // LoadDocument above guarantees.
                    var xmlObj = GetDrametroObjectNode(objectID);
                    if (xmlObj == null)
                    {
                        xmlObj = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        xmlObj.Attributes.Append(objectIDAttribute);
                        drametroObjectsNodeList[0].AppendChild(xmlObj);
                    }
                    if (xmlObj["ConnectionPoints"] == null)
                    {
                        xmlObj.AppendChild(Database.XmlDocument.CreateElement("ConnectionPoints"));
                    }
                    var xmlConnectionPoints = xmlObj["ConnectionPoints"];
                    // RemoveAll drops every existing child and any attributes before the new
                    // points are written in collection order.
                    xmlConnectionPoints.RemoveAll();
                    foreach (Punkt item in listPunkts)
                    {
                        var node = CreateNodeFromConnectionPoint(item);
                        xmlConnectionPoints.AppendChild(node);
                    }
                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Serializes one point as a ConnectionPoint element holding nine coordinate children and a
        /// ConnectionTypeID. Returns null for any Punkt that is not a Pin, Socket or
        /// SanitaryConnectionPoint.
        /// </summary>
        private System.Xml.XmlNode CreateNodeFromConnectionPoint(Punkt conPoint)
        {
            var res = Database.XmlDocument.CreateElement("ConnectionPoint");

            // Pin and Socket get fixed types, while sanitary points report their own type.
            // ReadConnectionPoints turns those sanitary types back into a SanitaryConnectionPoint.
            ConnectionType? connectionType = conPoint switch
            {
                Pin _ => ConnectionType.Pin,
                Socket _ => ConnectionType.Socket,
                SanitaryConnectionPoint sconPoint => sconPoint.GetConnectionType(),
                _ => null,
            };

            if (connectionType == null)
            {
                return null;
            }

            // X
            var locationXElement = Database.XmlDocument.CreateElement("LocationX");
            // Y
            var locationYElement = Database.XmlDocument.CreateElement("LocationY");
            // Z
            var locationZElement = Database.XmlDocument.CreateElement("LocationZ");
            // OrtZ
            var ortZXElement = Database.XmlDocument.CreateElement("OrtZ_X");
            var ortZYElement = Database.XmlDocument.CreateElement("OrtZ_Y");
            var ortZZElement = Database.XmlDocument.CreateElement("OrtZ_Z");
            // OrtX
            var ortXXElement = Database.XmlDocument.CreateElement("OrtX_X");
            var ortXYElement = Database.XmlDocument.CreateElement("OrtX_Y");
            var ortXZElement = Database.XmlDocument.CreateElement("OrtX_Z");
            // Type
            var conTypeIDElement = Database.XmlDocument.CreateElement("ConnectionTypeID");

            // Loc
            locationXElement.InnerText = DoubleToStr(conPoint.Location.X);
            // Every coordinate passes through DoubleToStr, so it keeps five decimals and a dot
            // separator: 12.3456789 is stored as 12.34568.
            locationYElement.InnerText = DoubleToStr(conPoint.Location.Y);
            locationZElement.InnerText = DoubleToStr(conPoint.Location.Z);
            // Ort X
            ortXXElement.InnerText = DoubleToStr(conPoint.OrtX.X);
            ortXYElement.InnerText = DoubleToStr(conPoint.OrtX.Y);
            ortXZElement.InnerText = DoubleToStr(conPoint.OrtX.Z);
            // Ort Z
            ortZXElement.InnerText = DoubleToStr(conPoint.OrtZ.X);
            ortZYElement.InnerText = DoubleToStr(conPoint.OrtZ.Y);
            ortZZElement.InnerText = DoubleToStr(conPoint.OrtZ.Z);
            // Con Type
            conTypeIDElement.InnerText = ((int)connectionType.Value).ToString();

            // Loc
            res.AppendChild(locationXElement);
            // Children are appended in Location, OrtZ, OrtX, type order. Readers look them up by
            // name, so this order only shapes the file's layout.
            res.AppendChild(locationYElement);
            res.AppendChild(locationZElement);
            // Ort Z
            res.AppendChild(ortZXElement);
            res.AppendChild(ortZYElement);
            res.AppendChild(ortZZElement);
            // Ort X
            res.AppendChild(ortXXElement);
            res.AppendChild(ortXYElement);
            res.AppendChild(ortXZElement);
            // Con Type
            res.AppendChild(conTypeIDElement);

            return res;
        }

        /// <summary>
        /// Lists the IDs of objects that have at least one connection point of the given type. An
        /// object appears once per matching point, so two matching sockets put its ID in the list
        /// twice.
        /// </summary>
        public List<string> GetObjectsIdWithConnection(global::Priteza.Datamodel.Sani.ConnectionPointTypes connectionType)
        {
            List<string> res = new List<string>();
            // Socket and Pin are mapped by name, and every other value is cast by its number. The
            // two enums therefore have to agree numerically for those other members.
            ConnectionType conType = connectionType switch
            {
                global::Priteza.Datamodel.Sani.ConnectionPointTypes.Socket => ConnectionType.Socket,
                global::Priteza.Datamodel.Sani.ConnectionPointTypes.Pin => ConnectionType.Pin,
                _ => (ConnectionType)connectionType,
            };
            var iAttr = (int)conType;
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1)
                {
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            var connectionPointsElement = item["ConnectionPoints"];
                            if (connectionPointsElement != null && connectionPointsElement.HasChildNodes)
                            {
                                foreach (System.Xml.XmlNode iter in connectionPointsElement.ChildNodes)
                                {
                                    // Accepts both layouts: a ConnectionPoint element directly
                                    // under ConnectionPoints, or one wrapped inside another child
                                    // element.
                                    System.Xml.XmlNode node = iter["ConnectionPoint"];
                                    if (node == null)
                                    {
                                        node = iter;
                                    }
                                    // A point whose type text is missing or not an integer is
                                    // skipped instead of failing the scan.
                                    if (int.TryParse(GetStringNode(node, "ConnectionTypeID"), out var data))
                                    {
                                        if (data == iAttr)
                                        {
                                            res.Add(xmlObjectID);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            return res;
        }

        /// <summary>
        /// Rebuilds the Punkt list for one object from its stored ConnectionPoints. An unknown
        /// object or an empty list gives an empty collection.
        /// </summary>
        public PunktCollection ReadConnectionPoints(string objectID)
        {
            PunktCollection res = new PunktCollection();
            try
            {
                Database.LoadDocument();
                var objectNode = GetDrametroObjectNode(objectID);
                if (objectNode == null)
                {
                    return res;
                }
                var connectionPointsElement = objectNode["ConnectionPoints"];
                if (connectionPointsElement == null || !connectionPointsElement.HasChildNodes)
                {
                    return res;
                }
                foreach (System.Xml.XmlNode item in connectionPointsElement.ChildNodes)
                {
                    var Location = new Point3D();
                    var OrtZ = new Vector3D();
                    var OrtX = new Vector3D();

                    // Uses the same two layouts that GetObjectsIdWithConnection accepts: a direct
                    // ConnectionPoint or a wrapped one.
                    System.Xml.XmlNode node = item["ConnectionPoint"];
                    if (node == null)
                    {
                        node = item;
                    }

                    Location.X = GetDoubleNode(node, "LocationX");
                    Location.Y = GetDoubleNode(node, "LocationY");
                    Location.Z = GetDoubleNode(node, "LocationZ");

                    OrtZ.X = GetDoubleNode(node, "OrtZ_X");
                    OrtZ.Y = GetDoubleNode(node, "OrtZ_Y");
                    OrtZ.Z = GetDoubleNode(node, "OrtZ_Z");

                    OrtX.X = GetDoubleNode(node, "OrtX_X");
                    OrtX.Y = GetDoubleNode(node, "OrtX_Y");
                    OrtX.Z = GetDoubleNode(node, "OrtX_Z");
                    
                    // Convert.ToInt16 throws on empty or non-numeric text, which includes a
                    // missing ConnectionTypeID. The catch then returns only the points read before
                    // this entry.
                    ConnectionType conType = (ConnectionType)System.Convert.ToInt16(GetStringNode(node, "ConnectionTypeID"));
                    switch (conType)
                    {
                        case ConnectionType.Pin:
                            // Pins and sockets are created with null as the first argument. The
                            // constructors take OrtX before OrtZ, the reverse of the element order
                            // in the file.
                            res.Add(new Pin(null, Location, OrtX, OrtZ));
                            break;
                        case ConnectionType.Socket:
                            res.Add(new Socket(null, Location, OrtX, OrtZ));
                            break;
                        case ConnectionType.WaterHotIn:
                        case ConnectionType.WaterColdIn:
                        case ConnectionType.WaterOut:
                        case ConnectionType.SnappingPoint:
                            Punkt sanitaryConPoint = new SanitaryConnectionPoint(conType, Location, OrtX, OrtZ);
                            res.Add(sanitaryConPoint);
                            break;
                        // Types with no case here are dropped from the result even though the file
                        // stores them.
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            return res;
        }

        public void UpdateConnectionPointr(Punkt conPoint, string objectID)
        {
        }

        /// <summary>
        /// Rounds to five decimals and swaps a comma for a dot, so in a culture with a decimal
        /// comma 1,5 is still written as 1.5. ToString without a format adds no group separators.
        /// </summary>
        private string DoubleToStr(double d)
        {
            return Math.Round(d, 5).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Returns the whole info cache with all fields, not just heights, as the same dictionary
        /// instance, so changes made by callers alter what later reads see.
        /// </summary>
        public Dictionary<string, DrametroInfoObject> GetAllMountingHeight()
        {
            if (m_drametroInfo == null)
            {
                LoadDrametroInfo();
            }
            return m_drametroInfo;
        }

        /// <summary>
        /// Rebuilds the info cache from every DrametroObject. The dictionary is assigned before the
        /// try, so a failed load still counts as loaded and is not retried until a writer sets the
        /// field back to null.
        /// </summary>
        private void LoadDrametroInfo()
        {
            m_drametroInfo = new Dictionary<string, DrametroInfoObject>();
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            // A child with no DrametroObjectID gives a null key, and the Add below
                            // throws; the catch ends the load with a partial cache.
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            var info = new DrametroInfoObject(xmlObjectID);
                            // Each measurement is set only when its element exists; otherwise the
                            // DrametroInfoObject keeps its own default.
                            if (item["MountingHeight"] != null)
                            {
                                info.MountingHeight = DrametroDBXml.ParseDouble(GetStringNode(item, "MountingHeight"));
                            }
                            if (item["MountingPivot"] != null)
                            {
                                info.MountingPivot = DrametroDBXml.ParseDouble(GetStringNode(item, "MountingPivot"));
                            }
                            if (item["LayingHeight"] != null)
                            {
                                info.LayingHeight = DrametroDBXml.ParseDouble(GetStringNode(item, "LayingHeight"));
                            }
                            if (item["WallDistance"] != null)
                            {
                                info.WallDistance = DrametroDBXml.ParseDouble(GetStringNode(item, "WallDistance"));
                            }
                            if (item["EAN"] != null)
                            {
                                info.SetEAN(GetStringNode(item, "EAN"));
                            }
                            if (item["ObjectTypeID"] != null)
                            {
                                info.SetObjectTypeID(GetUintNode(item, "ObjectTypeID"));
                            }
                            // When two DrametroObject elements share an ID, the first one wins.
                            if (!m_drametroInfo.ContainsKey(xmlObjectID))
                            {
                                m_drametroInfo.Add(xmlObjectID, info);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Writes every field of info: NaN measurements, an empty EAN and a missing type ID remove
        /// their elements. The m_drametroInfo cache is not reset here, so reads return the old values
        /// until another writer clears it.
        /// </summary>
        public void SaveDrametroInfoObject(string objectID, DrametroInfoObject info)
        {
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                // Unlike the other writers, this needs DrametroObjects to have at least one child
                // already; an empty DrametroObjects list is never written to.
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    var drametroObjectNode = GetDrametroObjectNode(objectID);
                    if (drametroObjectNode == null)
                    {
                        drametroObjectNode = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        drametroObjectNode.Attributes.Append(objectIDAttribute);
                        iNodeList[0].AppendChild(drametroObjectNode);
                    }

                    // double.Equals treats NaN as equal to NaN, unlike ==, so this test does catch
                    // a NaN measurement.
                    if (info.MountingHeight.Equals(double.NaN))
                    {
                        if (drametroObjectNode["MountingHeight"] != null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["MountingHeight"]);
                        }
                    }
                    else
                    {
                        if (drametroObjectNode["MountingHeight"] == null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("MountingHeight"));
                        }
                        // Stored through DoubleToStr, so 0.85 stays 0.85 and 1.123456 becomes
                        // 1.12346.
                        drametroObjectNode["MountingHeight"].InnerText = DoubleToStr(info.MountingHeight);
                    }
                    if (info.MountingPivot.Equals(double.NaN))
                    {
                        if (drametroObjectNode["MountingPivot"] != null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["MountingPivot"]);
                        }
                    }
                    else
                    {
                        if (drametroObjectNode["MountingPivot"] == null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("MountingPivot"));
                        }
                        drametroObjectNode["MountingPivot"].InnerText = DoubleToStr(info.MountingPivot);
                    }
                    if (info.LayingHeight.Equals(double.NaN))
                    {
                        if (drametroObjectNode["LayingHeight"] != null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["LayingHeight"]);
                        }
                    }
                    else
                    {
                        if (drametroObjectNode["LayingHeight"] == null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("LayingHeight"));
                        }
                        drametroObjectNode["LayingHeight"].InnerText = DoubleToStr(info.LayingHeight);
                    }
                    if (info.WallDistance.Equals(double.NaN))
                    {
                        if (drametroObjectNode["WallDistance"] != null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["WallDistance"]);
                        }
                    }
                    else
                    {
                        if (drametroObjectNode["WallDistance"] == null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("WallDistance"));
                        }
                        drametroObjectNode["WallDistance"].InnerText = DoubleToStr(info.WallDistance);
                    }
                    // A null or empty EAN removes the element, and GetEANCode then reports an
                    // empty string, the same as for an object that never had one.
                    if (string.IsNullOrEmpty(info.EAN))
                    {
                        if (drametroObjectNode["EAN"] != null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["EAN"]);
                        }
                    }
                    else
                    {
                        if (drametroObjectNode["EAN"] == null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("EAN"));
                        }
                        drametroObjectNode["EAN"].InnerText = info.EAN;
                    }
                    if(!info.HasObjectTypeID)
                    {
                        if(drametroObjectNode["ObjectTypeID"]!=null)
                        {
                            drametroObjectNode.RemoveChild(drametroObjectNode["ObjectTypeID"]);
                        }
                    }
                    else
                    {
                        if(drametroObjectNode["ObjectTypeID"]==null)
                        {
                            drametroObjectNode.AppendChild(Database.XmlDocument.CreateElement("ObjectTypeID"));
                        }
                        drametroObjectNode["ObjectTypeID"].InnerText = info.ObjectTypeID.ToString();
                    }
                    // Save runs only inside the guarded branch, so nothing is written when
                    // DrametroObjects is missing or empty.
                    Database.Save();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Any value that parses to exactly 0.0 is replaced by defaultVal. With the default of 0.0
        /// nothing changes, but passing 1.0 would turn a stored 0 into 1.
        /// </summary>
        private double GetDoubleNode(System.Xml.XmlNode node, string nodeName, double defaultVal = 0.0)
        {
            var res = DrametroDBXml.ParseDouble(node[nodeName]?.InnerText);
            if (res == 0.0)
            {
                res = defaultVal;
            }
            return res;
        }

        /// <summary>
        /// True only when the part is recorded for that object with exactly this version text. With
        /// part 7 stored as "2.1", the call gives true for "2.1" and false for "2.10".
        /// </summary>
        public bool FlipObjectPart(string objectID, uint geometrieID, string dbVersion)
        {
            if (m_flipObjectParts == null)
            {
                ReadAllFlipObjectPart();
            }
            return m_flipObjectParts.ContainsKey(objectID) &&
                m_flipObjectParts[objectID].ContainsKey(geometrieID) &&
                m_flipObjectParts[objectID][geometrieID] == dbVersion;
        }

        /// <summary>
        /// Builds a map from object ID to part ID to DBVersion out of each object's FlipObjectParts
        /// block, and caches it even after a failure.
        /// </summary>
        public void ReadAllFlipObjectPart()
        {
            if (m_flipObjectParts != null)
            {
                return;
            }
            var result = new Dictionary<string, Dictionary<uint, string>>();
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1 && iNodeList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var flipObjectPartsElement = item["FlipObjectParts"];
                            if (flipObjectPartsElement != null && flipObjectPartsElement.HasChildNodes)
                            {
                                var objectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                                if (!result.ContainsKey(objectID))
                                {
                                    result.Add(objectID, new Dictionary<uint, string>());
                                }
                                foreach (System.Xml.XmlNode iter in flipObjectPartsElement.ChildNodes)
                                {
                                    if (iter != null)
                                    {
                                        var objectPartIdStr = GetStringNode(iter, "ObjectPartID");
                                        var dbVersion = GetStringNode(iter, "DBVersion");
                                        // Part IDs that are not valid uints are skipped; for a
                                        // repeated ID the later DBVersion wins.
                                        if (uint.TryParse(objectPartIdStr, out uint objectPartID))
                                        {
                                            if(!result[objectID].ContainsKey(objectPartID))
                                            {
                                                result[objectID].Add(objectPartID, dbVersion);
                                            }
                                            result[objectID][objectPartID] = dbVersion;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            m_flipObjectParts = result;
        }

        /// <summary>
        /// Finds or creates entries down to the FlipObjectPart whose numeric ObjectPartID matches,
        /// then sets its DBVersion. IDs are compared as uint, so stored text "007" matches part 7.
        /// </summary>
        public void InsertFlipObjectPart(string objectID, uint objectPartID, string drametroDBVersion)
        {
            // The cache is cleared so the next FlipObjectPart call rereads the file, including
            // this record.
            m_flipObjectParts = null;
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");
                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    if (foundNode == null)
                    {
                        foundNode = Database.XmlDocument.CreateElement("DrametroObject");
                        var objectIDAttribute = Database.XmlDocument.CreateAttribute("DrametroObjectID");
                        objectIDAttribute.Value = objectID;
                        foundNode.Attributes.Append(objectIDAttribute);
                        iNodeList[0].AppendChild(foundNode);
                    }
                    if (foundNode["FlipObjectParts"] == null)
                    {
                        var objectTemplatesElement = Database.XmlDocument.CreateElement("FlipObjectParts");
                        foundNode.AppendChild(objectTemplatesElement);
                    }
                    System.Xml.XmlNode foundMTemplateNode = null;
                    foreach (System.Xml.XmlNode item in foundNode["FlipObjectParts"].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectIDStr = GetStringNode(item, "ObjectPartID");
                            if(uint.TryParse(xmlObjectIDStr, out uint xmlObjectPartID))
                            {
                                if (xmlObjectPartID == objectPartID)
                                {
                                    foundMTemplateNode = item;
                                    break;
                                }
                            }
                        }
                    }
                    if (foundMTemplateNode == null)
                    {
                        foundMTemplateNode = Database.XmlDocument.CreateElement("FlipObjectPart");
                        var materialElement = Database.XmlDocument.CreateElement("ObjectPartID");
                        materialElement.InnerText = objectPartID.ToString();
                        foundMTemplateNode.AppendChild(materialElement);
                        foundNode["FlipObjectParts"].AppendChild(foundMTemplateNode);
                    }
                    if (foundMTemplateNode["DBVersion"] == null)
                    {
                        var templateNameElement = Database.XmlDocument.CreateElement("DBVersion");
                        foundMTemplateNode.AppendChild(templateNameElement);
                    }
                    foundMTemplateNode["DBVersion"].InnerText = drametroDBVersion;

                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Unlike InsertFlipObjectPart, this keeps the cache and removes the same entry from it
        /// after a successful Save, so FlipObjectPart stays current without a reread.
        /// </summary>
        public void RemoveFlipObjectPart(string objectID, uint objectPartID)
        {
            try
            {
                Database.LoadDocument();
                var iNodeList = Database.XmlDocument.GetElementsByTagName("DrametroObjects");

                if (iNodeList.Count == 1)
                {
                    System.Xml.XmlNode foundNode = null;
                    foreach (System.Xml.XmlNode item in iNodeList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["DrametroObjectID"]?.InnerText;
                            if (objectID == xmlObjectID)
                            {
                                foundNode = item;
                                break;
                            }
                        }
                    }
                    // These returns skip both Save and the cache update; the finally still unloads
                    // the document.
                    if (foundNode == null)
                    {
                        return;
                    }
                    if (foundNode["FlipObjectParts"] == null)
                    {
                        return;
                    }
                    System.Xml.XmlNode foundMTemplateNode = null;
                    foreach (System.Xml.XmlNode item in foundNode["FlipObjectParts"].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectIDStr= GetStringNode(item, "ObjectPartID");
                            if(uint.TryParse(xmlObjectIDStr, out uint xmlObjectPartID))
                            {
                                if (xmlObjectPartID == objectPartID)
                                {
                                    foundMTemplateNode = item;
                                    break;
                                }
                            }
                        }
                    }
                    if (foundMTemplateNode == null)
                    {
                        return;
                    }
                    foundNode["FlipObjectParts"].RemoveChild(foundMTemplateNode);
                }
                Database.Save();
                if (m_flipObjectParts != null && 
                    m_flipObjectParts.ContainsKey(objectID) && 
                    m_flipObjectParts[objectID].ContainsKey(objectPartID))
                {
                    m_flipObjectParts[objectID].Remove(objectPartID);
                }
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Appends a new UpdateNewInDb entry whose ID is one above the largest existing
        /// UpdateNewInDbID, so IDs 1, 4, 2 give 5. When there is no list yet, one is created under
        /// DrametroInfo and the ID is 1. Returns the new ID.
        /// </summary>
        public int CreateNewUpdate(string dataCreate)
        {
            int maximum = 0;
            try
            {
                Database.LoadDocument();
                var updateNewInDatatableList = Database.XmlDocument.GetElementsByTagName("UpdateNewInDatabaseList");
                // When there are several UpdateNewInDatabaseList elements, only the first is
                // scanned and extended.
                if (updateNewInDatatableList.Count >= 1)
                {
                    foreach (System.Xml.XmlNode item in updateNewInDatatableList[0].ChildNodes)
                    {
                        if (item != null)
                        {
                            var xmlObjectID = item.Attributes?["UpdateNewInDbID"]?.InnerText;
                            // int.Parse throws on a missing or non-numeric ID. The catch then
                            // returns the largest ID found so far, before the increment, and
                            // nothing is saved.
                            if (int.Parse(xmlObjectID) > maximum)
                                maximum = int.Parse(xmlObjectID);
                        }
                    }

                    // The increment follows the scan, so an existing but empty list also yields 1.
                    maximum++;

                    var newUpdate = Database.XmlDocument.CreateElement("UpdateNewInDb");
                    var updateNewInDbIDAttribute = Database.XmlDocument.CreateAttribute("UpdateNewInDbID");
                    updateNewInDbIDAttribute.Value = maximum.ToString();
                    newUpdate.Attributes.Append(updateNewInDbIDAttribute);
                    var dateChekElement = Database.XmlDocument.CreateElement("DateCheckUpdated");
                    // dataCreate is stored exactly as given; its format is not checked.
                    dateChekElement.InnerText = dataCreate;
                    newUpdate.AppendChild(dateChekElement);
                    updateNewInDatatableList[0].AppendChild(newUpdate);
                }
                else
                {
                    // Needs an DrametroInfo element; without one, indexing throws and the method
                    // returns 1 even though nothing was saved.
                    var infoElementList = Database.XmlDocument.GetElementsByTagName("DrametroInfo");

                    var newBlockOfMaterials = Database.XmlDocument.CreateElement("UpdateNewInDatabaseList");

                    maximum++;

                    var newUpdate = Database.XmlDocument.CreateElement("UpdateNewInDb");
                    var updateNewInDbIDAttribute = Database.XmlDocument.CreateAttribute("UpdateNewInDbID");
                    updateNewInDbIDAttribute.Value = maximum .ToString();
                    newUpdate.Attributes.Append(updateNewInDbIDAttribute);
                    var dateChekElement = Database.XmlDocument.CreateElement("DateCheckUpdated");
                    dateChekElement.InnerText = dataCreate;
                    newUpdate.AppendChild(dateChekElement);
                    newBlockOfMaterials.AppendChild(newUpdate);
                    infoElementList[0].AppendChild(newBlockOfMaterials);
                }
                Database.Save();
            }
            catch
            {
                return maximum;
            }
            finally
            {
                Database.UnLoadDocument();
            }
            return maximum;
        }

        /// <summary>
        /// Records that ObjectID belongs to update UpdateNewInDatabaseID by appending one
        /// ObjectUpdateNewInDb entry. The ID is not checked against existing updates, and repeated
        /// calls add duplicate entries.
        /// </summary>
        public void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID)
        {
            try
            {
                Database.LoadDocument();
                var objectUpdateNewInDatatableList = Database.XmlDocument.GetElementsByTagName("ObjectUpdateNewInDatabaseList");
                if (objectUpdateNewInDatatableList.Count >= 1)
                {

                    var objectUpdate = Database.XmlDocument.CreateElement("ObjectUpdateNewInDb");
                    var updateNewInDbIDAttribute = Database.XmlDocument.CreateAttribute("UpdateNewInDbID");
                    updateNewInDbIDAttribute.Value = UpdateNewInDatabaseID.ToString();
                    objectUpdate.Attributes.Append(updateNewInDbIDAttribute);
                    var dataObjectElement = Database.XmlDocument.CreateElement("ObjectID");
                    dataObjectElement.InnerText = ObjectID;
                    objectUpdate.AppendChild(dataObjectElement);

                    objectUpdateNewInDatatableList[0].AppendChild(objectUpdate);
                    
                }
                else
                {
                    // Creates ObjectUpdateNewInDatabaseList under the first DrametroInfo element;
                    // without one, indexing throws and nothing is saved.
                    var infoElementList = Database.XmlDocument.GetElementsByTagName("DrametroInfo");
                    var newBlockObject = Database.XmlDocument.CreateElement("ObjectUpdateNewInDatabaseList");

                    var objectUpdate = Database.XmlDocument.CreateElement("ObjectUpdateNewInDb");
                    var updateNewInDbIDAttribute = Database.XmlDocument.CreateAttribute("UpdateNewInDbID");
                    updateNewInDbIDAttribute.Value = UpdateNewInDatabaseID.ToString();
                    objectUpdate.Attributes.Append(updateNewInDbIDAttribute);
                    var dataObjectElement = Database.XmlDocument.CreateElement("ObjectID");
                    dataObjectElement.InnerText = ObjectID;
                    objectUpdate.AppendChild(dataObjectElement);

                    newBlockObject.AppendChild(objectUpdate);
                    infoElementList[0].AppendChild(newBlockObject);
                }
                Database.Save();
            }
            catch
            {
                return;
            }
            finally
            {
                Database.UnLoadDocument();
            }
        }

        /// <summary>
        /// Maps each update ID to the entry's InnerText, which for entries written by
        /// CreateNewUpdate is just the DateCheckUpdated text. A missing, non-numeric or repeated ID
        /// throws, and the catch returns the entries read so far.
        /// </summary>
        public Dictionary<int, string> ReadAllListUpdate()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            try {
                Database.LoadDocument();
                var updateNewInDatatableListList = Database.XmlDocument.GetElementsByTagName("UpdateNewInDatabaseList");
                if (updateNewInDatatableListList.Count == 1 && updateNewInDatatableListList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode iter in updateNewInDatatableListList[0].ChildNodes)
                    {
                        if (iter != null)
                        {
                            string data = iter.Attributes?["UpdateNewInDbID"]?.InnerText;
                            result.Add(Int32.Parse(data),iter.InnerText);
                        }


                    }
                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            
            return result;
        }

        /// <summary>
        /// Collects the object IDs recorded for one update. Looping over the child nodes of the
        /// ObjectID element reaches its text node, so each matching entry adds its ID text: entries
        /// (3, A), (4, B), (3, C) give [A, C] for ID 3.
        /// </summary>
        public List<string> ReadAllObjectInUpdate(int UpdateNewInDatabaseID)
        {
            List<string> result = new List<string>();
            try {
                Database.LoadDocument();
                var objectUpdateNewInDatatableListList = Database.XmlDocument.GetElementsByTagName("ObjectUpdateNewInDatabaseList");
                if (objectUpdateNewInDatatableListList.Count == 1 && objectUpdateNewInDatatableListList[0].HasChildNodes)
                {
                    foreach (System.Xml.XmlNode iter in objectUpdateNewInDatatableListList[0].ChildNodes)
                    {
                        if (iter != null)
                        {
                            string data = iter.Attributes?["UpdateNewInDbID"]?.InnerText;
                            if (Int32.Parse(data) == UpdateNewInDatabaseID)
                            {
                                // An entry without an ObjectID element throws here, and the catch
                                // ends the scan with what was collected so far.
                                foreach (System.Xml.XmlNode iter3 in iter["ObjectID"].ChildNodes)
                                {
                                    if (iter3 != null)
                                    {
                                        result.Add(iter3.InnerText);
                                    }
                                }
                            }
                        }


                    }
                }
            }
            catch
            {
            }
            finally
            {
                Database.UnLoadDocument();
            }
            return result;
        }
    }
}
