using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.IDM;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
	/// <summary>
	/// Wraps one IDMObject as an ISanitary product; every property reads through to that object, so
	/// the wrapped instance must never be null.
	/// </summary>
	[Serializable]
	public class IDMObjectData : ISanitary,ICloneable, ISerializable
	{
		private global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject m_IDMObject = null;

		public IDMObjectData(global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
		{
			if (idmObject == null)
			{
				// The constructor refuses null because no member checks m_IDMObject before
				// dereferencing it.
				throw new ArgumentNullException("idmObject == null");
			}

			m_IDMObject = idmObject;
		}


		/// <summary>
		/// Gets the database that the object belongs to.
		/// </summary>
		public SanitaryDatabaseTypes DatabaseType => SanitaryDatabaseTypes.IDM;

		public global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject IDMObject => m_IDMObject;

		/// <summary>
		/// Gets the local ID of this product inside the brand database.
		/// </summary>
		public string ObjectID
		{
			get
			{
				// ID is already a string, so ObjectID and GlobalUniqueObjectID return the same
				// value; the null-conditional only keeps a null ID from throwing here.
				return IDMObject.ID?.ToString();
			}
		}

		/// <summary>
		/// Gets the unique string
		/// </summary>
		public string GlobalUniqueObjectID
		{
			get
			{
				return IDMObject.ID;
			}
		}

		/// <summary>
		/// Gets the brand ID
		/// </summary>
		public string BrandID
		{
			get
			{
				// BrandID, BrandName, SeriesName, Series, ProductType and GetLogoFileName walk
				// ProductGroup.Series.DatabaseInfo, so each link must be set or these members
				// throw.
				return IDMObject.ProductGroup.Series.DatabaseInfo.ID;
			}
		}

		/// <summary>
		/// Gets the brand name
		/// </summary>
		public string BrandName
		{
			get
			{
				return IDMObject.ProductGroup.Series.DatabaseInfo.Name;
			}
		}

		/// <summary>
		/// Gets the series name
		/// </summary>
		public string SeriesName
		{
			get
			{
				// An empty or null series name yields "" rather than null, so callers can
				// concatenate or compare without a null check.
				if (string.IsNullOrEmpty(IDMObject.ProductGroup.Series.Name) == true)
				{
					return "";
				}

				// ToTitleCase leaves words already written in capitals unchanged, so "BASIC line"
				// becomes "BASIC Line".
				return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(IDMObject.ProductGroup.Series.Name);
			}
		}

		/// <summary>
		/// Returns if the external manager is initalized.
		/// </summary>
		public bool IsInitialized()
		{
			// Both the builder and a manager for this brand must exist; a registered builder alone
			// does not count as initialized.
			return	ExternalManagers.IDMDbBuilder != null && 
					ExternalManagers.IDMDbBuilder.GetIDMDatabaseManager(BrandID) != null;
		}


		/// <summary>
		/// Gets the order number
		/// </summary>
		public string OrderNumber
		{
			get
			{
				return IDMObject.OrderNumber;
			}
		}

		/// <summary>
		/// Gets the description
		/// </summary>
		public string Description
		{
			get
			{
				// HTML line breaks from the catalogue become newlines for plain-text display.
				return IDMObject.Description?.Replace("<br>", "\n");
			}
		}

		/// <summary>
		/// Gets the description extended
		/// </summary>
		public string DescriptionExtended
		{
			get
			{
				var orderNumber = IDMObject.OrderNumber;
				// Here each break becomes "; " plus a newline, so the bracketed text still
				// separates its parts when the newline is dropped.
				var description = IDMObject.Description?.Replace("<br>", "; \n");


				// The description is appended only when it adds something: "AB-12" with
				// description "ab-12" stays "AB-12", while description "Sink" gives "AB-12
				// [Sink]". A null OrderNumber with a non-empty description throws here.
				if (string.IsNullOrEmpty(description) == false &&
					orderNumber.ToUpper(CultureInfo.InvariantCulture) !=
					description.ToUpper(CultureInfo.InvariantCulture))
				{
					orderNumber += " [" + description + "]";
				}

				return orderNumber;
			}
		}

		public string Name
		{
			get
			{
				return IDMObject.Name;
			}
		}

		/// <summary>
		/// Gets the thumbnail file name
		/// </summary>
		public string ThumbnailFileName
		{
			get
			{
				return IDMObject.ThumbnailFileName;
			}
		}

		/// <summary>
		/// Gets if this product data has a cached thumbnail file name.
		/// </summary>
		public bool HasCachedThumbnailFileName()
		{
			return true;
		}



		/// <summary>
		/// Gets the price
		/// </summary>
		public decimal Price
		{
			get
			{
				// Reads the builder without a null check, so Price throws if the builder is not
				// registered; the result is cast to decimal.
				return	(decimal)global::Priteza.Datamodel.ExternalManagment.ExternalManagers.IDMDbBuilder.CalcutarePrice(IDMObject);
			}
		}

		/// <summary>
		/// Gets the EAN code
		/// </summary>
		public string EANCode
		{
			get
			{
				return IDMObject.EAN_NUMBER;
			}
		}


		/// <summary>
		/// Gets the width
		/// </summary>
		public double Width
		{
			get
			{
				return IDMObject.Width;
			}
		}


		/// <summary>
		/// Gets if the object has the specified width variation +-1mm .
		/// </summary>
		public bool ContainsWidth(double width)
		{
			// With no width range, the carcase width must match exactly; with a range, the range
			// decides membership.
			var rangex = IDMObject.GetCarcaseWidthRange();

			if (rangex == null)
			{
				return IDMObject.GetCarcaseWidth() == width;
			}
			else
			{
				return rangex.ContainsValue(width);
			}
		}

		/// <summary>
		/// Gets the height
		/// </summary>
		public double Height
		{
			get
			{
				return IDMObject.Height;
			}
		}

		/// <summary>
		/// Gets if the object has the specified height variation +-1mm .
		/// </summary>
		public bool ContainsHeight(double height)
		{
			var rangey = IDMObject.GetCarcaseHeightRange();

			if (rangey == null)
			{
				return IDMObject.GetCarcaseHeight() == height;
			}
			else
			{
				return rangey.ContainsValue(height);
			}
		}


		/// <summary>
		/// Gets the thickness
		/// </summary>
		public double Thickness
		{
			get
			{
				return IDMObject.Thickness;
			}
		}


		/// <summary>
		/// Gets if the object has the specified thickness variation +-1mm .
		/// </summary>
		public bool ContainsThickness(double thickness)
		{
			var rangez = IDMObject.GetCarcaseThicknessRange();

			if (rangez == null)
			{
				return IDMObject.GetCarcaseThickness() == thickness;
			}
			else
			{
				return rangez.ContainsValue(thickness);
			}
		}

		/// <summary>
		/// Gets if the sanitary product size is incorrect. (width = 0, height =, )
		/// </summary>
		public bool WrongSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the default vertical mounting height.
		/// </summary>
		public double GetDefaultMountingHeight(double height)
		{
			return IDMObject.GetMountingHeight();
		}

		/// <summary>
		/// Gets the default wall distance.(Nische)
		/// </summary>
		public double GetDefaultWallDistance()
		{
			double dwallDistance= 0;

			// Both branches return 0, so the base cabinet check does not change the result.
			if (IDMObject.BaseType == global::Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.BaseCabinet)
			{
				return dwallDistance;
			}

			return 0;
		}


		/// <summary>
		/// Gets the default laying height.(Verlegungs höhe, Einbau Höhe)
		/// </summary>
		public double GetLayingHeight()
		{
			return 0;
		}


		/// <summary>
		/// Gets if the sanitary products are the same, based only on the objectID property. 
		/// The remaining properties are not compared.
		/// </summary>
		public bool EqualsObjectID(ISanitary idmObject)
		{
			var idmObjectData = idmObject as IDMObjectData;
			if (idmObjectData == null)
			{
				return false;
			}
			
			// Only the IDs are compared; two objects with different selected variations still
			// count as equal here.
			if (idmObjectData.IDMObject.ID == IDMObject.ID)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets if the sanitary product has the same variation properties.
		/// </summary>
		public bool EqualsSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
		{

			var idm_variationProperties = variationProperties as IDMVariationProperties;
			if (idm_variationProperties == null)
			{
				return false;
			}

			// The counts must match first; otherwise a subset of the other dictionary's keys could
			// pass the loop below.
			if (IDMObject.SelectedVariationIDs.Count != idm_variationProperties.SelectedVariationIDs.Count)
			{
				return false;
			}

			foreach (var keyPair in idm_variationProperties.SelectedVariationIDs)
			{
				// A key this object lacks means the sets differ, even when the counts are equal.
				if (IDMObject.SelectedVariationIDs.ContainsKey(keyPair.Key) == false ||
					IDMObject.SelectedVariationIDs[keyPair.Key] != keyPair.Value)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clones the selected variation properties.
		/// </summary>
		public ISanitaryVariationProperties CloneSelectedVariationProperties()
		{
			var idmProperties = new IDMVariationProperties(IDMObject);

			return idmProperties;
		}

		/// <summary>
		/// Sets the selected variation.
		/// </summary>
		public void SetSelectedVariationProperties(ISanitaryVariationProperties variationProperties)
		{
			var idmProperties = variationProperties as IDMVariationProperties;
			// Null and any non-IDM implementation are both rejected before anything is cleared, so
			// a wrong argument leaves the current selection untouched.
			if ((variationProperties is IDMVariationProperties) == false)
			{
				throw new NullReferenceException("IDMSelectedProperties == null");
			}

			IDMObject.SelectedVariationIDs.Clear();
			// The geometry cache is cleared as soon as the selection changes, so geometry cached
			// for the old variations is not reused.
			ClearCachedGeometry();

			foreach (var keyPair in idmProperties.SelectedVariationIDs)
			{
				IDMObject.SelectedVariationIDs.Add(keyPair.Key, keyPair.Value);
			}
		}


		/// <summary>
		/// Gets the selected variation Ids.
		/// </summary>
		public string GetSelectedVariationIDs()
		{
			var variationIds = String.Empty;
			foreach(var sel in IDMObject.SelectedVariationIDs)
			{
				if (String.IsNullOrEmpty(variationIds) == true)
				{
					// Format is "key@value" pairs joined by ';', for example "A@1;B@2";
					// SetSelectedVariationByIDs reads this same format back.
					variationIds = sel.Key + "@" + sel.Value;
				}
				else
				{
					variationIds = variationIds + ";" + sel.Key + "@" + sel.Value;
				}
			}

			return variationIds;
		}


		/// <summary>
		/// Sets the selected variation item.
		/// </summary>
		public void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem)
		{
		}

		/// <summary>
		/// Sets the selected variation by ids.
		/// </summary>
		public void SetSelectedVariationByIDs(string variationIds)
		{
			// A null or empty string returns without clearing, so the existing selection stays.
			if (String.IsNullOrEmpty(variationIds) == true)
			{
				return;
			}

			var list = this.ParseVariationIds(variationIds);

			// The cached geometry is not cleared here, unlike in SetSelectedVariationProperties.
			IDMObject.SelectedVariationIDs.Clear();

			foreach (var item in list)
			{
				var name = item.Item1;
				var value = item.Item2;

				// Pairs with an empty key or value are skipped, and the first occurrence of a
				// duplicate key wins.
				if (String.IsNullOrEmpty(name) == true  ||
					String.IsNullOrEmpty(value) == true)
				{
					continue;
				}

				if (IDMObject.SelectedVariationIDs.ContainsKey(name) == true)
				{
					continue;
				}

				IDMObject.SelectedVariationIDs.Add(name, value);
			}
		}

		/// <summary>
		/// Parses the variation ids.
		/// </summary>
		private List<Tuple<string,string>> ParseVariationIds(string variationIds)
		{
			var list = new List<Tuple<string, string>>();

			if (String.IsNullOrEmpty(variationIds) == true)
			{
				return list;
			}

			var pairs = variationIds.Split(';');
			foreach (var sel in pairs)
			{
				var tab = sel.Split('@');
				// A segment without '@' has no tab[1] and throws IndexOutOfRangeException; any
				// text after a second '@' is dropped.
				var item = new Tuple<string, string>(tab[0],tab[1]);

				list.Add(item);
			}


			return list;
		}

		/// <summary>
		/// Gets the selected variation item.
		/// </summary>
		public ISanitaryVariationItem GetSelectedVariationItem(ISanitaryVariationGroup variationGroup)
		{
			return null;
		}

		/// <summary>
		///  Removes the selected variation item.
		/// </summary>
		public void RemoveSelectedVariationItem(ISanitaryVariationGroup variationGroup)
		{
		}

		/// <summary>
		/// Calculates all cached variations.
		/// </summary>
		public void CalculateVariations()
		{
			ClearCachedGeometry();
		}

		/// <summary>
		/// Tries to apply variations (based on DrainCenter selected variation) to sanitary product with specified order number.
		/// </summary>
		public bool TryApplyVariationsByOrderNamber(string orderNumber)
		{
			return false;
		}


		/// <summary>
		/// We don't need to lock IDMObjects!
		/// </summary>
		public void Lock()
		{
		}

		/// <summary>
		/// We don't need to lock IDMObjects!
		/// </summary>
		public void Unlock()
		{
		}

		/// <summary>
		/// Loads all required data.
		/// Returns true if the loading was successful otherwise retuens false.
		/// </summary>
		public bool LoadRequiredData()
		{
			// Loading only checks that a database manager exists for the brand; nothing else is
			// loaded.
			if (ExternalManagers.IDMDbBuilder?.GetIDMDatabaseManager(BrandID) == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets if the object existsin the database.
		/// </summary>
		public bool ExistInDatabase()
		{
			if (ExternalManagers.IDMDbBuilder?.GetIDMDatabaseManager(BrandID) == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets the state if the all required data should be loaded (if it's not already loaded) when the objects property is called.
		/// When Object3D property is called the object is automatically loaded if this property is set to true.
		/// </summary>
		public bool AutoLoadData
		{
			set
			{
			}
		}



		/// <summary>
		/// Gets the sockets collection. It's advised to cache this parameter.
		/// </summary>
		public SocketCollection Sockets
		{
			get
			{
				var ret = new SocketCollection();

				// Only sink objects carry sockets; every other type gets an empty collection. Each
				// call builds fresh clones, so changes to the result never reach the IDMObject.
				if (IDMObject is IDMSinkObject)
				{
					var idm = IDMObject as IDMSinkObject;

					if (idm.Sockets != null)
					{
						foreach (var sock in idm.Sockets)
						{
							ret.Add(sock.Clone());
						}
					}
				}

				return ret;
			}
		}


		/// <summary>
		/// Gets the pin. It's advised to cache this parameter.
		/// </summary>
		public Pin Pin
		{
			get
			{
				// Only armature objects have a pin; the clone keeps callers from changing the
				// stored pin.
				var idm = IDMObject as IDMArmatureObject;

				if (idm != null)
				{
					return idm.Pin?.Clone();
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the list of sanitary connectionpoints
		/// </summary>
		public List<SanitaryConnectionPoint> SanitaryConnectionPoints
		{
			get
			{
				return new List<SanitaryConnectionPoint>();
			}
		}

		/// <summary>
		/// Gets the object type.
		/// </summary>
		public SanitaryObjectType GetObjectType()
		{
			return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.SanitaryObjectTypeManager.GetObjectType(this);
		}

		/// <summary>
		/// Gets the object type ID.
		/// </summary>
		public uint GetObjectTypeID()
		{
			return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.SanitaryObjectTypeManager.GetObjectType(this).ObjectTypeID;
		}



		/// <summary>
		/// Builds geometry.
		/// </summary>
		public Object3D Build()
		{
			// Builds the geometry first, then fills the temporary transformable parts, which
			// TransformableParts returns afterwards.
			var geometry = IDMObject.BuildGeometry(false);

			IDMObject.FillTemporaryTransformableParts();

			return geometry;
		}


		/// <summary>
		/// Builds the pin sockets
		/// </summary>
		public void BuildPinSockets()
		{
		}

		/// <summary>
		/// Gets the list the transformableParts
		/// </summary>
		public List<TransformableObject3DPart> TransformableParts
		{
			get
			{
				return IDMObject.TemporaryTransformableParts;
			}
		}



		public bool BrandAllowsResizing()
		{
			// Worktops can always be resized; other objects only when at least one axis is enabled
			// for resizing.
			if (IDMObject is IDMWorktopObject)
			{
				return true;
			}

			if (IDMObject.EnabledResizeWidth())
			{
				return true;
			}
			if (IDMObject.EnabledResizeThickness())
			{
				return true;
			}

			if (IDMObject.EnabledResizeHeight())
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Gets the drawing for the brand logo.
		/// </summary>
		public string GetLogoFileName()
		{
			return ExternalManagers.IDMDbBuilder.GetBrandLogoFileName(IDMObject.ProductGroup.Series.DatabaseInfo);
		}



		/// <summary>
		/// Gets all objects in the product series.
		/// </summary>
		public List<ISanitary> GetObjectsFromSeries()
		{
			return new List<ISanitary>();
		}

		/// <summary>
		/// Resets variations.
		/// </summary>
		public void ResetVariations()
		{
		}

		/// <summary>
		/// Gets the object subcategory type.
		/// </summary>
		public SanitarySubCategoryTypes GetObjectSubcategory()
		{
			return global::Priteza.Datamodel.ExternalManagment.ExternalManagers.SanitaryObjectTypeManager.GetObjectSubcategory(this);
		}


		/// <summary>
		/// Gets the product series.
		/// </summary>
		public ISanitarySeries Series
		{
			get
			{
				// A series here is keyed by the object's base type inside its brand database, not
				// by the catalogue series.
				return new IDMSanitaryTypeKeySeries((uint)IDMObject.BaseType, IDMObject.ProductGroup.Series.DatabaseInfo);
			}
		}




		/// <summary>
		/// Gets all order numbers.
		/// </summary>
		public List<string> GetAllOrderNumbers()
		{
			return new List<string>() { IDMObject.OrderNumber };
		}

		/// <summary>
		/// Gets if the object has more order numbers.
		/// </summary>
		public bool HasMoreOrderNumbers()
		{
			return false;
		}

		/// <summary>
		/// Gets if the product is available for public sale.
		/// </summary>
		public bool AllowPublish()
		{
			return true;
		}


		/// <summary>
		/// Gets the price unit.
		/// </summary>
		public global::Priteza.Datamodel.Details.PriceUnit PriceUnit
		{
			get
			{
				return new global::Priteza.Datamodel.Details.PriceUnit();
			}
		}


		/// <summary>
		/// Gets the quantity available in the stock.
		/// Can return null if support isn't available.
		/// </summary>
		public double? QuantityAvailable
		{
			get
			{
				return 0;
			}
		}

		public override string ToString()
		{
			return this.DescriptionExtended;
		}


		/// <summary>
		/// Gets cached sataticGeometry.
		/// </summary>
		public Object3D GetCachedSataticGeometry()
		{
			return IDMObject.CachedGeometry;
		}

		/// <summary>
		/// Gets cached transformableParts.
		/// </summary>
		public List<TransformableObject3DPart> GetCachedTransformableParts()
		{
			return IDMObject.CachedTransformableParts;
		}


		/// <summary>
		/// Clears the cached geometry.
		/// </summary>
		public void ClearCachedGeometry()
		{
			// The cache is left as it is when no database manager is available for the brand.
			if (ExistInDatabase() == false)
			{
				return;
			}

			IDMObject.ClearGeometryCache();
		}


		public object Clone()
		{
			// Clones the IDMObject too, so variation changes on the copy do not affect this
			// instance.
			return new IDMObjectData(IDMObject.Clone());
		}


		public void LoadConnections()
		{
		}

		/// <summary>
		/// Gets the part production date.
		/// </summary>
		public DateTime Updated
		{
			get
			{
				return IDMObject.VALID_FROM;
			}
		}


		public ISanitaryProductType ProductType
		{
			get
			{
				return new IDMProductType((uint)IDMObject.BaseType, IDMObject.ProductGroup.Series.DatabaseInfo);
			}
		}





		/// <summary>
		/// Gets the IDM_TypeClass ID.
		/// </summary>

		public uint IDM_TypeClassID
		{
			get
			{
				return (uint)IDMObject.TypeKeyClass;
			}
		}


		/// <summary>
		/// Gets the IDM FrontAppearance ID.
		/// </summary>

		public uint IDM_FrontAppearanceID
		{
			get
			{
				return (uint)IDMObject.FrontAppearanceType;
			}
		}


		public int GetVariationsCount()
		{
			return IDMObject.SelectedVariationIDs.Count;
		}



		public bool HasSizeVariations()
		{
			return false;
		}


		public DrametroObjectData GetDrametroObjectData()
		{
			return null;
		}

		public SaniObjectData GetSaniObjectData()
		{
			return null;
		}

		/// <summary>
		/// Gets the IDM data.
		/// </summary>
		public IDMObjectData GetIDMObjectData()
		{
			return this;
		}

		/// <summary>
		/// Deserializing constructor.
		/// </summary>
		protected IDMObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the wrapped IDMObject is serialized; everything else is read through from it.
			m_IDMObject = (global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject)info.GetValue("m_IDMObject", typeof(global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject));
		}

		/// <summary>
		/// Serializing function.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_IDMObject", m_IDMObject);
		}

		/// <summary>
		/// Tejto metode musia rodicovske objekty zavolat, ak niektory serializovany clen triedy je naozaj serializovany v tomto case, a nie lazy
		/// </summary>
		public void DeserializationRequired(StreamingContext context)
		{
		}
	}
}
