/*
 * Combines child Object3D instances and an optional GeoVariation into one scene node. Most
 * operations forward to each child in Children order, and ApplyTransform, Normalize, the
 * parameterless Flip and Stretch also reach GeoVariation when it is set. Bounding boxes are unions
 * of the children's boxes and polygon counts are sums. BuildProjection falls back to a
 * bounding-box outline when the group is too large. Serialization stores the children collection
 * under its own key, Clone rebuilds the tree with each child's Clone, and deep cloning passes one
 * mapping dictionary down to every child.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using System.Linq;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public sealed class Object3DGroup : Object3D
    {
        /// <summary>
        /// Readonly and created here; the deserialization constructor replaces it with the stored
        /// collection.
        /// </summary>
        readonly Object3DCollection m_children = new Object3DCollection();

        public Object3DGroup()
        {
        }
        /// <exclude/>
        [Obsolete("Use Priteza.Framework.Util.Util.GetMaterialObjects() instead.")]
        override public void GetMaterials(HashSet<Material> result)
        {
            base.GetMaterials(result);
            if (this.Children == null)
                return;
            foreach (Object3D obj in this.Children)
                obj.GetMaterials(result);
        }

        public GeoVariation GeoVariation { set; get; }
        /// <summary>
        /// Дочерние объекты
        /// </summary>
        public Object3DCollection Children
        {
            get
            {
                return m_children;
            }
        }
        /// <exclude/>
        public override BoundingBox CalculateBoundingBox()
        {
            // Starts from a new BoundingBox and adds each child's box; null children and null
            // boxes are skipped, so an empty group returns the box as first constructed.
            BoundingBox bbox = new BoundingBox();
            foreach (Object3D obj in this.Children)
            {
                if (obj == null)
                    continue;
                var boundingBox = obj.CalculateBoundingBox();
                if (boundingBox == null)
                    continue;
                bbox.Add(boundingBox);
            }
            return bbox;
        }
        /// <exclude/>
        public override BoundingBox CalculateBoundingBox(ITransform3D transform)
        {
            BoundingBox bbox = new BoundingBox();
            foreach (Object3D obj in this.Children)
            {
                var bbox_tmp = obj.CalculateBoundingBox(transform);
                if (bbox_tmp != null)
                    bbox.Add(bbox_tmp);
            }
            return bbox;
        }
        /// <exclude/>
        protected override void ApplyTransform(ITransform3D extraTransform)
        {
            // Each child gets CompileTransform rather than ApplyTransform, so the child's own
            // pending Transform is combined with the group's and then reset.
            foreach (Object3D obj in this.Children)
                obj.CompileTransform(extraTransform);

            if (GeoVariation != null)
                GeoVariation.ApplyTransform(extraTransform);
        }

        public override void Normalize()
        {
            foreach (Object3D object3d in this.Children)
                object3d.Normalize();

            if (GeoVariation != null)
                GeoVariation.Normalize();
        }

        public override GeneralPath BuildProjection(Plane plane)
        {
            GeneralPath result = new GeneralPath();
            // Above 90000 polygons the children are not projected at all. A combined path with
            // more than 10000 path types is also discarded, and in both cases the group's bounding
            // box is drawn instead.
            bool childrenAreFaces = GetCountPolygons() > 90000;
            if (!childrenAreFaces)
                foreach (Object3D obj in Children)
                {
                    GeneralPath projectedObject = obj.BuildProjection(plane);
                    result.Append(projectedObject.GetPathIterator(null), false);
                }

            if (childrenAreFaces || result.GetNumTypes() > 10000)
            {
                // Draws six closed loops, each through four of the eight projected CornerPoints.
                var bbox = CalculateBoundingBox();
                result = new GeneralPath();
                result.MoveTo(plane.Project(bbox.CornerPoints[0]));
                result.LineTo(plane.Project(bbox.CornerPoints[1]));
                result.LineTo(plane.Project(bbox.CornerPoints[2]));
                result.LineTo(plane.Project(bbox.CornerPoints[3]));
                result.LineTo(plane.Project(bbox.CornerPoints[0]));
                result.MoveTo(plane.Project(bbox.CornerPoints[4]));
                result.LineTo(plane.Project(bbox.CornerPoints[5]));
                result.LineTo(plane.Project(bbox.CornerPoints[6]));
                result.LineTo(plane.Project(bbox.CornerPoints[7]));
                result.LineTo(plane.Project(bbox.CornerPoints[4]));

                result.MoveTo(plane.Project(bbox.CornerPoints[0]));
                result.LineTo(plane.Project(bbox.CornerPoints[1]));
                result.LineTo(plane.Project(bbox.CornerPoints[4]));
                result.LineTo(plane.Project(bbox.CornerPoints[7]));
                result.LineTo(plane.Project(bbox.CornerPoints[0]));

                result.MoveTo(plane.Project(bbox.CornerPoints[3]));
                result.LineTo(plane.Project(bbox.CornerPoints[2]));
                result.LineTo(plane.Project(bbox.CornerPoints[5]));
                result.LineTo(plane.Project(bbox.CornerPoints[6]));
                result.LineTo(plane.Project(bbox.CornerPoints[3]));

                result.MoveTo(plane.Project(bbox.CornerPoints[0]));
                result.LineTo(plane.Project(bbox.CornerPoints[7]));
                result.LineTo(plane.Project(bbox.CornerPoints[6]));
                result.LineTo(plane.Project(bbox.CornerPoints[3]));
                result.LineTo(plane.Project(bbox.CornerPoints[0]));

                result.MoveTo(plane.Project(bbox.CornerPoints[1]));
                result.LineTo(plane.Project(bbox.CornerPoints[4]));
                result.LineTo(plane.Project(bbox.CornerPoints[5]));
                result.LineTo(plane.Project(bbox.CornerPoints[2]));
                result.LineTo(plane.Project(bbox.CornerPoints[1]));
                
            }
            return result;
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.BuildIntersection(Plane,Segment2DCollection)"/>
        override public void BuildIntersection(Plane plane, Segment2DCollection result)
        {
            // Every child appends to the same collection, so segments from all leaves end up in
            // one list.
            foreach (Object3D obj in this.Children)
            {
                obj.BuildIntersection(plane, result);
            }
        }

        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Flip()"/>
        override public void Flip()
        {

            foreach (Object3D obj in this.Children)
                obj.Flip();


            if (GeoVariation != null)
                GeoVariation.Flip();
        }
        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Flip(Vector3D)"/>
        override public void Flip(Vector3D vector)
        {
            // Only the children are flipped about the axis; GeoVariation is left as it is here,
            // unlike in the parameterless Flip.
            foreach (Object3D obj in this.Children)
            {
                obj.Flip(vector);
            }
        }
        /// <exclude/>
        /// <seealso cref="Priteza.Geom3D.Objects3d.Object3D.Rotate(Vector3D,double)"/>
        override public void Rotate(Vector3D rotateVector, Double angle)
        {
            // Each child rotates and compiles on its own; the group's own Transform is not
            // changed.
            foreach (Object3D obj in this.Children)
            {
                obj.Rotate(rotateVector, angle);
            }
        }
        /// <exclude/>
        protected internal override void FillWithGeometries(List<Geometry3D> list)
        {
            foreach (Object3D obj in this.Children)
                obj.FillWithGeometries(list);
        }
        /// <exclude/>
        override public void EnableDoubleSide(Boolean value)
        {
            foreach (Object3D obj in this.Children)
            {
                obj.EnableDoubleSide(value);
            }
        }
        public override Int64 GetCountPolygons()
        {
            // Sums over the whole tree; BuildProjection compares this total with 90000.
            Int64 result = 0;
            foreach (Object3D child in Children)
            {
                result += child.GetCountPolygons();
            }
            return result;
        }
        /// <exclude/>
        override public List<LightMaterialObject3D> GetLightMaterialObject3Ds()
        {
            // Returns an empty list, not null, when no child contributes.
            List<LightMaterialObject3D> childObject3ds = new List<LightMaterialObject3D>();
            foreach (Object3D child in Children)
            {
                List<LightMaterialObject3D> result = child.GetLightMaterialObject3Ds();
                if (result != null && result.Count > 0)
                    childObject3ds.AddRange(result);
            }
            return childObject3ds;
        }
        /// <exclude/>
        public override void RebuildNormals()
        {
            foreach (Object3D child in Children)
            {
                child.RebuildNormals();
            }
        }
        public override void RebuildNormals(double? s)
        {
            foreach (Object3D child in Children)
            {
                child.RebuildNormals(s);
            }
        }
        public override void FixFaceOrientation()
        {
            foreach (Object3D child in Children)
            {
                child.FixFaceOrientation();
            }
        }
        public override void Stretch(Point3DF planePoint, Vector3DF planeNormal, float magnitude, float epsilon = 1E-06F)
        {
            // GeoVariation.Stretch receives no epsilon; only the children get it.
            if (GeoVariation != null)
                GeoVariation.Stretch(planePoint, planeNormal, magnitude);
            foreach (Object3D child in Children)
                child.Stretch(planePoint, planeNormal, magnitude, epsilon);
        }
        #region Serialization

        /// <exclude/>
        internal override bool IsValid()
        {
            // All over an empty collection is true, so a group with no children counts as valid.
            return Children.All(child => child.IsValid());
        }

        /// <exclude />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key is prefixed with the class name, which keeps it distinct from keys the base
            // classes write, such as m_tag.
            info.AddValue("Object3DGroup.m_children", m_children);
        }
        private Object3DGroup(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            m_children = (Object3DCollection)info.GetValue("Object3DGroup.m_children", typeof(Object3DCollection));
            SerializationInfoEx serialInfoEx = new SerializationInfoEx(info);
        }
        #endregion Serialization

        public override Object3D Clone()
        {
            // Children go through Clone rather than DeepClone, and GeoVariation through its own
            // Clone; CloneBase then copies transform, tags, visibility, parent and ID.
            Object3DGroup retGroup = new Object3DGroup();
            foreach (Object3D object3d in Children)
                retGroup.Children.Add(object3d.Clone());
            if (GeoVariation != null)
                retGroup.GeoVariation = GeoVariation.Clone();

            CloneBase(retGroup, this);
            
            return retGroup;
        }
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Object3DGroup(this, mapDict);
        }

        Object3DGroup(Object3DGroup srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Every child is deep-cloned with the same mapDict this group's base was cloned with,
            // while GeoVariation uses plain Clone.
            foreach (Object3D v in srcObj.m_children)
                m_children.Add((Object3D)v.DeepClone(mapDict));

            if (srcObj.GeoVariation != null)
            {
                GeoVariation = srcObj.GeoVariation.Clone();
            }

        }
    }
}
