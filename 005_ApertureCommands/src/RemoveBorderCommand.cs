/*
 * Removes every edge whose profile belongs to an edge border, and then the border itself. A first
 * pass records each edge with its list index and the room it is in. A second pass records the
 * re-insert undo step, invalidates the edge, removes any light on its profile and removes the
 * edge. The border is deleted unless it has no parent region or sits on a WallTileBoardRegion, and
 * all undo steps end up in one UndoCumulativeCommand.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
namespace ApertureCommands;
internal class RemoveBorderCommand : RoomCommand
{
  private EdgeBorder borderToRemove;
  public RemoveBorderCommand(EdgeBorder edgeBorderToRemove)
  {
    this.Description = CommandsStrings.REMOVE_EDGE;
    if (edgeBorderToRemove == null)
    {
      // Rejecting null here lets BuildCommand rely on the border being set.
      throw new ArgumentNullException(nameof (edgeBorderToRemove));
    }
    this.borderToRemove = edgeBorderToRemove;
  }

  public override Command BuildCommand(Room room)
  {
    // Nothing is done when the current room has no edges, even if the border's edges lie in other
    // rooms.
    if (room.EdgeManager.Edges.Count == 0 || this.borderToRemove == null)
      return Command.DoNothing;
    List<Tuple<Edge, int, Room>> tupleList = new List<Tuple<Edge, int, Room>>();
    foreach (PlaneEdgeProfile profile in this.borderToRemove.GetProfiles())
    {
      Edge edge = profile.Edge;
      int num = room.EdgeManager.Edges.IndexOf(edge);
      Room edgeRoom = room;
      // An edge outside the current room is looked up in its own room, which then becomes the room
      // that edge is removed from; edges with no room are skipped.
      if (num == -1)
      {
        if (edge.Room == null)
          continue;
        num = edge.Room.EdgeManager.Edges.IndexOf(edge);
        // If the edge is not in its own room either, the index stays -1 and the current room stays
        // the owner in the record.
        if (num >= 0)
          edgeRoom = edge.Room;
      }
      tupleList.Add(new Tuple<Edge, int, Room>(edge, num, edgeRoom));
    }
    // All indices were taken before any removal, so each insert step gets the edge's position in
    // the list as it was at the start.
    UndoCumulativeCommand undoCommand = new UndoCumulativeCommand((Command) this);
    foreach(Tuple<Edge,int,Room> entry in tupleList)
    {
      Edge edge = entry.Item1;
      undoCommand.Add((Command) new InsertEdgeCommand((Command) null, edge, entry.Item2));
      RoomCommand.InvalidateEdge(edge, ChangeAspect.Removed);
      if (edge.Profile != null && edge.Profile.HasLight)
      {
        EdgeProfileLightContainer lightContainer = edge.Profile.GetEdgeProfileLightContainer();
        if (lightContainer != null)
          undoCommand.Add(new RemoveLightCommand((Light) lightContainer).InvokeWithUndo(true));
      }
      // Removal comes last, after the undo step, the Removed invalidation and the light removal
      // have all used the edge.
      entry.Item3.EdgeManager.Edges.Remove(edge);
    }
    if (this.borderToRemove.ParentRegion != null && !(this.borderToRemove.ParentRegion is WallTileBoardRegion))
      undoCommand.Add(new DeleteBorderCommand("Delete border", this.borderToRemove).InvokeWithUndo(true));
    return undoCommand;
  }
}
