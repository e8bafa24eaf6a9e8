/*
 * A list of PaletteColor entries; its own GetObjectData adds no values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
    public class Palette : List<PaletteColor>
    {
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
