/*
 * Presents tiling optimization options as a database with one fixed brand, whose objects are
 * previews supplied by the tiling functionality. Brand lookups always return that brand whatever
 * ID is requested, and series are unused. Only the brand overload of GetDatabaseObjects yields
 * items, and it fetches them again on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers
{
	public class TilingOptimizationDatabaseManager : BaseDBManager
	{
		private string tilingOptimizationBrandID = "tiling_optimization";
		private string tilingOptimizationSeriesID = "Default";

		public TilingOptimizationDatabaseManager()
            : base()
        {
			DatabaseInfo = new DatabaseInfo(DatabaseTypes.TilingOptimization, FrameworkStrings.TILING_OPTIMIZATION, false, false);
		}

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.TILING_OPTIMIZATION);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>() { new TilingOptimizationDatabaseBrand(tilingOptimizationBrandID, tilingOptimizationSeriesID) };
        }

		public override IDatabaseBrand GetBrand(string barndID)
		{
			// The requested ID is ignored, and a new brand instance is created on each call.
			return new TilingOptimizationDatabaseBrand(tilingOptimizationBrandID, tilingOptimizationSeriesID);
		}

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();

			// The result is expected to be a list of (preview image, option value, name) tuples. A
			// missing result or one of any other type yields an empty list.
			List<Tuple<Image, object, string>> optimizationType = Get.OperationManager.Execute("List<Image> TilingFunctionality::GetTileOptimizationPreviews()") as List<Tuple<Image, object, string>>;
			if (optimizationType == null)
				return databaseObjects;

            foreach (Tuple<Image, object, string> optimization in optimizationType)
            {
				// The constructor takes the tuple items in a different order: name first, then
				// image, then the option value.
				databaseObjects.Add(new TileOptimizationDatabaseObject(optimization.Item3, optimization.Item1, optimization.Item2));
			}

			return databaseObjects;
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			return new List<IDatabaseObject>();
		}

		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			return new List<IDatabaseObject>();
		}
	}
}
