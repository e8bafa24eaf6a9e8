/*
 * Builds a looping viewpoint that starts on one side of the room's floor bounds, at mid-storey
 * height, aimed at the room center, and pairs it with a mirrored viewpoint on the other side. Of
 * the two candidate spots above and below the center along Y, the one nearer the document camera's
 * XY position is chosen, so the start flips when the camera crosses over. The overload without a
 * size passes Size.Empty to the sized one.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

using GalmeRel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Priteza.Datamodel.Viewpoints
{
	public class FlyAroundRoomViewpoint : global::Priteza.Datamodel.Viewpoints.AutoViewpointEx
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FlyAroundRoomViewpoint"/> class.
		/// </summary>
		public FlyAroundRoomViewpoint()
          : base("Fly around the room")
		{
		}

		public FlyAroundRoomViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

	  public override bool IsEnabled(global::Priteza.Datamodel.Architect.Room room)
	  {
	    return false;
	  }

		public override void Recreate(global::Priteza.Datamodel.Architect.Room room, System.Drawing.Size size)
		{
      Point2D currLocation = room.Level.Document.Camera.Location.ToPointXY();

			var roomBounds = room.Floor.Surface.MainRegion.Area.GetBounds();
			
			// Eye height is the floor's mounting height plus half the level height; for example, 0
			// + 2700 / 2 = 1350.
			var height = room.Level.Floor.MountingHeight + room.Level.Height / 2d;
			AngleOfView = Viewpoint.InitialAngleOfView;

			// This is the diagonal of the floor bounds; for example, 4000 by 3000 gives 5000.
			// Together with the level height and the view size, it sets how far from the center
			// the two spots lie.
			var roomDiagonal = Math.Sqrt(roomBounds.Width * roomBounds.Width + roomBounds.Height * roomBounds.Height);
			var distanceToLocation = GetAutoSideViewpointDistance(roomDiagonal, room.Level.Height, size);
			var centerLocation1 = new Point2D(roomBounds.CenterX, roomBounds.CenterY + distanceToLocation);
			var centerLocation2 = new Point2D(roomBounds.CenterX, roomBounds.CenterY - distanceToLocation);

			var location = centerLocation1;
			var oppositeLocation = centerLocation2;
			var location1Distance = centerLocation1.Distance(currLocation);

			var pan = 0d;
			var oppositePan = Math.PI;

			var directionVector = Vector2D.OrtX;
			// The comparison is strict, so on a tie the +Y spot with pan 0 and direction +X is
			// kept.
			if (centerLocation2.Distance(currLocation) < location1Distance)
			{
				directionVector = -Vector2D.OrtX;
				location = centerLocation2;
				oppositeLocation = centerLocation1;
				pan = Math.PI;
				oppositePan = Math.PI * 2;
			}

			Location = new Point3D(location, height);
			Pan = pan;
			Tilt = 0;
			HasTarget = true;
			TargetLocation = new Point3D(roomBounds.Center, height);
			TargetDirection = new Vector3D(directionVector, 0);
			Loop = true;

			// The opposite viewpoint mirrors this one: it uses the other spot, a pan offset by π
			// and the reversed target direction, with the same target and angle of view.
			OppositeViewpoint = new Viewpoint(Description + "_OPPOSITE")
				{
					AngleOfView = AngleOfView,
					Location = new Point3D(oppositeLocation, height),
					Pan = oppositePan,
					TargetDirection = -TargetDirection,
					TargetLocation = TargetLocation
				};
		}

		public override void Recreate(global::Priteza.Datamodel.Architect.Room room)
		{
			Recreate(room, Size.Empty);
		}
	}
}
