/*
 * Closes an open wall outline by pairing free wall ends and either drawing a wall between them or
 * snapping one onto the other, then merging the knots that now coincide. It counts free ends first
 * and stops when fewer than two exist. For each pair it builds the child commands for the chosen
 * case and then runs ConnectKnotsCommand on the selection. Ortho mode stays off for the whole pass
 * and is restored before NextWallCommand and the final update.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands;

public class JoinKnotsCommand : LevelEditCommand
{
    public JoinKnotsCommand(string name) : base(name)
    {
    }

    public override Command BuildCommand(Level level)
    {
        if (level == null)
        {
            return Command.DoNothing;
        }
        if (level.Knots.Count == 0)
        {
            return Command.DoNothing;
        }
        // A free end is a knot with exactly one wall, and fewer than two free ends leaves nothing
        // to pair.
        int freeEndCount = 0;
        foreach (WallKnot knot in level.Knots)
        {
            if (knot.Walls.Count == 1)
            {
                freeEndCount++;
            }
        }
        WallKnot wallKnot = level.Knots[level.Knots.Count - 1];
        if (freeEndCount < 2)
        {
            return Command.DoNothing;
        }
        bool savedOrthoMode = OrthoMode;
        OrthoMode = false;
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        // A knot between two walls whose direction dot product is within 1E-06 of 1 is a straight
        // pass-through, not a corner. Example: three knots, none straight, give cornerCount 3, so
        // one AddWallDimensionsCommand runs below, while four or more corners add none.
        int cornerCount = level.Knots.Count;
        foreach (WallKnot knot in level.Knots)
        {
            if (knot.Walls.Count == 2 && Math.Abs((knot.Walls[0].Direction * knot.Walls[1].Direction) - 1.0) < 1E-06)
            {
                cornerCount--;
            }
        }
        for (int missingCorners = 4 - cornerCount; missingCorners > 0; missingCorners--)
        {
            undoCumulativeCommand.Insert(new AddWallDimensionsCommand("").BuildCommand(level));
        }
        wallKnot = null;
        WallKnot other = null;
        // Count is read on every pass, so any knots that the child commands built inside the loop
        // add are visited too.
        for (int i = 0; i < level.Knots.Count; i++)
        {
            if (level.Knots[i].Walls.Count <= 1)
            {
                if (other == null)
                {
                    other = level.Knots[i];
                }
                else
                {
                    wallKnot = level.Knots[i];
                }
                // When the first free knot is at index 0 and starts its wall, its partner is
                // searched for from the end of the list down to index 1 instead.
                if (i == 0 && other == other.Walls[0].StartKnot)
                {
                    for (int j = level.Knots.Count - 1; j > 0; j--)
                    {
                        wallKnot = ((level.Knots[j].Walls.Count <= 1) ? level.Knots[j] : null);
                        if (wallKnot != null)
                        {
                            break;
                        }
                    }
                }
                if (wallKnot != null)
                {
                    // If other is not its wall's end knot, the pair is swapped. If other then has
                    // more than one wall, it takes wallKnot's place, and wallKnot becomes the
                    // first other knot with exactly one wall.
                    if (other != other.Walls[0].EndKnot)
                    {
                        WallKnot swap = wallKnot;
                        wallKnot = other;
                        other = swap;
                    }
                    if (other.Walls.Count > 1)
                    {
                        other = wallKnot;
                        foreach (WallKnot knot in level.Knots)
                        {
                            if (knot != other && knot.Walls.Count == 1)
                            {
                                wallKnot = knot;
                                break;
                            }
                        }
                    }
                    if (other.Walls.Count <= 1 || wallKnot.Walls.Count <= 1)
                    {
                        WallKnot farKnot = ((wallKnot.Walls[0].StartKnot == wallKnot) ? wallKnot.Walls[0].EndKnot : wallKnot.Walls[0].StartKnot);
                        // Pending changes are flushed before the pair is tested. If the knot
                        // starting other's wall joins several walls, or the three points are not
                        // collinear within 1E-09, a wall is created from other to wallKnot; if
                        // they are collinear, the selected knots are snapped onto other's point.
                        // The SelectionCommand at that point sets up the selection that
                        // ConnectKnotsCommand merges.
                        ChangeManager.PerformUpdate();
                        if (other.Walls[0].StartKnot.Walls.Count > 1)
                        {
                            undoCumulativeCommand.Insert(new WallCreateCommand("", other.Point, wallKnot.Point).BuildCommand(level));
                            undoCumulativeCommand.Insert(new SelectionCommand("", wallKnot.Point, false).BuildCommand(level));
                        }
                        else if (Math.Abs(Point2D.PointsOnOneLineCheck(other.Point, wallKnot.Point, farKnot.Point)) < 1E-09)
                        {
                            undoCumulativeCommand.Insert(new SnapKnotCommand(other.Point, false, false).BuildCommand(level));
                            undoCumulativeCommand.Insert(new SelectionCommand("", other.Point, false).BuildCommand(level));
                        }
                        else
                        {
                            undoCumulativeCommand.Insert(new WallCreateCommand("", other.Point, wallKnot.Point).BuildCommand(level));
                            undoCumulativeCommand.Insert(new SelectionCommand("", wallKnot.Point, false).BuildCommand(level));
                        }
                        undoCumulativeCommand.Insert(new ConnectKnotsCommand("Connect wallKnot").BuildCommand(level));
                    }
                    other = null;
                    wallKnot = null;
                }
            }
        }
        OrthoMode = savedOrthoMode;
        undoCumulativeCommand.Insert(new NextWallCommand("").BuildCommand(level));

        ChangeManager.PerformUpdate();
        if (level == Get.CurLevel)
        {
            ChangeManager.Invalidate(Get.Document, ChangeAspect.RoomSetOfPoints);
        }
        return undoCumulativeCommand;
    }
}
