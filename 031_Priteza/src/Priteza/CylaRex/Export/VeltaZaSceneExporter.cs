/*
 * Collects geometry from a level wrapper and turns it into mesh objects grouped by owning element,
 * which the FBX and GLB writers read from MapGeometry. Each AddObjectGroup call folds the initial
 * transform into the group's transform, writes transformed points and normals back into the
 * wrapper arrays, and copies them into an IndexedFaceSet, keeping only the first half of
 * double-sided data. Each mesh gets a cloned, renamed material whose textures are copied through
 * VeltaZaExportManager. Clones and groups are cached on the single Instance until the export
 * manager clears them, and the remaining acceptor overrides do nothing or return false.
 */
using GeometryHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using GalmeRel;
using Priteza.Wrapper3D;

namespace Priteza.CylaRex.Export
{
    public class VeltaZaSceneExporter : AbstractWrapperObjectAccepter
    {
        /// <summary>
        /// The single shared instance; with the constructor protected, its maps persist between
        /// calls until the export manager clears them.
        /// </summary>
        public static readonly VeltaZaSceneExporter Instance = new VeltaZaSceneExporter();
        /// <summary>
        /// One group per association; every mesh from the same element is added to that group's
        /// Children.
        /// </summary>
        public readonly Dictionary<AbstractChild, Object3DGroup> MapGeometry = new Dictionary<AbstractChild, Object3DGroup>();
        /// <summary>
        /// Keyed by the scene's original material, so each one is cloned and has its textures
        /// copied only once per export.
        /// </summary>
        public readonly Dictionary<Material, Material> MapOriginMaterialToClonedMaterial = new Dictionary<Material, Material>();

        protected VeltaZaSceneExporter()
        {
        }

        public override bool Contains(AbstractChild key)
        {
            return false;
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return false;
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            AddObjectGroup(geometry, association, new Matrix4D());
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            // Hidden room elements are skipped entirely and never get a group.
            if (association is RoomElement roomEl && roomEl.Hidden)
            {
                return;
            }

            // The product of the group's transform and initialTransform replaces the group's
            // transform, so the point, normal and light transforms below use the combined matrix.
            Matrix4D matrix = geometry.Transform.BuildMatrix();
            matrix *= initialTransform.BuildMatrix();
            geometry.Transform = matrix;
            foreach (WrapperObject wrapperObject in geometry)
            {
                // Pieces without points are skipped before any transform is applied.
                if(wrapperObject.Points == null || wrapperObject.PointsCount == 0)
                    continue;

                // Points and normals are rewritten in place in the wrapper's arrays, and the
                // normals are then flipped by TextureFolderProvider.
                TransformPoints(wrapperObject.Points, geometry.Transform);
                if (wrapperObject.HasNormals)
                {
                    TransformNormals(wrapperObject.Normals, geometry.Transform);
                    TextureFolderProvider.FlipNormals(wrapperObject.Normals);
                }

                // For double-sided data only the first half of the indexes and points is copied:
                // e.g. 12 points and 36 indexes give 6 points and 18 indexes.
                int multiplier = 1;
                if (wrapperObject.IsGeometryDoubleSided)
                    multiplier = 2;

                var faceSet = new IndexedFaceSet();

                for (int i = 0; i < wrapperObject.Indexes.Length / multiplier; i++)
                {
                    faceSet.Indexes.Add(wrapperObject.Indexes[i]);
                }

                for (int i = 0; i < wrapperObject.Points.Length / multiplier; i++)
                {
                    Float3 p = wrapperObject.Points[i];
                    var coord = new Point3DF(p.X, p.Y, p.Z);
                    faceSet.Coords.Add(coord);
                    // When present, normals are indexed like the points, so they need a matching
                    // normals array.
                    if (wrapperObject.HasNormals)
                    {
                        Float3 n = wrapperObject.Normals[i];
                        var normal = new Vector3DF(n.X, n.Y, n.Z);
                        faceSet.Normals.Add(normal);
                    }
                    // Texture coordinates are taken per point when present;
                    // ApplyAutoMappingIfNeeded runs later on the finished face set.
                    if (wrapperObject.TexCoords != null)
                    {
                        Float2 t = wrapperObject.TexCoords[i];
                        var coord2D = new Point2DF(t.X, t.Y);
                        faceSet.TexCoords.Add(coord2D);
                    }
                }

                Material material = null;
                // On the first sight of a material it is copied, its textures are exported into
                // TempTexturesFolder with the manager's FileFormat, and the copy is renamed.
                if (!MapOriginMaterialToClonedMaterial.ContainsKey(wrapperObject.Material))
                {
                    material = wrapperObject.Material.Copy();
                    VeltaZaExportManager.ExportMaterialTextures(material, VeltaZaExportManager.TempTexturesFolder, VeltaZaExportManager.FileFormat);
                    string description = material.Description;
                    if (string.IsNullOrEmpty(description))
                        description = string.Empty;
                    // The name is the ASCII-only original with spaces as underscores, then the
                    // description and the clone's hash code, e.g. 'Tile grey' with description
                    // 'Floor' gives 'Tile_grey_Floor_' followed by the hash.
                    material.Name = StripNonAsciiChars(material.Name).Replace(" ", "_") + "_" + description + "_" + material.GetHashCode();
                    MapOriginMaterialToClonedMaterial.Add(wrapperObject.Material, material);
                }
                else
                {
                    material = MapOriginMaterialToClonedMaterial[wrapperObject.Material];
                }

                GeometryBuilder.ApplyAutoMappingIfNeeded(faceSet);
                var materialObject = (MaterialObejct3D)null;
                if(wrapperObject.ObjectLight != null)
                {
                    // The light is cloned and its location moved into the same transformed space
                    // as the points; the element's generated name goes into Tag2.
                    ObjectLight objLigth = (ObjectLight)wrapperObject.ObjectLight.DeepClone();
                    objLigth.Location = TransformPoint(wrapperObject.ObjectLight.Location, geometry.Transform);
                    materialObject = new LightMaterialObject3D(material, faceSet, objLigth);
                    materialObject.Tag2 = GltfExporter.Helpers.RoomHelper.GenerateName(association);
                }
                else
                {
                    materialObject = new MaterialObejct3D(material, faceSet);
                }

                string assossiateName = GltfExporter.Helpers.RoomHelper.GenerateName(association);
                materialObject.Tag = assossiateName;

                // Runs after auto-mapping, so mapping works on the full coordinate list.
                faceSet.RemoveUnusedCoords();

                if (MapGeometry.ContainsKey(association))
                    MapGeometry[association].Children.Add(materialObject);
                else
                {
                    var allobject3DGroup = new Object3DGroup();
                    allobject3DGroup.Tag = assossiateName;
                    allobject3DGroup.Children.Add(materialObject);
                    MapGeometry.Add(association, allobject3DGroup);
                }
            }
        }

        private static string StripNonAsciiChars(string str)
        {
            // Keeps only characters up to 0x7F, e.g. 'Tile é' becomes 'Tile '.
            return new String(str.Where(c => c <= '\x7f').ToArray());
        }

        /// <summary>
        /// The matrix is converted once with ToGalmeRelFloat4x4RightUpForward, and each point is
        /// then overwritten in place.
        /// </summary>
        public static void TransformPoints(Float3[] v, ITransform3D matrix)
        {
            Float4x4 transform = matrix.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
            for (int i = 0; i < v.Length; i++)
            {
                v[i] = v[i].TransformCoordinate(transform);
            }
        }

        public static Point3D TransformPoint(Point3D p, ITransform3D matrix)
        {
            return matrix.Transform(p);
        }

        /// <summary>
        /// Uses TransformNormal with the same converted matrix and overwrites each normal in place.
        /// </summary>
        public static void TransformNormals(Float3[] n, ITransform3D matrix)
        {
            Float4x4 transform = matrix.BuildMatrix().ToGalmeRelFloat4x4RightUpForward();
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].TransformNormal(transform);
            }
        }

        /// <summary>
        /// This and the remaining overrides do nothing or return false, since this acceptor only
        /// collects geometry.
        /// </summary>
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

        public override bool CheckVisibility(AbstractChild key)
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
    }
}
