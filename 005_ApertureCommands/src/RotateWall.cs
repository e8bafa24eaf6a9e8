/*
 * Rotates a wall by moving its end knot. Straight walls get their Angle set, while arc walls have
 * their start point rotated about the arc centre to place the end knot. The undo command restores
 * the end knot's original point.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class RotateWall : LevelEditCommand
	{
		private double angle;

		public RotateWall(string name, double angle) : base(name)
		{
			this.angle = angle;
		}

		public override Command BuildCommand(Level level)
		{
			UndoCumulativeCommand rv = new UndoCumulativeCommand(this);
			Wall wall = level.CurrentWall;
			if (wall != null)
			{
				// A straight current wall is replaced by the wall FacesHelper picks; if that gives
				// none and nothing is selected, the current wall is used after all.
				if (double.IsNaN(wall.Radius))
				{
					wall = FacesHelper.GetWallToShowAngle(level);
				}

				if ((wall == null) && (level.Walls.Selected.Count == 0))
				{
					wall = level.CurrentWall;
				}
			}
			else
			{
				wall = GetOrCreateCurrentWall(level);
			}

			if (wall == null)
				return DoNothing;

			WallKnot mk = wall.EndKnot;
			Point2D originalPoint = mk.Point;
			if (!double.IsNaN(wall.Radius))
			{
				Point2D center = wall.GetArcCenterPoint();
				Vector2D vOriginal = new Vector2D(center, wall.StartPoint);

				//rotate angle degree
				Vector2D vRotated = vOriginal.Rotate(angle * Math.Sign(wall.Radius) * Math.PI / 180.0);
				// The sign of the radius sets the turn direction; if the new end would land within
				// 1 of the start point, only a redraw is requested.
				if ((center + vRotated).Distance(wall.StartPoint) < 1d)
				{
					ChangeManager.Invalidate(mk, ChangeAspect.Geometry);
					return DoNothing;
				}

				mk.Point = center + vRotated;
				wall.SetArcCenter(center, false);
				AdjustArcRadii(mk, rv);
			}
			else
			{
				wall.Angle = angle;
			}

			// Every wall touching either knot has its knots' geometry invalidated.
			foreach (WallKnot knot in wall.Knots)
			{
				foreach (Wall wallK in knot.Walls)
				{
					ChangeManager.Invalidate(wallK.Knots, ChangeAspect.Geometry);
				}
			}

			rv.Insert(new MoveWallKnotCommand(null, mk, originalPoint));
			if ((wall != level.CurrentWall) && (level == Get.CurLevel))
			{
				ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Renderable);
				ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Renderable);
			}

			return rv;
		}
	}
}
