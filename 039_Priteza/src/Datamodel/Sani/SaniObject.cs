/*
 * Represents one sanitary object with its identity, order number, dimensions and mounting values,
 * cached 3D geometry, transformable parts, selected variations and connections. Geometry,
 * connections, thumbnail file names and the database manager come through the static Builder.
 * Price and EAN are fetched lazily from that manager and cached until the order number changes or
 * they are reset or set directly. Transformable parts live in two lists: a serialized cache, and a
 * non-serialized temporary list that GetCachedGeometry, FillTemporaryTransformableParts and the
 * builder-less branch of BuildGeometry refill from the cache. Serialization uses named keys, and
 * DeepCloneHelper sends DeepClone to a field-by-field copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	[Serializable]
	public class SaniObject : DeepCloneable, ISerializable
	{
		protected uint m_objectID;
		protected string m_globalUniqueID;
		private uint m_version;
		private string m_orderNumber;
		private string m_name;
		private string m_description;
		private SaniSeries m_series;
		private uint m_objectTypeID;
		private double m_width;
		private double m_height;
		private double m_thickness;
		private double m_mountingHeight;
		private double m_mountingPivotLocation;
		private double m_defaultWallDistance;
		private double m_layingHeight;
		/// <summary>
		/// Stays MinValue until Updated is set or a stored value is read during deserialization.
		/// </summary>
		private DateTime m_updated = DateTime.MinValue;
		private Object3D m_cachedGeometry;
		/// <summary>
		/// These transformable parts belong to the geometry cache; this list is serialized, unlike
		/// the temporary list below.
		/// </summary>
		private List<TransformableObject3DPart> m_cachedTransformableParts = new List<TransformableObject3DPart>();
		/// <summary>
		/// Neither serialized nor set by the deserialization constructor, so it is null after
		/// loading; TemporaryTransformableParts creates it on first access.
		/// </summary>
		[NonSerialized]
		private List<TransformableObject3DPart> m_transformableParts;
		[NonSerialized]
		private bool m_visible = true;
		[NonSerialized]
		private string m_integrationOriginalFileName;
		protected Dictionary<uint, uint> m_selectedVariationIDs = new Dictionary<uint, uint>();
		private List<ObjectConnection> m_connections = new List<ObjectConnection>();
		/// <summary>
		/// Neither written nor read during serialization; only the deep-clone constructor and
		/// Assing carry it over.
		/// </summary>
		[NonSerialized]
		private double? m_QuantityAvailable = null;
		/// <summary>
		/// Null means the price has not been looked up yet. GetPrice fills it, SetPrice sets it,
		/// and the OrderNumber setter and Assing clear it.
		/// </summary>
		private double? m_cachedPrice = null;
		private string m_cachedEAN;
		/// <summary>
		/// Tells GetEAN whether m_cachedEAN already holds a lookup result, because an empty or null
		/// EAN can itself be the cached result.
		/// </summary>
		private bool m_eanIsInit;

		protected SaniObject() { }

		public SaniObject(uint id, string globalUniqueID, SaniSeries series, string orderNumber, string name, string description, uint objectTypeID)
		{
			m_objectID = id;
			m_globalUniqueID = globalUniqueID;
			m_series = series;
			m_orderNumber = orderNumber;
			m_name = name;
			m_description = description;
			m_objectTypeID = objectTypeID;
		}

		public uint ObjectID
		{
			get { return m_objectID; }
		}

		public string GlobalUniqueID
		{
			get { return m_globalUniqueID; }
		}

		public void SetObjectID(uint id)
		{
			m_objectID = id;
		}

		public void SetGlobalUniqueID(string uniqueID)
		{
			m_globalUniqueID = uniqueID;
		}

		public uint Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		public string OrderNumber
		{
			get { return m_orderNumber; }
			set
			{					
				// Only a real change drops the cached price and EAN, so the next GetPrice and
				// GetEAN query the provider with the new order number. Assigning the same value
				// keeps both caches.
				if (m_orderNumber != value)
				{
					m_cachedPrice = null;
					m_eanIsInit = false;
				}
				m_orderNumber = value;
			}
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public SaniDBInfo DBInfo
		{
			get
			{
				// Without a series this is null, and the database manager lookups below pass that
				// null to the builder as it is.
				if (Series != null)
					return Series.DBInfo;
				return null;
			}
		}

		public SaniSeries Series
		{
			get { return m_series; }
			set { m_series = value; }
		}

		public SanitaryObjectType ObjectType
		{
			get
			{
				// Resolved on every read from ObjectTypeID through the type manager; nothing is
				// cached here.
				return SanitaryObjectTypeManager.GetObjectType(ObjectTypeID);
			}
		}

		public uint ObjectTypeID
		{
			get { return m_objectTypeID; }
			set { m_objectTypeID = value; }
		}

		public double Width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public double Height
		{
			get { return m_height; }
			set { m_height = value; }
		}

		public double Thickness
		{
			get { return m_thickness; }
			set { m_thickness = value; }
		}

		public double MountingHeight
		{
			get { return m_mountingHeight; }
			set { m_mountingHeight = value; }
		}

		public double MountingPivotLocation
		{
			get { return m_mountingPivotLocation; }
			set { m_mountingPivotLocation = value; }
		}

		public double DefaultWallDistance
		{
			get { return m_defaultWallDistance; }
			set { m_defaultWallDistance = value; }
		}

		public double LayingHeight
		{
			get { return m_layingHeight; }
			set { m_layingHeight = value; }
		}
	
		/// <summary>
		/// Subtracts the pivot fraction of the given height from MountingHeight. With
		/// MountingHeight 800, MountingPivotLocation 0.5 and objectHeight 400, the result is 800 -
		/// 0.5*400 = 600.
		/// </summary>
		public double GetDefaultMountingHeight(double objectHeight)
		{
			return MountingHeight - (MountingPivotLocation * objectHeight);
		}

		public Object3D CachedGeometry
		{
			get { return m_cachedGeometry; }
		}

		/// <summary>
		/// Clears the geometry and both part lists, so a later BuildGeometry without a builder
		/// returns null geometry and no parts.
		/// </summary>
		public void ClearGeometryCache()
		{
			m_cachedGeometry = null;
			TemporaryTransformableParts.Clear();
			CachedTransformableParts.Clear();
		}

		public void SetGeometry(Object3D object3D)
		{
			m_cachedGeometry = object3D;
		}

		/// <summary>
		/// Replaces the cached parts and empties the temporary list, which stays empty until
		/// FillTemporaryTransformableParts copies the cache into it. The argument must not be
		/// CachedTransformableParts itself, because that list is cleared before the copy.
		/// </summary>
		public void SetTransformableParts(List<TransformableObject3DPart> transformableParts)
		{
			TemporaryTransformableParts.Clear();
			CachedTransformableParts.Clear();
			CachedTransformableParts.AddRange(transformableParts);
		}

		/// <summary>
		/// Must be called before BuildGeometry even if the geometry is already cached.
		/// After BuildGeometry has been called there is no need to call FillTemporaryTransformableParts.
		/// </summary>
		public void FillTemporaryTransformableParts()
		{
			// The temporary list receives the same part instances as the cache, not copies, so
			// changes to a part show up in both lists.
			TemporaryTransformableParts.Clear();
			TemporaryTransformableParts.AddRange(CachedTransformableParts);
		}

		public List<TransformableObject3DPart> TemporaryTransformableParts
		{
			get
			{
				if (m_transformableParts == null)
					m_transformableParts = new List<TransformableObject3DPart>();
				return m_transformableParts;
			}
		}

		public List<TransformableObject3DPart> CachedTransformableParts
		{
			get { return m_cachedTransformableParts; }
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		/// <summary>
		/// Integration sürecinde kullanılıyor
		/// </summary>
		public string IntegrationOriginalFileName
		{
			get { return m_integrationOriginalFileName; }
			set { m_integrationOriginalFileName = value; }
		}
		
		/// <summary>
		/// Derse aileye ait seçili olan varyasyonu ayarlar.
		/// Parametreler 0 olursa "seçili yok" olarak kabul edilir.
		/// </summary>
		/// <param name="variationGroupID">Derse Aile</param>
		/// <param name="selectedVariationItem">Seçili Varyasyon</param>
		public void SetVariation(uint variationGroupID, VariationItem selectedVariationItem)
		{
			// Each group keeps one selected variation: an existing entry is overwritten, otherwise
			// a new one is added. selectedVariationItem must not be null, because its VariationID
			// is read in both branches.
			if (SelectedVariationIDs.ContainsKey(variationGroupID))
			{
				SelectedVariationIDs[variationGroupID] = selectedVariationItem.VariationID;
			}
			else
			{
				SelectedVariationIDs.Add(variationGroupID, selectedVariationItem.VariationID);
			}
		}

		/// <summary>
		/// Hangi Dere Ailesinin Hangi VariationID'sinin Seçili olduğu
		/// VariationGroupID:VariationItem
		/// bu Item değiştiğinde daha önce cache'lenmiş malzemelerde değiştirilmelidir
		/// </summary>
		public Dictionary<uint, uint> SelectedVariationIDs
		{
			get { return m_selectedVariationIDs; }
		}

		public List<ObjectConnection> Connections
		{
			get { return m_connections; }
		}
		public virtual Object3D BuildGeometry(bool withTransformableParts = false)
		{
			// Without a builder, or without a database manager for this object's DBInfo, nothing
			// is built. The temporary parts are refilled from the cache and the cached geometry,
			// which may be null, is returned.
			if (Builder == null || Builder.GetSaniDatabaseManager(this.DBInfo) == null)
			{
				FillTemporaryTransformableParts();
				return this.CachedGeometry;
			}
			// A failed build returns the current cached geometry and leaves the temporary parts as
			// they were. No parts are wrapped, even when withTransformableParts is set.
			if (!Builder.BuildGeometry(this))
				return this.CachedGeometry;

			// After a successful build the result is read from CachedGeometry and
			// CachedTransformableParts, so it shows whatever the builder left there. When parts
			// are requested, a new group holds the geometry followed by each part's Object3D in
			// list order.
			if (withTransformableParts)
			{
				var cachedGeometry = new Object3DGroup();
				cachedGeometry.Children.Add(this.CachedGeometry);
				foreach (TransformableObject3DPart to3DPart in this.CachedTransformableParts)
					cachedGeometry.Children.Add(to3DPart.Object3D);
				return cachedGeometry;
			}
			return this.CachedGeometry;
		}

		public virtual Object3D GetCachedGeometry()
		{
			// Returns the stored geometry without calling the builder, and first refills the
			// temporary parts, just as the builder-less branch of BuildGeometry does.
			FillTemporaryTransformableParts();
			return this.CachedGeometry;
		}
		
		public virtual void BuildConnections()
		{
			// Unlike BuildGeometry, this reads Builder without a null check, so a builder must be
			// set. The same holds for ThumbnailFileName, GetPrice and GetEAN.
			Builder.BuildConnections(this);
		}

		public bool IsInitialized()
		{
			// Always returns true; no state is checked.
			return true;
		}

		public string ThumbnailFileName
		{
			get { return Builder.GetThumbnailFileName(this); }
		}

		public DateTime Updated
		{
			get { return m_updated; }
			set { m_updated = value; }
		}

		public string DrametroObjectID { get; set; }

		public PriceUnit PriceUnit { get; set; }

		/// <summary>
		/// -1 = Unlimited
		/// </summary>
		public double? QuantityAvailable {
			get { return m_QuantityAvailable; }
			set { m_QuantityAvailable = value; }
		}

		public double GetPrice()
		{
			// The first call asks the database manager for the price of this object ID and order
			// number, then caches the answer. A missing manager, a thrown exception and a null
			// result are all cached as 0. Later calls return that 0 without asking again until
			// OrderNumber changes, SetPrice is called or Assing clears the cache.
			if (m_cachedPrice != null)
				return m_cachedPrice.Value;

			var provider = Builder.GetSaniDatabaseManager(this.DBInfo);
			if (provider == null)
			{
				m_cachedPrice = 0.0f;
				return 0f;
			}
			double? tmpPrice = null;
			try { tmpPrice = provider.GetPrice(this.ObjectID, this.OrderNumber); }
			catch { }

			if (tmpPrice == null)
				m_cachedPrice = 0.0f;
			else
				m_cachedPrice = tmpPrice;
			return m_cachedPrice.Value;
		}

		public string GetEAN()
		{
			if (m_eanIsInit == true)
				return this.m_cachedEAN;

			// The flag is set before the lookup, so a missing manager or a thrown exception leaves
			// an empty string cached, and later calls return it. Whatever the provider returns,
			// including null, is cached the same way.
			m_eanIsInit = true;
			var provider = Builder.GetSaniDatabaseManager(this.DBInfo);
			if (provider == null)
			{
				this.m_cachedEAN = string.Empty;
				return string.Empty;
			}
			string tmpEAN = string.Empty;
			try
			{
				tmpEAN = provider.GetEAN(this.ObjectID, this.OrderNumber);
			}
			catch { }
			this.m_cachedEAN = tmpEAN;
			return this.m_cachedEAN;
		}

		public void SetPrice(double price)
		{
			// Fills the price cache directly, so GetPrice returns this value without a lookup.
			m_cachedPrice = price;
		}

		public void SetEAN(string EAN)
		{
			m_eanIsInit = true;
			m_cachedEAN = EAN;
		}

		public static ISaniBuilder Builder
		{
			// Read from the statically imported ExternalManagers, so every SaniObject uses the
			// same builder.
			get { return SaniBuilder; }
		}

		public static bool IntegrationMode { get; set; }

		/// <summary>
		/// Copies the descriptive, dimensional, variation and connection state of saniObject onto
		/// this object, but keeps this object's IDs, version and geometry caches. Variations are
		/// copied entry by entry, while Connections ends up holding the same ObjectConnection
		/// instances as the source. saniObject must not be this object, because both collections
		/// are cleared before they are read. The price cache is dropped, and the EAN comes from the
		/// source's GetEAN, which may trigger a lookup there.
		/// </summary>
		public void Assing(SaniObject saniObject)
		{
			this.Series = saniObject.Series;
			this.Description = saniObject.Description;
			this.Name = saniObject.Name;
			this.OrderNumber = saniObject.OrderNumber;
			this.ObjectTypeID = saniObject.ObjectTypeID;
			this.MountingHeight = saniObject.MountingHeight;
			this.MountingPivotLocation = saniObject.MountingPivotLocation;
			this.DefaultWallDistance = saniObject.DefaultWallDistance;
			this.LayingHeight = saniObject.LayingHeight;
			this.Width = saniObject.Width;
			this.Height = saniObject.Height;
			this.Thickness = saniObject.Thickness;
			this.Updated = saniObject.Updated;
			this.SelectedVariationIDs.Clear();
			foreach (KeyValuePair<uint, uint> kvp in saniObject.SelectedVariationIDs)
				this.SelectedVariationIDs.Add(kvp.Key, kvp.Value);

			this.Connections.Clear();
			this.Connections.AddRange(saniObject.Connections);

			this.Visible = saniObject.Visible;
			this.IntegrationOriginalFileName = saniObject.IntegrationOriginalFileName;
			this.DrametroObjectID = saniObject.DrametroObjectID;
			this.PriceUnit = saniObject.PriceUnit;
			this.QuantityAvailable = saniObject.QuantityAvailable;
			this.m_cachedPrice = null;
			this.SetEAN(saniObject.GetEAN());
		}

		public SaniObject Clone()
		{
			// Copies through SerializationCloner instead of the DeepClone copy constructor below.
			return (SaniObject)SerializationCloner.SerializationClone(this);
		}

		public override string ToString()
		{
			return "ObjectID-" + ObjectID + "  ON: " + OrderNumber + "  " + Description;
		}

		/// <summary>
		/// Reads back the keys written by GetObjectData. The plain getters throw if a key is
		/// missing. m_updated, DrametroObjectID, the EAN and PriceUnit are read through
		/// SerializationInfoEx with a default value supplied. Version, visibility, quantity and the
		/// integration file name are not read, so they keep their initial values.
		/// </summary>
		protected SaniObject(SerializationInfo info, StreamingContext context)
		{
			this.m_objectID = info.GetUInt32("m_objectID");
			this.m_globalUniqueID = info.GetString("m_globalUniqueID");
			this.m_orderNumber = info.GetString("m_orderNumber");
			this.m_name = info.GetString("m_name");
			this.m_description = info.GetString("m_description");
			this.m_series = (SaniSeries)info.GetValue("m_series", typeof(SaniSeries));
			this.m_objectTypeID = info.GetUInt32("m_objectTypeID");
			this.m_width = info.GetDouble("m_width");
			this.m_height = info.GetDouble("m_height");
			this.m_thickness = info.GetDouble("m_thickness");
			this.m_mountingHeight = info.GetDouble("m_mountingHeight");
			this.m_mountingPivotLocation = info.GetDouble("m_mountingPivotLocation");
			this.m_defaultWallDistance = info.GetDouble("m_defaultWallDistance");
			this.m_layingHeight = info.GetDouble("m_layingHeight");
			this.m_cachedGeometry = (Object3D)info.GetValue("m_cachedGeometry", typeof(Object3D));
			this.m_cachedTransformableParts = (List<TransformableObject3DPart>)info.GetValue("m_cachedTransformableParts", typeof(List<TransformableObject3DPart>));
			this.m_selectedVariationIDs = (Dictionary<uint, uint>)info.GetValue("m_selectedVariationIDs", typeof(Dictionary<uint, uint>));
			this.m_connections = (List<ObjectConnection>)info.GetValue("m_connections", typeof(List<ObjectConnection>));
			m_cachedPrice = (double?)info.GetValue("m_cachedPrice", typeof(double?));
			
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			this.m_updated = infoEx.GetValue<DateTime>("m_updated", DateTime.MinValue);
			this.DrametroObjectID = infoEx.GetValue<string>("DrametroObjectID", string.Empty);

			//Eski saniobjelerdeki EAN yerını değiştirdikten sonra eski yerinden okumasını engellemek için böyle kod yazdım
			string EAN = infoEx.GetValue<string>("m_cachedEAN", string.Empty);
			// An empty value under m_cachedEAN falls back to the older EAN key. SetEAN then marks
			// the EAN as looked up, so GetEAN does not query the provider for a loaded object.
			if (string.IsNullOrEmpty(EAN))
				EAN = infoEx.GetValue<string>("EAN", string.Empty);

			SetEAN(EAN);
			this.PriceUnit = infoEx.GetValue<PriceUnit>("PriceUnit", default(PriceUnit));
		}

		/// <summary>
		/// Serialize etmek için Sani.Serialization.Dump metodunu kullanın, aksi halde nullreference exceptionları ile karsılasılır.
		/// </summary>
		public void DeserializationRequired(StreamingContext context)
		{
			// A Dictionary read back through GetValue fills its entries only in its
			// OnDeserialization callback; calling it here fills the selected variations so that
			// they can be read.
			if (m_selectedVariationIDs != null)
				m_selectedVariationIDs.OnDeserialization(context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// These keys must match the ones read in the deserialization constructor. m_eanIsInit
			// is not written, because loading sets it through SetEAN instead.
			info.AddValue("m_objectID", this.m_objectID);
			info.AddValue("m_globalUniqueID", this.m_globalUniqueID);
			info.AddValue("m_orderNumber", this.m_orderNumber);
			info.AddValue("m_name", this.m_name);
			info.AddValue("m_description", this.m_description);
			info.AddValue("m_series", this.m_series);
			info.AddValue("m_objectTypeID", this.m_objectTypeID);
			info.AddValue("m_width", this.m_width);
			info.AddValue("m_height", this.m_height);
			info.AddValue("m_thickness", this.m_thickness);
			info.AddValue("m_mountingHeight", this.m_mountingHeight);
			info.AddValue("m_mountingPivotLocation", this.m_mountingPivotLocation);
			info.AddValue("m_defaultWallDistance", this.m_defaultWallDistance);
			info.AddValue("m_layingHeight", this.m_layingHeight);
			info.AddValue("m_cachedGeometry", this.m_cachedGeometry);
			info.AddValue("m_cachedTransformableParts", this.m_cachedTransformableParts);
			info.AddValue("m_selectedVariationIDs", this.m_selectedVariationIDs);
			info.AddValue("m_connections", this.m_connections);
			info.AddValue("m_cachedPrice", this.m_cachedPrice);
			info.AddValue("m_updated", this.m_updated);
			info.AddValue("DrametroObjectID", this.DrametroObjectID);
			info.AddValue("m_cachedEAN", this.m_cachedEAN);
			info.AddValue("PriceUnit", this.PriceUnit);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new SaniObject(this, mapDict);
		}

		protected SaniObject(SaniObject s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Geometry and series go through CopyIfNotNull, and the part and connection lists
			// through DeepClone, all with the shared mapDict. The variation dictionary is copied
			// entry by entry, and scalars and strings are copied directly. Unlike serialization,
			// this also carries the version, visibility, quantity and integration file name. It
			// copies the temporary parts list only when that list has been created.
			this.m_cachedGeometry = CopyIfNotNull(s.m_cachedGeometry, mapDict);
			this.m_cachedPrice = s.m_cachedPrice;
			if (s.m_cachedTransformableParts != null)
			{
				this.m_cachedTransformableParts = new List<TransformableObject3DPart>(s.m_cachedTransformableParts.Count);
				foreach (TransformableObject3DPart elem in s.m_cachedTransformableParts)
					this.m_cachedTransformableParts.Add((TransformableObject3DPart)elem.DeepClone(mapDict));
			}
			if (s.m_connections != null)
			{
				this.m_connections = new List<ObjectConnection>();
				foreach (ObjectConnection elem in s.m_connections)
					this.m_connections.Add((ObjectConnection)elem.DeepClone(mapDict));
			}
			this.m_defaultWallDistance = s.m_defaultWallDistance;
			this.m_description = s.m_description;
			this.m_globalUniqueID = s.m_globalUniqueID;
			this.m_height = s.m_height;
			this.m_integrationOriginalFileName = s.m_integrationOriginalFileName;
			this.m_layingHeight = s.m_layingHeight;
			this.m_mountingHeight = s.m_mountingHeight;
			this.m_mountingPivotLocation = s.m_mountingPivotLocation;
			this.m_name = s.m_name;
			this.m_objectID = s.m_objectID;
			this.m_objectTypeID = s.m_objectTypeID;
			this.m_orderNumber = s.m_orderNumber;
			this.m_cachedEAN = s.m_cachedEAN;
			this.m_eanIsInit = s.m_eanIsInit;
			this.DrametroObjectID = s.DrametroObjectID;
			this.PriceUnit = s.PriceUnit;
			this.QuantityAvailable = s.QuantityAvailable;
			if (s.m_selectedVariationIDs != null)
			{
				this.m_selectedVariationIDs = new Dictionary<uint, uint>(s.m_selectedVariationIDs.Count);
				foreach (KeyValuePair<uint, uint> elem in s.m_selectedVariationIDs)
					this.m_selectedVariationIDs.Add(elem.Key, elem.Value);
			}
			this.m_series = CopyIfNotNull(s.m_series, mapDict);
			this.m_thickness = s.m_thickness;
			if (s.m_transformableParts != null)
			{
				this.m_transformableParts = new List<TransformableObject3DPart>(s.m_transformableParts.Count);
				foreach (TransformableObject3DPart elem in s.m_transformableParts)
					this.m_transformableParts.Add((TransformableObject3DPart)elem.DeepClone(mapDict));
			}
			this.m_updated = s.m_updated;
			this.m_version = s.m_version;
			this.m_visible = s.m_visible;
			this.m_width = s.m_width;
		}
	}
}
