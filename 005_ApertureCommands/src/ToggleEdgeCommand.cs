using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
namespace ApertureCommands;
internal partial class ToggleEdgeCommand : RoomCommand
{
  private readonly bool useSelection;
  private readonly Edge edge;
  public ToggleEdgeCommand(Edge edge)
  {
    this.Description = "!";
    // Toggling is not recorded as a separate step.
    this.Considerable = false;
    this.edge = edge;
  }

  public ToggleEdgeCommand(Edge edge, bool useSelection)
    : this(edge)
  {
    this.useSelection = useSelection;
  }

  public override Command BuildCommand(Room room)
  {
    return this.useSelection ? this.Forward() : this.Toggle();
  }

  private Command Forward()
  {
    // When useSelection is set, selection replaces the toggle.
    return this.useSelection ? new EdgeSelectionCommand(this.edge).Run() : new ToggleEdgeCommand(this.edge).Run();
  }

  /// <summary>
  /// Makes the edge the current one, or clears the current edge when the edge already is; the
  /// undo step restores the edge that was current.
  /// </summary>
  private Command Toggle()
  {
    Edge previousEdge = EdgeCommander2.SelectedEdge;
    EdgeCommander2.SelectedEdge = previousEdge == this.edge ? null : this.edge;
    ChangeManager.Invalidate(this.edge, ChangeAspect.View);
    return new InvalidateEdgeCommand(this, previousEdge);
  }
}
