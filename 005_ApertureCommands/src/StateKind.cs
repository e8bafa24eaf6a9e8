namespace ApertureCommands
{
    /// <summary>
    /// Two states, inactive first.
    /// </summary>
    public enum StateKind
    {
        Inactive,
        Active,
    }
}
