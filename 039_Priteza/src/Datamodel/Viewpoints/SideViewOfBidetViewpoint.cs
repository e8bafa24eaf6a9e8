/*
 * Places a side camera on the main bidet. A survey point from GetMaxViewpointSurvey, taken along
 * the bidet's local Y direction with the bidet passed as the object argument, becomes the camera
 * spot. From there the camera looks back at the bidet centre at the default centre height.
 * Recreate(Room) uses a scratch Camera, sets the offset from the bidet's top and steps 100
 * forward. Recreate(Room, Size) in fit mode shifts the camera back, runs FitToView and averages
 * the fit offset with a height-based one; with FitToMax off it defers to Recreate(Room).
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBidetViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Вид на биде сбоку";

        public SideViewOfBidetViewpoint() : base(DEFAULT_NAME) {}

        /// <summary>
        /// The viewpoint is offered only when the room has a main bidet.
        /// </summary>
        public override bool IsEnabled(Room room)
        {
            return GetMainBidet(room)!=null;
        }

        /// <summary>
        /// Always true, so walls are never hidden for this viewpoint.
        /// </summary>
        public override bool ForbidHideWalls
        {
            get
            {
                return true;
            }
        }

        public override void Recreate(Room room, Size viewSize)
        {
            if (!FitToMax)
            {
                Recreate(room);
                return;
            }
            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject bidet = GetMainBidet(room);
            if (bidet == null) return;
            Point2D bidetCenter = bidet.GetShapeOnGround().GetBounds().Center;
            // The bidet's facing direction is its local Y axis mapped through its 2D matrix.
            Vector2D bidetDirection = bidet.GetMatrix2D().Transform(Vector2D.OrtY);
            Point2D point = GetMaxViewpointSurvey(room, centerHeight, bidetCenter, bidetDirection, null, bidet, double.NaN);

            // The view vector points from the survey point toward the bidet centre and is
            // normalised before it is used as a shift direction.
            Vector2D viewVector = (new Vector2D(point, bidetCenter));
            viewVector.Normalize();
            Vector2D normalViewVector = viewVector.Normal();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);
            AngleOfView = InitialAngleOfView;
            // The camera moves opposite to its look direction by the amount GetBackShift returns.
            point -= GetBackShift(room, point, -viewVector, false) * viewVector;
            Location = new Point3D(point, centerHeight);
            FitToView(room, viewSize, true);
            // FitToView's offset is saved so that it can be blended with the height-based value.
            double fitOffset = Offset;
            double viewDistance = Math.Max(point.Distance(bidetCenter), 100);
            // The numerator uses the default centre height minus the bidet's top
            // (GlobalMountingHeight + Height).
            double offsetKoef = -Math.Round((SIDE_VIEW_OFFSET_KOEF * (centerHeight - bidet.GlobalMountingHeight - bidet.Height)) / viewDistance) / (1000 * 5);
            // The final offset is the mean of the two values. For example, -0.1 and -0.3 give
            // -0.2.
            Offset = (fitOffset + offsetKoef) / 2;
            HideMuralsWithWall = true;
            HideObjectsWithWall = true;
            UseGlobalHidingObjectsSettings = false;
        }

        public override void Recreate(Room room)
        {
            Camera camera = new Camera();
            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject bidet = GetMainBidet(room);
            if (bidet == null) return;
            Point2D bidetCenter = bidet.GetShapeOnGround().GetBounds().Center;
            Vector2D bidetDirection = bidet.GetMatrix2D().Transform(Vector2D.OrtY);
            Point2D point = GetMaxViewpointSurvey(room, centerHeight, bidetCenter, bidetDirection, null, bidet, double.NaN);

            camera.Location = new Point3D(point.X, point.Y, centerHeight);
            camera.AngleOfView = InitialAngleOfView;
            // The offset is cleared first; it is set from GetSideViewOffset once the distance is
            // known.
            camera.Offset = 0;

            Vector2D viewVector = (new Vector2D(point, bidetCenter));
            Vector2D normalViewVector = viewVector.Normal();
            normalViewVector.Normalize();
            camera.Pan = normalViewVector.GetAngle(-Vector2D.OrtX);

            // The distance is clamped to at least 100, so a survey point next to the bidet cannot
            // shrink the divisor.
            double viewDistance = Math.Max(point.Distance(bidetCenter), 100);
            // The height passed to GetSideViewOffset is the bidet's mounting height plus its full
            // height.
            double bottomPointHeight = bidet.GlobalMountingHeight + bidet.Height;
            camera.Offset = GetSideViewOffset(centerHeight, bottomPointHeight, viewDistance);

            // The step of 100 forward comes after pan and offset are set, so it follows the final
            // look direction.
            camera.MoveForwardHorizontal(100);
            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
        }

        protected SideViewOfBidetViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

    }
}
