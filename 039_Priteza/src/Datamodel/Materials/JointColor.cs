/*
 * Two linked types. JointColor is a named display colour that refers to a JointColorBrand.
 * JointColorBrand is a named brand that owns a JointColorCollection, and that collection's item
 * type is Grout. A new JointColor starts with its own empty brand, and a new brand starts with an
 * empty collection. JointColor serializes only its name and colour, while the brand serializes its
 * name and collection.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Globalization;


namespace Priteza.Datamodel.Materials
{
  [Serializable]
  public class JointColor : ISerializable
  {
    private string m_name;
    private Color m_rgb;
    private JointColorBrand brand = new JointColorBrand();

    public JointColor()
    {
    }

    public string Name {
      get { return m_name; }
      set { m_name = value; }
    }

    public Color RGB {
      get { return m_rgb; }
      set { m_rgb = value; }
    }

    public JointColorBrand Brand {
      get {
        return brand;
      }
      set { brand = value; }
    }

    public override string ToString()
    {
      // Returns Name unchanged, so this gives null when no name has been set.
      return Name;
    }

    protected JointColor(SerializationInfo info,
        StreamingContext context)
    {
      m_name = info.GetString("m_name");
      m_rgb = (Color)info.GetValue("m_rgb", typeof(Color));
    }

    public void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
      info.AddValue("m_name", m_name);
      info.AddValue("m_rgb", m_rgb);
    }
  }

  [Serializable]
  public class JointColorBrand : ISerializable
  {
    private string m_name;
    private JointColorCollection m_jointColors = new JointColorCollection();

    public JointColorBrand()
    {
    }

    public string Name {
      get { return m_name; }
      set { m_name = value; }
    }

    public JointColorCollection JointColors {
      get { return m_jointColors; }
    }

    /// <summary>
    /// Lowercases the whole name and then capitalizes only the first character, using the invariant
    /// culture. For example, "DEEP BLUE" becomes "Deep blue". A null or empty name returns "".
    /// </summary>
    public override string ToString()
    {
      string text = (Name ?? "").ToLower(CultureInfo.InvariantCulture);
      if (text.Length == 0)
        return "";
      string first = text[0].ToString();
      first = first.ToUpper(CultureInfo.InvariantCulture);
      text = text.Substring(1, text.Length - 1);
      text = text.Insert(0, first);
      return text;
    }

    protected JointColorBrand(SerializationInfo info,
        StreamingContext context)
    {
      m_jointColors = (JointColorCollection)info.GetValue("m_jointColors", typeof(JointColorCollection));
      m_name = info.GetString("m_name");
    }

    public void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
      info.AddValue("m_jointColors", m_jointColors);
      info.AddValue("m_name", m_name);
    }
  }
}
