/*
 * Serializable typed collection of BuildingMaterialLayer items; list handling and serialization
 * are inherited from CollectionBaseEx, and the private constructor lets deserialization rebuild it
 * through the base.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public sealed class BuildingMaterialLayerCollection : CollectionBaseEx<BuildingMaterialLayer>
  {
    public BuildingMaterialLayerCollection()
    {
    }
    private BuildingMaterialLayerCollection(SerializationInfo info, StreamingContext context) : 
        base(info, context)
    {
    }
  }
}
