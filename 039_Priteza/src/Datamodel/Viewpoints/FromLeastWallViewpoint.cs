/*
 * Puts the camera at the midpoint of the shortest wall face, halfway up the level, with zero tilt,
 * and steps it 100 forward. Like the other automatic viewpoints, it sets up a scratch Camera and
 * copies its state back into the viewpoint.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromLeastWallViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Из самой маленькой стены";

        public FromLeastWallViewpoint() : base(DEFAULT_NAME) { }

        public override void Recreate(Room room)
        {
            Camera camera = new Camera();
            // -1 marks that no face has been chosen yet. Because the comparison is strict, the
            // first of several equally short faces wins.
            double minWidth = -1;
            Point2D angle = Point2D.Zero;
            double pan = 0;
            foreach (WallFace wallFace in room.WallFaces)
            {
                double width = wallFace.Length;
                if (minWidth == -1 || width < minWidth)
                {
                    minWidth = width;
                    // The midpoint is start + (end - start)/2. For example, a face from (0,0) to
                    // (800,0) gives (400,0).
                    Vector2D direction = wallFace.EndPoint - wallFace.StartPoint;
                    angle = wallFace.StartPoint + direction / 2;
                    direction.Normalize();
                    // Pan comes from the face's start-to-end direction measured against -X.
                    pan = direction.GetAngle(-Vector2D.OrtX);
                }
            }
            // The height is the level floor's mounting height plus half the level height. For
            // example, 0 + 2700/2 gives 1350.
            double centerZ = room.Level.Floor.MountingHeight + room.Level.Height / 2;
            camera.Location = new Point3D(angle.X, angle.Y, centerZ);
            camera.AngleOfView = InitialAngleOfView;
            camera.Pan = pan;
            camera.Tilt = 0;
            camera.MoveForwardHorizontal(100);
            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
        }

        protected FromLeastWallViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
