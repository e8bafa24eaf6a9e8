/*
 * Tiles a room's floor fill region with a schema, then every half aperture of the floor face, and
 * joins all steps in one undoable command. The schema defaults to a clone of the selector schema
 * and the room to the current room; both are fixed at construction.
 */
using DralaVan;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureCommands;

internal class RoomTilingCommand : Command
{
	protected TilingSchema tilingSchema;

	private Room room;

	protected TilingSchema TilingSchemaCopy => tilingSchema;

	public RoomTilingCommand(string description, TilingSchema schema = null, Room targetRoom = null)
		: base(description)
	{
		tilingSchema = schema ?? TileSelector.CurrentTilingSchema.Clone();
		room = targetRoom ?? Get.CurRoom;
	}

	protected override Command DoCommand()
	{
		if (room == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		Region fillRegion = room.Floor.Surface.MainRegion.FillRegion;
		if (fillRegion != null)
		{
			TileRegionCommand tileRegionCommand = new TileRegionCommand("", fillRegion, TilingSchemaCopy);
			undoCumulativeCommand.Insert(tileRegionCommand.ExecuteCommand());
		}
		// Apertures are tiled even when the floor has no fill region. Each aperture step is
		// invoked with undo before it is inserted.
		foreach (HalfAperture halfsAperture in room.Floor.Face.HalfsApertures)
		{
			undoCumulativeCommand.Insert(new TileApertureCommand("TileAperture", halfsAperture, TilingSchemaCopy).InvokeWithUndo(true));
		}
		return undoCumulativeCommand;
	}
}
