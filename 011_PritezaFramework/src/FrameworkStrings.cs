/*
 * Holds the English captions, messages and format templates of the user interface as public static
 * string fields of one translator class, and lets callers fetch any of them by building its field
 * name from words. One instance is created when the type initializes and is handed out through
 * Instance, typed as the base StringTranslator. GetStringByFieldNameParts upper-cases the given
 * parts, joins them with underscores, turns spaces into underscores and reads the matching public
 * field by reflection. It returns an empty string when no field has that name. The fields are
 * mutable and are read at call time, so field names serve as lookup keys, and renaming a field
 * silently changes what such lookups return.
 */
using System;

namespace Priteza.Framework
{
	/// <summary>
	/// This class stores Strings used in PriteZa Classes
	/// </summary>
	public class FrameworkStrings : Priteza.Framework.Module.Resource.StringTranslator
	{
		/// <summary>
		/// Created by a static field initializer, which the runtime runs once, thread-safely,
		/// before the type is first used. Static initializers run in textual order, so this object
		/// is constructed while every string field declared after it is still null. Anything its
		/// constructor reads from those fields would see null rather than the captions.
		/// </summary>
		private static readonly FrameworkStrings m_instance = new FrameworkStrings();
		/// <summary>
		/// Returns the shared object typed as the base StringTranslator, so callers depend only on
		/// the translator contract. No constructor is declared, so the implicit public one still
		/// lets other code create instances; this property always returns the one made at type
		/// initialization.
		/// </summary>
		public static Module.Resource.StringTranslator Instance
		{
			get
			{
				return m_instance;
			}
		}

		/// <summary>
		/// Builds a field name from words and returns that field's current text. Each part is
		/// upper-cased and followed by an underscore, spaces become underscores, and the final
		/// underscore is dropped. Example: (fit to, width) gives FIT TO_WIDTH_, then FIT_TO_WIDTH_,
		/// then FIT_TO_WIDTH, whose value is Fit to width. A name that no field has gives an empty
		/// string. With no parts the builder stays empty and Remove(-1, 1) throws
		/// ArgumentOutOfRangeException; a null part throws on ToUpperInvariant.
		/// </summary>
		public static string GetStringByFieldNameParts(params string[] fieldParts)
		{
			System.Text.StringBuilder fieldNameBuilder = new System.Text.StringBuilder();
			System.Reflection.FieldInfo fieldInfo;

			// Every part, including the last, gets a trailing underscore, which is why exactly one
			// character is removed afterwards. An empty part still adds its underscore, so (save,
			// empty) yields SAVE__, trims to SAVE_, and matches no field.
			foreach (string fieldNamePart in fieldParts)
			{
				// ToUpperInvariant keeps the key independent of the current culture. Under a
				// Turkish culture, ToUpper would turn i into a dotted capital I, and a key such as
				// SAVE_PICTURE would no longer match its field.
				fieldNameBuilder.Append(fieldNamePart.ToUpperInvariant());
				fieldNameBuilder.Append('_');
			}

			// Runs once over the whole key after the loop, so spaces inside a part and at its
			// edges all become underscores. (snap to grid) becomes SNAP_TO_GRID, but a part with
			// two spaces, such as (snap  to), becomes SNAP__TO and finds nothing.
			fieldNameBuilder.Replace(' ', '_');
			// Drops only the one underscore appended after the last part. A last part that ends in
			// a space, or an empty last part, leaves an extra underscore at the end of the key.
			fieldNameBuilder.Remove(fieldNameBuilder.Length - 1, 1);

			// Type.GetField(string) matches the name exactly and case-sensitively among public
			// static and instance fields. Because the composed key is all upper case, fields whose
			// names contain lower-case letters can never be found this way, and the private
			// m_instance is excluded.
			fieldInfo = typeof(FrameworkStrings).GetField(fieldNameBuilder.ToString());

			// Null here means no public field carries the composed name, for example a misspelt
			// part or a part split at a different word boundary than the field name.
			if (fieldInfo != null)
			{
				// GetValue(null) reads the static field's current value, so a caption replaced at
				// run time is returned in its new form; ToString on a string returns that same
				// string. The field must hold a non-null value, or ToString throws
				// NullReferenceException.
				return fieldInfo.GetValue(null).ToString();
			}

			// An empty string rather than null lets a caller show the result directly, but it
			// cannot be told apart from a field whose value is itself empty.
			return string.Empty;
		}

		/// <summary>
		/// Each caption is a public static field rather than a const, so its value can be replaced
		/// at run time, and GetStringByFieldNameParts resolves it by name. Renaming a field changes
		/// its lookup key, and callers asking for the old key get an empty string without any
		/// error.
		/// </summary>
		public static string SAVE_PICTURE = "Save Picture";
		public static string SAVE_VIDEO = "Save Video";
		public static string SAVE_PANORAMA = "Save Panorama";
		public static string RENDERING_QUEUE = "Rendering Queue";
		public static string MEDIA_BROWSER = "Media Browser";
		public static string VIRTUAL_REALITY = "Virtual Reality";
		/// <summary>
		/// Reachable by lookup as (publish, 3d): ToUpperInvariant leaves the digit unchanged and
		/// turns d into D, giving PUBLISH_3D.
		/// </summary>
		public static string PUBLISH_3D = "Publish 3D at PriteZa 360";
		public static string OPEN = "Open";
		/// <summary>
		/// A two-letter key works like any other; (ok) composes OK, and single-word keys need no
		/// section prefix because all fields share one flat namespace.
		/// </summary>
		public static string OK = "OK";
		public static string IGNORE = "Ignore";
		public static string NO = "No";
		public static string RETRY = "Retry";
		public static string YES = "Yes";
		public static string SET_DEFAULT = "Set Default";
		public static string CHANGE = "Change";
		/// <summary>
		/// {0:D} is the standard decimal integer format, so the argument must be an integer type.
		/// string.Format(SOFTWARE_TRIAL_EXPIRES, 14) gives Activation code expires in 14 days,
		/// while a double argument makes Format throw FormatException.
		/// </summary>
		public static string SOFTWARE_TRIAL_EXPIRES = "Activation code expires in {0:D} days";
		public static string SOFTWARE_TRIAL_EXPIRED = "Activation code has expired";
		/// <summary>
		/// Same integer-only {0:D} rule; with 3 the text reads 3 runs available. No precision digit
		/// follows D, so no zero padding is added.
		/// </summary>
		public static string SOFTWARE_TRIAL_RUNS_AVAILABLE = "{0:D} runs available";
		// Priteza Activation Dialog
		public static string PRITEZA_ACTIVATION = "PriteZa Activation";
		public static string NOT_ACTIVATED = "Not activated";
		/// <summary>
		/// Starts in lower case and has no subject, so shown alone it is a sentence fragment; the
		/// name of the add-on has to be placed before it.
		/// </summary>
		public static string ADDON_IS_NOT_ACTIVATED = "add-on is not activated";
		// Addon Management Dialog
		public static string ADDONS_MANAGEMENT = "Add-ons management";
		// Common
		public static string SELECT = "Select";
		public static string SELECT_ALL = "Select All";
		public static string SELECT_NONE = "Select None";
		/// <summary>
		/// string.Format(SELECT_FILE, Image) gives Select Image File. Used without Format, the
		/// braces and the 0 would appear literally in the caption.
		/// </summary>
		public static string SELECT_FILE = "Select {0} File";
		// Common - zoom buttons
		public static string FIT = "Fit";
		/// <summary>
		/// The fit captions compose from two parts, (fit to, width) or (fit to, all), since the
		/// space inside the first part becomes the underscore between FIT and TO.
		/// </summary>
		public static string FIT_TO_WIDTH = "Fit to width";
		public static string FIT_TO_HEIGHT = "Fit to height";
		public static string FIT_TO_ALL = "Fit to all";
		// Units
		public static string UNIT = "Unit";
		/// <summary>
		/// Holds the same text as UNIT_CM but is a separate field, so replacing one at run time
		/// leaves the other unchanged, and the lookups (cm) and (unit, cm) can then return
		/// different text.
		/// </summary>
		public static string CM = "cm";
		public static string UNIT_M = "m";
		public static string UNIT_CM = "cm";
		public static string UNIT_MM = "mm";
		public static string UNIT_DM = "dm";
		public static string UNIT_FOOT = "ft";
		/// <summary>
		/// A non-ASCII character. .NET strings are UTF-16, so it is held exactly, but text written
		/// with an ASCII encoding would turn it into a question mark.
		/// </summary>
		public static string UNIT_DEGREE = "°";
		public static string UNIT_RADIAN = "rad";
		public static string UNIT_YARD = "yd";
		public static string UNIT_LINEAR_FOOT = "linFoot";
		public static string UNIT_PERCENT = "%";
		/// <summary>
		/// UNIT_NAME_ fields give full names where UNIT_ fields give symbols: (unit, m) resolves to
		/// m, and (unit name, m) builds UNIT NAME_M_, then UNIT_NAME_M, and resolves to Meters.
		/// </summary>
		public static string UNIT_NAME_M = "Meters";
		public static string UNIT_NAME_CM = "Centimeters";
		/// <summary>
		/// There is no matching UNIT_INCH symbol field, so (unit, inch) returns an empty string,
		/// while (unit name, inch) returns Inches.
		/// </summary>
		public static string UNIT_NAME_INCH = "Inches";
		public static string UNIT_NAME_MM = "Millimeters";
		public static string UNIT_NAME_FOOT = "Feet";
		public static string UNIT_NAME_DEGREE = "Degrees";
		public static string UNIT_NAME_RADIAN = "Radians";
		public static string UNIT_NAME_YARD = "Yards";
		public static string SHORT_SQUARE_METRE = "sqm";
		public static string SHORT_SQUARE_FOOT = "ft²";
		public static string SHORT_QUBIC_METRE = "m3";
		public static string SHORT_QUBIC_FOOT = "cuft";
		/// <summary>
		/// Each time unit covers singular and plural with a parenthesised s, so a number placed
		/// next to it needs no plural rule: 1 day(s) and 5 day(s) both use the same field.
		/// </summary>
		public static string UNIT_NAME_DAYS = "day(s)";
		public static string UNIT_NAME_HOURS = "hour(s)";
		public static string UNIT_NAME_MINUTES = "minute(s)";
		public static string UNIT_NAME_SECONDS = "second(s)";
		public static string METRIC = "Metric";
		public static string IMPERIAL_US = "Imperial / US";
		public static string FEET_INCHES = "Feet and inches";
		/// <summary>
		/// Same text as UNIT_NAME_INCH but a separate field, reached by the single part (inches).
		/// </summary>
		public static string INCHES = "Inches";
		// MiniMap Head Labels
		public static string VIEW_DISTANCE = "View distance";
		/// <summary>
		/// Lookups must spell the key as it stands, (view heihgt); the part (view height) builds
		/// VIEW_HEIGHT, which matches no field, and returns an empty string.
		/// </summary>
		public static string VIEW_HEIHGT = "View height";
		public static string DISTANCE_Y = "Distance Y";
		public static string DISTANCE_X = "Distance X";
		// Viewer
		public static string PAN = "Pan";
		public static string RULER = "Ruler";
		public static string ZOOM = "Zoom";
		public static string ZOOM_TO_ALL = "Zoom to all";
		public static string ZOOM_TO_SELECTION = "Zoom to selection";
		public static string ZOOM_TO_SELECTED_OBJECT = "Zoom to selected object";
		public static string SNAPPING = "Snapping";
		public static string ALL = "All";
		public static string ALL_SURFACES = "All Surfaces";
		// Offline view, Snap menu
		public static string SNAP = "Snap";
		public static string SNAP_TO_GRID = "Snap to grid";
		public static string SNAP_TO_GRID_CENTER = "Snap to grid center";
		public static string SNAP_TO_TILE = "Snap to tile";
		public static string SNAP_TO_TILE_CENTER = "Snap to tile center";
		public static string SNAP_TO_OBJECT_EDGE = "Snap to object's edges";
		/// <summary>
		/// As with other keys, the part must follow the field name letter for letter: (snap to
		/// golder ratio) resolves to this caption.
		/// </summary>
		public static string SNAP_TO_GOLDER_RATIO = "Snap to golden ratio";
		public static string NO_SNAPPING = "No snapping";
		// Offline view, Creation Menu
		public static string SHOW_CUTS = "Show cuts";
		public static string TILE_IMAGES = "Tile images";
		public static string TILE_IMAGE = "Tile image";
		public static string CONTINUOUS_VEINING = "Continuous veining";
		public static string REDUCE_AMOUNT_OF_TILES = "Reduce amount of tiles";
		/// <summary>
		/// Shares its text with FREE_POSITION. The two keys return the same caption until one of
		/// them is replaced at run time.
		/// </summary>
		public static string FREE_EDITING = "Free position";
		public static string TILE_TEXTURE_ROTATABLE_BY_90_DEGREES = "Tile texture can be rotated by 90°";
		public static string SHOWING_GRID = "Showing grid";
		public static string GRID = "Grid";
		public static string FREE_POSITION = "Free position";
		/// <summary>
		/// The key and the text differ. (contour) returns Outline, and (outline) reaches the
		/// separate OUTLINE field, declared much later, which holds the same text.
		/// </summary>
		public static string CONTOUR = "Outline";
		public static string DELETE = "Delete";
		public static string CREATE = "Create";
		public static string ADD_TEXTURE = "Add Texture";
		public static string ARE_YOU_SURE_YOU_WANT_TO_DELETE = "Are you sure you want to delete?";

		public static string CUSTOMER_ID = "Customer ID";
		/// <summary>
		/// The key carries a STRING suffix that the text lacks, so the lookup is (loading string);
		/// (loading) matches no field.
		/// </summary>
		public static string LOADING_STRING = "Loading...";
		public static string ERROR = "Error";
		public static string LOCATION = "Location";
		public static string VERSION = "Version";
		public static string MESSAGE = "Message";
		public static string DESCRIPTION = "Description";
		public static string COMMAND_ERROR = "Executing command error";

		public static string COMMAND_START_DRAWING_MODE = "Start drawing mode";
		public static string COMMAND_START_EDITING_MODE = "Start editing mode";

		public static string UNAUTHORIZED_ACCESS_ERROR = "Your user account has not enough rights to modify Windows registry";

		/// <summary>
		/// This key splits CAN and NOT, while keys such as CANNOT_OPEN_FILE join them, so the part
		/// must be (can not save) here and (cannot open file) there.
		/// </summary>
		public static string CAN_NOT_SAVE = "Cannot save";

		// Browsers
		public static string TILE = "Tile";
		public static string TILES = "Tiles";
		public static string TEXTURES = "Textures";
		public static string OBJECTS = "Objects";
		public static string GROUPS = "Groups";
		public static string TILESETS = "Tilesets";
		public static string IMAGE_FILES = "Image Files";
		public static string BOARD = "Board";
		public static string BOARDS = "Boards";
		public static string PATTERN = "Pattern";
		public static string PATTERNS = "Patterns";
		/// <summary>
		/// The name has no underscores, so it is reachable only through the single part
		/// (wayoflayingtiles). Splitting it into words builds WAY_OF_LAYING_TILES, which matches
		/// nothing.
		/// </summary>
		public static string WAYOFLAYINGTILES = "Ways of laying tiles";
		public static string ROOM_ELEMENTS = "Room Elements";
		public static string KITCHEN_ELEMENTS = "Kitchen Elements";
		public static string KITCHEN_TEMPLATES = "Kitchen Templates";
		public static string SANITARY_LAYOUT_TEMPLATES = "Sanitary Layout Templates";
		public static string CREATE_TEMPLATE_FROM_CURRENT_PROJECT = "Create template from current project";
		public static string BACKGROUND_TEXTURE = "Texture";
		public static string COLOR_WHITE = "White";
		public static string COLOR_GREY = "Grey";
		public static string SIZE = "Size";
		public static string TYPE = "Type";
		public static string FAVORITES = "Favorites";
		public static string RECENT = "Recent";
		public static string BASKET = "Basket";
		// Main menu
		public static string SAVE = "Save";
		/// <summary>
		/// Uses three ASCII periods, while other menu captions here, such as EXPORT_TO_CAD_FILE,
		/// use the single ellipsis character. A text comparison treats the two forms as different.
		/// </summary>
		public static string SAVE_AS = "Save as...";
		public static string PRINT_PICTURE = "Print Picture...";
		public static string PUBLISH_TO_PRITEZA360 = "Publish to PriteZa 360";
		public static string PUBLISH_TO_BRIVALIA_PRITEZA360 = "Publish to Brivalia 360";
		public static string PUBLISH_TO_PELVABEX_PRITEZA360 = "Publish to Pelvabex 360";
		public static string PUBLISH_TO_YOUTUBE = "Publish to Youtube";
		public static string SEND_BY_MAIL = "Send by E-Mail...";
		public static string OPEN_CONTAINING_FOLDER = "Open Containing Folder";
		public static string ADD_WATERMARK = "Add Watermark...";
		public static string CUSTOMER_INFORMATION = "Customer Information";
		public static string PROJECT_INFORMATION = "Project Information";
		public static string IMPORT_FROM_ARCHIVE = "Import from archive";
		public static string EXPORT_TO_ARCHIVE = "Export to archive";
		public static string EXPORT_TO_ARCHIVE_AND_SEND_BY_MAIL = "Export to archive and send by mail";
		public static string SHARE = "Share";
		public static string DOWNLOAD_PROJECT = "Download project";
		public static string MARK_AS_READONLY = "Mark as read-only";
		public static string CREATE_SANITARY_LAYOUTS = "Create sanitary layouts";

		// Common actions
		public static string DONE = "Done";
		/// <summary>
		/// The key is spelt as it stands, so the lookup part must be (ecxept) to return Except.
		/// </summary>
		public static string ECXEPT = "Except";
		public static string BACKGROUND_IMAGE = "Background image";
		public static string UNDERLAY_IMAGE = "Image file";
		public static string LOAD = "Load";
		public static string SHOW = "Show";
		// Texts of the wall and ceiling on/off buttons of MiroTo's 3D navigation panel: each names the state a click gives.
		public static string ON = "On";
		public static string OFF = "Off";
		public static string CEIL_ON = "Ceiling on";
		public static string CEIL_OFF = "Ceiling off";
		public static string NONE = "None";
		public static string DELETE_ALL = "Delete All";
		public static string SCALE_FACTOR = "Scale factor";
		public static string EDIT = "Edit";
		public static string SET_DISTANCE = "Set distance";
		public static string TRANSPARENCY = "Transparency";
		/// <summary>
		/// Singular and plural are separate keys with separate texts; (default) and (defaults) are
		/// not interchangeable in a lookup.
		/// </summary>
		public static string DEFAULT = "Default";
		public static string DEFAULTS = "Defaults";
		public static string MAXIMUM = "Maximum";
		/// <summary>
		/// The three placeholders sit back to back with no spaces, so the arguments supply any
		/// marks around the tool name. With [, Ruler and ], the text reads Set scale for image
		/// using tool [Ruler] from context menu:.
		/// </summary>
		public static string SET_SCALE_FOR_IMAGE = "Set scale for image using tool {0}{1}{2} from context menu:";
		/// <summary>
		/// Starts in lower case with no subject and reads as the continuation after the colon that
		/// ends SET_SCALE_FOR_IMAGE; placed after that text, it forms one instruction.
		/// </summary>
		public static string SET_SCALE_INSTRUCTION = "measure some distance and type its real value.";

		public static string ERROR_WHILE_LOADING_IMAGE = "Error occurred while loading image";

		// Drawing tools
		public static string CLOSE_CONTOUR = "Close contour";
		public static string END_DRAWING = "End drawing";
		public static string SWITCH_EDITING_MODE = "Switch editing mode";
		public static string FINISH_EDITING = "Finish editing";
		public static string DELETE_LAST_SIDE = "Delete last side";

		public static string CANCEL = "Cancel";
		// Context Menu
		public static string ROTATE = "Rotate";
		public static string RENAME = "Rename";
		public static string ADD_THIS_VIEW_AS_OUTPUT_PAGE = "Add this view as output page";
		public static string PROPERTIES = "Properties";
		/// <summary>
		/// The name contains lower-case letters, so GetStringByFieldNameParts, which builds only
		/// upper-case keys, can never return this field. It is reachable only by direct reference.
		/// </summary>
		public static string SetGridOrigin = "Set grid origin";
		/// <summary>
		/// Same case rule: (exit) builds EXIT and returns the separate EXIT field in the panorama
		/// captions, not this one. Replacing this field's value at run time therefore does not
		/// affect that lookup.
		/// </summary>
		public static string Exit = "Exit";
		public static string PRINT_QR_CODE = "Print QR code...";
		public static string ADD_SNAPPING_POINT = "Add snapping point";
		public static string EXPORT_TO_COLLCAM = "Export to CollCam";
		public static string GET_LATEST_TILE_PRICE = "Get latest tile price";
		public static string GENERATE_PATTERN_PREVIEW = "Generate pattern preview";

		// Output
		public static string SHOWER_DRAIN_SYSTEMS = "Shower Drain Systems";
		public static string SHOWER_DRAIN_SYSTEM_PROPERTIES = "Shower drain system properties";
		public static string SHOWER_DRAIN_DATA_WILL_BE_LOST = "The data of the current shower drain system will be lost. Continue?";

		public static string IMPORT_FROM_FILE = "Import from file ...";
		public static string EXPORT_TO_FILE = "Export to file...";
		public static string ADD_OBJECT = "Add Object ...";
		public static string EXPORT_SELECTED_FBX = "Export selected to fbx...";
		/// <summary>
		/// The ellipsis here is one Unicode character rather than three periods, unlike SAVE_AS;
		/// both render alike but differ in length and in text comparisons.
		/// </summary>
		public static string EXPORT_TO_CAD_FILE = "Export to CAD file…";
		public static string COMPLETE = "Complete";
		public static string DELETE_LAST_POINT = "Delete last point";
		public static string PROPORTIONAL_THUMBS = "Proportional thumbnails";
		public static string SHOW_INFO_SYMBOLS = "Show info symbols";
		public static string ADD_TO_BASKET = "Add to Basket";
		public static string APPLY = "Apply";
		public static string APPLY_ALL = "Apply all";
		public static string MISSED_OR_BROKEN_OBJECT_PART = "Geometry of object part is missed or broken.";
		public static string CREATE_NEW_BASKET = "Craete New Basket";
		public static string OPEN_BASKET = "Open Basket";
		public static string SAVE_BASKET = "Save Basket";
		public static string IMPORT_IDM_OBJECTS_TO_BASKET = "Import IDM objects to basket…";
		public static string IMPORT_BASKET_FROM_CSV_FILE = "Import Basket from CSV file…";
		public static string EXPORT_BASKET_TO_CSV_FILE = "Export Basket to CSV file…";
		public static string DELETE_BORDER = "Delete border";
		public static string LESS = "Less";
		public static string MORE = "More";
		public static string DRAWING_LAYERS = "Drawing Layers";

		// Element editing form
		public static string ARE_YOU_SURE_YOU_WANT_TO_DELETE_ALL_DATA = "Are you sure you want to delete all data?";
		public static string FREE_CONSTRUCTION_OPTIONS = "Free Construction Options";
		public static string REMOVE_POINT = "Remove";
		public static string INSERT_POINT = "Insert";
		public static string LINE_TO_CURVE = "to Curve";
		public static string CURVE_TO_LINE = "to Line";
		public static string THICKNESS = "Thickness";
		public static string WIDTH = "Width";
		public static string HEIGHT = "Height";
		public static string ANGLE = "Angle";
		/// <summary>
		/// The key uses CANT without an apostrophe while the text says Cannot. Keys never contain
		/// apostrophes, so an apostrophe in a lookup part matches nothing.
		/// </summary>
		public static string CANT_LINEARIZE_SHAPE = "Cannot linearize object using parameters specified";
		public static string SWITCH_TO_SIMPLE_EDIT_MODE = "Switch to simple edit mode";
		public static string SWITCH_TO_FREE_CONSTRUCTION_MODE = "Switch to free construction mode";
		public static string CANT_CREATE_OBJECT_WITH_SHAPE = "Cannot create object with the shape drawn";
		public static string TITLE = "Title";
		public static string SET_TITLE = "Set Title";
		public static string NAME = "Name";

		public static string PATH_CONSTRUCTION_OPTIONS = "Path Construction Options";

		/// <summary>
		/// Unlike the literal captions, this value comes from a call to aq.WaVrr.UnhideString made
		/// while the class initializes. If that call throws, the type fails to initialize and every
		/// later access raises TypeInitializationException. Lookup (i, a, c) builds I_A_C_, trims
		/// to I_A_C, and returns whatever the call produced.
		/// </summary>
		public static string I_A_C = aq.WaVrr.UnhideString("*nIavil dcaitavitnoc doe*");
		/// <summary>
		/// Also produced by a call at initialization; the parts (v, a, r) compose V_A_R, so a
		/// lookup returns that call's result as it stands at the time of the lookup.
		/// </summary>
		public static string V_A_R = aq.WaVrr.UnhideString("*iVoStfA tcvitaoiCndo eeRuqset*");

		// Activation dialog
		public static string REQUEST_ACTIVATION_FOR = aq.WaVrr.UnhideString("Request activation for");
		/// <summary>
		/// Computed by the same call during initialization. P_D and K_S, declared later, copy this
		/// field's value, which works only because static initializers run in textual order, so
		/// this one has already run by then.
		/// </summary>
		public static string D_P = aq.WaVrr.UnhideString("*rPboelsmw ti hodgnelo  ronm ro erfeel cineec .lPaeess va erpjoce tna dxetiV Sifo.t*");

		/// <summary>
		/// These three sentences each end with their own full stop. None begins or ends with a
		/// space or line break, so whoever joins them must insert the separators.
		/// </summary>
		public static string THERE_WERE_PROBLEMS_WHILE_GETTING_ACTIVATION_CODE = "There were problems while getting activation code.";
		public static string MAKE_SURE_YOU_ENTERED_CORRECT_REGISTRATION_INFO = "Make sure you entered correct registration info.";
		public static string IF_YOU_HAVE_TROUBLES_PLEASE_CONTACT_PRITEZA_HOTLINE_OR_YOUR_REGIONAL_MANAGER = "If you have troubles, please contact PriteZa hotline or your regional manager.";

		// Level Types
		public static string LEVEL = "Level";
		/// <summary>
		/// Level kinds compose from plain words: (wall) gives Wall, and compound kinds use a space
		/// or separate parts, as in (pipe shaft) or (pipe, shaft), both building PIPE_SHAFT.
		/// </summary>
		public static string ROOM = "Room";
		public static string ROOT = "Root";
		public static string WALL = "Wall";
		public static string TECHNICAL = "Technical";
		public static string ROOF_BEVEL = "Roof"; // Obsolete
		public static string HOLLOW = "Hollow";
		public static string NICHE = "Niche";
		public static string WINDOW = "Window";
		public static string DOOR = "Door";
		public static string HOLE = "Hole";
		public static string MURALS = "Murals";
		public static string MURAL = "Mural";
		public static string MURAL_TOP = "Mural Top";
		public static string BLOCK_MURAL = "Block";
		public static string CORNER_MURAL = "Corner mural"; // Obsolete
		public static string ROOF_CORNER_MURAL = "Roof corner";
		public static string ROOF_CORNER_MURAL_TRIANGULAR = "Roof corner triangular";
		public static string COLUMN_MURAL = "Column";
		public static string FREE_MURAL = "Free mural";
		public static string PIPE_SHAFT = "Pipe shaft";
		public static string VERTICAL_FREE_MURAL = "Vertical free mural";
		public static string MURAL_CREATED_ON_WALL_IS_NOT_CONVERTABLE_TO_NATURAL_PLATE = "Free Mural created on wall is not supported. Please pick different mural to convert to Natural Plate";
		public static string FREE_DIVIDER = "Free divider";
		public static string DIVIDER_MURAL = "Divider";
		public static string WINDOW_SILL = "Window sill";
		public static string GROUP_OBJECT = "Group";
		public static string LUX_ELEMENT = "Lux element";	// Obsolete
		public static string ROOM_OBJECT = "Object";
		public static string IMPACT = "Impact";
		public static string FLOOR = "Floor";
		public static string CEILING = "Ceiling";
		public static string ROOF_DORMER = "Roof dormer";
		public static string ROOF_DORMERS = "Roof Dormers";
		public static string ROOFS_DORMERS = "Roofs / Dormers";
		public static string DOORS_WINDOWS = "Doors / Windows";
		public static string DORMER = "Dormer";
		public static string REGION = "Region";
		public static string CONVERT_TO_TECHNICAL = "Convert to technical";

		// Level Creation
		public static string DRAW_WALLS = "Draw walls";
		/// <summary>
		/// The slash exists only in the text. The key is WALLS_ROOMS, reached as (walls, rooms) or
		/// (walls rooms).
		/// </summary>
		public static string WALLS_ROOMS = "Walls / Rooms";
		public static string QUICK_ROOMS = "Quick Rooms";
		public static string RECTANGULAR_ROOM = "Rectangular room";
		/// <summary>
		/// The key has no separator between L and SHAPE, so (lshape room) finds it, while (l shape
		/// room) builds L_SHAPE_ROOM and finds nothing.
		/// </summary>
		public static string LSHAPE_ROOM = "L-shape room";
		public static string TSHAPE_ROOM = "T-shape room";
		public static string SSHAPE_ROOM = "S-shape room";
		public static string PENTAGON_ROOM = "Pentagon room";
		public static string SINGLE_WALL = "Single wall";
		public static string WITH_ROUND_WALL_ROOM = "With round wall";
		public static string RECTANGULAR_ROOM_WITH_ROOF = "Rectangular room with roof";
		public static string RECTANGULAR_ROOM_WITH_ROOF_CORNER = "Rectangular room with roof corner";
		public static string RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS = "Rectangular room with opposite roofs";
		public static string RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS = "Rectangular room with adjacent roofs";
		public static string LSHAPE_ROOM_WITH_ROOF = "L-shape room with roof";
		public static string LSHAPE_ROOM_WITH_TWO_ROOFS = "L-shape room, 2 roofs";
		public static string TERRACE_VERSION = "Terrace version";
		public static string RECTANGULAR_DORMER = "Catslide dormer";
		public static string TRIANGULAR_DORMER = "Triangular dormer";
		public static string SPAN_DORMER = "Gable dormer";
		public static string HIPPED_DORMER = "Hipped dormer";
		public static string GABLE = "Eyebrow dormer";
		public static string TOPROUNDED_DORMER = "Top-rounded dormer";
		public static string ROOF_DELIMITER = "Roof delimiter";

		// Lights
		public static string POINT_LIGHT = "Point light";
		public static string POINT_LIGHTS = "Point lights";
		public static string SPOT_LIGHT = "Spot light";
		public static string SPOT_LIGHTS = "Spot lights";
		public static string PORTAL_LIGHT = "Portal light";
		public static string PORTAL_LIGHTS = "Portal lights";
		public static string OBJECT_LIGHT = "Object light";
		public static string OBJECT_LIGHTS = "Object lights";
		public static string EDGE_PROFILE_LIGHT = "Edge light";
		public static string SUN = "Sun";
		public static string APPLY_LIGHT_TEMPLATE = "Apply light template";
		public static string LIGHT_TEMPLATE = "Light template";
		public static string LIGHT_TEMPLATES = "Light Templates";
		public static string SHOWER_DRAINS = "Shower drains";
		public static string ROUND_LIGHT = "Round light";
		public static string SQUARE_LIGHT = "Square light";
		public static string FILL_LIGHT = "Ceiling light";
		public static string FILL_LIGHTS = "Ceiling lights";
		/// <summary>
		/// Holds the same text as SPOT_LIGHT, and FOCUS_LIGHTS matches SPOT_LIGHTS. Mapping a
		/// displayed caption back to a field by its text cannot tell these pairs apart.
		/// </summary>
		public static string FOCUS_LIGHT = "Spot light";
		public static string FOCUS_LIGHTS = "Spot lights";
		public static string ILLUMINATE_CEILING = "Additional ceiling illumination";
		public static string CHAIN = "Chain";

		// Room contents browser
		public static string SANITARY_LAYOUT = "Sanitary Layout";

		// Tiling Wizard
		public static string WALL_TILESETS = "Wall Tilesets";
		public static string FLOOR_TILESETS = "Floor Tilesets";
		public static string WALL_TILE_BOARDS = "Wall Tile Boards";
		public static string FLOOR_TILE_BOARDS = "Floor Tile Boards";
		public static string LAYOUT_OPTIONS = "Layout options";
		public static string FLOOR_TILES = "Floor tiles";
		public static string TILE_CONFIGURATIONS = "Tile configurations";
		public static string WALL_MAIN_TILES = "Wall main tiles";
		public static string WALL_ACCENT_TILES = "Wall accent tiles";
		public static string WALL_TILE_COMPOSITIONS = "Tile compositions";
		public static string LEGEND = "Legend";
		public static string FULL_INFO = "Full info";

		/// <summary>
		/// The quotes inside are single quotes, so the literal needs no escaping. Having no braces,
		/// the text is unchanged if it is passed through string.Format.
		/// </summary>
		public static string UPDATE_LIGHTS_DATABASE_TO_SEE_TEMPLATES = "Please update 'PriteZa Lights' database to see more templates";
		/// <summary>
		/// Ends with please and no full stop, so shown alone it is half a sentence; the rest of the
		/// request has to follow it.
		/// </summary>
		public static string TO_SEE_ALL_SHOWER_DRAINS = "To see all shower drains, please";

		// Tooltips
		public static string DISABLE_OBJECT_LIGHT = "Disable object light";
		public static string ENABLE_OBJECT_LIGHT = "Enable object light";

		public static string CANNOT_OPEN_FILE = "Cannot open file";
		public static string CANNOT_OPEN_PROJECT = "Cannot open project";
		public static string FORMAT_IS_NOT_SUPPORTED = "Format is not supported";
		public static string ERROR_IN_DIALOG = "Error in dialog";
		public static string INPT_STRING_IS_NOT_IN_CORRECT_FORMAT = "Input string is not in a correct format";
		public static string UNKNOWN_ERROR = "Unknown error";

		/// <summary>
		/// Copies the reference held by D_P when the class initializes. A later run-time change to
		/// D_P does not reach this field, and the lookup (p, d) returns this copy.
		/// </summary>
		public static string P_D = D_P;

		/// <summary>
		/// Another copy of D_P taken at initialization, independent of both D_P and P_D afterwards;
		/// (k, s) resolves to it.
		/// </summary>
		public static string K_S = D_P;

		public static string SINHRONIZE_INSTALLED_DATA = "New data installation has been detected";
		public static string USE_TILES_DB_PROMPT = "PriteZa has detected new tile images files. Which data would you like to use?";
		public static string USE_DRAMETRO_DB_PROMPT = "PriteZa has detected new installation of DRAMETRO databases. Which databases would you like to use?";
		public static string USE_MATERIAL_LIBRARY_DB_PROMPT = "PriteZa has detected new installation of material library databases. Which databases would you like to use?";

		/// <summary>
		/// Both captions end with a colon and a space, so a location can be appended directly:
		/// USE_NEW_DATABASE_FROM followed by a folder name reads Use new data from: and then the
		/// folder.
		/// </summary>
		public static string USE_NEW_DATABASE_FROM = "Use new data from: ";
		public static string USE_OLD_DATABASE_FROM = "Use old data from: ";

		/// <summary>
		/// CANT_WRITE_TO and the two NO_PERMISSION parts have no edge spaces, and only the last
		/// ends with a full stop. Composing Can't write to, a file name and both parts needs a
		/// space inserted between every piece.
		/// </summary>
		public static string CANT_WRITE_TO = "Can't write to";
		public static string NO_PERMISSION_1 = "because the Program does not have the required permission";
		public static string NO_PERMISSION_2 = "or file has a read-only attribute.";

		// Impact Types
		public static string IMPACT_ELECTRICAL = Priteza.Datamodel.Architect.Impacts.ImpactTypes.Electrical;
		public static string IMPACT_SANITARY = Priteza.Datamodel.Architect.Impacts.ImpactTypes.Sanitary;
		public static string IMPACT_WATERINOUT = Priteza.Datamodel.Architect.Impacts.ImpactTypes.WaterInOut;
		public static string IMPACT_WC = Priteza.Datamodel.Architect.Impacts.ImpactTypes.WC;
		public static string IMPACT_SHOWER = Priteza.Datamodel.Architect.Impacts.ImpactTypes.Shower;
		/// <summary>
		/// From here on the impact captions are plain literals, unlike the five above that take
		/// their text from ImpactTypes; (impact el, dimmer) resolves to Dimmer.
		/// </summary>
		public static string IMPACT_EL_DIMMER = "Dimmer";
		public static string IMPACT_EL_TOGGLE_SWITCH = "Toggle switch";
		public static string IMPACT_EL_SOCKET_OUTLET_WITH_SWITCH = "Socket outlet with switch";
		public static string IMPACT_EL_SWITCH = "Switch";
		public static string IMPACT_EL_WALL_LIGHT = "Wall light";
		public static string IMPACT_EL_DOUBLE_SOCKET_OUTLET = "Double socket outlet";
		public static string IMPACT_EL_SOCKET_OUTLET_SWITCHABLE = "Socket outlet switchable";
		public static string IMPACT_EL_SOCKET_OUTLET = "Socket outlet";
		public static string IMPACT_EL_DOUBLE_SWITCH = "Double switch";
		public static string IMPACT_EL_CENTRAL_EARTHING = "Central earthing";
		public static string IMPACT_EL_EARTHING = "Earthing";
		public static string IMPACT_EL_LIGHT = "Light";
		public static string IMPACT_EL_BREAKER = "Breaker";
		public static string IMPACT_EL_BREAKER_2POLE = "Breaker 2pole";
		public static string IMPACT_EL_BREAKER_3POLE = "Breaker 3pole";

		public static string DOORS = "Doors";
		public static string WINDOWS = "Windows";
		public static string CUSTOM = "Custom";
		public static string GLASS_DOORS = "Glass";
		public static string SLIDING_DOORS = "Sliding";
		public static string PLASTIC_WINDOWS = "PVC";
		public static string WOODEN_WINDOWS = "Wooden";
		public static string OBJECT_SET = "Object Set";
		public static string CANT_CONVERT_TO_LINE = "Can't convert to line because selected face is already line";
		public static string CANT_CONVERT_TO_QUAD = "Can't convert to quad curve because selected face is already quad curve.";
		public static string CANT_CONVERT_TO_LINE_WRONG_SHAPE = "Can't convert to line because object become incorrect.";

		// Projects
		public static string PROJECT = "Project";
		public static string PROJECTS = "Projects";
		public static string RECENT_PROJECTS = "Recent";
		public static string PROJECT_IS_LOADING = "Project is loading...";
		public static string PROJECT_MEDIA = "Project Media";
		public static string PLEASE_WAIT = "Please wait";
		public static string COMPLETED = "Completed";
		public static string THERE_ARE_ERRORS_DURING_LOADING_OF_THE_PROJECT = "There are errors during loading of the Project";
		public static string CANNOT_SAVE_PROJECT_BECAUSE_IT_IS_OPENED_BY_ANOTHE_USER = "Cannot save project because it is opened by another user.";
		public static string CANNOT_SAVE_PROJECT_BECAUSE_SERVER_HAS_NEW_VERSION_OF_PROJECT = "Cannot save project because it was modified by another user. Save project using Save As and then upload it to server.";
		public static string CANNOT_DELETE_PROJECT_BECAUSE_IT_IS_OPENED_BY_ANOTHE_USER = "Cannot delete project because it is opened by another user.";
		public static string CANNOT_DELETE_FOLDER_BECAUSE_SOME_PROJECT_FROM_THIS_FOLDER_IS_OPENED_BY_USER = "Cannot delete folder because project from this folder is opened.";
		public static string CANNOT_UPLOAD_PROJECT_BECAUSE_THE_PROJECT_WITH_SAME_NAME_EXISTS_ON_SERVER = "Cannot upload project because a project with the same name exists on server.";
		public static string DELETED = "Deleted";

		//Server error messages
		public static string DRAMETRO_DATABASE = "DRAMETRO database";
		/// <summary>
		/// NOT_FOUND through HAS_NO_VARIATION begin in lower case and end without punctuation. They
		/// read as the tail of a message whose subject, such as the database caption just before
		/// them plus an identifier, comes first.
		/// </summary>
		public static string NOT_FOUND = "not found";
		public static string HAS_NO_OBJECT_WITH_ID = "has no object with id";
		public static string HAS_NO_SERIES = "has no Series";
		public static string HAS_NO_VARIATION = "has no variation";
		public static string NO_TEXTURE_IMAGE = "No Texture image";
		public static string NO_TILE_IMAGES_FOR_SERIES = "No Tile-images for Series";

		public static string DIMENSIONS = "Dimensions";
		public static string LABELS_AND_SYMBOLS = "Labels and symbols";
		public static string DRAFT_ELEMENTS = "Draft elements";
		public static string SYMBOL_LIBRARY = "Symbol Library";

		// Shortcuts
		public static string SHORTCUT_CTRL = "Ctrl";
		public static string SHORTCUT_ALT = "Alt";
		public static string SHORTCUT_SHIFT = "Shift";
		public static string SHORTCUT_DEL = "Del";
		public static string SHORTCUT = "Shortcut";
		public static string SHORTCUT_CURRENTLY_USED_FOR = "Shortcut currently used for";

		// BrowserCostumizerDialong
		public static string SHORTCUT_BROWSER_PROJECTS = "P";				// Projects
		public static string SHORTCUT_BROWSER_WALLS_ROOMS = "W";			// Walls / Rooms
		public static string SHORTCUT_BROWSER_DOOR_WIN = "D";				// Door / Windows
		public static string SHORTCUT_BROWSER_TILES = "T";					// Tiles
		public static string SHORTCUT_BROWSER_MURALS = "M";					// Murals
		public static string SHORTCUT_BROWSER_SANITARYSET = "S";			// Sanitary Set
		public static string SHORTCUT_BROWSER_ARMATURESET = "A";			// Armature Set
		public static string SHORTCUT_BROWSER_ACCESSORYSET = "C";			// Accessory Set
		public static string SHORTCUT_BROWSER_LIGHT_TEMPLATES = "L";		// Light Templates
		public static string SHORTCUT_BROWSER_EDGES = "E";					// Edges
		public static string SHORTCUT_BROWSER_SHOWER_DRAIN_GROUPS = "X";	// Shower drain groups
		public static string SHORTCUT_BROWSER_MATERIALS = "M";				// Materials
		public static string SHORTCUT_BROWSER_GROUTS = "G";					// Grouts
		public static string SHORTCUT_BROWSER_SANITARY = "S";				// Sanitary
		public static string SHORTCUT_BROWSER_OBJECT_LIBRARY = "O";			// Object Library
		public static string SHORTCUT_BROWSER_LIGHTS = "L";					// Lights
		public static string SHORTCUT_BROWSER_SKY = "E";					// Sky

		/// <summary>
		/// The slash in Door/Window is part of the text; if the value were used as a path segment,
		/// the slash would act as a directory separator.
		/// </summary>
		public static string TEX_FOLDER_DOORWINDOW = "Door/Window";
		public static string TEX_FOLDER_CUSTOM1 = "Custom 1";
		public static string TEX_FOLDER_CUSTOM2 = "Custom 2";
		public static string TEX_FOLDER_CHROME = "Chrome";
		public static string TEX_FOLDER_COLORS = "Colors";
		public static string TEX_FOLDER_GLASS = "Glass";
		public static string TEX_FOLDER_WOOD = "Wood";
		public static string TEX_FOLDER_METAL = "Metal";
		/// <summary>
		/// The digit is attached to the word in the key, so (tex folder, other1) builds
		/// TEX_FOLDER_OTHER1 and returns Other 1. The part (other 1) builds TEX_FOLDER_OTHER_1 and
		/// finds nothing.
		/// </summary>
		public static string TEX_FOLDER_OTHER1 = "Other 1";
		public static string TEX_FOLDER_OTHER2 = "Other 2";
		public static string TEX_FOLDER_STONE = "Stone";
		public static string TEX_FOLDER_WALLPAPER = "Wallpaper";
		public static string TEX_FOLDER_CARPETS = "Carpets";

		public static string MUR_FOLDER_CUSTOM = "Custom";

		/// <summary>
		/// The leading dot is part of the value. Under ordinal comparison a dot sorts before every
		/// letter, so these entries come ahead of names that start with a letter.
		/// </summary>
		public static string CUSTOM_TILES = ".Custom Tiles";
		public static string CUSTOM_PARQET = ".Custom Parquet";
		public static string PARQUET = "Parquet";
		public static string NETWORK_CUSTOM_TILES = ".Network Custom Tiles";
		public static string CUSTOM_OBJECTS = "Custom Objects";
		public static string OBJECT_LIBRARY = "Object Library";

		public static string CUSTOM_COLOR = "Custom color";
		public static string PLEASE_FILL_ALL_FIELDS = "Please fill Name and Company fields";
		public static string PLEASE_ENTER_VALID_CUSTOMERID = "Please enter valid Customer ID";
		public static string PLEASE_ENTER_VALID_EMAIL = "Please enter a valid E-mail address";

		// Color Picker Dialog
		public static string COLOR_PICKER = "Color Picker";
		public static string KNOWN_COLORS = "Known Colors";
		public static string COLORS = "Colors";
		public static string BASIC_COLORS = "Basic colors";
		public static string CUSTOM_COLORS = "Custom colors";
		public static string ADD_TO_CUSTOM_COLORS = "Add to Custom Colors";
		public static string HUE = "Hue";
		public static string SATURATION = "Saturation";
		public static string LUMINOSITY = "Luminosity";
		public static string LIGHTNESS = "Lightness";
		public static string OPACITY = "Opacity";

		// Etc Errors.
		public static string FAILED_SAVE_DETAILS = "Failed to save details";
		public static string UNABLE_CREATE_TEXTURE = "Unable to create texture";
		/// <summary>
		/// string.Format(MAXIMUM_SUPPORTED_IMAGE_SIZE, 4096 x 4096) gives Maximum supported image
		/// size is 4096 x 4096. The template already ends with the full stop, so the argument
		/// should not add one.
		/// </summary>
		public static string MAXIMUM_SUPPORTED_IMAGE_SIZE = "Maximum supported image size is {0}.";
		/// <summary>
		/// Ends with than and no value, so the resolution limit has to be appended after a space to
		/// complete the sentence.
		/// </summary>
		public static string NOT_ENOUGH_MEMORY_FOR_32_BIT_PROCESS_PLEASE_USE_PICTURE_RESOLUTION_LESS_THAN = "Unfortunately, there is not enough memory for PriteZa 32bit process to open the file. Please, use picture resolution less than";

		public static string IMAGE_IS_TOO_LARGE = "Image is too large";
		public static string UNABLE_CREATE_PICTURE = "Unable to create picture";

		// Wandfarben
		public static string VALVAREL_DECORATIVE_PAINT = "Valvarel: Decorative paint";										//VALVAREL Dekorfarbe SK 121
		public static string VALVAREL_HUMIDITY_CONTROL_PLASTER = "Valvarel: Humidity-control plaster";						//VALVAREL Klimaputz SK 524
		public static string VALVAREL_GLAZING = "Valvarel: Glazing";															//VALVAREL Lasur W 778 
		public static string VALVAREL_DECORATIVE_STUCCO = "Valvarel: Decorative stucco";										//VALVAREL Dekorputz SK 604
		public static string VALVAREL_TERRACOTTA = "Valvarel: Terracotta";													//VALVAREL Terrakotta
		public static string VALVAREL_RUBY = "Valvarel: Ruby";																//VALVAREL Rubin
		public static string VALVAREL_GOLDEN_YELLOW = "Valvarel: Golden yellow";												//VALVAREL Goldgelb
		public static string VALVAREL_OCHRE = "Valvarel: Ochre";																//VALVAREL Ocker
		public static string VALVAREL_TANGERINE = "Valvarel: Tangerine";														//VALVAREL Tangerine
		public static string VALVAREL_CORAL = "Valvarel: Coral";																//VALVAREL Koralle
		public static string VALVAREL_AQUAMARINE = "Valvarel: Aquamarine";													//VALVAREL Aquamarin
		public static string VALVAREL_PIGEON_BLUE = "Valvarel: Pigeon-blue";													//VALVAREL Taubenblau
		public static string VALVAREL_TOBACCO = "Valvarel: Tobacco";															//VALVAREL Tabak
		public static string VALVAREL_NUTMEG = "Valvarel: Nutmeg";															//VALVAREL Muskat
		public static string VALVAREL_ANTHRACITE = "Valvarel: Anthracite";													//VALVAREL Anthrazit
		public static string VALVAREL_TERRA = "Valvarel: Terra";																//VALVAREL Terra
		public static string VALVAREL_APRICOT = "Valvarel: Apricot";															//VALVAREL Aprikose
		public static string VALVAREL_BORDEAUX = "Valvarel: Bordeaux";														//VALVAREL Bordeaux
		public static string VALVAREL_MINT = "Valvarel: Mint";																//VALVAREL Minze
		public static string VALVAREL_UMBRA = "Valvarel: Umbra";																//VALVAREL Umbra
		public static string VALVAREL_WHITE = "Valvarel: White";																//VALVAREL Weiß
		public static string VALVAREL_SIENA = "Valvarel: Siena";																//VALVAREL Siena
		public static string VALVAREL_AZURO = "Valvarel: Azuro";																//VALVAREL Azuro
		public static string VALVAREL_MELBA = "Valvarel: Melba";																//VALVAREL Melba
		public static string VALVAREL_CAPRI = "Valvarel: Capri";																//VALVAREL Capri
		public static string VALVAREL_ROSSO = "Valvarel: Rosso";																//VALVAREL Rosso
		public static string VALVAREL_BAHAMA = "Valvarel: Bahama";															//VALVAREL Bahama
		public static string VALVAREL_RESEDA = "Valvarel: Reseda";															//VALVAREL Reseda
		public static string VALVAREL_SAHARA = "Valvarel: Sahara";															//VALVAREL Sahara
		public static string VALVAREL_MALAGA = "Valvarel: Malaga";															//VALVAREL Malaga

		// Wandfarben-Effektspachteltechniken 
		public static string CYVALIO_SPREADED_WITH_TROWEL = "cyvalio: Spreaded with trowel";
		public static string CYVALIO_SYNTHETIC_FLOAT = "cyvalio: Synthetic float";
		public static string CYVALIO_WOOD_FLOAT = "cyvalio: Wood float";
		public static string CYVALIO_SPONGE_BOARD = "cyvalio: Sponge board";
		public static string CYVALIO_BLOW_WITH_TROWEL = "cyvalio: Blow with trowel";
		public static string CYVALIO_STRUCTURED_WITH_BRUSH = "cyvalio: Structured with brush";
		public static string CYVALIO_ROUGH_SMOOTHED_WITH_TROWEL = "cyvalio: Rough, smoothed with trowel";
		public static string CYVALIO_OPEN_STRUCTURE = "cyvalio: Open structure";
		public static string CYVALIO_CLOSED_STRUCTURE = "cyvalio: Closed structure";
		public static string CYVALIO_REPEATEDLY_SMOOTHED = "cyvalio: Repeatedly smoothed";
		public static string CYVALIO_TRAVERTINE = "cyvalio: Travertine";
		public static string CYVALIO_COLORED_SAPONIFY = "cyvalio: Colored saponify";

		// Output Symbols
		public static string OUTPUT_SYMBOLS_FOLDER_CUSTOM = "Custom";
		public static string OUTPUT_SYMBOLS_FOLDER_LABELS = "Labels";
		public static string OUTPUT_SYMBOLS_FOLDER_WATER_SYMBOLS = "Water Symbols";
		public static string OUTPUT_SYMBOLS_FOLDER_GENERAL = "General";
		public static string OUTPUT_SYMBOL_SURVEYING_MONUMENT = "Surveying Monument";
		public static string OUTPUT_SYMBOL_ELECTRICAL_SYMBOLS = "Electrical symbols";
		public static string OUTPUT_SYMBOL_LETTERTS_AND_NUMBERS = "Letters and numbers";
		public static string OUTPUT_SYMBOL_ANTENNA_SOCKET = "Antenna socket";
		public static string OUTPUT_SYMBOL_GONG = "Gong";
		public static string OUTPUT_SYMBOL_OUTDOOR_SENSOR = "Outdoor sensor";
		public static string OUTPUT_SYMBOL_CEILING_DIFFUSER = "Ceiling diffuser";
		public static string OUTPUT_SYMBOL_DOORBELL = "Doorbell";
		public static string OUTPUT_SYMBOL_ROOM_CONTROLLER = "Room controller";
		public static string OUTPUT_SYMBOL_BUTTON = "Button";
		public static string OUTPUT_SYMBOL_TELEPHONE_SOCKET = "Telephone socket";
		public static string OUTPUT_SYMBOL_CENTRAL_SHUTTER_SWITCH = "Central shutter switch";
		public static string OUTPUT_SYMBOL_WALL_OUTLET = "Wall outlet";
		public static string OUTPUT_SYMBOL_WALL_OUTLET_WITH_SWITCH = "Wall outlet with switch";
		public static string OUTPUT_SYMBOL_SHUTTER_SWITCH = "Shutter switch";
		public static string OUTPUT_SYMBOL_NETWORK_SOCKET = "Network socket";
		public static string OUTPUT_SYMBOL_POWER_BUTTON_UNIPOLAR = "Power button unipolar";
		public static string OUTPUT_SYMBOL_POWER_BUTTON_WITH_LED = "Power button with led";
		public static string OUTPUT_SYMBOL_DOUBLE_SOCKET_VERTICAL = "Double socket vertical";
		public static string OUTPUT_SYMBOL_DOUBLE_SOCKET_OUTLET = "Double socket-outlet";
		public static string OUTPUT_SYMBOL_TRIPLE_SOCKET_OUTLET = "Triple socket-outlet";
		public static string OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SWITCHED = "Simple socket-outlet switched";
		public static string OUTPUT_SYMBOL_DPDT_DPCO = "DPDT-DPCO";
		public static string OUTPUT_SYMBOL_DPST = "DPST";
		public static string OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SCHUKO = "Simple socket-outlet schuko";
		public static string OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SCHUKO_RAD = "Simple socket-outlet schuko RAD";
		public static string OUTPUT_SYMBOL_WINDOW_CONTACTOR = "Window contactor";
		public static string OUTPUT_SYMBOL_ANTENNA_SOCKET_OUTLET = "Antenna socket-outlet EN60617 211-07-30";
		public static string OUTPUT_SYMBOL_COMBINATION_HORIZONTAL_VERTICAL = "Combination horizontal-vertical";
		public static string OUTPUT_SYMBOL_CONNECTOR_OVEN = "Connector oven";
		public static string OUTPUT_SYMBOL_CONNECTOR_DISHWASHER = "Connector dishwasher";
		public static string OUTPUT_SYMBOL_CONNECTOR_HEATING_PLANT = "Connector heating plant";
		public static string OUTPUT_SYMBOL_CONNECTOR_STOVE = "Connector stove";
		public static string OUTPUT_SYMBOL_CONNECTOR_REFRIGERATOR = "Connector refrigerator";
		public static string OUTPUT_SYMBOL_CONNECTOR_MICROWAVE = "Connector microwave";
		public static string OUTPUT_SYMBOL_CONNECTOR_TUMBLE_DRYER = "Connector tumble dryer";
		public static string OUTPUT_SYMBOL_CONNECTOR_WASHING_MACHINE = "Connector washing machine";
		public static string OUTPUT_SYMBOL_ROOM_THERMOSTAT = "Room thermostat only for underfloor heating";
		public static string OUTPUT_SYMBOL_SERIAL_SWITCH_UNIPOLAR = "Serial switch unipolar";
		public static string OUTPUT_SYMBOL_SERIAL_TOGGLE_SWITCH = "Serial toggle switch";
		public static string OUTPUT_SYMBOL_TOGGLE_SWITCH_UNIPOLAR = "Toggle switch unipolar";
		/// <summary>
		/// The number is attached to the word in both key and text, so the part is (water symbol1)
		/// after the (output symbol) prefix.
		/// </summary>
		public static string OUTPUT_SYMBOL_WATER_SYMBOL1 = "Water symbol1";
		public static string OUTPUT_SYMBOL_WATER_SYMBOL2 = "Water symbol2";
		public static string OUTPUT_SYMBOL_WATER_SYMBOL3 = "Water symbol3";
		public static string OUTPUT_SYMBOL_ELECTRICAL_SEPARATION_INSULATION = "Electrical separation, insulation piece";
		public static string OUTPUT_SYMBOL_EARTH_GROUND = "Earthing";

		//# Plane print menu
		public static string OUTPUT_PRINT_SETTINGS = "Printer and Page Setup…";
		public static string OUTPUT_PREVIEW_AND_PRINT = "Preview and Print…";
		public static string OUTPUT_PRINT_CURRENT_PAGE = "Print Current Page…";

		public static string OUTPUT_SYMBOLS_FOLDER_PLUMBING = "Plumbing";
		public static string OUTPUT_SHUTOFF_VALVE = "Shut-off valve";
		public static string OUTPUT_GATE_VALVE = "Gate valve";
		public static string OUTPUT_GLOBE_VALVE = "Gate valve";
		public static string OUTPUT_BRACHN_DOUBLE_SIDE = "Brachn double side";
		public static string OUTPUT_TEE_EQUAL = "Tee equal";
		public static string OUTPUT_SADDLE_CLAMP_EQ_LATERAL = "Saddle clamp (e.g. lateral)";
		public static string OUTPUT_CONNECTION_FOR_MEASURING_INSTRUMENT = "Connection for measuring instrument";
		public static string OUTPUT_DISPLAY_OR_REGISTRY_INSTRUMENT = "Display or registry instrument";
		public static string OUTPUT_GENERAL_DEVICE_WITH_ROTATING_PARTS = "General device, with rotating parts";
		public static string OUTPUT_GENERAL_DEVICE_WITHOUT_ROTATING_PARTS = "General device, without rotating parts";
		public static string OUTPUT_DRAIN_VALVE = "Drain valve";
		public static string OUTPUT_DRAIN_VALVE_ALTERNATIVE = "Drain valve alternative";
		public static string OUTPUT_DRAIN_VALVE_WITH_HOSE_CONNECTION = "Drain valve with hose connection";
		public static string OUTPUT_TANKS_UNPRESSURIZED_CLOSED_WITH_OVERFLOW_AND_COMPRESSINGEXTRACTION = "Tanks, unpressurized, closed, with overflow and compressing-extraction";
		public static string OUTPUT_TANKS_UNPRESSURIZED_OPEN_WITH_OVERFLOW = "Tanks, unpressurized, open, with overflow";
		public static string OUTPUT_SHOWER_HOSE_A = "Shower hose A";
		public static string OUTPUT_SHOWER_HOSE_B = "Shower hose B";
		public static string OUTPUT_EXPANSION_BEND = "Expansion bend";
		/// <summary>
		/// A key segment may start with a digit; (output, 3way valve) builds OUTPUT_3WAY_VALVE and
		/// returns 3-way valve.
		/// </summary>
		public static string OUTPUT_3WAY_VALVE = "3-way valve";
		public static string OUTPUT_PRESSURE_VESSEL = "Pressure vessel";
		public static string OUTPUT_PRESSURE_TANK_WITH_AIR_CUSHION = "Pressure tank with air cushion";
		public static string OUTPUT_BOOSTER_STATION = "Booster station";
		public static string OUTPUT_PRESSURE_MONITOR = "Pressure monitor";
		public static string OUTPUT_PRESSURE_GAUGE_BASIC_SYMBOL = "Pressure gauge basic symbol";
		public static string OUTPUT_PRESSURE_GAUGE_ABBREVIATION = "Pressure gauge abbreviation";
		public static string OUTPUT_PRESSURE_GAUGE_SIMPLIFIED_REPRESENTATION = "Pressure gauge simplified depiction";
		public static string OUTPUT_REDUCER_AS_A_PASSAGE_VALVE = "Reducer, as a passage valve";
		public static string OUTPUT_FLUSHING_VALVE = "Flushing valve";
		public static string OUTPUT_FLUSHING_VALVE_DS_SURFACEMOUNTED_VERSION = "Flushing valve DS (Surface-mounted version)";
		public static string OUTPUT_FLUSHING_VALVE_DSUP = "Flushing valve DS-UP";
		public static string OUTPUT_FLUSHING_VALVE_BASIC_SYMBOL = "Flushing valve basic symbol";
		public static string OUTPUT_FLUSHING_VALVE_ABBREVIATION = "Flushing valve abbreviation";
		public static string OUTPUT_FLUSHING_VALVE_UP_FLUSHMOUNTED = "Flushing valve UP (Flush-mounted)";
		public static string OUTPUT_FLUSHING_VALVE_SIMPLIFIED_REPRESENTATION = "Flushing valve simplified depiction";
		public static string OUTPUT_STRAIGHTWAY_TAP = "Straight-way tap";
		public static string OUTPUT_ANGLE_VALVE = "Angle valve";
		public static string OUTPUT_FREEWHEEL_SYSTEM_SEPARATION = "Freewheel, system separation";
		public static string OUTPUT_OPEN_VALVE = "Valve open";
		public static string OUTPUT_ION_EXCHANGER = "Ion exchanger";
		public static string OUTPUT_ION_EXCHANGER_BASIC_SYMBOL = "Ion exchanger basic symbol";
		public static string OUTPUT_ION_EXCHANGER_ABBREVIATION = "Ion exchanger abbreviation";
		public static string OUTPUT_ION_EXCHANGER_SIMPLIFIED_REPRESENTATION = "Ion exchanger simplified depiction";
		public static string OUTPUT_MARKING_THE_LOCATION_A = "Marking the location A";
		public static string OUTPUT_MARKING_THE_LOCATION_B = "Marking the location B";
		public static string OUTPUT_LINE_TERMINATION = "Line termination";
		public static string OUTPUT_LINE_FIXED_POINT = "Line fixed point";
		public static string OUTPUT_CROSS_LINE_WITHOUT_CONNECTION = "Cross line (without connection)";
		public static string OUTPUT_DETACHABLE_CONNECTION = "Detachable connection";
		public static string OUTPUT_MEASURING_DEVICE = "Measuring device";
		public static string OUTPUT_MIXER = "Mixer";
		public static string OUTPUT_PUMP_ALTERNATIVELY_FIGURE = "Pump alternative depiction";
		public static string OUTPUT_PUMP_FIGURE_DIN = "Pump depiction DIN";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_DOWNWARD = "Line run direction info downward";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_UPWARD = "Line run direction info upward";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_PASS_THROUGH_A = "Line run direction info pass through A";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_PASS_THROUGH_B = "Line run direction info pass through B";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_FROM_ABOLVE_TO_THE_END = "Line run direction info from above to the end";
		public static string OUTPUT_LINE_RUN_DIRECTION_INFO_FROM_BOTTOM_TO_THE_END = "Line run direction info from bottom to the end";
		public static string OUTPUT_PIPE_AERATOR_AND_ASPIRATOR = "Pipe aerator and aspirator";
		public static string OUTPUT_PIPE_AERATOR_AND_ASPIRATOR_WITH_DRIP_WATER_PIPE = "Pipe aerator and aspirator with drip water pipe";
		public static string OUTPUT_AERATOR_FLOW_FORM = "Aerator, flow form";
		public static string OUTPUT_PIPE_SEPARATOR = "Pipe separator";
		public static string OUTPUT_PIPE_INTERRUPTER = "Pipe interrupter";
		public static string OUTPUT_BACKFLOW_PREVENTER = "Backflow preventer";
		public static string OUTPUT_BACKFLOW_PREVENTER_BASIC_SYMBOL = "Backflow preventer basic symbol";
		public static string OUTPUT_BACKFLOW_PREVENTER_KRV = "Backflow preventer KRV";
		public static string OUTPUT_BACKFLOW_PREVENTER_ABBREVIATION = "Backflow preventer abbreviation";
		public static string OUTPUT_BACKFLOW_PREVENTER_RF = "Backflow preventer RF";
		public static string OUTPUT_BACKFLOW_PREVENTER_SIMPLIFIED_REPRESENTATION = "Backflow preventer simplified depiction";
		public static string OUTPUT_HOSE = "Hose";
		public static string OUTPUT_SAFETY_RELIEF_VALVE_SPRINGLOADED = "Safety relief valve, spring-loaded";
		public static string OUTPUT_FLUSHING_TANK = "Toilet tank";
		public static string OUTPUT_FLUSHING_TANK_S_SURFACEMOUNTED = "Toilet tank S (Surface-mounted)";
		public static string OUTPUT_FLUSHING_TANK_UP_FLUSHMOUNTED = "Toilet tank UP (Flush-mounted)";
		public static string OUTPUT_STAND_BATTERY = "Stand battery";
		public static string OUTPUT_RISER = "Riser";
		public static string OUTPUT_BOILER_DIRECTLY_HEATED = "Boiler, directly heated";
		public static string OUTPUT_COLD_DRINKING_WATER_PIPELINE = "Cold drinking water pipeline";
		public static string OUTPUT_WARM_DRINKING_WATER_PIPELINE = "Warm drinking water pipeline";
		public static string OUTPUT_DRINKING_WATER_PIPE_CIRCULATION_DN15 = "Drinking water pipe circulation DN15";
		public static string OUTPUT_TRANSITION_IN_THE_MATERIAL = "Transition in the material";
		public static string OUTPUT_TRANSITION_IN_THE_NOMINAL_SIZE = "Transition in the nominal size";
		public static string OUTPUT_PERMANENT_BONDING = "Permanent bonding";
		public static string OUTPUT_TAPPING_VALVE_EG_FROM_ABOVE_A = "Tapping valve (eg from above) A";
		public static string OUTPUT_TAPPING_VALVE_EG_FROM_ABOVE_B = "Tapping valve (eg from above) B";
		public static string OUTPUT_4WAY_VALVE = "4-way valve";
		public static string OUTPUT_VOLUME_METER_WATER_METER = "Volume meter, water meter";
		public static string OUTPUT_WALL_OR_CEILING_DUCT = "Wall or ceiling duct";
		public static string OUTPUT_WALL_OR_CEILING_DUCT_CASING_PIPE = "Wall or ceiling duct casing pipe";
		public static string OUTPUT_WALL_BATTERY = "Wall battery";
		public static string OUTPUT_CALORIMETERS = "Calorimeters";
		public static string OUTPUT_WASHING_MACHINE = "Washing machine";
		public static string OUTPUT_WASHING_MACHINE_BASIC_SYMBOL = "Washing machine basic symbol";
		public static string OUTPUT_WASHING_MACHINE_ABBREVIATION = "Washing machine abbreviation";
		public static string OUTPUT_WASHING_MACHINE_SIMPLIFIED_REPRESENTATION = "Washing machine simplified depiction";
		public static string OUTPUT_WATER_TREATMENT_PLANT_DOS_METERING = "Water treatment plant DOS (metering)";
		public static string OUTPUT_WATER_TREATMENT_PLANT_EH_SOFTENING = "Water treatment plant EH (softening)";
		public static string OUTPUT_WATER_TREATMENT_PLANT_FIL_FILTER = "Water treatment plant FIL (filter)";
		public static string OUTPUT_WATER_HEATERS_GENERAL = "Water heaters, general";
		public static string OUTPUT_WATER_METER = "Water meter";
		public static string OUTPUT_WATER_METER_BASIC_SYMBOL = "Water meter basic symbol";
		public static string OUTPUT_WATER_METER_ABBREVIATION = "Water meter abbreviation";
		public static string OUTPUT_WATER_METER_SIMPLIFIED_REPRESENTATION = "Water meter simplified depiction";
		public static string OUTPUT_WATER_IN = "Water in";
		public static string OUTPUT_WATER_OUT = "Water out";
		public static string OUTPUT_WATER_MIX = "Water mix";
		public static string OUTPUT_SYMBOLS_FOLDER_SECURITY = "Security";
		public static string OUTPUT_BUTTON_2 = "Button 2";
		public static string OUTPUT_BUTTON_4 = "Button 4";
		public static string OUTPUT_BUTTON_8 = "Button 8";
		public static string OUTPUT_ACCUMULATOR = "Accumulator";
		public static string OUTPUT_DISPLAY_UNIT = "Display unit";
		public static string OUTPUT_AP = "AP";
		public static string OUTPUT_AP_HOTEL = "AP Hotel";
		public static string OUTPUT_AP_INTERN = "AP internal";
		public static string OUTPUT_AP_SU_K = "AP Su K";
		public static string OUTPUT_MOTION_DETECTOR = "Motion detector";
		public static string OUTPUT_FLOOR_BLOCKOUT = "Floor block-out";
		public static string OUTPUT_FIRE_ALARM_SYSTEM = "Fire alarm system";
		public static string OUTPUT_FIRE_ALARM_MANUAL_MODE = "Manual fire alarm";
		public static string OUTPUT_FIRE_ALARM_AUTOMATED = "Automatic fire alarm";
		public static string OUTPUT_CEILING_BLOCKOUT = "Ceiling block-out";
		public static string OUTPUT_DIMMING_ACTUATOR = "Dimming actuator";
		public static string OUTPUT_BURGLAR_ALARM_SYSTEM = "Burglar alarm system";
		public static string OUTPUT_ENERGYSAVING_TERMINAL = "Energy saving terminal";
		public static string OUTPUT_ETHERNET_OUTLET = "Ethernet outlet";
		public static string OUTPUT_ETHERNET_OUTLET_2 = "Ethernet outlet 2";
		public static string OUTPUT_FLAME_DETECTOR = "Flame detector";
		public static string OUTPUT_FLOOR_APERTURE = "Floor aperture";
		public static string OUTPUT_HALOGEN_HEADLIGHTS = "Halogen headlights";
		public static string OUTPUT_HAND_FIRE_DETECTOR = "Fire alarm manual call point";
		public static string OUTPUT_HEAT_DETECTOR = "Heat detector";
		public static string OUTPUT_INFRARED_MOTION_DETECTOR = "Infrared motion detector";
		public static string OUTPUT_INDOOR_SIREN = "Indoor siren";
		public static string OUTPUT_OUTDOOR_SIREN_WITH_FLASHER = "Outdoor siren with flasher";
		public static string OUTPUT_JALOUSIE_ACTUATOR = "Shutter actuator";
		public static string OUTPUT_CAMERA = "Camera";
		public static string OUTPUT_CAMERA_2 = "Camera 2";
		public static string OUTPUT_KNX_POWER_SUPPLY = "KNX power supply";
		public static string OUTPUT_KNY_TRACE_COUPLER = "KNY trace coupler ";
		public static string OUTPUT_LAMP_ON_THE_WALL = "Lamp on the wall";
		public static string OUTPUT_LAMP_WITH_SWITCH = "Lamp with switch";
		public static string OUTPUT_LIGHT = "Light";
		public static string OUTPUT_LUMINESCENT_SCREEN_TUBE_GENERAL = "Luminescent screen tube general";
		public static string OUTPUT_MAGNET = "Magnet";
		public static string OUTPUT_MAGNETIC_CONTACT = "Magnetic contact";
		public static string OUTPUT_EMERGENCY_LIGHT_WITH_BUILTIN_POWER_SUPPLY = "Emergency light with built-in power supply";
		public static string OUTPUT_OPTICAL_SIGNAL_TRANSMITTERS_INDICATORS = "Optical signal transmitters, indicators";
		public static string OUTPUT_PANIC_BUTTON = "Panic button";
		public static string OUTPUT_SMOKE_DETECTOR = "Smoke detector";
		public static string OUTPUT_SMOKE_DETECTOR_IONIZING = "Smoke detector ionizing";
		public static string OUTPUT_SMOKE_ALARM = "Smoke alarm";
		public static string OUTPUT_SMOKE_DETECTOR_WITH_ALARM = "Smoke detector with alarm";
		public static string OUTPUT_SWITCH = "Switch";
		public static string OUTPUT_SWITCHGEAR = "Switchgear";
		public static string OUTPUT_START_TRENCH_VERTICAL = "Start trench vertical";
		public static string OUTPUT_SWS_DD = "SWS + DD";
		public static string OUTPUT_FLUORESCENCE_LAMP_SINGLE_FLAMING = "Fluorescing lamp single flaming";
		public static string OUTPUT_FLUORESCENCE_LAMP_DOUBLE_FLAMING = "Fluorescing  lamp double flaming";
		public static string OUTPUT_SECURE_LAMP_EMERGENCY_LAMP = "Safety lamp - emergency lamp";
		public static string OUTPUT_BUTTON_SENSOR = "Button sensor";
		public static string OUTPUT_DOOR_TERMINAL = "Door terminal ";
		public static string OUTPUT_ULTRASONIC_MOTION_SENSOR = "Ultrasonic motion sensor";
		public static string OUTPUT_UV = "UV";
		public static string OUTPUT_UV2 = "UV2";
		public static string OUTPUT_UV3 = "UV3";
		public static string OUTPUT_WALL_BREAK = "Wall aperture";
		public static string OUTPUT_WALL_LAMP = "Wall lamp";
		public static string OUTPUT_WLAN_REPEATER = "WLAN Repeater";
		/// <summary>
		/// The escaped quotes put literal double quotes around {0}, and the space before the
		/// closing quote belongs to the template. string.Format(TO_SEE_LABELS_AND_SYMBOLS_CHECK_IN,
		/// Labels, Settings) gives To see labels and symbols check in "Labels " in Settings.
		/// </summary>
		public static string TO_SEE_LABELS_AND_SYMBOLS_CHECK_IN = "To see labels and symbols check in \"{0} \" in {1}";

		//# Dimensions
		public static string TO_SEE_DIMENSIONS_CHECK_IN = "To see dimensions check in \"{0} \" in {1}";
		public static string ROOM_INFORMATION = "Room information";

		//#Room information
		public static string ELEVATION = "Elevation";
		public static string STANDARD = "Standard";
		public static string RANDOM = "Random";
		public static string QUAD = "Quad";
		public static string STANDARD_ORIENTATION = "Standard orientation";
		public static string RANDOM_ORIENTATION = "Random orientation";
		public static string QUAD_ORIENTATION = "Quad orientation";

		// Tile quality type
		public static string TILE_QUALITY_TYPE_HIGH = "High";
		public static string TILE_QUALITY_TYPE_MULTI_TILES = "Multi tiles";
		public static string ERROR_SAVING_DXF_FORMAT = "Error occurred during export to DXF format.";
		// Crash Report Form
		public static string MAIN_APPLICATION_CRASH = "Main application crash";
		public static string PRITEZA_HAS_ENCOUNTERED_A_CRITICAL_ERROR_AND_NEEDS_TO_CLOSE = "PriteZa has encountered a critical error and has to be closed.";
		public static string WE_ARE_SORRY_FOR_THE_INCONVENIENCE = "We are sorry for the inconvenience.";

		// GraphicCardWarning Form
		public static string THE_ERROR_BELONGS_TO_3D = "The error belongs to a problem with your graphics card or with the driver. It may be too old to run PriteZa on it.";
		/// <summary>
		/// {0} and {1} sit directly between sentences with no spaces, so the arguments supply the
		/// separators. With Environment.NewLine for both, the message spans three lines.
		/// </summary>
		public static string GRAPHICS_ADAPTER_HAS_LIMITED_SUPPORT_OF_ADVANCED_3D_MODE_FEATURES = "Your Graphics Adapter has limited support of Advanced 3D mode features.{0}3D view can be displayed incorrectly in Advanced mode.{1}In this case please use Standard mode.";
		public static string GRAPHICS_CARD_NAME = "Graphics card name";
		/// <summary>
		/// A mixed-case name: (manufacturer) builds MANUFACTURER, which no field has, so the lookup
		/// returns an empty string. This caption is reachable only by direct reference.
		/// </summary>
		public static string Manufacturer = "Manufacturer";
		public static string DRIVER_DATE = "Driver Date";
		public static string PLEASE_CHECK_WEBSITE = "Please check the manufacturer’s website to download the latest driver.";
		public static string IF_YOU_NEED_HELP_CONTACT_HOTLINE = "If you need help or additional information, please contact PriteZa Hotline.";
		

		public static string SEND_ERROR_REPORT = "Send Error Report";
		public static string CLOSE = "Close";

		public static string PRITEZA_CORRECTLY_WORKS_ONLY_ON_PRIMARY_SCREEN = "PriteZa correctly works only at primary screen.";

		public static string MICROSOFT_ACE_OLEDB_PROVIDER_IS_NOT_REGISTERED = "Microsoft.ACE.OLEDB provider is not installed. ";
		public static string BRAND_LOGO = "Brand logo";

		public static string AMBIENTS = "Ambients";

		// Folder Options
		public static string ALL_DATA_OF_THE_FOLDER_WILL_BE_DELETED = "All data of the folder will be deleted!";
		public static string FOLDER_CAN_NOT_BE_DELETED = "Folder can not be deleted.";
		public static string FOLDER_CAN_NOT_BE_CREATED = "Folder can not be created.";
		public static string FOLDER_NAME_IS_NOT_CORRECT = "Folder name is not correct.";
		public static string FOLDER_WITH_SUCH_NAME_ALREADY_EXISTS = "The folder with such name already exists";
		public static string NEW_FOLDER = "New folder";
		public static string RENAME_FOLDER = "Rename folder";
        public static string RENAME_PROJECT = "Rename project";
        public static string PLEASE_ENTER_THE_NAME = "Please enter the name";

		// Tile Images Import CheckForm
		public static string ERROR_TYPE_CRITICAL_PROGRAM_ERROR = "Critical program error";
		public static string ERROR_TYPE_PROGRAM_ERROR = "Program error";
		public static string ERROR_TYPE_UNEXPECTED_PROGRAM_BEHAVIOUR = "Unexpected program behaviour";
		public static string ERROR_TYPE_PROPOSAL_FOR_FUTURE_VERSIONS = "Proposal for future versions";
		public static string ERROR_TYPE_OTHER = "Other";
		// CheckTileDatabaseIntegrity
		public static string ERROR_TYPE_PROBLEM_WITH_TILE_DATABASE = "Problem with tile database.";
		public static string ERROR_TYPE_SOMETHING_WENT_WRONG_WITH_TILES_DATABASE = "Something went wrong with tiles database.";
		public static string ERROR_TYPE_CORRUPTED_DATABASE_WAS_REPLACED_WITH_THE_LATEST_GOOD_ONE = "The corrupted database was replaced with a functional one from backup.";
		public static string TILESET = "TileSet";
		public static string CANNOT_BE_IMPORTED = "cannot be imported";
		public static string ALREADY_EXIST = "Already exist.";
		/// <summary>
		/// Ends with an equals sign and a space, so an identifier appended directly reads Tile
		/// database has no tile = followed by it.
		/// </summary>
		public static string TILE_DATABASE_HAS_NO_TILE = "Tile database has no tile = ";
		public static string ORDER_NUMBER = "Order number";
		public static string PRICE_UNIT = "Price Unit";
		public static string PRICE = "Price";
		public static string BARCODE = "Barcode";
		public static string CUSTOM_SERIES = "Custom Series";
		public static string CUSTOM_ORDERNUMBER = "Custom OrderNumber";
		public static string CUSTOM_MANUFACTURER = "Custom Manufacturer";
		public static string QUANTITY_AVAILABLE = "Quantity Available";
		public static string SHOW_TILE_IN_BROWSER = "Show tile in Browser";
		public static string SHOW_PARQUET_IN_BROWSER = "Show parquet in Browser";
		public static string SHOW_IN_BROWSER = "Show in Browser";

		// PriteZa Backup Tool Strings
		public static string BT_ERROR_NO_DATA_FOR_IMPORT = "{0}: cannot find data to import. Perhaps it was not exported.";
		public static string BT_ERROR_DOES_NOT_EXISTS = "{0} does not exist.";
		public static string BT_ERROR_OPERATION_IN_PROGRESS = "Import/export operation already in progress";
		public static string BT_WARNING_PRITEZA_SHUTDOWN_RECOMMENDED = "It is recommended to close Priteza Application before using the tool.";
		public static string BT_ERROR_CANNOT_INIT_FRAMEWORK = "Cannot initialize framework. Some data may be not saved/loaded correctly.";
		public static string BT_QUESTION_DATA_NOT_FOUND = "Data for importing {0} not found. Ensure it was exported to selected file. Continue anyway?";
		/// <summary>
		/// \n is a bare line feed, not Environment.NewLine. With (Export, disk full) the text is
		/// Export failed:, a break, disk full with a trailing space, another break, then Continue
		/// anyway?
		/// </summary>
		public static string BT_QUESTION_OPERATION_FAILED_CONTINUE = "{0} failed:\n{1} \nContinue anyway?";
		public static string BT_MESSAGE_INITIALIZATION = "Initialization";
		/// <summary>
		/// The placeholder follows a line feed, so the failure detail appears on its own line after
		/// Exporting data failed.
		/// </summary>
		public static string BT_ERROR_EXPORT_FAILED = "Exporting data failed.\n{0}";
		public static string BT_ERROR_IMPORT_FAILED = "Importing data failed.\n{0}";
		public static string BT_QUESTION_SURE = "Are you sure?";
		public static string BT_ERROR_NOTHING_SELECTED = "Enable necessary checkboxes.";
		public static string BT_ERROR_FILE_EXISTS = "File already exists";
		/// <summary>
		/// Differs from BT_ERROR_FILE_READ_ONLY only by the hyphen. (bt error file, readonly)
		/// reaches this one, and (bt error file, read only) builds BT_ERROR_FILE_READ_ONLY and
		/// reaches the other.
		/// </summary>
		public static string BT_ERROR_FILE_READONLY = "File is readonly";
		public static string BT_ERROR_FILE_READ_ONLY = "File is read-only";
		public static string BT_ERROR_FILE_HIDDEN = "File is hidden";
		public static string BT_GUI_SIZE = "Size";
		public static string BT_GUI_MODIFIED = "Modified";
		public static string BT_GUI_NEW_FILE = "New file";
		public static string BT_GUI_OLD_FILE = "Existing file";
		public static string BT_GUI_OVERWRITE = "Overwrite";
		public static string BT_GUI_OVERWRITEALL = "Overwrite all";
		public static string BT_GUI_SKIP = "Skip";
		public static string BT_GUI_SKIPALL = "Skip all";
		public static string BT_GUI_OVERWRITEOLDER = "Overwrite older";
		public static string BT_GUI_RETRY = "Retry";
		public static string BT_GUI_CANCEL = "Cancel";

		// GUI
		public static string BT_GUI_FORM_TITLE = "PriteZa BackUp Tool";
		public static string BT_GUI_BUTTONEXIT_TEXT = "Exit";
		public static string BT_GUI_BUTTONLOADBACKUP_TEXT = "Restore Files";
		public static string BT_GUI_BUTTONSAVEBACKUP_TEXT = "Create BackUp";
		public static string BT_GUI_BUTTONSELECTALL_TEXT = "Select all";
		public static string BT_GUI_BUTTONSELECTNONE_TEXT = "Select None";
		public static string BT_GUI_BUTTONSTOP_TEXT = "Stop";
		public static string BT_GUI_GROUPBOXDATAFORBACKUP_TEXT = "Select data to save";
		public static string BT_GUI_GROUPBOXLOADBACKUP_TEXT = "Restore PriteZa data";
		public static string BT_GUI_GROUPBOXSAVEBACKUP_TEXT = "BackUp PriteZa data";
		public static string BT_GUI_STATUS_PROCESSING = "Processing...";
		public static string BT_GUI_STATUS_EXPORTING = "Exporting";
		public static string BT_GUI_STATUS_IMPORTING = "Importing";
		public static string BT_GUI_STATUS_IDLE = "Idle";
		public static string BT_GUI_LOCAL_NETWORK_FOR_RESTORE_DATABASE = "Use local network for restore database";
		public static string BT_GUI_LOCAL_NETWORK_LOCATION = "Local network location";
		public static string BT_GUI_TILE = "Tile";
		public static string BT_GUI_SANITARY = "Sanitary";
		public static string BT_GUI_MATERIAL = "Material";
		public static string BT_GUI_SEPARATE_PUD_FROM_UD = "Separate PublicUserData from UserData";

		public static string BT_WORKER_USER_PROJECTS = "User Projects";
		public static string BT_WORKER_CUSTOM_TILES_DATABASE = "Custom tiles database";
		public static string BT_WORKER_NETWORK_CUSTOM_TILES_DATABASE = "Network Custom tiles database";
		public static string BT_WORKER_BASKET_DATA = "Basket data";
		public static string BT_WORKER_SAVED_ARMATURE_SETS = "Saved Armature sets";
		public static string BT_WORKER_SAVED_SANITARY_SETS = "Saved Sanitary sets";
		public static string BT_WORKER_HISTORY_OF_THE_PROGRAM_BROWSERS = "History of the program browsers";
		public static string BT_WORKER_FAVOURITES = "Favourites";
		public static string BT_WORKER_LIBRARY_OF_CUSTOM_MURALS = "Library of Custom Murals";
		public static string BT_WORKER_IGNORE_LIST_FOR_UPDATES = "Ignore list for updates";
		public static string BT_WORKER_BOARDS = "Boards";
		public static string BT_WORKER_PATTERNS = "Patterns";
		public static string BT_WORKER_TILE_PRICES = "Tile Prices";
		public static string BT_WORKER_LIBRARY_OF_CUSTOM_OBJECTS = "Library of Custom Objects";
		public static string BT_WORKER_CUSTOM_PARQUET_DATABASE = "Custom Parquet";
		public static string BT_WORKER_LIGHT_TEMPLATES = "Light templates";
		public static string BT_WORKER_OUTPUT_FOLDER = "Output folder";
		public static string BT_WORKER_SHOWER_GROUPS = "Shower groups";
		public static string BT_WORKER_SETTINGS = "Settings";

		public static string BT_WORKER_TILE_BRANDS = "Tile brands";
		public static string BT_WORKER_TILE_FAVOURITES = "Tile favorites";
		public static string BT_WORKER_CUSTOM_TILE_SETS = "Custom tile sets";
		public static string BT_WORKER_TILING_COMPOSITION = "Tiling composition";
		public static string BT_WORKER_SANITARY_BRANDS = "Sanitary brands";
		public static string BT_WORKER_SANITARY_FAVOURITES = "Sanitary favorites";

		public static string BT_WORKER_MATERIAL_BRANDS = "Material brands";
		public static string BT_WORKER_CUSTOM_MATERIAL = "Custom material";

		// Network Projects
		public static string NETWORK_PROJECTS = "Network projects";
		public static string ONLINE_PROJECTS = "Online Projects";
		public static string COMPANY_PROJECTS = "Company Projects";
		public static string DOWNLOADING = "Downloading";
		public static string DOWNLOADING_PROJECT = "Downloading project";

		// Project Manager
		public static string PROBLEM_WITH_PROJECTS_PATH = "There is a problem accessing your projects folder. Now it is reset to default location. Please check your settings.";
		public static string YOU_CANNOT_COPY_PROJECT_TO_ITSELF = "You cannot copy project to itself";
		/// <summary>
		/// Its last two sentences repeat PRESS_YES_IF_YOU_WANT_TO_TRY_THIS_LOCATION_AGAIN word for
		/// word, so appending that field to this one would show them twice.
		/// </summary>
		public static string CAN_NOT_FIND_PROJECT_LOCATION = "Cannot find projects location. Press Yes if you want to try this location again. Press No to set default projects location.";
		public static string NO_ACCESS_TO_NETWORK_PROJECT_PATH = "No access to network project path. Please contact your administrator.";
		public static string PRESS_YES_IF_YOU_WANT_TO_TRY_THIS_LOCATION_AGAIN = "Press Yes if you want to try this location again. Press No to set default projects location.";
		/// <summary>
		/// {0} follows a colon and a space and is followed by is not accessible, so the argument is
		/// the location text alone, with no punctuation of its own.
		/// </summary>
		public static string YOUR_USER_DATA_LOCATION_NOT_ACCESSIBLE = "Your user data location: {0} is not accessible at the moment.";
		public static string YOUR_PUBLIC_USER_DATA_LOCATION_NOT_ACCESSIBLE = "Your public user data location: {0} is not accessible at the moment.";
		public static string YOUR_PROJECT_LOCATION_NOT_ACCESSIBLE = "Your project location: {0} is not accessible at the moment.";
		/// <summary>
		/// The button name fills {0} at the end of the sentence.
		/// string.Format(PLEASE_CONNECT_TO_DRIVE_OR_CONTACT_ADMINISTRATOR, Retry) ends with and
		/// then press Retry, with no full stop.
		/// </summary>
		public static string PLEASE_CONNECT_TO_DRIVE_OR_CONTACT_ADMINISTRATOR = "Please connect to the drive or contact your system administrator to restore the network connection and then press {0}";
		/// <summary>
		/// Same single-placeholder pattern as PLEASE_CONNECT_TO_DRIVE_OR_CONTACT_ADMINISTRATOR; the
		/// argument names the button that resets the location, and the template adds no full stop.
		/// </summary>
		public static string PRESS_TO_RESET_PROJECT_LOCATION_TO_DEFAULT = "Press {0} to reset projects location path to default";
		public static string PRESS_TO_CLOSE_PRITEZA_WITH_CURRENT_SETTINGS = "Press {0} to close PriteZa application with current settings.";
		public static string YOU_ARE_RUNNING_OUT_OF_DISK_SPACE = "You are running out of disk space on local disk C. Please, manage storage.";

		public static string PLEASE_SELECT_PLAN_VIEW_FIRST = "Please, select any plan view first.";
		public static string DRAWING_LAYERS_AVAILABLE_ONLY_FOR_SELECTED_VIEWS_ON_PAGE = "Drawing layers are available only for selected plan views on the page.";
		public static string PLEASE_INSTALL_DATABASE_FIRST = "Please, install database first.";

		public static string BRAND = "Brand";
		public static string SERIES = "Series";
		public static string ALL_SERIES = "All Series";
		public static string ALL_TYPES = "All types";
		public static string CUSTOM_FILTERS = "<Custom filters>";
		/// <summary>
		/// PAGE and OF hold no placeholders, so a pager label such as Page 2 of 5 has to be
		/// assembled from them and the numbers with spaces in between.
		/// </summary>
		public static string PAGE = "Page";
		public static string OF = "of";

		// Settings 
		public static string QUALITY = "Quality";
		public static string GRAPHIC_QUALITY_DEFAULT = "Optimal";
		public static string GRAPHIC_QUALITY_HIGH_SPEED = "High speed";
		public static string GRAPHIC_QUALITY_HIGH_QUALITY = "High quality";
		public static string SCREEN = "Screen";
		public static string FULL_SCREEN = "Full-Screen";
		/// <summary>
		/// string.Format(UNSUPPORTED_MODE, Full-Screen) gives Your graphics adapter does not
		/// support Full-Screen mode. Previous mode will be used.
		/// </summary>
		public static string UNSUPPORTED_MODE = "Your graphics adapter does not support {0} mode. Previous mode will be used.";

		public static string SHOW_MATERIAL_EDITOR = "Show Material Editor";

		public static string TRANSFORM_TOOL_CHANGE_OBJECT_SHAPE = "Change object shape";
		public static string TRANSFORM_TOOL_MOVE_OBJECT = "Move object";
		public static string TRANSFORM_TOOL_ROTATE_OBJECT = "Rotate object";
		public static string TRANSFORM_TOOL_RESIZE_OBJECT = "Resize object";
		public static string TRANSFORM_TOOL_LENGTHEN_CURRENT_SEGMENT = "Change segment length";
		public static string TRANSFORM_TOOL_SEGMENT_GROUP_OF_FACES = "Segment group of faces";
		public static string TRANSFORM_TOOL_SEGMENT_CURRENT_FACE = "Segment selected face";
		public static string TRANSFORM_TOOL_INSERT_FACE = "Insert face(s)";
		public static string TRANSFORM_TOOL_DELETE_FACE = "Delete face(s)";
		public static string TRANSFORM_TOOL_CONVERT_TO_LINE = "Convert to line";
		public static string TRANSFORM_TOOL_CONVERT_TO_QUAD = "Convert to quad";
		public static string TRANSFORM_TOOL_CONVERT_TO_ARC = "Convert to arc";
		public static string TRANSFORM_TOOL_ROTATE_SEGMENT = "Rotate segment";

		// Rendering Style
		public static string RENDERING_STYLE_NORMAL = "Standard";
		public static string RENDERING_STYLE_HANDDRAWING = "Hand Drawing";
		public static string RENDERING_STYLE_HANDDRAWING_EDGE_WIDTH = "Line Thickness";
		public static string RENDERING_STYLE_HANDDRAWING_EDGE_INTENSITY = "Line Intensity";
		public static string RENDERING_STYLE_HANDDRAWING_BRIGHT_AMOUNT = "Color Brightness";
		public static string RENDERING_STYLE_HANDDRAWING_EDGE_SHARPNESS = "Line Structure";
		public static string RENDERING_STYLE_HANDDRAWING_PRE_HAND_DRAW = "Color Details";
		public static string RENDERING_STYLE_HANDDRAWING_OVERALL_DISTORTION = "Line Distortion";
		public static string RENDERING_STYLE_HANDDRAWING_MODE_SKETCH = "Sketch";
		public static string RENDERING_STYLE_HANDDRAWING_MODE_DRAWING = "Drawing";

		public static string RENDERING_STYLE_IMAGEFILTERS = "Image Filters";
		public static string RENDERING_STYLE_IMAGEFILTERS_DESATURATION = "Saturation";
		public static string RENDERING_STYLE_IMAGEFILTERS_TONING = "Tone";
		public static string RENDERING_STYLE_IMAGEFILTERS_PAPER_TONE = "Paper Tone";
		public static string RENDERING_STYLE_IMAGEFILTERS_STAIN_TONE = "Stain Tone";
		public static string RENDERING_STYLE_IMAGEFILTERS_MODE_GRAYSCALE = "Grayscale";
		public static string RENDERING_STYLE_IMAGEFILTERS_MODE_SEPIA = "Sepia";

		public static string ENVIRONMENT_MAPS_PERFORM_CALCULATION = "Reflection Maps are generating...";
		public static string ENVIRONMENT_MAPS_SUCCESS = "Reflection Maps generation is done.";
		public static string ENVIRONMENT_MAPS_ERROR = "No enough memory to generate Reflection Maps. Feature is not available anymore for this project.";
		public static string ENVIRONMENT_NOT_COMPATIBLE_WITH_32_BIT_VERSION = "PriteZa 32-bit does not support your sky environment, it will be lost if you save the project";
		public static string INVALID_COLOR_FORMAT = "Invalid color format.";
		public static string PLEASE_CREATE_A_ROOM_FIRST = "Please, create a Room first";
		public static string WINDOWS_MEDIA_PLAYER_NOT_INSTALLED = "Media Player is turned off. Please, turn it on in Control Panel -> Programs ->Turn Windows features on or off -> Media Features.";
		/// <summary>
		/// The single placeholder sits inside parentheses in the template, so the argument needs no
		/// brackets of its own.
		/// </summary>
		public static string NEWER_PROJECTFILE_VERSION_DETECTED = "Project was created with a newer version of Premium ({0}) and cannot be opened. Please use internet update to upgrade PriteZa Premium and ensure compatibility with the latest projects";

		public static string PROJECTFILE_DAMAGED = "Project file is not supported or has been damaged";
		public static string PROJECT_FILE_IS_DAMAGED = "Project file has been damaged";
		public static string PROJECT_FILE_IS_NOT_TRUSTED = "Project file is not trusted!";

		public static string DO_YOU_WANT_TO_DELETE_SELECTED_FILES = "Do you want to delete selected files?";
		public static string LOW_GPU_MEMORY_CONSUMING_MODE_ENABLED = "Visualization Effects are temporarily disabled for the duration of Turbo Tuning rendering...";

		public static string TASKS_SAVED_IN_PREVIOUS_VERSION_ARE_NOT_SUPPORTED = "Tasks saved in previous version are not supported.";
		
		// FormSelectAffinity
		public static string SELECT_AFFINITY_DIALOG_TITLE = "Select process affinity";
		public static string SELECT_PROCESSOR_CORES_TO_USE = "Please select processor cores to use.";
		public static string SELECT_AT_LEAST_ONE_PROCESSOR_CORE = "Please select at least one processor core.";
		public static string RUN_AS_ADMIN = "Administration rights are required to save new settings to registry. Please run program as Administrator.";
		public static string IMPORT_MURAL_MANY_FACES = "Can't import mural. Please reduce number of polygons.";
		public static string IMPORT_MURAL_NO_FACES = "Can't import mural. Model contains no polygons.";
		public static string IMPORT_OBJECT_NO_FACES = "Can't import object. Model contains no polygons.";
		public static string FILE_NOT_SUPPORTED_OR_CORRUPTED = "Selected file is not supported or has been corrupted";
		public static string CONTINUE_ANYWAY = "Continue anyway?";
		public static string FILE_IS_CREATED = "File was created";
		public static string DEFAULT_EXPLORER = "Explorer";
		public static string DEFAULT_BROWSER = "Browser";

		// Global visualization modes
		public static string BRIGHTNESS = "Brightness";
		public static string LIGHTS = "Lights";
		public static string APERTURES = "Doors/Windows";
		public static string WALLS = "Walls";
		public static string ROOFS = "Roofs";

		public static string NO_DOORS_WINDOWS = "No Doors/Windows";
		public static string NO_ROOFS = "No Roofs";
		public static string NO_OBJECTS = "No Objects";
		public static string NO_WALLS = "No Walls";
		public static string NO_TILES = "No Tiles";
		public static string NO_LIGHTS = "No Lights";

		// Explorers collector
		public static string DOCK_EXPLORER_WINDOW = "Dock Explorer Window";
		public static string UNDOCK_EXPLORER_WINDOW = "Undock Explorer Window";
		public static string DOCK_BROWSER_WINDOW = "Dock Basket Browser Window";
		public static string UNDOCK_BROWSER_WINDOW = "Undock Basket Browser Window";
		public static string SHOW_EXPLORERS_SELECTOR = "Show Explorers Selector";

		public static string NO_EDGES = "No Edges";
		public static string SET_TILE_FILTERS = "Set tile filters";
		public static string SET_FILTERS = "Set filters";
		public static string DOCK = "Dock";
		public static string UNDOCK = "Undock";
		/// <summary>
		/// The keys speak of view points while the texts say perspective. VIEW_POINTS has an
		/// underscore but VIEWPOINT and NO_VIEWPOINTS do not, so each lookup part must follow its
		/// own key's spelling.
		/// </summary>
		public static string VIEW_POINTS = "Perspectives";
		public static string NO_VIEWPOINTS = "No perspectives";
		public static string CUSTOM_VIEW = "Custom view";
		public static string ADD_VIEWPOINT = "Add perspective";
		public static string REMOVE_VIEWPOINT = "Remove perspective";
		public static string VIEWPOINT_FROM_DOOR = "From the door";
		public static string REFRESH =  "Refresh";
		public static string REFRESH_ALL =  "Refresh all";
		/// <summary>
		/// Same text as REFRESH, and NEED_REFRESH_EXPLORER matches REFRESH_EXPLORER. These pairs
		/// differ only by key, so mapping a caption back to its field by text is ambiguous.
		/// </summary>
		public static string RENEW = "Refresh";
		public static string REFRESH_EXPLORER = "Refresh explorer";
		public static string NEED_REFRESH_EXPLORER = "Refresh explorer";
		public static string ADD_TO_FAVORITES = "Add to favorites";
		public static string REGENERATE_PREVIEW = "Regenerate preview";
		public static string REGENERATE_PREVIEWS = "Regenerate previews";
		public static string REMOVE_FROM_FAVORITES = "Remove from favorites";
		public static string SHOW_ONLY_FAVORITES = "Show only favorites";
		public static string ZOOM_IN = "Zoom In";
		public static string ZOOM_OUT = "Zoom Out";
		public static string TOP = "Top";
		public static string CENTER = "Center";
		public static string RESET_ZOOM = "Reset Zoom";
		public static string SHOW_CAPTIONS = "Show captions";
		public static string OUTPUT_PAGES = "Output pages";

		// Search 
		public static string EDGES = "Edges";
		public static string SEARCH_BRAND_SERIES = "Search brand/series";
		public static string SEARCH_OBJECTS = "Search objects";

		// Edge creator
		public static string CHANGE_OVERLAP_TYPE = "Change overlap type";
		public static string CHANGE_PROFILE_OREINTATION = "Change profile orientation";
		public static string EDGE_PROFILE = "Profile";
		public static string FREE_EDGE_PROFILE = "Free Profile";
		public static string EDGE_OVERLAP = "Overlap";
		public static string EDGE_TILE_CUT45 = "Tile cut 45°";
		// Material Browser
		public static string MATERIALS = "Materials";
		public static string CEILING_MATERIAL = "Ceiling material";
		public static string FLOOR_MATERIAL = "Floor material";
		public static string WALL_MATERIAL = "Wall material";
		public static string OBJECT_MATERIAL = "Object's material";
		public static string APERTURE_MATERIAL = "Aperture material";
		public static string MOUNTING_HEIGHT = "Mounting height";
		public static string MOUNTING_PIVOT = "Mounting pivot";

		// MaterialBrowserDialog
		public static string DATABASE = "Database";
		public static string MATERIAL_GROUP = "Material group";
		public static string EXCHANGE_MATERIAL = "Exchange material";
		public static string EXCHANGE = "Exchange";
		public static string EXCHANGE_ALL_SAME_MATERIALS = "Exchange all same materials";
       
		/// <summary>
		/// Leading dot as in the other custom entries, so under ordinal sorting it comes before
		/// material names that start with a letter.
		/// </summary>
		public static string CUSTOM_MATERIALS = ".Custom Materials";
		public static string CREATE_MATERIAL = "Create material";
        public static string CREATE_MATERIAL_FROM_IMAGE = "Create material from image";
		public static string UNDEFINED = "Undefined";
		public static string CERAMIC = "Ceramics";
		public static string COLOR = "Color";
		public static string CONCRETE = "Concrete";
		public static string FABRIC = "Fabric";
		public static string GLASS = "Glass";
		public static string MIRRORSANDGLASS = "Mirrors and Glass";
		public static string LIQUID = "Liquid";
		public static string METAL = "Metal";
		/// <summary>
		/// Both MISCELLANAEOUS and MISCELLANEOUS hold Miscellaneous. The lookup part decides which
		/// field is read: (miscellanaeous) reaches this one.
		/// </summary>
		public static string MISCELLANAEOUS = "Miscellaneous";
		public static string PLASTIC = "Plastic";
		public static string STONE = "Stone";
		public static string STUCCO = "Stucco";
		public static string WALLPAPER = "Wallpaper";
		public static string WOOD = "Wood";
		public static string LEATHER = "Leather";
		public static string PHOTOS = "Photos";
		public static string GROUTS = "Tile Grouts";
		public static string EFFECTS = "Effects";

		// Smoothing window
		public static string VIEWPOINT = "Perspective";
		public static string CURRENT_VIEW = "Current view";

		//jump to selection
		public static string ALIGN_TO_CENTER = "Align to center";
		public static string ALIGN_TO_RIGHT = "Align to right";
		public static string ALIGN_TO_LEFT = "Align to left";
		public static string ALIGN_TO_TOP = "Align to top";
		public static string ALIGN_TO_BOTTOM = "Align to bottom";
		public static string CENTERING_BY_TWO_POINTS = "Centering by 2 points";

		// Context menu
		public static string SHOW_IN_2D = "2D";
		public static string SHOW_IN_3D = "3D";
		public static string SNAP_DISTANCE_TO_OBJECTS = "Snap distance to objects";
		public static string ROTATE_TO_WALL = "Auto rotate";
		public static string LOCK_HORIZONTAL = "Lock horizontal";
		public static string ALIGN_TO_SURFACE = "Align to surface";

		// Drawing Surface
		public static string HIGHLIGHT_SELECTION = "Selection On/Off";
		public static string VISUALIZATION_EFFECTS = "Visualization effects";
		public static string ULTRA_FRAME = "Ultra frame";
		public static string TAKING_ULTRA_FRAME = "Taking ultra frame...";
		public static string INITIAIZING = "Initializing...";

		// Common
		public static string HIDE = "Hide object";
		public static string HIDE_INDEX = "Hide index";
		public static string HIDE_GROUP = "Hide group";
		public static string HIDE_WALL = "Hide wall";
		public static string HIDE_WALL_AND_CEILING_AUTOMATICALLY = "Hide Wall and Ceiling automatically";
		public static string SHOW_LAST_HIDDEN_OBJECT = "Show last hidden object";
		public static string SHOW_HIDDEN_OBJECT = "Show hidden object";
		public static string SHOW_LAST_HIDDEN_WALL = "Show last hidden wall";
		public static string AUTOHIDE_WALLS = "Auto-hide walls";
		public static string AUTOHIDE = "Auto-hide";
		public static string DISABLE_AUTOHIDE = "Disable auto-hide";
		/// <summary>
		/// The lower-case ll in the names of these three fields keeps the upper-case keys built by
		/// GetStringByFieldNameParts from ever matching them; (show all hidden objects) finds
		/// nothing.
		/// </summary>
		public static string SHOW_All_HIDDEN_OBJECTS = "Show all hidden objects";
		public static string SHOW_All_HIDDEN_INDICES = "Show all hidden indices";
		public static string SHOW_All_HIDDEN_WALLS = "Show all hidden walls";
		public static string ANIMATE = "Animate";
		public static string SAVE_PICTURE_TO_FILE = "Save picture to file";
		public static string SAVE_TO_MEDIA = "Save to media";
		public static string FLY_AROUND_ROOM = "Fly around the room";
		public static string STOP_ANIMATION = "Stop animation";
		public static string PLAY_ANIMATION = "Play animation";
		public static string HIDE_ALL_WALLS = "Hide All Walls";
		public static string HIDE_CONNECTED_SANI = "Hide connected sanitary";
		public static string HIDE_CONNECTED_MURALS = "Hide connected murals";
		public static string REFLECTION = "Reflection";
		public static string SHADOWS = "Shadows";
		/// <summary>
		/// The digit follows the word with no underscore, so the key is (tiles3d); (tiles, 3d)
		/// builds TILES_3D, which matches nothing.
		/// </summary>
		public static string TILES3D = "3D Tiles";
		public static string BORDERS3D = "3D Borders";

		public static string GLOBAL_ILLUMINATION = "Global Illumination";
		public static string INITIALIZING_OF_GLOBAL_ILLUMINATION = "Initializing of global Illumination";
		public static string LIGHTING_MODE_DAYLIGHT = "Sunlight";
		public static string LIGHTING_MODE_NIGHTLIGHT = "Inside lights";

        // Viewpoint
		public static string TOP_VIEWPOINT = "Top viewpoint";

		// Material border types			
		public static string DASHED = "Dashed";
		public static string SOLID = "Solid";
		/// <summary>
		/// Built from DASHED and SOLID when the class initializes, giving Dashed + Solid. It relies
		/// on both being declared before it, and later run-time changes to either do not update it.
		/// </summary>
		public static string DASHED_SOLID = DASHED + " + " + SOLID;
		
		public static string CENTER_VIEWPOINT = "Center viewpoint";
		public static string ZOOM_AND_CHANGE_VIEWPOINT = "Zoom and change viewpoint";
		public static string ZOOM_AND_MOVE_TO_CENTER = "Zoom and move to center";

		// Vallpaphers materials types
		public static string BETON = "Concrete";
		public static string BETON_REINFORCED = "Concrete reinforced";
		public static string BRICK = "Brick";
		public static string GYPSUM_BLOCKS = "Gypsum blocks";
		public static string SANDSTONE = "Sandstone";
		public static string CONCRETE_CELLULAR = "Concrete cellular";
		public static string WOOD_SKELETON = "Wood skeleton";
		public static string SINGLE_STUD_WALL = "Single stud wall";
		public static string DOUBLE_LAYERED_WALL = "Double layered wall";

		public static string OLD_VERSION_PROJECT_CONVERSION_CONFIRMATION_QUESTION = "This project contains outdated material templates and settings from previous versions of PriteZa. Do you want to automatically replace them with the actual templates and updated settings?";

		// Material categories
		public static string MATERIAL_CATEGORY_COMMON = "Common";
		public static string MATERIAL_CATEGORY_REALTIME = "Real-Time 3D";
		public static string MATERIAL_CATEGORY_SIMPLE = "Simple";
		public static string MATERIAL_CATEGORY_ADVANCED = "Advanced";
		public static string MATERIAL_CATEGORY_PHOTOTUNING = "Photo Tuning";
		public static string PHOTOTUNING_FAST = "Photo Tuning Fast";
		public static string MATERIAL_CATEGORY_INTERNAL = "Internal";

		// Material parameters
		// Group Common
		public static string MATERIAL_PARAMETER_NAME = "Name";
		public static string MATERIAL_PARAMETER_MATERIAL_NAME = "Material Name";
		public static string MATERIAL_PARAMETER_DIFFUSE = "Color";
		public static string MATERIAL_PARAMETER_CLAMPCOLORKOEF = "Highlight constraint"; 
		public static string MATERIAL_PARAMETER_TRANSPARENCY = "Transparency";
		public static string MATERIAL_PARAMETER_REFLECTIVITY = "Reflectivity";
		public static string MATERIAL_PARAMETER_GLOSSINESS = "Glossiness";
		public static string MATERIAL_PARAMETER_TEXTUREFILENAME = "Texture";
		public static string MATERIAL_PARAMETER_DESCRIPTION = "Description";
		public static string MATERIAL_PARAMETER_AMBIENT = "Ambient";
		public static string MATERIAL_PARAMETER_SPECULAR = "Specular";
		public static string MATERIAL_PARAMETER_EMISSIVE = "Emissive";
		public static string MATERIAL_PARAMETER_SPECULARSHARPNESS = "Specular Sharpness";
		public static string MATERIAL_PARAMETER_DOUBLESIDED = "Doublesided";
		public static string MATERIAL_PARAMETER_ENVIRONMENTMAP = "Environment Map";

		// Group Maps
		public static string MATERIAL_PARAMETER_DIFFUSEMAP = "Diffuse map";
		public static string MATERIAL_PARAMETER_REFLECTIONMAP = "Reflection map";
		public static string MATERIAL_PARAMETER_GLOSSINESSMAP = "Glossiness map";
		public static string MATERIAL_PARAMETER_TRANSPARENCYMAP = "Transparency map";
		public static string MATERIAL_PARAMETER_BUMPMAP = "Bump map";
		public static string MATERIAL_PARAMETER_BUMPFACTOR = "Bump factor";
		public static string MATERIAL_PARAMETER_BUMPSTEP = "Bump step";
		public static string MATERIAL_PARAMETER_DISPLACEMENTMAP = "Displacement map";
		public static string MATERIAL_PARAMETER_DISPLACEMENTSHIFT = "Displacement shift";
		public static string MATERIAL_PARAMETER_DISPLACEMENTFACTOR = "Displacement factor";
		public static string MATERIAL_PARAMETER_PARALLAXFACTOR = "Parallax factor";

		// Group BRDF
		public static string MATERIAL_PARAMETER_BRDFZERODEGREEREFLECTIVITY = "0 degree reflectivity";
		public static string MATERIAL_PARAMETER_BRDFNINETYDEGREEREFLECTIVITY = "90 degree reflectivity";
		public static string MATERIAL_PARAMETER_IOR = "IOR";
		public static string MATERIAL_PARAMETER_ADDITIONALPARAMETERS = "Additional parameters";

		// Diffuse
		public static string MATERIAL_PARAMETER_DIFFUSE_WEIGHT = "Weight";
		public static string MATERIAL_PARAMETER_DIFFUSE_ROUGHNESS = "Roughness";

		// Reflection
		public static string MATERIAL_PARAMETER_REFL_COLOR = "Color";
		public static string MATERIAL_PARAMETER_REFL_GLOSS = "Glossiness";
		public static string MATERIAL_PARAMETER_REFL_GLOSS_SAMPLES = "Glossy samples";
		public static string MATERIAL_PARAMETER_REFL_INTERPOLATE = "Interpolation";
		public static string MATERIAL_PARAMETER_REFL_HL_ONLY = "Highlights only";
		public static string MATERIAL_PARAMETER_REFL_IS_METAL = "Metal mode";

		// Refraction
		public static string MATERIAL_PARAMETER_REFR_COLOR = "Color";
		public static string MATERIAL_PARAMETER_REFR_GLOSS = "Glossiness";
		public static string MATERIAL_PARAMETER_REFR_GLOSS_SAMPLES = "Glossy samples";
		public static string MATERIAL_PARAMETER_REFR_INTERPOLATE = "Interpolation";
		public static string MATERIAL_PARAMETER_REFR_TRANSLUCENCY = "Translucency";
		public static string MATERIAL_PARAMETER_REFR_TRANS_COLOR = "Translucency color";
		public static string MATERIAL_PARAMETER_REFR_TRANS_WEIGHT = "Translucency weight";

		// Anisotropy
		public static string MATERIAL_PARAMETER_ANISOTROPY = "Anisotropy";
		public static string MATERIAL_PARAMETER_ANISOTROPY_ROTATION = "Rotation";
		public static string MATERIAL_PARAMETER_ANISOTROPY_CHANNEL = "Channel";

		// BRDF
		public static string MATERIAL_PARAMETER_BRDF_FRESNEL = "Fresnel equation";
		public static string MATERIAL_PARAMETER_BRDF_CURVE = "Reflectivity curve";
		public static string MATERIAL_PARAMETER_BRDF_CONSERVE_ENERGY = "Conserve energy";

		// Intr
		public static string MATERIAL_PARAMETER_INTR_GRID_DENSITY = "Interpolation grid density";
		public static string MATERIAL_PARAMETER_INTR_REFL_SAMPLES = "Interpolation samples";
		public static string MATERIAL_PARAMETER_INTR_REFL_DDIST_ON = "Interpolation distance on";
		public static string MATERIAL_PARAMETER_INTR_REFL_DDIST = "Interpolation detail distance";
		public static string MATERIAL_PARAMETER_INTR_REFR_SAMPLES = "Interpolation samples";
		public static string MATERIAL_PARAMETER_SINGLE_ENV_SAMPLE = "Single environment sample";

		// Refl Falloff
		public static string MATERIAL_PARAMETER_REFL_FALLOFF_ON = "Falloff on";
		public static string MATERIAL_PARAMETER_REFL_FALLOFF_DIST = "Falloff distance";
		public static string MATERIAL_PARAMETER_REFL_FALLOFF_COLOR_ON = "Falloff color on";
		public static string MATERIAL_PARAMETER_REFL_FALLOFF_COLOR = "Falloff color";
		public static string MATERIAL_PARAMETER_REFL_DEPTH = "Depth";
		public static string MATERIAL_PARAMETER_REFL_CUTOFF = "Cutoff";

		// Refr Falloff
		public static string MATERIAL_PARAMETER_REFR_FALLOFF_ON = "Falloff on";
		public static string MATERIAL_PARAMETER_REFR_FALLOFF_DIST = "Falloff distance";
		public static string MATERIAL_PARAMETER_REFR_FALLOFF_COLOR_ON = "Falloff color on";
		public static string MATERIAL_PARAMETER_REFR_FALLOFF_COLOR = "Falloff color";
		public static string MATERIAL_PARAMETER_REFR_DEPTH = "Depth";
		public static string MATERIAL_PARAMETER_REFR_CUTOFF = "Cutoff";

		// FinalGathering
		public static string MATERIAL_PARAMETER_INDIRECT_MULTIPLIER = "Indirect multiplier";
		public static string MATERIAL_PARAMETER_FG_QUALITY = "Quality";
		public static string MATERIAL_PARAMETER_FG_QUALITY_W = "Quality weight";

		// AmbientOcclusion
		public static string MATERIAL_PARAMETER_AO_ON = "Ambient occlusion";
		public static string MATERIAL_PARAMETER_AO_SAMPLES = "Samples";
		public static string MATERIAL_PARAMETER_AO_DISTANCE = "Distance";
		public static string MATERIAL_PARAMETER_AO_DARK = "Shadow color";
		public static string MATERIAL_PARAMETER_AO_AMBIENT = "Additional light";
		public static string MATERIAL_PARAMETER_AO_DO_DETAILS = "Details";

		public static string MATERIAL_PARAMETER_THIN_WALLED = "Thin walled";
		public static string MATERIAL_PARAMETER_NO_VISIBLE_AREA_HL = "Visible area highlights";
		public static string MATERIAL_PARAMETER_SKIP_INSIDE_REFL = "Skip inside reflection";
		public static string MATERIAL_PARAMETER_DO_REFRACTIVE_CAUSTICS = "Do refractive caustics";
		public static string MATERIAL_PARAMETER_BACKFACE_CULL = "Backface invisible";
		public static string MATERIAL_PARAMETER_PROPAGATE_ALPHA = "Alpha channel";

		public static string MATERIAL_PARAMETER_HL_VS_REFL_BALANCE = "Highlights intensity";
		public static string MATERIAL_PARAMETER_CUTOUT_OPACITY = "Cutout opacity";
		public static string MATERIAL_PARAMETER_ADDITIONAL_COLOR = "Additional color";
		public static string MATERIAL_PARAMETER_NO_DIFFUSE_BUMP = "Diffuse bump";
		public static string MATERIAL_PARAMETER_BUMP_SMOOTHNESS = "Bump smoothness";
		public static string MATERIAL_PARAMETER_CASTSHADOWOVERRIDE = "Cast Shadows";
		public static string MATERIAL_PARAMETER_PLANARREFLECTION = "Planar Reflection";
		public static string MATERIAL_PARAMETER_CUBEMAPREFLECTION = "CubeMap Reflection";
		public static string MATERIAL_PARAMETER_LOCALREFLECTION = "Local Reflection";
		/// <summary>
		/// The mixed-case tail of this name means no key composed by GetStringByFieldNameParts can
		/// match it, so it is reachable only by direct reference.
		/// </summary>
		public static string MATERIAL_PARAMETER_Vxgi_UsedWithVoxelization = "VXGI Used With Voxelization";

		public static string MATERIAL_GROUP_DIFFUSE = "Diffuse";
		public static string MATERIAL_GROUP_REFLECTION = "Reflection";
		public static string MATERIAL_GROUP_REFRACTION = "Refraction";
		public static string MATERIAL_GROUP_ANISOTROPY = "Anisotropy";
		public static string MATERIAL_GROUP_BRDF = "BRDF";
		public static string MATERIAL_GROUP_AMBIENTOCCLUSION = "Ambient Occlusion";
		public static string MATERIAL_GROUP_FINALGATHERING = "Final Gathering";
		public static string MATERIAL_GROUP_MAPSANDOTHER = "Maps and other parameters";

		public static string MATERIAL_TEMPLATE_DEFAULT = "Original";
		public static string MATERIAL_TEMPLATE_MODIFIED = "Modified";
		public static string MATERIAL_TEMPLATE_BRONZE = "Bronze";
		public static string MATERIAL_TEMPLATE_VARIATION_BRONZE_BRUSHED = "Bronze brushed";
		public static string MATERIAL_TEMPLATE_VARIATION_BRONZE_MATTE = "Bronze matte";
		public static string MATERIAL_TEMPLATE_VARIATION_CERAMICS_WHITE = "White";
		public static string MATERIAL_TEMPLATE_VARIATION_CERAMICS_BLACK = "Black";
		public static string MATERIAL_TEMPLATE_VARIATION_CERAMICS_GLOSSY = "Glossy";
		public static string MATERIAL_TEMPLATE_VARIATION_CERAMICS_SEMI_GLOSSY = "Semi glossy";
		public static string MATERIAL_TEMPLATE_CHROME = "Chrome";
		public static string MATERIAL_TEMPLATE_VARIATION_CHROME_MATTE = "Chrome matte";
		public static string MATERIAL_TEMPLATE_VARIATION_CHROME_BLACK = "Chrome black";
		public static string MATERIAL_TEMPLATE_VARIATION_CHROME_BLACK_MATTE = "Chrome black matte";
		public static string MATERIAL_TEMPLATE_COPPER = "Copper";
		public static string MATERIAL_TEMPLATE_VARIATION_COPPER_BRUSHED = "Copper brushed";
		public static string MATERIAL_TEMPLATE_VARIATION_COPPER_MATTE = "Copper matte";
		public static string MATERIAL_TEMPLATE_GLASS = "Glass";
		public static string MATERIAL_TEMPLATE_VARIATION_GLASS_FROSTED = "Glass frosted";
		public static string MATERIAL_TEMPLATE_VARIATION_GLASS_GREEN = "Glass green";
		public static string MATERIAL_TEMPLATE_SHOWER_GLASS = "Shower Glass";
		public static string MATERIAL_TEMPLATE_WINDOW_GLASS = "Window glass";
		public static string MATERIAL_TEMPLATE_VARIATION_GOLD_MATTE = "Gold matte";
		public static string MATERIAL_TEMPLATE_GOLD = "Gold";
		/// <summary>
		/// Unlike its neighbours, the key lacks TEMPLATE, so the lookup is (material, stainless
		/// steel).
		/// </summary>
		public static string MATERIAL_STAINLESS_STEEL = "Stainless steel";
		public static string MATERIAL_TEMPLATE_ALLUMINIUM = "Alluminium";
		public static string MATERIAL_TEMPLATE_VARIATION_ALLUMINIUM_POLISHED = "Alluminium polished";
		public static string MATERIAL_TEMPLATE_MIRROR = "Mirror";
		public static string MATERIAL_TEMPLATE_PLASTIC = "White";
		public static string MATERIAL_TEMPLATE_VARIATION_PLASTIC_BLACK = "Black";
		public static string MATERIAL_TEMPLATE_VARIATION_PLASTIC_GRAY = "Grey";
		public static string MATERIAL_TEMPLATE_PARQUET = "Parquet";
		public static string MATERIAL_TEMPLATE_VARIATION_PARQUET_SEMIMATTE = "Semimatte";
		public static string MATERIAL_TEMPLATE_VARIATION_PARQUET_MATTE = "Matte";
		public static string MATERIAL_TEMPLATE_VARIATION_PARQUET_GLOSSY = "Glossy";
		public static string MATERIAL_TEMPLATE_SILK = "Silk";
		public static string MATERIAL_TEMPLATE_STEEL = "Steel";
		public static string MATERIAL_TEMPLATE_WATER = "Water";
		public static string MATERIAL_TEMPLATE_WATER_2 = "Water 2";
		public static string MATERIAL_TEMPLATE_TILE = "Tile";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_GLOSSY = "Glossy";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_MATTE = "Matte";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_POLISHED = "Polished";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_SEMI_MATTE = "Semi matte";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_SEMI_POLISHED = "Semi polished";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC = "Metallic";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC_POLISHED = "Metallic Polished";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC_MATTE = "Metallic Matte";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_GLAZED = "Glazed";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_LAPPATO = "Lappato";
		public static string MATERIAL_TEMPLATE_VARIATION_TILE_STRUCTURED = "Structured";
		public static string MATERIAL_TEMPLATE_BEECH = "Beech";
		public static string MATERIAL_TEMPLATE_CHERRY = "Cherry";
		public static string MATERIAL_TEMPLATE_MAHOGANY = "Mahogany";
		public static string MATERIAL_TEMPLATE_NUT = "Nut";
		public static string MATERIAL_TEMPLATE_PEAR = "Pear";
		public static string MATERIAL_TEMPLATE_PINE = "Pine";
		public static string MATERIAL_TEMPLATE_WHITE_OAK = "White oak";
		public static string MATERIAL_TEMPLATE_YELLOW_PINE = "Yellow pine";
		public static string MATERIAL_TEMPLATE_ABSOLUTE_BLACK = "Absolute black";
		public static string MATERIAL_TEMPLATE_BALTIC_BROWN = "Baltic brown";
		public static string MATERIAL_TEMPLATE_BASALT = "Basalt";
		public static string MATERIAL_TEMPLATE_GRANITE = "Granite";
		public static string MATERIAL_TEMPLATE_LIMESTONE = "Limestone";
		public static string MATERIAL_TEMPLATE_MARBLE = "Marble";
		public static string MATERIAL_TEMPLATE_SANDSTONE = "Sandstone";
		public static string MATERIAL_TEMPLATE_TRAVERTINE = "Travertine";
		public static string MATERIAL_TEMPLATE_LEATHER_BROWN = "Brown";
		public static string MATERIAL_TEMPLATE_LEATHER_YELLOW = "Yellow";
		public static string MATERIAL_TEMPLATE_LEATHER_RED = "Red";

		public static string MATERIAL_TEMPLATE_GROUP_CUSTOM = "Custom";
		public static string MATERIAL_TEMPLATE_GROUP_MATERIAL_TEMPLATES = "Material templates";
		public static string MATERIAL_TEMPLATE_GROUP_METALS = "Metals";
		public static string MATERIAL_TEMPLATE_GROUP_MIRROR_AND_GLASS = "Mirror and Glass";
		public static string MATERIAL_TEMPLATE_GROUP_TILE = "Tile";
		public static string MATERIAL_TEMPLATE_GROUP_CERAMICS = "Ceramics";
		public static string MATERIAL_TEMPLATE_GROUP_PLASTIC = "Plastic";
		public static string MATERIAL_TEMPLATE_GROUP_WOOD = "Wood";
		public static string MATERIAL_TEMPLATE_GROUP_CARPET = "Carpet";
		public static string MATERIAL_TEMPLATE_GROUP_COUNTERTOP = "Countertop";
		public static string MATERIAL_TEMPLATE_GROUP_FABRIC = "Fabric";
		public static string MATERIAL_TEMPLATE_GROUP_STONE = "Stone";
		public static string MATERIAL_TEMPLATE_GROUP_PARQUET = "Parquet";
		public static string MATERIAL_TEMPLATE_GROUP_LEATHER = "Leather";
		public static string MATERIAL_TEMPLATE_GROUP_OTHER = "Other";

		// Object Set Form
		public static string DRAG_OBJECTS_HINT = "Drag objects here to create your set";
		public static string INCORRECT_NAME_OF_THE_SET = "Entered file name is invalid!";
		public static string APPLY_SANITARY_SET = "Apply Sanitary Set";
		public static string APPLY_ARMATURE_SET = "Apply Armature Set";
		public static string APPLY_ACCESSORY_SET = "Apply Accessory Set";

		// Object Variation Panel Form
		public static string OBJECT_VARIATIONS_PANEL = "Object Variations Panel";
		public static string VARIATIONS_PANEL_SINGLE_OBJECT = "Single Object";
		public static string VARIATIONS_PANEL_SANITARY_SET = "Sanitary Set";
		public static string VARIATIONS_PANEL_ARMATURE_SET = "Armature Set";
		public static string VARIATIONS_PANEL_ACCESSORY_SET = "Accessory Set";
		public static string NO_OBJECTS_SELECTED = "No objects selected";

		public static string ALL_OBJECT_TYPES = "All";
		public static string ARE_YOU_SURE_TO_REMOVE_SELECTED_SET = "Are you sure to delete the selected set?";
		public static string ARE_YOU_SURE_TO_REMOVE_ALL_SETS = "Are you sure to delete all sets?";
		public static string NO_OBJECT_SETS_WERE_CREATED = "No available objects to create sets.";
		public static string OVERWRITE_EXISTING_SET = "Set with the specified name already exists. Overwrite existing set?";

		public static string VARIATIONS_PANEL_MANUFACTURER = "Manufacturer :";
		public static string VARIATIONS_PANEL_NAME = "Name :";


		// Object Types
		public static string OBJECT_TYPE_WC = "WC";
		public static string OBJECT_TYPE_BIDET = "Bidet";
		public static string OBJECT_TYPE_SHOWER = "Shower";
		public static string OBJECT_TYPE_BATHTUB = "Bathtub";
		public static string OBJECT_TYPE_WASHBASIN = "Washbasin";
		public static string OBJECT_TYPE_MIRROR = "Mirror";
		public static string OBJECT_TYPE_RADIATOR = "Radiator";

		/// <summary>
		/// ARMATURE_TYPE_BATHTUB and the later ARMATURE_BATH are separate keys with different
		/// texts, Bathtub armature and Armature bath.
		/// </summary>
		public static string ARMATURE_TYPE_BATHTUB = "Bathtub armature";
		public static string ARMATURE_TYPE_BIDET = "Bidet armature";
		public static string ARMATURE_TYPE_SHOWER = "Shower armature";
		public static string ARMATURE_TYPE_WASHBASIN = "Washbasin armature";

		public static string ACCESSORY_TYPE_BATH_HANDLE = "Bath handle";
		public static string ACCESSORY_TYPE_BATH_HEATING = "Bath heating";
		public static string ACCESSORY_TYPE_CORNER_SHELF = "Corner shelf";
		public static string ACCESSORY_TYPE_GLASS_HOLDER = "Glass holder";
		public static string ACCESSORY_TYPE_HOOK_FOR_TOWELS = "Hook for towels";
		public static string ACCESSORY_TYPE_SOAP_DISH = "Soap-dish";
		public static string ACCESSORY_TYPE_SOAP_DISPENSER = "Soap dispenser";
		public static string ACCESSORY_TYPE_TOILET_BRUSH = "Toilet brush";
		public static string ACCESSORY_TYPE_TOILET_PAPER_HOLDER = "Toilet paper holder";
		public static string ACCESSORY_TYPE_TOWELS_HOLDER = "Towels holder";
		public static string ACCESSORY_TYPE_SPONGE_HOLDER = "Sponge holder";

		public static string SEARCHBOX_EMPTY = "Search material parameters";

		public static string IN_MEMORY = "In memory";
		public static string REMOVE = "Remove";

		public static string OPEN_FROM_FILE = "Open from file...";

		// Bath context menu
		public static string CHANGE_OBJECT_VARIATIONS = "Change object variations";

		public static string SET_DRAG_HERE = "Drag here";
		public static string SHOW_SETS_FROM_ALL_BRANDS = "All brands";

		// Filters
		public static string ALL_SETS = "All";
		public static string SANITARY_SETS = "Sanitary Sets";
		public static string ARMATURE_SETS = "Armature Sets";
		public static string ACCESSORY_SETS = "Accessory Sets";

		// Wait Form
		public static string CREATING_OBJECT_SETS_AUTOMATICALLY = "Creating object sets automatically";
		public static string IMPORTING_OLD_OBJECT_SETS = "Importing old object sets...";
		public static string NAME_OF_THE_SET = "Name";
		public static string OBJECTS_INSIDE_SET = "Objects inside";
		public static string CREATE_SETS_AUTOMATICALLY = "Create sets automatically";
		public static string CREATE_SETS = "Create sets";

		public static string AUTO_SETS = "Auto sets";
		public static string NEW_SET = "New";
		public static string REMOVE_SET = "Delete";
		public static string RENAME_SET = "Rename";
		public static string ALL_BRANDS = "All brands";
		public static string SET_TYPES = "Types";
		public static string REMOVE_OBJECT_FROM_TYPE = "Delete";
		public static string SET_OBJECT_PROPERTIES = "Properties";

		// AddSetForm
		public static string AUTO_SETS_SANITARY_BASE_NAME = "Auto Sanitary Set";
		public static string AUTO_SETS_ARMATURE_BASE_NAME = "Auto Armature Set";
		public static string AUTO_SETS_ACCESSORY_BASE_NAME = "Auto Accessory Set";

		public static string PASTE_OBJECTS = "Paste";
		public static string TAKE_FIRST = "Take first";
		public static string VARIATIONS_PANEL_ITEM_VARIATIONS = "Material Variations";
		public static string NO_VARIATIONS_AVAILABLE = "No variations available for the selected object";

		public static string ARGEOBJECT_SERIES = "Series";
		public static string CM_DRAMETRO_ITEM_VARIATIONS = "Show material variations";
		public static string ITEM_VARIATIONS_OBJECT_NAME = "Object Name:";
		public static string ITEM_VARIATIONS_SIZE = "Size:";
		public static string ITEM_VARIATIONS_ORDER_NUMBER = "Order Number:";
		public static string ITEM_VARIATIONS_PRICE = "Price:";
		public static string ITEM_VARIATIONS_APPLY_TO_ALL = "Apply to all objects";
		public static string ITEM_VARIATIONS_RESET = "Reset";

		// Edge Properries
		public static string EDGE_VARIATIONS_PANEL = "Profile Variations";
		public static string EDGE_ORDER_NUMBER = "Order Number:";
		public static string EDGE_LENGTHS_AVAILABLE = "Available Length:";
		public static string EDGE_CORNERS_AVAILABLE = "Available Corners:";
		public static string EDGE_PRICE = "Price per meter:";
		public static string PLACE_EDGES_TO_ROOM = "Place to Room";
		public static string EDGE_INNER_CORNER = "Inner";
		public static string EDGE_OUTER_CORNER = "Outer";
		public static string PLACE_EDGES_AUTOMATICALLY = "Apply changes automatically";

		// CAD Muran Export
		public static string CAD_FILE = "CAD file";
		public static string EDIT_LAYERS = "Layers";

		public static string CAD_MURAL_MENU_ITEM = "Export mural";
		public static string CURRENT_MURAL = "Current mural";
		public static string ALL_MURALS = "All murals";
		public static string CURRENT_GROUP = "Current group";
		public static string REGION_IMPORT = "Import region from";

		// Region 3D Import error
		public static string REGION_3D_ERROR = "Can't convert to region. Selected file has 3D geometry.";
		public static string TOO_MANY_REGIONS_ERROR = "File contains too many regions.";
		public static string OBJECT_3D_IMPORT_ERROR = "Can't convert to 3D object. Selected file has no 3D geometry";

		// CAD Export
		public static string ERROR_EXPORT_DXF = "Error exporting to DXF format";

		// Product Types Translation
		public static string SANITARY = "Sanitary";
		public static string ARMATURE = "Armature";
		public static string ACCESSORY = "Accessory";
		public static string DECORATION = "Decoration";
		public static string FURNITURE = "Furniture";
		public static string HEATING = "Heating";
		public static string STORAGE = "Storage";
		public static string ELECTRICAL = "Electrical";
		public static string PLUMBING = "Plumbing";
		/// <summary>
		/// A mixed-case name: (lights) builds LIGHTS and returns the LIGHTS field among the
		/// visualization modes, which holds the same text but is a separate field.
		/// </summary>
		public static string Lights = "Lights";
		public static string KITCHEN = "Kitchen";

		// SmoothingWindow
		public static string PRODUCT_TYPE = "Product Type";
		public static string POLYGONS = "Polygons";

		// Kitchen Options Form
		public static string KITCHEN_OPTIONS = "Kitchen options";

		// Product Subtypes Translation
		public static string ASH_TRAY = "Ash tray";
		public static string BATH_HANDLE = "Bath handle";
		public static string GLASS_HOLDER = "Glass holder";
		public static string HOOK = "Hook";
		public static string LIGHT = "Light";
		public static string UNKNOWN_ACCESSORY = "Unknown accessory";
		public static string SOAP_DISPENCER = "Soap dispenser";
		public static string TOILET_BRUSH = "Toilet brush";
		public static string TOILET_PAPER_HOLDER = "Toilet paper holder";
		public static string TOWEL_BASKET = "Towel basket";
		public static string BASKETS = "Baskets";
		public static string TOWEL_HOLDER = "Towel holder";
		public static string TRAY = "Tray";
		public static string GLASS_SHELF = "Glass shelf";
		public static string GLASS_BLOCK = "Glass block";
		public static string NICHES = "Niches";
		public static string TOWELS = "Towels";
		public static string ARMATURE_BATH = "Armature bath";
		public static string ARMATURE_BIDET = "Armature bidet";
		public static string ARMATURE_SHOWER = "Armature shower";
		public static string ARMATURE_WASHBASIN = "Armature washbasin";
		public static string WATER_CONNECTIONS = "Water connections";
		public static string UNKNOWN_ARMATURE = "Unknown armature";
		public static string UNKNOWN_DECORATION = "Unknown decoration";
		public static string FLOWERS_AND_PLANTS = "Flower and plants";
		public static string CANDLES = "Candles";
		public static string VASES = "Vases";
		public static string PAINTINGS = "Paintings";
		public static string CURTAINS = "Curtains";
		public static string BLINDS = "Blinds";
		public static string FIREPLACES = "Fire places";
		public static string PILLOWS = "Pillows";
		public static string MUSIC = "Music";
		public static string SCULPTURES = "Sculptures";
		public static string CLOCKS = "Clocks";
		public static string CARPETS = "Carpets";
		public static string UNKNOWN_FURNITURE = "Unknown furniture";
		public static string MOLDING = "Molding";
		public static string UNKNOWN = "Unknown";
		public static string CUPBOARD = "Cupboard";
		public static string STORAGE_CUPBOARD_ON_WHEELS = "Storage cupboard on wheels";
		public static string BOILER = "Boiler";
		public static string RADIATOR = "Radiator";
		public static string WATER_HEATER = "Water heater";
		public static string FLOOR_HEATER = "Floor heater";
		public static string THERMOSTAT = "Thermostat";
		public static string UNDERFLOOR_HEATING = "Underfloor heating";
		public static string BATH = "Bath";
		public static string BATH_FREE_STANDING = "Bath free standing";
		public static string BATH_WITH_COVER = "Bath with cover";
		public static string BIDET = "Bidet";
		public static string FLUSH = "Flush";
		public static string SHOWER = "Shower";
		public static string SHOWER_DOOR = "Shower door";
		public static string SHOWER_DOOR_ROUND = "Shower door round";
		public static string SHOWER_DOOR_PENTAGONAL = "Shower door pentagonal";
		public static string SPONGE_HOLDERS = "Sponge holders";
		public static string SHOWER_TRAY = "Shower tray";
		public static string URINAL = "Urinal";
		public static string WASHBASIN = "Washbasin";
		public static string BUILT_IN_WASHBASIN = "Built in Washbasin";
		public static string BUILT_UNDER_WASHBASIN = "Built under Washbasin";
		public static string BUILT_ON_WASHBASIN = "Built on Washbasin";
		public static string WASHBASIN_HALF_BUILT_IN = "Washbasin half built in";
		public static string WC = "WC";
		public static string ASH_TRAY_WITH_CIGAR = "Ash tray with cigar";
		public static string TOWEL_HOOK = "Towel Hook";
		public static string BATH_HANDLE_DIAGONAL = "Bath handle diagonal";
		public static string GLASS_HOLDERS_FOR_A_GLASS = "Glass holders for a glass";
		public static string GLASS_HOLDERS_FOR_TWO_GLASSES = "Glass holders for two glasses";
		public static string BATHROBE_HOOK = "Bathrobe hook";
		public static string MIRROR_LAMP = "Mirror lamp";
		public static string ACCESSORIES_DEFAULT = "Accessories default";
		public static string SOAP_DISH_FOR_SOFT_SOAP = "Soap dish for soft soap";
		public static string SOAP_HOLDER = "Soap holder";
		public static string SOAP_HOLDER_WITH_MAGNET = "Soap holder with magnet";
		public static string SOAP_DISH_CORNER_MOUNTED = "Soap dish (corner mounted)";
		public static string SOAP_DISH_SHOWER_BATH = "Soap dish (shower - bath)";
		public static string SPONGE_HOLDER = "Sponge holder";
		public static string SPONGES = "Sponges";
		public static string CORNER_SPONGE_HOLDER = "Corner sponge holder";
		public static string SPONGE = "Sponge";
		public static string WC_BRUSH_FLOOR_STANDING = "Toilet brush floor standing";
		public static string WC_BRUSH_WALL_MOUNTED = "Toilet brush wall mounted";
		public static string HOLDER_FOR_TOILET_PAPER = "Holder for toilet paper";
		public static string VESSEL_FOR_TOILET_PAPER = "Vessel for toilet paper";
		public static string GUEST_TOWEL_BASKET = "Guest towel basket";
		public static string TOWEL_BASKET_WIRE_MODEL = "Towel basket wire model";
		public static string LAUNDRY_BASKET = "Laundry basket";
		public static string SIMPLE_TOWEL_HOOK = "Simple towel hook";
		public static string DOUBLE_TOWEL_HOOK = "Double towel hook";
		public static string EXPANDING_SIMPLE_TOWEL_HOOK = "Expanding simple towel hook";
		public static string EXPANDING_DOUBLE_TOWEL_HOOK = "Expanding double towel hook";
		public static string TOWEL_RING = "Towel ring";
		public static string SQUARE_TOWEL_RING = "Towel holder rectangular";
		public static string TOWEL = "Towel";
		public static string TOWEL_ON_HOOK = "Towel on hook";
		public static string TOWEL_IN_RING = "Towel in ring";
		public static string TOWEL_ON_HOLDER = "Towel on holder";
		public static string TOWEL_ON_SURFACE_PARCEL = "Towel on surface (parcel)";
		public static string TOWEL_ON_CORNER_SURFACE = "Towel on corner surface";
		public static string TOWEL_ON_WIDE_SIDE = "Towel on wide side";
		public static string GLASS_PANEL = "Glass panel";
		public static string FRAMELESS_WALL_NICHES = "Frameless wall niches";
		public static string FRAMED_WALL_NICHES = "Framed wall niches";
		public static string WALL_NICHES_WITH_TILEABLE_DOOR = "Wall niches with tileable door";
		public static string WALL_NICHES_FOR_TOILET_BRUSH = "Wall niches for toilet brush";
		public static string WALL_NICHES_FOR_TOILET_PAPER = "Wall niches for toilet paper";
		public static string WALL_NICHES_WITH_TOILET_WASTE_BIN = "Wall niches with toilet waste bin";
		public static string COMBINED_WALL_NICHES = "Combined wall niches";
		public static string WALL_NICHES_WITH_MIRROR = "Wall niches with mirror";
		public static string INSPECTION_HATCH = "Inspection hatch";
		public static string GUEST_TOWEL_HOLDER = "Guest towel holder";
		public static string FREE_STANDING_TOWEL_HOLDER = "Free standing towel holder";
		public static string DOUBLE_TOWEL_HOLDER = "Double towel holder";
		public static string BATH_SHOWER_MIXER_WALL_MOUNTED = "Bath shower mixer (wall mounted)";
		public static string BATH_BLENDER_BURIED_WIRING = "Bath blender (buried wiring)";
		public static string BATH_BLENDERS_ROUND_FLUSH_MOUNTING = "Bath blenders round (flush mounting)";
		public static string HAND_SHOWER_SHOWER_BATH = "Hand shower (shower - bath)";
		public static string SHOWER_BATH_SWITCH = "Shower-Bath switch";
		public static string THERMOSTATIC_MIXER_SURFACE_MOUNTING = "Thermostatic mixer (surface mounting)";
		public static string THERMOSTATIC_MIXER_CONCEALED_BATH_MOUNTING = "Thermostatic mixer (concealed bath mounting)";
		public static string VALVE_SHOWER_BATH_FLUSH_MOUNTING = "Valve (shower - bath) (flush mounting)";
		public static string BATH_MIXER_WALL_MOUNTED = "Bath mixer wall mounted";
		public static string MIXER_FOR_BATH = "Mixer for bath";
		public static string BATH_FILLER = "Bath Filler";
		public static string MONOBLOC_BIDET_MIXER = "Monobloc bidet mixer";
		public static string BIDET_TAP = "Bidet tap";
		public static string THERMOSTATIC_MIXER_FOR_BIDET = "Thermostatic mixer for bidet";
		public static string HOLDER_FOR_OLD_FASHIONED_SHOWERS = "Holder for old fashioned showers";
		public static string SHOWER_THRUST_BATH_SHOWER = "Shower thrust (bath - shower)";
		public static string TWO_HANDLE_SHOWER_FAUCET_WALL_MOUNTED = "Two handle shower faucet (wall mounted)";
		public static string SHOWER_BLENDER_OPEN_WIRING = "Shower blender (open wiring)";
		public static string SHOWER_BLENDER__CONCEALED_INSTALLATION = "Shower blender  (concealed installation)";
		public static string SHOWER_BLENDER_ROUND_FLUSH_MOUNTING = "Shower blender round (flush mounting)";
		public static string SHOWER_HEAD_SHOWER_BATH = "Shower head (shower - bath)";
		public static string FREE_STANDING_SHOWER = "Free standing Shower";
		public static string ADJUSTABLE_SHOWER_BODY_SPRAY = "Adjustable shower body spray";
		public static string SURFACE_MOUNTED_THERMOSTATIC_MIXER_SHOWER = "Surface mounted thermostatic mixer shower";
		public static string THERMOSTATIC_MIXER_SHOWER_FLUSH_MOUNTING = "Thermostatic mixer shower (flush mounting)";
		public static string WALL_HOLDER_FOR_SHOWER_SHOWER_BATH = "Wall holder for shower (shower - bath)";
		public static string ARMATURE_SHOWER_SET = "Armature shower set";
		public static string BATH_ARMATURE_FREE_STANDING = "Bath armature free standing";
		public static string SHAVING_COSMETICS_MIRROR = "Shaving and cosmetics mirror";
		public static string MIRROR_WITH_LIGHT = "Mirror with light";
		public static string WASHBASIN_CABINET_SET = "Washbasin cabinet set";
		public static string BATH_TOWEL_HOOK_HOLDER = "Bath towel hook holder";
		public static string RESERVE_PAPER_HOLDER = "Reserve paper holder";
		public static string BATH_FILTER_WALL_MOUNTED = "Bath filler wall mounted";
		public static string BIDET_3_HOLE = "Bidet 3 hole";
		public static string SHOWER_ARMATURE_WALL_MOUNTED = "Shower armature wall mounted";
		public static string HAND_SHOWER = "Hand shower";
		public static string SHOWER_HEAD_ARM = "Shower head arm";
		public static string WALL_MOUNTED_CONCEILING = "Wall mounted conceiling";
		public static string WALL_MOUNTED_TERMOSTATIC_MIXER = "Wall mounted thermostatic mixer";
		public static string SIX_CORNER = "6 corner";
		public static string CONCAVE_CORNER_LEFT = "Concave corner left";
		public static string CONCAVE_CORNER_RIGHT = "Concave corner right";
		public static string CONCAVE_CORNER_LEFT_WITH_SCREEN = "Concave corner left with screen";
		public static string CONCAVE_CORNER_RIGHT_WITH_SCREEN = "Concave corner right with screen";
		public static string MIRROR_TOP = "Mirror top";
		public static string MIRROR_SIDE = "Mirror side";
		public static string WALL_LAMP = "Wall lamp";
		public static string CEILING_LAMP = "Ceiling lamp";
		public static string PICTURE_LAMP = "Picture lamp";
		public static string FLOOR_STANDING_LAMP = "Floor standing lamp";
		public static string TABLE_STANDING_LAMP = "Table standing lamp";
		public static string PENDANT_CHANDELIER = "Pendant and chandelier";
		public static string RECESSED_LIGHTNING = "Recessed lightning";
		public static string EXTERIOR_AND_GARDEN_LIGHTS = "Exterior and Garden lights";
		public static string THREE_HOLE_WASHBASIN_FAUCET_THREE_HOLE_MOUNTING = "Three-hole washbasin faucet (three-hole mounting)";
		public static string CORNER_TAPS = "Corner taps";
		public static string SINGLE_HOLE_BASIN_MIXER = "Single hole basin mixer";
		public static string ELECTRONIC_BIDET_TAP = "Electronic bidet tap";
		public static string SIPHON_BASIN_BIDET = "Siphon (basin-bidet)";
		public static string STANDVENTIL_HIGH_SPOUT = "Standventil high spout";
		public static string PILLAR_TAP_FIXED = "Pillar tap fixed";
		public static string THERMOSTATIC_MIXER_BASIN = "Thermostatic mixer basin";
		public static string TWO_HANDLE_TAP_WITH_ADJUSTABLE_OUTFLOW = "Two-handle tap with adjustable outflow";
		public static string TWO_HANDLE_TAP_FOR_WASHBASIN = "Two-handle tap for washbasin";
		public static string ARMATURE_WASHBASIN_WALL_MOUNTED = "Armature washbasin wall mounted";
		public static string ARMATURE_DEFAULT = "Armature default";
		public static string DECO_DEFAULT = "Deco default";
		public static string FLOWERPOT = "Flowerpot";
		public static string FLOWER = "Flower";
		public static string PLANT = "Plant";
		public static string CANDLE = "Candle";
		public static string VASE = "Vase";
		public static string PAINTING_WITH_RECTANGULAR_FRAME = "Painting with rectangular frame";
		public static string CURTAIN = "Curtain";
		public static string FIRE_PLACE = "Fire place";
		public static string PILLOW = "Pillow";
		public static string INSTRUMENTS = "Instruments";
		public static string SCULPTURE = "Sculpture";
		public static string CLOCK = "Clock";
		public static string CARPET = "Carpet";
		public static string HIGH_CABINET = "High cabinet";
		public static string UPPER_CABINET = "Upper cabinet";
		public static string MIRROR_CABINET = "Mirror cabinet";
		public static string CABINET = "Cabinet";
		public static string MIRROR_CABINET_WITH_3_DOORS = "Mirror Cabinet with 3 Doors";
		public static string WASH_SINK_PLATE = "Wash sink plate";
		public static string COUNTERTOP = "Countertop";
		public static string GLASS_AND_CUP = "Glass and Cup";
		public static string ELECTRONIC_ARMATURE = "Electronic armature";
		public static string SET_DEFAULT_VALUES = "Set Default Values";
		public static string COUNTERTOP_CANNOT_BE_CREATED_FROM_SELECTED_MURAL = "Countertop cannot be created from selected mural";
		public static string SIDE_CUPBOARD = "Side cupboard";
		public static string LOWER_CUPBOARDS_WITH_SINK_MOUNTED = "Lower cupboards with sink mounted";
		public static string CORNER_CUPBOARD = "Corner cupboard";
		public static string HALF_CUPBOARD = "Half-cupboard";
		public static string CONSOLE = "Console";
		public static string LIGHT_ELEMENT = "Light element";
		public static string LIGHT_CEILING_MOUNTED = "Light (Ceiling mounted)";
		public static string MIRROR = "Mirror";
		public static string MIRROR_DEFAULT = "Mirror default";
		public static string MIRROR_WITH_ANGULAR_FRAME = "Mirror with angular frame";
		public static string MIRROR_WITH_OVAL_FRAME = "Mirror with oval frame";
		public static string ANGULAR_MIRROR = "Angular mirror";
		public static string OVAL_MIRROR = "Oval mirror";
		public static string ROUND_MIRROR = "Round mirror";
		public static string CROWN_MOLDING = "Crown molding";
		public static string FURNITURE_DEFAULT = "Furniture default";
		public static string SHELF = "Shelf";
		public static string CHAIRS = "Chairs";
		public static string TABLES = "Tables";
		public static string GARDEN = "Garden";
		public static string SOFAS = "Sofas";
		public static string BEDS = "Beds";
		public static string FLOATING_SHELF = "Floating shelf";
		public static string MIRROR_SHELF = "Mirror shelf";
		public static string CORNER_SHELF = "Corner Shelf";
		public static string CHAIR = "Chair";
		public static string ARM_CHAIR = "Arm chair";
		public static string POUF_CHAIR = "Pouf chair";
		public static string BENCH = "Bench";
		public static string STOOL = "Stool";
		public static string SHOWER_CHAIR = "Shower chair";
		public static string RECTANGULAR_TABLE = "Rectangular table";
		public static string DINING_TABLE = "Dining table";
		public static string ROUND_TABLE = "Round table";
		public static string COFFEE_TABLE = "Coffee table";
		public static string SWING = "Swing";
		public static string UMBRELLA = "Umbrella";
		public static string LOUNGE = "Lounge";
		public static string TABLE_WITH_CHAIRS = "Table with chairs";
		public static string SOFA = "Sofa";
		public static string CORNER_SOFA = "Corner sofa";
		public static string BED = "Bed";
		public static string BOOKCASE = "Bookcase";
		public static string WALL_UNIT = "Wall unit";
		public static string WARM_WATTER_DEVICES = "Warm water devices";
		public static string BOILER_FOR_SHOWER_BATHS = "Boiler for shower-baths";
		public static string RADIATOR_DEFAULT = "Radiator default";
		public static string COMPACT_RADIATOR = "Compact radiator";
		public static string RADIATOR_VALVE = "Radiator valve";
		public static string BATHROOM_RADIATOR = "Bathroom radiator";
		public static string BATHS_DEFAULT = "Baths default";
		public static string BATHS_WITH_STEPS = "Baths with steps";
		public static string CORNER_BATH_CONCAVE = "Corner bath concave";
		public static string OVAL_TUB_INSTALLATION = "Oval tub installation";
		public static string BATHS_CONCAVE = "Baths concave";
		public static string BATH_SCREEN = "Bath screen";
		public static string BATH_DEFAULT = "Bath default";
		public static string BIDET_DEFAULT = "Bidet default";
		public static string BIDET_WALL_MOUNTED = "Bidet (wall mounted)";
		public static string BIDET_FLOOR_MOUNTED = "Bidet (floor mounted)";
		public static string BIDET_WALL_MOUNTED_FOR_INSTALATION_SYSTEM = "Bidet (wall mounted for installation system)";
		public static string FLUSH_DEVICES = "Flush devices";
		public static string DEVICES = "Devices";
		public static string COVER_TOILET_CISTERN = "Cover toilet cistern";
		public static string WC_FLUSH_VALVE_COVER = "WC flush valve cover";
		public static string ELECTRONIC_URINAL_COVER_PLATE = "Electronic urinal cover plate";
		public static string URINAL_FLUSH_VALVE_COVER = "Urinal flush valve cover";
		public static string URINAL_FLUSH_VALVE_EXPOSED = "Urinal flush valve exposed";
		public static string ELECTRONIC_URINAL_FLUSH = "Electronic urinal flush";
		public static string URINAL_FLUSH_VALVE_CONCEALED = "Urinal flush valve concealed";
		public static string WC_FLUSH_VALVE_CONCEALED_WITH_FLUSH_PIPE = "WC flush valve concealed (with flush pipe)";
		public static string TOILET_CISTERN_WALL_MOUNTED = "Toilet cistern (wall mounted)";
		public static string TOILET_CISTERN_FOR_FLOOR_STANDING_WC_WC_MOUNTING = "Toilet cistern for floor standing WC (WC mounting)";
		public static string TOILET_CISTERN_FLUSH = "Toilet cistern flush";
		public static string SHOWER_SECTIONS_DEFAULT = "Shower sections default";
		public static string PENTAGON_SHOWER_ENCLOSURE = "Pentagon shower enclosure";
		public static string TWO_PART_CORNER_ENTRY = "Two-part corner entry";
		public static string THREE_PART_CORNER_ENTRY = "Three-part corner entry";
		public static string ROUND_SHOWER = "Round shower";
		public static string ROUND_SHOWER_WITH_2_PARTS = "Round shower with 2 parts";
		public static string ROUND_SHOWER_WITH_3_PARTS = "Round shower with 3 parts";
		public static string DEFAULT_SHOWER_GROUP = "Default shower group";
		public static string LINEAR_SHOWER_DRAIN = "Linear shower drain";
		public static string SHOWER_DRAIN = "Shower drain";
		public static string SHOWER_DRAIN_WITH_TILEABLE_REGION = "Shower drain with tileable region";
		public static string LINEAR_SHOWER_DRAIN_WITH_TILEABLE_REGION = "Linear shower drain with tileable region";
		public static string WALL_SHOWER_DRAIN = "Wall shower drain";
		public static string LINEAR_DRAIN_SHORTABLE = "Linear drain shortable";
		public static string LINEAR_DRAIN_SHORTABLE_WITH_TILEABLE_REGION = "Linear drain shortable with tileable region";
		public static string SHOWER_PAN_DEFAULT = "Shower pan default";
		public static string SHOWER_PAN_CONCAVE = "Shower pan concave";
		public static string SHOWER_PAN_PENTAGONAL = "Shower pan pentagonal";
		public static string SHOWER_PAN_ROUND = "Shower pan round";
		public static string SHOWER_PAN_QUADRILATERAL = "Shower pan quadrilateral";
		public static string SHOWER_PAN_WITH_COVER = "Shower pan with cover";
		public static string FLUSH_FITTING_SHOWER_TRAY = "Flush fitting shower tray";
		public static string FLUSH_FITTING_SHOWER_TRAY_TILEABLE = "Flush fitting shower tray tileable";
		public static string URINAL_DEFAULT = "Urinal default";
		public static string BIDET_FILLER = "Bidet filler";
		public static string TOWEL_HOLDER_WALL = "Towel holder wall";
		public static string TOWEL_HOLDER_BATH = "Towel holder bath";
		public static string BIDET_SPRAY = "Bidet spray";
		public static string SOAP_HOLDER_STANDING = "Soap holder standing";
		public static string LOWER_CUPBOARD = "Lower cupboard";
		public static string BATH_4_HOLES = "Bath 4 hole";
		public static string BATH_3_HOLES = "Bath 3 hole";
		public static string CUP = "Cup";
		public static string URINAL_WITH_LID_WALL_MOUNTED = "Urinal with lid (wall mounted)";
		public static string URINAL_PARTITION = "Urinal partition";
		public static string URINAL_FLUSH = "Urinal flush";
		public static string WASHBASIN_DEFAULT = "Washbasin default";
		public static string DOUBLE_WASHBASIN = "Double washbasin";
		public static string WASHBASIN_BOTTOM_COVER_HALF_COLUMN = "Washbasin bottom cover (half-column)";
		public static string HAND_WASH_BASIN = "Hand washbasin";
		public static string PEDESTAL_WASHBASIN= "Pedestal washbasin";
		public static string WASHBASIN_WITH_TABLE = "Washbasin with table";
		public static string CORNER_WASHBASIN_WITH_TABLE = "Corner washbasin with table";
		public static string CORNER_WASHBASIN = "Corner washbasin";
		public static string WC_DEFAULT = "WC Default";
		public static string DOUCHE_WC = "Douche-WC";
		public static string WC_FLOOR_MOUNTED = "WC (floor mounted)";
		public static string WC_WALL_MOUNTED = "WC (wall mounted)";
		public static string WC_WITH_FLUSHING_TANK = "WC with flushing tank";
		public static string WATER_TANK = "Water tank";
		public static string HOT_WATER_STORAGE = "Hot water storage";
		public static string OUTLETS = "Electrical outlet";
		public static string SWITCHES = "Switches";
		public static string OUTLET = "Outlet";
		public static string SINGLE_POWER_SOCKET = "Single socket";
		public static string DOUBLE_POWER_SOCKET = "Double socket";
		public static string DOUBLE_POWER_SOCKET_VERTICAL = "Double socket vertical";
		public static string TRIPLE_POWER_SOCKET = "Triple socket";
		public static string QUADRUPLE_POWER_SOCKET = "Quadruple socket";
		public static string MULTIPLE_POWER_SOCKET = "Multiple power socket";
		public static string SINGLE_POWER_SWITCH = "Single switch";
		public static string DOUBLE_POWER_SWITCH = "Double switch";
		public static string MULTIPLE_POWER_SWITCH = "Multiple power switch";
		public static string COMBO_SOCKET_SWITCH = "Combo socket switch";
		public static string DATA_SOCKET = "Data socket";
		public static string SOCKET_FOR_ELECTRICAL_RADIATOR = "Socket for electrical radiator";
		public static string TRIPLE_POWER_SWITCH = "Triple-power switch";
		public static string FOUR_POLES_POWER_SWITCH = "Switch 4 poles";
		public static string SERIAL_SWITCH = "Serial switch";
		public static string TOGGLE_SWITCH = "Toggle switch";
		public static string CROSS_SWITCH = "Cross switch";
		public static string SERIAL_TOGGLE_SWITCH = "Serial toggle switch";
		public static string TOGGLE_TWO_POLES_SWITCH = "Two-pole toggle switch";
		public static string DOUBLE_TOGGLE_SWITCH = "Double toggle switch";
		public static string PULL_SWITCH = "Pull-switch";
		public static string DIMMER_SWITCH = "Dimmer switch";
		public static string PULSE_SWITCH = "Pulse switch";
		public static string UP_DOWN_SWITCH = "Up/down switch";
		public static string FIVE_POLES_SWITCH = "Switch 5 poles";
		public static string SIX_POLES_SWITCH = "Six-poles switch";
		public static string PUSHBUTTON_SWITCH = "Pushbutton switch";
		public static string SENSOR_SWITCH = "Sensor switch";
		public static string WATERPROOF_TWILIGHT_SWITCH = "Waterproof twilight switch";
		public static string CLOCK_TIMER_SWITCH = "Clock timer switch";
		public static string MOVEMENT_SENSOR_SWITCH = "Motion sensor switch";
		public static string MECHANICAL_VENTILATION_SWITCH = "Mechanical ventilation switch";
		public static string SOCKETS = "Sockets";
		public static string SWITCH_SOCKET_COMBINATIONS = "Switch-socket combinations";
		public static string OTHER_CONNECTIONS = "Other connections";
		public static string GROUND_CONNECTION = "Ground connection";
		public static string CEILING_LIGHT_CONNECTION = "Ceiling light connection";
		public static string MECHANICAL_VENTILATION_CONNECTION = "Mechanical ventilation connection";
		public static string WALL_LIGHT_CONNECTION = "Wall light connection";
		public static string EMPTY_ELECTRICITY_PIPE = "Empty electricity pipe";
		public static string CONNECTION_POINT_WIRED = "Connection point wired";
		public static string CENTRAL_CONDUIT_BOX = "Central conduit box";
		public static string ATTACHMENT_POINT = "Attachment point";
		/// <summary>
		/// Hyphenated forms, distinct from the OUTPUT_WATER_ captions, which use spaces: (water,
		/// mix) reaches Water-mix here, while (output water, mix) builds OUTPUT_WATER_MIX and
		/// reaches Water mix.
		/// </summary>
		public static string WATER_COLD = "Water-cold";
		public static string WATER_WARM = "Water-warm";
		public static string WATER_OUT = "Water-out";
		public static string WATER_MIX = "Water-mix";
		public static string WC_WATER_OUT = "WC water OUT";
		public static string WC_WATER_IN = "WC water IN";
		public static string BASE_CABINET = "Base cabinet";
		public static string TALL_CABINET = "Tall cabinet";
		public static string WALL_CABINET = "Wall cabinet";
		public static string BASE_TAB = "Base";
		public static string TALL_TAB = "Tall";
		public static string WALL_TAB = "Wall";
		public static string WORKTOP_TOP_CABINET = "Worktop top cabinet";
		public static string RECESS_ELEMENTS = "Recess elements";
		public static string HIGHBOARD = "Highboard";
		public static string RECESS_CABINET = "Recess cabinet";
		public static string SOLITAIRE_FURNITURE = "Solitaire furniture";
		public static string FRONT_ELEMENT = "Front element";
		public static string MODULE_ELEMENT = "Module element";
		public static string CORNICE_PROFILE = "Cornice profile";
		public static string LIGHT_PELMET = "Light pelmet";
		public static string CEILING_FILLER = "Ceiling filler";
		public static string PLINTH_BLIND = "Plinth blind";
		public static string PLINTH_BOARD = "Plinth board";
		public static string WORKTOP = "Worktop";
		public static string WORKTOP_UPSTAND_PROFILE = "Worktop upstand profile";
		public static string COVER_SHELF = "Cover shelf";
		public static string GALLERY_SHELF_CANOPY = "GalleryShelf (Canopy)";
		public static string GALLERY_SHELF_OVERSHELF = "GalleryShelf (Over shelf)";
		public static string CONSTRUCTION_SHELF = "Construction shelf";
		public static string CHIMNEY = "Chimney";
		public static string ELECTRICAL_APPLIANCE = "Electrical appliance";
		public static string GAS_APPLIANCE = "Gas appliance";
		public static string SMALL_APPLIANCE = "Small appliance";
		public static string SINK = "Sink";
		public static string FITTING = "Fitting";
		public static string LIGHTING = "Lighting";
		public static string GENERAL_ACCESSORIES = "General accessories";
		public static string MISCELLANEOUS = "Miscellaneous";
		public static string BLOCK = "Block";
		public static string ADDITIONA_EQUPMENT = "Additional equipment";
		public static string VALUE_CLEARING = "Value clearing";
		public static string RECYCLING_FEES = "Recycling fees.";
		public static string INFORMATION_AS_SUBTEXT = "Information as subtext";
		public static string GENERAL_TEXT_INFORMATION = "General text information/ order";
		public static string FOR_INTEGRATED_FITTING = "For integrated fitting";
		public static string INSTALLATION = "Installation";
		public static string SUPPORT_BASE = "Support base";
		public static string STAND_ALONE_APPLIANCE = "Stand - alone appliance";
		public static string FULLY_INTEGRATED = "Fully integrated";
		public static string INTEGRATED_NICHE = "Integrated niche";
		public static string OPEN_NICHE = "Open niche";
		public static string FLUSH_WITH_FRONT = "Flush with front";
		public static string FLUSH_WITH_ELEMENT = "Flush with element";
		public static string FLUSH_WITH_SURFACE = "Flush with the surface";
		public static string SURFACE_MOUNTED = "Surface - mounted";
		public static string MODULES = "Modules";
		public static string STAND_ALONE = "Stand alone";
		public static string FREE_HANGING = "Free - hanging";
		public static string WALL_MOUNTED = "Wall - mounted";
		public static string VISIBLE_SIDE = "Visible side";
		public static string SIDE_PLINTH = "Side plinth";
		public static string MOULDING = "Moulding";
		public static string RETURN = "Return";
		public static string TRANSITION = "Transition";
		public static string MITRE_PROFILING_SURCHARGE = "Mitre profiling surcharge";
		public static string WIDTH_REDUCTION = "Width reduction";
		public static string DEPTH_REDUCTION = "Depth reduction";
		public static string HEIGHT_REDUCTION = "Height reduction";
		public static string CUTOUT = "Cutout";
		public static string ANGLED_CUT = "Angled cut";
		public static string ROUNDING = "Rounding";
		public static string CONNECTION = "Connection";
		/// <summary>
		/// A second key for the text Cutout; the trailing 2 is the only difference from CUTOUT, and
		/// the lookup part must be (cutout2).
		/// </summary>
		public static string CUTOUT2 = "Cutout";
		public static string PROCESSING = "Processing";
		/// <summary>
		/// Digits and unit run into the key with no separators, so the lookup part is (row60cm);
		/// (row, 60, cm) builds ROW_60_CM and finds nothing.
		/// </summary>
		public static string ROW60CM = "Row 60 cm";
		public static string CORNER = "Corner";
		public static string ROW60CM_CORNER = "Row 60 cm + corner";
		public static string SPECIAL_CABINET = "Special cabinet";
		public static string KITCHEN_PLASTIC = "Plastic";
		public static string KITCHEN_COREAN = "Corean";
		public static string KITCHEN_WOOD = "Wood";
		public static string KITCHEN_NATURAL_STONE = "Natural stone";
		public static string KITCHEN_METAL = "Metal";
		public static string KITCHEN_TILES = "Tiles";
		public static string KITCHEN_GLASS = "Glass";
		public static string KITCHEN_COMPOSITE_MATERIAL = "Composite material";
		public static string KITCHEN_STAINLESSSTEEL = "Stainless Steel";
		public static string KITCHEN_ALUMINIUM = "Aluminium";
		public static string KITCHEN_ENAMELEDSTEEL = "Enameled steel";
		public static string KITCHEN_CERAMIC = "Ceramic";
		public static string SQUARE = "Square";
		public static string DIAGONAL = "Diagonal";
		public static string INSIDECURVE = "Insidecurve";
		public static string SHAPE_ROUND = "Round";
		public static string HALFROUND_ROUNDING = "Half-round/rounding";
		public static string ANGLED = "Angled";
		public static string ZFORM_3D = "Z-Form / 3-D"; 
		public static string WAVY = "Wavy";
		/// <summary>
		/// The number follows the word in the key but precedes it in the text: (degree45) returns
		/// 45-degree.
		/// </summary>
		public static string DEGREE45 = "45-degree";
		public static string DEGREE90 = "90-degree";
		public static string DEGREE135 = "135-degree";
		public static string NDEGREE = "N-degree";
		public static string UNIVERSAL_CUTTER = "Universal cutter";
		public static string BREAD = "Bread";
		public static string ROTATING_SHELF = "Rotating shelf";
		public static string BOTTLES = "Bottles";
		public static string SHAPE_GLASS = "Glass";
		public static string SHAPE_TOWEL = "Towel";
		public static string ITERIOR_DRAWE = "Interior drawer/ pull-out";
		public static string DETERGENTS_BROOM = "Detergents/broom";
		public static string WASTE_SORTER_SYSTEM = "Waste sorter system";
		public static string SWIVEL_MECHANISM = "Swivel mechanism";
		public static string EXTRACTABLE_TABLE = "Extractable table";
		public static string LARDER = "Larder";
		public static string LINEN = "Linen";
		public static string SPICE = "Spice";
		public static string DRYER = "Dryer";
		public static string COOKER = "Cooker";
		public static string OVEN = "Oven";
		public static string HOB = "Hob";
		public static string CERAMIC_HOB = "Ceramic hob";
		public static string EXTRACTOR_HOOD = "Extractor hood";
		public static string EXTRACTOR = "Extractor";
		public static string EXTRACTOR_ELEMENT = "Extractor Element";
		public static string MICROWAVE = "Microwave";
		public static string DISHWASHER = "Dishwasher";
		public static string FREEZER = "Freezer";
		public static string FRIDGE = "Fridge";
		public static string WASHING_MASHINE = "Washing machine";
		public static string CONTROL_PANEL = "Control Panel";
		public static string DOUBLE_OVEN = "Double oven";
		public static string SHAPE_SINK = "Sink";
		public static string STEAM_COOKER = "Steam cooker";
		public static string WARMING_ZONE = "Warming zone";
		public static string GRILL = "Grill";
		public static string FRYER_FRYER = "Fryer Fryer";
		public static string CHOPPING_BOARD = "Chopping board";
		public static string COFFEE_MASHINE = "Coffee maschine";
		public static string FRIDGE_FREEZER_COMBINATION = "Fridge/ freezer combination";
		public static string OVEN_MICROWAVE_COMBINATION = "Oven-Microwave combination";
		public static string OVEN_WARMING = "Oven/ Warming";
		public static string LOW_PRESSURE = "Low pressure";
		public static string HIGH_PRESSURE = "High pressure";
		public static string TV = "TV";
		public static string WATER_DISPENCER = "Water dispenser";
		public static string DISH_WARMER = "Dish warmer";
		public static string DOWNDRAFT_COOKTOP_EXTRACTOR_FAN = "Downdraft cooktop extractor fan";
		public static string ICE_CUBE_CUTTER = "Ice cube cutter";
		public static string BEER_COOLER = "Beer cooler";
		public static string DRAWER = "Drawer";
		public static string NORMAL = "Normal";
		public static string KITCHEN_SHELF = "Shelf";
		public static string FRAME = "Frame";
		public static string SIDE_CLADDING = "Side cladding";
		public static string REAR_CLADDING = "Rear cladding";
		public static string FRONT_FACING = "Front facing";
		public static string DECORATIVE_FACING = "Decorative facing";
		public static string SHAPED_CHEEK = "Shaped cheek";
		public static string ROOM_DIVIDER = "Room divider";
		public static string SUBSTRUCTURE = "substructure";
		public static string CAP = "Cap";
		public static string FILLER = "Filler";
		public static string BAFFLE = "Baffle";
		public static string UMBAU = "Umbau ()";
		public static string MODULE_HOUSING = "Module housing";
		public static string KITCHEN_EINLEGEBODEN = "Shelf Einlegeboden";
		public static string BAR_TOP = "Bar top";
		public static string FIXED_TABLE = "Fixed table";
		public static string PILASTER = "Pilaster";
		public static string STOLLEN = "Stollen ()";
		public static string PANEL = "Panel";
		public static string BOARD_TABLE = "Board/table";  
		public static string RAIL = "Rail";
		public static string EINHEBELMISCHER = "Einhebelmischer ()";
		public static string ZWEIGRIFFARMATUR = "Zweigriffarmatur ()";
		public static string ARMATUREN = "Armaturen ()";
		public static string UMLUFT = "Umluft ()";
		public static string ABLUFT = "Abluft ()";
		public static string KITCHEN_ACCESSORY = "Accessory";
		public static string FRONT_APPEREANCE_DOOR = "Door";
		public static string FRONT_APPEREANCE_DRAWER = "Drawer";
		public static string FRONT_APPEREANCE_PULL_OUT = "Pull-out";
		public static string FRONT_APPEREANCE_GLASS_DOOR = "Glass door";
		public static string FRONT_APPEREANCE_LID_FLAP = "Lid/flap";
		public static string FRONT_APPEREANCE_SWITCH_CABINET_BEZEL = "Switch cabinet bezel";
		public static string FRONT_APPEREANCE_BLIND = "Blind";
		public static string FRONT_APPEREANCE_SLIDING_DOOR = "Sliding door";
		public static string FRONT_APPEREANCE_FOLDING_DOOR = "Folding door";
		public static string FRONT_APPEREANCE_ROLLERSHUTTER_FRONT = "Rollershutter front";
		public static string FRONT_APPEREANCE_DOOR_DRAWER = "Door/drawer";
		public static string FRONT_APPEREANCE_PULL_OUT_DRAWER = "Pull-out/drawer";
		public static string FRONT_APPEREANCE_DRAWER_BLIND = "Drawer/blind";
		public static string FRONT_APPEREANCE_PULL_OUT_DOOR = "Pull-out/door";
		public static string FRONT_APPEREANCE_PULL_OUT_DRAWER_DOOR = "Pull-out/drawer/door";
		public static string FRONT_APPEREANCE_DOOR_FLAP = "Door/flap";
		public static string FRONT_APPEREANCE_PULLOUT_DRAWER_FLAP = "Pull-out/drawer/flap";
		public static string FRONT_APPEREANCE_DRAWER_ROLLERSHUTTER_FRONT = "Drawer/rollershutter front";
		public static string FRONT_APPEREANCE_WITHOUT_FRONT = "without front";
		public static string FRONT_APPEREANCE_1BOWL_WITHOUT_STRAINER_BOWL = "1 bowl without strainer bowl";
		/// <summary>
		/// The comma in 1,5 is part of the literal, not produced by number formatting, so it stays
		/// a comma under every culture.
		/// </summary>
		public static string FRONT_APPEREANCE_1_5BOWLS_WITHOUT_STRAINER_BOWL = "1,5 bowls without strainer bowl";
		public static string FRONT_APPEREANCE_2BOWLS_WITHOUT_STRAINER_BOWL = "2 bowls without strainer bowl";
		public static string FRONT_APPEREANCE_1BOWL_WITH_STRAINER_BOWL = "1 bowl with strainer bowl";
		public static string FRONT_APPEREANCE_1_5BOWLS_WITH_STRAINER_BOWL = "1,5 bowls with strainer bowl";
		public static string FRONT_APPEREANCE_2BOWLS_WITH_STRAINER_BOWL = "2 bowls with strainer bowl";
		public static string FRONT_APPEREANCE_STRAINER_BOWL = "Strainer bowl";
		public static string FRONT_APPEREANCE_1_BOWL_WITH_RUBBISH_CONTAINER = "1 bowl with rubbish container";
		public static string FRONT_APPEREANCE_1_5_BOWLS_WITH_RUBBISH_CONTAINER = "1,5 bowls with rubbish container";
		public static string FRONT_APPEREANCE_2_BOWLS_WITH_RUBBISH_CONTAINER = "2 bowls with rubbish container";
		public static string FRONT_APPEREANCE_1_BOWL_WITH_STRAINER_BOWL_AND_RUBBISH = "1 bowl with strainer bowl and rubbish";
		public static string FRONT_APPEREANCE_1_5_BOWLS_WITH_STRAINER_BOWL_AND_RUBBISH = "1,5 bowls with strainer bowl and rubbish";
		public static string FRONT_APPEREANCE_RUBBISH = "Rubbish";
		public static string FRONT_APPEREANCE_WITH_SPOUT = "With spout";
		public static string FRONT_APPEREANCE_WITH_SPOUT_REPOSITIONED_UNINSTALLED = "With spout repositioned/uninstalled";
		public static string FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD = "Withe hose spray head";
		public static string FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD_REPOSITIONED_UNINSTALLED = "Withe hose spray head repositioned/uninstalled";
		/// <summary>
		/// (front appereance, 3, ring) builds FRONT_APPEREANCE_3_RING and returns 3 rings. Only
		/// counts 1 to 9 have fields, so a lookup for 0 or 10 returns an empty string.
		/// </summary>
		public static string FRONT_APPEREANCE_1_RING = "1 ring";
		public static string FRONT_APPEREANCE_2_RING = "2 rings";
		public static string FRONT_APPEREANCE_3_RING = "3 rings";
		public static string FRONT_APPEREANCE_4_RING = "4 rings";
		public static string FRONT_APPEREANCE_5_RING = "5 rings";
		public static string FRONT_APPEREANCE_6_RING = "6 rings";
		public static string FRONT_APPEREANCE_7_RING = "7 rings";
		public static string FRONT_APPEREANCE_8_RING = "8 rings";
		public static string FRONT_APPEREANCE_9_RING = "9 rings";
        /// <summary>
        /// IDM_ keys mostly pair a type or finish field with a colour field for each part: (idm
        /// type, plinth) builds IDM_TYPE_PLINTH and gives Plinth finish, and (idm plinth colour)
        /// gives Plinth colour.
        /// </summary>
        public static string IDM_PROGRAMM_STYLE = "Programm/Style";
        public static string IDM_SERIAL_NUMBER = "serial number";
        public static string IDM_FRONT_FINISH = "Front finish";
        public static string IDM_FRONT_COLOUR_1  = "Front colour";
        public static string IDM_FRONT_COLOUR_2  = "Front colour 2";
        public static string IDM_FRONT_COLOUR_3  = "Front colour 3";
        /// <summary>
        /// The key spells COLOUR while the text says color, so the lookup must follow the key, as
        /// in (idm edge colour front).
        /// </summary>
        public static string IDM_EDGE_COLOUR_FRONT  = "Front edge color";
        public static string IDM_FRONT_COMBINATION  = "Front combination";
        public static string IDM_FRONT_GROUP  = "Front group";
        public static string IDM_FRONT_FINISH_CONTRAST_COLOUR_1  = "Front finish contrast colour 1";
        public static string IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_1  = "Front colour 1 contrast colour 1";
        public static string IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_1  = "Front colour 2 contrast colour 1";
        public static string IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_1  = "Front colour 3 contrast colour 1";
        public static string IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1 = "Edge colour front, contrast colour 1";
        public static string IDM_FRONT_COMBINATION_CONTRAST_COLOUR_1 = "Front combination, contrast colour 1";
        public static string IDM_FRONT_FINISH_CONTRAST_COLOUR_2 = "Front finish contrast colour 2";
        public static string IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_2 = "Front colour 1 contrast colour 2";
        public static string IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_2 = "Front colour 2 contrast colour 2";
        public static string IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_2 = "Front colour 3 contrast colour 2";
        public static string IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_2 = "Edge colour front, contrast colour 2";
        public static string IDM_FRONT_COMBINATION_CONTRAST_COLOUR_2 = "Front combination, contrast colour 2";
        public static string IDM_GLASS_FINISH = "Glass finish";
        public static string IDM_GLASS_COLOUR = "Glass colour";
        public static string IDM_MULLION_TYPE = "Mullion type";
        public static string IDM_MULLION_COLOUR = "Mullion colour";
        public static string IDM_TYPE_GLASS_DOOR_FRAME = "Finish of framed glass doors";
        public static string IDM_COLOUR_GLASS_DOOR_FRAME = "Colour of framed glass doors";
        public static string IDM_TYPE_ROLLER_SHUTTER = "Type roller shutter";
        public static string IDM_COLOUR_ROLLER_SHUTTER = "Colour roller shutter";
        public static string IDM_TYPE_CONTAINER = "Type container";
        public static string IDM_COLOUR_CONTAINER = "Colour container";
        public static string IDM_TYPE_CARCASE = "Carcase finish";
        public static string IDM_CARCASE_COMBINATION  = "Carcase combination";
        public static string IDM_EXTERIOR_CARCASE_COLOUR = "Carcase colour outside";
        public static string IDM_INTERIOR_CARCASE_COLOUR   = "Carcase colour inside";
        public static string IDM_EDGE_CARCASE   = "Edge carcase";
        public static string IDM_EDGE_COLOUR_CARCASE   = "Edge colour carcase";
        public static string IDM_TYPE_VISIBLE_SIDE   = "Visible sides' finish";
        public static string IDM_COLOUR_VISIBLE_SIDE   = "Visible sides' colour";
        public static string IDM_INTERIOR_CARCASE_COLOUR_FOR_GLASS_DOOR_CABINETS = "Carcase colour inside for glass door";
        public static string IDM_INTERIOR_CARCASE_FOR_GLASS_DOOR_CABINETS         = "Carcase finish inside for glass door";
        public static string IDM_TYPE_HANDLE             = "Type handle";
        public static string IDM_HANDLE_COLOUR_1             = "Colour handle profile";
        public static string IDM_HANDLE_COLOUR_2             = "Handle colour 2";
        public static string IDM_COMBINATION_OF_HANDLES             = "Handle combination";
        public static string IDM_HANDLE_POSITIONS             = "Handle positions";
        public static string IDM_TYPE_PLINTH             = "Plinth finish";
        public static string IDM_PLINTH_COLOUR        = "Plinth colour";
        public static string IDM_PLINTH_HEIGHT             = "Plinth height";
        public static string IDM_TYPE_PLINTH_BOTTOM             = "Type plinth bottom";
        public static string IDM_COLOUR_PLINTH_BOTTOM             = "Colour plinth bottom";
        public static string IDM_TYPE_SHELVES             = "Open shelf finish";
        public static string IDM_COLOUR_SHELVES            = "Open shelf colour";
        public static string IDM_TYPE_CORNICE            = "Type cornice";
        public static string IDM_COLOUR_CORNICE            = "Colour cornice";
        public static string IDM_TYPE_LIGHT_PELMENT            = "Type light pelment";
        public static string IDM_COLOUR_LIGHT_PELMET            = "Colour light pelmet";
        public static string IDM_TYPE_CEILING_FILLER            = "Type ceiling filler";
        public static string IDM_COLOUR_CEILING_FILLER            = "Colour ceiling filler";
        public static string IDM_TYPE_FILLER            = "Type filler";
        public static string IDM_COLOUR_BOTTOPM_LEDGE            = "Colour bottopm ledge";
        public static string IDM_TYPE_GALLERY_SHELF            = "Type gallery shelf";
        public static string IDM_COLOUR_GALLERY_SHELF            = "Colour gallery shelf";
        public static string IDM_TYPE_GALLERY_SHELF_EDGE            = "Type gallery shelf edge";
        public static string IDM_COLOUR_GALLERY_SHELF_EDGE            = "Colour gallery shelf edge";
        public static string IDM_TYPE_BOARD            = "Type board";
        public static string IDM_COLOUR_BOARD            = "Colour board";
        public static string IDM_TYPE_BOARD_EDGE            = "Type board edge";
        public static string IDM_COLOUR_BOARD_EDGE            = "Colour board edge";
        public static string IDM_TYPE_SIDE_PANELS_BARS            = "Vertical panels' syst. finish";
        public static string IDM_COLOUR_SIDE_PANELS_BARS            = "Vertical panels' syst. colour";
        public static string IDM_TYPE_BAR_PANEL_EDGE       = "Type bar panel edge";
        public static string IDM_COLOUR_BAR_PANEL_EDGE      = "Colour bar panel edge";
        public static string IDM_TYPE_BOTTOM_SHELF       = "Type bottom shelf";
        public static string IDM_COLOUR_BOTTOM_SHELF       = "Colour bottom shelf";
        public static string IDM_TYPE_BOTTOM_SHELF_EDGE       = "Type bottom shelf edge";
        public static string IDM_COLOUR_BOTTOM_SHELF_EDGE       = "Colour bottom shelf edge";
        public static string IDM_TYPE_RECESS       = "Type recess";
        public static string IDM_COLOUR_RECESS       = "Colour recess";
        public static string IDM_TYPE_RECESS_ACCESSORIES       = "Type recess accessories";
        public static string IDM_COLOUR_RECESS_ACCESSORIES       = "Colour recess accessories";
        public static string IDM_TYPE_PILASTER       = "Type pilaster";
        public static string IDM_COLOUR_PILASTER       = "Colour pilaster";
        public static string IDM_TYPE_PILASTER_EDGE       = "Type pilaster edge";
        public static string IDM_COLOUR_PILASTER_EDGE       = "Colour pilaster edge";
        public static string IDM_TYPE_WORKTOP       = "Worktop finish";
        public static string IDM_COLOUR_WORKTOP       = "Worktop colour";
        public static string IDM_TYPE_WORKTOP_EDGE       = "Worktop edge finish";
        public static string IDM_COLOUR_WORKTOP_EDGE       = "Worktop edge color";
        public static string IDM_TYPE_COUNTERTOP       = "Type countertop";
        public static string IDM_COLOUR_COUNTERTOP       = "Colour countertop";
        public static string IDM_TYPE_COUNTERTOP_EDGE       = "Type countertop edge";
        public static string IDM_COLOUR_COUNTERTOP_EDGE       = "Colour countertop edge";
        public static string IDM_TYPE_COVER_SHELF       = "Type cover shelf";
        public static string IDM_COLOUR_COVER_SHELF       = "Colour cover shelf";
        public static string IDM_TYPE_COVER_SHELF_EDGE       = "Type cover shelf edge";
        public static string IDM_COLOUR_COVER_SHELF_1       = "Colour cover shelf";
        public static string IDM_TYPE_ATTACHMENT_TABLE       = "Type attachment table";
        public static string IDM_COLOUR_ATTACHMENT_TABLE       = "Colour attachment table";
        public static string IDM_TYPE_ATTACHMENT_TABLE_EDGE       = "Type attachment table edge";
        public static string IDM_COLOUR_ATTACHMENT_TABLE_EDGE       = "Colour attachment table edge";
        public static string IDM_TYPE_WORKTOP_UPSTAND = "Type worktop upstand";
        public static string IDM_COLOUR_WORKTOP_UPSTAND = "Colour worktop upstand";
        public static string IDM_TYPE_DRAWER       = "Drawer shape";
        public static string IDM_COLOUR_DRAWER       = "Colour drawer";
        public static string IDM_TYPE_PULL_OUT       = "Type pull-out";
        public static string IDM_COLOUR_PULL_OUT       = "Colour pull-out";
        public static string IDM_SHAPE_WORKTOP       = "Worktop shape";
        public static string IDM_SHAPE_CORNICE       = "Shape cornice";
        public static string IDM_SHAPE_LIGHT_PELMET       = "Shape light pelmet";
        public static string IDM_SHAPE_PLINTH       = "Shape plinth";
        public static string IDM_SHAPE_WORKTOP_UPSTAND       = "Shape worktop upstand";
        public static string IDM_SHAPE_COVER_SHELF       = "Shape cover shelf";
        public static string IDM_SHAPE_COUNTERTOP       = "Shape countertop";
        public static string IDM_TYPE_ELECTRICAL_APPLIANCE       = "Type electrical appliance";
        public static string IDM_COLOUR_ELECTRICAL_APPLIANCE       = "Colour electrical appliance";
        public static string IDM_COLOUR_ELECTR_APPLIANCES_ACCESSORIES       = "Colour electr. appliances accessories";
        public static string IDM_TYPE_SINK       = "Type sink";
        public static string IDM_COLOUR_SINK       = "Colour sink";
        public static string IDM_COLOUR_SINK_ACCESSORIES       = "Colour sink accessories";
        public static string IDM_COLOUR_MIXER_TAPS       = "Colour mixer taps";
        public static string IDM_TYPE_MIXER_TAPS       = "Type mixer taps";
        public static string IDM_TYPE_GENERAL_ACCESSORIES       = "Type general accessories";
        public static string IDM_COLOUR_GENERAL_ACCESSORIES       = "Colour general accessories";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1       = "Additional, graphical relevant information about type 1.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1_       = "Additional, graphical relevant information about type 1.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2       = "Additional, graphical relevant information about type 2.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2_       = "Additional, graphical relevant information about type 2.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31       = "Additional, graphical relevant information about type 3.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31_       = "Additional, graphical relevant information about type 3.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4       = "Additional, graphical relevant information about type 4.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4_       = "Additional, graphical relevant information about type 4.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5       = "Additional, graphical relevant information about type 5.";
        public static string IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5_       = "Additional, graphical relevant information about type 5.";
        public static string IDM_TYPE_MISCELLANEOUS_1       = "Type miscellaneous 1";
        public static string IDM_COLOUR_MISCELLANEOUS_1       = "Colour miscellaneous 1";
        public static string IDM_TYPE_MISCELLANEOUS_2       = "Type miscellaneous 2";
        public static string IDM_COLOUR_MISCELLANEOUS_2       = "Colour miscellaneous 2";

        public static string IDM_TYPE_MISCELLANEOUS_3_       = "Type miscellaneous 3";
        public static string IDM_COLOUR_MISCELLANEOUS_3       = "Colour miscellaneous 3";
        public static string IDM_TYPE_MISCELLANEOUS_4       = "Type miscellaneous 4";
        public static string IDM_COLOUR_MISCELLANEOUS_4       = "Colour miscellaneous 4";
        public static string IDM_TYPE_MISCELLANEOUS_5       = "Type miscellaneous 5";
        public static string IDM_COLOUR_MISCELLANEOUS_5       = "Colour miscellaneous 5";
        public static string IDM_TYPE_MISCELLANEOUS_6       = "Type miscellaneous 6";
        public static string IDM_COLOUR_MISCELLANEOUS_6       = "Colour miscellaneous 6";
        public static string IDM_TYPE_MISCELLANEOUS_7       = "Type miscellaneous 7";
        public static string IDM_COLOUR_MISCELLANEOUS_7       = "Colour miscellaneous 7";
        public static string IDM_TYPE_MISCELLANEOUS_8       = "Type miscellaneous 8";
        public static string IDM_COLOUR_MISCELLANEOUS_8       = "Colour miscellaneous 8";
        public static string IDM_TYPE_MISCELLANEOUS_9       = "Type miscellaneous 9";
        public static string IDM_COLOUR_MISCELLANEOUS_9       = "Colour miscellaneous 9";
        public static string IDM_TYPE_MISCELLANEOUS_10       = "Type miscellaneous 10";
        public static string IDM_COLOUR_MISCELLANEOUS_10       = "Colour miscellaneous 10";
        public static string IDM_TYPE_MISCELLANEOUS_11       = "Type miscellaneous 11";
        public static string IDM_COLOUR_MISCELLANEOUS_11       = "Colour miscellaneous 11";
        public static string IDM_TYPE_MISCELLANEOUS_12       = "Type miscellaneous 12";
        public static string IDM_COLOUR_MISCELLANEOUS_12       = "Colour miscellaneous 12";
        public static string IDM_TYPE_MISCELLANEOUS_13       = "Type miscellaneous 13";
        public static string IDM_COLOUR_MISCELLANEOUS_13       = "Colour miscellaneous 13";
        public static string IDM_TYPE_MISCELLANEOUS_14       = "Type miscellaneous 14";
        public static string IDM_COLOUR_MISCELLANEOUS_14       = "Colour miscellaneous 14";
        public static string IDM_TYPE_MISCELLANEOUS_15       = "Type miscellaneous 15";
        public static string IDM_COLOUR_MISCELLANEOUS_15       = "Colour miscellaneous 15";
        public static string IDM_TYPE_MISCELLANEOUS_16       = "Type miscellaneous 16";
        public static string IDM_COLOUR_MISCELLANEOUS_16       = "Colour miscellaneous 16";
        public static string IDM_TYPE_MISCELLANEOUS_17       = "Type miscellaneous 17";
        public static string IDM_COLOUR_MISCELLANEOUS_17       = "Colour miscellaneous 17";
        public static string IDM_TYPE_MISCELLANEOUS_18       = "Type miscellaneous 18";
        public static string IDM_COLOUR_MISCELLANEOUS_18       = "Colour miscellaneous 18";
        public static string IDM_TYPE_MISCELLANEOUS_19       = "Type miscellaneous 19";
        public static string IDM_COLOUR_MISCELLANEOUS_19       = "Colour miscellaneous 19";
        public static string IDM_TYPE_MISCELLANEOUS_20       = "Type miscellaneous 20";
        public static string IDM_COLOUR_MISCELLANEOUS_20       = "Colour miscellaneous 20";
        public static string IDM_CUSTOMER_SPECIFIC_MOTIFS       = "Customer-specific motifs";
        public static string IDM_FIXED_MATERIAL_ASSIGNMENT       = "Fixed material assignment";
        public static string WITH_DOOR       = "With doors";
        public static string WITH_DOOR_AND_DRAWER       = "With doors and drawer";
        public static string WITH_DOOR_AND_PULLOUT       = "With drawer and pull-out";
        public static string WITH_DOOR_AND_PULLOUT_AND_DOOR       = "With drawer and pull-out and door";
        public static string WITH_DOOR_AND_PULLOUT_AND_FLAP       = "With drawer and pull-out and flap";
        public static string WITH_PULLOUT       = "With pull-out";
        public static string WITH_FLAP_DOORS       = "With flap doors";
        public static string WITH_FOLDING_DOORS       = "With folding doors";
        public static string WITH_ROLLERSHUTTER_FRONT       = "With rollershutter front";
        public static string WITH_GLASS_DOORS       = "With glass doors";
        public static string OPEN_SHELF_CABINET       = "Open shelf cabinet";
        public static string CORNER_CABINET       = "Corner cabinet";
        public static string FOR_GLASS_DOORS       = "For glass doors";
        public static string FOR_DOORS       = "For doors";
        public static string FOR_DRAWER       = "For drawer";
        public static string FOR_PULLOUT       = "For pull-out";
        public static string FOR_HOBS_AND_OVENS       = "For hobs and ovens";
        public static string FOR_HOBS       = "For hobs ";
        public static string FOR_SINKS       = "For sinks ";
        public static string FOR_DISHWASHER       = "For dishwasher ";
        public static string FOR_WASHING_MACHINE       = "For washing machine ";
        public static string FOR_FRIDGE_FREEZER       = "For fridge & freezer ";
        public static string FOR_FRIDGE       = "For fridge  ";
        public static string FOR_FREEZER       = "For freezer ";
        public static string FOR_OVENS       = "For ovens";
        public static string FOR_MICROWAWE      = "For microwave";
        public static string FOR_OVENS_MICROWAVE_OVEN       = "For ovens & microwave oven";
        public static string FOR_EXTRACTOR_HOOD      = "Extractor hood";
        public static string FOR_LARDER       = "For larder ";
        public static string FOR_SWIVEL_MECHANISM       = "For swivel mechanism";
        public static string FOR_WASTE_SORTED_SYSTEM       = "For waste sorter system";
        public static string FOR_BOTTELES       = "For bottles";
        public static string FOR_TOWEL       = "For towel";
        public static string FOR_SPICE       = "For spice";
        public static string FOR_DETERGENTS_BROOM       = "For detergents/broom";
        public static string IDM_FOR_FILLER       = "For filler";
        public static string IDM_FOR_PANEL       = "For panel";
        public static string IDM_FOR_SIDE_PANEL       = "For side panel";
        public static string IDM_FOR_BACK_PANEL       = "For back panel";
        public static string FRONT_APPEREANCE       = "Front appearance";
        public static string EQUIPMENT       = "Equipment";
        public static string TYPE_CLASS       = "Type class";
        public static string SHAPE       = "Shape";
        public static string PRICE_POINTS       = "Price points";
        public static string CATALOG_PAGE       = "Catalog page";
        public static string YOU_HAVE_CHOSEN_AN_INAPPROPRIATE_OBJECT       = "You have chosen an inappropriate object.";
        public static string IDM_DEPENDENT_VARIATION_ITEMS       = "Dependent variation items";
        public static string SIZE_TYPE_VARIATIONS       = "Size/type variations";
        public static string SKY_STYLE_PHYSICALSKY = "Default Sky";
        public static string SKY_STYLE_NONE = "None";
        public static string SKY_STYLE_MOUNTAINS1 = "Mountains 1";
        public static string SKY_STYLE_MOUNTAINS2 = "Mountains 2";
        public static string SKY_STYLE_MOUNTAINS3 = "Mountains 3";
        public static string SKY_STYLE_SPACE = "Space";
        /// <summary>
        /// Sky variants join Sky and a weather term with a spaced hyphen, while the keys run the
        /// words together: (sky style, skyclear) gives Sky - Clear.
        /// </summary>
        public static string SKY_STYLE_SKYCLEAR = "Sky - Clear";
        public static string SKY_STYLE_SKYCLOUDY = "Sky - Cloudy";
        public static string SKY_STYLE_SKYRAINY = "Sky - Rainy";
        public static string SKY_STYLE_SKYSTORMY = "Sky - Stormy";
        public static string SKY_STYLE_SKYSUNRISECLOUDY = "Sky - Sunrise Cloudy";
        public static string SKY_STYLE_SKYSUNSETCLEAR = "Sky - Sunset Clear";
        public static string SKY_STYLE_SKYSUNSETCLOUDY = "Sky - Sunset Cloudy";
        public static string CONFIRM_DELETION_OF_ENVIRONMENT = "Are you sure you want to delete this environment?";

		// Sky form
		public static string SKY = "Sky";
		public static string VARIATION_IS_BEING_APPLIED = "Project Variations is being applied...";
		public static string CONFIRM_DELETION_OF_VARIATION = "Are you sure to delete the selected variations?";

		// Variation
		public static string ADD_VARIATION = "Add Variation";
		public static string APPLY_VARIATION = "Apply Variation";
		public static string PROJECT_VARIATIONS = "Project Variations";
		public static string TILING_VARIATION_CANNOT_BE_ADDED = "Variation of tiling cannot be added.";
		public static string SANITARY_VARIATION_CANNOT_BE_ADDED = "Variation of sanitaryware cannot be added.";
		public static string ROOM_SNAPSHOT_NAME = "Snapshot";
		public static string TILING_VARIATION_NAME = "Tiling";
		public static string SANITARY_VARIATION_NAME = "Sanitary";
		public static string TILING_OPTIMIZATION = "Tiling Optimization";

        public static string COPY = "Copy";
        public static string PASTE = "Paste";
        public static string CUT = "Cut";
		// Panorama
		public static string VISOFTPANORAMAVIEWER = "PriteZa Panorama Viewer";
		/// <summary>
		/// Same text as FULL_SCREEN; the keys differ only by the underscore, looked up as
		/// (fullscreen) versus (full screen).
		/// </summary>
		public static string FULLSCREEN = "Full-Screen";
		/// <summary>
		/// This is the field that (exit) reaches, since the mixed-case Exit field cannot be matched
		/// by an upper-case key.
		/// </summary>
		public static string EXIT = "Exit";

		// Tiling Optimization Options
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_ENTIRE_TILES_AMOUNT = "Amount of whole tiles";
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_AMOUNT_TO_ORDER = "Amount to order";
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_CUT_TILES_AREA = "Low amount of cut tiles";
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_RED_TILES_AMOUNT = "Low amount of red tiles";
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_MIDDLE_MIDDLE = "Middle-middle";
		public static string TILE_STARTING_POINT_SORTING_CRIERIA_SHOWER_JOINT_CENTER = "Shower joint center";

		// Profile browser
		public static string MAIN = "Main";
		public static string DISPLAY = "Display";
		public static string SPLASH_1 = "Splash 1";
		public static string SPLASH_2 = "Splash 2";
		public static string SPLASH_3 = "Splash 3";
		public static string SPLASH_4 = "Splash 4";
		public static string SPLASH_5 = "Splash 5";
		public static string ROUND = "Round";
		public static string ROUND_TOP_AND_BOTTOM = "Round top and bottom";
		public static string BEVEL = "Bevel";
		public static string FULL_BULLNOSE = "Full Bullnose";
		public static string BEVEL_TOP_AND_BOTTOM = "Bevel top and bottom";
		public static string FLAT_OGEE = "Flat Ogee";
		public static string OQEE = "Ogee";
		public static string DUPONT = "Dupont";
		public static string OGEE_BULL = "Ogee Bull";
		public static string COVE = "Cove";
		public static string COVE_OGEE = "Cove Ogee";
		public static string COVE_DUPONT = "Cove Dupont";
		public static string WATERFALL = "Waterfall";
		public static string HOLLYWOOD_BEVEL = "Hollywood Bevel";
		public static string PLATNER = "Platner";
		public static string STAIR_THREAD = "Stair tread";
		public static string SPLASH_PROFILE_BROWSER = "Splash Profile Browser";
		public static string EDGE_PROFILE_BROWSER = "Edge Profile Browser";
		public static string SIZE_INCHES = "Size (inches)";
		public static string SIZE_MILLIMETERS = "Size (mm)";

		public static string FEATURE_IS_NOT_SUPPORTED_BY_THIS_3D_ENGINE = "This feature is not supported for this 3D engine.";

		// Tooltips common
		public static string CHANGES_WILL_TAKE_EFFECT_AFTER_YOU_RESTART_PRITEZA = "Changes will take effect after you restart PriteZa";
		public static string DO_YOU_WANT_TO_OVERRIDE_CUSTOM_SIDE_BROWSER_SETTINGS = "Do you want to override custom side browser settings?";
		public static string TO_ENABLE_PROXY_PUT_IN_IO_ADDRESS = "To enable proxy, please put in the IP address.";

		// Updates dialog
		public static string ALL_DATABASE_STATUSES = "All database statuses";
		public static string SHOW_ALL_AVAILABLE_DATABASES = "Show all available databases";
		public static string UPDATES = "Updates";
		public static string NOT_INSTALLED_BRANDS = "Not installed brands";
		public static string AVAILABLE_UPDATES = "Available updates";
		public static string HAS_NEW_UPDATE = "Update available";
		public static string WAITING_TO_BE_INSTALLED = "Waiting to be installed";
		public static string INSTALLED = "Installed";
		/// <summary>
		/// Lower-case and unpunctuated, so they continue a phrase: joining SORT and BY_NAME with a
		/// space gives sort by name.
		/// </summary>
		public static string SORT = "sort";
		public static string BY_NAME = "by name";
		public static string BY_DATE = "by date";
		public static string ITEMS = "items";
		public static string NO_AVAILABLE_ITEMS = "No available items";
		public static string DOWNLOADS_IN_PROGRESS = "Downloads in progress";
		public static string APPLICATION = "Application";
		public static string PROGRAM = "Program";
		public static string DOWNLOADS = "Downloads";
		public static string UP_TO_DATE = "Up to date";
		public static string IS_UP_TO_DATE = "is up to date";
		public static string NEW_UPDATES_ARE_AVAILABLE = "New updates are available";
		public static string NEW_PROGRAM_UPDATE_IS_AVAILABLE = "New program update is available";
		/// <summary>
		/// UPDATES_ARE_AVAILABLE and UPDATE_IS_AVAILABLE are the plural and singular tails: 3 with
		/// the plural reads 3 updates are available, and 1 with the singular reads 1 update is
		/// available. Neither holds a placeholder, so a count is placed before them.
		/// </summary>
		public static string UPDATES_ARE_AVAILABLE = "updates are available";
		public static string UPDATE_IS_AVAILABLE = "update is available";
		public static string UPDATE = "Update";
		public static string TO_UPDATE = "Update";
		public static string INSTALL = "Install";
		public static string CLOSE_PRITEZA_AND_INSTALL = "Close PriteZa and install";
		public static string RELAUNCH_IS_NEEDED_TO_INSTALL_THE_UPDATE = "Relaunch is needed to install the update";
		public static string PRITEZA_WILL_BE_RELAUNCHED_FOR_UPDATE = "PriteZa Premium will be relaunched for update";
		public static string UPDATIND_PRITEZA_PREMIUM = "Updating PriteZa Premium";
		public static string NOT_INSTALLED = "Not installed";
		public static string DOWNLOADING_TILE_MAPS = "Downloading tile maps";
		public static string PROBLEMS_WITH_MAPS_DOWNLOADING = "Problems with maps downloading. ";
		public static string WAITING_FOR_DOWNLOAD = "Waiting for download";
		public static string RESTART_AND_INSTALL_THE_UPDATE = "Restart program and install the update";
		public static string STOPPED = "Stopped";
		public static string WAITING_FOR_INSTALL = "Waiting for installation";
		public static string WAITING_FOR_RPOGRAM_RESTART = "Waiting for program restart";
		public static string INSTALLING = "Installing";
		public static string DOWNLOAD_TILE_MAPS_STOPPED = "Download tile maps stopped";
		public static string ERROR_DOWNLOAD = "Error download";
		public static string ERROR_INSTALLATION = "Error installation";
		public static string INSTALLATION_FAILED = "Installation failed";
		public static string RESTRICTED_MANUFACTURER = "Restricted Manufacturer";
		public static string LEARN_MORE = "Learn more...";
		public static string REQUIRED = "Required";
		/// <summary>
		/// The single placeholder takes the required version text; the template supplies the
		/// surrounding words and the final full stop.
		/// </summary>
		public static string THIS_UPDATE_REQUIRES_PRITEZA_VERSION_TO_BE_INSTALLED = "This Update requires PriteZa Premium {0} to be installed.";
		/// <summary>
		/// A space separates {0} from the question mark, so the filled text reads Do you want to
		/// download the older update, the argument, then a space and ?.
		/// </summary>
		public static string DO_YOU_WANT_TO_DOWNLOAD_THE_OLDER_UPDATE = "Do you want to download the older update {0} ?";
		/// <summary>
		/// Ends with the preposition on and no object, so the inaccessible location has to be
		/// appended after a space to complete the message.
		/// </summary>
		public static string PERMISSION_PROBLEMS = "Access Denied, You Don’t Have Permission To Access on";
		public static string WOULD_YOU_WANT_TO_INSTALL_THE_DATABASES_FROM_THE_FILE = "Would you like to install the databases included in the import file?";

		// License errors
		public static string THIS_TYPE_OF_LICENSE_IS_NOT_COMPATIBLE_WITH_NETWORK_DONGLE = "This type of license is not compatible with a network dongle.";
		public static string THIS_DONGLE_IS_NOT_ACCEPTED_BY_YOUR_LICENSE_PLEASE_REPLACE_IT_TO_CORRECT_ONE = "This dongle is not registered for this license. Please exchange it or contact your PriteZa Support.";
		public static string INTERNET_CONNECTION_REQUIRED_TO_VERIFY_YOUR_LICENSE_ONLINE = "Internet connection required to verify your license online.";
		public static string PLEASE_CHECK_YOUR_INTERNET_SETTINGS_AS_SOON_AS_POSSIBLE = "Please check your Internet settings.";
		public static string COMMUNICATION_ISSUE_HAS_OCCURRED = "A communication issue has occurred.";
		public static string CONNECTION_TO_COMODOCA_COM_COULDN_T_BE_ESTABLISHED_ALSO_PLEASE_ENSURE_YOU_USE_LATEST_WINDOWS_UPDATES = "A connection to crt.comodoca.com, usertrust.com couldn't be established (often due to a proxy, firewall or bad internet connection) Please ensure your Windows is up to date (Windows updates are installed). ";
		public static string IF_YOU_NEED_HELP_OR_ADDITIONAL_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE = "If you need help or additional information, please contact PriteZa Hotline: support@vendor.example.";
		/// <summary>
		/// The escaped quotes put literal double quotes around administrator privileges in the
		/// displayed text.
		/// </summary>
		public static string TO_INSTALL_THIS_UPDATE_YOU_NEED_TO_HAVE_AN_ADMINISTRATOR_PRIVILEGES = "To install this update you need to have an \"administrator privileges\"";
		public static string PRITEZA_PREMIUM_LICENSE_IS_ALREADY_IN_USE_IN_ANOTHER_WINDOWS_SESSION = "PriteZa Premium license is already in use in another Windows session.";
		public static string CONCURRENT_SESSIONS_ARE_NOT_SUPPORTED_IN_YOUR_TYPE_OF_LICENSE = "Concurrent sessions are not supported in your type of license.";

		// Render tuning preview form
		public static string LAYOUT = "Layout";
		public static string AUTO_EXPOSURE_CALCULATED_WHEN_PREVIEW_RENDERING_IS_COMPLETE = "Auto exposure can be accurately calculated when the preview is fully rendered.";
		public static string VRAY = "V-Ray";
		public static string MENTAL_RAY = "Mental Ray";

		// Vray queue
		public static string VRAY_RENDERING_QUEUE_FORM_TITLE = "V-Ray rendering queue";

		// Hint
		public static string VRAY_AUTO_EXPOSURE_COMPENSATION = "Additional compensation for the auto-exposure value, in f-stops.\nA value of 1.0 makes the result twice as bright, and -1.0 makes it twice as dark";

		public static string RENDERING_IS_IN_PROGRESS = "Rendering is in progress";
		public static string OUTDATED_VRAY_VERSION = "Outdated version of Vray";

		public static string TASK_ALREADY_EXIST = "There is already a task with the same name. Do you want to replace it?";

		// Scan form
		public static string SCAN_SETTINGS = "Scan settings";
		public static string STARTING_IP = "Starting Ip address";
		public static string ENDING_IP = "Ending IP address";
		public static string PORT = "Port";
		public static string ADVANCED_SCAN = "Advanced scan";

		public static string ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER_DRIVER = "Advanced mode of 3D Engine requires the latest graphics adapter driver.";
		public static string ADVANCED_MODE_OF_3D_ENGINE_REQUIRES_THE_LATEST_GRAPHICS_ADAPTER = "Advanced mode of 3D Engine requires the graphics adapter with support Directx11.";
		public static string CANNOT_SWITCH_TO_ADVANCED_MODE = "PriteZa Premium couldn't run in Advanced 3D mode and now switched to Standard 3D. It is recommended to restart your PC to activate Advanced 3D mode.";
		public static string PLEASE_DOWNLOAD_AND_INSTALL_IT = "Please download and install it at https://www.geforce.com/drivers";

		// ObjectPartsComponents
		public static string OBJECT_PARTS_BROWSER = "Object Parts Browser";
		public static string OBJECT_PARTS_LIST_VIEW_HEADER = "Object Parts";
		public static string MATERIAL = "Material";
		public static string SEARCH = "Search...";
		public static string COLLAPSE_ALL = "Collapse All";
		public static string EXPAND_ALL = "Expand All";
		public static string GROUP_ITEMS = "Group Items";
		public static string UNGROUP_ITEMS = "Ungroup Items";
		public static string LAST_OBJECT_PART_WARNING = "You're trying to delete last item. There must be at least one part.";
		public static string CANNOT_DELETE_ALL_ITEMS_WARNING = "You're about to delete all of the object parts. There must be at least one part.";
		public static string HIGHLIGHT_SELECTED_ITEM = "Highlight Selection";

		// Dimensions
		public static string BASE_AREA = "Base area";
		public static string OUTLINE = "Outline";
		public static string VOLUME = "Volume";
		public static string TOTAL_AREA = "Total area";
		public static string WALLS_AND_MURALS = "Walls and Murals";
		public static string TILED_AREA = "Tiled area";
		public static string TEXTURED_AREA = "Textured area";
		public static string ROOF = "Roof";
		public static string ROOF_AREA = "Roof area";
		public static string IDM_BLOCK = "Block";
		public static string IDM_VALID_UNTIL = "Valid until";
		public static string IDM_ASSOCIATION = "Association";
		public static string IDM_TBLOCK = "T Block";
		public static string IDM_TWOOD = "T Wood";
		public static string IDM_TELECTRIC = "T Electric";
		public static string IDM_TACCESSORIES = "T Accessories";
		public static string IDM_TAXABLE_AMOUNT = "Taxable Amount";

		public static string THE_PROJECT_IS_READ_ONLY = "Project is marked as read-only. You will not be able to override it.";
		public static string SORTED_BY = "Sorted by:";
		public static string MOVE_DOWN = "Move Down";
		public static string MOVE_UP = "Move Up";
		public static string IMPORT_NEW_HDR_OR_PICTURE = "Import new HDR or picture";
		public static string NEW = "New";
		public static string UPDATED_COLLECTION = "Updated collection";
		public static string PIN_CODE_FOR_APP = "PIN code from app";
		public static string HOW_TO_USE_PRITEZA_CONNECT = "How to use PriteZa Connect";
		public static string SCAN_QR_CODE = "Scan QR Code in apps or use PIN to enable PriteZa Connect";
		public static string CONNECT = "Connect";
		public static string DONOT_HAVE_APP = "Don't have an app";
		public static string DOWNLOAD_IT_NOW = "Download it now";
		public static string AR_TILING_APP = "AR Tiling";
		public static string BASKET_APP = "Basket";
		public static string HIDE_FAST_BROWSER = "Hide fast browser";
		public static string SHOW_FAST_BROWSER = "Show fast browser";
		public static string WORKTOP_CONNECTION_LEFT = "Left";
		public static string WORKTOP_CONNECTION_RIGHT = "Right";
		public static string WORKTOP_CONNECTION_DIAGONAL = "Diagonal";
		public static string ENABLED = "Enabled";

		public static string WALLBOARD = "Wallboard";
		public static string WALL_2D = "2D wall";
		public static string FLOOR_3D = "2D floor";

		// Displays settings
		public static string AUTO = "Auto";

		public static string MAKE_THIS_MY_MAIN_DISPLAY = "Make this my main display";
		public static string WIDTH_RIGHT = "Width right";
		public static string WIDTH_LEFT = "Width left";
		public static string DEPTH_RIGHT = "Depth right";
		public static string DEPTH_LEFT = "Depth left";

		// for Setup-New tool
		public static string SUPPORT_DATE_EXPARIED = "Support date expired";
		public static string DO_YOU_WANT_TO_STOP_CREATING_DATABASE_INSTALLER_SETUP = "Do you want to stop creating a database installer setup?";
		public static string SETUP_FILE_CREATED_SUCCESSFULLY = "The setup file was created successfully.";

		// for BackUpTool error strings
		public static string WRONG_VERSION_OF_THE_DATABASE = "Wrong version of the database.";

		// Browser control bar tooltip
		public static string BACK_TO_BRAND = "Back to brand";
		public static string BACK_TO_ALL_BRANDS = "Back to all brands";
		public static string BACK_TO_GROUP = "Back to group";
		public static string BACK_TO_ALL_GROUPS = "Back to all groups";
		public static string BACK_TO_PRODUCT_TYPE = "Back to product type";
		public static string BACK_TO_ALL_PRODUCT_TYPES = "Back to all product types";
		public static string INSTALLATION_IS_IN_PROGRESS = "Please wait, installation is in progress.";

		/// <summary>
		/// (whats new) finds this field. An apostrophe in the part, as in (what's new), stays in
		/// the key and matches nothing.
		/// </summary>
		public static string WHATS_NEW = "What's new";
		public static string UPDATE_VIMOTION = "Update ViMotion";
		public static string VIMOTION_UPDATE_AVAILABLE = "ViMotion Update Available";
		public static string NEW_FEATURES_AWAIT = "New features and improvements await!";
		public static string DOWNLOAD_AND_INSTALL_UPDATE = "Download & Install Update";
		/// <summary>
		/// The last field of the class. Captions added anywhere remain reachable by the lookup as
		/// long as their names use only upper-case letters, digits and underscores, and any
		/// initializer that reads another field must be placed after that field.
		/// </summary>
		public static string SKIP_THIS_VERSION = "Skip this version";
	}
}
