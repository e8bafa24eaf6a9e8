/*
 * Reverses the direction of every wall on a level, and can first merge open wall chains into one
 * sequence. BuildCommand may join open paths and pick the best room faces, and it stops if the
 * first wall's back face already borders a room. Otherwise it swaps each wall's knots, negates
 * radii, renumbers IDs and reverses the knot, wall and room face lists. It returns a copy flagged
 * as undo that repeats the reversal unconditionally, since two reversals restore the walls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
  public class ReverseWallsCommand : LevelEditCommand
  {
    /// <summary>
    /// Set only on the command returned as undo; it skips joining, face selection and the
    /// already-oriented check.
    /// </summary>
    private bool isUndo;
    /// <summary>
    /// Whether open wall chains are joined before reversing; the undo command never joins.
    /// </summary>
    private bool joinOpenPaths;

    public ReverseWallsCommand(string description, bool joinOpenPaths = false)
      : base(description)
    {
      this.Considerable = false;
      this.joinOpenPaths = joinOpenPaths;
    }

    private ReverseWallsCommand(string description, bool isUndo, bool joinOpenPaths)
      : base(description)
    {
      this.Considerable = false;
      this.isUndo = isUndo;
      this.joinOpenPaths = joinOpenPaths;
    }

    public override Command BuildCommand(Level level)
    {
      if (level.Walls.Count == 0)
        return Command.DoNothing;
      if (!this.isUndo)
      {
        if (this.joinOpenPaths && this.HasOpenPaths(level))
          this.JoinOpenPaths(level);
        this.SelectBestRoomFaces(level);
      }
      // If the first wall's back face already borders a room after face selection, the walls count
      // as correctly oriented and nothing is reversed; the undo skips this check because it must
      // always reverse back.
      if (!this.isUndo && ((Wall) level.Walls[0]).BackFace.Room != null)
        return Command.DoNothing;
      // Knots are inserted at the front, so walls W0 (s0,e0) and W1 (s1,e1) give [e1, s1, e0, s0].
      // Reading from the end then sets W0's end to s0 and its start to e0, so each wall only swaps
      // its own two knots.
      WallKnotCollection wallKnotCollection = new WallKnotCollection();
      List<Tuple<Point2D, double>> arcs = new List<Tuple<Point2D, double>>();
      foreach (Wall wall in (List<Wall>) level.Walls)
      {
        // The radius is stored negated to match the swapped direction, and the arc centre is kept
        // so it can be set back below.
        arcs.Add(new Tuple<Point2D, double>(wall.GetArcCenterPoint(), -wall.Radius));
        wallKnotCollection.Insert(0, wall.StartKnot);
        wallKnotCollection.Insert(0, wall.EndKnot);
        wall.StartKnot = (WallKnot) null;
        wall.EndKnot = (WallKnot) null;
      }
      int knotIndex = wallKnotCollection.Count - 1;
      for (int wallIndex = 0; wallIndex < level.Walls.Count; ++wallIndex)
      {
        Wall wall = (Wall) level.Walls[wallIndex];
        wall.EndKnot = wallKnotCollection[knotIndex];
        --knotIndex;
        wall.StartKnot = wallKnotCollection[knotIndex];
        --knotIndex;
        wall.Radius = arcs[wallIndex].Item2;
        // IDs are renumbered in reverse: with 3 walls the first gets 3 and the last gets 1, which
        // matches the list order after Walls.Reverse below.
        wall.SetID_(level.Walls.Count - wallIndex);
        if (!double.IsNaN(wall.Radius))
          wall.SetArcCenter(arcs[wallIndex].Item1, false);
        ChangeManager.Invalidate((object) wall, ChangeAspect.Structural);
      }
      // Reversing the knot, wall and room face lists keeps their order consistent with the new
      // wall direction.
      level.Knots.Reverse();
      level.Walls.Reverse();
      foreach (Wall wall in (List<Wall>) level.Walls)
        wall.UpdateLeftRightFacesVisibility();
      foreach (Room room in (List<Room>) level.Rooms)
        room.WallFaces.Reverse();
      this.SelectBestRoomFaces(level);
      return (Command) new ReverseWallsCommand(this.Description, true, false);
    }

    private void SelectBestRoomFaces(Level level)
    {
      foreach (Room room in (List<Room>) level.Rooms)
        WallShell.SelectBestRoomFaces(room);
    }

    private void JoinOpenPaths(Level level)
    {
      List<List<WallKnot>> paths = this.GetKnotPaths(level);
      if (paths.Count < 2)
        return;
      // The path holding the knot with the highest InternalID becomes the main path, the one that
      // gets moved.
      int maxId = -1;
      int mainIndex = -1;
      for (int pathIndex = 0; pathIndex < paths.Count; ++pathIndex)
      {
        foreach (WallKnot wallKnot in paths[pathIndex])
        {
          if (maxId < wallKnot.InternalID)
          {
            mainIndex = pathIndex;
            maxId = wallKnot.InternalID;
          }
        }
      }
      if (mainIndex == -1)
        return;
      List<WallKnot> mainPath = paths[mainIndex];
      List<Segment2D> segments = new List<Segment2D>();
      // Every other path is reduced to a segment from its start to its end; a path starts at
      // path[0] when that knot starts its first wall, and otherwise at its last knot.
      for (int pathIndex = 0; pathIndex < paths.Count; ++pathIndex)
      {
        List<WallKnot> path = paths[pathIndex];
        if (path != mainPath)
        {
          Point2D startPoint = path[0] == path[0].Walls[0].StartKnot ? path[0].Point : path[path.Count - 1].Point;
          Point2D endPoint = path[0].Point == startPoint ? path[path.Count - 1].Point : path[0].Point;
          segments.Add(new Segment2D(startPoint, endPoint));
        }
      }
      Point2D p1 = mainPath[0] == mainPath[0].Walls[0].StartKnot ? mainPath[0].Point : mainPath[mainPath.Count - 1].Point;
      Point2D p2 = mainPath[0].Point == p1 ? mainPath[mainPath.Count - 1].Point : mainPath[0].Point;
      int nearestIndex;
      bool insertAfter;
      bool reverse;
      // The returned index counts only non-main paths, so it is mapped back below: with mainIndex
      // 1, nearestIndex 1 means paths[2].
      this.FindNearestSegment(new Segment2D(p1, p2), segments, out nearestIndex, out insertAfter, out reverse);
      if (nearestIndex == -1)
        return;
      if (reverse)
      {
        this.ReversePath(mainPath);
        // The list position of the old first knot is read before mainPath is reversed, so the
        // reversed knots replace the same range.
        int knotIndex = level.Knots.IndexOf(mainPath[0]);
        mainPath.Reverse();
        Wall wall = mainPath[mainPath.Count - 1].Walls[0];
        int wallIndex = level.Walls.IndexOf(wall);
        List<Wall> walls = new List<Wall>();
        // Walks backward through start knots that join two walls, collecting the chain in order
        // from its new first wall.
        for (; wall != null; wall = walls[0].StartKnot.Walls.Count == 1 ? (Wall) null : (walls[0].StartKnot.Walls[0] == walls[0] ? walls[0].StartKnot.Walls[1] : walls[0].StartKnot.Walls[0]))
          walls.Insert(0, wall);
        if (walls.Count > 1)
          this.ReplaceWallRange(level.Walls, wallIndex, walls);
        this.ReplaceKnotRange(level.Knots, knotIndex, mainPath);
      }
      List<WallKnot> nearestPath = nearestIndex < mainIndex ? paths[nearestIndex] : paths[nearestIndex + 1];
      // The anchor is the nearest path's last knot when appending after it, and its first knot
      // otherwise.
      WallKnot anchor = insertAfter ? nearestPath[nearestPath.Count - 1] : nearestPath[0];
      this.MovePath(level, anchor, mainPath, insertAfter, reverse);
      foreach (Wall wall in (List<Wall>) level.Walls)
        wall.UpdateLeftRightFacesVisibility();
    }

    /// <summary>
    /// Replaces path.Count entries from start, wrapping to the front when the range runs past the
    /// end. Example: 10 walls, start 8, 4 walls in path: 2 are removed at 8 and 2 at 0, start
    /// becomes 6, and the path is inserted there, at the end.
    /// </summary>
    private void ReplaceWallRange(WallCollection walls, int start, List<Wall> path)
    {
      int tailCount = walls.Count - start;
      int pathCount = path.Count;
      walls.RemoveRange(start, pathCount <= tailCount ? pathCount : tailCount);
      if (pathCount > tailCount)
        walls.RemoveRange(0, pathCount - tailCount);
      if (pathCount > tailCount)
        start -= pathCount - tailCount;
      walls.InsertRange(start, (IEnumerable<Wall>) path);
    }

    /// <summary>
    /// Same wrap-around replacement as ReplaceWallRange, applied to knots.
    /// </summary>
    private void ReplaceKnotRange(WallKnotCollection knots, int start, List<WallKnot> path)
    {
      int tailCount = knots.Count - start;
      int pathCount = path.Count;
      knots.RemoveRange(start, pathCount < tailCount ? pathCount : tailCount);
      if (pathCount > tailCount)
        knots.RemoveRange(0, pathCount - tailCount);
      if (pathCount > tailCount)
        start -= pathCount - tailCount;
      knots.InsertRange(start, (IEnumerable<WallKnot>) path);
    }

    /// <summary>
    /// Compares the main segment P1–P2 with each other segment's ends. P1 near other.P2 appends
    /// after it, and P2 near other.P1 inserts before it. P1 near other.P1, or P2 near other.P2,
    /// needs the main path reversed. index stays -1 when segments is empty.
    /// </summary>
    private void FindNearestSegment(Segment2D segment, List<Segment2D> segments, out int index, out bool insertAfter, out bool reverse)
    {
      double minDistance = double.MaxValue;
      index = -1;
      reverse = false;
      insertAfter = true;
      Point2D p1 = segment.P1;
      Point2D p2 = segment.P2;
      for (int i = 0; i < segments.Count; ++i)
      {
        Segment2D other = segments[i];
        Point2D p3 = other.P2;
        double distance1 = p1.Distance(p3);
        // A non-reversing match also replaces a reversing best when it is within 1000 of it.
        // Example: with a reversed best at 500, distance1 of 1200 differs by 700, so it is taken
        // and the minimum becomes 1200.
        if (distance1 < minDistance || reverse && Math.Abs(distance1 - minDistance) < 1000.0)
        {
          minDistance = distance1;
          index = i;
          reverse = false;
          insertAfter = true;
        }
        Point2D p4 = other.P1;
        double distance2 = p2.Distance(p4);
        if (distance2 < minDistance || reverse && Math.Abs(distance2 - minDistance) < 1000.0)
        {
          minDistance = distance2;
          index = i;
          reverse = false;
          insertAfter = false;
        }
        double distance3 = p1.Distance(p4);
        if (distance3 < minDistance)
        {
          minDistance = distance3;
          index = i;
          reverse = true;
          insertAfter = false;
        }
        double distance4 = p2.Distance(p3);
        if (distance4 < minDistance)
        {
          minDistance = distance4;
          index = i;
          reverse = true;
          insertAfter = true;
        }
      }
    }

    private void MovePath(
      Level level,
      WallKnot anchor,
      List<WallKnot> path,
      bool insertAfter,
      bool reversed)
    {
      int anchorIndex = level.Knots.IndexOf(anchor);
      WallKnot wallKnot = insertAfter ? path[0] : path[path.Count - 1];
      int pathKnotIndex = level.Knots.IndexOf(wallKnot);
      // When inserting before the first knot, the last list position counts as adjacent because
      // the lists wrap.
      bool adjacent = insertAfter ? pathKnotIndex == anchorIndex + 1 : (pathKnotIndex == anchorIndex - 1 || anchorIndex == 0 && pathKnotIndex == level.Knots.Count - 1);
      // Nothing moves when the path already sits beside the anchor and was not reversed.
      if (reversed || !adjacent)
      {
        Wall anchorWall = (Wall) anchor.Walls[0];
        int wallIndex = level.Walls.IndexOf((Wall) path[0].Walls[0]);
        // An open path of n knots has n - 1 walls, and overflow is how many of them wrap past the
        // list end. Example: 10 walls, wallIndex 8, 5 knots: overflow is 2, so 2 walls are removed
        // at 8 and 2 at 0.
        int overflow = wallIndex + path.Count - 1 - level.Walls.Count;
        int removeCount = overflow > 0 ? path.Count - 1 - overflow : path.Count - 1;
        level.Walls.RemoveRange(wallIndex, removeCount);
        if (overflow > 0)
          level.Walls.RemoveRange(0, overflow);
        List<Wall> chain = this.CollectChain((Wall) path[0].Walls[0]);
        // Inserting before the wall at index 0 places the chain at the end of the list instead.
        int insertIndex = level.Walls.IndexOf(anchorWall);
        if (insertAfter)
          ++insertIndex;
        else if (insertIndex == 0)
          insertIndex = level.Walls.Count;
        level.Walls.InsertRange(insertIndex, (IEnumerable<Wall>) chain);
        foreach (WallKnot knot in path)
        {
          int knotIndex = level.Knots.IndexOf(knot);
          level.Knots.RemoveRange(knotIndex, 1);
        }
        int index = level.Knots.IndexOf(anchor);
        if (insertAfter)
          ++index;
        else if (index == 0)
          index = level.Knots.Count;
        level.Knots.InsertRange(index, (IEnumerable<WallKnot>) path);
        // Room faces are updated only when the anchor wall's back face belongs to a room.
        if (anchorWall.BackFace.Room == null)
          return;
        int faceIndex = anchorWall.BackFace.Room.WallFaces.IndexOf(anchorWall.BackFace);
        // InsertRoomFaces places its first face at index + 1, so the decrement puts it at the
        // anchor face's own position.
        if (!insertAfter)
          --faceIndex;
        this.InsertRoomFaces(faceIndex, (IEnumerable<Wall>) chain, anchorWall.BackFace.Room);
      }
    }

    /// <summary>
    /// Follows each wall's end knot to the other wall while that knot joins exactly two walls.
    /// </summary>
    private List<Wall> CollectChain(Wall wall)
    {
      List<Wall> wallList = new List<Wall>();
      for (; wall != null; wall = wall.EndKnot.Walls.Count == 2 ? (wall.EndKnot.Walls[0] == wall ? wall.EndKnot.Walls[1] : wall.EndKnot.Walls[0]) : (Wall) null)
        wallList.Add(wall);
      return wallList;
    }

    /// <summary>
    /// Removes each wall's back and front faces from the room if present, then inserts the back
    /// face at index + 1, index + 2 and so on, in chain order.
    /// </summary>
    private void InsertRoomFaces(int index, IEnumerable<Wall> walls, Room room)
    {
      int offset = 0;
      foreach (Wall wall in walls)
      {
        ++offset;
        if (room.WallFaces.Contains(wall.BackFace))
          room.WallFaces.Remove(wall.BackFace);
        if (room.WallFaces.Contains(wall.FrontFace))
          room.WallFaces.Remove(wall.FrontFace);
        room.WallFaces.Insert(index + offset, wall.BackFace);
      }
    }

    private void ReversePath(List<WallKnot> path)
    {
      WallKnotCollection wallKnotCollection = new WallKnotCollection();
      List<Tuple<Wall, Point2D, double>> arcs = new List<Tuple<Wall, Point2D, double>>();
      Wall current = path[0].Walls[0];
      Wall next;
      do
      {
        arcs.Add(new Tuple<Wall, Point2D, double>(current, current.GetArcCenterPoint(), -current.Radius));
        wallKnotCollection.Insert(0, current.StartKnot);
        wallKnotCollection.Insert(0, current.EndKnot);
        // The next wall is found before the knots are cleared, because clearing would lose the
        // link.
        next = current.EndKnot.Walls.Count == 1 ? (Wall) null : (current.EndKnot.Walls[0] == current ? current.EndKnot.Walls[1] : current.EndKnot.Walls[0]);
        current.StartKnot = (WallKnot) null;
        current.EndKnot = (WallKnot) null;
        current = next;
      }
      while (next != null);
      int knotIndex = wallKnotCollection.Count - 1;
      // IDs keep their range but reverse their order: a first ID of 5 with 3 walls gives 7, 6, 5.
      int lastId = arcs[0].Item1.ID + arcs.Count - 1;
      for (int i = 0; i < arcs.Count; ++i)
      {
        Wall wall = arcs[i].Item1;
        wall.EndKnot = wallKnotCollection[knotIndex];
        --knotIndex;
        wall.StartKnot = wallKnotCollection[knotIndex];
        --knotIndex;
        wall.Radius = arcs[i].Item3;
        wall.SetID_(lastId - i);
        if (!double.IsNaN(wall.Radius))
          wall.SetArcCenter(arcs[i].Item2, false);
        ChangeManager.Invalidate((object) wall, ChangeAspect.Structural);
      }
    }

    private bool HasOpenPaths(Level level)
    {
      // Knots attached to a single wall are open ends, and more than three means at least four of
      // them.
      return level.Knots.Count<WallKnot>((Func<WallKnot, bool>) (x => x.Walls.Count == 1)) > 3;
    }

    /// <summary>
    /// Groups the knots into chains. From each unvisited knot it walks backward, prepending, then
    /// forward from the same knot, appending, so each path follows wall direction.
    /// </summary>
    private List<List<WallKnot>> GetKnotPaths(Level level)
    {
      List<List<WallKnot>> paths = new List<List<WallKnot>>();
      List<WallKnot> remaining = level.Knots.ToList<WallKnot>();
      for (int index = 0; index < level.Knots.Count; ++index)
      {
        WallKnot knot = level.Knots[index];
        if (remaining.Contains(knot))
        {
          paths.Add(new List<WallKnot>() { knot });
          remaining.Remove(knot);
          Wall wall = knot.Walls[0];
          bool startsAtKnot = wall.StartKnot == knot;
          int wallCount = knot.Walls.Count;
          List<WallKnot> path = paths[paths.Count - 1];
          // Taking the start knot of the other wall at a two-wall knot moves against wall
          // direction, which is why those knots are prepended.
          while (wallCount == 2 && remaining.Count > 0)
          {
            wall = knot.Walls[0] == wall ? knot.Walls[1] : knot.Walls[0];
            knot = startsAtKnot ? wall.StartKnot : wall.EndKnot;
            if (startsAtKnot)
              path.Insert(0, knot);
            else
              path.Add(knot);
            remaining.Remove(knot);
            wallCount = knot.Walls.Count;
          }
          WallKnot firstKnot = level.Knots[index];
          Wall forwardWall = firstKnot.Walls[0];
          WallKnot forwardKnot = startsAtKnot ? forwardWall.EndKnot : forwardWall.StartKnot;
          int forwardCount = forwardKnot.Walls.Count;
          while (forwardCount == 2 && remaining.Count > 0)
          {
            if (startsAtKnot)
              path.Add(forwardKnot);
            else
              path.Insert(0, forwardKnot);
            remaining.Remove(forwardKnot);
            forwardWall = forwardKnot.Walls[0] == forwardWall ? forwardKnot.Walls[1] : forwardKnot.Walls[0];
            forwardKnot = startsAtKnot ? forwardWall.EndKnot : forwardWall.StartKnot;
            forwardCount = forwardKnot.Walls.Count;
          }
          // A forward knot with a single wall ends the open path; it is added here because the
          // loop above stops before adding it.
          if (forwardCount == 1)
          {
            if (startsAtKnot)
              path.Add(forwardKnot);
            else
              path.Insert(0, forwardKnot);
            remaining.Remove(forwardKnot);
          }
        }
      }
      return paths;
    }
  }
}
