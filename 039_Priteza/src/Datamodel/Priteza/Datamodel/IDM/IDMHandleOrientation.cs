/*
 * Serializable handle orientation number with a string-keyed dictionary of front types, created
 * empty and replaceable only inside the class.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMHandleOrientation
    {
        public uint HANDLE_ORIENTATION_NO { get; set; }
        public Dictionary<string, IDMFrontType> FRONT_TYPES { get; private set; } = new Dictionary<string, IDMFrontType>();
    }
}
