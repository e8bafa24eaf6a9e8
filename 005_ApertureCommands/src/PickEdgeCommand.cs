/*
 * Finds the edge under a 2D point and makes it the room's current edge, or hands it to
 * EdgeSelectionCommand. When no edge is passed in, BuildCommand hit-tests the room's edges against
 * every region in view for the view mode and scale. It keeps the hit in the edge field. The
 * command is marked not considerable, and its undo restores the edge that was current before.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
namespace ApertureCommands;
internal partial class PickEdgeCommand : RoomCommand
{
  private readonly Point2D location;
  private readonly ViewModes viewMode;
  private readonly double scale;
  /// <summary>
  /// Not readonly, since BuildCommand fills it in when the constructor got null.
  /// </summary>
  private Edge edge;
  private readonly double tolerance;
  private readonly bool useSelection;
  public PickEdgeCommand(Point2D location, ViewModes viewMode, double scale, Edge edge, double tolerance)
  {
    this.Description = "!";
    this.location = location;
    this.viewMode = viewMode;
    this.scale = scale;
    this.edge = edge;
    this.tolerance = tolerance;
    this.Considerable = false;
  }

  public PickEdgeCommand(Point2D location, ViewModes viewMode, double scale, Edge edge, double tolerance, bool useSelection)
    : this(location, viewMode, scale, edge, tolerance)
  {
    this.useSelection = useSelection;
  }

  public override Command BuildCommand(Room room)
  {
    if (this.edge == null)
    {
      List<RegionInView> regionsInView = RegionHelpers.GetRegionsInView(this.viewMode, this.scale);
      Edge foundEdge = PickEdgeCommand.FindEdgeAt(room, this.location, regionsInView, this.tolerance, false);
      // With no edge under the point, the current edge stays as it is.
      if (foundEdge == null)
        return Command.DoNothing;
      this.edge = foundEdge;
    }
    return this.useSelection ? this.Forward() : this.PickEdge(room);
  }

  private Command Forward()
  {
    // Runs the selection command now and returns the undo command it yields.
    return this.useSelection ? new EdgeSelectionCommand(this.edge).Run() : new PickEdgeCommand(this.location, this.viewMode, this.scale, this.edge, this.tolerance).Run();
  }

  /// <summary>
  /// Makes the picked edge the room's current edge; the undo step restores the edge that was
  /// current.
  /// </summary>
  private Command PickEdge(Room room)
  {
    Edge previousEdge = room.EdgeManager.CurrentEdge;
    room.EdgeManager.CurrentEdge = this.edge;
    ChangeManager.Invalidate(this.edge, ChangeAspect.View);
    return new InvalidateEdgeCommand(this, previousEdge);
  }

  /// <summary>
  /// Regions are the outer loop, so a hit on an earlier region wins over any edge on a later one.
  /// Each edge's path on the region's surface, built with the tolerance and the region's matrix, is
  /// tested for the point, and the first edge whose path contains it is returned. skipCurrent
  /// leaves out the current edge. Empty region or edge lists give null.
  /// </summary>
  public static Edge FindEdgeAt(Room room, Point2D point, List<RegionInView> regionsInView, double tolerance, bool skipCurrent)
  {
    Line2D edgeLine = default;
    foreach(RegionInView regionInView in regionsInView)
    {
      foreach (Edge edge in room.EdgeManager.Edges)
      {
        if (!skipCurrent || edge != room.EdgeManager.CurrentEdge)
        {
          GeneralPath edgePathOnSurface = EdgeTools.GetEdgePathOnSurface(regionInView.Region.Surface, edge, tolerance, regionInView.Matrix, out edgeLine);
          if (edgePathOnSurface != null && edgePathOnSurface.Contains(point))
            return edge;
        }
      }
    }
    return null;
  }
}
