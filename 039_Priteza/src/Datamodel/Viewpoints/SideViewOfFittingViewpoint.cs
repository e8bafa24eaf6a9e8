using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Automatic side view of a fitting (shower fitting, flush plate) in front of the object it
	/// belongs to, set up like the view of the bath fitting: the eye level with the middle of the
	/// fitting, aimed just in front of its back.
	/// </summary>
	[Serializable]
	public abstract class SideViewOfFittingViewpoint : AutoViewpointEx
	{
		protected SideViewOfFittingViewpoint(string name)
			: base(name)
		{ }

		/// <summary>
		/// The object the fitting belongs to; it gives the direction of the view (may be null).
		/// </summary>
		protected abstract RoomObject GetMainObject(Room room);

		/// <summary>
		/// Subcategory of the fitting shown.
		/// </summary>
		protected abstract SanitarySubCategoryTypes FittingSubcategory { get; }

		protected RoomObject GetFitting(Room room) {
			if (room == null) {
				return null;
			}
			return (from RoomObject ro in room.RoomObjects
					where ExistSanitaryObject(ro) && ro.SanitaryObject.GetObjectSubcategory() == FittingSubcategory
					select ro).FirstOrDefault();
		}

		public override bool IsEnabled(Room room) {
			return GetFitting(room) != null;
		}

		public override bool ForbidHideWalls {
			get { return true; }
		}

		public override void Recreate(Room room) {
			RoomObject fitting = GetFitting(room);
			if (fitting == null) {
				return;
			}
			RoomObject mainObject = GetMainObject(room);

			double viewHeight = fitting.GlobalMountingHeight + fitting.Height / 2d;
			double maxDist = 1500;
			double closestSurveyHalfMinDist = 800;

			Point2D fittingOutsideCenter = fitting.GetMatrix2D().Transform(new Point2D(fitting.Width / 2d, Math.Min(fitting.Thickness / 3d, 30)));
			AffineTransform matrix = mainObject != null ? mainObject.GetMatrix2D() : fitting.GetMatrix2D();
			(Point2D bestPoint, Point2D oppositePoint) = GetArmatureFocus(matrix, fitting, fittingOutsideCenter, viewHeight, room, maxDist, closestSurveyHalfMinDist);

			Vector2D ortX = matrix.Transform(global::Priteza.Geom2D.Vector2D.OrtX);
			ortX.Normalize();
			double x = ortX * new Vector2D(fittingOutsideCenter, bestPoint);
			int xSign = x > 0 ? 1 : -1;
			Vector2D ortY = matrix.Transform(global::Priteza.Geom2D.Vector2D.OrtY);
			ortY.Normalize();
			Vector2D premove = x < 0 ? ortX : (x > 0 ? -ortX : -ortY);
			premove = premove.Rotate(xSign * AngleOfView / 2.0 * (2.0 - Math.Abs(x) / maxDist));
			Location = new Point3D(bestPoint.X, bestPoint.Y, viewHeight);
			Offset = 0;
			Vector2D normal = premove.Normal();
			normal.Normalize();
			Pan = normal.GetAngle(-global::Priteza.Geom2D.Vector2D.OrtX);
			double viewDist = Math.Max(bestPoint.Distance(fittingOutsideCenter), 100);
			Offset = GetSideViewOffset(viewHeight, viewHeight, viewDist);
		}

		protected SideViewOfFittingViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	/// <summary>
	/// Automatic side view of the fitting of the main shower.
	/// </summary>
	[Serializable]
	public class SideViewOfShowerArmatureViewpoint : SideViewOfFittingViewpoint
	{
		/// <summary>
		/// Never assigned here; it must be set before construction.
		/// </summary>
		public static string DEFAULT_NAME;

		public SideViewOfShowerArmatureViewpoint()
			: base(DEFAULT_NAME)
		{ }

		protected override RoomObject GetMainObject(Room room) {
			return GetMainShower(room, true);
		}

		protected override SanitarySubCategoryTypes FittingSubcategory {
			get { return SanitarySubCategoryTypes.ArmatureShower; }
		}

		protected SideViewOfShowerArmatureViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	/// <summary>
	/// Automatic side view of the flush plate of the main toilet.
	/// </summary>
	[Serializable]
	public class SideViewOfFlushViewpoint : SideViewOfFittingViewpoint
	{
		/// <summary>
		/// Never assigned here; it must be set before construction.
		/// </summary>
		public static string DEFAULT_NAME;

		public SideViewOfFlushViewpoint()
			: base(DEFAULT_NAME)
		{ }

		protected override RoomObject GetMainObject(Room room) {
			return GetMainToilet(room);
		}

		protected override SanitarySubCategoryTypes FittingSubcategory {
			get { return SanitarySubCategoryTypes.Flush; }
		}

		protected SideViewOfFlushViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
