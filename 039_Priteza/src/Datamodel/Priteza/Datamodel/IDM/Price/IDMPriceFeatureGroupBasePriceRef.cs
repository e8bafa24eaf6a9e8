/*
 * Base-price reference for a price feature group, holding price items keyed by number plus
 * rounding settings that default to type 3 and scale 2. Clone delegates to SerializationCloner.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMPriceFeatureGroupBasePriceRef
    {
        public uint PRICE_FEATURE_GROUP_NO { get; set; }

        public bool PERCENTAGE_SURCHARGE { get; set; }

        /// <summary>
        /// The setter is private, so callers add items to this dictionary rather than replacing it.
        /// </summary>
        public IDictionary<uint, IDMPriceItem> PriceItems { get; private set; } = new Dictionary<uint, IDMPriceItem>();

        /// <summary>
        /// 3 - round up when the decimal places are eliminated
        /// </summary>
        public uint ROUNDING_TYPE { get; set; } = 3;

        public int ROUNDING_SCALE { get; set; } = 2;

        public IDMPriceFeatureGroupBasePriceRef Clone()
        {
            return SerializationCloner.SerializationClone<IDMPriceFeatureGroupBasePriceRef>(this);
        }
    }
}
