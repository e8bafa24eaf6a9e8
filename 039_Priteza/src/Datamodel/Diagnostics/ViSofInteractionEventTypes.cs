/*
 * Codes for user and system interaction events, grouped into numeric bands per area with gaps of
 * ten inside most bands, leaving room between neighbours.
 */
namespace Priteza.Datamodel.Diagnostics
{
    public enum ViSofInteractionEventTypes
    {
        Unknown = 0,
        /// <summary>
        /// 10 to 60: application and document sessions and inactive time.
        /// </summary>
        SYS_APPLICATION_SESSION_BEGIN = 10,
        SYS_APPLICATION_SESSION_END = 20,
        SYS_DOCUMENT_SESSION_OPEN = 30,
        SYS_DOCUMENT_SESSION_CLOSE = 40,
        SYS_INACTIVE_TIME_START = 50,
        SYS_INACTIVE_TIME_FINISHED = 60,
        SYS_ERROR_MESSAGE = 300,
        /// <summary>
        /// 400 to 520: control interactions such as buttons, menus, boxes and tabs.
        /// </summary>
        CTR_BUTTON_PRESSED = 400,
        CTR_BUTTON_RIGHT_CLICK = 410,
        CTR_MENUITEM_CLICK = 420,
        CTR_NUMERIC_VALUE_CHANGED = 430,
        CTR_KEYBOARD_PRESSED = 440,
        CTR_RADIOBUTTON_SELECTED = 450,
        CTR_CHECKBOX_SELECTED = 460,
        CTR_PICTUREBOX_CLICK = 480,
        CTR_TAB_BUTTON_PRESSED = 490,
        CTR_TEXTBOX_VALUE_CHANGED = 500,
        CTR_COMBOBOX_VALUE_CHANGED = 510,
        CTR_CHECKBOX_CHECKED_CHANGED = 520,
        /// <summary>
        /// 800 to 830: tool accepts, with and without 3D or selection.
        /// </summary>
        TOOL_3D_ACCEPT = 800,
        TOOL_ACCEPT = 810,
        TOOL_SELECT_ACCEPT = 820,
        TOOL_3D_SELECT_ACCEPT = 830,
        /// <summary>
        /// 1000 to 1050: data placement events, with 1020 for a sanitary material.
        /// </summary>
        DATA_TILE_PLACED = 1000,
        DATA_SANI_PLACED = 1010,
        DATA_SANI_MATERIAL = 1020,
        DATA_PARQUET_PLACED = 1030,
        DATA_EDGE_PLACED = 1040,
        DATA_MATERIAL_PLACED = 1050,
        /// <summary>
        /// 2000 and up: dialogs, side browser, welcome screen, database install, tile composition
        /// and drag-and-drop.
        /// </summary>
        DLG_SHOW_DIALOG = 2000,
        DLG_HIDE_DIALOG = 2010,
        SB_SIDE_BROWSER_TYPE_CHANGED = 2100,
        SB_SIDE_BROWSER_ITEM_DOUBLE_CLICK = 2101,
        SB_EXPLORER_TYPE_CHANGED = 2110,
        WELCOME_SCREEN_TAB_CHANGED = 3000,
        DATABASE_INSTALL = 4000,
        APPLY_TILE_COMPOSITION = 5020,
        DRAG_DROP_OBJECT = 6000,
        /// <summary>
        /// A named interaction with its value, recorded by the analyser on request.
        /// </summary>
        Advanced_User_Interaction = 7000
    }
}
