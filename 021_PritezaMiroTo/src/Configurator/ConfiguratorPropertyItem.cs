/*
 * Represents one configurator column as a row of the settings view, holding a display name, a
 * checked flag and the column it stands for. Each settable property goes through the base class's
 * SetValue with its own property name. The up and down arrow images are static, so all rows share
 * them, and they stay null until LoadImages runs.
 */
using System.Windows.Media;
using Priteza.Framework;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorPropertyItem : INPCItem
    {

        private static ImageSource s_imageUp;

        private static

ImageSource s_imageDown;

        private string m_name;

        private string m_number;

        private bool m_isChecked;

        private bool m_isMouseover;

        public ConfiguratorPropertyItem(ConfiguratorColumns databaseType, string name, bool isChecked)
        {
            Name = name;
            // The constructor sets Number to "1" for every row.
            Number = "1";
            IsChecked = isChecked;
            DatabaseType = databaseType;
        }

        /// <summary>
        /// Loads both 24-pixel arrow icons from the current skin and converts them to WPF images.
        /// The dialog calls this on start and on each skin theme change.
        /// </summary>
        internal static void LoadImages()
        {
            s_imageUp = WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById(

"Main\\MoveUp.ico", 24));
            s_imageDown = WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById("Main\\MoveDown.ico", 24));
        }

        /// <summary>
        /// Setting this through one row replaces the image for all rows, because it writes the
        /// static field.
        /// </summary>
        public ImageSource ImageDown
        {
            get
            {
                return s_imageDown;
            }
            set
            {
                SetValue(ref s_imageDown, value, "ImageDown");
            }
        }

        public ImageSource ImageUp
        {
            get
            {
                return s_imageUp;
            }
            set
            {
                SetValue(ref s_imageUp, value, "ImageUp");
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                SetValue(ref m_name, value, "Name");
            }
        }

        public string Number
        {
            get
            {
                return m_number;
            }
            set
            {
                SetValue(ref m_number, value, "Number");
            }
        }

        public bool IsChecked
        {
            get
            {
                return m_isChecked;
            }
            set
            {
                SetValue(ref m_isChecked, value, "IsChecked");
            }
        }

        /// <summary>
        /// Fixed at construction; SaveConfiguratorPropertyItems stores its numeric value as the
        /// column id.
        /// </summary>
        public ConfiguratorColumns DatabaseType { get; private set; }

        public bool IsMouseover
        {
            get
            {
                return m_isMouseover;
            }
            set
            {
                SetValue(ref m_isMouseover, value, "IsMouseover");
            }
        }
    }
}
