/*
 * Makes the next dormer current, as given by the level's RoofDormers.Next, and returns a
 * SetCurrentRoofDormerCommand holding the previous dormer. Without a current dormer it does
 * nothing. The constructor sets Considerable to false.
 */
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;

namespace ApertureCommands;

internal class NextDormerCommand : LevelCommand
{
	public NextDormerCommand(string description)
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
		CurrentLevel.CurrentRoofDormer = CurrentLevel.RoofDormers.Next(currentRoofDormer) as RoofDormer;
		return new SetCurrentRoofDormerCommand(this, CurrentLevel, currentRoofDormer);
	}
}
