/*
 * Removes edges from the current room as one undoable step. It walks the edge list from the end
 * and asks DeleteEdge whether each edge belongs to the chosen destination. Each chosen edge is
 * removed by running a RemoveEdgeCommand, whose undo is gathered into a single cumulative command.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal partial class RemoveEdgesCommand : RoomCommand
    {
        #region ctors

        /// <summary>
        /// Set by the constructor. Only when this is false are edges with a PlaneEdgeProfile kept.
        /// The destination constructor chains this(), so it always keeps them.
        /// </summary>
        bool remove3Dtiles = true;
        public RemoveEdgesCommand(bool remove3Dtiles = false)
        {
            Description = CommandsStrings.REMOVE_EDGE;
            this.Destination = EdgeDestinations.EdgeDestination.All;
            this.remove3Dtiles = remove3Dtiles;
        }
        /// <summary>
        /// Removes only the edges of the given destination: those of the mural or the aperture,
        /// or, for the room, the room's own edges.
        /// </summary>
        public RemoveEdgesCommand(EdgeDestinations.EdgeDestination destination, AbstractChild destinationObject) : this()
        {
            this.Destination = destination;
            this.DestinationObject = destinationObject;
        }
        #endregion ctors

        #region Properties

        private EdgeDestinations.EdgeDestination Destination { get; set; }
        private AbstractChild DestinationObject { get; set; }
        private Mural DestinationMural => DestinationObject as Mural;
        private Aperture DestinationAperture => DestinationObject as Aperture;

        #endregion Properties

        public override Command BuildCommand(Room room)
        {
            var cumulCmd = new CumulativeCommand(Description);

            // all sides are deleted
            for (var i = Get.CurRoom.EdgeManager.Edges.Count - 1; i >= 0; i--)     //Can cause a removal of multiple edges!
            {
                // Walking from the end means a removal shifts only edges that have already been
                // visited.
                var edge = Get.CurRoom.EdgeManager.Edges[i];

                if (!remove3Dtiles && (edge.Profile is PlaneEdgeProfile))
                {
                    continue;
                }
                
                if (DeleteEdge(edge))
                {
                    // One removal can take several edges with it, so the count is compared before
                    // and after.
                    var initialCount = Get.CurRoom.EdgeManager.Edges.Count;

                    var cmd = new RemoveEdgeCommand(edge);
                    var internalCommand = cmd.Run();
                    // A null or DoNothing result has nothing to undo and is left out of the
                    // cumulative command.
                    if (internalCommand != null && internalCommand != DoNothing) cumulCmd.Insert(internalCommand);

                    var finalCount = Get.CurRoom.EdgeManager.Edges.Count;
                    if (initialCount > finalCount)
                    {
                        // Example: with 10 edges, i is 9 and three edges go, leaving 7. Then i
                        // drops by 2 to 7, and the loop's decrement makes it 6, the last valid
                        // index.
                        i -= (initialCount - finalCount - 1);
                    }
                }
            }

            return cumulCmd;
        }

        /// <summary>
        /// Whether the edge goes: every edge for the whole room, else only the edges lying on a
        /// face of the destination mural or of the destination aperture.
        /// </summary>
        private bool DeleteEdge(Edge edge)
        {
            switch (Destination)
            {
                case EdgeDestinations.EdgeDestination.Mural:
                    // If DestinationObject is not a Mural, the property is null and no edge is
                    // chosen. Otherwise an edge counts when either side surface belongs to the
                    // mural.
                    return DestinationMural != null && (IsOn(edge.Left, DestinationMural) || IsOn(edge.Right, DestinationMural));
                case EdgeDestinations.EdgeDestination.Aperture:
                    return DestinationAperture != null && (IsOnAperture(edge.Left) || IsOnAperture(edge.Right));
                default:
                    // Any other destination value, All included, removes every edge.
                    return true;
            }
        }

        private static bool IsOn(Surface surface, Construction construction)
        {
            return surface != null && surface.Construction == construction;
        }

        private bool IsOnAperture(Surface surface)
        {
            // A side lies on the aperture when its surface's construction is a HalfAperture of
            // that aperture.
            return surface?.Construction is HalfAperture halfAperture && halfAperture.Aperture == DestinationAperture;
        }
    }
}
