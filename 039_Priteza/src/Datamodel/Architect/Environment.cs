/*
 * A serializable environment object for a land area that holds no fields: serializing writes
 * nothing and the serialization constructor reads nothing back.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Environment : ISerializable
    {
        public Environment()
        {
        }

        //Контик сериализации
        protected Environment(SerializationInfo info, StreamingContext context)
        {
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
