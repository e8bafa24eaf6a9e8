/*
 * Tiles every wall face of the current room, and the bottom face of each available roof bevel,
 * with a copy of the current tiling schema taken when the command is built. It then lines up the
 * tiled wall faces vertically: the lowest starting-point Y among the wall faces' tiled regions is
 * found, and every region that starts higher is shifted down to it. Each step's undo is gathered
 * into one cumulative undo command, which is returned.
 */
namespace ApertureCommands {
	using Priteza.Framework.Command;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Regions;
	using Priteza.Datamodel.Tiling;
	using System.Collections.Generic;
	using Priteza.Geom2D;
	using static Priteza.Framework.Get;

    internal class ApplyRoomTilingCommand : Command
	{
		protected TilingSchema tilingSchemaCopy;
		public ApplyRoomTilingCommand(string cmdDescription) : base(cmdDescription) {
			// The schema is cloned here, so a later change to the selector's current schema does
			// not alter what this command lays when it runs.
			this.tilingSchemaCopy = TileSelector.CurrentTilingSchema.Clone();
		}

		protected TilingSchema TilingSchema {
			get {
				return this.tilingSchemaCopy;
			}
		}

		protected override Command DoCommand() {
			Room room = CurRoom;
			if (room == null)
				return DoNothing;
			UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
			// With auto-created sanitary regions switched on, the room's regions are deleted
			// first, with undo, before any face is tiled.
			if (PritezaSettings.CurrentUserSettings.AutoCreateSanitaryRegions)
				undoCommand.Add(new DeleteRegionsCommand(room).InvokeWithUndo(true));
			// Tile all wall faces
			foreach (WallFace item in room.WallFaces) {
				if (item.Surface.MainRegion.FillRegion != null) {
					var cmd = new TileRegionCommand("", item.Surface.MainRegion.FillRegion, TilingSchema);
					cmd.AutoCreate = false;
					undoCommand.Insert(cmd.ExecuteCommand());
				}
				TileRegionCommand DRC = null;
				if (item.Wall.RoofBevel.IsAvailable) {
					DRC = new TileRegionCommand("", item.Wall.RoofBevel.BottomFace.Surface.MainRegion.FillRegion, TilingSchema);
					DRC.AutoCreate = false;
					undoCommand.Insert(DRC.ExecuteCommand());
				}
			}
			// d starts at double.MaxValue, so the first tiled region's Y always replaces it. If no
			// wall face holds a TiledRegion, tRs stays empty and nothing is shifted.
			double d = double.MaxValue;
			var tRs = new List<TiledRegion>();
			foreach (WallFace face in room.WallFaces)
			{
				if (face.Surface.MainRegion.FillRegion is TiledRegion tiledRegion)
				{
					tRs.Add(tiledRegion);
					double startPoint = tiledRegion.StartingPoint.Y;
					if (startPoint < d)
						d = startPoint;
				}
			}
			foreach (TiledRegion tRegion in tRs)
			{
				double startPoint = tRegion.StartingPoint.Y;
				if (startPoint > d)
				{
					// Example: starting Ys of 30 and 10 give d = 10, so the region at 30 is moved
					// by the vector (0, -20) and the region at 10 is left as it is.
					undoCommand.Insert(new StartingPointCommand(string.Empty, tRegion, new Vector2D(0, d - startPoint)).
						InvokeWithUndo(true));
				}
			}
			return undoCommand;
		}
	}

}
