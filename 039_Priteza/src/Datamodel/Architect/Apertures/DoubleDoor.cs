/*
 * Models a two-leaf door: a frame carrying a platband, a sight window and a sill, plus two leaves
 * that split the frame's inner box around a fixed gap, each with an inner and an outer handle.
 * UpdateElements depends on the order InitializeElements stores things: the frame at index 0, then
 * the left leaf, then the right leaf. It re-fits all three to the current shape and center plane.
 * GetTransformableParts wraps the two transformable leaves as rotatable geometry pivoting at the
 * Hinges connection points, with mirrored angle limits so the leaves swing in opposite senses.
 * GetOpeningContourPoints turns hinge positions, leaf widths and current angles into a 2D swing
 * contour per leaf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
	[Serializable]
	public sealed class DoubleDoor : DoorAperture, IDoor
	{
		/// <summary>
		/// Gap between the two leaves, in the same units as the bounding box; each leaf box gives
		/// up half of it.
		/// </summary>
		private const double m_leafsGap = 1.5;

		public DoubleDoor(double width, double height, OpeningDirections openingDirection)
			: base(width, height, openingDirection)
		{
		}

		#region DataBlockElement Members
		public override OpeningType OpeningType => OpeningType.Door;
		public override ApertureTypes Type => ApertureTypes.DoubleDoor;
		#endregion

		#region StandardAperture Members
		/// <summary>
		/// Elements is cleared before the plane check, so a false return leaves the list empty.
		/// </summary>
		protected override bool InitializeElements()
		{
			Elements.Clear();
			Rectangle2D bbox = Shape.GetBounds();
			Plane plane = GetCenterPlane();
			if (plane == null) return false;
			DoorFrame frame = InitializeDoorFrame(bbox, plane);
			IEnumerable<Doorleaf> leafs = InitializeDoorleafs(frame);
			Elements.Add(frame);
			Elements.AddRange(leafs);
			return true;
		}

		public override void UpdateElements()
		{
			// Does nothing before InitializeElements has filled the list; the casts below rely on
			// the frame, left leaf, right leaf order.
			if (Elements.Count == 0) return;
			if (BasePlane == null) return;
			var frame = (DoorFrame)Elements[0];
			frame.SetBasePlane(GetCenterPlane());
			frame.SetBoundingBox(Shape.GetBounds());
			Rectangle2D innerBBox = frame.GetInnerBoundingBox();
			// Index 1 holds the leaf built from the left box, added first by InitializeDoorleafs,
			// so it is refitted to the left box again.
			var doorLeaf2 = (Doorleaf)Elements[1];
			var doorLeaf1 = (Doorleaf)Elements[2];
			doorLeaf2.SetBasePlane(frame.GetMiddlePlane());
			doorLeaf2.SetBoundingBox(GetLeftBBox(innerBBox));
			doorLeaf1.SetBasePlane(frame.GetMiddlePlane());
			doorLeaf1.SetBoundingBox(GetRightBBox(innerBBox));
		}

		private DoorFrame InitializeDoorFrame(Rectangle2D bbox, Plane plane)
		{
			var frame = new DoorFrame(this, null, bbox, plane);
			var platband = new Platband(this, frame, 40, 10, 15);
			frame.AddChildElement(platband);
			var split = new SightWindow(this, frame, true);
			frame.AddChildElement(split);
			var doorSill = new DoorSill(this, frame);
			frame.AddChildElement(doorSill);
			return frame;
		}

		private IEnumerable<Doorleaf> InitializeDoorleafs(DoorFrame frame)
		{
			Plane midplane = frame.GetMiddlePlane();
			Rectangle2D innerBBox = frame.GetInnerBoundingBox();
			var leftBBox = GetLeftBBox(innerBBox);
			var rightBBox = GetRightBBox(innerBBox);
			// The boolean after the two 15s tests Right for this leaf and Left for the other, so
			// for those two hinge directions the leaves get opposite values.
			var doorLeaf1 = new Doorleaf(this, null, leftBBox, midplane, 15, 15, HingesDirection == HingesDirections.Right, true, false);
			var doorLeaf2 = new Doorleaf(this, null, rightBBox, midplane, 15, 15, HingesDirection == HingesDirections.Left, true, false);
			doorLeaf1.LeafEnlargement = LeafEnlargement.Left;
			doorLeaf2.LeafEnlargement = LeafEnlargement.Right;
			// handle insertion
			var handle2FFDown = new DoorHandle(this, doorLeaf2, HandlePositions.Inner, 15, 15, true);
			var handle2FFUp = new DoorHandle(this, doorLeaf2, HandlePositions.Outer, 15, 15, true);
			doorLeaf2.AddChildElement(handle2FFDown);
			doorLeaf2.AddChildElement(handle2FFUp);

			var handle1FFDown = new DoorHandle(this, doorLeaf1, HandlePositions.Inner, 15, 15, false);
			var handle1FFUp = new DoorHandle(this, doorLeaf1, HandlePositions.Outer, 15, 15, false);
			doorLeaf1.AddChildElement(handle1FFDown);
			doorLeaf1.AddChildElement(handle1FFUp);

			// Only elements flagged transformable are picked up by GetTransformableParts, which
			// expects exactly these two leaves.
			doorLeaf1.SetIsTransformable(true);
			doorLeaf2.SetIsTransformable(true);
			return new[] { doorLeaf1, doorLeaf2 };
		}

		private static Rectangle2D GetLeftBBox(RectangularShape bbox)
		{
			// For an inner box 100 wide, width is 50 - 0.75 = 49.25, starting at MinX.
			return new Rectangle2D(bbox.MinX, bbox.MinY, (bbox.Width / 2.0) - (m_leafsGap / 2.0), bbox.Height);
		}

		private static Rectangle2D GetRightBBox(RectangularShape bbox)
		{
			// The right box starts 0.75 past the center and is also 49.25 wide, leaving a centered
			// 1.5 gap.
			return new Rectangle2D(bbox.CenterX + (m_leafsGap / 2.0), bbox.MinY, (bbox.Width / 2.0) - (m_leafsGap / 2.0), bbox.Height);
		}

		/// <summary>
		/// Returns an empty array unless exactly two elements are transformable; otherwise returns
		/// one rotatable part per leaf, in the order they appear in Elements.
		/// </summary>
		protected override TransformableGeometry[] GetTransformableParts(Rectangle2D bbox1, Point3DCollection locationPoints, List<double> prevAngles)
		{
			if (locationPoints == null)
			{
				throw new ArgumentNullException(nameof(locationPoints));
			}
			if (locationPoints.Count == 0)
			{
				throw new ArgumentOutOfRangeException(nameof(locationPoints), "Connection points weren't set.");
			}
			if (prevAngles == null)
			{
				throw new ArgumentNullException(nameof(prevAngles));
			}
			if (prevAngles.Count == 0)
			{
				throw new ArgumentOutOfRangeException(nameof(prevAngles), "Previous angle wasn't specified.");
			}

			Point3D locPoint1 = locationPoints[0];
			Point3D locPoint2 = locationPoints[1];
			double prevAngle1 = prevAngles.Count > 0 ? prevAngles[0] : double.NaN;
			// A missing second angle becomes NaN here and is turned into 0 further down.
			double prevAngle2 = prevAngles.Count > 1 ? prevAngles[1] : double.NaN;
			var doorLeafs = Elements.Where(d => d.IsTransformable).ToList();
			if (doorLeafs.Count != 2)
			{
				return new TransformableGeometry[0];
			}
			var doorLeaf1 = new Object3DGroup();
			doorLeaf1.Children.Add(doorLeafs[0].ConstructGeometry());
			var doorLeaf2 = new Object3DGroup();
			doorLeaf2.Children.Add(doorLeafs[1].ConstructGeometry());

			double angle1 = double.IsNaN(prevAngle1) ? 0 : prevAngle1;
			double angle2 = double.IsNaN(prevAngle2) ? 0 : prevAngle2;
			double maxAngle = RotatableGeometry.MaxRotationAngle;
			// Inside gives leaf 1 the range [-max, 0] and leaf 2 [0, max]; Outside swaps them, so
			// the leaves always rotate in opposite senses.
			double min1 = OpeningDirection == OpeningDirections.Inside ? -maxAngle : 0;
			double max1 = OpeningDirection == OpeningDirections.Inside ? 0 : maxAngle;
			double min2 = OpeningDirection == OpeningDirections.Outside ? -maxAngle : 0;
			double max2 = OpeningDirection == OpeningDirections.Outside ? 0 : maxAngle;
			// The handle position picks the facing axis: X for a bottom handle, Z otherwise.
			Vector3D facingVector = HandlePosition == WindowHandlePositions.Bottom ? Vector3D.OrtX : Vector3D.OrtZ;
			bool enabled = IsPartsTransformationAllowed();
			var rotatableGeometry1 = new RotatableGeometry(this, doorLeaf1, min1, max1, angle1, locPoint1, facingVector, enabled, Width, HingesDirection);
			rotatableGeometry1.ApertureElement = doorLeafs[0];
			var rotatableGeometry2 = new RotatableGeometry(this, doorLeaf2, min2, max2, angle2, locPoint2, facingVector, enabled, Width, ~HingesDirection);
			rotatableGeometry2.ApertureElement = doorLeafs[1];
			rotatableGeometry1.Visible = Visible;
			rotatableGeometry2.Visible = Visible;
			return new TransformableGeometry[] { rotatableGeometry1, rotatableGeometry2 };
		}

		protected override Point3DCollection GetConnectionPoints()
		{
			var elements = GetElementsOfType<Hinges>();
			// With any hinge count other than two, a single default point is returned.
			if (elements.Count != 2) return new Point3DCollection { default(Point3D) };
			return new Point3DCollection { elements[0].GetConnectionPosition(), elements[1].GetConnectionPosition() };
		}

		protected override bool CanHingesBeChanged() => false;

		/// <summary>
		/// Each tuple holds the hinge point, the leaf tip, a point one unit off the leaf line on
		/// the opening side, the rotated tip or NaN, and the side sign.
		/// </summary>
		public override System.Collections.Generic.List<Tuple<Point2D, Point2D, Point2D, Point2D, double>> GetOpeningContourPoints()
		{
			var tuples = new System.Collections.Generic.List<Tuple<Point2D, Point2D, Point2D, Point2D, double>>();
			Plane ncPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
			var hinges = GetElementsOfType<Hinges>();
			var leafs = GetElementsOfType<Doorleaf>();
			double[] angles = GetTransformablePartAngles();
			Vector2D v1;
			// Unit vector along the opening, oriented by the hinge side; leaf 1 extends along it
			// and leaf 2 against it.
			if (HingesDirection == HingesDirections.Left)
			{
				v1 = OuterStartPoint - OuterEndPoint;
			}
			else
			{
				v1 = OuterEndPoint - OuterStartPoint;
			}
			v1.Normalize();
			Point2D p1 = ncPlane.Project(hinges[0].Point);
			Doorleaf leaf1 = leafs[0];
			// Leaf reach is its inner width plus the hinge radius, measured from the hinge point.
			Point2D p2 = p1 + (leaf1.InnerWidth + hinges[0].Diameter / 2.0) * v1;
			// With the opening not Outside and the hinges not Left, direction1 stays 1 and
			// direction2 stays -1; each of those two conditions flips both signs.
			double direction1 = 1;
			if (OpeningDirection == OpeningDirections.Outside) direction1 *= -1;
			if (HingesDirection == HingesDirections.Left) direction1 *= -1;
			Point2D p3 = p1 + (p2 - p1).Normal() * direction1;
			// The rotated tip is only computed past 90 degrees, and is NaN when no angles exist;
			// the angle is converted to radians and turned against the side sign.
			Point2D rp1 = angles.Length == 0 || angles[0] <= 90d
				? Point2D.NaN
				: p1 + new Vector2D(p1, p2).Rotate((angles[0] * Math.PI / 180) * -direction1);
			tuples.Add(new Tuple<Point2D, Point2D, Point2D, Point2D, double>(p1, p2, p3, rp1, direction1));
			Point2D q1 = ncPlane.Project(hinges[1].Point);
			Doorleaf leaf2 = leafs[1];
			Point2D q2 = q1 - (leaf2.InnerWidth + hinges[1].Diameter / 2.0) * v1;
			double direction2 = -1;
			if (OpeningDirection == OpeningDirections.Outside) direction2 *= -1;
			if (HingesDirection == HingesDirections.Left) direction2 *= -1;
			Point2D q3 = q1 + (q2 - q1).Normal() * direction2;
			Point2D rp2 = angles.Length == 0 || angles[1] <= 90d
				? Point2D.NaN
				: q1 + new Vector2D(q1, q2).Rotate((angles[1] * Math.PI / 180) * -direction2);
			tuples.Add(new Tuple<Point2D, Point2D, Point2D, Point2D, double>(q1, q2, q3, rp2, direction2));
			return tuples;
		}
		#endregion

		#region Serialization
		private DoubleDoor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region DeepCloneable Members
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Copying goes through the private constructor so the base class can record the new
			// object in mapDict.
			return new DoubleDoor(this, mapDict);
		}

		private DoubleDoor(DoubleDoor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}
		#endregion
	}
}
