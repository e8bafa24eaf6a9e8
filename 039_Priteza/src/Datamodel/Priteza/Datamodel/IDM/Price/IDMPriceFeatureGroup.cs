/*
 * Serializable price feature group with its number, text, additional-price flag, calculation
 * method, two feature numbers and a list of finishes.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMPriceFeatureGroup
    {
        public uint PRICE_FEATURE_GROUP_NO { get; set; }

        public string PRICE_FEATURE_GROUP_TEXT { get; set; }

        public bool ADDITIONAL_PRICE { get; set; }

        public uint PRICE_CALC_METHOD { get; set; }

        public uint FEATURE_NO_1 { get; set; }

        public uint FEATURE_NO_2 { get; set; }

        /// <summary>
        /// Null until assigned, and ToString leaves the finishes out.
        /// </summary>
        public List<IDMFinish> Finish { get; set; }

        public override string ToString()
        {
            return ($"NO:{this.PRICE_FEATURE_GROUP_NO}; Text:{this.PRICE_FEATURE_GROUP_TEXT}; ADDITIONAL_PRICE:" +
                    $"{this.ADDITIONAL_PRICE}; PRICE_CALC_METHOD: {this.PRICE_CALC_METHOD};" +
                    $" FEATURE_NO_1: {this.FEATURE_NO_1}; FEATURE_NO_2: {this.FEATURE_NO_2}");
        }
    }
}
