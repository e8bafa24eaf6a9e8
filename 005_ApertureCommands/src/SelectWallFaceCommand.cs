/*
 * Makes a wall face current in the effective room and sets its wall as the level's current wall.
 * The face is either passed in directly or found as the first face whose wall's ground shape
 * contains a given point. The returned cumulative command bundles a deselection of any selected
 * walls with a step restoring the earlier current face.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class SelectWallFaceCommand : PlacementCommand
	{
		private WallFace face;

		private Point2D point;

		public SelectWallFaceCommand(string strTargetName, Point2D pt) : base(strTargetName)
		{
			this.point = pt;
			base.Considerable = false;
		}

		public SelectWallFaceCommand(WallFace wallFace) : base("!")
		{
			base.Considerable = false;
			this.face = wallFace;
		}

		protected Point2D AnchorPoint
		{
			get
			{
				return this.point;
			}
		}

		protected override Command DoCommand()
		{
			if (this.EffectiveRoom == null)
			{
				return Command.DoNothing;
			}
			WallFace face = this.face ?? this.FindWallFaceAt(this.EffectiveRoom, this.AnchorPoint);
			if (face == null)
			{
				return Command.DoNothing;
			}
			WallFace currentWallFace = this.EffectiveRoom.CurrentWallFace;
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			if (this.EffectiveRoom.Level.Walls.Selected.Count > 0)
			{
				undoCumulativeCommand.Add(new DeselectCommand("").BuildCommand(this.EffectiveRoom.Level));
			}
			this.EffectiveRoom.CurrentWallFace = face;
			Get.CurLevel.CurrentWall = face.Wall;
			// Restores the face that was read before the change was made.
			undoCumulativeCommand.Add(new RestoreWallFaceCommand(null, currentWallFace));
			return undoCumulativeCommand;
		}

		protected WallFace FindWallFaceAt(Room room, Point2D pt)
		{
			foreach (WallFace wallFace in room.WallFaces)
			{
				// When wall shapes overlap, the first matching face in the room's list wins.
				if (wallFace.Wall.GetShapeOnGround().Contains(pt))
				{
					return wallFace;
				}
			}
			return null;
		}
	}
}
