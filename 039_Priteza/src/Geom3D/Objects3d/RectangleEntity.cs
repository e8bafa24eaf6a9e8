/*
 * Describes a flat quadrilateral by four corner points and a double-sided flag, and builds an
 * IndexedFaceSet from them. Each setter stores only a changed value and then calls
 * InvalidateGeometry, so Build runs again with the new data. Build adds one stretched-texture
 * rectangle, plus a second with the corners reversed when Doublesided is set.
 */
using Priteza.Datamodel.Details.Common;
using System;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// Представляет плоский прямоугольник.
    /// </summary>
    public sealed class RectangleEntity : GeometryEntity
    {
        Boolean m_doublesided;
        Point3D m_p1, m_p2, m_p3, m_p4;
        public RectangleEntity(Point3D p1, Point3D p2, Point3D p3, Point3D p4, Boolean doublesided)
        {
            // NaN is rejected only here; the P1 to P4 setters accept any value.
            if (p1.IsNaN() || p2.IsNaN() || p3.IsNaN() || p4.IsNaN())
                throw new ArgumentException("Points should contain correct numbers, NaN is not allowed.");
            m_doublesided = doublesided;
            m_p1 = p1;
            m_p2 = p2;
            m_p3 = p3;
            m_p4 = p4;
        }

        /// <summary>
        /// при true обеспечивает возможность видимости объекта с двух сторон.
        /// </summary>
        public Boolean Doublesided
        {
            get { return m_doublesided; }
            set
            {
                // An unchanged value returns early without invalidating the geometry.
                if (value == m_doublesided)
                    return;
                m_doublesided = value;
                this.InvalidateGeometry();
            }
        }
        /// <summary>
        /// Задает координаты точек.
        /// </summary>
        public Point3D P1
        {
            get { return m_p1; }
            set
            {
                if (value == m_p1)
                    return;
                m_p1 = value;
                this.InvalidateGeometry();
            }
        }
        /// <summary>
        /// Задает координаты точек.
        /// </summary>
        public Point3D P2
        {
            get { return m_p2; }
            set
            {
                if (value == m_p2)
                    return;
                m_p2 = value;
                this.InvalidateGeometry();
            }
        }
        /// <summary>
        /// Задает координаты точек.
        /// </summary>
        public Point3D P3
        {
            get { return m_p3; }
            set
            {
                if (value == m_p3)
                    return;
                m_p3 = value;
                this.InvalidateGeometry();
            }
        }
        /// <summary>
        /// Задает координаты точек.
        /// </summary>
        public Point3D P4
        {
            get { return m_p4; }
            set
            {
                if (value == m_p4)
                    return;
                m_p4 = value;
                this.InvalidateGeometry();
            }
        }

        /// <exclude/>
        override protected IndexedFaceSet Build()
        {
            IndexedFaceSet indexedFaceSet = new IndexedFaceSet(false, false);

            indexedFaceSet.AddRectangleWithStretchTexture(P1, P2, P3, P4); ;

            if (Doublesided)
            {
                // Reversing the corner order reverses the winding, giving a second face turned the
                // other way so the rectangle shows from both sides.
                indexedFaceSet.AddRectangleWithStretchTexture(P4, P3, P2, P1);
            }
            return indexedFaceSet;
        }
    }
}
