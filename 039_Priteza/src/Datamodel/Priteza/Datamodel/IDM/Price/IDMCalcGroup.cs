/*
 * Serializable calculation group record with a number, a text and a factor; ToString prints them
 * as, for example, NO:5; TEXT:Base; FACTOR:100.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMCalcGroup
    {
        public uint CALC_GROUP_NO { get; set; }

        public string CALC_GROUP_TEXT { get; set; }

        public uint CALCULATION_FACTOR { get; set; }

        public override string ToString()
        {
            return $"NO:{this.CALC_GROUP_NO}; TEXT:{this.CALC_GROUP_TEXT}; FACTOR:{this.CALCULATION_FACTOR}";
        }
    }
}
