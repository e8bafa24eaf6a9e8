using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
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
}
