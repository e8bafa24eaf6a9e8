/*
 * Wraps an OLE DB connection to an Access database of sanitary objects. CreateConnection only
 * builds and stores the connection string. The query methods call OpenConnectionInternal first and
 * CloseConnection in a finally block, so a shared open counter decides when the single
 * DbConnection is really opened and disposed. LoadStaticTables fills dictionary caches with the
 * database info, series-name translations, series groups and series, and ReadSaniObject later uses
 * them to attach a SaniSeries and a translated description to each Object row. CompactAccessDB
 * backs up the file, compacts it into a temporary file through a COM engine chosen by platform,
 * restores the password through a second adapter, and then replaces the original.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Price;
using Priteza.Framework.Diagnostics;
using System.Data.Common;
using Microsoft.Office.Interop.Access.Dao;

namespace Priteza.Framework.DB.Sani
{
    public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
    {
        #region Private Members

        /// <summary>
        /// The one connection all queries share. It is null until the first open and set back to
        /// null once the open counter drops to zero, so no method should cache it across an
        /// open/close pair.
        /// </summary>
        protected DbConnection m_saniConnection;
        /// <summary>
        /// Built by CreateConnection and used every time OpenConnectionInternal or TryReconnect
        /// creates a new OleDbConnection, so CreateConnection must run before any open.
        /// </summary>
        private string m_connectionString;
        /// <summary>
        /// Nesting counter for the shared connection. For example, an outer call opens (1), an
        /// inner query opens (2) and closes (1) and the connection stays open, then the outer
        /// CloseConnection brings it to 0 and disposes it.
        /// </summary>
        private int m_openCount;
        /// <summary>
        /// Set by LoadStaticTables. ReadSaniObject and the series-group query read DBInfo.Version,
        /// so LoadStaticTables must have set it before they run.
        /// </summary>
        protected SaniDBInfo m_DBInfo;
        /// <summary>
        /// Stays null until GetObjectDescriptionTranslation first needs it and triggers
        /// LoadObjectDescriptionTranslations.
        /// </summary>
        protected Dictionary<uint, string> m_objectDescriptionTranslations;

        private bool IsConnectionBroken
        {
            get
            {
                if (this.m_saniConnection.State != ConnectionState.Closed)
                {
                    return false;
                }

                if (this.m_saniConnection.State != ConnectionState.Broken)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region Connection and Loading Methods

        /// <summary>
        /// Does not open anything. It stores the connection string, language and folder, so the
        /// next OpenConnectionInternal uses the new file. When the file exists, its attributes are
        /// reset first; a failure there is reported and not rethrown.
        /// </summary>
        public virtual void CreateConnection(string path, string currentLanguage, bool exclusive=false)
        {
            if(!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                try
                {
                    // Setting Normal clears attributes such as read-only, so the provider can open
                    // the file for writing.
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                catch(Exception ex)
                {
                    ErrorManager.Report("SaniMSAccessAdapter::CreateConnection", "Create connection to SANI DB", ex, path, true);
                }
            }
            
            // Provider prefix from ApplicationPlatform, then the data source path, then the value
            // of _lastConnectionString placed in the database password slot.
            var str = ApplicationPlatform.GetDatabaseProvider(false) + "Data Source=" + path + "; Jet OLEDB:Database Password= " + this._lastConnectionString;
            if (exclusive)
            {
                // Added only when exclusive is true. SetPasswordOnTempAccessDB is the caller here
                // that asks for it, before running ALTER DATABASE PASSWORD.
                str += "; Mode=12";
            }
            this.m_connectionString = str;
            this.CurrentLanguage = currentLanguage;
            this.DatabaseFolder = Path.GetDirectoryName(path);
        }

        protected string CurrentLanguage{get;set;}
        protected string DatabaseFolder { get; set; }

        /// <summary>
        /// Raises the open counter like every query does, so each call needs a matching
        /// CloseConnection. It returns false only when OpenConnectionInternal leaves the field
        /// null.
        /// </summary>
        public bool OpenConnection()
        {
            DbConnection conn = OpenConnectionInternal();
            if (conn != null)
                return true;
            return false;
        }

        /// <summary>
        /// Counts the caller in, then opens the connection if this is the first opener or the
        /// connection is null, closed or broken. A connection still connecting is waited for. An
        /// already open one is returned as is. Opening errors are reported and handed to
        /// TryReconnect rather than thrown, and the field is returned in whatever state it ends up.
        /// </summary>
        private DbConnection OpenConnectionInternal()
        {
            lock (lockObject)
            {
                this.m_openCount++;
            }

            if (this.m_openCount <= 1 || this.m_saniConnection == null || this.m_saniConnection?.State == ConnectionState.Closed || this.m_saniConnection?.State == ConnectionState.Broken)
            {
                try
                {
                    if(this.m_saniConnection == null)
                    {
                        this.m_saniConnection = new OleDbConnection(this.m_connectionString);
                    }
                    // A closed connection, including one just created above, is simply opened.
                    if (this.m_saniConnection.State == ConnectionState.Closed)
                    {
                        this.m_saniConnection.Open();
                    }

                    if(this.m_saniConnection.State == ConnectionState.Broken)
                    {
                        // A broken connection is closed before being opened again, since Open is
                        // only valid on a closed connection.
                        this.m_saniConnection.Close();
                        this.m_saniConnection.Open();
                    }
                }
                catch(Exception ex)
                {
                    ErrorManager.Report("SaniMSAccessAdapter::OpenConnectionInternal() ", "Cannot Open Connection Internal", ex, this.m_connectionString, true);
                    // Falls back to discarding the connection and the OLE DB pool and building a
                    // new connection.
                    this.TryReconnect();
                }
            }
            else if (this.m_saniConnection?.State == ConnectionState.Connecting)
            {
                // Polls every 20 ms. After more than 12 seconds it stops waiting and returns the
                // connection even if it has not finished connecting.
                var start = DateTime.Now;
                while (this.m_saniConnection.State == ConnectionState.Connecting)
                {
                    Task.Delay(20).Wait();
                    if ((DateTime.Now - start).TotalSeconds > 12)
                        break;
                }
            }
            return this.m_saniConnection;
        }

        /// <summary>
        /// Tears the connection down completely before opening a fresh one from the stored string.
        /// Errors are only reported, so the caller continues with whatever connection is left,
        /// possibly a closed one.
        /// </summary>
        private void TryReconnect()
        {
            try
            {
                this.m_saniConnection?.Close();
                this.m_saniConnection?.Dispose();
                this.m_saniConnection = null;
                // Lets the OLE DB pool release its sessions, so the new connection does not reuse
                // a pooled one that belonged to the failed connection.
                OleDbConnection.ReleaseObjectPool();
                GC.Collect();

                this.m_saniConnection = new OleDbConnection(this.m_connectionString);
                this.m_saniConnection.Open();
            }
            catch(Exception ex)
            {
                ErrorManager.Report("SaniMSAccessAdapter::TryReconnect() ", "TryReconnect", ex, this.m_connectionString, true);
            }
        }
        /// <summary>
        /// Ignores nesting: the counter goes straight to 0 however many opens are outstanding. Pool
        /// release and GC.Collect run only if the connection was actually open. A later
        /// CloseConnection then finds the counter at zero and only clamps it.
        /// </summary>
        public void CloseConnectionImmediately()
        {
            lock (this.lockObject)
            {
                this.m_openCount = 0;
            }


            bool connectionStarted = false;
            if (this.m_saniConnection != null && this.m_saniConnection.State != ConnectionState.Closed)
            {
                connectionStarted = true;
                this.m_saniConnection?.Close();
            }
            if (connectionStarted)
            {
                OleDbConnection.ReleaseObjectPool();
            }
            this.m_saniConnection?.Dispose();
            this.m_saniConnection = null;
            if (connectionStarted)
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// Lowers the counter and only tears down the connection when it reaches zero or below. The
        /// counter is clamped at 0, so an extra close does not leave it negative for the next
        /// opener.
        /// </summary>
        public virtual void CloseConnection()
        {
            lock (this.lockObject)
            {
                this.m_openCount--;
            }
            if (this.m_openCount <= 0)
            {
                this.m_openCount = 0;
                if (this.m_saniConnection?.State != ConnectionState.Closed)
                {
                    this.m_saniConnection?.Close();
                }
                this.m_saniConnection?.Dispose();
                this.m_saniConnection = null;
                OleDbConnection.ReleaseObjectPool();
            }
        }

        /// <summary>
        /// Closes one level of nesting, compacts, and in the finally block always rebuilds the
        /// connection string for the file with the current user's language, even if compaction
        /// failed. The connection is not reopened here and is not exclusive.
        /// </summary>
        public void CompactAccessDBAndSetPassword(string mdwfilename)
        {
            this.CloseConnection();
            try
            {
                this.CompactAccessDB(mdwfilename);
            }
            finally
            {
                this.CreateConnection(mdwfilename, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            }
        }

        /// <summary>
        /// The attribute stops the JIT from optimizing or inlining this method. All errors are
        /// caught and reported, so callers cannot tell whether compaction happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        public void CompactAccessDB(string mdwfilename)
        {
            try
            {
                // The full connection string, not the path. The JRO branch passes it as the source
                // argument of CompactDatabase, while the DAO branch takes the file name.
                var oldfile = this.m_connectionString;
                // The temporary target sits next to the database and is deleted first, so the
                // compact step can create it fresh.
                var tmpfile = Path.GetDirectoryName(mdwfilename) + "\\tempdb.mdb";

                // Only one backup is kept: any earlier BACKUP_BEFORE_COMPACT\sani.mdb is deleted
                // and replaced by a copy of the current file.
                string backupDb2019SaniMDBFolder = Path.Combine(Path.GetDirectoryName(mdwfilename), "BACKUP_BEFORE_COMPACT");
                if (!Directory.Exists(backupDb2019SaniMDBFolder))
                {
                    Directory.CreateDirectory(backupDb2019SaniMDBFolder);
                }
                string mdbBackupFile = backupDb2019SaniMDBFolder + "\\sani.mdb";
                if (File.Exists(mdbBackupFile))
                {
                    File.Delete(mdbBackupFile);
                }

                File.Copy(mdwfilename, mdbBackupFile, true);
                
                if (File.Exists(tmpfile))
                {
                    File.Delete(tmpfile);
                }
                // x86 uses the JRO engine late-bound through its ProgID and InvokeMember, and x64
                // uses the DAO DBEngine. Any other platform returns after the backup without
                // compacting.
                if (ApplicationPlatform.GetPlatform() == Platform.X86)
                {
                    object dbconv = null;
                    try
                    {
                        dbconv = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
                        dbconv.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, dbconv, new object[] {
                            oldfile, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tmpfile + ";Jet OLEDB:Engine Type=5"
                            });
                    }
			        finally
			        {
				        if (dbconv != null)
				        {
					        // Releases the COM object in the finally block, whether or not
					        // CompactDatabase threw.
					        Marshal.ReleaseComObject(dbconv);
				        }
				        dbconv = null;
			        }
                }
                else if (ApplicationPlatform.GetPlatform() == Platform.X64)
                {
                    // Creates the engine by CLSID and casts it to the DAO interop DBEngine.
                    DBEngine DBengine = (DBEngine)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")));
                    // The last argument carries the password with ";pwd=" so the source file can
                    // be opened. The locale and options arguments are left null.
                    DBengine.CompactDatabase(mdwfilename, tmpfile, null, null, ";pwd=" + this._lastConnectionString);
                }
                else
                {
                    return;
                }

                // Runs on the temporary file through separate adapters. If either step throws, the
                // outer catch reports it and the original file is left untouched.
                this.SetPasswordOnTempAccessDB(tmpfile);
                this.LoadStaticDataFromSaniDB(tmpfile);

                FileInfo fi = new FileInfo(tmpfile);
                // The original is replaced only when the compacted file exists and is not empty.
                if (fi.Exists && fi.Length > 0)
                {
                    // rm old file
                    if (File.Exists(mdwfilename))
                    {
                        File.Delete(mdwfilename);
                    }
                    try
                    {
                        // If the move fails, the temporary file is copied over the original
                        // instead and the failure is reported. In that case tempdb.mdb stays on
                        // disk until the next compaction deletes it.
                        File.Move(tmpfile, mdwfilename);
                    }
                    catch(Exception ex)
                    {
                        File.Copy(tmpfile, mdwfilename, true);
                        ErrorManager.Report("SaniMSAccessAdapter::CompactAccessDB()", "Cannot move sani database.", ex);
                    }
                }
            }
            catch(Exception ex)
            {
                ErrorManager.Report("SaniMSAccessAdapter::CompactAccessDB()", "Error in compact sani database.", ex);
            }
        }

        /// <summary>
        /// Opens the temporary file exclusively through a fresh adapter whose connection string
        /// already carries _lastConnectionString as password. On x64 that same value is given as
        /// the old password, on other platforms an empty one. The adapter is always closed again,
        /// and since it opened once, its counter returns to 0 and the connection is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void SetPasswordOnTempAccessDB(string tmpfile)
        {
            SaniMSAccessAdapter saniAdp = new SaniMSAccessAdapter();
            try
            {
                saniAdp.CreateConnection(tmpfile, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage,true);
                saniAdp.OpenConnection();

                if (ApplicationPlatform.GetPlatform() == Platform.X64)
                {
                    saniAdp.SetPassword(this._lastConnectionString, this._lastConnectionString);
                }
                else
                {
                    saniAdp.SetPassword(String.Empty, this._lastConnectionString);
                }

            }
            finally
            {
                if (saniAdp != null)
                {
                    saniAdp.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs on the current connection without opening it, so the caller must have opened it
        /// first, exclusively. The new password comes first in the statement, e.g. SetPassword("",
        /// "p") sends ALTER DATABASE PASSWORD [p] []. Provider errors become SaniDBException;
        /// otherwise it returns true.
        /// </summary>
        public bool SetPassword(string oldPassword, string newPassword)
        {
            try
            {

                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    var ALTER_DATABASE_PASSWORD_DDL = string.Format(@"ALTER DATABASE PASSWORD [{0}] [{1}]", newPassword, oldPassword);
                    cmd.CommandText = ALTER_DATABASE_PASSWORD_DDL;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            return true;
        }

        /// <summary>
        /// Loads the static tables of the temporary file into a separate adapter. LoadStaticTables
        /// opens and closes on its own, so the close in the finally block finds the counter at 0
        /// and only clamps it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void LoadStaticDataFromSaniDB(string tmpfile)
        {
            SaniMSAccessAdapter saniAdp = new SaniMSAccessAdapter();
            try
            {
                saniAdp.CreateConnection(tmpfile, Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                saniAdp.LoadStaticTables();
            }
            finally
            {
                saniAdp.CloseConnection();
            }
        }

        #endregion


        #region OProperties

        /// <summary>
        /// Null until LoadStaticTables has read the database info, and left null if that read found
        /// none.
        /// </summary>
        public SaniDBInfo DBInfo
        {
            get
            {
                return this.m_DBInfo;
            }
        }

        /// <summary>
        /// Private view onto seriesCache keyed by SeriesID. It is filled by LoadStaticTables and
        /// read by ReadSaniObject to attach series.
        /// </summary>
        private Dictionary<uint, SaniSeries> m_Series
        {
            get
            {
                return this.seriesCache;
            }
        }
        /// <summary>
        /// Builds a new list from the cache on each call, so changes to the returned list do not
        /// touch the cache.
        /// </summary>
        public IList<SaniSeries> Series
        {
            get
            {
                return this.seriesCache.Values.ToList();
            }
        }

        /// <summary>
        /// Private view onto seriesGroupCache keyed by SeriesGroupID, rebuilt by LoadStaticTables.
        /// </summary>
        private Dictionary<uint, SaniSeriesGroup> m_SeriesGroups
        {
            get
            {
                return this.seriesGroupCache;
            }
        }

        public IList<SaniSeriesGroup> SeriesGroups
        {
            get
            {
                return this.seriesGroupCache.Values.ToList();
            }
        }

        /// <summary>
        /// Private view onto stringCache, holding the series-name translations loaded by
        /// LoadTranslationsOfSeries.
        /// </summary>
        private Dictionary<uint, string> m_SeriesNameTranslations
        {
            get
            {
                return this.stringCache;
            }
        }
        private Dictionary<uint, string> m_ObjectDescriptionTranslations
        {
            get
            {
                return this.m_objectDescriptionTranslations;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The opening here keeps the counter above zero for the whole load, so any helper that
        /// opens and closes in turn nests inside it. When no database info is found, it returns
        /// early and the finally block still closes. Each cache is cleared before refilling.
        /// Dictionary.Add throws on a repeated ID, which aborts the load and leaves that cache
        /// partly filled.
        /// </summary>
        public void LoadStaticTables()
        {
            try
            {
                this.OpenConnection();

                m_DBInfo = this.GetSaniDBInfo();
                if (m_DBInfo == null)
                {
                    return;
                }


                this.LoadTranslationsOfSeries();

                var seriesGroups = this.GetSeriesGroups();
                this.m_SeriesGroups.Clear();
                foreach (var seriesIter in seriesGroups)
                {
                    this.m_SeriesGroups.Add(seriesIter.SeriesGroupID, seriesIter);
                }


                var series = this.GetSeries(this.DBInfo);
                this.m_Series.Clear();
                foreach (var seriesIter in series)
                {
                    this.m_Series.Add(seriesIter.SeriesID, seriesIter);
                }
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Replaces the series-name cache with the "Series-Name" translations for CurrentLanguage.
        /// GetSeriesTranslation reads only from this cache.
        /// </summary>
        public void LoadTranslationsOfSeries()
        {
            this.m_SeriesNameTranslations.Clear();

            var language = this.CurrentLanguage;

            var translationSeries = this.GetTranslationsValue(language, "Series-Name");
            foreach (var kvp in translationSeries)
            {
                this.m_SeriesNameTranslations.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Replaces the whole dictionary with a copy of the "Object-Description" translations for
        /// CurrentLanguage. It is not cleared and refilled in place.
        /// </summary>
        public void LoadObjectDescriptionTranslations()
        {
            //LOAD Translation For Object Descriptions
            string language = this.CurrentLanguage;
            var translationsObjectDescriptions = this.GetTranslationsValue(language, "Object-Description");
            this.m_objectDescriptionTranslations = new Dictionary<uint, string>(translationsObjectDescriptions);
        }

        /// <summary>
        /// Runs any SQL text as a non-query and always returns 1, whatever the number of rows
        /// affected. Provider errors are wrapped in SaniDBException, and the finally block balances
        /// the open counter.
        /// </summary>
        public uint ExecuteSqlQuerry(string sqlQuerry)
        {
            OpenConnectionInternal();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    cmd.CommandText = sqlQuerry;
                    cmd.ExecuteNonQuery();
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return 1;
        }

        /// <summary>
        /// Returns the first column of the first row. The result of Read is not checked, so an
        /// empty result makes the indexer throw InvalidOperationException, which is not an
        /// OleDbException and passes through unwrapped.
        /// </summary>
        public object ExecuteSqlQuerryWithSingleResult(string sqlQuerry)
        {
            OpenConnectionInternal();

            object res = null;
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    cmd.CommandText = sqlQuerry;
                    using (var pReader = cmd.ExecuteReader())
                    {
                        pReader.Read();
                        res = pReader[0];

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                    throw new SaniDBException(ex);
            }
            finally
            {
                    this.CloseConnection();
            }
            return res;
        }

        /// <summary>
        /// Nothing is cached here: each call fetches every "Info-BrandName" translation for the
        /// current language and then looks up one ID. It returns null when the ID has none.
        /// </summary>
        public string GetBarandNameTranslation(uint infoID)
        {
            string language = this.CurrentLanguage;
            var translationSeries = this.GetTranslationsValue(language, "Info-BrandName");

            if (!translationSeries.ContainsKey(infoID))
            {
                return null;
            }

            return translationSeries[infoID];
        }

        /// <summary>
        /// Reads only the cache filled by LoadTranslationsOfSeries. It returns null when the ID is
        /// missing or the cache has not been loaded yet.
        /// </summary>
        public string GetSeriesTranslation(uint seriesID)
        {
            if (!this.m_SeriesNameTranslations.ContainsKey(seriesID))
            {
                return null;
            }

            return this.m_SeriesNameTranslations[seriesID];
        }

        /// <summary>
        /// Loads the description translations on first use. Later calls reuse them until
        /// LoadObjectDescriptionTranslations runs again.
        /// </summary>
        public string GetObjectDescriptionTranslation(uint objectID)
        {
            if (m_objectDescriptionTranslations == null)
                LoadObjectDescriptionTranslations();
            if (!this.m_objectDescriptionTranslations.ContainsKey(objectID))
            {
                return null;
            }

            return this.m_objectDescriptionTranslations[objectID];
        }

        /// <summary>
        /// Returns every visible object. TrueValueIndicator is pasted into the SQL as the literal
        /// compared with Visible.
        /// </summary>
        public List<SaniObject> GetAllSaniObject()
        {
            OpenConnectionInternal();

            List<SaniObject> saniObjects = new List<SaniObject>();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE Visible = " + this.TrueValueIndicator;
                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// Maps one Object row to a SaniObject. Only GlobalUniqueID, ObjectTypeID, drametroObjectID,
        /// Updated and EAN are checked for DBNull. A null numeric, date or boolean column in the
        /// other fields makes Convert throw InvalidCastException, while Convert.ToString turns a
        /// null into an empty string.
        /// </summary>
        private SaniObject ReadSaniObject(IDataRecord pReader)
        {
            uint saniObjecttID = Convert.ToUInt32(pReader["ObjectID"]);
            string saniObjectGUID = "";
            if (pReader["GlobalUniqueID"] != DBNull.Value)
            {
                saniObjectGUID = Convert.ToString(pReader["GlobalUniqueID"]);
            }
            uint seriesID = Convert.ToUInt32(pReader["SeriesID"]);

            // A null ObjectTypeID becomes 0.
            uint objectTypeID = 0;
            if (pReader["ObjectTypeID"] != DBNull.Value)
            {
                objectTypeID = Convert.ToUInt32(pReader["ObjectTypeID"]);
            }

            string name = Convert.ToString(pReader["Name"]);

            string orderNumber = Convert.ToString(pReader["OrderNumber"]);

            string description = Convert.ToString(pReader["Description"]);

            double W = Convert.ToDouble(pReader["Width"]);
            double H = Convert.ToDouble(pReader["Height"]);
            double Th = Convert.ToDouble(pReader["Thickness"]);
            double installPoint = Convert.ToDouble(pReader["MountingHeight"]);
            double installPivotLocation = Convert.ToDouble(pReader["MountingPivotLocation"]);
            double wallD = Convert.ToDouble(pReader["DefaultWallDistance"]);
            double layingHeight = Convert.ToDouble(pReader["LayingHeight"]);


            bool visible = Convert.ToBoolean(pReader["Visible"]);

            var drametroObjectID = string.Empty;
            if (pReader["drametroObjectID"] != DBNull.Value)
            {
                drametroObjectID = Convert.ToString(pReader["drametroObjectID"]);
            }


            // DateTime.MinValue marks a row with no Updated date.
            var updatedDate = DateTime.MinValue;
            if (pReader["Updated"] != DBNull.Value)
            {
                updatedDate = Convert.ToDateTime(pReader["Updated"]);
            }




            var eanCode = string.Empty;
            // The EAN column is read only for database version 1.6 or later. For example, with
            // version 1.5 the column is never touched and the EAN stays empty.
            if (this.DBInfo.Version >= new Version(1, 6))
            {
                var eAN = pReader["EAN"];
                if (eAN != DBNull.Value)
                {
                    eanCode = Convert.ToString(eAN);
                }
            }

            // The series comes from the cache filled by LoadStaticTables. It stays null when the
            // series is missing or the cache is empty.
            SaniSeries series = null;
            if (this.m_Series.ContainsKey(seriesID))
            {
                series = this.m_Series[seriesID];
            }


            // A non-empty translation for the current language replaces the Description column.
            // This may trigger the first load of the translations.
            var descriptionTranlation = this.GetObjectDescriptionTranslation(saniObjecttID);
            if (!string.IsNullOrEmpty(descriptionTranlation))
            {
                description = descriptionTranlation;
            }

            var obj = new SaniObject(saniObjecttID, saniObjectGUID, series,
                                                  orderNumber, name, description,
                                                  objectTypeID)
            {
                Width = W,
                Height = H,
                Thickness = Th,
                MountingHeight = installPoint,
                MountingPivotLocation = installPivotLocation,
                DefaultWallDistance = wallD,
                LayingHeight = layingHeight,
                Visible = visible,
                Updated = updatedDate,
                DrametroObjectID = drametroObjectID,
            };
            obj.SetEAN(eanCode);

            // Price data is attached by DatabasePriceManager, so each row read also involves the
            // price database.
            DatabasePriceManager.Instance.SetPriceInfoIfContainsInPriceDB(obj);

            // TryAdd keeps the first GUID recorded for an ID. Later rows with the same ID do not
            // overwrite it, and GetGlobalUniqueID can answer from this cache.
            this.apiIdCache.TryAdd(saniObjecttID, saniObjectGUID);
            
            return obj;

        }

        /// <summary>
        /// Selects visible objects whose SeriesID matches. From version 1.7 it also selects objects
        /// linked through ObjectToSeries. UNION drops duplicate rows, so an object matched both
        /// ways appears once.
        /// </summary>
        public List<SaniObject> GetSaniObjects(SaniSeries series)
        {
            OpenConnectionInternal();

            List<SaniObject> saniObjects = new List<SaniObject>();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE Visible = " + this.TrueValueIndicator + " AND SeriesID = " + series.SeriesID;
                    if (this.DBInfo.Version >= new Version(1, 7))
                    {
                        querry +=
                            " UNION " +
                            " SELECT [Object].* FROM [Object], [ObjectToSeries] WHERE [Object].Visible = " + this.TrueValueIndicator +
                            " AND [ObjectToSeries].ObjectID = [Object].ObjectID " +
                            " AND [ObjectToSeries].SeriesID = " + series.SeriesID;
                    }


                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// Databases older than version 1.5 get an empty list before any open, so there is no open
        /// to balance. Otherwise objects are matched through the SeriesGroupID of their series.
        /// </summary>
        public List<SaniObject> GetSaniObjects(SaniSeriesGroup seriesGroup)
        {

            List<SaniObject> saniObjects = new List<SaniObject>();

            if (this.DBInfo.Version < new Version(1, 5))
                return saniObjects;


            this.OpenConnectionInternal();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {

                    string querry = "SELECT Object.* FROM [Object], [Series] WHERE [Object].Visible = " + this.TrueValueIndicator +
                     " AND [Series].SeriesID = [Object].SeriesID " +
                     " AND [Series].SeriesGroupID = " + seriesGroup.SeriesGroupID;

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// Visible objects of one type. The ID is concatenated into the SQL as a number.
        /// </summary>
        public List<SaniObject> GetSaniObjects(uint objectTypeID)
        {
            OpenConnectionInternal();

            List<SaniObject> saniObjects = new List<SaniObject>();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE Visible = " + this.TrueValueIndicator +
                        " AND ObjectTypeID = " + objectTypeID;

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// Joins the IDs with commas, e.g. [3, 7] becomes "ObjectTypeID in ( 3,7) ". Each ID is
        /// cast to int unchecked, so a value above int.MaxValue, such as 4294967295, is written as
        /// -1.
        /// </summary>
        public List<SaniObject> GetSaniObjects(System.Collections.Generic.List<uint> objectTypeIDs)
        {
            OpenConnectionInternal();

            List<SaniObject> saniObjects = new List<SaniObject>();
            try
            {
                string ObjIDs = "";
                foreach (var objID in objectTypeIDs)
                {
                    var ID = (int)objID;
                    if (!string.IsNullOrEmpty(ObjIDs))
                    {
                        ObjIDs += "," + ID;
                    }
                    else
                    {
                        ObjIDs += ID;
                    }
                }


                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE Visible = " + this.TrueValueIndicator +
                        " AND ObjectTypeID in ( " + ObjIDs + ") ";

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                    throw new SaniDBException(ex);
            }
            finally
            {
                    this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// Objects having at least one ObjectPart with this material. GROUP BY keeps each ObjectID
        /// once. There is no Visible filter, so hidden objects are included.
        /// </summary>
        public List<SaniObject> GetSaniObjectsDependentFromMaterial(uint materialID)
        {
            OpenConnectionInternal();

            List<SaniObject> saniObjects = new List<SaniObject>();
            try
            {
                using (var cmd = this.m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT [Object].* FROM [Object] " +
                        " WHERE [Object].ObjectID in (SELECT [ObjectID] FROM ObjectPart WHERE ObjectPart.MaterialID = " + materialID + " GROUP BY [ObjectID]) ";

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            SaniObject obj = this.ReadSaniObject(pReader);
                            saniObjects.Add(obj);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObjects;
        }

        /// <summary>
        /// No Visible filter. If several rows match, the last one read is returned, and null if
        /// none match.
        /// </summary>
        public SaniObject GetSaniObject(uint objectID)
        {
            OpenConnectionInternal();

            SaniObject saniObject = null;
            try
            {
                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE ObjectID = " + objectID;

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            saniObject = this.ReadSaniObject(pReader);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObject;
        }

        /// <summary>
        /// The GUID is passed as a positional parameter. Null becomes an empty string, so it
        /// matches empty-string values, not NULL ones. If several rows match, the last one wins.
        /// </summary>
        public SaniObject GetSaniObjectByGlobalUniqueID(string globalUniqueID)
        {
            OpenConnectionInternal();

            SaniObject saniObject = null;
            try
            {
                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE GlobalUniqueID = ?";
                    var parameter = cmd.CreateParameter();
                    parameter.Value = globalUniqueID ?? string.Empty;
                    cmd.Parameters.Add(parameter);

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            saniObject = this.ReadSaniObject(pReader);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObject;
        }

        /// <summary>
        /// Same pattern keyed on OrderNumber: parameterised, null treated as empty, last matching
        /// row returned, null when none.
        /// </summary>
        public SaniObject GetSaniObject(string orderNumber)
        {
            OpenConnectionInternal();

            SaniObject saniObject = null;
            try
            {
                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE OrderNumber = ?";
                    var parameter = cmd.CreateParameter();
                    parameter.Value = orderNumber ?? string.Empty;
                    cmd.Parameters.Add(parameter);

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            saniObject = this.ReadSaniObject(pReader);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObject;
        }

        /// <summary>
        /// Exact match on Description through a parameter. The last matching row wins, and null is
        /// returned when none match.
        /// </summary>
        public SaniObject GetSaniObjectByDescription(string description)
        {
            OpenConnectionInternal();

            SaniObject saniObject = null;
            try
            {
                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE Description = ?";
                    var parameter = cmd.CreateParameter();
                    parameter.Value = description ?? string.Empty;
                    cmd.Parameters.Add(parameter);

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            saniObject = this.ReadSaniObject(pReader);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObject;
        }

        /// <summary>
        /// Exact match on DrametroObjectID through a parameter. The last matching row wins, and
        /// null is returned when none match.
        /// </summary>
        public SaniObject GetSaniObjectByDrametroID(string drametroObjectID)
        {
            OpenConnectionInternal();

            SaniObject saniObject = null;
            try
            {
                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Object] WHERE DrametroObjectID = ?";
                    var parameter = cmd.CreateParameter();
                    parameter.Value = drametroObjectID ?? string.Empty;
                    cmd.Parameters.Add(parameter);

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            saniObject = this.ReadSaniObject(pReader);
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return saniObject;
        }

        /// <summary>
        /// Collects every non-null GeometryID in row order. Rows with a null ID are skipped.
        /// </summary>
        public List<uint> GetGeometryIDs()
        {
            OpenConnectionInternal();
            List<uint> geometryIDs = new List<uint>();
            try
            {

                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT * FROM [Geometry] ";

                    cmd.CommandText = querry;
                    int i = 0;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            i++;
                            if (pReader["GeometryID"] != DBNull.Value)
                                geometryIDs.Add(Convert.ToUInt32(pReader["GeometryID"]));
                        }

                        pReader.Close();
                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return geometryIDs;
        }

        /// <summary>
        /// The apiIdCache answer is used only when DBInfo is read-only. Otherwise the database is
        /// always queried. The first non-null GUID found is cached and returned, and an empty
        /// string is returned when the object is missing or has no GUID.
        /// </summary>
        public string GetGlobalUniqueID(uint saniObjectID)
        {
            string globalUniqueID = "";
            if (this.DBInfo != null && this.DBInfo.ReadOnly && apiIdCache.ContainsKey(saniObjectID) && apiIdCache.TryGetValue(saniObjectID, out globalUniqueID))
                return globalUniqueID;

            OpenConnectionInternal();

            try
            {

                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT GlobalUniqueID FROM [Object] WHERE ObjectID = " + saniObjectID;

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        while (pReader.Read())
                        {
                            if (pReader["GlobalUniqueID"] != DBNull.Value)
                            {
                                globalUniqueID = Convert.ToString(pReader["GlobalUniqueID"]);
                                apiIdCache.TryAdd(saniObjectID, globalUniqueID);
                                break;
                            }
                        }


                    }
                }

            }
            catch (OleDbException ex)
            {
                    throw new SaniDBException(ex);
            }
            finally
            {
                    this.CloseConnection();
            }
            return globalUniqueID;
        }

        /// <summary>
        /// Counts all Object rows, visible or not.
        /// </summary>
        public int GetCountObjects()
        {
            OpenConnectionInternal();
            int countObjects = 0;
            try
            {

                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT count(*) as CountObjects FROM [Object] ";

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        pReader.Read();
                        countObjects = Convert.ToInt32(pReader["CountObjects"]);
                        pReader.Close();

                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return countObjects;

        }

        /// <summary>
        /// Returns the largest ObjectID. On an empty table Max yields DBNull, and Convert.ToUInt32
        /// then throws InvalidCastException, which passes through unwrapped.
        /// </summary>
        public uint GetMaxIDOfSaniObject()
        {
            OpenConnectionInternal();
            uint maxID = 0;
            try
            {

                using (var cmd = m_saniConnection.CreateCommand())
                {
                    string querry = "SELECT Max(ObjectID) as MaxID FROM [Object] ";

                    cmd.CommandText = querry;
                    using (var pReader = cmd.ExecuteReader())
                    {

                        pReader.Read();
                        maxID = Convert.ToUInt32(pReader["MaxID"]);

                    }
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                this.CloseConnection();
            }
            return maxID;

        }

        #endregion
    }
}
