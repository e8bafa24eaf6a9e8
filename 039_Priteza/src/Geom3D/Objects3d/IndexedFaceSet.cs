/*
 * Holds a triangle mesh as parallel lists of vertex positions, optional per-vertex normals and
 * optional texture coordinates, plus a flat index list read three at a time as triangles. Geometry
 * grows by appending vertices and then triangles whose indices are offset by the vertex count at
 * that moment, so every append keeps the index list pointing into the shared vertex list. Normals
 * and texture coordinates are added only when their list exists, and are added in the same
 * per-vertex order as the positions. Meshes can be rebuilt through MeshBuilder, mirrored,
 * transformed, and saved to or loaded from a versioned binary stream.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D.Objects3d.HalfEdges;
using Priteza.Geom3D.Objects3d.VRML;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom3D.Objects3d
{
	public class IndexedFaceSet : Geometry3D
	{
		/// <summary>
		/// Starts with empty position and index lists and with both normal and texture coordinate
		/// lists present.
		/// </summary>
		public IndexedFaceSet()
			: this(true)
		{
		}

		/// <summary>
		/// Positions, normals and texture coordinates are appended in order, and the second mesh's
		/// indices are shifted by the first mesh's vertex count; with 8 vertices in faceset1, index
		/// 2 of faceset2 becomes 10. The texture list is dropped only when neither input has one.
		/// </summary>
		public static IndexedFaceSet JoinGeometries(IndexedFaceSet faceset1, IndexedFaceSet faceset2)
		{
			IndexedFaceSet result = new IndexedFaceSet();
			result.Coords.AddRange(faceset1.Coords);
			result.Coords.AddRange(faceset2.Coords);

			result.Indexes.AddRange(faceset1.Indexes);
			int startIndex = faceset1.Coords.Count;
			for (int i = 0; i < faceset2.Indexes.Count; i++)
			{
				int indx = faceset2.Indexes[i];
				indx += startIndex;
				result.Indexes.Add(indx);
			}

			result.Normals.AddRange(faceset1.Normals);
			result.Normals.AddRange(faceset2.Normals);
			if (faceset1.TexCoords != null)
			{
				result.TexCoords.AddRange(faceset1.TexCoords);
			}
			if (faceset2.TexCoords != null)
			{
				result.TexCoords.AddRange(faceset2.TexCoords);
			}
			if (faceset1.TexCoords == null && faceset2.TexCoords == null)
			{
				result.SetTexCoords(null);
			}
			return result;
		}

		public IndexedFaceSet(SingleIndexedfaceSet sifs) : this(sifs, true)
		{
		}

		private Int32Collection m_indexes = new Int32Collection();
		private Point3DFCollection m_coords = new Point3DFCollection();
		private Vector3DFCollection m_normals;
		private Point2DFCollection m_texCoords;

		/// <summary>
		/// Copies the source lists into this mesh's own collections, attaches the source mesh, and
		/// then calls MakeDoubleside with the given AllowDoubleSide setting.
		/// </summary>
		public IndexedFaceSet(SingleIndexedfaceSet sifs, bool allowDoubleSide)
		{
			AllowDoubleSide = allowDoubleSide;
			m_coords.AddRange(sifs.Coords);
			m_indexes.AddRange(sifs.Triangles);
			if (sifs.Normals != null)
			{
				m_normals = new Vector3DFCollection();
				m_normals.AddRange(sifs.Normals);
			}
			else
			{
				m_normals = null;
			}
			if (sifs.TexCoords != null)
			{
				m_texCoords = new Point2DFCollection();
				m_texCoords.AddRange(sifs.TexCoords);
			}
			else
			{
				m_texCoords = null;
			}
			SetMesh(sifs.Mesh);
			MakeDoubleside();
		}

		/// <summary>
		/// Written as the first value of every saved stream; loading also accepts versions 3 and 4.
		/// </summary>
		private const int BINARY_VERSION = 5;

		/// <summary>
		/// Keeps the passed collections by reference, so later edits through either this mesh or
		/// the caller affect both.
		/// </summary>
		public IndexedFaceSet(Point3DFCollection coords, Int32Collection indexes, Vector3DFCollection normals, Point2DFCollection texCoords)
		{
			m_indexes = indexes;
			m_coords = coords;
			m_normals = normals;
			m_texCoords = texCoords;
		}

		public IndexedFaceSet(Point3DFCollection coords, Int32Collection indexes, Vector3DFCollection normals, Point2DFCollection texCoords, bool allowDoubleSide)
		{
			m_indexes = indexes;
			m_coords = coords;
			m_normals = normals;
			m_texCoords = texCoords;
			AllowDoubleSide = allowDoubleSide;
		}

		/// <summary>
		/// The mesh is attached only for the InitFromMesh call and is detached straight after it.
		/// </summary>
		public IndexedFaceSet(Mesh mesh, bool useTexCoords) : this(useTexCoords)
		{
			SetMesh(mesh);
			InitFromMesh(true, null);
			SetMesh(null);
		}

		public IndexedFaceSet(Mesh mesh, bool useTexCoords, bool allowDoubleSide) : this(useTexCoords)
		{
			AllowDoubleSide = allowDoubleSide;
			SetMesh(mesh);
			InitFromMesh(true, null);
			SetMesh(null);
		}

		/// <summary>
		/// Same as the other mesh constructors, but passes a smoothing angle to InitFromMesh
		/// instead of null.
		/// </summary>
		public IndexedFaceSet(Mesh mesh, bool useTexCoords, bool allowDoubleSide, double smoothAngleNormals) : this(useTexCoords)
		{
			AllowDoubleSide = allowDoubleSide;
			SetMesh(mesh);
			InitFromMesh(true, smoothAngleNormals);
			SetMesh(null);
		}

		/// <summary>
		/// Passing false for calculateNormals is what FixFaceOrientation uses to keep the normals
		/// supplied to MeshBuilder.
		/// </summary>
		public IndexedFaceSet(Mesh mesh, bool useTexCoords, bool allowDoubleSide, bool calculateNormals) : this(useTexCoords)
		{
			AllowDoubleSide = allowDoubleSide;
			SetMesh(mesh);
			InitFromMesh(calculateNormals, null);
			SetMesh(null);
		}

		public IndexedFaceSet(bool texCoords)
			: this(texCoords, true)
		{
		}

		/// <summary>
		/// A false flag leaves that list null, and the Add and AddRectangle methods then skip that
		/// attribute.
		/// </summary>
		public IndexedFaceSet(bool texCoords, bool normals)
		{
			m_texCoords = texCoords ? new Point2DFCollection() : null;
			m_normals = normals ? new Vector3DFCollection() : null;
		}

		public override Int32Collection Indexes
		{
			get { return m_indexes; }
		}

		public override void SetIndexes(Int32Collection indexes)
		{
			m_indexes = indexes;
		}

		public override Point3DFCollection Coords
		{
			get { return m_coords; }
		}

		public override void SetCoords(Point3DFCollection coords)
		{
			m_coords = coords;
		}

		public override Vector3DFCollection Normals
		{
			get { return m_normals; }
		}

		public override void SetNormals(Vector3DFCollection normals)
		{
			m_normals = normals;
		}

		public override Point2DFCollection TexCoords
		{
			get { return m_texCoords; }
		}

		public override void SetTexCoords(Point2DFCollection texCoords)
		{
			m_texCoords = texCoords;
		}

		/// <summary>
		/// The offset is read before the new positions are appended; with 10 existing vertices, an
		/// index 3 in geom becomes 13. Normals and texture coordinates are appended only when both
		/// meshes have them.
		/// </summary>
		public void Add(Geometry3D geom)
		{
			int start = Coords.Count;
			foreach (int tri in geom.Indexes)
			{
				Indexes.Add(tri + start);
			}
			Coords.AddRange(geom.Coords);
			if (Normals != null && geom.Normals != null)
			{
				Normals.AddRange(geom.Normals);
			}
			if (TexCoords != null && geom.TexCoords != null)
			{
				TexCoords.AddRange(geom.TexCoords);
			}
		}

		/// <summary>
		/// Same as Add, but any texture coordinates of geom are ignored.
		/// </summary>
		public void AddGeometryWithoutTextureCoords(Geometry3D geom)
		{
			int start = Coords.Count;
			foreach (int tri in geom.Indexes)
			{
				Indexes.Add(tri + start);
			}
			Coords.AddRange(geom.Coords);
			if (Normals != null && geom.Normals != null)
			{
				Normals.AddRange(geom.Normals);
			}
		}

		/// <summary>
		/// Transforms the corner points of the untransformed box and takes their extremes, so a
		/// rotated mesh gets an axis-aligned box that can be larger than the tight one. The
		/// identity case returns a clone so the caller may change it freely.
		/// </summary>
		public override BoundingBox GetBoundingBox(ITransform3D transform)
		{
			BoundingBox bbox = GetAABoundingBox();
			if (!transform.IsIdentity())
			{
				BoundingBox result = null;
				foreach (Point3D p in bbox.CornerPoints)
				{
					Point3D pp = transform.Transform(p);
					if (result == null)
					{
						result = new BoundingBox
						{
							MinX = pp.X,
							MinY = pp.Y,
							MinZ = pp.Z,
							MaxX = pp.X,
							MaxY = pp.Y,
							MaxZ = pp.Z,
						};
					}
					else result.Add(pp);
				}
				return result;
			}
			else
			{
				return (BoundingBox)bbox.Clone();
			}
		}
		/// <summary>
		/// An empty mesh yields a default-constructed box. Otherwise the first vertex seeds both
		/// minimum and maximum before the scan.
		/// </summary>
		private BoundingBox GetAABoundingBox()
		{
			BoundingBox result = new BoundingBox();

			// get the Bounding Volume : minX, minY,minZ , maxX, maxY, maxZ
			if (Coords.Count == 0) return result;
			Point3DF p = Coords[0];
			result.MinX = p.X; result.MinY = p.Y; result.MinZ = p.Z;
			result.MaxX = p.X; result.MaxY = p.Y; result.MaxZ = p.Z;

			for (int index2 = 0; index2 < Coords.Count; index2++)
			{
				p = Coords[index2];
				if (result.MinX > p.X)
				{
					result.MinX = p.X;
				}
				if (result.MinY > p.Y)
				{
					result.MinY = p.Y;
				}
				if (result.MinZ > p.Z)
				{
					result.MinZ = p.Z;
				}

				if (result.MaxX < p.X)
				{
					result.MaxX = p.X;
				}
				if (result.MaxY < p.Y)
				{
					result.MaxY = p.Y;
				}
				if (result.MaxZ < p.Z)
				{
					result.MaxZ = p.Z;
				}
			}
			return result;
		}

		/// <summary>
		/// Translation is applied before scaling; x = 2 with translateX = 1 and scaleX = 3 gives 9.
		/// Normals are left unchanged.
		/// </summary>
		public void Transfrom(float translateX, float translateY, float translateZ, float scaleX, float scaleY, float scaleZ)
		{
			for (int i = 0; i < Coords.Count; i++)
			{
				Point3DF p = Coords[i];

				p.X = scaleX * (p.X + translateX);
				p.Y = scaleY * (p.Y + translateY);
				p.Z = scaleZ * (p.Z + translateZ);
				Coords[i] = p;
			}
		}


		public void AddRectangle(Point3D p1, Point3D p2, Point3D p3, Point3D p4, SizeF textureSize)
		{
			// Passes rotateTexture as true, so the U axis is turned within the rectangle's plane.
			AddRectangle(p1, p2, p3, p4, true, AffineTransform.BuildUVTransform(0, 0, textureSize.Width, -textureSize.Height));
		}

		public void AddRectangle(Point3D p1, Point3D p2, Point3D p3, Point3D p4, bool rotateTexture, AffineTransform uvTransform)
		{
			// The face normal comes from (p2 - p1) x (p3 - p1); collinear points fail to normalize
			// and the whole rectangle is skipped.
			Vector3D v = (p2 - p1).VectorProduct(p3 - p1);
			if (!v.Normalize()) return;
			if (Normals != null)
			{
				Vector3DF n = new Vector3DF(v);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
			}
			if (TexCoords != null)
			{
				// Texture coordinates are the corners projected onto a plane through p1 whose axes
				// are the edge p1 to p2, or that edge crossed with the normal when rotateTexture
				// is set, and the in-plane perpendicular to it.
				Vector3D vv = (p2 - p1);
				if (rotateTexture) vv = vv.VectorProduct(v);
				vv.Normalize();
				Vector3D vv2 = vv.VectorProduct(v);
				vv2.Normalize();
				Plane plane = new Plane(new Point3D(p1), vv, vv2);
				TexCoords.Add(new Point2DF(uvTransform.Transform(plane.Project(p1))));
				TexCoords.Add(new Point2DF(uvTransform.Transform(plane.Project(p2))));
				TexCoords.Add(new Point2DF(uvTransform.Transform(plane.Project(p3))));
				TexCoords.Add(new Point2DF(uvTransform.Transform(plane.Project(p4))));
			}
			// Each vertex index is kept at full 32-bit width, so it stays valid past 65535
			// vertices.
			int i1 = Coords.Add(new Point3DF(p1));
			int i2 = Coords.Add(new Point3DF(p2));
			int i3 = Coords.Add(new Point3DF(p3));
			int i4 = Coords.Add(new Point3DF(p4));

			// Splits the quad into triangles (p1, p2, p3) and (p1, p3, p4), so the corners must be
			// given in order around the rectangle.
			Indexes.Add(i1);
			Indexes.Add(i2);
			Indexes.Add(i3);

			Indexes.Add(i1);
			Indexes.Add(i3);
			Indexes.Add(i4);
		}

		public void AddRectangle(Point3D p1, Point3D p2, Point3D p3, Point3D p4, bool rotateTexture, double uvScale, bool addTextureCoords)
		{
			Vector3D v = (p2 - p1).VectorProduct(p3 - p1);
			if (!v.Normalize()) return;
			if (Normals != null)
			{
				Vector3DF n = new Vector3DF(v);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
			}
			// Projected plane distances are divided by uvScale; a corner 2 units along U with
			// uvScale 0.5 gets u = 4, so one texture repeat spans uvScale units.
			if (addTextureCoords && TexCoords != null)
			{
				Vector3D vv = (p2 - p1);
				if (rotateTexture) vv = vv.VectorProduct(v);
				vv.Normalize();
				Vector3D vv2 = vv.VectorProduct(v);
				vv2.Normalize();
				Plane plane = new Plane(new Point3D(p1), vv, vv2);
				TexCoords.Add(new Point2DF(((Vector2D)plane.Project(p1) / uvScale).GetPoint()));
				TexCoords.Add(new Point2DF(((Vector2D)plane.Project(p2) / uvScale).GetPoint()));
				TexCoords.Add(new Point2DF(((Vector2D)plane.Project(p3) / uvScale).GetPoint()));
				TexCoords.Add(new Point2DF(((Vector2D)plane.Project(p4) / uvScale).GetPoint()));
			}
			int i1 = Coords.Add(new Point3DF(p1));
			int i2 = Coords.Add(new Point3DF(p2));
			int i3 = Coords.Add(new Point3DF(p3));
			int i4 = Coords.Add(new Point3DF(p4));

			Indexes.Add(i1);
			Indexes.Add(i2);
			Indexes.Add(i3);

			Indexes.Add(i1);
			Indexes.Add(i3);
			Indexes.Add(i4);
		}

		public void AddRectangle(Point3D p1, Point3D p2, Point3D p3, Point3D p4, double uvScale)
		{
			AddRectangle(p1, p2, p3, p4, false, uvScale, true);
		}

		public void AddRectangle(Point3D p1, Point3D p2, Point3D p3, Point3D p4, bool rotateTexture, double uvScale)
		{
			AddRectangle(p1, p2, p3, p4, rotateTexture, uvScale, true);
		}

		/// <summary>
		/// Corners p1 to p4 get UV (0,0), (0,1), (1,1), (1,0), so one copy of the texture covers
		/// the quad whatever its size. Unlike AddRectangle, a degenerate quad is still added.
		/// </summary>
		public void AddRectangleWithStretchTexture(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
		{
			Vector3D v = (p2 - p1).VectorProduct(p3 - p1);
			if (Normals != null)
			{
				v.Normalize();
				Vector3DF n = new Vector3DF(v);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
			}

			if (TexCoords != null)
			{
				TexCoords.Add(new Point2DF(0, 0));
				TexCoords.Add(new Point2DF(0, 1));
				TexCoords.Add(new Point2DF(1, 1));
				TexCoords.Add(new Point2DF(1, 0));
			}
			int i1 = Coords.Add(new Point3DF(p1));
			int i2 = Coords.Add(new Point3DF(p2));
			int i3 = Coords.Add(new Point3DF(p3));
			int i4 = Coords.Add(new Point3DF(p4));

			Indexes.Add(i1);
			Indexes.Add(i2);
			Indexes.Add(i3);

			Indexes.Add(i1);
			Indexes.Add(i3);
			Indexes.Add(i4);
		}

		public void AddTriangle(Point3D p1, Point3D p2, Point3D p3, bool extruded)
		{
			// The normal is taken from the plane through the three points and is normalized only
			// when normals are kept.
			Plane p = new Plane(p1, p2, p3);
			Vector3D v = p.Normal;
			if (Normals != null)
			{
				v.Normalize();
				Vector3DF n = new Vector3DF(v);
				Normals.Add(n);
				Normals.Add(n);
				Normals.Add(n);
			}
			// Extrusion moves the front face back by one v, and the second face below lies at +v,
			// so the two faces sit two v apart.
			if (extruded)
			{
				p1 -= v * 1;
				p2 -= v * 1;
				p3 -= v * 1;
			}

			int i1 = Coords.Add(new Point3DF(p1));
			int i2 = Coords.Add(new Point3DF(p2));
			int i3 = Coords.Add(new Point3DF(p3));

			Indexes.Add(i1);
			Indexes.Add(i2);
			Indexes.Add(i3);

			// The second face reuses the same winding and adds the same normals, so the normal
			// list stays in step with the coords.
			if (extruded)
			{
				if (Normals != null)
				{
					Vector3DF bn = new Vector3DF(v);
					Normals.Add(bn);
					Normals.Add(bn);
					Normals.Add(bn);
				}
				Point3D b1 = p1 + v * 2;
				Point3D b2 = p2 + v * 2;
				Point3D b3 = p3 + v * 2;
				int bi1 = Coords.Add(new Point3DF(b1));
				int bi2 = Coords.Add(new Point3DF(b2));
				int bi3 = Coords.Add(new Point3DF(b3));

				Indexes.Add(bi1);
				Indexes.Add(bi2);
				Indexes.Add(bi3);
			}
		}

		/// <summary>
		/// The UV transform scales by 1 / scale, so one texture unit covers scale units of the
		/// shape; without texture coordinates a null transform is passed.
		/// </summary>
		public void AddShape(Priteza.Geom2D.Shapes.Shape shape, Plane plane, bool reversed, double scale)
		{
			if (TexCoords != null)
				AddShape(shape, plane, reversed, AffineTransform.GetScaleInstance(1 / scale, 1 / scale));
			else
				AddShape(shape, plane, reversed, null);
		}

		public void AddShape(Priteza.Geom2D.Shapes.Shape shape, Plane plane, bool reversed)
		{
			AddShape(shape, plane, reversed, 1d);
		}

		/// <summary>
		/// A transform is required only while texture coordinates are kept, because each new vertex
		/// needs one.
		/// </summary>
		public void AddShape(Priteza.Geom2D.Shapes.Shape shape, Plane plane, bool reversed, AffineTransform uvTransform)
		{
			if (uvTransform == null && TexCoords != null)
			{
				throw new ArgumentNullException("uvTransform");
			}

			// The shape is flattened into rings with the default flatness, each ring is
			// normalised, and the rings are triangulated in 2D.
			RingCollection rings = Priteza.Geom2D.Shapes.Tools.RingTools.ShapeToRings(shape, BaseTool3D.DefaultFlatness);
			foreach (Ring ring in rings)
			{
				ring.Normalise();
			}
			IndexedTriangleCollection igeom = Triangulation.Triangulate(rings);

			// Indices are offset by the vertex count taken before the triangulated points are
			// appended below.
			int indxStart = Coords.Count;
			// Winding is reversed when exactly one of plane.Reversed and reversed is true; when
			// both are true they cancel and the triangulation order is kept.
			bool reverse = plane.Reversed ^ reversed;
			foreach (IndexedTriangle itri in igeom)
			{
				Indexes.Add(itri.P1 + indxStart);
				if (reverse)
				{
					Indexes.Add(itri.P3 + indxStart);
					Indexes.Add(itri.P2 + indxStart);
				}
				else
				{
					Indexes.Add(itri.P2 + indxStart);
					Indexes.Add(itri.P3 + indxStart);
				}
			}
			// The normal is negated for reversed only, independent of plane.Reversed.
			Vector3D v3 = (reversed ? -1 : +1) * plane.Normal;
			foreach (Point2D p in igeom.Points)
			{
				Coords.Add(new Point3DF(plane.TransformTo3D(p)));
				if (Normals != null)
				{
					Normals.Add(new Vector3DF(v3));
				}
				if (TexCoords != null && uvTransform != null)
				{
					TexCoords.Add(new Point2DF(uvTransform.Transform(p)));
				}
			}
		}

		/// <summary>
		/// The identity check is by reference, so other identity transforms still run the loop.
		/// Normals are indexed with the vertex index, which expects one normal per vertex.
		/// </summary>
		public override void ApplyTransform(ITransform3D transform)
		{
			if (ReferenceEquals(transform, IdentityTransform.Instance)) return;
			for (int i = 0; i < Coords.Count; i++)
			{
				Coords[i] = transform.Transform(Coords[i]);
				if (Normals != null && Normals.Count > 0)
				{
					Normals[i] = transform.Transform(Normals[i]);
				}
			}
		}

		/// <summary>
		/// Rescales each normal to unit length; like ApplyTransform it walks the vertex count and
		/// expects one normal per vertex.
		/// </summary>
		public override void Normalize()
		{
			if (Normals == null || Normals.Count == 0) return;

			for (int i = 0; i < Coords.Count; i++)
			{
				Vector3DF n = Normals[i];
				n.Normalize();
				Normals[i] = n;
			}
		}

		public void AddTexCoords(Point2DFCollection coords)
		{
			if (TexCoords == null)
			{
				m_texCoords = new Point2DFCollection();
			}
			TexCoords.AddRange(coords);

		}
		/// <summary>
		/// Replaces any existing texture list with one copy of p for each current vertex.
		/// </summary>
		public void AddTexCoords(Point2D p)
		{
			m_texCoords = new Point2DFCollection();
			for (int i = 0; i < Coords.Count; i++)
			{
				TexCoords.Add(new Point2DF(p));
			}
		}
		public void RemoveTexCoords()
		{
			m_texCoords = null;
		}

		/// <summary>
		/// Replaces the texture list with each vertex projected onto plane and then mapped through
		/// uvTransform.
		/// </summary>
		public void AddTexCoords(Plane plane, AffineTransform uvTransform)
		{
			m_texCoords = new Point2DFCollection();

			foreach (Point3DF p in Coords)
			{
				Point2D p1 = plane.Project(p);
				TexCoords.Add(new Point2DF(uvTransform.Transform(p1)));
			}
		}

		/// <summary>
		/// Rebuilds through MeshBuilder with the given smoothing angle and copies the results into
		/// the existing collections, so references others hold to those lists stay valid. The
		/// double-sided copy is undone first and IsDoubleSided is taken from the rebuilt mesh.
		/// </summary>
		public override void RebuildNormals(double smoothAngleNormals)
		{
			Point2DF[] tc = null;
			if (TexCoords != null)
			{
				tc = TexCoords.ToArray();
			}
			if (IsDoubleSided)
			{
				UndoDoubleside();
			}
			IndexedFaceSet ifs = new IndexedFaceSet(MeshBuilder.BuildMesh((int[])Indexes,
				Coords.ToArray(), tc),
				TexCoords != null, AllowDoubleSide, smoothAngleNormals);


			Indexes.Clear();
			Indexes.AddRange(ifs.Indexes);
			Coords.Clear();
			Coords.AddRange(ifs.Coords);
			if (Normals != null)
			{
				Normals.Clear();
				Normals.AddRange(ifs.Normals);
			}
			if (TexCoords != null)
			{
				TexCoords.Clear();
				TexCoords.AddRange(ifs.TexCoords);
			}
			IsDoubleSided = ifs.IsDoubleSided;
		}

		public void FixTrianglesOrientation()
		{
			if (Indexes.Count < 3) return;
			// Only the first triangle is compared against the normal of its first vertex; when they
			// disagree every triangle is flipped together.
			Point3DF c1 = Coords[Indexes[0]];
			Point3DF c2 = Coords[Indexes[1]];
			Point3DF c3 = Coords[Indexes[2]];
			Vector3DF v1 = new Vector3DF(c1, c2);
			Vector3DF v2 = new Vector3DF(c2, c3);
			Vector3DF v3 = v1.VectorProduct(v2);
			v3.Normalize();
			// This reads the normal without checking for null or empty.
			Vector3DF n = new Vector3DF(Normals[Indexes[0]]);
			n.Normalize();
			if (v3 * n < 0)
			{
				FlipTriangles();
			}
		}

		/// <summary>
		/// Needs normals to orient faces; the rebuild passes them to MeshBuilder and asks for no
		/// recalculation.
		/// </summary>
		public override void FixFaceOrientation()
		{
			if (IsDoubleSided)
			{
				UndoDoubleside();
			}
			if (Normals == null || Normals.Count == 0) return;
			IndexedFaceSet ifs = new IndexedFaceSet(MeshBuilder
				.BuildMesh(Indexes, Coords, Normals, TexCoords),
				TexCoords != null, AllowDoubleSide, false
				);

			Indexes.Clear();
			Indexes.AddRange(ifs.Indexes);
			Coords.Clear();
			Coords.AddRange(ifs.Coords);
			Normals.Clear();
			Normals.AddRange(ifs.Normals);
			if (TexCoords != null)
			{
				TexCoords.Clear();
				TexCoords.AddRange(ifs.TexCoords);
			}
			IsDoubleSided = ifs.IsDoubleSided;
		}


		/// <summary>
		/// Negates U and/or V; with both flags false nothing changes.
		/// </summary>
		public void FlipTexCoords(bool flipX, bool flipY)
		{
			if (TexCoords == null) return;
			if (flipX || flipY)
			{
				for (int i = 0; i < TexCoords.Count; i++)
				{
					Point2DF c = TexCoords[i];
					if (flipX)
						c.X *= -1;
					if (flipY)
						c.Y *= -1;
					TexCoords[i] = c;
				}
			}
		}

		/// <summary>
		/// Mirroring across X reverses handedness, so the winding is swapped as well to keep
		/// triangles facing the same way as their mirrored normals.
		/// </summary>
		public void FlipCoords()
		{
			for (int i = 0; i < Coords.Count; i++)
			{
				Point3DF c = Coords[i];
				c.X *= -1;
				Coords[i] = c;
			}
			if (Normals != null)
			{
				for (int i = 0; i < Normals.Count; i++)
				{
					Vector3DF nv = Normals[i];
					nv.X *= -1;
					Normals[i] = nv;
				}
			}
			FlipTriangles();
		}

		/// <summary>
		/// Swaps the second and third index of each triangle, which reverses its winding; it
		/// expects the index count to be a multiple of three.
		/// </summary>
		public void FlipTriangles()
		{
			for (int i = 0; i < Indexes.Count; i += 3)
			{
				int i1 = Indexes[i + 1];
				int i2 = Indexes[i + 2];
				Indexes[i + 1] = i2;
				Indexes[i + 2] = i1;
			}
		}

		/// <summary>
		/// Reverses winding and negates normals together, so lighting stays consistent with the new
		/// front side.
		/// </summary>
		public void FlipFaces()
		{
			FlipTriangles();
			for (int i = 0; i < Normals.Count; i++)
			{
				Normals[i] *= -1;
			}
		}

		/// <summary>
		/// Negates normals only; the winding is left as is.
		/// </summary>
		public void FlipNormals()
		{
			for (int i = 0; i < Normals.Count; i++)
			{
				Normals[i] *= -1;
			}
		}

		/// <summary>
		/// Each flip mirrors the mesh, and the winding swap below runs only when an odd number of
		/// axes is flipped.
		/// </summary>
		public void Flip(bool flipX, bool flipY, bool flipZ)
		{
			for (int i = 0, n = Coords.Count; i < n; i++)
			{
				Point3DF c = Coords[i];
				if (flipX)
					c.X = -c.X;
				if (flipY)
					c.Y = -c.Y;
				if (flipZ)
					c.Z = -c.Z;
				Coords[i] = c;
			}
			if (Normals != null)
			{
				for (int i = 0, n = Normals.Count; i < n; i++)
				{
					Vector3DF v = Normals[i];
					if (flipX)
						v.X = -v.X;
					if (flipY)
						v.Y = -v.Y;
					if (flipZ)
						v.Z = -v.Z;
					Normals[i] = v;
				}
			}
			// With flipX and flipY both set the XOR is false, because two mirrors make a rotation
			// that keeps winding.
			if (flipX ^ flipY ^ flipZ)
			{
				for (int i = 0, n = Indexes.Count; i < n; i += 3)
				{
					int i2 = Indexes[i + 1];
					Indexes[i + 1] = Indexes[i + 2];
					Indexes[i + 2] = i2;
				}
			}
		}

		//INPUT OUTPUT
		public void SaveToFile(string fileName)
		{
			// The stream is disposed by SaveToStream's BinaryWriter, which closes the file.
			SaveToStream(System.IO.File.OpenWrite(fileName));
		}

		/// <summary>
		/// Writes, in order: version, texture flag, positions, indices, texture coordinates if
		/// present, then normals. ReadFromStream reads in the same order. A mesh without normals
		/// gets an empty list, so an empty collection is written.
		/// </summary>
		public void SaveToStream(System.IO.Stream stream)
		{
			using (BinaryWriter bw = new BinaryWriter(stream))
			{
				bw.Write(BINARY_VERSION);
				bw.Write((TexCoords != null));
				Coords.WriteTo(bw, IsDoubleSided);
				Indexes.WriteTo(bw, IsDoubleSided);
				if (TexCoords != null) TexCoords.WriteTo(bw, IsDoubleSided);
				if (Normals == null)
				{
					m_normals = new Vector3DFCollection();
				}
				Normals.WriteTo(bw, IsDoubleSided);
			}
		}

		public static IndexedFaceSet ReadFromFile(string fileName)
		{
			return ReadFromFile(fileName, true);
		}

		public static IndexedFaceSet ReadFromFile(string fileName, bool allowDoubleSide)
		{
			using (FileStream fs = System.IO.File.OpenRead(fileName))
			{
				return ReadFromStream(fs, allowDoubleSide);
			}
		}

		public static IndexedFaceSet ReadFromStream(System.IO.Stream stream)
		{
			return ReadFromStream(stream, true);
		}

		/// <summary>
		/// Returns null for versions other than 3, 4 and 5. Version 3 stores 16-bit indices that
		/// are widened, and normals are read only in version 5. When none are read, the mesh is
		/// rebuilt through MeshBuilder; otherwise the lists are used directly and MakeDoubleside is
		/// applied.
		/// </summary>
		public static IndexedFaceSet ReadFromStream(System.IO.Stream stream, bool allowDoubleSide)
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				int bVersion = br.ReadInt32();
				if (bVersion != BINARY_VERSION && bVersion != 3 && bVersion != 4)
				{
					return null;
				}
				bool useTexCoords = br.ReadBoolean();
				Point3DFCollection coords = new Point3DFCollection();
				coords.ReadFrom(br);

				Int32Collection indexArray = new Int32Collection();
				if (bVersion == 3)
				{
					//old bin version with 16-bit indexes
					UInt16Collection uint16Array = new UInt16Collection();
					uint16Array.ReadFrom(br);
					foreach (ushort eu in uint16Array)
					{
						indexArray.Add(eu);
					}
				}
				else indexArray.ReadFrom(br);//Int32

				Point2DF[] texCoords = null;
				Point2DFCollection t = null;
				if (useTexCoords)
				{
					t = new Point2DFCollection();
					t.ReadFrom(br);
					texCoords = t.ToArray();
				}

				Vector3DFCollection normals = new Vector3DFCollection();
				if (bVersion == BINARY_VERSION) normals.ReadFrom(br);

				IndexedFaceSet spf;
				if (normals.Count == 0)
				{
					spf = new IndexedFaceSet(
						MeshBuilder.BuildMesh(indexArray.ToArray(),
									 coords.ToArray(),
									 texCoords),
						useTexCoords,
						allowDoubleSide);
				}
				else
				{
					spf = new IndexedFaceSet(coords, indexArray, normals, t);
					spf.AllowDoubleSide = allowDoubleSide;
					spf.MakeDoubleside();
				}

				return spf;
			}
		}

		public override Geometry3D Clone()
		{
			return (IndexedFaceSet)DeepClone();
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new IndexedFaceSet(this, mapDict);
		}

		/// <summary>
		/// Each present list is copied into a new collection, so appending to the clone leaves the
		/// source lists untouched; null lists stay null.
		/// </summary>
		private IndexedFaceSet(IndexedFaceSet s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			if (s.m_coords != null)
			{
				m_coords = new Point3DFCollection();
				m_coords.AddRange(s.m_coords);
			}

			if (s.m_indexes != null)
			{
				m_indexes = new Int32Collection();
				m_indexes.AddRange(s.m_indexes);
			}

			if (s.m_normals != null)
			{
				m_normals = new Vector3DFCollection();
				m_normals.AddRange(s.m_normals);
			}

			if (s.m_texCoords != null)
			{
				m_texCoords = new Point2DFCollection();
				m_texCoords.AddRange(s.m_texCoords);
			}
		}

	}
}
