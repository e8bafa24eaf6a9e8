/*
 * Imports a 3D model file into an Object3D by dispatching on its lower-cased extension: Assimp for
 * .dae, an FBX scene importer, a glTF importer, the IFC room importer, a named DXF operation, and
 * VRML or Irrlicht for every other extension. Each branch applies its own axis rotation, mirroring
 * and scaling before returning, and most failures return null. ObjectAccepted runs afterwards on
 * an accepted object: it creates a per-model texture folder, moves texture files into it and
 * repoints each textured material's diffuse map. ImportEditableObject builds an EditableSaniObject
 * from an FBX scene instead and drops its empty part groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.CylaRex.Import;
using FbxLibrary;
using PritezaMaterial = Priteza.Datamodel.Materials.Material;

namespace IfcRoomImport
{
    internal class ObjectImporter
    {
        /// <summary>
        /// Runs the DXF reader through the operation manager by its registered name and hands back
        /// the result only when it is an Object3D; a null or any other result type gives null.
        /// </summary>
        private static Object3D ImportByDxf(string pathToFile)
        {
            object obj = Priteza.Framework.Get.OperationManager.Execute("Object3D DxfImport::Read3DObject()", new object[1] { pathToFile });
            if (obj == null)
            {
                return null;
            }
            if (obj is Object3D)
            {
                return (Object3D)obj;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the format's importer yields nothing, and also for .skp files and IFC
        /// files whose basic information is incomplete.
        /// </summary>
        public static Object3D ImportObject(string pathToFile)
        {
            string fileExtension = Path.GetExtension(pathToFile).ToLower();
            if (fileExtension == ".dae")
            {
                // The file is opened once just to count triangles so an empty model can be
                // reported to the user before the full import runs.
                int faceCount = AssimpModelImporter.GetFaceCount(pathToFile);
                if (faceCount == 0)
                {
                    PritezaMessageBox.Show(Priteza.Framework.FrameworkStrings.IMPORT_OBJECT_NO_FACES, PritezaMessageBoxTypes.Message, false, null);
                    return null;
                }
                // The Assimp result is neither rotated nor scaled; unitScaleToMm carries the
                // file's unit factor so it can be applied after the rotation below.
                Object3D object3D = AssimpModelImporter.ImportGeometry(pathToFile, out var unitScaleToMm);
                if (object3D == null)
                {
                    return null;
                }
                SetDoubleSideOnMaterialUsingAlpha(object3D);
                Matrix4D rotation = new Matrix4D();
                // A rotation of -90° about X is compiled into the geometry, followed by
                // single-sided rendering and face-orientation fixing. The scale is applied last,
                // so a factor of 1 (within 1e-6) changes nothing.
                rotation.RotateX(-(Math.PI / 2.0));
                object3D.Transform = rotation;
                object3D.CompileTransform();
                object3D.EnableDoubleSide(value: false);
                object3D.FixFaceOrientation();
                ScaleObject(object3D, unitScaleToMm);
                return object3D;
            }
            if (fileExtension == ".skp")
            {
                pathToFile = pathToFile.Replace("\\", "/");
                return null;
            }
            switch (fileExtension)
            {
                case ".fbx":
                    {
                        Object3D fbxObject = new FbxImport().ImportScene(pathToFile);
                        // FBX and glTF results are mirrored through the Y axis and then rotated
                        // +90° about X, which is the opposite sign from the .dae branch.
                        fbxObject.Flip(new Priteza.Geom3D.Vector3D(0.0, 1.0, 0.0));
                        Matrix4D rotation = new Matrix4D();
                        rotation.RotateX(Math.PI / 2.0);
                        fbxObject.Transform = rotation;
                        fbxObject.CompileTransform();
                        return fbxObject;
                    }
                case ".glb":
                case ".gltf":
                    {
                        Object3DGroup gltfGroup = new GltfExporter.Importer.GLTFImporter().ImportGLTF(pathToFile);
                        gltfGroup.Flip(new Priteza.Geom3D.Vector3D(0.0, 1.0, 0.0));
                        Matrix4D rotation = new Matrix4D();
                        rotation.RotateX(Math.PI / 2.0);
                        gltfGroup.Transform = rotation;
                        gltfGroup.CompileTransform();
                        return gltfGroup;
                    }
                case ".ifc":
                    {
                        (bool? IsValid, bool? IsTriangulated, int? NumberOfMaterials) tuple = IfcRoomImporter.GetBasicModelInformation(pathToFile);
                        bool? isValid = tuple.IsValid;
                        bool? isTriangulated = tuple.IsTriangulated;
                        int? numberOfMaterials = tuple.NumberOfMaterials;
                        // The import stops when any of the three values is missing; their actual
                        // values are not used beyond this check.
                        if (!isValid.HasValue || !isTriangulated.HasValue || !numberOfMaterials.HasValue)
                        {
                            return null;
                        }
                        // Read3DObjects takes no path and is called only after
                        // GetBasicModelInformation has returned all three values for this file.
                        Object3D ifcObject = IfcRoomImporter.Read3DObjects();
                        ifcObject.Flip(Priteza.Geom3D.Vector3D.OrtX);
                        return ifcObject;
                    }
                case ".dwg":
                case ".dxf":
                    {
                        Object3D dxfObject = ImportByDxf(pathToFile);
                        if (dxfObject == null)
                        {
                            return null;
                        }
                        // DXF and DWG geometry gets an identity transform compiled in, so it keeps
                        // its axes as read.
                        Matrix4D identity = new Matrix4D();
                        dxfObject.Transform = identity;
                        dxfObject.CompileTransform();
                        return dxfObject;
                    }
            }
            Object3D importedObject = null;
            // This folder is named after the model file, for example ...\PritezaImport3D\chair
            // for chair.obj.
            string tempFolder = string.Concat(Priteza.Framework.Get.PritezaSettings.TempPath, "\\PritezaImport3D\\", Path.GetFileNameWithoutExtension(pathToFile));
            // Every other extension ends up here: VRML is converted without a rotation, while
            // Irrlicht results get -90° about X and then -180° about Y.
            string extension = Path.GetExtension(pathToFile).ToLower();
            if (extension == ".wrl" || extension == ".wrz")
            {
                importedObject = VrmlSupport.WrapperConvertation.ObjectFromFile(pathToFile);
            }
            else
            {
                importedObject = IrrlichtLibrary.Importer.Import3DObject(pathToFile, tempFolder);
                if (importedObject == null)
                {
                    return null;
                }
                Matrix4D rotation = new Matrix4D();
                rotation.RotateX(-Math.PI / 2.0);
                rotation.RotateY(-Math.PI);
                importedObject.Transform = rotation;
                importedObject.CompileTransform();
            }
            if (importedObject == null)
            {
                return null;
            }
            // Both of these importers' results are scaled by 10 on each axis before the
            // format-specific fixes below.
            importedObject.Scale(10.0, 10.0, 10.0);
            if (extension == ".stl")
            {
                // For STL a second transform, +90° about X, is set and compiled, and a light gray
                // material replaces every mesh's material before the normals are rebuilt.
                Matrix4D rotation = new Matrix4D();
                rotation.RotateX(Math.PI / 2.0);
                importedObject.Transform = rotation;
                importedObject.CompileTransform();
                PritezaMaterial defaultMaterial = new PritezaMaterial(0.2f, Color.LightGray, 0f);
                SetDefaultMaterial(importedObject, defaultMaterial);
                importedObject.EnableDoubleSide(value: false);
                importedObject.RebuildNormals();
            }
            if (extension == ".3ds")
            {
                importedObject.EnableDoubleSide(value: false);
                importedObject.RebuildNormals();
            }
            importedObject.EnableDoubleSide(value: false);
            importedObject.FixFaceOrientation();
            return importedObject;
        }

        /// <summary>
        /// Despite its name, this changes no double-side flag. It walks the group tree and gives
        /// auto-mapped texture coordinates to each mesh that has none (null or empty), so textures
        /// can be placed on it. A non-group object is left untouched.
        /// </summary>
        private static void SetDoubleSideOnMaterialUsingAlpha(Object3D objectToSetMaterial)
        {
            if (!(objectToSetMaterial is Object3DGroup))
            {
                return;
            }
            foreach (Object3D child in ((Object3DGroup)objectToSetMaterial).Children)
            {
                Object3DGroup childGroup = child as Object3DGroup;
                if (childGroup != null)
                {
                    SetDoubleSideOnMaterialUsingAlpha(childGroup);
                    continue;
                }
                MaterialObejct3D materialObject = child as MaterialObejct3D;
                if (materialObject != null && (materialObject.Geometry.TexCoords == null || !materialObject.Geometry.TexCoords.Any()))
                {
                    GeometryBuilder.ApplyAutoMapping(materialObject);
                }
            }
        }

        private static void ScaleObject(Object3D object3D, double scaleFactor)
        {
            if (!(Math.Abs(scaleFactor - 1.0) < 1E-06))
            {
                object3D.Scale(scaleFactor, scaleFactor, scaleFactor);
            }
        }

        /// <summary>
        /// Expects a group: each MaterialObejct3D anywhere below it gets the same material
        /// instance, so later edits to that material affect every mesh.
        /// </summary>
        public static void SetDefaultMaterial(Object3D object3D, PritezaMaterial defaultMaterial)
        {
            Object3DGroup group = object3D as Object3DGroup;
            foreach (Object3D item in group.Children)
            {
                Object3DGroup childGroup = item as Object3DGroup;
                if (childGroup != null)
                {
                    SetDefaultMaterial(childGroup, defaultMaterial);
                }
                MaterialObejct3D materialObject = item as MaterialObejct3D;
                if (materialObject != null)
                {
                    materialObject.Material = defaultMaterial;
                }
            }
        }

        /// <summary>
        /// Texture paths are rewritten only when the object exists and the texture folder could be
        /// created.
        /// </summary>
        public static void ObjectAccepted(Object3D object3D, string fileName)
        {
            if (object3D != null)
            {
                string textureFolder = CreateTextureFolder(fileName);
                if (textureFolder != null)
                {
                    SetDefaultTexturePath(object3D, textureFolder);
                }
            }
        }

        /// <summary>
        /// Sends group children that are meshes to the material overload and recurses into all
        /// others. Objects that are neither groups nor MaterialObejct3D are skipped.
        /// </summary>
        private static void SetDefaultTexturePath(Object3D object3D, string folder)
        {
            Object3DGroup group = object3D as Object3DGroup;
            if (group != null)
            {
                {
                    foreach (Object3D child in group.Children)
                    {
                        if (child is MaterialObejct3D)
                        {
                            SetDefaultTexturePath(child as MaterialObejct3D, folder);
                        }
                        else
                        {
                            SetDefaultTexturePath(child, folder);
                        }
                    }
                    return;
                }
            }
            if (object3D is MaterialObejct3D)
            {
                SetDefaultTexturePath(object3D as MaterialObejct3D, folder);
            }
        }

        /// <summary>
        /// Only textured materials are touched, and a null folder changes nothing.
        /// </summary>
        private static void SetDefaultTexturePath(MaterialObejct3D materialObject, string folder)
        {
            if (!materialObject.Material.HasTexture)
            {
                return;
            }
            string textureFileName = materialObject.Material.TextureFileName;
            if (folder == null)
            {
                return;
            }
            if (!folder.EndsWith("\\"))
            {
                folder += "\\";
            }
            // Only the file name is kept; when that target already holds a file, the texture
            // stays at its source location.
            string fileName = Path.GetFileName(textureFileName);
            // If the folder cannot be created, the material keeps its old diffuse map.
            if (!System.IO.Directory.Exists(folder))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(folder);
                }
                catch (Exception)
                {
                    return;
                }
            }
            string texturePath = folder + fileName;
            // The source file is moved, not copied, so it is gone from its old location
            // afterwards. A texture whose file does not exist still gets a path pointing into the
            // new folder.
            if (File.Exists(textureFileName))
            {
                if (File.Exists(texturePath))
                {
                    texturePath = textureFileName;
                }
                else
                {
                    File.Move(textureFileName, texturePath);
                }
            }
            string textureImagesFolder = "\\Data\\TextureImages\\";
            // Paths under \Data\TextureImages\ are stored relative to it, for example
            // C:\App\Data\TextureImages\Imported\chair\wood.jpg becomes Imported\chair\wood.jpg,
            // and any other path is stored in full.
            int folderIndex = texturePath.IndexOf(textureImagesFolder);
            if (folderIndex >= 0)
            {
                materialObject.Material.DiffuseMap = new UserImageTextureSource(texturePath.Remove(0, folderIndex + textureImagesFolder.Length));
            }
            else
            {
                materialObject.Material.DiffuseMap = new UserImageTextureSource(texturePath);
            }
        }

        /// <summary>
        /// Builds the folder from the provider's base folder plus the model file's name, or
        /// Textures when no name is given. An existing folder is replaced by the name from
        /// FileNameGenerator, and a creation failure gives null. The returned path always ends with
        /// a backslash.
        /// </summary>
        public static string CreateTextureFolder(string fileName)
        {
            string baseFolder = GeometryHelpers.TextureFolderProvider.GetImportedTexturesFolder();
            if (baseFolder == null)
            {
                return null;
            }
            string folderName = ((fileName != null) ? Path.GetFileNameWithoutExtension(fileName) : "Textures");
            // The two parts are joined without a separator, so the base folder must already end
            // with one.
            string folder = baseFolder + folderName;
            if (System.IO.Directory.Exists(folder))
            {
                folder = FileNameGenerator.GenerateNextFolderName(folder);
            }
            try
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            catch (Exception)
            {
                return null;
            }
            if (!folder.EndsWith("\\"))
            {
                folder += "\\";
            }
            return folder;
        }

        internal static EditableSaniObject ImportEditableObject(string filePath)
        {
            FbxImport fbxImport = new FbxImport();
            var editableSaniObject = fbxImport.CreateEditableSaniObjectFromScene(filePath);
            if (editableSaniObject == null)
            {
                return null;
            }

            var groups = editableSaniObject.GeometryVariationObjectPartGroups;
            // Empty groups are collected first and removed in a second loop so the collection is
            // not changed while it is being enumerated.
            var groupsForRemove = new List<ObjectPartGroup>();

            foreach (var group in groups)
            {
                if (group.ObjectParts.Count == 0)
                {
                    groupsForRemove.Add(group);
                }
            }

            foreach (var group in groupsForRemove)
            {
                groups.Remove(group);
            }

            return editableSaniObject;
        }
    }
}
