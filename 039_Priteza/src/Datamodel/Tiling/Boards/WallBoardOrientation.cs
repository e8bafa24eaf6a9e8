/*
 * Wall board orientations. Horizontal 0 is the default, and HorizontalTile and Wall alias it.
 */
namespace Priteza.Datamodel.Tiling.Boards
{
    public enum WallBoardOrientation
    {
        Horizontal = 0,

        Vertical = 1,

        SymmetricEdges = 2,
        Bottom = 3,
        Flooring = 4,
        HorizontalTile = Horizontal,
        Left = 6,
        Right = 7,
        Tiling = 8,
        Wall = Horizontal,
    }
}
