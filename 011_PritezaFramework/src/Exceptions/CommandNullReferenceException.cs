/*
 * NullReferenceException whose message is the description, a space, then the given message; the
 * constructor does not assign the Description property.
 */
using System;
namespace Priteza.Framework.Exceptions
{
    public class CommandNullReferenceException : NullReferenceException
    {
        public string Description { get; set; }

        public CommandNullReferenceException(string message, Exception innerException, string description)
            : base(description + " " + message, innerException)
        {
        }
    }
}
