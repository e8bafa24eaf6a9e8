/*
 * Holds the sanitary part list: a price scale, a flag for refreshing prices from the database, a
 * list of deleted room elements and the sanitary packet rows. Saving drops deleted elements that
 * no longer have a Document or a Room. Loading falls back to defaults for entries missing from the
 * stream. A deep clone copies the scale, the flag and a clone of each packet.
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
  /// The class holds the data of a part list of sanitaries
  /// </summary>
  [Serializable]
  public class SanitaryPartListData : DeepCloneable, ISerializable
  {
    private bool m_forceUpdatePricesFromDatabase = false;
    /// <summary>
    /// Starts as NaN until a value is assigned, and is saved and cloned as it stands.
    /// </summary>
    private float m_priceScale = float.NaN;

    /// <summary>
    /// Public and mutable. GetObjectData prunes it, and the deep clone constructor does not copy
    /// it, so a clone starts with an empty list.
    /// </summary>
    public List<RoomElement> DeletedObjects = new List<RoomElement>();

    #region private members
    /// <summary>
    /// Readonly with an initial capacity of 100; SanitaryPacketsData returns this same instance, so
    /// callers edit the rows in place.
    /// </summary>
    private readonly List<SanitaryPacketData> m_sanitaryPacketsData = new List<SanitaryPacketData>(100);

    #endregion

    #region constructor

    /// <summary>
    /// Creates a new instance of <see cref="SanitaryPartListData"/>
    /// </summary>
    public SanitaryPartListData() { }

    #endregion

    #region properties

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
    /// Returns all sanitary packets of the part list
    /// </summary>
    public List<SanitaryPacketData> SanitaryPacketsData
    {
      get { return m_sanitaryPacketsData; }
    }
    #endregion

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_priceScale", m_priceScale);
      info.AddValue("m_forceUpdatePricesFromDatabase", m_forceUpdatePricesFromDatabase);
      // Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
      // Note that this changes the live list as a side effect of saving.
      for(int i = DeletedObjects.Count - 1; i >= 0; --i)
      {
        var roomElement = DeletedObjects[i];
        if (roomElement.Document == null ||
          roomElement.Room == null)
        {
          DeletedObjects.RemoveAt(i);
        }
      }
      info.AddValue("DeletedObjects", DeletedObjects);
      info.AddValue("m_sanitaryPacketsData", m_sanitaryPacketsData);
    }

    /// <summary>
    /// Only m_priceScale is read strictly; the other three entries use defaults (false and empty
    /// lists) when they are absent, so streams without them still load.
    /// </summary>
    protected SanitaryPartListData(SerializationInfo info, StreamingContext context)
    {
      m_priceScale = info.GetSingle("m_priceScale");
      SerializationInfoEx sie = new SerializationInfoEx(info);
      m_forceUpdatePricesFromDatabase = sie.GetValue("m_forceUpdatePricesFromDatabase", false);    
      DeletedObjects = sie.GetValue("DeletedObjects", new List<RoomElement>());
      m_sanitaryPacketsData = sie.GetValue("m_sanitaryPacketsData", new List<SanitaryPacketData>());
    }

    #endregion

    #region DeepClone methods
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new SanitaryPartListData(this, mapDict);
    }

    protected SanitaryPartListData(SanitaryPartListData s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
    {
      m_priceScale = s.m_priceScale;
      m_forceUpdatePricesFromDatabase = s.m_forceUpdatePricesFromDatabase;

      // Each packet is cloned through mapDict, so a packet shared elsewhere in the cloned graph
      // maps to a single copy.
      m_sanitaryPacketsData = new List<SanitaryPacketData>(s.m_sanitaryPacketsData.Count);
      foreach (SanitaryPacketData sanitaryData in s.m_sanitaryPacketsData)
        m_sanitaryPacketsData.Add((SanitaryPacketData)sanitaryData.DeepClone(mapDict));

    }
    #endregion
  }

}
