/*
 * Serializable single price entry for a price field, with an integer amount, on-request and
 * minimum flags, and a basic price unit.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMPriceItem
    {
        public uint PRICE_FIELD { get; set; }

        public int PRICE { get; set; }

        public bool PRICE_ON_REQUEST { get; set; }

        public bool PRICE_MINIMUM_BASIC { get; set; }

        /// <summary>
        /// 3 (= Currency Unit) 4=Percent 9=Maximum
        /// </summary>
        public uint BASIC_PRICE_UNIT { get; set; }

        /// <summary>
        /// BASIC_PRICE_UNIT is not part of this text.
        /// </summary>
        public override string ToString()
        {
            return ($"PRICE_FIELD:{this.PRICE_FIELD}; PRICE:{this.PRICE}; " +
                    $"PRICE_ON_REQUEST:{this.PRICE_ON_REQUEST}; PRICE_MINIMUM_BASIC: {this.PRICE_MINIMUM_BASIC}");
        }
    }
}
