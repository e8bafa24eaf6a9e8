/*
 * Reads catalogue data from a sanitary database over OleDb: series and series groups, object
 * types, the Info record, order-number schemas and parts, default variations, prices and EANs,
 * object parts and materials. Each public method follows one pattern. It calls OpenConnection,
 * builds a command on m_saniConnection, reads the rows into model objects and calls
 * CloseConnection in a finally block. An OleDbException is wrapped in a SaniDBException, except in
 * GetPrice and GetEAN, which swallow it. Several methods check DBInfo.Version or SupportedVersion
 * first, then either return an empty result or skip columns that older database structures do not
 * have. Private helpers turn a reader row into a series, a series group or an object part, and
 * AddParameter binds values to the positional '?' placeholders.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Data.OleDb;

using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;

using Priteza.Framework.Properties;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using Priteza.Datamodel.Details;
using Priteza.Framework.Sanitary;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.DB.Sani
{
    public partial class SaniMSAccessAdapter : ISaniDBAdapter
    {
        #region Used for Series

        /// <summary>
        /// Returns one SaniSeries per row of the Series table, each tagged with the given
        /// saniDbInfo; an empty table gives an empty list. Each row goes through
        /// GetSaniSeriesFromIDataRecord, so names are replaced by translations and group links are
        /// taken from m_SeriesGroups.
        /// </summary>
        public List<SaniSeries> GetSeries(SaniDBInfo saniDbInfo)
        {
            // OpenConnection sits outside the try, so an error while opening is neither wrapped in
            // SaniDBException nor followed by CloseConnection.
            OpenConnection();
            List<SaniSeries> result = new List<SaniSeries>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                // All columns are selected because GetSaniSeriesFromIDataRecord reads SeriesID,
                // Name, Description and FolderName, and from version 1.5 also SeriesGroupID.
                dbCommand.CommandText = "SELECT * FROM [Series]";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SaniSeries ss = GetSaniSeriesFromIDataRecord(saniDbInfo, reader);
                        result.Add(ss);
                    }
                }
            }
            catch (OleDbException exc)
            {
                // The driver error is wrapped in SaniDBException, and the finally block below
                // still runs, so the connection is closed before the exception reaches the caller.
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Looks up one series by its ID, which is a uint written straight into the SQL text. If no
        /// row matches, the result stays null; if several rows matched, the last one read would
        /// win.
        /// </summary>
        public SaniSeries GetSeries(SaniDBInfo saniDbInfo, uint seriesID)
        {
            OpenConnection();
            SaniSeries result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Series] WHERE SeriesID = " + seriesID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = GetSaniSeriesFromIDataRecord(saniDbInfo, reader);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Finds series by exact name through a bound parameter; a null name is searched as the
        /// empty string. Unlike the other overloads, each series is built with the adapter's own
        /// DBInfo instead of a SaniDBInfo passed in by the caller.
        /// </summary>
        public List<SaniSeries> GetSeries(string seriesName)
        {
            OpenConnection();
            List<SaniSeries> result = new List<SaniSeries>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Series] WHERE Name = ?";
                AddParameter(dbCommand, seriesName ?? string.Empty);
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SaniSeries ss = GetSaniSeriesFromIDataRecord(DBInfo, reader);
                        result.Add(ss);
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
                CloseConnection();
            }
            return result;
        }
        #endregion

        #region for Series Group

        /// <summary>
        /// Loads every row of SeriesGroup. A structure older than 1.5 returns an empty list before
        /// any connection is opened; for example, a SupportedVersion of 1.4 gives zero groups.
        /// </summary>
        public List<SaniSeriesGroup> GetSeriesGroups()
        {
            List<SaniSeriesGroup> groups = new List<SaniSeriesGroup>();
            if (SupportedVersion < new Version(1,5))
            {
                return groups;
            }
            OpenConnection();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                // Only these three columns are selected, and they are exactly the ones
                // GetSaniSeriesGroupFromIDataReader reads.
                dbCommand.CommandText = "SELECT [SeriesGroupID], [Name], [Description] FROM [SeriesGroup]";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SaniSeriesGroup ssg = GetSaniSeriesGroupFromIDataReader(reader);
                        groups.Add(ssg);
                    }
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return groups;
        }

        #endregion

        /// <summary>
        /// Maps the current Series row. Name is required, while a null Description or FolderName
        /// becomes an empty string. A non-empty result from GetSeriesTranslation for the series ID
        /// replaces the stored name; it is called while the reader is still positioned on this row.
        /// </summary>
        private SaniSeries GetSaniSeriesFromIDataRecord(SaniDBInfo saniDb, IDataReader reader)
        {
            var saniSeriesID = Convert.ToUInt32(reader["SeriesID"]);

            var name = Convert.ToString(reader["Name"]);
            var description = "";
            if (reader["Description"] != DBNull.Value)
                description = Convert.ToString(reader["Description"]);

            var folderName = "";
            if (reader["FolderName"] != DBNull.Value)
                folderName = Convert.ToString(reader["FolderName"]);

            string translation = GetSeriesTranslation(saniSeriesID);
            if (!String.IsNullOrEmpty(translation))
            {
                name = translation;
            }

            SaniSeries result = new SaniSeries(saniSeriesID, name, saniDb);
            result.Description = description;
            result.FolderName = folderName;
            // SeriesGroupID is read only for database version 1.5 or later; for older versions
            // SeriesGroup is left unset.
            if (DBInfo.Version >= new Version(1, 5))
            {
                object id = reader["SeriesGroupID"];
                if (id != DBNull.Value)
                {
                    UInt32 pID = Convert.ToUInt32(id);
                    // A group ID not present in m_SeriesGroups leaves SeriesGroup unset instead
                    // of failing, so groups must be loaded before series for the link to be made.
                    if (m_SeriesGroups.ContainsKey(pID))
                    {
                        result.SeriesGroup = m_SeriesGroups[pID];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the current SeriesGroup row. A null Description becomes an empty string, and the
        /// group is tied to the adapter's DBInfo.
        /// </summary>
        private SaniSeriesGroup GetSaniSeriesGroupFromIDataReader(IDataReader reader)
        {
            UInt32 saniSeriesGroupID = Convert.ToUInt32(reader["SeriesGroupID"]);
            string name = Convert.ToString(reader["Name"]);
            string description = "";
            if (reader["Description"] != DBNull.Value)
                description = Convert.ToString(reader["Description"]);

            SaniSeriesGroup result = new SaniSeriesGroup(saniSeriesGroupID, name,DBInfo);
            result.Description = description;

            return result;
        }

        #region Used for ObjectType

        /// <summary>
        /// Lists the distinct object type IDs used in the Object table, since GROUP BY collapses
        /// repeats: rows with type IDs 3, 3 and 7 give two entries. Each ID is resolved through
        /// SanitaryObjectTypeManager.Instance rather than read from this database.
        /// </summary>
        public List<SanitaryObjectType> GetObjectTypes(SaniDBInfo saniDbInfo)
        {
            OpenConnection();
            List<SanitaryObjectType> result = new List<SanitaryObjectType>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = " SELECT [Object].[ObjectTypeID] FROM [Object] GROUP BY [ObjectTypeID] ";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = Convert.ToUInt32(reader["ObjectTypeID"]);
                        SanitaryObjectType objT = SanitaryObjectTypeManager.Instance.GetObjectType(id);
                        result.Add(objT);
                    }
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Builds the SaniDBInfo from the Info table. With no row the result is null, and with
        /// several rows the last one read wins. Convert.ToDateTime and Convert.ToBoolean throw on a
        /// null Created, Updated or ReadOnly value. That exception is not an OleDbException, so it
        /// passes the catch unwrapped.
        /// </summary>
        public SaniDBInfo GetSaniDBInfo()
        {
            OpenConnection();
            SaniDBInfo saniDbInfo = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Info]";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string brandID = Convert.ToString(reader["BrandID"]);
                        string brandName = Convert.ToString(reader["BrandName"]);
                        bool readOnly = Convert.ToBoolean(reader["ReadOnly"]);
                        string versionStructure = Convert.ToString(reader["VersionStructure"]);
                        DateTime created = Convert.ToDateTime(reader["Created"]);
                        DateTime updated = Convert.ToDateTime(reader["Updated"]);
                        string homePage = Convert.ToString(reader["HomePage"]);
                        string country = Convert.ToString(reader["Country"]);
                        string description = Convert.ToString(reader["Description"]);
                        string originalDrametroID = Convert.ToString(reader["OriginalDrametroID"]);
                        
                        // The stored brand name is kept as brandNameOriginal, and a non-empty
                        // translation from GetBarandNameTranslation(1) replaces the displayed
                        // brandName.
                        string translation = GetBarandNameTranslation(1);
                        string brandNameOriginal = brandName;
                        if (!String.IsNullOrEmpty(translation))
                        {
                            brandName = translation;                                
                        }

                        // VersionStructure decides which of the later columns are read. Text that
                        // does not parse, including the empty string Convert.ToString gives for a
                        // null value, falls back to 1.0, so no versioned column is read.
                        Version version = null;
                        if(!Version.TryParse(versionStructure,out version))
                        {
                            version = new Version(1,0);
                        }


                        string deepLink = string.Empty;
                        string deepLinkLogin = string.Empty;
                        string deepLinkPassword = string.Empty;
                        // The test is strict and uses System.Version ordering. "1.8" equals
                        // Version(1,8), so it skips the deep-link columns. "1.8.0" has a build of
                        // 0, which ranks above the undefined build of Version(1,8), so it reads
                        // them.
                        if(version > new Version(1,8))
                        {
                            deepLink = Convert.ToString(reader["DeepLink"]);
                            deepLinkLogin = Convert.ToString(reader["DeepLinkLogin"]);
                            deepLinkPassword = Convert.ToString(reader["DeepLinkPassword"]);
                        }

                        int lastCompactSize = 0;
                        // LastCompactSize is read only for versions above 1.9. For example, "1.10"
                        // parses to minor version 10 and qualifies; otherwise the value stays 0.
                        if(version > new Version(1,9))
                        {
                            lastCompactSize = Convert.ToInt32(reader["LastCompactSize"]);
                        }
                        

                        saniDbInfo = new SaniDBInfo(brandID, brandName, brandNameOriginal, readOnly,
                                                          version, created, updated, homePage,
                                                          country, description, deepLink, deepLinkLogin, deepLinkPassword);
                        saniDbInfo.OriginalDrametroID = originalDrametroID;
                        saniDbInfo.LastCompactSize = lastCompactSize;
                    }
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return saniDbInfo;
        }

        #region Used for OrderNumberSchema

        /// <summary>
        /// Returns the order-number schema rows of one object, each with its variation group,
        /// Position and length. The column name Lenght must be kept exactly as spelled in the
        /// table. No ORDER BY is applied, so rows arrive in whatever order the database yields
        /// them.
        /// </summary>
        public List<OrderNumberSchema> GetOrderNumberSchema(uint objectID)
        {
            OpenConnection();
            List<OrderNumberSchema> result = new List<OrderNumberSchema>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [OrderNumberSchema] WHERE ObjectID = " + objectID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var orderNumberSchemaID = Convert.ToUInt32(reader["OrderNumberSchemaID"]);
                        var variationGroupID = Convert.ToUInt32(reader["VariationGroupID"]);
                        var position = Convert.ToInt32(reader["Position"]);
                        var lenght = Convert.ToInt32(reader["Lenght"]);                        
                        OrderNumberSchema ons = new OrderNumberSchema(orderNumberSchemaID, objectID,
                                                                      variationGroupID,
                                                                      position, lenght);
                        result.Add(ons);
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
                CloseConnection();
            }

            return result;
            
        }

        /// <summary>
        /// Reads the whole OrderNumberSchema table in one query and groups the rows by object. The
        /// key is the object ID as decimal text: ObjectID 42 goes under "42", so lookups must use
        /// the same string form.
        /// </summary>
        public Dictionary<string, List<OrderNumberSchema>> GetAllOrderNumberSchema()
        {
            OpenConnection();
            Dictionary<string, List<OrderNumberSchema>> result = new Dictionary<string, List<OrderNumberSchema>>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [OrderNumberSchema]";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var objectID = Convert.ToUInt32(reader["ObjectID"]);
                        var orderNumberSchemaID = Convert.ToUInt32(reader["OrderNumberSchemaID"]);
                        var variationGroupID = Convert.ToUInt32(reader["VariationGroupID"]);
                        var position = Convert.ToInt32(reader["Position"]);
                        var lenght = Convert.ToInt32(reader["Lenght"]);
                        OrderNumberSchema ons = new OrderNumberSchema(orderNumberSchemaID, objectID,
                                                                      variationGroupID,
                                                                      position, lenght);
                        string key = objectID.ToString();
                        // The first row of an object creates its list and later rows append to it,
                        // so each list keeps the reader's row order.
                        if (!result.ContainsKey(key))
                        {
                            result.Add(key, new List<OrderNumberSchema>());
                        }
                        result[key].Add(ons);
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
                CloseConnection();
            }

            return result;

        }

        #endregion

        #region Used for OrderNumberPart

        /// <summary>
        /// Returns the OrderNumberPart text for one object, variation group and variation. It is
        /// null when no row matches, and it is the last row read if several match.
        /// </summary>
        public string GetOrderNumberPart(uint objectID, uint variationGroupID, uint variationID)
        {
            OpenConnection();
            string result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [OrderNumberPart] WHERE ObjectID = " + objectID +
                                        " AND VariationGroupID = " + variationGroupID + " AND VariationID = " +
                                        variationID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = Convert.ToString(reader["OrderNumberPart"]);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Runs the same lookup as GetOrderNumberPart but returns the row's OrderNumberPartID; -1
        /// means that no row matched.
        /// </summary>
        public int GetOrderNumberPartID(uint objectID, uint variationGroupID, uint variationID)
        {
            OpenConnection();
            int result = -1;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = @"SELECT * FROM [OrderNumberPart] WHERE ObjectID = " + objectID +
                                        " AND VariationGroupID = " + variationGroupID + " AND VariationID = " +
                                        variationID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = Convert.ToInt32(reader["OrderNumberPartID"]);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Lists every order-number part of one object within one variation group, one
        /// OrderNumberPart per variation row; no match gives an empty list.
        /// </summary>
        public List<OrderNumberPart> GetOrderNumberParts(uint objectID, uint variationGroupID)
        {
            OpenConnection();
            List<OrderNumberPart> result = new List<OrderNumberPart>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [OrderNumberPart] WHERE ObjectID = " + objectID +
                                        " AND  VariationGroupID = " + variationGroupID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var orderNumberPartID = Convert.ToUInt32(reader["OrderNumberPartID"]);
                        var variationID = Convert.ToUInt32(reader["VariationID"]);
                        var orderNumberPart = Convert.ToString(reader["OrderNumberPart"]);
                        OrderNumberPart onp = new OrderNumberPart(orderNumberPartID, objectID, variationGroupID,
                                                                  variationID, orderNumberPart);
                        result.Add(onp);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Reads DefaultOrderNumberPart from VariationToGroup for a variation within a group, with
        /// no object involved. It is null when no row matches.
        /// </summary>
        public string GetDefaultOrderNumberPart(uint variationGroupID, uint variationID)
        {
            OpenConnection();
            string result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = @"SELECT * FROM [VariationToGroup] WHERE VariationGroupID = " + variationGroupID +
                                        " AND VariationID = " + variationID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = Convert.ToString(reader["DefaultOrderNumberPart"]);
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
                CloseConnection();
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Finds the objects whose stored order numbers contain the given text. A structure older
        /// than 1.3 returns an empty list without opening the connection.
        /// </summary>
        public List<UInt32> GetObjectIDsInVariationOrderNumbers(string orderNumber)
        {
            List<UInt32> result = new List<UInt32>();
            if (DBInfo.Version < new Version(1, 3)) return result;

            OpenConnection();            
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT [ObjectID] FROM OrderNumberToVariationParts WHERE OrderNumber Like ?  Group By [ObjectID]";
                // The value is wrapped in % wildcards, so "AB12" becomes "%AB12%" and matches
                // anywhere in OrderNumber; a null orderNumber becomes "%%". GROUP BY returns each
                // ObjectID once.
                AddParameter(dbCommand, "%" + orderNumber + "%");
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = Convert.ToUInt32(reader["ObjectID"]);
                        result.Add(id);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Resolves an object's full order number to the variation chosen in each variation group.
        /// The result maps variation group ID to variation ID and is built with two queries on one
        /// command. A structure older than 1.3 returns an empty map.
        /// </summary>
        public Dictionary<UInt32,UInt32> GetVariationIDsOfObject(uint objectID, string orderNumber)
        {
            Dictionary<UInt32, UInt32> result = new Dictionary<uint, uint>();
            if (DBInfo.Version < new Version(1, 3)) return result;

            OpenConnection();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT OrderNumberPartIDs FROM OrderNumberToVariationParts WHERE [ObjectID] = " + objectID +
                                        " AND  OrderNumber = ? ";
                AddParameter(dbCommand, orderNumber ?? string.Empty);
                // OrderNumberPartIDs holds a list of part IDs as text. If several rows match, the
                // last row's list is used; no row, or an empty value, leaves the map empty.
                string parts = string.Empty;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        parts = Convert.ToString(reader["OrderNumberPartIDs"]);                        
                    }
                    reader.Close();
                }
                if (!string.IsNullOrEmpty(parts))
                {
                    // The second statement has no placeholder, so the bound order number is
                    // cleared before the command is reused. The stored list is inserted as-is into
                    // the IN clause: "12,15" gives "IN (12,15 )".
                    dbCommand.Parameters.Clear();
                    dbCommand.CommandText = "SELECT * FROM [OrderNumberPart] WHERE OrderNumberPartID In (" + parts + " ) ";
                    using (var reader = dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var variationGroupID = Convert.ToUInt32(reader["VariationGroupID"]);
                            var variationID = Convert.ToUInt32(reader["VariationID"]);
                            // Add throws ArgumentException if two listed parts share a variation
                            // group. That is not an OleDbException, so it passes the catch
                            // unwrapped, while the finally block still closes the connection.
                            result.Add(variationGroupID, variationID);
                        }
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        #region Used for DefaultVariationID

        /// <summary>
        /// Collects the default variation of each variation group that an object uses, keyed by
        /// group ID. The groups come from InternalObjectConnection and from ObjectPartGroup rows of
        /// the Variation type. From version 1.1, root DependentVariation rows add their parent
        /// groups as well.
        /// </summary>
        public Dictionary<uint, uint> GetDefaultVariationIDs(uint saniObjectID)
        {
            OpenConnection();
            Dictionary<uint, uint> result = new Dictionary<uint, uint>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                string sqlStatement = " SELECT VariationGroup.VariationGroupID, VariationGroup.DefaultVariationID " +
                                      " FROM  InternalObjectConnection, " +
                                      " VariationGroup " +
                                      " WHERE " +
                                      " InternalObjectConnection.VariationGroupID = VariationGroup.VariationGroupID " +
                                      " AND " +
                                      " InternalObjectConnection.ObjectID = " + saniObjectID +
                                      " UNION " +
                                      " SELECT VariationGroup.VariationGroupID, VariationGroup.DefaultVariationID " +
                                      " FROM  ObjectPartGroup, VariationGroup " +
                                      " WHERE  ObjectPartGroup.VariationGroupID = VariationGroup.VariationGroupID " +
                                      " AND " +
                                      " ObjectPartGroup.ObjectID = " + saniObjectID +
                                      " AND " +
                                      " ObjectPartGroup.ObjectPartGroupTypeID = " + (int)ObjectPartGroupTypes.Variation;
                // Structures of version 1.1 and later get a third UNION branch; TrueValueIndicator
                // supplies the literal that matches a true Root value.
                if (DBInfo.Version >= new Version(1, 1))
                {
                    sqlStatement += " UNION " +
                                      " SELECT VariationGroup.VariationGroupID, VariationGroup.DefaultVariationID " +
                                      " FROM  DependentVariation, VariationGroup " +
                                      " WHERE  DependentVariation.ParentVariationGroupID = VariationGroup.VariationGroupID " +
                                      " AND  DependentVariation.Root = " + TrueValueIndicator +
                                      " AND " +
                                      " DependentVariation.ObjectID = " + saniObjectID;
                }
                dbCommand.CommandText = sqlStatement;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var variationGroupID = Convert.ToUInt32(reader["VariationGroupID"]);
                        var variationID = reader["DefaultVariationID"];
                        // A null DefaultVariationID maps to 0, so 0 in the result means the group
                        // has no stored default.
                        uint defaultID = 0;
                        if (variationID != DBNull.Value)
                        {
                            defaultID = Convert.ToUInt32(variationID);
                        }
                        // UNION already drops identical rows. If a group ID still appears twice,
                        // the ContainsKey guard keeps the first value read instead of throwing on
                        // a duplicate key.
                        if (!result.ContainsKey(variationGroupID))
                        {
                            result.Add(variationGroupID, defaultID);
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
                CloseConnection();
            }

            return result;
        }

        #endregion

        #region Used for Price

        /// <summary>
        /// Returns the price stored for an object and order number. It is null when no row matches
        /// or the Price column is null; with several matching rows, the last non-null price wins.
        /// </summary>
        public double? GetPrice(uint objectID, string orderNumber)
        {
            OpenConnection();

            double? result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Price] WHERE ObjectID = " + objectID +
                                        " AND OrderNumber = ?";
                AddParameter(dbCommand, orderNumber ?? string.Empty);
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object price = reader["Price"];
                        if (!(price is DBNull))
                        {
                            // InvariantCulture fixes the decimal separator if the provider returns
                            // the price as text, so "12.5" reads as 12.5 whatever the machine
                            // culture.
                            result = Convert.ToDouble(price, CultureInfo.InvariantCulture);
                        }
                    }
                    reader.Close();
                }
            }
            catch (OleDbException)
            {
            }
            finally
            {
                CloseConnection();
            }
            // The OleDbException above is caught and dropped, so a failed query returns null
            // instead of throwing as most methods here do.
            return result;
        }

        /// <summary>
        /// Before version 1.8, the EAN is taken from the object itself through GetSaniObject
        /// instead of from the Price table.
        /// </summary>
        public string GetEAN(uint objectID, string orderNumber)
        {
            if (DBInfo.Version < new Version(1, 8))
            {
                return GetSaniObject(objectID).GetEAN();
            }

            OpenConnection();

            // The empty string is returned when no row matches or the query fails, since the
            // OleDbException is not rethrown. A matching row with a null EAN gives null, because
            // 'as string' turns DBNull into null.
            string result = string.Empty;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Price] WHERE ObjectID = " + objectID +
                                        " AND OrderNumber = ? ";
                AddParameter(dbCommand, orderNumber ?? string.Empty);
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = reader["EAN"] as string;
                    }
                    reader.Close();
                }
            }
            catch (OleDbException)
            {
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Returns each Price row that has a value as a SaniPrice, and resolves its currency code
        /// with Currency.FromCode.
        /// </summary>
        public List<SaniPrice> GetPrices()
        {
            OpenConnection();
            List<SaniPrice> result = new List<SaniPrice>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM [Price] ";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var priceID = Convert.ToUInt32(reader["PriceID"]);
                        var objectID = Convert.ToUInt32(reader["ObjectID"]);
                        object priceValue = reader["Price"];
                        // A row without a price has nothing to list, as in GetPrice.
                        if (priceValue is DBNull) continue;
                        // Unlike GetPrice, no culture is passed here, so a price returned as text
                        // would be parsed with the current culture.
                        var price = Convert.ToDouble(priceValue);
                        var orderNumber = Convert.ToString(reader["OrderNumber"]);
                        var currency = Convert.ToString(reader["Currency"]);
                        SaniPrice sp = new SaniPrice(priceID, objectID, orderNumber, price, Currency.FromCode(currency));
                        result.Add(sp);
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
                CloseConnection();
            }
            return result;
        }

        #endregion

        #region Used for ObjectPart

        /// <summary>
        /// Loads all parts of one object, each joined to its geometry and material, with the effect
        /// optional. Material is an inner join, so a part whose MaterialID has no Material row is
        /// left out. A missing effect only leaves the effect columns null for CreateSaniEffect.
        /// </summary>
        public List<ObjectPart> GetObjectParts(uint saniObjectID)
        {
            OpenConnection();
            List<ObjectPart> result = new List<ObjectPart>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                // The select list must keep the ObjectPartName alias and the Geometry, material
                // and effect columns, because GetObjectPartFromDataReader reads them by those
                // names.
                dbCommand.CommandText = @" SELECT ObjectPart.ObjectID, ObjectPart.ObjectPartID, ObjectPart.[Name] as ObjectPartName, " +
                                        @" Geometry.*, " + DBMaterialSelectClause() + ", " + DBEffectSelectClause() +
                                        " FROM " +
                                        "((ObjectPart " +
                                        "  INNER JOIN Geometry ON Geometry.GeometryID = ObjectPart.GeometryID) " +
                                        "   INNER JOIN Material ON Material.MaterialID = ObjectPart.MaterialID) " +
                                        "      LEFT JOIN Effect ON Effect.EffectID = ObjectPart.EffectID " +
                                        " WHERE ObjectPart.ObjectID = " + saniObjectID;
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ObjectPart op = GetObjectPartFromDataReader(reader);
                        result.Add(op);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Builds an ObjectPart from a row of either part query. CastShadow is read only from
        /// version 1.1 and is false before that. DataLocationTypeID is read only from version 1.7;
        /// a null value or an older version gives 0.
        /// </summary>
        private ObjectPart GetObjectPartFromDataReader(IDataReader reader)
        {
            var objectID = Convert.ToUInt32(reader["ObjectID"]);
            var objectPartID = Convert.ToUInt32(reader["ObjectPartID"]);
            var name = Convert.ToString(reader["ObjectPartName"]);

            var geometryID = Convert.ToUInt32(reader["GeometryID"]);
            bool doubleSide = Convert.ToBoolean(reader["DoubleSide"]);
            bool castShadow = false;
            if (DBInfo.Version >= new Version(1, 1))
            {
                castShadow = Convert.ToBoolean(reader["CastShadow"]);
            }
            IndexedFaceSet ifs = null;
            uint dataLocationID = 0;
            if (DBInfo.Version >= new Version(1, 7))
            {
                object dyaLocationO = reader["DataLocationTypeID"];
                if (dyaLocationO != DBNull.Value)
                {
                    dataLocationID = Convert.ToUInt32(dyaLocationO);
                }
            }
            // The geometry is created with a null IndexedFaceSet; only its ID and data location
            // come from the row.
            SaniGeometry saniGeometry = new SaniGeometry(geometryID, ifs, dataLocationID);

            SaniMaterial material = CreateSaniMaterial(reader);
            ObjectPart result = new ObjectPart(objectPartID, name, objectID, saniGeometry, material);
            result.SaniEffect = CreateSaniEffect(reader);
            return result;
        }

        /// <summary>
        /// Loads the parts that belong to one object part group through ObjectPartToGroup. It
        /// selects the same columns as GetObjectParts so that both can feed
        /// GetObjectPartFromDataReader.
        /// </summary>
        public List<ObjectPart> GetObjectPartsOfObjectPatGroup(uint objectPartGroupID)
        {
            OpenConnection();
            List<ObjectPart> result = new List<ObjectPart>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                // The nested parentheses follow the Access SQL rule that several joins in one FROM
                // clause must be grouped two at a time.
                dbCommand.CommandText = @" SELECT ObjectPart.ObjectID, ObjectPart.ObjectPartID, ObjectPart.[Name] as ObjectPartName, " +
                                        @" Geometry.*, " + DBMaterialSelectClause() + ", " + DBEffectSelectClause() +
                                        " FROM " +
                                        "((((ObjectPartGroup " +
                                        " INNER JOIN ObjectPartToGroup ON ObjectPartGroup.ObjectPartGroupID = ObjectPartToGroup.ObjectPartGroupID) " +
                                        "   INNER JOIN ObjectPart ON ObjectPartToGroup.ObjectPartID =  ObjectPart.ObjectPartID " +
                                        ") " +
                                        "     INNER JOIN Geometry ON Geometry.GeometryID = ObjectPart.GeometryID " +
                                        ") " +
                                        "       INNER JOIN Material ON Material.MaterialID = ObjectPart.MaterialID " +
                                        ") " +
                                        "         LEFT JOIN Effect ON Effect.EffectID = ObjectPart.EffectID " +
                                        " WHERE ObjectPartGroup.ObjectPartGroupID = " + objectPartGroupID;

                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ObjectPart op = GetObjectPartFromDataReader(reader);
                        result.Add(op);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Reads one material by ID through DBMaterialSelectClause and CreateSaniMaterial; the
        /// result is null when the ID is not found.
        /// </summary>
        public SaniMaterial GetMaterial(uint materialID)
        {
            OpenConnection();
            SaniMaterial result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = @" SELECT "+DBMaterialSelectClause()+" FROM "+
                                        @" Material " +
                                        @" WHERE MaterialID = " + materialID;

                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = CreateSaniMaterial(reader);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Works like the ID overload but matches the Name column through a bound parameter. A null
        /// name is searched as the empty string, and among several materials with the same name the
        /// last row read wins.
        /// </summary>
        public SaniMaterial GetMaterial(string materialName)
        {
            OpenConnection();
            SaniMaterial result = null;
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = @" SELECT " + DBMaterialSelectClause() + " FROM " +
                                        @" Material " +
                                        @" WHERE [Name] = ?";
                AddParameter(dbCommand, materialName ?? string.Empty);

                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result = CreateSaniMaterial(reader);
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
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Returns every row of the Material table as a SaniMaterial, in the order the database
        /// yields them.
        /// </summary>
        public List<SaniMaterial> GetMaterials()
        {
            OpenConnection();
            List<SaniMaterial> result = new List<SaniMaterial>();
            try
            {
                var dbCommand = m_saniConnection.CreateCommand();
                dbCommand.CommandText = @" SELECT  " + DBMaterialSelectClause() + " FROM " +
                                        @" Material ";
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(CreateSaniMaterial(reader));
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
                CloseConnection();
            }
            return result;
        }
        
        #endregion

        /// <summary>
        /// OleDb binds parameters by position, not by name, so calls must follow the order of the
        /// '?' marks in CommandText; each method here binds at most one value.
        /// </summary>
        private static void AddParameter(DbCommand command, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
