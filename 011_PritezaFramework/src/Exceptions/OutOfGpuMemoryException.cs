/*
 * Serializable exception with the usual message and inner-exception constructors. The protected
 * constructor restores the base state from SerializationInfo, so it can be rebuilt by formatters
 * that use the serialization constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace Priteza.Framework.Exceptions
{
    [Serializable]
    public class OutOfGpuMemoryException : Exception
    {
        public OutOfGpuMemoryException()
        {
        }
        public OutOfGpuMemoryException(string message)
          : base(message)
        {
        }

        public OutOfGpuMemoryException(string message, Exception inner)
          : base(message, inner)
        {
        }

        protected OutOfGpuMemoryException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
