/*
 * Describes a grid by an origin point and a spacing value, and makes it binary-serializable
 * through ISerializable.
 */
#region

using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

#endregion

namespace Priteza.Datamodel.Additional
{
  [Serializable]
  public class Grid:ISerializable
  {
    private Point2D m_origin;
    private double m_density;

    public Grid (Point2D origin, double density)
    {
      Origin = origin;
      Density = density;
    }

    public Point2D Origin
    {
      get{return m_origin;}
      set{m_origin = value;}
    }

    public double Density
    {
      get{return m_density;}
      set{m_density = value;}
    }

    #region implemented custom serialization

    /// <summary>
    /// Writes both fields under the keys that the protected constructor below reads back. Renaming
    /// a key on one side breaks loading of saved grids.
    /// </summary>
    public void GetObjectData (SerializationInfo info, StreamingContext context)
    {
      info.AddValue ("m_origin", m_origin);
      info.AddValue ("m_density",m_density);      
    }

    protected Grid(SerializationInfo info, StreamingContext context)
    {
      m_origin = (Point2D) info.GetValue ("m_origin",typeof(Point2D));
      m_density = info.GetDouble ("m_density");
    }

    #endregion
  }
}
