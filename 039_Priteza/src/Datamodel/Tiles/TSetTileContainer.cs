using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// A tile of a <see cref="TileSet"/> (row of TileSetToTileRef): the tile, its priority in the set
    /// and the tiles related to it.
    /// </summary>
    [Serializable]
    public class TSetTileContainer : IComparable<TSetTileContainer>, ISerializable
    {
        private Tile m_tile;
        private int m_priority;
        private TileCollection m_relatedTiles = new TileCollection();

        public TSetTileContainer(Tile tile)
        {
            m_tile = tile;
        }

        public Tile Tile
        {
            get { return m_tile; }
        }

        /// <summary>
        /// TilePriority of the set; the default sort of a TSetTileContainerCollection orders by it.
        /// </summary>
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        public TileCollection RelatedTiles
        {
            get { return m_relatedTiles; }
        }

        public int CompareTo(TSetTileContainer other)
        {
            if (other == null)
                return 1;
            return m_priority.CompareTo(other.m_priority);
        }

        #region ISerializable Members

        protected TSetTileContainer(SerializationInfo info, StreamingContext context)
        {
            m_tile = (Tile)info.GetValue("m_tile", typeof(Tile));
            m_priority = info.GetInt32("m_priority");
            m_relatedTiles = (TileCollection)info.GetValue("m_relatedTiles", typeof(TileCollection));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_tile", m_tile);
            info.AddValue("m_priority", m_priority);
            info.AddValue("m_relatedTiles", m_relatedTiles);
        }

        #endregion
    }
}
