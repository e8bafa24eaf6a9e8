namespace ApertureCommands
{
    /// <summary>
    /// Where an important point of a tiling layout lies: on a mural, at a center, at a corner, or elsewhere.
    /// </summary>
    public enum ModeKind
    {
        Mural,
        Center,
        Corner,
        Other,
    }
}
