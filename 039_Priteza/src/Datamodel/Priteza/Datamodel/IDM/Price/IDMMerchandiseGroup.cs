/*
 * Merchandise group with a number, a text and its calculation groups; CalcGroups stays null until
 * it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    [Serializable]
    public class IDMMerchandiseGroup
    {
        public String MERCHANDISE_GROUP_NO { get; set; }
        public String MERCHANDISE_GROUP_TEXT { get; set; }

        public List<IDMCalcGroup> CalcGroups { get; set; }
    }
}
