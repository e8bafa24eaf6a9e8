/*
 * Declares a serializable CollectionBaseEx of RegionMaterial with no members of its own; the
 * private constructor lets binary deserialization rebuild it through the base class.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// A class holding a collection of scene-region materials.
    /// </summary>
    [Serializable]
    public sealed class RegionMaterialCollection : CollectionBaseEx<RegionMaterial>
    {
        #region Constructors

        public RegionMaterialCollection()
        {
        }

        #endregion

        private RegionMaterialCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
