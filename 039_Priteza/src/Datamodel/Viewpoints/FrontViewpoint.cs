/*
 * Places a straight-on camera in front of the room, beyond the +Y side of the floor's inner
 * bounds, with pan 0 and no tilt. In fit mode it starts 1000 past MaxY and lets FitToView settle
 * it. If FitToView returns false, or FitToMax is off, the distance and vertical offset are derived
 * from the bounds width and the level height. Recreate(Room) turns fit mode off and passes
 * Size.Empty.
 */
using Priteza.Datamodel.Architect;
using System;
using System.Drawing;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FrontViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Вид спереди";

        public FrontViewpoint()
            : base(DEFAULT_NAME)
        {
            EnableAutoHidingObjects = true;
        }

        public override void Recreate(Room room, Size viewSize)
        {
            Rectangle2D innerBounds = GetFloorInnerBounds(room, false);
            double height = GetAutoSideViewpointViewHeight(room, viewSize);
            AngleOfView = InitialAngleOfView;

            Pan = 0;
            Tilt = 0;
            if(FitToMax)
            {
                Location = new Point3D(innerBounds.CenterX, innerBounds.MaxY + 1000, height);
                // Only a successful fit returns early. Otherwise the computed distance replaces
                // the trial location.
                if(FitToView(room, viewSize, true))
                {
                    return;
                }
            }

            double distance = GetAutoSideViewpointDistance(innerBounds.Width, room.Level.Height, viewSize);
            Location = new Point3D(innerBounds.CenterX, innerBounds.MaxY + distance, height);
            Offset = GetOffsetY(innerBounds.Width, room.Level.Height, viewSize);
        }

        public override void Recreate(Room room)
        {
            FitToMax = false;
            Recreate(room, Size.Empty);
        }

        protected FrontViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
