/*
 * Serializable numbered front group that owns a get-only list of front divisions, created empty.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontGroup
    {
        public uint FRONT_GROUP_NO { get; set; }
        public List<IDMFrontDivision> FRONT_DIVISION { get; } = new List<IDMFrontDivision>();
    }
}
