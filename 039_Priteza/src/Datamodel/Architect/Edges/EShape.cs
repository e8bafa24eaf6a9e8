namespace Priteza.Datamodel.Architect.Edges
{
  using System;
  using System.Collections.Generic;

  using global::Priteza.Datamodel.Details.Common;

  /// <summary>
  /// Class represents e-shape that describe profile - the shape of the edge, and shown in this form in  
  /// Can also display glulam in that form. 
  /// </summary>
  [Serializable]
  public class EShape : DeepCloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Unique ID of the <em>EShape</em> object.
    /// </summary>
    private readonly uint m_eShapeID;

    /// <summary>
    /// Data describing object's shape as string (profile).
    /// </summary>
    private string m_data = default(string);

    /// <summary>
    /// Radius of the curve in object's shape's border in real world units.
    /// </summary>
    private double m_absoluteRadius = 0.0F;

    /// <summary>
    /// Radius of the curve in object's shape's border as perentage value.
    /// </summary>
    private double m_percentRadius = 0.0F;

    /// <summary>
    /// Textual contraption of the <em>EShape</em> object.
    /// </summary>
    private string m_description = string.Empty;

    /// <summary>
    /// The file name of a shape image.
    /// </summary>
    private string m_imageFilename = string.Empty;

    /// <summary>
    /// A desendant of this class needs to have access to the parameterless
    /// constructor. Therefore it is defined.
    /// </summary>
    public EShape() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="EShape"/> class.
    /// </summary>
    /// <param name="ID">An ID of the <em>EShape</em></param>
    public EShape(uint ID)
    {
      // The ID is readonly and only set at construction; the parameterless constructor leaves it
      // at 0.
      m_eShapeID = ID;
    }

    /// <summary>
    /// Gets the unique ID.
    /// </summary>
    /// <value>
    /// Unique <em>EShape</em> ID.
    /// </value>
    public uint EShapeID
    {
      get { return m_eShapeID; }
    }

    /// <summary>
    /// Gets or sets the <see cref="EShape"/>'s data definition.
    /// </summary>
    /// <value>
    /// The data definitation of the <em>EShape</em>
    /// </value>
    public string Data
    {
      get { return m_data; }
      set { m_data = value; }
    }

    /// <summary>
    /// Gets or sets the Radius of the curver in Object's Shape's bound as 
    /// measurement unit value.
    /// </summary>
    /// <value>
    /// The radius value.
    /// </value>
    public double AbsoluteRadius
    {
      get { return m_absoluteRadius; }
      set { m_absoluteRadius = value; }
    }

    /// <summary>
    /// Gets or sets the Radius of the curver in Object's Shape's bound in 
    /// percent.
    /// </summary>
    /// <value>
    /// The percentage value representing the radius.
    /// </value>
    public double PercentRadius
    {
      get { return m_percentRadius; }
      set { m_percentRadius = value; }
    }

    /// <summary>
    /// Gets or sets the textual description of <em>EShape</em>
    /// </summary>
    /// <value>
    /// The description of the <em>EShape</em>.
    /// </value>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    /// <summary>
    /// Gets or sets the name of the file containing the image representing the EShape.
    /// </summary>
    /// <value>
    /// The name of the image.
    /// </value>
    public string ImageFileName
    {
      get { return m_imageFilename; }
      set { m_imageFilename = value; }
    }


    #region Construction

    protected EShape(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      // Every key must exist in the stream, or GetString and GetDouble throw on load.
      this.m_eShapeID = info.GetUInt32("m_eShapeID");
      this.m_data = info.GetString("m_data");
      // The radius fields are doubles despite their float initializers, and they round-trip
      // exactly.
      this.m_absoluteRadius = info.GetDouble("m_absoluteRadius");
      this.m_percentRadius = info.GetDouble("m_percentRadius");
      this.m_description = info.GetString("m_description");
      this.m_imageFilename = info.GetString("m_imageFilename");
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
      // The key names are the persisted format; keep them paired with the deserialization
      // constructor.
      info.AddValue("m_eShapeID", this.m_eShapeID);
      info.AddValue("m_data", this.m_data);
      info.AddValue("m_absoluteRadius", this.m_absoluteRadius);
      info.AddValue("m_percentRadius", this.m_percentRadius);
      info.AddValue("m_description", this.m_description);
      info.AddValue("m_imageFilename", this.m_imageFilename);
    }

    #endregion

    #region DeepClone

    /// <summary>
    /// Helper method for deep clonning.
    /// </summary>
    /// <param name="mapDict">A map of references already cloned.</param>
    /// <returns></returns>
    protected override DeepCloneable
        DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new EShape(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EShape"/> class,
    /// which is a copy of given one.
    /// </summary>
    /// <param name="s">The object to be copied.</param>
    /// <param name="mapDict">A map dictionary of references already<br/>
    /// cloned.</param>
    private EShape(EShape s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
    {
      m_eShapeID = s.m_eShapeID;
      // All the fields are values or immutable strings, so copying them is a full deep copy.
      m_data = s.m_data;
      m_absoluteRadius = s.m_absoluteRadius;
      m_percentRadius = s.m_percentRadius;
      m_description = s.m_description;
      m_imageFilename = s.m_imageFilename;
    }
    #endregion
  }
}
