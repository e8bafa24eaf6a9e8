/*
 * Writes, deletes and reads rows for object part groups, object parts, geometry, animations,
 * variations, series and materials through OleDb commands on m_saniConnection. Every public method
 * has the same shape: OpenConnection, one or more statements on a single DbCommand, any
 * OleDbException wrapped in SaniDBException, and CloseConnection in finally, so the connection is
 * closed on success and on failure. Some methods call others, such as GetAnimationProperties or
 * DeleteMaterial, while their own connection is open, and those callees open and close the
 * connection themselves. Checks on DBInfo.Version choose the columns in use: SimilarParts from
 * 1.1, and file-based geometry and DataLocationTypeID from 1.7. The link tables ObjectPartToGroup
 * and VariationToGroup are cleared by explicit DELETEs in the methods that remove their parent
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Sani;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Linq.Expressions;
using System.Data.Common;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using System.Data;
using Priteza.Geom3D;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>
    /// SaniMSAccessAdapter  concrete adapterClass
    /// </summary>
    public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
    {
        #region Update

        /// <summary>
        /// UpdateObjectPartGroup
        /// </summary>
        /// <param name="objectPartGroup">objectPartGroup</param>
        /// <returns>1</returns>
        public int UpdateObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            // Rewrites the group row, then replaces its part links wholesale. Every
            // ObjectPartToGroup row of the group is deleted, and one row is inserted per entry in
            // ObjectParts, so the table mirrors the in-memory list, duplicates included. Returns 1
            // whatever the row counts.
            OpenConnection();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();

                // A group with no AnimationProperties is stored with AnimationID 0. Both group
                // readers below treat 0 as no animation and skip GetAnimationProperties.
                var animationID = 0u;
                if (objectPartGroup.AnimationProperties != null)
                    animationID = objectPartGroup.AnimationProperties.AnimationPropertiesID;

                // Only Name travels as a parameter; the IDs are concatenated into the SQL as
                // numbers. OleDb binds parameters by position, so the one @name placeholder pairs
                // with the one parameter added next.
                command.CommandText = " UPDATE ObjectPartGroup SET " +
                    " VariationGroupID  =  " + objectPartGroup.VariationGroupID + ", " +
                " [Name]  =  @name, AnimationID = " + animationID + " WHERE ObjectPartGroupID = " + objectPartGroup.ObjectPartGroupID;
                AddTextParameter(command, "@name", objectPartGroup.Name);

                command.ExecuteNonQuery();
                // The same command object is reused for the DELETE and INSERTs below. Clearing
                // @name keeps it from being sent with statements that have no placeholder for it.
                command.Parameters.Clear();

                // Update the object part to ObjectPartGroup table

                command.CommandText = "DELETE FROM ObjectPartToGroup WHERE ObjectPartGroupID = " + objectPartGroup.ObjectPartGroupID;
                command.ExecuteNonQuery();

                // With an empty ObjectParts list nothing is inserted and the group is left with no
                // links. Example: group 7 with parts 11 and 12 leaves the rows (7,11) and (7,12).
                foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                {
                    command.CommandText = " INSERT INTO ObjectPartToGroup (ObjectPartGroupID, ObjectPartID )" +
                    " VALUES ( " + objectPartGroup.ObjectPartGroupID + ", " +
                    objectPart.ObjectPartID + " )";
                    command.ExecuteNonQuery();
                }

            }
            catch (OleDbException ex)
            {
                // Only OleDbException is wrapped; other exceptions pass through unchanged, and the
                // finally block still closes the connection.
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return 1;
        }

        /// <summary>
        /// UpdateObjectPartGroupName
        /// </summary>
        /// <param name="objectPartGroup">objectPartGroup</param>
        /// <returns>1</returns>
        public int UpdateObjectPartGroupName(ObjectPartGroup objectPartGroup)
        {
            // Changes only the Name column and leaves VariationGroupID, AnimationID and the part
            // links as stored. Returns 1 even when no row has the given ID.
            OpenConnection();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand(); 

                command.CommandText = " UPDATE ObjectPartGroup SET " +
                " [Name]  =  @name WHERE ObjectPartGroupID = " + objectPartGroup.ObjectPartGroupID;
                AddTextParameter(command, "@name", objectPartGroup.Name);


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

        /// <summary>
        /// UpdateObjectPart
        /// </summary>
        /// <param name="objectPart">objectPart</param>
        /// <returns>1</returns>
        public int UpdateObjectPart(ObjectPart objectPart)
        {
            // Rewrites Name, MaterialID, GeometryID and EffectID of one ObjectPart row.
            // SaniMaterial and SaniGeometry must be set because their IDs are read
            // unconditionally. SaniEffect may be null.
            this.OpenConnection();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();
               
                command.CommandText = " UPDATE ObjectPart SET "+
                " [Name]  =  @name , MaterialID = " + objectPart.SaniMaterial.MaterialID
                    + ", GeometryID = " + objectPart.SaniGeometry.GeometryID;
                // This parameter is added before any effect parameter. That matches the
                // left-to-right order of placeholders that OleDb's positional binding relies on.
                AddTextParameter(command, "@name", objectPart.Name);

                if (objectPart.SaniEffect != null)
                {
                    command.CommandText += ", EffectID = " + objectPart.SaniEffect.EffectID;
                }
                else
                {
                    // A null effect is written as NULL through a parameter rather than as a
                    // literal. Concatenating an OleDbParameter appends its ParameterName, so the
                    // SQL reads "EffectID = @effectID". The DBNull value is then bound as the
                    // second positional parameter, after @name.
                    var effectIDParameter = new OleDbParameter("@effectID", OleDbType.Integer);
                    effectIDParameter.Value = DBNull.Value;
                    command.CommandText += ", EffectID = " + effectIDParameter;
                    command.Parameters.Add(effectIDParameter);
                }
                // The WHERE clause goes last so that it follows whichever EffectID form was chosen
                // above.
                command.CommandText += " WHERE ObjectPartID = " + objectPart.ObjectPartID;
                command.ExecuteNonQuery();

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally { this.CloseConnection(); }
            return 1;
        }


        /// <summary>
        /// GetObjectID
        /// </summary>
        /// <param name="orderNumber">orderNumber</param>
        /// <returns>The IDs of the objects with the order number.</returns>
        public List<int> GetObjectID(string orderNumber)
        {
            // Collects every ObjectID whose OrderNumber equals the argument, in the order the
            // reader returns them. An unknown order number yields an empty list.
            OpenConnection();
            var result = new List<int>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = "SELECT ObjectID " +
                                      "FROM [Object] " +
                                      "WHERE OrderNumber = @orderNumber";
                AddTextParameter(command, "@orderNumber", orderNumber);
                // The using block disposes the reader even if a conversion throws. ObjectID must
                // be non-null, because Convert.ToInt32 on DBNull throws InvalidCastException,
                // which is not wrapped.
                using (DbDataReader r = command.ExecuteReader())
                {
                    while (r.Read())
                    {
                        result.Add(Convert.ToInt32(r["ObjectID"]));
                    }
                    r.Close();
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
            return result;
        }

       

        /// <summary>
        /// GetObjectIDForEAN
        /// </summary>
        /// <param name="ean">Ean</param>
        /// <returns>List<int></returns>
        public List<int> GetObjectIDForEAN(string ean)
        {
            // Follows the same pattern as GetObjectID but matches on the EAN column. The list is
            // created before OpenConnection and comes back empty when no row matches.
            var result = new List<int>();
            OpenConnection();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = "SELECT ObjectID" +
                " FROM [Object] WHERE EAN = @ean";
                AddTextParameter(command, "@ean", ean);

                using (DbDataReader r = command.ExecuteReader())
                {
                    while (r.Read())
                    {
                        result.Add(Convert.ToInt32(r["ObjectID"]));
                    }
                    r.Close();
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
            return result;
        }



        /// <summary>
        /// UpdateGeometryOfObjectPart
        /// </summary>
        /// <param name="objectPart">objectPart</param>
        /// <returns>1</returns>
        public int UpdateGeometryOfObjectPart(ObjectPart objectPart)
        {
            // Stores the part's geometry in one of two places. File-located geometry on databases
            // of version 1.7 or later goes to a file beside the database, with Data set to NULL;
            // all other geometry is written into the Geometry.Data column. DoubleSide, CastShadow
            // and, from 1.7, DataLocationTypeID are written in both cases.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();

                command.CommandText = " UPDATE Geometry SET ";

                // Both conditions are required. On databases older than 1.7, even geometry typed
                // FilesInDbFolder is stored inline in the Data column.
                if ((SaniGeometry.GeometryLocationTypes)objectPart.SaniGeometry.GeometryLocationTypeID == SaniGeometry.GeometryLocationTypes.FilesInDbFolder &&
                    DBInfo.Version >= new Version(1, 7))
                {
                    // Data is set to NULL so the row holds no bytes once the file is the source.
                    // Concatenating the parameter appends its name, giving "[Data] = @data".
                    var geometryDataParameter = new OleDbParameter("@data", OleDbType.VarBinary, 0);
                    geometryDataParameter.Value = DBNull.Value;

                    command.CommandText += "  [Data]  =  " + geometryDataParameter;
                    command.Parameters.Add(geometryDataParameter);



                    // Example: GeometryID 42 is saved as <DatabaseFolder>\Geometry\42.ifs. Any
                    // existing file at that path is deleted first, and the folder is created if
                    // absent.
                    var geometryFolder = Path.Combine(DatabaseFolder, "Geometry");
                    var geomFilename = Path.Combine(geometryFolder, objectPart.SaniGeometry.GeometryID + ".ifs");
                    if (File.Exists(geomFilename))
                        File.Delete(geomFilename);
                    if (!Directory.Exists(geometryFolder))
                        Directory.CreateDirectory(geometryFolder);

                    // The file is written before the UPDATE runs, so it is already on disk when
                    // the UPDATE executes, whether or not the UPDATE then succeeds.
                    objectPart.SaniGeometry.Geometry.SaveToFile(geomFilename);
                }
                else
                {
                    // For the inline case, the geometry is serialised to memory and the byte array
                    // becomes a VarBinary parameter sized to the array length.
                    var stream = new MemoryStream();
                    objectPart.SaniGeometry.Geometry.SaveToStream(stream);
                    var streamArray = stream.ToArray();
                    OleDbParameter geometryDataParameter = new OleDbParameter("@data", OleDbType.VarBinary, streamArray.Length);
                    geometryDataParameter.Value = streamArray;


                    command.Parameters.Add(geometryDataParameter);
                    command.CommandText += "  [Data]  =  " + geometryDataParameter;
                    stream.Dispose();
                }


                // bool.ToString yields True or False, and that text is placed in the SQL as a
                // literal.
                command.CommandText += ", DoubleSide = " + objectPart.SaniGeometry.Geometry.IsDoubleSided.ToString();
                command.CommandText += ", CastShadow = " + objectPart.SaniGeometry.Geometry.CastShadow.ToString();
                // Databases before 1.7 have no DataLocationTypeID column, so the column is written
                // only from that version on.
                if (DBInfo.Version >= new Version(1, 7))
                    command.CommandText += ", DataLocationTypeID = " + objectPart.SaniGeometry.GeometryLocationTypeID;

                command.CommandText += " WHERE GeometryID = " + objectPart.SaniGeometry.GeometryID;
                command.ExecuteNonQuery

                    ();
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
        /// UpdateDoubleSide
        /// </summary>
        /// <param name="objectID">objectID</param>
        /// <param name="doubleSide">doubleSide</param>
        /// <returns>1</returns>
        public int UpdateDoubleSide(uint objectID, bool doubleSide)
        {
            // Sets DoubleSide on every Geometry row used by any ObjectPart of the given object. A
            // subquery joins Object and ObjectPart on ObjectID to find them; an object with no
            // parts changes nothing.
            OpenConnection();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();

                command.CommandText = " UPDATE [Geometry] SET " +
                    " DoubleSide = " + doubleSide.ToString() + " WHERE Geometry.GeometryID in (SELECT ObjectPart.GeometryID FROM [Object], ObjectPart WHERE [Object].ObjectID = " + objectID + " AND [Object].ObjectID = ObjectPart.ObjectID )";

                command.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally { this.CloseConnection(); }
            return 1;
        }

        /// <summary>
        /// UpdateDefaultVariationItemInGroup
        /// </summary>
        /// <param name="variationGroupID">variationGroupID</param>
        /// <param name="defaultVariationItemID">defaultVariationItemID</param>
        /// <returns>1</returns>
        public int UpdateDefaultVariationItemInGroup(uint variationGroupID, uint defaultVariationItemID)
        {
            // Sets DefaultVariationID of one VariationGroup row by plain numeric concatenation.
            // Returns 1 whether or not a row matched.
            OpenConnection();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand(); 

                command.CommandText = "UPDATE [VariationGroup] SET     DefaultVariationID = "  + defaultVariationItemID +
                    " WHERE VariationGroupID = "+ variationGroupID;

                command.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally { this.CloseConnection(); }
            return 1;
        }

        #endregion



        #region Remove


        /// <summary>
        /// DeleteObjectPartGroup
        /// </summary>
        /// <param name="objectPartGroup">objectPartGroup</param>
        /// <returns>1</returns>
        public int DeleteObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            // Removes the group row and its ObjectPartToGroup links. For animation groups that
            // carry AnimationProperties, it also removes the referenced Animation row. The
            // ObjectPart rows themselves stay.
            OpenConnection();
            try
            {
   

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " DELETE FROM ObjectPartGroup " +
                    " WHERE ObjectPartGroupID = " + objectPartGroup.ObjectPartGroupID;
                command.ExecuteNonQuery();

                // Delete the object part to ObjectPartGroup table
                command.CommandText = "DELETE FROM ObjectPartToGroup WHERE ObjectPartGroupID = " + objectPartGroup.ObjectPartGroupID;
                command.ExecuteNonQuery();

                // Both checks are needed. Only animation groups drop an Animation row here, and
                // the ID comes from AnimationProperties, which may be null.
                if (objectPartGroup.Type == ObjectPartGroupTypes.Animation && objectPartGroup.AnimationProperties != null)
                {
                    command.CommandText = "DELETE FROM Animation WHERE AnimationID = " + objectPartGroup.AnimationProperties.AnimationPropertiesID;
                    command.ExecuteNonQuery();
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
        /// DeleteObjectPart
        /// </summary>
        /// <param name="objectPart">objectPart</param>
        /// <returns>1</returns>
        public int DeleteObjectPart(ObjectPart objectPart)
        {
            // Deletes one part together with its geometry and its group links. The Geometry DELETE
            // finds its GeometryID through a subquery on ObjectPart, so it has to run while the
            // ObjectPart row still exists.
            this.OpenConnection();
            try
            {


                DbCommand command = this.m_saniConnection.CreateCommand();

                // On databases of version 1.7 or later, DeleteGeomrtry is called before any row is
                // removed, and only when the part has a SaniGeometry.
                if (DBInfo.Version >= new Version(1, 7) && objectPart.SaniGeometry != null)
                {
                    DeleteGeomrtry(objectPart);
                }


                //Remove the geometry
                command.CommandText = " DELETE FROM Geometry " +
                    " WHERE GeometryID in ( SELECT GeometryID " +
                    " FROM ObjectPart " +
                    " WHERE ObjectPartID = " + objectPart.ObjectPartID + " )";
                command.ExecuteNonQuery();

                command.CommandText = " DELETE FROM ObjectPart " +
                   " WHERE ObjectPartID = " + objectPart.ObjectPartID;
                command.ExecuteNonQuery();

                // Delete the object part to ObjectPartGroup table
                command.CommandText = "DELETE FROM ObjectPartToGroup WHERE ObjectPartID = " + objectPart.ObjectPartID;
                // Links are removed last. A part that belonged to several groups loses all of its
                // ObjectPartToGroup rows here.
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



        #endregion


        #region "   Geometry.2   "

        #region "   GetObjectPartGroup*   "

        /// <summary>
        /// GetObjectPartGroups 
        /// </summary>
        /// <param name="objectID">objectID</param>
        /// <returns>The ObjectPartGroups of the object.</returns>
        public List<ObjectPartGroup> GetObjectPartGroups(uint objectID)
        {
            // Loads every group of one object in a single LEFT JOIN query. The query yields one
            // row per group-part pair, plus a single row with a NULL ObjectPartID for each group
            // that has no parts.
            OpenConnection();
            ObjectPartGroup objectPartGroup = null;
            var result = new List<ObjectPartGroup>();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " SELECT ObjectPartGroup.*, ObjectPartToGroup.ObjectPartID  " +
                    " FROM ObjectPartGroup   " +
                    " LEFT JOIN  ObjectPartToGroup ON ObjectPartGroup.ObjectPartGroupID = ObjectPartToGroup.ObjectPartGroupID " +
                    " WHERE ObjectPartGroup.ObjectID = " + objectID;

                using (DbDataReader r = command.ExecuteReader())
                {
                    // Maps ObjectPartGroupID to the group already built, so a group spread over
                    // several rows is created once and later rows only add parts. Example: group 5
                    // with parts 11 and 12 gives two rows. The first row builds group 5 and adds
                    // 11; the second finds group 5 here and adds 12.
                    var groups = new Dictionary<uint, ObjectPartGroup>();

                    while (r.Read())
                    {

                        var objectPartGroupID = Convert.ToUInt32(r["ObjectPartGroupID"]);

                        // A NULL ObjectPartID from the LEFT JOIN means the group has no parts, and
                        // no part is added for that row.
                        uint objectPartID = 0;
                        var opIDVal = r["ObjectPartID"];
                        if (opIDVal != DBNull.Value)
                            objectPartID = Convert.ToUInt32(opIDVal);


                        // Group columns repeat on every joined row, so they are read only on the
                        // first row of each group.
                        if (!groups.ContainsKey(objectPartGroupID))
                        {
                            var nameVal = r["Name"];
                            string name = string.Empty;
                            if (nameVal != DBNull.Value)
                                name = Convert.ToString(nameVal);


                            var type = Convert.ToInt32(r["ObjectPartGroupTypeID"]);

                            var animationIDVal = r["AnimationID"];
                            uint animationID = 0;
                            if (animationIDVal != DBNull.Value)
                                animationID = Convert.ToUInt32(animationIDVal);

                            bool similarParts = false;

                            // SimilarParts exists from database version 1.1. On older databases it
                            // stays false.
                            if (DBInfo.Version >= new Version(1, 1))
                            {
                                var similarPartsVal = r["SimilarParts"];
                                if (similarPartsVal != DBNull.Value)
                                    similarParts = Convert.ToBoolean(similarPartsVal);
                            }

                            // VariationGroupID and ObjectPartGroupTypeID are converted without a
                            // DBNull check, so they must be non-null on every row.
                            var variationGroupID = Convert.ToUInt32(r["VariationGroupID"]);
                            objectPartGroup = new ObjectPartGroup(objectPartGroupID, (ObjectPartGroupTypes)type, objectID);
                            objectPartGroup.Name = name;
                            objectPartGroup.SimilarParts = similarParts;
                            objectPartGroup.VariationGroupID = variationGroupID;



                            if (animationID != 0)
                            {
                                objectPartGroup.AnimationProperties = GetAnimationProperties(animationID);

                            }

                            // result keeps the groups in first-seen row order, while the
                            // dictionary serves lookups. Both hold the same instance.
                            result.Add(objectPartGroup);
                            groups.Add(objectPartGroupID, objectPartGroup);
                        }
                        else
                        {
                            objectPartGroup = groups[objectPartGroupID];
                        }

                        // Parts added here are stubs that carry only the part ID and owning object
                        // ID, with the name "empty" and null for the last two constructor
                        // arguments. The full part data is not read in this method.
                        if (opIDVal != DBNull.Value)
                            objectPartGroup.ObjectParts.Add(new ObjectPart(objectPartID, "empty", objectID, null, null));
                    }

                    r.Close();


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
            return result;
        }

        /// <summary>
        /// GetObjectPartGroup 
        /// </summary>
        /// <param name="objectPartGroupID">objectPartGroupID</param>
        /// <returns>The ObjectPartGroup.</returns>
        public ObjectPartGroup GetObjectPartGroup(uint objectPartGroupID)
        {
            // Reads one group by ID. Unlike GetObjectPartGroups, it fills ObjectParts through
            // GetObjectPartsOfObjectPatGroup instead of building stubs. Returns null when no row
            // has the ID.
            OpenConnection();
            ObjectPartGroup objectPartGroup = null;
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " SELECT *  " +
                    " FROM ObjectPartGroup   " +                   
                    " WHERE ObjectPartGroup.ObjectPartGroupID = " + objectPartGroupID;

                using (DbDataReader r = command.ExecuteReader())
                {
                    // Each row read builds a new group, so if several rows came back, the last one
                    // is returned.
                    while (r.Read())
                    {
                        var nameVal = r["Name"];
                        string name = string.Empty;
                        if (nameVal != DBNull.Value)
                            name = Convert.ToString(nameVal);


                        var type = Convert.ToInt32(r["ObjectPartGroupTypeID"]);
                        var objectID = Convert.ToUInt32(r["ObjectID"]);
                        var animationIDVal = r["AnimationID"];
                        uint animationID = 0;
                        if (animationIDVal != DBNull.Value)
                            animationID = Convert.ToUInt32(animationIDVal);

                        bool similarParts = false;

                        if (DBInfo.Version >= new Version(1, 1))
                        {
                            var similarPartsVal = r["SimilarParts"];
                            if (similarPartsVal != DBNull.Value)
                                similarParts = Convert.ToBoolean(similarPartsVal);
                        }

                        var variationGroupID = Convert.ToUInt32(r["VariationGroupID"]);
                        objectPartGroup = new ObjectPartGroup(objectPartGroupID, (ObjectPartGroupTypes)type, objectID);
                        objectPartGroup.Name = name;
                        objectPartGroup.SimilarParts = similarParts;
                        objectPartGroup.VariationGroupID = variationGroupID;



                        // An AnimationID of 0 or NULL both mean no animation. That matches the 0
                        // that UpdateObjectPartGroup writes for a group without
                        // AnimationProperties.
                        if (animationID != 0)
                        {
                            objectPartGroup.AnimationProperties = GetAnimationProperties(animationID);

                        }
                        // Get objectPart of object pat group

                        var objectParts = GetObjectPartsOfObjectPatGroup(objectPartGroupID);
                        objectPartGroup.ObjectParts.AddRange(objectParts);
                    }


                    r.Close();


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
            return objectPartGroup;
        }

        #endregion

        #region "   GetConnectionPoint*"

        /// <summary>
        /// Reads one ConnectionPoint row by ID and maps it with GetConnectionPointFromDB. Returns
        /// null when no row matches, and the last row read when several do.
        /// </summary>
        ConnectionPoint GetConnectionPoint(uint connectionPointID)
        {
            OpenConnection();
            ConnectionPoint connectionPoint = null;

            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " SELECT ConnectionPoint.*   " +
                    " FROM  ConnectionPoint " +
                    " WHERE ConnectionPointID =  " + connectionPointID;

                using (DbDataReader r = command.ExecuteReader())
                {
                    while (r.Read())
                    {
                        connectionPoint = GetConnectionPointFromDB(r);
                    }

                    r.Close();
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
            return connectionPoint;
        }


        /// <summary>
        /// GetConnectionPointFromDB
        /// </summary>
        /// <param name="r">r</param>
        /// <returns>ConnectionPoint</returns>
        static ConnectionPoint GetConnectionPointFromDB(IDataReader r)
        {
            // Maps the current reader row, which the caller must already have advanced with Read,
            // into a ConnectionPoint. The position comes from LocationX/Y/Z, and two direction
            // vectors come from Vector1* and Vector2*. Each column goes through Convert with no
            // DBNull check, so a NULL makes Convert throw InvalidCastException rather than an
            // OleDbException.
            var connectionPointID = Convert.ToUInt32(r["ConnectionPointID"]);
            var connectionTypeInt = Convert.ToInt32(r["ConnectionPointTypeID"]);

            var posX = Convert.ToDouble(r["LocationX"]);
            var posY = Convert.ToDouble(r["LocationY"]);
            var posZ = Convert.ToDouble(r["LocationZ"]);
            var v1X = Convert.ToDouble(r["Vector1X"]);
            var v1Y = Convert.ToDouble(r["Vector1Y"]);
            var v1Z = Convert.ToDouble(r["Vector1Z"]);
            var v2X = Convert.ToDouble(r["Vector2X"]);
            var v2Y = Convert.ToDouble(r["Vector2Y"]);
            var v2Z = Convert.ToDouble(r["Vector2Z"]);

            // The type ID is cast straight to the enum, so an ID with no matching member still
            // produces an enum value.
            var type = (ConnectionPointTypes)connectionTypeInt;
            var pos = new Point3D(posX, posY, posZ);
            var v1 = new Vector3D(v1X, v1Y, v1Z);
            var v2 = new Vector3D(v2X, v2Y, v2Z);


            return new ConnectionPoint(connectionPointID, pos, v1, v2, type);
        }
        #endregion

        #region "    Set*   "
        /// <summary>
        /// InsertGeometryVariationItem
        /// </summary>
        /// <param name="geometryVariationItem">geometryVariationItem</param>
        /// <returns>The ID of the inserted variation.</returns>
        public int InsertGeometryVariationItem(GeometryVariationItem geometryVariationItem)
        {
            // Inserts a Variation row, takes its new ID from SelectIdentity, stores that ID on the
            // item with SetVariationID and returns it as an int.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();


                // Which reference gets filled depends on VariationType. ObjectGeometry with a
                // SaniObject fills ObjectID, and ObjectPartGroupGeometry fills ObjectPartGroupID;
                // in that case the item must be a GeometryObjectPartGroupVariationItem, or the
                // as-cast gives null. Unfilled references are written as 0.
                uint objectID = 0;
                uint objectPartGroupID = 0;


                if (geometryVariationItem.VariationType == SanitaryVariationTypes.ObjectGeometry &&
                    geometryVariationItem.SaniObject != null)
                    objectID = geometryVariationItem.SaniObject.ObjectID;
                else if (geometryVariationItem.VariationType == SanitaryVariationTypes.ObjectPartGroupGeometry)
                    objectPartGroupID = (geometryVariationItem as GeometryObjectPartGroupVariationItem).ObjectPartGroupID;

                command.CommandText = " INSERT INTO [Variation] (Description, VariationTypeID, ObjectID, ObjectPartGroupID) " +
                    " VALUES ( @description, " + (int)geometryVariationItem.VariationType + ", " + objectID + ", " + objectPartGroupID + " )";
                AddTextParameter(command, "@description", geometryVariationItem.Description);
                command.ExecuteNonQuery();
                // Clearing @description keeps it from being sent with the identity query that
                // reuses this command.
                command.Parameters.Clear();

                // SelectIdentity runs on the same command and connection as the INSERT, and its
                // value is taken as the new VariationID.
                var variationID = SelectIdentity(command);

                geometryVariationItem.SetVariationID(variationID);



                return (int)variationID;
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






        #endregion

        /// <summary>
        /// Inserts an Animation row, then stores the ID from SelectIdentity on the object via SetID
        /// and returns it. Each number is formatted by ValueToString and written as a literal. No
        /// parameters are added, so the command needs no clearing before SelectIdentity.
        /// </summary>
        public int InsertAnimationProperties(AnimationProperties objectAnimation)
        {
            OpenConnection();
            try
            {
                var animationTypeID = (int)objectAnimation.Type;

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " INSERT INTO [Animation] (AnimationTypeID, LocationX, LocationY, LocationZ, " +
                    " RotVectorX, RotVectorY, RotVectorZ, MinAngle, MaxAngle, ParentAnimationID )" +
                    " VALUES ( " + animationTypeID + "," +
                    ValueToString(objectAnimation.PosX) + ", " +
                    ValueToString(objectAnimation.PosY) + ", " +
                    ValueToString(objectAnimation.PosZ) + ", " +
                    ValueToString(objectAnimation.RotVector.X) + ", " +
                    ValueToString(objectAnimation.RotVector.Y) + ", " +
                    ValueToString(objectAnimation.RotVector.Z) + ", " +
                    ValueToString(objectAnimation.MinAngle) + ", " +
                    ValueToString(objectAnimation.MaxAngle) + ", " +
                    objectAnimation.ParetntAnimationPropertiesID + " )";

                command.ExecuteNonQuery();

                var objectAnimationID = SelectIdentity(command);

                objectAnimation.SetID(objectAnimationID);

                return (int)objectAnimationID;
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
        /// Overwrites every column of the Animation row identified by AnimationPropertiesID,
        /// ParentAnimationID included. It uses the same ValueToString literals as
        /// InsertAnimationProperties and returns 1 whether or not a row matched.
        /// </summary>
        public int UpdateAnimationProperties(AnimationProperties objectAnimation)
        {

            OpenConnection();
            try
            {
                var animationTypeID = (int)objectAnimation.Type;

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "UPDATE [Animation] Set AnimationTypeID = " + animationTypeID + ", "
                  + "LocationX = " + ValueToString(objectAnimation.PosX) + ", "
                    + "LocationY = " + ValueToString(objectAnimation.PosY) + ", "
                     + "LocationZ = " + ValueToString(objectAnimation.PosZ) + ", "
                      + "RotVectorX = " + ValueToString(objectAnimation.RotVector.X) + ", "
                       + "RotVectorY = " + ValueToString(objectAnimation.RotVector.Y) + ", "
                        + "RotVectorZ = " + ValueToString(objectAnimation.RotVector.Z) + ", "
                         + "MinAngle = " + ValueToString(objectAnimation.MinAngle) + ", "
                          + "MaxAngle = " + ValueToString(objectAnimation.MaxAngle) + ", "
                           + "ParentAnimationID = " + objectAnimation.ParetntAnimationPropertiesID
                            + " WHERE AnimationID = " + objectAnimation.AnimationPropertiesID;


                command.ExecuteNonQuery();

             

                return 1;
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
        /// Reads one Animation row into AnimationProperties, or returns null when the ID has no
        /// row. Both group readers call it for any non-zero AnimationID.
        /// </summary>
        AnimationProperties GetAnimationProperties(uint animationPropertiesID)
        {
            OpenConnection();
            AnimationProperties  objectAnimation = null;
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = " SELECT AnimationTypeID, LocationX, LocationY, LocationZ, " +
                    " RotVectorX, RotVectorY, RotVectorZ, MinAngle, MaxAngle, ParentAnimationID  " +
                  " FROM [Animation] WHERE AnimationID = " + animationPropertiesID;

                using (DbDataReader r = command.ExecuteReader())
                {
                    while (r.Read())
                    {

                        var animationTypeID = Convert.ToInt32(r["AnimationTypeID"]);
                        // ParentAnimationID is converted with no DBNull check, so the column must
                        // hold a value. InsertAnimationProperties writes one on every insert.
                        var parentAnimationID = Convert.ToUInt32(r["ParentAnimationID"]);

                        var animationType = (AnimationTypes)animationTypeID;


                        var posX = Convert.ToDouble(r["LocationX"]);
                        var posY = Convert.ToDouble(r["LocationY"]);
                        var posZ = Convert.ToDouble(r["LocationZ"]);
                        var rotVectorX = Convert.ToDouble(r["RotVectorX"]);
                        var rotVectorY = Convert.ToDouble(r["RotVectorY"]);
                        var rotVectorZ = Convert.ToDouble(r["RotVectorZ"]);
                        var maxAngle = Convert.ToDouble(r["MaxAngle"]);
                        var minAngle = Convert.ToDouble(r["MinAngle"]);

                        // The constructor takes maxAngle before minAngle, the reverse of the
                        // SELECT's column order. Swapping the two would invert the stored range.
                        objectAnimation = new AnimationProperties(animationPropertiesID, posX, posY, posZ, rotVectorX, rotVectorY, rotVectorZ, animationType, maxAngle, minAngle);
                        objectAnimation.ParetntAnimationPropertiesID = parentAnimationID;
                    }

                    r.Close();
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

            return objectAnimation;
        }

        #region "    Remove*   "
        /// <summary>
        /// DeleteSeries
        /// </summary>
        /// <param name="series">series</param>
        /// <returns>1</returns>
        public int DeleteSeries(SaniSeries series)
        {
            // Deletes the Series row, then drops its entry from m_Series. If the DELETE throws,
            // the cache is left as it was because the removal is never reached.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE  FROM Series" + " WHERE SeriesID = " + series.SeriesID;
                command.ExecuteNonQuery();

                // Keeps the m_Series cache in step with the deleted row. A missing key is
                // skipped.
                if (m_Series.ContainsKey(series.SeriesID))
                {
                    m_Series.Remove(series.SeriesID);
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
        /// DeleteSeriesGroup
        /// </summary>
        /// <param name="seriesGrouyp">seriesGrouyp</param>
        /// <returns>1</returns>
        public int DeleteSeriesGroup(SaniSeriesGroup seriesGrouyp)
        {
            // Follows the DeleteSeries pattern for SeriesGroup rows and the m_SeriesGroups cache.
            // A failed DELETE leaves the cache unchanged.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE FROM SeriesGroup" + " WHERE SeriesGroupID = " + seriesGrouyp.SeriesGroupID;
                command.ExecuteNonQuery();

                // Keeps the m_SeriesGroups cache in step with the deleted row.
                if (m_SeriesGroups.ContainsKey(seriesGrouyp.SeriesGroupID))
                {
                    m_SeriesGroups.Remove(seriesGrouyp.SeriesGroupID);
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
        /// DeleteVariationItemFromGroup
        /// </summary>
        /// <param name="variationID">variationID</param>
        /// <param name="variationGroupID">variationGroupID</param>
        /// <returns>1</returns>
        public int DeleteVariationItemFromGroup(uint variationID, uint variationGroupID)
        {
            // Removes only the link between one variation and one group. The Variation and
            // VariationGroup rows both stay.
            OpenConnection();
            try
            {
                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE FROM VariationToGroup WHERE VariationID = " + variationID
                    + " AND VariationGroupID = " + variationGroupID;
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


        /// <summary>
        /// DeleteVariationItem
        /// </summary>
        /// <param name="variationItemID">variationItemID</param>
        /// <returns>1</returns>
        public int DeleteVariationItem(uint variationItemID)
        {
            // Deletes a variation and its group links. It then removes the material the variation
            // used, but only if nothing else still depends on that material.
            OpenConnection();
            try
            {
                // The material variation is fetched before the DELETEs, while its Variation row
                // still exists. A null result skips the material cleanup below.
                MaterialVariationItem materialVariationItem = GetMaterialVariationItem(variationItemID);

                DbCommand command = this.m_saniConnection.CreateCommand();




                // Links are removed before the Variation row itself.
                command.CommandText = "DELETE FROM VariationToGroup WHERE VariationID = " + variationItemID;
                command.ExecuteNonQuery();

                command.CommandText = "DELETE FROM Variation WHERE VariationID = " + variationItemID;
                command.ExecuteNonQuery();

                if (materialVariationItem != null)
                {
                    var materialID = materialVariationItem.SaniMaterial.MaterialID;
                    List<MaterialVariationItem> materialVariationItems = GetMaterialVariationItemsDependentFromMaterial(materialID);
                    List<SaniObject> saniObjects = GetSaniObjectsDependentFromMaterial(materialID);

                    // The material is deleted only when both dependency lists are empty. Example:
                    // if another variation still uses material 9, materialVariationItems.Count is
                    // 1 and material 9 stays.
                    if (materialVariationItems.Count == 0 && saniObjects.Count == 0)
                    {
                        //Onda go brisam toj material;
                        DeleteMaterial(materialID);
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
            return 1;
        }


        /// <summary>
        /// DeleteMaterial
        /// </summary>
        /// <param name="materialID">materialID</param>
        /// <returns>1</returns>
        public int DeleteMaterial(uint materialID)
        {
            // Deletes only the Material row. DeleteVariationItem checks for remaining references
            // before calling it.
            OpenConnection();
            try
            {


                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE  FROM [Material] WHERE MaterialID = " + materialID;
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


        /// <summary>
        /// RemoveGeometry
        /// </summary>
        /// <param name="geometryID">geometryID</param>
        public void RemoveGeometry(uint geometryID)
        {
            // Deletes one Geometry row by ID and returns nothing. ObjectPart rows that point at
            // the row, and any geometry file, are not touched here.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE FROM Geometry WHERE Geometry.GeometryID = " + geometryID;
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
        }

        /// <summary>
        /// DeleteEffect
        /// </summary>
        /// <param name="effectID">effectID</param>
        /// <returns>1</returns>
        public int DeleteEffect(uint effectID)
        {
            // Deletes one Effect row. ObjectPart rows that reference this EffectID are left as
            // they are.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE  FROM [Effect] WHERE EffectID = " + effectID;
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



        /// <summary>
        /// DeleteVariationGroup 
        /// </summary>
        /// <param name="variationGroup">variationGroup</param>
        /// <returns>1</returns>
        public int DeleteVariationGroup(VariationGroup variationGroup)
        {
            // Deletes the VariationGroup row, then its VariationToGroup links. The Variation rows
            // themselves remain.
            OpenConnection();
            try
            {

                DbCommand command = this.m_saniConnection.CreateCommand();
                command.CommandText = "DELETE FROM VariationGroup WHERE VariationGroupID = " + variationGroup.VariationGroupID;
                command.ExecuteNonQuery();

                command.CommandText = "DELETE FROM VariationToGroup WHERE VariationGroupID = " + variationGroup.VariationGroupID;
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
        #endregion
        #endregion
    }
}
