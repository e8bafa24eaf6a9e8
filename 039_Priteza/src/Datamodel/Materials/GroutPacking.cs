/*
 * Describes one purchasable pack of grout: its order number, the price of one pack, a price unit
 * code and the pack weight in kilograms. The constructor sets only the order number, through its
 * property; the numeric values stay zero until assigned. A serialization constructor and
 * GetObjectData read and write the four fields under their field names.
 */
namespace Priteza.Datamodel.Materials
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Packing of grout
  /// </summary>
  [Serializable]
  public class GroutPacking
  {
    private string m_orderNnumber;
    private float m_price;
    /// <summary>
    /// A numeric code; nothing in this class interprets it.
    /// </summary>
    private uint m_priceUnit;
    private float m_kgPerPacking;

    public GroutPacking(string orderNumber)
    {
      this.OrderNnumber = orderNumber;
    }

    public string OrderNnumber
    {
      get
      {
        return this.m_orderNnumber;
      }
      set
      {
        this.m_orderNnumber = value;
      }
    }

    /// <summary>
    /// Price for one pack
    /// </summary>
    public float Price
    {
      get
      {
        return this.m_price;
      }
      set
      {
        this.m_price = value;
      }
    }

    public uint PriceUnit
    {
      get
      {
        return this.m_priceUnit;
      }
      set
      {
        this.m_priceUnit = value;
      }
    }

    public float KgPerPacking
    {
      get
      {
        return this.m_kgPerPacking;
      }
      set
      {
        this.m_kgPerPacking = value;
      }
    }

    #region Serialization
    /// <summary>
    /// Serialization ctor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected GroutPacking(SerializationInfo info, StreamingContext context)
    {
      this.m_orderNnumber = info.GetString("m_orderNnumber");
      // GetValue returns object, so the unboxing cast must match the stored type exactly; a value
      // stored as double would fail the float cast.
      this.m_price = (float)info.GetValue("m_price", typeof(float));
      // The price unit is read from the m_priceUnit entry.
      this.m_priceUnit = (uint)info.GetValue("m_priceUnit", typeof(uint));
      this.m_kgPerPacking = (float)info.GetValue("m_kgPerPacking", typeof(float));
    }

    #region ISerializable Members

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_orderNnumber", this.m_orderNnumber);
      info.AddValue("m_price", this.m_price);
      info.AddValue("m_priceUnit", this.m_priceUnit);
      info.AddValue("m_kgPerPacking", this.m_kgPerPacking);
    }
    #endregion
    #endregion
  }
}
