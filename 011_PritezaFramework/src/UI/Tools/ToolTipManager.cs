/*
 * Maps tool types and the current UI modes to status-bar tip text built from ToolTipStrings
 * constants, and pushes it to the UI. There are four text builders. GetMainTip and GetExtendedTip
 * work from a tool type. GetMainTipForEdit and GetExtendedTipForEdit work from Get.UIManager's
 * WorkMode and ViewMode while an object is being edited. SetToolTip and SetToolTipForEditMode read
 * the user's ShowTooltips setting, pick the matching pair of builders, and raise
 * PerformUITipChangedEvent in the ToolTip tip mode with the main and extended text. In the built
 * text, "\r\n" starts a new line and a single space joins phrases on the same line, so most tips
 * show as one or two lines.
 */
using System.Text;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI.Tools
{
    public class ToolTipManager
    {
        /// <summary>
        /// Shared instance created once when the type is initialised; callers use it rather than
        /// building their own.
        /// </summary>
        public static ToolTipManager Instance
        {
            get { return instance; }
        }

        //При обновлении вкладки с тулбаром следует менять основные и дополнительные подсказки здесь
        public string GetMainTip(ToolTypes type)
        {
            // Each case returns right away, so no case falls through into another. Several tool
            // types share a case where they need the same hint, and tool types that are not listed
            // get an empty string.
            switch (type)
            {
                case ToolTypes.DrawWalls:
                    return ToolTipStrings.CLICK_AND_DRAG_CURSOR_DRAW_ROOM_SHAPE;
                case ToolTypes.Door:
                    return ToolTipStrings.MOVE_CURSOR_ALONG_WALL_TO_PLACE_DOOR + "\r\n" +
                           ToolTipStrings.RIGHT_CLICK_OPENS_CONSTRUCTION_ASSISTANT_WITH_DOORS;
                // Corner windows show the same placement hint as ordinary windows.
                case ToolTypes.Window:
                case ToolTypes.CornerWindow:
                    return ToolTipStrings.MOVE_CURSOR_OVER_WALL_TO_PLACE_WINDOW + "\r\n" +
                           ToolTipStrings.RIGHT_CLICK_OPENS_CONSTRUCTION_ASSISTANT_WITH_WINDOWS;
                case ToolTypes.Hollow:
                    return ToolTipStrings.MOVE_CURSOR_OVER_WALL_TO_PLACE_HOLLOW;
                case ToolTypes.FreeHollow:
                    return ToolTipStrings.DRAW_HOLLOW_YOUR_OWN_SHAPE;
                case ToolTypes.Hole:
                    return ToolTipStrings.DRAW_HOLE_IN_WALL_OR_MURAL_VIEW + "\r\n" +
                           ToolTipStrings.HOLD_CTRL_WHILE_DRAWING_MAKE_CURVED_SIDE;
                case ToolTypes.DividerMural:
                    return ToolTipStrings.MOVE_CURSOR_INSIDE_ROOM_TO_PLACE_DIVIDER + "\r\n" +
                           ToolTipStrings.RIGHT_CLICK_TO_CHOOSE_DIVIDER_TYPE;
                case ToolTypes.CountertopMural:
                    return ToolTipStrings.CLICK_TO_PLACE_COUNTERTOP;
                case ToolTypes.DrawOutlinedMural:
                    // Gives two lines: how to start the drawing, then setting nodes and finishing
                    // with a double click on the same line.
                    return ToolTipStrings.CLICK_TO_START_DIVIDER_DRAWING + "\r\n" + ToolTipStrings.CLICK_TO_SET_NODE +
                           " " + ToolTipStrings.DOUBLE_CLICK_TO_END_DRAWING;
                case ToolTypes.BlockMural:
                    return ToolTipStrings.MOVE_CURSOR_INSIDE_ROOM_TO_PLACE_BLOCK;
                case ToolTypes.CornerMural:
                    return ToolTipStrings.CLICK_TO_PLACE_CORNER_MURAL;
                case ToolTypes.ColumnMural:
                    return ToolTipStrings.CLICK_TO_PLACE_COLUMN;
                case ToolTypes.DrawFreeMural:
                    return ToolTipStrings.DRAW_FREE_SHAPED_MURAL;
                // The text depends on the work mode as well as the tool. In Mural mode the
                // placement hint comes first and the two mouse-button hints share the second line.
                // In any other mode it gives two lines: the right-click library hint, then the
                // left-click hint.
                case ToolTypes.CustomMural:
                    if (Get.UIManager.WorkMode == WorkModes.Mural)
                    {
                        return ToolTipStrings.MOVE_CURSOR_TO_PLACE_CUSTOM_MURAL_OR_ROOM_OBJECT + "\r\n" +
                               ToolTipStrings.LEFT_CLICK_PLACE_LAST_USED_OBJECT + " " +
                               ToolTipStrings.RIGHT_CLICK_OPEN_OBJECTS_LIBRARY;
                    }
                    return ToolTipStrings.RIGHT_CLICK_OPEN_OBJECTS_LIBRARY + "\r\n" +
                           ToolTipStrings.LEFT_CLICK_PLACE_LAST_USED_OBJECT;
                case ToolTypes.RoofBevel:
                    return ToolTipStrings.MOVE_CURSOR_OVER_WALL_TO_CREATE_ROOF_BEVEL;
                case ToolTypes.RoofCorner:
                case ToolTypes.RoofCornerTriangular:
                    return ToolTipStrings.MOVE_CURSOR_TO_ROOM_CORNER_TO_CREATE_ROOF_CORNER;
                // All dormer variants share one placement hint.
                case ToolTypes.RoofDormer:
                case ToolTypes.RoofDormerRectangular:
                case ToolTypes.RoofDormerTriangular:
                case ToolTypes.RoofDormerHipped:
                case ToolTypes.RoofDormerSpan:
                case ToolTypes.RoofDormerGable:
                case ToolTypes.RoofDormerTopRounded:
                    return ToolTipStrings.CLICK_TO_PLACE_DORMER_ON_ROOF;
                case ToolTypes.RoofDelimiter:
                    return ToolTipStrings.CREATE_ROOF_DELIMETER;
                case ToolTypes.RectangleRegion:
                    return ToolTipStrings.MOVE_CURSOR_TO_CREATE_REGION + "\r\n" +
                           ToolTipStrings.HOLD_LEFT_MOUSE_TO_DRAW_RECTANGULAR_REGION;
                case ToolTypes.RoundRegion:
                    return ToolTipStrings.CREATE_ROUND_REGION;
                case ToolTypes.DrawFreeRegion:
                    return ToolTipStrings.CLICK_AND_DRAG_CURSOR_TO_CREATE_CUSTOM_REGION + "\r\n" +
                           ToolTipStrings.HOLD_CTRL_WHILE_DRAWING_MAKE_CURVED_SIDE;
                case ToolTypes.SingleTile:
                    return ToolTipStrings.CLICK_AND_INSERT_REGION_USING_BRUSH_TOOL + "\r\n" +
                           ToolTipStrings.RIGHT_CLICK_TO_CHOOSE_TILE;
                // The three tiling tools share one case. In Parquet mode they show the parquet
                // brush hint; in every other mode they show the tile placement hint.
                case ToolTypes.TilingRegion:
                case ToolTypes.TilingWallBoard:
                case ToolTypes.TilingFloorBoard:
                    if (Get.UIManager.WorkMode == WorkModes.Parquet)
                    {
                        return ToolTipStrings.USE_BRUSH_TOOL_TO_PLACE_PARQUET;
                    }
                    return ToolTipStrings.MOVE_CURSOR_TO_PLACE_TILES;
                case ToolTypes.TexturingRegion:
                    return ToolTipStrings.USE_BRUSH_TOOL_TO_PLACE_TEXTURE;
                case ToolTypes.PlaceDecorations:
                    return ToolTipStrings.USE_BRUSH_TOOL_TO_PLACE_DECORATION;
                case ToolTypes.RemoveDecorations:
                    return ToolTipStrings.USE_BRUSH_TOOL_TO_REMOVE_DECO;
                case ToolTypes.HorizontalBorder:
                    return ToolTipStrings.PLACE_HORIZONTAL_BORDER_ON_TILED_REGION;
                case ToolTypes.VerticalBorder:
                    return ToolTipStrings.PLACE_VERTICAL_BORDER_ON_TILED_REGION;
                case ToolTypes.FreeBorder:
                    return ToolTipStrings.DRAW_BORDER_CUSTOM_SHAPE;
                case ToolTypes.RegionBorder:
                    return ToolTipStrings.CREATE_REGION_BORDER;
                case ToolTypes.EdgeProfile:
                    return ToolTipStrings.CLICK_ON_EDGE_TO_PLACE_PROFILE + "\r\n" +
                           ToolTipStrings.RIGHT_CLICK_SELECT_PROFILE_FROM_DATABASE;
                case ToolTypes.EdgeOverlap:
                // The 45-degree tile cut uses the same edge hint as the overlap tool.
                case ToolTypes.EdgeTileCut45:
                    return ToolTipStrings.CLICK_ON_EDGE_TO_CREATE_OVERLAP;
                case ToolTypes.RoomObject:
                    return ToolTipStrings.RIGHT_CLICK_OPEN_SANI_BROWSER + "\r\n" +
                           ToolTipStrings.LEFT_CLICK_PLACE_LAST_USED_OBJECT;
                case ToolTypes.AddWater:
                    return ToolTipStrings.FILL_SANITARY_WITH_WATER;
                case ToolTypes.PointLight:
                    return ToolTipStrings.PLACE_NEW_POINT_LIGHT;
                case ToolTypes.SpotLight:
                    return ToolTipStrings.PLACE_NEW_SPOT_LIGHT;
                case ToolTypes.DrawDimension:
                    return ToolTipStrings.HOLD_AND_DRAG_CURSOR_OVER_PLAN_CREATE_ADDITIONAL_DIMENSION;
                case ToolTypes.DrawChainDimension:
                    return ToolTipStrings.HOLD_AND_DRAG_CURSOR_OVER_PLAN_CREATE_DIMENSION + "\r\n" +
                           ToolTipStrings.CLICK_ON_END_POINT_SET_ADDITIONAL_DIMENSION_POINTS;
                case ToolTypes.DrawTileSizeDimension:
                    return ToolTipStrings.CLICK_ON_TILE_TO_DISPLAY_ACTUAL_TILE_SIZE;
                case ToolTypes.DrawGroutInfoDimension:
                    return ToolTipStrings.CLICK_ON_TILED_REGION_TO_DISPLAY_GROUT_INFORMATION;
                case ToolTypes.PictureOutputSymbol:
                    return ToolTipStrings.SELECT_PICTURE_AND_PLACE_ON_PAGE;
                case ToolTypes.OutputSymbol:
                    return ToolTipStrings.SELECT_SYMBOLS_AND_LABELS_FROM_LIBRARY;
                case ToolTypes.DrawProjectionLine:
                    return ToolTipStrings.DRAW_PROJECTION_LINE + "\r\n" + ToolTipStrings.PRESS_ENTER_TO_FINISH;
                // Builds a single line of the form "<shortcut>: <key>. <hint>", using the
                // localized label and key name.
                case ToolTypes.Pan:
                    return ToolTipStrings.SHORTCUT + ": " + ToolTipStrings.KEY_SPACE + ". " +
                           ToolTipStrings.USE_HAND_CURSOR_TO_MOVE_VIEW;
                case ToolTypes.Ruler:
                    return ToolTipStrings.CLICK_TWO_POINTS_TO_SEE_DISTANCE;
                case ToolTypes.Zooming:
                    return ToolTipStrings.SELECT_AREA_TO_ZOOM;
                case ToolTypes.SetRoomElementDistanceTool:
                    return ToolTipStrings.CHOOSE_POINT_AND_DRAW_LINE_TO_OTHER_POINT;
                case ToolTypes.CenteringByTwoPointsTool:
                    return ToolTipStrings.CLICK_TWO_POINTS_FOR_CENTERING;
				case ToolTypes.PipeShaftMural:
					return ToolTipStrings.CLICK_TO_PLACE_PIPE_SHAFT;
				// Tool types without a case, including any types added later, get an empty main
				// tip.
				default:
                    return string.Empty;
            }
        }

        //При обновлении вкладки следует менять основные и дополнительные подсказки здесь
        public string GetExtendedTip(ToolTypes type)
        {
            // Only a subset of the tool types has an extended tip; the rest fall to the empty
            // default. The extended tip is shown alongside the main tip from GetMainTip.
            switch (type)
            {
                case ToolTypes.DrawWalls:
                    // The wall tool is the only case that builds its text with a StringBuilder. It
                    // gives three hint lines separated by "\r\n", with no break after the last
                    // one.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(ToolTipStrings.HOLD_SHIFT_LOCK_ORTHOGONAL_DRAWING);
                    sb.Append("\r\n");
                    sb.Append(ToolTipStrings.HOLD_CONTROL_TO_CREATE_CURVED_WALL);
                    sb.Append("\r\n");
                    sb.Append(ToolTipStrings.INPUT_DIGITS_AND_PRESS_ENTER_TO_SET_WALL_LENGTH);
                    return sb.ToString();
                case ToolTypes.Hollow:
                    return ToolTipStrings.USE_MULTIPLE_HOLLOWS_CREATE_RACKS_AND_SHELVES;
                case ToolTypes.FreeHollow:
                    return ToolTipStrings.DOUBLE_CLICK_WHILE_DRAWING_FINISHES_CREATING_SHAPE + " \r\n" +
                           ToolTipStrings.YOU_CAN_COPY_PASTE_CREATED_HOLLOWS;
                case ToolTypes.Hole:
                    return ToolTipStrings.HOLES_OFTEN_USED_FOR_ARCHWAYS_OR_DOORWAYS;
                // Dividers and countertops share the same extended hint.
                case ToolTypes.DividerMural:
                case ToolTypes.CountertopMural:
                    return ToolTipStrings.USE_DIVIDERS_TO_CREATE_ADDITIONAL_ROOMS;
                case ToolTypes.BlockMural:
                    return ToolTipStrings.USE_CONVERT_TO_FREE_TO_CHANGE_SHAPE;
                case ToolTypes.CornerMural:
                    return ToolTipStrings.USE_CORNER_MURALS_AS_PEDESTALS;
                case ToolTypes.DrawFreeMural:
                    return ToolTipStrings.HOLD_CTRL_WHILE_DRAWING_MAKE_CURVED_SIDE + " \r\n" +
                           ToolTipStrings.USE_FREE_MURAL_FOR_DECORATIVE_DIVIDING_WALLS;
                // As in GetMainTip, the custom mural text depends on whether the work mode is
                // Mural.
                case ToolTypes.CustomMural:
                    if (Get.UIManager.WorkMode == WorkModes.Mural)
                    {
                        return ToolTipStrings.USE_SAVE_TO_LIBRARY_TO_SAVE_OBJECT;
                    }
                    return ToolTipStrings.SAVE_WHOLE_GROUP_TO_LIBRARY;
                case ToolTypes.RoofDormer:
                case ToolTypes.RoofDormerRectangular:
                case ToolTypes.RoofDormerTriangular:
                case ToolTypes.RoofDormerHipped:
                case ToolTypes.RoofDormerSpan:
                case ToolTypes.RoofDormerGable:
                case ToolTypes.RoofDormerTopRounded:
                    return ToolTipStrings.DORMER_PLACED_ONLY_ON_ROOF;
                case ToolTypes.RoofDelimiter:
                    return ToolTipStrings.ROOF_DELIMETER_PLACED_ONLY_ON_ROOF + " \r\n" +
                           ToolTipStrings.YOU_CAN_PLACE_DOORS_WINDOWS_IN_DELIMETER_AREA;
                case ToolTypes.RectangleRegion:
                case ToolTypes.RoundRegion:
                    return ToolTipStrings.YOU_CAN_CREATE_AND_TILE_REGIONS_IN_3D;
                case ToolTypes.DrawFreeRegion:
                    return ToolTipStrings.YOU_CAN_CHANGE_REGION_SHAPE;
                // Matches the tiling case in GetMainTip: a parquet-specific hint in Parquet mode,
                // and otherwise two lines about checking the tile texture and cancelling with Esc.
                case ToolTypes.TilingRegion:
                case ToolTypes.TilingWallBoard:
                case ToolTypes.TilingFloorBoard:
                    if (Get.UIManager.WorkMode == WorkModes.Parquet)
                    {
                        return ToolTipStrings.YOU_CAN_DELETE_SKIRTING_OR_PARQUET;
                    }
                    return ToolTipStrings.OPEN_DRAWING_LAYERS_CHECK_TILE_TEXTURE +
                           "\r\n" + ToolTipStrings.PRESS_ESC_TO_CANCEL_TILING;
                case ToolTypes.PlaceDecorations:
                    return ToolTipStrings.DECORATION_SIZE_MUST_BE_AS_BASE_TILE;
                case ToolTypes.RemoveDecorations:
                    return ToolTipStrings.USE_DELETE_ALL_TO_REMOVE_DECO;
                case ToolTypes.HorizontalBorder:
                    return ToolTipStrings.HOLD_SHIFT_PLACE_BORDERS_ON_ALL_WALLS;
                case ToolTypes.VerticalBorder:
                    return ToolTipStrings.PLACE_BORDER_ON_JOINT;
                case ToolTypes.FreeBorder:
                    return ToolTipStrings.PRESS_ENTER_TO_CLOSE_BORDER_CONTOUR;
                case ToolTypes.EdgeProfile:
                    return ToolTipStrings.TO_PLACE_PROFILE_ACTIVATE_VIEW;
                case ToolTypes.RoomObject:
                    // Gives two lines: the group hint, then the Ctrl+G and edit-group hints
                    // together on the second line.
                    return ToolTipStrings.YOU_CAN_CREATE_OBJECT_GROUPS + "\r\n" + ToolTipStrings.PRESS_CTRL_G_TO_CREATE_GROUP + " " +
                           ToolTipStrings.YOU_CAN_EDIT_WHOLE_GROUP;
                case ToolTypes.PointLight:
                    return ToolTipStrings.TO_SET_GENERAL_LIGHT_SHADE_CHANGE_COLOR;
                case ToolTypes.SpotLight:
                    return ToolTipStrings.TO_HIGHLIGHT_AREA_EDIT_LIGHT_PROPERTIES;
                case ToolTypes.DrawDimension:
                    return ToolTipStrings.HOLD_SHIFT_LOCK_ORTHOGONAL_DRAWING + "\r\n" +
                           ToolTipStrings.USE_ZOOM_AND_SNAPPING_BE_MORE_PRECISE;
                case ToolTypes.PictureOutputSymbol:
                    return ToolTipStrings.RESIZE_PICTURE_WITH_DOUBLE_CLICK;
                case ToolTypes.OutputSymbol:
                    return ToolTipStrings.SAVE_CUSTOM_LABEL_TO_LIBRARY;
                case ToolTypes.DrawProjectionLine:
                    return ToolTipStrings.HOLD_SHIFT_TO_DRAW_DIAGONAL_SECTION + "\r\n" +
                           ToolTipStrings.CLICK_TO_CREATE_DIVIDED_PROJECTION_LINE;
                // Any tool type without a case here has no extended tip.
                default:
                    return string.Empty;
            }
        }

        //При обновлении вкладки с тулбаром следует менять основные и дополнительные подсказки здесь
        public string GetMainTipForEdit()
        {
            // Despite its name, activeView is true only when the view mode is View3D; the branches
            // below use it to choose between the 3D and the 2D wording.
            bool activeView = Get.UIManager.ViewMode == ViewModes.View3D;
            WorkModes mode = Get.UIManager.WorkMode;
            // The edit-mode tip depends only on the work mode and the view mode, not on the tool
            // type. Work modes without a case fall through to the empty string at the end.
            switch (mode)
            {
                case WorkModes.Aperture:
                    // Aperture editing gets the same two lines in every view mode.
                    return ToolTipStrings.CLICK_OBJECT_MIDDLE_TO_SET_POSITION + "\r\n" + ToolTipStrings.EXIT_EDIT_MODE;
                case WorkModes.Kitchen:
                case WorkModes.RoomObject:
                case WorkModes.Mural:
                    // Kitchen, room-object and mural editing share this text. In 3D it is the
                    // positioning and arrow-rotation hints on one line, then the exit hint on a
                    // second line.
                    if (activeView)
                    {
                        return string.Format("{0} {1}\r\n{2}", ToolTipStrings.CLICK_OBJECT_MIDDLE_TO_SET_POSITION,
                                             ToolTipStrings.USE_GREEN_ARROW_TO_ROTATE, ToolTipStrings.EXIT_EDIT_MODE);
                    }
                    else
                    {
                        // The 2D text starts with the resize and position hints. The second line
                        // gives the green-circle rotation hint and the exit hint.
                        string message = ToolTipStrings.USE_WHITE_RECTANGLES_FOR_RESIZING + " " +
                                         ToolTipStrings.CLICK_OBJECT_MIDDLE_TO_SET_POSITION
                                         + "\r\n" + ToolTipStrings.USE_GREEN_CIRCLE_TO_ROTATE + " " +
                                         ToolTipStrings.EXIT_EDIT_MODE;
                        // Room objects in the Wall or Mural view also get the Alt hint appended to
                        // the end of the second line. Other work modes and views do not.
                        if (Get.UIManager.WorkMode == WorkModes.RoomObject)
                        {
                            if (Get.UIManager.ViewMode == ViewModes.Wall || Get.UIManager.ViewMode == ViewModes.Mural)
                            {
                                message = message + string.Format(" {0}", ToolTipStrings.PRESS_ALT_TO_MOVE_UP_DOWN);
                            }
                        }
                        return message;
                    }
                case WorkModes.Regions:
                    {
                        // Region editing shows no main tip in the 3D view; in 2D it uses the same
                        // resize, position, rotate and exit text as the 2D object case.
                        if (activeView)
                        {
                            return string.Empty;
                        }
                        return ToolTipStrings.USE_WHITE_RECTANGLES_FOR_RESIZING + " " + ToolTipStrings.CLICK_OBJECT_MIDDLE_TO_SET_POSITION
                                             + "\r\n" + ToolTipStrings.USE_GREEN_CIRCLE_TO_ROTATE + " " +
                                             ToolTipStrings.EXIT_EDIT_MODE;
                    }
            }
            // Work modes without a case get an empty edit tip.
            return string.Empty;
        }

        //При обновлении вкладки следует менять основные и дополнительные подсказки здесь
        public string GetExtendedTipForEdit()
        {
            // The 3D view is checked before the work mode, so the extended edit tip is always
            // empty in 3D.
            if (Get.UIManager.ViewMode == ViewModes.View3D)
            {
                return string.Empty;
            }
            // In 2D, the five editable work modes listed below share the F2 free-resizing hint.
            // Every other mode gets an empty string.
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Aperture:
                case WorkModes.Kitchen:
                case WorkModes.RoomObject:
                case WorkModes.Mural:
                case WorkModes.Regions:
                    return ToolTipStrings.PRESS_F2_FOR_FREE_RESIZING;
            }
            return string.Empty;
        }

        public void SetToolTip(ToolTypes type)
        {
            //проверить состояние чекбокса настроек программы ShowTooltips, если активен - вызвать методы GetMainTip, GetExtendedTip, иначе string.Empty
            bool showTooltips = false;
            try
            {
                showTooltips = Get.PritezaSettings.CurrentUserSettings.ShowTooltips;
            }
            catch (System.Exception ecn) // error if no settings exists
            {
            }
            // When tips are turned off, no tip text is built at all.
            string mainTip = showTooltips ? GetMainTip(type) : string.Empty;
            string extTip = showTooltips ? GetExtendedTip(type) : string.Empty;
            // The event is raised even when both strings are empty.
            Get.UIManager.PerformUITipChangedEvent(UITipModes.ToolTip, mainTip, extTip);

        }

        public void SetToolTipForEditMode()
        {
            // Unlike SetToolTip, the settings read here is not wrapped in a try block, so an
            // exception from it reaches the caller and no event is raised.
            bool showTooltips = Get.PritezaSettings.CurrentUserSettings.ShowTooltips;
            string mainTip = showTooltips ? GetMainTipForEdit() : string.Empty;
            string extTip = showTooltips ? GetExtendedTipForEdit() : string.Empty;
            // Sends the edit-mode tips through the same event and ToolTip tip mode that SetToolTip
            // uses.
            Get.UIManager.PerformUITipChangedEvent(UITipModes.ToolTip, mainTip, extTip);
        }

        private static readonly ToolTipManager instance = new ToolTipManager();
    }
}
