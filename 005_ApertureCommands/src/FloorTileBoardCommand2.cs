/*
 * Builds the inherited floor tile board on each wall-face surface of the current room and on each
 * available roof-bevel bottom face. Every build's undo goes into one cumulative command, and the
 * command does nothing when there is no current room.
 */
namespace ApertureCommands {
    using Priteza.Datamodel.Architect;
    using Priteza.Framework.Command;
    using static Priteza.Framework.Get;

	internal sealed class FloorTileBoardCommand2 : FloorTileBoardCommand
	{
		public FloorTileBoardCommand2(string cmdDescription) : base(cmdDescription) {
		}

		protected override Command DoCommand() {
			Room room = CurRoom;
			if (room == null)
				return DoNothing;
			UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
			foreach (WallFace item in room.WallFaces) {
				undoCommand.Insert(new SurfaceFloorTileCommand(item.Surface, FloorTileBoard).Build());
				if (item.Wall.RoofBevel.IsAvailable) {
					undoCommand.Insert(new SurfaceFloorTileCommand(item.Wall.RoofBevel.BottomFace.Surface, FloorTileBoard).Build());
				}
			}
			return undoCommand;
		}
	}
}
