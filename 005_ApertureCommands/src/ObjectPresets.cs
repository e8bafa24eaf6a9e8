/*
 * Builds wall-board tiling rules for sanitary objects such as WCs, bathtubs and basins, and
 * defines reversible commands that edit wall tile boards, their sections and regions, and
 * document-level data. SanitaryTilingRules fills a wall tile board with SanitaryRule entries, each
 * built on a two-section RuleWallBoard template. TryAssignSanitaryObject then binds a rule to a
 * room object, to a surface and to a vertical line through the object's centre. Each command's
 * DoCommand applies its stored state and returns a command that applies the state it replaced. The
 * undo commands restore board state and then hand back whatever their base DoCommand returns.
 */
using DralaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Command;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiles.Tiling.Rules;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;


namespace ApertureCommands
{
  public static class SanitaryTilingRules
  {
    /// <summary>
    /// Adds three rules to the board's Rules collection, in the order WC, bathtub, basin. The WC
    /// and bathtub rules use the RuleWC1 template, and the basin rule uses RuleWC. Each call builds
    /// fresh templates, so calling this twice adds six rules.
    /// </summary>
    public static void AddSanitaryRules(WallTileBoard wtBoard)
    {
      if (wtBoard == null)
      {
        throw new ArgumentNullException("wtBoard");
      }

      TilingRule wcRule = new SanitaryRule(RuleWC1(), SanitarySubCategoryTypes.SanitaryWC);
      wtBoard.Rules.Add(wcRule);

      TilingRule tubRule = new SanitaryRule(RuleWC1(), SanitarySubCategoryTypes.Bathtub);
      wtBoard.Rules.Add(tubRule);

      TilingRule washRule = new SanitaryRule(RuleWC(), SanitarySubCategoryTypes.BasinObjects);
      wtBoard.Rules.Add(washRule);
    }

    /// <summary>
    /// Template with two Body sections, both at working height and aligned top-left, with absolute
    /// heights 2 and 1. Each section takes new joint settings and the tile that is current when
    /// this runs, so the result depends on the tile selected at call time.
    /// </summary>
    private static RuleWallBoard RuleWC()
    {
      var result = new RuleWallBoard
      {
        Orientation = WallBoardOrientation.HorizontalTile
      };

      var firstSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Body)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        TilingAlign = TilingAlignPoint.TopLeft,
        AbsoluteHeight = 2
      };

      var secondSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Body)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        TilingAlign = TilingAlignPoint.TopLeft,
        AbsoluteHeight = 1
      };

      result.Sections.Add(firstSection);
      result.Sections.Add(secondSection);

      return result;
    }

    /// <summary>
    /// Throws on a null room or rule, and returns false for any rule that is not a SanitaryRule.
    /// The rule is changed only at the end, so every false return leaves it untouched.
    /// </summary>
    public static bool TryAssignSanitaryObject(Room room, TilingRule rule)
    {
      if (room == null)
      {
        throw new ArgumentNullException("room");
      }
      if (rule == null)
      {
        throw new ArgumentNullException("rule");
      }

      var sanitaryRule = rule as SanitaryRule;
      if (sanitaryRule == null)
      {
        return false;
      }

      RoomObject roomObject = null;
      // A room object the rule already holds is kept while it is still in the room. Otherwise the
      // first object of the rule's subcategory, in room order, is taken.
      if (room.RoomObjects.Contains(sanitaryRule.RoomObject))
      {
        roomObject = sanitaryRule.RoomObject;
      }
      else
      {
        foreach (var ro in GetRoomObjects(room, sanitaryRule.Subcategory))
        {
          roomObject = ro;
          break;
        }
      }

      if (roomObject == null)
      {
        return false;
      }

      Surface surface;
      // An object attached through a side-face connector uses that face's surface directly. Any
      // other object falls back to the nearest-surface search in GetSurface.
      if (roomObject.Connector is SideFaceConnector)
      {
        surface = ((SideFaceConnector)roomObject.Connector).Face.Surface;
      }
      else
      {
        surface = GetSurface(room, roomObject);
      }

      if (surface == null)
      {
        return false;
      }

      // Rules are compared by reference, so only other rules on the same board count. If another
      // SanitaryRule already holds this object, the assignment is refused.
      foreach (TilingRule tilingRule in sanitaryRule.TilingBoard.Rules)
      {
        if (tilingRule != rule)
        {
          var otherSanitaryRule = tilingRule as SanitaryRule;
          if (otherSanitaryRule != null && otherSanitaryRule.RoomObject == roomObject)
          {
            return false;
          }
        }
      }

      // Line, object and surface are set together, after every check has passed.
      var line = CalculateSurfaceBoundingLine(roomObject, surface);

      sanitaryRule.SetLine(line);
      sanitaryRule.SetObject(roomObject);
      sanitaryRule.SetSurface(surface);

      return true;
    }

    /// <summary>
    /// Returns null when the room has no Wall or Side surface whose main region is not fully
    /// connected. In that case TryAssignSanitaryObject returns false.
    /// </summary>
    private static Surface GetSurface(Room room, RoomObject roomObject)
    {
      var objectBoundingBox = roomObject.Object3D.CalculateBoundingBox();
      var wcCenter = objectBoundingBox.CenterPoint;
      var surfDist = double.MaxValue;
      Surface surface = null;

      foreach (var s in room.AllSurfaces)
      {
        if ((s.Type == SurfaceType.Wall || s.Type == SurfaceType.Side) && !s.MainRegion.IsFullConnected())
        {
          // Each corner of the object's bounding box is projected onto the surface and mapped back
          // to 3D. The squared distance from the box centre to that point is then measured.
          foreach (var p in objectBoundingBox.CornerPoints)
          {
            var proj2d = s.Project(p);
            var proj3d = s.TransformTo3D(proj2d);

            var distance = wcCenter.DistanceSqr(proj3d);
            // The threshold is on the squared distance. A projected point 0.5 from the centre
            // gives 0.25, which is below 1, so that surface is returned at once. Otherwise the
            // smallest distance seen so far wins.
            if (distance < 1)
            {
              return s;
            }

            if (distance < surfDist)
            {
              surfDist = distance;
              surface = s;
            }
          }
        }
      }

      return surface;
    }

    /// <summary>
    /// Room objects without a sanitary object are skipped. The result keeps room order, which
    /// decides which object TryAssignSanitaryObject picks.
    /// </summary>
    private static IEnumerable<RoomObject> GetRoomObjects(Room room, SanitarySubCategoryTypes type)
    {
      var result = new RoomObjectCollection();
      foreach (var ro in room.RoomObjects)
      {
        if (ro.SanitaryObject != null && ro.SanitaryObject.GetObjectType().SubCategory.Type == type)
        {
          result.Add(ro);
        }
      }

      return result;
    }

    /// <summary>
    /// Template with a Body section of absolute height 1, aligned top-left, followed by a Plinth
    /// section of height 1. It is used by the WC, bathtub, basin and single-category factory rules.
    /// </summary>
    private static RuleWallBoard RuleWC1()
    {
      var result = new RuleWallBoard
      {
        Orientation = WallBoardOrientation.HorizontalTile
      };

      var firstSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Body)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        TilingAlign = TilingAlignPoint.TopLeft,
        AbsoluteHeight = 1
      };

      var secondSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Plinth)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        AbsoluteHeight = 1
      };

      result.Sections.Add(firstSection);
      result.Sections.Add(secondSection);

      return result;
    }

    /// <summary>
    /// Same layout as RuleWC1, but the Body section has height 3. It is used only by the
    /// multi-category rule.
    /// </summary>
    private static RuleWallBoard RuleWC2()
    {
      var result = new RuleWallBoard
      {
        Orientation = WallBoardOrientation.HorizontalTile
      };

      var firstSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Body)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        TilingAlign = TilingAlignPoint.TopLeft,
        AbsoluteHeight = 3
      };

      var secondSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(Get.TileSelector.CurrentTile), WBSectionType.Plinth)
      {
        HeightType = WBSectionHeightType.WorkingHeight,
        AbsoluteHeight = 1
      };

      result.Sections.Add(firstSection);
      result.Sections.Add(secondSection);

      return result;
    }

    /// <summary>
    /// Builds a vertical line at the object's horizontal centre, spanning the full height of the
    /// surface area's bounds. For example, DistanceX 100 and Width 40 give x = 120, from MinY to
    /// MaxY.
    /// </summary>
    private static Line2D CalculateSurfaceBoundingLine(RoomObject roomObject, Surface surface)
    {
      Rectangle2D surfaceBoundingBox = surface.MainRegion.FullArea.GetBounds();
      double offsetX = roomObject.DistanceX + (roomObject.Width / 2);

      return new Line2D(offsetX, surfaceBoundingBox.MinY, offsetX, surfaceBoundingBox.MaxY);
    }


    /// <summary>
    /// Each factory builds its template afresh, so the rules it returns never share sections.
    /// </summary>
    public static TilingRule CreateFirstSanitaryRule()
    {
      return new SanitaryRule(RuleWC1(), SanitarySubCategoryTypes.BasinObjects);
    }

    public static TilingRule CreateSecondSanitaryRule()
    {
      return new SanitaryRule(RuleWC1(), SanitarySubCategoryTypes.SanitaryWC);
    }

    public static TilingRule CreateThirdSanitaryRule()
    {
      return new SanitaryRule(RuleWC1(), SanitarySubCategoryTypes.Bathtub);
    }

    /// <summary>
    /// A single rule that covers both WC and bathtub objects, built on the taller RuleWC2 template.
    /// </summary>
    public static TilingRule CreateMultiSanitaryRule()
    {
      return new MultiSanitaryRule(RuleWC2(), new List<SanitarySubCategoryTypes> { SanitarySubCategoryTypes.SanitaryWC, SanitarySubCategoryTypes.Bathtub });
    }
  }

  /// <summary>
  /// Records each changed region by a 3D point and its surface's total area, not by the surface
  /// object. DoCommand later uses these two values to find the matching surface in the current room
  /// again.
  /// </summary>
  internal sealed class ModifyWallBoardRegionsCommand : Command
  {
    public ModifyWallBoardRegionsCommand(Dictionary<Priteza.Datamodel.Regions.Region, Priteza.Datamodel.Regions.Region> changedRegions) : base(CommandsStrings.MODIFY_WALLBOARD)
    {
      NewRegions = new List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>>(changedRegions.Count);
      OriginalRegions = new List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>>(changedRegions.Count);
      // Pairs whose original region has no surface, or whose area splits into nothing, are
      // skipped. Both lists therefore can end up shorter than the dictionary.
      foreach (var keyValue in changedRegions)
      {
        Priteza.Datamodel.Regions.Region originalRegion = keyValue.Key;
        Priteza.Datamodel.Regions.Region newRegion = keyValue.Value;
        Surface surface = originalRegion.Surface;
        if (surface == null) continue;

        // FullArea is used when present, falling back to Area. The recorded point is the bounds
        // centre of the first split piece, transformed onto the surface in 3D.
        Area[] regionAreas = (originalRegion.FullArea ?? originalRegion.Area).GetSplitCopy();
        if (regionAreas.Length == 0) continue;

        var tempP2d = regionAreas[0].GetBounds().Center;
        Point3D tempP3d = surface.TransformTo3D(tempP2d);

        double originalFullWTBRegionArea = surface.MainRegion.FullArea.CalculateArea();

        // Both lists get the same point and area, and differ only in the region they carry.
        NewRegions.Add(new Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>(
          tempP3d,
          originalFullWTBRegionArea,
          newRegion));
        OriginalRegions.Add(new Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>(
          tempP3d,
          originalFullWTBRegionArea,
          originalRegion));
      }
    }

    /// <summary>
    /// Used by DoCommand to build the inverse. The argument order (original, new) is the reverse of
    /// the stored roles, so the returned command applies the other list.
    /// </summary>
    public ModifyWallBoardRegionsCommand(
      List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>> originalRegions,
      List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>> newRegions) :
      base(CommandsStrings.MODIFY_WALLBOARD)
    {
      this.NewRegions = newRegions;
      this.OriginalRegions = originalRegions;
    }

    private List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>> NewRegions { get; }
    private List<Tuple<Point3D, double, Priteza.Datamodel.Regions.Region>> OriginalRegions { get; }

    protected override Command DoCommand()
    {
      foreach (var item in this.NewRegions)
      {
        Point3D point = item.Item1;
        double regionArea = item.Item2;
        Priteza.Datamodel.Regions.Region original = item.Item3;

        foreach (Surface surface in Get.CurRoom.AllSurfaces)
        {
          // A surface matches only if its main region's full area is within 1 of the recorded
          // area. The recorded point must also lie on the surface, with a squared distance below 1
          // between the point and its projection back to 3D.
          if (System.Math.Abs(surface.MainRegion.FullArea.CalculateArea() - regionArea) > 1) continue;

          Point2D pointOnRegion = surface.Project(point);
          if (surface.TransformTo3D(pointOnRegion).DistanceSqr(point) > 1) continue;

          // Connection regions are hidden while the visible region under the point is looked up.
          // They are unhidden again on both the not-found path and the replace path.
          foreach (var conRegion in surface.MainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
          {
            conRegion.IsHidden = true;
          }

          Region regionToChange = surface.MainRegion.RegionsInHiererhy
           .OfType<VisibleRegion>()
           .FirstOrDefault(r => r.Area.Contains(pointOnRegion));

          if (regionToChange == null)
          {
            foreach (var conRegion in surface.MainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
            {
              conRegion.IsHidden = false;
            }
            continue;
          }
          //Try select wallTileboardRegion
          WallTileBoardRegion wallParent = regionToChange.GetParentOfType<WallTileBoardRegion>();
          if (wallParent != null)
            regionToChange = wallParent;

          BoardsHelper.ReplaceRegions(regionToChange, original);

          foreach (var conRegion in surface.MainRegion.RegionsInHiererhy.OfType<ConnectionRegion>())
          {
            conRegion.IsHidden = false;
          }

          ChangeManager.Invalidate(surface, ChangeAspect.Tiles);
          // Only the first matching surface is changed for each recorded item.
          break;
        }
      }
      // Passes (NewRegions, OriginalRegions) into the (original, new) constructor, so executing
      // the result swaps the regions back.
      return new ModifyWallBoardRegionsCommand(NewRegions, OriginalRegions);
    }
  }

  internal sealed class ChangedBoardsUndoCommand : UndoCommand
  {
    public ChangedBoardsUndoCommand(Command command,
      Dictionary<WallTileBoardRegion, WallTileBoard> changedBoards) : base(command)
    {
      this.ChangedBoards = changedBoards;
    }

    private Dictionary<WallTileBoardRegion, WallTileBoard> ChangedBoards { get; }

    /// <summary>
    /// Puts each stored board back on its region and rebuilds that region's sub-regions. The
    /// surface is invalidated only when the region has one.
    /// </summary>
    protected override Command DoCommand()
    {
      foreach (var pair in this.ChangedBoards)
      {
        pair.Key.WallTileBoard = pair.Value;
        pair.Key.CreateRegionsForced();
        if (pair.Key.Surface != null)
        {
          ChangeManager.Invalidate(pair.Key.Surface, ChangeAspect.Tiles);
        }
      }

      return base.DoCommand();
    }
  }

  internal sealed class ChangeSectionUndoCommand : UndoCommand
  {
    private List<Tuple<Priteza.Datamodel.Architect.RoomObject, Point3D>> positions;

    public ChangeSectionUndoCommand(Command command,
      WallTileBoardRegion wallTileBoardRegion, WallTileBoardSection originalSection,
      WallTileBoardSection newSection, List<Tuple<Priteza.Datamodel.Architect.RoomObject, Point3D>> _positions = null) : base(command)
    {
      this.WTBRegion = wallTileBoardRegion;
      this.OriginalSection = originalSection;
      this.NewSection = newSection;
      positions = _positions;
    }

    private WallTileBoardRegion WTBRegion { get; }
    private WallTileBoardSection OriginalSection { get; }
    private WallTileBoardSection NewSection { get; }

    /// <summary>
    /// Swaps the new section for the original on the board, rebuilds the regions and invalidates
    /// the tiles. Stored object positions, when given, are then restored and their placement
    /// invalidated.
    /// </summary>
    protected override Command DoCommand()
    {
      BoardManager.ChangeSection(this.WTBRegion.WallTileBoard, this.NewSection, this.OriginalSection);
      this.WTBRegion.CreateRegionsForced();
      ChangeManager.Invalidate(this.WTBRegion.Surface, ChangeAspect.Tiles);

      // Only the first region of the restored section that is tiled or textured is passed to
      // SetRegion on the base command's result.
      foreach (var region in this.OriginalSection.SectionRegions)
      {
        var tileRegion = region as TiledRegion;
        var tileImg = region as TexturedRegion;
        if (tileRegion != null || tileImg != null)
        {
          ((RegionCommand)base.DoCommand()).SetRegion(region);
          break;
        }
      }

      if (positions != null)
      {
        foreach (var pos in positions)
        {
          pos.Item1.Location = pos.Item2;
          ChangeManager.Invalidate(pos.Item1, ChangeAspect.Placement);
        }
      }

      return base.DoCommand();
    }
  }

  internal sealed class SwapSectionUndoCommand : UndoCommand
  {
    public SwapSectionUndoCommand(Command command,
     WallTileBoardRegion wallTileBoardRegion, WallTileBoardSection newSection,
     WallTileBoardSection originalSection) : base(command)
    {
      this.WTBRegion = wallTileBoardRegion;
      this.NewSection = newSection;
      this.OriginalSection = originalSection;
    }

    private WallTileBoardRegion WTBRegion { get; }
    private WallTileBoardSection NewSection { get; }
    private WallTileBoardSection OriginalSection { get; }

    /// <summary>
    /// Restores the original section the same way as ChangeSectionUndoCommand, then makes a select
    /// command for the section's first region, if there is one.
    /// </summary>
    protected override Command DoCommand()
    {
      BoardManager.ChangeSection(this.WTBRegion.WallTileBoard, this.NewSection, this.OriginalSection);
      this.WTBRegion.CreateRegionsForced();

      foreach (var region in this.OriginalSection.SectionRegions)
      {
        new SelectRegionCommand(region).GetSelectCommand();
        break;
      }

      ChangeManager.Invalidate(this.WTBRegion.Surface, ChangeAspect.Tiles);

      return base.DoCommand();
    }
  }

  internal sealed class InsertSectionUndoCommand : UndoCommand
  {
    private readonly WallTileBoardSection section;
    private readonly WallTileBoardRegion region;
    private readonly WallTBoardSectionCollection sectionCollection;
    private readonly bool isWorkingRegion;
    private readonly int index;

    public InsertSectionUndoCommand(WallTileBoardSection section, WallTileBoardRegion region, WallTBoardSectionCollection sectionCollection, int index, bool isWorkingRegion, Command command) : base(command)
    {
      this.section = section;
      this.region = region;
      this.sectionCollection = sectionCollection;
      this.isWorkingRegion = isWorkingRegion;
      this.index = index;
    }

    /// <summary>
    /// A working-region section becomes the board's fill section. Any other section is reinserted
    /// at its stored index in the section collection.
    /// </summary>
    protected override Command DoCommand()
    {
      if (isWorkingRegion)
      {
        this.region.WallTileBoard.FillSection = this.section;
      }
      else
      {
        this.sectionCollection.Insert(this.index, this.section);
      }

      this.region.CreateRegionsForced();
      ChangeManager.Invalidate(this.region.Surface, ChangeAspect.Tiles);
      return base.DoCommand();
    }
  }

  internal class SetVariationInfoCommand : Command
  {
    private readonly SnapshotInfo snapshot;

    public SetVariationInfoCommand(SnapshotInfo snapshotInfo) : base(@"Set current project variation info")
    {
      this.snapshot = snapshotInfo;
    }

    /// <summary>
    /// Reads the current variation info before replacing it. The returned command carries that
    /// earlier value, so executing it restores the previous state.
    /// </summary>
    protected override Command DoCommand()
    {
      Document document = Get.Document;
      SnapshotInfo currentemporandPartListDataData = document.CurrentProjectVariationInfo;
      document.VariationsManager.SetCurrentProjectVariationInfo(document, snapshot);
      return new SetVariationInfoCommand(currentemporandPartListDataData);
    }
  }

  internal class SetTilePartListDataCommand : Command
  {
    private readonly TilePartListData temporandPartListDataData;

    public SetTilePartListDataCommand(Priteza.Datamodel.Document.PartList.TilePartListData tilePartListData) : base(@"Set tile part list data")
    {
      if (tilePartListData == null)
      {
        throw new ArgumentNullException("tilePartListData");
      }
      this.temporandPartListDataData = tilePartListData;
    }

    /// <summary>
    /// Same inverse pattern as SetVariationInfoCommand. The constructor throws on null, so if the
    /// document's current part-list data is null, building the inverse throws
    /// ArgumentNullException.
    /// </summary>
    protected override Command DoCommand()
    {
      TilePartListData currentemporandPartListDataData = Get.Document.TilePartListData;
      Get.Document.SetTilePartListDataExplicitely(this.temporandPartListDataData);
      return new SetTilePartListDataCommand(currentemporandPartListDataData);
    }
  }
}
