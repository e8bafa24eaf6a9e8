namespace ApertureCommands
{
    /// <summary>
    /// Four modes, in declared order.
    /// </summary>
    public enum ModeKind
    {
        Mode0,
        Mode1,
        Mode2,
        Mode3,
    }
}
