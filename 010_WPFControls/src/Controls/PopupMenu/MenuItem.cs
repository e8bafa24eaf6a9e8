/*
 * Holds the caption, optional image and tag of one popup menu entry. ButtonName and Thumbnail are
 * set through INPCItem.SetValue under their property names. Tag can be set only by the
 * constructor.
 */
using System.Drawing;
using System.Windows.Media;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.Controls.PopupMenu
{
    /// <summary>
    /// Класс, описывающий пункт меню
    /// </summary>
    public sealed class MenuItem : INPCItem
    {
        private string m_buttonName;
        private ImageSource m_thumbnail;

	    public MenuItem() { }

        public MenuItem(string name, Bitmap bitmap, object tag)
        {
            ButtonName = name;

            // A null bitmap leaves Thumbnail null, which gives a text-only entry.
            if (bitmap != null)
            {
                Thumbnail = WpfImageUtils.ToImageSource(bitmap);
            }
            Tag = tag;
        }

        public string ButtonName
        {
            get => m_buttonName;
            set => SetValue(ref m_buttonName, value, nameof(ButtonName));
        }

        public ImageSource Thumbnail
        {
            get => m_thumbnail;
           set => SetValue(ref m_thumbnail, value, nameof(Thumbnail));
        }

        public object Tag { get; private set; }
    }
}
