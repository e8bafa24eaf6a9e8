/*
 * Converts a hierarchy of Object3D groups into one binary glTF file built with SharpGLTF. The
 * public ExportGltf overloads either wrap a single object in a group, or first regroup a map of
 * model elements into walls, roof bevels, murals, apertures, floors and ceilings, merge each
 * group's geometry by material, and flip it. ExportObject3DGroupToGLTF then gathers every distinct
 * material and material object, builds MaterialBuilders and MeshBuilders in parallel into shared
 * concurrent caches, creates scene nodes that mirror the group tree, and saves a GLB. Texture
 * images are written to a temporary folder under per-path and per-stream locks; the map overload
 * deletes that folder after saving and can Draco-compress the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Drawing;

using SharpGLTF.Geometry;
using SharpGLTF.Schema2;
using SharpGLTF.Materials;
using SharpGLTF.Geometry.VertexTypes;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Datamodel.ExternalManagment;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Framework.Util;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Material = Priteza.Datamodel.Materials.Material;

namespace GltfExporter
{
    /// <summary>
    /// Keeps per-export caches in instance fields that ExportObject3DGroupToGLTF clears at its
    /// start and end, so exports on one instance must run one at a time.
    /// </summary>
    public class GLTFExporter
    {
        /// <summary>
        /// Folder that receives every texture file written during export (saved maps, generated
        /// normal and metallic-roughness maps, solid colour images). It is created by the
        /// constructor and removed by the map-based ExportGltf overload once the file is saved.
        /// </summary>
        private readonly string m_tempTexturesFolder = "";
        /// <summary>
        /// Public factor of 1000, the inverse of the 0.001 multiplier applied to vertex positions
        /// below.
        /// </summary>
        public readonly float ScaleDownKoef = 1000f;
        /// <summary>
        /// Every vertex position component is multiplied by this when meshes are built; a
        /// coordinate of 2500 becomes 2.5 in the output file.
        /// </summary>
        private readonly float m_scaleMultiplier = 0.001f;
        /// <summary>
        /// Vector passed to Flip on each top-level group at the end of
        /// ConvertAbstractChildMapToObject3DGroup, before its transform is compiled.
        /// </summary>
        public readonly Vector3D Flip = new Vector3D(0, 0, 1);
        /// <summary>
        /// Light objects found while nodes are created are appended here. The list is cleared at
        /// the start of each export but not in its finally block, so callers can read it after
        /// ExportGltf returns.
        /// </summary>
        public List<LightMaterialObject3D> LightMaterialObject3Ds { get; set; } = new List<LightMaterialObject3D>();

        /// <summary>
        /// Cache from source material to glTF material builder. It is filled in parallel before any
        /// mesh is built, so the later lookups from mesh building normally hit it.
        /// </summary>
        private ConcurrentDictionary<Material, MaterialBuilder> m_mapMaterials = new ConcurrentDictionary<Material, MaterialBuilder>();
        /// <summary>
        /// One MeshBuilder per material object, built in parallel ahead of node creation; a missing
        /// entry makes the mesh step build a fresh builder instead.
        /// </summary>
        private ConcurrentDictionary<MaterialObejct3D, MeshBuilder<VertexPositionNormal, VertexTexture1, VertexEmpty>> m_mapMeshBuilders = new ConcurrentDictionary<MaterialObejct3D, MeshBuilder<VertexPositionNormal, VertexTexture1, VertexEmpty>>();
        /// <summary>
        /// One lock object per texture file path, so parallel material conversions never write,
        /// rename or resize the same file at the same time.
        /// </summary>
        private readonly ConcurrentDictionary<string, object> m_fileWriteLocks = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// One lock object per Stream instance, so two threads that receive the same Stream object
        /// seek and copy it one after the other rather than interleaving reads.
        /// </summary>
        private readonly ConcurrentDictionary<Stream, object> s_streamsAccessLock = new ConcurrentDictionary<Stream, object>();

        public GLTFExporter(string tempTexturesFolder)
        {
            m_tempTexturesFolder = tempTexturesFolder;
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(m_tempTexturesFolder))
            {
                Directory.CreateDirectory(m_tempTexturesFolder);
            }
        }

        /// <summary>
        /// Wraps the object in a fresh group and exports it. Only children of the root that are
        /// Object3DGroup become nodes, so the object passed here must itself be a group for
        /// anything to be written. This overload neither deletes the texture folder nor runs
        /// compression.
        /// </summary>
        public void ExportGltf(string pathToOutputFile, Object3D inputObject3D, int exportType, bool isTextureResizeEnabledForGltfExport, int resizeSizeForGltfExport)
        {
            var object3DGroup = new Object3DGroup();
            object3DGroup.Children.Add(inputObject3D);
            ExportObject3DGroupToGLTF(pathToOutputFile, object3DGroup, exportType, isTextureResizeEnabledForGltfExport, resizeSizeForGltfExport);
        }

        /// <summary>
        /// Regroups the map into one root, writes the GLB, removes the temporary texture folder and
        /// optionally runs Draco compression. The caller's dictionary is modified: entries absorbed
        /// into wall, bevel, mural, aperture, floor or ceiling groups are removed from it.
        /// </summary>
        public void ExportGltf(string pathToFile, Dictionary<AbstractChild, Object3DGroup> abstractChildToObject3DGroupMap, 
            int exportType, bool isTextureResizeEnabledForGltfExport, int resizeSizeForGltfExport, 
            bool useDracoCompression = false, int dracoPosQuantization = 11, int dracoTexQuantization = 10)
        {
            Object3DGroup root = ConvertAbstractChildMapToObject3DGroup(abstractChildToObject3DGroupMap);
            ExportObject3DGroupToGLTF(pathToFile, root, exportType, 
                isTextureResizeEnabledForGltfExport, resizeSizeForGltfExport);
            // SaveGLB stores image content inside the binary file, so the temporary copies are no
            // longer needed once the file is written.
            if (Directory.Exists(m_tempTexturesFolder))
            {
                Directory.Delete(m_tempTexturesFolder, true);
            }
            // Compression reads and rewrites the same path. Quantization defaults are 11 bits for
            // positions and 10 for texture coordinates. A result of -1 and any exception are both
            // reported rather than thrown, so the method still returns normally.
            if (useDracoCompression)
            {
                try
                {
                    DracoNetWrapper.DracoNet dracoNet = new DracoNetWrapper.DracoNet();
                    int res = dracoNet.DracoEncodeGltf(pathToFile, pathToFile, dracoPosQuantization, dracoTexQuantization);
                    if (res == -1)
                    {
                        ErrorManager.Report("GLTFExport::ExportGltf::DracoCompression", "res equal -1", true);
                    }
                }
                catch (Exception exception)
                {
                    ErrorManager.Report("GLTFExport::ExportGltf::DracoCompression", exception);
                }
            }
        }

        /// <summary>
        /// Builds the export root in successive passes over a copy of the map: wall faces,
        /// roof-bevel faces, mural faces and edges, aperture faces and parts, then floor and
        /// ceiling faces. The first group found for a given element becomes that element's
        /// container and takes its tag; later groups for the same element are added as its
        /// children. Each claimed entry is removed from the caller's map, and whatever remains
        /// there at the end is exported as a separate group.
        /// </summary>
        private Object3DGroup ConvertAbstractChildMapToObject3DGroup(Dictionary<AbstractChild, Object3DGroup> abstractChildToObject3DGroupMap)
        {
            Object3DGroup object3DGroup = new Object3DGroup();
            // Enumerating the copy is what allows entries to be removed from the caller's
            // dictionary inside these loops; removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            var copyMap = new Dictionary<AbstractChild, Object3DGroup>(abstractChildToObject3DGroupMap);
            Dictionary<Wall, Object3DGroup> wallDictionary = new Dictionary<Wall, Object3DGroup>();
            // Wall pass: each ConstructionFace goes to the first wall of the current level whose
            // AllFaces contains it.
            foreach (var abstractChildToObject3D in copyMap)
            {
                if (abstractChildToObject3D.Key is ConstructionFace constructionFace)
                {
                    foreach (var wall in Get.CurLevel.Walls)
                    {
                        if (wall.AllFaces.Contains(constructionFace))
                        {
                            if (!wallDictionary.ContainsKey(wall))
                            {
                                // This group becomes the wall's container, so its tag names the
                                // whole wall.
                                abstractChildToObject3D.Value.Tag = Helpers.RoomHelper.GenerateTagName(wall);
                                wallDictionary.Add(wall, abstractChildToObject3D.Value);
                            }
                            else
                            {
                                wallDictionary[wall].Children.Add(abstractChildToObject3D.Value);
                            }
                            // Later passes still iterate copyMap, which keeps this entry, so a
                            // face claimed here is also tested by the roof-bevel, mural and
                            // aperture passes.
                            abstractChildToObject3DGroupMap.Remove(constructionFace);
                            break;
                        }
                    }
                }
            }

            // Roof-bevel pass: only faces whose Construction is a RoofBevel, matched through each
            // wall's RoofBevel when that bevel IsAvailable.
            Dictionary<RoofBevel, Object3DGroup> roofBevelDictionary = new Dictionary<RoofBevel, Object3DGroup>();
            foreach (var abstractChildToObject3D in copyMap)
            {
                if (abstractChildToObject3D.Key is ConstructionFace constructionFace &&
                    constructionFace.Construction is RoofBevel)
                {
                    foreach (var wall in Get.CurLevel.Walls)
                    {
                        var roofBevel = wall.RoofBevel;
                        if (roofBevel.IsAvailable && roofBevel.AllFaces.Contains(constructionFace))
                        {
                            if (!roofBevelDictionary.ContainsKey(roofBevel))
                            {
                                abstractChildToObject3D.Value.Tag = Helpers.RoomHelper.GenerateTagName(roofBevel);
                                roofBevelDictionary.Add(roofBevel, abstractChildToObject3D.Value);
                            }
                            else
                            {
                                roofBevelDictionary[roofBevel].Children.Add(abstractChildToObject3D.Value);
                            }
                            abstractChildToObject3DGroupMap.Remove(constructionFace);
                            break;
                        }
                    }
                }
            }

            // Mural pass over the current room: faces are matched by the mural's AllFaces, while
            // edges and corner edges are matched when one of their three surfaces belongs to the
            // mural.
            Dictionary<Mural, Object3DGroup> muralDictionary = new Dictionary<Mural, Object3DGroup>();
            foreach (var abstractChildToObject3D in copyMap)
            {
                //from mural
                if (abstractChildToObject3D.Key is ConstructionFace constructionFace)
                {
                    foreach (var mural in Get.CurRoom.Murals)
                    {
                        if (mural.AllFaces.Contains(constructionFace))
                        {
                            if (!muralDictionary.ContainsKey(mural))
                            {
                                abstractChildToObject3D.Value.Tag = Helpers.RoomHelper.GenerateTagName(mural);
                                muralDictionary.Add(mural, abstractChildToObject3D.Value);
                            }
                            else
                            {
                                muralDictionary[mural].Children.Add(abstractChildToObject3D.Value);
                            }
                            abstractChildToObject3DGroupMap.Remove(constructionFace);
                            break;
                        }
                    }
                }
                //from plinth and edges
                else if (abstractChildToObject3D.Key is Edge || abstractChildToObject3D.Key is CornerEdge)
                {
                    // Exactly one of these two casts succeeds, because the branch was entered only
                    // for Edge or CornerEdge keys.
                    Edge edge = abstractChildToObject3D.Key as Edge;
                    CornerEdge cornerEdge = abstractChildToObject3D.Key as CornerEdge;
                    foreach (var mural in Get.CurRoom.Murals)
                    {
                        // && binds tighter than ||, so this is (edge test) || (corner-edge test).
                        // For an Edge only the surfaces of its Start are checked.
                        if (edge != null &&
                            (edge.Start.Surface1?.Construction == mural || 
                             edge.Start.Surface2?.Construction == mural || edge.Start.Surface3?.Construction == mural) ||
                            cornerEdge != null &&
                            (cornerEdge.Surface1?.Construction == mural ||
                             cornerEdge.Surface2?.Construction == mural || cornerEdge.Surface3?.Construction == mural))
                        {
                            if (!muralDictionary.ContainsKey(mural))
                            {
                                abstractChildToObject3D.Value.Tag = Helpers.RoomHelper.GenerateTagName(mural);
                                muralDictionary.Add(mural, abstractChildToObject3D.Value);
                            }
                            else
                            {
                                muralDictionary[mural].Children.Add(abstractChildToObject3D.Value);
                            }
                            abstractChildToObject3DGroupMap.Remove(abstractChildToObject3D.Key);
                            break;
                        }
                    }
                }
            }
            // Aperture pass: a face belongs to an aperture when any of its halves lists it in
            // Faces.
            Dictionary<Aperture, Object3DGroup> apertureDictionary = new Dictionary<Aperture, Object3DGroup>();
            foreach (var abstractChildToObject3D in copyMap)
            {
                if (abstractChildToObject3D.Key is ConstructionFace constructionFace)
                {
                    foreach (var aperture in Get.CurLevel.Apertures)
                    {
                        foreach (var halfAperture in aperture.Halfs)
                        {
                            if (halfAperture.Faces.Contains(constructionFace))
                            {
                                if (!apertureDictionary.ContainsKey(aperture))
                                {
                                    abstractChildToObject3D.Value.Tag = Helpers.RoomHelper.GenerateTagName(aperture);
                                    apertureDictionary.Add(aperture, abstractChildToObject3D.Value);
                                }
                                else
                                {
                                    apertureDictionary[aperture].Children.Add(abstractChildToObject3D.Value);
                                }
                                abstractChildToObject3DGroupMap.Remove(constructionFace);
                                // This break leaves only the loop over halves; the remaining
                                // apertures are still tested, so a face listed by two apertures is
                                // added to both.
                                break;
                            }
                        }
                    }
                }
            }
            // Adds to each aperture's group the entry keyed by the aperture itself and every
            // rotatable or translatable geometry whose Parent is that aperture.
            foreach (var aperture in apertureDictionary)
            {
                foreach (var abstractChildToObject3D in copyMap)
                {
                    Aperture key = abstractChildToObject3D.Key as Aperture;
                    RotatableGeometry rotatable = abstractChildToObject3D.Key as RotatableGeometry;
                    TranslatableGeometry translatable = abstractChildToObject3D.Key as TranslatableGeometry;

                    bool isTheAperture = key != null && aperture.Key == key;
                    bool isRotatablePart = rotatable != null && aperture.Key == rotatable.Parent;
                    bool isTranslatablePart = translatable != null && aperture.Key == translatable.Parent;
                    if (isTheAperture || isRotatablePart || isTranslatablePart)
                    {
                        aperture.Value.Children.Add(abstractChildToObject3D.Value);
                        abstractChildToObject3DGroupMap.Remove(abstractChildToObject3D.Key);
                    }
                }
            }
            // Ceiling and floor faces of the current room are attached to the group of the first
            // LevelCeil or LevelFloor entry in the map. Without such an entry the face stays in
            // the caller's map and is exported on its own.
            foreach (var abstractChildToObject3D in copyMap)
            {
                if (abstractChildToObject3D.Key is ConstructionFace constructionFace)
                {
                    if (Get.CurRoom.Ceil == constructionFace.Parent)
                    {
                        foreach (var ceil in copyMap)
                        {
                            if (ceil.Key is LevelCeil)
                            {
                                ceil.Value.Children.Add(abstractChildToObject3D.Value);
                                abstractChildToObject3DGroupMap.Remove(constructionFace);
                                break;
                            }
                        }
                    }
                    else if (Get.CurRoom.Floor == constructionFace.Parent)
                    {
                        // Same search as for the ceiling, but for the LevelFloor entry.
                        foreach (var floor in copyMap)
                        {
                            if (floor.Key is LevelFloor)
                            {
                                floor.Value.Children.Add(abstractChildToObject3D.Value);
                                abstractChildToObject3DGroupMap.Remove(constructionFace);
                                break;
                            }
                        }
                    }
                }
            }
            // Apertures are nested inside their parent wall's group before merging, so their
            // geometry is flattened into the wall's per-material meshes. Apertures with no
            // matching wall are added to the root unmerged.
            foreach (var aperture in apertureDictionary)
            {
                bool isApertureFound = false;
                foreach (var wall in wallDictionary)
                {
                    if (aperture.Key.Parent == wall.Key)
                    {
                        wall.Value.Children.Add(aperture.Value);
                        isApertureFound = true;
                        break;
                    }
                }
                if (!isApertureFound)
                {
                    object3DGroup.Children.Add(aperture.Value);
                }
            }

            // Each wall, bevel and mural group is collapsed to one object per material before
            // being added to the root.
            foreach (var wall in wallDictionary)
            {
                var mergedWall = MergeGeometryByMaterial(wall.Value);
                object3DGroup.Children.Add(mergedWall);
            }
            foreach (var roof in roofBevelDictionary)
            {
                var mergedWall = MergeGeometryByMaterial(roof.Value);
                object3DGroup.Children.Add(mergedWall);
            }
            foreach (var mural in muralDictionary)
            {
                var mergedMural = MergeGeometryByMaterial(mural.Value);
                object3DGroup.Children.Add(mergedMural);
            }
            // Leftover entries are the ones no pass claimed; they are merged too, and room objects
            // additionally get index suffixes on their children's tags.
            foreach (var ab3D in abstractChildToObject3DGroupMap)
            {
                var group = MergeGeometryByMaterial(ab3D.Value);
                if (ab3D.Key is RoomObject)
                {
                    SetUniqueName(group);
                }
                object3DGroup.Children.Add(group);
            }

            //Rotate 
            foreach (Object3DGroup object3D1 in object3DGroup.Children)
            {
                // Every root child here is an Object3DGroup, because only merged groups and
                // aperture groups were added, so the cast in this foreach always succeeds.
                object3D1.Flip(Flip);
                object3D1.CompileTransform();
            }
            foreach (Object3DGroup object3D1 in object3DGroup.Children)
            {
                foreach (Object3D object3D in object3D1.Children)
                {
                    // Prefixes each child tag with its group tag: a group tagged "A" with a child
                    // tagged "2" gives "A_2". A null child tag interpolates as empty, giving "A_".
                    object3D.Tag = $"{object3D1.Tag}_{object3D.Tag}";
                }
            }
            return object3DGroup;
        }

        /// <summary>
        /// Makes sibling tags distinct by position: tags null, "door", null become 0, "door_1" and
        /// 2. Note that a null tag is replaced by the integer index, not a string.
        /// </summary>
        private void SetUniqueName(Object3DGroup object3DGroup)
        {
            int index = 0;
            foreach (Object3D child in object3DGroup.Children)
            {
                if (child.Tag == null)
                {
                    child.Tag = index;
                }
                else
                {
                    child.Tag = $"{child.Tag}_{index}";
                }
                index++;
            }
        }

        /// <summary>
        /// Flattens the group tree depth-first into its material objects; any Object3D that is
        /// neither a material object nor a group is dropped.
        /// </summary>
        private List<MaterialObejct3D> GetMaterialObject3D(Object3DGroup object3DGroup)
        {
            List<MaterialObejct3D> materialObject3Ds = new List<MaterialObejct3D>();
            foreach (var floor in object3DGroup.Children)
            {
                if (floor is MaterialObejct3D materialObject3D)
                {
                    materialObject3Ds.Add(materialObject3D); 
                }
                else if (floor is Object3DGroup objectGroup)
                {
                    materialObject3Ds.AddRange(GetMaterialObject3D(objectGroup));
                }
            }
            return materialObject3Ds;
        }

        /// <summary>
        /// Collapses a group tree into one flat group holding a single object per material. The
        /// first object seen for a material is kept, and the geometry of every later object with
        /// that material is appended into it. The kept object's geometry is therefore modified in
        /// place.
        /// </summary>
        private Object3DGroup MergeGeometryByMaterial(Object3DGroup object3DGroup)
        {
            Object3DGroup newObject3DGroup = new Object3DGroup() { Tag = object3DGroup.Tag };
            var objs = GetMaterialObject3D(object3DGroup);
            Dictionary<Material, MaterialObejct3D> materialObejct3Ds = new Dictionary<Material, MaterialObejct3D>();
            foreach (var material in objs)
            {
                if (!materialObejct3Ds.ContainsKey(material.Material))
                {
                    materialObejct3Ds.Add(material.Material, material);
                }
                else
                {
                    // If the kept object's geometry is not an IndexedFaceSet, later objects
                    // sharing its material are left out of the result.
                    if (materialObejct3Ds[material.Material].Geometry is IndexedFaceSet indexedFaceSet)
                    {
                        if (material.Geometry.TexCoords == null || material.Geometry.TexCoords.Count == 0)
                        {
                            indexedFaceSet.AddGeometryWithoutTextureCoords(material.Geometry);
                        }
                        else
                        {
                            indexedFaceSet.Add(material.Geometry);
                        }
                    }
                }
            }
            
            foreach (var material in materialObejct3Ds)
            {
                newObject3DGroup.Children.Add(material.Value);
            }
            return newObject3DGroup;
        }

        /// <summary>
        /// Runs the whole export: reset caches, collect materials and material objects, convert
        /// materials in parallel, build meshes in parallel, create nodes in tree order, and save.
        /// Because SaveGLB sits after the finally block, an exception during building propagates
        /// and no file is written.
        /// </summary>
        private void ExportObject3DGroupToGLTF(string pathToOutputGLTFFile, Object3DGroup object3DGroup, int exportType, bool isTextureResizeEnabled, int targetResizeValue)
        {
            ModelRoot model = ModelRoot.CreateModel();
            m_mapMaterials.Clear();
            m_mapMeshBuilders.Clear();
            m_fileWriteLocks.Clear();
            s_streamsAccessLock.Clear();
            // Cleared only here, not in finally, so the lights gathered by this export remain
            // available afterwards.
            LightMaterialObject3Ds.Clear();
            try
            {
                HashSet<Material> materials = new HashSet<Material>();
                HashSet<MaterialObejct3D> material3DObjects = new HashSet<MaterialObejct3D>();

                // Only root children that are groups are traversed, matching the node loop below;
                // other root children are not exported.
                foreach (Object3D child in object3DGroup.Children)
                {
                    if (child is Object3DGroup group)
                    {
                        CollectMaterialObejct3Ds(group, materials, material3DObjects);
                    }
                }

                // Because CreateGLTFMaterial returns the cached builder whatever flag it receives,
                // this value decides sidedness for every material. An exportType of 2 gives
                // single-sided materials here, even though the mesh builder maps 2 to 0.
                bool isDoubleSideEnabled = exportType == 0;
                // Parallel.ForEach blocks until every material is converted, so the mesh phase
                // below finds all of them in the cache.
                Parallel.ForEach(materials, material =>
                {
                    var gltfMaterial = CreateGLTFMaterialInternal(material, isTextureResizeEnabled, targetResizeValue, isDoubleSideEnabled);
                    m_mapMaterials.TryAdd(material, gltfMaterial);
                });

                // A builder is null when one of its triangles has a NaN coordinate. It is still
                // stored, so the later lookup finds null rather than rebuilding.
                Parallel.ForEach(material3DObjects, materialObject3D =>
                {
                    var builder = CreateGLTFMeshBuilderFromPriteZaMaterialObject3D(exportType, isTextureResizeEnabled, targetResizeValue, materialObject3D);
                    m_mapMeshBuilders.TryAdd(materialObject3D, builder);
                });

                foreach (Object3D child in object3DGroup.Children)
                {
                    if (child is Object3DGroup group)
                    {
                        // Falls back to the group's hash code when it has no tag; such names are
                        // not guaranteed unique and are not stable between runs.
                        string nodeName = group.GetHashCode().ToString();
                        if (group.Tag != null)
                            nodeName = group.Tag.ToString();
                        var node = CreateGltfNodeInRootWithoutMesh(model, nodeName);

                        foreach (var obj3D in group.Children)
                        {
                            CreateGLTFChildNode(node, obj3D, model, exportType, isTextureResizeEnabled, targetResizeValue);
                        }
                    }
                }
            }
            finally
            {
                // Builders are released even when node creation throws, so the next export starts
                // from empty caches.
                m_mapMaterials.Clear();
                m_mapMeshBuilders.Clear();
                m_fileWriteLocks.Clear();
                s_streamsAccessLock.Clear();
            }
            // Writes binary glTF, with buffers and images in one file, whatever extension the path
            // has.
            model.SaveGLB(pathToOutputGLTFFile);
        }

        /// <summary>
        /// Recursively adds every material and material object under the group; both sets dedupe by
        /// the types' own equality, so a material shared by many objects is converted only once.
        /// </summary>
        private void CollectMaterialObejct3Ds(Object3DGroup group, HashSet<Material> materials, HashSet<MaterialObejct3D> material3DObjects)
        {
            foreach (Object3D child in group.Children)
            {
                if (child is MaterialObejct3D material3D)
                {
                    if (!materials.Contains(material3D.Material))
                    {
                        materials.Add(material3D.Material);
                    }

                    if (!material3DObjects.Contains(material3D))
                    {
                        material3DObjects.Add(material3D);
                    }
                }
                else if (child is Object3DGroup subGroup)
                {
                    CollectMaterialObejct3Ds(subGroup, materials, material3DObjects);
                }
            }
        }

        /// <summary>
        /// Mirrors the object tree in glTF nodes: material objects become mesh nodes and groups
        /// become empty nodes whose children are processed recursively. Objects of any other type
        /// produce no node.
        /// </summary>
        private void CreateGLTFChildNode(Node parentNode, Object3D object3D, ModelRoot model, int exportType, bool isTextureResizeEnabled, int targetResizeValue)
        {
            Object3D curObject3D = object3D;
            if (curObject3D is MaterialObejct3D materialObject3D)
            {
                Mesh materialMesh = CreateGLTFMeshFromPriteZaMaterialObject3D(exportType, isTextureResizeEnabled, targetResizeValue, materialObject3D, model);
                // Lights are recorded before the null check, so a light whose mesh failed still
                // appears in the list.
                if (materialObject3D is LightMaterialObject3D light)
                {
                    LightMaterialObject3Ds.Add(light);
                }
                // A failed or NaN-rejected mesh produces no node at all, and its siblings are
                // still exported.
                if (materialMesh == null)
                {
                    return;
                }
                // Same naming rule as for groups: the tag if set, otherwise the hash code.
                string nodeName = object3D.GetHashCode().ToString();
                if (object3D.Tag != null)
                    nodeName = object3D.Tag.ToString();
                CreateGLTFChildNodeWithMesh(parentNode, materialMesh, nodeName);
            }
            else if (curObject3D is Object3DGroup group)
            {
                string nodeName = group.GetHashCode().ToString();
                if (group.Tag != null)
                    nodeName = group.Tag.ToString();
                var node = parentNode.CreateNode(nodeName);
                foreach (var obj3D in group.Children)
                {
                    CreateGLTFChildNode(node, obj3D, model, exportType, isTextureResizeEnabled, targetResizeValue);
                }
            }
        }

        #region Creating EGL elements methods
        private void CreateGLTFChildNodeWithMesh(Node rootNode, Mesh materialMesh, string nodeName)
        {
            Toolkit.WithMesh(rootNode.CreateNode(nodeName), materialMesh);
        }

        /// <summary>
        /// All top-level nodes go into the scene named "Default".
        /// </summary>
        private Node CreateGltfNodeInRootWithoutMesh(ModelRoot model, string nodeName)
        {
            return model.UseScene("Default").CreateNode(nodeName);
        }

        /// <summary>
        /// Turns the cached (or freshly built) MeshBuilder into a Mesh in the model. CreateMeshes
        /// returns one mesh per builder, so index 0 is this builder's mesh. Failures are reported
        /// and printed, and null is returned so the caller skips the node.
        /// </summary>
        private Mesh CreateGLTFMeshFromPriteZaMaterialObject3D(int exportType, bool isTextureResizeEnabled, int targetResizeValue, MaterialObejct3D materialObject3D, ModelRoot model)
        {
            MeshBuilder<VertexPositionNormal, VertexTexture1, VertexEmpty> meshBuilder = null;
            // A cache hit returns the stored value even when it is null.
            if (m_mapMeshBuilders.TryGetValue(materialObject3D, out var curMeshBuilder))
            {
                meshBuilder = curMeshBuilder;
            }
            else
            {
                meshBuilder = CreateGLTFMeshBuilderFromPriteZaMaterialObject3D(exportType, isTextureResizeEnabled, targetResizeValue, materialObject3D);
            }

            Mesh materialMesh = null;
            try
            {
                 materialMesh = Toolkit.CreateMeshes(model, meshBuilder)[0];
            }
            catch (Exception exception)
            {
                ErrorManager.Report("GLTFExport::CreateGLTFMeshFromPriteZaMaterialObject3D", exception);
                Console.WriteLine(exception);
            }
            return materialMesh;
        }

        /// <summary>
        /// Converts one material object into a MeshBuilder with a single primitive. Indexes are
        /// read in triples, and each index selects the same slot in Coords, Normals and TexCoords.
        /// Returns null as soon as any referenced position has a NaN component, discarding the
        /// whole mesh.
        /// </summary>
        private MeshBuilder<VertexPositionNormal, VertexTexture1, VertexEmpty> CreateGLTFMeshBuilderFromPriteZaMaterialObject3D(int exportType, bool isTextureResizeEnabled, int targetResizeValue, MaterialObejct3D materialObject3D)
        {

            // Any value other than 0 or 1 is treated as 0; for example 5 requests a double-sided
            // material.
            if (!exportType.Equals(0) && !exportType.Equals(1))
            {
                exportType = 0;
            }

            bool doubleSided = (exportType == 0) ? true : false;
            if (exportType == 1)
            {
                doubleSided = false;
            }
            // During an export this hits the material cache filled earlier, so the flag computed
            // here does not change an existing builder.
            var gltfMaterial = CreateGLTFMaterial(materialObject3D.Material, 
                isTextureResizeEnabled, targetResizeValue, doubleSided);

            var mesh = new MeshBuilder<VertexPositionNormal, VertexTexture1, VertexEmpty>("mesh");
            // Every triangle of this object goes into one primitive bound to the object's
            // material.
            var prim_material = mesh.UsePrimitive(gltfMaterial);

            Geometry3D geometry = materialObject3D.Geometry;
            Int32Collection faceIndexCollection = geometry.Indexes;
            Point3DFCollection coordCollection = geometry.Coords;
            Vector3DFCollection normalsCollection = geometry.Normals;
            Point2DFCollection texCoordCollection = geometry.TexCoords;
            // With null texture coordinates every vertex gets UV (0,0).
            bool isTextureCoordCollectionValid = texCoordCollection != null;

            // The index count is expected to be a multiple of three, since the loop reads i, i+1
            // and i+2 on each pass.
            int facesCount = faceIndexCollection.Count;
            var mUnit = m_scaleMultiplier;
            // Fallback normal used when Normalize reports failure, for example on a zero-length
            // normal.
            Vector3DF initNormal = new Vector3DF(1, 0, 0);
            for (int i = 0; i < facesCount; i += 3)
            {
                int v1index = faceIndexCollection[i + 0];
                int v2index = faceIndexCollection[i + 1];
                int v3index = faceIndexCollection[i + 2];

                var p1 = coordCollection[v1index];
                // A NaN in any vertex rejects the entire mesh, not just this triangle.
                if (float.IsNaN(p1.X) || float.IsNaN(p1.Y) || float.IsNaN(p1.Z))
                    return null;

                var p2 = coordCollection[v2index];
                if (float.IsNaN(p2.X) || float.IsNaN(p2.Y) || float.IsNaN(p2.Z))
                    return null;

                var p3 = coordCollection[v3index];
                if (float.IsNaN(p3.X) || float.IsNaN(p3.Y) || float.IsNaN(p3.Z))
                    return null;

                var normal1 = normalsCollection[v1index];
                var normal2 = normalsCollection[v2index];
                var normal3 = normalsCollection[v3index];

                if (!normal1.Normalize())
                    normal1 = initNormal;
                if (!normal2.Normalize())
                    normal2 = initNormal;
                if (!normal3.Normalize())
                    normal3 = initNormal;


                float u1 = 0.0f;
                float v1 = 0.0f;
                float u2 = 0.0f;
                float v2 = 0.0f;
                float u3 = 0.0f;
                float v3 = 0.0f;

                if (isTextureCoordCollectionValid)
                {
                    var tex1 = texCoordCollection[v1index];
                    // Infinite components pass through MakeZeroIfInfinity and NaN components are
                    // set to 0 below, so UV (∞, NaN) ends up as (0, 0).
                    u1 = tex1.X.MakeZeroIfInfinity();
                    if (float.IsNaN(u1))
                    {
                        u1 = 0.0f;
                    }
                    v1 = tex1.Y.MakeZeroIfInfinity();
                    if (float.IsNaN(v1))
                    {
                        v1 = 0.0f;
                    }

                    var tex2 = texCoordCollection[v2index];
                    u2 = tex2.X.MakeZeroIfInfinity();
                    if (float.IsNaN(u2))
                    {
                        u2 = 0.0f;
                    }
                    v2 = tex2.Y.MakeZeroIfInfinity();
                    if (float.IsNaN(v2))
                    {
                        v2 = 0.0f;
                    }

                    var tex3 = texCoordCollection[v3index];
                    u3 = tex3.X.MakeZeroIfInfinity();
                    if (float.IsNaN(u3))
                    {
                        u3 = 0.0f;
                    }
                    v3 = tex3.Y.MakeZeroIfInfinity();
                    if (float.IsNaN(v3))
                    {
                        v3 = 0.0f;
                    }
                }


                // Positions are scaled by 0.001 while normals are not, because normals are unit
                // directions: (1200, 0, 3000) becomes (1.2, 0, 3.0).
                var vertex1Pos = new System.Numerics.Vector3(p1.X * mUnit, p1.Y * mUnit, p1.Z * mUnit);
                var vertex1 = new VertexPositionNormal(vertex1Pos, new System.Numerics.Vector3(normal1.X, normal1.Y, normal1.Z));
                var v1_mat = new VertexTexture1(new Vector2(u1, v1));

                var vertex2Pos = new System.Numerics.Vector3(p2.X * mUnit, p2.Y * mUnit, p2.Z * mUnit);
                var vertex2 = new VertexPositionNormal(vertex2Pos, new System.Numerics.Vector3(normal2.X, normal2.Y, normal2.Z));
                var v2_mat = new VertexTexture1(new Vector2(u2, v2));

                var vertex3Pos = new System.Numerics.Vector3(p3.X * mUnit, p3.Y * mUnit, p3.Z * mUnit);
                var vertex3 = new VertexPositionNormal(vertex3Pos, new System.Numerics.Vector3(normal3.X, normal3.Y, normal3.Z));
                var v3_mat = new VertexTexture1(new Vector2(u3, v3));

                // Vertices are added in index order, so the source winding is kept.
                prim_material.AddTriangle(
                    (vertex1, v1_mat),
                    (vertex2, v2_mat),
                    (vertex3, v3_mat)
                );
            }
            return mesh;
        }

        /// <summary>
        /// Returns the cached builder when present. Otherwise it builds one and tries to cache it.
        /// Two threads that miss together both build; TryAdd keeps the first, and each caller
        /// returns the builder it built.
        /// </summary>
        private MaterialBuilder CreateGLTFMaterial(Material material, bool isTextureResizeEnabled, int targetResizeValue, bool isDoubleSideEnabled)
        {
            if (m_mapMaterials.ContainsKey(material))
            {
                return m_mapMaterials[material];
            }
            else
            {
                MaterialBuilder convertedMaterial = CreateGLTFMaterialInternal(material, isTextureResizeEnabled, targetResizeValue, isDoubleSideEnabled);
                m_mapMaterials.TryAdd(material, convertedMaterial);
                return convertedMaterial;
            }
        }

        /// <summary>
        /// Maps one source material to a metallic-roughness glTF material. Base colour comes from
        /// the diffuse map or the diffuse colour. Transparency selects BLEND, and a transparent PNG
        /// diffuse selects MASK. A normal map and constant metallic/roughness factors follow. For
        /// opaque materials only, a generated metallic-roughness map, emissive and occlusion are
        /// also added.
        /// </summary>
        private MaterialBuilder CreateGLTFMaterialInternal(Material material, bool isTextureResizeEnabled, int targetResizeValue, bool isDoubleSideEnabled)
        {
            // The name joins Name, TemplateName and TemplateVariationName with "::" between them.
            var gltfMaterial = new MaterialBuilder($"{material.Name}::{material.TemplateName}::{material.TemplateVariationName}")
                .WithDoubleSide(isDoubleSideEnabled)
                .WithMetallicRoughnessShader();
            Material priteZaMaterial = material;

            // Transparency 0.25 gives alpha 0.75, used as the base colour factor's alpha.
            float alpha = 1.0f - priteZaMaterial.Transparency;

            bool hasTransparency = priteZaMaterial.Transparency > 0.0f;

            // If saving the diffuse map throws, the error is reported and the material gets no
            // base colour at all, neither texture nor constant.
            if (priteZaMaterial.DiffuseMap != null)
            {
                try
                {
                    AddBaseColorTextureMapToGltfMaterial(priteZaMaterial, gltfMaterial, alpha, 
                        isTextureResizeEnabled, targetResizeValue);
                }
                catch (Exception exception)
                {
                    ErrorManager.Report("GLTFExport::CreateGLTFMaterial", $"Add diffuse map", exception);
                }
            }
            else
            {
                AddBaseColorToGltfMaterial(priteZaMaterial, gltfMaterial, alpha);
            }

            // Blended materials also receive the refraction index and are forced double-sided,
            // overriding the flag passed in.
            if (hasTransparency)
            {
                gltfMaterial.WithAlpha(SharpGLTF.Materials.AlphaMode.BLEND);
                gltfMaterial.IndexOfRefraction = priteZaMaterial.Ior;
                gltfMaterial.DoubleSided = true;
            }
            else if (priteZaMaterial.DiffuseMap != null && priteZaMaterial.DiffuseMap.GetPreferredExportFilename().EndsWith(".png")
                && ((IMaterialsManager)Get.MaterialsManager).DetermineTextureSourceContainsTransparency(priteZaMaterial.DiffuseMap))
            {
                // Cutout alpha is used for opaque materials whose diffuse file name ends in ".png"
                // (case-sensitive) and whose texture the materials manager reports as containing
                // transparency.
                gltfMaterial.WithAlpha(SharpGLTF.Materials.AlphaMode.MASK);
            }

            AddNormalMapToGltfMaterial(priteZaMaterial,gltfMaterial, isTextureResizeEnabled, targetResizeValue);

            // Transparent materials get constant metallic and roughness factors only; the
            // generated map below is added just for opaque ones.
            if (hasTransparency)
            {
                AddMetallicAndRoughnessToGltfMaterial(priteZaMaterial, gltfMaterial);
            }
            else
            {
                AddMetallicAndRoughnessToGltfMaterial(priteZaMaterial, gltfMaterial);
                if (priteZaMaterial.ReflectionMap != null || priteZaMaterial.GlossinessMap != null)
                {
                    // A fresh GUID in the name keeps two materials from writing to the same file.
                    string fileName = $"metallnessRoughness{Guid.NewGuid()}.jpg";
                    string pathToOutputMap = Path.Combine(m_tempTexturesFolder, fileName);
                    // Returns an empty string only when neither map exists, which cannot happen
                    // inside this branch.
                    pathToOutputMap = CreateMetallnessRoughnessMapForGltfMaterial(priteZaMaterial, pathToOutputMap);
                    if (!string.IsNullOrEmpty(pathToOutputMap)) 
                    {
                        if (isTextureResizeEnabled)
                        {
                            pathToOutputMap = Tools.ScaleDownTextureToTargetSize(targetResizeValue, pathToOutputMap, m_tempTexturesFolder);
                        }
                        AddMetallnessRoughnessMapToGLTFMaterial(gltfMaterial, pathToOutputMap);
                    }
                }
            }

            // Emissive and occlusion are applied only to materials with zero transparency.
            if (!hasTransparency)
            {
                AddEmissiveToGltfMaterial(priteZaMaterial, gltfMaterial, isTextureResizeEnabled, targetResizeValue);
            }

            if (!hasTransparency)
            {
                AddAmbientOcclusionMapToGltfMaterial(priteZaMaterial, gltfMaterial, isTextureResizeEnabled, targetResizeValue);
            }

            return gltfMaterial;
        }

        /// <summary>
        /// Packs reflection and glossiness into one glTF metallic-roughness image: red stays 0,
        /// green holds roughness and blue holds metalness. When only one map exists, the missing
        /// channel is filled with a constant taken from the material. Returns the saved JPEG path,
        /// or an empty string when neither map exists.
        /// </summary>
        private string CreateMetallnessRoughnessMapForGltfMaterial(Material priteZaMaterial, string pathToOutputMap)
        {
            if (priteZaMaterial.ReflectionMap != null && priteZaMaterial.GlossinessMap != null)
            {
                Bitmap reflectionImage = priteZaMaterial.ReflectionMap.GetImage();
                Size reflectionMapSize = reflectionImage.Size;
                Bitmap glossinessImage = priteZaMaterial.GlossinessMap.GetImage();
                Size glossinessMapSize = glossinessImage.Size;
                // The glossiness image is fitted to the reflection image's size so both per-pixel
                // arrays share one index range; the output uses the reflection size.
                if (reflectionMapSize != glossinessMapSize)
                {
                    glossinessImage = new Bitmap(ImageUtil.FitImageToScale(glossinessImage, reflectionMapSize, Color.Black, true));
                    glossinessMapSize = glossinessImage.Size;
                }
                Bitmap outputMap;
                {
                    // Arrays are indexed [x, y], width first, matching the traversal callback.
                    byte[,] metallnessArray = new byte[reflectionMapSize.Width, reflectionMapSize.Height];
                    ImageUtil.TraverseBitmap(reflectionImage, (int x, int y, Color color) =>
                    {
                        // Reflectivity scales the green channel: with Reflectivity 0.5 and green
                        // 200 the metalness byte is 100.
                        metallnessArray[x, y] = (byte)(priteZaMaterial.Reflectivity * color.G); // channel G is for metallness
                    });

                    byte[,] roughnessArray = new byte[glossinessMapSize.Width, glossinessMapSize.Height];
                    ImageUtil.TraverseBitmap(glossinessImage, (int x, int y, Color color) =>
                    {
                        // Glossiness is inverted into roughness: blue 55 gives roughness 200, and
                        // a white glossiness pixel gives roughness 0.
                        byte roughness = (byte)(255 - color.B); // channel B is for roughness
                        roughnessArray[x, y] = roughness;
                    });

                    outputMap = new Bitmap(reflectionMapSize.Width, reflectionMapSize.Height);
                    ImageUtil.ProcessBitmap(outputMap, (int x, int y, Color color) =>
                    {
                        // The three-argument FromArgb is (red, green, blue) with full alpha, so
                        // red is 0, green is roughness and blue is metalness.
                        return Color.FromArgb(0, roughnessArray[x, y], metallnessArray[x, y]);
                    });
                }
                outputMap.Save(pathToOutputMap, System.Drawing.Imaging.ImageFormat.Jpeg);
                return pathToOutputMap;
            }
            // Reflection map only: roughness is a constant from Glossiness; for example Glossiness
            // 0.5 gives (int)(0.5 × 255) = 127 everywhere.
            if (priteZaMaterial.ReflectionMap != null && priteZaMaterial.GlossinessMap == null)
            {
                Bitmap reflectionImage = priteZaMaterial.ReflectionMap.GetImage();
                Size reflectionMapSize = reflectionImage.Size;
                byte[,] metallnessArray = new byte[reflectionMapSize.Width, reflectionMapSize.Height];
                ImageUtil.TraverseBitmap(reflectionImage, (int x, int y, Color color) =>
                {
                    metallnessArray[x, y] = (byte)(priteZaMaterial.Reflectivity * color.G); // channel G is for metallness
                });

                Bitmap outputMap = new Bitmap(reflectionMapSize.Width, reflectionMapSize.Height);
                ImageUtil.ProcessBitmap(outputMap, (int x, int y, Color color) =>
                {
                    return Color.FromArgb(0, (int)((1.0f - priteZaMaterial.Glossiness) * 255.0f), metallnessArray[x, y]);
                });
                outputMap.Save(pathToOutputMap, System.Drawing.Imaging.ImageFormat.Jpeg);
                return pathToOutputMap;
            }
            // Glossiness map only: metalness is the constant Reflectivity × 255, so Reflectivity
            // 0.5 gives 127.
            if (priteZaMaterial.GlossinessMap != null && priteZaMaterial.ReflectionMap == null)
            {
                Bitmap glossinessImage = priteZaMaterial.GlossinessMap.GetImage();
                Size glossinessMapSize = glossinessImage.Size;
                byte[,] roughnessArray = new byte[glossinessMapSize.Width, glossinessMapSize.Height];
                ImageUtil.TraverseBitmap(glossinessImage, (int x, int y, Color color) =>
                {
                    byte roughness = (byte)(255 - color.B); // channel B is for roughness
                    roughnessArray[x, y] = roughness;
                });

                Bitmap outputMap = new Bitmap(glossinessMapSize.Width, glossinessMapSize.Height);
                ImageUtil.ProcessBitmap(outputMap, (int x, int y, Color color) =>
                {
                    return Color.FromArgb(0, roughnessArray[x, y], (int)(priteZaMaterial.Reflectivity * 255.0f));
                });
                outputMap.Save(pathToOutputMap, System.Drawing.Imaging.ImageFormat.Jpeg);
                return pathToOutputMap;
            }
            return string.Empty;
        }

        private void AddMetallnessRoughnessMapToGLTFMaterial(MaterialBuilder gltfMaterial, string pathToMetallnessRoughnessMap)
        {
            gltfMaterial.WithChannelImage(KnownChannel.MetallicRoughness, pathToMetallnessRoughnessMap);
        }

        /// <summary>
        /// Chooses a normal source in order of priority: a normal map is saved as it is, otherwise
        /// a displacement map, otherwise a bump map, is converted into a normal image. The
        /// generated file is named after the source's export name with a "normalMap_" prefix. A
        /// file that already exists at that path is reused, so materials sharing a source file name
        /// share one normal image.
        /// </summary>
        private void AddNormalMapToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial, bool isTextureResizeEnabled, int targetResizeValue)
        {
            string pathToNormalTexture = string.Empty;
            if (priteZaMaterial.NormalMap != null)
            {
                //Normal texture
                string fileName = $"normalMap_{priteZaMaterial.NormalMap.GetPreferredExportFilename()}";
                pathToNormalTexture = Path.Combine(m_tempTexturesFolder, fileName);
                // SaveTextureSourceToFolder keeps only the file-name part of this path, strips '='
                // and may switch the extension to .jpg, so the returned path can differ from the
                // one built here.
                pathToNormalTexture = SaveTextureSourceToFolder(priteZaMaterial.NormalMap, m_tempTexturesFolder, pathToNormalTexture);
            }
            else if (priteZaMaterial.DisplacementMap != null)
            {
                //Displacement texture
                string fileName = $"normalMap_{priteZaMaterial.DisplacementMap.GetPreferredExportFilename()}";
                pathToNormalTexture = Path.Combine(m_tempTexturesFolder, fileName);

                // Locking by path makes exactly one thread generate the file; others waiting on
                // the lock then see it exists and skip the work.
                var writeLock = m_fileWriteLocks.GetOrAdd(pathToNormalTexture, _ =>
                {
                    return new object();
                });
                lock (writeLock)
                {
                    if (!File.Exists(pathToNormalTexture))
                    {
                        // A null stream leaves no file behind, so the File.Exists check below
                        // fails and no normal map is attached.
                        Stream stream = ExternalManagers.TextureImageLoader.GetDecodedTextureStream(priteZaMaterial.DisplacementMap, true, true);
                        if (stream != null)
                        {
                            var streamAccessLock = s_streamsAccessLock.GetOrAdd(stream, _ =>
                            {
                                return new object();
                            });
                            lock (streamAccessLock)
                            {
                                try
                                {
                                    using (MemoryStream memoryStream = new MemoryStream())
                                    {
                                        // The stream is rewound before copying because it may
                                        // already have been read. The Bitmap is built from a
                                        // private MemoryStream because a GDI+ Bitmap needs its
                                        // source stream for as long as it lives.
                                        stream.Seek(0, SeekOrigin.Begin);
                                        stream.CopyTo(memoryStream);
                                        memoryStream.Seek(0, SeekOrigin.Begin);
                                        using (Bitmap bumpMap = new Bitmap(memoryStream))
                                        {
                                            // DisplacementFactor sets the strength of the
                                            // generated normals.
                                            using (Bitmap outputBitmap = MapsBlender.GenerateNormalFromBumpMap(bumpMap, priteZaMaterial.DisplacementFactor))
                                            {
                                                // Saved without an explicit format, under the
                                                // source's file name and extension; names that are
                                                // not .png or .jpg are handled by the rename below.
                                                outputBitmap.Save(pathToNormalTexture);
                                            }
                                        }
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ErrorManager.Report("GLTFExport::AddNormalMapToGltfMaterial", $"Failed to create normal map from displacement map", exception);
                                    // An empty path makes the File.Exists test below fail, so no
                                    // normal map is attached after a failure.
                                    pathToNormalTexture = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            else if (priteZaMaterial.BumpMap != null)
            {
                //Bump map texture
                string fileName = $"normalMap_{priteZaMaterial.BumpMap.GetPreferredExportFilename()}";
                pathToNormalTexture = Path.Combine(m_tempTexturesFolder, fileName);

                var writeLock = m_fileWriteLocks.GetOrAdd(pathToNormalTexture, _ =>
                {
                    return new object();
                });
                lock (writeLock)
                {
                    if (!File.Exists(pathToNormalTexture))
                    {
                        Stream stream = ExternalManagers.TextureImageLoader.GetDecodedTextureStream(priteZaMaterial.BumpMap, true, true);
                        if (stream != null)
                        {
                            var streamAccessLock = s_streamsAccessLock.GetOrAdd(stream, _ =>
                            {
                                return new object();
                            });
                            lock (streamAccessLock)
                            {
                                try
                                {
                                    using (MemoryStream memoryStream = new MemoryStream())
                                    {
                                        stream.Seek(0, SeekOrigin.Begin);
                                        stream.CopyTo(memoryStream);
                                        memoryStream.Seek(0, SeekOrigin.Begin);
                                        using (Bitmap bumpMap = new Bitmap(memoryStream))
                                        {
                                            // Same conversion as the displacement branch, using
                                            // BumpFactor for strength.
                                            using (Bitmap outputBitmap = MapsBlender.GenerateNormalFromBumpMap(bumpMap, priteZaMaterial.BumpFactor))
                                            {
                                                outputBitmap.Save(pathToNormalTexture);
                                            }
                                        }
                                    }
                                }
                                catch (Exception exception)
                                {
                                    ErrorManager.Report("GLTFExport::AddNormalMapToGltfMaterial", "Failed to create normal map from bump map", exception);
                                    pathToNormalTexture = string.Empty;
                                }
                            }
                        }
                    }
                }
            }

            // Runs for saved and generated files alike. Extensions other than .png or .jpg
            // (compared case-insensitively) get ".png" appended: "normalMap_brick.tga" becomes
            // "normalMap_brick.tga.png". If that target already exists, the original stays in
            // place and the existing file is used.
            if (File.Exists(pathToNormalTexture))
            {
                var writeLock = m_fileWriteLocks.GetOrAdd(pathToNormalTexture, _ =>
                {
                    return new object();
                });
                lock (writeLock)
                {
                    if (!Path.GetExtension(pathToNormalTexture).Equals(".png", StringComparison.OrdinalIgnoreCase) &&
                            !Path.GetExtension(pathToNormalTexture).Equals(".jpg", StringComparison.OrdinalIgnoreCase))
                    {
                        string newFilePath = $"{pathToNormalTexture}.png";
                        if (!File.Exists(newFilePath))
                        {
                            File.Move(pathToNormalTexture, newFilePath);
                        }
                        pathToNormalTexture = newFilePath;
                    }

                    if (isTextureResizeEnabled)
                    {
                        // Resizing returns the path to use from now on, which may differ from its
                        // input.
                        pathToNormalTexture = Tools.ScaleDownTextureToTargetSize(targetResizeValue, pathToNormalTexture, m_tempTexturesFolder, true);
                    }
                }
                AddNormalMapToGltfMaterial(gltfMaterial, pathToNormalTexture);
            }
        }

        /// <summary>
        /// Saves the occlusion map, applies the same extension renaming and optional resizing as
        /// the normal map, and attaches it with strength 1. The path variable here holds the
        /// occlusion map's file.
        /// </summary>
        private void AddAmbientOcclusionMapToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial, bool isTextureResizeEnabled, int targetResizeValue)
        {
            string pathToNormalTexture = string.Empty;
            if (priteZaMaterial.AmbientOcclusionMap != null)
            {
                string fileName = $"occlusionMap_{priteZaMaterial.AmbientOcclusionMap.GetPreferredExportFilename()}";
                pathToNormalTexture = Path.Combine(m_tempTexturesFolder, fileName);
                pathToNormalTexture = SaveTextureSourceToFolder(priteZaMaterial.AmbientOcclusionMap, m_tempTexturesFolder, pathToNormalTexture);
            }

            if (File.Exists(pathToNormalTexture))
            {
                var writeLock = m_fileWriteLocks.GetOrAdd(pathToNormalTexture, _ =>
                {
                    return new object();
                });
                lock (writeLock)
                {
                    if (!Path.GetExtension(pathToNormalTexture).Equals(".png", StringComparison.OrdinalIgnoreCase) &&
                            !Path.GetExtension(pathToNormalTexture).Equals(".jpg", StringComparison.OrdinalIgnoreCase))
                    {
                        string newFilePath = $"{pathToNormalTexture}.png";
                        if (!File.Exists(newFilePath))
                        {
                            File.Move(pathToNormalTexture, newFilePath);
                        }
                        pathToNormalTexture = newFilePath;
                    }

                    if (isTextureResizeEnabled)
                    {
                        pathToNormalTexture = Tools.ScaleDownTextureToTargetSize(targetResizeValue, pathToNormalTexture, m_tempTexturesFolder, true);
                    }
                }
                AddOcclusionMapToGltfMaterial(gltfMaterial, pathToNormalTexture);
            }
        }
        /// <summary>
        /// Returns lo below the range and hi above it; a NaN input fails both comparisons and is
        /// returned unchanged.
        /// </summary>
        private static float Clamp(float v, float lo, float hi) => v < lo ? lo : (v > hi ? hi : v); 
        /// <summary>
        /// Hermite smoothstep 3t² − 2t³ over [edge0, edge1]: with edges 0 and 1, x = 0.5 gives 0.5
        /// and x = 0.25 gives 0.15625. Equal edges divide by zero.
        /// </summary>
        private static float Smoothstep(float edge0, float edge1, float x) { 
            x = Clamp((x - edge0) / (edge1 - edge0), 0f, 1f); return x * x * (3f - 2f * x); 
        }

        /// <summary>
        /// Sets constant metallic and roughness factors from Reflectivity and 1 − Glossiness. When
        /// a reflection or glossiness map exists, both factors are set to 1, because glTF
        /// multiplies factors with the texture values and so the generated map is used unchanged.
        /// </summary>
        private void AddMetallicAndRoughnessToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial)
        {
            {
                float metallic = priteZaMaterial.Reflectivity;
                float roughness = 1f - priteZaMaterial.Glossiness;

                // An exact roughness of 0 (Glossiness 1) is raised to 0.05, or to 0.03 when the
                // template name or the material name contains "tile" in any letter case.
                if (roughness.Equals(0.0f))
                {
                    roughness = 0.05f;
                    // && binds tighter than ||, so each name is null-checked before it is lowered.
                    if (priteZaMaterial.TemplateName != null && priteZaMaterial.TemplateName.ToLower().Contains("tile") ||
                        priteZaMaterial.Name != null && priteZaMaterial.Name.ToLower().Contains("tile"))
                    {
                        roughness = 0.03f;
                    }
                }

                if(priteZaMaterial.ReflectionMap != null)
                {
                    metallic = 1.0f;
                    roughness = 1.0f;
                }
                if (priteZaMaterial.GlossinessMap != null)
                {
                    roughness = 1.0f;
                    metallic = 1.0f;
                }

                // X holds metallic and Y holds roughness; the remaining components are unused by
                // this channel.
                gltfMaterial.WithChannelParam(KnownChannel.MetallicRoughness, 
                    new Vector4(metallic, roughness, 0.0f, 0.0f));
            }
        }

        /// <summary>
        /// Only materials with a positive Emissive value glow. The emissive texture reuses the
        /// diffuse map, or a 10×10 image filled with the diffuse colour when there is none. The
        /// factor is the same on all three channels, so Emissive 0.4 gives (0.4, 0.4, 0.4).
        /// </summary>
        private void AddEmissiveToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial, bool isTextureResizeEnabled, int targetResizeValue)
        {
            float emissive = priteZaMaterial.Emissive;
            if (emissive > 0.0f)
            {
                string pathToTexture = null;
                if (priteZaMaterial.DiffuseMap != null)
                {
                    // Goes through the same per-path lock and existence check as the base-colour
                    // save, so the diffuse file already written for the base colour is reused.
                    pathToTexture = SaveTextureSourceToFolder(priteZaMaterial.DiffuseMap, m_tempTexturesFolder, priteZaMaterial.DiffuseMap.GetPreferredExportFilename(), isTextureResizeEnabled, targetResizeValue);
                }
                if (priteZaMaterial.DiffuseMap == null)
                {
                    // A GUID name keeps each generated colour image separate.
                    pathToTexture = Path.Combine(m_tempTexturesFolder, $"{Guid.NewGuid()}.jpg");
                    CreateDiffuseTextureSourceFromColor(pathToTexture, priteZaMaterial.Diffuse, new Size(10,10));
                }
                gltfMaterial.WithEmissive(pathToTexture, new Vector3(emissive, emissive, emissive));
            }
        }

        private void CreateDiffuseTextureSourceFromColor(string pathToNewImage, Color inputColor, Size inputSize)
        {
            using (Bitmap bitmap = new Bitmap(inputSize.Width, inputSize.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (SolidBrush solidBrush = new SolidBrush(inputColor))
                    {
                        graphics.FillRectangle(solidBrush, 0, 0, inputSize.Width, inputSize.Height);
                    }
                }
                bitmap.Save(pathToNewImage);
            }
        }

        /// <summary>
        /// Converts the 0–255 diffuse channels to the 0–1 range glTF expects: red 128 becomes about
        /// 0.502. Alpha comes from the material's transparency.
        /// </summary>
        private void AddBaseColorToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial, float alphaValue)
        {
            Color materialDiffuseColor = priteZaMaterial.Diffuse;

            float red = materialDiffuseColor.R / 255f;
            float green = materialDiffuseColor.G / 255f;
            float blue = materialDiffuseColor.B / 255f;

            gltfMaterial.WithChannelParam(KnownChannel.BaseColor, new System.Numerics.Vector4(red, green, blue, alphaValue));
        }

        /// <summary>
        /// A white factor leaves the texture colours unchanged, while the alpha factor still
        /// carries the material's transparency.
        /// </summary>
        private void AddBaseColorTextureMapToGltfMaterial(Material priteZaMaterial, MaterialBuilder gltfMaterial, float alphaValue, bool isTextureResizeEnabled, int targetResizeValue)
        {
            string pathToTexture = SaveTextureSourceToFolder(priteZaMaterial.DiffuseMap, m_tempTexturesFolder, priteZaMaterial.DiffuseMap.GetPreferredExportFilename(), isTextureResizeEnabled, targetResizeValue);

            gltfMaterial.WithChannelParam(KnownChannel.BaseColor, new System.Numerics.Vector4(1, 1, 1, alphaValue))
                .WithChannelImage(KnownChannel.BaseColor, pathToTexture);
        }

        private void AddNormalMapToGltfMaterial(MaterialBuilder gltfMaterial, string pathToNormalTexture)
        {
            gltfMaterial.WithNormal(path: pathToNormalTexture, scale: 1.0f);
        }

        private void AddOcclusionMapToGltfMaterial(MaterialBuilder gltfMaterial, string pathToNormalTexture)
        {
            gltfMaterial.WithOcclusion(path: pathToNormalTexture, strength: 1.0f);
        }

        /// <summary>
        /// Save texture source to disk
        /// </summary>
        /// <param name="inputITextureSource"></param>
        /// <param name="outputFolder"></param>
        /// <param name="outputFileName"></param>
        private string SaveTextureSourceToFolder(ITextureSource inputITextureSource, string outputFolder, string outputFileName, bool isTextureNeedsToBeResized = false, int targetResizeValue = 0)
        {
            // Only the file-name part of outputFileName is used, so a full path passed in is
            // reduced to its name; GetFileName returns null only for a null argument.
            string fileName = Path.GetFileName(outputFileName);
            if (fileName == null)
            {
                return string.Empty;
            }
            // '=' is stripped from the name and any extension other than exactly ".png" or ".jpg"
            // (case-sensitive) becomes ".jpg": "wood=1.tga" ends up as "wood1.jpg", and "a.PNG" as
            // "a.jpg".
            fileName = fileName.Replace("=", string.Empty);
            string outputPathToTexture = Path.Combine(outputFolder, fileName);
            if (Path.GetExtension(outputPathToTexture) != ".png" && Path.GetExtension(outputPathToTexture) != ".jpg" )
            {
                outputPathToTexture = Path.ChangeExtension(outputPathToTexture, ".jpg");
            }
            
            // Per-path locking lets parallel material conversions share one file: the first writes
            // it, and later ones, including different sources with the same cleaned name, reuse
            // it.
            var writeLock = m_fileWriteLocks.GetOrAdd(outputPathToTexture, _ =>
            {
                return new object();
            });
            lock (writeLock)
            {
                if (!File.Exists(outputPathToTexture))
                {
                    using (Bitmap bitmap = inputITextureSource.CreateBitmap())
                    {
                        // The image format follows the final extension, which is always .png or
                        // .jpg at this point.
                        if (Path.GetExtension(outputPathToTexture).Equals(".png", StringComparison.OrdinalIgnoreCase))
                        {
                            bitmap.Save(outputPathToTexture, System.Drawing.Imaging.ImageFormat.Png);
                        }
                        else if (Path.GetExtension(outputPathToTexture).Equals(".jpg", StringComparison.OrdinalIgnoreCase))
                        {
                            bitmap.Save(outputPathToTexture, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                    }
                }
                // Resizing runs on every call, including when the file already existed, and its
                // returned path is the one handed back to the caller.
                if (isTextureNeedsToBeResized)
                {
                    outputPathToTexture = Tools.ScaleDownTextureToTargetSize(targetResizeValue, outputPathToTexture, outputFolder);
                }
            }
            return outputPathToTexture;
        }
        #endregion

        #region GLTF animation related methods
        /// <summary>
        /// Builds a ping-pong translation with three keyframes: start at time 0, end at
        /// reachEndTime, and start again at twice that. Times 0, 1.5 and 3.0 result for
        /// reachEndTime 1.5. A reachEndTime of 0 repeats key 0, and Dictionary.Add throws
        /// ArgumentException.
        /// </summary>
        private void CreateTranslationAnimationForNode(Node rootNode, Vector3 startPosition, Vector3 endPosition, float reachEndTime)
        {
            // keyframe poses
            Dictionary<float, Vector3> xPoses = new Dictionary<float, Vector3>();
            xPoses.Add(0.0f, startPosition);
            xPoses.Add(reachEndTime, endPosition);
            xPoses.Add(reachEndTime * 2, startPosition);
            Toolkit.WithTranslationAnimation(rootNode, "translation_anim", xPoses);
        }

        /// <summary>
        /// Same three-keyframe pattern for rotation. Angles are in radians, as
        /// Quaternion.CreateFromAxisAngle expects, and the axis should be unit length for a pure
        /// rotation.
        /// </summary>
        private void CreateRotationAnimationForNode(Node rootNode, float startAngle, float endAngle, Vector3 rotationAxis, float reachEndTime)
        {
            Quaternion startQ = Quaternion.CreateFromAxisAngle(rotationAxis, startAngle);
            Quaternion endQ = Quaternion.CreateFromAxisAngle(rotationAxis, endAngle);

            // keyframe poses
            Dictionary<float, Quaternion> xPoses = new Dictionary<float, Quaternion>();
            xPoses.Add(0.0f, startQ);
            xPoses.Add(reachEndTime, endQ);
            xPoses.Add(reachEndTime * 2, startQ);
            Toolkit.WithRotationAnimation(rootNode, "rotation_anim", xPoses);
        }

        /// <summary>
        /// Same three-keyframe pattern for scale, returning to startScale at twice reachEndTime.
        /// </summary>
        private void CreateScaleAnimationForNode(Node rootNode, Vector3 startScale, Vector3 endScale, float reachEndTime)
        {
            // keyframe poses
            Dictionary<float, Vector3> xPoses = new Dictionary<float, Vector3>();
            xPoses.Add(0.0f, startScale);
            xPoses.Add(reachEndTime, endScale);
            xPoses.Add(reachEndTime * 2, startScale);
            Toolkit.WithScaleAnimation(rootNode, "scale_anim", xPoses);
        }

        private void CreateMetadataForNode(Node rootNode, Dictionary<string, string> metadata)
        {
        }
        #endregion
    }
}
