/*
 * Holds one price entry for an edge as plain settable values: an amount with its currency and
 * price unit, an order number, an EAN code, a length, a packing count and an ID. Nothing is
 * computed or checked, and Price, Length and PriceUnit are stored independently of each other.
 */
using System;
using Priteza.Datamodel.Details;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// price for an edge
    /// </summary>
    public class EdgePrice
    {
        public EdgePrice()
        {
        }

        #region Publics
        //price for an edge
        public double m_price = (double)0;

        //price Currency
        /// <summary>
        /// <see cref="Currency"/>
        /// </summary>
        private Currency m_currency = Currency.Unknown;

        /// <summary>
        /// Accessor for the <see cref="OrderNumber"/> member.
        /// </summary>
        private string m_orderNumber;

        /// <summary>
        /// EANCode starts as an empty string while OrderNumber starts as null, so readers of
        /// OrderNumber must allow for null.
        /// </summary>
        public string m_EANCode = string.Empty;

        #endregion

        #region Methods & Properties

        /// <summary>
        /// PriceID and Packing are auto-properties that stay 0 until assigned.
        /// </summary>
        public uint PriceID
        {
            get;
            set;
        }

        public Double Price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        public Currency Currency
        {
            get { return m_currency; }
            set { m_currency = value; }
        }

        public string OrderNumber
        {
            get { return m_orderNumber; }
            set { m_orderNumber = value; }
        }

        private double m_length = (double)0;
        /// <summary>
        /// Length is kept as given, with no unit conversion and no link to Price.
        /// </summary>
        public Double Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        /// <summary>
        /// The unit stays Undefined until a caller sets it, just as Currency stays Unknown.
        /// </summary>
        private PriceUnits m_priceUnit = PriceUnits.Undefined;

        public PriceUnits PriceUnit
        {
            get { return m_priceUnit; }
            set { m_priceUnit = value; }
        }

        /// <summary>
        /// Accessor for the <see cref="EANCode"/> member
        /// </summary>
        public String EANCode
        {
            get { return m_EANCode; }
            set { m_EANCode = value; }
        }

        public uint Packing
        {
            get;
            set;
        }
        #endregion

    }
}
