/*
 * Defines the three messages of the interface-based remote call protocol. DoHandshakeCommand
 * describes an interface as a type name plus one descriptor per method, so both ends can compare
 * what they expose. InvokeMethodCommand carries a method name and its already-serialized arguments
 * as byte arrays. InvokeMethodCommandResponse carries the serialized return value and, when the
 * call failed, the exception as a BinaryFormatter blob. Each read constructor consumes fields in
 * exactly the order its WriteImpl emits them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValvaLix.Messages.Remoting
{
  [MessageTypeId( 2012 )]
  public class DoHandshakeCommand : Command
  {
    /// <summary>
    /// Holds one method's name, return type name and parameter type names as strings. The
    /// constructor copies the parameter list, so the caller's later changes to it don't show here.
    /// </summary>
    public class MethodDescriptor
    {
      public readonly string Name;
      public readonly string ReturnTypeName;
      readonly List<string> parametersTypeNames;

      public ReadOnlyCollection<string> ParametersTypeNames
      {
        get
        {
          return parametersTypeNames.AsReadOnly();
        }
      }

      public MethodDescriptor( string name, string returnTypeName, IEnumerable<string> parametersTypeNames )
      {
        this.Name = name;
        this.ReturnTypeName = returnTypeName;
        this.parametersTypeNames = new List<string>( parametersTypeNames );
      }

      internal void Write( BinaryWriter writer )
      {
        // Layout: length-prefixed name, then return type name, then an int count, then each
        // parameter type name. A null string makes BinaryWriter.Write throw ArgumentNullException.
        writer.Write( Name );
        writer.Write( ReturnTypeName );
        writer.Write( parametersTypeNames.Count );
        for ( int i = 0; i < parametersTypeNames.Count; i++ )
          writer.Write( parametersTypeNames[i] );
      }

      internal static MethodDescriptor Read( BinaryReader reader )
      {
        string name = reader.ReadString();
        string returnTypeName = reader.ReadString();
        // The count is used as read; a negative value yields no parameters.
        int c = reader.ReadInt32();
        List<string> parametersTypeNames = new List<string>();
        for ( int i = 0; i < c; i++ )
          parametersTypeNames.Add( reader.ReadString() );

        return new MethodDescriptor( name, returnTypeName, parametersTypeNames );
      }
    }

    public readonly string TypeName;
    readonly List<MethodDescriptor> methodDescriptors;

    public ReadOnlyCollection<MethodDescriptor> MethodDescriptors
    {
      get { return methodDescriptors.AsReadOnly(); }
    }

    public DoHandshakeCommand( string typeName, List<MethodDescriptor> methodDescriptors )
    {
      this.TypeName = typeName;
      this.methodDescriptors = methodDescriptors;
    }

    internal DoHandshakeCommand( BinaryReader d )
      : base( d )
    {
      this.TypeName = d.ReadString();
      // A descriptor count, then that many descriptors, mirroring WriteImpl.
      var c = d.ReadInt32();
      methodDescriptors = new List<MethodDescriptor>();
      for ( int i = 0; i < c; i++ )
        methodDescriptors.Add( MethodDescriptor.Read( d ) );
    }

    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      writer.Write( TypeName );
      writer.Write( methodDescriptors.Count );
      for ( int i = 0; i < methodDescriptors.Count; i++ )
        methodDescriptors[i].Write( writer );
    }
  }

  [MessageTypeId( 2013 )]
  public class InvokeMethodCommand : Command
  {
    public string MethodName { get; private set; }

    readonly List<byte[]> arguments;

    public ReadOnlyCollection<byte[]> Arguments
    {
      get { return arguments.AsReadOnly(); }
    }

    public InvokeMethodCommand( string methodName, IEnumerable<byte[]> arguments )
    {
      this.MethodName = methodName;
      this.arguments = new List<byte[]>( arguments );
    }

    internal InvokeMethodCommand( BinaryReader d )
      : base( d )
    {
      this.MethodName = d.ReadString();
      // Each argument is an int length followed by its bytes; zero-length arguments round-trip as
      // empty arrays.
      int l = d.ReadInt32();
      arguments = new List<byte[]>( l );
      for ( int i = 0; i < l; i++ )
      {
        int c = d.ReadInt32();
        byte[] bytes = d.ReadBytes( c );
        arguments.Add( bytes );
      }
    }

    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      writer.Write( MethodName );
      writer.Write( arguments.Count );
      for ( int i = 0; i < arguments.Count; i++ )
      {
        writer.Write( arguments[i].Length );
        writer.Write( arguments[i] );
      }
    }
  }

  [MessageTypeId( 2014 )]
  public class InvokeMethodCommandResponse : CommandResponse
  {
    public byte[] Response { get; private set; }
    public Exception Error { get; private set; }
    public bool HasFaulted { get { return Error != null; } }


    public InvokeMethodCommandResponse( InvokeMethodCommand command, byte[] response, Exception error )
      : base( command )
    {
      this.Error = error;
      // A null response becomes an empty array, so WriteImpl can always write its length. An error
      // and an empty response can coexist.
      this.Response = response ?? new byte[0];
    }

    internal InvokeMethodCommandResponse( BinaryReader d )
      : base( d )
    {
      int rl = d.ReadInt32();
      this.Response = d.ReadBytes( rl );
      // This flag, written from HasFaulted, decides whether an error blob follows; false leaves
      // Error null.
      bool hasFaulted = d.ReadBoolean();
      if ( hasFaulted )
      {
        int l = d.ReadInt32();
        BinaryFormatter bf = new BinaryFormatter();
        // Uses the same restricted binder as ErrorCommandResponse.
        bf.Binder = new ErrorCommandResponse.ErrorBinder();
        MemoryStream stream = new MemoryStream( d.ReadBytes( l ) );
        object error = bf.Deserialize( stream );
        Error = (Exception)error;
      }
    }

    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      writer.Write( Response.Length );
      writer.Write( Response );
      writer.Write( HasFaulted );
      if ( HasFaulted )
      {
        MemoryStream stream = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize( stream, Error );
        // The length is cast to int for the prefix, and the reader expects exactly these bytes
        // next.
        writer.Write( (int)stream.Length );
        writer.Write( stream.ToArray() );
      }
    }
  }
}
