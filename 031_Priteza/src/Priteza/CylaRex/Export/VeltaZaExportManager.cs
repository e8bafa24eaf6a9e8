/*
 * Exports the current level or a single 3D object to a file, choosing the route by the lowercase
 * file extension. For a scene, a fresh level wrapper is built whose acceptor is either IrrExporter
 * or VeltaZaSceneExporter (for .fbx and .glb). ProcessLevel then runs, and the writers read either
 * ExportObjects or the scene exporter's MapGeometry; .ifc skips the wrapper and writes straight
 * from the current level and room. Material textures are copied to disk through
 * ExportMaterialTextures and CopyTextureFile, and sm_copyedTextures makes each source texture be
 * written once per export. All state is static and shared, so ExportScene sets the folders,
 * FileFormat and FileName before ProcessLevel, and ExportPritezaScene resets them in its finally
 * block.
 */
using BuildingExport;
using GeometryHelpers;
using GltfExporter;
using GltfExporter.Helpers;
using IrrlichtLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.CylaRex.Export
{
    /// <summary>
    /// Every member is static, so all calls share one set of lists, folders and texture cache, and
    /// each export entry point clears the collections it relies on before using them.
    /// </summary>
    public class VeltaZaExportManager
    {
        /// <summary>
        /// Mesh objects that the 3DS, OBJ, Collada and STL writers read in ExportScene; cleared at
        /// the start and end of a scene export.
        /// </summary>
        private static List<MaterialObejct3D> sm_exportObjects = new List<MaterialObejct3D>();

        /// <summary>
        /// Cleared at the start of each export and again in ExportPritezaScene's cleanup.
        /// </summary>
        private static Dictionary<string, string> sm_textures = new Dictionary<string, string>();

        /// <summary>
        /// Maps each source texture to the file copy written during the current export, so a
        /// texture shared by several materials is written once and later requests get the cached
        /// result.
        /// </summary>
        private static Dictionary<ITextureSource, ITextureSource> sm_copyedTextures = new Dictionary<ITextureSource, ITextureSource>();

        /// <summary>
        /// Replaced with a new wrapper on every export by BuildWrappers or BuildWrappers3.
        /// </summary>
        private static Wrapper3D.LevelWrapper sm_wrapper;

        private static Wrapper3D.LevelWrapper Wrapper
        {
            get { return sm_wrapper; }
        }

        internal static List<MaterialObejct3D> ExportObjects
        {
            get { return sm_exportObjects; }
        }

        internal static Dictionary<string, string> Textures
        {
            get { return sm_textures; }
            set { sm_textures = value; }
        }

        /// <summary>
        /// Output directory with a trailing backslash, taken from the target path; Collada textures
        /// go into a '&lt;FileName&gt;_maps' subfolder of it instead.
        /// </summary>
        private static string sm_destTextureFolder;

        internal static string DestTextureFolder
        {
            get { return sm_destTextureFolder; }
            set { sm_destTextureFolder = value; }
        }

        /// <summary>
        /// Folder the scene exporter copies material textures into; it defaults to
        /// 'ExportSceneTextures' under the temp path and becomes '&lt;name&gt;_Maps' next to the
        /// output for VR or non-embedded FBX exports.
        /// </summary>
        internal static string TempTexturesFolder { get; set; }

        /// <summary>
        /// Set in ExportScene from the extension and read by the scene exporter when copying
        /// textures; Format3DS shortens texture names and Collada redirects them to a maps folder.
        /// </summary>
        public static FileFormats FileFormat { get; set; }
        public static string FileName { get; set; }

        /// <summary>
        /// Creates a new level wrapper that feeds IrrExporter, without tessellation, and clears
        /// that exporter's material clone map so clones from an earlier export are not reused.
        /// </summary>
        private static void BuildWrappers()
        {
            sm_wrapper = new Wrapper3D.LevelWrapper();
            sm_wrapper.SurfaceProcessor.UseTessellation = false;
            sm_wrapper.Acceptor = IrrExporter.Instance;
            IrrExporter.Instance.MapOriginMaterialToClonedMaterial.Clear();

            // One tiling mode is cleared before the other is set, so exactly one of Individ and
            // Horizontal is on whatever the processor's default flags were, while other flags are
            // kept.
            if (Priteza.Framework.Get.PritezaSettings.Use3DTiles)
            {
                Wrapper.SurfaceProcessor.TileGenerationMode &= ~Wrapper3D.TileGenerationMode.Horizontal;
                Wrapper.SurfaceProcessor.TileGenerationMode |= Wrapper3D.TileGenerationMode.Individ;
            }
            else
            {
                Wrapper.SurfaceProcessor.TileGenerationMode &= ~Wrapper3D.TileGenerationMode.Individ;
                Wrapper.SurfaceProcessor.TileGenerationMode |= Wrapper3D.TileGenerationMode.Horizontal;
            }
        }

        /// <summary>
        /// Same as BuildWrappers but feeds VeltaZaSceneExporter, whose MapGeometry is what the
        /// FBX and GLB writers read.
        /// </summary>
        private static void BuildWrappers3()
        {
            sm_wrapper = new Wrapper3D.LevelWrapper();
            sm_wrapper.SurfaceProcessor.UseTessellation = false;
            sm_wrapper.Acceptor = VeltaZaSceneExporter.Instance;
            VeltaZaSceneExporter.Instance.MapOriginMaterialToClonedMaterial.Clear();
            // MapGeometry is also cleared here, so the FBX and GLB writers see only the groups
            // from this run.
            VeltaZaSceneExporter.Instance.MapGeometry.Clear();
            if (Priteza.Framework.Get.PritezaSettings.Use3DTiles)
            {
                Wrapper.SurfaceProcessor.TileGenerationMode &= ~Wrapper3D.TileGenerationMode.Horizontal;
                Wrapper.SurfaceProcessor.TileGenerationMode |= Wrapper3D.TileGenerationMode.Individ;
            }
            else
            {
                Wrapper.SurfaceProcessor.TileGenerationMode &= ~Wrapper3D.TileGenerationMode.Individ;
                Wrapper.SurfaceProcessor.TileGenerationMode |= Wrapper3D.TileGenerationMode.Horizontal;
            }
        }

        public static void ExportSelectedRoomElements(string pathToFile, List<RoomElement> roomElements, bool forVR_Project = false, bool embedMedia = true, bool binaryFileType = true, string fbxVersion = "")
        {
            FbxHelper.ExportSelectedRoomElementsFbx(pathToFile, roomElements, embedMedia, binaryFileType, "FBX 2016");
        }

        public static void ExportEditableSaniObjectToFbx(string pathToFile, EditableSaniObject object3d, string fbxVersion = "")
        {
            FbxHelper.ExportSaniObjectFbx(pathToFile, object3d);
        }

        /// <summary>
        /// Public scene entry point: the finally block resets the static lists, the texture cache
        /// and both folders even when export throws or the IFC dialog is cancelled.
        /// </summary>
        public static void ExportPritezaScene(string pathToFile, bool forVR_Project = false, bool embedMedia = true, bool binaryFileType = true, string fbxVersion = "", bool useDracoCompression = false)
        {
            try
            {
                ExportScene(pathToFile, forVR_Project, embedMedia, binaryFileType, fbxVersion, useDracoCompression);
            }
            finally
            {
                ExportObjects.Clear();
                Textures.Clear();
                sm_copyedTextures.Clear();
                VeltaZaExportManager.DestTextureFolder = null;
                VeltaZaExportManager.TempTexturesFolder = null;
            }
        }

        /// <summary>
        /// Routes by extension: .fbx and .glb use the scene exporter's grouped geometry, .ifc
        /// bypasses the wrapper entirely, and every other extension goes through IrrExporter,
        /// ExportObjects and the format writers.
        /// </summary>
        private static void ExportScene(string pathToFile, bool forVR_Project = false, bool embedMedia = true, bool binaryFileType = true, string fbxVersion = "", bool useDracoCompression = false)
        {
            ExportObjects.Clear();
            Textures.Clear();
            // A path with no extension gives an empty string here, which takes the IrrExporter
            // route with FileFormat Other and matches none of the writers below.
            String extension = Path.GetExtension(pathToFile)?.ToLower();

            TempTexturesFolder = Path.Combine(Priteza.Framework.Get.PritezaSettings.TempPath, "ExportSceneTextures");
            // Both operands are plain bools, so the single | behaves like ||. Example:
            // C:\out\scene.fbx with embedMedia false gives the folder C:\out\scene_Maps.
            if ((!embedMedia && extension == ".fbx") | forVR_Project)
            {
                TempTexturesFolder = Path.Combine(Path.GetDirectoryName(pathToFile), Path.GetFileNameWithoutExtension(pathToFile) + "_Maps");
            }

            if (extension == ".fbx" || extension == ".glb")
                BuildWrappers3();
            else if (extension == ".ifc")
            {
                // Cancelling the IFC dialog ends the export without writing a file.
                if (DialogController.Instance.IfcExportDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                List<SanitaryObjectType> typesToExport = DialogController.Instance.IfcExportDialog.GetSelectedObjectTypes();
                // Walls come from the current level and murals from the current room, with object
                // types, door/window and mural options and the model format all taken from the
                // dialog.
                IfcSceneExporter.Export(pathToFile,
                    Priteza.Framework.Get.CurLevel.Walls,
                    Priteza.Framework.Get.CurRoom.Murals,
                    typesToExport,
                    DialogController.Instance.IfcExportDialog.ExportDoorWindow,
                    DialogController.Instance.IfcExportDialog.ExportMural,
                    DialogController.Instance.IfcExportDialog.GetSelectedIfcModelFormat());
                return;
            }
            else
                BuildWrappers();

            sm_copyedTextures.Clear();

            VeltaZaExportManager.DestTextureFolder = Path.GetDirectoryName(pathToFile) + "\\";
            FileName = Path.GetFileNameWithoutExtension(pathToFile);
            // FileName and FileFormat are set before ProcessLevel; VeltaZaSceneExporter reads
            // FileFormat and TempTexturesFolder when it clones materials.
            if (extension == ".3ds")
                FileFormat = FileFormats.Format3DS;
            else if (extension == ".dwg" || extension == ".dxf")
                FileFormat = FileFormats.AutoCadFormat;
            else if (extension == ".dae")
                FileFormat = FileFormats.Collada;
            else
                FileFormat = FileFormats.Other;

            try
            {
                // The null check sits inside the try, so a missing level is reported through
                // ErrorManager like any processing failure and then rethrown to the caller.
                if (Priteza.Framework.Get.CurLevel == null)
                {
                    throw new ArgumentException("Get.CurLevel shouldn't be null");
                }

                Wrapper.ProcessLevel(Priteza.Framework.Get.CurLevel);
            }
            catch (System.Exception ex)
            {
                ErrorManager.Report("VeltaZaExportManager", "Error on 'Wrapper.ProcessLevel(level)'", ex, "", true);
                throw;
            }

            // 3DS output gets a -π/2 rotation about X and STL a +π/2 one; each replaces the
            // object's Transform with a fresh matrix and compiles it.
            if (extension == ".3ds")
            {
                foreach (MaterialObejct3D objecct3D in ExportObjects)
                {
                    Matrix4D matrix = new Matrix4D();
                    matrix.RotateX(-Math.PI / 2);
                    objecct3D.Transform = matrix;
                    objecct3D.CompileTransform();
                }
            }

            if (extension == ".stl")
            {
                foreach (MaterialObejct3D objecct3D in ExportObjects)
                {
                    Matrix4D matrix = new Matrix4D();
                    matrix.RotateX(Math.PI / 2);
                    objecct3D.Transform = matrix;
                    objecct3D.CompileTransform();
                }
            }

            // Every collected object is scaled to a tenth on each axis, after any rotation above,
            // whatever the target format.
            foreach (Object3D object3D in ExportObjects)
            {
                object3D.Scale(0.1, 0.1, 0.1);
            }

            if (extension == ".3ds")
                Exporter.ExportTo3DS(ExportObjects, pathToFile);
            else if (extension == ".obj")
                Exporter.ExportToObj(ExportObjects, pathToFile);
            else if (extension == ".dae")
                Exporter.ExportToCOLLADA(ExportObjects, pathToFile);
            else if (extension == ".stl")
                Exporter.ExportToSTL(ExportObjects, pathToFile);
            else if (extension == ".dwg" || extension == ".dxf")
            {
                // DXF/DWG export is handed to a named operation with a null group, and returns
                // before the clearing at the end of this method; ExportPritezaScene's finally
                // still clears ExportObjects.
                Priteza.Framework.Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", new object[] { pathToFile, null });
                return;
            }
            else if (extension == ".wrl" || extension == ".wrz")
            {
                try
                {
                    // VRML failures are reported and shown to the user but not rethrown, so the
                    // export returns normally.
                    Priteza.Framework.Get.OperationManager.Execute("void ExportToVRML()", null);
                }
                catch (System.Exception ex)
                {
                    ErrorManager.Report("MainPritezaOperations::VRMLExport", "Error exporting to VRML", ex, "", true);
                    PritezaMessageBox.Show(ImportExportStrings.ERROR_EXPORT_VRML, PritezaMessageBoxTypes.QuestionEx);
                }
            }
            else if (extension == ".fbx")
            {
                FbxHelper.ExportSceneFbx(pathToFile, forVR_Project, embedMedia, binaryFileType, fbxVersion);
            }
            else if (extension == ".glb")
            {
                GLTFExporter gLTFExporter = null;
                // Draco compression and its position and texture coordinate quantization come from
                // the application settings.
                bool useDraco = Priteza.Framework.Get.PritezaSettings.EnableDracoCompression;
                var draco_positionQt = Priteza.Framework.Get.PritezaSettings.DracoPositionQuantization;
                var draco_textureQt = Priteza.Framework.Get.PritezaSettings.DracoTextureCoordinatQuantization;
                try
                {
                    gLTFExporter = new GLTFExporter(Path.Combine(Priteza.Framework.Get.PritezaSettings.TempPath, "ExportSceneTextures", "Gltf"));
                    gLTFExporter.ExportGltf(pathToFile, VeltaZaSceneExporter.Instance.MapGeometry, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GltfExportType, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsTextureResizeEnabledForGltfExport, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ResizeSizeForGltfExport,
                        useDraco, draco_positionQt, draco_textureQt);
                    // A JSON file with the same base name is written beside the model, for example
                    // out\room.glb gives out\room.json, using the exporter's scale factor and the
                    // light objects it collected.
                    GltfSceneInfoExporter.ExportSceneInfoToJsonFile(Path.ChangeExtension(pathToFile, ".json"), gLTFExporter.ScaleDownKoef, VeltaZaSceneExporter.Instance.MapGeometry, gLTFExporter.LightMaterialObject3Ds);
                }
                finally
                {
                    // Runs even if writing fails; the null check covers a constructor that threw
                    // before the exporter was assigned.
                    gLTFExporter?.LightMaterialObject3Ds.Clear();
                }
            }

            // Clears both acceptors' state and the collected objects so the next export starts
            // empty.
            IrrExporter.Instance.MapOriginMaterialToClonedMaterial.Clear();
            ExportObjects.Clear();
            VeltaZaSceneExporter.Instance.MapGeometry.Clear();
        }

        /// <summary>
        /// Exports one object: the clone is scaled to a tenth, oriented per format, flattened into
        /// mesh objects whose textures are copied next to the output, and then written.
        /// </summary>
        public static void ExportObject3D(string pathToFile, Object3D object3D)
        {
            Textures.Clear();
            BuildWrappers();
            sm_copyedTextures.Clear();

            VeltaZaExportManager.DestTextureFolder = Path.GetDirectoryName(pathToFile) + "\\";

            // The scale and transforms below apply to the clone returned here.
            object3D = object3D.Clone();
            object3D.Scale(0.1, 0.1, 0.1);

            Matrix4D matrix = new Matrix4D();
            // Orientation: .3ds rotates π about Z; every other format rotates π/2 about X, and
            // .obj adds a further -π about Z on top of that.
            if (Path.GetExtension(pathToFile)?.ToLower() == ".3ds")
                matrix.RotateZ(Math.PI);
            else
                matrix.RotateX(Math.PI / 2);

            if (Path.GetExtension(pathToFile)?.ToLower() == ".obj")
                matrix.RotateZ(-Math.PI);

            object3D.Transform = matrix;
            object3D.CompileTransform();

            List<MaterialObejct3D> materialObjects = new List<MaterialObejct3D>();
            ProcessGroup(object3D, materialObjects);

            foreach (MaterialObejct3D materialObject in materialObjects)
            {
                // For 3DS, textures are copied into a copy of the material, which the object then
                // uses, so the original material keeps its texture paths.
                if (Path.GetExtension(pathToFile)?.ToLower() == ".3ds")
                {
                    Material material = materialObject.Material.Copy();
                    ExportMaterialTextures(material, DestTextureFolder, FileFormats.Format3DS);
                    materialObject.Material = material;
                }
                else
                    ExportMaterialTextures(materialObject.Material, DestTextureFolder);
            }

            if (Path.GetExtension(pathToFile)?.ToLower() == ".3ds")
                Exporter.ExportTo3DS(materialObjects, pathToFile);
            else if (Path.GetExtension(pathToFile)?.ToLower() == ".obj")
                Exporter.ExportToObj(materialObjects, pathToFile);
            else if (Path.GetExtension(pathToFile)?.ToLower() == ".stl")
                Exporter.ExportToSTL(materialObjects, pathToFile);
            else if (Path.GetExtension(pathToFile)?.ToLower() == ".fbx")
            {
                FbxHelper.ExportObject3DFbx(pathToFile, object3D);
            }
            else if (Path.GetExtension(pathToFile)?.ToLower() == ".glb")
            {
                // GLB textures go to a '_Textures' folder beside the output, and the clone is
                // turned 180 about Y and mirrored on X in addition to the π/2 X rotation already
                // applied.
                var gltf = new GLTFExporter(Path.Combine(Path.GetDirectoryName(pathToFile), "_Textures"));
                object3D.Rotate(new Vector3D(0, 1, 0), 180);
                object3D.Flip(new Vector3D(1, 0, 0));
                object3D.CompileTransform();
                gltf.ExportGltf(pathToFile, object3D, 0, false, 256);
            }

            materialObjects.Clear();

            // Clears the exporters' shared maps so later exports start empty.
            IrrExporter.Instance.MapOriginMaterialToClonedMaterial.Clear();
            VeltaZaSceneExporter.Instance.MapGeometry.Clear();
        }

        /// <summary>
        /// Replaces each non-null map on the given material with a source for the copied file,
        /// changing the material itself, so callers pass a copy when the original must keep its
        /// paths; a map whose copy fails becomes null. For Collada the folder becomes
        /// DestTextureFolder plus '&lt;FileName&gt;_maps', e.g. C:\out\ and scene give
        /// C:\out\scene_maps.
        /// </summary>
        internal static void ExportMaterialTextures(Material material, string destinationFolder, FileFormats fileFormat = FileFormats.Other)
        {
            if (material.HasTexture)
            {
                if (fileFormat == FileFormats.Collada)
                {
                    destinationFolder = System.IO.Path.Combine(DestTextureFolder, FileName + "_maps");
                }

                // The folder is created only when the material has a texture, so exports without
                // textures create no folder.
                if (!System.IO.Directory.Exists(destinationFolder))
                {
                    System.IO.Directory.CreateDirectory(destinationFolder);
                }

                if (material.DiffuseMap != null)
                    material.DiffuseMap = CopyTextureFile(destinationFolder, material.DiffuseMap, fileFormat);
                if (material.BumpMap != null)
                    material.BumpMap = CopyTextureFile(destinationFolder, material.BumpMap, fileFormat);
                if (material.NormalMap != null)
                    material.NormalMap = CopyTextureFile(destinationFolder, material.NormalMap, fileFormat);
                if (material.DisplacementMap != null)
                    material.DisplacementMap = CopyTextureFile(destinationFolder, material.DisplacementMap, fileFormat);
                if (material.AmbientOcclusionMap != null)
                    material.AmbientOcclusionMap = CopyTextureFile(destinationFolder, material.AmbientOcclusionMap, fileFormat);
                if (material.ReflectionMap != null)
                    material.ReflectionMap = CopyTextureFile(destinationFolder, material.ReflectionMap, fileFormat);
                if (material.GlossinessMap != null)
                    material.GlossinessMap = CopyTextureFile(destinationFolder, material.GlossinessMap, fileFormat);
            }
        }

        /// <summary>
        /// Flattens a hierarchy into list, recursing into nested groups; children that are mesh
        /// objects have double-sided geometry undone before being added, while a root that is
        /// itself a mesh is added unchanged.
        /// </summary>
        private static void ProcessGroup(Object3D obj, List<MaterialObejct3D> list)
        {
            MaterialObejct3D simpleObject = obj as MaterialObejct3D;
            if (simpleObject != null)
                list.Add(simpleObject);
            Object3DGroup groupObject = obj as Object3DGroup;
            if (groupObject != null)
            {
                foreach (Object3D child in groupObject.Children)
                {
                    Object3DGroup childGroup = child as Object3DGroup;
                    if (childGroup != null)
                        ProcessGroup(childGroup, list);
                    MaterialObejct3D childSimple = child as MaterialObejct3D;
                    if (childSimple != null)
                    {
                        if (childSimple.Geometry.IsDoubleSided)
                            childSimple.Geometry.UndoDoubleside();
                        list.Add(childSimple);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the decoded texture into destinationFolder and returns a source pointing at the
        /// written file, or null when there is no usable name, no decoded stream, or an IOException
        /// during the copy.
        /// </summary>
        private static ITextureSource CopyTextureFile(string destinationFolder, ITextureSource texture, FileFormats fileFormat)
        {
            string fileName = System.IO.Path.GetFileName(texture.GetPreferredExportFilename());
            if (String.IsNullOrEmpty(fileName))
                return null;
            // Spaces become underscores, e.g. 'oak floor.jpg' becomes 'oak_floor.jpg'.
            fileName = fileName.Replace(" ", "_");
            string destFileName = System.IO.Path.Combine(destinationFolder, fileName);

            var textureStream = Get.MaterialsManager.TextureImageLoader.GetDecodedTextureStream(texture);

            if (textureStream == null)
                return null;

            // A texture already copied in this export returns its first copy, so it is written
            // only once.
            if (sm_copyedTextures.ContainsKey(texture))
                return sm_copyedTextures[texture];

            ITextureSource result;
            // 3DS names longer than 8 characters, counting the extension, keep their first 6
            // characters plus the extension: 'marble_white.jpg' becomes 'marble.jpg', while
            // 'tile.jpg' (8 characters) is kept.
            if (fileFormat == FileFormats.Format3DS && fileName.Length > 8)
            {
                fileName = fileName.Substring(0, 6) + System.IO.Path.GetExtension(fileName);
                destFileName = System.IO.Path.Combine(destinationFolder, fileName);
                // An existing file gets a new name from FileNameGenerator instead of being
                // overwritten, which also separates textures that shorten to the same name.
                if (System.IO.File.Exists(destFileName))
                    destFileName = FileNameGenerator.GenerateNextFileName(destFileName);
                result = new UserImageTextureSource(destFileName);
            }
            else
            {
                if (System.IO.File.Exists(destFileName))
                    destFileName = FileNameGenerator.GenerateNextFileName(destFileName);
                result = new UserImageTextureSource(destFileName);
            }
            // An IOException while copying returns null before the cache entry is added, so a
            // later request for the same texture tries again.
            using (var fileStream = new System.IO.FileStream(destFileName, FileMode.Create))
            {
                try
                {
                    textureStream.CopyTo(fileStream);
                }
                catch (System.IO.IOException)
                {
                    return null;
                }
            }

            sm_copyedTextures.Add(texture, result);
            return result;
        }
    }
}
