/*
 * Holds the tile part list: VAT, price scale, a price refresh flag, hidden tile ids and the tile
 * packet rows. SetTilePacketsAddOn stamps a new add-on onto the rows and marks each changed row
 * with an AmountToOrder of -1. After deserialization, rows with a negative AmountToOrder are
 * removed, along with earlier rows that duplicate a later row's tile, size and count. Deep cloning
 * copies the scalars and clones each packet.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document.PartList;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Util;
using DataInfo = System.Collections.Generic.SortedList<double, object>;

namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// The class holds the data of a part list of tiles 
  /// </summary>
  [Serializable]
  public class TilePartListData : DeepCloneable, ISerializable
  {
    #region private members

    /// <summary>
    /// Percent value, for example 19.0 for 19%, and NaN until assigned.
    /// </summary>
    private float m_vat = float.NaN;
    private float m_priceScale = float.NaN;
    private readonly List<TilePacketData> m_tilePacketsData = new List<TilePacketData>(40);
    private bool m_forceUpdatePricesFromDatabase = false;
    /// <summary>
    /// Public field that is saved and loaded (empty when absent), but the deep clone constructor
    /// does not copy it.
    /// </summary>
    public List<uint>  HiddenTiles = new List<uint>();

    #endregion

    #region constructor

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    public TilePartListData()
    { }

    #endregion

    #region properties

    /// <summary>
    /// The VAT (valued added tax) of the tiles in the part list.
    /// 19.0 for 19%         
    /// </summary>
    public float VAT
    {
      get { return m_vat; }
      set { m_vat = value; }
    }

    /// <summary>
    /// The scale of the prices          
    /// </summary>
    public float PriceScale
    {
      get { return m_priceScale; }
      set { m_priceScale = value; }
    }

    /// <summary>
    /// If true the prices will be updated to actual. false otherwise
    /// </summary>
    public bool ForceUpdatePricesFromDatabase
    {
      get { return m_forceUpdatePricesFromDatabase; }
      set { m_forceUpdatePricesFromDatabase = value; }
    }

    /// <summary>
    /// Returns all tile packets of the part list
    /// </summary>
    public List<TilePacketData> TilePacketsData
    {
      get { return m_tilePacketsData; }
    }
    #endregion

    /// <summary>
    /// Only rows whose AddOn differs are touched. A changed row gets AmountToOrder -1, the same
    /// negative value that OnDeserializedMethod treats as an empty row to remove if it is still
    /// there when loading.
    /// </summary>
    public void SetTilePacketsAddOn(float value)
    {
      foreach (TilePacketData tpd in TilePacketsData)
      {
        if (tpd.AddOn != value)
        {
          tpd.AddOn = value;
          tpd.AmountToOrder = -1; // Make sure amount is recalculated
        }
      }
    }

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_vat", m_vat);
      info.AddValue("m_priceScale", m_priceScale);
      info.AddValue("m_tilePacketsData", m_tilePacketsData);
      info.AddValue("m_forceUpdatePricesFromDatabase", m_forceUpdatePricesFromDatabase);
      info.AddValue("HiddenTiles", HiddenTiles);
    }

    /// <summary>
    /// m_vat, m_priceScale and m_tilePacketsData must be present in the stream; the flag and
    /// HiddenTiles default to false and an empty list.
    /// </summary>
    protected TilePartListData(SerializationInfo info, StreamingContext context)
    {
      m_vat = info.GetSingle("m_vat");
      m_priceScale = info.GetSingle("m_priceScale");
      m_tilePacketsData = (List<TilePacketData>)info.GetValue("m_tilePacketsData", typeof(List<TilePacketData>));
      SerializationInfoEx sie = new SerializationInfoEx(info);
      m_forceUpdatePricesFromDatabase = sie.GetValue("m_forceUpdatePricesFromDatabase", false);
      HiddenTiles = sie.GetValue("HiddenTiles", new List<uint>());
    }

    /// <summary>
    /// Runs once the whole object graph is deserialized, so each packet's fields are readable. The
    /// loop stops at i &gt; 0, so the row at index 0 is never checked for a negative amount.
    /// </summary>
    [OnDeserialized()]
    private void OnDeserializedMethod(StreamingContext context)
    {
      #region remove empty rows
      if (m_tilePacketsData == null)
        return;

      // remove empty rows
      for (int i = m_tilePacketsData.Count - 1; i > 0; i--)
      {
        // Inner removals at indices below i shrink the list, so i is clamped back into range. For
        // example, with 3 rows where row 2 matches rows 1 and 0, the count drops to 1 and the next
        // i of 1 becomes 0.
        if (i >= m_tilePacketsData.Count)
          i = m_tilePacketsData.Count - 1;

        if (m_tilePacketsData[i].AmountToOrder < 0)
        {
          m_tilePacketsData.RemoveAt(i);
          continue;
        }
        TilePacketData currentpd = m_tilePacketsData[i];
        // remove double entries
        for (int c = i - 1; c >= 0; c--)      // compare every data row
        {
          TilePacketData pd = m_tilePacketsData[c];

          // Rows count as duplicates when TileId is equal, width and height are within 0.001, and
          // TotalTileCount is equal; AmountToOrder and the other fields are ignored. The earlier
          // row is removed and the later row kept. For example, two id-7 30x60 rows of 10 tiles
          // leave only the second.
          if (currentpd.TileId == pd.TileId // if everything is the same except for amount -> remove
            && Math.Abs(currentpd.TileWidth - pd.TileWidth) <= 0.001
            && Math.Abs(currentpd.TileHeight - pd.TileHeight) <= 0.001
            && Math.Abs(currentpd.TotalTileCount - pd.TotalTileCount) <= 0.001)
          {
            m_tilePacketsData.RemoveAt(c);
          }
        }
      }
      #endregion
    }
    #endregion

    #region DeepClone methods
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new TilePartListData(this, mapDict);
    }

    /// <summary>
    /// HiddenTiles is not copied here, so the clone keeps its own freshly created empty list.
    /// </summary>
    protected TilePartListData(TilePartListData s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
    {
      m_priceScale = s.m_priceScale;
      m_vat = s.m_vat;
      m_tilePacketsData = new List<TilePacketData>(s.m_tilePacketsData.Count);
      foreach (TilePacketData tilePacket in s.m_tilePacketsData)
        m_tilePacketsData.Add((TilePacketData)tilePacket.DeepClone(mapDict));
      m_forceUpdatePricesFromDatabase = s.m_forceUpdatePricesFromDatabase;
    }
    #endregion
  }
}
