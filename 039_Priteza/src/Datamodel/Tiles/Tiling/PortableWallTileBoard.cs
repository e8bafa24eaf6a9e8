/*
 * Wraps a WallTileBoard for .NET serialization via ISerializable, writing it under the key
 * "m_wallTileBoard" and reading that same key back in the protected constructor, which the
 * serializer calls on load.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Tiles.Tiling
{
    [Serializable]
    public class PortableWallTileBoard: ISerializable
    {
        private WallTileBoard m_wallTileBoard;

        /// <summary>
        /// Stores the board as given, with no null or content check.
        /// </summary>
        public PortableWallTileBoard(WallTileBoard wallTileBoard)
        {
            m_wallTileBoard = wallTileBoard;
        }

        public WallTileBoard WallTileBoard
        {
            get { return m_wallTileBoard; }
        }

        #region Serialization

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_wallTileBoard", m_wallTileBoard);
        }

        protected PortableWallTileBoard(SerializationInfo info, StreamingContext context)
        {
            m_wallTileBoard = (WallTileBoard)info.GetValue("m_wallTileBoard", typeof(WallTileBoard));
        }
        #endregion
    }
}
