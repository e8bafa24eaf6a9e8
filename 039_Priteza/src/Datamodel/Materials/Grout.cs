/*
 * Grout record identified by an ID fixed at construction. It holds an order number, a product, a
 * display colour and colour name, a colour option ID, a name and description, price data and
 * packing weight. Density is a constant, and HasGlitter is worked out from the ID alone. Clone
 * makes a shallow memberwise copy. Serialization stores all eleven fields. On load the first five
 * keys are required, while the rest fall back to empty or zero defaults through
 * SerializationInfoEx.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using System.Drawing;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public class Grout : ISerializable
  {
    //fields that are serialized
    private readonly uint m_groutID;
    private string m_orderNnumber;
    private GroutProduct m_groutProduct;
    private Color m_rgb;
    private string m_colorName;
    private uint m_colorID;
    private string m_name;
    private string m_description;
    private float m_price;
    private uint m_priceUnit;
    private float m_kgPerPacking;

    public Grout(uint groutID)
    {
      m_groutID = groutID;
    }

    public uint GroutID {
      get {
        return m_groutID;
      }
    }

    public string OrderNnumber {
      get {
        return m_orderNnumber;
      }
      set {
        m_orderNnumber = value;
      }
    }

    public GroutProduct GroutProduct {
      get {
        return m_groutProduct;
      }
      set {
        m_groutProduct = value;
      }
    }

    public Color RGB {
      get {
        return m_rgb;
      }
      set {
        m_rgb = value;
      }
    }

    public string ColorName {
      get {
        return m_colorName;
      }
      set {
        m_colorName = value;
      }
    }

    ///<summary>
    ///A unique id identifiying the color option of joint endless proprietary
    ///</summary>
    public uint ColorID {
      get {
        return m_colorID;
      }
      set {
        m_colorID = value;
      }
    }
    /// <summary>
    /// Fixed at 1.5 for every instance; it is neither stored nor serialized.
    /// </summary>
    public double Density {
      get {
        return 1.5;
      }
    }
    public string Name {
      get {
        return m_name;
      }
      set {
        m_name = value;
      }
    }
    public string Description {
      get {
        return m_description;
      }
      set {
        m_description = value;
      }
    }
    public float Price {
      get {
        return m_price;
      }
      set {
        m_price = value;
      }
    }
    public uint PriceUnit {
      get {
        return m_priceUnit;
      }
      set {
        m_priceUnit = value;
      }
    }
    public float KgPerPacking {
      get {
        return m_kgPerPacking;
      }
      set {
        m_kgPerPacking = value;
      }
    }

    /// <summary>
    /// Builds a new object with ID 0 on every access, so changes to the returned grout never affect
    /// later calls.
    /// </summary>
    public static Grout DefaultGrout {
      get {
        return new Grout(0) {
          RGB = Color.LightGray,
          OrderNnumber = "Default grout"
        };
      }
    }

    /// <summary>
    /// Inclusive ID range: 1126 and 1233 both give true, while 1125 and 1234 give false.
    /// </summary>
    public bool HasGlitter {
      get { return GroutID >= 1126 && 1233 >= GroutID; }
    }

    /// <summary>
    /// MemberwiseClone copies every field, including the readonly ID, but it does not duplicate
    /// referenced objects. The clone therefore shares the same GroutProduct instance as the
    /// original.
    /// </summary>
    public Grout Clone()
    {
      return (Grout)MemberwiseClone();
    }

    /// <summary>
    /// Keys up to m_colorName are read with the plain getters and throw if absent. The later keys
    /// come through SerializationInfoEx, so a stream without them loads with an empty name and
    /// description and zero price, price unit, packing weight and colour ID.
    /// </summary>
    protected Grout(SerializationInfo info,
        StreamingContext context)
    {
      SerializationInfoEx ex = new SerializationInfoEx(info);

      m_groutID = info.GetUInt32("m_groutID");
      m_orderNnumber = info.GetString("m_orderNnumber");

      m_groutProduct = (GroutProduct)info.GetValue("m_groutProduct", typeof(GroutProduct));
      m_rgb = (Color)info.GetValue("m_rgb", typeof(Color));
      m_colorName = info.GetString("m_colorName");
      m_name = ex.GetValue("m_name", "");
      m_description = ex.GetValue("m_description", "");
      m_price = ex.GetValue("m_price", 0f);
      m_priceUnit = ex.GetValue("m_priceUnit", 0u);
      m_kgPerPacking = ex.GetValue("m_kgPerPacking", 0f);
      m_colorID = ex.GetValue("m_colorID", 0u);
    }

    /// <summary>
    /// Writes all eleven fields; each key name must match what the serialization constructor reads.
    /// </summary>
    public void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
      info.AddValue("m_groutID", m_groutID);
      info.AddValue("m_orderNnumber", m_orderNnumber);
      info.AddValue("m_groutProduct", m_groutProduct);
      info.AddValue("m_rgb", m_rgb);
      info.AddValue("m_colorName", m_colorName);

      info.AddValue("m_name", m_name);
      info.AddValue("m_description", m_description);
      info.AddValue("m_price", m_price);
      info.AddValue("m_priceUnit", m_priceUnit);
      info.AddValue("m_kgPerPacking", m_kgPerPacking);
      info.AddValue("m_colorID", m_colorID);
    }
  }
}
