using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
namespace ApertureCommands;
internal abstract partial class NeighbourEdgeCommand : RoomCommand
{
  protected NeighbourEdgeCommand()
  {
    this.Description = "!";
    this.Considerable = false;
  }

  /// <summary>
  /// Returns the edge next to the one at index, with wrap-around at the ends of the list.
  /// </summary>
  protected abstract Edge GetNeighbourEdge(Room room, int index);
}
