/*
 * Moves walls or wall knots on a level by an offset and records an undo step for each move. A
 * selected wall moves by sliding each of its knots along the neighbouring wall, or along its own
 * normal at a free end. When openings are included, the room elements, cosmetic regions and
 * aperture-connected objects on the affected walls are collected before the move and shifted or
 * restored afterwards. Every single knot move goes through MoveKnot, which refuses a target too
 * close to another knot and sets SnapConflict.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace ApertureCommands;

public class MoveKnotCommand : LevelEditCommand
{
    private bool noMoveAdjacentBounds;

    /// <summary>
    /// This value is read back through IsForward; when it is true, MoveWall also carries along what
    /// stands on the walls.
    /// </summary>
    private readonly bool includeOpenings;

    private readonly Vector2D offset;

    protected bool IsForward => includeOpenings;

    protected Vector2D Offset => offset;

    public MoveKnotCommand(Vector2D move, bool includeOpenings, bool noMoveAdjacentBounds = false)
        : base(string.Empty)
    {
        offset = move;
        this.includeOpenings = includeOpenings;
        this.noMoveAdjacentBounds = noMoveAdjacentBounds;
    }

    /// <summary>
    /// Moves the selected walls by the offset, each knot along its neighbouring wall, with what
    /// stands on them when openings are included; with no wall selected, the selected knots move
    /// by the offset. The undo moves everything back.
    /// </summary>
    public override Command BuildCommand(Level level)
    {
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        // The selection is copied into a fixed list before anything moves.
        List<Wall> walls = new List<Wall>(level.Walls.Selected);
        if (walls.Count > 0)
        {
            foreach (Wall wall in walls)
            {
                undoCumulativeCommand.Insert(MoveWall(level, wall, Offset, IsForward));
            }
        }
        else
        {
            foreach (WallKnot knot in new List<WallKnot>(level.Knots.Selected))
            {
                undoCumulativeCommand.Insert(MoveKnot(level, knot, Offset));
            }
        }
        return undoCumulativeCommand.Commands.Count == 0 ? Command.DoNothing : undoCumulativeCommand;
    }

    protected Command MoveKnot(Level cur, WallKnot knot, Vector2D move)
    {
        // The target is checked against every other knot first, and a distance below 0.1 or a NaN
        // distance aborts the move. Example: moving (0,0) by (1,0) next to a knot at (1,0.05)
        // gives a distance of 0.05, so nothing moves.
        Point2D oldPoint = knot.Point;
        Point2D newPoint = oldPoint + move;
        foreach (WallKnot otherKnot in cur.Knots)
        {
            if (knot != otherKnot)
            {
                double distance = newPoint.Distance(otherKnot.Point);
                if (double.IsNaN(distance) || distance < 0.1)
                {
                    SnapConflict = true;
                    return Command.DoNothing;
                }
            }
        }
        knot.Point += move;

        foreach (object element in CollectElementsAt(cur, knot.Point))
        {
            if (element != knot)
            {
                ToolManager.BackObjects.Add(element);
            }
        }
        if (cur == Get.CurLevel)
        {
            ChangeManager.Invalidate(knot, ChangeAspect.Connexion);
        }
        // The returned command holds the old point, so undo can put the knot back.
        return new MoveWallKnotCommand(null, knot, oldPoint);
    }

    private Command MoveWall(Level cur, Wall wall, Vector2D move, bool isTranslate)
    {
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        Vector2D normal = wall.Normal;
        ICollection knots = wall.Knots;
        ArrayList knotMoves = new ArrayList();
        List<Wall> movedWalls = new List<Wall>();
        List<Tuple<Region, Rectangle2D, double>> cosmeticRegions = new List<Tuple<Region, Rectangle2D, double>>();
        List<Tuple<Vector2D, List<(RoomElement, Point3D, double, double, double)>>> elementShifts = new List<Tuple<Vector2D, List<(RoomElement, Point3D, double, double, double)>>>();
        Dictionary<Wall, List<(RoomElement, Point3D, double, double, double)>> wallElements = new Dictionary<Wall, List<(RoomElement, Point3D, double, double, double)>>();
        List<Tuple<RoomElement, HalfAperture, Point3D>> alreadyStoredObjs = new List<Tuple<RoomElement, HalfAperture, Point3D>>();
        foreach (object item in (IEnumerable)knots)
        {
            WallKnot wallKnot = item as WallKnot;
            Wall otherWall = null;
            foreach (Wall knotWall in (List<Wall>)wallKnot.Walls)
            {
                if (knotWall != wall)
                {
                    otherWall = knotWall;
                    break;
                }
            }
            // A knot with no other wall slides along the moved wall's normal.
            Vector2D slideDirection = normal;
            if (otherWall != null)
            {
                slideDirection = otherWall.Direction;
            }
            // Projects the offset onto the slide direction as the dot product times the direction.
            // Example: offset (2,3) with direction (1,0) gives (2,0), so the knot stays on the
            // neighbouring wall's line.
            Vector2D knotMove = move * slideDirection * slideDirection;
            knotMoves.Add(knotMove);
            if (isTranslate)
            {
                // The map is cleared per knot, so the shifts recorded here cover only walls first
                // met at this knot. movedWalls keeps a wall shared by both knots from being
                // collected twice.
                wallElements.Clear();
                foreach (Wall knotWall in (List<Wall>)wallKnot.Walls)
                {
                    if (!movedWalls.Contains(knotWall))
                    {
                        wallElements.Add(knotWall, new List<(RoomElement, Point3D, double, double, double)>());
                        CollectMovedElements(Get.CurRoom, knotWall, knotMove, wallElements[knotWall]);
                        movedWalls.Add(knotWall);
                        cosmeticRegions.AddRange(CollectCosmeticRegions(new List<Wall> { knotWall }, Get.CurRoom));
                        alreadyStoredObjs.AddRange(ConnectorUtil.GetApertureConnectedObjects(Get.CurRoom, knotWall));
                    }
                }
            }
            Point2D oldPoint = wallKnot.Point;
            undoCumulativeCommand.Insert(MoveKnot(cur, wallKnot, knotMove));
            if (!isTranslate)
            {
                continue;
            }
            foreach (var entry in wallElements)
            {
                // The shift uses the knot's actual displacement rather than knotMove, so a move
                // that MoveKnot refused shifts the elements by zero.
                elementShifts.Add(new Tuple<Vector2D, List<(RoomElement, Point3D, double, double, double)>>(new Vector2D(oldPoint, wallKnot.Point), entry.Value));
            }
            ShiftConnectedApertures((List<Wall>)wallKnot.Walls, undoCumulativeCommand);
        }
        // Elements, region sizes and aperture locations are adjusted only after every knot of the
        // wall has moved.
        if (isTranslate)
        {
            foreach (Tuple<Vector2D, List<(RoomElement, Point3D, double, double, double)>> shift in elementShifts)
            {
                ShiftRoomElements(shift.Item2, undoCumulativeCommand, shift.Item1);
            }
            RevertRegionSizes(cosmeticRegions, undoCumulativeCommand);
            RevertApertureLocations(alreadyStoredObjs, undoCumulativeCommand);
        }
        return undoCumulativeCommand;
    }
}
