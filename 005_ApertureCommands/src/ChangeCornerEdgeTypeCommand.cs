using DralaVan;
namespace ApertureCommands;
internal partial class ChangeCornerEdgeTypeCommand : RoomCommand
{
  private readonly bool convex;
  private readonly bool mitered;
  /// <summary>
  /// Stores the requested corner form; the room is only changed when the command is built.
  /// </summary>
  public ChangeCornerEdgeTypeCommand(bool convex, bool mitered)
  {
    this.Description = CommandsStrings.CHANGE_CORNER_EDGE_TYPE;
    this.convex = convex;
    this.mitered = mitered;
  }
  private bool IsConvex => this.convex;
  private bool IsMitered => this.mitered;

  /// <summary>
  /// Gives the selected edges of the room, or the current one when none is selected, the
  /// overlap of the requested corner form: mitered, else joined for a convex corner and clipped
  /// for a concave one. The undo restores each edge's former overlap.
  /// </summary>
  public override Priteza.Framework.Command.Command BuildCommand(Priteza.Datamodel.Architect.Room room)
  {
    System.Collections.Generic.List<Priteza.Datamodel.Architect.Edges.Edge> edges = new System.Collections.Generic.List<Priteza.Datamodel.Architect.Edges.Edge>(room.EdgeManager.Edges.Selected);
    if (edges.Count == 0 && room.EdgeManager.CurrentEdge != null)
      edges.Add(room.EdgeManager.CurrentEdge);
    Priteza.Datamodel.Architect.Edges.EdgeOverlapType type = this.IsMitered ? Priteza.Datamodel.Architect.Edges.EdgeOverlapType.Miter : (this.IsConvex ? Priteza.Datamodel.Architect.Edges.EdgeOverlapType.Join : Priteza.Datamodel.Architect.Edges.EdgeOverlapType.Clip);
    Priteza.Framework.Command.CumulativeCommand cumulativeCommand = new Priteza.Framework.Command.CumulativeCommand(this.Description);
    foreach (Priteza.Datamodel.Architect.Edges.Edge edge in edges)
      cumulativeCommand.Add(new ChangeEdgeTypeCommand2(edge, type).Run());
    return cumulativeCommand;
  }
}
