/*
 * Serializable front division holding a definition string, an internal order number and its own
 * list of front cells.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontDivision
    {
        public string FRONT_DIVISION_DEF { get; set; }
        public string INTERNAL_ORDER_NO { get; set; }
        public List<IDMFrontCell> FRONT_CELL { get; } = new List<IDMFrontCell>();

    }
}
