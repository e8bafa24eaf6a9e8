using System;

using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Implements the profile for the corner-edge kind of <see cref="EdgeObject"/>.
    /// </summary>
    [Serializable]
    public class CornerEdgeProfile : BaseCornerEdgeProfile
    {
        /// <summary>
        /// The shape is not saved; after loading or invalidation it is rebuilt on first access.
        /// </summary>
        [NonSerialized]
        private Area m_shape;

        /// <summary>
        /// Create a new instance of the <see cref="CornerEdgeProfile"/> class.
        /// </summary>
        /// <param name="edgeObject">The <see cref="EdgeObject"/> owner of this profile.</param>
        public CornerEdgeProfile(EdgeObject edgeObject)
            : base(edgeObject)
        {
        }

        /// <summary>
        /// Invalidates the 3D geometry to force the recalculation when required.
        /// </summary>
        protected override void InvalidateObject3D()
        {
            base.InvalidateObject3D();
            // Clearing the cached shape here makes the next access to Shape rebuild it along with
            // the 3D geometry.
            m_shape = null;
        }

        /// <summary>
        /// The Area related to the edge shape (projected in 2D).
        /// Do not modify this area.
        /// </summary>
        protected Area Shape
        {
            get {
                // A null result is not cached, so the shape is rebuilt on every access until one
                // is created.
                return m_shape ?? (m_shape = CreateShape()); 
            }
        }
        
        /// <summary>
        /// Indicates if it is valid, or not.
        /// </summary>
        /// <returns>Returns true if the profile is valid; otherwise false is returned.</returns>
        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Creates all points and lines of the <see cref="CornerEdgeProfile"/>, according to the specific <see cref="CornerEdgeProfileType"/>.
        /// </summary>
        /// <returns>Returns the <see cref="Object3DGroup"/> that represents the 3d geometry of the profile.</returns>
        protected override Object3D CreateObject3D()
        {
            // Empty geometry is returned, not null, when the shape is missing or the corner is
            // incomplete.
            if (Shape == null || Shape.IsEmpty()) return new Object3DGroup();
            if (CornerEdge.Surface1 == null || CornerEdge.Surface2 == null || CornerEdge.Surface3 == null)
                return new Object3DGroup();
            // The corner geometry is built only when the three surfaces are mutually
            // perpendicular.
            if (!EdgeTools.AreSurfacesPerpendicular(CornerEdge.Surface1, CornerEdge.Surface2, CornerEdge.Surface3))
                return new Object3DGroup();

            PlaneSurface mainSurface;
            PlaneSurface s1;
            PlaneSurface s2;
            // The surface order here comes from EdgeTools, not from the overlap's own sorting.
            EdgeTools.SortSurfaces(CornerEdge, out mainSurface, out s1, out s2);

            double radius = GetEdgeRadiusAbsolute();
            Rectangle2D localBounds = Shape.GetBounds();
            Point3D cornerPoint = CornerEdge.Location;
            return CornerEdgeBuilder.GetCornerGeometry(CornerEdge.Type, mainSurface, s1, s2, cornerPoint, Material, localBounds.Width, localBounds.Height, radius, Shape);
        }

        private double GetEdgeRadiusAbsolute()
        {
            double value = EdgeObject.Shape.AbsoluteRadius;
            double percent = EdgeObject.Shape.PercentRadius;

            // A shape given by data has no single radius, so NaN is returned.
            if (!string.IsNullOrEmpty(EdgeObject.Shape.Data)) return double.NaN;

            // An absolute radius of zero or more is taken before the percentage.
            if (value >= 0) return value;

            // A percentage is taken of the visible height, so 10 with a height of 30 gives a
            // radius of 3.
            if (percent >= 0) return (EdgeObject.EVisibleHeight * percent / 100);

            return double.NaN;
        }

        private Area CreateShape()
        {
            return CornerEdgeBuilder.GetEdgeArea(EdgeObject);
        }
        #region Serialization
        /// <summary>
        /// Constructor used during deserialization process.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CornerEdgeProfile(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Fills the object information for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
        #region DeepCloneable implementation
        /// <summary>
        /// Performs the clone.
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns></returns>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new CornerEdgeProfile(this, mapDict);
        }
        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mapDict"></param>
        private CornerEdgeProfile(CornerEdgeProfile s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
        #endregion
    }
}
