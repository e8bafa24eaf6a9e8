namespace Priteza.Datamodel.Materials
{
  using System;
  using System.Runtime.Serialization;

  using Util;

  /// <summary>
  /// Brand of glue products
  /// </summary>
  [Serializable]
  public class GlueBrand : ISerializable
  {
    /// <summary>
    /// Full name
    /// </summary>
    private string m_name;

    /// <summary>
    /// Unique id. Must be the same as product brand
    /// </summary>
    private readonly long m_brandID;

    /// <summary>
    /// Product site URL
    /// </summary>
    private string m_url;

    public GlueBrand(long brandID)
    {
      this.m_brandID = brandID;
    }

    public string Name
    {
      get
      {
        return this.m_name;
      }
      set
      {
        this.m_name = value;
      }
    }

    /// <summary>
    /// Unique id. Must be the same as product brand
    /// </summary>
    public long BrandID
    {
      get
      {
        return this.m_brandID;
      }
    }

    public string URL
    {
      get
      {
        return this.m_url;
      }
      set
      {
        this.m_url = value;
      }
    }

    public bool Usable { get; set; }

    /// <summary>
    /// Used to sort
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Serialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected GlueBrand(SerializationInfo info, StreamingContext context)
    {
      var infoEx = new SerializationInfoEx(info);
      this.m_name = infoEx.GetValue<string>("m_name");
      // The id is written as a long but read back as UInt32, so values outside the UInt32 range do
      // not round-trip.
      this.m_brandID = info.GetUInt32("m_brandID");
      // Older data without the flag loads as usable. Order and URL are not serialized and come
      // back as defaults.
      this.Usable = infoEx.GetValue<bool>("Usable", true);
    }

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_name", this.m_name);
      info.AddValue("m_brandID", this.m_brandID);
      info.AddValue("Usable", this.Usable);
    }
    #endregion
  }
}
