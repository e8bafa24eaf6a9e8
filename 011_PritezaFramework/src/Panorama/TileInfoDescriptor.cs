/*
 * Holds the eleven values that describe one tile entry and carries them through the project's XML
 * serialisation. ToXml writes each property under its constant element name, and FromXml reads the
 * same names back into the constructor in the same order. TileID is the only numeric value stored
 * as text. It is formatted and parsed with InvariantCulture, so the stored digits do not depend on
 * the machine's culture. Missing elements come back as empty strings, zeros or tile id 0.
 */
using System;
using System.Globalization;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    /// <summary>
    /// Tile entry of the panorama file descriptor, written to XML by ToXml and rebuilt by FromXml.
    /// </summary>
    public sealed class TileInfoDescriptor : IXmlSerializable
    {
        private const string m_sTileId = "TileID";
        private const string m_sBrand = "Brand";
        private const string m_sSeries = "Series";
        private const string m_sOrderNumber = "OrderNumber";
        private const string m_sTileType = "TileType";
        private const string m_sTileSize = "TileSize";
        private const string m_sAmount = "Amount";
        private const string m_sAmountToOrder = "AmountToOrder";
        private const string m_sUnit = "Unit";
        private const string m_sSinglePrice = "SinglePrice";
        private const string m_sPrice = "Price";

        /// <summary>
        /// TileID is unsigned, so no negative id can be stored or read back.
        /// </summary>
        public uint TileID { get; private set; }
        public string Brand { get; private set; }
        public string Series { get; private set; }
        public string OrderNumber { get; private set; }
        public string TileType { get; private set; }
        public string TileSize { get; private set; }
        /// <summary>
        /// Amount and AmountToOrder are kept separately, and no relation between them is enforced
        /// here.
        /// </summary>
        public float Amount { get; private set; }
        public float AmountToOrder { get; private set; }
        public string Unit { get; private set; }
        public float SinglePrice { get; private set; }
        public float Price { get; private set; }

        /// <summary>
        /// Most parameters are strings or floats, so the argument order in FromXml must follow this
        /// list exactly. A swap would still compile.
        /// </summary>
        public TileInfoDescriptor(uint tileId, string brand, string series, string orderNumber, string tileType, string tileSize,
            float amount, float amountToOrder, string unit, float singlePrice, float price)
        {
            this.TileID = tileId;
            this.Brand = brand;
            this.Series = series;
            this.OrderNumber = orderNumber;
            this.TileType = tileType;
            this.TileSize = tileSize;
            this.Amount = amount;
            this.AmountToOrder = amountToOrder;
            this.Unit = unit;
            this.SinglePrice = singlePrice;
            this.Price = price;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            // An id of 42 is written as the string "42", with no grouping or culture-specific
            // digits, which is the form FromXml parses.
            info.AddStringElement(m_sTileId, this.TileID.ToString(CultureInfo.InvariantCulture));
            info.AddStringElement(m_sBrand, this.Brand);
            info.AddStringElement(m_sSeries, this.Series);
            info.AddStringElement(m_sOrderNumber, this.OrderNumber);
            info.AddStringElement(m_sTileType, this.TileType);
            info.AddStringElement(m_sTileSize, this.TileSize);
            info.AddFloatElement(m_sAmount, this.Amount);
            info.AddFloatElement(m_sAmountToOrder, this.AmountToOrder);
            info.AddStringElement(m_sUnit, this.Unit);
            info.AddFloatElement(m_sSinglePrice, this.SinglePrice);
            info.AddFloatElement(m_sPrice, this.Price);
        }

        public static TileInfoDescriptor FromXml(XmlDeserializationInfo info)
        {
            uint tileId;
            // When the element is absent, the fallback "0" parses to 0. If the text is not a whole
            // number in the uint range, for example "-5" or "abc", TryParse fails and leaves
            // tileId at 0, so the entry still loads.
            uint.TryParse(info.GetStringElement(m_sTileId, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out tileId);
            return new TileInfoDescriptor(
                tileId,
                info.GetStringElement(m_sBrand, string.Empty),
                info.GetStringElement(m_sSeries, string.Empty),
                info.GetStringElement(m_sOrderNumber, string.Empty),
                info.GetStringElement(m_sTileType, string.Empty),
                info.GetStringElement(m_sTileSize, string.Empty),
                info.GetFloatElement(m_sAmount, 0),
                info.GetFloatElement(m_sAmountToOrder, 0),
                info.GetStringElement(m_sUnit, string.Empty),
                info.GetFloatElement(m_sSinglePrice, 0),
                info.GetFloatElement(m_sPrice, 0));
        }
    }
}
