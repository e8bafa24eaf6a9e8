/*
 * Holds the eleven values that describe one sanitary item and carries them through the project's
 * XML serialisation. ToXml writes each property under the element name kept in the matching
 * constant. FromXml reads the same names back and passes them to the constructor in the same
 * order, so an item that is written and read again has equal values. An element absent from the
 * input comes back as an empty string or zero instead of failing.
 */
using System;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Sanitary entry of the panorama file descriptor, written to XML by ToXml and rebuilt by
    /// FromXml.
    /// </summary>
    public sealed class SaniInfoDescriptor : IXmlSerializable
    {
        /// <summary>
        /// These names are the contract with stored files. Renaming one makes FromXml fall back to
        /// its default for every file written under the old name.
        /// </summary>
        private const string m_sSaniId = "SaniID";
        private const string m_sBrandId = "BrandId";
        private const string m_sUniqueId = "UniqueId";
        private const string m_sBrand = "Brand";
        private const string m_sSeries = "Series";
        private const string m_sDescription = "Description";
        private const string m_sOrderNumber = "OrderNumber";
        private const string m_sSaniSize = "SaniSize";
        private const string m_sQuantity = "Quantity";
        private const string m_sSinglePrice = "SinglePrice";
        private const string m_sPrice = "Price";

        /// <summary>
        /// All setters are private, so an instance keeps the values it was constructed with, and
        /// FromXml must go through the constructor.
        /// </summary>
        public string SaniID { get; private set; }
        public string BrandId { get; private set; }
        public string UniqueId { get; private set; }
        public string Brand { get; private set; }
        public string Series { get; private set; }
        public string Description { get; private set; }
        public string OrderNumber { get; private set; }
        public string SaniSize { get; private set; }
        public int Quantity { get; private set; }
        public float SinglePrice { get; private set; }
        public float Price { get; private set; }

        /// <summary>
        /// Eight of the parameters are strings, so swapping two arguments here or in FromXml still
        /// compiles and silently exchanges fields.
        /// </summary>
        public SaniInfoDescriptor(string saniId, string brandId, string uniqueId, string brand, string series, string description,
            string orderNumber, string saniSize, int quantity, float singlePrice, float price)
        {
            this.SaniID = saniId;
            this.BrandId = brandId;
            this.UniqueId = uniqueId;
            this.Brand = brand;
            this.Series = series;
            this.Description = description;
            this.OrderNumber = orderNumber;
            this.SaniSize = saniSize;
            this.Quantity = quantity;
            this.SinglePrice = singlePrice;
            this.Price = price;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            info.AddStringElement(m_sSaniId, this.SaniID);
            info.AddStringElement(m_sBrandId, this.BrandId);
            info.AddStringElement(m_sUniqueId, this.UniqueId);
            info.AddStringElement(m_sBrand, this.Brand);
            info.AddStringElement(m_sSeries, this.Series);
            info.AddStringElement(m_sDescription, this.Description);
            info.AddStringElement(m_sOrderNumber, this.OrderNumber);
            info.AddStringElement(m_sSaniSize, this.SaniSize);
            info.AddIntegerElement(m_sQuantity, this.Quantity);
            info.AddFloatElement(m_sSinglePrice, this.SinglePrice);
            // Price is written as stored and is not recomputed from SinglePrice and Quantity. For
            // 2 items at 10.5, whether Price is 21 depends only on what the caller passed in.
            info.AddFloatElement(m_sPrice, this.Price);
        }

        /// <summary>
        /// The second argument of each call is the fallback for a missing element: "" for text and
        /// 0 for Quantity and both prices.
        /// </summary>
        public static SaniInfoDescriptor FromXml(XmlDeserializationInfo info)
        {
            return new SaniInfoDescriptor(
                info.GetStringElement(m_sSaniId, string.Empty),
                info.GetStringElement(m_sBrandId, string.Empty),
                info.GetStringElement(m_sUniqueId, string.Empty),
                info.GetStringElement(m_sBrand, string.Empty),
                info.GetStringElement(m_sSeries, string.Empty),
                info.GetStringElement(m_sDescription, string.Empty),
                info.GetStringElement(m_sOrderNumber, string.Empty),
                info.GetStringElement(m_sSaniSize, string.Empty),
                info.GetIntegerElement(m_sQuantity, 0),
                info.GetFloatElement(m_sSinglePrice, 0),
                info.GetFloatElement(m_sPrice, 0));
        }
    }
}
