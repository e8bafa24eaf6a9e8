using System;

namespace Priteza.Framework.DB.Drametro
{
    /// <summary>
    /// An establish Exception for Database of connections. 
    /// </summary>
    public class DrametroConnectionDBException : Exception
    {
        /// <summary>
        /// Constructor with a given message.
        /// </summary>
        /// <param name="message"></param>
        public DrametroConnectionDBException(string message)
            : base(message)
        {
            // do nothing else.
        }

        /// <summary>
        /// Only the message is kept. The original exception is not set as the inner exception.
        /// </summary>
        public DrametroConnectionDBException(Exception e) : base(e.Message)
        {
            //nothing to do
        }

        public DrametroConnectionDBException(Exception e, string message) : 
            base(message + "\n because of " + e.GetType().Name + " : " + e.Message)
        {
            //nothing to do
        }
    }
}
