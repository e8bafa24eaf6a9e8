#region Using Directives

using System.Collections.Generic;
using System.Linq;

#endregion

/*! \internal
  \addtogroup XmlSerialization
  \{
*/

namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  ///   Dictionary implementation that allows itself to be serialized and de-serialized
  ///   to XML. Only remark is that both, <typeparamref name="TKey" /> and
  ///   <typeparamref name="TValue" /> must also implement <see cref="IXmlSerializable" />.
  /// </summary>
  /// <typeparam name="TKey">Type of keys in this dictionary.</typeparam>
  /// <typeparam name="TValue">Type of values in this dictionary.</typeparam>
  public class XmlDictionary<TKey, TValue>
    : Dictionary<TKey, TValue>, IXmlSerializable
    where TKey : IXmlSerializable
    where TValue : IXmlSerializable
  {
    #region Public methods

    /// <summary>
    ///   Initializes a new instance of the
    ///   <see cref="XmlDictionary{TKey,TValue}" /> class.
    /// </summary>
    public XmlDictionary()
    { }

    /// <summary>
    ///   Initializes a new instance of the
    ///   <see cref="XmlDictionary{TKey,TValue}" /> class.
    /// </summary>
    /// <param name="capacity"> Capacity of this dictionary. </param>
    public XmlDictionary( int capacity )
      : base( capacity )
    { }

    /// <summary>
    ///   Initializes a new instance of the
    ///   <see cref="XmlDictionary{TKey,TValue}" /> class.
    /// </summary>
    /// <param name="dictionary"> Initial contents for the dictionary. </param>
    public XmlDictionary( IDictionary<TKey, TValue> dictionary )
      : base( dictionary )
    { }

    /// <summary>
    ///   Creates the object from the XML represented by a deserialization info
    /// </summary>
    /// <param name="info">Information describing the deserialization parameter</param>
    /// <returns>Pointer to the object created from the XML</returns>
    public static XmlDictionary<TKey, TValue> FromXml( XmlDeserializationInfo info )
    {
      // Add throws ArgumentException when two stored items share a key under the key type's
      // equality.
      XmlDictionary<TKey, TValue> result = new XmlDictionary<TKey, TValue>();

      foreach ( XmlKeyValuePair pair in info.GetCustomElements<XmlKeyValuePair>( XML_NODE_ITEM ) )
      {
        result.Add( pair.Key, pair.Value );
      }

      return result;
    }

    /// <summary>
    ///   Serializes the object to XML
    /// </summary>
    /// <param name="info">Serialization information</param>
    public void ToXml( XmlSerializationInfo info )
    {
      // Each entry becomes one "Item" element holding "Key" and "Value" children, matching what
      // FromXml reads.
      info.AddCustomElements( XML_NODE_ITEM,
        from keyValuePair in this
        select new XmlKeyValuePair( keyValuePair.Key, keyValuePair.Value ) );
    }

    #endregion

    #region XmlKeyValuePair helper class

    private sealed class XmlKeyValuePair : IXmlSerializable
    {
      #region Properties

      public TKey Key
      {
        get; private set; 
        
      }

      public TValue Value
      {
        get; private set; 
        
      }

      #endregion
      
      #region Private constructor

      /// <summary>
      /// Lets FromXml create an empty pair and fill both properties through the object initializer.
      /// </summary>
      private XmlKeyValuePair()
      { }
      
      #endregion

      #region Creation from XML

      public XmlKeyValuePair( TKey key, TValue value )
      {
        Key = key;
        Value = value;
      }

      public static XmlKeyValuePair FromXml( XmlDeserializationInfo info )
      {
        // A missing Key or Value child leaves default(TKey) or default(TValue), so a null key
        // makes the dictionary Add throw.
        XmlKeyValuePair result = new XmlKeyValuePair
          {
            Key = info.GetCustomElement( XML_ELEMENT_KEY, default( TKey ) ),
            Value = info.GetCustomElement( XML_ELEMENT_VALUE, default( TValue ) )
          };
        return result;
      }

      #endregion

      #region Serialization to XML

      public void ToXml( XmlSerializationInfo info )
      {
        info.AddCustomElement( XML_ELEMENT_KEY, Key );
        info.AddCustomElement( XML_ELEMENT_VALUE, Value );
      }

      #endregion

      private const string XML_ELEMENT_KEY = "Key";
      private const string XML_ELEMENT_VALUE = "Value";
    }

    #endregion

    private const string XML_NODE_ITEM = "Item";
  }
}

/*! \} */
