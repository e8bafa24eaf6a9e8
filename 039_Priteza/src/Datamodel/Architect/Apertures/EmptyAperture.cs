/*
 * Abstract base for apertures with no filling, built from a width-by-height rectangle, from
 * another aperture, or from a list of shapes. The shape-list constructor sizes the aperture from
 * the bounds of the combined faces and creates the front and back halves that are requested. The
 * other constructors leave all the work to Aperture.
 */
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Apertures
{
    [System.Serializable]
    public abstract class EmptyAperture : Aperture
    {
        protected EmptyAperture(double width, double height, bool frontHalf, bool backHalf)
            : base(new Rectangle2D(width, height), frontHalf, backHalf)
        {
            
        }

        protected EmptyAperture(Aperture prototype) : base(prototype)
        {
           
        }

        protected EmptyAperture(List<Shape> shapes, bool frontHalf, bool backHalf, SurfaceOrientationType orientationType)
        {
            // Null and empty lists are rejected first, so the bounds below are always taken from
            // at least one shape.
            if (shapes == null)
                throw new System.ArgumentNullException(nameof(shapes));
            if (shapes.Count == 0)
                throw new System.ArgumentException("shapes is empty");

            var rect = ShapeTools.GetAreaFromFaces(shapes).GetBounds();
            // Width and height come from the bounding rectangle, so shapes spanning x 0..800 and y
            // 0..2000 give 800 by 2000.
            SetSizeSilent(rect.Width, rect.Height);

            var netHorizontal = orientationType == SurfaceOrientationType.Horizontal;

            // Both halves get the same shape list and the value 100. A half that was not requested
            // stays null, and Init receives both halves either way.
            var front = frontHalf ? new HalfAperture(this, 100, shapes, netHorizontal) : null;
            var back = backHalf ? new HalfAperture(this, 100, shapes, netHorizontal) : null;
            Init(front, back, false, orientationType);

        }

        /// <summary>
        /// Shorthand that always asks for both the front and the back half.
        /// </summary>
        protected EmptyAperture(List<Shape> shapes, SurfaceOrientationType orientationType)
            : this(shapes, true, true, orientationType)
        {
        }

        #region backwards compatibility
        protected EmptyAperture(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

        protected EmptyAperture(EmptyAperture s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        #endregion
    }
}
