/*
 * Holds one block part as plain settable data: item and option reference lists, hinge, exchange
 * condition, status, width, height and depth as unsigned values, and a construction id. The two
 * lists start out null.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable()]
    public class IDMBlockPart
    {
        public uint BLOCK_SEQUENTIAL_NO { get; set; }
        public List<IDMItemRef> ITEM_REF { get; set; } 
        public List<IDMOptionRef> OPTION_REF { get; set; }
        public string HINGE { get; set; }
        public uint EXCHANGE_CONDITION { get; set; }
        public string STATUS { get; set; }
        public uint BLOCK_ITEM_DIMENSION_WIDTH { get; set; }
        public uint BLOCK_ITEM_DIMENSION_HEIGHT { get; set; }
        public uint BLOCK_ITEM_DIMENSION_DEPTH { get; set; }
        public string CONSTRUCTION_ID { get; set; }
        public IDMBlockPart()
            : base()
        {}
    }
}
