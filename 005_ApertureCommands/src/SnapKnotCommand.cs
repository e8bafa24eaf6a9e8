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

    private Point2D anchor;

    protected bool IsFixed => isFixed;

    /// <summary>
    /// True when any wall at the knot is an arc, marked by a non-NaN radius.
    /// </summary>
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

    /// <summary>
    /// Keeps the knot's prior point as the anchor; includeOpenings is stored as the fixed flag.
    /// </summary>
    public SnapKnotCommand(Point2D oldPoint, bool includeOpenings, bool noMoveAdjacentBounds = false)
        : base(string.Empty)
    {
        anchor = oldPoint;
        isFixed = includeOpenings;
        this.noMoveAdjacentBounds = noMoveAdjacentBounds;
    }
}
