/*
 * Base for wall-board commands. It uses the board passed to the constructor, or the selector's
 * current wall board when that is null, and captures it once at construction.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Tiles.Tiling;
using static Priteza.Framework.Get;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands;

internal abstract class WallTileBoardCommand : Command
{
    protected WallTileBoardCommand(string description, WallTileBoard wallTileBoard = null)
        : base(description)
    {
        this.WallTileBoard = wallTileBoard ?? TileSelector.CurrentWallTileBoard;
    }

    protected WallTileBoard WallTileBoard { get; private set; }
}
