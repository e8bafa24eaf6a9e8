/*
 * Exception with the usual four constructors: no arguments, a message, a message with an inner
 * exception, and a serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.JALRILIO.Graphics
{
    [Serializable]
    public class NoCompatibleDevicesException : Exception
    {
        public NoCompatibleDevicesException()
        {
        }

        public NoCompatibleDevicesException(string message)
            : base(message)
        {
        }

        public NoCompatibleDevicesException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data; together with [Serializable] it lets the
        /// type be serialized and restored with its base state.
        /// </summary>
        protected NoCompatibleDevicesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
