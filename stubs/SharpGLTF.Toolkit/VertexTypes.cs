// Stand-in for SharpGLTF.Toolkit (SharpGLTF.Geometry.VertexTypes): the vertex parts GltfExporter
// (038) builds meshes from and reads imported meshes through: a geometry part (position, normal),
// a material part (texture coordinates) and an empty part.
using System.Numerics;

namespace SharpGLTF.Geometry.VertexTypes
{
    /// <summary>The geometry part of a vertex.</summary>
    public interface IVertexGeometry
    {
        Vector3 GetPosition();

        bool TryGetNormal(out Vector3 normal);
    }

    /// <summary>The material part of a vertex.</summary>
    public interface IVertexMaterial
    {
        /// <summary>How many texture coordinate sets the vertex has.</summary>
        int MaxTextCoords { get; }

        Vector2 GetTexCoord(int index);
    }

    /// <summary>The skinning part of a vertex.</summary>
    public interface IVertexSkinning
    {
    }

    public struct VertexPositionNormal : IVertexGeometry, System.IEquatable<VertexPositionNormal>
    {
        public Vector3 Position;
        public Vector3 Normal;

        public VertexPositionNormal(Vector3 position, Vector3 normal)
        {
            this.Position = position;
            this.Normal = normal;
        }

        public Vector3 GetPosition() => this.Position;

        public bool TryGetNormal(out Vector3 normal)
        {
            normal = this.Normal;
            return true;
        }

        public bool Equals(VertexPositionNormal other) => this.Position == other.Position && this.Normal == other.Normal;

        public override bool Equals(object obj) => obj is VertexPositionNormal other && this.Equals(other);

        public override int GetHashCode() => this.Position.GetHashCode() ^ (this.Normal.GetHashCode() * 17);
    }

    public struct VertexTexture1 : IVertexMaterial, System.IEquatable<VertexTexture1>
    {
        public Vector2 TexCoord;

        public VertexTexture1(Vector2 texCoord)
        {
            this.TexCoord = texCoord;
        }

        public int MaxTextCoords => 1;

        public Vector2 GetTexCoord(int index)
        {
            if (index != 0)
            {
                throw new System.ArgumentOutOfRangeException(nameof(index));
            }
            return this.TexCoord;
        }

        public bool Equals(VertexTexture1 other) => this.TexCoord == other.TexCoord;

        public override bool Equals(object obj) => obj is VertexTexture1 other && this.Equals(other);

        public override int GetHashCode() => this.TexCoord.GetHashCode();
    }

    /// <summary>A vertex part with nothing in it.</summary>
    public struct VertexEmpty : IVertexMaterial, IVertexSkinning, System.IEquatable<VertexEmpty>
    {
        public int MaxTextCoords => 0;

        public Vector2 GetTexCoord(int index) => throw new System.ArgumentOutOfRangeException(nameof(index));

        public bool Equals(VertexEmpty other) => true;

        public override bool Equals(object obj) => obj is VertexEmpty;

        public override int GetHashCode() => 0;
    }

    /// <summary>The geometry of a vertex read from a model: a position and maybe a normal.</summary>
    internal struct VertexReadGeometry : IVertexGeometry
    {
        private readonly Vector3 m_position;
        private readonly Vector3? m_normal;

        public VertexReadGeometry(Vector3 position, Vector3? normal)
        {
            this.m_position = position;
            this.m_normal = normal;
        }

        public Vector3 GetPosition() => this.m_position;

        public bool TryGetNormal(out Vector3 normal)
        {
            normal = this.m_normal ?? default(Vector3);
            return this.m_normal.HasValue;
        }
    }

    /// <summary>The material part of a vertex read from a model: its texture coordinate sets.</summary>
    internal struct VertexReadMaterial : IVertexMaterial
    {
        private readonly Vector2[] m_texCoords;

        public VertexReadMaterial(Vector2[] texCoords)
        {
            this.m_texCoords = texCoords;
        }

        public int MaxTextCoords => this.m_texCoords?.Length ?? 0;

        public Vector2 GetTexCoord(int index) => this.m_texCoords[index];
    }
}
