/*
 * Automatic viewpoint aimed at the armature of the room's main bath. GetArmature finds it: first
 * an object plugged into the bath through a socket connector, else an armature-type object
 * standing high enough over the bath's footprint, and with no bath the first bath armature in the
 * room. Recreate marks elements near the armature and bath to be skipped and places the camera at
 * the focus point from GetArmatureFocus. It then sets pan and offset, and when a second focus
 * point exists it builds an opposite viewpoint looking back at the armature. IsEnabled is true
 * only when an armature is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	[Serializable]
	public class SideViewOfBathArmatureViewpoint : AutoViewpointEx
	{
		#region Constants

		/// <summary>
		/// Has no initializer here; the parameterless constructor passes whatever value it holds at
		/// the moment the viewpoint is created.
		/// </summary>
		public static string DEFAULT_NAME;

		#endregion Constants

		#region Constructors

		public SideViewOfBathArmatureViewpoint()
			: base(DEFAULT_NAME)
		{ }

		#endregion Constructors

		#region Public methods

		public override bool IsEnabled(Room room) {
			return GetArmature(room) != null;
		}

		#endregion Public methods
		
		#region Properties

		public override bool ForbidHideWalls {
			get { return true; }
		}

		#endregion Properties

		#region Private methods

		static RoomObject GetArmature(Room room) {
			return GetArmature(GetMainBath(room), room);
		}

		/// <summary>
		/// A null room gives null before any search. With no bath, the first room object in
		/// RoomObjects order whose subcategory is ArmatureBath is returned. With a bath, a
		/// socket-connected element wins over any geometric match.
		/// </summary>
		static RoomObject GetArmature(RoomObject bath, Room room) {
			if (room == null) {
				return null;
			}

			if (bath == null) {
				return (from RoomObject ro in room.RoomObjects
						where (ExistSanitaryObject(ro) && ro.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ArmatureBath)
						select ro).FirstOrDefault();
			}

			foreach (RoomElement re in ConnectorUtil.GetConnectedElements(bath)) {
				if (re is RoomObject && re.Connector is SocketConnector) {
					return re as RoomObject;
				}
			}

			// Objects qualify only if their top lies above half of the bath's top Z. For example,
			// a bath at Z 0 with height 600 gives maxZ 600, so an object's top must exceed 300.
			double maxZ = bath.GlobalConnector.Location.Z + bath.Height;
			foreach (RoomObject ro in room.RoomObjects) {
				if (!ExistSanitaryObject(ro)) {
					continue;
				}
				Area roundBath = bath.GetShapeOnGround();
				SanitarySubCategoryTypes sc = ro.SanitaryObject.GetObjectSubcategory();
				if (sc != SanitarySubCategoryTypes.ArmatureBath && sc != SanitarySubCategoryTypes.UnknownArmature
						&& sc != SanitarySubCategoryTypes.ArmatureWashBasin && sc != SanitarySubCategoryTypes.ArmatureShower) {
					continue;
				}
				// The test point is the object's local (Width/2, Thickness) in room coordinates.
				// It must fall within tolerance 50 of the bath footprint.
				Point2D elementPosition = ro.GetMatrix2D().Transform(new Point2D(ro.Width / 2, ro.Thickness));
				if (ro.GlobalConnector.Location.Z + ro.Height > maxZ / 2.0 && roundBath.ApproximateContains(elementPosition, 50)) {
					return ro;
				}
			}
			return null;
		}

		/// <summary>
		/// Collects elements whose bounding box touches the armature's or the bath's box and whose
		/// footprint nearly contains one of the box centers. Without a main object, the armature's
		/// box stands in for the bath's.
		/// </summary>
		static List<RoomElement> GetSkippedObjects(RoomObject armature, RoomObject mainObject) {
			List<RoomElement> skippedObjects = new List<RoomElement>();
			Rectangle2D rect = armature.GetShapeOnGround().GetBounds();
			Area mainBathArea = mainObject != null ? mainObject.GetShapeOnGround() : null;
			Rectangle2D bathRect = mainBathArea != null ? mainBathArea.GetBounds() : rect;

			foreach (RoomElement re in GetRoomElements(armature.Room)) {
				Area area = re.GetShapeOnGround();
				Rectangle2D elementRect = area.GetBounds();
				if (elementRect.Intersects(rect) || elementRect.Intersects(bathRect)) {
					// The armature center uses the larger half-size as tolerance and the bath
					// center uses the smaller, for example 100 for a 200 by 100 armature box and
					// 375 for a 1700 by 750 bath box.
					if (area.ApproximateContains(rect.Center, Math.Max(rect.Width / 2.0, rect.Height / 2.0))) {
						skippedObjects.Add(re);
						continue;
					} else if (area.ApproximateContains(bathRect.Center, Math.Min(bathRect.Width / 2.0, bathRect.Height / 2.0))) {
						skippedObjects.Add(re);
						continue;
					}
				}
			}
			return skippedObjects;
		}
		
		#endregion Private methods
		
		#region Overrides

		/// <summary>
		/// Returns without changing any setting when no armature is found, so the previous pose
		/// stays.
		/// </summary>
		public override void Recreate(Room room) {
			RoomObject mainBath = GetMainBath(room);
			RoomObject armature = GetArmature(mainBath, room);
			if (armature == null) {
				return;
			}
			SkippedRoomElements = GetSkippedObjects(armature, mainBath);

			// Eye height is the armature's middle, for example mounting height 800 and height 200
			// give 900.
			double viewHeight = armature.GlobalMountingHeight + armature.Height / 2d;
			// Both distances go to GetArmatureFocus; maxDist also scales the pan rotation below.
			double maxDist = 1500;
			double closestSurveyHalfMinDist = 800;

			// Point just in front of the armature: local y is a third of its thickness, capped at
			// 30, so thickness 60 gives 20 and thickness 150 gives 30.
			Point2D armOutsideCenter = armature.GetMatrix2D().Transform(new Point2D(armature.Width / 2d, Math.Min(armature.Thickness / 3d, 30)));
			// Axes come from the bath when there is one, otherwise from the armature.
			AffineTransform matrix = mainBath != null ? mainBath.GetMatrix2D() : armature.GetMatrix2D();
			(Point2D bestPoint, Point2D oppositePoint) = GetArmatureFocus(matrix, armature, armOutsideCenter, viewHeight, room, maxDist, closestSurveyHalfMinDist);

			// center views on the bath
			Vector2D ortX = matrix.Transform(global::Priteza.Geom2D.Vector2D.OrtX);
			ortX.Normalize();
			Vector2D ortY = matrix.Transform(global::Priteza.Geom2D.Vector2D.OrtY);
			ortY.Normalize();
			// The sign of x picks the base direction, which is ortX for negative x, -ortX for
			// positive x and -ortY for zero. Its size relative to maxDist scales the rotation. For
			// x = 750, the rotation is AngleOfView/2 * 1.5; for x = 0, xSign is -1 and the
			// rotation is -AngleOfView.
			double x = ortX * new Vector2D(armOutsideCenter, bestPoint);
			int xSign = x > 0 ? 1 : -1;
			Vector2D premove = x < 0 ? ortX : (x > 0 ? -ortX : -ortY);
			premove = premove.Rotate(xSign * AngleOfView / 2.0 * (2.0 - Math.Abs(x) / maxDist));
			Location = new Point3D(bestPoint.X, bestPoint.Y, viewHeight);
			Offset = 0;
			Vector2D normal = premove.Normal();	// left side
			normal.Normalize();
			Pan = normal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX);
			// The distance is floored at 100, so a focus point lying on the armature point still
			// gives GetSideViewOffset a usable value; 40 becomes 100.
			double viewDist = Math.Max(bestPoint.Distance(armOutsideCenter), 100);
			// Both height arguments equal the armature's middle height here.
			Offset = GetSideViewOffset(viewHeight, armature.GlobalMountingHeight + armature.Height / 2d, viewDist);

			// HasTarget and OppositeViewpoint are set only when a second focus point exists;
			// otherwise they keep their earlier values.
			if (!oppositePoint.IsNaN()) {
				HasTarget = true;
				TargetLocation = new Point3D(armOutsideCenter, viewHeight);
				TargetDirection = new Vector3D(ortY, 0);
				Vector2D armOppositePremove = new Vector2D(oppositePoint, armOutsideCenter);
				Vector2D armOppositeNormal = armOppositePremove.Normal();	// left side
				armOppositeNormal.Normalize();
				// The opposite view shares the angle, offset and target of this one; its pan comes
				// from the normal of the vector from the opposite point to the armature.
				OppositeViewpoint = new Viewpoint(Description + "_OPPOSITE") {
					AngleOfView = AngleOfView,
					Location = new Point3D(oppositePoint.X, oppositePoint.Y, viewHeight),
					Pan = armOppositeNormal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX),
					Offset = Offset,
					TargetDirection = TargetDirection,
					TargetLocation = TargetLocation
				};
			}
		}
		
		#endregion Overrides

		#region Serialization

		/// <summary>
		/// Adds no fields, so all state is restored by the base.
		/// </summary>
		protected SideViewOfBathArmatureViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		#endregion Serialization
	}
}
