/*
 * Builds a 3D object from a sanitary item and writes it as indented JSON: a tree of nodes carrying
 * mesh data and material settings. Texture maps are copied to disk as a side effect of building
 * the material data, and the JSON stores paths relative to the JSON file's folder. BuildSceneNode
 * walks the object tree recursively. Each material object becomes a SceneNode, which builds a
 * MeshGeometry and a MaterialData. MaterialData calls ExportTexture for each map that is set.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public static class SceneExporter
    {
        public static void ExportSceneToJson(string fileName, ISanitary sanitary)
        {
            // For "C:\out\scene.json" this gives "C:\out\scene_Maps", and textures are then
            // written to "C:\out\scene_Maps\Textures".
            string mapsDirectory = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + "_Maps";
            // Texture files are written while the node tree is built, so they exist before the
            // JSON file itself is written.
            string json = JsonConvert.SerializeObject(BuildSceneNode(sanitary.Build(), mapsDirectory), Formatting.Indented);
            File.WriteAllText(fileName, json);
        }

        /// <summary>
        /// A material object yields an unnamed node with that object as its only child. A group
        /// yields a node with one child per group member, built recursively. Any other object
        /// yields an empty node.
        /// </summary>
        public static SceneNode BuildSceneNode(Priteza.Geom3D.Objects3d.Object3D object3D, string mapsDirectory)
        {
            SceneNode node = new SceneNode();
            Priteza.Geom3D.Objects3d.MaterialObejct3D materialObejct3D = object3D as Priteza.Geom3D.Objects3d.MaterialObejct3D;
            if (materialObejct3D != null)
            {
                // The mesh sits one level below the returned node, so every mesh in the JSON sits
                // inside an otherwise empty wrapper node.
                SceneNode materialNode = new SceneNode(materialObejct3D, mapsDirectory);
                node.Children = new List<SceneNode>();
                node.Children.Add(materialNode);
            }
            else
            {
                Priteza.Geom3D.Objects3d.Object3DGroup object3DGroup = object3D as Priteza.Geom3D.Objects3d.Object3DGroup;
                if (object3DGroup != null)
                {
                    foreach (Priteza.Geom3D.Objects3d.Object3D item in object3DGroup.Children)
                    {
                        SceneNode childNode = BuildSceneNode(item, mapsDirectory);
                        // The list is created only when the first child arrives, so a group with
                        // no members leaves Children null.
                        if (node.Children == null)
                        {
                            node.Children = new List<SceneNode>();
                        }
                        node.Children.Add(childNode);
                    }
                }
            }
            return node;
        }

        public static string ExportTexture(string directory, Priteza.Datamodel.Materials.Textures.ITextureSource textureSource)
        {
            // Any folder part of the preferred name is dropped, and only the file name is kept
            // under the Textures folder.
            string fileName = Path.GetFileName(textureSource.GetPreferredExportFilename());
            string text = Path.Combine(directory, "Textures", fileName);
            Stream stream = textureSource.GetStream();
            // A source with no stream exports nothing and reports an empty string.
            if (stream == null)
            {
                return string.Empty;
            }
            if (File.Exists(text))
            {
                FileInfo fileInfo = new FileInfo(text);
                // An existing file of the same byte length counts as the same texture, and its
                // path is returned without writing. A different length means a new name is used
                // instead.
                if (stream.Length == fileInfo.Length)
                {
                    return Path.Combine(directory, "Textures", Path.GetFileName(text));
                }
                text = FileNameGenerator.GenerateNextFileName(text);
            }
            // The Textures folder is created on demand. Any exception while creating it or copying
            // the stream makes the method return an empty string instead of a path.
            try
            {
                string directoryName = Path.GetDirectoryName(text);
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
                using (FileStream fileStream = new FileStream(text, FileMode.Create))
                {
                    stream.CopyTo(fileStream);
                }
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
            return Path.Combine(directory, "Textures", Path.GetFileName(text));
        }
    }
    public class SceneNode
    {
        public SceneNode()
        {
        }

        public SceneNode(MaterialObejct3D materialObject, string mapsDirectory)
        {
            // The tag's text is used as the name, falling back to InternalID when the tag is null
            // or gives an empty string.
            Name = materialObject.Tag?.ToString();
            if (string.IsNullOrEmpty(Name))
            {
                Name = materialObject.InternalID.ToString();
            }
            Geometry = new MeshGeometry(materialObject);
            Material = new MaterialData(materialObject.Material, mapsDirectory);
        }

        public string Name { get; set; }

        public MeshGeometry Geometry { get; set; }

        public MaterialData Material { get; set; }

        public List<SceneNode> Children { get; set; }
    }
    public class MeshGeometry
    {
        public MeshGeometry(MaterialObejct3D materialObject)
        {
            // Hands the object's index, coordinate, normal and texture-coordinate collections to
            // these properties so the serializer writes them out.
            Indexes = materialObject.Geometry.Indexes;
            Coords = materialObject.Geometry.Coords;
            Normals = materialObject.Geometry.Normals;
            TexCoords = materialObject.Geometry.TexCoords;
        }

        public Int32Collection Indexes { get; set; }

        public Point3DFCollection Coords { get; set; }

        public Vector3DFCollection Normals { get; set; }

        public Point2DFCollection TexCoords { get; set; }
    }
    public class MaterialData
    {
        public MaterialData(Material material, string mapsDirectory)
        {
            Name = material.Name;
            Reflectivity = material.Reflectivity;
            Transparency = material.Transparency;
            Glossiness = material.Glossiness;
            MetalicMode = material.MetalicMode;
            Emissive = material.Emissive;
            Ior = material.Ior;
            DiffuseColor = material.Diffuse;
            // Each map is exported only when the material has one; maps that are not set stay null
            // in the JSON.
            if (material.DiffuseMap != null)
            {
                string exportedDiffuse = SceneExporter.ExportTexture(mapsDirectory, material.DiffuseMap);
                DiffuseMap = GetRelativeTexturePath(mapsDirectory, exportedDiffuse);
            }
            if (material.NormalMap != null)
            {
                string exportedNormal = SceneExporter.ExportTexture(mapsDirectory, material.NormalMap);
                NormalMap = GetRelativeTexturePath(mapsDirectory, exportedNormal);
            }
            if (material.AmbientOcclusionMap != null)
            {
                string exportedAmbientOcclusion = SceneExporter.ExportTexture(mapsDirectory, material.AmbientOcclusionMap);
                AmbientOcclusionMap = GetRelativeTexturePath(mapsDirectory, exportedAmbientOcclusion);
            }
            if (material.ReflectionMap != null)
            {
                string exportedReflection = SceneExporter.ExportTexture(mapsDirectory, material.ReflectionMap);
                ReflectionMap = GetRelativeTexturePath(mapsDirectory, exportedReflection);
            }
            if (material.GlossinessMap != null)
            {
                string exportedGlossiness = SceneExporter.ExportTexture(mapsDirectory, material.GlossinessMap);
                GlossinessMap = GetRelativeTexturePath(mapsDirectory, exportedGlossiness);
            }
        }

        private static string GetRelativeTexturePath(string mapsDirectory, string fileName)
        {
            // For mapsDirectory "C:\out\scene_Maps" and file
            // "C:\out\scene_Maps\Textures\wood.png", this returns "scene_Maps\textures\wood.png",
            // a path relative to the JSON file's folder.
            return new DirectoryInfo(mapsDirectory).Name + "\\textures\\" + Path.GetFileName(fileName);
        }

        public string Name { get; set; }

        public float Reflectivity { get; set; }

        public float Transparency { get; set; }

        public float Glossiness { get; set; }

        public bool MetalicMode { get; private set; }

        public float Emissive { get; }

        public float Ior { get; private set; }

        public Color DiffuseColor { get; set; }

        public string DiffuseMap { get; set; }

        public string NormalMap { get; set; }

        public string AmbientOcclusionMap { get; set; }

        public string ReflectionMap { get; }

        public string GlossinessMap { get; private set; }
    }
}
