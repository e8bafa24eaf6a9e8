/*
 * Lays a floor board on every mural face from AllFaces whose main region has a fill region, and
 * collects the steps into one undoable command. The board and the mural are both fixed when the
 * command is constructed.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal class MuralFloorTileCommand : Command
{
	protected FloorTileBoard FloorTileBoard { get; private set; }

	protected Mural Mural { get; private set; }

	public MuralFloorTileCommand(string description, Mural mural)
		: base(description)
	{
		FloorTileBoard = TileSelector.CurrentFloorTileBoard;
		Mural = mural;
	}

	protected override Command DoCommand()
	{
		if (Mural == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		foreach (ConstructionFace allFace in Mural.AllFaces)
		{
			// Faces without a fill region are skipped and do not fail the command.
			if (allFace.Surface.MainRegion.FillRegion != null)
			{
				undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(allFace.Surface, FloorTileBoard).Build());
			}
		}
		return undoCumulativeCommand;
	}
}
