/*
 * Projects a room object onto the plane of a construction face, and keeps a small holder of a room
 * object's plan data. RoomObjectOnFace moves the face plane into the object's local space, sizes
 * its shapes from the object's 3D bounding box on that plane, and builds projection segments and a
 * bitmap only when they are asked for. It listens to the room object's BitmapChangedEvent so it
 * can drop a stale bitmap. It subscribes in both the public and the copy constructor, and
 * unsubscribes in Dispose. RoomObjectOnRegion captures a room object's ground bounds. In output
 * plan view, when a sanitary bitmap is drawn, it also keeps the shape bounds, the 2D matrix and
 * the bitmap.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Priteza.Framework.UI.Auxiliary
{
	public sealed class RoomObjectOnFace : Transformed2DObject
	{
		#region fields

		private GeneralPath m_segmentsOnFace;
		private readonly Plane m_plane;

		#endregion

		#region constructor

		public RoomObjectOnFace(RoomObject roomObject, ConstructionFace face)
			: this(roomObject, face, RoomObject.ViewMode)
		{
		}

		/// <summary>
		/// Requires a non-null face whose Surface is a PlaneSurface; otherwise the cast or the
		/// dereference throws.
		/// </summary>
		public RoomObjectOnFace(RoomObject roomObject, ConstructionFace face, RoomObject.ViewModes viewMode)
			: this(roomObject, ((PlaneSurface)face.Surface).Plane, face.Surface.Construction.GlobalMatrix, face, viewMode)
		{
		}

		public RoomObjectOnFace(RoomObject roomObject, Plane plane, Matrix4D globalPlaneTransformation, ConstructionFace face, RoomObject.ViewModes viewMode)
			: base(new Area())
		{
			RoomObject = roomObject;
			RoomObject.BitmapChangedEvent += RoomObjectBitmapChangedEvent;

			// The transforms act on the clone: first into world space through the construction's
			// global matrix, then into the object's local space through the inverse of the
			// object's global matrix.
			plane = plane.Clone();
			plane.Transform(globalPlaneTransformation);
			plane.Transform(RoomObject.GlobalMatrix.Inverse);
			m_plane = plane;

			BoundingBox bbox = RoomObject.GetObject3DBoundingBox(RoomObject.Object3D, plane);
			Rectangle2D bounds = new Rectangle2D(bbox.MinX, bbox.MinY, bbox.SizeX, bbox.SizeY);
			// A flat bounding box, with height under 1e-6, gets a height of 0.01 so the shapes
			// built from it have some height.
			if (bounds.Height < 1e-6)
				bounds.Height = 0.01;

			// ShapeOnFace keeps the bounds in plane coordinates, while Shape starts at the origin
			// and Location holds the offset; bounds at (30, 10) sized 60 by 80 give Shape (0, 0,
			// 60, 80) and Location (30, 10).
			ShapeOnFace = new Area(bounds);
			Shape.Set(new Area(0, 0, bounds.Width, bounds.Height));
			Location = new Point2D(bounds.MinX, bounds.MinY);
			SideFaceConnector connector = roomObject.Connector as SideFaceConnector;
			if (face != null)
			{
				SetUserLocationTypeForSideConnector(connector, face, roomObject);
				Vector2D direction = roomObject.GetMatrix2D().Transform(Vector2D.OrtX);
				// UserLocationType is taken from the room object only when its 2D X axis is
				// parallel or antiparallel to the face direction within 0.01; otherwise the value
				// set from the side connector stays.
				if (direction.Equals(face.Direction, 0.01) || direction.Equals(-face.Direction, 0.01))
					UserLocationType = roomObject.UserLocationType;

				OrtXLength = face.Length;
			}
		}

		/// <summary>
		/// Clears the cached picture whenever the room object reports a changed bitmap.
		/// </summary>
		private void RoomObjectBitmapChangedEvent(object sender, EventArgs e)
		{
			DisposeBitmap();
			Bitmap = null;
		}


		/// <summary>
		/// Segments are projected in local space and shifted by the negative minimum corner of
		/// ShapeOnFace, putting them in the same origin-based frame as Shape.
		/// </summary>
		private Rectangle2D BuildProjection(Plane plane)
		{
			Segments = RoomObject.Object3D.BuildProjection(plane);
			Rectangle2D contourBounds = ShapeOnFace.GetBounds();
			Segments.Transform(AffineTransform.GetTranslateInstance(-contourBounds.MinX, -contourBounds.MinY));
			return contourBounds;
		}

		#endregion

		#region properties

		public RoomObject RoomObject { get; private set; }

		public Area ShapeOnFace { get; private set; }

		public GeneralPath SegmentsOnFace
		{
			get
			{
				if (m_segmentsOnFace == null)
					BuildSegmentsOnFace();
				return m_segmentsOnFace;
			}
		}


		/// <summary>
		/// If projection still yields no Segments, the empty path stays cached and later reads do
		/// not retry; otherwise a clone of Segments is moved by the base Matrix.
		/// </summary>
		private void BuildSegmentsOnFace()
		{
			m_segmentsOnFace = new GeneralPath();
			if (Segments == null)
			{
				BuildProjection(m_plane);
				if (Segments == null)
					return;
			}
			m_segmentsOnFace = Segments.Clone();
			m_segmentsOnFace.Transform(base.Matrix);
		}

		public Plane Plane => m_plane;

		#endregion

		#region methods

		protected override void UpdateBitmap()
		{
			UpdateBitmap(m_plane);
		}

		private void UpdateBitmap(Plane plane)
		{
			BoundingBox bbox;
			// A plane whose normal is OrtZ and that is not reversed is rendered straight away with
			// its Y axis negated, bypassing the room object's per-plane cache.
			if (plane.Normal == Vector3D.OrtZ && !plane.Reversed)
			{
				DisposeBitmap();
				Bitmap = RoomObject.Object3D.BuildPicture(new Plane(plane.BasePoint, plane.OrtX, -plane.OrtY, true), 0.5, out bbox);
				return;
			}

			// Otherwise the room object's cached image for this plane is reused. On a miss, a
			// picture is rendered, stored on the room object for later calls, and a Bitmap copy of
			// it is assigned.
			Image bitmap = RoomObject.GetBitmapOnFace(plane);
			if (bitmap != null)
			{
				Bitmap = new Bitmap(bitmap);
				return;
			}
			DisposeBitmap();
			Bitmap picture = RoomObject.Object3D.BuildPicture(plane, 0.5, out bbox);
			RoomObject.SetBitmapOnFace(picture, plane);
			Bitmap = new Bitmap(picture);
		}

		/// <summary>
		/// Joins ShapeOnFace with a circle of radius 15 / scale around the centre of the object's
		/// box; at scale 0.5 the radius is 30.
		/// </summary>
		public Area GetShapeOnFaceEx(double scale)
		{
			double dist = 15 / scale;
			Point2D center = Location + new Vector2D(Width / 2, Thickness / 2);
			Area area = new Area(new Ellipse2D(center.X - dist, center.Y - dist, dist * 2, dist * 2));
			area.Add(ShapeOnFace);

			return area;
		}

		/// <summary>
		/// RoomObject is unsubscribed before it is set to null, so this body can run only once; a
		/// second call would dereference the null RoomObject.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (Segments != null)
				Segments.Reset();
			m_segmentsOnFace = null;
			RoomObject.BitmapChangedEvent -= RoomObjectBitmapChangedEvent;
			RoomObject = null;
			ShapeOnFace = null;
		}

		#endregion

		#region copy

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new RoomObjectOnFace(this, mapDict);
		}

		/// <summary>
		/// RoomObject is shared with the source rather than mapped, and the copy subscribes to its
		/// event too, so every copy needs its own Dispose.
		/// </summary>
		private RoomObjectOnFace(RoomObjectOnFace from, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(from, mapDict)
		{
			m_plane = from.m_plane != null ? from.m_plane.Clone() : null;
			m_segmentsOnFace = CopyIfNotNull(from.m_segmentsOnFace, mapDict);
			RoomObject = from.RoomObject;
			if (RoomObject != null)
				RoomObject.BitmapChangedEvent += RoomObjectBitmapChangedEvent;
			ShapeOnFace = CopyIfNotNull(from.ShapeOnFace, mapDict);
		}

		#endregion

	}



	public class RoomObjectOnRegion : IDisposable
	{
		private Bitmap m_bitmap;

		/// <summary>
		/// ShapeBounds, ObjectMatrix and the bitmap are set only when outputMode is on, the view
		/// mode is PlanView and DrawSanitaryBitmap returns true; otherwise they stay unset.
		/// </summary>
		public RoomObjectOnRegion(RoomObject obj, bool outputMode)
		{
			RoomObject = obj;
			ShapeOnGroundBounds = obj.GetShapeOnGround().GetBounds();

			if (outputMode && RoomObject.ViewMode == RoomObject.ViewModes.PlanView &&
				PritezaGraphic2D.DrawSanitaryBitmap(obj))
			{
				ShapeBounds = obj.Shape.GetBounds();
				ObjectMatrix = obj.GetMatrix2D();
				m_bitmap = obj.Bitmap;
			}
		}

		public RoomObject RoomObject { get; }

		public Rectangle2D ShapeOnGroundBounds { get; }

		public Bitmap Bitmap => m_bitmap;

		public Rectangle2D ShapeBounds { get; }

		public AffineTransform ObjectMatrix { get; }

		public GeneralPath SegmentsOnFloor
		{
			get { return RoomObject.SegmentsOnFloor; }
		}

		/// <summary>
		/// The bitmap was read from the room object, so only this reference is dropped.
		/// </summary>
		public void Dispose()
		{
			m_bitmap = null;
		}
	}

}
