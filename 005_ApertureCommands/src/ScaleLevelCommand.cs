/*
 * Scales every wall knot of a level about the lower corner of the level's bounding rectangle. The
 * reverse it returns uses the inverse factor.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands;

internal class ScaleLevelCommand : LevelEditCommand
{
	private double scaleFactor;

	public double ScaleFactor => scaleFactor;

	public ScaleLevelCommand(string description, double scaleFactor)
		: base(description)
	{
		this.scaleFactor = scaleFactor;
	}

	public override Command BuildCommand(Level level)
	{
		// A factor of zero returns DoNothing, which also keeps 1.0 / ScaleFactor defined.
		if (ScaleFactor == 0.0)
		{
			return Command.DoNothing;
		}
		// Example: with Min at (2, 3) and a factor of 2, a knot at (5, 3) becomes (2 + 6, 3 + 0) =
		// (8, 3), and the reverse factor 0.5 brings it back.
		Point2D point2D = level.BoundingRectangle.Min;
		Vector2D vector2D = new Vector2D(point2D.X, point2D.Y);
		foreach (WallKnot knot in level.Knots)
		{
			Point2D scaled = knot.Point - vector2D;
			scaled.X *= ScaleFactor;
			scaled.Y *= ScaleFactor;
			knot.Point = scaled + vector2D;
			ChangeManager.Invalidate(knot, ChangeAspect.Geometry);
		}
		return new ScaleLevelCommand(Description, 1.0 / ScaleFactor);
	}
}
