/*
 * Deletes, inserts and updates rows of the Sani object library in an Access database over OLE DB,
 * and keeps the adapter's in-memory caches of series, series groups and database info in step with
 * what it writes. Every public method opens the shared connection before its try block and runs
 * one or more statements on a single DbCommand. It turns an OleDbException into a SaniDBException
 * and closes the connection in finally, so each call stands alone, with no transaction across its
 * statements. Insert methods read the new autonumber with SELECT @@IDENTITY on the same command
 * before the connection closes, and either hand it back to the model object or return it. Many
 * statements depend on the schema version, adding columns or skipping work on older files.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Datamodel;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Framework;

using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Linq;
using System.Security.Cryptography;

namespace Priteza.Framework.DB.Sani
{
    public partial class SaniMSAccessAdapter : ISaniDBAdapter
    {
        /// <summary>
        /// delete a connection of a sani object
        /// </summary>
        /// <param name="saniObjectID"></param>
        /// <returns></returns>
        public int DeleteObjectConnection(uint saniObjectID, ObjectConnectionTypes objectConnectionType)
        {
           
            // Opened outside the try, so a failure while opening never reaches the finally's
            // CloseConnection; once inside the try, every path closes the connection.
            OpenConnection();
            try
            {

                DbCommand cmd = m_saniConnection.CreateCommand();
                // Connection points are deleted first, found through the ObjectConnection rows
                // that match both the object ID and the connection type; if those ObjectConnection
                // rows were removed before this, the subquery would match nothing and the points
                // would stay behind.
                cmd.CommandText = @"DELETE 
									FROM ConnectionPoint 
                                    WHERE ConnectionPointID IN (SELECT ConnectionPointID  
									 FROM ObjectConnection WHERE ObjectID =" + saniObjectID + @"AND ObjectConnectionTypeID = " + (int)objectConnectionType + @")";
                cmd.ExecuteNonQuery();
            
				// Only connections of the given type are removed, and other connection types of
				// the same object are kept. The command object is reused by swapping its text,
				// which works because neither statement binds parameters.
				cmd.CommandText = @"DELETE 
									FROM ObjectConnection 
                                    WHERE ObjectConnection.ObjectID = " + saniObjectID + @"AND ObjectConnection.ObjectConnectionTypeID = " + (int)objectConnectionType;
				cmd.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            // Returns 1 whatever the number of rows deleted, including none.
            return 1;
        }

        /// <summary>
        /// Removes one internal connection and its single connection point, both located by IDs
        /// already held in the passed object, so the two deletes do not depend on each other as the
        /// subquery-based deletes above do. A null ConnectionPoint raises a NullReferenceException
        /// inside the try, which is not wrapped but still closes the connection.
        /// </summary>
        public int DeleteInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {

            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText = @"DELETE 
                                    FROM ConnectionPoint 
                                    WHERE ConnectionPointID = " + internalObjectConnection.ConnectionPoint.ConnectionPointID;
                 cmd.ExecuteNonQuery();

                cmd.CommandText = @"DELETE 
                                    FROM InternalObjectConnection 
                                    WHERE InternalObjectConnection.InternalObjectConnectionID = " + internalObjectConnection.ID;
                cmd.ExecuteNonQuery();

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
        /// Deletes each listed material that neither a material variation item nor a Sani object
        /// depends on. A material is kept when either lookup returns null, as well as when either
        /// returns any entry.
        /// </summary>
        private int DeleteUnusedMaterials(List<SaniMaterial> allMaterials)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();
                
                foreach (SaniMaterial material in allMaterials)
                {
                    // Both dependency lookups run for each material while the connection is open,
                    // so a list of n materials costs 2n lookups plus at most n deletes.
                    List<MaterialVariationItem> listMaterialVariationItems = this.GetMaterialVariationItemsDependentFromMaterial(material.MaterialID);
                    List<SaniObject> dependentSaniObjects = this.GetSaniObjectsDependentFromMaterial(material.MaterialID);

                    // Example: a material with no dependent objects but one variation item has
                    // counts 0 and 1 and stays; only non-null lists with counts 0 and 0 reach the
                    // delete.
                    if (dependentSaniObjects != null && listMaterialVariationItems != null && dependentSaniObjects.Count == 0 && listMaterialVariationItems.Count == 0)
                    {
                        cmd.CommandText = @"DELETE FROM Material WHERE Material.MaterialID = " + material.MaterialID;
                        cmd.ExecuteNonQuery();
                    }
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
            // Returns 1 even when no material was deleted.
            return 1;
        }

        /// <summary>
        /// Delete the geometry of one sani object
        /// </summary>
        /// <param name="saniObjectID"> sani objectID </param>
        /// <returns> number of effected rows </returns>
        public int DeleteGeometryOfSaniObject(uint saniObjectID)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // delete files from end device
                if (DBInfo.Version >= new Version(1, 7))
                {
                    // From schema 1.7 geometry can be stored in files beside the database, so each
                    // object part's geometry is removed first, while the ObjectPart rows that lead
                    // to it still exist.
                    var objectParts =GetObjectParts(saniObjectID);
                    foreach(var objectpart in objectParts)
                    {
                        DeleteGeomrtry(objectpart);
                    }
                }


                // Geometry rows are found through ObjectPart, so this must run before the
                // ObjectPart rows are deleted; in the reverse order the subquery would be empty
                // and the Geometry rows would be left without an owner.
                cmd.CommandText = @"DELETE  
									FROM Geometry
                                    WHERE Geometry.GeometryID in (SELECT GeometryID FROM ObjectPart WHERE ObjectID = " + saniObjectID + @")";
                cmd.ExecuteNonQuery();

                cmd.CommandText = @"DELETE 
									FROM ObjectPart 
									WHERE ObjectID = " + saniObjectID;
                cmd.ExecuteNonQuery();

                // Group links are found through ObjectPartGroup by object ID; this statement does
                // not delete the ObjectPartGroup rows themselves.
                cmd.CommandText = @"DELETE 
									FROM ObjectPartToGroup 
									WHERE ObjectPartGroupID in (SELECT ObjectPartGroupID FROM  ObjectPartGroup WHERE  ObjectID =" + saniObjectID + @")";
                cmd.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            // Returns 1, not a count of deleted rows.
            return 1;
        }
        /// <summary>
        /// Selects the last identity created
        /// </summary>
        /// <returns></returns>
        private static uint SelectIdentity(DbCommand cmd)
        {
            // In Access, @@IDENTITY reports the last autonumber generated on the current
            // connection, so it must run on the same open connection as the INSERT and before
            // CloseConnection.
            cmd.CommandText = "SELECT @@IDENTITY";
            // The scalar is converted through its text, so any numeric type the provider returns
            // is accepted; a negative or empty value makes uint.Parse throw OverflowException or
            // FormatException. Callers catch only OleDbException, so these propagate unwrapped.
            return uint.Parse(cmd.ExecuteScalar().ToString());
        }
        /// <summary>
        /// Escapes a text value for use inside a quoted SQL literal
        /// </summary>
        /// <param name="value">value to be escaped</param>
        /// <returns>escaped text, empty for null</returns>
        private static string EscapeSqlText(object value)
        {
            // A null value becomes an empty string, so callers that wrap the result in quotes
            // store '' rather than NULL.
            if (value == null)
            {
                return string.Empty;
            }
            // Doubling each single quote keeps the value inside its literal, e.g. it's becomes
            // it''s; other characters pass unchanged, and non-string values are formatted with
            // ToString.
            return value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// Inserts an SaniDBInfos into an Sani database
        /// </summary>
        /// <param name="saniDBInfo">SaniDBInfo object inheriteting from Part</param>
        /// <returns>number of effect rows</returns>
        public int InsertDBInfo(SaniDBInfo saniDbInfo)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Only the brand name, the country and the two dates are bound as parameters; all
                // other columns are written into the text as literals.
                OleDbParameter created = new OleDbParameter("@Created", OleDbType.Date);
                OleDbParameter updated = new OleDbParameter("@Updated", OleDbType.Date);
                OleDbParameter brandName = new OleDbParameter("@BrandName", OleDbType.VarChar);
                OleDbParameter country = new OleDbParameter("@Country", OleDbType.VarChar);
                                
                created.Value = saniDbInfo.Created;
                updated.Value = saniDbInfo.Updated;
                brandName.Value = saniDbInfo.BrandName;
                country.Value = saniDbInfo.Country;
                

                // OLE DB binds parameters by position, not by name, so this Add order must match
                // the order in which the placeholders appear in the INSERT: BrandName, Created,
                // Updated, Country.
                cmd.Parameters.Add(brandName);
                cmd.Parameters.Add(created);
                cmd.Parameters.Add(updated);
                cmd.Parameters.Add(country);

				// Concatenating an OleDbParameter inserts its ParameterName, e.g. @BrandName, as
				// the placeholder. ReadOnly.ToString() yields True or False, which Access SQL
				// reads as boolean literals, and the Version is written as text such as 1.7.
				cmd.CommandText = @"INSERT INTO [Info] ( [BrandName], BrandID, ReadOnly, VersionStructure, Created, Updated, HomePage, Country, Description, OriginalDrametroID  ) " +
					" VALUES ( " + brandName + ", '" + EscapeSqlText(saniDbInfo.BrandID) + "', " + saniDbInfo.ReadOnly.ToString() + ", '" + saniDbInfo.Version + "', " + created + ", " + updated + ", '" + EscapeSqlText(saniDbInfo.HomePage) + "', " + country + ", '" + EscapeSqlText(saniDbInfo.Description) + "', '" + EscapeSqlText(saniDbInfo.OriginalDrametroID) + "' )";
				cmd.ExecuteNonQuery();

				// The cached info is replaced only after the insert has succeeded; on an exception
				// the previous value stays.
				m_DBInfo = saniDbInfo;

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
        /// Inserts an SaniSeries into an Sani database
        /// </summary>
        /// <param name="series">SaniSeries object</param>
        /// <returns>number of effect rows</returns>
        public int InsertSeries(SaniSeries series)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                OleDbParameter description = new OleDbParameter("@description", OleDbType.VarChar);
                OleDbParameter name = new OleDbParameter("@name", OleDbType.VarChar);

                // A null Description is stored as a database NULL by passing DBNull.Value.
                if (series.Description == null)
                {
                    description.Value = DBNull.Value;
                }
                else
                {
                    description.Value = series.Description;
                }
                // Name has no such check, so a null Name is passed as the parameter value
                // unchanged.
                name.Value = series.Name;

                cmd.Parameters.Add(name);
                cmd.Parameters.Add(description);

                // FolderName goes in as an escaped literal, so a null FolderName is stored as an
                // empty string rather than NULL.
                cmd.CommandText = @"INSERT INTO [Series] ( [Name], [Description], FolderName ) " +
                    " VALUES ( " + name + ", " + description + ", '" + EscapeSqlText(series.FolderName) + "' )";

                // From schema 1.5 a series can carry a group, and then the whole statement is
                // replaced by one that has a SeriesGroupID column; without a group, or on an older
                // file, the column is left out. Only the text changes, so the two parameters added
                // above still match by position.
                if(DBInfo.Version >= new Version(1,5) && series.SeriesGroup!=null)
                cmd.CommandText = @"INSERT INTO [Series] ( [Name], [Description], FolderName, SeriesGroupID ) " +
                    " VALUES ( " + name + ", " + description + ", '" + EscapeSqlText(series.FolderName) + "', " + series.SeriesGroup.SeriesGroupID + ")";

                cmd.ExecuteNonQuery();

                //
                // select created ID
                //
                uint seriesID = SelectIdentity(cmd);
                
                // The new autonumber is written back to the object so that later rows can refer to
                // this series by ID.
                series.SetSeriesID(seriesID);

                // The series is cached under its new ID unless that ID is already present; in that
                // case the cached instance is kept and this object is not stored.
                if (!m_Series.ContainsKey(series.SeriesID))
                {
                    m_Series.Add(series.SeriesID, series);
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

            return 1;
        }
        /// <summary>
        /// Inserts an SaniSeriesGroup into an Sani database
        /// </summary>
        /// <param name="seriesGroup">SaniSeriesGroup object</param>
        /// <returns>number of effect rows</returns>
        public int InsertSeriesGroup(Priteza.Datamodel.Priteza.Datamodel.Sani.SaniSeriesGroup seriesGroup)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                OleDbParameter description = new OleDbParameter("@description", OleDbType.VarChar);
                OleDbParameter name = new OleDbParameter("@name", OleDbType.VarChar);

                // As in InsertSeries, a null Description becomes a database NULL, while Name is
                // passed as it is.
                if (seriesGroup.Description == null)
                {
                    description.Value = DBNull.Value;
                }
                else
                {
                    description.Value = seriesGroup.Description;
                }
                name.Value = seriesGroup.Name;

                cmd.Parameters.Add(name);
                cmd.Parameters.Add(description);
                // Name and Description are both placeholders, added above in the same order in
                // which they appear in the statement.
                cmd.CommandText = @"INSERT INTO [SeriesGroup] ( [Name], [Description] ) " +
                    " VALUES ( " + name + ", " + description + ")";

                cmd.ExecuteNonQuery();

                //
                // select created ID
                //
                uint seriesGroupID = SelectIdentity(cmd);
                // The group's new autonumber is read on the still-open connection and set on the
                // object.
                seriesGroup.SetSeriesGroupID(seriesGroupID);

                // Same caching rule as for series: an existing entry under this ID is kept.
                if (!m_SeriesGroups.ContainsKey(seriesGroup.SeriesGroupID))
                {
                    m_SeriesGroups.Add(seriesGroup.SeriesGroupID, seriesGroup);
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

            return 1;
        }

        /// <summary>
        /// Updates an SaniDBInfo in an Sani database
        /// </summary>
        /// <param name="saniDBInfo"> SaniDBInfo to be updated</param>
        /// <returns>number of effect rows</returns>
        public int UpdateDBInfo(SaniDBInfo saniDbInfo)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                //parameters
                OleDbParameter brandName = new OleDbParameter("@BrandName", OleDbType.VarChar);
                brandName.Value = saniDbInfo.BrandName;
                cmd.Parameters.Add(brandName);

                // Only BrandName and Updated are parameters, added in the order they appear in the
                // SET list; every other value is an escaped literal, so a null Country or
                // Description is stored as an empty string.
                OleDbParameter updated = new OleDbParameter("@Updated", OleDbType.Date);
                updated.Value = saniDbInfo.Updated;
                cmd.Parameters.Add(updated);
				
				// There is no WHERE clause, so the statement sets every row of Info.
				string command=@"UPDATE [Info] Set [BrandName] = " + brandName +
					", BrandID = '" + EscapeSqlText(saniDbInfo.BrandID) + "', ReadOnly = " + saniDbInfo.ReadOnly.ToString() + ", VersionStructure = '" + saniDbInfo.Version +
					"', Updated = " + updated +
					", HomePage = '" + EscapeSqlText(saniDbInfo.HomePage) + "', Country = '" + EscapeSqlText(saniDbInfo.Country) + "', Description = '" + EscapeSqlText(saniDbInfo.Description) + "' " ;
				
				// The version tested here is the passed object's own, not DBInfo's, and the test
				// is strictly greater. At 1.8 the DeepLink columns are left out, at 1.9 they are
				// added, and LastCompactSize is added only above 1.9. Version(1,8,0) already
				// compares greater than Version(1,8).
				if (saniDbInfo.Version > new Version(1, 8))
				{
					command += ", DeepLink = '" + EscapeSqlText(saniDbInfo.DeepLink) + "', DeepLinkLogin = '" + EscapeSqlText(saniDbInfo.DeepLinkLogin) + "', DeepLinkPassword = '" + EscapeSqlText(saniDbInfo.DeepLinkPassword) + "' ";
				}

                if (saniDbInfo.Version > new Version(1, 9))
                {
                    command += ", LastCompactSize = " + saniDbInfo.LastCompactSize + " ";
                }
				
				cmd.CommandText = command;
                cmd.ExecuteNonQuery();

				// The cache is replaced only after the update has run without an exception.
				m_DBInfo = saniDbInfo;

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
        /// Updates an SaniSeries in an Sani database
        /// </summary>
        /// <param name="series"> SaniSeries to be updated </param>
        /// <returns>number of effect rows</returns>
        public int UpdateSeries(SaniSeries series)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Unlike InsertSeries, every value here is an escaped literal, so a null
                // Description becomes an empty string instead of NULL. A SeriesID with no matching
                // row updates nothing and still returns 1.
                cmd.CommandText = @"UPDATE [Series] Set [Name] = '" + EscapeSqlText(series.Name) +
                    "', [Description] = '" + EscapeSqlText(series.Description) +
                    "', [FolderName] = '" + EscapeSqlText(series.FolderName) + "'" +
                    "  WHERE SeriesID = " + series.SeriesID;

                cmd.ExecuteNonQuery();

                // The cached instance, if present, receives Name and Description; FolderName is
                // written to the table only. If the passed object is itself the cached one, the
                // copy changes nothing.
                if (m_Series.ContainsKey(series.SeriesID))
                {
                    m_Series[series.SeriesID].Name = series.Name;
                    m_Series[series.SeriesID].Description = series.Description;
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

            return 1;
        }
        /// <summary>
        /// Updates an SaniSeriesGroup in an Sani database
        /// </summary>
        /// <param name="seriesGroup"> SaniSeriesGroup to be updated </param>
        /// <returns>number of effect rows</returns>
        public int UpdateSeriesGroup(Priteza.Datamodel.Priteza.Datamodel.Sani.SaniSeriesGroup seriesGroup)
        {
            OpenConnection();
            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Both texts are escaped literals, so null values are stored as empty strings; an
                // unknown SeriesGroupID updates no row.
                cmd.CommandText = @"UPDATE [SeriesGroup] Set [Name] = '" + EscapeSqlText(seriesGroup.Name) +
                    "', [Description] = '" + EscapeSqlText(seriesGroup.Description) + "'" +
                    "  WHERE SeriesGroupID = " + seriesGroup.SeriesGroupID;

                cmd.ExecuteNonQuery();

                // Only Name and Description of the cached group are refreshed, and only when the
                // ID is cached.
                if (m_SeriesGroups.ContainsKey(seriesGroup.SeriesGroupID))
                {
                    m_SeriesGroups[seriesGroup.SeriesGroupID].Name = seriesGroup.Name;
                    m_SeriesGroups[seriesGroup.SeriesGroupID].Description = seriesGroup.Description;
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

            return 1;
        }
         /// <summary>
        /// Updates an SaniObject in an Sani database
        /// </summary>
        /// <param name="saniObject">SaniObject to be updated</param>
        /// <returns>number of effect rows</returns>
        public int UpdateSaniObject(SaniObject saniObject)
        {
            OpenConnection();
            // result keeps the row count from ExecuteNonQuery, so this method, unlike most here,
            // returns 0 when no row has the object's ID.
            int result = 0;

            try
            {

                DbCommand cmd = m_saniConnection.CreateCommand();

                //parameters
                OleDbParameter description = new OleDbParameter("@Description", OleDbType.VarChar);
                OleDbParameter name = new OleDbParameter("@Name", OleDbType.VarChar);
                OleDbParameter updated = new OleDbParameter("@Updated", OleDbType.Date);

                // A null Description is sent as a database NULL.
                if (saniObject.Description == null)
                {
                    description.Value = DBNull.Value;
                }
                else
                {
                    description.Value = saniObject.Description;
                }
                name.Value = saniObject.Name;
                // Updated is the current local time of this machine, not a value taken from the
                // object.
                updated.Value = DateTime.Now;

                // The Add order name, description, updated follows the order of the placeholders
                // in the SET list below, which is how OLE DB matches them.
                cmd.Parameters.Add(name);
                cmd.Parameters.Add(description);
                cmd.Parameters.Add(updated);

                // The in-memory Version is raised before the statement runs and is not reset if it
                // throws; the SET list below does not write it.
                saniObject.Version++;

                // SeriesID is read through Series, so an object whose Series is null throws before
                // anything is executed.
                cmd.CommandText = @"UPDATE [Object] SET " +
                    "   SeriesID =  " + saniObject.Series.SeriesID + "," +
                    "   ObjectTypeID = '" + saniObject.ObjectTypeID + "'," +
                    "   OrderNumber = '" + EscapeSqlText(saniObject.OrderNumber) + "'," +
                    "   [Name] = " + name + "," +
                    "   [Description] = " + description + "," +
                    "   Width = " + ValueToString(saniObject.Width) + "," +
                    "   Height = " + ValueToString(saniObject.Height) + "," +
                    "   Thickness = " + ValueToString(saniObject.Thickness) + "," +
                    "   MountingHeight = " + ValueToString(saniObject.MountingHeight) + "," +
                    "   MountingPivotLocation = " + ValueToString(saniObject.MountingPivotLocation) + "," +
                    "   DefaultWallDistance = " + ValueToString(saniObject.DefaultWallDistance) + "," +
                    "   LayingHeight = " + ValueToString(saniObject.LayingHeight) + "," +
                    "   Visible = " + saniObject.Visible.ToString() + "," +
                    "   [Updated] = " + updated;

                // The EAN column exists from schema 1.6, judged by the open database's DBInfo; it
                // is appended before the WHERE clause so it stays part of the SET list.
                if (DBInfo.Version >= new Version(1, 6))
                {
                    cmd.CommandText += ", EAN = '" + EscapeSqlText(saniObject.GetEAN()) + "'";
                }
                


                 // The WHERE clause is appended last, after every optional column.
                 cmd.CommandText += " WHERE ObjectID = " + saniObject.ObjectID;

                result = cmd.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return result;
        }
        /// <summary>
        /// Updates an Price in an Sani database
        /// </summary>
        /// <param name="objectID">ObjectID </param>
        /// <param name="orderNumber">OrderNumber</param>
        /// <param name="price">Price</param>
        /// <returns>number of effect rows</returns>
        public int UpdatePrice(uint objectID, string orderNumber, double price)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Only the Price row that matches both the object and the order number changes;
                // other Price rows of the same object keep their values.
                cmd.CommandText = @"UPDATE [Price] SET " +
                    "   Price =  " + ValueToString(price) + " WHERE ObjectID = " + objectID + " AND OrderNumber = '" + EscapeSqlText(orderNumber) + "' ";

                cmd.ExecuteNonQuery();

                // The object row is flagged Modified by ID alone, even when no Price row matched.
                cmd.CommandText = @"UPDATE [Object] SET " +
                   "  Modified =  " + TrueValueIndicator + " WHERE ObjectID = " + objectID;

                cmd.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            // Returns 1 whether or not any row was found.
            return 1;
        }

        /// <summary>
        /// Updates an EAN in an Sani database
        /// </summary>
        /// <param name="objectID">ObjectID </param>
        /// <param name="orderNumber">OrderNumber</param>
        /// <param name="EAN">EAN</param>
        /// <returns>number of effect rows</returns>
        public int UpdateEAN(uint objectID, string orderNumber, string EAN)
        {
            // Files older than 1.8 get no EAN write at all: the method returns 1 before a
            // connection is opened.
            if (DBInfo.Version < new Version(1, 8))
            {
                return 1;
            }
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Sets the EAN on the single Price row matching object and order number.
                cmd.CommandText = @"UPDATE [Price] SET " +
                    "   EAN = '" + EscapeSqlText(EAN) + "' WHERE ObjectID = " + objectID + " AND OrderNumber = '" + EscapeSqlText(orderNumber) + "' ";

                cmd.ExecuteNonQuery();

                // The Object row is also filtered by OrderNumber, so its EAN and Modified flag
                // change only when the object's own order number equals the one passed; any other
                // order number updates only the Price row.
                cmd.CommandText = @"UPDATE [Object] SET " +
                   "  Modified =  " + TrueValueIndicator + ", " +
                   "  EAN = '" + EscapeSqlText(EAN) + "' WHERE ObjectID = " + objectID + " AND OrderNumber = '" + EscapeSqlText(orderNumber) + "' ";

                cmd.ExecuteNonQuery();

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
        /// Updates an Price in an Sani database
        /// </summary>
        /// <param name="objectID">ObjectID </param>
        /// <param name="orderNumber">OrderNumber</param>
        /// <param name="price">Price</param>
        /// <param name="EAN">EAN</param>
        /// <returns>number of effect rows</returns>
        public int UpdatePriceAndEAN(uint objectID, string orderNumber, double price, string EAN)
        {
            // Below 1.8 this falls back to UpdatePrice, so the price is still saved and the EAN is
            // dropped. Example: on a 1.7 file, a call with price 12.5 and an EAN updates only
            // Price. UpdateSaniObject, in contrast, writes the object's EAN from 1.6.
            if (DBInfo.Version < new Version(1, 8))
            {
                return UpdatePrice(objectID, orderNumber, price);
            }
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Price and EAN go into the matching Price row in one statement.
                cmd.CommandText = @"UPDATE [Price] SET " +
                    "   Price =  " + ValueToString(price) + ", " +
                   "   EAN = '" + EscapeSqlText(EAN) + "' WHERE ObjectID = " + objectID + " AND OrderNumber = '" + EscapeSqlText(orderNumber) + "' ";

                cmd.ExecuteNonQuery();

                // As in UpdateEAN, the object's EAN and Modified flag change only when its order
                // number matches the one passed.
                cmd.CommandText = @"UPDATE [Object] SET " +
                   "  Modified =  " + TrueValueIndicator + ", " +
                   "  EAN =  '" + EscapeSqlText(EAN) + "' WHERE ObjectID = " + objectID + " AND OrderNumber = '" + EscapeSqlText(orderNumber) + "' ";

                cmd.ExecuteNonQuery();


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
        /// Updates an VariationGroup in an Sani database
        /// </summary>
        /// <param name="variationGroup">VariationGroup to be updated</param>
        /// <returns>number of effect rows</returns>
        public int UpdateVariationGroup(VariationGroup variationGroup)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // DefaultVariationID and the key are numeric and written as they are; StringID and
                // Description are escaped literals, so null is stored as an empty string.
                cmd.CommandText = @"UPDATE [VariationGroup] SET " +
                    "   DefaultVariationID = " + variationGroup.DefaultVariationID + "," +
                    "   StringID = '" + EscapeSqlText(variationGroup.StringID) + "'," +
                    "   [Description] = '" + EscapeSqlText(variationGroup.Description) + "' " +
                    "  WHERE VariationGroupID = " + variationGroup.VariationGroupID;

                cmd.ExecuteNonQuery();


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
        /// Updates an OrderNumberSchema in an Sani database
        /// </summary>
        /// <param name="orderNumberSchema">OrderNumberSchema to be updated</param>
        /// <returns>number of effect rows</returns>
        public int UpdatetOrderNumberSchema(OrderNumberSchema orderNumberSchema)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();


                // Only Position and Lenght change, and ObjectID and VariationGroupID keep their
                // inserted values; the column name Lenght is bracketed in the spelling the
                // statement expects.
                cmd.CommandText = @"UPDATE OrderNumberSchema SET " +
                    "  [Position] = " + orderNumberSchema.Position + "," +
                    "  [Lenght] = " + orderNumberSchema.Lenght +
                    " WHERE OrderNumberSchemaID = " + orderNumberSchema.OrderNumberSchemaID;

                cmd.ExecuteNonQuery();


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
        /// Updates an OrderNumberPart in an Sani database
        /// </summary>
        /// <param name="orderNumberPart">OrderNumberPart to be updated</param>
        /// <returns>number of effect rows</returns>
        public int UpdateOrderNumberPart(OrderNumberPart orderNumberPart)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // Only the part's text value changes; the links to object, variation group and
                // variation stay as inserted.
                cmd.CommandText = " UPDATE OrderNumberPart SET OrderNumberPart = '" + EscapeSqlText(orderNumberPart.PartValue) + "' WHERE OrderNumberPartID = " + orderNumberPart.OrderNumberPartID;

                cmd.ExecuteNonQuery();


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
        /// Inserts an SaniObject into an Sani Object Library
        /// </summary>
        /// <param name="saniObject">SaniObject to be inserted</param>
        /// <returns>number of effect rows</returns>
        public int InsertSaniObject(SaniObject saniObject)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                //parameters
                OleDbParameter description = new OleDbParameter("@Description", OleDbType.VarChar);
                OleDbParameter name = new OleDbParameter("@Name", OleDbType.VarChar);
                OleDbParameter created = new OleDbParameter("@Created", OleDbType.Date);

                if (saniObject.Description == null)
                {
                    description.Value = DBNull.Value;
                }
                else
                {
                    description.Value = saniObject.Description;
                }
                name.Value = saniObject.Name;
                created.Value = DateTime.Now;

                cmd.Parameters.Add(name);
                cmd.Parameters.Add(description);
                cmd.Parameters.Add(created);

                // A missing GlobalUniqueID is generated here as a GUID in N format, 32 hex digits
                // without hyphens, and set on the object before the insert, so the object keeps it
                // even if the insert then fails.
                if (string.IsNullOrEmpty(saniObject.GlobalUniqueID))
                {
                    saniObject.SetGlobalUniqueID(System.Guid.NewGuid().ToString("N"));
                }

                // The column list and the VALUES list are built in parallel. The EAN column and
                // its value are appended under the same 1.6 check, so their counts stay equal.
                cmd.CommandText = "INSERT INTO [Object] (GlobalUniqueID, SeriesID, ObjectTypeID, OrderNumber, [Name], [Description],  " +
                    "Width, Height, Thickness, MountingHeight, MountingPivotLocation, DefaultWallDistance, LayingHeight,  Visible, IntegrationOriginalFileName, Created, Updated, DrametroObjectID ";
                if (DBInfo.Version >= new Version(1, 6))
                {
                    cmd.CommandText += ", EAN ";
                }

                // The created placeholder serves for both Created and Updated, and Visible is
                // written as True or False.
                cmd.CommandText += " ) " +
                    @" VALUES ( '" + EscapeSqlText(saniObject.GlobalUniqueID) + "', " +
                    saniObject.Series.SeriesID + ", " +
                    saniObject.ObjectTypeID + "," +
                    "'" + EscapeSqlText(saniObject.OrderNumber) + "', " +
                    name + ", " +
                    description + "," +
                    ValueToString(saniObject.Width) + "," +
                    ValueToString(saniObject.Height) + "," +
                    ValueToString(saniObject.Thickness) + "," +
                    ValueToString(saniObject.MountingHeight) + "," +
                    ValueToString(saniObject.MountingPivotLocation) + "," +
                    ValueToString(saniObject.DefaultWallDistance) + "," +
                    ValueToString(saniObject.LayingHeight) + "," +
                    saniObject.Visible.ToString() + ", '" +
                    EscapeSqlText(saniObject.IntegrationOriginalFileName) + "', " +
                    created + ", " + created + ", '" + EscapeSqlText(saniObject.DrametroObjectID) + "' ";


                if (DBInfo.Version >= new Version(1, 6))
                {
                    cmd.CommandText += ", '" + EscapeSqlText(saniObject.GetEAN()) + "'";
                }

                cmd.CommandText += ") ";

                // Parameters are bound in the order name, description, created, matching where
                // those placeholders first appear in VALUES.
                cmd.ExecuteNonQuery();

                //
                // select created ID
                //
                uint objectID = SelectIdentity(cmd);
                // The new ID is set on the object only after the insert succeeds; the method
                // itself returns 1, not the ID.
                saniObject.SetObjectID(objectID);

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
        /// Inserts an Geometry into an Sani object library 
        /// </summary>
        /// <param name="saniGeometry">The geometry to be inserted</param>
        /// <returns>number of effect rows</returns>
        public int InsertGeometry(SaniGeometry saniGeometry)
        {
            OpenConnection();
            // ifs is the mesh that is serialized into the Data column when the geometry stays in
            // the table.
            IndexedFaceSet ifs = saniGeometry.Geometry;

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                cmd.CommandText = "INSERT INTO Geometry ([Data], DoubleSide, CastShadow  ";
                // DataLocationTypeID exists from 1.7; on older files no location is stored and the
                // geometry always goes into Data.
                if (DBInfo.Version >= new Version(1, 7))
                {
                    cmd.CommandText += ", DataLocationTypeID ";
                }
                cmd.CommandText += ")";


                OleDbParameter dataParam = null;

                bool isExternal=false;

                // Geometry is kept outside the table only when the object asks for FilesInDbFolder
                // and the file is 1.7 or newer. Then Data is inserted as NULL through a zero-size
                // parameter, and the file is written once the row exists.
                if (saniGeometry.GeometryLocationTypeID == (uint)SaniGeometry.GeometryLocationTypes.FilesInDbFolder && DBInfo.Version >= new Version(1, 7))
                {
                    dataParam = new OleDbParameter("@data", OleDbType.VarBinary, 0);
                    dataParam.Value = DBNull.Value;
                    cmd.Parameters.Add(dataParam);
                    isExternal = true;
                }
                else
                {


                    // Otherwise the mesh is serialized to memory, and the bytes become the Data
                    // parameter, sized to their exact length.
                    MemoryStream memoryStream = new MemoryStream();
                    ifs.SaveToStream(memoryStream);
                    Byte[] arrayByte = memoryStream.ToArray();

                    dataParam = new OleDbParameter("@data", OleDbType.VarBinary, arrayByte.Length);
                    dataParam.Value = arrayByte;
                    cmd.Parameters.Add(dataParam);
                }


                // DoubleSide and CastShadow are written as True or False literals after the single
                // Data placeholder.
                cmd.CommandText += @" VALUES ( " + dataParam + ", " + saniGeometry.Geometry.IsDoubleSided.ToString() + ", " + saniGeometry.Geometry.CastShadow.ToString();

                if (DBInfo.Version >= new Version(1, 7))
                {
                    uint geometryLocationTypeId = saniGeometry.GeometryLocationTypeID;
                    // Any geometry that ends up in the table is recorded as DatabaseTable,
                    // whatever location type the object asked for; the object's own
                    // GeometryLocationTypeID is left unchanged.
                    if (!isExternal)
                    {
                        geometryLocationTypeId = (uint) SaniGeometry.GeometryLocationTypes.DatabaseTable;
                    }
                    cmd.CommandText += ", " + geometryLocationTypeId.ToString();
                }
                cmd.CommandText += ")";

                cmd.ExecuteNonQuery();

                //
                // select created ID
                //
                uint geometryID = SelectIdentity(cmd);
                // The ID must be set before the file is written, because the file name is built
                // from it.
                saniGeometry.SetGeometryID(geometryID);

                // wenn Externalspeichern
                if (isExternal)
                {
                    // The file goes into a Geometry folder under DatabaseFolder and is named after
                    // the new ID, e.g. ID 42 gives Geometry\42.ifs. A leftover file of that name
                    // is deleted first, and the folder is created on first use.
                    string geometryFolderPath = System.IO.Path.Combine(DatabaseFolder, "Geometry");
                    string geometryPath = System.IO.Path.Combine(geometryFolderPath, saniGeometry.GeometryID + ".ifs");
                    if(File.Exists(geometryPath))
                    {
                        File.Delete(geometryPath);
                    }
                    if(!Directory.Exists(geometryFolderPath))
                    {
                        Directory.CreateDirectory(geometryFolderPath);
                    }

                    // An I/O error while saving is not an OleDbException, so it propagates
                    // unwrapped and the inserted row remains.
                    saniGeometry.Geometry.SaveToFile(geometryPath);
                }




                // Returns the new geometry ID cast to int rather than a row count.
                return (int)geometryID;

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
        /// Inserts an OrderNumberSchema into an Sani Object Library
        /// </summary>
        /// <param name="orderNumberSchema">OrderNumberSchema to be inserted</param>
        /// <returns>number of effect rows</returns>
        public int InsertOrderNumberSchema(OrderNumberSchema orderNumberSchema)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // All four values are numeric and are concatenated directly, with no escaping.
                cmd.CommandText = @"INSERT INTO OrderNumberSchema ([ObjectID], VariationGroupID, [Position], [Lenght]) " +
                    " VALUES ( " + orderNumberSchema.SaniObjectID + ", " + orderNumberSchema.VariationGroupID + "," +
                    orderNumberSchema.Position + "," + orderNumberSchema.Lenght + ")";


                cmd.ExecuteNonQuery();

                //
                // select created ID
                //
                uint orderNumberSchemaID = SelectIdentity(cmd);
                // The new ID is set on the schema object and also returned.
                orderNumberSchema.SetOrderNumberSchemaID(orderNumberSchemaID);

                return (int)orderNumberSchemaID;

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
        /// Inserts an OrderNumberPart into an Sani Object Library
        /// </summary>
        /// <param name="orderNumberPart">OrderNumberPart to be inserted</param>
        /// <returns>number of effect rows</returns>
        public int InsertOrderNumberPart(OrderNumberPart orderNumberPart)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                cmd.CommandText = @"INSERT INTO OrderNumberPart ([ObjectID], VariationGroupID, VariationID, OrderNumberPart) " +
                    " VALUES ( " + orderNumberPart.SaniObjectID + ", " +
                    orderNumberPart.VariationGroupID + ", " + orderNumberPart.VariationID + ", '" + EscapeSqlText(orderNumberPart.PartValue) + "' )";

                cmd.ExecuteNonQuery();

                // The new ID is returned but not set on the passed part, so callers must take it
                // from the return value.
                return (int)SelectIdentity(cmd);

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
        /// Inserts an OrderNumberVariationPartIDs into an Sani Object Library
        /// </summary>
        /// <param name="objectID">objectID </param>
        /// <param name="orderNumber">OrderNumber</param>
        /// <param name="variationPartIDs">VariationPartIDs</param>
        /// <returns>number of effect rows</returns>
        public int InsertOrderNumberVariationPartIDs(uint objectID, string orderNumber, string variationPartIDs)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                // variationPartIDs is stored as a single text value, escaped but neither parsed
                // nor checked.
                cmd.CommandText = @"INSERT INTO OrderNumberToVariationParts ([ObjectID], OrderNumber, OrderNumberPartIDs) " +
                    " VALUES ( " + objectID + ", '" + EscapeSqlText(orderNumber) + "', '" + EscapeSqlText(variationPartIDs) + "' )";

                cmd.ExecuteNonQuery();

                // Returns the autonumber of the new mapping row.
                return (int)SelectIdentity(cmd);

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
        /// Inserts an Transformation into an Sani Object Library
        /// </summary>
        /// <param name="transformation">SaniTransformation to be inserted</param>
        /// <returns>number of effect rows</returns>
        public int InsertTransformation(ITransform3D transformation)
        {
            OpenConnection();

            try
            {
                DbCommand cmd = m_saniConnection.CreateCommand();

                //
                // Make souce stream
                //
                Matrix4D tranformationMatrix = transformation.BuildMatrix();
                // The matrix from BuildMatrix is serialized with BinaryFormatter, so reading it
                // back needs BinaryFormatter and a compatible Matrix4D type.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.MemoryStream memoryStat = new System.IO.MemoryStream();
                binaryFormatter.Serialize(memoryStat, tranformationMatrix);
                byte[] arrayByte = memoryStat.ToArray();

                //
                // Add parameter
                //
                OleDbParameter matrix = new OleDbParameter("@matrix", OleDbType.VarBinary, arrayByte.Length);
                matrix.Value = arrayByte;

                // The serialized bytes are bound as one VarBinary parameter, sized to their
                // length, for the Matrix column.
                cmd.Parameters.Add(matrix);

                cmd.CommandText = @"INSERT INTO Transformation ([Matrix]) " +
                    " VALUES ( " + matrix + ")";

                cmd.ExecuteNonQuery();


                // The identity query runs on the same command while the connection is still open,
                // as in SelectIdentity.
                cmd.CommandText = @"SELECT @@IDENTITY";

                // The scalar is unboxed directly to int instead of being parsed from text as
                // SelectIdentity does, so this succeeds only when the provider returns a boxed
                // Int32.
                return (int)cmd.ExecuteScalar();
                    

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
    }
}
