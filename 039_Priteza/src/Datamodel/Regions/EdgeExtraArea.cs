/*
 * Describes a straight band along the edge P0 to P1. The band reaches Depth minus the offset to
 * each side of the edge and does not extend past either end. Results are cached per offset by
 * ExtraArea. The instance counts as valid when both end points are not NaN.
 */
using System;
using Geom = Priteza.Geom2D;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using System.Runtime.Serialization;
namespace Priteza.Datamodel.Regions
{
    /// <summary>
    /// Represents area connected with one edge. 
    /// </summary>
    [Serializable]
    public class EdgeExtraArea : ExtraArea
    {
        private Point2D m_p0;
        private Point2D m_p1;
        private double m_depth;

        public EdgeExtraArea(Point2D p0, Point2D p1, double depth)
        {
            m_p0 = p0;
            m_p1 = p1;
            m_depth = depth;
        }

        /// <summary>
        /// Return first edge point of EdgeExtraArea.
        /// </summary>
        public Point2D P0
        {
            get { return m_p0; }
        }

        /// <summary>
        /// Return second edge point of EdgeExtraArea.
        /// </summary>
        public Point2D P1
        {
            get { return m_p1; }
        }

        public double Depth
        {
            get { return m_depth; }
        }

        /// <summary>
        /// Builds the extra area for region's border.
        /// </summary>
        /// <param name="offset">Necessary by cuts and depts operations.</param>
        /// <returns>Returns Area, that should be substracted from the basic region. </returns>
        protected override Area BuildArea(double offset)
        {
            // For P0 (0,0), P1 (4,0), Depth 1 and offset 0, the unit normal scaled by 1 gives a 4
            // by 2 rectangle from y=-1 to y=1. Either normal direction yields the same rectangle.
            // When the offset exceeds Depth, the normal flips, and the same corners come in
            // reversed order.
            Vector2D p = this.P1 - this.P0;
            Vector2D normal = p.Normal();
            normal.Normalize();
            normal *= (Depth - offset);
            GeneralPath path = new GeneralPath();
            path.MoveTo(P0 + normal);
            path.LineTo(P1 + normal);
            path.LineTo(P1 - normal);
            path.LineTo(P0 - normal);
            path.ClosePath();
            // The band is symmetric about the edge line, with a width of twice the result of Depth
            // minus offset.
            return new Area(path);
        }

        #region Serialization
        protected EdgeExtraArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_depth = info.GetDouble("m_depth");
            m_p0 = (Point2D)info.GetValue("m_p0", typeof(Point2D));
            m_p1 = (Point2D)info.GetValue("m_p1", typeof(Point2D));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_depth", m_depth);
            info.AddValue("m_p0", m_p0);
            info.AddValue("m_p1", m_p1);
        }
        #endregion

        public override bool IsValid()
        {
            // Only the end points are checked; Depth may be any value.
            return !m_p0.IsNaN() && !m_p1.IsNaN();
        }

        #region IDeepClonable Members

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeExtraArea(this, mapDict);
        }

        protected EdgeExtraArea(EdgeExtraArea srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // The points and depth are copied. The cached areas are copied by the ExtraArea base
            // constructor.
            this.m_depth = srcObj.m_depth;
            this.m_p0 = srcObj.m_p0;
            this.m_p1 = srcObj.m_p1;
        }
        #endregion
    }
}
