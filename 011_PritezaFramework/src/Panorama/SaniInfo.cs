using System;
using System.Xml.Serialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Sanitary object used in a panorama. Descriptor is the copy stored in the panorama file and
    /// is not part of the image XML.
    /// </summary>
    public class SaniInfo : ProjectItemInfo
    {
        public SaniInfo()
        {
        }

        public SaniInfo(string id, string brandId, string uniqueId, string brand, string series, string description,
            string orderNumber, string size, int quantity, float sinPrice, float price)
        {
            this.SaniID = id;
            this.BrandId = brandId;
            this.UniqueId = uniqueId;
            this.Brand = brand;
            this.Series = series;
            this.Description = description;
            this.OrderNumber = orderNumber;
            this.SaniSize = size;
            this.Quantity = quantity;
            this.SinglePrice = sinPrice;
            this.Price = price;
        }

        public string SaniID { get; set; }
        public string BrandId { get; set; }
        public string UniqueId { get; set; }
        public string Description { get; set; }
        public string SaniSize { get; set; }
        public int Quantity { get; set; }

        [XmlIgnore]
        public SaniInfoDescriptor Descriptor { get; set; }
    }
}
