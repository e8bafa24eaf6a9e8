/*
 * Holds one restriction record: its number, name, validation type, a test flag, up to five feature
 * numbers and its option combinations. Nothing here checks or links the values; the type only
 * carries them and can be serialized.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
	[Serializable]
	public class IDMRestriction
	{
		public UInt32 RESTRICTION_NO { get; set; }
		public String Name { get; set; }
		public Int32 ValidationType { get; set; }
		public Boolean TestID { get; set; }
		public UInt32 FEATURE_1_NO { get; set; }
		public UInt32 FEATURE_2_NO { get; set; }
		public UInt32 FEATURE_3_NO { get; set; }
        public UInt32 FEATURE_4_NO { get; set; }
        public UInt32 FEATURE_5_NO { get; set; }

        public List<IDMOptionCombination> OptionCombinations { get; set;}

        public override string ToString()
        {
            // Prints features 1 to 3 and the combination count. The count is blank when
            // OptionCombinations is null, because ?. yields null.
            return "NO:" + RESTRICTION_NO + "; FEATURE_1_NO:" + FEATURE_1_NO + "; FEATURE_2_NO:" + FEATURE_2_NO + "; FEATURE_3_NO:" + FEATURE_3_NO +
                "; TestID:" + TestID + "; " + Name + "; coms: " + OptionCombinations?.Count;
        }
    }
}
