using System;
using System.Collections.Generic;
using System.Text;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// This exception is thrown when a user tries to work with an element, there is
    /// no method for.
    /// </summary>
    public sealed class UnknownElementException : ApplicationException
    {
        private readonly List<Type> supportedTypes;
        private readonly Type unsupportedType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unsupportedType">Invalid type.</param>
        /// <param name="supportedTypes">List of supported types.</param>
        public UnknownElementException(Type unsupportedType, List<Type> supportedTypes)
        {
            // A null list is refused here because Message enumerates it; unsupportedType may be
            // null.
            if (supportedTypes == null)
                throw new ArgumentNullException("supportedTypes");

            this.supportedTypes = supportedTypes;
            this.unsupportedType = unsupportedType;
        }

        /// <summary>
        /// Exception message.
        /// </summary>
        public override string Message
        {
            get
            {
                StringBuilder st = new StringBuilder(String.Format("The type {0} is not supported. Supported types: ", unsupportedType));

                // Every type is followed by ", ", so the message ends in a trailing separator.
                foreach (Type t in supportedTypes)
                {
                    st.Append(t);
                    st.Append(", ");
                }

                return st.ToString();
            }
        }
    }
}
