using WPFControls.Utils;

namespace WPFControls.Controls
{
    /// <summary>
    /// Item of AdvancedCheckBoxList: its 1-based position shown in the list and whether the pointer is over it
    /// (which shows the move up/down arrows).
    /// </summary>
    public class AdvancedCheckBoxListItem : INPCItem
    {
        /// <summary>
        /// Called by the skin code of the dialogs that host the list; the item template draws its arrows itself,
        /// so there are no skin images to load.
        /// </summary>
        public static void InitSkinResources()
        {
        }

        private string m_number;
        public string Number
        {
            get { return m_number; }
            set { SetValue(ref m_number, value); }
        }

        private bool m_isMouseover;
        public bool IsMouseover
        {
            get { return m_isMouseover; }
            set { SetValue(ref m_isMouseover, value); }
        }
    }
}
