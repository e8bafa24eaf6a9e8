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
        ParquetSchema       = 0x04
    }
}
