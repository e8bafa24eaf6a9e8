/*
 * Exposes tiling patterns as a browsable database whose "brands" are pattern categories plus an
 * extra "all" entry. The pattern schemas are fetched once through the operation manager, grouped
 * by category and kept in categoryToTilingSchema for the lifetime of the manager. Brands, brand
 * lookups and object lists all read from that cache. Series are not used, so series queries return
 * empty results, and filter queries return null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class TilePatternDatabaseManager : BaseDBManager
	{
		/// <summary>
		/// Brand ID that GetDatabaseObjects recognizes as the request for patterns of every
		/// category.
		/// </summary>
		private const string ALL_BRAND_ID = "id_all_brands";

		public TilePatternDatabaseManager()
			: base()
		{
			DatabaseInfo = new DatabaseInfo(DatabaseTypes.TilePattern, FrameworkStrings.WAYOFLAYINGTILES, false, true);
		}

		protected override void ChangeLanguage()
		{
			DatabaseInfo.SetName(FrameworkStrings.WAYOFLAYINGTILES);
		}

		public override List<IDatabaseBrand> GetBrands()
		{
			List<IDatabaseBrand> brands = new List<IDatabaseBrand>();

			// With no current tile, no brands are offered at all, not even the "all" entry.
			if (Get.TileSelector.CurrentTile == null)
				return brands;

			brands.Add(new TilePatternDatabaseBrand(ALL_BRAND_ID, FrameworkStrings.ALL));

			foreach (TilingSchemaConfiguration.TSCategory category in this.GetTilingSchemas().Keys)
			{
				brands.Add(new TilePatternDatabaseBrand(category));
			}

			return brands;
		}

		public override IDatabaseBrand GetBrand(string barndID)
		{
			foreach (IDatabaseBrand brand in this.GetBrands())
			{
				// Matches without regard to case by upper-casing both sides. The brand list is
				// rebuilt on each call, and the method returns null when nothing matches or no
				// tile is selected.
				if (brand.ID.ToUpper() == barndID.ToUpper())
					return brand;
			}

			return null;
		}

		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			return new List<IDatabaseSeries>();
		}

		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			return null;
		}

		private Dictionary<TilingSchemaConfiguration.TSCategory, List<TilingSchemaConfiguration>> categoryToTilingSchema = null;
		/// <summary>
		/// Built on first use. When the operation returns no collection, an empty dictionary is
		/// still cached, so the operation is not tried again later.
		/// </summary>
		private Dictionary<TilingSchemaConfiguration.TSCategory, List<TilingSchemaConfiguration>> GetTilingSchemas()
		{
			if (this.categoryToTilingSchema != null)
				return this.categoryToTilingSchema;

			categoryToTilingSchema = new Dictionary<TilingSchemaConfiguration.TSCategory, List<TilingSchemaConfiguration>>();

			TilingSchemaConfigurationCollection tilingSchemaCollection = Get.OperationManager.Execute("TilingSchemaConfigurationCollection TilingFunctionality::GetTilingPatternSchemas()") as TilingSchemaConfigurationCollection;
			if (tilingSchemaCollection == null)
				return this.categoryToTilingSchema;

			foreach (TilingSchemaConfiguration tilingSchema in tilingSchemaCollection)
			{
				// Groups schemas by category and keeps their order of appearance within each list.
				if (this.categoryToTilingSchema.ContainsKey(tilingSchema.Category))
					this.categoryToTilingSchema[tilingSchema.Category].Add(tilingSchema);
				else
					this.categoryToTilingSchema.Add(tilingSchema.Category, new List<TilingSchemaConfiguration>() { tilingSchema });
			}

			return this.categoryToTilingSchema;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();

			// This comparison is case-sensitive, unlike GetBrand.
			if (databaseBrand.ID == ALL_BRAND_ID)
			{
				foreach (TilingSchemaConfiguration.TSCategory category in this.GetTilingSchemas().Keys)
				{
					foreach (TilingSchemaConfiguration tilingSchema in this.GetTilingSchemas()[category])
					{
						databaseObjects.Add(new TilePatternDatabaseObject(tilingSchema));
					}
				}

				return databaseObjects;
			}

			TilePatternDatabaseBrand tilePatternDatabaseBrand = databaseBrand as TilePatternDatabaseBrand;
			// Any brand other than the "all" entry must be a TilePatternDatabaseBrand. Other
			// implementations cause an ArgumentException.
			if (tilePatternDatabaseBrand == null)
				throw new ArgumentException();

			return this.GetTilingSchemaObject(tilePatternDatabaseBrand.Category);
		}

		private List<IDatabaseObject> GetTilingSchemaObject(TilingSchemaConfiguration.TSCategory category)
		{
			List<IDatabaseObject> dbObjects = new List<IDatabaseObject>();

			Dictionary<TilingSchemaConfiguration.TSCategory, List<TilingSchemaConfiguration>> tilingSchemasByCategory = this.GetTilingSchemas();

			// An unknown category yields an empty list rather than an exception.
			if (!tilingSchemasByCategory.ContainsKey(category))
				return dbObjects;

			foreach (TilingSchemaConfiguration tilingSchema in tilingSchemasByCategory[category])
			{
				dbObjects.Add(new TilePatternDatabaseObject(tilingSchema));
			}

			return dbObjects;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return null;
		}
	}
}
