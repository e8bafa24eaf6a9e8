/*
 * Groups a list of IDMFeature under a class ID. ToString shows the feature count, or nothing when
 * Features is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFeatureClass
    {
        public string FeatureClassID { get; set; }

        public List<IDMFeature> Features { get; set; }

        public override string ToString()
        {
            return FeatureClassID + ";  Features: " + Features?.Count();
        }
    }
}
