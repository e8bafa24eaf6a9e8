/*
 * Grout brand record holding an ID fixed at construction, a name, a URL, a Usable flag and an
 * Order value. Serialization covers the name, the ID and Usable.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public class GroutBrand : ISerializable
  {
    //fields that are serialized
    private string m_name;
    private readonly long m_brandID;
    private string m_url;

    public GroutBrand(long brandID)
    {
      m_brandID = brandID;
    }

    public string Name {
      get {
        return m_name;
      }
      set {
        m_name = value;
      }
    }

    public long BrandID {
      get {
        return m_brandID;
      }
    }

    public string URL {
      get {
        return m_url;
      }
      set {
        m_url = value;
      }
    }

    ///<summary>
    ///A value determining if this brand is to show for a user or configurator
    ///</summary>
    public bool Usable { get; set; }

    public int Order { get; set; }


    protected GroutBrand(SerializationInfo info,
        StreamingContext context)
    {
      SerializationInfoEx ex = new SerializationInfoEx(info);

      m_name = ex.GetValue<string>("m_name");
      m_brandID = info.GetUInt32("m_brandID");
      // A stream with no Usable entry loads the brand as usable (true), not as the bool default
      // false.
      Usable = ex.GetValue<bool>("Usable", true);
    }

    public void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
      info.AddValue("m_name", m_name);
      info.AddValue("m_brandID", m_brandID);
      info.AddValue("Usable", Usable);
    }
  }
}
