using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Document.PartList
{
  /// <summary>
  /// The data class for a sanitory packet 
  /// </summary>
  [Serializable]
  public class SanitaryPacketData : DeepCloneable, ISerializable
  {

    #region constructor

    /// <summary>
    /// Creates a new instance of <see cref="SanitaryPacketData"/> assigning the values as given
    /// </summary>
    /// <param name="sanitaryId">The id of the sanitory</param> 
    /// <param name="brandId">The id of the brand</param>
    /// <param name="orderNumber">The order number of the sanitory</param>
    /// <param name="width">The width of the sanitory</param>
    /// <param name="thickness">The thickness of the sanitory</param>
    /// <param name="height">The height of the sanitory</param>
    public SanitaryPacketData(string sanitaryId, string brandId, string orderNumber, double width, double thickness, double height)
    {
      SanitaryId = sanitaryId;
      BrandID = brandId;
      OrderNumber = orderNumber;
      Width = width;
      Thickness = thickness;
      Height = height;
    }

    #endregion

    #region properties
    /// <summary>
    /// Returns the id of the sanitary
    /// </summary>
    public string SanitaryId { get; private set; }

    /// <summary>
    /// Returns the id of the brand
    /// </summary>
    public string BrandID { get; private set; }

    /// <summary>
    /// Returns the order number of the sanitary
    /// </summary>
    public string OrderNumber { get; private set; }

    /// <summary>
    /// Returns the width of the sanitary
    /// </summary>
    public double Width { get; }

    /// <summary>
    /// Returns the height of the sanitary
    /// </summary>
    public double Height { get; }

    /// <summary>
    /// Returns the thickness of the sanitary
    /// </summary>
    public double Thickness { get; }

    /// <summary>
    /// The comment with some additional information about the sanitary
    /// </summary>
    public string Comment { get; set; }
    #endregion


    #region override methods
    /// <summary>
    /// Lists only the ids and the comment; order number and sizes are not part of the text.
    /// </summary>
    public override string ToString()
    {
      return SanitaryId + " " + BrandID + " " + Comment;
    }
    #endregion


    #region ISerializable Members

    /// <summary>
    /// Keys must match the names read back in the serialization constructor; renaming one breaks
    /// loading of saved files.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("SanitaryId", SanitaryId);
      info.AddValue("BrandID", BrandID);
      info.AddValue("OrderNumber", OrderNumber);
      info.AddValue("Width", Width);
      info.AddValue("Thickness", Thickness);
      info.AddValue("Height", Height);
      info.AddValue("Comment", Comment);
    }

    /// <summary>
    /// Every key is read without a fallback, so data saved without one of these entries fails to
    /// load.
    /// </summary>
    protected SanitaryPacketData(SerializationInfo info, StreamingContext context)
    {
      SanitaryId = info.GetString("SanitaryId");
      BrandID = info.GetString("BrandID");
      OrderNumber = info.GetString("OrderNumber");
      Width = info.GetDouble("Width");
      Thickness = info.GetDouble("Thickness");
      Height = info.GetDouble("Height");
      Comment = info.GetString("Comment");
    }

    #endregion

    #region DeepClone methods
    /// <summary>
    /// Called by the deep-clone machinery; the map passed in lets shared instances be cloned once.
    /// </summary>
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new SanitaryPacketData(this, mapDict);
    }

    /// <summary>
    /// Copies every field, including Comment, so a clone matches the source; strings and doubles
    /// need no deeper copy.
    /// </summary>
    protected SanitaryPacketData(SanitaryPacketData s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
    {
      SanitaryId = s.SanitaryId;
      BrandID = s.BrandID;
      OrderNumber = s.OrderNumber;
      Width = s.Width;
      Thickness = s.Thickness;
      Height = s.Height;
      Comment = s.Comment;
    }
    #endregion
  }
}
