/*
 * Serializable record pairing an option group number and name with its option references.
 * OptionRefs starts out null.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMDefaultOptionGroup
    {
        public UInt32 OPTION_GROUP_NO { get; set; }

        public String Name { get; set; }

        public List<IDMOptionRef> OptionRefs { get; set; }
    }
}
