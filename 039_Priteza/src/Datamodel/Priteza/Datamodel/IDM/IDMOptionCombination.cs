/*
 * Serializable set of option references keyed by uint, plus a manufacturer-recommendation flag;
 * the dictionary field is readonly, so only its contents can change.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMOptionCombination
    {
        public readonly Dictionary<uint, IDMOptionRef> OptionRef = new Dictionary<uint, IDMOptionRef>();

        public bool MANUFACTURER_RECOMMENDATION { get; set; }
    }
}
