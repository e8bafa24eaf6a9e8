/*
 * Base exception type for add-on errors; it carries only a message.
 */
namespace Priteza.Framework.AddOn
{
    using System;

    public class AddOnGeneralException : Exception
    {        
        public AddOnGeneralException(string message) : base(message)
        {            
        }
    }   
}
