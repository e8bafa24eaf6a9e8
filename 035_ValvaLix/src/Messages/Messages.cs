/*
 * Defines the shared reply types and a shutdown command. Every CommandResponse starts its body
 * with the id of the command it answers. Error replies then carry the exception as a
 * length-prefixed BinaryFormatter blob, read back through a binder that accepts only a narrow set
 * of types. RemoteErrorException is the exception the client throws to report such an error.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace ValvaLix.Messages
{
  [MessageTypeId( 9 )]
  public class ShutdownRenderingServerCommand : Command
  {
    public ShutdownRenderingServerCommand()
    {

    }
    internal ShutdownRenderingServerCommand( BinaryReader d )
      : base( d )
    {

    }
    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
    }
  }

  [MessageTypeId( 2 )]
  public abstract class CommandResponse : Message
  {
    public ulong CommandId { get; private set; }

    protected CommandResponse( BinaryReader reader )
      : base( reader )
    {
      // Read first because the base WriteImpl writes it before any subclass field: 8 bytes at the
      // start of every response body.
      this.CommandId = reader.ReadUInt64();
    }

    protected CommandResponse( Command command )
    {
      this.CommandId = command.Id;
    }
    protected override void WriteImpl( BinaryWriter writer )
    {
      writer.Write( CommandId );
    }
  }

  [MessageTypeId( 3 )]
  public class EmptyOkCommandResponse : CommandResponse
  {
    internal EmptyOkCommandResponse( BinaryReader reader )
      : base( reader )
    { }

    public EmptyOkCommandResponse( Command command )
      : base( command )
    { }

    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
    }
  }

  [MessageTypeId( 4 )]
  public class ErrorCommandResponse : CommandResponse
  {
    public Exception Error { get; private set; }

    internal ErrorCommandResponse( BinaryReader reader )
      : base( reader )
    {
      // The int prefix hands exactly the blob's bytes to the formatter, so nothing after the blob
      // is consumed.
      int l = reader.ReadInt32();
      MemoryStream bodyStream = new MemoryStream( reader.ReadBytes( l ) );
      BinaryFormatter bf = new BinaryFormatter();
      bf.Binder = new ErrorBinder();
      this.Error = (Exception)bf.Deserialize( bodyStream );
    }

    internal sealed class ErrorBinder : SerializationBinder
    {
      /// <summary>
      /// Resolves the name without throwing. It raises SerializationException, and so stops
      /// deserialization, for a name that does not resolve or that names anything other than an
      /// exception, a primitive, a string, an array of these, or the core library's
      /// ListDictionaryInternal, which stores Exception.Data.
      /// </summary>
      public override Type BindToType( string assemblyName, string typeName )
      {
        Type t = Type.GetType( typeName + ", " + assemblyName, false );
        Type e = t;
        while ( e != null && e.IsArray ) e = e.GetElementType();
        if ( e == null || !( typeof( Exception ).IsAssignableFrom( e ) || e.IsPrimitive || e == typeof( string )
             || ( e.Assembly == typeof( object ).Assembly && e.FullName.StartsWith( "System.Collections.ListDictionaryInternal", StringComparison.Ordinal ) ) ) )
          throw new SerializationException( "Type not allowed: " + typeName );
        return t;
      }
    }

    public ErrorCommandResponse( Command commandId, Exception error )
      : base( commandId )
    {
      this.Error = error;
    }

    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      MemoryStream bodyStream = new MemoryStream();
      BinaryFormatter bf = new BinaryFormatter();
      // The exception graph must be serializable. Otherwise Serialize throws, and that exception
      // escapes WriteImpl and WriteMessage.
      bf.Serialize( bodyStream, this.Error );
      var data = bodyStream.ToArray();
      writer.Write( data.Length );
      writer.Write( data );
    }
  }

  [Serializable]
  public class RemoteErrorException : Exception
  {
    public RemoteErrorException( string message, Exception inner )
      : base( message, inner )
    {
    }

    /// <summary>
    /// BinaryFormatter needs this constructor to rebuild the exception when it travels inside an
    /// error reply.
    /// </summary>
    protected RemoteErrorException( System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context )
      : base( info, context )
    { }
  }
}
