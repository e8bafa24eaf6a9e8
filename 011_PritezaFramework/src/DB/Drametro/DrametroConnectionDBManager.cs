using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Geo;

namespace Priteza.Framework.DB.Drametro
{
    /// <summary>
    /// This class handles the database operations concerning the opening, closing and read/write operations of the database.
    /// </summary>
    public class DrametroConnectionDBManager : DBManager
    {
        public DrametroConnectionDBManager()
            : base()
        {
            // nothing to do
        }

        /// <summary>
        /// Initialize the adapter, in for the given class DrametroConnectionDBAdapter
        /// </summary>
        /// <param name="adapter">adapter to initalize</param>
        public void InitAdapter(IDBAdapter adapter)
        {
            SetBaseAdapter(adapter);
        }



        /// <summary>
        /// The cast throws InvalidCastException on first use if InitAdapter was given a different
        /// IDBAdapter. It returns null if InitAdapter was never called.
        /// </summary>
        private DrametroConnectionDBAdapter adapter
        {
            get { return (DrametroConnectionDBAdapter)Adapter; }
        }

        /// <summary>
        /// Get Connectionpoints of a specified object
        /// </summary>
        /// <param name="globalObjectID">Specified object ID</param>
        public PunktCollection GetConnectionPoints(string globalObjectID)
        {
            return adapter.ReadConnectionPoints(globalObjectID);
        }
        /// <summary>
        /// saves a punkt list
        /// </summary>
        /// <param name="listPunkt">punktlist to save</param>
        /// <param name="GlobalObjectID">id of the object the punkts should be appended to.</param>
        public void SaveConnectionPoint(PunktCollection listPunkt, string GlobalObjectID)
        {
            adapter.AppendConnectionPointr(listPunkt, GlobalObjectID);
        }
        /// <summary>
        /// Updates single connectionpoint
        /// </summary>
        /// <param name="connPoint">Connectionpoint to update</param>
        /// <param name="GlobalObjectID">id of the object the connectionpoints should be updated to</param>
        public void UpdateConnectionPoint(Punkt connPoint, string GlobalObjectID)
        {
            adapter.UpdateConnectionPointr(connPoint, GlobalObjectID);
        }

        /// <summary>
        /// Search Objects with given connection type
        /// </summary>
        /// <param name="connectionType"></param>
        public List<string> GetObjectsIdWithConnection(string connectionType)
        {

            // Only "Pin" is told apart. Every other value searches for sockets.
            return adapter.GetObjectsIdWithConnection(connectionType);
        }

    }
}
