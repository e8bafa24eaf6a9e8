#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Diagnostics;

#endregion

namespace Priteza.Framework.DB.Edge
{
    /// <summary>
    /// Both interfaces are served by one instance over one OleDbConnection. The connection, the
    /// IsOpen flag, the table-column cache and VersionStructure are per-instance state that every
    /// method reads or changes, so calls on one instance all go through the same connection, one
    /// after another.
    /// </summary>
    public class EdgeMSAccessDBAdapter : IEdgeDBAdapter, IDBAdapter
    {
        #region DbTypes Map
        
        /// <summary>
        /// Translates the provider-neutral DbType given to CreateDbParameter into the OleDbType the
        /// parameter is built with. Unicode string types map to the W variants and ANSI ones to
        /// VarChar or Char. All date and time kinds collapse to OleDbType.Date, and Xml goes to
        /// LongVarWChar.
        /// </summary>
        private readonly Dictionary<DbType, OleDbType> _dbParameterTypes = new Dictionary<DbType, OleDbType>
        {
            {DbType.AnsiString, OleDbType.VarChar},
            {DbType.AnsiStringFixedLength, OleDbType.Char},
            {DbType.Binary, OleDbType.Binary},
            {DbType.Boolean, OleDbType.Boolean},
            {DbType.Byte, OleDbType.UnsignedTinyInt},
            {DbType.Currency, OleDbType.Currency},
            {DbType.Date, OleDbType.Date},
            {DbType.DateTime, OleDbType.Date},
            {DbType.DateTime2, OleDbType.Date},
            {DbType.DateTimeOffset, OleDbType.Date},
            {DbType.Decimal, OleDbType.Decimal},
            {DbType.Double, OleDbType.Double},
            {DbType.Guid, OleDbType.Guid},
            {DbType.Int16, OleDbType.SmallInt},
            {DbType.Int32, OleDbType.Integer},
            {DbType.Int64, OleDbType.BigInt},
            {DbType.Object, OleDbType.Variant},
            {DbType.SByte, OleDbType.TinyInt},
            {DbType.Single, OleDbType.Single},
            {DbType.String, OleDbType.VarWChar},
            {DbType.StringFixedLength, OleDbType.WChar},
            {DbType.Time, OleDbType.Date},
            {DbType.UInt16, OleDbType.UnsignedSmallInt},
            {DbType.UInt32, OleDbType.UnsignedInt},
            {DbType.UInt64, OleDbType.UnsignedBigInt},
            {DbType.VarNumeric, OleDbType.Numeric},
            {DbType.Xml, OleDbType.LongVarWChar},
        };
        #endregion

        #region Variables

        /// <summary>
        /// Column lists keyed by table name, filled by GetTableColumns on the first lookup of each
        /// table. Nothing in this class removes or refreshes an entry, so a column added to a table
        /// after its list was cached is not seen by later lookups on the same instance.
        /// </summary>
        private readonly Dictionary<string, List<string>> _tablesColumnsMap = new Dictionary<string, List<string>>();
        private IDBAdapter _adapter;

        /// <summary>
        /// Shared by every query method. The adapter constructor creates it with no connection
        /// string and CreateConnection replaces it. The parameterless constructor leaves it null,
        /// so CreateConnection has to run before any query.
        /// </summary>
        protected DbConnection _connection;
        /// <summary>
        /// True only between a successful Open in OpenConnection and the next CloseConnection or
        /// failed open. It is this class's own record and is never read back from the connection's
        /// State.
        /// </summary>
        private bool _IsOpen;
        /// <summary>
        /// Schema version of the open file, 1.0 when no DBInfo table exists. It is set by
        /// CreateConnection and by the 2.0 conversion.
        /// </summary>
        private Version _versionStructure;
        #endregion


        /// <summary>
        /// The connection created here has no connection string, so opening it fails and
        /// OpenConnection returns null until CreateConnection supplies a file path.
        /// </summary>
        public EdgeMSAccessDBAdapter(IDBAdapter adapter)
        {
            _connection = new OleDbConnection();
            _adapter = adapter;
        }

        /// <summary>
        /// Leaves _connection null, so CreateConnection must be called before OpenConnection,
        /// CloseConnection or any query.
        /// </summary>
        public EdgeMSAccessDBAdapter()
        {
        }

        /// <summary>
        /// Private view of _IsOpen. OpenConnection, CloseConnection and GetTableColumns use it to
        /// decide whether the shared connection is already open.
        /// </summary>
        private bool IsOpen
        {
            get { return _IsOpen; }
            set { _IsOpen = value; }
        }

        /// <summary>
        /// ConvertDBStructureToLastVersion compares this with new Version(2, 0) to decide whether
        /// the file needs converting. Only this class can set it.
        /// </summary>
        public Version VersionStructure
        {
            get { return _versionStructure; }
            protected set { _versionStructure = value; }
        }

        /// <summary>
        /// Points the adapter at the database file at path and reads its schema version. Reading
        /// the version opens and closes the new connection, so the adapter is left closed
        /// afterwards.
        /// </summary>
        public virtual void CreateConnection(string path)
        {
            // Setting the attributes to Normal clears flags such as ReadOnly on an existing file,
            // so the provider can open it for writing. When the file is missing this step is
            // skipped.
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }

            // The provider part from GetDatabaseProvider is joined directly to "Data Source=", so
            // it has to end with its own separator.
            string oleDbStr = Priteza.Datamodel.ApplicationPlatform.GetDatabaseProvider(true) + "Data Source=" + path;
            _connection = new OleDbConnection(oleDbStr);


            // GetVersionStructure catches only DbException. A version text that Version.Parse
            // rejects therefore throws out of this call, after the connection has been closed.
            VersionStructure = GetVersionStructure();
        }

        /// <summary>
        /// Opens the shared connection only when IsOpen is false, so nested lookups (an edge object
        /// loading its material, for example) reuse the connection their caller opened. On success
        /// it returns the connection. Any exception is reported and turned into a null result,
        /// which most query methods here check before building a command.
        /// </summary>
        public virtual DbConnection OpenConnection()
        {
            try
            {
                if (!IsOpen)
                {
                    _connection.Open();
                    IsOpen = true;
                }
            }
            catch (Exception e)
            {
                // Resetting the flag makes the next call try to open again instead of handing back
                // a connection that never opened.
                IsOpen = false;
                ErrorManager.Report("EdgeMSAccessDBAdapter::OpenConnection ", "", e, "", true);
                return null;
            }
            return _connection;
        }

        /// <summary>
        /// Clears the flag before closing so that the next OpenConnection reopens. Closing an
        /// OleDbConnection that is already closed does nothing, so calling this twice is harmless.
        /// </summary>
        public virtual void CloseConnection()
        {
            IsOpen = false;
            _connection.Close();
        }

        #region Convert DB

        /// <summary>
        /// Applies each conversion step whose target is above VersionStructure, in ascending order;
        /// the 2.0 step is the only one at present. Returns true when the file is already current
        /// or every needed step succeeded, and false when a step fails or throws.
        /// </summary>
        public bool ConvertDBStructureToLastVersion()
        {
            bool res = false;

            try
            {
                // Example: a file without a DBInfo table was read as 1.0, which is below 2.0, so
                // the 2.0 step runs. A file whose DBInfo row holds "2.0" skips it and the method
                // returns true.
                if (VersionStructure < new Version(2, 0))
                {
                    if (!ConvertDBStructureToVersion_2_0())
                        return false;
                }

                res = true;
            }
            catch (Exception e)
            {
                // Any exception that escapes a step, such as one that is not a DbException, is
                // reported here and turned into false.
                ErrorManager.Report(
                    "EegeMSAccessAdapter::ConvertDBStructureToLastVersion()",
                    e);
                return false;
            }
            return res;
        }

        /// <summary>
        /// Raises a 1.0 file to 2.0. It creates the DBInfo table that GetVersionStructure reads,
        /// adds the EANCode column to Price and records "2.0". VersionStructure changes only after
        /// all three statements have run.
        /// </summary>
        private bool ConvertDBStructureToVersion_2_0()
        {
            // If opening fails, the first ExecuteNonQuery throws InvalidOperationException. That
            // is not a DbException, so it passes the catch below; the finally block still closes
            // the connection and ConvertDBStructureToLastVersion reports the error.
            OpenConnection();

            try
            {
                DbCommand command = _connection.CreateCommand();

                // AUTOINCREMENT makes DBInfoID number itself, so the insert below supplies only
                // VersionStructure.
                string sq = "Create Table DBInfo (DBInfoID AUTOINCREMENT, VersionStructure VarChar )";

                command.CommandText = sq;
                command.ExecuteNonQuery();

                // GetPriceEdgeObject and GetCornerPrice read EANCode. Without this column,
                // reader["EANCode"] throws in those methods and they report the error and return
                // an empty EdgePrice.
                sq = "ALTER TABLE Price ADD EANCode VarChar(255) ";
                command.CommandText = sq;
                command.ExecuteNonQuery();

                // Stored as text. GetVersionStructure reads the first DBInfo row back and parses
                // it with Version.Parse.
                command.CommandText = "INSERT INTO DBInfo (VersionStructure) VALUES ('2.0') ";
                command.ExecuteNonQuery();

                // Updating the cached version stops a second ConvertDBStructureToLastVersion call
                // on this instance from running the step again.
                VersionStructure = new Version(2, 0);

            }
            catch (DbException e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::ConvertDBStructureToVersion_2_0() ", "", e, "", true);
                return false;
            }
            finally
            {
                // Runs on success and on failure, so the connection is closed whenever the
                // conversion returns.
                CloseConnection();
            }

            return true;
        }


        #endregion Convert DB

        #region Database structure

        /// <summary>
        /// Reads the schema version recorded in the file. Returns 1.0 when there is no DBInfo
        /// table, when the table is empty, or when a database error occurs while reading it.
        /// Otherwise it returns the first row's VersionStructure text parsed as a Version.
        /// </summary>
        public Version GetVersionStructure()
        {
            Version version = new Version(1, 0);
            // List.Contains compares with exact case, so the table must be named DBInfo as
            // written. GetTables opens and closes the connection itself, so the query below opens
            // it again.
            if (!GetTables().Contains("DBInfo"))
                return version;

            try
            {
                OpenConnection();
                DbCommand command = _connection.CreateCommand();
                command.CommandText = "SELECT * FROM DBInfo ";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is used; the break stops there even if the table holds
                    // more. A value of "2.0" parses to Version 2.0. A NULL becomes an empty
                    // string, which Version.Parse rejects with an exception that is not a
                    // DbException, so that exception leaves this method.
                    while (reader.Read())
                    {
                        version = Version.Parse(Convert.ToString(reader["VersionStructure"]));
                        break;
                    }
                }
            }
            catch (DbException e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetVersionStructure ", "", e, "", true);
            }
            finally
            {
                // Closes even after a failure, leaving the adapter closed after each version read.
                CloseConnection();
            }
            return version;
        }

        /// <summary>
        /// Lists the table names from the file's schema. Returns an empty list when the connection
        /// cannot be opened or the schema read fails. The connection is closed in every case when
        /// this returns.
        /// </summary>
        public List<string> GetTables()
        {
            List<string> tables = new List<string>();

            try
            {
                // Returning from inside the try still runs the finally block, so CloseConnection
                // is called on this path too.
                if (OpenConnection() == null)
                    return tables;
                //Retrieve schema
                DataTable tablesSchema = _connection.GetSchema("tables");
                //Loop thru each row in the schema.
                foreach (DataRow row in tablesSchema.Rows)
                {
                    // Every schema row is added whatever its TABLE_TYPE, because no filter is
                    // applied to the rows.
                    tables.Add(row["TABLE_NAME"].ToString());
                }
            }
            catch (DbException e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetTables ", "", e, "", true);
            }
            finally
            {
                CloseConnection();
            }
            return tables;
        }

        /// <summary>
        /// Returns the columns of table as "Table.Column" strings, read from the schema of the
        /// given connection and cached per table. A cached table is answered from the cache without
        /// touching the connection, even when the connection is null.
        /// </summary>
        public List<string> GetTableColumns(String table, DbConnection connection)
        {
            List<string> columns;

            // A hit returns the cached list object itself, so a caller that changes the returned
            // list changes what later callers get.
            if (_tablesColumnsMap.TryGetValue(table, out columns))
            {
                return columns;
            }

            columns = new List<string>();


            // A null connection gives null and caches nothing, so a later call with a real
            // connection still reads the schema.
            if (connection == null)
            {
                return null;
            }

            // GetSchema("columns") fetches the columns of every table, and DataTable.Select keeps
            // the rows whose TABLE_NAME equals the argument. Example: table "Price" gives the
            // filter TABLE_NAME = 'Price'.
            var dataRows = connection.GetSchema("columns").Select("TABLE_NAME = '" + table + "'");
            foreach (DataRow dataRow in dataRows)
            {
                // Each column is prefixed with its table name, so Price with a column ELength
                // yields "Price.ELength".
                columns.Add(table + "." + dataRow["COLUMN_NAME"]);
            }

            // Reaching Add means TryGetValue missed, so the key is not yet present and Add cannot
            // throw for a duplicate.
            _tablesColumnsMap.Add(table, columns);
            return columns;
        }

        /// <summary>
        /// Does the same lookup on the shared connection, but only when this adapter already has it
        /// open; otherwise it returns null. The finally block closes the connection in every case,
        /// including the early null return, so the connection is closed on return even if the
        /// caller opened it for other work.
        /// </summary>
        public List<string> GetTableColumns(String table)
        {
            List<string> columns = new List<string>();


            try
            {
                if (!IsOpen)
                {
                    return null;
                }

                columns = GetTableColumns(table, _connection);
            }
            catch (DbException e)
            {
                // Only DbException is caught, and in that case columns still holds the empty list
                // created above.
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetTableColumns ", "", e, "", true);
            }
            finally
            {
                CloseConnection();
            }
            return columns;
        }

        #endregion Database structure

        #region Select

        /// <summary>
        /// Finds one edge profile object (EdgeOuter or EdgeInner) for a series, shape, material variation and height.
        /// Every optional field is matched with IS NULL when it has no value, because "= NULL"
        /// never matches in SQL. Returns null when nothing matches or the connection fails.
        /// </summary>
        public EdgeObject GetEdgeObject(
            ESeries serie,
            EShape shape, EShape shape2,
            EdgeMaterialVariation materialVariation, double height)
        {
            // A failed open returns null before any command is built, which is the same result as
            // no match.
            if (OpenConnection() == null)
                return null;

            DbCommand command = _connection.CreateCommand();
            EdgeObject newEdgeObject = null;

            try
            {
                // Integer IDs are written into the SQL as literals. Their ToString output has no
                // decimal or group separators, so the current culture does not affect them.
                string serieIDStr = serie.SeriesID.ToString();
                string shapeIDStr = shape.EShapeID.ToString();
                string materialIDStr = materialVariation.Material.EMaterialID.ToString();

                // Parameter for the second material. OLE DB binds parameters by position, so this
                // has to stay the only placeholder in the text. Its value is replaced with DBNull
                // when there is no second material.
                DbParameter paramMaterial2 = CreateDbParameter("@MaterialID2", DbType.Int32, 0);
                paramMaterial2.Value = materialVariation.MaterialID2;


                // ObjectType is limited to the two profile kinds, so corner objects never match.
                // EHeight is compared for equality with FloatToString(height), so the height has
                // to equal the stored value after rounding to six decimals.
                command.CommandText =
                    @" SELECT  *  FROM EdgeObject WHERE SeriesID = " + serieIDStr + " AND ShapeID = " + shapeIDStr +
                    " AND EMaterialID = " + materialIDStr +
                    " AND (ObjectType = " + (int)EdgeObjectType.EdgeOuter + @"
                       OR ObjectType =  " + (int)EdgeObjectType.EdgeInner + @") AND EHeight = " + FloatToString(height);

                // Comparing with = NULL never matches, so an absent second material is written as
                // IS NULL instead of a parameter placeholder.
                if (materialVariation.MaterialID2 == null)
                {
                    command.CommandText += " AND EMaterialID2 is NULL ";
                    paramMaterial2.Value = DBNull.Value;
                }
                else
                {
                    // Concatenating the parameter inserts its name, because
                    // OleDbParameter.ToString returns ParameterName. The text then contains
                    // @MaterialID2, and the value comes from the parameter added to the command
                    // below.
                    command.CommandText += " AND EMaterialID2 = " + paramMaterial2;
                }

                if (shape2 == null)
                {
                    command.CommandText += " AND ShapeID2 is NULL ";
                }
                else
                {
                    command.CommandText += " AND ShapeID2 = " + shape2.EShapeID;
                }

                // Null and empty differ here. A null light colour requires a NULL column, while an
                // empty string requires LightColor = '', which does not match rows stored as NULL,
                // such as those InsertEdgeObject writes for an empty colour.
                if (materialVariation.LightColor == null)
                {
                    command.CommandText += " AND LightColor is NULL ";
                }
                else
                {
                    command.CommandText = command.CommandText + " AND LightColor = '" + EscapeSqlString(materialVariation.LightColor) + "'";
                }
                command.Parameters.Add(paramMaterial2);

                // Declared outside the reader block so the related material and shape can be
                // loaded after the reader is disposed.
                uint shapeID2 = 0;
                uint materialID2 = 0;
                using (var reader = command.ExecuteReader())
                {
                    // Only the first matching row is used; any further rows are ignored.
                    if (reader.Read())
                    {
                        var id = Convert.ToUInt32(reader["EdgeObjectID"]);
                        var height2 = GetDouble(reader["EVisibleHeight"]);
                        var width2 = GetDouble(reader["EVisibleWidth"]);
                        var width = GetDouble(reader["EWidth"]);
                        var type = GetInt32(reader["ObjectType"]);
                        var thumbNail = Convert.ToString(reader["ThumbnailFileName"]);


                        // Defaults for when the optional columns are NULL: brightness 0 and white
                        // light.
                        int brightness = 0;
                        Color lightColor = Color.White;

                        // A NULL ShapeID2 leaves shapeID2 at 0, which later means there is no
                        // second shape to load. The same holds for EMaterialID2 and materialID2.
                        object lightOb = reader["ShapeID2"];
                        if (lightOb != DBNull.Value)
                        {
                            shapeID2 = Convert.ToUInt32(lightOb);
                        }

                        object material2Ob = reader["EMaterialID2"];
                        if (material2Ob != DBNull.Value)
                        {
                            materialID2 = Convert.ToUInt32(material2Ob);
                        }

                        object brightnessOb = reader["Brightness"];
                        if (brightnessOb != DBNull.Value)
                        {
                            brightness = Convert.ToInt32(brightnessOb);
                        }

                        // The raw text is kept in LightColorName, while ParseColor turns it into a
                        // Color, either from the named whites or from six hex digits.
                        object lightColorOb = reader["LightColor"];
                        string lightColorName = null;
                        if (lightColorOb != DBNull.Value)
                        {
                            lightColorName = Convert.ToString(lightColorOb);
                            lightColor = ParseColor(lightColorName);
                        }

                        // With a NULL LightSourceTypeID the object gets EdgeLightSourceType.None.
                        object lightSourceTypeOb = reader["LightSourceTypeID"];
                        var sourceType = EdgeLightSourceType.None;

                        if (lightSourceTypeOb != DBNull.Value)
                        {
                            Convert.ToInt32(lightSourceTypeOb);
                            sourceType = (EdgeLightSourceType)lightSourceTypeOb;
                        }

                        newEdgeObject = new EdgeObject(id);
                        newEdgeObject.Series = serie;
                        newEdgeObject.Shape = shape;
                        // The height comes from the argument, which matched EHeight in the query,
                        // and the material comes from the variation. The row supplies the other
                        // measures.
                        newEdgeObject.EHeigth = height;
                        newEdgeObject.EWidth = width;
                        newEdgeObject.EVisibleHeight = height2;
                        newEdgeObject.EVisibleWidth = width2;
                        newEdgeObject.EMaterial = materialVariation.Material;
                        newEdgeObject.ThumbnailFileName = thumbNail;
                        newEdgeObject.Type = (EdgeObjectType)type;
                        newEdgeObject.LightSourceType = sourceType;
                        newEdgeObject.Brightness = brightness;
                        newEdgeObject.LightColor = lightColor;
                        newEdgeObject.LightColorName = lightColorName;
                    }
                    reader.Close();
                }

                // The extra lookups run after the reader is disposed. Their OpenConnection calls
                // find IsOpen already true, so they reuse this connection instead of reopening it.
                if (newEdgeObject != null)
                {
                    if (materialID2 != 0)
                    {
                        newEdgeObject.EMaterial2 = GetEdgeMaterialByID(materialID2);
                    }

                    if (shapeID2 != 0)
                    {
                        newEdgeObject.Shape2 = GetShape(shapeID2);
                    }
                }
            }
            catch (Exception e)
            {
                // After a reported exception the method still returns newEdgeObject. That is null
                // unless the failure happened after the object was built.
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetEdgeObject ", "", e, "", true);
            }
            return newEdgeObject;
        }


        /// <summary>
        /// возвращает EdgeObject из таблиьы EdgeObject по значению
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EdgeObject GetEdgeObjectByID(uint id)
        {
            // Returns null when the connection cannot be opened.
            if (OpenConnection() == null)
                return null;

            DbCommand command = _connection.CreateCommand();

            EdgeObject newEdgeObject = null;

            try
            {

                // Inner joins in the WHERE clause pull the series, its brand and the shape along
                // with the object, so an object whose series, brand or shape row is missing is not
                // found. The aliases esSeriesID and ehShapeID keep those columns apart from the
                // eo.SeriesID and eo.ShapeID that eo.* already returns.
                command.CommandText =
@" SELECT eo.*, es.SeriesID as esSeriesID, es.Name as SeriesName,  eb.BrandID,  eb.Name as BrandName, eh.ShapeID as
ehShapeID, eh.ImageFileName, eh.AbsoluteRadius, eh.PercentRadius, eh.Data  FROM EdgeObject eo, Series es, Brand eb,
Shape eh  WHERE EdgeObjectID = " + id + @" AND eo.SeriesID = es.SeriesID  AND es.BrandID = eb.BrandID  AND eo.ShapeID = eh.ShapeID ";

                uint shapeID2 = 0;
                uint materialID2 = 0;

                // The main material is loaded after the reader closes, so only its ID is kept from
                // the row.
                uint materialID = 0;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        uint brandID = Convert.ToUInt32(reader["BrandID"]);
                        string brandName = Convert.ToString(reader["BrandName"]);

                        uint serieID = Convert.ToUInt32(reader["esSeriesID"]);
                        string serieName = Convert.ToString(reader["SeriesName"]);


                        uint shapeID = Convert.ToUInt32(reader["ehShapeID"]);
                        string shapeData = Convert.ToString(reader["Data"]);
                        string shapeImageFileName = Convert.ToString(reader["ImageFileName"]);


                        string thumbNail = Convert.ToString(reader["ThumbnailFileName"]);
                        var type = GetInt32(reader["ObjectType"]);

                        double percentRadius;
                        // A NULL radius becomes -1, the same marker ReadShapeFromReader uses for a
                        // shape without that radius.
                        if (reader["PercentRadius"] == Convert.DBNull)
                        {
                            percentRadius = -1;
                        }
                        else
                        {
                            percentRadius = GetDouble(reader["PercentRadius"]);
                        }

                        double radius;
                        if (reader["AbsoluteRadius"] == Convert.DBNull)
                        {
                            radius = -1;
                        }
                        else
                        {
                            radius = GetDouble(reader["AbsoluteRadius"]);
                        }


                        materialID = Convert.ToUInt32(reader["EMaterialID"]);
                        double height = GetDouble(reader["EHeight"]);
                        double width = GetDouble(reader["EWidth"]);
                        double height2 = GetDouble(reader["EVisibleHeight"]);
                        double width2 = GetDouble(reader["EVisibleWidth"]);

                        // The optional columns are handled as in GetEdgeObject: NULL brightness is
                        // 0, a NULL colour is white, a NULL light source type is None, and a NULL
                        // ShapeID2 or EMaterialID2 stays 0.
                        int brightness = 0;
                        Color lightColor = Color.White;

                        object lightOb = reader["ShapeID2"];
                        if (lightOb != DBNull.Value)
                        {
                            shapeID2 = Convert.ToUInt32(lightOb);
                        }

                        object material2Ob = reader["EMaterialID2"];
                        if (material2Ob != DBNull.Value)
                        {
                            materialID2 = Convert.ToUInt32(material2Ob);
                        }

                        object brightnessOb = reader["Brightness"];
                        if (brightnessOb != DBNull.Value)
                        {
                            brightness = Convert.ToInt32(brightnessOb);
                        }

                        object lightColorOb = reader["LightColor"];
                        string lightColorName = null;
                        if (lightColorOb != DBNull.Value)
                        {
                            lightColorName = Convert.ToString(lightColorOb);
                            lightColor = ParseColor(lightColorName);
                        }

                        object lightSourceTypeOb = reader["LightSourceTypeID"];
                        var sourceType = EdgeLightSourceType.None;

                        if (lightSourceTypeOb != DBNull.Value)
                        {
                            Convert.ToInt32(lightSourceTypeOb);
                            sourceType = (EdgeLightSourceType)lightSourceTypeOb;
                        }

                        // The reader is closed as soon as the row is read. The using block
                        // disposing it again later does no harm.
                        reader.Close();

                        // Brand, series and shape objects are built only from the joined columns,
                        // so fields that are not selected, such as the shape's Description, stay
                        // at their defaults.
                        EBrand brand = new EBrand(brandID);
                        brand.Name = brandName;

                        ESeries serie = new ESeries(serieID);
                        serie.Name = serieName;
                        serie.Brand = brand;

                        EShape shape = new EShape(shapeID);
                        shape.Data = shapeData;
                        shape.ImageFileName = shapeImageFileName;
                        shape.PercentRadius = percentRadius;
                        shape.AbsoluteRadius = radius;


                        newEdgeObject = new EdgeObject(id);
                        newEdgeObject.Series = serie;
                        newEdgeObject.Shape = shape;
                        newEdgeObject.EHeigth = height;
                        newEdgeObject.EWidth = width;
                        newEdgeObject.EVisibleHeight = height2;
                        newEdgeObject.EVisibleWidth = width2;

                        newEdgeObject.Type = (EdgeObjectType)type;
                        newEdgeObject.ThumbnailFileName = thumbNail;

                        newEdgeObject.LightSourceType = sourceType;
                        newEdgeObject.Brightness = brightness;
                        newEdgeObject.LightColor = lightColor;
                        newEdgeObject.LightColorName = lightColorName;
                    }
                }

                // GetEdgeMaterialByID runs on the still-open connection. It returns null if the
                // material row, or its surface type or base material row, is missing, and
                // EMaterial is then null.
                if (newEdgeObject != null)
                {
                    EMaterial material = GetEdgeMaterialByID(materialID);
                    newEdgeObject.EMaterial = material;

                    if (materialID2 != 0)
                    {
                        newEdgeObject.EMaterial2 = GetEdgeMaterialByID(materialID2);
                    }

                    if (shapeID2 != 0)
                    {
                        newEdgeObject.Shape2 = GetShape(shapeID2);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetEdgeObjectByID ", "", e, "", true);
                // Unlike GetEdgeObject, a failure here always yields null, even if the object had
                // already been built.
                return null;
            }
            return newEdgeObject;
        }

        /// <summary>
        /// возвращает коллекцию конфигураций по серии
        /// </summary>
        /// <param name="serie"></param>
        /// <returns></returns>
        public EdgeConfigurationCollection GetEdgeConfigurationsBySerie(ESeries serie)
        {
            // Returned empty when the connection cannot be opened. If the query fails partway
            // through, it keeps the configurations read so far.
            EdgeConfigurationCollection configuration = new EdgeConfigurationCollection();

            if (OpenConnection() == null)
                return configuration;

            DbCommand command = _connection.CreateCommand();

            try
            {
                string serieIDStr = serie.SeriesID.ToString();

                // The join to EMaterial turns each object's material into its base material. GROUP
                // BY keeps one row per distinct series, shape, second shape and base material
                // among profile objects. Example: two profile objects that differ only in height
                // or surface type yield one configuration.
                command.CommandText =
                    @" SELECT  eo.SeriesID, eo.ShapeID, eo.ShapeID2, em.EBaseMaterialID  FROM EdgeObject eo, EMaterial em 
                        WHERE eo.SeriesID = " + serieIDStr + @" AND eo.EMaterialID = em.EMaterialID   
                        AND ( eo.ObjectType = " + (int)EdgeObjectType.EdgeOuter + @"
                        OR eo.ObjectType =  " + (int)EdgeObjectType.EdgeInner + @") 
                        GROUP BY eo.SeriesID, eo.ShapeID, eo.ShapeID2, em.EBaseMaterialID";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint baseMatID = Convert.ToUInt32(reader["EBaseMaterialID"]);
                        uint shapeID = Convert.ToUInt32(reader["ShapeID"]);
                        // Null when the row has no second shape. GetSizeEdges and
                        // GetEdgeMaterialVariations later turn that null back into IS NULL.
                        uint? shape2ID = null;
                        object objShape2ID = reader["ShapeID2"];
                        if (objShape2ID != DBNull.Value)
                        {
                            shape2ID = Convert.ToUInt32(objShape2ID);
                        }

                        EdgeConfiguration edgeConfiguration = new EdgeConfiguration();
                        edgeConfiguration.BaseMaterialID = baseMatID;
                        // The series ID comes from the argument, which every row matches through
                        // the WHERE clause.
                        edgeConfiguration.SerieID = serie.SeriesID;
                        edgeConfiguration.ShapeID = shapeID;
                        edgeConfiguration.ShapeID2 = shape2ID;
                        configuration.Add(edgeConfiguration);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetEdgeConfigurationsBySeries ", "", e, "", true);
            }
            return configuration;
        }


        /// <summary>
        /// получение всех габаритов по
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public ArrayList GetSizeEdges(EdgeConfiguration configuration)
        {
            // Returned empty when the connection cannot be opened. On a query failure it holds the
            // heights read before the error.
            ArrayList sizeEdges = new ArrayList();

            if (OpenConnection() == null)
                return sizeEdges;

            try
            {
                DbCommand command = _connection.CreateCommand();

                // Rows are matched by series, shape and the base material of their material. There
                // is no ObjectType condition, so heights of corner objects count too.
                command.CommandText = @" SELECT  eo.EHeight  FROM EdgeObject eo, EMaterial em WHERE eo.SeriesID = " +
                                      configuration.SerieID + @" AND eo.EMaterialID = em.EMaterialID 
                                    AND eo.ShapeID = " + configuration.ShapeID + @"  
                                    AND em.EBaseMaterialID = " + configuration.BaseMaterialID;

                if (configuration.ShapeID2 != null)
                {
                    command.CommandText += " AND eo.ShapeID2 = " + configuration.ShapeID2.Value;
                }
                else
                {
                    // When the configuration has no second shape, only rows with a NULL ShapeID2
                    // are selected.
                    command.CommandText += " AND eo.ShapeID2 is NULL ";
                }

                // GROUP BY on the height makes each height appear once. Example: objects at 10, 10
                // and 15 give the list 10, 15.
                command.CommandText += " GROUP BY eo.EHeight ";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        double height = GetDouble(reader["EHeight"]);
                        // Heights are stored in the ArrayList as boxed doubles. A NULL EHeight
                        // becomes 0 through GetDouble.
                        sizeEdges.Add(height);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetSizeEdges ", "", e, "", true);
            }
            return sizeEdges;
        }


        /// <summary>
        /// Lists the distinct material variations of profile objects for a configuration at one
        /// height: each combination of material, second material, surface type and light colour
        /// that is found. The surface type and base material objects are taken from the collections
        /// passed in rather than read again, so those collections must already be loaded. The list
        /// is empty when the connection cannot be opened.
        /// </summary>
        public List<EdgeMaterialVariation> GetEdgeMaterialVariations(EdgeConfiguration edgeConfig,
                                                      ESurfaceTypeCollection surfaceTypes,
                                                      EBaseMaterialCollection baseMaterials,
                                                      double height)
        {
            List<EdgeMaterialVariation> materialVariations = new List<EdgeMaterialVariation>();

            if (OpenConnection() == null)
            {
                return materialVariations;
            }

            try
            {
                DbCommand command = _connection.CreateCommand();

                // Holds the second shape for the query, or DBNull when the configuration has none.
                // OLE DB binds it by position, and the text below holds at most this one
                // placeholder.
                DbParameter paramShape2 = CreateDbParameter("@ShapeID2", DbType.Int32, 0);
                paramShape2.Value = edgeConfig.ShapeID2;
                if (edgeConfig.ShapeID2 == null)
                {
                    paramShape2.Value = DBNull.Value;
                }


                // The height goes through FloatToString and must equal the stored EHeight.
                // ObjectType is limited to the profile kinds, as in GetEdgeObject.
                command.CommandText = @" SELECT  em.EMaterialID, eo.EMaterialID2, em.ESurfaceTypeID, eo.LightColor   
                                        FROM EdgeObject eo, EMaterial em
                                        WHERE eo.SeriesID = " + edgeConfig.SerieID + @" AND eo.EMaterialID = em.EMaterialID 
                                        AND eo.ShapeID = " + edgeConfig.ShapeID + @"  
                                        AND em.EBaseMaterialID = " + edgeConfig.BaseMaterialID + @" 
                                        AND eo.EHeight = " + FloatToString(height) + @"
                                        AND ( eo.ObjectType = " + (int)EdgeObjectType.EdgeOuter + @"
                                        OR eo.ObjectType =  " + (int)EdgeObjectType.EdgeInner + @")";

                if (edgeConfig.ShapeID2 == null)
                {
                    command.CommandText += " AND eo.ShapeID2 is NULL ";
                }
                else
                {
                    // The parameter's name, not its value, is written into the text, since
                    // OleDbParameter.ToString returns ParameterName. The value is supplied through
                    // the parameter added below.
                    command.CommandText += "AND eo.ShapeID2 = " + paramShape2;
                }

                // GROUP BY gives one row per distinct variation. Example: an outer and an inner
                // profile with the same material, second material, surface and colour give a
                // single variation.
                command.CommandText += " GROUP BY  em.EMaterialID, eo.EMaterialID2, em.ESurfaceTypeID, eo.LightColor ";

                command.Parameters.Add(paramShape2);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint matID = Convert.ToUInt32(reader["EMaterialID"]);
                        uint surfaceID = Convert.ToUInt32(reader["ESurfaceTypeID"]);
                        EMaterial material = new EMaterial(matID);
                        material.ESurfaceType = surfaceTypes.GetByID(surfaceID);
                        // Every row shares the configuration's base material because of the WHERE
                        // clause, so the same lookup serves all rows.
                        material.EBaseMaterial = baseMaterials.GetByID(edgeConfig.BaseMaterialID);

                        // A NULL EMaterialID2 stays null here. GetEdgeObject later turns that null
                        // into EMaterialID2 IS NULL when the variation is used to find an object.
                        uint? matID2 = null;
                        object objMatID2 = reader["EMaterialID2"];

                        if (objMatID2 != DBNull.Value)
                        {
                            matID2 = Convert.ToUInt32(objMatID2);
                        }



                        // The colour is kept as its stored text. GetEdgeObject matches it back
                        // against LightColor, where null means the column must be NULL.
                        string lightColor = null;
                        object objLightColor = reader["LightColor"];
                        if (objLightColor != DBNull.Value)
                        {
                            lightColor = Convert.ToString(objLightColor);
                        }

                        var edgeMaterialVariation = new EdgeMaterialVariation
                                                        {
                                                            Material = material,
                                                            MaterialID2 = matID2,
                                                            LightColor = lightColor
                                                        };

                        materialVariations.Add(edgeMaterialVariation);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetMaterialsEdge ", "", e, "", true);
            }
            return materialVariations;
        }


        /// <summary>
        /// получение матеирала по id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EMaterial GetEdgeMaterialByID(uint id)
        {
            EMaterial eMaterial = null;

            // Returns null when the connection cannot be opened.
            if (OpenConnection() == null)
            {
                return null;
            }

            try
            {
                DbCommand command = _connection.CreateCommand();
                // The current language code is quote-escaped because it goes inside SQL string
                // literals in both translation joins.
                var language = EscapeSqlString(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

                // Two derived tables attach the optional translation of the surface type and of
                // the base material for the current language. LEFT JOIN keeps untranslated entries
                // with a NULL translation. The outer WHERE joins both to the material row with the
                // requested ID, so a material whose surface type or base material row is missing
                // returns nothing.
                command.CommandText =
                    @" SELECT EMaterialID, em.EBaseMaterialID as emEBaseMaterialID, em.ESurfaceTypeID as emESurfaceTypeID, SurfaceTypeName, Color, Texture, Reflection, TranslateSurfaceName, BaseMaterialName, TranslateBaseMaterial FROM  EMaterial  em,  ( SELECT st.ESurfaceTypeID, st.Name as SurfaceTypeName, tst.TranslateName as TranslateSurfaceName, st.Texture, st.Color, st.Reflection   FROM  ESurfaceType  st  LEFT JOIN TranslateSurfaceType tst ON  ( st.ESurfaceTypeID = tst.ESurfaceTypeID    AND  tst.LanguageID = '" + language + @"' )  ) sur,  ( SELECT bm.EBaseMaterialID, bm.Name as BaseMaterialName, tbm.TranslateName as TranslateBaseMaterial  FROM  EBaseMaterial  bm  LEFT JOIN TranslateBaseMaterial tbm ON  ( bm.EBaseMaterialID = tbm.EBaseMaterialID  AND  tbm.LanguageID = '" + language + @"' )  ) bmat  WHERE em.EMaterialID = " + id + @" AND em.ESurfaceTypeID = sur.ESurfaceTypeID  
                                        AND em.EBaseMaterialID = bmat.EBaseMaterialID ";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        uint matID = Convert.ToUInt32(reader["EMaterialID"]);
                        uint baseMatID = Convert.ToUInt32(reader["emEBaseMaterialID"]);
                        uint surfaceID = Convert.ToUInt32(reader["emESurfaceTypeID"]);

                        string surfaceTypeName = Convert.ToString(reader["SurfaceTypeName"]);

                        string color = Convert.ToString(reader["Color"]);
                        string texture = Convert.ToString(reader["Texture"]);
                        int reflection = GetInt32(reader["Reflection"]);
                        string originalsufacename = surfaceTypeName;

                        // Convert.ToString turns a NULL translation into an empty string, so the
                        // stored name is kept. A non-empty translation replaces the display name,
                        // while OriginalName keeps the stored one.
                        string translateSurfaceNAme = Convert.ToString(reader["TranslateSurfaceName"]);
                        if (translateSurfaceNAme != "" && translateSurfaceNAme != null)
                        {
                            surfaceTypeName = translateSurfaceNAme;
                        }

                        ESurfaceType surfaceType = new ESurfaceType(surfaceID);
                        surfaceType.Name = surfaceTypeName;
                        surfaceType.TextureFileName = texture;
                        // ParseColor turns the stored colour text into a Color; an empty colour
                        // becomes black.
                        surfaceType.Color = ParseColor(color);
                        surfaceType.Reflection = reflection;
                        surfaceType.OriginalName = originalsufacename;

                        string baseMaterialName = Convert.ToString(reader["BaseMaterialName"]);
                        string originalbasematerialname = baseMaterialName;

                        string translateBaseMaterial = Convert.ToString(reader["TranslateBaseMaterial"]);
                        if (translateBaseMaterial != "" && translateBaseMaterial != null)
                        {
                            baseMaterialName = translateBaseMaterial;
                        }

                        EBaseMaterial baseMaterial = new EBaseMaterial(baseMatID);
                        baseMaterial.Name = baseMaterialName;
                        baseMaterial.OriginalName = originalbasematerialname;

                        eMaterial = new EMaterial(matID);
                        eMaterial.ESurfaceType = surfaceType;
                        eMaterial.EBaseMaterial = baseMaterial;
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                // On failure the error is reported and the method returns null.
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetMaterialByID ", "", e, "", true);
            }
            return eMaterial;
        }


        /// <summary>
        /// Returns each distinct length, as a boxed double, that has a price row for the given
        /// configuration, material variation and height. Only edge profile objects (EdgeOuter, EdgeInner) count.
        /// </summary>
        public ArrayList GetLengthesEdge(
                                                        EdgeConfiguration configuration,
                                                        EdgeMaterialVariation materialVariation,
                                                        double height)
        {
            // Returned empty when the connection cannot be opened.
            ArrayList priceEdges = new ArrayList();

            if (OpenConnection() == null)
                return priceEdges;

            try
            {
                DbCommand command = _connection.CreateCommand();

                // Joins each matching edge object to its Price rows, so a length appears only if a
                // price is stored for it. The variation's exact material is matched, whereas
                // GetSizeEdges matches by base material.
                command.CommandText = @" SELECT p.ELength  FROM EdgeObject eo, Price p  WHERE eo.SeriesID = " +
                                      configuration.SerieID + @" AND eo.EMaterialID = " +
                                      materialVariation.Material.EMaterialID + @" 
                                AND eo.ShapeID = " + configuration.ShapeID + @" AND eo.EHeight = " + FloatToString(height) + @"   
                                AND eo.EdgeObjectID  = p.EdgeObjectID  AND ( eo.ObjectType = " + (int)EdgeObjectType.EdgeOuter + @"
                               OR eo.ObjectType =  " + (int)EdgeObjectType.EdgeInner + @")";


                if (configuration.ShapeID2 != null)
                {
                    command.CommandText += " AND eo.ShapeID2 = " + configuration.ShapeID2.Value;
                }
                else
                {
                    command.CommandText += " AND eo.ShapeID2 is NULL ";
                }

                // The variation's second material is matched by value or, when absent, as NULL.
                if (materialVariation.MaterialID2 != null)
                {
                    command.CommandText += " AND eo.EMaterialID2 = " + materialVariation.MaterialID2.Value;
                }
                else
                {
                    command.CommandText += " AND eo.EMaterialID2 is NULL ";
                }

                // GROUP BY gives each length once. Example: two objects each priced at 2.5 and 3.0
                // give the list 2.5, 3.0.
                command.CommandText += " GROUP BY p.ELength ";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var len = GetDouble(reader["ELength"]);
                        priceEdges.Add(len);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetLenthsEdge ", "", e, "", true);
            }
            return priceEdges;
        }

        /// <summary>
        /// Reads the price row for one edge object at one length. It returns a new, unfilled
        /// EdgePrice when the connection cannot be opened, when no row matches, or when reading
        /// fails, so the result alone does not tell these cases apart.
        /// </summary>
        public EdgePrice GetPriceEdgeObject(EdgeObject edgeObject, double length)
        {
            var price = new EdgePrice();

            if (OpenConnection() == null)
                return price;
            try
            {
                DbCommand command = _connection.CreateCommand();

                // The length is matched by equality after FloatToString, so it has to be one of
                // the stored lengths, such as those GetLengthesEdge returns.
                command.CommandText =
                    @" SELECT  *  FROM Price  WHERE EdgeObjectID = " + edgeObject.EdgeObjectID + @"   AND ELength = " +
                    FloatToString(length);

                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // All columns are read before any field is set. A NULL in PriceID,
                        // PriceUnitID or Packing makes Convert throw at this point, so after the
                        // report the returned price stays unfilled. Reading EANCode needs the
                        // column added by the 2.0 conversion.
                        var priceEdge = GetDouble(reader["Price"]);
                        uint priceID = Convert.ToUInt32(reader["PriceID"]);
                        uint priceUnitID = Convert.ToUInt32(reader["PriceUnitID"]);
                        string orderNumber = Convert.ToString(reader["OrderNumber"]);
                        string currencyName = Convert.ToString(reader["CurrencyName"]);
                        string eanCode = Convert.ToString(reader["EANCode"]);
                        uint packing = Convert.ToUInt32(reader["Packing"]);

                        price.PriceID = priceID;
                        price.Price = priceEdge;
                        price.Currency = Priteza.Datamodel.Details.Currency.FromCode(currencyName);
                        price.OrderNumber = orderNumber;
                        // Length is copied from the argument, which equals the stored ELength
                        // within the six-decimal rounding.
                        price.Length = length;
                        // The stored unit number maps to LinMeter for 1, Piece for 3 and Undefined
                        // for anything else.
                        price.PriceUnit = ParsePriceUnitID(priceUnitID);
                        price.PriceUnit = ParsePriceUnitID(priceUnitID);
                        price.EANCode = eanCode;
                        price.Packing = packing;
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetPriceEdgeObject ", "", e, "", true);
            }
            return price;
        }

        /// <summary>
        /// Reads the price of the corner piece that belongs to an object. Inner uses the
        /// CornerInner rows and Outer uses the CornerOuter rows. Any other edge type leaves
        /// objectType at 0.
        /// </summary>
        public EdgePrice GetCornerPrice(EdgeObject edgeObject, EdgeType edgeType)
        {
            EdgePrice edgePrice = new EdgePrice();

            if (OpenConnection() == null)
                return edgePrice;
            try
            {
                DbCommand command = _connection.CreateCommand();

                // Stays 0 for any edge type other than Inner or Outer, and the query then looks
                // for ObjectType 0.
                int objectType = 0;

                if (edgeType == EdgeType.Inner)
                {
                    objectType = (int)EdgeObjectType.CornerInner;
                }

                if (edgeType == EdgeType.Outer)
                {
                    objectType = (int)EdgeObjectType.CornerOuter;
                }

                // The object's series, shape and material must be set. If one is null, the
                // exception is reported and the empty price is returned.
                string serieIDStr = edgeObject.Series.SeriesID.ToString();
                string shapeIDStr = edgeObject.Shape.EShapeID.ToString();
                string materialIDStr = edgeObject.EMaterial.EMaterialID.ToString();

                // Finds a corner object with the same series, shape, material and height as the
                // profile, joined to its Price rows. The first row supplies the price, whatever
                // its length.
                command.CommandText =
                    @" SELECT  *  FROM EdgeObject eo, Price p  WHERE eo.SeriesID = " + serieIDStr + @" AND eo.ShapeID = " +
                    shapeIDStr + @" AND eo.EMaterialID = " + materialIDStr + @" AND eo.EHeight = " +
                    FloatToString(edgeObject.EHeigth) + @"
                                AND eo.EdgeObjectID = p.EdgeObjectID  AND eo.ObjectType = " + objectType;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var priceEdge = GetDouble(reader["Price"]);
                        uint priceUnitID = Convert.ToUInt32(reader["PriceUnitID"]);
                        string orderNumber = Convert.ToString(reader["OrderNumber"]);
                        string currencyName = Convert.ToString(reader["CurrencyName"]);
                        string eanCode = Convert.ToString(reader["EANCode"]);
                        Currency code = Priteza.Datamodel.Details.Currency.FromCode(currencyName);
                        edgePrice.Price = priceEdge;
                        edgePrice.Currency = code;
                        edgePrice.OrderNumber = orderNumber;
                        edgePrice.PriceUnit = ParsePriceUnitID(priceUnitID);
                        edgePrice.EANCode = eanCode;
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetPriceCorner ", "", e, "", true);
            }
            return edgePrice;
        }

        /// <summary>
        /// Finds the corner piece (inner or outer) that matches a profile object's series, shape,
        /// material and height, and loads it in full. Returns null when the connection cannot be
        /// opened or no corner row exists.
        /// </summary>
        public EdgeObject GetCornerEdgeObject(EdgeObject edgeObject, EdgeType edgeType)
        {
            // If an exception is reported in this method, the result is this ID-0 object or the
            // ID-only object built from the row, not null.
            EdgeObject cornerEdgeObject = new EdgeObject(0);

            if (OpenConnection() == null)
                return null;
            try
            {
                DbCommand command = _connection.CreateCommand();

                int objectType = 0;

                if (edgeType == EdgeType.Inner)
                {
                    objectType = (int)EdgeObjectType.CornerInner;
                }

                if (edgeType == EdgeType.Outer)
                {
                    objectType = (int)EdgeObjectType.CornerOuter;
                }

                string serieIDStr = edgeObject.Series.SeriesID.ToString();
                string shapeIDStr = edgeObject.Shape.EShapeID.ToString();
                string materialIDStr = edgeObject.EMaterial.EMaterialID.ToString();

                // Only the ID is read here. The complete object, with its series, brand, shape and
                // materials, comes from GetEdgeObjectByID.
                command.CommandText = @" SELECT  EdgeObjectID  FROM EdgeObject  WHERE SeriesID = " + serieIDStr +
                                      " AND ShapeID = "
                                      + shapeIDStr + @" AND EMaterialID = " + materialIDStr + @" AND EHeight = " +
                                      FloatToString(edgeObject.EHeigth) + @" 
                                AND ObjectType = " + objectType;

                uint id = 0;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        id = Convert.ToUInt32(reader["EdgeObjectID"]);
                        // The reader is closed before GetEdgeObjectByID runs its own query on the
                        // same connection.
                        reader.Close();
                        cornerEdgeObject = new EdgeObject(id);
                    }
                    else
                    {
                        reader.Close();
                        return null;
                    }
                }
                if (cornerEdgeObject != null)
                {
                   // GetEdgeObjectByID returns null if the corner's series, brand or shape row is
                   // missing, and that null is what this method returns.
                   cornerEdgeObject =  GetEdgeObjectByID(id);
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetCornerEdgeObject ", "", e, "", true);
            }
            return cornerEdgeObject;
        }

        /// <summary>
        /// Copies the object's series and base material into a new configuration. It then asks the
        /// overload which corner kinds exist for the object's material and height.
        /// </summary>
        public ArrayList GetCornerTypeForEdgeObject(EdgeObject edgeObject)
        {
            EdgeConfiguration configuration = new EdgeConfiguration();
            configuration.BaseMaterialID = edgeObject.EMaterial.EBaseMaterial.EBaseMaterialID;
            configuration.SerieID = edgeObject.Series.SeriesID;

            return GetCornerTypeForEdgeObject(configuration, edgeObject.EMaterial, edgeObject.EHeigth);
        }

        /// <summary>
        /// Returns the distinct ObjectType values, CornerOuter or CornerInner, present for a
        /// series, shape, material and height. The list is empty when there are none.
        /// </summary>
        public ArrayList GetCornerTypeForEdgeObject(EdgeConfiguration config, EMaterial material, double height)
        {
            ArrayList cornerTypes = new ArrayList();

            if (OpenConnection() == null)
                return cornerTypes;
            try
            {
                string serieIDStr = config.SerieID.ToString();
                string shapeIDStr = config.ShapeID.ToString();
                string materialIDStr = material.EMaterialID.ToString();

                DbCommand command = _connection.CreateCommand();
                // GROUP BY on ObjectType leaves at most two rows, one for each corner kind that is
                // present.
                command.CommandText =
                    @" SELECT  eo.ObjectType  FROM EdgeObject eo  WHERE eo.SeriesID = " + serieIDStr + @" AND eo.ShapeID = " +
                    shapeIDStr + @" AND eo.EMaterialID = " + materialIDStr + @" AND eo.EHeight = " +
                    FloatToString(height) + @" AND ( eo.ObjectType = " + (int)EdgeObjectType.CornerOuter + @"
                                        OR eo.ObjectType =  " + (int)EdgeObjectType.CornerInner + @") GROUP BY eo.ObjectType ";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each result is added to the ArrayList as a boxed EdgeObjectType value.
                        EdgeObjectType objectType = (EdgeObjectType)Convert.ToInt32(reader["ObjectType"]);
                        cornerTypes.Add(objectType);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report(
                    "EdgeMSAccessDBAdapter::GetCornerTypeEdge ", "", e, "", true);
            }
            return cornerTypes;
        }

        /// <summary>
        /// Loads every base material with its display name in the current language. The LEFT JOIN
        /// keeps materials that have no translation. A material with more than one translation row
        /// for the language appears once per row.
        /// </summary>
        public EBaseMaterialCollection GetBaseMaterials()
        {
            EBaseMaterialCollection baseMaterials = new EBaseMaterialCollection();

            if (OpenConnection() == null)
                return baseMaterials;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @" SELECT  EBaseMaterial.EBaseMaterialID, EBaseMaterial.Name,  EBaseMaterial.ShortName,  TranslateBaseMaterial.TranslateName   FROM  EBaseMaterial  LEFT  JOIN  TranslateBaseMaterial  ON  ( EBaseMaterial.EBaseMaterialID  = TranslateBaseMaterial.EBaseMaterialID  AND  TranslateBaseMaterial.[LanguageID] = '" +
                    EscapeSqlString(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' )";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint id = Convert.ToUInt32(reader["EBaseMaterialID"]);
                        string name = Convert.ToString(reader["Name"]);
                        string shortName = Convert.ToString(reader["ShortName"]);
                        var originalName = name;

                        // A NULL translation reads as an empty string and keeps the stored name.
                        // OriginalName always holds the stored name.
                        var translateName = Convert.ToString(reader["TranslateName"]);
                        if (translateName != "" && translateName != null)
                        {
                            name = translateName;
                        }

                        EBaseMaterial baseMaterial = new EBaseMaterial(id);
                        baseMaterial.Name = name;
                        baseMaterial.ShortName = shortName;
                        baseMaterial.OriginalName = originalName;

                        baseMaterials.Add(baseMaterial);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetBaseMaterial ", "", e, "", true);
            }
            return baseMaterials;
        }


        /// <summary>
        /// Loads every surface type with its colour, texture, reflection and display name in the
        /// current language, using the same LEFT JOIN translation pattern as GetBaseMaterials.
        /// </summary>
        public ESurfaceTypeCollection GetSurfaceTypes()
        {
            ESurfaceTypeCollection surfaceTypes = new ESurfaceTypeCollection();

            if (OpenConnection() == null)
                return surfaceTypes;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @" SELECT  ESurfaceType.ESurfaceTypeID, ESurfaceType.Name, ESurfaceType.ShortName,  ESurfaceType.Color, ESurfaceType.Texture, ESurfaceType.Reflection, TranslateSurfaceType.TranslateName   FROM  ESurfaceType  LEFT  JOIN  TranslateSurfaceType  ON  ( ESurfaceType.ESurfaceTypeID  =  TranslateSurfaceType.ESurfaceTypeID  AND  TranslateSurfaceType.[LanguageID] = '" +
                    EscapeSqlString(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "' )";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint id = Convert.ToUInt32(reader["ESurfaceTypeID"]);
                        string name = Convert.ToString(reader["Name"]);
                        string shortName = Convert.ToString(reader["ShortName"]);
                        string colorName = Convert.ToString(reader["Color"]);
                        string texture = Convert.ToString(reader["Texture"]);
                        // A NULL reflection reads as 0 through GetInt32.
                        int reflection = GetInt32(reader["Reflection"]);
                        var originalName = name;

                        var translateName = Convert.ToString(reader["TranslateName"]);
                        if (translateName != "" && translateName != null)
                        {
                            name = translateName;
                        }

                        ESurfaceType surfaceType = new ESurfaceType(id);
                        surfaceType.Name = name;
                        surfaceType.ShortName = shortName;
                        surfaceType.TextureFileName = texture;
                        // An empty or NULL colour becomes black; hex text such as "FF8000" becomes
                        // (255, 128, 0).
                        surfaceType.Color = ParseColor(colorName);
                        surfaceType.Reflection = reflection;
                        surfaceType.OriginalName = originalName;

                        surfaceTypes.Add(surfaceType);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetSurfaceTypes ", "", e, "", true);
            }
            return surfaceTypes;
        }

        /// <summary>
        /// получение всех брендов
        /// </summary>
        /// <returns></returns>
        public EdgeBrandCollection GetBrands()
        {
            EdgeBrandCollection brandCollection = new EdgeBrandCollection();

            if (OpenConnection() == null)
                return brandCollection;
            try
            {
                DbCommand command = _connection.CreateCommand();

                // Every column below is read by name, so the Brand table must have all of them. A
                // NULL text column becomes an empty string.
                command.CommandText = "SELECT * FROM Brand";

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint brandID = Convert.ToUInt32(reader["BrandID"]);
                        string brandName = Convert.ToString(reader["Name"]);
                        string shortName = Convert.ToString(reader["ShortName"]);
                        string homePage = Convert.ToString(reader["Homepage"]);
                        string desctiption = Convert.ToString(reader["Description"]);
                        string country = Convert.ToString(reader["Country"]);
                        string folderName = Convert.ToString(reader["FolderName"]);
                        string logo = Convert.ToString(reader["Logo"]);
                        string note = Convert.ToString(reader["Note"]);

                        EBrand newEBrand = new EBrand(brandID);
                        newEBrand.Name = brandName;
                        newEBrand.ShortName = shortName;
                        newEBrand.Homepage = homePage;
                        newEBrand.Description = desctiption;
                        newEBrand.Country = country;
                        newEBrand.FolderName = folderName;
                        newEBrand.Logo = logo;
                        newEBrand.Note = note;

                        brandCollection.Add(newEBrand);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetBrands ", "", e, "", true);
            }
            return brandCollection;
        }

        /// <summary>
        /// Loads all series and attaches each one to its brand from the collection passed in. A
        /// series whose brand is not in that collection is left out, so the brands have to be
        /// loaded first, for example with GetBrands.
        /// </summary>
        public EdgeSeriesCollection GetSeries(EdgeBrandCollection brands)
        {
            EdgeSeriesCollection seriesCollection = new EdgeSeriesCollection();

            if (OpenConnection() == null)
                return seriesCollection;

            DbCommand command = _connection.CreateCommand();

            command.CommandText = "SELECT * FROM Series";

            try
            {
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        uint serieID = Convert.ToUInt32(reader["SeriesID"]);
                        string name = Convert.ToString(reader["Name"]);
                        string desctiption = Convert.ToString(reader["Description"]);
                        string folderName = Convert.ToString(reader["FolderName"]);
                        uint brandID = Convert.ToUInt32(reader["BrandId"]);

                        ESeries newSerie = new ESeries(serieID);
                        newSerie.Name = name;
                        newSerie.Description = desctiption;
                        newSerie.FolderName = folderName;

                        // When GetByID returns null, the series is dropped from the result rather
                        // than added without a brand.
                        EBrand brand = brands.GetByID(brandID);
                        if (brand != null)
                        {
                            newSerie.Brand = brand;

                            seriesCollection.Add(newSerie);
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetSeries ", "", e, "", true);
            }
            return seriesCollection;
        }

        /// <summary>
        /// Loads every shape row. Unlike most readers here, it returns null, not an empty
        /// collection, when the connection cannot be opened.
        /// </summary>
        public EdgeShapeCollection GetShapes()
        {
            EdgeShapeCollection shapes = new EdgeShapeCollection();
            if (OpenConnection() == null)
                return null;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = "SELECT * FROM Shape";
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        EShape eShape = ReadShapeFromReader(reader);
                        shapes.Add(eShape);
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetShapes ", "", e, "", true);
            }
            return shapes;
        }

        /// <summary>
        /// Loads one shape by ID. Returns null when the connection fails, no row matches, or
        /// reading fails.
        /// </summary>
        public EShape GetShape(uint shapeID)
        {
            EShape eShape = null;

            if (OpenConnection() == null)
                return null;


            try
            {
                DbCommand command = _connection.CreateCommand();
                command.CommandText = "SELECT * FROM Shape WHERE ShapeID = " + shapeID;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // ReadShapeFromReader always returns an object, so the loop ends after the
                        // first row.
                        eShape = ReadShapeFromReader(reader);
                        if (eShape != null)
                        {
                            break;
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("EdgeMSAccessDBAdapter::GetShape ", "", e, "", true);
            }
            return eShape;
        }

        /// <summary>
        /// Builds an EShape from the reader's current row. The reader must be positioned on a row
        /// with ShapeID, Data, Description, ImageFileName, PercentRadius and AbsoluteRadius
        /// columns.
        /// </summary>
        private EShape ReadShapeFromReader(DbDataReader reader)
        {
            uint shapeID = Convert.ToUInt32(reader["ShapeID"]);
            string data = Convert.ToString(reader["Data"]);
            string description = Convert.ToString(reader["Description"]);
            string imageFileName = Convert.ToString(reader["ImageFileName"]);

            double percentRadius;
            // -1 marks a missing radius. GetDouble would turn NULL into 0, which could not be told
            // apart from a zero radius.
            if (reader["PercentRadius"] == Convert.DBNull)
            {
                percentRadius = -1;
            }
            else
            {
                percentRadius = GetDouble(reader["PercentRadius"]);
            }

            double radius;
            if (reader["AbsoluteRadius"] == Convert.DBNull)
            {
                radius = -1;
            }
            else
            {
                radius = GetDouble(reader["AbsoluteRadius"]);
            }


            var shape = new EShape(shapeID)
            {
                Data = data,
                Description = description,
                ImageFileName = imageFileName,
                AbsoluteRadius = radius,
                PercentRadius = percentRadius
            };
            return shape;
        }
        #endregion Select
        
        #region Check Exist
        /// <summary>
        /// Returns the ID of the first brand with exactly this name, or 0 when there is none or the
        /// connection cannot be opened, so 0 means not found. Errors are thrown as EdgeDBException
        /// instead of being reported.
        /// </summary>
        public uint ExistBrand(string brandName)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                // The name is quote-escaped before it goes into the literal; for example, a name
                // containing it's is written as it''s.
                command.CommandText = @"SELECT BrandID FROM Brand WHERE Name = '" + EscapeSqlString(brandName) + "'";

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["BrandID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Looks for a series of this name under one brand only, so the same name under another
        /// brand is a different series. 0 means not found.
        /// </summary>
        public uint ExistSerie(string serieName, uint brandID)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = @"SELECT SeriesID FROM Series WHERE Name = '" + EscapeSqlString(serieName) + @"'
                                        AND BrandID = " + brandID;

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["SeriesID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Shapes are identified by their image file name, not by their geometry data. 0 means not
        /// found.
        /// </summary>
        public uint ExistShape(string imageFileName)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = @"SELECT ShapeID FROM Shape WHERE ImageFileName = '" + EscapeSqlString(imageFileName) + "'";

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["ShapeID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Matches a base material by name alone. 0 means not found.
        /// </summary>
        public uint ExistBaseMaterial(string name)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"SELECT EBaseMaterialID FROM EBaseMaterial WHERE Name = '" + EscapeSqlString(name) + "'";

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["EBaseMaterialID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Looks up a surface type by name within one brand. 0 means not found.
        /// </summary>
        public uint ExistSurfaceType(string name, uint brandID)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = @"SELECT ESurfaceTypeID FROM ESurfaceType WHERE Name = '" + EscapeSqlString(name) + @"'
                                        AND BrandID = " + brandID;

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["ESurfaceTypeID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Returns the ID of the EColor row with this name, or 0 when there is none.
        /// </summary>
        public uint ExistColor(string name)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"SELECT EColorID FROM EColor WHERE Name = '" + EscapeSqlString(name) + "'";

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["EColorID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }


        /// <summary>
        /// A material is the pair of a base material and a surface type. This returns the ID of
        /// that pair's row, or 0 if the pair has not been stored.
        /// </summary>
        public uint ExistMaterial(uint eBaseMaterialID, uint eSurfaceTypeID)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"SELECT EMaterialID FROM EMaterial WHERE EBaseMaterialID = " + eBaseMaterialID + @" AND ESurfaceTypeID = " +
                    eSurfaceTypeID;

                DbDataReader reader = command.ExecuteReader();

                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["EMaterialID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }


        /// <summary>
        /// Finds an edge object whose attributes all match, with each optional argument matched
        /// either by value or as NULL. It pairs with InsertEdgeObject: an empty light colour is
        /// stored there as NULL and matched here as NULL or '', so the same colour argument finds
        /// the row again. Returns 0 when nothing matches.
        /// </summary>
        public uint ExistEdgeObject(uint eSeriesID,
                                                 uint eShapeID,
                                                 uint eMaterialID,
                              double height,
                              int objectType,
                              uint? eShapeID2,
                              uint? eMaterialID2,
                              int? lightSourceTypeID,
                              string lightColor,
                              double? eBrightness)
        {
            uint id = 0;

            if (OpenConnection() == null)
                return id;

            try
            {
                DbCommand command = _connection.CreateCommand();

                // The height goes through FloatToString and must equal the stored EHeight.
                command.CommandText =
                    @"SELECT EdgeObjectID FROM EdgeObject  WHERE SeriesID = " + eSeriesID +
                    @" AND ShapeID = " + eShapeID + @"  AND EMaterialID = " + eMaterialID + @" AND EHeight = " +
                    FloatToString(height) + " AND ObjectType = " + objectType;

                // Concatenating the nullable int writes its value. A null argument instead
                // requires a NULL column.
                if (lightSourceTypeID != null)
                {
                    command.CommandText += " AND LightSourceTypeID = " + lightSourceTypeID;
                }
                else
                {
                    command.CommandText += " AND LightSourceTypeID is NULL ";
                }

                // Example: lightColor "" or null adds (LightColor is NULL OR LightColor = ''),
                // while "warm white" adds LightColor = 'warm white'.
                if (!string.IsNullOrEmpty(lightColor))
                {
                    command.CommandText = command.CommandText + " AND LightColor = '" + EscapeSqlString(lightColor) + "'";
                }
                else
                {
                    command.CommandText += " AND (LightColor is NULL OR LightColor = '') ";
                }

                // Brightness is compared through FloatToString, so the stored value must equal the
                // argument to six decimals.
                if (eBrightness != null)
                {
                    command.CommandText = command.CommandText + " AND Brightness = " + FloatToString(eBrightness.Value);
                }
                else
                {
                    command.CommandText += " AND Brightness is NULL ";
                }

                // Each nullable ID is written as its value; when the argument is null, the column
                // must be NULL.
                if (eShapeID2 != null)
                {
                    command.CommandText = command.CommandText + " AND ShapeID2 = " + eShapeID2;
                }
                else
                {
                    command.CommandText += " AND ShapeID2 is NULL";
                }

                if (eMaterialID2 != null)
                {
                    command.CommandText = command.CommandText + " AND EMaterialID2 = " + eMaterialID2;
                }
                else
                {
                    command.CommandText += " AND EMaterialID2 is NULL ";
                }

                DbDataReader reader = command.ExecuteReader();

                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["EdgeObjectID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }
        #endregion Is Exist
        #region Update Record
        /// <summary>
        /// Sets the texture of every surface type with this name. The WHERE clause does not filter
        /// by brand, so surface types with the same name under different brands all change.
        /// </summary>
        public void UpdateSurfaceType(string name, string texture)
        {
            if (OpenConnection() == null)
                return;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    "UPDATE ESurfaceType SET Texture = '" + EscapeSqlString(texture) + "'" +
                    @"  WHERE name = '" + EscapeSqlString(name) + "'";

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }
        #endregion Update Record
        #region Insert

        /// <summary>
        /// Adds a brand with only its name, leaving the other columns to the table. No ID is
        /// returned; ExistBrand with the same name finds the new row.
        /// </summary>
        public void InsertBrand(string brandName)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = "INSERT INTO Brand (Name) VALUES ('" + EscapeSqlString(brandName) + "')";

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }


        /// <summary>
        /// Adds a series under brandID. ExistSerie with the same name and brand finds it
        /// afterwards.
        /// </summary>
        public void InsertSerie(string serieName, uint brandID)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();
                command.CommandText = @"INSERT INTO Series (Name, BrandID) " + @" VALUES ('" + EscapeSqlString(serieName) + "'," +
                                      brandID + ")";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds a shape, which ExistShape finds by the same image file name. A null string becomes
        /// an empty literal, because concatenating null adds nothing between the quotes.
        /// </summary>
        public void InsertShape(string data, string description, string imageFileName)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"INSERT INTO Shape (Data, Description, ImageFileName) " + @" VALUES ('" + EscapeSqlString(data) + "', '" +
                    EscapeSqlString(description) + "', '" + EscapeSqlString(imageFileName) + "')";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds a base material, which ExistBaseMaterial finds by name.
        /// </summary>
        public void InsertBaseMaterial(string name, string shortName)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                @"INSERT INTO EBaseMaterial (Name, ShortName) " + @" VALUES ('" + EscapeSqlString(name) + "', '" + EscapeSqlString(shortName) + "')";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds a surface type under brandID. The colour is stored as text, and ParseColor later
        /// turns it into a Color.
        /// </summary>
        public void InsertSurfaceType(string name, string shortName, string texture, string color, uint brandID)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    "INSERT INTO ESurfaceType (Name, ShortName, Texture, Color, BrandID)" + @" VALUES ('" + EscapeSqlString(name) +
                    "', '" + EscapeSqlString(shortName) + "', '" + EscapeSqlString(texture) + "', '" + EscapeSqlString(color) + "', " + brandID + " )";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds the display name of a surface type in one language. GetSurfaceTypes and
        /// GetEdgeMaterialByID pick it up when LanguageID equals the current language.
        /// </summary>
        public void InsertTranslateSurfaceType(uint surfaceTypeID, string translateName, string language)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText = "INSERT INTO TranslateSurfaceType (ESurfaceTypeID, LanguageID, "
                                      + "TranslateName )" + @" VALUES (" + surfaceTypeID + ", '" + EscapeSqlString(language)
                                      + "', '" + EscapeSqlString(translateName) + "' )";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds the pair of base material and surface type that forms a material. ExistMaterial
        /// finds it by the same pair.
        /// </summary>
        public void InsertMaterial(uint eBaseMaterialID, uint eSurfaceTypeID)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    "INSERT INTO EMaterial (EBaseMaterialID, ESurfaceTypeID) " + @" VALUES (" + eBaseMaterialID +
                    ", " + eSurfaceTypeID + ")";
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds an edge object. Fixed values are written as literals, while the five optional
        /// columns go through OLE DB parameters so that a missing value is stored as a real NULL.
        /// </summary>
        public void InsertEdgeObject(uint eSeriesID,
                                     uint eShapeID,
                                     uint eMaterialID,
                                     double height,
                                     double width,
                                     double visibleHeight,
                                     double visibleWidth,
                                     int objectType,
                                     uint? shape2ID,
                                     uint? material2ID,
                                     int? _lightSourceType,
                                     string lightColor,
                                     double? eBrightness)
        {
            if (OpenConnection() == null)
                return;

            try
            {
                DbCommand command = _connection.CreateCommand();

                // These parameters carry the optional values. Each one is switched to DBNull below
                // when its argument is null.
                DbParameter paramEMaterialID2 = CreateDbParameter("@MaterialID2", DbType.Int32, 0);
                paramEMaterialID2.Value = material2ID;

                DbParameter paramShapeID2 = CreateDbParameter("@ShapeID2", DbType.Int32, 0);
                paramShapeID2.Value = shape2ID;

                DbParameter paramLightSourceType = CreateDbParameter("@LightSourceTypeID", DbType.Int32, 0);
                paramLightSourceType.Value = _lightSourceType;

                DbParameter paramLightColor = CreateDbParameter("@LightColor", DbType.AnsiString, 0);
                paramLightColor.Value = lightColor;

                DbParameter paramBrightness = CreateDbParameter("@Brightness", DbType.Double, 0);
                paramBrightness.Value = eBrightness;

                if (material2ID == null)
                {
                    paramEMaterialID2.Value = DBNull.Value;
                }

                if (shape2ID == null)
                {
                    paramShapeID2.Value = DBNull.Value;
                }

                if (_lightSourceType == null)
                {
                    paramLightSourceType.Value = DBNull.Value;
                }

                // An empty light colour is stored as NULL, not '', which is why ExistEdgeObject
                // also matches an empty colour against NULL.
                if (string.IsNullOrEmpty(lightColor))
                {
                    paramLightColor.Value = DBNull.Value;
                }

                if (eBrightness == null)
                {
                    paramBrightness.Value = DBNull.Value;
                }

                // Each parameter concatenated into the text contributes its name, since
                // OleDbParameter.ToString returns ParameterName. Example: with no second shape,
                // the VALUES list ends in ", @ShapeID2, @MaterialID2, @LightSourceTypeID,
                // @LightColor, @Brightness )" and the DBNull value of @ShapeID2 is stored as NULL.
                command.CommandText =
                    @"INSERT INTO EdgeObject (SeriesID, ShapeID, EMaterialID, EHeight, EWidth, 
                                            EVisibleHeight, EVisibleWidth, ObjectType, ShapeID2, EMaterialID2, LightSourceTypeID, LightColor, Brightness) " +
                    @" VALUES (" + eSeriesID + ", " + eShapeID + ", " + eMaterialID + ", " + FloatToString(height) + ", " + FloatToString(width)
                    +
                    ", " + FloatToString(visibleHeight) + ", " + FloatToString(visibleWidth) + ", " + objectType + ", " +
                    paramShapeID2 + ", " + paramEMaterialID2 + ", " + paramLightSourceType + ", " + paramLightColor + ", " + paramBrightness +
                    " ) ";

                // OLE DB binds parameters by position, so they are added in the order their names
                // appear in the text. Reordering either side stores values in the wrong columns.
                command.Parameters.Add(paramShapeID2);
                command.Parameters.Add(paramEMaterialID2);
                command.Parameters.Add(paramLightSourceType);
                command.Parameters.Add(paramLightColor);
                command.Parameters.Add(paramBrightness);

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Overwrites every column of the edge object with edgeObjectID. It uses the same literal
        /// and parameter handling as InsertEdgeObject, including NULL for an empty light colour.
        /// </summary>
        public void UpdateEdgeObject(uint edgeObjectID,
                              uint eSeriesID,
                              uint eShapeID,
                              uint eMaterialID,
                              double height,
                              double width,
                              double visibleHeight,
                              double visibleWidth,
                              int objectType,
                              uint? shape2ID,
                              uint? material2ID,
                              int? _lightSourceType,
                              string lightColor,
                              double? eBrightness)
        {
            if (OpenConnection() == null)
                return;
            try
            {
                DbCommand command = _connection.CreateCommand();

                DbParameter paramEMaterialID2 = CreateDbParameter("@MaterialID2", DbType.Int32, 0);
                paramEMaterialID2.Value = material2ID;

                DbParameter paramShapeID2 = CreateDbParameter("@ShapeID2", DbType.Int32, 0);
                paramShapeID2.Value = shape2ID;

                DbParameter paramLightSourceType = CreateDbParameter("@LightSourceTypeID", DbType.Int32, 0);
                paramLightSourceType.Value = _lightSourceType;

                DbParameter paramLightColor = CreateDbParameter("@LightColor", DbType.AnsiString, 0);
                paramLightColor.Value = lightColor;

                DbParameter paramBrightness = CreateDbParameter("@Brightness", DbType.Double, 0);
                paramBrightness.Value = eBrightness;

                if (material2ID == null)
                {
                    paramEMaterialID2.Value = DBNull.Value;
                }

                if (shape2ID == null)
                {
                    paramShapeID2.Value = DBNull.Value;
                }

                if (_lightSourceType == null)
                {
                    paramLightSourceType.Value = DBNull.Value;
                }

                if (string.IsNullOrEmpty(lightColor))
                {
                    paramLightColor.Value = DBNull.Value;
                }

                if (eBrightness == null)
                {
                    paramBrightness.Value = DBNull.Value;
                }

                // The SET list names the five optional columns in the same order in which the
                // parameters are added below.
                command.CommandText =
                    @"UPDATE EdgeObject Set " +
                    @" SeriesID = " + eSeriesID.ToString() + " , " +
                    @" ShapeID = " + eShapeID.ToString() + " , " +
                    @" EMaterialID = " + eMaterialID.ToString() + " , " +
                    @" EHeight = " + FloatToString(height) + " , " +
                    @" EWidth = " + FloatToString(width) + " , " +
                    @" EVisibleHeight = " + FloatToString(visibleHeight) + " , " +
                    @" EVisibleWidth = " + FloatToString(visibleWidth) + " , " +
                    @" ObjectType = " + objectType.ToString() + " , " +
                    @" ShapeID2 = " + paramShapeID2 + " , " +
                    @" EMaterialID2 = " + paramEMaterialID2 + " , " +
                    @" LightSourceTypeID = " + paramLightSourceType + " , " +
                    @" LightColor = " + paramLightColor + " , " +
                    @" Brightness = " + paramBrightness + " " +
                    @" WHERE EdgeObjectID = " + edgeObjectID;

                // Binding is positional, so this order must match the order of the parameter names
                // in the SET list.
                command.Parameters.Add(paramShapeID2);
                command.Parameters.Add(paramEMaterialID2);
                command.Parameters.Add(paramLightSourceType);
                command.Parameters.Add(paramLightColor);
                command.Parameters.Add(paramBrightness);

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Adds a price row for an edge object at one length. The unit is stored twice: as its
        /// number in PriceUnitID, which the readers use, and as the enum name in PriceUnit.
        /// </summary>
        public void InsertPrice(uint edgeObjectID,
                                double eLength,
                                string orderNumber,
                                int packing,
                                double price,
                                PriceUnits priceUnitID,
                                string currencyName)
        {
            if (OpenConnection() == null)
                return;
            try
            {
                DbCommand command = _connection.CreateCommand();

                // Example: priceUnitID LinMeter writes PriceUnitID 1 and PriceUnit 'LinMeter',
                // because concatenating an enum uses its name. EANCode is not written here, so a
                // new row has whatever the table gives that column.
                command.CommandText =
                    @"INSERT INTO Price (EdgeObjectID, ELength, OrderNumber, Packing, Price, PriceUnitID, PriceUnit, CurrencyName ) " +
                    @" VALUES (" + edgeObjectID +
                    ", " +
                    FloatToString(eLength) + @", '" + EscapeSqlString(orderNumber) + "', " + packing.ToString() + ", " + FloatToString(price) + ", " +
                    ToPriceUnitID(priceUnitID) + ",  '" + priceUnitID + @"', '" + EscapeSqlString(currencyName) + "' ) ";

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }

        /// <summary>
        /// Rewrites every column this class writes for the price row with priceID, using the same
        /// unit encoding as InsertPrice. EANCode keeps its stored value.
        /// </summary>
        public void UpdatePrice(uint priceID,
                                uint edgeObjectID,
                                double eLength,
                                string orderNumber,
                                int packing,
                                double price,
                                PriceUnits priceUnitID,
                                string currencyName)
        {
            if (OpenConnection() == null)
                return;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"UPDATE Price Set " +
                    @" EdgeObjectID = " + edgeObjectID.ToString() + " , " +
                    @" ELength = " + FloatToString(eLength) + " , " +
                    @" OrderNumber =   '" + EscapeSqlString(orderNumber) + "', " +
                    @" Packing = " + packing.ToString() + " , " +
                    @" Price = " + FloatToString(price) + " , " +
                    @" PriceUnitID = " + ToPriceUnitID(priceUnitID).ToString() + " , " +
                    @" PriceUnit =   '" + priceUnitID + "', " +
                    @" CurrencyName =   '" + EscapeSqlString(currencyName) + "'  " +
                    @" WHERE PriceID = " + priceID;

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }
        #endregion Insert

        #region Update
        /// <summary>
        /// Finds the price row for one edge object at one length and returns its ID, or 0 when
        /// there is none. Only the edge object and the length take part in the match; the order
        /// number, packing, price, unit and currency arguments are not used in the query.
        /// </summary>
        public uint ExistPrice(uint edgeObjectID,
                               double eLength,
                               string orderNumber,
                               int packing,
                               double price,
                               PriceUnits priceUnitID,
                               string currencyName)
        {
            uint id = 0;
            if (OpenConnection() == null)
                return id;
            try
            {
                DbCommand command = _connection.CreateCommand();

                command.CommandText =
                    @"SELECT PriceID FROM Price  WHERE EdgeObjectID = " + edgeObjectID + @" AND ELength = " +
                    FloatToString(eLength);

                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    id = Convert.ToUInt32(reader["PriceID"]);
                }
                reader.Close();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
            return id;
        }

        /// <summary>
        /// Changes only the order number, packing and price of an existing row, leaving its object,
        /// length, unit and currency as stored.
        /// </summary>
        public void UpdatePrice(uint PriceID,
                                string orderNumber,
                                int packing,
                                double price)
        {
            if (OpenConnection() == null)
                return;
            try
            {
                DbCommand command = _connection.CreateCommand();
                command.CommandText =
                    @"UPDATE Price Set " +
                    @" OrderNumber =   '" + EscapeSqlString(orderNumber) + "', " +
                    @" Packing = " + packing.ToString() + " , " +
                    @" Price = " + FloatToString(price) + " " +
                    @" WHERE PriceID = " + PriceID;
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new EdgeDBException(e);
            }
        }
        #endregion Update
        #region Conver from type to type
        /// <summary>
        /// Reads a numeric column value and turns a database NULL into 0, so a missing measure
        /// reads as zero.
        /// </summary>
        private static double GetDouble(object obj)
        {
            if (obj == Convert.DBNull)
            {
                return 0;
            }
            return Convert.ToDouble(obj);
        }

        /// <summary>
        /// Works like GetDouble for integers: a NULL ObjectType or Reflection reads as 0.
        /// </summary>
        private static int GetInt32(object obj)
        {
            if (obj == Convert.DBNull)
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// конвертация Foat to string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string FloatToString(double value)
        {
            // Rounds to six decimals and formats with the current culture, then replaces a comma
            // with a period so the SQL literal always uses a decimal point. Example: 12.3456789 in
            // a comma culture gives "12,345679" and then "12.345679".
            return Math.Round(value, 6).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. Null is returned as null, and concatenating null into the SQL text
        /// gives the empty literal ''.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
        #endregion

        /// <summary>
        /// Builds an OleDbParameter for the given name, translating the type through the map above.
        /// A type missing from the map makes the indexer throw KeyNotFoundException. Being virtual,
        /// it can be overridden by a subclass. Every caller here passes size 0.
        /// </summary>
        protected virtual DbParameter CreateDbParameter(string parameterName, DbType type, int size)
        {
            return new OleDbParameter(parameterName, _dbParameterTypes[type], size);
        }

        /// <summary>
        /// Turns stored colour text into a Color. Empty text gives black, and three named whites,
        /// compared without case, give fixed colours. Anything else is read as six hex digits
        /// RRGGBB after leading spaces are trimmed.
        /// </summary>
        private static Color ParseColor(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return Color.FromArgb(0,0,0);
            }

            // Example: "Warm White" lowercases to "warm white" and yields Color.LightYellow. Both
            // "neutral white" and "RGB+white" yield plain white.
            if (str != null && str.ToLower() == "warm white")
            {
                return Color.LightYellow;
            }

            if (str != null && str.ToLower() == "neutral white")
            {
                return Color.White;
            }

            if (str != null && str.ToLower() == ("RGB+white".ToLower()))
            {
                return Color.White;
            }

            int R = 0;
            int G = 0;
            int B = 0;

            try
            {
                char[] chars = {' '};
                str = str.TrimStart(chars);

                // RGB - 3 bytes
                R = int.Parse(str.Substring(0, 2), NumberStyles.HexNumber);
                // Example: "FF8000" gives R 255, G 128, B 0. Characters after the sixth are
                // ignored, and a leading # is not removed, so "#FF0000" fails on "#F".
                G = int.Parse(str.Substring(2, 2), NumberStyles.HexNumber);
                B = int.Parse(str.Substring(4, 2), NumberStyles.HexNumber);
            }
            catch (Exception e)
            {
                // A parse failure is reported, and the components read before it are kept while
                // the rest stay 0. Example: for "FF80", R is 255 and G is 128, then Substring(4,
                // 2) throws, so the result is (255, 128, 0).
                ErrorManager.Report(
                     "EdgeMSAccessDBAdapter::ParseColor ", "", e, "", true);
            }
            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// Maps the stored PriceUnitID to the enum: 1 is metres (LinMeter) and 3 is a set (Piece). Every
        /// other value, including 2 and 0, becomes PriceUnits.Undefined.
        /// </summary>
        private static PriceUnits ParsePriceUnitID(uint priceUnitID)
        {
            switch (priceUnitID)
            {
                case 1:
                    return PriceUnits.LinMeter;
                case 3:
                    return PriceUnits.Piece;
                default:
                    return PriceUnits.Undefined;
            }
        }

        /// <summary>
        /// The inverse of ParsePriceUnitID: the number the edge catalogue stores for a unit.
        /// </summary>
        private static int ToPriceUnitID(PriceUnits priceUnit)
        {
            // LinMeter and Piece round trip through 1 and 3. Any other unit is stored as 0, and
            // ParsePriceUnitID reads that back as Undefined.
            switch (priceUnit)
            {
                case PriceUnits.LinMeter:
                    return 1;
                case PriceUnits.Piece:
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
