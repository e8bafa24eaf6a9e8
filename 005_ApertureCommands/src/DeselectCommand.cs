/*
 * Takes walls and knots of a level out of the selection, chosen by rectangle, point, target
 * element or all at once. BuildCommand takes a LevelSnapshot before changing anything and returns
 * an ExecuteActionCommand that holds it. The point constructor goes through the base class, which
 * stores the point as a zero-size rectangle; ApplyDeselection turns that back into a point lookup.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands;

public partial class DeselectCommand : SelectionCommand
{
	public DeselectCommand(string description, Rectangle2D rectangle)
		: base(description, rectangle)
	{
	}

	public DeselectCommand(string description, Point2D point)
		: base(description, point, specialMultiSelection: false)
	{
	}

	public DeselectCommand(string description)
		: base(description)
	{
	}

	public override Command BuildCommand(Level level)
	{
		LevelSnapshot snapshot = new LevelSnapshot(level);
		ApplyDeselection(level);
		return new ExecuteActionCommand(this, snapshot);
	}

	/// <summary>
	/// Deselects the elements in the rectangle, the element at a point (a rectangle of zero
	/// size), the target element, or everything.
	/// </summary>
	private void ApplyDeselection(Level level)
	{
		if (Target == null)
		{
			DeselectAll(level);
		}
		else if (Target is Rectangle2D rectangle)
		{
			if (rectangle.Width == 0.0 && rectangle.Height == 0.0)
			{
				Deselect(level, new Point2D(rectangle.X, rectangle.Y));
			}
			else
			{
				Deselect(level, rectangle);
			}
		}
		else
		{
			Deselect(level, Target);
		}
	}

	/// <summary>
	/// Only this branch checks level for null; with null it does nothing.
	/// </summary>
	private void DeselectAll(Level level)
	{
		if (level != null)
		{
			level.Walls.DeselectAll();
			level.Knots.DeselectAll();
		}
	}

	/// <summary>
	/// A wall counts only when the bounds of its whole ground shape lie inside the rectangle, and
	/// its two end knots leave the selection with it. Knots are then checked on their own.
	/// </summary>
	private void Deselect(Level level, Rectangle2D rectangle)
	{
		foreach (Wall wall in level.Walls)
		{
			if (IsShapeInRectangle(wall.GetShapeOnGround(), rectangle))
			{
				level.Walls.Deselect(wall);
				level.Knots.Deselect(wall.StartKnot);
				level.Knots.Deselect(wall.EndKnot);
			}
		}
		foreach (WallKnot knot in level.Knots)
		{
			if (IsShapeInRectangle(knot.ShapeOnGround, rectangle))
			{
				level.Knots.Deselect(knot);
			}
		}
	}

	private void Deselect(Level level, Point2D point)
	{
		object element = FindElementAt(level, point);
		Deselect(level, element);
	}

	/// <summary>
	/// A knot is deselected alone, while a wall takes its start and end knots with it. Null and
	/// other element types are ignored.
	/// </summary>
	private void Deselect(Level level, object element)
	{
		if (element != null)
		{
			if (element is WallKnot knot)
			{
				level.Knots.Deselect(knot);
			}
			else if (element is Wall wall)
			{
				level.Walls.Deselect(wall);
				level.Knots.Deselect(wall.StartKnot);
				level.Knots.Deselect(wall.EndKnot);
			}
		}
	}
}
