using Priteza.Datamodel.Tiles;

namespace Priteza.Framework
{
    /// <summary>
    /// The wall board editor as BoardManager sees it: the tile set it shows, which undo and redo
    /// store and put back with the board.
    /// </summary>
    public interface IWallboardView
    {
        TileSet CurrentTileSet { get; set; }
    }
}
