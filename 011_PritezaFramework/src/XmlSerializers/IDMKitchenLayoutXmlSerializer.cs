/*
 * Reads and writes a kitchen layout as an XML tree rooted at IDMKitchenLayout, which is kept on
 * disk in a binary-encoded form. Saving takes KitchenTemplateXMLData from the exporter and lets
 * FormXmlDocument turn it into Options, BrandID, BaseCabinetsList, WallCabinetsList, Equipments,
 * Panels and Worktops elements. The XML is then encoded to .bin and the XML file is deleted.
 * Reading decodes or loads the document, and FormData rebuilds the data against the brand's
 * installed catalogue, matching objects by order number. The read order matters: base lists fill a
 * static cache that wall lists reuse, and equipment and worktops attach to base cabinets by ID, so
 * the base lists must be read first.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Xml;

namespace Priteza.Framework.XmlSerializers
{
    /// <summary>
    /// IDM Manufacturer Kitchen Layout Xml Serialization Class
    /// </summary>
    public sealed class IDMKitchenLayoutXmlSerializer : BaseXmlSerializer<KitchenTemplateXMLData>, ILayoutXmlSerializer
    {
        #region Member variables

        /// <summary>
        /// Element and attribute names of the layout format, shared by the reader and the writer;
        /// changing one renames it on both sides, and files saved under the old name would no
        /// longer be read.
        /// </summary>
        private const string _IDMKitchenLayout = "IDMKitchenLayout";
        private const string _BrandID = "BrandID";
        private const string _Options = "Options";
        private const string _Layer = "Layer";
        private const string _TypeKey = "TypeKey";
        private const string _BaseCabinetsList = "BaseCabinetsList";
        private const string _WallCabinetsList = "WallCabinetsList";
        private const string _IDM = "IDM";
        private const string _OrderNumber = "OrderNumber";
        private const string _Handing = "Handing";
        private const string _Properties = "Properties";
        private const string _Location = "Location";
        private const string _Line = "Line";
        private const string _Variation = "Variation";
        private const string _Equipments = "Equipments";
        private const string _Panels = "Panels";
        private const string _Height = "Height";
        private const string _Worktops = "Worktops";
        private const string _Worktop = "Worktop";
        private const string _WorktopType = "WorktopType";
        private const string _Modified = "Modified";
        private const string _WorktopConnection = "WorktopConnection";

        /// <summary>
        /// Single instance handed out by Instance.
        /// </summary>
        private static IDMKitchenLayoutXmlSerializer first = null;
        /// <summary>
        /// Base corner cabinets read from base lists during the current read. A wall or panel list
        /// that holds the same base corner (same ID and order number) reuses that exact properties
        /// object instead of building a second one. FormData resets it before reading any list, so
        /// it only ever holds the layout read last.
        /// </summary>
        private static List<KitchenTemplateObjectProperties> _FirstCabinetProperties;

        /// <summary>
        /// Builds the instance on first access and returns that same object on every later access.
        /// </summary>
        public static IDMKitchenLayoutXmlSerializer Instance
        {
            get
            {
                if (first == null)
                {
                    first = new IDMKitchenLayoutXmlSerializer();
                }
                return first;
            }
        }
        #endregion

        #region Public function
        /// <summary>
        /// Create and save layout xml file
        /// </summary>
        /// <param name="filePath">file path</param>
        public void SaveLayout(string filePath)
        {
            KitchenTemplateXMLData layoutData = global::CommonClasses.KitchenTemplateExporter.CreateKitchenTemplateData();
            // A layout without a brand is not saved at all and no file is written, whereas missing
            // base cabinets are treated as an error and throw.
            if (layoutData.BrandID == null)
            {
                return;
            }

            if (layoutData.BaseCabinets == null)
            {
                throw new ArgumentNullException();
            }

            // The path may carry either extension: "kitchen.bin" gives "kitchen.xml" here and
            // "kitchen.bin" below, while "kitchen.xml" stays as is here and becomes "kitchen.bin"
            // below. With any other extension both paths equal filePath.
            string XmlFilePath = filePath.Replace(".bin", ".xml");
            this.SaveXml(XmlFilePath, layoutData);

            string BinFilePath = filePath.Replace(".xml", ".bin");
            // The binary is encoded from the XML file, so the XML must be fully written first;
            // afterwards the XML file is removed and only the .bin is left on disk.
            IDMManufacturerDBManager.EncodeXmlToBin(XmlFilePath, BinFilePath);
            System.IO.File.Delete(XmlFilePath);
        }
        /// <summary>
        /// Read xml file data and return KitchenTemplateXMLData
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public KitchenTemplateXMLData ReadLayout(string fileName)
        {
            // A requested .xml that does not exist is tried as the .bin of the same name, which is
            // the file SaveLayout leaves behind.
            if (!System.IO.File.Exists(fileName) && fileName.EndsWith(".xml"))
            {
                //fall back to the binary file
                fileName = fileName.Replace(".xml", ".bin");
            }

            if (!System.IO.File.Exists(fileName))
            {
                throw new ArgumentException("File not exists!");
            }

            XmlDocument xDoc = new XmlDocument();
            // The extension is compared in lower case, so ".BIN" is decoded too; every other
            // extension is loaded as plain XML text.
            if (System.IO.Path.GetExtension(fileName).ToLower() == ".bin")
            {
                using (System.IO.FileStream inf = System.IO.File.OpenRead(fileName))
                {
                    // The document is loaded inside both using blocks, so the file and the decoded
                    // stream are closed as soon as loading ends.
                    using (System.IO.Stream xmlStream = IDMManufacturerDBManager.DecodeStreamFromFileFromBIN(inf))
                    {
                        xDoc.Load(xmlStream);
                    }
                }
            }
            else
            {
                xDoc.Load(fileName);
            }

            return FormData(xDoc, fileName);
        }
        #endregion

        #region Protected function

        /// <summary>
        /// Read xml file data and return KitchenTemplateXMLData
        /// </summary>
        /// <param name="document">xml of the kitchen layout</param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected override KitchenTemplateXMLData FormData(XmlDocument document, string fileName)
        {
            // A wrong or missing root throws FormatException, while a missing brand or an
            // uninstalled catalogue returns null instead; callers must handle both outcomes.
            if (document.DocumentElement == null || document.DocumentElement.Name != _IDMKitchenLayout)
            {
                throw new System.FormatException("Xml document doesn't represents idm kitchen layout");
            }

            XmlElement rootElement = document.DocumentElement;
            string brandID = ReadString(rootElement, _BrandID);
            if (string.IsNullOrEmpty(brandID))
            {
                return null;
            }

            // The brand's catalogue database must be installed; otherwise the user gets a message
            // and null is returned before any document state is changed.
            IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(brandID);
            if (manufacturerDBManager == null)
            {
                PritezaMessageBox.Show(brandID + " " + FrameworkStrings.NOT_INSTALLED + ". " + FrameworkStrings.PLEASE_INSTALL_DATABASE_FIRST);
                return null;
            }

            // options
            XmlNodeList xmlNodeListOptions = rootElement.GetElementsByTagName(_Options);
            // Options are applied before any object is read, so the document and the variation
            // manager already hold this layout's layers for the brand when the objects are built.
            SetBrandVariationPropertiesLayers(xmlNodeListOptions, manufacturerDBManager.DatabseInfo);


            // Every lookup by order number below scans this full catalogue list.
            List<IDMObject> allIDMobjects = manufacturerDBManager.GetAllIDMObjects();
            // The cache must be empty before the base lists are read with strict set to true,
            // which fills it with base corners; the wall lists that follow are read with strict
            // set to false and pick matching corners up from it.
            _FirstCabinetProperties = new List<KitchenTemplateObjectProperties>();

            // base cabinet
            List<List<KitchenTemplateObjectProperties>> baseCabinetData = ReadXmlData(rootElement.GetElementsByTagName(_BaseCabinetsList), allIDMobjects, true);

            // wall cabinet
            List<List<KitchenTemplateObjectProperties>> wallCabinetData = ReadXmlData(rootElement.GetElementsByTagName(_WallCabinetsList), allIDMobjects, false);

            // Panels
            XmlNodeList xmlPanelsElements = rootElement.GetElementsByTagName(_Panels);
            List<KitchenTemplateObjectProperties> panelsData = null;
            // Only the first Panels element is read; passing 0 as from makes the resize pass cover
            // every panel of any type class, not just the inner wall items.
            if (xmlPanelsElements != null && xmlPanelsElements.Count > 0)
            {
                panelsData = ReadXmlDataCompleteAssemblies(xmlPanelsElements[0] as XmlElement, allIDMobjects, false, 0);
            }

            KitchenTemplateXMLData data = new KitchenTemplateXMLData(brandID);
            data.BaseCabinets = baseCabinetData;
            data.WallCabinets = wallCabinetData;
            data.Panels = panelsData;

            // Equipment
            List<(RoomObject, RoomObject)> equipmentData = ReadXmlDataEquipment(rootElement.GetElementsByTagName(_Equipments), allIDMobjects, data);
            // Equipment reading looks parent cabinets up through data.BaseCabinets, so it has to
            // run after the base cabinets are assigned above.
            data.Equipment = equipmentData;

            // Worktop settings are written onto the already-read base cabinet properties in place;
            // no new entries are added to data.
            ReadXmlDataWorktops(rootElement.GetElementsByTagName(_Worktops), data.BaseCabinets);
            return data;
        }

        /// <summary>
        /// Rebuilds the brand's variation layers from the Layer children of the first Options
        /// element. Each layer takes its type key from the TypeKey attribute and its selected
        /// variation IDs from its inner text. When at least one layer is read, the result replaces
        /// the brand's entry both in the current document and in the variation manager.
        /// </summary>
        private static void SetBrandVariationPropertiesLayers(XmlNodeList nodes, IDMDatabaseInfo databaseInfo)
        {
            IDMBrandVariationPropertiesLayers brandVariationPropertiesLayers = new IDMBrandVariationPropertiesLayers(databaseInfo.ID);
            // Without an Options element, neither the document nor the variation manager is
            // changed.
            if (nodes.Count == 0)
            {
                return;
            }
            XmlElement optionsElement = nodes[0] as XmlElement;
            if (optionsElement == null)
                return;
            foreach (var node in optionsElement.GetElementsByTagName(_Layer))
            {
                XmlElement layerElement = node as XmlElement;
                if (layerElement == null)
                {
                    continue;
                }

                try
                {
                    // A missing or non-numeric TypeKey throws FormatException; it is reported
                    // below and only that layer is dropped, while the other layers are still read.
                    IDMTypeKeys typeKey = (IDMTypeKeys)int.Parse(layerElement.GetAttribute(_TypeKey), mem);
                    Dictionary<string, string> variations = Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMVariationProperties.SetSelectedVariationByIDs(layerElement.InnerText);
                    IDMVariationPropertiesLayer variationPropertiesLayer = new IDMVariationPropertiesLayer(databaseInfo, typeKey, new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMVariationProperties(variations));
                    brandVariationPropertiesLayers.Add(typeKey, variationPropertiesLayer);
                }
                catch (System.FormatException ex)
                {
                    ErrorManager.Report("IDMKitchenLayoutXmlSerializer::ReadDocumentVariations", "Error reading MapIDMBrandVariationPropertiesLayers", ex, "", true);
                }
            }

            // Only a non-empty result replaces anything: the document map is created if needed,
            // the old entry for this database ID is removed and the new set is added. The
            // variation manager then receives a clone rather than the document's own instance.
            if (brandVariationPropertiesLayers.MapVariationPropertiesLayers.Count > 0)
            {
                if (Get.Document.MapIDMBrandVariationPropertiesLayers == null)
                {
                    Get.Document.MapIDMBrandVariationPropertiesLayers = new Dictionary<string, IDMBrandVariationPropertiesLayers>();
                }
                if (Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(databaseInfo.ID))
                {
                    Get.Document.MapIDMBrandVariationPropertiesLayers.Remove(databaseInfo.ID);
                }
                Get.Document.MapIDMBrandVariationPropertiesLayers.Add(databaseInfo.ID, brandVariationPropertiesLayers);
                IDMVariationManager.RemoveBrandVariationPropertiesLayers(databaseInfo.ID);
                IDMVariationManager.AddBrandVariationPropertiesLayers(Get.Document.MapIDMBrandVariationPropertiesLayers[databaseInfo.ID].Clone());
            }
        }

        /// <summary>
        /// Equipment
        /// </summary>
        /// <param name="equipmentNodeList"></param>
        /// <param name="allIDMobjects"></param>
        /// <param name="kitchenTemplateXMLData"></param>
        /// <returns></returns>
        private static List<(RoomObject, RoomObject)> ReadXmlDataEquipment(XmlNodeList equipmentNodeList, List<IDMObject> allIDMobjects, KitchenTemplateXMLData kitchenTemplateXMLData)
        {
            // Reads the IDM children of the first Equipments element into pairs of an equipment
            // room object and its parent base cabinet, with null as the parent when there is none.
            // Elements that neither the default-sink rule nor the order-number lookup resolves are
            // skipped silently, so the result may be shorter than the element list.
            List<(RoomObject, RoomObject)> idmList = new List<(RoomObject, RoomObject)>();
            if (equipmentNodeList == null || equipmentNodeList.Count == 0)
            {
                return idmList;
            }

            XmlElement assembliesElement = equipmentNodeList[0] as XmlElement;
            if (assembliesElement == null)
            {
                return idmList;
            }

            XmlNodeList xmlDataNodeList = assembliesElement.GetElementsByTagName(_IDM);
            if (xmlDataNodeList.Count == 0)
            {
                return idmList;
            }

            foreach (var node in xmlDataNodeList)
            {
                XmlElement DataElement = node as XmlElement;

                if (DataElement != null)
                {
                    string OrderNumber = DataElement.GetAttribute(_OrderNumber);
                    string variation = DataElement.GetAttribute(_Variation);
                    IDMObjectData idmObjectData = null;
                    // Equipment uses the mixed-case "Id" attribute, as FormXmlDocument writes it,
                    // while cabinets use "ID". A missing or non-numeric value becomes -1, which
                    // FindRoomObject treats as "no parent".
                    string idString = DataElement.GetAttribute("Id");
                    if (!int.TryParse(idString, out int id))
                        id = -1;
                    RoomObject parentRoomObject = FindRoomObject(id, kitchenTemplateXMLData);
                    // A sink saved with the "PRITEZA DEFAULT" variation is rebuilt from its
                    // parent cabinet's object rather than looked up by order number.
                    if (variation == "PRITEZA DEFAULT" && parentRoomObject != null && OrderNumber.Contains("Sink"))
                    {
                        // The sink is built from the parent cabinet's catalogue object, so this
                        // branch needs the parent found above. The test on the order number is
                        // case-sensitive, so it only matches "Sink" as written.
                        idmObjectData = new IDMObjectData(new IDMSinkObject(parentRoomObject.SanitaryObject.GetIDMObjectData().IDMObject, null, null));
                    }

                    // All other items, and default sinks without a found parent, fall back to the
                    // catalogue lookup by order number.
                    if (idmObjectData == null)
                    {
                        idmObjectData = FindIDMObjectData(allIDMobjects, OrderNumber);
                    }

                    if (idmObjectData != null)
                    {
                        string handling = DataElement.GetAttribute(_Handing);
                        // Handing is only read for ovens; any value other than "R" or "L" leaves
                        // the handing that came from the catalogue.
                        if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.OVENS)
                        {
                            if (handling == "R")
                            {
                                idmObjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Right;
                            }
                            else if (handling == "L")
                            {
                                idmObjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Left;
                            }
                        }

                        // The room object is built and deep-cloned after the handing is set. The
                        // clone's Parent link is cleared and the parent cabinet's children are
                        // emptied, so the returned tuple is what carries the pairing.
                        RoomObject roomObject = (RoomObject)new RoomObject(idmObjectData, true).DeepClone();
                        roomObject.SanitaryObject.GetIDMObjectData().IDMObject.Parent = null;
                        if (parentRoomObject != null)
                        {
                            parentRoomObject.SanitaryObject.GetIDMObjectData().IDMObject.Children.Clear();
                        }
                        idmList.Add((roomObject, parentRoomObject));
                    }
                }
            }

            return idmList;
        }

        /// <summary>
        /// Searches every base list for a cabinet whose ID equals id and returns its room object;
        /// the first match wins. A negative id, such as the -1 used for a missing attribute,
        /// returns null without searching.
        /// </summary>
        private static RoomObject FindRoomObject(int id, KitchenTemplateXMLData data)
        {
            if (id < 0)
                return null;
            foreach (var dataList in data.BaseCabinets)
            {
                foreach (KitchenTemplateObjectProperties data1 in dataList)
                {
                    if (id == (int)data1.ID)
                        return data1.RoomObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads each matched element (one per BaseCabinetsList or WallCabinetsList) as one
        /// assembly and keeps the grouping. Assemblies that yield null or no objects are dropped,
        /// so three list elements with one of them empty give two inner lists.
        /// </summary>
        private static List<List<KitchenTemplateObjectProperties>> ReadXmlData(XmlNodeList dataNodeList, List<IDMObject> allIDMobjects, bool strict)
        {
            List<List<KitchenTemplateObjectProperties>> idmList = new List<List<KitchenTemplateObjectProperties>>();

            foreach (var node in dataNodeList)
            {
                XmlElement DataElement = node as XmlElement;
                if (DataElement != null)
                {
                    List<KitchenTemplateObjectProperties> data = ReadXmlDataCompleteAssemblies(DataElement, allIDMobjects, strict);
                    if (data != null && data.Count > 0)
                    {
                        idmList.Add(data);
                    }
                }
            }

            return idmList;
        }

        /// <summary>
        /// Turns the IDM children of one element into properties: it looks each object up by order
        /// number, applies handing, worktop connection, height, location, line and variation, and
        /// clones it. A resize pass then follows. With strict set, base corners are cached; without
        /// it, cached corners with the same ID and order number are reused.
        /// </summary>
        private static List<KitchenTemplateObjectProperties> ReadXmlDataCompleteAssemblies(XmlElement assembliesElement, List<IDMObject> allIDMobjects, bool strict, int from = 1)
        {
            if (assembliesElement == null)
            {
                return null;
            }

            List<KitchenTemplateObjectProperties> data = new List<KitchenTemplateObjectProperties>();

            XmlNodeList xmlDataNodeList = assembliesElement.GetElementsByTagName(_IDM);
            if (xmlDataNodeList.Count == 0)
            {
                // An element without IDM children returns null rather than an empty list;
                // ReadXmlData drops it, and FormData then stores null Panels.
                return null;
            }

            foreach (var node in xmlDataNodeList)
            {
                XmlElement DataElement = node as XmlElement;

                if (DataElement != null)
                {
                    // Any FormatException raised here drops only the current element and reading
                    // goes on. Causes include a missing or non-numeric ID, a bad WorktopConnection
                    // or Height, and Location or Line text with four non-numeric parts.
                    try
                    {
                        // kitchenTemplateObjectID equives with RoomObject.KitchenTemplateObjectID
                        int id = int.Parse(DataElement.GetAttribute("Id".ToUpperInvariant()), mem);
                        string OrderNumber = DataElement.GetAttribute(_OrderNumber);
                        string Handing = DataElement.GetAttribute(_Handing);
                        string worktopConnection = DataElement.GetAttribute(_WorktopConnection);
                        // Unknown order numbers are skipped silently and leave no entry.
                        IDMObjectData idmObjectData = FindIDMObjectData(allIDMobjects, OrderNumber);
                        if (idmObjectData != null)
                        {
                            // A base corner already read from a base list is reused as the very
                            // same object when both ID and order number match. The reused object
                            // is added as is: no handing, height, variation or resize settings
                            // from this element are applied to it.
                            if (!strict && idmObjectData.IDMObject.BaseType == IDMTypeKeys.BASE_CORNER)
                            {
                                KitchenTemplateObjectProperties stored = null;
                                foreach (var o in _FirstCabinetProperties)
                                {
                                    if (o.ID == id &&
                                        OrderNumber == o.IdmObject.OrderNumber)
                                    {
                                        stored = o;
                                        break;
                                    }
                                }
                                if (stored != null)
                                {
                                    data.Add(stored);
                                    continue;
                                }
                            }
                            // Handing is applied to the catalogue data before the room object is
                            // built, so the clone carries it; values other than "R" or "L" leave
                            // the catalogue handing.
                            if (Handing == "R")
                            {
                                idmObjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Right;
                            }
                            else if (Handing == "L")
                            {
                                idmObjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Left;
                            }

                            // The connection type is only applied to worktop objects, although the
                            // writer stores it on every element as the enum's integer value.
                            if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Worktop && !string.IsNullOrEmpty(worktopConnection))
                            {
                                IDMWorktopConnectionTypes worktopConnectionType =
                                    (IDMWorktopConnectionTypes)int.Parse(worktopConnection, mem);
                                idmObjectData.IDMObject.WorktopConnectionType = worktopConnectionType;
                            }
                            
                            // A missing Height stays 0, which means "keep the catalogue height":
                            // only positive values are stored on the properties and used by the
                            // resize pass.
                            string heightString = DataElement.GetAttribute(_Height);
                            double height = 0;
                            if (!string.IsNullOrEmpty(heightString))
                            {
                                height = double.Parse(heightString, mem);
                            }

                            // Despite its name, this flag is true only for BASE_CORNER objects,
                            // and only those enter the cache below.
                            bool isBaseCabinet = idmObjectData.IDMObject.BaseType == IDMTypeKeys.BASE_CORNER;

                            RoomObject roomObject = (RoomObject)new RoomObject(idmObjectData, true).DeepClone();

                            // clear children
                            roomObject.SanitaryObject.GetIDMObjectData().IDMObject.Children.Clear();

                            // Location and Line stay null when Properties is absent or their text
                            // is empty or does not split into exactly four values; variation then
                            // stays an empty string.
                            Segment2D segment = null;
                            Segment2D line = null;
                            string variation = string.Empty;
                            // properties
                            XmlNodeList xmlDataNodeListProperties = DataElement.GetElementsByTagName(_Properties);
                            if (xmlDataNodeListProperties != null && xmlDataNodeListProperties.Count > 0)
                            {
                                XmlElement xmlElementProperties = xmlDataNodeListProperties[0] as XmlElement;
                                segment = ReadSegment(ReadString(xmlElementProperties, _Location));
                                line = ReadSegment(ReadString(xmlElementProperties, _Line));
                                variation = ReadString(xmlElementProperties, _Variation);
                                // A non-null variation text is applied to the clone's selections
                                // and is also kept on the properties so that it can be written
                                // back.
                                if (variation != null)
                                {
                                    roomObject.SanitaryObject.SetSelectedVariationByIDs(variation);
                                }
                            }

                            KitchenTemplateObjectProperties objProperties = new KitchenTemplateObjectProperties(roomObject, id, segment, line, variation);
                            if (height > 0)
                            {
                                objProperties.Height = height;
                            }

                            // Only strict reading of a base corner fills the cache; wall and panel
                            // reads never add to it.
                            if (isBaseCabinet && strict)
                            {
                                _FirstCabinetProperties.Add(objProperties);
                            }

                            data.Add(objProperties);
                        }
                    }
                    catch (System.FormatException)
                    {
                    }
                }
            }
            // In the resize pass, the default from of 1 skips the first and last item and only
            // changes WALL items. With 5 items, end is 4 and indices 1 to 3 are checked; with 1 or
            // 0 items nothing runs. A from of 0 covers every item of any type class.
            int end = (from == 0) ? data.Count : data.Count - 1;
            for (int i = from; i < end; i++)
            {
                KitchenTemplateObjectProperties prop = data[i];
                if (prop.IdmObject.TypeKeyClass == IDMTypeKeyClass.WALL || from == 0)
                {
                    //change height if any
                    if (prop.IdmObject.BasicProfile?.ShapeParameters != null)
                    {
                        // Items without a basic profile or without shape parameters are left
                        // exactly as read.
                        bool atLeastOneSpChanged = false;
                        // A stored height goes into the "h" shape parameter when the profile has
                        // one; otherwise it is set directly on the room object's Height.
                        if (prop.Height > 0)
                        {
                            if (prop.IdmObject.BasicProfile.ShapeParameters.ContainsKey("h"))
                            {
                                prop.IdmObject.BasicProfile.SetShapeParameters("h", prop.Height, false);
                                atLeastOneSpChanged = true;
                            }
                            else
                            {
                                prop.RoomObject.Height = prop.Height;
                            }
                        }
                        // The target width is the length of the saved Location segment, or the
                        // current width when no segment was read, which makes the difference zero.
                        // Example: width 600 and segment length 598.5 give a difference of 1.5, so
                        // "b" becomes 598.5; a length of 599.5 gives 0.5 and nothing changes.
                        double lenght = prop.Segment?.Length ?? prop.RoomObject.Width;
                        if (System.Math.Abs(prop.RoomObject.Width - lenght) >= 1) //Tolerance of 0.1 cm
                        {
                            if (prop.IdmObject.BasicProfile.ShapeParameters.ContainsKey("b"))
                            {
                                prop.IdmObject.BasicProfile.SetShapeParameters("b", lenght, false);
                                atLeastOneSpChanged = true;
                            }
                            // The refresh, 3D invalidation and geometry cache reset only run
                            // inside the width branch, so an "h" change whose width is within
                            // tolerance is not refreshed here.
                            if (atLeastOneSpChanged)
                            {
                                prop.RoomObject.RefreshDimension();
                                prop.RoomObject.InvalidateObject3D();
                                prop.RoomObject.SanitaryObject.ClearCachedGeometry();
                            }
                        }   
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Reads the Worktop children of the first Worktops element and attaches each one as
        /// WorktopProperties to the base cabinet with the same ID, keyed by worktop type. Nothing
        /// is returned; the base cabinet properties are changed in place.
        /// </summary>
        private static void ReadXmlDataWorktops(XmlNodeList worktopsNode, List<List<KitchenTemplateObjectProperties>> baseCabinetList)
        {
            if (worktopsNode == null || worktopsNode.Count == 0)
                return;
            XmlElement worktopElement = worktopsNode[0] as XmlElement;
            if (worktopElement == null)
                return;
            XmlNodeList workTopsNodeList = worktopElement.GetElementsByTagName(_Worktop);
            if (workTopsNodeList.Count == 0)
                return;

            foreach (var node in workTopsNodeList)
            {
                XmlElement DataElement = node as XmlElement;

                if (DataElement != null)
                {
                    // A missing or non-numeric ID or WorktopType, a Modified text other than a
                    // boolean, or a Location with non-numeric parts throws FormatException, and
                    // only that worktop is skipped.
                    try
                    {
                        // kitchenTemplateObjectID equives with RoomObject.KitchenTemplateObjectID
                        int id = int.Parse(DataElement.GetAttribute("Id".ToUpperInvariant()), mem);
                        // A negative ID, or an ID that matches no base cabinet, leaves the worktop
                        // unattached.
                        if (id < 0)
                            continue;
                        
                        KitchenTemplateObjectProperties data = FindKitchenTemplateObjectProperties(baseCabinetList, id);
                        if (data == null)
                            continue;

                        IDMWorktopObject.WorktopTypes worktopType = (IDMWorktopObject.WorktopTypes)int.Parse(DataElement.GetAttribute(_WorktopType), mem);
                        // bool.Parse accepts "True" and "False" in any case, which covers the text
                        // that the writer produces from Modified.
                        bool modified = bool.Parse(DataElement.GetAttribute(_Modified));
                        
                        // The location defaults to (0, 0) when there is no Properties element or
                        // its Location is not exactly "x;y".
                        Point2D location = ReadLocation(null, Point2D.Zero);
                        double width = 0;
                        double depth = 0;
                        XmlNodeList xmlDataNodeListProperties = DataElement.GetElementsByTagName(_Properties);
                        if (xmlDataNodeListProperties != null && xmlDataNodeListProperties.Count > 0)
                        {
                            XmlElement xmlElementProperties = xmlDataNodeListProperties[0] as XmlElement;
                            location = ReadLocation(ReadString(xmlElementProperties, _Location), Point2D.Zero);
                            // The size element is read back into width and depth, which stay 0
                            // when it is absent.
                            CollectSize(xmlElementProperties, ref width, ref depth);
                        }
                        WorktopProperties worktopProperties = new WorktopProperties(location);
                        // The saved size is only used for worktops marked as modified; otherwise
                        // only the location carries over.
                        if (modified)
                        {
                            worktopProperties.Width = width;
                            worktopProperties.Depth = depth;
                            worktopProperties.Modified = true;
                        }
                        if (data.WorktopProperties == null)
                        {
                            data.WorktopProperties = new Dictionary<IDMWorktopObject.WorktopTypes, WorktopProperties>();
                        }
                        // The first worktop of each type per cabinet wins; later duplicates of the
                        // same type on the same cabinet are ignored.
                        if (!data.WorktopProperties.ContainsKey(worktopType))
                        {
                            data.WorktopProperties.Add(worktopType, worktopProperties);
                        }
                    }
                    catch (System.FormatException)
                    {
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Returns the first properties entry in any list whose ID equals id, or null when none
        /// matches.
        /// </summary>
        private static KitchenTemplateObjectProperties FindKitchenTemplateObjectProperties(List<List<KitchenTemplateObjectProperties>> list, int id)
        {
            foreach (var propertiesList in list)
            {
                foreach (KitchenTemplateObjectProperties kitchenTemplateProperties in propertiesList)
                {
                    if (kitchenTemplateProperties.ID == id)
                        return kitchenTemplateProperties;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares order numbers in invariant upper case, so "ab12" matches a catalogue "AB12"; it
        /// returns a new IDMObjectData around the first match, or null when nothing matches.
        /// </summary>
        private static IDMObjectData FindIDMObjectData(List<IDMObject> allIDMobjects, string OrderNumber)
        {
            OrderNumber = OrderNumber.ToUpperInvariant();
            foreach (IDMObject idmObject in allIDMobjects)
            {
                if (OrderNumber == idmObject.OrderNumber.ToUpperInvariant())
                {
                    return new IDMObjectData(idmObject);
                }
            }
            return null;
        }

        /// <summary>
        /// Create XML data file from KitchenTemplateXMLData
        /// </summary>
        /// <param name="data"></param>
        /// <param name="filepath"></param>
        /// <returns></returns>
        protected override XmlDocument FormXmlDocument(KitchenTemplateXMLData data, string filepath)
        {
            // Null data yields no document. Otherwise the elements are written in this order:
            // Options, BrandID, base lists, wall lists, Equipments, Panels and Worktops.
            if (data == null)
            {
                return null;
            }

            XmlDocument xDoc = new XmlDocument();

            // root
            XmlElement rootElement = xDoc.CreateElement(_IDMKitchenLayout);
            xDoc.AppendChild(rootElement);

            // Options
            var optionsElement = xDoc.CreateElement(_Options);
            // Options come from the document's layers stored under the brand ID. Without an entry,
            // an empty Options element is written, which a later read treats as "no layers" and
            // leaves the existing layers untouched. Each Layer holds its type key as an integer
            // and its selected variation IDs as text, the form that the reader parses.
            var brandVariationPropertiesLayers = Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(data.BrandID) ? Get.Document.MapIDMBrandVariationPropertiesLayers[data.BrandID] : null;
            if (brandVariationPropertiesLayers == null)
            {
                optionsElement.InnerText = string.Empty;
            }
            else
            {
                foreach (var pair in brandVariationPropertiesLayers.MapVariationPropertiesLayers)
                {
                    var layerElement = xDoc.CreateElement(_Layer);
                    layerElement.SetAttribute(_TypeKey, ((int)pair.Key).ToString());
                    layerElement.InnerText = pair.Value.Variations.GetSelectedVariationIDs();
                    optionsElement.AppendChild(layerElement);
                }
            }
            rootElement.AppendChild(optionsElement);

            // brandID
            optionsElement = xDoc.CreateElement(_BrandID);
            optionsElement.InnerText = data.BrandID;
            rootElement.AppendChild(optionsElement);

            // Worktops are collected while the base cabinets are walked, so each one is written
            // with the ID of the cabinet that owns it; ReadXmlDataWorktops uses that ID to attach
            // it again.
            List<(IDMWorktopObject, int)> workTopList = new List<(IDMWorktopObject, int)>();
            // base cabinets
            if (data.BaseCabinets != null)
            {
                var cabinetElements = xDoc.CreateElement(_BaseCabinetsList);
                // Each inner list becomes its own BaseCabinetsList element, which keeps the
                // grouping on read. A fresh element is prepared after each list, and the one
                // prepared after the last list is never appended.
                foreach (var cabinetData in data.BaseCabinets)
                {
                    foreach (KitchenTemplateObjectProperties objectData in cabinetData)
                    {
                        // Worktop children are only gathered from base objects of type Worktop;
                        // children of other objects are not written.
                        if (objectData.IdmObject.BaseType == IDMTypeKeys.Worktop)
                        {
                            foreach (var child in objectData.IdmObject.Children)
                            {
                                if (child is IDMWorktopObject)
                                {
                                    IDMWorktopObject worktop = child as IDMWorktopObject;
                                    if (worktop != null)
                                    {
                                        workTopList.Add((worktop, objectData.ID));
                                    }
                                }
                            }
                        }

                        var cabinetElement = CreateDataXmlElement(xDoc, objectData);
                        cabinetElements.AppendChild(cabinetElement);

                    }
                    rootElement.AppendChild(cabinetElements);

                    cabinetElements = xDoc.CreateElement(_BaseCabinetsList);
                }
            }

            // wall cabinets
            if (data.WallCabinets != null)
            {
                var wallCabinetElements = xDoc.CreateElement(_WallCabinetsList);
                // Wall lists follow the same one-element-per-list rule as the base lists.
                foreach (var cabinetData in data.WallCabinets)
                {
                    foreach (KitchenTemplateObjectProperties objectData in cabinetData)
                    {
                        var wallCabinetElement = CreateDataXmlElement(xDoc, objectData);
                        wallCabinetElements.AppendChild(wallCabinetElement);
                    }
                    rootElement.AppendChild(wallCabinetElements);

                    wallCabinetElements = xDoc.CreateElement(_WallCabinetsList);
                }
            }

            // Equipments
            if (data.EquipmentIDM != null)
            {
                // Each equipment entry pairs an object with its variation text. "Id" is only
                // written when the object has a parent and some base cabinet lists it among its
                // children; without it, the object reads back with no parent.
                var equipmentElements = xDoc.CreateElement(_Equipments);
                foreach (var idm in data.EquipmentIDM)
                {
                    var obj = CreateDataIDMObjectXmlElement(xDoc, idm.Item1, idm.Item2);
                    if (idm.Item1.Parent != null)
                    {
                        int idmKitchenID = FindIDMObjectID(idm.Item1, data);
                        if (idmKitchenID >= 0)
                            obj.SetAttribute("Id", idmKitchenID.ToString());
                    }
                    equipmentElements.AppendChild(obj);
                }
                rootElement.AppendChild(equipmentElements);
            }

            // Panels
            if (data.Panels != null)
            {
                var idmElements = xDoc.CreateElement(_Panels);
                // All panels share one Panels element; appending it again on each pass leaves it
                // once under the root.
                foreach (var objectData in data.Panels)
                {
                    var idmElement = CreateDataXmlElement(xDoc, objectData);
                    idmElements.AppendChild(idmElement);
                    rootElement.AppendChild(idmElements);
                }
            }

            // Worktops
            var worktopElements = xDoc.CreateElement(_Worktops);
            // The Worktops element is written even when empty; on read, a Worktops element without
            // Worktop children is simply ignored.
            foreach (var worktop in workTopList)
            {
                var worktopElement = CreateWorktopXmlElement(xDoc, worktop.Item1, worktop.Item2);
                worktopElements.AppendChild(worktopElement);
            }
            rootElement.AppendChild(worktopElements);

            return xDoc;
        }

        /// <summary>
        /// Returns the ID of the first base cabinet whose IDM children contain idm, or -1, in which
        /// case no "Id" attribute is written.
        /// </summary>
        private int FindIDMObjectID(IDMObject idm, KitchenTemplateXMLData data)
        {
            foreach (var dataList in data.BaseCabinets)
            {
                foreach (KitchenTemplateObjectProperties data1 in dataList)
                {
                    if (data1.IdmObject.Children.Contains(idm))
                        return data1.ID;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds an equipment IDM element with its order number and variation but no cabinet ID;
        /// handing is only written for ovens whose handing is left or right.
        /// </summary>
        private static XmlElement CreateDataIDMObjectXmlElement(XmlDocument xmlDoc, IDMObject data, string variation)
        {
            XmlElement idmElement = xmlDoc.CreateElement(_IDM);
            // Leading '?' characters and then leading whitespace are removed, so "?? AB12" is
            // written as "AB12".
            string orderNumber = data.OrderNumber.TrimStart('?').TrimStart();
            idmElement.SetAttribute(_OrderNumber, orderNumber);
            idmElement.SetAttribute(_Variation, variation);
            string handing = string.Empty;
            if (data.BaseType == IDMTypeKeys.OVENS)
            {
                if (data.LeftRightHandingType == IDMLeftRightHandingTypes.Left)
                {
                    handing = "L";
                }
                else if (data.LeftRightHandingType == IDMLeftRightHandingTypes.Right)
                {
                    handing = "R";
                }

                if (!string.IsNullOrEmpty(handing))
                    idmElement.SetAttribute(_Handing, handing);
            }
            return idmElement;
        }

        private static XmlElement CreateDataXmlElement(XmlDocument xmlDoc, KitchenTemplateObjectProperties data)
        {
            XmlElement idmElement = xmlDoc.CreateElement(_IDM);
            string orderNumber = data.IdmObject.OrderNumber.TrimStart('?').TrimStart();
            idmElement.SetAttribute(_OrderNumber, orderNumber);
            // The attribute name is written in upper case as "ID", which is the name the cabinet
            // and worktop readers look for.
            idmElement.SetAttribute("Id".ToUpperInvariant(), data.ID.ToString());
            // Handing is written as stored; on read, only "R" and "L" have an effect.
            idmElement.SetAttribute(_Handing, data.Handing);
            idmElement.SetAttribute(_WorktopConnection, ((int)data.IdmObject.WorktopConnectionType).ToString());
            // A zero height is omitted, and any other height is rounded to one decimal, so 720.46
            // is written as "720.5"; on read, a missing Height means no override.
            if (data.Height != 0)
                idmElement.SetAttribute(_Height, System.Math.Round(data.Height, 1).ToString(mem));
            XmlElement propertiesElementChild = xmlDoc.CreateElement(_Properties);
            XmlElement propertyElement = xmlDoc.CreateElement(_Location);
            // A null segment writes empty text, which ReadSegment turns back into null.
            propertyElement.InnerText = GetBoundLocation(data.Segment);
            propertiesElementChild.AppendChild(propertyElement);
            propertyElement = xmlDoc.CreateElement(_Line);
            propertyElement.InnerText = GetBoundLocation(data.Line);
            propertiesElementChild.AppendChild(propertyElement);
            propertyElement = xmlDoc.CreateElement(_Variation);
            propertyElement.InnerText = data.GetVariation();
            propertiesElementChild.AppendChild(propertyElement);

            idmElement.AppendChild(propertiesElementChild);
            return idmElement;
        }

        /// <summary>
        /// Writes one worktop with the owning cabinet's ID, its type as an integer and Modified as
        /// boolean text. The location is written as "x;y" rounded to two decimals, and the size
        /// comes from Width and Thickness.
        /// </summary>
        private static XmlElement CreateWorktopXmlElement(XmlDocument xmlDoc, IDMWorktopObject data, int id)
        {
            XmlElement workTopElement = xmlDoc.CreateElement(_Worktop);
            workTopElement.SetAttribute("Id".ToUpperInvariant(), id.ToString());
            workTopElement.SetAttribute(_WorktopType, ((int)data.WorktopType).ToString());
            workTopElement.SetAttribute(_Modified, data.Modified.ToString());
            XmlElement propertiesElementChild = xmlDoc.CreateElement(_Properties);
            XmlElement propertyElement = xmlDoc.CreateElement(_Location);
            string xLocation = System.Math.Round(data.Location.X, 2).ToString(mem);
            string yLocation = System.Math.Round(data.Location.Y, 2).ToString(mem);
            propertyElement.InnerText = xLocation + ";" + yLocation;
            propertiesElementChild.AppendChild(propertyElement);
            propertyElement = FormSizeElement(xmlDoc, data.Width, data.Thickness);
            propertiesElementChild.AppendChild(propertyElement);
            workTopElement.AppendChild(propertiesElementChild);

            return workTopElement;
        }


        /// <summary>
        /// Check geometries into KitchenTemplateXMLData class.
        /// </summary>
        /// <param name="data"></param>
        /// <returns>True if there are errors</returns>
        private static bool CheckGeometries(List<KitchenTemplateObjectProperties> data)
        {
            // Returns true as soon as one WORK_BLOCK or FACE_PANEL is found; a null or empty list,
            // or a list without those types, gives false.
            if (data == null)
            {
                return false;
            }

            foreach (var objectData in data)
            {
                if (objectData.IdmObject.BaseType == IDMTypeKeys.WORK_BLOCK || objectData.IdmObject.BaseType == IDMTypeKeys.FACE_PANEL)
                {
                    return true;
                }

            }

            return false;
        }


        /// <summary>
        /// "12.5;40" gives (12.5, 40); empty text or a count other than two values gives
        /// defaultValue, while non-numeric parts throw FormatException for the caller to catch.
        /// </summary>
        private static Point2D ReadLocation(string image, Point2D defaultValue)
        {
            if (string.IsNullOrEmpty(image))
            {
                return defaultValue;
            }

            string[] values = image.Split(';');
            if (values.Length != 2)
            {
                return defaultValue;
            }

            double x = double.Parse(values[0], mem);
            double y = double.Parse(values[1], mem);

            return new Point2D(x, y);
        }

        /// <summary>
        /// Needs exactly four ';'-separated numbers: "0;0;600;0" gives a segment from (0, 0) to
        /// (600, 0) with length 600. Empty text or any other count gives null.
        /// </summary>
        private static Segment2D ReadSegment(string image)
        {
            if (string.IsNullOrEmpty(image))
            {
                return null;
            }

            string[] values = image.Split(';');
            if (values.Length != 4)
            {
                return null;
            }

            double x1 = double.Parse(values[0], mem);
            double y1 = double.Parse(values[1], mem);
            double x2 = double.Parse(values[2], mem);
            double y2 = double.Parse(values[3], mem);

            return new Segment2D(x1, y1, x2, y2);
        }

        /// <summary>
        /// Writes the form that ReadSegment expects, rounding each coordinate to two decimals, so
        /// 599.996 is written as "600".
        /// </summary>
        private static string GetBoundLocation(Segment2D segment)
        {
            if (segment == null)
                return string.Empty;
            string pointOneX = System.Math.Round(segment.P1.X, 2).ToString(mem);
            string pointOneY = System.Math.Round(segment.P1.Y, 2).ToString(mem);
            string pointTwoX = System.Math.Round(segment.P2.X, 2).ToString(mem);
            string pointTwoY = System.Math.Round(segment.P2.Y, 2).ToString(mem);
            return pointOneX + ";" + pointOneY + ";" + pointTwoX + ";" + pointTwoY;
        }

        #endregion
    }
}
