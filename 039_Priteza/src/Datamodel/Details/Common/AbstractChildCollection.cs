using System.Collections;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Details.Common
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains collection of <see cref="AbstractChild" /> objects
    /// </summary>
    [Serializable]
    public class AbstractChildCollection : EventedList<AbstractChild>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractChildCollection" /> class.
        /// </summary>
        public AbstractChildCollection()
        {
        }

        /// <summary>
        /// Each item goes through Add, so subclass hooks and the Added and CollectionChanged events
        /// fire once per item. An element that is not an AbstractChild throws InvalidCastException
        /// in the foreach.
        /// </summary>
        public AbstractChildCollection(ArrayList list)
        {
            foreach (AbstractChild item in list)
            {
                Add(item);
            }
        }

        /// <summary>
        /// This is the private deserialization constructor, used only by the serializer; restoring
        /// the stored items is left to the base class.
        /// </summary>
        private AbstractChildCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
