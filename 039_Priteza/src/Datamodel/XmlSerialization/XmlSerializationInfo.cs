using System.Xml;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  ///   Provides information required when serializing instances of classes implementing <see cref="IXmlSerializable"/> interface.
  /// </summary>
  public sealed class XmlSerializationInfo
  {
    /// <summary>
    ///   Initializes a new instance of the class.
    /// </summary>
    /// <param name="rootName">Name of the root of xml structure.</param>
    /// <param name="obj">Object to serialize.</param>
    public XmlSerializationInfo( string rootName, IXmlSerializable obj )
    {
      XmlDocument = new XmlDocument();
      // The root element becomes the working node, so the object's ToXml writes its values
      // straight under it.
      m_currentWorkingXmlNode = XmlDocument.CreateElement( rootName );
      XmlDocument.AppendChild( m_currentWorkingXmlNode );

      System.Type type = obj.GetType();

      // The type id goes on the root as well, so Deserialize can restore an abstract or
      // polymorphic root type.
      if ( XmlSerializationUtils.HasVirtualConstruction(type) )
      {
        string id = XmlSerializationUtils.InvokeTypeToStringIdMethod(type);

        XmlAttribute typeAttr = XmlDocument.CreateAttribute("type");
        typeAttr.Value = id;
        m_currentWorkingXmlNode.Attributes.Append( typeAttr );
      }
    }

    /// <summary>
    ///   Gets the <see cref="System.Xml.XmlDocument">XmlDocument</see> containing serialized information.
    /// </summary>
    public XmlDocument XmlDocument
    {
      get; private set; 
      
    }

    #region Add attribute/element public methods

    /// <summary>
    ///   Adds an string attribute to current node.
    /// </summary>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <param name="attribute">Value of the attribute.</param>
    public void AddStringAttribute( string attributeName, string attribute )
    {
      if ( string.IsNullOrEmpty( attributeName ) )
      {
        throw new System.ArgumentNullException( "attributeName" );
      }

      if ( attribute == null )
      {
        throw new System.ArgumentNullException( "attribute" );
      }

      // "type" is reserved for the concrete type id that the reader looks for on each element.
      if ( attributeName == "type" )
      {
        throw new System.ArgumentException("'type' element name is reserved." );
      }

      XmlAttribute attr = XmlDocument.CreateAttribute( attributeName );
      attr.Value = attribute;
      m_currentWorkingXmlNode.Attributes.Append( attr );
    }

    /// <summary>
    ///   Adds an custom element to the current node.
    /// </summary>
    /// <param name="elementName">Name of element to be added.</param>
    /// <param name="element">Element to be added.</param>
    public void AddCustomElement( string elementName, IXmlSerializable element )
    {
      if ( string.IsNullOrEmpty( elementName ) )
      {
        throw new System.ArgumentNullException( "elementName" );
      }

      if ( element == null )
      {
        throw new System.ArgumentNullException( "element" );
      }

      if ( elementName == "type" )
      {
        throw new System.ArgumentException( "'type' element name is reserved." );
      }

      var elementType = element.GetType();

      // Checking before any node is added means a type that cannot be serialized throws without
      // leaving a partial element.
      XmlSerializationUtils.CheckType( elementType );

      XmlNode elementNode = XmlDocument.CreateElement( elementName );
      m_currentWorkingXmlNode.AppendChild( elementNode );

      // The working node moves into the new element so that nested ToXml calls write inside it;
      // finally restores it even if ToXml throws.
      XmlNode prevNode = m_currentWorkingXmlNode;
      m_currentWorkingXmlNode = elementNode;

      if ( XmlSerializationUtils.HasVirtualConstruction( elementType ) )
      {
        string id = XmlSerializationUtils.InvokeTypeToStringIdMethod( elementType );

        XmlAttribute typeAttr = XmlDocument.CreateAttribute( "type" );
        typeAttr.Value = id;
        m_currentWorkingXmlNode.Attributes.Append( typeAttr );
      }

      try
      {
        element.ToXml( this );
      }

      finally
      {
        m_currentWorkingXmlNode = prevNode;
      }
    }

    public void AddEnumerationElement<T>( string name, T enumeration )
      where T : struct
    {
      string stringValue = enumeration.ToString();
      AddStringElement( name, stringValue );
    }

    /// <summary>
    ///   Adds an integer element to the current node.
    /// </summary>
    /// <param name="name">Name of element to be added.</param>
    /// <param name="value">Value of element to be added.</param>
    public void AddIntegerElement( string name, int value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      AddStringElement( name, stringValue );
    }

    /// <summary>
    ///   Adds an float element to the current node.
    /// </summary>
    /// <param name="name">Name of element to be added.</param>
    /// <param name="value">Value of element to be added.</param>
    public void AddFloatElement( string name, float value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      AddStringElement( name, stringValue );
    }

    /// <summary>
    ///   Adds an string element to the current node.
    /// </summary>
    /// <param name="name">Name of element to be added.</param>
    /// <param name="value">Value of element to be added.</param>
    public void AddStringElement( string name, string value )
    {
      // Unlike AddCustomElement, names are not checked here, so an empty or invalid name fails
      // inside CreateElement.
      XmlNode element = XmlDocument.CreateElement( name );
      m_currentWorkingXmlNode.AppendChild( element );
      element.InnerText = value;
    }

    public void AddUIntegerAttribute( string name, uint value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      AddStringAttribute( name, stringValue );
    }

    public void AddBooleanAttribute( string name, bool value )
    {
      // Written without a culture argument, giving "True" or "False", which GetBooleanAttribute
      // parses back.
      string stringValue = value.ToString();
      AddStringAttribute( name, stringValue );
    }

    public void AddBooleanElement( string name, bool value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      AddStringElement( name, stringValue );
    }

    public void AddCustomElements<T>( string name, IEnumerable<T> elements )
      where T: IXmlSerializable
    {
      foreach ( T element in elements )
      {
        IXmlSerializable xmlSerializable = element;

        AddCustomElement( name, xmlSerializable );
      }
    }

    public void AddIntegerAttribute( string name, int value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      AddStringAttribute( name, stringValue );
    }

    public void SetContentString( string value ) 
    { 
      m_currentWorkingXmlNode.InnerText = value; 
    }

    public void SetContentBoolean( bool value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      SetContentString( stringValue );
    }

    public void SetContentFloat( float value )
    {
      string stringValue = value.ToString( CultureInfo.InvariantCulture );
      SetContentString( stringValue );
    }

    public void AddEnumerationAttribute<T>( string name, T enumeration )
      where T : struct
    {
      string stringValue = enumeration.ToString();
      AddStringAttribute( name, stringValue );
    }

    #endregion

    private XmlNode m_currentWorkingXmlNode;
  }
}
