/*
 * Writes the current scene, single objects or selected room elements to FBX files through
 * ExporterFbx. For a scene, each geometry group in the shared VeltaZaSceneExporter map is assigned
 * to the wall, mural, aperture, ceiling or floor it belongs to. Each claimed key is removed from
 * that shared map, so afterwards the map holds only unclaimed geometry. Owner groups and leftovers
 * are then merged by material and, for VR, given rescaled texture coordinates. They are then
 * flipped, tagged with their owner's name and written out. The helpers gather material objects
 * recursively, rescale UVs in place and number child tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalmeRel;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Apertures;
using FbxLibrary;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Common;

namespace Priteza.CylaRex.Export
{
    public class FbxHelper
    {
        /// <summary>
        /// Passes run in a fixed order: walls, murals, apertures, aperture decorations, ceiling and
        /// floor faces, then assembly and export. A key claimed in an earlier pass is still present
        /// in the copy that later passes loop over.
        /// </summary>
        public static void ExportSceneFbx(string pathToFile, bool exportToVR = false, bool embedMedia = true, bool binaryFormat = true, string supportFileVersion = "FBX 2016")
        {
            ExporterFbx obj = new ExporterFbx();
            Object3DGroup objectExportScene = new Object3DGroup();
            // Each pass loops over this copy because keys are removed from the shared map as they
            // are claimed, and removing from a dictionary while enumerating it would throw.
            Dictionary<AbstractChild, Object3DGroup> dictMapGeometry = new Dictionary<AbstractChild, Object3DGroup>(VeltaZaSceneExporter.Instance.MapGeometry);
            Dictionary<Wall, Object3DGroup> exportDictMapWall = new Dictionary<Wall, Object3DGroup>();
            Dictionary<Mural, Object3DGroup> exportDictMapMural;
            Dictionary<Aperture, Object3DGroup> exportDictMapAperture;


            //  Wall
            foreach (var item in dictMapGeometry)
            {
                // Only construction faces can belong to a wall; the first wall on the current
                // level whose faces include the face claims it.
                if (item.Key is ConstructionFace)
                {
                    ConstructionFace constrFac = item.Key as ConstructionFace;
                    foreach (var wall in Get.CurLevel.Walls)
                        if (wall.AllFaces.Contains(constrFac))
                        {
                            // The first group found for a wall becomes its container and is tagged
                            // with type name plus ID, e.g. a Wall with ID 7 is tagged "Wall7";
                            // later groups of the same wall are nested under that container.
                            if (!exportDictMapWall.ContainsKey(wall))
                            {
                                item.Value.Tag = wall.GetType().Name + wall.ID;
                                exportDictMapWall.Add(wall, item.Value);
                            }
                            else
                            {
                                exportDictMapWall[wall].Children.Add(item.Value);
                            }
                            VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                            // Stops at the first matching wall, so a face is claimed by at most
                            // one wall.
                            break;
                        }

                }
            }

            // Murals
            exportDictMapMural = new Dictionary<Mural, Object3DGroup>();
            foreach (var item in dictMapGeometry)
            {
                if (item.Key is ConstructionFace)
                {
                    ConstructionFace constrFac = item.Key as ConstructionFace;
                    // Murals are looked up in the current room, whereas walls and apertures come
                    // from the current level.
                    foreach (var mural in Get.CurRoom.Murals)
                        if (mural.AllFaces.Contains(constrFac))
                        {
                            if (!exportDictMapMural.ContainsKey(mural))
                            {
                                item.Value.Tag = mural.GetType().Name + mural.ID;
                                exportDictMapMural.Add(mural, item.Value);
                            }
                            else
                            {
                                exportDictMapMural[mural].Children.Add(item.Value);
                            }
                            VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                            break;
                        }

                }
                else if (item.Key is Edge || item.Key is CornerEdge)
                {
                    // Edges are matched through the constructions of the three surfaces at their
                    // start, corner edges through their own three surfaces; either match gives the
                    // edge geometry to that mural.
                    Edge edge = item.Key as Edge;
                    CornerEdge cornerEdge = item.Key as CornerEdge;

                    foreach (var mural in Get.CurRoom.Murals)
                    {
                        bool flagEdge = edge != null && (edge.Start.Surface1.Construction == mural || edge.Start.Surface2.Construction == mural || edge.Start.Surface3.Construction == mural);
                        bool flagCornerEdge = cornerEdge != null && (cornerEdge.Surface1.Construction == mural || cornerEdge.Surface2.Construction == mural || cornerEdge.Surface3.Construction == mural);
                        if (flagEdge || flagCornerEdge)
                        {
                            if (!exportDictMapMural.ContainsKey(mural))
                            {
                                item.Value.Tag = mural.GetType().Name + mural.ID;
                                exportDictMapMural.Add(mural, item.Value);
                            }
                            else
                            {
                                exportDictMapMural[mural].Children.Add(item.Value);
                            }
                            VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                            break;
                        }
                    }
                }
            }

            // Apertures
            exportDictMapAperture = new Dictionary<Aperture, Object3DGroup>();
            foreach (var item in dictMapGeometry)
            {
                if (item.Key is ConstructionFace)
                {
                    ConstructionFace constrFac = item.Key as ConstructionFace;
                    foreach (var aperture in Get.CurLevel.Apertures)
                    {
                        // An aperture owns a face if any of its halves lists it; the break leaves
                        // only the halves loop, so later apertures are still checked against the
                        // same face.
                        foreach (var halfAperture in aperture.Halfs)
                        {
                            if (halfAperture.Faces.Contains(constrFac))
                            {
                                if (!exportDictMapAperture.ContainsKey(aperture))
                                {
                                    item.Value.Tag = aperture.GetType().Name + aperture.ID;
                                    exportDictMapAperture.Add(aperture, item.Value);
                                }
                                else
                                {
                                    exportDictMapAperture[aperture].Children.Add(item.Value);
                                }
                                VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                                break;
                            }
                        }
                    }
                }
            }

            // aperture Decors
            foreach (var aperture in exportDictMapAperture)
                foreach (var item in dictMapGeometry)
                {
                    // Decorations are the aperture key itself, or rotatable or translatable
                    // geometry whose Parent is the aperture; they are nested directly, without a
                    // tag of their own.
                    Aperture a = item.Key as Aperture;
                    RotatableGeometry rotGeom = item.Key as RotatableGeometry;
                    TranslatableGeometry transGeom = item.Key as TranslatableGeometry;
                    // && binds tighter than ||, so this reads as three independent alternatives.
                    if (a != null && aperture.Key == a || rotGeom != null && aperture.Key == rotGeom.Parent || transGeom != null && aperture.Key == transGeom.Parent)
                    {
                        aperture.Value.Children.Add(item.Value);
                        VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                    }
                }

            // ceilFloor
            foreach (var item in dictMapGeometry)
            {
                if (item.Key is ConstructionFace)
                {
                    ConstructionFace constrFac = item.Key as ConstructionFace;
                    // Faces whose parent is the current room's ceiling or floor are nested into
                    // the first LevelCeil or LevelFloor group in the copy. That level key stays in
                    // the shared map, so the combined group is exported with the remaining
                    // geometry. If no such group exists, the face stays in the shared map and is
                    // exported on its own.
                    if (Get.CurRoom.Ceil == constrFac.Parent)
                    {
                        foreach (var ceil in dictMapGeometry)
                            if (ceil.Key is LevelCeil)
                            {
                                ceil.Value.Children.Add(item.Value);
                                VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                                break;
                            }
                    }
                    else if (Get.CurRoom.Floor == constrFac.Parent)
                    {
                        foreach (var floor in dictMapGeometry)
                            if (floor.Key is LevelFloor)
                            {
                                floor.Value.Children.Add(item.Value);
                                VeltaZaSceneExporter.Instance.MapGeometry.Remove(item.Key);
                                break;
                            }
                    }
                }
            }


            // Gatherings combine geometry 

            // Aperture
            // if vr - remained aperture
            // else - other
            if (!exportToVR)
                foreach (var aper in exportDictMapAperture)
                {
                    // Without VR, each aperture group is nested into its parent wall's group
                    // before walls are merged, so its material objects are merged into that wall's
                    // geometry. An aperture whose parent wall has no group goes to the scene
                    // unmerged.
                    bool flagExist = false;
                    foreach (var wall in exportDictMapWall)
                        if (aper.Key.Parent == wall.Key)
                        {
                            wall.Value.Children.Add(aper.Value);
                            flagExist = true;
                            break;
                        }
                    if (!flagExist)
                    {
                        objectExportScene.Children.Add(aper.Value);
                    }
                }
            else
            {
                // For VR, every aperture is merged on its own, and only Hollow apertures get
                // rescaled UVs.
                foreach (var aper in exportDictMapAperture)
                {
                    Object3DGroup exportObject = gatheringGeometry(aper.Value);
                    if (exportToVR && aper.Key is Hollow)
                        overrideUV(exportObject);
                    objectExportScene.Children.Add(exportObject);
                }
            }

            // Wall
            foreach (var wall in exportDictMapWall)
            {
                // With VR, wall and mural UVs are rescaled to the 0 to 1 range for each material
                // object.
                Object3DGroup exportObject = gatheringGeometry(wall.Value);
                if (exportToVR)
                {
                    overrideUV(exportObject);
                }
                objectExportScene.Children.Add(exportObject);
            }

            // Murals
            foreach (var mural in exportDictMapMural)
            {
                Object3DGroup exportObject = gatheringGeometry(mural.Value);
                if (exportToVR)
                {
                    overrideUV(exportObject);
                }
                objectExportScene.Children.Add(exportObject);
            }

            // remaining geometry
            foreach (var item in VeltaZaSceneExporter.Instance.MapGeometry)
            {
                // Whatever is still in the shared map was not claimed above. Only construction
                // faces get UV rescaling for VR, and only room objects get numbered child tags.
                Object3DGroup exportObject = gatheringGeometry(item.Value);
                if (exportToVR)
                {
                    if (item.Key is ConstructionFace)
                    {
                        overrideUV(exportObject);
                    }
                }
                if (item.Key is RoomObject)
                {
                    addObject3DTag(exportObject);
                }
                objectExportScene.Children.Add(exportObject);
            }


            // exportSupportGraph
            foreach (Object3D item in objectExportScene.Children)
            {
                // Every child added above is an Object3DGroup, so the double cast holds. Each
                // top-level group is flipped with the Z vector and then has its transform
                // compiled.
                Object3D obj3D = (Object3D)(Object3DGroup)item;
                obj3D.Flip(new Vector3D(0, 0, 1));
                obj3D.CompileTransform();
            }

            foreach (Object3DGroup obj3DGroup in objectExportScene.Children)
            {
                foreach (Object3D obj3D in obj3DGroup.Children)
                {
                    // Prefixes each child tag with its group tag, e.g. group "Wall7" with child
                    // tag 3 becomes "Wall7_3"; a null child tag gives "Wall7_".
                    obj3D.Tag = obj3DGroup.Tag + "_" + obj3D.Tag;
                }
            }

            
            obj.ExportScene(pathToFile, objectExportScene, embedMedia, binaryFormat, supportFileVersion);

            // Once the textures are embedded in the file, the temporary texture folder is deleted
            // with all its contents.
            if (embedMedia && Directory.Exists(VeltaZaExportManager.TempTexturesFolder))
            {
                Directory.Delete(VeltaZaExportManager.TempTexturesFolder, true);
            }
        }


        /// <summary>
        /// Exports the object as given, with no merging, flipping or retagging; the file is always
        /// embedded and binary, in FBX 2013.
        /// </summary>
        internal static void ExportSaniObjectFbx(string pathToFile, EditableSaniObject editableSaniObject)
        {

            ExporterFbx obj = new ExporterFbx();
            obj.ExportScene(pathToFile, editableSaniObject, true, true, "FBX 2013");
        }

        /// <summary>
        /// Uses the same fixed settings as the sanitary-object export, for a single Object3D.
        /// </summary>
        internal static void ExportObject3DFbx(string pathToFile, Object3D object3D)
        {

            ExporterFbx obj = new ExporterFbx();
            obj.ExportScene(pathToFile, object3D, true, true, "FBX 2013");
        }

        #region Selection Export
        /// <summary>
        /// Builds fresh geometry for each selected element instead of reading the shared scene map.
        /// It then rotates the whole group 90 degrees about the X axis before writing it.
        /// </summary>
        public static void ExportSelectedRoomElementsFbx(string pathToFile, List<RoomElement> roomElements, bool embedMedia = true, bool binaryFormat = true, string supportFileVersion = "FBX 2016")
        {
            ExporterFbx exporterFbx = new ExporterFbx();
            Object3DGroup exportGroup = new Object3DGroup();
            foreach(var roomElement in roomElements)
            {
                exportGroup.Children.Add(Priteza.Wrapper3D.Object3DBuilder2.Instance.Build(roomElement));
            }

            exportGroup.Rotate(new Vector3D(1, 0, 0), 90);

            exporterFbx.ExportScene(pathToFile, exportGroup, embedMedia, binaryFormat, supportFileVersion);
        }
        #endregion



        /// <summary>
        /// overrides Object3DGroup and it childrens to gather by material
        /// </summary>
        /// <param name="topObject3DGroup"></param>
        /// <returns></returns>
        private static Object3DGroup gatheringGeometry(Object3DGroup topObject3DGroup)
        {
            Object3DGroup resultObject3DGroup = new Object3DGroup
            {
                Tag = topObject3DGroup.Tag
            };
            // Nested groups are flattened here, so the result contains no sub-groups.
            List<MaterialObejct3D> objectsinGroup = getAllMaterialObject3DsInGroup(topObject3DGroup);

            //Make group by material
            Dictionary<Material, MaterialObejct3D> groupObjects = new Dictionary<Material, MaterialObejct3D>();
            // The first object seen for each material is kept as the holder, and later geometry
            // with that material is appended into it, so the input's first objects change in
            // place. Example: children with materials A, B, A give two result children, and the A
            // child holds both geometries.
            foreach (var item in objectsinGroup)
            {
                if (!groupObjects.ContainsKey(item.Material))
                {
                    groupObjects.Add(item.Material, item);
                }
                else
                {
                    // The holder's geometry must be an IndexedFaceSet for this append. Geometry
                    // with no texture coordinates goes through the separate add path.
                    IndexedFaceSet indFaceSet = groupObjects[item.Material].Geometry as IndexedFaceSet;
                    if (item.Geometry.TexCoords == null || item.Geometry.TexCoords.Count == 0)
                    {
                        indFaceSet.AddGeometryWithoutTextureCoords(item.Geometry);
                    }
                    else
                    {
                        indFaceSet.Add(item.Geometry);
                    }
                }
            }

            // GatheringObjects
            foreach (var material in groupObjects)
            {
                resultObject3DGroup.Children.Add(material.Value);
            }

            return resultObject3DGroup;
        }

        /// <summary>
        /// Collects material objects depth-first through nested groups; children of any other type
        /// are skipped.
        /// </summary>
        private static List<MaterialObejct3D> getAllMaterialObject3DsInGroup(Object3DGroup topObject3DGroup)
        {
            List<MaterialObejct3D> resultObject3DGroup = new List<MaterialObejct3D>();

            foreach (var object3D in topObject3DGroup.Children)
            {
                if (object3D is MaterialObejct3D)
                {
                    resultObject3DGroup.Add(object3D as MaterialObejct3D);
                }
                else if (object3D is Object3DGroup)
                {
                    resultObject3DGroup.AddRange(getAllMaterialObject3DsInGroup(object3D as Object3DGroup));
                }
            }
            return resultObject3DGroup;
        }

        /// <summary>
        /// moves and scales texture coordinates into the range of the texture
        /// </summary>
        /// <param name="exportGroup"></param>
        private static void overrideUV(Object3DGroup exportGroup)
        {
            foreach (var item in exportGroup.Children)
            {
                if (item is MaterialObejct3D)
                {
                    MaterialObejct3D mItem = item as MaterialObejct3D;

                    // Each material object is handled on its own. Its UV bounding box is found,
                    // then every coordinate is shifted by the box minimum and divided by the box
                    // size. Example: U values 2, 4 and 6 become 0, 2 and 4, then 0, 0.5 and 1. An
                    // empty coordinate list leaves both loops idle.
                    BoundingBox2D boundingBox2D = new BoundingBox2D();
                    foreach (var uv in mItem.Geometry.TexCoords)
                    {
                        boundingBox2D.Add(new Point2D(uv.X, uv.Y));
                    }


                    // Coordinates are replaced in the geometry's own list, so anyone else holding
                    // that geometry sees the new values.
                    for (int i = 0; i < mItem.Geometry.TexCoords.Count; i++)
                    {
                        float newU = mItem.Geometry.TexCoords[i].X - (float)boundingBox2D.MinX;
                        float newV = mItem.Geometry.TexCoords[i].Y - (float)boundingBox2D.MinY;
                        mItem.Geometry.TexCoords[i] = new Point2DF(newU, newV);
                    }

                    for (int i = 0; i < mItem.Geometry.TexCoords.Count; i++)
                    {
                        float newU = mItem.Geometry.TexCoords[i].X / (float)boundingBox2D.Width;
                        float newV = mItem.Geometry.TexCoords[i].Y / (float)boundingBox2D.Height;
                        mItem.Geometry.TexCoords[i] = new Point2DF(newU, newV);
                    }
                }
                else if (item is Object3DGroup)
                {
                    // Nested groups are rescaled recursively, each material object against its own
                    // bounding box.
                    overrideUV(item as Object3DGroup);
                }
            }
        }

        private static void addObject3DTag(Object3DGroup gatheringObject3DGroup)
        {
            // Numbers the children in order: a null tag becomes the counter, and any other tag
            // gets "_" plus the counter appended. For example, tags null and "Leg" become 0 and
            // "Leg_1".
            int counter = 0;
            foreach (Object3D obj3D in gatheringObject3DGroup.Children)
            {
                if (obj3D.Tag == null)
                {
                    obj3D.Tag = counter;
                }
                else
                {
                    obj3D.Tag = obj3D.Tag + "_" + counter;
                }
                counter++;
            }
        }
    }

}
