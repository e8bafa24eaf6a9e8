/*
 * Half-edge mesh structure: each face points to one half-edge of a closed ring linked by Next, and
 * each half-edge knows its vertex, its face, its undirected edge and the opposed half-edge on the
 * neighbouring face, which is null at a boundary in the walks done by Mesh. Face normals are
 * computed per face. Mesh.CalculateNormals then uses them to mark edges smooth or sharp and to
 * give each half-edge a corner normal, averaging only across smooth edges. CalculateIndexes turns
 * these corner normals and texture coordinates into flat coordinate, normal and texture buffers,
 * and half-edges of one vertex whose attributes match share an index. Face normals must be set
 * before CalculateNormals runs, and corner normals before CalculateIndexes runs.
 */
using System;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d.HalfEdges.Collections;

namespace Priteza.Geom3D.Objects3d.HalfEdges
{
    /// <summary>
    /// Represents one Edge of object.
    /// </summary>
    public sealed class Edge
    {
        /// <summary>
        /// Half-edges lying on this edge; CalculateNormals treats the edge as an interior one only
        /// when it holds exactly two.
        /// </summary>
        HalfEdgeCollection m_halfEdges = new HalfEdgeCollection();
        Vertex m_end;
        Vertex m_start;
        /// <summary>
        /// Set by Mesh.CalculateNormals; it decides whether normal averaging around a vertex may
        /// cross this edge.
        /// </summary>
        bool m_smooth;

        internal Edge(Vertex start, Vertex end)
        {
            m_start = start;
            m_end = end;
        }

        /// <summary>
        /// Collection of HalfEdges
        /// </summary>
        public HalfEdgeCollection HalfEdges { get { return m_halfEdges; } }

        /// <summary>
        /// Returns the ending point of this Edge.
        /// </summary>
        public Vertex End { get { return m_end; } }

        /// <summary>
        /// Returns the Starting point of this Edge.
        /// </summary>
        public Vertex Start
        {
            get { return m_start; }
        }

        /// <summary>
        /// Get or set the smooth property of Edge.
        /// </summary>
        public bool Smooth
        {
            get { return m_smooth; }
            set { m_smooth = value; }
        }

        /// <summary>
        /// Equality ignores direction: an edge from A to B equals one from B to A.
        /// </summary>
        public override bool Equals(object obj)
        {
            Edge edge = obj as Edge;
            if (edge != null && ((this.Start == edge.Start && this.End == edge.End) || (this.Start == edge.End && this.End == edge.Start)))
                return true;
            return false;
        }

        /// <summary>
        /// Summing the two hashes keeps the hash independent of direction, which matches Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Start.GetHashCode() + End.GetHashCode();
        }
    }

    /// <summary>
    /// Represents one face of object.
    /// </summary>
    public sealed class Face
    {
        /// <summary>
        /// Any one half-edge of the face's ring; every traversal of the face starts and stops here.
        /// </summary>
        internal HalfEdge m_halfEdge;
        bool m_processed;
        Vector3DF m_normal;


        internal Face() { }
        public HalfEdge HalfEdge { get { return m_halfEdge; } }

        internal bool Processed { get { return m_processed; } set { m_processed = value; } }

        public Vector3DF Normal { get { return m_normal; } set { m_normal = value; } }

        public int EdgesCount
        {
            get
            {
                // Counts half-edges by walking Next from the face's half-edge until it comes back,
                // so a triangle gives 3; the ring must be closed.
                int i = 1;
                for (HalfEdge he = this.HalfEdge.Next; he != this.HalfEdge; he = he.Next)
                    i++;
                return i;
            }
        }

        /// <summary>
        /// Lets foreach run over a face's half-edges through the pattern-based enumerator, without
        /// IEnumerable.
        /// </summary>
        public FaceHalfEdgesEnum GetEnumerator()
        {
            return new FaceHalfEdgesEnum(this.HalfEdge);
        }

        /// <summary>
        /// Passes null coords to GetCoord and stores the result only on success, so a degenerate
        /// face keeps its previous Normal.
        /// </summary>
        public bool CalculateNormal()
        {
            Vector3DF normal = Vector3DF.Zero;
            if (CalculateNormal(null, ref normal))
            {
                Normal = normal;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the first corner as origin, then the first later corner that differs from it as
        /// one side, then the next corner whose vector product with that side is non-zero, so
        /// repeated or collinear corners are skipped; it returns false if the ring runs out first.
        /// Example: for corners P, P, Q, R with P, Q and R not collinear, the second P is skipped,
        /// and the normal is the normalized product of Q - P and R - P.
        /// </summary>
        public bool CalculateNormal(Point3DFCollection coords, ref Vector3DF normal)
        {
            FaceHalfEdgesEnum enumerator = this.GetEnumerator();
            //get first vertex
            if (!enumerator.MoveNext())
                return false;
            Point3DF sharedStart = enumerator.Current.Vertex.GetCoord(coords);
            //get second vertex and make sure is not zero lenght
            Vector3D first;
            do
            {
                if (!enumerator.MoveNext())
                    return false;
                first = enumerator.Current.Vertex.GetCoord(coords) - sharedStart;
            }
            while (first.IsZero());
            //get third vertex and make sure both vectors are not parell
            do
            {
                if (!enumerator.MoveNext())
                    return false;
                Vector3D second = enumerator.Current.Vertex.GetCoord(coords) - sharedStart;
                normal = new Vector3DF(first.VectorProduct(second));
            }
            while (normal.IsZero());
            // Unit length lets CalculateNormals compare the dot product of two face normals
            // directly with a cosine.
            normal.Normalize();
            return true;
        }
    }

    /// <summary>
    /// Halfedge enumerator class.
    /// </summary>
    [Serializable]
    public class FaceHalfEdgesEnum
    {
        HalfEdge m_firstHalfEdge;
        HalfEdge m_curentHalfEdge;

        internal FaceHalfEdgesEnum(HalfEdge halfEdge)
        {
            m_firstHalfEdge = halfEdge;
            m_curentHalfEdge = null;
        }

        /// <summary>
        /// The first call yields the start half-edge itself; later calls follow Next and return
        /// false once the ring is back at the start, so each half-edge comes up once per pass.
        /// </summary>
        public bool MoveNext()
        {
            if (m_curentHalfEdge == null)
            {
                m_curentHalfEdge = m_firstHalfEdge;
                return true;
            }
            m_curentHalfEdge = m_curentHalfEdge.Next;
            return m_curentHalfEdge != m_firstHalfEdge;
        }


        public HalfEdge Current { get { return m_curentHalfEdge; } }
    }

    /// <summary>
    /// Represents half of one edge.
    /// </summary>
    public sealed class HalfEdge
    {
        /// <summary>
        /// m_next is the next half-edge in the same face ring; m_opposed is the twin on the
        /// neighbouring face and may be null on a boundary.
        /// </summary>
        internal HalfEdge m_next;
        internal HalfEdge m_opposed;
        internal Vertex m_vertex;
        internal Face m_face;
        internal Edge m_edge;
        /// <summary>
        /// -1 marks a half-edge with no buffer index yet; CalculateIndexes uses this to find the
        /// half-edges it has not reached.
        /// </summary>
        int m_index = -1;
        Vector3DF m_normal;
        Point2DF m_texCoord;

        internal HalfEdge()
        { }

        public HalfEdge Next { get { return m_next; } }

        public HalfEdge Prev
        {
            get
            {
                // Half-edges store no back link, so the previous one is found by walking the whole
                // ring, at a cost that grows with the face size.
                HalfEdge prev = this.Next;
                while (prev.Next != this)
                    prev = prev.Next;
                return prev;
            }
        }

        public HalfEdge Opposed { get { return m_opposed; } }

        public Vertex Vertex { get { return m_vertex; } }

        /// <summary>
        /// Requires Opposed to be non-null; on a boundary half-edge this dereferences null.
        /// </summary>
        public Vertex OpposedVertex { get { return Opposed.Vertex; } }

        public Face Face { get { return m_face; } }

        public Edge Edge { get { return m_edge; } }

        public int Index { get { return m_index; } set { m_index = value; } }

        /// <summary>
        /// Corner normal written by Mesh.CalculateNormals; a zero value is read there as not yet
        /// set.
        /// </summary>
        public Vector3DF Normal { get { return m_normal; } set { m_normal = value; } }
        public Point2DF TexCoord { get { return m_texCoord; } set { m_texCoord = value; } }
    }

    /// <summary>
    /// Represents a half-edge mesh.
    /// </summary>
    public sealed class Mesh
    {
        /// <summary>
        /// Cap on every loop in CalculateNormalsForVertex, so a ring around a vertex that never
        /// closes cannot loop forever.
        /// </summary>
        const int MaxLoops = 16384;

        internal HalfEdge[] m_halfEdges;
        internal Edge[] m_edges;
        internal Vertex[] m_vertexes;
        internal Face[] m_faces;
        internal Mesh() { }

        public HalfEdge[] HalfEdges { get { return m_halfEdges; } }
        public Edge[] Edges { get { return m_edges; } }
        public Vertex[] Vertexes { get { return m_vertexes; } }
        public Face[] Faces { get { return m_faces; } }

        /// <summary>
        /// Re-Calculate normals for the whole mesh.Angle treshold 60d.
        /// </summary>
        public void CalculateNormals()
        {
            CalculateNormals(Math.PI / 3.0d);
        }

        /// <summary>
        /// Re-Calculate normals for the whole mesh.
        /// </summary>
        /// <param name="angle">The angle in Radians Treshold 60d.</param>
        public void CalculateNormals(double angle)
        {
            double smoothingEpsilon = 0.001d;
            // The 0.001 margin makes the test stricter. With the default π/3 the cosine is 0.5, so
            // the dot product of the two face normals must exceed 0.501 for their shared edge to
            // be smooth. An edge with one half-edge, or with more than two, is always sharp.
            double cosOfAngle = Math.Cos(angle) + smoothingEpsilon;
            foreach (Edge e in this.Edges)
            {
                e.Smooth = e.HalfEdges.Count == 2 && e.HalfEdges[0].Face.Normal * e.HalfEdges[1].Face.Normal > cosOfAngle;
            }
            // Runs only after every Smooth flag is set, because the vertex pass reads them.
            foreach (Vertex v in this.Vertexes)
            {
                CalculateNormalsForVertex(v);
            }
            // Half-edges still at zero after the vertex pass fall back to their face normal, which
            // gives flat shading there.
            foreach (HalfEdge he in this.HalfEdges)
            {
                if (he.Normal.IsZero())
                {
                    he.Normal = he.Face.Normal;
                }
            }
        }

        /// <summary>
        /// Sets the Smooth flags with the fixed 60 degree threshold but skips per-vertex averaging:
        /// half-edges that already have a normal keep it, and the rest take their face normal.
        /// </summary>
        public void CalculateNormalsForProjection()
        {
            double smoothingEpsilon = 0.001d;
            double cosOfAngle = Math.Cos(Math.PI / 3.0d) + smoothingEpsilon;
            foreach (Edge e in this.Edges)
            {
                e.Smooth = e.HalfEdges.Count == 2 && e.HalfEdges[0].Face.Normal * e.HalfEdges[1].Face.Normal > cosOfAngle;
            }
            foreach (HalfEdge he in this.HalfEdges)
            {
                if (he.Normal.IsZero())
                {
                    he.Normal = he.Face.Normal;
                }
            }
        }
        #region private functions
        /// <summary>
        /// Looks for a half-edge around the vertex whose edge is sharp; if there is none, all faces
        /// are averaged together. Otherwise it walks from that sharp half-edge by Next.Opposed,
        /// summing face normals until it reaches the next sharp edge or a null boundary. It then
        /// writes the mean of that run to each half-edge from the run's start up to, but not
        /// including, the stopping one. Runs repeat until the walk is back at the first sharp
        /// half-edge or hits a boundary, so faces separated by sharp edges keep separate normals.
        /// </summary>
        static void CalculateNormalsForVertex(Vertex vertex)
        {
            HalfEdge firstSharp = null;
            foreach (HalfEdge he in vertex)
                if (!he.Edge.Smooth)
                {
                    firstSharp = he;
                    break;
                }
            if (firstSharp == null)
            {
                CalculateNormalForSmoothVertex(vertex);
                return;
            }
            HalfEdge currentHalfEdge = firstSharp;

            int brojac = MaxLoops;
            do//iterate to the next sharp edge
            {
                if (--brojac < 0)
                    break;
                HalfEdge firstSameNormalHalfEdge = currentHalfEdge;
                Vector3DF normal = Vector3DF.Zero;
                int sameNormalCount = 0;
                int innerLoopsCounter = MaxLoops;
                do//iterate the smooth edges for the common normal
                {
                    if (--innerLoopsCounter < 0)
                        break;
                    normal += currentHalfEdge.Face.Normal;
                    sameNormalCount++;
                    // Steps on to the next face around the vertex; null ends the run at a
                    // boundary.
                    currentHalfEdge = currentHalfEdge.Next.Opposed;
                }
                while (currentHalfEdge != null && currentHalfEdge.Edge.Smooth);
                if (sameNormalCount > 0)
                {
                    // Example: a run of two faces with normals (0,0,1) and (1,0,0) gives
                    // (0.5,0,0.5); the mean is not re-normalized.
                    normal /= sameNormalCount;
                    int smallLoopsCounter = MaxLoops;
                    while (firstSameNormalHalfEdge != currentHalfEdge)//assign the normal to the halfedges
                    {
                        if (--smallLoopsCounter < 0)
                            break;
                        firstSameNormalHalfEdge.Normal = normal;
                        firstSameNormalHalfEdge = firstSameNormalHalfEdge.Next.Opposed;
                    }
                }
            }
            while (currentHalfEdge != null && currentHalfEdge != firstSharp);//iterate till the first sharp edge
        }

        /// <summary>
        /// With no sharp edge, every half-edge yielded by the vertex gets the mean of all its face
        /// normals; a vertex that yields none is left untouched.
        /// </summary>
        static void CalculateNormalForSmoothVertex(Vertex vertex)
        {
            Vector3DF normal = Vector3DF.Zero;
            int count = 0;
            foreach (HalfEdge he in vertex)
            {
                normal += he.Face.Normal;
                count++;
            }
            if (count == 0)
                return;
            normal /= count;
            foreach (HalfEdge he in vertex)
                he.Normal = normal;
        }

        #endregion

        /// <summary>
        /// Fills parallel buffers so that index i in coords, normals and texCoords describes one
        /// corner. For each vertex, lastIndex marks where that vertex's entries begin, so only
        /// those entries are searched. A half-edge reuses an entry whose normal and texture
        /// coordinate match exactly, and otherwise gets a new one. Example: with 10 entries already
        /// in coords, a vertex whose corners have normals n1, n1 and n2 gets indexes 10, 10 and 11.
        /// normals must not be null, because AddNewHalfEdge adds to it.
        /// </summary>
        public void CalculateIndexes(Point3DFCollection coords, Vector3DFCollection normals, Point2DFCollection texCoords)
        {
            foreach (Vertex v in this.Vertexes)
            {
                int lastIndex = coords.Count;
                foreach (HalfEdge he in v)
                {
                    int foundIndex = coords.Count;
                    for (int i = lastIndex; i < foundIndex; i++)
                    {
                        bool normalEquals = normals != null && normals.Count > i && he.Normal == normals[i];
                        // A null texCoords means texture coordinates are not compared.
                        bool texCoordsEquals = texCoords == null || (he.TexCoord == texCoords[i]);

                        if (normalEquals && texCoordsEquals)
                        {
                            foundIndex = i;
                            break;
                        }
                    }

                    if (foundIndex == coords.Count)
                    {
                        AddNewHalfEdge(he, coords, normals, texCoords);
                    }
                    else
                    {
                        he.Index = foundIndex;
                        continue;
                    }
                }
            }
            // Half-edges that no vertex enumeration reached still hold -1, and each gets an entry
            // of its own.
            foreach (HalfEdge he in this.HalfEdges)
            {
                if (he.Index == -1)
                    AddNewHalfEdge(he, coords, normals, texCoords);
            }
        }

        /// <summary>
        /// Appends one corner and stores its index on the half-edge; the vertex keeps only the
        /// first index created for it.
        /// </summary>
        static void AddNewHalfEdge(HalfEdge halfEdge, Point3DFCollection coords, Vector3DFCollection normals, Point2DFCollection texCoords)
        {
            int index = coords.Add(halfEdge.Vertex.Coord);
            if (halfEdge.Vertex.Index == -1)
                halfEdge.Vertex.Index = index;
            halfEdge.Index = index;
            normals.Add(halfEdge.Normal);
            if (texCoords != null)
                texCoords.Add(halfEdge.TexCoord);
        }
    }
}
