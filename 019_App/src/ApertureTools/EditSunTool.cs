/*
 * Lets the user drag the document's sun in a plan view, where the cursor's offset from the centre
 * of the projected sun trajectory sets an azimuth and an altitude. OnStartOperation snapshots the
 * sun's values, and OnMouseMove recomputes the edited pair. Draw previews the edited pair by
 * writing it onto the sun only for the draw call. OnEndOperation hands the pair to the light
 * commands and clears the snapshot.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Framework = Priteza.Framework;

namespace ApertureTools
{
	public class EditSunTool : PritezaTool
	{
		public override string InternalDescription { get { return "Edit Sun Tool"; } }

		public EditSunTool(PritezaToolManager toolManager) : base(toolManager, false)
		{
			Cursor = Cursors.Default;
		}

		public override ToolModes Mode { get { return ToolModes.Edit; } }

		public override bool CanActivate
		{
			get { return Framework.Get.Document != null; }
		}

		private Sun OriginalSun { get; set; }
		private double OriginalAzimuth { get; set; }
		private double OriginalLatitude { get; set; }
		private double EditedAzimuth { get; set; }
		private double EditedLatitude { get; set; }

		public override bool EnableSnaping { get { return false; } }

		/// <summary>
		/// Registers the sun as the tool manager's transformed object and copies its azimuth and
		/// altitude into both the original and the edited fields. Passing null clears the
		/// registration and the reference but leaves the stored numbers unchanged.
		/// </summary>
		private void SetOriginalSun(Sun sun)
		{
			ToolManager.CurrentTransformedObject = sun;
			OriginalSun = sun;
			if (sun == null) { return; }
			OriginalAzimuth = OriginalSun.Azimuth;
			OriginalLatitude = OriginalSun.Altitude;
			EditedAzimuth = OriginalAzimuth;
			EditedLatitude = OriginalLatitude;
		}

		protected override void OnStartOperation()
		{
			base.OnStartOperation();
			SetOriginalSun(Framework.Get.Document.Sun);
		}

		protected override bool OnMouseMove()
		{
			if (OriginalSun == null) { return base.OnMouseMove(); }
			Point2D cursorPosition = ToolEventArgs.OriginalCursorPosition;
			Point2D trajectoryCenter = SunUtils.GetTrajectoryProjection2D(OriginalSun.Document.LandArea).GetBounds().Center;
			Vector2D direction = new Vector2D(cursorPosition.X - trajectoryCenter.X, cursorPosition.Y - trajectoryCenter.Y);
			Vector2D north = OriginalSun.Document.LandArea.Surface.Plane.Project(OriginalSun.Document.LandArea.NorthDirection);
			EditedAzimuth = direction.GetAngle(north) * 180 / Math.PI;
			double radius = SunUtils.GetTrajectorySemiSphereRadius(OriginalSun.Document.LandArea);
			// Altitude falls from 90 degrees at the trajectory centre to 0 at the semi-sphere
			// radius and beyond, because the distance is clamped to the radius. At half the
			// radius, acos(0.5) gives 60 degrees.
			EditedLatitude = Math.Acos(Math.Min(direction.Length(), radius) / radius) * 180 / Math.PI;
			return true;
		}

		protected override void OnEndOperation()
		{
			base.OnEndOperation();
			if (OriginalSun != null)
			{
				global::ApertureCommands.LightCommands.SetLightLumens(EditedAzimuth);
				global::ApertureCommands.LightCommands.SetLightSecondaryValue(EditedLatitude);
				SetOriginalSun(null);
			}
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			LevelGraphic2D levelGraphic = (LevelGraphic2D)g;
			if (OriginalSun != null)
			{
				// The edited values are applied only while drawing and are restored right after,
				// so the preview never leaves the sun changed.
				OriginalSun.Azimuth = EditedAzimuth;
				OriginalSun.Altitude = EditedLatitude;
				levelGraphic.DrawSun(OriginalSun, true);
				OriginalSun.Azimuth = OriginalAzimuth;
				OriginalSun.Altitude = OriginalLatitude;
			}
		}

		public override Rectangle2D GetDrawingBounds() { return null; }

		public override bool InvalidateViewOnActivating { get { return false; } }

		public override void ClearData()
		{
			base.ClearData();
			SetOriginalSun(null);
		}
	}
}
