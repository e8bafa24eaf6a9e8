/*
 * Moves a light in plan by wrapping it in an editable construction that the base transform tool
 * drags and, for spot lights, rotates. OnActivate builds that construction and stores the light's
 * ground lighting shape in a frame centred on the light. Draw re-places that shape at the
 * construction's current centre and angle. OnAccept turns the final centre into a move or
 * transform command chosen by the light's type. Activation subscribes to current-change
 * notifications on the document's lights and deactivation drops them, and both invalidate the
 * light's covered floor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Framework = Priteza.Framework;

namespace ApertureTools 
{
	public class TransformLightTool : TransformObjectTool
	{
		public override string InternalDescription { get { return "Transform Light Tool"; } }

		/// <summary>
		/// A single snap hot point at (0.5, 0.5), the middle of the construction.
		/// </summary>
		private readonly List<SnapHotPoint> snapHotPoints = new List<SnapHotPoint>() {
			new SnapHotPoint(0.5f, 0.5f)
		};
		public TransformLightTool(PritezaToolManager toolManager) : base(toolManager) { }

		protected Light EditedLight { get { return OriginalObject as Light; } set { OriginalObject = value; } }
		
		public override bool EnableRotate
		{
			get { return EditedLight is SpotLight; }
		}
		
		public override bool CanActivate
		{
			get 
			{
				if (View == null) { return false; }
				Light curLight = Framework.Get.CurLight;
				if (curLight == null) { return false; }
				if (curLight is PortalLight) { return false; }
				if (curLight is EdgeProfileLightContainer) { return false; }
				RoomObjectLight roomObjectLight = curLight as RoomObjectLight;
				if (roomObjectLight != null)
				{
					// A room-object light is accepted only when its connector's Z axis is within
					// 0.01 of straight up or straight down. Any tilted fixture keeps the tool from
					// activating.
					if (!roomObjectLight.RoomObject.Connector.OrtZ.Equals(Vector3D.OrtZ, 0.01) && !roomObjectLight.RoomObject.Connector.OrtZ.Equals(-Vector3D.OrtZ, 0.01)) { return false; }
				}
				return true;
			}
		}
		
		public override bool EnableResize
		{
			get { return false; }
		}

		protected override List<SnapHotPoint> SnapHotPointsPositions { get { return snapHotPoints; } }
		protected override List<SnapLine> SnapLinesPositions { get { return new List<SnapLine>(); } }

		Area lightingShapeOnGround;
		
		protected virtual Light GetCurrentLight() { return Framework.Get.CurLight; }
		
		protected override void OnActivate()
		{
			EditedLight = GetCurrentLight();
			Framework.Get.Document.Lights.SubscribeOnCurrentChange(View.OnBeforeChangeCurrentObject);
			EditableShape = LightConstruction.From(EditedLight);
			EditableShape.UserLocationType = RoomElement.UserLocationTypes.Centre;
			double spotAngle = EditedLight is SpotLight ? ((SpotLight)EditedLight).Angle : 0;
			// A spot light's own angle is added so the construction turns with the beam. Other
			// lights add 0.
			EditableShape.Angle += spotAngle;
			// The shape is shifted by half its width and thickness, and the location is moved back
			// by the same half-size vector rotated by the construction angle. With width 40,
			// thickness 20 and angle 0, the shape moves by (20, 10) and the location by (-20,
			// -10).
			EditableShape.Shape.Transform(AffineTransform.GetTranslateInstance(EditableShape.Width / 2, EditableShape.Thickness / 2));
			Vector2D rotatedTranslateVector = new Vector2D(-EditableShape.Width / 2, -EditableShape.Thickness / 2).Rotate(EditableShape.Angle * Math.PI / 180);
			EditableShape.Location = EditableShape.Location + rotatedTranslateVector;
			
			// The ground lighting shape is moved so that the light's location becomes the origin
			// and, for spot lights, is turned back by the spot angle. Draw later re-applies the
			// current angle and position.
			AffineTransform matrix = new AffineTransform();
			if (EditedLight is SpotLight) { matrix.Rotate(-((SpotLight)EditedLight).Angle * Math.PI / 180); }
			matrix.Translate(-EditedLight.Location2D.X, -EditedLight.Location2D.Y);
			lightingShapeOnGround = matrix.CreateTransformedArea(EditedLight.GetLightingShapeOnGround());
			
			base.OnActivate();
			ChangeManager.Invalidate(EditedLight, ChangeAspect.CoveredFloor);
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			AffineTransform rotationMatrix = new AffineTransform();
			// The anchor is the construction's bounds centre mapped through its current matrix,
			// the same point OnAccept uses as the light's new position.
			Point2D tempPointModified = EditableShape.Matrix.Transform(GetAnchorPoint());
			rotationMatrix.Translate(tempPointModified.X, tempPointModified.Y);
			rotationMatrix.Rotate(EditableShape.Angle * Math.PI / 180);
			Area lightingShapeModified = rotationMatrix.CreateTransformedArea(lightingShapeOnGround);
			g.DrawShapeSmooth(lightingShapeModified, Pens.Black, null);
		}

		protected override void DrawModifiedObject(Graphic2D g, Pen pen, Brush brush)
		{
			g.DrawEllipse(ModifiedObjectShape.GetBounds(), Pens.Gray, brush);
			LevelGraphic2D.DrawLightIcon((PritezaGraphic2D)g, EditedLight, ModifiedObjectShape.GetBounds().Center, ModifiedObjectAngle);
		}

		public override Rectangle2D GetDrawingBounds() { return null; }

		protected override void OnAccept()
		{
			base.OnAccept();
			Light currentLight = EditedLight;
			if (currentLight == null) { return; }
			Point2D modifiedObjectPosition = EditableShape.Matrix.Transform(GetAnchorPoint());
			if (currentLight is SpotLight) { global::ApertureCommands.LightCommands.MoveLightTo(currentLight, modifiedObjectPosition, EditableShape.Angle); }
			else if (currentLight is RoomObjectLight)
			{
				// Room-object lights are moved by the offset from their current location, lifted
				// to 3D with zero Z.
				var translate = modifiedObjectPosition - EditedLight.Location2D;
				RoomObject roomObject = ((RoomObjectLight)currentLight).RoomObject;
				global::ApertureCommands.LightCommands.TransformLightsCommand(CommandsStrings.TRANSFORM_LIGTH, new List<Light>() { currentLight }, new Vector3D(translate, 0));
			}
            else { global::ApertureCommands.LightCommands.MoveLightTo(currentLight, modifiedObjectPosition); }
		}
		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			Framework.Get.Document.Lights.IgnoreOnCurrentChange(View.OnBeforeChangeCurrentObject);
			ChangeManager.Invalidate(EditedLight, ChangeAspect.CoveredFloor);
		}

		protected override bool EnableDrawDistances { get { return false; } }

		/// <summary>
		/// The light's centre in the construction's own frame, where the centre snap point lies.
		/// </summary>
		private Point2D GetAnchorPoint()
		{
			return EditableShape.Shape.GetBounds().Center;
		}
	}
}
