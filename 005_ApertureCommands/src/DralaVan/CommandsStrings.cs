/*
 * Holds the English texts for editor commands, prompts and messages as public static string fields
 * grouped by #region, and exposes one shared StringTranslator instance of this class. The instance
 * is built by a static field initializer and returned through Instance as the base type. Callers
 * read the texts through the class name, so Instance matters only where a StringTranslator object
 * is expected. Every text field is static but neither const nor readonly, so any code can reassign
 * it at run time, and every read after that sees the new text. Static initializers run in textual
 * order, so the shared instance is constructed before any string field below gets its value.
 */
using System;
using System.Linq;
using Priteza.Framework.Module.Resource;

namespace DralaVan
{
    /// <summary>
    /// Strings for comming commands
    /// </summary>
    public class CommandsStrings : StringTranslator
    {
        #region [Singleton]
        /// <summary>
        /// This is the first static initializer in the class, so it runs before every string field
        /// below is assigned. If the StringTranslator constructor chain reads those static fields,
        /// it finds null rather than the texts. Because the field is readonly, the reference cannot
        /// be replaced after type initialization, so every call to Instance returns the same
        /// object.
        /// </summary>
        private static readonly CommandsStrings m_instance = new CommandsStrings();
        /// <summary>
        /// The getter is declared as the base type StringTranslator, so members specific to
        /// CommandsStrings are not visible through it. The texts need no instance because they are
        /// static. Read them as CommandsStrings.NAME.
        /// </summary>
        public static StringTranslator Instance { get => m_instance; }
        #endregion

        /// <summary>
        /// Strings
        /// </summary>
        #region [Surface side]
        public static string TOP = "Top";
        /// <summary>
        /// TOP and BOTTOM hold whole words. The fields that end in an underscore, from TOP_ on,
        /// hold single-letter forms of the side names instead.
        /// </summary>
        public static string BOTTOM = "Bottom";
        public static string TOP_ = "T";
        public static string BOTTOM_ = "B";
        public static string FRONT_ = "F";
        /// <summary>
        /// BACK_ holds the same letter "B" as BOTTOM_. Code that maps a shown letter back to a side
        /// therefore cannot tell these two apart by text alone and must keep the field it started
        /// from.
        /// </summary>
        public static string BACK_ = "B";
        /// <summary>
        /// ADVANCED_ is a single letter like the side letters above it. It is the only one that
        /// does not name a side.
        /// </summary>
        public static string ADVANCED_ = "A";
        #endregion
        #region [Object manipulation]
        /// <summary>
        /// None of the texts in this class contains a format placeholder such as {0}. They need no
        /// string.Format arguments, and braces added to a text would change how any formatting
        /// caller treats it.
        /// </summary>
        public static string COPY = "Copy";
        public static string PASTE = "Paste";
        public static string DELETE = "Delete";
        public static string CLEAR = "Clear";
        /// <summary>
        /// DELETE_ALL ("Delete all") and CLEAR ("Clear") are separate from CLEAR_ALL further down,
        /// which reads "Clear All" with a capital A. The three do not compare equal as strings.
        /// </summary>
        public static string DELETE_ALL = "Delete all";
        public static string EDIT = "Edit";
        #endregion
        #region [Group/ungroup]
        /// <summary>
        /// GROUPING reads as a general label, and GROUP and UNGROUP are the paired actions. The
        /// same label-plus-actions layout appears later with ORDER, TRANSFORMATION and OVERLAP.
        /// </summary>
        public static string GROUPING = "Grouping";
        public static string GROUP = "Group";
        public static string UNGROUP = "Ungroup";
        #endregion
        #region [Save]
        /// <summary>
        /// The two save texts differ only by the word "Symbol". Each needs its own field, and a
        /// prefix test on "Save to" matches both.
        /// </summary>
        public static string SAVE_TO_LIBRARY = "Save to Library";
        public static string SAVE_TO_SYMBOL_LIBRARY = "Save to Symbol Library";
        #endregion
        #region [Properties]
        /// <summary>
        /// PROPERTIES is generic. TILE_PROPERTIES and PARQUET_PROPERTIES add the material kind, and
        /// the region property texts further down are separate strings again.
        /// </summary>
        public static string PROPERTIES = "Properties";
        public static string TILE_PROPERTIES = "Tile properties";
        public static string PARQUET_PROPERTIES = "Parquet properties";
        #endregion
        #region [Door/Window constructor]
        /// <summary>
        /// The slash in "Door/Window" is part of the literal text, not a separator. Splitting this
        /// text on '/' yields two pieces that no longer match it.
        /// </summary>
        public static string DOOR_WINDOW_CONSTRUCTOR = "Door/Window constructor";
        #endregion
        #region [Door/Window Assistant]
        /// <summary>
        /// This text shares the "Door/Window" prefix with the constructor text above and differs
        /// only in its last word.
        /// </summary>
        public static string DOOR_WINDOW_ASSISTANT = "Door/Window Assistant";
        #endregion
        #region [Divide into parts]
        /// <summary>
        /// This is a single action text with no count in it. Any number of parts would have to be
        /// shown separately.
        /// </summary>
        public static string DIVIDE_INTO_PARTS = "Divide into parts";
        #endregion
        #region [Browser]
        /// <summary>
        /// The browser group mixes object lookup, object exchange, CAD import and export, and
        /// basket actions. The export and import texts mirror each other in wording ("Export
        /// Region" / "Import Region" ... "CAD file").
        /// </summary>
        public static string SHOW_OBJECT_IN_BROWSER = "Show object in Browser";
        public static string EXCHANGE_OBJECT_WITH_OBJECT_FROM_BROWSER = "Exchange object with object from browser";
        public static string EXPORT_TO_DXF = "Export Region to CAD file";
        public static string REGION_IMPORT = "Import Region from CAD file";
        /// <summary>
        /// The two basket texts differ only in "Objects" versus "Tiles". Both are title-cased,
        /// unlike most command texts in this class.
        /// </summary>
        public static string ADD_ALL_OBJECTS_TO_BASKET = "Add All Objects to Basket";
        public static string ADD_ALL_TILES_TO_BASKET = "Add All Tiles to Basket";
        #endregion
        #region [Alignment]
        /// <summary>
        /// ALIGN_TO_CENTER and CENTERING_BY_TWO_POINTS carry the verb. CENTER_HORIZONTALLY and
        /// CENTER_VERTICALLY hold only a direction word, so they read as a command only beside one
        /// of the centering texts.
        /// </summary>
        public static string ALIGN_TO_CENTER = "Align to center";
        /// <summary>
        /// The count appears as the digit 2, not as a word, inside the literal.
        /// </summary>
        public static string CENTERING_BY_TWO_POINTS = "Centering by 2 points";
        public static string CENTER_HORIZONTALLY = "Horizontally";
        public static string CENTER_VERTICALLY = "Vertically";
        #endregion
        #region [Drop shadow On/Off]
        /// <summary>
        /// DROP_SHADOW and ON_OFF are kept apart and are joined by whoever shows them. ON_OFF is
        /// one text for both states, not a separate On and Off.
        /// </summary>
        public static string DROP_SHADOW = "Drop shadow";
        public static string ON_OFF = "On/Off";
        #endregion
        #region [Rename]
        public static string RENAME = "Rename";
        #endregion
        #region [Show hidden objects]
        /// <summary>
        /// SHOW_HIDDEN_OBJECTS refers to every hidden object at once. UNHIDE refers to a single
        /// object.
        /// </summary>
        public static string SHOW_HIDDEN_OBJECTS = "Show all hidden objects";
        public static string UNHIDE = "Unhide object";
        #endregion
        #region [Animate]
        /// <summary>
        /// The 3D variant is a separate field rather than a suffix added to ANIMATE at run time.
        /// </summary>
        public static string ANIMATE = "Animate";
        public static string ANIMATE_IN_3D = "Animate in 3D";
        #endregion
        #region [Line points]
        /// <summary>
        /// INSERT_POINT and DELETE_POINT form a pair of opposite actions on one line point.
        /// </summary>
        public static string INSERT_POINT = "Insert point";
        public static string DELETE_POINT = "Delete point";
        #endregion
        #region [Split]
        public static string SPLIT = "Split";
        #endregion
        #region [Mirror]
        public static string MIRROR = "Mirror";
        #endregion
        #region [Fit to grid]
        /// <summary>
        /// The first text covers one target and the second covers all faces. The floor-only and
        /// wall-only variants are in the next group.
        /// </summary>
        public static string FIT_TO_TILE_GRID = "Fit to tile grid";
        public static string FIT_ALL_SIDES_TO_TILE_GRID = "Fit all faces to tile grid";
        #endregion
        #region [Fit to grid for planes]
        /// <summary>
        /// These two differ only in the final word, "floor" or "wall".
        /// </summary>
        public static string FIT_TO_TILE_GRID_ON_FLOOR = "Fit to tile grid on floor";
        public static string FIT_TO_TILE_GRID_ON_WALL = "Fit to tile grid on wall";
        #endregion
        #region [Nearest faces]
        /// <summary>
        /// The two texts offer a choice between the nearest joints and all joints.
        /// </summary>
        public static string NEAREST_FACES = "Nearest joints";
        public static string ALL_FACES = "All joints";
        #endregion
        #region [Preferences]
        /// <summary>
        /// The three placement texts each begin with "On" and name a surface.
        /// </summary>
        public static string ON_WALL = "On wall";
        public static string ON_FLOOR = "On floor";
        public static string ON_MURAL_FACE = "On mural face";
        #endregion
        #region [ElevationTag_Visible]
        /// <summary>
        /// Hiding is worded for marks in general, while unhiding is worded for all marks at once.
        /// </summary>
        public static string HIDE_ELEVATION_MARKS = "Hide elevation marks";
        public static string UNHIDE_ALL_ELEVATION_MARKS = "Unhide all elevation marks";
        #endregion
        #region [Elevation Page Visibility]
        /// <summary>
        /// This is a single visibility text with no matching hide text in this group.
        /// </summary>
        public static string SHOW_ELEVATION_PAGE = "Show elevation page";
        #endregion
        #region [Set Elevation Height For Ceiling] 
        /// <summary>
        /// The wording ties this height to the ceiling plan only.
        /// </summary>
        public static string SET_CEILING_ELEVATION_HEIGHT = "Set elevation height for ceiling plan";
        #endregion
        #region [Advanced Properties]
        /// <summary>
        /// The full-word text sits beside the single letter in ADVANCED_ near the top. The two are
        /// independent fields.
        /// </summary>
        public static string ADVANCED_PROPERTIES = "Advanced properties";
        #endregion
        #region [Save To CustomDatabase]
        /// <summary>
        /// ITEM_WAS_SUCCESSFULLY_ADDED uses "Item(s)" and "was/were", so one fixed text serves any
        /// count of items without a number inserted. ITEM_WAS_NOT_SUCCESSFULLY_ADDED is the failure
        /// message for the same save.
        /// </summary>
        public static string SAVE_TO_CUSTOM_DATABASE = "Save to custom database";
        public static string ITEM_WAS_SUCCESSFULLY_ADDED = "Item(s) was/were successfully added to the database";
        public static string ITEM_WAS_NOT_SUCCESSFULLY_ADDED = "Could not save to the database";
        #endregion
        #region [Order]
        /// <summary>
        /// ORDER is the general label. BRING_TO_FRONT and SEND_TO_BACK are its two actions.
        /// </summary>
        public static string ORDER = "Order";
        public static string BRING_TO_FRONT = "Bring to front";
        public static string SEND_TO_BACK = "Send to back";
        #endregion
        #region [Transformation]
        /// <summary>
        /// TRANSFORMATION is the general label for the rotation and flip texts that follow.
        /// </summary>
        public static string TRANSFORMATION = "Transformation";
        /// <summary>
        /// The three fixed rotation texts contain the degree sign, a non-ASCII character. The
        /// source file must stay in an encoding the compiler reads correctly, or these literals
        /// change.
        /// </summary>
        public static string ROTATE_90_CW = "Rotate 90° CW";
        public static string ROTATE_90_CCW = "Rotate 90° CCW";
        public static string ROTATE_180 = "Rotate 180°";
        /// <summary>
        /// ROTATE_ARBITRARY holds no verb and no number. It reads as the free-angle choice next to
        /// the fixed rotations.
        /// </summary>
        public static string ROTATE_ARBITRARY = "Arbitrary angle";
        /// <summary>
        /// The two flip texts differ only in "horizontal" and "vertical". The region flips further
        /// down use the same wording with "region" added.
        /// </summary>
        public static string FLIP_HORIZONTAL = "Flip horizontal";
        public static string FLIP_VERTICAL = "Flip vertical";
        #endregion
        #region [Remove parquet/texture]
        /// <summary>
        /// Both texts start with "Delete" and differ only in the material named.
        /// </summary>
        public static string REMOVE_PARQUET = "Delete parquet";
        public static string REMOVE_TEXTURE = "Delete texture";
        #endregion
        #region [Show Properties]
        /// <summary>
        /// Three of these texts name what to show, and the three SELECT_ texts name what to pick.
        /// Only two of the SELECT_ texts use "the".
        /// </summary>
        public static string SHOW_TILE_REGION_PROPERTIES = "Tile region properties";
        public static string SHOW_TEXTURED_REGION_PROPERTIES = "Show textured region's properties";
        public static string SELECT_THE_TILE = "Select tile";
        public static string SELECT_MODULE = "Select module";
        public static string SELECT_THE_TEXTURE = "Select the texture";
        #endregion
        #region [UnTail]
        /// <summary>
        /// This is a single conversion text. A similar conversion text for murals appears in the
        /// mural group.
        /// </summary>
        public static string CONVERT_INTO_FREE_REGION = "Convert into free region";
        #endregion
        #region [Delete wall regions]
        /// <summary>
        /// The apostrophe in "wall's" is part of the literal.
        /// </summary>
        public static string DELETE_WALL_REGIONS = "Delete wall's regions";
        #endregion
        #region [Show Tile In Browser]
        /// <summary>
        /// The tile and parquet browser texts share the pattern "Show &lt;material&gt; in Browser"
        /// with a capitalized Browser.
        /// </summary>
        public static string SHOW_TILE_IN_BROWSER = "Show tile in Browser";
        #endregion
        #region [Show Parquet In Browser]
        public static string SHOW_PARQUET_IN_BROWSER = "Show parquet in Browser";
        #endregion
        #region [Copy tiling]
        /// <summary>
        /// COPY_TILING and COPY_TEXTURE below are separate texts from the plain COPY above.
        /// </summary>
        public static string COPY_TILING = "Copy tiling";
        #endregion
        #region [Create Continuous Image]
        /// <summary>
        /// This is a single action text in its own region.
        /// </summary>
        public static string CREATE_CONTINUOUS_IMAGE = "Create continuous image";
        #endregion
        #region [Copy Texture]
        public static string COPY_TEXTURE = "Copy texture";
        #endregion
        #region [Unjoin]
        /// <summary>
        /// UNJOIN_SURFACE is the undo wording opposite to CAN_JOIN_OTHER_SURFACE below.
        /// </summary>
        public static string UNJOIN_SURFACE = "Unjoin surface";
        #endregion
        #region [Can join other surface]
        /// <summary>
        /// "What this can Join".  Used to set if the wall can connect to Roof, Floor or other walls
        /// </summary>
        public static string CAN_JOIN_OTHER_SURFACE = "Can join other surface";
        #endregion
        #region [Overlap]
        /// <summary>
        /// OVERLAP is the label. OVERLAP_LEFT and OVERLAP_RIGHT hold only the side word.
        /// </summary>
        public static string OVERLAP = "Overlap";
        public static string OVERLAP_LEFT = "Left";
        public static string OVERLAP_RIGHT = "Right";
        #endregion
        #region [Visible Wall]
        /// <summary>
        /// HIDE_WALL and UNHIDE_WALL are a matched pair that differ only by the "Un" prefix.
        /// </summary>
        public static string HIDE_WALL = "Hide wall";
        public static string UNHIDE_WALL = "Unhide wall";
        #endregion
        #region[Setters]
        /// <summary>
        /// Most texts here follow "Set &lt;quantity&gt; of the &lt;object&gt;". SET_WALL_ANGLE says
        /// "between the walls" instead, and REMOVE_APERTURE and DELETE_ALL_APERTURES sit in this
        /// group although they set nothing.
        /// </summary>
        public static string SET_LEVEL_HEIGHT = "Set height of the room";
        public static string SET_WALL_THICKNESS = "Set thickness of the wall";
        public static string SET_WALL_LENGHT = "Set length of the wall";
        public static string SET_WALL_RADIUS = "Set radius of the wall";
        public static string SET_WALL_ANGLE = "Set angle between the walls";
        /// <summary>
        /// All three roof bevel texts end in "of the roof bevel" and differ in the quantity named.
        /// </summary>
        public static string SET_ROOFBEVEL_MOUNTINGHEIGHT = "Set mounting height of the roof bevel";
        public static string SET_ROOFBEVEL_DEPTH = "Set depth of the roof bevel";
        public static string SET_ROOFBEVEL_ANGLE = "Set angle of the roof bevel";
        public static string REMOVE_APERTURE = "Remove aperture";
        /// <summary>
        /// The wording limits the deletion to apertures in the room.
        /// </summary>
        public static string DELETE_ALL_APERTURES = "Delete all apertures in the room";
        /// <summary>
        /// All seven aperture texts, from height to opening direction, end in "of the aperture".
        /// </summary>
        public static string SET_APERTURE_HEIGHT = "Set height of the aperture";
        public static string SET_APERTURE_MOUNTINGHEIGHT = "Set mounting height of the aperture";
        public static string SET_APERTURE_WIDTH = "Set width of the aperture";
        public static string SET_APERTURE_DISTANCE = "Set distance of the aperture";
        public static string SET_APERTURE_DEPTH = "Set depth of the aperture";
        public static string SET_APERTURE_HINGESDIRECTION = "Set hinges direction of the aperture";
        public static string SET_APERTURE_OPENINGDIRECTION = "Set opening direction of the aperture";
        #endregion
        #region[Commands_Room]
        /// <summary>
        /// These are whole-room actions. The texts from BUILD_QUICK_ROOM to
        /// BUILD_ROOM_WITH_ROUND_WALL all begin with "Build" and name a room shape or a single
        /// wall.
        /// </summary>
        public static string CLOSE_ROOM = "Close room";
        public static string CONNECT_WALLS = "Connect walls";
        public static string REMOVE_ROOFBEVEL = "Remove roof bevel";
        public static string REMOVE_ROOFDORMER = "Remove roof dormer";
        public static string CLEAR_ROOF = "Clear roof";
        /// <summary>
        /// CLEAR_ALL capitalizes "All", unlike DELETE_ALL and CLEAR_ROOF.
        /// </summary>
        public static string CLEAR_ALL = "Clear All";
        public static string REMOVE_LAST_WALL = "Remove last wall";
        public static string REMOVE_WALL = "Remove wall";
        public static string BUILD_QUICK_ROOM = "Build quick room";
        public static string BUILD_RECTANGULAR_ROOM = "Build rectangular room";
        public static string BUILD_LSHAPE_ROOM = "Build L-shape room";
        public static string BUILD_TSHAPE_ROOM = "Build T-shape room";
        public static string BUILD_SSHAPE_ROOM = "Build S-shape room";
        public static string BUILD_PENTAGONAL_ROOM = "Build pentagonal room";
        public static string BUILD_SINGLE_WALL = "Build single wall";
        public static string BUILD_ROOM_WITH_ROUND_WALL = "Build room with round wall";
        #endregion
        #region[Commands_Roof Dormer]
        /// <summary>
        /// Each of the six roof dormer setters ends in "of the roof dormer". The x and y distance
        /// texts differ only in their axis letter.
        /// </summary>
        public static string SET_ROOFDORMER_WIDTH = "Set width of the roof dormer";
        public static string SET_ROOFDORMER_HEIGHT = "Set height of the roof dormer";
        public static string SET_ROOFDORMER_WALLTHICKNESS = "Set wall thickness of the roof dormer";
        public static string SET_ROOFDORMER_ANGLE = "Set angle of the roof dormer";
        public static string SET_ROOFDORMER_XDISTANCE = "Set x-distance of the roof dormer";
        public static string SET_ROOFDORMER_YDISTANCE = "Set y-distance of the roof dormer";
        #endregion
        #region[Commands_Aperture]
        /// <summary>
        /// This is a single aperture text. The create and transform texts for apertures are in the
        /// next group.
        /// </summary>
        public static string CONSTRUCT_APERTURE = "Construct aperture";
        #endregion
        #region[DrawWall]
        /// <summary>
        /// These are create and transform texts for apertures, roof bevels and roof dormers. The
        /// roof bevel has a create text but no transform text here.
        /// </summary>
        public static string CREATE_APERTURE = "Create aperture";
        public static string TRANSFORM_APERTURE = "Transform aperture";
        public static string CREATE_ROOFBEVEL = "Create roof bevel";
        public static string CREATE_ROOFDORMER = "Create roof dormer";
        public static string TRANSFORM_ROOFDORMER = "Transform roof dormer";
        #endregion
        #region[Commands_Wall]
        /// <summary>
        /// The door and window texts differ only in the final noun. The window sill text applies
        /// properties rather than a style.
        /// </summary>
        public static string APPLY_DOOR_STYLE_TO_ALL = "Apply style to all doors";
        public static string APPLY_WINDOW_STYLE_TO_ALL = "Apply style to all windows";
        public static string SPLIT_WALL = "Split wall";
        public static string JOIN_WALLS = "Join walls";
        public static string APPLY_WINDOW_SILL_PROPERTIES_TO_ALL = "Apply properties to all window sills";
        #endregion
        #region[Commands_Kitchen]
        /// <summary>
        /// This group combines a wall property text with the two variation texts.
        /// </summary>
        public static string CHANGE_WALL_PROPERTIES = "Change wall properties";
        public static string APPLY_VARIATION = "Apply variation";
        public static string APPLY_SANITARY_VARIATION = "Apply sanitary variation";
        #endregion
        #region[ExportMural]
        /// <summary>
        /// EXPORT_MURAL is the action. GEOMETRY_2D and GEOMETRY_3D hold only the two dimension
        /// choices.
        /// </summary>
        public static string EXPORT_MURAL = "Export mural";
        public static string GEOMETRY_2D = "2D Geometry";
        public static string GEOMETRY_3D = "3D Geometry";
        #endregion
        #region[Commands_Mural]
        /// <summary>
        /// Both texts concern fitting murals to tiling. The first is plural and the second refers
        /// to the size of a single mural.
        /// </summary>
        public static string OPTIMIZE_SANIFAST_TO_TILING = "Optimize murals to tiling";
        public static string OPTIMIZE_MURAL_TO_TILING = "Optimize mural size to tiling";
        #endregion
        #region[Commands_RoomObject]
        /// <summary>
        /// These are object creation, variation and room-wide replacement texts. The variation
        /// texts use "variation" in the singular and the plural.
        /// </summary>
        public static string CREATE_ROOM_OBJECT = "Create room object";
        public static string CHANGE_OBJECT_VARIATION = "Change object variation";
        public static string SHOW_OBJECT_VARIATIONS = "Show variations of object";
        public static string REPLACE_OBJECTS_IN_ROOM = "Replace objects in the room";
        #endregion
        #region[Commands_AccessorySet]
        /// <summary>
        /// The six APPLY_ACCESSORY_SET_FOR_ texts repeat the general APPLY_ACCESSORY_SET text with
        /// "for &lt;fixture&gt;" added. Each fixture has its own field, not a text built at run
        /// time.
        /// </summary>
        public static string CREATE_GROUP_OBJECT = "Create group of objects";
        public static string APPLY_ACCESSORY_SET = "Apply accessory set";
        public static string APPLY_ACCESSORY_SET_FOR_BATH = "Apply accessory set for bath";
        public static string APPLY_ACCESSORY_SET_FOR_TOILET = "Apply accessory set for toilet";
        public static string APPLY_ACCESSORY_SET_FOR_WASHBASIN = "Apply accessory set for washbasin";
        public static string APPLY_ACCESSORY_SET_FOR_BIDET = "Apply accessory set for bidet";
        public static string APPLY_ACCESSORY_SET_FOR_MIRROR = "Apply accessory set for mirror";
        public static string APPLY_ACCESSORY_SET_FOR_SHOWER = "Apply accessory set for shower";
        #endregion
        #region[Commands__ApplyArmatureSet_ChangeArmatureSet]
        /// <summary>
        /// The change text refers to accessory sets, and the apply text refers to armature sets.
        /// </summary>
        public static string CHANGE_ACCESSORY_SET = "Change accessory set";
        public static string APPLY_ARMATURE_SET = "Apply armature set";
        #endregion
        #region[Commands_Mural]
        /// <summary>
        /// The two bevel texts differ only in "top" and "bottom".
        /// </summary>
        public static string CHANGE_SERIES = "Change series";
        public static string SET_MURAL_TOP_BEVEL_ANGLE = "Set bevel angle of the mural top";
        public static string SET_MURAL_BOTTOM_BEVEL_ANGLE = "Set bevel angle of the mural bottom";
        #endregion
        #region[Commands_GoTo]
        /// <summary>
        /// These are next and previous pairs for murals and objects. The aperture pair later uses
        /// the same "Go to next / previous" wording.
        /// </summary>
        public static string GO_TO_NEXT_MURAL = "Go to next mural";
        public static string GO_TO_PREV_MURAL = "Go to previous mural";
        public static string GO_TO_NEXT_ROOMOBJECT = "Go to next object";
        public static string GO_TO_PREV_ROOMOBJECT = "Go to previous object";
        #endregion
        #region[CutOutTiling]
        /// <summary>
        /// This is a single action text in its own region.
        /// </summary>
        public static string CUT_OUT_TILING = "Cut out filling";
        #endregion
        #region [Commands_Aperture_ReplaceHalfApertures]
        /// <summary>
        /// This pair follows the same wording as the mural and object pairs in the GoTo group.
        /// </summary>
        public static string GO_TO_NEXT_HALFAPERTURE = "Go to next aperture";
        public static string GO_TO_PREV_HALFAPERTURE = "Go to previous aperture";

        #endregion
        #region[ResetObjectSize]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string RESET_OBJECT_SIZE = "Reset object size";
        #endregion
        #region[SetMuralProps]
        /// <summary>
        /// The first two texts begin with "Set mural". The third reads as a property description
        /// rather than a Set command.
        /// </summary>
        public static string SET_MURAL_OPTIMIZE_HEIGHT_PROPERTY = "Set mural optimize height property";
        public static string SET_MURAL_DISABLE_3D_TILE = "Set mural disable 3D tile";
        public static string SET_MURAL_CAN_CONNECT_PROPERTY = "Can connect its surfaces to other constructions";
        #endregion
        #region[ChangeTransforms]
        /// <summary>
        /// All seven element setters follow "Set &lt;quantity&gt; of the element", the same pattern
        /// as the region and light setters.
        /// </summary>
        public static string SET_ELEMENT_WIDTH = "Set width of the element";
        public static string SET_ELEMENT_THICKNESS = "Set thickness of the element";
        public static string SET_ELEMENT_HEIGHT = "Set height of the element";
        public static string SET_ELEMENT_MOUNTINGHEIGHT = "Set mounting height of the element";
        public static string SET_ELEMENT_XDISTANCE = "Set x-distance of the element";
        public static string SET_ELEMENT_YDISTANCE = "Set y-distance of the element";
        public static string SET_ELEMENT_ANGLE = "Set angle of the element";
        #endregion
        #region[DeleteObjects]
        /// <summary>
        /// These are removal texts for a selection, a mural, a single object and a group.
        /// </summary>
        public static string REMOVE_SELECTED_OBJECTS = "Remove selected objects";
        public static string REMOVE_MURAL = "Remove mural";
        public static string REMOVE_ROOMOBJECT = "Remove object";
        public static string REMOVE_GROUP = "Remove group";
        #endregion
        #region[ResizeObject]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string RESIZE_OBJECT = "Resize object";
        #endregion
        #region[DeleteAllObjects]
        /// <summary>
        /// The wording covers every object, in contrast to REMOVE_SELECTED_OBJECTS above.
        /// </summary>
        public static string REMOVE_ALL_ROOMOBJECTS = "Remove all objects";
        #endregion
        #region[Mural]
        /// <summary>
        /// This group mixes grouping, auto layout, mural creation and conversion, transform,
        /// normals and move texts.
        /// </summary>
        public static string GROUPIN_GOBJECTS = "Grouping objects";
        public static string UNGROUPIN_GOBJECTS = "Ungrouping objects";
        public static string PLACE_AUTO_SANITARY_WARE = "Auto layout";
        public static string CREATE_SANI_MURAL = "Create Sani Mural";
        public static string CONVERT_INTO_FREE_MURAL = "Convert into free mural";
        /// <summary>
        /// CONVERT_INTO_GEOMETRY_MURAL holds the same text as CONVERT_INTO_MURAL in the next group.
        /// Code that maps shown text back to a field finds both and cannot tell which one was used.
        /// </summary>
        public static string CONVERT_INTO_GEOMETRY_MURAL = "Convert into mural";
        public static string DRAW_OUTLINED_FREE_MURAL = "Draw outlined free mural";
        public static string TRANSFORM_ROOM_OBJECT = "Transform room object";
        public static string RECALCULATE_OBJECT_NORMALS = "Recalculate object normals";
        public static string MOVE_ROOM_ELEMENTS = "Move objects";
        #endregion
        #region[ConvertIntoMural]
        public static string CONVERT_INTO_MURAL = "Convert into mural";
        #endregion
        #region[Commands_RecreateCeilingFillers]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string RECREATE_CEILING_FILLERS = "Recreate ceiling fillers";
        #endregion
        #region[Region commands]
        /// <summary>
        /// These are region commands. The flip texts reuse the wording of the general flips with
        /// "region" added.
        /// </summary>
        public static string CREATE_REGION = "Create region";
        public static string DELETE_REGION = "Delete region";
        public static string FLIP_REGION_HORIZONTAL = "Flip region horizontal";
        public static string FLIP_REGION_VERTICAL = "Flip region vertical";
        public static string ROTATE_REGION = "Rotate region";
        /// <summary>
        /// The five region setters follow "Set &lt;quantity&gt; of the region".
        /// </summary>
        public static string SET_REGION_THICKNESS = "Set thickness of the region";
        public static string SET_REGION_WIDTH = "Set width of the region";
        public static string SET_REGION_HEIGHT = "Set height of the region";
        public static string SET_REGION_XDISTANCE = "Set x-distance of the region";
        public static string SET_REGION_YDISTANCE = "Set y-distance of the region";
        public static string DELETE_ALL_SURFACE_REGIONS = "Delete all surface regions";
        /// <summary>
        /// The top and back texts use different verbs, "Move" and "Send".
        /// </summary>
        public static string MOVE_REGION_TO_TOP = "Move region to top";
        public static string SEND_REGION_TO_BACK = "Send region to back";
        public static string MERGE_REGIONS = "Merge regions";
        public static string DELETE_BORDER = "Delete border";
        #endregion
        #region[Tiling algorithms]
        /// <summary>
        /// Every algorithm text ends in "Algorithm" and is title-cased, unlike most command texts
        /// here.
        /// </summary>
        public static string BIGGER_TILES_ALGORITHM = "Bigger Tiles Algorithm";
        public static string FLOOR_OPTIMIZATION_ALGORITHM = "Floor Optimization Algorithm";
        public static string FOLLOWING_JOINT_ALGORITHM = "Following Joint Algorithm";
        public static string MURAL_HEIGHT_OPTIMIZATION_ALGORITHM = "Mural Height Optimization Algorithm";
        public static string SANITARY_MIDDLE_ALGORITHM = "Sanitary Middle Algorithm";
        #endregion
        #region [Edge commands]
        /// <summary>
        /// These are edge commands. Several of them capitalize "Edge", and the four setters follow
        /// "Set Edge &lt;quantity&gt;".
        /// </summary>
        public static string CREATE_EDGE = "Create Edge";
        public static string SET_EDGE_START_DISTANCE = "Set Edge start distance";
        public static string SET_EDGE_LENGTH = "Set Edge length";
        public static string SET_EDGE_LEFT_DEPTH = "Set Edge left depth";
        public static string SET_EDGE_RIGHT_DEPTH = "Set Edge right depth";
        public static string SET_EDGE_EDGEOBJECT = "Change profile";
        public static string REMOVE_EDGE = "Remove Edge";
        public static string REMOVE_SELECTED_EDGES = "Remove selected edges";
        public static string CHANGE_EDGE_TYPE = "Change Edge type";
        public static string CHANGE_CORNER_EDGE_TYPE = "Change type of corner edge";
        public static string CLEAR_ALL_EDGES = "Clear All Edges";
        /// <summary>
        /// The three placement texts differ only in their target: room, mural or aperture sides.
        /// </summary>
        public static string PLACE_EDGES_TO_ROOM = "Place edges to room";
        public static string PLACE_EDGES_TO_MURAL = "Place edges to mural";
        public static string PLACE_EDGES_TO_APERTURE_SIDES = "Place edges to aperture sides";
        #endregion
        #region [Commands_Region_PlaceTilingComposition]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string APPLY_TILING_COMPOSITION = "Apply tiling composition";
        #endregion
        #region [Commands_Region_Show3D]
        /// <summary>
        /// SHOW_IN_3D and SHOW_IN_2D are a matched pair that differ only in the digit.
        /// </summary>
        public static string SHOW_IN_3D = "Show in 3D";
        public static string SHOW_IN_2D = "Show in 2D";
        #endregion
        #region [Commands_Region_SetTextureProps]
        /// <summary>
        /// The six texture setters each begin with "Set texture". The offset texts capitalize
        /// "Offset" and add the axis letter.
        /// </summary>
        public static string SET_TEXTURE_ANGLE = "Set texture angle";
        public static string SET_TEXTURE_HEIGHT = "Set texture height";
        public static string SET_TEXTURE_WIDTH = "Set texture width";
        public static string SET_TEXTURE_OFFSET_X = "Set texture Offset X";
        public static string SET_TEXTURE_OFFSET_Y = "Set texture Offset Y";
        public static string SET_TEXTURE_REFLECTIVITY = "Set texture reflectivity";
        #endregion
        #region [CreateMirrorFromTexturedRegion]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string CREATE_MIRROR_FROM_TEXTURED_REGION = "Create mirror from textured region";
        #endregion
        #region [Commands_Tile_CreateSingleTile]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string CREATE_SINGLE_TILE = "Create single tile";
        #endregion
        #region[Commands_EditRegion]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string EDIT_REGION = "Edit region";
        #endregion
        #region[Commands_MoveRegions]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string MOVE_REGIONS = "Move regions";
        #endregion
        #region[Commands_EditWallBoard]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string EDIT_WALLBOARD = "Edit Wall board";
        #endregion
        #region[Commands_SaveWallBoard]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string SELECT_WALLBOARD = "Select Wall board";
        #endregion
        #region[Commands_CreateBorder]
        /// <summary>
        /// This is a single creation text.
        /// </summary>
        public static string CREATE_STRAIGHT_BORDER = "Create border";
        #endregion
        #region[Commands_RemoveBorder]
        /// <summary>
        /// This is a single removal text.
        /// </summary>
        public static string REMOVE_STRAIGHT_BORDER = "Remove straight border";
        #endregion
        #region[Border  Commands ]
        /// <summary>
        /// These are border setters and change texts. The distance text refers to the border
        /// region.
        /// </summary>
        public static string SET_BORDER_THICKNESS = "Set border thickness";
        public static string SET_BORDER_HEIGHT = "Set border height";
        public static string CHANGE_BORDER_POSITION = "Change border position";
        public static string CHANGE_CORNER_TYPE = "Change corner type";
        public static string CHANGE_BORDER_TILE = "Change border tile";
        public static string SET_BORDER_DISTANCE = "Set border region distance";
        #endregion

        #region[Commands_FreeBorder]
        /// <summary>
        /// The free and simple border creation texts differ only in the adjective. Only the free
        /// border has an edit text.
        /// </summary>
        public static string CREATE_FREE_BORDER = "Create free border";
        public static string CREATE_SIMPLE_BORDER = "Create simple border";

        public static string EDIT_FREE_BORDER = "Edit free border";

        #endregion[Commands_FreeBorder]

        #region[ResetDraftElements]
        /// <summary>
        /// REMOVE_ALL_EXCEPT_CREATED_BY_USER and REMOVE_ALL_CREATED_BY_USER name complementary sets
        /// of draft elements. RESET_DRAFT_ELEMENTS combines a reset with deleting the user-created
        /// ones.
        /// </summary>
        public static string REMOVE_DRAFT_ELEMENT = "Remove draft element";
        public static string REMOVE_ALL_DRAFT_ELEMENTS = "Remove all draft elements";
        public static string REMOVE_ALL_EXCEPT_CREATED_BY_USER = "Delete all except created by user";
        public static string REMOVE_ALL_CREATED_BY_USER = "Delete all created by user";
        public static string RESET_DRAFT_ELEMENTS = "Reset and delete all created by user";
        /// <summary>
        /// RESET_DIMENSIONS and RESET_DIMENSIONS_FOR_ALL_PAGES differ only in scope. The second
        /// names every page.
        /// </summary>
        public static string RESET_DIMENSIONS = "Reset dimensions";
        public static string RESET_DIMENSIONS_FOR_ALL_PAGES = "Reset dimensions for all pages";
        #endregion

        #region[Create Draft Elements]
        /// <summary>
        /// These are the three creation texts for draft elements.
        /// </summary>
        public static string CREATE_DIMENSION = "Create dimension";
        public static string CREATE_LABEL = "Create label";
        public static string CREATE_TILE_SIZE_DIMENSION = "Create tile size dimension";
        #endregion[Create Draft Elements]

        #region[Change Dimensions]
        /// <summary>
        /// The eight setters follow "Set &lt;quantity&gt; of the dimension". The last two texts
        /// apply a font or properties to all dimensions.
        /// </summary>
        public static string SET_DIMENSION_SHIFT = "Set shift of the dimension";
        public static string SET_DIMENSION_VALUE = "Set value of the dimension";
        public static string SET_DIMENSION_VISIBILITY = "Set visibility of the dimension";
        public static string SET_DIMENSION_TEXT = "Set text of the dimension";
        public static string SET_DIMENSION_COLOR = "Set color of the dimension";
        public static string SET_DIMENSION_FONT = "Set font of the dimension";
        public static string SET_DIMENSION_FONT_SIZE = "Set size of the font of dimension";
        public static string SET_DIMENSION_THICKNESS = "Set thickness of the dimension line";
        public static string APPLY_FONT_TO_ALL_DIMENSIONS = "Apply font to all dimensions";
        public static string APPLY_PROPERTIES_TO_ALL_DIMENSIONS = "Apply properties to all dimensions";
        #endregion[Commands_Dimension_Properties]

        #region[Change Labels]
        /// <summary>
        /// These are label texts. Most follow "Set &lt;quantity&gt; of the label", and the first
        /// text applies properties to every label.
        /// </summary>
        public static string APPLY_PROPERTIES_TO_ALL_LABELS = "Apply properties to all labels";
        public static string SET_LABEL_PROPERTIES = "Set label properties";
        public static string SET_LABEL_FONT_SIZE = "Set size of the font of label";
        public static string SET_LABEL_FONT_STYLE = "Set style of the font of label";
        public static string SET_LABEL_COLOR = "Set color of the label";
        public static string SET_LABEL_TEXT = "Set text of the label";
        public static string SET_LABEL_ANGLE = "Set angle of the label";
        public static string SET_LABEL_BACKGROUNDCOLOR = "Set background color of the label";
        public static string SET_LABEL_FRAME_COLOR = "Set frame color of the label";
        public static string SET_LABEL_FONT = "Set font of the label";
        public static string EDIT_LABEL = "Edit label";
        #endregion[Set Label Props]

        #region[Dimension Label and Line Editor]
        /// <summary>
        /// These are line and dimension editor texts.
        /// </summary>
        public static string EDIT_LINE = "Edit line";
        public static string EDIT_DIMENSION = "Edit dimension";
        #endregion[Dimension Label and Line Editor]

        #region[Edit Draft Elements]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string EDIT_DRAFT_ELEMENTS = "Edit draft elements";
        #endregion

        #region[ Set Hatch and Output Symbol]
        /// <summary>
        /// These are hatch and output symbol texts. The symbol setters follow "Set &lt;quantity&gt;
        /// of the output symbol", and MOVE_ELEVATION_MARK sits in the same group.
        /// </summary>
        public static string SET_HATCH = "Set hatch";
        public static string CREATE_OUTPUT_SYMBOL = "Create output symbol";
        public static string EDIT_OUTPUT_SYMBOL = "Edit output symbol";
        public static string SET_OUTPUT_SYMBOL_ANGLE = "Set angle of the output symbol";
        public static string SET_OUTPUT_SYMBOL_COLOR = "Set color of the output symbol";
        public static string SET_OUTPUT_SYMBOL_HEIGHT = "Set height of the output symbol";
        public static string SET_OUTPUT_SYMBOL_WIDTH = "Set width of the output symbol";
        public static string MOVE_ELEVATION_MARK = "Move elevation mark";
        #endregion[Set Hatch and Output Symbol]

        #region[Change Lines]
        /// <summary>
        /// These are line texts. SET_APPLY_PROPERTIES_TO_ALL_LINES begins with "Apply" in its text
        /// despite its prefix.
        /// </summary>
        public static string CREATE_LINE = "Create line";
        public static string SET_LINE_COLOR = "Set color of the line";
        public static string SET_LINE_WIDTH = "Set width of the line";
        public static string SET_LINE_ARROWHEAD = "Set line arrowhead";
        public static string SET_LINE_STYLE = "Set line style";
        public static string SET_APPLY_PROPERTIES_TO_ALL_LINES = "Apply properties to all lines";
        public static string ALIGN_TEXT = "Align text";
        #endregion[Change Lines]

        #region [Dimension Text Editor]
        /// <summary>
        /// Text strings for dimension editor
        /// </summary>
        public static string TILE_ELEMENT = "Tile element";
        #endregion [Dimension Text Editor]

        #region[ApplyTileVariation]

        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string APPLY_TILING_VARIATION = "Apply tiling variation";

        #endregion[ApplyTileVariation]      

        #region[Commands_AddSkirtingBoards]
        /// <summary>
        /// PLACE_SKIRTING_TO_ROOM and REMOVE_SKIRTING_FROM_ROOM are a matched place and remove
        /// pair.
        /// </summary>
        public static string PLACE_SKIRTING_TO_ROOM = "Place skirting to the room";
        public static string REMOVE_SKIRTING_FROM_ROOM = "Remove skirting from the room";
        #endregion[Commands_AddSkirtingBoards]

        #region [Change tiling orientation of region]
        /// <summary>
        /// The schema text and the orientation text are separate fields that differ in word order.
        /// </summary>
        public static string CHANGE_REGION_TILING_SCHEMA = "Change region tiling schema";
        public static string CHANGE_REGION_TILING_ORIENTATION = "Change tiling orientation of region";
        #endregion[ChangeRegionTilingOrientation]

        #region[Transformations of Tile]
        /// <summary>
        /// These are rotate and flip texts for decorations and tiles.
        /// </summary>
        public static string ROTATE_DECORATION = "Rotate decoration";
        public static string FLIP_DECORATION = "Flip decoration";
        public static string ROTATE_TILE = "Rotate tile ";
        public static string FLIP_TILE = "Flip tile texture";
        #endregion SelectTransformation
        
        #region [Add/Remove Decoration]
        /// <summary>
        /// ADD_DECORATION and REMOVE_DECORATION are a matched pair.
        /// </summary>
        public static string ADD_DECORATION = "Add decoration";
        public static string REMOVE_DECORATION = "Remove decoration";
        #endregion[Add/Remove Decoration]

        #region[Set Tile Joint Color]
        /// <summary>
        /// The wall and floor joint color texts differ only in the surface named.
        /// </summary>
        public static string SET_WALL_JOINTS_COLOR = "Set wall joints color";
        public static string SET_FLOOR_JOINTS_COLOR = "Set floor joints color";
        #endregion[Set Tile Joint Color]

        #region [SetRegionGrout]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string SET_REGION_GROUT = "Set region grout";
        #endregion

        #region[Commands_CreateTilingBoardRegion_CreateTilingRegionForFloorBoard]
        /// <summary>
        /// These are texts for creating a tiling board region and for tiling the floor with the
        /// floor board.
        /// </summary>
        public static string CREATE_TILING_BOARD_REGION = "Create tiling board region";
        public static string TILE_FLOOR_WITH_THE_FLOOR_BOARD = "Tile Floor with the Floor Board";
        #endregion[Commands_CreateTilingBoardRegion_CreateTilingRegionForFloorBoard]

        #region[Commands_ModifyWallBoard]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string MODIFY_WALLBOARD = "Modify Wall Board";
        #endregion[Commands_ModifyWallBoard]

        #region [Wallboard Command Strings]
        /// <summary>
        /// These are wall board texts. The two section modes below carry their own inline notes.
        /// </summary>
        public static string APPLY_WALLBOARD_STYLE_TO_ALL = "Apply style to all boards";
        public static string OPEN_IN_WALLBOARD_ASSISTANT = "Open in Wall Board Assistant";

        /// <summary>
        /// The section and all-walls texts are worded for the wall board context of this group.
        /// </summary>
        public static string WALLBOARD_DELETE_SECTION = "Delete section";
        public static string WALLBOARD_APPLY_CHANGES_ON_ALL_WALLS = "Apply changes on all walls";

        public static string WALLBOARD_SECTION_FILL_HEIGHT = "Fill"; // custom height section mode
        public static string WALLBOARD_SECTION_ABSOLUTE_HEIGHT = "Absolute height"; // custom height section mode
        #endregion[Wallboard Command Strings]

        #region[Commands_TileAllSurfaces]
        /// <summary>
        /// These are "Tile all" texts with and without a board. The shorter texts drop the word
        /// "Surfaces".
        /// </summary>
        public static string TILE_ALL_SURFACES_WITH_THE_BOARD = "Tile all Surfaces with the Board";
        public static string TILE_ALL_WITH_THE_BOARD = "Tile all with the Board";
        public static string TILE_ALL_SURFACES = "Tile all surfaces";
        public static string TILE_ALL = "Tile all";
        #endregion[Commands_TileAllSurfaces]

        #region [Tile Surface Command Strings]
        /// <summary>
        /// The three surface tiling texts differ only in the board named, or in having none.
        /// </summary>
        public static string TILE_THE_SURFACE_WITH_THE_WALL_BOARD = "Tile the surface with the wall board";
        public static string TILE_THE_SURFACE_WITH_THE_FLOOR_BOARD = "Tile the surface with the floor board";
        public static string TILE_THE_SURFACE = "Tile the surface";
        #endregion[Tile Surface Command Strings]

        #region[Commands_AddRegionsToBasket_TileRegion...]
        /// <summary>
        /// These are region texts for tiling, replacing, parquet, the two boards, texturing and
        /// deleting tiles.
        /// </summary>
        public static string TILE_THE_REGION = "Tile the region";
        public static string REPLACE_THE_TILE = "Replace tile";
        public static string PLACE_PARQUET_ON_THE_REGION = "Place Parquet on the Region";
        public static string TILE_THE_REGION_WITH_THE_WALL_BOARD = "Tile the region with the wall board";
        public static string TILE_THE_REGION_WITH_THE_FLOOR_BOARD = "Tile the region with the floor board";
        public static string TEXTURE_THE_REGION = "Texture the region";
        public static string DELETE_TILES = "Delete tiles from region";
        #endregion

        #region[Commands_TilingRegion_FreeBorderRegion]
        /// <summary>
        /// This is a single text in its own region, title-cased.
        /// </summary>
        public static string TILE_FREE_BORDER_REGION = "Tile Free Border Region";
        #endregion

        #region[Commands_TileSimpleBorderRegion]
        /// <summary>
        /// This is a single text in its own region, title-cased.
        /// </summary>
        public static string TILE_SIMPLE_BORDER_REGION = "Tile Simple Border Region";
        #endregion[Commands_TileSimpleBorderRegion]
        #region[Commands_TileAllWalls]
        /// <summary>
        /// These are texts for tiling all walls, all checked surfaces, and all walls with the wall
        /// or floor board.
        /// </summary>
        public static string TILE_ALL_WALLS = "Tile all walls";
        public static string TILE_ALL_CHECKED_SURFACES = "Tile all checked surfaces";
        public static string TILE_ALL_WALLS_WITH_THE_WALL_BOARD = "Tile all Walls with the Wall Board";
        public static string TILE_ALL_WALLS_WITH_THE_FLOOR_BOARD = "Tile all Walls with the Floor Board";
        #endregion[Commands_TileAllWalls]

        #region[Commands_TilingMuralGroup...]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string TILE_MURAL_GROUP = "Tile mural group";
        #endregion

        #region[Commands_TileMuralFeces...]
        /// <summary>
        /// These are mural face tiling texts with no board, the wall board or the floor board.
        /// </summary>
        public static string TILE_MURAL_FACES = "Tile mural faces";
        public static string TILE_MURAL_FACES_WITH_THE_WALL_BOARD = "Tile mural faces with the wall board";
        public static string TILE_MURAL_FACES_WITH_THE_FLOOR_BOARD = "Tile mural faces with the floor board";
        #endregion

        #region[Commands_TilingApertureSides...]
        /// <summary>
        /// This is a single text. The board variant appears in its own group further down.
        /// </summary>
        public static string TILE_APERTURE_SIDES = "Tile aperture sides";
        #endregion[Commands_TilingApertureSides...]

        #region[Commands_TileRoofDormer]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string TILE_ROOFDORMER = "Tile roof dormer";
        #endregion[Commands_TileRoofDormer]

        #region[Commands_TileMuralCaps...]
        /// <summary>
        /// These are mural cap tiling texts with no board, the wall board or the floor board.
        /// </summary>
        public static string TILE_MURAL_CAPS = "Tile mural caps";
        public static string TILE_MURAL_CAPS_WITH_THE_WALL_BOARD = "Tile mural caps with the wall board";
        public static string TILE_MURAL_CAPS_WITH_THE_FLOOR_BOARD = "Tile mural caps with the floor board";
        #endregion

        #region[Commands_TileFloor]
        /// <summary>
        /// These are floor tiling texts, without a board and with the wall board.
        /// </summary>
        public static string TILE_FLOOR = "Tile the floor";
        public static string TILE_FLOOR_WITH_THE_WALL_BOARD = "Tile floor with the wall board";
        #endregion[Commands_TileFloor]

        #region[Commands_Optimize_SetTilingStart...]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string MOVE_STARTING_POINT = "Move starting point";
        #endregion
        #region[Set Tile Grid Angle]
        /// <summary>
        /// This is a single title-cased text in its own region.
        /// </summary>
        public static string SET_TILE_GRID_ANGLE = "Set Tile Grid Angle";
        #endregion
        #region[Set Region Joint]
        /// <summary>
        /// The region joint setter sits beside three ceiling tiling texts. Regions only fold code
        /// in the editor and do not affect the fields.
        /// </summary>
        public static string SET_REGION_JOINT = "Set joint size of the region";
        public static string TILE_CEIL = "Tile Ceiling";
        public static string TILE_CEIL_WITH_THE_WALL_BOARD = "Tile ceiling with the wall board";
        public static string TILE_CEIL_WITH_THE_FLOOR_BOARD = "Tile ceiling with the floor board";
        #endregion[Set Region Joint]

        #region[Commands_TileApertureSidesWithBoard]
        /// <summary>
        /// This is the wall board variant of TILE_APERTURE_SIDES above.
        /// </summary>
        public static string TILE_APERTURE_SIDES_WITH_THE_WALL_BOARD = "Tile aperture sides with the wall board";
        #endregion

        #region[Region Tile Command Exceptions]
        /// <summary>
        /// Messages for exceptions thrown when working on regions like in SurfaceHelper Class
        /// </summary>
        public static string SELECTED_DECO_TILE_SIZE_DOESNT_EQUAL_SURFACE_TILE_SIZE = "Selected decoration tile size does not equal surface tile size.";
        #endregion

        #region[Commands_TextureRegions]
        /// <summary>
        /// These are texturing texts for each kind of target. Most begin with "Place texture on".
        /// </summary>
        public static string TEXTURE_ALL_SURFACES = "Texture all surfaces";
        public static string TEXTURE_ALL_WALLS = "Place texture on all walls";
        public static string TEXTURE_MURAL_FACES = "Place texture on all mural faces";
        public static string TEXTURE_MURAL_GROUP = "Place texture on all mural faces in the group";
        public static string TEXTURE_APERTURE_SIDES = "Place texture on all sides of aperture";
        public static string TEXTURE_MURAL_CAPS = "Place texture on top and bottom of a mural";
        public static string TEXTURE_FLOOR = "Place texture on the floor";
        public static string TEXTURE_CEILING = "Place texture on the ceiling";
        public static string TEXTURE_ROOFDORMER = "Place texture on roof dormers";
        #endregion[Commands_TextureRegions]

        /// <summary>
        /// From here to ERROR_EXPORT_VRML the fields sit outside any region. Many are full
        /// sentences ending in a period, unlike the command texts above.
        /// </summary>
        public static string CHANGE_DRAMETRO_PROPERTIES = "Change DRAMETRO properties";
        public static string NOTHING_TO_SAVE = "Nothing to save.";
        public static string PLEASE_SELECT_GROUP_OBJECT = "Please select group object.";
        /// <summary>
        /// NAME_IS_EMPTY states the problem, and PLEASE_ENTER_NAME asks for the missing value.
        /// </summary>
        public static string NAME_IS_EMPTY = "Name is empty.";
        public static string PLEASE_ENTER_NAME = "Please enter name.";
        /// <summary>
        /// FILE_ALREADY_EXIST reports the clash. OVERWRITE and ENTER_ANOTHER_NAME are the two
        /// responses worded for it.
        /// </summary>
        public static string FILE_ALREADY_EXIST = "File already exists.";
        public static string OVERWRITE = "Overwrite";
        public static string ENTER_ANOTHER_NAME = "Please enter another name.";
        public static string NO_LAYOUT_VARIANTS_FOR_ROOM = "There are no layout variants";
        /// <summary>
        /// These three light messages each end in a period and contain no light name or count.
        /// </summary>
        public static string CANNOT_REMOVE_SYSTEM_LIGHT = "Cannot remove system light.";
        public static string IMPOSSIBLE_DELETE_LIGHT = "Impossible to delete light.";
        public static string THERE_SHOULD_BE_AT_LEAST_ONE_LIGHT_IN_THE_ROOM = "There should be at least one light in the room.";
        public static string CANT_CREATE_SANI_MURAL = "Cannot create sani mural.";
        public static string SANI_OBJECT_NOT_AVAILABLE = "Sani object is not available.";
        public static string SANI_OBJECT_IS_IN_GROUP = "Sani object is in the group.";
        public static string CANNOT_SAVE_GROUP = "Cannot save group.";
        /// <summary>
        /// Both export error texts lack a final period, unlike most messages in this block.
        /// </summary>
        public static string ERROR_EXPORT_DXF = "Error exporting to DXF format";
        public static string ERROR_EXPORT_VRML = "Failed to export in VRML format";
        #region[ArchitectureExport]
        /// <summary>
        /// for acrhitecture export (value from the constuctor of ArchitectorExport - it is describing where export to)
        /// </summary>
        public static string DDM_BUILDING = "Building";
        public static string DDM_METALBUILDING = "Metal building";
        public static string DDM_ARCHITECT = "Architect";
        #endregion
        #region[FloorOptimizationWarning]
        /// <summary>
        /// This message is phrased as a yes or no question, so it suits a confirmation prompt
        /// rather than a plain notice.
        /// </summary>
        public static string SWITCH_FLOOR_OPTIMIZATION_OFF = "Starting point has been changed manually. Do you want to disable auto-optimization of floor tiling?";
        #endregion
        #region[Commands_Lights]
        /// <summary>
        /// Lights
        /// </summary>
        public static string SET_LIGTH_COLOR = "Set color of the light";
        /// <summary>
        /// These are light setters that follow "Set &lt;quantity&gt; of the light". The two
        /// visibility texts begin with "Switch on/off".
        /// </summary>
        public static string SET_LIGTH_BRIGHTNESS = "Set brightness of the light";
        public static string SET_LIGTH_RADIUS = "Set radius of the light";
        public static string SET_LIGTH_MOUNTINGHEIGHT = "Set mounting height of the light";
        public static string SET_LIGTH_XDISTANCE = "Set x-distance of the light";
        public static string SET_LIGTH_YDISTANCE = "Set y-distance of the light";
        public static string SET_LIGTH_SHADOW = "Set drop shadow of the light";
        public static string SET_LIGTH_VISIBLE = "Switch on/off the light";
        /// <summary>
        /// SET_LIGHTS_VISIBLE and the two "of lights" distance texts below are the plural,
        /// many-light forms of the single-light texts.
        /// </summary>
        public static string SET_LIGHTS_VISIBLE = "Switch on/off lights";
        public static string SET_GLOBAL_HIGHLIGHT = "Set global highlight";
        public static string RESET_LIGHTS = "Reset all automatic lights";
        public static string SET_LIGHT_SHADOWS_QUALITY = "Set shadows quality of the light";
        public static string SET_LIGTHS_XDISTANCE = "Set x-distance of lights";
        public static string SET_LIGTHS_YDISTANCE = "Set y-distance of lights";
        /// <summary>
        /// LED Lights 
        /// </summary>
        public static string SET_LIGTH_USE_TEMPERATURE = "Set using temperature of the light";
        /// <summary>
        /// These are further light setters with the same "of the light" ending.
        /// </summary>
        public static string SET_LIGTH_TEMPERATURE = "Set temperature of the light";
        public static string SET_LIGTH_IS_GI_SOURCE = "Set global illumination source of the light";
        public static string SET_LIGTH_IS_RECESSED_SOURCE = "Set recessed source of the light";
        public static string SET_LIGTH_IES_MAP = "Set IES map of the light";
        public static string SET_LIGTH_SOURCE_RADIUS = "Set source radius of the light";
        public static string SET_LIGTH_SOURCE_LENGTH = "Set source length of the light";
        /// <summary>
        /// MAKE_SAME_SPACE has no object in its text and sits among the light setters.
        /// </summary>
        public static string MAKE_SAME_SPACE = "Make same space";
        /// <summary>
        /// Light commands
        /// </summary>
        public static string ADD_LIGTH = "Add light";
        /// <summary>
        /// These are light creation, removal and transform texts. The niche/hole slash is part of
        /// the literal.
        /// </summary>
        public static string ADD_LED_LIGTH = "Add LED light";
        public static string CREATE_LIGTH_INSIDE_HOLLOW_OR_HOLE = "Create light inside the niche/hole";
        public static string REMOVE_LIGTH = "Remove light";
        public static string REMOVE_SELECTED_LIGTHS = "Remove selected lights";
        public static string CREATE_LIGTH = "Create light";
        public static string TRANSFORM_LIGTH = "Transform light";
        #endregion[Commands_Lights]

        #region[AddLightingMode]
        public static string CREATE_LIGHTING_MODE = "Create lighting mode";
        /// <summary>
        /// BACK, FRONT and CENTER are whole words. They are separate from the single-letter BACK_
        /// and FRONT_ near the top.
        /// </summary>
        public static string BACK = "Back";
        public static string FRONT = "Front";
        public static string CENTER = "Center";
        #endregion
        #region[TransformOutlinedMural]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string TRANSFORM_OUTLINED_MURAL = "Transform mural";
        #endregion
        #region[Set lighting mode for group]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string SET_LIGHTING_MODE = "Set lighting mode";
        #endregion
        #region[ChangeMaterial_ApplyUVWBoxMapping]
        /// <summary>
        /// These are material and UVW box mapping texts. The mapping text is title-cased.
        /// </summary>
        public static string CHANGE_MATERIAL = "Change material";
        public static string APPLY_UVW_BOX_MAPPING = "Apply UVW Box Mapping";
        #endregion
        #region[ChangeTileProperties]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string CHANGE_TILE_PROPERTIES = "Change tile properties";
        #endregion
        #region[Sun and Sky strings]
        /// <summary>
        /// Surface And Sky
        /// </summary>
        public static string RESET_SUN_AND_SKY = "Reset Sun and Sky";
        /// <summary>
        /// Sun strings
        /// </summary>
        public static string SET_SUN_AZIMUTH = "Set azimuth of the Sun";
        /// <summary>
        /// These are Sun setters. Most follow "Set &lt;quantity&gt; of the Sun" with a capital S,
        /// and the visibility text uses "Switch on/off".
        /// </summary>
        public static string SET_SUN_VISIBLE = "Switch on/off the Sun";
        public static string SET_SUN_SHADOW = "Set shadow of the Sun";
        public static string SET_SUN_ALTITUDE = "Set altitude of the Sun";
        public static string SET_SUN_BRIGHTNESS = "Set brightness of the Sun";
        public static string SET_SUN_COLOR = "Set color of the Sun";
        public static string SET_SUN_SHADOW_SOFTNESS = "Set shadow softness of the Sun";
        public static string SET_SUN_SHADOWS_QUALITY = "Set shadows quality of the Sun";
        /// <summary>
        /// Sky strings
        /// </summary>
        public static string SET_SKY_VISIBLE = "Switch on/off the sky";
        /// <summary>
        /// These are sky and environment setters. Some omit "of the sky".
        /// </summary>
        public static string SET_GROUND_COLOR = "Set ground color";
        public static string SET_SKY_RED_BLUE_SHIFT = "Set red/blue shift of the sky";
        public static string SET_SKY_BRIGHTNESS = "Sky brightness";
        public static string SET_SKY_HORIZON_BLUR = "Set horizon blur";
        public static string SET_SKY_HORIZON_HEIGHT = "Set horizon height";
        public static string SET_SKY_ROTATION_ANGLE = "Set rotation angle";
        public static string SET_ENVIRONMENT_SCALE = "Set environment scale";
        public static string SET_SKY_SATURATION = "Set saturation of the sky";
        public static string SET_SKY_TRANSPARECY_USING = "Set transparency using of the sky";
        #endregion[Sun and Sky strings]

        #region[CreateMural]
        /// <summary>
        /// This is the mural creation text, with the two texts for moving objects into and out of a
        /// group.
        /// </summary>
        public static string CREATE_MURAL = "Create mural";
        /// <summary>
        /// MOVE_MURAL_FROM_GROUP_TO_TOP and MOVE_ROOM_OBJECT_FROM_GROUP_TO_TOP hold the same text,
        /// as do MOVE_MURAL_TO_GROUP and MOVE_ROOM_OBJECT_TO_GROUP. The shown text alone does not
        /// tell a mural move from a room object move.
        /// </summary>
        public static string MOVE_MURAL_FROM_GROUP_TO_TOP = "Move objects from group";
        public static string MOVE_MURAL_TO_GROUP = "Move objects to group";
        #endregion
        #region[MoveObjects_To_FromGroup]
        public static string MOVE_ROOM_OBJECT_FROM_GROUP_TO_TOP = "Move objects from group";
        public static string MOVE_ROOM_OBJECT_TO_GROUP = "Move objects to group";
        #endregion

        #region[Mural]
        /// <summary>
        /// FILL_WITH_WATER and RELEASE_WATER are a matched pair.
        /// </summary>
        public static string FILL_WITH_WATER = "Fill with water";
        public static string RELEASE_WATER = "Release water";
        #endregion
        #region[GroupObject]
        public static string MOVE_GROUP_OBJECT_FROM_GROUP_TO_TOP = "Move objects to group";
        public static string MOVE_GROUP_OBJECT_TO_GROUP = "Move objects to group";
        #endregion

        #region[SaniMuralGroup]
        /// <summary>
        /// This is a single text in its own region.
        /// </summary>
        public static string SANI_MURAL_GROUP = "Sani mural group";
        #endregion
        #region[Group]
        /// <summary>
        /// The wording covers every group.
        /// </summary>
        public static string DELETE_ALL_GROUPS = "Delete all groups";
        #endregion
        #region[CustomOutputPage]
        /// <summary>
        /// These are custom output page texts for pages, pictures and page elements. The scale and
        /// angle setters end in "to page element".
        /// </summary>
        public static string CUSTOM_OUTPUT_PAGE = "Custom page";
        public static string ADD_PLAN_PAGE = "Add plan page";
        public static string ADD_PICTURE = "Add picture";
        public static string CREATE_ELEMENT_ON_OUTPUT_PAGE = "Create element on the page";
        public static string DELETE_ELEMENT_FROM_OUTPUT_PAGE = "Delete element from the page";
        public static string TRANSFORM_ELEMENT_ON_OUTPUT_PAGE = "Transform element on the page";
        public static string SET_SCALE_TO_PAGE_ELEMENT = "Set scale to page element";
        public static string SET_ANGLE_TO_PAGE_ELEMENT = "Set angle to page element";
        public static string DELETE_CUSTOM_OUTPUT_PAGE = "Delete custom output page";
        public static string CREATE_CUSTOM_OUTPUT_PAGE = "Create custom output page";
        #endregion

        #region[CustomPages]
        /// <summary>
        /// These are custom page texts. RESET_PAGE_SETTINGS and RESET_SETTINGS_FOR_ALL_PAGES differ
        /// only in scope.
        /// </summary>
        public static string CREATE_CUSTOM_PAGE = "Create custom page";
        public static string DELETE_PAGE = "Delete page";
        public static string CREATE_ELEVATION_PAGE = "Create elevation page";
        public static string SET_CUSTOM_PAGE_SETTINGS = "Set custom settings for page";
        public static string RESET_PAGE_SETTINGS = "Reset page settings";
        public static string RESET_SETTINGS_FOR_ALL_PAGES = "Reset settings for all pages";
        public static string MOVE_PAGE_ELEMENTS = "Move page elements";
        public static string SAVE_TO_TEMPLATE = "Save to template";
        public static string SET_DEFAULT_PAGES = "Set default pages";
        #endregion

        #region[ApplyConfiguration]
        /// <summary>
        /// APPLY_CONFIGURATION and SAVE_CONFIGURATION are a matched apply and save pair.
        /// </summary>
        public static string APPLY_CONFIGURATION = "Apply configuration";
        public static string SAVE_CONFIGURATION = "Save configuration";
        #endregion
    }
}
