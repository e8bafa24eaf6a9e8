using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Details
{
    /// <summary>
    /// Class that represents details about an object like wall, floor, material, models etc.
    /// </summary>
    [Serializable]
    public abstract class ObjectDetails : DeepCloneable, ISerializable, IXmlSerializable
    {
        #region protected constructor

        protected ObjectDetails() { }
        
        #endregion
        
        string m_name = String.Empty;
        /// <summary>
        /// Gets/Sets name of the object.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        string m_description = String.Empty;
        /// <summary>
        /// Gets/Sets description of the object.
        /// </summary>
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        string m_manufacturer = String.Empty;
        /// <summary>
        /// Gets/Sets manufacturer of the object.
        /// </summary>
        public string Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        string m_series = String.Empty;
        /// <summary>
        /// Gets/Sets series of the object.
        /// </summary>
        public string Series
        {
            get { return m_series; }
            set { m_series = value; }
        }

        /// <summary>
        /// The starting currency is whatever Currency.Default resolved to for the machine's region.
        /// </summary>
        Price m_price = new Price(Double.NaN, Currency.Default);
        /// <summary>
        /// Gets/Sets price of the object.
        /// </summary>
        public Price Price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        string m_orderNumber = String.Empty;
        /// <summary>
        /// Gets/Sets order number of the object.
        /// </summary>
        public string OrderNumber
        {
            get { return m_orderNumber; }
            set { m_orderNumber = value; }
        }

        public override bool Equals(object obj)
        {
            ObjectDetails od = obj as ObjectDetails;
            if (od == null)
                return false;
            // Null and empty strings count as equal, but strings are compared case-sensitively.
            return
                StringValuesEqual(od.Name, this.Name) &&
                StringValuesEqual(od.Manufacturer, this.Manufacturer) &&
                StringValuesEqual(od.OrderNumber, this.OrderNumber) &&
                od.Price.Equals(this.Price) &&
                StringValuesEqual(od.Series, this.Series) &&
                StringValuesEqual(od.Description, this.Description)
            ;
        }

        public override int GetHashCode()
        {
            unchecked{
                // All strings treat null and empty alike, which matches StringValuesEqual.
                int result = (!String.IsNullOrEmpty(m_name) ? m_name.GetHashCode() : 0);
                result = result * 397 ^ (!String.IsNullOrEmpty(m_description) ? m_description.GetHashCode() : 0);
                result = result * 397 ^ (!String.IsNullOrEmpty(m_manufacturer) ? m_manufacturer.GetHashCode() : 0);
                result = result * 397 ^ (!String.IsNullOrEmpty(m_series) ? m_series.GetHashCode() : 0);
                result = result * 397 ^ (m_price != null ? m_price.GetHashCode() : 0);
                result = result * 397 ^ (!String.IsNullOrEmpty(m_orderNumber) ? m_orderNumber.GetHashCode() : 0);
                return result;
            }            
        }
 
        #region xml
        


        public virtual void ToXml(XmlSerializationInfo info)
        {
            info.AddStringElement("description", Description ?? String.Empty);
            info.AddStringElement("manufacturer", Manufacturer ?? String.Empty);
            info.AddStringElement("name", Name ?? String.Empty);
            info.AddStringElement("orderNumber", OrderNumber ?? String.Empty);
            info.AddStringElement("series", Series ?? String.Empty);
        }

        /// <summary>
        /// Takes object and writes id with type try attribute
        /// </summary>
        /// <param name="t">type</param>
        /// <returns>id for type</returns>
        /// <exception cref="NotImplementedException"></exception>
        public static string GetStringIdForType(Type t)
        {
            // Only MaterialDetails has an XML type id; every other type throws.
            if (t == typeof(MaterialDetails)) return "materialDetails";
            throw new NotImplementedException();
        }

        /// <summary>
        /// takes type attrobute value and creates a type for it
        /// </summary>
        /// <param name="typeId">type id</param>
        /// <returns>Type</returns>
        /// <exception cref="NotImplementedException"></exception>
        public static Type GetTypeFromStringId(string typeId)
        {
            if (typeId == "materialDetails") return typeof (MaterialDetails);
            throw new NotImplementedException();
        }
        #endregion //xml

        /// <summary>
        /// Check if string values are equal
        /// </summary>
        /// <param name="str1">first given string value</param>
        /// <param name="str2">second given string value</param>
        /// <returns>true is values are equal, false otherwise</returns>
        private bool StringValuesEqual(string str1, string str2)
        {
            bool bStr1Empty = String.IsNullOrEmpty(str1);
            bool bStr2Empty = String.IsNullOrEmpty(str2);

            if (bStr1Empty)
                return bStr2Empty;
            return !bStr2Empty && str1 == str2;
        }

        #region serialization

        /// <summary>
        /// Initializes a new instance of the ObjectDetails class from a serialization information object.
        /// </summary>
        protected ObjectDetails(SerializationInfo info, StreamingContext context)
        {
            // Reading stops at the first missing key. That field and all after it keep their
            // defaults, so the order of these reads matters.
            try
            {
                this.m_name = (string)info.GetString("m_name");
                this.m_description = (string)info.GetString("m_description");
                this.m_manufacturer = (string)info.GetString("m_manufacturer");
                this.m_series = (string)info.GetString("m_series");
                this.m_price = (Price)info.GetValue("m_price", typeof(Price));
                this.m_orderNumber = (string)info.GetString("m_orderNumber");
            }
            catch (SerializationException)
            {
                //We need it for properly serialization our data, that were written in a previous version of Accord
            }
        }

        /// <summary>
        /// Adds the members of another instance to the specified SerializationInfo object.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_name", m_name);
            info.AddValue("m_description", m_description);
            info.AddValue("m_manufacturer", m_manufacturer);
            info.AddValue("m_series", m_series);
            // The Price object is written by reference, so the serializer stores it through
            // Price's own GetObjectData.
            info.AddValue("m_price", m_price);
            info.AddValue("m_orderNumber", m_orderNumber);
        }
        #endregion //serialization

        #region deep cloning


        /// <summary>
        /// Initializes a new instance of the ObjectDetails class as a clone of the specified instance.
        /// </summary>
        protected ObjectDetails(ObjectDetails s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.m_name = s.m_name;
            this.m_description = s.m_description;
            this.m_manufacturer = s.m_manufacturer;
            this.m_series = s.m_series;
            // The Price reference is shared with the source, not cloned, so changing its Value on
            // one object shows on the other.
            this.m_price = s.m_price;
            this.m_orderNumber = s.m_orderNumber;
        }
        #endregion //deep cloning
    }
}
