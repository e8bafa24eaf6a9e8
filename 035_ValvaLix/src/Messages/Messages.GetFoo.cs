/*
 * Defines a command carrying one int and its response carrying one int; each writes and reads its
 * fields in the same order.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


namespace ValvaLix.Messages
{
  [MessageTypeId( 5 )]
  public class GetFooCommand : Command
  {
    public GetFooCommand( int bar )
    {
      Bar = bar;
    }
    /// <summary>
    /// The base reader constructor runs first, so Bar is read only after the base fields. This
    /// matches WriteImpl, which writes the base fields before Bar.
    /// </summary>
    internal GetFooCommand( BinaryReader d )
      : base( d )
    {
      Bar = d.ReadInt32();
    }
    public int Bar { get; private set; }
    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      writer.Write( Bar );
    }
  }

  [MessageTypeId( 6 )]
  public class GetFooCommandResponse : CommandResponse
  {
    internal GetFooCommandResponse( BinaryReader d )
      : base( d )
    {
      Foo = d.ReadInt32();
    }

    /// <summary>
    /// The base constructor copies the given command's Id into CommandId.
    /// </summary>
    public GetFooCommandResponse( Command commandId, int foo )
      : base( commandId )
    {
      Foo = foo;
    }

    public int Foo { get; private set; }
    protected override void WriteImpl( BinaryWriter writer )
    {
      base.WriteImpl( writer );
      writer.Write( Foo );
    }
  }
}
