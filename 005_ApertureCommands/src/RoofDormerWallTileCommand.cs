/*
 * Applies the command's wall board to every face in the current roof dormer's AllFaces that has a
 * fill region, and joins the WallBoardTilingCommand results into one undoable command. With no
 * current dormer, nothing happens.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands;

internal sealed class RoofDormerWallTileCommand : WallTileBoardCommand
{
	public RoofDormerWallTileCommand(string description)
		: base(description)
	{
	}

	protected override Command DoCommand()
	{
		RoofDormer curRoofDormer = Get.CurRoofDormer;
		if (curRoofDormer == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		foreach (Priteza.Datamodel.Architect.ConstructionFace allFace in curRoofDormer.AllFaces)
		{
			if (allFace.Surface.MainRegion.FillRegion != null)
			{
				undoCumulativeCommand.Insert(new WallBoardTilingCommand(allFace.Surface, WallTileBoard).ExecuteTiling());
			}
		}
		return undoCumulativeCommand;
	}
}
