/*
 * Lays the captured floor board on the current room's floor surface as one undoable step. The room
 * is read when the command runs, and without one the command does nothing. No fill-region check
 * precedes the step.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal sealed class RoomFloorTileCommand : FloorTileBoardCommand
{
	public RoomFloorTileCommand(string description)
		: base(description)
	{
	}

	protected override Command DoCommand()
	{
		Room curRoom = Get.CurRoom;
		if (curRoom == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(curRoom.Floor.Surface, FloorTileBoard).Build());
		return undoCumulativeCommand;
	}
}
