namespace ApertureCommands
{
    /// <summary>
    /// What a tiled region snapper snaps: the tile grid or a sanitary object.
    /// </summary>
    public enum StateKind
    {
        Tile,
        Sanitary,
    }
}
