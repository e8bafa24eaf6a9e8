using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Immutable palette entry pairing a palette ID with an RGB value packed into an int.
    /// </summary>
    public class PaletteColor : ISerializable
    {
        private readonly uint m_paletteColorId;
        private readonly int m_colorRgb;

        public PaletteColor(uint paletteColorId, int colorRGB)
        {
            m_paletteColorId = paletteColorId;
            m_colorRgb = colorRGB;
        }

        public uint PaletteColorID
        {
            get
            {
                return m_paletteColorId;
            }
        }

        public int ColorRgb
        {
            get
            {
                return m_colorRgb;
            }
        }

        /// <summary>
        /// Writes both fields, but the class has no serialization constructor and no Serializable
        /// attribute.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_paletteColorId", m_paletteColorId);
            info.AddValue("m_colorRgb", m_colorRgb);
        }
    }
}
