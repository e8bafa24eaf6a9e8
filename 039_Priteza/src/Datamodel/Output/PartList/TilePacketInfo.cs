namespace Priteza.Datamodel.Output.PartList
{
  using Tiles;

  /// <summary>
  /// Small class to store information about package.
  /// </summary>
  public class TilePacketInfo
  {
    /// <summary>
    /// A row for the part list pricing of one tile type.
    /// </summary>
    public TilePacketInfo(Tile tile, int totalTileCount, string priceUnitName, float amount, string tileOrderNumber)
    {
      this.Tile = tile;
      this.TotalTileCount = totalTileCount;
      this.PriceUnitName = priceUnitName;
      this.Amount = amount;
      this.TileOrderNumber = tileOrderNumber;
    }

    /// <summary>
    /// Selected tile for pricing
    /// </summary>
    public Tile Tile { get; set; }

    /// <summary>
    /// Order number of the tile
    /// </summary>
    public string TileOrderNumber { get; set; }
    
    /// <summary>
    /// Count for whole tiles
    /// </summary>
    public int TotalTileCount { get; set; }

    /// <summary>
    /// Price unit name as string
    /// </summary>
    public string PriceUnitName { get; set; }

    /// <summary>
    /// Total amount of required tiles of current type
    /// </summary>
    public float Amount { get; set; }
  }
}
