/*
 * Produces preview images for a landing view from whatever object is attached as a tag: tile
 * series and brands, brand groups, sanitary databases, series, product types, lines and series
 * groups, material brands, series and groups, or a folder path. LoadPicture and GetImagePath look
 * for a ready-made room picture on disk, preferring a file whose name ends in _MAIN, and fall back
 * from a brand or database folder to the folders of its series. GenerateCollage instead gathers
 * tiles, sanitary objects, material thumbnails or image files through the shared settings and
 * database managers and hands them to ThumbnailGenerator, first trimming large tile and sanitary
 * sets round-robin across colours or subcategories. Most paths catch exceptions and report failure
 * as null or an empty path, so callers must cope with having no image.
 */
using System;
using System.IO;

using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;

using System.Drawing;
using System.Collections.Generic;

using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.DB.MaterialLibrary;
using System.Windows.Forms;

namespace WPFControls.LandingControl
{
    /// <summary>
    /// All members are static and the class keeps no state of its own; every call reads the current
    /// settings and manager singletons afresh.
    /// </summary>
    public class LandingControlImageGenerator
    {
        /// <summary>
        /// Tries the tag types in a fixed order (Series, Brand, sanitary series, sanitary
        /// database), so the first matching cast decides which folder is searched; any other type,
        /// or any exception while loading, yields null.
        /// </summary>
        public static Image LoadPicture(object tag)
        {
            try
            {
                // bei der 3D Bildvorschaus kann das Tag eine Series aber auch ein Brand sein
                Series s = tag as Series;
                if (!(s == null))
                    return LoadSeriesPicture(s);

                Brand brand = tag as Brand;
                if (!(brand == null))
                    return LoadBrandPicture(brand);

                // The sanitary series check precedes the database check, so an object implementing
                // both interfaces is treated as a series.
                Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries saniSeries = tag as Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries;
                if (!(saniSeries == null))
                    return LoadSaniSeriesPicture(saniSeries);

                Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase saniDatabase = tag as Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase;
                if (!(saniDatabase == null))
                    return LoadSaniDatabasePicture(saniDatabase);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Mirrors LoadPicture but returns the chosen file's path. It returns null for an unmatched
        /// tag or an exception, and may return an empty string when a matched tag has no picture,
        /// so callers should test with string.IsNullOrEmpty.
        /// </summary>
        public static string GetImagePath(object tag)
        {
            try
            {
                // bei der 3D Bildvorschaus kann das Tag eine Series aber auch ein Brand sein
                Series s = tag as Series;
                if (!(s == null))
                    return LoadSeriesPicturePath(s);

                Brand brand = tag as Brand;
                if (!(brand == null))
                    return LoadBrandPicturePath(brand);

                Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries saniSeries = tag as Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries;
                if (!(saniSeries == null))
                    return LoadSaniSeriesPicturePath(saniSeries);

                Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase saniDatabase = tag as Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase;
                if (!(saniDatabase == null))
                    return LoadSaniDatabasePicturePath(saniDatabase);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Dispatches on the tag's runtime type; the first matching cast wins, and an unmatched tag
        /// returns null. There is no try/catch at this level, so an exception thrown while fetching
        /// sanitary or material objects for the argument reaches the caller, while exceptions
        /// inside the collage builders are caught there.
        /// </summary>
        public static Image GenerateCollage(object tag, int imageWidth, int imageHeight, bool smallImage, bool fillBack = false)
        {
            // Nachschauen ob Serie, Brand, oder SaniDatenbank

            Series series = tag as Series;
            if (!(series == null))
                return GenerateSeriesCollage(series, imageWidth, imageHeight, smallImage, fillBack);

            Brand brand = tag as Brand;
            if (!(brand == null))
                return GenerateBrandCollage(brand, imageWidth, imageHeight, smallImage);

            ISanitarySeries saniSeries = tag as ISanitarySeries;
            // Only tile series and sanitary series pass fillBack on; the other sanitary collages
            // use its default of false.
            if (!(saniSeries == null))
                return GenerateSaniCollage(SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniSeries), imageWidth, imageHeight, fillBack);

            ISanitaryDatabase saniBrand = tag as ISanitaryDatabase;
            if (!(saniBrand == null))
                return GenerateSaniBrandCollage(saniBrand, imageWidth, imageHeight);

            ISanitaryProductType saniType = tag as ISanitaryProductType;
            if (!(saniType == null))
                return GenerateSaniCollage(SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniType), imageWidth, imageHeight);

            ISanitaryProductLine saniLine = tag as ISanitaryProductLine;
            if (!(saniLine == null))
                return GenerateSaniCollage(SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniLine), imageWidth, imageHeight);

            SanitarySubCategory saniSubCategory = tag as SanitarySubCategory;
            if (!(saniSubCategory == null))
                return GenerateSaniSubCategoryCollage(saniSubCategory, imageWidth, imageHeight);

            MaterialBrand materialBrand = tag as MaterialBrand;
            // Material brands and series are resolved through the manufacturer's own database
            // manager, while library groups go through the library manager directly.
            if (!(materialBrand == null))
                return GenerateMaterialCollage(MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialBrand).GetMaterialObjects(), imageWidth, imageHeight);

            MaterialSeries materialSeries = tag as MaterialSeries;
            if (!(materialSeries == null))
                return GenerateMaterialCollage(MaterialLibraryDBManager.Instance.GetManufacturerDBManager(materialSeries.Brand).GetMaterialObjects(materialSeries), imageWidth, imageHeight);

            MaterialLibraryGroup materialLibraryGroup = tag as MaterialLibraryGroup;
            if (!(materialLibraryGroup == null))
                return GenerateMaterialCollage(MaterialLibraryDBManager.Instance.GetMaterialObjects(materialLibraryGroup), imageWidth, imageHeight);

            // A plain string is taken as a directory; its .png and .jpg files become the collage,
            // and an unreadable or missing directory gives an empty list instead of an exception.
            string filePath = tag as string;
            if (!(filePath == null))
                return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), GetCechedThumbnailFileName(filePath), 4, DpiCompensateHelper.CompensateDpi(15));

            BrandGroup brandGroup = tag as BrandGroup;
            if (!(brandGroup == null))
                return GenerateBrandGroupCollage(brandGroup, imageWidth, imageHeight);

            ISanitarySeriesGroup saniSeriesGroup = tag as ISanitarySeriesGroup;
            if (!(saniSeriesGroup == null))
                return GenerateSaniCollage(SanitaryDatabaseManager.Instance.GetSanitaryObjects(saniSeriesGroup), imageWidth, imageHeight);

            return null;
        }

        /// <summary>
        /// Collects the group's brands that pass every filter and still have series in the user's
        /// tile range and novelty window, then asks the operation manager to run a thumbnail
        /// operation named by its signature string. A result that is not an Image, or any
        /// exception, yields null.
        /// </summary>
        private static Image GenerateBrandGroupCollage(BrandGroup brandGroup, int imageWidth, int imageHeight)
        {
            try
            {
                // Liste nach Filter füllen
                SeriesCollection allSeries = Get.TileDBManager.Series;
                TileRange range = Get.PritezaSettings.CurrentUserSettings.TileRangeToShow;
                List<Brand> tileBrands = new List<Brand>();
                foreach (System.Collections.DictionaryEntry dictionaryEntry in brandGroup.Brands)
                {
                    Brand brand = dictionaryEntry.Value as Brand;
                    // Brands without images, not current or skipped in the user settings are left
                    // out; brand ID 555 is additionally left out unless the network update server
                    // is enabled or the running application's product name is the server's.
                    if (brand == null || !brand.HasImages || !brand.IsActual || Get.PritezaSettings.CurrentUserSettings.BrandHasToBeSkipped(brand))
                        continue;
                    else if (brand.BrandID == 555 && !Get.PritezaSettings.EnableUseNetworkUpdateServer && Application.ProductName != "PriteZa Server")
                        continue;

                    DateTime noveltyDate = Get.PritezaSettings.CurrentUserSettings.NoveltyStartDate;
                    // A brand is kept only when at least one series matches the user's tile range
                    // and novelty start date, so an empty brand never appears in the group
                    // collage.
                    if (allSeries.GetSubset(brand, (int)range, noveltyDate).Count != 0)
                        tileBrands.Add(brand);
                }

                // The target size, the filtered brand list and the values 2 and 15 are passed as
                // the operation's arguments in the order its signature string lists them.
                return Get.OperationManager.Execute("Image TilingFunctionality::CreateLandingBrandGroupThumbnail(Size, List<Brand>, int, int)", new Size(imageWidth, imageHeight), tileBrands, 2, 15) as Image;
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Searches the database-level Room-Pictures folder first and only then each series folder,
        /// returning the first image that loads.
        /// </summary>
        private static Image LoadSaniDatabasePicture(ISanitaryDatabase saniDatabase)
        {
            // erst mal nachschauen ob etwas in den DatenbankBilder liegt
            Image image = GetMainOrFirstImageFromDir(GetPicturesPath(saniDatabase));
            if (!(image == null))
                return image;

            // falls in der Datenbank keine Bilder gefunden werden auf den Unterordnern arbeiten
            List<ISanitarySeries> seriesList = saniDatabase.GetSeries(true);
            // Series are taken from GetSeries(true) in the order that call returns them, so the
            // first series with a loadable picture decides the result.
            foreach (ISanitarySeries series in seriesList)
            {
                image = LoadSaniSeriesPicture(series);
                if (!(image == null))
                    return image;
            }

            return null;
        }

        /// <summary>
        /// Path counterpart of LoadSaniDatabasePicture with the same search order; it returns an
        /// empty string rather than null when nothing is found.
        /// </summary>
        private static string LoadSaniDatabasePicturePath(ISanitaryDatabase saniDatabase)
        {
            // erst mal nachschauen ob etwas in den DatenbankBilder liegt
            string image = GetMainOrFirstItemFromDir(GetPicturesPath(saniDatabase));
            if (!string.IsNullOrEmpty(image))
                return image;

            // falls in der Datenbank keine Bilder gefunden werden auf den Unterordnern arbeiten
            List<ISanitarySeries> seriesList = saniDatabase.GetSeries(true);
            foreach (ISanitarySeries series in seriesList)
            {
                image = LoadSaniSeriesPicturePath(series);
                if (!string.IsNullOrEmpty(image))
                    return image;
            }

            return string.Empty;
        }

        /// <summary>
        /// A sanitary series picture lives in a sub-folder named after the series, below its
        /// database's Room-Pictures folder.
        /// </summary>
        private static Image LoadSaniSeriesPicture(ISanitarySeries saniSeries)
        {
            string name = GetFolderName(saniSeries);

            return GetMainOrFirstImageFromDir(Path.Combine(GetPicturesPath(saniSeries.Database), name));
        }

        private static string LoadSaniSeriesPicturePath(ISanitarySeries saniSeries)
        {
            string name = GetFolderName(saniSeries);

            return GetMainOrFirstItemFromDir(Path.Combine(GetPicturesPath(saniSeries.Database), name));
        }

        /// <summary>
        /// Builds a folder name from the series name by turning every invalid file-name and path
        /// character into an underscore.
        /// </summary>
        private static string GetFolderName(ISanitarySeries saniSeries)
        {
            string name = saniSeries.Name;
            if (string.IsNullOrEmpty(name))
                name = "";
            // Split and Join replace each invalid character with one underscore; for example
            // "A:/B" splits into "A", "" and "B" and joins to "A__B".
            string folderName = string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
            folderName = string.Join("_", folderName.Split(Path.GetInvalidPathChars()));
            return folderName;
        }

        /// <summary>
        /// The folder is RoomPicturesPath followed by the brand folder and the series folder.
        /// </summary>
        public static Image LoadSeriesPicture(Series series)
        {
            // RoomPicturesPath is joined by plain concatenation rather than Path.Combine, so it
            // must already end with a separator for the brand folder to land inside it.
            return GetMainOrFirstImageFromDir(Get.PritezaSettings.RoomPicturesPath + (object)series.Brand.FolderName + "\\" + series.FolderName);
        }
        public static string LoadSeriesPicturePath(Series series)
        {
            return GetMainOrFirstItemFromDir(Get.PritezaSettings.RoomPicturesPath + (object)series.Brand.FolderName + "\\" + series.FolderName);
        }

        /// <summary>
        /// Looks in the brand's own folder first; if that has no picture, it tries each series of
        /// the brand that matches the user's tile range and novelty start date and returns the
        /// first series picture found.
        /// </summary>
        public static Image LoadBrandPicture(Brand brand)
        {
            Image image = GetMainOrFirstImageFromDir(Get.PritezaSettings.RoomPicturesPath + (object)brand.FolderName);
            if (image != null)
                return image;
            int tileRangeToShow = (int)Get.PritezaSettings.CurrentUserSettings.TileRangeToShow;
            DateTime noveltyStartDate = Get.PritezaSettings.CurrentUserSettings.NoveltyStartDate;
            // Only series in the user's current filter are tried, so a brand whose pictures sit
            // only in filtered-out series returns null.
            foreach (System.Collections.DictionaryEntry dictionaryEntry in (System.Collections.DictionaryBase)Get.TileDBManager.Series.GetSubset(brand, tileRangeToShow, noveltyStartDate))
            {
                image = LoadSeriesPicture(dictionaryEntry.Value as Series);
                if (image != null)
                    return image;
            }
            return (Image)null;
        }

        /// <summary>
        /// Path counterpart of LoadBrandPicture with the same fallback order, returning an empty
        /// string when nothing is found.
        /// </summary>
        public static string LoadBrandPicturePath(Brand brand)
        {
            string image = GetMainOrFirstItemFromDir(Get.PritezaSettings.RoomPicturesPath + (object)brand.FolderName);
            if (!string.IsNullOrEmpty(image))
                return image;
            int tileRangeToShow = (int)Get.PritezaSettings.CurrentUserSettings.TileRangeToShow;
            DateTime noveltyStartDate = Get.PritezaSettings.CurrentUserSettings.NoveltyStartDate;
            foreach (System.Collections.DictionaryEntry dictionaryEntry in (System.Collections.DictionaryBase)Get.TileDBManager.Series.GetSubset(brand, tileRangeToShow, noveltyStartDate))
            {
                image = LoadSeriesPicturePath(dictionaryEntry.Value as Series);
                if (!string.IsNullOrEmpty(image))
                    return image;
            }
            return string.Empty;
        }

        /// <summary>
        /// Chooses the root by database type: Argeflies databases use DrametroDatabasePath,
        /// Sanitarobjekte and Katalogprodukte both use SaniDatabasePath.
        /// </summary>
        private static string GetPicturesPath(ISanitaryDatabase database)
        {
            string db = "";
            if (database.DatabaseType == SanitaryDatabaseTypes.Argeflies)
                db = Get.PritezaSettings.DrametroDatabasePath;
            else if (database.DatabaseType == SanitaryDatabaseTypes.Sanitarobjekte)
                db = Get.PritezaSettings.SaniDatabasePath;
            else if (database.DatabaseType == SanitaryDatabaseTypes.Katalogprodukte)
                db = Get.PritezaSettings.SaniDatabasePath;

            // For any other type the root stays empty, and Path.Combine then yields the relative
            // path BrandID\Room-Pictures.
            return Path.Combine(db, database.BrandID, "Room-Pictures");
        }

        /// <summary>
        /// Returns the decoded _MAIN picture if the folder has one, otherwise the last picture file
        /// in the order Directory.GetFiles lists them; a missing folder, no picture files, a failed
        /// decode or an exception all give null.
        /// </summary>
        private static Image GetMainOrFirstImageFromDir(string dir)
        {
            try
            {
                string filename = "";
                if(Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir))
                    {
                        if (IsPicture(file))
                        {
                            // The _MAIN test ignores case, so "room_main.jpg" matches; a match
                            // ends the scan, whereas every other picture overwrites the candidate
                            // and the loop goes on.
                            if (Path.GetFileNameWithoutExtension(file).ToUpper().EndsWith("_MAIN"))
                            {
                                filename = file;
                                break;
                            }
                            else
                                filename = file;
                        }
                    }
                }

                Image image = null;
                // Decoding is only attempted when a candidate file was found.
                if (!string.IsNullOrEmpty(filename))
                    image = ImageUtil.DecodeVsJpeg(filename, true);

                if (image != null)
                    return image;
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Applies the same selection as GetMainOrFirstImageFromDir without opening the file.
        /// </summary>
        private static string GetMainOrFirstItemFromDir(string dir)
        {
            try
            {
                string filename = "";
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir))
                    {
                        if (IsPicture(file))
                        {
                            if (Path.GetFileNameWithoutExtension(file).ToUpper().EndsWith("_MAIN"))
                            {
                                filename = file;
                                break;
                            }
                            else
                                filename = file;
                        }
                    }
                }

                // Returns an empty string when the folder is missing or holds no picture, and null
                // only when an exception was thrown.
                return filename;
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Recognises only .bmp, .jpg, .gif and .png, compared case-insensitively; any other
        /// extension, including .jpeg, returns false.
        /// </summary>
        private static bool IsPicture(string filename)
        {
            // A file without an extension is rejected before the switch.
            if (Path.GetExtension(filename).Length == 0)
                return false;

            bool isPicture = false;
            switch (Path.GetExtension(filename).ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                case ".bmp":
                    isPicture = true;
                    break;

                case ".jpg":
                    isPicture = true;
                    break;

                case ".gif":
                    isPicture = true;
                    break;

                case ".png":
                    isPicture = true;
                    break;
            }

            return isPicture;
        }

        /// <summary>
        /// Takes every tile of the brand, sorted by format, and draws them as one thumbnail; any
        /// exception returns null.
        /// </summary>
        public static Image GenerateBrandCollage(Brand brand, int imageWidth, int imageHeight, bool smallImage)
        {
            try
            {
                // TileRange.All and a novelty date twenty years before now are passed instead of
                // the user's settings, so the brand collage does not follow the user's tile
                // filter.
                TileCollection tiles = Get.TileDBManager.GetTiles(brand, null, null, null, null, null, null, null, null, TileRange.All, DateTime.Now.AddYears(-20), null, false, null, TileFilterQualityTypes.None);
                tiles.SortByFormat();

                // A small image passes 3 and a DPI-compensated 5 to the generator, a large one 5
                // and a DPI-compensated 15.
                if (smallImage)
                    return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), tiles, 3, DpiCompensateHelper.CompensateDpi(5));
                else
                    return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), tiles, 5, DpiCompensateHelper.CompensateDpi(15));
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Loads all tiles of the series and caps them at 15 before drawing, with the same small
        /// and large parameters as GenerateBrandCollage plus fillBack.
        /// </summary>
        public static Image GenerateSeriesCollage(Series series, int imageWidth, int imageHeight, bool smallImage, bool fillBack = false)
        {
            try
            {
                TileCollection tiles = Get.TileDBManager.GetTiles(series.Brand, series, null, null, null, null, null, null, null, TileRange.All, DateTime.Now.AddYears(-20), null, false, null, TileFilterQualityTypes.None);
                tiles.SortByFormat();
                // Only sets of more than 15 tiles are trimmed; 15 or fewer are drawn as they are.
                if (tiles.Count > 15)
                {
                    //for some series, all images except the first 9 looked white
                    //Maybe this is a problem with the White-Balancing or something, and it's a bug.
                    //As a workaround I select the first images of each Color.
                    TileCollection selectedTiles = new TileCollection();

                    // Tiles are grouped by colour ID, with tiles lacking a colour under key -1,
                    // and the size of the largest group bounds the rounds below.
                    Dictionary<int, List<Tile>> tileColorDictionary = new Dictionary<int, List<Tile>>();
                    int maxTilesPerColor = 0;
                    foreach (var t in tiles)
                    {
                        int tileColorId = -1;
                        if(t.TileColor != null)
                            tileColorId = (int)t.TileColor.TileColorID;

                        if (!tileColorDictionary.ContainsKey(tileColorId))
                            tileColorDictionary.Add(tileColorId, new List<Tile>());
                        tileColorDictionary[tileColorId].Add(t);

                        if (maxTilesPerColor < tileColorDictionary[tileColorId].Count)
                            maxTilesPerColor = tileColorDictionary[tileColorId].Count;
                    }

                    // Each round adds the i-th tile of every group that has one, stopping at 15;
                    // for example groups of 12, 6 and 2 tiles give totals of 3, 6, 8, 10, 12 and
                    // 14 after rounds 0 to 5, and round 6 adds one more from the 12-tile group to
                    // reach 15.
                    for (int i = 0; i < maxTilesPerColor; i++)
                    {
                        foreach (var l in tileColorDictionary)
                        {
                            if (l.Value.Count > i)
                                selectedTiles.Add(l.Value[i]);

                            if (selectedTiles.Count >= 15)
                                break;
                        }

                        if (selectedTiles.Count >= 15)
                            break;
                    }

                    // The round-robin order is discarded by sorting the selected tiles by format
                    // again before drawing.
                    selectedTiles.SortByFormat();

                    tiles = selectedTiles;
                }

                if (smallImage)
                    return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), tiles, 3, DpiCompensateHelper.CompensateDpi(5), fillBack);
                else
                    return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), tiles, 5, DpiCompensateHelper.CompensateDpi(15), fillBack);
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Non-Argeflies databases draw every sanitary object, sorted by the user's sort mode, with
        /// no cap on the count.
        /// </summary>
        public static Image GenerateSaniBrandCollage(ISanitaryDatabase brand, int imageWidth, int imageHeight)
        {
            try
            {
                // Argeflies databases are drawn from the image files in their mm folder rather
                // than from sanitary objects; if the object is not really an DrametroDatabase nothing
                // is drawn.
                if (brand.DatabaseType == SanitaryDatabaseTypes.Argeflies)
                {
                    DrametroDatabase drametroBrand = brand as DrametroDatabase;
                    if (drametroBrand == null)
                        return null;
                    return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), GetCechedThumbnailFileName(drametroBrand), 4, DpiCompensateHelper.CompensateDpi(15));
                }

                // Sanitary objects are fetched inside the try block here, so a failing database
                // returns null instead of throwing.
                List<ISanitary> objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(brand);
                SanitaryUtil.SortSanitaryObjects(objects, Get.PritezaSettings.SanitarySortedMode);
                return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), objects, 4, DpiCompensateHelper.CompensateDpi(15));
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Lists the .png files of the database's mm folder under DrametroDatabasePath, followed by
        /// its .jpg files; any exception, such as a missing folder, returns an empty list.
        /// </summary>
        private static List<string> GetCechedThumbnailFileName(DrametroDatabase db)
        {
            try
            {
                //get png and jpg images
                string directory = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, db.DrametroDb.ShortName, "mm");
                List<string> fileNames = new List<string>();
                string[] files = Directory.GetFiles(directory, "*.png");
                fileNames.AddRange(files);
                files = Directory.GetFiles(directory, "*.jpg");
                fileNames.AddRange(files);
                return fileNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Sorts the given list in place by the user's sort mode, so the caller's list is
        /// reordered, then caps it at 8 objects before drawing; any exception returns null.
        /// </summary>
        public static Image GenerateSaniCollage(List<ISanitary> objects, int imageWidth, int imageHeight, bool fillBack = false)
        {
            try
            {
                SanitaryUtil.SortSanitaryObjects(objects, Get.PritezaSettings.SanitarySortedMode);
                if (objects.Count > 8)
                {
                    //for some images, all images except the first 4 looked white.
                    //Maybe this is a problem with the White-Balancing or something, and it's a bug.
                    //As a workaround I select the first images of each subcategory.
                    List<ISanitary> selectedObjects = new List<ISanitary>();

                    // Objects are grouped by subcategory ID, and the largest group's size bounds
                    // the rounds below.
                    Dictionary<int, List<ISanitary>> subCategoryDictionary = new Dictionary<int, List<ISanitary>>();
                    int maxObjectsPerSubCategory = 0;
                    foreach (var t in objects)
                    {
                        int subCategoryid = (int)t.GetObjectSubcategory();

                        if (!subCategoryDictionary.ContainsKey(subCategoryid))
                            subCategoryDictionary.Add(subCategoryid, new List<ISanitary>());
                        subCategoryDictionary[subCategoryid].Add(t);

                        if (maxObjectsPerSubCategory < subCategoryDictionary[subCategoryid].Count)
                            maxObjectsPerSubCategory = subCategoryDictionary[subCategoryid].Count;
                    }
                    List<List<ISanitary>> orderedList = new List<List<ISanitary>>(subCategoryDictionary.Values);
                    // Groups are ordered largest first, so bigger subcategories get their pick
                    // first in each round.
                    orderedList.Sort((x, y) => y.Count.CompareTo(x.Count));
                    // Each round adds the i-th object of every group that has one until 8 are
                    // chosen; for example groups of 6, 3 and 1 give 3 after round 0, 5 after round
                    // 1, 7 after round 2, and round 3 adds one from the 6-object group to reach 8.
                    for (int i = 0; i != maxObjectsPerSubCategory; ++i)
                    {
                        foreach (var l in orderedList)
                        {
                            if (l.Count > i)
                                selectedObjects.Add(l[i]);

                            if (selectedObjects.Count >= 8)
                                break; 
                        }

                        if (selectedObjects.Count >= 8)
                            break;
                    }

                    // Unlike the series collage, the chosen objects keep their round-robin order
                    // and are not sorted again.
                    objects = selectedObjects;
                }
                // At most 8 objects reach the generator when trimming took place; 8 or fewer are
                // passed as sorted.
                return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), objects, 4, DpiCompensateHelper.CompensateDpi(15), fillBack);
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Returns the skin image NothingFound.png whatever sub-category and size are passed.
        /// </summary>
        public static Image GenerateSaniSubCategoryCollage(SanitarySubCategory subCategory, int imageWidth, int imageHeight)
        {
            return Get.SkinManager.GetImageById("NothingFound.png");
        }

        /// <summary>
        /// Collects .png files before .jpg files of the given directory; an exception, such as a
        /// missing directory, gives an empty list and so a collage built from no files.
        /// </summary>
        private static List<string> GetCechedThumbnailFileName(string directory)
        {
            try
            {
                List<string> fileNames = new List<string>();
                //only *.png, *jpg shoudl be necessary, but probably thumbnailgenerator support others too
                string[] files = Directory.GetFiles(directory, "*.png");
                fileNames.AddRange(files);
                files = Directory.GetFiles(directory, "*.jpg");
                fileNames.AddRange(files);
                return fileNames;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Draws one collage from the thumbnail file names of all given materials in list order; a
        /// null list or any exception inside returns null.
        /// </summary>
        public static Image GenerateMaterialCollage(List<MaterialObject> materialObjects, int imageWidth, int imageHeight)
        {
            try
            {
                List<string> fileNames = new List<string>();
                foreach (var material in materialObjects)
                {
                    fileNames.Add(material.ThumbnailFileName);
                }

                // Here the value 15 is passed unchanged rather than through
                // DpiCompensateHelper.CompensateDpi as in the other collages.
                return ThumbnailGenerator.GenerateThumbnail(new Size(imageWidth, imageHeight), fileNames, 4, 15);
            }
            catch (Exception)
            { }

            return null;
        }
    }
}
