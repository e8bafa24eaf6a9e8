/*
 * Collects the room elements related to a construction face or to an element being moved. Room
 * objects and murals near a wall-like face are found by comparing mounting heights and the plan
 * distance from the element's corner points to the face line. Floor faces take every item of the
 * room, and other faces take only the elements connected to them. GetAllChildren and
 * GetHiddenObjects walk groups and connector links recursively to collect dependent elements.
 * Reversed copies of room lists and a nearest-connector lookup complete the helpers.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;

namespace Priteza.Framework.UI.Auxiliary
{
	public static class RoomShell
	{
		/// <summary>
		/// Returns a reversed copy; the room's own collection is not reordered.
		/// </summary>
		public static ICollection<RoomObject> GetReverseSortedRoomObjects(Room room)
		{
			List<RoomObject> result = new List<RoomObject>(room.RoomObjects);
			result.Reverse();

			return result;
		}

		public static ICollection<Mural> GetReverseSortedMurals(Room room)
		{
			List<Mural> result = new List<Mural>(room.Murals);
			result.Reverse();
			return result;
		}

		public static ConstructionFace GetNearestMuralFace(Mural mural, Point2D p)
		{
			FaceConnector connector = ConnectorUtil.GetNearestConnector(mural.GetFaceConnectors(), p) as FaceConnector;
			if(connector == null)
				return null;

			return connector.Face;
		}

		public static RoomElementCollection GetAllChildren(RoomElement element)
		{
			return GetAllChildren(element, element.Room);
		}

		/// <summary>
		/// Group members are added flat, then each connected element and, recursively, its
		/// children. Only directly connected children are checked for duplicates, so an element can
		/// appear more than once. The recursion uses each child's own Room, not the room argument.
		/// </summary>
		public static RoomElementCollection GetAllChildren(RoomElement element, Room room)
		{
			RoomElementCollection result = new RoomElementCollection();
			GroupObject group = element as GroupObject;
			if (group != null)
			{
				var children = group.GetElementsFlat();
				result.AddRange(children);
			}

			foreach (RoomElement child in ConnectorUtil.GetConnectedElements(element, room))
			{
				if (!result.Contains(child))
					result.Add(child);
				result.AddRange(GetAllChildren(child));
			}

			return result;
		}

		/// <summary>
		/// For a grouped element, every member of its group is collected with its children; an
		/// ungrouped element gets its own children plus itself.
		/// </summary>
		public static RoomElementCollection GetHiddenObjects(RoomElement currentTransformedObject)
		{
			RoomElementCollection result = new RoomElementCollection();
			if (currentTransformedObject == null)
				return result;

			if (currentTransformedObject.Group != null)
			{
				foreach (RoomElement child in currentTransformedObject.Group.Children)
				{
					if (!result.Contains(child))
						result.Add(child);
					result.AddRange(GetAllChildren(child));
				}
			}
			else
			{
				result = GetAllChildren(currentTransformedObject);
				if (!result.Contains(currentTransformedObject))
					result.Add(currentTransformedObject);
			}

			return result;
		}

		/// <summary>
		/// Returns the smallest perpendicular distance from the face's world-space line to five
		/// points of the element: its four footprint corners and the middle of its edge at y = 0.
		/// Non-line faces give double.MaxValue.
		/// </summary>
		public static double CalculateDistanceToFace(RoomElement element, ConstructionFace face, bool onlyFrontObjects = false)
		{
			if (!(face.Shape is Line2D))
				return double.MaxValue;

			AffineTransform matrix = face.Construction.GetMatrix2D();
			Line2D faceLine = (Line2D)face.Shape;
			faceLine = new Line2D(matrix.Transform(faceLine.GetP1()),
								   matrix.Transform(faceLine.GetP2()));

			Point2D p1 = faceLine.GetP1();
			Point2D p2 = faceLine.GetP2();

			AffineTransform elementMatrix = element.GetMatrix2D();
			
			double width = element.Width;
			double thickness = element.Thickness;
			Point2D[] points =
			{
				elementMatrix.Transform(Point2D.Zero),
				elementMatrix.Transform(new Point2D(width, 0)),
				elementMatrix.Transform(new Point2D(width, thickness)),
				elementMatrix.Transform(new Point2D(0, thickness)),
				elementMatrix.Transform(new Point2D(width / 2, 0))
			};

			if (onlyFrontObjects)
			{
				// With onlyFrontObjects, an element whose five points all lie on the negative side
				// of the negated segment normal, measured from the face midpoint, counts as behind
				// the face and gets MaxValue.
				Vector2D normal = -new Vector2D(p1, p2).Normal();
				Point2D m = Point2D.GetMiddlePoint(p1, p2);
				if (points.Count(point => normal * new Vector2D(m, point) < 0) == points.Length)
					return double.MaxValue;
			}

			double minDist = double.MaxValue;
			foreach (Point2D point in points)
			{
				// Points whose projection lies more than 0.1 from the face segment are skipped; if
				// every point is skipped, MaxValue is returned.
				Segment2D segment = new Segment2D(p1, p2);
				if (faceLine.PtSegDist(segment.Project(point)) > 0.1)
					continue;

				// The squared distance is rounded to 4 decimals before the square root, so 0.00001
				// becomes 0 and a nearly touching point reads as exactly 0.
				double dist = System.Math.Sqrt(System.Math.Round(faceLine.PtLineDistSq(point), 4));
				if (dist < minDist)
					minDist = dist;

			}

			return minDist;
		}

		public static RoomObjectCollection GetNearestRoomObjects(ConstructionFace face)
		{
			return GetNearestRoomObjects(face, false);
		}

		public static RoomObjectCollection GetNearestRoomObjects(ConstructionFace face, bool onlyConnectedToFace)
		{
			// A negative face ProjectionDistance falls back to the user setting, and a negative
			// setting falls back to 161.
			double distance = face.ProjectionDistance < 0 ? Get.PritezaSettings.CurrentUserSettings.RoomObjectsWallProjectionDistance : face.ProjectionDistance;
			if (distance < 0)
				distance = 161;

			return GetNearestRoomObjects(face, onlyConnectedToFace, distance);
		}

		public static RoomObjectCollection GetNearestRoomObjects(ConstructionFace face, bool onlyConnectedToFace, double distance)
		{
			RoomObjectCollection result = new RoomObjectCollection();
			// Faces of roof bevels and roof dormers never get room objects.
			if (face.Construction is RoofBevel || face.Construction is Datamodel.Architect.RoofDormers.RoofDormer)
				return result;

			Room room = face.Room ?? Get.CurRoom;

			if (face.Shape is Line2D)
			{
				// On line faces, an object that fails the test on the face itself is retried
				// against the faces of the main region's Slaves, skipping half apertures, and is
				// added at most once.
				bool hasAperture = face.Surface.MainRegion != null && face.Surface.MainRegion.Slaves.Count > 0;
				foreach (RoomObject obj in room.RoomObjects)
				{
					if (IsCorrectRoomObject(face, obj, onlyConnectedToFace, distance))
					{
						result.Add(obj);
						continue;
					}
					if (!hasAperture)
						continue;

					foreach (MainRegion slave in face.Surface.MainRegion.Slaves)
					{
						if (result.Contains(obj))
							break;
						if (slave.Surface.Construction is HalfAperture)
							continue;
						if (!IsCorrectRoomObject(slave.Surface.Face, obj, onlyConnectedToFace, distance))
							continue;
						result.Add(obj);
					}
				}
			}
			else if (face.Construction is RoomFloor)
			{
				// Floor faces take every room object of face.Room, not of the fallback room.
				foreach (RoomObject child in face.Room.RoomObjects)
				{
					result.Add(child);
				}
			}
			else
			{
				// Other faces take only room objects whose FaceConnector points at this exact
				// face.
				foreach (RoomElement child in ConnectorUtil.GetConnectedElements(face.Construction, face.Room))
				{
					FaceConnector connector = child.Connector as FaceConnector;
					if ((child is RoomObject) && (connector != null) && (connector.Face == face))
					{
						result.Add((RoomObject)child);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Decides whether object b belongs to face a. A sanitary mural in b's group matches at
		/// once. With onlyConnectedToFace, an object side-connected to another face must lie within
		/// distance in front of a. When a reaches at least as high as b's top, it must also face
		/// the same way. An object top-connected to a passes if it sits on it. In every other case
		/// both vertical gaps and the plan distance must be within distance.
		/// </summary>
		private static bool IsCorrectRoomObject(ConstructionFace a, RoomObject b, bool onlyConnectedToFace, double distance)
		{
			const double EPSILON = 0.1;

			if (!(a.Shape is Line2D))
				return false;

			if (a.Construction is SanitaryMural && b.Group != null && b.Group.Contains(a.Construction))
			{
				return true;
			}
			if (onlyConnectedToFace)
			{
				AbstractConnector connector = b.Connector;
				GroupConnector groupConnector = b.Connector as GroupConnector;
				if (b.Group != null && groupConnector != null)
				{
					// A grouped object with a GroupConnector uses its group parent's connector
					// instead of its own.
					connector = groupConnector.Parent.Connector;
				}

				SideFaceConnector sideFaceConnector = connector as SideFaceConnector;
				if (sideFaceConnector != null && sideFaceConnector.Face != a)
				{
					if (CalculateDistanceToFace(b, a, true) > distance)
						return false;

					if (a.Construction.GlobalMountingHeight + a.Construction.Height >= b.GlobalMountingHeight + b.Height)
					{
						var faceDirection = sideFaceConnector.Face.GlobalDirection;
						if (!faceDirection.Equals(a.GlobalDirection, EPSILON))
						{
							faceDirection = Vector2D.OrtX;
							// RotationZ is in degrees; 90 turns OrtX onto the Y axis, which must
							// then match the face direction within 0.1.
							if (!faceDirection.Rotate(b.GlobalConnector.RotationZ * System.Math.PI / 180).Equals(a.GlobalDirection, EPSILON))
								return false;
						}
					}
				}

				if (sideFaceConnector == null)
				{
					if (IsOnTopOfTheFace(a, b, distance))
						return true;
				}
			}

			if (a.Construction == null)
				return false;

			// With the construction mounted at 100 and the object spanning 0 to 50, the gap below
			// is 50 and fails only when it exceeds distance; the next check measures the gap above
			// the construction's top in the same way.
			double dist = a.Construction.GlobalMountingHeight - (b.GlobalMountingHeight + b.Height);
			if (dist > distance)
				return false;

			dist = b.GlobalMountingHeight - (a.Construction.GlobalMountingHeight + a.Construction.Height);
			if (dist > distance)
				return false;

			return CalculateDistanceToFace(b, a) <= distance;
		}

		private static bool IsOnTopOfTheFace(ConstructionFace a, RoomObject b, double distance)
		{
			TopFaceConnector topFaceConnector = b.Connector as TopFaceConnector;
			if (topFaceConnector == null || (topFaceConnector.Face != a))
				return false;

			// dif is the object's mounting height above the construction's top. It must be under
			// distance in magnitude and at most 1, and the object's ground-bounds centre must lie
			// inside the construction's ground bounds.
			double dif = b.GlobalMountingHeight - a.Construction.GlobalMountingHeight - a.Construction.Height;
			if (System.Math.Abs(dif) >= distance || dif > 1)
				return false;
			return a.Construction.GetShapeOnGround().GetBounds().Contains(b.GetShapeOnGround().GetBounds().Center);
		}

		public static MuralCollection GetNearestMurals(ConstructionFace face)
		{
			// A negative ProjectionDistance falls back to 210 for murals.
			double distance = face.ProjectionDistance < 0 ? 210 : face.ProjectionDistance;
			return GetNearestMurals(face, distance);
		}

		public static MuralCollection GetNearestMurals(ConstructionFace face, double distance)
		{
			MuralCollection result = new MuralCollection();
			if (face == null || face.Room == null)
				return result;

			if (face.Shape is Line2D)
			{
				foreach (Mural mural in face.Room.Murals)
				{
					// The mural that owns the face is skipped, and the others must lie in front of
					// the face within distance.
					if (mural == face.Construction)
						continue;
					if (CalculateDistanceToFace(mural, face, true) > distance)
						continue;

					result.Add(mural);
				}
			}
			else if (face.Construction is RoomFloor)
			{
				foreach (Mural child in face.Room.Murals)
				{
					result.Add(child);
				}
			}
			else if (face.Surface is PlaneSurface)
			{
				foreach (RoomElement child in ConnectorUtil.GetConnectedElements(face.Construction, face.Room))
				{
					FaceConnector connector = child.Connector as FaceConnector;
					if ((child is Mural) && (connector != null) && (connector.Face == face))
					{
						result.Add((Mural)child);
					}
				}
			}

			return result;
		}
	}
}
