using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework.Diagnostics;
using Priteza.Geom3D;

namespace Priteza.Framework.DB.Drametro
{
    /// <summary>
    /// Adapter for the ConnectionPoints table of an Access database. Call CreateConnection before
    /// any read or write; each public operation opens the connection itself and closes it again in
    /// a finally block.
    /// </summary>
    public class DrametroConnectionDBAdapter : IDBAdapter
    {
        private OleDbConnection connection;
        private OleDbDataReader reader;

        #region Constructor

        /// <summary>
        /// this is the default constructor. The user must set the path, so it is able to
        /// find and open the designated database.
        /// </summary>
        public DrametroConnectionDBAdapter()
            : base()
        {
            //nothing to do
        }

        #endregion Constructor

        #region DataBase Handling

        /// <summary>
        /// Creates the Connection whiche is necesary for OLEDB. A database must be located somewhere at the pc
        /// and the path must be set.
        /// </summary>
        /// <param name="path">Persitent path of a database file</param>
        public void CreateConnection(string path)
        {
            // The attribute reset runs only for an existing file, so a read-only database file can
            // still be opened for writing.
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }
            // The connection string is assembled from the platform provider prefix and the path in
            // quotes. Nothing is opened here, so a missing file shows up only when OpenConnection
            // is called.
            connection = new OleDbConnection(ApplicationPlatform.GetDatabaseProvider(true)
                  + "Data source=\"" + path + "\";"
                  + "Persist Security Info=False;");
        }

        private OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Openes the database for reading or writing. In case of any trouble
        /// the exception handler needs to catch the exception.
        /// </summary>
        public OleDbConnection OpenConnection()
        {
            // Throws if CreateConnection was not called first, because the field is still null.
            // The method never returns null, so the callers' null checks never take effect.
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Close the database. Otherwise neither reading nor writing operations are possible.
        /// </summary>
        public void CloseConnection()
        {
            Connection.Close();
        }

        #endregion DataBase Handling

        #region Read and Write Operations

        private OleDbDataReader Reader
        {
            get { return reader; }
            set { reader = value; }
        }

        /// <summary>
        /// Reads the connection points from the database
        /// </summary>
        /// <param name="globalObjectID">id of the object</param>
        /// <returns>Punkt collection of the object</returns>
        public PunktCollection ReadConnectionPoints(string globalObjectID)
        {

            // Created before the try, so a failure still yields an empty collection rather than
            // null.
            PunktCollection listPunkts = new PunktCollection();
            try
            {
                // open the connection to database
                if (OpenConnection() == null)
                {
                    // nothing much to do
                    return null;
                }

                // instatiate the commandtext needed to reading the database.
                OleDbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM ConnectionPoints"
                                                 + "  WHERE GlobalID = ?";
                // A null id is sent as an empty string, because the OLE DB parameter cannot carry
                // a null reference. OLE DB binds parameters by position, so the name is only a
                // label.
                command.Parameters.AddWithValue("@GlobalID", (object)globalObjectID ?? string.Empty);
                try
                {
                    // execute the database
                    Reader = command.ExecuteReader();
                    // go through each entry
                    while (Reader.Read())
                    {

                        Point3D loc = new Point3D();

                        // read out each column in the database table according to the data session
                        loc.X = Convert.ToDouble(Reader["LocationX"]);
                        loc.Y = Convert.ToDouble(Reader["LocationY"]);
                        loc.Z = Convert.ToDouble(Reader["LocationZ"]);

                        Vector3D ortZ = new Vector3D();
                        ortZ.X = Convert.ToDouble(Reader["OrtZ_X"]);
                        ortZ.Y = Convert.ToDouble(Reader["OrtZ_Y"]);
                        ortZ.Z = Convert.ToDouble(Reader["OrtZ_Z"]);

                        Vector3D ortX = new Vector3D();
                        ortX.X = Convert.ToDouble(Reader["OrtX_X"]);
                        ortX.Y = Convert.ToDouble(Reader["OrtX_Y"]);
                        ortX.Z = Convert.ToDouble(Reader["OrtX_Z"]);

                        // read out the type of the connection point and
                        // try to claassify it insofar it is an Geo.Socket or
                        // an Geo.Pin
                        ConnectionType conType = (ConnectionType)Convert.ToInt16(Reader["ConnectionType"]);

                        if (conType == ConnectionType.Pin)
                        {
                            // Pins and sockets are built with no owner (the first argument is
                            // null). Sanitary points keep their exact connection type instead.
                            Punkt punkt = new Pin(null, loc, ortX, ortZ);
                            listPunkts.Add(punkt);
                        }
                        else if (conType == ConnectionType.Socket)
                        {
                            Punkt punkt = new Socket(null, loc, ortX, ortZ);
                            listPunkts.Add(punkt);
                        }
                        else if (conType == ConnectionType.WaterColdIn
                            || conType == ConnectionType.WaterOut
                            || conType == ConnectionType.WaterHotIn
                            || conType == ConnectionType.WaterOut)
                        {
                            Punkt punkt = new SanitaryConnectionPoint(conType, loc, ortX, ortZ);
                            listPunkts.Add(punkt);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors while reading rows are reported, and the rows read so far are still
                    // returned.
                    ErrorManager.Report("DrametroConnectionDBAdapter::ReadConnectionPoint", "Don't read Database ", e, "", true);
                }
                finally
                {
                    //close the reader if the function run through successfully or fails.
                    Reader.Close();
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("DrametroConnectionDBAdapter::ReadConnectionPoint", "Don't read Database ", e, "", true);
            }
            finally
            {
                CloseConnection();
            }
            return listPunkts;
        }

        /// <summary>
        /// Saves the Socket/Pin List to database,
        /// </summary>
        /// <param name="listPunkts">List with the Sockets/Pins</param>
        /// <param name="globalObjectID">ID of the object</param>
        public void AppendConnectionPointr(PunktCollection listPunkts, string globalObjectID)
        {

            try
            {
                // open the connection
                if (OpenConnection() == null)
                {
                    // nothing to do
                    return;
                }

                // instantiate the database to be able
                // to modifiy it
                OleDbCommand command = connection.CreateCommand();
                command.CommandText = "DELETE FROM ConnectionPoints WHERE GlobalID = ?";
                command.Parameters.AddWithValue("@GlobalID", (object)globalObjectID ?? string.Empty);
                // The object's existing points are deleted first, so the list fully replaces them.
                // An empty list therefore clears the object. There is no transaction, so a failure
                // partway through leaves the object with only some of its points.
                command.ExecuteNonQuery();

                // go through each socket of the list
                foreach (Punkt punkt in listPunkts)
                {
                    ConnectionType conType;
                    if (punkt is Pin)
                    {
                        conType = ConnectionType.Pin;
                    }
                    else if (punkt is Socket)
                    {
                        conType = ConnectionType.Socket;
                    }
                    else if (punkt is SanitaryConnectionPoint spoint)
                    {
                        conType = spoint.GetConnectionType();
                    }
                    else
                    {
                        // Points of an unknown kind are not stored.
                        continue;
                    }


                    command.CommandText = "INSERT INTO ConnectionPoints " +
                    " (" +
                    " GlobalID, LocationX, LocationY, LocationZ, OrtX_X, OrtX_Y, OrtX_Z, OrtZ_X, OrtZ_Y, OrtZ_Z, " +
                    " ConnectionType ) " +
                    " VALUES ( " +
                    "?, " +
                    roundingDoubles(punkt.Location.X) + ", " + roundingDoubles(punkt.Location.Y) + ", " + roundingDoubles(punkt.Location.Z) + ", " +
                    roundingDoubles(punkt.OrtX.X) + ", " + roundingDoubles(punkt.OrtX.Y) + ", " + roundingDoubles(punkt.OrtX.Z) + ", " +
                    roundingDoubles(punkt.OrtZ.X) + ", " + roundingDoubles(punkt.OrtZ.Y) + ", " + roundingDoubles(punkt.OrtZ.Z) + ", "
                    + "" + (int)conType + " )";
                    // The command object is reused, so the previous parameter must be removed or
                    // the placeholders would no longer match.
                    command.Parameters.Clear();
                    // Unlike the delete above, this throws on a null id, because ToString is
                    // called on it. That happens only once the old rows are already gone.
                    command.Parameters.AddWithValue("@GlobalID", globalObjectID.ToString());

                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                CloseConnection();
            }
        }
        /// <summary>
        /// Updeats a connection point
        /// </summary>
        /// <param name="conPoint">Point of interest</param>
        /// <param name="GlobalObjectID">ID of the object, whose connection point is changed</param>
        public void UpdateConnectionPointr(Punkt conPoint, string GlobalObjectID)
        {

            // Exceptions are not caught here. They reach the caller after the connection is
            // closed.
            try
            {
                // open the database to be able for writing operations
                if (OpenConnection() == null)
                {
                    // nothing to do
                    return;
                }

                ConnectionType conType;
                switch (conPoint)
                {
                    // A null point returns without any change. The finally block still closes the
                    // connection.
                    case null:
                        return;
                        
                    case Pin _:
                        conType = ConnectionType.Pin;
                        break;

                    case Socket _:
                        conType = ConnectionType.Socket;
                        break;

                    case SanitaryConnectionPoint spoint:
                        conType = spoint.GetConnectionType();
                        break;
                        
                    default:
                        return;
                }

                OleDbCommand command = connection.CreateCommand();
                // Only the object's rows of this point's connection type are overwritten, so its
                // points of other types keep their values.
                command.CommandText = "UPDATE ConnectionPoints "
                            + " SET LocationX = " + roundingDoubles(conPoint.Location.X)
                            + ", LocationY = " + roundingDoubles(conPoint.Location.Y)
                            + ", LocationZ = " + roundingDoubles(conPoint.Location.Z)
                            + ", OrtX_X = " + roundingDoubles(conPoint.OrtX.X)
                            + ", OrtX_Y = " + roundingDoubles(conPoint.OrtX.Y)
                            + ", OrtX_Z = " + roundingDoubles(conPoint.OrtX.Z)
                            + ", OrtZ_X = " + roundingDoubles(conPoint.OrtZ.X)
                            + ", OrtZ_Y = " + roundingDoubles(conPoint.OrtZ.Y)
                            + ", OrtZ_Z = " + roundingDoubles(conPoint.OrtZ.Z)
                            + ", ConnectionType = " + (int)conType
                            + "  WHERE GlobalID = ? AND ConnectionType = ?";
                command.Parameters.AddWithValue("@GlobalID", (object)GlobalObjectID ?? string.Empty);
                command.Parameters.AddWithValue("@ConnectionType", (int)conType);


                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }
        #endregion Read and Write Operations

        #region utilitys

        private string roundingDoubles(double a)
        {
            // Rounds to 5 decimals and swaps a decimal comma for a point, so the culture-formatted
            // number is valid SQL. For example, 1.234567 becomes "1.23457" even under a German
            // culture.
            return Math.Round(a, 5).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Gets Objects with sockets or pins
        /// </summary>
        /// <param name="connectionType">Pin or Socket</param>
        public List<string> GetObjectsIdWithConnection(string connectionType)
        {
            List<string> stringList = new List<string>();

            int conntype;
            // Any string other than exactly "Pin" is treated as Socket, including null and water
            // kinds.
            if (connectionType == "Pin")
            {
                conntype = (int)ConnectionType.Pin;
            }
            else
            {
                conntype = (int)ConnectionType.Socket;
            }
            try
            {
                // open the connection to database
                if (OpenConnection() == null)
                {
                    // nothing much to do
                    return null;
                }

                // instatiate the commandtext needed to reading the database.
                OleDbCommand command = connection.CreateCommand();
                // Get only Objectids with a point-connection or socket-connection
                command.CommandText = "SELECT GlobalID FROM ConnectionPoints WHERE ConnectionType = " + conntype;
                using (var reader = command.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        string globalID = Convert.ToString(reader["GlobalID"]);
                        stringList.Add(globalID);
                    }
                    reader.Close();
                }
            }
            catch
            {
                // do nothing
            }
            finally
            {
                //close the connection if the function run through successfully or fails.
                CloseConnection();
            }

            return stringList;
        }
        #endregion utilitys
    }
}
