/*
 * Places the camera in the room corner whose two adjoining wall faces have the largest combined
 * length, looking along the average of their normals. Recreate works on a scratch Camera so that
 * MoveForwardHorizontal can step it 100 off the corner. It then copies location, tilt, pan, angle
 * of view and offset into the viewpoint.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromBestAngleViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Из наилучшего угла";

        public FromBestAngleViewpoint() : base(DEFAULT_NAME) { }

        public override void Recreate(Room room)
        {
            Camera camera = new Camera();
            double maxAngleLength = 0;
            Point2D angle = Point2D.Zero;
            double pan = 0;
            int wallFaceCount = room.WallFaces.Count;
            // This height is kept only when no pair wins. That happens when the room has no wall
            // faces, or every pair sums to zero; the corner then also stays at Point2D.Zero.
            double minWallHeight = room.Level.Ceil.MountingHeight;
            for (int i = 0; i < wallFaceCount; i++)
            {
                // Faces are paired cyclically. With 4 faces the pairs are (0,1), (1,2), (2,3) and
                // (3,0), because index 4 wraps back to 0.
                int nextFaceIndex = i + 1;
                if (nextFaceIndex >= wallFaceCount) nextFaceIndex -= wallFaceCount;
                var wf1 = room.WallFaces[i] as WallFace;
                var wf2 = room.WallFaces[nextFaceIndex] as WallFace;
                double angleLength = wf1.Length + wf2.Length;
                // The comparison is strict, so on equal sums the first pair found is kept.
                if (angleLength > maxAngleLength)
                {
                    maxAngleLength = angleLength;
                    angle = wf1.EndPoint;
                    Vector2D direction = (wf1.Normal + wf2.Normal).Normal();
                    pan = direction.GetAngle(Vector2D.OrtX);
                    minWallHeight = Math.Min(wf1.Wall.Height, wf2.Wall.Height);
                }
            }
            // The camera sits 100 below the lower of the two winning walls, so its height fits
            // under both of them.
            camera.Location = new Point3D(angle.X, angle.Y, minWallHeight - 100);
            camera.AngleOfView = InitialAngleOfView;
            camera.Pan = pan;
            // The tilt is fixed at -π/6 radians whatever the room size.
            camera.Tilt = -Math.PI/6;
            camera.MoveForwardHorizontal(100);
            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
        }

        protected FromBestAngleViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

    }
}
