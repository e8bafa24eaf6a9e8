using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Color = System.Drawing.Color;
using Material = Priteza.Datamodel.Materials.Material;
using Point3DF = Priteza.Geom3D.Point3DF;
using Vector2 = System.Numerics.Vector2;
using Vector3 = System.Numerics.Vector3;

namespace GltfExporter.Importer
{
    /// <summary>
    /// This class is used by ViBuilder 3 to import .gltf meshes.
    /// </summary>
    public partial class GLTFImporter
    {
        /// <summary>
        /// Clears the caches that share materials and texture sources; they are only valid for one
        /// import.
        /// </summary>
        private void ClearHelperMaps()
        {
            MapProcessedMaterials.Clear();
            MapTextureBuilderTextureSource.Clear();
            MapTextureBuilderToMetalnessToGlossyReflection.Clear();
        }

        /// <summary>
        /// This property is used for setting the temp texture folder.
        /// </summary>
        private string TempTexturesFolder { get; set; }

        /// <summary>
        /// This method is used for importing .gltf meshes.
        /// </summary>
        public Object3DGroup ImportGLTF(string GLTFFilePath)
        {
            //initialize the published variables.
            ClearHelperMaps();

            //set a temp texture folder path
            Guid guid = Guid.NewGuid();
            // Each import gets its own folder named by a GUID without dashes, so texture files of
            // different imports never collide.
            TempTexturesFolder = Path.Combine(Get.PritezaSettings.TempPath, guid.ToString().Replace("-", ""));

            ///create 3d object group
            var object3DGroup = new Object3DGroup();

            // The finally block clears the caches whether loading succeeds or throws.
            try
            {
                ///imports the gltf file
                var readSettings = new SharpGLTF.Schema2.ReadSettings();
                // TryFix lets files with small schema faults load rather than fail validation.
                readSettings.Validation = SharpGLTF.Validation.ValidationMode.TryFix;

                var model = SharpGLTF.Schema2.ModelRoot.Load(GLTFFilePath, readSettings);

                foreach (var scene in model.LogicalScenes)
                {
                    foreach (var node in scene.VisualChildren)
                    {
                        // Only the roots of each scene are passed here; children are reached by
                        // recursion.
                        ProceedGLTFNode(node, ref object3DGroup);
                    }
                }


                return object3DGroup;
            }
            finally
            {
                //clear the helper maps
                ClearHelperMaps();
            }
        }

        /// <summary>
        /// Adds one material object per mesh primitive of the node, then does the same for all
        /// child nodes.
        /// </summary>
        private void ProceedGLTFNode(SharpGLTF.Schema2.Node node, ref Object3DGroup object3DGroup)
        {
            //since the GLB 2.0 standard specifies a right-handed coordinate system with 
            //+Y as the up direction and the Priteza system is left-handed with 
            //+Z as the up direction we need to mirror the model by the 
            //XZ plane
            System.Numerics.Matrix4x4 mirrorTransformMatrix = System.Numerics.Matrix4x4.Identity;

            // Modify the M22 element to mirror along the Y-axis
            mirrorTransformMatrix.M22 = -1;

            // The world matrix already includes all parent transforms, so each node is placed on
            // its own without combining with its parent.
            var gltfTransformMatrix = node.WorldMatrix;

            // The mirror is applied after the node transform, so it acts in world space.
            var mirroredGLTFTransformMatrix = gltfTransformMatrix * mirrorTransformMatrix;

            // Scales by 1000 to turn glTF metres into millimetres; only the upper three columns
            // are copied, so any projective part is dropped.
            var mirroredPritezaGLTFTransformMatrix = new Matrix4D(1000) * new Matrix4D(
                mirroredGLTFTransformMatrix.M11, mirroredGLTFTransformMatrix.M12, mirroredGLTFTransformMatrix.M13, mirroredGLTFTransformMatrix.M21,
                mirroredGLTFTransformMatrix.M22, mirroredGLTFTransformMatrix.M23, mirroredGLTFTransformMatrix.M31, mirroredGLTFTransformMatrix.M32,
                mirroredGLTFTransformMatrix.M33, mirroredGLTFTransformMatrix.M41, mirroredGLTFTransformMatrix.M42, mirroredGLTFTransformMatrix.M43
            );


            if (node.Mesh != null)
            {
                // A failing mesh is reported and skipped, and its children are still processed.
                try
                {
                    //convert to mesh builder
                    var meshBuilder = SharpGLTF.Schema2.Toolkit.ToMeshBuilder(node.Mesh);
                    foreach (var meshPrimitive in meshBuilder.Primitives)
                    {
                        //create the material object 3d
                        var materialObejct3D = new MaterialObejct3D();

                        //create the indexed face set
                        IndexedFaceSet indexedFaceSet = new IndexedFaceSet();
                        materialObejct3D.Geometry = indexedFaceSet;

                        //add the mesh indexes
                        indexedFaceSet.Indexes.AddRange(meshPrimitive.GetIndices().ToArray());

                        //here we go through all the points and convert them into the priteza coordinate system
                        foreach (var vertexBuilder in meshPrimitive.Vertices)
                        {
                            //take the coords and convert them into the priteza mm coordinate system
                            Vector3 pos = vertexBuilder.GetGeometry().GetPosition();
                            // Y is negated to match the mirror applied in the transform matrix.
                            var cp = new Point3DF(pos.X, -pos.Y, pos.Z);
                            indexedFaceSet.Coords.Add(cp);

                            //get the normal
                            Vector3 normal = default;
                            // Normals are only added when the vertex has them, so the normal list
                            // can be shorter than the coordinate list.
                            if (vertexBuilder.GetGeometry().TryGetNormal(out normal))
                            {
                                var n = new Vector3DF(normal.X, -normal.Y, normal.Z);
                                indexedFaceSet.Normals.Add(n);
                            }

                            //get the texture coords
                            if (vertexBuilder.GetMaterial().MaxTextCoords > 0)
                            {
                                // Only the first texture coordinate set is read.
                                Vector2 v = vertexBuilder.GetMaterial().GetTexCoord(0);
                                var t = new Point2DF(v.X, v.Y);
                                indexedFaceSet.TexCoords.Add(t);
                            }
                            else
                            {
                                // Vertices without texture coordinates get (0, 0) so the lists of
                                // coordinates and texture coordinates stay the same length.
                                var t = new Point2DF(0, 0);
                                indexedFaceSet.TexCoords.Add(t);
                            }
                        }

                        //get the material
                        var gltfMaterial = meshPrimitive.Material;

                        //create the priteza material
                        var pritezaMaterial = BuildPriteZaMaterial(gltfMaterial);

                        //set the material
                        materialObejct3D.Material = pritezaMaterial;

                        //set the transform matrix
                        materialObejct3D.Transform = mirroredPritezaGLTFTransformMatrix;

                        //add the material object
                        object3DGroup.Children.Add(materialObejct3D);
                    }
                }
                catch (Exception e)
                {
                    ErrorManager.Report("GLTFImporter::ProceedGLTFNode()", e);
                }
            }

            //here we process the children
            foreach (var childNode in node.VisualChildren)
            {
                //recursively invoke the process for the children
                ProceedGLTFNode(childNode, ref object3DGroup);
            }
        }

        /// <summary>
        /// Returns a cached texture source for a texture equal by content; otherwise saves the
        /// image to the temp folder and caches the new source. Returns null if saving fails.
        /// </summary>
        private ITextureSource BuildTextureSource(SharpGLTF.Materials.TextureBuilder textureBuilder)
        {
            ITextureSource textureSource = null;
            //first check if we have the combination of ITextureSource and SharpGLTF.Materials.TextureBuilder

            foreach (var keyValuePair in MapTextureBuilderTextureSource)
            {
                var itextureBuilder = keyValuePair.Key;

                // Compared by content rather than by reference, so equal images from different
                // materials share one file.
                if (SharpGLTF.Materials.TextureBuilder.AreEqualByContent(itextureBuilder, textureBuilder))
                {
                    textureSource = keyValuePair.Value;
                    break;
                }
            }

            //if the texture source is already created
            if (textureSource != null)
                return textureSource;

            //setting the texture name
            var name = textureBuilder.PrimaryImage.Name;
            // Falls back first to the alternate file name, then to a random GUID.
            if (string.IsNullOrEmpty(name))
                name = textureBuilder.PrimaryImage.AlternateWriteFileName;
            if (string.IsNullOrEmpty(name))
                name = Guid.NewGuid().ToString().Replace("-", "");

            //replace the characters that are not allowed in file names
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
                name = name.Replace(invalidChar, '_');

            //check if the directory exists where we want to export the file
            if (!Directory.Exists(TempTexturesFolder))
                Directory.CreateDirectory(TempTexturesFolder);

            //setting the file path
            var filePath = TempTexturesFolder + "\\" + name + "." + textureBuilder.PrimaryImage.Content.FileExtension;
            if (File.Exists(filePath))
                filePath = TempTexturesFolder + "\\" + name + "_" + Guid.NewGuid().ToString("N") + "." + textureBuilder.PrimaryImage.Content.FileExtension;

            //here we export the file
            try
            {
                // A texture whose name is already used by an earlier file gets a unique suffix,
                // so no earlier file is replaced.
                textureBuilder.PrimaryImage.Content.SaveToFile(filePath);

                //create the texture source from user image
                textureSource = new UserImageTextureSource(filePath);

                //add the texture sorce to the helper map
                MapTextureBuilderTextureSource.Add(textureBuilder, textureSource);

                return textureSource;
            }
            catch (Exception e)
            {
                ErrorManager.Report("GLTFImporter::BuildTextureSource", e);
            }

            return null;
        }

        /// <summary>
        /// Builds a glossy map from the green channel and a reflection map from the blue channel of
        /// the metalness map.
        /// </summary>
        private void ConvertMetalnessToGlossyReflection(
            System.Drawing.Bitmap metalness,
            float? roughnessFactor,
            float? metalnetsFactor,
            out System.Drawing.Bitmap glossyMap,
            out System.Drawing.Bitmap reflectionMap
        )
        {
            //create the arrays holding the glossy and reflection bitmaps
            Color[,] glossyArray = new Color[metalness.Width, metalness.Height];
            Color[,] reflectionArray = new Color[metalness.Width, metalness.Height];

            //create the bitmaps
            glossyMap = new Bitmap(metalness.Width, metalness.Height);
            reflectionMap = new Bitmap(metalness.Width, metalness.Height);

            //here we traverse the metalness
            ImageUtil.TraverseBitmap(metalness, (x, y, color) =>
           {
               ///get the glossiness based on the color.green
               ///since glossiness == 1 - roughness we don`t need the roughness factor.
               ///but if it is defined we calculate the gloss with it.
               float gloss = ((float)color.G / 255.0f);

               //check if we have the roughness factor, if yes then multiply the glossiness by it
               if (roughnessFactor != null)
               {
                   // A roughness factor of 0.5 makes a green of 255 give a gloss of 0.5 before it
                   // is inverted.
                   gloss *= (float)roughnessFactor;
               }

               //invert them
               gloss = 1.0f - gloss;

               // Keeps gloss at zero or above when the factor is over 1, before it is cast to a
               // byte.
               if (gloss < 0)
                   gloss = 0;

               //convert the 0-1 range gloss to 0-255 range
               var glossI = (byte)(gloss * 255);
               //convret the float to int color and update the gloss map array
               glossyArray[x, y] = Color.FromArgb(glossI, glossI, glossI);

               //get the color.blue value for the reflection
               var reflB = color.B;
               //convert the B value from int to float range from 0 to 1
               //since we don`t know what the metalness illumination factor is, so we omit it
               //convert the reflection color to the integer
               var reflColor = (byte)(reflB);

               //create the reflection map array color
               reflectionArray[x, y] = Color.FromArgb(reflColor, reflColor, reflColor);

           });

            //here we create the bitmaps from the maps

            //process the glossy map
            ImageUtil.ProcessBitmap(glossyMap, (x, y, color) =>
            {
                return glossyArray[x, y];
            });

            //process the reflection map
            ImageUtil.ProcessBitmap(reflectionMap, (x, y, color) =>
            {
                return reflectionArray[x, y];
            });

        }
        /// <summary>
        /// This method is used for creating the converted albedo map and the specular map from the metalness map
        /// </summary>
        /// <param name="albedo">Original albedo map</param>
        /// <param name="metalness">Metalness map</param>
        /// <param name="convertedAlbedo">Output albedo map</param>
        /// <param name="convertedSpecular">Output specular map</param>
        private void ConvertMetalnessToSpecular(
            System.Drawing.Bitmap albedo,
            System.Drawing.Bitmap metalness,
            out System.Drawing.Bitmap convertedAlbedo,
            out System.Drawing.Bitmap convertedSpecular
        )
        {
            //create the arrays holding the albedo and specular bitmaps
            Color[,] convertedAlbedoArray = new Color[albedo.Width, albedo.Height];
            Color[,] convertedSpecularArray = new Color[albedo.Width, albedo.Height];

            //here we traverse the albedo
            ImageUtil.TraverseBitmap(albedo, (x, y, color) =>
            {
                // Reads the red channel of the pixel at the same position, so the metalness map
                // must be at least as large as the albedo map.
                float metalnessColor = metalness.GetPixel(x, y).R / 255.0f;

                //get the diffuse albedo
                int albedoR = (int)(color.R / 255f * (1f - metalnessColor) * 255f);
                int albedoG = (int)(color.G / 255f * (1f - metalnessColor) * 255f);
                int albedoB = (int)(color.B / 255f * (1f - metalnessColor) * 255f);

                //update the converted albedo
                convertedAlbedoArray[x, y] = Color.FromArgb(
                    albedoR,
                    albedoG,
                    albedoB);

                //calculate the specular
                metalnessColor = metalness.GetPixel(x, y).R / 255.0f;

                // Grey 56 is the specular colour used where the metalness is 0.01 or
                // less.
                var specR = 56;
                var specG = 56;
                var specB = 56;

                if (metalnessColor > 0.01)
                {
                    // The specular is scaled by the metalness, e.g. red 200 with
                    // metalness 0.25 gives 50.
                    specR = (int)(color.R / 255f * metalnessColor * 255f);
                    specG = (int)(color.G / 255f * metalnessColor * 255f);
                    specB = (int)(color.B / 255f * metalnessColor * 255f);
                }

                convertedSpecularArray[x, y] = Color.FromArgb(
                    specR,
                    specG,
                    specB);
            });

            //create the albedo bitmap
            convertedAlbedo = new Bitmap(albedo.Width, albedo.Height);

            //process the albedo map
            ImageUtil.ProcessBitmap(convertedAlbedo, (x, y, color) =>
            {
                return convertedAlbedoArray[x, y];
            });


            convertedSpecular = new Bitmap(albedo.Width, albedo.Height);

            //process the specularp map
            ImageUtil.ProcessBitmap(convertedSpecular, (x, y, color) =>
            {
                return convertedSpecularArray[x, y];
            });

        }

        /// <summary>
        /// The caches live for one import only and are cleared before and after it.
        /// </summary>
        private Dictionary<object, Material> MapProcessedMaterials = new();

        private Dictionary<SharpGLTF.Materials.TextureBuilder, ITextureSource> MapTextureBuilderTextureSource = new();
        private Dictionary<SharpGLTF.Materials.TextureBuilder, Tuple<ITextureSource, ITextureSource>> MapTextureBuilderToMetalnessToGlossyReflection = new();
    }
}
