using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.Architect;
using DataInfo = System.Collections.Generic.SortedList<double, object>;
using System.Linq.Expressions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// The data class of a tile packet
  /// </summary>
  [Serializable]
  public class TilePacketData : DeepCloneable, ISerializable
  {
    #region constructor

    /// <summary>
    /// Creates a new instance of <see cref="TilePacketData"/> assigning the values as given.
    /// </summary>
    /// <param name="tileId">The id of the tile</param>
    /// <param name="width">The tile width</param>
    /// <param name="height">The tile height </param>
    /// <param name="totalTileCount">The count of tiles</param>
    /// <param name="amountToOrder">The count of tiles to order</param>
    public TilePacketData(uint tileId, float width, float height, int totalTileCount, float amountToOrder)
    {
      TileId = tileId;
      TileWidth = width;
      TileHeight = height;
      TotalTileCount = totalTileCount;
      AmountToOrder = amountToOrder;
    }

    #endregion

    #region properties

    /// <summary>
    /// Returns the id of the tile
    /// </summary>
    public uint TileId { get; private set; }

    /// <summary>
    /// Returns the width of the tile
    /// </summary>
    public float TileWidth { get; private set; }

    /// <summary>
    /// Returns the height of the tile
    /// </summary>
    public float TileHeight { get; private set; }

    /// <summary>
    /// Returns the count of tiles
    /// </summary>
    public int TotalTileCount { get; set; } = 0;

    /// <summary>
    /// Returns the count of tiles to order
    /// </summary>
    public float AmountToOrder { get; set; } = 0;

    /// <summary>
    /// The number of reused tiles. 
    /// Different from 0 only if <see cref="CustomReuseCalculation"/> is true.
    /// </summary>
    public int ReusedTilesCount { get; set; } = 0;

    /// <summary>
    /// true if calculation has been made via <see cref="ReusedTilesCount"/>. 
    /// If <see cref="ReusedTilesCount"/> = 0 then this can also be 'true' 
    /// i.e. if the user has decided that no tiles should be reused in this working process.
    /// </summary>
    public bool CustomReuseCalculation { get; set; } = false;

    /// <summary>
    /// The tile image direction to which this tile belongs (if any)
    /// </summary>
    public Tile.TileImageDirectionTypes TileImageDirection { get; set; } = Tile.TileImageDirectionTypes.Undefined;



    /// <summary>
    /// The price unit in use for this tile.
    /// </summary>
    public PriceUnit PriceUnit { get; set; } = null;

    /// <summary>
    /// Returns the amount which will be added on the amount to order while exportimg to order packet.
    /// </summary>
    public float AddOn { get; set; } = 0;

    /// <summary>
    /// NaN means no value; older data without this entry loads as NaN.
    /// </summary>
    public double KernWidth { get; set; } = double.NaN;
    #endregion

    public override string ToString()
    {
      return "TilePacketData. ReusedTilesCount = " + ReusedTilesCount;
    }

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("TileId", TileId);
      info.AddValue("TileWidth", TileWidth);
      info.AddValue("TileHeight", TileHeight);
      info.AddValue("TotalTileCount", TotalTileCount);
      info.AddValue("AmountToOrder", AmountToOrder);
      info.AddValue("ReusedTilesCount", ReusedTilesCount);
      info.AddValue("PriceUnit", PriceUnit);
      info.AddValue("AddOn", AddOn);
      info.AddValue("CustomReuseCalculation", CustomReuseCalculation);
      info.AddValue("TileImageDirection", TileImageDirection);
      info.AddValue("KernWidth", KernWidth);
    }

    protected TilePacketData(SerializationInfo info, StreamingContext context)
    {
      TileId = info.GetUInt32("TileId");
      TileWidth = info.GetSingle("TileWidth");
      TileHeight = info.GetSingle("TileHeight");
      TotalTileCount = info.GetInt32("TotalTileCount");
      AmountToOrder = info.GetSingle("AmountToOrder");
      ReusedTilesCount = info.GetInt32("ReusedTilesCount");
      PriceUnit = (PriceUnit)info.GetValue("PriceUnit", typeof(PriceUnit));
      AddOn = info.GetSingle("AddOn");
      SerializationInfoEx sie = new SerializationInfoEx(info);
      // Older data without the flag derives it: any reused tile count above zero means a custom
      // reuse calculation was made.
      if (sie.ContainsEntry("CustomReuseCalculation"))
      {
        CustomReuseCalculation = info.GetBoolean("CustomReuseCalculation");
      }
      else
      {
        CustomReuseCalculation = (ReusedTilesCount > 0);
      }
      // Optional entries with defaults keep older files loadable.
      TileImageDirection = sie.GetValue("TileImageDirection", Tile.TileImageDirectionTypes.Undefined);
      KernWidth = sie.GetValue("KernWidth", double.NaN);
    }

    #endregion

    #region DeepClone methods
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new TilePacketData(this, mapDict);
    }

    protected TilePacketData(TilePacketData s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
    {
      TileId = s.TileId;
      TileWidth = s.TileWidth;
      TileHeight = s.TileHeight;
      TotalTileCount = s.TotalTileCount;
      AmountToOrder = s.AmountToOrder;
      ReusedTilesCount = s.ReusedTilesCount;
      AddOn = s.AddOn;
      // PriceUnit may be null and is then kept null; the image direction and kern width are
      // not copied and keep their defaults.
      PriceUnit = (PriceUnit)s.PriceUnit?.DeepClone(mapDict);
    }
    #endregion
  }

}
