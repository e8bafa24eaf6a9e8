/*
 * Serializable typed collection used for a brand's joint colours; its item type is Grout, and list
 * handling and serialization come from CollectionBaseEx.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public sealed class JointColorCollection : CollectionBaseEx<Grout>
  {
    public JointColorCollection()
    {
    }
    private JointColorCollection(SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
    }
  }
}
