/*
 * Record of one dominant color of a tile: the tile id, an int RGB value, a weight id and the id of
 * the matching color in the Priteza palette, all with plain get and set access and custom
 * ISerializable support.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class TileDominantColor : ISerializable
    {
        /// <summary>
        /// ID dominatního sytému.
        /// </summary>
        private int m_id;

        /// <summary>
        /// Barva v RGB systému.
        /// </summary>
        private int m_colorRGB;

        /// <summary>
        /// Vyjádření váhy dané globity.
        /// </summary>
        private uint m_colorWeightID;

        /// <summary>
        /// ID dlaždice.
        /// </summary>
        private int m_tileId;

        /// <summary>
        /// ID barvy v Priteza paletě.
        /// </summary>
        private uint m_pritezaPaletteID;

        public TileDominantColor()
        {
        }

        /// <summary>
        /// ID is neither written by GetObjectData nor read back, so a deserialized instance always
        /// has ID 0.
        /// </summary>
        public int ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public int TileId
        {
            get
            {
                return m_tileId;
            }
            set
            {
                m_tileId = value;
            }
        }

        public int ColorRgb
        {
            get
            {
                return m_colorRGB;
            }
            set
            {
                m_colorRGB = value;
            }
        }

        /// <summary>
        /// Exposes m_colorWeightID under a shorter name; no conversion happens.
        /// </summary>
        public uint ColorWeight
        {
            get
            {
                return m_colorWeightID;
            }
            set
            {
                m_colorWeightID = value;
            }
        }

        public uint PritezaPaletteID
        {
            get { return m_pritezaPaletteID; }
            set { m_pritezaPaletteID = value; }
        }

        /// <summary>
        /// The keys differ from the field names (m_colorRgb for m_colorRGB, m_colorWeight for
        /// m_colorWeightID); they must match GetObjectData exactly, not the fields.
        /// </summary>
        protected TileDominantColor(SerializationInfo info, StreamingContext context)
        {
            m_tileId = info.GetInt32("m_tileId");
            m_colorRGB = info.GetInt32("m_colorRgb");
            m_colorWeightID = info.GetUInt32("m_colorWeight");
            m_pritezaPaletteID = info.GetUInt32("m_pritezaPaletteID");
        }

        /// <summary>
        /// Writes the same four keys the protected constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tileId", m_tileId);
            info.AddValue("m_colorRgb", m_colorRGB);
            info.AddValue("m_colorWeight", m_colorWeightID);
            info.AddValue("m_pritezaPaletteID", m_pritezaPaletteID);
        }
    }
}
