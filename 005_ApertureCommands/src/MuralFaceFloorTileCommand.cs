/*
 * Lays the floor board captured by the base class on each face in the mural's Faces that has a
 * fill region, and gathers every step into one undoable command. Unlike the base class, it walks
 * Faces rather than AllFaces.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands;

internal class MuralFaceFloorTileCommand : MuralFloorTileCommand
{
	public MuralFaceFloorTileCommand(string description, Mural mural)
		: base(description, mural)
	{
	}

	protected override Command DoCommand()
	{
		if (Mural == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		foreach (ConstructionFace face in Mural.Faces)
		{
			if (face.Surface.MainRegion.FillRegion != null)
			{
				undoCumulativeCommand.Insert(new SurfaceFloorTileCommand(face.Surface, FloorTileBoard).Build());
			}
		}
		return undoCumulativeCommand;
	}
}
