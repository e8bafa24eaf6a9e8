using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents the collection of aperture half.
    /// </summary>
    [Serializable]
    public sealed class HalfApertureCollection : CollectionBaseEx<HalfAperture>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HalfApertureCollection"/> class.
        /// </summary>
        public HalfApertureCollection()
        {
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="HalfApertureCollection"/> class with serialized data.
        /// </summary>
        private HalfApertureCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion Serialization
    }
}
