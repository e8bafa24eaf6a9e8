/*
 * Internal concrete BW87 builder that exposes two connection points on the aperture's min-X side.
 * Unlike the BW80 variant it starts from the aperture's centre plane, so it does not need Plane to
 * be set first. Aperture must still be bound.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    internal class WelrirenBW87SingleBuilder : WelrirenBW87Builder
    {
        #region Constructor
        public WelrirenBW87SingleBuilder()
            : base()
        { }

        public override void UpdateElements()
        {
        }
        #endregion

        /// <summary>
        /// Shifts the centre plane by 43 and reduces the bounds by 34. It then maps the (MinX,
        /// MinY) and (MinX, MaxY) corners into 3D and returns them in that order.
        /// </summary>
        public override Point3DCollection GetConnectionPoints()
        {
            Plane plane = Aperture.GetCenterPlane();
            Rectangle2D bbox = Aperture.Shape.GetBounds().Clone();

            plane.Shift(43);

            bbox = bbox.Reduce(34);

            Point3D p1 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MinY));
            Point3D p2 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MaxY));

            return new Point3DCollection() { p1, p2 };
        }

        #region Serializable

        private WelrirenBW87SingleBuilder(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
