/*
 * Places a side camera on the main wash basin. A survey point along the basin's local Y direction
 * becomes the camera spot, and the camera looks back at the basin centre at the default centre
 * height. Recreate(Room) caps the survey with MaxDistance. It then either shifts the view with a
 * clamped offset or, when UseOffset is false, tilts the camera toward the basin top.
 * Recreate(Room, Size) in fit mode backs the camera off, runs FitToView and sets the offset from
 * the final distance against OFFSET_TARGET_HEIGHT. It falls back to Recreate(Room) when FitToMax
 * is off.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfWashBasin : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Вид на умывальник сбоку";

        public SideViewOfWashBasin() : base(DEFAULT_NAME) {}

        /// <summary>
        /// The viewpoint is offered only when the room has a main wash basin.
        /// </summary>
        public override bool IsEnabled(Room room)
        {
            return GetMainWashbasin(room) != null;
        }

        /// <summary>
        /// Defaults to true. Only Recreate(Room) reads it; the fit path always sets an offset.
        /// </summary>
        private bool m_useOffset = true;

        public bool UseOffset
        {
            get { return m_useOffset; }
            set { m_useOffset = value; }
        }


        public override void Recreate(Room room, Size viewSize)
        {
            if (!FitToMax)
            {
                Recreate(room);
                return;
            }
            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject washBasin = GetMainWashbasin(room);
            if (washBasin == null) return;
            Point2D washBasinCenter = washBasin.GetShapeOnGround().GetBounds().Center;
            Vector2D washBasinDirection = washBasin.GetMatrix2D().Transform(Vector2D.OrtY);
            // Fit mode passes NaN as the distance argument, while Recreate(Room) passes
            // MaxDistance.
            Point2D point = GetMaxViewpointSurvey(room, centerHeight, washBasinCenter, washBasinDirection, null, washBasin, double.NaN);

            Vector2D viewVector = (new Vector2D(point, washBasinCenter));
            viewVector.Normalize();
            Vector2D normalViewVector = viewVector.Normal();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);
            AngleOfView = InitialAngleOfView;
            // The camera moves opposite to its look direction by the amount GetBackShift returns,
            // before FitToView runs.
            point -= GetBackShift(room, point, -viewVector, false) * viewVector;
            Location = new Point3D(point, centerHeight);
            FitToView(room, viewSize, true);
            // The distance is measured from the location FitToView left and clamped to at least
            // 100.
            double viewDistance = Math.Max(Location.ToPointXY().Distance(washBasinCenter), 100);
            Offset = -Math.Round((SIDE_VIEW_OFFSET_KOEF * (centerHeight - OFFSET_TARGET_HEIGHT)) / viewDistance) / (1000 * 5);
            HideMuralsWithWall = true;
            HideObjectsWithWall = true;
            UseGlobalHidingObjectsSettings = false;
        }

        public override void Recreate(Room room)
        {
            Camera camera = new Camera();
            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject washBasin = GetMainWashbasin(room);
            if (washBasin == null) return;
            Point2D washBasinCenter = washBasin.GetShapeOnGround().GetBounds().Center;
            Vector2D washBasinDirection = washBasin.GetMatrix2D().Transform(Vector2D.OrtY);
            // MaxDistance is passed here, so the survey point can differ from the one used in fit
            // mode.
            Point2D point = GetMaxViewpointSurvey(room, centerHeight, washBasinCenter, washBasinDirection,
                                                  null, washBasin, MaxDistance);

            camera.Location = new Point3D(point.X, point.Y, centerHeight);
            camera.AngleOfView = InitialAngleOfView;
            camera.Offset = 0;

            Vector2D viewVector = (new Vector2D(point, washBasinCenter));
            Vector2D normalViewVector = viewVector.Normal();
            normalViewVector.Normalize();
            camera.Pan = normalViewVector.GetAngle(-Vector2D.OrtX);

            double viewDistance = Math.Max(point.Distance(washBasinCenter), 100);
            // Basins taller than 1000 use half their height, others their full height. For
            // example, 850 gives mounting + 850, and 1200 gives mounting + 600.
            double bottomPointHeight = washBasin.GlobalMountingHeight +
                                       (washBasin.Height > 1000 ? washBasin.Height / 2 : washBasin.Height);
            if (UseOffset)
            {
                camera.Offset = GetSideViewOffset(centerHeight, bottomPointHeight, viewDistance);
                // The offset is clamped so it is never below -0.2. For example, -0.35 becomes
                // -0.2.
                camera.Offset = Math.Max(camera.Offset, -0.2);
            }
            else
            {
                // The tilt is the angle between +X and (distance, drop from centre height to the
                // basin top). For example, a distance of 2000 and a drop of 600 give about 16.7
                // degrees, since atan 0.3 ≈ 16.7°.
                Vector2D tilt = new Vector2D(viewDistance, centerHeight - washBasin.GlobalMountingHeight - washBasin.Height);
                tilt.Normalize();
                camera.Tilt = Vector2D.OrtX.GetAngle(tilt);
            }

            // The step of 100 forward comes after pan, tilt and offset are set, so it follows the
            // final look direction.
            camera.MoveForwardHorizontal(100);
            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
        }

        protected SideViewOfWashBasin(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
