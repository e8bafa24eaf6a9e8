/*
 * Builds and removes regions that mark where a room object cuts through a surface of a
 * construction or wall. Connect clones the object's 3D model, moves it into the construction's
 * local frame and shifts each surface plane by the tile thickness found under the object. It then
 * intersects the model with that plane and inserts a region holding the resulting area at the
 * front of the surface's MainRegion.Connections. The public Connect overloads first run
 * Disconnect, so an earlier cut of the same object is replaced rather than duplicated.
 * GetCrossAreaWithPlane computes a comparable cross-section without storing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Triangulation;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Connectors;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class RoomObjectConnectionRegion : Region
    {
        /// <summary>
        /// The object this cut belongs to; Disconnect matches regions to objects by this reference.
        /// </summary>
        private readonly RoomObject m_roomObject;

        public RoomObjectConnectionRegion(RoomObject roomObject)
        {
            m_roomObject = roomObject;
        }

        public RoomObject RoomObject
        {
            get
            {
                return m_roomObject;
            }
        }

        /// <summary>
        /// Enumerates a copy so Remove can run inside the loop. At most one matching region is
        /// removed per surface, and the result says whether one was.
        /// </summary>
        private static bool Disconnect(Surface surface, RoomObject roomObject)
        {
            bool returnResult = false;
            RegionCollection connections = surface.MainRegion.Connections;
            ArrayList connectionsCopy = new ArrayList(connections);
            foreach (Region conn in connectionsCopy)
            {
                RoomObjectConnectionRegion con = conn as RoomObjectConnectionRegion;
                if (con != null && con.RoomObject == roomObject)
                {
                    returnResult = true;
                    connections.Remove(conn);
                    break;
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Returns false and inserts nothing when the object is skipped for this plane or the cut
        /// comes out empty.
        /// </summary>
        private static bool Connect(PlaneSurface surface, Object3D transformedObj3d, RoomObject roomObject, bool outerArea = true)
        {
            Plane plane = surface.Plane.Clone();
            // Horizontal means the Z component of the normal is within 0.01 of plus or minus one.
            // A downward normal (0,0,-1) gives |-1| - 1 = 0 and counts.
            bool isHorisontalPlane = Math.Abs(Math.Abs(surface.GlobalPlane.Normal * Vector3D.OrtZ) - 1) < 0.01;
            if (isHorisontalPlane && ShowerDrainGroupProperties.IsWallMountedDrain(roomObject.SanitaryObject))
                return false;

            var tileThicknessMm = GetTileThickness(surface, roomObject);

            // Shift the plane
            bool isDrainObject = IsDrainObjectToBeCut(roomObject);
            if (isHorisontalPlane)
            {
                double defaultShift = isDrainObject ? 0 : 3;
                
                // Tile thickness wins when it is positive; otherwise the default is 3, or 0 for
                // drains. Example: 10 mm tiles shift by 10, and an untiled non-drain object shifts
                // by 3.
                double totalShiftMm = tileThicknessMm > 0 ?
                    tileThicknessMm :
                    defaultShift;

                if (tileThicknessMm > 0)
                {
                    // Treat special case
                    if (plane.BasePoint.Z > 300)
                    {
                        // Floor IS the wall
                        // Hanging wall-mounted drains could exist in here (if object is 3 cm above plane)

                        BoundingBox transfBbox = transformedObj3d.CalculateBoundingBox();
                        // Example: a base at 310 with 10 mm tiles puts the tile top at 320; if the
                        // object's box tops out at 315, the default shift is used instead.
                        if (plane.BasePoint.Z + tileThicknessMm > transfBbox.MaxZ)
                            totalShiftMm = defaultShift;
                    }
                }

                plane.Shift(totalShiftMm);
            }
            else
            {
                double shift = isDrainObject ? 0 : 1;
                // Vertical planes move by tile thickness minus 1, or minus 0 for drains: 8 mm
                // tiles give 7, and no tiles give -1 for a non-drain object.
                plane.Shift(tileThicknessMm - shift);
            }

            Area area = new Area();
            // Zero when there is no sanitary object, which matches none of the IDs checked below.
            uint objectType = roomObject.SanitaryObject == null ? 0 : roomObject.SanitaryObject.GetObjectTypeID();
            // These two IDs, also listed by IsDrainObjectToBeCut, take the object's
            // width-by-thickness rectangle instead of a 3D cross-section. The rectangle is placed
            // by the object's 2D matrix and clipped to the main region's full area, and only
            // horizontal planes are cut.
            if (objectType == 504010
                || objectType == 504014)
            {
                if (!isHorisontalPlane)
                    return false;
                Area intersectionArea = new Area(new Rectangle2D(roomObject.Width, roomObject.Thickness));
                if (intersectionArea == null)
                    return false;

                Area drainArea = roomObject.GetMatrix2D().CreateTransformedArea(intersectionArea);
                Area mainArea = surface.MainRegion.FullArea;
                drainArea.Intersect(mainArea);
                area = drainArea;
            }
            else if ((roomObject.GlobalMountingHeight < 0) && IsShowerTrayToBeCut(roomObject))
            {
                if (!isHorisontalPlane)
                    return false;

                // Correct global location:
                double actualShift = roomObject.GlobalConnector.Location.Z - plane.BasePoint.Z;
                plane.Shift(actualShift + 0.5);
                RingCollection intersection = transformedObj3d.BuildIntersection(plane).GetOutterRings();
                foreach (Ring ring in intersection)
                {
                    area.Add(ring.RingToArea());
                }

                // The object's 2D centre (half width, half thickness in its local frame), mapped
                // by its 2D matrix.
                Point2D testPoint = roomObject.GetMatrix2D().Transform(
                    new Point2D(roomObject.Width / 2.0, roomObject.Thickness / 2.0));

                // Take surface area only when intersection does not contain local centre
                if (!area.Contains(testPoint))
                    area = roomObject.GetShapeOnGround();
            }
            else
            {
                if (!outerArea)
                {
                    // The inner variant takes the whole intersection from AreaTools rather than
                    // only the outer rings.
                    area = AreaTools.GetIntersection(plane, transformedObj3d);
                }
                else
                {
                    RingCollection rings = transformedObj3d.BuildIntersection(plane).GetOutterRings();

                    foreach (Ring ring in rings)
                    {
                        var ringArea = ring.RingToArea();

                        // Small areas (< 20 x 20) are dropped when there are several rings
                        if (rings.Count <= 1 || isDrainObject || ringArea.CalculateArea() >= 400)
                            area.Add(ringArea);
                    }

                    if (!isHorisontalPlane && ShowerDrainGroupProperties.IsWallMountedDrain(objectType)) // wall-mounted shower drain
                        if (area.GetBounds().Width > 50)
                        {
                            var bounds = area.GetBounds();

                            // The box loses 1 on each side and 2 from its height: X 100 with width
                            // 60 becomes X 101 with width 58.
                            area = new Area(new Rectangle2D(bounds.X + 1, bounds.Y, bounds.Width - 2, bounds.Height - 2));
                        }
                }
            }

            if (area.IsEmpty())
                return false;

            if (!isHorisontalPlane)
            {
                // If the main region is a hole -> cut the hole from this area
                if (surface.MainRegion.FullArea != null)
                {
                    // The object's projected bounds minus the main region's full area. More than
                    // 10 square units left over means the object reaches past the main region.
                    Area transfArea = new Area(transformedObj3d.BuildProjection(plane).GetBounds2D());
                    transfArea.Subtract(surface.MainRegion.FullArea);

                    if (transfArea.CalculateArea() > 0.1 * 1E+2)
                    {
                        Rectangle2D objectBounds = area.GetBounds();
                        Point2D pointInObject = objectBounds.Center;

                        Area mainRegionArea = surface.MainRegion.FullArea.Clone();
                        Rectangle2D holeBounds = mainRegionArea.GetBounds();

                        mainRegionArea.Subtract(area);

                        // The cut is removed from a copy of the main region. Pieces within 10 of
                        // the whole main bounds in both width and height are skipped. Other pieces
                        // are merged into the cut if they contain its centre or a point a quarter
                        // of its width to either side.
                        Area[] extraAreas = AreaSplitter.Process(mainRegionArea);
                        if (extraAreas.Length > 1)
                        {
                            foreach (Area extraArea in extraAreas)
                            {
                                Rectangle2D extraBounds = extraArea.GetBounds();
                                if (Math.Abs(extraBounds.Width - holeBounds.Width) < 10 &&
                                    Math.Abs(extraBounds.Height - holeBounds.Height) < 10)
                                {
                                    // Came out from surface bounds
                                }
                                else
                                {
                                    if (extraArea.Contains(pointInObject)
                                        || extraArea.Contains(pointInObject + (objectBounds.Width / 4) * Vector2D.OrtX)
                                        || extraArea.Contains(pointInObject - (objectBounds.Width / 4) * Vector2D.OrtX))
                                        area.Add(extraArea);
                                }
                            }
                        }
                    }
                }
            }

            // Applies to outer drain cuts on horizontal planes with more than five curves. A gap
            // above 1e-12 between the first curve's top point and the last curve's bottom point
            // makes the area be rebuilt through RemoveRepeatingPoints with tolerance 0.5.
            if (isHorisontalPlane && outerArea && isDrainObject)
            {
                int areaCurveCount = area.curves.Count;
                if (areaCurveCount > 5)
                {
                    double xTop1 = area.curves[0].GetXTop();
                    double yTop1 = area.curves[0].GetYTop();
                    double xBot1 = area.curves[areaCurveCount - 1].GetXBot();
                    double yBot1 = area.curves[areaCurveCount - 1].GetYBot();

                    double xDelta = xTop1 - xBot1;
                    double yDelta = yTop1 - yBot1;

                    double err = 1e-12;

                    if (Math.Abs(xDelta) > err || Math.Abs(yDelta) > err)
                        area = new Area(AreaTools.RemoveRepeatingPoints(area, 0.5));
                }
            }

            RoomObjectConnectionRegion con = new RoomObjectConnectionRegion(roomObject);
            // The new region has no parent yet, so setting FullArea only invalidates its own area.
            // The insert then links it to that collection's container.
            con.FullArea = area;
            surface.MainRegion.Connections.Insert(0, con);
            return true;
        }
        
        /// <summary>
        /// Returns null for a missing surface or construction and for an empty result; nothing is
        /// inserted into any region list.
        /// </summary>
        public static Area GetCrossAreaWithPlane(PlaneSurface surface, RoomObject roomObject)
        {
            if (surface == null || surface.Construction == null)
                return null;

            var construction = surface.Construction;
            if (construction.Connector != null)
                construction.InvalidateLocation();


            Object3D transformedObj3d = roomObject.Object3D.Clone();
            
            // This test uses a tolerance of 0.00001, tighter than the 0.01 in Connect. It decides
            // whether the model stays in global coordinates or moves into the construction's local
            // frame.
            bool isHorisontalPlane = Math.Abs(Math.Abs(surface.GlobalPlane.Normal * Vector3D.OrtZ) - 1) < 0.00001;
            Matrix4D matrix = isHorisontalPlane ? 
                roomObject.GlobalMatrix : 
                construction.GlobalMatrix.Inverse * roomObject.GlobalMatrix;
            
            transformedObj3d.CompileTransform(matrix);

            var objCubeExtremes = transformedObj3d.CalculateBoundingBox();

            // This operation aims to make an object cut to get a more complex intersection region 
            // than could be seen from above
            if (!isHorisontalPlane)
            {
                // Wall Construction
                
                // Set height to high
                Matrix4D objShowScaleMatrix = Matrix4D.BuildScale(1, 1, 200);
                transformedObj3d.CompileTransform(objShowScaleMatrix);

                // Align box ends
                var extremes = transformedObj3d.CalculateBoundingBox();
                // For walls, the model is stretched 200 times in Z and then moved so the tall box
                // is centred on its original bottom. Example: a box from 0 to 10 becomes 0 to
                // 2000, then -1000 to 1000.
                Matrix4D fitMaxHeightMatrix = Matrix4D.BuildTranslation(
                    0, 0,
                    -extremes.MinZ + objCubeExtremes.MinZ - (extremes.MaxZ - extremes.MinZ) / 2);

                transformedObj3d.CompileTransform(fitMaxHeightMatrix);
            }

            // Floor construction
            Plane plane = surface.Plane;
            if (isHorisontalPlane)
            {
                var mountHeight = roomObject.SanitaryObject != null ? 
                    roomObject.SanitaryObject.GetDefaultMountingHeight(objCubeExtremes.MaxZ - objCubeExtremes.MinZ) : 
                    0;

                // Cut height: with a default mounting height below -0.1, the cut lies that far
                // above the bottom; for drains it is 1 above the bottom; otherwise it is at the
                // top. The plane sits 0.2 lower. Example: bottom 0 and mounting height -30 give 30
                // and a plane at 29.8.
                double intersectionZValue = mountHeight < -0.1 ?
                    objCubeExtremes.MinZ - mountHeight :
                    IsDrainObjectToBeCut(roomObject) ? 
                        objCubeExtremes.MinZ + 1 : 
                        objCubeExtremes.MaxZ;

					// Align with max height or up lift if there is protrude
				plane = new Plane(
					new Point3D(0, 0, intersectionZValue - 0.2),
					Vector3D.OrtX, Vector3D.OrtY, true);
			}

            RingCollection intersection = transformedObj3d.BuildIntersection(plane).GetOutterRings();
            Area area = new Area();

                foreach (Ring ring in intersection)
                {
                    area.Add(ring.RingToArea());
                }

            if (isHorisontalPlane)
            {
                Plane projectionPlane = new Plane(
                    new Point3D(0, 0, 20),
                    Vector3D.OrtX, Vector3D.OrtY, true);

                // Horizontal results are projected onto the surface from a temporary plane at Z 20
                // built around the area.
                area = surface.Project(area, new PlaneSurface(projectionPlane, area), true); 
            }    

            if (area.IsEmpty())
                return null;

            return area;
        }

        /// <summary>
        /// False for a null construction; otherwise true when any of its surfaces had a cut
        /// removed.
        /// </summary>
        public static bool Disconnect(Construction construction, RoomObject roomObject)
        {
            if (construction == null)
                return false;

            bool connectedSomething = false;
            foreach (Surface surface in construction.AllSurfaces)
            {
                if (Disconnect(surface, roomObject))
                    connectedSomething = true;
            }
            return connectedSomething;
        }

        /// <summary>
        /// Takes the object's centre at half its height and projects it onto the surface. It then
        /// reads the main tile thickness of the tiled region found there; any missing link gives 0.
        /// </summary>
        static private double GetTileThickness(Surface surface, RoomObject roomObject)
        {
            double result = 0;

            var center = roomObject.GetMatrix2D().Transform(
                new Point2D(roomObject.Width / 2.0, roomObject.Thickness / 2.0));
            center = surface.Project(new Point3D(center, roomObject.GlobalMountingHeight + roomObject.Height / 2.0));

            var region = surface.MainRegion?.GetRegionAtPoint(center) as TiledRegion;

            if (region?.TilingSchema?.MainTile != null)
            {
                result = region.TilingSchema.MainTile.Thickness;
            }

            return result;
        }

        public static bool Connect(Construction construction, RoomObject roomObject, bool checkBounds = true)
        {
            // The construction is used before any null check, so it must not be null.
            BoundingBox constructionBoundingBox = construction.GetBoundingBox();
            // On the floor, a drain whose connector is below 20 raises the box top by mounting
            // height plus object height; for example, mounting 5 and height 40 add 45.
            if (construction == construction.Room?.Floor)
            {
                // in case that drain object is laying directly on floor (not on tiles),
                // the floor construction bounding box has to be extended because it is not taking
                // into account 3D model of the drain and drain is not in room bounding box
                if (roomObject.GlobalConnector.Location.Z < 20
                    && IsDrainObjectToBeCut(roomObject))
                {
                    // plus height of the sanitary object
                    constructionBoundingBox.MaxZ += roomObject.GlobalMountingHeight + roomObject.Height;
                }
                else if (checkBounds)
                {
                    if (roomObject.GlobalConnector.Location.Z < 0
                        && IsShowerTrayToBeCut(roomObject))
                    {
                        // Shower tray can be overcut, if it is positioned on floor level
                        checkBounds = false;
                    }
                }
            }

            BoundingBox roomObjectBoundingBox = roomObject.GetBoundingBox();

            // Test bounding box intersection only if is specified
            if (checkBounds && !constructionBoundingBox.Intersects(roomObjectBoundingBox))
                return false;

            // First disconnect all connected
            Disconnect(construction, roomObject);

            // Every surface receives the same transformed clone, and the model on the room object
            // itself is left as it is.
            Object3D transformedObj3d = roomObject.Object3D.Clone();

            // present position
            if (construction.Connector != null)
                construction.InvalidateLocation();

            // Applies the object's global matrix and then the inverse of the construction's,
            // mapping the model into the construction's local frame; the location is invalidated
            // above before GlobalMatrix is read.
            Matrix4D matrix = construction.GlobalMatrix.Inverse * roomObject.GlobalMatrix;
            transformedObj3d.CompileTransform(matrix);

            bool connectedSomething = false;

            // Bounds checking can be off because of the caller or the shower-tray case. In that
            // case a wall-mounted drain is cut only into the wall face its SideFaceConnector sits
            // on. Otherwise every plane surface is tried, and any success returns true.
            if (!checkBounds && ShowerDrainGroupProperties.IsWallMountedDrain(roomObject.SanitaryObject))
            {
                SideFaceConnector con = roomObject.Connector as SideFaceConnector;
                if (con != null)
                {
                    PlaneSurface wallSurface = con.Face.Surface as PlaneSurface;
                    if (wallSurface != null)
                    {
                        if (Connect(wallSurface, transformedObj3d, roomObject))
                            connectedSomething = true;
                    }
                }
            }
            else
            {
                foreach (PlaneSurface plainSurface in construction.AllSurfaces.OfType<PlaneSurface>())
                {
                    if (Connect(plainSurface, transformedObj3d, roomObject))
                        connectedSomething = true;
                }
            }

            return connectedSomething;
        }

        public static bool Connect(Wall wall, RoomObject roomObject, bool getOuterArea = true)
        {
			// Curved walls, whose Radius is a number rather than NaN, are skipped.
			if (!Double.IsNaN(wall.Radius))
				return false;

            // The back face is used when its room is the object's room, otherwise the front face.
            WallFace face = wall.BackFace?.Room == roomObject.Room ? wall.BackFace : wall.FrontFace;

			var wallFace = face?.Surface as PlaneSurface;
            if (wallFace == null)
                return false;

			var wallBbox = wall.GetBoundingBox();
			var roomObjectBbox = roomObject.GetBoundingBox();

			// Avoid only when big distance
			double connectorYOffset = roomObject.Connector == null ? 0 : roomObject.Connector.Location.Y;
			double tileThicknessMm = GetTileThickness(wallFace, roomObject);

			// Boxes that do not overlap still pass when the connector's Y offset is no larger than
			// the tile thickness. Example: an offset of 5 with 10 mm tiles continues, while an
			// offset of 30 with no tiles returns false.
			if (!wallBbox.Intersects(roomObjectBbox))
			{
                // include cases where object is 30 mm and overlaps plane
                if (connectorYOffset > tileThicknessMm)
                    return false;
			}

			// First disconnect all connected
			if (!Disconnect(wall, roomObject))
			{
				// Nothing was cut into this wall, so the other walls of the level are searched,
				// and the first one holding a cut of this object loses it. The object's Room must
				// be set for this search.
				foreach (Wall currWall in roomObject.Room.Level.Walls)
				{
					if (currWall == wall)
						continue;
					if (Disconnect(currWall, roomObject))
						break;
				}
			}

			Object3D transformedObj3d = roomObject.Object3D.Clone();

			// present position
			if (wall.Connector != null)
				wall.InvalidateLocation();

			Matrix4D matrix = wall.GlobalMatrix.Inverse * roomObject.GlobalMatrix;
			transformedObj3d.CompileTransform(matrix);

			bool connectedSomething = false;

			// Only the chosen face is cut, and getOuterArea is passed on as the outerArea flag.
			if (Connect(wallFace, transformedObj3d, roomObject, getOuterArea))
				connectedSomething = true;

			return connectedSomething;
		}

        #region Floor specific methods

        /// <summary>
        /// Four type IDs count as drains to cut; a missing sanitary object or type gives false.
        /// </summary>
        public static bool IsDrainObjectToBeCut(RoomObject roomObject)
        {
            if (roomObject?.SanitaryObject == null)
                return false;

            SanitaryObjectType sanitaryObjType = roomObject.SanitaryObject.GetObjectType();
            if (sanitaryObjType == null)
                return false;

            return (sanitaryObjType.ObjectTypeID == 504009
                || sanitaryObjType.ObjectTypeID == 504010
                || sanitaryObjType.ObjectTypeID == 504013
                || sanitaryObjType.ObjectTypeID == 504014);
        }

        public static bool IsShowerTrayToBeCut(RoomObject roomObject)
        {
            if (roomObject?.SanitaryObject == null)
                return false;

            SanitaryObjectType sanitaryObjType = roomObject.SanitaryObject.GetObjectType();
            if (sanitaryObjType == null)
                return false;

            // A single type ID marks a shower tray to cut.
            return (sanitaryObjType.ObjectTypeID == 505007);
        }

        public static bool IsShowerDrainObject(ISanitary sanitary)
        {
            if (sanitary == null)
                return false;

            return sanitary.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerDrain;
        }

        #endregion

        #region Clone override
        public override Region Clone()
        {
			// Copies of this region can be made only through DeepClone.
			throw new NotImplementedException("Can't clone " + this.GetType().Name);
        }
		#endregion

		#region Serialization
		protected RoomObjectConnectionRegion(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            // Read in addition to the base fields, under the name GetObjectData writes.
            m_roomObject = (RoomObject)info.GetValue("m_roomObject", typeof(RoomObject));
        }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            base.GetObjectData(info, context);
            info.AddValue("m_roomObject", m_roomObject);
        }
        #endregion

        #region DeepClone()
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoomObjectConnectionRegion(this, mapDict);
        }

        protected RoomObjectConnectionRegion(RoomObjectConnectionRegion srcObj,
            IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // The room object goes through DeepClone with the same map as the region's parent.
            m_roomObject = (RoomObject)srcObj.m_roomObject.DeepClone(mapDict);
        }
        #endregion
    }
}
