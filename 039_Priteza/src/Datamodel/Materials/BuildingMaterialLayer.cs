/*
 * Abstract base for material layers that carry a single thickness value. The thickness is copied
 * by the deep-clone copy constructor, and it is saved and restored under the key "m_thickness". A
 * subclass such as Glue chains to both protected constructors and calls the base GetObjectData
 * first. No range is enforced on Thickness, so zero or negative values are accepted as given.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using System.Collections.Generic;

namespace Priteza.Datamodel.Materials
{
  public abstract class BuildingMaterialLayer : DeepCloneable,
      ISerializable
  {
    private double m_thickness;

    protected BuildingMaterialLayer()
    {
      this.Thickness = 0.0;
    }

    protected BuildingMaterialLayer(double thickness)
    {
      this.Thickness = thickness;
    }

    public double Thickness {
      get {
        return m_thickness;
      }
      set {
        m_thickness = value;
      }
    }

    protected BuildingMaterialLayer(BuildingMaterialLayer srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
    {
      m_thickness = srcObj.m_thickness;
    }

    protected BuildingMaterialLayer(SerializationInfo info, StreamingContext context)
    {
      m_thickness = info.GetDouble("m_thickness");
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_thickness", m_thickness);
    }
  }
}
