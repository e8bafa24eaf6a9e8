/*
 * Event data carrying the text that explains why a remoting connection or call failed.
 */
using System;

namespace Priteza.LorleRel.Remoting
{
    public class ConnectingFailEventArgs : EventArgs
    {
        public string Message { get; set; }

        public ConnectingFailEventArgs(string message)
        {
            this.Message = message;
        }
    }
}
