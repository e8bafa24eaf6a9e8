#pragma warning disable 1591
#pragma warning restore 1591
namespace Priteza.MiroTo {
    internal class ControlsStrings : Priteza.Framework.Module.Resource.StringTranslator {
        
        #region Static resources

        internal static Priteza.Framework.Module.Resource.StringTranslator Instance {
            get {
                return m_instance;
            }
        }

        #endregion Static resources

        #region Properties

        /// <summary>Main Application Controls...</summary>
        public static string MODULE_LOADING_STRING = "Main Application Controls...";
        /// <summary>Build 0.75</summary>
        public static string PRITEZA_VERSION_STRING = "PriteZa version Build 0.75";
        /// <summary>Build</summary>
        public static string BUILD = "Build";
        /// <summary>Trial version</summary>
        public static string TRIAL_VERSION = "Trial version";
        /// <summary>Online version</summary>
        public static string ONLINE_VERSION = "Online version";
        /// <summary>Demo version</summary>
        public static string DEMO_VERSION = "Demo version";
        /// <summary>Copyright © 1996-2026 PriteZa GmbH.</summary>
        public static string COPYRIGHT = "Copyright © 1996-2026 PriteZa GmbH.";
        /// <summary>All rights reserved.</summary>
        public static string ALL_RIGHTS_RESERVED = "All rights reserved.";
        /// <summary>Licensed to</summary>
        public static string LICENSED_TO = "Licensed to";
        /// <summary>Unregistered</summary>
        public static string UNREGISTERED = "Unregistered";
        /// <summary>Activation code</summary>
        public static string ACTIVATION_CODE = "Activation code";
        /// <summary>Cannot execute Undo command</summary>
        public static string CANNOT_EXECUTE_UNDO_COMMAND = "Cannot execute Undo command";
        /// <summary>Cannot execute Redo command</summary>
        public static string CANNOT_EXECUTE_REDO_COMMAND = "Cannot execute Redo command";
        /// <summary>ZIP Code is not in a correct format</summary>
        public static string ZIP_CODE_IS_NOT_IN_CORRECT_FORMAT = "ZIP Code is not in a correct format";
        /// <summary>Input string is not in a correct format</summary>
        public static string INPT_STRING_IS_NOT_IN_CORRECT_FORMAT = "Input string is not in a correct format";
        /// <summary>Incorrect project name</summary>
        public static string INCORRECT_PROJECT_NAME = "Incorrect project name";
        /// <summary>Unable to open Project File</summary>
        public static string UNABLE_TO_OPEN_PROJECT_FILE = "Unable to open Project File";
        /// <summary>Selected project will be deleted!</summary>
        public static string SELECTED_PROJECT_WILL_BE_DELETED = "Selected project will be deleted!";
        /// <summary>Opened project can not be deleted!</summary>
        public static string OPENED_PROJECT_CANNOT_BE_DELETED = "Opened project can not be deleted!";
        /// <summary>Selected projects will be deleted!</summary>
        public static string SELECTED_PROJECTS_WILL_BE_DELETED = "Selected projects will be deleted!";
        /// <summary>All data of the folder {0} will be deleted!</summary>
        public static string ALL_DATA_OF_THE_FOLDER_WILL_BE_DELETED = "All data of the folder {0} will be deleted!";
        /// <summary>Do you want to delete selected files?</summary>
        public static string DO_YOU_WANT_TO_DELETE_SELECTED_FILES = "Do you want to delete selected files?";
        /// <summary>Folder can not be deleted</summary>
        public static string FOLDER_CAN_NOT_BE_DELETED = "Folder can not be deleted";
        /// <summary>There's nothing to save</summary>
        public static string THEREIS_NOTHING_TO_SAVE = "There's nothing to save";
        /// <summary>The project with the same name already exists, do you want to overwrite it?</summary>
        public static string PROJECT_WITH_THE_SAME_NAME_ALREADY_EXISTS = "The project with the same name already exists, do you want to overwrite it?";
        /// <summary>The Project {0} already exists. Do you want to replace it?</summary>
        public static string PROJECT_ALREADY_EXISTS = "The Project {0} already exists. Do you want to replace it?";
        /// <summary>The folder {0} already exists. Do you want to replace it?</summary>
        public static string FOLDER_ALREADY_EXISTS = "The folder {0} already exists. Do you want to replace it?";
        /// <summary>The folder with the same name already exists</summary>
        public static string FOLDER_WITH_THE_SAME_NAME_ALREADY_EXISTS = "The folder with the same name already exists";
        /// <summary>Archive contains incorrect data</summary>
        public static string ARCHIVE_CONTAINS_INCORRECT_DATA = "Archive contains incorrect data";
        /// <summary>Project {0} is marked as read-only. You cannot delete it.</summary>
        public static string THE_PROJECT_IS_READ_ONLY_YOU_CANNOT_DELETE_IT = "Project {0} is marked as read-only. You cannot delete it.";
        /// <summary>You cannot upload more than {0} items at once.</summary>
        public static string UPLOADING_COUNT_LIMIT = "You cannot upload more than {0} items at once.";
        /// <summary>Project is in read-only directory, you cannot modify it.</summary>
        public static string THE_PROJECT_IS_IN_READONLY_DIRECTORY_YOU_CANNOT_MODIFY_IT = "Project is in read-only directory, you cannot modify it.";
        /// <summary>To see and edit full info about the project, please open it and go to File -> Project info</summary>
        public static string TO_SEE_FULL_PROJECT_INFO_TIP = "To see and edit full info about the project, please open it and go to File -> Project info";
        /// <summary>Name should not be empty</summary>
        public static string NAME_SHOULD_NOT_BE_EMPTY = "Name should not be empty";
        /// <summary>Cannot create folder with this name</summary>
        public static string CANT_CREATE_FOLDER_WITH_THIS_NAME = "Cannot create folder with this name";
        /// <summary>The specified path is too long.</summary>
        public static string THE_SPECIFIED_PATH_IS_TOO_LONG = "The specified path is too long.";
        /// <summary>The project is read-only. Please specify another name.</summary>
        public static string THE_PROJECT_IS_READ_ONLY_PLEASE_SPECIFY_ANOTHER_NAME = "The project is read-only. Please specify another name.";
        /// <summary>The project is in read-only directory. Please choose another folder.</summary>
        public static string THE_PROJECT_IS_IN_READ_ONLY_DIRECTORY_PLEASE_CHOOSE_ANOTHER_FOLDER = "The project is in read-only directory. Please choose another folder.";
        /// <summary>Cannot save project.</summary>
        public static string CANNOT_SAVE_PROJECT = "Cannot save project.";
        /// <summary>Save media with project</summary>
        public static string SAVE_MEDIA_WITH_PROJECT = "Save media with project";
        /// <summary>Save variations with project</summary>
        public static string SAVE_VARIATIONS_WITH_PROJECT = "Save variations with project";
        /// <summary>panorama(s)</summary>
        public static string PANORAMA_S = "panorama(s)";
        /// <summary>picture(s)</summary>
        public static string PICTURE_S = "picture(s)";
        /// <summary>variation(s)</summary>
        public static string VARIATION_S = "variation(s)";
        /// <summary>Do you want to save your changes?</summary>
        public static string DO_YOU_WANT_TO_SAVE_YOUR_CHANGES = "Do you want to save your changes?";
        /// <summary>Delete</summary>
        public static string DELETE = "Delete";
        /// <summary>Rename...</summary>
        public static string RENAME = "Rename...";
        /// <summary>Create New Basket</summary>
        public static string CREATE_NEW_BASKET = "Create New Basket";
        /// <summary>Move to Basket</summary>
        public static string MOVE_TO_BASKET = "Move to Basket";
        /// <summary>Copy to Basket</summary>
        public static string COPY_TO_BASKET = "Copy to Basket";
        /// <summary>Open Basket</summary>
        public static string OPEN_BASKET = "Open Basket";
        /// <summary>Save Basket</summary>
        public static string SAVE_BASKET = "Save Basket";
        /// <summary>Basket</summary>
        public static string BASKET = "Basket";
        /// <summary>Import Basket from CSV file ...</summary>
        public static string IMPORT_BASKET_FROM_FILE = "Import Basket from CSV file ...";
        /// <summary>Export Basket to CSV file...</summary>
        public static string EXPORT_BASKET_TO_FILE = "Export Basket to CSV file...";
        /// <summary>Save to database</summary>
        public static string SAVE_TO_DATABASE = "Save to database";
        /// <summary>Import from file ...</summary>
        public static string IMPORT_FROM_FILE = "Import from file ...";
        /// <summary>Export to file...</summary>
        public static string EXPORT_TO_FILE = "Export to file...";
        /// <summary>Import IDM objects to basket</summary>
        public static string IMPORT_IDM_OBJECTS_TO_BASKET = "Import IDM objects to basket";
        /// <summary>Basket_Objects</summary>
        public static string BASKET_OBJECTS = "Basket_Objects";
        /// <summary>Basket_Groups</summary>
        public static string BASKET_GROUPS = "Basket_Groups";
        /// <summary>Basket_Tiles</summary>
        public static string BASKET_TILES = "Basket_Tiles";
        /// <summary>VeltaZa files</summary>
        public static string VELTAZA_FILES = "VeltaZa files";
        /// <summary>Tiles files</summary>
        public static string TILES_FILES = "Tiles files";
        /// <summary>Basket files</summary>
        public static string BASKET_FILES = "Basket files";
        /// <summary>CSV files</summary>
        public static string CSV_FILES = "CSV files";
        /// <summary>Show filters</summary>
        public static string SHOW_FILTERS = "Show filters";
        /// <summary>Show tiles</summary>
        public static string SHOW_TILES = "Show tiles";
        /// <summary>Hide filters</summary>
        public static string HIDE_FILTERS = "Hide filters";
        /// <summary>Brands</summary>
        public static string BRANDS = "Brands";
        /// <summary>Formats</summary>
        public static string FORMATS = "Formats";
        /// <summary>Delete Media</summary>
        public static string DELETE_MEDIA = "Delete Media";
        /// <summary>Delete Folder</summary>
        public static string DELETE_FOLDER = "Delete Folder";
        /// <summary>Delete Project</summary>
        public static string DELETE_PROJECT = "Delete Project";
        /// <summary>Delete Projects</summary>
        public static string DELETE_PROJECTS = "Delete Projects";
        /// <summary>Delete Basket</summary>
        public static string DELETE_BASKET = "Delete Basket";
        /// <summary>NewFolder</summary>
        public static string NEWFOLDER = "NewFolder";
        /// <summary>Wall On</summary>
        public static string ON = "Wall On";
        /// <summary>Wall Off</summary>
        public static string OFF = "Wall Off";
        /// <summary>Ceil On</summary>
        public static string CEIL_ON = "Ceil On";
        /// <summary>Ceil Off</summary>
        public static string CEIL_OFF = "Ceil Off";
        /// <summary>Floor</summary>
        public static string PREVNEXT_FLOOR = "Floor";
        /// <summary>Ceiling</summary>
        public static string PREVNEXT_CEILING = "Ceiling";
        /// <summary>Wall</summary>
        public static string PREVNEXT_WALL = "Wall";
        /// <summary>Mural</summary>
        public static string PREVNEXT_MURAL = "Mural";
        /// <summary>Mural Faces</summary>
        public static string PREVNEXT_MURAL_FACES = "Mural Faces";
        /// <summary>Door/Win</summary>
        public static string PREVNEXT_DOORWIN = "Door/Win";
        /// <summary>Roof</summary>
        public static string PREVNEXT_ROOF = "Roof";
        /// <summary>Dormer</summary>
        public static string PREVNEXT_ROOFDORMER = "Dormer";
        /// <summary>Object</summary>
        public static string PREVNEXT_OBJECT = "Object";
        /// <summary>Image Files</summary>
        public static string IMAGE_FILES = "Image Files";
        /// <summary>Pictures</summary>
        public static string PICTURES = "Pictures";
        /// <summary>Video</summary>
        public static string VIDEO = "Video";
        /// <summary>View</summary>
        public static string VIEW_MODE = "View";
        /// <summary>Project</summary>
        public static string PROJECT = "Project";
        /// <summary>Project Name</summary>
        public static string PROJECT_NAME = "Project Name";
        /// <summary>Customer Name</summary>
        public static string CUSTOMER_NAME = "Customer Name";
        /// <summary>Address</summary>
        public static string ADDRESS = "Address";
        /// <summary>Phone</summary>
        public static string PHONE = "Phone";
        /// <summary>Comment</summary>
        public static string COMMENT = "Comment";
        /// <summary>Project was not found.</summary>
        public static string PROJECT_WAS_NOT_FOUND = "Project was not found.";
        /// <summary>Search Projects...</summary>
        public static string SEARCH_PROJECTS = "Search Projects...";
        /// <summary>Search project</summary>
        public static string SEARCH_PROJECT = "Search project";
        /// <summary>Thumbnails</summary>
        public static string THUMBNAILS = "Thumbnails";
        /// <summary>Details</summary>
        public static string DETAILS = "Details";
        /// <summary>Both</summary>
        public static string BOTH = "Both";
        /// <summary>Sorting</summary>
        public static string SORT = "Sorting";
        /// <summary>Name</summary>
        public static string NAME = "Name";
        /// <summary>Date</summary>
        public static string DATE = "Date";
        /// <summary>Male</summary>
        public static string MALE = "Male";
        /// <summary>Female</summary>
        public static string FEMALE = "Female";
        /// <summary>Unspecified</summary>
        public static string UNSPECIFIED = "Unspecified";
        /// <summary>Inside</summary>
        public static string INSIDE = "Inside";
        /// <summary>Outside</summary>
        public static string OUTSIDE = "Outside";
        /// <summary>Basket</summary>
        public static string SELECTION_BASKET_DEFAULT_TAB_NAME = "Basket";
        /// <summary>File</summary>
        public static string FILE = "File";
        /// <summary>Edit</summary>
        public static string EDIT = "Edit";
        /// <summary>View</summary>
        public static string VIEW = "View";
        /// <summary>Help</summary>
        public static string HELP = "Help";
        /// <summary>We are sorry for inconvenience.</summary>
        public static string SORRY_FOR_INCONVENIENCE = "We are sorry for inconvenience.";
        /// <summary>Some error occured while compressing projects folder</summary>
        public static string ZIP_EXPORT_FAILED_MESSAGE = "Some error occured while compressing projects folder";
        /// <summary>Some error occured while extracting projects folder</summary>
        public static string ZIP_IMPORT_FAILED_MESSAGE = "Some error occured while extracting projects folder";
        /// <summary>Some error occured while import projects</summary>
        public static string IMPORT_FAILED_MESSAGE = "Some error occured while import projects";
        /// <summary>Rectangular room</summary>
        public static string RECTANGULAR_ROOM = "Rectangular room";
        /// <summary>L-shape room</summary>
        public static string LSHAPE_ROOM = "L-shape room";
        /// <summary>T-shape room</summary>
        public static string TSHAPE_ROOM = "T-shape room";
        /// <summary>S-shape room</summary>
        public static string SSHAPE_ROOM = "S-shape room";
        /// <summary>Draw custom room</summary>
        public static string DRAW_CUSTOM_ROOM = "Draw custom room";
        /// <summary>Untitled project</summary>
        public static string UNTITLED = "Untitled project";
        /// <summary>Object Explorer</summary>
        public static string OBJECT_EXPLORER = "Object Explorer";
        /// <summary>Explorer</summary>
        public static string EXPLORER_SHORTNAME = "Explorer";
        /// <summary>Browser</summary>
        public static string DATABASE_BROWSER_SHORTNAME = "Browser";
        /// <summary>Database Browser</summary>
        public static string DATABASE_BROWSER = "Database Browser";
        /// <summary>All data of the selected basket will be deleted. Are you sure?</summary>
        public static string WARNING_DELETE_BASKET = "All data of the selected basket will be deleted. Are you sure?";
        /// <summary>Rendering is in progress, are you sure you want exit?</summary>
        public static string WARNING_RENDERING_IN_PROGRESS = "Rendering is in progress, are you sure you want exit?";
        /// <summary>Standard</summary>
        public static string MODE3D_STANDARD = "Standard";
        /// <summary>Advanced</summary>
        public static string MODE3D_ADVANCED = "Advanced";
        /// <summary>Advanced DirectX 11</summary>
        public static string MODE3D_ADVANCED_DX11 = "Advanced DirectX 11";
        /// <summary>Performance</summary>
        public static string IMAGE_QUALITY_PERFORMANCE = "Performance";
        /// <summary>Balanced</summary>
        public static string IMAGE_QUALITY_BALANCED = "Balanced";
        /// <summary>Quality</summary>
        public static string IMAGE_QUALITY_QUALITY = "Quality";
        /// <summary>Ultra</summary>
        public static string IMAGE_QUALITY_ULTRA = "Ultra";
        /// <summary>Generate reflection maps in background</summary>
        public static string GENERATE_CUBE_MAPS = "Generate reflection maps in background";
        /// <summary>Invalid path.</summary>
        public static string INVALID_PATH = "Invalid path.";
        /// <summary>Projects folder cannot point to a drive's root.</summary>
        public static string PROJECTS_FOLDER_CANNOT_POINT_TO_ROOT = "Projects folder cannot point to a drive's root.";
        /// <summary>unread messages</summary>
        public static string UNREAD_MESSAGES = "unread messages";
        /// <summary>unread message</summary>
        public static string UNREAD_MESSAGE = "unread message";
        /// <summary>Fast</summary>
        public static string PHOTOTUNING_FAST = "Fast";
        /// <summary>Good</summary>
        public static string PHOTOTUNING_GOOD = "Good";
        /// <summary>Perfect</summary>
        public static string PHOTOTUNING_PERFECT = "Perfect";
        /// <summary>Photorealistic</summary>
        public static string PHOTOTUNING_PHOTOREALISTIC = "Photorealistic";
        /// <summary>Welcome to PriteZa Premium</summary>
        public static string WELCOME_TO_PRITEZA_PREMIUM = "Welcome to PriteZa Premium";
        /// <summary>Welcome to PriteZa Viewer</summary>
        public static string WELCOME_TO_LORLEREL = "Welcome to PriteZa Viewer";
        /// <summary>Show at startup</summary>
        public static string SHOW_AT_STARTUP = "Show at startup";
        /// <summary>New room</summary>
        public static string NEW_ROOM = "New room";
        /// <summary>Recent projects</summary>
        public static string RECENT_PROJECTS = "Recent projects";
        /// <summary>Sample projects</summary>
        public static string SAMPLE_PROJECTS = "Sample projects";
        /// <summary>Recent videos</summary>
        public static string RECENT_VIDEOS = "Recent videos";
        /// <summary>Getting started</summary>
        public static string GET_STARTED = "Getting started";
        /// <summary>Latest updates</summary>
        public static string LATEST_UPDATES = "Latest updates";
        /// <summary>News</summary>
        public static string NEWS = "News";
        /// <summary>Open Training Center</summary>
        public static string OPEN_TRAINING_CENTER = "Open Training Center";
        /// <summary>Open Update Manager</summary>
        public static string OPEN_UPDATES_MANAGER = "Open Update Manager";
        /// <summary>More projects</summary>
        public static string MORE_PROJECTS = "More projects";
        /// <summary>More videos</summary>
        public static string MORE_VIDEOS = "More videos";
        /// <summary>Open PriteZa Message Center</summary>
        public static string OPEN_MESSAGE_CENTER = "Open PriteZa Message Center";
        /// <summary>Partner News</summary>
        public static string DALVAZA_NEWS = "Partner News";
        /// <summary>New document</summary>
        public static string NEW_DOCUMENT = "New document";
        /// <summary>Configuration</summary>
        public static string CONFIGURATION = "Configuration";
        /// <summary>Production</summary>
        public static string PRODUCTION = "Production";
        /// <summary>Project browser</summary>
        public static string PROJECT_BROWSER = "Project browser";
        /// <summary>Loading...</summary>
        public static string LOADING = "Loading...";
        /// <summary>Step by step</summary>
        public static string STEP_BY_STEP = "Step by step";
        /// <summary>All in one</summary>
        public static string ALL_IN_ONE = "All in one";
        /// <summary>Save style</summary>
        public static string SAVE_STYLE = "Save style";
        /// <summary>Apply changes automatically</summary>
        public static string APPLY_CHANGES_AUTOMATICALLY = "Apply changes automatically";
        /// <summary>Impossible to rename variation because current variation has the same name</summary>
        public static string IMPOSSIBLE_RENAME_VARIATION_AS_CURRENT_VARIATION_NAME = "Impossible to rename variation because current variation has the same name";
        /// <summary>Select Tile Variations</summary>
        public static string SELECT_TILE_VARIATION_BUTTON = "Select Tile Variations";
        /// <summary>It is impossible to delete current variation</summary>
        public static string IMPOSSIBLE_DELETE_CURRENT_VARIATION = "It is impossible to delete current variation";
        /// <summary>Apply other variation first</summary>
        public static string APPLY_OTHER_VARIATION_FIRST = "Apply other variation first";
        /// <summary>All variations except current will be deleted</summary>
        public static string ALL_VARIATIONS_ECXEPT_CURRENT_WILL_BE_DELETED = "All variations except current will be deleted";
        /// <summary>Select Preview</summary>
        public static string SELECT_PREVIEW = "Select Preview";
        /// <summary>New Variation</summary>
        public static string NEW_VARIATION = "New Variation";
        /// <summary>Low</summary>
        public static string LOW = "Low";
        /// <summary>Medium</summary>
        public static string MEDIUM = "Medium";
        /// <summary>High</summary>
        public static string HIGH = "High";
        /// <summary>Variation</summary>
        public static string VARIATION = "Variation";
        /// <summary>Enter the Name of the new Variation:</summary>
        public static string ENTER_NAME_OF_THE_NEW_VARIATION = "Enter the Name of the new Variation:";
        /// <summary>"Input string is not in a correct format</summary>
        public static string NAME_OF_VARIATION_IS_NOT_CORRECT = "Input string is not in a correct format";
        /// <summary>A similar Variation already exists. Save anyway?</summary>
        public static string SIMILAR_VARIATION_ALREADY_EXISTS_ADD_ANYWAY = "A similar Variation already exists. Save anyway?";
        /// <summary>The variation with the same name already exists, do you want to overwrite it?</summary>
        public static string VARIATION_WITH_THE_SAME_NAME_ALREADY_EXISTS = "The variation with the same name already exists, do you want to overwrite it?";
        /// <summary>The variation with the same name already exists</summary>
        public static string VARIATION_WITH_THE_SAME_NAME_ALREADY_EXISTS_WARNING = "The variation with the same name already exists";
        /// <summary>Select All</summary>
        public static string SELECTALL = "Select All";
        /// <summary>Select None</summary>
        public static string SELECTNONE = "Select None";
        /// <summary>Current view</summary>
        public static string CURRENTVIEW = "Current view";
        /// <summary> (Inside Lights)</summary>
        public static string INSIDELIGHT = "(Inside Lights)";
        /// <summary> (Sunlight)</summary>
        public static string SUNLIGHT = "(Sunlight)";
        /// <summary>Top view</summary>
        public static string TOPVIEW = "Top view";
        /// <summary>Your room has no windows on walls. If you use sunlight lighting mode, result images can be too dark.</summary>
        public static string ROOMWITHOUTWINDOWS = "Your room has no windows on walls. If you use sunlight lighting mode, result images can be too dark.";
        /// <summary>Panorama has been generated</summary>
        public static string PANORAMA_HAS_BEEN_GENERATED = "Panorama has been successfully generated";
        /// <summary>Show the panorama?</summary>
        public static string SHOW_THE_PANORAMA = "Show the panorama?";
        /// <summary>This render quality not allowed in this version.</summary>
        public static string THIS_RENDER_QUALITY_NOT_ALLOWED_IN_THIS_VERSION = "This render quality not allowed in this version.";
        /// <summary>Please, click to generate preview</summary>
        public static string CLICKONLABEL = "Please, click to generate preview";
        /// <summary>Visible in Consultation mode</summary>
        public static string VISIBLE_IN_CONSULTATION_MODE = "Visible in Consultation mode";
        /// <summary>Visible in side browser</summary>
        public static string VISIBLE_IN_SIDE_BROWSER = "Visible in side browser";
        /// <summary>Full-screen</summary>
        public static string FULLSCREEN = "Full-screen";
        /// <summary>Exit Full-screen</summary>
        public static string EXIT_FULLSCREEN = "Exit Full-screen";
        /// <summary>Animation</summary>
        public static string AUTOROTATE = "Animation";
        /// <summary>Explorer Auto</summary>
        public static string AUTO = "Explorer Auto";
        /// <summary>Automatically change browser mode</summary>
        public static string AUTOMATICALLY_CHANGE_BROWSER_MODE = "Automatically change browser mode";
        /// <summary>Open in Browser</summary>
        public static string OPEN_IN_BROWSER = "Open in Browser";
        /// <summary>Show in new window</summary>
        public static string SHOW_IN_NEW_WINDOW = "Show in new window";
        /// <summary>Exit</summary>
        public static string EXIT = "Exit";
        /// <summary>Current PriteZa version is limited</summary>
        public static string CURRENT_PRITEZA_VERSION_IS_LIMITED = "Current PriteZa version is limited";
        /// <summary>You cannot save project</summary>
        public static string YOU_CANNOT_SAVE_PROJECT = "You cannot save project";
        /// <summary>For correct panorama visualization it is better to locate camera into center viewpoint. Do you allow program to make this correction?</summary>
        public static string CAMERAOUTSIDETHEROOM = "For correct panorama visualization it is better to locate camera into center viewpoint. Do you allow program to make this correction?";
        /// <summary>New Material</summary>
        public static string NEW_MATERIAL = "New Material";
        /// <summary>Show preview</summary>
        public static string SHOW_PREVIEW = "Show preview";
        /// <summary>Hide preview</summary>
        public static string HIDE_PREVIEW = "Hide preview";
        /// <summary>Use a Proxy Server for your Internet Connection</summary>
        public static string USE_PROXY_SERVER_FOR_INTERNET_CONNECTION = "Use a Proxy Server for your Internet Connection";
        /// <summary>IP Address:</summary>
        public static string PROXY_IPADDRESS = "IP Address:";
        /// <summary>Port:</summary>
        public static string PROXY_PORT = "Port:";
        /// <summary>UserName:</summary>
        public static string PROXY_USERNAME = "UserName:";
        /// <summary>Password:</summary>
        public static string PROXY_PASSWORD = "Password:";
        /// <summary>Save</summary>
        public static string SAVE_PROXY_SETTINGS = "Save";
        /// <summary>Log Out</summary>
        public static string SIGN_OUT = "Log Out";
        /// <summary>PriteZa 360 account settings</summary>
        public static string PRITEZA360_ACCOUNT_SETTINGS = "PriteZa 360 account settings";
        /// <summary>E-mail or password is not valid</summary>
        public static string USER_NAME_OR_PASSWORD_IS_NOT_VALID = "E-mail or password is not valid";
        /// <summary>Username is required</summary>
        public static string USER_NAME_IS_REQUIRED = "Username is required";
        /// <summary>Password is required</summary>
        public static string PASSWORD_IS_REQUIRED = "Password is required";
        /// <summary>Password confirmation is required</summary>
        public static string PASSWORD_CONFIRMATION_IS_REQUIRED = "Password confirmation is required";
        /// <summary>Passwords do not match</summary>
        public static string PASSWORD_DO_NOT_MATCH = "Passwords do not match";
        /// <summary>Username string must be at least 5 characters long</summary>
        public static string USER_NAME_MUST_BE_AT_LEAST_5_CHARACTERS_LONG = "Username string must be at least 5 characters long";
        /// <summary>Username string could be maximum 40 characters long</summary>
        public static string USER_NAME_MUST_BE_AT_MAXIMUM_40_CHARACTERS_LONG = "Username string could be maximum 40 characters long";
        /// <summary>Username should contain Latin letters, numbers and underscore symbol only</summary>
        public static string USER_NAME_MAY_ONLY_CONTAIN_LATIN_LETTERS = "Username should contain Latin letters, numbers and underscore symbol only";
        /// <summary>Please enter valid data to register</summary>
        public static string PLEASE_ENTER_VALIDE_DATA_TO_REGISTER = "Please enter valid data to register";
        /// <summary>To proceed, you have to agree on PriteZa 360 Terms of Service</summary>
        public static string PLEASE_AGREE = "To proceed, you have to agree on PriteZa 360 Terms of Service";
        /// <summary>E-mail is already in use</summary>
        public static string EMAIL_IS_ALREADY_IN_USE = "E-mail is already in use";
        /// <summary>E-mail format is incorrect</summary>
        public static string EMAIL_HAS_INVALID_FORMAT = "E-mail format is incorrect";
        /// <summary>E-mail is required</summary>
        public static string EMAIL_IS_REQUIRED = "E-mail is required";
        /// <summary>Your account has been registered successfully</summary>
        public static string YOUR_ACCOUNT_HAS_BEEN_REGISTERED_SUCCESSFULLY = "Your account has been registered successfully";
        /// <summary>To activate account please follow instructions sent on your e-mail</summary>
        public static string PLEASE_FOLLOW_INSTRUCTIONS_IN_EMAIL_WE_SEND_ON_YOUR_EMAIL_ACCOUNT_TO_ACTIVAVTE_ACCOUNT = "To activate account please follow instructions sent on your e-mail";
        /// <summary>Registration failed</summary>
        public static string CANNOT_REGISTER_USER = "Registration failed";
        /// <summary>Login failed</summary>
        public static string CANNOT_LOGIN_USER = "Login failed";
        /// <summary>Can not create user album</summary>
        public static string CANNOT_CREATE_USER_ALBUM = "Can not create user album";
        /// <summary>File was successfully uploaded to your</summary>
        public static string FILE_WAS_UPLOADED_SUCCESSFULLY_TO_YOUR = "File was successfully uploaded to your";
        /// <summary>album</summary>
        public static string ALBUM = "album";
        /// <summary>No connection to PriteZa 360 Online Service</summary>
        public static string CANNOT_CONNECT_TO_ONLINE_SERVICE = "No connection to PriteZa 360 Online Service";
        /// <summary>No connection to PriteZa Update Service</summary>
        public static string CANNOT_CONNECT_TO_UPDATE_SERVICE = "No connection to PriteZa Update Service";
        /// <summary>No connection to PriteZa License Service. Please check your internet connection.</summary>
        public static string NO_CONNECT_TO_PRITEZA_LICENSE_SERVICE = "No connection to PriteZa License Service. Please check your internet connection.";
        /// <summary>Enter valid data</summary>
        public static string ENTER_VALID_DATA = "Enter valid data";
        /// <summary>Cannot upload media item</summary>
        public static string CANNOT_UPLOAD_MEDIA_ITEM = "Cannot upload media item";
        /// <summary>Cannot upload panoramas</summary>
        public static string CANNOT_UPLOAD_PANORAMAS = "Cannot upload panoramas";
        /// <summary>Cannot upload picture</summary>
        public static string CANNOT_UPLOAD_PICTURE = "Cannot upload picture";
        /// <summary>Windows time is wrong. Please set correct time</summary>
        public static string WINDOWS_TIME_IS_WRONG = "Windows time is wrong. Please set correct time";
        /// <summary>Security error</summary>
        public static string SECURITY_ERROR = "Security error";
        /// <summary>Unexpected error</summary>
        public static string UNEXPECTED_ERROR = "Unexpected error";
        /// <summary>This panorama exists on server</summary>
        public static string PANORAMA_EXIST_ON_SERVED = "This panorama exists on server";
        /// <summary>Do you want replace panorama?</summary>
        public static string DO_YOU_WANT_REPLACE_PANORAMA = "Do you want replace panorama?";
        /// <summary>Communication error</summary>
        public static string COMMUNICANION_ERROR = "Communication error";
        /// <summary>Problem with X.509 certificate.</summary>
        public static string COMMUNICANION_ERROR_PROMLEM_WITH_SERTIFICATE = "Problem with X.509 certificate.";
        /// <summary>Probably Windows time is set wrong. Please set correct time</summary>
        public static string POSSIBLE_WINDOWS_TIME_IS_WRONG = "Probably Windows time is set wrong. Please set correct time";
        /// <summary>Panorama will be uploaded to your private album:</summary>
        public static string PANORAMA_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "Panorama will be uploaded to your private album:";
        /// <summary>Panorama will be uploaded to:</summary>
        public static string PANORAMA_WILL_BE_UPLOADED_TO = "Panorama will be uploaded to:";
        /// <summary>Who can watch this panorama?</summary>
        public static string WHO_CAN_WATCH_THIS_PANORAMA = "Who can watch this panorama?";
        /// <summary>Picture will be uploaded to your private album:</summary>
        public static string PICTURE_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "Picture will be uploaded to your private album:";
        /// <summary>Picture will be uploaded to:</summary>
        public static string PICTURE_WILL_BE_UPLOADED_TO = "Picture will be uploaded to:";
        /// <summary>Who can watch this picture?</summary>
        public static string WHO_CAN_WATCH_THIS_PICTURE = "Who can watch this picture?";
        /// <summary>Video will be uploaded to your private album:</summary>
        public static string VIDEO_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "Video will be uploaded to your private album:";
        /// <summary>Video will be uploaded to:</summary>
        public static string VIDEO_WILL_BE_UPLOADED_TO = "Video will be uploaded to:";
        /// <summary>Who can watch this video?</summary>
        public static string WHO_CAN_WATCH_THIS_VIDEO = "Who can watch this video?";
        /// <summary>PDF file will be uploaded to your private album:</summary>
        public static string PDF_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "PDF file will be uploaded to your private album:";
        /// <summary>PDF will be uploaded to:</summary>
        public static string PDF_WILL_BE_UPLOADED_TO = "PDF will be uploaded to:";
        /// <summary>Who can watch this pdf?</summary>
        public static string WHO_CAN_WATCH_THIS_PDF = "Who can watch this pdf?";
        /// <summary>Project will be uploaded to:</summary>
        public static string PROJECT_WILL_BE_UPLOADED_TO = "Project will be uploaded to:";
        /// <summary>Project will be uploaded to your private album:</summary>
        public static string PROJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "Project will be uploaded to your private album:";
        /// <summary>Who can watch this project?</summary>
        public static string WHO_CAN_WATCH_THIS_PROJECT = "Who can watch this project?";
        /// <summary>Object will be uploaded to your private album:</summary>
        public static string OBJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM = "Object will be uploaded to your private album:";
        /// <summary>Object will be uploaded to:</summary>
        public static string OBJECT_WILL_BE_UPLOADED_TO = "Object will be uploaded to:";
        /// <summary>Who can see this object?</summary>
        public static string WHO_CAN_WATCH_THIS_OBJECT = "Who can see this object?";
        /// <summary>Bathroom</summary>
        public static string BATHROOM = "Bathroom";
        /// <summary>Livingroom</summary>
        public static string LIVINGROOM = "Livingroom";
        /// <summary>Kitchen</summary>
        public static string KITCHEN = "Kitchen";
        /// <summary>Pool</summary>
        public static string POOL = "Pool";
        /// <summary>Public area</summary>
        public static string PUBLIC_AREA = "Public area";
        /// <summary>Exterior</summary>
        public static string EXTERIOR = "Exterior";
        /// <summary>Guest toilet</summary>
        public static string GUEST_TOILET = "Guest toilet";
        /// <summary>First, Last Name</summary>
        public static string FIRST_LAST_NAME = "First, Last Name";
        /// <summary>e-mail</summary>
        public static string EMAIL = "e-mail";
        /// <summary>Password</summary>
        public static string PASSWORD = "Password";
        /// <summary>Your disk space is full on Priteza 360.</summary>
        public static string YOUR_DISK_SPACE_IS_FULL_ON_PRITEZA360 = "Your disk space is full on Priteza 360.";
        /// <summary>Upload</summary>
        public static string UPLOAD = "Upload";
        /// <summary>The selected album has public privacy, and all items will be visible.</summary>
        public static string THE_SELECTED_ALBUM_IS_SET_TO_PUBLIC_AND_ALL_ITEMS_WILL_BE_VISIBLE = "The selected album has public privacy, and all items will be visible.";
        /// <summary>The privacy setting you selected will have no effect.</summary>
        public static string THE_PRIVACY_SETTING_YOU_SELECTED_WILL_HAVE_NO_EFFECT = "The privacy setting you selected will have no effect.";
        /// <summary>Maximize</summary>
        public static string MAXIMIZE = "Maximize";
        /// <summary>Restore down</summary>
        public static string RESTORE_DOWN = "Restore down";
        /// <summary>Customer ID is not registered in our database.</summary>
        public static string CUSTOMER_ID_IS_NOT_REGISTERED_IN_OUR_DATABASE = "Customer ID is not registered in our database.";
        /// <summary>You don't have available licences.</summary>
        public static string YOU_DONT_HAVE_AVAILABLE_LICENCES = "You don't have available licences.";
        /// <summary>Network dongle cannot be used for Photo Tuning activation.</summary>
        public static string NETWORK_DONGLE_CANNOT_BE_USED_FOR_PHOTO_TUNING_ACTIVATION = "Network dongle cannot be used for Photo Tuning activation.";
        /// <summary>Cannot get license. Check email in Registration Info.</summary>
        public static string CANNOT_GET_LICENSE_CHECK_EMAIL_IN_REGISTRATION_INFO = "Cannot get license. Check email in Registration Info.";
        /// <summary>Trial time has expired.</summary>
        public static string TRIAL_TIME_HAS_EXPIRED = "Trial time has expired.";
        /// <summary>Support time has expired.</summary>
        public static string SUPPORT_TIME_HAS_EXPIRED = "Support time has expired.";
        /// <summary>Amount of installation is {0}</summary>
        public static string AMOUNT_OF_INSTALLATION_IS_ZERO = "Amount of installation is {0}";
        /// <summary>Installation limit exceeded.</summary>
        public static string INSTALLATION_LIMIT_EXCEEDED = "Installation limit exceeded.";
        /// <summary>Network dongle cannot be used for Trial version.</summary>
        public static string NETWORK_DONGLE_CANNOT_BE_USED_FOR_TRIAL_VERSION = "Network dongle cannot be used for Trial version.";
        /// <summary>If you have troubles, please contact PriteZa hotline or your regional manager.</summary>
        public static string IF_YOU_HAVE_TROUBLES_PLEASE_CONTACT_PRITEZA_HOTLINE_OR_YOUR_REGIONAL_MANAGER = "If you have troubles, please contact PriteZa hotline or your regional manager.";
        /// <summary>PriteZa Smart project file</summary>
        public static string WEB_PLANNER_PROJECT = "PriteZa Smart project file";
        /// <summary>Delete Series</summary>
        public static string DELETE_SERIES = "Delete Series";
        /// <summary>Add Series</summary>
        public static string ADD_SERIES = "Add Series";
        /// <summary>Create Material</summary>
        public static string CREATE_MATERIAL = "Create Material";
        /// <summary>All data of the selected materials will be lost</summary>
        public static string ALL_DATA_OF_SELECTED_MATERIALS_WILL_BE_LOST = "All data of the selected materials will be lost";
        /// <summary>Are you sure?</summary>
        public static string ARE_YOU_SURE = "Are you sure?";
        /// <summary>New Series</summary>
        public static string NEW_SERIES = "New Series";
        /// <summary>Reset all parameters</summary>
        public static string RESET_ALL_PARAMETERS = "Reset all parameters";
        /// <summary>Reset all except maps</summary>
        public static string RESET_ALL_EXCEPT_MAPS = "Reset all except maps";
        /// <summary>No reset</summary>
        public static string NO_RESET = "No reset";
        /// <summary>Today</summary>
        public static string TODAY = "Today";
        /// <summary>Yesterday</summary>
        public static string YESTERDAY = "Yesterday";
        /// <summary>Last week</summary>
        public static string LAST_WEEK = "Last week";
        /// <summary>Last month</summary>
        public static string LAST_MONTH = "Last month";
        /// <summary>Earlier this Month</summary>
        public static string EARLIER_THIS_MONTH = "Earlier this Month";
        /// <summary>Older</summary>
        public static string OLDER = "Older";
        /// <summary>Download</summary>
        public static string DOWNLOAD = "Download";
        /// <summary>Download in background</summary>
        public static string DOWNLOAD_IN_BACKROUND = "Download in background";
        /// <summary>Installed</summary>
        public static string INSTALLED = "Installed";
        /// <summary>Install all</summary>
        public static string INSTALL_ALL = "Install all";
        /// <summary>Update all</summary>
        public static string UPDATE_ALL = "Update all";
        /// <summary>Updating ...</summary>
        public static string UPDATING = "Updating ...";
        /// <summary>Updates</summary>
        public static string UPDATES = "Updates";
        /// <summary>New databases</summary>
        public static string NEW_DATABASES = "New databases";
        /// <summary>Updates</summary>
        public static string UPDATES_WITH_SPECIAL_ENDS = "Updates";
        /// <summary>New Update</summary>
        public static string NEW_UPDATE = "New Update";
        /// <summary>New update available</summary>
        public static string NEW_UPDATE_AVAILABLE = "New update available";
        /// <summary>Learn with PriteZa</summary>
        public static string LEARN_WITH_PRITEZA = "Learn with PriteZa";
        /// <summary>Messages</summary>
        public static string MESSAGES = "Messages";
        /// <summary>Support</summary>
        public static string SUPPORT = "Support";
        /// <summary>No Connection</summary>
        public static string NO_CONNECTION = "No Connection";
        /// <summary>Connecting</summary>
        public static string CONNECTING = "Connecting";
        /// <summary>Connecting to update server</summary>
        public static string CONNECTING_TO_UPDATE_SERVER = "Connecting to update server";
        /// <summary>Please check your internet connection.</summary>
        public static string PLEASE_CHECK_YOUR_INTERNET_CONNECTION = "Please check your internet connection.";
        /// <summary>Download and install updates automatically</summary>
        public static string DOWNLOAD_AND_INSTALL_UPDATES_AUTOMATICALLY = "Download and install updates automatically";
        /// <summary>Install updates manually</summary>
        public static string INSTALL_UPDATES_MANUALLY = "Install updates manually";
        /// <summary>Every hour</summary>
        public static string EVERY_HOUR = "Every hour";
        /// <summary>Every program start</summary>
        public static string EVERY_PROGRAM_START = "Every program start";
        /// <summary>Every day</summary>
        public static string EVERY_DAY = "Every day";
        /// <summary>Every</summary>
        public static string EVERY = "Every";
        /// <summary>Sunday</summary>
        public static string SUNDAY = "Sunday";
        /// <summary>Monday</summary>
        public static string MONDAY = "Monday";
        /// <summary>Tuesday</summary>
        public static string TUESDAY = "Tuesday";
        /// <summary>Wednesday</summary>
        public static string WEDNESDAY = "Wednesday";
        /// <summary>Thursday</summary>
        public static string THURSDAY = "Thursday";
        /// <summary>Friday</summary>
        public static string FRIDAY = "Friday";
        /// <summary>Saturday</summary>
        public static string SATURDAY = "Saturday";
        /// <summary>Waiting for download of tile maps</summary>
        public static string WAITING_FOR_DOWNLOAD_TILE_MAPS = "Waiting for download of tile maps";
        /// <summary>Restart is required</summary>
        public static string RESTART_IS_REQUIRED = "Restart is required";
        /// <summary>Download stopped</summary>
        public static string DOWNLOAD_STOPPED = "Download stopped";
        /// <summary>All data of the selected database will be lost</summary>
        public static string ALL_DATA_OF_SELECTED_DATABASE_WILL_BE_LOST = "All data of the selected database will be lost";
        /// <summary>File is corrupted</summary>
        public static string FILE_IS_CORRUPTED = "File is corrupted";
        /// <summary>Not enough disk space</summary>
        public static string NOT_ENOUGH_DISK_SPACE = "Not enough disk space";
        /// <summary>Stop all downloads</summary>
        public static string STOP_ALL_DOWNLOADS = "Stop all downloads";
        /// <summary>Run all downloads</summary>
        public static string RUN_ALL_DOWNLOADS = "Run all downloads";
        /// <summary>According to your registration info this database is not accessible.</summary>
        public static string ACCORDING_TO_YOUR_REGISTRATION_INFO_THIS_DATABASE_IS_NOT_ACCESSIBLE = "According to your registration info this database is not accessible.";
        /// <summary>Database is up to date.</summary>
        public static string DATABASE_IS_UP_TO_DATE = "Database is up to date.";
        /// <summary>The database is not up-to-date.</summary>
        public static string DATABASE_IS_NOT_UPDATED = "The database is not up-to-date.";
        /// <summary>Your version of database is newer than on server.</summary>
        public static string YOUR_VERSION_OF_DATABASE_IS_NEWER_THAN_ON_SERVER = "Your version of database is newer than on server.";
        /// <summary>Connect to server</summary>
        public static string CONNECT_TO_SERVER = "Connect to server";
        /// <summary>Priteza installation doesn't exist on server database</summary>
        public static string PRITEZA_INSTALLATION_DOESNT_EXIST_ON_SERVER_DATABASE = "Priteza installation doesn't exist on server database";
        /// <summary>Customer doesn't exist in database.</summary>
        public static string CUSTOMER_DOESNT_EXIST_IN_DATABASE = "Customer doesn't exist in database.";
        /// <summary>Support date is expired</summary>
        public static string SUPPORT_DATE_IS_EXPIRED = "Support date is expired";
        /// <summary>Authentication failed </summary>
        public static string AUTHENTICATION_FAILED = "Authentication failed ";
        /// <summary>Dear Sir or Madam</summary>
        public static string DEAR_SIR_OR_MADAM = "Dear Sir or Madam";
        /// <summary>Please send me the download link of </summary>
        public static string PLEASE_SEND_ME_THE_DOWNLOAD_LINK_OF = "Please send me the download link of ";
        /// <summary> database for PriteZa Premium. \n</summary>
        public static string DATABSE_FOR_PRITEZA = " database for PriteZa Premium. \n";
        /// <summary>Thank you very much! \n</summary>
        public static string THAN_YOU_VERY_MUCH = "Thank you very much! \n";
        /// <summary>Priteza database request</summary>
        public static string PRITEZA_DATABASE_REQUEST = "Priteza database request";
        /// <summary>Please check items to download.</summary>
        public static string PLEASE_CHECK_ITEMS_TO_DOWNLOAD = "Please check items to download.";
        /// <summary>Internet update already run!</summary>
        public static string INTERNET_UPDATE_ALREADY_RUNNED = "Internet update already run!";
        /// <summary>Updated</summary>
        public static string UPDATED = "Updated";
        /// <summary>Manufacturer ID</summary>
        public static string MANUFACTURER_ID = "Manufacturer ID";
        /// <summary>Version</summary>
        public static string VERSION = "Version";
        /// <summary>Objects</summary>
        public static string OBJECTS = "Objects";
        /// <summary>Series</summary>
        public static string SERIES = "Series";
        /// <summary>Support valid till</summary>
        public static string SUPPORT_DATE_TILL = "Support valid till";
        /// <summary>Authentication for internet update failed.</summary>
        public static string AUTHENTICATION_FOR_INTERNET_UPDATE_FAILED = "Authentication for internet update failed.";
        /// <summary>Please check your registration information of PriteZa Premium.</summary>
        public static string PLEASE_CHECK_YOUR_REGISTRATION_INFORMATION_OF_PRITEZA_PREMIUM = "Please check your registration information of PriteZa Premium.";
        /// <summary>Your customer ID and a valid support contract are required to use this service.</summary>
        public static string YOUR_CUSTOMER_ID_AND_A_VALID_SUPPORT_CONTRACT_ARE_REQUIRED_TO_USE_THIS_SERVICE = "Your customer ID and a valid support contract are required to use this service.";
        /// <summary>For further information please contact PriteZa support.</summary>
        public static string FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE = "For further information please contact PriteZa support at: support@company.example";
        /// <summary>PriteZa 360 account doesn't exist.</summary>
        public static string PRITEZA_360_ACCOUNT_DOESNT_EXIST = "PriteZa 360 account doesn't exist.";
        /// <summary>PriteZa 360 account doesn't have permission.</summary>
        public static string PRITEZA_360_ACCOUNT_DOESNT_HAVE_PERMISSION = "PriteZa 360 account doesn't have permission.";
        /// <summary>Own tile brand has already registered for this customer.</summary>
        public static string OWN_TILE_BRAND_HAS_ALREADY_REGISTERED_FOR_THIS_CUSTOMER = "Own tile brand has already registered for this customer.";
        /// <summary>Exceeded limits of creating own databases. </summary>
        public static string EXCEEDED_LIMITS_OF_CREATING_OWN_DATABASES = "Exceeded limits of creating own databases. ";
        /// <summary>Tile brand with the same name exists.</summary>
        public static string TILE_BRAND_WITH_THE_SAME_NAME_EXISTS = "Tile brand with the same name exists.";
        /// <summary>Tile brand with the same foldr name exists.</summary>
        public static string TILE_BRAND_WITH_THE_SAME_FOLDER_NAME_EXISTS = "Tile brand with the same foldr name exists.";
        /// <summary>Auto Update</summary>
        public static string AUTO_UPDATE = "Auto Update";
        /// <summary>Start Download Immediately</summary>
        public static string START_DOWNLOAD_IMMEDIATLY = "Start Download Immediately";
        /// <summary>Stop Download</summary>
        public static string STOP_DOWNLOAD = "Stop Download";
        /// <summary>Remove task</summary>
        public static string REMOVE_TASK = "Remove task";
        /// <summary>Clear tasks list</summary>
        public static string CLEAR_TASKS_LIST = "Clear tasks list";
        /// <summary>Refresh</summary>
        public static string REFRESH = "Refresh";
        /// <summary>Sort by Name</summary>
        public static string SORT_BY_NAME = "Sort by Name";
        /// <summary>Sort by Date</summary>
        public static string SORT_BY_DATE = "Sort by Date";
        /// <summary>Settings</summary>
        public static string SETTINGS = "Settings";
        /// <summary>Visit Website</summary>
        public static string VISIT_WEBSITE = "Visit Website";
        /// <summary>Website</summary>
        public static string WEBSITE = "Website";
        /// <summary>Show in Browser</summary>
        public static string SHOW_IN_BROWSER = "Show in Browser";
        /// <summary>Do you want to install</summary>
        public static string DO_YOU_WANT_TO_INSTALL = "Do you want to install";
        /// <summary>now</summary>
        public static string NOW = "now";
        /// <summary>Uninstall database</summary>
        public static string UNINSTALL_DATABASE = "Uninstall database";
        /// <summary>Filter by type:</summary>
        public static string FILTER_BY_TYPE = "Filter by type:";
        /// <summary>PriteZa Live module is required to enable VR features</summary>
        public static string PRITEZA_LIVE_IS_REQUIRED = "PriteZa Live module is required to enable VR features";
        /// <summary>By selecting Fast update mode you agree that downloaded/updated tiles data will be usable only with stable internet connection.</summary>
        public static string BY_SELECTING_FAST_UPDATE_MODE_YOU_AGREE_THAT_DOWNLOADED_UPDATED_TILES_DATA_WILL_BE_USABLE_ONLY_WITH_STABLE_INTERNET_CONNECTION = "By selecting Fast update mode you agree that downloaded/updated tiles data will be usable only with stable internet connection.";
        /// <summary>Server updates.</summary>
        public static string PRITEZA_SERVER_UPDATES = "Server updates.";
        /// <summary>Portal user is not confirmed!</summary>
        public static string PORTAL_USER_IS_NOT_CONFIRMED = "Portal user is not confirmed!";
        /// <summary>Please check email.</summary>
        public static string PLEASE_CHECK_EMAIL = "Please check email.";
        /// <summary>Portal User has not all required Information. </summary>
        public static string PORTAL_USER_HAS_NOT_ALL_REQUIRED_INFORMATION = "Portal User has not all required Information. ";
        /// <summary>Please fill following fields: </summary>
        public static string PLEASE_FILL_FOLLOWING_FIELDS = "Please fill following fields: ";
        /// <summary>
        /// - Company
        /// - Address
        /// - City
        /// - Country
        /// - PhoneNumber
        /// - ZipCode</summary>
        public static string DEMO_VERSION_REQUIRED_FIELDS = "\n - Company\n - Address\n - City\n - Country\n - PhoneNumber\n - ZipCode";
        /// <summary>Maximum limit of installations is reached for the user</summary>
        public static string MAXIMUM_USE_LIMIT_PORTAL_USER_FOR_INSTALLATIONS = "Maximum limit of installations is reached for the user";
        /// <summary>Limit Max Installation for Contract.</summary>
        public static string LIMIT_MAX_INSTALLATION_FOR_CONTRACT = "Limit Max Installation for Contract.";
        /// <summary>Portal User was logged from another installation.</summary>
        public static string PORTAL_USER_WAS_LOGGED_FROM_ANOTHER_INSTALLATION = "Portal User was logged from another installation.";
        /// <summary>Trial period has expired.</summary>
        public static string TRIAL_PERIOD_EXPIRED = "Trial period has expired.";
        /// <summary>Your account has been blocked, please contact us</summary>
        public static string YOUR_ACCOUNT_HAS_BEEN_BLOCKED = "Your account has been blocked, please contact us";
        /// <summary>Customer does not exist in the database.</summary>
        public static string CUSTOMER_DOES_NOT_EXIST_IN_DATABASE = "Customer does not exist in the database.";
        /// <summary>This version of program is not supported.</summary>
        public static string THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED = "This version of program is not supported.";
        /// <summary>Do you want to download the new update ?</summary>
        public static string DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE = "Do you want to download the new update ?";
        /// <summary>Cannot upload project items to server</summary>
        public static string CANNOT_UPLOAD_PROJECT_ITEMS_TO_SERVER = "Cannot upload project items to server";
        /// <summary>Project items have been successfully uploaded</summary>
        public static string UPLOAD_PROJECT_ITEMS_SUCCESSFUL = "Project items have been successfully uploaded";
        /// <summary>Welcome to PriteZa Premium</summary>
        public static string WELCOME_TO_PRITEZA_PREMIUM_PROGRAM = "Welcome to PriteZa Premium";
        /// <summary>PriteZa360 account is required.</summary>
        public static string TO_START_PRITEZA_PREMIUM_WE_REQUIRE_REGISTERED_PRITEZA360_ACCOUNT = "PriteZa360 account is required.";
        /// <summary>Please provide your credentials and press 'Log in'</summary>
        public static string PLEASE_PROVIDE_YOUR_CREDENTIALS_AND_PRESS_LOG_IN = "Please provide your credentials and press 'Log in'";
        /// <summary>I forgot my password</summary>
        public static string I_FORGOT_MY_PASSWORD = "I forgot my password";
        /// <summary>Caps Lock is on</summary>
        public static string CAPS_LOCK_IS_ON = "Caps Lock is on";
        /// <summary>Log in</summary>
        public static string LOG_IN = "Log in";
        /// <summary>Create new account</summary>
        public static string CREATE_NEW_ACCOUNT = "Create new account";
        /// <summary>Buy</summary>
        public static string BUY = "Buy";
        /// <summary>Purchase a license of PriteZa Premium or contact us at:</summary>
        public static string PURCHASE_A_LICENSE_OF_PRITEZA_PREMIUM_OR_CONTACT_US_AT = "Purchase a license of PriteZa Premium or contact us at:";
        /// <summary>Try</summary>
        public static string TRY = "Try";
        /// <summary>Days</summary>
        public static string DAYS = "Days";
        /// <summary>days left</summary>
        public static string DAYS_LEFT = "days left";
        /// <summary>Continue evaluation of PriteZa Premium. </summary>
        public static string CONTINUE_EVALUATION_OF_PRITEZA_PREMIUM = "Continue evaluation of PriteZa Premium. ";
        /// <summary>Your free trial period will be over in</summary>
        public static string YOUR_FREE_TRIAL_PERIOD_WILL_BE_OVER_IN = "Your free trial period will be over in";
        /// <summary>Proxy Settings</summary>
        public static string PROXY_SETTINGS = "Proxy Settings";
        /// <summary>e-mail</summary>
        public static string USER_EMAIL_WATERMARK = "e-mail";
        /// <summary>Password</summary>
        public static string USER_PASSWORD_WATERMARK = "Password";
        /// <summary>License limit exceeded. </summary>
        public static string LICENSE_LIMIT_EXEEDED = "License limit exceeded. ";
        /// <summary>Please contact your system administrator or call PriteZa hotline. </summary>
        public static string PLEASE_CONTACT_ADMINISTRATOR_OR_PRITEZA_SUPPORT = "Please contact your system administrator or call PriteZa hotline support@company.example. ";
        /// <summary>Importing Project Template</summary>
        public static string IMPORTING_PROJECT_TEMPLATE = "Importing Project Template";
        /// <summary>Project UID</summary>
        public static string UID = "Project UID";
        /// <summary>Project ID</summary>
        public static string PROJECTID = "Project ID";
        /// <summary>Customer</summary>
        public static string CUSTOMER = "Customer";
        /// <summary>Room type</summary>
        public static string ROOMTYPE = "Room type";
        /// <summary>Room type reference</summary>
        public static string ROOMTYPE_REF = "Room type reference";
        /// <summary>Room ID</summary>
        public static string ROOM_ID = "Room ID";
        /// <summary>Author</summary>
        public static string AUTHOR = "Author";
        /// <summary>Style</summary>
        public static string STYLE = "Style";
        /// <summary>Tile articles</summary>
        public static string TILE_ARTICLES = "Tile articles";
        /// <summary>Sanitary articles</summary>
        public static string SANI_ARTICLES = "Sanitary articles";
        /// <summary>Material articles</summary>
        public static string MATERIAL_ARTICLES = "Material articles";
        /// <summary>Do you want to cancel operation?</summary>
        public static string DO_YOU_WANT_CANCEL_OPERATION = "Do you want to cancel operation?";
        /// <summary>Upload project design items</summary>
        public static string UPLOAD_PROJECT_DESIGN_ITEMS = "Upload project design items";
        /// <summary>Do you want to quit the program?</summary>
        public static string DO_YOU_WANT_TO_QUIT_THE_PROGRAM = "Do you want to quit the program?";
        /// <summary>Surface</summary>
        public static string TILE_FILTER_SURFACE = "Surface";
        /// <summary>Format</summary>
        public static string TILE_FILTER_FORMAT = "Format";
        /// <summary>Color</summary>
        public static string TILE_FILTER_COLOR = "Color";
        /// <summary>Destination</summary>
        public static string TILE_FILTER_DESTINATION = "Destination";
        /// <summary>Usage area</summary>
        public static string TILE_FILTER_USAGE_AREA = "Usage area";
        /// <summary>Style</summary>
        public static string TILE_FILTER_STYLE = "Style";
        /// <summary>Material</summary>
        public static string TILE_FILTER_MATERIAL = "Material";
        /// <summary>Quality</summary>
        public static string TILE_FILTER_QUALITY = "Quality";
        /// <summary>Type</summary>
        public static string TILE_FILTER_TYPE = "Type";
        /// <summary>Thickness</summary>
        public static string TILE_FILTER_THICKNESS = "Thickness";
        /// <summary>Subcategory</summary>
        public static string SANI_FILTER_SUBCATEGORY = "Subcategory";
        /// <summary>Category</summary>
        public static string SANI_FILTER_CATEGORY = "Category";
        /// <summary>Light</summary>
        public static string DEFAULT_THEME_NAME = "Light";
        /// <summary>Dark</summary>
        public static string DARK_THEME_NAME = "Dark";
        /// <summary>Gray</summary>
        public static string GRAY_THEME_NAME = "Gray";
        /// <summary>1 week</summary>
        public static string ONE_WEEK = "1 week";
        /// <summary>2 weeks</summary>
        public static string TWO_WEEKS = "2 weeks";
        /// <summary>3 weeks</summary>
        public static string THREE_WEEKS = "3 weeks";
        /// <summary>4 weeks</summary>
        public static string FOUR_WEEKS = "4 weeks";
        /// <summary>New project</summary>
        public static string NEW_PROJECT = "New project";
        /// <summary>Save project</summary>
        public static string SAVE_PROJECT = "Save project";
        /// <summary>Open project</summary>
        public static string OPEN_PROJECT = "Open project";
        /// <summary>Undo</summary>
        public static string UNDO = "Undo";
        /// <summary>Redo</summary>
        public static string REDO = "Redo";
        /// <summary>Priteza Message Center</summary>
        public static string MESSAGE_CENTER = "Priteza Message Center";
        /// <summary>Priteza 360 Online Service</summary>
        public static string PriteZa360 = "Priteza 360 Online Service";
        /// <summary>Brivalia 360 Online Service</summary>
        public static string BRABERIA_PriteZa360 = "Brivalia 360 Online Service";
        /// <summary>Pelvabex 360 Online Service</summary>
        public static string PELVABEX_PriteZa360 = "Pelvabex 360 Online Service";
        /// <summary>Your Brivalia 360 account</summary>
        public static string YOUR_BRABERIA_PriteZa360_ACCOUNT = "Your Brivalia 360 account";
        /// <summary>Your Pelvabex 360 account</summary>
        public static string YOUR_PELVABEX_PriteZa360_ACCOUNT = "Your Pelvabex 360 account";
        /// <summary>Brivalia 360 Publishing</summary>
        public static string BRABERIA_PriteZa360_PUBLISHING = "Brivalia 360 Publishing";
        /// <summary>Pelvabex 360 Publishing</summary>
        public static string PELVABEX_PriteZa360_PUBLISHING = "Pelvabex 360 Publishing";
        /// <summary>Brivalia 360 Browser</summary>
        public static string BRABERIA_PriteZa360_BROWSER = "Brivalia 360 Browser";
        /// <summary>Pelvabex 360 Browser</summary>
        public static string PELVABEX_PriteZa360_BROWSER = "Pelvabex 360 Browser";
        /// <summary>Brivalia 360</summary>
        public static string BRABERIA_360 = "Brivalia 360";
        /// <summary>Pelvabex 360</summary>
        public static string PELVABEX_360 = "Pelvabex 360";
        /// <summary>Updates Manager</summary>
        public static string UPDATES_MANAGER = "Updates Manager";
        /// <summary>Project variations</summary>
        public static string PROJECT_VARIATIONS = "Project variations";
        /// <summary>Run ViMotion</summary>
        public static string RUN_VIMOTION = "Run ViMotion";
        /// <summary>Item(s) was/were successfully added to the database</summary>
        public static string ITEM_WAS_SUCCESSFULLY_ADDED = "Item(s) was/were successfully added to the database";
        /// <summary>Could not save to the database</summary>
        public static string ITEM_WAS_NOT_SUCCESSFULLY_ADDED = "Could not save to the database";
        /// <summary>Enter search text / PIN</summary>
        public static string ENTER_PIN_OR_SEARCH_TEXT_WATERMARK = "Enter search text / PIN";
        /// <summary>Uploading the project's AR data is completed.</summary>
        public static string UPLOADING_PROJECT_AR_DATA_FINISHED = "Uploading the project's AR data is completed.";
        /// <summary>Uploading the project's AR data to PriteZa 360.</summary>
        public static string UPLOADING_PROJECT_AR_DATA_TO_PRITEZA360 = "Uploading the project's AR data to PriteZa 360.";
        /// <summary>Uploading the project's AR data to Brivalia 360.</summary>
        public static string UPLOADING_PROJECT_AR_DATA_TO_BRIVALIA360 = "Uploading the project's AR data to Brivalia 360.";
        /// <summary>Uploading the project's AR data to Pelvabex 360.</summary>
        public static string UPLOADING_PROJECT_AR_DATA_TO_PELVABEX360 = "Uploading the project's AR data to Pelvabex 360.";
        /// <summary>The maximum number of media objects has been reached</summary>
        public static string LIMIT_MAX_SHARED_ELEMENTS = "The maximum number of media objects has been reached";
        /// <summary>Uploading the panorama to PriteZa 360.</summary>
        public static string UPLOADING_PANORAMA_TO_PRITEZA360 = "Uploading the panorama to PriteZa 360.";
        /// <summary>Generate panorama</summary>
        public static string GENERATE_PANORAMA = "Generate panorama";
        /// <summary>The current version does not support uploading items of this type</summary>
        public static string CURRENT_VERSION_DOESNT_SUPPORT_UPLOADING_ITEMS_OF_THIS_TYPE = "The current version does not support uploading items of this type";
        /// <summary>Access to PriteZa Cloud Services is restricted. Please contact PriteZa support.</summary>
        public static string ACCESS_TO_PRITEZA_CLOUD_SERVICES_IS_RESTRICTED = "Access to PriteZa Cloud Services is restricted. Please contact PriteZa support.";
        /// <summary>PriteZa Cloud Services are currently blocked. </summary>
        public static string PRITEZA_CLOUD_SERVICES_ARE_CURRENTLY_BLOCKED = "PriteZa Cloud Services are currently blocked. ";
        /// <summary>Please update PriteZa to the latest version to use this feature.</summary>
        public static string PLEASE_UPDATE_PRITEZA_TO_THE_LATEST_VERSION_TO_USE_THIS_FEATURE = "Please update PriteZa to the latest version to use this feature.";
        /// <summary>----ALL----</summary>
        public static string ALL_TYPES = "----ALL----";
        /// <summary>Order number</summary>
        public static string ORDER_NUMBER_NAME = "Order number";
        /// <summary>Wrong password</summary>
        public static string WRONG_PASSWORD = "Wrong password";
        /// <summary>Change of existing customer not allowed</summary>
        public static string CHANGE_OF_EXISTING_CUSTOMER_NOT_ALLOWED = "Change of existing customer not allowed";
        /// <summary>Can not edit document</summary>
        public static string CAN_NOT_EDIT_DOCUMENT = "Can not edit document";
        /// <summary>Can not create new document</summary>
        public static string CAN_NOT_CREATE_NEW_DOCUMENT = "Can not create new document";
        /// <summary>Please, select a Client first</summary>
        public static string PLEASE_SELECT_A_NEW_CUSTOMER_FIRST = "Please, select a Client first";
        /// <summary>Do you want to finalize document?</summary>
        public static string DO_YOU_WANT_TO_FINALIZE_DOCUMENT = "Do you want to finalize document?";
        /// <summary>Can not finalize document</summary>
        public static string CAN_NOT_FINALIZE_DOCUMENT = "Can not finalize document";
        /// <summary>Document is finalized</summary>
        public static string DOCUMENT_IS_FINALIZED = "Document is finalized";
        /// <summary>Forward</summary>
        public static string FORWARD = "Forward";
        /// <summary>Back</summary>
        public static string BACK = "Back";
        /// <summary>Home</summary>
        public static string HOME = "Home";
        /// <summary>QR basket</summary>
        public static string QR_BASKET = "QR basket";
        #endregion Properties

        #region Instance

        private static readonly ControlsStrings m_instance = new ControlsStrings();
        /// <summary>The program is up-to-date</summary>
        public static string Program_Is_Up_To_Date = "The program is up-to-date";
        /// <summary>Scan this QR code in [PriteZa Basket App] to import data</summary>
        public static string SCAN_THIS_QR_CODE_TO_IMPORT_DATA = "Scan this QR code in [PriteZa Basket App] to import data";
        /// <summary>Update basket</summary>
        public static string UPDATE_BASKET = "Update basket";
        /// <summary>Reset connection</summary>
        public static string RESET_CONNECTION = "Reset connection";
        /// <summary>Please, contact technical support.</summary>
        public static object PLEASE_CONTACT_TECHNICAL_SUPPORT = "Please, contact technical support.";
        /// <summary>Download databases</summary>
        public static string DOWNLOAD_DATABASES = "Download databases";
        /// <summary>Your project is empty. Please create a room first.</summary>
        public static string YOUR_PROJECT_IS_EMPTY = "Your project is empty. Please create a room first.";
        /// <summary>You need to save your project first. Save it now?</summary>
        public static string YOU_NEED_TO_SAVE_YOUR_PROJECT_FIRST_SAVE_IT_NOW = "You need to save your project first. Save it now?";
        /// <summary>PriteZa Live Module is required</summary>
        public static string PRITEZA_LIVE_MODULE_IS_REQUIRED = "PriteZa Live Module is required";
        /// <summary>Click to activate</summary>
        public static string CLICK_TO_ACTIVATE = "Click to activate";
        /// <summary>Set root folder</summary>
        public static string SET_ROOT_FOLDER = "Set root folder";
        /// <summary>Open Folder</summary>
        public static string OPEN_FOLDER = "Open Folder";
        /// <summary>Share</summary>
        public static string SHARE = "Share";
        /// <summary>Save As</summary>
        public static string SAVE_AS = "Save As";
        /// <summary>Publish to YouTube</summary>
        public static string PUBLISH_TO_YOUTUBE = "Publish to YouTube";
        /// <summary>Send by E-Mail</summary>
        public static string SEND_BY_EMAIL = "Send by E-Mail";
        /// <summary>Add Watermark</summary>
        public static string ADD_WATERMARK = "Add Watermark";
        /// <summary>Print Picture</summary>
        public static string PRINT_PICTURE = "Print Picture";
        /// <summary>Everyone (Visible in Gallery)</summary>
        public static string EVERYONE_VISIBLE_IN_GALLERY = "Everyone (Visible in Gallery)";
        /// <summary>Everyone</summary>
        public static string EVERYONE = "Everyone";
        /// <summary>People with Password</summary>
        public static string PEOPLE_WITH_PASSWORD = "People with Password";
        /// <summary>People with available link/QR/PIN</summary>
        public static string PEOPLE_WITH_AVAILABLE_LINK = "People with available link/QR/PIN";
        /// <summary>Only me</summary>
        public static string ONLY_ME = "Only me";
        /// <summary>Please enter password for selected privacy</summary>
        public static string PLEASE_ENTER_PASSWORD = "Please enter password for selected privacy";
        /// <summary>Show more</summary>
        public static string SHOW_MORE = "Show more";
        /// <summary>Show less</summary>
        public static string SHOW_LESS = "Show less";
        /// <summary>Newly added</summary>
        public static string NEWLY_ADDED = "Newly added";
        /// <summary>General Information</summary>
        public static string GENERAL_INFORMATION = "General Information";
        /// <summary>Brand official website</summary>
        public static string BRAND_OFFICIAL_WEBSITE = "Brand official website";
        /// <summary>Extended Info</summary>
        public static string EXTENDED_INFO = "Extended Info";
        /// <summary>The software update includes new features as well as security, stability and reliability fixes.</summary>
        public static string THE_SOFTWARE_UPDATE_INCLUDES_NEW_FEATURES_AS_WELL_AS_SECURITY_STABILITY_AND_RELIABILITY_FIXES = "The software update includes new features as well as security, stability and reliability fixes.";
        /// <summary>New features</summary>
        public static string NEW_FEATURES = "new features";
        /// <summary>Fixes</summary>
        public static string FIXES = "fixes";
        /// <summary>Release Notes</summary>
        public static string REALESE_NOTES = "Release Notes";
        /// <summary>January application update</summary>
        public static string JANUARY_APPLICATION_UPDATE = "January application update";
        /// <summary>February application update</summary>
        public static string FEBRUARY_APPLICATION_UPDATE = "February application update";
        /// <summary>March application update</summary>
        public static string MARCH_APPLICATION_UPDATE = "March application update";
        /// <summary>April application update</summary>
        public static string APRIL_APPLICATION_UPDATE = "April application update";
        /// <summary>May application update</summary>
        public static string MAY_APPLICATION_UPDATE = "May application update";
        /// <summary>June application update</summary>
        public static string JUNE_APPLICATION_UPDATE = "June application update";
        /// <summary>July application update</summary>
        public static string JULY_APPLICATION_UPDATE = "July application update";
        /// <summary>August application update</summary>
        public static string AUGUST_APPLICATION_UPDATE = "August application update";
        /// <summary>September application update</summary>
        public static string SEPTEMBER_APPLICATION_UPDATE = "September application update";
        /// <summary>October application update</summary>
        public static string OCTOBER_APPLICATION_UPDATE = "October application update";
        /// <summary>November application update</summary>
        public static string NOVEMBER_APPLICATION_UPDATE = "November application update";
        /// <summary>December application update</summary>
        public static string DECEMBER_APPLICATION_UPDATE = "December application update";
        /// <summary>Incorrect basket name</summary>
        public static string INCORRECT_BASKET_NAME = "Incorrect basket name";
        /// <summary>The project will be opened incorrectly if the required databases are not installed.</summary>
        public static string THE_PROJECT_WILL_BE_OPENED_INCORRECTLY_IF_THE_REQUIRED_DATABASES_ARE_NOT_INSTALLED = "The project will be opened incorrectly if the required databases are not installed.";
        /// <summary>PriteZa 360 Terms of Service</summary>
        public static string PRITEZA360_TERMS_OF_SERVISE = "PriteZa 360 Terms of Service";
        /// <summary>Preferences</summary>
        public static string PREFERENCES = "Preferences";
        /// <summary>PriteZa 360</summary>
        public static string PriteZa_360 = "PriteZa 360";
        /// <summary>Solutions</summary>
        public static string SOLUTIONS = "Solutions";
        /// <summary>Do you want to export current settings before deleting all?</summary>
        public static string DO_YOU_WANT_TO_EXPORT_BEFOR_DELETIND = "Do you want to export current settings before deleting all?";
        /// <summary>Mark as Unread</summary>
        public static string MARK_AS_UNREAD = "Mark as Unread";
        /// <summary>Mark as Read</summary>
        public static string MARK_AS_READ = "Mark as Read";
        /// <summary>Show deleted items</summary>
        public static string SHOW_DELETED_ITEMS = "Show deleted items";
        /// <summary>More info</summary>
        public static string MORE_INFO = "More info";
        /// <summary>Selected room</summary>
        public static string SELECTED_ROOM = "Selected room";
        /// <summary>Start Ultimate</summary>
        public static string START_ULTIMATE = "Start Ultimate";
        /// <summary>Ultimate</summary>
        public static string ULTIMATE = "Ultimate";
        /// <summary>Disable in Ultimate</summary>
        public static string DISABLE_IN_ULTIMATE = "Disable in Ultimate";
        /// <summary>Enable in Ultimate</summary>
        public static string ENABLE_IN_ULTIMATE = "Enable in Ultimate";
        /// <summary>Current project</summary>
        public static string CURRENT_PROJECT = "Current project";
        /// <summary>Large 1</summary>
        public static string LARGE_1 = "Large 1";
        /// <summary>Large 2</summary>
        public static string LARGE_2 = "Large 2";
        /// <summary>Large 3</summary>
        public static string LARGE_3 = "Large 3";
        /// <summary>Medium 1</summary>
        public static string MEDIUM_1 = "Medium 1";
        /// <summary>Medium 2</summary>
        public static string MEDIUM_2 = "Medium 2";
        /// <summary>Medium 3</summary>
        public static string MEDIUM_3 = "Medium 3";
        /// <summary>Small 1</summary>
        public static string SMALL_1 = "Small 1";
        /// <summary>Small 2</summary>
        public static string SMALL_2 = "Small 2";
        /// <summary>Navigation Panel</summary>
        public static string NAVIGATION_PANEL = "Navigation Panel";
        /// <summary>Dock to right</summary>
        public static string DOCK_TO_RIGHT = "Dock to right";
        /// <summary>Dock to left</summary>
        public static string DOCK_TO_LEFT = "Dock to left";
        /// <summary>Assign mode</summary>
        public static string ASSIGN_MODE = "Assign mode";
        /// <summary>ViMotion has a new version. Would you like to install the update?</summary>
        public static string PRITEZA_VIMOTION_VIEWER_HAS_NEW_VERSION = "ViMotion has a new version. Would you like to install the update?";
        /// <summary>Prepare a scene for ViMotion</summary>
        public static string PREPARE_SCENE_FOR_PRITEZA_VIMOTION = "Prepare a scene for ViMotion";
        /// <summary>Import settings</summary>
        public static string IMPORT_SETTINGS = "Import settings";
        /// <summary>Export settings</summary>
        public static string EXPORT_SETTINGS = "Export settings";
        /// <summary>Reset settings</summary>
        public static string RESET_SETTINGS = "Reset settings";

        public static string SKETCHUP_FORMAT_NOT_SUPPORTED_USE_INSTED_COLLADA = "The SketchUp (.skp) format is currently not supported. Please use the COLLADA (.dae) format instead.";

        // The preferences' unit, quality, material and hardware choices (PreferencesForm.Initialization)
        public static string Centimeter = "Centimeter";
        public static string Millimeter = "Millimeter";
        public static string cbResolutionRatioBad = "Fast";
        public static string cbResolutionRatioGood = "Good";
        public static string cbAntAliasLow = "Low";
        public static string cbAntAliasMedium = "Medium";
        public static string cbAntAliasHigh = "High";
        public static string cbAntAliasUltraHigh = "Ultra high";
        public static string sMaterial = "Standard material";
        public static string pvsMaterial = "PVS material";
        public static string MFCMaterial = "MFC material";
        public static string wbMaterial = "WB material";
        public static string CPUOnly = "CPU only";
        public static string GPUOnly = "GPU only";
        public static string BalancedCPUGPU = "Balanced CPU and GPU";

        #endregion Instance
    }
}
#pragma warning restore 1591
