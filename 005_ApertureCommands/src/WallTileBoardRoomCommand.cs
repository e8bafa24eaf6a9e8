/*
 * Applies the current wall tile board, taken when the command is built, to each wall face of the
 * current room and to each available roof-bevel bottom face. Optionally it also tiles the room's
 * opening surfaces. Each surface is tiled through WallBoardTilingCommand, and every undo is
 * gathered into one cumulative command.
 */
namespace ApertureCommands {
    using Priteza.Framework.Command;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Tiling.Boards;
    using static Priteza.Framework.Get;

    internal sealed class WallTileBoardRoomCommand : Command
	{
		private bool withOpenings;
		public WallTileBoardRoomCommand(string cmdDescription, bool withOpenings) : base(cmdDescription) {
			// The board is captured here, so changing the selection afterwards does not affect
			// this run.
			WallTileBoard = TileSelector.CurrentWallTileBoard;
			this.withOpenings = withOpenings;
		}

		private WallTileBoard WallTileBoard {
			get; set;
		}

		protected override Command DoCommand() {
			Room room = CurRoom;
			if (room == null)
				return DoNothing;
			UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
			foreach (WallFace face in room.WallFaces) {
				undoCommand.Insert(new WallBoardTilingCommand(face.Surface, WallTileBoard).ExecuteTiling());
				if (face.Wall.RoofBevel.IsAvailable)
					undoCommand.Insert(new WallBoardTilingCommand(face.Wall.RoofBevel.BottomFace.Surface, WallTileBoard).ExecuteTiling());
			}
			// With openings, surfaces of the aperture, element and side-aperture opening types are
			// tiled as well.
			if (this.withOpenings) {
				foreach (Surface surface in room.AllSurfaces) {
					if (( surface.Type == SurfaceType.RoomOpeningAperture ) || ( surface.Type == SurfaceType.RoomOpeningElement ) || ( surface.Type == SurfaceType.RoomOpeningSideAperture ))
						undoCommand.Insert(new WallBoardTilingCommand(surface, WallTileBoard).ExecuteTiling());
				}
			}
			return undoCommand;
		}
	}
}
