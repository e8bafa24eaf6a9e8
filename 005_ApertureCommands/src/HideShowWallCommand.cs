/*
 * Hides or shows a wall along with its dependent edges, its roof bevel and the children attached
 * to it, deciding for each child from the ceiling state and the user settings. SetWallVisibility
 * does the work; the toggle, current-wall and level helpers only pick walls and pass a visibility.
 * SetWallHidden also sets the wall's Hidden flag and refreshes HiddenWallsManager. Children with
 * their own Hidden flag set, and children in a ShowerDrainGroup, are left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class HideShowWallCommand : Command
  {
    /// <summary>
    /// Read from the user settings on every access, so a changed setting applies on the next call.
    /// </summary>
    private static bool HideObjectsWithWall
    {
      get
      {
        return Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
      }
    }

    private static bool HideMuralsWithWall
    {
      get
      {
        return Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
      }
    }

    public HideShowWallCommand()
      : base("Hide/Show current wall")
    {
    }

    protected override Command DoCommand()
    {
      HideShowWallCommand.ToggleCurrentWall();
      return Command.DoNothing;
    }

    private static IEnumerable<RoomElement> GetChildren(Wall wall, List<AbstractChild> skip)
    {
      // Children are gathered relative to Get.CurRoom, not the wall's own room. Without a skip
      // list they are copied into a list.
      return skip != null ? RoomShell.GetAllChildren((RoomElement) wall, Get.CurRoom).Where<RoomElement>((Func<RoomElement, bool>) (c => !skip.Contains((AbstractChild) c))) : (IEnumerable<RoomElement>) RoomShell.GetAllChildren((RoomElement) wall, Get.CurRoom).ToList<RoomElement>();
    }

    public static void SetWallHidden(Wall wall, bool hidden, List<AbstractChild> skip = null)
    {
      wall.Hidden = hidden;
      // Changes are always reported here, unlike in the current-wall helpers.
      HideShowWallCommand.SetWallVisibility(wall, !hidden, skip, true);
      HiddenWallsManager.Instance.Refresh();
    }

    public static void SetWallVisibility(Wall wall, bool newVisible, List<AbstractChild> skip = null, bool invalidateChanges = false, Camera camera = null)
    {
      wall.Visible = newVisible;
      // Read once from the wall's level and used to decide each child.
      bool ceilingVisible = wall.Level.Ceil.Visible;
      wall.RoofBevel.Visible = newVisible;
      HideShowWallCommand.SetDependEdgesVisibility((RoomElement) wall, newVisible);
      foreach (RoomElement child in HideShowWallCommand.GetChildren(wall, skip))
      {
        if (!child.Hidden && !(child.Group is ShowerDrainGroup))
        {
          if (newVisible)
          {
            bool childVisible;
            // With the ceiling hidden, a mural reappears only if the level is too low for the
            // hiding rule or the mural sits at least the hiding distance below the ceiling. With a
            // level height of 280 and a distance of 40, a mural at 250 is above 240 and stays
            // hidden.
            if (!ceilingVisible && child is Mural)
              childVisible = wall.Level.Height / 2.0 < LightCommands.CeilingHidingDistance || child.GlobalMountingHeight <= wall.Level.Height - LightCommands.CeilingHidingDistance;
            else if (!ceilingVisible && child is RoomObject)
              childVisible = !MuralSizing.IsOnCeiling((RoomObject) child);
            else
              childVisible = ceilingVisible || !(child is RoofCornerMural);
            // Only children whose visibility actually changed are reported to ChangeManager.
            bool visibilityChanged = child.Visible && !childVisible || !child.Visible & childVisible;
            child.Visible = childVisible;
            if (child is Mural && !child.Hidden)
              EdgeCommander2.ApplyRoomElement(child, childVisible);
            if (visibilityChanged)
              ChangeManager.Invalidate((object) child, ChangeAspect.Delete);
          }
          else if (child is RoomObject)
          {
            // When hiding, room objects follow the objects setting. A hidden one with DistanceY
            // above 1000 takes its parent's visibility if it has a FreeObjectConnector with a
            // parent.
            child.Visible = !HideShowWallCommand.HideObjectsWithWall;
            if (!child.Visible && child.DistanceY > 1000.0)
            {
              FreeObjectConnector connector = child.Connector as FreeObjectConnector;
              if (connector != null && connector.ParentObject != null)
                child.Visible = connector.ParentObject.Visible;
            }
          }
          else if (child is Mural)
          {
            // Window sill murals always hide with the wall.
            if (child is WindowSillMural)
              child.Visible = newVisible;
            else if (HideShowWallCommand.HideMuralsWithWall | ceilingVisible || !HideShowCeilCommand.ShouldHideMural((Mural) child))
            {
              EdgeCommander2.ApplyRoomElement(child, !HideShowWallCommand.HideMuralsWithWall);
              child.Visible = !HideShowWallCommand.HideMuralsWithWall;
            }
          }
          else
            child.Visible = !HideShowWallCommand.HideMuralsWithWall;
        }
      }
      // A camera passed in by the caller is refreshed instead of the current one.
      if (camera == null)
        Updator.Invalidate(Get.Camera);
      else
        Updator.Invalidate(camera);
      if (!invalidateChanges)
        return;
      ChangeManager.Invalidate((object) wall, ChangeAspect.Delete);
    }

    private static void SetDependEdgesVisibility(RoomElement roomElement, bool newVisible)
    {
      // The edges from the wall's shell for ChangeAspect.Delete, and both of their end vertices,
      // get the wall's new state.
      IList<Edge> dependEdges = ObjectShellFactory.GetShell((object) roomElement).GetDependEdges(ChangeAspect.Delete);
      foreach (Edge edge in (IEnumerable<Edge>) dependEdges)
      {
        edge.Visible = newVisible;
        edge.Start.Visible = newVisible;
        edge.End.Visible = newVisible;
      }
    }

    public static void SetCurrentWallVisibility(bool newVisible)
    {
      Wall curWall = Get.CurWall;
      if (curWall == null)
        return;
      // Reports no changes to ChangeManager; ToggleCurrentWall does the same with the inverted
      // flag.
      HideShowWallCommand.SetWallVisibility(curWall, newVisible, invalidateChanges: false);
    }

    public static void ToggleCurrentWall()
    {
      Wall curWall = Get.CurWall;
      if (curWall == null)
        return;
      HideShowWallCommand.SetWallVisibility(curWall, !curWall.Visible, invalidateChanges: false);
    }

    /// <summary>
    /// Reapplies each wall's current visibility, refreshing its children against the present
    /// ceiling state without flipping any wall.
    /// </summary>
    public static void SetLevelWallsVisibility(Level level)
    {
      foreach (Wall wall in (IEnumerable<RoomElement>) level.Walls)
        HideShowWallCommand.SetWallVisibility(wall, wall.Visible, invalidateChanges: false);
    }

    public static void ApplyCurrentLevelWalls()
    {
      Level curLevel = Get.CurLevel;
      if (curLevel == null)
        return;
      HideShowWallCommand.SetLevelWallsVisibility(curLevel);
    }
  }
}
