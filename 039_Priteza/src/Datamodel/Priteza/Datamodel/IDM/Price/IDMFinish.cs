/*
 * Serializable finish record holding price fields, a supplier price group and option references
 * keyed by number. ToString uses a null-conditional count, so a null OPTION_REF prints an empty
 * count instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMFinish
    {
        public Dictionary<uint, IDMOptionRef> OPTION_REF { get; set; }

        public uint PRICE_FIELD { get; set; }

        public uint BLOCK_PRICE_FIELD { get; set; }

        public string SUPPLIER_PRICE_GROUP { get; set; }

        public override string ToString()
        {
            return ($"PRICE_FIELD:{this.PRICE_FIELD}; BLOCK_PRICE_FIELD:{this.BLOCK_PRICE_FIELD}; SUPPLIER_PRICE_GROUP:{this.SUPPLIER_PRICE_GROUP}; OPTION_REF Count: {this.OPTION_REF?.Count}");
        }
    }
}
