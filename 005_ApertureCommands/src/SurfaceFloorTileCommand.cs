/*
 * Tiles one surface with a floor board. The surface's sections are inserted first through
 * WallBoardTilingCommand.InsertSurfaceSections, followed by the executed FloorBoardCommand for the
 * main fill region. Build hands the same result to callers that compose their own commands.
 */
using DralaVan;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands;

internal sealed class SurfaceFloorTileCommand : Command
{
    /// <summary>
    /// This is read only when the command runs, so it must be set before Build or execution.
    /// </summary>
    public bool IsMuralTop { get; set; }

    private Surface Surface { get; set; }
    private FloorTileBoard FloorTileBoard { get; set; }

    public SurfaceFloorTileCommand(Surface surface, FloorTileBoard floorTileBoard)
            : base(CommandsStrings.TILE_THE_SURFACE_WITH_THE_FLOOR_BOARD)
    {
        Surface = surface;
        FloorTileBoard = floorTileBoard;
    }

    protected override Command DoCommand()
    {
        return TileSurfaceWithFloorBoard(Surface, FloorTileBoard);
    }

    internal Command Build()
    {
        return DoCommand();
    }

    private Command TileSurfaceWithFloorBoard(Surface surface, FloorTileBoard floorTileBoard)
    {
        // Sections go in before the floor board step, which fixes their order inside the
        // cumulative command.
        CumulativeCommand result = new CumulativeCommand(Description);
        WallBoardTilingCommand.InsertSurfaceSections(surface, result);
        result.Insert(new FloorBoardCommand(base.Description, floorTileBoard, surface.MainRegion.FillRegion, this.IsMuralTop).Execute());
        return result;
    }
}
