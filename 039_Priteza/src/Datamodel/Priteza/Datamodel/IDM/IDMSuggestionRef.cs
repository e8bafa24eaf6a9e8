/*
 * Refers to a suggestion by SUGGESTION_NO with a SEQUENCE position.
 */
using System;


namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMSuggestionRef
	{
        public UInt32 SUGGESTION_NO { get; set; }
		public UInt32 SEQUENCE { get; set; }
    }
}
