/*
 * List of wall tile boards that can locate a board structurally equal to a given one.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Tiling.Boards
{
    public class WallTileBoardCollection : List<WallTileBoard>
    {
        /// <summary>
        /// Index of the first match, or -1.
        /// </summary>
        public int GetIndexOfSimilarBoard(WallTileBoard value)
        {
            foreach (WallTileBoard board in this)
            {
                if (board.IsEqualStructure(value))
                    return IndexOf(board);
            }
            return -1;
        }

        public WallTileBoardCollection()
        {
        }
    }
}
