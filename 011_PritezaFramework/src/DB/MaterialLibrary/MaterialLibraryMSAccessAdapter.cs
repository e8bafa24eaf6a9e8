/*
 * Reads and writes a material library kept in an Access database through OLE DB: the Info row that
 * describes the library, the Series table, MaterialObjects rows with their serialized Material
 * blobs and texture file names, and per-language Translations. CreateConnection only builds the
 * connection string. LoadStaticTables must then load the Info row into DBInfo, because the object
 * readers and writers use its BrandID and StructureVersion to decide which optional columns exist
 * (DisplacementMap from 1.1, NormalMap and AssignMode from 1.2, AmbientOcclusionMap from 1.3).
 * Methods that run SQL open through CreateDbConnectionAsNeeded and close in a finally block
 * through CloseConnection. These two share the isOpened counter, so nested calls reuse one open
 * connection and only the outermost close disposes it. OleDbException is rethrown as
 * SaniDBException, and ConvertDBStructureToLastVersion adds missing columns to bring an older file
 * up to structure 1.3.
 */
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
namespace Priteza.Framework.DB.MaterialLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Materials.Textures;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.DB.Sani;
    using Priteza.Framework.Materials;
    using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

    /// <summary>
    /// One instance serves one database file. It keeps the connection, its open count, the cached
    /// Info record and the translation caches in instance fields, and none of them are guarded by
    /// locks.
    /// </summary>
    public class MaterialLibraryMSAccessAdapter : IMaterialLibraryDBAdapter, IDBAdapter
    {
        /// <summary>
        /// 1.3 is the highest structure version that the column gates in this class test for, and
        /// it is the version that ConvertDBStructureToLastVersion upgrades a file to.
        /// </summary>
        public static readonly Version SupportedVersion = new Version(1, 3);

        #region Variables
        /// <summary>
        /// Null before CreateConnection and again after the outermost close disposes it.
        /// CreateDbConnectionAsNeeded rebuilds it from connectionString when it finds it null.
        /// </summary>
        protected DbConnection oleDbConnection;
        /// <summary>
        /// Series names for CurrentLanguage, keyed by SeriesID. It stays null until
        /// GetSeriesTranslation first needs it, and calling LoadTranslationsOfSeries again replaces
        /// it.
        /// </summary>
        protected Dictionary<uint, string> loadedSeriesTranslations;
        /// <summary>
        /// Material names for CurrentLanguage, keyed by MaterialObjectID. It is filled lazily by
        /// GetMaterialNameTranslation and can be reloaded through LoadMaterialNameTranslations.
        /// </summary>
        protected Dictionary<uint, string> loadedMaterialNameTranslations;

        protected string useDataSecurityInfo = "True";

        /// <summary>
        /// Kept so that a connection disposed by CloseConnection or CloseConnectionImmediately can
        /// be rebuilt with the same settings.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Nesting depth of open requests. It goes up on each CreateDbConnectionAsNeeded and down
        /// on each CloseConnection, and the connection is closed and disposed only when it returns
        /// to zero.
        /// </summary>
        private int isOpened;

        #endregion

        #region Properties

        private bool isDisconnected
        {
            get
            {
                if (this.oleDbConnection.State != ConnectionState.Closed)
                {
                    return false;
                }

                if (this.oleDbConnection.State != ConnectionState.Broken)
                {
                    return false;
                }

                return true;
            }
        }

        private Dictionary<uint, string> LoadedSeriesTranslations
        {
            get { return this.loadedSeriesTranslations; }
        }

        private Dictionary<uint, string> LoadedMaterialNameTranslations
        {
            get { return this.loadedMaterialNameTranslations; }
        }

        #endregion

        #region IMaterialLibraryDBAdapter Methods

        #region General

        /// <summary>
        /// Create connection to the database
        /// </summary>
        public void CreateConnection(string path, string currentLanguage)
        {
            // Clearing the file's attributes, for example a read-only flag, lets the provider
            // write to the file. A failure here is only reported, and the connection string is
            // still built afterwards.
            if (File.Exists(path))
            {
                try
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                }
                catch (Exception exc)
                {
                    ErrorManager.Report("MaterialLibraryMSAccessAdapter::CreateConnection", "Can not create connection to material database", exc, "DB path: " + path, true);
                }
            }

            string password = string.Empty;

            // The provider prefix comes from ApplicationPlatform, followed by the file path and
            // the Jet password property. Nothing is opened here: the first
            // CreateDbConnectionAsNeeded opens the connection.
            string setup = ApplicationPlatform.GetDatabaseProvider(false) + 
                           "Data Source=" + path + 
                           "; Jet OLEDB:Database Password= " + password;
            // Replaces any earlier connection object without closing it and without touching
            // isOpened, so call this before any open request on the instance.
            this.oleDbConnection = new OleDbConnection(setup);
            // Used later as the LanguageID filter for every translation lookup.
            this.CurrentLanguage = currentLanguage;
            this.connectionString = setup;
        }

        /// <summary>
        /// Set only by CreateConnection. Series and material names are translated into this
        /// language when a translation row exists.
        /// </summary>
        protected string CurrentLanguage { get; set; }
        
        /// <summary>
        /// Open connection to the database server
        /// </summary>
        /// <returns>Returns true if the operation succeded, otherwise throw exception</returns>
        public bool OpenConnection()
        {
            // Raises the open count and leaves it raised, so every successful call must be
            // balanced by CloseConnection, or the count cleared with CloseConnectionImmediately,
            // before the file is actually closed.
            if (this.CreateDbConnectionAsNeeded() == null)
            {
                return false;
            }

            return true;
        }

        private DbConnection CreateDbConnectionAsNeeded()
        {
            // The count goes up before any check. Example: the first call moves it from 0 to 1 and
            // opens the file; a nested call from inside moves it to 2 and skips the open because
            // the connection is already Open.
            this.isOpened++;
            // The first requester always enters this block. Nested requesters enter only when the
            // connection has been lost, that is when it is null, Closed or Broken.
            if (this.isOpened <= 1 || this.oleDbConnection == null || this.oleDbConnection.State == ConnectionState.Closed || this.oleDbConnection.State == ConnectionState.Broken)
            {
                try
                {
                    // The field is null after the outermost CloseConnection, so a later request
                    // builds a fresh connection from the saved string.
                    if (this.oleDbConnection == null)
                    {
                        this.oleDbConnection = new OleDbConnection(this.connectionString);
                    }

                    if (this.oleDbConnection.State == ConnectionState.Closed)
                    {
                        this.oleDbConnection.Open();
                    }

                    // A Broken connection has to be closed before Open can succeed on it again.
                    if (this.oleDbConnection.State == ConnectionState.Broken)
                    {
                        this.oleDbConnection.Close();
                        this.oleDbConnection.Open();
                    }

                    // Keeps the counter from staying negative, matching the clamp to zero in
                    // CloseConnection.
                    if (this.isOpened < 0)
                    {
                        this.isOpened = 0;
                    }
                }
                catch (Exception)
                {
                    // Any failure while opening gets one more Close and Open attempt. Callers
                    // invoke this method before their own try block, so if TryReconnect throws,
                    // their CloseConnection does not run and the increment made above remains.
                    this.TryReconnect();
                }
            }

            // The field is returned whatever its state. OpenConnection reads a null result as
            // failure.
            return this.oleDbConnection;
        }

        /// <summary>
        /// Last attempt to restore the connection. If it fails, the error is reported and rethrown
        /// as SaniDBException, so the caller sees the same exception type as for failed queries.
        /// </summary>
        private void TryReconnect()
        {
            try
            {
                this.oleDbConnection.Close();
                this.oleDbConnection.Open();
            }
            catch (Exception exc)
            {
                ErrorManager.Report("MaterialLibraryMSAccessAdapter::TryReconnect ", "", exc, "", true);
                throw new SaniDBException(exc);
            }
        }

        /// <summary>
        /// Tears down the connection regardless of how many nested open requests are outstanding.
        /// The next CreateDbConnectionAsNeeded starts again from a count of 0 and a null field.
        /// </summary>
        public void CloseConnectionImmediately()
        {
            this.isOpened = 0;

            // When the field is null, State evaluates to null, which is not equal to Closed. Close
            // is then skipped by the null-conditional call, so a null field causes no exception.
            if (this.oleDbConnection?.State != ConnectionState.Closed)
            {
                this.oleDbConnection?.Close();
            }

            this.oleDbConnection?.Dispose();
            this.oleDbConnection = null;
        }

        /// <summary>
        /// Close connection to the database server
        /// </summary>
        public virtual void CloseConnection()
        {
            // Example: with a count of 2, a nested close brings it to 1 and the connection stays
            // open for the outer caller. The outer close brings it to 0, which closes and disposes
            // it.
            this.isOpened--;
            // The count is clamped to 0, so extra close calls leave it at zero instead of going
            // negative.
            if (this.isOpened <= 0)
            {
                this.isOpened = 0;
                if (this.oleDbConnection?.State != ConnectionState.Closed)
                {
                    this.oleDbConnection?.Close();
                }

                this.oleDbConnection?.Dispose();
                this.oleDbConnection = null;
            }
        }

        /// <summary>
        /// Load static tables
        /// </summary>
        public void LoadStaticTables()
        {
            // Must run after CreateConnection and before any method that reads or writes material
            // objects or converts the structure, since those dereference DBInfo for BrandID and
            // StructureVersion.
            this.DBInfo = this.GetDBInfo();
        }

        #endregion

        #region DBInfo

        /// <summary>
        /// Get values of the Info table of databese used for storing multilanguage brand Name 
        /// </summary>
        /// <returns>Returns the last record of Info table of databse</returns>
        public MaterialBrand GetDBInfo()
        {
            // Every SQL method follows this pattern: open before the try, run the statement, and
            // close in finally, so the count stays balanced on success and on OleDbException.
            this.CreateDbConnectionAsNeeded();
            MaterialBrand tableRecord = null;

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [Info]";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    // Each row builds a new record that replaces the previous one, so the last row
                    // read wins. An empty Info table returns null.
                    while (reader.Read())
                    {
                        // Convert.ToString turns DBNull into an empty string, so missing text
                        // columns arrive as "" rather than null.
                        string brandID = Convert.ToString(reader["BrandID"]);
                        string brandName = Convert.ToString(reader["BrandName"]);
                        // Convert.ToBoolean and Convert.ToDateTime throw InvalidCastException on
                        // DBNull, so ReadOnly, Created and Updated must hold values. That
                        // exception is not an OleDbException and passes through unwrapped.
                        bool readOlny = Convert.ToBoolean(reader["ReadOnly"]);
                        string version = Convert.ToString(reader["VersionStructure"]);
                        DateTime created = Convert.ToDateTime(reader["Created"]);
                        DateTime updated = Convert.ToDateTime(reader["Updated"]);
                        string homePage = Convert.ToString(reader["HomePage"]);
                        string country = Convert.ToString(reader["Country"]);
                        string description = Convert.ToString(reader["Description"]);

                        // When the DataTypeID column is null the record defaults to a
                        // multi-material library.
                        int dataTypeID = (int)MaterialBrand.DatabaseDataTypes.MultiMaterialType;
                        if (reader["DataTypeID"] != DBNull.Value)
                        {
                            dataTypeID = Convert.ToInt32(reader["DataTypeID"]);
                        }

                        uint materialCateogryID = 0;
                        if (reader["MaterialCategoryID"] != DBNull.Value)
                        {
                            materialCateogryID = Convert.ToUInt32(reader["MaterialCategoryID"]);
                        }

                        // When BackgroundColor is null the default is the ARGB value of LightGray.
                        int backgroundColor = System.Drawing.Color.LightGray.ToArgb();
                        if (reader["BackgroundColor"] != DBNull.Value)
                        {
                            backgroundColor = Convert.ToInt32(reader["BackgroundColor"]);
                        }

                        Version structure = null;
                        // Example: "1.2" parses to 1.2, while an empty or unparsable text falls
                        // back to 1.0, which hides every optional column from the object readers.
                        if (Version.TryParse(version, out structure) == false)
                        {
                            structure = new Version(1, 0);
                        }

                        // The comparison ignores case. A matching brand is shown with the
                        // localized custom-materials name instead of the stored name.
                        if (brandID.ToUpperInvariant() == MaterialBrand.CUSTOM_DATABASE_ID.ToUpperInvariant())
                        {
                            brandName = FrameworkStrings.CUSTOM_MATERIALS;
                        }

                        tableRecord = new MaterialBrand(brandID, brandName, readOlny, structure, created, updated, homePage, country, description);
                        tableRecord.DataType = (MaterialBrand.DatabaseDataTypes)dataTypeID;

                        // The category ID is resolved through MaterialTypeManager only for
                        // single-category libraries. For other types it is read but not applied.
                        if (tableRecord.DataType == MaterialBrand.DatabaseDataTypes.SingleMaterialCategory)
                        {
                            tableRecord.MaterilaCategory = MaterialTypeManager.Instance.GetCategory(materialCateogryID);
                        }

                        tableRecord.BackgroundColor = backgroundColor;
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                // Only provider errors are wrapped. Conversion errors from the row data reach the
                // caller as they are, and the finally block still closes the connection.
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecord;
        }

        /// <summary>
        /// Set values of the Info table of databese which has list of all language brands for DB
        /// </summary>
        public int InsertDBInfo(MaterialBrand dbInfo)
        {
            // Writes one Info row and, on success, makes dbInfo the cached DBInfo. It returns 1
            // whatever the provider reports.
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                // OLE DB binds parameters by position, not by name, so the order in which they are
                // added to comm.Parameters must match the order in which their placeholders appear
                // in the SQL text.
                OleDbParameter parCreated = new OleDbParameter("@Created", OleDbType.Date);
                OleDbParameter parUpdated = new OleDbParameter("@Updated", OleDbType.Date);
                OleDbParameter parBrabdName = new OleDbParameter("@BrandName", OleDbType.VarChar);
                OleDbParameter parCountry = new OleDbParameter("@Country", OleDbType.VarChar);

                parCreated.Value = dbInfo.Created;
                parUpdated.Value = dbInfo.Updated;
                parBrabdName.Value = dbInfo.Name;
                parCountry.Value = dbInfo.Country;

                // Added in text order: BrandName, Created, Updated, Country.
                comm.Parameters.Add(parBrabdName);
                comm.Parameters.Add(parCreated);
                comm.Parameters.Add(parUpdated);
                comm.Parameters.Add(parCountry);

                // The stored category ID stays 0 unless the library is single-category and a
                // category object is attached.
                uint materialCategoryID = 0;
                if (dbInfo.DataType == MaterialBrand.DatabaseDataTypes.SingleMaterialCategory)
                {
                    if (dbInfo.MaterilaCategory != null)
                    {
                        materialCategoryID = dbInfo.MaterilaCategory.CategoryID;
                    }
                }

                // Concatenating an OleDbParameter inserts its ParameterName, for example
                // @BrandName, as a placeholder. IsReadOnly is written as the literal True or
                // False, and StructureVersion as quoted text such as '1.3'. Free-text values that
                // are not parameters go through EscapeSqlText.
                comm.CommandText =
                    "INSERT INTO [Info] ( [BrandName], BrandID, ReadOnly, VersionStructure, Created, Updated, HomePage, Country, Description, DataTypeID, MaterialCategoryID, BackgroundColor "
                    + " )"
                    + " "
                    + " VALUES ( "
                    + parBrabdName
                    + ", '"
                    + this.EscapeSqlText(dbInfo.BrandID)
                    + "', "
                    + dbInfo.IsReadOnly
                    + ", '"
                    + dbInfo.StructureVersion
                    + "', "
                    + parCreated
                    + ", "
                    + parUpdated
                    + ", '"
                    + this.EscapeSqlText(dbInfo.HomePage)
                    + "', "
                    + parCountry
                    + ", '"
                    + this.EscapeSqlText(dbInfo.Description)
                    + "', "
                    + (int)dbInfo.DataType
                    + ", "
                    + " "
                    + materialCategoryID
                    + ", "
                    + " "
                    + dbInfo.BackgroundColor
                    + " )";

                comm.ExecuteNonQuery();

                // The cached DBInfo is replaced only after the insert has succeeded, so a failed
                // insert leaves the previous record in place.
                this.DBInfo = dbInfo;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Update values of the Info table of databese which has list of all language brands for DB
        /// </summary>
        public int UpdateDBInfo(MaterialBrand dbInfo)
        {
            // The UPDATE has no WHERE clause, so it assigns these values to every row of Info.
            // GetDBInfo later reads back the last of those rows.
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                OleDbParameter parCreated = new OleDbParameter("@Created", OleDbType.Date);
                OleDbParameter parUpdated = new OleDbParameter("@Updated", OleDbType.Date);
                OleDbParameter parBrabdName = new OleDbParameter("@BrandName", OleDbType.VarChar);
                OleDbParameter parCountry = new OleDbParameter("@Country", OleDbType.VarChar);

                parCreated.Value = dbInfo.Created;
                parUpdated.Value = dbInfo.Updated;
                parBrabdName.Value = dbInfo.Name;
                parCountry.Value = dbInfo.Country;

                // Same positional order as in the SET clause: BrandName, Created, Updated,
                // Country.
                comm.Parameters.Add(parBrabdName);
                comm.Parameters.Add(parCreated);
                comm.Parameters.Add(parUpdated);
                comm.Parameters.Add(parCountry);

                uint materialCategoryID = 0;
                if (dbInfo.DataType == MaterialBrand.DatabaseDataTypes.SingleMaterialCategory)
                {
                    if (dbInfo.MaterilaCategory != null)
                    {
                        materialCategoryID = dbInfo.MaterilaCategory.CategoryID;
                    }
                }

                // The text is built like the insert, with parameter names for BrandName, Created,
                // Updated and Country and escaped literals for the remaining text fields.
                comm.CommandText =
                    "UPDATE [Info] SET "
                    + " BrandID = '"
                    + this.EscapeSqlText(dbInfo.BrandID)
                    + "',  [BrandName] = "
                    + parBrabdName
                    + ", "
                    + " ReadOnly = "
                    + dbInfo.IsReadOnly
                    + ", "
                    + " VersionStructure = '"
                    + dbInfo.StructureVersion
                    + "', "
                    + " Created = "
                    + parCreated
                    + ", "
                    + " Updated = "
                    + parUpdated
                    + ", "
                    + " HomePage = '"
                    + this.EscapeSqlText(dbInfo.HomePage)
                    + "', "
                    + " Country = "
                    + parCountry
                    + ", "
                    + " Description = '"
                    + this.EscapeSqlText(dbInfo.Description)
                    + "', "
                    + "  "
                    + " DataTypeID = "
                    + (int)dbInfo.DataType
                    + ", "
                    + "  "
                    + " MaterialCategoryID = "
                    + materialCategoryID
                    + ", "
                    + "  "
                    + " BackgroundColor = "
                    + dbInfo.BackgroundColor
                    + " "
                    + " ";

                comm.ExecuteNonQuery();

                // Updating the cache here lets the conversion steps see their new StructureVersion
                // straight away.
                this.DBInfo = dbInfo;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Gets or sets value of the Info table of databese which has list of all language brands for console application brand
        /// </summary>
        public MaterialBrand DBInfo { get; protected set; }

        #endregion

        #region Material Series

        /// <summary>
        /// Get data for the Series table
        /// </summary>
        /// <returns>Returns the Series table content in the form of List<></returns>
        public List<MaterialSeries> GetSeries()
        {
            // Each series carries the cached DBInfo as its Brand, which is null if
            // LoadStaticTables has not run.
            this.CreateDbConnectionAsNeeded();
            List<MaterialSeries> tableRecords = new List<MaterialSeries>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [Series]";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint seriesID = Convert.ToUInt32(reader["SeriesID"]);
                        string name = Convert.ToString(reader["Name"]);
                        string description = Convert.ToString(reader["Description"]);
                        string folderName = Convert.ToString(reader["FolderName"]);

                        // The first lookup may load the translation cache through
                        // GetTranslationsValue while this reader is still open. The nested open
                        // and close only move the count between 2 and 1, so the outer connection
                        // stays open.
                        string nameTrans = this.GetSeriesTranslation(seriesID);
                        if (!string.IsNullOrEmpty(nameTrans))
                        {
                            name = nameTrans;
                        }

                        MaterialSeries record = new MaterialSeries(seriesID, name, description);
                        record.Brand = this.DBInfo;
                        record.FolderName = folderName;
                        tableRecords.Add(record);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        #endregion

        #region Material Objects

        /// <summary>
        /// Get data for the MaterialObjects table
        /// </summary>
        /// <returns>Returns the MaterialObjects table content in the form of List<></returns>
        public List<MaterialObject> GetMaterialObjects()
        {
            // Returns every material object in the library, in the order the provider returns
            // them.
            this.CreateDbConnectionAsNeeded();
            List<MaterialObject> tableRecords = new List<MaterialObject>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [MaterialObjects]";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Reading a row dereferences DBInfo, so LoadStaticTables has to have run
                        // before this call.
                        MaterialObject record = this.ReadMaterialObjectFromDataReader(reader);

                        tableRecords.Add(record);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        /// <summary>
        /// Returns only the objects of one material type. An empty list means no rows matched.
        /// </summary>
        public List<MaterialObject> GetMaterialObjects(uint materaiTypeID)
        {
            this.CreateDbConnectionAsNeeded();
            List<MaterialObject> tableRecords = new List<MaterialObject>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                // The uint is formatted as a plain number in the SQL text, so no quoting is
                // needed.
                comm.CommandText = "SELECT * FROM [MaterialObjects] WHERE MaterialTypeID = " + materaiTypeID;

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MaterialObject record = this.ReadMaterialObjectFromDataReader(reader);

                        tableRecords.Add(record);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        /// <summary>
        /// Turns one MaterialObjects row into a MaterialObject. Optional columns are read only when
        /// DBInfo.StructureVersion says they exist, the stored Material blob is deserialized,
        /// texture names are expanded to library-relative paths, and names are translated. The
        /// caller owns the open reader.
        /// </summary>
        private MaterialObject ReadMaterialObjectFromDataReader(DbDataReader reader)
        {
            uint objectID = Convert.ToUInt32(reader["MaterialObjectID"]);
            uint materialTypeID = Convert.ToUInt32(reader["MaterialTypeID"]);
            string name = Convert.ToString(reader["Name"]);
            string number = Convert.ToString(reader["OrderNumber"]);
            string description = Convert.ToString(reader["Description"]);
            double textureWidth = Convert.ToDouble(reader["Width"]);
            double textureHeight = Convert.ToDouble(reader["Height"]);
            string diffuseMap = Convert.ToString(reader["DiffuseMap"]);
            string refelctoinMap = Convert.ToString(reader["ReflectionMap"]);
            string glossMap = Convert.ToString(reader["GlossinessMap"]);
            bool procedural = Convert.ToBoolean(reader["ProceduralTexture"]);

            double price = Convert.ToDouble(reader["Price"]);

            Convert.ToString(reader["TransparencyMap"]);
            string bump = Convert.ToString(reader["BumpMap"]);

            // Reading a column that a 1.0 file does not have would throw, so DisplacementMap is
            // read only from structure 1.1 on.
            string displacement = null;
            if (this.DBInfo.StructureVersion >= new Version(1, 1))
            {
                displacement = Convert.ToString(reader["DisplacementMap"]);
            }

            // Files older than 1.2 and rows with a null AssignMode keep the enum's default value,
            // apart from the TILE rule further down.
            MaterialObject.AssignModes assignMode = default(MaterialObject.AssignModes);

            string normalMap = null;
            if (this.DBInfo.StructureVersion >= new Version(1, 2))
            {
                normalMap = Convert.ToString(reader["NormalMap"]);
                object exp = reader["AssignMode"];
                if (exp != DBNull.Value)
                {
                    assignMode = (MaterialObject.AssignModes)Convert.ToInt32(exp);
                }
            }

            string aMap = null;
            if (this.DBInfo.StructureVersion >= new Version(1, 3))
            {
                aMap = Convert.ToString(reader["AmbientOcclusionMap"]);
            }

            uint previewWorldType = Convert.ToUInt32(reader["PreviewGeometryTypeID"]);

            string globalUID = Convert.ToString(reader["GlobalUniqueID"]);

            // A translated name for CurrentLanguage replaces the stored Name only when it is
            // non-empty.
            string mname = this.GetMaterialNameTranslation(objectID);
            if (!string.IsNullOrEmpty(mname))
            {
                name = mname;
            }

            Material material = null;
            Version materialVersion = new Version(1, 0);
            // MaterialData holds the material in its short binary form. Null means no material was
            // stored.
            object exp1 = reader["MaterialData"];

            if (exp1 != DBNull.Value)
            {
                // Any exception during deserialization or upgrading is swallowed, and material
                // stays null so that the fallback below applies.
                try
                {
                    // materialVersion receives the version the blob was written with.
                    material = Material.FromShortBinaryForm((byte[])exp1, out materialVersion, null);

                    // Blobs written before material version 2.3 get planar and cube-map reflection
                    // support added after loading.
                    if (materialVersion < new Version(2, 3))
                    {
                        Material.AddSupportPlanarReflectionAndCubeMapReflection(material.Description, material);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Rows without a usable blob get the associative material for a default
            // MaterialAssociation, so every returned object has a non-null Material.
            if (material == null)
            {
                material = MaterialManager.GetAssociativeMaterial(default(MaterialAssociation));
            }

            string txFolder = "Textures";

            if (!string.IsNullOrEmpty(diffuseMap))
            {
                // Stored names are bare file names, so they are expanded relative to the library.
                // Example: BrandID "B1" and "oak.jpg" become B1/Textures/oak.jpg with the
                // platform's separator. Empty names leave the map untouched.
                diffuseMap = Path.Combine(this.DBInfo.BrandID, txFolder, diffuseMap);
                material.DiffuseMap = new MaterialLibraryTextureSource(diffuseMap);
            }

            if (!string.IsNullOrEmpty(refelctoinMap))
            {
                refelctoinMap = Path.Combine(this.DBInfo.BrandID, txFolder, refelctoinMap);
                material.ReflectionMap = new MaterialLibraryTextureSource(refelctoinMap);
            }

            if (!string.IsNullOrEmpty(glossMap))
            {
                glossMap = Path.Combine(this.DBInfo.BrandID, txFolder, glossMap);
                material.GlossinessMap = new MaterialLibraryTextureSource(glossMap);
            }

            if (!string.IsNullOrEmpty(bump))
            {
                bump = Path.Combine(this.DBInfo.BrandID, txFolder, bump);
                material.BumpMap = new MaterialLibraryTextureSource(bump);
            }

            if (!string.IsNullOrEmpty(displacement))
            {
                displacement = Path.Combine(this.DBInfo.BrandID, txFolder, displacement);
                material.DisplacementMap = new MaterialLibraryTextureSource(displacement);
            }

            if (!string.IsNullOrEmpty(normalMap))
            {
                normalMap = Path.Combine(this.DBInfo.BrandID, txFolder, normalMap);
                material.NormalMap = new MaterialLibraryTextureSource(normalMap);
            }

            if (!string.IsNullOrEmpty(aMap))
            {
                aMap = Path.Combine(this.DBInfo.BrandID, txFolder, aMap);
                material.AmbientOcclusionMap = new MaterialLibraryTextureSource(aMap);
            }

            // Files before 1.2 have no AssignMode column. Materials whose Material.Description is
            // exactly "TILE" are given tile or triplanar mapping, and all others keep the default.
            if (this.DBInfo.StructureVersion < new Version(1, 2) && material.Description == "TILE")
            {
                assignMode = MaterialObject.AssignModes.TileOrTriplanarMapping;
            }

            // The thumbnail path is derived rather than stored. Example: for object 42 of brand B1
            // it is the library path, then B1, Preview and 42.png.
            MaterialObject tableRecord = new MaterialObject(objectID)
            {
                Name = name,
                MaterialTypeID = materialTypeID,
                OrderNumber = number,
                Description = description,
                TextureWidth = textureWidth,
                TextureHeight = textureHeight,
                Material = material,
                Brand = this.DBInfo,
                ProceduralTexture = procedural,
                PreviewGeometryType = (MaterialObject.PreviewGeometryTypes)previewWorldType,
                Price = price,
                ThumbnailFileName = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, this.DBInfo.BrandID, "Preview", objectID.ToString() + ".png")
            };

            // The global ID is applied after construction through its setter method.
            tableRecord.SetGlobalUniqueID(globalUID);
            tableRecord.AssignMode = assignMode;

            return tableRecord;
        }

        /// <summary>
        /// Get data for the MaterialObjects table
        /// </summary>
        /// <param name="series">Sets the series id from which items should be loaded</param>
        /// <returns>Returns the MaterialObjects table content in the form of List<></returns>
        public List<MaterialObject> GetMaterialObjects(MaterialSeries series)
        {
            // Returns the objects belonging to one series. series must not be null, since its
            // SeriesID is read directly.
            this.CreateDbConnectionAsNeeded();
            List<MaterialObject> tableRecords = new List<MaterialObject>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [MaterialObjects] WHERE SeriesID = " + series.SeriesID;

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MaterialObject record = this.ReadMaterialObjectFromDataReader(reader);

                        tableRecords.Add(record);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        /// <summary>
        /// Call reset global unique id function from material object for all material objects
        /// </summary>
        public void ResetGlobalUniqueID()
        {
            // Loads every object first and then gives each one a fresh GUID. Each update opens and
            // closes the connection on its own, so a failure partway leaves earlier rows already
            // changed.
            List<MaterialObject> moList = this.GetMaterialObjects();
            foreach (MaterialObject mObj in moList)
            {
                // The "N" format gives 32 hexadecimal digits without hyphens, the same form
                // InsertMaterialObject generates.
                mObj.SetGlobalUniqueID(Guid.NewGuid().ToString("N"));

                this.UpdateGlobalUniqueID(mObj);
            }
        }

        /// <summary>
        /// Adds the record into Series table with seAuto generetad ID
        /// </summary>
        public int InsertSeries(MaterialSeries series)
        {
            // Inserts a series and writes the identity assigned by the database back into series.
            // It returns 1.
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                OleDbParameter parDescription = new OleDbParameter("@description", OleDbType.VarChar);
                OleDbParameter parName = new OleDbParameter("@name", OleDbType.VarChar);

                // A null description is stored as SQL NULL, and the name is bound as a parameter.
                // Parameters are added in placeholder order: name, then description.
                if (series.Description == null)
                {
                    parDescription.Value = DBNull.Value;
                }
                else
                {
                    parDescription.Value = series.Description;
                }

                parName.Value = series.Name;

                comm.Parameters.Add(parName);
                comm.Parameters.Add(parDescription);

                // FolderName is embedded as an escaped literal. A null folder name ends up as ''
                // because concatenating a null string yields nothing.
                comm.CommandText =
                    "INSERT INTO [Series] ( [Name], [Description], FolderName "
                    + " )"
                    + " "
                    + " VALUES ( "
                    + parName
                    + ", "
                    + parDescription
                    + ", '"
                    + this.EscapeSqlText(series.FolderName)
                    + "' "
                    + " )";

                comm.ExecuteNonQuery();

                // The identity query runs on the same command while the connection is still open.
                // This matters because Access reports @@IDENTITY per connection, and the finally
                // block has not closed it yet.
                uint id = GetLastIdentityID_InAccess(comm);
                series.SetSeriesID(id);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Returns the first matching row, or null when no row has this ID.
        /// </summary>
        public MaterialObject GetMaterialObject(uint objectID)
        {
            this.CreateDbConnectionAsNeeded();
            MaterialObject tableRecord = null;

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [MaterialObjects] WHERE MaterialObjectID = " + objectID;

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableRecord = this.ReadMaterialObjectFromDataReader(reader);
                        // Stops after the first row, so only one object is ever built.
                        break;
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecord;
        }

        /// <summary>
        /// Same query as GetMaterialObjectByGlobalUniqueID, but this one returns the first matching
        /// row, or null.
        /// </summary>
        public MaterialObject GetMaterialObject(string globalUniqueID)
        {
            this.CreateDbConnectionAsNeeded();
            MaterialObject tableRecord = null;

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [MaterialObjects] WHERE GlobalUniqueID = '" + this.EscapeSqlText(globalUniqueID) + "'";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableRecord = this.ReadMaterialObjectFromDataReader(reader);
                        break;
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecord;
        }

        /// <summary>
        /// DiffuseMap holds only a file name, because the writers store Path.GetFileName, so
        /// textureName must be a bare name such as oak.jpg. The first match is returned, or null.
        /// </summary>
        public MaterialObject GetMaterialObjectByTextureName(string textureName)
        {
            this.CreateDbConnectionAsNeeded();
            MaterialObject tableRecord = null;

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    "SELECT * FROM [MaterialObjects] WHERE DiffuseMap = '" + this.EscapeSqlText(textureName) + "'";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableRecord = this.ReadMaterialObjectFromDataReader(reader);
                        break;
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecord;
        }

        /// <summary>
        /// Without a break, every matching row is read and the last one is returned. An unknown ID
        /// returns null.
        /// </summary>
        public MaterialObject GetMaterialObjectByGlobalUniqueID(string globalUniqueID)
        {
            this.CreateDbConnectionAsNeeded();

            MaterialObject tableRecord = null;

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "SELECT * FROM [MaterialObjects] WHERE GlobalUniqueID = '" + this.EscapeSqlText(globalUniqueID) + "'";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableRecord = this.ReadMaterialObjectFromDataReader(reader);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecord;
        }

        /// <summary>
        /// Writes the object's current GlobalUniqueID to its row, matched by ObjectID. It returns 1
        /// even when no row matched.
        /// </summary>
        public int UpdateGlobalUniqueID(MaterialObject materialObject)
        {
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    "UPDATE [MaterialObjects] SET GlobalUniqueID='" + this.EscapeSqlText(materialObject.GlobalUniqueID) + "' WHERE MaterialObjectID = "
                    + materialObject.ObjectID;
                comm.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Insert values into the MaterialObjects table
        /// </summary>
        public int InsertMaterialObject(MaterialObject materialObject)
        {
            // Inserts a material object, assigns the new identity to materialObject, and may also
            // give it a GUID. materialObject.Material and materialObject.Series must not be null,
            // since both are dereferenced before any SQL runs.
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                OleDbParameter parDescription = new OleDbParameter("@Description", OleDbType.VarChar);
                OleDbParameter parName = new OleDbParameter("@Name", OleDbType.VarChar);

                if (materialObject.Description == null)
                {
                    parDescription.Value = DBNull.Value;
                }
                else
                {
                    parDescription.Value = materialObject.Description;
                }

                parName.Value = materialObject.Name;

                comm.Parameters.Add(parName);
                comm.Parameters.Add(parDescription);

                // A missing GUID is generated and stored on the caller's object, so the same value
                // ends up both in the row and in memory.
                if (string.IsNullOrEmpty(materialObject.GlobalUniqueID))
                {
                    materialObject.SetGlobalUniqueID(Guid.NewGuid().ToString("N"));
                }

                // The environment map parameter is dropped from the caller's material. Below it is
                // set to an empty string again before the material is serialized.
                materialObject.Material.Parameters.Remove("EnvironmentMap");
                // The column list grows with the structure version. The value list below must add
                // its optional values under the same version tests and in the same order.
                string commText =
                    " INSERT INTO [MaterialObjects] (GlobalUniqueID,  SeriesID,  MaterialTypeID,  OrderNumber,  [Name],  [Description],  Width, Height,   DiffuseMap,  ReflectionMap,  GlossinessMap,  BumpMap, ";

                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    commText += " DisplacementMap, ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    commText += " NormalMap, ";
                    commText += " AssignMode, ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    commText += " AmbientOcclusionMap, ";
                }

                // Width and Height go through GetGlobalizationNeutralString so that a decimal
                // comma cannot split one value into two SQL values. Name and Description are
                // placeholders bound by the first two parameters.
                commText += " MaterialData, ProceduralTexture, PreviewGeometryTypeID, Price "
                            + " )"
                            + " "
                            + " VALUES ( '"
                            + this.EscapeSqlText(materialObject.GlobalUniqueID)
                            + "', "
                            + materialObject.Series.SeriesID
                            + ", "
                            + materialObject.MaterialTypeID
                            + " ,'"
                            + this.EscapeSqlText(materialObject.OrderNumber)
                            + "', "
                            + parName
                            + ", "
                            + parDescription
                            + ", "
                            + this.GetGlobalizationNeutralString(materialObject.TextureWidth)
                            + ", "
                            + this.GetGlobalizationNeutralString(materialObject.TextureHeight)
                            + " "
                            + " ";

                // Maps without a library texture source are stored as empty text.
                string diffuseMap = string.Empty;
                string refelctoinMap = string.Empty;
                string glossMap = string.Empty;
                string bump = string.Empty;
                string disp = string.Empty;
                string normalMap = string.Empty;
                string aMap = string.Empty;

                // The as-casts yield null for texture sources that are not library sources, and
                // those maps are stored as ''.
                MaterialLibraryTextureSource dMapLibrary = materialObject.Material.DiffuseMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource rMapLibrary = materialObject.Material.ReflectionMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource gMapLibrary = materialObject.Material.GlossinessMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource bMapLibrary = materialObject.Material.BumpMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource dispMap = null;
                // Optional maps are taken only when the file has their column, matching the column
                // list above.
                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    dispMap = materialObject.Material.DisplacementMap as MaterialLibraryTextureSource;
                }

                MaterialLibraryTextureSource nMapLibrary = null;
                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    nMapLibrary = materialObject.Material.NormalMap as MaterialLibraryTextureSource;
                }

                MaterialLibraryTextureSource aoMapLibrary = null;
                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    aoMapLibrary = materialObject.Material.AmbientOcclusionMap as MaterialLibraryTextureSource;
                }

                OleDbParameter parMaterialData = null;
                Material mat = materialObject.Material;
                if (mat != null)
                {
                    // The stored blob carries an empty environment map value.
                    mat.SetParameter("EnvironmentMap", string.Empty);
                    byte[] materialData = mat.ToShortBinaryForm(false);
                    // The VarBinary size is set to the blob length, and the parameter is added
                    // third, after name and description, matching its placeholder position.
                    parMaterialData = new OleDbParameter("@MaterialData", OleDbType.VarBinary, materialData.Length);
                    parMaterialData.Value = materialData;
                    comm.Parameters.Add(parMaterialData);
                }

                // Only the file name is kept. Example: B1/Textures/oak.jpg is stored as oak.jpg,
                // and ReadMaterialObjectFromDataReader adds the folder back when reading.
                if (dMapLibrary != null)
                {
                    diffuseMap = Path.GetFileName(dMapLibrary.RelativeFilename);
                }

                if (rMapLibrary != null)
                {
                    refelctoinMap = Path.GetFileName(rMapLibrary.RelativeFilename);
                }

                if (gMapLibrary != null)
                {
                    glossMap = Path.GetFileName(gMapLibrary.RelativeFilename);
                }

                if (bMapLibrary != null)
                {
                    bump = Path.GetFileName(bMapLibrary.RelativeFilename);
                }

                if (dispMap != null)
                {
                    disp = Path.GetFileName(dispMap.RelativeFilename);
                }

                if (nMapLibrary != null)
                {
                    normalMap = Path.GetFileName(nMapLibrary.RelativeFilename);
                }

                if (aoMapLibrary != null)
                {
                    aMap = Path.GetFileName(aoMapLibrary.RelativeFilename);
                }

                // =======================================================================
                commText += ", '" + this.EscapeSqlText(diffuseMap) + "' ";
                commText += ", '" + this.EscapeSqlText(refelctoinMap) + "' ";
                commText += ", '" + this.EscapeSqlText(glossMap) + "' ";
                commText += ", '" + this.EscapeSqlText(bump) + "' ";

                // These optional values must follow the same version tests and order as the
                // optional columns named at the start of the statement.
                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    commText += ", '" + this.EscapeSqlText(disp) + "' ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    commText += ", '" + this.EscapeSqlText(normalMap) + "' ";
                    commText += ", " + (int)materialObject.AssignMode + " ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    commText += ", '" + this.EscapeSqlText(aMap) + "' ";
                }

                // Inserts the @MaterialData placeholder text, which matches the third parameter
                // added above.
                commText += ", " + parMaterialData;
                // The bool is written as True or False.
                commText += ", " + materialObject.ProceduralTexture.ToString();
                commText += ", " + (int)materialObject.PreviewGeometryType;
                // The price uses the same decimal-point normalization as the sizes, and NaN is
                // stored as 0.
                commText += ", " + this.GetGlobalizationNeutralString(materialObject.Price);

                commText += " )";

                comm.CommandText = commText;
                comm.ExecuteNonQuery();

                // Reads the new MaterialObjectID on the still-open connection and assigns it to
                // the object.
                uint id = GetLastIdentityID_InAccess(comm);
                materialObject.SetObjectID(id);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Rewrites every editable column of the row matched by ObjectID. GlobalUniqueID and
        /// SeriesID are not changed. It returns 1 whatever the row count.
        /// </summary>
        public int UpdateMaterialObject(MaterialObject materialObject)
        {
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                // Added in placeholder order: Name, then Description, then MaterialData further
                // down.
                OleDbParameter parDescription = new OleDbParameter("@Description", OleDbType.VarChar);
                OleDbParameter parName = new OleDbParameter("@Name", OleDbType.VarChar);

                if (materialObject.Description == null)
                {
                    parDescription.Value = DBNull.Value;
                }
                else
                {
                    parDescription.Value = materialObject.Description;
                }

                parName.Value = materialObject.Name;

                comm.Parameters.Add(parName);
                comm.Parameters.Add(parDescription);

                string diffuseMap = string.Empty;
                string refelctoinMap = string.Empty;
                string glossMap = string.Empty;
                string bump = string.Empty;
                string disp = string.Empty;
                string normalMap = string.Empty;
                string aMap = string.Empty;

                MaterialLibraryTextureSource dMapLibrary = materialObject.Material.DiffuseMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource rMapLibrary = materialObject.Material.ReflectionMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource gMapLibrary = materialObject.Material.GlossinessMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource bMapLibrary = materialObject.Material.BumpMap as MaterialLibraryTextureSource;
                MaterialLibraryTextureSource dispMap = null;
                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    dispMap = materialObject.Material.DisplacementMap as MaterialLibraryTextureSource;
                }

                MaterialLibraryTextureSource nMapLibrary = null;
                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    nMapLibrary = materialObject.Material.NormalMap as MaterialLibraryTextureSource;
                }

                MaterialLibraryTextureSource aoMapLibrary = null;
                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    aoMapLibrary = materialObject.Material.AmbientOcclusionMap as MaterialLibraryTextureSource;
                }

                OleDbParameter parMaterialData = null;
                Material mat = materialObject.Material;
                // The environment map parameter is removed from the caller's material and, unlike
                // in the insert, is not set again before serializing.
                mat.Parameters.Remove("EnvironmentMap");
                if (mat != null)
                {
                    byte[] materialData = mat.ToShortBinaryForm(false);
                    parMaterialData = new OleDbParameter("@MaterialData", OleDbType.VarBinary, materialData.Length);
                    parMaterialData.Value = materialData;
                    comm.Parameters.Add(parMaterialData);
                }

                if (dMapLibrary != null)
                {
                    diffuseMap = Path.GetFileName(dMapLibrary.RelativeFilename);
                }

                if (rMapLibrary != null)
                {
                    refelctoinMap = Path.GetFileName(rMapLibrary.RelativeFilename);
                }

                if (gMapLibrary != null)
                {
                    glossMap = Path.GetFileName(gMapLibrary.RelativeFilename);
                }

                if (bMapLibrary != null)
                {
                    bump = Path.GetFileName(bMapLibrary.RelativeFilename);
                }

                if (dispMap != null)
                {
                    disp = Path.GetFileName(dispMap.RelativeFilename);
                }

                if (nMapLibrary != null)
                {
                    normalMap = Path.GetFileName(nMapLibrary.RelativeFilename);
                }

                if (aoMapLibrary != null)
                {
                    aMap = Path.GetFileName(aoMapLibrary.RelativeFilename);
                }

                // =======================================================================

                comm.CommandText =
                    "UPDATE [MaterialObjects] SET "
                    + "    MaterialTypeID = "
                    + materialObject.MaterialTypeID
                    + ", "
                    + " OrderNumber = '"
                    + this.EscapeSqlText(materialObject.OrderNumber)
                    + "', "
                    + " [Name] = "
                    + parName
                    + ", "
                    + " [Description] = "
                    + parDescription
                    + ", "
                    + " Width = "
                    + this.GetGlobalizationNeutralString(materialObject.TextureWidth)
                    + ", "
                    + " Height = "
                    + this.GetGlobalizationNeutralString(materialObject.TextureHeight)
                    + ", "
                    + " DiffuseMap = '"
                    + this.EscapeSqlText(diffuseMap)
                    + "', "
                    + " ReflectionMap = '"
                    + this.EscapeSqlText(refelctoinMap)
                    + "', "
                    + " GlossinessMap = '"
                    + this.EscapeSqlText(glossMap)
                    + "', "
                    + " BumpMap = '"
                    + this.EscapeSqlText(bump)
                    + "', ";

                // Each optional assignment ends with ", " so that the fixed MaterialData
                // assignment can follow directly, whichever gates apply.
                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    comm.CommandText += " DisplacementMap = '" + this.EscapeSqlText(disp) + "', ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    comm.CommandText += " NormalMap = '" + this.EscapeSqlText(normalMap) + "', ";
                    comm.CommandText += " AssignMode = " + (int)materialObject.AssignMode + ", ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    comm.CommandText += " AmbientOcclusionMap = '" + this.EscapeSqlText(aMap) + "', ";
                }

                // The WHERE clause limits the update to the object's own row.
                comm.CommandText +=
                    " MaterialData = "
                    + parMaterialData
                    + ", "
                    + " ProceduralTexture = "
                    + materialObject.ProceduralTexture.ToString()
                    + ", "
                    + " PreviewGeometryTypeID = "
                    + (int)materialObject.PreviewGeometryType
                    + ", "
                    + " Price = "
                    + this.GetGlobalizationNeutralString(materialObject.Price)
                    + " WHERE MaterialObjectID = "
                    + materialObject.ObjectID;

                comm.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        #endregion

        #region Deletions

        /// <summary>
        /// Removes only the Series row. The shown code does not touch material objects that
        /// reference this SeriesID.
        /// </summary>
        public int DeleteSeries(uint seriesID)
        {
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "DELETE  FROM [Series] WHERE SeriesID = " + seriesID;

                comm.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Deletes one MaterialObjects row by ID and returns 1 even if no row matched.
        /// </summary>
        public int DeleteMaterial(uint materialID)
        {
            this.CreateDbConnectionAsNeeded();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText = "DELETE  FROM [MaterialObjects] WHERE MaterialObjectID = " + materialID;

                comm.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return 1;
        }

        #endregion

        #region Texture Helpers

        /// <summary>
        /// Enables to get all texture file names of material
        /// </summary>
        /// <param name="materialObjectID">Material ID value</param>
        /// <returns>Returns list of texture file names assocaiated with material</returns>
        public List<string> GetTextureFileNamesOfObject(uint materialObjectID)
        {
            // Lists the distinct texture file names stored for one object, without folders, for
            // example to find which files belong to it.
            this.CreateDbConnectionAsNeeded();
            List<string> fileNames = new List<string>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                // The SELECT list is extended only with the columns this structure version has.
                comm.CommandText = " SELECT  DiffuseMap, ReflectionMap, GlossinessMap, BumpMap";

                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    comm.CommandText += ", DisplacementMap";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    comm.CommandText += ", NormalMap";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    comm.CommandText += ", AmbientOcclusionMap";
                }

                comm.CommandText +=
                    " FROM MaterialObjects "
                    + " WHERE "
                    + " MaterialObjectID = "
                    + materialObjectID;

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Unset columns come back as "" through Convert.ToString, so the list can
                        // hold one empty entry.
                        string dMap = Convert.ToString(reader["DiffuseMap"]);
                        string rMap = Convert.ToString(reader["ReflectionMap"]);
                        string gMap = Convert.ToString(reader["GlossinessMap"]);
                        string bMap = Convert.ToString(reader["BumpMap"]);
                        // For files before 1.1, disp stays null and is added to the list as a
                        // single null entry.
                        string disp = null;
                        if (this.DBInfo.StructureVersion >= new Version(1, 1))
                        {
                            disp = Convert.ToString(reader["DisplacementMap"]);
                        }

                        // Contains keeps each name only once. Example: a diffuse map and a bump
                        // map that both use oak.jpg produce a single oak.jpg entry.
                        if (!fileNames.Contains(dMap))
                        {
                            fileNames.Add(dMap);
                        }

                        if (!fileNames.Contains(rMap))
                        {
                            fileNames.Add(rMap);
                        }

                        if (!fileNames.Contains(gMap))
                        {
                            fileNames.Add(gMap);
                        }

                        if (!fileNames.Contains(bMap))
                        {
                            fileNames.Add(bMap);
                        }

                        if (!fileNames.Contains(disp))
                        {
                            fileNames.Add(disp);
                        }

                        if (this.DBInfo.StructureVersion >= new Version(1, 2))
                        {
                            string nMap = Convert.ToString(reader["NormalMap"]);
                            if (!fileNames.Contains(nMap))
                            {
                                fileNames.Add(nMap);
                            }
                        }

                        if (this.DBInfo.StructureVersion >= new Version(1, 3))
                        {
                            string aoMap = Convert.ToString(reader["AmbientOcclusionMap"]);
                            if (!fileNames.Contains(aoMap))
                            {
                                fileNames.Add(aoMap);
                            }
                        }
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return fileNames;
        }

        /// <summary>
        /// Checks if texture is under use of some material or is assigned to some maetrial for any type of map
        /// </summary>
        /// <param name="textureFileName">Texture source</param>
        /// <returns>Returns true if the texture is referenced</returns>
        public bool HasReferencesToTexture(string textureFileName)
        {
            // Counts rows where any map column equals the file name, over the columns this
            // structure version has. A positive count means some material still uses the texture.
            this.CreateDbConnectionAsNeeded();

            try
            {
                // The name is escaped once and reused in every OR condition. It must be a bare
                // file name, as stored by the writers.
                string escapedFileName = this.EscapeSqlText(textureFileName);
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    " SELECT Count (*) as CountReference "
                    + " FROM MaterialObjects "
                    + " WHERE "
                    + " DiffuseMap  = '"
                    + escapedFileName
                    + "' "
                    + " OR "
                    + " ReflectionMap  = '"
                    + escapedFileName
                    + "' "
                    + " OR "
                    + " GlossinessMap  = '"
                    + escapedFileName
                    + "' "
                    + " OR "
                    + " BumpMap  = '"
                    + escapedFileName
                    + "' ";

                if (this.DBInfo.StructureVersion >= new Version(1, 1))
                {
                    comm.CommandText += " OR DisplacementMap  = '" + escapedFileName + "' ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 2))
                {
                    comm.CommandText += " OR NormalMap  = '" + escapedFileName + "' ";
                }

                if (this.DBInfo.StructureVersion >= new Version(1, 3))
                {
                    comm.CommandText += " OR AmbientOcclusionMap  = '" + escapedFileName + "' ";
                }

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Returning from inside the using and try still runs the finally block, so
                        // the connection count stays balanced.
                        if (Convert.ToInt32(reader["CountReference"]) > 0)
                        {
                            return true;
                        }
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return false;
        }

        #endregion

        #region Translations

        /// <summary>
        /// Returns every row of Translations for all languages and fields, without filtering.
        /// </summary>
        public List<MaterialLibraryTranslation> GetTranslations()
        {
            this.CreateDbConnectionAsNeeded();
            List<MaterialLibraryTranslation> tableRecords = new List<MaterialLibraryTranslation>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    " SELECT * FROM  [Translations] ";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string languageID = Convert.ToString(reader["LanguageID"]);
                        string tableField = Convert.ToString(reader["TableField"]);
                        // Convert.ToUInt32 throws on a null TableObjectID.
                        uint tableObjectID = Convert.ToUInt32(reader["TableObjectID"]);
                        string value = Convert.ToString(reader["TranslationValue"]);

                        MaterialLibraryTranslation record = new MaterialLibraryTranslation
                                                                (
                                                                languageID,
                                                                tableField,
                                                                tableObjectID,
                                                                value);

                        tableRecords.Add(record);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        /// <summary>
        /// Builds a map from object ID to translated text for one language and one field key. The
        /// keys used here are "Info-BrandName", "Series-Name" and "MaterialObjects-Name".
        /// </summary>
        public Dictionary<uint, string> GetTranslationsValue(string languageID, string translatedTableField)
        {
            this.CreateDbConnectionAsNeeded();
            Dictionary<uint, string> tableRecords = new Dictionary<uint, string>();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    " SELECT [TableObjectID], TranslationValue "
                    + " FROM   [Translations] "
                    + " WHERE [TableField] = '"
                    + this.EscapeSqlText(translatedTableField)
                    + "' "
                    + " AND [LanguageID] = '"
                    + this.EscapeSqlText(languageID)
                    + "' ";

                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint objectID = Convert.ToUInt32(reader["TableObjectID"]);
                        string value = Convert.ToString(reader["TranslationValue"]);

                        // Dictionary.Add throws ArgumentException if two rows share a
                        // TableObjectID. That exception is not wrapped as SaniDBException, though
                        // the connection is still closed.
                        tableRecords.Add(objectID, value);
                    }

                    reader.Close();
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return tableRecords;
        }

        /// <summary>
        /// A translation is identified by language, field key and object ID together. It exists
        /// when at least one row matches all three.
        /// </summary>
        public bool ExistTranslation(MaterialLibraryTranslation translation)
        {
            this.CreateDbConnectionAsNeeded();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                comm.CommandText =
                    " SELECT Count(*) as CountRecords FROM [Translations]  WHERE  [LanguageID] = '" + this.EscapeSqlText(translation.LanguageID) + "'   AND [TableField] = '"
                    + this.EscapeSqlText(translation.TableField) + "'  AND [TableObjectID] = " + translation.TableObjectID;

                int numOfRec = 0;
                using (DbDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        numOfRec = Convert.ToInt32(reader["CountRecords"]);
                    }

                    reader.Close();
                }

                if (numOfRec > 0)
                {
                    return true;
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }

            return false;
        }

        /// <summary>
        /// Inserts one translation row, with the text bound as a parameter and the key parts as
        /// literals, and returns the identity read back on the same connection.
        /// </summary>
        public int InsertTranslation(MaterialLibraryTranslation translation)
        {
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                OleDbParameter parValue = new OleDbParameter("@TranslationValue", OleDbType.VarChar);

                parValue.Value = translation.TranslationValue;

                comm.Parameters.Add(parValue);

                comm.CommandText =
                    " INSERT INTO [Translations] ([LanguageID], [TableField], [TableObjectID], [TranslationValue] "
                    + " )"
                    + " "
                    + " VALUES ( '"
                    + this.EscapeSqlText(translation.LanguageID)
                    + "', '"
                    + this.EscapeSqlText(translation.TableField)
                    + "', "
                    + translation.TableObjectID
                    + ", "
                    + parValue
                    + " )";

                comm.ExecuteNonQuery();

                // The uint identity is cast to int for the return value.
                return (int)GetLastIdentityID_InAccess(comm);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Replaces the text of the row matching language, field key and object ID. The return
        /// value comes from the same identity query as the insert.
        /// </summary>
        public int UpdateTranslation(MaterialLibraryTranslation translation)
        {
            this.CreateDbConnectionAsNeeded();
            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                OleDbParameter parValue = new OleDbParameter("@TranslationValue", OleDbType.VarChar);

                parValue.Value = translation.TranslationValue;

                comm.Parameters.Add(parValue);

                comm.CommandText =
                    " Update [Translations] SET "
                    + " [TranslationValue] =  "
                    + parValue
                    + "  WHERE  [LanguageID] = '"
                    + this.EscapeSqlText(translation.LanguageID)
                    + "' "
                    + "  AND [TableField] = '"
                    + this.EscapeSqlText(translation.TableField)
                    + "' "
                    + " AND [TableObjectID] = "
                    + translation.TableObjectID;

                comm.ExecuteNonQuery();

                return (int)GetLastIdentityID_InAccess(comm);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Unlike series and material names, brand name translations are not cached, so each call
        /// queries the database. It returns null when no translation exists for infoID.
        /// </summary>
        public string GetBarandNameTranslation(uint infoID)
        {
            string languageID = this.CurrentLanguage;
            Dictionary<uint, string> dict = this.GetTranslationsValue(languageID, "Info-BrandName");

            if (!dict.ContainsKey(infoID))
            {
                return null;
            }

            return dict[infoID];
        }

        /// <summary>
        /// The first call loads the whole series-name map for CurrentLanguage. Later calls are
        /// dictionary lookups, and null means no translation.
        /// </summary>
        public string GetSeriesTranslation(uint seriesID)
        {
            if (this.loadedSeriesTranslations == null)
            {
                this.LoadTranslationsOfSeries();
            }

            if (!this.loadedSeriesTranslations.ContainsKey(seriesID))
            {
                return null;
            }

            return this.loadedSeriesTranslations[seriesID];
        }

        /// <summary>
        /// Works like GetSeriesTranslation but for material names, keyed by MaterialObjectID.
        /// </summary>
        public string GetMaterialNameTranslation(uint materialID)
        {
            if (this.loadedMaterialNameTranslations == null)
            {
                this.LoadMaterialNameTranslations();
            }

            if (!this.loadedMaterialNameTranslations.ContainsKey(materialID))
            {
                return null;
            }

            return this.loadedMaterialNameTranslations[materialID];
        }

        public void LoadTranslationsOfSeries()
        {
            string languageID = this.CurrentLanguage;
            Dictionary<uint, string> dict = this.GetTranslationsValue(languageID, "Series-Name");

            // Copies the query result into the cache field, replacing any earlier cache.
            this.loadedSeriesTranslations = new Dictionary<uint, string>(dict);
        }

        public void LoadMaterialNameTranslations()
        {
            string languageID = this.CurrentLanguage;
            Dictionary<uint, string> dict = this.GetTranslationsValue(languageID, "MaterialObjects-Name");

            this.loadedMaterialNameTranslations = new Dictionary<uint, string>(dict);
        }

        #endregion

        #endregion

        #region Conversion

        /// <summary>
        /// Replaces the command text with an identity query and runs it on the command's still-open
        /// connection, so it has to be called before the caller's CloseConnection.
        /// </summary>
        private static uint GetLastIdentityID_InAccess(DbCommand comm)
        {
            comm.CommandText = "SELECT @@IDENTITY";
            // The scalar is converted through its text form, so an identity of 17 is returned as
            // 17u.
            return uint.Parse(comm.ExecuteScalar().ToString());
        }

        /// <summary>
        /// Formats a double for SQL text. NaN becomes "0", and any decimal comma is replaced by a
        /// point.
        /// </summary>
        private string GetGlobalizationNeutralString(double value)
        {
            if (double.IsNaN(value))
            {
                return "0";
            }

            // Example: 1.5 formatted under a culture with a decimal comma gives "1,5", which
            // becomes "1.5".
            return value.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Doubles each single quote so that the value can sit inside a quoted SQL literal.
        /// Example: O'Brien becomes O''Brien. Null passes through as null, which becomes empty text
        /// when concatenated.
        /// </summary>
        private string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Performs steps to move older structure DB of file to last
        /// </summary>
        /// <returns>TRUE if everything is ok otherwise false</returns>
        public bool ConvertDBStructureToLastVersion()
        {
            // Returns false on any exception after reporting it. Steps that completed before the
            // failure remain written to the file and to DBInfo.
            bool ok = false;

            try
            {
                // DBInfo must already be loaded, since its StructureVersion decides which steps
                // run.
                if (this.DBInfo.StructureVersion < new Version(1, 1))
                {
                    this.ConvertDB_1_0_To_1_1();
                }

                // This step runs whatever the version. Trace for a 1.3 file: its failed ALTERs are
                // ignored, the version is set to 1.2, and the next test then runs the 1.3 step,
                // whose ALTER is ignored as well, restoring 1.3.
                this.ConvertDB_1_1_To_1_2();

                if (this.DBInfo.StructureVersion < new Version(1, 3))
                {
                    this.ConvertDB_1_2_To_1_3();
                }

                ok = true;
            }
            catch (Exception exc)
            {
                // The failure is reported here and not rethrown, so callers only see the false
                // result.
                ErrorManager.Report("MaterialLibraryrMSAceessAdapter::ConvertDBStructureToLastVersion()", exc);
                return false;
            }

            return ok;
        }

        /// <summary>
        /// Adds DisplacementMap, then records version 1.1 in memory and in the Info table.
        /// </summary>
        private void ConvertDB_1_0_To_1_1()
        {
            this.CreateDbConnectionAsNeeded();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();

                // This ALTER is not guarded, so an existing DisplacementMap column makes the step
                // throw SaniDBException.
                string ss = "ALTER TABLE MaterialObjects ADD DisplacementMap VarChar(255) ";
                comm.CommandText = ss;
                comm.ExecuteNonQuery();

                // UpdateDBInfo opens while this method holds the connection, raising the count
                // from 1 to 2. Its close drops it back to 1, and this method's finally closes the
                // file.
                this.DBInfo.StructureVersion = new Version(1, 1);
                this.UpdateDBInfo(this.DBInfo);

                return;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Adds NormalMap and AssignMode and records version 1.2. Columns that already exist are
        /// tolerated.
        /// </summary>
        private void ConvertDB_1_1_To_1_2()
        {
            this.CreateDbConnectionAsNeeded();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                string ss = string.Empty;

                // Each ALTER has its own try, so an existing NormalMap column does not stop
                // AssignMode from being added.
                try
                {
                    ss = "ALTER TABLE MaterialObjects ADD NormalMap VarChar(255) ";
                    comm.CommandText = ss;
                    comm.ExecuteNonQuery();
                }
                catch (OleDbException)
                {
                }

                try
                {
                    // Number is Access DDL for a numeric column. It holds the AssignModes enum as
                    // an integer.
                    ss = "ALTER TABLE MaterialObjects ADD AssignMode Number ";
                    comm.CommandText = ss;
                    comm.ExecuteNonQuery();
                }
                catch (OleDbException)
                {
                }

                // The version is recorded even if both ALTERs failed.
                this.DBInfo.StructureVersion = new Version(1, 2);
                this.UpdateDBInfo(this.DBInfo);

                return;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Adds AmbientOcclusionMap, ignoring an existing column, and records version 1.3.
        /// </summary>
        private void ConvertDB_1_2_To_1_3()
        {
            this.CreateDbConnectionAsNeeded();

            try
            {
                DbCommand comm = this.oleDbConnection.CreateCommand();
                string ss = string.Empty;

                try
                {
                    ss = "ALTER TABLE MaterialObjects ADD AmbientOcclusionMap VarChar(255) ";
                    comm.CommandText = ss;
                    comm.ExecuteNonQuery();
                }
                catch (OleDbException)
                {
                }

                this.DBInfo.StructureVersion = new Version(1, 3);
                this.UpdateDBInfo(this.DBInfo);

                return;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                this.CloseConnection();
            }
        }

        /// <summary>
        /// Float counterpart of the double formatter, with the same comma-to-point replacement but
        /// no special case for NaN.
        /// </summary>
        private string GetGlobalizationNeutralString(float value)
        {
            return value.ToString().Replace(",", ".");
        }

        #endregion
    }
}
