/*
 * Represents a one-sided aperture with a fixed depth and no materials. The constructors pass the
 * same two flags to the base and then set the depth that the caller supplies. HollowFace returns
 * the open cap, checking the back half's bottom first and then the front half's top. Type-specific
 * equality always holds, so two hollows compare as equal on this level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Represents a hollow.
    /// </summary>
    [Serializable]
    public class Hollow : EmptyAperture
    {        
        /// <inheritdoc />
        public Hollow(double width, double height, double depth)
            : base(width, height, false, true)
        {
            // Depth is set after the base constructor has run, so it replaces whatever depth the
            // base gave.
            Depth = depth;
        }

        /// <inheritdoc />
        public Hollow(List<Shape> shapes, double depth, SurfaceOrientationType orientationType)
            : base(shapes, false, true, orientationType)
        {
            Depth = depth;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hollow"/> class by copying.
        /// </summary>
        public Hollow(Hollow hollow)
            : base(hollow)
        {
        }

        /// <inheritdoc />
        public override OpeningType OpeningType
        {
            get { return OpeningType.Hollow; }
        }

        /// <summary>
        /// Gets hollow surface.
        /// </summary>
        public ConstructionFace HollowFace
        {
            get
            {
                // Needs both halves to exist. The back half's bottom cap wins when both caps are
                // present.
                if (BackHalf.BottomFace != null)
                {
                    return BackHalf.BottomFace;
                }
                else if (FrontHalf.TopFace != null)
                {
                    return FrontHalf.TopFace;
                }

                return null;
            }
        }

        /// <inheritdoc />
        public override ApertureTypes Type
        {
            get { return ApertureTypes.Hollow; }
        }

        /// <inheritdoc />
        public override bool IsOnesided
        {
            // Always one-sided, whatever the shape or depth.
            get { return true; }
        }

        /// <inheritdoc />
        public override double MinSize
        {
            // The minimum size comes from the constructor's hollow width constant, converted to
            // double.
            get { return Convert.ToDouble(ApertureConstructor.MinimumHollowWidth); }
        }

        /// <inheritdoc />
        public override MaterialCollection GetUsedMaterials()
        {
            return new MaterialCollection();
        }

        /// <inheritdoc />
        protected override bool EqualsInternal(Aperture aperture)
        {
            // Hollows carry no type-specific parameters, so the type-level comparison always
            // succeeds.
            return true;
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Hollow"/> class with serialized data.
        /// </summary>
        protected Hollow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion

        #region Copy

        /// <inheritdoc />
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Cloning goes through the base's deep-clone constructor; Hollow has no fields of its
            // own to copy.
            return new Hollow(this, mapDict);
        }

        /// <summary>
        /// Constructor for deep cloning.
        /// </summary>
        protected Hollow(Hollow s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        #endregion
    }
}
