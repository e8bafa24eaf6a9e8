/*
 * A mesh vertex keyed by its coordinate, plus a walker over the half-edges around it. Equality and
 * hashing use only Coord, which lets MeshBuilder's hashtable merge repeated points.
 */
using System;

namespace Priteza.Geom3D.Objects3d.HalfEdges
{
	public sealed class Vertex
	{
		internal HalfEdge m_halfEdge;
        private Point3DF m_coord;
        /// <summary>
        /// -1 marks an unset index. GetCoord reads points[Index], so Index must be set before a
        /// collection is passed.
        /// </summary>
        private int m_index = -1;

        internal Vertex(Point3DF coord)
		{
            this.m_coord = coord;
		}

		public HalfEdge HalfEdge { get { return m_halfEdge; } }

        public Point3DF Coord
        {
            get { return m_coord; }
            set { m_coord = value; }
        }

	    public Point3DF GetCoord(Point3DFCollection points)
	    {
	        if (points != null)
	        {
	            return points[Index];
	        }
	        else
	        {
	            return Coord;
	        }
	    }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public int EdgesCount
        {
            get
            {
                // Counts by stepping Next.Opposed from HalfEdge until the walk returns: four faces
                // around a closed vertex give 4. An open border, where Opposed is null, makes the
                // walk reach null.
                int count = 1;
                HalfEdge current = this.HalfEdge.Next.Opposed;
                while (current != this.HalfEdge)
                {
                    ++count;
                    current = current.Next.Opposed;
                }
                return count;
            }
        }

		/// <summary>
		/// Supplies the MoveNext/Current shape that foreach looks for, so a Vertex can be iterated
		/// without implementing IEnumerable.
		/// </summary>
		public VertexHalfEdgesEnum GetEnumerator()
		{
			return new VertexHalfEdgesEnum(HalfEdge);
		}

        public override bool Equals(object obj)
        {
            var vertex = obj as Vertex;
			Point3DF? coordToCompare = (Point3DF?)vertex?.Coord;
			if (coordToCompare == null) return false;
            Point3DF vertexCoord = this.Coord;
			return coordToCompare.Value == vertexCoord;
		}

        public override int GetHashCode()
        {
            return Coord.GetHashCode();
        }
	}

	[Serializable()]
	public class VertexHalfEdgesEnum
	{
		private HalfEdge m_firstHalfEdge;
		private HalfEdge m_curentHalfEdge;

		internal VertexHalfEdgesEnum(HalfEdge halfEdge)
		{
			m_firstHalfEdge = halfEdge;
			m_curentHalfEdge = null;
		}

		public bool MoveNext()
		{
			if (m_curentHalfEdge == null)
			{
				m_curentHalfEdge = m_firstHalfEdge;
				return true;
			}
			else
			{
				// Takes the same Next.Opposed step as EdgesCount. Iteration stops at an open
				// border (null) or on returning to the first half-edge.
				m_curentHalfEdge = m_curentHalfEdge.Next.Opposed;
				return m_curentHalfEdge != null && m_curentHalfEdge != m_firstHalfEdge;
			}
		}

		public HalfEdge Current { get { return m_curentHalfEdge; } }
	}
}
