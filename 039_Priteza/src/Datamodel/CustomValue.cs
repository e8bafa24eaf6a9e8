/*
 * Immutable name/value pair that implements IValuable for values that have no stored record, with
 * custom binary serialization of its two fields.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel
{
  [Serializable]
  public class CustomValue:IValuable, ISerializable
  {
    public static readonly CustomValue Empty = new CustomValue(string.Empty, string.Empty);
    private readonly string m_name;
    private readonly string m_value;

    public CustomValue(string name, string value)
    {
      m_name = name;
      m_value = value;
    }



    #region IValuable Members
    /// <summary>
    /// Always -1, marking the value as not backed by a stored record.
    /// </summary>
    public int Id
    {
      get
      {
        return -1;
      }
    }
    public string Name
    {
      get
      {
        return m_name;
      }
    }

    public string Value
    {
      get
      {
        return m_value;
      }
    }

    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// The returned delegate ignores its parameters and always yields the stored Value.
    /// </summary>
    public GetValueDelegate GetValue
    {
      get
      {
        return GetValueInternal;
      }
    }

    private string GetValueInternal(params object[] parameters)
    {
      return Value;
    }

    #endregion

    #region ISerializable Members
    /// <summary>
    /// Reads the same keys that GetObjectData writes; renaming a key on either side breaks
    /// deserialization of data saved earlier.
    /// </summary>
    protected CustomValue(SerializationInfo info, StreamingContext context)
    {
      m_name = info.GetString("m_name");
      m_value = info.GetString("m_value");
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_name", m_name);
      info.AddValue("m_value", m_value);
    }

    #endregion
  }
}
