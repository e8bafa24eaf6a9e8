namespace Priteza.Wrapper3D
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Datamodel.Architect;
    using Datamodel.Architect.Connectors;
    using Datamodel.Architect.Edges;
    using Datamodel.Architect.Lights;
    using Datamodel.Materials;
    using Datamodel.Regions;

    using Geom2D;
    using Geom2D.Shapes;
    using Geom2D.Shapes.Tools;
    using Geom2D.Triangulation;

    using Geom3D;
    using Geom3D.Objects3d;

    using GalmeRel;

    using Math = System.Math;
    using Plane = Geom3D.Plane;

    using Wrapper3D.Tesselation;

    #endregion Using Directives

    /// <summary>
    ///     Interface class to facilitate transfer between math structures.
    /// </summary>
    public class WrapperObject
    {
        #region Fields

        /// <summary>
        /// The is billboard field.
        /// </summary>
        private bool m_IsBillboard;

        /// <summary>
        /// The billboard rotation axis.
        /// </summary>
        private Float3 m_BillboardRotationAxis;

        /// <summary>
        /// The material field.
        /// </summary>
        private Material m_Material;

        /// <summary>
        /// The object light.
        /// </summary>
        private ObjectLight m_ObjectLight;

        /// <summary>
        /// The Geometry effect
        /// </summary>
        private IGeomEffect m_GeomEffect;

        /// <summary>
        /// The mirror plane normal.
        /// </summary>
        private Vector3D m_MirrorPlaneNormal;

        /// <summary>
        /// The associated object.
        /// </summary>
        private object m_AssociatedObject;

        /// <summary>
        /// The geometry 3 d.
        /// </summary>
        private Geometry3D m_Geometry3D;

        /// <summary>
        /// The m normals.
        /// </summary>
        protected Float3[] m_normals;

        /// <summary>
        /// The m tex coords.
        /// </summary>
        private Float2[] m_texCoords;

        /// <summary>
        /// The m indexes.
        /// </summary>
        protected int[] m_indexes;

        /// <summary>
        /// The m points.
        /// </summary>
        protected Float3[] m_points;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether is billboard.
        /// </summary>
        public bool IsBillboard
        {
            get { return this.m_IsBillboard; }

            set { this.m_IsBillboard = value; }
        }

        /// <summary>
        /// Gets or sets the billboard rotation axis.
        /// </summary>
        public Float3 BillboardRotationAxis
        {
            get { return this.m_BillboardRotationAxis; }

            set { this.m_BillboardRotationAxis = value; }
        }

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperObject"/> class.
        /// </summary>
        protected WrapperObject()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="indexes">
        ///     The indexes.
        /// </param>
        /// <param name="points">
        ///     The points.
        /// </param>
        /// <param name="normals">
        ///     The normals.
        /// </param>
        /// <param name="texCoords">
        ///     The tex coords.
        /// </param>
        public WrapperObject(int[] indexes, Float3[] points, Float3[] normals, Float2[] texCoords)
        {
            // Stores the arrays by reference, so later changes by the caller are visible in this
            // object.
            this.Build(indexes, points, normals, texCoords);
        }

        /// <summary>
        /// Builds object from the public information.
        /// </summary>
        /// <param name="indexes">
        /// The indexes.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="normals">
        /// The normals.
        /// </param>
        /// <param name="texCoords">
        /// The tex coords.
        /// </param>
        private void Build(int[] indexes, Float3[] points, Float3[] normals, Float2[] texCoords)
        {
            this.m_normals = normals;
            this.m_texCoords = texCoords;
            this.m_indexes = indexes;
            this.m_points = points;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="obj">
        ///     The obj.
        /// </param>
        public WrapperObject(LightMaterialObject3D obj)
            : this((MaterialObejct3D)obj)
        {
            this.m_ObjectLight = obj.ObjectLight;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="obj">
        ///     The obj.
        /// </param>
        public WrapperObject(MaterialObejct3D obj)
            : this(obj.Geometry)
        {
            this.m_Material = obj.Material;
            this.GeomEffect = obj.GeomEffect;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="geometry">
        ///     The geometry.
        /// </param>
        private WrapperObject(Geometry3D geometry)
        {
            this.Build(geometry);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="p0">
        ///     The p 0.
        /// </param>
        /// <param name="p1">
        ///     The p 1.
        /// </param>
        /// <param name="p2">
        ///     The p 2.
        /// </param>
        /// <param name="p3">
        ///     The p 3.
        /// </param>
        public WrapperObject(
            Point3D p0,
            Point3D p1,
            Point3D p2,
            Point3D p3)
        {
            // Two triangles sharing the 1-2 edge. Both use the same winding as (0, 1, 2), so the
            // quad faces one way.
            var indexes = new[] { 0, 1, 2, 1, 3, 2 };
            var points = new[]
                             {
                                 p0.ToGalmeRelFloat3RightUpForward(),
                                 p1.ToGalmeRelFloat3RightUpForward(),
                                 p2.ToGalmeRelFloat3RightUpForward(),
                                 p3.ToGalmeRelFloat3RightUpForward()
                             };

            // The normal comes from p0-p1 crossed with p0-p2. If the first three points are
            // collinear the cross product is zero, and the result depends on how Normalize treats
            // a zero vector.
            var a = p0 - p1;
            var b = p0 - p2;
            var normal = a.VectorProduct(b);
            normal.Normalize();
            var normalM = normal.ToGalmeRelFloat3RightUpForward();
            var normals = new[] { normalM, normalM, normalM, normalM };
            // This quad has no texture coordinates, so HasTexCoords stays false.
            const Float2[] texCoords = null;

            this.Build(indexes, points, normals, texCoords);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WrapperObject" /> class.
        /// </summary>
        /// <param name="p1">
        ///     The p 1.
        /// </param>
        /// <param name="p2">
        ///     The p 2.
        /// </param>
        /// <param name="h1">
        ///     The h 1.
        /// </param>
        /// <param name="h2">
        ///     The h 2.
        /// </param>
        public WrapperObject(Point2D p1, Point2D p2, double h1, double h2)
            : this(new Point3D(p1, h1), new Point3D(p2, h1), new Point3D(p1, h2), new Point3D(p2, h2))
        {
        }

        /// <summary>
        /// Builds the triangles.
        /// </summary>
        /// <param name="triangles">
        /// The triangles.
        /// </param>
        /// <param name="plane">
        /// The plane.
        /// </param>
        /// <param name="surface">
        /// The access.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <returns>
        /// The <see cref="WrapperObject"/>.
        /// </returns>
        public static WrapperObject BuildTriangles(
            IndexedTriangleCollection triangles, Plane plane, Surface surface, AffineTransform transform)
        {
            if (surface == null)
            {
                // A null surface gives an empty object with null arrays. IsEmpty reports it as
                // empty, and Add accepts it as a start point.
                return new WrapperObject();
            }

            // Assumes each triangle gives three entries in the index array.
            var indexes = new int[triangles.Count * 3];

            var reversed = IsSurfaceReversed(surface);
            // The counter is ushort, so it wraps past 65535. Triangle sets with more than 21845
            // triangles, or more than 65535 points, would overwrite earlier entries.
            ushort j = 0;

            foreach (var t in triangles)
            {
                indexes[j++] = t.P1;

                // Swapping P2 and P3 flips the winding so the front face matches the visible side
                // of a reversed surface.
                if (reversed)
                {
                    indexes[j++] = t.P3;
                    indexes[j++] = t.P2;
                }
                else
                {
                    indexes[j++] = t.P2;
                    indexes[j++] = t.P3;
                }
            }

            var length = triangles.PointsLength;

            var points = new Float3[length];
            var normals = new Float3[length];
            var texCoords = transform == null ? null : new Float2[length];

            var normalVector = plane.Normal;

            j = 0;
            foreach (var point in triangles.Points)
            {
                points[j] = plane.TransformTo3D(point).ToGalmeRelFloat3RightUpForward();

                var normal = surface.GetNormalAtLocal(point);

                // Turns the surface normal to the plane's side when the dot product is negative,
                // so all normals agree with the plane orientation.
                if (normal * normalVector < 0)
                {
                    normal = normal * -1;
                }

                normals[j] = normal.ToGalmeRelFloat3RightUpForward();

                if (transform != null)
                {
                    var coord = transform.Transform(point);

                    // A surface that is not reversed takes the flip from its construction instead.
                    // Reversed surfaces always flip.
                    var inversed = surface.Reversed;
                    if (!inversed && surface.Construction != null)
                    {
                        inversed ^= surface.Construction.Inversed;
                    }

                    texCoords[j] = coord.ToGalmeRelFloat2(inversed);
                }

                j++;
            }

            return new WrapperObject(indexes, points, normals, texCoords);
        }

        /// <summary>
        /// Determines if surface is reversed or not.
        /// </summary>
        /// <param name="surface">
        /// The access.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool IsSurfaceReversed(Surface surface)
        {
            if (surface.Construction?.Connector is CeilingConnector)
            {
                return !surface.Reversed;
            }
            return surface.Reversed;
        }

        /// <summary>
        /// Builds the area.
        /// </summary>
        /// <param name="area">
        /// The area.
        /// </param>
        /// <param name="affineTransform">
        /// The affine transform.
        /// </param>
        /// <param name="plane">
        /// The plane.
        /// </param>
        /// <param name="surface">
        /// The access.
        /// </param>
        /// <param name="reversed">
        /// The reversed.
        /// </param>
        /// <param name="extrude">
        /// The extrude.
        /// </param>
        /// <returns>
        /// The <see cref="WrapperObject"/>.
        /// </returns>
        public static WrapperObject BuildArea(
            Area area,
            AffineTransform affineTransform,
            Plane plane,
            Surface surface,
            bool reversed = false,
            double extrude = 0)
        {
            // An extrusion of almost zero is treated as a flat triangulated area rather than a
            // solid.
            if (Math.Abs(extrude - 0) < 1e-5)
            {
                var triangles = Triangulation.Triangulate(RingTools.ShapeToRings(area, BaseTool3D.DefaultFlatness));

                return BuildTriangles(triangles, plane, surface, affineTransform);
            }

            bool flipUVCoords = reversed;
            // Only the end cap is built; the start cap is left open.
            var result = BuildIndexedFaceSet(extrude, plane, area, affineTransform, flipUVCoords, false, true);
            return new WrapperObject(result);
        }

        internal static IndexedFaceSet BuildIndexedFaceSet(
            double thickness,
            Plane plane,
            Area area,
            AffineTransform uvTransform,
            bool flipUVCoords,
            bool startCap,
            bool endCap)
        {
            var result = BaseTool3D.ExtrudeWithCaps(
                plane,
                area,
                0,
                thickness,
                startCap,
                endCap);

            // Texture coordinates are added after all geometry is built, so every face gets UVs
            // from the same plane and transform.
            result.AddTexCoords(plane, uvTransform);
            if (flipUVCoords)
            {
                result.FlipTexCoords(true, false);
            }

            return result;
        }

        internal static IndexedFaceSet BuildIndexedFaceSet(
            double thickness,
            Plane plane,
            Area area,
            AffineTransform uvTransform,
            bool flipUVCoords,
            List<EdgeOverlap> edges,
            Area tiledRegionArea)
        {
            var extrudeMaker = new ExtrudeMaker(plane, 0, thickness);
            var result = new IndexedFaceSet(false);

            // Each split-off sub-area is extruded on its own and appended to one face set.
            foreach (var subArea in AreaSplitter.Process(area))
            {
                result.Add(extrudeMaker.ExtrudeTileArea(subArea, edges, tiledRegionArea));
            }

            result.AddTexCoords(plane, uvTransform);
            if (flipUVCoords)
            {
                result.FlipTexCoords(true, false);
            }

            return result;
        }

        /// <summary>
        /// The build indexed face set.
        /// </summary>
        /// <param name="tRegion">
        /// The extrudable region.
        /// </param>
        /// <param name="area">
        /// The area.
        /// </param>
        /// <param name="plane">
        /// The plane.
        /// </param>
        /// <param name="uvTransform">
        /// The uv transform.
        /// </param>
        /// <param name="flipUVCoords">
        /// The flip uv coords.
        /// </param>
        /// <param name="fullArea">
        /// The texture area.
        /// </param>
        /// <param name="globalLines">
        /// The global lines.
        /// </param>
        /// <returns>
        /// The <see cref="IndexedFaceSet"/>.
        /// </returns>
        internal static IndexedFaceSet BuildIndexedFaceSet(
            TexturedRegion tRegion,
            Area area,
            Plane plane,
            AffineTransform uvTransform,
            bool flipUVCoords,
            Area fullArea,
            List<(Segment2D segment, PlaneSurface surface, double offset, Segment2D transformed)> globalLines)
        {
            var extrudeMaker = new ExtrudeMaker(plane, 0, tRegion.Thickness);
            var result = new IndexedFaceSet(false);

            foreach (var subArea in AreaSplitter.Process(area))
            {
                // Assumes the textured region's surface is a PlaneSurface; the cast throws
                // otherwise.
                result.Add(extrudeMaker.ExtrudeTexturedRegionArea((PlaneSurface)tRegion.Surface, subArea, fullArea, globalLines));
            }

            result.AddTexCoords(plane, uvTransform);
            if (flipUVCoords)
            {
                result.FlipTexCoords(true, false);
            }

            return result;
        }

        /// <summary>
        /// Builds the region on surface.
        /// </summary>
        /// <param name="region">
        /// The region.
        /// </param>
        /// <param name="surface">
        /// The access.
        /// </param>
        /// <param name="reversed">
        /// The reversed.
        /// </param>
        /// <param name="thickness">
        /// The thickness.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <param name="area">
        /// The area.
        /// </param>
        /// <returns>
        /// The <see cref="WrapperObject"/>.
        /// </returns>
        public static WrapperObject BuildRegionOnSurface(
            VisibleRegion region,
            Surface surface,
            bool reversed,
            double thickness,
            AffineTransform transform,
            Area area = null)
        {
            var tiledRegion = region as TiledRegion;
            // A tiled region always uses its joint area and ignores the area argument. Other
            // regions use the argument, or their own area if it is null.
            var regionArea = tiledRegion != null ? tiledRegion.JointArea : area ?? region.Area;
            if (tiledRegion?.Surface != null && tiledRegion.Surface.Type != SurfaceType.Ventilator && tiledRegion.Surface.Type != SurfaceType.Hole)
            {
                // Shrinks the tiled area by 0.01, except on ventilator and hole surfaces.
                regionArea = ShapeScaler.ScaleShapeProtected(regionArea, -0.01);
            }

            if (surface is PlaneSurface)
            {
                var planeSurface = (PlaneSurface)surface;
                return BuildArea(regionArea, transform, planeSurface.Plane, surface, reversed, thickness);
            }

            if (surface is CurvedSurface)
            {
                var cSurf = (CurvedSurface)surface;

                var wrapper = new WrapperObject();
                double offset = 0;

                // A curved surface is unrolled into flat parts along X. Each part covers [offset,
                // offset + RealLength) and is intersected with the region bounds' Y span.
                var rect = regionArea.GetBounds();

                foreach (var part in cSurf.Parts)
                {
                    var subArea = new Area(offset, rect.Y, part.RealLength, rect.Height);
                    subArea.Intersect(regionArea);

                    if (!subArea.IsEmpty())
                    {
                        // Uses the region's own UV transform, not the transform argument.
                        wrapper.Add(BuildArea(subArea, region.UVTransform, part.CalculatePlane(cSurf, offset), surface, reversed, thickness));
                    }

                    offset += part.RealLength;
                }

                return wrapper;
            }

            // Only plane and curved surfaces are handled.
            throw new NotSupportedException();
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the material used to design the object.
        /// </summary>
        public Material Material
        {
            get
            {
                return this.m_Material;
            }

            set
            {
                this.m_Material = value;
            }
        }

        /// <summary>
        /// Gets or sets a light that is fixed to this object ( second priority).
        /// </summary>
        public ObjectLight ObjectLight
        {
            get
            {
                return this.m_ObjectLight;
            }

            set
            {
                this.m_ObjectLight = value;
            }
        }

        /// <summary>
        /// Gets or sets the geometry effet.
        /// </summary>
        public IGeomEffect GeomEffect
        {
            get
            {
                return this.m_GeomEffect;
            }

            set
            {
                this.m_GeomEffect = value;
            }
        }

        /// <summary>
        /// Gets or sets the mirror plane normal.
        /// </summary>
        public Vector3D MirrorPlaneNormal
        {
            get
            {
                return this.m_MirrorPlaneNormal;
            }

            set
            {
                this.m_MirrorPlaneNormal = value;
            }
        }

        /// <summary>
        /// Gets or sets the associated object.
        /// </summary>
        public object AssociatedObject
        {
            get
            {
                return this.m_AssociatedObject;
            }

            set
            {
                this.m_AssociatedObject = value;
            }
        }

        #endregion

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public void Add(WrapperObject other)
        {
            // An empty target takes the other object's arrays by reference instead of copying
            // them.
            if (this.m_points == null)
            {
                this.m_points = other.Points;
                this.m_normals = other.Normals;
                this.m_texCoords = other.TexCoords;
                this.m_indexes = other.Indexes;

                return;
            }

            // Assumes both objects have point and index arrays once this one is not empty.
            int pC = this.Points.Length;
            int iC = this.Indexes.Length;
            
            int pC1 = other.Points.Length;
            int iC1 = other.Indexes.Length;

            var points = new Float3[pC + pC1];
            Array.Copy(this.Points, 0, points, 0, pC);
            Array.Copy(other.Points, 0, points, pC, pC1);

            var indexes = new int[iC + iC1];
            Array.Copy(this.Indexes, 0, indexes, 0, iC);
            for (int i = 0; i < other.Indexes.Length; i++)
            {
                // Shifts the appended indices by this object's point count.
                indexes[i + iC] = other.Indexes[i] + pC;
            }

            Float3[] normals;
            // Normals and texture coordinates are merged only if this object has them, and then
            // the other object must have them too.
            if (this.HasNormals)
            {
                normals = new Float3[pC + pC1];
                Array.Copy(this.Normals, 0, normals, 0, pC);
                Array.Copy(other.Normals, 0, normals, pC, pC1);
            }
            else
            {
                normals = null;
            }

            Float2[] texCoords;
            if (this.HasTexCoords)
            {
                texCoords = new Float2[pC + pC1];
                Array.Copy(this.TexCoords, 0, texCoords, 0, pC);
                Array.Copy(other.TexCoords, 0, texCoords, pC, pC1);
            }
            else
            {
                texCoords = null;
            }

            this.m_points = points;
            this.m_normals = normals;
            this.m_texCoords = texCoords;
            this.m_indexes = indexes;
        }

        /// <summary>
        /// Gets the indexes count.
        /// </summary>
        /// <value>
        /// The indexes count.
        /// </value>
        public int IndexesCount => this.Indexes?.Length ?? 0;

        /// <summary>
        /// Gets the points count.
        /// </summary>
        /// <value>
        /// The points count.
        /// </value>
        public int PointsCount => this.Points?.Length ?? 0;

        /// <summary>
        /// Gets a value indicating whether has normals.
        /// </summary>
        public bool HasNormals => this.Normals != null;

        /// <summary>
        /// Gets a value indicating whether has tex coords.
        /// </summary>
        public bool HasTexCoords => this.TexCoords != null && this.TexCoords.Length > 0;

        /// <summary>
        /// Gets or sets a value indicating whether is geometry double sided.
        /// </summary>
        public bool IsGeometryDoubleSided
        {
            get
            {
                if (this.m_Geometry3D == null)
                {
                    return false;
                }

                return this.m_Geometry3D.IsDoubleSided;
            }

            set
            {
                if (this.m_Geometry3D == null)
                {
                    return;
                }

                if (this.m_Geometry3D.IsDoubleSided == value)
                {
                    return;
                }

                if (value)
                {
                    // Clones before changing the geometry, so a shared Geometry3D is not modified.
                    // The arrays are then rebuilt.
                    this.m_Geometry3D = this.m_Geometry3D.Clone();
                    this.m_Geometry3D.MakeDoubleside();
                    this.Build(this.m_Geometry3D);
                }
                else
                {
                    this.m_Geometry3D = this.m_Geometry3D.Clone();
                    this.m_Geometry3D.UndoDoubleside();
                    this.Build(this.m_Geometry3D);
                }
            }
        }

        /// <summary>
        /// Builds the specified geometry.
        /// </summary>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        private void Build(Geometry3D geometry)
        {
            this.m_Geometry3D = geometry;

            var pointsCount = geometry.Coords.Count;

            var points = new Float3[pointsCount];

            // A normal that is missing beyond geometry.Normals.Count stays as the default zero
            // vector.
            var normals = geometry.Normals == null ? null : new Float3[pointsCount];

            var texCoords = geometry.TexCoords == null ? null : new Float2[pointsCount];

            for (int i = 0; i < pointsCount; i++)
            {
                points[i] = geometry.Coords[i].ToGalmeRelFloat3RightUpForward();

                if (normals != null && i < geometry.Normals.Count)
                {
                    normals[i] = geometry.Normals[i].ToGalmeRelFloat3RightUpForward();
                }

                if (texCoords != null)
                {
                    texCoords[i] = geometry.TexCoords[i].ToGalmeRelFloat2(false);
                }
            }

            // Assumes the geometry's index list converts to int[].
            this.Build((int[])geometry.Indexes, points, normals, texCoords);
        }

        /// <summary>
        /// Gets the normals.
        /// </summary>
        /// <value>
        /// The normals.
        /// </value>
        public Float3[] Normals => this.m_normals;

        /// <summary>
        /// Gets the tex coords.
        /// </summary>
        /// <value>
        /// The tex coords.
        /// </value>
        public Float2[] TexCoords => this.m_texCoords;

        /// <summary>
        /// Gets the indexes.
        /// </summary>
        /// <value>
        /// The indexes.
        /// </value>
        public int[] Indexes => this.m_indexes;

        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public Float3[] Points => this.m_points;

        /// <summary>
        /// Gets a value indicating whether can cast shadow.
        /// </summary>
        public bool CastShadow => this.m_Geometry3D == null || this.m_Geometry3D.CastShadow;

        /// <summary>
        /// Gets a value indicating whether can receive shadow.
        /// </summary>
        public bool ReceiveShadow => this.m_Geometry3D == null || this.m_Geometry3D.ReceiveShadow;

        /// <summary>
        /// Cuts off the extra points in points and indexes arrays.
        /// Bad indexes will be filled with zeros.
        /// </summary>
        /// <param name="maxSize"> Maximal points number to keep. </param>
        public void CutExtraPoints(int maxSize)
        {
            if (this.PointsCount > maxSize)
            {
                var points = new Float3[maxSize];
                // Keeps only the first maxSize points and their matching normals and texture
                // coordinates.
                Array.Copy(this.Points, points, maxSize);
                this.m_points = points;

                if (this.HasNormals)
                {
                    var normals = new Float3[maxSize];
                    Array.Copy(this.Normals, normals, maxSize);
                    this.m_normals = normals;
                }

                if (this.HasTexCoords)
                {
                    var texCoords = new Float2[maxSize];
                    Array.Copy(this.TexCoords, texCoords, maxSize);
                    this.m_texCoords = texCoords;
                }
            }

            if (this.IndexesCount > maxSize)
            {
                // Rounds down to a whole number of triangles. For example maxSize 100 keeps 99
                // indices.
                var newMaxSize = maxSize / 3 * 3;
                var indexes = new int[newMaxSize];
                Array.Copy(this.Indexes, indexes, newMaxSize);
                this.m_indexes = indexes;
            }

            for (int i = 0; i < this.IndexesCount; i++)
            {
                if (this.Indexes[i] >= maxSize)
                {
                    // An index that points past the kept points is sent to vertex 0. This keeps
                    // indices in range but can collapse a triangle.
                    this.Indexes[i] = 0;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether is empty.
        /// </summary>
        public bool IsEmpty => this.Indexes == null || this.Points == null || this.Indexes.Length == 0 || this.Points.Length == 0;

        /// <summary>
        /// Subdivides edges so they are not longer then a specified max segement length.
        /// </summary>
        /// <param name="maxSegmentLength"> The max segment length. </param>
        public void Tessellate(float maxSegmentLength)
        {
            Point3DCollection points;
            Vector3DCollection normals = null;
            Point2DCollection texCoords = null;

            if (this.IsEmpty)
            {
                return;
            }

            UInt16Collection newIndexes;
            // Retries with double the segment length until the tesselator returns a result. If it
            // never does, the loop does not end.
            while (true)
            {
                points = new Point3DCollection();
                foreach (var p in this.Points)
                {
                    // Coordinates are copied as they are, with no axis conversion, and copied back
                    // the same way.
                    points.Add(new Point3D(p.X, p.Y, p.Z));
                }

                if (this.Normals != null)
                {
                    normals = new Vector3DCollection();
                    foreach (var p in this.Normals)
                    {
                        normals.Add(new Vector3D(p.X, p.Y, p.Z));
                    }
                }

                if (this.TexCoords != null)
                {
                    texCoords = new Point2DCollection();
                    foreach (var p in this.TexCoords)
                    {
                        texCoords.Add(p.X, p.Y);
                    }
                }

                newIndexes = Tesselator3D.Tesselate(this.Indexes, points, normals, texCoords, maxSegmentLength);
                if (newIndexes != null)
                {
                    break;
                }

                maxSegmentLength *= 2;
            }

            // Results are stored only when the index count changed. A pass that adds no triangles
            // leaves the arrays untouched.
            if (newIndexes != null && newIndexes.Count != this.Indexes.Length)
            {
                this.m_indexes = newIndexes.ToInt32Array();
                this.m_points = new Float3[points.Count];
                for (int i = 0; i < points.Count; i++)
                {
                    this.m_points[i] = new Float3(
                        (float)points[i].X,
                        (float)points[i].Y,
                        (float)points[i].Z);
                }

                if (this.Normals != null)
                {
                    this.m_normals = new Float3[normals.Count];
                    for (int i = 0; i < normals.Count; i++)
                    {
                        this.m_normals[i] = new Float3(
                            (float)normals[i].X,
                            (float)normals[i].Y,
                            (float)normals[i].Z);
                    }
                }

                if (this.TexCoords != null)
                {
                    this.m_texCoords = new Float2[texCoords.Count];
                    for (int i = 0; i < texCoords.Count; i++)
                    {
                        this.m_texCoords[i] = new Float2(
                            (float)texCoords[i].X,
                            (float)texCoords[i].Y);
                    }
                }
            }
        }
    }
}
