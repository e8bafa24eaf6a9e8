/*
 * Keeps one process-wide registry of manufacturer databases found as subfolders of a root
 * directory; a scan registers a folder under its upper-cased name when it holds a matching XML or
 * MDB file pair. Initialise builds the single instance and scans the root at once, and Instance
 * throws until then. Scanning runs an MDB pass on a background task and an XML pass on the calling
 * thread, both checking the shared table under a lock, and ReScan then writes a binary cache file
 * with one record per registered database. The static helpers take databases from Instance and
 * load them or query them for objects and types in parallel, opening and closing connections
 * around each use. A shared table mapping type ids to descriptions is filled by the databases
 * themselves and read through GetTypeDescription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Globalization;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Document;
using GalmeRel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Drametro {
    /// <summary>
    /// Process-wide registry of manufacturer databases keyed by upper-cased folder name;
    /// enumerating it yields the IDrametroDB values, not the keys.
    /// </summary>
    public class DrametroDBManager : IEnumerable {
        /// <summary>
        /// Name of the cache file, which sits directly in RootDir, so RootDir plus this name gives
        /// its path.
        /// </summary>
        private const string DB_LIST_CACHE_NAME = "DrametroDatabaseList.Cache";

        // hashtable with all loaded databases

        private readonly IDictionary m_AllDBHTable = new ListDictionary();

        /// <summary>
        /// Returns null for a name that is not registered, because ListDictionary's indexer yields
        /// null for a missing key; LoadDrametroObject and the loaders call ContainsDB first.
        /// </summary>
        public IDrametroDB this[string shortName] {
            get {
                return (IDrametroDB)m_AllDBHTable[shortName];
            }
        }

        /// <summary>
        /// Exact key match, so a database registered by a scan must be asked for by its upper-cased
        /// folder name.
        /// </summary>
        public bool ContainsDB(string manufacturerID) {
            return m_AllDBHTable.Contains(manufacturerID);
        }

        /// <summary>
        /// Shared type-id to description table; databases add to it through ReadTypesFromDB, and
        /// this class never clears it, not even on reload.
        /// </summary>
        Dictionary<uint, string> m_ObjectsTypesTable = new Dictionary<uint, string>();
        public Dictionary<uint, string> ObjectsTypes {
            get {
                return m_ObjectsTypesTable;
            }
        }

        /// <summary>
        /// Each key must be a boxed uint, since unboxing an int or any other type throws
        /// InvalidCastException; an id already present gets its description replaced, and ids not
        /// in the map keep their entries.
        /// </summary>
        public void SetObjectTypesDescription(IDictionary idToDescriptionMap) {
            foreach (DictionaryEntry de in idToDescriptionMap) {
                uint id = (uint)de.Key;
                string description = (string)de.Value;
                m_ObjectsTypesTable[id] = description;
            }
        }



        /// <summary>
        /// Gets an enumerator-iterator over the loaded databases.
        /// </summary>
        public IEnumerator GetEnumerator() {
            // Yields the database objects, not their names; the table must not be changed during
            // the loop, which is why DisconnectDatabaseWithProblems walks a copy.
            return m_AllDBHTable.Values.GetEnumerator();
        }
        IDrametroDB m_SelectedDatabase = null;
        /// <summary>
        /// Database that GetTypeDescription reads types from while the type table is empty; it is
        /// null until a caller assigns it.
        /// </summary>
        public IDrametroDB Selected {
            get {
                return m_SelectedDatabase;
            }
            set {
                m_SelectedDatabase = value;
            }
        }
        /// <summary>
        /// Lock object used only by TryLoadMDBDatabase to construct one DrametroDB at a time.
        /// </summary>
        object m_syncLoadDbObject = new object();
        #region Singleton
        // only one object of this class can be
        static DrametroDBManager s_drametroDbManager = null;

        /// <summary>
        /// Throws NotSupportedException until Initialise has run; call IsInitialised first when
        /// that may not have happened.
        /// </summary>
        public static DrametroDBManager Instance {
            get {
                if (s_drametroDbManager == null)
                    throw new NotSupportedException("Drametro db manager not initialised");

                return s_drametroDbManager;
            }
        }

        /// <summary>
        /// Replaces any previous instance without unloading its databases, and the constructor
        /// scans the new root synchronously before this returns.
        /// </summary>
        public static void Initialise(string drametroDbRootPath) {
            s_drametroDbManager = new DrametroDBManager(drametroDbRootPath);
        }

        public static bool IsInitialised() {
            return s_drametroDbManager != null;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// The root goes through AddSlash before being stored, and paths elsewhere are built by
        /// concatenating RootDir with file names. This first scan does not write the cache file;
        /// only ReScan does.
        /// </summary>
        private DrametroDBManager(string drametroRootDir) {
            m_drametroRootDir = DrametroCommon.AddSlash(drametroRootDir);
            int newDatabasesCreated;
            Scan(out newDatabasesCreated);
        }

        /// <summary>
        /// Scan reports the table's total count, so the cache is rewritten whenever at least one
        /// database is registered after the scan, not only when new ones were found.
        /// </summary>
        public void ReScan() {
            int newDatabasesCreated;
            this.Scan(out newDatabasesCreated);
            if (newDatabasesCreated > 0)
                SaveAllReadedDBInfoInCache();
        }

        /// <summary>
        /// Iterates the singleton rather than this; the two are the same object unless Initialise
        /// has since replaced the instance.
        /// </summary>
        public void ClearGeometryCache() {
            foreach (IDrametroDB drametroDB in Instance) {
                drametroDB.ClearGeometryCache();
            }
        }

        #endregion Constructors

        /// <summary>
        /// The type table is filled from Selected the first time it is found empty. For example,
        /// with an empty table and Selected set, asking for id 7 first reads all types into the
        /// table, then returns the stored text, or "unknown" if no entry for 7 came back. With an
        /// empty table and no selection it throws NotSupportedException.
        /// </summary>
        public string GetTypeDescription(uint typeID) {
            if (m_ObjectsTypesTable.Count == 0) {
                if (Selected == null)
                    throw new NotSupportedException("No currently selected database set");
                Selected.ReadTypesFromDB(m_ObjectsTypesTable);
            }
            if (!m_ObjectsTypesTable.ContainsKey(typeID))
                return "unknown";
            return m_ObjectsTypesTable[typeID];
        }

        /// <summary>
        /// Scans DrametroDB directory searching DrametroDBs, adding them to Instance.
        /// </summary>
        private void Scan(out int newDatabasesCreated) {
            // A missing root leaves the count at zero and registers nothing.
            newDatabasesCreated = 0;
            if (!Directory.Exists(RootDir))
                return;
            DirectoryInfo rootInfo = new DirectoryInfo(RootDir);
            List<DirectoryInfo> directories = new List<DirectoryInfo>();
            DirectoryInfo[] info = rootInfo.GetDirectories();
            directories.AddRange(info);
            // MDB folders are tried on this background task while the XML pass below runs on the
            // calling thread, and each pass walks every subfolder in parallel.
            Task task = new Task(delegate () {
                Parallel.ForEach(directories, curDir =>
                    {
                        // Keys are upper-cased with the invariant culture, so folders "abc" and
                        // "Abc" both map to the key "ABC".
                        string curDirName = curDir.Name.ToUpper(CultureInfo.InvariantCulture);
                        // check already loaded
                        lock (m_AllDBHTable) {
                            if (m_AllDBHTable.Contains(curDirName))
                                return;
                        }

                        try {
                            // A folder whose loading throws is logged and skipped, so the
                            // exception neither stops the other folders nor reaches task.Wait.
                            TryLoadMDBDatabase(curDir, curDirName);
                        }
                        catch (System.Exception e) {
                            DrametroCommon.LogDrametroWarning("Can't load Drametro database - " + curDir.Name + ". " + e.Message);
                        }
                    });
            });
            task.Start();
            {
                // When a folder holds both an XML and an MDB pair, whichever pass adds it first
                // keeps the key, and the instance built by the other pass is not registered.
                Parallel.ForEach(directories, curDir =>
                {
                    string curDirName = curDir.Name.ToUpper(CultureInfo.InvariantCulture);
                    // check already loaded
                    lock (m_AllDBHTable) {
                        if (m_AllDBHTable.Contains(curDirName))
                            return;
                    }
                    try {
                        TryLoadXMLDatabase(curDir, curDirName);
                    }
                    catch (Exception e) {
                        DrametroCommon.LogDrametroWarning("Can't load Drametro database - " + curDir.Name + ". " + e.Message);
                    }
                });
            }
            // Both passes must finish before the count is read; the lambdas catch their own
            // exceptions.
            task.Wait();

            // This is the total number of registered databases, including any that were present
            // before the scan began.
            newDatabasesCreated = m_AllDBHTable.Count;
        }

        /// <summary>
        /// For a folder named "ABC", both ABC_Geo.xml and ABC_Var.xml must exist in it; the
        /// instance is built outside the lock and dropped if the key was taken meanwhile.
        /// </summary>
        private void TryLoadXMLDatabase(DirectoryInfo curDir, string curDirName) {
            if (File.Exists(Path.Combine(curDir.FullName, curDirName + "_Geo.xml")) &&
            File.Exists(Path.Combine(curDir.FullName, curDirName + "_Var.xml"))) {
                string shortName = curDirName;
                IDrametroDB newDB = new DrametroDBXml(shortName, this);
                lock (m_AllDBHTable) {
                    if (!m_AllDBHTable.Contains(shortName))
                        m_AllDBHTable.Add(shortName, newDB);
                }
            }
        }

        /// <summary>
        /// For a folder named "ABC", both ABC_GEO.mdb and ABC_VAR.mdb must exist. Because
        /// construction happens before the duplicate check, a DrametroDB can be built and then not
        /// registered when the XML pass took the key first.
        /// </summary>
        private void TryLoadMDBDatabase(DirectoryInfo curDir, string curDirName) {
            if (File.Exists(Path.Combine(curDir.FullName, curDirName + "_GEO.mdb")) &&
          File.Exists(Path.Combine(curDir.FullName, curDirName + "_VAR.mdb"))) {
                string shortName = "";
                IDrametroDB newDB = null;
                // DrametroDB construction is serialized here, separately from the table lock; only one
                // MDB database is created at a time.
                lock (m_syncLoadDbObject) {
                    shortName = curDirName;
                    newDB = new DrametroDB(shortName, this);
                }
                lock (m_AllDBHTable) {
                    if (!m_AllDBHTable.Contains(shortName))
                        m_AllDBHTable.Add(shortName, newDB);
                }
            }
        }

        private void TryLoadDatabase(DirectoryInfo curDir, string curDirName) {
            if (File.Exists(Path.Combine(curDir.FullName, curDirName + "_Geo.xml")) &&
            File.Exists(Path.Combine(curDir.FullName, curDirName + "_Var.xml"))) {
                string shortName = curDirName;
                IDrametroDB newDB = new DrametroDBXml(shortName, this);
                lock (m_AllDBHTable) {
                    m_AllDBHTable.Add(shortName, newDB);
                }

            }
            else if (File.Exists(Path.Combine(curDir.FullName, curDirName + "_GEO.mdb")) &&
              File.Exists(Path.Combine(curDir.FullName, curDirName + "_VAR.mdb"))) {
                string shortName = curDirName;
                IDrametroDB newDB = new DrametroDB(shortName, this);
                newDB.ReadTypesFromDB(m_ObjectsTypesTable);
                lock (m_AllDBHTable) {
                    m_AllDBHTable.Add(shortName, newDB);
                }
            }
        }

        private bool ReadFromCache() {
            string fullFileName = RootDir + DB_LIST_CACHE_NAME;
            if (!File.Exists(fullFileName))
                return false;

            bool cacheCanNotBeReaden = false;
            Stream ioStream = null;
            try {
                ioStream = File.OpenRead(fullFileName);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new DocumentSerializationBinder();

                while (!cacheCanNotBeReaden && ioStream.Position < ioStream.Length) {
                    IDrametroDB newDatabase = null;
                    try {
                        CachedElement el = ((CachedElement)bf.Deserialize(ioStream));
                        if (!Directory.Exists(Path.Combine(RootDir, el.ShortName))) continue;
                        newDatabase = InitDrametroDb(el);
                    }
                    catch (Exception) {
                        DrametroCommon.LogDrametroWarning("Cache is corrupted");
                        cacheCanNotBeReaden = true;
                        break;
                    }
                    if (newDatabase != null && newDatabase.IsCorrectDrametroDB && !m_AllDBHTable.Contains(newDatabase.ShortName))
                        m_AllDBHTable.Add(newDatabase.ShortName, newDatabase);
                }
            }
            catch (IOException) {
                cacheCanNotBeReaden = true;
            }
            finally {
                if (ioStream != null)
                    ioStream.Close();
            }
            return !cacheCanNotBeReaden;

        }
        /// <summary>
        /// Size and modification time of one file, stored in the cache and compared later to tell
        /// whether the file has changed.
        /// </summary>
        [Serializable]
        struct FileCheckInfo {
            DateTime LastWriteTime;
            long Length;

            /// <summary>
            /// Counts as changed when either the modification time or the length differs from the
            /// stored values.
            /// </summary>
            public bool IsChanged(string FullFileName) {
                FileInfo fInfo = new FileInfo(FullFileName);
                if (fInfo.LastWriteTime != LastWriteTime || fInfo.Length != Length)
                    return true;
                return false;
            }
            /// <summary>
            /// A missing file leaves the fields at their defaults, zero length and the default
            /// DateTime.
            /// </summary>
            public void SetInfo(string fullFileName) {
                FileInfo fInfo = new FileInfo(fullFileName);
                if (fInfo.Exists) {
                    Length = fInfo.Length;
                    LastWriteTime = fInfo.LastWriteTime;
                }
            }
        }

        [Serializable]
        struct CachedElement : ISerializable {
            public FileCheckInfo geoFile;
            public FileCheckInfo varFile;
            public DrametroDB.CacheableDbInfo CacheableDbInfo;
            public string ShortName;
            public bool IsNotCorrect;

            private CachedElement(SerializationInfo info, StreamingContext context) {
                geoFile = (FileCheckInfo)info.GetValue("geoFile", typeof(FileCheckInfo));
                varFile = (FileCheckInfo)info.GetValue("varFile", typeof(FileCheckInfo));
                // Records written without CacheableDbInfo still load, with that field null,
                // because GetValue throws SerializationException for a name that is not present.
                try {
                    CacheableDbInfo = (DrametroDB.CacheableDbInfo)info.GetValue("CacheableDbInfo", typeof(DrametroDB.CacheableDbInfo));
                }
                catch (SerializationException) {
                    CacheableDbInfo = null;
                }
                ShortName = info.GetString("ShortName");
                IsNotCorrect = info.GetBoolean("IsNotCorrect");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context) {
                info.AddValue("geoFile", geoFile);
                info.AddValue("varFile", varFile);
                info.AddValue("CacheableDbInfo", CacheableDbInfo);
                info.AddValue("ShortName", ShortName);
                info.AddValue("IsNotCorrect", IsNotCorrect);
            }
        }

        IDrametroDB InitDrametroDb(CachedElement el) {
            IDrametroDB newDataBase = null;
            if (!el.IsNotCorrect) {
                if (el.geoFile.IsChanged(this.RootDir + DrametroCommon.DrametroDBName.GetGeoName(el.ShortName)) ||
                  el.varFile.IsChanged(this.RootDir + DrametroCommon.DrametroDBName.GetVarName(el.ShortName)) ||
                  el.geoFile.IsChanged(this.RootDir + DrametroCommon.DrametroDBName.GetXmlGeoName(el.ShortName)) ||
                  el.varFile.IsChanged(this.RootDir + DrametroCommon.DrametroDBName.GetXmlVarName(el.ShortName)) ||
                  el.CacheableDbInfo == null) {
                    // An DrametroDB is always created here, even when the folder may hold XML files.
                    newDataBase = new DrametroDB(el.ShortName, this);
                }
                else {
                    newDataBase = new DrametroDB(el.ShortName, el.CacheableDbInfo, this);
                }
            }
            else if (el.CacheableDbInfo != null) {
                newDataBase = new DrametroDB(el.ShortName, el.CacheableDbInfo, this);
                newDataBase.MarkIncorrect();
            }
            return newDataBase;

        }
        /// <summary>
        /// Writes one CachedElement per registered database, back to back, into a single
        /// BinaryFormatter stream. A missing root or any error while writing is logged and not
        /// thrown.
        /// </summary>
        private void SaveAllReadedDBInfoInCache() {
            string tmpCacheFile = Path.Combine(RootDir, DB_LIST_CACHE_NAME);

            if (!Directory.Exists(RootDir)) {
                DrametroCommon.LogDrametroWarning(string.Format("Creating Cache file. Root dir is inaccesible:{0}", RootDir));
                return;
            }

            try {
                // FileMode.Create truncates an existing cache file, so no records from an earlier
                // run survive.
                using (Stream ioStream = File.Open(tmpCacheFile, FileMode.Create)) {

                    BinaryFormatter bf = new BinaryFormatter();

                    // The file stamps come from the MDB names only, matching the first pair of
                    // checks in InitDrametroDb.
                    foreach (IDrametroDB database in this) {
                        CachedElement el = new CachedElement();
                        el.geoFile = new FileCheckInfo();
                        el.geoFile.SetInfo(this.RootDir + DrametroCommon.DrametroDBName.GetGeoName(database.ShortName));

                        el.varFile = new FileCheckInfo();
                        el.varFile.SetInfo(this.RootDir + DrametroCommon.DrametroDBName.GetVarName(database.ShortName));
                        el.CacheableDbInfo = database.GetCacheableInfo();
                        el.ShortName = database.ShortName;
                        // A database that reports itself incorrect is still written, with
                        // IsNotCorrect set.
                        el.IsNotCorrect = !database.IsCorrectDrametroDB;
                        bf.Serialize(ioStream, el);
                    }
                }
            }
            catch (Exception ex) {
                DrametroCommon.LogDrametroWarning(string.Format("Error saving Cache file. {0}", ex.Message));
            }
        }

        string m_drametroRootDir;
        public string RootDir {
            get {
                return m_drametroRootDir;
            }
        }

        /* these methods will process all databases */
        public void UnloadUnusedDatabases() {
            foreach (IDrametroDB drametroDatabase in this)
                drametroDatabase.UnloadIfPossible();
        }

        /// <summary>
        /// Walks a Hashtable copy because UnloadDatabase removes entries from the live table, and
        /// changing a collection while enumerating it throws InvalidOperationException. A database
        /// whose disconnect throws is unloaded and removed; the others stay registered.
        /// </summary>
        public void DisconnectDatabaseWithProblems() {
            IDictionary dbTableCopy = new Hashtable(m_AllDBHTable);
            foreach (DictionaryEntry el in dbTableCopy) {
                IDrametroDB database = el.Value as IDrametroDB;
                if (database != null) {
                    try {
                        database.DisconnectDBConnections();
                    }
                    catch (Exception) {
                        UnloadDatabase(database.ShortName);
                    }
                }
            }
        }

        public void ReloadDatabases(string pathToDatabase) {
            // The new root goes through AddSlash, like the constructor's, before the full reload.
            this.m_drametroRootDir = DrametroCommon.AddSlash(pathToDatabase);
            ReloadDatabases();
        }
        /// <summary>
        /// The order matters: databases are unloaded and geometry caches cleared while they can
        /// still be reached through the table, then the table is emptied so ReScan loads every
        /// folder again and rewrites the cache.
        /// </summary>
        public void ReloadDatabases() {
            // unload all
            foreach (IDrametroDB drametroDatabase in this)
                drametroDatabase.UnloadIfPossible();
            this.ClearGeometryCache();
            m_AllDBHTable.Clear();

            // scan again
            ReScan();
        }

        /// <summary>
        /// Each database is cleared and disconnected, then the table is emptied with no rescan; the
        /// cache file is left untouched.
        /// </summary>
        public void UnloadDatabases() {
            foreach (IDrametroDB drametroDatabase in this) {
                drametroDatabase.ClearMaps();
                drametroDatabase.ClearGeometryCache();
                drametroDatabase.DisconnectDBConnections();
            }
            m_AllDBHTable.Clear();
        }

        /// <summary>
        /// An unknown id is ignored; otherwise the database is cleared and disconnected before it
        /// is removed.
        /// </summary>
        public void UnloadDatabase(string databaseID) {
            if (!m_AllDBHTable.Contains(databaseID))
                return;

            IDrametroDB database = this[databaseID];
            database.ClearMaps();
            database.ClearGeometryCache();
            database.DisconnectDBConnections();
            m_AllDBHTable.Remove(databaseID);
        }

        /// <summary>
        /// Returns false when the id is already registered, when neither file pair exists, or when
        /// loading throws, which is logged. The XML pair is checked before the MDB pair, and the
        /// database is stored under databaseID exactly as given, not upper-cased.
        /// </summary>
        public bool LoadDatabase(string databaseID) {
            bool dbLoaded = false;
            if (m_AllDBHTable.Contains(databaseID))
                return dbLoaded;
            try {
                string curDirName = databaseID;
                string curDir = Path.Combine(RootDir.ToUpper(CultureInfo.InvariantCulture), curDirName.ToLowerInvariant());
                // check already loaded
                if (!m_AllDBHTable.Contains(curDirName.ToLowerInvariant())) {
                    if (File.Exists(Path.Combine(curDir, curDirName + "_Geo.xml")) &&
              File.Exists(Path.Combine(curDir, curDirName + "_Var.xml"))) {

                        string shortName = curDirName;
                        IDrametroDB newDB = new DrametroDBXml(shortName, this);
                        m_AllDBHTable.Add(shortName, newDB);
                        // Types are read after registration, so if this throws, the database stays
                        // registered although the method returns false.
                        newDB.ReadTypesFromDB(m_ObjectsTypesTable);
                        dbLoaded = true;
                    }
                    else if (File.Exists(Path.Combine(curDir, curDirName + "_GEO.mdb")) &&
                             File.Exists(Path.Combine(curDir, curDirName + "_VAR.mdb"))) {
                        string shortName = curDirName;
                        IDrametroDB newDB = new DrametroDB(shortName, this);
                        m_AllDBHTable.Add(shortName, newDB);
                        newDB.ReadTypesFromDB(m_ObjectsTypesTable);
                        dbLoaded = true;
                    }
                }
            }
            catch (Exception e) {
                DrametroCommon.LogDrametroWarning("Can't load Drametro database - " + databaseID + ". " + e.Message);
            }
            return dbLoaded;
        }

        public int GetCount() {
            return m_AllDBHTable.Count;
        }

        /// <summary>
        /// Names that are not registered are skipped. Material templates are read for every found
        /// database one after another, then XML databases load in parallel while MDB databases load
        /// on a second task; each connection is closed afterwards and any failure is discarded.
        /// With a token source the work runs on a task and is waited for only when waitToLoad is
        /// true; without one it runs on the calling thread and waitToLoad has no effect.
        /// </summary>
        public static void LoadDatabasesInSeparateThreads(List<string> manufacturers, bool waitToLoad = false, CancellationTokenSource cancelTokenSource = null) {
            List<IDrametroDB> dbsXML = new List<IDrametroDB>();
            List<IDrametroDB> dbsMDB = new List<IDrametroDB>();
            List<IDrametroDB> allDbs = new List<IDrametroDB>();
            foreach (var brand in manufacturers) {
                if (DrametroDBManager.Instance.ContainsDB(brand)) {
                    IDrametroDB db = DrametroDBManager.Instance[brand];
                    // Any format other than "xml" is treated as MDB.
                    if (db.DBFormat == "xml")
                        dbsXML.Add(db);
                    else
                        dbsMDB.Add(db);
                    allDbs.Add(db);
                }

            }

            Action loadBrands = () => {
                foreach (var db in allDbs) {
                    db.ReadMaterialTemplates();
                }
                Task taskXML = Task.Run(() => {
                    Parallel.ForEach(dbsXML, brand => {
                        try {
                            brand.OpenConnection(false);
                            brand.LoadDatabase();
                        }
                        catch {

                        }
                        finally {
                            if (brand != null)
                                brand.CloseConnection();
                        }
                    });
                });

                Task taskMDB = Task.Run(() => {
                    int processorCount = 1;
                    // A limit of one means MDB databases load one at a time, though alongside the
                    // XML task.
                    ParallelOptions options = new ParallelOptions() { MaxDegreeOfParallelism = processorCount };

                    Parallel.ForEach(dbsMDB, options, brand => {
                        try {
                            brand.OpenConnection(false);
                            brand.LoadDatabase();
                        }
                        catch {
                        }
                        finally {
                            if (brand != null)
                                brand.CloseConnection();
                        }
                    });
                });
                taskXML.Wait();
                taskMDB.Wait();
            };
            Task allLoadTask = null;
            if (null != cancelTokenSource) {
                allLoadTask = Task.Run(loadBrands, cancelTokenSource.Token);
                if (waitToLoad)
                    allLoadTask.Wait();
            }
            else {
                loadBrands();
            }
        }

        /// <summary>
        /// Returns null when the manufacturer is not registered or neither map holds the id. With
        /// loadDb true and the database not loaded, it opens a connection, reads the main tree and
        /// geometry, and the finally block closes it even if reading fails; with loadDb false it
        /// uses whatever the maps already hold.
        /// </summary>
        public static DrametroObject LoadDrametroObject(string manufacturerID, string objectID, bool loadDb = true) {
            if (!DrametroDBManager.Instance.ContainsDB(manufacturerID))
                return null;

            IDrametroDB drametroDb = DrametroDBManager.Instance[manufacturerID];
            DrametroObject drametroObject = null;
            bool wasClosed = false;
            try {
                SceneObject sceneObject = null;
                if (loadDb && !drametroDb.IsDatabaseLoaded()) {
                    wasClosed = true;
                    drametroDb.OpenConnection(true);
                    drametroDb.ReadMainTree();
                    drametroDb.ReadGeometryData();
                }
                // ARMap is checked before ASMap, so an id present in both yields the ARMap object.
                if (drametroDb.ARMap.Contains(objectID)) {
                    sceneObject = drametroDb.ARMap[objectID];
                }
                if ((null == sceneObject) && drametroDb.ASMap.Contains(objectID)) {
                    sceneObject = drametroDb.ASMap[objectID];
                }
                if (null == sceneObject)
                    return null;
                drametroObject = sceneObject.CreateDrametroObject();
            }
            finally {
                if (wasClosed)
                    drametroDb.CloseConnection();
            }
            return drametroObject;
        }

        public static List<IDrametroDB> GetDatabasesBySubCategoryType(SanitarySubCategory subCategory) {
            // Projects the subcategory's object types to their ids and defers to the list
            // overload.
            return GetDatabasesBySubCategoryType(subCategory.ObjectTypes.Select(t => t.ObjectTypeID).ToList());
        }

        /// <summary>
        /// Each sanitary type id is converted to a Drametro id, so the converted list has the same
        /// order as the original for HasObjectTypes. The checks run on a snapshot of the registry,
        /// at most two at a time, so the order of the result is not fixed.
        /// </summary>
        public static List<IDrametroDB> GetDatabasesBySubCategoryType(List<uint> objectTypeIds) {
            List<IDrametroDB> databases = new List<IDrametroDB>();
            List<uint> drametroTypeIDs = new List<uint>();
            foreach (uint id in objectTypeIds) {
                drametroTypeIDs.Add(SanitaryObjectTypeManager.ConvertSanitaryTypeIDToDrametro(id));
            }

            int processorCount = 2;

            List<IDrametroDB> allDbs = new List<IDrametroDB>();
            foreach (IDrametroDB brand in Instance) {
                allDbs.Add(brand);
            }

            Parallel.ForEach(allDbs,
            new ParallelOptions() { MaxDegreeOfParallelism = processorCount },
            drametroDb => {
                if (HasObjectTypes(objectTypeIds, drametroDb, drametroTypeIDs)) {
                    // Several threads may add at once, and List<T>.Add is not synchronized, so
                    // each add takes the lock.
                    lock (databases)
                        databases.Add(drametroDb);
                }
            });
            
            return databases;
        }

        /// <summary>
        /// Uses the info database's answer when it gives one; only a null answer leads to asking
        /// the database itself with the converted ids. Any exception is logged and counts as false.
        /// </summary>
        private static bool HasObjectTypes(List<uint> objectTypeIds, IDrametroDB drametroDb, List<uint> drametroTypeIDs) {
            bool hasTypes = false;
            try {
                // suppose that we have full info db in VariableInfo database
                var hasObjectLitypes = drametroDb.HasObjectsOfTypesInInfoDB(objectTypeIds);
                if (!hasObjectLitypes.HasValue) {
                    // read drametro db itself
                    if (drametroDb.HasObjectsOfTypes(drametroTypeIDs)) {
                        hasTypes = true;
                    }
                }
                else if (hasObjectLitypes.HasValue && hasObjectLitypes.Value) {
                    hasTypes = true;
                }
            }
            catch (Exception ex) {
                DrametroCommon.LogDrametroWarning(" HasObjectTypes - " + ex.Message);
            }

            return hasTypes;
        }

        /// <summary>
        /// Material templates are read only for databases that return at least one matching id.
        /// Objects are then gathered by an XML task and an MDB task running side by side, the MDB
        /// one handling at most two databases at a time, into a ConcurrentBag, so the returned
        /// order is not fixed.
        /// </summary>
        public static List<DrametroObject> GetObjectsIdBySubCategoryType(SanitarySubCategory subCategory) {
            ConcurrentBag<DrametroObject> objects = new ConcurrentBag<DrametroObject>();
            int processorCount = 2;

            List<IDrametroDB> dbsXML = new List<IDrametroDB>();
            List<IDrametroDB> dbsMDB = new List<IDrametroDB>();
            List<IDrametroDB> allDbs = new List<IDrametroDB>();
            foreach (IDrametroDB brand in Instance) {
                if (brand.DBFormat == "xml") 
                    dbsXML.Add(brand);
                else
                    dbsMDB.Add(brand);
                allDbs.Add(brand);
            }

            Parallel.ForEach(allDbs,
           new ParallelOptions() { MaxDegreeOfParallelism = processorCount },
           drametroDb => {
               List<string> elementIDs = drametroDb.GetObjectsIdBySubCategoryType(subCategory);
               if (null == elementIDs || 0 == elementIDs.Count)
                   return;
               drametroDb.ReadMaterialTemplates();
           });

            Task taskXML = Task.Run(() => {
                Parallel.ForEach(dbsXML, drametroDb => {
                    var tempObjects = GetDrametroObjects(drametroDb, subCategory).AsParallel();
                    tempObjects.ForAll(t => objects.Add(t));
                });
            });

            Task taskMDB = Task.Run(() => {
                Parallel.ForEach(dbsMDB, new ParallelOptions() { MaxDegreeOfParallelism = processorCount },
                 drametroDb => {
                     var tempObjects = GetDrametroObjects(drametroDb, subCategory).AsParallel();
                     tempObjects.ForAll(t => objects.Add(t));
                 });
            });

            taskXML.Wait();
            taskMDB.Wait();

            return objects.ToList();
        }

        /// <summary>
        /// A database that is not loaded is opened and loaded here and closed at the end, and each
        /// object is fetched with loadDb false so LoadDrametroObject does not open it again. An
        /// error is logged, and whatever objects were gathered before it are still returned.
        /// </summary>
        private static List<DrametroObject> GetDrametroObjects(IDrametroDB drametroDb, SanitarySubCategory subCategory) {
            ConcurrentBag<DrametroObject> objects = new ConcurrentBag<DrametroObject>();
            bool closeConnectionAtEnd = false;
            try {
                List<string> elementIDs = drametroDb.GetObjectsIdBySubCategoryType(subCategory);
                if (null == elementIDs || 0 == elementIDs.Count)
                    return objects.ToList();

                if (!drametroDb.IsDatabaseLoaded()) {
                    drametroDb.OpenConnection(false);
                    closeConnectionAtEnd = true;
                    drametroDb.LoadDatabase();
                }

                Parallel.ForEach(elementIDs, objectId => {
                    DrametroObject drametroObject = LoadDrametroObject(drametroDb.ShortName, objectId, false);
                    if (null != drametroObject)
                        objects.Add(drametroObject);
                });
            }
            catch (Exception ex) {
                DrametroCommon.LogDrametroWarning("Can't GetDrametroObjects - " + ex.Message);
            }
            finally {
                if (closeConnectionAtEnd)
                    drametroDb.CloseConnection();
            }
            return objects.ToList();
        }
    }
}
