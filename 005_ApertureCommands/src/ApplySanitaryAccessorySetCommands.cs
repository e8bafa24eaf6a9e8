/*
 * Applies an accessory set around sanitary fixtures: a mirror, shower trays, toilets and
 * washbasins, each through its own command derived from AccessoryPlacementBase. Every DoCommand
 * clears the shared PlacedObjects and ChangedObjects lists and calls PlaceAccessoryFor for each
 * fixture. The subcategory list that PlaceAccessoryFor returns through its out parameter decides
 * which nested placement commands still run: a nested command is skipped when its subcategory is
 * already in that list. Each undo command produced is gathered into one cumulative undo, and
 * DoNothing is returned when none was produced. Washbasins are first grouped by the wall they
 * stand against. The size of a group decides whether each basin gets its own accessories or the
 * group is laid out as one double-washbasin arrangement.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using FrameworkStrings = Priteza.Framework.FrameworkStrings;


namespace ApertureCommands
{
  /// <summary>
  /// Команда применения набора аксессуаров для зеркала
  /// </summary>
  public class MirrorAccessoryCommand : AccessoryPlacementBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="mirror"></param>
    public MirrorAccessoryCommand(AccessorySet accessorySet, RoomObject mirror) : base(accessorySet, CommandsStrings.APPLY_ACCESSORY_SET_FOR_MIRROR)
    {
      Mirror = mirror;
    }

    /// <summary>
    /// The mirror the set is applied to; fixed at construction.
    /// </summary>
    private RoomObject Mirror { get; }

    /// <summary>
    /// Выполнить команду
    /// </summary>
    protected override Command DoCommand()
    {
      // Cleared at the start of each run so both lists hold only what this run places or changes.
      ChangedObjects.Clear();
      PlacedObjects.Clear();
      UndoCumulativeCommand undoCommands = new UndoCumulativeCommand(this);
      // The last argument is null here; the washbasin path passes its snapshot of room objects
      // instead.
      Command undo = PlaceAccessoryFor(Mirror, out List<SanitarySubCategoryTypes> types, null);
      if (undo != null && undo != DoNothing)
      {
        undoCommands.Insert(undo);
      }
      // When the set's placement did not report MirrorLight, a nested MirrorLightCommand tries to
      // add one; otherwise PlaceLamp runs for the mirror. The nested result is inserted whenever
      // it is non-null.
      if (!types.Contains(SanitarySubCategoryTypes.MirrorLight))
      {
        MirrorLightCommand light = new MirrorLightCommand(AccessorySet, Mirror);
        Command lightCommand = ApplyNestedAccessory(light);
        if (lightCommand != null)
        {
          undoCommands.Insert(lightCommand);
        }
      }
      else
      {
        Command lampCommand = PlaceLamp(Mirror);
        if (lampCommand != null && lampCommand != DoNothing)
        {
          undoCommands.Insert(lampCommand);
        }
      }

      if (undoCommands.Commands.Count > 0)
      {
        return undoCommands;
      }
      else
      {
        return DoNothing;
      }
    }
  }
  /// <summary>
  /// Команда применения набора аксессуаров для поддона душевой кабины
  /// </summary>
  public class ShowerAccessoryCommand : AccessoryPlacementBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    public ShowerAccessoryCommand(AccessorySet accessorySet) : base(accessorySet, CommandsStrings.APPLY_ACCESSORY_SET_FOR_SHOWER)
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="showerTray"></param>
    public ShowerAccessoryCommand(AccessorySet accessorySet, GroupObject showerTray) : this(accessorySet)
    {
      ShowerGroup = showerTray;
    }

    /// <summary>
    /// Null when built with the set only; DoCommand then collects every shower group in the room.
    /// </summary>
    private GroupObject ShowerGroup { get; }

    /// <summary>
    /// Выполнить команду
    /// </summary>
    protected override Command DoCommand()
    {
      PlacedObjects.Clear();
      ChangedObjects.Clear();
      UndoCumulativeCommand undoCommands = new UndoCumulativeCommand(this);
      List<GroupObject> groups;
      if (ShowerGroup == null)
      {
        groups = CollectShowerGroups();
      }
      else
      {
        groups = new List<GroupObject>
        {
          ShowerGroup
        };
      }

      foreach (GroupObject group in groups)
      {

        // The first room object of a group is taken as the shower tray; empty groups and a null
        // first entry are skipped.
        List<RoomObject> roomObjects = group.RoomObjects;
        if (roomObjects.Count == 0)
        {
          continue;
        }
        RoomObject showerTray = roomObjects[0];
        if (showerTray == null)
        {
          continue;
        }

        Command undo = PlaceAccessoryFor(showerTray, out List<SanitarySubCategoryTypes> types, null);
        if (undo != null && undo != DoNothing)
        {
          undoCommands.Insert(undo);
        }
        // The sponge holder is placed against the whole group, not the tray, and only when the
        // set's own placement did not report that subcategory.
        if (!types.Contains(SanitarySubCategoryTypes.SpongeHolder))
        {
          SpongeHolderCommand sponge = new SpongeHolderCommand(AccessorySet, group);
          Command spongeCommand = ApplyNestedAccessory(sponge);
          if (spongeCommand != null)
          {
            undoCommands.Insert(spongeCommand);
          }
        }
      }
      if (undoCommands.Commands.Count > 0)
      {
        return undoCommands;
      }

      return DoNothing;
    }

    /// <summary>
    /// Gathers the groups treated as showers: every ShowerDrainGroup, plus any ObjectCombination
    /// whose first main object has a sanitary object of subcategory ShowerTray. Combinations with
    /// no main objects or a null sanitary object are left out, and with no effective room the list
    /// is empty.
    /// </summary>
    protected List<GroupObject> CollectShowerGroups()
    {
      List<GroupObject> result = new List<GroupObject>();
      if (EffectiveRoom == null)
      {
        return result;
      }
      foreach (GroupObject group in EffectiveRoom.GroupObjects)
      {
        if (group is ShowerDrainGroup)
        {
          result.Add(group);
        }
        else if (group is ObjectCombination comb)
        {
          if (comb.MainObjects.Count != 0)
          {
            ISanitary showerTray = comb.MainObjects[0].SanitaryObject;
            if (showerTray != null)
            {
              if (showerTray.GetObjectSubcategory() == SanitarySubCategoryTypes.ShowerTray)
              {
                result.Add(group);
              }
            }
          }
        }
      }
      return result;
    }
  }
  /// <summary>
  /// Команда применения набора аксессуаров для унитаза
  /// </summary>
  public class ToiletAccessoryCommand : AccessoryPlacementBase
  {
    /// <summary>
    /// Конструктор  
    /// </summary>
    /// <param name="accessorySet"></param>
    public ToiletAccessoryCommand(AccessorySet accessorySet) : base(accessorySet, CommandsStrings.APPLY_ACCESSORY_SET_FOR_TOILET) { }

    /// <summary>
    /// Конструктор  
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="toilet"></param>
    public ToiletAccessoryCommand(AccessorySet accessorySet, RoomObject toilet) : this(accessorySet)
    {
      Toilet = toilet;
    }

    /// <summary>
    /// Null when built with the set only; every ToiletBowl object in the room is then processed.
    /// </summary>
    private RoomObject Toilet { get; }

    /// <summary>
    /// Выполнить команду
    /// </summary>
    protected override Command DoCommand()
    {
      PlacedObjects.Clear();
      ChangedObjects.Clear();
      UndoCumulativeCommand undoCommands = new UndoCumulativeCommand(this);
      List<RoomObject> tanks;
      if (Toilet == null)
      {
        tanks = GetToilets();
      }
      else
      {
        tanks = new List<RoomObject>();
        tanks.Add(Toilet);
      }
      foreach (RoomObject tank in tanks)
      {
        // A toilet without a usable face is skipped entirely, because both nested placements below
        // are built against that face.
        ConstructionFace faceWithToilet = GetToiletTankFace(tank);
        if (faceWithToilet == null)
        {
          continue;
        }
        Command undo = PlaceAccessoryFor(tank, out List<SanitarySubCategoryTypes> types, null);
        if (undo != null && undo != DoNothing)
        {
          undoCommands.Insert(undo);
        }
        if (!types.Contains(SanitarySubCategoryTypes.ToiletPaperHolder))
        {
          ToiletPaperPlacement paper = new ToiletPaperPlacement(AccessorySet, tank, faceWithToilet);
          Command paperCommand = ApplyNestedAccessory(paper);
          if (paperCommand != null)
          {
            undoCommands.Insert(paperCommand);
          }
        }
        // The brush is also skipped when an object already placed in this run covers ToiletBrush,
        // such as one placed by the paper-holder step if the set lists ToiletBrush among its
        // covered categories.
        if (!types.Contains(SanitarySubCategoryTypes.ToiletBrush))
        {
          if (NeedToiletBrush())
          {
            ToiletBrushPlacement brush = new ToiletBrushPlacement(AccessorySet, tank, faceWithToilet);
            Command brushCommand = ApplyNestedAccessory(brush);
            if (brushCommand != null)
            {
              undoCommands.Insert(brushCommand);
            }
          }
        }
      }
      if (undoCommands.Commands.Count > 0)
      {
        return undoCommands;
      }
      else
      {
        return DoNothing;
      }
    }

    /// <summary>
    /// Returns false as soon as one object in PlacedObjects has a type for which
    /// GetCoveredCategories includes ToiletBrush, and true when none does, including when nothing
    /// was placed. It depends on PlacedObjects having been cleared at the start of DoCommand, so
    /// that only this run's objects count.
    /// </summary>
    private bool NeedToiletBrush()
    {
      foreach (RoomObject accessory in PlacedObjects)
      {
        if (AccessorySet.GetCoveredCategories(accessory.SanitaryObject.GetObjectType()).Contains(SanitarySubCategoryTypes.ToiletBrush))
        {
          return false;
        }
      }
      return true;
    }

    protected List<RoomObject> GetToilets()
    {
      return GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes.ToiletBowl);
    }

    /// <summary>
    /// Uses the face the toilet is attached to only when that face's construction rises above the
    /// toilet's top and the toilet's Location.Y is below 20 and its Angle below 10; otherwise it
    /// falls back to FindNearestWallFace with 500 and 0. Example: a mounting height of 0 and a
    /// height of 400 give a top of 400, so a construction topping out at 2700 qualifies when Y is 5
    /// and the angle is 0.
    /// </summary>
    private ConstructionFace GetToiletTankFace(RoomObject roomObject)
    {
      SideFaceConnector connector = roomObject.Connector as SideFaceConnector;
      double toiletSurfaceLevel = roomObject.GlobalMountingHeight + roomObject.Height;
      if (connector != null && connector.Face.Construction.GlobalMountingHeight + connector.Face.Construction.Height > toiletSurfaceLevel)
      {
        if (roomObject.Location.Y < 20 && roomObject.Angle < 10)
        {
          return connector.Face;
        }
      }
      return FindNearestWallFace(roomObject, 500, 0);
    }
  }

  /// <summary>
  /// Команда применения набора аксессуаров для умывальника
  /// </summary>
  public class WashbasinAccessoryCommand : AccessoryPlacementBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    public WashbasinAccessoryCommand(AccessorySet accessorySet) : base(accessorySet, CommandsStrings.APPLY_ACCESSORY_SET_FOR_WASHBASIN)
    {
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="washbasin"></param>
    public WashbasinAccessoryCommand(AccessorySet accessorySet, RoomObject washbasin) : this(accessorySet)
    {
      Washbasins = new List<RoomObject>() { washbasin };
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="washbasins"></param>
    public WashbasinAccessoryCommand(AccessorySet accessorySet, List<RoomObject> washbasins) : this(accessorySet)
    {
      Washbasins = washbasins;
    }

    /// <summary>
    /// Null when built with the set only; then every washbasin in the room is processed and nearby
    /// mirrors are handled too. When set, only wall groups containing a listed basin are touched
    /// and mirror handling is skipped.
    /// </summary>
    private List<RoomObject> Washbasins { get; }

    /// <summary>
    /// Выполнить команду
    /// </summary>
    protected override Command DoCommand()
    {
      // Checked first because FindNearbyMirror reads EffectiveRoom without its own null check.
      if (EffectiveRoom == null)
      {
        return DoNothing;
      }
      UndoCumulativeCommand undoCommands = new UndoCumulativeCommand(this);
      ChangedObjects.Clear();
      PlacedObjects.Clear();
      // Collects the mirrors already handled by DoCommandForSingleWashbasinOnWall, so a mirror
      // found near several basins is processed only once.
      List<RoomObject> washbasinsProcessed = new List<RoomObject>();
      List<Tuple<ConstructionFace, List<RoomObject>>> wallsWithWashbasins = GetWashbasinsSideByWalls();
      // A copy of the room's objects taken before any placement and passed to PlaceAccessoryFor
      // for single basins, so accessories added during this run are not in it.
      List<RoomObject> existingAccessories = new List<RoomObject>(EffectiveRoom.RoomObjects);
      foreach (Tuple<ConstructionFace, List<RoomObject>> wallAndObject in wallsWithWashbasins)
      {
        List<RoomObject> selectedWashbasins = null;
        // With an explicit selection, a wall group is skipped unless it contains at least one
        // selected basin.
        if (Washbasins != null)
        {
          selectedWashbasins = GetProcessedWashbasins(wallAndObject.Item2);
          if (selectedWashbasins.Count == 0)
          {
            continue;
          }
        }
        // One ordinary basin on a wall gets its own accessories, and more than two basins are each
        // treated singly. Two basins, or a single double washbasin, go to ApplyAccessoriesForWall
        // as one layout.
        if ((wallAndObject.Item2.Count == 1 && !IsDouble(wallAndObject.Item2[0])))
        {
          ApplyAccessoriesForSingleRoomWashbasin(wallAndObject.Item2[0], wallAndObject.Item1, washbasinsProcessed, existingAccessories, undoCommands);
        }
        else if ((wallAndObject.Item2.Count > 2))
        {
          // With a selection, only the selected basins of this group are processed. If the group
          // held the whole selection the loop stops; otherwise later groups are searched for the
          // rest. Example: two selected basins with one in this group give counts 2 and 1, so the
          // loop continues.
          if (selectedWashbasins != null)
          {
            foreach (RoomObject washbasin in selectedWashbasins)
            {
              ApplyAccessoriesForSingleRoomWashbasin(washbasin, wallAndObject.Item1, washbasinsProcessed, existingAccessories, undoCommands);
            }
            if (Washbasins.Count != selectedWashbasins.Count)
            {
              continue;
            }
            break;
          }
          foreach (RoomObject washbasin in wallAndObject.Item2)
          {
            ApplyAccessoriesForSingleRoomWashbasin(washbasin, wallAndObject.Item1, washbasinsProcessed, existingAccessories, undoCommands);

          }
        }
        else
        {
          Command wallCommand = ApplyAccessoriesForWall(wallAndObject.Item2, wallAndObject.Item1, washbasinsProcessed);
          if (wallCommand != null && wallCommand != DoNothing)
          {
            undoCommands.Insert(wallCommand);
          }
        }
      }
      if (undoCommands.Commands.Count > 0)
      {
        return undoCommands;
      }
      else
      {
        return DoNothing;
      }
    }

    /// <summary>
    /// Returns the selected basins that belong to the given group, in selection order. Its count
    /// tells the caller whether the group holds the whole selection.
    /// </summary>
    private List<RoomObject> GetProcessedWashbasins(List<RoomObject> completedWashbasins)
    {
      List<RoomObject> result = new List<RoomObject>();
      foreach (RoomObject selected in Washbasins)
      {
        if (completedWashbasins.Contains(selected))
        {
          result.Add(selected);
        }
      }
      return result;
    }

    /// <summary>
    /// Groups washbasins by wall in two passes. In the first pass each basin finds its wall and
    /// joins an existing group on the same face, or on a face meeting it end to start, kept ordered
    /// along the wall direction. Double washbasins, and groups headed by one, never join, and
    /// basins without a wall are dropped. The second pass splits groups wherever the gap between
    /// neighbours exceeds 500.
    /// </summary>
    private List<Tuple<ConstructionFace, List<RoomObject>>> GetWashbasinsSideByWalls()
    {
      List<Tuple<ConstructionFace, List<RoomObject>>> result = new List<Tuple<ConstructionFace, List<RoomObject>>>();
      foreach (RoomObject washbasin in GetRoomWashbasins())
      {
        SideFaceConnector connector = washbasin.Connector as SideFaceConnector;
        ConstructionFace wall;
        double washbasinPlaceMaxHeight = washbasin.GlobalMountingHeight + washbasin.Height;
        // If the connector, face or construction is null the sum is null and the height falls back
        // to 0.
        double facingWallHeight = connector?.Face?.Construction?.GlobalMountingHeight + connector?.Face?.Construction?.Height ?? 0;
        // The attached face is used only when its construction rises above the basin's top and the
        // basin has DistanceY below 20 and Angle below 10; otherwise the nearest face is searched
        // with 700 and 20.
        if (connector != null && facingWallHeight > washbasinPlaceMaxHeight && washbasin.DistanceY < 20 && washbasin.Angle < 10)
        {
          wall = connector.Face;
        }
        else
        {
          wall = FindNearestWallFace(washbasin, 700, 20);
        }
        if (wall == null)
        {
          continue;
        }
        int workWallIndex = -1;
        if (!IsDouble(washbasin))
        {
          for (int i = 0; i < result.Count; i++)
          {
            Tuple<ConstructionFace, List<RoomObject>> pair = result[i];
            ConstructionFace pairedWall = pair.Item1;
            // Only a group on the same face, or on a face whose endpoint matches this one's within
            // 0.001, can take the basin; every other group is passed over.
            if (pairedWall == wall)
            {
              // Та же стена
            }
            else if (pairedWall.GlobalStartPoint.Equals(wall.GlobalEndPoint, 0.001))
            {
              // "Колени"
            }
            else if (pairedWall.GlobalEndPoint.Equals(wall.GlobalStartPoint, 0.001))
            {
              // "Колени"
            }
            else
            {
              continue; // Нужно продолжать!
            }
            // A group headed by a double washbasin is not joined, and the search moves on to later
            // groups.
            if (!IsDouble(pair.Item2[0]))
            {
              workWallIndex = i;
              break;
            }
          }
        }
        if (workWallIndex >= 0)
        {
          Point2D washbasinLocation = washbasin.GlobalConnector.Location.ToPointXY();
          List<RoomObject> selectedList = result[workWallIndex].Item2;
          Point2D previousWashbasin = selectedList[0].GlobalConnector.Location.ToPointXY();
          Vector2D wallDirection = wall.GlobalDirection;
          Vector2D firstVector = new Vector2D(washbasinLocation, previousWashbasin);
          int count = selectedList.Count;
          // firstVector points from the new basin to the group's first basin; a positive dot
          // product with the wall direction puts the new basin at the front. Otherwise it goes
          // before the first later basin it precedes, or at the end. Example: direction (1,0),
          // basins at x 0 and 1000, new basin at 500: the dot product is -500, and at i 1 the
          // vector from 1000 to 500 also gives -500, so the basin is inserted at index 1.
          if (firstVector * wallDirection > 0)
          {
            selectedList.Insert(0, washbasin);
          }

          else
          {
            for (int i = 1; i < count; i++)
            {
              previousWashbasin = selectedList[i].GlobalConnector.Location.ToPointXY();
              Vector2D newVector = new Vector2D(previousWashbasin, washbasinLocation);
              if (newVector * wallDirection >= 0)
              {
                continue;
              }
              selectedList.Insert(i, washbasin);
              break;
            }
            if (count == selectedList.Count)
            {
              // меньше нулю не подошло. Будет положат в конец
              selectedList.Add(washbasin);
            }
          }
        }
        if (workWallIndex < 0)
        {
          result.Add(new Tuple<ConstructionFace, List<RoomObject>>(wall, new List<RoomObject>() { washbasin }));
        }
      }
      // Groups are walked from the end, so a tail inserted after index j shifts only groups
      // already checked.
      double joinWallRange = 500;

      for (int j = result.Count - 1; j >= 0; j--)
      {
        Tuple<ConstructionFace, List<RoomObject>> pair = result[j];
        List<RoomObject> selectedList = pair.Item2;
        if (selectedList.Count < 2)
        {
          continue;
        }
        int lastIndex = selectedList.Count - 1;
        Point2D last = selectedList[lastIndex].GlobalConnector.Location.ToPointXY();
        for (int i = selectedList.Count - 2; i >= 0; i--)
        {
          Point2D first = selectedList[i].GlobalConnector.Location.ToPointXY();
          Vector2D betweenVector = new Vector2D(first, last);
          last = first;
          // The gap is the distance between connector points minus the width of the earlier basin.
          // Example: points at x 0 and 1200 with a width of 600 give 600, which is above 500, so
          // the group is split there.
          double distanceBetweenWashbasins = betweenVector.Length() - selectedList[i].Width;
          if (distanceBetweenWashbasins > joinWallRange)
          {
            List<RoomObject> newSelectedList = new List<RoomObject>();
            for (int k = i + 1; k <= lastIndex; k++)
            {
              newSelectedList.Add(selectedList[k]);
            }
            // The basins after i move into a new group right after the current one. The j++
            // cancels the loop's j--, so the shortened group is checked again for earlier gaps;
            // the tail needs no recheck because its gaps were already within range.
            selectedList.RemoveRange(i + 1, lastIndex - i);
            result.Insert(j + 1, new Tuple<ConstructionFace, List<RoomObject>>(pair.Item1, newSelectedList));
            j++;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Double washbasins are recognised only by a type description equal to
    /// FrameworkStrings.DOUBLE_WASHBASIN.
    /// </summary>
    private bool IsDouble(RoomObject washbasin)
    {
      return washbasin?.SanitaryObject?.GetObjectType().Description == FrameworkStrings.DOUBLE_WASHBASIN;
    }

    /// <summary>
    /// Places the set's accessories for one basin, then a towel holder, glass holder and soap item
    /// for each subcategory not reported, all against the given wall. Mirror handling follows only
    /// when no explicit selection was given.
    /// </summary>
    private void ApplyAccessoriesForSingleRoomWashbasin(RoomObject washbasin, ConstructionFace wall, List<RoomObject> washbasinsProcessed, List<RoomObject> existingAccessories, CumulativeCommand undoCommands)
    {
      Command undo = PlaceAccessoryFor(washbasin, out List<SanitarySubCategoryTypes> types, existingAccessories);
      if (undo != null && undo != DoNothing)
      {
        undoCommands.Insert(undo);
      }
      if (!types.Contains(SanitarySubCategoryTypes.TowelHolder))
      {
        TowelHolderPlacement towelHolder = new TowelHolderPlacement(AccessorySet, washbasin, wall);
        Command towelHolderCommand = ApplyNestedAccessory(towelHolder);
        if (towelHolderCommand != null && towelHolderCommand != DoNothing)
        {
          undoCommands.Insert(towelHolderCommand);
        }

      }
      if (!types.Contains(SanitarySubCategoryTypes.GlassHolder))
      {
        GlassHolderPlacement glassHolder = new GlassHolderPlacement(AccessorySet, washbasin, wall);
        Command glassHolderCommand = ApplyNestedAccessory(glassHolder);
        if (glassHolderCommand != null && glassHolderCommand != DoNothing)
        {
          undoCommands.Insert(glassHolderCommand);
        }

      }
      // A soap dispenser in the reported list also suppresses the soap dish. If the attempt with
      // false produces nothing, the command is retried with true.
      if (!types.Contains(SanitarySubCategoryTypes.SoapDish) && !types.Contains(SanitarySubCategoryTypes.SoapDispenser))
      {
        SoapDishCommand soapDish = new SoapDishCommand(AccessorySet, washbasin, wall, false);
        Command soapDishCommand = ApplyNestedAccessory(soapDish);
        if (soapDishCommand != null && soapDishCommand != DoNothing)
        {
          undoCommands.Insert(soapDishCommand);
        }
        else
        {
          soapDish = new SoapDishCommand(AccessorySet, washbasin, wall, true);
          soapDishCommand = ApplyNestedAccessory(soapDish);
          if (soapDishCommand != null && soapDishCommand != DoNothing)
          {
            undoCommands.Insert(soapDishCommand);
          }
        }
      }
      if (Washbasins == null)
      {
        Command command = DoCommandForSingleWashbasinOnWall(washbasin, washbasinsProcessed);
        if (command != null && command != DoNothing)
        {
          undoCommands.Insert(command);
        }
      }
    }

    /// <summary>
    /// Returns null when no mirror is found or the mirror was already handled; otherwise it marks
    /// the mirror before placing anything. If the set's placement produced a command, only that
    /// command is returned. If it produced nothing but reported subcategories, PlaceLamp runs; with
    /// none reported, a nested MirrorLightCommand is tried.
    /// </summary>
    private Command DoCommandForSingleWashbasinOnWall(RoomObject washbasin, List<RoomObject> washbasinsProcessed)
    {
      RoomObject mirror = FindNearbyMirror(washbasin);
      if (mirror == null || washbasinsProcessed.Contains(mirror))
      {
        return null;
      }

      washbasinsProcessed.Add(mirror);

      Command undo = PlaceAccessoryFor(mirror, out List<SanitarySubCategoryTypes> types, null);
      if (undo != null && undo != DoNothing)
      {
        return undo;
      }
      if (types.Count > 0)
      {
        return PlaceLamp(mirror);
      }

      MirrorLightCommand light = new MirrorLightCommand(AccessorySet, mirror);
      return ApplyNestedAccessory(light);
    }

    /// <summary>
    /// Handles two basins or a double washbasin on one wall with a single
    /// DoubleWashbasinAccessoryCommand over the whole group. The nearby mirror of each basin
    /// follows when no selection was given.
    /// </summary>
    private Command ApplyAccessoriesForWall(List<RoomObject> washbasins, ConstructionFace wall, List<RoomObject> washbasinsProcessed)
    {
      CumulativeCommand result = new CumulativeCommand("!");
      DoubleWashbasinAccessoryCommand stand = new DoubleWashbasinAccessoryCommand(AccessorySet, washbasins, wall);
      Command standCommand = ApplyNestedAccessory(stand);
      if (standCommand != null && standCommand != DoNothing)
      {
        result.Insert(standCommand);
      }
      if (Washbasins == null)
      {
        foreach (RoomObject washbasin in washbasins)
        {
          Command command = DoCommandForSingleWashbasinOnWall(washbasin, washbasinsProcessed);
          if (command != null && command != DoNothing)
          {
            result.Insert(command);
          }
        }
      }
      if (result.Commands.Count > 0)
      {
        return result;
      }
      return DoNothing;
    }

    /// <summary>
    /// Returns the first room mirror, excluding lit and shaving or cosmetics mirrors by
    /// description, that passes two checks. Its top must not be below the basin's top, and one of
    /// two facing tests must match. Requires EffectiveRoom to be non-null.
    /// </summary>
    private RoomObject FindNearbyMirror(RoomObject washbasin)
    {
      // Цикл по объектам и поиск зеркала, прикрепленного к той же стене, что и умывальник
      double wbHeight = washbasin.GlobalMountingHeight + washbasin.Height;
      double wbHeightTopRange = wbHeight + 500;
      Point2D washbasinPoint = washbasin.GlobalConnector.Location.ToPointXY();
      Vector2D wbDirection = GetRotationDirection(washbasin);
      // The basin's width segment starts at its connector point and runs along its rotation
      // direction; middlePoint is the centre of that segment.
      Point2D wbBackside = washbasinPoint + (wbDirection * washbasin.Width);
      Point2D middlePoint = washbasinPoint + (wbDirection * washbasin.Width / 2);
      Segment2D wbBack = new Segment2D(washbasinPoint, wbBackside);
      double maxDistance = 1000;
      foreach (RoomObject mirror in EffectiveRoom.RoomObjects)
      {
        if (SanitaryCategoryResolver.GetSubCategory(mirror) != SanitarySubCategoryTypes.Mirror)
        {
          continue;
        }
        string name = mirror.SanitaryObject.GetObjectType().Description;
        if (name == FrameworkStrings.MIRROR_WITH_LIGHT || name == FrameworkStrings.SHAVING_COSMETICS_MIRROR)
        {
          continue;
        }
        double mirrorHeight = mirror.GlobalMountingHeight;
        if (mirrorHeight + mirror.Height < wbHeight)
        {
          continue;
        }
        if (wbHeightTopRange < mirrorHeight && wbHeightTopRange > mirrorHeight + mirror.Height)
        {
          continue;
        }
        Point2D mirrorLocation = mirror.GlobalConnector.Location.ToPointXY();
        Vector2D mirirorDirection = GetRotationDirection(mirror);
        Segment2D mirrorBack = new Segment2D(mirrorLocation, mirrorLocation + (mirirorDirection * mirror.Width));
        Point2D projectedPoint = mirrorBack.Project(middlePoint);
        if (!projectedPoint.IsNaN())
        {
          Vector2D mirrorBackVector = new Vector2D(mirrorBack.P1, mirrorBack.P2);
          // Both dot products being non-negative means the projected point lies between P1 and P2,
          // not on an extension of the mirror's segment; a match also needs a distance below 1000.
          if (mirrorBackVector * new Vector2D(mirrorBack.P1, projectedPoint) >= 0 && mirrorBackVector * new Vector2D(projectedPoint, mirrorBack.P2) >= 0)
          {
            if (middlePoint.Distance(projectedPoint) < maxDistance)
            {
              return mirror;
            }
          }
        }
        Vector2D mirrorNormal = -mirirorDirection.Normal() * maxDistance; // Нормаль к зеркалу, направленная в сторону умывальника
        Point2D mirrorMiddle = mirrorLocation + (mirror.Width / 2 * mirirorDirection);
        // Fallback test: a segment of length 1000 from the mirror's middle must cross the basin's
        // width segment.
        Segment2D mirrorMiddleToWashSegment = new Segment2D(mirrorMiddle, mirrorMiddle + mirrorNormal);
        if (wbBack.CrossedWith(mirrorMiddleToWashSegment, true))
        {
          return mirror;
        }
      }
      return null;
    }

    protected List<RoomObject> GetRoomWashbasins()
    {
      return FindWashbasins(EffectiveRoom);
    }

    /// <summary>
    /// Collects room objects of subcategory WashBasin, skipping objects without a sanitary object
    /// and half-column bottom covers by description; a null room gives an empty list.
    /// </summary>
    internal static List<RoomObject> FindWashbasins(Room room)
    {
      List<RoomObject> result = new List<RoomObject>();
      if (room == null)
      {
        return result;
      }
      foreach (RoomObject obj in room.RoomObjects)
      {
        if (obj.SanitaryObject == null)
        {
          continue;
        }
        if (SanitaryCategoryResolver.GetSubCategory(obj) != SanitarySubCategoryTypes.WashBasin)
        {
          continue;
        }
        if (obj.SanitaryObject.GetObjectType().Description == FrameworkStrings.WASHBASIN_BOTTOM_COVER_HALF_COLUMN)
        {
          continue;
        }
        result.Add(obj);
      }
      return result;
    }
  }
}
