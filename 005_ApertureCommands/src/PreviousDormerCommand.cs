/*
 * Makes the previous dormer current, as given by the level's RoofDormers.Prev, and returns a
 * SetCurrentRoofDormerCommand holding the one it replaced. Without a current dormer it does
 * nothing. The constructor sets Considerable to false.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;

namespace ApertureCommands;

internal class PreviousDormerCommand : LevelCommand
{
	public PreviousDormerCommand(string description)
		: base(description)
	{
		base.Considerable = false;
	}

	protected override Command DoCommand()
	{
		RoofDormer currentRoofDormer = CurrentLevel.CurrentRoofDormer;
		if (currentRoofDormer == null)
		{
			return Command.DoNothing;
		}
		CurrentLevel.CurrentRoofDormer = CurrentLevel.RoofDormers.Prev(currentRoofDormer) as RoofDormer;
		return new SetCurrentRoofDormerCommand(this, CurrentLevel, currentRoofDormer);
	}
}
