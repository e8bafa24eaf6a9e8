/*
 * Applies one rotate/flip step to a room object, either the one given or the effective room's
 * current object, and returns a command that holds the same step type and vector with the angle
 * negated. For a ByUOrtY step on a plain side-face connector it also recomputes the object's
 * location so that it stays in place. The bounding box taken before the flip is the reference for
 * that position.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Geom2D = Priteza.Geom2D;
using Geom3D = Priteza.Geom3D;

namespace ApertureCommands
{
	class RotateFlipCommand2 : RoomCommandBase3
	{
		readonly RotateFlipStep mStep;
		RoomObject roomObject;

		public RotateFlipCommand2(RotateFlipStep step)
			: base("Flip (need change name!!!)")
		{
			this.mStep = step;
		}

		public RotateFlipCommand2(RoomObject roomObject, RotateFlipStep step)
			: this(step)
		{
			this.mStep = step;
			this.roomObject = roomObject;
		}

		protected override Command DoCommand()
		{
			var rObject = roomObject ?? EffectiveRoom.RoomObjects.Current;
			// The bounding box is captured before the flip, so the position correction below uses
			// the object's old extent.
			var bbWithoutAttachedSegments = rObject.GetBoundingBox();

			rObject.SetRotateFlip(new List<RotateFlipStep> { mStep });

			ChangeManager.Invalidate(rObject, ChangeAspect.ParameterChange);

			// Пытаемся сохранить положение боковик
			if (mStep.StepType == RotateFlipStepType.ByUOrtY
			    && rObject.Connector is SideFaceConnector
			    && !(rObject.Connector is CeilingConnector) && (!(rObject.Connector is CornerConnector)) &&
			    (!(rObject.Connector is MuralFaceConnector)))
			{
				// Connector origin and axes are brought into global coordinates through the
				// parent's global matrix.
				var pConnParent = rObject.Connector.Parent.GlobalMatrix.Transform(rObject.Connector.Origin);
				var vX = rObject.Connector.Parent.GlobalMatrix.Transform(rObject.Connector.OrtX);
				var vY = rObject.Connector.Parent.GlobalMatrix.Transform(rObject.Connector.OrtY);
				var vZ = rObject.Connector.Parent.GlobalMatrix.Transform(rObject.Connector.OrtZ);
				var vX2D = new Geom2D.Vector2D(vX.X, vX.Y);
				var vY2D = -vX2D.Normal();
				// The Z axis is projected onto the XZ plane, so height is measured separately from
				// the XY plane used for X and Y.
				var vZ2D = new Geom2D.Vector2D(vZ.X, vZ.Z);
				// Starts from the old box centre and moves half the width along negative X, half
				// the thickness along Y and half the height along negative Z.
				var pCentralAxes = bbWithoutAttachedSegments.CenterPoint - rObject.Width / 2 * vX +
				                    rObject.Thickness / 2 * vY - rObject.Height / 2 * vZ;
				var segX = new Geom2D.Segment2D(pConnParent.ToPointXY(), vX2D);
				var pProjX = segX.Project(pCentralAxes.ToPointXY());
				var vX2DNew = new Geom2D.Vector2D(segX.P1, pProjX);
				// Signed distance along the axis: the projection length, made negative when the
				// projection points against the axis; for example, a length of 0.5 opposite vX
				// gives -0.5.
				var xNew = ((vX2DNew * vX2D < 0) ? -1 : 1) * vX2DNew.Length();
				var segY = new Geom2D.Segment2D(pConnParent.ToPointXY(), vY2D);
				var pProjY = segY.Project(pCentralAxes.ToPointXY());
				var vY2DNew = new Geom2D.Vector2D(segY.P1, pProjY);
				var yNew = ((vY2DNew * vY2D < 0) ? -1 : 1) * vY2DNew.Length();
				var segZ = new Geom2D.Segment2D(new Geom2D.Point2D(pConnParent.X, pConnParent.Z), vZ2D);
				var pProjZ = segZ.Project(new Geom2D.Point2D(pCentralAxes.X, pCentralAxes.Z));
				var vZ2DNew = new Geom2D.Vector2D(segZ.P1, pProjZ);
				var zNew = ((vZ2DNew * vZ2D < 0) ? -1 : 1) * vZ2DNew.Length();
				// The three signed distances become the new location, measured in the connector's
				// axes.
				rObject.Location = new Geom3D.Point3D(xNew, yNew, zNew);
				ChangeManager.Invalidate(this, rObject, ChangeAspect.StructureChange);
			}

			// Only the angle is negated; for example, a 90 step is undone by a -90 step with the
			// same type and vector.
			var inverseStep = new RotateFlipStep(mStep.StepType, mStep.Vector, -mStep.Angle);
			return new RotateFlipCommand2(rObject, inverseStep);
		}
	}
}
