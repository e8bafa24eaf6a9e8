// Stand-in for AssimpNet (assembly AssimpNet, namespace Assimp): the scene graph types that
// 031_Priteza reads. They hold what an importer puts in them; the stand-in importer creates none.
using System.Collections.Generic;

namespace Assimp
{
    /// <summary>
    /// Plain data holders for an imported scene, linked only by integer indices: Node.MeshIndices
    /// point into Scene.Meshes, Mesh.MaterialIndex into Scene.Materials, and each Face's Indices
    /// into its mesh's Vertices. Every list starts empty, and the Has and Count members only test
    /// list sizes.
    /// </summary>
    public struct Vector3D
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public struct Color4D
    {
        public float R;
        public float G;
        public float B;
        public float A;
    }

    public struct Texel
    {
        public byte B;
        public byte G;
        public byte R;
        public byte A;
    }

    public sealed class Scene
    {
        public List<Mesh> Meshes { get; } = new List<Mesh>();
        public List<Material> Materials { get; } = new List<Material>();
        public List<EmbeddedTexture> Textures { get; } = new List<EmbeddedTexture>();
        public Node RootNode { get; set; }
        public Metadata Metadata { get; } = new Metadata();

        public bool HasMeshes => Meshes.Count > 0;
        public bool HasMaterials => Materials.Count > 0;
        public bool HasTextures => Textures.Count > 0;
        public int TextureCount => Textures.Count;
    }

    public sealed class Node
    {
        public List<int> MeshIndices { get; } = new List<int>();
        public List<Node> Children { get; } = new List<Node>();

        public bool HasMeshes => MeshIndices.Count > 0;
        public bool HasChildren => Children.Count > 0;
    }

    public sealed class Mesh
    {
        public List<Vector3D> Vertices { get; } = new List<Vector3D>();
        public List<Vector3D> Normals { get; } = new List<Vector3D>();
        public List<Vector3D>[] TextureCoordinateChannels { get; } = { new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>(), new List<Vector3D>() };
        public List<Face> Faces { get; } = new List<Face>();
        public int MaterialIndex { get; set; }

        public int VertexCount => Vertices.Count;
        public int FaceCount => Faces.Count;
        public bool HasNormals => Normals.Count > 0;

        public bool HasTextureCoords(int channelIndex)
        {
            return channelIndex >= 0 && channelIndex < TextureCoordinateChannels.Length && TextureCoordinateChannels[channelIndex].Count > 0;
        }
    }

    public sealed class Face
    {
        public List<int> Indices { get; } = new List<int>();
        public int IndexCount => Indices.Count;
    }

    public struct TextureSlot
    {
        public string FilePath;
    }

    public sealed class Material
    {
        public Color4D ColorDiffuse { get; set; }
        public bool HasColorDiffuse { get; set; }
        public float Opacity { get; set; } = 1f;
        public bool HasOpacity { get; set; }
        public TextureSlot TextureDiffuse { get; set; }
        public bool HasTextureDiffuse { get; set; }
    }

    public sealed class EmbeddedTexture
    {
        public bool IsCompressed => CompressedData != null;
        public string CompressedFormatHint { get; set; }
        public byte[] CompressedData { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Texel[] NonCompressedData { get; set; }
        public bool HasNonCompressedData => NonCompressedData != null && NonCompressedData.Length > 0;
    }

    public enum MetaDataType
    {
        Bool,
        Int32,
        UInt64,
        Float,
        String,
        Vector3D,
        Double,
    }

    /// <summary>Scene metadata by key.</summary>
    public sealed class Metadata : Dictionary<string, Metadata.Entry>
    {
        public struct Entry
        {
            public MetaDataType DataType;
            public object Data;
        }
    }
}
