/*
 * Defines the abstract scene node that leaf objects and groups derive from. Its pending Transform
 * stays separate from the geometry until CompileTransform applies it and resets it to identity.
 * Derived types implement the abstract geometry operations, and the helpers here build on them:
 * Scale composes, compiles and normalizes, while the Center methods only adjust Transform from the
 * current bounding box. ForeachMaterialObject and EqualsOrContains walk Object3DGroup trees
 * recursively, and pictures come from a static ImageGenerator that CurImageGenerator can replace.
 * Tags and transform take part in serialization, in the shallow copy made by CloneBase and in
 * mapped deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.drametro;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public abstract class Object3D : AbstractChild
    {

        /// <summary>
        /// Starts as the shared IdentityTransform.Instance. CompileTransform compares against that
        /// instance by reference, so only this exact object means nothing is pending.
        /// </summary>
        private ITransform3D m_transform = IdentityTransform.Instance;
        private Object m_tag;
        private Object m_tag2;

        public abstract BoundingBox CalculateBoundingBox();
        public abstract BoundingBox CalculateBoundingBox(ITransform3D tranform);

        protected abstract void ApplyTransform(ITransform3D transform);

        public abstract void Normalize();
        public abstract void RebuildNormals();
        public abstract void RebuildNormals(Nullable<double> smoothingParameter);
        public abstract void FixFaceOrientation();
        public abstract void BuildIntersection(Plane plane, Segment2DCollection result);
        public abstract void Flip();
        public abstract void Rotate(Vector3D rotateVector, Double angle);
        public abstract void Flip(Vector3D vector);
        public abstract void Stretch(Point3DF planePoint, Vector3DF planeNormal, float magnitude, float epsilon = 1e-6f);
        public abstract void EnableDoubleSide(Boolean value);
        public abstract Int64 GetCountPolygons();
        protected internal abstract void FillWithGeometries(List<Geometry3D> list);
        internal abstract Boolean IsValid();
        public abstract GeneralPath BuildProjection(Plane plane);
        public abstract Object3D Clone();
        /// <summary>
        /// Static and shared by every Object3D, so replacing it changes BuildPicture for all
        /// objects.
        /// </summary>
        public static ImageGenerator CurImageGenerator
        {
            get { return s_curImageGenerator; }
            set { s_curImageGenerator = value; }
        }

        protected Object3D()
        {
        }
        /// <summary>
        /// Calls the action on a leaf MaterialObejct3D directly, or on every MaterialObejct3D at
        /// any depth under a group; other kinds of object are ignored. The context is passed
        /// unchanged to each call.
        /// </summary>
        public void ForeachMaterialObject<TContext>(Action<MaterialObejct3D, TContext> action, TContext context)
        {
            if (this is Object3DGroup)
            {
                ForeachMaterialObjectImpl((this as Object3DGroup), action, context);
            }
            else
                if (this is MaterialObejct3D)
                action((this as MaterialObejct3D), context);
        }
        /// <summary>
        /// Depth-first in Children order; a child that is neither a material object nor a group,
        /// such as null, is skipped.
        /// </summary>
        void ForeachMaterialObjectImpl<TContext>(Object3DGroup group, Action<MaterialObejct3D, TContext> action, TContext context)
        {
            foreach (Object3D cobj in group.Children)
            {
                MaterialObejct3D mobj = cobj as MaterialObejct3D;
                if (mobj != null)
                    action(mobj, context);
                else
                    if (cobj is Object3DGroup)
                    ForeachMaterialObjectImpl((Object3DGroup)cobj, action, context);
            }
        }
        /// <exclude/>
        [Obsolete("Use Priteza.Framework.Util.Util.GetMaterialObjects() instead.")]
        virtual public void GetMaterials(HashSet<Material> result)
        {
        }

        public Object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Дополнительное поле для хранения дополнительной геометрической информации.
        /// </summary>
        public Object Tag2
        {
            get { return m_tag2; }
            set { m_tag2 = value; }
        }

        /// <summary>
        /// Трансформация объекта. Facets меняются только после вызова CompileTransform или Normalize
        /// Все значения вращения должны быть переведены в Radians, например: trans.Angle * Math.PI / 180; (в градусах)
        /// </summary>
        public ITransform3D Transform
        {
            get { return m_transform; }
            set { m_transform = value; }
        }

        /// <summary>
        /// Перекомпилирует трансформацию в объект
        /// </summary>
        public void CompileTransform()
        {
            CompileTransform(IdentityTransform.Instance);
        }
        public void CompileTransform(ITransform3D extraTransform)
        {
            // When a transform is pending, it is multiplied with the extra transform and applied
            // once, then reset to identity; otherwise only the extra transform is applied.
            // Object3DGroup.ApplyTransform calls this on each child with the group's transform as
            // the extra one.
            if (this.Transform != IdentityTransform.Instance)
            {
                if (extraTransform != IdentityTransform.Instance)
                    ApplyTransform(extraTransform.BuildMatrix() * Transform.BuildMatrix());
                else
                    ApplyTransform(Transform);
                this.Transform = IdentityTransform.Instance;
            }
            else
                ApplyTransform(extraTransform);
        }

        /// <summary>
        /// Смещение объекта, чтобы он был расположен в центре бокового описанного box`а по осям X и Y.
        /// </summary>
        public void CenterObjectXYAxis()
        {
            // Moves the box's X and Y centres and its lowest Z to 0; e.g. X from 2 to 6 shifts by
            // -4 and Z from 1 to 5 by -1. The translation is only combined into Transform, not
            // compiled.
            BoundingBox box = this.CalculateBoundingBox();
            this.Transform = this.Transform.BuildMatrix() * Matrix4D.BuildTranslation(
                -(box.MaxX + box.MinX) / 2.0,
                -(box.MaxY + box.MinY) / 2.0,
                -box.MinZ);
        }
        /// <summary>
        /// Смещение объекта, чтобы он был расположен в центре бокового описанного box`а.
        /// </summary>
        public void CenterObject()
        {
            // Also centres Z, e.g. Z from 1 to 5 shifts by -3.
            BoundingBox box = this.CalculateBoundingBox();
            this.Transform = this.Transform.BuildMatrix() * Matrix4D.BuildTranslation(
                -(box.MaxX + box.MinX) / 2.0,
                -(box.MaxY + box.MinY) / 2.0,
                -(box.MaxZ + box.MinZ) / 2.0);
        }
        /// <summary>
        /// Масштабирует geometric3D-объект:
        /// X*=sx
        /// Y*=sy
        /// Z*=sz
        /// </summary>
        public void Scale(double sx, double sy, double sz)
        {
            // Any pending transform is combined with the scale, which is applied after it.
            this.Transform = Matrix4D.BuildScale(sx, sy, sz) * this.Transform.BuildMatrix();
            // Compiling here means Scale, unlike the Center methods, changes the geometry and
            // leaves Transform at identity.
            this.CompileTransform();
            this.Normalize();
        }

        /// <summary>
        /// Строит сечение объекта заданной плоскостью.
        /// </summary>
        public Segment2DCollection BuildIntersection(Plane plane)
        {
            // Collects the abstract overload's output into a fresh collection.
            Segment2DCollection segments = new Segment2DCollection();
            this.BuildIntersection(plane, segments);
            return segments;
        }

        public Bitmap BuildPicture(Plane plane, double resolution)
        {
            BoundingBox bbox;
            // This overload gives the generator this instance; the overload below gives it a
            // DeepClone and also returns the bounding box the generator reports.
            return CurImageGenerator.GetBitmap(this, plane, resolution, out bbox);
        }
        public Bitmap BuildPicture(Plane plane, double resolution/*pixels per meter*/, out BoundingBox bbox)
        {
            return CurImageGenerator.GetBitmap(DeepClone() as Object3D, plane, resolution, out bbox);
        }

        /// <summary>
        /// Used until CurImageGenerator is set to another generator.
        /// </summary>
        private static ImageGenerator s_curImageGenerator = new DefaultImageGenerator();

        class DefaultImageGenerator : ImageGenerator
        {
            /// <summary>
            /// Fills the requested size with a green ellipse; obj, plane and bbox are not used.
            /// </summary>
            protected override Bitmap RenderPicture(Object3D obj, Plane plane, Size size, BoundingBox bbox)
            {
                Bitmap bitmap = new Bitmap(size.Width, size.Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.FillEllipse(Brushes.Green, 0, 0, size.Width, size.Height);
                }
                return bitmap;
            }
        }

        /// <exclude/>
        virtual public List<LightMaterialObject3D> GetLightMaterialObject3Ds()
        {
            // Leaf objects return null here; Object3DGroup gathers its children's lists and skips
            // the nulls.
            return null;
        }

        public List<Geometry3D> GetGeometries()
        {
            List<Geometry3D> retList = new List<Geometry3D>();
            // Leaves add their geometry and groups recurse, so the list is flat over the whole
            // tree.
            this.FillWithGeometries(retList);
            return retList;
        }

        /// <summary>
        /// Chooses the geometry whose untransformed bounding box has the largest MaxSize and asks
        /// it for the cut plane. At least one geometry with MaxSize above 0 is required, or maxGeom
        /// is still null when CalculateCutPlane is called.
        /// </summary>
        public Double GetCutPlane(Double maxCut)
        {
            Geometry3D maxGeom = null;
            Double maxMaxSize = 0;
            foreach (var geom in GetGeometries())
            {
                var maxSize = geom.GetBoundingBox(IdentityTransform.Instance).MaxSize;
                if (maxSize > maxMaxSize)
                {
                    maxMaxSize = maxSize;
                    maxGeom = geom;
                }
            }

            return maxGeom.CalculateCutPlane(maxCut);
        }
        #region Serialization
        /// <exclude />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_tag", m_tag);
            info.AddValue("m_tag2", m_tag2);
            info.AddValue("m_transform", m_transform);
        }
        /// <exclude />
#pragma warning disable RECS0154
        protected Object3D(SerializationInfo info, StreamingContext context)
            : base(info, context)
#pragma warning restore RECS0154
        {
            // A tag whose type could not be loaded comes back as a TypeLoadExceptionHolder;
            // matching that type name replaces the placeholder with null.
            m_tag = info.GetValue("m_tag", typeof(object));
            m_transform = (ITransform3D)info.GetValue("m_transform", typeof(ITransform3D));
            if (m_tag != null)
            {
                //ominous type load exception
                if (m_tag.GetType().ToString().Contains("System.Runtime.Serialization.TypeLoadExceptionHolder"))
                    m_tag = null;
            }

            SerializationInfoEx serialInfoEx = new SerializationInfoEx(info);
            // Unlike m_tag, m_tag2 is read through SerializationInfoEx with null as its default.
            m_tag2 = serialInfoEx.GetValue<Object>("m_tag2", (Object)null);
        }
        #endregion Serialization

        public Boolean EqualsOrContains(Object3D obj)
        {
            // Equals is tested first, so a group matches itself; after that any descendant at any
            // depth can match.
            if (this.Equals(obj)) return true;
            Object3DGroup group = this as Object3DGroup;
            if (group != null)
                return group.Children.Any(child => child.EqualsOrContains(obj));
            else
                return false;
        }


        protected Double GetVolumeWeight(BoundingBox bbox)
        {
            // Footprint area per polygon, e.g. a 2 by 3 box over 4 polygons gives 1.5.
            Int64 n = GetCountPolygons();
            return bbox.SizeX * bbox.SizeY / n;
        }
        protected static void CloneBase(Object3D retCloneObject, Object3D obj)
        {
            // Transform is duplicated via SerializationClone, but Tag and Tag2 are shared by
            // reference. Parent is set only if the source has one, and the clone takes the
            // source's ID.
            var transformClone = obj.Transform.SerializationClone<ITransform3D>();
            retCloneObject.Transform = transformClone;
            retCloneObject.Tag = obj.Tag;
            retCloneObject.Tag2 = obj.Tag2;
            retCloneObject.Visible = obj.Visible;
            if (obj.Parent != null)
                retCloneObject.SetParent(obj.Parent);
            retCloneObject.SetID(obj.ID);
        }
        protected Object3D(Object3D srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Tags are handled by kind. DeepCloneable values are deep-cloned through mapDict, and
            // strings are reused since they are immutable. Any other non-null m_tag stays null and
            // trips Debug.Assert in debug builds, while such an m_tag2 is kept by reference.
            DeepCloneable cloneableTag = srcObj.m_tag as DeepCloneable;
            if (cloneableTag != null)
                m_tag = (DeepCloneable)cloneableTag.DeepClone(mapDict);
            else
            {
                string stringTag = srcObj.m_tag as string;
                if (stringTag != null)
                    m_tag = stringTag;
                else
                    if (srcObj.m_tag != null)
                {
                    Debug.Assert(false, "no copy of 'tag'");
                }
            }

            cloneableTag = srcObj.m_tag2 as DeepCloneable;
            if (cloneableTag != null)
                m_tag2 = (DeepCloneable)cloneableTag.DeepClone(mapDict);
            else
                if (srcObj.m_tag2 != null)
                m_tag2 = srcObj.m_tag2 as object;
            // Uses ITransform3D.Clone here, not the SerializationClone used by CloneBase.
            m_transform = srcObj.m_transform.Clone();
        }
    }
}
