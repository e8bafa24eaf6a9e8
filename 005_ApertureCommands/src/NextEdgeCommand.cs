/*
 * Steps to the following edge in the room's list, wrapping from the last edge to index 0; index -1
 * gives the first edge.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
namespace ApertureCommands;
internal class NextEdgeCommand : NeighbourEdgeCommand
{
  protected override Edge GetNeighbourEdge(Room room, int index)
  {
    int count = room.EdgeManager.Edges.Count;
    int neighbourIndex = index < count - 1 ? index + 1 : 0;
    return room.EdgeManager.Edges[neighbourIndex];
  }
}
