/*
 * An immutable pair of a palette color id and an int color value that serializes itself through
 * ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class PaletteColor : ISerializable
    {
        /// <summary>
        /// Both fields are readonly and set only by the two constructors, so a color never changes
        /// after creation.
        /// </summary>
        private readonly uint m_paletteColorId;
        private readonly int m_colorRgb;

        public PaletteColor(uint paletteColorId, int colorRGB)
        {
            m_paletteColorId = paletteColorId;
            m_colorRgb = colorRGB;
        }

        /// <summary>
        /// Reads the two keys GetObjectData writes; renaming either key stops existing data from
        /// loading.
        /// </summary>
        protected PaletteColor(SerializationInfo info, StreamingContext context)
        {
            m_paletteColorId = info.GetUInt32("m_paletteColorId");
            m_colorRgb = info.GetInt32("m_colorRgb");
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
        /// Writes both fields.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_paletteColorId", m_paletteColorId);
            info.AddValue("m_colorRgb", m_colorRgb);
        }
    }
}
