namespace Priteza.Framework.UI
{
    /// <summary>
    /// Starts at 1 and runs sequentially. The default 0 names no mode.
    /// </summary>
    public enum TilePlaceModes
    {
        TilingSchema        = 0x01, 
        WallTileBoard       = 0x02, 
        FloorTileBoard      = 0x03,
        ParquetSchema       = 0x04,
        // TilingSchema under the names other versions give it.
        TileForTexture = TilingSchema,
        // WallTileBoard under the names other versions give it.
        TileForWallboard = WallTileBoard,
        // Modes of their own that other versions use, numbered on.
        AUTOMATIC = 0x05,
        MANUAL = 0x06,
        Oneshot = 0x07,
        Arranging = 0x08,
        Autopattern = 0x09,
        Follow = 0x0A,
    }
}
