/*
 * Abstract base for placement commands that bundles static helpers for cabinet-type IDM objects
 * and their room objects. Predicates classify an IDM object by its BaseType, equipment and carcase
 * shape string. Lookup helpers scan RoomObjects by reference identity; FindMatchingRoomObject
 * falls back from a group to the current room. MeasureWallDistance casts a ray along a cabinet's
 * width axis against mural and wall-face segments. Public static fields hold mutable settings
 * shared by every caller, and a nested command forces a room object's geometry to be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
	public abstract class CabinetPlacementBase : PlacementCommand
	{
		protected CabinetPlacementBase(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Null returns false. The four cabinet base types always qualify. An appliance qualifies
		/// only when it carries a front element top or bottom equipment.
		/// </summary>
		public static bool IsSupportedCabinet(IDMObject iDMObject)
		{
			if ((object)iDMObject == null)
			{
				return false;
			}
			if (iDMObject.BaseType == IDMTypeKeys.CABINET_BASE)
			{
				return true;
			}
			if (iDMObject.BaseType == IDMTypeKeys.CABINET_TOP)
			{
				return true;
			}
			if (iDMObject.BaseType == IDMTypeKeys.CABINET_TALL)
			{
				return true;
			}
			if (iDMObject.BaseType == IDMTypeKeys.CABINET_FRAME)
			{
				return true;
			}
			if (iDMObject.BaseType == IDMTypeKeys.APPLIANCE)
			{
				if (iDMObject.HasEquipment(IDMEquipmentTypes.FrontElementTop))
				{
					return true;
				}
				if (iDMObject.HasEquipment(IDMEquipmentTypes.FrontElementBottom))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Narrower than IsSupportedCabinet: tall and frame cabinets are excluded here, and
		/// appliance equipment is read through EquipmentTypes.Contains instead of HasEquipment.
		/// </summary>
		internal static bool HasSideFillerEquipment(IDMObject iDMObject)
		{
			if ((object)iDMObject == null)
			{
				return false;
			}
			IDMTypeKeys baseType = iDMObject.BaseType;
			if (baseType == IDMTypeKeys.CABINET_BASE || baseType == IDMTypeKeys.CABINET_TOP)
			{
				return true;
			}
			if (baseType == IDMTypeKeys.APPLIANCE)
			{
				if (iDMObject.EquipmentTypes.Contains(IDMEquipmentTypes.FrontElementTop))
				{
					return true;
				}
				if (iDMObject.EquipmentTypes.Contains(IDMEquipmentTypes.FrontElementBottom))
				{
					return true;
				}
			}
			return false;
		}

		internal static bool IsCornerOrPanelWithEquipment(IDMObject iDMObject)
		{
			if ((object)iDMObject == null)
			{
				return false;
			}
			IDMTypeKeys baseType = iDMObject.BaseType;
			if (baseType == IDMTypeKeys.CABINET_TALL || baseType == IDMTypeKeys.CABINET_FRAME)
			{
				return true;
			}
			// A hinge-limiter construction counts only when HasEquipmentsAny reports one of the
			// listed equipment types.
			if (baseType == IDMTypeKeys.CONSTRUCTION_HINGE_LIMITER && iDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
			{
				IDMEquipmentTypes.Tap,
				IDMEquipmentTypes.HingeLimiter
			}))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Compares CarcaseShapeNumber as exact strings, so any other spelling of a shape number
		/// does not match.
		/// </summary>
		internal static bool IsStandardCarcaseShape(IDMObject idoItem)
		{
			if ((object)idoItem == null)
			{
				return false;
			}
			if (idoItem.CarcaseShapeNumber == "27")
			{
				return true;
			}
			if (idoItem.CarcaseShapeNumber == "20")
			{
				return true;
			}
			if (idoItem.CarcaseShapeNumber == "18")
			{
				return true;
			}
			return false;
		}

		internal static bool IsRightHandedCarcaseShape(IDMObject idoItem)
		{
			if ((object)idoItem == null)
			{
				return false;
			}
			if (!IsStandardCarcaseShape(idoItem))
			{
				return false;
			}
			// Shape "18" passes the standard check but is never right-handed, so only "27" and
			// "20" with Right handing return true.
			if (idoItem.CarcaseShapeNumber == "18")
			{
				return false;
			}
			return idoItem.LeftRightHandingType == IDMLeftRightHandingTypes.Right;
		}

		/// <summary>
		/// Returns the first room object whose IDM data is a supported cabinet. When iDMObject is
		/// given, the IDM object must also be that same reference. Items with no sanitary object or
		/// no IDM data are skipped.
		/// </summary>
		public static RoomObject FindSanitaryRoomObject(GroupObject go, IDMObject iDMObject = null)
		{
			if ((object)go == null)
			{
				return null;
			}
			foreach (RoomObject item in go.RoomObjects)
			{
				IDMObjectData iDMObjectData = item.SanitaryObject?.GetIDMObjectData();
				if ((object)iDMObjectData != null && IsSupportedCabinet(iDMObjectData.IDMObject))
				{
					if ((object)iDMObject == null)
					{
						return item;
					}
					if ((object)iDMObject == iDMObjectData.IDMObject)
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first non-proxy worktop of the standard key class that has a sink
		/// installation type, or null.
		/// </summary>
		public static RoomObject FindInstallableRoomObject(GroupObject go)
		{
			if ((object)go == null)
			{
				return null;
			}
			foreach (RoomObject item in go.RoomObjects)
			{
				IDMObject iDMObject = item.SanitaryObject?.GetIDMObjectData()?.IDMObject;
				if ((object)iDMObject != null && iDMObject.BaseType == IDMTypeKeys.Worktop && !(iDMObject is IDMEquipmentProxy) && iDMObject.ContainsInstallationType(IDMInstallationInformationKey.Sink) && iDMObject.TypeKeyClass == IDMTypeKeyClass.Standard)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The base parameter defaults to -1 when absent. A positive "1_v" parameter is added, for
		/// example 600 + 20 = 620. Otherwise a positive "_v" parameter replaces a base below
		/// MinCabinetSize and is added to any other base. With nothing set, the else branch gives
		/// -1 + 0 = -1.
		/// </summary>
		public static double GetShapeDimension(IDMObject idoItem, string name)
		{
			double dimension = IDMCarcaseBasicShape.GetShapeParameter(idoItem, name, -1.0);
			double shapeParameter = IDMCarcaseBasicShape.GetShapeParameter(idoItem, name + "1_v", 0.0);
			if (shapeParameter > 0.0)
			{
				return dimension + shapeParameter;
			}
			shapeParameter = IDMCarcaseBasicShape.GetShapeParameter(idoItem, name + "_v", 0.0);
			if (shapeParameter > 0.0 && dimension < IDMCarcaseBasicShape.MinCabinetSize)
			{
				dimension = shapeParameter;
			}
			else
			{
				dimension += shapeParameter;
			}
			return dimension;
		}

		/// <summary>
		/// Returns the distance from one side of the cabinet to the nearest wall crossing in that
		/// direction, or double.MaxValue when no crossing is found.
		/// </summary>
		internal static double MeasureWallDistance(Room room, RoomObject roomObject, bool checkRight)
		{
			double cabinetExtent = GetCabinetExtent(roomObject.SanitaryObject.GetIDMObjectData().IDMObject);
			AffineTransform matrix2D = ((RoomElement)roomObject).GetMatrix2D();
			Point2D gloablPoint = ((RoomElement)roomObject).GlobalConnector.Location.ToPointXY();
			// The width axis runs from the global connector to the point at the cabinet extent on
			// local X.
			Point2D point2D = matrix2D.Transform(new Point2D(cabinetExtent, 0.0));
			Vector2D vector2D = new Vector2D(gloablPoint, point2D);
			vector2D.Normalize();
			// Both ends are moved one unit along the negated normal of the unit axis before the
			// ray is built.
			Vector2D backOffset = -vector2D.Normal();
			gloablPoint += backOffset;
			point2D += backOffset;
			double z = ((RoomElement)roomObject).GlobalConnector.Location.Z;
			double topZ = z + ((RoomElement)roomObject).Height;
			List<Segment2D> wallSegments = new List<Segment2D>();
			foreach (Mural mural in room.Murals)
			{
				// Murals whose connector lies above the cabinet's base Z are ignored. The others
				// contribute their segments cut between the cabinet's bottom and top heights.
				if (!(((RoomElement)mural).GlobalConnector.Location.Z > z))
				{
					foreach (Segment2D segment in DimensionsBuilder.GetSegments(mural, z, topZ, null))
					{
						Vector2D normalizedVector = ((StreightLine2D)segment).GetNormalizedVector();
						// A dot product within 0.01 of +1 or -1 means the segment is parallel to
						// the axis, and such segments are dropped.
						if (!(Math.Abs(vector2D * normalizedVector - 1.0) < 0.01) && !(Math.Abs(vector2D * normalizedVector + 1.0) < 0.01))
						{
							wallSegments.Add(segment);
						}
					}
				}
			}
			foreach (ConstructionFace wallFace in room.WallFaces)
			{
				Segment2D segment2D = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
				Vector2D normalizedVector2 = ((StreightLine2D)segment2D).GetNormalizedVector();
				if (!(Math.Abs(vector2D * normalizedVector2 - 1.0) < 0.01) && !(Math.Abs(vector2D * normalizedVector2 + 1.0) < 0.01))
				{
					wallSegments.Add(segment2D);
				}
			}
			List<Point2D> crossings = new List<Point2D>();
			// Checking right starts at the far end and goes forward; otherwise the ray starts at
			// the connector side and goes backward, with 5000 as the reach.
			Segment2D segment2D2 = (checkRight ? new Segment2D(point2D, 5000.0 * vector2D) : new Segment2D(gloablPoint, -5000.0 * vector2D));
			foreach (Segment2D item in wallSegments)
			{
				Point2D point = Point2D.NaN;
				if (segment2D2.CrossedWith(item, out point))
				{
					crossings.Add(point);
				}
			}
			// P1 is the ray's start, so the first entry after sorting is the closest crossing.
			Point2D p = ((StreightLine2D)segment2D2).P1;
			SortByDistance(crossings, p);
			if (crossings.Count > 0)
			{
				return p.Distance(crossings[0]);
			}
			return double.MaxValue;
		}

		/// <summary>
		/// Sorts in place by ascending distance from startPoint. An empty list is left alone.
		/// </summary>
		private static void SortByDistance(List<Point2D> points, Point2D startPoint)
		{
			if (points.Count != 0)
			{
				points.Sort((Point2D a, Point2D b) => startPoint.Distance(a).CompareTo(startPoint.Distance(b)));
			}
		}

		/// <summary>
		/// A shift below 0.1, which includes zero and negative values, is replaced by the virtual
		/// width. For example, shift 0 with virtual width 50 and carcase width 600 gives 650.
		/// </summary>
		private static double GetCabinetExtent(IDMObject iDMObject)
		{
			double shift = IDMGeometryBuilder.Instance.GetCabinetShift(iDMObject).X;
			if (shift < 0.1)
			{
				shift = IDMGeometryBuilder.Instance.GetVirtualWidth(iDMObject);
			}
			return shift + iDMObject.GetCarcaseWidth();
		}

		/// <summary>
		/// Only parentless objects qualify, and only tall, top and frame cabinets; base cabinets
		/// return false.
		/// </summary>
		protected bool IsRootCabinetType(IDMObject idmObject)
		{
			if ((object)idmObject.Parent != null)
			{
				return false;
			}
			IDMTypeKeys baseType = idmObject.BaseType;
			if (baseType == IDMTypeKeys.CABINET_TALL)
			{
				return true;
			}
			if (baseType == IDMTypeKeys.CABINET_TOP)
			{
				return true;
			}
			if (baseType == IDMTypeKeys.CABINET_FRAME)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Searches direct children only and returns the first ceiling filler whose LocationType
		/// matches.
		/// </summary>
		protected static IDMCeilingFiller FindCeilingFiller(IDMObject it, IDMCeilingFiller.CeilingFillerSideTypes lt)
		{
			if ((object)it == null)
			{
				return null;
			}
			foreach (IDMObject child in it.Children)
			{
				IDMCeilingFiller iDMCeilingFiller = child as IDMCeilingFiller;
				if ((object)iDMCeilingFiller != null && iDMCeilingFiller.LocationType == lt)
				{
					return iDMCeilingFiller;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches by reference identity against each room object's IDM object.
		/// </summary>
		public static RoomObject FindRoomObjectForIdm(Room r, IDMObject iDMObject)
		{
			if ((object)iDMObject == null || (object)r == null)
			{
				return null;
			}
			foreach (RoomObject roomObject in r.RoomObjects)
			{
				if (roomObject.SanitaryObject?.GetIDMObjectData() != null && (object)roomObject.SanitaryObject?.GetIDMObjectData().IDMObject == iDMObject)
				{
					return roomObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Each item is tested for identity first. Worktops with the same order number also match:
		/// if either one is not an IDMWorktopObject, the order number alone decides; otherwise
		/// their WorktopType must be equal. Because items are checked in order, an earlier worktop
		/// match wins over a later identity match.
		/// </summary>
		public static RoomObject FindMatchingRoomObject(GroupObject go, IDMObject iDMObject)
		{
			if ((object)iDMObject == null)
			{
				return null;
			}
			if ((object)go != null)
			{
				foreach (RoomObject item in go.RoomObjects)
				{
					IDMObjectData iDMObjectData = item.SanitaryObject?.GetIDMObjectData();
					if ((object)iDMObjectData != null)
					{
						if ((object)iDMObjectData.IDMObject == iDMObject)
						{
							return item;
						}
						if (iDMObjectData.IDMObject.OrderNumber == iDMObject.OrderNumber && iDMObject.BaseType == IDMTypeKeys.Worktop && iDMObjectData.IDMObject.BaseType == IDMTypeKeys.Worktop)
						{
							IDMWorktopObject iDMWorktopObject = iDMObject as IDMWorktopObject;
							IDMWorktopObject iDMWorktopObject2 = iDMObjectData.IDMObject as IDMWorktopObject;
							if ((object)iDMWorktopObject == null || (object)iDMWorktopObject2 == null)
							{
								return item;
							}
							if (iDMWorktopObject.WorktopType == iDMWorktopObject2.WorktopType)
							{
								return item;
							}
						}
					}
				}
			}
			// Reached when go is null or nothing in it matched; the search then covers the current
			// room.
			return FindRoomObjectForIdm(Get.CurRoom, iDMObject);
		}

		/// <summary>
		/// Shape "18" always yields 0. Shapes "16" and "2" yield 0 when the requested side differs
		/// from the handing given by IsRightShape. Every other case returns d unchanged.
		/// </summary>
		protected static double AdjustForShapeSide(IDMObject ea, bool rightCalc, double d)
		{
			if (ea.CarcaseShapeNumber == "18")
			{
				return 0.0;
			}
			if (ea.CarcaseShapeNumber == "16" || ea.CarcaseShapeNumber == "2")
			{
				bool flag = IDMCarcaseBasicShape.IsRightShape(ea.CONSTRUCTION_ID);
				if (rightCalc && !flag)
				{
					return 0.0;
				}
				if (!rightCalc && flag)
				{
					return 0.0;
				}
			}
			return d;
		}

		/// <summary>
		/// Static mutable fields, so one change affects every command in the process.
		/// </summary>
		public static bool UseMirroredLayout = false;

		public static bool AllowOverlap = false;

		public static double ClearanceMargin = 50.0;

		/// <summary>
		/// Holds both front element types, top and bottom.
		/// </summary>
		public static List<IDMEquipmentTypes> FrontElementEquipmentBottom { get; } = new List<IDMEquipmentTypes>
		{
			IDMEquipmentTypes.FrontElementTop,
			IDMEquipmentTypes.FrontElementBottom
		};

		/// <summary>
		/// Null returns false, and an object with no ground shape counts as clear. Otherwise it is
		/// not clear when another tall cabinet in the same room is mounted at or above this
		/// object's top, with a one-unit tolerance, and that cabinet's probe point lies inside this
		/// object's ground bounds.
		/// </summary>
		internal static bool HasClearGroundSpace(RoomObject ro)
		{
			if ((object)ro == null)
			{
				return false;
			}
			double topHeight = ((RoomElement)ro).GlobalMountingHeight + ((RoomElement)ro).Height;
			Rectangle2D rectangle2D = ((RoomElement)ro).GetShapeOnGround()?.GetBounds();
			if (rectangle2D == null)
			{
				return true;
			}
			foreach (RoomObject item in ((RoomElement)ro).Room.RoomObjects)
			{
				if ((object)item != ro)
				{
					IDMObjectData iDMObjectData = item.SanitaryObject?.GetIDMObjectData();
					// The probe point is at half the other cabinet's width and 100 on its local Y,
					// mapped to global coordinates.
					if ((object)iDMObjectData != null && iDMObjectData.IDMObject.BaseType == IDMTypeKeys.CABINET_TALL && ((RoomElement)item).GlobalMountingHeight >= topHeight - 1.0 && ((RectangularShape)rectangle2D).Contains(((RoomElement)item).GetMatrix2D().Transform(new Point2D(((RoomElement)item).Width / 2.0, 100.0))))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A command that forces one room object's geometry and painting to be refreshed.
		/// </summary>
		internal class InvalidateObjectCommand : PlacementCommand
		{
			private RoomObject roomObject;

			public InvalidateObjectCommand(RoomObject ro)
				: base(FrameworkStrings.CUTOUT)
			{
				roomObject = ro;
			}

			protected override Command DoCommand()
			{
				// Drops the 3D object and the cached sanitary geometry, then flags the object for
				// repainting so the change manager redraws it.
				roomObject.InvalidateObject3D();
				roomObject.SanitaryObject?.ClearCachedGeometry();
				ChangeManager.Invalidate(roomObject, ChangeAspect.Painting);
				// Returns a new command for the same object, so running the returned command
				// repeats the same invalidation.
				return new InvalidateObjectCommand(roomObject);
			}
		}
	}
}
