/*
 * Moves wall knots onto a fixed anchor point and builds its undo from further instances of itself.
 * The public constructor targets the level's selected knots. The private constructor binds one
 * knot to its previous point, so running that instance puts just that knot back.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands;

public class SnapKnotCommand : LevelEditCommand
{
    private readonly bool isFixed;

    private bool noMoveAdjacentBounds;

    /// <summary>
    /// This is the target point given to every knot the command moves.
    /// </summary>
    private Point2D anchor;

    protected bool IsFixed => isFixed;

    private bool HasArcWall(WallKnot knot)
    {
        foreach (Wall wall in (System.Collections.Generic.List<Wall>)knot.Walls)
        {
            if (!double.IsNaN(wall.Radius))
            {
                return true;
            }
        }
        return false;
    }

    protected Point2D Anchor => anchor;

    public SnapKnotCommand(Point2D oldPoint, bool includeOpenings, bool noMoveAdjacentBounds = false)
        : base(string.Empty)
    {
        anchor = oldPoint;
        isFixed = includeOpenings;
        this.noMoveAdjacentBounds = noMoveAdjacentBounds;
    }

    private SnapKnotCommand(WallKnot knot, Point2D point)
        : this(point, false)
    {
        this.knot = knot;
    }

    /// <summary>
    /// This is null for the public constructor and set only by the private one used for undo.
    /// </summary>
    private readonly WallKnot knot;

    /// <summary>
    /// Moves the selected knots (or the knot the command was made for) onto the anchor point; the
    /// undo moves each back to where it was.
    /// </summary>
    public override Command BuildCommand(Level level)
    {
        // The selected knots are copied into a list before any point changes.
        System.Collections.Generic.List<WallKnot> knots = knot != null
            ? new System.Collections.Generic.List<WallKnot> { knot }
            : new System.Collections.Generic.List<WallKnot>(level.Knots.Selected);
        UndoCumulativeCommand undo = new UndoCumulativeCommand(this);
        foreach (WallKnot wallKnot in knots)
        {
            Point2D oldPoint = wallKnot.Point;
            wallKnot.Point = anchor;
            if (level == Get.CurLevel)
            {
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(wallKnot, Priteza.Framework.ModuleCommunications.ChangeAspect.Connexion);
            }
            undo.Insert(new SnapKnotCommand(wallKnot, oldPoint));
        }
        // DoNothing is returned when no knot was moved, for example when the selection is empty.
        return undo.Commands.Count == 0 ? DoNothing : undo;
    }
}
