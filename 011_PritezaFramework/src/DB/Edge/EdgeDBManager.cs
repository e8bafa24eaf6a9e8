/*
 * Gives the rest of the program one shared entry point for edge catalog data: brands, series,
 * shapes, materials, surface types, edge objects, corner pieces and prices. Nearly every public
 * method forwards its arguments to the IEdgeDBAdapter stored in the DBManager base.
 * InitializeAdapter stores that adapter, and the private adapter property reads it back, so
 * InitializeAdapter has to run before any lookup, insert or update. The price, order-number and
 * EAN methods first fetch the lengths an edge object is sold in and check the requested length
 * against that list.
 */
using System;
using Priteza.Framework.Diagnostics;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using System.Collections;
using System.Collections.Generic;

namespace Priteza.Framework.DB.Edge
{
	/// <summary>
	/// Adds only edge-specific forwarding and length checks on top of DBManager, which holds the
	/// adapter itself.
	/// </summary>
	public class EdgeDBManager : DBManager
	{
		#region Singleton

		/// <summary>
		/// Built eagerly by the static initializer, so Instance is usable at once but has no edge
		/// adapter until InitializeAdapter is called.
		/// </summary>
		private static EdgeDBManager instance = new EdgeDBManager();

		/// <summary>
		/// Returns instance of EdgeDBManager
		/// </summary>
		public static EdgeDBManager Instance { get { return instance; } }

		#endregion

		#region Helpers

		/// <summary>
		/// Helper prop
		/// </summary>
		private IEdgeDBAdapter adapter
		{
			// Re-reads the base Adapter on every access and casts it; an adapter set on the base
			// that is not an IEdgeDBAdapter makes this cast throw InvalidCastException.
			get { return (IEdgeDBAdapter)Adapter; }
		}

		#endregion

		/// <summary>
		/// Initializes EdgeDBManager with specified IEdgeDBAdapter adapter
		/// </summary>
		/// <param name="adapter"></param>
		public void InitializeAdapter(IEdgeDBAdapter adapter)
		{
			// Every method of this class reaches the database only through the adapter passed
			// here.
			SetBaseAdapter(adapter);
		}

		/// <summary>
		/// Opens database connection
		/// </summary>
		public void OpenConnection()
		{
			// Nothing in this class opens or closes the connection on its own, so callers decide
			// when these two are called.
			this.adapter.OpenConnection();
		}

		/// <summary>
		/// Closes database connection
		/// </summary>
		public void CloseConnection()
		{
			this.adapter.CloseConnection();
		}

		#region Get abstractions

		/// <summary>
		/// Returns edge object with id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public EdgeObject GetEdgeObjectByID(uint id)
		{
			return adapter.GetEdgeObjectByID(id);
		}

		/// <summary>
		/// Returns edge object by given properties
		/// </summary>
		/// <param name="serie"></param>
		/// <param name="shape"></param>
		/// <param name="shape2"></param>
		/// <param name="materialVariation"></param>
		/// <param name="heigth"></param>
		/// <returns></returns>
		public EdgeObject GetEdgeObject(ESeries serie, EShape shape, EShape shape2, EdgeMaterialVariation materialVariation, double heigth)
		{
			return adapter.GetEdgeObject(serie, shape, shape2, materialVariation, heigth);
		}

		/// <summary>
		/// Returns edge object collection by given serie
		/// </summary>
		/// <param name="serie"></param>
		/// <returns></returns>
		public EdgeConfigurationCollection GetEdgeConfiguratinBySerie(ESeries serie)
		{
			return adapter.GetEdgeConfigurationsBySerie(serie);
		}

		/// <summary>
		/// Returns all brands
		/// </summary>
		/// <returns></returns>
		public EdgeBrandCollection GetAllBrands()
		{
			return adapter.GetBrands();
		}

		/// <summary>
		/// Returns all series by given brands
		/// </summary>
		/// <param name="brands"></param>
		/// <returns></returns>
		public EdgeSeriesCollection GetAllSeries(EdgeBrandCollection brands)
		{
			return adapter.GetSeries(brands);
		}

		/// <summary>
		/// Returns all available shapes
		/// </summary>
		/// <returns></returns>
		public EdgeShapeCollection GetAllShapes()
		{			
			return adapter.GetShapes();
		}
		/// <summary>
		/// Heights come back as an untyped ArrayList, exactly as the adapter builds it.
		/// </summary>
		public ArrayList GetHeigthsEdge(EdgeConfiguration edgeConfg)
		{
			return adapter.GetSizeEdges(edgeConfg);
		}
		/// <summary>
		/// Lengths for one combination of configuration, material variation and height.
		/// </summary>
		public ArrayList GetLengthsEdge(EdgeConfiguration configuration, EdgeMaterialVariation materialVariation, double heigth)
		{
			return adapter.GetLengthesEdge(configuration, materialVariation, heigth);
		}
		/// <summary>
		/// Derives both the configuration and the material variation from the same edge object and
		/// takes its EHeigth, so this is the three-argument overload fed from one object; the
		/// price, order-number and EAN methods below all rely on it.
		/// </summary>
		public ArrayList GetLengthsEdge(EdgeObject edgeObject)
		{
			EdgeConfiguration config = new EdgeConfiguration(edgeObject);
			EdgeMaterialVariation materialVariation = new EdgeMaterialVariation(edgeObject);
			return GetLengthsEdge(config, materialVariation, edgeObject.EHeigth);
		}
		/// <summary>
		/// ArrayList.Contains compares the boxed values with Equals, so the length must equal a
		/// listed value exactly. With lengths 2.0 and 3.0, asking for 2.5 or 2.0000001 throws
		/// ArgumentException before the adapter is asked for a price.
		/// </summary>
		public EdgePrice GetEdgeObjectPrice(EdgeObject edgeObject, double length)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject", "edgeObject can't be null");

			ArrayList lengths = GetLengthsEdge(edgeObject);

			if (!lengths.Contains(length))
				throw new ArgumentException("Given edge object is not available in given length");
			
			return adapter.GetPriceEdgeObject(edgeObject, length);
		}
		/// <summary>
		/// Checks only for null; which corner price comes back for the edge type is decided by the
		/// adapter.
		/// </summary>
		public EdgePrice GetCornerPrice(EdgeObject edgeObject, EdgeType edgeType)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject", "edgeObject can't be null");
			
			return adapter.GetCornerPrice(edgeObject, edgeType);
		}
		/// <summary>
		/// Same null check as GetCornerPrice, then the adapter picks the matching corner object.
		/// </summary>
		public EdgeObject GetCornerEdgeObject(EdgeObject edgeObject, EdgeType edgeType)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject", "edgeObject can't be null");
			
			return adapter.GetCornerEdgeObject(edgeObject, edgeType);
		}
		/// <summary>
		/// Unlike GetEdgeObjectPrice, an unlisted length is only passed to ErrorManager.Report.
		/// Execution then continues with that same length, and the OrderNumber of the adapter's
		/// price result is returned.
		/// </summary>
		public string GetEdgeObjectOrderNumber(EdgeObject edgeObject, double length)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject", "edgeObject can't be null");

			ArrayList lengths = GetLengthsEdge(edgeObject);

			if (!lengths.Contains(length))
				ErrorManager.Report("EdgeDBManager::GetEdgeObjectOrderNumber", new ArgumentException("Given edge object is not available in given length"));
			
			return adapter.GetPriceEdgeObject(edgeObject, length).OrderNumber;
		}
		/// <summary>
		/// A null edge yields an empty string rather than an exception. Otherwise the first listed
		/// length is used, or 0 when the list is null or empty; for lengths [2.5, 4.0] the order
		/// number is fetched at 2.5. Both calls go through Get.EdgeDBManager rather than through
		/// this instance.
		/// </summary>
		public string BuildEdgeObjectOrderNumber(EdgeObject edge)
		{
			if (edge == null)
				return string.Empty;

			ArrayList l = Get.EdgeDBManager.GetLengthsEdge(edge);

			double length = 0;

			if (l != null && l.Count > 0)
			{
				// The unboxing cast works only if the element is a boxed double; a boxed int or
				// decimal in the list would throw InvalidCastException.
				length = (double)l[0];
			}

			return Get.EdgeDBManager.GetEdgeObjectOrderNumber(edge, length);
		}
		/// <summary>
		/// Runs the same null and exact-length checks as GetEdgeObjectPrice. When both pass it
		/// returns string.Empty, and the adapter is not asked for any code.
		/// </summary>
		public string GetEdgeObjectEANCode(EdgeObject edgeObject, double length)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject", "edgeObject can't be null");

			ArrayList lengths = GetLengthsEdge(edgeObject);

			if (!lengths.Contains(length))
				throw new ArgumentException("Given edge object is not available in given length");

			return string.Empty;
		}
		/// <summary>
		/// The contents of the returned list are whatever the adapter puts there for this
		/// configuration, material and height.
		/// </summary>
		public ArrayList GetCornerTypeEdge(EdgeConfiguration config, EMaterial material, double height)
		{
			return adapter.GetCornerTypeForEdgeObject(config, material, height);
		}
		/// <summary>
		/// Both flags are set to false before the loop, so the values the caller passes in are
		/// ignored. A flag turns true only if the adapter's list for this object holds CornerInner
		/// or CornerOuter; other types and repeated entries change nothing. EMaterial.EBaseMaterial
		/// and Series are read first, so a null object or null material throws
		/// NullReferenceException.
		/// </summary>
		public void IsCornerAvailable(EdgeObject edgeObject, ref bool outerPresent, ref bool innerPresent)
		{
			EdgeConfiguration config = new EdgeConfiguration();
			config.BaseMaterialID = edgeObject.EMaterial.EBaseMaterial.EBaseMaterialID;
			config.SerieID = edgeObject.Series.SeriesID;
			outerPresent = false;
			innerPresent = false;
			// foreach casts each element to EdgeObjectType, so the adapter's list must hold values
			// of that enum.
			foreach (EdgeObjectType type in adapter.GetCornerTypeForEdgeObject(edgeObject))
			{
				switch (type)
				{
					case EdgeObjectType.CornerInner:
						innerPresent = true;
						break;
					case EdgeObjectType.CornerOuter:
						outerPresent = true;
						break;
				}
			}
		}
		/// <summary>
		/// The height narrows the variations the adapter returns, alongside the given surface types
		/// and base materials.
		/// </summary>
		public List<EdgeMaterialVariation> GetEdgeMaterialVariations(EdgeConfiguration edgeConfig, ESurfaceTypeCollection surfaceTypes, EBaseMaterialCollection baseMaterials, double heigth)
		{
			return adapter.GetEdgeMaterialVariations(edgeConfig, surfaceTypes, baseMaterials, heigth);
		}
		public ESurfaceTypeCollection GetAllSurfaceTypes()
		{
			return adapter.GetSurfaceTypes();
		}
		public EBaseMaterialCollection GetAllBaseMaterials()
		{
			return adapter.GetBaseMaterials();
		}

		#endregion Get abstractions

		#region Insert abstractions

		/// <summary>
		/// The insert methods pass their arguments through unchanged and check nothing here;
		/// callers can first ask the matching Exist method whether a record is already there.
		/// </summary>
		public void InsertBrand(string brandName)
		{
			this.adapter.InsertBrand(brandName);
		}
		public void InsertSerie(string serieName, uint brandID)
		{
			this.adapter.InsertSerie(serieName, brandID);
		}
		/// <summary>
		/// The nullable second shape, second material, light source, color and brightness go to the
		/// adapter as given, null included.
		/// </summary>
		public void InsertEdgeObject(uint eSeriesID, uint eShapeID, uint eMaterialID, double height, double width, double visibleHeight, double visibleWidth, int objectType, uint? shape2ID, uint? material2ID, int? _lightSourceTypeID, string lightColor, double? eBrightness)
		{
			this.adapter.InsertEdgeObject(eSeriesID, eShapeID, eMaterialID, height, width, visibleHeight, visibleWidth, objectType, shape2ID, material2ID, _lightSourceTypeID, lightColor, eBrightness);
		}
		/// <summary>
		/// Updates edge object
		/// </summary>
		/// <param name="edgeObjectId"></param>
		/// <param name="eSeriesID"></param>
		/// <param name="eShapeID"></param>
		/// <param name="eMaterialID"></param>
		/// <param name="height"></param>
		/// <param name="width"></param>
		/// <param name="visibleHeight"></param>
		/// <param name="visibleWidth"></param>
		/// <param name="objectType"></param>
		/// <param name="shape2ID"></param>
		/// <param name="material2ID"></param>
		/// <param name="_lightSourceTypeID"></param>
		/// <param name="lightColor"></param>
		/// <param name="eBrightness"></param>
		public void UpdateEdgeObject(uint edgeObjectId, uint eSeriesID, uint eShapeID, uint eMaterialID, double height, double width, double visibleHeight, double visibleWidth, int objectType, uint? shape2ID, uint? material2ID, int? _lightSourceTypeID, string lightColor, double? eBrightness)
		{
			this.adapter.UpdateEdgeObject(edgeObjectId, eSeriesID, eShapeID, eMaterialID, height, width, visibleHeight, visibleWidth, objectType, shape2ID, material2ID, _lightSourceTypeID, lightColor, eBrightness);
		}
		/// <summary>
		/// The price unit enum and currency name are forwarded as they are; no conversion happens
		/// here.
		/// </summary>
		public void InsertPrice(uint edgeObjectID, double eLength, string orderNumber, int packing, double price, Datamodel.Details.PriceUnits priceUnitID, string currencyName)
		{
			this.adapter.InsertPrice(edgeObjectID, eLength, orderNumber, packing, price, priceUnitID, currencyName);
		}
		public void UpdatePrice(uint priceID, uint edgeObjectID, double eLength, string orderNumber, int packing, double price, Datamodel.Details.PriceUnits priceUnitID, string currencyName)
		{
			this.adapter.UpdatePrice(priceID, edgeObjectID, eLength, orderNumber, packing, price, priceUnitID, currencyName);
		}

		public void InsertShape(string data, string description, string imageFileName)
		{
			this.adapter.InsertShape(data, description, imageFileName);
		}

		public void InsertBaseMaterial(string name, string shortName)
		{
			this.adapter.InsertBaseMaterial(name, shortName);
		}
		public void InsertSurfaceType(string name, string shortName, string texture, string color, uint brandID)
		{		
			this.adapter.InsertSurfaceType(name, shortName, texture, color, brandID);
		}
		public void InsertMaterial(uint eBaseMaterialID, uint eSurfaceTypeID)
		{		
			this.adapter.InsertMaterial(eBaseMaterialID, eSurfaceTypeID);
		}
		public void InsertTranslateSurfaceType(uint surfaceTypeID, string translateName, string language)
		{		
			this.adapter.InsertTranslateSurfaceType(surfaceTypeID, translateName, language);
		}

		#endregion Insert abstractions

		#region Exist abstractions
		/// <summary>
		/// The Exist methods return the adapter's uint result unchanged; what that number holds is
		/// set by the adapter.
		/// </summary>
		public uint ExistSerie(string serieName, uint brandID)
		{
			return this.adapter.ExistSerie(serieName, brandID);
		}

		public uint ExistBrand(string brandName)
		{
			return this.adapter.ExistBrand(brandName);
		}

		public uint ExistShape(string imageFileName)
		{
			return this.adapter.ExistShape(imageFileName);
		}

		public uint ExistBaseMaterial(string name)
		{
			return this.adapter.ExistBaseMaterial(name);
		}

		public uint ExistSurfaceType(string name, uint brandID)
		{
			return this.adapter.ExistSurfaceType(name, brandID);		
		}
		public uint ExistColor(string name)
		{
			return this.adapter.ExistColor(name);
		}

		public uint ExistMaterial(uint eBaseMaterialID, uint eSurfaceTypeID)
		{
			return this.adapter.ExistMaterial(eBaseMaterialID, eSurfaceTypeID);
		}

		/// <summary>
		/// Width and the visible sizes are not part of this lookup, although InsertEdgeObject and
		/// UpdateEdgeObject take them.
		/// </summary>
		public uint ExistEdgeObject(uint eSeriesID, uint eShapeID, uint eMaterialID, double height, int objectType, uint? eShapeID2, uint? eMaterialID2, int? lightSourceTypeID, string lightColor, double? eBrightness)
		{
			return this.adapter.ExistEdgeObject(eSeriesID, eShapeID, eMaterialID, height, objectType, eShapeID2, eMaterialID2, lightSourceTypeID, lightColor, eBrightness);
		}

		public uint ExistPrice(uint edgeObjectID, double eLength, string orderNumber, int packing, double price, Datamodel.Details.PriceUnits priceUnitID, string currencyName)
		{
			return this.adapter.ExistPrice(edgeObjectID, eLength, orderNumber, packing, price, priceUnitID, currencyName);
		}
		#endregion Exist abstractions

		/// <summary>
		/// Only a name and a texture reach the adapter, which decides which surface type record the
		/// name refers to.
		/// </summary>
		public void UpdateSurfaceType(string name, string texture)
		{
			this.adapter.UpdateSurfaceType(name, texture);
		}
		/// <summary>
		/// A shorter overload that takes only the price ID, order number, packing and price, unlike
		/// the eight-argument UpdatePrice above.
		/// </summary>
		public void UpdatePrice(uint priceID, string orderNumber, int packing, double price)
		{
			this.adapter.UpdatePrice(priceID, orderNumber, packing, price);
		}
	}
}
