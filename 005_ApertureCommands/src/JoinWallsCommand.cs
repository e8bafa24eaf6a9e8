/*
 * Merges two straight walls meeting at a knot into one wall spanning both outer ends, either at
 * one given knot or at every knot on the level. A knot qualifies only with exactly two walls, both
 * with NaN Radius, and only when AbsoluteCross returns false for their lines. The kept wall is
 * re-pointed to the removed wall's far knot. DeleteWallAndKnot drops the second wall and the
 * shared knot and deletes any room left with no wall faces.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands;

public class JoinWallsCommand : LevelEditCommand
{
    /// <summary>
    /// When this is set, BuildCommand merges only at this knot; the name-only constructor leaves it
    /// null, so every knot is tried.
    /// </summary>
    private readonly WallKnot knot;

    public JoinWallsCommand(string name) : base(name)
    {
    }

    /// <summary>
    /// Joins only the two walls meeting at the given knot.
    /// </summary>
    public JoinWallsCommand(string name, WallKnot knot) : base(name)
    {
        this.knot = knot;
    }

    public override Command BuildCommand(Level levell)
    {
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        if (knot != null)
        {
            undoCumulativeCommand.Add(MergeKnotWalls(levell, knot));
            return undoCumulativeCommand;
        }
        // The loop runs downward because DeleteWallAndKnot removes merged knots from Knots, which
        // would otherwise shift the indices still to visit.
        for (int num = levell.Knots.Count - 1; num >= 0; num--)
        {
            WallKnot type = levell.Knots[num];
            undoCumulativeCommand.Add(MergeKnotWalls(levell, type));
        }
        return undoCumulativeCommand;
    }

    protected Command MergeKnotWalls(Level cur, WallKnot knot)
    {
        if (knot.Walls.Count != 2)
        {
            return Command.DoNothing;
        }
        Wall wall = knot.Walls[0];
        Wall wall2 = knot.Walls[1];
        if (!double.IsNaN(wall.Radius) || !double.IsNaN(wall2.Radius))
        {
            return Command.DoNothing;
        }
        Point2D crossPoint = default;
        if (wall.Line.AbsoluteCross(wall2.Line, out crossPoint))
        {
            return Command.DoNothing;
        }
        return MergeWallPair(cur, knot, wall, wall2);
    }

    protected Command MergeWallPair(Level cur, WallKnot knot, Wall wall1, Wall wall2)
    {
        // Finds the far end of each wall from the shared knot. Example: wall1 A–K and wall2 K–B
        // leave wall1 running A–B once its end at K is replaced by B.
        WallKnot wallKnot = wall1.StartKnot;
        if (knot == wall1.StartKnot)
        {
            wallKnot = wall1.EndKnot;
        }
        WallKnot wallKnot2 = wall2.StartKnot;
        if (knot == wall2.StartKnot)
        {
            wallKnot2 = wall2.EndKnot;
        }
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        undoCumulativeCommand.Add(new JoinWallCommand(null, cur, wall1, wall2));
        undoCumulativeCommand.Add(DeleteWallAndKnot(cur, wall2, knot));
        if (wall1.StartKnot == wallKnot)
        {
            wall1.EndKnot = wallKnot2;
        }
        else
        {
            wall1.StartKnot = wallKnot2;
        }
        cur.CurrentWall = wall1;
        wall1.SecondKnot.Update();
        wall1.EndKnot.Update();
        return undoCumulativeCommand;
    }

    public Command DeleteWallAndKnot(Level cur, Wall wall, WallKnot knot)
    {
        // Both rooms are read before the wall is detached, so the emptiness checks below can still
        // reach them.
        Room room = ((ConstructionFace)wall.FrontFace).Room;
        Room backRoom = ((ConstructionFace)wall.BackFace).Room;
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(null);
        undoCumulativeCommand.Insert(new RestoreWallCommand(null, cur, wall));
        // Only the reference to the given knot is kept. In MergeWallPair the cleared far knot is
        // the one the kept wall takes over.
        if (wall.StartKnot != knot)
        {
            wall.StartKnot = null;
        }
        if (wall.EndKnot != knot)
        {
            wall.EndKnot = null;
        }
        cur.Walls.Remove(wall);
        ChangeManager.Invalidate(wall, ChangeAspect.Remove);
        cur.Knots.Remove(knot);
        if (room != null && ((List<ConstructionFace>)(object)room.WallFaces).Count == 0)
        {
            undoCumulativeCommand.Insert(DeleteRoom(cur, room));
        }
        // The back room is checked only when it differs from the front room, so one room is never
        // deleted twice.
        if (backRoom != null && backRoom != room && ((List<ConstructionFace>)(object)backRoom.WallFaces).Count == 0)
        {
            undoCumulativeCommand.Insert(DeleteRoom(cur, backRoom));
        }
        if (cur == Get.CurLevel)
        {
            ChangeManager.Invalidate(wall, ChangeAspect.Bevel);
            foreach (Wall wall3 in (List<Wall>)cur.Walls)
            {
                ChangeManager.Invalidate(wall3, ChangeAspect.Bevel);
            }
        }
        return undoCumulativeCommand;
    }
}
