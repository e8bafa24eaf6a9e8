/*
 * Loads an object's connection points from a fixed database file and hands back only those of one
 * kind. Each load method builds its own adapter and manager, gives the adapter a connection to the
 * file, registers it with the manager, then reads every point stored for the object and keeps the
 * ones whose runtime type matches. The adapter must get its connection before the manager reads,
 * since the read opens that connection. Read errors are reported through ErrorManager rather than
 * thrown, so callers get an empty list or null instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB.Drametro
{
    /// <summary>
    /// Loader for sockets
    /// </summary>
    public class PunktLoader : IPunktLoader
    {
        public PunktLoader()
        {
            // nothing to do
        }

        //Path to database
        private string DrametroDB
        {
            get
            {
                // Rebuilt on each access, so a changed settings path takes effect on the next
                // load.
                return Path.Combine(Get.PritezaSettings.DrametroDatabasePath, "DrametroObjectConnection.mdb");
            }
        }

        #region IPunktLoader Members

        /// <summary>
        /// Loads sockets of a specified objec
        /// </summary>
        /// <param name="objectID">Specified object ID</param>
        public SocketCollection LoadSockets(string objectID)
        {
            SocketCollection list = new SocketCollection();
            DrametroConnectionDBAdapter adapter = new DrametroConnectionDBAdapter();
            DrametroConnectionDBManager manager = new DrametroConnectionDBManager();
            try
            {
                // Must come before the read, because the adapter opens this connection inside
                // GetConnectionPoints.
                adapter.CreateConnection(DrametroDB);
                manager.InitAdapter(adapter);
                // Every stored point of the object comes back here, and the type test below keeps
                // only sockets.
                foreach (Punkt punkt in manager.GetConnectionPoints(objectID))
                {
                    if (punkt is Socket)
                    {
                        list.Add((Socket)punkt);
                    }
                }             
            }
            catch (Exception e)
            {
                // Exceptions are reported, not rethrown, so the caller gets whatever sockets were
                // collected before the failure, possibly none.
                ErrorManager.Report("PunktLoader::LoadSockets", "don't read database" , e,"",true);
            }
            return list;
        }

        /// <summary>
        /// Loads First pin of a specified object
        /// </summary>
        /// <param name="objectID">Specified object ID</param>
        public Pin LoadPin(string objectID)
        {
            DrametroConnectionDBAdapter adapter = new DrametroConnectionDBAdapter();
            DrametroConnectionDBManager manager = new DrametroConnectionDBManager();
            try
            {
                adapter.CreateConnection(DrametroDB);
                manager.InitAdapter(adapter);
                foreach (Punkt punkt in manager.GetConnectionPoints(objectID))
                {
                    if (punkt is Pin)
                    {
                        // Returns the first pin in the order the rows were read, and any further
                        // pins of the same object are ignored.
                        return (Pin)punkt;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("PunktLoader::LoadPin", "don't read database" , e,"",true);
            }

            // Null both when the object has no pin and when reading failed.
            return null;
        }

        /// <summary>
        /// Loads Water connections of a specified object
        /// </summary>
        /// <param name="objectID"></param>
        public List<SanitaryConnectionPoint> LoadWaterConnection(string objectID)
        {
            List<SanitaryConnectionPoint> list = new List<SanitaryConnectionPoint>();
            DrametroConnectionDBAdapter adapter = new DrametroConnectionDBAdapter();
            DrametroConnectionDBManager manager = new DrametroConnectionDBManager();
            try
            {
                adapter.CreateConnection(DrametroDB);
                manager.InitAdapter(adapter);
                foreach (Punkt punkt in manager.GetConnectionPoints(objectID))
                {
                    // The pattern match casts and filters in one step, keeping water connection
                    // points only.
                    if (punkt is SanitaryConnectionPoint sanPoint)
                    {
                        list.Add(sanPoint);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("PunktLoader::LoadSockets", "don't read database", e, "", true);
            }
            return list;
        }
        #endregion
    }
}
