/*
 * Removes a roof dormer, either the one given or the level's current dormer, as one undoable step.
 * DoCommand gathers three undo parts in order: detaching the element, removing its placement
 * edges, and taking the dormer off its roof bevel. The last part's undo is an
 * AddRoofDormerCommand, made before the dormer is removed. Nothing happens without a current level
 * or a dormer.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands;

internal class DeleteDormerCommand : LevelCommand
{
	/// <summary>
	/// Set only by the internal constructor; when it is null, DoCommand falls back to the level's
	/// current dormer.
	/// </summary>
	private RoofDormer dormer;

	public DeleteDormerCommand(string description)
		: base(description)
	{
	}

	internal DeleteDormerCommand(RoofDormer dormer)
		: base("")
	{
		this.dormer = dormer;
	}

	protected override Command DoCommand()
	{
		if (CurrentLevel == null)
		{
			return Command.DoNothing;
		}
		RoofDormer roofDormer = dormer;
		if (roofDormer == null)
		{
			roofDormer = CurrentLevel.CurrentRoofDormer;
		}
		if (roofDormer == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		undoCumulativeCommand.Insert(new DetachElementCommand(roofDormer).BuildCommand(null));
		undoCumulativeCommand.Insert(PlacementCommand.CreateRemoveEdgesCommand(roofDormer));
		undoCumulativeCommand.Insert(RemoveDormer(roofDormer));
		ChangeManager.Invalidate(roofDormer, ChangeAspect.Other);
		return undoCumulativeCommand;
	}

	private Command RemoveDormer(RoofDormer roofDormer)
	{
		AddRoofDormerCommand addCommand = new AddRoofDormerCommand(this, roofDormer, true);
		ChangeManager.Invalidate(roofDormer, ChangeAspect.Other);
		roofDormer.RoofBevel.RoofDormers.Remove(roofDormer);
		roofDormer.Connector = null;
		return addCommand;
	}
}
