// Stand-in for SharpGLTF.Toolkit (SharpGLTF.Schema2.Toolkit): the extensions GltfExporter (038)
// calls to turn builders into a SharpGLTF.Core model and back: meshes (vertex and index
// accessors), materials (metallic-roughness channels with textures), node meshes and node
// animations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using SharpGLTF.Geometry;
using SharpGLTF.Geometry.VertexTypes;
using SharpGLTF.Materials;
using SharpGLTF.Memory;

namespace SharpGLTF.Schema2
{
    /// <summary>
    /// CreateMeshes turns each mesh builder into a glTF mesh through WritePrimitive. WritePrimitive
    /// packs positions, normals and texture coordinates into float accessors and the indices into
    /// 32-bit unsigned accessors, always drawn as triangles. Normals are written only when every
    /// vertex has one, and texture sets only up to the fewest any vertex has: vertices with 2, 1
    /// and 3 sets give TEXCOORD_0 alone. Materials made from builders are kept per ModelRoot in a
    /// weak table, so later CreateMeshes calls on the same model reuse them, and the lock
    /// serialises calls on one model. ToMeshBuilder goes the other way, reading triangle, strip and
    /// fan primitives into read-only builders rebuilt from the accessors.
    /// </summary>
    public static class Toolkit
    {
        /// <summary>The materials already made in a model, so meshes made apart share them.</summary>
        private static readonly ConditionalWeakTable<ModelRoot, Dictionary<MaterialBuilder, Material>> s_materials = new ConditionalWeakTable<ModelRoot, Dictionary<MaterialBuilder, Material>>();

        public static Node WithMesh(this Node node, Mesh mesh)
        {
            node.Mesh = mesh;
            return node;
        }

        /// <summary>
        /// Makes one mesh per builder, with one primitive per material that has triangles; a builder
        /// without any triangle gives null and no mesh (a mesh without primitives is invalid glTF).
        /// </summary>
        public static IReadOnlyList<Mesh> CreateMeshes(this ModelRoot root, params IMeshBuilder<MaterialBuilder>[] meshBuilders)
        {
            var materials = s_materials.GetOrCreateValue(root);
            var meshes = new List<Mesh>();
            lock (materials)
            {
                foreach (var meshBuilder in meshBuilders)
                {
                    if (meshBuilder.Primitives.All(primitive => primitive.GetIndices().Count == 0))
                    {
                        meshes.Add(null);
                        continue;
                    }
                    var mesh = root.CreateMesh(meshBuilder.Name);
                    foreach (var primitive in meshBuilder.Primitives)
                    {
                        if (primitive.GetIndices().Count > 0)
                        {
                            WritePrimitive(root, mesh.CreatePrimitive(), primitive, materials);
                        }
                    }
                    meshes.Add(mesh);
                }
            }
            return meshes;
        }

        public static Node WithTranslationAnimation(this Node node, string animationName, IReadOnlyDictionary<float, Vector3> keyframes)
        {
            UseAnimation(node.LogicalParent, animationName).CreateTranslationChannel(node, keyframes, true);
            return node;
        }

        public static Node WithRotationAnimation(this Node node, string animationName, IReadOnlyDictionary<float, Quaternion> keyframes)
        {
            UseAnimation(node.LogicalParent, animationName).CreateRotationChannel(node, keyframes, true);
            return node;
        }

        public static Node WithScaleAnimation(this Node node, string animationName, IReadOnlyDictionary<float, Vector3> keyframes)
        {
            UseAnimation(node.LogicalParent, animationName).CreateScaleChannel(node, keyframes, true);
            return node;
        }

        /// <summary>Reads the mesh's triangle primitives back into a builder.</summary>
        public static IMeshBuilder<MaterialBuilder> ToMeshBuilder(this Mesh mesh)
        {
            var result = new ReadMesh(mesh.Name);
            var materials = new Dictionary<Material, MaterialBuilder>();
            foreach (var primitive in mesh.Primitives)
            {
                if (primitive.DrawPrimitiveType != PrimitiveType.TRIANGLES && primitive.DrawPrimitiveType != PrimitiveType.TRIANGLE_STRIP && primitive.DrawPrimitiveType != PrimitiveType.TRIANGLE_FAN)
                {
                    continue;
                }
                MaterialBuilder material = null;
                if (primitive.Material != null && !materials.TryGetValue(primitive.Material, out material))
                {
                    material = ToMaterialBuilder(primitive.Material);
                    materials.Add(primitive.Material, material);
                }
                result.Add(ToPrimitiveReader(primitive, material));
            }
            return result;
        }

        private static Animation UseAnimation(ModelRoot root, string name)
        {
            return root.LogicalAnimations.FirstOrDefault(a => a.Name == name) ?? root.CreateAnimation(name);
        }

        private static void WritePrimitive(ModelRoot root, MeshPrimitive target, IPrimitiveReader<MaterialBuilder> source, Dictionary<MaterialBuilder, Material> materials)
        {
            var vertices = source.Vertices;
            int count = vertices.Count;

            var positions = new Vector3[count];
            var normals = new Vector3[count];
            bool hasNormals = count > 0;
            int texCoordSets = count > 0 ? int.MaxValue : 0;
            for (int i = 0; i < count; i++)
            {
                var geometry = vertices[i].GetGeometry();
                positions[i] = geometry.GetPosition();
                Vector3 normal;
                hasNormals &= geometry.TryGetNormal(out normal);
                normals[i] = normal;
                texCoordSets = Math.Min(texCoordSets, vertices[i].GetMaterial().MaxTextCoords);
            }

            target.SetVertexAccessor("POSITION", CreateVertexAccessor(root, "POSITION", positions));
            if (hasNormals)
            {
                target.SetVertexAccessor("NORMAL", CreateVertexAccessor(root, "NORMAL", normals));
            }
            for (int set = 0; set < texCoordSets; set++)
            {
                var texCoords = new Vector2[count];
                for (int i = 0; i < count; i++)
                {
                    texCoords[i] = vertices[i].GetMaterial().GetTexCoord(set);
                }
                string name = "TEXCOORD_" + set;
                target.SetVertexAccessor(name, CreateVertexAccessor(root, name, texCoords));
            }

            var indices = source.GetIndices();
            var indexBytes = new byte[indices.Count * 4];
            for (int i = 0; i < indices.Count; i++)
            {
                BitConverter.GetBytes((uint)indices[i]).CopyTo(indexBytes, i * 4);
            }
            var indexAccessor = root.CreateAccessor("INDICES");
            indexAccessor.SetIndexData(new MemoryAccessor(indexBytes, new MemoryAccessInfo("INDEX", 0, indices.Count, 0, new AttributeFormat(IndexEncodingType.UNSIGNED_INT))));
            target.SetIndexAccessor(indexAccessor);
            target.DrawPrimitiveType = PrimitiveType.TRIANGLES;

            if (source.Material != null)
            {
                Material material;
                if (!materials.TryGetValue(source.Material, out material))
                {
                    material = CreateMaterial(root, source.Material);
                    materials.Add(source.Material, material);
                }
                target.Material = material;
            }
        }

        private static Accessor CreateVertexAccessor(ModelRoot root, string attribute, Vector3[] values)
        {
            var bytes = new byte[values.Length * 12];
            for (int i = 0; i < values.Length; i++)
            {
                BitConverter.GetBytes(values[i].X).CopyTo(bytes, i * 12);
                BitConverter.GetBytes(values[i].Y).CopyTo(bytes, i * 12 + 4);
                BitConverter.GetBytes(values[i].Z).CopyTo(bytes, i * 12 + 8);
            }
            return CreateVertexAccessor(root, attribute, bytes, values.Length, AttributeFormat.Float3);
        }

        private static Accessor CreateVertexAccessor(ModelRoot root, string attribute, Vector2[] values)
        {
            var bytes = new byte[values.Length * 8];
            for (int i = 0; i < values.Length; i++)
            {
                BitConverter.GetBytes(values[i].X).CopyTo(bytes, i * 8);
                BitConverter.GetBytes(values[i].Y).CopyTo(bytes, i * 8 + 4);
            }
            return CreateVertexAccessor(root, attribute, bytes, values.Length, AttributeFormat.Float2);
        }

        private static Accessor CreateVertexAccessor(ModelRoot root, string attribute, byte[] bytes, int count, AttributeFormat format)
        {
            var accessor = root.CreateAccessor(attribute);
            accessor.SetVertexData(new MemoryAccessor(bytes, new MemoryAccessInfo(attribute, 0, count, 0, format)));
            return accessor;
        }

        private static Material CreateMaterial(ModelRoot root, MaterialBuilder source)
        {
            var material = root.CreateMaterial(source.Name);
            material.InitializePBRMetallicRoughness();
            material.DoubleSided = source.DoubleSided;
            material.Alpha = (Schema2.AlphaMode)Enum.Parse(typeof(Schema2.AlphaMode), source.AlphaMode.ToString());
            if (source.AlphaMode == Materials.AlphaMode.MASK)
            {
                material.AlphaCutoff = source.AlphaCutoff;
            }
            if (source.AlphaMode == Materials.AlphaMode.BLEND)
            {
                material.IndexOfRefraction = source.IndexOfRefraction;
            }
            foreach (var channelBuilder in source.Channels)
            {
                var channel = material.FindChannel(channelBuilder.Key.ToString()).Value;
                channel.Parameter = channelBuilder.Parameter;
                if (channelBuilder.Texture != null)
                {
                    var image = root.UseImage(channelBuilder.Texture.PrimaryImage.Content);
                    image.Name = channelBuilder.Texture.PrimaryImage.Name;
                    image.AlternateWriteFileName = channelBuilder.Texture.PrimaryImage.AlternateWriteFileName;
                    // In this stub the texture always uses coordinate set 0 with REPEAT wrapping
                    // and default filters, and only the primary image is used. SharpGLTF's toolkit
                    // takes the coordinate set, wrap modes and filters from the TextureBuilder,
                    // along with any fallback image.
                    channel.SetTexture(0, image, null, TextureWrapMode.REPEAT, TextureWrapMode.REPEAT, TextureMipMapFilter.DEFAULT, TextureInterpolationFilter.DEFAULT);
                }
            }
            return material;
        }

        private static MaterialBuilder ToMaterialBuilder(Material source)
        {
            var result = new MaterialBuilder(source.Name)
            {
                DoubleSided = source.DoubleSided,
                AlphaCutoff = source.AlphaCutoff,
                IndexOfRefraction = source.IndexOfRefraction,
            };
            result.AlphaMode = (Materials.AlphaMode)Enum.Parse(typeof(Materials.AlphaMode), source.Alpha.ToString());
            foreach (var channel in source.Channels)
            {
                KnownChannel key;
                if (channel.HasDefaultContent || !Enum.TryParse(channel.Key, out key))
                {
                    continue;
                }
                var channelBuilder = result.UseChannel(key);
                channelBuilder.Parameter = channel.Parameter;
                var image = channel.Texture?.PrimaryImage;
                if (image != null)
                {
                    channelBuilder.Texture = new TextureBuilder(new ImageBuilder(image.Content, image.Name, image.AlternateWriteFileName));
                }
            }
            return result;
        }

        private static ReadPrimitive ToPrimitiveReader(MeshPrimitive source, MaterialBuilder material)
        {
            var positions = source.GetVertexAccessor("POSITION").AsVector3Array();
            var normals = source.GetVertexAccessor("NORMAL")?.AsVector3Array();
            var texCoordSets = new List<IList<Vector2>>();
            for (Accessor texCoords; (texCoords = source.GetVertexAccessor("TEXCOORD_" + texCoordSets.Count)) != null;)
            {
                texCoordSets.Add(texCoords.AsVector2Array());
            }

            var vertices = new List<IVertexBuilder>(positions.Count);
            for (int i = 0; i < positions.Count; i++)
            {
                var geometry = new VertexReadGeometry(positions[i], normals == null ? (Vector3?)null : normals[i]);
                var material2 = new VertexReadMaterial(texCoordSets.Select(set => set[i]).ToArray());
                vertices.Add(new ReadVertex(geometry, material2));
            }

            var indices = new List<int>();
            foreach (var (a, b, c) in source.GetTriangleIndices())
            {
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
            }
            return new ReadPrimitive(material, vertices, indices);
        }

        private sealed class ReadVertex : IVertexBuilder
        {
            private readonly IVertexGeometry m_geometry;
            private readonly IVertexMaterial m_material;

            public ReadVertex(IVertexGeometry geometry, IVertexMaterial material)
            {
                this.m_geometry = geometry;
                this.m_material = material;
            }

            public IVertexGeometry GetGeometry() => this.m_geometry;

            public IVertexMaterial GetMaterial() => this.m_material;
        }

        private sealed class ReadPrimitive : IPrimitiveReader<MaterialBuilder>
        {
            private readonly IReadOnlyList<int> m_indices;

            public ReadPrimitive(MaterialBuilder material, IReadOnlyList<IVertexBuilder> vertices, IReadOnlyList<int> indices)
            {
                this.Material = material;
                this.Vertices = vertices;
                this.m_indices = indices;
            }

            public MaterialBuilder Material { get; }

            public IReadOnlyList<IVertexBuilder> Vertices { get; }

            public IReadOnlyList<int> GetIndices() => this.m_indices;
        }

        private sealed class ReadMesh : IMeshBuilder<MaterialBuilder>
        {
            private readonly List<IPrimitiveReader<MaterialBuilder>> m_primitives = new List<IPrimitiveReader<MaterialBuilder>>();

            public ReadMesh(string name)
            {
                this.Name = name;
            }

            public string Name { get; }

            public IReadOnlyCollection<IPrimitiveReader<MaterialBuilder>> Primitives => this.m_primitives;

            public void Add(IPrimitiveReader<MaterialBuilder> primitive)
            {
                this.m_primitives.Add(primitive);
            }
        }
    }
}
