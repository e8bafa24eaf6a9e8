using System;
using System.Collections;

using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d.HalfEdges
{
	public class MeshBuilder
	{
		private Objects3d.HalfEdges.Collections.FaceCollection m_faces;
		private IDictionary m_mapVertexes;
		private IDictionary m_mapEdges = new Hashtable();

		private bool m_generateEdges;
		private bool m_generateVertexes;
		private bool m_generateFaces;

		private Face m_currentFace;
		private Vertex m_firstVertex;
		private Vertex m_currentVertex;
		private HalfEdge m_firstHalfEdge;
		private HalfEdge m_currentHalfEdge;

		public static Mesh BuildMesh(int[] triangles, Point3DF[] coords, Point2DF[] texCoords)
		{
			var meshBuilder = new MeshBuilder();
			for (int i = 0; i < triangles.Length; i += 3)
			{
				meshBuilder.NewFace();
				if (texCoords != null)
				{
					meshBuilder.NewVertex(coords[triangles[i]], texCoords[triangles[i]]);
					meshBuilder.NewVertex(coords[triangles[i + 1]], texCoords[triangles[i + 1]]);
					meshBuilder.NewVertex(coords[triangles[i + 2]], texCoords[triangles[i + 2]]);
				}
				else
				{
					meshBuilder.NewVertex(coords[triangles[i]]);
					meshBuilder.NewVertex(coords[triangles[i + 1]]);
					meshBuilder.NewVertex(coords[triangles[i + 2]]);
				}
			}
			meshBuilder.Fix();
			return meshBuilder.BuildMash();
		}

		public static Mesh BuildMesh(uint[] triangles, Point3DF[] coords, Point2DF[] texCoords)
		{
			var triangles1 = new int[triangles.Length];
			for (int i = 0; i < triangles.Length; i++)
				triangles1[i] = ((int) triangles[i]);
			return BuildMesh(triangles1, coords, texCoords);
		}

		public static Mesh BuildMesh(Int32Collection indexes, Point3DFCollection coords)
		{
			var meshBuilder = new MeshBuilder();
			for (int i = 0; i < indexes.Count; i += 3)
			{
				meshBuilder.NewFace();
				meshBuilder.NewVertex(coords[indexes[i]]);
				meshBuilder.NewVertex(coords[indexes[i + 1]]);
				meshBuilder.NewVertex(coords[indexes[i + 2]]);
			}
			return meshBuilder.BuildMash();
		}

		public static Mesh BuildMesh(Int32Collection indexes, Point3DFCollection coords, 
										Vector3DFCollection normals, Point2DFCollection texCoords)
		{
			var meshBuilder = new MeshBuilder();
			for (int i = 0; i < indexes.Count; i += 3)
			{
				meshBuilder.NewFace();
				var i1 = i;
				var i2 = i + 1;
				var i3 = i + 2;

				if (texCoords != null && texCoords.Count == coords.Count)
				{
					meshBuilder.NewVertex(coords[indexes[i1]], texCoords[indexes[i1]], normals[indexes[i1]]);
					meshBuilder.NewVertex(coords[indexes[i2]], texCoords[indexes[i2]], normals[indexes[i2]]);
					meshBuilder.NewVertex(coords[indexes[i3]], texCoords[indexes[i3]], normals[indexes[i3]]);
				}
				else
				{
					meshBuilder.NewVertex(coords[indexes[i1]], Point2DF.Zero, normals[indexes[i1]]);
					meshBuilder.NewVertex(coords[indexes[i2]], Point2DF.Zero, normals[indexes[i2]]);
					meshBuilder.NewVertex(coords[indexes[i3]], Point2DF.Zero, normals[indexes[i3]]);
				}
			}
			meshBuilder.Fix();
			return meshBuilder.BuildMash();
		}

		public MeshBuilder()
			: this(true, true, true)
		{
		}

		public MeshBuilder(bool vertexes, bool faces, bool edges)
		{
			this.m_generateEdges = edges;
			this.m_generateVertexes = vertexes;
			this.m_generateFaces = faces;

			if (this.GenerateFaces)
			{
				m_faces = new Objects3d.HalfEdges.Collections.FaceCollection();
			}

			if (this.GenerateVertexes)
			{
				m_mapVertexes = new Hashtable();
			}
		}

		public bool GenerateEdges { get { return this.m_generateEdges; } }
		public bool GenerateVertexes { get { return this.m_generateVertexes; } }
		public bool GenerateFaces { get { return this.m_generateFaces; } }

		public void NewFace()
		{
			CloseFace();
			if (this.GenerateFaces)
			{
				m_currentFace = new Face();
				m_faces.Add(m_currentFace);
			}

			m_currentVertex = null;
			m_currentHalfEdge = null;
			m_firstVertex = null;
			m_firstHalfEdge = null;
		}

		public void NewVertex(Point3DF coord)
		{
			NewVertex(coord, Point2DF.Zero);
		}

		public void NewVertex(Point3DF coord, Point2DF texCoord)
		{
			NewVertex(coord, texCoord, default(Vector3DF));
		}

		public void NewVertex(Point3DF coord, Point2DF texCoord, Vector3DF normal)
		{
			Vertex newVertex;
			if (GenerateVertexes)
			{
				newVertex = (Vertex)m_mapVertexes[coord];
				if (newVertex == null)
				{
					newVertex = new Vertex(coord);
					m_mapVertexes[coord] = newVertex;
				}
			}
			else
			{
				newVertex = new Vertex(coord);
			}
			var newHalfEdge = new HalfEdge();
			newHalfEdge.TexCoord = texCoord;
			newHalfEdge.Normal = normal;
			newVertex.m_halfEdge = newHalfEdge;
			if (m_firstHalfEdge == null)
			{
				m_firstHalfEdge = newHalfEdge;
				m_firstVertex = newVertex;
			}
			else
			{
				AddEdge(m_currentVertex, newVertex, newHalfEdge);
				m_currentHalfEdge.m_next = newHalfEdge;
			}
			m_currentHalfEdge = newHalfEdge;
			m_currentVertex = newVertex;
			if (GenerateVertexes)
			{
				m_currentHalfEdge.m_vertex = m_currentVertex;
				m_currentVertex.m_halfEdge = m_currentHalfEdge;
			}
			if (GenerateFaces)
			{
				m_currentHalfEdge.m_face = m_currentFace;
				m_currentFace.m_halfEdge = m_currentHalfEdge;
			}
		}

		private void CloseFace()
		{
			if (m_firstHalfEdge != null)
			{
				AddEdge(m_currentVertex, m_firstVertex, m_firstHalfEdge);
				m_currentHalfEdge.m_next = m_firstHalfEdge;
				m_firstHalfEdge = null;
				if (ContainsTheSameFace(m_currentFace) || !m_currentFace.CalculateNormal())
				{
					RemoveFace(m_currentFace);
				}
			}
		}

		private bool ContainsTheSameFace(Face face)
		{
			HalfEdge firstHalfEdge = face.HalfEdge;
			foreach (HalfEdge currentHalfEdge in firstHalfEdge.Edge.HalfEdges)
			{
				if (currentHalfEdge != firstHalfEdge)
				{
					bool found = true;
					HalfEdge firstEdge = firstHalfEdge.Next;
					HalfEdge currentEdge = ((HalfEdge)currentHalfEdge).Next;
					while (firstEdge != firstHalfEdge)
					{
						if (firstEdge.Edge != currentEdge.Edge)
						{
							found = false;
							break;
						}
						else
						{
							firstEdge = firstEdge.Next;
							currentEdge = currentEdge.Next;
						}
					}
					if (found)
					{
						return true;
					}
					found = true;
					firstEdge = firstHalfEdge.Prev;
					currentEdge = ((HalfEdge)currentHalfEdge).Next;
					while (firstEdge != firstHalfEdge)
					{
						if (firstEdge.Edge != currentEdge.Edge)
						{
							found = false;
							break;
						}
						else
						{
							firstEdge = firstEdge.Prev;
							currentEdge = currentEdge.Next;
						}
					}
					if (found)
					{
						return true;
					}
				}
			}
			return false;
		}

		private void RemoveFace(Face face)
		{
			foreach (HalfEdge currentHalfEdge in face)
			{
				Edge currentEdge = currentHalfEdge.Edge;
				currentEdge.HalfEdges.Remove(currentHalfEdge);
				if (currentEdge.HalfEdges.Count == 0)
				{
					m_mapEdges.Remove(currentEdge);
				}
				Vertex currentVertex = currentHalfEdge.Vertex;
				if (currentVertex.HalfEdge == currentHalfEdge)
				{
					HalfEdge otherHalfEdge = FindHalfEdgeOfVertex(currentVertex, face);
					if (otherHalfEdge == null)
					{
						m_mapVertexes.Remove(currentVertex.Coord);
					}
					else
					{
						currentVertex.m_halfEdge = otherHalfEdge;
					}
				}
			}
			m_faces.Remove(face);
		}

		private HalfEdge FindHalfEdgeOfVertex(Vertex vertex, Face excludedFace)
		{
			// The face's own edges come first: a repeated face shares them all, so only a vertex
			// that meets no neighbour along an edge costs a search of the whole mesh.
			foreach (HalfEdge faceHalfEdge in excludedFace)
			{
				HalfEdge found = FindHalfEdgeOfVertex(vertex, excludedFace, faceHalfEdge.Edge);
				if (found != null)
				{
					return found;
				}
			}
			foreach (Edge edge in m_mapEdges.Values)
			{
				HalfEdge found = FindHalfEdgeOfVertex(vertex, excludedFace, edge);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static HalfEdge FindHalfEdgeOfVertex(Vertex vertex, Face excludedFace, Edge edge)
		{
			foreach (HalfEdge halfEdge in edge.HalfEdges)
			{
				if (halfEdge.Vertex == vertex && halfEdge.Face != excludedFace)
				{
					return halfEdge;
				}
			}
			return null;
		}

		private void AddEdge(Vertex v1, Vertex v2, HalfEdge halfEdgeToAdd)
		{
			Edge newEdge = new Edge(v1, v2);
			Edge existedEdge = (Edge)m_mapEdges[newEdge];
			if (existedEdge == null)
			{
				existedEdge = newEdge;
				m_mapEdges[newEdge] = existedEdge;
			}
			existedEdge.HalfEdges.Add(halfEdgeToAdd);
			if (GenerateEdges)
			{
				halfEdgeToAdd.m_edge = existedEdge;
			}
		}

		private void BindHalfEdges()
		{
			foreach (Edge edge in m_mapEdges.Values)
			{
				if (edge.HalfEdges.Count == 2)
				{
					HalfEdge hpe1 = edge.HalfEdges[0];
					HalfEdge hpe2 = edge.HalfEdges[1];
					if (hpe1.Vertex != hpe2.Vertex)
					{
						hpe1.m_opposed = hpe2;
						hpe2.m_opposed = hpe1;
					}
					else
					{
						hpe1.Vertex.m_halfEdge = hpe1;
					}
				}
				else
				{
					foreach (HalfEdge currentHalfEdge in edge.HalfEdges)
					{
						currentHalfEdge.Vertex.m_halfEdge = currentHalfEdge;
					}
				}
			}
		}

		private bool m_closed;
		private bool Closed { get { return this.m_closed; } }

		private void CloseMesh()
		{
			if (!Closed)
			{
				CloseFace();
				m_closed = true;
				BindHalfEdges();
			}
		}

		public Mesh BuildMash()
		{
			CloseMesh();
			Mesh newMesh = new Mesh();
			int edgeNumber = 0;
			foreach (Edge edge in m_mapEdges.Values)
			{
				edgeNumber += edge.HalfEdges.Count;
			}
			HalfEdge[] halfesges = new HalfEdge[edgeNumber];
			int idx = 0;
			foreach (Edge edge in m_mapEdges.Values)
			{
				foreach (HalfEdge currentHalfEdge in edge.HalfEdges)
				{
					halfesges[idx++] = ((HalfEdge)currentHalfEdge);
				}
			}
			newMesh.m_halfEdges = halfesges;

			if (GenerateEdges)
			{
				newMesh.m_edges = new Edge[m_mapEdges.Values.Count];
				m_mapEdges.Values.CopyTo(newMesh.Edges, 0);
			}
			if (GenerateVertexes)
			{
				ICollection vertexTable = m_mapVertexes.Values;
				newMesh.m_vertexes = new Vertex[vertexTable.Count];
				vertexTable.CopyTo(newMesh.Vertexes, 0);
			}
			if (GenerateFaces)
			{
				newMesh.m_faces = new Face[m_faces.Count];
				m_faces.CopyTo(newMesh.Faces);
			}

			return newMesh;
		}

		private void FixFaceOrientationInAllFaces()
		{
			if (!GenerateVertexes || !GenerateFaces)
			{
				throw new NotSupportedException("Generation vertexes and faces must be activated");
			}
			foreach (Face face in m_faces)
			{
				if (face.Processed == false)
				{
					FixFaceOrientation(face);
				}
			}
		}

		static private void FixFaceOrientation(Face rightFace)
		{
			rightFace.Processed = true;
			Stack facesToVisit = new Stack();
			facesToVisit.Push(rightFace);

			while (facesToVisit.Count > 0)
			{
				Face currentFace = (Face)facesToVisit.Pop();
				foreach (HalfEdge hpe in currentFace)
				{
					if (hpe.Opposed != null)
					{
						Face faceToFix = hpe.Opposed.Face;
						if (!faceToFix.Processed)
						{
							if (hpe.Vertex == hpe.Opposed.Vertex)
							{
								FlipFace(faceToFix);
							}
							faceToFix.Processed = true;
							facesToVisit.Push(faceToFix);
						}
					}
				}
			}
		}

		static private void FlipFace(Face face)
		{
			HalfEdge current = face.HalfEdge;
			Vertex currentVertex = current.Vertex;

			HalfEdge curentNext = current.Next;
			while (curentNext != face.HalfEdge)
			{
				HalfEdge next = curentNext.Next;
				Vertex nextVertex = curentNext.Vertex;
				curentNext.m_next = current;
				curentNext.m_vertex = currentVertex;
				current = curentNext;
				currentVertex = nextVertex;
				curentNext = next;
			}

			curentNext.m_next = current;
			curentNext.m_vertex = currentVertex;
		}

		public void Fix()
		{
			CloseMesh();
			FixFaceOrientationInAllFaces();
		}

#if !PALMDEVICE
		System.Threading.ManualResetEvent m_facesFixedEvent;
		
		private void FixFaceOrientationInSeparateThread()
		{
			m_facesFixedEvent = new System.Threading.ManualResetEvent(false);
			System.Threading.Thread th = new System.Threading.Thread(
				delegate()
				{
					try
					{
						FixFaceOrientationInAllFaces();
					}
					finally
					{
						m_facesFixedEvent.Set();
					}

				}, 10 * 1024 * 1024);
			th.Start();
			m_facesFixedEvent.WaitOne(120 * 1000);
		}
#endif
	}
}
