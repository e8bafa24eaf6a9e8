using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints {
    /// <summary>
    ///   Something like top viewpoint when we can see object directly from top, but looking from above object and not from topViewpoint direction.
    ///   Top viewpoint is point of view in elevation.
    ///   This is like point of view in plan (looking on object top).
    /// </summary>
    [Serializable]
    public class WashbasinTopViewpoint : AutoViewpointEx {
        public static string DEFAULT_NAME;

        public WashbasinTopViewpoint() : base(DEFAULT_NAME) { }

        public override bool IsEnabled(Room room) {
            // Enabled only when the room has a main washbasin. Recreate and the camera location
            // depend on the same lookup.
            return AutoViewpointEx.GetMainWashbasin(room) != null;
        }

        public override void Recreate(Room room) {
            if (AutoViewpointEx.GetMainWashbasin(room) == null) {
                return;
            }
            else {
                Location = GetCameraLocation(room);
                AngleOfView = InitialAngleOfView;
                // A tilt of -PI/2 points the camera straight down. With pan 0 the view is a
                // plan-style view of the washbasin.
                Tilt = -Math.PI / 2;
                Pan = 0;
            }
        }

        static Point3D GetCameraLocation(Room room) {
            RoomObject mainWashbasin = AutoViewpointEx.GetMainWashbasin(room);
            if (mainWashbasin == null) {
                return Point3D.Zero;
            }
            Geom2D.Shapes.Rectangle2D bounds = mainWashbasin.GetShapeOnGround().GetBounds();
            // Example: mounting height 800, object height 200 and a larger side of 600 give z =
            // (1000 + 600) * 1.1 = 1760.
            double height = mainWashbasin.GlobalMountingHeight + mainWashbasin.Height;
            double side = Math.Max(bounds.Width, bounds.Height);
            return new Point3D(bounds.Center, (height + side) * 1.1);
        }

        public override ArrayList GetInvisibleObjects(Room room) {
            if (room == null) {
                throw new ArgumentNullException("room");
            }
            if (room.Level == null || room.Level.Ceil == null) {
                return new ArrayList();
            }
            // The ceiling is hidden when it is at or below the camera height, because it would
            // otherwise block the downward view.
            if (room.Level.Ceil.MountingHeight <= GetCameraLocation(room).Z) {
                return new ArrayList(new[] {room.Level.Ceil});
            }
            else {
                return new ArrayList();
            }
        }

        protected WashbasinTopViewpoint(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
