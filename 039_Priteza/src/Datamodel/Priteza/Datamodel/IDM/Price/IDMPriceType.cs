using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMPriceType
    {
        public uint PRICE_TYPE_NO { get; set; }

        public string PRICE_TYPE_NAME { get; set; }

        /// <summary>
        /// The WIDTH flags mark which dimensions the price type uses.
        /// </summary>
        public bool WIDTH_X { get; set; }

        public bool WIDTH_Y { get; set; }

        public bool WIDTH_Z { get; set; }

        /// <summary>
        ///  0=Base Unit 1=m 2=m² 3=m³ 4=Length unit 9=Basic unit
        /// </summary>
        public uint BASIC_UNIT { get; set; }

        /// <summary>
        /// 2=width 4=length 7=amount 9=basic unit 98=percentage 99 = currency unit 
        /// </summary>
        public uint ROUNDING_UNIT { get; set; }

        public bool BASIC_PRICE_DEPENDENT { get; set; }

        /// <summary>
        /// The formula string is stored as text only; nothing here checks it.
        /// </summary>
        public string PRICE_TYPE_FORMULA { get; set; }

        public override string ToString()
        {
            return $"PRICE_TYPE_NO:{this.PRICE_TYPE_NO}; NAME:{this.PRICE_TYPE_NAME}";
        }
    }
}
