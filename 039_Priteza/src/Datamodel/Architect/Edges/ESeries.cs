namespace Priteza.Datamodel.Architect.Edges
{
  using System;
  using System.Collections.Generic;
  using global::Priteza.Datamodel.Details.Common;

  /// <summary>
  /// Class represents series in which e-shape occur. There are some class series e-shapes are sorts in, 
  /// as well as series depend on width and series for the manufacture of steelworks.
  /// </summary>
  [Serializable]
  public class ESeries : DeepCloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// The parameterless constructor leaves the ID at 0, so such series all share ID 0 in lookups.
    /// </summary>
    private uint m_seriesID = 0;
    private string m_name;
    private string m_description;
    private string m_folderName;
    private EBrand m_brand = default(EBrand);

    /// <summary>
    /// Initializes a new instance of the <see cref="ESeries"/> class.
    /// </summary>
    /// <remarks>
    /// A desendant of this class needs to have access to the parameterless 
    /// constructor. Therefore it is defined.
    /// </remarks>
    ///  
    public ESeries() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ESeries"/> class.
    /// </summary>
    /// <param name="ID">Object ID.</param>
    public ESeries(uint ID)
    {
      m_seriesID = ID;
    }

    /// <summary>
    ///  Gets object ID.
    /// </summary>
    public uint SeriesID
    {
      get { return m_seriesID; }
    }

    /// <summary>
    /// Gets or sets the name of the E-Series.
    /// </summary>
    public string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    /// <summary>
    /// Gets or sets the textual description of the E-Series.
    /// </summary>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    /// <summary>
    /// Gets or sets folder name for texture, bitmap, icon, file etc..
    /// </summary>
    public string FolderName
    {
      get { return m_folderName; }
      set { m_folderName = value; }
    }

    /// <summary>
    /// Gets or sets the brand of window profile.
    /// </summary>
    public EBrand Brand
    {
      get { return m_brand; }
      set { m_brand = value; }
    }

    #region Construction

    protected ESeries(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      // The keys must match those written by GetObjectData; strings may come back null.
      this.m_seriesID = info.GetUInt32("m_seriesID");
      this.m_name = info.GetString("m_name");
      this.m_description = info.GetString("m_description");
      this.m_folderName = info.GetString("m_folderName");
      // A missing or mismatched brand value becomes null rather than an exception.
      this.m_brand = info.GetValue("m_brand", typeof(EBrand)) as EBrand;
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
      // These key names form the stored format and must stay stable.
      info.AddValue("m_seriesID", this.m_seriesID);
      info.AddValue("m_name", this.m_name);
      info.AddValue("m_description", this.m_description);
      info.AddValue("m_folderName", this.m_folderName);
      info.AddValue("m_brand", this.m_brand);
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
      return new ESeries(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ESeries"/> class,
    /// which is a copy of given one.
    /// </summary>
    /// <param name="s">The object to be copied.</param>
    /// <param name="mapDict">A map dictionary of references already<br/>
    /// cloned.</param>
    private ESeries(ESeries s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
    {
      m_seriesID = s.m_seriesID;
      // Strings are immutable, so sharing them is enough for a deep copy.
      m_name = s.m_name;
      m_description = s.m_description;
      m_folderName = s.m_folderName;
      // The brand is cloned through mapDict so a brand shared by several series stays shared after
      // cloning.
      m_brand = s.m_brand != null ? (EBrand)s.m_brand.DeepClone(mapDict) : null;
    }
    #endregion
  }
}
