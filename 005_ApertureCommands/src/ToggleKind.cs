namespace ApertureCommands
{
    /// <summary>
    /// Off and on values, off first.
    /// </summary>
    public enum ToggleKind
    {
        Off,
        On,
    }
}
