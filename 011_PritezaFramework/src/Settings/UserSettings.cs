/*
 * Declares string keys for per-user preferences, and beside most of them the default values. The
 * preferences run from language, measurement system and logo through wall, door, window, hollow
 * and mural sizes, tiling, rendering, watermark and plan output, down to dimension and label
 * colors. The class body holds compile-time constants plus four instance fields: an archive node,
 * an activation-code object, an edition string and a Boolean. Most preferences come as a pair, a
 * key constant and a matching _DEFAULT, _DEFAULT_VALUE or _DFAULT constant, and many metric
 * lengths have a twin key whose string ends in _I. Defaults come in mixed types: mostly strings
 * such as "true" or "200", but also bool, int, float, double and enum constants. So whatever reads
 * a stored value has to bring it to the type of its own default.
 */
using System;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Datamodel;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Settings
{
    public partial class UserSettings
    {
        /// <summary>
        /// Public name of the archive node that holds the user preferences. As a public const, its
        /// string is compiled into every assembly that references it, so a change to the literal
        /// takes effect there only after those assemblies are rebuilt.
        /// </summary>
        public const string USER_NODE_NAME = "user-settings";
        /// <summary>
        /// Root archive node of the user configuration. Being a reference-type field, it stays null
        /// until something assigns it, so any read that can happen before that must handle null.
        /// </summary>
        private Priteza.Framework.Archive.ArchiveNode userConfigurationRootNode;
        private ActivationCodes activationCodes;
        /// <summary>
        /// Message text, not a key, for the case where the current user's settings cannot be found
        /// by the value stored under KEY_USER_ID.
        /// </summary>
        private const string ERROR_CNST_CNNOT_GET_CURRENT_USER_SETTINGS = "Cannot get current user settings by user-id.";

        /// <summary>
        /// The default user id uses an underscore ("default_user"), while the user-id key uses a
        /// hyphen. The literal strings, not the constant names, are the values handed around, so
        /// renaming an identifier is harmless, but editing a literal yields a different name.
        /// </summary>
        public const string KEY_DEFAULT_USER_ID = "default_user";
        public const string KEY_USER_ID = "user-id";

        //constants for user setting descriptors
        private const string PROPERTY_CFG_CURRENT_FOLDER_PATH = "current-folder-path";
        /// <summary>
        /// Despite its PROPERTY_ prefix, this holds a value ("English") rather than a key name. The
        /// key for the current language is PROPERTY_CFG_LANGUAGE, declared just below.
        /// </summary>
        private const string PROPERTY_CFG_DEFAULT_LANGUAGE = "English";

        /// <summary>
        /// ExportProperty is a custom attribute placed on selected private key constants here and
        /// further down. Because it sits on the field, reflection over this type's fields can tell
        /// marked keys from unmarked ones such as current-folder-path above.
        /// </summary>
        [ExportProperty]
        private const string PROPERTY_CFG_LANGUAGE = "current-language";
        /// <summary>
        /// Key for the user data folder. Unlike the language key, it carries no attribute and has
        /// no default constant in this class.
        /// </summary>
        private const string PROPERTY_CFG_USERDATA_FOLDER = "userdata-folder";

        /// <summary>
        /// Key for the active measurement system, marked for export. It has no default constant in
        /// this class.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_MEASUREMENT_SYSTEM = "current-measurement-system";

        //Configure Sanibrowser feet/inch display options
        private const string KEY_CFG_IMPERIAL_CURRENT_DISPLAY_FOOT_AND_IN = "current-Unit";
        /// <summary>
        /// The foot-and-inch display default and the foot-zeroes default are both the string
        /// "false", not bool constants. A reader converts them, for example bool.Parse("false")
        /// gives false.
        /// </summary>
        private const string KEY_CFG_IMPERIAL_DEFAULT_DISPLAY_FOOT_AND_IN = "false";

        private const string KEY_CFG_IMPERIAL_FOOT_DISPLAY_ZEROS = "key-display-imperial-foot-zeroes";
        private const string KEY_CFG_IMPERIAL_DEFAULT_DISPLAY_FOOT_ZEROS = "false";

        /// <summary>
        /// Key for inch zeroes. Unlike the foot-zeroes key just above, it has no default constant
        /// beside it.
        /// </summary>
        private const string KEY_CFG_IMPERIAL_INCH_DISPLAY_ZEROS = "key-display-imperial-inch-zeroes";

        // Currency setting for Webshop price display
        [ExportProperty]
        private const string KEY_CFG_CURRENCY = "current-currency";

        /// <summary>
        /// A value string, "NoLogo", rather than a key name. It sits next to the current-logo key
        /// that follows.
        /// </summary>
        private const string PROPERTY_CFG_CURRENT_USER_LOGO_NO_LOGO = "NoLogo";

        [ExportProperty]
        private const string PROPERTY_CFG_CURRENT_USER_LOGO = "current-logo";
        /// <summary>
        /// A folder name, "Ambients", not a preference key, even though its name starts with
        /// PROPERTY_.
        /// </summary>
        private const string PROPERTY_LIVING_WALL_MOODS_DIR_NAME = "Ambients";

        /// <summary>
        /// From this key down to the profile URL, each key is paired with a _DEFAULT_VALUE
        /// constant, and all six of those hold an empty string.
        /// </summary>
        private const string PROPERTY_CFG_LIVINGWALL_PICTURE = "picture-on-livingwall-from-tilebrowser";
        private const string PROPERTY_CFG_LIVINGWALL_PICTURE_DEFAULT_VALUE = "";
        private const string PROPERTY_CFG_USER_ADDRESS = "current-address";
        private const string PROPERTY_CFG_USER_ADDRESS_DEFAULT_VALUE = "";
        private const string CURRENT_USER_NAME_CFG_KEY = "current-name";
        private const string CURRENT_USER_NAME_CFG_DEFAULT_VALUE = "";
        private const string PROPERTY_CFG_USER_COMPANY = "current-company";
        private const string PROPERTY_CFG_USER_COMPANY_DEFAULT_VALUE = "";
        private const string PROPERTY_CFG_USER_AVATAR_URL = "user-avatar-url";
        private const string PROPERTY_CFG_USER_AVATAR_URL_DEFAULT_VALUE = "";
        private const string PROPERTY_CFG_USER_PROFILE_URL = "user-profile-url";
        private const string PROPERTY_CFG_USER_PROFILE_URL_DEFAULT_VALUE = "";
        /// <summary>
        /// The user e-mail key, unlike the six keys above it, has no default constant beside it.
        /// </summary>
        private const string KEY_CFG_USER_EMAIL = "current-user-email";

        /// <summary>
        /// Public key for the current customer ID. Its literal mixes hyphen and capital letters
        /// ("current-customerID"), so any code that builds or compares it by hand must match that
        /// spelling exactly.
        /// </summary>
        public const string KEY_CURRENT_CUSTOMER_ID = "current-customerID";

        //user's UI look and feel settings:
        [ExportProperty]
        private const string KEY_CFG_CURRENT_SKIN = "current-skin";

        #region menu buttons

        /// <summary>
        /// Marked key for the order and visibility of menu buttons. Its default value is a list of
        /// name,flag pairs: entries are separated by the char constant below, and the comma inside
        /// each entry has no constant of its own.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_MENU_BUTTONS_ORDER = "MenuButtonsOrder";
        /// <summary>
        /// Entry separator for the menu list. The default string below contains it 13 times, which
        /// gives 14 entries.
        /// </summary>
        private const char KEY_CFG_MENU_BUTTONS_ORDER_SEPARATOR = ';';
        /// <summary>
        /// Worked example: splitting this default on ';' gives 14 entries, the first "New,True".
        /// Splitting that on ',' gives "New" and "True", and bool.Parse accepts the capitalised
        /// "True". Seven flags are True and seven are False; from Message onward, Update is the one
        /// True flag.
        /// </summary>
        private const string MENU_BUTTONS_ORDER_AND_VISIBILITY_DEFAULT_VALUE = "New,True;Open,True;Save,True;Undo,True;Redo,True;PriteZa360,True;Message,False;Update,True;Variations,False;ViMotion,False;SavePicture,False;SavePanorama,False;PhotoTuning,False;PhotoTuningFast,False";

        #endregion menu buttons

        /// <summary>
        /// Marked key for the active UI color. Its default is a three-part comma-and-space list.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_LOOK_AND_FEEL_ACTIVE_COLOR = "ActiveColor";
        /// <summary>
        /// Splitting "235, 93, 11" on ',' gives "235", " 93" and " 11". int.Parse accepts the
        /// leading spaces, so no trimming is needed to get 235, 93 and 11.
        /// </summary>
        private const string KEY_CFG_LOOK_AND_FEEL_ACTIVE_COLOR_DEFAULT_VALUE = "235, 93, 11";
        /// <summary>
        /// Edition string held by the instance; it is null until assigned. The name it pairs with,
        /// USER_PROPERTY_CURRENT_EDITION, is the next constant.
        /// </summary>
        private string currentEdition;
        private const string USER_PROPERTY_CURRENT_EDITION = "current-edition";

        /// <summary>
        /// Marked key for quality, with no default constant in this class.
        /// </summary>
        [ExportProperty]
        private const string PROPERTY_CFG_QUALITY = "current-quality";
        /// <summary>
        /// Default "true" for the geometry-saving key declared right after it. Here the default
        /// comes before its key, the reverse of most pairs in this class.
        /// </summary>
        private const string KEY_CFG_PROJECT_SAVE_GEOMETRY_WITH_PROJECT_DEFAULT = "true";

        [ExportProperty]
        private const string KEY_CFG_PROJECT_SAVE_GEOMETRY_WITH_PROJECT = "save-geometry-with-project";
        /// <summary>
        /// Despite its KEY_ prefix, this constant holds the default value "true". The actual key
        /// for saving tile textures is PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT below,
        /// which uses the PROPERTY_ prefix instead.
        /// </summary>
        private const string KEY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT = "true";

        [ExportProperty]
        private const string PROPERTY_CFG_PROJECT_SAVE_TILE_TEXTURES_WITH_PROJECT = "save-tile-textures-with-project";
        /// <summary>
        /// Media saving defaults to "false" and variation saving to "true". In both pairs the
        /// default is declared before its key.
        /// </summary>
        private const string KEY_CFG_PROJECT_SAVE_MEDIA_WITH_PROJECT_DEFAULT = "false";
        private const string KEY_CFG_PROJECT_SAVE_MEDIA_WITH_PROJECT = "save-media-with-project";
        private const string KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT_DEFAULT = "true";
        private const string KEY_CFG_PROJECT_SAVE_VARIATIONS_WITH_PROJECT = "save-variations-with-project";
        private const string KEY_CFG_PROJECT_SAVE_WITH_PROJECT_DEFAULT = "true";

        //welcome screen (Banner)
        [ExportProperty]
        private const string KEY_CFG_SHOW_WELCOME_SCREEN = "show-welcome-screen";
        /// <summary>
        /// The welcome-screen default is the string "false", to be converted like the other string
        /// flags.
        /// </summary>
        private const string KEY_CFG_SHOW_WELCOME_SCREEN_DEFAULT = "false";
        //end banner

        [ExportProperty]
        private const string KEY_CFG_HIDE_WALLS_DURING_ANIMATION = "hide-walls-during-animation";
        /// <summary>
        /// The default for hiding walls during animation is the string "false".
        /// </summary>
        private const string KEY_CFG_HIDE_WALLS_DURING_ANIMATION_DEFAULT = "false";
        //show xiLand platform in 3D View
        private const string KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D = "show-land-area-platform-old";
        private const string KEY_CFG_SHOW_CURRENT_LAND_AREA_PLATFORM_IN_VIEW_3D_DEFAULT = "true";
        //recover time
        [ExportProperty]
        private const string KEY_CFG_RECOVER_INFO = "recover-info";
        /// <summary>
        /// Both recovery counts are stored as strings: int.Parse("10") gives the number of last
        /// projects and int.Parse("7") the number of days. The time-period flag that follows has a
        /// typed bool default of true, so it needs no string conversion.
        /// </summary>
        private const string KEY_CFG_COUNT_LAST_RECOVER_PROJECTS = "CountLastRecoverProjects";
        private const string KEY_CFG_COUNT_LAST_RECOVER_PROJECTS_DEFAULT = "10";
        private const string KEY_CFG_COUNT_DAYS_RECOVER_PROJECTS = "CountDaysRecoverProjects";
        private const string KEY_CFG_COUNT_DAYS_RECOVER_PROJECTS_DEFAULT = "7";
        private const string KEY_CFG_USE_TIME_PERIOD_FOR_AUTO_RECOVERY = "UseTimePeriodForAutoRecovery";
        private const Boolean KEY_CFG_USE_TIME_PERIOD_FOR_AUTO_RECOVERY_DEFAULT = true;
        //(future) show tooltips
        [ExportProperty]
        private const string KEY_CFG_SHOW_TOOLTIPS = "show-tooltips";
        private const string KEY_CFG_SHOW_TOOLTIPS_DEFAULT = "5"; //seconds
        //zoom to object in current viewpoint
        private const string KEY_CFG_ZOOM_TO_SELECTED_OBJECT_WITHOUT_CHANGE_ANGLE = "zoom-to-selected-object-without-change-angle";
        /// <summary>
        /// Zooming without changing the angle defaults to the bool false, not a string.
        /// </summary>
        private const Boolean KEY_CFG_ZOOM_TO_SELECTED_OBJECT_WITHOUT_CHANGE_ANGLE_DEFAULT = false;
        //object will be zoomed from region allows zooming if the object partly seen on the screen
        //must be true after release
        private const string KEY_CFG_ZOOM_PART_OF_REGION = "zoom-part-of-region";
        private const Boolean KEY_CFG_ZOOM_PART_OF_REGION_ON_DEFAULT = true;// must be true after release
        private const Boolean KEY_CFG_ZOOM_PART_OF_REGION_OFF_DEFAULT = false; // must be false for debug test
        /// <summary>
        /// One key with three defaults: ON is true, OFF is false, and DEFAULT is true. DEFAULT has
        /// its own literal and is not derived from ON, so to change the effective default you edit
        /// DEFAULT; editing ON alone leaves it unchanged.
        /// </summary>
        private const Boolean KEY_CFG_ZOOM_PART_OF_REGION_DEFAULT = true;

        /// <summary>
        /// Marked key for the recover time, with no default constant in this class.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_RECOVER_TIME = "recover-time";

        /// <summary>
        /// Boolean field that is false until assigned. It sits next to the keys for hiding walls
        /// that have associated objects or murals, but no constant in this class refers to it.
        /// </summary>
        private Boolean hideAssociatedObjectWallCB;
        private const string PROPERTY_CFG_HIDE_WALL_WITH_ASSOCIATE_OBJECTS = "hide-wall-with-associate-objects";
        private const string PROPERTY_CFG_HIDE_WALL_WITH_ASSOCIATE_MURALS = "hide-wall-with-associate-murals";

        // Keys written only into the defaults of a new profile (GenerateDefaultNode).
        private const string KEY_CURRENT_IMAGE_LANGUAGE = "current-image-language";
        /// <summary>
        /// The search-engine default is an empty string. The neighbouring keys down to the logo
        /// rows have no default constant, apart from the tile surface type ("") and the
        /// selected-tile flag ("false").
        /// </summary>
        private const string KEY_CURRENT_SEARCH_ENGINE = "current-search-engine";
        private const string KEY_DEFAULT_CURRENT_SEARCH_ENGINE = "";
        private const string KEY_SEARCH_ENGINE_NATURAL_SIZES = "search-engine-natural-sizes";
        private const string KEY_HOME_COUNTRY = "home-country";
        private const string KEY_CURRENT_WEB_LINK = "current-web-link";
        private const string KEY_DEFAULT_DOORTOPWINDOW_HEIGHT = "doorTopWindowHeight";
        private const string KEY_NUM_REFRESHMENTS_3D = "num-refreshments-3d";
        private const string KEY_RENDER_REALTIME_SHADOWS = "render-realtime-shadows";
        private const string KEY_TILE_SURFACE_TYPE_TO_SHOW = "tile-surface-type-to-show";
        private const string KEY_DEFAULT_TILE_SURFACE_TYPE_TO_SHOW = "";
        private const string KEY_FLAG_SELECTED_TILES = "flag-selected-tiles";
        private const string KEY_DEFAULT_FLAG_SELECTED_TILES = "false";
        private const string KEY_TILE_SIZE_IN_TILELIST = "tile-size-in-tilelist";
        private const string KEY_LOGO_DRAWING_MODE = "logo-drawing-mode";
        private const string KEY_DRAW_LOGO_ROWS = "DrawLogoRows";

        /// <summary>
        /// Public tag names ("id", "module", "descriptor") rather than preference keys. Like the
        /// other public consts, their literals are compiled into referencing assemblies.
        /// </summary>
        public const string KEY_PROPERTY_TAG = "id";
        public const string KEY_MODULE_TAG = "module";
        public const String KEY_MODULE_DESCRIPTOR = "descriptor";

        //user setting descriptors
        [ExportProperty]
        private const string KEY_CFG_WALL_HEIGHT = "wallHeight";

        /// <summary>
        /// Each metric length key has a twin whose constant name ends in _IMPERIAL and whose string
        /// ends in _I, for example "wallHeight" and "wallHeight_I". They are separate entries, so
        /// writing one never changes the other.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_WALL_HEIGHT_IMPERIAL = "wallHeight_I";

        [ExportProperty]
        private const string KEY_CFG_WALL_THICKNESS = "wallThickness";

        [ExportProperty]
        private const string KEY_CFG_WALL_THICKNESS_IMPERIAL = "wallThickness_I";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_SILL_ENABLED = "doorSillEnabled";

        /// <summary>
        /// The door top-window flag has a string default, "false", declared just after its key.
        /// </summary>
        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_TOPWINDOW_ENABLED = "doorTopWindowEnabled";
        private const string PROPERTY_CFG_DOOR_TOPWINDOW_DEFAULT = "false";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_HEIGHT = "doorHeight";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_HEIGHT_IMPERIAL = "doorHeight_I";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_WIDTH = "doorWidth";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_WIDTH_IMPERIAL = "doorWidth_I";

        /// <summary>
        /// Door mounting height defaults to "0" for both the metric key and its _I twin. Among the
        /// twins in this class that both have defaults, this is the single pair where the two
        /// values are equal.
        /// </summary>
        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_MOUNTINGHEIGHT = "doorMountingHeight";
        private const string PROPERTY_CFG_DOOR_MOUNTINGHEIGHT_DEFAULT = "0";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_MOUNTINGHEIGHT_IMPERIAL = "doorMountingHeight_I";
        private const string PROPERTY_CFG_DOOR_MOUNTINGHEIGHT_IMPERIAL_DEFAULT = "0";

        [ExportProperty]
        private const string PROPERTY_CFG_DOOR_OPENINGDIRECTION = "doorOpeningDirection";
        /// <summary>
        /// Opening direction is stored as a flag string, with the default "false".
        /// </summary>
        private const string PROPERTY_CFG_DOOR_OPENINGDIRECTION_DEFAULT = "false";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_HEIGHT = "windowHeight";
        /// <summary>
        /// Window height defaults to "1000" and its imperial twin to "1016". These are separate
        /// literals and nothing computes one from the other, so editing one leaves the other as it
        /// is.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_HEIGHT_DEFAULT = "1000";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_HEIGHT_IMPERIAL = "windowHeight_I";
        private const string PROPERTY_CFG_WINDOW_HEIGHT_WINPERIAL_DEFAULT = "1016";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_MOUNTINGHEIGHT = "windowMountingHeight";
        /// <summary>
        /// Window mounting height follows the same pattern: "1000" for metric and "1016" for the _I
        /// key.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_MOUNTINGHEIGHT_DEFAULT = "1000";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_MOUNTINGHEIGHT_IMPERIAL = "windowMountingHeight_I";
        private const string PROPERTY_CFG_WINDOW_MOUNTINGHEIGHT_IMPERIAL_DEFAULT = "1016";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_WIDTH = "windowWidth";
        /// <summary>
        /// Window width has a metric default of "800". Its imperial twin windowWidth_I has no
        /// default constant in this class.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_WIDTH_DEFAULT = "800";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_WIDTH_IMPERIAL = "windowWidth_I";

        [ExportProperty]
        private const string KEY_CFG_WINDOW_DEPTH = "WindowDepth";
        /// <summary>
        /// Window depth defaults to "80"; WindowDepth_I has no default constant here.
        /// </summary>
        private const string KEY_CFG_WINDOW_DEPTH_DEFAULT = "80";

        [ExportProperty]
        private const string KEY_CFG_WINDOW_DEPTH_IMPERIAL = "WindowDepth_I";

        /// <summary>
        /// Sill defaults: ledge "50", length cut into the wall "50" and thickness "30". None of the
        /// three sill _I keys has a default constant.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_SILL_LEDGE = "WindowSillLedge";
        private const string PROPERTY_CFG_WINDOW_SILL_LEDGE_DEFAULT = "50";

        private const string PROPERTY_CFG_WINDOW_SILL_LEDGE_IMPERIAL = "WindowSillLedge_I";

        private const string PROPERTY_CFG_WINDOW_SILL_LENGTHCUTINTOWALL = "WindowSillLengthCutIntoWall";
        private const string PROPERTY_CFG_WINDOW_SILL_LENGTHCUTINTOWALL_DEFAULT = "50";

        /// <summary>
        /// The constant name is spelt LENGTCHUTINTOWALL while its string reads
        /// "WindowSillLengthCutIntoWall_I", so search by the string when tracing this key.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_SILL_LENGTCHUTINTOWALL_IMPERIAL = "WindowSillLengthCutIntoWall_I";

        private const string PROPERTY_CFG_WINDOW_SILL_THICKNESS = "WindowSillThickness";
        private const string PROPERTY_CFG_WINDOW_SILL_THICKNESS_DEFAULT = "30";

        private const string PROPERTY_CFG_WINDOW_SILL_THICKNESS_IMPERIAL = "WindowSillThickness_I";

        [ExportProperty]
        private const string PROPERTY_CFG_WINDOW_SILL_ENABLED = "WindowSillEnabled";
        /// <summary>
        /// The sill-enabled default is a typed bool (true), unlike the string defaults of the other
        /// sill keys around it.
        /// </summary>
        private const Boolean PROPERTY_CFG_WINDOW_SILL_ENABLED_DEFAULT = true;

        private const string PROPERTY_CFG_WINDOW_SILL_MATERIAL = "WindowSillMaterial";

        private const string PROPERTY_CFG_WINDOW_SILL_BEVELPROFILE = "WindowSillBevelProfile";
        /// <summary>
        /// The bevel profile defaults to the name "Round", and its height to "4". The height's _I
        /// twin has no default constant.
        /// </summary>
        private const string PROPERTY_CFG_WINDOW_SILL_BEVELPROFILE_DEFAULT = "Round";

        private const string PROPERTY_CFG_WINDOW_SILL_BEVELPROFILE_HEIGHT = "WindowSillBevelProfileHeight";
        private const string PROPERTY_CFG_WINDOW_SILL_BEVELPROFILE_HEIGHT_DEFAULT = "4";

        private const string PROPERTY_CFG_WINDOW_SILL_BEVELPROFILE_HEIGHT_IMPERIAL = "WindowSillBevelProfileHeight_I";

        //default content for creation tool
        //hole
        private const string USER_PROPERTY_CURRENT_DOOR_TYPE = "doorType";
        /// <summary>
        /// The creation tool's door and window types default to "StandardDoor" and
        /// "StandardWindow". The constructive door and window path keys have no defaults.
        /// </summary>
        private const string USER_PROPERTY_CURRENT_DOOR_TYPE_DEFAULT = "StandardDoor";
        private const string USER_PROPERTY_CONSTRUCTIVE_DOOR_PATH = "constructiveDoorPath";
        private const string USER_PROPERTY_CONSTRUCTIVE_WINDOW_PATH = "constructiveWindowPath";

        private const string USER_PROPERTY_CURRENT_WINDOW_TYPE = "windowType";
        private const string USER_PROPERTY_CURRENT_WINDOW_TYPE_DEFAULT = "StandardWindow";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_HEIGHT = "hollowHeight";
        /// <summary>
        /// Hollow defaults: height 300 (imperial 305), depth 100, mounting height 1600 and width
        /// 200. Only height and width have imperial default constants.
        /// </summary>
        private const string KEY_CFG_HOLLOW_HEIGHT_DEFAULT = "300";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_HEIGHT_IMPERIAL = "hollowHeight_I";
        private const string KEY_CFG_HOLLOW_HEIGHT_IMPERIAL_DEFAULT = "305";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_DEPTH = "hollowDepth";
        private const string KEY_CFG_HOLLOW_DEPTH_DEFAULT = "100";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_DEPTH_IMPERIAL = "hollowDepth_I";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_MOUNTINGHEIGHT = "hollowMountingHeight";
        private const string KEY_CFG_HOLLOW_MOUNTINGHEIGHT_DEFAULT = "1600";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_MOUNTINGHEIGHT_IMPERIAL = "hollowMountingHeight_I";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_WIDTH = "hollowWidth";
        private const string KEY_CFG_HOLLOW_WIDTH_DEFAULT = "200";

        [ExportProperty]
        private const string KEY_CFG_HOLLOW_WIDTH_IMPERIAL = "hollowWidth_I";
        private const string KEY_CFG_HOLLOW_WIDTH_IMPERIAL_DEFAULT = "1324";
        #region tilingOptimization	
        /// <summary>
        /// The tiling optimization config key defaults to the string "false".
        /// </summary>
        private const string KEY_CFG_KEY_TILING_OPTIMIZATION_CONFIG = "tiling-optimization-config";


        private const string KEY_CFG_KEY_TILING_OPTIMIZATION_CONFIG_ON_DEFAULT = "false";



        private const string KEY_CFG_KEY_TILING_OPTIMIZE_FLOOR_TO_SHOWER_ON = "OptimizeFloorToShower";
        /// <summary>
        /// The shower starting point default is an enum constant, BottomLeft. Enum.ToString() gives
        /// "BottomLeft" and Enum.Parse turns that text back into the value, so this is the round
        /// trip whenever the setting is held as text. The OptimizeFloorToShower key has no default.
        /// </summary>
        private const TiledRegion.StartingPointPosition KEY_CFG_KEY_TILING_SHOWER_STARTING_POINT_DEFAULT = TiledRegion.StartingPointPosition.BottomLeft;

        private const string KEY_CFG_KEY_TILING_SHOWER_START_POINT = "ShowerStartingPointPosition";
        /// <summary>
        /// Auto-optimize defaults to "true", and the key for it is marked for export.
        /// </summary>
        private const string KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON_DEFAULT = "true";

        [ExportProperty]
        private const string KEY_CFG_KEY_TILING_AUTO_OPTIMIZE_ON = "auto-optimize-tiling";

        /// <summary>
        /// Marked key for the tile starting-point sorting criteria, with no default constant in
        /// this class.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_KEY_TILING_SORTING_CRITERIA = "tile-starting-point-sorting-criteria";

        /// <summary>
        /// Calculating the starting point rate before tiling defaults to "true", declared ahead of
        /// its key.
        /// </summary>
        private const string KEY_CFG_KEY_TILING_CALC_STARTING_POINT_BEFORE_DEFAULT = "true";

        private const string KEY_CFG_KEY_CALCULATE_STARTING_POINT_RATE_BEFORE_TILING = "calculate-starting-point-rate-before-tiling";

        private const string KEY_CFG_TILE_KERN_WIDTH = "TileKernWidth";

        /// <summary>
        /// The tile kern width default is the string "-1". int.Parse gives -1, so the reading code
        /// must accept a negative value for this key.
        /// </summary>
        private const string KEY_CFG_TILE_KERN_WIDTH_DEFAULT = "-1";

        /// <summary>
        /// The wall and floor tileset keys use underscores and mixed case
        /// ("default_wallTilesetID"), unlike the hyphenated keys near them. The two offcut and
        /// sanitary-region keys after them have no defaults.
        /// </summary>
        private const string DEFAULT_TILE_PATTERN = "default_wallTilesetID";
        private const string DEFAULT_FLOOR_TILE_PATTERN = "default_floorTilesetID";
        private const string CFG_AUTO_CALCULATE_TILE_OFFCUTS_REUSE = "AutoCalculateTileOffcutsReuse";
        private const string CFG_AUTO_CREATE_SANITARY_REGIONS = "AutoCreateSanitaryRegions";
        #endregion tilingOptimization

        // user configuration key to manage show the manufacturer series tree
        private const String KEY_CFG_KEY_MANU_SERIES_SHOW_GROUPS_ON = "show-manufacturers-groups";
        /// <summary>
        /// The manufacturer-series defaults are typed bools: showing groups is false and sorting
        /// the tree is true.
        /// </summary>
        private const Boolean KEY_CFG_KEY_MANU_SERIES_SHOW_GROUPS_ON_DEFAULT = false;
        private const String KEY_CFG_KEY_MANU_SERIES_SORT_TREE_ON = "sort-manufacturer-series-tree";
        private const Boolean KEY_CFG_KEY_MANU_SERIES_SORT_TREE_ON_DEFAULT = true;

        // user configuration key to Toggle Tile tile range
        private const String KEY_CFG_TOGGLE_RADIO_OPTIONS_CHECKED = "move-entire-surface-starting-point";
        /// <summary>
        /// Moving the entire surface starting point defaults to the bool false.
        /// </summary>
        private const Boolean KEY_CFG_TOGGLE_RADIO_OPTIONS_CHECKED_DEFAULT = false;
        //end user configuration key to Toggle Tile tile range

        // tile range to show in tile browser, default is all usable tiles
        private const String KEY_CFG_KEY_TILE_RANGE_TO_SHOW = "tile-range-to-show";

        //novelty start date, default is value "01.12."
        private const string KEY_CFG_KEY_NOVELTY_START_DATE = "novelty-start-date";
        /// <summary>
        /// Showing usable tiles only defaults to the bool false. The tile-range key above it has no
        /// default.
        /// </summary>
        private const string KEY_CFG_KEY_SHOW_USABLE_TILES_ONLY = "show-usable-tiles-only";

        private const Boolean KEY_CFG_KEY_SHOW_USABLE_TILES_ONLY_DEFAULT = false;


        private const String KEY_CFG_KEY_NUMBER_OF_TILE_TO_SHOW = "count-tiles-in-list";

        /// <summary>
        /// The tile count for the list is kept as the string "200", so int.Parse gives 200.
        /// </summary>
        private const String KEY_CFG_KEY_NUMBER_OF_TILE_TO_SHOW_DEFAULT = "200";

        /// <summary>
        /// The view-mode key for the tile list has no default constant in this class.
        /// </summary>
        private const String KEY_CFG_TILE_LIST_VIEW_MODE = "tile-list-view-mode";

        //variables to check sani-indecies visualization
        private const string DRAW_SANI_INDECIES = "draw-sani-indecies";

        //for manufascturer show/hide groups
        private const String KEY_CFG_TILE_PROPORTIONAL_SIZE = "tile-width-for-proportional";

        /// <summary>
        /// Proportional tile width defaults to "400". The thumbnail and info-symbol flags below
        /// default to the bools false and true.
        /// </summary>
        private const String KEY_CFG_TILE_PROPORTIONAL_SIZE_DEFAULT = "400";

        private const String KEY_CFG_SHOW_PROPORTIONAL_TILE_THUMBNAILS = "show-proportional-tile-thumbnails";

        private const Boolean KEY_CFG_SHOW_PROPORTIONAL_TILE_THUMBNAILS_DEFAULT = false;

        private const String KEY_CFG_SHOW_TILE_INFO_SYMBOLS = "show-tile-info-symbols";

        private const Boolean KEY_CFG_SHOW_TILE_INFO_SYMBOLS_DEFAULT = true;

        //sort tiles in tile browser by color
        private const String KEY_CFG_KEY_SORT_TILES_IN_TILE_BROWSER_BY_COLOR = "sort-tiles-in-list";

        /// <summary>
        /// Sorting tiles by color defaults to the bool false.
        /// </summary>
        private const Boolean KEY_CFG_KEY_SORT_TILES_IN_TILE_BROWSER_BY_COLOR_DEFAULT = false;

        /// <summary>
        /// Key for the sanitary description items used in printing, with no default constant in
        /// this class.
        /// </summary>
        private const string SANI_PRINT_SETTINGS_KEY = "SanitaryDescriptionItems";

        //logo configs
        private const String KEY_CFG_USE_LOGO_1 = "useLogo1";
        private const String KEY_CFG_USE_LOGO_2 = "useLogo2";
        private const String KEY_CFG_USE_LOGO_3 = "useLogo3";

        private const String KEY_CFG_LOGO1_FILENAME_VALUE = "";

        /// <summary>
        /// The three logo slots have string use-defaults of "true", "false" and "false", and
        /// filename keys logo1filename to logo3filename. Slot 1 has a filename default (""), and
        /// KEY_CFG_USE_LOGO_DEFAULT is a typed bool true that agrees with slot 1's string and not
        /// with slots 2 and 3.
        /// </summary>
        private const String KEY_CFG_USE_LOGO_1_VALUE = "true";
        private const String KEY_CFG_USE_LOGO_2_VALUE = "false";
        private const String KEY_CFG_USE_LOGO_3_VALUE = "false";

        private const String KEY_CFG_LOGO1_FILENAME = "logo1filename";
        private const String KEY_CFG_LOGO2_FILENAME = "logo2filename";
        private const String KEY_CFG_LOGO3_FILENAME = "logo3filename";
        private const Boolean KEY_CFG_USE_LOGO_DEFAULT = true;

        /// <summary>
        /// License-related defaults: the online-service flag and the proxy-override flag are bools
        /// set to false. The host, user name and password defaults are empty strings, and the
        /// override-value key has no default.
        /// </summary>
        private const String KEY_CFG_USE_ONLINE_SERVICE_TO_GET_PHOTOTUNING_LICENSE_ON_OFF = "useOnlineServiceToGetPhototuningLicense";
        private const Boolean KEY_CFG_USE_ONLINE_SERVICE_TO_GET_PHOTOTUNING_LICENSE_ON_OFF_FALSE = false; //JIRA-SW-1542

        private const String KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF = "IsProxyOverrideValueUsedForPhototuningLicense";
        private const Boolean KEY_CFG_USE_PROXY_OVERRIDE_VALUE_IS_USED_FOR_PHOTOTUNING_ON_OFF_FALSE = false; //JIRA-SW-1542

        private const String KEY_CFG_USE_PROXY_FOR_PHOTOTUNING_LICENSE_OVERRIDE_VALUE = "UseProxyForPhototuningLicense_OverrideValue";

        private const String KEY_CFG_PHOTOTUNING_LICENSE_SERVER_HOST = "phototuningLicenseHost";
        private const string PHOTOTUNING_LICENSE_SERVER_HOST_DEFAULT_VALUE = ""; //JIRA-SW-1542

        private const String KEY_CFG_PHOTOTUNING_LICENSE_SERVER_USERNAME = "phototuningLicenseUsername";
        private const string PHOTOTUNING_LICENSE_SERVER_USERNAME_DEFAULT_VALUE = ""; //JIRA-SW-1542

        private const String KEY_CFG_PHOTOTUNING_LICENSE_SERVER_PASSWORD = "phototuningLicensePassword";
        private const string PHOTOTUNING_LICENSE_SERVER_PASSWORD_DEFAULT_VALUE = ""; //JIRA-SW-1542

        //VRay settings
        private const String KEY_CFG_VRAY_POUDUCTION_RENDER_MODE = "VRayPoductionRenderMode";
        /// <summary>
        /// Renderer settings: production and preview modes default to the int -1, and the three
        /// device lists default to empty strings. The noise limit is the float 0.07f, quality is
        /// the int 2, and the bucket sampler is the bool false.
        /// </summary>
        private const int KEY_CFG_VRAY_POUDUCTION_RENDER_MODE_DEFAULT_VALUE = -1;

        private const String KEY_CFG_VRAY_RENDERING_DEVICES = "VrayDevicesForRendering";
        private const string KEY_CFG_VRAY_RENDERING_DEVICES_DEFAULT_VALUE = "";

        private const String KEY_CFG_VRAY_GPU_RTX_RENDERING_DEVICES = "VrayGPURTXDevicesForRendering";
        private const string KEY_CFG_VRAY_GPU_RTX_RENDERING_DEVICES_DEFAULT_VALUE = "";

        private const String KEY_CFG_VRAY_GPU_CUDA_RENDERING_DEVICES = "VrayGPUCudaDevicesForRendering";
        private const string KEY_CFG_VRAY_GPU_CUDA_RENDERING_DEVICES_DEFAULT_VALUE = "";

        private const String KEY_CFG_VRAY_PREVIEW_RENDER_MODE = "VRayPreviewRenderMode";
        private const int KEY_CFG_VRAY_PREVIEW_RENDER_MODE_DEFAULT_VALUE = -1;

        private const String KEY_CFG_VRAY_NOISE_LIMIT = "VRayNoiseLimit";
        /// <summary>
        /// 0.07f is a float. If it is ever formatted with ToString and parsed back, the current
        /// culture's decimal separator applies, so a culture that uses commas would write "0,07".
        /// </summary>
        private const float KEY_CFG_VRAY_NOISE_LIMIT_DEFAULT_VALUE = 0.07f;

        private const String KEY_CFG_VRAY_RENDERING_QUALITY = "VRayRenderingQuality";
        private const int KEY_CFG_VRAY_PRODUCTION_RENDERING_QUALITY_DEFAULT_VALUE = 2;
        
        private const String KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER = "VRayEnableBucketSampler";
        private const Boolean KEY_CFG_VRAY_ENABLE_BUCKET_SAMPLER_DEFAULT_VALUE = false;

        //DenoiserForPhotoTuning
        [ExportProperty]
        private const string KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING = "IsDenoiserEnabledForPhototuning";
        /// <summary>
        /// Phototuning effect defaults are typed bools. The denoiser, chamfer effect, frame buffer,
        /// glare and auto exposure are true; AI preview denoising and shadow detail enhancement are
        /// false.
        /// </summary>
        private const bool KEY_IS_DENOISER_ENABLED_FOR_PHOTOTUNING_DEFAULT_VALUE = true;

        //Denoiser for VRay Preview
        [ExportProperty]
        private const String KEY_CFG_IS_AI_ENABLED_FOR_VRAY_PREVIEW_DENOISING = "IsAiEnabledForVRayPreviewDenoising";
        private const Boolean KEY_CFG_IS_AI_ENABLED_FOR_VRAY_PREVIEW_DENOISING_DEFAULT_VALUE = false;

        //Shadow Detail Enhancement
        [ExportProperty]
        private const string KEY_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED = "IsPhotoTuningShadowDetailEnhancementEnabled";
        private const Boolean KEY_IS_SHADOW_DETAIL_ENHANCEMENT_ENABLED_DEFAULT = false;

        //Chamfer Effect
        [ExportProperty]
        private const String KEY_IS_CHAMFEREFFECT_ENABLED = "IsChamferEffectEnabled";
        private const Boolean KEY_IS_CHAMFEREFFECT_ENABLED_DEFAULT = true;
        
        //VRay enable frame buffer
        [ExportProperty]
        private const String KEY_CFG_IS_VRAY_FRAME_BUFFER_USED_FOR_RENDERING = "IsVRayFrameBufferUsedForRendering";
        private const Boolean KEY_CFG_IS_VRAY_FRAME_BUFFER_USED_FOR_RENDERING_DEFAULT_VALUE = true;

        //Glare effect
        [ExportProperty]
        private const String KEY_CFG_IS_GLARE_EFFECT_ENABLED = "IsGlareEffectEnabled";
        private const Boolean KEY_CFG_IS_GLARE_EFFECT_ENABLED_DEFAULT_VALUE = true;

        [ExportProperty]
        private const string KEY_CFG_IS_AUTO_EXPOSURE_ENABLED = "IsAutoExposureEnabled";
        private const bool KEY_CFG_IS_AUTO_EXPOSURE_ENABLED_DEFAULT_VALUE = true;

        // This value will be used only if VRay is not available in the system
        [ExportProperty]
        public const string KEY_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION = "PhotoTuningAutoExposureCompensation";
        /// <summary>
        /// Exposure compensation defaults to the float 0f, and the key for it is public.
        /// </summary>
        private const float KEY_CFG_PHOTOTUNING_AUTO_EXPOSURE_COMPENSATION_DEFAULT_VALUE = 0f;

        [ExportProperty]
        private const string KEY_CFG_IS_AUTO_WHITE_BALANCE_ENABLED = "IsAutoWhiteBalanceEnabled";
        /// <summary>
        /// Auto white balance defaults to the bool true.
        /// </summary>
        private const bool KEY_CFG_IS_AUTO_WHITE_BALANCE_ENABLED_DEFAULT_VALUE = true;

        [ExportProperty]
        private const string KEY_CFG_GL_SATURATION_IN_PHOTOTUNING = "GISaturationInPhotoTuning";

        private const float KEY_CFG_GL_SATURATION_IN_PHOTOTUNING_DEFAULT = 1f; //100%

        //Chamfer effect size
        [ExportProperty]
        private const string KEY_CFG_CHAMFER_EFFECT_SIZE_IN_PHOTOTUNING = "ChamferEffectSizeInPhotoTuning";

        /// <summary>
        /// The chamfer effect size defaults to the float 3f.
        /// </summary>
        private const float KEY_CFG_CHAMFER_EFFECT_SIZE_IN_PHOTOTUNING_DEFAULT = 3f;

        private const string KEY_CFG_IS_VRAY_TEXTURE_SIZE_RESIZE_ENABLED_FOR_GLTF = "IsTextureResizeEnabledForGltfExport";
        /// <summary>
        /// glTF export defaults: texture resizing is the bool false, the resize size is the string
        /// "256", and the export type is the string "0".
        /// </summary>
        private const Boolean KEY_CFG_IS_VRAY_TEXTURE_SIZE_RESIZE_ENABLED_FOR_GLTF_DEFAULT = false;

        private const String KEY_CFG_GLTF_RESIZE_SIZE = "ResizeSizeForGltfExport";
        private const String KEY_CFG_GLTF_RESIZE_SIZE_DEFAULT = "256";

        private const String KEY_CFG_GLTF_EXPORT_TYPE = "GltfExportType";
        private const String KEY_CFG_GLTF_EXPORT_TYPE_DEFAULT = "0"; //Binary

        //phototuning output config text
        private const String KEY_CFG_KEY_DRAW_LOGO_AT_BOTTOM = "DrawLogoAtBottom";

        //begin export to out plan
        private const String KEY_CFG_KEY_OUTPUT_TOP_STRING = "outputTopString";

        /// <summary>
        /// The top, bottom and footnote string keys for plan output have no default constants.
        /// </summary>
        private const String KEY_CFG_KEY_OUTPUT_BOTTOM_STRING = "outputBottomString";

        private const String KEY_CFG_KEY_OUTPUT_FOOTNOTE_STRING = "FootnoteString";

        /// <summary>
        /// Despite the KEY_CFG_KEY_ prefix, this holds the number 10, not a key string.
        /// </summary>
        private const int KEY_CFG_KEY_OUTPUT_FOOTNOTE_SIZE = 10;

        private const String KEY_CFG_OUTPUT_INNER_MARGINS = "OutputInnerMargins";

        /// <summary>
        /// Worked example: "20, 20, 20, 20" splits on ',' into "20" and three " 20" parts, and
        /// int.Parse accepts each one, giving four margins of 20.
        /// </summary>
        private const String KEY_CFG_OUTPUT_INNER_MARGINS_DEFAULT = "20, 20, 20, 20";
        /// <summary>
        /// The plan aligning type default is the int 0, declared before its key.
        /// </summary>
        private const int KEY_CFG_PLAN_ALIGNING_TYPE_DEFAULT = 0;

        private const String KEY_CFG_PLAN_ALIGNING_TYPE = "PlanAligningType";
        //end export to out plan

        //default sanitary set configs
        private const string DEFAULT_SANIBRAND = "PriteZa_Bathroom";

        /// <summary>
        /// The sanitary, armature and accessory defaults share one brand string and differ only in
        /// set name: "Sani Set 1", "Armature Set 1" and "Accessory Set 1". Each has a brand-name
        /// key and a set-name key.
        /// </summary>
        private const string KEY_CFG_DEFAULT_SANITARY_SET_BRAND_NAME = "default-sanitary-set-brand-name";

        private const string DEFAULT_SANI_SET = "Sani Set 1";

        private const string KEY_CFG_DEFAULT_SANITARY_SET_NAME = "default-sanitary-set-name";

        //default armature set configs
        private const string DEFAULT_ARMA_BRAND = "PriteZa_Bathroom";

        private const string KEY_CFG_DEFAULT_ARMATURE_SET_BRAND_NAME = "default-armature-set-brand-name";

        private const string DEFAULT_ARMA_SET = "Armature Set 1";

        private const string KEY_CFG_DEFAULT_ARMATURE_SET_NAME = "default-armature-set-name";
        //default accessory set configs
        private const string DEFAULT_ACCESSORY_BRAND = "PriteZa_Bathroom";
        private const string KEY_CFG_DEFAULT_ACCESSORY_SET_BRAND_NAME = "default-accessory-set-brand-name";
        private const string DEFAULT_ACCESSORY_SET = "Accessory Set 1";

        private const string KEY_CFG_DEFAULT_ACCESSORY_SET_NAME = "default-accessory-set-name";

        //mural height during syncronization with sanitary

        [ExportProperty]
        private const string KEY_CFG_MIRROR_SANITARY_WHILE_ROOM_FLIP = "mirror-sanitary-geometry-while-room-flip";

        //show landing page in TileBrowser

        [ExportProperty]
        private const string KEY_CFG_SHOW_LANDING_PAGE_IN_TILE_BROWSER = "Show-landing-page-in-tilebrowser";

        //show landing page if the activated sanitary object count is >1
        [ExportProperty]
        private const string KEY_CFG_SHOW_LANDING_PAGE_IN_SANI_BROWSER = "Show-landing-page-in-sanibrowser";
        //end
        //show landing page in MaterialBrowser
        [ExportProperty]
        private const string KEY_CFG_SHOW_LANDING_PAGE_IN_MATERIAL_BROWSER = "Show-landing-page-in-materialbrowser";

        /// <summary>
        /// Marked key for creating water in shower armature objects, with no default constant in
        /// this class.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_CREATE_WATER_IN_OBJECT_FOR_SHOWER_ARMATURE = "CreateWaterInObjectForShowerArmature";

        /// <summary>
        /// The BAD-prefixed constants cover divider, block, corner, column, pipe shaft and free
        /// mural sizes. Each has a metric key with a _DFAULT default and an _I twin. Imperial
        /// defaults exist for divider thickness and height, block width and pipe shaft width.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_WIDTH = "DividerWidth";
        /// <summary>
        /// Divider defaults are width 200, thickness 1000 and height 2000. The imperial thickness
        /// and height defaults are 1016 and 2032, and the imperial width has none.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_WIDTH_DFAULT = "200";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_WIDTH_IMPERIAL = "DividerWidth_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS = "DividerThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNES_DFAULT = "1000";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS_IMPERIAL = "DividerThickness_I";
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_THICKNESS_IMPERIAL_DFAULT = "1016";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT = "DividerHeight";
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_DFAULT = "2000";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_IMPERIAL = "DividerHeight_I";
        private const string KEY_CFG_USER_SETTINGS_BAD_DIVIDER_HEIGHT_IMPERIAL_DFAULT = "2032";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_WIDTH = "BlockWidth";
        /// <summary>
        /// Block defaults are width 1000 (imperial 1016), thickness 200 and height 1200.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_WIDTH_DFAULT = "1000";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_WIDTH_IMPERIAL = "BlockWidth_I";
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_WIDTH_IMPERIAL_DFAULT = "1016";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_THICKNESS = "BlockThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_THICKNESS_DFAULT = "200";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_THICKNESS_IMPERIAL = "BlockThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_HEIGHT = "BlockHeight";
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_HEIGHT_DFAULT = "1200";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_BLOCK_HEIGHT_IMPERIAL = "BlockHeight_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_WIDTH = "CornerWidth";
        /// <summary>
        /// Corner defaults are width 450, thickness 450 and height 1200, with no imperial defaults.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_WIDTH_DFAULT = "450";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_WIDTH_IMPERIAL = "CornerWidth_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_THICKNESS = "CornerThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_THICKNESS_DFAULT = "450";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_THICKNESS_IMPERIAL = "CornerThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_HEIGHT = "CornerHeight";
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_HEIGHT_DFAULT = "1200";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_CORNER_HEIGHT_IMPERIAL = "CornerHeight_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_WIDTH = "ColumnWidth";
        /// <summary>
        /// Column defaults are width 250, thickness 250 and height 2500, with no imperial defaults.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_WIDTH_DFAULT = "250";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_WIDTH_IMPERIAL = "ColumnWidth_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_THICKNESS = "ColumnThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_THICKNESS_DFAULT = "250";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_THICKNESS_IMPERIAL = "ColumnThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_HEIGHT = "ColumnHeight";
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_HEIGHT_DFAULT = "2500";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_COLUMN_HEIGHT_IMPERIAL = "ColumnHeight_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_WIDTH = "PipeShaftWidth";
        /// <summary>
        /// Pipe shaft defaults are width 500 (imperial 508), thickness 300 and side thickness 100.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_WIDTH_DFAULT = "500";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_WIDTH_IMPERIAL = "BlockWidth_I";
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_WIDTH_IMPERIAL_DFAULT = "508";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_THICKNESS = "PipeShaftThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_THICKNESS_DFAULT = "300";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_THICKNESS_IMPERIAL = "PipeShaftThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_SIDE_THICKNESS = "PipeShaftSideThickness";
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_SIDE_THICKNESS_DFAULT = "100";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_PIPESHAFT_SIDE_THICKNESS_IMPERIAL = "PipeShaftSideThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_FREE_MURAL_HEIGHT = "FreeMuralHeight";
        /// <summary>
        /// Free mural height defaults to "200"; its _I twin has none.
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_BAD_FREE_MURAL_HEIGHT_DFAULT = "200";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_BAD_FREE_MURAL_HEIGHT_IMPERIAL = "FreeMuralHeight_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_WIDTH = "CountertopWidth";
        /// <summary>
        /// Countertop defaults are width 1000 (imperial 1016), thickness 600 and height 15. The
        /// constant names spell HIGHT, while the key string is "CountertopHeight".
        /// </summary>
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_WIDTH_DFAULT = "1000";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_WIDTH_IMPERIAL = "CounertopWidth_I";
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_WIDTH_IMPERIAL_DFAULT = "1016";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_THICKNESS = "CountertopThickness";
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_THICKNESS_DFAULT = "600";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_THICKNESS_IMPERIAL = "CountertopThickness_I";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_HIGHT = "CountertopHeight";
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_HIGHT_DFAULT = "15";

        [ExportProperty]
        private const string KEY_CFG_USER_SETTINGS_COUNTER_TOP_HIGHT_IMPERIAL = "CountertopHeight_I";

        private const string KEY_CFG_USER_SETTINGS_FREE_DIVIDER_MODE = "IsFreeDividerMode";
        /// <summary>
        /// Free divider mode defaults to the bool true.
        /// </summary>
        private const Boolean KEY_CFG_USER_SETTINGS_FREE_DIVIDER_MODE_DEFAULT = true;

        private const String KEY_CFG_ANIMATION_CONTINIOUSLOOP = "ContiniousLoop";
        /// <summary>
        /// The continuous loop key keeps its spelling "ContiniousLoop" and defaults to "true". The
        /// animation speed below defaults to "3".
        /// </summary>
        private const String KEY_CFG_ANIMATION_CONTINIOUSLOOP_DEFAULT = "true";

        [ExportProperty]
        private const string KEY_CFG_ANIMATION_SPEED = "AnimationSpeed";
        private const string KEY_CFG_ANIMATION_SPEED_DEFAULT = "3";

        private const String KEY_CFG_KEY_TESELATION_3D_VIEW = "Teselation3D";
        /// <summary>
        /// Tessellation for the 3D view defaults to the string "250".
        /// </summary>
        private const String KEY_CFG_KEY_TESELATION_3D_VIEW_DEFAULT = "250";

        private const String KEY_CFG_KEY_HIGHLIGHT_SELECTION_STYLE = "highlight-selection-style";
        /// <summary>
        /// The highlight style default is the enum value Lines, so it is stored and compared as an
        /// enum, not as a string.
        /// </summary>
        private const HighlightSelectionStyles KEY_CFG_KEY_HIGHLIGHT_SELECTION_STYLE_DEFAULT = HighlightSelectionStyles.Lines;

        //Render mode
        [ExportProperty]
        public const string KEY_RENDERING_MODE = "RenderingMode";
        /// <summary>
        /// Public keys for the current and next rendering mode have no defaults. The low-disk-space
        /// message flag defaults to true as a public bool.
        /// </summary>
        public const string KEY_NEXT_RENDERING_MODE = "NextRenderingMode";
        public const string KEY_SHOW_MESSAGE_ABOUT_LOW_DISK_SPACE = "ShowMessageAboutLowDiskSpaceInPhototuning";
        public const bool DEFAULT_SHOW_MESSAGE_AGAIN_LOW_DISK_SPACE = true;
        //preview status
        public const string KEY_PT_PREVIEW_STATE = "PhotoTuningPreviewState";
        public const string KEY_PT_FUR_RENDERING = "PhotoTuningEnablePreviewFurRendering";
        public const string KEY_PT_FUR_EDGE_LENGTH = "PhotoTuningFurEdgeLength";
        /// <summary>
        /// The preview state defaults to false. The fur rendering and edge-length keys above it
        /// have no defaults.
        /// </summary>
        public const bool DEFAULT_PT_PREVIEW_STATE = false;

        //preferences of multithreaded rendering of pictures
        [ExportProperty]
        public const string KEY_PHOTOTUNING_SELECTED_THREADS_COUNT = "PhotoTuningSelectedNumberOfLogicalProcessors";
        /// <summary>
        /// The thread count default is the int 0, declared public next to its marked key.
        /// </summary>
        public const int DEFAULT_PHOTOTUNING_THREADS_COUNT = 0;

        //watermark confoiguration
        [ExportProperty]
        private const string KEY_CFG_IS_DEFAULT_WATERMARK_ENABLED = "IsDefaultWaterMarkEnabled";

        // Rendercluster preference
        [ExportProperty]
        private const string KEY_CFG_IS_RENDERCLUSTER_ENABLED = "IsRenderClusterEnabled";

        /// <summary>
        /// The render cluster and default watermark flags both default to the bool false.
        /// </summary>
        private const Boolean KEY_CFG_IS_RENDERCLUSTER_ENABLED_FALSE_DEFAULT = false;

        private const Boolean KEY_CFG_IS_DEFAULT_WATERMARK_ENABLED_FALSE_DEFAULT = false;

        /// <summary>
        /// Marked key for the watermark file name, with no default constant in this class.
        /// </summary>
        [ExportProperty]
        private const String KEY_CFG_WATERMARK_FILENAME = "PhotoTuningWatermarkFilename";

        [ExportProperty]
        private const string KEY_CFG_WATERMARK_POSITION = "PhotoTuningWatermarkPosition";
        /// <summary>
        /// The watermark position default is the enum value BottomRight.
        /// </summary>
        private const WatermarkPositions KEY_CFG_WATERMARK_POSITION_DEFAULT = WatermarkPositions.BottomRight;

        private const String KEY_CFG_WATERMARK_OFFSETX = "PhotoTuningWatermarkOffsetX";
        /// <summary>
        /// Watermark offsets X and Y default to the int 0, transparency to the float 0f, and scale
        /// to the float 40f. Proportional scale defaults to true.
        /// </summary>
        private const int KEY_CFG_WATERMARK_OFFSETX_DEFAULT_VALUE = 0;

        private const String KEY_CFG_WATERMARK_OFFSETY = "PhotoTuningWatermarkOffsetY";
        private const int KEY_CFG_WATERMARK_OFFSETY_DEFAULT_VALUE = 0;

        private const String KEY_CFG_WATERMARK_TRANSPARENCY = "PhotoTuningWatermarkTransparency";
        private const float KEY_CFG_WATERMARK_TRANSPARENCY_DEFAULT_VALUE = 0f;

        private const string KEY_CFG_WATERMARK_SCALE = "PhotoTuningWatermarkScale";

        private const float KEY_CFG_WATERMARK_SCALE_DEFAULT = 40f;

        private const string KEY_CFG_IS_WATERMARK_PROPORTIONAL_SCALE_ENABLED = "IsPhotoTuningWatermarkProportionalScaleEnabled";
        private const bool KEY_CFG_IS_WATERMARK_PROPORTIONAL_SCALE_ENABLED_DEFAULT = true;

        /// <summary>
        /// Public key for a count of failed runs, with no default constant in this class.
        /// </summary>
        public const String KEY_AMOUNT_FAILED_RUN_DIRECTX11 = "amount-failed-run-directx11";

        //Hardware system info
        [ExportProperty]
        private const string KEY_CFG_IMAGE_QUALITY = "ImageQuality";
        /// <summary>
        /// The video controller and driver version keys have no defaults, and neither does the
        /// marked image quality key above them.
        /// </summary>
        private const string KEY_CFG_VIDEO_CONTROLLER = "VideoController";
        private const string KEY_CFG_VIDEO_DRIVER_VERSION = "VideoDriverVersion";

        // developers mode
        private const String KEY_CFG_KEY_DEVELOPERS_MODE = "DevelopersMode";

        /// <summary>
        /// The developer mode, additional info and visualization effects keys have no default
        /// constants.
        /// </summary>
        private const string KEY_CFG_KEY_2D_DEV_INTERFACE_ADD_INFO = "ShowAdditionalInfoInSaniBrowser";
        private const string KEY_CFG_KEY_ENABLE_VISUALIZATION_EFFECTS = "EnableVisualizationEffects";
        /// <summary>
        /// The reflection, mirror tile, chrome, ceramic and matte reflection flags and the shadow
        /// flag all default to the bool true.
        /// </summary>
        private const string KEY_CFG_KEY_IS_REFLECTION_ENABLED = "is-reflection-enabled";
        private const Boolean KEY_CFG_KEY_IS_REFLECTION_ENABLED_DEFAULT = true;
        private const string KEY_CFG_KEY_IS_MIRROR_TILE_REFLECTION_AVAILABLE = "is-mirror-tile-refl-available";
        private const Boolean KEY_CFG_KEY__IS_MIRROR_TILE_REFLECTION_AVAILABLE_DEFAULT = true;
        private const string KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE = "is-chrome-refl-available";
        private const Boolean KEY_CFG_KEY_IS_CHROME_EFFECT_REFLECTION_AVAILABLE_DEFAULT = true;
        private const string KEY_CFG_KEY_IS_CERAMIC_EFFECT_REFLECTION_AVAILABLE = "is-ceramics-refl-available";
        private const Boolean KEY_CFG_KEY_IS_CERAMIC_EFFECT_REFLECTION_AVAILABLE_DEFAULT = true;
        private const string KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE = "is-matte-refl-available";
        private const Boolean KEY_CFG_KEY_IS_MATTE_EFFECT_REFLECTION_AVAILABLE_DEFAULT = true;
        private const string KEY_CFG_KEY_IS_SHADOW_ENABLED = "is-shadow-enabled";
        private const Boolean KEY_CFG_KEY_IS_SHADOW_ENABLED_DEFAULT = true;
        /// <summary>
        /// The global illumination key constant is named KEY_CFG3_ while its default is named
        /// KEY_CFG_KEY_..., so searching by one prefix misses the other. Its default is true.
        /// </summary>
        private const string KEY_CFG3_KEY_IS_GLOBAL_ILLUMINATION_ENABLED = "is-global-illumination-enabled";
        private const Boolean KEY_CFG_KEY_IS_GLOBAL_ILLUMINATION_ENABLED_DEFAULT = true;

        // 3d stereo rendering
        [ExportProperty]
        private const string KEY_CFG_KEY_IS_3D_CAMERA_MODE_FAST_RENDERING = "is_3d_camera_fast_rendering_mode_enabled";
        /// <summary>
        /// Fast rendering in 3D camera mode defaults to the bool false.
        /// </summary>
        private const Boolean KEY_CFG_KEY_IS_3D_CAMERA_MODE_FAST_RENDERING_DEFAULT = false;
        private const string KEY_CFG_KEY_SHADOW_DENSITY = "shadow-density";
        /// <summary>
        /// Numeric defaults of different types: shadow density is the double 0.65, GI intensity is
        /// the double 0.3, and exposure correction is the float 0.00f. Stereo depth has no default.
        /// </summary>
        private const Double KEY_CFG_KEY_SHADOW_DENSITY_DEFAULT = 0.65;
        private const string KEY_CFG_KEY_GI_INTENSITY = "GI-intensity";
        private const Double KEY_CFG_KEY_GI_INTENSITY_DEFAULT = 0.3;
        private const string KEY_CFG_KEY_EXPOSURE_CORRECTION = "exposure-correction";
        private const float KEY_CFG_KEY_EXPOSURE_CORRECTION_DEFAULT = 0.00f;
        private const string KEY_CFG_KEY_3D_STEREO_DEPTH = "stereo-depth-amount";

        //highlighting
        private const string KEY_CFG_KEY_HIGHLIGHT_SELECTION = "HighlightSelection";
        /// <summary>
        /// The highlighting keys in this group, from tile grid to accessible area, have no default
        /// constants.
        /// </summary>
        private const string KEY_CFG_KEY_HIGHLIGHT_TILE_GRID = "HighlightTileGrid";
        private const string KEY_CFG_KEY_HIGHLIGHT_REGIONS_OUTLINE = "HighlightRegionsOutline";
        private const string KEY_CFG_KEY_HIGHLIGHT_STAYRING_POINTS_OF_REGIONS = "HighlightStartingPointsOfAllTileRegions";
        private const string KEY_CFG_KEY_HIGHLIGHT_TILE_CUTS = "HighlightTileCuts";
        private const string KEY_CFG_KEY_HIGHLIGHT_TILE_CUTS_OUTLINE = "HighlightTileCutsOutline";
        private const string KEY_CFG_KEY_HIGHLIGHT_SANITARY_ACCESSIBLE_AREA = "HighlightSanitaryAccessibleArea";

        private const string KEY_CFG_KEY_RENDERING_STYLE_IS_ENABLED = "is-rendering-style-enabled";
        /// <summary>
        /// The rendering style flag defaults to the bool false, and the style name to an empty
        /// string.
        /// </summary>
        private const Boolean KEY_CFG_KEY_RENDERING_STYLE_IS_ENABLED_DEFAULT = false;
        private const string KEY_CFG_KEY_RENDERING_STYLE = "rendering-style";
        private const String KEY_CFG_KEY_RENDERING_STYLE_DEFAULT = "";

        private const string KEY_CFG_KEY_SNAPMODE = "SnapMode";
        private const string KEY_CFG_KEY_SEGLENGTH = "SegmentationLength";
        private const string KEY_CFG_KEY_SEGNUMBER = "SegmentationNumber";
        private const string KEY_CFG_KEY_APPLYSEGLENGTH = "ApplySegmentationLength";

        /// <summary>
        /// Snap and segmentation defaults are strings: snap mode "37", segment length "200",
        /// segment number "5", and "true" for applying the segment length.
        /// </summary>
        private const string KEY_CFG_KEY_SNAPMODE_DEFAULTVALUE = "37";
        private const string KEY_CFG_KEY_SEGLENGTH_DEFAULTVALUE = "200";
        private const string KEY_CFG_KEY_SEGNUMBER_DEFAULTVALUE = "5";

        private const string KEY_CFG_KEY_APPLYSEGLENGTH_DEFAULTVALUE = "true";

        private const string KEY_CFG_KEY_SELECTED_BASE_CABINET_MATERIAL = "selected-material-db-ID";
        /// <summary>
        /// The base cabinet material database ID defaults to "BASE MATERIAL". The object ID key
        /// after it has no default.
        /// </summary>
        private const string KEY_CFG_KEY_SELECTED_BASE_CABINET_MATERIAL_DEFAULTVALUE = "BASE MATERIAL";
        private const string KEY_CFG_KEY_SELECTED_BASE_CABINET_OBJECT_MATERIAL = "selected-material-object-ID";

        [ExportProperty]
        private const string KEY_CFG_KEY_USECUSTOM_WALL_TILES = "tileCustomMuralsWithBoards";
        /// <summary>
        /// Tiling custom murals, roof dormers and hollows with borders all default to the bool
        /// false.
        /// </summary>
        private const Boolean KEY_CFG_KEY_USECUSTOM_WALL_TILES_DEFAULT = false;

        [ExportProperty]
        private const string KEY_CFG_KEY_USE_ROOFDORMERS_CUSTOM_TILES = "tileRoofDormersWithBoards";
        private const Boolean KEY_CFG_KEY_USE_ROOFDORMERS_CUSTOM_TILES_DEFAULT = false;

        [ExportProperty]
        private const String KEY_CFG_KEY_USE_HOLES_CUSTOM_TILES = "placeBordersOnHollowsAndApertures";
        private const Boolean KEY_CFG_KEY_USE_HOLES_CUSTOM_TILES_DEFAULT = false;


        //2019.03.21 default setting for tile hollow after creation in creation tool
        private const String KEY_CFG_TILE_HOLLOW_AFTER_CREATION = "TileHollowAfterCreation";
        /// <summary>
        /// Tiling a hollow after creation defaults to the bool true.
        /// </summary>
        private const Boolean KEY_CFG_TILE_HOLLOW_AFTER_CREATION_DEFAULT_VALUE = true; //2019.03.30 to be default


        //side panel configuration
        private const string SIDE_PANEL_WORK_MODE_KEY = "side-panel-work-mode";
        /// <summary>
        /// The side panel mode default is the enum value BasketBrowser.
        /// </summary>
        private const SidePanelWorkModes SIDE_PANEL_WORK_MODE_DEFAULT = SidePanelWorkModes.BasketBrowser;


        // Override beheviors
        private const string OVERRIDE_MATERIAL_WORK_MODE_KEY = "Override-Material-Work-Mode";
        /// <summary>
        /// The material override mode defaults to the bool true.
        /// </summary>
        private const bool OVERRIDE_MATERIAL_WORK_MODE_DEFAULT_VALUE = true;

        //preview while dynamic mode
        [ExportProperty]
        private const String KEY_CFG_KEY_DISABLE_SANITARYOBJECT_PREVIEW_IN_DYNAMIC = "disableSanitaryPreviewInDynamic";
        /// <summary>
        /// Disabling the sanitary preview in dynamic mode defaults to the bool false.
        /// </summary>
        private const Boolean KEY_CFG_KEY_DISABLE_SANITARYOBJECT_PREVIEW_IN_DYNAMIC_DEFAULT = false;

        //tile pattern orienation for different tiles (multitiles)
        [ExportProperty]
        private const String KEY_CFG_TILE_PATTERN_USE_MULTITILE_ORIENTATION = "UseRandomOrientationForMultitiles";
        /// <summary>
        /// Random orientation for multitiles defaults to the bool true.
        /// </summary>
        private const Boolean KEY_CFG_TILE_PATTERN_USE_MULTITILE_ORIENTATION_DEFAULT = true;
        //picture projection distance for view3d
        [ExportProperty]
        private const string KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_HEIGHT = "WallTileViewProjectionLineHeight";
        /// <summary>
        /// Projection line height defaults to "2000" and its imperial twin to "2032", as separate
        /// literals.
        /// </summary>
        private const String KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_HEIGHT_DEFAULT = "2000";

        [ExportProperty]
        private const string KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_HEIGHT_IMPERIAL = "WallTileViewProjectionLineHeight_I";
        private const String KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_HEIGHT_IMPERIAL_DEFAULT = "2032";

        [ExportProperty]
        private const string KEY_CFG_ROOFBEVELDEPTH_VIEW_PROJECTION_LINE_ENABLE = "RoofBevelDepth2MProjectionLineEnable";
        /// <summary>
        /// Both projection line enable defaults are the capitalised string "True"; bool.Parse
        /// accepts it the same as "true".
        /// </summary>
        private const String KEY_CFG_ROOFBEVELDEPTH_VIEW_PROJECTION_LINE_ENABLE_DEFAULT = "True";

        [ExportProperty]
        private const string KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_ENABLE = "WallTileViewProjectionLineEnable";
        private const String KEY_CFG_TILEWALL_VIEW_PROJECTION_LINE_ENABLE_DEFAULT = "True";

        //frame frequency for creating videos
        [ExportProperty]
        private const string KEY_CFG_VIDEO_FRAMERATE = "videoFrameRate";
        /// <summary>
        /// Video frame rate is kept as the string "1600".
        /// </summary>
        private const String KEY_CFG_VIDEO_FRAMERATE_DEFAULT = "1600";

        // default camera field of view angle
        [ExportProperty]
        private const string PROPERTY_CAMERA_VIEW_ANGLE = "defaultCameraViewAngle";
        /// <summary>
        /// The camera view angle default is the string "45", so int.Parse gives 45.
        /// </summary>
        private const string PROPERTY_CAMERA_VIEW_ANGLE_DEFAULT = "45";

        //default tile pattern orientation
        [ExportProperty]
        private const string KEY_CFG_TILE_PATTERN_ORIENTATION = "DefaultTilesOrientation";
        /// <summary>
        /// Tile pattern orientation defaults to the string "0".
        /// </summary>
        private const String KEY_CFG_TILE_PATTERN_ORIENTATION_DEFAULT = "0";

        //wallboard top left offset from the region walls
        [ExportProperty]
        private const string KEY_CFG_WALLBOARD_BOTTOM_OFFSET = "WallBoardBottomOffset";
        /// <summary>
        /// Wallboard bottom offset defaults to "100". Fixed size defaults to "false", and fixed
        /// width and height to "1000" each.
        /// </summary>
        private const String KEY_CFG_WALLBOARD_BOTTOM_OFFSET_DEFAULT = "100";

        [ExportProperty]
        private const string KEY_CFG_WALLBOARD_USE_FIXED_SIZE = "key-wallboard-use-fixed-size";
        private const String KEY_CFG_WALLBOARD_USE_FIXED_SIZE_DEFAULT = "false";
        [ExportProperty]
        private const string KEY_CFG_WALLBOARD_FIXED_WIDTH = "key-wallboard-fixed-width";
        private const String KEY_CFG_WALLBOARD_FIXED_WIDTH_DEFAULT = "1000";
        [ExportProperty]
        private const string KEY_CFG_WALLBOARD_FIXED_HEIGHT = "key-wallboard-fixed-height";
        private const String KEY_CFG_WALLBOARD_FIXED_HEIGHT_DEFAULT = "1000";

        //360 degree view screenshots
        [ExportProperty]
        private const string KEY_CFG_RANDOM_VIEWPOINT_TRANSITIONS = "use-random-viewpoint-order";
        /// <summary>
        /// Random viewpoint order and camera animation between viewpoints both default to "false".
        /// </summary>
        private const string KEY_CFG_RANDOM_VIEWPOINT_TRANSITIONS_DEFAULT = "false";
        [ExportProperty]
        private const string KEY_CFG_ANIMATE_CAMERA_BETWEEN_VIEWPOINT_CHANGES = "animate-camera-during-viewpoints-change";
        private const string KEY_CFG_ANIMATE_CAMERA_BETWEEN_VIEWPOINT_CHANGES_DEFAULT = "false";

        //Count of photos to generate
        private const string KEY_CFG_QUANTITY_OF_LAYOUTS_TO_GENERATE = "quantity-of-layouts-to-generate";
        /// <summary>
        /// The number of layouts to generate defaults to the int 20.
        /// </summary>
        private const int KEY_CFG_QUANTITY_OF_LAYOUTS_TO_GENERATE_DEFAULT = 20;

        //360 drop object option
        private const string KEY_CFG_ALLOW_DROPPING_SANITARY_OBJECTS = "allow-drop-sanitary-objects";
        /// <summary>
        /// Dropping sanitary objects and snapping them to the tile grid both default to the bool
        /// true.
        /// </summary>
        private const Boolean KEY_CFG_ALLOW_DROPPING_SANITARY_OBJECTS_DEFAULT = true;

        private const string KEY_CFG_SNAP_SANITARY_OBJECTS_TO_TILE_GRID = "snap-sanitary-objects-to-tile-grid";
        private const Boolean KEY_CFG_SNAP_SANITARY_OBJECTS_TO_TILE_GRID_DEFAULT = true;

        // preferences for sanitary objects
        private const string KEY_CFG_DISTANCE_BETWEEN_WC_BIDET = "distance-between-wc-bidet";
        /// <summary>
        /// Distance, width, height and thickness for the wc-bidet mural all default to the double
        /// -1.
        /// </summary>
        private const double KEY_CFG_DISTANCE_BETWEEN_WC_BIDET_DEFAULT = -1;
        private const string KEY_CFG_WIDTH_MURAL_WC_BIDET = "width-mural-wc-bidet";
        private const double KEY_CFG_WIDTH_MURAL_WC_BIDET_DEFAULT = -1;
        private const string KEY_CFG_HEIGHT_MURAL_WC_BIDET = "height-mural-wc-bidet";
        private const double KEY_CFG_HEIGHT_MURAL_WC_BIDET_DEFAULT = -1;
        private const string KEY_CFG_THICKNESS_MURAL_WC_BIDET = "thickness-mural-wc-bidet";
        private const double KEY_CFG_THICKNESS_MURAL_WC_BIDET_DEFAULT = -1;
        /// <summary>
        /// The LED light and foot space keys for baths have no default constants.
        /// </summary>
        private const string KEY_CFG_CREATE_LED_LIGHT_FOR_BATH = "CreateLedLightForBath";
        private const string KEY_CFG_CREATE_FOOTSPACE_FOR_BATH = "CreateFootSpaceForBath";

        //Bathtube footspace
        [ExportProperty]
        private const string KEY_CFG_BATHTUBE_FOOTSPACE_DEPTH = "BathtubFootSpaceDepth";

        /// <summary>
        /// The bath foot-space depth and height keys and their _I twins have no defaults.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_BATHTUBE_FOOTSPACE_DEPTH_IMPERIAL = "BathtubFootSpaceDepth_I";

        [ExportProperty]
        private const string KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT = "BathtubFootSpaceHeight";

        [ExportProperty]
        private const string KEY_CFG_BATHTUBE_FOOTSPACE_HEIGHT_IMPERIAL = "BathtubFootSpaceHeight_I";

        /// <summary>
        /// The ExtendMural default "false" is declared after the two adjoining-distance keys, which
        /// have no defaults.
        /// </summary>
        private const string KEY_CFG_EXTEND_MURAL = "ExtendMural";

        //Mural extension
        [ExportProperty]
        private const string KEY_CFG_MAX_SANIMURAL_ADJOINING_DISTANCE = "MaxSaniMuralAdjoiningDistance";

        [ExportProperty]
        private const string KEY_CFG_MAX_SANIMURAL_ADJOINING_DISTANCE_IMPERIAL = "MaxSaniMuralAdjoiningDistance_I";
        private const string KEY_CFG_EXTEND_MURAL_DEFAULT = "false";

        //Preferences of switch on and off hatch filling for construction materials

        private const string KEY_CFG_KEY_USE_HATCH_REGION_FILLING = "UseHatchRegionFilling";
        /// <summary>
        /// The hatch filling default and the two constants next to the curtain and print-grid keys
        /// all hold "false".
        /// </summary>
        private const string KEY_CFG_KEY_USE_HATCH_REGION_FILLING_DEFAULT = "false";

        private const string KEY_CFG_KEY_SHOW_VIEW3D_CURTAINS = "ShowView3DCurtains";
        private const string KEY_CFG_KEY_USE_HATCH_REGION_FILLING_DEFAULT_VALUE = "false";

        private const string KEY_CFG_KEY_SHOW_VIEW3D_PRINTGRID = "ShowView3DPrintGrid";
        private const string KEY_CFG_KEY_USE_HATCH_REGION_FILLING_DEFAULT_VALUE_FALSE = "false";

        [ExportProperty]
        private const string KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID = "ShowView3DLandGrid";  //ShowView3DLandGrid
        /// <summary>
        /// The land grid default is the string "0", not a flag string.
        /// </summary>
        private const string KEY_CFG_KEY_SHOW_VIEW3D_LANDGRID_DEFAULT = "0";

        /// <summary>
        /// Marked key for the room rotation angle, with no default constant in this class.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_OPENVR_ROOM_ROTATION_ANGLE = "OpenVRRoomRotationAngle";

        [ExportProperty]
        private const string KEY_CFG_PHOTOTUNING_FAST_SIZE = "PhototuningFastSize";
        /// <summary>
        /// Worked example: "1920, 1080" splits on ',' into "1920" and " 1080", and int.Parse
        /// accepts both. The global picture size default "1024, 768" has the same form.
        /// </summary>
        private const string KEY_CFG_PHOTOTUNING_FAST_SIZE_DEFAULT = "1920, 1080";

        //global picture size, these defaults will be used if new picture format or size is not defined 
        private const string KEY_CFG_GLOBAL_PICTURE_SIZE = "GlobalPictureSize";
        private const string KEY_CFG_GLOBAL_PICTURE_SIZE_DEFAULT = "1024, 768";

        /// <summary>
        /// The custom colors key has no default constant in this class.
        /// </summary>
        private const string CUSTOM_COLORS_KEY_CFG = "CustomColors";

        //Output settings
        private const string KEY_CONFIGURATION_FOLDER = "output-labels-folder-path";
        private const string KEY_USE_LABEL_KEYS_DEFAULT = "true";

        private const string KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY = "show-all-dimensions-on-output-plans";
        /// <summary>
        /// The default stored under "show-all-dimensions-on-output-plans" is "false".
        /// </summary>
        private const string KEY_CFG_OUTPUT_WITH_FAVORITE_VIEWPOINTS_SAVING_ONLY_DEFAULT = "false";

        private const string KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT = "ChainDimensionTypeFromOneSide";
        /// <summary>
        /// Chain dimensioning from one side defaults to "true". The from-left key after it has no
        /// default.
        /// </summary>
        private const string KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_PLAN_OUTPUT_DEFAULT = "true";

        private const string KEY_CFG_DIMENSIONTYPE_FROM_ONE_SIDE_LEFT_SIDE_PLAN_OUTPUT = "ChainDimensionTypeFromLeft";

        //constants for form's fields
        private const string KEY_CFG_SELECTED_TEXTURE = "selectedTextureFileName";

        /// <summary>
        /// The selected texture defaults to an empty string, and the ruler font size to "12".
        /// </summary>
        private const string SELECTED_TEXTURE_DEFAULT = "";
        private const string KEY_CFG_RULER_FONT_SIZE = "RulerFontSize";
        private const string KEY_CFG_RULER_FONT_SIZE_DEFAULT = "12";

        private const string KEY_CFG_DIMENSIONS_FONT_NAME = "DimensionFontName";
        /// <summary>
        /// Dimension font defaults are "Arial", size "8" and the three-part color "0, 0, 0". Line
        /// thickness is the float 0.1f.
        /// </summary>
        private const string KEY_CFG_DIMENSIONS_FONT_NAME_DEFAULT = "Arial";

        private const string KEY_CFG_DIMENSIONS_FONT_SIZE = "DimensionFontSize";
        private const string KEY_CFG_DIMENSIONS_FONT_SIZE_DEFAULT = "8";

        private const string KEY_CFG_DIMENSIONS_FONT_COLOR = "DimensionFontColor";
        private const string KEY_CFG_DIMENSIONS_FONT_COLOR_DEFAULT = "0, 0, 0";

        private const string KEY_CFG_DIMENSIONS_LINE_THICKNESS = "DimensionLineThickness";
        private const float KEY_CFG_DIMENSIONS_LINE_THICKNESS_DEFAULT = 0.1f;

        private const string KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE = "OutputObjectsMaxWallDistance";
        /// <summary>
        /// The maximum wall distance for output objects defaults to "15". Its _I twin has no
        /// default.
        /// </summary>
        private const string KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_DEFAULT = "15";
        private const string KEY_CFG_DESCRIPTION_FROM_PARENT_OBJECT_TO_WALL_MAX_DISTANCE_IMPERIAL = "OutputObjectsMaxWallDistance_I";

        private const string KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT = "OutputMuralMinSize";
        /// <summary>
        /// The key string here is "OutputMuralMinSize", with default "40". Its _I twin has no
        /// default.
        /// </summary>
        private const string KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_DEFAULT = "40";
        private const string KEY_CFG_MAX_IMAGE_SIZE_IN_OUTPUT_IMPERIAL = "OutputMuralMinSize_I";

        //dimensions settings
        private const string KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR_DEFAULT = "true";

        /// <summary>
        /// Showing aperture height on the floor plan defaults to "true", declared before its key.
        /// </summary>
        private const string KEY_CFG_SHOW_APERTURE_HEIGHT_ON_FLOOR = "ShowApertureHeightOnFloorPlan";

        //dimension extension linesp
        private const string KEY_CFG_DIMENSIONS_EXTENSION_LINES_COLOR = "DimensionExtensionLineColor";
        private const string KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS = "DimensionExtensionLineThickness";
        
        /// <summary>
        /// Extension line thickness is the float 0.1f (its constant is spelt DEFUALT), and the
        /// style is the int 1. The color key has no default.
        /// </summary>
        private const float KEY_CFG_DIMENSIONS_EXTENSION_LINES_THICKNESS_DEFUALT = 0.1f;
        
        private const string KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE = "DimensionExtensionLineStyle";
        private const int KEY_CFG_DIMENSIONS_EXTENSION_LINES_STYLE_DEFUALT = 1;

        //colored output
        private const string KEY_CFG_KEY_COLOR_BY_CATEGORY_DEFAULT = "true";
        /// <summary>
        /// Coloring dimensions by category defaults to "true". Every category color default below
        /// is a three-part string, and several share values: sanitary and water connection use "0,
        /// 0, 255", while furniture, base cabinet and wall cabinet use "191, 128, 64".
        /// </summary>
        private const string KEY_CFG_KEY_COLOR_BY_CATEGORY = "ColorDimensionsByCategory";
        private const string KEY_CFG_WALLS_DIMENSIONS_COLOR = "WallDimensionColor";
        private const string KEY_CFG_WALLS_DIMENSIONS_COLOR_DEFAULT = "0, 0, 0";
        private const string KEY_CFG_MURAL_DIMENSIONS_COLOR = "MuralDimensionColor";
        private const string KEY_CFG_MURAL_DIMENSIONS_COLOR_DEFAULT = "122, 122, 122";
        private const string KEY_CFG_GROUP_DIMENSIONS_COLOR = "GroupDimensionColor";
        private const string KEY_CFG_GROUP_DIMENSIONS_COLOR_DEFAULT = "0, 0, 0";
        private const string KEY_CFG_APERTURE_DIMENSIONS_COLOR = "ApertureDimensionColor";
        private const string KEY_CFG_APERTURE_DIMENSIONS_COLOR_DEFAULT = "0, 0, 0";
        private const string KEY_CFG_SANITARY_DIMENSIONS_COLOR = "SanitaryDimensionColor";
        private const string KEY_CFG_SANITARY_DIMENSIONS_COLOR_DEFAULT = "0, 0, 255";
        private const string KEY_CFG_ARMATURE_DIMENSIONS_COLOR = "ArmatureDimensionColor";
        private const string KEY_CFG_ARMATURE_DIMENSIONS_COLOR_DEFAULT = "157, 157, 255";
        private const string KEY_CFG_FURNITURE_DIMENSIONS_COLOR = "FurnitureDimensionColor";
        private const string KEY_CFG_FURNITURE_DIMENSIONS_COLOR_DEFAULT = "191, 128, 64";
        private const string KEY_CFG_BASECABINET_DIMENSIONS_COLOR = "BaseCabinetDimensionColor";
        private const string KEY_CFG_BASECABINET_DIMENSIONS_COLOR_DEFAULT = "191, 128, 64";
        private const string KEY_CFG_WALLCABINET_DIMENSIONS_COLOR = "WallCabinetDimensionColor";
        private const string KEY_CFG_WALLCABINET_DIMENSIONS_COLOR_DEFAULT = "191, 128, 64";
        private const string KEY_CFG_ELECTRICAL_DIMENSIONS_COLOR = "ElectricalDimensionColor";
        private const string KEY_CFG_ELECTRICAL_DIMENSIONS_COLOR_DEFAULT = "255, 0, 0";
        private const string KEY_CFG_HEATING_DIMENSIONS_COLOR = "HeatingDimensionColor";
        private const string KEY_CFG_HEATING_DIMENSIONS_COLOR_DEFAULT = "255, 128, 0";
        private const string KEY_CFG_WATER_CONNECTION_DIMENSIONS_COLOR = "WaterConnectionDimensionColor";
        private const string KEY_CFG_WATER_CONNECTION_DIMENSIONS_COLOR_DEFAULT = "0, 0, 255";

        private const string KEY_CFG_OTHER_SANITARY_OBJECTS_DIMENSIONS_COLOR = "OthersSanitaryDimensionColor";
        /// <summary>
        /// Other sanitary objects default to "0, 0, 0", like walls, groups and apertures.
        /// </summary>
        private const string KEY_CFG_OTHER_SANITARY_OBJECTS_DIMENSIONS_COLOR_DEFAULT = "0, 0, 0";

        //output pen settings
        private const string KEY_CFG_OUTPUT_LINE_WIDTH = "OutputLineWidth";
        /// <summary>
        /// Output line width defaults to the float 0.25f, and the line color to "0, 0, 0".
        /// </summary>
        private const float KEY_CFG_OUTPUT_LINE_WIDTH_DEFAULT = 0.25f;

        private const string KEY_CFG_OUTPUT_LINE_COLOR = "OutputLineColor";
        private const string KEY_CFG_OUTPUT_LINE_COLOR_DEFAULT = "0, 0, 0";

        private const string KEY_CFG_SOLID_PEN_LINE = "EnabledOutputLineStartCap";
        /// <summary>
        /// By its string, this key is EnabledOutputLineStartCap, with default "true"; the end cap
        /// key below defaults to "false".
        /// </summary>
        private const string KEY_CFG_SOLID_PEN_LINE_DEFAULT = "true";

        private const string KEY_CFG_CAP_ON_OUTPUT_LINE = "EnabledOutputLineEndCap";
        private const string KEY_CFG_CAP_ON_OUTPUT_LINE_DEFAULT = "false";

        //preferences for labels
        private const string KEY_CFG_LABEL_FONT_NAME = "LabelFontName";
        private const string KEY_CFG_LABEL_FONT_SIZE = "LabelFontSize";
        private const string KEY_CFG_LABEL_FONT_COLOR = "LabelFontColor";

        private const String KEY_CFG_LABEL_BACKGROUNDCOLOR = "LabelBackgroundColor";
        private const String KEY_CFG_LABEL_FRAMECOLOR = "LabelFrameColor";
        /// <summary>
        /// The label hatch style key has no default constant in this class.
        /// </summary>
        private const string KEY_CFG_LABEL_BACKGROUND_HATCHSTYLE = "LabelBackgroundHatchStyle";

        private const String KEY_CFG_LABEL_HATCHCOLOR = "LabelHatchColor";
        private const string KEY_CFG_LABEL_BACKGROUNDHATCH_LINESTEP = "LabelBackgroundHatchLineStep";
        private const string KEY_CFG_LABEL_BACKGROUNDHATCH_ANGLE = "LabelBackgroundHatchAngle";

        /// <summary>
        /// Label defaults: font "Arial", size "8", hatch line step "1" and angle "135". All four
        /// label colors are four-part strings, unlike the three-part dimension colors, so code
        /// reading both families cannot assume a fixed part count.
        /// </summary>
        private const string KEY_CFG_LABEL_FONT_NAME_DEFAULT = "Arial";
        private const string KEY_CFG_LABEL_FONT_SIZE_DEFAULT = "8";
        private const String KEY_CFG_LABEL_FONT_COLOR_DEFAULT = "255, 0, 0, 0";
        private const String KEY_CFG_LABEL_BACKGROUNDCOLOR_DEFAULT = "0, 255, 255, 255";

        private const String KEY_CFG_LABEL_FRAMECOLOR_DEFAULT = "0, 0, 0, 0";
        private const String KEY_CFG_LABEL_HATCHCOLOR_DEFAULT = "255, 0, 0, 0";

        private const String KEY_CFG_LABEL_BACKGROUNDHATCH_LINESTEP_DEFAULT = "1";
        private const String KEY_CFG_LABEL_BACKGROUNDHATCH_ANGLE_DEFAULT = "135";

        //doorsAndvWindows_config_NAMES
        //default
        private const string KEY_CFG_OUTPUT_SYMBOLS_COLOR = "OutputSymbolsColor";

        private const string KEY_CFG_ELECTRICAL_SYMBOLS_COLOR = "ElectricalSymbolsColor";

        /// <summary>
        /// Output symbols default to the three-part "0, 0, 0", while electrical symbols use the
        /// four-part "255, 255, 0, 0".
        /// </summary>
        private const string KEY_CFG_OUTPUT_SYMBOLS_COLOR_DEFAULT = "0, 0, 0";
        private const string KEY_CFG_ELECTRICAL_SYMBOLS_COLOR_DEFAULT = "255, 255, 0, 0";

        //default
        private const string KEY_CFG_OUTPUT_INDEX_FONT_NAME = "OutputIndexFontName";
        private const string KEY_CFG_OUTPUT_INDEX_FONT_SIZE = "OutputIndexFontSize";
        private const string KEY_CFG_OUTPUT_INDEX_COLOR = "OutputIndexColor";

        /// <summary>
        /// Index font defaults are "Arial", size "8" and color "0, 0, 0".
        /// </summary>
        private const string KEY_CFG_OUTPUT_INDEX_FONT_NAME_DEFAULT = "Arial";
        private const string KEY_CFG_OUTPUT_INDEX_FONT_SIZE_DEFAULT = "8";
        private const string KEY_CFG_OUTPUT_INDEX_COLOR_DEFAULT = "0, 0, 0";

        //default
        private const string KEY_CFG_SAVE_ONLY_FAVORITE_VIEWPOINTS_FLAG = "SaveOnlyFavoritesViewpoints";
        /// <summary>
        /// Saving only favourite viewpoints defaults to "false".
        /// </summary>
        private const string KEY_CFG_SAVE_ONLY_FAVORITE_VIEWPOINTS_FLAG_DEFAULT = "false";

        //Favorite viewpoints default names setting
        [ExportProperty]
        private const string KEY_CFG_VIEWPOINTS_DEFAULT_NAMES = "DefaultFavoriteViewpointsNames";
        private const string KEY_CFG_VIEWPOINTS_DEFAULT_NAMES_DEFAULT = "";
        /// <summary>
        /// The separator for default favourite viewpoint names is a comma, paired with an empty
        /// default list.
        /// </summary>
        private const char KEY_CFG_VIEWPOINTS_NAMES_SEPARATOR = ',';

        //Favorite viewpoints default names setting
        [ExportProperty]
        private const string KEY_CFG_VIEWPOINTS_ORDER = "ViewpointsOrder";
        /// <summary>
        /// Worked example: splitting this default on ',' gives 24 viewpoint names, from
        /// "FromDoorViewpoint1" to "FrontViewpoint". There are no spaces after the commas, so the
        /// entries need no trimming, unlike the color lists.
        /// </summary>
        private const string KEY_CFG_VIEWPOINTS_ORDER_DEFAULT = "FromDoorViewpoint1,SideViewOfWashBasin1,SideViewOfWashbasinArmatureViewpoint1,SideViewOfBathViewpoint1,SideViewOfBathArmatureViewpoint1,SideViewOfShowerViewpoint1,SideViewOfShowerArmatureViewpoint1,SideViewOfToiletViewpoint1,SideViewOfFlushViewpoint1,SideViewOfBidetViewpoint1,SideViewOfBidetArmatureViewpoint1,TopViewpoint,ToDoorViewpoint1,CatViewFromDoorViewpoint1,WashbasinTopViewpoint1,BathTopViewpoint1,ToiletTopViewpoint1,SittingInBathViewpoint1,SittingOnToiletViewpoint1,CenterViewpoint,LeftViewpoint,RightViewpoint,BackViewpoint,FrontViewpoint";
        private const char KEY_CFG_VIEWPOINTS_ORDER_SEPARATOR = ',';
        //current material for mural construction
        [ExportProperty]
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_MURAL_CONSTRUCT = "MuralBuildingMaterialId";
        /// <summary>
        /// The mural building material ID defaults to "3".
        /// </summary>
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_MURAL_CONSTRUCT_DEFAULT_VALUE = "3";

        [ExportProperty]
        private const string MURAL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY = "MuralBuildingMaterialHatchedLineColor";

        /// <summary>
        /// Mural hatch line color defaults to "64, 64, 64", and the back color to "255, 255, 255".
        /// The solid color below is the four-part "76, 169, 169, 169".
        /// </summary>
        private const string MURAL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_DEFAULT_VALUE = "64, 64, 64";

        /// <summary>
        /// The mural contour line type key has no default constant.
        /// </summary>
        [ExportProperty]
        private const string KEY_CFG_CONT_LINE_TYPE = "MuralContourLineType";
        [ExportProperty]
        private const string MURAL_CONSTRUCT_MATERIAL_HATCHED_LINE_BACK_COLOR_KEY = "MuralBuildingMaterialHatchedLineBackColor";
        private const string MURAL_CONSTRUCT_MATERIAL_HATCHED_LINE_BACK_COLOR_DEFAULT_VALUE = "255, 255, 255";

        [ExportProperty]
        private const string MURAL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY = "MuralBuildingMaterialSolidColor";
        private const string MURAL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE = "76, 169, 169, 169";

        //for covering layer for main building material
        [ExportProperty]
        private const string KEY_CFG_COVERING_LAYER_LINE_COLOR_FOR_MURAL = "MuralCoveringLayerLineColor";
        /// <summary>
        /// Mural covering layer defaults: color "255, 0, 0", style "2", thickness "0" and enabled
        /// "false". The constant names spell POVERING and LAYAER, while the strings read Covering
        /// and Layer.
        /// </summary>
        private const string KEY_CFG_COVERING_LAYER_LINE_COLOR_DEFAULT_KEY_VALUE = "255, 0, 0";

        [ExportProperty]
        private const string KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL = "MuralCoveringLayerLineStyle";
        private const string KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_MURAL_DEFAULT_VALUE = "2";

        [ExportProperty]
        private const string KEY_CFG_POVERING_LAYER_THICKNESS_FOR_MURAL = "MuralCoveringLayerThickness";
        private const string KEY_CFG_POVERING_LAYER_THICKNESS_FOR_MURAL_DEFAULT_VALUE = "0";

        [ExportProperty]
        private const string KEY_CFG_ENABLED_COVERING_LAYAER_FOR_MURALS = "EnabledCoveringLayerForMurals";
        private const string KEY_CFG_ENABLED_POVERING_LAYAER_FOR_MURALS_DEFAULT_VALUE = "false";

        //current material for wall construction
        [ExportProperty]
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT = "WallBuildingMaterialId";
        /// <summary>
        /// The wall building material ID defaults to "3", the same as for murals.
        /// </summary>
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_WALL_CONSTRUCT_DEFAULT_VALUE = "3";

        [ExportProperty]
        private const string WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_KEY = "WallBuildingMaterialHatchedLineColor";
        private const string WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_COLOR_DEFAULT_VALUE = "64, 64, 64";

        [ExportProperty]
        private const string WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_BACK_COLOR_KEY = "WallBuildingMaterialHatchedLineBackColor";
        private const string WALL_CONSTRUCT_MATERIAL_HATCHED_LINE_BACK_COLOR_DEFAULT_VALUE = "255, 255, 255";

        [ExportProperty]
        private const string WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_KEY = "WallBuildingMaterialSolidColor";
        /// <summary>
        /// The wall solid color is the four-part "128, 169, 169, 169". It differs from the mural
        /// solid color only in its first part.
        /// </summary>
        private const string WALL_CONSTRUCT_MATERIAL_SOLID_COLOR_DEFAULT_VALUE = "128, 169, 169, 169";

        //for covering layer for main building material
        [ExportProperty]
        private const string KEY_CFG_WALLS_CONT_LINE_TYPE = "WallContourLineType";

        [ExportProperty]
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_WALL_SURFACE_INTERNAL = "WallSurfaceMaterialId";
        /// <summary>
        /// The wall and mural surface material IDs share the default "BASE MATERIALS:13254".
        /// </summary>
        private const string KEY_CFG_SELECTED_MATERIAL_FOR_WALL_SURFACE_INTERNAL_DEFAULT_VALUE = "BASE MATERIALS:13254";

        [ExportProperty]
        private const string KEY_CFG_COVERING_LAYER_LINE_COLOR_FOR_WALL = "WallCoveringLayerLineColor";
        /// <summary>
        /// Wall covering layer defaults: color "255, 0, 0", style "2", thickness "15" (the _I twin
        /// has none) and enabled "false".
        /// </summary>
        private const string KEY_CFG_COVERING_LAYER_LINE_COLOR_FOR_WALL_DEFAULT_VALUE = "255, 0, 0";

        [ExportProperty]
        private const string KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_WALL = "WallCoveringLayerLineStyle";
        private const string KEY_CFG_POVERING_LAYER_LINE_STYLE_FOR_WALL_DEFAULT_VALUE = "2";

        [ExportProperty]
        private const string KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL = "WallCoveringLayerThickness";
        private const string KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_DEFAULT_VALUE = "15";

        [ExportProperty]
        private const string KEY_CFG_POVERING_LAYER_THICKNESS_FOR_WALL_IMPERIAL = "WallCoveringLayerThickness_I";

        [ExportProperty]
        private const string KEY_CFG_ENABLED_COVERING_LAYAER_FOR_WALLS = "EnabledCoveringLayerForWalls";
        private const string KEY_CFG_ENABLED_POVERING_LAYAER_FOR_WALLS_DEFAULT_VALUE = "false";

        [ExportProperty]
        private const string KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL = "RoomObjectsWallProjectionDistance";
        /// <summary>
        /// The projection distance for room objects from a wall defaults to "161".
        /// </summary>
        private const string KEY_CFG_MAX_DISTANCE_ROOM_OBJECTS_FROM_WALL_DEFAULT_VALUE = "161";

        [ExportProperty]
        private const string KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL = "MuralSurfaceMaterialId";
        private const string KEY_CFG_SELECTED_MURAL_MATERIAL_FOR_SURFACE_INTERNAL_DEFAULT_VALUE = "BASE MATERIALS:13254";

        // Use Hatching VS "No Fill"
        private const string KEY_CFG_KEY_CONSTRUCTION_FILL = "UseHatchConstructionFilling";
        /// <summary>
        /// Hatch construction filling defaults to "false".
        /// </summary>
        private const string KEY_CFG_KEY_USE_HATCH_CONSTRUCTION_FILL_DEFAULT = "false";

        //for zoom out and hiding walls
        private const String KEY_CFG_KEY_AUTO_HIDE_WALLS_AND_CEIL = "AutoHideWallsAndCeil";
        /// <summary>
        /// Auto-hiding walls and ceiling defaults to "true", and the ceiling distance before hiding
        /// to "401".
        /// </summary>
        private const String KEY_CFG_KEY_AUTO_HIDE_WALLS_AND_CEIL_DEFAULT = "true";

        private const String KEY_CFG_KEY_DISTANCE_TO_CEIL_BEFOR_WALL_HIDE = "DistanceToCeilingForHidingObjects";
        private const String KEY_CFG_KEY_DISTANCE_TO_CEIL_BEFOR_WALL_HIDE_DEFAULT = "401";

        //lighting focuses
        private const String KEY_CFG_KEY_PLACE_FOCUS_ALONG_WALLS = "PlaceFocusLightsAlongForWall";
        /// <summary>
        /// Placing focus lights along walls and inside hollows both default to "true".
        /// </summary>
        private const String KEY_CFG_KEY_PLACE_FOCUS_ALONG_WALLS_DEFAULT = "true";

        private const String KEY_CFG_KEY_PLACE_FOCUS_IN_HOLLOWS = "PlaceFocusLightsInsideHollows";
        private const String KEY_CFG_KEY_PLACE_FOCUS_IN_HOLLOWS_DEFAULT = "true";

        [ExportProperty]
        private const String KEY_CFG_KEY_CREATE_EDGE = "AutocreateEdges";
        /// <summary>
        /// Edge defaults: auto-create "true", edge type "0", edge profile ID "4329" and LED profile
        /// ID "4368".
        /// </summary>
        private const String KEY_CFG_KEY_CREATE_EDGE_DEFAULT = "true";

        [ExportProperty]
        private const String KEY_CFG_KEY_DEFAULT_EDGE_TYPE = "DefaultEdgeType";
        private const String KEY_CFG_KEY_DEFAULT_EDGE_TYPE_DEFAULT_VALUE = "0";

        [ExportProperty]
        private const String KEY_CFG_KEY_EDGE_PROFILE_ID = "EdgeProfileId";
        private const String KEY_CFG_KEY_EDGE_PROFILE_ID_DEFAULT_VALUE = "4329";

        private const String KEY_CFG_KEY_LED_PROFILE_ID = "LedProfileId";
        private const String KEY_CFG_KEY_LED_PROFILE_ID_DEFAULT_VALUE = "4368";

        /// <summary>
        /// Marked key for fixed glue consumption, with no default constant in this class.
        /// </summary>
        [ExportProperty]
        private const String KEY_CFG_KEY_FIXED_GLUE_CONSUMPTION = "GlueConsumptionFixed";

        private const string KEY_CFG_DEFAULT_SORTING_TYPE_ROOM_ELEMENTS = "DefaultRoomElementSortingType";

        /// <summary>
        /// Room element sorting defaults to "1".
        /// </summary>
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_ROOM_ELEMENTS_DEFAULT_VALUE = "1";

        //for grouping of room elements

        private const string KEY_CFG_GROUPED_IN_SIDEEXPLORER = "GroupObjectsInSideExplorer";
        private const string KEY_CFG_GROUPED_IN_SIDEEXPLORER_KITCHEN = "GroupObjectsInSideExplorerKitchen";
        private const string KEY_CFG_GROUPED_LIGHTS = "GroupLightsInSideExplorer";
        /// <summary>
        /// Grouping in the side explorer defaults to "false", kitchen grouping to "true" and light
        /// grouping to "false".
        /// </summary>
        private const string KEY_CFG_GROUPED_IN_SIDEEXPLORER_DEFAULT_VALUE = "false";
        private const string KEY_CFG_GROUPED_IN_SIDEEXPLORER_KITCHEN_DEFAULT_VALUE = "true";
        private const string KEY_CFG_GROUPED_LIGHTS_DEFAULT_VALUE = "false";
        private const string KEY_CFG_GROUP_ORDER = "OrderGroupsInSideExplorer";
        /// <summary>
        /// Worked example: splitting on ';' gives 9 group names, from "Sanitary" to "Undefined".
        /// </summary>
        private const string KEY_CFG_GROUP_ORDER_DEFAULT_VALUE = "Sanitary;Armature;Furniture;Accessory;Decoration;Electrical;Heating;Storage;Undefined";

        //default sorting types
        //for tile materials 
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_TILES = "DefaultTileSortingType";

        /// <summary>
        /// Sorting defaults: tiles "1", materials "2" and edges "2".
        /// </summary>
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_TIES_DEFAULT_VALUE = "1";//by favorites;

        //for construction materials 
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_MATERIALS = "DefaultMaterialSortingType";
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_MATERIALS_DEFAULT_VALUE = "2";

        //for edges
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_EDGES = "DefaultEdgeSortingType";
        private const string KEY_CFG_DEFAULT_SORTING_TYPE_EDGES_DEFAULT_VALUE = "2";

        // preferences for dragdrop sanitary objects to creation tool
        private const String DRAGDROP_SANI_TILE_MAX_DISTANCE = "MaxDistanceToFitTileGrid";
        /// <summary>
        /// Maximum distance to fit the tile grid defaults to "100".
        /// </summary>
        private const String DRAGDROP_SANI_TILE_MAX_DISTANCE_DEFAULT = "100";

        private const string KEY_CFG_OUTPUT_CONFIGINURATIONS_FOLDER = "OutputConfigurationsFolder";

        //add standard plan scales
        private const string KEY_CFG_STANDART_OUTPUT_PLANS_SCALES = "StandardOutputScales";
        /// <summary>
        /// Worked example: splitting on ';' gives 11 scales, from 2 to 100. This list has no
        /// separator constant of its own.
        /// </summary>
        private const string KEY_CFG_STANDART_OUTPUT_PLANS_SCALES_DEFAULT_VALUE = "2;4;5;10;20;25;30;35;40;50;100";

        //plan output settings will be saved with project
        private const string KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT = "SaveOutputSettingsWithProject";
        /// <summary>
        /// Saving output settings with the project defaults to "false". The placement, sorting,
        /// cache and joint color keys that follow have no defaults.
        /// </summary>
        private const string KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT_DEFAULT_VALUE = "false";

        //this key defines if the user wants that the object should be placed close to Active basket
        private const string PLACE_GROUPS_FROM_ACTIVE_BASKET_KEY = "PlaceGroupsFromActiveBasket";

        // This KEY is used to sort the combiantion objects in property grid
        // IMPORTANT -- DON'T CHNAGE OR REMOVE THE KEY
        // USED TO SAVE THE SORTED LIST OF COMBINATION OBJECT PER ID
        // SORTING THE LIST WILL BE DONE FROM THE PROPERTY GRID AT RUNTIME
        private const string SORTED_IDM_COMBINATION_OBJECT_FILTERS = "SortedIDMCombinationObjectFilters";

        //key to build cache for project folder, now cache is building during the filetree is calulated firstly
        private const string KEY_CFG_USE_CACHE_FOR_PROJECT_FOLDER_TREE = "UseCacheForProjectFolderTree";

        //key for adjust joiint color
        private const string KEY_CFG_AUTO_DETECT_JOINT_COLOR = "AutoDetectJointColor";

        // show price button **************************
        private const string KEY_CFG_KEY_SHOW_PRICE_BUTTON = "ShowPriceButton";
        /// <summary>
        /// The show-price and mask-price button keys have no defaults, and neither does the debug
        /// log key after them.
        /// </summary>
        private const string KEY_CFG_KEY_MASK_PRICE_BUTTON = "MaskPriceButton";

        // DEBUG logging for custumer Json
        private const string KEY_CFG_WRITE_DEBUGLOG = "write_debug_log";

        /// <summary>
        /// The key for adding an exchange file to the project archive has no default constant in
        /// this class.
        /// </summary>
        private const string KEY_CFG_CREATE_GAEB_EXCHANGE_FILE = "AddGaebToProjectArchive";
    }
}
