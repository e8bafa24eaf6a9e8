/*
 * Represents one face of a Construction as a 2D shape in the construction's base-plane
 * coordinates, paired with a Surface that is told about the face when the face is created.
 * CalculateFaceArea turns that shape into the surface's outline. For plane surfaces it projects
 * the line ends onto the base, bottom and top planes. For curved surfaces it copies the shape into
 * the surface's curve. With updateFace it also writes the result back into the surface. Side faces
 * form a ring through NextFace and PrevFace. SetRoom and ResetRoom keep the room's Faces list in
 * step with the face, and serialization and deep cloning carry the same set of fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
	[Serializable]
	public class ConstructionFace : AbstractChild
	{
		/// <summary>
		/// Never reassigned after construction; the constructor calls SetConstructionFace so the
		/// surface points back to this face.
		/// </summary>
		private readonly Surface m_surface;
		/// <summary>
		/// 2D outline in the construction's base-plane coordinates. The start and end accessors
		/// require a ShapePart, and the plane-surface code casts it to Line2D.
		/// </summary>
		private Shape m_shape;
		/// <summary>
		/// The four flags below only test whether the matching bevel or profile property is
		/// non-null.
		/// </summary>
		public bool IsBuiltOnProfileApplied
		{
			get { return BuiltOnProfile != null; }
		}

		public bool IsBuiltOnFrontProfileApplied
		{
			get { return BuiltOnFrontProfile != null; }
		}

		public bool IsTopSideBeveled
		{
			get { return TopFaceBevel != null; }
		}

		public bool IsBottomSideBeveled
		{
			get { return BottomFaceBevel != null; }
		}

		public FaceBevel BuiltOnProfile { get; set; }
		public FaceBevel BuiltOnFrontProfile { get; set; }

		public FaceBevel TopFaceBevel { get; set; }
		public FaceBevel BottomFaceBevel { get; set; }

		/// <summary>
		/// Tested bitwise in NextFace and PrevFace; the constructors for top, bottom and additional
		/// faces overwrite the Side default.
		/// </summary>
		private ConstructionFaceType m_type = ConstructionFaceType.Side;
		private readonly HalfApertureCollection m_halfsApertures = new HalfApertureCollection();
		private Room m_room;
		/// <summary>
		/// -1 marks an unset distance. The property setter clamps to 0 or more, so a negative value
		/// only comes from this default or from deserialization.
		/// </summary>
		private double m_projectionDistance = -1.0;

		/// <summary>
		/// Starts with a placeholder unit line from (0,0) to (1,0), so Shape is not null right
		/// after construction.
		/// </summary>
		internal ConstructionFace(Surface surface)
		{
			m_surface = surface;
			m_surface.SetConstructionFace(this);
			m_shape = new Line2D(0, 0, 1, 0);
		}

		public ConstructionFace(Shape shape, Surface surface)
			: this(surface)
		{
			m_shape = shape;
		}

		/// <summary>
		/// A true flag gives a Top face; false gives a Bottom face.
		/// </summary>
		public ConstructionFace(Surface surface, bool top)
			: this(surface)
		{
			m_type = top ? ConstructionFaceType.Top : ConstructionFaceType.Bottom;
		}

		/// <summary>
		/// Creates its own plane surface of type ConstructionAdditional and marks the face as
		/// Additional.
		/// </summary>
		public ConstructionFace()
			: this(new PlaneSurface(SurfaceType.ConstructionAdditional))
		{
			m_type = ConstructionFaceType.Additional;
		}

		public Surface Surface
		{
			get { return m_surface; }
		}

		public Construction Construction
		{
			// Cast of Parent: null while the face has no parent, and an InvalidCastException if
			// the parent is not a Construction.
			get { return (Construction)Parent; }
		}

		public ConstructionFaceType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public Shape Shape
		{
			get { return m_shape; }
			set { m_shape = value; }
		}

		/// <summary>
		/// Returns 0 for non-plane surfaces. Otherwise it takes the vector from the projected end
		/// to the projected start, seen through the connector matrix, and adds a quarter turn when
		/// that vector's Z component is larger in magnitude than that of the base normal. It then
		/// adds a half turn when the chosen normal points to negative Z. Example with identity:
		/// normal (1,0,0) and vector (0,0,1) give 0 &lt; 1, normal = -vector with Z = -1, so the
		/// angle is π/2 + π.
		/// </summary>
		public double GetRotationAngle()
		{
			if (!(Surface is PlaneSurface))
			{
				return 0.0;
			}
			var angle = 0.0;
			// Assumes a plane face always carries a Line2D; any other shape makes this cast throw.
			var l = (Line2D)Shape;
			var start2D = l.GetP1();
			var end2D = l.GetP2();
			var projectionLine = new StreightLine3D(
				Construction.BasePlane.TransformTo3D(start2D),
				Construction.BasePlane.Normal);
			Point3D start3D;
			StreightLine3D.Intersect(Construction.BasePlane, projectionLine, out start3D);
			projectionLine = new StreightLine3D(
				Construction.BasePlane.TransformTo3D(end2D),
				Construction.BasePlane.Normal);
			Point3D end3D;
			StreightLine3D.Intersect(Construction.BasePlane, projectionLine, out end3D);

			Vector3D vec = start3D - end3D;
			// If Normalize returns false, no quarter or half turn is added and the angle stays 0.
			if (vec.Normalize())
			{
				Vector3D normal;
				// Without a connector the Z comparisons use the construction's own frame.
				ITransform3D transform = IdentityTransform.Instance;
				if (Construction.Connector != null)
				{
					transform = Construction.Connector.Matrix;
				}
				if (System.Math.Abs(transform.Transform(Construction.BasePlane.Normal).Z)
				    < System.Math.Abs(transform.Transform(vec).Z))
				{
					normal = -vec;
					angle += System.Math.PI / 2;
				}
				else
				{
					normal = Construction.BasePlane.Normal;
				}
				if (transform.Transform(normal).Z < 0.0)
				{
					angle += System.Math.PI;
				}
			}
			return angle;
		}

		/// <summary>
		/// Checks half apertures first, then builds the outline for plane or curved surfaces;
		/// updateFace decides whether the surface's plane and main-region area are overwritten.
		/// </summary>
		public Area CalculateFaceArea(bool updateFace)
		{
			var halfApertureArea = GetHalfApertureArea(updateFace);
			if (halfApertureArea != null)
			{
				return halfApertureArea;
			}
			if (Surface is PlaneSurface)
			{
				var l = (Line2D)Shape;
				var start2D = l.GetP1();
				var end2D = l.GetP2();
				Plane basePlane = Construction.BasePlane;
				Plane topPlane = Construction.TopPlane;
				Plane bottomPlane = Construction.BottomPlane;
				// Each end is pushed along the base normal and cut with the bottom, top and base
				// planes, giving the four corners of the face and its base point.
				var projectionLine = new StreightLine3D(basePlane.TransformTo3D(start2D), basePlane.Normal);
				Point3D start3DBottom;
				StreightLine3D.Intersect(bottomPlane, projectionLine, out start3DBottom);
				Point3D start3DTop;
				StreightLine3D.Intersect(topPlane, projectionLine, out start3DTop);
				Point3D start3D;
				StreightLine3D.Intersect(basePlane, projectionLine, out start3D);
				projectionLine = new StreightLine3D(basePlane.TransformTo3D(end2D), basePlane.Normal);
				Point3D end3DBottom;
				StreightLine3D.Intersect(bottomPlane, projectionLine, out end3DBottom);
				Point3D end3DTop;
				StreightLine3D.Intersect(topPlane, projectionLine, out end3DTop);
				Point3D end3D;
				StreightLine3D.Intersect(basePlane, projectionLine, out end3D);
				var surface = (PlaneSurface)Surface;
				Vector3D vec = end3D - start3D;
				if (vec.Normalize())
				{
					var major = vec;
					Vector3D minor = basePlane.Normal;
					// The face plane has its origin at the projected start, its major axis along
					// the face and its minor axis along the base normal; orientation follows
					// Inversed and is then corrected by the construction.
					var faceRegionPlane = new Plane(start3D, major, minor, !Construction.Inversed);
					faceRegionPlane = Construction.FixPlaneOrientation(faceRegionPlane);
					if (updateFace)
					{
						surface.Plane = faceRegionPlane;
					}
					Area faceArea;
					var path = new GeneralPath();
					// If any corner intersection is NaN the path stays empty, so the face gets an
					// empty area while the plane is still updated.
					if (!Point3D.IsNaN(start3DBottom) && !Point3D.IsNaN(end3DBottom) && !Point3D.IsNaN(end3DTop)
					    && !Point3D.IsNaN(start3DTop))
					{
						path.MoveTo(faceRegionPlane.Project(start3DBottom));
						path.LineTo(faceRegionPlane.Project(end3DBottom));
						path.LineTo(faceRegionPlane.Project(end3DTop));
						path.LineTo(faceRegionPlane.Project(start3DTop));
						path.ClosePath();
					}
					faceArea = new Area(path);
					if (updateFace)
					{
						surface.MainRegion.FullArea = faceArea;
					}
					return faceArea;
				}
				// Zero-length line: the surface gets a fallback plane built from the X axis and an
				// empty area.
				if (updateFace)
				{
					surface.Plane = new Plane(Point3D.Zero, Vector3D.OrtX);
					surface.MainRegion.FullArea = new Area();
				}
				return new Area();
			}
			var curvedSurface = (CurvedSurface)Surface;
			// Without updateFace the area comes from the curved surface's current state, and Shape
			// is not read.
			if (!updateFace)
			{
				return curvedSurface.CalculateMainRegionFullArea();
			}
			// Copies the shape's defining points into the surface's existing curve, which must be
			// of the same curve type for the cast to work; any other shape throws.
			if (Shape is CubicCurve2D)
			{
				var c = (CubicCurve2D)Shape;
				((CubicCurve2D)curvedSurface.Curve).SetCurve(c.GetP1(), c.GetCtrlP1(), c.GetCtrlP2(), c.GetP2());
			}
			else if (Shape is QuadCurve2D)
			{
				var curve = (QuadCurve2D)Shape;
				((QuadCurve2D)curvedSurface.Curve).SetCurve(curve.GetP1(), curve.GetCtrlPt(), curve.GetP2());
			}
			else if (Shape is Arc2D)
			{
				var arc = (Arc2D)Shape;
				((Arc2D)curvedSurface.Curve).SetArc(arc.X, arc.Y, arc.Width, arc.Height, arc.Start, arc.Extent,
					arc.GetArcType());
			}
			else
			{
				throw new NotImplementedException("Not supported shape " + Shape.GetType());
			}
			// The surface gets a clone of the base plane rather than the construction's own
			// instance.
			curvedSurface.BasePlane = Construction.BasePlane.Clone();
			curvedSurface.UpdateMainRegion();
			return curvedSurface.MainRegion.FullArea;
		}
		/// <summary>
		/// Applies only to faces of a HalfAperture. A horizontal aperture surface with an area, a
		/// centre Z within 1e-5 of zero and an aperture depth within 1e-5 of zero yields an empty
		/// area. Null means the normal calculation should go on.
		/// </summary>
		private Area GetHalfApertureArea(bool updateFace)
		{
			var aperture = this.Construction as HalfAperture;
			if (aperture == null)
			{
				return null;
			}
			Aperture operAperture = aperture.Aperture;
			if (Surface.Type == SurfaceType.ApertureHorizontal
			    && Surface.MainRegion.FullArea != null
			    && System.Math.Abs(Surface.CenterPoint.Z) < 1e-5
			    && System.Math.Abs(operAperture.Depth) < 1e-5)
			{
				if (updateFace)
				{
					Surface.MainRegion.FullArea = new Area();
				}
				return Area.Empty;
			}
			return null;
		}

		public ConstructionFace NextFace
		{
			get
			{
				// Faces whose Type lacks the Side bit have no neighbours.
				if ((Type & ConstructionFaceType.Side) == 0)
				{
					return null;
				}
				// Wraps around: with 4 sides, index 3 leads to index 0.
				int sideIndex = Construction.Sides.IndexOf(this);
				int index;
				if (sideIndex == Construction.Sides.Count - 1)
				{
					index = 0;
				}
				else
				{
					index = sideIndex + 1;
				}
				return Construction.Sides[index];
			}
		}

		public ConstructionFace PrevFace
		{
			get
			{
				if ((Type & ConstructionFaceType.Side) == 0)
				{
					return null;
				}
				// Wraps the other way: with 4 sides, index 0 leads to index 3.
				int sideIndex = Construction.Sides.IndexOf(this);
				int index;
				if (sideIndex == 0)
				{
					index = Construction.Sides.Count - 1;
				}
				else
				{
					index = sideIndex - 1;
				}
				return Construction.Sides[index];
			}
		}

		/// <summary>
		/// Changes the shape in place by mapping its defining points. Unknown shape types throw.
		/// </summary>
		public void Transform(AffineTransform transform)
		{
			if (Shape is Line2D)
			{
				var line = (Line2D)Shape;
				line.SetLine(transform.Transform(line.GetP1()), transform.Transform(line.GetP2()));
				return;
			}
			if (Shape is QuadCurve2D)
			{
				var curve = (QuadCurve2D)Shape;
				curve.SetCurve(transform.Transform(curve.GetP1()), transform.Transform(curve.GetCtrlPt()),
					transform.Transform(curve.GetP2()));
				return;
			}
			if (Shape is CubicCurve2D)
			{
				var curve = (CubicCurve2D)Shape;
				curve.SetCurve(transform.Transform(curve.GetP1()), transform.Transform(curve.GetCtrlP1()),
					transform.Transform(curve.GetCtrlP2()), transform.Transform(curve.GetP2()));
				return;
			}
			if (Shape is Arc2D)
			{
				// For arcs only the two bounding-box corners are mapped; the start angle, extent
				// and closure are reused unchanged.
				var arc = (Arc2D)Shape;
				Rectangle2D bounds = arc.GetBounds();
				Point2D p0 = transform.Transform(bounds.Min);
				Point2D p1 = transform.Transform(bounds.Max);
				bounds = new Rectangle2D(p0.X, p0.Y, p1.X - p0.X, p1.Y - p0.Y);
				arc.SetArc(bounds, arc.Start, arc.Extent, arc.GetClosure());
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		public Point2D StartPoint
		{
			get { return GetStartPoint(m_shape); }
			set { SetStartPoint(m_shape, value); }
		}

		public Point2D EndPoint
		{
			get { return GetEndPoint(m_shape); }
			set { SetEndPoint(m_shape, value); }
		}

		/// <summary>
		/// A null shape gives a NaN point. Any other shape that is not a ShapePart throws, as do
		/// the setters below, including for null.
		/// </summary>
		public static Point2D GetStartPoint(Shape shape)
		{
			if (shape == null)
			{
				return Point2D.NaN;
			}
			var part = shape as ShapePart;
			if (!(shape is ShapePart))
			{
				throw new NotImplementedException("Unknown type of the shape is used");
			}
			return part.GetP1();
		}

		public static void SetStartPoint(Shape shape, Point2D p)
		{
			var part = shape as ShapePart;
			if (!(shape is ShapePart))
			{
				throw new NotImplementedException("Unknown type of the shape is used");
			}
			part.SetP1(p);
		}

		public static Point2D GetEndPoint(Shape shape)
		{
			if (shape == null)
			{
				return Point2D.NaN;
			}
			var part = shape as ShapePart;
			if (!(shape is ShapePart))
			{
				throw new NotImplementedException("Unknown type of the shape is used");
			}
			return part.GetP2();
		}

		public static void SetEndPoint(Shape shape, Point2D p)
		{
			var part = shape as ShapePart;
			if (!(shape is ShapePart))
			{
				throw new NotImplementedException("Unknown type of the shape is used");
			}
			part.SetP2(p);
		}

		public Vector2D Normal
		{
			get { return Direction.Normal(); }
		}

		/// <summary>
		/// Unit vector from StartPoint to EndPoint; Normal is derived from it, and the Global
		/// variant below does the same with transformed points.
		/// </summary>
		public Vector2D Direction
		{
			get
			{
				var vec = new Vector2D(StartPoint, EndPoint);
				vec.Normalize();
				return vec;
			}
		}

		public HalfApertureCollection HalfsApertures
		{
			get { return m_halfsApertures; }
		}

		/// <summary>
		/// Zero without a shape and the straight distance for lines. Any other shape reads the
		/// length of the curved surface, so the surface must be a CurvedSurface.
		/// </summary>
		public double Length
		{
			get
			{
				if (Shape == null)
				{
					return 0;
				}
				if (Shape is Line2D)
				{
					return StartPoint.Distance(EndPoint);
				}
				return ((CurvedSurface)Surface).Length;
			}
		}

		/// <summary>
		/// Collects the opposite surface of each connection region together with that surface's
		/// slaves, then this surface's own slaves; duplicates are not removed.
		/// </summary>
		public ICollection GetAllConnectionSurfaces()
		{
			var result = new ArrayList();
			foreach (Region r in Surface.MainRegion.Connections)
			{
				var conRegion = r as ConnectionRegion;
				if (conRegion != null)
				{
					Surface opposite = conRegion.Opposite.Surface;
					if (opposite != null)
					{
						result.Add(opposite);
						foreach (MainRegion s in opposite.MainRegion.Slaves)
						{
							result.Add(s.Surface);
						}
					}
				}
			}
			foreach (MainRegion other in Surface.MainRegion.Slaves)
			{
				result.Add(other.Surface);
			}
			return result;
		}

		/// <summary>
		/// Returns this face's half apertures plus those of every slave surface's face.
		/// </summary>
		public ICollection GetAllHalfApertures()
		{
			var apertures = new ArrayList(HalfsApertures);
			foreach (MainRegion s in Surface.MainRegion.Slaves)
			{
				apertures.AddRange(s.Surface.Face.HalfsApertures);
			}
			return apertures;
		}

		public Point2D GlobalStartPoint
		{
			// Maps the local point through the construction's 2D matrix.
			get { return Construction.GetMatrix2D().Transform(StartPoint); }
		}

		public Point2D GlobalEndPoint
		{
			get { return Construction.GetMatrix2D().Transform(EndPoint); }
		}

		public Vector2D GlobalDirection
		{
			get
			{
				var vec = new Vector2D(GlobalStartPoint, GlobalEndPoint);
				vec.Normalize();
				return vec;
			}
		}

		protected override void OnAdd()
		{
			Construction.OnAddFace(this);
		}

		/// <summary>
		/// Tells the construction first, then frees the cached data of every region under the
		/// surface.
		/// </summary>
		protected override void OnRemove()
		{
			Construction.OnRemoveFace(this);
			FreeExtraMemory();
		}

		public Room Room
		{
			get { return m_room; }
		}

		/// <summary>
		/// Setting the same non-null room again returns early, so the face is not added to
		/// room.Faces twice. The previous room is not detached here, so call ResetRoom before
		/// moving a face to another room.
		/// </summary>
		public void SetRoom(Room room)
		{
			if (room != null && room == m_room)
			{
				return;
			}
			m_room = room;
			room.Faces.Add(this);
			OnSetRoom(room);
			Surface.OnSetRoom();
		}

		protected virtual void OnSetRoom(Room room)
		{
		}
		protected virtual void OnResetRoom(Room room)
		{
		}
		/// <summary>
		/// The surface is told while m_room is still set; the field is cleared only after the room
		/// list and the hook are updated.
		/// </summary>
		public void ResetRoom()
		{
			if (m_room == null)
			{
				return;
			}
			Surface.OnResetRoom();
			m_room.Faces.Remove(this);
			OnResetRoom(m_room);
			m_room = null;
		}

		public virtual bool IsValid()
		{
			return Surface.MainRegion.IsValid();
		}

		/// <summary>
		/// Position in AllFaces, or -1 when there is no construction.
		/// </summary>
		public int Index
		{
			get
			{
				if (Construction == null)
				{
					return -1;
				}
				return Construction.AllFaces.IndexOf(this);
			}
		}

		/// <summary>
		/// Starts from this face's area under the given transform. A master region adds each
		/// slave's box using that slave's own construction GlobalMatrix, not the given transform,
		/// and uses its FullArea, or its Area when FullArea is null.
		/// </summary>
		public BoundingBox CalculateBoundingBox(ITransform3D transform)
		{
			var box = CalculateAreaBoundingBox(transform, Surface.MainRegion.FullArea, Surface);
			if (Surface.MainRegion.IsMaster && Surface.MainRegion.Slaves.Count > 0)
			{
				foreach (MainRegion slave in Surface.MainRegion.Slaves)
				{
					Area area = (slave.FullArea ?? slave.Area);
					ITransform3D t = slave.Surface.Construction.GlobalMatrix;
					BoundingBox slaveBBox = CalculateAreaBoundingBox(t, area, slave.Surface);
					box.Add(slaveBBox);
				}
			}
			return box;
		}

		/// <summary>
		/// Adds the first coordinate pair of every segment that is not a Close, mapped from surface
		/// 2D to local 3D and then through the transform.
		/// </summary>
		private BoundingBox CalculateAreaBoundingBox(ITransform3D transform, Area area, Surface surface)
		{
			var faceBBox = new BoundingBox();
			var coords = new double[2];
			PathIterator i = area.GetPathIterator(null, 0d);
			while (!i.IsDone())
			{
				PathIteratorSeg s = i.CurrentSegment(coords);
				if (s != PathIteratorSeg.Close)
				{
					faceBBox.Add(transform.Transform(surface.TransformTo3DLocal(new Point2D(coords[0], coords[1]))));
				}
				i.Next();
			}
			return faceBBox;
		}

		public BoundingBox CalculateBoundingBox()
		{
			return CalculateBoundingBox(IdentityTransform.Instance);
		}
		public void SetParent_(Construction construction)
		{
			SetParent(construction);
		}

		public Document.Document Document
		{
			get
			{
				if (Room != null)
				{
					return Room.Document;
				}
				return null;
			}
		}

		public double ProjectionDistance
		{
			get { return m_projectionDistance; }
			set { m_projectionDistance = System.Math.Max(0.0, value); }
		}

		/// <summary>
		/// True when any element connected to the construction in this room uses a FaceConnector
		/// that points at this face.
		/// </summary>
		public bool hasConnectedObjects()
		{
			foreach (RoomElement child in ConnectorUtil.GetConnectedElements(Construction, Room))
			{
				var fc = child.Connector as FaceConnector;
				if (fc != null && fc.Face == this)
				{
					return true;
				}
			}
			return false;
		}

		public void FreeExtraMemory()
		{
			foreach (Region child in Surface.MainRegion.RegionsInHiererhy)
			{
				child.FreeExtraMemory();
			}
		}

		public double GetThickness(Point2D p)
		{
			return Surface.GetThickness(p, false);
		}

		/// <summary>
		/// Requires a construction that implements IAperturable with vertical apertures enabled,
		/// and an opposite face index of 0 or more.
		/// </summary>
		public bool IsAperturable()
		{
			var construction = Construction as IAperturable;
			if (construction == null || !construction.EnabledVerticalAperture)
			{
				return false;
			}
			return construction.GetOppositeFace(Index) >= 0;
		}

		/// <summary>
		/// The core fields must be present. The bevels, profiles and projection distance go through
		/// SerializationInfoEx with defaults of null and -1, so data without them still loads.
		/// </summary>
		protected ConstructionFace(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_halfsApertures = (HalfApertureCollection)info.GetValue("m_halfsApertures", typeof(HalfApertureCollection));
			m_room = (Room)info.GetValue("m_room", typeof(Room));
			m_shape = (Shape)info.GetValue("m_shape", typeof(Shape));
			m_surface = (Surface)info.GetValue("m_surface", typeof(Surface));
			m_type = (ConstructionFaceType)info.GetValue("m_type", typeof(ConstructionFaceType));
			var sz = new SerializationInfoEx(info);
			TopFaceBevel = sz.GetValue("TopFaceBevel", default(FaceBevel));
			BottomFaceBevel = sz.GetValue("BottomFaceBevel", default(FaceBevel));
			BuiltOnProfile = sz.GetValue("BuiltOnProfile", default(FaceBevel));
			BuiltOnFrontProfile = sz.GetValue("BuiltOnFrontProfile", default(FaceBevel));
			m_projectionDistance = sz.GetValue("m_projectionDistance", -1.0);
		}


		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_halfsApertures", m_halfsApertures);
			info.AddValue("m_room", m_room);
			info.AddValue("m_shape", m_shape);
			info.AddValue("m_surface", m_surface);
			info.AddValue("m_type", m_type);

			info.AddValue("TopFaceBevel", TopFaceBevel);
			info.AddValue("BottomFaceBevel", BottomFaceBevel);
			info.AddValue("BuiltOnProfile", BuiltOnProfile);
			info.AddValue("BuiltOnFrontProfile", BuiltOnFrontProfile);

			info.AddValue("m_projectionDistance", m_projectionDistance);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new ConstructionFace(this, mapDict);
		}

		/// <summary>
		/// mapDict lets already-cloned objects be reused. The half apertures are cloned from a
		/// snapshot list, and the shape is copied with Copy instead of going through mapDict. The
		/// surface is cloned without a null check.
		/// </summary>
		protected ConstructionFace(ConstructionFace srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			foreach (HalfAperture halfAperture in new System.Collections.Generic.List<HalfAperture>(srcObj.m_halfsApertures))
			{
				m_halfsApertures.Add(((HalfAperture)halfAperture.DeepClone(mapDict)));
			}
			m_room = srcObj.m_room != null ? ((Room)srcObj.m_room.DeepClone(mapDict)) : null;
			m_shape = srcObj.m_shape != null ? srcObj.m_shape.Copy() : null;
			m_surface = ((Surface)srcObj.m_surface.DeepClone(mapDict));
			m_type = srcObj.m_type;
			TopFaceBevel = srcObj.TopFaceBevel != null ? ((FaceBevel)srcObj.TopFaceBevel.DeepClone(mapDict)) : null;
			BottomFaceBevel = srcObj.BottomFaceBevel != null ? ((FaceBevel)srcObj.BottomFaceBevel.DeepClone(mapDict)) : null;
			BuiltOnProfile = srcObj.BuiltOnProfile != null ? ((FaceBevel)srcObj.BuiltOnProfile.DeepClone(mapDict)) : null;
			BuiltOnFrontProfile = srcObj.BuiltOnFrontProfile != null ?
				((FaceBevel)srcObj.BuiltOnFrontProfile.DeepClone(mapDict)) : null;
			m_projectionDistance = srcObj.ProjectionDistance;
		}

		/// <summary>
		/// Forwards the update to the surface when there is one.
		/// </summary>
		public void OnUpdate()
		{

			if (Surface != null)
			{
				Surface.OnUpdate();
			}
		}
	}

}
