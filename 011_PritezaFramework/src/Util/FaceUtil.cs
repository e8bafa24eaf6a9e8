/*
 * Collects the room objects, group objects and murals attached to a construction face, and derives
 * vertical center lines of sanitary fixtures (bidets, WCs, washbasins and urinals) inside a
 * region's area. A wall face is matched together with the constructions of its slave surfaces,
 * which come from a master main region, so objects on linked walls count as well. For a floor
 * region the lines come from every sanitary object in the current room, each rotated by its global
 * angle. For any other region they come only from objects connected to the wall face and its
 * slaves, projected onto the surface and kept upright.
 */
using System;
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;

namespace Priteza.Framework.Util
{
    public static class FaceUtil
    {
        /// <summary>
        /// Throws when the face has no construction. For a floor, every room object of the current
        /// room is returned whatever its visibility, and group objects and murals are not added.
        /// For other constructions, only visible items whose connector parent is the face's
        /// construction or a slave surface's construction are kept.
        /// </summary>
        public static ConnectedObjectCollection GetConnectedObjects(ConstructionFace face)
        {
            RoomElement parent = face.Construction;

            if (parent == null)
            {
                throw new System.ArgumentNullException("parentElement");
            }

			List<RoomElement> parentWallConstructions = GetConstructions(face.Surface);

            ConnectedObjectCollection connectedObjects = new ConnectedObjectCollection();

			// Without a current room an empty collection is returned, not null.
			Datamodel.Architect.Room curRoom = Get.CurRoom;
			if (curRoom == null)
			{
				return connectedObjects;
			}

			if (parent is RoomFloor)
			{
				foreach (RoomObject roomObject in curRoom.RoomObjects)
				{
					connectedObjects.Add(new ConnectedObject(parent, roomObject));
				}
				return connectedObjects;
			}

			foreach (RoomObject roomObject in curRoom.RoomObjects)
			{
				if (roomObject.Visible && parentWallConstructions.Contains(roomObject.Connector.Parent))
				{
                    connectedObjects.Add(new ConnectedObject(parent, roomObject));
                }
            }
			foreach(GroupObject groupObject in curRoom.GroupObjects)
			{
				if(groupObject.Visible && parentWallConstructions.Contains(groupObject.Connector.Parent))
				{
					connectedObjects.Add(new ConnectedObject(parent, groupObject));
				}
			}
			foreach (Mural mural in curRoom.Murals)
			{
				// The is-test gives false for a null connector, so the separate null test is what
				// keeps a mural without a connector away from Connector.Parent; ceiling murals
				// never count for a wall.
				if(mural.Visible && !(mural.Connector is CeilingConnector) && mural.Connector != null && parentWallConstructions.Contains(mural.Connector.Parent))
				{
					connectedObjects.Add(new ConnectedObject(parent, mural));
				}
			}
            
			return connectedObjects;
        }

		/// <summary>
		/// The surface's own construction comes first, then one entry per slave surface; a
		/// non-master surface contributes only itself.
		/// </summary>
		private static List<RoomElement> GetConstructions(Surface surface)
		{
			List<RoomElement> parentWallConstructions = new List<RoomElement>();
			parentWallConstructions.Add((RoomElement)surface.Construction);
			foreach (Surface slaveSurface in GetSlaveSurfaces(surface))
			{
				parentWallConstructions.Add((RoomElement)slaveSurface.Construction);
			}
			return parentWallConstructions;
		}

		private static List<Surface> GetSlaveSurfaces(Surface surface)
		{
			List<Surface> slaveSurfaces = new List<Surface>();
			// Only a master main region lists slaves; any other region yields an empty list.
			if(surface.MainRegion.IsMaster)
			{
				foreach(MainRegion slave in surface.MainRegion.Slaves)
				{
					slaveSurfaces.Add(slave.Surface);
				}
			}
			return slaveSurfaces;
		}

		private static ConnectedObjectCollection GetConnectedObjectsConnectedToWall(ConstructionFace face)
		{
			// Each face's candidates are narrowed with GetObjectsConnectedToFace, and every slave
			// face is queried the same way so its objects join the master's result.
			ConnectedObjectCollection connectedObjects = GetConnectedObjects(face).GetObjectsConnectedToFace(face);
			foreach(Surface slaveSurface in GetSlaveSurfaces(face.Surface))
			{
				connectedObjects.AddRange(GetConnectedObjects(slaveSurface.Face).GetObjectsConnectedToFace(slaveSurface.Face));
			}
			return connectedObjects;
		}

		/// <summary>
		/// A floor region uses all sanitary objects of the room, while any other region uses only
		/// those connected to the wall face and its slaves.
		/// </summary>
		public static List<Line2D> GetSanitaryCenterLines(Region region, Rectangle2D area, AffineTransform rivMatrix)
		{
			if (region.Surface.Construction is RoomFloor)
			{
				return GetSanitaryCentersLinesFromVisibleSanitaryObjects(region, area);
			}
			else
			{
				return GetSanitaryCentersLinesFromFace(region, area, rivMatrix);
			}
		}

		private static List<Line2D> GetSanitaryCentersLinesFromFace(Region region, Rectangle2D area, AffineTransform rivMatrix)
		{
			List<Line2D> result = new List<Line2D>();
			ConnectedObjectCollection connectedObjects = GetConnectedObjectsConnectedToWall(region.Surface.Face);
			foreach (ConnectedObject connObject in connectedObjects)
			{
				RoomObject roomObject = connObject.Element as RoomObject;
				if (roomObject != null)
				{
					ISanitary sanitary = roomObject.SanitaryObject;
					if (sanitary != null && (SanitaryObjectTypeManager.Instance.IsBidet(sanitary) || SanitaryObjectTypeManager.Instance.IsWC(sanitary)
						|| SanitaryObjectTypeManager.Instance.IsWashbasin(sanitary) || SanitaryObjectTypeManager.Instance.IsUrinal(sanitary)))
					{
						//2d point from global user position of element
						Point2D pos2D = roomObject.GetUserLocationPoint(roomObject.UserLocationType);
						Point3D pos3D = new Point3D(pos2D.X, pos2D.Y, 0);
						Point3D pos3DInGlobalSpace = roomObject.GlobalMatrix.Transform(pos3D);
						//we need it in local settings coordinate system
						Point2D projectToWallcoord = region.Surface.Project(pos3DInGlobalSpace);
                        // After projection the point is raised by the object's height, and
                        // rivMatrix is then applied when given; a null matrix leaves the wall
                        // coordinates as they are.
                        projectToWallcoord.Y += roomObject.Height;
                        if(rivMatrix != null)
                        {
                            projectToWallcoord = rivMatrix.Transform(projectToWallcoord);
                        }
						// The line runs along the Y axis through that point and is clipped to
						// area; a NaN result is left out.
						Line2D centerLine = new Line2D(projectToWallcoord, Vector2D.OrtY);
						centerLine = ShapeTools.ExtendLineToFitRectangle(centerLine, area);
						if (!centerLine.IsNaN())
						{
							result.Add(centerLine);
						}
					}
				}
			}
			return result;
		}

		private static List<Line2D> GetSanitaryCentersLinesFromVisibleSanitaryObjects(Region region, Rectangle2D area)
		{
			List<Line2D> result = new List<Line2D>();

			// Unlike the wall path, there is no visibility or connection test here: every room
			// object of one of the four sanitary types yields a line.
			foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
			{
				ISanitary sanitary = roomObject.SanitaryObject;
				if (sanitary != null)
				{
					if (SanitaryObjectTypeManager.Instance.IsBidet(sanitary) || SanitaryObjectTypeManager.Instance.IsWC(sanitary)
						|| SanitaryObjectTypeManager.Instance.IsWashbasin(sanitary) || SanitaryObjectTypeManager.Instance.IsUrinal(sanitary))
					{
						//angle of the rotation of the plane orthogonal to the ortY plane
						double angle = (Math.PI / 180) * roomObject.CalculateGlobalAngle(roomObject.GlobalConnector);

						//2d point from global user position of element
						Point2D pos2D = roomObject.GetUserLocationPoint(roomObject.UserLocationType);
						Point3D pos3D = new Point3D(pos2D.X, pos2D.Y, 0);
						Point3D pos3DInGlobalSpace = roomObject.GlobalMatrix.Transform(pos3D);
						//we need it in local settings coordinates
						Point2D projectToWallcoord = region.Surface.Project(pos3DInGlobalSpace);

						// The angle from CalculateGlobalAngle is treated as degrees and turned
						// into radians before Rotate, e.g. 90 becomes about 1.5708.
						Line2D centerLine = new Line2D(projectToWallcoord, Vector2D.OrtY.Rotate(angle));
						centerLine = ShapeTools.ExtendLineToFitRectangle(centerLine, area);
						if (!centerLine.IsNaN())
						{
							result.Add(centerLine);
						}
					}
				}
			}
			return result;
		}
	}
}
