/*
 * Models a room element as a prism. A 2D base area lies in a base plane and is swept between a
 * bottom and a top cut plane. Side faces come from the segments of the area outline, and there are
 * optional top and bottom cap faces plus extra advanced faces. The building constructors set the
 * planes and area, create the caps, build the sides and then assign default fill regions. Geometry
 * edits such as Width, Thickness, Height and Transform go through UpdateCapSurfaces and
 * UpdateSideSurfaces, which re-project the base area onto the caps and rebuild BasePlaneArea from
 * the side shapes. AllFaces is the aggregate behind most per-face work: materials, visibility,
 * cutting, bounds, serialization and cloning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect
{
	[Serializable]
	public class Construction : RoomElement
	{
		#region Fields
		/// <summary>
		/// Stays null when the chosen constructor does not create a top cap, so every use of
		/// TopFace checks for null first.
		/// </summary>
		private ConstructionFace m_topFace;
		private Plane m_topPlane;
		private ConstructionFace m_bottomFace;
		private Plane m_bottomPlane;
		/// <summary>
		/// Filled with one face per non-degenerate outline segment, in outline order; the
		/// serialization and clone constructors replace it with their own collection.
		/// </summary>
		private readonly FaceCollection m_sides;
		/// <summary>
		/// Only stored and exposed through Inversed; the Reversed property further down is a
		/// separate value that returns false here.
		/// </summary>
		private bool m_inversed;
		private Plane m_basePlane;
		/// <summary>
		/// Outline in 2D coordinates of m_basePlane; HeightAtPoint lifts its points into 3D through
		/// that plane.
		/// </summary>
		private Area m_basePlaneArea;
		private ApertureCollection m_apertures;
		/// <summary>
		/// Included in AllFaces but not in Sides or Faces, so perimeter, location invalidation and
		/// contour queries ignore these faces.
		/// </summary>
		private readonly FaceCollection m_advancedFaces;
		#endregion

		#region Construction / Destruction

		/// <summary>
		/// The constructors that chain through this() rely on it so the collections exist, owned by
		/// this construction, before any face is added, and so a building material is always set.
		/// </summary>
		internal Construction()
		{
			m_sides = new FaceCollection(this);
			m_apertures = new ApertureCollection(this);
			m_advancedFaces = new FaceCollection(this);
			BuildingMaterial = ConstructionMaterialManager.GetDefaultWallBuildingMaterial();
		}

		/// <summary>
		/// Derives the construction area from the given face shapes, then builds through the next
		/// constructor.
		/// </summary>
		protected Construction(double height, List<Shape> facesShapes, bool inverted)
			: this(height, facesShapes, ShapeTools.GetAreaFromFaces(facesShapes), inverted)
		{ }

		/// <summary>
		/// Uses the global XY plane at the origin, with the bottom cut at offset 0 and the top cut
		/// at height. The planes are assigned before the caps exist, so their setters only store
		/// them. BottomPlane must be set before AddSideSurfaces because curved sides are extruded
		/// from it. Sides come from copies of the given shapes, not from walking the area outline.
		/// </summary>
		protected Construction(double height, IEnumerable<Shape> facesShapes, Area constructionArea, bool inverted)
			: this()
		{
			Plane basePlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
			Plane bottomCutPlane = BaseTool3D.BuildCutPlane(basePlane, 0, true);
			Plane topCutPlane = BaseTool3D.BuildCutPlane(basePlane, height);

			m_basePlane = basePlane;
			m_inversed = inverted;
			BottomPlane = bottomCutPlane;
			TopPlane = topCutPlane;
			m_basePlaneArea = constructionArea;
			CreateTopCap(topCutPlane);
			CreateBottomCap(bottomCutPlane);
			AddSideSurfaces(facesShapes);
			SetDefaultMaterial();
		}


		void CreateBottomCap(Plane bottomCutPlane)
		{
			var surface = new PlaneSurface(SurfaceType.ConstructionBottom)
			{
				Plane = bottomCutPlane.Clone()
			};
			m_bottomFace = new ConstructionFace(surface, false);
			m_bottomFace.SetParent(this);
		}

		void CreateTopCap(Plane topCutPlane)
		{
			var surface = new PlaneSurface(SurfaceType.ConstructionTop)
			{
				Plane = topCutPlane.Clone()
			};
			m_topFace = new ConstructionFace(surface, true);
			m_topFace.SetParent(this);
		}

		/// <summary>
		/// All three planes are default planes carrying the reversed flag, and the area is empty.
		/// </summary>
		protected Construction(bool createBottomCap, bool createTopCap, bool reversed)
			: this(new Plane(reversed), new Plane(reversed), new Plane(reversed), new Area(), createBottomCap, createTopCap, reversed)
		{ }

		/// <summary>
		/// Both cut planes are offsets of the base plane. For example, mountingHeight 100 and
		/// height 250 put the bottom cut at 100 and the top cut at 350.
		/// </summary>
		protected Construction(Plane plane, double mountingHeight, double height, Area area, bool reversed)
			: this(plane, BaseTool3D.BuildCutPlane(plane, mountingHeight, true),
				BaseTool3D.BuildCutPlane(plane, mountingHeight + height), area, true, true, reversed)
		{ }

		protected Construction(Plane plane, double height, Area area, bool reversed)
			: this(plane, 0.0, height, area, reversed)
		{ }

		internal Construction(double height, Area area)
			: this(height, area, false)
		{ }

		/// <summary>
		/// Places both cut planes at offset 0, uses an empty area and creates no caps, whatever
		/// value createCaps has.
		/// </summary>
		protected Construction(Plane plane, bool createCaps)
			: this(plane, BaseTool3D.BuildCutPlane(plane, 0, true), BaseTool3D.BuildCutPlane(plane, 0), new Area(), false, false, false)
		{ }

		protected Construction(double height, Area area, bool reversed)
			: this(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), 0, height, area, reversed)
		{ }

		/// <summary>
		/// This is the main building constructor. Caps are created only on request, and sides are
		/// then derived by walking the base area outline. An exception thrown while assigning
		/// default materials is caught and dropped, so the constructor still completes.
		/// </summary>
		protected Construction(Plane basePlane, Plane bottomCutPlane, Plane topCutPlane, Area area, bool createBottomCap,
			bool createTopCap, bool reversed)
			: this()
		{
			m_basePlane = basePlane;
			m_basePlaneArea = area;
			m_inversed = reversed;
			BottomPlane = bottomCutPlane;
			TopPlane = topCutPlane;

			if (createTopCap)
				CreateTopCap(topCutPlane);

			if (createBottomCap)
				CreateBottomCap(bottomCutPlane);

			AddSideSurfaces();

			try
			{
				SetDefaultMaterial();
			}
			catch
			{
			}
		}
		#endregion

		public override void Update()
		{
			base.Update();
			// Cached bounds must be recomputed after any update because faces may have moved.
			InvalidateBoundingBox();
		}

		public virtual bool IsConnectable()
		{
			return true;
		}

		internal void InvokeAddSideSurfaces()
		{
			AddSideSurfaces();
		}

		/// <summary>
		/// Walks the base area outline and creates one extruded side per segment. resArr holds up
		/// to six values because a cubic segment returns two control points and an end point.
		/// firstPoint remembers the subpath start so Close can add the closing edge. Example:
		/// MoveTo(0,0), LineTo(100,0), LineTo(100,20), LineTo(0,20), Close gives four plane sides,
		/// the last one running from (0,20) back to (0,0). Any other segment type throws.
		/// </summary>
		protected virtual void AddSideSurfaces()
		{
			double[] resArr = new double[6];
			global::Priteza.Geom2D.Point2D firstPoint = global::Priteza.Geom2D.Point2D.NaN;
			global::Priteza.Geom2D.Point2D currPoint = global::Priteza.Geom2D.Point2D.NaN;
			PathIterator path = BasePlaneArea.GetPathIterator(null);

			while (!path.IsDone())
			{
				PathIteratorSeg type = path.CurrentSegment(resArr);
				switch (type)
				{
					case PathIteratorSeg.MoveTo:
						firstPoint = new global::Priteza.Geom2D.Point2D(resArr[0], resArr[1]);
						currPoint = firstPoint;
						break;
					case PathIteratorSeg.LineTo:
						global::Priteza.Geom2D.Point2D newPoint = new global::Priteza.Geom2D.Point2D(resArr[0], resArr[1]);
						Line2D newLine = new Line2D(currPoint, newPoint);
						AddExtrudedSide((newLine));
						currPoint = newPoint;
						break;
					case PathIteratorSeg.QuadTo:
						{
							global::Priteza.Geom2D.Point2D cp = new global::Priteza.Geom2D.Point2D(resArr[0], resArr[1]);
							global::Priteza.Geom2D.Point2D p2 = new global::Priteza.Geom2D.Point2D(resArr[2], resArr[3]);
							QuadCurve2D newQuad = new QuadCurve2D();
							newQuad.SetCurve(currPoint, cp, p2);
							AddExtrudedSide((newQuad));
							currPoint = p2;
							break;
						}
					case PathIteratorSeg.CubicTo:
						{
							global::Priteza.Geom2D.Point2D cp1 = new global::Priteza.Geom2D.Point2D(resArr[0], resArr[1]);
							global::Priteza.Geom2D.Point2D cp2 = new global::Priteza.Geom2D.Point2D(resArr[2], resArr[3]);
							global::Priteza.Geom2D.Point2D p2 = new global::Priteza.Geom2D.Point2D(resArr[4], resArr[5]);
							CubicCurve2D newCurve = new CubicCurve2D();
							newCurve.SetCurve(currPoint, cp1, cp2, p2);
							AddExtrudedSide((newCurve));
							currPoint = p2;
							break;
						}
					// If the path already returned to its start, this closing line has zero length
					// and AddExtrudedSide discards it.
					case PathIteratorSeg.Close:
						Line2D line = new Line2D(currPoint, firstPoint);
						AddExtrudedSide((line));
						break;
					default:
						throw new Exception("Wrong state");
				}

				path.Next();
			}
		}

		private void AddSideSurfaces(IEnumerable<Shape> facesShapes)
		{
			foreach (var shape in facesShapes)
				AddExtrudedSide(shape.Copy());
		}

		/// <summary>
		/// Straight segments become flat sides, and zero-length lines are dropped so that no
		/// degenerate face is created. Every other shape becomes a curved surface extruded from a
		/// reversed copy of the bottom plane and approximated at the default flatness.
		/// </summary>
		private void AddExtrudedSide(Shape shape)
		{
			Line2D lineShape = shape as Line2D;
			if (lineShape != null)
			{
				// --- Add SIDE plane surface

				if (lineShape.GetP1() == lineShape.GetP2())
					return;

				PlaneSurface surface = new PlaneSurface(SurfaceType.ConstructionSide);
				Sides.Add(new ConstructionFace(shape, surface));
			}
			else
			{
				Plane extrudePlane = BottomPlane.Clone();
				extrudePlane.Reverse();
				CurvedSurface surface = new CurvedSurface(SurfaceType.ConstructionSide, extrudePlane, shape, BaseTool3D.DefaultFlatness);
				Sides.Add(new ConstructionFace(shape, surface));
			}
		}

		/// <summary>
		/// Fills the destination surface's full area from the base area. When the surface normal
		/// and the base normal are not parallel (the squared cross product exceeds 1e-5, roughly
		/// 0.18 degrees for unit normals), the base outline is intersected with the surface plane.
		/// Otherwise the area is projected directly, which is the usual case for horizontal caps
		/// over a horizontal base.
		/// </summary>
		internal void ProjectFullArea(Surface dstSurface, LightPlane cutPlane)
		{
			Plane plane = dstSurface.GetPlaneAt(global::Priteza.Geom2D.Point2D.Zero);
			Vector3D normalDst = plane.Normal;
			Vector3D normalSrc = BasePlane.Normal;

			if (normalDst.VectorProduct(normalSrc).LengthSqr() > 1e-05)
			{
				Shape rayInt = CapMaker.GetRayIntersection(BasePlane, BasePlaneArea, plane);
				dstSurface.MainRegion.FullArea = new Area(
					rayInt);
			}
			else
				dstSurface.MainRegion.FullArea = dstSurface.Project(BasePlaneArea, BasePlane, false);
		}

		/// <summary>
		/// Pushes the current TopPlane and BottomPlane onto the cap surfaces and normalizes flat
		/// cap axes. It then re-projects the base area onto each cap and, when reshape is set,
		/// invalidates the caps. Orientation is fixed before projecting because ProjectFullArea
		/// reads the surface plane. Cap surfaces that are neither flat nor curved throw
		/// NotSupportedException.
		/// </summary>
		public virtual void UpdateCapSurfaces(bool reshape)
		{
			if (TopFace != null)
			{
				var planeFace = TopFace.Surface as PlaneSurface;
				if (planeFace != null)
				{
					planeFace.Plane = TopPlane;
				} else {
					var curvedFace = TopFace.Surface as CurvedSurface;
					if(curvedFace != null)
						curvedFace.BasePlane = TopPlane;
					else
						throw new NotSupportedException();
				}
				FixFaceOrientation(TopFace);
			}

			if (BottomFace != null)
			{
				var planeFace = BottomFace.Surface as PlaneSurface;
				if (planeFace != null)
				{
					planeFace.Plane = BottomPlane;
				} else {
					var curvedFace = BottomFace.Surface as CurvedSurface;
					if(curvedFace != null)
						curvedFace.BasePlane = BottomPlane;
					else
						throw new NotSupportedException();
				}
				FixFaceOrientation(BottomFace);
			}

			if (TopFace != null)
			{
				LightPlane bottomLPlane = null;
				if (BottomPlane != null)
					bottomLPlane = BottomPlane;

				ProjectFullArea(TopFace.Surface, bottomLPlane);
			}

			if (BottomFace != null)
			{
				LightPlane topPlane = null;
				if (TopPlane != null)
					topPlane = TopPlane;

				ProjectFullArea(BottomFace.Surface, topPlane);
			}

			if (reshape)
				ReshapeCapSurfaces();
		}

		/// <summary>
		/// Returns a plane with the same base point, normal and Reversed flag, with its in-plane
		/// axes turned so that Y carries the larger global Z component and points up. Swapping to
		/// (Y, -X) and negating both axes are rotations, so the normal is unchanged. Example:
		/// global X axis (0,0,1) and Y axis (1,0,0) swap to (1,0,0),(0,0,-1), then flip to
		/// (-1,0,0),(0,0,1).
		/// </summary>
		public Plane FixPlaneOrientation(Plane plane)
		{
			Matrix4D globalMatrix = GlobalMatrix;
			Vector3D vX = plane.OrtX;
			Vector3D vY = plane.OrtY;
			Vector3D globalVX = globalMatrix.Transform(vX);
			Vector3D globalVY = globalMatrix.Transform(vY);
			Vector3D vx;
			Vector3D vy;
			if (Math.Abs(globalVY.Z) < Math.Abs(globalVX.Z))
			{
				// ''rotate'' them
				vx = vY;
				vy = -vX;
			}
			else
			{
				vx = vX;
				vy = vY;
			}

			// make sure global vZ = vx ^ vY is positive
			if (globalMatrix.Transform(vy).Z < 0)
			{
				vx = -vx;
				vy = -vy;
			}

			return new Plane(plane.BasePoint, vx, vy, plane.Reversed);
		}

		/// <summary>
		/// Only flat surfaces are adjusted; curved faces are left as they are.
		/// </summary>
		public void FixFaceOrientation(ConstructionFace face)
		{
			if (!(face.Surface is PlaneSurface))
				return;

			PlaneSurface surface = (PlaneSurface)face.Surface;
			surface.Plane = FixPlaneOrientation(surface.Plane);
		}

		/// <summary>
		/// Used in UpdateCapSurfaces
		/// </summary>
		protected void ReshapeCapSurfaces()
		{
			if (TopFace != null)
				TopFace.Surface.Invalidate();

			if (BottomFace != null)
				BottomFace.Surface.Invalidate();

		}

		/// <summary>
		/// Rebuilds BasePlaneArea by joining the side shapes in order, skipping sides whose global
		/// end points are NaN, and then closing the path. With no sides the area becomes empty.
		/// </summary>
		public virtual void UpdateBaseShape()
		{
			GeneralPath path = new GeneralPath();
			if (Sides.Count == 0)
			{
				BasePlaneArea = new Area();
				return;
			}

			foreach (ConstructionFace face in Sides)
			{
				if (!face.GlobalStartPoint.IsNaN())
					if (!face.GlobalEndPoint.IsNaN())
						path.Append(face.Shape, true);
			}
			path.ClosePath();
			BasePlaneArea = new Area(path);
		}

		/// <summary>
		/// The base shape must be rebuilt first so that the caps project the new outline.
		/// </summary>
		public virtual void RebuildCaps(bool reshape)
		{
			UpdateBaseShape();
			UpdateCapSurfaces(reshape);
		}

		/// <summary>
		/// Recomputes each side's area and notifies it before deriving the base shape from the
		/// updated sides.
		/// </summary>
		public virtual void UpdateSideSurfaces(bool reshape)
		{
			foreach (ConstructionFace face in Sides)
			{
				face.CalculateFaceArea(true);
				face.OnUpdate();
			}
			UpdateBaseShape();
		}

		#region Properties
		public ConstructionBuildingMaterial BuildingMaterial { get; protected set; }

		#region Faces
		/// <summary>
		/// The topFace surface.
		/// </summary>
		public ConstructionFace TopFace
		{
			get { return m_topFace; }
			set
			{
				if (m_topFace != null)
					m_topFace.ResetRoom();
				m_topFace = value;
				if (m_topFace != null)
				{
					m_topFace.SetParent(null);
					m_topFace.SetParent(this);
				}
			}
		}

		/// <summary>
		/// the topPlane location.
		/// </summary>
		public Plane TopPlane
		{
			get { return m_topPlane; }
			set
			{
				m_topPlane = value;
				if (TopFace != null)
				{
					var planeFace = TopFace.Surface as PlaneSurface;
					if (planeFace != null)
					{
						planeFace.Plane = value;
					}
					else
					{
						var curvedFace = TopFace.Surface as CurvedSurface;
						if (curvedFace != null)
							curvedFace.BasePlane = value;
						else
							throw new NotSupportedException();
					}					
				}
			}
		}


		/// <summary>
		/// the bottomFace surface.
		/// </summary>
		public ConstructionFace BottomFace
		{
			get { return m_bottomFace; }
			set
			{
				if (m_bottomFace != null)
					m_bottomFace.ResetRoom();
				m_bottomFace = value;
				if (m_bottomFace != null)
				{
					m_bottomFace.SetParent(null);
					m_bottomFace.SetParent(this);
				}
			}
		}

		/// <summary>
		/// bottom second plane location.
		/// </summary>
		public Plane BottomPlane
		{
			get { return m_bottomPlane; }
			set
			{
				m_bottomPlane = value;
				if (BottomFace != null)
				{
					var planeFace = BottomFace.Surface as PlaneSurface;
					if(planeFace != null)
						planeFace.Plane = value;
					else {
						var curvedFace = BottomFace.Surface as CurvedSurface;
						if(curvedFace != null)
							curvedFace.BasePlane = value;
						else
							throw new NotSupportedException();
					}
				}
			}
		}

		/// <summary>
		/// Gets a list of walls side faces
		/// </summary>
		public FaceCollection Sides
		{
			get
			{
				return m_sides;
			}
		}

		/// <summary>
		/// Holds the side faces only, without caps or advanced faces.
		/// </summary>
		public FaceCollection Faces
		{
			get { return Sides; }
		}

		/// <summary>
		/// Gets a list of walls all faces
		/// </summary>
		public virtual FaceCollection AllFaces
		{
			get
			{
				FaceCollection result = new FaceCollection();
				result.AddRange(Sides);
				if (TopFace != null)
					result.Add(TopFace);
				if (BottomFace != null)
					result.Add(BottomFace);
				result.AddRange(AdvancedFaces);

				return result;

			}
		}

		/// <summary>
		/// Field that highlights if the faces are revered or not
		/// </summary>
		public bool Inversed
		{
			get { return m_inversed; }
			set { m_inversed = value; }
		}
		#endregion

		#region Shape properties
		/// <summary>
		/// Plane where ground shape lays.
		/// </summary>
		public Plane BasePlane
		{
			get { return m_basePlane; }
			set { m_basePlane = value; }
		}

		/// <summary>
		/// Horizontal area which is visible in top view.
		/// </summary>
		public Area BasePlaneArea
		{
			get { return m_basePlaneArea; }
			set { m_basePlaneArea = value; }
		}

		/// <summary>
		/// Construction width (area width).
		/// </summary>
		public override double Width
		{
			get { return BasePlaneArea.GetBounds().Width; }
			set
			{
				if (value == Width)
					return;
				AffineTransform transform = new AffineTransform();
				transform.Scale(value / Width, 1);
				Transform(transform, true);
			}
		}

		/// <summary>
		/// Lifts the 2D point onto the base plane, intersects the line along the base normal with
		/// the given plane, and returns the signed offset along that normal. Example: a base at z=0
		/// and a horizontal top plane at z=250 give 250.
		/// </summary>
		private double HeightAtPoint(global::Priteza.Geom2D.Point2D p, Plane plane)
		{
			Point3D pos3D = BasePlane.TransformTo3D(p);
			Vector3D bnorm = BasePlane.Normal;
			Point3D end = plane.Intersect(pos3D, bnorm);
			return bnorm * (end - pos3D);
		}

		/// <summary>
		/// Gets the top coordinate in BasePlane coordinate system. 
		/// If top plane intersects the base area, the biggest position is calculated.
		/// </summary>
		public double Top
		{
			get { return GetBoundedZValue(TopPlane, MinMax.Max); }
		}

		/// <summary>
		/// Gets the bottom coordinate in BasePlane coordinate system. 
		/// If bottom plane intersects the base area, the smallest position is calculated.
		/// </summary>
		public double Bottom
		{
			get { return GetBoundedZValue(BottomPlane, MinMax.Min); }
		}

		/// <summary>
		/// A null area gives 0. When both cut planes are parallel to the base within 1e-5, the
		/// height is the same everywhere and is evaluated at the origin. Otherwise every outline
		/// vertex is sampled and the max or min is kept. Example: a top sloping from 250 at x=0 to
		/// 300 at x=100 over a rectangle gives Top 300. An outline with no vertices returns the
		/// starting extreme value.
		/// </summary>
		private double GetBoundedZValue(Plane plane, MinMax useValue)
		{
			if (BasePlaneArea == null)
				return 0;

			double coef = TopPlane.Normal * BasePlane.Normal;
			double coef1 = BottomPlane.Normal * BasePlane.Normal;

			if(1 - Math.Abs(coef) < 0.00001 && 1 - Math.Abs(coef1) < 0.00001)
				return (HeightAtPoint(global::Priteza.Geom2D.Point2D.Zero, plane));

			double res = useValue == MinMax.Max ? double.MinValue : double.MaxValue;
			double[] resArr = new double[6];
			PathIterator path = BasePlaneArea.GetPathIterator(null, 0);
			while (!path.IsDone())
			{
				PathIteratorSeg type = path.CurrentSegment(resArr);
				switch (type)
				{
					case PathIteratorSeg.MoveTo:
					case PathIteratorSeg.LineTo:
						global::Priteza.Geom2D.Point2D tmpPoint = new global::Priteza.Geom2D.Point2D(resArr[0], resArr[1]);
						double z = HeightAtPoint(tmpPoint, plane);
						if (useValue == MinMax.Min)
						{
							if (z < res)
								res = z;
						}
						else
						{
							if (z > res)
								res = z;
						}
						break;
					case PathIteratorSeg.Close:
						break;
					default:
						throw new InvalidOperationException("Unsuppotrted segment type");
				}
				path.Next();
			}
			return res;
		}

		/// <summary>
		/// Construction height (distance from bottom to top).
		/// </summary>
		public override double Height
		{
			get { return Top - Bottom; }
			set
			{
				double diff = value - Height;
				if (diff != 0)
				{
					TopPlane.Shift(diff);

					UpdateSideSurfaces(true);
					UpdateCapSurfaces(true);
				}
			}
		}

		/// <summary>
		/// Construction thickness (height of the area).
		/// </summary>
		public override double Thickness
		{
			get
			{
				double th = BasePlaneArea.GetBounds().Height;
				if (th == 0)
					th = 1;
				return th;
			}
			set
			{
				if (value == Thickness)
					return;
				AffineTransform transform = new AffineTransform();
				transform.Scale(1, value / Thickness);
				Transform(transform, true);
			}
		}
		#endregion

		/// <summary>
		/// Construction area geometric shape.
		/// </summary>
		public override Area Shape
		{
			get
			{
				// Gives pending updates a chance to run so callers never see a stale outline.
				UpdateIfNeeded();
				return BasePlaneArea;
			}
		}

		/// <summary>
		/// Gets a value indicating whether aperture covering is enabled
		/// </summary>
		public virtual bool EnabledCoveringlayer
		{
			// Reports false when there is no building material or it has no covering layer
			// properties.
			get
			{
				CoveringLayerProperties coveringLayerProperties =
					BuildingMaterial == null ? null : BuildingMaterial.CoveringLayerProperties;

				return coveringLayerProperties != null && coveringLayerProperties.Enabled;
			}
		}


		/// <summary>
		/// Assigns default material to the top, bottom and side faces.
		/// </summary>
		public virtual void SetDefaultMaterial()
		{
			foreach (ConstructionFace face in AllFaces)
				SetDefaultMaterialForface(face);
		}

		/// <summary>
		/// Assigns default material for the specified face
		/// </summary>
		/// <param name="face"></param>
		protected static void SetDefaultMaterialForface(ConstructionFace face)
		{
			var newfillregion = new TexturedRegion
			{
				UVTransform = AffineTransform.BuildUVTransform(0, 0, 500, 500)
			};

			if (face.Type == ConstructionFaceType.FrontSide && face is WallFace)
				newfillregion.Material.SetParameter("Ambient", 0.6f);

			if (face.Type == ConstructionFaceType.LeftBackSide ||
				face.Type == ConstructionFaceType.RightBackSide ||
				face.Type == ConstructionFaceType.LeftFrontSide ||
				face.Type == ConstructionFaceType.RightFrontSide)
			{
				if (face is WallFace)
				{
					newfillregion.Material.SetParameter("Ambient", 0.4f);
					newfillregion.Material.SetParameter("CastShadowOverride", "NotCast");
				}
			}

			else if (face.Construction is Wall && face.Type == ConstructionFaceType.Top)
			{
				newfillregion.Material.SetParameter("Ambient", 0.2f);
				newfillregion.Material.SetParameter("CastShadowOverride", "NotCast");
			}

			face.Surface.MainRegion.FillRegion = newfillregion;
		}

		/// <summary>
		/// Transforms shape of construction with give transform matrix.
		/// </summary>
		public void Transform(AffineTransform transform, bool reshape)
		{
			BasePlaneArea.Transform(transform);
			foreach (ConstructionFace face in Sides)
			{
				face.Transform(transform);
			}
			UpdateCapSurfaces(reshape);
			UpdateSideSurfaces(reshape);
		}


		/// <summary>
		/// Disconnects caps surfaces with all other surfaces that this cap is connected. 
		/// </summary>
		public void DisconectSurfaces()
		{
			foreach (ConstructionFace face in AllFaces)
			{
				face.Surface.DisconnectAll(true);
			}
		}

		public override bool ContainsSurface(Surface surface)
		{
			foreach (ConstructionFace face in AllFaces)
				if (face.Surface == surface)
					return true;

			return false;
		}

		public List<Surface> AllSurfaces
		{
			get { return AllFaces.Select(face => face.Surface).ToList(); }
		}

		/// <summary>
		/// Matches surfaces by reference across all faces and returns None when the surface belongs
		/// to no face.
		/// </summary>
		public ConstructionFaceType GetFaceType(Surface surface)
		{
			foreach (ConstructionFace face in AllFaces)
				if (face.Surface == surface)
					return face.Type;

			return ConstructionFaceType.None;
		}

		/// <summary>
		/// Gets the list of apertures in the construction.
		/// </summary>
		public ApertureCollection Apertures
		{
			get { return m_apertures; }
		}

		/// <summary>
		/// Sums the bounding-box widths of the side faces' main regions; caps and advanced faces
		/// are not counted.
		/// </summary>
		public double Perimeter
		{
			get
			{
				double perimeter = 0;
				foreach (ConstructionFace face in Faces)
					perimeter += face.Surface.MainRegion.Area.GetBounds().Width;
				return perimeter;
			}
		}
		#endregion

		public void Cut(LightPlane cutPlane, bool cutPlaneReversed, Directions cutDirection)
		{
			foreach (ConstructionFace face in AllFaces)
			{
				face.Surface.Cut(cutPlane, cutPlaneReversed, cutDirection);
			}
		}

		internal virtual void OnAddFace(ConstructionFace face)
		{

		}

		internal virtual void OnRemoveFace(ConstructionFace face)
		{

		}

		/// <summary>
		/// Faces are detached from the room before their cached data is released.
		/// </summary>
		protected override void OnRemove()
		{
			foreach(ConstructionFace face in AllFaces)
				face.ResetRoom();

			FreeExtraMemory();
		}

		/// <summary>
		/// Hides the region on the far side of each connection on every face;
		/// RestoreOppositeConnections undoes this.
		/// </summary>
		public override void HideOppositeConnections()
		{
			foreach (Surface surface in AllSurfaces)
				foreach (Region region in surface.MainRegion.Connections)
				{
					ConnectionRegion connectionRegion = region as ConnectionRegion;
					if (connectionRegion != null)
						connectionRegion.Opposite.IsHidden = true;
				}
		}

		public override void RestoreOppositeConnections()
		{
			foreach (Surface surface in AllSurfaces)
				foreach (Region region in surface.MainRegion.Connections)
				{
					ConnectionRegion connectionRegion = region as ConnectionRegion;
					if (connectionRegion != null)
						connectionRegion.Opposite.IsHidden = false;
				}
		}


		#region Visualizer Specific
		public override bool Visible
		{
			get { return base.Visible; }
			// Propagates only on a real change, so setting the same value leaves apertures and
			// faces as they are.
			set
			{
				if (Visible != value)
				{
					base.Visible = value;

					// Apertures must be activated by ui, but if visibility of its owner is changed, it should be also changed
					foreach (Aperture aperture in GetSameVisibleApertures())
						aperture.Visible = value;

					foreach (ConstructionFace face in AllFaces)
						face.Visible = value;
				}
			}
		}

		/// <summary>
		/// Subclasses can narrow which apertures follow the owner's visibility; here every aperture
		/// does.
		/// </summary>
		protected virtual List<Aperture> GetSameVisibleApertures()
		{
			return Apertures;
		}

		/// <summary>
		/// Called when geometry of construction is changed
		/// </summary>
		public override void InvalidateLocation()
		{
			base.InvalidateLocation();
			foreach (ConstructionFace face in Faces)
				face.Surface.InvalidateLocation();
		}

		public virtual bool Reversed
		{
			get { return false; }
		}
		#endregion

		/// <summary>
		/// Gets advanced wall faces.
		/// </summary>
		public FaceCollection AdvancedFaces
		{
			get { return m_advancedFaces; }
		}

		/// <summary>
		/// Frees the memory that is not necessary until the location and shape are not changed
		/// </summary>
		public void FreeExtraMemory()
		{
			foreach (ConstructionFace face in AllFaces)
				face.FreeExtraMemory();
		}

		/// <summary>
		/// Gets copies of the shapes of all side faces.
		/// </summary>
		public List<Shape> GetContourShapes()
		{
			return Sides.Select(face => face.Shape.Copy()).ToList();
		}

		public bool ContainsCubicCurve()
		{
			return Faces.Any(face => face.Shape is CubicCurve2D);

		}

		/// <summary>
		/// Faces without a computed full area are skipped. With none left the box stays empty.
		/// </summary>
		protected override BoundingBox GetBoundingBoxInternal(Matrix4D matrix)
		{
			BoundingBox box = new BoundingBox();


			foreach (ConstructionFace face in AllFaces)
			{
				if (face.Surface.MainRegion.FullArea != null)
					box.Add(face.CalculateBoundingBox(matrix));
			}

			return box;
		}

		/// <summary>
		/// Faces and apertures come back as separate fields, so any of them missing from Children
		/// is registered again through AddSilent.
		/// </summary>
		[OnDeserialized()]
		void OnDeserialized(StreamingContext context)
		{
			List<AbstractChild> allChildren = new List<AbstractChild>();
			allChildren.AddRange(AllFaces);
			allChildren.AddRange(Apertures);
			foreach (AbstractChild child in allChildren)
			{
				if (!Children.Contains(child))
					Children.AddSilent(child);

			}
		}

		#region Serialization and XML Services
		
		/// <summary>
		/// Keys must match the ones written in GetObjectData. Advanced faces and the material are
		/// read through the wrapper with fallbacks, so a stream without them yields an empty
		/// collection and a null material.
		/// </summary>
		protected Construction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_apertures = (ApertureCollection)info.GetValue("m_apertures", typeof(ApertureCollection));
			m_basePlane = (Plane)info.GetValue("m_basePlane", typeof(Plane));
			m_basePlaneArea = (Area)info.GetValue("m_basePlaneArea", typeof(Area));
			m_bottomFace = (ConstructionFace)info.GetValue("m_bottomFace", typeof(ConstructionFace));
			m_bottomPlane = (Plane)info.GetValue("m_bottomPlane", typeof(Plane));
			m_inversed = info.GetBoolean("m_inversed");
			m_sides = (FaceCollection)info.GetValue("m_sides", typeof(FaceCollection));
			m_topFace = (ConstructionFace)info.GetValue("m_topFace", typeof(ConstructionFace));
			m_topPlane = (Plane)info.GetValue("m_topPlane", typeof(Plane));

			SerializationInfoEx wrappedInfo = new SerializationInfoEx(info);
			m_advancedFaces = wrappedInfo.GetValue("m_advancedFaces", new FaceCollection(this));

			BuildingMaterial = wrappedInfo.GetValue("BuildingMaterial", (ConstructionBuildingMaterial)null);

			// A missing material, or one with an undefined hatch, id 0 or an empty name, is
			// replaced by the default wall material.
			if (
				BuildingMaterial == null ||
				BuildingMaterial.Hatch == global::Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.Undefined ||
				BuildingMaterial.Id == 0 ||
				BuildingMaterial.Name == null ||
				BuildingMaterial.Name.Length == 0
				)
				BuildingMaterial = ConstructionMaterialManager.GetDefaultWallBuildingMaterial();
		}

		public override void GetMaterials(HashSet<Material> result)
		{
			// Collecting materials is not supported for this type, so every call throws.
			throw new NotSupportedException();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("m_apertures", m_apertures);
			info.AddValue("m_basePlane", m_basePlane);
			info.AddValue("m_basePlaneArea", m_basePlaneArea);
			info.AddValue("m_bottomFace", m_bottomFace);
			info.AddValue("m_bottomPlane", m_bottomPlane);
			info.AddValue("m_inversed", m_inversed);
			info.AddValue("m_sides", m_sides);
			info.AddValue("m_topFace", m_topFace);
			info.AddValue("m_topPlane", m_topPlane);

			info.AddValue("m_advancedFaces", m_advancedFaces);
			info.AddValue("BuildingMaterial", BuildingMaterial);
		}

		/// <summary>
		/// Passes apertures and all faces to RemoveLostObjects.
		/// </summary>
		protected virtual void FilterLostObjects()
		{
			List<AbstractChild> lostChildren = new List<AbstractChild>();
			lostChildren.AddRange(Apertures);
			lostChildren.AddRange(AllFaces);

			RemoveLostObjects(lostChildren);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Construction(this, mapDict);
		}



		/// <summary>
		/// Does not chain to the parameterless constructor, so every collection is rebuilt here
		/// with this construction as owner. Faces and apertures are cloned through the shared
		/// mapDict so that an object reached twice maps to a single clone. When the source has no
		/// material, BuildingMaterial stays null.
		/// </summary>
		protected Construction(Construction srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			m_advancedFaces = new FaceCollection(this);
			foreach (ConstructionFace face in srcObj.m_advancedFaces)
			{
				m_advancedFaces.AddSilent((ConstructionFace)face.DeepClone(mapDict));
			}
			m_basePlane = srcObj.BasePlane.Clone();
			m_basePlaneArea = srcObj.m_basePlaneArea.Clone();
			m_bottomFace = srcObj.m_bottomFace == null ? null : (ConstructionFace)srcObj.m_bottomFace.DeepClone(mapDict);
			m_bottomPlane = srcObj.m_bottomPlane.Clone();
			m_inversed = srcObj.m_inversed;
			m_sides = new FaceCollection(this);
			foreach (ConstructionFace face in srcObj.m_sides)
			{
				m_sides.AddSilent((ConstructionFace)face.DeepClone(mapDict));
			}
			m_topFace = srcObj.m_topFace == null ? null : (ConstructionFace)srcObj.m_topFace.DeepClone(mapDict);
			m_topPlane = srcObj.m_topPlane.Clone();
			m_apertures = new ApertureCollection(this);
			foreach (Aperture aperture in srcObj.m_apertures)
			{
				Aperture clone = (Aperture)aperture.DeepClone(mapDict);
				m_apertures.AddSilent(clone);
			}

			if (srcObj.BuildingMaterial != null)
			{
				BuildingMaterial = srcObj.BuildingMaterial.Copy();
			}
		}
		#endregion

		/// <summary>
		/// Selects which extreme GetBoundedZValue keeps.
		/// </summary>
		enum MinMax
		{
			Min,
			Max
		}
	}                    // class Construction
}                        // namespace Priteza.Datamodel.Architect
