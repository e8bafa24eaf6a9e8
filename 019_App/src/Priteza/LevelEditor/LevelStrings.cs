/*
 * Supplies the level editor's user-facing text as public static string fields holding English
 * defaults, grouped into regions named after the dialogs and controls they belong to. A single
 * LevelStrings object, exposed through Instance as a StringTranslator, is what LevelEditorModule
 * registers as string resource 1. The fields are not readonly, so their values can be replaced at
 * run time while code keeps reading them by field name.
 */
using System;
using Priteza.Framework.Module.Resource;

// ReSharper disable once CheckNamespace
namespace Priteza.LevelEditor
{
    /// <summary>
    /// Adds no methods of its own, only the instance, a constructor and string fields, so any
    /// translation behaviour comes from the StringTranslator base class.
    /// </summary>
    class LevelStrings : StringTranslator
    {
        /// <summary>
        /// Static initializers run in textual order, so this instance is created before any string
        /// field below is assigned. The constructor reads none of them; code added to it would see
        /// null for every field.
        /// </summary>
        private static readonly LevelStrings instance = new LevelStrings();

        /// <summary>
        /// Internal and typed as the base class, so code outside the assembly cannot reach the
        /// singleton and code inside gets only a StringTranslator.
        /// </summary>
        internal static StringTranslator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Public, so further instances can be created. Any extra instance shares the same static
        /// fields, as the class holds no instance state.
        /// </summary>
        public LevelStrings()
        {
        }

        public static string LOADIND_MODULE = "Loading Level editor module...";

        /// <summary>
        /// These are short generic labels. INSIDE and OUTSIDE carry the same text as
        /// APERTURE_CONTROL_INSIDE_OPENING and APERTURE_CONTROL_OUTSIDE_OPENING, but each field is
        /// changed independently.
        /// </summary>
        public static string NONE = "None";
        public static string RIGHT = "Right";
        public static string LEFT = "Left";
        public static string INSIDE = "Inside";
        public static string OUTSIDE = "Outside";

        public static string INCORRECT_WALL_SIZES = "Incorrect wall sizes";

        /// <summary>
        /// Three import messages graded by outcome: a damaged or unsupported file, a format that
        /// was not imported, and a format whose import was attempted with possible gaps.
        /// </summary>
        public static string WEBPLANNER_IMPORT_DAMAGED = "This file is either damaged or not supported.";
        public static string WEBPLANNER_IMPORT_INVALID_FORMAT = "This file format is not supported. Please update PriteZa to be able to import this file.";
        public static string WEBPLANNER_IMPORT_INVALID_FORMAT_ATTEMPT_WAS_MADE = "This file format is not supported. An attempt to import the project was made, but some objects might be missing or improperly imported. Please update PriteZa to be able to correctly import this file.";

        /// <summary>
        /// The text tells the user that objects missing from the installation are ignored rather
        /// than imported.
        /// </summary>
        public static string WEBPLANNER_IMPORT_MISSING_OBJECTS = "This file contains objects that are missing from your current PriteZa installation. This objects will be ignored.";

        /// <summary>
        /// One text covers both an invalid code and a project that was already downloaded.
        /// </summary>
        public static string AR_IMPORT_INVALID_CODE = "The code you entered is invalid or project was already downloaded. Please check the code and try again.";

        public static string DOOR = "Door";
        public static string WINDOW = "Window";

        #region Apertures and aperture construction form
        /// <summary>
        /// None of the texts in this class contain format placeholders such as {0}, so each is
        /// shown exactly as stored.
        /// </summary>
        public static string ENABLE = "Enable";
        //shapes library
        public static string PLATBAND_SHAPES_LIBRARY = "Platband Shapes";
        public static string PROFILE_SHAPES_LIBRARY = "Profile Shapes";
        public static string WINDOW_SHAPES_LIBRARY = "Window Shapes";

        public static string CUSTOM_APERTURE_DIALOG_NAME = "Name";
        public static string CUSTOM_APERTURE_DIALOG_DESCRIPTION = "Description";

        //apertureconstructor
        public static string DOOR_FRAME_CONTROL = "Door Frame";
        public static string DOOR_LEAF_CONTROL = "Doorleaf";
        public static string SIGHT_WINDOW_CONTROL = "Sight Window";
        public static string SILL_CONTROL = "Sill";
        public static string DOOR_WINDOW_CONTROL = "Door Window";
        public static string HINGES_CONTROL = "Hinges";
        public static string HANDLE_CONTROL = "Handle";
        public static string PLATBAND_CONTROL = "Platband";
        public static string CROSSBEAMS_CONTROL = "Crossbeams";
        public static string ROUNDED_PART_HEIGHT_CONTROL = "Rounded Part";
        public static string WINDOW_FRAME_CONTROL = "Window Casing";
        /// <summary>
        /// WINDOW_INNER_FRAME and FRAME_CONTROL both read Frame, yet they are separate keys and can
        /// be given different texts.
        /// </summary>
        public static string WINDOW_INNER_FRAME = "Frame";
        public static string FRAME_CONTROL = "Frame";
        public static string WINDOW_CONTROL = "Filling";
        public static string DIN_CONTROL = "DIN";
        public static string HANDLES_LIBRARY = "Handles Library";

        /// <summary>
        /// ADD_DOOR_WINDOW reads Add Window. The field name stays as code refers to it, and only
        /// the text is shown.
        /// </summary>
        public static string ADD_DOOR_WINDOW = "Add Window";
        public static string REMOVE_DOOR_WINDOW = "Remove";

        //Save Custom Dialog
        public static string SAVE_DOOR_SPECIFY_NAME = "Please specify the name of the door";
        public static string SAVE_WINDOW_SPECIFY_NAME = "Please specify the name of the window";
        public static string ENTER_NAME_OF_THE_CUSTOM_APERTURE = "Please enter name of the aperture";
        public static string APERTURE_WITH_SUCH_NAME_ALREADY_EXISTS = "Aperture with such name already exists";

        /// <summary>
        /// These captions name no aperture, so any detail has to be shown alongside them.
        /// </summary>
        public static string ERROR_DELETING_APERTURE = "Error deleting aperture";
        public static string ERROR_LOADING_APERTURE = "Error loading aperture";

        /// <summary>
        /// Node captions for the apertures tree. Doors, Windows and Custom read as group names,
        /// while the remaining texts are short type labels.
        /// </summary>
        public static string APERTURES_TREE_VIEW_DOORS = "Doors";
        public static string APERTURES_TREE_VIEW_WINDOWS = "Windows";
        public static string APERTURES_TREE_VIEW_CUSTOM = "Custom";
        public static string APERTURES_TREE_VIEW_GLASS_DOORS = "Glass";
        public static string APERTURES_TREE_VIEW_SLIDING_DOORS = "Sliding";
        public static string APERTURES_TREE_VIEW_BALCONY_DOORS = "Balcony";
        public static string APERTURES_TREE_VIEW_PLASTIC_WINDOWS = "PVC";
        public static string APERTURES_TREE_VIEW_WOODEN_WINDOWS = "Wooden";
        public static string APERTURES_TREE_VIEW_ROOF_WINDOWS = "Roof";
        #endregion

        #region baseControl
        /// <summary>
        /// Labels for the base aperture control. Three separate material captions distinguish the
        /// inner, outer and additional frame materials.
        /// </summary>
        public static string COMMON_MATERIAL = "Common Material";
        public static string APERTURE_INNER_MATERIAL = "Inner Material";
        public static string APERTURE_OUTER_MATERIAL = "Outer Material";
        public static string APERTURE_ADDITIONAL_MATERIAL = "Additional Frame Material";
        public static string APERTURE_CONTROL_WIDTH = "Width";
        public static string APERTURE_CONTROL_HEIGHT = "Height";
        public static string APERTURE_CONTROL_MOUNTING_HEIGHT = "Mounting height";
        public static string APERTURE_CONTROL_DISTANCE = "Distance";
        public static string APERTURE_CONTROL_OPENING_DIRECTION = "Opening";
        public static string APERTURE_CONTROL_INSIDE_OPENING = "Inside";
        public static string APERTURE_CONTROL_OUTSIDE_OPENING = "Outside";
        public static string APERTURE_CONTROL_LEFT_CORNER = "Left corner";
        public static string APERTURE_CONTROL_RIGHT_CORNER = "Right corner";
        public static string APERTURE_CONTROL_THICKNESS = "Thickness";
        public static string APERTURE_CONTROL_SHAPE = "Shape";
        public static string APERTURE_CONTROL_NUMBER = "Count";

        #endregion

        #region RoofDormerPropretiesForm

        /// <summary>
        /// Generic captions in the roof dormer region. DOOR_WINDOW_CONTROL_WINDOW_TRANSPARENCY
        /// holds the same Transparency text under its own key.
        /// </summary>
        public static string MATERIAL = "Material";
        public static string TRANSPARENCY = "Transparency";

        #endregion

        #region DoorFrameControl
        /// <summary>
        /// Kept apart from APERTURE_CONTROL_WIDTH although both read Width, so the door frame label
        /// can change alone.
        /// </summary>
        public static string DOOR_FRAME_CONTROL_FRAME_WIDTH = "Width";
        #endregion

        #region DoorWindowControl
        public static string DOOR_WINDOW_CONTROL_PROFILE_MATERIAL = "Profile Material";
        public static string DOOR_WINDOW_CONTROL_PROFILE_SHAPE = "Profile Shape";
        public static string DOOR_WINDOW_CONTROL_WINDOW_SHAPE = "Window Shape";
        public static string DOOR_WINDOW_CONTROL_WINDOW_MATERIAL = "Window Material";
        public static string DOOR_WINDOW_CONTROL_WINDOW_TRANSPARENCY = "Transparency";
        public static string DOOR_WINDOW_CONTROL_WINDOW_THICKNESS = "Thickness";
        public static string DOOR_WINDOW_CONTROL_ANCHORS_MARGINS = "Anchors / Margins";
        /// <summary>
        /// The four anchor captions share their texts with other fields, such as
        /// HANDLE_CONTROL_BOTTOM_ORIENTATION, yet each is its own key.
        /// </summary>
        public static string DOOR_WINDOW_CONTROL_LEFT_ANCHOR = "Left";
        public static string DOOR_WINDOW_CONTROL_TOP_ANCHOR = "Top";
        public static string DOOR_WINDOW_CONTROL_RIGHT_ANCHOR = "Right";
        public static string DOOR_WINDOW_CONTROL_BOTTOM_ANCHOR = "Bottom";
        #endregion

        #region HandleControl
        public static string HANDLE_CONTROL_TYPE_OF_THE_HANDLE = "Type";
        public static string HANDLE_CONTROL_ORIENTATION = "Orientation";
        public static string HANDLE_CONTROL_SIDE_ORIENTATION = "Side";
        public static string HANDLE_CONTROL_BOTTOM_ORIENTATION = "Bottom";
        #endregion

        #region HingesControl
        /// <summary>
        /// Height appears under hinges, sight window, sill, rounded part and the base control as
        /// five separate fields, so translating one leaves the others untouched.
        /// </summary>
        public static string HINGES_CONTROL_HEIGHT = "Height";
        public static string HINGES_CONTROL_DIAMETER = "Diameter";
        #endregion

        #region SightWindowControl
        public static string SIGHT_WINDOW_CONTROL_HEIGHT = "Height";
        public static string SIGHT_WINDOW_CONTROL_FRAME_MATERIAL = "Frame Material";
        public static string SIGHT_WINDOW_CONTROL_WINDOW_MATERIAL = "Window Material";
        #endregion

        #region SillControl
        public static string SILL_CONTROL_HEIGHT = "Height";
        #endregion

        #region RoundedPartHeightControl
        public static string ROUNDED_PART_HEIGHT_CONTROL_RHEIGHT = "Height";
        #endregion

        #region CrossbeamsControl
        public static string CROSSBEAMS_CONTROL_HORIZONTAL = "Horizontal";
        public static string CROSSBEAMS_CONTROL_VERTICAL = "Vertical";
        #endregion

        #region Insert apertures
        /// <summary>
        /// Singular names for each aperture kind, followed by three plural group captions.
        /// </summary>
        public static string STANDARD_WINDOW = "Standard window";
        public static string DOUBLE_WINDOW = "Double window";
        public static string STANDARD_DOOR = "Standard door";
        public static string HIDDEN_DOOR = "Hidden door";
        public static string FRAMELESS_DOOR = "Frameless door";
        public static string DOUBLE_DOOR = "Double door";
        public static string ROUND_WINDOW = "Round window";
        public static string TOP_ROUNDED_WINDOW = "Top-rounded window";
        public static string TOP_ROUNDED_WINDOW_EX = "Top-rounded window ex";
        public static string TOP_ROUNDED_DOUBLE_WINDOW = "Top-rounded double window";
        public static string STANDARD_DOORS = "Standard doors";
        public static string STANDARD_WINDOWS = "Standard windows";
        public static string ROUNDED_WINDOWS = "Rounded windows";
        #endregion

        #region Insert openings
        public static string HOLLOW = "Hollow";
        public static string NICHE = "Niche";
        #endregion

        #region Insert roof windows
        /// <summary>
        /// The triangular window has a plain, a left and a right variant, each with its own text.
        /// </summary>
        public static string CORNER_WINDOW = "Corner window";
        public static string TRIANGULAR_WINDOW = "Triangular window";
        public static string TRIANGULAR_WINDOW_LEFT = "Triangular window left";
        public static string TRIANGULAR_WINDOW_RIGHT = "Triangular window right";
        public static string SEMICIRCLE_WINDOW = "Semicircle window";
        #endregion

        #region Wall drawing
        public static string FINISH_WALL_DRAWING = "Finish Wall Drawing";
        #endregion

        #region Undo/Redo operations
        /// <summary>
        /// The flipping warning spells out its condition in full, since the text takes no
        /// parameters.
        /// </summary>
        public static string ROOM_FLIPPING_AVAILABILITY_WARNING = "Room flipping is available only for projects without variations";
        public static string CANNOT_EXECUTE_UNDO_COMMAND = "Cannot execute Undo command";
        public static string CANNOT_EXECUTE_REDO_COMMAND = "Cannot execute Redo command";
        #endregion

        #region Lighting modes
        /// <summary>
        /// Quality levels run from highest performance to highest quality. The lighting mode texts
        /// differ from their field names: for example, LIGHTING_MODE_DAYLIGHT reads Sunlight and
        /// LIGHTING_MODE_NIGHTLIGHT reads Inside lights.
        /// </summary>
        public static string LIGHT_QUALITY_HIGH_PERFORMANCE = "High performance";
        public static string LIGHT_QUALITY_PERFORMANCE = "Performance";
        public static string LIGHT_QUALITY_QUALITY = "Quality";
        public static string LIGHT_QUALITY_HIGH_QUALITY = "High Quality";

        public static string LIGHTING_MODE_DAYLIGHT = "Sunlight";
        public static string LIGHTING_MODE_NIGHTLIGHT = "Inside lights";
        public static string LIGHTING_MODE_CUSTOM_DAYLIGHT = "Custom Sunlight";
        public static string LIGHTING_MODE_CUSTOM_NIGHTLIGHT = "Custom Inside lights";


        public static string LIGHT_TEMPLATE = "Light Template";
          
        #endregion

        #region RoofDormers

        public static string ADVANCED_ROOF_DORMER_PROPERTIES = "Advanced roof dormer properties";

        #endregion

        #region UI methods
        /// <summary>
        /// These handle orientation captions repeat the texts of LEFT, RIGHT and
        /// HANDLE_CONTROL_SIDE_ORIENTATION under separate keys.
        /// </summary>
        public static string LEFT_HANDLE_ORIENTATION = "Left";
        public static string RIGHT_HANDLE_ORIENTATION = "Right";
        public static string SIDE_HANDLE_ORIENTATION = "Side";
        public static string DOOR_HANDLES_FOLDER = "Door Handles";
        public static string DEFAULT = "Default";
        /// <summary>
        /// The WELRIREN fields hold display names that do not match the field names. Change the
        /// text only, never the field names, which code refers to.
        /// </summary>
        public static string WELRIREN_BW80 = "Eltafen BW80";
        public static string WELRIREN_BW87 = "Eltafen BW87";
        public static string WELRIREN_BW95_80 = "Eltafen BW95/80";
        public static string WELRIREN_H80 = "Eltafen H80";
        public static string WELRIREN_HA87 = "Eltafen HA87";
        public static string WELRIREN_HW87 = "Eltafen HW87";
        /// <summary>
        /// The ALHT fields follow the same pattern as the WELRIREN group above: the displayed text
        /// differs from the field name.
        /// </summary>
        public static string ALHT_ABF = "Eltafen ALHT-ABF";
        public static string ALHT_AF = "Eltafen ALHT-AF";
        public static string ALHT_STANDARD = "Eltafen ALHT-Standard";


        #endregion

        #region ROOF

        /// <summary>
        /// Captions for the roof property pages, plus generic NEXT and PREVIOUS labels.
        /// </summary>
        public static string ROOF_PROPERTIES = "Roof Properties";
        public static string ROOF_CORNER_PROPERTIES = "Roof Corner Properties";
        public static string ROOF_DELIMETER_PROPERTIES = "Roof Delimiter Properties";
        public static string NEXT = "Next";
        public static string PREVIOUS = "Previous";

        public static string DELETE_ROOF_CORNER_MURAL = "Delete roof corner mural";
        public static string DELETE_ROOF_BEVEL = "Delete roof bevel";
        public static string DELETE_ROOF_DELIMETER = "Delete roof delimiter";
        #endregion

        #region WALL
        /// <summary>
        /// Wall editing captions, separate from FINISH_WALL_DRAWING in the wall drawing region.
        /// </summary>
        public static string EDIT_WALL = "Edit wall";
        public static string DRAW_WALL = "Draw wall";
        public static string REMOVE_LAST_WALL = "Remove last wall";
        #endregion

        #region Shapes of Platband
        /// <summary>
        /// Platband shape names; each text equals its field name with the underscore replaced by a
        /// space.
        /// </summary>
        public static string DIN_610 = "DIN 610";
        public static string DIN_735 = "DIN 735";
        public static string DIN_860 = "DIN 860";
        public static string DIN_985 = "DIN 985";
        #endregion

        /// <summary>
        /// Dimension captions outside any region. FRAME_WIDTH is a separate key from
        /// DOOR_FRAME_CONTROL_FRAME_WIDTH.
        /// </summary>
        public static string FRAME_WIDTH = "Frame width";
        public static string PLATBAND_THICKNESS = "Platband thickness";
        public static string PLATBAND_WIDTH = "Platband width";
        public static string DOORLEAF_WIDTH = "Doorleaf width";
    }
}
