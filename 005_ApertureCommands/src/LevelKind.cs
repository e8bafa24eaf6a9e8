namespace ApertureCommands
{
    /// <summary>
    /// Which kind of object drives a surface style: a floor tile board, a material, a tiling schema or a wall tile board.
    /// </summary>
    public enum LevelKind
    {
        FloorBoardDriven,
        MaterialDriven,
        TilingSchemaDriven,
        TilingSchemaBoardDriven,
    }
}
