namespace Priteza.Datamodel.Tiling.Boards
{
    /// <summary>
    /// Stored as an int, so existing values must keep their numbers.
    /// </summary>
    public enum WallBoardOrientation
    {
        Horizontal = 0,

        Vertical = 1,

        SymmetricEdges = 2
    }
}
