/*
 * Steps to the preceding edge in the list, wrapping from index 0, or -1 when none is current, to
 * the last edge.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
namespace ApertureCommands;
internal class PreviousEdgeCommand : NeighbourEdgeCommand
{
  protected override Edge GetNeighbourEdge(Room room, int index)
  {
    int count = room.EdgeManager.Edges.Count;
    int neighbourIndex = index > 0 ? index - 1 : count - 1;
    return room.EdgeManager.Edges[neighbourIndex];
  }
}
