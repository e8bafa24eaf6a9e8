/*
 * Records a level's selected walls and knots, plus its current wall and knot, when constructed, so
 * that Restore can put them back later. Restore first clears both selections, then reselects each
 * recorded element by its kind, and last resets the current wall and knot.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

namespace ApertureCommands;

internal partial class LevelSnapshot
{
	private readonly Level level;

	private readonly Wall currentWall;

	private readonly WallKnot currentKnot;

	/// <summary>
	/// Holds walls and knots in one list, walls first; Restore sorts them back by type.
	/// </summary>
	private readonly List<AbstractChild> children;

	public LevelSnapshot(Level level)
	{
		this.level = level;
		currentWall = level.CurrentWall;
		currentKnot = level.CurrentKnot;
		children = new List<AbstractChild>();
		children.AddRange(level.Walls.Selected);
		children.AddRange(level.Knots.Selected);
	}

	/// <summary>
	/// Puts back the selected walls and knots and the current wall and knot.
	/// </summary>
	public void Restore()
	{
		level.Walls.DeselectAll();
		level.Knots.DeselectAll();
		foreach (AbstractChild child in children)
		{
			if (child is Wall wall)
			{
				level.Walls.Select(wall);
			}
			else if (child is WallKnot knot)
			{
				level.Knots.Select(knot);
			}
		}
		level.CurrentWall = currentWall;
		level.CurrentKnot = currentKnot;
	}

	protected Level Level => level;

	protected List<AbstractChild> Children => children;

	public static object SpecialObject { get; set; }
}
