/*
 * Loads tile catalogue data from an Access database over OLE DB and compacts that database file in
 * place. CreateConnection must run first: it tries each provider version from the highest down
 * until a connection opens, then records the structure version. Most query methods call
 * TryOpenConnection, which raises LoadingIsRunning, and lower it again in a finally block through
 * DecreaseLoadingCounter. The counter is clamped at zero, and CloseConnection resets it.
 * Compaction closes the connection, backs the file up, compacts to a temporary file, resets its
 * password, test-reads it through a second adapter, swaps it in and then reconnects.
 */
#pragma warning disable IDE0005
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using System.Data;
using System.IO;
using System.Reflection;

namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        #region Construction

        /// <summary>
        /// Leaves connection null; CreateConnection or SetConnectionString has to run before any
        /// query or TryOpenConnection.
        /// </summary>
        public TileMSAccessDBAdapter()
        {
        }

        /// <summary>
        /// Cretaes DB conection. This method must be called first!
        /// </summary>
        /// <param name="path"></param>
        /// <param name="exclusive">creation of DB connection in exclusive mode, used for MS Access interoperability</param>
        public void CreateConnection(String path, Boolean exclusive, Boolean useResourcePooling)
        {
            // Enable loading on all access versions, from 2010 to 97, in case of error.
            for (Int32 a = MAX_MSACCESS_VERSION; a > 0; a--)
            {
                // Each attempt replaces the connection string and the connection object.
                // dataBaseVersion keeps the number of the attempt that succeeded; if none
                // succeeds, the loop ends with version 1 and the last connection built.
                BuildConnectionString(path, a, exclusive, useResourcePooling);
                dataBaseVersion = a;
                if (CheckConnection())
                    break;
                // Lowers the loading counter once for each failed attempt; DecreaseLoadingCounter
                // never lets it drop below zero.
                DecreaseLoadingCounter();
            }
            // Computed after the loop, so it reflects whichever connection was kept, whether the
            // check passed or not.
            VersionStructure = this.GetVersionStructure();
        }

        /// <summary>
        /// Convenience overload that always opens in shared (non-exclusive) mode.
        /// </summary>
        public virtual void CreateConnection(String path, Boolean useResourcePooling = true)
        {
            CreateConnection(path, false, useResourcePooling);
        }

        /// <summary>
        /// Makes the next TryOpenConnection or TryReconnect run SetUseCoding again before clearing
        /// the flag.
        /// </summary>
        public void SetFirstStart()
        {
            this.firstStart = true;
        }

        /// <summary>
        /// The provider prefix comes from ApplicationPlatform and depends on pooling. The password
        /// is embedded in the string and also stored in passwordDB, which the compaction code
        /// reuses. Because the string is always concatenated, it is never empty, so the connection
        /// is replaced on every call.
        /// </summary>
        private void BuildConnectionString(string databaseFile, Int32 databaseVersion, Boolean exclusiveMode, Boolean useResourcePooling = true)
        {
            String conString = string.Empty;
            String pwd = string.Empty;
            conString = ApplicationPlatform.GetDatabaseProvider(useResourcePooling) + "Data Source=" + databaseFile + ";Jet OLEDB:Database Password=" + pwd + "; ";
            // Exclusive mode appends a Mode setting after the password part; the trailing "; "
            // keeps it a separate key.
            if (exclusiveMode)
                conString += "Mode=12";
            if (conString != string.Empty)
                connection = new OleDbConnection(conString);
            passwordDB = pwd;
            this.ConnectionString = conString;
        }

        #endregion

        /// <summary>
        /// New password applied by SetNewDBPasswordComapact when useLastAdapterPassword is true;
        /// otherwise the current password is kept.
        /// </summary>
        private string ChangeDBPassword => "<DB_PASSWORD>";

        /// <summary>
        /// Walks every row and column of the OLE DB enumerator table and collects SOURCES_NAME
        /// values that contain the ACE provider name.
        /// </summary>
        public static void GetMsACEDriver()
        {
            OleDbEnumerator enumerator = new OleDbEnumerator();
            DataTable elements = enumerator.GetElements();
            List<String> drivers = new List<String>();
            foreach (DataRow row in elements.Rows)
            {
                foreach (DataColumn column in elements.Columns)
                {
                    if (column.ColumnName.Contains("SOURCES_NAME") && row[column].ToString().Contains("Microsoft.ACE.OLEDB"))
                        drivers.Add(row[column].ToString());
                }
            }
        }

        /// <summary>
        /// Comapct acces DB version '97-2003 (only mdb files)
        /// </summary>
        /// <param name="mdbfilename">DB full path e.g: c:\base\database.mdb</param>
        /// <param name="useLastAdapterPassword">True value means that compactDB use password from last system use. 
        /// Used when compact with server and password was changed on client part and no was popstProcessingForDB yet
        /// use when inner Test DB after popstProc was called</param>
        public void CompactAccessDBAndSetPassword(String mdbfilename, Boolean useLastAdapterPassword = false)
        {
            // The file is about to be deleted and replaced, so this adapter's own handle is
            // released first.
            CloseConnection();
            try
            {
                CompactAccessDB(mdbfilename, useLastAdapterPassword);
            }
            finally
            {
                // Runs even if compaction throws, and reopens through the shared-mode overload
                // with pooling, so the adapter is usable again afterwards.
                CreateConnection(mdbfilename, true);
            }
        }

        /// <summary>
        /// Subfolder created next to the database that holds a copy of the file taken just before
        /// each compaction.
        /// </summary>
        public const string FOLDER_BACKUP_BEFORE_COMPACT = "BACKUP_BEFORE_COMPACT";

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public void CompactAccessDB(String mdbFilename, Boolean useLastAdapterPassword = false)
        {
            try
            {
                // Captured before compaction because the JRO path uses this string as its source;
                // the connection itself is already closed by the caller.
                string connectionString = ConnectionString;

                // The temporary target sits in the same directory as the database, under a fixed
                // name. Any leftover copy is deleted below, because the compaction target must not
                // exist.
                var tmpFilename = Path.GetDirectoryName(mdbFilename) + @"\tempdb.mdb";

                var folderBackupBeforeCompact = Path.Combine(Path.GetDirectoryName(mdbFilename), FOLDER_BACKUP_BEFORE_COMPACT);

                if (!Directory.Exists(folderBackupBeforeCompact))
                    Directory.CreateDirectory(folderBackupBeforeCompact);

                // The backup has a fixed name, so each compaction overwrites the previous backup
                // and only the latest one is kept.
                var tmpBackupFilename = folderBackupBeforeCompact + @"\tiles.mdb";

                if (File.Exists(tmpBackupFilename))
                    File.Delete(tmpBackupFilename);

                // Taken before anything is compacted, so a copy of the original survives even if
                // the later delete and move go wrong.
                File.Copy(mdbFilename, tmpBackupFilename, overwrite: true);

                if (File.Exists(tmpFilename))
                    File.Delete(tmpFilename);

                Platform platform = ApplicationPlatform.GetPlatform();

                // On x86 the JRO COM engine is created late-bound from its ProgID. The local
                // Create<T> function wraps Activator so the object can be built without a
                // compile-time reference.
                if (platform == Platform.X86)
                {
                    T Create<T>() => (T)Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));

                    object jro = null;

                    try
                    {
                        if (platform == Platform.X86)
                        {
                            jro = Create<object>();
                            object[] param = new object[2];

                            param[0] = connectionString;
                            param[1] = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tmpFilename + ";Jet OLEDB:Engine Type=5";

                            // jro is typed as object, so CompactDatabase is called through
                            // reflection with the source and destination connection strings.
                            jro.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, jro, param);
                        }
                    }
                    finally
                    {
                        // Releases the COM object right away so it does not keep the source or
                        // temporary file locked until finalization.
                        if (jro != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
                        }
                        jro = null;
                    }
                }
                else if (platform == Platform.X64)
                {
                    // On x64, DAO compacts straight from file path to file path. The stored
                    // password goes in the source connect string, and the destination connect
                    // string is left null.
                    Microsoft.Office.Interop.Access.Dao.DBEngine engine = new Microsoft.Office.Interop.Access.Dao.DBEngine();

                    engine.CompactDatabase(
                        mdbFilename,
                        tmpFilename,
                        null, null, ";pwd=" + passwordDB);
                }
                else
                {
                    // On any other platform nothing is compacted. The backup already exists, and
                    // the original file stays as it was.
                    return;
                }


                // Sets the password on the compacted copy before it is opened for reading or moved
                // over the original.
                SetNewDBPasswordComapact(tmpFilename, useLastAdapterPassword);

                // Test read of the compacted copy. If it throws, the outer catch reports the error
                // and the original file has not been touched yet.
                ReadData(tmpFilename);

                FileInfo fi = new FileInfo(tmpFilename);

                // The original is replaced only when the compacted file exists and is non-empty.
                if (fi.Exists && fi.Length > 0)
                {
                    // The existing file is deleted first because File.Move does not overwrite an
                    // existing destination.
                    if (File.Exists(mdbFilename))
                        File.Delete(mdbFilename);

                    try
                    {
                        File.Move(tmpFilename, mdbFilename);
                    }
                    catch (Exception moveEx)
                    {
                        // If the move fails, the content is copied instead and the error is still
                        // reported. The temporary file then stays on disk until the next
                        // compaction deletes it.
                        File.Copy(tmpFilename, mdbFilename, overwrite: true);

                        ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::CompactAccessDB()", "Cannot move tile database.", moveEx, AssemblyUtil.Inf.AppTitle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method is reported instead of thrown, so callers such as
                // CompactAccessDBAndSetPassword cannot tell whether compaction happened.
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::CompactAccessDB()", "Error in compact tile database.", ex, AssemblyUtil.Inf.AppTitle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void SetNewDBPasswordComapact(String filename, Boolean useLastAdapterPassword = false)
        {
            // Old and new passwords start equal, so without useLastAdapterPassword the call
            // re-applies the current password.
            string oldpass = passwordDB;
            string newpass = passwordDB;
            if (useLastAdapterPassword)
                newpass = ChangeDBPassword;

            // A separate adapter keeps this instance's connection, flags and loading counter
            // untouched. It opens in exclusive mode, which Access requires for a password change,
            // and without pooling so no pooled handle outlives the close.
            TileMSAccessDBAdapter accdb = new TileMSAccessDBAdapter();
            try
            {
                accdb.CreateConnection(filename, true, false);
                accdb.OpenConnection();
                // The old password passed depends on the platform. The DAO path compacted using
                // passwordDB, while the JRO destination string sets no password, so on x86 an
                // empty old password is given.
                if (ApplicationPlatform.GetPlatform() == Platform.X64)
                    accdb.SetPassword(oldpass, newpass);
                else
                    accdb.SetPassword(String.Empty, newpass);
            }
            finally
            {
                if (accdb != null)
                {
                    accdb.CloseConnection();
                }
            }
        }

        #region TestDB

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void ReadData(String filename)
        {
            // Uses a fresh unpooled adapter on the compacted copy. Any exception propagates to
            // CompactAccessDB's catch, which stops the copy from replacing the original.
            TileMSAccessDBAdapter tileDBAdapter = new TileMSAccessDBAdapter();
            try
            {
                tileDBAdapter.CreateConnection(filename, useResourcePooling: false);

                tileDBAdapter.ReadStaticTables();

                // Reads the tiles of one fixed brand when that brand exists. Otherwise it falls
                // back to the per-brand tile count with tileRange 1, which still joins Brand,
                // Series and Tile.
                Brand brnd = tileDBAdapter.Brands.GetByID(333u);
                if (brnd != null)
                    tileDBAdapter.GetTiles(brnd);
                else
                    tileDBAdapter.GetCountTiles(1);
            }
            finally
            {
                // Always closes, which also releases the OLE DB object pool so the temporary file
                // can be moved afterwards.
                tileDBAdapter.CloseConnection();
            }
        }

        #endregion

        #region Fields and Properties

        /// <summary>
        /// Null until BuildConnectionString or SetConnectionString runs. CloseConnection sets it
        /// back to null, and TryOpenConnection or TryReconnect rebuild it from ConnectionString.
        /// </summary>
        protected DbConnection connection = null;
        /// <summary>
        /// Literal text inserted into SQL for boolean comparisons, as in the Modified and IsActual
        /// filters below.
        /// </summary>
        protected String isTrue = "True";
        protected String isFalse = "False";

        /// <summary>
        /// Starts true, so the first successful open runs SetUseCoding; it is cleared once that has
        /// happened.
        /// </summary>
        private Boolean firstStart = true;

        /// <summary>
        /// Starting point of the version loop in CreateConnection, which counts down from here to
        /// 1.
        /// </summary>
        private const Int32 MAX_MSACCESS_VERSION = 22;
        private Int32 dataBaseVersion = MAX_MSACCESS_VERSION;
        /// <summary>
        /// Password used when this connection string was built. Compaction reuses it as the current
        /// password, and GetDBPassword hands it out.
        /// </summary>
        private String passwordDB;
        private Int32 counter;
        private Version version;
        /// <summary>fields for storind Restore Directories.</summary>
        private List<String> tempRestoreDirectories = null;

        public BrandGroupCollection BrandGroups { get; private set; } = new BrandGroupCollection();

        private DestinationCollection destinations = new DestinationCollection();

        private MaterialCollection materials = new MaterialCollection();

        private FormatCollection formats = new FormatCollection();

        private TileTypeCollection tileTypes = new TileTypeCollection();

        private TileStyleCollection tileStyles = new TileStyleCollection();

        private TileShapeCollection tileShapes = new TileShapeCollection();

        private TileColorCollection tileColors = new TileColorCollection();

        private PriceUnitCollection priceUnits = new PriceUnitCollection();

        private PriceGroupCollection priceGroups = new PriceGroupCollection();

        private PackingCollection packings = new PackingCollection();

        private BrandCollection brands = new BrandCollection();

        private SeriesCollection series = new SeriesCollection();

        private SeriesGroupCollection seriesGroups = new SeriesGroupCollection();

        private Palette pritezaPalette = new Palette();

        private UsageAreaCollection usageAreas = new UsageAreaCollection();

        private Profile3DCollection profiles = new Profile3DCollection();

        private LanguageCollection languages = new LanguageCollection();

        private InfoCollection infos = new InfoCollection();

        private Dictionary<String, List<String>> realTables = new Dictionary<string, List<string>>();

        #endregion

        /// <summary>
        /// Sets the <see cref="ConnectionString"/> value
        /// </summary>
        /// <param name="connectionString"></param>
        public void SetConnectionString(string connectionString)
        {
            // The connection object and the ConnectionString property are both replaced, so a
            // later reconnect after the connection is set to null uses the new value.
            connection = new OleDbConnection(connectionString);
            this.ConnectionString = connectionString;
            VersionStructure = this.GetVersionStructure();
        }

        /// <summary>
        /// Gets the <see cref="ConnectionString"/> value
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Returns the stored password only when the argument is an ITileDBAdapter; for any other
        /// argument a fixed string is returned.
        /// </summary>
        public String GetDBPassword(object pass)
        {
            if (pass is ITileDBAdapter)
                return passwordDB;
            else
                return "We579gdwfvbwXXX";
        }

        /// <summary>
        /// Passes false, so an explicit open lowers the loading counter (clamped at zero) instead
        /// of counting as a running load.
        /// </summary>
        public void OpenConnection()
        {
            TryOpenConnection(false);
        }

        protected bool TryOpenConnection(bool needIncreaseCounter = true)
        {
            Boolean result = false;

            try
            {
                // Rebuilds the connection after CloseConnection has disposed it and set it to
                // null.
                if (connection == null)
                {
                    connection = new OleDbConnection(this.ConnectionString);
                }

                // On the first open, SetUseCoding runs after the connection is open, because it
                // executes a query on it.
                if (this.firstStart)
                {
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }

                    this.SetUseCoding();

                    this.firstStart = false;
                }
                else if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                else if (connection.State == ConnectionState.Broken)
                {
                    connection.Close();
                    connection.Open();
                }

                result = true;
            }
            catch
            {
                // Any open failure falls back to TryReconnect, which reports its own errors.
                // result is true in both paths, so a failed reconnect only shows up when the next
                // command runs.
                TryReconnect();
                result = true;
            }
            finally
            {
                // Query methods raise the counter by one here and lower it in their own finally
                // block. For example, two overlapping queries bring it to 2, and each
                // DecreaseLoadingCounter brings it back toward 0.
                this.LoadingIsRunning += (needIncreaseCounter) ? 1 : -1;

                if (this.LoadingIsRunning < 0)
                {
                    this.LoadingIsRunning = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Closes any existing connection, recreates it from ConnectionString if it is null, and
        /// reopens it. It also runs SetUseCoding if the first start has not finished. Errors are
        /// reported and not rethrown.
        /// </summary>
        private void TryReconnect()
        {
            try
            {
                connection?.Close();

                if (connection == null)
                {
                    connection = new OleDbConnection(ConnectionString);
                }

                this.connection.Open();

                if (this.firstStart)
                {
                    this.SetUseCoding();
                    this.firstStart = false;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::TryReconnect ", "", ex, AssemblyUtil.Inf.AppTitle);
            }
        }

        /// <summary>
        /// Lowers LoadingIsRunning and clamps it at zero. Returns false only if the property access
        /// throws.
        /// </summary>
        protected Boolean DecreaseLoadingCounter()
        {
            Boolean result = false;

            try
            {
                this.LoadingIsRunning--;

                if (this.LoadingIsRunning < 0)
                {
                    this.LoadingIsRunning = 0;
                }

                result = true;
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// Closes and disposes the connection, sets it to null so the next open rebuilds it,
        /// releases the OLE DB pool and resets the loading counter. Errors are reported and not
        /// thrown.
        /// </summary>
        public virtual void CloseConnection()
        {
            try
            {
                // When connection is null the comparison is true, but the null-conditional Close
                // then does nothing.
                if (connection?.State != ConnectionState.Closed)
                {
                    connection?.Close();
                }

                connection?.Dispose();
                connection = null;

                OleDbConnection.ReleaseObjectPool();

                this.LoadingIsRunning = 0;
            }
            catch (Exception ex)
            {
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::{nameof(CloseConnection)}() ", "", ex, AssemblyUtil.Inf.AppTitle);
            }
            finally
            {
                this.tempRestoreDirectories = null;
            }
        }

        /// <summary>
        /// Detects whether the Brand table can be queried under its raw name with a numeric
        /// BrandID. The query uses plain names, not Table or Field.
        /// </summary>
        public void SetUseCoding()
        {
            String query = "SELECT Max(Brand.BrandID) AS MaxID FROM Brand";

            // Reset first, so the result depends only on this probe.
            UseCoding = false;

            try
            {
                DbCommand comm = connection.CreateCommand();
                comm.CommandText = query;
                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // check if db contains hash index
                    while (rdr.Read())
                        if (rdr["MaxID"] != DBNull.Value) // hash index detected
                            Convert.ToUInt32(rdr["MaxID"]);
                }
                catch
                {
                    // An unconvertible MaxID switches coding on. An empty table returns DBNull,
                    // which is skipped and leaves UseCoding false.
                    UseCoding = true;
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (DbException)
            {
                // A query that fails with a DbException also switches coding on. Exceptions of
                // other types from ExecuteReader are not caught here.
                UseCoding = true;
            }
        }

        /// <summary>
        /// Opens and immediately closes, so CreateConnection leaves the connection closed. Only an
        /// OleDbException counts as failure; other exceptions propagate to the caller.
        /// </summary>
        public Boolean CheckConnection()
        {
            try
            {
                connection.Open();
            }
            catch (OleDbException)
            {
                return false;
            }

            connection.Close();
            return true;
        }

        /// <summary>
        /// Finds the brand by FolderName, doubling single quotes so a name such as O'Neil stays one
        /// literal. A null FolderName becomes ''. It returns the first ID found, or 0 when no row
        /// matches or reading fails.
        /// </summary>
        public uint GetBrandID(Brand brand)
        {
            UInt32 id = 0;

            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = "SELECT " + Field("Brand", "BrandID") +
                                    " FROM " + Table("Brand") +
                                    " WHERE " + Field("Brand", "FolderName") + " = '" + brand.FolderName?.Replace("'", "''") + "'";

                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    while (rdr.Read())
                    {
                        id = Convert.ToUInt32(rdr[Field("Brand", "BrandID")]);
                        break;
                    }
                }
                catch { }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException e)
            {
                // Command errors are wrapped in TileDBException, while read or conversion errors
                // inside the inner try are swallowed and leave the result at 0.
                throw new TileDBException(e);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return id;
        }

        /// <summary>
        /// With series true it counts the brand's Series rows. Otherwise it counts tiles through
        /// Brand, Series and Tile. Access requires the parentheses around a chained INNER JOIN.
        /// </summary>
        public uint GetCount(Brand brand, Boolean series)
        {
            string query = "";
            if (series)
            {
                query = "SELECT Count(*) AS CountResult" +
                                    " FROM " + Table("Series") + " WHERE " + Field("Series", "BrandID") + "=" + brand.BrandID;
                return GetCountQuery(query);
            }
            query = "SELECT Count(*) AS CountResult" +
                                " FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " +
                                TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") +
                                ") INNER JOIN " + Table("Tile") +
                                " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") +
                                " WHERE " + TableDotField("Brand.BrandID") + " = " + brand.BrandID;
            return GetCountQuery(query);
        }

        public uint GetCount(Series series)
        {
            string query = "SELECT Count(*) AS CountResult" +
                                " FROM " + Table("Tile") + " WHERE " + Field("Tile", "SeriesID") + "=" + series.SeriesID;
            return GetCountQuery(query);
        }

        /// <summary>
        /// Shared by the count methods. The query must name its count column CountResult, and only
        /// the first row is read. A read error leaves 0, while command errors become
        /// TileDBException.
        /// </summary>
        private uint GetCountQuery(string query)
        {
            UInt32 result = 0;
            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = query;
                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    while (rdr.Read())
                    {
                        result = Convert.ToUInt32(rdr["CountResult"]);
                        break;
                    }
                }
                catch
                {
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return result;
        }

        /// <summary>
        /// Both the folder name and the owning brand must match, and series.Brand must be non-null.
        /// Returns the first matching ID, or 0.
        /// </summary>
        public uint GetSeriesID(Series series)
        {
            UInt32 id = 0;

            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = "SELECT " + Field("Series", "SeriesID") +
                                    " FROM " + Table("Series") +
                                    " WHERE " + Field("Series", "FolderName") + "='" + series.FolderName?.Replace("'", "''") + "'" +
                                    " AND " + Field("Series", "BrandID") + "=" + series.Brand.BrandID;

                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    while (rdr.Read())
                    {
                        id = Convert.ToUInt32(rdr[Field("Series", "SeriesID")]);
                        break;
                    }
                }
                catch
                {
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return id;
        }

        /// <summary>
        /// A null brand yields an empty collection without touching the database. Otherwise all
        /// Tile columns for the brand are loaded through the query overload of GetTiles.
        /// </summary>
        public TileCollection GetTiles(Brand brand)
        {
            if (brand == null)
                return new TileCollection();

            String query = "SELECT " + Table("Tile") + ".*" +
                " FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") +
                    " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") +
                    ") INNER JOIN " + Table("Tile") +
                    " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") +
                    " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID;
            return GetTiles(query);
        }

        /// <summary>
        /// Returns an empty list when the tile has no colours and null on an OleDbException.
        /// Conversion errors on a row are not caught here and propagate to the caller.
        /// </summary>
        public List<TileDominantColor> GetTileDominantColors(uint tileID)
        {
            List<TileDominantColor> res = new List<TileDominantColor>();
            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = "SELECT " + Field("TileDominantColors", "ColorRgb") + ", "
                                             + Field("TileDominantColors", "ColorWeight") + ", "
                                             + Field("TileDominantColors", "PritezaPaletteID")
                                 + " FROM " + Table("TileDominantColors")
                                 + " WHERE " + Field("TileDominantColors", "TileID") + "=" + tileID;

                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    while (rdr.Read())
                    {
                        var itm = new TileDominantColor();

                        itm.ColorRgb = Convert.ToInt32(rdr[Field("TileDominantColors", "ColorRgb")]);
                        itm.ColorWeight = Convert.ToUInt32(rdr[Field("TileDominantColors", "ColorWeight")]);
                        itm.PritezaPaletteID = Convert.ToUInt32(rdr[Field("TileDominantColors", "PritezaPaletteID")]);

                        res.Add(itm);
                    }
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException ex)
            {
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::{nameof(GetTileDominantColors)}", "", ex, AssemblyUtil.Inf.AppTitle);
                return null;
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return res;
        }

        /// <summary>
        /// Same join as GetTiles(Brand), narrowed to rows whose Tile.Modified equals the isTrue
        /// literal.
        /// </summary>
        public TileCollection GetTiles(Brand brand, bool modified)
        {
            if (brand == null)
                return new TileCollection();

            String query = "SELECT " + Table("Tile") + ".*" +
                    " FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") +
                        " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") +
                        ") INNER JOIN " + Table("Tile") +
                        " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") +
                    " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID +
                    " AND " + TableDotField("Tile.Modified") + "=" + isTrue;
            return GetTiles(query);
        }

        /// <summary>
        /// Uses comma joins with the join conditions in WHERE. A tileRange of 1 counts only tiles
        /// with IsActual true; any other value counts all tiles of the brand.
        /// </summary>
        public uint GetCountTiles(Brand brand, int tileRange)
        {
            if (brand == null)
                return 0;

            String query = "SELECT Count(*) as CountResult" +
                " FROM " + Table("Brand") + "," + Table("Series") + "," + Table("Tile") +
                " WHERE " + TableDotField("Brand.BrandID") + " = " + brand.BrandID +
                " AND " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") +
                " AND " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID");
            if (tileRange == 1)
                query += " AND " + TableDotField("Tile.IsActual") + " = " + isTrue;

            return GetCountQuery(query);
        }

        /// <summary>
        /// Counts tiles per brand in one grouped query. For example, a brand with 3 tiles, 2 of
        /// them actual, maps to 2 when tileRange is 1 and to 3 otherwise. Brands without tiles get
        /// no entry.
        /// </summary>
        public Dictionary<uint, uint> GetCountTiles(int tileRange)
        {
            Dictionary<uint, uint> dict = new Dictionary<uint, uint>();
            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                string query = "SELECT " + TableDotField("Brand.BrandID") + ", Count(*) as CountResult" +
                    " FROM " + Table("Brand") + "," + Table("Series") + "," + Table("Tile") +
                    " WHERE " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") +
                    " AND " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID");

                if (tileRange == 1)
                    query = query + " AND " + TableDotField("Tile.IsActual") + " = " + isTrue;
                query += " GROUP BY " + TableDotField("Brand.BrandID");

                comm.CommandText = query;
                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    try
                    {
                        // A conversion error or duplicate key stops reading silently, so the
                        // dictionary may hold only the rows read before it.
                        while (rdr.Read())
                        {
                            uint brandid = Convert.ToUInt32(rdr[Field("Brand", "BrandID")]);
                            uint count = Convert.ToUInt32(rdr["CountResult"]);
                            dict.Add(brandid, count);
                        }
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return dict;
        }

        /// <summary>
        /// Loads every palette row as an ID and RGB pair. Returns null on an OleDbException, and an
        /// empty palette when the table has no rows.
        /// </summary>
        public Palette GetPritezaPalette()
        {
            Palette res = new Palette();

            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = "SELECT " + Table("PritezaPalette") + ".*" +
                                   " FROM " + Table("PritezaPalette");
                DbDataReader rdr = comm.ExecuteReader();
                // read result
                try
                {
                    while (rdr.Read())
                    {
                        uint paletteId = Convert.ToUInt32(rdr[Field("PritezaPalette", "PaletteID")]);
                        int colorRgb = Convert.ToInt32(rdr[Field("PritezaPalette", "ColorRgb")]);

                        res.Add(new PaletteColor(paletteId, colorRgb));
                    }
                }
                finally
                {
                    rdr?.Close();
                }
            }
            catch (OleDbException ex)
            {
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::{nameof(GetPritezaPalette)}", "", ex, AssemblyUtil.Inf.AppTitle);
                return null;
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return res;
        }

        /// <summary>
        /// Exact match on OrderNumber with single quotes doubled. A null order number returns an
        /// empty collection without a query.
        /// </summary>
        public TileCollection GetTilesByOrderNumber(String ordernumber)
        {
            if (ordernumber == null)
                return new TileCollection();

            String query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "OrderNumber") + "='" + ordernumber.Replace("'", "''") + "'";
            return GetTiles(query);
        }

        /// <summary>
        /// Loads dominant colours with their tile and row IDs. A brandID of 0 omits the WHERE
        /// clause and returns colours for every brand. Each added INNER JOIN needs another opening
        /// parenthesis in Access SQL.
        /// </summary>
        public List<TileDominantColor> GetTilesDominantColors(uint brandID)
        {
            List<TileDominantColor> res = new List<TileDominantColor>();
            try
            {
                TryOpenConnection();

                DbCommand comm = connection.CreateCommand();
                comm.CommandText = "SELECT " + TableDotField("TileDominantColors", "ColorRgb") + ", "
                                             + TableDotField("TileDominantColors", "ColorWeight") + ", "
                                             + TableDotField("TileDominantColors", "TileID") + ", "
                                             + TableDotField("TileDominantColors", "ID") + ", "
                                             + TableDotField("TileDominantColors", "PritezaPaletteID")
                                 + " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series")
                                 + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID")
                                 + ") INNER JOIN " + Table("Tile")
                                 + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID")
                                 + ") INNER JOIN " + Table("TileDominantColors")
                                 + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
                if (brandID != 0)
                    comm.CommandText += " WHERE " + TableDotField("Brand.BrandID") + "=" + brandID;

                DbDataReader rdr = comm.ExecuteReader();
                try
                {
                    // read result
                    while (rdr.Read())
                    {
                        var itm = new TileDominantColor();

                        itm.ColorRgb = Convert.ToInt32(rdr[Field("TileDominantColors", "ColorRgb")]);
                        itm.ColorWeight = Convert.ToUInt32(rdr[Field("TileDominantColors", "ColorWeight")]);
                        itm.TileId = Convert.ToInt32(rdr[Field("TileDominantColors", "TileID")]);
                        itm.ID = Convert.ToInt32(rdr[Field("TileDominantColors", "ID")]);
                        itm.PritezaPaletteID = Convert.ToUInt32(rdr[Field("TileDominantColors", "PritezaPaletteID")]);
                        res.Add(itm);
                    }
                }
                finally
                {
                    rdr.Close();
                }
            }
            catch (OleDbException ex)
            {
                ErrorManager.Report($"{nameof(TileMSAccessDBAdapter)}::{nameof(GetTilesDominantColors)}", "", ex, AssemblyUtil.Inf.AppTitle);
                return null;
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return res;
        }

        /// <summary>
        /// An ID of 0 returns null without a query. Otherwise the first tile of the result is
        /// returned, or null when the result is null or empty.
        /// </summary>
        public Priteza.Datamodel.Tiles.Tile GetTileByID(uint tileID)
        {
            if (tileID == 0)
                return null;

            String query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileID") + "=" + tileID.ToString();
            TileCollection result = GetTiles(query);
            if (result == null)
                return null;
            if (result.Count == 0)
                return null;

            return result[0];
        }
    }
}
