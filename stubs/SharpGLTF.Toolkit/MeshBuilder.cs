// Stand-in for SharpGLTF.Toolkit (SharpGLTF.Geometry: MeshBuilder, primitives, vertices): what
// GltfExporter (038) calls. A mesh builder holds one primitive (a triangle list) per material;
// equal vertices are stored once and triangles that collapse onto fewer than three vertices are
// dropped. Toolkit.CreateMeshes turns it into a SharpGLTF.Core mesh.
using System.Collections.Generic;
using SharpGLTF.Geometry.VertexTypes;
using SharpGLTF.Materials;

namespace SharpGLTF.Geometry
{
    /// <summary>A vertex as a whole: its geometry, material and skinning parts.</summary>
    public interface IVertexBuilder
    {
        IVertexGeometry GetGeometry();

        IVertexMaterial GetMaterial();
    }

    public struct VertexBuilder<TvG, TvM, TvS> : IVertexBuilder, System.IEquatable<VertexBuilder<TvG, TvM, TvS>>
        where TvG : struct, IVertexGeometry
        where TvM : struct, IVertexMaterial
        where TvS : struct, IVertexSkinning
    {
        public TvG Geometry;
        public TvM Material;
        public TvS Skinning;

        public VertexBuilder(TvG geometry, TvM material, TvS skinning)
        {
            this.Geometry = geometry;
            this.Material = material;
            this.Skinning = skinning;
        }

        public IVertexGeometry GetGeometry() => this.Geometry;

        public IVertexMaterial GetMaterial() => this.Material;

        public bool Equals(VertexBuilder<TvG, TvM, TvS> other)
        {
            return EqualityComparer<TvG>.Default.Equals(this.Geometry, other.Geometry)
                && EqualityComparer<TvM>.Default.Equals(this.Material, other.Material)
                && EqualityComparer<TvS>.Default.Equals(this.Skinning, other.Skinning);
        }

        public override bool Equals(object obj) => obj is VertexBuilder<TvG, TvM, TvS> other && this.Equals(other);

        public override int GetHashCode()
        {
            return EqualityComparer<TvG>.Default.GetHashCode(this.Geometry) ^ (EqualityComparer<TvM>.Default.GetHashCode(this.Material) * 31);
        }

        public static implicit operator VertexBuilder<TvG, TvM, TvS>((TvG Geo, TvM Mat) vertex)
        {
            return new VertexBuilder<TvG, TvM, TvS>(vertex.Geo, vertex.Mat, default(TvS));
        }
    }

    /// <summary>A triangle list of one material, as it can be read.</summary>
    public interface IPrimitiveReader<TMaterial>
    {
        TMaterial Material { get; }

        IReadOnlyList<IVertexBuilder> Vertices { get; }

        /// <summary>Three vertex indices per triangle.</summary>
        IReadOnlyList<int> GetIndices();
    }

    public interface IMeshBuilder<TMaterial>
    {
        string Name { get; }

        IReadOnlyCollection<IPrimitiveReader<TMaterial>> Primitives { get; }
    }

    /// <summary>A triangle list of one material.</summary>
    public class PrimitiveBuilder<TMaterial, TvG, TvM, TvS> : IPrimitiveReader<TMaterial>
        where TvG : struct, IVertexGeometry
        where TvM : struct, IVertexMaterial
        where TvS : struct, IVertexSkinning
    {
        private readonly List<VertexBuilder<TvG, TvM, TvS>> m_vertices = new List<VertexBuilder<TvG, TvM, TvS>>();
        private readonly Dictionary<VertexBuilder<TvG, TvM, TvS>, int> m_vertexIndices = new Dictionary<VertexBuilder<TvG, TvM, TvS>, int>();
        private readonly List<int> m_indices = new List<int>();

        internal PrimitiveBuilder(TMaterial material)
        {
            this.Material = material;
        }

        public TMaterial Material { get; }

        public IReadOnlyList<IVertexBuilder> Vertices
        {
            get
            {
                var vertices = new List<IVertexBuilder>(this.m_vertices.Count);
                foreach (var vertex in this.m_vertices)
                {
                    vertices.Add(vertex);
                }
                return vertices;
            }
        }

        public IReadOnlyList<int> GetIndices() => this.m_indices.AsReadOnly();

        /// <summary>
        /// Adds the triangle a, b, c and returns the indices of its vertices; a triangle that uses
        /// one vertex twice is not added and gives (-1, -1, -1).
        /// </summary>
        public (int A, int B, int C) AddTriangle(VertexBuilder<TvG, TvM, TvS> a, VertexBuilder<TvG, TvM, TvS> b, VertexBuilder<TvG, TvM, TvS> c)
        {
            int ia = this.UseVertex(a);
            int ib = this.UseVertex(b);
            int ic = this.UseVertex(c);
            if (ia == ib || ib == ic || ic == ia)
            {
                return (-1, -1, -1);
            }
            this.m_indices.Add(ia);
            this.m_indices.Add(ib);
            this.m_indices.Add(ic);
            return (ia, ib, ic);
        }

        private int UseVertex(VertexBuilder<TvG, TvM, TvS> vertex)
        {
            int index;
            if (!this.m_vertexIndices.TryGetValue(vertex, out index))
            {
                index = this.m_vertices.Count;
                this.m_vertices.Add(vertex);
                this.m_vertexIndices.Add(vertex, index);
            }
            return index;
        }
    }

    /// <summary>A mesh: one primitive per material, in the order the materials were first used.</summary>
    public class MeshBuilder<TMaterial, TvG, TvM, TvS> : IMeshBuilder<TMaterial>
        where TvG : struct, IVertexGeometry
        where TvM : struct, IVertexMaterial
        where TvS : struct, IVertexSkinning
    {
        private readonly Dictionary<TMaterial, PrimitiveBuilder<TMaterial, TvG, TvM, TvS>> m_primitives = new Dictionary<TMaterial, PrimitiveBuilder<TMaterial, TvG, TvM, TvS>>();
        private readonly List<IPrimitiveReader<TMaterial>> m_primitiveOrder = new List<IPrimitiveReader<TMaterial>>();

        public MeshBuilder(string name = null)
        {
            this.Name = name;
        }

        public string Name { get; set; }

        public IReadOnlyCollection<IPrimitiveReader<TMaterial>> Primitives => this.m_primitiveOrder.AsReadOnly();

        /// <summary>The primitive of the material, made on first use.</summary>
        public PrimitiveBuilder<TMaterial, TvG, TvM, TvS> UsePrimitive(TMaterial material)
        {
            PrimitiveBuilder<TMaterial, TvG, TvM, TvS> primitive;
            if (!this.m_primitives.TryGetValue(material, out primitive))
            {
                primitive = new PrimitiveBuilder<TMaterial, TvG, TvM, TvS>(material);
                this.m_primitives.Add(material, primitive);
                this.m_primitiveOrder.Add(primitive);
            }
            return primitive;
        }
    }

    /// <summary>A mesh whose materials are MaterialBuilders.</summary>
    public class MeshBuilder<TvG, TvM, TvS> : MeshBuilder<MaterialBuilder, TvG, TvM, TvS>
        where TvG : struct, IVertexGeometry
        where TvM : struct, IVertexMaterial
        where TvS : struct, IVertexSkinning
    {
        public MeshBuilder(string name = null)
            : base(name)
        {
        }
    }
}
