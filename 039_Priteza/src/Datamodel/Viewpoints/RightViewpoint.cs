/*
 * Places a straight-on camera on the right of the room, beyond the +X side of the floor's inner
 * bounds, with pan -π/2 and no tilt. In fit mode it starts 1000 past MaxX and lets FitToView
 * settle it. If FitToView returns false, or FitToMax is off, the distance and offset come from the
 * bounds height (the Y extent) and the level height. Recreate(Room) disables fit mode and passes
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
    public class RightViewpoint : AutoViewpoint
    {
        public static string DEFAULT_NAME = "Вид справа";

        public RightViewpoint()
            : base(DEFAULT_NAME)
        {
            EnableAutoHidingObjects = true;
        }

        public override void Recreate(Room room, Size viewSize)
        {
            Rectangle2D innerBounds = GetFloorInnerBounds(room, false);
            double height = GetAutoSideViewpointViewHeight(room, viewSize);
            AngleOfView = InitialAngleOfView;

            Pan = -Math.PI / 2;
            Tilt = 0;
            if(FitToMax)
            {
                Location = new Point3D(innerBounds.MaxX + 1000, innerBounds.CenterY, height);
                // Only a successful fit returns early. Otherwise the computed distance overrides
                // the trial location.
                if(FitToView(room, viewSize, true))
                {
                    return;
                }
            }

            double distance = GetAutoSideViewpointDistance(innerBounds.Height, room.Level.Height, viewSize);
            Location = new Point3D(innerBounds.MaxX + distance, innerBounds.CenterY, height);
            Offset = GetOffsetY(innerBounds.Height, room.Level.Height, viewSize);
        }

        public override void Recreate(Room room)
        {
            FitToMax = false;
            Recreate(room, Size.Empty);
        }

        protected RightViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
