/*
 * Serializable typed collection of JointColorBrand items; list handling and serialization come
 * from CollectionBaseEx through the private deserialization constructor.
 */
using System;
using System.Runtime.Serialization;


using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public sealed class JointColorBrandCollection : CollectionBaseEx<JointColorBrand>
  {
    public JointColorBrandCollection()
    {
    }
    private JointColorBrandCollection(SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
    }
  }
}
