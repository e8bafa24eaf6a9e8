using System.Windows;
using System.Windows.Media;
using WPFControls.Utils;

namespace Priteza.MiroTo.WelcomeScreen
{
    /// <summary>
    /// One message of the message center lists: header, date text and status image of a
    /// PritezaMessage, found again by its MessageID. Unread messages are shown bold; the image,
    /// weight and selection flag notify the bound list when they change.
    /// </summary>
    public class MessageListItem : INPCItem
    {
        public MessageListItem(string header, uint messageID, ImageSource thumbnail, string updateTime, FontWeight fontWeight)
        {
            Header = header;
            MessageID = messageID;
            m_thumbnail = thumbnail;
            UpdateTime = updateTime;
            m_fontWeight = fontWeight;
        }

        public string Header { get; }

        public uint MessageID { get; }

        public string UpdateTime { get; }

        private ImageSource m_thumbnail;
        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set { SetValue(ref m_thumbnail, value); }
        }

        private FontWeight m_fontWeight;
        public FontWeight FontWeight
        {
            get { return m_fontWeight; }
            set { SetValue(ref m_fontWeight, value); }
        }

        private bool m_isSelectedItem;
        public bool IsSelectedItem
        {
            get { return m_isSelectedItem; }
            set { SetValue(ref m_isSelectedItem, value); }
        }
    }
}
