using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    /// <summary>
    /// Pairs a feature number with an option key. GetKeyID identifies the pair as "feature_option".
    /// </summary>
    [Serializable]
    public class IDMCombinedFeature
    {
        public String GetKeyID()
        {
            return BuildKeyID(FEATURE_NO, OPTION_KEY);
        }

        /// <summary>
        /// Neither part may contain "_" if the key has to be split back apart.
        /// </summary>
        public static String BuildKeyID(String feature_no, String optionKey)
        {
            return feature_no + "_" + optionKey;
        }

        public String FEATURE_NO { get; set; }

        public String OPTION_KEY { get; set; }

        /// <summary>
        /// What impact on the position type of another option (position ↔ length) with specified feature. This impact, for example, may affect, for example, the frame hobs set for the SH frame, the tall universal SU-38, the cooking SC-700 or the pan-40 PN-800., Can overlap definition from IDMOptionRef
        /// </summary>
        public Dictionary<UInt32, IDMOptionRef> OPTION_REF { get; set; }
    }
}
