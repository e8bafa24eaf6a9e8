/*
 * Creates an edge along a 2D line drawn on a surface, between the room corners at the line's two
 * ends. BuildCommand maps both line ends into 3D and gathers the plane surfaces meeting at each
 * end. It looks up the three-surface corner at each end, checks that the two corners are
 * connected, and then hands off to the static CreateEdge. CreateEdge picks the profile and
 * overlap, adds the edge to the room's edge list when there is room for it, and returns it. The
 * undo is a RemoveEdgeCommand for the new edge.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
namespace ApertureCommands;
internal partial class CreateEdgeCommand : RoomCommand
{
  /// <summary>
  /// Bit mask tested at the right-angle miter case: every bit in it must also be set in the
  /// profile's ProfileDestination.
  /// </summary>
  private const int RequiredDestinationFlags = 18;
  private readonly Line2D line;
  private readonly Surface surface;
  private readonly EdgeObject edgeObject;
  private readonly bool isInner;
  /// <summary>
  /// Defaults to true so that the edge-object constructor, which never sets it, passes reverseAngle
  /// false to CreateEdge.
  /// </summary>
  private readonly bool isOuter = true;
  public CreateEdgeCommand(Surface surface, Line2D line, EdgeObject edgeObject)
  {
    this.Description = CommandsStrings.CREATE_EDGE;
    this.line = line;
    this.surface = surface;
    this.edgeObject = edgeObject;
  }

  /// <summary>
  /// isOuter is the negation of isInner; e.g. isInner true gives isOuter false, so CreateEdge
  /// receives mitered true and reverseAngle true.
  /// </summary>
  public CreateEdgeCommand(Surface surface, Line2D line, bool isInner)
    : this(surface, line, isInner, !isInner)
  {
  }

  public CreateEdgeCommand(Surface surface, Line2D line, bool isInner, bool isOuter)
    : this(surface, line, (EdgeObject) null)
  {
    this.isInner = isInner;
    this.isOuter = isOuter;
  }

  private Line2D EdgeLine => this.line;

  private Surface TargetSurface => this.surface;

  private EdgeObject TargetEdgeObject => this.edgeObject;

  /// <summary>
  /// Puts an edge along the line of the surface, between the room corners at the line's ends:
  /// with the edge object's profile, or a plain overlap that is mitered when asked. Nothing is
  /// done when an end is no three-surface corner or the corners are not connected. The undo
  /// removes the edge.
  /// </summary>
  public override Priteza.Framework.Command.Command BuildCommand(Room room)
  {
    if (this.TargetSurface == null || this.EdgeLine == null)
      return DoNothing;
    List<Surface> surfaces = EdgeTools.GetSurfaces(room, this.TargetSurface);
    if (surfaces == null)
      return DoNothing;
    List<PlaneSurface> startSurfaces = EdgeTools.FindSurfaces(this.TargetSurface.TransformTo3D(this.EdgeLine.GetP1()), surfaces, this.TargetSurface.Construction);
    List<PlaneSurface> endSurfaces = EdgeTools.FindSurfaces(this.TargetSurface.TransformTo3D(this.EdgeLine.GetP2()), surfaces, this.TargetSurface.Construction);
    // Sorting comes before the count check and the indexing below, which reads only the first
    // three surfaces of each list.
    EdgeTools.SortCornersSurfaces(startSurfaces, endSurfaces);
    if (startSurfaces.Count < 3 || endSurfaces.Count < 3)
      return DoNothing;
    CornerEdge start = room.EdgeManager.GetCornerEdge(startSurfaces[0], startSurfaces[1], startSurfaces[2]);
    CornerEdge end = room.EdgeManager.GetCornerEdge(endSurfaces[0], endSurfaces[1], endSurfaces[2]);
    if (!this.AreCornersConnected(start, end))
      return DoNothing;
    // isInner is passed as the mitered flag and the negation of isOuter as reverseAngle; the NaN
    // distance and length make CreateEdge keep the edge's default extent.
    Edge edge = CreateEdge(room, start, end, this.TargetEdgeObject, double.NaN, double.NaN, this.isInner, !this.isOuter);
    // A null result means the edge was invalid; an edge missing from the list means it was not
    // added because a corner was full or an edge already joined these corners.
    if (edge == null || !room.EdgeManager.Edges.Contains(edge))
      return DoNothing;
    RoomCommand.InvalidateEdge(edge, ChangeAspect.All);
    return new RemoveEdgeCommand(edge);
  }

  public static Edge CreateEdge(Room room, CornerEdge start, CornerEdge end, EdgeObject edgeObject, double startDistance, double length, bool mitered = false, bool reverseAngle = false)
  {
    EdgeProfile profile = edgeObject == null ? null : new EdgeProfile(edgeObject);
    EdgeOverlap overlap;
    if (edgeObject == null)
    {
      overlap = new EdgeOverlap();
      if (mitered)
        overlap.Type = EdgeOverlapType.Miter;
    }
    else
    {
      List<PlaneSurface> startSurfaces = new List<PlaneSurface>();
      startSurfaces.Add(start.Surface1);
      startSurfaces.Add(start.Surface2);
      startSurfaces.Add(start.Surface3);
      List<PlaneSurface> endSurfaces = new List<PlaneSurface>() { end.Surface1, end.Surface2, end.Surface3 };
      EdgeTools.DetectCommonSurfaces(startSurfaces, endSurfaces, out PlaneSurface firstSurface, out PlaneSurface secondSurface);
      // The angle runs from the first common surface to the second, or the other way round when
      // reverseAngle is set.
      double angle = reverseAngle ? secondSurface.GetGlobalAngle(firstSurface) : firstSurface.GetGlobalAngle(secondSurface);
      // Miter only for an angle of -π/2 within 1E-06 whose profile destination has every
      // RequiredDestinationFlags bit; e.g. -1.5707963 passes, while +π/2 fails on the sign test.
      if (angle < 0.0 && Math.Abs(angle + Math.PI / 2.0) < 1E-06 && ((int) profile.EdgeObject.ProfileDestination & RequiredDestinationFlags) == RequiredDestinationFlags)
      {
        overlap = new EdgeObjectOverlap(edgeObject) { Type = EdgeOverlapType.Miter };
        // Setting mitered keeps the overlap type from being replaced near the end of the method.
        mitered = true;
      }
      else if (edgeObject.ShiftProfile())
      {
        overlap = new EdgeObjectOverlap(edgeObject);
        if (edgeObject.IsSymmetric())
        {
          overlap.Type = EdgeOverlapType.Miter;
          mitered = true;
        }
      }
      else
      {
        // With no overlap, InvalidateEdge later takes the branch that skips the Left and Right
        // surfaces.
        overlap = null;
      }
    }
    Edge edge = new Edge(start, end, profile, overlap);
    // Both values must be numbers and the length must exceed 1.0; otherwise the edge keeps the
    // extent the Edge constructor gave it.
    if (!double.IsNaN(startDistance) && !double.IsNaN(length) && length > 1.0)
    {
      edge.Length = length;
      edge.StartDistance = startDistance;
    }
    // The edge is added only when neither corner already holds three or more edges and no edge
    // joins these two corners; otherwise it is still returned, but outside the list.
    bool cornersFull = start.Edges.Count >= 3 || end.Edges.Count >= 3;
    bool alreadyExists = room.EdgeManager.Edges.ExistsEdgeWithCorners(start, end);
    // An invalid edge is dropped before anything is added.
    if (!edge.IsValid())
      return null;
    if (!cornersFull && !alreadyExists)
      room.EdgeManager.Edges.Add(edge);
    // When this is the room's only edge, 3D tiles are switched on and the document content is
    // updated at once.
    if (room.EdgeManager.Edges.Count == 1)
    {
      Get.OperationManager.Execute("void Set3DTiles(bool use3DTiles)", new object[] { true });
      ChangeManager.Invalidate((object) Get.Document, ChangeAspect.Content);
      ChangeManager.PerformUpdate();
    }
    // Only a plain overlap that is not mitered gets its type from EdgeCommander2; a null profile
    // here means edgeObject was null, so overlap is set.
    if (overlap != null && !mitered && profile == null)
      overlap.Type = EdgeCommander2.GetEdgeOverlapType(edge);
    return edge;
  }

  /// <summary>
  /// Counts how many of the first corner's surfaces appear in the second. Three shared surfaces
  /// mean connected and fewer than two mean not. With exactly two, the first corner's unshared
  /// surface and the second's (other) must belong to different constructions, and other's base
  /// point must lie within 1.0 of the first's plane. E.g. corners sharing two walls, with floors on
  /// different constructions 0.4 apart, are connected.
  /// </summary>
  private bool AreCornersConnected(CornerEdge first, CornerEdge second)
  {
    int sharesFirst = first.Surface1 == second.Surface1 || first.Surface1 == second.Surface2 || first.Surface1 == second.Surface3 ? 1 : 0;
    int sharesSecond = first.Surface2 == second.Surface1 || first.Surface2 == second.Surface2 || first.Surface2 == second.Surface3 ? 1 : 0;
    int sharesThird = first.Surface3 == second.Surface1 || first.Surface3 == second.Surface2 || first.Surface3 == second.Surface3 ? 1 : 0;
    int sharedCount = sharesFirst + sharesSecond + sharesThird;
    if (sharedCount == 3)
      return true;
    if (sharedCount < 2)
      return false;
    if (sharesFirst == 0)
    {
      // Picks the surface of the second corner that is neither first.Surface2 nor first.Surface3.
      PlaneSurface other = second.Surface1 != first.Surface2 && second.Surface1 != first.Surface3 ? second.Surface1 : (second.Surface2 != first.Surface2 && second.Surface2 != first.Surface3 ? second.Surface2 : second.Surface3);
      // The ownership check uses the construction of the first corner's unshared surface.
      if (ReferenceEquals(first.Surface1.Construction, other.Construction))
        return false;
      return first.Surface1.GlobalPlane.Distance(other.GlobalPlane.BasePoint) < 1.0;
    }
    if (sharesSecond == 0)
    {
      PlaneSurface other = second.Surface1 != first.Surface1 && second.Surface1 != first.Surface3 ? second.Surface1 : (second.Surface2 != first.Surface1 && second.Surface2 != first.Surface3 ? second.Surface2 : second.Surface3);
      if (ReferenceEquals(first.Surface2.Construction, other.Construction))
        return false;
      if (first.Surface2.GlobalPlane.Distance(other.GlobalPlane.BasePoint) < 1.0)
        return true;
    }
    if (sharesThird == 0)
    {
      PlaneSurface other = second.Surface1 != first.Surface1 && second.Surface1 != first.Surface2 ? second.Surface1 : (second.Surface2 != first.Surface1 && second.Surface2 != first.Surface2 ? second.Surface2 : second.Surface3);
      if (ReferenceEquals(first.Surface3.Construction, other.Construction))
        return false;
      if (first.Surface3.GlobalPlane.Distance(other.GlobalPlane.BasePoint) < 1.0)
        return true;
    }
    return false;
  }
}
