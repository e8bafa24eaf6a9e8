/*
 * Underlay backed by a raster image. Its size is the image's pixel size divided by the scale, and
 * its footprint on the ground is a rectangle of that size, moved to Location and turned by Angle.
 * Unlike the DXF underlay, SetScale multiplies the scale, and the fallback scale is the base
 * default of 0.1. The image is saved together with the base fields.
 */
#region

using System.Runtime.Serialization;
using System.Drawing;
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

#endregion

namespace Priteza.Datamodel.Additional
{
  [Serializable]
  public class UnderlayImage : Underlay
  {
    /// <summary>
    /// These hide the base statics, but the base Transparency setter still clamps against
    /// Underlay.MaxTransparency.
    /// </summary>
    public new static float DefaultTransparency = 0.5f;
    public new static float MaxTransparency = 1.0f;

    private Image m_image;

    public UnderlayImage (Image image, string name, AssociatedMode associatedMode)
      : base (name, associatedMode)
    {
      m_image = image;
    }

    public Image Image
    {
      get { return m_image; }
      set { m_image = value; }
    }

    public Rectangle2D Shape
    {
      get
      {
        return new Rectangle2D (0, 0, Width, Height);
      }
    }

    public Shape GetShapeOnGround
    {
      get
      {
        // The matrix has no scale step because Width and Height already include the scale.
        var transformMatrix = GetTransformMartix();
        return transformMatrix.CreateTransformedShape (Shape);
      }
    }

    public AffineTransform GetTransformMartix()
    {
      var transformMatrix = new AffineTransform();
      transformMatrix.Translate (Location.X, Location.Y);
      transformMatrix.Rotate(Angle*Math.PI/180);

      return transformMatrix;
    }

    /// <summary>
    /// A 200-pixel-wide image gives 2000 with no scale (200 / 0.1) and 1000 with Scale 0.2. A scale
    /// of exactly 0 returns the raw pixel width.
    /// </summary>
    public new double Width
    {
      get
      {
        if (HasScale)
          return (Scale == 0) ? m_image.Width : m_image.Width/Scale;


        return m_image.Width/DefaultScale;
      }
    }

    public new double Height
    {
      get
      {
        if (HasScale)
          return (Scale == 0) ? m_image.Height : m_image.Height/Scale;

        return m_image.Height/DefaultScale;
      }
    }

    /// <summary>
    /// An unset scale starts at 0.1 and is then multiplied, so SetScale(2) gives 0.2, which halves
    /// Width.
    /// </summary>
    public void SetScale (double scale)
    {
      if(Double.IsNaN (scale))
        return;
      if (!HasScale)
        Scale = DefaultScale;

      Scale *= scale;
    }

    public override void GetObjectData (SerializationInfo info, StreamingContext context)
    {
      info.AddValue ("m_image", m_image);
      base.GetObjectData(info, context);
    }

    protected UnderlayImage(SerializationInfo info, StreamingContext context)
      :base(info, context)
    {
      Name = info.GetString ("m_name");
      AssociatedMode = (AssociatedMode) info.GetValue ("m_associatedMode", typeof (AssociatedMode));
      Visible = info.GetBoolean ("m_visible");
      Location = (Point2D) info.GetValue ("m_location",typeof (Point2D));
      Angle = info.GetDouble ("m_angle");
      m_image = (Image) info.GetValue ("m_image",typeof (Image));
    }
  }
}
