using System;
using System.Collections.Generic;


namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// A list of <see cref="MaterialPacket"/>
  /// </summary>
  [Serializable]
  public class MaterialPacketCollection : List<MaterialPacket>
  {
    /// <summary>
    /// Add a <see cref="MaterialPacket"/> to the list and return its index
    /// </summary>
    /// <param name="packet">The <see cref="MaterialPacket"/> to add</param>
    /// <returns>The index of the added <see cref="MaterialPacket"/></returns>
    public int Add(MaterialPacket packet)
    {
      // Hides List.Add to return the new index, which is always the last position.
      base.Add(packet);
      return Count - 1;
    }
  }
}
