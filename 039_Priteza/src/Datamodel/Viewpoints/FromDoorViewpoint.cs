/*
 * Builds a camera that stands in the room's main door and looks into the room. Recreate(Room)
 * dispatches on the aperture type. A StandardAperture gets a placement that also accounts for the
 * area swept by an open leaf, while a ConstructiveAperture is placed from GetData. Recreate(Room,
 * Size) handles fit-to-view mode: it shifts the camera back and calls FitToView, and it falls back
 * to Recreate(Room) when FitToMax is off. GetData and GetMaxViewpointSurvey supply the door-side
 * point and the far point the camera looks toward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class FromDoorViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Из двери";

        public FromDoorViewpoint() : base(DEFAULT_NAME) { }
        protected FromDoorViewpoint(string description) : base (description) { }

        /// <summary>
        /// The viewpoint is offered only when GetMainDoor finds a door for the room.
        /// </summary>
        public override bool IsEnabled(Room room)
        {
            return GetMainDoor(room) != null;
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

        /// <summary>
        /// With no main door, or an aperture that is neither a StandardAperture nor a
        /// ConstructiveAperture, nothing is assigned and the previous camera values stay.
        /// </summary>
        public override void Recreate(Room room)
        {
            Aperture aperture = GetMainDoor(room);
            if (aperture == null) return;
            StandardAperture door = aperture as StandardAperture;
            if (door != null)
            {
                Recreate(room, door);
                return;
            }
            var constrDoor = aperture as ConstructiveAperture;
            if (constrDoor != null)
            {
                Recreate(room, constrDoor);
                return;
            }
        }

        private void Recreate(Room room, StandardAperture door)
        {
            // Without a base plane there is no door normal to aim from, so the viewpoint keeps its
            // previous values.
            if (door.BasePlane == null) return;

            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            Point2D doorCenter = door.ShapeOnGround.GetBounds().Center;
            Vector3D doorNormal = door.BasePlane.Normal;
            // The 3D door normal is treated as a point and projected onto the floor surface to get
            // a 2D direction on the plan; that direction is used as it comes back.
            Point2D doorNormalPoint = room.Floor.Surface.Project(new Point3D(doorNormal.X, doorNormal.Y, doorNormal.Z));
            Vector2D doorDirection = new Vector2D(doorNormalPoint.X, doorNormalPoint.Y);
            // The start point is pushed 0.7 of the door thickness along that direction. For
            // example, a 100-thick door moves the centre by 70.
            var doorSmallWallShift = door.Thickness*0.7;
            doorCenter += doorDirection*doorSmallWallShift;
            Area openedDoorShape = null;
            // When the leaf is open, a strip is built around the first opening-contour segment and
            // passed to GetMaxViewpointSurvey as the open-door shape.
            if (IsDoorOpen(door))
            {
                List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> doorContourPoints = door.GetOpeningContourPoints();
                Point2D startPoint = doorContourPoints[0].Item1;
                Point2D endPoint = doorContourPoints[0].Item3;
                GeneralPath path = new GeneralPath();
                // The strip runs along the segment from Item1 to Item3. delta is normalised and
                // scaled to 50, then times 100, which extends the strip 5000 past each end. The
                // perpendicular of delta is then used to offset its two long sides.
                Vector2D delta = new Vector2D(startPoint, endPoint);
                delta.Normalize();
                delta *= 50;
                startPoint -= delta*100.0;
                endPoint += delta*100.0;
                delta = delta.Normal();
                path.MoveTo(startPoint + delta);
                path.LineTo(endPoint + delta);
                path.LineTo(endPoint - delta);
                path.LineTo(startPoint - delta);
                path.ClosePath();
                openedDoorShape = new Area(path);
                // If the shifted centre still lies inside the strip, it is moved by the same
                // 0.7-thickness step again, so 1.4 thickness in total.
                if (openedDoorShape.Contains(doorCenter))
                {
                    doorCenter += doorDirection*doorSmallWallShift;
                }
            }

            Point2D point = GetMaxViewpointSurvey(room, centerHeight, doorCenter, doorDirection, openedDoorShape, null, double.NaN);

            // The camera stands at the door point at the default centre height and looks toward
            // the survey point.
            Location = new Point3D(doorCenter.X, doorCenter.Y, centerHeight);

            AngleOfView = InitialAngleOfView;

            Vector2D viewVector = new Vector2D(doorCenter, point);
            // Pan is the angle of the view vector's perpendicular measured against -X.
            Vector2D normalViewVector = viewVector.Normal();
            normalViewVector.Normalize();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);

            // The distance is clamped to at least 100, so a survey point right next to the door
            // cannot shrink the divisor inside GetSideViewOffset.
            double viewDistance = Math.Max(point.Distance(doorCenter), 100);
            Offset = GetSideViewOffset(centerHeight, room.Height/2, viewDistance);
        }

        /// <summary>
        /// The camera height is DefaultCenterViewpointHeight plus the door's mounting height, as
        /// returned by GetData. The view runs from the shifted door point toward the survey point.
        /// </summary>
        private void Recreate(Room room, ConstructiveAperture door)
        {
            var data = GetData(room, door);
            var doorBasePoint = data.Item1;
            Point2D doorBottomCenter = data.Item2, doorTopCenter = data.Item3;
            Location = new Point3D(doorBottomCenter.X, doorBottomCenter.Y, doorBasePoint);

            AngleOfView = InitialAngleOfView;

            var viewVector = new Vector2D(doorBottomCenter, doorTopCenter);
            Vector2D normalViewVector = viewVector.Normal();
            normalViewVector.Normalize();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);

            double viewDistance = Math.Max(doorTopCenter.Distance(doorBottomCenter), 100);
            // Worked example: if SIDE_VIEW_OFFSET_KOEF times the height difference, divided by the
            // distance, rounds to 1000, the offset is -1000 / 5000 = -0.2.
            Offset = -Math.Round((SIDE_VIEW_OFFSET_KOEF * (doorBasePoint - room.Height / 2)) / viewDistance) / (1000 * 5);
        }

        /// <summary>
        /// In fit mode the camera starts at the door point and is moved back along the
        /// door-to-survey line. FitToView then adjusts it to the view size. The offset is computed
        /// afterwards from the final location against OFFSET_TARGET_HEIGHT, and the hiding settings
        /// are forced for this viewpoint.
        /// </summary>
        public override void Recreate(Room room, Size viewSize)
        {
            if (!FitToMax)
            {
                Recreate(room);
                return;
            }
            Aperture aperture = GetMainDoor(room);
            if (aperture == null) return;
            // A StandardAperture without a base plane returns early, because GetData reads
            // BasePlane.Normal.
            if (aperture is StandardAperture && aperture.BasePlane == null) return;
            var data = GetData(room, aperture);
            var doorBasePoint = data.Item1;
            var doorBottomCenter = data.Item2;
            var doorTopCenter = data.Item3;
            Vector2D doorVector = new Vector2D(doorBottomCenter, doorTopCenter);
            doorVector.Normalize();
            Vector2D normalViewVector = doorVector.Normal();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);
            AngleOfView = InitialAngleOfView;
            // Subtracting along doorVector moves the camera opposite to its look direction by the
            // amount GetBackShift returns.
            doorBottomCenter -= GetBackShift(room, doorBottomCenter, -doorVector, false) * doorVector;
            Location = new Point3D(doorBottomCenter, doorBasePoint);
            FitToView(room, viewSize, true);
            // The distance is taken from the location that FitToView left, not from the door
            // point.
            double viewDistance = Math.Max(Location.ToPointXY().Distance(doorTopCenter), 100);
            double offsetKoef = -Math.Round((SIDE_VIEW_OFFSET_KOEF * (doorBasePoint - OFFSET_TARGET_HEIGHT)) / viewDistance) / (1000 * 5);
            Offset = offsetKoef;
            // These flags plus UseGlobalHidingObjectsSettings = false make this viewpoint use its
            // own hiding choices instead of the global ones.
            HideMuralsWithWall = true;
            HideObjectsWithWall = true;
            UseGlobalHidingObjectsSettings = false;
        }

        /// <summary>
        /// Returns (camera height, door point, survey point). The height is
        /// DefaultCenterViewpointHeight plus the door's MountingHeight. The door point is the
        /// ground-shape centre shifted 0.7 thickness along the projected normal, without the extra
        /// open-leaf step. The survey point comes from GetMaxViewpointSurvey with no open-door
        /// shape, no object and NaN as the last argument.
        /// </summary>
        private Tuple<double, Point2D, Point2D> GetData(Room room, Aperture door)
        {
            double centerHeight = Viewpoint.DefaultCenterViewpointHeight;
            Point2D doorCenter = door.ShapeOnGround.GetBounds().Center;
            Vector3D doorNormal = door.BasePlane.Normal;
            Point2D doorNormalPoint = room.Floor.Surface.Project(new Point3D(doorNormal.X, doorNormal.Y, doorNormal.Z));
            Vector2D doorDirection = new Vector2D(doorNormalPoint.X, doorNormalPoint.Y);
            var doorSmallWallShift = door.Thickness * 0.7;
            doorCenter += doorDirection * doorSmallWallShift;
            Point2D point = GetMaxViewpointSurvey(room, centerHeight, doorCenter, doorDirection, null, null, double.NaN);
            return new Tuple<double, Point2D, Point2D>(centerHeight + door.MountingHeight, doorCenter, point);
        }

        /// <summary>
        /// A door counts as open when its first transformable-part angle exceeds 10. A door with no
        /// transformable parts counts as closed.
        /// </summary>
        private static bool IsDoorOpen(StandardAperture door)
        {
            double[] angles = door.GetTransformablePartAngles();
            if (angles.Length == 0) return false;
            double tolerance = 10;
            return angles[0] > tolerance;
        }

        protected FromDoorViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}

    }
}
