/*
 * Base for floor-board commands. The constructor captures the selector's current floor board, so
 * later selection changes don't reach a command that already exists.
 */
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal abstract class FloorTileBoardCommand : Command
{
    protected FloorTileBoard FloorTileBoard { get; private set; }

    protected FloorTileBoardCommand(string description)
        : base(description)
    {
        this.FloorTileBoard = TileSelector.CurrentFloorTileBoard;
    }
}
