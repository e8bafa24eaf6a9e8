/*
 * Recomputes the vertex normals of a room object's 3D geometry and returns a command that restores
 * the geometry from a deep clone taken beforehand. Without an angle the whole Object3D is rebuilt
 * at once; with an angle each geometry is rebuilt separately using that limit.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class RecalculateNormalsCommand : RoomCommandBase3
	{
		private readonly RoomObject roomObject;

		/// <summary>
		/// Null selects the plain rebuild; the second constructor sets it from its smoothAngle
		/// argument.
		/// </summary>
		public double? normalsRadius;

		public RecalculateNormalsCommand(RoomObject roomObject)
			: base(CommandsStrings.RECALCULATE_OBJECT_NORMALS)
		{
			if(roomObject == null)
				throw new ArgumentNullException("roomObject");
			this.roomObject = roomObject;
		}

		public RecalculateNormalsCommand(RoomObject roomObject, double smoothAngle)
			: base(CommandsStrings.RECALCULATE_OBJECT_NORMALS)
		{
			if(roomObject == null)
				throw new ArgumentNullException("roomObject");
			this.roomObject = roomObject;
			this.normalsRadius = smoothAngle;
		}

		protected override Command DoCommand()
		{
			// The clone is taken before the invalidation and rebuild, so it holds the old normals
			// for the restore command.
			var roomObject2 = (RoomObject)this.roomObject.DeepClone();
			this.roomObject.InvalidateObject3D();
			if(!this.normalsRadius.HasValue)
				this.roomObject.Object3D.RebuildNormals();
			else
				this.RebuildNormalsWithAngleLimit(this.roomObject, this.normalsRadius.Value);
			ChangeManager.Invalidate(this.roomObject, ChangeAspect.StructureChange);
			return new RestoreRoomObjectGeometryCommand(this, roomObject2, this.roomObject);
		}

		private void RebuildNormalsWithAngleLimit(RoomObject roomObject, double angleLimitNormal)
		{
			// Each geometry returned by GetGeometries is rebuilt with the same angle limit.
			foreach(var geometry3D in roomObject.Object3D.GetGeometries())
				geometry3D.RebuildNormals(angleLimitNormal);
		}
	}
}
