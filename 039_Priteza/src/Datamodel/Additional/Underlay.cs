/*
 * Base class for backdrop layers drawn under a plan: a name, an associated mode, placement
 * (location, angle, width, height), a scale, visibility and a transparency. Scale starts as NaN,
 * which HasScale treats as "no scale set", and subclasses fall back to a default scale in that
 * case. Serialization saves name, mode, scale, visibility, location, angle and transparency.
 */
#region

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;

#endregion

namespace Priteza.Datamodel.Additional
{

  [Serializable]
  public class Underlay:ISerializable
  {
    public static float DefaultTransparency = 0.5f;
    public static float MaxTransparency = 1.0f;
    public const double DefaultScale = 0.1;

    /// <summary>
    /// NaN marks that no scale has been chosen yet; HasScale tests for it.
    /// </summary>
    private double m_scale = Double.NaN;
    private float m_transparency = DefaultTransparency;

    public Underlay (string name, AssociatedMode associatedMode)
    {
      Name = name;
      AssociatedMode = associatedMode;
    }

    public string Name { get; set; }
    public AssociatedMode AssociatedMode { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public double Angle { get; set; }

    public Point2D Location { get; set; }

    public double Scale
    {
      get{return m_scale;}
      set{m_scale = value;}
    }

    public bool Visible { get; set; }

    public float Transparency
    {
      get
      {
        return m_transparency;        
      }

      // Clamps the value into the range 0 to MaxTransparency, so 1.5 is stored as 1.0 and -0.2 is
      // stored as 0.
      set
      {
        m_transparency = value;
        if (m_transparency > MaxTransparency)
          m_transparency = MaxTransparency;
        else if (m_transparency < 0)
          m_transparency = 0;
      }
    }

    public bool HasScale
    {
      get { return !Double.IsNaN(Scale); }
    }

    /// <summary>
    /// Width and Height are not written, so on the base class they come back as 0 after loading.
    /// </summary>
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
    {
      info.AddValue ("m_name",Name);
      info.AddValue ("m_associatedMode",AssociatedMode);
      info.AddValue ("m_scale",Scale);
      info.AddValue ("m_visible",Visible);
      info.AddValue ("m_location",Location);
      info.AddValue ("m_angle",Angle);
      info.AddValue ("m_transparency",Transparency);
    }

    protected Underlay(SerializationInfo info, StreamingContext context)
    {
      Name = info.GetString ("m_name");
      AssociatedMode = (AssociatedMode) info.GetValue ("m_associatedMode", typeof (AssociatedMode));
      // A saved scale of 0 is read back as DefaultScale (0.1). A saved NaN passes through
      // unchanged and still means no scale.
      Scale = info.GetDouble ("m_scale");
      if (Scale == 0)
        Scale = DefaultScale;
      Visible = info.GetBoolean ("m_visible");
      Location = (Point2D) info.GetValue ("m_location",typeof (Point2D));
      Angle = info.GetDouble ("m_angle");
      // Assigned to the field directly, so the setter's clamping is not applied to loaded values.
      m_transparency = info.GetSingle ("m_transparency");
    }

  }
}
