/*
 * Changes a wall's length to a given value by moving one of its knots, as one undoable command.
 * BuildCommand picks the target wall, the current wall or every selected wall. CreateLengthCommand
 * chooses the knot, records what hangs on the walls at that knot, moves the knot and then shifts
 * or restores those items. Arc walls go to RotateWall instead.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	public class ExtendWall : LevelEditCommand
	{
		private double length;
		private bool moveKnotDirectly;
		/// <summary>
		/// When set, BuildCommand edits only this wall and ignores the selection.
		/// </summary>
		private Wall targetWall;

		public ExtendWall(string name, double length, bool moveKnotDirectly) : base(name)
		{
			this.length = length;
			this.moveKnotDirectly = moveKnotDirectly;
		}

		public ExtendWall(string name, Wall wall, double length, bool moveKnotDirectly) : this(name, length, moveKnotDirectly)
		{
			targetWall = wall;
		}

		public override Command BuildCommand(Level level)
		{
			UndoCumulativeCommand command = new UndoCumulativeCommand(this);
			if (targetWall != null)
			{
				ApplyLength(targetWall, command, level);
				InvalidateMurals(targetWall);
				return command;
			}

			if (level.Walls.Selected.Count == 0)
			{
				Wall wall = GetOrCreateCurrentWall(level);
				command.Insert(CreateLengthCommand(wall));
				if ((wall != level.CurrentWall) && (level == Get.CurLevel))
				{
					ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Renderable);
					ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Renderable);
				}

				InvalidateMurals(wall);
				return command;
			}

			List<Wall> selected = new List<Wall>(level.Walls.Selected);
			foreach (Wall wall in selected)
			{
				ApplyLength(wall, command, level);
				InvalidateMurals(wall);
			}

			return command;
		}

		internal static void InvalidateMurals(Wall wall)
		{
			// Only walls without direct resizing refresh the geometry of child room objects that
			// cut out mural filling.
			if (!wall.DirectResizing)
			{
				foreach (RoomElement child in RoomShell.GetAllChildren(wall, Get.CurRoom))
				{
					RoomObject roomObject = child as RoomObject;
					if ((roomObject != null) && roomObject.CutOutFillingInMurals)
					{
						ChangeManager.Invalidate(child, ChangeAspect.Geometry);
					}
				}
			}
		}

		private void ApplyLength(Wall wall, UndoCumulativeCommand command, Level level)
		{
			command.Insert(CreateLengthCommand(wall));
			ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Renderable);
			ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Renderable);
		}

		private Command CreateLengthCommand(Wall wall)
		{
			bool dr = wall.DirectResizing;
			// Direct resizing moves the second knot, except when the start knot has fewer than two
			// walls and the end knot more than one; in that case the first knot moves.
			if (dr && (wall.StartKnot.Walls.Count < 2) && (wall.EndKnot.Walls.Count > 1))
				dr = false;

			bool resetCur = Get.CurWall == wall;
			WallKnot knot = dr ? wall.SecondKnot : wall.FirstKnot;
			UndoCumulativeCommand rv = new UndoCumulativeCommand(this);
			Point2D originalPoint = knot.Point;
			double oldLength = wall.Length;
			Vector2D direction = new Vector2D(wall.FirstKnot.Point, wall.SecondKnot.Point);
			direction.Normalize();
			// Direction runs from the first knot to the second and is flipped when the first knot
			// moves, so a positive length difference pushes the knot away from the wall.
			if (!dr)
				direction *= -1d;

			// Room elements, aperture-connected objects and regions are gathered before the knot
			// moves, from every wall meeting that knot.
			List<(RoomElement, Point3D, double, double, double)> movedElements = new List<(RoomElement, Point3D, double, double, double)>();
			List<Tuple<RoomElement, HalfAperture, Point3D>> connectedObjects = new List<Tuple<RoomElement, HalfAperture, Point3D>>();
			foreach (Wall connectedWall in knot.Walls)
			{
				CollectMovedElements(Get.CurRoom, connectedWall, direction, movedElements);
				connectedObjects.AddRange(ConnectorUtil.GetApertureConnectedObjects(Get.CurRoom, connectedWall));
			}

			List<Tuple<Region, Rectangle2D, double>> regions = CollectCosmeticRegions(knot.Walls, Get.CurRoom);
			// Example: with oldLength 3, a length of 5 moves the knot 2 units outward and a length
			// of 1 moves it 2 units inward.
			Point2D newPoint = knot.Point + direction * (length - oldLength);
			if (!double.IsNaN(wall.Radius))
			{
				// Arc walls return early, with the length turned into a sweep angle in degrees;
				// for example, radius 2 and length π give 90 degrees. In that case rv and the
				// collected lists go unused.
				double arcAngle = Math.Abs(length / wall.Radius) * 180d / Math.PI;
				return new RotateWall("!", arcAngle).BuildCommand(wall.Level);
			}

			bool wallTool = Get.UIManager.CurrentToolType == ToolTypes.WallEditor;
			if (moveKnotDirectly)
			{
				rv.Insert(MoveKnot(wall.Level, knot, newPoint, wallTool));
			}
			else
			{
				foreach (WallKnot otherKnot in wall.Level.Knots)
				{
					// The move is refused, with SnapConflict set, when the new point lies within
					// 0.1 of another knot that does not have exactly one wall, or when the
					// distance is NaN.
					if ((knot != otherKnot) && (otherKnot.Walls.Count != 1))
					{
						double distance = newPoint.Distance(otherKnot.Point);
						if (double.IsNaN(distance) || (distance < 0.1))
						{
							SnapConflict = true;
							return DoNothing;
						}
					}
				}

				knot.Point = newPoint;
				AdjustArcRadii(knot, rv);
				rv.Insert(new MoveWallKnotCommand(this, knot, originalPoint));
			}

			ShiftRoomElements(movedElements, rv, new Vector2D(originalPoint, newPoint));
			ShiftConnectedApertures(knot.Walls, rv);
			RevertApertureLocations(connectedObjects, rv);
			RevertRegionSizes(regions, rv);
			// If the edit stopped the wall being current and at most one wall is selected, the
			// wall is selected again.
			if (resetCur && (Get.CurWall != wall) && (Get.CurLevel.Walls.Selected.Count <= 1))
			{
				rv.Insert(new SelectWall("Select wall", wall).InvokeWithUndo(true));
			}

			ChangeManager.Invalidate(knot, ChangeAspect.Geometry);
			return rv;
		}
	}
}
