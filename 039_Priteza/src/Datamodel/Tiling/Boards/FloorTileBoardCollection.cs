/*
 * Keeps a serializable list of floor boards and finds the first one whose section structure
 * matches a given board.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiling.Boards
{
    [System.Serializable]
    public sealed class FloorTileBoardCollection : CollectionBaseEx<FloorTileBoard>
    {
        #region Constructors...
        public FloorTileBoardCollection() {}
        #endregion Constructors...

        #region Operations...

        /// <summary>
        /// Returns that board's position by IndexOf, or -1 when no board passes IsEqualStructure.
        /// </summary>
        public int GetIndexOfSimilarBoard(FloorTileBoard value)
        {
            foreach (FloorTileBoard board in this)
            {
                if (board.IsEqualStructure(value))
                    return this.IndexOf(board);
            }
            return -1;
        }

        #endregion (helper methods) Operations...

        private FloorTileBoardCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
