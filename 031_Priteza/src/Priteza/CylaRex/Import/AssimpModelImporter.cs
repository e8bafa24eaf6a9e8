/*
 * Reads model files through Assimp and turns the scene into an Object3DGroup tree of
 * MaterialObejct3D meshes. Materials are built once per scene in Assimp's material order, so each
 * mesh picks its material by index. Texture files are located on disk near the scene, and embedded
 * textures are written to a fresh temporary folder. The unit scale comes from the scene's
 * UnitScaleFactor metadata or else from the file extension. ImportGeometry returns the unrotated,
 * unscaled tree and reports the scale through its out parameter, while ImportMural applies
 * rotation and scale itself and wraps the result in a GeometryMural.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Assimp;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using PritezaMaterial = Priteza.Datamodel.Materials.Material;

namespace Priteza.CylaRex.Import
{
    public static class AssimpModelImporter
    {
        /// <summary>
        /// PreTransformVertices bakes node transforms into the vertices, so ConvertNode copies
        /// coordinates without applying any node matrix. Triangulate makes polygon faces into
        /// triangles for ConvertMesh.
        /// </summary>
        private static readonly PostProcessSteps TdiFilePostProcessSteps = PostProcessSteps.JoinIdenticalVertices | PostProcessSteps.Triangulate | PostProcessSteps.GenerateNormals | PostProcessSteps.PreTransformVertices;

        /// <summary>
        /// Imports with triangulation only, so the result is the total number of faces after
        /// triangulation across all meshes; it is 0 for a null or mesh-less scene.
        /// </summary>
        public static int GetFaceCount(string filePath)
        {
            using (AssimpContext context = new AssimpContext())
            {
                Scene scene = context.ImportFile(filePath, PostProcessSteps.Triangulate);
                if (scene == null || !scene.HasMeshes)
                {
                    return 0;
                }
                int faceCount = 0;
                foreach (Mesh mesh in scene.Meshes)
                {
                    faceCount += mesh.FaceCount;
                }
                return faceCount;
            }
        }

        public static Object3D ImportGeometry(string filePath, out double unitScaleToMm)
        {
            using (AssimpContext context = new AssimpContext())
            {
                Scene scene = context.ImportFile(filePath, TdiFilePostProcessSteps);
                if (scene == null || !scene.HasMeshes)
                {
                    // The out value must be assigned even on failure, and 1.0 leaves a caller's
                    // scaling step with nothing to do.
                    unitScaleToMm = 1.0;
                    return null;
                }
                unitScaleToMm = GetUnitScaleToMm(scene, filePath);
                // Each import gets its own new temporary folder, so embedded textures saved under
                // repeated names such as texture_0 never overwrite another import's files.
                string textureDir = CreateTempTextureDirectory();
                List<PritezaMaterial> pritezaMaterials = BuildMaterials(scene, filePath, textureDir);
                Object3DGroup root = new Object3DGroup();
                ConvertNode(scene.RootNode, scene, pritezaMaterials, root);
                return root;
            }
        }

        public static Object3D ImportGeometry(string filePath)
        {
            return ImportGeometry(filePath, out _);
        }

        public static GeometryMural ImportMural(string filePath)
        {
            using (AssimpContext context = new AssimpContext())
            {
                Scene scene = context.ImportFile(filePath, TdiFilePostProcessSteps);
                if (scene == null || !scene.HasMeshes)
                {
                    return null;
                }
                double unitScaleToMm = GetUnitScaleToMm(scene, filePath);
                string textureDir = CreateTempTextureDirectory();
                List<PritezaMaterial> pritezaMaterials = BuildMaterials(scene, filePath, textureDir);
                Object3DGroup root = new Object3DGroup();
                ConvertNode(scene.RootNode, scene, pritezaMaterials, root);
                Matrix4D transform = new Matrix4D();
                transform.RotateX(-Math.PI / 2.0);
                transform.RotateY(-Math.PI);
                root.Transform = transform;
                root.CompileTransform();
                ScaleObject(root, unitScaleToMm);
                return new GeometryMural(root);
            }
        }

        /// <summary>
        /// A positive metadata factor is multiplied by 1000, for example 0.01 gives 10.0. A missing
        /// key, a non-positive value or an unhandled data type falls back to the extension: 25.4
        /// for .skp and 1000.0 for everything else.
        /// </summary>
        private static double GetUnitScaleToMm(Scene scene, string filePath)
        {
            if (scene.Metadata != null && scene.Metadata.ContainsKey("UnitScaleFactor"))
            {
                Metadata.Entry entry = scene.Metadata["UnitScaleFactor"];
                double unitScaleFactor = 0.0;
                switch (entry.DataType)
                {
                    case MetaDataType.Float:
                        {
                            unitScaleFactor = (float)entry.Data;
                            break;
                        }
                    case MetaDataType.Double:
                        {
                            unitScaleFactor = (double)entry.Data;
                            break;
                        }
                    case MetaDataType.Int32:
                        {
                            unitScaleFactor = (int)entry.Data;
                            break;
                        }
                }
                if (unitScaleFactor > 0.0)
                {
                    return unitScaleFactor * 1000.0;
                }
            }
            switch (System.IO.Path.GetExtension(filePath)?.ToLowerInvariant() ?? string.Empty)
            {
                case ".skp":
                    return 25.4;
                case ".dae":
                    return 1000.0;
                default:
                    return 1000.0;
            }
        }

        /// <summary>
        /// A node's own meshes go straight into the parent that was passed in. Each child node gets
        /// a new group, which is attached only when it ended up with at least one child, so
        /// branches without meshes leave no empty groups behind.
        /// </summary>
        private static void ConvertNode(Node node, Scene scene, List<PritezaMaterial> pritezaMaterials, Object3DGroup parent)
        {
            if (node.HasMeshes)
            {
                foreach (int meshIndex in node.MeshIndices)
                {
                    MaterialObejct3D meshObject = ConvertMesh(scene.Meshes[meshIndex], pritezaMaterials);
                    if (meshObject != null)
                    {
                        parent.Children.Add(meshObject);
                    }
                }
            }
            if (!node.HasChildren)
            {
                return;
            }
            foreach (Node child in node.Children)
            {
                Object3DGroup childGroup = new Object3DGroup();
                ConvertNode(child, scene, pritezaMaterials, childGroup);
                if (childGroup.Children.Count > 0)
                {
                    parent.Children.Add(childGroup);
                }
            }
        }

        /// <summary>
        /// Vertices, normals and texture coordinates are copied in the same order, so a single face
        /// index addresses all three lists. Normals are normalized, and the V coordinate is
        /// negated.
        /// </summary>
        private static MaterialObejct3D ConvertMesh(Mesh mesh, List<PritezaMaterial> pritezaMaterials)
        {
            if (mesh.VertexCount == 0 || mesh.FaceCount == 0)
            {
                return null;
            }
            IndexedFaceSet faceSet = new IndexedFaceSet();
            for (int i = 0; i < mesh.VertexCount; i++)
            {
                Assimp.Vector3D vertex = mesh.Vertices[i];
                faceSet.Coords.Add(new Point3DF(vertex.X, vertex.Y, vertex.Z));
            }
            if (mesh.HasNormals)
            {
                for (int j = 0; j < mesh.Normals.Count; j++)
                {
                    Assimp.Vector3D normal = mesh.Normals[j];
                    Vector3DF unitNormal = new Vector3DF(normal.X, normal.Y, normal.Z);
                    unitNormal.Normalize();
                    faceSet.Normals.Add(unitNormal);
                }
            }
            if (mesh.HasTextureCoords(0))
            {
                List<Assimp.Vector3D> texCoords = mesh.TextureCoordinateChannels[0];
                for (int k = 0; k < texCoords.Count; k++)
                {
                    faceSet.TexCoords.Add(new Point2DF(texCoords[k].X, -texCoords[k].Y));
                }
            }
            foreach (Face face in mesh.Faces)
            {
                // Faces with any other index count, such as points and lines that survive
                // triangulation, are dropped. A mesh left without triangles gives null.
                if (face.IndexCount == 3)
                {
                    faceSet.Indexes.Add(face.Indices[0]);
                    faceSet.Indexes.Add(face.Indices[1]);
                    faceSet.Indexes.Add(face.Indices[2]);
                }
            }
            if (faceSet.Indexes.Count == 0)
            {
                return null;
            }
            faceSet.FixTrianglesOrientation();
            // An out-of-range material index gets a new white material for that mesh alone.
            PritezaMaterial pritezaMaterial = ((mesh.MaterialIndex < 0 || mesh.MaterialIndex >= pritezaMaterials.Count) ? new PritezaMaterial(System.Drawing.Color.White) : pritezaMaterials[mesh.MaterialIndex]);
            return new MaterialObejct3D(pritezaMaterial, faceSet);
        }

        /// <summary>
        /// Exactly one entry is added per Assimp material, with or without a texture, so list
        /// positions match mesh.MaterialIndex.
        /// </summary>
        private static List<PritezaMaterial> BuildMaterials(Scene scene, string filePath, string textureDir)
        {
            List<PritezaMaterial> materials = new List<PritezaMaterial>();
            if (!scene.HasMaterials)
            {
                return materials;
            }
            string directoryName = Path.GetDirectoryName(filePath) ?? string.Empty;
            foreach (Assimp.Material material in scene.Materials)
            {
                PritezaMaterial pritezaMaterial = new PritezaMaterial();
                if (material.HasColorDiffuse)
                {
                    Color4D colorDiffuse = material.ColorDiffuse;
                    // Float channels in 0..1 are scaled to 0..255 and truncated, for example 0.5
                    // becomes 127, and values outside the range are clamped.
                    pritezaMaterial.Diffuse = System.Drawing.Color.FromArgb(ClampToByte(colorDiffuse.A * 255f), ClampToByte(colorDiffuse.R * 255f), ClampToByte(colorDiffuse.G * 255f), ClampToByte(colorDiffuse.B * 255f));
                }
                else
                {
                    pritezaMaterial.Diffuse = System.Drawing.Color.White;
                }
                if (material.HasOpacity)
                {
                    // Opacity is inverted into transparency, for example opacity 0.25 gives
                    // transparency 0.75.
                    pritezaMaterial.Transparency = 1f - material.Opacity;
                }
                if (material.HasTextureDiffuse)
                {
                    TextureSlot textureDiffuse = material.TextureDiffuse;
                    string texturePath = ResolveTexturePath(scene, material, textureDiffuse, directoryName, textureDir);
                    if (texturePath != null)
                    {
                        pritezaMaterial.DiffuseMap = new UserImageTextureSource(texturePath);
                    }
                }
                materials.Add(pritezaMaterial);
            }
            return materials;
        }

        /// <summary>
        /// A path of the form *N with N inside the scene's texture range refers to embedded texture
        /// N, which is saved to disk. Any other path is tried as given (relative to the working
        /// directory), then combined with the scene folder, then by file name alone in the scene
        /// folder. For textures/wood.png beside a scene in C:\models, it ends with
        /// C:\models\wood.png. Null means no diffuse map is set.
        /// </summary>
        private static string ResolveTexturePath(Scene scene, Assimp.Material material, TextureSlot slot, string sceneDir, string textureDir)
        {
            string filePath = slot.FilePath;
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }
            if (filePath.StartsWith("*") && scene.HasTextures && int.TryParse(filePath.Substring(1), out var textureIndex) && textureIndex >= 0 && textureIndex < scene.TextureCount)
            {
                return SaveEmbeddedTexture(scene.Textures[textureIndex], textureIndex, textureDir);
            }
            if (System.IO.File.Exists(filePath))
            {
                return filePath;
            }
            string pathInSceneDir = Path.Combine(sceneDir, filePath);
            if (System.IO.File.Exists(pathInSceneDir))
            {
                return pathInSceneDir;
            }
            string fileName = Path.GetFileName(filePath);
            string fileInSceneDir = Path.Combine(sceneDir, fileName);
            if (System.IO.File.Exists(fileInSceneDir))
            {
                return fileInSceneDir;
            }
            return null;
        }

        private static string SaveEmbeddedTexture(EmbeddedTexture texture, int index, string textureDir)
        {
            try
            {
                string path;
                if (texture.IsCompressed)
                {
                    // Compressed data is written byte for byte, using the format hint as the
                    // extension and png when the hint is empty.
                    string extension = (string.IsNullOrEmpty(texture.CompressedFormatHint) ? "png" : texture.CompressedFormatHint);
                    path = Path.Combine(textureDir, $"texture_{index}.{extension}");
                    System.IO.File.WriteAllBytes(path, texture.CompressedData);
                    return path;
                }
                if (texture.HasNonCompressedData)
                {
                    path = Path.Combine(textureDir, $"texture_{index}.png");
                    int width = texture.Width;
                    int height = texture.Height;
                    using (Bitmap bitmap = new Bitmap(width, height))
                    {
                        Texel[] nonCompressedData = texture.NonCompressedData;
                        for (int i = 0; i < height; i++)
                        {
                            for (int j = 0; j < width; j++)
                            {
                                // Texels are stored row by row, so with width 4 the pixel in row
                                // 2, column 1 reads texel 9.
                                Texel texel = nonCompressedData[i * width + j];
                                bitmap.SetPixel(j, i, System.Drawing.Color.FromArgb(texel.A, texel.R, texel.G, texel.B));
                            }
                        }
                        bitmap.Save(path, ImageFormat.Png);
                    }
                    return path;
                }
            }
            catch
            {
            }
            // Any exception during saving, and a texture with neither kind of data, gives null.
            return null;
        }

        private static string CreateTempTextureDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Skips scaling when the factor is within 1e-6 of 1, so the default metric factor of 1000
        /// does scale while 1.0000005 does not.
        /// </summary>
        private static void ScaleObject(Object3D object3D, double scaleFactor)
        {
            if (!(Math.Abs(scaleFactor - 1.0) < 1E-06))
            {
                object3D.Scale(scaleFactor, scaleFactor, scaleFactor);
            }
        }

        /// <summary>
        /// Truncates toward zero after clamping, so 306.0 becomes 255 and 127.9 becomes 127.
        /// </summary>
        private static int ClampToByte(float value)
        {
            if (value < 0f)
            {
                return 0;
            }
            if (value > 255f)
            {
                return 255;
            }
            return (int)value;
        }
    }
}
