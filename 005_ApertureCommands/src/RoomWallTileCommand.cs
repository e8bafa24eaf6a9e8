/*
 * Applies the captured wall board to the current room's floor surface through
 * WallBoardTilingCommand, wrapped in one undoable command. The room is read at run time, and a
 * missing room yields nothing.
 */
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal sealed class RoomWallTileCommand : WallTileBoardCommand
{
	public RoomWallTileCommand(string description)
		: base(description)
	{
	}

	protected override Command DoCommand()
	{
		Priteza.Datamodel.Architect.Room curRoom = Get.CurRoom;
		if (curRoom == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		undoCumulativeCommand.Insert(new WallBoardTilingCommand(curRoom.Floor.Surface, WallTileBoard).ExecuteTiling());
		return undoCumulativeCommand;
	}
}
