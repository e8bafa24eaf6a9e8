/*
 * Underlay built from DXF layers, each with a path, a name and a visibility flag. The underlay
 * also keeps one combined path, and Width and Height come from that path's bounds divided by the
 * scale. Setting Layers appends every layer path into TotalPath, normalizes it and then reorders
 * the layers by name. Only the layer list is saved beyond the base fields; loading assigns Layers,
 * which rebuilds the combined path.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

#endregion

namespace Priteza.Datamodel.Additional
{
  [Serializable]
  public class UnderlayDxf:Underlay
  {
    private List<UnderlayDxfLayer> m_layers = new List<UnderlayDxfLayer> ();
    private GeneralPath m_totalPath = new GeneralPath();

    /// <summary>
    /// Hides Underlay.DefaultScale inside this class, so a DXF underlay without a scale is sized as
    /// if its scale were 1, not 0.1.
    /// </summary>
    private const double DefaultScale = 1;
    
    public UnderlayDxf (string name, AssociatedMode associatedMode)
      :base(name, associatedMode)
    {
      Transparency = 1.0f;
    }

    public List<UnderlayDxfLayer> Layers
    {
      get{return m_layers;}
      set
      {
        m_layers = value;

        // Each assignment appends these paths to the current contents of TotalPath.
        foreach (var layerPath in m_layers)
        {
          TotalPath.Append (layerPath.GeneralPath, true); 
        }
        TotalPath.Normalize();
        m_layers = SortLayers (m_layers);
      }
    }

    /// <summary>
    /// Groups layers by name in ascending name order and keeps the input order within one name. For
    /// example, layers B1, A, B2 (names B, A, B) come out as A, B1, B2.
    /// </summary>
    private static List<UnderlayDxfLayer> SortLayers (List<UnderlayDxfLayer> layers)
    {
      var orderedNames = new List<String>();
      foreach (var layer in layers)
        if (!orderedNames.Contains (layer.Name))
          orderedNames.Add (layer.Name);

      orderedNames.Sort();

      var outSortedList = new List<UnderlayDxfLayer>();
      foreach (var orderedName in orderedNames)
      {
        foreach (var layer in layers)
        {
          if(layer.Name == orderedName)
            outSortedList.Add (layer);
        }
      }
      return outSortedList;
    }

    /// <summary>
    /// Built fresh on every read. It translates to Location, scales by Scale when one is set, then
    /// rotates by Angle converted from degrees to radians.
    /// </summary>
    public AffineTransform Matrix
    {
      get
      {
        var matrix = new AffineTransform();

        matrix.Translate (Location.X,Location.Y);
        if(!Double.IsNaN (Scale))
          matrix.Scale (Scale,Scale);

        matrix.Rotate(Angle * Math.PI / 180);

        return matrix;
      }
    }

    /// <summary>
    /// Width of the combined path divided by the scale. Bounds 500 wide with Scale 0.5 give 1000;
    /// with no scale the divisor is 1, giving 500.
    /// </summary>
    public new double Width
    {
      get
      {
        if (HasScale)
          return TotalPath.GetBounds ().Width / Scale;

        return TotalPath.GetBounds ().Width / DefaultScale;
      }
    }

    public new double Height
    {
      get
      {
        if (HasScale)
          return TotalPath.GetBounds ().Height / Scale;

        return TotalPath.GetBounds ().Height / DefaultScale;
      }
    }

    public GeneralPath TotalPath
    {
      get { return m_totalPath; }
      set { m_totalPath = value; }
    }

    /// <summary>
    /// A NaN factor is ignored. Otherwise an unset scale starts at 1 and is divided by the factor,
    /// so SetScale(2) gives 0.5 and doubles Width.
    /// </summary>
    public void SetScale (double scale)
    {
      if(Double.IsNaN (scale))
        return;
      if (!HasScale)
        Scale = DefaultScale;

      Scale /= scale;
    }

    public override void GetObjectData (SerializationInfo info, StreamingContext context)
    {
      info.AddValue ("m_layers", Layers);
      base.GetObjectData(info, context);
    }

    /// <summary>
    /// Layers is assigned through its property, so TotalPath is rebuilt and the layers are sorted;
    /// an empty list is passed as the default value.
    /// </summary>
    protected UnderlayDxf(SerializationInfo info, StreamingContext context)
      :base(info, context)
    {
      Name = info.GetString ("m_name");
      AssociatedMode = (AssociatedMode) info.GetValue ("m_associatedMode", typeof (AssociatedMode));
      Visible = info.GetBoolean ("m_visible");
      Location = (Point2D) info.GetValue ("m_location",typeof (Point2D));
      Angle = info.GetDouble ("m_angle");
      var placeholder = new SerializationInfoEx (info);

      Layers = placeholder.GetValue ("m_layers", new List<UnderlayDxfLayer> ());
    }
  }

  [Serializable]
  public class UnderlayDxfLayer
  {
    private readonly string m_name;

    public UnderlayDxfLayer (GeneralPath path, string name = "none", bool visible = true)
    {
      m_path = path;
      m_name = name;
      Visible = visible;

    }

    private GeneralPath m_path;

    public GeneralPath GeneralPath
    {
      get{return m_path;}
      set{m_path = value;}
    }

    public string Name
    {
      get { return m_name; }
    } 

    public bool Visible
    {
      get; set;
    }

    public AffineTransform Translate
    {
      get; set;
    }
  }
}
