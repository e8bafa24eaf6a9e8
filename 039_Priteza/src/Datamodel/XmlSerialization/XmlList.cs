#region Using Directives

using System.Collections.Generic;

#endregion

/*! \internal
  \addtogroup Datamodel
  \{
*/

namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  ///   List that also implements <see cref="IXmlSerializable"/> interface, that allows it's serialization and deserialization to Xml.
  /// </summary>
  /// <typeparam name="T">
  ///   Type of contents of the list.
  ///   Note that this type must implement IXmlSerializable interface.
  /// </typeparam>
  public sealed class XmlList<T> : List<T>, IXmlSerializable
    where T: IXmlSerializable
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlList{T}"/> list class.
    /// </summary>
    public XmlList()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlList{T}"/> list class.
    /// </summary>
    /// <param name="capacity">The capacity initial capacity.</param>
    public XmlList( int capacity )
      : base( capacity )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlList{T}"/> list class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    public XmlList( IEnumerable<T> collection )
      : base( collection )
    {
    } 

    #region Serialization/Deserialization

    public static XmlList<T> FromXml( XmlDeserializationInfo info )
    {
      XmlList<T> newList = new XmlList<T>();

      // Items are read lazily and consumed at once by AddRange, before anything else can move the
      // working node.
      IEnumerable<T> collection = info.GetCustomElements<T>( XML_NODE_ITEM );
      newList.AddRange( collection );

      return newList;
    }

    public void ToXml( XmlSerializationInfo info )
    {
      // A null item makes AddCustomElement throw ArgumentNullException, so lists with null entries
      // cannot be written.
      info.AddCustomElements( XML_NODE_ITEM, this );
    }

    #endregion

    private const string XML_NODE_ITEM = "Item";
  }
}

/*! \} */
