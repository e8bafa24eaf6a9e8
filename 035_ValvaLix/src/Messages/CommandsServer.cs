/*
 * Serves commands read from a stream in a loop. Each incoming Command goes to the CommandReceived
 * handler, whose response is written back before the handler's stop flag is checked. With no
 * handler, every command gets an error reply.
 */
using System;
using System.IO;
using System.Threading;
using ValvaLix.Messages.Remoting;

namespace ValvaLix.Messages
{
  public class CommandsServer : IDisposable
  {
    public delegate CommandResponse CommandReceivedHandler( Command command, out bool stop );
    public event CommandReceivedHandler CommandReceived;

    readonly bool ownStream;

    public Stream TransportStream { get; private set; }

    public CommandsServer( Stream transportStream, bool ownStream = false )
    {
      this.TransportStream = transportStream;
      this.ownStream = ownStream;
    }

    public void Run()
    {
      this.Run( new CancellationTokenSource().Token );
    }

    public void Run( CancellationToken cancellationToken )
    {
      // Returns normally only when a handler sets stop. A read cancelled through the token, a
      // frame that is not a Command (the cast fails) or a throwing handler ends the loop with an
      // exception.
      while ( true )
      {
        Command command = (Command)TransportStream.ReadMessage( cancellationToken );

        bool stop;
        CommandResponse response = OnCommandReceived( command, out stop );

        TransportStream.WriteMessage( response );

        if ( stop )
          break;
      }
    }

    CommandResponse OnCommandReceived( Command command, out bool stop )
    {
      var handler = CommandReceived;
      if ( handler != null )
        return handler( command, out stop );
      stop = false;
      return new ErrorCommandResponse( command, new NotSupportedException( "This command is not handled by server." ) );
    }

    public void Dispose()
    {
      // The transport is disposed only when the server was told it owns it.
      if ( ownStream )
        if ( TransportStream != null )
          TransportStream.Dispose();
    }
  }
}
