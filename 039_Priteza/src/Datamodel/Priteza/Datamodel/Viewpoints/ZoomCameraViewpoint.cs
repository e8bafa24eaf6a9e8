/*
 * Places a viewpoint along the direction derived from a camera's tilt and pan, at a distance from
 * a given point proportional to that point's distance from the camera. IsEnabled returns true, and
 * Recreate does nothing for a null room or camera.
 */
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.Viewpoints
{
	public class ZoomCameraViewpoint : global::Priteza.Datamodel.Viewpoints.AutoViewpointEx
	{
		private readonly Camera m_camera;
		private readonly Point3D m_point;
		private readonly double m_zoomKoef;
		public static string DEFAULT_NAME = string.Empty;

		public ZoomCameraViewpoint(Camera camera, Point3D point, double zoomKoef) : base(DEFAULT_NAME)
		{
			m_camera = camera;
			m_point = point;
			m_zoomKoef = zoomKoef;
		}

		public override void Recreate(global::Priteza.Datamodel.Architect.Room room)
		{
			if (room == null)
      {
	      return;
      }
			
			if (m_camera != null)
			{
				Tilt = m_camera.Tilt;
				Pan = m_camera.Pan;
				// For example, a point 3000 from the camera with a factor of 0.5 gives d = -1500,
				// so the location lies 1500 from the point, opposite the rotated direction.
				var d = -m_point.Distance(m_camera.Location)*m_zoomKoef;
				var originVector = Matrix4D.BuildRotationX(m_camera.Tilt).Transform(-Vector3D.OrtY);
				var resVector = Matrix4D.BuildRotationZ(-m_camera.Pan).Transform(originVector);
				resVector.Normalize();
				var location = m_point;
				location.X += d*resVector.X;
				location.Y += d*resVector.Y;
				location.Z += d*resVector.Z;
				Location = location;
			}
		}

		public override bool IsEnabled(global::Priteza.Datamodel.Architect.Room room)
		{
			return true;
		}
	}
}
