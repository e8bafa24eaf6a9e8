/*
 * Makes a dormer current, either the one given or the first of the level's dormers whose ground
 * shape contains the point, and also makes its roof bevel's wall the current wall. The reverse is
 * a SetCurrentRoofDormerCommand holding the previous dormer. The dormer's presentation is
 * invalidated even when it is already current, and in that case nothing else changes.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands;

internal class SelectDormerCommand : LevelCommand
{
	private readonly Point2D point;

	private readonly RoofDormer dormer;

	public SelectDormerCommand(string description, Point2D point)
		: base(description)
	{
		this.point = point;
		base.Considerable = false;
	}

	public SelectDormerCommand(string description, RoofDormer dormer)
		: base(description)
	{
		this.dormer = dormer;
		base.Considerable = false;
	}

	protected override Command DoCommand()
	{
		RoofDormer roofDormer = dormer;
		if (roofDormer == null)
		{
			roofDormer = FindDormerAt(CurrentLevel, point);
		}
		if (roofDormer == null)
		{
			return Command.DoNothing;
		}
		ChangeManager.Invalidate(roofDormer, ChangeAspect.Presentation);
		RoofDormer currentRoofDormer = CurrentLevel.CurrentRoofDormer;
		if (currentRoofDormer == roofDormer)
		{
			return Command.DoNothing;
		}
		CurrentLevel.CurrentRoofDormer = roofDormer;
		CurrentLevel.CurrentWall = roofDormer.RoofBevel.Wall;
		return new SetCurrentRoofDormerCommand(this, CurrentLevel, currentRoofDormer);
	}

	/// <summary>
	/// Returns the first match in the order of the level's RoofDormers, or null.
	/// </summary>
	public static RoofDormer FindDormerAt(Level level, Point2D point)
	{
		foreach (RoofDormer roofDormer in level.RoofDormers)
		{
			if (roofDormer.GetShapeOnGround().Contains(point))
			{
				return roofDormer;
			}
		}
		return null;
	}
}
