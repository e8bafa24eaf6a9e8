/*
 * Holds one price record: an ID, the sanitary object it belongs to, the order number it applies
 * to, an amount and a currency. It is a plain mutable holder with no serialization or cloning.
 * Only the price ID and the object ID lack public setters, and SetPriceID is the only way to
 * change the ID.
 */
using Priteza.Datamodel.Details;

namespace Priteza.Datamodel.Sani
{
    public class SaniPrice
    {
        private uint m_priceId;
        private uint m_saniObjectID;
        private double m_price;
        private Currency m_currency;

        public SaniPrice(uint id, uint saniObjectID, string orderNumber, double price, Currency currency)
        {
            m_priceId = id;
            m_saniObjectID = saniObjectID;
            m_price = price;
            OrderNumber = orderNumber;
            Currency = currency;
        }

        public uint PriceID
        {
            get { return m_priceId; }
        }

        public void SetPriceID(uint id)
        {
            m_priceId = id;
        }

        public uint SaniObjectID
        {
            get { return m_saniObjectID; }
        }

        public string OrderNumber { get; set; }

        public double Price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        public Currency Currency
        {
            get { return m_currency; }
            set { m_currency = value; }
        }
    }
}
