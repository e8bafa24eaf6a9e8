/*
 * Shows or hides a level's ceilings together with what is attached to them. SetLevelVisibility
 * walks each room, setting the ceiling flag, ceiling-mounted objects and near-ceiling murals. It
 * then optionally sets the walls' roof bevels and finally the roof corner murals. ShouldHideMural
 * holds the height rule that the wall command also uses. ToggleCeilVisibility flips the current
 * level based on its ceiling's current flag and marks the camera for update.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  public class HideShowCeilCommand : Command
  {
    public HideShowCeilCommand()
      : base("Hide/Show ceil")
    {
    }

    /// <summary>
    /// Returns Command.DoNothing, so no reversing command is produced.
    /// </summary>
    protected override Command DoCommand()
    {
      HideShowCeilCommand.ToggleCeilVisibility();
      return Command.DoNothing;
    }

    public static void SetLevelVisibility(Level level, bool newVisible, bool hideWalls = true, bool invalidateChanges = false)
    {
      level.Ceil.Visible = newVisible;
      foreach (Room room in level.Rooms)
      {
        room.Ceil.Visible = newVisible;
        HideShowCeilCommand.SetCeilingObjectsVisibility(newVisible, room, invalidateChanges);
        HideShowCeilCommand.SetCeilingMuralsVisibility(newVisible, room, invalidateChanges);
        if (invalidateChanges)
          ChangeManager.Invalidate((object) room.Ceil, ChangeAspect.Delete);
      }
      if (hideWalls)
      {
        foreach (Wall wall in (IEnumerable<RoomElement>) level.Walls)
          wall.RoofBevel.Visible = newVisible && wall.Visible;
      }
      // Runs whether or not hideWalls is set.
      HideShowCeilCommand.SetRoofCornerMuralVisibility(level, newVisible);
    }

    private static void SetCeilingObjectsVisibility(bool newVisible, Room room, bool invalidateChanges)
    {
      foreach (RoomObject roomObject in (IEnumerable<RoomElement>) room.RoomObjects)
      {
        // Hidden objects are left untouched. An object counts as this room's when its
        // CeilingConnector face belongs to the room, or when its FreeObjectConnector parent is a
        // RoomCeil of the room. Objects with any other connector are skipped.
        if (!roomObject.Hidden)
        {
          Room room1;
          if (!(roomObject.Connector is CeilingConnector connector))
          {
            if (!(roomObject.Connector is FreeObjectConnector connector1) || !(connector1.ParentObject is RoomCeil))
              continue;
            room1 = connector1.ParentObject.Room;
          }
          else
            room1 = connector.Face?.Room;
          if (room1 == room)
          {
            roomObject.Visible = newVisible;
            if (roomObject.HasObjectLight())
              roomObject.CreateRoomObjectLight().IsVisibleToRender = newVisible;
            if (invalidateChanges)
              ChangeManager.Invalidate((object) roomObject, ChangeAspect.Delete);
          }
        }
      }
    }

    private static void SetCeilingMuralsVisibility(bool newVisible, Room room, bool invalidateChanges)
    {
      double distanceToCeilingForHidingObjects = Get.PritezaSettings.CurrentUserSettings.DistanceToCeilingForHidingObjects;
      // Rooms too low for the rule are skipped. For example, a height of 250 with a setting of 150
      // gives 125 < 150, so nothing changes.
      if (room.Height / 2.0 < distanceToCeilingForHidingObjects)
        return;
      foreach (Mural mural in (IEnumerable<RoomElement>) room.Murals)
      {
        if (!mural.Hidden && HideShowCeilCommand.ShouldHideMural(mural))
        {
          mural.Visible = newVisible;
          if (invalidateChanges)
            ChangeManager.Invalidate((object) mural, ChangeAspect.Delete);
        }
      }
    }

    internal static bool ShouldHideMural(Mural mural)
    {
      double distanceToCeilingForHidingObjects = Get.PritezaSettings.CurrentUserSettings.DistanceToCeilingForHidingObjects;
      // Returns true for a mural whose room's half height reaches the setting, mounted within the
      // setting of the ceiling, on a face connector that is not a corner connector, and not a roof
      // corner or vertical mural. With a height of 280 and a setting of 40, a mural at 250 (30
      // below the ceiling) is hidden. A null mural, or one without a room, gives false.
      return mural?.Room != null && mural.Room.Height / 2.0 >= distanceToCeilingForHidingObjects && mural.Room.Height - mural.GlobalMountingHeight <= distanceToCeilingForHidingObjects && mural.Connector is FaceConnector && !(mural.Connector is CornerConnector) && !(mural is RoofCornerMural) && !(mural is VerticalMural);
    }

    public static void SetRoofCornerMuralVisibility(Level level, bool newVisible)
    {
      foreach (Room room in level.Rooms)
      {
        foreach (Mural mural in (IEnumerable<RoomElement>) room.Murals)
        {
          // Hidden flags are not checked here, unlike in the other passes.
          if (mural is RoofCornerMural)
            mural.Visible = newVisible;
        }
      }
    }

    public static void SetCurrentLevelVisibility(bool newVisible, bool hideWalls = true, Level level = null)
    {
      // Falls back to the current level and does nothing when there is none. Changes are not
      // reported to ChangeManager.
      if (level == null)
        level = Get.CurLevel;
      if (level == null)
        return;
      HideShowCeilCommand.SetLevelVisibility(level, newVisible, hideWalls);
    }

    public static void ToggleCeilVisibility()
    {
      Level curLevel = Get.CurLevel;
      if (curLevel == null)
        return;
      // Visibility flips from the level ceiling's own flag, and every room ceiling receives that
      // same value.
      HideShowCeilCommand.SetLevelVisibility(level: curLevel, newVisible: !curLevel.Ceil.Visible, invalidateChanges: true);
      Updator.Invalidate(Get.Camera);
    }
  }
}
