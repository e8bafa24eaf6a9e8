/*
 * Turns a 3D object into a mural whose sides are flat faces. GetPlaneTriangles reads each
 * geometry's indexed triangles, drops those with repeated corners or tiny area, and groups the
 * rest by shared plane. CreateSurfaces then turns each group into a plane surface wrapped in a
 * construction face. Size comes from a bounding box that is computed lazily from the object, in
 * global coordinates once a connector exists; GetObjectData adds only that box to what the base
 * writes, and cloning copies it. Width, height and thickness read the box's X, Z and Y extents and
 * cannot be changed, and auto tiling and tiling plans are switched off. ConvertToFaces is a static
 * variant that reorients, moves and scales a geometry before grouping, and grows the given mural's
 * box as it goes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public sealed class GeometryMural : Mural
    {
        /// <summary>
        /// Cached flat rectangle built from the box's X and Y sizes; it is not serialized, so Shape
        /// rebuilds it on first use after loading.
        /// </summary>
        [NonSerialized]
        private Area m_shape;
        /// <summary>
        /// Extent of the object; null means not yet computed, and the BoundingBox property fills it
        /// on first read.
        /// </summary>
        private BoundingBox m_bbox;

        /// <summary>
        /// An empty box is created up front, so BoundingBox never has to fall back to Object3D,
        /// which this constructor leaves unset.
        /// </summary>
        public GeometryMural() : base(true)
        {
            ForbidAutoTiling = true;
            SkipTilingPlans = true;
            m_bbox = new BoundingBox();
        }

        /// <summary>
        /// The 500 by 300 area only seeds the base; CreateSurfaces then replaces the sides with the
        /// object's triangles, and Shape reports the box's size instead.
        /// </summary>
        public GeometryMural(Object3D object3D) : base(new Area(0, 0, 500, 300))
        {
            if (object3D == null)
            {
                throw new ArgumentNullException("object3D");
            }

            Object3D = object3D;
            // Object3D must be set before this call, because CreateSurfaces both sizes the box and
            // reads the triangles from it.
            CreateSurfaces();
            ForbidAutoTiling = true;
            SkipTilingPlans = true;
        }

        /// <summary>
        /// Built lazily from the box. If either horizontal size is zero or NaN, UpdateShape leaves
        /// the cache empty, this returns null, and the next read tries again.
        /// </summary>
        public override Area Shape
        {
            get
            {
                if (m_shape == null)
                { 
                    UpdateShape();
                }

                return m_shape;
            }
        }

        /// <summary>
        /// Dimensions follow from the geometry, so width, height and thickness can't be edited;
        /// their setters below discard any value.
        /// </summary>
        public override bool CanModifyWidth
        {
            get { return false; }
        }

        public override bool CanModifyHeight
        {
            get { return false; }
        }

        public override bool CanModifyThickness
        {
            get { return false; }
        }

        private Object3D Object3D { get; set; }
        #region public methods

        /// <summary>
        /// Without a room, falls back to the base footprint. Otherwise it projects every side's
        /// main region onto the room floor surface and adds the results together, so the footprint
        /// follows the actual faces rather than the box.
        /// </summary>
        public override Area GetShapeOnGround()
        {
            if (Room == null)
            {
                return base.GetShapeOnGround();
            }

            Area area = new Area();
            foreach (Surface side in AllSurfaces)
            {
                Area tempArea = Room.Floor.Surface.Project(side.MainRegion.Area, side, false);
                area.Add(tempArea);
            }
            return area;
        }

        /// <summary>
        /// Rebuilds all sides from the current object. It refreshes the cached shape, clears the
        /// side faces and empties the top and bottom regions. It then adds one plane-surface face
        /// per coplanar triangle group and finally reapplies the default material. Calling it again
        /// replaces the sides rather than appending to them.
        /// </summary>
        public void CreateSurfaces()
        {
            UpdateShape();
            Sides.Clear();
            TopFace.Surface.MainRegion.FullArea = new Area();
            BottomFace.Surface.MainRegion.FullArea = new Area();

            // Groups are created with the orthogonal-plane option, which tries to give each 2D
            // outline axes along right-angled triangle edges.
            List<PlaneTriangles> triangles = GetPlaneTriangles(Object3D);
            foreach (PlaneTriangles item in triangles)
            {
                Shape shape = item.GetAsShape();
                PlaneSurface surface = new PlaneSurface(item.Plane, shape);
                surface.Type = SurfaceType.GeometryMural;
                Sides.Add(new ConstructionFace(surface));
            }

            SetDefaultMaterial();
        }

        /// <summary>
        /// Groups an object's triangles by plane, one geometry at a time; triangles from different
        /// geometries are never merged into one group, even when coplanar. Double-sided indexed
        /// face sets go through UndoDoubleside before their indexes are read.
        /// </summary>
        public static List<PlaneTriangles> GetPlaneTriangles(Object3D object3D)
        {
            List<Geometry3D> geometries = object3D.GetGeometries();
            List<PlaneTriangles> returnVal = new List<PlaneTriangles>();
            foreach (Geometry3D geometry in geometries)
            {
                List<Triangle3D> allTriangles = new List<Triangle3D>();
                IndexedFaceSet ifs = geometry as IndexedFaceSet;
                if (ifs != null && ifs.IsDoubleSided)
                {
                    ifs.UndoDoubleside();
                }

                Point3DFCollection coords = geometry.Coords;
                Int32Collection indexes = geometry.Indexes;
                // Indexes are read three at a time as one triangle. The Count - 2 bound stops
                // before a trailing incomplete triple; for example, 7 indexes give triangles at 0
                // and 3 only.
                for (int i = 0; i < indexes.Count - 2; i += 3)
                {
                    Point3DF p1 = coords[indexes[i]];
                    Point3DF p2 = coords[indexes[i + 1]];
                    Point3DF p3 = coords[indexes[i + 2]];
                    // A triangle with two equal corners spans no plane, so it is skipped.
                    if (p1 == p2 || p1 == p3 || p2 == p3)
                    {
                        //bad triangle
                        continue;
                    }

                    Triangle3D triangle = new Triangle3D(new Point3D(p1), new Point3D(p2), new Point3D(p3));
                    double area = triangle.CalculateArea();
                    // Triangles with an area under 1 square unit are dropped as well;
                    // ConvertToFaces does not apply this filter.
                    if (area < 1)
                    {
                        continue;
                    }
                    allTriangles.Add(triangle);
                }

                List<PlaneTriangles> tempTriangles = new List<PlaneTriangles>();
                // Greedy grouping: each triangle joins the first group whose plane is within
                // EqualPlane's tolerance of all three corners, or else starts a new group. After a
                // removal, i steps back so that the triangle that shifted into slot i is still
                // visited.
                for (int i = 0; i < allTriangles.Count; i++)
                {
                    Triangle3D tri = allTriangles[i];
                    bool planeFound = false;
                    foreach (PlaneTriangles item in tempTriangles)
                    {
                        if (item.EqualPlane(tri))
                        {
                            planeFound = true;
                            item.AddTriangle(tri);
                            allTriangles.RemoveAt(i);
                            i--;
                            break;
                        }
                    }

                    if (!planeFound)
                    {
                        tempTriangles.Add(new PlaneTriangles(tri, true));
                    }
                }

                returnVal.AddRange(tempTriangles);
            }
            return returnVal;
        }
        #endregion
        #region private methods
        /// <summary>
        /// NaN sizes count as zero. A zero width or depth leaves m_shape untouched, so an earlier
        /// shape is kept, or Shape stays null.
        /// </summary>
        private void UpdateShape()
        {
            double x = double.IsNaN(BoundingBox.SizeX) ? 0.0 : BoundingBox.SizeX;
            double y = double.IsNaN(BoundingBox.SizeY) ? 0.0 : BoundingBox.SizeY;
            if(x != 0 && y != 0)
            {
                m_shape = new Area(0, 0, x, y);
            }
        }
        #endregion
        #region implementation Mural

        public override void Update()
        {

        }

        /// <summary>
        /// Width is the box's X size, Height its Z size and Thickness its Y size; all three are
        /// read live from the cached box.
        /// </summary>
        public override double Width
        {
            get
            {
                return BoundingBox.SizeX;
            }

            set { }
        }

        public override double Height
        {
            get
            {
                return BoundingBox.SizeZ;
            }

            set { }
        }

        public override double Thickness
        {
            get { return BoundingBox.SizeY; }
            set { }
        }

        /// <summary>
        /// Computed once from Object3D, using the global matrix when a connector exists and a
        /// default new matrix otherwise. After that, the cached box is returned even if the
        /// connection changes.
        /// </summary>
        private BoundingBox BoundingBox
        {
            get { return m_bbox ?? (m_bbox = Object3D.CalculateBoundingBox(Connector == null ? new Matrix4D() : GlobalMatrix)); }
        }

        /// <summary>
        /// Re-declares the base Sides and returns the same collection, so changes made through it
        /// affect the base faces.
        /// </summary>
        public new FaceCollection Sides
        {
            get { return base.Sides; }
        }

        public override bool EnabledCoveringlayer
        {
            get { return false; }
        }

        /// <summary>
        /// Moves the cached box by the given offset. It reads m_bbox directly, so the box must
        /// already exist.
        /// </summary>
        public void SetBoundingBoxLocation(Point3D location)
        {
            m_bbox.Translate(location);
        }

        /// <summary>
        /// Applies RotateX(-π/2) and RotateY(-π) to the geometry, moves it so that globalBBox's
        /// minimum corner lands at the origin, and scales it. It then adds every vertex to the
        /// mural's box and groups the triangles by plane as GetPlaneTriangles does, but without the
        /// small-area filter or orthogonal planes. ScaleSize writes the scaled points back into the
        /// geometry's coordinates.
        /// </summary>
        public static FaceCollection ConvertToFaces(Geometry3D geometry, GeometryMural mural, BoundingBox globalBBox, Vector3D normal)
        {
            //reorient faces
            Matrix4D rotation = new Matrix4D();
            rotation.RotateX(-Math.PI/2);
            rotation.RotateY(-Math.PI);
            geometry.ApplyTransform(rotation);
            //now translate in upper left corner => it will remain like this
            Matrix4D translate = Matrix4D.BuildTranslation(-globalBBox.MinX, -globalBBox.MinY, -globalBBox.MinZ);
            geometry.ApplyTransform(translate);
            ScaleSize(geometry);

            //build shape
            FaceCollection returnVal = new FaceCollection();
            List<Triangle3D> allTriangles = new List<Triangle3D>();
            Point3DFCollection coords = geometry.Coords;
            Int32Collection indexes = geometry.Indexes;
            // The mural's box grows to include every vertex, including those of triangles skipped
            // below.
            foreach (Point3DF p1 in coords)
            {
                mural.BoundingBox.Add(new Point3D(p1.X, p1.Y, p1.Z));
            }

            for (int i = 0; i < indexes.Count - 2; i += 3)
            {
                Point3DF p1 = coords[indexes[i]];
                Point3DF p2 = coords[indexes[i + 1]];
                Point3DF p3 = coords[indexes[i + 2]];
                if (p1 == p2 || p1 == p3 || p2 == p3)
                {
                    //bad triangle
                    continue;
                }

                Triangle3D triangle = new Triangle3D(new Point3D(p1), new Point3D(p2), new Point3D(p3));
                allTriangles.Add(triangle);
            }

            List<PlaneTriangles> tempTriangles = new List<PlaneTriangles>();
            for (int i = 0; i < allTriangles.Count; i++)
            {
                Triangle3D tri = allTriangles[i];
                bool planeFound = false;
                foreach (PlaneTriangles item in tempTriangles)
                {
                    if (item.EqualPlane(tri))
                    {
                        planeFound = true;
                        item.AddTriangle(tri);
                        allTriangles.RemoveAt(i);
                        i--;
                        break;
                    }
                }

                if (!planeFound)
                {
                    tempTriangles.Add(new PlaneTriangles(tri));
                }
            }

            foreach (PlaneTriangles item in tempTriangles)
            {
                Shape shape = item.GetAsShape();
                ConstructionFace side = new ConstructionFace(new PlaneSurface(item.Plane, shape));
                Rectangle2D bounds = shape.GetBounds();
                // The face's Shape is a 2D line along the left edge of its outline's bounds; for
                // example, bounds of 10..40 by 0..25 give the line (10,0)-(10,25).
                side.Shape = new Line2D(new Point2D(bounds.MinX, bounds.MinY), new Point2D(bounds.MinX, bounds.MaxY));
                returnVal.Add(side);
            }

            return returnVal;
        }

        /// <summary>
        /// Multiplies every coordinate by 25.4 and stores the result as float, so scaling the same
        /// geometry twice compounds the factor.
        /// </summary>
        private static void ScaleSize(Geometry3D geometry)
        {
            for (int i = 0; i < geometry.Coords.Count; i++)
            {
                Point3DF original = geometry.Coords[i];
                float x = (float) (original.X * 25.4);
                float y = (float)(original.Y * 25.4);
                float z = (float)(original.Z * 25.4);
                geometry.Coords[i] = new Point3DF(x, y, z);
            }
        }
        #endregion
        #region serialization
        /// <summary>
        /// Restores the box written by GetObjectData; m_shape is rebuilt lazily on the next Shape
        /// read.
        /// </summary>
        public GeometryMural(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_bbox = (BoundingBox)info.GetValue("BoundingBox", typeof(BoundingBox));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BoundingBox", BoundingBox);
        }
        #endregion

        #region DeepCloneable
        /// <summary>
        /// The base copy is taken while the source mural is disconnected; the copy constructor
        /// restores the source's connections once it has finished.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            DisconnectMural();
            return new GeometryMural(this, mapDict);
        }

        private GeometryMural(GeometryMural srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
        {
            // The clone gets its own copy of the box, so SetBoundingBoxLocation on one mural
            // doesn't move the other's box.
            m_bbox = (BoundingBox)srcObj.m_bbox.Clone();
            srcObj.RestoreMuralConnections();
        }
        #endregion
    }
}
