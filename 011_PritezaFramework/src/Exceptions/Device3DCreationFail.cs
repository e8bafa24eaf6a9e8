/*
 * Exception that adds nothing beyond carrying a message and the inner exception that caused it.
 */
using System;

namespace Priteza.Framework.Exceptions
{
    public class Device3DCreationFail : Exception
    {
        public Device3DCreationFail(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
