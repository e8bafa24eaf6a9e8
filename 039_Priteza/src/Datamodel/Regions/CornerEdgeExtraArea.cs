/*
 * Builds the extra area around one corner point. The base shape is a quadrilateral spanned from p
 * by ±v0 and ±v1, scaled by depth0 minus the offset. When both normals are known, a second
 * quadrilateral is joined to it. That shape runs from p out along each normal and closes where
 * lines in the v0 and v1 directions cross. Results are cached per offset by ExtraArea. The normals
 * are copied by deep clone but are not serialized.
 */
using System;
using Geom = Priteza.Geom2D;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using System.Runtime.Serialization;
namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class CornerEdgeExtraArea :ExtraArea
    {
        #region CornerPoints
        struct CornerPoints
        {
            private Point2D m_p0;
            private Point2D m_p1;
            private Point2D m_pCommon;

            /// <summary>
            /// P0 and P1 lie at depth along n0 and n1 from the base point, and PCommon is where the
            /// line through P0 in direction v0 meets the line through P1 in direction v1. For base
            /// (0,0), n0 (0,1), n1 (1,0), v0 (1,0), v1 (0,1) and depth 2: P0 is (0,2), P1 is (2,0),
            /// and the lines y=2 and x=2 cross at (2,2).
            /// </summary>
            public CornerPoints(double depth, Point2D basePoint, Vector2D n0, Vector2D n1, Vector2D v0, Vector2D v1)
            {
                m_p0 = new Point2D(basePoint + n0 * depth);
                m_p1 = new Point2D(basePoint + n1 * depth);
                StreightLine2D p0v0 = new StreightLine2D(m_p0, v0);
                StreightLine2D p1v1 = new StreightLine2D(m_p1, v1);
                m_pCommon = p0v0.AbsoluteCross(p1v1);
            }

            public Point2D P0
            {
                get { return m_p0; }
            }

            public Point2D P1
            {
                get { return m_p1; }
            }

            public Point2D PCommon
            {
                get { return m_pCommon; }
            }
        }
        #endregion


        private Point2D m_p;
        private Vector2D m_v0;
        private double m_depth0;
        private Vector2D m_v1;

        /// <summary>
        /// NaN marks normals that were not supplied. The four-argument constructor leaves them NaN.
        /// </summary>
        private Vector2D m_n0 = Vector2D.NaN;
        private Vector2D m_n1 = Vector2D.NaN;

        public CornerEdgeExtraArea(Point2D p, Vector2D v0, double depth0, Vector2D v1)
        {
            m_p = p;
            m_v0 = v0;
            m_depth0 = depth0;
            m_v1 = v1;
        }

        public CornerEdgeExtraArea(Point2D p, Vector2D v0, Vector2D v1, double depth, Vector2D n0, Vector2D n1)
            : this(p, v0, depth, v1)
        {
            m_n0 = n0;
            m_n1 = n1;
        }

        protected override Area BuildArea(double offset)
        {
            GeneralPath path = new GeneralPath();
            // For p (0,0), v0 (1,0), v1 (0,1), depth0 3 and offset 1, the scale is 2 and the
            // corners are (-2,-2), (2,-2), (2,2) and (-2,2), a square of side 4 centred on p.
            path.MoveTo(m_p + (-m_v0 - m_v1) * (m_depth0 - offset));
            path.LineTo(m_p + (m_v0 - m_v1) * (m_depth0 - offset));
            path.LineTo(m_p + (m_v0 + m_v1) * (m_depth0 - offset));
            path.LineTo(m_p + (-m_v0 + m_v1) * (m_depth0 - offset));
            path.ClosePath();
            // Without both normals, the result is just the square.
            if (Vector2D.IsNaN(m_n0) || Vector2D.IsNaN(m_n1))
                return new Area(path);

            double thick = m_depth0 - offset;
            CornerPoints c = new CornerPoints(thick, m_p, m_n0, m_n1, m_v0, m_v1);

            // A NaN cross point gives an empty area, without the square either.
            if (c.PCommon.IsNaN())
                return Area.Empty;

            GeneralPath gp2 = new GeneralPath();
            gp2.MoveTo(m_p);
            gp2.LineTo(c.P0);
            gp2.LineTo(c.PCommon);
            gp2.LineTo(c.P1);
            gp2.ClosePath();
            // The result is the union of the corner quadrilateral and the square.
            Area ret = new Area(gp2);
            ret.Add(path);
            return ret;

        }

        public override bool IsValid()
        {
            // Validity depends only on the normals, so an instance built with the four-argument
            // constructor, or one that was deserialized, is never valid.
            return !Vector2D.IsNaN(m_n0) && !Vector2D.IsNaN(m_n1);
        }

        internal Point2D GetCornerPoint()
        {
            // The full depth0 is used here with no offset, unlike BuildArea.
            CornerPoints c = new CornerPoints
				(m_depth0, m_p, m_n0, m_n1, m_v0, m_v1);
            return c.PCommon;
        }

        #region Serialization
        /// <summary>
        /// The normals are not stored, so after loading they are NaN again and
        /// IsValid returns false.
        /// </summary>
        protected CornerEdgeExtraArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_depth0 = info.GetDouble("m_depth0");
            m_p = (Point2D)info.GetValue("m_p", typeof(Point2D));
            m_v0 = (Vector2D)info.GetValue("m_v0", typeof(Vector2D));
            m_v1 = (Vector2D)info.GetValue("m_v1", typeof(Vector2D));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_depth0", m_depth0);
            info.AddValue("m_p", m_p);
            info.AddValue("m_v0", m_v0);
            info.AddValue("m_v1", m_v1);
        }
        #endregion

        #region IDeepClonable Members

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new CornerEdgeExtraArea(this, mapDict);
        }

        protected CornerEdgeExtraArea(CornerEdgeExtraArea srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            this.m_depth0 = srcObj.m_depth0;
            this.m_p = srcObj.m_p;
            this.m_v0 = srcObj.m_v0;
            this.m_v1 = srcObj.m_v1;
            // Unlike deserialization, deep copies keep the normals, so a valid instance stays
            // valid.
            this.m_n0 = srcObj.m_n0;
            this.m_n1 = srcObj.m_n1;
        }
        #endregion
    }
}
