/*
 * Models an opening cut through a host construction as up to two halves, a front and a back
 * HalfAperture, each bound to one face of the owning IAperturable. SetOwner records the two face
 * indexes and adds the aperture to the owner's Apertures list and each half to its face's
 * HalfsApertures list. Update then rebuilds every half's planes and face outlines from those
 * faces, rebuilds 3D geometry unless PartialUpdate is set, and refreshes the floor footprint and
 * its four corner points. The Width, Height, Distance and MountingHeight setters first move or
 * scale the halves' shapes with an affine transform and only then store the new value. Object3D,
 * the corner points, LocalShapeOnGround and the face indexes are cached and filled on first read,
 * by ConstructGeometry, Update or the owner's face lookup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;
using Priteza.Geom2D;
using RectangleF = System.Drawing.RectangleF;
using Area = Priteza.Geom2D.Shapes.Area;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect.Apertures
{
	/// <summary>
	/// Defines a base class for all apertures (Doors, Windows, Ducts, Custom)
	/// </summary>
	[Serializable]
	public abstract class Aperture : AbstractChild
	{
		/// <summary>
		/// Shared with derived classes; this class never reads it.
		/// </summary>
		protected const string BASE_SETTINGS = "Base settings";

		private string m_name;

		/// <summary>
		/// Get opening type
		/// </summary>
		public abstract OpeningType OpeningType { get; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Front half of aperture
		/// </summary>
		public HalfAperture FrontHalf { get; private set; }

		/// <summary>
		/// Back hald of aperture
		/// </summary>
		public HalfAperture BackHalf { get; private set; }

		/// <summary>
		/// SetWidth computes its scale ratio from the old Width, so it must run before m_width
		/// changes; OnSetWidth then lets a derived class react to the stored value.
		/// </summary>
		public double Width
		{
			get { return m_width; }
			set
			{
				SetWidth(value);
				OnSetWidth();
			}
		}

		/// <summary>
		/// Same pattern as Width, but scaling is vertical and keeps the shape's bottom edge fixed.
		/// </summary>
		public double Height
		{
			get { return m_height; }
			set
			{
				SetHeight(value);
				OnSetHeight();
			}
		}


		/// <summary>
		/// Horizontal offset of the shape along the host face. Changing it through Distance moves
		/// the halves by the difference between the new and old values.
		/// </summary>
		double m_distance;
		double m_depth;
		double m_height;
		/// <summary>
		/// Vertical offset of the shape. MountingHeight translates the halves by the difference, so
		/// the stored value must always match where the shapes actually sit.
		/// </summary>
		double m_mountingHeight;
		double m_width;
		/// <summary>
		/// When either corner flag is set, Update takes the corner branch. That branch can rewrite
		/// Distance and Width, and it replaces corner points with host face end points.
		/// </summary>
		bool m_enabledLeftCorner;
		bool m_enabledRightCorner;
		/// <summary>
		/// The raw owner reference. Assigning it alone does no registration; only SetOwner links
		/// the halves to faces and lists.
		/// </summary>
		IAperturable m_owner;

		/// <summary>
		/// Cached 3D geometry that is not serialized; null means the next Object3D read calls
		/// ConstructGeometry.
		/// </summary>
		[NonSerialized]
		Object3D m_object3D;

		/// <summary>
		/// A forced outline set by SetForcedParams. While it is non-null, Shape returns it,
		/// Transform moves it together with the halves, and SetShape only replaces it.
		/// </summary>
		Area m_workShape;

		/// <summary>
		/// A forced base plane. While it is non-null, BasePlane returns it without looking at any
		/// face.
		/// </summary>
		protected Plane m_workPlane;

		//current active half plane for dragging
		HalfAperture m_currentHalf;

		/// <summary>
		/// A value of -1 means not yet known. The index getters fill both values from the owner's
		/// GetApertureFaces on first read; ResetAfterDeserialization returns them to -1.
		/// </summary>
		private int m_frontAperturableFaceIndex = -1;
		private int m_backAperturableFaceIndex = -1;

		/// <summary>
		/// The four corners of the floor footprint. NaN marks them stale, and each getter calls
		/// Update to refill them. They are not serialized, so they are rebuilt after loading.
		/// </summary>
		[NonSerialized]
		Point2D m_innerStartPoint = Point2D.NaN;
		[NonSerialized]
		Point2D m_innerEndPoint = Point2D.NaN;
		[NonSerialized]
		Point2D m_outerEndPoint = Point2D.NaN;
		[NonSerialized]
		Point2D m_outerStartPoint = Point2D.NaN;

		/// <summary>
		/// Get used materials
		/// </summary>
		/// <returns>Collection of used materials</returns>
		public abstract MaterialCollection GetUsedMaterials();

		/// <summary>
		/// Leaves the halves, sizes and owner unset.
		/// </summary>
		protected Aperture()
		{
		}

		/// <summary>
		/// Wraps the size in a rectangle and creates both halves.
		/// </summary>
		protected Aperture(double width, double height) :
			this(new Rectangle2D(width, height), true, true)
		{
		}

		protected Aperture(Shape windowShape) :
			this(windowShape, true, true)
		{
		}

		/// <summary>
		/// Width and height come from the shape bounds: a shape spanning x 0..900 and y 0..2100
		/// gives width 900 and height 2100. Each requested half gets its own new Area with
		/// thickness 100. Init then sets default depth 150 and mounting height 1000. Because
		/// m_mountingHeight starts at 0, that second setter lifts the halves' shapes by 1000.
		/// </summary>
		protected Aperture(Shape windowShape, bool frontHalf, bool backHalf)
		{
			if (windowShape != null)
			{
				var bounds = windowShape.GetBounds();

				m_height = bounds.Height;
				m_width = bounds.Width;
			}

			HalfAperture fa = frontHalf ? new HalfAperture(this, 100.0, new Area(windowShape)) : null;
			HalfAperture ba = backHalf ? new HalfAperture(this, 100.0, new Area(windowShape)) : null;

			Init(fa, ba, true);
		}


		/// <summary>
		/// The copy is detached: the owner is null, and each half is rebuilt from the source half's
		/// contour shapes. Sizes and indexes are written straight into the fields, bypassing the
		/// setters, so no shape transform runs twice. Init receives defParams false so the defaults
		/// do not overwrite the copied depth and mounting height.
		/// </summary>
		protected Aperture(Aperture aperture)
		{
			if (aperture == null)
				throw new ArgumentNullException("aperture");

			m_owner = null;

			var fa = aperture.FrontHalf != null ? new HalfAperture(this, 100.0, aperture.FrontHalf.GetContourShapes()) : null;
			var ba = aperture.BackHalf != null ? new HalfAperture(this, 100.0, aperture.BackHalf.GetContourShapes()) : null;

			Init(fa, ba, false);
			m_currentHalf = BackHalf;
			m_backAperturableFaceIndex = aperture.m_backAperturableFaceIndex;
			m_depth = aperture.m_depth;
			m_distance = aperture.m_distance;
			m_frontAperturableFaceIndex = aperture.m_frontAperturableFaceIndex;
			m_height = aperture.m_height;
			// Cached points and footprint are cleared, so the first read of them calls Update on
			// this copy.
			m_innerEndPoint = Point2D.NaN;
			m_innerStartPoint = Point2D.NaN;
			m_localShapeOnGround = null;
			m_mountingHeight = aperture.m_mountingHeight;
			m_object3D = null;
			m_outerEndPoint = Point2D.NaN;
			m_outerStartPoint = Point2D.NaN;
			m_width = aperture.m_width;
			if (aperture.m_workPlane != null)
				m_workPlane = aperture.m_workPlane.Clone();
		}

		/// <summary>
		/// Initalize
		/// </summary>
		protected void Init(HalfAperture frontHalf, HalfAperture backHalf, bool defParams, SurfaceOrientationType orientationType = SurfaceOrientationType.Vertical)
		{
			// Both halves are parented to this aperture. When both exist, the front half loses its
			// TopFace and the back half loses its BottomFace, so no face separates them where they
			// meet.
			FrontHalf = frontHalf;
			BackHalf = backHalf;

			if (frontHalf != null)
			{
				FrontHalf?.SetParent(this);

				if (backHalf != null) {
					FrontHalf.TopFace = null;
				}
				FrontHalf.SetSurfacesType(orientationType);
			}

			if (backHalf != null)
			{
				BackHalf?.SetParent(this);

				if (frontHalf != null) {
					BackHalf.BottomFace = null;
				}
				BackHalf.SetSurfacesType(orientationType);
			}

			// The MountingHeight setter translates the shapes by the new value minus the current
			// field value. For a freshly built aperture the field is 0, so the shapes move up by
			// 1000.
			if (defParams)
			{
				Depth = 150;
				MountingHeight = 1000;
			}

			// CurrentHalf is set to BackHalf even when that is null, as with a front-only
			// aperture.
			CurrentHalf = BackHalf;
		}

		/// <summary>
		/// Get full geometry of window
		/// </summary>
		public virtual Object3D GetFullGeometry()
		{
			// Returns the lazily built Object3D; derived classes can supply other geometry by
			// overriding this.
			return Object3D;
		}

		/// <summary>
		/// Plain assignment in back, front, current order. It does no parenting, face linking or
		/// owner bookkeeping.
		/// </summary>
		public void SetHalfs(HalfAperture backHalf, HalfAperture frontHalf, HalfAperture currentHalf)
		{
			BackHalf = backHalf;
			FrontHalf = frontHalf;
			CurrentHalf = currentHalf;
		}

		/// <summary>
		/// Owner
		/// </summary>
		public IAperturable Owner
		{
			// Setting Owner directly skips registration. The grouping helpers rely on this to
			// stash an owner and later re-attach it with SetOwner.
			get { return m_owner; }
			set { m_owner = value; }
		}

		/// <summary>
		/// A null owner routes to full detachment. If either index is still unknown and the
		/// aperture is two-sided, both indexes are read from the owner before attaching. A
		/// one-sided aperture keeps whatever indexes it already has.
		/// </summary>
		public void SetOwner(IAperturable owner)
		{
			if (owner == null)
			{
				SetOwner((IAperturable)null, m_frontAperturableFaceIndex, m_backAperturableFaceIndex);
				return;
			}

			if (m_frontAperturableFaceIndex < 0 || m_backAperturableFaceIndex < 0)
			{
				if (!IsOnesided)
				{
					SetAperturableFaceIndexes(owner);
				}
			}

			bool isOnesided = IsOnesided;
			SetOwner(owner, m_frontAperturableFaceIndex, m_backAperturableFaceIndex);
		}

		/// <summary>
		/// The back face is taken as the owner's face opposite the given front face index.
		/// </summary>
		public void SetOwner(IAperturable owner, int frontFaceIndex)
		{
			int backFaceIndex = owner.GetOppositeFace(frontFaceIndex);

			SetOwner(owner, frontFaceIndex, backFaceIndex);
		}

		/// <summary>
		/// The indexes are stored first, so later index getters return them instead of asking the
		/// owner. A front face is looked up only when its index is 0 or more and the owner has more
		/// than one face; otherwise it is null, and the private overload then drops FrontHalf. The
		/// back index is used unchecked, so it must be valid. For example, a single-faced host with
		/// front index -1 ends up with only the back half attached.
		/// </summary>
		public void SetOwner(IAperturable owner, int frontFaceIndex, int backFaceIndex)
		{
			if (owner != null)
			{
				bool isOnesided = IsOnesided;

				// save indexes
				this.m_frontAperturableFaceIndex = frontFaceIndex;
				this.m_backAperturableFaceIndex = backFaceIndex;

				ConstructionFace frontFace = frontFaceIndex >= 0 && owner.AllFaces.Count > 1 ? owner.AllFaces[frontFaceIndex] : null;
				ConstructionFace backFace = owner.AllFaces[backFaceIndex];

				SetOwner(owner, frontFace, backFace);
			}
			else
			{
				SetOwner((IAperturable)null, (ConstructionFace)null, (ConstructionFace)null);
			}
		}

		/// <summary>
		/// Any previous owner is detached first, clearing its face links, connectors and list
		/// entry. The aperture is then added to the new owner's Apertures list, and each half is
		/// added to its face's HalfsApertures list and bound to that face. OnSetOwner runs last,
		/// after all links exist.
		/// </summary>
		private void SetOwner(IAperturable owner, ConstructionFace frontFace, ConstructionFace backFace)
		{
			if (Owner != null)
				DisconnectFromPrevious();

			// set owner
			Owner = owner;

			// check if Owner is null
			if (Owner == null)
				return;

			// add child
			Owner.Apertures.Add(this);

			// connect half to faces
			if (FrontHalf != null)
			{
				if (frontFace == null)
				{
					// This drop is permanent: later SetOwner calls see FrontHalf as null, and
					// nothing here rebuilds it.
					FrontHalf = null;
				}
				else
				{
					frontFace.HalfsApertures.Add(FrontHalf);
					FrontHalf.Face = frontFace;
				}
			}

			if (BackHalf != null)
			{
				backFace.HalfsApertures.Add(BackHalf);
				BackHalf.Face = backFace;
			}

			OnSetOwner();
		}

		/// <summary>
		/// Hook that runs once the new owner and faces are linked; it does nothing by default.
		/// </summary>
		protected virtual void OnSetOwner()
		{
		}

		/// <summary>
		/// Clearing the indexes forces the next SetOwner or index read to take them from the owner
		/// again. The distance is zeroed without moving the shapes.
		/// </summary>
		public void ResetAfterDeserialization()
		{
			m_backAperturableFaceIndex = -1;
			m_frontAperturableFaceIndex = -1;

			m_distance = 0;
		}


		/// <summary>
		/// Reads the front and back faces the owner chooses for apertures and keeps only their
		/// Index values. It needs a non-null owner.
		/// </summary>
		private void SetAperturableFaceIndexes(IAperturable owner)
		{
			owner.GetApertureFaces(out ConstructionFace fr, out ConstructionFace bk);

			m_frontAperturableFaceIndex = fr.Index;
			m_backAperturableFaceIndex = bk.Index;
		}

		/// <summary>
		/// Resolved lazily and cached in the field. While the index is still unknown, Owner must be
		/// set.
		/// </summary>
		public int FrontAperturableFaceIndex
		{
			get
			{
				if (m_frontAperturableFaceIndex < 0)
					SetAperturableFaceIndexes(Owner);

				return m_frontAperturableFaceIndex;
			}
		}

		public int BackAperturableFaceIndex
		{
			get
			{
				if (m_backAperturableFaceIndex < 0)
					SetAperturableFaceIndexes(Owner);

				return m_backAperturableFaceIndex;
			}
		}
		

		/// <summary>
		/// Returns null when there is no front half. Otherwise it prefers the face already bound to
		/// the half, and falls back to the owner's AllFaces entry at the stored index, which may
		/// first be resolved from the owner.
		/// </summary>
		public ConstructionFace FrontAperturableFace
		{
			get
			{
				if (FrontHalf == null)
					return null;

				if (FrontHalf.Face != null)
					return FrontHalf.Face;

				if (Owner != null && FrontAperturableFaceIndex >= 0)
					return Owner.AllFaces[FrontAperturableFaceIndex];

				return null;
			}
		}


		/// <summary>
		/// Mirror of FrontAperturableFace for the back half.
		/// </summary>
		public ConstructionFace BackAperturableFace
		{
			get
			{
				if (BackHalf == null)
					return null;

				if (BackHalf.Face != null)
					return BackHalf.Face;

				if (Owner != null && BackAperturableFaceIndex >= 0)
					return Owner.AllFaces[BackAperturableFaceIndex];

				return null;
			}
		}

		/// <summary>
		/// Order matters. Faces are unlinked while Owner is still set, then the aperture leaves the
		/// owner's list, the connectors are cleared, and finally the owner reference is dropped.
		/// </summary>
		private void DisconnectFromPrevious()
		{
			if (Owner == null)
				return;

			ForcedDisconnect();

			// delete window from previous
			Owner.Apertures.Remove(this);

			// null connectors for this half
			if (FrontHalf != null)
				FrontHalf.Connector = null;
			if (BackHalf != null)
				BackHalf.Connector = null;

			// null owner
			Owner = null;
		}


		/// <summary>
		/// Unlinks only the halves' surfaces and face registrations. Owner and the owner's
		/// Apertures list stay as they are. Each half's face reference is cleared even when the
		/// face never listed that half.
		/// </summary>
		public void ForcedDisconnect()
		{
			if (FrontHalf != null)
			{
				FrontHalf.DisconectSurfaces();
				if (FrontHalf.Face != null && FrontHalf.Face.HalfsApertures.Contains(FrontHalf))
					FrontHalf.Face.HalfsApertures.Remove(FrontHalf);
				FrontHalf.Face = null;
			}

			if (BackHalf != null)
			{
				BackHalf.DisconectSurfaces();
				if (BackHalf.Face != null && BackHalf.Face.HalfsApertures.Contains(BackHalf))
					BackHalf.Face.HalfsApertures.Remove(BackHalf);
				BackHalf.Face = null;
			}
		}

		/// <summary>
		/// Empty by default, so Object3D stays null unless a derived class builds geometry here or
		/// SetGeometry supplies it.
		/// </summary>
		public virtual void ConstructGeometry()
		{
		}

		/// <summary>
		/// Hook for derived classes to take type-specific settings from another aperture; the base
		/// does nothing.
		/// </summary>
		public virtual void CopyParameters(Aperture aperture)
		{
		}

		/// <summary>
		/// Unlike the Width and Height setters, this leaves the shapes unscaled and runs no OnSet
		/// hook.
		/// </summary>
		protected void SetSizeSilent(double width, double height)
		{
			m_width = width;
			m_height = height;
		}

		/// <summary>
		/// The width is clamped to MinSize, then the shapes are scaled about their left edge: the
		/// translate, scale, translate sequence maps x to MinX + ratio × (x − MinX). For example, a
		/// shape spanning x 100..1000 with width 900, widened to 1800, gets ratio 2: its right edge
		/// moves to 1900 and its left edge stays at 100.
		/// </summary>
		protected void SetWidth(double width)
		{
			if (width < MinSize)
				width = MinSize;

			double offset = this.Shape.GetBounds().MinX;
			AffineTransform tr = new AffineTransform();
			tr.Translate(offset, 0);
			tr.Scale(width / Width, 1);
			tr.Translate(-offset, 0);

			Transform(tr, true);
			m_width = width;
		}

		/// <summary>
		/// Raw setters for the stored size. They do no clamping, move no shape and run no hook.
		/// </summary>
		public void _SetWidth(double value)
		{
			m_width = value;
		}

		public void _SetHeight(double value)
		{
			m_height = value;
		}

		protected virtual void OnSetWidth()
		{
		}

		protected virtual void OnSetHeight()
		{
		}

		protected virtual void OnSetMountingHeight()
		{
		}

		protected virtual void OnSetDistance()
		{
		}

		/// <summary>
		/// Lower bound that SetWidth and SetHeight enforce: asking for 150 gives 200 unless a
		/// derived class overrides this.
		/// </summary>
		public virtual double MinSize
		{
			get { return 200.0; }
		}

		/// <summary>
		/// Same as SetWidth but on the Y axis, anchored at the shape's bottom edge MinY, so the
		/// sill stays in place while the top moves.
		/// </summary>
		protected void SetHeight(double height)
		{
			if (height < MinSize)
				height = MinSize;

			double offset = this.Shape.GetBounds().MinY;
			AffineTransform tr = new AffineTransform();
			tr.Translate(0, offset);
			tr.Scale(1, height / Height);
			tr.Translate(0, -offset);

			Transform(tr, true);
			m_height = height;
		}

		/// <summary>
		/// Half of this value is added to Depth when BasePlane and Location are placed. Update adds
		/// the full value when it offsets the front half's top plane on flat hosts.
		/// </summary>
		public virtual double FrameThickness
		{
			get { return 0; }
		}

		/// <summary>
		/// Copy passes this to ApertureConstructor, so every concrete aperture that is copied must
		/// override it.
		/// </summary>
		public virtual ApertureTypes Type
		{
			get { throw new NotImplementedException("This property must be overridden in child classes."); }
		}

		/// <summary>
		/// Built on demand. After InvalidateGeometry, the next read calls ConstructGeometry.
		/// </summary>
		public Object3D Object3D
		{
			get
			{
				if (m_object3D == null)
					ConstructGeometry();

				return m_object3D;
			}
		}

		public void InvalidateGeometry()
		{
			m_object3D = null;
		}

		public void SetGeometry(Object3D obj)
		{
			m_object3D = obj;
		}

		/// <summary>
		/// Moves the halves along X by the change. For example, going from 300 to 500 shifts every
		/// shape by +200, and only then is the field updated and OnSetDistance called.
		/// </summary>
		public double Distance
		{
			get { return m_distance; }
			set
			{
				AffineTransform tr = new AffineTransform();
				tr.Translate(value - m_distance, 0);
				Transform(tr, true);

				m_distance = value;
				OnSetDistance();
			}
		}

		/// <summary>
		/// Stores the distance without moving any shape.
		/// </summary>
		public void _SetDistance(double value)
		{
			m_distance = value;
		}

		/// <summary>
		/// Pushes the base plane's origin back along its normal by Depth plus half the frame
		/// thickness. It returns the origin when no base plane can be found.
		/// </summary>
		public Point3D Location
		{
			get
			{
				if (BasePlane == null)
					return Point3D.Zero;
				return BasePlane.BasePoint - BasePlane.Normal * (Depth + FrameThickness/2);
			}
		}

		/// <summary>
		/// A forced work plane always wins. Otherwise the plane comes from the back half's face
		/// surface, chosen by surface kind: a plane surface uses its global plane, an arc-shaped
		/// face uses the back half's top plane reversed, and any other surface uses the plane at
		/// the shape's bounds center. A reversed owner flips the result. The origin is then pulled
		/// back by Depth + FrameThickness/2. The result is null when the back half has no face
		/// surface or either axis fails to normalize.
		/// </summary>
		public virtual Plane BasePlane
		{
			get
			{
				if (m_workPlane != null)
					return m_workPlane;

				if (BackHalf == null
					|| BackHalf.Face == null
					|| BackHalf.Face.Surface == null)
					return null;

				Plane p;
				PlaneSurface ps = BackHalf.Face.Surface as PlaneSurface;
				if (ps != null)
				{
					p = ps.GlobalPlane.Clone();
				}
				else if (BackHalf.Face.Shape is Arc2D)
				{
					p = BackHalf.TopPlane.Clone();
					p.Reverse();
				}
				else
				{
					Point2D center = Shape.GetBounds().Center;
					p = BackHalf.Face.Surface.GetPlaneAt(center).Clone();
				}

				// Assign reversed property to level reversed property
				if (Owner != null && Owner.Reversed)
				{
					p.Reverse();
					p.Reversed = true;
				}

				p.BasePoint -= p.Normal * (Depth + FrameThickness / 2);
				if (!p.OrtX.Normalize())
					return null;
				if (!p.OrtY.Normalize())
					return null;

				return p;
			}
		}

		/// <summary>
		/// Either argument may be null, which removes that override. The hook runs after both
		/// fields are set.
		/// </summary>
		public void SetForcedParams(Plane plane, Area shape)
		{
			m_workPlane = plane != null ? plane.Clone() : null;
			m_workShape = shape != null ? shape.Clone() : null;

			OnSetForcedParams();
		}

		protected virtual void OnSetForcedParams()
		{
		}

		/// <summary>
		/// Shifts the halves vertically by the change. For example, from 0 to 1000 lifts them by
		/// 1000, and the new value is stored afterwards.
		/// </summary>
		public double MountingHeight
		{
			get { return m_mountingHeight; }
			set
			{
				AffineTransform tr = new AffineTransform();
				tr.Translate(0, value - m_mountingHeight);
				Transform(tr, true);

				m_mountingHeight = value;
				OnSetMountingHeight();
			}
		}

		/// <summary>
		/// Stores the value without moving any shape.
		/// </summary>
		public void _SetMountingHeight(double value)
		{
			m_mountingHeight = value;
		}

		/// <summary>
		/// A plain field: changing it moves no shape. Update and BasePlane read it the next time
		/// they run.
		/// </summary>
		public double Depth
		{
			get { return m_depth; }
			set { m_depth = value; }
		}

		/// <summary>
		/// Without a front half, this is Depth. With an owner on a level, the owner decides.
		/// Otherwise it falls back to the default door thickness.
		/// </summary>
		public double Thickness
		{
			get
			{
				if (FrontHalf == null)
					return Depth;

				if (Owner != null && Owner.Level != null)
					return Owner.GetApertureThickness(this);

				return ApertureConstructor.DefaultDoorThickness;
			}
		}

		/// <summary>
		/// Priority: forced shape, then the front half's shape, then the back half's shape. It is
		/// null only when all three are missing.
		/// </summary>
		public Area Shape
		{
			get
			{
				if (m_workShape != null)
					return m_workShape;

				if (FrontHalf != null)
					return FrontHalf.Shape;

				if (BackHalf != null)
					return BackHalf.Shape;

				return null;
			}
		}

		// Global area of aperture on the floor
		Area m_shapeOnGround;
		/// <summary>
		/// The cached footprint is returned if present. A horizontal base plane calls Update, which
		/// stores the transformed area through UpdateShapeOnGround. Otherwise a quadrilateral inner
		/// start → inner end → outer end → outer start is built from the corner points; reading
		/// them may itself call Update. If any corner is NaN, an empty area is cached instead.
		/// </summary>
		public Area ShapeOnGround
		{
			get
			{
				if (m_shapeOnGround != null)
					return m_shapeOnGround;

				if (GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
				{
					Update();
				}
				// Assign ShapeOnGround only if all points have values
				else if(!InnerStartPoint.IsNaN() && !InnerEndPoint.IsNaN() && !OuterStartPoint.IsNaN() && !OuterEndPoint.IsNaN())
				{
					GeneralPath gp = new GeneralPath();
					gp.MoveTo(InnerStartPoint);
					gp.LineTo(InnerEndPoint);
					gp.LineTo(OuterEndPoint);
					gp.LineTo(OuterStartPoint);
					gp.ClosePath();
					m_shapeOnGround = new Area(gp);
				}
				else
				{
					m_shapeOnGround = new Area();
				}

				return m_shapeOnGround;
			}
		}

		// Local area of aperture on the floor
		[NonSerialized]
		Area m_localShapeOnGround = new Area();
		/// <summary>
		/// Starts as an empty area, so before any Update it returns empty rather than null. Update
		/// runs only when the field has become null.
		/// </summary>
		public Area LocalShapeOnGround
		{
			get
			{
				// при изменении параметров ShapeOnGround может обнулится в EllipticalArc
				// поэтому отслеживаем NULL и вызываем Update
				if (m_localShapeOnGround == null)
					Update();
				return m_localShapeOnGround;
			}
		}

		/// <summary>
		/// Each corner getter calls Update when its field is NaN. If Update does not fill that
		/// corner, the value stays NaN.
		/// </summary>
		public Point2D InnerStartPoint
		{
			get
			{
				if (m_innerStartPoint.IsNaN())
					Update();
				return m_innerStartPoint;
			}
		}

		public Point2D InnerEndPoint
		{
			get
			{
				if (m_innerEndPoint.IsNaN())
					Update();
				return m_innerEndPoint;
			}
		}

		public Point2D OuterEndPoint
		{
			get
			{
				if (m_outerEndPoint.IsNaN())
					Update();
				return m_outerEndPoint;
			}
		}

		public Point2D OuterStartPoint
		{
			get
			{
				if (m_outerStartPoint.IsNaN())
					Update();
				return m_outerStartPoint;
			}
		}

		/// <summary>
		/// The back face is checked first, then the front face; with neither, the result is false.
		/// </summary>
		public bool IsHorizontal()
		{
			ConstructionFace backApFace = BackAperturableFace;
			if (backApFace != null)
				return backApFace.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal;

			ConstructionFace frontApFace = FrontAperturableFace;
			if (frontApFace != null)
				return frontApFace.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal;

			return false;
		}

		/// <summary>
		/// Only horizontal apertures hosted by a Mural are affected. Each stored index is rewritten
		/// to the current position of the mural's TopFace or BottomFace in AllFaces. A face that is
		/// neither of these leaves its index as it was.
		/// </summary>
		public void UpdateHorizontalApertureFaceIndexes()
		{
			if (!IsHorizontal())
				return;

			Mural mural = Owner as Mural;
			// update aperture face indexes for horizontal wall apertures
			if (mural != null)
			{
				if (BackAperturableFace == mural.TopFace)
				{
					m_backAperturableFaceIndex = mural.AllFaces.IndexOf(mural.TopFace);
				}
				else if (BackAperturableFace == mural.BottomFace)
				{
					m_backAperturableFaceIndex = mural.AllFaces.IndexOf(mural.BottomFace);
				}
				if (FrontAperturableFace == mural.TopFace)
				{
					m_frontAperturableFaceIndex = mural.AllFaces.IndexOf(mural.TopFace);
				}
				else if (FrontAperturableFace == mural.BottomFace)
				{
					m_frontAperturableFaceIndex = mural.AllFaces.IndexOf(mural.BottomFace);
				}
			}
		}


		/// <summary>
		/// Calculates area on the floor which aperture occupies
		/// </summary>
		public virtual Area CalculateFloorShape()
		{
			// With no owner the result is empty. A horizontal opening simply returns a copy of its
			// shape. Otherwise every face of each half is projected onto the owner's ground plane
			// and the results are combined.
			if (Owner == null)
				return Area.Empty;

			Plane groundPlane = Owner.GroundPlane;
			Area floorShape = new Area();

			if (GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
			{
				floorShape = Shape.Clone();
				return floorShape;
			}


			if (FrontHalf != null)
			{
				bool isArc2D = FrontAperturableFace != null && FrontAperturableFace.Shape is Arc2D;

				foreach (ConstructionFace face in FrontHalf.Faces)
				{
					if (isArc2D)
					{
						// On arc hosts, only faces whose normal at the origin has a dot product
						// with +Z within 1e-6 of 1 are projected. A normal of (0,0,1) gives 1 and
						// is kept; (0,0,−1) gives −1 and a horizontal normal gives 0, so both are
						// skipped.
						if (!(Math.Abs(face.Surface.GetNormalAt(Point2D.Zero) * Vector3D.OrtZ - 1) > 0.000001))
							floorShape.Add(groundPlane.Project2(face.Surface.MainRegion.Area, face.Surface));
					}
					else
						floorShape.Add(groundPlane.Project2(face.Surface));
				}
			}

			if (BackHalf != null)
			{
				bool isArc2D = BackAperturableFace != null && BackAperturableFace.Shape is Arc2D;

				foreach (ConstructionFace face in BackHalf.Faces)
				{
					if (isArc2D)
					{
						if (!(Math.Abs(face.Surface.GetNormalAt(Point2D.Zero) * Vector3D.OrtZ - 1) > 0.000001))
							floorShape.Add(groundPlane.Project2(face.Surface.MainRegion.Area, face.Surface));
					}
					else
						floorShape.Add(groundPlane.Project2(face.Surface));
				}
			}

			return floorShape;
		}

		/// <summary>
		/// An empty footprint nulls the global shape and returns, leaving the local shape and
		/// corner points unchanged. Otherwise the footprint is moved to global coordinates, then
		/// turned by minus the host face angle so its bounds lie along the face. Those bounds
		/// become the local shape and supply the corner points, which are rotated back by the
		/// angle.
		/// </summary>
		protected void UpdateShapeOnGround()
		{
			// Calculate + Set ShapeOnGround
			Area shape = CalculateFloorShape();

			if (Area.IsNullOrEmpty(shape))
			{
				m_shapeOnGround = null;
				return;
			}

			// Приведение координат окна, находящегося над крышей, к УСК
			RoofDormer dormer = Owner as RoofDormer;
			Construction construction = dormer ?? Owner as Construction;
			// Dormers and constructions supply their own 2D matrix. Any other owner is cast to
			// IConnectable, so such an owner must implement it, otherwise the explicit cast
			// throws.
			AffineTransform matrix = construction != null ? construction.GetMatrix2D() : new XYTransformable((IConnectable)Owner, shape).Matrix;

			// A horizontal opening keeps the untransformed footprint as its local shape and skips
			// the corner points.
			if (GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
			{
				m_shapeOnGround = matrix.CreateTransformedArea(shape);
				m_localShapeOnGround = shape;
				return;
			}

			// A dormer's matrix is replaced: it moves to the ground plane origin, shifts outward
			// along the roof face normal by Thickness, and rotates by the roof face direction.
			if (dormer != null)
			{
				var offset = dormer.RoofBevel.RoomFace.Normal * Thickness;
				matrix = AffineTransform.GetTranslateInstance(new Vector2D(Point2D.Zero, dormer.GroundPlane.BasePoint.ToPointXY()) + offset);
				matrix.Rotate(dormer.RoofBevel.RoomFace.GlobalDirection.GetAngle(Vector2D.OrtX));
			}

			shape = matrix.CreateTransformedArea(shape);

			ConstructionFace backFace = BackAperturableFace;
			Vector2D dir;
			// The reference direction comes from the roof face for roof bevels, +X for dormers,
			// and the back face for everything else. It is then carried through the same matrix as
			// the shape.
			if (Owner is RoofBevel)
				dir = ((RoofBevel)Owner).RoomFace.Direction;
			else
				dir = dormer != null ? Vector2D.OrtX : backFace.Direction;
			dir = matrix.Transform(dir);
			double angle = dir.GetAngle(Vector2D.OrtX);
			AffineTransform tr1 = new AffineTransform();
			tr1.Rotate(-angle);
			Rectangle2D bounds = tr1.CreateTransformedArea(shape).GetBounds();

			// We don't use slanted bounds for arc shapes
			var isArc2D = backFace.Shape is Arc2D;
			// Arc hosts keep the curved outline, derotated, instead of its bounds. Their corner
			// points are set by Update from the arc points rather than here.
			if (isArc2D)
			{
				shape = AreaTools.RemoveRepeatingPoints(shape);
				//Use rounded up Sill 
				m_localShapeOnGround = tr1.CreateTransformedArea(shape);
			}
			else
			{
				m_localShapeOnGround = new Area(bounds);
			}

			AffineTransform tr2 = new AffineTransform();
			tr2.Rotate(angle);

			// Inner corners use MinY and outer corners use MaxY; start uses MaxX and end uses
			// MinX. For example, derotated bounds x 0..900, y 0..250 give inner start (900,0),
			// inner end (0,0), outer start (900,250) and outer end (0,250), before they are
			// rotated back.
			if (!isArc2D)
			{
				m_innerStartPoint = tr2.Transform(new Point2D(bounds.MaxX, bounds.MinY));
				m_innerEndPoint = tr2.Transform(new Point2D(bounds.MinX, bounds.MinY));
				m_outerStartPoint = tr2.Transform(new Point2D(bounds.MaxX, bounds.MaxY));
				m_outerEndPoint = tr2.Transform(new Point2D(bounds.MinX, bounds.MaxY));
			}

			// Corner openings replace their edge points with host face end points, so both
			// aperturable faces must exist here.
			if (EnabledLeftCorner)
			{
				m_innerEndPoint = FrontAperturableFace.EndPoint;
				m_outerEndPoint = BackAperturableFace.StartPoint;
			}

			if (EnabledRightCorner)
			{
				m_innerStartPoint = FrontAperturableFace.StartPoint;
				m_outerStartPoint = BackAperturableFace.EndPoint;
			}

			// For flat hosts the global footprint is nulled, so the ShapeOnGround getter rebuilds
			// it as a quadrilateral from the corner points.
			m_shapeOnGround = isArc2D ? shape : null;
		}


		#region Update

		/// <summary>
		/// Update rebuilds the opening from its host faces. With no faces, both half updates are
		/// skipped, but geometry is still rebuilt and the footprint refreshed. For each half it
		/// derives TopPlane, BottomPlane and BasePlane from the host surface plane, applies owner
		/// reversal, and updates the half. When four outline points exist (arc host or corner
		/// opening), it also reshapes the half's faces and resizes its connection region. The
		/// footprint is computed last because it reads the faces bound above.
		/// </summary>
		public override void Update()
		{
			// Wall faces of host construction
			ConstructionFace frontFace = FrontAperturableFace;
			ConstructionFace backFace = BackAperturableFace;

			// This flag is passed as the parallel-cut switch to the arc calculations. Back-only
			// openings are cut with a chord of exactly Width on the face.
			bool bf = FrontHalf == null;

			// if simple
			bool noFaces = frontFace == null && backFace == null;

			Construction construction = Owner as Construction;
			//note fake apertures shouldn't be reversed because of a fake wall wich's revirsed too!
			bool isRealAperture = true;
			if (backFace != null
				&& backFace.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal
				&& construction is NaturalPlate)
				isRealAperture = false;

			// The center of the shape bounds is the 2D sample point for GetPlaneAt on the
			// flat-host path.
			Point2D centerPoint2D = Shape.GetBounds().Center;
			double real = double.NaN;
			double val = double.NaN;
			double distance = m_distance;
			// The sign is −1 when the front arc is smaller than the back arc, or, for back-only
			// openings, when the host Wall has a negative radius. It flips the normal offsets and
			// the signed radius passed to the face shaping.
			int sign = 1;

			// ===================
			// Front window half
			if (FrontHalf != null && !noFaces)
			{
				if (FrontHalf.Face != frontFace)
					FrontHalf.Face = frontFace;

				// A front half requires a back face: noFaces only excludes the case where both
				// faces are null.
				Arc2D backArc2D = backFace.Shape as Arc2D;
				Point2D startPoint = centerPoint2D;
				Point2D endPoint = centerPoint2D;

				Plane surfacePlane = null;
				Plane faceSurfaceBasePlane = frontFace.Surface.GetPlaneAt(endPoint);

				bool isArc2D = false;
				// On flat hosts the front half's top plane sits Depth + FrameThickness inside the
				// back face. When both faces are arcs, the offset drops to Depth.
				double backHalfDepth = Depth + FrameThickness;
				List<Point2D> pts = new List<Point2D>();
				double radius = double.NaN;


				// Construction on circle
				if (backArc2D != null)
				{
					isArc2D = true;
					Arc2D frontArc2D = frontFace.Shape as Arc2D;

					// if front & back arc2D -> set backHalf depth = depth!
					if (frontArc2D != null)
					{
						backHalfDepth = Depth;

						if (frontArc2D.Radius < backArc2D.Radius)
							sign = -1;
						
						// Returns the front base plane, the bottom plane, the angular extent, the
						// arc distance along the front face, and the depth between faces measured
						// along the opening's center.
						CalculateFrontHalfPlanesWithArcAperturableFace(backFace, frontFace, bf, pts, out surfacePlane,
							out faceSurfaceBasePlane, out val, out distance, out real);
						radius = frontArc2D.Radius;
					}
				}
				// Construction not on circle, corner aperture
				else if (backFace is WallFace && IsCornerAperture())
					CalculateCornerWindowBasePoints(backFace as WallFace, pts, true);

				// Construction not on circle
				if (surfacePlane == null)
					surfacePlane = backFace.Surface.GetPlaneAt(startPoint);

				// Assign reversed property to level reversed property
				if (Owner.Reversed)
				{
					surfacePlane.Reverse();
					surfacePlane.Reversed = true;
				}
				if (!isRealAperture)
				{
					surfacePlane.ReverseOrtY();
					surfacePlane.Reversed = false;
				}

				// The front half's top plane is placed where it meets the back half, that far
				// inside the back face.
				Plane frontHalfTopPlane = surfacePlane.Clone();
				frontHalfTopPlane.Shift(-backHalfDepth);
				FrontHalf.TopPlane = frontHalfTopPlane;

				// On flat hosts the wall depth is measured directly: a point on the front surface
				// is projected onto the back surface and the gap taken. For parallel faces 250
				// apart, real is 250 and the base plane lands on the front face.
				if (double.IsNaN(real))
				{
					Point3D p = frontFace.Surface.TransformTo3D(endPoint);
					Point2D p2 = backFace.Surface.Project(p);
					Point3D p3 = backFace.Surface.TransformTo3D(p2);
					real = p.Distance(p3);
				}

				surfacePlane.Shift(-real);
				FrontHalf.BasePlane = surfacePlane;

				// The bottom plane is the front surface plane turned around.
				faceSurfaceBasePlane.Reverse();
				// Assign reversed property to level reversed property
				if (!isRealAperture)
				{
					faceSurfaceBasePlane.ReverseOrtY();
					faceSurfaceBasePlane.Reversed = false;
				}

				FrontHalf.BottomPlane = faceSurfaceBasePlane;

				// Both halves share the owner's connector, and the global connector parameters are
				// copied from the construction.
				FrontHalf.Connector = Owner.Connector;
				if (construction != null)
					construction.GlobalConnector.SetParametersTo(FrontHalf.GlobalConnector);

				FrontHalf.Update();

				// Four points exist only for arc-on-arc hosts or corner openings; plain flat
				// openings keep the outlines the half built itself.
				if (pts.Count == 4)
				{
					if (isArc2D)
					{
						// Смешивание половин Fr & Bk
						if (FrontHalf.Face != null)
							FrontHalf?.BottomFace.Surface.Connect(FrontHalf?.Face.Surface, true, true);

						SetFrontHalfFacesShapes(FrontHalf, pts, sign * radius);

						SetConnectionRegionArea(FrontHalf.BottomFace, val, radius, distance);
					}
					else
					{
						SetHalfFacesShapes(FrontHalf, pts);

						// if corner
						distance = EnabledLeftCorner ? FrontAperturableFace.StartPoint.Distance(pts[3]) : 0;
						SetConnectionRegionArea(FrontHalf.BottomFace, pts[0].Distance(pts[3]), radius, distance);
					}
				}
			}

			// ===================
			// Back window half
			if (BackHalf != null && !noFaces)
			{
				if (BackHalf.Face != backFace)
					BackHalf.Face = backFace;

				// The back half always spans exactly Depth inward from the back face, regardless
				// of frame thickness.
				double backHalfDepth = Depth;

				Arc2D backArc2D = backFace.Shape as Arc2D;
				Plane backHalfSurfacePlane = null;
				List<Point2D> pts = new List<Point2D>();

				// Construction on circle
				if (backArc2D != null)
				{
					if (FrontHalf == null && Owner is Wall && (Owner as Wall).Radius < 0)
						sign = -1;
					CalculateBackHalfPlanesWithArcAperturableFace(backFace, bf, sign, pts, out backHalfSurfacePlane, out val);
				}
				// Construction not on circle
				else if (backFace is WallFace && IsCornerAperture())
					CalculateCornerWindowBasePoints(backFace as WallFace, pts, false);

				// Construction not on circle
				if (backHalfSurfacePlane == null)
					backHalfSurfacePlane = backFace.Surface.GetPlaneAt(Shape.GetBounds().Center);

				// Assign reversed property to level reversed property
				if (Owner.Reversed)
				{
					backHalfSurfacePlane.Reverse();
					backHalfSurfacePlane.Reversed = true;
				}
				if(!isRealAperture)
				{
					backHalfSurfacePlane.ReverseOrtY();
					backHalfSurfacePlane.Reversed = false;
				}

				// The top plane lies on the back face, facing outward. The bottom and base planes
				// are both moved Depth inward.
				Plane backHalfTopPlane = backHalfSurfacePlane.Clone();
				backHalfTopPlane.Reverse();
				BackHalf.TopPlane = backHalfTopPlane;

				Plane backHalfBottomPlane = backHalfSurfacePlane.Clone();
				backHalfBottomPlane.Shift(-backHalfDepth);
				BackHalf.BottomPlane = backHalfBottomPlane;

				backHalfSurfacePlane.Shift(-backHalfDepth);
				BackHalf.BasePlane = backHalfSurfacePlane;

				BackHalf.Connector = Owner.Connector;
				if (construction != null)
					construction.GlobalConnector.SetParametersTo(BackHalf.GlobalConnector);

				BackHalf.Update();

				if (pts.Count == 4)
				{
					if (backArc2D != null)
					{
						// Смешивание половин Fr & Bk
						if(BackHalf.Face != null)
							BackHalf?.TopFace.Surface.Connect(BackHalf?.Face.Surface, true, true);

						SetBackHalfFacesShapes(BackHalf, pts, sign * backArc2D.Radius);

						SetConnectionRegionArea(BackHalf.TopFace, val, backArc2D.Radius, m_distance);

						// Arc corners come from the computed outline: the inner offset points
						// become the inner corners and the two chord points on the arc become the
						// outer corners.
						m_innerEndPoint = pts[0];
						m_outerEndPoint = pts[1];
						m_outerStartPoint = pts[2];
						m_innerStartPoint = pts[3];
					}
					else
					{
						SetHalfFacesShapes(BackHalf, pts);

						// Left-corner openings start their connection region at 0; others start at
						// Distance.
						double distance1 = EnabledLeftCorner ? 0 : Distance;

						SetConnectionRegionArea(BackHalf.TopFace, pts[1].Distance(pts[2]), double.NaN, distance1);
					}
				}
			}

			// StartPartialUpdate suppresses this rebuild until EndPartialUpdate.
			if (!PartialUpdate)
				ApertureConstructor.RecreateGeometry(this);

			UpdateShapeOnGround();
		}

		public Boolean IsCornerAperture()
		{
			return EnabledLeftCorner || EnabledRightCorner;
		}

		/// <summary>
		/// Used when both host faces are arcs. The back-face chord and its bisector normal are
		/// computed first. The front base plane starts Distance + Width/2 before the chord midpoint
		/// point on the back arc. The returned distance is then recomputed as arc length on the
		/// front face: the angle from its start to the normal, minus half the extent, times the
		/// front radius. With back radius 5000, front radius 5300, Width 1000 and Depth 150, the
		/// extent is about 0.1936 rad and maxDepth is 5300·cos(0.0968) − 5000 ≈ 275.
		/// </summary>
		private void CalculateFrontHalfPlanesWithArcAperturableFace(
			ConstructionFace backFace, ConstructionFace frontFace,
			Boolean parallelCut, List<Point2D> points, out Plane basePlane, out Plane bottomPlane, out double extent, out double distance, out double maxDepth)
		{
			Arc2D frontFaceArc = (Arc2D)frontFace.Shape;
			Arc2D backFaceArc = (Arc2D)backFace.Shape;
			int sign = (frontFaceArc.Radius < backFaceArc.Radius ? -1 : 1);
			distance = m_distance;
			Point2D fp1, fp2;
			Vector2D bpDir, normal;

			CalculateApertureLocationOnArcFace(sign, backFaceArc.Radius, backFaceArc.Center, backFace.StartPoint, parallelCut, out fp1, out fp2, out bpDir, out normal, out extent);

			double halfExtent = extent / 2;
			Point2D limit1 = backFaceArc.Center + normal * backFaceArc.Radius;

			Point2D backHalfStartPoint = limit1 - bpDir * (distance + Width / 2);
			basePlane = new Plane(new Point3D(backHalfStartPoint, 0), new Vector3D(bpDir, 0), backFace.Construction.BasePlane.Normal, backFace.Surface.Reversed);

			double depth = Depth;
			Vector2D tmp = new Vector2D(frontFaceArc.Center, frontFace.StartPoint);
			Vector2D n1 = normal * frontFaceArc.Radius;
			double angle = Math.Abs(tmp.GetAngle(n1));
			distance = Math.Abs(angle - halfExtent) * frontFaceArc.Radius;
			
			// A parallel cut measures depth to where a chord of width Width meets the front
			// circle. A concave front (sign −1) uses the radius difference. Otherwise it uses the
			// front radius projected onto the bisector.
			maxDepth = parallelCut ? Math.Sqrt(frontFaceArc.Radius * frontFaceArc.Radius - Width * Width / 4) - backFaceArc.Radius :
							(sign < 0 ? backFaceArc.Radius - frontFaceArc.Radius : frontFaceArc.Radius * Math.Cos(halfExtent) - backFaceArc.Radius);
			double normalPathLength = parallelCut ? Width / 2 : frontFaceArc.Radius * (sign < 0 ? Math.Tan(halfExtent) : Math.Sin(halfExtent));
			Point2D frontHalfStartPoint = frontFaceArc.Center + normal * (backFaceArc.Radius + sign * maxDepth) + bpDir * (distance + normalPathLength);
			bottomPlane = new Plane(new Point3D(frontHalfStartPoint, 0), -new Vector3D(bpDir, 0), frontFace.Construction.BasePlane.Normal, frontFace.Surface.Reversed);

			Point2D fp3 = frontFaceArc.Center + normal * frontFaceArc.Radius * Math.Cos(halfExtent);
			if (sign < 0)
				normalPathLength = frontFaceArc.Radius * Math.Sin(halfExtent);
			// The points go in order: front-side start, inner left at Depth, inner right at Depth,
			// front-side end.
			points.Add(fp3 - normalPathLength * bpDir);
			points.Add(limit1 + sign * depth * normal - bpDir * Width/2);
			points.Add(limit1 + sign * depth * normal + bpDir * Width/2);
			points.Add(fp3 + normalPathLength * bpDir);
		}

		/// <summary>
		/// Outline order for the back half on an arc face: inner left at Depth along the normal,
		/// the chord start on the arc, the chord end, then inner right. The base plane starts
		/// Distance + Width/2 before the chord midpoint point.
		/// </summary>
		private void CalculateBackHalfPlanesWithArcAperturableFace(
			ConstructionFace backFace,
			Boolean parallelCut, int sign, 
			List<Point2D> points,
			out Plane basePlane, out double extent)
		{
			Arc2D backFaceArc = (Arc2D)backFace.Shape;
			Point2D fp1, fp2;
			Vector2D bpDir, normal;
			CalculateApertureLocationOnArcFace(sign, backFaceArc.Radius, backFaceArc.Center, backFace.StartPoint, parallelCut, out fp1, out fp2, out bpDir, out normal, out extent);

			Point2D limit1 = backFaceArc.Center + normal * backFaceArc.Radius;
			Point2D backHalfStartPoint = limit1 - bpDir * (m_distance + Width / 2);
			basePlane = new Plane(new Point3D(backHalfStartPoint, 0), new Vector3D(bpDir, 0), backFace.Construction.BasePlane.Normal, backFace.Surface.Reversed);

			points.Add(limit1 + sign * Depth * normal - bpDir * Width/2);
			points.Add(fp1);
			points.Add(fp2);
			points.Add(limit1 + sign * Depth * normal + bpDir * Width/2);
		}

		/// <summary>
		/// Distance becomes an angle from the face start (arc length divided by radius): 1000 on a
		/// radius of 5000 gives 0.2 rad. Half the chord angle is asin(Width / 2h). With
		/// parallelCut, h is the radius, so the chord equals Width: 2·5000·sin(asin 0.1) = 1000.
		/// Otherwise h = √(W²/4 + (R + sign·Depth)²), giving about 5174 for Depth 150, alpha ≈
		/// 0.0968 and a face chord of about 966. Width is then reached at Depth.
		/// </summary>
		private void CalculateApertureLocationOnArcFace(int sign, double radius, Point2D arcCenter, Point2D faceStartPoint,
			Boolean parallelCut, out Point2D startAperturePoint, out Point2D endAperturePoint, out Vector2D direction, out Vector2D normal, out double extent)
		{
			double distance = m_distance;
			double half = sign * distance / (radius);
			Vector2D tmp = new Vector2D(arcCenter, faceStartPoint);
			Vector2D tmp1 = tmp.Rotate(half);
			Point2D fp1 = arcCenter + tmp1;

			// calculate hypotenuse base on width / 2 and depth
			double depth = parallelCut ? radius : radius + sign * Depth;
			double hypotenuse = parallelCut ? radius : Math.Sqrt((Width * Width / 4) + (depth * depth));
			// alpha = arcsin(leg / hypotenuse)
			double alpha = Math.Asin(Width / (2 * hypotenuse));
			
			extent = alpha * 2;
			Vector2D tmp2 = tmp1.Rotate(sign * extent);
			Point2D fp2 = arcCenter + tmp2;

			// Rotating the start ray by alpha gives the bisector, which is the unit normal through
			// the chord midpoint.
			normal = tmp1.Rotate(sign * alpha);
			normal.Normalize();

			direction = new Vector2D(fp1, fp2);
			direction.Normalize();

			startAperturePoint = fp1;
			endAperturePoint = fp2;
		}

		/// <summary>
		/// Returns silently unless both counts are 4. Faces 0 and 2 are the sides, face 1 the top
		/// and face 3 the bottom. The sagitta offsets the sill base points; for example, radius
		/// 5300 with halfwidth 500 gives 5300 − √(5300² − 500²) ≈ 23.6. A negative radius gives a
		/// sagitta of 0.
		/// </summary>
		private void SetFrontHalfFacesShapes(HalfAperture halfAperture, List<Point2D> points, double radius)
		{
			if (halfAperture.Faces.Count != 4 || points.Count != 4)
				return;

			SetSideFacesShapes(halfAperture.Faces[0], halfAperture.Faces[2], points);

			ConstructionFace topFace = halfAperture.Faces[1];
			ConstructionFace bottomFace = halfAperture.Faces[3];

			PlaneSurface topSurface = topFace.Surface as PlaneSurface;
			if (topSurface == null)
				return;

			PlaneSurface bottomSurface = bottomFace.Surface as PlaneSurface;
			if (bottomSurface == null)
				return;

			Point2D fp1 = points[0];
			Point2D fp2 = points[1];
			Point2D fp3 = points[2];
			Point2D fp4 = points[3];

			double halfwidth = fp1.Distance(fp4) / 2;
			double archPartHeight = double.IsNaN(radius) || radius < 0 ? 0 : radius - Math.Sqrt(radius * radius - halfwidth * halfwidth);

			GeneralPath pth = CalculateApertureArcSillArea(points, radius, false);

			Vector2D dir = new Vector2D(fp2, fp3);
			dir.Normalize();
			Vector2D normal = dir.Normal();

			Vector2D move = Vector2D.Zero;
			// Concave arcs shift the base points by the excess of the chord's half length over
			// halfwidth: forward for the bottom surface, backward for the top.
			if (radius < 0)
			{
				move = ((fp2.Distance(fp3) / 2 - halfwidth) * dir);
			}

			// Top and bottom get the same sill outline. The bottom flips both axes; the top flips
			// only Y.
			bottomSurface.MainRegion.FullArea = new Area(pth);
			bottomSurface.MainRegion.SetArea(new Area(pth));
			bottomSurface.Plane.OrtX = -new Vector3D(dir, bottomSurface.Plane.OrtX.Z);
			bottomSurface.Plane.OrtY = -new Vector3D(normal, bottomSurface.Plane.OrtY.Z);
			bottomSurface.Plane.BasePoint = new Point3D(fp4 + normal * archPartHeight + move, bottomSurface.Plane.BasePoint.Z);

			topSurface.MainRegion.FullArea = new Area(pth);
			topSurface.MainRegion.SetArea(new Area(pth));
			topSurface.Plane.OrtX = new Vector3D(dir, topSurface.Plane.OrtX.Z);
			topSurface.Plane.OrtY = -new Vector3D(normal, topSurface.Plane.OrtY.Z);
			topSurface.Plane.BasePoint = new Point3D(fp1 + normal * archPartHeight - move, topSurface.Plane.BasePoint.Z);
		}

		/// <summary>
		/// Acts only when the face's main region has exactly one connection. The opposite region,
		/// on the host side, is rescaled to the opening's width along the face: extent itself, or
		/// extent × radius for arcs. It is then moved to start at distance. The face's own region
		/// gets width 2R·tan(extent/2) on arcs. For example, extent 0.1936 and radius 5000 give
		/// about 968 on the host and about 971 on the face, centred by half the difference.
		/// </summary>
		private void SetConnectionRegionArea(ConstructionFace face, double extent, double radius, double distance)
		{
			if (face == null || face.Surface.MainRegion.Connections.Count != 1)
				return;

			ConnectionRegion connRegion = ((ConnectionRegion)face.Surface.MainRegion.Connections[0]).Opposite;
			Area connRegionArea = connRegion.FullArea;
			Rectangle2D connRegionBounds = connRegionArea.GetBounds();

			double width = double.IsNaN(radius) ? extent : extent * radius;

			// The area is moved to x = 0 before scaling, so the scale changes only its width and
			// not its position.
			Area tmpA = connRegionArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(-connRegionBounds.X, 0));
			tmpA = tmpA.CreateTransformedArea(AffineTransform.GetScaleInstance(width / connRegionBounds.Width, 1));
			connRegionBounds = tmpA.GetBounds();
			tmpA = tmpA.CreateTransformedArea(AffineTransform.GetTranslateInstance(-connRegionBounds.X + distance, 0));

			connRegion.FullArea = tmpA;

			if (!double.IsNaN(radius))
				width = 2 * radius * Math.Tan(extent / 2);
			connRegionBounds = face.Surface.MainRegion.Area.GetBounds();
			double move = !double.IsNaN(radius) ? (width - connRegionBounds.Width) / 2 : 0;
			connRegionBounds = face.Surface.MainRegion.Area.GetBounds();
			tmpA = face.Surface.MainRegion.Area.CreateTransformedArea(AffineTransform.GetTranslateInstance(-connRegionBounds.X, 0));
			tmpA = tmpA.CreateTransformedArea(AffineTransform.GetScaleInstance(width / connRegionBounds.Width, 1));
			tmpA = tmpA.CreateTransformedArea(AffineTransform.GetTranslateInstance(-distance - width + move, 0));

			face.Surface.MainRegion.FullArea = tmpA;
		}


		/// <summary>
		/// The left side follows points 0→1 and the right side points 2→3, reversed. Non-planar
		/// surfaces are left untouched.
		/// </summary>
		private void SetSideFacesShapes(ConstructionFace leftFace, ConstructionFace rightFace, List<Point2D> points)
		{
			PlaneSurface leftFrontFace = leftFace.Surface as PlaneSurface;
			if (leftFrontFace == null)
				return;

			PlaneSurface rightBackFace = rightFace.Surface as PlaneSurface;
			if (rightBackFace == null)
				return;

			// Front face sides
			SetSideFacePlane(points[0], points[1], leftFrontFace, false);
			SetSideFacePlane(points[2], points[3], rightBackFace, true);
		}

		/// <summary>
		/// Points equal within 1e-6 keep the existing plane and get a zero-width region. Otherwise
		/// the plane's X axis runs opposite to p1→p2 and the construction corrects its orientation.
		/// The region is length × construction thickness: x −bb..0, y 0..T normally, or x 0..bb, y
		/// −T..0 when reversed. For example, p1 (0,0) to p2 (0,250) gives bb = 250.
		/// </summary>
		private void SetSideFacePlane(Point2D p1, Point2D p2, PlaneSurface surface, bool reverse)
		{
			double bb = 0;
			if (!p1.Equals(p2, 0.000001))
			{
				Vector2D tmp = new Vector2D(p1, p2);
				bb = tmp.Length();

				tmp.Normalize();
				Plane plane = new Plane(new Point3D(reverse ? p2 : p1, surface.Plane.BasePoint.Z), -new Vector3D(tmp, 0),
					                        surface.Plane.OrtY, surface.Plane.Reversed);
				plane = surface.Construction.FixPlaneOrientation(plane);
				surface.Plane = plane;
			}

			surface.MainRegion.FullArea = new Area(new Rectangle2D(reverse ? 0 : -bb, reverse ? -surface.Construction.Thickness : 0, bb,
				                                     surface.Construction.Thickness));
		}

		/// <summary>
		/// Builds the sill outline in local coordinates, starting from the origin: straight edges
		/// from the outline points plus an arc of radius |radius|. Here archPartHeight is the
		/// distance from the centre to the chord. Its complement, the sagitta, is added as an extra
		/// straight length for convex front sills and concave back sills. For concave front sills
		/// the arc extent is reduced by 360 degrees. For convex back sills the arc is reversed by
		/// moving its start to the end and negating the extent.
		/// </summary>
		private GeneralPath CalculateApertureArcSillArea(List<Point2D> points, Double radius, Boolean backArc)
		{
			Point2D fp1 = points[0];
			Point2D fp2 = points[1];
			Point2D fp3 = points[2];
			Point2D fp4 = points[3];


			bool concave = radius < 0;
			radius = Math.Abs(radius);
			double halfwidth = (backArc ? fp2.Distance(fp3) : fp1.Distance(fp4)) / 2;
			double archPartHeight = Math.Sqrt(radius * radius - halfwidth * halfwidth);
			double extraLineLength = 0;
			if ((backArc && concave) || (!backArc && !concave))
				extraLineLength = radius - archPartHeight;

			double width = backArc ? fp1.Distance(fp4) : fp2.Distance(fp3);
			Vector2D tmpVec = backArc ? new Vector2D(fp1, fp4) : new Vector2D(fp2, fp3);
			Vector2D lowerEdge = new Vector2D(fp1, fp2);
			double angle = tmpVec.GetAngle(Vector2D.OrtX);
			lowerEdge = lowerEdge.Rotate(-angle);
			double lowerEdge_dx = Math.Abs(lowerEdge.X);
			double lowerEdge_dy = Math.Abs(lowerEdge.Y);

			GeneralPath gp = new GeneralPath();
			Point2D bp = Point2D.Zero;
			Point2D bp2 = backArc ? bp + (width + (concave ? lowerEdge_dx : 0)) * Vector2D.OrtX :
													bp + (extraLineLength + lowerEdge_dy) * Vector2D.OrtY + (concave ? 0 : lowerEdge_dx) * Vector2D.OrtX;

			Point2D bp3 = backArc ? bp + (concave ? lowerEdge_dx : 0) * Vector2D.OrtX :
													bp2 + width * Vector2D.OrtX;
			Point2D bp4 = backArc ? bp + (concave ? 0 : lowerEdge_dx) * Vector2D.OrtX + lowerEdge_dy * Vector2D.OrtY :
													bp + (extraLineLength) * Vector2D.OrtY + (halfwidth * 2 + (concave ? lowerEdge_dx : 0)) * Vector2D.OrtX;

			Point2D ep4 = backArc ? bp4 + (halfwidth * 2) * Vector2D.OrtX :
													bp + (extraLineLength) * Vector2D.OrtY + (concave ? lowerEdge_dx : 0) * Vector2D.OrtX;


			gp.MoveTo(bp2);


			gp.LineTo(bp3);
			gp.LineTo(bp4);


			Point2D center = (backArc ? bp4 : ep4) + Vector2D.OrtX * halfwidth + Vector2D.OrtY * archPartHeight * (concave ? -1 : 1);
			Arc2D arc = new Arc2D(center.X - radius, center.Y - radius, 2 * radius, 2 * radius, 0, 0, Arc2DType.Open);
			if (backArc)
			{
				if (concave)
					arc.SetAngles(bp4, ep4);
				else
				{
					arc.SetAngles(ep4, bp4);
					arc.SetAngleStart(arc.Start + arc.Extent);
					arc.SetAngleStart(arc.Start % 360);
					arc.SetAngleExtent(-arc.Extent);
				}
			}
			else
			{
				arc.SetAngles(bp4, ep4);

				if (concave)
					arc.SetAngleExtent(arc.Extent - 360);
			}

			GeneralPath gp2 = new GeneralPath();
			gp2.Append(arc, true);
			// The arc's first and last coordinates are rounded to 9 decimal places before it is
			// appended with a connecting segment. An arc path with fewer than two coordinates is
			// appended unchanged.
			double[] curPt = gp2.GetPointCoords();
			int numCoords = gp2.GetNumCoords();
			if (numCoords > 1)
			{
				curPt[0] = Math.Round(curPt[0], 9);
				curPt[1] = Math.Round(curPt[1], 9);
				gp2.SetLastPointCoords(Math.Round(curPt[numCoords - 2], 9), Math.Round(curPt[numCoords - 1], 9));
				gp.Append(gp2, true);
			}
			else
				gp.Append(arc, true);
			gp.ClosePath();

			return gp;
		}

		/// <summary>
		/// Unlike the front variant, a count other than 4 throws here. The chord direction runs
		/// between the inner points 0 and 3. For concave arcs the base points shift by half the gap
		/// between the arc chord length and that inner span.
		/// </summary>
		private void SetBackHalfFacesShapes(HalfAperture halfAperture, List<Point2D> points, double radius)
		{
			if (halfAperture.Faces.Count != 4 || points.Count != 4)
				throw new NotImplementedException();

			SetSideFacesShapes(halfAperture.Faces[0], halfAperture.Faces[2], points);

			ConstructionFace topFace = halfAperture.Faces[1];
			ConstructionFace bottomFace = halfAperture.Faces[3];

			PlaneSurface topSurface = topFace.Surface as PlaneSurface;
			if (topSurface == null)
				return;

			PlaneSurface bottomSurface = bottomFace.Surface as PlaneSurface;
			if (bottomSurface == null)
				return;

			GeneralPath pth = CalculateApertureArcSillArea(points, radius, true);


			// Если окно по дуге и concave - то боковые грани будут перекрываться
			Vector2D dir = new Vector2D(points[0], points[3]);
			dir.Normalize();
			Vector2D normal = dir.Normal();

			Vector2D move = Vector2D.Zero;
			if (radius < 0)
			{
				double halfwidth = points[0].Distance(points[3]);
				double archPartHeight = points[1].Distance(points[2]) - halfwidth;
				move = dir * archPartHeight / 2;
			}

			bottomSurface.MainRegion.FullArea = new Area(pth);
			bottomSurface.MainRegion.SetArea(new Area(pth));
			bottomSurface.Plane.OrtX = -new Vector3D(dir, bottomSurface.Plane.OrtX.Z);
			bottomSurface.Plane.OrtY = -new Vector3D(normal, bottomSurface.Plane.OrtY.Z);
			bottomSurface.Plane.BasePoint = new Point3D(points[3] + move, bottomSurface.Plane.BasePoint.Z);

			topSurface.MainRegion.FullArea = new Area(pth);
			topSurface.MainRegion.SetArea(new Area(pth));
			topSurface.Plane.OrtX = new Vector3D(dir, topSurface.Plane.OrtX.Z);
			topSurface.Plane.OrtY = -new Vector3D(normal, topSurface.Plane.OrtY.Z);
			topSurface.Plane.BasePoint = new Point3D(points[0] - move, topSurface.Plane.BasePoint.Z);
		}

		/// <summary>
		/// Throws unless both counts are 4. The top surface's full area is replaced only if it
		/// already had one, while its visible area is always set. The top base point is the
		/// projection of point 1 onto line fp1–fp4 when that lies before fp1, else fp1. For
		/// example, fp1 (0,0), fp4 (1000,0) and point 1 (−100,250) project to (−100,0) with dot
		/// −100000, so the base is (−100,0).
		/// </summary>
		private void SetHalfFacesShapes(HalfAperture halfAperture, List<Point2D> points)
		{
			if (halfAperture.Faces.Count != 4 || points.Count != 4)
				throw new NotImplementedException();

			SetSideFacesShapes(halfAperture.Faces[0], halfAperture.Faces[2], points);

			ConstructionFace topFace = halfAperture.Faces[1];
			ConstructionFace bottomFace = halfAperture.Faces[3];

			PlaneSurface topSurface = topFace.Surface as PlaneSurface;
			if (topSurface == null)
				return;

			PlaneSurface bottomSurface = bottomFace.Surface as PlaneSurface;
			if (bottomSurface == null)
				return;

			Point2D fp1 = points[0];
			Point2D fp4 = points[3];

			GeneralPath pth = CalculateApertureSillArea(points);

			if (topSurface.MainRegion.FullArea != null)
				topSurface.MainRegion.FullArea = new Area(pth);
			topSurface.MainRegion.SetArea(new Area(pth));

			Line2D l = new Line2D(fp1, fp4);
			Point2D prj = l.GetProjection(points[1]);
			Point2D bp = new Vector2D(fp1, fp4) * new Vector2D(fp1, prj) < 0? prj: fp1;
			topSurface.Plane.BasePoint = new Point3D(bp, topSurface.Plane.BasePoint.Z);

			// The bottom outline is the top one mirrored in X and shifted back to start at x = 0.
			// Its base point is the projection of point 2 when that lies beyond fp4, else fp4.
			pth = pth.CreateTransformedPath(AffineTransform.GetScaleInstance(-1, 1));

			Rectangle2D bounds = pth.GetBounds();
			pth = pth.CreateTransformedPath(AffineTransform.GetTranslateInstance(-bounds.X, 0));

			if (bottomSurface.MainRegion.FullArea != null)
				bottomSurface.MainRegion.FullArea = new Area(pth);
			bottomSurface.MainRegion.SetArea(new Area(pth));

			prj = l.GetProjection(points[2]);
			bp = new Vector2D(fp1, fp4) * new Vector2D(fp4, prj) > 0 ? prj : fp4;
			bottomSurface.Plane.BasePoint = new Point3D(bp, bottomSurface.Plane.BasePoint.Z);
		}

		/// <summary>
		/// Works in a frame where fp1→fp4 runs along +X. The vertices are the origin, the rotated
		/// fp1→fp2 vector, that vector plus the sill width along X, and the full width along X. For
		/// example, width 1000, sill 1200 and a rotated vector (−100,250) give bounds min X −100,
		/// so the outline shifts by +100 to (100,0), (0,250), (1200,250), (1100,0).
		/// </summary>
		GeneralPath CalculateApertureSillArea(List<Point2D> points)
		{
			Point2D fp1 = points[0];
			Point2D fp2 = points[1];
			Point2D fp3 = points[2];
			Point2D fp4 = points[3];


			double width = fp1.Distance(fp4);
			double sillWidth = fp2.Distance(fp3);
			Vector2D widthVector = new Vector2D(fp1, fp4);
			Vector2D sillVector = new Vector2D(fp1, fp2);
			double angle = widthVector.GetAngle(Vector2D.OrtX);

			// т.к. pth.MoveTo(fp1), Line(fp2), Line(fp3), Line(fp4)
			// то необходимо получить вектор fp1-fp2 и совместить с OrtX = Rotate(-angle)
			sillVector = sillVector.Rotate(-angle);

			GeneralPath pth = new GeneralPath();
			Point2D bp = Point2D.Zero;
			Point2D bp2 = bp;
			Point2D bp3 = bp + sillVector;
			Point2D bp4 = bp3 + sillWidth * Vector2D.OrtX;
			Point2D bp5 = bp + width * Vector2D.OrtX;

			pth.MoveTo(bp2);
			pth.LineTo(bp3);
			pth.LineTo(bp4);
			pth.LineTo(bp5);
			pth.ClosePath();


			Rectangle2D bounds = pth.GetBounds();
			if (Math.Abs(bounds.X) > 0.000001)
				pth = pth.CreateTransformedPath(AffineTransform.GetTranslateInstance(-bounds.X, 0));

			return pth;
		}


		/// <summary>
		/// The side vectors run from the face ends to the opposite face's ends on enabled corners,
		/// else straight across by wall thickness. The extra run along a slanted side is √(L² −
		/// T²)·Depth/T. For a 45° corner with thickness 250, L ≈ 353.6, the extra run is 150 at
		/// Depth 150, and the inner edge length is about 212.1. The outline order is outer left,
		/// inner left, inner right, outer right; front picks full side lengths for the outer
		/// points.
		/// </summary>
		private void CalculateCornerWindowBasePoints(WallFace face, List<Point2D> points, Boolean front)
		{
			WallFace oppFace = face.Opposite;
			Vector2D faceDirection = face.Direction;
			Vector2D normal = faceDirection.Normal();
			double wallThickness = face.Wall.Thickness;

			Vector2D tmpVec = EnabledLeftCorner ? new Vector2D(face.StartPoint, oppFace.EndPoint) : (normal * wallThickness);
			Vector2D tmpVec2 = EnabledRightCorner ? new Vector2D(face.EndPoint, oppFace.StartPoint) : (normal * wallThickness);

			double leftSideLength = tmpVec.Length();
			double rightSideLength = tmpVec2.Length();

			tmpVec.Normalize();
			tmpVec2.Normalize();
			double additionalOffsetAlongSideWallsLeft = EnabledLeftCorner ? Math.Sqrt(leftSideLength * leftSideLength - wallThickness * wallThickness) * Depth / wallThickness : 0;
			double lengthSideWallsToInnerEdgeLeft = EnabledLeftCorner ? Math.Sqrt(Depth * Depth + additionalOffsetAlongSideWallsLeft * additionalOffsetAlongSideWallsLeft) : Depth;

			double additionalOffsetAlongSideWallsRight = EnabledRightCorner ? Math.Sqrt(rightSideLength * rightSideLength - wallThickness * wallThickness) * Depth / wallThickness : 0;
			double lengthSideWallsToInnerEdgeRight = EnabledRightCorner ? Math.Sqrt(Depth * Depth + additionalOffsetAlongSideWallsRight * additionalOffsetAlongSideWallsRight) : Depth;

			// Если окно выступает за правую грань - вычисляем новое расстояние
			Point2D fp1 = face.StartPoint + tmpVec * lengthSideWallsToInnerEdgeLeft - Depth * normal;
			Point2D fp4 = face.EndPoint + tmpVec2 * lengthSideWallsToInnerEdgeRight - Depth * normal;

			var sign1 = (new Vector2D(fp1, face.StartPoint) * faceDirection) < 0 ? -1 : 1;
			var sign2 = (new Vector2D(face.EndPoint, fp4) * faceDirection) < 0 ? -1 : 1;

			double add_len3 = sign1 * additionalOffsetAlongSideWallsLeft;
			double add_len4 = sign2 * additionalOffsetAlongSideWallsRight;

			// if additionalOffsetAlongSileWalls is added to fp1 then the distance should be changed
			if (EnabledLeftCorner && Math.Abs(Distance + add_len3) > 0.000001)
				Distance = -add_len3;

			// Keeps the right edge on the face end. For example, face length 3000, Width 1000 and
			// no extra run give Distance 2000 unless it already is. With both corners enabled,
			// Width is stretched instead.
			if (EnabledRightCorner && Math.Abs(Distance + Width - add_len4 - face.Length) > 0.000001)
			{
				if (EnabledLeftCorner)
					Width = face.Length + add_len3 + add_len4;
				else
					Distance = face.Length - Width + add_len4;
			}


			// возвращаем новые значения
			points.Clear();
			Point2D start = EnabledLeftCorner ? face.StartPoint : face.StartPoint + faceDirection * Distance;
			Point2D end = EnabledRightCorner ? face.EndPoint : face.StartPoint + faceDirection * (Width + Distance);

			Point2D fp5 = start + tmpVec * (front ? leftSideLength : lengthSideWallsToInnerEdgeLeft);
			Point2D fp2 = front ? start + tmpVec * lengthSideWallsToInnerEdgeLeft : start;
			Point2D fp3 = front ? end + tmpVec2 * lengthSideWallsToInnerEdgeRight : end;
			Point2D fp6 = end + tmpVec2 * (front ? rightSideLength : lengthSideWallsToInnerEdgeRight);

			points.Add(fp5);
			points.Add(fp2);
			points.Add(fp3);
			points.Add(fp6);
		}

		#endregion

		#region Geometry


		protected bool PartialUpdate { get; private set; }

		/// <summary>
		/// Disables redraw of aperture's surfaces
		/// </summary>
		public void StartPartialUpdate()
		{
			// The flag is not counted: a single EndPartialUpdate clears it however many starts
			// came before.
			PartialUpdate = true;
		}

		/// <summary>
		/// Restores redraw of aperture's surfaces
		/// </summary>
		public void EndPartialUpdate()
		{
			PartialUpdate = false;
		}

		/// <summary>
		/// Gets whether to create sides in ApertureConstructor
		/// </summary>
		public virtual bool CreateSides
		{
			get { return true; }
		}

		/// <summary>
		/// Transform
		/// </summary>
		public void Transform(AffineTransform transform, bool reshape)
		{
			// The forced shape and both halves receive the same matrix. The stored distance,
			// height and width fields are not touched, so the property setters update them
			// separately.
			if (m_workShape != null)
				m_workShape.Transform(transform);

			if (FrontHalf != null)
				FrontHalf.Transform(transform, reshape);

			if (BackHalf != null)
				BackHalf.Transform(transform, reshape);
		}

		/// <summary>
		/// The Contains check keeps the level's list free of duplicates before the instance is
		/// registered with the enumerator.
		/// </summary>
		protected override void OnAdd()
		{
			if (Level != null)
			{
				if (!Level.Apertures.Contains(this))
					Level.Apertures.Add(this);
			}

			Enumerator.RegisterNewInstance(this);
		}

		/// <summary>
		/// The base removal runs first; then the aperture leaves the level's list and both halves
		/// release extra memory.
		/// </summary>
		protected override void OnRemove()
		{
			base.OnRemove();

			if (Level != null)
			{
				if (Level.Apertures.Contains(this))
					Level.Apertures.Remove(this);
			}

			if (FrontHalf != null)
				FrontHalf.FreeExtraMemory();

			if (BackHalf != null)
				BackHalf.FreeExtraMemory();
		}

		#endregion

		#region Properties

		public HalfAperture CurrentHalf
		{
			get { return m_currentHalf; }

			set { m_currentHalf = value; }
		}

		/// <summary>
		/// Gets both halfs
		/// </summary>
		public ICollection<HalfAperture> Halfs
		{
			// Builds a fresh list on each call, back half first. Changing the list does not change
			// the aperture.
			get
			{
				List<HalfAperture> list = new List<HalfAperture>();
				if (BackHalf != null)
					list.Add(BackHalf);
				if (FrontHalf != null)
					list.Add(FrontHalf);

				return list;
			}
		}

		#endregion

		#region ICopyable Members

		/// <summary>
		/// The constructor builds a new instance from Type and ApertureFileName, so Type must be
		/// overridden. Sizes, indexes and the forced plane and shape are written straight into the
		/// fields, so no shape transform is applied. The owner is not copied.
		/// </summary>
		public virtual Aperture Copy()
		{
			Aperture ap = new ApertureConstructor(Type, ApertureFileName).Construct(this);

			CopyMaterials(BackHalf, ap.BackHalf);
			CopyMaterials(FrontHalf, ap.FrontHalf);
			ap.m_width = Width;
			ap.m_height = Height;
			ap.m_depth = Depth;
			ap.m_mountingHeight = MountingHeight;
			ap.m_frontAperturableFaceIndex = m_frontAperturableFaceIndex;
			ap.m_backAperturableFaceIndex = m_backAperturableFaceIndex;

			if (m_workPlane != null)
				ap.m_workPlane = m_workPlane.Clone();

			if (m_workShape != null)
				ap.m_workShape = m_workShape.Clone();

			ap.m_distance = Distance;
			ap.m_name = Name;

			return ap;
		}

		/// <summary>
		/// Copy materials from one half to another
		/// </summary>
		private void CopyMaterials(HalfAperture halfAperture, HalfAperture copiedHalfAperture)
		{
			// If any half aperture is null, no need to copy materials
			if (halfAperture == null)
				return;

			// Faces are paired by index, so the copied half must expose faces in the same order.
			// Only materials with a non-empty name are carried over, each as a new textured region
			// with a copied UV transform and a cloned material.
			for (int i = 0; i < halfAperture.AllFaces.Count; i++)
			{
				// copy region
				TexturedRegion region = halfAperture.AllFaces[i].Surface?.MainRegion?.FillRegion as TexturedRegion;

				if (region?.Material == null)
					continue;

				if (!string.IsNullOrEmpty(region.Material.Name))
				{
					TexturedRegion textRegion = new TexturedRegion();

					textRegion.UVTransform = new AffineTransform(region.UVTransform);
					textRegion.Material = (RegionMaterial) region.Material.Clone();

					copiedHalfAperture.AllFaces[i].Surface.MainRegion.FillRegion = textRegion;
				}
			}
		}

		#region Load Constructor

		protected virtual string ApertureFileName
		{
			// By default an empty file name goes to ApertureConstructor in Copy.
			get { return String.Empty; }
		}

		#endregion

		#endregion

		#region Groups Hepers

		public void DisconnectBeforeGrouping(Boolean restoreOwner)
		{
			// SetOwner(null) fully detaches the aperture from the owner's list, its faces and
			// connectors, and the surfaces are then unlinked again. With restoreOwner, only the
			// reference is put back, without registration, so RestoreAfterGrouping can attach it
			// again.
			IAperturable owner = Owner;

			SetOwner(null);

			if (FrontHalf != null)
				FrontHalf.DisconectSurfaces();

			if (BackHalf != null)
				BackHalf.DisconectSurfaces();

			if (restoreOwner)
				Owner = owner;
		}

		public void DisconnectFromRoom()
		{
			// Each half unlinks its surfaces and faces, then the connectors are cleared; the owner
			// link is kept. ReconnectFaces restores the face links for a given room.
			if (FrontHalf != null)
			{
				FrontHalf.DisconectSurfaces();
				FrontHalf.DisconnectFaces();
			}

			if (BackHalf != null)
			{
				BackHalf.DisconectSurfaces();
				BackHalf.DisconnectFaces();
			}

			NullingConnectors();
		}

		public void ReconnectFaces(Room room)
		{
			if (FrontHalf != null)
				FrontHalf.ReconnectFaces(room);

			if (BackHalf != null)
				BackHalf.ReconnectFaces(room);
		}

		public void NullingConnectors()
		{
			if (FrontHalf != null)
				FrontHalf.Connector = null;

			if (BackHalf != null)
				BackHalf.Connector = null;
		}

		public void RestoreAfterGrouping(Level level)
		{
			// Acts only when the level does not already list this aperture. Owner is cleared first
			// so SetOwner does not try to detach from the stashed owner; SetOwner then
			// re-registers the aperture and Update rebuilds it.
			if (!level.Apertures.Contains(this))
			{
				IAperturable owner = Owner;
				Owner = null;

				SetOwner(owner);
				Update();
			}
		}

		public void RestoreAfterGrouping()
		{
			// Same re-attachment as the level overload, without the membership check.
			IAperturable owner = Owner;
			Owner = null;

			SetOwner(owner);
			Update();
		}

		#endregion

		public BoundingBox CalculateBoundingBox()
		{
			return CalculateBoundingBox((Matrix4D) null);
		}

		public BoundingBox CalculateBoundingBox(Matrix4D transform)
		{
			// The union of both halves' boxes, optionally transformed; with no halves the box
			// stays empty.
			BoundingBox box = new BoundingBox();

			if (FrontHalf != null)
				box.Add(transform != null ? FrontHalf.GetBoundingBoxTransformed(transform) : FrontHalf.GetBoundingBox());
			if (BackHalf != null)
				box.Add(transform != null ? BackHalf.GetBoundingBoxTransformed(transform) : BackHalf.GetBoundingBox());

			return box;
		}

		public virtual Area GetOutlineShape()
		{
			return ShapeOnGround;
		}

		#region Forced setters for settings

		public void SetShape(Area newShape)
		{
			// A null shape is ignored. With a forced shape set, only that shape is replaced.
			// Otherwise every child is detached and both halves are rebuilt from the new shape,
			// keeping their old thickness, and the size is taken from the new bounds.
			if (newShape == null)
				return;

			if (m_workShape != null)
			{
				m_workShape = newShape.Clone();
				return;
			}

			foreach (AbstractChild child in new List<AbstractChild>(Children))
				child.SetParent(null);

			Children.Clear();

			double heigh = MountingHeight;
			double dpth = Depth;
			bool isfront = FrontHalf != null;
			bool isbk = BackHalf != null;

			Rectangle2D shbounds = newShape.GetBounds();

			m_height = shbounds.Height;
			m_width = shbounds.Width;

			if (isfront)
			{
				double thickness = FrontHalf != null ? FrontHalf.Thickness : 100;
				FrontHalf = new HalfAperture(this, thickness, newShape.Clone());
				FrontHalf.SetParent(this);

				if (isbk)
				{
					FrontHalf.TopFace = null;
				}
				FrontHalf.SetSurfacesType(SurfaceOrientationType.Vertical);
			}
			if (isbk)
			{
				double thickness = BackHalf != null ? BackHalf.Thickness : 100;
				BackHalf = new HalfAperture(this, thickness, newShape.Clone());
				BackHalf.SetParent(this);

				if (isfront)
				{
					BackHalf.BottomFace = null;
				}
				BackHalf.SetSurfacesType(SurfaceOrientationType.Vertical);
			}

			Depth = dpth;
			// The field already holds this value, so the setter translates by 0: the new shape is
			// used at the coordinates given. Orientation here is always vertical, unlike Init.
			MountingHeight = heigh;
			CurrentHalf = BackHalf;

			List<AbstractChild> baseChaildren = new List<AbstractChild>();
			if (FrontHalf != null)
				baseChaildren.Add(FrontHalf);
			if (BackHalf != null)
				baseChaildren.Add(BackHalf);

			// Passes the freshly built halves as the children to keep.
			RemoveLostObjects(baseChaildren, typeof(HalfAperture));
		}

		#endregion

		#region New WSTree api

		public Document.Document Document => Level?.Document;

		public virtual Boolean CanModifyDepth
		{
			get { return true; }
		}

		public virtual Boolean IsOnesided
		{
			get { return false; }
		}

		public List<SimpleDimension> Dimensions { get; set; }

		public Point3D GetCreationPoint3D()
		{
			// The centre of the halves' combined bounding box.
			BoundingBox box = CalculateBoundingBox();
			if (box != null)
			{
				return box.CenterPoint;
			}
			else
			{
				return Point3D.NaN;
			}
		}

		public Point2D GetCreationPoint2D()
		{
			// The centre of the footprint's bounds, or NaN when no footprint exists.
			Area shapeOnGround = ShapeOnGround;
			if (shapeOnGround != null)
			{
				return shapeOnGround.GetBounds().Center;
			}
			else
			{
				return Point2D.NaN;
			}
		}

		public virtual List<Shape> GetTransparentShapes()
		{
			// no glass
			return new List<Shape>() { Shape };
		}

		#endregion

		/// <summary>
		/// Requires the same runtime type, the five dimensions within 1e-5, and equal Location. The
		/// base EqualsInternal returns false, so equality is true only where a derived class
		/// overrides it.
		/// </summary>
		public bool Equals(Aperture aperture)
		{
			if (aperture == null)
				return false;

			// if types are not equal => false
			if (GetType().FullName != aperture.GetType().FullName)
				return false;

			const double tolerance = 0.00001;
			// if any property differs - here is the list
			if (Math.Abs(Width - aperture.Width) > tolerance ||
			    Math.Abs(Height - aperture.Height) > tolerance ||
			    Math.Abs(MountingHeight - aperture.MountingHeight) > tolerance ||
			    Math.Abs(Depth - aperture.Depth) > tolerance ||
			    Math.Abs(Distance - aperture.Distance) > tolerance ||
			    Location != aperture.Location)
				return false;

			if (!EqualsInternal(aperture))
				return false;

			return true;
		}

		protected virtual bool EqualsInternal(Aperture aperture)
		{
			return false;
		}

		/// <summary>
		/// Gets the basePlane orientation type that is based on the connection face
		/// </summary>
		public SurfaceOrientationType GetBasePlaneOrientationType()
		{
			// Dormers are always vertical. Otherwise the front face is checked before the back
			// face, the reverse of IsHorizontal, and vertical is the default.
			if (Owner is RoofDormer)
				return SurfaceOrientationType.Vertical;
			if (FrontAperturableFace != null)
				return FrontAperturableFace.Surface.GetOrientationType();
			if (BackAperturableFace != null)
				return BackAperturableFace.Surface.GetOrientationType();
			return SurfaceOrientationType.Vertical;
		}

		#region Serialization and Copy

		#region Load Constructors

		/// <summary>
		/// The keys must match GetObjectData. The name and corner flags default to null and false
		/// when absent. Missing face indexes throw inside the try and stay −1, so SetOwner resolves
		/// them later. The halves are assigned without reparenting.
		/// </summary>
		protected Aperture(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			var isi = new SerializationInfoEx(info);

			BackHalf = (HalfAperture)info.GetValue("m_backHalf", typeof(HalfAperture));
			m_currentHalf = (HalfAperture)info.GetValue("m_currentHalf", typeof(HalfAperture));
			m_depth = info.GetDouble("m_depth");
			m_distance = info.GetDouble("m_distance");
			FrontHalf = (HalfAperture)info.GetValue("m_frontHalf", typeof(HalfAperture));
			m_height = info.GetDouble("m_height");
			m_mountingHeight = info.GetDouble("m_mountingHeight");
			m_owner = (IAperturable)info.GetValue("m_owner", typeof(IAperturable));
			m_width = info.GetDouble("m_width");
			m_workPlane = (Plane)info.GetValue("m_workPlane", typeof(Plane));

			m_name = isi.GetValue<String>("m_name", default(String));
			m_enabledLeftCorner = isi.GetValue<bool>("m_enabledLeftCorner", false);
			m_enabledRightCorner = isi.GetValue<bool>("m_enabledRightCorner", false);

			try
			{
				m_frontAperturableFaceIndex = info.GetInt32("m_frontAperturableFaceIndex");
				m_backAperturableFaceIndex = info.GetInt32("m_backAperturableFaceIndex");
			}
			catch (SerializationException)
			{
				// older versions of apertures have no face indexes
			}
		}

		#endregion

		#region OnDeserializedMethods

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			// Visibility follows the parent. If no base plane can be found, a forced work plane is
			// set from the front half's connection surface at its projected centre, or a default
			// plane. From then on BasePlane returns that plane. Errors are written to the console
			// and not rethrown.
			Visible = Parent != null && Parent.Visible;

			try
			{
				if (BasePlane == null)
				{
					Surface surface = FrontHalf?.ConnectionFace?.Surface;
					m_workPlane = surface != null ? surface.GetPlaneAt(surface.Project(surface.CenterPoint)) : new Plane();
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("error loading of aperture: " + ex);
			}
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// The key names here must stay in step with the serialization constructor. Cached
		/// geometry, the footprint and the corner points are not written; they are rebuilt lazily
		/// after loading.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("m_backHalf", BackHalf);
			info.AddValue("m_currentHalf", m_currentHalf);
			info.AddValue("m_depth", m_depth);
			info.AddValue("m_distance", m_distance);
			info.AddValue("m_frontHalf", FrontHalf);
			info.AddValue("m_height", m_height);
			info.AddValue("m_mountingHeight", m_mountingHeight);
			info.AddValue("m_owner", m_owner);
			info.AddValue("m_width", m_width);
			info.AddValue("m_workPlane", m_workPlane);
			info.AddValue("m_frontAperturableFaceIndex", m_frontAperturableFaceIndex);
			info.AddValue("m_backAperturableFaceIndex", m_backAperturableFaceIndex);
			info.AddValue("m_name", m_name);
			info.AddValue("m_enabledLeftCorner", m_enabledLeftCorner);
			info.AddValue("m_enabledRightCorner", m_enabledRightCorner);
		}

		#endregion

		public DeepCloneable DeepCloneDisconnected(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// The first half that reports a room decides. The aperture is unlinked from it, the
			// deep clone is taken, and then the faces are reconnected to the same room.
			Room rm = null;
			foreach (HalfAperture half in Halfs)
			{
				rm = half.Room;
				if (rm != null)
					break;
			}

			if (rm != null)
				DisconnectFromRoom();

			DeepCloneable retval = DeepClone(mapDict);
			if (rm != null)
				ReconnectFaces(rm);
			return retval;
		}

		#region Copy ctor

		#region Copy Constructors

		protected Aperture(Aperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			// The halves are copied through the shared map. The owner is deep-cloned only when it
			// is a Construction; otherwise the copy's owner stays null.
			BackHalf = CopyIfNotNull(s.BackHalf, mapDict);
			FrontHalf = CopyIfNotNull(s.FrontHalf, mapDict);
			m_currentHalf = CopyIfNotNull(s.m_currentHalf, mapDict);
			m_depth = s.m_depth;
			m_distance = s.m_distance;
			m_height = s.m_height;
			m_mountingHeight = s.m_mountingHeight;
			m_width = s.m_width;
			m_name = s.m_name;
			Construction cons = s.m_owner as Construction;
			if (cons != null)
				m_owner = (IAperturable)cons.DeepClone(mapDict);
			m_workPlane = s.m_workPlane != null ? s.m_workPlane.Clone() : null;
			m_frontAperturableFaceIndex = s.m_frontAperturableFaceIndex;
			m_backAperturableFaceIndex = s.m_backAperturableFaceIndex;
			m_enabledLeftCorner = s.m_enabledLeftCorner;
			m_enabledRightCorner = s.m_enabledRightCorner;

			// Keeps only the copied halves as the base children to hold on to.
			List<AbstractChild> baseChaildren = Halfs.Cast<AbstractChild>().ToList();
			RemoveLostObjects(baseChaildren, typeof(HalfAperture));
		}

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// Changing either corner flag does not call Update, so the corner geometry changes only on
		/// the next Update.
		/// </summary>
		public bool EnabledLeftCorner
		{
			get { return m_enabledLeftCorner; }
			set { m_enabledLeftCorner = value; }
		}

		public bool EnabledRightCorner
		{
			get { return m_enabledRightCorner; }
			set { m_enabledRightCorner = value; }
		}

		public override bool Visible
		{
			get { return base.Visible; }
			// The value is pushed to both halves before the aperture's own flag is stored.
			set
			{
				if (FrontHalf != null)
					FrontHalf.Visible = value;

				if (BackHalf != null)
					BackHalf.Visible = value;

				base.Visible = value;
			}
		}

		public Level Level
		{
			get
			{
				// Taken from the owner; null while the aperture is detached.
				if (Owner != null)
					return Owner.Level;
				return null;
			}
		}
	}
}
