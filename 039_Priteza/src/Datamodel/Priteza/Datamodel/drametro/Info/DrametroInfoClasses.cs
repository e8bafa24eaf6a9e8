/*
 * Holds a cached record for one object and a converter that exports an info database adapter to a
 * single XML file. Convert reads brand data, EANs and type IDs through IAdditionalInfoDB. When the
 * adapter is an AdditionalInfoDBAdapter, it also reads connection points, material templates and
 * update lists. All per-object data is merged into one DrametroObject node per ID through a shared
 * dictionary. Connection points are serialized through CreateNodeFromConnectionPoint and
 * DoubleToStr, and the finished tree is written by one Save call at the end.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.drametro.Info
{
    using global::Priteza.Datamodel.Drametro;
    using global::Priteza.Datamodel.Drametro.Geo;
    using global::Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
    using global::Priteza.Datamodel.Priteza.Datamodel.Sanitary;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Кэширует информацию по Drametro объекту.
    /// </summary>
    public class DrametroInfoObject
    {
        /// <summary>
        /// Drametro код объекта.
        /// </summary>
        private string m_objectID;

        /// <summary>
        /// The constructor sets the four dimension fields to NaN, so NaN marks a value never
        /// assigned. Any comparison with double.NaN is false, so an unset value must be tested with
        /// double.IsNaN.
        /// </summary>
        private double m_mountingHeight;
        private double m_mountingPivot;
        private double m_wallDistance;
        private double m_layingHeight;
        private string m_ean;
        /// <summary>
        /// Its default of zero looks like a real value, so HasObjectTypeID, not the value, tells
        /// whether it was set.
        /// </summary>
        private uint m_objectTypeID;
        public DrametroInfoObject(string objectId)
        {
            m_objectID = objectId;
            MountingHeight = double.NaN;
            MountingPivot = double.NaN;
            LayingHeight = double.NaN;
            WallDistance = double.NaN;
        }

        public string ObjectID
        {
            get
            {
                return m_objectID;
            }
        }

        public double MountingHeight
        {
            get
            {
                return m_mountingHeight;
            }

            set
            {
                m_mountingHeight = value;
            }
        }

        public double MountingPivot
        {
            get
            {
                return m_mountingPivot;
            }

            set
            {
                m_mountingPivot = value;
            }
        }

        public double WallDistance
        {
            get
            {
                return m_wallDistance;
            }

            set
            {
                m_wallDistance = value;
            }
        }

        public double LayingHeight
        {
            get
            {
                return m_layingHeight;
            }

            set
            {
                m_layingHeight = value;
            }
        }

        public string EAN
        {
            get
            {
                return m_ean;
            }
        }

        /// <summary>
        /// Set only by SetEAN, and it becomes true even when a null or empty code is passed.
        /// </summary>
        public bool HasEAN { get; private set; }

        public void SetEAN(string ean)
        {
            m_ean = ean;

            HasEAN = true;
        }

        public uint ObjectTypeID
        {
            get
            {
                return m_objectTypeID;
            }
        }

        /// <summary>
        /// Becomes true on any SetObjectTypeID call, including one with zero.
        /// </summary>
        public bool HasObjectTypeID { get; private set; }

        public void SetObjectTypeID(uint objectTypeID)
        {
            m_objectTypeID = objectTypeID;

            HasObjectTypeID = true;
        }
    }


    /// <summary>
    /// Writes the whole info database into one XML file. The DrametroObject nodes from every source are
    /// merged by object ID through objectNode, so each ID gets exactly one node.
    /// </summary>
    public class MDBInfoToXMLConverter
    {
        
        /// <summary>
        /// Builds the Info header, then the DrametroObjects list from EANs and type IDs, then the
        /// adapter-specific sections. It saves the document to infoXmlDBpath, replacing any
        /// existing file.
        /// </summary>
        public static void Convert(IAdditionalInfoDB infoDbAdapter, string infoXmlDBpath)
        {
            // The header copies the brand fields from DBInfo. VersionStructure is a constant
            // Version 1.5, written as "1.5", and Updated uses the fixed yyyy-MM-dd pattern
            // regardless of culture.
            AdditionalInfoDrametro ai = infoDbAdapter.DBInfo;

            //BrandID,BrandName,VersionStructure,Updated,HomePage,Country
            XElement infoXML = new XElement("Info",
                    new XElement("BrandID", ai.BrandID),
                    new XElement("BrandName", ai.BrandName),
                    new XElement("VersionStructure", new Version(1, 5)),
                    new XElement("Updated", ai.Updated.ToString("yyyy-MM-dd")),
                    new XElement("HomePage", ai.HomePage),
                    new XElement("Country", ai.Country),
                    new XElement("Description", ai.Description),
                    new XElement("DeepLink", ai.DeepLink),
                    new XElement("DeepLinkLogin", ai.DeepLinkLogin),
                    new XElement("DeepLinkPassword", ai.DeepLinkPassword)
                );

            //получаем все объекты ключ - drametro_object_id ; значение - EAN
            var objOfDrametroKeyEANValue = infoDbAdapter.GetAllEANCodes();
            // These containers are created up front, so they appear in the output even when empty,
            // for instance for an adapter of another type.
            XElement drametroObjectsXML = new XElement("DrametroObjects");
            XElement listUpdateNewInDb = new XElement("UpdateNewInDatabaseList");
            XElement objectListUpdateNewInDb = new XElement("ObjectUpdateNewInDatabaseList");
            // Maps each object ID to its single DrametroObject node. Every block below looks up or
            // creates its node here, so EANs, type IDs, connection points and templates all end up
            // under one element.
            Dictionary<string, XElement> objectNode = new Dictionary<string, XElement>();

            // Each pair adds one EAN child. When the ID already has a node, a further EAN element
            // is added to that node.
            foreach (var keyValue in objOfDrametroKeyEANValue)
            {
                XElement drametroObjectKey;
                if (!objectNode.ContainsKey(keyValue.Key))
                {
                    drametroObjectKey = new XElement("DrametroObject");
                    drametroObjectKey.SetAttributeValue("DrametroObjectID", keyValue.Key);
                    objectNode.Add(keyValue.Key, drametroObjectKey);
                    drametroObjectsXML.Add(drametroObjectKey);
                } else
                {
                    drametroObjectKey = objectNode[keyValue.Key];
                }

                drametroObjectKey.Add(new XElement("EAN", keyValue.Value));
            }

            // Type IDs join the same nodes, so an object with both an EAN and a type gets both
            // children under one DrametroObject. An ID that has only a type ID gets a new node.
            foreach (var keyValue in infoDbAdapter.GetObjectIdToTypeID())
            {
                XElement drametroObjectKey;
                if (!objectNode.ContainsKey(keyValue.Key))
                {
                    drametroObjectKey = new XElement("DrametroObject");
                    drametroObjectKey.SetAttributeValue("DrametroObjectID", keyValue.Key);
                    objectNode.Add(keyValue.Key, drametroObjectKey);
                    drametroObjectsXML.Add(drametroObjectKey);
                }
                else
                {
                    drametroObjectKey = objectNode[keyValue.Key];
                }
                drametroObjectKey.Add(new XElement("ObjectTypeID", keyValue.Value));
            }

            // Filled only in the adapter branch below but always written, as an empty element
            // otherwise.
            var materialTemplatesXML = new XElement("MaterialTemplates");

            // Connection points, templates and update lists are read only from this concrete
            // adapter type. For any other IAdditionalInfoDB the output has just the header, EANs
            // and type IDs.
            if (infoDbAdapter is AdditionalInfoDBAdapter info)
            {
                // Входные параметры (точки подключения)
                var allconnectionPoints = info.ReadAllConnectionPoints();
                foreach (var conPoints in allconnectionPoints)
                {
                    XElement drametroObjectKey;
                    if (!objectNode.ContainsKey(conPoints.Key))
                    {
                        drametroObjectKey = new XElement("DrametroObject");
                        drametroObjectKey.SetAttributeValue("DrametroObjectID", conPoints.Key);
                        objectNode.Add(conPoints.Key, drametroObjectKey);
                        drametroObjectsXML.Add(drametroObjectKey);
                    }
                    else
                    {
                        drametroObjectKey = objectNode[conPoints.Key];
                    }
                    XElement conPointXml;
                    // Reuses an existing ConnectionPoints element, so each object has at most one
                    // even if its ID comes up again.
                    if (drametroObjectKey.Elements("ConnectionPoints").Any())
                    {
                        conPointXml = drametroObjectKey.Elements("ConnectionPoints").First();
                    }
                    else
                    {
                        conPointXml = new XElement("ConnectionPoints");
                        drametroObjectKey.Add(conPointXml);
                    }
                    foreach (Punkt cP in conPoints.Value)
                    {
                        // Unsupported point types yield null, which XElement.Add ignores, so they
                        // are skipped without error.
                        conPointXml.Add(CreateNodeFromConnectionPoint(cP));
                    }
                }

                // Шаблоны
                info.ReadAllMaterialTemplates();
                // Both reads run before the two template properties below are used, and those
                // properties are still checked for null.
                info.ReadAllObjectMaterialTemplates();

                if (info.ObjectMaterialNameMapTemplates != null)
                {
                    foreach (var objMatTemplate in info.ObjectMaterialNameMapTemplates)
                    {
                        XElement drametroObjectKey;
                        if (!objectNode.ContainsKey(objMatTemplate.Key))
                        {
                            drametroObjectKey = new XElement("DrametroObject");
                            drametroObjectKey.SetAttributeValue("DrametroObjectID", objMatTemplate.Key);
                            objectNode.Add(objMatTemplate.Key, drametroObjectKey);
                            drametroObjectsXML.Add(drametroObjectKey);
                        }
                        else
                        {
                            drametroObjectKey = objectNode[objMatTemplate.Key];
                        }
                        XElement objMatTempXml;
                        // Same single-container rule as for connection points.
                        if (drametroObjectKey.Elements("ObjectMaterialTemplates").Any())
                        {
                            objMatTempXml = drametroObjectKey.Elements("ObjectMaterialTemplates").First();
                        }
                        else
                        {
                            objMatTempXml = new XElement("ObjectMaterialTemplates");
                            drametroObjectKey.Add(objMatTempXml);
                        }
                        foreach (var templ in objMatTemplate.Value)
                        {
                            // Each map entry becomes a MaterialName/TemplateName pair under the
                            // object.
                            objMatTempXml.Add(new XElement("ObjectMaterialTemplate",
                                new XElement("MaterialName", templ.Key),
                                new XElement("TemplateName", templ.Value)
                            ));
                        }
                    }
                }

                // These mappings are not tied to an object, so they go under MaterialTemplates
                // rather than under any DrametroObject.
                if (info.MaterialNameMapTemplates != null)
                {
                    foreach (var matTemplate in info.MaterialNameMapTemplates)
                    {
                        materialTemplatesXML.Add(new XElement("MaterialTemplate",
                            new XElement("MaterialName", matTemplate.Key),
                            new XElement("TemplateName", matTemplate.Value)));
                    }
                }

                // Список обновлений в базе
                var updateInDbList = info.ReadAllListUpdate();
                // Each update yields one UpdateNewInDb element plus one ObjectUpdateNewInDb per
                // changed object. Both carry the update ID, so the two flat lists can be joined
                // again.
                foreach (var updateInDb in updateInDbList)
                {
                    XElement newInDb = new XElement("UpdateNewInDb");
                    newInDb.SetAttributeValue("UpdateNewInDbID", updateInDb.Key);
                    newInDb.Add(new XElement("DateCheckUpdated", updateInDb.Value));
                    listUpdateNewInDb.Add(newInDb);
                    var foundAllChangedObject = info.ReadAllObjectInUpdate(updateInDb.Key);
                    foreach (var changedObjectId in foundAllChangedObject)
                    {
                        XElement objInDb = new XElement("ObjectUpdateNewInDb");
                        objInDb.SetAttributeValue("UpdateNewInDbID", updateInDb.Key);
                        objInDb.Add(new XElement("ObjectID", changedObjectId));
                        objectListUpdateNewInDb.Add(objInDb);
                    }
                }
            }

            // This constructor fixes the child order under the root: Info, DrametroObjects, then
            // the two update lists.
            XDocument doc = new XDocument(new XElement("DrametroInfo",
                infoXML, drametroObjectsXML, listUpdateNewInDb, objectListUpdateNewInDb));

            // MaterialTemplates goes last under DrametroInfo, after the update lists.
            doc.Element("DrametroInfo").Add(materialTemplatesXML);

            doc.Save(infoXmlDBpath);
        }

        /// <summary>
        /// Returns null for a point that is not a Pin, Socket or SanitaryConnectionPoint. Pin and
        /// Socket get fixed connection types, while a sanitary point supplies its own.
        /// </summary>
        private static XNode CreateNodeFromConnectionPoint(Punkt conPoint)
        {
            XElement conPointXml = new XElement("ConnectionPoint");

            ConnectionType conType;
            // Cases are tested top down, so the first matching type decides the connection type.
            switch (conPoint)
            {
                case Pin _:
                    conType = ConnectionType.Pin;
                    break;
                case Socket _:
                    conType = ConnectionType.Socket;
                    break;
                case SanitaryConnectionPoint sanCon:
                    conType = sanCon.GetConnectionType();
                    break;
                default:
                    return null;
            }

            var xmlLocationX = new XElement("LocationX");
            var xmlLocationY = new XElement("LocationY");
            var xmlLocationZ = new XElement("LocationZ");
            var xmlOrtZX = new XElement("OrtZ_X");
            var xmlOrtZY = new XElement("OrtZ_Y");
            var xmlOrtZZ = new XElement("OrtZ_Z");
            var xmlOrtXX = new XElement("OrtX_X");
            var xmlOrtXY = new XElement("OrtX_Y");
            var xmlOrtXZ = new XElement("OrtX_Z");
            var xml_type = new XElement("ConnectionTypeID");

            xmlLocationX.Value = DoubleToStr(conPoint.Location.X);
            xmlLocationY.Value = DoubleToStr(conPoint.Location.Y);
            xmlLocationZ.Value = DoubleToStr(conPoint.Location.Z);
            xmlOrtXX.Value = DoubleToStr(conPoint.OrtX.X);
            xmlOrtXY.Value = DoubleToStr(conPoint.OrtX.Y);
            xmlOrtXZ.Value = DoubleToStr(conPoint.OrtX.Z);
            xmlOrtZX.Value = DoubleToStr(conPoint.OrtZ.X);
            xmlOrtZY.Value = DoubleToStr(conPoint.OrtZ.Y);
            xmlOrtZZ.Value = DoubleToStr(conPoint.OrtZ.Z);
            // The connection type is stored as its integer enum value, not its name.
            xml_type.Value = ((int)conType).ToString();

            // Elements are added as location, then OrtZ, then OrtX, which differs from the order
            // the values are assigned above. Readers that rely on element order see OrtZ first.
            conPointXml.Add(xmlLocationX);
            conPointXml.Add(xmlLocationY);
            conPointXml.Add(xmlLocationZ);
            conPointXml.Add(xmlOrtZX);
            conPointXml.Add(xmlOrtZY);
            conPointXml.Add(xmlOrtZZ);
            conPointXml.Add(xmlOrtXX);
            conPointXml.Add(xmlOrtXY);
            conPointXml.Add(xmlOrtXZ);
            conPointXml.Add(xml_type);

            return conPointXml;
        }

        /// <summary>
        /// Rounds to five decimals and forces a dot separator. For example, 1.234567 becomes
        /// 1.23457, and in a culture with a decimal comma "1,23457" becomes "1.23457".
        /// </summary>
        private static string DoubleToStr(double d)
        {
            return Math.Round(d, 5).ToString().Replace(",", ".");
        }
    }
}
