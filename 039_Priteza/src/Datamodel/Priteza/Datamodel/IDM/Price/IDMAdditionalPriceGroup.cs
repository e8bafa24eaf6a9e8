using System;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    /// <summary>
    /// if we have additional price group called "additional price group"
    /// CALC_GROUP_NO:0 EXCHANGEE_ID: PRICE_FEATURE_GROUP_NO_REF will be used as selected article as its
    /// since the designer does not know the additional price group at compile time, he has no way of specifying the chosen surcharge group for this calculation group
    /// </summary>
    [Serializable]
    public class IDMAdditionalPriceGroup
    {
        /// <summary>
        /// Set by the designer only through the surcharge group reference, because the additional
        /// group is not known when the catalogue is built.
        /// </summary>
        public IDMPriceFeatureGroupRef PRICE_FEATURE_GROUP_REF { get; set; }

        /// <summary>
        /// is at present almost always valued as "0" (null)
        /// </summary>
        public uint CALC_GROUP_NO_REF { get; set; }

        public uint EXCHANGE_ID_NO_REF { get; set; }

        /// <summary>
        ///  is the price type used to calculate surcharges; EXCHANGEE_ID_NO_REF can be set to 0 if
        ///  the PRICE_TYPE_NO_REF is constituent of the calculation formula
        /// </summary>
        public uint PRICE_TYPE_NO_REF { get; set; }

        public IDMAdditionalPriceGroup Clone()
        {
            // The deep copy works by serializing, so every referenced type must be serializable.
            return SerializationCloner.SerializationClone<IDMAdditionalPriceGroup>(this);
        }
    }
}
