/*
 * Computes the connection points of the single H80 variant: it moves the aperture's center plane
 * by 43, shrinks the shape's bounds by 34, and maps the two min-X corners of those bounds into 3D.
 * Element building and serialization are left to the base builder, and this class keeps no state
 * of its own.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Vector2D = Priteza.Geom2D.Vector2D;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
	[Serializable]
	class WelrirenH80SingleBuilder : WelrirenH80Builder
    {
        public WelrirenH80SingleBuilder() : base()
        {

        }

        public override void UpdateElements()
        {
        }

        public override Point3DCollection GetConnectionPoints()
        {
            Plane plane = Aperture.GetCenterPlane();
            // The bounds are cloned first, so the reduce step below works on a copy and not on the
            // object the shape returned.
            Rectangle2D bbox = Aperture.Shape.GetBounds().Clone();

            plane.Shift(43);
            bbox = bbox.Reduce(34);
            // Both points use bbox.MinX and differ only in Y, so they are the lower and upper ends
            // of the min-X side of the reduced bounds.
            Point3D conPoint1 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MinY));
            Point3D conPoint2 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MaxY));

            return new Point3DCollection { conPoint1, conPoint2 };
        }

        /// <summary>
        /// Private is enough because the serializer finds this constructor by reflection; there are
        /// no own fields to read back.
        /// </summary>
        private WelrirenH80SingleBuilder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {


        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
