/*
 * Reference to a price feature group with price items keyed by number and the same rounding
 * defaults of 3 and 2, but with an unsigned scale and no Clone.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMPriceFeatureGroupRef
    {
        public uint PRICE_FEATURE_GROUP_NO { get; set; }

        public bool PERCENTAGE_SURCHARGE { get; set; }

        public IDictionary<uint, IDMPriceItem> PriceItems { get; private set; } = new Dictionary<uint, IDMPriceItem>();

        public uint ROUNDING_TYPE { get; set; } = 3;

        public uint ROUNDING_SCALE { get; set; } = 2;
    }
}
