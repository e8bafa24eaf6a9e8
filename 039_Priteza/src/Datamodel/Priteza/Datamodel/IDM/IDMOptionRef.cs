/*
 * Serializable pointer to an option by feature ID and option key; ToString prints both with
 * labels.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMOptionRef
    {
        public uint FeatureID { get; set; }
        public string OptionKey { get; set; }

        public override string ToString()
        {
            return "FeatureID:" + FeatureID + "; OptionKey:" + OptionKey;
        }
    }
}
