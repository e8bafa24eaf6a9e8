namespace ApertureCommands
{
    /// <summary>
    /// Which surfaces a grout is applied to: the walls, or the floors and ceilings.
    /// </summary>
    public enum ToggleKind
    {
        Walls,
        FloorAndCeilings,
    }
}
