/*
 * Serializable reference to an item by series number and type number, with an optional quantity
 * and a sequence.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMItemRef
    {
        public uint SERIE_NO { get; set; }
        public string TYPE_NO { get; set; }
        public uint OPTIONAL_QUANTITY { get; set; }
        public uint SEQUENCE { get; set; }
    }
}
