/*
 * Serializable record of a front type code, with its orientation and position as strings.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontType
    {
        public string FRONT_TYPE_CODE { get; set; }
        public string ORIENTATION { get; set; }
        public string POSITION { get; set; }
    }
}
