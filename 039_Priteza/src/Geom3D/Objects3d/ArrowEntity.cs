using System;
using Priteza.Geom2D.Shapes;
using MIConvexHull;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// Represents a 3D arrow.
    /// </summary>
    public sealed class ArrowEntity : GeometryEntity
    {
        private Point3D m_startPoint;
        private Point3D m_endPoint;
        /// <summary>
        /// Defaults in millimetres, used unless the constructor supplies other values.
        /// </summary>
        private double m_height = 30; // mm
        private double m_radius = 10; // mm
        private double m_lineThickness = 5; // mm

        /// <summary>
        /// Gets or Sets starting point of the arrow.
        /// </summary>
        public Point3D StartPoint
        {
            get { return m_startPoint; }
            set
            {
                // Assigning an equal value returns early so geometry is not rebuilt without need.
                if (value == m_startPoint)
                    return;
                // NaN is rejected because Build derives the direction from both points.
                if (value.IsNaN())
                    throw new ArgumentException("Starting point cannot be NaN", "value");

                m_startPoint = value;

                InvalidateGeometry();
            }
        }

        /// <summary>
        /// Gets or Sets ending point of the arrow.
        /// </summary>
        public Point3D EndPoint
        {
            get { return m_endPoint; }
            set
            {
                if (value == m_endPoint)
                    return;
                if (value.IsNaN())
                    throw new ArgumentException("Ending point cannot be NaN", "value");

                m_endPoint = value;

                InvalidateGeometry();
            }
        }

        /// <summary>
        /// Gets or sets height of the arrow's top cone (in mm).
        /// </summary>
        public double ConeHeight
        {
            get { return m_height; }
            set
            {
                if (value == m_height)
                    return;

                m_height = value;

                InvalidateGeometry();
            }
        }

        /// <summary>
        /// Gets or sets radius of the arrow's top cone (in mm).
        /// </summary>
        public double ConeRadius
        {
            get {return m_radius;}
                set
                {
                    if (value == m_radius)
                        return;

                    m_radius = value;

                    InvalidateGeometry();
                }
        }
         /// <summary>
         /// Gets or sets thickness of the arrow's line (in mm).
         /// </summary>
        public double LineThickness
        {
            get {return m_lineThickness;}
            set
                {
                    if (value == m_lineThickness)
                        return;

                    m_lineThickness = value;

                    InvalidateGeometry();
                }
        }


        /// <summary>
        /// Creates a new instance of ArrowEntity class.
        /// </summary>
        /// <param name="startPoint">Start point of the arrow.</param>
        /// <param name="endPoint">End point of the arrow.</param>
        public ArrowEntity(Point3D startPoint, Point3D endPoint, double height, double radius, double lineThickness)
        {
            if (startPoint.IsNaN())
                throw new ArgumentOutOfRangeException("startPoint");

            if (endPoint.IsNaN())
                throw new ArgumentOutOfRangeException("endPoint");

            // The cone height is limited to 0.1 to 200 and the radius to 0.1 to 100; LineThickness
            // is not range-checked, and the property setters check nothing.
            if (double.IsNaN(height) || height < 0.1 || height > 200)
                throw new ArgumentOutOfRangeException("height");

            if (double.IsNaN(radius) || radius < 0.1 || radius > 100)
                throw new ArgumentOutOfRangeException("radius");

            m_startPoint = startPoint;
            m_endPoint = endPoint;

            m_height = height;
            m_radius = radius;
            m_lineThickness = lineThickness;
        }

        protected override IndexedFaceSet Build()
        {
            Vector3D dir = EndPoint - StartPoint;
            // Normalizing makes dir a unit vector, so the cone base lies exactly ConeHeight back
            // from the tip; equal start and end points give no direction.
            dir.Normalize();

            // For an arrow from (0,0,0) to (100,0,0) with height 30, the cone base is at (70,0,0),
            // and the line stops there so it does not pass through the cone.
            Point3D coneBasePt = EndPoint - dir * ConeHeight;

            ConeEntity cone = new ConeEntity(new Plane(coneBasePt, dir), ConeHeight, ConeRadius);
            Line3DEntity line = new Line3DEntity(StartPoint, coneBasePt, LineThickness, true);

            var IFS = cone.Geometry;
            // The line mesh is merged into the cone's face set, and the combined set is returned
            // as this entity's geometry.
            IFS.Add(line.Geometry);

            return IFS;
        }
    }
}
