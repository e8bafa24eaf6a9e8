/*
 * Part of an adapter that reads and changes a Sani database over an OLE DB connection. The
 * conversion methods upgrade an older database one version step at a time, up to SupportedVersion
 * 1.11. Each step raises DBInfo.Version and stores it through UpdateDBInfo, so the next version
 * check in the chain sees the raised value. The other methods delete order number data, manage the
 * table linking objects to secondary series, update default order number parts, and collect object
 * IDs that have animations, connections, or material or geometry variations. Each method opens the
 * connection itself, wraps OleDbException in SaniDBException and closes the connection in finally,
 * so no connection stays open between calls. Methods that use tables added by a later version
 * first compare DBInfo.Version and return 0 or an empty result on older databases.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.OleDb;
using Priteza.Datamodel.Sani;
using Microsoft.Win32;
using Priteza.Framework.Diagnostics;
using System.Data.Common;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using System.Data.SQLite;
using System.Linq;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>
    /// Uses MS Access ole db adapter to get Sani objects from a database.
    /// </summary>
    public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
    {
        /// <summary>
        /// The sani version this dll can read and write. 
        /// </summary>
        public static readonly Version SupportedVersion = new Version(1, 11);

        /// <summary>
        /// True do indicate a value of true.
        /// </summary>
        protected string TrueValueIndicator = "True";

        /// <summary>
        /// The last used connection string
        /// </summary>
        private string _lastConnectionString = @"xegfrf,hf()^)()";

        /// <summary>
        /// cache for api ids
        /// </summary>
        private ConcurrentDictionary<uint, string> apiIdCache = new ConcurrentDictionary<uint, string>();

        private object lockObject = new object();

        /// <summary>
        /// Deletes the Order Number Schema matching the ID from the Access Database.
        /// </summary>
        /// <param name="orderNumberSchemaID"></param>
        /// <returns></returns>
        public int DeleteOrderNumberSchema(uint orderNumberSchemaID)
        {
            // OpenConnection runs before the try block, so if opening fails, CloseConnection in
            // finally is not reached.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                // The uint ID is appended as its decimal text; for example, 42 gives "... WHERE
                // OrderNumberSchemaID = 42".
                dbCommand.CommandText = "DELETE FROM OrderNumberSchema WHERE OrderNumberSchemaID = " + orderNumberSchemaID;
                dbCommand.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                // Only OleDbException is wrapped in SaniDBException; other exceptions pass through
                // unchanged. In both cases finally closes the connection.
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            // Returns 1 whenever no exception occurred, even when no row matched; the row count
            // from ExecuteNonQuery is not used.
            return 1;
        }

        /// <summary>
        /// Deletes the Order Number Schemas from the object matching the ID from the Access Database.
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public int DeleteOrderNumberSchemas(uint objectID)
        {
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                // Parts are deleted before schemas for the same ObjectID. The two statements run
                // one after the other with no transaction, so if the second fails, the parts are
                // already gone.
                dbCommand.CommandText = "DELETE FROM OrderNumberPart WHERE ObjectID = " + objectID;
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "DELETE FROM OrderNumberSchema WHERE ObjectID = " + objectID;
                dbCommand.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Deletes the order number variation parts from the Access Database.
        /// </summary>
        /// <returns></returns>
        public int DeleteOrderNumberVariationParts()
        {
            // The OrderNumberToVariationParts table exists only from version 1.3 on, so older
            // databases get 0 and the connection is never opened.
            if (this.DBInfo.Version < new Version(1, 3))
            {
                return 0; // not supported in earlyier versions
            }

            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                // There is no WHERE clause, so every row in the table is removed.
                dbCommand.CommandText = "DELETE FROM OrderNumberToVariationParts ";
                dbCommand.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Formats with the current culture, then turns commas into points. With a comma-decimal
        /// culture, 1.5 formats as "1,5" and comes back as "1.5".
        /// </summary>
        string ToPointDecimalString(double d)
        {
            return d.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Same conversion for float, e.g. 2.25f gives "2.25" whatever the culture's decimal mark.
        /// </summary>
        string ToPointDecimalString(float f)
        {
            return f.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Converts the structure of the Database to the most recent format.
        /// </summary>
        public bool ConvertDBStructureToLastVersion()
        {
            bool success = false;
            try
            {
                // The checks run in ascending order, and each one reads the version that the
                // previous step just stored. A database at 1.4 skips the first four steps and runs
                // the steps for 1.5 through 1.11 in turn; one already at 1.11 runs none and
                // returns true.
                if (this.DBInfo.Version < new Version(1, 1))
                {
                    this.ConvertDBStructureToLastVersion20131126(); //add dependent variation table
                }

                if (this.DBInfo.Version < new Version(1, 2))
                {
                    this.ConvertDBStructureToLastVersion20131215(); //add version to db
                }

                if (this.DBInfo.Version < new Version(1, 3))
                {
                    this.ConvertDBStructureToLastVersion20140120(); //add table to store order number variation parts.
                }

                if (this.DBInfo.Version < new Version(1, 4))
                {
                    this.ConvertDBStructureToLastVersion20140130(); //add displacementmap to material table.
                }

                if (this.DBInfo.Version < new Version(1, 5))
                {
                    this.ConvertDBStructureToLastVersion20140218(); //add series group reference as column.(replace db version 2013-10-11, since SaniUI reads)
                }

                if (this.DBInfo.Version < new Version(1, 6))
                {
                    this.ConvertDBStructureToLastVersion20140326(); //add normal map to material table and add ean to object table
                }

                if (this.DBInfo.Version < new Version(1, 7))
                {
                    this.ConvertDBStructureToLastVersion20140721();
                }

                if (this.DBInfo.Version < new Version(1, 8))
                {
                    this.ConvertDBStructureToLastVersion20140911();
                }

                if (this.DBInfo.Version < new Version(1, 9))
                {
                    this.ConvertDBStructureToLastVersion20140923();
                }

                if (this.DBInfo.Version < new Version(1, 10))
                {
                    this.ConvertDBStructureToLastVersion20150219();
                }
                if (this.DBInfo.Version < new Version(1, 11))
                {
                    this.ConvertDBStructureToLastVersion20150305();
                }
                

                // Reached only after every step that was needed has finished without an exception.
                success = true;
            }
            catch (Exception ex)
            {
                // Any exception, including a SaniDBException from a step, is reported and turned
                // into false. Earlier steps stay applied and keep their stored versions. The
                // failed step has not raised the version, but any statements it ran before failing
                // remain in the database.
                ErrorManager.Report("SaniMSAccessAdapter::ConvertDBStructureToLastVersion()", ex);
                return false;
            }

            return success;
        }

        /// <summary>
        /// Converts the given Database to the most recent version of the Sani DB. 
        /// </summary>
        private bool ConvertDBStructureToLastVersion20131126()
        {
            // Raises the database from below 1.1 to 1.1. It creates the DependentVariation table
            // and adds the columns for connection type, parent part group, similar parts, the
            // variation's part group and CastShadow.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "Create Table DependentVariation " +
                            " (  DependentVariationID  AUTOINCREMENT, " +
                            "  [ObjectID]  Number, " +
                            "  [Root]  YESNO, " +
                            "  ParentVariationGroupID Number, " +
                            "  ParentVariationID Number, " +
                            "  DependVariationGroupID Number, " +
                            "  DependVariationID Number " +
                            " )";

                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();


                SQLString = "ALTER TABLE InternalObjectConnection ADD InternalObjectConnectionTypeID Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE ObjectPartGroup ADD ParentObjectPartGroupID Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE ObjectPartGroup ADD SimilarParts YESNO ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE Variation ADD ObjectPartGroupID Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE [Geometry] ADD CastShadow YESNO ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // Sets CastShadow to TrueValueIndicator on every geometry row present at
                // conversion time, so existing rows hold true rather than an empty value in the
                // new column.
                SQLString = "UPDATE [Geometry] SET CastShadow = " + TrueValueIndicator;
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 1);
                // Only reached after every statement above succeeded, so the stored version
                // changes only when the whole step ran.
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return true;
        }

        /// <summary>
        /// Converts the given Database to the most recent version of the Sani DB. 
        /// </summary>
        private bool ConvertDBStructureToLastVersion20131215()
        {
            // Raises the database to 1.2 by adding Version columns to the Info and Object tables.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                //2013.12.15
                SQLString = "ALTER TABLE Info ADD [Version] Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE [Object] ADD [Version] Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // The new Version columns start at 0 on every existing row. UpdateDBInfo below
                // then stores 1.2 as the database version.
                SQLString = "UPDATE [Info] SET Version = 0 ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "UPDATE [Object] SET Version = 0 ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 2);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140120()
        {
            // Raises the database to 1.3 by creating OrderNumberToVariationParts.
            // DeleteOrderNumberVariationParts checks for this version before using the table.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "Create Table OrderNumberToVariationParts " +
                            " (  OrderNumberToVariationPartsID  AUTOINCREMENT, " +
                            "  [ObjectID]  Number, " +
                            "  OrderNumber String, " +
                            "  OrderNumberPartIDs string " +
                            " )";

                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();



                // set new version
                this.DBInfo.Version = new Version(1, 3);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140130()
        {
            // Raises the database to 1.4 by adding a DisplacementMap text column of up to 255
            // characters to Material.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;


                SQLString = "ALTER TABLE [Material] ADD [DisplacementMap] VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();


                // set new version
                this.DBInfo.Version = new Version(1, 4);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140218()
        {
            // Raises the database to 1.5. It adds SeriesGroupID to Series, then replaces the
            // SeriesGroup table with one keyed on an autoincrement SeriesGroupID.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE [Series] ADD [SeriesGroupID] Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // Dropping the table discards any rows it held. The new table created next starts
                // empty.
                SQLString = "DROP TABLE [SeriesGroup] ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "Create Table SeriesGroup " +
                            " (  SeriesGroupID  AUTOINCREMENT, " +
                            "  Name String, " +
                            "  Description string, " +
                            " CONSTRAINT SeriesGroup_pk PRIMARY KEY (SeriesGroupID) " +
                            " )";

                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 5);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140326()
        {
            // Raises the database to 1.6 by adding a NormalMap column to Material and an EAN
            // column to Object, both text up to 255 characters.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE Material ADD NormalMap VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                SQLString = "ALTER TABLE  [Object]  ADD EAN VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 6);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }
            return true;
        }

        private bool ConvertDBStructureToLastVersion20140721()
        {
            // Raises the database to 1.7. It adds DataLocationTypeID to Geometry and creates
            // ObjectToSeries, the table the secondary-series methods use; that is why those
            // methods check for 1.7.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE Geometry ADD DataLocationTypeID Number ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // The only key is the autoincrement ObjectToSeriesID, so the table itself allows
                // the same object and series pair more than once.
                SQLString = "Create Table ObjectToSeries " +
                            " (  ObjectToSeriesID  AUTOINCREMENT, " +
                            "  ObjectID Number, " +
                            "  SeriesID Number, " +
                            "  CONSTRAINT ObjectToSeries_pk PRIMARY KEY (ObjectToSeriesID) " +
                            " )";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 7);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140911()
        {
            // Raises the database to 1.8 by adding an EAN text column to Price.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE [Price] ADD EAN VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 8);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20140923()
        {
            // Raises the database to 1.9 by adding three columns to Info.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                // One ALTER statement adds all three columns at once.
                SQLString = "ALTER TABLE [Info] ADD DeepLink VarChar(255), DeepLinkLogin VarChar(255), DeepLinkPassword VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 9);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20150219()
        {
            // Raises the database to 1.10 by adding a numeric LastCompactSize column to Info.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE [Info] ADD LastCompactSize NUMBER ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 10);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        private bool ConvertDBStructureToLastVersion20150305()
        {
            // Raises the database to 1.11, which equals SupportedVersion, by adding an
            // AmbientOcclusionMap column to Material. After this step the conversion chain is
            // complete.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                string SQLString;

                SQLString = "ALTER TABLE Material ADD AmbientOcclusionMap VarChar(255) ";
                dbCommand.CommandText = SQLString;
                dbCommand.ExecuteNonQuery();

                // set new version
                this.DBInfo.Version = new Version(1, 11);
                this.UpdateDBInfo(this.DBInfo);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return true;
        }

        public int InsertSaniObjectInSecondarySeries(SaniObject saniObject, SaniSeries series)
        {
            // Databases older than 1.7 have no ObjectToSeries table, so the method returns 0
            // without opening the connection.
            if (this.DBInfo.Version < new Version(1, 7))
            {
                return 0;
            }

            // Inserts one link row and returns 1. No check for an existing pair is made, so
            // repeated calls add duplicate rows.
            OpenConnection();
            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                OleDbParameter paramObjectID = new OleDbParameter("@objectID", OleDbType.Numeric);
                OleDbParameter paramSeriesID = new OleDbParameter("@seriesID", OleDbType.Numeric);

                paramObjectID.Value = saniObject.ObjectID;
                paramSeriesID.Value = series.SeriesID;

                dbCommand.Parameters.Add(paramObjectID);
                dbCommand.Parameters.Add(paramSeriesID);

                dbCommand.CommandText = "INSERT INTO [ObjectToSeries] ( [ObjectID], [SeriesID]) "
                                        + " VALUES ( " + paramObjectID + ", "
                                        + paramSeriesID + " )";

                dbCommand.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        public List<SaniSeries> GetSecondarySeriesOfSaniObject(uint objectId)
        {
            // Older databases have no link table and get an empty list.
            if (this.DBInfo.Version < new Version(1, 7))
            {
                return new List<SaniSeries>();
            }

            OpenConnection();
            List<SaniSeries> foundSeries = new List<SaniSeries>();

            // The IDs go into a set, so duplicate link rows cause only one GetSeries call per
            // series. Rows 5, 5, 7 yield two series. The result follows the set's enumeration
            // order, not the row order.
            HashSet<uint> seriesIds = new HashSet<uint>();
            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();

                dbCommand.CommandText = " SELECT ObjectToSeries.SeriesID FROM "
                    + "  ObjectToSeries " +
                    " WHERE ObjectID = " + objectId;

                using (DbDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        uint id = Convert.ToUInt32(dataReader["SeriesID"]);
                        seriesIds.Add(id);
                    }
                    // The reader is closed before GetSeries runs on this connection.
                    dataReader.Close();
                }

                // unique for speed purpose
                foreach (uint id in seriesIds)
                {
                    SaniSeries series = GetSeries(this.DBInfo, id);

                    foundSeries.Add(series);
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return foundSeries;
        }

        public int DeleteSaniObjectFromSecondarySeries(uint objectId, uint seriesId)
        {
            // Older databases have no link table, so the method returns 0 without touching the
            // connection.
            if (this.DBInfo.Version < new Version(1, 7))
            {
                return 0;
            }

            OpenConnection();

            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                // Removes every link row for this object and series pair, duplicates included, and
                // returns 1 even if none existed.
                command.CommandText = "DELETE FROM  ObjectToSeries WHERE ObjectID =" + objectId + " AND SeriesID =" + seriesId;
                command.ExecuteNonQuery();
            }

            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        public List<uint> GetObjectIdWithAnimation()
        {
            OpenConnection();
            List<uint> objectIDs = new List<uint>();
            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                // GROUP BY returns each object once, however many of its part groups are animated.
                // Rows where AnimationID is 0 or null fail the comparison and are left out.
                dbCommand.CommandText = "SELECT ObjectID FROM ObjectPartGroup WHERE AnimationID > 0 GROUP BY ObjectID";

                using (DbDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        uint objectID = Convert.ToUInt32(dataReader["ObjectID"]);
                        objectIDs.Add(objectID);
                    }
                    dataReader.Close();
                }



            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return objectIDs;
        }

        public List<uint> GetObjectIDWithConnection(ObjectConnectionTypes objectConnectionType, Priteza.Datamodel.Sani.ConnectionPointTypes connectionPointType)
        {
            OpenConnection();
            List<uint> objectIDs = new List<uint>();
            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                // Joins ObjectConnection to ConnectionPoint on ConnectionPointID and filters both
                // types by their enum values cast to int. GROUP BY returns each object once.
                dbCommand.CommandText = "SELECT ObjectID FROM ObjectConnection, ConnectionPoint WHERE ObjectConnection.ConnectionPointID = ConnectionPoint.ConnectionPointID AND ConnectionPoint.ConnectionPointTypeID = " + (int)connectionPointType + " AND ObjectConnection.ObjectConnectionTypeID = " + (int)objectConnectionType + " GROUP BY ObjectID";

                using (DbDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        uint objectID = Convert.ToUInt32(dataReader["ObjectID"]);
                        objectIDs.Add(objectID);
                    }
                    dataReader.Close();
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return objectIDs;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes of the resources that the current instance of <see cref="SaniMSAccessAdapter"/> is responsible for.
        /// This includes the MS Access connection.
        /// </summary>
        public void Dispose()
        {
            // The null-conditional call and the reset to null make a second Dispose do nothing.
            m_saniConnection?.Dispose();
            m_saniConnection = null;
        }

        #endregion


        /// <summary>
        /// aktualisiert das Default order number part im Access 
        /// </summary>
        /// <param name="variationGroupID"></param>
        /// <param name="variationID"></param>
        /// <param name="defaultOrderNumberPart"></param>
        public void UpdateDefaultOrderNumberPart(uint variationGroupID, uint variationID, string defaultOrderNumberPart)
        {

            // Sets DefaultOrderNumberPart on every VariationToGroup row with this group and
            // variation pair. It does not report whether any row matched.
            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();

                DbParameter paramDefaultOrderNumberPart = dbCommand.CreateParameter();
                paramDefaultOrderNumberPart.ParameterName = "@defaultOrderNumberPart";
                // A null text is stored as an empty string; the text goes in as a parameter rather
                // than into the SQL string.
                paramDefaultOrderNumberPart.Value = defaultOrderNumberPart ?? string.Empty;
                dbCommand.Parameters.Add(paramDefaultOrderNumberPart);

                dbCommand.CommandText = "" +
                    " Update VariationToGroup SET " +
                    " DefaultOrderNumberPart = @defaultOrderNumberPart " +
                    " WHERE " +
                    " VariationGroupID = " + variationGroupID + " " +
                    " AND VariationID = " + variationID;

                dbCommand.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {

                CloseConnection();
            }


        }

        /// <summary>
        /// Returns each object's material variation groups. The first query takes part groups whose
        /// type is Material; from version 1.1 on, a UNION adds the parent groups of root dependent
        /// variations.
        /// </summary>
        public Dictionary<uint, List<uint>> GetObjectIDsWithMaterialVariationGroups()
        {
            //Get ObjectID List with VariationGroupIDs where the variation is a material variation 
            string sqlCommandText = "" +
                " SELECT ObjectPartGroup.ObjectID, VariationGroup.VariationGroupID " +
                " FROM " +
                " ObjectPartGroup, VariationGroup " +
                " WHERE " +
                " ObjectPartGroup.VariationGroupID = VariationGroup.VariationGroupID " +
                " AND " +
                " ObjectPartGroup.ObjectPartGroupTypeID = " + (int)ObjectPartGroupTypes.Material + "";


            // DependentVariation exists only from version 1.1, so older databases query part
            // groups alone.
            if (this.DBInfo.Version >= new Version(1, 1))
            {
                sqlCommandText += "" +
                " UNION " +
                " SELECT DependentVariation.ObjectID, VariationGroup.VariationGroupID " +
                " FROM " +
                " DependentVariation, VariationGroup " +
                " WHERE " +
                " DependentVariation.ParentVariationGroupID = VariationGroup.VariationGroupID " +
                " AND " +
                " DependentVariation.Root = " + TrueValueIndicator;
            }


            Dictionary<uint, List<uint>> objectIDs = new Dictionary<uint, List<uint>>();

            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = sqlCommandText;

                using (DbDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        uint objectID = Convert.ToUInt32(dataReader["ObjectID"]);
                        uint variationGroupID = Convert.ToUInt32(dataReader["VariationGroupID"]);


                        // Builds one list per object, adding a group ID only once. Rows (3,10),
                        // (3,11), (4,10) give {3: [10, 11], 4: [10]}.
                        if (!objectIDs.ContainsKey(objectID))
                        {
                            objectIDs.Add(objectID, new List<uint>());
                        }
                        if (!objectIDs[objectID].Contains(variationGroupID))
                        {
                            objectIDs[objectID].Add(variationGroupID);
                        }
                    }
                    dataReader.Close();
                }



            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return objectIDs;
        }

        /// <summary>
        /// Returns, for each object, a count taken over the rows of the three-table join, which
        /// counts connections and not distinct groups. Two internal connections that point at the
        /// same variation group add 2 to the count, not 1.
        /// </summary>
        public Dictionary<uint, uint> GetObjectIDsWithGeometryVariationGroups()
        {
            // Get ObjectID List where geometry variations exist (internal object connections for the objectPartGroup = geometry has variations)
            string sqlCommandText = "" +
                " SELECT COUNT(VariationGroup.VariationGroupID) as VariationCount, ObjectPartGroup.ObjectID " +
                " FROM " +
                " InternalObjectConnection, ObjectPartGroup, VariationGroup " +
                " WHERE " +
                " InternalObjectConnection.VariationGroupID = VariationGroup.VariationGroupID " +
                " AND ObjectPartGroup.ObjectPartGroupID = InternalObjectConnection.ObjectPartGroupID " +
                " GROUP BY ObjectPartGroup.ObjectID ";


            Dictionary<uint, uint> objectIDVariationCounts = new Dictionary<uint, uint>();

            OpenConnection();

            try
            {
                DbCommand dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = sqlCommandText;

                using (DbDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        uint objectID = Convert.ToUInt32(dataReader["ObjectID"]);
                        uint variationCount = Convert.ToUInt32(dataReader["VariationCount"]);


                        // GROUP BY gives one row per object, so either branch stores that row's
                        // count; if an ID did repeat, the last count read would win.
                        if (!objectIDVariationCounts.ContainsKey(objectID))
                        {
                            objectIDVariationCounts.Add(objectID, variationCount);
                        }
                        objectIDVariationCounts[objectID] = variationCount;
                    }
                    dataReader.Close();
                }

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();

            }

            return objectIDVariationCounts;
        }

        protected readonly Dictionary<uint, SaniSeries> seriesCache = new Dictionary<uint, SaniSeries>();
        private readonly Dictionary<uint, SaniSeriesGroup> seriesGroupCache = new Dictionary<uint, SaniSeriesGroup>();
        protected readonly Dictionary<uint, string> stringCache = new Dictionary<uint, string>();
    }
}
