using System;
using System.Xml.Serialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Tile used in a panorama. Descriptor is the copy stored in the panorama file and is not part
    /// of the image XML.
    /// </summary>
    public class TileInfo : ProjectItemInfo
    {
        public TileInfo()
        {
        }

        public TileInfo(uint id, string brand, string series, string orderNumber, string tileType, string size,
            float amount, float amountToOrder, string unit, float sinPrice, float price)
        {
            this.TileID = id;
            this.Brand = brand;
            this.Series = series;
            this.OrderNumber = orderNumber;
            this.TileType = tileType;
            this.TileSize = size;
            this.Amount = amount;
            this.AmountToOrder = amountToOrder;
            this.Unit = unit;
            this.SinglePrice = sinPrice;
            this.Price = price;
        }

        public uint TileID { get; set; }
        public string TileType { get; set; }
        public string TileSize { get; set; }
        public float Amount { get; set; }
        public float AmountToOrder { get; set; }
        public string Unit { get; set; }

        [XmlIgnore]
        public TileInfoDescriptor Descriptor { get; set; }
    }
}
