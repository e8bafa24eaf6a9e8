/*
 * Edits a roof dormer in plan, limited to sliding along its roof face and changing its width.
 * OnActivate maps the dormer's ground shape into a frame whose origin is the dormer origin, turned
 * by the wall's global angle. It also sets the dormer connector's Z rotation to the negated wall
 * angle until OnDeactivate resets it to 0. OnAccept passes only the width and the X location on.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Framework = Priteza.Framework;

namespace ApertureTools
{
	public class TransformRoofDormerTool : TransformObjectTool
	{
		public override string InternalDescription { get { return "Transform Roof Dormer Tool"; } }

		/// <summary>
		/// Hot points sit on the left edge at bottom, middle and top, and snap lines run along the
		/// left and right edges.
		/// </summary>
		private readonly List<SnapHotPoint> snapHotPoints = new List<SnapHotPoint>() {
			new SnapHotPoint(0f, 0f),
			new SnapHotPoint(0f, 0.5f),
			new SnapHotPoint(0f, 1f)
		};
		private readonly List<SnapLine> snapLines = new List<SnapLine>() {
			new SnapLine(0f, 0f, 0f, 1f),
			new SnapLine(1f, 0f, 1f, 1f)
		};

		public TransformRoofDormerTool(PritezaToolManager toolManager) : base(toolManager) { }

		protected RoofDormer EditedRoofDormer { get { return OriginalObject as RoofDormer; } set { OriginalObject = value; } }

		protected override double MinSideSize { get { return 200; } }

		public override bool CanActivate
		{
			get { return Framework.Get.CurRoofDormer != null; }
		}

		public override bool EnableChangeLocationY { get { return false; } }
		public override bool EnableRotate { get { return false; } }

		protected override void OnActivate()
		{
			EditedRoofDormer = Framework.Get.CurRoofDormer;
			Area shapeOnGround = Framework.Get.CurRoofDormer.GetShapeOnGround();
			double wallAngle = EditedRoofDormer.RoofBevel.Wall.GlobalAngle * Math.PI / 180;
			Vector2D faceDirection = EditedRoofDormer.RoofBevel.RoomFace.GlobalDirection;
			Vector2D faceNormal = -faceDirection.Normal();
			// The dormer origin lies Location.X along the face direction and Location.Y along the
			// negated face normal, measured from the face start. For Location (300, 50) that is
			// 300 units along the face and 50 off it.
			Point2D dormerOrigin = EditedRoofDormer.RoofBevel.RoomFace.GlobalStartPoint + EditedRoofDormer.Location.X * faceDirection + EditedRoofDormer.Location.Y * faceNormal;
			Area localShape = AffineTransform.GetTranslateInstance(-dormerOrigin.X, -dormerOrigin.Y).CreateTransformedArea(shapeOnGround);
			// After the dormer origin is moved to (0,0), the shape is turned about it by the
			// wall's global angle.
			localShape = AffineTransform.GetRotateInstance(wallAngle).CreateTransformedArea(localShape);
			XYTransformable transformable = new XYTransformable(EditedRoofDormer, localShape);
			EditedRoofDormer.GlobalConnector.RotationZ = -EditedRoofDormer.RoofBevel.Wall.GlobalAngle;
			transformable.OrtXLength = EditedRoofDormer.RoofBevel.RoomFace.Length;
			Framework.Get.CurLevel.RoofDormers.SubscribeOnCurrentChange(View.OnBeforeChangeCurrentObject);
			EditableShape = LightConstruction.From(transformable);
			base.OnActivate();
		}

		protected override void OnAccept()
		{
			base.OnAccept();
			// NaN is passed in place of thickness and location Y, matching EnableChangeLocationY
			// being false.
			TransformApplier.EditRoofDormerParameters(EditableShape.Width, double.NaN, ModifiedObjectLocationX, double.NaN);
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			EditedRoofDormer.GlobalConnector.RotationZ = 0;
			Framework.Get.CurLevel.RoofDormers.IgnoreOnCurrentChange(View.OnBeforeChangeCurrentObject);
		}

		protected override Area GetCollisionMap()
		{
			return EditedRoofDormer.RoofBevel.GetShapeOnGround();
		}

		protected override bool DrawSnapEntities { get { return false; } }

		protected override List<SnapHotPoint> SnapHotPointsPositions { get { return snapHotPoints; } }
		protected override List<SnapLine> SnapLinesPositions { get { return snapLines; } }
	}
}
