using System;

namespace VeltaZa.Core
{
    /// <summary>
    /// Thrown when no device can be created with any of the settings the engine can use.
    /// </summary>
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

        protected NoCompatibleDevicesException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
