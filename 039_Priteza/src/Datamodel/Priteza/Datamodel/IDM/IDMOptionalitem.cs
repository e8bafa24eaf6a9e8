/*
 * Serializable set of optional items, numbered by SET_NO, with a multiple-choice flag, an optional
 * group title and item references; ITEM_REFS stays null until assigned, and Clone copies through
 * SerializationCloner.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMOptionalitem
    {
        public uint SET_NO { get; set; }
        public bool MULTIPLE_CHOICE { get; set; }
        public uint? GROUP_TITLE_NO { get; set; }
        public List<IDMItemRef> ITEM_REFS { get; set; }

        public IDMOptionalitem Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }
    }
}
