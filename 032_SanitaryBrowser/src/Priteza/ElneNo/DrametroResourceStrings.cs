/*
 * Holds the module's user-facing texts as public static string fields with English defaults, and
 * exposes one shared instance typed as the StringTranslator base. The fields are not readonly, so
 * any code can replace a value at runtime, and each reader gets the text that is current when it
 * reads. Some code copies a value only once. ModuleProperties, for example, copies THUMBNAILS into
 * its list view mode when its singleton is built, so later changes to the field do not reach that
 * copy.
 */
using System;
using Priteza.Framework.Module.Resource;
using static Priteza.Framework.Get;

namespace Priteza.ElneNo
{
    /// <summary>
    /// Derives from StringTranslator and adds no members besides the shared instance and the string
    /// fields.
    /// </summary>
    internal class DrametroResourceStrings : StringTranslator
    {
        /// <summary>
        /// Returns the single shared object. The declared type is the base class, so callers see
        /// only StringTranslator members unless they cast.
        /// </summary>
        internal static StringTranslator Instance
        {
            get { return m_instance; }
        }
        /// <summary>
        /// Static initializers run in textual order, so this instance is created before any string
        /// field below is assigned. Code that runs during its construction reads those fields as
        /// null.
        /// </summary>
        private static readonly DrametroResourceStrings m_instance = new DrametroResourceStrings();


        /// <summary>
        /// The field name is spelled LOADIND, and code refers to it by that exact name.
        /// </summary>
        public static String LOADIND_MODULE = "Loading Elneno...";
        /// <summary>
        /// PRODUCTGROUP and SERIES both default to "Series", while IDM_PRODUCTGROUP reads "Product
        /// Group". They are separate fields, so their texts can diverge once any one is reassigned.
        /// </summary>
        public static String PRODUCTGROUP = "Series";
        public static String PRODUCTLINE = "Product Line";
        public static String PRODUCT_TYPE = "Product Type";
        public static String SUB_CATEGORIES = "Sub Categories";
        public static String HIDE_PREVIEW = "Hide Preview";
        public static String SHOW_PREVIEW = "Show Preview";
        /// <summary>
        /// The dashes are part of the value, so code that tests for this entry must compare with
        /// the field rather than with a literal.
        /// </summary>
        public static String ALL_TYPES = "----ALL----";
        public static String OBJECTID = "Object ID";
        public static String CODE = "Code";
        public static String DESCRIPTION = "Description";
        public static String SHORTDBNAME = "Short DB name";
        /// <summary>
        /// THUMBNAILS, DETAILS and BOTH are view mode texts. ModuleProperties stores the chosen
        /// mode as one of these strings, so changing a value changes what a stored mode must match.
        /// </summary>
        public static String THUMBNAILS = "Thumbnails";
        public static String DETAILS = "Details";
        public static String BOTH = "Both";
        public static String OBJECT_TYPES = "Object Types";
        public static String SERIES = "Series";
        public static String IDM_PRODUCTGROUP = "Product Group";

        public static String INPUT_STRING_IS_NOT_IN_A_CORRECT_FORMAT = "Input string is not in a correct format";
        public static String PICTURES_HAVE_BEEN_GENERATED = "Pictures have been generated";
        public static String NAME_SHOULD_NOT_BE_EMPTY = "Name should not be empty";
        public static String CAN_NOT_SAVE = "Cannot save";
        public static String SET_CAN_NOT_BE_CREATED = "Sorry, Set can not be created";
        public static String TYP_BATHTUB = "BathTub";
        public static String TYP_BIDET = "Bidet";
        public static String TYP_MIRROR = "Mirror";
        public static String TYP_SHOWER = "Shower";
        public static String TYP_SHOWERDOOR = "ShowerDoor";
        public static String TYP_WASHBASIN = "WashBasin";
        public static String TYP_WC = "WC";
        public static String TYP_ARMATURE_BATHTUB = "Armature for BathTub";
        public static String TYP_ARMATURE_BIDET = "Armature for Bidet";
        public static String TYP_ARMATURE_SHOWER = "Armature for Shower";
        public static String TYP_ARMATURE_WASHBASIN = "Armature for WashBasin";
        public static String PLEASE_SELECT_THE_TYPE = "Please select the type";
        /// <summary>
        /// The trailing space, here and in IMPOSSIBLE_SAVE_DATABASE, is part of the text, so
        /// anything appended follows directly after it.
        /// </summary>
        public static String SAVE_CHANGED = "Do you want to save your changes ? ";
        public static String IMPOSSIBLE_SAVE_DATABASE = "It is impossible to save data in database ";
        public static String CAN_NOT_SAVE_FAVORITES = "Can not save Favorites";
        public static String NAME = "Name";
        public static String UPDATED = "Updated";
        public static String MANUFACTURER_ID = "Manufacturer ID";
        public static String ADDRESS = "Address";
        public static String VERSION = "Version";
        public static String OBJECTS = "Objects";
        public static String ONE_MANUFACTURER_SHOULD_BE_CHEKED_IN_THE_LIST = "One manufacturer should be checked in the list!";
        /// <summary>
        /// The leading period is part of the value, so comparisons and sorting see it as the first
        /// character.
        /// </summary>
        public static String All_BRANDS = ".All Brands";
        public static String BRAND = "Brand";
        public static String FAILED_EXPORT_PRICES = "Export prices failed.";
        public static String FAILED_EXPORT_DATA = "Export data failed.";
        public static String FAILED_IMPORT_PRICES = "Import prices failed.";
        public static String EXPORT_SANITARY_PRICES = "Export sanitary prices.";
        public static String IMPORT_SANITARY_PRICES = "Import sanitary prices.";
        public static String WRONG_PRICE = "Wrong price.";
        public static String PLEASE_SELECT_ANY_MANUFACTURER = "Please select any manufacturer";
        public static String PLEASE_SELECT_CORESPONDING_MANUFACTURER = "Please select a coresponding manufacturer";
        public static String CAN_NOT_LOAD_OBJECT = "Cannot load object.";
        public static String CAN_NOT_PASTE_OBJECT = "Cannot paste object.";
        public static String SELECTED_OBJECT = "Selected object";
        public static String OBJECT_TO_BE_PLACED = "Object to be placed";
        public static String ADD_SERIES = "Add Series ...";
        public static String ADD_OBJECT = "Add Object ...";
        public static String ADD_TO_FAVORITES = "Add to Favorites";
        public static String GET_LAST_PRICES = "Get last prices";
        public static String EXPORT_TO_FILE = "Export to file...";
        public static String IMPORT_FROM_FILE = "Import from file...";
        public static String DELETE_SERIES = "Delete Series ...";
        public static String GENERATE_PICTURES = "Generate Pictures ...";
        public static String GET_LATEST_VERSION = "Get Latest Version ...";
        public static String SYNCHRONIZE_DATABASE = "Synchronize database ...";
        public static String UNINSTALL_DATABASE = "Uninstall database";
        public static String NEW_SERIES = "New Series";
        public static String CUSTOM_OBJECTS= "Custom Objects";
        public static String HIDE_FILTERS = "Hide Filters"; 
        public static String SHOW_FILTERS = "Show Filters";
        public static String POLIGONS = "Polygons";
        public static String ALL_DATA_OF_SELECTED_SERIES_WILL_BE_LOST = "All data of the selected series will be lost";
        public static String ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST = "All data of the selected objects will be lost";
        public static String ARE_YOU_SURE = "Are you sure?";
        
        public static String DEFAULT_SERIES = "Default";
        public static String TIMESTAMP = "Time stamp";
        public static String NEWLY_ADDED = "Newly added";
        public static String GROUP_TYPE = "Group type";
        public static String POINT_LIGHT = "Point Light";
        public static String SPOT_LIGHT = "Spot Light";
        public static String GEOMETRY_LIGHT = "Geometry Light";
        public static String RECTANGULAR = "Rectangular";
        public static String OBJECT = "Object";
        public static String SCENE = "Scene";
        /// <summary>
        /// OBJECT_NAME and NAME share the text "Name" but are separate fields, so each can be
        /// changed without affecting the other.
        /// </summary>
        public static String OBJECT_NAME = "Name";
        public static String TYPE = "Type";
        /// <summary>
        /// Unlike its neighbours, this value is written in all capitals.
        /// </summary>
        public static String SIZE = "SIZE";
        public static String SIZE_INFO = "Size Info";
        public static String MOUNTING_INFO = "Mounting Info";
        public static String VARIATION = "Variation";
        public static String SIZE_VARIATION = "Size Variation";
        public static String DEEP_LINK_IS_NOT_SET_PLEASE_CHECK_SETTINGS = "Deep link is not set. Please check settings.";
        public static String SERIES_NAME_CAN_NOT_BE_EMPTY = "Series name can not be empty!";
        public static String THE_SERIES_WITH_SAME_NAME_ALREADY_EXISTS = "The series with same name already exists!";
        /// <summary>
        /// This entry and OBJECT_ID_OF_OBJECT start in lower case, unlike most entries.
        /// </summary>
        public static String ORDER_NUMBER_OF_OBJECT = "order number of object";
        public static String OBJECT_ID_OF_OBJECT = "object ID of object";
        public static String CORNER_WORCKTOP = "Corner Worktop";
        public static String SANITARY_BROWSER = "Sanitary browser";
        public static String KITCHEN_BROWSER = "Kitchen browser";
        public static String DO_YOU_REALY_WANT_TO_UNINSTALL_DB = "Do you realy want to uninstall data of the selected brand?";
        public static String MANUFACTURERS_RECOMENDATIONS = "Manufacturer's recommendation";
        public static String PERSONAL = "Personal";
    }
}
