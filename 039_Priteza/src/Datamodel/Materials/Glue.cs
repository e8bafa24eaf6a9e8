/*
 * Describes a tile glue layer: the thickness from the base layer, an ID, an order number, a
 * product, a display colour and eight consumption rates, seven for tile-size bands plus one fixed
 * rate. Deep cloning enters through DeepCloneHelper, which calls the copy constructor. That
 * constructor chains to the base for the thickness and then copies every other field.
 * Serialization writes the base data first and then each field under its field or property name.
 * The serialization constructor reads the same keys back.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Drawing;
using System.Collections.Generic;

namespace Priteza.Datamodel.Materials
{
  [System.Serializable]
  public class Glue : BuildingMaterialLayer, ISerializable
  {
    private uint m_glueID;
    private string m_orderNnumber;
    private GlueProduct m_glueProduct;

    /// <summary>
    /// Instances built through the constructor start Gray; only the shared DefaultGlue instance is
    /// set to LightGray.
    /// </summary>
    private Color m_rgb = Color.Gray;

    /// <summary>
    /// Initial rates for each size band named by the property. These initializers only matter for
    /// new instances, because the copy constructor and deserialization overwrite all eight rates.
    /// </summary>
    public double ConsumptionUnder5X5 { get; set; } = 2.0;
    public double ConsumptionUnder10X10 { get; set; } = 2.6;
    public double ConsumptionUnder20X20 { get; set; } = 3.9;
    public double ConsumptionUnder30X30 { get; set; } = 5.2;
    public double ConsumptionUnder40X40 { get; set; } = 6.5;
    public double ConsumptionUnder50X50 { get; set; } = 7.8;
    public double ConsumptionOver50X50 { get; set; } = 8.0;
    /// <summary>
    /// The same 5.0 is also the fallback that deserialization uses when a stream has no
    /// ConsumptionFixed entry.
    /// </summary>
    public double ConsumptionFixed { get; set; } = 5.0;

    public Glue(double thickness) : base(thickness)
    {
    }

    public uint GlueID {
      get {
        return m_glueID;
      }
      set {
        m_glueID = value;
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

    public GlueProduct GlueProduct {
      get {
        return m_glueProduct;
      }
      set {
        m_glueProduct = value;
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

    /// <summary>
    /// Created once when the type is initialized. Every read of DefaultGlue returns this same
    /// object, so any change a caller makes to it is seen by all later callers. Grout.DefaultGrout,
    /// by contrast, builds a new object on each access.
    /// </summary>
    private static Glue m_defaultGlue = new Glue(0.0) {
      RGB = Color.LightGray,
      OrderNnumber = "Default tile glue"
    };

    public static Glue DefaultGlue {
      get {
        return m_defaultGlue;
      }
    }

    /// <summary>
    /// Passes mapDict on to the copy constructor, which hands it to the base DeepCloneable
    /// constructor together with the source.
    /// </summary>
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new Glue(this, mapDict);
    }

    /// <summary>
    /// Copies the thickness through the base, then ID, order number, product, colour and rates
    /// from the source object.
    /// </summary>
    protected Glue(Glue srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
    {
      m_glueID = srcObj.m_glueID;
      m_orderNnumber = srcObj.m_orderNnumber;
      m_glueProduct = srcObj.m_glueProduct;
      m_rgb = srcObj.m_rgb;
      ConsumptionUnder5X5 = srcObj.ConsumptionUnder5X5;
      ConsumptionUnder10X10 = srcObj.ConsumptionUnder10X10;
      ConsumptionUnder20X20 = srcObj.ConsumptionUnder20X20;
      ConsumptionUnder30X30 = srcObj.ConsumptionUnder30X30;
      ConsumptionUnder40X40 = srcObj.ConsumptionUnder40X40;
      ConsumptionUnder50X50 = srcObj.ConsumptionUnder50X50;
      ConsumptionOver50X50 = srcObj.ConsumptionOver50X50;
      ConsumptionFixed = srcObj.ConsumptionFixed;
    }

    /// <summary>
    /// Reads back the keys written by GetObjectData, after the base has restored the thickness. All
    /// keys except ConsumptionFixed go through the plain SerializationInfo getters, which throw if
    /// the entry is missing.
    /// </summary>
    protected Glue(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      Util.SerializationInfoEx ex = new Util.SerializationInfoEx(info);

      m_glueID = info.GetUInt32("m_glueID");
      m_orderNnumber = info.GetString("m_orderNnumber");
      m_glueProduct = (GlueProduct)info.GetValue("m_glueProduct", typeof(GlueProduct));
      m_rgb = (Color)info.GetValue("m_rgb", typeof(Color));

      ConsumptionUnder5X5 = info.GetDouble("ConsumptionUnder5X5");
      ConsumptionUnder10X10 = info.GetDouble("ConsumptionUnder10X10");
      ConsumptionUnder20X20 = info.GetDouble("ConsumptionUnder20X20");
      ConsumptionUnder30X30 = info.GetDouble("ConsumptionUnder30X30");
      ConsumptionUnder40X40 = info.GetDouble("ConsumptionUnder40X40");
      ConsumptionUnder50X50 = info.GetDouble("ConsumptionUnder50X50");
      ConsumptionOver50X50 = info.GetDouble("ConsumptionOver50X50");

      // ConsumptionFixed is optional: through SerializationInfoEx, a stream lacking the key gets
      // the float 5.0, which converts exactly to the double 5.0.
      ConsumptionFixed = ex.GetValue("ConsumptionFixed", 5.0f);
    }

    /// <summary>
    /// The base call must stay so that m_thickness is written. Each key here must match the name
    /// the serialization constructor reads.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("m_glueID", m_glueID);
      info.AddValue("m_orderNnumber", m_orderNnumber);
      info.AddValue("m_glueProduct", m_glueProduct);
      info.AddValue("m_rgb", m_rgb);

      info.AddValue("ConsumptionUnder5X5", ConsumptionUnder5X5);
      info.AddValue("ConsumptionUnder10X10", ConsumptionUnder10X10);
      info.AddValue("ConsumptionUnder20X20", ConsumptionUnder20X20);
      info.AddValue("ConsumptionUnder30X30", ConsumptionUnder30X30);
      info.AddValue("ConsumptionUnder40X40", ConsumptionUnder40X40);
      info.AddValue("ConsumptionUnder50X50", ConsumptionUnder50X50);
      info.AddValue("ConsumptionOver50X50", ConsumptionOver50X50);

      info.AddValue("ConsumptionFixed", ConsumptionFixed);
    }
  }
}
