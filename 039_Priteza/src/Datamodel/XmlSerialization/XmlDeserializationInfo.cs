/*
 * Reads values back out of a parsed XML document for objects rebuilt through static FromXml
 * methods, using a cursor node that every getter reads relative to. The cursor starts at the
 * document itself, so the first custom-element lookup finds the root element by name. Each
 * custom-element read works in four steps: it moves the cursor onto the child, resolves the
 * concrete type through XmlSerializationUtils (from the "type" attribute when the type uses
 * virtual construction), calls that type's FromXml with this same instance, and then restores the
 * cursor in a finally block. Nested FromXml calls therefore each see their own element. The
 * children of nodes with more than 50 children are indexed by name in a shared per-node map.
 */
#region Using Directives

using System.Xml;
using System.Globalization;
using System.Collections.Generic;

#endregion

/*! \internal
  \addtogroup XmlSerialization
  \{
*/

namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  ///   Provides information required when deserializing instances of classes implementing <see cref="IXmlSerializable"/> interface.
  /// </summary>
  public sealed class XmlDeserializationInfo
  {
    /// <summary>
    ///   Initializes a new instance of the class.
    /// </summary>
    /// <param name="xml">XML string containing the serialized object</param>
    /// <exception cref="System.Xml.XmlException">An error parsing the XML occured.</exception>
    public XmlDeserializationInfo(string xml)
    {
      m_xmlDocument = new XmlDocument();
      // With the resolver left null, LoadXml does not fetch external resources such as DTDs that
      // the XML names; parse errors surface from LoadXml as XmlException.
      m_xmlDocument.XmlResolver = null;
      m_xmlDocument.LoadXml(xml);

      // Starting at the document node means a lookup by name first matches the root element, which
      // is how XmlSerializer.Deserialize finds rootName.
      m_currentWorkingXmlNode = m_xmlDocument;

      // The map is keyed by node reference and filled only when descending into a node with more
      // than 50 children; entries are never removed.
      m_nodeMaps = new Dictionary<XmlNode, Dictionary<string, XmlNode>>();
    }

    /// <summary>
    ///   Returns enumeration element value with specified name
    /// </summary>
    /// <typeparam name="T">Enumeration element's type.</typeparam>
    /// <param name="name">Name of element</param>
    /// <param name="defValue">Value to be returned if the element doesn't exist.</param>
    /// <returns>Enumeration element value with specified name or <paramref name="defValue"/> if the element doesn't exist.</returns>
    public T GetEnumerationElement<T>( string name, T defValue )
      where T : struct
    {
      // The default is turned into its member name and parsed back, so a missing element returns
      // defValue. An element whose text names no member makes Enum.Parse throw ArgumentException.
      return (T)System.Enum.Parse( typeof(T), GetStringElement( name, defValue.ToString() ) );
    }

    /// <summary>
    ///   Returns enumeration element value with specified name
    /// </summary>
    /// <param name="name">Name of element</param>
    /// <param name="enumType">Enumeration element's type.</param>
    /// <returns>Enumeration element value with specified name.</returns>
    /// <exception cref="System.ArgumentException">Element <paramref name="name"/> of <paramref name="enumType"/> doesn't exist.</exception>
    public object GetEnumerationElement( string name, System.Type enumType )
    {
      // A missing element passes an empty string, which Enum.Parse rejects with ArgumentException,
      // so this overload needs the element to be present.
      return System.Enum.Parse( enumType, GetStringElement( name, string.Empty ) );
    }

    /// <summary>
    ///   Gets the element's value. 
    /// </summary>
    /// <param name="name">Name of the element</param>
    /// <param name="defValue">Default value to be returned if the element doesn't exist</param>
    /// <returns>
    ///   Elements's value. If element doesn't exists returns <paramref name="defValue"/>
    /// </returns>
    public bool GetBooleanElement( string name, bool defValue )
    {
      // The indexer returns the first direct child element with this name; only absence yields the
      // default, and empty text still goes to the parser.
      if ( m_currentWorkingXmlNode[name] == null )
      {
        return defValue;
      }

      // bool.Parse accepts "True" or "False" in any case with surrounding whitespace; any other
      // text throws FormatException.
      return bool.Parse( m_currentWorkingXmlNode[name].InnerText );
    }

    public int GetIntegerElement( string name, int defValue )
    {
      if ( m_currentWorkingXmlNode[name] == null )
      {
        return defValue;
      }

      // The invariant culture matches the invariant ToString used on the writing side; text
      // outside the Int32 range throws OverflowException.
      return int.Parse( m_currentWorkingXmlNode[name].InnerText, CultureInfo.InvariantCulture );
    }

    public float GetFloatElement( string name, float defValue )
    {
      if ( m_currentWorkingXmlNode[name] == null )
      {
        return defValue;
      }

      // Invariant parsing reads "1.5" the same way even when the current culture uses a comma as
      // the decimal separator.
      return float.Parse( m_currentWorkingXmlNode[name].InnerText, CultureInfo.InvariantCulture );
    }

    public string GetStringElement( string name, string defValue )
    {
      if ( m_currentWorkingXmlNode[name] == null )
      {
        return defValue;
      }

      // InnerText joins all descendant text of the element, not only its direct text.
      return m_currentWorkingXmlNode[name].InnerText;
    }

    public string GetStringAttribute( string name, string defValue )
    {
      // Attributes come from the cursor, so these getters read the element that the current
      // FromXml is building.
      if ( m_currentWorkingXmlNode.Attributes[name] == null )
      {
        return defValue;
      }

      return m_currentWorkingXmlNode.Attributes[name].InnerText;
    }

    public bool GetBooleanAttribute( string name, bool defValue )
    {
      if ( m_currentWorkingXmlNode.Attributes[name] == null )
      {
        return defValue;
      }

      return bool.Parse( m_currentWorkingXmlNode.Attributes[name].Value );
    }

    public uint GetUIntegerAttribute( string name, uint defaultValue )
    {
      if ( m_currentWorkingXmlNode.Attributes[name] == null )
      {
        return defaultValue;
      }

      // Negative text such as "-1" throws OverflowException, because uint.Parse does not accept a
      // sign for a negative value.
      return uint.Parse( m_currentWorkingXmlNode.Attributes[name].Value, CultureInfo.InvariantCulture );
    }

    public object GetCustomElement( string name, System.Type objectType )
    {
      XmlNode node;

      // If an earlier descent indexed the cursor node, only the map decides; otherwise the indexer
      // scans for the first child with that name.
      if ( m_nodeMaps.ContainsKey( m_currentWorkingXmlNode ) )
      {
        if ( m_nodeMaps[m_currentWorkingXmlNode].ContainsKey( name ) )
        {
          node = m_nodeMaps[m_currentWorkingXmlNode][name];
        }
        else
        {
          node = null;
        }
      }
      else
      {
        node = m_currentWorkingXmlNode[name];
      }

      if ( node == null )
      {
        // A missing element yields null rather than an exception.
        return null;
      }

      XmlNode prevNode = m_currentWorkingXmlNode;
      m_currentWorkingXmlNode = node;

      // This is optimization that allow fast lookup in huge xmls.
      if ( m_currentWorkingXmlNode.ChildNodes.Count > 50 )
      {
        // Indexing starts at 51 children, not at 50. Later lookups inside this node's FromXml then
        // use the map instead of scanning. Descending into the same node again rebuilds its map.
        m_nodeMaps[m_currentWorkingXmlNode] = new Dictionary<string, XmlNode>();

        foreach ( XmlNode childNode in m_currentWorkingXmlNode.ChildNodes )
        {
          m_nodeMaps[m_currentWorkingXmlNode][childNode.Name] = childNode;
        }
      }

      if ( XmlSerializationUtils.HasVirtualConstruction( objectType ) )
      {
        // A virtual-construction element must carry the "type" attribute that XmlSerializationInfo
        // writes; without it ArgumentException is thrown before any FromXml runs.
        XmlAttribute attr = m_currentWorkingXmlNode.Attributes["type"];
        if ( attr == null )
        {
          throw new System.ArgumentException();
        }

        // The hierarchy's GetTypeFromStringId maps the id to the concrete type, so objectType may
        // become a subclass of the requested type.
        objectType = XmlSerializationUtils.InvokeStringIdToTypeMethod( objectType, attr.Value );
      }

      try
      {
        // FromXml receives this same instance, and all its reads are relative to node.
        object result = XmlSerializationUtils.InvokeStaticConstructionMethod( this, objectType );
        return result;
      }

      finally
      {
        // Restoring the cursor even on exceptions keeps later reads in the caller's FromXml
        // pointed at the parent element.
        m_currentWorkingXmlNode = prevNode;
      }
    }

    /// <summary>
    /// Pairs an element's local name with the object built from it; GetAllCustomElements yields
    /// these.
    /// </summary>
    public class DeserializedCustomElement<T> where T : IXmlSerializable
    {
      public readonly string ElementName;
      public readonly T Value;

      public DeserializedCustomElement( string elementName, T value )
      {
        ElementName = elementName;
        Value = value;
      }
    }

    /// <summary>
    /// Works like the untyped overload, but returns defValue for a missing element and casts the
    /// FromXml result to T.
    /// </summary>
    public T GetCustomElement<T>( string name, T defValue )
      where T : IXmlSerializable
    {
      XmlNode node;

      if ( m_nodeMaps.ContainsKey( m_currentWorkingXmlNode ) )
      {
        if ( m_nodeMaps[m_currentWorkingXmlNode].ContainsKey( name ) )
        {
          node = m_nodeMaps[m_currentWorkingXmlNode][name];
        }
        else
        {
          node = null;
        }
      }
      else
      {
        node = m_currentWorkingXmlNode[name];
      }

      if ( node == null )
      {
        return defValue;
      }

      XmlNode prevNode = m_currentWorkingXmlNode;
      m_currentWorkingXmlNode = node;

      // This is optimization that allow fast lookup in huge xmls.
      if ( m_currentWorkingXmlNode.ChildNodes.Count > 50 )
      {
        m_nodeMaps[m_currentWorkingXmlNode] = new Dictionary<string, XmlNode>();

        foreach ( XmlNode childNode in m_currentWorkingXmlNode.ChildNodes )
        {
          m_nodeMaps[m_currentWorkingXmlNode][childNode.Name] = childNode;
        }
      }

      System.Type objectType = typeof( T );

      if ( XmlSerializationUtils.HasVirtualConstruction( objectType ) )
      {
        XmlAttribute attr = m_currentWorkingXmlNode.Attributes["type"];
        if ( attr == null )
        {
          throw new System.ArgumentException();
        }

        objectType = XmlSerializationUtils.InvokeStringIdToTypeMethod( objectType, attr.Value );
      }

      try
      {
        T result = (T)XmlSerializationUtils.InvokeStaticConstructionMethod( this, objectType );
        return result;
      }
      finally
      {
        m_currentWorkingXmlNode = prevNode;
      }
    }

    /// <summary>
    /// This method runs lazily: the cursor is read at the first MoveNext, not at call time, so the
    /// result must be enumerated while the caller's element is still current, as XmlList.FromXml
    /// does with AddRange. Between items, the cursor stays on the yielded child until the next
    /// MoveNext or disposal runs the finally block, so any other read during enumeration targets
    /// that child. Only direct children are scanned; the name map is not used.
    /// </summary>
    public IEnumerable<T> GetCustomElements<T>( string name )
      where T : IXmlSerializable
    {
      foreach ( XmlNode node in m_currentWorkingXmlNode.ChildNodes )
      {
        // The comparison uses the qualified Name, so "Item" does not match "ns:Item".
        if ( node.Name != name )
        {
          continue;
        }

        XmlNode previousWorkingNode = m_currentWorkingXmlNode;
        m_currentWorkingXmlNode = node;

        try
        {
          // This is optimization that allow fast lookup in huge xmls.
          if ( m_currentWorkingXmlNode.ChildNodes.Count > 50 )
          {
            m_nodeMaps[m_currentWorkingXmlNode] = new Dictionary<string, XmlNode>();

            foreach ( XmlNode childNode in m_currentWorkingXmlNode.ChildNodes )
            {
              m_nodeMaps[m_currentWorkingXmlNode][childNode.Name] = childNode;
            }
          }

          System.Type objectType = typeof( T );

          if ( XmlSerializationUtils.HasVirtualConstruction( objectType ) )
          {
            XmlAttribute attr = m_currentWorkingXmlNode.Attributes["type"];
            if ( attr == null )
            {
              throw new System.ArgumentException();
            }

            objectType = XmlSerializationUtils.InvokeStringIdToTypeMethod( objectType, attr.Value );

            if ( !typeof( T ).IsAssignableFrom( objectType ) )
            {
              // A resolved type that is not assignable to T is skipped rather than failing, and
              // the finally block still restores the cursor.
              continue;
            }
          }

          T result = (T)XmlSerializationUtils.InvokeStaticConstructionMethod( this, objectType );
          yield return result;
        }
        finally
        {
          m_currentWorkingXmlNode = previousWorkingNode;
        }
      }
    }

    /// <summary>
    /// Tries every direct child regardless of its name, with the same lazy cursor rules as
    /// GetCustomElements.
    /// </summary>
    public IEnumerable<DeserializedCustomElement<T>> GetAllCustomElements<T>()
      where T : IXmlSerializable
    {
      foreach ( XmlNode node in m_currentWorkingXmlNode.ChildNodes )
      {
        XmlNode previousWorkingNode = m_currentWorkingXmlNode;
        m_currentWorkingXmlNode = node;

        try
        {
          // This is optimization that allow fast lookup in huge xmls.
          if ( m_currentWorkingXmlNode.ChildNodes.Count > 50 )
          {
            m_nodeMaps[m_currentWorkingXmlNode] = new Dictionary<string, XmlNode>();

            foreach ( XmlNode childNode in m_currentWorkingXmlNode.ChildNodes )
            {
              m_nodeMaps[m_currentWorkingXmlNode][childNode.Name] = childNode;
            }
          }

          System.Type objectType = typeof( T );

          if ( XmlSerializationUtils.HasVirtualConstruction( objectType ) )
          {
            XmlAttribute attr = m_currentWorkingXmlNode.Attributes["type"];
            if ( attr == null )
            {
              throw new System.ArgumentException();
            }

            objectType = XmlSerializationUtils.InvokeStringIdToTypeMethod( objectType, attr.Value );

            if ( !typeof( T ).IsAssignableFrom( objectType ) )
            {
              continue;
            }
          }

          T result = (T)XmlSerializationUtils.InvokeStaticConstructionMethod( this, objectType );
          // LocalName drops any namespace prefix from the reported name.
          yield return new DeserializedCustomElement<T>( node.LocalName, result );
        }
        finally
        {
          m_currentWorkingXmlNode = previousWorkingNode;
        }
      }
    }

    public string GetStringContent() 
    { 
      // This returns the text of the cursor node itself, for types whose FromXml reads element
      // content rather than children.
      return m_currentWorkingXmlNode.InnerText; 
    }

    public bool GetBooleanContent() 
    {
      return bool.Parse( GetStringContent() ); 
    }

    public float GetFloatContent()
    {
      return float.Parse( GetStringContent(), CultureInfo.InvariantCulture ); 
    }

    public T GetEnumerationAttribute<T>( string name, T defValue )
      where T : struct
    {
      // Uses the same name round-trip fallback as GetEnumerationElement, here for attributes.
      return (T)System.Enum.Parse( typeof(T), GetStringAttribute( name, defValue.ToString() ) );
    }
    
    private readonly Dictionary<XmlNode, Dictionary<string, XmlNode>> m_nodeMaps;
    /// <summary>
    /// The shared cursor; it moves only during custom-element reads and is restored afterwards.
    /// </summary>
    private XmlNode m_currentWorkingXmlNode;
    private readonly XmlDocument m_xmlDocument;
  }
}

/*! \} */
