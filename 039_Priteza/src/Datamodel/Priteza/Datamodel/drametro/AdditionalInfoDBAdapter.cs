/*
 * Reads and writes the extra data kept in a separate OLE DB info file next to a Drametro database.
 * That data covers connection points per object, object type ids, EAN codes, material template
 * names, update records, and the Info row that holds the structure version. A static cache hands
 * out one adapter per info file path, and every operation opens the file, runs its SQL and closes
 * the file again in a finally block. Most methods first compare DBInfo.Version, which is read
 * lazily from the Info table, with the version that added their table, and return an empty or
 * default result below it. ConvertDBStructureToLastVersion adds the missing tables in order and
 * stores each new version back into Info. Three lookup maps are cached in fields, so the ReadAll…
 * methods must run before the template name lookups return anything.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using Priteza.Datamodel.Drametro;
using static Priteza.Datamodel.Drametro.DrametroCommon;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Info;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    /// <summary>
    /// Adapter over one info file wrapped in a BaseDB. It keeps no connection open between calls:
    /// each public method opens Database, closes it in its own finally, and rebuilds its SQL from
    /// scratch. It holds the Info row and three lookup maps as per-instance caches.
    /// </summary>
    internal class AdditionalInfoDBAdapter : IAdditionalInfoDB
    {
        #region static



        /// <summary>
        /// Adapters shared across all callers, keyed by the full path of the info file (root
        /// directory plus the derived info name). Two databases with the same root and short name
        /// therefore share one adapter and its caches.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IAdditionalInfoDB> m_mdbAdapters = new ConcurrentDictionary<string, IAdditionalInfoDB>();

        /// <summary>
        /// Returns the cached adapter for the info file of infoDB, creating it on the first call if
        /// the file exists, or null when no adapter applies.
        /// </summary>
        public static IAdditionalInfoDB GetMDBAdapter(IDrametroDB infoDB)
        {
            // A database whose own additional info type is already Mdb gets no adapter from here
            // and the caller receives null.
            if (infoDB.DrametroAdditionalInfoType == DrametroAdditionalInfoTypes.Mdb)
                return null;

            // One adapter is cached per info file, so each database gets the adapter of its own
            // info file.
            string fileName = infoDB.DbManager.RootDir + DrametroDBName.GetInfoName(infoDB.ShortName);
            IAdditionalInfoDB adapter;
            // On a cache miss the adapter is built only when the file is present. A missing file
            // returns null and stores nothing, so a file created later is picked up by the next
            // call.
            if (!m_mdbAdapters.TryGetValue(fileName, out adapter))
            {
                if (File.Exists(fileName))
                {
                    // The new adapter owns this BaseDB; nothing opens it here, because each
                    // operation opens and closes it on demand.
                    adapter = new AdditionalInfoDBAdapter(new BaseDB(fileName, false));
                    m_mdbAdapters[fileName] = adapter;
                }
            }
            // On a hit the stored adapter comes back without checking whether the file still
            // exists.
            return adapter;
        }

        #endregion


        #region IAdditionalInfo Members

        /// <summary>
        /// The wrapped info file, set once by the constructor. Every method below reaches the OLE
        /// DB connection through it.
        /// </summary>
        private BaseDB Database { get; set; }

        /// <summary>
        /// Always reports Mdb for this adapter, whatever database it serves.
        /// </summary>
        public DrametroAdditionalInfoTypes DrametroAdditionalInfoType
        {
            get { return DrametroAdditionalInfoTypes.Mdb; }
        }


        /// <summary>
        /// Both wrappers tolerate a null Database, unlike IsOpen and TryOpen, which call it
        /// directly.
        /// </summary>
        public void OpenConnection()
        {
            Database?.Open();
        }

        public void CloseConnection()
        {
            if (Database != null)
                Database.Close();
        }

        public bool IsOpen()
        {
            return Database.IsOpen();
        }

        public void TryOpen()
        {
            Database.TryOpen();
        }

        /// <summary>
        /// Cached result of ReadInfo, filled on the first DBInfo access.
        /// </summary>
        private AdditionalInfoDrametro m_DBInfo;


        /// <summary>
        /// Lazily reads the Info table. If ReadInfo yields null (no row, or a read error), nothing
        /// is cached and the next access queries the file again.
        /// </summary>
        public AdditionalInfoDrametro DBInfo
        {
            get
            {
                if (m_DBInfo == null)
                    m_DBInfo = ReadInfo();
                return m_DBInfo;
            }
        }


        /// <summary>
        /// Takes the database wrapper without opening it; the first operation opens it.
        /// </summary>
        public AdditionalInfoDBAdapter(BaseDB baseDb)
        {
            Database = baseDb;
        }


        /// <summary>
        /// Builds the connection points stored for one object, in row order, and returns an empty
        /// collection when the object has none.
        /// </summary>
        public PunktCollection ReadConnectionPoints(string objectID)
        {
            PunktCollection listPunkts = new PunktCollection();
            try
            {
                // Any failure from here on is swallowed by the outer catch, so the caller gets
                // whatever points were read before the error, and the finally always closes the
                // file.
                Database.Open();
                // The object id is inserted as a quoted literal after doubling its single quotes.
                // A null id becomes an empty literal and matches only rows whose ObjectID is an
                // empty string.
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем всю структуру объекта
                comm.CommandText =
                    "SELECT * FROM ConnectionPoint " +
                    " WHERE ObjectID = '" + EscapeSql(objectID) + "'" +
                    " ";
                OleDbDataReader reader = null;
                try
                {
                    // An exception raised while executing or reading is caught by the inner catch
                    // and ends the loop early. The reader is then closed before the outer finally
                    // closes the database.
                    reader = comm.ExecuteReader();

                    // Each row yields at most one point, built from a location, an X axis and a Z
                    // axis stored as nine separate numeric columns.
                    while (reader.Read())
                    {
                        //читаем данные

                        Point3D location = default(Point3D);
                        // The default vectors are placeholders; all three components of each are
                        // overwritten from the row below.
                        Vector3D ortZ = default(Vector3D);
                        Vector3D ortX = default(Vector3D);

                        location.X = Convert.ToDouble(reader["LocationX"]);
                        location.Y = Convert.ToDouble(reader["LocationY"]);
                        location.Z = Convert.ToDouble(reader["LocationZ"]);

                        ortZ.X = Convert.ToDouble(reader["OrtZ_X"]);
                        ortZ.Y = Convert.ToDouble(reader["OrtZ_Y"]);
                        ortZ.Z = Convert.ToDouble(reader["OrtZ_Z"]);

                        ortX.X = Convert.ToDouble(reader["OrtX_X"]);
                        ortX.Y = Convert.ToDouble(reader["OrtX_Y"]);
                        ortX.Z = Convert.ToDouble(reader["OrtX_Z"]);

                        // The stored id is read as a 16-bit integer and cast to ConnectionType. A
                        // value that does not fit Int16 throws, and the inner catch ends the loop.
                        ConnectionType type = (ConnectionType)Convert.ToInt16(reader["ConnectionTypeID"]);

                        // Only the six listed types produce a point; a row with any other type id
                        // is read and then dropped.
                        switch (type)
                        {
                            case ConnectionType.Pin:

                                {
                                    Punkt conPoint = new Pin(null, location, ortX, ortZ);
                                    listPunkts.Add(conPoint);
                                }
                                break;
                            case ConnectionType.Socket:
                                {
                                    Punkt conPoint = new Socket(null, location, ortX, ortZ);
                                    listPunkts.Add(conPoint);
                                }
                                break;
                            // The four water and snapping types share one class that keeps the
                            // ConnectionType itself, so AppendConnectionPointr can write the same
                            // id back later.
                            case ConnectionType.WaterHotIn:
                            case ConnectionType.WaterColdIn:
                            case ConnectionType.WaterOut:
                            case ConnectionType.SnappingPoint:
                                {
                                    Punkt conPoint = new SanitaryConnectionPoint(type, location, ortX,
                                        ortZ);
                                    listPunkts.Add(conPoint);
                                }
                                break;
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    // Closing the reader first matters: the connection is closed right after in
                    // the outer finally.
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Database.Close();
            }
            // On any error this is the partial list, not an exception, so callers cannot tell a
            // failed read from an object without points.
            return listPunkts;
        }

        /// <summary>
        /// Reads the whole ConnectionPoint table in one pass and groups the points by ObjectID, so
        /// a caller needing many objects avoids one query per object.
        /// </summary>
        public Dictionary<string, PunktCollection> ReadAllConnectionPoints()
        {
            Dictionary<string, PunktCollection> listPunkts = new Dictionary<string, PunktCollection>();
            try
            {
                // As in ReadConnectionPoints, errors are swallowed and the partly filled
                // dictionary is returned.
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем всю структуру объекта
                comm.CommandText =
                    "SELECT * FROM ConnectionPoint ";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader.Read())
                    {
                        //читаем данные

                        string objectID = Convert.ToString(reader["ObjectID"]);

                        Point3D location = default(Point3D);
                        Vector3D ortZ = default(Vector3D);
                        Vector3D ortX = default(Vector3D);

                        location.X = Convert.ToDouble(reader["LocationX"]);
                        location.Y = Convert.ToDouble(reader["LocationY"]);
                        location.Z = Convert.ToDouble(reader["LocationZ"]);

                        ortZ.X = Convert.ToDouble(reader["OrtZ_X"]);
                        ortZ.Y = Convert.ToDouble(reader["OrtZ_Y"]);
                        ortZ.Z = Convert.ToDouble(reader["OrtZ_Z"]);

                        ortX.X = Convert.ToDouble(reader["OrtX_X"]);
                        ortX.Y = Convert.ToDouble(reader["OrtX_Y"]);
                        ortX.Z = Convert.ToDouble(reader["OrtX_Z"]);

                        // The key is added before the type switch, so an object whose rows all
                        // carry unknown type ids still appears, with an empty collection.
                        if (!listPunkts.ContainsKey(objectID))
                        {
                            listPunkts.Add(objectID, new PunktCollection());
                        }
                        // The same Int16 conversion and cast as in ReadConnectionPoints; the inner
                        // catch ends the whole read on an overflow, not just this row.
                        ConnectionType type = (ConnectionType)Convert.ToInt16(reader["ConnectionTypeID"]);

                        switch (type)
                        {
                            case ConnectionType.Pin:

                                {
                                    Punkt conPoint = new Pin(null, location, ortX, ortZ);
                                    listPunkts[objectID].Add(conPoint);
                                    
                                }
                                break;
                            case ConnectionType.Socket:
                                {
                                    Punkt conPoint = new Socket(null, location, ortX, ortZ);
                                    listPunkts[objectID].Add(conPoint);
                                }
                                break;
                            case ConnectionType.WaterHotIn:
                            case ConnectionType.WaterColdIn:
                            case ConnectionType.WaterOut:
                            case ConnectionType.SnappingPoint:
                                {
                                    Punkt conPoint = new SanitaryConnectionPoint(type, location, ortX,
                                        ortZ);
                                    listPunkts[objectID].Add(conPoint);
                                }
                                break;
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Database.Close();
            }
            return listPunkts;
        }

        /// <summary>
        /// Replaces all stored connection points of an object with those in listPunkts: existing
        /// rows are deleted first, then one row is inserted per recognised point.
        /// </summary>
        public void AppendConnectionPointr(PunktCollection listPunkts, string objectID)
        {
            try
            {
                // There is no catch here, so a failed command reaches the caller; the finally
                // still closes the file. Rows deleted before a failed insert stay deleted, since
                // no transaction is opened.
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();
                // The delete runs even when listPunkts is empty, which leaves the object with no
                // points at all.
                comm.CommandText = "DELETE FROM ConnectionPoint WHERE ObjectID = '" + EscapeSql(objectID) + "'";

                comm.ExecuteNonQuery();
                // The one command object is reused: only CommandText changes for each insert.
                foreach (Punkt conPoint in listPunkts)
                {
                    ConnectionType tTyp;
                    // The runtime class of each point decides the stored type id. The pattern
                    // cases are tested top to bottom, so the first matching class wins.
                    switch (conPoint)
                    {
                        case Pin _:
                            tTyp = ConnectionType.Pin;
                            break;
                        case Socket _:
                            tTyp = ConnectionType.Socket;
                            break;
                        case SanitaryConnectionPoint _:
                        {

                            // Sanitary points report the ConnectionType they were built with, e.g.
                            // WaterHotIn, so the four sanitary types round-trip unchanged through
                            // ReadConnectionPoints.
                            tTyp = ((SanitaryConnectionPoint)conPoint).GetConnectionType();
                                                        
                            break;
                        }
                        default:
                            // Points of any other class are skipped and get no row.
                            continue;
                    }


                    // Coordinates go through DoubleToStr, so each is rounded to five decimals and
                    // always uses a dot, e.g. 12.3456789 is written as 12.34568.
                    comm.CommandText =
                        "INSERT INTO " +
                        "ConnectionPoint (ObjectID, LocationX, LocationY, LocationZ, OrtX_X, OrtX_Y, OrtX_Z, OrtZ_X, OrtZ_Y, OrtZ_Z, ConnectionTypeID ) " +
                        "VALUES (" +
                        "'" + EscapeSql(objectID.ToString()) + "', " +
                        DoubleToStr(conPoint.Location.X) + ", " +
                        DoubleToStr(conPoint.Location.Y) + ", " +
                        DoubleToStr(conPoint.Location.Z) + ", " +
                        DoubleToStr(conPoint.OrtX.X) + ", " +
                        DoubleToStr(conPoint.OrtX.Y) + ", " +
                        DoubleToStr(conPoint.OrtX.Z) + ", " +
                        DoubleToStr(conPoint.OrtZ.X) + ", " +
                        DoubleToStr(conPoint.OrtZ.Y) + ", " +
                        DoubleToStr(conPoint.OrtZ.Z) + ", " +
                        ((int)tTyp).ToString() + " " +
                        ")";

                    comm.ExecuteNonQuery();
                }
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Overwrites the object's rows of this point's connection type with this single point, so
        /// its points of other types keep their values.
        /// </summary>
        public void UpdateConnectionPointr(Punkt conPoint, string objectID)
        {
            // The file is opened before the null check, so the early returns below still pass
            // through the finally that closes it.
            try
            {

                Database.Open();

                ConnectionType tTyp;
                if (conPoint == null) return;
                switch (conPoint)
                {
                    case Pin _:
                        tTyp = ConnectionType.Pin;
                        break;
                    case Socket _:
                        tTyp = ConnectionType.Socket;
                        break;
                    // This case binds the point to a variable of the sanitary class to read its
                    // stored type; it gives the same value as the cast in AppendConnectionPointr.
                    case SanitaryConnectionPoint mepConnectionPoint:
                        tTyp = mepConnectionPoint.GetConnectionType();
                        break;
                    default:
                        return;
                }

                // Nothing is inserted here: if the object has no row of this type, the update
                // changes zero rows and the point is not stored.
                OleDbCommand comm = Database.Connection.CreateCommand();
                // SET writes the type id back unchanged. The single ? in the WHERE clause is
                // filled from the parameter added next, because the OLE DB provider binds
                // parameters by position and ignores their names.
                comm.CommandText =
                    "UPDATE ConnectionPoint " +
                    " SET " +
                    " LocationX = " + DoubleToStr(conPoint.Location.X) + ", " +
                    " LocationY = " + DoubleToStr(conPoint.Location.Y) + ", " +
                    " LocationZ = " + DoubleToStr(conPoint.Location.Z) + ", " +
                    " OrtX_X = " + DoubleToStr(conPoint.OrtX.X) + ", " +
                    " OrtX_Y = " + DoubleToStr(conPoint.OrtX.Y) + ", " +
                    " OrtX_Z = " + DoubleToStr(conPoint.OrtX.Z) + ", " +
                    " OrtZ_X = " + DoubleToStr(conPoint.OrtZ.X) + ", " +
                    " OrtZ_Y = " + DoubleToStr(conPoint.OrtZ.Y) + ", " +
                    " OrtZ_Z = " + DoubleToStr(conPoint.OrtZ.Z) + ", " +
                    " ConnectionTypeID = " + ((int)tTyp).ToString() + " " +
                    " WHERE ObjectID = '" + EscapeSql(objectID) + "' AND ConnectionTypeID = ?"; ;
                // The name given here has no effect on binding; only its position as the first and
                // only parameter counts.
                comm.Parameters.AddWithValue("@ConnectionTypeID", (int)tTyp);

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }


        /// <summary>
        /// Stores the display template name for a material, replacing any earlier template of the
        /// same material. It does nothing when the info file is older than structure 1.3, where the
        /// table does not exist.
        /// </summary>
        public void InsertMaterialTemplate(string material, string templateName)
        {
            if (DBInfo.Version < new Version(1, 3)) return;

            // Drops the cached material map so the next ReadAllMaterialTemplates reloads it with
            // the new value; until then GetMaterialTemplateName returns an empty string.
            m_materialNameMapTemplates = null;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();


                // The material name is passed as a parameter rather than as text; the template
                // name below is spliced in as an escaped literal.
                OleDbParameter materialNameParameter = new OleDbParameter("@MaterialName", OleDbType.VarChar);
                materialNameParameter.Value = material;
                comm.Parameters.Add(materialNameParameter);

                // Concatenating the parameter inserts its ParameterName, here @MaterialName, into
                // the SQL as a placeholder. The provider fills it positionally from the command's
                // parameter list.
                comm.CommandText = "DELETE FROM MaterialTemplate WHERE MaterialName = " + materialNameParameter;

                comm.ExecuteNonQuery();

                // A fresh command gives the insert its own parameter list, so the delete's
                // parameter is not bound a second time.
                comm = Database.Connection.CreateCommand();

                OleDbParameter materialName2Parameter = new OleDbParameter("@MaterialName2", OleDbType.VarChar);
                materialName2Parameter.Value = material;
                comm.Parameters.Add(materialName2Parameter);
                // The insert first removes all rows of the material, so after this call the
                // material has exactly one template row.
                comm.CommandText =
                  "INSERT INTO MaterialTemplate ( MaterialName, MaterialTemplateName) " +
                  "VALUES ( " + materialName2Parameter + ", '" + EscapeSql(templateName) + "' )";

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Removes every template row of the material, for structure 1.3 and later.
        /// </summary>
        public void RemoveMaterialTemplate(string material)
        {
            if (DBInfo.Version < new Version(1, 3)) return;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();


                OleDbParameter materialNameParameter = new OleDbParameter("@MaterialName", OleDbType.VarChar);
                materialNameParameter.Value = material;
                comm.Parameters.Add(materialNameParameter);

                comm.CommandText = "DELETE FROM MaterialTemplate WHERE MaterialName = " + materialNameParameter;

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Stores a template name for one material of one object, replacing any earlier entry for
        /// that pair. It needs structure 1.4, where the ObjectMaterialTemplate table exists.
        /// </summary>
        public void InsertObjectMaterialTemplate(string objectID, string material, string templateName)
        {
            if (DBInfo.Version < new Version(1, 4)) return;

            // Drops the cached per-object map, so lookups return empty strings until
            // ReadAllObjectMaterialTemplates runs again.
            m_objectMaterialNameMapTemplates = null;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                // Parameters are bound by position, so they are added in the order their names
                // appear in the delete: MaterialName first, then ObjectID.
                OleDbParameter materialNameParameter = new OleDbParameter("@MaterialName", OleDbType.VarChar);
                materialNameParameter.Value = material;
                comm.Parameters.Add(materialNameParameter);

                OleDbParameter objectIdParameter = new OleDbParameter("@objectIDParemeter", OleDbType.VarChar);
                objectIdParameter.Value = objectID;
                comm.Parameters.Add(objectIdParameter);

                comm.CommandText = "DELETE FROM ObjectMaterialTemplate WHERE MaterialName = " + materialNameParameter + " AND ObjectID = " + objectIdParameter;



                comm.ExecuteNonQuery();

                comm = Database.Connection.CreateCommand();

                // The insert lists ObjectID before MaterialName, so here the ObjectID parameter is
                // added first to keep the same positional order.
                OleDbParameter objectIdParameter2 = new OleDbParameter("@objectIDParemeter2", OleDbType.VarChar);
                objectIdParameter2.Value = objectID;
                comm.Parameters.Add(objectIdParameter2);

                OleDbParameter materialName2Parameter = new OleDbParameter("@MaterialName2", OleDbType.VarChar);
                materialName2Parameter.Value = material;
                comm.Parameters.Add(materialName2Parameter);

                // As with the delete, both parameter names land in the SQL as placeholders, while
                // templateName is an escaped quoted literal.
                comm.CommandText =
                    "INSERT INTO ObjectMaterialTemplate (ObjectID, MaterialName, MaterialTemplateName) " +
                    "VALUES ( " + objectIdParameter2 + ", " + materialName2Parameter + ", '" + EscapeSql(templateName) + "' )";



                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Deletes the template entry of one material for one object, for structure 1.4 and later,
        /// using the same parameter order as the insert's delete.
        /// </summary>
        public void RemoveObjectMaterialTemplate(string objectID, string material)
        {
            if (DBInfo.Version < new Version(1, 4)) return;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                OleDbParameter materialNameParameter = new OleDbParameter("@MaterialName", OleDbType.VarChar);
                materialNameParameter.Value = material;
                comm.Parameters.Add(materialNameParameter);

                OleDbParameter objectIdParameter = new OleDbParameter("@objectIDParemeter", OleDbType.VarChar);
                objectIdParameter.Value = objectID;
                comm.Parameters.Add(objectIdParameter);

                comm.CommandText = "DELETE FROM ObjectMaterialTemplate WHERE MaterialName = " + materialNameParameter + " AND ObjectID = " + objectIdParameter;



                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }


        /// <summary>
        /// Stores the type id of an object as delete-then-insert, so the object ends with exactly
        /// one ObjectTypes row. Before structure 1.1 the call does nothing.
        /// </summary>
        public void SaveObjectTypeID(string objectID, uint saniObjectTypeId)
        {
            if (DBInfo.Version < new Version(1, 1)) return;

            // Invalidates the cached id-to-type map so GetObjectIdToTypeID rebuilds it on its next
            // call.
            m_mapObjectIdToTypeID = null;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();
                comm.CommandText = "DELETE FROM ObjectTypes WHERE ObjectID = '" + EscapeSql(objectID) + "'";

                comm.ExecuteNonQuery();

                // The unsigned id is written as its decimal text into an INTEGER column, e.g. 42
                // becomes 42.
                comm.CommandText =
                    "INSERT INTO ObjectTypes (ObjectID, ObjectTypeID ) " +
                    "VALUES ( '" + EscapeSql(objectID) + "', " + saniObjectTypeId + " )";

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Returns the stored type id of one object, or 0 when the structure is older than 1.1,
        /// when no row exists, or when the read fails.
        /// </summary>
        public uint GetObjectTypeID(string objectID)
        {
            uint typeId = 0;
            if (DBInfo.Version < new Version(1, 1)) return typeId;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT * FROM ObjectTypes " +
                                   " WHERE ObjectID = '" + EscapeSql(objectID) + "'" +
                                   " ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    // Should several rows match, the last one read wins; the ObjectID primary key
                    // created in version 1.1 normally leaves a single row.
                    while (reader != null && reader.Read())
                    {
                        typeId = Convert.ToUInt32(reader["ObjectTypeID"]);
                    }
                }
                catch
                {
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            return typeId;
        }


        /// <summary>
        /// Cache of GetObjectIdToTypeID, cleared by SaveObjectTypeID and UpdateObjectType.
        /// </summary>
        private Dictionary<string, uint> m_mapObjectIdToTypeID;

        /// <summary>
        /// Material name to template name, filled by ReadAllMaterialTemplates and cleared by
        /// InsertMaterialTemplate. Null means not loaded.
        /// </summary>
        private Dictionary<string, string> m_materialNameMapTemplates;

        /// <summary>
        /// Object id, then material name, to template name, filled by
        /// ReadAllObjectMaterialTemplates and cleared by InsertObjectMaterialTemplate. Null means
        /// not loaded.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_objectMaterialNameMapTemplates;

        /// <summary>
        /// Returns all object ids with their type ids, served from the cache once it has been
        /// built. The returned dictionary is the cached instance itself, not a copy.
        /// </summary>
        public Dictionary<string, uint> GetObjectIdToTypeID()
        {
            if (m_mapObjectIdToTypeID != null)
                return m_mapObjectIdToTypeID;

            Dictionary<string, uint> dictinoryObjToIdSaniType = new Dictionary<string, uint>();

            // Below structure 1.1 an empty map is returned but not cached, so the version is
            // checked again on every call.
            if (DBInfo.Version < new Version(1, 1)) return dictinoryObjToIdSaniType;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT * FROM ObjectTypes ";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        uint localTypeId = Convert.ToUInt32(reader["ObjectTypeID"]);
                        string localObjId = Convert.ToString(reader["ObjectID"]);

                        // The first row read for an ObjectID is kept; any later duplicate is
                        // ignored.
                        if (dictinoryObjToIdSaniType.ContainsKey(localObjId))
                            continue;

                        dictinoryObjToIdSaniType.Add(localObjId, localTypeId);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            // The map is cached even when the read failed part way, so a partial result persists
            // until a save clears the cache.
            m_mapObjectIdToTypeID = dictinoryObjToIdSaniType;

            return dictinoryObjToIdSaniType;
        }

        /// <summary>
        /// Returns the ids of all objects whose type is in the given list, using one SQL IN query.
        /// Before structure 1.1 it returns an empty list.
        /// </summary>
        public List<string> GetObjectIDsByObjectTypeIds(List<uint> objectTypesIds)
        {
            List<string> objectIDs = new List<string>();
            if (DBInfo.Version < new Version(1, 1)) return objectIDs;

            try
            {

                // Builds the comma-separated IN list, e.g. type ids 3 and 7 give "3,7".
                string paramTypes = "";
                foreach (uint typedId in objectTypesIds)
                {
                    // The cast to int keeps the low 32 bits, so ids above int.MaxValue are written
                    // as negative numbers, e.g. 4294967295 becomes -1.
                    int localTypeId = (int)typedId;
                    if (!string.IsNullOrEmpty(paramTypes))
                    {
                        paramTypes += "," + localTypeId;
                    }
                    else
                    {
                        paramTypes += localTypeId;
                    }
                }

                // Open comes after the list is built, but both lie inside the try, so the finally
                // closes the file on every path.
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT ObjectID FROM ObjectTypes " +
                                   " WHERE ObjectTypeID in (" + paramTypes + ") " +
                                   " ";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        string localObjId = Convert.ToString(reader["ObjectID"]);

                        objectIDs.Add(localObjId);
                    }
                    comm.Dispose();
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            return objectIDs;
        }

        /// <summary>
        /// Tells whether at least one object has one of the given types. Null means the structure
        /// is older than 1.1 and has no ObjectTypes table, which is distinct from false.
        /// </summary>
        public bool? HasObjectsOfTypes(List<uint> objectTypesIds)
        {
            bool retVal = false;
            // retVal stays false when the query fails, because the empty catch swallows the error.
            if (DBInfo.Version < new Version(1, 1)) return null;

            try
            {
                string paramTypes = "";
                foreach (uint typedId in objectTypesIds)
                {
                    int localTypeId = (int)typedId;
                    if (!string.IsNullOrEmpty(paramTypes))
                    {
                        paramTypes += "," + localTypeId;
                    }
                    else
                    {
                        paramTypes += localTypeId;
                    }
                }

                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT Count(*) AS countObjects FROM ObjectTypes " +
                                   " WHERE ObjectTypeID in (" + paramTypes + ") " +
                                   " ";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        // COUNT(*) yields a single row, so the loop body runs once and its break
                        // only ends that one row.
                        int countObjects = Convert.ToInt32(reader["countObjects"]);
                        if (countObjects > 0)
                        {
                            retVal = true;
                            break;
                        }

                    }
                    comm.Dispose();
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Returns each distinct type id stored in ObjectTypes, or null (not an empty list) below
        /// structure 1.1.
        /// </summary>
        public List<uint> GetObjectTypeIDs()
        {
            List<uint> returnValue = new List<uint>();
            if (DBInfo.Version < new Version(1, 1)) return null;

            try
            {
                Database.Open();
                // GROUP BY on the type column collapses duplicates, so each id appears once
                // however many objects share it.
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT ObjectTypeID FROM ObjectTypes GROUP BY [ObjectTypeID]";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        uint localTypeId = Convert.ToUInt32(reader["ObjectTypeID"]);
                        returnValue.Add(localTypeId);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Changes the type of an object that already has an ObjectTypes row; with no row, nothing
        /// is written. SaveObjectTypeID is the method that also inserts.
        /// </summary>
        public void UpdateObjectType(uint typeId, string objectID)
        {
            if (DBInfo.Version < new Version(1, 1)) return;

            m_mapObjectIdToTypeID = null;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();
                comm.CommandText = "UPDATE ObjectTypes " +
                      " SET " +
                      " ObjectTypeID = " + typeId + " " +
                      " WHERE ObjectID = '" + EscapeSql(objectID) + "'";

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Returns the EAN stored for one object, or an empty string before structure 1.2, when no
        /// row exists, or when the read fails.
        /// </summary>
        public string GetEANCode(string objectID)
        {
            string retVal = string.Empty;
            if (DBInfo.Version < new Version(1, 2)) return retVal;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT * FROM Objects " +
                                   " WHERE ObjectID = '" + EscapeSql(objectID) + "'" +
                                   " ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    // A DBNull EAN column becomes an empty string through Convert.ToString.
                    while (reader != null && reader.Read())
                    {
                        retVal = Convert.ToString(reader["EAN"]);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Reads every object's EAN into one dictionary, empty before structure 1.2.
        /// </summary>
        public Dictionary<string, string> GetAllEANCodes()
        {
            Dictionary<string, string> dictObjectIDtoEAN = new Dictionary<string, string>();
            if (DBInfo.Version < new Version(1, 2)) return dictObjectIDtoEAN;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT * FROM Objects " + " ";
                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        string retVal = Convert.ToString(reader["EAN"]);
                        string ObjectID = Convert.ToString(reader["ObjectID"]);
                        // Dictionary.Add throws on a repeated ObjectID. The empty catch then ends
                        // the read, and the entries gathered so far are returned.
                        dictObjectIDtoEAN.Add(ObjectID, retVal);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }
            return dictObjectIDtoEAN;
        }

        /// <summary>
        /// This adapter stores no mounting heights, so each call returns a new empty dictionary.
        /// </summary>
        public Dictionary<string, DrametroInfoObject> GetAllMountingHeight()
        {
            return new Dictionary<string, DrametroInfoObject>();
        }

        /// <summary>
        /// True only after both template maps have been read and not since cleared by an insert.
        /// </summary>
        public bool IsLoadedMaterialTemplates()
        {
            return m_materialNameMapTemplates != null && m_objectMaterialNameMapTemplates != null;
        }

        /// <summary>
        /// Null until ReadAllMaterialTemplates has run on a structure of 1.3 or later.
        /// </summary>
        public Dictionary<string, string> MaterialNameMapTemplates => m_materialNameMapTemplates;

        /// <summary>
        /// Loads the material template map once and keeps it until InsertMaterialTemplate clears
        /// it.
        /// </summary>
        public void ReadAllMaterialTemplates()
        {
            // An existing map is kept, so a second call does not re-read the file.
            if (m_materialNameMapTemplates != null) return;

            Dictionary<string, string> materialTemplates = new Dictionary<string, string>();

            // Below structure 1.3 the method returns before caching, so the map stays null and
            // IsLoadedMaterialTemplates stays false.
            if (DBInfo.Version < new Version(1, 3)) return;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                comm.CommandText = "SELECT * FROM MaterialTemplate ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        string materialName = Convert.ToString(reader["MaterialName"]);
                        string materialTemplateName = Convert.ToString(reader["MaterialTemplateName"]);
                        // With several rows for one material, the first row read wins.
                        if (!materialTemplates.ContainsKey(materialName))
                        {
                            materialTemplates.Add(materialName, materialTemplateName);
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }

            // Assigned after the finally, so a read error still caches whatever rows were read
            // before it.
            m_materialNameMapTemplates = materialTemplates;
        }

        /// <summary>
        /// Null until ReadAllObjectMaterialTemplates has run on a structure of 1.4 or later.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ObjectMaterialNameMapTemplates => m_objectMaterialNameMapTemplates;

        /// <summary>
        /// Loads the per-object template map once, grouping rows by ObjectID and then by
        /// MaterialName.
        /// </summary>
        public void ReadAllObjectMaterialTemplates()
        {
            if (m_objectMaterialNameMapTemplates != null) return;

            Dictionary<string, Dictionary<string, string>> objectMaterialTemplates = new Dictionary<string, Dictionary<string, string>>();

            // As with material templates, an old structure leaves the cache null rather than
            // empty.
            if (DBInfo.Version < new Version(1, 4)) return;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                comm.CommandText = "SELECT * FROM ObjectMaterialTemplate ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        string objectID = Convert.ToString(reader["ObjectID"]);
                        string materialName = Convert.ToString(reader["MaterialName"]);
                        string materialTemplateName = Convert.ToString(reader["MaterialTemplateName"]);

                        // The inner dictionary is created on the first row of each object.
                        if (!objectMaterialTemplates.ContainsKey(objectID))
                        {
                            objectMaterialTemplates.Add(objectID, new Dictionary<string, string>());
                        }

                        // The first row of an object-and-material pair wins; later duplicates are
                        // ignored.
                        if (!objectMaterialTemplates[objectID].ContainsKey(materialName))
                        {
                            objectMaterialTemplates[objectID].Add(materialName, materialTemplateName);
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }

            m_objectMaterialNameMapTemplates = objectMaterialTemplates;
        }

        /// <summary>
        /// Writes an object's EAN, updating the existing row or inserting a new one, and returns
        /// the number of affected rows (0 when the version gate returns early).
        /// </summary>
        public int SaveEANCode(string objectID, string ean)
        {
            int retVal = 0;
            if (DBInfo.Version < new Version(1, 1)) return 0;
            try
            {
                Database.Open();
                // There is no outer catch, so failures reach the caller while the finally still
                // closes the file.
                OleDbCommand comm = Database.Connection.CreateCommand();

                //проверяем наличие объекта
                comm.CommandText = "SELECT Count(*) AS countObjects" +
                                   " FROM Objects WHERE ObjectID = '" + EscapeSql(objectID) + "'";

                comm.ExecuteNonQuery();

                OleDbDataReader reader = null;
                bool existObject = false;
                try
                {
                    // The count query decides between update and insert; existObject stays false
                    // if no row with a positive count is read.
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        var count = Convert.ToInt32(reader["countObjects"]);
                        if (count > 0)
                        {
                            existObject = true;
                            break;
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

                // The same command is reused with new text once its reader has been closed in the
                // finally above.
                if (existObject)
                {
                    comm.CommandText = "UPDATE Objects " +
                      " SET " +
                      " EAN = '" + EscapeSql(ean) + "' " +
                      " WHERE ObjectID = '" + EscapeSql(objectID) + "'";
                }
                else
                {
                    comm.CommandText =
                      "INSERT INTO Objects (ObjectID, EAN ) " +
                      "VALUES ( '" + EscapeSql(objectID) + "', '" + EscapeSql(ean) + "' )";
                }

                // Normally 1, since ObjectID is the primary key of Objects.
                retVal = comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
            return retVal;
        }

        #endregion

        /// <summary>
        /// Formats a coordinate for SQL text: rounded to five decimals, formatted with the current
        /// culture, and any comma replaced by a dot. For example, 0.1234567 in a culture with comma
        /// decimals gives "0,12346", which becomes "0.12346".
        /// </summary>
        private string DoubleToStr(double d)
        {
            return Math.Round(d, 5).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. A null value stays null and concatenates as an empty literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }


        /// <summary>
        /// Returns the id of every object that has a connection point of the given kind. An object
        /// with several such points appears once per point.
        /// </summary>
        public List<string> GetObjectsIdWithConnection(ConnectionPointTypes connectionType)
        {
            List<string> objectIds = new List<string>();

            ConnectionType searchType;
            // Socket and Pin are mapped by name. Every other member is cast by its number, so
            // those members must share numeric values with ConnectionType.
            switch (connectionType)
            {
                case ConnectionPointTypes.Socket:
                    searchType = ConnectionType.Socket;
                    break;
                case ConnectionPointTypes.Pin:
                    searchType = ConnectionType.Pin;
                    break;
                default:
                    searchType = (ConnectionType)connectionType;
                    break;
            }


            // The numeric id is written straight into the SQL, matching how AppendConnectionPointr
            // stores it.
            int searchTypeInt = (int)searchType;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();
                comm.CommandText =
                    "SELECT ObjectID FROM ConnectionPoint WHERE ConnectionTypeID = " + searchTypeInt + "";

                // The using block disposes the reader even when reading throws. With no catch, the
                // exception then reaches the caller after the finally closes the file.
                using (OleDbDataReader reader = comm.ExecuteReader())
                {
                    //читаем данные

                    while (reader.Read())
                    {
                        //читаем данные

                        string objectID = Convert.ToString(reader["ObjectID"]);

                        objectIds.Add(objectID);
                    }

                    reader.Close();
                }
            }
            finally
            {
                Database.Close();
            }

            return objectIds;
        }

        /// <summary>
        /// Обновить информацию о каталоге
        /// </summary>
        /// <param name="infoDrametro"></param>
        public void UpdateInfo(AdditionalInfoDrametro infoDrametro)
        {

            // Overwrites the fields of the Info table from infoDrametro. Errors reach the caller;
            // the convert steps rely on this so that a failed version write stops the chain.
            try
            {
                Database.Open();

                OleDbCommand comm = Database.Connection.CreateCommand();

                // Updated is the only parameter, so its name placeholder in the text binds to it
                // by position as a date value.
                OleDbParameter dataParameter = new OleDbParameter("@Updated", OleDbType.Date);
                dataParameter.Value = infoDrametro.Updated;
                comm.Parameters.Add(dataParameter);

                // The UPDATE has no WHERE clause, so every row of Info receives these values.
                comm.CommandText =
                      "UPDATE Info " +
                      " SET " +
                      " BrandID = '" + EscapeSql(infoDrametro.BrandID) + "', " +
                      " BrandName = '" + EscapeSql(infoDrametro.BrandName) + "', " +
                      " Updated = " + dataParameter + ", " +
                      " DeepLink = '" + EscapeSql(infoDrametro.DeepLink) + "', " +
                      " DeepLinkLogin = '" + EscapeSql(infoDrametro.DeepLinkLogin) + "', " +
                      " DeepLinkPassword = '" + EscapeSql(infoDrametro.DeepLinkPassword) + "', " +
                      " Description = '" + EscapeSql(infoDrametro.Description) + "', " +
                      " VersionStructure = '" + infoDrametro.Version + "', " +
                      " HomePage = '" + EscapeSql(infoDrametro.HomePage) + "', " +
                      " Country = '" + EscapeSql(infoDrametro.Country) + "' " +
                      " ";

                comm.ExecuteNonQuery();

            }
            finally
            {
                Database.Close();
            }

        }


        /// <summary>
        /// Builds the Info object from the Info table. It returns null when the table has no row or
        /// when reading fails, since both catches swallow errors.
        /// </summary>
        public AdditionalInfoDrametro ReadInfo()
        {
            AdditionalInfoDrametro info = null;
            try
            {
                Database.Open();

                OleDbCommand comm = Database.Connection.CreateCommand();

                //выбираем информацию
                comm.CommandText = "SELECT * FROM Info ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    // Every row replaces info, so with several rows the last one read is returned.
                    while (reader.Read())
                    {
                        //читаем данные
                        string brandId = Convert.ToString(reader["BrandID"]);
                        string brandName = Convert.ToString(reader["BrandName"]);
                        string versionStructure = Convert.ToString(reader["VersionStructure"]);
                        DateTime date = Convert.ToDateTime(reader["Updated"]);
                        string homePage = Convert.ToString(reader["HomePage"]);
                        string country = Convert.ToString(reader["Country"]);
                        string discription = Convert.ToString(reader["Description"]);
                        string deepLink = Convert.ToString(reader["DeepLink"]);
                        string deepLinkLogin = Convert.ToString(reader["DeepLinkLogin"]);
                        string deepLinkPassword = Convert.ToString(reader["DeepLinkPassword"]);


                        // Version.Parse throws on text such as an empty VersionStructure. The
                        // inner catch then leaves info as it was, null for a first row.
                        info = new AdditionalInfoDrametro(brandId, brandName, Version.Parse(versionStructure), date, homePage,
                            country, discription, string.Empty)
                        {
                            DeepLink = deepLink,
                            DeepLinkLogin = deepLinkLogin,
                            DeepLinkPassword = deepLinkPassword
                        };
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Database.Close();
            }
            return info;
        }

        public static readonly Version SupportedVersion = new Version(1, 1);


        /// <summary>
        /// Преобразовать существующую структуру базы в последнюю версию, если это возможно
        /// </summary>
        /// <returns></returns>
        public bool ConvertDBStructureToLastVersion()
        {
            // Brings the info file up to structure 1.5 by running each missing step in order, and
            // reports whether every needed step succeeded.
            bool retVal = false;

            try
            {
                // Each step stores its new version in DBInfo before the next check, so a file at
                // 1.2 runs only the 1.3, 1.4 and 1.5 steps.
                if (DBInfo.Version < new Version(1, 1))
                {
                    ConvertDBStructureToVersion_1_1();
                }
                if (DBInfo.Version < new Version(1, 2))
                {
                    ConvertDBStructureToVersion_1_2();
                }

                if (DBInfo.Version < new Version(1, 3))
                {
                    ConvertDBStructureToVersion_1_3();
                }
                if (DBInfo.Version < new Version(1, 4))
                {
                    ConvertDBStructureToVersion_1_4();
                }
                if (DBInfo.Version < new Version(1, 5))
                {
                    ConvertDBStructureToVersion_1_5();
                }

                // Reached only if no step threw. A file already at 1.5 or later also returns true,
                // having run nothing.
                retVal = true;

            }
            catch (Exception )
            {

            }
            // On failure the steps that already ran stay applied with their versions saved, so a
            // later call resumes at the first step that failed.
            return retVal;
        }


        /// <summary>
        /// Преобразовать структуру базы к версии 1.1
        /// </summary>
        /// <returns></returns>
        private bool ConvertDBStructureToVersion_1_1()
        {
            // Open precedes the try, so a failure to open skips the finally and goes straight to
            // the caller's catch.
            Database.Open();
            try
            {
                OleDbCommand comm = Database.Connection.CreateCommand();

                // ObjectID is the primary key, so each object can hold at most one type row.
                string sqlComm =
                    "Create Table ObjectTypes ( " +
                    " [ObjectID]  String  PRIMARY KEY, " +
                    " [ObjectTypeID]  INTEGER  " +

                    " )";
                comm.CommandText = sqlComm;
                comm.ExecuteNonQuery();

                // The version is raised in the cached DBInfo and saved to the file before the step
                // returns. UpdateInfo opens and closes the database itself while this step still
                // has it open.
                DBInfo.Version = new Version(1, 1);
                UpdateInfo(DBInfo);
            }
            catch (Exception e)
            {
                // Rethrows so ConvertDBStructureToLastVersion stops before the next step and
                // reports false.
                throw e;
            }
            finally
            {
                Database.Close();
            }
            return true;
        }

        /// <summary>
        /// Преобразовать структуру базы к версии 1.2
        /// </summary>
        /// <returns></returns>
        private bool ConvertDBStructureToVersion_1_2()
        {
            Database.Open();
            try
            {
                OleDbCommand comm = Database.Connection.CreateCommand();

                // Objects keys the EAN by ObjectID, giving one EAN per object.
                string sqlComm =
                    "Create Table Objects ( " +
                    " [ObjectID]  String  PRIMARY KEY, " +
                    " [EAN]  String  " +

                    " )";
                comm.CommandText = sqlComm;
                comm.ExecuteNonQuery();

                DBInfo.Version = new Version(1, 2);
                UpdateInfo(DBInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Database.Close();
            }
            return true;
        }

        private bool ConvertDBStructureToVersion_1_3()
        {
            Database.Open();
            try
            {
                OleDbCommand comm = Database.Connection.CreateCommand();

                // MaterialTemplate has its own autoincrement key and no unique constraint on
                // MaterialName; one row per material comes only from InsertMaterialTemplate
                // deleting before it inserts.
                string sqlComm =
                    "Create Table MaterialTemplate ( " +
                    " [MaterialTemplateID]  AUTOINCREMENT  PRIMARY KEY, " +

                    " [MaterialName]  String, " +
                    " [MaterialTemplateName]  String " +

                    " )";
                comm.CommandText = sqlComm;
                comm.ExecuteNonQuery();

                DBInfo.Version = new Version(1, 3);
                UpdateInfo(DBInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Database.Close();
            }
            return true;
        }

        private bool ConvertDBStructureToVersion_1_4()
        {
            Database.Open();
            try
            {
                OleDbCommand comm = Database.Connection.CreateCommand();

                // The per-object templates likewise get a surrogate key, and uniqueness of an
                // object-and-material pair relies on the delete in InsertObjectMaterialTemplate.
                string sqlComm =
                    "Create Table ObjectMaterialTemplate ( " +
                    " [ObjectMaterialTemplateID]  AUTOINCREMENT  PRIMARY KEY, " +

                    " [ObjectID]  String, " +
                    " [MaterialName]  String, " +
                    " [MaterialTemplateName]  String " +

                    " )";
                comm.CommandText = sqlComm;
                comm.ExecuteNonQuery();

                DBInfo.Version = new Version(1, 4);
                UpdateInfo(DBInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Database.Close();
            }
            return true;
        }

        private bool ConvertDBStructureToVersion_1_5()
        {
            Database.Open();
            try
            {
                OleDbCommand comm = Database.Connection.CreateCommand();

                // Step 1.5 creates two tables: update records, each with a date and an object
                // number, and a link table listing the objects of each update.
                string sqlComm1 =
                    "Create Table UpdateNewInDatabase ( " +
                    " [UpdateNewInDatabaseID]  AUTOINCREMENT  PRIMARY KEY, " +

                    " [DateCheckUpdated]  DATETIME, " +
                    " [ObjectNumber]  INTEGER" +
                    " )";
                // If the second CREATE fails, the first table already exists and the version stays
                // below 1.5, so a retry of this step fails at the first CREATE.
                comm.CommandText = sqlComm1;
                comm.ExecuteNonQuery();

                OleDbCommand comm2 = Database.Connection.CreateCommand();
                // ObjectInUpdateDatabase refers to an update through the UpdateNewInDatabaseID
                // copied from the first table; no foreign key is declared.
                string sqlComm2 =
                    "Create Table ObjectInUpdateDatabase ( " +
                    " [ObjectInUpdateDatabaseID]  AUTOINCREMENT  PRIMARY KEY, " +

                    " [UpdateNewInDatabaseID]  INTEGER, " +
                    " [ObjectID]  String " +
                    " )";
                comm.CommandText = sqlComm2;
                comm.ExecuteNonQuery();

                DBInfo.Version = new Version(1, 5);
                UpdateInfo(DBInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Database.Close();
            }
            return true;
        }


        /// <summary>
        /// Adds an update record with the given date text and an object number of 0, then returns
        /// the new record's autoincrement id.
        /// </summary>
        public int CreateNewUpdate(string dataCreate)
        {
            int retVal = 0;
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                // The date is sent as a quoted string literal into the DATETIME column, so its
                // text must be a form the provider can convert to a date.
                comm.CommandText =
                      "INSERT INTO UpdateNewInDatabase (DateCheckUpdated, ObjectNumber ) " +
                      "VALUES ( '" + EscapeSql(dataCreate) + "', " + "0 )";

                comm.ExecuteNonQuery();

                // @@Identity returns the last autoincrement value created on this connection. It
                // must run on the same open connection as the insert, before the finally closes
                // it.
                comm.CommandText = "Select @@Identity";

                // The unboxing cast requires the scalar to come back as an Int32; any other type
                // throws to the caller.
                retVal = (int)comm.ExecuteScalar();
            }
            finally
            {
                Database.Close();
            }

            return retVal;

        }

        /// <summary>
        /// Links one object to an update record. It has no version gate, so on a file below 1.5 the
        /// insert fails and the error reaches the caller.
        /// </summary>
        public void InsertObjectInUpdate(int UpdateNewInDatabaseID, string ObjectID)
        {
            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                // The id is written inside quotes into the INTEGER column, for example '5'.
                comm.CommandText =
                      "INSERT INTO ObjectInUpdateDatabase (UpdateNewInDatabaseID, ObjectID ) " +
                      "VALUES ( '" + UpdateNewInDatabaseID + "', '" + EscapeSql(ObjectID) + "'  )";

                comm.ExecuteNonQuery();
            }
            finally
            {
                Database.Close();
            }
        }

        /// <summary>
        /// Returns every update record as id to date text, empty before structure 1.5 or when the
        /// read fails.
        /// </summary>
        public Dictionary<int, string> ReadAllListUpdate()
        {
            Dictionary<int, string> dictinoryUpdate = new Dictionary<int, string>();

            if (DBInfo.Version < new Version(1, 5)) return dictinoryUpdate;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                comm.CommandText = "SELECT * FROM UpdateNewInDatabase ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        int updateID = Convert.ToInt32(reader["UpdateNewInDatabaseID"]);
                        // The DATETIME value is returned as text produced by Convert.ToString in
                        // the current culture, not as the string passed to CreateNewUpdate.
                        string date = Convert.ToString(reader["DateCheckUpdated"]);

                        // Add does not collide here because the ids come from the autoincrement
                        // primary key.
                        dictinoryUpdate.Add(updateID, date);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }


            return dictinoryUpdate;
        }

        /// <summary>
        /// Lists the objects linked to one update record, in row order, and returns an empty list
        /// before structure 1.5 or on error.
        /// </summary>
        public List<string> ReadAllObjectInUpdate(int UpdateNewInDatabaseID)
        {
            List<string> newObjInUpdate = new List<string>();

            if (DBInfo.Version < new Version(1, 5)) return newObjInUpdate;

            try
            {
                Database.Open();
                OleDbCommand comm = Database.Connection.CreateCommand();

                // The integer id is appended to the SQL as plain text, so no quoting or escaping
                // is needed.
                comm.CommandText = "SELECT ObjectID FROM ObjectInUpdateDatabase " +
                                   " WHERE UpdateNewInDatabaseID = " + UpdateNewInDatabaseID +
                                   " ";

                OleDbDataReader reader = null;
                try
                {
                    reader = comm.ExecuteReader();

                    while (reader != null && reader.Read())
                    {
                        string objectId = Convert.ToString(reader["ObjectID"]);
                        newObjInUpdate.Add(objectId);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                Database.Close();
            }

            return newObjInUpdate;
        }



        /// <summary>
        /// Получить имя материала для его отображения в интерфейсе
        /// </summary>
        /// <param name="materialName"></param>
        /// <returns></returns>
        public string GetMaterialTemplateName(string materialName)
        {
            // Reads only the cached map and never queries the file, so ReadAllMaterialTemplates
            // must run first; until then every name gives an empty string.
            if (m_materialNameMapTemplates == null)
                return string.Empty;


            // A null materialName makes Dictionary.ContainsKey throw ArgumentNullException.
            if (m_materialNameMapTemplates.ContainsKey(materialName))
                return m_materialNameMapTemplates[materialName];

            return string.Empty;
        }

        /// <summary>
        /// Looks up the cached per-object map at two levels and returns an empty string as soon as
        /// the map, the object or the material is missing.
        /// </summary>
        public string GetObjectMaterialTemplateName(string objectId, string materialName)
        {
            if (m_objectMaterialNameMapTemplates == null)
                return string.Empty;

            if (!m_objectMaterialNameMapTemplates.ContainsKey(objectId))
                return string.Empty;

            if (!m_objectMaterialNameMapTemplates[objectId].ContainsKey(materialName))
                return string.Empty;

            return m_objectMaterialNameMapTemplates[objectId][materialName];
        }

        /// <summary>
        /// This adapter keeps no such per-object info, so the call does nothing.
        /// </summary>
        public void SaveDrametroInfoObject(string objectID, DrametroInfoObject info)
        {
        }
       
        #region Flipped Object Parts


        /// <summary>
        /// Flipping is not stored by this adapter: the query always answers false and the two
        /// methods below do nothing.
        /// </summary>
        public bool FlipObjectPart(string materialName, uint objectpartID, string dbVersion)
        {
          return false;
        }

        public void InsertFlipObjectPart(string objectID, uint objectPartID, string drametroDBVersion)
        {
        }

        public void RemoveFlipObjectPart(string objectID, uint objectPartID)
        {
        }



        #endregion


    }
}
