/*
 * Adds walls and knots of a level to the selection and returns an ExecuteActionCommand holding a
 * LevelSnapshot taken beforehand. Each constructor fixes one way of choosing: a list of walls, a
 * rectangle, a point stored as a zero-size rectangle, any other target object, or null for
 * everything. ApplySelection checks these in that order. DeselectCommand reuses Target,
 * IsShapeInRectangle and FindElementAt for the opposite action. Every path that selects a wall
 * also selects its two end knots.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands;

public partial class SelectionCommand : LevelEditCommand
{
	private readonly object target;

	private readonly List<Wall> walls;

	/// <summary>
	/// Read only when a single wall is picked by point or target; see Select(Level, object).
	/// </summary>
	private readonly bool specialMultiSelection;

	/// <summary>
	/// Only the rectangle constructor sets it, to Additive.
	/// </summary>
	private SelectionMode mode;

	protected object Target => target;

	public override Command BuildCommand(Level level)
	{
		if (level == null)
		{
			return Command.DoNothing;
		}
		LevelSnapshot snapshot = new LevelSnapshot(level);
		ApplySelection(level);
		if (level.CurrentWall != null)
		{
			level.CurrentWall = level.CurrentWall;
		}
		return new ExecuteActionCommand(this, snapshot);
	}

	public SelectionCommand(string description, Rectangle2D rectangle)
		: base(description)
	{
		target = rectangle;
		Mode = SelectionMode.Additive;
		base.Considerable = false;
	}

	public SelectionCommand(string description, Point2D point, bool specialMultiSelection = false)
		: base(description)
	{
		target = new Rectangle2D(point.X, point.Y, 0.0, 0.0);
		base.Considerable = false;
		this.specialMultiSelection = specialMultiSelection;
	}

	public SelectionCommand(string description)
		: base(description)
	{
		target = null;
		base.Considerable = false;
	}

	public SelectionCommand(string description, object target)
		: base(description)
	{
		this.target = target;
		base.Considerable = false;
	}

	public SelectionCommand(string description, List<Wall> walls)
		: base(description)
	{
		this.walls = walls;
		base.Considerable = false;
	}

	/// <summary>
	/// Selects what the command was made for: the given walls, the elements in the rectangle, the
	/// element at a point (a rectangle of zero size), the target element, or everything.
	/// </summary>
	protected void ApplySelection(Level level)
	{
		if (walls != null)
		{
			SelectWalls(level, walls);
		}
		else if (target == null)
		{
			SelectAll(level);
		}
		else if (target is Rectangle2D rectangle)
		{
			if (rectangle.Width == 0.0 && rectangle.Height == 0.0)
			{
				Select(level, new Point2D(rectangle.X, rectangle.Y));
			}
			else
			{
				Select(level, rectangle);
			}
		}
		else
		{
			Select(level, target);
		}
	}

	private void SelectAll(Level level)
	{
		level.Walls.SelectAll();
		level.Knots.SelectAll();
	}

	/// <summary>
	/// A wall is taken only when it lies wholly inside the rectangle. Knots inside it are added on
	/// their own, so a knot can be selected without any of its walls.
	/// </summary>
	private void Select(Level level, Rectangle2D rectangle)
	{
		foreach (Wall wall in level.Walls)
		{
			if (IsShapeInRectangle(wall.GetShapeOnGround(), rectangle))
			{
				level.Walls.Select(wall);
				level.Knots.Select(wall.StartKnot);
				level.Knots.Select(wall.EndKnot);
			}
		}
		foreach (WallKnot knot in level.Knots)
		{
			if (IsShapeInRectangle(knot.ShapeOnGround, rectangle))
			{
				level.Knots.Select(knot);
			}
		}
	}

	private void SelectWalls(Level level, IEnumerable<Wall> walls)
	{
		foreach (Wall item in walls)
		{
			level.Walls.Select(item);
			level.Knots.Select(item.StartKnot);
			level.Knots.Select(item.EndKnot);
		}
	}

	private void Select(Level level, Point2D point)
	{
		object element = FindElementAt(level, point);
		Select(level, element);
	}

	/// <summary>
	/// A knot is selected, and unless the current wall ends at it, the knot's first wall becomes
	/// current. For a wall with specialMultiSelection set, no wall selected yet and a different
	/// current wall, the current wall is selected first. So clicking wall B while A is current
	/// leaves both A and B selected.
	/// </summary>
	private void Select(Level level, object element)
	{
		if (element == null)
		{
			return;
		}
		if (element is WallKnot knot)
		{
			level.Knots.Select(knot);
			if (level.Walls.Current == null || (level.Walls.Current.StartKnot != knot && level.Walls.Current.EndKnot != knot))
			{
				// Takes the first wall at the knot, so the knot is expected to join at least one
				// wall.
				level.Walls.Current = knot.Walls[0];
			}
		}
		else if (element is Wall wall)
		{
			if (specialMultiSelection && level.Walls.Selected.Count == 0 && level.CurrentWall != null && wall != level.CurrentWall)
			{
				level.Walls.Select(level.CurrentWall);
				level.Knots.Select(level.CurrentWall.StartKnot);
				level.Knots.Select(level.CurrentWall.EndKnot);
			}
			level.Walls.Select(wall);
			level.Knots.Select(wall.StartKnot);
			level.Knots.Select(wall.EndKnot);
		}
	}

	/// <summary>
	/// True when the shape's bounds lie wholly inside the rectangle.
	/// </summary>
	protected bool IsShapeInRectangle(Area shape, Rectangle2D rectangle)
	{
		return shape != null && rectangle.Contains(shape.GetBounds());
	}

	public SelectionMode Mode
	{
		get
		{
			return mode;
		}
		set
		{
			mode = value;
		}
	}
}
