/*
 * Places a furniture or sanitary 3D model in a room plan and keeps everything derived from it: the
 * combined 3D object, the 2D footprint and projections, the plan bitmap, sizes, price, sockets and
 * the cut-outs it makes in walls, murals and floor. Geometry comes, in order of preference, from
 * the ISanitary object's cached geometry, from geometry the ISanitary object builds, from a stored
 * model, or from a shared placeholder when nothing valid exists. Size is the unscaled bounding-box
 * size times a per-axis scale factor, and every scale, rotate or flip is applied to the static
 * geometry and the transformable parts together. Most derived values are cached in fields and
 * rebuilt lazily on the next read once Update or an Invalidate method has cleared them. Deep
 * cloning detaches the source from its room, copies it, then reattaches it and refreshes its
 * cut-outs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Util;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Common;

using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Material = Priteza.Datamodel.Materials.Material;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;



namespace Priteza.Datamodel.Architect {
	/// <summary>
	/// Room element whose geometry is a static part plus optional transformable parts (rotating or
	/// sliding pieces) supplied by an ISanitary object or by a stored model. Width, Thickness and
	/// Height are derived as OriginalX * ScaleX, so changing a size rescales the geometry itself.
	/// </summary>
	[Serializable]
	public class RoomObject : RoomElement {
		/// <summary>
		/// Display mode shared by every instance through the static ViewMode property; it starts as
		/// Bitmap.
		/// </summary>
		public enum ViewModes {
			Segments = 1,
			Bitmap = -2,
			PlanView = 2,
			Details = 3,
			RoomObjectMaterial = 4
		}

		/// <summary>
		/// Where the object came from; stored in m_objectOrigin, defaults to FromDatabase, written
		/// under "m_objectOrigin" and copied on clone.
		/// </summary>
		public enum ObjectOrigins {
			FromDatabase = 1,
			Exported = 2,
			Library = 3,
			SanitaryEditor = 4,
			BottomFace = 5
		}



		/// <summary>
		/// Not serialized, so it reads false after loading until OnDeserializedMethod sets it again
		/// for accessories and worktop connections.
		/// </summary>
		[NonSerialized]
		private bool m_hidden;
		/// <summary>
		/// Group of static geometry plus transformable part geometries, built by UpdateObject3D;
		/// null or an invalid object makes the Object3D getter rebuild it.
		/// </summary>
		[NonSerialized]
		private Object3D m_object3D;
		/// <summary>
		/// Stored model; it is serialized only while IsValid is true, and SetInvalidObject3D
		/// overwrites it with a clone of the shared placeholder.
		/// </summary>
		protected Object3D m_vrmlObject3D;

		/// <summary>
		/// Source of geometry, sizes, brand data, price, sockets and pin; null for objects built
		/// from a bare model.
		/// </summary>
		private ISanitary m_sanitaryObject;

		// Cached
		[NonSerialized]
		private Area m_shape;

		private string m_brand;
		private string m_series;
		private string m_orderNumber;
		/// <summary>
		/// Cached price; null means the next Price read fetches it again from the sanitary object.
		/// </summary>
		private decimal? m_priceValue;
		/// <summary>
		/// Selected-variation string the cached price was fetched for; a different current string
		/// makes Price refetch.
		/// </summary>
		string m_priceDependentSanitaryVariationIds;
		[NonSerialized]
		private GeneralPath m_segments;
		[NonSerialized]
		private GeneralPath m_segmentsOnFloor;

		private bool m_cutOutFillingInMurals;
		/// <summary>
		/// Constructions touched by the last CutOut, CutOutWall or UndoCutOut; each of CutOut and
		/// UndoCutOut replaces it with a new collection before filling it.
		/// </summary>
		private ConstructionCollection murals = null;
		/// <summary>
		/// Set by DisconnectFromRoom so that the removal caused by cloning skips geometry
		/// invalidation and unlocking; OnRemove resets it after one use.
		/// </summary>
		private bool m_skipOnRemove;
		private bool m_hideIndexInOutput;

		/// <summary>
		/// NaN means not yet computed; GetMountingPivot fills it once, with 0 when no source gives
		/// a value.
		/// </summary>
		private double m_pivot = double.NaN;

		/// <summary>
		/// Filled only by the fallback branch of GetBoundsFromDBEx; the sanitary branch computes a
		/// new box on every call.
		/// </summary>
		private BoundingBox m_boundsFromDB;

		/// <summary>
		/// When false, Update no longer refreshes cut-outs.
		/// </summary>
		private bool m_autoCutOutUpdate = true;

		[NonSerialized]
		private Bitmap m_bitmap;
		[NonSerialized]
		private Plane m_planeOfBitmapOnFace;
		/// <summary>
		/// Image tied to m_planeOfBitmapOnFace; this object disposes it when it is replaced or
		/// invalidated, and on every rotate or flip.
		/// </summary>
		[NonSerialized]
		private Image m_bitmapOnFace;


		/// <summary>
		/// See the SaveDrametroGeomertyToFile setter for how this switches between the stored model
		/// and reloaded data.
		/// </summary>
		private bool m_saveDrametroGeomertyToFile;


		/// <summary>
		/// Unscaled sizes; NaN until the geometry is first measured, which the Original* getters
		/// trigger when the object is valid.
		/// </summary>
		private double m_originalWidth = double.NaN;
		private double m_originalHeight = double.NaN;
		private double m_originalThickness = double.NaN;
		/// <summary>
		/// Scale factors relative to the unscaled sizes; 1 means unscaled, and Rotate, Flip and
		/// RefreshDimension reset them to 1.
		/// </summary>
		private double m_scaleWidth = 1;
		private double m_scaleThickness = 1;
		private double m_scaleHeight = 1;

		/// <summary>
		/// Taken from the sanitary object on first read of Sockets, or an empty collection when
		/// there is none.
		/// </summary>
		[NonSerialized]
		private SocketCollection m_sockets;

		[NonSerialized]
		private Pin m_pin;

		/// <summary>
		/// Records that a pin lookup ran, so a missing pin is not looked up on every read.
		/// </summary>
		[NonSerialized]
		private bool m_pinLoaded;

		/// <summary>
		/// False once the geometry could not be produced; from then on geometry comes from the
		/// placeholder and Original* getters stop rebuilding.
		/// </summary>
		[NonSerialized]
		bool m_isValid = true;

		/// <summary>
		/// Placeholder model shared by all instances; each invalid object gets its own clone of it.
		/// </summary>
		private static Object3D m_invalidObject3D;

		/// <summary>
		/// Defaults to FromDatabase; deserialization uses the same default when the value is
		/// absent.
		/// </summary>
		private ObjectOrigins m_objectOrigin = ObjectOrigins.FromDatabase;

		/// <summary>
		/// Shared strategy that assigns RoomObjectType values in the Type getter; while null, Type
		/// reports Unknown.
		/// </summary>
		private static IRoomObjectTypeComparator s_coparator;

		private static ViewModes s_viewMode = ViewModes.Bitmap;

		/// <summary>
		/// Cached result of Coparator; null until first resolved.
		/// </summary>
		private RoomObjectType? m_type;
		private bool m_hasUniqueMaterial;
		private RoomObjectLight m_roomObjectLight;
		/// <summary>
		/// Set by BuildGeometry so that the next GetTransformableGeometries carries the angle or
		/// shift of the old parts over to the new ones.
		/// </summary>
		private bool m_updateGeometry;

		/// <summary>
		/// Not serialized; after loading, the StaticGeometry getter rebuilds it through
		/// UpdateObjectGeometry.
		/// </summary>
		[NonSerialized]
		private Object3D m_staticGeometry;
		/// <summary>
		/// One list instance kept for this object's lifetime, cleared and refilled instead of
		/// replaced; see the existing comment in UpdateObjectGeometry.
		/// </summary>
		private TransformableGeometryList m_transformableGeometries = new TransformableGeometryList();
		/// <summary>
		/// Receives the geometries dropped by InvalidateObject3D; nothing in this class clears it.
		/// </summary>
		List<TransformableGeometry> m_removedTransformableParts = new List<TransformableGeometry>();

		/// <summary>
		/// DeepClone sets this to false on the object being cloned so that the copy gets no
		/// connector; nested clones keep true and clone theirs.
		/// </summary>
		internal bool m_performConnectorClone = true;

		/// <summary>
		/// Parent and connector saved by DisconnectFromRoom during a clone and put back by
		/// RestoreConnections.
		/// </summary>
		private AbstractChild m_cloneParent;
		private AbstractConnector m_clonedConnector;


		/// <summary>
		/// With reloadGeometryFromDB the sanitary cache is cleared and geometry is built lazily on
		/// first access; otherwise the cached static geometry is built and measured right away.
		/// Brand, series and order number are copied before the name because GenerateRoomObjectName
		/// reads the sanitary object.
		/// </summary>
		public RoomObject(ISanitary sanitaryObject, bool reloadGeometryFromDB = true) {
			m_sanitaryObject = sanitaryObject;
			if (reloadGeometryFromDB) {
				m_sanitaryObject.ClearCachedGeometry();
			} else {
				BuildGeometry(sanitaryObject.GetCachedSataticGeometry());
			}
			Brand = m_sanitaryObject.BrandName;
			Series = m_sanitaryObject.SeriesName;
			OrderNumber = m_sanitaryObject.OrderNumber;
			Name = GenerateRoomObjectName();
		}

		/// <summary>
		/// Wraps the DrametroObject in DrametroObjectData and clears its cached geometry so the
		/// geometry is built on first access.
		/// </summary>
		public RoomObject(DrametroObject obj) {
			var drametroObjectData = new DrametroObjectData(obj,true);
			m_sanitaryObject = drametroObjectData;
			m_sanitaryObject.ClearCachedGeometry();
			Brand = m_sanitaryObject.BrandName;
			Series = m_sanitaryObject.SeriesName;
			OrderNumber = m_sanitaryObject.OrderNumber;
			Name = GenerateRoomObjectName();
		}

		/// <summary>
		/// Wraps the SaniObject in SaniObjectData; the geometry is built lazily just as in the
		/// Drametro constructor.
		/// </summary>
		public RoomObject(SaniObject saniObject) {
			var saniObjectData = new SaniObjectData(saniObject);
			m_sanitaryObject = saniObjectData;
			m_sanitaryObject.ClearCachedGeometry();
			Brand = m_sanitaryObject.BrandName;
			Series = m_sanitaryObject.SeriesName;
			OrderNumber = m_sanitaryObject.OrderNumber;
			Name = GenerateRoomObjectName();
		}


		/// <summary>
		/// Uses the model as static geometry and measures it. Example: box min (10,20,0), max
		/// (110,80,50) gives width 100, thickness 60, height 50, and InitialCenterGeometry then
		/// moves the min corner to the origin. InvalidateObject3D runs first because it nulls
		/// m_staticGeometry, which the next line sets again.
		/// </summary>
		public RoomObject(Object3D vrmlObject3D, ISanitary sanitaryObject = null) {
			m_vrmlObject3D = vrmlObject3D;
			InvalidateObject3D();

			m_staticGeometry = m_vrmlObject3D;


			var box = Object3D.CalculateBoundingBox();
			m_originalWidth = box.SizeX;
			m_originalThickness = box.SizeY;
			m_originalHeight = box.SizeZ;

			InitialCenterGeometry(box);

			this.Object3D.Normalize();

			if (sanitaryObject != null) {
				m_sanitaryObject = sanitaryObject;
				m_sanitaryObject.ClearCachedGeometry();
				Brand = m_sanitaryObject.BrandName;
				Series = m_sanitaryObject.SeriesName;
				OrderNumber = m_sanitaryObject.OrderNumber;
				Name = GenerateRoomObjectName();
			}

		}

		/// <summary>
		/// Overridable anchoring of the model; the base translates by the negated min corner so the
		/// box starts at (0,0,0), then bakes the transform into the coordinates.
		/// </summary>
		protected virtual void InitialCenterGeometry(BoundingBox box) {
			Object3D.Transform = Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ);
			Object3D.CompileTransform();
		}

		/// <summary>
		/// For the Sani database, a name that is set and differs from the order number ignoring
		/// case is used as is. Otherwise the name is the type description plus " - " and the order
		/// number when one exists, e.g. "Washbasin" and "123" give "Washbasin - 123". With no
		/// sanitary object the result is empty.
		/// </summary>
		private string GenerateRoomObjectName() {
			string name = string.Empty;
			if (SanitaryObject != null) {
				if (SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani
					&& !String.IsNullOrEmpty(SanitaryObject.Name) && !String.IsNullOrEmpty(SanitaryObject.OrderNumber)
													&& SanitaryObject.Name.ToLower() != SanitaryObject.OrderNumber.ToLower()) {
					name = SanitaryObject.Name;
				} else {
					name = SanitaryObject.GetObjectType().Description;
					if (!string.IsNullOrEmpty(SanitaryObject.OrderNumber)) {
						name += " - " + SanitaryObject.OrderNumber;
					}
				}
			}
			return name;
		}

		/// <summary>
		/// True for a null object, a missing sanitary object, or one that reports not initialized;
		/// IsNullOrNonInitialized returns the same result.
		/// </summary>
		public static bool IsNullOrEmpty(RoomObject roomObject) {
			return roomObject == null ||
				   roomObject.SanitaryObject == null ||
				   !roomObject.SanitaryObject.IsInitialized();
		}

		public static bool IsNullOrNonInitialized(RoomObject roomObject) {
			return roomObject == null ||
				   roomObject.SanitaryObject == null ||
				   !roomObject.SanitaryObject.IsInitialized();
		}



		public override bool Hidden {
			get { return m_hidden; }
			set { m_hidden = value; }
		}

		public virtual bool SuppressedFor3D {
			get { return false; }
		}

		/// <summary>
		/// Resizing is allowed when there is no sanitary object or its brand allows it; the same
		/// rule drives all three axes.
		/// </summary>
		public override bool CanModifyWidth {
			get { return BrandAllowsResizing(); }
		}

		public override bool CanModifyHeight {
			get { return BrandAllowsResizing(); }
		}

		public override bool CanModifyThickness {
			get { return BrandAllowsResizing(); }
		}

		private bool BrandAllowsResizing() {
			return SanitaryObject == null || SanitaryObject.BrandAllowsResizing();
		}

		/// <summary>
		/// Setting computes a scale ratio against the unscaled width, e.g. unscaled 600 and new 900
		/// give ScaleWidth 1.5, and the ScaleWidth setter rescales the geometry.
		/// </summary>
		public override double Width {
			get { return OriginalWidth * ScaleWidth; }
			set {
				var width = value;
				var originalWidth = OriginalWidth;
				var scale = width / originalWidth;
				ScaleWidth = scale;
			}
		}

		public override double Height {
			get { return OriginalHeight * ScaleHeight; }
			set {
				// An unscaled height within 1e-12 of zero forces scale 1 so the division cannot
				// run.
				ScaleHeight = (Math.Abs(OriginalHeight - 0) < 1e-12) ? 1 : value / OriginalHeight;
			}
		}

		public override double Thickness {
			get { return OriginalThickness * ScaleThickness; }
			set {
				ScaleThickness = value / OriginalThickness;
			}
		}

		/// <summary>
		/// Drops the combined and static geometry and the bounding box. The current transformable
		/// geometries are moved to RemovedTransformableParts and the sanitary part list is cleared.
		/// The next read of Object3D or StaticGeometry rebuilds through UpdateObjectGeometry.
		/// </summary>
		public void InvalidateObject3D() {
			bool originalHasUniqueMaterial = HasUniqueMaterial;
			m_object3D = null;
			m_staticGeometry = null;
			InvalidateBoundingBox();
			this.RemovedTransformableParts.AddRange(GetTransformableGeometries());
			this.TransformableParts.Clear();
		}

		/// <summary>
		/// Rebuilds the group when it is missing or reports itself invalid, so callers always get a
		/// freshly assembled group.
		/// </summary>
		public Object3D Object3D {
			get {
				if (m_object3D == null || !m_object3D.IsValid()) {
					UpdateObject3D();
				}
				return m_object3D;
			}
		}

		/// <summary>
		/// Static geometry comes first, followed by each transformable part's geometry. The
		/// GetTransformableGeometries call can consume pending sanitary parts.
		/// </summary>
		private void UpdateObject3D() {
			var group = new Object3DGroup();
			if (this.StaticGeometry != null) {
				group.Children.Add(this.StaticGeometry);
			}

			foreach (var transformableGeometry in GetTransformableGeometries()) {
				group.Children.Add(transformableGeometry.Geometry);
			}

			m_object3D = group;
		}

		public List<Material> GetMaterials() {
			// Reference equality keeps two material instances apart even when they compare equal
			// by value.
			HashSet<Material> materials = new HashSet<Material>(ReferenceEqualityComparer<Material>.Instance);
			GetMaterials(materials);
			return materials.ToList();
		}

		/// <summary>
		/// With a sanitary object, its cached static geometry and cached parts are used, falling
		/// back to the stored model when nothing is cached; without one, only the stored model is
		/// scanned.
		/// </summary>
		public override void GetMaterials(HashSet<Material> result) {
			if (SanitaryObject != null) {
				if (SanitaryObject.GetCachedSataticGeometry() != null) {
					SanitaryObject.GetCachedSataticGeometry().GetMaterials(result);
					foreach (var part in SanitaryObject.GetCachedTransformableParts()) {
						part.Object3D.GetMaterials(result);
					}
				} else {
					VrmlObject3D?.GetMaterials(result);
				}
			} else if (VrmlObject3D != null) {
				VrmlObject3D.GetMaterials(result);
			}
		}

		public Object3D VrmlObject3D {
			get { return m_vrmlObject3D; }
		}

		public ISanitary SanitaryObject {
			get { return m_sanitaryObject; }
		}

		/// <summary>
		/// Footprint rectangle at the origin, built lazily by UpdateShape and cleared by Update.
		/// </summary>
		public override Area Shape {
			get {
				if (m_shape == null) {
					UpdateShape();
				}
				return m_shape;
			}
		}


		public string Brand {
			// A null field is filled from the sanitary brand, or with an empty string when there
			// is none, and then cached.
			get { return m_brand ?? (m_brand = (SanitaryObject != null) ? SanitaryObject.BrandName : string.Empty); }
			set { m_brand = value; }
		}

		public string Series {
			get {
				// Null, empty and "Undefined" all read as an empty string.
				if (!String.IsNullOrEmpty(m_series)) {
					if (m_series != "Undefined") // Art No. hack
						return m_series;
					else
						return string.Empty;
				}
				return string.Empty;
			}
			set { m_series = value; }
		}

		public string OrderNumber {
			get {
				// Filled from the sanitary object on first read; stays null when there is no
				// sanitary object.
				if (m_orderNumber == null && SanitaryObject != null) {
					m_orderNumber = SanitaryObject.OrderNumber;
				}
				return m_orderNumber;
			}
			set { m_orderNumber = value; }
		}

		public string Size {
			// Each size is divided by 10 and rounded by Convert.ToInt32, which rounds halves to
			// even: 905 x 600 x 850 gives "90;60;85". IsEqual compares these strings for non-IDM
			// objects.
			get { return Convert.ToInt32(Width / 10) + ";" + Convert.ToInt32(Thickness / 10) + ";" + Convert.ToInt32(Height / 10); }
		}

		public string OriginalSize {
			get { return Convert.ToInt32(OriginalWidth / 10) + ";" + Convert.ToInt32(OriginalThickness / 10) + ";" + Convert.ToInt32(OriginalHeight / 10); }
		}

		public decimal Price {
			get {
				// A set price is kept only while the current variation string equals the recorded
				// one; a change in selected variations refetches it. Without a sanitary object the
				// price becomes 0.
				var ids = SanitaryObject?.GetSelectedVariationIDs();
				if (!this.m_priceValue.HasValue || ids != m_priceDependentSanitaryVariationIds) {
					if (this.SanitaryObject != null) {
						this.m_priceValue = this.SanitaryObject.Price;
						this.m_priceDependentSanitaryVariationIds = ids;
					} else {
						this.m_priceValue = 0;
					}
				}

				return this.m_priceValue.Value;
			}
			set {
				// A negative value clears the cache, so the next read fetches the price again.
				if (value < 0.00M) {
					this.m_priceValue = null;
				} else {
					this.m_priceValue = value;
				}
			}
		}



		/// <summary>
		/// Reloads brand, series and order number and drops the cached price so it is fetched
		/// again.
		/// </summary>
		public void RefreshOrederNumber() {
			if (SanitaryObject != null) {
				m_orderNumber = SanitaryObject.OrderNumber;
				m_series = SanitaryObject.SeriesName;
				m_brand = SanitaryObject.BrandName;
				this.m_priceValue = null;
			}
		}

		/// <summary>
		/// Takes the sanitary sizes as new unscaled sizes and resets the scale fields to 1
		/// directly; the geometry is not rescaled here.
		/// </summary>
		public void RefreshDimension() {
			if (SanitaryObject != null) {
				m_originalWidth = SanitaryObject.Width;
				m_originalThickness = SanitaryObject.Thickness;
				m_originalHeight = SanitaryObject.Height;
				m_scaleWidth = 1;
				m_scaleThickness = 1;
				m_scaleHeight = 1;
			}

		}

		/// <summary>
		/// An empty box switches the object to the placeholder, but the footprint is still built
		/// from the empty box, so its NaN sizes become 0.
		/// </summary>
		public BoundingBox UpdateShape() {
			BoundingBox box = Object3D.CalculateBoundingBox();
			if (box.IsEmpty) {
				this.SetInvalidObject3D();
			}
			UpdateShape(box);
			return box;
		}

		/// <summary>
		/// The flag is cleared before anything else so that the Width, Thickness and Height reads
		/// below do not start UpdateObjectGeometry again. Without a placeholder only the flag
		/// changes. Otherwise the clone is moved to the origin and stretched to the current size
		/// when all three sizes are known, e.g. a 10 x 10 x 10 placeholder for a 600 x 450 x 850
		/// object is scaled by 60, 45 and 85.
		/// </summary>
		private void SetInvalidObject3D() {
			m_isValid = false;
			if (InvalidObject3D != null) {
				m_vrmlObject3D = InvalidObject3D.Clone();
			} else {
				return;
			}
			var box = m_vrmlObject3D.CalculateBoundingBox();
			this.VrmlObject3D.Transform = Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ);
			this.VrmlObject3D.CompileTransform();
			if (!double.IsNaN(this.Width) && !double.IsNaN(this.Thickness) && !double.IsNaN(this.Height))
				this.VrmlObject3D.Scale(this.Width / box.SizeX, this.Thickness / box.SizeY, this.Height / box.SizeZ);
			this.VrmlObject3D.Normalize();
		}



		/// <summary>
		/// Footprint is a rectangle from (0,0) with the box's X and Y sizes; NaN sizes become 0.
		/// </summary>
		private void UpdateShape(BoundingBox box) {
			double width = double.IsNaN(box.SizeX) ? 0 : box.SizeX;
			double depth = double.IsNaN(box.SizeY) ? 0 : box.SizeY;
			m_shape = new Area(0, 0, width, depth);
		}

		public GeneralPath Segments {
			get {
				if (m_segments == null) {
					UpdateSegments();
				}
				return m_segments;
			}
		}

		/// <summary>
		/// Base update runs first, then the cached footprint and outlines are dropped. Cut-outs are
		/// refreshed only for connected objects with AutoCutOutUpdate on.
		/// </summary>
		public override void Update() {
			base.Update();
			m_shape = null;
			m_segments = null;
			m_segmentsOnFloor = null;

			if (Connector != null && m_autoCutOutUpdate) {
				UpdateCutOut();
			}
		}

		public void UpdateEx() {
		}

		/// <summary>
		/// Without a connector the model is projected onto local XY. With one, the floor outline is
		/// cloned before the inverse 2D matrix brings it into local coordinates, so the cached
		/// floor outline is not transformed in place.
		/// </summary>
		private void UpdateSegments() {
			if (Connector == null) {
				Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
				m_segments = Object3D.BuildProjection(plane);
			} else {
				if (m_segmentsOnFloor == null) {
					UpdateSegmentsOnFloor();
				}
				m_segments = m_segmentsOnFloor.Clone();
				m_segments.Transform(GetMatrix2D().Inverse);
			}
		}

		public GeneralPath SegmentsOnFloor {
			get {
				if (m_segmentsOnFloor == null) {
					UpdateSegmentsOnFloor();
				}
				return m_segmentsOnFloor;
			}
		}

		/// <summary>
		/// Without a connector the floor outline is the same instance as Segments. With one, the
		/// global XY plane is expressed in the object's local frame through the inverse global
		/// matrix and the model is projected onto it.
		/// </summary>
		private void UpdateSegmentsOnFloor() {
			if (Connector == null) {
				m_segmentsOnFloor = Segments;
			} else {
				Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
				plane.Transform(GlobalMatrix.Inverse);
				m_segmentsOnFloor = Object3D.BuildProjection(plane);
			}
		}

		public bool CutOutFillingInMurals {
			get { return m_cutOutFillingInMurals; }
			set { m_cutOutFillingInMurals = value; }
		}

		public bool AutoCutOutUpdate {
			get { return m_autoCutOutUpdate; }
			set { m_autoCutOutUpdate = value; }
		}

		/// <summary>
		/// Makes cut-outs when CutOutFillingInMurals is set and removes them otherwise; either way
		/// it returns the constructions it touched.
		/// </summary>
		public ConstructionCollection UpdateCutOut() {

			if (CutOutFillingInMurals == false)
				return UndoCutOut();
			else
				return CutOut();
		}

		/// <summary>
		/// The cases are tried in order. Outside a room, the group's murals are cut recursively
		/// unless the group is a ShowerDrainGroup. A wall cut by CutOutWall ends the method. Shower
		/// drain groups get their own handling. Every other object connects to each room mural,
		/// skipping sanitary murals owned by another object, and then to the floor.
		/// </summary>
		private ConstructionCollection CutOut() {
			Room room = Room;
			murals = new ConstructionCollection();
			if (room == null) {
				if (this.Group != null && !(this.Group is ShowerDrainGroup))
					RecursiveCutOut(this.Group);
				return murals;
			}

			if (CutOutWall() == true)
				return murals;

			if (Group != null && Group is ShowerDrainGroup) {
				ShowerDrainGroup group = Group as ShowerDrainGroup;

				// A wall-mounted drain connects only to the wall it hangs on. Any other drain is
				// disconnected from all main murals and then connected to the drain mural, or,
				// when there is none, to every main mural that its top-face plane crosses.
				if (this == group.DrainObject) {
					if (ShowerDrainGroupProperties.IsWallMountedDrain(SanitaryObject)) {
						var wall = (this.Connector?.Parent as Construction);
						if (wall != null && RoomObjectConnectionRegion.Connect(wall, this, false)) {
							murals.Add(wall);
						}
					} else {
						var mainMurals = group.MainMurals;
						foreach (Mural mural in mainMurals)
							RoomObjectConnectionRegion.Disconnect(mural, this);

						// This local murals hides the field, which is why the matching line below
						// writes to this.murals.
						var murals = group.DrainMural != null ? new List<Mural>{group.DrainMural} : mainMurals;
						foreach (Mural mural in murals) {
							var surface = mural.TopFace.Surface;

							// Null means the drain does not cross this top face, so no connection
							// is added.
							Area area = RoomObjectConnectionRegion.GetCrossAreaWithPlane(surface as PlaneSurface, group.DrainObject);
							if (area != null) {
								var newConnection = new RoomObjectConnectionRegion(this);
								newConnection.FullArea = area;
								surface.MainRegion.Connections.Insert(0, newConnection);
								this.murals.Add(mural);
							}
						}

					}
				} else if (this == group.CutObject) {
					// The floor is the default target; for a top-face connector the face's
					// construction and surface replace it. Old connections to both are removed,
					// the connector takes the object's location and angle, and the new area is the
					// shape transformed into the face or the shape on the ground.
					Construction murml = room.Floor;
					Surface surface = room.Floor.Surface;
					if (this.Connector is TopFaceConnector) {
						TopFaceConnector connector = (TopFaceConnector)Connector;
						murml = connector.Face.Construction;
						surface = connector.Face.Surface;
						RoomObjectConnectionRegion.Disconnect(murml, this);
					}

					RoomObjectConnectionRegion.Disconnect(room.Floor, this);

					Connector.Location = this.Location;
					Connector.RotationZ = this.Angle;

					var newFullArea = (this.Connector is TopFaceConnector)
							? Connector.CalculateTransformXY().CreateTransformedArea(this.Shape)
							: GetShapeOnGround();
					var newConnection1 = new RoomObjectConnectionRegion(this);
					newConnection1.FullArea = new Area(newFullArea);
					surface.MainRegion.Connections.Insert(0, newConnection1);
					this.murals.Add(murml);
				}

				return murals;
			}

			if (room == null || room.Murals== null)
				return murals;

			foreach (Mural mural in room.Murals) {
				var sanitaryMural = mural as SanitaryMural;
				// Sanitary murals that belong to another object are skipped; those without an
				// owner or owned by this object are cut.
				if (sanitaryMural != null && sanitaryMural.SanitaryImmurementParent != null
				    && sanitaryMural.SanitaryImmurementParent != this)
					continue;

				if (RoomObjectConnectionRegion.Connect(mural, this, true)) {
					murals.Add(mural);
				}
			}

			// Floor
			if (RoomObjectConnectionRegion.Connect(room.Floor, this, true)) {
				murals.Add(room.Floor);
			}

			return murals;
		}

		/// <summary>
		/// Only niches and wall-mounted shower drains attached to a Wall with a negative default
		/// wall distance are cut into the wall. True tells CutOut the work is done. A shower drain
		/// with no object type or a non-wall mounting returns false.
		/// </summary>
		private bool CutOutWall() {
			if (this.SanitaryObject == null)
				return false;

			var category = this.SanitaryObject.GetObjectSubcategory();

			bool isNiche = category == SanitarySubCategoryTypes.Niches;
			bool isShowerDrain = category == SanitarySubCategoryTypes.ShowerDrain;
			if (isShowerDrain) {
				var objecttype = this.SanitaryObject.GetObjectType();
				if (objecttype == null)
					return false;
				if (objecttype.MountingType != MountingTypes.Wall)
					return false;
			}

			if ((isNiche || isShowerDrain) && this.Connector?.Parent is Wall) {
				if (GetDefaultWallDistance() < 0) {
					// This is the middle of the wall and the wall is cut out appropriately.
					Wall wall = (Wall)this.Connector?.Parent;
					if (RoomObjectConnectionRegion.Connect(wall, this, true)) {
						murals.Add(wall);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Depth first: the group's own murals, then each child group.
		/// </summary>
		private void RecursiveCutOut(GroupObject group) {
			foreach (var mural in group.Murals)
				if (RoomObjectConnectionRegion.Connect(mural, this, true)) {
					murals.Add(mural);
				}

			foreach (GroupObject subgroup in group.Children.OfType<GroupObject>())
				RecursiveCutOut(subgroup);
		}

		/// <summary>
		/// Removes connections from the group's murals when outside a room. Inside a room it covers
		/// the wall face constructions, the room murals and the floor, returning only those that
		/// actually had a connection removed.
		/// </summary>
		private ConstructionCollection UndoCutOut() {
			Room room = Room;
			murals = new ConstructionCollection();
			if (room == null) {
				if (Group != null) {
					foreach (var mural in Group.Murals)
						if (RoomObjectConnectionRegion.Disconnect(mural, this)) {
							murals.Add(mural);
						}
				}
				return murals;
			}

			foreach (var face in room.WallFaces) {
				if (RoomObjectConnectionRegion.Disconnect(face.Construction, this)) {
					murals.Add(face.Construction);
				}
			}

			if (room.Murals != null) {
				foreach (var mural in room.Murals) {
					if (RoomObjectConnectionRegion.Disconnect(mural, this)) {
						murals.Add(mural);
					}
				}
			}

			if (RoomObjectConnectionRegion.Disconnect(room.Floor, this)) {
				murals.Add(room.Floor);
			}
			return murals;
		}

		protected override void OnAdd() {
			base.OnAdd();

			// Locks the sanitary object only when it is initialized, matching the Unlock in
			// OnRemove.
			if (SanitaryObject != null && SanitaryObject.IsInitialized()) {
				SanitaryObject.Lock();
			}
		}

		/// <summary>
		/// Cut-outs are always removed. A removal caused by cloning then stops, resetting the flag,
		/// so the geometry and the sanitary lock stay in place for the restored source.
		/// </summary>
		protected override void OnRemove() {
			base.OnRemove();
			this.UndoCutOut();
			if (m_skipOnRemove) {
				m_skipOnRemove = false;
				return;
			}

			this.InvalidateObject3D();

			if (SanitaryObject != null && SanitaryObject.IsInitialized()) {
				SanitaryObject.Unlock();
			}
		}

		protected override double GetDefaultMountingHeightInternal() {


			if (SanitaryObject != null) {
				var height = SanitaryObject.GetDefaultMountingHeight(this.Height);

				// A shower drain with default 0 and height under 10 is sunk so its top ends 0.1
				// above the reference, e.g. height 6 gives -5.9.
				if (height == 0 && ( RoomObjectConnectionRegion.IsShowerDrainObject(SanitaryObject))) {
					if (Height < 10) {
						return -Height + 0.1;
					}
				}
				return height;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Computed once and cached, 0 included. Sani data gives MountingPivotLocation and Drametro
		/// data gives GeoObject.Bezugshoehe; any other sanitary type, or a missing link in either
		/// chain, leaves 0.
		/// </summary>
		public double GetMountingPivot() {
			if (!double.IsNaN(m_pivot)) {
				return m_pivot;
			}
			m_pivot = 0;
			if (SanitaryObject != null) {
				var saniObjectData = SanitaryObject as SaniObjectData;
				if (saniObjectData != null) {
					if (saniObjectData.SaniObject != null) {
						m_pivot = saniObjectData.SaniObject.MountingPivotLocation;
					}
				} else {
					var drametroObjectData = SanitaryObject as DrametroObjectData;
					if (drametroObjectData != null) {
						if (drametroObjectData.DrametroObject?.SceneObject?.GeoObject != null) {
							m_pivot = drametroObjectData.DrametroObject.SceneObject.GeoObject.Bezugshoehe;
						}
					}
				}
			}
			return m_pivot;
		}

		/// <summary>
		/// The size setters scale back to the unscaled sizes (scales become 1), and then geometry,
		/// derived caches and footprint are rebuilt in that order.
		/// </summary>
		public void ResetSize() {
			this.Width = this.OriginalWidth;
			this.Thickness = this.OriginalThickness;
			this.Height = this.OriginalHeight;
			this.InvalidateObject3D();
			this.Update();
			this.UpdateShape();
		}

		public override double UserMountingHeight {
			get {
				if (Connector is CeilingConnector) {
					return MountingHeight;
				} else {
					// Ceiling objects report the raw mounting height. Others take the Z of the
					// global connector in the local connector frame and add the full height (top
					// edge) or, for electrical objects, half the height (centre).
					double rect = LocalConnectorMatrix.Inverse.Transform(GlobalConnector.Location).Z;
					if (Type != RoomObjectType.Electrical) {
						return rect + this.Height;
					} else {
						return rect + this.Height / 2;
					}
				}
			}
			set {
				if (Connector is CeilingConnector) {
					MountingHeight = value;
				} else {
					// Inverse of the getter: electrical, height 80, user value 1100 gives mounting
					// height 1060; other types subtract the full height.
					if (Type == RoomObjectType.Electrical)
						MountingHeight = value - this.Height / 2;
					else
						MountingHeight = value - this.Height;
				}
			}
		}

		public override double GetMinUserMountingHeight() {
			if (SanitaryObject != null) {
				SanitaryObjectType objecttype = this.SanitaryObject.GetObjectType();
				if (objecttype != null) {
					var subtype = objecttype.SubCategory.Type;
					// Drains, shower trays and baths may go down until their top is at 0, so the
					// minimum is -Height.
					if (subtype == SanitarySubCategoryTypes.ShowerDrain ||
						subtype == SanitarySubCategoryTypes.ShowerTray ||
						subtype == SanitarySubCategoryTypes.Bath)
						return -this.Height;
				}
			}

			// A negative default mounting height lowers the minimum, e.g. height 6 and default
			// -5.9 give 0.1; otherwise the minimum is the height itself.
			double defHeight = GetDefaultMountingHeight();
			if (defHeight < 0)
				return this.Height + defHeight;
			else
				return this.Height;
		}

		public override Area GetShapeOnGround() {
			UpdateIfNeeded();
			// Free objects use the bounding rectangle of the floor outline; every other connector
			// falls back to the base footprint.
			if (Connector is FreeObjectConnector) {
				return new Area(SegmentsOnFloor.GetBounds());
			}
			return base.GetShapeOnGround();
		}

		public double OriginalWidth {
			get {

				// Measures lazily only while valid; for an invalid object NaN is returned instead
				// of looping back into geometry loading.
				if (double.IsNaN(m_originalWidth) && IsValid)
					UpdateObjectGeometry();
				return m_originalWidth;
			}
		}

		public double OriginalHeight {
			get {
				if (double.IsNaN(m_originalHeight) && IsValid)
					UpdateObjectGeometry();

				return m_originalHeight;
			}
		}

		public double OriginalThickness {
			get {
				if (double.IsNaN(m_originalThickness) && IsValid)
					UpdateObjectGeometry();

				return m_originalThickness;
			}
		}

		/// <summary>
		/// The setter scales the geometry by new/old so repeated changes do not compound, e.g. 1.5
		/// to 2 scales by 1.333. The field is updated last because the ratio reads the old value.
		/// Every transformable geometry must be a TransformableRoomObjectGeometry or the cast
		/// throws.
		/// </summary>
		public double ScaleWidth {
			get {
				return m_scaleWidth;
			}
			set {
				StaticGeometry.Scale(value / ScaleWidth, 1, 1);
				foreach (var transformableGeometry in GetTransformableGeometries()) {
					var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
					transformableRoomObjectGeometry.TransformablePart.Scale(value / ScaleWidth, 1, 1);
				}
				m_scaleWidth = value;
			}
		}

		public double ScaleThickness {
			get {
				return m_scaleThickness;
			}
			set {
				StaticGeometry.Scale(1, value / ScaleThickness, 1);
				foreach (var transformableGeometry in GetTransformableGeometries()) {
					var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
					transformableRoomObjectGeometry.TransformablePart.Scale(1, value / ScaleThickness, 1);
				}
				m_scaleThickness = value;
			}
		}

		public double ScaleHeight {
			get {
				return m_scaleHeight;
			}
			set {
				StaticGeometry.Scale(1, 1, value / ScaleHeight);
				foreach (var transformableGeometry in GetTransformableGeometries()) {
					var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
					transformableRoomObjectGeometry.TransformablePart.Scale(1, 1, value / ScaleHeight);
				}
				m_scaleHeight = value;
			}
		}

		/// <summary>
		/// Same relative rescaling for all three axes at once: each ratio uses the old scale, and
		/// the fields are updated only afterwards.
		/// </summary>
		public void SetScale(double sx, double sy, double sz) {
			StaticGeometry.Scale(sx / ScaleWidth, sy / ScaleThickness, sz / ScaleHeight);

			foreach (var transformableGeometry in GetTransformableGeometries()) {
				var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
				transformableRoomObjectGeometry.TransformablePart.Scale(sx / ScaleWidth, sy / ScaleThickness, sz / ScaleHeight);
			}


			m_scaleWidth = sx;
			m_scaleThickness = sy;
			m_scaleHeight = sz;
		}

		/// <summary>
		/// Applies each step now, then appends all of them to the history that BuildGeometry
		/// replays after the geometry is rebuilt.
		/// </summary>
		public void SetRotateFlip(List<RotateFlipStep> rotateFlipSteps) {
			foreach (RotateFlipStep newStep in rotateFlipSteps) {
				if (newStep.StepType == RotateFlipStepType.Rotate) {
					Rotate(newStep.Vector, newStep.Angle);
				} else if (newStep.StepType == RotateFlipStepType.Flip) {
					Flip(newStep.Vector);
				}
			}

			if (RotateFlipSteps == null) {
				RotateFlipSteps = new List<RotateFlipStep>();
			}
			RotateFlipSteps.AddRange(rotateFlipSteps);
		}


		/// <summary>
		/// Rotates static geometry and parts, then measures a freshly assembled group. The rotated
		/// size becomes the new unscaled size with scale 1, e.g. a 600 x 450 footprint turned 90°
		/// about Z gives 450 x 600. Everything, sockets included, is shifted so the new min corner
		/// is at the origin; bitmaps are dropped and Update clears the 2D caches.
		/// </summary>
		private void Rotate(Vector3D rotateVector, double angle) {
			StaticGeometry.Rotate(rotateVector, angle);

			var transformableParts = GetTransformableGeometries();
			foreach (var transformableGeometry in transformableParts) {
				var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
				transformableRoomObjectGeometry.TransformablePart.Rotate(rotateVector, angle);
			}

			m_object3D = null;
			var box = Object3D.CalculateBoundingBox();
			m_originalWidth = box.SizeX; m_scaleWidth = 1;
			m_originalThickness = box.SizeY; m_scaleThickness = 1;
			m_originalHeight = box.SizeZ; m_scaleHeight = 1;

			var matrix = Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ);
			StaticGeometry.Transform = matrix;
			StaticGeometry.CompileTransform();

			foreach (var transformableGeometry in transformableParts) {
				var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
				transformableRoomObjectGeometry.TransformablePart.CompileTransform(matrix);
			}

			if (Sockets != null) {
				foreach (var socket in Sockets) {
					socket.Rotate(rotateVector, angle);
					socket.Location = matrix.Transform(socket.Location);
				}
			}

			m_object3D = null;
			m_bitmap = null;
			m_bitmapOnFace?.Dispose();
			m_bitmapOnFace = null;
			Update();

		}

		/// <summary>
		/// Same sequence as Rotate with a mirror instead of a rotation: remeasure, reset scales,
		/// move to the origin, move sockets, drop bitmaps, update.
		/// </summary>
		private void Flip(Vector3D flipVector) {
			StaticGeometry.Flip(flipVector);

			var transformableParts = GetTransformableGeometries();
			foreach (var transformableGeometry in transformableParts) {
				var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
				transformableRoomObjectGeometry.TransformablePart.Flip(flipVector);
			}

			m_object3D = null;
			var box = Object3D.CalculateBoundingBox();
			m_originalWidth = box.SizeX; m_scaleWidth = 1;
			m_originalThickness = box.SizeY; m_scaleThickness = 1;
			m_originalHeight = box.SizeZ; m_scaleHeight = 1;

			var matrix = Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ);
			StaticGeometry.Transform = matrix;
			StaticGeometry.CompileTransform();
			foreach (var transformableGeometry in transformableParts) {
				var transformableRoomObjectGeometry = (TransformableRoomObjectGeometry)transformableGeometry;
				transformableRoomObjectGeometry.TransformablePart.CompileTransform(matrix);
			}
			if (Sockets != null) {
				foreach (var socket in Sockets) {
					socket.Flip(flipVector);
					socket.Location = matrix.Transform(socket.Location);
				}
			}

			m_object3D = null;
			m_bitmap = null;
			m_bitmapOnFace?.Dispose();
			m_bitmapOnFace = null;
			Update();
		}

		public List<RotateFlipStep> RotateFlipSteps { get; protected set; }

		/// <summary>
		/// Any Flip step in the history counts; rotations alone never do.
		/// </summary>
		bool IsObjectFlipped() {
			if (RotateFlipSteps == null)
				return false;
			foreach (var step in RotateFlipSteps) {
				if (step.StepType == RotateFlipStepType.Flip) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the Rotate steps about exactly this vector and subtracts whole turns only above
		/// 360: 450 gives 90 and 720 gives 0, while 360 and negative sums stay as they are.
		/// </summary>
		public double GetRotateAngle(Vector3D vector) {
			double value = 0;
			if (RotateFlipSteps == null) {
				return value;
			}
			foreach (var step in RotateFlipSteps) {
				if (step.Vector == vector && step.StepType == RotateFlipStepType.Rotate) {
					value = value + step.Angle;
				}
			}
			int multiple360 = 0;
			if (value > 360) {
				multiple360 = ((int)value) / 360;
				value = value - (360 * multiple360);
			}
			return value;
		}

		public virtual bool IsFinallyRoomObject { get { return true; } }

		public bool HideIndexInOutput {
			get { return m_hideIndexInOutput; }
			set { m_hideIndexInOutput = value; }
		}

		public Rectangle2D GetBoundsFromDB() {
			var box = this.GetBoundsFromDBEx();
			// The rectangle is built from the max corner only, assuming the box starts at the
			// origin.
			return new Rectangle2D(box.MaxX, box.MaxY);
		}
		/// <summary>
		/// With an initialized sanitary object its sizes are used, or the model's measured box when
		/// WrongSize is set. Without one, the footprint and height are cached in m_boundsFromDB and
		/// returned on later calls.
		/// </summary>
		public BoundingBox GetBoundsFromDBEx() {
			if (m_boundsFromDB != null)
				return m_boundsFromDB;

			if (this.SanitaryObject != null && this.SanitaryObject.IsInitialized()) {
				if (this.SanitaryObject.WrongSize)
					this.Shape.GetBounds();	// Calc the shape for the sizes

				double width = this.SanitaryObject.Width;
				double depth = this.SanitaryObject.Thickness;
				double height = this.SanitaryObject.Height;

				if (this.SanitaryObject.WrongSize) {
					var box = this.Object3D.CalculateBoundingBox();
					width = box.SizeX;
					depth = box.SizeY; 
					height = box.SizeZ;
				}

				return new BoundingBox(width, depth, height);
			}

			Rectangle2D rectangle = this.Shape.GetBounds();
			m_boundsFromDB = new BoundingBox(rectangle.Width, rectangle.Height, this.Height);
			return m_boundsFromDB;
		}

		public event EventHandler BitmapChangedEvent;

		/// <summary>
		/// Rendered lazily by UpdateBitmap; InvalidateBitmap, Rotate and Flip clear it.
		/// </summary>
		public Bitmap Bitmap {
			get {
				if (m_bitmap == null) {
					UpdateBitmap();
				}
				return m_bitmap;
			}
		}

		/// <summary>
		/// The cached face image is returned only for a plane whose normal matches within 0.01 and
		/// whose Reversed flag is the same; otherwise null.
		/// </summary>
		public Image GetBitmapOnFace(Plane plane) {
			if (m_bitmapOnFace == null || m_planeOfBitmapOnFace == null) {
				return null;
			} else {
				if (m_planeOfBitmapOnFace.Normal.Equals(plane.Normal, .01) &&
					m_planeOfBitmapOnFace.Reversed == plane.Reversed) {
					return m_bitmapOnFace;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Disposes the previous image and takes ownership of the new one.
		/// </summary>
		public void SetBitmapOnFace(Image image, Plane plane) {
			m_bitmapOnFace?.Dispose();
			m_bitmapOnFace = image;
			m_planeOfBitmapOnFace = plane;
		}

		public void DisposeBitmapOnFace() {
			m_bitmapOnFace?.Dispose();
			m_bitmapOnFace = null;
			m_planeOfBitmapOnFace = null;
		}

		/// <summary>
		/// Listeners are told even when there was no bitmap to drop.
		/// </summary>
		public void InvalidateBitmap() {
			m_bitmap = null;
			m_bitmapOnFace?.Dispose();
			m_bitmapOnFace = null;
			if (BitmapChangedEvent != null) {
				BitmapChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Renders looking down a reversed X/-Y plane. On the first render the footprint is set
		/// from the plane-space box, then replaced by the box BuildPicture returns, and
		/// BitmapChangedEvent is raised.
		/// </summary>
		private void UpdateBitmap() {
			Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY, reverse: true);
			BoundingBox box;
			if (m_bitmap != null) {
				m_bitmap.Dispose();
			} else {
				box = GetObject3DBoundingBox(Object3D, plane);
				UpdateShape(box);
			}

			m_bitmap = Object3D.BuildPicture(plane, 1.0 / 2, out box);
			m_shape = new Area(0, 0, box.SizeX, box.SizeY);


			if (BitmapChangedEvent != null) {
				BitmapChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// REFACTOR needed. Can has serious performance impact;
		/// </summary>
		/// <param name="object3D">The object3 d.</param>
		/// <param name="plane"></param>
		/// <returns></returns>
		[Obsolete("REFACTOR needed. Can has serious performance impact; ")]
		public static BoundingBox GetObject3DBoundingBox(Object3D object3D, Plane plane) {
			// Each coordinate is projected to 2D plane coordinates, and its signed distance along
			// the plane normal becomes Z, so the box is expressed in the plane's own frame. The
			// profiler is ended in finally even if a geometry throws.
			try {
				global::Priteza.Datamodel.Diagnostics.DMTimeProfiler.Start("RoomObject.GetObject3DBoundingBox");
				var box = new BoundingBox();
				foreach (var geometry in object3D.GetGeometries()) {
					foreach (var coord in geometry.Coords) {
						Point2D pp2 = plane.Project(coord); var pp = plane.TransformTo3D(pp2);
						double z = (new Point3D(coord) - pp) * plane.Normal;
						box.Add(pp2.AddZ(z));
					}
				}
				return box;
			} finally {
				global::Priteza.Datamodel.Diagnostics.DMTimeProfiler.End();
			}
		}

		public override void InvalidateLocation() {
			// Socket-connected objects take location and angle from their connector. Objects under
			// 1 high on a free connector whose parent is a half of a horizontal FreeHollow are
			// shifted so their footprint centre matches the hollow's, e.g. centres (100,200) and
			// (120,190) shift by (20,-10).
			base.InvalidateLocation();
			m_segmentsOnFloor = null;

			if (Connector is SocketConnector) {
				this.Location = this.Connector.Location;
				this.Angle = Connector.RotationZ;
			}

			if (Room != null && Height < 1 &&
				Connector is FreeObjectConnector &&
				((FreeObjectConnector)Connector).ParentObject is HalfAperture) {
				var aperture = ((HalfAperture)((FreeObjectConnector)Connector).ParentObject).Aperture;
				if (aperture is FreeHollow && aperture.IsHorizontal()) {
					Area areaOnWall = this.GetShapeOnGround();
					if (areaOnWall != null) {
						Vector2D delta = new Vector2D(areaOnWall.GetBounds().Center, aperture.ShapeOnGround.GetBounds().Center);
						this.GlobalConnector.Location += new Vector3D(delta, 0);
						this.Connector.Location = this.Location;
					}
				}
			}
		}

		/// <summary>
		/// True turns off automatic loading and keeps the current static geometry as the stored
		/// model so it is serialized. False turns loading back on, clears the cached geometry, and
		/// keeps the model only for objects with a unique material.
		/// </summary>
		public bool SaveDrametroGeomertyToFile {
			get { return m_saveDrametroGeomertyToFile; }
			set {
				m_saveDrametroGeomertyToFile = value;
				if (m_saveDrametroGeomertyToFile) {
					SanitaryObject.AutoLoadData = false;
					m_vrmlObject3D = StaticGeometry;
				} else {
					SanitaryObject.AutoLoadData = true;
					SanitaryObject.ClearCachedGeometry();
					m_vrmlObject3D = HasUniqueMaterial ? StaticGeometry : null;
				}
			}
		}

		/// <summary>
		/// Shared by every RoomObject; changing it affects all instances.
		/// </summary>
		public static ViewModes ViewMode {
			get { return s_viewMode; }
			set { s_viewMode = value; }
		}

		/// <summary>
		/// Compares brand, series and order number, optionally the angle, and the rotate/flip
		/// history, which must be the same list or equal element by element. When the other object
		/// is IDM, this object's sanitary object is also cast to IDM data, so both must be IDM.
		/// Handing, hinges, variations and profile shape parameters are then compared. Other
		/// objects compare only their Size strings.
		/// </summary>
		public bool IsEqual(RoomObject obj, bool skipAngle = true) {
			if (Brand != obj.Brand)
				return false;
			if (Series != obj.Series)
				return false;
			if (OrderNumber != obj.OrderNumber)
				return false;
			if (!skipAngle && !Angle.Equals(obj.Angle))
				return false;
			if (RotateFlipSteps != obj.RotateFlipSteps &&
				(RotateFlipSteps == null || obj.RotateFlipSteps == null || !RotateFlipSteps.SequenceEqual(obj.RotateFlipSteps)))
				return false;

			if (obj.SanitaryObject != null && obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM) {
				IDMObject thisIdmObject = ((IDMObjectData)SanitaryObject).IDMObject;
				IDMObject otherIdmObject = ((IDMObjectData)obj.SanitaryObject).IDMObject;

				if (thisIdmObject.HingesOutputType != otherIdmObject.HingesOutputType)
					return false;
				if (thisIdmObject.LeftRightHandingType != otherIdmObject.LeftRightHandingType)
					return false;
				// Worktop connection counts only when neither object has an IDM parent.
				if (thisIdmObject.Parent == null && otherIdmObject.Parent == null &&
					thisIdmObject.WorktopConnectionType != otherIdmObject.WorktopConnectionType)
					return false;

				if (thisIdmObject.SelectedVariationIDs.Count != otherIdmObject.SelectedVariationIDs.Count)
					return false;
				foreach (var variation in thisIdmObject.SelectedVariationIDs) {
					if (!otherIdmObject.SelectedVariationIDs.ContainsKey(variation.Key) ||
						otherIdmObject.SelectedVariationIDs[variation.Key] != variation.Value)
						return false;
				}

				// Profiles are compared only when both exist; virtual parameters are skipped,
				// though they still count toward the equal-count check.
				if (thisIdmObject.BasicProfile != null && otherIdmObject.BasicProfile != null) {
					if (thisIdmObject.BasicProfile.ShapeParameters.Count != otherIdmObject.BasicProfile.ShapeParameters.Count)
						return false;
					foreach (var parameter in thisIdmObject.BasicProfile.ShapeParameters) {
						if (IDMProfileShapeParameter.IsVirtual(parameter.Key))
							continue;
						if (!otherIdmObject.BasicProfile.ShapeParameters.ContainsKey(parameter.Key))
							return false;
						if (parameter.Value.Value != otherIdmObject.BasicProfile.ShapeParameters[parameter.Key].Value)
							return false;
					}
				}
			} else if (Size != obj.Size) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Taken once from the sanitary object, and each socket is pointed back at this object;
		/// ClearPinSockets forces a fresh lookup.
		/// </summary>
		public SocketCollection Sockets {
			get {
				if (m_sockets == null) {
					if (SanitaryObject != null) {
						m_sockets = SanitaryObject.Sockets;
						foreach (var socket in m_sockets) {
							socket.SetRoomObject(this);
						}
					} else {
						m_sockets = new SocketCollection();
					}
				}
				return m_sockets;
			}
		}

		public Pin Pin {
			get {
				// After one lookup the stored pin, possibly null, is returned without asking the
				// sanitary object again.
				if (m_pinLoaded) {
					return m_pin;
				}
				if (m_pin == null) {
					if (SanitaryObject != null) {
						m_pin = SanitaryObject.Pin;
						if (m_pin != null) {
							m_pin.SetRoomObject(this);
						}
					}
					m_pinLoaded = true;
				}
				return m_pin;
			}
		}

		/// <summary>
		/// Clears both caches so the next Sockets or Pin read fetches them from the sanitary
		/// object.
		/// </summary>
		public void ClearPinSockets() {
			m_pin = null;
			m_pinLoaded = false;
			m_sockets = null;
		}

		/// <summary>
		/// Reloads the sanitary object's connection data and clears the pin-loaded flag; a pin
		/// already held in m_pin is still returned as is.
		/// </summary>
		public void LoadConnections() {
			if (SanitaryObject != null) {
				SanitaryObject.LoadConnections();
				m_pinLoaded = false;
			}
		}

		public override double GetDefaultWallDistance() {
			if (SanitaryObject == null) {
				return 0;
			}
			return SanitaryObject.GetDefaultWallDistance();
		}

		public bool IsValid {
			get { return m_isValid; }
			set { m_isValid = value; }
		}


		/// <summary>
		/// Rebuilt through UpdateObjectGeometry when missing or invalid.
		/// </summary>
		public Geom3D.Objects3d.Object3D StaticGeometry {
			get {
				if (m_staticGeometry == null || !m_staticGeometry.IsValid()) {
					UpdateObjectGeometry();
				}
				return m_staticGeometry;
			}
		}

		/// <summary>
		/// The sanitary object's own list, so clearing it changes that object; without one, a new
		/// empty list comes back on each call.
		/// </summary>
		public List<Geom3D.Objects3d.TransformableObject3DPart> TransformableParts {
			get {
				if (this.SanitaryObject != null) {
					return this.SanitaryObject.TransformableParts;
				} else {
					return new List<Geom3D.Objects3d.TransformableObject3DPart>();
				}
			}
		}

		/// <summary>
		/// Turns pending sanitary parts into geometries once. After a BuildGeometry with the same
		/// part count and types, each new part inherits the old angle or shift, keeping the pose
		/// across a rebuild. Parts are then wrapped, children are linked to their parents, and the
		/// sanitary list is cleared, so later calls return the existing list unchanged.
		/// </summary>
		public TransformableGeometryList GetTransformableGeometries() {
			if (m_updateGeometry) {
				if (TransformableParts.Count == m_transformableGeometries.Count) {
					for (int i = 0; i < TransformableParts.Count; i++) {
						var item = (TransformableRoomObjectGeometry)m_transformableGeometries[i];
						if (item == null || item.TransformablePart.TransformationType != TransformableParts[i].TransformationType) {
							m_transformableGeometries.Clear();
							break;
						}

						if (TransformableParts[i].TransformationType == TransformationTypes.Rotation) {
							TransformableParts[i].Angle = item.TransformablePart.Angle;
						} else if (TransformableParts[i].TransformationType == TransformationTypes.Translation) {
							TransformableParts[i].Shift = item.TransformablePart.Shift;
						}
					}
					m_transformableGeometries.Clear();
				}
			}

			if (TransformableParts.Count > 0) {
				m_transformableGeometries.Clear();
				foreach (var transformableGeometry in TransformableParts) {
					AddTransformableGeometry(transformableGeometry);
				}

				foreach (var transformableGeometry in TransformableParts) {
					if (transformableGeometry.ParentPart?.ParentGeometry != null) {
						transformableGeometry.ParentPart.ParentGeometry.Children.Add(transformableGeometry.ParentGeometry);
					}
				}
			}

			TransformableParts.Clear();
			m_updateGeometry = false;
			return m_transformableGeometries;
		}

		/// <summary>
		/// Only rotation and translation parts get a geometry wrapper; other types are skipped.
		/// Each new wrapper copies this object's visibility.
		/// </summary>
		private void AddTransformableGeometry(TransformableObject3DPart part) {
			switch (part.TransformationType) {
				case TransformationTypes.Rotation:
					m_transformableGeometries.Add(new RotatableRoomObjectGeometry(this, part));
					m_transformableGeometries[m_transformableGeometries.Count - 1].Visible = this.Visible;
					break;

				case TransformationTypes.Translation:
					m_transformableGeometries.Add(new TranslatalbeRoomObjectGeometry(this, part));
					m_transformableGeometries[m_transformableGeometries.Count - 1].Visible = this.Visible;
					break;

				default:
					break;
			}
		}

		public List<TransformableGeometry> RemovedTransformableParts {
			get { return m_removedTransformableParts; }
		}

		/// <summary>
		/// Core fields are read directly and must be present. The rest are read through
		/// SerializationInfoEx with a default for when they are absent. A legacy "m_price" is used
		/// only when no nullable price was stored and it is above 0.
		/// </summary>
		protected RoomObject(SerializationInfo info, StreamingContext context) : base(info, context) {
			m_brand = info.GetString("m_brand");
			m_cutOutFillingInMurals = info.GetBoolean("m_cutOutFillingInMurals");
			m_orderNumber = info.GetString("m_orderNumber");
			m_originalHeight = info.GetDouble("m_originalHeight");
			m_originalThickness = info.GetDouble("m_originalThickness");
			m_originalWidth = info.GetDouble("m_originalWidth");
			m_scaleHeight = info.GetDouble("m_scaleHeight");
			m_scaleThickness = info.GetDouble("m_scaleThickness");
			m_scaleWidth = info.GetDouble("m_scaleWidth");
			m_series = info.GetString("m_series");
			m_vrmlObject3D = (Object3D)info.GetValue("m_vrmlObject3D", typeof(Object3D));

			var infoEx = new SerializationInfoEx(info);

			m_type = infoEx.GetValue<RoomObjectType?>("m_type", default(RoomObjectType?));
			m_hasUniqueMaterial = infoEx.GetValue<bool>("m_hasUniqueMaterial", false);
			m_transformableGeometries = infoEx.GetValue<TransformableGeometryList>("m_transformableGeometries", new TransformableGeometryList());
			m_sanitaryObject = infoEx.GetValue<ISanitary>("m_sanitaryObject", default(ISanitary));

			// Older files saved an Drametro object directly. It is wrapped as the sanitary object,
			// takes over the stored model, and the separate model field is then cleared.
			var drametroObject = infoEx.GetValue<DrametroObject>("m_drametroObject", default(DrametroObject));
			if (drametroObject != null) {
				m_sanitaryObject = new DrametroObjectData(drametroObject, m_vrmlObject3D, new List<TransformableObject3DPart>(), m_orderNumber);
				m_vrmlObject3D = null;
			}

			m_objectOrigin = infoEx.GetValue<ObjectOrigins>("m_objectOrigin", ObjectOrigins.FromDatabase);
			this.RotateFlipSteps = infoEx.GetValue<List<RotateFlipStep>>("RotateFlipSteps", default(List<RotateFlipStep>));

			m_priceDependentSanitaryVariationIds = infoEx.GetValue<string>("m_priceDependentSanitaryVariationIds", "");
			m_priceValue = infoEx.GetValue<decimal?>("m_priceValue", default(decimal?));
			var oldPrice = infoEx.GetValue<decimal>("m_price", 0.00M);
			if (!m_priceValue.HasValue && oldPrice > 0.00M) {
				m_priceValue = oldPrice;
			}

			m_hideIndexInOutput = infoEx.GetValue<bool>("m_hideIndexInOutput", false);
		}

		/// <summary>
		/// The stored model is written only while valid, so a placeholder clone is never saved.
		/// "m_price" is written too, with 0 for an unset price.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("m_brand", m_brand);
			info.AddValue("m_cutOutFillingInMurals", m_cutOutFillingInMurals);
			info.AddValue("m_orderNumber", m_orderNumber);
			info.AddValue("m_originalHeight", m_originalHeight);
			info.AddValue("m_originalThickness", m_originalThickness);
			info.AddValue("m_originalWidth", m_originalWidth);
			info.AddValue("m_scaleHeight", m_scaleHeight);
			info.AddValue("m_scaleThickness", m_scaleThickness);
			info.AddValue("m_scaleWidth", m_scaleWidth);
			info.AddValue("m_series", m_series);
			info.AddValue("m_type", m_type);
			info.AddValue("m_vrmlObject3D", this.IsValid ? m_vrmlObject3D : null);
			info.AddValue("m_hasUniqueMaterial", m_hasUniqueMaterial);
			info.AddValue("m_sanitaryObject", m_sanitaryObject);
			info.AddValue("m_objectOrigin", m_objectOrigin);
			info.AddValue("RotateFlipSteps", this.RotateFlipSteps);
			info.AddValue("m_priceDependentSanitaryVariationIds", m_priceDependentSanitaryVariationIds);
			info.AddValue("m_priceValue", m_priceValue);
			info.AddValue("m_price", this.m_priceValue.HasValue ? this.m_priceValue.Value : 0.00M);
			info.AddValue("m_hideIndexInOutput", m_hideIndexInOutput);
		}

		/// <summary>
		/// Runs the sanitary object's own deserialization step before anything reads geometry.
		/// General accessories and IDM worktop connections are hidden because m_hidden is not
		/// serialized.
		/// </summary>
		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context) {
			base.OnDeserializedMethod(context);
			m_sanitaryObject?.DeserializationRequired(context);

			UpdateDefaultEmissiveValue();


			this.GetBoundingBox();  // This will update the bounding box and prevent a strange recalc caused by the accidental assignment of a invalid bounding box.


			var idmObjectData = this.m_sanitaryObject?.GetIDMObjectData();
			if (idmObjectData != null) {
				if (this.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.GeneralAccesories ||
					IDMWorktopObject.IsWorktopConnection(idmObjectData.IDMObject)) {
					this.m_hidden = true;
				}
			}
		}

		/// <summary>
		/// Only visible objects are touched; reading Object3D here can trigger a geometry build.
		/// </summary>
		private void UpdateDefaultEmissiveValue() {
			if (this.Visible) {
				if (this.Object3D == null) {
					return;
				}

				List<LightMaterialObject3D> lightMaterialObjects = this.Object3D.GetLightMaterialObject3Ds();
				foreach (var lightMaterialObject3D in lightMaterialObjects) {
					lightMaterialObject3D.SetDefaultEmissiveIfNecessary();
				}
			}
		}

		/// <summary>
		/// Relinks copied part geometries to their parents. When the geometry comes from Drametro
		/// data without a stored model, the parts are handed to that object's cache. The list is
		/// then emptied so GetTransformableGeometries rebuilds it from the cache.
		/// </summary>
		private void UpdateTransformablePartsParents() {
			if (m_transformableGeometries == null || m_transformableGeometries.Count == 0) {
				return;
			}

			var parts = new List<TransformableObject3DPart>();

			foreach (var transormableGeometry in m_transformableGeometries) {
				var part = ((TransformableRoomObjectGeometry)transormableGeometry).TransformablePart;
				if (part.ParentPart?.ParentGeometry != null) {
					part.ParentPart.ParentGeometry.Children.Add(part.ParentGeometry);
				}

				parts.Add(part);
			}

			// This only applies when the geometry comes from the Drametro object and not from a stored
			// model.
			if (m_sanitaryObject != null && m_vrmlObject3D == null && m_sanitaryObject is DrametroObjectData) {
				((DrametroObjectData)m_sanitaryObject).DrametroObject.CachedTransformableParts.Clear();
				((DrametroObjectData)m_sanitaryObject).DrametroObject.CachedTransformableParts.AddRange(parts);
			}

			m_transformableGeometries.Clear();
		}

		/// <summary>
		/// Acts only during a DeepClone. It saves parent and connector, sets the skip flag so the
		/// coming OnRemove keeps geometry and lock, and detaches both silently.
		/// </summary>
		protected void DisconnectFromRoom() {
			if (RoomElement.DisconnectObjectsBeforeCloning) {
				m_cloneParent = Parent;
				m_clonedConnector = Connector;
				this.m_skipOnRemove = true;
				if (m_cloneParent != null) {
					SetParent(null);
				}

				if (m_clonedConnector != null) {
					SetConnectorSilent(null);
				}
			}
		}

		/// <summary>
		/// Reattaches the saved parent and connector, forgets them, and refreshes cut-outs unless
		/// the mural containing this object has no connector.
		/// </summary>
		private void RestoreConnections() {
			if (RoomElement.DisconnectObjectsBeforeCloning) {
				if (m_cloneParent != null) {
					SetParent(m_cloneParent);
				}

				if (m_clonedConnector != null) {
					SetConnectorSilent(m_clonedConnector);
				}

				m_cloneParent = null;
				m_clonedConnector = null;

				if (!this.HasParentWithNullConnector()) {
					UpdateCutOut();
				}
			}
		}

		/// <summary>
		/// Looks at the first mural that contains this object, from the room or else the group, and
		/// reports whether its connector is null; false when there is none.
		/// </summary>
		private bool HasParentWithNullConnector() {
			MuralCollection murals = null;
			var room = this.Parent as Room;
			if (room != null) {
				murals = room.Murals;
			} else if (this.Group != null) {
				murals = new MuralCollection();
				murals.AddRange(this.Group.Murals);
			}

			if (murals == null) {
				return false;
			}

			return murals
				.Where(mural => mural.GetChildren().Contains(this))
				.Select(mural => mural.Connector == null)
				.FirstOrDefault();
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			// Detaches the source before copying; the copy constructor reattaches it through
			// RestoreConnections.
			DisconnectFromRoom();
			return new RoomObject(this, mapDict);
		}

		/// <summary>
		/// Plain fields are copied, the stored model is copied through the clone map, and the
		/// sanitary object is cloned. The source is reattached before its connector is read, and
		/// that connector is cloned only when the source allows it.
		/// </summary>
		protected RoomObject(RoomObject srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict) {
			m_brand = srcObj.m_brand;
			m_cutOutFillingInMurals = srcObj.m_cutOutFillingInMurals;
			m_orderNumber = srcObj.m_orderNumber;
			m_originalHeight = srcObj.m_originalHeight;
			m_originalThickness = srcObj.m_originalThickness;
			m_originalWidth = srcObj.m_originalWidth;
			m_priceValue = srcObj.m_priceValue;
			m_scaleHeight = srcObj.m_scaleHeight;
			m_scaleThickness = srcObj.m_scaleThickness;
			m_scaleWidth = srcObj.m_scaleWidth;
			m_series = srcObj.m_series;
			m_type = srcObj.m_type;
			m_hideIndexInOutput = srcObj.m_hideIndexInOutput;

			m_vrmlObject3D = CopyIfNotNull(srcObj.m_vrmlObject3D, mapDict);
			m_hasUniqueMaterial = srcObj.m_hasUniqueMaterial;
			m_sanitaryObject = (ISanitary)(srcObj.m_sanitaryObject?.Clone());

			// Copied part geometries are handed back to the Drametro object's cache and then cleared.
			// The clone rebuilds its own geometries from that cache.
			this.UpdateTransformablePartsParents();

			if (srcObj.RotateFlipSteps != null) {
				this.RotateFlipSteps = new List<RotateFlipStep>(srcObj.RotateFlipSteps);
			}
			m_objectOrigin = srcObj.m_objectOrigin;

			srcObj.RestoreConnections();
			if (srcObj.m_performConnectorClone && srcObj.Connector != null) {
				SetConnectorSilent((AbstractConnector)(srcObj.Connector.DeepClone(mapDict)));
			}

			UpdateDefaultEmissiveValue();
		}

		protected RoomObject() {
		}

		/// <summary>
		/// The static clone flag affects every RoomElement while set; finally resets it and the
		/// connector flag even when cloning throws.
		/// </summary>
		public override DeepCloneable DeepClone() {
			this.m_performConnectorClone = false;
			RoomElement.DisconnectObjectsBeforeCloning = true;
			try {
				return base.DeepClone();
			} finally {
				this.m_performConnectorClone = true;
				RoomElement.DisconnectObjectsBeforeCloning = false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has a light material.
		/// </summary>
		/// <returns></returns>
		public bool HasObjectLight() {
			// Reading Object3D here can build the geometry.
			var lightMaterialObject3Ds = this.Object3D.GetLightMaterialObject3Ds();
			if (lightMaterialObject3Ds == null || lightMaterialObject3Ds.Count == 0) {
				return false;
			}

			return true;
		}

		public RoomObjectLight GetRoomObjectLight() {
			return m_roomObjectLight;
		}

		/// <summary>
		/// Returns the existing light if any; creates and caches one only when the model has light
		/// materials, otherwise returns null.
		/// </summary>
		public RoomObjectLight CreateRoomObjectLight() {
			if (m_roomObjectLight != null) {
				return m_roomObjectLight;
			}

			var lightMaterialObject3Ds = this.Object3D.GetLightMaterialObject3Ds();
			if (lightMaterialObject3Ds == null || lightMaterialObject3Ds.Count == 0) {
				return null;
			}

			var roomObjectLight = new RoomObjectLight(this);
			m_roomObjectLight = roomObjectLight;

			return roomObjectLight;
		}

		/// <summary>
		/// Throws when the light was made for another object.
		/// </summary>
		internal void AssignRoomObjectLight(RoomObjectLight light) {
			if (light.RoomObject != this) {
				throw new ArgumentException();
			}

			m_roomObjectLight = light;
		}

		public override void SetGlobalProperties(AbstractConnector connector) {
			base.SetGlobalProperties(connector);
			// Ceiling-mounted lights get their X and Y rotation cleared after the base sets global
			// properties.
			if (this.Connector is CeilingConnector && this.GetRoomObjectLight() != null) {
				this.GlobalConnector.RotationX = 0;
				this.GlobalConnector.RotationY = 0;
			}
		}

		public override string ToString() {
			string sanitary = SanitaryObject != null ? SanitaryObject.ToString() : "NULL";
			// Room parents print as "Room"; missing sanitary object, parent or connector print as
			// "NULL".
			string parent = Parent == null ? "NULL" : (Parent is Room ? "Room" : Parent.ToString());
			string connector = Connector == null ? "NULL" : Connector.ToString();
			return string.Format("! {0} {1} ({2}), {3}, Parent: {4}, Connector: {5}", GetType().Name, ID, InternalID, sanitary, parent, connector);
		}

		/// <summary>
		/// While null, invalid objects only get flagged and keep no geometry.
		/// </summary>
		public static Object3D InvalidObject3D {
			get { return m_invalidObject3D; }
			set { m_invalidObject3D = value; }
		}

		public static IRoomObjectTypeComparator Coparator {
			get { return s_coparator; }
			set { s_coparator = value; }
		}

		public RoomObjectType Type {
			get {
				// With no comparator, Unknown is returned but not cached, so a comparator set
				// later still applies.
				if (m_type == null) {
					if (Coparator == null)
						return RoomObjectType.Unknown;
					m_type = Coparator.GetType(this);
				}
				return m_type.Value;
			}
		}

		public override UserLocationTypes UserLocationType {
			get {
				// Sanitary objects map their dimensioning type to a user location; the rest follow
				// the connector origin, top right for BottomRight and top left otherwise. Without
				// a sanitary object, furniture uses the connector origin and everything else is
				// TopCenter.
				if (SanitaryObject != null) {
					var type = this.SanitaryObject.GetObjectType();
					if (type.DimensioningType == SanitaryDimensioningTypes.TopCenter ||
						type.DimensioningType == SanitaryDimensioningTypes.SidesAndTopCenter) {
						return UserLocationTypes.TopCenter;
					} else if (type.DimensioningType == SanitaryDimensioningTypes.Midpoint) {
						return UserLocationTypes.Center;
					} else {
						if (this.Connector?.UserOriginType == UserConnectorOriginTypes.BottomRight) {
							return UserLocationTypes.TopRight;
						} else {
							return UserLocationTypes.TopLeft;
						}
					}
				} else {
					if (this.Type == RoomObjectType.Furniture) {
						if (this.Connector?.UserOriginType == UserConnectorOriginTypes.BottomRight) {
							return UserLocationTypes.TopRight;
						} else {
							return UserLocationTypes.TopLeft;
						}
					} else {
						return UserLocationTypes.TopCenter;
					}
				}
			}
		}


		public bool HasUniqueMaterial {
			get { return m_hasUniqueMaterial; }
			set { m_hasUniqueMaterial = value; }
		}


		/// <summary>
		/// Counts as unmodified when all three scales are within 1e-12 of 1 and no flip was
		/// applied; rotations are allowed.
		/// </summary>
		public bool IsOriginalObject() {
			var EPSILON = 0.000000000001;
			if (Math.Abs(this.ScaleWidth - 1) > EPSILON) {
				return false;
			}
			if (Math.Abs(this.ScaleHeight - 1) > EPSILON) {
				return false;
			}
			if (Math.Abs(this.ScaleThickness - 1) > EPSILON) {
				return false;
			}

			if (this.IsObjectFlipped()) {
				return false;
			}

			return true;
		}

		public override bool Visible {
			get { return base.Visible; }
			set {
				// DisabledAutohide keeps the object and all its parts visible whatever value is
				// set; reading the parts can consume pending sanitary parts.
				base.Visible = this.DisabledAutohide || value;
				var transformableGeometries = this.GetTransformableGeometries();
				foreach (var geometry in transformableGeometries) {
					geometry.Visible = this.DisabledAutohide || value;
				}
			}
		}

		public ObjectOrigins ObjectOrigin {
			get { return m_objectOrigin; }
			set { m_objectOrigin = value; }
		}

		protected override BoundingBox GetBoundingBoxInternal(Matrix4D matrix) {
			// A missing model gives an empty box instead of an exception.
			if (this.Object3D == null) {
				return new BoundingBox();
			}
			return this.Object3D.CalculateBoundingBox(matrix);
		}

		public bool ReloadSanitaryObjectFromDatabase() {
			// Fails when there is no sanitary object or it is no longer in the database; otherwise
			// it drops the cache and rebuilds the geometry.
			if (this.SanitaryObject == null || !this.SanitaryObject.ExistInDatabase())
				return false;

			this.SanitaryObject.ClearCachedGeometry();
			this.UpdateObjectGeometry();
			return true;
		}

		/// <summary>
		/// Brand, series and order number follow the new object, the name is left unchanged, and
		/// geometry is rebuilt at once.
		/// </summary>
		public void ReplaceSanitaryObject(ISanitary sanitaryObject, bool clearCachedGeometry = true) {
			m_sanitaryObject = sanitaryObject;
			if (clearCachedGeometry) {
				m_sanitaryObject.ClearCachedGeometry();
			}
			Brand = m_sanitaryObject.BrandName;
			Series = m_sanitaryObject.SeriesName;
			OrderNumber = m_sanitaryObject.OrderNumber;
			UpdateObjectGeometry();
		}



		/// <summary>
		/// Geometry sources in order: placeholder when invalid, sanitary cache, a fresh build
		/// (placeholder if it throws), stored model (an invalid model becomes an empty group and
		/// returns before measuring), placeholder as last resort. Unscaled sizes are measured at
		/// the end when still unknown or for IDM plinths and ceiling fillers.
		/// </summary>
		private void UpdateObjectGeometry() {
			if (!this.IsValid) {
				SetInvalidObject3D();
				m_staticGeometry = m_vrmlObject3D;
				this.m_transformableGeometries.Clear();
				return;
			}

			if (SanitaryObject != null && SanitaryObject.GetCachedSataticGeometry() != null) {
				m_staticGeometry = SanitaryObject.GetCachedSataticGeometry();
				var transformableParts = SanitaryObject.GetCachedTransformableParts();
				if (transformableParts != null && transformableParts.Count > 0) {

					// If we dont recicle GeometryList, every time we create the ObjectGeometry again. The treeviewitem will not update
					m_transformableGeometries.Clear();

					foreach (var part in transformableParts) {
						this.AddTransformableGeometry(part);
					}

					foreach (var part in transformableParts) {
						if (part.ParentPart?.ParentGeometry != null) {
							part.ParentPart.ParentGeometry.Children.Add(part.ParentGeometry);
						}
					}

				}
			} else if (SanitaryObject != null && SanitaryObject.ExistInDatabase() && SanitaryObject.LoadRequiredData()) {
				try {
					this.BuildGeometry(SanitaryObject.Build());
					this.Update();
				} catch (Exception) {
					this.SetInvalidObject3D();
					m_staticGeometry = m_vrmlObject3D;
					this.m_transformableGeometries.Clear();
				}
			} else {
				if (m_vrmlObject3D != null) {
					m_staticGeometry = m_vrmlObject3D.IsValid() ? m_vrmlObject3D : new Object3DGroup();
					return;
				} else {
					this.SetInvalidObject3D();
					m_staticGeometry = m_vrmlObject3D;
					this.m_transformableGeometries.Clear();
				}
			}

			if (double.IsNaN(m_originalWidth) ||
				double.IsNaN(m_originalHeight) ||
				double.IsNaN(m_originalThickness) ||
				UseIDMObject3DSize()
				) {
				if (this.Object3D != null) {
					var boundingBox = this.Object3D.CalculateBoundingBox();
					m_originalWidth = boundingBox.SizeX;
					m_originalThickness = boundingBox.SizeY;
					m_originalHeight = boundingBox.SizeZ;
				}
			}
		}

		/// <summary>
		/// IDM plinths and ceiling fillers always take their unscaled size from the model, even
		/// when sizes are already known.
		/// </summary>
		private bool UseIDMObject3DSize() {
			var idmObjectData = this.SanitaryObject?.GetIDMObjectData();
			if (idmObjectData == null)
				return false;
			if (idmObjectData.IDMObject is IDMPlinthObject)
				return true;

			if (idmObjectData.IDMObject is IDMCeilingFiller)
				return true;

			return false;
		}

		/// <summary>
		/// Measures static geometry and parts together. Width and thickness come from the sanitary
		/// object when its brand forbids resizing and the values are known; height always comes
		/// from the box. Everything is moved so the min corner sits at the origin and the current
		/// scales are reapplied. The rotate/flip history is then replayed, which resets scales to 1
		/// and takes the rotated box as the unscaled size.
		/// </summary>
		private void BuildGeometry(Object3D object3d) {
			m_staticGeometry = object3d;
			m_updateGeometry = true;

			var box = StaticGeometry.CalculateBoundingBox();

			foreach (var part in this.TransformableParts) {
				box.Add(part.Object3D.CalculateBoundingBox());
			}

			var takeSanitaryObjectSize = SanitaryObject?.BrandAllowsResizing() == false;
			m_originalWidth = takeSanitaryObjectSize && !double.IsNaN(this.SanitaryObject.Width) ? this.SanitaryObject.Width : box.SizeX;
			m_originalThickness = takeSanitaryObjectSize && !double.IsNaN(this.SanitaryObject.Thickness) ? this.SanitaryObject.Thickness : box.SizeY;
			m_originalHeight = box.SizeZ;

			// Reposition Object
			StaticGeometry.Transform = Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ);
			StaticGeometry.CompileTransform();
			StaticGeometry.Scale(ScaleWidth, ScaleThickness, ScaleHeight);

			foreach (var part in this.TransformableParts) {
				part.CompileTransform(Matrix4D.BuildTranslation(-box.MinX, -box.MinY, -box.MinZ));
				part.Scale(ScaleWidth, ScaleThickness, ScaleHeight);
			}

			if (this.RotateFlipSteps != null) {
				foreach (RotateFlipStep newStep in this.RotateFlipSteps) {
					if (newStep.StepType == RotateFlipStepType.Rotate) {
						Rotate(newStep.Vector, newStep.Angle);
					} else if (newStep.StepType == RotateFlipStepType.Flip) {
						Flip(newStep.Vector);
					}
				}
			}
		}
	}
}
