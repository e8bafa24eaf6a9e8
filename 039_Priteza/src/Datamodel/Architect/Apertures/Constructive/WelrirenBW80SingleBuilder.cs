/*
 * Concrete BW80 builder that adds two connection points on the aperture's min-X side. It relies on
 * Plane, so InitializeElements or SetPlane must run before GetConnectionPoints.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public sealed class WelrirenBW80SingleBuilder : WelrirenBW80Builder
    {
        #region Constructor
        public WelrirenBW80SingleBuilder()
            : base()
        { }

        public override void UpdateElements()
        {
        }
        #endregion

        /// <summary>
        /// Clones the working plane, shifts it by 43 and reduces the aperture bounds by 34. It then
        /// maps the (MinX, MinY) and (MinX, MaxY) corners into 3D and returns them in that order.
        /// </summary>
        public override Point3DCollection GetConnectionPoints()
        {
            Plane plane = Plane.Clone();
            Rectangle2D bbox = Aperture.Shape.GetBounds().Clone();

            plane.Shift(43);

            bbox = bbox.Reduce(34);

            Point3D p1 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MinY));
            Point3D p2 = plane.TransformTo3D(new Point2D(bbox.MinX, bbox.MaxY));

            return new Point3DCollection() { p1, p2 };
        }

        #region Serializable

        private WelrirenBW80SingleBuilder(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
