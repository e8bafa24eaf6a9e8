using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.Util.ZipCompression {
    /// <summary>
    /// SharpZipBaseException is the base exception class for SharpZipLib.
    /// All exceptions thrown by SharpZipLib inherit from this class.
    /// </summary>
#if !NETCF_1_0
    [Serializable]
#endif
    public class SharpZipBaseException : ApplicationException {
        #region Constructors

#if !NETCF_1_0
        /// <summary>
        /// Initializes a new instance of the ZipBaseException class with default properties.
        /// </summary>
        protected SharpZipBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
#endif

        /// <summary>
        /// Initializes a new instance of the SharpZipBaseException class.
        /// </summary>
        public SharpZipBaseException() {
        }

        /// <summary>
        /// Initializes a new instance of the ZipBaseException class with a specified error message.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        public SharpZipBaseException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initialise a new instance of ZipBaseException 
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If not null, the current exception is raised in a catch block that handles the inner exception.</param>
        public SharpZipBaseException(string message, Exception innerException)
            : base(message, innerException) {
        }
        #endregion
    }
}
