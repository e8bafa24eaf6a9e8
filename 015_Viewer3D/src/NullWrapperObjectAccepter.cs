/*
 * Turns groups of wrapper objects into material-bearing indexed face sets and appends them to the
 * scene group exposed by RoomGeometryBuilder.RoomGroup. Only the two AddObjectGroup overloads do
 * any work: lights, camera, sun and sky are dropped, removal and per-key transforms do nothing,
 * and queries return false. Points and normals are rewritten in place in the caller's arrays
 * before being copied, so adding a group changes the incoming collection's data. RoomGroup must
 * already be assigned, as BuildRoomGroup does, before a group is added.
 */
using System;
using Priteza.Wrapper3D;
using GalmeRel;
using Priteza.Datamodel.Common;

namespace Viewer3D
{
    /// <summary>
    /// Приёмник объектов, который складывает геометрию в сцену для просмотра.
    /// Источники света, камера, солнце и небо игнорируются.
    /// </summary>
    internal class NullWrapperObjectAccepter : AbstractWrapperObjectAccepter
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every later read.
        /// </summary>
        private static NullWrapperObjectAccepter instance;

        public static NullWrapperObjectAccepter Instance { get { return instance ?? (instance = new NullWrapperObjectAccepter()); } }

        /// <summary>
        /// Protected, so only this class and subclasses can create instances besides the shared
        /// one.
        /// </summary>
        protected NullWrapperObjectAccepter() : base() { }

        /// <summary>
        /// Added groups are not tracked by key, so no key is ever reported as contained.
        /// </summary>
        public override bool Contains(AbstractChild key) { return false; }

        public override bool ContainsLight(Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) { return false; }

        /// <summary>
        /// Метод добавляет в сцену объекты с учётом трансформации
        /// </summary>
        /// <param name="geometry">Объекты</param>
        /// <param name="association">Элемент, по видимости которого решается, добавлять ли объекты</param>
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association) 
        {
            // Without a caller transform, a newly constructed Matrix4D is passed as the initial
            // transform.
            AddObjectGroupPrivate(geometry, association, new Priteza.Geom3D.Matrix4D());
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, Priteza.Geom3D.ITransform3D initialTransform)
        {
            AddObjectGroupPrivate(geometry, association, initialTransform);
        }

        public override void RemoveObjectGroupByKey(AbstractChild key) { }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible) { return false; }

        public override void RemoveAll() { }

        public override void RemoveAllLights() { }

        public override bool CheckVisibility(AbstractChild key) { return false; }

        public override void SetCamera(Priteza.Geom3D.Camera camera) { }

        public override void SetSun(Priteza.Datamodel.Architect.Lights.Sun sun) { }

        public override void SetSky(Priteza.Datamodel.Architect.Lights.Sky sky) { }

        public override void TransformObjectGroupByKey(AbstractChild key, Priteza.Geom3D.ITransform3D initialTransform) { }

        public override void AddLight(Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) { }

        public override bool RemoveLight(Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) { return false; }

        private void AddObjectGroupPrivate(WrapperObjectCollection objects, AbstractChild association, Priteza.Geom3D.ITransform3D initialTransform)
        {
            // Если видимость выключена, то добавлять объект смысла нет
            if (association.Visible == false)
            {
                // For a hidden association nothing is added, and the collection's transform stays
                // unchanged.
                return;
            }
            // Перемножаем матрицы семейства и данного элемента
            Priteza.Geom3D.Matrix4D matrix = objects.Transform.BuildMatrix();
            // The initial transform multiplies on the right of the collection's own matrix; matrix
            // products are not commutative, so swapping the operands gives a different placement.
            matrix *= initialTransform.BuildMatrix();
            // The combined matrix is stored back on the collection, so adding the same collection
            // again starts from this matrix and from points already transformed by it.
            objects.Transform = matrix;
            // Добавляем объекты в сцену
            foreach (WrapperObject wrapperObject in objects)
            {
                // Objects with no points array or a zero point count are skipped and produce no
                // scene object.
                if (wrapperObject.Points != null && wrapperObject.PointsCount != 0)
                {
                    Priteza.Geom3D.Objects3d.Geometry3D geometryObject = new Priteza.Geom3D.Objects3d.IndexedFaceSet();
                    // Points are transformed in place with the combined matrix before being
                    // copied, so the copied coordinates are already in scene space.
                    TransformPoints(wrapperObject.Points, objects.Transform);
                    if (wrapperObject.HasNormals)
                    {
                        TransformNormals(wrapperObject.Normals, objects.Transform);
                        for (int i = 0; i < wrapperObject.Normals.Length; ++i)
                        {
                            // Renormalized after transforming, because the matrix may scale the
                            // vectors and normals must stay unit length.
                            wrapperObject.Normals[i] = wrapperObject.Normals[i].Normalize();
                        }
                    }
                    // Indexes are copied unchanged; they stay valid because the loop below appends
                    // coordinates in the same order as Points.
                    foreach (int index in wrapperObject.Indexes)
                    {
                        geometryObject.Indexes.Add(index);
                    }
                    for (int i = 0; i < wrapperObject.Points.Length; ++i)
                    {
                        Float3 coordinate = wrapperObject.Points[i];
                        Priteza.Geom3D.Point3DF coord = new Priteza.Geom3D.Point3DF(coordinate.X, coordinate.Y, coordinate.Z);
                        geometryObject.Coords.Add(coord);
                        // When present, normals are read by the same index as points, so this
                        // array needs at least Points.Length entries.
                        if (wrapperObject.HasNormals)
                        {
                            Float3 normal = wrapperObject.Normals[i];
                            Priteza.Geom3D.Vector3DF normalVector = new Priteza.Geom3D.Vector3DF(normal.X, normal.Y, normal.Z);
                            geometryObject.Normals.Add(normalVector);
                        }
                        // Texture coordinates are also read by point index, so TexCoords needs at
                        // least Points.Length entries.
                        if (wrapperObject.TexCoords != null)
                        {
                            Float2 texCoord = wrapperObject.TexCoords[i];
                            Priteza.Geom2D.Point2DF texCoordPoint = new Priteza.Geom2D.Point2DF(texCoord.X, texCoord.Y);
                            geometryObject.TexCoords.Add(texCoordPoint);
                        }
                    }
                    if (geometryObject.TexCoords.Count == 0)
                    {
                        // When no texture coordinates were gathered, SetTexCoords(null) is called
                        // rather than leaving an empty list on the geometry.
                        geometryObject.SetTexCoords(null);
                    }
                    // Each wrapper object gets its own Material built from its material data.
                    Priteza.Datamodel.Materials.Material material = new Priteza.Datamodel.Materials.Material(wrapperObject.Material);
                    Priteza.Geom3D.Objects3d.MaterialObejct3D objectOnScene = null;
                    objectOnScene = new Priteza.Geom3D.Objects3d.MaterialObejct3D(material, geometryObject);

                    // RoomGroup is static and set by BuildRoomGroup; if it is still null here,
                    // accessing Children throws a NullReferenceException.
                    RoomGeometryBuilder.RoomGroup.Children.Add(objectOnScene);
                }
            }
        }

        public static void TransformPoints(Float3[] points, Priteza.Geom3D.ITransform3D transform)
        {
            // Points and normals use the same ToGalmeRelFloat4x4RightUpForward conversion, so both
            // are transformed into the same axis convention.
            Float4x4 transformer = GalmeRelExtensibility.ToGalmeRelFloat4x4RightUpForward(transform.BuildMatrix());
            for (int i = 0; i < points.Length; ++i)
            {
                points[i] = points[i].TransformCoordinate(transformer);
            }
        }

        public static void TransformNormals(Float3[] normals, Priteza.Geom3D.ITransform3D transform)
        {
            Float4x4 transformer = GalmeRelExtensibility.ToGalmeRelFloat4x4RightUpForward(transform.BuildMatrix());
            for (int i = 0; i < normals.Length; ++i)
            {
                normals[i] = normals[i].TransformNormal(transformer);
            }
        }
    }
}
