using System;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// The class represents a box in a 3D space.
    /// The box is an axis parellel box. 
    /// </summary>
    [Serializable]
    public class BoundingBox : ICloneable
    {
        #region Private Fields

        /// <summary>
        /// The empty box keeps min at double.MaxValue and max at double.MinValue, so the first Add
        /// of a point or box sets both ends, and IsEmpty holds until then.
        /// </summary>
        private double m_minX = double.MaxValue;
        private double m_minY = double.MaxValue;
        private double m_minZ = double.MaxValue;
        private double m_maxX = double.MinValue;
        private double m_maxY = double.MinValue;
        private double m_maxZ = double.MinValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct an empty bounding box
        /// </summary>
        public BoundingBox()
        {
        }

        /// <summary>
        /// Construction from height, width and depth
        /// </summary>
        public BoundingBox(double w, double th, double h)
        {
            // The box starts at the origin; w sets the X extent, th the Y extent and h the Z
            // extent, e.g. (2, 3, 4) gives min (0; 0; 0) and max (2; 3; 4).
            m_minX = 0;
            m_minY = 0;
            m_minZ = 0;
            m_maxX = w;
            m_maxY = th;
            m_maxZ = h;
        }

        /// <summary>
        /// Construction from minimum(X, Y, Z), maximum(X, Y, Z)
        /// </summary>
        public BoundingBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            m_minX = minX;
            m_minY = minY;
            m_minZ = minZ;
            m_maxX = maxX;
            m_maxY = maxY;
            m_maxZ = maxZ;
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            BoundingBox box = obj as BoundingBox;
            if (box == null)
            {
                return false;
            }

            // Exact double comparison, so boxes that differ only by rounding are not equal;
            // GetHashCode hashes the same six fields to stay consistent with this.
            return box.m_minX == m_minX &&
                box.m_minY == m_minY &&
                box.m_minZ == m_minZ &&
                box.m_maxX == m_maxX &&
                box.m_maxY == m_maxY &&
                box.m_maxZ == m_maxZ;
        }

        public override int GetHashCode()
        {
            return new { m_minX, m_minY, m_minZ, m_maxX, m_maxY, m_maxZ }.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("bbox: min({0}; {1}; {2}), max({3}; {4}; {5})",
                MinX, MinY, MinZ,
                MaxX, MaxY, MaxZ);
        }

        public object Clone()
        {
            BoundingBox bbox = new BoundingBox();
            bbox.m_maxX = m_maxX;
            bbox.m_maxY = m_maxY;
            bbox.m_maxZ = m_maxZ;
            bbox.m_minX = m_minX;
            bbox.m_minY = m_minY;
            bbox.m_minZ = m_minZ;
            return bbox;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Bounds are inclusive and there is no tolerance; an empty box contains no point, because
        /// MinX &gt; MaxX fails every X test.
        /// </summary>
        public bool Contains(Point3D p)
        {
            return (p.X >= MinX && p.X <= MaxX) &&
                (p.Y >= MinY && p.Y <= MaxY) &&
                (p.Z >= MinZ && p.Z <= MaxZ);
        }

        /// <summary>
        /// Gets or sets minimum X value
        /// </summary>
        public double MinX
        {
            get { return m_minX; }
            set { m_minX = value; }
        }

        /// <summary>
        /// Gets or sets minimum Y value
        /// </summary>
        public double MinY
        {
            get { return m_minY; }
            set { m_minY = value; }
        }

        /// <summary>
        /// Gets or sets minimum Z value
        /// </summary>
        public double MinZ
        {
            get { return m_minZ; }
            set { m_minZ = value; }

        }

        /// <summary>
        /// Gets or sets maximum X value
        /// </summary>
        public double MaxX
        {
            get { return m_maxX; }
            set { m_maxX = value; }
        }

        /// <summary>
        /// Gets or sets maximum Y value
        /// </summary>
        public double MaxY
        {
            get { return m_maxY; }
            set { m_maxY = value; }
        }

        /// <summary>
        /// Gets or sets maximum Z value
        /// </summary>
        public double MaxZ
        {
            get { return m_maxZ; }
            set { m_maxZ = value; }
        }

        /// <summary>
        /// Returns true if the box is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only the X extent is tested: a box is treated as empty when MinX > MaxX,
                // whatever the Y and Z values are.
                return MinX > MaxX;
            }
        }

        /// <summary>
        /// Gets a center point of the box
        /// </summary>
        public Point3D CenterPoint
        {
            get
            {
                return new Point3D((MaxX + MinX) / 2, (MaxY + MinY) / 2, (MaxZ + MinZ) / 2);
            }
        }

        /// <summary>
        /// Gets a size along the X axe
        /// </summary>
        public double SizeX
        {
            get
            {
                // An empty box reports 0 rather than the huge negative difference between
                // double.MinValue and double.MaxValue.
                return IsEmpty ? 0 : MaxX - MinX;
            }
        }

        /// <summary>
        /// Gets a size along the Y axe
        /// </summary>
        public double SizeY
        {
            get
            {
                return IsEmpty ? 0 : MaxY - MinY;
            }
        }

        /// <summary>
        /// Gets a size along the Z axe
        /// </summary>
        public double SizeZ
        {
            get
            {
                return IsEmpty ? 0 : MaxZ - MinZ;
            }
        }

        public double MaxSize
        {
            get
            {
                return Math.Max(Math.Max(SizeX, SizeY), SizeZ);
            }
        }

        /// <summary>
        /// Changes a size of the bounding box
        /// </summary>
        /// <param name="value">a value of enlargemnt</param>
        public void Enlarge(double value)
        {
            // Growing an empty box would turn its sentinel values into a box with finite extents,
            // so it is left unchanged.
            if (IsEmpty)
                return;
            MinX -= value;
            MinY -= value;
            MinZ -= value;
            MaxX += value;
            MaxY += value;
            MaxZ += value;
        }

        /// <summary>
        /// A null or empty box is skipped so that its sentinel values cannot pull the min and max
        /// out to the limits.
        /// </summary>
        public void Add(BoundingBox box)
        {
            if (box == null || box.IsEmpty)
                return;
            MinX = Math.Min(MinX, box.MinX);
            MinY = Math.Min(MinY, box.MinY);
            MinZ = Math.Min(MinZ, box.MinZ);

            MaxX = Math.Max(MaxX, box.MaxX);
            MaxY = Math.Max(MaxY, box.MaxY);
            MaxZ = Math.Max(MaxZ, box.MaxZ);
        }

        /// <summary>
        /// No emptiness test is needed here: on an empty box Math.Min and Math.Max simply take the
        /// point's coordinates.
        /// </summary>
        public void Add(Point3D p)
        {
            MinX = Math.Min(MinX, p.X);
            MinY = Math.Min(MinY, p.Y);
            MinZ = Math.Min(MinZ, p.Z);

            MaxX = Math.Max(MaxX, p.X);
            MaxY = Math.Max(MaxY, p.Y);
            MaxZ = Math.Max(MaxZ, p.Z);
        }

        public double Volume
        {
            get
            {
                return IsEmpty ? 0 : SizeX * SizeY * SizeZ;
            }
        }

        /// <summary>
        /// Builds a minumal plane-aligned boundingbox exceeding current.
        /// </summary>
        /// <param name="plane">The plane specifying bounding box exceeding direction.</param>
        /// <returns></returns>
        public BoundingBox BuildPlaneAlignedBBox(Plane plane)
        {
            // The eight corners are expressed in the plane's frame as (u, v, signed distance along
            // the normal), and the result is the box around them in that frame, not in world
            // space.
            if (IsEmpty)
            {
                return new BoundingBox();
            }
            Point3D[] points = CornerPoints;
            BoundingBox bBox = new BoundingBox();
            foreach (Point3D point in points)
            {
                Geom2D.Point2D point2D = plane.Project(point);
                // The offset from the corner back to its projection, dotted with the normal, is
                // the signed height of the corner above the plane.
                double z = (point - plane.TransformTo3D(point2D)) * plane.Normal;
                bBox.Add(point2D.AddZ(z));
            }
            return bBox;
        }

        public Point3D[] CornerPoints
        {
            get
            {
                if (IsEmpty)
                {
                    return new Point3D[] { };
                }
                // The corners run four at MinY, then four at MaxY, and an empty box yields an
                // empty array.
                return new Point3D[]
                {
                    new Point3D(MinX, MinY, MinZ),
                    new Point3D(MinX, MinY, MaxZ),
                    new Point3D(MaxX, MinY, MaxZ),
                    new Point3D(MaxX, MinY, MinZ),
                    new Point3D(MinX, MaxY, MaxZ),
                    new Point3D(MaxX, MaxY, MaxZ),
                    new Point3D(MaxX, MaxY, MinZ),
                    new Point3D(MinX, MaxY, MinZ)
                };
            }
        }

        /// <summary>
        /// Moves the min corner to the given point while keeping the sizes. An empty box has sizes
        /// of 0, so afterwards it becomes a single point.
        /// </summary>
        public void Translate(Point3D point3D)
        {
            var sx = SizeX;
            var sy = SizeY;
            var sz = SizeZ;
            MinX = point3D.X;
            MinY = point3D.Y;
            MinZ = point3D.Z;
            MaxX = MinX + sx;
            MaxY = MinY + sy;
            MaxZ = MinZ + sz;
        }

        public void Translate(Vector3D dV)
        {
            if (IsEmpty)
                return;
            // The sizes are read before the min values change, because MaxX/Y/Z are rebuilt from
            // the new min plus the old size.
            var sx = SizeX;
            var sy = SizeY;
            var sz = SizeZ;
            MinX += dV.X;
            MinY += dV.Y;
            MinZ += dV.Z;
            MaxX = MinX + sx;
            MaxY = MinY + sy;
            MaxZ = MinZ + sz;
        }

        public bool IsNaN()
        {
            return double.IsNaN(MinX) || double.IsNaN(MinY) || double.IsNaN(MinZ) ||
                double.IsNaN(MaxX) || double.IsNaN(MaxY) || double.IsNaN(MaxZ);
        }

        /// <summary>
        /// Check if this box is intersected with box
        /// </summary>
        /// <param name="box">current box</param>
        /// <returns>returns true if box is intersected with current else false</returns>
        public bool Intersects(BoundingBox box)
        {
            double tolerance = 1e-10;
            // The 1e-10 tolerance makes boxes that only touch, or miss by rounding, count as
            // intersecting. An empty box can still pass against a box of infinite extent.
            if ((MinX <= box.MaxX || Math.Abs(MinX - box.MaxX) < tolerance) &&
                (MaxX >= box.MinX || Math.Abs(MaxX - box.MinX) < tolerance) &&
                (MinY <= box.MaxY || Math.Abs(MinY - box.MaxY) < tolerance) &&
                (MaxY >= box.MinY || Math.Abs(MaxY - box.MinY) < tolerance) &&
                (MinZ <= box.MaxZ || Math.Abs(MinZ - box.MaxZ) < tolerance) &&
                (MaxZ >= box.MinZ || Math.Abs(MaxZ - box.MinZ) < tolerance))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the point (x, y, z) is inside this box.
        /// The point is inside this box if
        ///		MinX +/- 1 < x < MaxX +/- 1 AND
        ///		MinY +/- 1< Y < MaxY +/- 1 AND
        ///		MinZ +/- 1< Z < MaxZ +/- 1
        /// otherwise it is outside.
        /// </summary>
        /// <param name="x">X of a point</param>
        /// <param name="y">Y of a poit</param>
        /// <param name="z">Z of a point</param>
        /// <returns></returns>
        public bool Contains(float x, float y, float z)
        {
            // The tolerance is a whole unit in each direction, far looser than the 1e-10 used by
            // Intersects; e.g. with MaxX = 10, x = 10.9 is still inside.
            const double eps = 1.0;
            bool inX = (x >= MinX - eps) && (x <= MaxX + eps);
            bool inY = (y >= MinY - eps) && (y <= MaxY + eps);
            bool inZ = (z >= MinZ - eps) && (z <= MaxZ + eps);
            return inX && inY && inZ;
        }

        #endregion
    }
}
