namespace Priteza.Framework.DB.Tile
{
    /// <summary>
    /// One row of the TilesetToTileRef table: a tile of a tile set with its priority in the set.
    /// Used to copy the set contents of a brand from one tile database into another.
    /// </summary>
    public class TileSetToTiteRef
    {
        public TileSetToTiteRef(uint tileSetID, uint tileID, uint tilePriority)
        {
            TileSetID = tileSetID;
            TileID = tileID;
            TilePriority = tilePriority;
        }

        public uint TileSetID { get; private set; }

        public uint TileID { get; private set; }

        public uint TilePriority { get; private set; }
    }
}
