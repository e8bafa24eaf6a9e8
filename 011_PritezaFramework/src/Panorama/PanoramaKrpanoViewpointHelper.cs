/*
 * Answers 2D visibility questions between viewpoints in the current room, turns viewpoint
 * positions into horizontal and vertical panorama hotspot angles, and reads bounding boxes and
 * camera locations back from krpano custom attributes. Every visibility check rests on the segment
 * test Intersect, built from Orientation and OnSegment. That test is run against room wall faces,
 * mural faces or mural bounding-box sides. The room-dependent methods read global state through
 * Get.CurRoom and Get.CurLevel, so their results depend on which room and level are current when
 * they are called. The horizontal angle uses the viewpoint's tilt and pan, while the vertical
 * angle uses viewpoint heights and the room bounding box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Panorama.KrpanoXMLHelpers;
using System.Globalization;

namespace Priteza.Framework.Panorama
{
    public static class PanoramaKrpanoViewpointHelper
    {
        /// <summary>
        /// Reference direction along negative X, read only by
        /// GetAngleBetweenViewpointAndDefaultDirection2D.
        /// </summary>
        public static readonly Vector2D DefaultDirection2D = new Vector2D(-1, 0);
        /// <summary>
        /// Names of the krpano layer, data elements and attributes under which panorama and room
        /// data are stored.
        /// </summary>
        public const string KRPANO_PANORAMA_MAP_LAYER_NAME = "panorama_map";
        public const string KRPANO_PANORAMA_ORIGIN_NAME = "origin_name";
        public const string KRPANO_PANORAMA_DATA_TYPE_ATTR_NAME = "type";
        public const string KRPANO_PANORAMA_HOTSPOT_DATA_TYPE_ATTR_VALUE = "hotspot_data";
        public const string KRPANO_PANORAMA_HOTSPOT_DATA_NAME_ATTR_NAME = "name";
        public const string KRPANO_PANORAMA_HOTSPOT_DATA_LOCATION_X_ATTR_NAME = "location_x";
        public const string KRPANO_PANORAMA_HOTSPOT_DATA_LOCATION_Y_ATTR_NAME = "location_y";
        public const string KRPANO_PANORAMA_ROOM_DATA_TYPE_ATTR_VALUE = "room_data";
        /// <summary>
        /// GetBoundingBoxFromKrpanoData reads max_x and max_y through these constants, but reads
        /// min_x, min_y, min_z and max_z by literal keys.
        /// </summary>
        public const string KRPANO_PANORAMA_ROOM_DATA_MAX_X_ATTR_NAME = "max_x";
        public const string KRPANO_PANORAMA_ROOM_DATA_MAX_Y_ATTR_NAME = "max_y";
        public const string KRPANO_PANORAMA_ROOM_CENTER_DATA_NAME = "room_center";
        public const string KRPANO_PANORAMA_VR_READY_DATA_NAME = "vr_ready";
        public const string KRPANO_PANORAMA_CAMERA_LOCATION_DATA_NAME = "camera_location";
        public const string KRPANO_PANORAMA_FORWARD_VECTOR_DATA_NAME = "forward_vector";
        public const string KRPANO_PANORAMA_BOUNDING_BOX_DATA_NAME = "bounding_box";
        public const string KRPANO_PANORAMA_VERSION_DATA_NAME = "version";

        /// <summary>
        /// Ray-casting parity test: it counts how many room walls the horizontal segment from the
        /// viewpoint to the box's MaxX crosses. One crossing means inside and two means outside.
        /// Touching or collinear contacts also count, because Intersect accepts them.
        /// </summary>
        public static bool IsViewpointInsideRoom(Viewpoint viewpoint)
        {
            bool inside = false;
            BoundingBox bb = GetBoundingBox(Priteza.Framework.Get.CurLevel);
            Point2D p1 = new Point2D(viewpoint.X, viewpoint.Y);
            // The ray is a finite segment that ends at the room's largest X at the viewpoint's
            // height, which is far enough to leave the walls behind.
            Point2D ray = new Point2D(bb.MaxX, viewpoint.Y);
            FaceCollection roomWalls = Priteza.Framework.Get.CurRoom.WallFaces;

            int intersections = 0;
            foreach (ConstructionFace wall in roomWalls)
            {
                Point2D wallSP = wall.StartPoint;
                Point2D wallEP = wall.EndPoint;
                if (Intersect(p1, ray, wallSP, wallEP))
                {
                    intersections += 1;
                }
            }
            // An odd count means the viewpoint lies within the wall outline.
            if ((intersections % 2) != 0)
            {
                inside = true;
            }

            return inside;
        }

        /// <summary>
        /// For each mural, only the two sides of its bounding box at MinX and MaxX are tested
        /// against the sight line; the MinY and MaxY edges are not. The method returns true at the
        /// first hit and false when the room has no murals.
        /// </summary>
        public static bool AnyMuralsBetweenViewpoints(Viewpoint viewpointA, Viewpoint viewpointB)
        {
            bool intersectedWithMural = false;
            Point2D p1 = new Point2D(viewpointA.X, viewpointA.Y);
            Point2D p2 = new Point2D(viewpointB.X, viewpointB.Y);
            List<Mural> murals = Get.CurRoom.Murals;
            foreach (Mural mural in murals)
            {
                BoundingBox murBba = mural.GetBoundingBox();
                Point2D murBbaP1 = new Point2D(murBba.MinX, murBba.MaxY);
                Point2D murBbaP2 = new Point2D(murBba.MinX, murBba.MinY);
                Point2D murBbaP3 = new Point2D(murBba.MaxX, murBba.MaxY);
                Point2D murBbaP4 = new Point2D(murBba.MaxX, murBba.MinY);
                bool i1 = Intersect(p1, p2, murBbaP1, murBbaP2);
                bool i2 = Intersect(p1, p2, murBbaP3, murBbaP4);
                if (i1)
                {
                    intersectedWithMural = true;
                    return intersectedWithMural;
                }
                if (i2)
                {
                    intersectedWithMural = true;
                    return intersectedWithMural;
                }
            }

            return intersectedWithMural;
        }

        /// <summary>
        /// Counts every mural face (in global coordinates) and every room wall that the segment
        /// between the two viewpoints crosses. For example, one wall plus two mural faces returns
        /// true with wallsNumber = 3.
        /// </summary>
        public static bool AnyWallsBetweenViewpoints(out  int wallsNumber, Viewpoint viewpointA, Viewpoint viewpointB)
        {
            bool intersectedWithWall = false;
            wallsNumber = 0;
            Point2D p1 = new Point2D(viewpointA.X, viewpointA.Y);
            Point2D p2 = new Point2D(viewpointB.X, viewpointB.Y);
            FaceCollection roomWalls = Get.CurRoom.WallFaces;
            foreach (Mural mural in Get.CurRoom.Murals)
            {
                foreach (ConstructionFace mfaces in mural.Faces)
                {
                    bool intr = Intersect(p1, p2, mfaces.GlobalStartPoint, mfaces.GlobalEndPoint);
                    if (intr)
                    {
                        intersectedWithWall = true;
                        wallsNumber += 1; 
                    }
                }
            }
            foreach (ConstructionFace wall in roomWalls)
            {
                bool intr = Intersect(p1, p2, wall.StartPoint, wall.EndPoint);
                if (intr)
                {
                    intersectedWithWall = true;
                    wallsNumber += 1; 
                }
            }

            return intersectedWithWall;
        }

        /// <summary>
        /// Same test with the crossing count discarded.
        /// </summary>
        public static bool AnyWallsBetweenViewpoints(Viewpoint viewpointA, Viewpoint viewpointB)
        {
            int wallsNumber;
            return AnyWallsBetweenViewpoints(out wallsNumber, viewpointA, viewpointB);
        }

        /// <summary>
        /// The wall check already includes mural faces; the mural check then adds the MinX and MaxX
        /// sides of each mural's bounding box.
        /// </summary>
        public static bool AnyObstaclesBetweenViewpoints(Viewpoint viewpointA, Viewpoint viewpointB)
        {
            if (AnyWallsBetweenViewpoints(viewpointA, viewpointB))
            {
                return true;
            }
            if (AnyMuralsBetweenViewpoints(viewpointA, viewpointB))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A viewpoint counts as visible under one of two conditions. If both points are inside the
        /// room, no obstacle may lie between them. If either point is outside, no mural box side
        /// may be crossed and at most one wall or mural face may be crossed, so a single boundary
        /// crossing is tolerated.
        /// </summary>
        public static List<Viewpoint> GetVisibleViewpointsFromTarget(Viewpoint targetViewpoint, List<Viewpoint> allViewpoints)
        {
            List<Viewpoint> visiblePoints = new List<Viewpoint>();
            foreach (Viewpoint p in allViewpoints)
            {
                int wallandmurCount;
                // The count is computed up front for the outside case; the boolean result is
                // ignored.
                AnyWallsBetweenViewpoints(out wallandmurCount, p, targetViewpoint);
                if ((IsViewpointInsideRoom(p) && IsViewpointInsideRoom(targetViewpoint)
                    && !AnyObstaclesBetweenViewpoints(p, targetViewpoint))
                    ||
                    (!IsViewpointInsideRoom(p) || !IsViewpointInsideRoom(targetViewpoint))
                    && (!AnyMuralsBetweenViewpoints(p, targetViewpoint) && wallandmurCount <= 1))
                {
                    visiblePoints.Add(p);
                }
                
            }
            return visiblePoints;
        }

        /// <summary>
        /// Checks that q lies within the axis-aligned box spanned by point and r. This means "on
        /// the segment" only when Orientation has already reported the three points collinear.
        /// </summary>
        private static bool OnSegment(Point2D point, Point2D q, Point2D r)
        {
            if (q.X <= Math.Max(point.X, r.X) && q.X >= Math.Min(point.X, r.X) && q.Y <= Math.Max(point.Y, r.Y) && q.Y >= Math.Min(point.Y, r.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sign of the cross product of (q - point) and (r - q). For example, point (0,0), q (1,0),
        /// r (1,1) gives val = 0·0 − 1·1 = −1, so 2, a counterclockwise turn; 1 is clockwise. Only
        /// an exact zero counts as collinear.
        /// </summary>
        private static int Orientation(Point2D point, Point2D q, Point2D r)
        {
            var val = (q.Y - point.Y) * (r.X - q.X) - (q.X - point.X) * (r.Y - q.Y);

            if (val == 0) return 0;

            return (val > 0) ? 1 : 2;
        }

        /// <summary>
        /// Segments p1–q1 and p2–q2 cross when each segment's endpoints lie on opposite sides of
        /// the other. For example, (0,0)–(2,2) against (0,2)–(2,0) gives o1=2, o2=1, o3=1, o4=2, so
        /// true. The collinear cases below make touching endpoints and overlapping collinear
        /// segments count as intersections.
        /// </summary>
        public static bool Intersect(Point2D p1, Point2D q1, Point2D p2, Point2D q2)
        {
            int o1 = Orientation(p1, q1, p2);
            int o2 = Orientation(p1, q1, q2);
            int o3 = Orientation(p2, q2, p1);
            int o4 = Orientation(p2, q2, q1);

            if (o1 != o2 && o3 != o4) return true;

            if (o1 == 0 && OnSegment(p1, p2, q1)) return true;

            if (o2 == 0 && OnSegment(p1, q2, q1)) return true;

            if (o3 == 0 && OnSegment(p2, p1, q2)) return true;

            if (o4 == 0 && OnSegment(p2, q1, q2)) return true;

            return false;
        }

        /// <summary>
        /// Maps each viewpoint to its horizontal angle from currentPoint. Dictionary.Add throws if
        /// allViewpoints contains the same viewpoint twice.
        /// </summary>
        public static Dictionary<Viewpoint, double> GetHotspotAths(Viewpoint currentPoint, List<Viewpoint> allViewpoints)
        {
            var athValues = new Dictionary<Viewpoint, double>();
            foreach (Viewpoint vp in allViewpoints)
            {
                double ath = GetHotspotAth(currentPoint, vp);
                athValues.Add(vp, ath);
            }
            return athValues;
        }

        /// <summary>
        /// Projects the current viewpoint's view direction onto the floor plane and measures, in
        /// degrees, its angle to the unit vector pointing at the target's XY position.
        /// </summary>
        public static double GetHotspotAth(Viewpoint currentPoint, Viewpoint targetViewpoint)
        {
            Vector2D forward = GetForwardVector2D(currentPoint);
            Vector2D hptVector = new Vector2D(targetViewpoint.X - currentPoint.X, targetViewpoint.Y - currentPoint.Y);
            hptVector.Normalize();
            double angleBetweenHptVectorAndCurrentPointForward = hptVector.GetAngle(forward) * 180 / Math.PI;
            return angleBetweenHptVectorAndCurrentPointForward;
        }

        /// <summary>
        /// Derives the 3D forward vector from tilt and pan, drops Z and renormalizes. The result
        /// has length 1 even when the camera is tilted.
        /// </summary>
        public static Vector2D GetForwardVector2D(Viewpoint viewPoint)
        {
            Vector3D up;
            Vector3D forward;
            Camera.CalculateUpForward(viewPoint.Tilt, viewPoint.Pan, out up, out forward);
            Vector2D forw2d = new Vector2D(forward.X, forward.Y);
            forw2d.Normalize();
            return forw2d;
        }

        /// <summary>
        /// Unprojected 3D forward vector from the same tilt and pan calculation.
        /// </summary>
        public static Vector3D GetForwardVector3D(Viewpoint viewPoint)
        {
            Vector3D up;
            Vector3D forward;
            Camera.CalculateUpForward(viewPoint.Tilt, viewPoint.Pan, out up, out forward);
            return forward;
        }

        /// <summary>
        /// Degrees between the floor-projected view direction and DefaultDirection2D.
        /// </summary>
        public static double GetAngleBetweenViewpointAndDefaultDirection2D(Viewpoint viewPoint)
        {
            Vector2D forw2d = GetForwardVector2D(viewPoint);
            double angle = forw2d.GetAngle(DefaultDirection2D) * 180 / Math.PI;
            return angle;
        }

        /// <summary>
        /// Maps each viewpoint to its vertical angle from currentViewpoint; a duplicate viewpoint
        /// makes Add throw.
        /// </summary>
        public static Dictionary<Viewpoint, double> GetHotspotAtvs(Viewpoint currentViewpoint, List<Viewpoint> allViewpoints)
        {
            var athValues = new Dictionary<Viewpoint, double>();
            foreach (Viewpoint vp in allViewpoints)
            {
                double atv = GetHotspotAtv(currentViewpoint, vp);
                athValues.Add(vp, atv);
            }
            return athValues;
        }

        /// <summary>
        /// Picks the room side the hotspot direction faces and derives a slant distance to that
        /// side. It then computes the vertical angle from the angle between straight down and the
        /// line to the target's floor position.
        /// </summary>
        public static double GetHotspotAtv(Viewpoint currentViewpoint, Viewpoint targetViewpoint)
        {
            var boxes = GetBoundingBox();

            var letVec = new System.Windows.Vector(-1, 0);
            var rigVec = new System.Windows.Vector(1, 0);
            var btmVec = new System.Windows.Vector(0, -1);
            var uppVec = new System.Windows.Vector(0, 1);

            double boxMaxY = boxes.MaxY;
            double boxMaxX = boxes.MaxX;
            double viewpointZ = currentViewpoint.Z;
            double angleBetweenPlaneVectorAndMyPointVector = 0;
            double distanceBetweenPlaneAndMe = 0;

            System.Windows.Vector hotspotVec = new System.Windows.Vector(targetViewpoint.X - currentViewpoint.X, targetViewpoint.Y - currentViewpoint.Y);

            // Compass-style heading in degrees, folded into 0–360: direction (0,−1) gives 0, (1,0)
            // gives 90, (0,1) gives 180 and (−1,0) gives −90, which becomes 270.
            var tempAngle = Math.Round(Math.Atan2(hotspotVec.X, -1 * hotspotVec.Y) * 180 / Math.PI, 2);
            if ((tempAngle < 0))
            {
                tempAngle = 360 + tempAngle;
            }
            // Each 90° sector picks a side. Bottom and left distances are measured from the zero
            // lines, right and top distances from the box maxima, and the viewpoint's Z is added
            // to each.
            if (((tempAngle) > 315 && (tempAngle) <= 360) || (tempAngle) >= 0 && (tempAngle) <= 45)
            {
                // Within a sector the direction is at most 45° off the side's normal, so the
                // cosine used below stays at about 0.707 or more; its sign does not matter.
                angleBetweenPlaneVectorAndMyPointVector = System.Windows.Vector.AngleBetween(btmVec, hotspotVec);
                distanceBetweenPlaneAndMe = currentViewpoint.Y + viewpointZ; ;
            }
            else if ((tempAngle) > 45 && (tempAngle) <= 135)
            {
                angleBetweenPlaneVectorAndMyPointVector = System.Windows.Vector.AngleBetween(rigVec, hotspotVec);
                distanceBetweenPlaneAndMe = boxMaxX - currentViewpoint.X + viewpointZ;
            }
            else if ((tempAngle) > 135 && (tempAngle) <= 225)
            {
                angleBetweenPlaneVectorAndMyPointVector = System.Windows.Vector.AngleBetween(uppVec, hotspotVec);
                distanceBetweenPlaneAndMe = boxMaxY - currentViewpoint.Y + viewpointZ;
            }
            else if ((tempAngle) > 225 && (tempAngle) <= 315)
            {
                angleBetweenPlaneVectorAndMyPointVector = System.Windows.Vector.AngleBetween(letVec, hotspotVec);
                distanceBetweenPlaneAndMe = currentViewpoint.X + viewpointZ;
            }


            // Slant distance along the hotspot direction: for example, distance 3 at 0° stays 3,
            // and at 45° it becomes about 4.24.
            double perpendicularDistance = distanceBetweenPlaneAndMe / Math.Cos(angleBetweenPlaneVectorAndMyPointVector*(Math.PI/180));
            // Quarter-circle arc for that radius, π·d/2.
            double lengthOfPerpendicularDistanceArc = 2 * Math.PI * perpendicularDistance / 360 * 90;
            // Both vectors start from the same camera point: one goes to the point on the floor
            // below it, the other to the target's floor position. The angle between them is then
            // measured.
            Vector3D currentPointUpVector = new Vector3D(new Point3D(currentViewpoint.X, currentViewpoint.Y, currentViewpoint.Z), new Point3D(currentViewpoint.X, currentViewpoint.Y, 0));
            Vector3D currentPointHotspotVector = new Vector3D(new Point3D(currentViewpoint.X, currentViewpoint.Y, currentViewpoint.Z), new Point3D(targetViewpoint.X, targetViewpoint.Y, 0));
            double dotProduct = currentPointUpVector * currentPointHotspotVector;
            double mul = currentPointUpVector.Length() * currentPointHotspotVector.Length();
            // Angle in degrees, rounded to two decimals; a viewpoint with Z = 0 gives a
            // zero-length vector and a NaN angle.
            double angleBetweenUpVectorAndHotspotVector = Math.Round(Math.Acos(dotProduct / mul) * 180 / Math.PI, 2);
            double lengthBetweenUpVectorAndHotspotVectorArc = 2 * Math.PI * perpendicularDistance / 360 * angleBetweenUpVectorAndHotspotVector;
            // Both arcs share the same radius, so this reduces to 90 − angle. For example, an
            // angle of 60° gives an atv of 30. A zero slant distance makes the result NaN.
            double atvValue = (90 / lengthOfPerpendicularDistanceArc) * (lengthOfPerpendicularDistanceArc - lengthBetweenUpVectorAndHotspotVectorArc);

            return atvValue;
        }

        /// <summary>
        /// Bounding box of the current room on the current level.
        /// </summary>
        public static BoundingBox GetBoundingBox()
        {
            return GetBoundingBox(Get.CurLevel);
        }

        /// <summary>
        /// Grows a box from the 3D corners of the main-region bounds of each planar surface on the
        /// room's wall faces. The first corner seeds the box, so the origin is not included unless
        /// a corner lies there. Faces without a surface, or with a non-planar one, are skipped.
        /// When there are no corners, a default-constructed box is returned.
        /// </summary>
        public static BoundingBox GetBoundingBox(Level level)
        {
            BoundingBox bb = null;

            List<Surface> surfaces = new List<Surface>();
            foreach (ConstructionFace face in level.CurrentRoom.WallFaces.GetAsCollection())
            {
                if (face.Surface != null)
                {
                    surfaces.Add(face.Surface);
                }
            }
            foreach (var surface in surfaces.OfType<PlaneSurface>())
            {
                foreach (Point3D p in surface.MainRegion.Area.GetBounds().GetBoundPoints().Select(p2 => surface.TransformTo3D(p2)))
                {
                    if (bb == null)
                    {
                        bb = new Priteza.Geom3D.Objects3d.BoundingBox(p.X, p.Y, p.Z, p.X, p.Y, p.Z);
                    }
                    else
                    {
                        bb.Add(p);
                    }
                }
            }

            return bb ?? new Priteza.Geom3D.Objects3d.BoundingBox();
        }

        /// <summary>
        /// Reads six bounds with invariant culture, so "2.5" parses the same on any machine locale.
        /// Any missing or non-numeric attribute surfaces as the wrapping exception, with the
        /// original as its inner exception.
        /// </summary>
        public static BoundingBox GetBoundingBoxFromKrpanoData(KrpanoData boundingBoxData)
        {
            var bb = new BoundingBox();
            try
            {

                
                bb.MinX = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == "min_x")).Value, CultureInfo.InvariantCulture);
                bb.MaxX = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == KRPANO_PANORAMA_ROOM_DATA_MAX_X_ATTR_NAME)).Value, CultureInfo.InvariantCulture);
                bb.MinY = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == "min_y")).Value, CultureInfo.InvariantCulture);
                bb.MaxY = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == KRPANO_PANORAMA_ROOM_DATA_MAX_Y_ATTR_NAME)).Value, CultureInfo.InvariantCulture);
                bb.MinZ = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == "min_z")).Value, CultureInfo.InvariantCulture);
                bb.MaxZ = double.Parse(boundingBoxData.CustomAttributes.FirstOrDefault(a => (a.Key == "max_z")).Value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new Exception("GetBoundingBoxFromKrpanoData cannot parse boundingBoxData", ex);
            }
            return bb;
        }

        /// <summary>
        /// Reads x, y and z the same way; any failure is rethrown wrapped, with the cause as its
        /// inner exception.
        /// </summary>
        public static Point3D GetCameraLocationFromKrpanoData(KrpanoData cameraLocationData)
        {
            Point3D cameraLoc = new Point3D();
            try
            {
                cameraLoc.Z = double.Parse(cameraLocationData.CustomAttributes.FirstOrDefault(a => (a.Key == "z")).Value, CultureInfo.InvariantCulture);
                cameraLoc.X = double.Parse(cameraLocationData.CustomAttributes.FirstOrDefault(a => (a.Key == "x")).Value, CultureInfo.InvariantCulture);
                cameraLoc.Y = double.Parse(cameraLocationData.CustomAttributes.FirstOrDefault(a => (a.Key == "y")).Value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new Exception("GetCameraLocationFromKrpanoData cannot parse krpanoData", ex);
            }
            return cameraLoc;
        }

    }
}
