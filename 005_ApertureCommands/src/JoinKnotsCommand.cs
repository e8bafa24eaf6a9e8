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

    /// <summary>
    /// Closes an open wall chain by linking free end knots; needs at least two knots with a single
    /// wall each.
    /// </summary>
    public override Command BuildCommand(Level levell)
    {
        if (levell == null)
        {
            return Command.DoNothing;
        }
        if (levell.Knots.Count == 0)
        {
            return Command.DoNothing;
        }
        int num = 0;
        foreach (WallKnot knot in levell.Knots)
        {
            if (knot.Walls.Count == 1)
            {
                num++;
            }
        }
        WallKnot wallKnot = levell.Knots[levell.Knots.Count - 1];
        if (num < 2)
        {
            return Command.DoNothing;
        }
        // Ortho mode is switched off so the closing walls can run at any angle, and restored
        // afterwards.
        bool flag = OrthoMode;
        OrthoMode = false;
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        int num2 = levell.Knots.Count;
        foreach (WallKnot knot2 in levell.Knots)
        {
            // A knot between two walls with the same direction (dot product 1) is not a real
            // corner and is not counted.
            if (knot2.Walls.Count == 2 && Math.Abs((knot2.Walls[0].Direction * knot2.Walls[1].Direction) - 1.0) < 1E-06)
            {
                num2--;
            }
        }
        // Fewer than four corners means extra dimension walls are added first, e.g. two corners
        // give two additions.
        for (int num3 = 4 - num2; num3 > 0; num3--)
        {
            undoCumulativeCommand.Insert(new AddWallDimensionsCommand("").BuildCommand(levell));
        }
        wallKnot = null;
        WallKnot other = null;
        for (int i = 0; i < levell.Knots.Count; i++)
        {
            if (levell.Knots[i].Walls.Count <= 1)
            {
                if (other == null)
                {
                    other = levell.Knots[i];
                }
                else
                {
                    wallKnot = levell.Knots[i];
                }
                // When the first free knot starts its wall, the partner is searched from the end
                // of the list so the chain's two ends pair up.
                if (i == 0 && other == other.Walls[0].StartKnot)
                {
                    for (int num4 = levell.Knots.Count - 1; num4 > 0; num4--)
                    {
                        wallKnot = ((levell.Knots[num4].Walls.Count <= 1) ? levell.Knots[num4] : null);
                        if (wallKnot != null)
                        {
                            break;
                        }
                    }
                }
                if (wallKnot != null)
                {
                    // Ensures the knot kept in "other" is the end of its wall before linking.
                    if (other != other.Walls[0].EndKnot)
                    {
                        WallKnot swap = wallKnot;
                        wallKnot = other;
                        other = swap;
                    }
                    if (other.Walls.Count > 1)
                    {
                        other = wallKnot;
                        foreach (WallKnot knot3 in levell.Knots)
                        {
                            if (knot3 != other && knot3.Walls.Count == 1)
                            {
                                wallKnot = knot3;
                                break;
                            }
                        }
                    }
                    if (other.Walls.Count <= 1 || wallKnot.Walls.Count <= 1)
                    {
                        WallKnot wallKnot2 = ((wallKnot.Walls[0].StartKnot == wallKnot) ? wallKnot.Walls[0].EndKnot : wallKnot.Walls[0].StartKnot);
                        ChangeManager.PerformUpdate();
                        if (other.Walls[0].StartKnot.Walls.Count > 1)
                        {
                            undoCumulativeCommand.Insert(new WallCreateCommand("", other.Point, wallKnot.Point).BuildCommand(levell));
                            undoCumulativeCommand.Insert(new SelectionCommand("", wallKnot.Point, false).BuildCommand(levell));
                        }
                        else if (Math.Abs(Point2D.PointsOnOneLineCheck(other.Point, wallKnot.Point, wallKnot2.Point)) < 1E-09)
                        {
                            undoCumulativeCommand.Insert(new SnapKnotCommand(other.Point, false, false).BuildCommand(levell));
                            undoCumulativeCommand.Insert(new SelectionCommand("", other.Point, false).BuildCommand(levell));
                        }
                        else
                        {
                            undoCumulativeCommand.Insert(new WallCreateCommand("", other.Point, wallKnot.Point).BuildCommand(levell));
                            undoCumulativeCommand.Insert(new SelectionCommand("", wallKnot.Point, false).BuildCommand(levell));
                        }
                        undoCumulativeCommand.Insert(new ConnectKnotsCommand("Connect wallKnot").BuildCommand(levell));
                    }
                    // Reset so the next pair of free knots is collected from scratch.
                    other = null;
                    wallKnot = null;
                }
            }
        }
        OrthoMode = flag;
        undoCumulativeCommand.Insert(new NextWallCommand("").BuildCommand(levell));

        ChangeManager.PerformUpdate();
        if (levell == Get.CurLevel)
        {
            ChangeManager.Invalidate(Get.Document, ChangeAspect.RoomSetOfPoints);
        }
        return undoCumulativeCommand;
    }
}
