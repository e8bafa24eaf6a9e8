using System.Windows.Media.Imaging;
using WPFControls.Utils;

namespace WPFControls.Edges.EdgeVariations
{
    using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
    
    using NineRays.Obfuscator;

    /// <summary>
    /// List entry for the material selector; Thumbnail and MaterialName raise change notifications
    /// through SetValue so bound templates refresh.
    /// </summary>
    [NotObfuscate]
    sealed class MaterialItem : INPCItem
    {
        #region Fields (2)

        private BitmapImage m_thumbnail;
        private string m_materialName;

        #endregion Fields

        #region Constructors (2)

        public MaterialItem()
        {
        }

        public MaterialItem(string name, BitmapImage thumbnail, EdgeMaterialVariation variation)
        {
            m_materialName = name;
            m_thumbnail = thumbnail;
            // Keeps the source variation so a selection can be reported back without looking it up
            // by name.
            OriginalMaterialVariation = variation;
        }

        #endregion Constructors

        #region Properties (3)

        /// <summary>
        /// Gets the original material variation.
        /// </summary>
        /// <value>The original material variation.</value>
        public EdgeMaterialVariation OriginalMaterialVariation { get; private set; }

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        /// <value>The thumbnail.</value>
        public BitmapImage Thumbnail
        {
            get
            {
                return m_thumbnail;
            }
            set
            {
                SetValue(ref m_thumbnail, value, "Thumbnail");
            }
        }

        /// <summary>
        /// Gets or sets the name of the material.
        /// </summary>
        /// <value>The name of the material.</value>
        public string MaterialName
        {
            get
            {
                return m_materialName;
            }
            set
            {
                SetValue(ref m_materialName, value, "MaterialName");
            }
        }

        #endregion Properties

    }
}
