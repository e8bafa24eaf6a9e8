using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.Util.ZipCompression.GZip {
    /// <summary>
    /// GzipException represents a Gzip specific exception
    /// </summary>
#if !NETCF_1_0
    [Serializable]
#endif
    public class GZipException : SharpZipBaseException {
        #region Constructors

#if !NETCF_1_0
        /// <summary>
        /// Initialise a new instance of <see cref="GZipException"></see>.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected GZipException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
#endif

        /// <summary>
        /// Initialise a new instance of <see cref="GZipException"></see>
        /// </summary>
        public GZipException() {
        }

        /// <summary>
        /// Initialise a new instance of <see cref="GZipException"></see> with its message string.
        /// </summary>
        /// <param name="message">A <see cref="string"/> that describes the error.</param>
        public GZipException(string message) : base(message) {
        }

        /// <summary>
        /// Initialise a new instance of <see cref="GZipException"></see>.
        /// </summary>
        /// <param name="message">A <see cref="string"/> that describes the error.</param>
        /// <param name="innerException">The <see cref="Exception"/> that caused this exception.</param>
        public GZipException(string message, Exception innerException) : base(message, innerException) {
        }
        #endregion
    }
}
