/*
 * Grout product record holding a product ID set at construction, the owning GroutBrand, a name, a
 * joint width range and indoor and outdoor suitability flags. The brand is stored as a nested
 * object, so GroutBrand's own ISerializable methods run whenever a product is written or read. All
 * seven keys are read with the plain SerializationInfo getters, which throw if any entry is
 * missing.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public class GroutProduct : ISerializable
  {
    private long m_productID;
    private GroutBrand m_brand;
    private string m_name;
    /// <summary>
    /// The setters do not check that JointWidthMin stays at or below JointWidthMax.
    /// </summary>
    private double m_jointWidthMin;
    private double m_jointWidthMax;
    private bool m_indoor;
    private bool m_outdoor;
    public GroutProduct(long productID)
    {
      m_productID = productID;
    }

    public long ProductID {
      get {
        return m_productID;
      }
    }

    public GroutBrand Brand {
      get {
        return m_brand;
      }
      set {
        m_brand = value;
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

    public double JointWidthMin {
      get {
        return m_jointWidthMin;
      }
      set {
        m_jointWidthMin = value;
      }
    }

    public double JointWidthMax {
      get {
        return m_jointWidthMax;
      }
      set {
        m_jointWidthMax = value;
      }
    }

    public bool Indoor {
      get {
        return m_indoor;
      }
      set {
        m_indoor = value;
      }
    }

    public bool Outdoor {
      get {
        return m_outdoor;
      }
      set {
        m_outdoor = value;
      }
    }

    protected GroutProduct(SerializationInfo info,
        StreamingContext context)
    {
      SerializationInfoEx ex = new SerializationInfoEx(info);
      m_productID = info.GetUInt32("m_productID");
      // Restores the whole brand object through GroutBrand's serialization constructor, not just
      // its ID.
      m_brand = (GroutBrand)info.GetValue("m_brand", typeof(GroutBrand));
      m_name = info.GetString("m_name");
      m_jointWidthMin = info.GetDouble("m_jointWidthMin");
      m_jointWidthMax = info.GetDouble("m_jointWidthMax");
      m_indoor = info.GetBoolean("m_indoor");
      m_outdoor = info.GetBoolean("m_outdoor");
    }

    public void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
      info.AddValue("m_productID", m_productID);
      info.AddValue("m_brand", m_brand);
      info.AddValue("m_name", m_name);
      info.AddValue("m_jointWidthMin", m_jointWidthMin);
      info.AddValue("m_jointWidthMax", m_jointWidthMax);
      info.AddValue("m_indoor", m_indoor);
      info.AddValue("m_outdoor", m_outdoor);
    }
  }
}
