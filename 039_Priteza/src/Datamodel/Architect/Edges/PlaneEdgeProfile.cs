/*
 * A profile for an edge that runs inside one plane surface, whose Left and Right are the same
 * surface. The 2D cross-section comes lazily from CornerEdgeBuilder and is cached. CreateObject3D
 * extrudes it along the edge, mirroring it according to surface reversal and the attached
 * EdgeBorder's orientation. With a border, the edge is cut into the disconnected parts of the
 * cosmetic region that holds the edge's midpoint. Each part is extruded separately, with slanted
 * end cuts where its sides lean, and GetEdgeLength sums the widths of the same parts. GetObject3D
 * extrudes fresh shapes along any given line instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;



using BorderTools = Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Edges
{
	/// <summary>
	/// Opis linii wynikającej z przecięcia dwóch powierzchni
	/// Profil krawędzi jest implementowany w postaci dwuwymiarowego kształtu.
	/// In order to get a 3D profile, profile's shape is extruded along the Edge specified profile.
	/// </summary>
	[Serializable]
	public class PlaneEdgeProfile : BaseEdgeProfile
	{
		/// <summary>
		/// Cached cross-sections are left out of serialization and are rebuilt on first access
		/// through Shape and Shape2.
		/// </summary>
		[NonSerialized]
		Area m_shape;
		[NonSerialized]
		Area m_shape2;

		/// <summary>
		/// Serialized with the profile, and assigned through SetParentBorder; when null,
		/// CreateObject3D extrudes the whole edge as a single piece.
		/// </summary>
		public EdgeBorder m_edgeBorder = null;

		/// <summary>
		/// Constructs a new PlaneEdgeProfile
		/// </summary>
		public PlaneEdgeProfile(EdgeObject edgeObject)
		{
			if (edgeObject == null) throw new ArgumentNullException("edgeObject");
			this.EdgeObject = edgeObject;
		}

		/// <summary>
		/// Built on first read and kept until InvalidateObject3D or CreateObject3D clears m_shape.
		/// </summary>
		protected Area Shape => m_shape ?? (m_shape = CreateShape());

		protected override Area Shape2 => m_shape2 ?? (m_shape2 = GetAreaForShape2Data());

		public override EdgePlacementTypes PlacementType
		{
			get { return Architect.Edges.EdgePlacementTypes.Plane; }
		}

		/// <summary>
		/// Callers get a copy, so changing it leaves the cached Shape untouched; null when the
		/// builder yields no shape.
		/// </summary>
		public Area GetShapeClone()
		{
			if (Shape != null)
			{
				return Shape.Clone(); // returns a deep clone
			}
			return null;
		}

		protected override void InvalidateObject3D()
		{
			base.InvalidateObject3D();
			// Only the first shape is dropped here; m_shape2 is reset at each CreateObject3D call.
			m_shape = null;// to beda tworzone przy ponownym odwolaniu
		}

		public override bool IsValid()
		{
			// A plane profile needs both sides to be the very same surface object; two distinct
			// but equal surfaces fail this test.
			if (!ReferenceEquals(Edge.Left, Edge.Right))
			{
				return false;
			}

			// Reached only when both sides are null, because one null and one non-null side
			// already failed the identity check.
			if (Edge.Left == null)
			{
				return false;// zdarza sie przy cofaniu
			}
			// The master region is checked when one exists, and the profile is valid only if that
			// region is not fully connected.
			MainRegion r3 = Edge.Left.MainRegion.MasterRegion ?? Edge.Left.MainRegion;
			// pod warunkiem ze nie jest regionem uberconnected
			return !r3.IsFullConnected();
		}

		/// <summary>
		/// Creation of the shape for an edge profile
		/// </summary>
		/// <returns></returns>
		private Area CreateShape()
		{
			return CornerEdgeBuilder.GetEdgeArea(EdgeObject);
		}

		public EdgeBorder EdgeBorder
		{
			get { return m_edgeBorder; }
			private set
			{
				m_edgeBorder = value;
			}
		}

		internal void SetParentBorder(EdgeBorder border)
		{
			m_edgeBorder = border;
		}

		const double floatEpsilon = 1e-6;

		/// <summary>
		/// Returns Object3D, that is a geometrical detail 3D view of the Edge Profile
		/// </summary>
		/// <returns>Object3D</returns>
		protected override Object3D CreateObject3D()
		{
			Edge edge = this.Edge;
			// Start-to-end vector in 3D; a normalized copy becomes the extrusion direction passed
			// to GetGeometry.
			Vector3D direction = new Vector3D(edge.Start.Location, edge.End.Location);

			if (Shape == null || Shape.IsEmpty())
			{
				// An empty group means nothing is drawn for an edge with no cross-section.
				return new Object3DGroup();
			}
			// Endpoints are projected into the left surface's 2D frame, which every later 2D step
			// works in.
			Point2D stP = edge.Left.GlobalPlane.Project(edge.Start.Location);
			Point2D endP = edge.Left.GlobalPlane.Project(edge.End.Location);
			Line2D edgeLine = new Line2D(stP, endP);
			Vector2D edgeLineVector = new Vector2D(stP, endP);

			// The in-plane perpendicular to the edge is lifted to 3D and flipped for a reversed
			// surface, so the profile faces consistently across reversal.
			Vector2D normal = edgeLineVector.Normal();
			Vector3D normal3D = edge.Left.GlobalPlane.TransformTo3D(normal);
			normal.Normalize();
			normal3D.Normalize();
			int internalSign = edge.Left.Reversed ? -1 : 1;
			normal3D *= internalSign;
			Vector3D normal3D2 = direction;
			normal3D2.Normalize();
			m_shape2 = null;
			var reverse = false;

			if (!(Edge.Left.Reversed))
			{
				reverse = true;
			}
			if (reverse)
			{
				// The cache is cleared first so Shape rebuilds an unmirrored section before the
				// flip; otherwise a second call would mirror an already mirrored shape back.
				m_shape = null;
				// Scale (1, -1) mirrors across the X axis: a point (2, 3) becomes (2, -3).
				var affine = AffineTransform.GetScaleInstance(1, -1);
				m_shape = affine.CreateTransformedArea(Shape);
				m_shape2 = affine.CreateTransformedArea(Shape2);
			}
			if (EdgeBorder != null)
			{
				// Open borders created on the Left and closed borders created on the Right mirror
				// the section again in place. Shifting by -minY, mirroring, then shifting so the
				// new minY equals the old keeps the vertical extent; for Y spanning 2..5 this
				// gives 0..3, then -3..0, then a shift by 2-(-3)=5, back to 2..5.
				if ((!EdgeBorder.IsClosedBorder && (EdgeBorder.Orientation == BorderTools.CreatingTypes.Left)) ||
							((EdgeBorder.IsClosedBorder) && (EdgeBorder.Orientation == BorderTools.CreatingTypes.Right)))
				{
					Rectangle2D bounds = Shape.GetBounds();
					m_shape = AffineTransform.GetTranslateInstance(0, -bounds.Y).CreateTransformedArea(Shape);
					m_shape = AffineTransform.GetScaleInstance(1, -1).CreateTransformedArea(m_shape);
					Rectangle2D reversed_bounds = m_shape.GetBounds();
					m_shape = AffineTransform.GetTranslateInstance(0, bounds.Y - reversed_bounds.Y).CreateTransformedArea(m_shape);
					bounds = Shape2.GetBounds();
					m_shape2 = AffineTransform.GetTranslateInstance(0, -bounds.Y).CreateTransformedArea(Shape2);
					m_shape2 = AffineTransform.GetScaleInstance(1, -1).CreateTransformedArea(m_shape2);
					reversed_bounds = m_shape2.GetBounds();
					m_shape2 = AffineTransform.GetTranslateInstance(0, bounds.Y - reversed_bounds.Y).CreateTransformedArea(m_shape2);
				}
			}

			if (EdgeBorder != null)
			{
				var objGroup = new Object3DGroup();
				// Angle of the edge from the X axis; each region part is rotated by it so its
				// length lies along X.
				double alpha = Vector2D.OrtX.GetAngle(edgeLineVector);
				int borderFaceIdx = GetBorderFaceIndex(stP, endP);

				// No cosmetic region matched, so the whole edge is extruded in one piece with
				// plain ends, starting at stP with length equal to the endpoint distance.
				if (borderFaceIdx < 0)
				{
					var sa = new ProfileCornerParams(false, 0, edge.Start.Surface1);
					var sb = new ProfileCornerParams(false, 0, edge.End.Surface1);
					var transl = internalSign * Edge.Profile.EdgeObject.EVisibleWidth;
					Line2D line = new Line2D(stP + transl * normal, endP + transl * normal);
					return GetGeometry(edge, edgeLine, stP, stP.Distance(endP), normal3D2, normal3D, sa, sb, new Line2D(stP + transl * normal, stP), new Line2D(endP + transl * normal, endP));
				}
				// Each disconnected part of the region becomes its own extrusion within objGroup.
				System.Collections.Generic.List<Area> objc = EdgeBorder.CosmeticRegions[borderFaceIdx].Area.SeparateArea();
				// Tolerance of 0.01 for matching a segment end to the part's left or right bound.
				double delta = 1e-2;
				foreach (Area o in objc)
				{
					Rectangle2D bounds = o.GetBounds();
					// The rotation carries the offset of the part's unrotated lower-left corner,
					// and the rotated bounds' width then serves as the extrusion length.
					AffineTransform affine = AffineTransform.GetRotateInstance(alpha);

					affine.OffsetX = -bounds.MinX;
					affine.OffsetY = -bounds.MinY;
					Area shape = o.CreateTransformedArea(affine);
					Line2DCollection sh_lines = ShapeTools.CreateLinesFromShape(shape, new AffineTransform(), 2);
					bounds = shape.GetBounds();
					Line2D leftSide = null;
					Line2D rightSide = null;
					foreach (Line2D l in sh_lines)
					{
						// Only segments at least 1 long that span the part's full height, within
						// 1, count as sides; a later match replaces an earlier one.
						if (l.Length < 1) continue;
						Point2D p = l.GetP1();
						Point2D q = l.GetP2();
						if (Math.Abs(p.Y - q.Y) < bounds.Height - 1) continue;
						if (Math.Abs(p.X - bounds.MinX) < delta || Math.Abs(q.X - bounds.MinX) < delta) leftSide = l;
						if (Math.Abs(p.X - bounds.MaxX) < delta || Math.Abs(q.X - bounds.MaxX) < delta) rightSide = l;
					}
					// The local bounding corner mapped back to surface coordinates becomes this
					// part's extrusion start.
					var pt = affine.Inverse.Transform(new Point2D(bounds.MinX, bounds.MinY));
					Line2D left = null;
					if (leftSide != null)
					{
						Point2D lp1 = affine.Inverse.Transform(leftSide.GetP1());
						Point2D lp2 = affine.Inverse.Transform(leftSide.GetP2());
						left = new Line2D(lp1, lp2);
					}
					Line2D right = null;
					if (rightSide != null)
					{
						Point2D rp1 = affine.Inverse.Transform(rightSide.GetP1());
						Point2D rp2 = affine.Inverse.Transform(rightSide.GetP2());
						right = new Line2D(rp1, rp2);
					}
					// A side needs a slanted cut when its ends differ in X by more than delta: a
					// side from (0, 0) to (0.5, 10) is cut, one to (0.005, 10) is not.
					bool needCutLeft = leftSide != null && Math.Abs(leftSide.GetP1().X - leftSide.GetP2().X) > delta;
					var sa = new ProfileCornerParams(needCutLeft, 0, edge.Start.Surface1);
					bool needCutRight = rightSide != null && Math.Abs(rightSide.GetP1().X - rightSide.GetP2().X) > delta;
					var sb = new ProfileCornerParams(needCutRight, 0, edge.End.Surface1);
					objGroup.Children.Add(GetGeometry(edge, edgeLine, pt, bounds.Width, normal3D2, normal3D, sa, sb, left, right));
				}
				return objGroup;
			}
			// Without a border, the whole edge is extruded once, with both end cuts left
			// perpendicular.
			var ca = new ProfileCornerParams(false, 0, edge.Start.Surface1);
			var cb = new ProfileCornerParams(false, 0, edge.End.Surface1);
			var offsetMul = internalSign * Edge.Profile.EdgeObject.EVisibleWidth;
			Line2D start = new Line2D(stP + offsetMul * normal, endP + offsetMul * normal);
			return GetGeometry(edge, edgeLine, stP, stP.Distance(endP), normal3D2, normal3D, ca, cb, new Line2D(stP + offsetMul * normal, stP), new Line2D(endP + offsetMul * normal, endP));
		}

		public double GetEdgeLength()
		{
			if (Shape == null || Shape.IsEmpty())
			{
				return 0;
			}
			// Both corners must be PlaneCornerEdge, or the cast throws; their stored 2D locations
			// are used directly, not projected.
			Point2D stP = ((PlaneCornerEdge)Edge.Start).LocationOnSurface;
			Point2D endP = ((PlaneCornerEdge)Edge.End).LocationOnSurface;
			Vector2D edgeLineVector = new Vector2D(stP, endP);



			// Mirrors the part selection of CreateObject3D, so the result is the total extruded
			// length: parts 120 and 80 wide give 200.
			if (EdgeBorder != null)
			{
				double alpha = Vector2D.OrtX.GetAngle(edgeLineVector);
				int borderFaceIdx = GetBorderFaceIndex(stP, endP);
				if (borderFaceIdx < 0)
				{
					return stP.Distance(endP);
				}
				System.Collections.Generic.List<Area> objc = EdgeBorder.CosmeticRegions[borderFaceIdx].Area.SeparateArea();
				double result = 0;
				foreach (Area o in objc)
				{
					Rectangle2D bounds = o.GetBounds();
					AffineTransform affine = AffineTransform.GetRotateInstance(alpha);

					affine.OffsetX = -bounds.MinX;
					affine.OffsetY = -bounds.MinY;
					Area shape = o.CreateTransformedArea(affine);
					bounds = shape.GetBounds();
					result += bounds.Width;
				}
				return result;
			}
			return stP.Distance(endP);
		}

		/// <summary>
		/// A single region is chosen without testing. Otherwise the first region whose FullArea, or
		/// Area when FullArea is null, contains the midpoint within 1 wins. The result is -1 when
		/// nothing matches or the list is empty.
		/// </summary>
		private int GetBorderFaceIndex(Point2D p1, Point2D p2)
		{
			int borderFaceIdx = -1;
			if (EdgeBorder.CosmeticRegions.Count == 1)
			{
				borderFaceIdx = 0;
			}
			else
			{
				Point2D middlePoint = Point2D.GetMiddlePoint(p1, p2);
				for (int i = 0; i < EdgeBorder.CosmeticRegions.Count; i++)
				{
					if ((EdgeBorder.CosmeticRegions[i].FullArea ?? EdgeBorder.CosmeticRegions[i].Area).ApproximateContains(middlePoint, 1))
					{
						borderFaceIdx = i;
						break;
					}
				}
			}
			return borderFaceIdx;
		}

		private Object3D GetGeometry(Edge edge, Line2D edgeLine, Point2D stP, double length, Vector3D direction, Vector3D normal, ProfileCornerParams startParams, ProfileCornerParams endParams, Line2D start, Line2D end)
		{
			// A zero normal, within 1e-6, cannot define the profile plane, so an empty group is
			// returned.
			if (normal.Equals(Vector3D.Zero, floatEpsilon)) return new Object3DGroup();
			// The profile plane sits at stP on the left surface and is spanned by the surface
			// normal and the in-plane normal.
			Plane plane = new Plane(edge.Left.TransformTo3D(stP), edge.Left.GlobalPlane.Normal, normal);

			double oldFlatness = BaseTool3D.DefaultFlatness;
			// The shared static flatness is lowered to 0.5 for this extrusion and put back after
			// ProcessEdgeExtruding.
			BaseTool3D.DefaultFlatness = 0.5;

			ExtrudeMaker maker = new ExtrudeMaker(plane, 0, length);

			var reverseCut = false;
			var startCutPlane = !reverseCut ? maker.StartCutPlane : maker.EndCutPlane;
			// Without a requested cut, the maker's own start cut plane is kept.
			if (startParams.NeedCut && start != null)
			{
				var bool1 = startParams.CommonSurface.GlobalPlane.Normal == direction;
				var bool2 = startParams.CommonSurface.GlobalPlane.Normal == -direction;
				// A cut plane is built only when the surface normal is neither equal nor opposite
				// to the extrusion direction. It passes through both ends of the side line lifted
				// to 3D and a third point offset by the surface normal.
				if (!(bool1 || bool2))
				{
					Point2D p1 = start.GetP1();
					Point2D p2 = start.GetP2();
					Point3D p1_3d = startParams.CommonSurface.TransformTo3D(p1);
					Point3D p3_3d = p1_3d + startParams.CommonSurface.GlobalPlane.Normal;
					Point3D p2_3d = startParams.CommonSurface.TransformTo3D(p2);
					startCutPlane = new Plane(p1_3d, p3_3d, p2_3d);
				}
			}
			var endCutPlane = reverseCut ? maker.StartCutPlane : maker.EndCutPlane;
			if (endParams.NeedCut && end != null)
			{
				var bool1 = endParams.CommonSurface.GlobalPlane.Normal == direction;
				var bool2 = endParams.CommonSurface.GlobalPlane.Normal == -direction;
				if (!(bool1 || bool2))
				{
					Point2D p1 = end.GetP1();
					Point2D p2 = end.GetP2();
					Point3D p1_3d = endParams.CommonSurface.TransformTo3D(p1);
					Point3D p3_3d = p1_3d + endParams.CommonSurface.GlobalPlane.Normal;
					Point3D p2_3d = endParams.CommonSurface.TransformTo3D(p2);
					endCutPlane = new Plane(p1_3d, p3_3d, p2_3d);
				}
			}
			// Extrudes the cached, possibly mirrored Shape, not the per-part area, which only sets
			// start, length and cuts.
			IndexedFaceSet ifs = ProcessEdgeExtruding(reverseCut, plane, endCutPlane, startCutPlane, Shape);

			BaseTool3D.DefaultFlatness = oldFlatness;

			var mat = new MaterialObejct3D(Material, ifs);


			// When the base supplies a light object, it is grouped with the material object;
			// otherwise the material object alone is returned.
			var light = GetLightObject3D(reverseCut, plane, endCutPlane, startCutPlane, null);
			if (light != null)
			{
				return new Object3DGroup { Children = { mat, light } };
			}
			return mat;
		}

		/// <summary>
		/// Builds and mirrors its own copies of both shapes, leaving the cached ones untouched. It
		/// mirrors when a non-reversed surface meets Right or a reversed one meets Left, then
		/// extrudes the full line length with the maker's default end cuts.
		/// </summary>
		public Object3D GetObject3D(Line2D line, PlaneSurface surface, BorderTools.CreatingTypes orientation)
		{
			Point2D stP = line.GetP1();
			Point2D endP = line.GetP2();
			double length = stP.Distance(endP);
			if (length < 0) return new Object3DGroup();

			bool reverse = false;
			if ((!surface.Reversed && orientation == BorderTools.CreatingTypes.Right) || (surface.Reversed && orientation == BorderTools.CreatingTypes.Left)) reverse = true;

			Vector2D edgeLineVector = new Vector2D(stP, endP);
			var normalized = edgeLineVector.Normal();

			normalized.Normalize();
			var normal3D = surface.GlobalPlane.TransformTo3D(normalized);
			normal3D.Normalize();

			var internalSign = surface.Reversed ? -1 : 1;
			normal3D *= internalSign;
			var shape = CornerEdgeBuilder.GetEdgeArea(this.EdgeObject);
			var secondShape = GetAreaForShape2Data();
			if (reverse)
			{
				var affine = AffineTransform.GetScaleInstance(1, -1);
				shape = affine.CreateTransformedArea(shape);
				secondShape = affine.CreateTransformedArea(secondShape);
			}
			Rectangle2D bounds = shape.GetBounds();

			Plane plane = new Plane(surface.TransformTo3D(stP),
									surface.GlobalPlane.Normal,
									normal3D);

			var EVisibleWidth = this.EdgeObject.EVisibleWidth;
			var startVal = (double)0;
			var endVal = length;

			#region bez uwzględniania zacięć
			var sa = new ProfileCornerParams(false, 0, surface);
			var sb = new ProfileCornerParams(false, 0, surface);
			#endregion

			double oldFlatness = BaseTool3D.DefaultFlatness;
			BaseTool3D.DefaultFlatness = 0.5;

			ExtrudeMaker maker = new ExtrudeMaker(plane, startVal, endVal);

			var reverseCut = false;
			var startCutPlane = reverseCut ? maker.EndCutPlane : maker.StartCutPlane;
			var endCutPlane = reverseCut ? maker.StartCutPlane : maker.EndCutPlane;
			IndexedFaceSet ifs = ProcessEdgeExtruding(reverseCut, plane, endCutPlane, startCutPlane, shape);

			BaseTool3D.DefaultFlatness = oldFlatness;

			var mat = new MaterialObejct3D(Material, ifs);
			var light = GetLightObject3D(reverseCut, plane, endCutPlane, startCutPlane, secondShape);
			if (light != null)
			{
				return new Object3DGroup { Children = { mat, light } };
			}
			return mat;
		}

		#region Serialization
		protected PlaneEdgeProfile(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only the border is restored here; both shapes are rebuilt lazily after loading.
			m_edgeBorder = (EdgeBorder)info.GetValue("m_edgeBorder", typeof(EdgeBorder));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_edgeBorder", m_edgeBorder);
		}
		#endregion

		#region ICloneable

		/// <summary>
		/// Internal clone is the same as customer clone
		/// </summary>
		/// <returns>New PlaneEdgeProfile</returns>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new PlaneEdgeProfile(this, mapDict);
		}

		private PlaneEdgeProfile(PlaneEdgeProfile s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}
		#endregion ICloneable

		public override string ToString()
		{
			return "Profile:" + EdgeObject.ToString();
		}

	}
}
