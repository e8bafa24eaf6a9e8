namespace Priteza.Framework
{
    /// <summary>
    /// How the wall board editor draws the board; BoardManager keeps it and tells listeners when
    /// it changes.
    /// </summary>
    public enum DrawBoardMode
    {
    }
}
