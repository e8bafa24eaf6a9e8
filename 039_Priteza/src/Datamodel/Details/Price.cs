using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Details
{
    /// <summary>
    /// Class that represetns an object price (value and currency)
    /// </summary>
    [Serializable]
    public class Price : ISerializable
    {
        double m_value = Double.NaN;
        /// <summary>
        /// Gets/Sets the value of the price
        /// </summary>
        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        
        Currency m_currency = Currency.Unknown;
        /// <summary>
        /// Gets the currency of the price
        /// </summary>
        public Currency Currency
        {
            get { return m_currency; }
        }
        
        public Price() { }
        
        /// <summary>
        /// The currency is Currency.Default, so the same call can give different currencies on
        /// machines in different regions.
        /// </summary>
        public Price(double value) : this(value, Currency.Default) { }
        
        public Price(double value, Currency currency)
        {
            m_value = value;
            m_currency = currency;
        }

        /// <summary>
        /// Empty price. Its value equals NaN and currency is unknown.
        /// </summary>
        public static Price Empty
        {
            get { return m_empty; }
        }
        
        public static bool IsEmpty(Price price)
        {
            return Double.IsNaN(price.Value);
        }

        /// <summary>
        /// Returns special for point string representation of the price
        /// </summary>
        public override string ToString()
        {
            if (Double.IsNaN(this.Value))
                return "";
            else
                return Math.Round(this.Value, 2) + " " + this.Currency.ToString();
        }

        /// <summary>
        /// Creates a clone of the current price instance
        /// </summary>
        public Price Clone()
        {
            return new Price(Value, Currency.Clone());
        }

        public override bool Equals(object obj)
        {
            Price pr = obj as Price;
            if(pr == null)
                return false;
            // Two NaN prices compare equal whatever their currencies, which is why all empty
            // prices are equal.
            if(Double.IsNaN(pr.Value) && Double.IsNaN(Value))
                return true;
            // Currency comparison uses the code only.
            return pr.Value == this.Value && pr.Currency == this.Currency;
        }

        public override int GetHashCode()
        {
            // Hashing uses the currency too, so two NaN prices with different currencies are equal
            // but may hash differently.
            return m_value.GetHashCode()*397 ^ m_currency.GetHashCode();
        }


        #region serialization

        /// <summary>
        /// Initializes a new instance of the Price class from a serialization information object.
        /// </summary>
        protected Price(SerializationInfo info, StreamingContext context)
        {
            this.m_value = (double) info.GetDouble("m_value");
            this.m_currency = (Currency) (info.GetValue("m_currency", typeof (Currency)));
        }

        /// <summary>
        /// Adds the members of another instance to the specified SerializationInfo object.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_value", m_value);
            info.AddValue("m_currency", m_currency);
        }
        #endregion //serialization
        /// <summary>
        /// This is declared after Unknown is set in Currency, and the empty price is a single
        /// shared mutable instance: setting Value on Price.Empty changes it for every user.
        /// </summary>
        private static Price m_empty = new Price(Double.NaN, Currency.Unknown);
    }
}
