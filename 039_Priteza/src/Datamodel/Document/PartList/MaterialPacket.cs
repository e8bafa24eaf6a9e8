using System;
using System.Collections.Generic;
using System.Text;
using Priteza.Datamodel.Details;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Edges;
using DataInfo = System.Collections.Generic.SortedList<double, object>;

namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// Represents a packet of materials which are equal (f.e. white silicone, 310ml)
  /// </summary>
  [Serializable]
  public class MaterialPacket : DeepCloneable, ISerializable
  {
    #region fields

    /// <summary>
    /// Runtime-only references are not saved and are null after loading.
    /// </summary>
    [NonSerialized]
    private object m_originalObject;

    [NonSerialized]
    private Image m_previewImage;

    private double m_amount;
    private double m_amountToOrder;
    private PriceUnit m_priceUnit;
    private double m_priceSingle;
    private string m_brandName = String.Empty;
    private string m_orderNumber = String.Empty;
    private string m_amountUnitName = String.Empty;
    private string m_description = String.Empty;

    /// <summary>
    /// Object and owner ids are not saved and reset to the default on load only when the field
    /// initializer runs.
    /// </summary>
    [NonSerialized]
    private int m_objectId = -1;

    [NonSerialized]
    private int m_textureMaterialOwner = -1;

    #endregion

    #region constructor

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    public MaterialPacket()
    { }

    #endregion

    #region properties

    /// <summary>
    /// The referenced origin object which is represented by this material packet instance
    /// </summary>
    public object OriginalObject
    {
      get { return m_originalObject; }
      set
      {
        m_originalObject = value;
      }
    }

    /// <summary>
    /// Gets or sets a preview image of the material
    /// </summary>
    public Image PreviewImage
    {
      get { return m_previewImage; }
      set { m_previewImage = value; }
    }

    /// <summary>
    /// Holds the brand name of the represented material
    /// </summary>
    public string BrandName
    {
      get { return m_brandName; }
      set { m_brandName = value; }
    }

    /// <summary>
    /// Holds the order number of the represented material
    /// </summary>
    public string OrderNumber
    {
      get { return m_orderNumber; }
      set { m_orderNumber = value; }
    }

    /// <summary>
    /// The amount of the materials
    /// </summary>
    public double Amount
    {
      get { return m_amount; }
      set { m_amount = value; }
    }

    /// <summary>
    /// Sets or returns the number of materials to order
    /// </summary>
    public double AmountToOrder
    {
      get { return m_amountToOrder; }
      set { m_amountToOrder = value; }
    }

    /// <summary>
    /// Sets or return the unit of the material amount. Typically "m" or "pieces".
    /// </summary>
    public string AmountUnitName
    {
      get { return m_amountUnitName; }
      set { m_amountUnitName = value; }
    }

    /// <summary>
    /// Sets or returns the material description
    /// </summary>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }


    /// <summary>
    /// Sets or returns the price unit of the material (pieces, packets, squaremeters etc..)
    /// </summary>
    public PriceUnit PriceUnit
    {
      get { return m_priceUnit; }
      set
      {
        // Recalculates only when an existing unit is replaced by one with a different id; the
        // first assignment just stores it.
        if (m_priceUnit != null && m_priceUnit.PriceUnitID != value.PriceUnitID)
        {
          // Recalculate the amount to order
          var g = OriginalObject as Grout;
          if (g != null)
          {
            double newAmount = Amount;
            // For unit id 5 the amount is converted into packings; for other ids it stays as is.
            if (value.PriceUnitID == 5u && g.GroutProduct != null && g.KgPerPacking != 0.0f)
              newAmount = Amount / g.KgPerPacking;

            // Rounds up only above a 0.1 fraction: 4.05 gives 4, 4.2 gives 5.
            m_amountToOrder = newAmount - (int)newAmount > 0.1 ? (int)newAmount + 1 : (int)newAmount;
          }
        }
        m_priceUnit = value;
      }
    }


    /// <summary>
    /// (Unscaled) Material price per packing unit.
    /// </summary>
    public double PriceSingle
    {
      get { return m_priceSingle; }
      set { m_priceSingle = value; }
    }

    /// <summary>
    /// Returns the total price of this material packet which is calculated as follows:
    /// priceSingle * amountToOrder.
    /// </summary>
    public double Price
    {
      // Unscaled; example: 12.5 per unit times 4 to order gives 50.
      get { return PriceSingle * AmountToOrder; }
    }

    /// <summary>
    /// The id of the object which determines the content of this material. Ie. if this material is a joint profile
    /// this object contains the id of the tile upon which the profile is situated. If this is a cover profile 
    /// this object contains the id of this cover profile)
    /// </summary>
    public int ObjectId
    {
      get { return m_objectId; }
      set { m_objectId = value; }
    }

    /// <summary>
    /// Typically ObjectId determines the object which determines the contents of this matreial.
    /// However, if the material is a texture material (i.e. material of a texture) we want the content to be 
    /// determined not by the texture id but by the id of the object which owns the texture (ie. 
    /// the id of the tile, of the joint, of the cover profile etc.). 
    /// This field determines this object upon which the texture has been (indirectly) placed.
    /// </summary>
    public int TextureMaterialOwner
    {
      get { return m_textureMaterialOwner; }
      set { m_textureMaterialOwner = value; }
    }
    #endregion

    /// <summary>
    /// Checks if a material is contained in this packet.
    /// </summary>
    public bool Contains(object material) { return false; }

    #region clone
    /// <summary>
    /// create a new instance of material packet and assigns the same properties. Member objects won't be cloned but reference the same object.
    /// </summary>
    /// <returns>the new material packet</returns>
    public MaterialPacket Clone()
    {
      // Needs a non-null PriceUnit; the image is copied but the original object is shared.
      return new MaterialPacket
      {
        BrandName = this.BrandName,
        Amount = this.Amount,
        AmountToOrder = this.AmountToOrder,
        AmountUnitName = this.AmountUnitName,
        OriginalObject = this.OriginalObject,
        PreviewImage = this.PreviewImage != null ? (Image)this.PreviewImage.Clone() :  null,
        PriceUnit = new PriceUnit(this.PriceUnit.PriceUnitID),
        Description = this.Description,
        OrderNumber = this.OrderNumber,
        PriceSingle = this.PriceSingle
      };
    }
    #endregion

    #region Equals

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      // Exact type match only, so subclasses never equal a MaterialPacket.
      if (obj.GetType() != typeof(MaterialPacket))
      {
        return false;
      }
      return Equals((MaterialPacket)obj);
    }

    public bool Equals(MaterialPacket packet)
    {
      if (ReferenceEquals(packet, null))
      {
        return false;
      }
      if (ReferenceEquals(this, packet))
      {
        return true;
      }

      // Equality covers brand, order number and amount only; price and amount to order are
      // ignored.
      return Object.Equals(packet.m_brandName, m_brandName) &&
             Object.Equals(packet.m_orderNumber, m_orderNumber) &&
             Object.Equals(packet.m_amount, m_amount);
    }

    /// <summary>
    /// Uses the same three fields as Equals so equal packets hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        return ((m_brandName != null ? m_brandName.GetHashCode() : 0) * 397) ^
               (m_orderNumber != null ? m_orderNumber.GetHashCode() : 0) ^
               m_amount.GetHashCode();
      }
    }

    public static bool operator ==(MaterialPacket packet1, MaterialPacket packet2)
    {
      return Object.Equals(packet1, packet2);
    }

    public static bool operator !=(MaterialPacket packet1, MaterialPacket packet2)
    {
      return !(packet1 == packet2);
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Object ids and the original object are not restored and must be set again after loading.
    /// </summary>
    protected MaterialPacket(SerializationInfo info, StreamingContext context)
    {
      m_brandName = info.GetString("m_brandName");
      m_orderNumber = info.GetString("m_orderNumber");
      m_amount = info.GetDouble("m_amount");
      m_amountToOrder = info.GetDouble("m_amountToOrder");
      m_amountUnitName = info.GetString("m_amountUnitName");
      m_description = info.GetString("m_description");
      m_priceUnit = (PriceUnit)info.GetValue("m_priceUnit", typeof(PriceUnit));

      m_priceSingle = info.GetDouble("m_priceSingle");
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_brandName", m_brandName);
      info.AddValue("m_orderNumber", m_orderNumber);
      info.AddValue("m_amount", m_amount);
      info.AddValue("m_amountToOrder", m_amountToOrder);
      info.AddValue("m_amountUnitName", m_amountUnitName);
      info.AddValue("m_description", m_description);
      info.AddValue("m_priceUnit", m_priceUnit);
      info.AddValue("m_priceSingle", m_priceSingle);
    }

    #endregion

    #region DeepClone methods
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new MaterialPacket(this, mapDict);
    }
    
    protected MaterialPacket(MaterialPacket packet, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(packet, mapDict)
    {
      Amount = packet.Amount;
      AmountToOrder = packet.AmountToOrder;
      AmountUnitName = packet.AmountUnitName;
      BrandName = packet.BrandName;
      Description = packet.Description;
      OrderNumber = packet.OrderNumber;
      PriceSingle = packet.PriceSingle;
      // Throws if PriceUnit is null; the original object, image and ids are not copied.
      PriceUnit = (PriceUnit)packet.PriceUnit.DeepClone(mapDict);
    }
    #endregion
  }
}
