/*
 * Abstract base for typed material parameter values. Subclasses must supply equality and XML
 * writing. Two static maps convert between the string type IDs used in XML and the five concrete
 * value types, and both throw NotImplementedException for anything outside that set.
 */
using System;

using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
  public abstract class MaterialParameterValue : IXmlSerializable, IEquatable<MaterialParameterValue>
  {
    private const string TYPE_ID_BOOLEAN = "Boolean";
    private const string TYPE_ID_FLOAT = "Float";
    private const string TYPE_ID_STRING = "String";
    private const string TYPE_ID_COLOR = "Color";
    private const string TYPE_ID_TETXTURE_SOURCE = "TextureSource";

    public abstract bool Equals(MaterialParameterValue other);

    /// <summary>
    /// The match is exact and case-sensitive: "Float" maps to MaterialFloat, while "float" throws
    /// NotImplementedException.
    /// </summary>
    public static Type GetTypeFromStringId(string typeId)
    {
      switch (typeId)
      {
        case TYPE_ID_BOOLEAN: return typeof(MaterialBoolean);
        case TYPE_ID_FLOAT: return typeof(MaterialFloat);
        case TYPE_ID_STRING: return typeof(MaterialString);
        case TYPE_ID_COLOR: return typeof(MaterialColor);
        case TYPE_ID_TETXTURE_SOURCE: return typeof(MaterialTexture);
        default: throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Compares full type names rather than Type identity, so a derived type is not matched. For
    /// example, typeof(MaterialFloat) gives "Float".
    /// </summary>
    public static string GetStringIdForType(Type t)
    {
      if (t.FullName == typeof(MaterialBoolean).FullName) return TYPE_ID_BOOLEAN;
      else if (t.FullName == typeof(MaterialFloat).FullName) return TYPE_ID_FLOAT;
      else if (t.FullName == typeof(MaterialString).FullName) return TYPE_ID_STRING;
      else if (t.FullName == typeof(MaterialColor).FullName) return TYPE_ID_COLOR;
      else if (t.FullName == typeof(MaterialTexture).FullName) return TYPE_ID_TETXTURE_SOURCE;
      else throw new NotImplementedException();
    }

    public abstract void ToXml(XmlSerializationInfo info);
  }
}
