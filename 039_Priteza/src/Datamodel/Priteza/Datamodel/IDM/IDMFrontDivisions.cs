/*
 * Serializable root of a front layout holding front groups; Clone relies on SerializationCloner,
 * and the groups, divisions and cells below it are all marked Serializable.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontDivisions
    {
        public IDMFrontDivisions Clone()
        {
            return Document.SerializationCloner.SerializationClone<IDMFrontDivisions>(this);
        }

        public List<IDMFrontGroup> FRONT_GROUP { get; } = new List<IDMFrontGroup>();
    }
}
