namespace Priteza.Datamodel.Architect.Edges
{
  using global::Priteza.Datamodel.Details;
  using global::Priteza.Datamodel.Details.Common;
  using System;
  using System.Collections.Generic;
  using System.Drawing;

  /// <summary>
  /// Class represents <em>ESurfaceType</em> object, which define a design material.
  /// </summary>
  [Serializable]
  public class ESurfaceType : DeepCloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Unique surface type identfier.
    /// </summary>
    private readonly uint m_eSurfaceTypeID;

    /// <summary>
    /// Name of surface type.
    /// </summary>
    private string m_name = default(string);

    /// <summary>
    /// Symbol of surface type.
    /// </summary>
    private string m_shortName = default(string);

    /// <summary>
    /// Display color of overlap.
    /// </summary>
    private Color m_color = default(Color);

    /// <summary>
    /// Define the link between surface type with 3d texture.
    /// </summary>
    private string m_textureFileName = default(string);

    /// <summary>
    /// Reflection coefficient.
    /// </summary>
    private int m_reflection = 0;

    /// <summary>
    /// Initializes a new instance of the <see cref="ESurfaceType"/> class.
    /// </summary>
    /// <param name="esurfaceTypeID">An object's unique ID.</param>
    public ESurfaceType(uint esurfaceTypeID)
    {
      // The ID is readonly; the only other ways to set it are deserialization and cloning.
      m_eSurfaceTypeID = esurfaceTypeID;
    }

    /// <summary>
    /// Gets the unique ID.
    /// </summary>
    /// <value>
    /// Unique <em>ESurface</em> Type ID.
    /// </value>
    public uint ESurfaceTypeID
    {
      get { return m_eSurfaceTypeID; }
    }

    /// <summary>
    /// Gets or sets the name of <em>ESurfaceType</em> object.
    /// </summary>
    /// <value>
    /// Full name of the <em>ESurfaceType</em>.
    /// </value>
    public string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    /// <summary>
    /// Gets or sets a temporary name. It is used only between loading from
    /// XML configuration file and from database.
    /// </summary>
    /// <value>Original name.</value>
    public string OriginalName { get; set; }

    /// <summary>
    /// Gets or sets the short name of <em>ESurfaceType</em> object.
    /// </summary>
    /// <value>
    /// Symbol of the <em>ESurfaceType</em>
    /// </value>
    public string ShortName
    {
      get { return m_shortName; }
      set { m_shortName = value; }
    }

    /// <summary>
    /// Gets or sets the displaying color of surface type.
    /// </summary>
    /// <value>
    /// The color of <em>ESurfaceType</em> displaying.
    /// </value>
    public Color Color
    {
      get { return m_color; }
      set { m_color = value; }
    }

    /// <summary>
    /// Gets or sets the file name which define the link between
    /// surface type with 3d texture.
    /// </summary>
    /// <value>
    /// The 3d texture file name.
    /// </value>
    public string TextureFileName
    {
      get { return m_textureFileName; }
      set { m_textureFileName = value; }
    }

    /// <summary>
    /// Gets or sets the reflection coefficient
    /// [It's not used now].
    /// </summary>
    /// <value>The reflection.</value>
    public int Reflection
    {
      get { return m_reflection; }
      set { m_reflection = value; }
    }

    #region Construction

    protected ESurfaceType(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      // The read order does not matter, but every key written by GetObjectData must be present.
      this.m_eSurfaceTypeID = info.GetUInt32("m_eSurfaceTypeID");
      this.m_reflection = info.GetInt32("m_reflection");
      this.m_name = info.GetString("m_name");
      this.m_shortName = info.GetString("m_shortName");
      // Color is a struct, so the cast unboxes it; a missing key throws rather than giving null.
      this.m_color = (Color)info.GetValue("m_color", typeof(Color));
      this.m_textureFileName = info.GetString("m_textureFileName");
    }

    /// <summary>
    /// Saves object to given serialization info.
    /// </summary>
    /// <param name="info">a Serialization Information object</param>
    /// <param name="context">a Streaming Context object</param>
    public virtual void GetObjectData(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      // The key names are the persisted format; OriginalName is deliberately absent.
      info.AddValue("m_eSurfaceTypeID", m_eSurfaceTypeID);
      info.AddValue("m_reflection", m_reflection);
      info.AddValue("m_name", m_name);
      info.AddValue("m_shortName", m_shortName);
      info.AddValue("m_color", m_color);
      info.AddValue("m_textureFileName", m_textureFileName);
    }

    #endregion

    #region DeepClone

    /// <summary>
    /// Helper method for deep clonning.
    /// </summary>
    /// <param name="mapDict">mapDict A map of references already cloned.</param>
    /// <returns></returns>
    protected override DeepCloneable
        DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new ESurfaceType(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ESurfaceType"/> class,
    /// which is a copy of given one.
    /// </summary>
    /// <param name="s">The object to be copied.</param>
    /// <param name="mapDict">A map dictionary of references already<br/>
    /// cloned.</param>
    private ESurfaceType(ESurfaceType s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
    {
      m_eSurfaceTypeID = s.m_eSurfaceTypeID;
      m_reflection = s.m_reflection;
      m_name = s.m_name;
      m_shortName = s.m_shortName;
      // Color is a value type, so plain assignment copies it.
      m_color = s.m_color;
      m_textureFileName = s.m_textureFileName;
    }
    #endregion
  }
}
