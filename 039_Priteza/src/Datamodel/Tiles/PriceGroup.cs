/*
 * Holds one price group record: a code, a numeric ID, a single-precision price and a brand ID. The
 * record moves along two paths. In binary serialization, GetObjectData and the protected
 * SerializationInfo constructor use the same four key names. In deep cloning, DeepCloneHelper
 * passes mapDict to a protected copy constructor. Every field is a value type or an immutable
 * string, so a field-by-field copy leaves the clone independent of its source.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
    [System.Serializable]
    public class PriceGroup : DeepCloneable, ISerializable
    {
        private string m_priceGroupCode;
        private uint m_priceGroupID;
        private float m_price;
        private uint m_brandID;
        public PriceGroup()
        {
        }

        /// <summary>
        /// Sets only the ID, so the code stays null and the price and brand ID stay 0 until they
        /// are assigned.
        /// </summary>
        public PriceGroup(uint id)
        {
            m_priceGroupID = id;
        }

        public string PriceGroupCode
        {
            get { return m_priceGroupCode; }
            set { m_priceGroupCode = value; }
        }

        public override string ToString()
        {
            // Returns null for an instance whose code was never set.
            return PriceGroupCode;
        }

        public uint PriceGroupID
        {
            get { return m_priceGroupID; }
            set { m_priceGroupID = value; }
        }

        public float Price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        public uint BrandID
        {
            get { return m_brandID; }
            set { m_brandID = value; }
        }

        #region ISerializable Members

        /// <summary>
        /// Each key read here must match a name written in GetObjectData, because a missing key
        /// makes the SerializationInfo getter throw.
        /// </summary>
        protected PriceGroup(SerializationInfo info, StreamingContext context) 
        {
            m_brandID = info.GetUInt32("m_brandID");
            m_price = info.GetSingle("m_price");
            m_priceGroupCode = info.GetString("m_priceGroupCode");
            m_priceGroupID = info.GetUInt32("m_priceGroupID");

            
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_brandID", m_brandID);
            info.AddValue("m_price", m_price);
            info.AddValue("m_priceGroupCode", m_priceGroupCode);
            info.AddValue("m_priceGroupID", m_priceGroupID);

           
        }

        #endregion

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PriceGroup(this, mapDict);
        }


        protected PriceGroup(PriceGroup s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) :
            base(s, mapDict)
        {
            // Copying these four fields gives an independent clone, because none of them refers to
            // shared mutable state.
            m_brandID = s.m_brandID;
            m_price = s.m_price;
            m_priceGroupCode = s.m_priceGroupCode;
            m_priceGroupID = s.m_priceGroupID;


        }
    }
}
