/*
 * Loads an object's sockets, pin and water connection points by object ID, matching the connection
 * members of ISanitary.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Drametro
{
    public interface IPunktLoader
    {
        SocketCollection LoadSockets(string objectID);

        Pin LoadPin(string objectID);

        List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryConnectionPoint> LoadWaterConnection(string objectID);
    }
}
