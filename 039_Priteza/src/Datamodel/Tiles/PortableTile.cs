/*
 * Wraps a Tile so it can pass through .NET serialization via ISerializable, writing it under the
 * key "m_tile" in GetObjectData and reading the same key back in the protected constructor.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class PortableTile: ISerializable
    {
        private Tile m_tile;

        public PortableTile(Tile tile)
        {
            // Only the public constructor checks AdvancedMaterial; the deserialization path
            // restores whatever tile was stored.
            if (tile.AdvancedMaterial == null)
            {
                throw new ArgumentException("tile.AdvancedMaterial == null");
            }

            this.m_tile = tile;
        }

        public Tile Tile
        {
            get { return m_tile; }
        }

        #region Serialization

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tile", m_tile);
        }

        protected PortableTile(SerializationInfo info, StreamingContext context)
        {
            m_tile = (Tile)info.GetValue("m_tile", typeof(Tile));
        }
        #endregion
    }
}
