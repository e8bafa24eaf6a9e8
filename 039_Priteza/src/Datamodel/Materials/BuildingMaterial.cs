/*
 * Models a surface material as an ordered stack of layers kept in one collection. The thickness is
 * the sum of the layer thicknesses, and the glue is the first layer of type Glue. Instances come
 * from the internal constructor or from the deep-clone path, which clones each layer through the
 * shared map.
 */
namespace Priteza.Datamodel.Materials
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Details.Common;

  using Geom3D;

  /// <summary>
  /// Surface material built from stacked layers
  /// </summary>
  public class BuildingMaterial : DeepCloneable
  {
    private readonly BuildingMaterialLayerCollection m_layers = new BuildingMaterialLayerCollection();

    internal BuildingMaterial(params BuildingMaterialLayer[] layers)
    {
      if (layers == null)
      {
        throw new ArgumentNullException("layers");
      }

      this.Layers.AddRange(layers);
    }

    public BuildingMaterialLayerCollection Layers
    {
      get
      {
        return this.m_layers;
      }
    }

    public Glue Glue
    {
      get
      {
        // First() throws InvalidOperationException when no layer is a Glue, as with the
        // plaster-only or empty materials from BuildingMaterialConstructor.
        return this.Layers.OfType<Glue>().First();
      }
    }
    public double GetThickness()
    {
      // An empty stack yields 0; layers of 2 and 3 give 5.
      double thickness = 0f;

      foreach (BuildingMaterialLayer layer in this.Layers)
      {
        thickness += layer.Thickness;
      }

      return thickness;
    }

    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new BuildingMaterial(this, mapDict);
    }

    #region Deep clone constructors
    protected BuildingMaterial(BuildingMaterial srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
      : base(srcObj, mapDict)
    {
      foreach (BuildingMaterialLayer srcLayer in srcObj.m_layers)
      {
        this.m_layers.Add((BuildingMaterialLayer)srcLayer.DeepClone(mapDict));
      }
    }
    #endregion
  }
}
