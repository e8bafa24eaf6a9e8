using System.Xml;
using System.IO;
namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  ///   Class providing method for Xml serialization/deserialization.
  /// </summary>
  public static class XmlSerializer
  {
    /// <summary>
    ///   Serializes specified object to Xml.
    /// </summary>
    /// <param name="rootName">Name of the root of Xml subtree representing serialized object.</param>
    /// <param name="obj">Object to be serialized.</param>
    /// <returns> A <see cref="System.Xml.XmlDocument"/> containing serialized object.</returns>
    public static XmlDocument Serialize(string rootName, IXmlSerializable obj)
    {
      XmlSerializationInfo info = new XmlSerializationInfo(rootName, obj);
      // The check runs after the info constructor has already asked for the type id, so a type
      // that cannot be serialized may fail there first.
      XmlSerializationUtils.CheckType(obj.GetType());
      obj.ToXml(info);
      return info.XmlDocument;
    }

    public static string SerializeToString( string rootName, IXmlSerializable obj )
    {
      string xml;
      Serialize( rootName, obj, out xml );
      return xml;
    }

    public static void Serialize( string rootName, IXmlSerializable obj, out string xml )
    {
      // XmlTextWriter writes without indentation and without an XML declaration, since only the
      // document's nodes are written.
      using ( StringWriter sw = new StringWriter() )
      using ( System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter( sw ) )
      {
        Serialize( rootName, obj ).WriteTo( xw );
        xml = sw.ToString();
      }
    }

    /// <summary>
    ///   Deserializes an object from specified Xml.
    /// </summary>
    /// <param name="xml">Xml containing the serialized object.</param>
    /// <param name="rootName">Name of the root of Xml subtree representing serialized object.</param>
    /// <typeparam name="T">Type of deserialized object.</typeparam>
    /// <returns>Deserialized object of type <typeparamref name="T"/>, or the default value if the element rootName doesn't exist.</returns>
    public static T Deserialize<T>( string xml, string rootName )
      where T : IXmlSerializable
    {
      XmlDeserializationInfo info = new XmlDeserializationInfo( xml );
      // A missing root element returns null, so for a value type T the cast throws instead of
      // returning default(T).
      return (T)info.GetCustomElement( rootName, default(T) );
    }
  }
}
