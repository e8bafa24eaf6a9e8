/*
 * Holds the catalog data of one glue product: an identifier fixed at construction, its brand,
 * name, allowed joint width range and indoor and outdoor suitability. Each field round-trips
 * through ISerializable. GetObjectData writes every field under its field name, and the protected
 * constructor reads the same names back, so the two lists must change together.
 */
namespace Priteza.Datamodel.Materials
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Glue product
  /// </summary>
  [Serializable]
  public class GlueProduct : ISerializable
  {
    /// <summary>
    /// Unique id
    /// </summary>
    private long m_productID;
    /// <summary>
    /// Serialized with the product as a nested object under the m_brand entry.
    /// </summary>
    private GlueBrand m_brand;
    private string m_name;

    /// <summary>
    /// Minimal joint width
    /// </summary>
    private double m_jointWidthMin;

    /// <summary>
    /// Maximal joint width
    /// </summary>
    private double m_jointWidthMax;

    /// <summary>
    /// Indoor and Outdoor are independent flags; both or neither may be set.
    /// </summary>
    private bool m_indoor;
    private bool m_outdoor;

    public GlueProduct(long productID)
    {
      this.m_productID = productID;
    }

    /// <summary>
    /// Unique id
    /// </summary>
    public long ProductID
    {
      get
      {
        return this.m_productID;
      }
    }

    public GlueBrand Brand
    {
      get
      {
        return this.m_brand;
      }
      set
      {
        this.m_brand = value;
      }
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
    /// Nothing keeps JointWidthMin at or below JointWidthMax; the two are set independently.
    /// </summary>
    public double JointWidthMin
    {
      get
      {
        return this.m_jointWidthMin;
      }
      set
      {
        this.m_jointWidthMin = value;
      }
    }

    public double JointWidthMax
    {
      get
      {
        return this.m_jointWidthMax;
      }
      set
      {
        this.m_jointWidthMax = value;
      }
    }

    public bool Indoor
    {
      get
      {
        return this.m_indoor;
      }
      set
      {
        this.m_indoor = value;
      }
    }

    public bool Outdoor
    {
      get
      {
        return this.m_outdoor;
      }
      set
      {
        this.m_outdoor = value;
      }
    }

    #region Serialization
    /// <summary>
    /// Serialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected GlueProduct(SerializationInfo info, StreamingContext context)
    {
      this.m_productID = info.GetUInt32("m_productID");
      // Every read here uses a strict getter with no default, so a stream missing any of these
      // entries makes the constructor throw SerializationException.
      this.m_brand = (GlueBrand)info.GetValue("m_brand", typeof(GlueBrand));
      this.m_name = info.GetString("m_name");
      this.m_jointWidthMin = info.GetDouble("m_jointWidthMin");
      this.m_jointWidthMax = info.GetDouble("m_jointWidthMax");
      this.m_indoor = info.GetBoolean("m_indoor");
      this.m_outdoor = info.GetBoolean("m_outdoor");
    }

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_productID", this.m_productID);
      // GlueBrand implements ISerializable, so the formatter writes the brand through its own
      // GetObjectData.
      info.AddValue("m_brand", this.m_brand);
      info.AddValue("m_name", this.m_name);
      info.AddValue("m_jointWidthMin", this.m_jointWidthMin);
      info.AddValue("m_jointWidthMax", this.m_jointWidthMax);
      info.AddValue("m_indoor", this.m_indoor);
      info.AddValue("m_outdoor", this.m_outdoor);
    }
    #endregion
    #endregion
  }
}
