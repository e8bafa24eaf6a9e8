/*
 * Gives the single HA87 variant two connection points. It shifts the aperture's center plane by
 * 43, reduces the shape's bounds by 34, and turns the lower and upper min-X corners of those
 * bounds into 3D points. Everything else is inherited from the HA87 builder, and this class
 * serializes no state of its own.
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
	class WelrirenHA87SingleBuilder : WelrirenHA87Builder
    {
        public WelrirenHA87SingleBuilder() : base()
        {

        }

        public override void UpdateElements()
        {
        }

        public override Point3DCollection GetConnectionPoints()
        {
            Plane plane = Aperture.GetCenterPlane();
            // Cloning the bounds keeps the following reduce step off the instance that the shape
            // returned.
            Rectangle2D bbox = Aperture.Shape.GetBounds().Clone();

            plane.Shift(43);
            bbox = bbox.Reduce(34);
            // The two points share MinX and take MinY and MaxY, so they mark both ends of one
            // vertical side of the reduced bounds.
            Point3D conPoint1 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MinY));
            Point3D conPoint2 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MaxY));

            return new Point3DCollection { conPoint1, conPoint2 };
        }

        /// <summary>
        /// The serializer reaches this constructor by reflection, so it can stay private; it only
        /// forwards to the base.
        /// </summary>
        private WelrirenHA87SingleBuilder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {


        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
