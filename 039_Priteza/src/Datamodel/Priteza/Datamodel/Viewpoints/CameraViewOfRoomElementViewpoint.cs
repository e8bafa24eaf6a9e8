/*
 * Places the viewpoint so it keeps a given camera's tilt and pan but is aimed at the center of a
 * room element's bounding box, from a distance that grows with the element's size. The element
 * must not be null, but the camera may be; without a camera, Recreate leaves the inherited pose
 * unchanged. IsEnabled returns false for every room.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Priteza.Datamodel.Viewpoints
{
	public class CameraViewOfRoomElementViewpoint : global::Priteza.Datamodel.Viewpoints.AutoViewpointEx
	{
		private readonly Camera m_camera;

		public CameraViewOfRoomElementViewpoint(global::Priteza.Datamodel.Architect.RoomElement roomElement, Camera camera)
			: base("CameraViewOfRoomElement")
		{
			if (roomElement == null)
			{
				throw new ArgumentNullException("roomElement");
			}

			RoomElement = roomElement;
			m_camera = camera;
		}

		private global::Priteza.Datamodel.Architect.RoomElement RoomElement { get; set; }

		public CameraViewOfRoomElementViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

	  public override bool IsEnabled(global::Priteza.Datamodel.Architect.Room room)
	  {
	    return false;
	  }

	  public override bool ForbidHideWalls
		{
			get
			{
				return true;
			}
		}

		public override void Recreate(global::Priteza.Datamodel.Architect.Room room)
		{			
			if (m_camera != null)
			{
				Tilt = m_camera.Tilt;
				Pan = m_camera.Pan;
				BoundingBox roomElementBoundingBox = RoomElement.GetBoundingBox();
				var point = roomElementBoundingBox.CenterPoint;
				// d is negative: 500 plus the box's largest size, so for example a MaxSize of 800
				// gives d = -1300.
				var d = -500 - roomElementBoundingBox.MaxSize;

				var vectorCameraFurniture = point - m_camera.Location;
				vectorCameraFurniture.Normalize();

				// Rotating -Y about X by the tilt, and then about Z by minus the pan, turns the
				// camera's tilt and pan into one unit direction vector.
				var originVector = Matrix4D.BuildRotationX(m_camera.Tilt).Transform(-Vector3D.OrtY);

				var resVector = Matrix4D.BuildRotationZ(-m_camera.Pan).Transform(originVector);
				resVector.Normalize();


				// Because d is negative, the location moves from the center opposite resVector; in
				// the example it ends up 1300 units away.
				var location = point;
				location.X += d*resVector.X;
				location.Y += d*resVector.Y;
				location.Z += d*resVector.Z;
				Location = location;
			}
		}
	}
}
