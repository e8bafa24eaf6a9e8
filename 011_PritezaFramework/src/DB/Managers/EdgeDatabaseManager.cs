/*
 * Adapts edge data from Get.EdgeDBManager to the generic brand, series and object interfaces.
 * Shapes, surface types, materials and series are loaded on first read and kept on the instance,
 * while brands are fetched again on every call. A brand request walks the cached series of that
 * brand and hands each one to the series overload. That overload builds one object per edge
 * configuration, taking material names and shape images from the caches. GetEdgeObjectWithFullInfo
 * then chooses a height and the first material variation, and attaches the full edge object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB.Edge;
using Priteza.Framework.Settings;

namespace Priteza.Framework.DB.Managers
{


	public class EdgeDatabaseManager : BaseDBManager
	{
		private List<string> _freeEdgesBrands;
		/// <summary>
		/// Created on first read with three brand names, and the same list instance is returned
		/// afterwards, so changes made through it persist.
		/// </summary>
		protected List<string> FreeEdgesBrands
		{
			get
			{
				if (this._freeEdgesBrands == null)
					this._freeEdgesBrands = new List<string>() { "Blanke", "Proline", "Schluter" };

				return this._freeEdgesBrands;
			}
		}

		private EdgeShapeCollection _shapes;
		private ESurfaceTypeCollection _surfaces;
		private EBaseMaterialCollection _materials;
		private EdgeSeriesCollection _series;


		/// <summary>
		/// Loaded once from GetAllShapes and reused until ClearDataBase nulls the field.
		/// </summary>
		private EdgeShapeCollection Shapes
		{
			get
			{
				if (this._shapes == null)
					this._shapes = Get.EdgeDBManager.GetAllShapes();
				return this._shapes;
			}
		}

		/// <summary>
		/// The returned items are copied into a new collection of the cached type, which provides
		/// the GetByID lookups used below.
		/// </summary>
		private ESurfaceTypeCollection SurfaceTypes
		{
			get
			{
				if (this._surfaces == null)
				{
					this._surfaces = new ESurfaceTypeCollection();
					this._surfaces.AddRange(Get.EdgeDBManager.GetAllSurfaceTypes());
				}
				return this._surfaces;
			}
		}

		private EBaseMaterialCollection Materials
		{
			get
			{
				if (this._materials == null)
				{
					this._materials = new EBaseMaterialCollection();
					this._materials.AddRange(Get.EdgeDBManager.GetAllBaseMaterials());
				}
				return this._materials;
			}
		}

		/// <summary>
		/// Series are loaded together with the brand collection so that each series carries its
		/// Brand, which GetSeries and GetDatabaseObjects filter on.
		/// </summary>
		private EdgeSeriesCollection Series
		{
			get
			{
				if (this._series == null)
				{
					EdgeBrandCollection brands = Get.EdgeDBManager.GetAllBrands();
					this._series = Get.EdgeDBManager.GetAllSeries(brands);
				}
				return this._series;
			}
		}

		#region constructor

		public EdgeDatabaseManager() : base()
		{
			this.DatabaseInfo = new DatabaseInfo(DatabaseTypes.Edges, FrameworkStrings.EDGES);
		}

		#endregion constructor

		#region methods

		protected override void ChangeLanguage()
		{
			this.DatabaseInfo.SetName(FrameworkStrings.EDGES);
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			List<IDatabaseBrand> obj = new List<IDatabaseBrand>();
			EdgeBrandCollection brands = Get.EdgeDBManager.GetAllBrands();
			foreach (EBrand brand in brands)
				obj.Add(new EdgeDatabaseBrand(brand));
			return obj;
		}

		/// <summary>
		/// Parse failure leaves id at 0, so text such as "abc" can only match a brand whose ID is
		/// 0; null is returned when no brand matches.
		/// </summary>
		public override IDatabaseBrand GetBrand(string brandID)
		{
			uint id = 0;
			UInt32.TryParse(brandID, out id);
			EdgeBrandCollection brands = Get.EdgeDBManager.GetAllBrands();
			foreach (EBrand brand in brands)
			{
				if (brand.EBrandID == id)
				{
					return new EdgeDatabaseBrand(brand);
				}
			}
			return null;
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			List<IDatabaseSeries> obj = new List<IDatabaseSeries>();
			foreach (ESeries series in this.Series)
			{
				// Matching uses the decimal string of the numeric ID, e.g. EBrandID 7 matches an
				// ID of "7".
				if (series.Brand.EBrandID.ToString() == dbBrand.ID)
					obj.Add(new EdgeDatabaseSeries(series));
			}
			return obj;
		}

		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			uint id = 0;
			UInt32.TryParse(seriesID, out id);
			return null;
		}

		/// <summary>
		/// Throws ArgumentException for null or a non-edge brand; otherwise concatenates, in cached
		/// series order, the name-sorted results of each series of this brand.
		/// </summary>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand) //GetAllSeries
		{
			if (databaseBrand == null)
				throw new ArgumentException("databaseBrand == null");

			EdgeDatabaseBrand brand = databaseBrand as EdgeDatabaseBrand;

			if (brand == null)
				throw new ArgumentException();

			List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();

			foreach (ESeries series in this.Series)
			{
				if (series.Brand.EBrandID.ToString() == brand.ID)
				{
					List<IDatabaseObject> dbObjects = GetDatabaseObjects(new EdgeDatabaseSeries(series));
					databaseObjects.AddRange(dbObjects);
				}
			}

			return databaseObjects;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries) //GetEdgesConfiguration
		{
			if (databaseSeries == null)
				throw new ArgumentException("databaseSeries == null");

			EdgeDatabaseSeries series = databaseSeries as EdgeDatabaseSeries;

			if (series == null)
				throw new ArgumentException();

			EdgeConfigurationCollection cofigsList = new EdgeConfigurationCollection();
			// Material name, series and shape image for each configuration are resolved by ID from
			// the cached collections rather than by new database queries.
			EdgeConfigurationCollection configs = Get.EdgeDBManager.GetEdgeConfiguratinBySerie(series.Series);

			List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();
			foreach (EdgeConfiguration config in configs)
			{
				string baseMaterial = this.Materials.GetByID(config.BaseMaterialID).Name;
				ESeries serie = this.Series.GetByID(config.SerieID);
				string imageName = this.Shapes.GetByID(config.ShapeID).ImageFileName;
				// Plain concatenation, so the directory path must already end with a separator.
				string imagePath = AllUsersDataPaths.EdgesImagesDirectoryPath + imageName;

				EdgeDatabaseObject databaseObject = new EdgeDatabaseObject(serie, config, baseMaterial, imagePath);
				databaseObjects.Add(databaseObject);
			}

			// Sorts in place by Name with string.CompareTo, so ordering follows the current
			// culture.
			databaseObjects.Sort((a, b) => a.Name.CompareTo(b.Name));

			return databaseObjects;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return null;
		}

		/// <summary>
		/// Returns null when the configuration has no heights; otherwise fills EdgeObject on the
		/// passed object and returns that same instance.
		/// </summary>
		public IDatabaseObject GetEdgeObjectWithFullInfo(EdgeDatabaseObject databaseObject)
		{
			ESeries series = databaseObject.ESeries;

			EShape shape = this.Shapes.GetByID(databaseObject.Configuration.ShapeID);
			// The second shape stays null when the configuration has no ShapeID2.
			EShape topShape = (databaseObject.Configuration.ShapeID2.HasValue)
				? this.Shapes.GetByID((uint)databaseObject.Configuration.ShapeID2)
				: null;

			ArrayList heights = Get.EdgeDBManager.GetHeigthsEdge(databaseObject.Configuration);
			if (heights == null || heights.Count == 0)
				return null;

			// Falls back to the first listed height when no height reaches the target.
			double optimalHeigth = (double)heights[0];
			double currentEdgeHeightCm = EdgeUtils.GetOptimalEdgeHeight();

			// Takes the first height in list order that is at least the target, e.g. heights 2.5,
			// 3, 4 with target 2.8 give 3, and with target 5 give 2.5.
			foreach (double height in heights)
			{
				if (height >= currentEdgeHeightCm)
				{
					optimalHeigth = height;
					break;
				}
			}

			List<EdgeMaterialVariation> variations =
					Get.EdgeDBManager.GetEdgeMaterialVariations(databaseObject.Configuration, this.SurfaceTypes, this.Materials, optimalHeigth);
			// EdgeObject is only set when at least one variation exists, and it is built from the
			// first variation.
			if (variations != null && variations.Count != 0)
			{
				EdgeObject edgeObject = Get.EdgeDBManager.GetEdgeObject(series, shape, topShape, variations[0], optimalHeigth);
				databaseObject.EdgeObject = edgeObject;
			}

			return databaseObject;
		}

		/// <summary>
		/// Drops the cached shape, surface type and material collections so that later reads load
		/// them again.
		/// </summary>
		public void ClearDataBase()
		{
			this._shapes = null;
			this._surfaces = null;
			this._materials = null;
		}

		#endregion methods

		#region methods

		/// <summary>
		/// Same variation query as GetEdgeObjectWithFullInfo, but for a height chosen by the
		/// caller, reusing the cached surface types and materials.
		/// </summary>
		public List<EdgeMaterialVariation> GetMaterialVariations(EdgeConfiguration config, double eHeigth)
		{
			List<EdgeMaterialVariation> availableVariations = Get.EdgeDBManager.GetEdgeMaterialVariations(config, this.SurfaceTypes, this.Materials, eHeigth);
			return availableVariations;
		}

		#endregion methods
	}
}
