/*
 * Propagates tile joint positions from a room's floor tiling and from faces the caller edited onto
 * walls, roof bevels, ceiling, murals and aperture faces, by moving the starting points of the
 * tiled regions on those target faces. FilterFaces makes sure a room tiled region exists, building
 * a temporary square-tile region when none is found, then handles floor and ceiling apertures
 * before walls. SelectFaces handles murals instead. Both entry points share editedFaces,
 * changedFaces and referenceRegions across every helper. Each entry point clears changedFaces and
 * returns that same list instance, so a returned list is emptied by the next call.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using BroomRegion = Priteza.Datamodel.Regions.WallTileBoardRegion;

namespace ApertureCommands
{
  public sealed class FollowingJointAlgorithm : IFaceFilter
  {
    /// <summary>
    /// Tolerance for comparing tile lengths in AdjustForChamferTiles; two lengths closer than this
    /// count as equal or as an exact ratio.
    /// </summary>
    private const double Tolerance = 0.005;
    /// <summary>
    /// Holds the caller's own list, not a copy. Faces in it act only as alignment sources, and
    /// helpers return early when one of them would be the target. Reset clears this list, which
    /// also empties the caller's list.
    /// </summary>
    private List<ConstructionFace> editedFaces;
    /// <summary>
    /// Accumulates, without duplicates, every face whose region was moved; it is returned by
    /// FilterFaces and SelectFaces. ProcessHalfApertures also reads it to decide on a second
    /// alignment pass.
    /// </summary>
    private List<ConstructionFace> changedFaces = new List<ConstructionFace>();
    /// <summary>
    /// Filled from FilterFaces' refRegions and passed on to TiledRegionOfFace and
    /// AlignRegionsAndNeighbours. SelectFaces does not refill it, so it keeps whatever the last
    /// FilterFaces call left.
    /// </summary>
    private readonly List<Region> referenceRegions = new List<Region>();
    public bool Enabled { get => alignToWalls; set => alignToWalls = value; }
    private bool alignToWalls;
    public int Priority => 3;
    public bool IsActive => false;

    public List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> facesEdited, List<Region> refRegions = null)
    {
      // State is reset before the null check, so a null room still clears the results of the
      // previous call and returns null.
      editedFaces = facesEdited;
      changedFaces.Clear();
      if (room is null) return null;
      // The reference regions are copied into the field rather than aliased, so later changes to
      // the caller's list do not affect this run.
      referenceRegions.Clear();
      if (refRegions != null)
        referenceRegions.AddRange(refRegions);
      TiledRegion roomRegion = TiledRegionTools.FindRoomTiledRegion(room, true);
      // With no room region, a temporary one is built so that walls still have a floor pattern to
      // follow.
      if (roomRegion == null)//original region is empty
      {
        Tile tile = Get.TileSelector.CurrentTile.Clone();
        // Forces a square tile. For example, a 30 x 60 tile becomes 30 x 30.
        tile.Height = tile.Width;
        JointSettings jointSettings = Get.JointSelector.CreateJointSettings();
        TiledRegion tiledRegion = new TiledRegion(new SimpleSchema(tile), jointSettings);
        tiledRegion.SetArea(room.Floor.Surface.MainRegion.FillRegion.Area);
        Area area = tiledRegion.CalculateTilesArea();
        if (area != null && tiledRegion.JointSettings != null && tiledRegion.TilingSchema != null)
        {
          bool alignWithOppositeWall = true;
          List<TilingStartPoint> startPoints = null;
          // With the ceiling-points setting, only starting points reported as HiddenUnderTiles are
          // kept. When at least one exists, they replace the rating search and the opposite-wall
          // alignment is skipped.
          if (Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria == Priteza.Framework.Settings.TileStartingPointsSortingCriterion.USE_CEIL_POINTS)
          {
            List<Tuple<Point2D, TiledRegion.StartingPointPosition>> startingPoints = TiledRegionSnapper.GetStartingPointsOfRoom(room, tiledRegion);
            if (startingPoints.Count > 0)
            {
              List<TilingStartPoint> hiddenPoints = new List<TilingStartPoint>();
              foreach (Tuple<Point2D, TiledRegion.StartingPointPosition> tuple in startingPoints)
              {
                if (tuple.Item2 == TiledRegion.StartingPointPosition.HiddenUnderTiles)
                  hiddenPoints.Add(new TilingStartPoint(tiledRegion, tuple.Item1, 0, 0, 0, 0.0, false));
              }
              if (hiddenPoints.Count > 0)
              {
                startPoints = hiddenPoints;
                alignWithOppositeWall = false;
              }
            }
          }
          // Fallback when the setting is off or no hidden point was found; the first returned
          // entry is used.
          if (startPoints == null)
            startPoints = FloorOptimizationAlgorithm.GetStartingPointRatings(room.Floor.Surface, tiledRegion, tiledRegion.TilingSchema, jointSettings, 0.0, area, true);
          // If no starting point is produced, roomRegion stays null and walls fall back to their
          // own regions only.
          if (startPoints != null && startPoints.Count > 0)
          {
            roomRegion = tiledRegion;
            roomRegion.StartingPoint = startPoints[0].StartingPoint;
            if (alignWithOppositeWall)
              AlignStartingPointWithOppositeWall(roomRegion, room);
          }
        }
      }
      // Order matters: floor and ceiling apertures run before walls, and ProcessHalfApertures
      // consults changedFaces, which grows as each step marks faces.
      ProcessHalfApertures(room.Floor.Face);
      ProcessHalfApertures(room.Ceil.BottomFace);
      ProcessWallFaces(room, roomRegion);
      return changedFaces;
    }

    /// <summary>
    /// Startig point mesure from Wall X = 0.
    /// Wall face tile places 1 tile depth from menber(regul„r), but floor tiles starts from wall X = 0
    /// </summary>
    private void AlignStartingPointWithOppositeWall(TiledRegion region, Room room)
    {
      // Keeps the region's starting point on a line through it that runs along the current wall's
      // direction. The point slides along that line to the projection of the opposite wall's
      // tiling start, projected onto the floor.
      if (region is null) return;
      if (room is null || room.WallFaces.Count == 0) return;
      WallFace wallFace = room.WallFaces.Current as WallFace;
      if (wallFace is null) return;
      TiledRegion tiledRegion = TiledRegionTools.FindTopmostTiledRegion(wallFace.Surface);
      if (tiledRegion == null) return;
      var direction = wallFace.GlobalDirection;
      foreach (ConstructionFace item in room.WallFaces)
      {
        if (item == wallFace) continue;
        //Is it realy opposite directions?
        if (Math.Abs(item.GlobalDirection * direction + 1) >= 0.001) continue;
        TiledRegion tiledRegionModel = TiledRegionTools.FindTopmostTiledRegion(item.Surface);
        if (tiledRegionModel != null)
        {
          Line2D line = new Line2D(region.StartingPoint, direction);
          Point3D floorPoint = item.Surface.TransformTo3D(tiledRegionModel.StartingPoint);
          Point2D floorProjectPoint = room.Floor.Surface.Project(floorPoint);
          Point2D crossPoint = line.GetProjection(floorProjectPoint);
          region.StartingPoint = crossPoint;
          // Only the first opposite wall that has a tiled region is used.
          return;
        }

      }
    }

    public List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> facesEdited)
    {
      editedFaces = facesEdited;
      changedFaces.Clear();
      if (room is null) return null;
      // Passes false where FilterFaces passes true, and no temporary region is built here, so fa
      // may be null; ProcessMurals checks for that.
      TiledRegion fa = TiledRegionTools.FindRoomTiledRegion(room, false);
      ProcessMurals(room, fa);
      return changedFaces;
    }

    private void ProcessWallFaces(Room room, TiledRegion fa)
    {
      foreach (WallFace wall in room.WallFaces)
      {
        // A region lying along the wall is preferred over the room region. Walls always follow
        // joints, so AlignFaceWithFloor may pick a special height when the tile axis is parallel
        // or perpendicular to the wall.
        TiledRegion tiledRegion = TiledRegionTools.FindTiledRegionAlongFace(room, wall);
        if (tiledRegion != null)
          AlignFaceWithFloor(room, tiledRegion, wall, true);
        else if (fa != null)
          AlignFaceWithFloor(room, fa, wall, true);
        ProcessHalfApertures(wall);
        // A roof bevel's bottom face takes its alignment from the wall before its own apertures
        // are processed, so those apertures see the bevel's updated region.
        if (wall.Wall.RoofBevel.IsAvailable)
        {
          AlignAdjacentFace(wall, wall.Wall.RoofBevel.BottomFace);
          ProcessHalfApertures(wall.Wall.RoofBevel.BottomFace);
        }
      }
    }

    public override string ToString()
    {
      return CommandsStrings.FOLLOWING_JOINT_ALGORITHM;
    }

    private void ProcessHalfApertures(ConstructionFace cf)
    {
      // First pass: each creator face is aligned against the face that holds the aperture.
      foreach (HalfAperture tapper in cf.HalfsApertures)
      {
        AlignApertureFaces(tapper, cf);

        //Setting axial direction of "hollowed" faces only if the "creator" face has been edited and water stop has been added.
        bool processApertureFaces = true;
        // The loop checks whether every creator face was already marked as changed. For example,
        // with two creator faces of which only one is marked, the second pass runs. With no
        // creator faces, the flag stays true and no second pass happens.
        foreach (ConstructionFace creatorFace in tapper.Faces)
        {
          if (!changedFaces.Contains(creatorFace))
          {
            processApertureFaces = false;
            break;
          }
        }
        if (!processApertureFaces)
        {
          // Second pass: with a null face argument, AlignApertureFaces uses the aperture's hollow
          // face as the counterpart.
          AlignApertureFaces(tapper, null);
          AlignFacesCrossingHoles(cf);
        }
      }
    }

    /// <summary>
    /// Setting axial direction of "hollowed" faces.
    /// If a face is dependent on other face, then it is aligned with pattern of main face.
    /// If a face is not dependent on other face it is aligned with wall/floor/ceil each separately.
    /// </summary>
    private void AlignApertureFaces(HalfAperture ta, ConstructionFace face)
    {
      // The passed face wins over the hollow face; if both are null, nothing is aligned.
      ConstructionFace cf = face ?? ta.HollowFace;
      if (cf is null) return;
      foreach (ConstructionFace creatorFace in ta.Faces)
      {
        // Whichever of the pair is in editedFaces drives the alignment, so an edited face is never
        // moved. When neither is edited, cf drives the creator face.
        ConstructionFace crFace = editedFaces.Contains(creatorFace) ? creatorFace : cf;
        ConstructionFace otherFace = creatorFace == crFace ? cf : creatorFace;
        AlignAdjacentFaceRegions(crFace, otherFace);

        // Between the hollow face and each creator face, an edited hollow face drives. Otherwise
        // the creator face drives. Wall creators align through the single topmost region, floor
        // and ceiling creators region by region, and PIPE_INSIDE or other surface types are
        // skipped.
        if (ta.HollowFace != null)
        {
          SurfaceType st = creatorFace.Surface.Type;
          if (st != SurfaceType.PIPE_INSIDE)
          {
            crFace = editedFaces.Contains(ta.HollowFace) ? ta.HollowFace : creatorFace;
            otherFace = ta.HollowFace == crFace ? creatorFace : ta.HollowFace;
            if (st == SurfaceType.Wall)
              AlignAdjacentFace(crFace, otherFace);
            else if (st == SurfaceType.FLOOR_CEILING)
              AlignAdjacentFaceRegions(crFace, otherFace);
          }
        }
      }

      // Free hollows also align the hollow face's tiling to cf's starting point along both axes,
      // without mirroring X.
      if (ta.HollowFace != null && ta.Aperture is FreeHollow)
        AlignFaceWithWallFace(cf, ta.HollowFace, false);
      // Crossing-hole alignment runs only in the first pass, where a real face was supplied.
      if (face != null)
        AlignFacesCrossingHoles(face);
    }

    private void AlignFaceWithWallFace(ConstructionFace wallFace, ConstructionFace otherFace, bool followJoints)
    {
      // Both faces need a tiled region with a known tile size; otherwise nothing changes.
      TiledRegion tiledRegionFace = TiledRegionTools.TiledRegionOfFace(otherFace, null, double.NaN);
      if (tiledRegionFace is null) return;
      if (!TiledRegionTools.TryGetTileSize(tiledRegionFace, out double width, out double height)) return;
      TiledRegion tiledRegionWall = TiledRegionTools.TiledRegionOfFace(wallFace, null, double.NaN);
      if (tiledRegionWall is null) return;
      if (!TiledRegionTools.TryGetTileSize(tiledRegionWall, out double wallTileWidth, out double wallTileHeight)) return;
      Point2D startingPoint = tiledRegionWall.StartingPoint;
      // The wall's starting point is carried through 3D onto the other face's 2D coordinates. X
      // drives the horizontal alignment, negated when followJoints is set, and Y drives the
      // vertical one.
      Point3D floorPoint = wallFace.Surface.TransformTo3D(startingPoint);
      Point2D floorProjectPoint = otherFace.Surface.Project(floorPoint);
      double newStartingPoint = floorProjectPoint.X;
      if (followJoints)
        newStartingPoint *= -1;
      // The horizontal pass compares the face's tile width with the wall's. For example, widths 20
      // and 40 match the 1:2 ratio and shift the start by 10.
      if (AdjustForChamferTiles(width, wallTileWidth, ref newStartingPoint))
      {
        TiledRegionTools.AlignRegionsAndNeighbours(tiledRegionFace, width, newStartingPoint, true, true, referenceRegions);
        MarkChanged(otherFace);
      }
      // Regions whose parent is a wall tile board region get only the horizontal alignment.
      if (tiledRegionFace.ParentRegion is BroomRegion) return;
      newStartingPoint = floorProjectPoint.Y;
      // The vertical pass compares tile heights and passes the wall's tile height to
      // AlignRegionsAndNeighbours.
      if (AdjustForChamferTiles(height, wallTileHeight, ref newStartingPoint))
      {
        TiledRegionTools.AlignRegionsAndNeighbours(tiledRegionFace, wallTileHeight, newStartingPoint, false, true, referenceRegions);
        MarkChanged(otherFace);
      }
    }

    /// <summary>
    /// Thin wrappers; both align the walls that touch the mural's top or bottom face.
    /// </summary>
    private bool AlignMuralTopFace(Room room, Mural mural)
    {
      return AlignWallFacesTouchingFace(room, mural.TopFace);
    }
    private bool AlignMuralBottomFace(Room room, Mural mural)
    {
      return AlignWallFacesTouchingFace(room, mural.BottomFace);
    }

    /// <summary>
    /// Setting tile axial direction for those wall faces, which have window openings on them.
    /// </summary>
    /// <returns>Is ok?</returns>
    private bool AlignWallFacesTouchingFace(Room room, ConstructionFace cf)
    {
      bool aligned = false;
      // A wall counts as touching when at least two outline vertices of cf's main region lie
      // within 10.0 of its plane, meaning the face shares an edge with it, not just a corner.
      Area area = cf.Surface.MainRegion.Area;
      foreach (WallFace wallFace in room.WallFaces)
      {
        if (wallFace.Surface is PlaneSurface)
        {
          byte touchingPointCount = 0;
          PathIterator pathIterator = area.GetPathIterator(null);
          double[] coords = new double[6];
          Point2D point = Point2D.NaN;
          while (!pathIterator.IsDone())
          {
            bool hasPoint = true;
            // Each segment contributes its end point: the first coordinate pair for MoveTo and
            // LineTo, the second for QuadTo, the third for CubicTo. Any other segment type gives
            // no point.
            switch (pathIterator.CurrentSegment(coords))
            {
              case PathIteratorSeg.LineTo:
              case PathIteratorSeg.MoveTo:
                point.X = coords[0];
                point.Y = coords[1];
                break;
              case PathIteratorSeg.QuadTo:
                point.X = coords[2];
                point.Y = coords[3];
                break;
              case PathIteratorSeg.CubicTo:
                point.X = coords[4];
                point.Y = coords[5];
                break;
              default:
                hasPoint = false;
                break;
            }
            if (hasPoint)
            {
              Point3D point3D = cf.Surface.TransformTo3D(point);
              Point2D projected = wallFace.Surface.Project(point3D);
              // A vertex is mapped to 3D, projected onto the wall and mapped back. The distance
              // between the two 3D points is the vertex's distance from the wall surface.
              if (wallFace.Surface.TransformTo3D(projected).Distance(point3D) < 10.0)
                touchingPointCount += 1;
            }
            pathIterator.Next();
          }
          if (touchingPointCount > 1)
          {
            AlignAdjacentFace(wallFace, cf);
            aligned = true;
          }
        }
      }
      // True if at least one wall was aligned to cf.
      return aligned;
    }

    /// <summary>
    /// Setting tile axial direction for those faces, which are crossing holes in order to join them together with the hole surface.
    /// </summary>
    private void AlignFacesCrossingHoles(ConstructionFace cf)
    {
      foreach (HalfAperture item in cf.HalfsApertures)
      {
        foreach (ConstructionFace creatorFace in item.Faces)
        {
          // For each creator face, the line where the aperture's face plane meets the creator's
          // plane is found and expressed in the creator's plane coordinates. Non-planar surfaces
          // and parallel planes are skipped.
          ConstructionFace p1 = item.Face;
          ConstructionFace otherFace = creatorFace;
          PlaneSurface ps1 = p1.Surface as PlaneSurface;
          if (ps1 is null) continue;
          PlaneSurface ps2 = otherFace.Surface as PlaneSurface;
          if (ps2 is null) continue;
          LightPlane p1Plane = (LightPlane)ps1.Plane;
          LightPlane p2Plane = (LightPlane)ps2.Plane;
          if (p1Plane is null || p2Plane is null) continue;
          StreightLine3D intersectionLine = LightPlane.Intersect(p1Plane, p2Plane);
          if (intersectionLine is null) continue;
          StreightLine2D intersectionLine2D = intersectionLine.ProjectTo(ps2.Plane);
          foreach (Region item2 in otherFace.Surface.MainRegion.RegionsInHiererhy)
          {
            var current = item2 as TiledRegion;
            if (current != null && TiledRegionTools.TryGetTileSize(current, out double width, out double height))
            {
              // The start is set half a tile from the intersection's first point. For example, a
              // tile height of 30 and P1.Y of 100 give 115. Under a horizontal cf, only floor and
              // ceiling creators move, vertically. Otherwise walls move vertically and floor or
              // ceiling creators horizontally.
              if (cf.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal)
              {
                if (otherFace.Surface.Type == SurfaceType.FLOOR_CEILING)
                  TiledRegionTools.AlignStartingPoint(current, height, intersectionLine2D.P1.Y + height / 2, false, false);
              }
              else
              {
                if (otherFace.Surface.Type == SurfaceType.Wall)
                  TiledRegionTools.AlignStartingPoint(current, height, intersectionLine2D.P1.Y + height / 2, false, true);
                else if (otherFace.Surface.Type == SurfaceType.FLOOR_CEILING)
                  TiledRegionTools.AlignStartingPoint(current, width, intersectionLine2D.P1.X + width / 2, true, true);
              }
            }
          }
        }
      }
    }

    private void ProcessMurals(Room room, TiledRegion fa)
    {
      foreach (Mural mural in room.Murals)
      {
        // With a room region, shower drain group murals other than StandardMural get only their
        // top face aligned to the floor, without following joints.
        if (fa != null && mural.Group is ShowerDrainGroup)
        {
          if (!(mural is StandardMural))
            AlignFaceWithFloor(room, fa, mural.TopFace);
        }
        else
        {
          // Each side face first follows a region along it or the room region; the top face is
          // then aligned from that side face.
          foreach (ConstructionFace face in mural.Faces)
          {
            TiledRegion tiledRegion = TiledRegionTools.FindTiledRegionAlongFace(room, face);
            if (tiledRegion != null)
              AlignFaceWithFloor(room, tiledRegion, face);
            else if (fa != null)
              AlignFaceWithFloor(room, fa, face);

            AlignAdjacentFace(face, mural.TopFace);
          }
          if (mural is VerticalFreeMural)
          {
            SideFaceConnector sfc = mural.Connector as SideFaceConnector;
            if (sfc is null) return;
            PlaneSurface connectorPS = sfc.Face.Surface as PlaneSurface;
            if (connectorPS is null) return;

            // A negative dot product means the mural face and the connector face point in opposite
            // directions, so the projected X is mirrored in AlignFaceWithWallFace.
            bool inv = ((PlaneSurface)mural.TopFace.Surface).GlobalPlane.Normal * connectorPS.GlobalPlane.Normal < 0;
            AlignFaceWithWallFace(sfc.Face, mural.TopFace, inv);
            inv = ((PlaneSurface)mural.BottomFace.Surface).GlobalPlane.Normal * connectorPS.GlobalPlane.Normal < 0;
            AlignFaceWithWallFace(sfc.Face, mural.BottomFace, inv);
          }
          else
          {
            AlignMuralTopFace(room, mural);
            // The bottom face is aligned to touching walls only when the mural is mounted above
            // zero height.
            if (mural.MountingHeight > 0)
              AlignMuralBottomFace(room, mural);
          }
          // After the top face has settled, it drives each side face back, and then every face's
          // apertures are processed.
          foreach (ConstructionFace face in mural.Faces)
          {
            AlignAdjacentFace(mural.TopFace, face);
            ProcessHalfApertures(face);
          }
          ProcessHalfApertures(mural.TopFace);
        }
      }
    }

    /// <summary>
    /// Setting tile axial direction change on Wall or Floor/Ceiling and halfsFaces.
    /// </summary>
    private void AlignFaceWithFloor(Room room, TiledRegion regionToFollow, ConstructionFace cf, bool followJoints = false)
    {
      // Edited faces are never moved. The tile angle is the grid angle plus the schema's tile
      // angle, in radians, as it is fed to Cos and Sin.
      if (editedFaces.Contains(cf)) return;
      Point2D startingPoint = regionToFollow.StartingPoint;
      double angle = regionToFollow.TileGridAngle + regionToFollow.TilingSchema.TileAngle;
      double h = regionToFollow.TilingSchema.TileSize(regionToFollow.JointSettings).Height;
      double w = regionToFollow.TilingSchema.TileSize(regionToFollow.JointSettings).Width;
      // Projects the face's end points through the parent's XY transform into the coordinates of
      // regionToFollow's starting point, so both lines lie in one plane.
      var afterRotationFace = new XYTransformable((IConnectable)cf.Parent, null);
      Point2D sp = afterRotationFace.Matrix.Transform(cf.StartPoint);
      Point2D ep = afterRotationFace.Matrix.Transform(cf.EndPoint);
      StreightLine2D sl2 = new StreightLine2D(sp, ep);
      StreightLine2D sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle), Math.Sin(angle)));

      double specH = double.NaN; //specialHeight when tile is turned y = 90 or 270 degree
      bool isHeightReplaced = false;
      // specH picks the region on the target face by tile orientation. For example, with a face
      // nearly perpendicular to the tile's first axis (|cos| < 0.01), specH = h. When nearly
      // parallel, specH = w. Otherwise it stays NaN.
      if (followJoints)
      {
        Vector2D v = sl2.Vector;
        v.Normalize();
        var v2 = Vector2D.OrtX.Rotate(angle);
        double sc = Math.Abs(v * v2);
        if (sc < 0.01)
          specH = h;
        else if (Math.Abs(sc - 1) < 0.01)
          specH = w;
      }

      // The first axis line is tried with the tile height. It fails when the face has no usable
      // region, the region is narrower than a tile, or no chamfer ratio matches. Parallel lines
      // count as success.
      if (!AlignFaceAtFloorCross(room, sl, sl2, cf, h, specH))
      {
        Point2D wfc = new Point2D((sp.X + ep.X) / 2, (sp.Y + ep.Y) / 2);
        double wfl = sp.Distance(ep); //Wall face length
        Vector2D wfd = new Vector2D(sp, ep); //Wall face direction
        wfd.Normalize();
        // Fallback start from the face midpoint, shifted half a tile along the face in some cases.
        // For example, length 100 and w 30 give (50 - 15) % 30 = 5, which is 1 < 5 <= 15, so the
        // midpoint moves 15 along the face.
        double dfc = (wfl / 2 - w / 2) % w;
        if (dfc <= w / 2 && dfc > 1)
          wfc += w / 2 * wfd;
        //For Chamfer
        Vector2D newStartDirection = wfd.Normal();
        newStartDirection.Normalize();
        sl = new StreightLine2D(wfc, newStartDirection);
        AlignFaceAtFloorCross(room, sl, sl2, cf, h, specH);
        isHeightReplaced = true;
      }

      // The perpendicular axis uses the tile width, but only when the first attempt succeeded;
      // after the fallback it is skipped.
      sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle + Math.PI / 2), Math.Sin(angle + Math.PI / 2)));
      if (!isHeightReplaced)
        AlignFaceAtFloorCross(room, sl, sl2, cf, w, specH);
    }
    private bool AlignFaceAtFloorCross(Room room, StreightLine2D sl, StreightLine2D sl2, ConstructionFace face, double currTileL, double specH)
    {
      Point2D crossPoint = new Point2D();
      bool ok = false;
      if (sl2.AbsoluteCross(sl, out crossPoint))
      {
        // GetAngle yields degrees. Dividing the tile length by |sin| gives the spacing of joint
        // lines measured along the face. For example, 30 at 30 degrees becomes 60, and at 90
        // degrees it stays 30.
        double ang = sl2.GetAngle(sl) * Math.PI / 180;
        //For chamfer
        double l = currTileL;
        if (Math.Sin(ang) != 0)
          l = Math.Abs(l / Math.Sin(ang));
        Point3D floorPoint = room.Floor.Surface.TransformTo3D(crossPoint);
        Point2D floorProjectPoint = face.Surface.Project(floorPoint);
        TiledRegion fa = TiledRegionTools.TiledRegionOfFace(face, referenceRegions, specH); //the nearest "filled" area
        if (fa is null) return false;
        double newStartingPoint = floorProjectPoint.X;
        if (!TiledRegionTools.TryGetTileSize(fa, out double width, out double height)) return false;
        // A vertical region narrower than one tile is started half a tile from its left bound. The
        // method then returns false so that AlignFaceWithFloor takes its fallback path.
        if (fa.Area != null && fa.Area.GetBounds().Width < width && fa.Surface.GetOrientationType() == SurfaceOrientationType.Vertical)
        {
          newStartingPoint = width / 2 + fa.Area.GetBounds().X;
          TiledRegionTools.AlignRegionsAndNeighbours(fa, l, newStartingPoint, true, false, referenceRegions);
          return false;
        }
        if (AdjustForChamferTiles(width, l, ref newStartingPoint))
        {
          TiledRegionTools.AlignRegionsAndNeighbours(fa, l, newStartingPoint, true, true, referenceRegions);
          MarkChanged(face);
          ok = true;
        }
      }
      else
        ok = true;
      return ok;
    }

    private void AlignOtherFaceAtCross(StreightLine2D sl, StreightLine2D sl2, ConstructionFace slFace, ConstructionFace sl2Face, double currTileL)
    {
      Point2D crossPoint = new Point2D();
      if (sl2.AbsoluteCross(sl, out crossPoint))
      {
        double ang = sl2.GetAngle(sl) * Math.PI / 180;
        //For chamfer
        double l = currTileL;
        if (Math.Sin(ang) != 0)
          l = Math.Abs(l / Math.Sin(ang));
        Point3D floorPoint = slFace.Surface.TransformTo3D(crossPoint);
        Point2D floorProjectPoint = sl2Face.Surface.Project(floorPoint);
        TiledRegion fa = TiledRegionTools.TiledRegionOfFace(sl2Face, null, double.NaN); //the nearest "filled" area
        if (fa is null) return;
        // If the edge, carried onto sl2Face, is parallel to a horizontal line through the region's
        // start, X and the tile width are adjusted. Otherwise Y and the tile height are adjusted,
        // and lenthWasEqual marks the vertical case.
        StreightLine2D sl3 = new StreightLine2D(fa.StartingPoint, new Vector2D(1, 0));
        StreightLine2D sl4 = new StreightLine2D(sl2Face.Surface.Project(slFace.Surface.TransformTo3D(sl2.P1)), sl2Face.Surface.Project(slFace.Surface.TransformTo3D(sl2.P2)));

        if (!TiledRegionTools.TryGetTileSize(fa, out double width, out double height)) return;
        double newStartingPoint;
        bool lenthWasEqual = true;
        if (Point2D.IsNaN(sl4.AbsoluteCross(sl3)))
        {
          newStartingPoint = floorProjectPoint.X;
        }
        else
        {
          lenthWasEqual = false;
          newStartingPoint = floorProjectPoint.Y;
          width = height;
        }
        if (fa.Area != null)
        {
          Rectangle2D bounds = fa.Area.GetBounds();
          if (lenthWasEqual && bounds.Width < width)
          {
            // The narrow-region override applies only in the horizontal case, to vertical surfaces
            // or murals with extra areas. Fill regions with extra areas use the rotated tile width
            // without joints.
            if (fa.Surface.GetOrientationType() == SurfaceOrientationType.Vertical || fa.Surface.Type == SurfaceType.MURAL && fa.Surface.MainRegion.ExtraAreas.Count > 0)
            {
              double tileWidth = width;
              if (fa.IsFillRegion && fa.Surface.MainRegion.ExtraAreas.Count > 0)
                tileWidth = fa.SizeOfRotatedTileWithoutJoints.Width;
              newStartingPoint = tileWidth / 2 + bounds.X;
              TiledRegionTools.AlignRegionsAndNeighbours(fa, l, newStartingPoint, true, false, referenceRegions);
              return;
            }
          }
        }
        if (AdjustForChamferTiles(width, l, ref newStartingPoint))
        {
          // Unlike AlignFaceAtFloorCross, the region's own tile size is passed here rather than
          // the projected length l.
          TiledRegionTools.AlignRegionsAndNeighbours(fa, width, newStartingPoint, lenthWasEqual, true, referenceRegions);
          MarkChanged(sl2Face);
        }
      }
    }

    /// <summary>
    /// Setting new starting point in relation with "chamfer" tiles.
    /// </summary>
    private bool AdjustForChamferTiles(double tileLength, double currTileL, ref double newStartingPoint)
    {
      // Equal lengths return true with no shift. Ten fixed ratios shift the start by a set
      // fraction, and any other ratio returns false with the value untouched. For example, 20 vs
      // 60 matches 3:1 and adds 20, and 30 vs 40 matches 4 x 30 = 3 x 40 and adds 5.
      if (Math.Abs(tileLength - currTileL) >= Tolerance)
      {
        if (Math.Abs(2 * tileLength - currTileL) < Tolerance)
          newStartingPoint += tileLength / 2;
        else if (Math.Abs(tileLength - 2 * currTileL) < Tolerance)
          newStartingPoint += currTileL / 2;
        else if (Math.Abs(3 * tileLength - currTileL) < Tolerance)
          newStartingPoint += tileLength;
        else if (Math.Abs(tileLength - 3 * currTileL) < Tolerance)
          newStartingPoint += currTileL;
        else if (Math.Abs(2 * tileLength - 3 * currTileL) < Tolerance)
          newStartingPoint += tileLength / 2;
        else if (Math.Abs(3 * tileLength - 2 * currTileL) < Tolerance)
          newStartingPoint += currTileL / 2;
        else if (Math.Abs(4 * tileLength - currTileL) < Tolerance)
          newStartingPoint += 3 * tileLength / 2;
        else if (Math.Abs(tileLength - 4 * currTileL) < Tolerance)
          newStartingPoint += 3 * currTileL / 2;
        else if (Math.Abs(3 * tileLength - 4 * currTileL) < Tolerance)
          newStartingPoint += currTileL / 6;
        else if (Math.Abs(4 * tileLength - 3 * currTileL) < Tolerance)
          newStartingPoint += tileLength / 6;
        else
          return false;
      }
      return true;
    }

    #region Floor
    /// <summary>
    /// Setting tile axial direction change on floor/ceil.
    /// </summary>
    private void AlignAdjacentFace(ConstructionFace face, ConstructionFace otherFace)
    {
      // The topmost region of face drives otherFace across the line where their planes meet. Each
      // tile axis is tried in turn, and both faces must be planar.
      if (editedFaces.Contains(otherFace)) return;
      TiledRegion fa = TiledRegionTools.TiledRegionOfFace(face, null, double.NaN);
      if (fa is null) return;
      Point2D startingPoint = fa.StartingPoint;
      double angle = fa.TileGridAngle + fa.TilingSchema.TileAngle;
      double h = fa.TilingSchema.TileSize(fa.JointSettings).Height;
      double w = fa.TilingSchema.TileSize(fa.JointSettings).Width;
      //Tile in different angles.
      StreightLine2D sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle), Math.Sin(angle)));
      PlaneSurface ps = face.Surface as PlaneSurface;
      if (ps is null) return;
      PlaneSurface ops = otherFace.Surface as PlaneSurface;
      if (ops is null) return;
      LightPlane p1Plane = (LightPlane)ps.Plane;
      LightPlane p2Plane = (LightPlane)ops.Plane;
      if (p1Plane is null || p2Plane is null) return;
      StreightLine3D intersectionLine = LightPlane.Intersect(p1Plane, p2Plane);
      if (intersectionLine is null) return;
      StreightLine2D intersectionLine2D = intersectionLine.ProjectTo(ps.Plane);
      AlignOtherFaceAtCross(sl, intersectionLine2D, face, otherFace, h);
      sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle + Math.PI / 2), Math.Sin(angle + Math.PI / 2)));
      //Floor tile height is Tile width and vice verca.
      AlignOtherFaceAtCross(sl, intersectionLine2D, face, otherFace, w);
    }
    /// <summary>
    /// Same axis choice as AlignOtherFaceAtCross, but for a given target region, and it moves that
    /// region with AlignStartingPoint using the projected length l.
    /// </summary>
    private void AlignRegionAtCross(StreightLine2D sl, StreightLine2D sl2, ConstructionFace slFace, ConstructionFace sl2Face, double currTileL, TiledRegion fa)
    {
      Point2D crossPoint = new Point2D();
      if (sl2.AbsoluteCross(sl, out crossPoint))
      {
        double ang = sl2.GetAngle(sl) * Math.PI / 180;
        //For chamfer
        double l = currTileL;
        if (Math.Sin(ang) != 0)
          l = Math.Abs(l / Math.Sin(ang));
        Point3D floorPoint = slFace.Surface.TransformTo3D(crossPoint);
        Point2D floorProjectPoint = sl2Face.Surface.Project(floorPoint);
        TiledRegion fa1 = fa; //the nearest "filled" area
        if (fa1 is null) return;
        StreightLine2D sl3 = new StreightLine2D(fa1.StartingPoint, new Vector2D(1, 0));
        StreightLine2D sl4 = new StreightLine2D(sl2Face.Surface.Project(slFace.Surface.TransformTo3D(sl2.P1)), sl2Face.Surface.Project(slFace.Surface.TransformTo3D(sl2.P2)));
        if (!TiledRegionTools.TryGetTileSize(fa1, out double width, out double height)) return;
        double newStartingPoint;
        bool lenthWasEqual = true;
        if (Point2D.IsNaN(sl4.AbsoluteCross(sl3)))
        {
          newStartingPoint = floorProjectPoint.X;
          if (fa1.Area != null && fa1.Area.GetBounds().Width < width && fa1.Surface.GetOrientationType() == SurfaceOrientationType.Vertical)
          {
            newStartingPoint = width / 2 + fa1.Area.GetBounds().X;
            TiledRegionTools.AlignRegionsAndNeighbours(fa1, l, newStartingPoint, true, false, referenceRegions);
            return;
          }
        }
        else
        {
          lenthWasEqual = false;
          newStartingPoint = floorProjectPoint.Y;
          width = height;
        }
        if (AdjustForChamferTiles(width, l, ref newStartingPoint))
        {
          TiledRegionTools.AlignStartingPoint(fa1, l, newStartingPoint, lenthWasEqual, true);
          MarkChanged(sl2Face);
        }
      }
    }
    private void AlignAdjacentFaceRegions(ConstructionFace face, ConstructionFace otherFace)
    {
      // Each tiled region on face is paired with the region of otherFace found at its projected
      // bounds centre. Both tile axes are then aligned, and the target surface is invalidated so
      // its tile placing is recomputed.
      if (editedFaces.Contains(otherFace)) return;
      PlaneSurface ps = face.Surface as PlaneSurface;
      if (ps is null) return;
      PlaneSurface ops = otherFace.Surface as PlaneSurface;
      if (ops is null) return;
      LightPlane p1Plane = (LightPlane)ps.Plane;
      LightPlane p2Plane = (LightPlane)ops.Plane;
      if (p1Plane is null || p2Plane is null) return;
      StreightLine3D intersectionLine = LightPlane.Intersect(p1Plane, p2Plane);
      if (intersectionLine is null) return;
      foreach (Region ar in face.Surface.MainRegion.RegionsInHiererhy)
      {
        if (!(ar is TiledRegion)) continue;
        //Because of "oval" walls.
        Point2D p = otherFace.Surface.Project(face.Surface.TransformTo3D(ar.Area.GetBounds().Center));
        Region arOther = ((FilledRegion)otherFace.Surface.MainRegion).GetRegionAtHeight(p);
        if (arOther is TiledRegion)
        {
          StreightLine2D intersectionLine2D = intersectionLine.ProjectTo(ps.Plane);
          TiledRegion tRArea = (TiledRegion)ar;
          TiledRegion fAreaOther = (TiledRegion)arOther;

          Point2D startingPoint = tRArea.StartingPoint;
          double angle = tRArea.TileGridAngle + tRArea.TilingSchema.TileAngle;
          double h = tRArea.TilingSchema.TileSize(tRArea.JointSettings).Height;
          double w = tRArea.TilingSchema.TileSize(tRArea.JointSettings).Width;
          //Tile in different angles.
          StreightLine2D sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle), Math.Sin(angle)));
          AlignRegionAtCross(sl, intersectionLine2D, face, otherFace, h, fAreaOther);
          sl = new StreightLine2D(startingPoint, new Vector2D(Math.Cos(angle + Math.PI / 2), Math.Sin(angle + Math.PI / 2)));
          AlignRegionAtCross(sl, intersectionLine2D, face, otherFace, w, fAreaOther);
          ChangeManager.Invalidate(arOther.Surface, ChangeAspect.TILE_PLACING);
        }
      }
    }
    #endregion

    private void MarkChanged(ConstructionFace face)
    {
      // Keeps first-insertion order and drops duplicates, so a face touched by several passes
      // appears once.
      if (!changedFaces.Contains(face))
        changedFaces.Add(face);
    }

    public void Reset()
    {
      // The null checks cover calls made before any entry point has set editedFaces.
      if (editedFaces != null)
        editedFaces.Clear();
      if (changedFaces != null)
        changedFaces.Clear();
      referenceRegions?.Clear();
    }
  }
}
