/*
 * Exception carrying a message, optionally with the inner exception that triggered it, and no
 * extra state.
 */
using System;

namespace Priteza.Framework.Exceptions
{
    public class SettingsFormatError : Exception
    {
        public SettingsFormatError(string message)
            : base(message)
        {

        }
        public SettingsFormatError(string message, Exception exc)
            : base(message, exc)
        {

        }
    }
}
