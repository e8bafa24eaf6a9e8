namespace WPFControls.Sanitary.ItemVariations
{
    using System.Windows.Controls;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using WPFControls.Utils;
    using NineRays.Obfuscator;


    /// <summary>
    /// Represents a sanitary object variation item.
    /// </summary>
    public sealed class VariationItem : INPCItem
    {
        #region Constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="VariationItem"/> class.
        /// </summary>
        /// <param name="varItem">The var item.</param>
        /// <param name="sanitaryObject"></param>
        public VariationItem(ISanitaryVariationItem varItem, ISanitary sanitaryObject)
        {
            // A null variation item leaves the name, item and thumbnail all null instead of
            // throwing.
            if (varItem != null)
            {
                Name = varItem.Description;
                SanitaryVariationItem = varItem;
                // The thumbnail is rendered at construction time, so filling a list does one
                // render per variation.
                var imageSource = ThumbnailManager.CreateVariationThumbnail(varItem, sanitaryObject);
                Thumbnail = new Image { Source = imageSource };
            }
        }
        #endregion

        #region Properties...
        /// <summary>
        /// Gets the sanitary variation item.
        /// </summary>
        /// <value>The sanitary variation item.</value>
        public ISanitaryVariationItem SanitaryVariationItem { get; private set; }
        
        /// <summary>
        /// Gets the thumbnail.
        /// </summary>
        public System.Windows.Media.Visual Thumbnail { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        private string m_seriesName;
        public string SeriesName
        {
            get { return m_seriesName; }
            set { SetValue(ref m_seriesName, value); }
        }
        #endregion
    }
}
