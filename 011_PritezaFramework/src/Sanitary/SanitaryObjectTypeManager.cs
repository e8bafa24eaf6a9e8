/*
 * Builds the catalogue of sanitary object types and keeps it in one lazily created instance. Each
 * type is grouped into a subcategory and a category, and is indexed by category type, subcategory
 * type and numeric object type ID. The catalogue is rebuilt whenever the UI language changes. Each
 * rebuild reapplies per-type dimensioning flags, first from the default XML file and then from the
 * user XML file, and SaveObjectTypeDimensionProperties writes the current flags back to the user
 * file. The class also reads snapping points and pin-based snap positions from room objects, using
 * connection point types and the type's mounting type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Xml;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Framework.Sanitary
{
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so Instance is the
        /// only way to get an object.
        /// </summary>
        private static SanitaryObjectTypeManager _instance;
        /// <summary>
        /// These names are shared by CreateObjectTypeDimensionPropertiesXML and
        /// LoadTypeDimensionProperties, so renaming one stops existing AutoDimensioning files from
        /// being read back. SYMMETRIC holds the numeric SanitaryDimensioningTypes value, not a
        /// yes/no flag.
        /// </summary>
        private const string OBJECT_TYPE = "ObjectTypes";
        private const string SUBTYPE_PREFIX = "Subtype";
        private const string ID = "ID";
        private const string SYMMETRIC = "Symmetric";
        private const string ON_CEILING = "OnCeiling";
        private const string ON_FLOOR = "OnFloor";
        private const string HORIZONTAL = "Horizontal";
        private const string VERTICAL = "Vertical";
        private const string TECHNICAL_FLOOR = "TechnicalFloor";
        private const string TECHNICAL_WALL = "TechnicalWall";

        /// <summary>
        /// All three maps are cleared and refilled by RegisterTypes. Dictionary.Add throws on a
        /// duplicate key, so every category type, subcategory type and object type ID must be
        /// unique across all Create methods.
        /// </summary>
        private readonly Dictionary<SanitaryCategoryTypes, SanitaryCategory> typesByCategory = new Dictionary<SanitaryCategoryTypes, SanitaryCategory>();
        private readonly Dictionary<SanitarySubCategoryTypes, SanitarySubCategory> typesBySubCategory = new Dictionary<SanitarySubCategoryTypes, SanitarySubCategory>();
        private readonly Dictionary<uint, SanitaryObjectType> typesById = new Dictionary<uint, SanitaryObjectType>();
        private Dictionary<uint, SanitaryObjectType> loadedTypesByID = new Dictionary<uint, SanitaryObjectType>();

        /// <summary>
        /// The catalogue is built before the language handler is attached, so the first build
        /// always uses the language active when Instance is first read.
        /// </summary>
        private SanitaryObjectTypeManager()
        {
            RegisterTypes();

            // Display names come from FrameworkStrings when the types are constructed, so a
            // language change rebuilds the whole catalogue with new SanitaryObjectType instances.
            // Instances held from before the change are not the ones in MapObjectTypes afterwards.
            Get.UIManager.ChangeLanguageEvent += ChangeLanguage;
        }

        /// <summary>
        /// A full rebuild reloads the dimensioning flags from the XML files, so flag changes that
        /// were never saved are replaced by the file values.
        /// </summary>
        private void ChangeLanguage()
        {
            RegisterTypes();
        }

        /// <summary>
        /// Both lists are replaced with new instances by HideTypes on every rebuild, so references
        /// to the old lists become stale after a language change.
        /// </summary>
        public List<SanitarySubCategoryTypes> HiddenSubCategoryTypes { get; set; }
        public List<uint> HiddenObjectTypesIDs { get; set; }

        public static SanitaryObjectTypeManager Instance
        {
            get
            {
                if (_instance == null) _instance = new SanitaryObjectTypeManager();
                return _instance;
            }
        }

        private Dictionary<SanitaryCategoryTypes, SanitaryCategory> TypesByCategory
        {
            get { return typesByCategory; }
        }

        private Dictionary<SanitarySubCategoryTypes, SanitarySubCategory> TypesBySubCategory
        {
            get { return typesBySubCategory; }
        }

        /// <summary>
        /// This exposes the live dictionary, so callers that add or remove entries change the
        /// catalogue that loading and saving iterate.
        /// </summary>
        public Dictionary<uint, SanitaryObjectType> MapObjectTypes
        {
            get { return typesById; }
        }

        /// <summary>
        /// One map goes from a Drametro type ID to a single sanitary type ID; the reverse map goes
        /// from a sanitary type ID to a list, because several Drametro IDs can share one sanitary
        /// type.
        /// </summary>
        private Dictionary<uint, uint> MapDrametroTypeIDToSaniTypeID { get; set; }
        private Dictionary<uint, List<uint>> MapSanitaryTypeIDToDrametroTypeID { get; set; }

        // Hard reloading the Types
        private void RegisterTypes()
        {
            List<SanitaryCategory> categoryList = new List<SanitaryCategory>();

            categoryList.Add(CreateSanitaryObjectList());
            categoryList.Add(CreateArmatureCategory());
            categoryList.Add(CreateDecorationCategory());
            categoryList.Add(CreateHeatingCategory());
            categoryList.Add(CreateKitchenCategory());
            categoryList.Add(CreateAccessoryCategory());
            categoryList.Add(CreateStorageCategory());
            categoryList.Add(CreateFurnitureCategory());
            categoryList.Add(CreateLightsCategory());
            categoryList.Add(CreateElectricityCategory());
            categoryList.Add(CreateUndefinedCategory());

            // The maps are cleared only after every category has been built, so a Create method
            // can still read the previous maps while it runs.
            TypesByCategory.Clear();
            TypesBySubCategory.Clear();
            MapObjectTypes.Clear();

            foreach (SanitaryCategory category in categoryList)
            {
                TypesByCategory.Add(category.Type, category);

                foreach (SanitarySubCategory subType in category.SubCategories)
                {
                    TypesBySubCategory.Add(subType.Type, subType);

                    foreach (SanitaryObjectType type in subType.ObjectTypes)
                    {
                        // Object type IDs must be unique across all categories; for example,
                        // 601001 appears only once, under storage.
                        MapObjectTypes.Add(type.ObjectTypeID, type);
                    }
                }
            }

            // Defaults are applied first so that every type has flags even when no user file
            // exists. LoadUserDimensionProperties then overrides them with the user's saved
            // values.
            LoadDefaultTypeDimensionProperties();
            InitDrametroTypeMapping();
            HideTypes();
            LoadUserDimensionProperties();
        }
        /// <summary>
        /// Read and written only under UserDimensionSettingsPath. SaveObjectTypeDimensionProperties
        /// never touches the default file.
        /// </summary>
        private string UserDimensionSettingsFileName
        {
            get { return "AutoDimensioning.xml"; }
        }

        private string DefaultDimensionSettingsFileName
        {
            get { return "DefaultAutoDimensioning.xml"; }
        }


        private string UserDimensionSettingsPath
        {
            get { return Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "Sanitary"); }

        }

        /// <summary>
        /// The default file is read from Defaults\Output under the framework data path; this path
        /// is only read and never written.
        /// </summary>
        private string DefaultSaveDimensionSettingsPath => Path.Combine(Get.Framework.PritezaSettings.PritezaDataPath, "Defaults", "Output");


        /// <summary>
        /// When the user file is missing, the defaults are loaded a second time, which leaves the
        /// same result as the earlier default load in RegisterTypes.
        /// </summary>
        private void LoadUserDimensionProperties()
        {
            string userFilePath = Path.Combine(UserDimensionSettingsPath, UserDimensionSettingsFileName);

            if (File.Exists(userFilePath))
            {
                LoadTypeDimensionProperties(userFilePath);
            }
            else
            {
                LoadDefaultTypeDimensionProperties();
            }
        }

        /// <summary>
        /// Returns false if the default file is missing or cannot be parsed. When the file is
        /// missing, no flags are touched at all.
        /// </summary>
        public bool LoadDefaultTypeDimensionProperties()
        {
            string defaultFilePath = Path.Combine(DefaultSaveDimensionSettingsPath, DefaultDimensionSettingsFileName);

            return LoadTypeDimensionProperties(defaultFilePath);

        }

        /// <summary>
        /// The method checks that the file exists and returns false early if not. Otherwise it
        /// applies each listed type's flags, resets unlisted types to their defaults, and returns
        /// true. Any exception is reported and returns false, which leaves earlier types updated
        /// and skips the reset pass.
        /// </summary>
        private bool LoadTypeDimensionProperties(string path)
        {

            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }
                XmlDocument document = new XmlDocument();
                document.Load(path);
                List<uint> objectIDs = new List<uint>();
                // The first selection yields the root element. Its child elements are the per-type
                // entries, and their element names are ignored because only the ID attribute is
                // used.
                foreach (XmlElement node in document.SelectNodes("*"))
                {
                    foreach (XmlElement element in node.SelectNodes("*"))
                    {
                        // A missing ID attribute causes a null dereference, and non-numeric text
                        // throws FormatException. Both end in the catch block and abort the rest
                        // of the file.
                        uint subTypeID = uint.Parse(element.Attributes[ID].InnerText);

                        // Entries whose ID is not in the catalogue are skipped silently. Such a
                        // type is also never added to objectIDs, so it cannot be reset later.
                        if (MapObjectTypes.ContainsKey(subTypeID))
                        {
                            SanitaryObjectType objectType = MapObjectTypes[subTypeID];

                            // Symmetric, OnFloor, Horizontal and Vertical are required attributes.
                            // OnCeiling, TechnicalFloor and TechnicalWall are optional and fall
                            // back to the type's own defaults when absent.
                            uint temp = uint.Parse(element.Attributes[SYMMETRIC].InnerText);
                            objectType.DimensioningType = (SanitaryDimensioningTypes)temp;

                            // Only the text "1" gives true; any other number such as "0" or "2"
                            // gives false. The fallback reads EnabledDimensioningOnCeiling, which
                            // is a different property from the one being set.
                            XmlAttribute xmlAttribute = element.GetAttributeNode(ON_CEILING);
                            if (xmlAttribute != null)
                            {
                                temp = uint.Parse(xmlAttribute.InnerText);
                                objectType.EnabledDimensionsOnCeiling = temp == 1;
                            }
                            else
                            {
                                objectType.EnabledDimensionsOnCeiling = objectType.EnabledDimensioningOnCeiling;
                            }
                            temp = uint.Parse(element.Attributes[ON_FLOOR].InnerText);
                            objectType.EnabledDimensionsOnFloor = temp == 1;
                            temp = uint.Parse(element.Attributes[HORIZONTAL].InnerText);
                            objectType.EnabledHorizontalDimensions = temp == 1;
                            temp = uint.Parse(element.Attributes[VERTICAL].InnerText);
                            objectType.EnabledVerticalDimensions = temp == 1;

                            // Both technical flags fall back to the same
                            // EnabledTechnicalDimensioning value when their attribute is missing.
                            xmlAttribute = element.GetAttributeNode(TECHNICAL_FLOOR);
                            if (xmlAttribute != null)
                            {
                                temp = uint.Parse(xmlAttribute.InnerText);
                                objectType.EnabledTechnicalFloorDimensions = temp == 1;
                            }
                            else
                            {
                                objectType.EnabledTechnicalFloorDimensions = objectType.EnabledTechnicalDimensioning;
                            }

                            xmlAttribute = element.GetAttributeNode(TECHNICAL_WALL);
                            if (xmlAttribute != null)
                            {
                                temp = uint.Parse(xmlAttribute.InnerText);
                                objectType.EnabledTechnicalWallDimensions = temp == 1;
                            }
                            else
                            {
                                objectType.EnabledTechnicalWallDimensions = objectType.EnabledTechnicalDimensioning;
                            }

                            // This records which types the file configured, so the pass below can
                            // restore defaults only for types the file does not mention.
                            objectIDs.Add(objectType.ObjectTypeID);
                        }
                    }

                }

                // Types absent from the file get SetDefaultDimensioning. For example, a file
                // listing only 304001 resets every other type, so loading is never cumulative with
                // earlier loads.
                foreach (KeyValuePair<uint, SanitaryObjectType> pair in MapObjectTypes)
                {
                    if (!objectIDs.Contains(pair.Key))
                    {
                        pair.Value.SetDefaultDimensioning();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure midway leaves the types already processed with file values and the
                // rest with whatever they had before.
                ErrorManager.Report("TypeSelectionList::LoadObjectTypes", "Error loading object types", e, "", true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every catalogued type, including hidden ones, with all seven attributes. A saved
        /// file therefore never relies on the optional-attribute fallbacks when it is read back.
        /// </summary>
        private XmlDocument CreateObjectTypeDimensionPropertiesXML()
        {
            XmlDocument document = new XmlDocument();
            XmlElement rootnode = document.CreateElement(OBJECT_TYPE);

            foreach (KeyValuePair<uint, SanitaryObjectType> pair in MapObjectTypes)
            {
                // For example, ID 304001 becomes element Subtype304001 with ID="304001". The
                // element name is for readability only, because the reader matches on the ID
                // attribute.
                XmlElement objectType = document.CreateElement(SUBTYPE_PREFIX + pair.Key);

                XmlAttribute type = document.CreateAttribute(ID);
                type.InnerText = pair.Key.ToString(CultureInfo.InvariantCulture);
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(SYMMETRIC);
                // The enum is written as its integer, matching the uint.Parse cast back to
                // SanitaryDimensioningTypes in the reader.
                type.InnerText = ((int)pair.Value.DimensioningType).ToString();
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(ON_CEILING);
                // Booleans are written as "1" or "0", which are the only values the reader maps to
                // true and false.
                type.InnerText = pair.Value.EnabledDimensionsOnCeiling ? "1" : "0";
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(ON_FLOOR);
                type.InnerText = pair.Value.EnabledDimensionsOnFloor ? "1" : "0";
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(HORIZONTAL);
                type.InnerText = pair.Value.EnabledHorizontalDimensions ? "1" : "0";
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(VERTICAL);
                type.InnerText = pair.Value.EnabledVerticalDimensions ? "1" : "0";
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(TECHNICAL_FLOOR);
                type.InnerText = pair.Value.EnabledTechnicalFloorDimensions ? "1" : "0";
                objectType.Attributes.Append(type);

                type = document.CreateAttribute(TECHNICAL_WALL);
                type.InnerText = pair.Value.EnabledTechnicalWallDimensions ? "1" : "0";
                objectType.Attributes.Append(type);

                rootnode.AppendChild(objectType);
            }

            document.AppendChild(rootnode);

            return document;
        }

        /// <summary>
        /// The XML is built before the try block, so only directory creation and file writing are
        /// guarded here.
        /// </summary>
        public void SaveObjectTypeDimensionProperties()
        {
            XmlDocument document = CreateObjectTypeDimensionPropertiesXML();

            try
            {
                string path = UserDimensionSettingsPath;

                // The Sanitary subfolder is created on the first save, because
                // LoadUserDimensionProperties treats a missing file as "use defaults".
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                document.Save(Path.Combine(path, UserDimensionSettingsFileName));
            }
            catch (XmlException e)
            {
                // Only XmlException is wrapped as IOException; file-system exceptions from
                // creating the directory or saving the file propagate unchanged.
                throw new IOException("Could not save details as xml document", e);
            }
        }

        /// <summary>
        /// True exactly when GetSnappingPoint finds a SnappingPoint connection, since every other
        /// path there returns NaN.
        /// </summary>
        public bool HasSnappingPoint(RoomObject roomObject)
        {
            return !GetSnappingPoint(roomObject).IsNaN();
        }

        /// <summary>
        /// Returns the location of the first SnappingPoint connection in list order. It returns
        /// Point3D.NaN for a null room object, a null sanitary object, a null connection list, or
        /// no matching point.
        /// </summary>
        public Point3D GetSnappingPoint(RoomObject roomObject)
        {
            if (roomObject == null)
                return Point3D.NaN;

            if (roomObject.SanitaryObject == null)
                return Point3D.NaN;

            if (roomObject.SanitaryObject.SanitaryConnectionPoints != null)
            {
                foreach (SanitaryConnectionPoint connectionPoint in roomObject.SanitaryObject.SanitaryConnectionPoints)
                {
                    if (connectionPoint.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.SnappingPoint)
                        return connectionPoint.Location;
                }
            }

            return Point3D.NaN;
        }

        /// <summary>
        /// Returns null, not an empty list, when the room object or its sanitary object is null. An
        /// empty list means there are no matching connection points.
        /// </summary>
        public List<(Point3D,bool)> GetSnappingPoints(RoomObject roomObject)
        {
            if (roomObject == null)
                return null;

            if (roomObject.SanitaryObject == null)
                return null;

            List<(Point3D,bool)> ret = new List<(Point3D,bool)> ();

            if (roomObject.SanitaryObject.SanitaryConnectionPoints != null)
            {
                foreach (SanitaryConnectionPoint connectionPoint in roomObject.SanitaryObject.SanitaryConnectionPoints)
                {
                    // Snapping and shower-glass points are inserted at the front and technical
                    // wall points are appended. For example, the order [snap A, technical B, glass
                    // C] becomes [(C,true),(A,false),(B,true)]. The flag is false only for
                    // snapping points, and other connection types are left out.
                    if (connectionPoint.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.SnappingPoint)
                        ret.Insert(0, (connectionPoint.Location, false));
                    else 
                    if (connectionPoint.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.WallConnectionShowerGlass)
                        ret.Insert(0, (connectionPoint.Location, true));
                    else 
                    if (connectionPoint.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.WallConnectionTechnicalVertical ||
                        connectionPoint.ConnectionType == Priteza.Datamodel.Sani.ConnectionPointTypes.WallConnectionTechnicalHorizontal)
                        ret.Add((connectionPoint.Location, true));
                }
            }

            return ret;
        }

        /// <summary>
        /// The 3D snapping point is projected onto X and Y. Without one, a wall-mounted object with
        /// a pin yields the pin's X with Y set to 0; otherwise the result is Point2D.NaN.
        /// </summary>
        public Point2D GetSnapPoint(RoomObject roomObject, SanitaryObjectType objectType)
        {
            Point3D point3D = GetSnappingPoint(roomObject);
            if (!point3D.IsNaN())
                return new Point2D(point3D.X, point3D.Y);

            if (HasPinForFaceSnapping(roomObject, objectType))
                return new Point2D(roomObject.Pin.Location.X, 0);

            return Point2D.NaN;
        }

        /// <summary>
        /// Needs both a pin and a sanitary object on the room object. A null objectType is resolved
        /// from the sanitary object, and only MountingTypes.Wall returns true.
        /// </summary>
        public bool HasPinForFaceSnapping(RoomObject roomObject, SanitaryObjectType objectType)
        {
            if (roomObject?.Pin != null && roomObject.SanitaryObject != null)
            {
                if (objectType == null)
                    objectType = GetObjectType(roomObject.SanitaryObject);

                if (objectType == null)
                    return false;

                if (objectType.MountingType == MountingTypes.Wall)
                    return true;
            }

            return false;
        }

        public bool HasPinForFaceSnapping(RoomObject roomObject)
        {
            return HasPinForFaceSnapping(roomObject, null);
        }
        #region Do Noth Appear in Library Types





        /// <summary>
        /// These lists are rebuilt on every catalogue rebuild. The hidden types stay in
        /// MapObjectTypes, so they are still loaded and saved and can still be looked up by ID.
        /// </summary>
        private void HideTypes()
        {
            HiddenSubCategoryTypes = new List<SanitarySubCategoryTypes>();
            HiddenObjectTypesIDs = new List<uint>();
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.Absorber);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.Ventilation);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.OutdoorUnknown);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.OutdoorLounger);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.OutdoorTableSeat);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.OutdoorTable);
            HiddenSubCategoryTypes.Add(SanitarySubCategoryTypes.Unknown);

            // 1000000 is the ID given to UnknownType in CreateUndefinedCategory, and 601001 is the
            // first type built in CreateStorageCategory.
            HiddenObjectTypesIDs.Add(1000000); // Unknown
            HiddenObjectTypesIDs.Add(601001); // WaterTank
            HiddenObjectTypesIDs.Add(2001);
            HiddenObjectTypesIDs.Add(3002);
            HiddenObjectTypesIDs.Add(1000);

            HiddenObjectTypesIDs.Add(103001);
            HiddenObjectTypesIDs.Add(200001);
            HiddenObjectTypesIDs.Add(300000);
            HiddenObjectTypesIDs.Add(305004);
            HiddenObjectTypesIDs.Add(306001);
            HiddenObjectTypesIDs.Add(401002);
            HiddenObjectTypesIDs.Add(402001);
            HiddenObjectTypesIDs.Add(402002);
            HiddenObjectTypesIDs.Add(501002);
            HiddenObjectTypesIDs.Add(502007);
            HiddenObjectTypesIDs.Add(503005);
            HiddenObjectTypesIDs.Add(503006);
            HiddenObjectTypesIDs.Add(503008);
            HiddenObjectTypesIDs.Add(504001);
            HiddenObjectTypesIDs.Add(504002);
            HiddenObjectTypesIDs.Add(504004);
            HiddenObjectTypesIDs.Add(504005);
            HiddenObjectTypesIDs.Add(504006);
            HiddenObjectTypesIDs.Add(504007);
            HiddenObjectTypesIDs.Add(504008);
            HiddenObjectTypesIDs.Add(506001);
            HiddenObjectTypesIDs.Add(506002);
            HiddenObjectTypesIDs.Add(506005);
            HiddenObjectTypesIDs.Add(507007);
            HiddenObjectTypesIDs.Add(507008);
            HiddenObjectTypesIDs.Add(508003);
            HiddenObjectTypesIDs.Add(509001);
        }
        #endregion

        #region Types
        /// <summary>
        /// Assigned inside CreateUndefinedCategory, so it points to a new instance after each
        /// rebuild.
        /// </summary>
        public SanitaryObjectType UnknownType { get; private set; }
        #endregion

        #region Undefined

        /// <summary>
        /// Builds the fallback category that holds the single unknown type. The subcategory's type
        /// list is filled after the subcategory is constructed.
        /// </summary>
        private SanitaryCategory CreateUndefinedCategory()
        {
            List<SanitarySubCategory> undefinedSubtype = new List<SanitarySubCategory>();
            // The category name is a fixed string rather than a FrameworkStrings entry, so it does
            // not change with the language.
            SanitaryCategory undefinedCategory = new SanitaryCategory(SanitaryCategoryTypes.Undefined, "Undefined", undefinedSubtype);
            List<SanitaryObjectType> unknownTypes = new List<SanitaryObjectType>();
            SanitarySubCategory unknownSubCategory = new SanitarySubCategory(SanitarySubCategoryTypes.Unknown, FrameworkStrings.UNKNOWN, undefinedCategory,
                unknownTypes, SizeFormats.LargeLetter);
            undefinedSubtype.Add(unknownSubCategory);
            // The subcategory is passed in as the owner, and the new type is added to the same
            // list instance that the subcategory received.
            UnknownType = new SanitaryObjectType(1000000, FrameworkStrings.UNKNOWN, unknownSubCategory, MountingTypes.Unknown);
            unknownTypes.Add(UnknownType);
            return undefinedCategory;
        }
        #endregion

        #region Lights

        private SanitaryCategory CreateLightsCategory()
        {
            List<SanitarySubCategory> LightsList = new List<SanitarySubCategory>();
            // AsReadOnly wraps the list without copying it, so subcategories added to LightsList
            // after this line are visible through the wrapper.
            SanitaryCategory lights = new SanitaryCategory(SanitaryCategoryTypes.Lights, FrameworkStrings.LIGHTS, LightsList.AsReadOnly());
            SanitarySubCategory category = null;
            List<SanitaryObjectType> lightsTypeList = new List<SanitaryObjectType>();

            LightsList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Lights, FrameworkStrings.LIGHTS, lights, lightsTypeList.AsReadOnly(), SizeFormats.LargeLetter));
            // This picks up the subcategory just added, so each following type is created with it
            // as owner; every light type here shares the Lights subcategory.
            category = LightsList[LightsList.Count - 1];
            lightsTypeList.Add(new SanitaryObjectType(304001, FrameworkStrings.LIGHT_ELEMENT, category, MountingTypes.Wall));
            lightsTypeList.Add(new SanitaryObjectType(304002, FrameworkStrings.LIGHT_CEILING_MOUNTED, category, MountingTypes.Ceiling));
            lightsTypeList.Add(new SanitaryObjectType(304003, FrameworkStrings.MIRROR_TOP, category, MountingTypes.RoomIndependent));
            lightsTypeList.Add(new SanitaryObjectType(304004, FrameworkStrings.MIRROR_SIDE, category, MountingTypes.Wall));
            lightsTypeList.Add(new SanitaryObjectType(304005, FrameworkStrings.WALL_LAMP, category, MountingTypes.Wall));
            lightsTypeList.Add(new SanitaryObjectType(304006, FrameworkStrings.CEILING_LAMP, category, MountingTypes.Ceiling));
            lightsTypeList.Add(new SanitaryObjectType(304007, FrameworkStrings.PICTURE_LAMP, category, MountingTypes.Wall));
            lightsTypeList.Add(new SanitaryObjectType(304008, FrameworkStrings.FLOOR_STANDING_LAMP, category, MountingTypes.Floor));
            lightsTypeList.Add(new SanitaryObjectType(304009, FrameworkStrings.TABLE_STANDING_LAMP, category, MountingTypes.RoomIndependent));
            lightsTypeList.Add(new SanitaryObjectType(304010, FrameworkStrings.PENDANT_CHANDELIER, category, MountingTypes.Ceiling));
            lightsTypeList.Add(new SanitaryObjectType(304011, FrameworkStrings.RECESSED_LIGHTNING, category, MountingTypes.Ceiling));
            lightsTypeList.Add(new SanitaryObjectType(304012, FrameworkStrings.EXTERIOR_AND_GARDEN_LIGHTS, category, MountingTypes.Floor));
            lightsTypeList.Add(new SanitaryObjectType(304013, FrameworkStrings.MIRROR_LAMP, category, MountingTypes.Wall));

            return lights;
        }
        #endregion

        #region Storage

        /// <summary>
        /// Builds the storage category with one WaterTank subcategory. Both of its types are
        /// suspended-mounted.
        /// </summary>
        private SanitaryCategory CreateStorageCategory()
        {
            List<SanitarySubCategory> storageList = new List<SanitarySubCategory>();
            SanitaryCategory storage = new SanitaryCategory(SanitaryCategoryTypes.Storage, FrameworkStrings.STORAGE, storageList.AsReadOnly());
            SanitarySubCategory category = null;
            List<SanitaryObjectType> storageTypeList = new List<SanitaryObjectType>();

            // The type list is wrapped read-only before it is filled, so the two types added below
            // are visible through the subcategory's view of the list.
            storageList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.WaterTank, FrameworkStrings.WATER_TANK, storage, storageTypeList.AsReadOnly(), SizeFormats.LargeLetter));
            category = storageList[storageList.Count - 1];
            storageTypeList.Add(new SanitaryObjectType(601001, FrameworkStrings.WATER_TANK, category, MountingTypes.Suspended));
            storageTypeList.Add(new SanitaryObjectType(601002, FrameworkStrings.HOT_WATER_STORAGE, category, MountingTypes.Suspended));

            return storage;
        }
        #endregion
    }
}
