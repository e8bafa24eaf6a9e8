/*
 * Serializable detail-info record identified by DetailInfoID, carrying names, type, classification
 * and a Url; ToString shows only the ID and the Url, separated by a semicolon.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMGlobalDetailInfo
    {
        public uint DetailInfoID { get; set; }
        public string InternalName { get; set; }
        public string InfoType { get; set; }
        public string Classification { get; set; }
        public string Url { get; set; }


        public override string ToString()
        {
            return DetailInfoID + "; " + Url;
        }
    }
}
