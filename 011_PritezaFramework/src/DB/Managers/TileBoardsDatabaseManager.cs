/*
 * Presents the boards folder on disk as a browsable hierarchy of brands, series and objects.
 * Brands are subfolders of the configured boards path that have subfolders of their own and whose
 * name matches, ignoring case, the folder name of a current tile brand that has images. Series are
 * a brand folder's sorted subfolders. Objects are board or pattern files found directly in a
 * folder or one level below it. Every lookup rebuilds its list from disk, so the by-id methods
 * build the full list first and then scan it. The internal static helpers are shared with the
 * custom patterns manager, which passes its own file filter and object factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Database;
using Priteza.Framework.DB.Tile;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Util;
using Priteza.Framework.DB;
namespace Priteza.Framework.DB.Managers
{
    /// <summary>
    /// Manager of boards folder in db 
    /// </summary>
    public class TileBoardsDatabaseManager : BaseDBManager
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public TileBoardsDatabaseManager()
            : base()
        {
            // The display name comes from the localized resource string; ChangeLanguage re-reads
            // it when the language changes.
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.TileBoards, FrameworkStrings.BOARDS);
        }

        /// <summary>
        /// Change language
        /// </summary>
        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.BOARDS);
        }

        /// <summary>
        /// Get brands
        /// </summary>
        /// <returns>List of all brands in boards folder</returns>
        public override List<IDatabaseBrand> GetBrands()
        {
            // Each surviving folder becomes a brand named by its last path segment, e.g.
            // ".../Boards/BrandA" gives "BrandA".
            List<string> folders = GetFolderNamesForTops(Get.PritezaSettings.BoardsPath);
            List<IDatabaseBrand> list = new List<IDatabaseBrand>();
            foreach (string folder in folders)
            {
                string folderName = Path.GetFileName(folder);
                list.Add(new TileBoardDatabaseBrand(folder, folderName));
            }
            return list;
        }
        /// <summary>
        /// Get all folder names with pictures in given parent folder
        /// </summary>
        /// <param name="parentFolder">Parent folder to search</param>
        internal static List<string> GetFolderNamesForTops(string parentFolder)
        {
            List<string> mainFolders = new List<string>();

            // A missing boards path produces an empty list rather than an exception.
            if (Directory.Exists(parentFolder))
            {
                mainFolders.AddRange(Directory.GetDirectories(parentFolder));
            }

            // Sorting with the default string comparer keeps the brand order stable between calls.
            mainFolders.Sort();

            // Brands is enumerated as DictionaryEntry pairs; only values that are Brand objects
            // with images and marked actual are kept.
            List<Brand> brands = Get.TileDBManager.Brands.Cast<DictionaryEntry>().Select(x => x.Value as Brand).Where(x => x != null && x.HasImages).Where(x => x.IsActual).ToList();


            List<string> intersectFodlers = new List<string>();
            foreach (string folder in mainFolders)
            {
                string name = Path.GetFileName(folder);
                // A matching folder with no subfolders is skipped, so a brand without any series
                // folder never appears.
                if (Directory.GetDirectories(folder).Length != 0)
                {
                    // Names are compared in upper case, so a disk folder "branda" matches a brand
                    // whose FolderName is "BrandA".
                    if (brands.Any(x => x.FolderName.ToUpper().Equals(name.ToUpper())))
                    {
                        intersectFodlers.Add(folder);
                    }
                }
            }

            return intersectFodlers;
        }

        /// <summary>
        /// Return brand by given id
        /// </summary>
        /// <param name="brandID">Brand id(in this case - folder name on disk)</param>
        /// <returns>Brand object</returns>
        public override IDatabaseBrand GetBrand(string brandID)
        {
            List<IDatabaseBrand> brands = GetBrands();

            return GetBrandByID(brandID, brands);
        }

        internal static IDatabaseBrand GetBrandByID(string brandID, List<IDatabaseBrand> brands)
        {
            foreach (IDatabaseBrand brand in brands)
            {
                // Returns the first case-insensitive ID match, or null when none matches; brandID
                // must be non-null because ToUpper is called on it.
                if (brand.ID.ToUpper() == brandID.ToUpper())
                {
                    return brand;
                }
            }

            return null;
        }

        /// <summary>
        /// Get series of given brand
        /// </summary>
        /// <param name="dbBrand">IDatabase brand</param>
        /// <returns>List of series</returns>
        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {

            List<IDatabaseSeries> list = new List<IDatabaseSeries>();
            // Any brand that is not a board brand yields an empty series list instead of an error.
            TileBoardDatabaseBrand brand = dbBrand as TileBoardDatabaseBrand;
            if (brand == null)
            {
                return list;
            }

            List<string> folders = GetSeriesPathes(brand.PathToFolder);

            foreach (string folder in folders)
            {
                string folderName = Path.GetFileName(folder);

                list.Add(new TileBoardDatabaseSeries(folder, folderName));
            }

            return list;
        }
        /// <summary>
        /// Get all directories for all series
        /// </summary>
        /// <param name="brandFolder">Folder name of brand</param>
        internal static List<string> GetSeriesPathes(string brandFolder)
        {
            List<string> list = new List<string>();
            // Directory.GetDirectories throws if the brand folder no longer exists; the result is
            // sorted so series order is stable.
            List<string> dirInfo = new List<string>(Directory.GetDirectories(brandFolder));
            dirInfo.Sort();
            foreach (string folder in dirInfo)
            {
                list.Add(folder);
            }
            return list;
        }

        /// <summary>
        /// Return series by brand_id and series_id
        /// </summary>
        /// <param name="dbBrand">Database brand object</param>
        /// <param name="seriesID">Series id(in this case - folder name on hdd)</param>
        /// <returns>IDatabase series</returns>
        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            // The series list is rebuilt from disk and then searched by case-insensitive ID.
            List<IDatabaseSeries> list = GetSeries(dbBrand);
            return GetSeriesByGUID(dbBrand, seriesID, list);
        }

        /// <summary>
        /// Get series by folder name
        /// </summary>
        /// <param name="folderName">Series folder name</param>
        /// <returns>Series</returns>
        public static Series GetTileSeriesByName(string folderName)
        {
            // Entries whose value is not a Series are skipped; the first folder-name match
            // ignoring case is returned, or null.
            foreach (DictionaryEntry item in TileDBManager.Instance.Series)
            {
                Series series = item.Value as Series;
                if (series == null)
                {
                    continue;
                }

                if (series.FolderName.ToUpper() == folderName.ToUpper())
                {
                    return series;
                }
            }
            return null;
        }

        internal static IDatabaseSeries GetSeriesByGUID(IDatabaseBrand brand, string seriesID, List<IDatabaseSeries> seriesList)
        {
            foreach (IDatabaseSeries item in seriesList)
            {
                // Same matching rule as GetBrandByID: first case-insensitive ID match, otherwise
                // null.
                if (item.ID.ToUpper() == seriesID.ToUpper())
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Get all objects for given brand
        /// </summary>
        /// <param name="databaseBrand">IDatabase brand</param>
        /// <returns>List of objects</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            TileBoardDatabaseBrand brand = databaseBrand as TileBoardDatabaseBrand;
            // Expects a TileBoardDatabaseBrand; any other type leaves the cast null and reading
            // PathToFolder throws a NullReferenceException.
            return GetObjectsForPath(brand.PathToFolder);
        }
        /// <summary>
        /// Get all objects for given series
        /// </summary>
        /// <param name="databaseSeries">Series</param>
        /// <returns>List of IDatabaseObjects</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            TileBoardDatabaseSeries series = databaseSeries as TileBoardDatabaseSeries;
            // Same expectation as the brand overload, here for TileBoardDatabaseSeries.
            return GetObjectsForPath(series.PathToFolder);
        }
        /// <summary>
        /// Get database objects by filters
        /// </summary>
        /// <param name="databaseFilters">Database filters</param>
        /// <returns>List of IDatabaseObject</returns>
        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            // Filter queries return null rather than an empty list, so callers must check for
            // null.
            return null;
        }
        /// <summary>
        /// Get objects for given path
        /// </summary>
        /// <param name="path">Path to directory</param>
        /// <returns>List of database objects</returns>
        private List<IDatabaseObject> GetObjectsForPath(string path)
        {
            // Collects candidate files under the path, then turns each accepted file into a board
            // object through the factory below.
            return GetObjects(GetBoardFiles(path, IsBoardFile), CreateTileBoardDatabaseObject);
        }

        private bool IsBoardFile(string filePath)
        {
            // Only applied to files in subfolders; files directly in the path are filtered later
            // in GetObjects.
            return PictureFolderProcessor.IsBoard(filePath);
        }

        private TileBoardDatabaseObject CreateTileBoardDatabaseObject(string filePath, string name, string bitmap, string brandName, string seriesName)
        {
            return new TileBoardDatabaseObject(filePath, name, bitmap)
            {
                BrandName = brandName,
                SeriesName = seriesName
            };
        }
        /// <summary>
        /// Accepts both board and pattern files, which is what filters the unfiltered top-level
        /// files from GetBoardFiles.
        /// </summary>
        internal static List<IDatabaseObject> GetObjects(List<string> list, Func<string, string, string, string, string, IDatabaseObject> func)
        {
            List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();
            foreach (string filePath in list)
            {
                if (PictureFolderProcessor.IsBoard(filePath) || PictureFolderProcessor.IsPattern(filePath))
                {
                    string name = Path.GetFileNameWithoutExtension(filePath);
                    string seriesName = string.Empty;
                    string brandName = string.Empty;
                    try
                    {
                        // Series and brand names are the parent and grandparent folder names, e.g.
                        // ".../BrandA/Series1/X.ext" gives name "X", series "Series1" and brand
                        // "BrandA". For a file directly in a brand folder this shifts up one
                        // level. If a path call throws, both names stay empty.
                        seriesName = Path.GetFileName(Path.GetDirectoryName(filePath));
                        brandName = Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(filePath)));
                    }
                    catch { }
                    // The preview bitmap path is derived by swapping the extension to .jpg;
                    // whether that file exists is not checked here.
                    string bitmap = Path.ChangeExtension(filePath, ".jpg");
                    IDatabaseObject databaseObject = func(filePath, name, bitmap, brandName, seriesName);
                    databaseObjects.Add(databaseObject);
                }
            }
            return databaseObjects;
        }
        internal static List<string> GetBoardFiles(string path, Func<string, bool> IsBoardFile)
        {
            // Files directly in the path are all included here, while files in subfolders must
            // pass the supplied filter.
            List<string> list = new List<string>(Directory.GetFiles(path));
            foreach (string directory in Directory.GetDirectories(path))
            {
                // Only one level of subfolders is scanned, so deeper nested files are never found.
                foreach (string file in Directory.GetFiles(directory))
                {
                    if (IsBoardFile(file))
                    {
                        list.Add(file);
                    }
                }
            }
            return list;
        }
    }
}
