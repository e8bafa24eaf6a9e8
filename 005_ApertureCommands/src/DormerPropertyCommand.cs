/*
 * Base for commands that change one value of the level's current roof dormer. DoCommand has the
 * subclass's ApplyChange write Value and hand back its reverse, then bundles that into an
 * UndoCumulativeCommand and refreshes the dormer's display. When the dormer auto-resizes its
 * aperture, the aperture resize and its undo are added as well. Without a current dormer nothing
 * happens.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands;

public abstract class DormerPropertyCommand : LevelCommand
{
	private double value;

	public double Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	protected abstract Command ApplyChange(RoofDormer roofDormer);

	protected DormerPropertyCommand(string description, double value)
		: base(description)
	{
		Value = value;
	}

	protected override Command DoCommand()
	{
		RoofDormer currentRoofDormer = CurrentLevel.CurrentRoofDormer;
		if (currentRoofDormer == null)
		{
			return Command.DoNothing;
		}
		UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
		undoCumulativeCommand.Add(ApplyChange(currentRoofDormer));
		ChangeManager.Invalidate(currentRoofDormer, ChangeAspect.GeometryDisplayOnly);
		if (currentRoofDormer.AutoResizeAperture)
		{
			undoCumulativeCommand.Add(new ResizeDormerApertureCommand(currentRoofDormer).Run());
		}
		return undoCumulativeCommand;
	}
}
