/*
 * Builds one undoable step that lays a floor board on a room. The floor surface is done first,
 * then the room's surfaces through TileSurfacesCommand, then tiling optimization when the user
 * settings ask for it.
 */
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

public class FloorTileRoomCommand : RoomBoardCommand
{
    private readonly FloorTileBoard floorTileBoard;

    public FloorTileRoomCommand(FloorTileBoard floorTileBoard) :
        base(CommandsStrings.TILE_THE_SURFACE_WITH_THE_FLOOR_BOARD)
    {
        this.floorTileBoard = floorTileBoard;
    }

    public override Command BuildRoomCommand(Room room)
    {
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        SurfaceFloorTileCommand surfaceFloorTileCommand = new SurfaceFloorTileCommand(room.Floor.Surface, floorTileBoard);
        // Build runs the surface step at once, and its result goes in ahead of the surface-wide
        // tiling step.
        undoCumulativeCommand.Insert(surfaceFloorTileCommand.Build());
       undoCumulativeCommand.Insert(new TileSurfacesCommand(floorTileBoard).BuildRoomCommand(room));
        // The auto-optimize setting is read each time this runs, not when the command is created.
        if (Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling)
        {
            undoCumulativeCommand.Insert(new OptimizeTilingCommand().BuildRoomCommand(room));
        }
        return undoCumulativeCommand;
    }
}
