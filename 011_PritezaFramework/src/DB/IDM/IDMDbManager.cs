/*
 * Keeps a process-wide registry of manufacturer databases found under one root directory, with one
 * subfolder per database, keyed by the folder name in upper case. Construction scans the folders
 * on parallel tasks, loading each database file through IDMManufacturerDBManager and, when a
 * BlockData/blocks.xml sits beside it, a second block-data manager under the same key. Callers
 * must call Initialise before using Instance, and ReloadDatabase or ReScan clear both maps before
 * scanning again. Other methods register, unload or drop single databases, always updating the
 * main map and the block-data map by the same upper-case ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.ExternalManagment;
using System.Threading.Tasks;

namespace Priteza.Framework.DB.IDM
{
    /// <summary>
    /// Singleton: the constructor is private, so the only instance comes from Initialise and is
    /// read through Instance.
    /// </summary>
    public class IDMDbManager
    {
        private string _idmDirectory;

        /// <summary>
        /// Set by Initialise, and replaced by each later call; stays null until then.
        /// </summary>
        private static IDMDbManager _idmDBManager;

        public string IDMDirectory => _idmDirectory;

        public const string DEFAULT_VISOF_KITCHEN_DB_ID = "PriteZa_Kitchen_Basic";

        /// <summary>
        /// Main databases keyed by upper-case ID; scan tasks add to it under a lock on the
        /// dictionary itself.
        /// </summary>
        private readonly Dictionary<string, IDMManufacturerDBManager> _managers = new Dictionary<string, IDMManufacturerDBManager>();
        /// <summary>
        /// Block-data databases, keyed like the main map; an entry is added only after the main
        /// database with that key loaded.
        /// </summary>
        private readonly Dictionary<string, IDMManufacturerDBManager> _managersBlockData = new Dictionary<string, IDMManufacturerDBManager>();

        private string CurrentLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// The scan runs with the language argument before CurrentLanguage is stored, so only later
        /// rescans read the property.
        /// </summary>
        private IDMDbManager(string idmDirectory, string currentLanguage)
        {
            _idmDirectory = idmDirectory;
            int count = 0;
            Scan(out count, currentLanguage);
            ExternalManagers.AddManager(IDMDatabaseBuilder.Instance);
            CurrentLanguage = currentLanguage;
        }

        /// <summary>
        /// Keys are stored in upper case, so a lookup for "Kitchen" finds a folder named "kitchen"
        /// (key "KITCHEN").
        /// </summary>
        public bool ContainsDB(string databaseID)
        {
            databaseID.ToUpper(CultureInfo.InvariantCulture);
            return _managers.ContainsKey(databaseID.ToUpper(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Throws NotSupportedException until Initialise has run; use IsInitialized to check first.
        /// </summary>
        public static IDMDbManager Instance => _idmDBManager != null ? _idmDBManager : throw new NotSupportedException("Sani db manager not initialised");

        public static bool IsInitialized() => _idmDBManager != null;

        /// <summary>
        /// Points the manager at a new root folder and rebuilds both maps from it.
        /// </summary>
        public void ReloadDatabase(string pathToDatabase)
        {
            _idmDirectory = pathToDatabase;
            ReScan();
        }

        public void ReloadDBInfo(string brandID)
        {
            this.GetManufacturerDBManager(brandID);
            ReScan();
        }

        /// <summary>
        /// Both maps are cleared first, so every database found is loaded again, not just new ones.
        /// </summary>
        public void ReScan()
        {
            _managers.Clear();
            _managersBlockData.Clear();
            int count = 0;
            Scan(out count, CurrentLanguage);
        }

        /// <summary>
        /// A missing root leaves the maps empty and countDBs at 0.
        /// </summary>
        private void Scan(out int countDBs, string currentLanguage)
        {
            countDBs = 0;
            if (!Directory.Exists(IDMDirectory))
            {
                return;
            }

            // When more than this many started tasks are still running, the loop waits for one of
            // them before starting the next.
            int limitLaunch = 32;
            List<Task> taskList = new List<Task>();

            var rootDI = new DirectoryInfo(IDMDirectory);
            foreach (DirectoryInfo curDI in rootDI.GetDirectories())
            {
                string curDirName = curDI.Name.ToUpper(CultureInfo.InvariantCulture);
                // Folder names are compared in upper case, matching the keys the tasks add.
                if (!_managers.ContainsKey(curDirName))
                {
                    var xmlFileInfos = curDI.GetFiles("*.xml");
                    var binaryFileInfos = curDI.GetFiles("*.bin");
                    if (xmlFileInfos.Length == 0 && binaryFileInfos.Length == 0)
                    {
                        continue;
                    }

                    // A folder with two or more XML files is skipped, even if it also holds a
                    // binary file.
                    if (xmlFileInfos.Length > 1)
                    {
                        continue;
                    }

                    string filePathToDB = "";
                    if (xmlFileInfos.Length == 1)
                    {
                        filePathToDB = xmlFileInfos[0].FullName;
                    }

                    // A single .bin wins over a single .xml. With one .xml and two .bin files, the
                    // XML path is kept.
                    if (binaryFileInfos.Length == 1)
                    {
                        filePathToDB = binaryFileInfos[0].FullName;
                    }

                    if (!File.Exists(filePathToDB))
                    {
                        continue;
                    }

                    // The task captures this iteration's brand and path. Block data is loaded only
                    // when the main database loaded and returned database info.
                    Task task = new Task(() =>
                    {
                        string brandID = curDirName;
                        if (!this.CreateManagerDatabase(currentLanguage, brandID, filePathToDB))
                        {
                            return;
                        }

                        this.CreateManagerBlockDataDatabase(currentLanguage, brandID, filePathToDB);
                    });

                    var runningTasks = taskList.Where(x => x.Status == TaskStatus.Running);
                    if (runningTasks.Count() > limitLaunch)
                    {
                        Task.WaitAny(runningTasks.ToArray());
                    }

                    taskList.Add(task);
                    task.Start();
                }
            }

            // Scan returns only after every load task has finished, so the maps are complete when
            // the constructor or ReScan returns.
            Task.WaitAll(taskList.ToArray());
            countDBs = _managers.Count;
        }

        /// <summary>
        /// Returns false when loading throws, which is reported, or when no database info is read.
        /// The language argument is not used here.
        /// </summary>
        private bool CreateManagerDatabase(string currentLanguage, string brandID, string filePathToDB)
        {
            IDMManufacturerDBManager dbMan;
            try
            {
                dbMan = new IDMManufacturerDBManager(filePathToDB, brandID);
                dbMan.LoadDocument();
                dbMan.ReadDatabaseInfo();
                if (dbMan.DatabseInfo == null)
                {
                    return false;
                }
            }
            catch (Exception e1)
            {
                ErrorManager.Report("IDMDbManager:Scan()", "Try load IDM database ", e1, "brandID: " + brandID, true);
                return false;
            }

            // Locked because several scan tasks can add entries at the same time.
            lock (_managers)
            {
                _managers.Add(brandID, dbMan);
            }

            return true;
        }

        /// <summary>
        /// Returns false when there is no blocks.xml, when loading throws (reported) or when no
        /// database info is read.
        /// </summary>
        private bool CreateManagerBlockDataDatabase(string currentLanguage, string brandID, string filePathToDB)
        {
            // Looks for BlockData\blocks.xml inside the folder that holds the main database file.
            string blocksXMLPath = Path.GetDirectoryName(filePathToDB) + "\\BlockData\\blocks.xml";
            if (!File.Exists(blocksXMLPath))
            {
                return false;
            }

            IDMManufacturerDBManager blockDataDbMan = null;
            try
            {
                blockDataDbMan = new IDMManufacturerDBManager(blocksXMLPath, brandID);
                blockDataDbMan.LoadDocument();
                blockDataDbMan.ReadDatabaseInfo();
                if (blockDataDbMan.DatabseInfo == null)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("IDMDbManager:Scan()", "Try to load BLOCK Data IDM database ", e, "brandID: " + brandID, true);
                return false;
            }
            lock (_managersBlockData)
            {
                _managersBlockData.Add(brandID, blockDataDbMan);
            }
            return true;
        }

        /// <summary>
        /// The constructor scans the directory at once, so this call blocks until all databases are
        /// loaded.
        /// </summary>
        public static void Initialise(string saniDbRootPath, string language)
        {
            _idmDBManager = new IDMDbManager(saniDbRootPath, language);
        }

        public int GetCountDatabases() => _managers.Count;

        public List<IDMManufacturerDBManager> GetManufacturersDBManagers()
        {
            List<IDMManufacturerDBManager> dbManagers = new List<IDMManufacturerDBManager>();
            // Iterates over a copy, so the returned list is a snapshot of the map at the time of
            // the call.
            foreach (var manager in new Dictionary<string, IDMManufacturerDBManager>(_managers))
            {
                dbManagers.Add(manager.Value);
            }

            return dbManagers;
        }

        public IDMManufacturerDBManager GetManufacturerDBManager(IDMDatabaseInfo dbInfo)
        {
            return dbInfo == null
                ? throw new ArgumentNullException("saniDbInfo == null")
                : this.GetManufacturerDBManager(dbInfo.ID);
        }

        /// <summary>
        /// Returns null for an unknown ID instead of throwing.
        /// </summary>
        public IDMManufacturerDBManager GetManufacturerDBManager(string brandID)
        {
            return !this.ContainsDB(brandID.ToUpper(CultureInfo.InvariantCulture))
                ? null
                : _managers[brandID.ToUpper(CultureInfo.InvariantCulture)];
        }

        /// <summary>
        /// Same upper-case key as the main map. Returns null when the brand had no blocks.xml or
        /// its block data failed to load.
        /// </summary>
        public IDMManufacturerDBManager GetBlockDataDBManager(string brandID)
        {
            string brandUpper = brandID.ToUpper(CultureInfo.InvariantCulture);

            if (_managersBlockData.ContainsKey(brandUpper))
            {
                return _managersBlockData[brandUpper];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The key comes from the manager's own database ID in upper case. Dictionary.Add throws if
        /// that ID is already registered.
        /// </summary>
        public void RegisterDBManager(IDMManufacturerDBManager dbManager)
        {
            this._managers.Add(dbManager.DatabseInfo.ID.ToUpper(CultureInfo.InvariantCulture), dbManager);
        }

        /// <summary>
        /// Removes the ID from both maps without unloading documents. Missing keys are ignored.
        /// </summary>
        public void UnRegisterDBManager(IDMManufacturerDBManager dbManager)
        {
            this._managers.Remove(dbManager.DatabseInfo.ID.ToUpper(CultureInfo.InvariantCulture));
            this._managersBlockData.Remove(dbManager.DatabseInfo.ID.ToUpper(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Unloads every document in both maps before clearing them.
        /// </summary>
        public void UnloadDatabases()
        {
            foreach (var manager in this._managers)
            {
                manager.Value.UnLoadDocument();
            }
            foreach (var manager in this._managersBlockData)
            {
                manager.Value.UnLoadDocument();
            }

            this._managers.Clear();
            this._managersBlockData.Clear();
        }

        /// <summary>
        /// Iterates over a copy because UnRegisterDBManager removes entries from _managers during
        /// the loop.
        /// </summary>
        public void DisconnectDatabaseWithProblems()
        {
            foreach (var manager in new Dictionary<string, IDMManufacturerDBManager>(this._managers))
            {
                IDMManufacturerDBManager dbMan = manager.Value;
                if (dbMan == null)
                {
                    continue;
                }

                try
                {
                    // Used as a probe: any exception from counting objects removes that database
                    // from both maps.
                    dbMan.GetCountObjects();
                }
                catch (Exception)
                {
                    UnRegisterDBManager(dbMan);
                }
            }
        }

        /// <summary>
        /// Unknown IDs are ignored. A known one is unloaded and then removed from both maps.
        /// </summary>
        public void UnloadDatabase(string databaseID)
        {
            if (!this._managers.ContainsKey(databaseID.ToUpper(CultureInfo.InvariantCulture)))
            {
                return;
            }

            var manager = this._managers[databaseID.ToUpper(CultureInfo.InvariantCulture)];
            manager.UnLoadDocument();
            this.UnRegisterDBManager(manager);
        }
        /// <summary>
        /// Returns false if the ID is already loaded, if its folder does not hold exactly one XML
        /// file, or if loading fails.
        /// </summary>
        public bool LoadDatabase(string databaseID, string currentLanguage = "English")
        {
            bool success = false;
            if (this._managers.ContainsKey(databaseID.ToUpper(CultureInfo.InvariantCulture)))
            {
                return false;
            }

            try
            {
                var dirInf = new DirectoryInfo(Path.Combine(_idmDirectory, databaseID));
                // Unlike Scan, only .xml files are considered here, so a folder with only a .bin
                // file does not load.
                var fileInfos = dirInf.GetFiles("*.xml");
                if (fileInfos.Count() != 1)
                {
                    return false;
                }

                // Stored under the upper-case ID so later lookups match, and block data is tried
                // only after the main database succeeds.
                success = CreateManagerDatabase(currentLanguage, databaseID.ToUpper(CultureInfo.InvariantCulture), fileInfos[0].FullName);
                if (success)
                {
                    CreateManagerBlockDataDatabase(currentLanguage, databaseID.ToUpper(CultureInfo.InvariantCulture), fileInfos[0].FullName);
                }
            }
            catch (Exception e1)
            {
                ErrorManager.Report("IDMDbManager:LoadDatabase()", "Try to load IDM database ", e1, "databaseID: " + databaseID, true);
            }

            return success;
        }
    }
}
