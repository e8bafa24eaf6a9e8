/*
 * Holds English tooltip texts for the drawing, placing, tiling and editing tools as public static
 * string fields on a StringTranslator subclass, grouped by tool with a blank line between groups.
 * The fields are neither const nor readonly, so any code can assign new text at run time, and
 * later reads see the new value. A single instance is created during type initialization and
 * exposed through Instance, typed as the StringTranslator base.
 */
using System;

using Priteza.Framework.Module.Resource;

namespace Priteza.Framework.UI
{
	/// <summary>
	/// Declares no overrides, so apart from the string fields and the singleton all behaviour comes
	/// from StringTranslator.
	/// </summary>
	public class ToolTipStrings : StringTranslator
	{
		/// <summary>
		/// Code refers to these entries by field name, so a text can be reworded without touching
		/// callers, but renaming a field breaks every reference to it.
		/// </summary>
		public static string OPEN_HELP_TOPIC = "Open help topic (F1)";

		/// <summary>
		/// The four wall-drawing hints form one set, covering repeated clicks, SHIFT for orthogonal
		/// locking, CTRL for curved walls and typed lengths confirmed with Enter.
		/// </summary>
		public static string CLICK_AND_DRAG_CURSOR_DRAW_ROOM_SHAPE = "Click repeatedly to draw your own room.";
		public static string HOLD_SHIFT_LOCK_ORTHOGONAL_DRAWING = "Hold SHIFT to lock/unlock orthogonal drawing.";
		public static string HOLD_CONTROL_TO_CREATE_CURVED_WALL = "Hold CTRL while drawing to create a curved Wall.";
		public static string INPUT_DIGITS_AND_PRESS_ENTER_TO_SET_WALL_LENGTH = "To set the exact length of a wall input the value directly on your keyboard  while drawing and press Enter.";

		/// <summary>
		/// The field name speaks of moving the cursor while the text asks for a click; users only
		/// ever see the text, so the name does not need to match it.
		/// </summary>
		public static string MOVE_CURSOR_ALONG_WALL_TO_PLACE_DOOR = "Click on desired position on a wall to place the door.";
		public static string RIGHT_CLICK_OPENS_CONSTRUCTION_ASSISTANT_WITH_DOORS = "Right click on button opens the construction assistant where you can choose from several doors: glass, sliding, custom etc.";

		public static string MOVE_CURSOR_OVER_WALL_TO_PLACE_WINDOW = "Click on desired position on a wall to place window.";
		public static string RIGHT_CLICK_OPENS_CONSTRUCTION_ASSISTANT_WITH_WINDOWS = "Right click on button opens the construction assistant where you can choose from several window types, edit and save your modifications.";

		/// <summary>
		/// This block mixes two tools: the entries up to the copy&amp;paste hint concern hollows
		/// (the text also says niche), and the last three concern holes.
		/// </summary>
		public static string MOVE_CURSOR_OVER_WALL_TO_PLACE_HOLLOW = "Click on desired position on a wall or mural to place the niche.";
		public static string USE_MULTIPLE_HOLLOWS_CREATE_RACKS_AND_SHELVES = "Use multiple hollows to create racks and shelves straight in the wall.";
		public static string DRAW_HOLLOW_YOUR_OWN_SHAPE = "Draw a free hollow in wall or mural view.";
		public static string DOUBLE_CLICK_WHILE_DRAWING_FINISHES_CREATING_SHAPE = "Double clicking while drawing completes the shape automatically.";
		public static string YOU_CAN_COPY_PASTE_CREATED_HOLLOWS = "You can copy&paste created hollows.";
		public static string DRAW_HOLE_IN_WALL_OR_MURAL_VIEW = "Draw a hole in  wall or mural view.";
		public static string HOLD_CTRL_WHILE_DRAWING_MAKE_CURVED_SIDE = "Hold CTRL while drawing to make a curve.";
		public static string HOLES_OFTEN_USED_FOR_ARCHWAYS_OR_DOORWAYS = "Holes are often used to create archways or artistic doorways.";

		public static string CLICK_TO_PLACE_COUNTERTOP = "Click on desired position in the room to place the countertop.";

		public static string CLICK_TO_PLACE_PIPE_SHAFT = "Click on desired position in the room to place the pipe shaft.";

		/// <summary>
		/// The free divider hint limits that mode to floor view, while the click-to-place hint
		/// states no view restriction.
		/// </summary>
		public static string MOVE_CURSOR_INSIDE_ROOM_TO_PLACE_DIVIDER = "Click on desired position in the room to place the divider.";
		public static string RIGHT_CLICK_TO_CHOOSE_DIVIDER_TYPE = "Right click to select divider type.";
		public static string USE_DIVIDERS_TO_CREATE_ADDITIONAL_ROOMS = "Use dividers to create additional rooms or areas.";
		public static string CLICK_TO_START_DIVIDER_DRAWING = "Click repeatedly to create a free divider  (available only in floor view).";
		public static string CLICK_TO_SET_NODE = "Click again to set the node";
		public static string DOUBLE_CLICK_TO_END_DRAWING = "Double click to end drawing";

		public static string MOVE_CURSOR_INSIDE_ROOM_TO_PLACE_BLOCK = "Click on desired position in the room to place the simple block.";
		/// <summary>
		/// The escaped quotes put the context menu command in literal quotation marks inside the
		/// shown text.
		/// </summary>
		public static string USE_CONVERT_TO_FREE_TO_CHANGE_SHAPE = "Right click to open context menu and select \"Convert into free mural\" to change shape of an existing block.";

		public static string CLICK_TO_PLACE_CORNER_MURAL = "Click on desired position in the room to place the corner-standing mural.";
		public static string USE_CORNER_MURALS_AS_PEDESTALS = "Use corner murals as pedestals for your Bathroom equipment.";

		public static string CLICK_TO_PLACE_COLUMN = "Click on desired position in the room to place the column.";

		/// <summary>
		/// Free murals can be drawn in floor or wall view according to the first text, and the
		/// second describes raising their mounting height for ceiling effects.
		/// </summary>
		public static string DRAW_FREE_SHAPED_MURAL = "Draw a free mural in floor or wall view.";
		public static string USE_FREE_MURAL_FOR_DECORATIVE_DIVIDING_WALLS = "Use free murals to build individual dividing walls or create fancy ceiling effects by increasing their mounting height.";

		public static string MOVE_CURSOR_TO_PLACE_CUSTOM_MURAL_OR_ROOM_OBJECT = "Click on desired position in the room to place mural or room object from the library.";
		public static string USE_SAVE_TO_LIBRARY_TO_SAVE_OBJECT = "Right click to open context menu and save object to library.";

		/// <summary>
		/// Both roof hints restrict the action to floor view, unlike the dormer and delimiter hints
		/// below, which allow wall view too.
		/// </summary>
		public static string MOVE_CURSOR_OVER_WALL_TO_CREATE_ROOF_BEVEL = "Click on desired position on a wall to create a roof bevel. In floor view mode only.";
		public static string MOVE_CURSOR_TO_ROOM_CORNER_TO_CREATE_ROOF_CORNER = "Move cursor to a corner of the room and click to create a roof corner. In Floor view mode only.";

		public static string CLICK_TO_PLACE_DORMER_ON_ROOF = "Click on desired position on the roof to place dormer.";
		public static string DORMER_PLACED_ONLY_ON_ROOF = "Dormer can be placed on a roof in floor or wall view.";

		public static string CREATE_ROOF_DELIMETER = "Click on desired position on the roof to place roof delimiter.";
		public static string ROOF_DELIMETER_PLACED_ONLY_ON_ROOF = "Roof delimiter can be placed only on the roof in floor and wall view.";
		public static string YOU_CAN_PLACE_DOORS_WINDOWS_IN_DELIMETER_AREA = "You can place doors and windows on the roof delimiter.";

		/// <summary>
		/// Region hints cover rectangular, round and free regions and point to later shape editing
		/// in edit mode and to creating regions in 3D.
		/// </summary>
		public static string MOVE_CURSOR_TO_CREATE_REGION = "Move cursor to the position where you want  to create the region.";
		public static string HOLD_LEFT_MOUSE_TO_DRAW_RECTANGULAR_REGION = "Click and move cursor while keeping left mouse button pressed to draw rectangular region.";
		public static string YOU_CAN_CREATE_AND_TILE_REGIONS_IN_3D = "You can create and tile regions directly in 3D.";
		public static string CREATE_ROUND_REGION = "Create a round Region.";
		public static string CLICK_AND_DRAG_CURSOR_TO_CREATE_CUSTOM_REGION = "Click repeatedly to create a free region.";
		public static string YOU_CAN_CHANGE_REGION_SHAPE = "You can subsequently change the region's shape in the edit mode.";

		/// <summary>
		/// The name mentions regions while the text speaks of inserting a decoration tile.
		/// </summary>
		public static string CLICK_AND_INSERT_REGION_USING_BRUSH_TOOL = "Click to insert decoration tile.";
		public static string RIGHT_CLICK_TO_CHOOSE_TILE = "Right click to choose a tile.";

		/// <summary>
		/// Tiling hints name ESC to cancel, dragging the grid starting point, and CTRL in 3D for
		/// moving several regions' tiling together.
		/// </summary>
		public static string MOVE_CURSOR_TO_PLACE_TILES = "Move cursor over the desired region and click to place selected tiles.";		
		public static string OPEN_DRAWING_LAYERS_CHECK_TILE_TEXTURE = "To see tile texture, activate this function in the drawing layers.";
		public static string PRESS_ESC_TO_CANCEL_TILING = "Press ESC to cancel tiling.";
		public static string HOLD_AND_DRAG_STARTING_POINT = "To optimize the tiling grid drag the starting point to the best position.";
		public static string HOLD_CTRL_IN_3D_SELECT_SEVERAL_REGIONS = "In 3D view hold CTRL and select several regions to move their tiling simultaneously.";

		public static string USE_BRUSH_TOOL_TO_PLACE_TEXTURE = "Click on selected surface to place texture.";

		public static string USE_BRUSH_TOOL_TO_PLACE_DECORATION = "Use the brush tool to place decoration tiles.";
		/// <summary>
		/// Gives a size rule for decoration tiles, namely that they must equal the base tile.
		/// </summary>
		public static string DECORATION_SIZE_MUST_BE_AS_BASE_TILE = "The size of the decoration tile must equal the used base tile.";
		public static string USE_BRUSH_TOOL_TO_REMOVE_DECO = "Use the eraser tool on the decoration you want to remove.";
        public static string USE_DELETE_ALL_TO_REMOVE_DECO = "To remove all placed decoration tiles at once use button \"Delete all\".";

		public static string USE_BRUSH_TOOL_TO_PLACE_PARQUET = "Click on selected surface to place parquet.";

        /// <summary>
        /// Both button captions appear in escaped quotation marks, so the text quotes them
        /// literally.
        /// </summary>
        public static string YOU_CAN_DELETE_SKIRTING_OR_PARQUET = "You can delete either skirting or parquet by clicking on \"Delete all skirting\" or resp. \"Delete parquet\".";

		/// <summary>
		/// Border hints cover horizontal, vertical, free and region borders, with SHIFT for placing
		/// borders continuously and Enter for closing a free contour.
		/// </summary>
		public static string PLACE_HORIZONTAL_BORDER_ON_TILED_REGION = "Place a horizontal border on the tiled region in Floor, Wall, Mural and 3D view.";
		public static string HOLD_SHIFT_PLACE_BORDERS_ON_ALL_WALLS = "Hold SHIFT to continuously place borders on multiple walls and murals.";

		public static string PLACE_VERTICAL_BORDER_ON_TILED_REGION = "Click on any tiled region to place a vertical border.";
		public static string PLACE_BORDER_ON_JOINT = "Activate snapping to place a Border right on the joint of base tiles.";

		public static string DRAW_BORDER_CUSTOM_SHAPE = "Draw a free border.";
		public static string PRESS_ENTER_TO_CLOSE_BORDER_CONTOUR = "Press Enter to close the border's contour automatically.";

		public static string CREATE_REGION_BORDER = "Move cursor inside or outside of the region you want to place the region border and click to place.";

		/// <summary>
		/// Profile and overlap hints both rely on right-click for choosing a profile type or
		/// overlap orientation.
		/// </summary>
		public static string CLICK_ON_EDGE_TO_PLACE_PROFILE = "Click on the brink to place an edge on it or place edges in the entire room.";
		public static string RIGHT_CLICK_SELECT_PROFILE_FROM_DATABASE = "Right click to select a profile type from the database.";
		public static string TO_PLACE_PROFILE_ACTIVATE_VIEW = "Place a profile on a mural or aperture directly in 3D or activate the respective view mode.";

		public static string CLICK_ON_EDGE_TO_CREATE_OVERLAP = "Click on the edge to create a tiling overlap on it.";
		public static string RIGHT_CLICK_CHOOSE_OVERLAP_ORIENTATION = "Right click to choose the overlap orientation.";

		public static string RIGHT_CLICK_OPEN_SANI_BROWSER = "Right click on button to open the sanitary browser.";
		public static string LEFT_CLICK_PLACE_LAST_USED_OBJECT = "Left click to place the last used object again.";

		/// <summary>
		/// The first group hint already includes CTRL+G, which PRESS_CTRL_G_TO_CREATE_GROUP repeats
		/// on its own.
		/// </summary>
		public static string YOU_CAN_CREATE_OBJECT_GROUPS = "You can group objects: Hold CTRL and select all the objects and murals you want to combine. Afterwards press CTRL+G.";
		public static string PRESS_CTRL_G_TO_CREATE_GROUP = "Press CTRL+G to create a group.";
		public static string YOU_CAN_EDIT_WHOLE_GROUP = "Now you can edit position of the whole group instead of every object separately.";
		public static string RIGHT_CLICK_OPEN_OBJECTS_LIBRARY = "Right click will open the Library.";
		public static string SAVE_WHOLE_GROUP_TO_LIBRARY = "Right click to open context menu and save entire group to library.";

		public static string FILL_SANITARY_WITH_WATER = "Move cursor over the sanitary object to select the water level and then click to apply water filling.";

		/// <summary>
		/// Point and spot light hints point the user to the light properties for colour, angle,
		/// position and orientation.
		/// </summary>
		public static string PLACE_NEW_POINT_LIGHT = "Click to place a  point light in the room.";
		public static string TO_SET_GENERAL_LIGHT_SHADE_CHANGE_COLOR = "To adjust the mood of light you can change the light color in the light's properties.";

		public static string PLACE_NEW_SPOT_LIGHT = "Click to place a  spot light in the room.";
		public static string TO_HIGHLIGHT_AREA_EDIT_LIGHT_PROPERTIES = "To highlight a specific area, edit light source's angle, position and orientation in floor or wall view.";

		/// <summary>
		/// The two dimension hints hold identical text in separate fields, so changing one leaves
		/// the other unchanged.
		/// </summary>
		public static string HOLD_AND_DRAG_CURSOR_OVER_PLAN_CREATE_ADDITIONAL_DIMENSION = "To create new dimensions click on starting point and hold cursor, drag it to endpoint and release to finish.";
		public static string USE_ZOOM_AND_SNAPPING_BE_MORE_PRECISE = "Use zoom and snapping to be more precise.";
		public static string HOLD_AND_DRAG_CURSOR_OVER_PLAN_CREATE_DIMENSION = "To create new dimensions click on starting point and hold cursor, drag it to endpoint and release to finish.";
		public static string CLICK_ON_END_POINT_SET_ADDITIONAL_DIMENSION_POINTS = "Click repeatedly to create chain dimension. To finish press Enter or double click.";

		/// <summary>
		/// Measurement hints describe click-and-drag to show tile size or grout information outside
		/// the tile itself.
		/// </summary>
		public static string CLICK_ON_TILE_TO_DISPLAY_ACTUAL_TILE_SIZE = "Click on a tile to display its size. Or click and drag aside to display the size outside the plan.";
		public static string CLICK_ON_TILED_REGION_TO_DISPLAY_GROUT_INFORMATION = "Click on the tiled area, drag the mouse and release in desired position to display Grout information.";

		/// <summary>
		/// Page layout hints cover pictures, output symbols and custom labels saved to the library.
		/// </summary>
		public static string SELECT_PICTURE_AND_PLACE_ON_PAGE = "Select a picture and place it on the page.";
		public static string RESIZE_PICTURE_WITH_DOUBLE_CLICK = "Resize picture with double click.";

		public static string SELECT_SYMBOLS_AND_LABELS_FROM_LIBRARY = "Select output symbols and saved labels from the library.";
		public static string SAVE_CUSTOM_LABEL_TO_LIBRARY = "Right click to open context menu and save custom label to library.";

		/// <summary>
		/// Projection hints give ENTER or double click as ways to finish, with SHIFT for diagonal
		/// sections.
		/// </summary>
		public static string DRAW_PROJECTION_LINE = "To define the position of the projection view line click on starting point and then on  the end point. Continue to create segments or finish with a double click or ENTER.";
		public static string PRESS_ENTER_TO_FINISH = "Press ENTER to finish.";
		public static string HOLD_SHIFT_TO_DRAW_DIAGONAL_SECTION = "Hold SHIFT to draw a diagonal section";

		public static string CLICK_TO_CREATE_DIVIDED_PROJECTION_LINE = "Right click to split projection line and adjust separately.";

		/// <summary>
		/// Unlike the sentences around them, these hold single words with no trailing period.
		/// </summary>
		public static string SHORTCUT = "Shortcut";
		public static string KEY_SPACE = "SPACE";

		/// <summary>
		/// Navigation and measuring tool hints each describe a click-and-drag gesture.
		/// </summary>
		public static string USE_HAND_CURSOR_TO_MOVE_VIEW = "Click and drag the cursor to pan.";

        public static string CLICK_TWO_POINTS_TO_SEE_DISTANCE = "Click on one point and drag cursor to another one to see the distance between them.";

		public static string SELECT_AREA_TO_ZOOM = "Click and drag cursor to select the area you want to zoom.";

		public static string CHOOSE_POINT_AND_DRAW_LINE_TO_OTHER_POINT = "Draw a line from a selected point to the point you want to set distance from.";

		public static string CLICK_TWO_POINTS_FOR_CENTERING = "To center an item between 2 points click on the starting point and drag cursor to the endpoint.";

		/// <summary>
		/// Edit mode hints describe the handles (white rectangles, a green circle, a green curved
		/// arrow) and the F2, Alt and Esc keys.
		/// </summary>
		public static string USE_WHITE_RECTANGLES_FOR_RESIZING = "Use white rectangles for resizing.";
		public static string CLICK_OBJECT_MIDDLE_TO_SET_POSITION = "Click in the middle of the object and drag it to set a new position.";
		public static string USE_GREEN_CIRCLE_TO_ROTATE = "Use the green circle to rotate the object.";
		public static string USE_GREEN_ARROW_TO_ROTATE = "Use the green curved arrow to rotate the object.";
		public static string EXIT_EDIT_MODE = "To exit edit mode click the Edit button again or double click on the object or Esc key.";
		public static string PRESS_F2_FOR_FREE_RESIZING = "Press F2 when object is in edit mode for free resizing.";
		public static string PRESS_ALT_TO_MOVE_UP_DOWN = "Press Alt to move object up and down.";

		/// <summary>
		/// Returns the single shared object typed as StringTranslator, so callers see only the base
		/// class members through it.
		/// </summary>
		public static StringTranslator Instance
		{
			get { return instance; }
		}
		/// <summary>
		/// Static initializers run in textual order, so every string field above already holds its
		/// text when this instance is constructed.
		/// </summary>
		private static readonly ToolTipStrings instance = new ToolTipStrings();
	}
}
