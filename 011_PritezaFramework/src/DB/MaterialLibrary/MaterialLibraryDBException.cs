/*
 * Wraps material library database failures in an exception whose message is plain text, an inner
 * exception's message, or both combined.
 */
using System;

namespace Priteza.Framework.DB.MaterialLibrary
{
    [Serializable()]
    public class MaterialLibraryDBException:System.Exception
    {
        public MaterialLibraryDBException(String message)
            : base(message)
        {
        }
        public MaterialLibraryDBException(Exception e)
            : base(e.Message)
        {
        }
        /// <summary>
        /// For example, message "Load failed" with an IOException gives "Load failed\n because of
        /// IOException : ..."; only the inner exception's type name and message are kept, not the
        /// exception itself.
        /// </summary>
        public MaterialLibraryDBException(Exception e,String message)
            :base(message + "\n because of "+e.GetType().Name+" : " + e.Message)
        {
        }

        protected MaterialLibraryDBException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {

        }

    }
}
