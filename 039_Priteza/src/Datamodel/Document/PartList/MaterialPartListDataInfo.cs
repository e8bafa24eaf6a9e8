using System;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// Base class representing data of a material in a part list
  /// It containts data which is the same for all material part list types
  /// </summary>
  [Serializable]
  public abstract class MaterialPartListDataInfo : ISerializable
  {
    /// <summary>
    /// The data source type of the material
    /// </summary>
    public abstract PartListMaterialTypes PartListMaterialType { get; }

    /// <summary>
    /// -1 marks a material not bound to an object, as used by the corner edge and texture material
    /// types.
    /// </summary>
    private int m_objectId = -1;

    /// <summary>
    /// Creates a new <see cref="MaterialPartListDataInfo"/> assigning the values as given
    /// </summary>
    /// <param name="objectId">The id of the object which determines the content of the material</param>
    /// <param name="brandName">The brand name of the material</param>
    /// <param name="orderNumber">The order number of the material</param>
    public MaterialPartListDataInfo(int objectId, string brandName, string orderNumber)
    {
      m_objectId = objectId;
      BrandName = brandName;
      OrderNumber = orderNumber;
    }

    #region Properties

    /// <summary>
    /// Returns the id of the object which determines the content of the material
    /// Ie if the HSKGlue is applied at tile <see cref="ObjectId"/> returns the id of the tile.
    /// </summary>
    public int ObjectId
    {
      get { return m_objectId; }
      private set { m_objectId = value; }
    }

    /// <summary>
    /// Returns the brand name of the material
    /// </summary>
    public string BrandName
    {
      get; private set;
    }

    /// <summary>
    /// Returns the order number of the material
    /// </summary>
    public string OrderNumber
    {
      get; private set;
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Subclasses that add fields override this and call the base first so the shared keys are
    /// always written.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_objectId", m_objectId);
      info.AddValue("BrandName", BrandName);
      info.AddValue("OrderNumber", OrderNumber);
    }
    /// <summary>
    /// All three entries are required; a missing key throws during load.
    /// </summary>
    protected MaterialPartListDataInfo(SerializationInfo info, StreamingContext context)
    {
      m_objectId = info.GetInt32("m_objectId");
      BrandName = info.GetString("BrandName");
      OrderNumber = info.GetString("OrderNumber");
    }

    #endregion
  }

  /// <summary>
  /// The data class for an edge profile
  /// </summary>
  [Serializable]
  public class EdgeProfileDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="EdgeProfileDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="edgeObject">The edge to which this material is bound.</param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public EdgeProfileDataInfo(EdgeObject edgeObject, string brandName, string orderNumber)
      : base((int)edgeObject.EdgeObjectID, brandName, orderNumber)
    { }
    #endregion

    #region properties

    /// <summary>
    /// Fixed per subclass so callers can switch on the kind without casting.
    /// </summary>
    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.EdgeProfile; }
    }
    #endregion

    #region ISerializable Members
    /// <summary>
    /// Adds no fields, so the base constructor reads everything this type stores.
    /// </summary>
    protected EdgeProfileDataInfo(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
  }


  /// <summary>
  /// The data class for a corner edge
  /// </summary>
  [Serializable]
  public class CornerEdgeDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="CornerEdgeDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="cornerEdge">The corner edge to which this material is bound.</param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public CornerEdgeDataInfo(CornerEdge cornerEdge, string brandName, string orderNumber)
      : base(-1, brandName, orderNumber)
    {
      // Corner edges carry the object itself instead of an id, which is why the base id stays -1.
      CornerEdge = cornerEdge;
    }
    #endregion

    #region properties
    public CornerEdge CornerEdge { get; private set; } = null;

    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.CornerEdge; }
    }
    #endregion

    #region ISerializable Members
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      // Stored as a nested object, so CornerEdge must itself be serializable for the save to
      // succeed.
      info.AddValue("CornerEdge", (CornerEdge)CornerEdge);
    }
    protected CornerEdgeDataInfo(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // Key name must match the one written in GetObjectData.
      CornerEdge = (CornerEdge)info.GetValue("CornerEdge", typeof(CornerEdge));
    }
    #endregion
  }

  /// <summary>
  /// The data class for a grout
  /// </summary>
  [Serializable]
  public class GroutDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="GroutDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="grout">The grout to which this material is bound.</param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public GroutDataInfo(Grout grout, string brandName, string orderNumber)
      : base((int)grout.GroutID, brandName, orderNumber)
    { }
    #endregion

    #region properties
    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.Grout; }
    }
    #endregion

    #region ISerializable Members
    protected GroutDataInfo(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
  }


  /// <summary>
  /// The data class for a tile glue
  /// </summary>
  [Serializable]
  public class TileGlueDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="TileGlueDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="glue">The tile glue to which this material is bound.</param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public TileGlueDataInfo(Glue glue, string brandName, string orderNumber)
      : base((int)glue.GlueID, brandName, orderNumber)
    { }
    #endregion

    #region properties
    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.TileGlue; }
    }
    #endregion

    #region ISerializable Members
    protected TileGlueDataInfo(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
  }

  /// <summary>
  /// The data class for a texture material
  /// </summary>
  [Serializable]
  public class TextureMaterialDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="TextureMaterialDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="materialOwner">The id of the material owner</param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public TextureMaterialDataInfo(int materialOwner, string brandName, string orderNumber)
      : base(-1, brandName, orderNumber)
    {
      // The owner id is kept apart from ObjectId, which stays -1 for texture materials.
      MaterialOwner = materialOwner;
    }
    #endregion

    #region properties

    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.TextureMaterial; }
    }
    #endregion

    public int MaterialOwner { get; private set; } = -1;

    #region ISerializable Members
    /// <summary>
    /// Writes the base entries first, then the owner id.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("MaterialOwner", MaterialOwner);
    }

    protected TextureMaterialDataInfo(SerializationInfo info, StreamingContext context) : base(info, context)
    {
      // Read with GetInt32, so data lacking this entry fails to load.
      this.MaterialOwner = info.GetInt32("MaterialOwner");
    }
    #endregion
  }


  /// <summary>
  /// The data class for a predefined entry
  /// </summary>
  [Serializable]
  public class PredefinedEntryDataInfo : MaterialPartListDataInfo
  {
    #region constructor
    /// <summary>Constructs a new <see cref="PredefinedEntryDataInfo" /> class assigning the values as given.
    /// </summary>
    /// <param name="id">see <see cref="MaterialPartListDataInfo" /></param>
    /// <param name="brandName">The brand name.</param>
    /// <param name="orderNumber">The order no.</param>
    public PredefinedEntryDataInfo(int id, string brandName, string orderNumber)
      : base(id, brandName, orderNumber)
    {

    }
    #endregion

    #region properties
    /// <summary>
    /// The id is passed through unchanged, so its meaning depends on the caller.
    /// </summary>
    public override PartListMaterialTypes PartListMaterialType
    {
      get { return PartListMaterialTypes.PredefinedEntry; }
    }
    #endregion

    #region ISerializable Members
    protected PredefinedEntryDataInfo(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
  }
}
