/*
 * Stores tile sets as binary-serialized files and reads them back. Files sit under the tiles root
 * path in a TileSets or CustomSets folder, with one subfolder per brand. A single lazily created
 * instance holds a map from database tile set IDs to stored IDs. The map is loaded once from the
 * TileSetCacheIDs file and rewritten after tile sets are moved out of the tile database. That move
 * runs on a background task. While it runs, the savingThread flag makes every file load return
 * null, so listing and lookup methods return nothing during the move. Loaders can optionally fill
 * each set's Tiles from the tile database by tile ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Document.Selectors
{
    public class TilesetManager
    {
        /// <summary>
        /// Created on first use of Instance; creating it reads the ID map file from disk.
        /// </summary>
        static TilesetManager mInstance;

        /// <summary>
        /// Maps a database tile set ID to the stored ID that GetTileSet passes on to
        /// GetTileSetByID. ConvertDBSetToFileIfNeeded adds to it.
        /// </summary>
        Dictionary<UInt32, String> mTileSetIDs;
        string iDListFilePath = "TileSetCacheIDs";
        /// <summary>
        /// Set for as long as the background conversion runs; LoadSetFromFile returns null while it
        /// is true.
        /// </summary>
        bool savingThread;
        private TilesetManager()
        {
            mTileSetIDs = GetTileSetIDs();
        }

        public static TilesetManager Instance
        {
            get { return mInstance ?? (mInstance = new TilesetManager()); }
        }

        /// <summary>
        /// Writes the set to &lt;root&gt;\TileSets or &lt;root&gt;\CustomSets, in a folder named
        /// after the main series' brand. rootPath, when given, replaces the configured tiles root.
        /// Returns false when a folder cannot be created, when the set has no main series or brand,
        /// or when serialization fails. Throws when set is null.
        /// </summary>
        public bool SaveTileset(TileSet set, String rootPath = "")
        {
            if (set == null)
            {
                throw new ArgumentNullException("set");
            }

            string TileSetsPath = set.IsCustom ? CustomTileSetPath : TileSetPath;
            if (!string.IsNullOrEmpty(rootPath))
                TileSetsPath = set.IsCustom ? Path.Combine(rootPath, "CustomSets") : Path.Combine(rootPath, "TileSets");

            if (!CreateDirectoryIfNecessary(TileSetsPath))
                return false;

            if(set.MainSeries?.Brand == null)
                return false;


            string brandFolderName = set.MainSeries.Brand.FolderName;
            string filePath = Path.Combine(TileSetsPath, brandFolderName);

            if(!CreateDirectoryIfNecessary(filePath))
                return false;

            string fileName = string.Empty;
            // Only a set without a FileName gets a new name, built from its Name. A set that
            // already has one overwrites its file in place because of FileMode.Create.
            if(string.IsNullOrEmpty(set.FileName))
            {
                string name = set.Name;

                if (!String.IsNullOrEmpty(name))
                    name = MakeValidFileName(name);

                // The result is a full path with no extension. FileName then stores only the last
                // part of it, so a later save resolves to the same file.
                fileName = ProvideUniqueNameForTileset(filePath, name);

                set.FileName = Path.GetFileNameWithoutExtension(fileName);

            }
            else
                fileName = Path.Combine(filePath, set.FileName);

            // Called before serializing so the stored tile IDs match the current tiles.
            // UpdateTileCollection later resolves tiles from those IDs.
            set.UpdateTileID();

            var context = new StreamingContext(StreamingContextStates.File);
            var binaryReader = new BinaryFormatter() { Context = context };

            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create))
                {
                    binaryReader.Serialize(stream, set);
                }
            }
            catch(SerializationException e)
            {
                ErrorManager.Report("TilesetManager.CreateNewSet", "The serializationStream supports seeking, but its length is 0.", e);
                return false;
            }
            catch(System.Security.SecurityException e)
            {
                ErrorManager.Report("TilesetManager.CreateNewSet", "The caller does not have the required permission.", e);
                return false;
            }
            catch(Exception e)
            {
                ErrorManager.Report("TilesetManager.CreateNewSet", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Swaps each character that the platform does not allow in file names for an underscore,
        /// keeping the length. For example "A/B" becomes "A_B".
        /// </summary>
        public string MakeValidFileName(string name)
        {
            StringBuilder builder = new StringBuilder();

            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach(char c in name)
            {
                if(!invalidChars.Contains(c))
                    builder.Append(c);
                else
                    builder.Append("_");
            }

            return builder.ToString();
        }


        /// <summary>
        /// Always uses the configured roots, never a custom rootPath. Needs MainSeries.Brand to be
        /// set, since it is read without a check. Returns silently when the brand folder is
        /// missing, FileName is empty or the file does not exist. Delete errors are reported and
        /// swallowed.
        /// </summary>
        public void DeleteTileSet(TileSet set)
        {

            if (set == null)
            {
                throw new ArgumentNullException("set");
            }

            string tileSetPath = set.IsCustom ? CustomTileSetPath : TileSetPath;
            string brandFolderName = set.MainSeries.Brand.FolderName;
            string filePath = Path.Combine(tileSetPath, brandFolderName);

            if (Directory.Exists(filePath) == false || String.IsNullOrEmpty(set.FileName))
                return;

            try
            {
                string fullName = Path.Combine(filePath, set.FileName);

                if (File.Exists(fullName))
                {
                    File.Delete(fullName);
                }
            }

            catch (Exception e)
            {
                ErrorManager.Report("TilesetManager.LoadSetFromFile", e);
                return;
            }

        }

        public void DeleteTileSets(TileSetCollection tilesets)
        {
            foreach (var set in tilesets)
            {
                DeleteTileSet(set);
            }
        }

        /// <summary>
        /// Adds each tile found in the tile database to the set's Tiles, in ID order. IDs with no
        /// tile are skipped. Tiles is appended to and not cleared first.
        /// </summary>
        public void UpdateTileCollection(Priteza.Datamodel.Tiles.TileSet tileSet)
        {
            var tileIDs = tileSet.GetTileIDs();
            foreach(UInt32 item in tileIDs)
            {
                Tile tile = Get.TileDBManager.GetTileByID(item);
                if (tile != null)
                    tileSet.Tiles.Add(new TSetTileContainer(tile)); ;
            }
        }

        /// <summary>
        /// Joins with a literal backslash, so this is a Windows-style path under the tiles root.
        /// </summary>
        public static string TileSetPath
        {
            get
            {
                return Framework.Instance.PritezaSettings.TilesRootPath + @"\TileSets";
            }
        }

        public static string CustomTileSetPath
        {
            get
            {
                return Framework.Instance.PritezaSettings.TilesRootPath + @"\CustomSets";
            }
        }


        /// <summary>
        /// Collects one brand folder's sets: standard sets first, then custom ones.
        /// </summary>
        TileSetCollection GetTileSets(String setFolderName)
        {
            TileSetCollection ret = new TileSetCollection();

            ret.AddRange(GetSetsForDatabase(Path.Combine(TileSetPath, setFolderName), false));
            ret.AddRange(GetSetsForDatabase(Path.Combine(CustomTileSetPath, setFolderName), true));


            return ret;
        }

        /// <summary>
        /// Loads every file in the folder and skips files that fail to load. IsCustom comes from
        /// the argument and not from the file, so the folder decides it. A missing folder gives an
        /// empty collection.
        /// </summary>
        public TileSetCollection GetSetsForDatabase(string setsFolderName, bool customSet)
        {
            if (System.IO.Directory.Exists(setsFolderName) == false)
                return new TileSetCollection();

            TileSetCollection ret = new TileSetCollection();

            foreach (string file in System.IO.Directory.GetFiles(setsFolderName))
            {
                TileSet tmpSet = LoadSetFromFile(file);
                if (tmpSet == null)
                    continue;

                tmpSet.IsCustom = customSet;
                ret.Add(tmpSet);
            }
            return ret;
        }

        /// <summary>
        /// Uses DocumentSerializationBinder to resolve types while deserializing. FileName is set
        /// from the file's name so a later SaveTileset or DeleteTileSet targets the same file. A
        /// failed read is reported and gives null.
        /// </summary>
        private TileSet LoadSetFromFile(String fileName)
        {
            if (savingThread)
                return null;
            if (System.IO.File.Exists(fileName) == false)
                return null;

            var context = new StreamingContext(StreamingContextStates.File);
            var binaryReader = new BinaryFormatter() { Context = context }; ;
            binaryReader.Binder = new DocumentSerializationBinder();

            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                TileSet tileSet = null;
                try
                {
                    tileSet = (TileSet)binaryReader.Deserialize(stream);
                    tileSet.FileName = Path.GetFileNameWithoutExtension(fileName);
                }
                catch (Exception e)
                {
                    ErrorManager.Report("TilesetManager.LoadSetFromFile", e);
                }

                return tileSet;
            }
        }

        /// <summary>
        /// Returns true if the folder exists or could be created. Creation errors are reported and
        /// give false.
        /// </summary>
        private static bool CreateDirectoryIfNecessary(string dirName)
        {
            if (System.IO.Directory.Exists(dirName) == true)
                return true;
            try
            {
                System.IO.Directory.CreateDirectory(dirName);
                return true;
            }
            catch (Exception e)
            {
                ErrorManager.Report("TilesetManager.CreateDirectoryIfNecessary", e);
                return false;
            }
        }

        /// <summary>
        /// Adds " 1", " 2" and so on until no file has that name. For example, with "Set" and "Set
        /// 1" present in the folder, the result is "&lt;dir&gt;\Set 2". An empty name becomes
        /// "Default".
        /// </summary>
        private string ProvideUniqueNameForTileset(String directoryPath, String fileName)
        {

            if(String.IsNullOrEmpty(fileName))
                fileName = "Default";


            string fullName = Path.Combine(directoryPath, fileName);

            int i = 0;

            while(File.Exists(fullName))
            {
                i++;
                fullName = Path.Combine(directoryPath, fileName + " " + i);
            }

            return fullName;
        }

        /// <summary>
        /// Loads every brand folder: all standard folders first, then all custom ones. When
        /// withinTiles is true, each set's tiles are also resolved.
        /// </summary>
        public TileSetCollection GetTileSets(bool withinTiles)
        {
            TileSetCollection ret = new TileSetCollection();


            if (System.IO.Directory.Exists(TileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(TileSetPath))
                {

                    ret.AddRange(GetSetsForDatabase(directory, false));
                }
            }

            if (System.IO.Directory.Exists(CustomTileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(CustomTileSetPath))
                {
                    ret.AddRange(GetSetsForDatabase(directory, true));
                }
            }

            if(withinTiles)
            {
                foreach (TileSet tileSet in ret)
                {
                    UpdateTileCollection(tileSet);
                }
            }



            return ret;
        }

        /// <summary>
        /// With no fileID, the database ID is looked up in the ID map and null is returned when it
        /// is absent. Otherwise fileID is used directly as a path relative to the tiles root.
        /// </summary>
        public TileSet GetTileSet(int databaseID, String fileID = "")
        {

            if(String.IsNullOrEmpty(fileID))
            {
                if (mTileSetIDs.ContainsKey((uint)databaseID))
                {
                    return GetTileSetByID(mTileSetIDs[(uint)databaseID]);
                }
                return null;
            }
            return GetTileSetByID(fileID);
        }

        /// <summary>
        /// Returns null, not an empty collection, when brand is null.
        /// </summary>
        public TileSetCollection GetTileSets(Priteza.Datamodel.Tiles.Brand brand, bool withinTiles = true)
        {
            if (brand == null)
                return null;

            TileSetCollection ret = GetTileSets(brand.FolderName);


            if (withinTiles)
            {
                foreach (TileSet tileSet in ret)
                {
                    UpdateTileCollection(tileSet);
                }
            }

            return ret;
        }

        /// <summary>
        /// Counts any file in the brand's standard or custom folder, without checking that it loads
        /// as a tile set.
        /// </summary>
        public bool HasTileSets(Priteza.Datamodel.Tiles.Brand brand)
        {
            if (brand == null)
                return false;

            String path = Path.Combine(TileSetPath, brand.FolderName);


            if (Directory.Exists(path) && Directory.GetFiles(path).Length > 0)
                return true;

            String customPath = Path.Combine(CustomTileSetPath, brand.FolderName);

            if (Directory.Exists(customPath) && Directory.GetFiles(customPath).Length > 0)
                return true;

            return false;
        }

        /// <summary>
        /// The count check runs only after a whole folder is added, so the result can exceed count.
        /// For example, with count 5 and folders of 3 and 4 sets, it returns 7. The custom loop
        /// also adds its first folder before checking, even when the standard sets already reach
        /// count. Tiles are always resolved here.
        /// </summary>
        public TileSetCollection GetTopTileSets(int count)
        {
            TileSetCollection ret = new TileSetCollection();


            if (System.IO.Directory.Exists(TileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(TileSetPath))
                {

                    ret.AddRange(GetSetsForDatabase(directory, false));
                    if (ret.Count >= count) break;
                }
            }

            if (System.IO.Directory.Exists(CustomTileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(CustomTileSetPath))
                {
                    ret.AddRange(GetSetsForDatabase(directory, true));
                    if (ret.Count >= count) break;
                }
            }


            foreach (TileSet tileSet in ret)
            {
                UpdateTileCollection(tileSet);
            }



            return ret;
        }

        /// <summary>
        /// Loads the series' whole brand and keeps the sets whose main series has the same
        /// SeriesID. Returns null when series or its brand is null.
        /// </summary>
        public TileSetCollection GetTileSets(Priteza.Datamodel.Tiles.Series series, bool withinTiles)
        {
            if (series?.Brand == null)
                return null;
             

            TileSetCollection sets = GetTileSets(series.Brand.FolderName);
            TileSetCollection ret = new TileSetCollection();

            foreach(TileSet tset  in sets)
            {
                if (tset.MainSeries.SeriesID == series.SeriesID)
                    ret.Add(tset);
            }

            if (withinTiles)
            {
                foreach (TileSet tileSet in ret)
                {
                    UpdateTileCollection(tileSet);
                }
            }

            return ret;
        }

        /// <summary>
        /// id is a path relative to the tiles root. A set counts as custom when that path starts
        /// with "CustomSets".
        /// </summary>
        public TileSet GetTileSetByID(string id)
        {
            var tileSet = LoadSetFromFile(Path.Combine(Framework.Instance.PritezaSettings.TilesRootPath, id));
            if (tileSet == null)
                return null;

            tileSet.IsCustom = id.StartsWith("CustomSets");
            return tileSet;
        }


        /// <summary>
        /// Returns an empty map when the file is missing, empty or cannot be read; read errors are
        /// reported. The stream opens with FileMode.Open's default access.
        /// </summary>
        Dictionary<UInt32, String> GetTileSetIDs()
        {
            string fileName = Path.Combine(Framework.Instance.PritezaSettings.TilesRootPath, iDListFilePath);
            if(!System.IO.File.Exists(fileName))
                return new Dictionary<uint, string>();
            var context = new StreamingContext(StreamingContextStates.File);
            var binaryReader = new BinaryFormatter() { Context = context }; ;
            binaryReader.Binder = new DocumentSerializationBinder();

            using (var stream = new FileStream(fileName, FileMode.Open))
            {
                Dictionary<uint, string> dic = new Dictionary<uint, string>();
                try
                {
                    if(stream.Length == 0)
                    {
                        dic = new Dictionary<UInt32, string>();
                    }
                    else
                        dic = (Dictionary<uint, string>)binaryReader.Deserialize(stream);
                }
                catch (Exception e)
                {
                    ErrorManager.Report("TilesetManager.GetTileSetIDs", e);
                }

                return dic;
            }
        }

        Dictionary<UInt32, String> TileSetIDs
        {
            get { return mTileSetIDs;  }
        }
         

        
        /// <summary>
        /// Runs on a background task and returns at once, so callers do not wait for it. Each
        /// database set that is not yet in the ID map is saved as a standard file set and added to
        /// the map. If the save fails, that set stays in the database and is not deleted. Sets
        /// already in the map are deleted from the database without being saved again.
        /// </summary>
        public void ConvertDBSetToFileIfNeeded()
        {
            var task = new Task(new Action(() =>
            {
                try
                {
                    bool didUpdateIDList = false;
                    // Blocks file loads for the whole conversion. The finally below clears the
                    // flag even after an error.
                    savingThread = true;
                    List<TileSet> dbSets = Get.TileDBManager.GetTileSets(true);
                    foreach (TileSet set in dbSets)
                    {

                        if (mTileSetIDs.ContainsKey(set.TileSetID) == false)
                        {
                            set.IsCustom = false;
                            if (!SaveTileset(set))
                                continue;
                            mTileSetIDs.Add(set.TileSetID, set.ID);

                            didUpdateIDList = true;
                        }
                        Get.TileDBManager.DeleteTileSet(set);
                    }

                    // The ID map file is rewritten only when at least one entry was added.
                    if (didUpdateIDList)
                    {
                        string fileName = Path.Combine(Framework.Instance.PritezaSettings.TilesRootPath, iDListFilePath);
                        var context = new StreamingContext(StreamingContextStates.File);
                        var binaryReader = new BinaryFormatter() { Context = context };

                        using (var stream = new FileStream(fileName, FileMode.Create))
                        {
                            binaryReader.Serialize(stream, mTileSetIDs);
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorManager.Report("TilesetManager.ConvertDBSetToFileIfNeeded", e);
                }
                finally
                {
                    savingThread = false;
                }
                return;
            }));
            task.Start();
        }

        /// <summary>
        /// Returns the brand IDs whose standard or custom folder holds at least one file. Each ID
        /// appears once, in the order its folder is first found.
        /// </summary>
        public List<UInt32> GetBrandIDs()
        {
            var ret = new List<UInt32>();

            var dic = new Dictionary<string, UInt32>();

            // Folder names map to brand IDs. When several brands share a folder name, the first
            // one listed wins.
            foreach (System.Collections.DictionaryEntry de in Get.TileDBManager.GetBrands(true))
            {
                Priteza.Datamodel.Tiles.Brand tileSetBrand = de.Value as Priteza.Datamodel.Tiles.Brand;
                if (tileSetBrand == null || dic.ContainsKey(tileSetBrand.FolderName))
                    continue;
                dic.Add(tileSetBrand.FolderName, tileSetBrand.BrandID);
            }


            if (System.IO.Directory.Exists(TileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(TileSetPath))
                {

                    var files = System.IO.Directory.GetFiles(directory);
                    if (files == null || files.Length == 0)
                        continue;

                    // Gives the last part of the directory path, which is compared with brand
                    // folder names. Folders with no matching brand are skipped.
                    String folderName = Path.GetFileNameWithoutExtension(directory);

                    if(dic.ContainsKey(folderName))
                    {
                        if (ret.Contains(dic[folderName]) == false)
                            ret.Add(dic[folderName]);
                    }
                }
            }

            if (System.IO.Directory.Exists(CustomTileSetPath))
            {
                foreach (string directory in System.IO.Directory.GetDirectories(CustomTileSetPath))
                {
                    var files = System.IO.Directory.GetFiles(directory);
                    if (files == null || files.Length == 0)
                        continue;

                    String folderName = Path.GetFileNameWithoutExtension(directory);

                    if (dic.ContainsKey(folderName))
                    {
                        if (ret.Contains(dic[folderName]) == false)
                            ret.Add(dic[folderName]);
                    }
                }
            }

            return ret;
        }

    }
}
