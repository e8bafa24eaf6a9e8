/*
 * Places an automatic camera beside the room's main shower, looking at the shower's centre from a
 * point found along the shower's local Y axis. Recreate works on a temporary Camera and copies its
 * location, tilt, pan, angle of view and offset into the viewpoint at the end. IsEnabled uses the
 * same GetMainShower call, so the viewpoint is offered exactly when Recreate has a shower to aim
 * at.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Automatic view from the side toward the main shower (its tray, drain or fitting), set up
	/// like the side view of the bath.
	/// </summary>
	[Serializable]
	public class SideViewOfShowerViewpoint : AutoViewpointEx
	{
		/// <summary>
		/// Never assigned here; it must be set before construction.
		/// </summary>
		public static string DEFAULT_NAME;

		public SideViewOfShowerViewpoint()
			: base(DEFAULT_NAME)
		{ }

		public override bool IsEnabled(Room room) {
			return GetMainShower(room, true) != null;
		}

		public override bool ForbidHideWalls {
			get { return true; }
		}

		public override void Recreate(Room room) {
			RoomObject mainShower = GetMainShower(room, true);
			if (mainShower == null) {
				// Without a shower the previous camera values are kept.
				return;
			}

			Camera c = new Camera();
			double viewHeight = Viewpoint.DefaultCenterViewpointHeight;
			Point2D showerCenter = mainShower.GetShapeOnGround().GetBounds().Center;
			// The shower's local Y axis in room coordinates, the direction along which the camera
			// point is searched.
			Vector2D baseVector = mainShower.GetMatrix2D().Transform(global::Priteza.Geom2D.Vector2D.OrtY);
			Point2D completeNormalPoint = GetMaxViewpointSurvey(room, viewHeight, showerCenter, baseVector, null, mainShower, double.NaN);

			c.Location = new Point3D(completeNormalPoint, viewHeight);
			c.AngleOfView = Viewpoint.InitialAngleOfView;
			c.Offset = 0;
			Vector2D normal = new Vector2D(completeNormalPoint, showerCenter).Normal();
			normal.Normalize();
			c.Pan = normal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX);
			// The distance is kept at 100 or more, so a camera point only 40 from the centre still
			// gets the offset computed for 100.
			double viewDist = Math.Max(completeNormalPoint.Distance(showerCenter), 100);
			c.Offset = GetSideViewOffset(viewHeight, mainShower.GlobalMountingHeight + mainShower.Height, viewDist);
			c.MoveForwardHorizontal(100);

			Location = c.Location;
			// Tilt is never set above, so it keeps the new Camera's initial value.
			Tilt = c.Tilt;
			Pan = c.Pan;
			AngleOfView = c.AngleOfView;
			Offset = c.Offset;
		}

		protected SideViewOfShowerViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
