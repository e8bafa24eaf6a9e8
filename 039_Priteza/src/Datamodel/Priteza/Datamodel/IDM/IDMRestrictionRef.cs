/*
 * References a restriction by RESTRICTION_NO with a SEQUENCE position, and copies itself through
 * SerializationCloner.
 */
using System;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
	[Serializable]
    public class IDMRestrictionRef
    {
		public UInt32 RESTRICTION_NO { get; set; }
		public UInt32 SEQUENCE { get; set; }

        public IDMRestrictionRef Clone()
        {
            return SerializationCloner.SerializationClone(this);
        }
    }
}
