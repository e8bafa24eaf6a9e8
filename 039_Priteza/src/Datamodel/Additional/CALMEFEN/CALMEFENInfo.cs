/*
 * Holds one catalogue article record: identifiers, order numbers, two descriptions, a price,
 * supplier data, a validity date, delivery given either as a date or as a number of days, and an
 * EAN. Both constructors fill the same core fields and set EAN, BrandID, ObjectID and Description2
 * to empty strings. They differ only in how delivery is stored. Everything else is plain get/set
 * storage with no checks, so values are kept exactly as passed, including nulls.
 */
#region

using System;

#endregion

namespace Priteza.Datamodel.Additional.CALMEFEN
{
  public class CALMEFENInfo
  {
    /// <summary>
    /// Protected so subclasses can write it directly; other code can change the id only through
    /// SetCALMEFENInfoID, because the property has no setter.
    /// </summary>
    protected uint m_CALMEFENInfoID;
    private string m_brandID;
    private string m_seriesID;
    private string m_objectID;
    private string m_orderNumber;
    private string m_description;
    private string m_description2;
    private double m_price;
    private string m_supplier;
    private string m_supplierOrderNumber;
    private DateTime m_validDate;
    private DateTime m_deliveryTime;
    private string m_EAN;

    /// <summary>
    /// Takes delivery as a date; DeliveryDays stays 0. SeriesID and DrametroOrderNumber stay null.
    /// </summary>
    public CALMEFENInfo (uint id, string orderNumber, string description, double price, string supplier, string supplierOrderNumber, DateTime validDate, DateTime deliveryTime)
    {
      m_CALMEFENInfoID = id;
      m_orderNumber = orderNumber;
      m_description = description;
      m_price = price;
      m_supplier = supplier;
      m_supplierOrderNumber = supplierOrderNumber;
      m_validDate = validDate;
      m_deliveryTime = deliveryTime;
      m_EAN = string.Empty;
      m_brandID = string.Empty;
      m_objectID = string.Empty;
      m_description2 = string.Empty;
    }

    /// <summary>
    /// Takes delivery as a number of days, so DeliveryTime keeps default(DateTime). SeriesID and
    /// DrametroOrderNumber stay null, as with the other constructor.
    /// </summary>
    public CALMEFENInfo (uint id, string orderNumber, string description, double price, string supplier, string supplierOrderNumber, DateTime validDate, int deliveryDays)
    {
      m_CALMEFENInfoID = id;
      m_orderNumber = orderNumber;
      m_description = description;
      m_price = price;
      m_supplier = supplier;
      m_supplierOrderNumber = supplierOrderNumber;
      m_validDate = validDate;
      DeliveryDays = deliveryDays;
      m_EAN = string.Empty;
      m_brandID = string.Empty;
      m_objectID = string.Empty;
      m_description2 = string.Empty;
    }

    public uint CALMEFENInfoID
    {
      get { return m_CALMEFENInfoID; }
    }

    /// <summary>
    /// The only public way to replace the id after construction.
    /// </summary>
    public void SetCALMEFENInfoID (uint id)
    {
      m_CALMEFENInfoID = id;
    }

    public string BrandID
    {
      get { return m_brandID; }
      set { m_brandID = value; }
    }

    public string SeriesID
    {
      get { return m_seriesID; }
      set { m_seriesID = value; }
    }

    public string ObjectID
    {
      get { return m_objectID; }
      set { m_objectID = value; }
    }

    public string OrderNumber
    {
      get { return m_orderNumber; }
      set { m_orderNumber = value; }
    }

    public string DrametroOrderNumber {get; set; }

    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    public string Description2
    {
      get { return m_description2; }
      set { m_description2 = value; }
    }

    public double Price
    {
      get { return m_price; }
      set { m_price = value; }
    }

    public string Supplier
    {
      get { return m_supplier; }
      set { m_supplier = value; }
    }

    public string SupplierOrderNumber
    {
      get { return m_supplierOrderNumber; }
      set { m_supplierOrderNumber = value; }
    }

    public DateTime ValidDate
    {
      get { return m_validDate; }
      set { m_validDate = value; }
    }

    /// <summary>
    /// Filled only by the date constructor; for a record built from days, DeliveryDays holds the
    /// delivery value instead.
    /// </summary>
    public DateTime DeliveryTime
    {
      get { return m_deliveryTime; }
      set { m_deliveryTime = value; }
    }

    public int DeliveryDays { get; set; }

    public string EAN
    {
      get { return m_EAN; }
      set { m_EAN = value; }
    }
  }
}
