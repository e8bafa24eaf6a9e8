namespace ApertureCommands
{
    /// <summary>
    /// Four levels, in declared order.
    /// </summary>
    public enum LevelKind
    {
        Level0,
        Level1,
        Level2,
        Level3,
    }
}
