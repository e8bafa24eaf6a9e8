/*
 * One row in the configurator list, holding its text, icon, header flag, selection state and the
 * column it stands for. Text, Image, IsHeader and IsSelected are stored through INPCItem's
 * SetValue, while ConfiguratorColumn and IsPropertiesItem are plain auto-properties.
 */
using System.Windows.Media;
using WPFControls.Utils;

namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorListViewItem : INPCItem
    {

        #region Fields

        private bool _isHeader;
        private string _text;
        private ImageSource _image;
        private bool _isSelected;
		
        #endregion

        #region Contructor

        /// <summary>
        /// IsPropertiesItem is not set here, so it starts false.
        /// </summary>
        public ConfiguratorListViewItem(string text, bool isHeader, ImageSource image, ConfiguratorColumns configuratorColumn)
        {
            Text = text;
            IsHeader = isHeader;
            Image = image;
            ConfiguratorColumn = configuratorColumn;
        }

        #endregion

        #region Properties

        public bool IsHeader
        {
            get { return _isHeader; }
            set { SetValue(ref _isHeader, value); }
        }

        public string Text
        {
            get { return _text; }
            set { SetValue( ref _text, value ); }
        }

        public ImageSource Image
        {
            get { return _image; }
            set { SetValue(ref _image, value); }
        }

        /// <summary>
        /// The list control compares this value to decide which rows are selected.
        /// </summary>
        public ConfiguratorColumns ConfiguratorColumn
        {
            get; set;
        }

        public bool IsPropertiesItem
        {
            get; set;
        }

        /// <summary>
        /// Set by the list control whenever a column is chosen; at most one row is true unless
        /// several rows share a column.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetValue(ref _isSelected, value); }
        }

        #endregion
    }
}
