using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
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

  /// <summary>
  /// Makes the neighbour of the current edge current; with no current edge, index -1 leads to
  /// the first edge going forward and the last going back. The undo step restores the edge
  /// that was current.
  /// </summary>
  public override Command BuildCommand(Room room)
  {
    if (room.EdgeManager.Edges.Count == 0)
      return DoNothing;
    Edge previousEdge = room.EdgeManager.CurrentEdge;
    int index = previousEdge == null ? -1 : room.EdgeManager.Edges.IndexOf(previousEdge);
    Edge neighbourEdge = GetNeighbourEdge(room, index);
    room.EdgeManager.CurrentEdge = neighbourEdge;
    ChangeManager.Invalidate(neighbourEdge, ChangeAspect.View);
    return new InvalidateEdgeCommand(this, previousEdge);
  }
}
