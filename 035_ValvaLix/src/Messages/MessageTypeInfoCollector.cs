/*
 * Declares the attribute that gives each message class its wire type id, and the abstract Message
 * base, whose Write hands serialization to each subclass's WriteImpl.
 */
using System;
using System.IO;
using ValvaLix.Messages;

namespace ValvaLix.Messages
{
  [AttributeUsage( AttributeTargets.Class )]
  public class MessageTypeIdAttribute : Attribute
  {
    public MessageTypeIdAttribute( uint id )
    {
      this.Id = id;
    }

    public uint Id { get; private set; }
  }

  [MessageTypeId( 0 )]
  public abstract class Message
  {
    internal void Write( BinaryWriter writer )
    {
      WriteImpl( writer );
    }
    protected abstract void WriteImpl( BinaryWriter writer );

    protected Message() { }
    protected Message( BinaryReader reader ) { }
  }
}
