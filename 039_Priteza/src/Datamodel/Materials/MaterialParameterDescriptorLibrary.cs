/*
 * Keeps material parameter descriptors in a dictionary keyed by name. The constructor records a
 * directory and immediately calls Load, which reads the descriptors from a resource embedded in
 * the executing assembly rather than from that directory. Save writes the current set to
 * default.mpdl in the recorded directory. Lookups use either the indexer, which throws for unknown
 * names, or GetDescriptorForPossiblyInvalidParameter, which hands back an invalid placeholder
 * instead. Enumeration and IndexOf both follow the dictionary's value order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
  public class MaterialParameterDescriptorLibrary : IEnumerable<MaterialParameterDescriptor>
  {
    private const string XML_ROOT_ELEMENT = "material-parameter-descriptor-library";
    private const string FILE_NAME = "default.mpdl";

    internal const string INVALID_PARAMTER_NAME = "InvalidParameter";

    private readonly string m_directoryPath;
    private readonly Dictionary<string, MaterialParameterDescriptor> m_innerDictionary = new Dictionary<string, MaterialParameterDescriptor>();

    public MaterialParameterDescriptorLibrary(string directoryPath)
    {
      m_directoryPath = directoryPath;
      Load();
    }

    public IEnumerator<MaterialParameterDescriptor> GetEnumerator()
    {
      return m_innerDictionary.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Save()
    {
      XmlSerializer.
          Serialize(XML_ROOT_ELEMENT, new XmlList<MaterialParameterDescriptor>(m_innerDictionary.Values)).
          Save(GetFullPath());
    }

    /// <summary>
    /// Entries are added to the existing dictionary with Add. Any name repeated in the resource, or
    /// a second call to Load on the same instance, throws ArgumentException.
    /// </summary>
    public void Load()
    {
      const string materialDescriptorsResourcePath = "Priteza.Datamodel.Resources.default.mpdl";
      Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(materialDescriptorsResourcePath);
      if (stream == null)
      {
        throw new Exception(String.Format("Could not locate embedded resource: {0}", materialDescriptorsResourcePath));
      }

      string xmlContent = "";
      using (StreamReader sr = new StreamReader(stream))
      {
        xmlContent = sr.ReadToEnd();
      }

      // Each descriptor is stored under its Name, so the name read from the XML becomes its lookup
      // key.
      foreach (MaterialParameterDescriptor d in XmlSerializer.Deserialize<XmlList<MaterialParameterDescriptor>>(xmlContent, XML_ROOT_ELEMENT))
        m_innerDictionary.Add(d.Name, d);
    }

    private string GetFullPath()
    {
      return Path.Combine(m_directoryPath, FILE_NAME);
    }

    public MaterialParameterDescriptor this[string name]
    {
      get
      {
        if (name == null)
          throw new ArgumentNullException("name");
        // An unknown name throws ArgumentException here instead of the KeyNotFoundException the
        // dictionary would raise.
        if (false == Contains(name))
          throw new ArgumentException("name");
        return m_innerDictionary[name];
      }
    }

    internal MaterialParameterDescriptor GetDescriptorForPossiblyInvalidParameter(string name)
    {
      if (name == null)
        throw new ArgumentNullException("name");
      // The placeholder is not added to the dictionary, so every call for an unknown name returns
      // a new object.
      if (false == Contains(name))
        return new MaterialParameterDescriptor(name, true);
      else
        return m_innerDictionary[name];
    }

    public bool Contains(string name)
    {
      return m_innerDictionary.ContainsKey(name);
    }

    /// <summary>
    /// Matches by reference, not by value, and walks the values in enumeration order. It returns -1
    /// when the descriptor is absent, including for a Copy of a stored descriptor.
    /// </summary>
    public int IndexOf(MaterialParameterDescriptor descriptor)
    {
      int i = 0;
      foreach (MaterialParameterDescriptor d in m_innerDictionary.Values)
      {
        if (Object.ReferenceEquals(d, descriptor))
          return i;
        ++i;
      }
      return -1;
    }

    /// <summary>
    /// Requires the stored DefaultValue's runtime type to equal the given type exactly; a derived
    /// type does not match. For example, with a MaterialFloat default, typeof(MaterialFloat) gives
    /// true and typeof(MaterialString) gives false. A null name throws from ContainsKey.
    /// </summary>
    public bool IsValidParameter(string name, Type type)
    {
      if (false == Contains(name))
        return false;

      if (this[name].DefaultValue.GetType() != type)
        return false;

      return true;
    }
  }
}
