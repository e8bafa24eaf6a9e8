/*
 * Frames Message objects on a stream and rebuilds them from it. A static constructor finds every
 * Message subclass in the assembly and records its numeric type id and its BinaryReader
 * constructor in two dictionaries. WriteMessage looks the id up by type; ReadMessage looks the
 * type up by id and invokes that constructor on the frame body. Reads go through a wrapper stream
 * that stops waiting on a blocked read when a cancellation token fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ValvaLix.Messages;
using System.IO;

namespace ValvaLix.Messages
{
  static class MessageStreamExtensions
  {
    /// <summary>
    /// Filled once in the static constructor and only read afterwards; the two maps hold the same
    /// pairs in opposite directions.
    /// </summary>
    readonly static Dictionary<Type, MessageInfo> typeIdRegistry = new Dictionary<Type, MessageInfo>();
    readonly static Dictionary<uint, Type> idTypeRegistry = new Dictionary<uint, Type>();

    static MessageStreamExtensions()
    {
      var assembly = typeof( ValvaLix.Messages.Message ).Assembly;

      foreach ( var type in assembly.GetTypes() )
      {
        // Abstract subclasses that carry the attribute are registered too. Message is not a
        // subclass of itself, so its id 0 never enters the maps.
        if ( type.IsSubclassOf( typeof( ValvaLix.Messages.Message ) ) )
        {
          RegisterType( type );
        }
      }
    }

    static void RegisterType( Type type )
    {
      // Looks for a non-public instance constructor taking a single BinaryReader; protected and
      // internal ones both qualify. A type without one makes the static constructor throw, after
      // which every use of these extensions fails with TypeInitializationException.
      var ctor = type.GetConstructor( BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof( BinaryReader ) }, new ParameterModifier[0] );
      if ( ctor == null )
        throw new ArgumentException( "Type " + type.Name + " does not have constructor taking BinaryReader as argument" );

      MessageTypeIdAttribute id = null;
      // Attributes are read without inheritance, so each subclass needs its own MessageTypeId even
      // when its base has one.
      foreach ( var attribute in type.GetCustomAttributes( false ) )
      {
        id = attribute as MessageTypeIdAttribute;
        if ( id != null )
          break;
      }
      if ( id == null )
        throw new ArgumentException( "Type " + type.Name + "  does not have Id attribute." );

      // Two types sharing an id fail registration rather than one replacing the other.
      if ( idTypeRegistry.ContainsKey( id.Id ) )
        throw new ArgumentException( "Id for type " + type.Name + "  already registered." );

      typeIdRegistry.Add( type, new MessageInfo() { Constructor = ctor, Id = id.Id } );
      idTypeRegistry.Add( id.Id, type );
    }

    static uint GetTypeId( Type type )
    {
      MessageInfo mi;
      // An unregistered type throws KeyNotFoundException from the dictionary indexer.
      mi = typeIdRegistry[type];
      return mi.Id;
    }

    static Type GetIdType( uint id )
    {
      Type type = idTypeRegistry[id];
      return type;
    }
    static ValvaLix.Messages.Message ConstructType( BinaryReader reader, Type type )
    {
      return (Message)typeIdRegistry[type].Constructor.Invoke( new object[] { reader } );
    }
    struct MessageInfo
    {
      public System.Reflection.ConstructorInfo Constructor;
      public uint Id;
    }

    public static void WriteMessage( this Stream stream, ValvaLix.Messages.Message message, bool flush = true )
    {
      MemoryStream bodyStream = new MemoryStream();
      var bodyWriter = new BinaryWriter( bodyStream );
      message.Write( bodyWriter );

      MemoryStream messageStream = new MemoryStream();
      var messageWriter = new BinaryWriter( messageStream );
      // Frame layout: uint length, uint type id, body. The length counts the id's 4 bytes plus the
      // body but not itself, so a 12-byte body gives length 16 and a 20-byte frame.
      messageWriter.Write( (uint)( bodyStream.Length + 4 ) );
      messageWriter.Write( GetTypeId( message.GetType() ) );
      messageWriter.Write( bodyStream.ToArray() );

      byte[] data = messageStream.ToArray();

      // The whole frame is built in memory first and then written in a single Write call.
      stream.Write( data, 0, data.Length );

      if ( flush )
        stream.Flush();
    }

    public static Message ReadMessage( this Stream stream, CancellationToken cancellationToken )
    {
      var reader = new BinaryReader( new StreamAutoCancelRead( stream, cancellationToken ) );

      uint length = reader.ReadUInt32();
      // ReadBytes returns fewer bytes than asked if the stream ends early; reading past the end of
      // that shorter buffer then throws EndOfStreamException.
      var reader2 = new BinaryReader( new MemoryStream( reader.ReadBytes( (int)length ) ) );

      uint typeId = reader2.ReadUInt32();
      // An id with no registered type throws KeyNotFoundException.
      Type type = GetIdType( typeId );
      // Exceptions thrown by the message constructor arrive wrapped in TargetInvocationException,
      // as with any reflective Invoke.
      return ConstructType( reader2, type );
    }


    /// <summary>
    /// Forwards every member to the wrapped stream except Read, which it makes cancellable.
    /// </summary>
    class StreamAutoCancelRead : Stream
    {
      readonly Stream stream;
      readonly CancellationToken readCancellationToken;

      public StreamAutoCancelRead( Stream stream, CancellationToken readCancellationToken )
      {
        this.stream = stream;
        this.readCancellationToken = readCancellationToken;
      }

      public override void Flush()
      {
        stream.Flush();
      }

      public override long Seek( long offset, SeekOrigin origin )
      {
        return stream.Seek( offset, origin );
      }

      public override void SetLength( long value )
      {
        stream.SetLength( value );
      }

      public override int Read( byte[] buffer, int offset, int count )
      {
        // The inner read runs asynchronously so that the wait, not the read, observes the token.
        // Wait throws OperationCanceledException once the token is cancelled, and the check after
        // it also catches a cancellation that lands just as the read completes.
        var task = Task<int>.Factory.FromAsync( stream.BeginRead, stream.EndRead, buffer, offset, count, null );
        task.Wait( readCancellationToken );
        readCancellationToken.ThrowIfCancellationRequested();
        return task.Result;
      }

      public override void Write( byte[] buffer, int offset, int count )
      {
        stream.Write( buffer, offset, count );
      }

      public override bool CanRead
      {
        get { return stream.CanRead; }
      }

      public override bool CanSeek
      {
        get { return stream.CanSeek; }
      }

      public override bool CanWrite
      {
        get { return stream.CanWrite; }
      }

      public override long Length
      {
        get { return stream.Length; }
      }

      public override long Position
      {
        get { return stream.Position; }
        set { stream.Position = value; }
      }
    }
  }
}
