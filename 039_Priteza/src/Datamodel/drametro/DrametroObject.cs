/*
 * Wraps a catalogue scene object from a Drametro database and keeps enough of it to be saved,
 * cloned and restored while its database is not loaded. The private SaveData snapshot holds the
 * database, article, series and size data. Most read accessors use the live SceneObject when it is
 * loaded and fall back to this snapshot when it is not. LoadSceneObject restores the live object,
 * its series and its variation selections from the snapshot in that order, then reruns
 * CalculateAllVariations. That call collects every variation item, lets each item process itself
 * against this object, works out the primary ones and rebuilds the order number. Build turns the
 * loaded object into 3D geometry and caches it, and the order-number methods map variation codes
 * into and out of the fixed-width number schema.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Geom3D.Objects3d; // BoundingBox, Object3D, Object3DGroup, TransformableObject3DPart

namespace Priteza.Datamodel.Drametro
{
	/// <summary>
	/// Serialized by hand through GetObjectData and the protected constructor, so every field that
	/// must survive a save needs a matching key in both places.
	/// </summary>
	[Serializable]
	public class DrametroObject : DeepCloneable, ISerializable
	{
		static readonly char[] FORBIDEN_CHARS = new char[]{'/','\\',':','*','?','"','<','>','|'};

		/// <summary>
		/// Persisted snapshot of the data needed to find the scene object again and to answer
		/// queries without it. Each Restore method writes the database's current values back into
		/// it after a successful lookup, and BuildID and GetObjectData refresh it from the live
		/// object.
		/// </summary>
		[Serializable]
		private class SaveData : DeepCloneable, ISerializable
		{
			public string drametroDB;
			public string drametroDBDescription;

			public string objectID;
			public string objectIDNice;
			public string objectDescription;

			public string selectedPGID;
			public string selectedPGIDNice;
			public string selectedPGDescription;

			/// <summary>
			/// Holds boxed SavedVariation structs, only for selections that differ from the default
			/// or that carry a geometry transformation size.
			/// </summary>
			public readonly ArrayList selectedProperties = new ArrayList();

			/// <summary>
			/// Filled by CalculateMountingHeightData. The height is already in mm and the pivot is
			/// a factor applied to the object height by GetCechedDefaultMountingHeight.
			/// </summary>
			public double m_mountingHeight;
			public double m_mountingPivotLocation;
			public double m_defaultWallDistance;

			/// <summary>
			/// Copied from MassX, MassZ and MassY in that order, so width, height and thickness
			/// follow that axis mapping; set only when the scene object has a geo object.
			/// </summary>
			public double m_width;
			public double m_height;
			public double m_thickness;

			//genereated from scene object
			public uint? m_geoObjectID;
			/// <summary>
			/// Compared with the database's current model version by GetCechedThumbnailFileName; a
			/// mismatch or a null value disables the cached thumbnail path.
			/// </summary>
			public string m_dbModelVersion;

			public string m_eanCode;

			/// <summary>
			/// Requires a loaded scene object, because UpdateSavedData dereferences obj.SceneObject
			/// and its DB.
			/// </summary>
			public SaveData(DrametroObject obj)
			{
				UpdateSavedData(obj);
			}

			/// <summary>
			/// Refreshes all four groups from the live object. UpdateVariationData reads obj for
			/// geometry transformation sizes, so the selections must already be restored.
			/// </summary>
			public void UpdateSavedData(DrametroObject obj)
			{
				UpdateDatabaseData(obj.SceneObject.DB);
				UpdateSceneObjectData(obj.SceneObject);
				UpdatePGData(obj.SelectedPG);
				UpdateVariationData(obj, obj.SelectedProperties);
			}

			/// <summary>
			/// Keeps the database short name, the manufacturer name used as its description, and
			/// the model version.
			/// </summary>
			private void UpdateDatabaseData(IDrametroDB db)
			{
				drametroDB = db.ShortName;
				drametroDBDescription = db.HerstellerName;
				m_dbModelVersion = db.DBModellVersion;
			}

			/// <summary>
			/// The ID, nice ID, description and EAN code are always overwritten. The geo object ID,
			/// wall distance and sizes change only when a geo object exists, so older values stay
			/// otherwise.
			/// </summary>
			private void UpdateSceneObjectData(SceneObject sceneObject)
			{
				objectID = sceneObject.ID;
				objectIDNice = sceneObject.ObjektID;
				objectDescription = sceneObject.Description;
				m_eanCode = sceneObject.EANCode;

				// Width comes from MassX, height from MassZ and thickness from MassY.
				if(sceneObject.GeoObject!=null)
				{
					this.m_geoObjectID = sceneObject.GeoObject.ID;
					this.m_defaultWallDistance = sceneObject.GeoObject.Wandabstand;
					this.m_width = sceneObject.MassX;
					this.m_height = sceneObject.MassZ;
					this.m_thickness = sceneObject.MassY;
				}
			}

			/// <summary>
			/// A missing series is stored as empty strings, not null; RestoreSelectedPG treats an
			/// empty ID as "no series".
			/// </summary>
			private void UpdatePGData(VarObject pg)
			{
				if(pg == null)
				{
					selectedPGID = "";
					selectedPGIDNice = "";
					selectedPGDescription = "";
					return;
				}

				selectedPGID = pg.ID;
				selectedPGIDNice = pg.ObjektID;
				selectedPGDescription = pg.Description;
			}

			/// <summary>
			/// Rebuilds the list from scratch on every call, so it mirrors the current selection
			/// map exactly.
			/// </summary>
			private void UpdateVariationData(DrametroObject obj, Hashtable map)
			{
				selectedProperties.Clear();

				foreach(DictionaryEntry iter in map)
				{
					VariationProperty merkmal = (VariationProperty) iter.Key;
					GeometryTransformationVariation g = merkmal == null ? null : merkmal.GetGeometryTransformationVariation();
					VariationPropertyItem item = (VariationPropertyItem) iter.Value;

					// A default selection is skipped unless the property has a geometry
					// transformation, so a custom size is still stored even when the chosen item
					// is the default one.
					if(merkmal.Values.Default != item || g != null)
					{
						SavedVariation variation = new SavedVariation();
						variation.merkmalsID = merkmal.MerkmalsID;
						variation.version = merkmal.Version;
						variation.code = merkmal.GetCode(item);
						// The size is read through the owning object, so it is its custom value
						// or, for "DIV" groups, the standard value of the first item.
						if (g != null)
							variation.sizeValue = obj.GetGeometryTransformationCustomWert(g);
						selectedProperties.Add(variation);
					}
				}
			}

			/// <summary>
			/// Looks up the database by the saved short name and logs DRAMETRONoDatabase when it is
			/// absent. On success the snapshot is refreshed from the database before the object
			/// lookup.
			/// </summary>
			public SceneObject RestoreSceneObject(Logger logger)
			{
				IDrametroDB db = DrametroDBManager.Instance[drametroDB];
				if(db==null)
				{
					if(logger != null)
						logger.Log(new string[]{drametroDB}, Logger.ErrorTypes.DRAMETRONoDatabase);
					return null;
				}
				UpdateDatabaseData(db);

				// The ID is searched in ARMap first and ASMap only when ARMap yields null.
				SceneObject result = db.ARMap[objectID] ?? db.ASMap[objectID];
				if(result == null)
				{
					if(logger != null)
						logger.Log(new string[]{drametroDB, objectID}, Logger.ErrorTypes.DRAMETRONoObject);
				}
				else
					UpdateSceneObjectData(result);
				return result;
			}

			/// <summary>
			/// Returns null without logging when no series was saved, and logs DRAMETRONoSeries
			/// when the saved ID is no longer in PGMap.
			/// </summary>
			public VarObject RestoreSelectedPG(IDrametroDB db, Logger logger)
			{
				// Compares with "" because UpdatePGData stores an empty string, not null, for "no
				// series".
				if(selectedPGID=="")
					return null;

				VarObject result = db.PGMap[selectedPGID];
				if(result == null)
				{
					if(logger != null)
						logger.Log(new string[]{db.ShortName, selectedPGID}, Logger.ErrorTypes.DRAMETRONoSeries);
				}
				else
					UpdatePGData(result);
				return result;
			}

			/// <summary>
			/// Each saved selection is resolved by property ID and version, then by item code. An
			/// entry whose property or item is gone is logged as DRAMETRONoVariation and skipped,
			/// and the rest are still restored.
			/// </summary>
			public void RestoreSelectedProperties(DrametroObject drametroObject, Hashtable map, IDrametroDB db, Logger logger)
			{
				foreach(SavedVariation variation in selectedProperties)
				{
					VariationProperty merkmal = db.Variations[variation.merkmalsID, variation.version];
					if(merkmal == null)
					{
						if(logger != null)
							logger.Log(new string[]{db.ShortName, variation.merkmalsID, variation.version}, Logger.ErrorTypes.DRAMETRONoVariation);
						continue;
					}

					VariationPropertyItem item = merkmal.Values[variation.code];
					if(item == null)
					{
						if(logger != null)
							logger.Log(new string[]{db.ShortName, variation.merkmalsID, variation.version}, Logger.ErrorTypes.DRAMETRONoVariation);
						continue;
					}

					// Hashtable.Add throws if this property is already a key in the map.
					map.Add(merkmal, item);

					GeometryTransformationVariation g = merkmal.GetGeometryTransformationVariation();
					if (g != null)
					{
						drametroObject.SetGeometryTransformationCustomWert(g, variation.sizeValue);
					}
				}

				// Rewrites the saved list from what was actually restored, so entries that could
				// not be resolved disappear from the snapshot.
				UpdateVariationData(drametroObject, map);
			}

			#region Constructors (serialization)
			/// <summary>
			/// Reads the older key names, "DB", "ObjectID", "SelectedPG" and "SelectedItems".
			/// Fields with no older key take their IDs as nice names and descriptions, so the
			/// display accessors still return something.
			/// </summary>
			public SaveData(SerializationInfo info)
			{
				SerializationInfoEx myInfo = new SerializationInfoEx(info);
				//silently converting old version to the new one
				this.drametroDB = myInfo.GetValue("DB", "");
				// The older format has no manufacturer name, so the short name stands in for it.
				this.drametroDBDescription = drametroDB;
				this.objectID = myInfo.GetValue("ObjectID", "");
				this.objectIDNice = objectID;
				this.objectDescription = objectID;
				this.selectedPGID = myInfo.GetValue("SelectedPG", "");
				this.selectedPGIDNice = selectedPGID;
				this.selectedPGDescription = selectedPGID;
				this.selectedProperties = myInfo.GetValue("SelectedItems", new ArrayList());
				this.m_mountingHeight = myInfo.GetValue("m_mountingHeight", 0d);
				this.m_mountingPivotLocation = myInfo.GetValue("m_mountingPivotLocation", 0d);
				this.m_defaultWallDistance = myInfo.GetValue("m_defaultWallDistance", 0d);
				this.m_width = myInfo.GetValue("m_width", 0d);
				this.m_height= myInfo.GetValue("m_height", 0d);
				this.m_thickness= myInfo.GetValue("m_thickness", 0d);
				this.m_geoObjectID = myInfo.GetValue("m_geoObjectID", default(uint?));
				this.m_dbModelVersion = myInfo.GetValue<string>("m_dbModelVersion", default(string));
				this.m_eanCode = myInfo.GetValue<string>("m_eanCode", "");
			}

			/// <summary>
			/// Reads the current key names; each nice name or description falls back to its ID when
			/// its key is absent.
			/// </summary>
			protected SaveData(SerializationInfo info, StreamingContext context)
			{
				SerializationInfoEx myInfo = new SerializationInfoEx(info);
				this.drametroDB = myInfo.GetValue("drametroDB", "");
				// The fallback argument is the value just read, so an absent description reads as
				// the database short name.
				this.drametroDBDescription = myInfo.GetValue("drametroDBDescription", drametroDB);
				this.objectID = myInfo.GetValue("objectID", "");
				this.objectIDNice = myInfo.GetValue("objectIDNice", objectID);
				this.objectDescription = myInfo.GetValue("objectDescription", objectID);
				this.selectedPGID = myInfo.GetValue("selectedPGID", "");
				this.selectedPGIDNice = myInfo.GetValue("selectedPGIDNice", selectedPGID);
				this.selectedPGDescription = myInfo.GetValue("selectedPGDescription", selectedPGID);
				this.selectedProperties = myInfo.GetValue("selectedProperties", new ArrayList());
				this.m_mountingHeight = myInfo.GetValue("m_mountingHeight", 0d);
				this.m_mountingPivotLocation = myInfo.GetValue("m_mountingPivotLocation", 0d);
				this.m_defaultWallDistance = myInfo.GetValue("m_defaultWallDistance", 0d);
				this.m_width = myInfo.GetValue("m_width", 0d);
				this.m_height = myInfo.GetValue("m_height", 0d);
				this.m_thickness = myInfo.GetValue("m_thickness", 0d);
				this.m_geoObjectID = myInfo.GetValue("m_geoObjectID", default(uint?));
				this.m_dbModelVersion  = myInfo.GetValue<string>("m_dbModelVersion", default(string));
				this.m_eanCode  = myInfo.GetValue<string>("m_eanCode", "");
			}

			/// <summary>
			/// Keys written here must match those read by the protected constructor above.
			/// </summary>
			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				info.AddValue("drametroDB", drametroDB);
				info.AddValue("drametroDBDescription", drametroDBDescription);
				info.AddValue("objectID", objectID);
				info.AddValue("objectIDNice", objectIDNice);
				info.AddValue("objectDescription", objectDescription);

				info.AddValue("selectedPGID", selectedPGID);
				info.AddValue("selectedPGIDNice", selectedPGIDNice);
				info.AddValue("selectedPGDescription", selectedPGDescription);

				info.AddValue("selectedProperties", selectedProperties);

				info.AddValue("m_mountingHeight", m_mountingHeight);
				info.AddValue("m_mountingPivotLocation", m_mountingPivotLocation);
				info.AddValue("m_defaultWallDistance", m_defaultWallDistance);
				info.AddValue("m_width", m_width);
				info.AddValue("m_height", m_height);
				info.AddValue("m_thickness", m_thickness);
				info.AddValue("m_geoObjectID", m_geoObjectID);
				info.AddValue("m_dbModelVersion", m_dbModelVersion);
				info.AddValue("m_eanCode", m_eanCode);
			}
			#endregion
			#region DeepCloneable
			/// <summary>
			/// Cloning goes through the private copy constructor, which receives the shared map of
			/// already-cloned objects.
			/// </summary>
			protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
			{
				return new SaveData(this, mapDict);
			}

			/// <summary>
			/// Strings and numbers are copied as they are. The variation list gets a new ArrayList,
			/// so adding to or clearing one copy does not affect the other.
			/// </summary>
			private SaveData(SaveData s, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
				base(s, mapDict)
			{
				drametroDB = s.drametroDB;
				drametroDBDescription = s.drametroDBDescription;
				objectID = s.objectID;
				objectIDNice = s.objectIDNice;
				objectDescription = s.objectDescription;
				selectedPGID = s.selectedPGID;
				selectedPGIDNice = s.selectedPGIDNice;
				selectedPGDescription = s.selectedPGDescription;
				// Each struct is unboxed into the loop variable and boxed again on Add, so the new
				// list holds its own copies.
				if(s.selectedProperties != null)
				{
					selectedProperties = new ArrayList();
					foreach(SavedVariation variation in s.selectedProperties)
					{
						selectedProperties.Add(variation);
					}
				}
				this.m_mountingHeight = s.m_mountingHeight;
				this.m_mountingPivotLocation = s.m_mountingPivotLocation;
				this.m_defaultWallDistance = s.m_defaultWallDistance;
				this.m_width = s.m_width;
				this.m_height= s.m_height;
				this.m_thickness= s.m_thickness;
				this.m_geoObjectID = s.m_geoObjectID;
				this.m_dbModelVersion = s.m_dbModelVersion;
				this.m_eanCode = s.m_eanCode;
			}
			#endregion
		}

		/// <summary>
		/// One saved variation selection: property ID, property version, item code and, for
		/// geometry transformations, the custom size.
		/// </summary>
		[Serializable]
		private struct SavedVariation
		{
			public string merkmalsID;
			public string version;
			public string code;
			public uint? sizeValue;
		}

		#region Constructors (serialization)
		/// <summary>
		/// Every read supplies a default, so data written before a given key existed still loads:
		/// the order number reads as "[not calculated]" and auto-load as true.
		/// </summary>
		protected DrametroObject(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEx myInfo = new SerializationInfoEx(info);
			// Missing keys leave the placeholder text that the field also starts with.
			m_orderNumber = myInfo.GetValue<string>("m_orderNumber", "[not calculated]");
			// BuildSaveData is handed to the reader as the way to produce SaveData from the same
			// info through the one-argument constructor, which reads the older key names.
			m_saveData = myInfo.GetValue<SaveData>("m_saveData", BuildSaveData);
			m_autoLoadSceneObject = myInfo.GetValue<bool>("m_autoLoadSceneObject", true);
			m_cachedStaticGeometry = myInfo.GetValue<Object3D>("m_cachedStaticGeometry", default(Object3D));
			m_cachedTransformableParts = myInfo.GetValue<List<TransformableObject3DPart>>("m_cachedTransformableParts", new List<TransformableObject3DPart>());
			m_cachedObjectTypeID = myInfo.GetValue<uint?>("m_cachedObjectTypeID", default(uint?));
			m_cachedConnectionPoints = myInfo.GetValue<PunktCollection>("m_cachedConnectionPoints", default(PunktCollection));
			this.CachedOverridedSaniObjectTypeID = myInfo.GetValue<uint?>("CachedOverridedSaniObjectTypeID", default(uint?));
			this.CachedOverridedMountingHeight =  myInfo.GetValue<double?>("CachedOverridedMountingHeight", default(double?));
			this.CachedOverridedMountingPivot =  myInfo.GetValue<double?>("CachedOverridedMountingPivot", default(double?)); 
			this.CachedOverridedWallDistance =  myInfo.GetValue<double?>("CachedOverridedWallDistance", default(double?));
			this.CachedOverridedLayingHeight =  myInfo.GetValue<double?>("CachedOverridedLayingHeight", default(double?));
		}

		/// <summary>
		/// Adapts the one-argument SaveData constructor to the reader callback used just above.
		/// </summary>
		private SaveData BuildSaveData(SerializationInfo info) 
		{
			return new SaveData(info);
		}

		/// <summary>
		/// Refreshes the snapshot and cached values from the live object before writing, so an
		/// unloaded object writes back what it was restored from.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A new SaveData is built here rather than updating the old one, so the written
			// snapshot reflects only the current live object.
			if (SceneObject != null)
			{
				m_saveData = new SaveData(this);
				if (this.SceneObject.GeoObject != null)
					CachedObjectTypeID = this.SceneObject.GeoObject.Type;
			}
			info.AddValue("m_orderNumber", m_orderNumber);
			info.AddValue("m_saveData", m_saveData);
			info.AddValue("m_autoLoadSceneObject", m_autoLoadSceneObject);
			// Mounting height data needs the geo object, so it is only computed when one is
			// loaded.
			if (IsSceneObjectLoaded && SceneObject.GeoObject != null)
			{
				CalculateMountingHeightData();
			}
			info.AddValue("m_cachedStaticGeometry", m_cachedStaticGeometry);
			info.AddValue("m_cachedTransformableParts", m_cachedTransformableParts);
			info.AddValue("m_cachedObjectTypeID", m_cachedObjectTypeID);
			info.AddValue("m_cachedConnectionPoints", m_cachedConnectionPoints);
			info.AddValue("CachedOverridedSaniObjectTypeID", this.CachedOverridedSaniObjectTypeID);
			info.AddValue("CachedOverridedMountingHeight",  this.CachedOverridedMountingHeight);
			info.AddValue("CachedOverridedMountingPivot",  this.CachedOverridedMountingPivot);
			info.AddValue("CachedOverridedWallDistance",   this.CachedOverridedWallDistance);
			info.AddValue("CachedOverridedLayingHeight",  this.CachedOverridedLayingHeight);
		}
		#endregion
		#region DeepCloneable
		/// <summary>
		/// Cloning goes through the private copy constructor with the shared clone map.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new DrametroObject(this, mapDict);
		}

		/// <summary>
		/// The scene object is not copied, so the clone starts unloaded and answers queries from
		/// its cloned snapshot until LoadSceneObject runs.
		/// </summary>
		private DrametroObject(DrametroObject s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			m_orderNumber = s.m_orderNumber;
			m_saveData = CopyIfNotNull(s.m_saveData, mapDict);
			m_autoLoadSceneObject = s.m_autoLoadSceneObject;
			// The static geometry uses Clone rather than DeepClone, so it does not take part in
			// the shared clone map.
			m_cachedStaticGeometry = (Object3D)(s.m_cachedStaticGeometry == null ? null : s.m_cachedStaticGeometry.Clone());
			if (s.m_cachedTransformableParts != null)
			{
				m_cachedTransformableParts = new List<TransformableObject3DPart>();
				foreach (TransformableObject3DPart part in s.m_cachedTransformableParts)
					m_cachedTransformableParts.Add((TransformableObject3DPart)part.DeepClone(mapDict));
			}
			m_cachedObjectTypeID = s.m_cachedObjectTypeID;
			CachedOverridedSaniObjectTypeID = s.CachedOverridedSaniObjectTypeID;
			if (s.m_cachedConnectionPoints != null)
			{
				m_cachedConnectionPoints = new PunktCollection();
				foreach (Punkt punkt in s.m_cachedConnectionPoints)
					m_cachedConnectionPoints.Add((Punkt)punkt.DeepClone(mapDict));
			}
			// The custom size dictionary is copied with the same keys, so both objects refer to
			// the same GeometryTransformationVariation instances but hold separate values.
			this.GeometryTransformationCustomValues = new Dictionary<GeometryTransformationVariation, uint?>(s.GeometryTransformationCustomValues);
		}
		#endregion

		/// <summary>
		/// Live object; null until loaded. IsSceneObjectLoaded and most accessors branch on it.
		/// </summary>
		SceneObject m_sceneObject;
		Object3D m_cachedStaticGeometry;
		uint? m_cachedObjectTypeID;
		bool m_autoLoadSceneObject;

		/// <summary>
		/// ESC_CHAR starts every escape, BASE_CHAR plus an index encodes a FORBIDEN_CHARS entry,
		/// and ZERO_CHAR plus 0 to 15 encodes one hex digit.
		/// </summary>
		const char ESC_CHAR = '@';
		const char BASE_CHAR = '0';
		const char ZERO_CHAR = 'A';

		VarObject m_selectedPG;

		/// <summary>
		/// Depth limit for the Baugruppe recursion, which follows Secondary links that might
		/// otherwise not terminate.
		/// </summary>
		const int MAX_RECURSIVE_DEPTH = 512;

		/// <summary>
		/// Never null after either constructor, so the unloaded accessors can read it without
		/// checks.
		/// </summary>
		SaveData m_saveData;
		
		/// <summary>
		/// Every item collected by CalculateAllVariations, with no duplicates.
		/// </summary>
		readonly VariationPropertyItemCollection m_allVariationsItems = new VariationPropertyItemCollection();
		readonly VariationPropertyItemCollection m_primaryVariationsItems = new VariationPropertyItemCollection();
		/// <summary>
		/// Properties of the items that passed IsAcceptable. CalculateOrdernumber and
		/// CalculateOrderNumbersAndAddToList use it to write primary codes before secondary ones.
		/// </summary>
		HashSet<VariationProperty> PrimaryVariationProperties = new HashSet<VariationProperty>();

		/// <summary>
		/// Cleared by ApplyVariations before each item's Process call against this object and
		/// exposed internally as MapGeometriegruppeToMaterial.
		/// </summary>
		readonly Dictionary<string, Material> m_geometriegruppeToMaterialMap = new Dictionary<string, Material>();
		readonly HashSet<OptionalBaugruppeVariationItem> m_optionalBaugruppes = new HashSet<OptionalBaugruppeVariationItem>();
		readonly HashSet<GeometryTransformationVariationItem> m_GeometryTransformationVariationItems = new HashSet<GeometryTransformationVariationItem>();

		/// <summary>
		/// Maps VariationProperty to the chosen VariationPropertyItem. A missing key means the
		/// property's default item is used.
		/// </summary>
		readonly Hashtable m_selectedProperties = new Hashtable();
		string m_LeftRight = "";
		/// <summary>
		/// Custom sizes per geometry transformation variation. SetGeometryTransformationCustomWert
		/// removes a key when it is given null.
		/// </summary>
		Dictionary<GeometryTransformationVariation, uint?> GeometryTransformationCustomValues = new Dictionary<GeometryTransformationVariation, uint?>();

		/// <summary>
		/// Placeholder until CalculateOrdernumber or a deserialized value replaces it.
		/// </summary>
		string m_orderNumber = "[not calculated]";

		/// <summary>
		/// NaN means "not computed". GetDefaultMountingHeightInternal stores its first result here
		/// and returns it on later calls.
		/// </summary>
		double m_defaultMountingHeight = double.NaN;

		/// <summary>
		/// When set, GetRecommendedPrice returns it without asking the database. It is not
		/// serialized.
		/// </summary>
		[NonSerialized]
		public double? PriceCachedValue;

		[NonSerialized]
		private double m_priceUVPCachedValue = -1;

		/// <summary>
		/// Not serialized, so it starts empty on every instance and is filled only by
		/// FillTemporaryTransformableParts.
		/// </summary>
		[NonSerialized]
		private List<TransformableObject3DPart> m_temporaryTransformableParts = new List<TransformableObject3DPart>();      

		/// <summary>
		/// Filled by Build when variations are used. Unlike the temporary list, it is serialized
		/// and deep-cloned.
		/// </summary>
		private List<TransformableObject3DPart> m_cachedTransformableParts = new List<TransformableObject3DPart>();
		private PunktCollection m_cachedConnectionPoints = new PunktCollection();

		/// <summary>
		/// Not serialized, so connected parts are not kept across a save.
		/// </summary>
		[NonSerialized]
		private readonly List<ConnectedPartData> m_connectedParts = new List<ConnectedPartData>();

		/// <summary>
		/// The series setter runs CalculateAllVariations right away, so the scene object must be
		/// set first. The snapshot is taken last so it records the chosen series.
		/// </summary>
		public DrametroObject(SceneObject sceneObject)
		{
			SetSceneObject(sceneObject);
			// The first series of the scene object is chosen by default, or none when it has no
			// series.
			SelectedPG = sceneObject.PGs.Count == 0 ? null : sceneObject.PGs[0];
			m_saveData = new SaveData(this);
		}

		public SceneObject SceneObject
		{
			get{return m_sceneObject;}
		}

		/// <summary>
		/// Only writer of the live object, so loading and construction both go through here.
		/// </summary>
		private void SetSceneObject(SceneObject sceneObject)
		{
			m_sceneObject = sceneObject;
		}

		public Object3D CachedStaticGeometry
		{
			get{return m_cachedStaticGeometry;}
		}		

		/// <summary>
		/// Set to 0 before a restore when no value was saved, and replaced by the geo object's Type
		/// when one is available.
		/// </summary>
		private uint? CachedObjectTypeID
		{
			get{ return m_cachedObjectTypeID; }
			set{ m_cachedObjectTypeID = value; }
		}

		/// <summary>
		/// Override values read from the additional info database or restored from the saved data.
		/// Each getter fills them once and does not read the database again while they hold a
		/// value.
		/// </summary>
		private uint? CachedOverridedSaniObjectTypeID
		{
			get;
			set;
		}

		private double? CachedOverridedMountingHeight
		{
			get;
			set;
		}

		private double? CachedOverridedMountingPivot
		{
			get;
			set;
		}

		private double? CachedOverridedWallDistance
		{
			get;
			set;
		}

		private double? CachedOverridedLayingHeight
		{
			get;
			set;
		}

		#region Functions

		/// <summary>
		/// The static geometry and both transformable part lists are dropped together, so the next
		/// Build starts clean.
		/// </summary>
		public void ClearCachedGeometry()
		{
			this.m_cachedStaticGeometry = null;
			TemporaryTransformableParts.Clear();
			CachedTransformableParts.Clear();
		}

		/// <summary>
		/// Replaces the cached geometry without touching the transformable part lists.
		/// </summary>
		public void SetGeometryCache(Object3D object3D)
		{
			this.m_cachedStaticGeometry = object3D;
		}

		public Object3D Build()
		{
			return Build(false);
		}

		/// <summary>
		/// With an unloaded scene object this returns an empty group and leaves every cache as it
		/// was.
		/// </summary>
		public Object3D Build(bool useVariations)
		{
			if(SceneObject == null)
				return new Object3DGroup();

			// The cached parts are cleared before building, so a build without variations leaves
			// the list empty.
			m_cachedTransformableParts.Clear();
			// The optional pin assemblies must be attached to the geo object before
			// SceneObject.Build reads it.
			ConnectOptionalPinBaugruppes();
			BuildData data = new BuildData(this);
			Object3D object3D = SceneObject.Build(data, false);
			// With variations, groups that carry a geometry variation are lifted out into
			// transformable parts and removed from the tree, so the cached geometry holds only the
			// static rest.
			if (useVariations)
			{
				object3D.CompileTransform();
				List<TransformableObject3DPart> transformableParts = GetTransformableObject3DParts(object3D, null);
				foreach (TransformableObject3DPart part in transformableParts)
				{
					CachedTransformableParts.Add(part);
				}
			}

			// Only a plain build updates the stored sizes. Differences of 0.5 or less on every
			// axis are ignored: MassX 600 against a box width of 600.4 keeps the stored sizes,
			// while 601 replaces all three.
			if (!useVariations)
			{
				//check sizes
				BoundingBox bb = object3D.CalculateBoundingBox();
				// When the scene object flags its sizes as wrong, they are always replaced by the
				// bounding box sizes.
				if (this.SceneObject.WrongSize)
					SceneObject.SetAproximateSizes(bb.SizeX, bb.SizeY, bb.SizeZ);
				else
				{
					//small tolerance on comparing values
					if (Math.Abs(this.SceneObject.MassX - bb.SizeX) > 0.5 ||
						Math.Abs(SceneObject.MassY - bb.SizeY) > 0.5 ||
						Math.Abs(SceneObject.MassZ - bb.SizeZ) > 0.5)
						SceneObject.SetAproximateSizes(bb.SizeX, bb.SizeY, bb.SizeZ);
				}
			}

			// Writes the build ID to the console, which also refreshes the saved snapshot.
			System.Console.Out.WriteLine(BuildID());

			// The cache is set after the size check, so it holds the tree as it is after any part
			// extraction.
			m_cachedStaticGeometry = object3D;

			// connection points
			if(DB != null && DB.HasAdditionaInfoDB)
			{
				// A new collection replaces the old one, so points from an earlier build are not
				// kept. Without the additional info database the old points stay as they were.
				m_cachedConnectionPoints = new PunktCollection();
				this.CachedConnectionPoints.AddRange(DB.ReadConnectionPoints(this.ID));
			}

			return object3D;
		}

		/// <summary>
		/// Walks the tree depth-first and returns parts in visit order. A group with a geometry
		/// variation becomes a part whose parent is the nearest enclosing variation group, or null
		/// at the top, and is then detached from its own parent group.
		/// </summary>
		private List<TransformableObject3DPart> GetTransformableObject3DParts(Object3D object3D, TransformableObject3DPart parentTransformableObject3DPart)
		{
			List<TransformableObject3DPart> result = new List<TransformableObject3DPart>();

			Object3DGroup group = object3D as Object3DGroup;
			if (group != null)
			{
				// The new part replaces the parent argument, so its children are linked to it
				// rather than to the outer part.
				if (group.GeoVariation != null)
				{
					parentTransformableObject3DPart = new TransformableObject3DPart(
						group,
						group.GeoVariation,
						parentTransformableObject3DPart);
					parentTransformableObject3DPart.CompileTransform(IdentityTransform.Instance.BuildMatrix(), group.GeoVariation.Sign);
					result.Add(parentTransformableObject3DPart);
				}
				// Groups are collected during the loop and removed afterwards, so the Children
				// collection is not changed while it is being enumerated.
				List<Object3DGroup> removeList = new List<Object3DGroup>();
				foreach (Object3D child in group.Children)
				{
					List<TransformableObject3DPart> childList = GetTransformableObject3DParts(child, parentTransformableObject3DPart);
					result.AddRange(childList);
					Object3DGroup childGroup = child as Object3DGroup;
					if (childGroup != null && childGroup.GeoVariation != null)
					{
						removeList.Add(childGroup);
					}
				}
				// Only groups with a geometry variation are removed; plain groups and leaves stay
				// in the static tree.
				foreach (Object3DGroup child in removeList)
				{
					group.Children.Remove(child);
				}
			}

			return result;
		}

		/// <summary>
		/// Uses the saved short name, so this works whether or not the scene object is loaded; an
		/// unknown database gives false.
		/// </summary>
		public bool IsReadingData()
		{
			IDrametroDB db = DrametroDBManager.Instance[m_saveData.drametroDB];
			if(db != null && db.IsReadingData)
				return true;
			return false;
		}

		/// <summary>
		/// The copy is made by serializing this object, so it starts from the saved snapshot. It is
		/// reloaded only when this object is loaded, so the copy ends up in the same state.
		/// </summary>
		public DrametroObject Clone()
		{
			DrametroObject result = global::Priteza.Datamodel.Priteza.Datamodel.Document.SerializationCloner.SerializationClone<DrametroObject>(this);
			if(IsSceneObjectLoaded)
				result.LoadSceneObject();
			return result;
		}

		/// <summary>
		/// Lock and Unlock adjust the database's ObjectsCounter, so calls must be paired and need a
		/// loaded scene object.
		/// </summary>
		public void Lock()
		{
			SceneObject.DB.ObjectsCounter++;
		}

		public void Unlock()
		{
			SceneObject.DB.ObjectsCounter--;
		}

		#region Scene Object stuff
		public bool IsSceneObjectLoaded
		{
			get{return SceneObject!=null;}
		}

		/// <summary>
		/// Uses a new Logger when a load is needed, so the caller never sees the restore messages.
		/// </summary>
		public SceneObject LoadSceneObject()
		{
			return SceneObject ?? LoadSceneObject(new Logger());
		}

		/// <summary>
		/// The restore order is fixed: scene object, then series, then selections, then the
		/// variation calculation. The series is assigned to the field rather than the property, so
		/// CalculateAllVariations runs only once, after the selections are in place.
		/// </summary>
		internal SceneObject LoadSceneObject(Logger logger)
		{
			if(SceneObject == null)
			{
				if(!CachedObjectTypeID.HasValue) //fir versions where this var was not added in serialized data,
					CachedObjectTypeID = 0;//to overwrite null in further process

				// Returns null and leaves the object unloaded when the database or the article is
				// no longer found.
				SetSceneObject(m_saveData.RestoreSceneObject(logger));
				if(SceneObject==null)
					return null;

				// A series that is no longer found leaves the field null, and loading continues
				// without one.
				m_selectedPG = (VarObject)m_saveData.RestoreSelectedPG(SceneObject.DB, logger);

				// The selections are restored into the live Hashtable, with the same database the
				// scene object came from.
				m_saveData.RestoreSelectedProperties(this, SelectedProperties, SceneObject.DB, logger);
				if (SceneObject.GeoObject != null)
				{
					CachedObjectTypeID = SceneObject.GeoObject.Type;
					CachedOverridedSaniObjectTypeID = SceneObject.OverridedSaniObjectTypeID;
				}

				// Recomputes the collected, applied and primary variations and the order number
				// from the restored state.
				CalculateAllVariations();
			}
			return SceneObject;
		}

		public string DrametroDBShortName
		{
			get{return m_saveData.drametroDB;}
		}

		public string DrametroDBManufacturer
		{
			get{return m_saveData.drametroDBDescription;}
		}

		/// <summary>
		/// A loaded object uses its scene object's database; otherwise the database is looked up by
		/// the saved short name and may be null.
		/// </summary>
		public IDrametroDB DB
		{
			get{return IsSceneObjectLoaded ? SceneObject.DB : DrametroDBManager.Instance[DrametroDBShortName];}
		}

		public string ID
		{
			get{return m_saveData.objectID;}
		}

		public string SceneObjectID
		{
			get{return m_saveData.objectIDNice;}
		}

		public string SceneObjectDescription
		{
			get{return m_saveData.objectDescription;}
		}

		public string PGID
		{
			get{return m_saveData.selectedPGID;}
		}

		public string PGObjectID
		{
			get{return m_saveData.selectedPGIDNice;}
		}

		public string PGDescription
		{
			get{return m_saveData.selectedPGDescription;}
		}
		#endregion

		#region Build ID
		public static bool DiagnosticMode
		{set;get;} = false;

		public bool AutoLoadSceneObject
		{
			get { return m_autoLoadSceneObject; }
			set { m_autoLoadSceneObject = value; }
		}
		//~thread unsafe!

		public string BuildID()
		{
			// A loaded object refreshes its snapshot first, so the ID reflects the current
			// selections. The result is short name, escaped object ID and escaped series ID joined
			// by '_', then one sorted "property-version-code" entry per saved selection. Because
			// the entries are sorted, the ID does not depend on the order of the Hashtable.
			if(IsSceneObjectLoaded)
				m_saveData.UpdateSavedData(this);

			StringBuilder sb = new StringBuilder();
			sb.Append(DrametroDBShortName);
			sb.Append('_');
			sb.Append(MakeEscape(SceneObjectID, '_'));
			sb.Append('_');
			sb.Append(MakeEscape(PGObjectID, '_'));
			// Default selections are not saved, so an object with only default choices gets no
			// variation part at all.
			if(m_saveData.selectedProperties.Count > 0)
			{
				ArrayList vararr = new ArrayList(m_saveData.selectedProperties.Count);
				foreach(SavedVariation variation in m_saveData.selectedProperties)
				{
					vararr.Add(MakeEscape(variation.merkmalsID, '_', '-')
						+"-"+MakeEscape(variation.version, '_', '-')
						+"-"+MakeEscape(variation.code, '_', '-'));
				}
				// Sorting the escaped strings gives the same ID for the same selection whatever
				// order the map enumerated in.
				vararr.Sort();
				foreach(string item in vararr)
				{
					sb.Append('_');
					sb.Append(item);
				}
			}
			return sb.ToString();
		}

		//let'emphasize that this function is NOT a data escape to comply standard, but it's a tiny escape
		//to be able to dump ids containing illegal chars in TinyXml correctly

		
		//~as far as the illegal chars are only /,\,*,?,",<,>,|,: we use a order number
		//notation to represent them. if the input contains no illegal chars, it is
		//returned without any operation
		public static string MakeEscape(string str, params char[] charsToReplace)
		{
			// A string with nothing to escape is returned unchanged. An '@' alone is enough to
			// force escaping, because it must be doubled.
			if(str.IndexOfAny(FORBIDEN_CHARS) == -1 && str.IndexOfAny(charsToReplace) == -1
				&& str.IndexOf(ESC_CHAR) == -1)
				return str;
			StringBuilder result = new StringBuilder();
			foreach(char c in str)
			{
				if(c == ESC_CHAR)
				{
					result.Append(ESC_CHAR);
					result.Append(ESC_CHAR);
				}
				else
				{
					// For example "a/b" becomes "a@0b", because '/' is at index 0 of
					// FORBIDEN_CHARS.
					int id = Array.IndexOf(FORBIDEN_CHARS, c);
					if(id >= 0)
					{
						result.Append(ESC_CHAR);
						result.Append((char)(BASE_CHAR + id));
					}
					else
						if(c < ' ' || c > (char)128 || Array.IndexOf(charsToReplace, c) != -1)
						{
							//escape all illegal chars using @aaaa notation
							result.Append(ESC_CHAR);
							// Writes four hex digits, lowest digit first, each as 'A' plus its
							// value. With '_' passed as a character to replace, code 95 is 0x5F
							// and gives "@PFAA".
							int code = (int)c;
							for(int i=0; i<4; i++)
							{
								int hexDigit = code % 16;
								char zeroChar = (char)(ZERO_CHAR + hexDigit);
								code /= 16;
								result.Append(zeroChar);
							}
						}
						else
							result.Append(c);
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Reverses MakeEscape: "@@" gives '@', '@' followed by a character below 'A' is a
		/// FORBIDEN_CHARS digit, and anything else starts four low-first hex digits. The input must
		/// end with a complete sequence, because str[++i] is read without a bounds check.
		/// </summary>
		public static string UnEscape(string str)
		{
			//find escape sequences and replace them with original illegal chars

			if(str.IndexOf(ESC_CHAR)==-1)
				return str;

			// "@PFAA" is read back as 15 + 5*16 + 0*256 + 0*4096 = 95, which is '_'.
			StringBuilder result = new StringBuilder();
			for(int i=0; i<str.Length; i++)
			{
				char next = str[i];
				if(next != ESC_CHAR)
				{
					result.Append(next);
				}
				else
				{
					// The escape character itself is skipped, and i now points at the character
					// that tells which kind of sequence follows.
					next = str[++i];
					if(next == ESC_CHAR)
					{
						result.Append(ESC_CHAR);
					}
					else
						if(next < ZERO_CHAR)
						{
							// Subtracting BASE_CHAR turns the digit back into the FORBIDEN_CHARS
							// index it was made from.
							result.Append(FORBIDEN_CHARS[next - BASE_CHAR]);
						}
						else
						{
							// Each digit is weighted by a power of 16, starting at 1, matching the
							// lowest-first order MakeEscape writes.
							int code = 0;
							int pow = 1;
							// The loop reads one char ahead after each of the first three digits,
							// so i ends on the fourth digit and the outer for moves past it.
							for(int j=0; j<4; j++)
							{
								code += (next - ZERO_CHAR) * pow;
								pow *= 16;
								if(j < 3)
									next = str[++i];
							}
							result.Append((char)code);
						}
				}
			}
			return result.ToString();
		}
		//~thread unsafe:

		public string BuildGlobalID()
		{
			// Short name and object ID are joined with no separator and no escaping, unlike
			// BuildID.
			return DrametroDBShortName+SceneObjectID;
		}
		#endregion

		/// <summary>
		/// An override from the additional info database wins and is returned as it is. Otherwise
		/// the geo object's Wandabstand, or the saved copy of it, is multiplied by 1000, so 0.05
		/// gives 50.
		/// </summary>
		public double GetDefaultWallDistance()
		{
			double? overridedWallDistance = GetOverridedWallDistance();
			if (overridedWallDistance != null)
				return (double)overridedWallDistance;
			else
				return (SceneObject != null && SceneObject.GeoObject != null) ? SceneObject.GeoObject.Wandabstand * 1000.0 : m_saveData.m_defaultWallDistance * 1000.0;
		}

		/// <summary>
		/// Order of preference is the info database override, then the live calculation, then the
		/// saved mounting data when the object is not loaded.
		/// </summary>
		public double GetDefaultMountingHeight(double objectHeight)//~units are mm
		{
			double? overridedMountingHeight = GetOverridedMountingHeight(objectHeight);
			if (overridedMountingHeight != null)
				return (double)overridedMountingHeight;
			else return  IsSceneObjectLoaded ? GetDefaultMountingHeightInternal(objectHeight) : GetCechedDefaultMountingHeight(objectHeight);
		}

		/// <summary>
		/// Returns 0 without a scene object. Otherwise the height is Einbauhoehe times 1000 minus
		/// Bezugshoehe times objectHeight, so 0.85 and 0.5 with a 200 mm object give 850 - 100 =
		/// 750.
		/// </summary>
		private double GetDefaultMountingHeightInternal(double objectHeight)//~units are mm
		{
			if(SceneObject == null)
				return 0;

			// Once computed the value is kept, so later calls with a different objectHeight still
			// return the first result.
			if(!double.IsNaN(m_defaultMountingHeight))
				return m_defaultMountingHeight;

			double referenceHeight = SceneObject.GeoObject != null ? SceneObject.GeoObject.Einbauhoehe : 0;//~Einbauhoehe		
			double percentage = SceneObject.GeoObject != null ? SceneObject.GeoObject.Bezugshoehe : 0;//~Bezugshoehe

			// Without a geo object both inputs are 0 and the result is 0, which then leads into
			// the child search below.
			double result = referenceHeight*1000.0 - (percentage*objectHeight);

			// Only when the object itself defines neither value does the lowest mounting height
			// among its geo children replace the result.
			if(referenceHeight == 0 && percentage == 0 && this.SceneObject.GeoObject !=null && this.SceneObject.GeoObject.Children.Count > 0)
			{
				foreach(HatGeoObject ho in this.SceneObject.GeoObject.Children)
				{
					double mountHeigght;
					if (ho.GeoObject.Bezugshoehe == 0)
						mountHeigght = ho.GeoObject.Einbauhoehe * 1000.0;
					else
					{
						double objHeight = 0;
						try
						{
							objHeight = ho.Build(new BuildData(this)).CalculateBoundingBox().SizeY;
						}
						catch { };
						mountHeigght = ho.GeoObject.Einbauhoehe * 1000.0 - ho.GeoObject.Bezugshoehe * objHeight * 1000;
					}
					// A result of 0 is always replaced, so the first child sets the value and
					// later children can only lower it.
					if(result == 0 || mountHeigght < result)
					{
						result = mountHeigght;
					}
				}
			}

			//make value cachable
			m_defaultMountingHeight = result;
			return result;
		}

		/// <summary>
		/// Loads the scene object if needed and stores the reference height in mm and the pivot
		/// factor in the snapshot, so GetCechedDefaultMountingHeight can work without the database.
		/// </summary>
		public void CalculateMountingHeightData()
		{
			LoadSceneObject();
			if (!IsSceneObjectLoaded)
				return;
			

			double referenceHeight = SceneObject.GeoObject.Einbauhoehe * 1000.0;//~Einbauhoehe
			double percentage = SceneObject.GeoObject.Bezugshoehe;//~Bezugshoehe

			// The child search is the same as in GetDefaultMountingHeightInternal. A child that
			// wins sets the pivot to 0, because its height already includes its own pivot.
			if (referenceHeight == 0 && percentage == 0 && this.SceneObject.GeoObject != null && this.SceneObject.GeoObject.Children.Count > 0)
			{
				foreach (HatGeoObject ho in this.SceneObject.GeoObject.Children)
				{
					double mountHeigght = 0;
					if (ho.GeoObject.Bezugshoehe == 0)
						mountHeigght = ho.GeoObject.Einbauhoehe * 1000.0;
					else
					{
						double objHeight = 0;
						try
						{
							objHeight = ho.Build(new BuildData(this)).CalculateBoundingBox().SizeY;
						}
						catch { };
						mountHeigght = ho.GeoObject.Einbauhoehe * 1000.0 - ho.GeoObject.Bezugshoehe * objHeight * 1000;
					}
					// A reference height of 0 is always replaced, so the first child sets the
					// value and later children can only lower it.
					if (referenceHeight == 0 || mountHeigght < referenceHeight)
					{
						referenceHeight = mountHeigght;
						percentage = 0;
					}
				}
			}

			// Writes into the current snapshot. GetObjectData calls this when loaded, so the saved
			// file carries up-to-date values.
			m_saveData.m_mountingHeight = referenceHeight;
			m_saveData.m_mountingPivotLocation = percentage;
		}

		/// <summary>
		/// Same formula as the live path, using the stored mm height and pivot: 750 and 0.5 with a
		/// 200 mm object give 650.
		/// </summary>
		private double GetCechedDefaultMountingHeight(double objectHeight)
		{
			return m_saveData.m_mountingHeight - m_saveData.m_mountingPivotLocation * objectHeight;
		}

		//~units are mm
		private double? GetOverridedMountingHeight(double objectHeight)
		{
			// A cached override uses pivot 0 when no pivot was cached, as the first info-DB read
			// does. Both the height and the pivot are cached once and never refreshed.
			if (CachedOverridedMountingHeight != null)
			{
				double mountingPivot = 0;
				if (CachedOverridedMountingPivot != null)
					mountingPivot = (double)CachedOverridedMountingPivot;
				return CalculateOverridedMountingHeight(objectHeight, (double)CachedOverridedMountingHeight, mountingPivot);

			}
			// Reads the override from the info database only when no cached value exists. A NaN
			// mounting height there means "no override", and a NaN pivot means pivot 0.
			if (DB != null && DB.HasAdditionaInfoDB)
			{
				DrametroInfoObject infoObj = DB.GetAdditionalDrametroInfo(this.ID);
				if (infoObj != null && !double.IsNaN(infoObj.MountingHeight))
				{
					CachedOverridedMountingHeight = infoObj.MountingHeight;
					double mountingPivot = 0;
					if (!double.IsNaN(infoObj.MountingPivot))
					{
						mountingPivot = infoObj.MountingPivot;
						CachedOverridedMountingPivot = mountingPivot;
					}
					return CalculateOverridedMountingHeight(objectHeight, (double)CachedOverridedMountingHeight, mountingPivot);
				}
            }
			return null;
		}

		/// <summary>
		/// Caches the first non-NaN wall distance from the info database and returns it without the
		/// factor of 1000 used for the database default.
		/// </summary>
		private double? GetOverridedWallDistance()
		{
			if (CachedOverridedWallDistance != null)
			{
					return (double)CachedOverridedWallDistance;
			}
			if (DB != null && DB.HasAdditionaInfoDB)
			{
				DrametroInfoObject infoObj = DB.GetAdditionalDrametroInfo(this.ID);
				if (infoObj != null && !double.IsNaN(infoObj.WallDistance))
				{
					CachedOverridedWallDistance = infoObj.WallDistance;
					return CachedOverridedWallDistance;
				}
            }
			return null;
		}

		/// <summary>
		/// Same caching as the wall distance. It returns null when neither a cached value nor a
		/// non-NaN database value exists.
		/// </summary>
		public double? GetLayingHeight()
		{
			if (CachedOverridedLayingHeight != null)
			{
				return (double)CachedOverridedLayingHeight;
			}
			if (DB != null && DB.HasAdditionaInfoDB)
			{
				DrametroInfoObject infoObj = DB.GetAdditionalDrametroInfo(this.ID);
				if (infoObj != null && !double.IsNaN(infoObj.LayingHeight))
				{
					CachedOverridedLayingHeight = infoObj.LayingHeight;
					return CachedOverridedLayingHeight;
				}
            }
			return null;
		}

		//~units are mm
		private double CalculateOverridedMountingHeight(double objectHeight, double dafaultMountingHeight, double mountingPivot)
		{
			// The override height minus pivot times object height: 900 and 0.5 with a 200 mm
			// object give 800.
			return dafaultMountingHeight - (mountingPivot * objectHeight);
		}

		//~units are mm
		public double GetWidth()
		{
			// Width, height and thickness come from MassX, MassZ and MassY when loaded, and from
			// the snapshot otherwise.
			if(this.IsSceneObjectLoaded)
				return SceneObject.MassX;
			return m_saveData.m_width;
		}

		//~units are mm
		public double GetHeight()
		{
			if(this.IsSceneObjectLoaded)
				return SceneObject.MassZ;
			return m_saveData.m_height;
		}

		//~units are mm
		public double GetThickness()
		{
			if(this.IsSceneObjectLoaded)
				return SceneObject.MassY;
			return m_saveData.m_thickness;
		}

		/// <summary>
		/// Returns the live EAN code when loaded and the saved one otherwise, which is "" for data
		/// read without that key.
		/// </summary>
		public string GetEANCode()
		{
			if(this.IsSceneObjectLoaded)
				return this.SceneObject.EANCode;
			return this.m_saveData.m_eanCode;
		}

		#region VarObject stuff
		/// <summary>
		/// Setting the series recomputes all variations and the order number at once, so it needs a
		/// loaded scene object with a database.
		/// </summary>
		public VarObject SelectedPG
		{
			get{return this.m_selectedPG;}
			set
			{
				m_selectedPG = value;
				CalculateAllVariations();
			}
		}

		/// <summary>
		/// Filled by AddBaugruppeVarObjectToVariations from the item codes found in
		/// BaugruppeToArticleMap. It feeds the order number and GetAllHatVariations.
		/// </summary>
		public List<VarObject> BaugruppeVarObjects = new List<VarObject>();

		/// <summary>
		/// Iterates a copy of the collected items, because processing adds new items to
		/// m_allVariationsItems during the loop.
		/// </summary>
		private void AddBaugruppeVarObjectToVariations()
		{
			VariationPropertyItemCollection addedItems =new VariationPropertyItemCollection();
			VariationPropertyItemCollection currentVariations = new VariationPropertyItemCollection(); 
			currentVariations.AddRange(m_allVariationsItems);
			BaugruppeVarObjects.Clear();
			foreach (VariationPropertyItem varitem in currentVariations) //Variation of Baugruppe
			{
				ProccessVariationItemRecursice(varitem, addedItems,0);
			}
		}

		/// <summary>
		/// Follows the Secondary chain of an item, processing each link for Baugruppe objects, and
		/// stops after MAX_RECURSIVE_DEPTH links.
		/// </summary>
		private void ProccessVariationItemRecursice(VariationPropertyItem propertyItem, VariationPropertyItemCollection itemsToAdd,int recursiveDepth)
		{
			if (recursiveDepth > MAX_RECURSIVE_DEPTH)
				return;
			recursiveDepth++;

			// The inner recursion starts its own depth count at 0 for each link of the chain.
			ProccessVariationItemOfVarObjectRecursice(propertyItem,0);
			if(propertyItem.Secondary!=null)
			{
				 ProccessVariationItemRecursice(propertyItem.Secondary, itemsToAdd,recursiveDepth);
			}

		}

		/// <summary>
		/// Looks up the item's code in upper case. A Baugruppe object with variations is added only
		/// once, which also keeps a cycle of objects from being entered again.
		/// </summary>
		private void ProccessVariationItemOfVarObjectRecursice (VariationPropertyItem propertyItem,int recursiveDepth)
		{
			if (recursiveDepth > MAX_RECURSIVE_DEPTH)
				return;
			recursiveDepth++;
			// The lookup key is upper-cased, so the map is expected to be keyed in upper case.
			VarObject varOject = DB.BaugruppeToArticleMap[propertyItem.CodeName.ToUpper()];
			if(varOject!=null&&varOject.Variations.Count>0)
				if (!BaugruppeVarObjects.Contains(varOject))
				{
					this.BaugruppeVarObjects.Add(varOject);
					foreach (HatVariation variation in varOject.Variations)
					{
						foreach (DictionaryEntry obj in variation.Variation.Values)
						{
							VariationPropertyItem varItem = obj.Value as VariationPropertyItem;
							// The selected item for the property is used when there is one,
							// otherwise its default item.
							VariationPropertyItem selectedVariationItem = SelectedProperties[varItem.VariationProperty] as VariationPropertyItem ?? varItem.VariationProperty.Values.Default;
							this.AddVariationProperty(selectedVariationItem);
							if (selectedVariationItem.Secondary == null)
								break;
							ProccessVariationItemOfVarObjectRecursice(selectedVariationItem.Secondary, recursiveDepth);
							break;//we handle only case where the first variation is geometry change related
						}
					}
				}
		}
		
		/// <summary>
		/// Rebuilds the variation state. Items are collected from the scene object, its series,
		/// SceneObject.WG, and the default scene objects of the geo children. Baugruppe objects are
		/// then added and every item is processed. The primary items and the order number are
		/// recomputed last.
		/// </summary>
		public void CalculateAllVariations()
		{
			// Geometry data must be read before GeoObject is checked. Without a geo object the
			// method returns before clearing, so the previous items stay.
			SceneObject.DB.ReadGeometryData();
			if(SceneObject.GeoObject == null)
				return;
			// Starts from an empty collection; AddVariationProperty drops duplicates, so an item
			// shared by several sources appears once.
			AllVariationsItems.Clear();
			AddAllVariationsFrom(SceneObject);
			if(SelectedPG != null)
				AddAllVariationsFrom(SelectedPG);
			if(SceneObject.WG != null)
				AddAllVariationsFrom(SceneObject.WG);
			foreach(object item in SceneObject.GeoObject.Children)
			{
				SceneObject defaultSceneObject = ((HatGeoObject)item).GeoObject.DefaultSceneObject;
				if( defaultSceneObject != null)
				{
					AddAllVariationsFrom(defaultSceneObject);
					VarObject defaultPG = defaultSceneObject.PGs.Count == 0 ? null : defaultSceneObject.PGs[0];
					if(defaultPG != null)
						AddAllVariationsFrom(defaultPG);
					if(defaultSceneObject.WG != null)
						AddAllVariationsFrom(defaultSceneObject.WG);
				}
			}
			// Baugruppe objects are found from the items collected so far, and ApplyVariations
			// then processes every item.
			AddBaugruppeVarObjectToVariations();
			ApplyVariations();
			int tempCount = AllVariationsItems.Count; //checking the count, because BaugruppeVarObjects could contain new VarObjects

			// The variation Baugruppes reported by the geo object can depend on what the
			// processing just set up, so they are read only after the first ApplyVariations.
			foreach (VarObject varObject in GetAllVarBGs(new BuildData(this)))
			{
				AddAllVariationsFrom(varObject);
			}
			// If the extra objects added new items, the Baugruppe search and the processing are
			// repeated once so the new items take effect too.
			if (tempCount != AllVariationsItems.Count)
			{
				AddBaugruppeVarObjectToVariations();
				ApplyVariations();
			}

			// Primary items must be known before the order number is computed, because primary
			// codes are written first.
			CalculatePrimaryVariations();
			CalculateOrdernumber();
		}

		/// <summary>
		/// Asks the geo object to fill the list with the variation Baugruppes for the given build
		/// data.
		/// </summary>
		private ICollection GetAllVarBGs(BuildData data)
		{
			ArrayList result = new ArrayList();
			SceneObject.GeoObject.GetAllVarBGs(result, data);
			return result;
		}

		/// <summary>
		/// Each variation contributes its selected item, or its default when none is selected; a
		/// variation with neither adds nothing.
		/// </summary>
		private void AddAllVariationsFrom(VarObject obj)
		{
			foreach(HatVariation hat in obj.Variations)
			{
				VariationPropertyItem item = (VariationPropertyItem) SelectedProperties[hat.Variation] ??
					hat.Variation.Values.Default;
				if(item != null)
					AddVariationProperty(item);
			}
		}

		/// <summary>
		/// Keeps the collection free of duplicates.
		/// </summary>
		private void AddVariationProperty(VariationPropertyItem item)
		{
			if(!AllVariationsItems.Contains(item))
				AllVariationsItems.Add(item);
		}

		/// <summary>
		/// A property counts as primary when one of its collected items passes IsAcceptable for the
		/// current build data. The item set and the property set are rebuilt together.
		/// </summary>
		private void CalculatePrimaryVariations()
		{
			PrimaryVariationsItems.Clear();
			PrimaryVariationProperties.Clear();
			BuildData data = new BuildData(this);
			foreach(VariationPropertyItem item in AllVariationsItems)
			{
				if(item.VariationProperty.IsAcceptable(data))
				{
					PrimaryVariationsItems.Add(item);
					PrimaryVariationProperties.Add(item.VariationProperty);
				}
			}
		}

		public VariationPropertyItemCollection AllVariationsItems
		{
			get{return m_allVariationsItems;}
		}

		public VariationPropertyItemCollection PrimaryVariationsItems
		{
			get{return m_primaryVariationsItems;}
		}

		/// <summary>
		/// Every collection the items fill is cleared first, and the pin list is cleared under its
		/// lock. Then each item processes itself against this object, starting at depth 0.
		/// </summary>
		private void ApplyVariations()
		{
			m_geometriegruppeToMaterialMap.Clear();
			m_optionalBaugruppes.Clear();
			this.m_GeometryTransformationVariationItems.Clear();
			// The pin list is also changed under the same lock in ConnectOptionalPinBaugruppes.
			if (this.SceneObject != null && this.SceneObject.GeoObject != null)
				lock (this.SceneObject?.GeoObject?.OptionalPinBaugruppes)
				{
					this.SceneObject.GeoObject.OptionalPinBaugruppes.Clear();
				}
			m_LeftRight = "";
			foreach(VariationPropertyItem item in AllVariationsItems)
			{
				item.Process(this, 0);
			}
		}

		/// <summary>
		/// Clears the geo object's pin assembly list and refills it from the optional Baugruppe
		/// items found by the last ApplyVariations. Build calls this before building.
		/// </summary>
		private void ConnectOptionalPinBaugruppes()
		{
			if(this.SceneObject != null && this.SceneObject.GeoObject != null)
			{
				lock (this.SceneObject.GeoObject.OptionalPinBaugruppes)
					this.SceneObject.GeoObject.OptionalPinBaugruppes.Clear();
				// Items without a Baugruppe and Baugruppes with no pin assemblies add nothing.
				foreach(OptionalBaugruppeVariationItem optionalBaugruppe in this.OptionalBaugruppeVariationItems)
				{
					if(optionalBaugruppe.Baugruppe != null)
					{
						List<Baugruppe> bgList = optionalBaugruppe.Baugruppe.GetPinBaugruppes();
						if(bgList.Count>0)
						{
							lock (this.SceneObject.GeoObject.OptionalPinBaugruppes)
								foreach (Baugruppe bg in bgList)
								{
									// Each pin assembly is added once.
									this.SceneObject.GeoObject.OptionalPinBaugruppes.Add(bg);
								}
						}
					}
				}
			}
		}

		#region HatVariation stuff
		/// <summary>
		/// Cleared by ApplyVariations and exposed internally together with the two sets below.
		/// </summary>
		internal Dictionary<string, Material> MapGeometriegruppeToMaterial
		{
			get {return m_geometriegruppeToMaterialMap;}
		}

		internal HashSet<OptionalBaugruppeVariationItem> OptionalBaugruppeVariationItems
		{
			get { return m_optionalBaugruppes; }
		}

		internal HashSet<GeometryTransformationVariationItem> GeometryTransformationVariationItems
		{
			get { return m_GeometryTransformationVariationItems; }
		}

		/// <summary>
		/// The live selection map. Changing it alone does not recompute anything until
		/// CalculateAllVariations runs.
		/// </summary>
		public Hashtable SelectedProperties
		{
			get{return m_selectedProperties;}
		}

		/// <summary>
		/// Reset to "" by ApplyVariations before the items are processed.
		/// </summary>
		internal string LeftRight
		{
			get{return m_LeftRight;}
			set{m_LeftRight = value;}
		}
		#endregion
		#region Geometry Transformation
		//returs custom defined size if exist otherwise returns default value from DB
		public uint? GetGeometryTransformationCustomWert(GeometryTransformationVariation variationGroup)
		{
			// A null group gives null. Without a custom value, a group whose BrandID is "DIV"
			// gives the Standardwert of its first item, and any other group gives null.
			if (variationGroup == null)
				return null;
			if (!GeometryTransformationCustomValues.ContainsKey(variationGroup))
			{
				//set default for Baugruppe custom resize
				if (variationGroup.BrandID == "DIV")
				{
					// Only the first item of the group is looked at, and a null item gives null
					// through the conditional access.
					IEnumerator iterator = variationGroup.Values.Values.GetEnumerator();
					if (iterator.MoveNext())
					{
						return ((GeometryTransformationVariationItem)iterator.Current)?.Standardwert;
					}
				}
				return null;
			}
			return this.GeometryTransformationCustomValues[variationGroup];
		}

		/// <summary>
		/// Null removes the custom value, so the getter falls back to the default again; any other
		/// value adds or overwrites it.
		/// </summary>
		public void SetGeometryTransformationCustomWert(GeometryTransformationVariation variationGroup, uint? sizeValue)
		{
			if (sizeValue == null)
			{
				this.GeometryTransformationCustomValues.Remove(variationGroup);
				return;
			}
			if (!this.GeometryTransformationCustomValues.ContainsKey(variationGroup))
			{
				this.GeometryTransformationCustomValues.Add(variationGroup, (uint)sizeValue);
				return;
			}
			else
			{
				this.GeometryTransformationCustomValues[variationGroup] = (uint)sizeValue;
			}
		}

		#endregion

		/// <summary>
		/// Both checks go straight to the geo object, so they need a loaded scene object that has
		/// one.
		/// </summary>
		internal bool HasGeometriegruppe(string geometriegruppe, BuildData data)
		{
			return this.SceneObject.GeoObject.HasGeometriegruppe(geometriegruppe, data);
		}

		internal bool HasSelectivePunkts(BuildData data)
		{
			return this.SceneObject.GeoObject.HasSelectivePunkts(data);
		}
		#endregion

		#region Order number
		/// <summary>
		/// Holds the last result of CalculateOrdernumber, or the placeholder "[not calculated]".
		/// </summary>
		public string OrderNumber
		{
			get{return m_orderNumber;}
		}

		internal void SetOrderNumber(string orderNumber)
		{
			m_orderNumber = orderNumber;
		}

		/// <summary>
		/// Public entry point that recomputes the order number from the current selections without
		/// collecting the variations again.
		/// </summary>
		public void RecalculateOrdernumber()
		{
			CalculateOrdernumber();
		}
		/// <summary>
		/// Starts from a copy of the number schema and fills its placeholders. 'W', 'P' and 'A'
		/// take the object IDs, then each variation code goes into its slot. Primary variations go
		/// first, and each group runs once with selected items only and once with defaults. A slot
		/// is written only while it still holds the schema's placeholder, so the first write wins.
		/// </summary>
		private void CalculateOrdernumber()
		{
			
			// The builder is a copy of the schema, so positions in the builder and in the schema
			// line up one to one.
			StringBuilder ordernumber = new StringBuilder(this.SceneObject.NummernSchema.Schema);
			string schema = this.SceneObject.NummernSchema.Schema;
			// With no schema the order number is the object ID with every '_' removed.
			if (string.IsNullOrEmpty(schema))
			{
				string orderNumber = this.SceneObject.ObjektID;
				orderNumber = orderNumber.Replace("_", "");
				SetOrderNumber(orderNumber);
				return;
			}

			// Each letter's value is spread over that letter's positions in the schema, as
			// SubstituteSchemaValue describes.
			if (this.SceneObject.WG != null)
				SubstituteSchemaValue('W', ordernumber, this.SceneObject.WG.ObjektID, schema);
			if (this.SelectedPG != null)
				SubstituteSchemaValue('P', ordernumber, this.SelectedPG.ObjektID, schema);
			SubstituteSchemaValue('A', ordernumber, this.SceneObject.ObjektID, schema);

			// Variation sources are SceneObject.WG, the series, the scene object and then the
			// Baugruppe objects; the split keeps that order inside each group.
			HatVariationCollection primaryHatVariations = new HatVariationCollection();
			HatVariationCollection secondaryHatVariations = new HatVariationCollection();

			List<VarObject> varObjects = new List<VarObject>();

			if (this.SceneObject.WG != null)
				varObjects.Add(this.SceneObject.WG);
			if (this.SelectedPG != null)
				varObjects.Add(this.SelectedPG);
			varObjects.Add(this.SceneObject);
			varObjects.AddRange(this.BaugruppeVarObjects);

			foreach(VarObject varObject in varObjects)
			{
				foreach(HatVariation hatVariation in varObject.Variations)
				{
					if(this.PrimaryVariationProperties.Contains(hatVariation.Variation))
					primaryHatVariations.Add(hatVariation);
					else
						secondaryHatVariations.Add(hatVariation);
				}
			}

			// The first pass writes only selected items. The second fills the slots still free
			// with default items, so a selection always wins over a default in the same slot.
			for (int i = 0; i < 2; i++)
			{
				bool useDefault = i == 1;
				foreach(HatVariation hatVariation in primaryHatVariations)
				{
					SubstituteSchemaByHatVariation(hatVariation, schema, ordernumber, useDefault);
				}
			}
			for (int i = 0; i < 2; i++)
			{
				bool useDefault = i == 1;
				foreach(HatVariation hatVariation in secondaryHatVariations)
				{
					SubstituteSchemaByHatVariation(hatVariation, schema, ordernumber, useDefault);
				}
			}

			string result =  ordernumber.ToString();
			// Removes '_', merges repeated '-' and drops a final '-', so slots left empty do not
			// leave gaps.
			result = RemoveUnnecessaryCharsInOrderNumber(result ,schema);

			SetOrderNumber(result);
		}

		/// <summary>
		/// For example "AB--_-C-" becomes "AB---C-", then "AB--C-", then "AB-C-", and finally
		/// "AB-C".
		/// </summary>
		private string RemoveUnnecessaryCharsInOrderNumber(string orderNumber ,string schema)
		{
			string result = orderNumber.Replace("_", "");
			// Each pass halves the runs of '-', so the loop repeats until no "--" is left.
			for (;result.Contains("--");result = result.Replace("--", "-"))
			{
				if (result.Length <= 1)
					break;
			}

			if (result.EndsWith("-"))
			{
				result = result.Remove(result.Length-1,1);
			}
			return result;
		}

		/// <summary>
		/// The current order number comes first, followed by every number that can be built from
		/// all value combinations of the variations with a schema slot; duplicates are dropped.
		/// </summary>
		public List<string> GetAllOrderNumbers()
		{
			List<string> orderNumbers = new List<string>();
			orderNumbers.Add(OrderNumber);
			// The base number gets only the object IDs. The variation slots keep the schema's
			// placeholders until each combination is written over them.
			StringBuilder baseOrderNumber = new StringBuilder(this.SceneObject.NummernSchema.Schema);
			string schema = this.SceneObject.NummernSchema.Schema;

			if (this.SceneObject.WG != null)
				SubstituteSchemaValue('W', baseOrderNumber, this.SceneObject.WG.ObjektID, schema);
			if (this.SelectedPG != null)
				SubstituteSchemaValue('P', baseOrderNumber, this.SelectedPG.ObjektID, schema);
			SubstituteSchemaValue('A', baseOrderNumber, this.SceneObject.ObjektID, schema);

			HatVariationCollection allHatVariations = new HatVariationCollection();

			if (SceneObject.WG != null && SceneObject.WG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SceneObject.WG.Variations);
			}

			if (this.SelectedPG != null && this.SelectedPG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SelectedPG.Variations);
			}

			if (this.SceneObject.Variations.Count > 0)
				allHatVariations.AddRange(this.SceneObject.Variations);

			// Baugruppe objects equal to the scene object are skipped, because its variations were
			// already added above.
			foreach (VarObject varBg in BaugruppeVarObjects)
			{
				if (varBg == SceneObject)
					continue;
				allHatVariations.AddRange(varBg.Variations);
			}

			// The list is passed in, so the combinations are added after OrderNumber and
			// duplicates of it are skipped.
			CalculateOrderNumbersAndAddToList(allHatVariations, schema, baseOrderNumber, orderNumbers);
			return orderNumbers;
		}

		/// <summary>
		/// True as soon as one variation that has a valid slot in the schema offers more than one
		/// value; variations without a slot do not count.
		/// </summary>
		public bool HasMoreOneOrderNamber()
		{

			HatVariationCollection allHatVariations = new HatVariationCollection();

			if (SceneObject.WG != null && SceneObject.WG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SceneObject.WG.Variations);
			}

			if (this.SelectedPG != null && this.SelectedPG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SelectedPG.Variations);
			}

			if (this.SceneObject.Variations.Count > 0)
				allHatVariations.AddRange(this.SceneObject.Variations);

			foreach (VarObject varBg in BaugruppeVarObjects)
			{
				if (varBg == SceneObject)
					continue;
				allHatVariations.AddRange(varBg.Variations);
			}

			string schema = this.SceneObject.NummernSchema.Schema;

			foreach (HatVariation hatVariation in allHatVariations)
			{
				int start = 0;
				int lenght = 0;
				if (!HasVariationCodeForOrderNumber(hatVariation, schema, ref start, ref lenght))
					continue;
				if (hatVariation.Variation.Values.Count > 1)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Reads each variation's slot back out of the given number and selects the item whose code
		/// matches it, ignoring case. The previous selections are replaced completely, even when
		/// nothing matched, and everything is recomputed. Returns whether any variation matched.
		/// </summary>
		public bool ApplyVariationsByOrderNamber(string orderNumber)
		{
		   
			HatVariationCollection allHatVariations = new HatVariationCollection();

			if (SceneObject.WG != null && SceneObject.WG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SceneObject.WG.Variations);
			}

			if (this.SelectedPG != null && this.SelectedPG.Variations.Count > 0)
			{
				allHatVariations.AddRange(this.SelectedPG.Variations);
			}

			if (this.SceneObject.Variations.Count > 0)
				allHatVariations.AddRange(this.SceneObject.Variations);

			foreach (VarObject varBg in BaugruppeVarObjects)
			{
				if (varBg == SceneObject)
					continue;
				allHatVariations.AddRange(varBg.Variations);
			}
			string schema = this.SceneObject.NummernSchema.Schema;
			Dictionary<VariationProperty, VariationPropertyItem> variationList = new Dictionary<VariationProperty, VariationPropertyItem>();
			foreach (HatVariation hatVariation in allHatVariations)
			{
				int start = 0;
				int lenght = 0;
				if (!HasVariationCodeForOrderNumber(hatVariation, schema, ref start, ref lenght))
					continue;
				// A number too short for this slot skips the variation rather than failing in
				// Substring.
				if (orderNumber.Length < start - 1 + lenght)
					continue;
				// Positions are 1-based, so the slot starts at index start - 1.
				string valVariation = orderNumber.Substring(start - 1, lenght);

				foreach (DictionaryEntry variation in hatVariation.Variation.Values)
				{

					VariationPropertyItem item = variation.Value as VariationPropertyItem;
					string code = variation.Key as string;
					// The first matching code is taken. If the variation appears again in the
					// list, the later match overwrites the earlier one.
					if (valVariation.ToLower() == code.ToLower())
					{
						if (!variationList.ContainsKey(hatVariation.Variation))
						{
							variationList.Add(hatVariation.Variation, item);
						}
						else
							variationList[hatVariation.Variation] = item;
						break;
					}
				}
			}
			// The selections are cleared even when the list is empty, so the variations fall back
			// to defaults.
			this.SelectedProperties.Clear();
			foreach (KeyValuePair<VariationProperty, VariationPropertyItem> item in variationList)
			{
				this.SelectedProperties.Add(item.Key, item.Value);
			}
			this.CalculateAllVariations();
			return variationList.Count > 0;
		}

		/// <summary>
		/// Lists every value combination like an odometer. Each variation has a counter that starts
		/// at its value count, and the first counter moves fastest. When a counter reaches zero it
		/// is reset and the next one moves. Each combination is then written into a copy of the
		/// base number.
		/// </summary>
		private void CalculateOrderNumbersAndAddToList(HatVariationCollection hatVariations, string schema, StringBuilder ordernumber, List<string> orderNumbers)
		{
			if (hatVariations.Count == 0)
				return;


			List<Dictionary<HatVariation,VariationPropertyItem>> variationsFromOrdernumber = new  List<Dictionary<HatVariation, VariationPropertyItem>>();
			Dictionary<HatVariation, VariationPropertyItem> actuallVariations = new Dictionary<HatVariation,VariationPropertyItem>();
			Dictionary<HatVariation, int> HatVariationToIndexMap = new Dictionary<HatVariation, int>();
			List<int> propertyItemsCount = new List<int>();
			// The first variation is where the odometer starts on each round.
			HatVariation firstVar = hatVariations[0];
			foreach (HatVariation hatVariation in hatVariations)
			{
				propertyItemsCount.Add(hatVariation.Variation.Values.Count);
				foreach (DictionaryEntry DE in hatVariation.Variation.Values)
				{
					if (!actuallVariations.ContainsKey(hatVariation))
					{
						actuallVariations.Add(hatVariation, DE.Value as VariationPropertyItem);
						HatVariationToIndexMap.Add(hatVariation, 0);
						break;
					}
				}
			}
			// The combination of every variation's first item is recorded before the loop, so the
			// loop adds only the following ones.
			variationsFromOrdernumber.Add(new Dictionary<HatVariation, VariationPropertyItem>(actuallVariations));

			// With variations of 2 and 3 values the states run (0,0), (1,0), (0,1), (1,1), (0,2),
			// (1,2), six in all; the next step carries past the last counter and ends the loop.
			while (true)
			{
				// The enumerator starts before the first entry, so this loop moves it forward
				// until it reaches the first variation.
				Dictionary<HatVariation, VariationPropertyItem>.Enumerator varEnumerator = actuallVariations.GetEnumerator();
				while (varEnumerator.Current.Key != firstVar)
					varEnumerator.MoveNext();

				// True means the last counter has wrapped, so every combination has been recorded.
				if (IncrementIndexHelperMethod(propertyItemsCount, 0, varEnumerator, HatVariationToIndexMap))
					break;

				// Each variation's current index is turned back into the item at that position of
				// its values.
				foreach (HatVariation hatVariation in hatVariations)
				{
					//Actually we try to generate all posiibilities of VariationProperties, in this section we are setting actual Variatons synchronized to other context
					int i = 0;
					foreach (DictionaryEntry DE in hatVariation.Variation.Values)
					{
						if (HatVariationToIndexMap[hatVariation] == i)
						{
							actuallVariations[hatVariation] = DE.Value as VariationPropertyItem;
							break;
						}
						++i;
					}
					
				}
				variationsFromOrdernumber.Add(new Dictionary<HatVariation, VariationPropertyItem>(actuallVariations));

			}

			// Each combination gets its own copy of the base number, and primary entries are
			// written before secondary ones.
			foreach(Dictionary<HatVariation, VariationPropertyItem> variationsFromOrder in variationsFromOrdernumber)
			{
				StringBuilder currentOrdernumber = new StringBuilder(ordernumber.ToString());
				List<KeyValuePair<HatVariation, VariationPropertyItem>> primaryVariations = new List<KeyValuePair<HatVariation, VariationPropertyItem>>();
				List<KeyValuePair<HatVariation, VariationPropertyItem>> secondaryVariations = new List<KeyValuePair<HatVariation, VariationPropertyItem>>();
				foreach (KeyValuePair<HatVariation, VariationPropertyItem> kVPair in variationsFromOrder)
				{
					if (PrimaryVariationProperties.Contains(kVPair.Key.Variation))
					{
						primaryVariations.Add(kVPair);
					}
					else
					{
						secondaryVariations.Add(kVPair);
					}
				}
				// Secondary entries are written after primary ones, so where two slots overlap the
				// later write stays.
				primaryVariations.AddRange(secondaryVariations);
				foreach(KeyValuePair<HatVariation, VariationPropertyItem> kVPair in primaryVariations)
				{

					int start = 0;
					int lenght = 0;
					if (!HasVariationCodeForOrderNumber(kVPair.Key, schema, ref start, ref lenght) || kVPair.Value == null)
						continue;
					string subValueNotEscaped = kVPair.Key.Variation.GetCode(kVPair.Value);

					SubstituteSchemaValue(currentOrdernumber, start, lenght, subValueNotEscaped);
				}

				string result = currentOrdernumber.ToString();
				result = RemoveUnnecessaryCharsInOrderNumber(result, schema);
				// Different combinations can give the same number once the cleanup has run, so
				// only new strings are added.
				if (!orderNumbers.Contains(result))
				{
					orderNumbers.Add(result);
				}
			}

		}

		/// <summary>
		/// Moves the counter at index forward one step. When it runs out it is reset to its value
		/// count, the variation's index goes back to 0, and the carry moves on to the next
		/// variation. Returns true when the carry runs past the last counter.
		/// </summary>
		private bool IncrementIndexHelperMethod (List<int> countOfPropetiItems, int index, Dictionary<HatVariation, VariationPropertyItem>.Enumerator varEnumerator, Dictionary<HatVariation, int> varToPropertyItemsIndex)
		{
			--countOfPropetiItems[index]; 
			if (countOfPropetiItems[index] == 0)
			{
				countOfPropetiItems[index] = varEnumerator.Current.Key.Variation.Values.Count;
				varToPropertyItemsIndex[varEnumerator.Current.Key] = 0;
				if (index + 1 <= countOfPropetiItems.Count - 1)
				{
					varEnumerator.MoveNext();
					return IncrementIndexHelperMethod(countOfPropetiItems, index + 1, varEnumerator, varToPropertyItemsIndex);
				}
				else
					return true;
			}
			else
				varToPropertyItemsIndex[varEnumerator.Current.Key] += 1;
			return false;
		}


		/// <summary>
		/// Fills every position where the schema holds substitutionChar, starting at its first
		/// occurrence. The value index also moves on other positions, so value characters keep
		/// their offset: schema "AAA-AA" with "12345" gives "123-5 ".
		/// </summary>
		private static void SubstituteSchemaValue(char substitutionChar, StringBuilder orderNumber, string value, string schemaOriginal)
		{
			// A schema without the letter leaves the number unchanged.
			int start = schemaOriginal.IndexOf(substitutionChar);
			if (start != -1) //schema contains substitutionChar
			{
				int valueIndex = 0; 
				int schemaLenght = orderNumber.Length;
				int valueLenght = value.Length;
				// The loop runs to the builder's length and reads the schema at the same index, so
				// both must be at least that long.
				for (int i = start; i < schemaLenght; i++)
				{
					if (schemaOriginal[i] == substitutionChar)//do value substitution
					{
						orderNumber[i] = valueIndex < valueLenght ? value[valueIndex] : ' ';// value.Length should be equal to schemaWithValue.Length
						valueIndex++;
					}
					else
					{
						// Positions before the first occurrence are not reached, because the loop
						// starts there.
						if (valueIndex != 0)
						{
							valueIndex++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes value into a 1-based slot. A zero start or length, an empty value, a value longer
		/// than the slot or a number too short for the slot changes nothing. A shorter value writes
		/// only its own length, so "AB" in a 3-wide slot at 5 changes indexes 4 and 5.
		/// </summary>
		private static void SubstituteSchemaValue(StringBuilder orderNumber ,int start, int lenght, string value)
		{
			if (start == 0 || lenght == 0 || value == "")  
				return;

			int valueLenght = value.Length;
			int orderNumberLenght = orderNumber.Length;
			// A value that does not fit is dropped rather than cut down.
			if (valueLenght > lenght)
				return;
			if (orderNumberLenght < start + lenght - 1)
				return;
			// Only the value's own characters are written, so the rest of the slot keeps its
			// placeholder for the cleanup step.
			if (valueLenght < lenght)
				lenght = valueLenght;

			//ordernumber can not be shorter then schema, but can be longer
			int zOff = start - 1;
			for (int z = 0; z < lenght; z++)
			{
				if (z + zOff >= orderNumberLenght)
					break;
				if (z + zOff < 0)
					continue;
				orderNumber[z + zOff] = value[z]; // value.Length should be equal to schemaWithValue.Length
			}
		}

		/// <summary>
		/// Applies SubstituteSchemaByHatVariation to every variation of one object.
		/// </summary>
		private void SubstituteSchemaByVarObject(VarObject varObj, string schema, StringBuilder orderNumber, bool useDefaultValue)
		{
			foreach(HatVariation hatVariation in varObj.Variations)
			{
				 SubstituteSchemaByHatVariation(hatVariation, schema, orderNumber, useDefaultValue);
			}
		}

		/// <summary>
		/// Writes one variation's code into its 1-based slot. It does nothing when the variation's
		/// own schema differs from the object's schema there, or when the slot no longer holds the
		/// placeholder. Because of that second check, the first variation to write a slot keeps it.
		/// </summary>
		private void SubstituteSchemaByHatVariation(HatVariation hatVariation, string schema, StringBuilder orderNumber, bool useDefaultValue)
		{
			int start = (int)hatVariation.Position;
			int lenght = (int)hatVariation.AnzZeichen;

			string schemaWithValue = hatVariation.NummernSchema.Schema;

			if (start == 0 || lenght == 0 || schemaWithValue == "")  
				return;

			// Both schemas must reach the end of the slot before Substring can be called on them.
			if (schema.Length < start + lenght - 1)
				return;
			if(schemaWithValue.Length < start + lenght - 1)
				return;

			if (schemaWithValue.Substring(start - 1, lenght) != schema.Substring(start - 1, lenght))
				return;

			// Reads the slot as it is now, to see whether an earlier write already filled it.
			string outOrderNumber = "";
			for(int i = start - 1; i < start + lenght - 1; i++)
                       {
				outOrderNumber += orderNumber[i];
			}
			if (outOrderNumber != schema.Substring(start -1, lenght))
				return;

			VariationProperty  variation = hatVariation.Variation;
			VariationPropertyItem variationItem = (VariationPropertyItem) SelectedProperties[variation];
			// Defaults are used only in the second pass, so a real selection always gets the first
			// chance at the slot.
			if(useDefaultValue && variationItem == null)
				variationItem = variation.Values.Default;

			if(variationItem != null)
			{
				string code = variation.GetCode(variationItem);
				// Geometry transformation items write their size instead of a code. The custom
				// size is used if set, otherwise the standard value, right-aligned over the
				// placeholder, and the placeholder character then becomes '0'. A slot "LLLL" with
				// 800 gives "L800" and then "0800".
				GeometryTransformationVariationItem geoTransf = variationItem.GetGeometryTransformationVariationItem();
				if (geoTransf != null)
				{
					string standardValue = geoTransf.Standardwert.ToString();
					uint? customValue = GetGeometryTransformationCustomWert(geoTransf.VariationProperty?.GetGeometryTransformationVariation());
					if (customValue != null)
					{
						standardValue = customValue.ToString();
					}
					// The first placeholder character is remembered, so every position the size
					// did not cover can be turned into '0'.
					char firstChar = outOrderNumber[0];
					StringBuilder sbGeo = new StringBuilder(outOrderNumber);
					int diffSbAndGeoVar = sbGeo.Length - standardValue.Length;
					if (diffSbAndGeoVar >= 0)
					{
						for (int i = standardValue.Length - 1; i >= 0; i--)
						{
							sbGeo[i + diffSbAndGeoVar] = standardValue[i];
						}
					}
					standardValue = sbGeo.ToString();
					// A size longer than the slot is not written into sbGeo, so the slot keeps
					// only zeros.
					standardValue = standardValue.Replace(firstChar, '0');
					code = standardValue;
				}
				SubstituteSchemaValue(orderNumber, start, lenght, code);
			}
		}

		/// <summary>
		/// Same checks as SubstituteSchemaByHatVariation, without the placeholder check. On success
		/// it returns the 1-based start and width through the ref arguments and leaves them
		/// unchanged otherwise.
		/// </summary>
		private bool HasVariationCodeForOrderNumber(HatVariation hatVariation, string schema, ref int outStart, ref int outLenght)
		{
			int start = (int)hatVariation.Position;
			int lenght = (int)hatVariation.AnzZeichen;

			string schemaWithValue = hatVariation.NummernSchema.Schema;

			if (start == 0 || lenght == 0 || schemaWithValue == "")
				return false;

			if (schema.Length < start + lenght - 1)
				return false;
			if (schemaWithValue.Length < start + lenght - 1)
				return false;

			string outSchemaWithValue = schemaWithValue.Substring(start - 1, lenght);
			string outSchema = schema.Substring(start - 1, lenght);
			if (outSchemaWithValue != outSchema)
				return false;

			outStart = start;
			outLenght = lenght;
			return true;
		}
		#endregion

		/// <summary>
		/// PriceCachedValue, when set, wins. Otherwise the database is asked on each call, by order
		/// number when there is one and by object ID when it is empty. Without a database the price
		/// is 0.
		/// </summary>
		public double GetRecommendedPrice()
		{
			if(PriceCachedValue != null)
			{
				return (double) PriceCachedValue;
			}
			if(DB == null)
				return 0;

			if(!string.IsNullOrEmpty(OrderNumber))
				m_priceUVPCachedValue = DB.GetPriceByOrdernumber(OrderNumber);
			else
				m_priceUVPCachedValue = DB.GetPriceByOrdernumber(ID);

			return m_priceUVPCachedValue;
		}

		/// <summary>
		/// Prefers the cached file path, which needs no loaded object. Otherwise it loads the scene
		/// object and returns its thumbnail name, or an empty string when loading fails.
		/// </summary>
		public string GetThumbnailFileName()
		{
			string value = GetCechedThumbnailFileName();
			if(!string.IsNullOrEmpty(value))
				return value;

			if(!IsSceneObjectLoaded)
				LoadSceneObject();
			if(SceneObject == null)
				return string.Empty;

			return SceneObject.ThumbnailFileName;
		}

		/// <summary>
		/// A loaded object counts as having a thumbnail without checking any file.
		/// </summary>
		public bool HasCachedThumbnailFileName()
		{
			if(IsSceneObjectLoaded)
				return true;

			if(!string.IsNullOrEmpty(GetCechedThumbnailFileName()))
				return true;

			return false;
		}

		/// <summary>
		/// Gives a path only when the saved and current database model versions are both set and
		/// equal and a geo object ID was saved. The path is RootDir/ShortName/mm/&lt;id&gt;, ending
		/// in ".png" when that file exists and in ".jpg" otherwise, without checking that the
		/// ".jpg" exists.
		/// </summary>
		public string GetCechedThumbnailFileName()
		{
			if(m_saveData.m_dbModelVersion==null || DB == null || DB.DBModellVersion == null || m_saveData.m_dbModelVersion != DB.DBModellVersion || !m_saveData.m_geoObjectID.HasValue)
				return null;
            // The geo object ID is a nullable uint, and ToString gives its number because HasValue
            // was checked above.
            string fileName = System.IO.Path.Combine(DB.DbManager.RootDir, System.IO.Path.Combine(DB.ShortName, System.IO.Path.Combine("mm", m_saveData.m_geoObjectID.ToString())));
			if(System.IO.File.Exists(fileName + ".png"))
				fileName += ".png";
			else
				fileName += ".jpg";
			return fileName;
		}

		/// <summary>
		/// returns the ObjectTypeID (mm artikel id) / is implemented for a own render program
		/// </summary>
		/// <returns>the object mm artikel id</returns>
		public uint? GetObjectTypeID()
		{
			// A loaded object refreshes the cached type from its geo object. An unloaded one
			// returns the cached or deserialized value, which may be null.
			if(IsSceneObjectLoaded && this.SceneObject.GeoObject != null)
				CachedObjectTypeID = this.SceneObject.GeoObject.Type;
			return CachedObjectTypeID;
		}

		/// <summary>
		/// returns the Blender Sani Object Typ ID / is implemented for a own render program
		/// </summary>
		/// <returns>the object mm artikel id</returns>
		public uint? GetOverridedSaniObjectTypeID()
		{
			// A loaded object copies its current override into the cache first, so the cache
			// follows the scene object.
			if(IsSceneObjectLoaded)
				this.CachedOverridedSaniObjectTypeID = this.SceneObject.OverridedSaniObjectTypeID;
			return CachedOverridedSaniObjectTypeID;
		}

		/// <summary>
		/// Stores the value in the cache and, when loaded, in the scene object too, so both paths
		/// of the getter agree.
		/// </summary>
		public void SetOverridedSaniObjectTypeID(uint saniObjectTypeID)
		{
			this.CachedOverridedSaniObjectTypeID = saniObjectTypeID;
			if (SceneObject != null)
				SceneObject.OverridedSaniObjectTypeID = saniObjectTypeID;
		}

		/// <summary>
		/// Replaces the temporary list with the cached parts. The same part objects are shared, not
		/// copied.
		/// </summary>
		public void FillTemporaryTransformableParts()
		{
			TemporaryTransformableParts.Clear();
			TemporaryTransformableParts.AddRange(CachedTransformableParts);
		}
		#endregion

		/// <summary>
		/// Not serialized and filled only by FillTemporaryTransformableParts. ClearCachedGeometry
		/// empties it.
		/// </summary>
		public List<TransformableObject3DPart> TemporaryTransformableParts
		{
			get { return m_temporaryTransformableParts; }
		}

		/// <summary>
		/// Filled by Build(true) and emptied at the start of every Build. It is serialized and
		/// deep-cloned.
		/// </summary>
		public List<TransformableObject3DPart> CachedTransformableParts
		{
			get { return m_cachedTransformableParts; }
		}

		/// <summary>
		/// Replaced by Build when the additional info database is present, otherwise kept as
		/// restored or cloned.
		/// </summary>
		public PunktCollection CachedConnectionPoints
		{
			get { return m_cachedConnectionPoints; }
		}

		public bool AllowAddConnectedPart
		{
			get; set;
		}

		/// <summary>
		/// Not serialized, so it starts empty on every instance.
		/// </summary>
		public List<ConnectedPartData> ConnectedParts
		{
			get { return m_connectedParts; }
		}

		public static bool IntegrationMode
		{
			get; set;
		}


		/// <summary>
		/// Collects the variations of the scene object, then the series, then each Baugruppe
		/// object, with no duplicate check. It needs a loaded scene object.
		/// </summary>
		public List<HatVariation> GetAllHatVariations()
		{
			List<HatVariation> list = new List<HatVariation>();
			foreach(HatVariation hV in this.SceneObject.Variations)
			{
				list.Add(hV);
			}
			if (this.SelectedPG != null)
			{
				foreach (HatVariation hV in this.SelectedPG.Variations)
				{
					list.Add(hV);
				}
			}
			if(this.BaugruppeVarObjects!=null)
				foreach (VarObject varObject in this.BaugruppeVarObjects)
				{
					foreach (HatVariation hV in varObject.Variations)
					{
						list.Add(hV);
					}
				}
			return list;
		}
	}
}
