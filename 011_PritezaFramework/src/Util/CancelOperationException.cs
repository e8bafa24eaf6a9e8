/*
 * Exception type that marks an operation as cancelled, carrying an optional message and inner
 * exception; the protected constructor lets runtime serialization rebuild an instance from stored
 * data.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Exception thrown when an operation has been cancelled.
    /// </summary>
    [Serializable]
    public class CancelOperationException : Exception
    {
        public CancelOperationException()
        {
        }

        public CancelOperationException(string message) : base(message)
        {
        }

        public CancelOperationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected CancelOperationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
