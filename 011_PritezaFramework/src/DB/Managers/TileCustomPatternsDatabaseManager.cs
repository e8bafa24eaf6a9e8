using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Database;
using Priteza.Framework.DB.Tile;
using System.IO;
using Priteza.Datamodel.Tiles;
using System.Windows.Forms;
using Priteza.Framework.Util;
using Priteza.Framework.DB;
namespace Priteza.Framework.DB.Managers
{
    /// <summary>
    /// Manager of patterns in db
    /// </summary>
    public class TileCustomPatternsDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TileCustomPatternsDatabaseManager()
            : base()
        {
            // The patterns library is registered under its own database type and a localized name,
            // mirroring the boards manager.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.CustomTilePattern, FrameworkStrings.PATTERNS);
        }

        /// <summary>
        /// Change language
        /// </summary>
        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.PATTERNS);
        }
        /// <summary>
        /// Get all brands
        /// </summary>
        /// <returns>List of IDatabaseBrand</returns>
        public override List<IDatabaseBrand> GetBrands()
        {
            // Patterns reuse the boards folder rules: manufacturer folders must match an active
            // catalogue brand with images and must contain series subfolders.
            List<string> folders = TileBoardsDatabaseManager.GetFolderNamesForTops(Get.PritezaSettings.PatternsPath);
            List<IDatabaseBrand> list = new List<IDatabaseBrand>();
            foreach (string folder in folders)
            {
                string folderName = Path.GetFileName(folder);
                list.Add(new TileCustomPatternDatabaseBrand(folder, folderName));
            }
            return list;
        }
        /// <summary>
        /// Get brand by given ID
        /// </summary>
        /// <param name="brandID">Brand ID(in this case - folder path)</param>
        /// <returns>IDatabaseBrand </returns>
        public override IDatabaseBrand GetBrand(string brandID)
        {
            List<IDatabaseBrand> brands = GetBrands();

            // The brand is looked up case-insensitively among the folders found now, so a brand
            // whose folder was removed returns null.
            return TileBoardsDatabaseManager.GetBrandByID(brandID, brands);
        }
        /// <summary>
        /// Get series by brand
        /// </summary>
        /// <param name="dbBrand">IDatabaseBrand</param>
        /// <returns>List of IDatabaseSeries</returns>
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            List<IDatabaseSeries> list = new List<IDatabaseSeries>();
            // Only pattern brands are accepted; any other brand type yields an empty series list.
            TileCustomPatternDatabaseBrand brand = dbBrand as TileCustomPatternDatabaseBrand;
            if (brand == null)
            {
                return list;
            }

            // Series are the sorted subfolders of the brand folder, and the folder name becomes
            // the series ID.
            List<string> folders = TileBoardsDatabaseManager.GetSeriesPathes(brand.PathToFolder);

            foreach (string folder in folders)
            {
                string folderName = Path.GetFileName(folder);

                list.Add(new TileCustomPatternDatabaseSeries(folder, folderName));
            }

            return list;
            
        }
        /// <summary>
        /// Get series by given brand and series id
        /// </summary>
        /// <param name="dbBrand">Brand</param>
        /// <param name="seriesID">Series id(in this case - folder name on hdd)</param>
        /// <returns>IDatabase series</returns>
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            List<IDatabaseSeries> list = GetSeries(dbBrand);
            return TileBoardsDatabaseManager.GetSeriesByGUID(dbBrand, seriesID, list);
        }
        /// <summary>
        /// Get objects by given brand
        /// </summary>
        /// <param name="databaseBrand">Brand</param>
        /// <returns>List of objects</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // A brand that is not a pattern brand fails the cast and causes a
            // NullReferenceException on the next line.
            TileCustomPatternDatabaseBrand brand = databaseBrand as TileCustomPatternDatabaseBrand;
            return GetObjectsForPath(brand.PathToFolder);
        }
        /// <summary>
        /// Get objects by series
        /// </summary>
        /// <param name="databaseSeries">Series</param>
        /// <returns>List of IDatabaseObjects</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            // A non-pattern series likewise causes a NullReferenceException here.
            TileCustomPatternDatabaseSeries series = databaseSeries as TileCustomPatternDatabaseSeries;
            return GetObjectsForPath(series.PathToFolder);
        }
        /// <summary>
        /// Get objects by given filters
        /// </summary>
        /// <param name="databaseFilters">Filters</param>
        /// <returns>List if IDatabaseObjects</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }
        /// <summary>
        /// Get objects by given path
        /// </summary>
        /// <param name="path">Directory to search database objects in</param>
        /// <returns>List of database objects</returns>
        private List<IDatabaseObject> GetObjectsForPath(string path)
        {
            // The shared collector is given a pattern filter, so files in subfolders must be
            // patterns, and the final check in GetObjects keeps boards or patterns.
            return TileBoardsDatabaseManager.GetObjects(TileBoardsDatabaseManager.GetBoardFiles(path, IsBoardFile), CreateTilePatternDatabaseObject);
        }

        private bool IsBoardFile(string filePath)
        {
            // Despite its name, this filter accepts pattern files, not boards.
            return PictureFolderProcessor.IsPattern(filePath);
        }

        private TileCustomPatternDatabaseObject CreateTilePatternDatabaseObject(string filePath, string name, string bitmap, string brandName, string seriesName)
        {
            return new TileCustomPatternDatabaseObject(filePath, name, bitmap)
            {
                BrandName = brandName,
                SeriesName = seriesName
            };
        }
    }
}
