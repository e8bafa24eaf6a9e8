/*
 * Sends one command over a stream and waits for its reply. SendCommand writes the framed command
 * with WriteMessage, reads the next frame with ReadMessage, and turns a non-response or an error
 * reply into an exception.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ValvaLix.Messages.Remoting;

namespace ValvaLix.Messages
{
  public class CommandsClient
  {
    public Stream TransportStream { get; private set; }

    public CommandsClient( Stream transportStream )
    {
      this.TransportStream = transportStream;
    }

    public CommandResponse SendCommand( Command command )
    {
      // The lock keeps each write together with its read, so callers on different threads cannot
      // take each other's replies.
      lock ( this )
      {
        TransportStream.WriteMessage( command );
        CancellationTokenSource cts = new CancellationTokenSource();
        Message msg = TransportStream.ReadMessage( cts.Token );

        CommandResponse response = msg as CommandResponse;
        if ( response == null )
          throw new System.InvalidOperationException();

        // ErrorCommandResponse is itself a CommandResponse, so it passes the check above and is
        // caught here.
        ErrorCommandResponse ecr = msg as ErrorCommandResponse;
        if ( ecr != null )
          throw new RemoteErrorException( "Error was returned by server.", ecr.Error );

        return response;
      }
    }
  }
}
