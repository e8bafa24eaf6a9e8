/*
 * Describes one feature with its ordering number, header variation type, inheritance reference and
 * list of options, and can find an option by key. It is a plain [Serializable] record with no
 * custom serialization members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFeature
    {
        private UInt32 m_featureID;

        public UInt32 FeatureID
        {
            get { return m_featureID; }
            set
            {
                m_featureID = value;
            }
        }

        public String Name { get; set; }

        public UInt32 SEQUENCE_NO { get; set; }

        public String HEADER_POS_VARIATION_TYPE { get; set; }

        public UInt32 INHERIT_VARIATION_TYPE_REF_FEATURE_NO { get; set; }

        public string ECLASS_VALUE { get; set; }

        public List<IDMOption> Options { get; set; }

        /// <summary>
        /// Linear search that returns the first option whose OptionKey equals the key, or null if
        /// none does. Options must not be null, because foreach over null throws.
        /// </summary>
        public IDMOption GetOptionByOptionKey(String optionKey)
        {
            foreach (var option in Options)
            {
                if (option.OptionKey == optionKey)
                {
                    return option;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return FeatureID + "; " + Name + "; HEADER_POS: " + HEADER_POS_VARIATION_TYPE + " Options: " + Options?.Count();
        }
    }
}
