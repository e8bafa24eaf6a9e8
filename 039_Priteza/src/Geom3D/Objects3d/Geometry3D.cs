/*
 * Abstract base for triangle geometry whose subclasses own the index, coordinate, normal and
 * texture-coordinate lists; the shared code here works on those lists for double-siding, plane
 * projection and sectioning, cut-level search, compaction and stretching. Triangles are read as
 * consecutive triples in Indexes that point into Coords, Normals and TexCoords at the same
 * position. A double-sided geometry keeps its back side as the second half of every list, so
 * MakeDoubleside and UndoDoubleside rely on those halves staying aligned between calls. An
 * optional half-edge Mesh can feed the flat lists through InitFromMesh, and CalculateProjection
 * attaches a temporary one when none is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;

using Priteza.Datamodel.Details.Common;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d.HalfEdges;

namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// Summary description for Geometry3D.
	/// </summary>
	[Serializable]
	public abstract class Geometry3D : DeepCloneable
	{
		/// <summary>
		/// Set by MakeDoubleside and cleared by UndoDoubleside; it records that the second half of
		/// each list is the mirrored back side.
		/// </summary>
		private bool m_isDoubleSided = false;
		private bool m_castShadow = true;
		private bool m_receiveShadow = true;
		/// <summary>
		/// When false, MakeDoubleside returns at once, so InitFromMesh leaves the geometry
		/// single-sided.
		/// </summary>
		private bool m_allowDoubleSided = true;
		/// <summary>
		/// Mesh for geometry
		/// </summary>
		/// <remarks>
		/// This mesh PROBABLY has the same indexing as Indexes.
		/// Mesh MUST be REMOVED while saving on DB
		/// </remarks>
		private HalfEdges.Mesh m_mesh;

		/// <summary>
		/// Треугольники, составляющие объект.
		/// </summary>
		public abstract Int32Collection Indexes
		{
			get;
		}

		public abstract void SetIndexes(Int32Collection indexes);

		public abstract Point3DFCollection Coords
		{
			get;
		}

		/// <summary>
		/// RemoveUnusedCoords passes newly built lists here, together with SetNormals and
		/// SetTexCoords.
		/// </summary>
		public abstract void SetCoords(Point3DFCollection coords);

		public abstract Vector3DFCollection Normals
		{
			get;
		}

		public abstract void SetNormals(Vector3DFCollection normals);

		public abstract Point2DFCollection TexCoords
		{
			get;
		}

		public abstract void SetTexCoords(Point2DFCollection texCoords);

		/// <summary>
		/// Определить габаритный параллелепипед объекта.
		/// </summary>
		/// <returns>габаритный параллелепипед.</returns>
		public abstract BoundingBox GetBoundingBox(ITransform3D transform);

		/// <summary>
		/// Произвести преобразование объекта.
		/// </summary>
		/// <param name="transform">преобразование.</param>
		public abstract void ApplyTransform(ITransform3D transform);

		/// <summary>
		/// Сжать размер объекта к его границам.
		/// </summary>
		public abstract void Normalize();

		public abstract Geometry3D Clone();

		/// <summary>
		/// Recalculate normals for geometry
		/// </summary>
		/// <param name="smoothAngleNormals">if angle between neighbour faces less then 2 * radiants smoothAngleNormals we must smooth=false for calculation</param>
		public abstract void RebuildNormals(double smoothAngleNormals);

		public abstract void FixFaceOrientation();

		public void RebuildNormals()
		{
			// Uses π/3, i.e. 60 degrees, as the default smoothing angle.
			RebuildNormals(Math.PI / 3);
		}

		#region others

		/// <summary>
		/// Finds the largest index and reports corruption only when Coords holds more than 10
		/// entries beyond it; e.g. largest index 5 with 20 coordinates gives 20 − 5 = 15 &gt; 10,
		/// so true. With empty Indexes the largest index stays 0.
		/// </summary>
		public bool IsCoruptedGeometry()
		{
			Int32 maxIndex = 0;
			for (int j = 0; j < Indexes.Count; j++)
			{
				if (maxIndex < Indexes[j])
					maxIndex = Indexes[j];
			}
			bool isCorrupted = false;
			if (Coords.Count > maxIndex)
				if (Coords.Count - maxIndex > 10)		// dummy vertex
					isCorrupted = true;
			return isCorrupted;
		}

		#endregion others


		#region properties

		public bool CastShadow
		{
			get { return m_castShadow; }
			set { m_castShadow = value; }
		}

		public bool ReceiveShadow
		{
			get { return m_receiveShadow; }
			set { m_receiveShadow = value; }
		}

		/// <summary>
		/// Является ли объект двусторонним?
		/// Двусторонний свет проходит через объект, т.е. объект ничего не затеняет.
		/// </summary>
		public bool IsDoubleSided
		{
			get { return m_isDoubleSided; }
			protected set { m_isDoubleSided = value; }
		}

		/// <summary>
		/// Allow sdoubleside propery for geometry
		/// </summary>
		/// <remarks>
		/// Example for architecture plans
		/// </remarks>
		public bool AllowDoubleSide
		{
			get { return m_allowDoubleSided; }
			set { m_allowDoubleSided = value; }
		}

		/// <summary>
		/// Mesh for geometry
		/// </summary>
		/// <remarks>
		/// This mesh MUST BE REMOVED while saving on DB
		/// </remarks>
		public HalfEdges.Mesh Mesh
		{
			get { return m_mesh; }
			set { m_mesh = value; }
		}

		protected void SetMesh(HalfEdges.Mesh mesh)
		{
			m_mesh = mesh;
		}

		/// <summary>
		/// Mesh must already be set. Normals are computed on the mesh first, and the mesh's default
		/// overload is used when no angle is given. The flat lists are then cleared and refilled by
		/// CalculateIndexes, Indexes is rebuilt from each face's half-edge indexes in face order,
		/// and the back side is appended last.
		/// </summary>
		protected void InitFromMesh(bool calculateNormals = true, double? smoothAngleNormals = null)
		{
			if (calculateNormals)
			{
				if (smoothAngleNormals == null)
					Mesh.CalculateNormals();
				else
					Mesh.CalculateNormals(smoothAngleNormals.Value);
			}
			Coords.Clear();
			Normals.Clear();
			// TexCoords may be null, so it is cleared only when present and null is passed on to
			// CalculateIndexes.
			TexCoords?.Clear();
			Mesh.CalculateIndexes(Coords, Normals, TexCoords);
			Indexes.Clear();
			foreach (HalfEdges.Face face in Mesh.Faces)
			{
				foreach (HalfEdges.HalfEdge halfEdge in face)
				{
					Indexes.Add(halfEdge.Index);
				}
			}
			MakeDoubleside();
		}

		/// <summary>
		/// Appends a mirrored copy of the whole geometry: coordinates and texture coordinates are
		/// duplicated, normals are negated, and each triangle is re-added shifted by the old
		/// coordinate count with its last two indexes swapped to reverse the winding. Example: with
		/// 4 coordinates, triangle (0,1,2) gains (4,6,5). Indexes is assumed to hold whole triples.
		/// </summary>
		public void MakeDoubleside()
		{
			if (!AllowDoubleSide)
				return;
			// Counts are captured before the loops because every list grows while it is being
			// copied.
			int coordsCount = Coords.Count;
			int indexesCount = Indexes.Count;

			IsDoubleSided = true;
			for (int j = 0; j < coordsCount; j++)
			{
				Coords.Add(Coords[j]);
			}
			if (Normals != null)
			{
				for (int j = 0; j < coordsCount; j++)
				{
					Normals.Add(-Normals[j]);
				}
			}
			if (TexCoords != null)
			{
				for (int j = 0; j < coordsCount; j++)
				{
					TexCoords.Add(TexCoords[j]);
				}
			}
			for (int j = 0; j < indexesCount; j += 3)
			{
				Indexes.Add(coordsCount + Indexes[j + 0]);
				Indexes.Add(coordsCount + Indexes[j + 2]);
				Indexes.Add(coordsCount + Indexes[j + 1]);
			}
		}

		/// <summary>
		/// Removes the second half of each list, which matches the original only if the lists were
		/// exactly doubled by MakeDoubleside and not resized since; e.g. 8 coordinates lose the 4
		/// starting at position 4.
		/// </summary>
		public void UndoDoubleside()
		{
			if (!IsDoubleSided)
				throw new InvalidOperationException();

			Coords.RemoveRange(Coords.Count / 2, Coords.Count / 2);
			if (Normals != null)
				Normals.RemoveRange(Normals.Count / 2, Normals.Count / 2);
			if (TexCoords != null)
				TexCoords.RemoveRange(TexCoords.Count / 2, TexCoords.Count / 2);
			Indexes.RemoveRange(Indexes.Count / 2, Indexes.Count / 2);
			IsDoubleSided = false;
		}

		#endregion properties

		/// <summary>
		/// Without a mesh, works on copies of the lists: it drops the back half when double-sided,
		/// builds a temporary half-edge mesh, computes projection normals, and rewrites the copied
		/// coordinates and normals to the mesh's indexing. The mesh is attached only because
		/// CalculateMeshProjection reads Mesh.Edges, and it is detached before returning. With a
		/// mesh already attached, the current Coords are projected directly and no thinning is
		/// done.
		/// </summary>
		public GeneralPath CalculateProjection(Plane plane)
		{
			if (Mesh == null)
			{
				Point3DFCollection coords = new Point3DFCollection();
				Vector3DFCollection normals = new Vector3DFCollection();

				coords.AddRange(Coords);
				// When Normals is null the normals copy stays empty, so halving it below removes
				// nothing.
				if (Normals != null) normals.AddRange(Normals);

				Int32Collection indexes = new Int32Collection();
				indexes.AddRange(Indexes);
				if (IsDoubleSided)
				{
					coords.RemoveRange(coords.Count / 2, coords.Count / 2);
					normals.RemoveRange(normals.Count / 2, normals.Count / 2);
					indexes.RemoveRange(indexes.Count / 2, indexes.Count / 2);
				}

				HalfEdges.Mesh mesh = HalfEdges.MeshBuilder.BuildMesh(indexes, coords);
				mesh.CalculateNormalsForProjection();
				mesh.CalculateIndexes(coords, normals, null);
				SetMesh(mesh);

				Line2DCollection lines = CalculateMeshProjection(plane, coords);
				// Only large outlines are thinned: segments with squared length below 2 are
				// dropped, then ReduceLines runs three passes.
				if (lines.Count > 1000)
				{
					RemoveSmallLines(lines);
				}
				int iterCount = 0;
				const int maxIterCount = 3;
				while (iterCount++ < maxIterCount)
				{
					ReduceLines(lines);
				}
				// Detaches the temporary mesh so the geometry ends with no mesh, as it began.
				SetMesh(null);

				return lines.ToGeneralPath(false);
			}
			return CalculateMeshProjection(plane, Coords).ToGeneralPath(false);
		}

		/// <summary>
		/// After a removal, j is stepped back so the element that moved into slot j is also tested.
		/// </summary>
		private void RemoveSmallLines(Line2DCollection lines)
		{
			for (int j = 0; j < lines.Count; j++)
			{
				if (lines[j].LengthSqr < 2)
				{
					lines.RemoveAt(j);
					j--;
				}
			}
		}
	  
		/// <summary>
		/// Takes n = lines / 1000 (e.g. 3500 lines gives 3). The counter lets n lines pass; after
		/// that, each line is a candidate and is removed if its squared length is below 7, and only
		/// a removal resets the counter. With fewer than 1000 lines n is 0, so every line is a
		/// candidate.
		/// </summary>
		private void ReduceLines(Line2DCollection lines)
		{
			int n = lines.Count / 1000;
			int counter = 0;
			for (int j = 0; j < lines.Count; j++)
			{
				if (counter == n)
				{
					if (lines[j].LengthSqr < 7)
					{
						counter = 0;
						lines.RemoveAt(j);
					}
				}
				else
				{
					counter++;
				}
			}
		}


		/// <summary>
		/// Works on a new path and returns it, leaving the caller's path unchanged. n = coordinates
		/// / 15000 × 2 with integer division; e.g. 40000 coordinates gives n = 4, and only segments
		/// at counter positions 0 and 1 are copied, so 2 out of every 4 are kept. Close segments
		/// are always copied, and segment kinds other than MoveTo, LineTo and Close are not copied.
		/// </summary>
		public static GeneralPath ReduceGeneralPath(GeneralPath path)
		{
			int n = path.GetNumCoords() / 15000 * 2;
			GeneralPath gp = new GeneralPath();
			PathIterator iter = path.GetPathIterator(null);
			int counter = 0;
			while (!iter.IsDone())
			{
				double[] coords = new double[2];
				PathIteratorSeg seg = iter.CurrentSegment(coords);
				if (counter <= 1)
				{
					if (seg == PathIteratorSeg.MoveTo)
					{
						gp.MoveTo(coords[0], coords[1]);
					}
					else if (seg == PathIteratorSeg.LineTo)
					{
						gp.LineTo(coords[0], coords[1]);
					}


				}
				if (seg == PathIteratorSeg.Close)
				{
					gp.ClosePath();
				}

				counter++;
				if (counter == n) counter = 0;
				iter.Next();
			}
			path = gp;
			return path;
		}

		/// <summary>
		/// Needs Mesh to be set, with vertex indexes that point into the given coords. Each mesh
		/// edge becomes a 2D line unless one of its half-edge normals is more than 0.75π (135
		/// degrees) from the plane normal, it is smooth and both adjacent faces point to the same
		/// side of the plane, either endpoint projects to NaN, or the projected segment has squared
		/// length of 1 or less.
		/// </summary>
		private Line2DCollection CalculateMeshProjection(Plane plane, Point3DFCollection coords)
		{
			Line2DCollection result = new Line2DCollection();
			Vector3DF pnormal = new Vector3DF(plane.Normal);
			foreach (HalfEdges.Edge edge in Mesh.Edges)
			{
				bool verticalFace = false;
				foreach (HalfEdges.HalfEdge halfEdge in edge.HalfEdges)
				{
					if (Math.Abs(halfEdge.Normal.GetAngle(pnormal)) > (Math.PI * 0.75))
					{
						verticalFace = true;
						break;
					}
				}
				if (verticalFace)
				{
					continue;
				}

				if (edge.Smooth)
				{
					Vector3DF normal1 = Vector3DF.Zero;
					edge.HalfEdges[0].Face.CalculateNormal(coords, ref normal1);
					Vector3DF normal2 = Vector3DF.Zero;
					edge.HalfEdges[1].Face.CalculateNormal(coords, ref normal2);
					// Smooth edges read both HalfEdges[0] and HalfEdges[1], so two faces are
					// expected. The product is positive only when both face normals lie on the
					// same side of the plane.
					if (normal1 * pnormal * (normal2 * pnormal) > 0)     // cos.
					{
						continue;
					}
				}
				Point2D p1 = plane.Project(coords[edge.Start.Index]);
				if (Point2D.IsNaN(p1))
				{
					continue;
				}
				Point2D p2 = plane.Project(coords[edge.End.Index]);
				if (Point2D.IsNaN(p2))
				{
					continue;
				}
				if (p1.DistanceSqr(p2) > 1)
				{
					result.Add(p1, p2);
				}

			}
			return result;
		}

		/// <summary>
		/// Projects both end points onto the plane and adds them as one segment.
		/// </summary>
		static void Add(Plane plane, Point3D p1, Point3D p2, Segment2DCollection result)
		{
			result.Add(plane.Project(p1), plane.Project(p2));
		}

		/// <summary>
		/// p0 must be the vertex that is alone on its side of the plane; the segment joins the
		/// crossings of edges p0–p1 and p0–p2.
		/// </summary>
		static void Add(Plane plane, Point3D p0, Point3D p1, Point3D p2, Segment2DCollection result)
		{
			result.Add(plane.Project(plane.Intersect(p0, p1)), plane.Project(plane.Intersect(p0, p2)));
		}

		/// <summary>
		/// Triangulated object intersection by plane.
		/// </summary>
		/// <param name="plane">
		/// Intersection plane.
		/// </param>
		/// <param name="result">
		/// Intersection projection (segments of intersection lines as segment2d)/
		/// </param>
		public void BuildIntersection(Plane plane, Segment2DCollection result)
		{
			// Algorithm:
			// 1. for every triangle perform text
			Vector3D normal = plane.Normal;
			// Each vertex is classified by the sign of its offset from the plane along the normal.
			// A triangle is skipped when the absolute sign sum is 2 or 3; e.g. (1,1,0) touches the
			// plane with one vertex but is skipped. (1,0,0) adds its on-plane edge, (1,−1,0) adds
			// a vertex-to-crossing segment, and (1,1,−1) adds a full crossing segment.
			for (int j = 0; j < Indexes.Count; j += 3)
			{
				Point3DF p1 = Coords[Indexes[j]];
				Point3DF p2 = Coords[Indexes[j + 1]];
				Point3DF p3 = Coords[Indexes[j + 2]];

				Point3D v1 = new Point3D(p1.X, p1.Y, p1.Z);
				Point3D v2 = new Point3D(p2.X, p2.Y, p2.Z);
				Point3D v3 = new Point3D(p3.X, p3.Y, p3.Z);

				int sign1 = Math.Sign(normal * (v1 - plane.BasePoint));
				int sign2 = Math.Sign(normal * (v2 - plane.BasePoint));
				int sign3 = Math.Sign(normal * (v3 - plane.BasePoint));

				if (Math.Abs(sign1 + sign2 + sign3) <= 1)       // =2 or =3 that means all of the points are at the same side of the plane
				{
					// Nonzero signs are 1 or −1, and their bitwise AND is nonzero, so zero here
					// means at least one vertex lies on the plane.
					if ((sign1 & sign2 & sign3) == 0)
					{
						if (sign1 == 0)
						{
							if (sign2 == 0)
							{
								if (sign3 == 0)
								{
									// triangle copplanar
									Add(plane, v1, v2, result);
									Add(plane, v2, v3, result);
									Add(plane, v3, v1, result);
								}
								else
								{
									Add(plane, v1, v2, result);
								}
							}
							else if (sign3 == 0)
							{
								Add(plane, v1, v3, result);
							}
							else
							{
								// The sum check leaves v2 and v3 on opposite sides here, so the
								// segment runs from v1 to the crossing of edge v2–v3.
								Add(plane, v1, plane.Intersect(v2, v3), result);
							}
						}
						else if (sign2 == 0)
						{
							if (sign3 == 0)
							{
								Add(plane, v2, v3, result);
							}
							else
							{
								Add(plane, v2, plane.Intersect(v1, v3), result);
							}
						}
						else
						{
							// sign1, sign2 !=0 and sign3 == 0
							Add(plane, v3, plane.Intersect(v1, v2), result);
						}
					}
					else
					{
						// intersection triangle
						if (sign1 == sign2)
						{
							// Equal signs for v1 and v2 leave v3 alone on its side, so v3 is
							// passed first; the branches below do the same for v2 and v1.
							Add(plane, v3, v1, v2, result);
						}
						else if (sign1 == sign3)
						{
							Add(plane, v2, v1, v3, result);
						}
						else
						{
							Add(plane, v1, v2, v3, result);
						}
					}
				}
			}
		}

		/// <summary>
		/// Pass one gets the z range and the XY box of all points. Pass two puts points below top −
		/// maxCut into fullBBox and groups higher points by exact z into per-level XY boxes. Levels
		/// are sorted, merged, and filtered so that areas grow, and the level with the largest area
		/// step is returned. The method returns 0 when no level is left or the chosen level is
		/// within 0.001 of the top.
		/// </summary>
		public double CalculateCutPlane(double maxCut)
		{
			BoundingBox2D bbox = new BoundingBox2D();
			double minHeight = double.MaxValue;
			double maxHeight = double.MinValue;
			foreach (Point3DF pt in this.Coords)
			{
				double z = pt.Z;
				if (z < minHeight)
				{
					minHeight = z;
				}
				if (z > maxHeight)
				{
					maxHeight = z;
				}
				bbox.Add(new Point2D(pt.X, pt.Y));
			}
			double targetHeight = maxHeight - maxCut;

			double maxLevelNotCut = maxHeight;
			double planeLevel = 0;

			BoundingBox2D fullBBox = new BoundingBox2D();
			Hashtable levelToBBox = new Hashtable();
			foreach (Point3DF pt in Coords)
			{
				double z = pt.Z;
				// maxLevelNotCut equals the top height here, so no point takes this branch.
				if (z > maxLevelNotCut)
				{
					// shadow
				}
				else
				{
					Point2D pt2D = new Point2D(pt.X, pt.Y);
					if (z < targetHeight)
					{
						fullBBox.Add(pt2D);
					}
					else
					{
						BoundingBox2D levelBBox = (BoundingBox2D) levelToBBox[z];
						if (levelBBox == null)
						{
							levelBBox = new BoundingBox2D(pt2D);
							levelToBBox.Add(z, levelBBox);
						}
						levelBBox.Add(pt2D);
					}
				}
			}
			Console.WriteLine("Full bbox area percentage = " + (fullBBox.Area / bbox.Area) * 100);

			int len = 0;
			double[] level = new double[levelToBBox.Count];
			BoundingBox2D[] boxes = new BoundingBox2D[levelToBBox.Count];
			foreach (DictionaryEntry entry in levelToBBox)
			{
				level[len] = (double)entry.Key;
				boxes[len] = (BoundingBox2D)entry.Value;
				len++;
			}
			Array.Sort(level, boxes);

			// sort by level again and build a growing bbox by level. drop less area levels.
			double prevLevel = double.MinValue;
			int next = 0;
			for (int j = 0; j < level.Length; j++)
			{
				// Levels within 0.5 of the first level of their run are merged into that level's
				// box; e.g. 10.0, 10.3, 10.6, 11.2 become 10.0 (with 10.3), 10.6 and 11.2. The
				// first level is never merged because prevLevel starts at double.MinValue, so next
				// − 1 is never −1.
				if (level[j] - prevLevel < .5)
				{
					boxes[next - 1].Add(boxes[j]);
				}
				else
				{
					if (next != j)
					{
						level[next] = level[j];
						boxes[next] = boxes[j];
					}
					prevLevel = level[next];
					next++;
				}
			}
			len = next;
			// drop the levels with smaller bbox
			double oldArea = fullBBox.Area;
			int next2 = 0;
			// Keeps only levels whose box area exceeds fullBBox and every kept level below it, so
			// the kept areas rise strictly.
			for (int j = 0; j < len; j++)
			{
				double area = boxes[j].Area;
				if (area > oldArea)
				{
					if (next2 != j)
					{
						level[next2] = level[j];
						boxes[next2] = boxes[j];
					}
					oldArea = area;
					next2++;
				}
			}
			len = next2;

			if (len == 0)
			{
				return planeLevel;
			}

			// actual cutting part
			int index = 0;
			// minimal increment at the current level
			double maxAreaIncrement = boxes[0].Area - bbox.Area * .85;
			// Level 0 wins unless some step between kept levels exceeds its area minus 85% of the
			// whole XY box area.
			for (int j = 1; j < len; j++)
			{
				double areaNew = boxes[j].Area;
				double areaOld = boxes[j - 1].Area;
				double increment = areaNew - areaOld;
				if (increment > maxAreaIncrement)
				{
					maxAreaIncrement = increment;
					index = j;
				}
			}
			double cutLevel = level[index];

			// A level this close to the top would cut nothing, so 0 is returned instead.
			if ((maxLevelNotCut - cutLevel) < .001)
			{
				return planeLevel;
			}
			return cutLevel;
		}

	  /// <summary>
	  /// Uses the same steps as the other overload, but the band is set by fractions of the total
	  /// height: e.g. z from 0 to 100 with minHeightKoef 0.6 and maxHeightKoef 0.9 puts points
	  /// below 60 into fullBBox, groups 60 to 90 by level, and ignores points above 90. The result
	  /// is the chosen level and its box as one-element arrays, or empty arrays when no level is
	  /// left. There is no near-top check.
	  /// </summary>
	  public void CalculateCutPlane(double minHeightKoef, double maxHeightKoef, out double[] levels, out BoundingBox2D[] boxes)
	  {
	    BoundingBox2D bbox = new BoundingBox2D();
	    double minHeight = double.MaxValue;
	    double maxHeight = double.MinValue;
	    foreach (Point3DF pt in this.Coords)
	    {
	      double z = pt.Z;
	      if (z < minHeight)
	      {
	        minHeight = z;
	      }
	      if (z > maxHeight)
	      {
	        maxHeight = z;
	      }
	      bbox.Add(new Point2D(pt.X, pt.Y));
	    }
      double totalHeight = maxHeight - minHeight;
      double maxLevelNotCut = minHeight + totalHeight * minHeightKoef;
      double minLevelNotCut = minHeight + totalHeight * maxHeightKoef;

      // bbox for geometry below level for not cutting
      BoundingBox2D fullBBox = new BoundingBox2D();
      Hashtable levelToBBox = new Hashtable();
      foreach (Point3DF pt in Coords)
      {
        double z = pt.Z;
        if (z > minLevelNotCut)
        {
          // shadow
        }
        else
        {
          Point2D pt2D = new Point2D(pt.X, pt.Y);
          if (z < maxLevelNotCut)
          {
            fullBBox.Add(pt2D);
          }
          else
          {
            BoundingBox2D levelBBox = (BoundingBox2D)levelToBBox[z];
            if (levelBBox == null)
            {
              levelBBox = new BoundingBox2D(pt2D);
              levelToBBox.Add(z, levelBBox);
            }
            levelBBox.Add(pt2D);
          }
        }
      }
      Console.WriteLine("Full bbox area percentage = " + (fullBBox.Area / bbox.Area) * 100);

      // building of area distribution plot
      int len = 0;
      double[] level = new double[levelToBBox.Count];
      BoundingBox2D[] boxArr = new BoundingBox2D[levelToBBox.Count];
      foreach (DictionaryEntry entry in levelToBBox)
      {
        level[len] = (double)entry.Key;
        boxArr[len] = (BoundingBox2D)entry.Value;
        len++;
      }
      Array.Sort(level, boxArr);

      // sort by level again and build a growing bbox by level. drop less area levels.
      double prevLevel = double.MinValue;
      int next = 0;
      for (int j = 0; j < level.Length; j++)
      {
        if (level[j] - prevLevel < .5)
        {
          boxArr[next - 1].Add(boxArr[j]);
        }
        else
        {
          if (next != j)
          {
            level[next] = level[j];
            boxArr[next] = boxArr[j];
          }
          prevLevel = level[next];
          next++;
        }
      }
      len = next;
      // drop the levels with smaller bbox
      double oldArea = fullBBox.Area;
      int next2 = 0;
      for (int j = 0; j < len; j++)
      {
        double area = boxArr[j].Area;
        if (area > oldArea)
        {
          if (next2 != j)
          {
            level[next2] = level[j];
            boxArr[next2] = boxArr[j];
          }
          oldArea = area;
          next2++;
        }
      }
      len = next2;
      if (len == 0)
      {
        levels = new double[0];
        boxes = new BoundingBox2D[0];
        return;
      }
      
      // actual cutting part
      int index = 0;
      // minimal increment at the current level
      double maxAreaIncrement = boxArr[0].Area - bbox.Area * .85;
      for (int j = 1; j < len; j++)
      {
        double areaNew = boxArr[j].Area;
        double areaOld = boxArr[j - 1].Area;
        double increment = areaNew - areaOld;
        if (increment > maxAreaIncrement)
        {
          maxAreaIncrement = increment;
          index = j;
        }
      }
      levels = new double[1];
      levels[0] = level[index];
      boxes = new BoundingBox2D[1];
      boxes[0] = boxArr[index];
    }

		/// <summary>
		/// Removes unused points based on indexes
		/// </summary>
		public bool RemoveUnusedCoords()
		{
			// Does nothing when every coordinate is referenced. Otherwise it copies the referenced
			// coordinates and normals in their old order and maps each old position to its new
			// one; e.g. used {0,2,4} of 5 maps 0→0, 2→1, 4→2. Indexes is rewritten in place, and
			// the new lists replace the old ones through the setters.
			HashSet<int> hashSetIndexes = new HashSet<int>(Indexes);

			if (!HasUnusedCoords(hashSetIndexes))
				return false;
			Point3DFCollection unusedCoord = new Point3DFCollection();
			Vector3DFCollection unusedNormals = new Vector3DFCollection();
			Point2DFCollection unusedTextures = new Point2DFCollection();

			Dictionary<int, int> indexDictionary = new Dictionary<int, int>();
			for (int i = 0; i < Coords.Count; i++)
			{
				if (hashSetIndexes.Contains(i))
				{
					unusedCoord.Add(Coords[i]);
					indexDictionary.Add(i, unusedCoord.Count - 1);
					// Normals is read at every kept position, so it must be at least as long as
					// Coords.
					unusedNormals.Add(Normals[i]);
					// A texture coordinate is copied only when TexCoords reaches that position, so
					// a shorter texture list stays shorter after the shift.
					if (TexCoords != null && TexCoords.Count > 0)
						if (TexCoords.Count > i)
							unusedTextures.Add(TexCoords[i]);
				}
			}

			for (int i = 0; i < Indexes.Count; i++)
				Indexes[i] = indexDictionary[Indexes[i]];

			SetCoords(unusedCoord);
			SetNormals(unusedNormals);
			SetTexCoords(unusedTextures);

			return false;
		}


		/// <summary>
		/// Returns true at the first coordinate position that no index refers to; index values
		/// beyond Coords do not count.
		/// </summary>
		private bool HasUnusedCoords(HashSet<int> hashSetIndexes)
		{
			for (int i = 0; i < Coords.Count; i++)
				if (!hashSetIndexes.Contains(i))
					return true;
			return false;
		}

	  /// <summary>Stretches the selected geometry.</summary>
	  /// <param name="planePoint">A point off the plane.</param>
	  /// <param name="planeNormal">The normal vector for the plane.</param>
	  /// <param name="magnitude">The magnitude of the stretch.</param>
	  /// <param name="epsilon">Error.</param>
	  /// <remarks>Стретч работает так: если выделена и частично выродилась сторона,
	  /// то как бы построил поднять все выделенные вершины со
	  /// стороны одного указанного направления.</remarks>
	  public void StretchEx(Point3DF planePoint, Vector3DF planeNormal, float magnitude, float epsilon = 0.000001f)
	  {
	    // Null or empty Coords leaves nothing to move.
	    if (Coords == null || Coords.Count == 0)
      {
	      return;
	    }
	    float normLen = planeNormal.Length();
	    // The normal is rescaled only when its length is nonzero and differs from 1 by more than
	    // 0.0001. A zero normal gives a zero dot product, so no point passes the epsilon test.
	    if (Math.Abs(normLen - 1) > 0.0001f && normLen > 0)
	    {
	      planeNormal /= normLen;
	    }
	    for (int i = 0; i < Coords.Count; i++)
	    {
	      Point3DF point = Coords[i];
	      Vector3DF pointVector = new Vector3DF(planePoint, point);
	      // Only points strictly more than epsilon along the normal from planePoint are moved by
	      // magnitude along the normal; points on or behind the plane stay put.
	      if (planeNormal * pointVector > epsilon)
	      {
	        Coords[i] = point + (planeNormal * magnitude);
	      }
	    }
	  }

		/// <summary>Stretches the selected geometry.</summary>
		/// <param name="planePoint">A point off the plane.</param>
		/// <param name="planeNormal">The normal vector for the plane.</param>
		/// <param name="magnitude">The magnitude of the stretch.</param>
		/// <param name="epsilon">Error.</param>
		/// <param name="inPlace">Treat the selected geometry in place.</param>
		/// <param name="updateNormals">True if the normals should be updated.</param>
		/// <returns>The selected geometry.</returns>
		public Geometry3D Stretch(Point3DF planePoint, Vector3DF planeNormal, float magnitude,
			float epsilon = 0.000001f, bool inPlace = true, bool updateNormals = false)
		{
			if (Coords == null)
			{
				throw new ArgumentNullException("Coords");
			}
			// With inPlace false the changes go to Clone(), and this geometry is left as it was.
			Geometry3D retGeom = inPlace ? this : Clone();
			Vector3DF normal = new Vector3DF(planeNormal);
			// A normal that Normalize rejects raises ArgumentException before any point moves.
			if (!normal.Normalize())
			{
				throw new ArgumentException("Invalid normal vector");
			}

			for (int i = 0; i < retGeom.Coords.Count; i++)
			{
				Point3DF point = retGeom.Coords[i];
				// Example: planePoint (0,0,0), normal (0,0,2) scaled to (0,0,1), magnitude 5: a
				// point at z = 3 moves to z = 8, and one at z = 0 stays. Back-side copies hold the
				// same positions as the front, so both halves move together.
				if (new Vector3DF(point - planePoint) * normal > epsilon)
				{
					retGeom.Coords[i] = point + normal * magnitude;
				}
			}
			if (updateNormals)
			{
				// Normals are rebuilt with the default π/3 angle only when requested and when the
				// geometry has a normals list.
				if (retGeom.Normals != null)
				{
					retGeom.RebuildNormals();
				}
			}
			return retGeom;
		}

		/// <summary>Stretches the selected point.</summary>
		/// <param name="planePoint">A point off the plane.</param>
		/// <param name="planeNormal">The normal vector for the plane.</param>
		/// <param name="magnitude">The magnitude of the stretch.</param>
		/// <param name="targetPoint">The point to be stretched.</param>
		/// <param name="epsilon">Error.</param>
		/// <returns>The stretched point.</returns>
		public static Point3DF StretchPoint3D(Point3DF planePoint, Vector3DF planeNormal, float magnitude,
			Point3DF targetPoint, float epsilon = 0.000001f)
		{
			// Applies the same side test and shift as Stretch to one point, without needing an
			// instance.
			Vector3DF normal = new Vector3DF(planeNormal);
			if (!normal.Normalize())
			{
				throw new ArgumentException("Invalid normal vector");
			}

			Point3DF point = targetPoint;
			if (new Vector3DF(point - planePoint) * normal > epsilon)
			{
				targetPoint = point + normal * magnitude;
			}
			return targetPoint;
		}

		#region initializtion
		protected Geometry3D()
		{
		}

		/// <summary>
		/// Copies the flags; m_mesh is assigned by reference, so the copy and the source share one
		/// Mesh object.
		/// </summary>
		protected Geometry3D(Geometry3D s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_allowDoubleSided = s.m_allowDoubleSided;
			m_castShadow = s.m_castShadow;
			m_isDoubleSided = s.m_isDoubleSided;
			m_receiveShadow = s.m_receiveShadow;
			m_mesh = s.m_mesh;
		}
		#endregion initializtion
	}
}
