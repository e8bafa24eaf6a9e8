namespace Priteza.Datamodel.Architect.Edges
{
  using System;
  using System.Collections.Generic;
  using global::Priteza.Datamodel.Details.Common;

  /// <summary>
  /// Class defines <em>EMaterial</em> (sp. material) of edge object.
  /// </summary>
  [Serializable]
  public class EMaterial : DeepCloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Uniqure ID of the <em>EMaterial</em> object.
    /// </summary>
    private readonly uint m_eMaterialID;

    /// <summary>
    /// Both references start as null, because default of a class type is null.
    /// </summary>
    private ESurfaceType m_eSurfaceType = default(ESurfaceType);
    private EBaseMaterial m_eBaseMaterial = default(EBaseMaterial);

    /// <summary>
    /// Initializes a new instance of the <see cref="EMaterial"/> class for object with <paramref name="ID"/>
    /// as identificator.
    /// </summary>
    /// <param name="ID">Material identifier.</param>
    public EMaterial(uint ID)
    {
      m_eMaterialID = ID;
    }

    /// <summary>
    /// Gets the unique ID of this material.
    /// </summary>
    /// <value>An unique material object identifier.</value>
    public uint EMaterialID
    {
      get { return m_eMaterialID; }
    }

    /// <summary>
    /// Gets or sets the surface type of material.
    /// </summary>
    /// <value>A type of material used with design.</value>
    public ESurfaceType ESurfaceType
    {
      get { return m_eSurfaceType; }
      set { m_eSurfaceType = value; }
    }

    /// <summary>
    /// Gets or sets the base type of material.
    /// </summary>
    /// <value>A type of material used in production.</value>
    public EBaseMaterial EBaseMaterial
    {
      get { return m_eBaseMaterial; }
      set { m_eBaseMaterial = value; }
    }

    #region Construction

    /// <summary>
    /// The key names must stay identical to those in GetObjectData, or old files will fail to load.
    /// </summary>
    protected EMaterial(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      this.m_eMaterialID = info.GetUInt32("m_eMaterialID");
      // The "as" casts give null instead of throwing when a stored value is missing or of another
      // type.
      this.m_eSurfaceType = info.GetValue("m_eSurfaceType", typeof(ESurfaceType)) as ESurfaceType;
      this.m_eBaseMaterial = info.GetValue("m_eBaseMaterial", typeof(EBaseMaterial)) as EBaseMaterial;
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
      // These key names are the persisted format; renaming them breaks reading existing data.
      info.AddValue("m_eMaterialID", this.m_eMaterialID);
      info.AddValue("m_eSurfaceType", m_eSurfaceType);
      info.AddValue("m_eBaseMaterial", m_eBaseMaterial);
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
      return new EMaterial(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EMaterial"/> class,
    /// which is a copy of given one.
    /// </summary>
    /// <param name="s">The object to be copied.</param>
    /// <param name="mapDict">A map dictionary of references already<br/>
    /// cloned.</param>
    private EMaterial(EMaterial s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
    {
      m_eMaterialID = s.m_eMaterialID;
      // Referenced objects are cloned through mapDict, so shared references stay shared in the
      // copy and null stays null.
      m_eSurfaceType = s.m_eSurfaceType != null
                           ? (ESurfaceType)s.m_eSurfaceType.DeepClone(mapDict)
                           : null;
      m_eBaseMaterial = s.m_eBaseMaterial != null
                            ? (EBaseMaterial)s.m_eBaseMaterial.DeepClone(mapDict)
                            : null;
    }
    #endregion
  }
}
