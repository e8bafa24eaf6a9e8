/*
 * CurvedSurfacePart holds one straight chord of a flattened curve: its start point, chord vector,
 * normals at both ends and a length that CurvedSurface uses as its extent along local X.
 * CalculatePlane lifts the chord into a 3D plane through the owning surface's base plane. The
 * collection type only adds a serialization constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect
{
  [Serializable]
  public class CurvedSurfacePart : DeepCloneable, ISerializable
  {
    /// <summary>
    /// Normal at the start of the chord; CurvedSurface blends it with EndNormal by position along
    /// the part.
    /// </summary>
    private Vector2D m_startNormal;
    private Vector2D m_endNormal;
    private Point2D m_startPoint;
    private Vector2D m_vector;
    /// <summary>
    /// Set from the chord length by CurvedSurface.AddParts; ProjectLocal scales its fraction by
    /// this value, and the other lookups subtract it as they step along.
    /// </summary>
    private double m_realLength;

    #region ctor
    public CurvedSurfacePart(Point2D p, Vector2D v, Vector2D n1, Vector2D n2, double length)
    {
      Start = p;
      Vector = v;
      StartNormal = n1;
      EndNormal = n2;
      RealLength = length;
    }

    #region Properties

    public Vector2D StartNormal
    {
      get { return m_startNormal; }
      set { m_startNormal = value; }
    }

    public Vector2D EndNormal
    {
      get { return m_endNormal; }
      set { m_endNormal = value; }
    }

    public Point2D Start
    {
      get { return m_startPoint; }
      set { m_startPoint = value; }
    }

    public Vector2D Vector
    {
      get { return m_vector; }
      set { m_vector = value; }
    }

    public double RealLength
    {
      get { return m_realLength; }
      set { m_realLength = value; }
    }
    #endregion
    #endregion

    #region Public methods
    /// <summary>
    /// Lifts both chord ends into 3D to get a unit direction, moves the origin back by startDx
    /// along it and uses the base normal as the second axis. With startDx 4, for example, the
    /// origin sits 4 units before the start.
    /// </summary>
    public Plane CalculatePlane(CurvedSurface s, double startDx)
    {
      Point3D start = s.BasePlane.TransformTo3D(Start);
      Vector3D v = s.BasePlane.TransformTo3D(Start + Vector) - start;
      v.Normalize();
      return new Plane(start - v * startDx, v, s.BasePlane.Normal, s.Reversed);
    }
    #endregion

    #region Serialization
    /// <summary>
    /// Reads the same five keys that GetObjectData writes.
    /// </summary>
    protected CurvedSurfacePart(SerializationInfo info, StreamingContext context)
    {
      m_endNormal = (Vector2D)info.GetValue("m_endNormal", typeof(Vector2D));
      m_realLength = info.GetDouble("m_realLength");
      m_startNormal = (Vector2D)info.GetValue("m_startNormal", typeof(Vector2D));
      m_startPoint = (Point2D)info.GetValue("m_startPoint", typeof(Point2D));
      m_vector = (Vector2D)info.GetValue("m_vector", typeof(Vector2D));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_endNormal", m_endNormal);
      info.AddValue("m_realLength", m_realLength);
      info.AddValue("m_startNormal", m_startNormal);
      info.AddValue("m_startPoint", m_startPoint);
      info.AddValue("m_vector", m_vector);
    }
    #endregion //Serialization

    #region Deep Copy
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new CurvedSurfacePart(this, mapDict);
    }

    /// <summary>
    /// Copies all five stored values from the source part.
    /// </summary>
    protected CurvedSurfacePart(CurvedSurfacePart srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
      : base(srcObj, mapDict)
    {
      this.m_endNormal = srcObj.m_endNormal;
      this.m_realLength = srcObj.m_realLength;
      this.m_startNormal = srcObj.m_startNormal;
      this.m_startPoint = srcObj.m_startPoint;
      this.m_vector = srcObj.m_vector;
    }
    #endregion
  }

  [Serializable]
  public sealed class CurvedSurfacePartCollection : CollectionBaseEx<CurvedSurfacePart>
  {
    public CurvedSurfacePartCollection()
    {
    }

    /// <summary>
    /// Delegates all restoration to the base collection.
    /// </summary>
    private CurvedSurfacePartCollection(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
