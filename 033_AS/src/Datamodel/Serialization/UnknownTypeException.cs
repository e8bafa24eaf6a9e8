/*
 * Exception for JSON that names an item type no known item class matches; its message includes the
 * unrecognised type string.
 */
using System;

namespace AS.Datamodel.Serialization
{
    public class UnknownTypeException : Exception
    {
        private readonly string typeString;

        public UnknownTypeException(string unknownTypeString)
        {
            typeString = unknownTypeString;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string Message
        {
            get { return "Can't find the type '" + typeString + "'. Datamodel version mismatch?"; }
        }
    }
}
