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
}
