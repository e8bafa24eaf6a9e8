/*
 * Finds and builds the connectors that attach placed objects to a room: wall side faces, mural top
 * and side faces, object sockets and wall corners. Most lookups follow one pattern. They gather
 * candidate connectors from room.WallFaces, room.Murals and room.RoomObjects, leaving out hidden,
 * ignored, grouped or unsuitable elements. Then they either return the first candidate whose
 * ground shape contains the query point, or pass the list to the distance-based
 * GetNearestConnector. Ignore lists, built from a mural and every mural whose connector hangs on
 * it, keep an object from attaching to itself or its dependants. Other helpers bind a face
 * connector to a room face, place sockets in world coordinates and report which elements hang on a
 * given element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Point2D = Priteza.Geom2D.Point2D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>
    /// Holds no state other than ShowerSystemMaxMuralHeight, so each method works only on the
    /// arguments it receives.
    /// </summary>
    public static class ConnectorUtil
    {
        /// <summary>
        /// Binds given connector to a face of the room.
        /// </summary>
        /// <param name="connector">Connector to bind.</param>
        /// <param name="room">Room to bind on.</param>
        /// <param name="parentElement">Parent object to set for the connector.</param>
        /// <remarks>
        /// Binds the connector to the room face whose end points coincide with the
        /// connector's face. If there is none, binds the connector to the nearest
        /// room face that is not shorter than 3.
        /// </remarks>
        public static void BindConnectorToTheRoom(RoomElement element, AbstractConnector connector, Room room, RoomElement parentElement)
        {
            // Only face connectors are rebound; any other connector type leaves the method
            // unchanged.
            FaceConnector fc = connector as FaceConnector;
            if (fc != null)
            {
                Point2D p1 = fc.Face.StartPoint;
                Point2D p2 = fc.Face.EndPoint;

                // Step one looks for a room face whose start and end points each lie within a
                // squared distance of 1e-05 of the connector face's points. Start is compared only
                // with start, so a face running the opposite way does not match.
                if (!room.Faces.Contains(fc.Face))
                {
                    foreach (ConstructionFace face in room.Faces)
                    {
                        if (face.StartPoint.DistanceSqr(p1) < 1e-05)
                        {
                            if (face.EndPoint.DistanceSqr(p2) < 1e-05)
                            {
                                // The parent becomes the matched face's owner, or null when that
                                // owner is not a RoomElement.
                                fc.SetFace(face);
                                fc.Parent = face.Parent as RoomElement;
                                break;
                            }
                        }
                    }
                }

                // Checked again because a match in the loop above makes Contains true and skips
                // this fallback.
                if (!room.Faces.Contains(fc.Face))
                {
                    double minDistance = double.MaxValue;
                    ConstructionFace nearestFace = null;
                    foreach (ConstructionFace face in room.Faces)
                    {
                        // Faces shorter than 3 units are never candidates; if every face is that
                        // short, nearestFace stays null and the connector keeps its old face.
                        if (face.Length < 3) continue;

                        Line2D faceLine = new Line2D(face.GlobalStartPoint, face.GlobalEndPoint);
                        double d1 = faceLine.GetDistanceFromPoint(p1);
                        double d2 = faceLine.GetDistanceFromPoint(p2);
                        // A face scores by whichever connector end point lies closer to it; for
                        // example, distances 2 and 40 score 2. The strict < keeps the first face
                        // on ties.
                        double d = Math.Min(d1, d2);
                        if (d < minDistance)
                        {
                            minDistance = d;
                            nearestFace = face;
                        }
                    }
                    if (nearestFace != null)
                    {
                        fc.SetFace(nearestFace);
                        fc.Parent = nearestFace.Parent as RoomElement;
                    }
                }
            }
        }

        /// <summary>
        /// Picks a connector for a point in priority order: a compatible socket under the point,
        /// then a wall whose footprint holds it, then the top of a mural whose footprint holds it,
        /// and only then the nearest of the remaining candidates. With a null pin no socket is
        /// offered; ceilingMode turns the wall hit into a CeilingConnector and limits the fallback
        /// to wall faces.
        /// </summary>
        public static AbstractConnector GetNearestConnector(Room room, RoomElement ignoredElement, Point2D p, Pin pin, bool ceilingMode = false, double objectHeight = 0, bool skipInvisible = true)
        {
            if (room == null) throw new ArgumentNullException("room");

            // A socket matches within a circle of radius 40 around its global position; see
            // GetShapeOnGround.
            foreach (Socket socket in GetAvailableSockets(room, pin))
            {
                if (GetShapeOnGround(socket).Contains(p))
                {
                    return new SocketConnector(socket);
                }
            }

            foreach (WallFace wallFace in room.WallFaces)
            {
                if (wallFace.Wall.GetShapeOnGround().ApproximateContains(p))
                {
                    return ceilingMode ? new CeilingConnector(wallFace) : (AbstractConnector)new SideFaceConnector(wallFace);
                }
            }
            // ignoredElement is treated as a mural here; for any other element the cast gives null
            // and the ignore list stays empty.
            List<RoomElement> ignoreList = GetIgnoreListOfMuralConnectors(room, ignoredElement as Mural);

            // Only murals whose top stays at or below level height minus objectHeight can carry
            // the object. For example, a 2500 level and an 800 object give 1700, so a mural at Z
            // 900 with height 850 (top 1750) is skipped.
            double maxHeight = room.Level.Height - objectHeight;

            // Walks the murals from last to first, so where footprints overlap, the later mural in
            // room.Murals wins.
            for (int i = room.Murals.Count - 1; i >= 0; i--)
            {
                Mural mural = room.Murals[i];

                if (mural.Hidden)
                    continue;

                if (mural.GlobalConnector.Location.Z + mural.Height > maxHeight)
                    continue;

                if (ignoreList.Contains(room.Murals[i]))
                    continue;

                if (room.Murals[i] is VerticalMural)
                    continue;

                Area shapeOnGround = room.Murals[i].GetShapeOnGround();
                // Grouped murals never offer their top here, even when the point lies on them.
                if (room.Murals[i].Group == null)
                {
                    if (shapeOnGround.Contains(p))
                    {
                        return new TopFaceConnector(room.Murals[i].TopFace);
                    }
                }
            }

            // Fallback: the nearest of the walls and mural faces, with the ignored mural and its
            // dependants left out.
            ICollection<AbstractConnector> targetConnectors = GetAllConnectorsForObject(room, ignoredElement as Mural, ceilingMode, skipInvisible);

            return GetNearestConnector(targetConnectors, p);
        }

        /// <summary>
        /// Returns the candidate with the smallest squared 2D distance to p, or null for an empty
        /// collection. Side faces measure to their segment (wall faces by StartPoint/EndPoint,
        /// other faces by their global points), tops to their origin and sockets to their global
        /// location. Any other connector type counts as distance 0.
        /// </summary>
        public static AbstractConnector GetNearestConnector(ICollection<AbstractConnector> connectors, Point2D p)
        {
            AbstractConnector result = null;
            double distanceSqr = double.MaxValue;

            foreach (AbstractConnector connector in connectors)
            {
                double d = 0.0;

                SideFaceConnector sfc = connector as SideFaceConnector;
                if (sfc != null)
                {
                    Line2D faceLine;
                    if (sfc.Face is WallFace)
                    {
                        faceLine = new Line2D(sfc.Face.StartPoint, sfc.Face.EndPoint);
                    }
                    else
                    {
                        faceLine = new Line2D(sfc.Face.GlobalStartPoint, sfc.Face.GlobalEndPoint);
                    }

                    // A NaN segment distance is treated as 0, so such a face counts as hit.
                    d = faceLine.PtSegDistSq(p);

                    if (double.IsNaN(d))
                        d = 0.0;
                }
                else if (connector is TopFaceConnector)
                {
                    Point2D point = new Point2D(connector.Origin.X, connector.Origin.Y);
                    d = p.DistanceSqr(point);
                }
                else if (connector is SocketConnector)
                {
                    Point2D point = GetGlobal2DLocation(((SocketConnector)connector).Socket);
                    d = p.DistanceSqr(point);
                }

                // A later candidate replaces the current one only when it is more than 1 squared
                // unit closer. With a best of 100, a candidate at 99.5 is ignored and one at 98 is
                // taken, so the earlier candidate wins near-ties.
                if (!double.IsNaN(d) && d < distanceSqr - 1.0)
                {
                    distanceSqr = d;
                    result = connector;
                }
            }

            return result;
        }



        /// <summary>
        /// Nearest connector among walls and mural faces only; there is no containment test, so a
        /// point on a mural top does not short-cut to a top connector.
        /// </summary>
        public static AbstractConnector GetNearestConnectorWithoutTops(Room room, Point2D p, bool ceilingMode = false, bool skipInvisible = true)
        {
            var connectors = GetAllConnectorsForObject(room, null, ceilingMode, skipInvisible, skipInvisible);
            return GetNearestConnector(connectors, p);
        }


        /// <summary>
        /// Upper limit on the height of a mural whose top can carry a shower drain system. Both
        /// GetNearestConnectorForShowerDrainSystem and GetShowerTopConnector read it, and as a
        /// public static field its value is shared by all callers.
        /// </summary>
        public static double ShowerSystemMaxMuralHeight = 500;

        /// <summary>
        /// A wall whose footprint holds p wins at once. Otherwise candidates are collected while
        /// scanning, a suitable mural top under p wins next, and the nearest collected connector is
        /// the fallback. minSize is the smallest width and thickness a mural needs for its top to
        /// be used.
        /// </summary>
        public static AbstractConnector GetNearestConnectorForShowerDrainSystem(Room room, Point2D p,
            double minSize, bool skipInvisible = true)
        {
            if (room == null) throw new ArgumentNullException(nameof(room));

            var connectors = new List<AbstractConnector>();
            // Every wall face becomes a candidate; wall visibility is not checked in this loop.
            foreach (WallFace wallFace in room.WallFaces)
            {
                if (wallFace.Wall.GetShapeOnGround().ApproximateContains(p))
                {
                    return new SideFaceConnector(wallFace);
                }

                connectors.Add(new SideFaceConnector(wallFace));
            }


            var maxHeight = 1;
            for (var i = room.Murals.Count - 1; i >= 0; i--)
            {
                var mural = room.Murals[i]; 
                if (mural.Hidden) continue;
                // Murals mounted at a global height above 1 are skipped.
                if (mural.GlobalMountingHeight > maxHeight)
                    continue;
                if (room.Murals[i] is VerticalMural)
                    continue;
                if (room.Murals[i] is CounterTopMural)
                    continue;
                if (mural is PipeShaftMural) continue;

                // Members of a shower drain group are skipped; murals in other groups stay in and
                // add their face connectors.
                if (mural.Group != null)
                {
                    if (mural.Group is ShowerDrainGroup)
                    {
                        continue;
                    }
                }

                if (mural is GeometryMural)
                    continue;

                // Example: minSize 900 and a 1000 by 900 mural of height 150 give a valid top; a
                // height of 600 or a width of 850 would not.
                var isTopValid = mural.Height <= ShowerSystemMaxMuralHeight &&
                                 mural.Width >= minSize && mural.Thickness >= minSize;

                var shapeOnGround = room.Murals[i].GetShapeOnGround();
                // A top is returned only for an ungrouped mural; a mural that does not return
                // still adds its face connectors below.
                if (isTopValid && room.Murals[i].Group == null
                               && shapeOnGround.Contains(p))
                {
                    return new TopFaceSideConnector(room.Murals[i].TopFace);
                }

                connectors.AddRange(mural.GetFaceConnectors());
            }

            return GetNearestConnector(connectors, p);
        }

        /// <summary>
        /// Returns the top of the last mural in room.Murals whose footprint contains p and whose
        /// top does not exceed maxHeight, skipping vertical murals, or null if there is none.
        /// Unlike GetNearestConnector, it checks neither hidden state, grouping nor an ignore list.
        /// </summary>
        public static AbstractConnector GetNearestTopConnector(Room room, Point2D p, double maxHeight)
        {
            for (int i = room.Murals.Count - 1; i >= 0; i--)
            {
                if (room.Murals[i].GlobalConnector.Location.Z + room.Murals[i].Height > maxHeight) continue;
                if (room.Murals[i] is VerticalMural) continue;

                Area shapeOnGround = room.Murals[i].GetShapeOnGround();
                if (shapeOnGround.Contains(p))
                {
                    return new TopFaceConnector(room.Murals[i].TopFace);
                }
            }
            return null;
        }

        /// <summary>
        /// Invisible walls stay candidates here; only murals follow skipInvisible.
        /// </summary>
        public static ICollection<AbstractConnector> GetAllConnectorsForObject(Room room, Mural ignoredMural, bool ceilingMode = false, bool skipInvisible = true)
        {
            return GetAllConnectorsForObject(room, ignoredMural, ceilingMode, skipInvisible, false);
        }

        /// <summary>
        /// Builds the candidate list for placing an object other than ignoredMural; the ignore list
        /// is taken from that mural's own room.
        /// </summary>
        public static ICollection<AbstractConnector> GetAllConnectorsForObject(Room room, Mural ignoredMural, bool ceilingMode, bool skipInvisibleObjects, bool skipInvisibleWalls)
        {
            List<RoomElement> ignoreList = GetIgnoreListOfMuralConnectors(ignoredMural);

            // Ceiling objects may attach only to wall faces.
            if (ceilingMode)
            {
                return GetWallFaceConnectors(room, ignoreList, skipInvisibleWalls);
            }
            var res = GetAllConnectors(room, ignoreList, skipInvisibleObjects, skipInvisibleWalls);

            // When filtering leaves nothing, this falls back to every wall face, visible or not
            // and with nothing ignored, so a room with walls still yields candidates.
            if ((res is null || res.Count == 0) && skipInvisibleObjects && room.WallFaces.Count > 0)
            {
                return GetWallFaceConnectors(room, new List<RoomElement>(), false);
            }

            return GetAllConnectors(room, ignoreList, skipInvisibleObjects, skipInvisibleWalls);
        }

        /// <summary>
        /// Aims at the centre of the bounding box of the group's footprint. It ignores every group
        /// mural together with the murals hanging on any of them, so the group cannot attach to
        /// itself. Invisible walls are excluded here.
        /// </summary>
        public static AbstractConnector GetNearestConnectorForGroup(Room room, GroupObject group, bool skipInvisibleMurals = true)
        {
            List<RoomElement> ignoreList = new List<RoomElement>();
            foreach (Mural groupMural in group.Murals)
            {
                ignoreList.AddRange(GetIgnoreListOfMuralConnectors(room, groupMural));
            }

            var allConnectors = GetAllConnectors(room, ignoreList, skipInvisibleMurals, true);
            return GetNearestConnector(allConnectors, group.GetShapeOnGround().GetBounds().Center);
        }


        // -------------------------- ALL CORNER CONNECTORS ---------------------

        private static IEnumerable<CornerConnector> GetAllCornerConnectors(Room room, bool enabledSplitWall = false)
        {
            // Yields one corner candidate per wall face. Walls with a NaN InnerStartAngle, or
            // whose start knot touches a wall with a non-NaN Radius, are skipped.
            var connectors = new List<CornerConnector>();
            foreach (WallFace wallFace in room.WallFaces)
            {
                if (double.IsNaN(wallFace.Wall.InnerStartAngle) ||
                    HasNeighbourRoundedWalls(wallFace.Wall.StartKnot)) continue;

                var cornerConnector = new CornerConnector(wallFace);
                var wall = ((WallFace)cornerConnector.Face).Wall;
                var angle = wall.Angle;

                // Without enabledSplitWall only angles below 180 are kept; with it, exactly 180 is
                // kept too. For example, 90 is kept either way, 180 only with the flag, and 270
                // never.
                if (enabledSplitWall && angle <= 180)
                {
                    connectors.Add(cornerConnector);
                }
                else
                {
                    if (angle >= 180) continue;
                    connectors.Add(cornerConnector);
                }
            }
            return connectors;
        }

        /// <summary>
        /// True when any wall at the knot has a non-NaN Radius.
        /// </summary>
        private static bool HasNeighbourRoundedWalls(WallKnot knot)
        {
            return knot.Walls.Any(wall => !double.IsNaN(wall.Radius));
        }

        /// <summary>
        /// Nearest corner by squared 2D distance to its origin. The strict &lt; keeps the first one
        /// on ties, and null is returned when the room has no eligible corner.
        /// </summary>
        public static CornerConnector GetNearestCornerConnector(Room room, Point2D p, bool enabledSplitWall = false)
        {
            CornerConnector result = null;
            double distanceSqr = 1e99;

            foreach (CornerConnector connector in GetAllCornerConnectors(room, enabledSplitWall))
            {
                Point2D point = new Point2D(connector.Origin.X, connector.Origin.Y);
                double d = p.DistanceSqr(point);

                if (d < distanceSqr)
                {
                    distanceSqr = d;
                    result = connector;
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the same visibility switch to walls and murals.
        /// </summary>
        public static ICollection<AbstractConnector> GetAllConnectors(Room room, List<RoomElement> ignoreList, bool skipInvisible = true)
        {
            return GetAllConnectors(room, ignoreList, skipInvisible, skipInvisible);
        }

        /// <summary>
        /// Adds wall faces first, then the face connectors of murals that pass every filter. A
        /// mural must be visible when skipInvisible is set, not in the ignore list, not a vertical,
        /// column or window sill mural, and not in a group.
        /// </summary>
        public static ICollection<AbstractConnector> GetAllConnectors(Room room, List<RoomElement> ignoreList,
            bool skipInvisible, bool skipInvisibleWalls)
        {
            var list = new List<AbstractConnector>();

            list.AddRange(GetWallFaceConnectors(room, ignoreList, skipInvisibleWalls));

            foreach (Mural mural in room.Murals)
            {
                if (skipInvisible && mural.Hidden)
                    continue;

                if (ignoreList.Contains(mural))
                    continue;

                if (mural is VerticalMural || mural is ColumnMural || mural is WindowSillMural)
                    continue;
                if (mural.Group != null)
                {
                    continue;
                }

                list.AddRange(mural.GetFaceConnectors());
            }
            return list;
        }

        /// <summary>
        /// Unlike GetAllConnectors, this takes no ignore list, keeps grouped murals except those in
        /// shower drain groups, and does not filter by mural type. Hidden murals are dropped;
        /// hidden walls are dropped only when skipHiddenWalls is set.
        /// </summary>
        public static ICollection<AbstractConnector> GetAllConnectorsExceptHidden(Room room, bool skipHiddenWalls = false)
        {
            var list = new List<AbstractConnector>();
            list.AddRange(GetWallFaceConnectors(room, new List<RoomElement>(), skipHiddenWalls));

            foreach (Mural mural in room.Murals)
            {
                if (mural.Hidden)
                    continue;
                if (mural.Group is ShowerDrainGroup)
                {
                    continue;
                }
                list.AddRange(mural.GetFaceConnectors());
            }
            return list;
        }

        public static ICollection<AbstractConnector> GetWallFaceConnectors(Room room, List<RoomElement> ignoreList, bool skipInvisible = true)
        {
            var list = new List<AbstractConnector>();
            foreach (WallFace wallFace in room.WallFaces)
            {
                // The ignore list holds walls as well as murals; a wall face is matched through
                // its wall.
                if (ignoreList.Contains(wallFace.Wall))
                    continue;
                if (skipInvisible && !wallFace.Wall.Visible)
                    continue;
                list.Add(new SideFaceConnector(wallFace));
            }
            return list;
        }

        /// <summary>
        /// Takes the room from the mural itself; a null mural gives an empty list.
        /// </summary>
        private static List<RoomElement> GetIgnoreListOfMuralConnectors(Mural mural)
        {
            if (mural == null)
                return new List<RoomElement>();
            return GetIgnoreListOfMuralConnectors(mural.Room, mural);
        }

        /// <summary>
        /// Collects the mural and, recursively, every mural whose connector's parent is that mural,
        /// so dependants of dependants are included. Example: with B on A and C on B, the list for
        /// A is [A, B, C]. With no room the list holds only the mural.
        /// </summary>
        private static List<RoomElement> GetIgnoreListOfMuralConnectors(Room room, Mural mural)
        {
            if (mural == null)
                return new List<RoomElement>();
            var list = new List<RoomElement>();
            list.Add(mural);

            if (room == null)
            {
                return list;
            }

            foreach (Mural m in room.Murals)
            {
                if (m == mural) continue;

                if (m.Connector?.Parent == mural)
                {
                    list.AddRange(GetIgnoreListOfMuralConnectors(room, m));
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the element's own room.
        /// </summary>
        public static List<RoomElement> GetConnectedElements(RoomElement roomElement)
        {
            return GetConnectedElements(roomElement, roomElement.Room);
        }

        /// <summary>
        /// Returns every room object, mural or (for a roof bevel) dormer whose connector names
        /// roomElement as Parent, or whose free-object connector names it as ParentObject. The
        /// element itself is excluded, and null input gives an empty list.
        /// </summary>
        public static List<RoomElement> GetConnectedElements(RoomElement roomElement, Room room)
        {
            if (roomElement == null || room == null)
                return new List<RoomElement>();

            var list = new List<RoomElement>();
            var allRoomObjects = new List<RoomElement>(room.RoomObjects);
            if (roomElement is RoofBevel)
                allRoomObjects.AddRange(((RoofBevel)roomElement).RoofDormers);
            allRoomObjects.AddRange(room.Murals);

            foreach (RoomElement room2 in allRoomObjects)
            {
                if ((room2 != roomElement) && (room2.Connector != null))
                {
                    if (room2.Connector.Parent == roomElement)
                        list.Add(room2);
                    else
                    {
                        FreeObjectConnector fc = room2.Connector as FreeObjectConnector;
                        if (fc != null && fc.ParentObject == roomElement)
                            list.Add(room2);
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Finds room objects attached by a free-object connector to a half aperture whose
        /// aperture's parent is the wall. Each is returned with that half aperture and the base
        /// point of its base plane.
        /// </summary>
        public static List<Tuple<RoomElement, HalfAperture, Point3D>> GetApertureConnectedObjects(Room room, Wall wall)
        {
            var res = new List<Tuple<RoomElement, HalfAperture, Point3D>>();
            if (room == null || wall == null)
                return res;

            foreach (RoomElement room2 in room.RoomObjects)
            {
                FreeObjectConnector fc = room2.Connector as FreeObjectConnector;
                if (fc != null)
                {
                    HalfAperture half = fc.ParentObject as HalfAperture;
                    if (half is not null)
                    {
                        if (half.Aperture?.Parent == wall)
                            res.Add(new Tuple<RoomElement, HalfAperture, Point3D>(room2, half, half.BasePlane.BasePoint));
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Collects the sockets whose orientation fits pin. For an object in a group, every
        /// member's sockets are scanned before the object's own, so with several grouped objects
        /// the members are scanned once per object. A null pin yields an empty collection.
        /// </summary>
        public static SocketCollection GetAvailableSockets(Room room, Pin pin)
        {
            SocketCollection list = new SocketCollection();
            foreach (RoomObject roomObject in room.RoomObjects)
            {
                if (roomObject.Group != null)
                {
                    foreach (RoomObject groupMember in roomObject.Group.RoomObjects)
                    {
                        foreach (Socket socket in groupMember.Sockets)
                        {
                            if (pin != null && IsCompatible(socket, pin))
                            {
                                list.Add(socket);
                            }
                        }
                    }
                }

                foreach (Socket socket in roomObject.Sockets)
                {
                    if (pin != null && IsCompatible(socket, pin))
                    {
                        list.Add(socket);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Only the Z components of the two OrtZ vectors are compared, within 0.01, and X and Y are
        /// ignored. For example, a socket facing up (Z 1) fits an upward pin, while a sideways one
        /// (Z 0) does not. Null arguments throw.
        /// </summary>
        public static bool IsCompatible(Socket socket, Pin pin)
        {
            if (socket == null) throw new ArgumentNullException("socket");
            if (pin == null) throw new ArgumentNullException("pin");

            Vector3D ortZ1 = socket.OrtZ;
            Vector3D ortZ2 = pin.OrtZ;

            return Math.Abs(ortZ1.Z - ortZ2.Z) < 0.01;
        }

        /// <summary>
        /// The hit area is a circle of radius 40 around the socket's global 2D location, built as
        /// an 80 by 80 ellipse from the corner (x - 40, y - 40).
        /// </summary>
        public static Shape GetShapeOnGround(Socket socket)
        {
            Point2D location = GetGlobal2DLocation(socket);
            return new Area(new Ellipse2D(location.X - 40, location.Y - 40, 80, 80));
        }

        public static Point2D GetGlobal2DLocation(Socket socket)
        {
            Point3D point = GetGlobalLocation(socket);
            return new Point2D(point.X, point.Y);
        }

        /// <summary>
        /// The local location is scaled before the global matrix is applied: X by ScaleWidth, Y by
        /// ScaleThickness and Z by ScaleHeight. For example, (10, 5, 20) with scales 2, 1 and 0.5
        /// becomes (20, 5, 10), which is then transformed.
        /// </summary>
        public static Point3D GetGlobalLocation(Socket socket)
        {
            RoomObject roomObject = socket.RoomObject;
            Point3D p = socket.Location;
            p = new Point3D(p.X * roomObject.ScaleWidth, p.Y * roomObject.ScaleThickness, p.Z * roomObject.ScaleHeight);
            return roomObject.GlobalMatrix.Transform(p);
        }




        /// <summary>
        /// Searches the murals reached through the connection regions of the floor surface's main
        /// region for one whose top can hold the shower. The mural's height must be within
        /// ShowerSystemMaxMuralHeight, its width and thickness must reach the shower's smaller user
        /// size, and all four footprint corners must lie on its ground shape. Returns a
        /// TopFaceSideConnector for the first such mural, otherwise null.
        /// </summary>
        public static TopFaceSideConnector GetShowerTopConnector(Room room, ShowerDrainGroup shower, AbstractConnector globalConnector)
        {
            if (room == null || room.Floor?.Surface == null)
            {
                return null;
            }

            RegionCollection regions = room.Floor.Surface.MainRegion.Connections;
            
            if (regions != null && regions.Count > 0)
            {
                // Example: a 900 by 1200 shower needs a mural at least 900 in both width and
                // thickness.
                var userSize = Math.Min(shower.UserWidth, shower.UserThickness);
                var denseConnector = new List<Point2D>();
                // The footprint corners (0,0), (0,T), (W,0) and (W,T) are mapped into room
                // coordinates with the connector's XY transform.
                AffineTransform globalConnectorCalculateTransformXy = globalConnector.CalculateTransformXY();
                denseConnector.Add(globalConnectorCalculateTransformXy.Transform(Point2D.Zero));
                denseConnector.Add(globalConnectorCalculateTransformXy.Transform(new Point2D(0, shower.UserThickness)));
                denseConnector.Add(globalConnectorCalculateTransformXy.Transform(new Point2D(shower.UserWidth, 0)));
                denseConnector.Add(globalConnectorCalculateTransformXy.Transform(new Point2D(shower.UserWidth,
                    shower.UserThickness)));
                foreach (Region region in regions)
                {
                    ConnectionRegion connectionRegion = region as ConnectionRegion;
                    if (connectionRegion != null)
                    {
                        var mural = connectionRegion.Opposite?.OwnerSurface?.Construction as Mural;
                        if (mural != null)
                        {
                            var isValid = mural.Height <= ShowerSystemMaxMuralHeight &&
                                          mural.Width >= userSize && mural.Thickness >= userSize;
                            if (isValid)
                            {
                                var shapeOnGround = mural.GetShapeOnGround();
                                var index = 0;
                                foreach (var point2D in denseConnector)
                                {
                                    // index counts corners inside the shape and stops at the first
                                    // corner outside, so only a count of 4 means the whole
                                    // footprint fits.
                                    if(!shapeOnGround.ApproximateContains(point2D, 1))break;
                                    index++;
                                }

                                if (index == denseConnector.Count)
                                {
                                    return new TopFaceSideConnector(mural.TopFace);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
