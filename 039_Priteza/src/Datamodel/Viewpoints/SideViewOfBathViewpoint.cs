/*
 * Automatic viewpoint looking at the room's main bath from the side. Both Recreate overloads find
 * the bath, take the center of its footprint box and its local Y direction, and ask
 * GetMaxViewpointSurvey for a camera point at the default center height. When FitToMax is set, the
 * size-aware overload pans from that point toward the bath, moves back, and fits the view. It then
 * averages the fitted offset with one based on bath height and distance, and fixes the hiding
 * flags. Otherwise the simpler overload builds the pose on a Camera, steps it forward and copies
 * it. IsEnabled requires a main bath.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	[Serializable]
	public class SideViewOfBathViewpoint : AutoViewpointEx
	{
		#region Constants

		/// <summary>
		/// Has no initializer here; the constructor passes its value at creation time.
		/// </summary>
		public static string DEFAULT_NAME;

		#endregion Constants

		#region Constructors

		public SideViewOfBathViewpoint()
			: base(DEFAULT_NAME)
		{ }

		#endregion Constructors

		#region Public methods

		public override bool IsEnabled(Room room) {
			return GetMainBath(room) != null;
		}

		#endregion Public methods
		
		#region Properties

		public override bool ForbidHideWalls {
			get { return true; }
		}

		#endregion Properties

		#region Overrides

		/// <summary>
		/// With FitToMax off, viewSize is ignored and the simpler overload runs.
		/// </summary>
		public override void Recreate(Room room, Size viewSize) {
			if (!FitToMax) {
				Recreate(room);
				return;
			}

			double viewHeight = Viewpoint.DefaultCenterViewpointHeight;
			RoomObject mainBath = GetMainBath(room);
			
			// With no main bath, this returns and every setting stays as it was.
			if (mainBath == null) {
				return;
			}

			Point2D mainBathCenter = mainBath.GetShapeOnGround().GetBounds().Center;
			Vector2D baseVector = mainBath.GetMatrix2D().Transform(global::Priteza.Geom2D.Vector2D.OrtY);
			Point2D completeNormalPoint = GetMaxViewpointSurvey(room, viewHeight, mainBathCenter, baseVector, null, mainBath, double.NaN);

			// center views on the bath
			Vector2D delta = new Vector2D(completeNormalPoint, mainBathCenter);
			delta.Normalize();
			Vector2D normal = delta.Normal();
			Pan = normal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX);
			AngleOfView = Viewpoint.InitialAngleOfView;

			// backshift viewpoint
			completeNormalPoint -= GetBackShift(room, completeNormalPoint, -delta, false) * delta;
			Location = new Point3D(completeNormalPoint, viewHeight);
			FitToView(room, viewSize, true);

			// Read right after FitToView so the average uses the fitted offset.
			double initialOffset = Offset;
			double viewDist = Math.Max(Location.ToPointXY().Distance(mainBathCenter), 100);
			// The value is rounded before dividing, so the correction moves in steps of 1/5000.
			// For example, if the scaled ratio rounds to 10, the correction is -0.002. It is
			// negative when the eye is above the bath's top.
			double correctedOffset = -Math.Round(SIDE_VIEW_OFFSET_KOEF * (viewHeight - mainBath.GlobalMountingHeight - mainBath.Height) / viewDist) / (5 * 1000.0);
			Offset = (initialOffset + correctedOffset) / 2.0;

			HideMuralsWithWall = true;
			HideObjectsWithWall = true;
			UseGlobalHidingObjectsSettings = false;
		}
		
		/// <summary>
		/// Builds the pose on a separate Camera. Offset is zero while pan is set, then comes from
		/// GetSideViewOffset using the bath's top as reference height, and the camera moves forward
		/// by 100 before its values are copied.
		/// </summary>
		public override void Recreate(Room room) {
			Camera c = new Camera();

			double viewHeight = Viewpoint.DefaultCenterViewpointHeight;
			RoomObject mainBath = GetMainBath(room);
			
			if (mainBath == null) {
				return;
			}

			Point2D mainBathCenter = mainBath.GetShapeOnGround().GetBounds().Center;
			Vector2D baseVector = mainBath.GetMatrix2D().Transform(global::Priteza.Geom2D.Vector2D.OrtY);
			Point2D completeNormalPoint = GetMaxViewpointSurvey(room, viewHeight, mainBathCenter, baseVector, null, mainBath, double.NaN);

			c.Location = new Point3D(completeNormalPoint, viewHeight);
			c.AngleOfView = Viewpoint.InitialAngleOfView;
			c.Offset = 0;
			Vector2D normal = new Vector2D(completeNormalPoint, mainBathCenter).Normal();
			normal.Normalize();
			c.Pan = normal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX);
			// Floored at 100 so a point at the bath center still gives a usable distance.
			double viewDist = Math.Max(completeNormalPoint.Distance(mainBathCenter), 100);
			c.Offset = GetSideViewOffset(viewHeight, mainBath.GlobalMountingHeight + mainBath.Height, viewDist);
			c.MoveForwardHorizontal(100);

			Location = c.Location;
			Tilt = c.Tilt;
			Pan = c.Pan;
			AngleOfView = c.AngleOfView;
			Offset = c.Offset;
		}
		
		#endregion Overrides

		#region Serialization

		protected SideViewOfBathViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		#endregion Serialization
	}
}
