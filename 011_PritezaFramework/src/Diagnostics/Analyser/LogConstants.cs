/*
 * Holds the short event codes that MessageAnalyser writes as the second pipe-separated field of
 * each log line, grouped into system, user-interface control and data events.
 */
namespace Priteza.Framework.Diagnostics.Analyser
{
    public class LogConstants
    {
        public LogConstants()
        {
        }

        /// <summary>
        /// An open code is written with a new session ID, and its close code repeats that same ID,
        /// so both lines of one session share that field.
        /// </summary>
        public static string SYS_APPLICATION_SESSION_OPEN = "APP_SO";
        public static string SYS_APPLICATION_SESSION_CLOSE = "APP_SC";

        public static string SYS_DOCUMENT_SESSION_OPEN = "DOC_SO";
        public static string SYS_DOCUMENT_SESSION_CLOSE = "DOC_SC";

        public static string SYS_INACTIVE_TIME_START = "ITS";
        public static string SYS_INACTIVE_TIME_FINISHED = "ITF";

        public static string SYS_ERROR_MESSAGE = "ERR";


        //User Interface controls
        public static string CTR_BUTTON_PRESSED = "C_BTN";
        /// <summary>
        /// Control codes are followed by the control's parent path or the key name.
        /// </summary>
        public static string CTR_BUTTON_RIGHT_CLICK = "C_BTN_R";

        public static string CTR_MENUITEM_CLICK = "C_MENU";

        public static string CTR_NUMERIC_VALUE_CHANGED = "C_NUM";
        public static string CTR_KEYBOARD_PRESSED = "C_KEY";

        public static string CTR_RADIOBUTTON_SELECTED = "C_RADIO";
        public static string CTR_CHECKBOX_SELECTED = "C_CHK";
        public static string CTR_PICTUREBOX_CLICK = "C_PICBOX";
        public static string CTR_TAB_BUTTON_PRESSED = "C_TAB";
        public static string CTR_TEXTBOX_VALUE_CHANGED = "C_TXT";


        //Data
        public static string DATA_TILE_SELECTED = "TILE_SEL";
        /// <summary>
        /// Data codes are followed by several pipe-separated product fields instead of a control
        /// path.
        /// </summary>
        public static string DATA_SANI_SELECTED = "SANI_SEL";
    }
}
