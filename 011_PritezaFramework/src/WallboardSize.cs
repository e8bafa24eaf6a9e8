namespace Priteza.Framework
{
    /// <summary>
    /// Which size the wall board editor works with; BoardManager keeps it and tells listeners when
    /// it changes.
    /// </summary>
    public enum WallboardSize
    {
    }
}
