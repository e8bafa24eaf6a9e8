/*
 * Converts glTF materials read through SharpGLTF into Priteza materials and caches the results, so
 * each glTF material is converted only once per import. Each distinct metallic-roughness texture
 * is likewise converted only once. BuildPriteZaMaterial reads the channels one by one and sets the
 * matching material properties. It hands plain textures to BuildTextureSource and the
 * metallic-roughness texture to BuildGlossyReflectionMaps, which writes two derived PNG maps into
 * TempTexturesFolder. ToByte turns 0..1 colour floats into 0..255 values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Materials.Textures;
using SharpGLTF.Materials;
using Material = Priteza.Datamodel.Materials.Material;

namespace GltfExporter.Importer
{
    /// <summary>
    /// Turns the glTF metallic-roughness materials into Priteza materials, the reverse of the
    /// exporter's mapping: base colour to diffuse colour and map, alpha to transparency, metallic
    /// to reflectivity, roughness to glossiness, and the normal, occlusion and emissive channels.
    /// </summary>
    public partial class GLTFImporter
    {
        /// <summary>
        /// One Priteza material per glTF material of the import; a primitive without material gets
        /// the default white one.
        /// </summary>
        private Material BuildPriteZaMaterial(MaterialBuilder gltfMaterial)
        {
            // A dictionary key cannot be null, so primitives without a material use the
            // MaterialBuilder type object as their key and all share one white material.
            object key = (object)gltfMaterial ?? typeof(MaterialBuilder);
            Material material;
            if (MapProcessedMaterials.TryGetValue(key, out material))
                return material;

            material = new Material(Color.White);
            // The material is cached before its properties are filled in; later calls get this
            // same object with the filled values.
            MapProcessedMaterials.Add(key, material);
            if (gltfMaterial == null)
                return material;

            material.Name = gltfMaterial.Name;
            material.DoubleSided = gltfMaterial.DoubleSided;

            var baseColor = gltfMaterial.GetChannel(KnownChannel.BaseColor);
            if (baseColor != null)
            {
                var color = baseColor.Parameter;
                // A base colour of (1, 0.5, 0, 1) gives diffuse (255, 128, 0); the alpha in W is
                // used only for blended materials.
                material.Diffuse = Color.FromArgb(ToByte(color.X), ToByte(color.Y), ToByte(color.Z));
                if (gltfMaterial.AlphaMode == AlphaMode.BLEND)
                {
                    // W = 0.25 gives transparency 0.75; opaque and masked materials keep the
                    // constructor's transparency and IOR.
                    material.Transparency = 1.0f - color.W;
                    material.Ior = gltfMaterial.IndexOfRefraction;
                }
                if (baseColor.Texture != null)
                    material.DiffuseMap = BuildTextureSource(baseColor.Texture);
            }

            var metallicRoughness = gltfMaterial.GetChannel(KnownChannel.MetallicRoughness);
            if (metallicRoughness != null)
            {
                float metallic = metallicRoughness.Parameter.X;
                float roughness = metallicRoughness.Parameter.Y;
                material.Reflectivity = metallic;
                // Roughness 0.3 becomes glossiness 0.7.
                material.Glossiness = 1.0f - roughness;
                if (metallicRoughness.Texture != null)
                {
                    var maps = BuildGlossyReflectionMaps(metallicRoughness.Texture, roughness, metallic);
                    if (maps != null)
                    {
                        material.GlossinessMap = maps.Item1;
                        material.ReflectionMap = maps.Item2;
                    }
                }
            }

            var normal = gltfMaterial.GetChannel(KnownChannel.Normal);
            if (normal?.Texture != null)
                material.NormalMap = BuildTextureSource(normal.Texture);

            var occlusion = gltfMaterial.GetChannel(KnownChannel.Occlusion);
            if (occlusion?.Texture != null)
                material.AmbientOcclusionMap = BuildTextureSource(occlusion.Texture);

            var emissive = gltfMaterial.GetChannel(KnownChannel.Emissive);
            if (emissive != null)
                material.Emissive = Math.Max(emissive.Parameter.X, Math.Max(emissive.Parameter.Y, emissive.Parameter.Z)) * emissive.Parameter.W;

            return material;
        }

        /// <summary>
        /// Splits a metallic-roughness texture into a glossiness and a reflection map, written as
        /// PNG files in the temp texture folder; equal textures share the maps.
        /// </summary>
        private Tuple<ITextureSource, ITextureSource> BuildGlossyReflectionMaps(TextureBuilder textureBuilder, float roughnessFactor, float metallicFactor)
        {
            // A linear scan compares by content, so equal textures are matched even when they
            // arrive as different TextureBuilder instances.
            foreach (var keyValuePair in MapTextureBuilderToMetalnessToGlossyReflection)
            {
                if (TextureBuilder.AreEqualByContent(keyValuePair.Key, textureBuilder))
                    return keyValuePair.Value;
            }

            var metalnessSource = BuildTextureSource(textureBuilder);
            // Nothing is cached on this path, so a later call with the same texture tries again.
            if (metalnessSource == null)
                return null;

            Bitmap glossyMap;
            Bitmap reflectionMap;
            // The conversion runs inside both usings because a GDI+ bitmap made from a stream
            // needs that stream open while it is read.
            using (var stream = metalnessSource.GetStream())
            using (var metalness = new Bitmap(stream))
            {
                ConvertMetalnessToGlossyReflection(metalness, roughnessFactor, metallicFactor, out glossyMap, out reflectionMap);
            }

            // A fresh GUID gives each pair of maps unique file names in the shared temp folder.
            string name = Guid.NewGuid().ToString("N");
            string glossyPath = Path.Combine(TempTexturesFolder, name + "_glossiness.png");
            string reflectionPath = Path.Combine(TempTexturesFolder, name + "_reflection.png");
            using (glossyMap)
                glossyMap.Save(glossyPath, ImageFormat.Png);
            using (reflectionMap)
                reflectionMap.Save(reflectionPath, ImageFormat.Png);

            var maps = Tuple.Create<ITextureSource, ITextureSource>(new UserImageTextureSource(glossyPath), new UserImageTextureSource(reflectionPath));
            MapTextureBuilderToMetalnessToGlossyReflection.Add(textureBuilder, maps);
            return maps;
        }

        private static int ToByte(float channel)
        {
            // The value is clamped to 0..1 and then scaled, and Math.Round rounds halves to even.
            // So 0.5 gives 127.5 and then 128, 1.2 gives 255 and -0.1 gives 0.
            return (int)Math.Round(Math.Min(1.0f, Math.Max(0.0f, channel)) * 255.0f);
        }
    }
}
