/*
 * Draws debug line geometry through Direct3D 9: wireframe axis-aligned boxes, and one segment for
 * each normal. Each call builds a temporary dynamic vertex buffer (plus an index buffer for boxes)
 * and binds it to stream 0. It then issues a line-list draw and disposes the buffers before
 * returning. LoadGeometry also sets the device vertex format, so it must run before the draw call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Core.CustomVertices;
using GalmeRel;

namespace VeltaZa.Rendering
{
	public static class PrimitiveRenderer
	{
		private static readonly int m_defaultNormalsStartColor = Color.Red.ToArgb();
		private static readonly int m_defaultNormalsEndColor = Color.DarkRed.ToArgb();
		private const float DEFAULT_NORMALS_SIZE = 50;

		public static void RenderCube(Device device, float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
		{
			RenderCube(device, minX, minY, minZ, maxX, maxY, maxZ, m_defaultNormalsStartColor);
		}

		public static void RenderCube(Device device,
			float minX, float minY, float minZ, float maxX, float maxY, float maxZ, int color)
		{
			// Twelve edges as index pairs. Vertices 0-3 form the top face (y = maxY) and 4-7 the
			// bottom face. Vertex i+4 lies straight below vertex i, so the pairs 0-4 through 3-7
			// are the vertical edges.
			short[] indices = new short[]
								  {
									  0, 1, 
                                      1, 2, 
                                      2, 3, 
                                      3, 0,
                                      0, 4, 
                                      1, 5, 
                                      2, 6, 
                                      3, 7,
                                      4, 5, 
                                      5, 6, 
                                      6, 7, 
                                      7, 4,
								  };

			PositionColoredVertex[] vertices = new PositionColoredVertex[]
				{
					new PositionColoredVertex(minX, maxY, minZ, color),
					new PositionColoredVertex(minX, maxY, maxZ, color),
					new PositionColoredVertex(maxX, maxY, maxZ, color),
					new PositionColoredVertex(maxX, maxY, minZ, color),
					new PositionColoredVertex(minX, minY, minZ, color),
					new PositionColoredVertex(minX, minY, maxZ, color),
					new PositionColoredVertex(maxX, minY, maxZ, color),
					new PositionColoredVertex(maxX, minY, minZ, color)
				};

			VertexBuffer vertexBuffer = LoadGeometry(device, vertices,
			PositionColoredVertex.SizeInBytes, PositionColoredVertex.Format);

			// The final true makes a 16-bit index buffer to match the short indices: 24 indices
			// take 48 bytes.
			IndexBuffer indexBuffer = new IndexBuffer(device,
			sizeof(short) * indices.Length, Usage.Dynamic | Usage.WriteOnly, Pool.Default, true);

			// Offset and size 0 lock the whole buffer; Discard fits because the buffer is dynamic
			// and was just created.
			using (DataStream ds = indexBuffer.Lock(0, 0, LockFlags.Discard | LockFlags.NoSystemLock))
			{
				ds.WriteRange(indices);
				indexBuffer.Unlock();
			}

			device.SetStreamSource(0, vertexBuffer, 0, PositionColoredVertex.SizeInBytes);
			device.Indices = indexBuffer;

			// 24 indices / 2 = 12 line primitives drawn over 8 vertices.
			device.DrawIndexedPrimitives(PrimitiveType.LineList, 0, 0,
				vertices.Length, 0, indices.Length / 2);

			vertexBuffer.Dispose();
			indexBuffer.Dispose();
		}

		private static VertexBuffer LoadGeometry<T>(Device device, T[] vertices,
			int verticesSizeInBytes, VertexFormat vertexFormat) where T : struct
		{
			device.VertexFormat = vertexFormat;

			// The byte size is the per-vertex stride times the count; for example, 8 cube vertices
			// need 8 * PositionColoredVertex.SizeInBytes bytes.
			int vertexArraySize = verticesSizeInBytes*vertices.Length;

			VertexBuffer vertexBuffer = new VertexBuffer(device,
				vertexArraySize, Usage.Dynamic | Usage.WriteOnly, vertexFormat, Pool.Default);

			using (DataStream ds = vertexBuffer.Lock(0, 0, LockFlags.Discard | LockFlags.NoSystemLock))
			{
				ds.WriteRange(vertices);
				vertexBuffer.Unlock();
			}

			return vertexBuffer;
		}

		public static void RenderNormals(Device device, Float3[] normals, Float3[] points,
			Float4x4 world, float normalSize, int startColor, int endColor)
		{
			Float3[] startPoints = points;
			// Each end point is point + normal * normalSize. The loop runs over normals.Length, so
			// points must hold at least that many entries.
			Float3[] normalEnds = new Float3[normals.Length];

			for (int i = 0; i < normals.Length; i++)
			{
				Float3 result;
				Float3.Multiply(ref normals[i], normalSize, out result);
				Float3.Add(ref startPoints[i], ref result, out normalEnds[i]);
			}

			// Two vertices per normal, start then end, so entries 2i and 2i+1 form one line and
			// the primitive count equals normals.Length.
			PositionColoredVertex[] verts = new PositionColoredVertex[normals.Length*2];

			for (int i = 0; i < normals.Length; i++)
			{
				int doubleInd = i*2;
				verts[doubleInd] = new PositionColoredVertex(startPoints[i].X,
					startPoints[i].Y, startPoints[i].Z, startColor);
				verts[doubleInd + 1] = new PositionColoredVertex(normalEnds[i].X,
					normalEnds[i].Y, normalEnds[i].Z, endColor);
			}

			VertexBuffer vertexBuffer = LoadGeometry(device, verts,
				PositionColoredVertex.SizeInBytes, PositionColoredVertex.Format);

			device.SetStreamSource(0, vertexBuffer, 0, PositionColoredVertex.SizeInBytes);
			device.DrawPrimitives(PrimitiveType.LineList, 0, normals.Length);

			vertexBuffer.Dispose();
		}
	}
}
