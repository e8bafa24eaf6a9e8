/*
 * Declares a serializable type whose custom serialization constructor and GetObjectData are both
 * empty, so no state is written or read back.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Dimensions
{
    [Serializable()]
    public class DimensionCollection : ISerializable
    {
        protected DimensionCollection(SerializationInfo info, StreamingContext context)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
