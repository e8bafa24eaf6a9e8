using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Framework.ModuleCommunications
{
    /// <summary>
    ///Defines methods needed for commanding edges.
    /// </summary>
    public interface IEdgeCommander
    {
        /// <summary>
        ///Remove undamaged edges.
        /// </summary>
        /// <param name="edges"></param>
        void RemoveDamageEdges(EdgeCollection edges);

        /// <summary>
        /// Takes all damaged edges and returns them collection.
        /// </summary>
        /// <param name="room">Room, which is checked for damaged edges.</param>
        /// <returns>Collection of all the edges, that needs to be repaired. Can be empty or null.</returns>
        EdgeCollection GetDamagedEdges(Room room);

        /// <summary>
        ///Remove all damaged edges.
        /// </summary>
        void RemoveDamagedEdges();
    }
}
