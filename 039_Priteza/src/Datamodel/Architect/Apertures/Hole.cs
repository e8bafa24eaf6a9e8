using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents a hole.
    /// </summary>
    [Serializable]
    public class Hole : EmptyAperture
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Hole"/> class.
        /// </summary>
        /// <param name="shapes">Shapes belonging to current aperture.</param>
        public Hole(List<Shape> shapes, SurfaceOrientationType orientationType = SurfaceOrientationType.Vertical)
            : base(shapes, orientationType)
        {
        }

        /// <inheritdoc />
        public override ApertureTypes Type
        {
            get { return ApertureTypes.Hole; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hole"/> class by copying.
        /// </summary>
        /// <param name="hole">Source hole.</param>
        public Hole(Hole hole)
            : base(hole)
        {
        }

        /// <inheritdoc />

        public override bool CanModifyDepth
        {
            // Depth is recomputed from the owner on every Update, so edits would not last.
            get { return false; }
        }

        /// <inheritdoc />
        public override void Update()
        {
            // Must run before base.Update so the geometry uses the owner's current thickness.
            // Without an owner the depth falls back to 150.
            Depth = Owner == null ? 150 : Owner.GetApertureThickness(this);

            base.Update();
        }

        /// <inheritdoc />
        public override OpeningType OpeningType
        {
            get { return OpeningType.Hole; }
        }

        /// <inheritdoc />
        public override MaterialCollection GetUsedMaterials()
        {
            return new MaterialCollection();
        }

        /// <inheritdoc />
        protected override bool EqualsInternal(Aperture aperture)
        {
            // Holes carry no extra settings, so once the base comparison passes they count as
            // equal.
            return true;
        }

        #region Serialization

        /// <summary>
        /// Unserialize constructor.
        /// </summary>
        protected Hole(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion Serialization

        #region Copy

        /// <inheritdoc />
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Hole(this, mapDict);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected Hole(Hole s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        #endregion Copy
    }
}
