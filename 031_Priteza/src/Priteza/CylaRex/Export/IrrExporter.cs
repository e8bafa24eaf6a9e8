/*
 * Accepts wrapper geometry, bakes its transform into the points and normals, and turns each
 * wrapper object into a material object appended to VeltaZaExportManager.ExportObjects. Both
 * AddObjectGroup overloads funnel into addObjectGroup. That method copies each source material
 * once, exports the copy's textures, and gives the copy an ASCII, underscored name with a GUID
 * suffix. The material map lives on the singleton Instance, so copies are reused across calls for
 * as long as its entries are kept.
 */
using System;
using GalmeRel;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Wrapper3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;

namespace Priteza.CylaRex.Export
{
    /// <summary>
    /// Geometry sink that turns incoming wrapper geometry into MaterialObejct3D objects in
    /// VeltaZaExportManager.ExportObjects, with cloned, renamed materials. Other accepter
    /// operations are no-ops or return false.
    /// </summary>
    public class IrrExporter : AbstractWrapperObjectAccepter
    {
        public readonly static IrrExporter Instance = new IrrExporter();
        /// <summary>
        /// Maps source materials to their renamed copies; entries persist between calls on the
        /// singleton.
        /// </summary>
        public readonly Dictionary<Material, Material> MapOriginMaterialToClonedMaterial = new Dictionary<Material, Material>();
        protected IrrExporter()
        {

        }


        public override bool Contains(Priteza.Datamodel.Common.AbstractChild key)
        {
            return false;
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            // Uses a default-constructed Matrix4D as the extra transform.
            addObjectGroup(geometry, association, new Matrix4D());
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            addObjectGroup(geometry, association, initialTransform);
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {

        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            return false;
        }

        public override void RemoveAll()
        {

        }

        public override void RemoveAllLights()
        {

        }

        public override bool CheckVisibility(Priteza.Datamodel.Common.AbstractChild key)
        {
            return false;
        }

        public override void SetCamera(Camera camera)
        {

        }

        public override void SetSun(Sun sun)
        {

        }

        public override void SetSky(Sky sky)
        {

        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {

        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {

        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        private void addObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            // Hidden room elements contribute nothing.
            if (association is RoomElement && (association as RoomElement).Hidden)
                return;
            // The collection's own transform is multiplied by the extra one and written back, so
            // the collection keeps the combined matrix after this call.
            Matrix4D combinedTransform = geometry.Transform.BuildMatrix();
            combinedTransform *= initialTransform.BuildMatrix();
            geometry.Transform = combinedTransform;

            foreach (WrapperObject wrObj in geometry)
                if (wrObj.Points != null && wrObj.PointsCount != 0)
                {
                    // Points and normals are transformed in place in the wrapper object's own
                    // arrays before being copied below.
                    TransformPoints(wrObj.Points, geometry.Transform);
                    if (wrObj.HasNormals)
                    {
                        TransformNormals(wrObj.Normals, geometry.Transform);
                        GeometryHelpers.TextureFolderProvider.ReverseNormalsIfNeeded(wrObj.Normals);
                    }
                    // convert geometry to IndexedFaceSet - it save objects in material groups 
                    int doubleSidedIndexesPart = 1;
                    // For double-sided geometry only the first half of the indexes and points is
                    // copied. For example, 12 indexes and 8 points keep 6 and 4; odd lengths round
                    // down.
                    if (wrObj.IsGeometryDoubleSided)
                        doubleSidedIndexesPart = 2;

                    Geom3D.Objects3d.Geometry3D objGeometry3D = new IndexedFaceSet();
                    for (int i = 0; i < wrObj.Indexes.Length / doubleSidedIndexesPart; i++)
                    {
                        objGeometry3D.Indexes.Add(wrObj.Indexes[i]);
                    }
                    for (int i = 0; i < wrObj.Points.Length / doubleSidedIndexesPart; i++)
                    {
                        Float3 v = wrObj.Points[i];
                        Point3DF p = new Geom3D.Point3DF(v.X, v.Y, v.Z);
                        objGeometry3D.Coords.Add(p);
                        // When present, normals are read per point, so Normals must be at least
                        // as long as the points used.
                        if (wrObj.HasNormals)
                        {
                            Float3 n = wrObj.Normals[i];
                            Vector3DF normal = new Vector3DF(n.X, n.Y, n.Z);
                            objGeometry3D.Normals.Add(normal);
                        }
                        // Texture coordinates are also read by point index, so they must cover
                        // every point that is kept.
                        if (wrObj.TexCoords != null)
                        {

                            Float2 uv = wrObj.TexCoords[i];
                            Point2DF tex = new Point2DF(uv.X, uv.Y);
                            objGeometry3D.TexCoords.Add(tex);
                        }
                    }

                    Material objMaterial = null;
                    // material copy and export of its textures
                    if (!MapOriginMaterialToClonedMaterial.ContainsKey(wrObj.Material))
                    {
                        objMaterial = wrObj.Material.Copy();

                        VeltaZaExportManager.ExportMaterialTextures(objMaterial, VeltaZaExportManager.DestTextureFolder, VeltaZaExportManager.FileFormat);
                        // material current name
                        objMaterial.Name = ClearStringFromNonEnglishSymbols(objMaterial.Name).Replace(" ", "_") + "_" + Guid.NewGuid().ToString();

                        // save mapping from original material To cloned material
                        MapOriginMaterialToClonedMaterial.Add(wrObj.Material, objMaterial);
                    }
                    else
                    {
                        objMaterial = MapOriginMaterialToClonedMaterial[wrObj.Material];
                    }


                    MaterialObejct3D mo3D = new MaterialObejct3D(objMaterial, objGeometry3D);

                    VeltaZaExportManager.ExportObjects.Add(mo3D);

                }
        }

        /// <summary>
        /// Keeps only the characters whose code is 127 or less.
        /// </summary>
        private static string ClearStringFromNonEnglishSymbols(string stringToClear)
        {
            return new string(stringToClear.Where(c => c <= 127).ToArray());
        }
        /// <summary>
        /// Converts the matrix once, then replaces each point in the array that was passed in.
        /// </summary>
        public static void TransformPoints(GalmeRel.Float3[] v, ITransform3D matrix)
        {
            GalmeRel.Float4x4 m = matrix.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
            for (int i = 0; i < v.Length; i++)
                v[i] = v[i].TransformCoordinate(m);
        }
        /// <summary>
        /// Works like TransformPoints but calls TransformNormal on each vector, again in place.
        /// </summary>
        public static void TransformNormals(GalmeRel.Float3[] n, ITransform3D matrix)
        {
            GalmeRel.Float4x4 m = matrix.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
            for (int i = 0; i < n.Length; i++)
                n[i] = n[i].TransformNormal(m);
        }
    }
}
