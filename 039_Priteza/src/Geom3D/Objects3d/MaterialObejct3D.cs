/*
 * Binds one Material to one Geometry3D and presents the pair as a leaf Object3D. Nearly every
 * geometric operation is forwarded to Geometry: bounding boxes, transforms, normals, projection,
 * intersection and stretching. So Geometry must be set before these operations or the shadow and
 * double-side properties are used. The double-side flag is kept both here and on the geometry, and
 * the deserialization constructor reads it before the geometry so that an IndexedFaceSet restored
 * from bytes gets it. Clone and the deep-clone constructor pass the material through Copy and the
 * geometry and optional GeomEffect through Clone.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Linq;
using System.Runtime.Serialization;

using System.Xml.Linq;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Materials;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class MaterialObejct3D : Object3D
    {
        private Material m_material;
        private Geometry3D m_geometry;
        /// <summary>
        /// Defaults to true. It is held here as well as on Geometry so it can be serialized and
        /// handed to IndexedFaceSet.ReadFromStream.
        /// </summary>
        private Boolean m_allowDoubleSide = true;
        public MaterialObejct3D()
        {
        }
        /// <summary>
        /// Neither argument is checked; the forwarding members below dereference Geometry, so it
        /// must be non-null before they are used.
        /// </summary>
        public MaterialObejct3D(Material material, Geometry3D geometry)
        {
            this.Material = material;
            this.Geometry = geometry;
        }

        /// <exclude/>
        [Obsolete("Use Priteza.Framework.Util.Util.GetMaterialObjects() instead.")]
        override public void GetMaterials(HashSet<Material> result)
        {
            // The shared HashSet ignores a material that another object in the tree has already
            // added.
            base.GetMaterials(result);
            result.Add(this.Material);
        }

        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public Geometry3D Geometry
        {
            get { return m_geometry; }
            set { m_geometry = value; }
        }
        public IGeomEffect GeomEffect { set; get; }

        /// <exclude/>
        override public void EnableDoubleSide(Boolean value)
        {
            AllowDoubleSide = value;
        }
        /// <summary>
        /// Allow rasterization back facing triangles (default true).
        /// </summary>
        public Boolean AllowDoubleSide
        {
            get
            {
                return m_allowDoubleSide;
            }
            // Writes to Geometry before the field, so Geometry must already be set; Clone relies
            // on its object initializer running after the constructor has assigned the geometry.
            set
            {
                Geometry.AllowDoubleSide = value;
                m_allowDoubleSide = value;
            }
        }
        /// <summary>
        /// Whether this object blocks light or not (default true).
        /// </summary>
        public Boolean CastShadow
        {
            // There is no local field: both shadow flags live only on Geometry, which is why
            // GetObjectData reads them through these properties and the deserialization
            // constructor sets them only after m_geometry is restored.
            get { return Geometry.CastShadow; }
            set { Geometry.CastShadow = value; }
        }

        /// <summary>
        /// Whether this object should be shadowed or not (default true).
        /// </summary>
        public Boolean ReceiveShadow
        {
            get { return Geometry.ReceiveShadow; }
            set { Geometry.ReceiveShadow = value; }
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.CalculateBoundingBox()"/>
        override public BoundingBox CalculateBoundingBox()
        {
            // Passes the pending Transform, so the box reflects the object as placed even though
            // the coordinates change only after CompileTransform.
            return Geometry.GetBoundingBox(this.Transform);
        }
        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.CalculateBoundingBox(ITransform3D)"/>
        override public BoundingBox CalculateBoundingBox(ITransform3D transform)
        {
            // Multiplies the pending Transform and the caller's transform into one matrix; matrix
            // products are order-sensitive, so swapping the operands changes the box.
            return Geometry.GetBoundingBox(this.Transform.BuildMatrix() * transform.BuildMatrix());
        }

        /// <exclude/>
        override protected void ApplyTransform(ITransform3D transform)
        {
            // Reached from CompileTransform in the base class; it rewrites the geometry itself,
            // after which the base resets Transform to identity.
            Geometry.ApplyTransform(transform);
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Normalize()"/>
        override public void Normalize()
        {
            Geometry.Normalize();
        }

        /// <exclude/>
        override public GeneralPath BuildProjection(Plane plane)
        {
            return Geometry.CalculateProjection(plane);
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.BuildIntersection(Plane,Segment2DCollection)"/>
        override public void BuildIntersection(Plane plane, Segment2DCollection result)
        {
            Geometry.BuildIntersection(plane, result);
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Flip()"/>
        override public void Flip()
        {
            // Mirrors the mesh in place across the plane X = 0 by negating vertex and normal X
            // components, then reverses the winding of each triangle.
            int indexesCount, verticesCount;

            verticesCount = Geometry.Coords.Count;
            for (int i = 0; i < verticesCount; i++)
            {
                Point3DF p = Geometry.Coords[i];
                p.X = -p.X;
                Geometry.Coords[i] = p;
            }


            // Normals are optional; when present they are mirrored the same way so shading follows
            // the mirrored faces.
            if (Geometry.Normals != null)
                for (int normalsCount = Geometry.Normals.Count, i = 0; i < normalsCount; i++)
                {
                    Vector3DF p = Geometry.Normals[i];
                    p.X = -p.X;
                    Geometry.Normals[i] = p;
                }

            //обмен вершин индексов примитивов
            //мотивировано тем, что после отражательного преобразования полигоны имеют другую ориентацию
            indexesCount = Geometry.Indexes.Count;
            // Indexes are taken three at a time; swapping the second and third keeps the first
            // vertex, e.g. (4, 7, 9) becomes (4, 9, 7).
            for (int i = 0; i < indexesCount; i += 3)
            {
                Int32 a = Geometry.Indexes[i + 1];
                Geometry.Indexes[i + 1] = Geometry.Indexes[i + 2];
                Geometry.Indexes[i + 2] = a;
            }
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Flip(Vector3D)"/>
        override public void Flip(Vector3D vector)
        {
            // Only IndexedFaceSet geometry is flipped about an axis; other geometry, and any
            // vector not equal to one of the three unit axes, leaves the object unchanged.
            IndexedFaceSet indexedFaceSet = Geometry as IndexedFaceSet;
            if (indexedFaceSet == null) return;

            if (vector == Vector3D.OrtX)
                indexedFaceSet.Flip(true, false, false);
            else
                if (vector == Vector3D.OrtY)
                indexedFaceSet.Flip(false, true, false);
            else
                    if (vector == Vector3D.OrtZ)
                indexedFaceSet.Flip(false, false, true);
        }
        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Rotate(Vector3D,double)"/>
        override public void Rotate(Vector3D rotateVector, Double angle)
        {
            // The angle arrives in degrees and is converted to radians, e.g. 90 becomes π/2. The
            // matrix replaces Transform, then CompileTransform bakes it into the geometry and
            // resets Transform before Normalize runs.
            Matrix4D rotateMatrix = new Matrix4D();
            if (rotateVector == Vector3D.OrtX)
            {
                rotateMatrix.RotateX(angle * Math.PI / 180);
            }
            else if (rotateVector == Vector3D.OrtY)
            {
                rotateMatrix.RotateY(angle * Math.PI / 180);
            }
            else if (rotateVector == Vector3D.OrtZ)
            {
                rotateMatrix.RotateZ(angle * Math.PI / 180);
            }
            this.Transform = rotateMatrix;
            this.CompileTransform();
            this.Normalize();
        }

        /// <exclude/>
        protected internal override void FillWithGeometries(List<Geometry3D> list)
        {
            list.Add(this.Geometry);
        }
        public override long GetCountPolygons()
        {
            // Treats Indexes as a triangle list, e.g. 36 indexes give 12 polygons.
            return Geometry.Indexes.Count / 3;
        }

        /// <exclude/>
        public override void RebuildNormals()
        {
            this.Geometry.RebuildNormals();
        }
        public override void RebuildNormals(double? smoothingParameter)
        {
            // A null smoothing parameter falls back to the parameterless rebuild.
            if (smoothingParameter.HasValue)
                this.Geometry.RebuildNormals(smoothingParameter.Value);
            else
                this.Geometry.RebuildNormals();
        }
        public override void FixFaceOrientation()
        {
            this.Geometry.FixFaceOrientation();
        }
        public override void Stretch(Point3DF planePoint, Vector3DF planeNormal, float magnitude, float epsilon = 1E-06f)
        {
            Geometry.Stretch(planePoint, planeNormal, magnitude, epsilon, true, false);
        }
        #region Serialization
        /// <exclude />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // An IndexedFaceSet is written as a byte array in its own SaveToStream format, while
            // other geometry goes through the formatter; the deserialization constructor tells the
            // two forms apart by type.
            IndexedFaceSet indexedFaceSet = m_geometry as IndexedFaceSet;
            
            //пишем как есть для ускорения
            if (indexedFaceSet != null)
            {
                using (MemoryStream fs = new MemoryStream())
                {
                    indexedFaceSet.SaveToStream(fs);
                    info.AddValue("m_geometry", fs.GetBuffer());
                }
            }
            else
                info.AddValue("m_geometry", m_geometry);


            // The shadow flags are read through the properties, i.e. from Geometry, so Geometry
            // must be non-null here.
            info.AddValue("m_material", m_material);
            info.AddValue("m_allowDoubleSide", m_allowDoubleSide);
            info.AddValue("CastShadow", this.CastShadow);
            info.AddValue("ReceiveShadow", this.ReceiveShadow);
            info.AddValue("GeomEffect", GeomEffect);
        }
        /// <exclude />
#pragma warning disable RECS0154
        protected MaterialObejct3D(SerializationInfo info, StreamingContext context) :
            base(info, context)
#pragma warning restore RECS0154
        {
            SerializationInfoEx serialInfoEx = new SerializationInfoEx(info);
            // Read first because ReadFromStream below receives AllowDoubleSide; true is the
            // default passed to SerializationInfoEx.
            m_allowDoubleSide = serialInfoEx.GetValue<Boolean>("m_allowDoubleSide", true);

            // Either a Geometry3D stored by the formatter or the byte array written for an
            // IndexedFaceSet.
            Object geomObj = info.GetValue("m_geometry", typeof(object));
            Geometry3D geomObj3D = geomObj as Geometry3D;
            if (geomObj3D != null)
            {
                m_geometry = geomObj3D;
            }
            else
            {
                using (MemoryStream ms = new MemoryStream((Byte[])geomObj))
                    m_geometry = IndexedFaceSet.ReadFromStream(ms, this.AllowDoubleSide);
            }

            m_material = (Material)info.GetValue("m_material", typeof(Material));
            // Must follow the m_geometry assignment because these setters write to Geometry.
            CastShadow = serialInfoEx.GetValue<Boolean>("CastShadow", true);
            ReceiveShadow = serialInfoEx.GetValue<Boolean>("ReceiveShadow", true);
            GeomEffect = serialInfoEx.GetValue<IGeomEffect>("GeomEffect", (IGeomEffect)null);
        }
        #endregion Serialization
        internal override bool IsValid()
        {
            // Object3DGroup.IsValid combines this check over all of its children.
            return Geometry != null;
        }
        public override Object3D Clone()
        {
            // Duplicates the material, the geometry and any GeomEffect. CloneBase then copies
            // transform, tags, visibility, parent and ID, and GeomEffect is assigned last.
            var clonedMaterial = Material.Copy();
            var clonedGeometry = Geometry.Clone();
            IGeomEffect clonedGeomEffect = null;
            if (GeomEffect != null)
                clonedGeomEffect = GeomEffect.Clone();

            MaterialObejct3D retCloneObject = new MaterialObejct3D(clonedMaterial, clonedGeometry)
            {
                AllowDoubleSide = AllowDoubleSide
            };
            CloneBase(retCloneObject, this);
            retCloneObject.GeomEffect = clonedGeomEffect;
            return retCloneObject;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Passes the mapping dictionary to the copy constructor below, which hands it to the
            // base class.
            return new MaterialObejct3D(this, mapDict);
        }

        protected MaterialObejct3D(MaterialObejct3D srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // The material and geometry do not go through mapDict; they use Copy and Clone
            // directly, as Clone above does.
            m_allowDoubleSide = srcObj.m_allowDoubleSide;
            m_material = srcObj.m_material.Copy();
            m_geometry = srcObj.m_geometry.Clone();
            if (srcObj.GeomEffect != null)
                GeomEffect = srcObj.GeomEffect.Clone();
            else
                GeomEffect = null;
        }
    }
}
