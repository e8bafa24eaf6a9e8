/*
 * Defines a building material layer of a given thickness with no state of its own; deep cloning
 * goes through the protected copy constructor, which passes on the map of already cloned objects.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    public class Plaster : BuildingMaterialLayer
    {
        public Plaster(double thickness)
            : base(thickness)
        {
        }

        // DeepCloney
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Plaster(this, mapDict);
        }

        protected Plaster(Plaster srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
        }
    }
}
