/*
 * Packs the tiles of a brand, or of chosen series, into one .til archive and unpacks such an
 * archive back into the tile database. Export gathers the tiles, copies their texture images and
 * the series pattern files into a staging folder next to the target file, writes tiles and series
 * with BinaryFormatter into Tiles.tile, zips the folder and deletes it. Import extracts the
 * archive into a temporary folder, reads both collections back in the same order and moves them to
 * the target brand. It then matches series and tiles against the database by name, so existing
 * rows keep their IDs and new ones are inserted. The static SeriesImported is the only shared
 * state, set on every archive import.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;
using System;
using FileNotFoundException = System.IO.FileNotFoundException;
using Material = Priteza.Datamodel.Materials.Material;
using Color = System.Drawing.Color;

namespace Priteza.Framework.DB.Tile.Tools
    {
    using Tile = Priteza.Datamodel.Tiles.Tile;

    /// <summary>
    /// Клас който ще работи със custom базата данни.
    /// </summary>
    public class CustomDBDataManager
        {
        /// <summary>
        /// Holds the series read from the last archive import; Import(uint, string) resets it to
        /// null and Import(string, bool, uint) sets it right after deserializing, even when that
        /// import then fails on an empty series list.
        /// </summary>
        private static SeriesCollection seriesImported = null;

        #region private Constants
        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private CustomDBDataManager()
            {
            }

        /// <summary>
        /// Names of the sub-folders and of the data file inside the archive; export writes them and
        /// import requires Images and Tiles.tile to be present after extraction.
        /// </summary>
        private const string IMAGES_FOLDER = "Images";
        private const string PATTERNS_FOLDER = "Patterns";
        private const string TILE_FILE_NAME = "Tiles.tile";

        #endregion

        /// <summary>
        /// Used as the dialog default extension, the name of the zip written by export, and the
        /// exact, case-sensitive extension that Import(uint, string) accepts.
        /// </summary>
        public const string TILES_FILE_EXTENSION = ".til";

        #region private Properties

        /// <summary>
        /// Shorthand for Get.TileDBManager; the class uses both forms for the same manager.
        /// </summary>
        private static TileDBManager tileDBManager
            {
            get { return Get.TileDBManager; }
            }

        #endregion

        #region public Properties

        /// <summary>
        /// Callers read the result of the last archive import here; only this class can assign it.
        /// </summary>
        public static SeriesCollection SeriesImported
            {
            get { return seriesImported; }
            private set { seriesImported = value; }
            }

        #endregion

        #region public methods
        /// <summary>
        /// Метод за Export на марка в custom database формат 
        /// </summary>
        /// <param name="brand">Марката за export.</param>
        public static bool Export(Brand brand)
            {
            // The brand overload passes an empty series name, so the proposed file name is just
            // the generated date prefix.
            string fileName = ShowSaveFileDialog("");
            if (string.IsNullOrEmpty(fileName))
                {
                // A null or empty name means the dialog was cancelled, and the caller learns it
                // through false.
                return false;
                }
            using (new WaitCursor())
                {
                // The wait cursor stays on only for the file work, not while the dialog is open.
                Export(brand, fileName);
                }
            return true;
            }
        /// <summary>
        /// Метод за Export на серия в custom database формат 
        /// </summary>
        /// <param name="series">Серията за export.</param>
        public static bool Export(Series series)
            {
            // A null series returns false before any dialog is shown.
            if (series == null)
                return false;

            string fileName = ShowSaveFileDialog(series.Name);

            if (string.IsNullOrEmpty(fileName))
                return false;

            using (new WaitCursor())
                Export(series, fileName);

            return true;
            }

        /// <summary>
        /// Shows a save dialog starting in the working directory and proposes GenerateFileName()
        /// plus the given series name; returns the chosen path or null when the user does not press
        /// OK.
        /// </summary>
        private static string ShowSaveFileDialog(string _seriesName)
            {
            System.Windows.Forms.SaveFileDialog diagSFile = new System.Windows.Forms.SaveFileDialog();
            diagSFile.InitialDirectory = ".";
            diagSFile.Filter = "Files til (*.til)|*.til|All files (*.*)|*.*";
            string _filename = GenerateFileName() + _seriesName;
            // The existence check looks only in the initial directory with the .til extension
            // added, and on a clash FileNameGenerator.GenerateNextFileName supplies the proposed
            // name instead.
            if (System.IO.File.Exists(System.IO.Path.Combine(diagSFile.InitialDirectory, _filename + TILES_FILE_EXTENSION)))
                {
                _filename = FileNameGenerator.GenerateNextFileName(System.IO.Path.Combine(diagSFile.InitialDirectory, _filename + TILES_FILE_EXTENSION));
                }
            diagSFile.FileName = _filename;
            if (diagSFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return null;

            return diagSFile.FileName;
            }

        /// <summary>
        /// Метод за export на марка в specified файл.
        /// </summary>
        /// <param name="brand">Марката за export.</param>
        /// <param name="fileName">Файла където трябва да е резултата.</param>
        public static void Export(Brand brand, string fileName)
            {
            // A null series collection tells the private Export to take all series and tiles of
            // the brand.
            Export(brand, null, fileName);
            }
        /// <summary>
        /// Метод за export на серия в specified файл.
        /// </summary>
        /// <param name="series">Серията за export.</param>
        /// <param name="fileName">Файла където трябва да е резултата.</param>
        public static void Export(Series series, string fileName)
            {
            // Wraps the single series in a collection so it goes through the same path as a brand
            // export, with the series' own brand.
            SeriesCollection seriesCollection = new SeriesCollection();
            seriesCollection.Add(series);
            Export(series.Brand, seriesCollection, fileName);
            }
        /// <summary>
        /// Builds the archive: collects series and tiles, copies images and patterns into the
        /// folder named after the file without extension, serializes the data, zips the folder into
        /// &lt;folder&gt;.til beside it and removes the folder. Series folder names are changed on
        /// the live series during the work and restored in the finally block.
        /// </summary>
        private static void Export(Brand brand, SeriesCollection seriesCollection, string fileName)
            {
            // With no collection given, the series come from the manager's GetSubset(brand, 1);
            // otherwise exactly the passed series are used.
            SeriesCollection SeriesAll = seriesCollection ?? Get.TileDBManager.Series.GetSubset(brand, 1);
            // Snapshot of ID, brand, name and folder name of each series, kept only so the finally
            // block can restore FolderName after it is rewritten below.
            SeriesCollection BrandSeries = new SeriesCollection();
            foreach (DictionaryEntry item in SeriesAll)
            {
                var series = item.Value as Series;
                if (series == null) continue;

                var tempSeries = new Series(series.SeriesID);
                tempSeries.Brand = series.Brand;
                tempSeries.Name = series.Name;
                tempSeries.FolderName = series.FolderName;
                BrandSeries.Add(tempSeries);
            }
            try
                {
                TileCollection tiles = new TileCollection();

                // A brand export takes all brand tiles at once; a series export merges the tiles
                // of every series with AddRangeUnique.
                if (seriesCollection == null)
                    {
                    tiles = Get.TileDBManager.GetTiles(brand);
                    }
                else
                    {
                    foreach (DictionaryEntry item in seriesCollection)
                        {
                        tiles.AddRangeUnique(Get.TileDBManager.GetTiles(item.Value as Series));
                        }
                    }
                // The export works on the results of Clone, because CopyTilesImagesToDirectory
                // rewrites ImageFileName on the tiles it handles.
                TileCollection tilesForExport = new TileCollection();
                foreach (var item in tiles)
                    {
                    tilesForExport.Add(item.Clone());
                    }
                // For a chosen file such as D:\out\Set.til the staging folder is D:\out\Set, with
                // Images and Patterns inside it.
                string patentialBrandFolder = Path.GetDirectoryName(fileName);
                string fileNameBrand = Path.GetFileNameWithoutExtension(fileName);
                string FilePath = patentialBrandFolder + "\\" + fileNameBrand;
                string imagesFolderPath = FilePath + "\\" + IMAGES_FOLDER;
                string patternsFolderPath = FilePath + "\\" + PATTERNS_FOLDER;
                CopyTilesImagesToDirectory(tilesForExport, imagesFolderPath);
                CopyTilePatternsToDirectory(brand, seriesCollection, patternsFolderPath);

                // Folder names are made file-system friendly with the same IOUtils call
                // CopyTilesImagesToDirectory uses, and this happens before SerializeTiles so the
                // names stored with the series match the image sub-folders.
                foreach (DictionaryEntry item in SeriesAll)
                {
                    var series = item.Value as Series;
                    if (series == null) continue;

                    series.FolderName = Priteza.Framework.Util.FileUtils.IOUtils.RemoveProhibitedCharsToSpecialSymbol(series.FolderName);
                }

                // The folder normally exists already, because copying the images created Images
                // below it; the check covers the case where nothing was created.
                if (!Directory.Exists(FilePath))
                    {
                    Directory.CreateDirectory(FilePath);
                    }
                SerializeTiles(tilesForExport, SeriesAll, FilePath + "\\" + TILE_FILE_NAME);
                ZipCompressionHelper zipHelper = new ZipCompressionHelper();
                // Zips the whole staging folder into <folder>.til next to it; the staging folder
                // is deleted only after the zip call returns, so a failing zip leaves it in place.
                zipHelper.CreateZip(Path.Combine(patentialBrandFolder, fileNameBrand + TILES_FILE_EXTENSION), FilePath, true, "", "*", false);
                Directory.Delete(FilePath, true);

                }
            finally
                {
                // Runs even when export fails, giving each live series back the folder name saved
                // in BrandSeries under the same SeriesID.
                foreach (DictionaryEntry item in SeriesAll)
                {
                    var series = item.Value as Series;
                    if (series == null) continue;

                    series.FolderName = BrandSeries.GetByID(series.SeriesID).FolderName;
                    }
                }
            }
        /// <summary>
        /// Writes two objects one after the other into the same stream, tiles first and series
        /// second; DeserializeTiles reads them in this order.
        /// </summary>
        private static void SerializeTiles(TileCollection tiles, SeriesCollection series, string xmlPath)
            {
            FileStream fs = new FileStream(xmlPath, FileMode.Create);
            if (fs != null)
                {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, tiles);
                bf.Serialize(fs, series);
                fs.Close();
                }
            }

        /// <summary>
        /// Copies each tile's image and its companion texture files into destPath\&lt;series
        /// folder&gt;, then points the tile's ImageFileName at the copied name. A failure on one
        /// tile is reported and the loop moves on.
        /// </summary>
        private static void CopyTilesImagesToDirectory(TileCollection tiles, string destPath)
            {
            if (!Directory.Exists(destPath))
                {
                Directory.CreateDirectory(destPath);
                }
            foreach (var item in tiles)
                {
                try
                    {
                    string imageFullPath = TileImageManager.GetTileFileName(item);

                    string fileName = System.IO.Path.GetFileName(imageFullPath);

                    // A tile whose image resolves to NothingFound.png has no image of its own and
                    // is left out, as is one with no file name.
                    if (fileName == "NothingFound.png")
                        continue;
                    if( null == fileName || fileName.Length == 0)
                        continue;

                    // The series folder name is sanitized here so it matches the FolderName that
                    // Export writes into the serialized series.
                    string seriesFoldername = Priteza.Framework.Util.FileUtils.IOUtils.RemoveProhibitedCharsToSpecialSymbol(item.Series.FolderName);

                    string seriesPath = Path.Combine(destPath, seriesFoldername);
                    if (!Directory.Exists(seriesPath))
                        {
                        Directory.CreateDirectory(seriesPath);
                        }

                    string destinationFile = Path.Combine(seriesPath, fileName);
                    List<string> CollectTextureFileNames = TileImageManager.GetTileImagesFileNames(item, false);

                    // CopyTileTextures may pick a different name when the destination already
                    // exists, so the tile takes its name from the returned path, without
                    // extension.
                    destinationFile = CopyTileTextures(destinationFile, CollectTextureFileNames);

                    item.ImageFileName = Path.GetFileNameWithoutExtension(destinationFile);

                    }
                catch (Exception ex)
                    {
                    ErrorManager.Report("CustomDBTool::CopyTilesImagesToDirectory", ex);
                    }

                }
            }
        /// <summary>
        /// Copies the pattern files of each series from the application patterns folder into
        /// destPath\&lt;series folder&gt;. Only the files at the top of each series folder are
        /// copied, and existing copies are overwritten.
        /// </summary>
        private static void CopyTilePatternsToDirectory(Brand brand, SeriesCollection seriesCol, string destPath)
            {
            if (!Directory.Exists(destPath))
                {
                Directory.CreateDirectory(destPath);
                }
            // A brand export arrives with no series collection, so the brand's series are looked
            // up here with GetSubset(brand).
            if (brand != null && seriesCol == null)
                {
                seriesCol = Get.TileDBManager.Series.GetSubset(brand);
                }

            if (seriesCol != null)
                {
                foreach (DictionaryEntry item in seriesCol)
                    {
                    var series = item.Value as Series;
                    if (series == null) continue;

                    // Source folder is PatternsPath followed by the brand folder name, a backslash
                    // and the series folder name.
                    String patternOfSeriesPath = Get.PritezaSettings.PatternsPath + series.Brand.FolderName +
                                                 "\\" + series.FolderName;
                    // A series is skipped when PictureFolderProcessor.PatternNameList finds no
                    // pattern in its folder.
                    if (PictureFolderProcessor.PatternNameList(patternOfSeriesPath).Count > 0)
                        {
                        try
                            {
                            string _path = destPath + "\\" + series.FolderName;
                            if (!Directory.Exists(_path))
                                {
                                Directory.CreateDirectory(_path);
                                }
                            string[] _fileList = Directory.GetFiles(patternOfSeriesPath);
                            foreach (var _fListItem in _fileList)
                                {
                                string _destFile = System.IO.Path.Combine(_path, System.IO.Path.GetFileName(_fListItem));
                                File.Copy(_fListItem, _destFile, true);
                                }
                            }
                        catch (Exception ex)
                            {
                            ErrorManager.Report("CustomDBTool::CopyTilePatternsToDirectory", ex);
                            }
                        }
                    }
                }
            }
        /// <summary>
        /// Copies a set of texture files into the folder of destinationFileName and returns the
        /// name the main image ends up with. For each source file it also looks for bump,
        /// reflection, glossiness, displacement and preview files made from the source name, and
        /// copies those that exist under names derived the same way from the destination.
        /// </summary>
        public static string CopyTileTextures(string destinationFileName, List<string> sourceFiles, bool overwrite = false)
            {
            bool _isFileExisted = false;
            bool _hasPostfixV1 = false;
            string _fileName = "";
            string _newFileName = "";
            // The local named Directory shadows System.IO.Directory, which is why the directory
            // calls below are written out in full.
            string Directory = System.IO.Path.GetDirectoryName(destinationFileName);

            if (!string.IsNullOrEmpty(Directory))
                {
                // A missing folder is created and no renaming is needed; the existing-file check
                // runs only when the folder already exists.
                if (!System.IO.Directory.Exists(Directory))
                    {
                    System.IO.Directory.CreateDirectory(Directory);
                    }
                else if (File.Exists(destinationFileName) && !overwrite)
                    {
                    // Checks for a name ending in _V1 plus a three-letter extension: for
                    // abc_V1.jpg the part before the extension is abc_V1., so the test passes.
                    if (destinationFileName.Substring(0, destinationFileName.Length - 3).EndsWith("_V1."))
                        {
                        _hasPostfixV1 = true;
                        // For abc_V1.jpg the stem becomes abc, the new stem is abc plus five hex
                        // characters from a new GUID, and the new name is that stem plus _V1.jpg.
                        _fileName = System.IO.Path.GetFileNameWithoutExtension(destinationFileName).Replace("_V1", "");
                        _newFileName = _fileName + System.Guid.NewGuid().ToString("N").Substring(1, 5);
                        destinationFileName = _newFileName + "_V1" + System.IO.Path.GetExtension(destinationFileName);
                        }
                    else
                        {
                        // Names without the _V1 ending are handed to
                        // FileNameGenerator.GenerateNextFileName for a different name.
                        destinationFileName = FileNameGenerator.GenerateNextFileName(destinationFileName);
                        }
                    // Remembered so every source file below is renamed in the same way as the main
                    // image.
                    _isFileExisted = true;

                    }
                }

            // Maps each source path to its destination; keying by source means a file listed
            // twice, or found both as a source and as another file's companion, is copied once.
            Dictionary<string, string> CollectFileNamesToCopy = new Dictionary<string, string>();

            foreach (var _file in sourceFiles)
                {
                try
                    {
                    // collect only texture files for a Tiles
                    string _destFileName = System.IO.Path.Combine(Directory, System.IO.Path.GetFileName(_file));
                    // In the _V1 case each file name has the old stem replaced by the new one, so
                    // companions keep sharing the main image's stem; otherwise each destination
                    // gets its own next name.
                    if (_isFileExisted && _hasPostfixV1)
                        {
                        _destFileName = System.IO.Path.Combine(Directory, System.IO.Path.GetFileName(_file).Replace(_fileName, _newFileName));
                        }
                    else if (_isFileExisted)
                        {
                        _destFileName = FileNameGenerator.GenerateNextFileName(_destFileName);
                        }

                    // Sources that do not exist are not queued, but their companions are still
                    // looked for.
                    if (!CollectFileNamesToCopy.ContainsKey(_file) && File.Exists(_file))
                        {
                        CollectFileNamesToCopy.Add(_file, _destFileName);
                        }

                    //BUMP
                    string tileImageSourceBump = IOUtils.AddPostfixToFilename(_file, "_map_bump");
                    if (!CollectFileNamesToCopy.ContainsKey(tileImageSourceBump) && File.Exists(tileImageSourceBump))
                        {
                        CollectFileNamesToCopy.Add(tileImageSourceBump, IOUtils.AddPostfixToFilename(_destFileName, "_map_bump"));
                        }

                    //REFLECTION
                    string tileImageSourceRefl = IOUtils.AddPostfixToFilename(_file, "_map_refl");
                    if (!CollectFileNamesToCopy.ContainsKey(tileImageSourceRefl) && File.Exists(tileImageSourceRefl))
                        {
                        CollectFileNamesToCopy.Add(tileImageSourceRefl, IOUtils.AddPostfixToFilename(_destFileName, "_map_refl"));
                        }

                    //SMOOTHNESS
                    string tileImageSourceSmoothness = IOUtils.AddPostfixToFilename(_file, "_map_glossy");
                    if (!CollectFileNamesToCopy.ContainsKey(tileImageSourceSmoothness) && File.Exists(tileImageSourceSmoothness))
                        {
                        CollectFileNamesToCopy.Add(tileImageSourceSmoothness, IOUtils.AddPostfixToFilename(_destFileName, "_map_glossy"));
                        }

                    //DISPLACEMENT
                    string tileImageSourceDisp = IOUtils.AddPostfixToFilename(_file, "_map_displ");
                    if (!CollectFileNamesToCopy.ContainsKey(tileImageSourceDisp) && File.Exists(tileImageSourceDisp))
                        {
                        CollectFileNamesToCopy.Add(tileImageSourceDisp, IOUtils.AddPostfixToFilename(_destFileName, "_map_displ"));
                        }

                    //PREVIEW
                    string tileImageSourcePreview = IOUtils.AddPostfixToFilename(_file, "_preview").Replace(System.IO.Path.GetExtension(_file), "");
                    if (!CollectFileNamesToCopy.ContainsKey(tileImageSourcePreview) && File.Exists(tileImageSourcePreview))
                        {
                        CollectFileNamesToCopy.Add(tileImageSourcePreview, IOUtils.AddPostfixToFilename(_destFileName, "_preview").Replace(System.IO.Path.GetExtension(_file), ""));
                        }
                    }
                catch (IOException)
                    {
                    }
                }
            // Copying happens only after all names are collected; with overwrite false, File.Copy
            // throws IOException when the destination exists, and that file is skipped without
            // notice.
            foreach (var _file in CollectFileNamesToCopy)
                {
                try
                    {
                    if (File.Exists(_file.Key))
                        File.Copy(_file.Key, _file.Value, overwrite);
                    }
                catch (IOException)
                    {
                    }
                }
            // Callers use this returned name, not the one they passed, as the tile's image name.
            return destinationFileName;
            }

        /// <summary>
        /// Метод за import на марка в база данни.
        /// </summary>
        /// <param name="pathToFile">Път към файла който да се import-ва.</param>
        public static bool Import(uint brandID, string pathToFile)
            {
            using (new WaitCursor())
                {
                // Only a path ending exactly in .til is accepted; anything else returns false
                // before any file work.
                if (Path.GetExtension(pathToFile) != TILES_FILE_EXTENSION)
                    {
                    return false;
                    }
                // Cleared first so a caller never sees series from an earlier import after this
                // one fails early.
                SeriesImported = null;
                return Import(pathToFile, false, brandID);
                }
            }

        /// <summary>
        /// Imports a .til archive into the brand targetBrandID. Returns false when the file, the
        /// data file or the image folder is missing or the archive holds no series; the temporary
        /// extraction folder is always removed.
        /// </summary>
        public static bool Import(string fileName, bool replace, uint targetBrandID)
            {

            // A name given without extension is retried with .til added.
            if (!File.Exists(fileName))
                {
                fileName = fileName + TILES_FILE_EXTENSION;
                if (!File.Exists(fileName))
                    return false;
                }
            string importPath = string.Empty;
            try
                {
                string temporaryPath = Path.Combine(Get.PritezaSettings.TempPath, "ImportTiles");
                // Each archive is extracted into TempPath\ImportTiles\Temp_<archive name>.
                importPath = Path.Combine(temporaryPath, "Temp_" + Path.GetFileNameWithoutExtension(fileName));
                if (!Directory.Exists(temporaryPath))
                    {
                    Directory.CreateDirectory(temporaryPath);
                    }

                // extract
                ZipCompressionHelper zipHelper = new ZipCompressionHelper();
                zipHelper.ExtractZip(fileName, importPath, "", "*");

                string extractedFilesPath = importPath + "\\" + IMAGES_FOLDER;
                string extractedPatternsPath = importPath + "\\" + PATTERNS_FOLDER;
                string tileFileName = importPath + "\\" + TILE_FILE_NAME;
                // An archive without Tiles.tile or an Images folder is rejected; the finally block
                // still deletes what was extracted.
                if (!File.Exists(tileFileName) || !Directory.Exists(extractedFilesPath))
                    {
                    return false;
                    }
                TileCollection tiles = null;
                SeriesCollection series = null;

                // Reads tiles first, then series, the order SerializeTiles wrote them.
                DeserializeTiles(ref tiles, ref series, tileFileName);
                seriesImported = series;


                bool canImport = true;
                if (series == null || series.Count == 0)
                    {
                    canImport = false;
                    }

                if (!canImport)
                    {
                    // Deleted here before returning; the finally block checks for the folder
                    // first, so it does not try a second time.
                    Directory.Delete(importPath, true);
                    return false;
                    }

                var brand = Get.TileDBManager.Brands.GetByID(targetBrandID);

                // Series and tiles exported from another brand are moved to the target brand, so
                // later matching and storing happen under targetBrandID.
                foreach (DictionaryEntry item in series)
                {
                    var kvPair = item.Value as Series;
                    if (kvPair == null) continue;

                    if (kvPair.Brand.BrandID != targetBrandID)
                        kvPair.Brand = brand;
                }

                foreach (var item in tiles)
                    {
                    if (item != null && item.Brand.BrandID != targetBrandID)
                        {
                        item.Brand = brand;
                        // The tile's own Series is moved as well, because GetSeriesByName matches
                        // on the brand ID of tile.Series.
                        item.Series.Brand = item.Brand;
                        }
                    }

                // With replace, the imported series' tile sets, tiles and series rows are deleted
                // before writing; the archive path through Import(uint, string) always passes
                // false.
                if (replace)
                    {
                    DeleteDataFromDB(series);
                    }
                // Series go in before tiles so that tiles can be bound to stored series by name in
                // UpdateOneTileInDB.
                UpdateSeries(series);
                // Only tiles not already present are written; matched tiles keep their stored
                // data.
                UpdateTiles(tiles, extractedFilesPath);
                CopyTilePatternsToAppPatternFolder(brand, extractedPatternsPath);
                }

            finally
                {
                if (Directory.Exists(importPath))
                    {
                    Directory.Delete(importPath, true);
                    }
                }

            return true;
            }

        /// <summary>
        /// Copies each series sub-folder of the extracted Patterns folder into PatternsPath plus
        /// the brand folder name, overwriting files with the same name. One try covers the whole
        /// loop, so the first error is reported and the remaining folders are not copied.
        /// </summary>
        private static void CopyTilePatternsToAppPatternFolder(Brand brand, string importPath)
            {
            if (!Directory.Exists(importPath))
                {
                return;
                }
            string patternPath = Get.PritezaSettings.PatternsPath + brand.FolderName;
            try
                {
                string[] patternFolders = Directory.GetDirectories(importPath);
                foreach (var pFolder in patternFolders)
                    {
                    string folderName = System.IO.Path.GetFileName(pFolder);
                    string destFolder = patternPath + "\\" + folderName;
                    if (!Directory.Exists(destFolder))
                        {
                        Directory.CreateDirectory(destFolder);
                        }
                    string[] filesForCopy = Directory.GetFiles(pFolder);
                    foreach (var file in filesForCopy)
                        {
                        string _destFile = System.IO.Path.Combine(destFolder, System.IO.Path.GetFileName(file));
                        File.Copy(file, _destFile, true);
                        }
                    }
                }
            catch (Exception ex)
                {
                ErrorManager.Report("CustomDBTool::SavePatterns", ex);
                }
            }

        /// <summary>
        /// Метод за import на специфичен TileCollection в базата данни
        /// </summary>
        /// <param name="tiles">
        /// Това е специфичен TileCollection
        /// </param>
        public static bool Import(TileCollection tiles, SeriesCollection series, SeriesGroupCollection seriesGroups, uint brandID, bool calculateDominantColors = true)
            {
            // Data is accepted only when the series collection is not empty and the entry read
            // with key 0u exists and belongs to brandID; other entries are not checked.
            bool canImport = true;
            if (series == null || series.Count == 0)
                {
                canImport = false;
                }
            else if (series[0u] == null || series[0u].Brand.BrandID != brandID)
                {
                canImport = false;
                }

            if (!canImport)
                {
                return false;
                }
            // Groups come first so that series can refer to them, and series come before tiles.
            UpdateSeriesGroups(seriesGroups);
            // Series are written with replace, so matched series are updated too, unlike the
            // archive import.
            UpdateSeries(series, true);
            // This overload writes every tile, updating matched ones and inserting new ones.
            UpdateTiles(tiles, calculateDominantColors);
            return true;
            }
        /// <summary>
        /// Reads the two objects back from the data file, tiles first and series second. The binder
        /// is set to a DocumentSerializationBinder before either call.
        /// </summary>
        private static void DeserializeTiles(ref TileCollection tiles, ref SeriesCollection series, string xmlPath)
            {
            FileStream fs = new FileStream(xmlPath, FileMode.Open);
            if (fs != null)
                {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DocumentSerializationBinder();
                tiles = (TileCollection)bf.Deserialize(fs);
                series = (SeriesCollection)bf.Deserialize(fs);
                fs.Close();
                }
            }
        /// <summary>
        /// Генерира име на файла.
        /// </summary>
        public static string GenerateFileName()
            {
            // Takes the current date's default string form, removes dots, keeps the first eight
            // characters and removes slashes; for a culture that writes day.month.year with a
            // four-digit year this leaves eight digits, followed by Tiles.
            return DateTime.Now.Date.ToString().Replace(".", "").Substring(0, 8).Replace("/", "") + "Tiles";
            }
        #endregion

        #region Private methods
        /// <summary>
        /// Метод който ще извика метода за изтриване на информацията от базата данни.
        /// </summary>
        /// <param name="seriesInfo">Колекция от данни</param>
        private static void DeleteDataFromDB(SeriesCollection seriesInfo)
            {
            // Every value is cast to Series; tile sets of the series are deleted first, then its
            // tiles, then the series row itself.
            foreach (DictionaryEntry series in seriesInfo)
                {
                TileSetCollection tileDesigns = TilesetManager.Instance.GetTileSets((Series)series.Value, false);
                if (tileDesigns != null && tileDesigns.Count > 0)
                    {
                    TilesetManager.Instance.DeleteTileSets(tileDesigns);
                    }
                tileDBManager.DeleteTiles((Series)series.Value);
                tileDBManager.DeleteSeries((Series)series.Value);
                }
            }

        /// <summary>
        /// Stores incoming series groups that have no match among the groups of the first group's
        /// brand, matching on brand ID and case-insensitive name. A matched group takes the stored
        /// ID and is not written.
        /// </summary>
        private static void UpdateSeriesGroups(SeriesGroupCollection seriesGroupCollection)
            {
            if (seriesGroupCollection == null)
                return;

            // The existing groups are read once, for the brand of the first incoming group only.
            SeriesGroupCollection seriesGroupList = Get.TileDBManager.SeriesGroups.GetSubsetByBrandID(seriesGroupCollection[0].Brand.BrandID);

            foreach (var seriesGroupForAdd in seriesGroupCollection)
                {
                bool seriesGroupIsExist = false;

                foreach (var seriesGroupInList in seriesGroupList)
                    {
                    if (CheckSeriesGroupBeEqual(seriesGroupForAdd, seriesGroupInList))
                        {
                        seriesGroupIsExist = true;
                        seriesGroupForAdd.SetSeriesGroupID(seriesGroupInList.SeriesGroupID);
                        break;
                        }
                    }

                if (!seriesGroupIsExist)
                    {
                    UpdateOneSeriesGroup(seriesGroupForAdd);
                    }
                }
            }
        /// <summary>
        /// Matches each incoming series against the stored series of the first entry's brand and
        /// gives it the stored ID when found, or 0 when not. New series are always written and
        /// matched ones only when replace is true.
        /// </summary>
        private static void UpdateSeries(SeriesCollection seriesCollection, bool replace = false)
            {
            if (seriesCollection == null) return;

            SeriesCollection seriesList = null;

            // The entry with key 0u decides which brand's series are loaded, so all entries are
            // expected to share that brand.
            seriesList = Get.TileDBManager.Series.GetSubset(seriesCollection[0u].Brand);

            foreach (DictionaryEntry seriesForAdd in seriesCollection)
            {
                var series = seriesForAdd.Value as Series;
                if (series == null) continue;

                bool seriesIsExist = false;

                foreach (DictionaryEntry item in seriesList)
                {
                    Series seriesInList = item.Value as Series;
                    if (seriesInList == null) continue;

                    if (CheckSeriesBeEqual(series, seriesInList))
                    {
                        seriesIsExist = true;
                        series.SetSeriesID(seriesInList.SeriesID);
                        break;
                    }
                }

                if (!seriesIsExist)
                {
                    // ID 0 marks the series as new for UpdateOneSeriesInDB.
                    series.SetSeriesID(0);
                }
                if (!seriesIsExist || replace)
                {
                    UpdateOneSeriesInDB(series);
                }
            }
            }
        /// <summary>
        /// Used by archive import: matches tiles against the stored tiles of the first tile's brand
        /// and inserts only the ones not found, copying their images from destinationDir. Returns
        /// false only for a null collection.
        /// </summary>
        private static bool UpdateTiles(TileCollection tilesCollection, string destinationDir)
            {
            if (tilesCollection == null) return false;

            TileCollection tilesList = null;

            tilesList = Get.TileDBManager.GetTiles(tilesCollection[0].Brand);
            foreach (var tileForAdd in tilesCollection)
                {

                bool tileIsExist = false;
                foreach (var tileInList in tilesList)
                    {
                    if (CheckTileBeEqual(tileForAdd, tileInList))
                        {
                        tileIsExist = true;
                        tileForAdd.SetTileID(tileInList.TileID);
                        break;
                        }
                    }
                if (!tileIsExist)
                    {
                    // Reset to 0 so UpdateOneTileInDB inserts the tile instead of writing over an
                    // ID from the source database.
                    tileForAdd.SetTileID(0);
                    UpdateOneTileInDB(tileForAdd, destinationDir, true);
                    }
                }
            return true;
            }
        /// <summary>
        /// Used by the collection import: writes every tile, matched or new, and prints how many
        /// were added, updated or not stored. UpdateOneTileInDB returns 0 for not stored, 1 for
        /// updated and 2 for added.
        /// </summary>
        private static bool UpdateTiles(TileCollection tilesCollection, bool calculateDominantColors = true)
            {
            if (tilesCollection == null) return false;

            TileCollection tilesList = null;

            tilesList = Get.TileDBManager.GetTiles(tilesCollection[0].Brand);
            int numNotOkTiles = 0;
            int numOkTiles = 0;
            int numUpdateTiles = 0;
            foreach (var tileForAdd in tilesCollection)
                {

                bool tileIsExist = false;
                foreach (var tileInList in tilesList)
                    {
                    if (CheckTileBeEqual(tileForAdd, tileInList))
                        {
                        tileIsExist = true;
                        tileForAdd.SetTileID(tileInList.TileID);
                        break;
                        }
                    }
                if (!tileIsExist)
                    {
                    tileForAdd.SetTileID(0);
                    }
                // No image directory is passed, so images are left where the tiles point and the
                // tile's Series is kept as given.
                int _res = UpdateOneTileInDB(tileForAdd, null, calculateDominantColors);
                switch (_res)
                    {
                    case 0:
                        System.Console.WriteLine("Tile Not Imported: " + tileForAdd.Series.Name + " : " + tileForAdd.OrderNumber);
                        numNotOkTiles++;
                        break;
                    case 1:
                        numUpdateTiles++;
                        break;
                    case 2:
                        numOkTiles++;
                        break;
                    default:
                        break;
                    }
                }
            System.Console.WriteLine("----------------------------------");
            System.Console.WriteLine("Import status:");
            System.Console.WriteLine("----------------------------------");
            System.Console.WriteLine("Added new tiles: " + numOkTiles);
            System.Console.WriteLine("Updated tiles: " + numUpdateTiles);
            System.Console.WriteLine("Not added: " + numNotOkTiles);
            return true;
            }

        /// <summary>
        /// Stores one tile and reports 0 when nothing was stored, 1 when an existing row was
        /// updated and 2 when a new one was added. With destinationDir it first binds the tile to a
        /// stored series and copies its images.
        /// </summary>
        private static int UpdateOneTileInDB(Tile tile, string destinationDir, bool calculateDominantColors = true)
            {
            if (destinationDir != null)
            {
                // The folder name from the archive is kept before the series is swapped, because
                // the extracted images lie under that folder.
                string oldSeriesFolderName = tile.Series.FolderName;

                // The tile is rebound to the stored series with the same name and brand; without
                // one it returns 0 and is not stored.
                tile.Series = GetSeriesByName(tile);

                if (tile.Series == null)
                    return 0;

                string _destinationCopyFileName = GetTileImageFileName(tile, destinationDir, oldSeriesFolderName);

                // An image that cannot be found gives an empty name here.
                tile.ImageFileName = System.IO.Path.GetFileNameWithoutExtension(_destinationCopyFileName);
                }

            if (tile.TileStyle != null)
                {
                // The style is replaced by the stored style of the same name, created first if
                // none exists.
                tile.TileStyle = GetTileStyleByName(tile.TileStyle.Name);
                }
            // A format with ID 0 goes through UpdateFormat before the tile is stored.
            if (tile.Format != null && tile.Format.FormatID == 0)
                {
                tileDBManager.UpdateFormat(tile.Format);
                }
            // An ID that no longer exists in the database is treated like a new tile and reset to
            // 0 before storing.
            if (tile.TileID != 0 && tileDBManager.ExistTile(tile.TileID))
                {
                if (tileDBManager.UpdateTile(tile, true, calculateDominantColors) > 0)
                    {
                    return 1;
                    }
                }
            else
                {
                tile.SetTileID(0);
                if (tileDBManager.UpdateTile(tile, true, calculateDominantColors) > 0)
                    {
                    return 2;
                    }
                }
            return 0;
            }
        /// <summary>
        /// Compares names case-insensitively; with no match a new style with ID 0 and this name is
        /// appended and returned.
        /// </summary>
        private static TileStyle GetTileStyleByName(string tileStyleName)
            {
            TileStyleCollection tileStyles = tileDBManager.GetTileStyles();
            foreach (TileStyle tileStyle in tileStyles)
                {
                if (tileStyle.Name.ToLowerInvariant() == tileStyleName.ToLowerInvariant())
                    {
                    return tileStyle;
                    }
                }
            TileStyle newTileStyle = new TileStyle(0);
            newTileStyle.Name = tileStyleName;
            tileDBManager.AppendTileStyle(newTileStyle);
            return newTileStyle;
            }


        /// <summary>
        /// Get source and destination images files. 
        /// </summary>
        private static string GetTileImageFileName(Tile tile, string destinationDir, string oldSeriesFolderName)
            {
            
            string imagePath = null;

            List<string> CollectTextureFileNames = new List<string>();

            if(tile.AdvancedMaterial == null)
                {
                // A tile without AdvancedMaterial has one image under its old series folder, tried
                // as .jpg first and then as .png.
                string imageFileName = tile.ImageFileName;

                string sourcePath = destinationDir + "\\" + oldSeriesFolderName + "\\" + imageFileName + ".jpg";
                string sourcePathPng = destinationDir + "\\" + oldSeriesFolderName + "\\" + imageFileName + ".png";

                if (File.Exists(sourcePath))
                    {
                    imagePath = sourcePath;
                    }
                else if (File.Exists(sourcePathPng))
                    {
                    imagePath = sourcePathPng;
                    }
                else
                    {
                    return "";
                    }
                
                CollectTextureFileNames.Add(imagePath);
                }
            else
                {
                // With AdvancedMaterial the main image is the diffuse map file, and the files of
                // every map of the main and variation materials are collected.
                string SourceMaterialsPath = destinationDir + "\\" + oldSeriesFolderName;

                TileImageTextureSource DiffuseMap = tile.AdvancedMaterial.DiffuseMap as TileImageTextureSource;
                if (DiffuseMap != null)
                    {
                    imagePath = SourceMaterialsPath + "\\" + System.IO.Path.GetFileName(DiffuseMap.RelativeFilename);
                    }

                // Get Main Material image paths
                // Diffuse image path, Reflection image path, GlossyMap image path, DisplacementMap image path
                CollectTextureFileNames.AddRange(CollectAllImagePathsFromSourcePath(tile.AdvancedMaterial, SourceMaterialsPath));

                if (tile.VariationMaterials != null)
                    {
                    foreach (Material variationMaterial in tile.VariationMaterials)
                        {
                        CollectTextureFileNames.AddRange(CollectAllImagePathsFromSourcePath(variationMaterial, SourceMaterialsPath));
                        }
                    }
                }
            
            if (string.IsNullOrEmpty(imagePath))
                {
                return string.Empty;
                }
            
            // Built from the tile's Series, which UpdateOneTileInDB has already swapped for the
            // stored series.
            string destinationCopyFileName = Get.PritezaSettings.TileImagesPath + tile.Series.Brand.FolderName + 
                                            "\\" + tile.Series.FolderName + 
                                            "\\" + System.IO.Path.GetFileName(imagePath);

            string imagePathDirectory = Path.GetDirectoryName(imagePath);
            if ((imagePathDirectory != null) && (!Directory.Exists(imagePathDirectory)))
                {
                Directory.CreateDirectory(imagePathDirectory);
                }

            string fileName = System.IO.Path.GetFileName(imagePath);
            // A name holding _V1 or _v1 after its first character also brings in the names
            // TileImageManager.GetTileImagesNames returns for it.
            if (fileName.IndexOf("_V1") > 0 || fileName.IndexOf("_v1") > 0 )
                {
                CollectTextureFileNames.AddRange(TileImageManager.GetTileImagesNames(imagePath, tile));
                }

            // all destination paths
            return CopyTileTextures(destinationCopyFileName, CollectTextureFileNames, overwrite: true);
            
            }

        /// <summary>
        ///     Циклично сканиране са всички files които са частта от материала
        /// </summary>
        /// <returns> A list of files avtailable in a material</returns>
        private static List<string> CollectAllImagePathsFromSourcePath(Material material, string sourcePath)
            {
            
            List<string> Filelist = new List<string>();

            TileImageTextureSource tileDiffuseMap = material.DiffuseMap as TileImageTextureSource;
            TileImageTextureSource tileReflectionMap = material.ReflectionMap as TileImageTextureSource;
            TileImageTextureSource tileGlossinessMap = material.GlossinessMap as TileImageTextureSource;
            TileImageTextureSource tileBumpMap = material.BumpMap as TileImageTextureSource;
            TileImageTextureSource tileDisplacementMap = material.DisplacementMap as TileImageTextureSource;
            TileImageTextureSource tileNormalMap = material.NormalMap as TileImageTextureSource;
            TileImageTextureSource tileAmbientOclussionMap = material.AmbientOcclusionMap as TileImageTextureSource;
            

            if (tileDiffuseMap != null)
                {
                // The diffuse map is named from RelativeFilename, the other maps from Filename.
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileDiffuseMap.RelativeFilename));
                }
            if (tileReflectionMap != null)
                {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileReflectionMap.Filename));
                }
            if (tileGlossinessMap != null)
                {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileGlossinessMap.Filename));
                }
            if (tileBumpMap != null)
                {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileBumpMap.Filename));
                }
            if (tileNormalMap != null)
                {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileNormalMap.Filename));
                }
            if (tileDisplacementMap != null)
                {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileDisplacementMap.Filename));
                }
            if (tileAmbientOclussionMap != null)
            {
                Filelist.Add(sourcePath + "\\" + System.IO.Path.GetFileName(tileAmbientOclussionMap.Filename));
            }

            return Filelist;
            }
        /// <summary>
        /// A group whose ID is not found in the database is reset to 0 before being passed to
        /// UpdateSeriesGroup.
        /// </summary>
        private static void UpdateOneSeriesGroup(SeriesGroup seriesGroupForAdd)
            {
            if (Get.TileDBManager.SeriesGroups.GetByID(seriesGroupForAdd.SeriesGroupID) == null)
                {
                seriesGroupForAdd.SetSeriesGroupID(0);
                }
            tileDBManager.UpdateSeriesGroup(seriesGroupForAdd);
            }
        /// <summary>
        /// A series whose ID is not found in the database is reset to 0 before being passed to
        /// UpdateSeries.
        /// </summary>
        private static void UpdateOneSeriesInDB(Series series)
            {
            if (tileDBManager.Series.GetByID(series.SeriesID) == null)
                {
                series.SetSeriesID(0);
                }
            tileDBManager.UpdateSeries(series);
            }
        /// <summary>
        /// Returns the first stored series with the tile's series name, compared
        /// case-insensitively, and the same brand ID, or null when none matches.
        /// </summary>
        private static Series GetSeriesByName(Tile tile)
            {
            if (tile == null) return null;

            foreach (DictionaryEntry item in tileDBManager.Series)
            {
                var series = item.Value as Series;
                if (series == null) continue;

                if (series.Name.ToLowerInvariant() == tile.Series.Name.ToLowerInvariant() &&
                    series.Brand.BrandID == tile.Series.Brand.BrandID)
                {
                    return series;
                }
            }
            return null;
            }
        /// <summary>
        /// Tiles count as equal when order number and series name match case-insensitively and the
        /// description matches exactly.
        /// </summary>
        private static bool CheckTileBeEqual(Tile tileForAdd, Tile tileInList)
            {
            if (tileForAdd.OrderNumber.ToLowerInvariant() == tileInList.OrderNumber.ToLowerInvariant() &&
                tileForAdd.Description == tileInList.Description &&
                tileForAdd.Series.Name.ToLowerInvariant() == tileInList.Series.Name.ToLowerInvariant())
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// Series count as equal on brand ID and case-insensitive name; groups are compared by name
        /// only when both sides have one.
        /// </summary>
        private static bool CheckSeriesBeEqual(Series seriesForAdd, Series seriesInList)
            {
            if (seriesForAdd.Brand.BrandID == seriesInList.Brand.BrandID &&
                seriesForAdd.Name.ToLowerInvariant() == seriesInList.Name.ToLowerInvariant())
                {
                if (seriesForAdd.SeriesGroup == null || seriesInList.SeriesGroup == null)
                    {
                    return true;
                    }
                else if (seriesForAdd.SeriesGroup.Name.ToLowerInvariant() == seriesInList.SeriesGroup.Name.ToLowerInvariant())
                    {
                    return true;
                    }
                }
            return false;
            }
        /// <summary>
        /// Groups count as equal on brand ID and case-insensitive name.
        /// </summary>
        private static bool CheckSeriesGroupBeEqual(SeriesGroup seriesGroupForAdd, SeriesGroup seriesGroupInList)
            {
            if (seriesGroupForAdd.Brand.BrandID == seriesGroupInList.Brand.BrandID &&
                seriesGroupForAdd.Name.ToLowerInvariant() == seriesGroupInList.Name.ToLowerInvariant())
                {
                return true;
                }
            return false;
            }

        #endregion
        }
    }
