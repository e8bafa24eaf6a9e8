/*
 * Removes an edge from the current room and provides static helpers that reshape an edge border's
 * outline. BuildCommand takes the given edge, or else the selected one, and trims its border when
 * the edge's profile sits at an end of a border with several profiles. It then removes the edge at
 * its index, clears the selection if that edge was selected, and invalidates it. The path helpers
 * each work on a copy of the border's construction shape, so the border itself is not altered by
 * them.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.ModuleCommunications;
namespace ApertureCommands;
internal partial class RemoveEdgeCommand : RoomCommand
{
  private readonly Edge edgeToRemove;
  public RemoveEdgeCommand()
  {
    this.Description = CommandsStrings.REMOVE_EDGE;
  }
  public RemoveEdgeCommand(Edge edge)
  {
    this.Description = CommandsStrings.REMOVE_EDGE;
    this.edgeToRemove = edge;
  }
  /// <summary>
  /// Removes the given edge, or the selected one, from the room; a profile at either end of an
  /// edge border of several profiles is taken off the border too. The undo puts the edge back at
  /// its place in the list.
  /// </summary>
  public override Command BuildCommand(Room room)
  {
    // An edge that is not in the current room's list gives index -1 and nothing is done.
    Edge edge = this.edgeToRemove ?? EdgeCommander2.SelectedEdge;
    int index = edge == null ? -1 : room.EdgeManager.Edges.IndexOf(edge);
    if (index < 0)
      return Command.DoNothing;
    UndoCumulativeCommand undoCommand = new UndoCumulativeCommand((Command) this);
    if (edge.Profile is PlaneEdgeProfile profile && profile.m_edgeBorder != null)
    {
      List<PlaneEdgeProfile> profiles = profile.m_edgeBorder.GetProfiles();
      int position = profiles.IndexOf(profile);
      // E.g. with four profiles, position 0 trims from the start and position 3 from the end,
      // while positions 1 and 2 leave the border as it is; a border with a single profile is not
      // trimmed.
      if (profiles.Count > 1 && (position == 0 || position == profiles.Count - 1))
        RemoveProfileFromBorder(profile.m_edgeBorder, profile, position == 0, undoCommand);
    }
    room.EdgeManager.Edges.RemoveAt(index);
    if (EdgeCommander2.SelectedEdge == edge)
      EdgeCommander2.SelectedEdge = null;
    RoomCommand.InvalidateEdge(edge, ChangeAspect.All);
    // Insert puts the re-insert step at the front of the undo list, ahead of any border steps
    // added earlier.
    undoCommand.Insert((Command) new InsertEdgeCommand((Command) this, edge, index));
    return undoCommand;
  }

  private void RemoveProfileFromBorder(EdgeBorder border, PlaneEdgeProfile profile, bool removeFirst, UndoCumulativeCommand undoCommand)
  {
    // The shortened path is built before the profile is taken off the border.
    GeneralPath path = GetBorderPath(border, removeFirst);
    LightConstruction construction = FacesHelper.GetFacesFrom((Shape) path);
    CumulativeCommand command = new CumulativeCommand("RemoveBorder");
    command.Add((Command) new RemoveEdgeBorderProfileCommand(border, profile));
    command.Add((Command) new EditBorderCommand(border, path, construction, border.Orientation));
    // InvokeWithUndo(true) runs both steps now and keeps their undo in the edge removal's undo.
    undoCommand.Add(command.InvokeWithUndo(true));
  }

  /// <summary>
  /// Drops the copy's last shape when there is more than one, then its first shape if removeFirst
  /// is set, else its last. E.g. five shapes become four, and then shapes 1–3 with removeFirst or
  /// shapes 0–2 without; the rest are joined and closed. With no construction shape, a copy of
  /// OriginalPath or an empty path is returned.
  /// </summary>
  internal static GeneralPath GetBorderPath(EdgeBorder border, bool removeFirst)
  {
    List<Shape> constructionShape = border.ConstructionShape;
    if (constructionShape != null)
    {
      constructionShape = FreeBorderRegion.GetConstructionShapeCopy(constructionShape);
      if (constructionShape.Count > 1)
        constructionShape.RemoveAt(constructionShape.Count - 1);
      if (removeFirst && constructionShape.Count > 0)
        constructionShape.RemoveAt(0);
      else if (constructionShape.Count > 0)
        constructionShape.RemoveAt(constructionShape.Count - 1);
      GeneralPath generalPath = new GeneralPath();
      for (int index = 0; index < constructionShape.Count; ++index)
        generalPath.Append(constructionShape[index], true);
      generalPath.ClosePath();
      return generalPath;
    }
    return border.OriginalPath == (Shape) null ? GeneralPath.Empty : (GeneralPath) border.OriginalPath.Copy();
  }

  /// <summary>
  /// Finds the first shape that starts within 0.1 of the edge start projected onto the Left
  /// surface, then builds a closed path from the shape after it round to the one before it. E.g.
  /// six shapes with a match at index 2 give 3, 4, 5, 0, 1, leaving out shape 2.
  /// </summary>
  internal static GeneralPath GetPathAroundEdge(EdgeBorder border, Edge edge)
  {
    List<Shape> constructionShape = border.ConstructionShape;
    constructionShape = FreeBorderRegion.GetConstructionShapeCopy(constructionShape);
    int num = -1;
    Point2D projectedPoint = edge.Left.Project(edge.Start.Location);
    for (int index = 0; index < constructionShape.Count; ++index)
    {
      if (((ShapePart) (object) constructionShape[index]).GetP1().Equals(projectedPoint, 0.1))
      {
        num = index + 1;
        break;
      }
    }
    GeneralPath generalPath = new GeneralPath();
    // If no segment matches, num stays -1 and the first loop starts at index 0.
    for (int index = Math.Max(num, 0); index < constructionShape.Count; ++index)
      generalPath.Append(constructionShape[index], true);
    for (int index = 0; index < num - 1; ++index)
      generalPath.Append(constructionShape[index], true);
    generalPath.ClosePath();
    return generalPath;
  }

  /// <summary>
  /// Drops the trailing shape when there is more than one. Shapes before the match go into the
  /// first path and shapes after it into the second, with the matched shape in neither. E.g. five
  /// shapes become four, and a match at 1 gives {0} and {2, 3}. With no match, all shapes go into
  /// the first path and the second is empty.
  /// </summary>
  internal static Tuple<GeneralPath, GeneralPath> SplitBorderPath(EdgeBorder border, Edge edge)
  {
    List<Shape> constructionShape = border.ConstructionShape;
    constructionShape = FreeBorderRegion.GetConstructionShapeCopy(constructionShape);
    if (constructionShape.Count > 1)
      constructionShape.RemoveAt(constructionShape.Count - 1);
    int num = -1;
    GeneralPath generalPath1 = new GeneralPath();
    Point2D projectedPoint = edge.Left.Project(edge.Start.Location);
    for (int index = 0; index < constructionShape.Count; ++index)
    {
      if (((ShapePart) (object) constructionShape[index]).GetP1().Equals(projectedPoint, 0.1))
      {
        num = index + 1;
        break;
      }
      generalPath1.Append(constructionShape[index], true);
    }
    generalPath1.ClosePath();
    GeneralPath generalPath2 = new GeneralPath();
    for (int index = num < 0 ? constructionShape.Count : num; index < constructionShape.Count; ++index)
      generalPath2.Append(constructionShape[index], true);
    generalPath2.ClosePath();
    return new Tuple<GeneralPath, GeneralPath>(generalPath1, generalPath2);
  }

  /// <summary>
  /// The first profile goes to the EdgeBorder constructor and the others are attached afterwards.
  /// Each of their undo steps is inserted at the front, so they undo in reverse order. The border
  /// is inserted first among the surface's cosmetic regions, and the current region is captured for
  /// the removal undo.
  /// </summary>
  private Command CreateBorder(BorderCreationParams creationParams, LightConstruction construction, List<PlaneEdgeProfile> profiles, Surface surface)
  {
    UndoCumulativeCommand undoCommand = new UndoCumulativeCommand((Command) this);
    EdgeBorder border = new EdgeBorder(creationParams, profiles[0])
    {
      ConstructionShape = construction?.GetConstruction()
    };
    border.SetRegionBorder(creationParams.IsRegionBorder, double.NaN);
    for (int index = 1; index < profiles.Count; ++index)
      undoCommand.Insert(new SetFreeBorderProfileCommand(profiles[index], border).InvokeWithUndo(true));
    surface.MainRegion.CosmeticRegions.Insert(0, (Region) border);
    Region currentRegion = RegionCommands.CurrentRegion;
    border.Surface.Invalidate();
    ChangeManager.Invalidate((object) border.Surface, ChangeAspect.Content);
    undoCommand.Add((Command) new RemoveCosmeticRegionCommand((Command) this, (Region) border, currentRegion));
    return undoCommand;
  }
}
