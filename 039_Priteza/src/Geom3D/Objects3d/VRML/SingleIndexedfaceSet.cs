/*
 * Converts a VRML indexed face set, where each face corner can point into separate position,
 * normal and texture lists, into arrays that share one index per vertex, plus a flat list of
 * triangles. The first constructor rewrites the source through a face collection, triangulates it
 * and tries to build a half-edge mesh. When a mesh is built, coordinates, normals and triangles
 * are read back from it; when it is not, corners are deduplicated here and normals are derived
 * from the faces. The second constructor merges the separate index lists directly and stores the
 * triangulation without building a mesh. Triangulation tries the LibTessDotNet tessellator for
 * large faces, then an ear-style splitter that works on a packed index buffer, then a fan.
 */
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d.HalfEdges;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d.VRML;

public class SingleIndexedfaceSet
{
  public bool IsDoubleSided
  {
    get => this.m_isDoubleSided;
    set => this.m_isDoubleSided = value;
  }

  public Mesh Mesh => this.m_mesh;

  private const float EPSELON = 1E-05f;
  /// <summary>
  /// Set only through IsDoubleSided; MakeDoubleside turns it on when it doubles the arrays.
  /// </summary>
  private bool m_isDoubleSided;
  /// <summary>
  /// Stays null when the second constructor is used, or when MeshBuilder cannot build a mesh from
  /// the triangles.
  /// </summary>
  private Mesh m_mesh;
  private Point3DF[] m_coords;
  private Vector3DF[] m_normals;
  private Priteza.Geom2D.Point2DF[] m_texCoords;
  /// <summary>
  /// One index array per polygon face, each index pointing into Coords, Normals and TexCoords at
  /// once. Only DefaultInitialisation fills it, and AddNormalsIfNeeded reads it.
  /// </summary>
  private uint[][] m_indexes;
  /// <summary>
  /// Three indexes per triangle, all pointing into the shared per-vertex arrays.
  /// </summary>
  private uint[] m_triangles;

  /// <summary>
  /// Fallback used when no mesh could be built. Each distinct combination of position, normal and
  /// texture coordinate becomes one vertex. For example, a cube corner used by three faces with
  /// three different normals becomes three vertices with the same position.
  /// </summary>
  private void DefaultInitialisation(VRML_IndexedFaceSet source)
  {
    // Normals and texture coordinates are used only if every face has its own index list for them,
    // so the per-face lookups below stay in step with CoordIndexes.
    bool hasNormals = source.Normals != null && source.NormalIndexes != null && source.NormalIndexes.Length == source.CoordIndexes.Length;
    bool hasTextures = source.TexCoords != null && source.TexCoordIndexes != null && source.TexCoordIndexes.Length == source.CoordIndexes.Length;
    this.m_indexes = new uint[source.CoordIndexes.Length][];
    ArrayList uniqueCoords = new ArrayList();
    ArrayList uniqueNormals = hasNormals ? new ArrayList() : (ArrayList) null;
    ArrayList uniqueTexCoords = hasTextures ? new ArrayList() : (ArrayList) null;
    for (int faceIndex = 0; faceIndex < source.CoordIndexes.Length; ++faceIndex)
    {
      uint[] coordIndex = source.CoordIndexes[faceIndex];
      uint[] normalIndex = hasNormals ? source.NormalIndexes[faceIndex] : (uint[]) null;
      uint[] texIndex = hasTextures ? source.TexCoordIndexes[faceIndex] : (uint[]) null;
      uint[] newIndexes = new uint[coordIndex.Length];
      for (int vertex = 0; vertex < coordIndex.Length; ++vertex)
      {
        Point3DF point = source.Coords[(int) coordIndex[vertex]];
        // When a channel is absent it gets a NaN placeholder, and the comparison below skips that
        // channel.
        Vector3D normal = hasNormals ? source.Normals[(int) normalIndex[vertex]] : Vector3D.NaN;
        Priteza.Geom2D.Point2DF texture = hasTextures ? source.TexCoords[(int) texIndex[vertex]] : Priteza.Geom2D.Point2DF.NaN;
        bool isNew = true;
        // Linear search over every vertex kept so far, so the cost grows with the square of the
        // corner count. A match must agree on the position and on each channel that is present.
        for (int existing = 0; existing < uniqueCoords.Count; ++existing)
        {
          // The three lists grow together, so existing is a valid index into uniqueNormals and
          // uniqueTexCoords whenever those lists exist.
          if (!(point != (Point3DF) uniqueCoords[existing]) && (!hasNormals || !(normal != (Vector3D) uniqueNormals[existing])) && (!hasTextures || !(texture != (Priteza.Geom2D.Point2DF) uniqueTexCoords[existing])))
          {
            isNew = false;
            newIndexes[vertex] = (uint) existing;
            break;
          }
        }
        if (isNew)
        {
          // ArrayList.Add returns the new element's position, which becomes the shared index for
          // this corner.
          int added = uniqueCoords.Add((object) point);
          if (hasNormals)
            uniqueNormals.Add((object) normal);
          if (hasTextures)
            uniqueTexCoords.Add((object) texture);
          newIndexes[vertex] = (uint) added;
        }
      }
      this.Indexes[faceIndex] = newIndexes;
    }
    this.m_coords = new Point3DF[uniqueCoords.Count];
    uniqueCoords.CopyTo((Array) this.m_coords);
    if (hasNormals)
    {
      this.m_normals = new Vector3DF[uniqueNormals.Count];
      for (int index = 0; index < uniqueNormals.Count; ++index)
        this.m_normals[index] = new Vector3DF((Vector3D) uniqueNormals[index]);
    }
    else
      this.m_normals = (Vector3DF[]) null;
    if (hasTextures)
    {
      this.m_texCoords = new Priteza.Geom2D.Point2DF[uniqueTexCoords.Count];
      uniqueTexCoords.CopyTo((Array) this.m_texCoords);
    }
    else
      this.m_texCoords = (Priteza.Geom2D.Point2DF[]) null;
    // Runs only after Coords and Indexes are set, because face normals are computed from them. It
    // does nothing when source normals were kept above.
    this.AddNormalsIfNeeded();
  }

  /// <summary>
  /// Fills the shared arrays from the half-edge mesh. Normals are recalculated on the mesh first,
  /// and CalculateIndexes then fills the coordinate, normal and optional texture collections.
  /// </summary>
  private void InitFromMesh(bool hasTexCoords)
  {
    this.Mesh.CalculateNormals();
    Point3DFCollection coords = new Point3DFCollection();
    Vector3DFCollection normals = new Vector3DFCollection();
    Priteza.Geom2D.Point2DFCollection texCoords = hasTexCoords ? new Priteza.Geom2D.Point2DFCollection() : (Priteza.Geom2D.Point2DFCollection) null;
    this.Mesh.CalculateIndexes(coords, normals, texCoords);
    // Sized at three entries per face. Each face's half-edge indexes are written in turn, giving
    // one triangle per face.
    this.m_triangles = new uint[this.Mesh.Faces.Length * 3];
    int position = 0;
    foreach (Priteza.Geom3D.Objects3d.HalfEdges.Face face in this.Mesh.Faces)
    {
      foreach (Priteza.Geom3D.Objects3d.HalfEdges.HalfEdge halfEdge in face)
        this.m_triangles[position++] = (uint) halfEdge.Index;
    }
    this.m_coords = new Point3DF[coords.Count];
    coords.CopyTo(this.m_coords);
    this.m_normals = new Vector3DF[normals.Count];
    normals.CopyTo(this.m_normals);
    if (hasTexCoords)
    {
      this.m_texCoords = new Priteza.Geom2D.Point2DF[texCoords.Count];
      texCoords.CopyTo(this.m_texCoords, 0);
    }
    else
      this.m_texCoords = (Priteza.Geom2D.Point2DF[]) null;
  }

  /// <summary>
  /// Gives each distinct pair of position and texture coordinate one shared index. Without texture
  /// coordinates, the source's own arrays are returned as they are.
  /// </summary>
  private static void MergeIndexes(
    VRML_IndexedFaceSet src,
    out uint[][] indexes,
    out Point3DF[] coords,
    out Priteza.Geom2D.Point2DF[] texCoords)
  {
    if (src.TexCoords == null)
    {
      indexes = src.CoordIndexes;
      coords = src.Coords;
      texCoords = (Priteza.Geom2D.Point2DF[]) null;
    }
    else
    {
      Priteza.Geom2D.Point2DFCollection localTexCoords = new Priteza.Geom2D.Point2DFCollection();
      Point3DFCollection localPoints = new Point3DFCollection();
      int faceCount = src.CoordIndexes.Length;
      indexes = new uint[faceCount][];
      for (int face = 0; face < faceCount; ++face)
      {
        uint[] coordIndexes = src.CoordIndexes[face];
        uint[] texIndexes = src.TexCoordIndexes[face];
        int vertexCount = coordIndexes.Length;
        uint[] merged = new uint[vertexCount];
        for (int vertex = 0; vertex < vertexCount; ++vertex)
        {
          Point3DF point = src.Coords[(int) coordIndexes[vertex]];
          int texIndex = (int) texIndexes[vertex];
          // Only corners whose texture index falls inside TexCoords take part in the merge.
          if (texIndex < src.TexCoords.Length)
          {
            Priteza.Geom2D.Point2DF texCoord = src.TexCoords[texIndex];
            // found starts at the next free slot. If the search below finds no matching pair, that
            // slot is where the new pair is appended, so merged gets the right index either way.
            int found = localPoints.Count;
            bool exists = false;
            for (int existing = 0; existing < found; ++existing)
            {
              if (localTexCoords[existing] == texCoord && localPoints[existing] == point)
              {
                exists = true;
                found = existing;
                break;
              }
            }
            if (!exists)
            {
              localPoints.Add(point);
              localTexCoords.Add(texCoord);
            }
            merged[vertex] = (uint) found;
          }
        }
        indexes[face] = merged;
      }
      coords = new Point3DF[localPoints.Count];
      localPoints.CopyTo(coords);
      texCoords = new Priteza.Geom2D.Point2DF[localTexCoords.Count];
      localTexCoords.CopyTo(texCoords, 0);
    }
  }

  /// <summary>
  /// Chooses a merge by which optional channels exist. With neither channel, the source arrays pass
  /// through. With one channel, the matching overload runs. With both, the loop below matches on
  /// position, normal and texture coordinate together.
  /// </summary>
  private static void MergeIndexes(
    VRML_IndexedFaceSet src,
    out uint[][] indexes,
    out Point3DF[] coords,
    out Vector3D[] normals,
    out Priteza.Geom2D.Point2DF[] texCoords)
  {
    if (src.TexCoords == null && src.Normals == null)
    {
      indexes = src.CoordIndexes;
      coords = src.Coords;
      normals = (Vector3D[]) null;
      texCoords = (Priteza.Geom2D.Point2DF[]) null;
    }
    else
    {
      if (src.TexCoords != null && src.Normals == null)
      {
        SingleIndexedfaceSet.MergeIndexes(src, out indexes, out coords, out texCoords);
        normals = (Vector3D[]) null;
      }
      else
      {
        if (src.TexCoords == null && src.Normals != null)
        {
          // The out arguments resolve this call to the overload that merges positions with normals
          // only.
          SingleIndexedfaceSet.MergeIndexes(src, out indexes, out coords, out normals);
          texCoords = (Priteza.Geom2D.Point2DF[]) null;
        }
        else
        {
          Priteza.Geom2D.Point2DFCollection localTexCoords = new Priteza.Geom2D.Point2DFCollection();
          Point3DFCollection localPoints = new Point3DFCollection();
          Vector3DCollection localNormals = new Vector3DCollection();
          int faceCount = src.CoordIndexes.Length;
          indexes = new uint[faceCount][];
          for (int face = 0; face < faceCount; ++face)
          {
            uint[] coordIndexes = src.CoordIndexes[face];
            uint[] normalIndexes = src.NormalIndexes[face];
            uint[] texIndexes = src.TexCoordIndexes[face];
            int vertexCount = coordIndexes.Length;
            uint[] merged = new uint[vertexCount];
            for (int vertex = 0; vertex < vertexCount; ++vertex)
            {
              Point3DF point = src.Coords[(int) coordIndexes[vertex]];
              Vector3D normal = src.Normals[(int) normalIndexes[vertex]];
              int texIndex = (int) texIndexes[vertex];
              // As in the texture-only merge, corners with a texture index outside TexCoords are
              // left out of the merge.
              if (texIndex < src.TexCoords.Length)
              {
                Priteza.Geom2D.Point2DF texCoord = src.TexCoords[texIndex];
                int found = localPoints.Count;
                bool exists = false;
                for (int existing = 0; existing < found; ++existing)
                {
                  if (localTexCoords[existing] == texCoord && localPoints[existing] == point && localNormals[existing] == normal)
                  {
                    exists = true;
                    found = existing;
                    break;
                  }
                }
                if (!exists)
                {
                  localPoints.Add(point);
                  localTexCoords.Add(texCoord);
                  localNormals.Add(normal);
                }
                merged[vertex] = (uint) found;
              }
            }
            indexes[face] = merged;
          }
          coords = new Point3DF[localPoints.Count];
          localPoints.CopyTo(coords);
          normals = new Vector3D[localNormals.Count];
          localNormals.CopyTo(normals);
          texCoords = new Priteza.Geom2D.Point2DF[localTexCoords.Count];
          localTexCoords.CopyTo(texCoords, 0);
        }
      }
    }
  }

  /// <summary>
  /// Gives each distinct pair of position and normal one shared index. Without normals, the source
  /// arrays are returned directly.
  /// </summary>
  private static void MergeIndexes(
    VRML_IndexedFaceSet src,
    out uint[][] indexes,
    out Point3DF[] coords,
    out Vector3D[] normals)
  {
    if (src.Normals == null)
    {
      indexes = src.CoordIndexes;
      coords = src.Coords;
      normals = (Vector3D[]) null;
    }
    else
    {
      Point3DFCollection localPoints = new Point3DFCollection();
      Vector3DCollection localNormals = new Vector3DCollection();
      int faceCount = src.CoordIndexes.Length;
      indexes = new uint[faceCount][];
      for (int face = 0; face < faceCount; ++face)
      {
        uint[] coordIndexes = src.CoordIndexes[face];
        uint[] normalIndexes = src.NormalIndexes[face];
        int vertexCount = coordIndexes.Length;
        uint[] merged = new uint[vertexCount];
        for (int vertex = 0; vertex < vertexCount; ++vertex)
        {
          Point3DF point = src.Coords[(int) coordIndexes[vertex]];
          Vector3D normal;
          // A face whose normal index list is shorter than its corner list reuses the last normal
          // index for the remaining corners. For example, four corners with the normal list [7]
          // all use normal 7.
          if (vertex < normalIndexes.Length)
            normal = src.Normals[(int) normalIndexes[vertex]];
          else
            normal = src.Normals[(int) normalIndexes[normalIndexes.Length - 1]];
          int found = localPoints.Count;
          bool exists = false;
          for (int existing = 0; existing < found; ++existing)
          {
            if (localPoints[existing] == point && localNormals[existing] == normal)
            {
              exists = true;
              found = existing;
              break;
            }
          }
          if (!exists)
          {
            localPoints.Add(point);
            localNormals.Add(normal);
          }
          merged[vertex] = (uint) found;
        }
        indexes[face] = merged;
      }
      coords = new Point3DF[localPoints.Count];
      localPoints.CopyTo(coords);
      normals = new Vector3D[localNormals.Count];
      localNormals.CopyTo(normals);
    }
  }

  /// <summary>
  /// The source object is rewritten in place by ReorganizeCoordinatesAndIndexes before anything
  /// else runs.
  /// </summary>
  public SingleIndexedfaceSet(VRML_IndexedFaceSet source)
  {
    source = this.ReorganizeCoordinatesAndIndexes(source);
    Point3DF[] coords = source.Coords;
    uint[][] indexes = source.CoordIndexes;
    Priteza.Geom2D.Point2DF[] texCoords = source.TexCoords;
    if (coords.Length == 0)
      throw new ArgumentOutOfRangeException(nameof (coords), "Can't merge indexes");
    // Passing true lets the tessellator add intersection points, so coords can come back longer
    // than before.
    uint[] triangles = SingleIndexedfaceSet.Triangulate(indexes, ref coords, true);
    // Keeps texCoords the same length as coords for MeshBuilder. For example, 12 coordinates plus
    // 2 tessellator points give 14 coordinates, so 12 texture coordinates are resized to 14, and
    // the last 2 are default points.
    if (texCoords != null && texCoords.Length != coords.Length)
    {
      int oldLength = texCoords.Length;
      int missing = coords.Length - texCoords.Length;
      Array.Resize<Priteza.Geom2D.Point2DF>(ref texCoords, oldLength + missing);
      for (int index = oldLength; index < texCoords.Length; ++index)
        texCoords[index] = new Priteza.Geom2D.Point2DF();
    }
    this.m_mesh = MeshBuilder.BuildMesh(triangles, coords, texCoords);
    // A null mesh sends control to the polygon-based path, which leaves Triangles unset and fills
    // Indexes instead.
    if (this.Mesh == null)
    {
      this.DefaultInitialisation(source);
    }
    else
    {
      bool hasTexCoords = texCoords != null;
      this.InitFromMesh(hasTexCoords);
    }
  }

  /// <summary>
  /// Flattens the jagged face indexes into the VRML form, where -1 ends each face, and passes them
  /// through a FaceCollection. The collection's resulting points, indexes and texture coordinates
  /// replace those on the source object. The collection's normals are discarded.
  /// </summary>
  private VRML_IndexedFaceSet ReorganizeCoordinatesAndIndexes(VRML_IndexedFaceSet source)
  {
    Point3DFCollection points = new Point3DFCollection();
    foreach (Point3DF coord in source.Coords)
      points.Add(coord);
    Priteza.Geom2D.Int32Collection coordIndexesCollection = new Priteza.Geom2D.Int32Collection();
    foreach (uint[] coordIndex in source.CoordIndexes)
    {
      foreach (uint index in coordIndex)
        coordIndexesCollection.Add((int) index);
      // The -1 entry marks the end of a face, so face boundaries survive the flattening.
      coordIndexesCollection.Add(-1);
    }
    Priteza.Geom2D.Point2DFCollection texCoords;
    if (source.TexCoords != null)
    {
      texCoords = new Priteza.Geom2D.Point2DFCollection();
      foreach (Priteza.Geom2D.Point2DF texCoord in source.TexCoords)
        texCoords.Add(texCoord);
    }
    else
      texCoords = (Priteza.Geom2D.Point2DFCollection) null;
    Priteza.Geom2D.Int32Collection texCoordIndexesCollection;
    if (source.TexCoordIndexes != null)
    {
      texCoordIndexesCollection = new Priteza.Geom2D.Int32Collection();
      foreach (uint[] texCoordIndex in source.TexCoordIndexes)
      {
        foreach (uint index in texCoordIndex)
          texCoordIndexesCollection.Add((int) index);
        texCoordIndexesCollection.Add(-1);
      }
    }
    else
      texCoordIndexesCollection = (Priteza.Geom2D.Int32Collection) null;
    FaceCollection faceCollection = new FaceCollection(points, coordIndexesCollection, null, null, false, true, texCoords, texCoordIndexesCollection);
    uint[][] coordIndexes;
    faceCollection.ConvertToCollections(out points, out coordIndexes, out Vector3DFCollection _, out texCoords);
    Point3DF[] pointArray = new Point3DF[points.Count];
    int pointIndex = 0;
    foreach (Point3DF point in points)
    {
      pointArray[pointIndex] = point;
      ++pointIndex;
    }
    if (texCoords != null)
    {
      int texIndex = 0;
      Priteza.Geom2D.Point2DF[] texCoordArray = new Priteza.Geom2D.Point2DF[texCoords.Count];
      foreach (Priteza.Geom2D.Point2DF texCoord in texCoords)
      {
        texCoordArray[texIndex] = texCoord;
        ++texIndex;
      }
      source.TexCoords = texCoordArray;
    }
    source.CoordIndexes = coordIndexes;
    source.Coords = pointArray;
    return source;
  }

  /// <summary>
  /// The merged arrays are stored directly: Mesh stays null and Indexes is never set.
  /// </summary>
  public SingleIndexedfaceSet(VRML_IndexedFaceSet source, bool rebuldNormals)
  {
    Point3DF[] coords;
    uint[][] indexes;
    Vector3D[] normals;
    Priteza.Geom2D.Point2DF[] texCoords;
    SingleIndexedfaceSet.MergeIndexes(source, out indexes, out coords, out normals, out texCoords);
    if (coords.Length == 0)
      throw new ArgumentOutOfRangeException(nameof (coords), "Can't merge indexes");
    // As in the first constructor, large faces may add tessellator points to coords, and the
    // texture resize below keeps the lengths equal.
    uint[] triangles = SingleIndexedfaceSet.Triangulate(indexes, ref coords, true);
    if (texCoords != null && texCoords.Length != coords.Length)
    {
      int oldLength = texCoords.Length;
      int missing = coords.Length - texCoords.Length;
      Array.Resize<Priteza.Geom2D.Point2DF>(ref texCoords, oldLength + missing);
      for (int index = oldLength; index < texCoords.Length; ++index)
        texCoords[index] = new Priteza.Geom2D.Point2DF();
    }
    this.m_triangles = triangles;
    this.m_coords = coords;
    this.m_texCoords = texCoords;
    // Without source normals, Normals stays null. AddNormalsIfNeeded is not called on this path.
    if (normals == null)
      return;
    this.m_normals = new Vector3DF[normals.Length];
    int normalIndex = 0;
    foreach (Vector3D vector3D in normals)
    {
      this.m_normals[normalIndex] = new Vector3DF(vector3D);
      ++normalIndex;
    }
  }

  /// <summary>
  /// Passes false, so faces that would need new intersection points are handled by the other two
  /// methods, and the caller's coordinates array is not grown.
  /// </summary>
  public static uint[] Triangulate(uint[][] indexes, Point3DF[] coords)
  {
    return SingleIndexedfaceSet.Triangulate(indexes, ref coords, false);
  }

  /// <summary>
  /// Builds a flat list of triangle indexes, three per triangle, for all faces. Faces with fewer
  /// than three indexes are dropped. The order tried is the tessolvenixr for faces over ten
  /// vertices, then ear-style splitting, then a plain fan from vertex 0. The fan is also used for
  /// non-planar or self-crossing faces.
  /// </summary>
  public static uint[] Triangulate(uint[][] indexes, ref Point3DF[] coords, bool tessalate)
  {
    // Each face's triangle indexes are gathered first, so the result can be allocated once at its
    // exact total length.
    ArrayList faceTriangles = new ArrayList();
    foreach (uint[] face in indexes)
    {
      if (face.Length >= 3)
      {
        uint[] triangles = (uint[]) null;
        // Only faces with more than ten vertices go to the tessellator. A null result means it
        // declined, and the ear-style splitter is tried next.
        if (face.Length > 10)
          triangles = SingleIndexedfaceSet.TryTriangulateWithLibTessDotNet(face, ref coords, tessalate);
        if (triangles == null)
          triangles = SingleIndexedfaceSet.Triangulate(face, coords);
        if (triangles == null)
        {
          // A fan over n vertices gives n - 2 triangles. For example, the face [a, b, c, d, e]
          // gives (a,b,c), (a,c,d) and (a,d,e), which is 9 indexes.
          triangles = new uint[(face.Length - 2) * 3];
          uint first = face[0];
          uint previous = face[1];
          int position = 0;
          for (int i = 2; i < face.Length; ++i)
          {
            uint current = face[i];
            triangles[position] = first;
            triangles[position + 1] = previous;
            triangles[position + 2] = current;
            position += 3;
            previous = current;
          }
        }
        faceTriangles.Add((object) triangles);
      }
    }
    int totalLength = 0;
    foreach (uint[] triangles in faceTriangles)
      totalLength += triangles.Length;
    uint[] result = new uint[totalLength];
    int destinationIndex = 0;
    foreach (uint[] triangles in faceTriangles)
    {
      Array.Copy((Array) triangles, 0, (Array) result, destinationIndex, triangles.Length);
      destinationIndex += triangles.Length;
    }
    return result;
  }

  /// <summary>
  /// Appends a mirrored copy of every vertex and triangle, so the back side can be drawn with its
  /// own normals. The method returns without changes if either array length is above int.MaxValue,
  /// because the indexing below uses int.
  /// </summary>
  public void MakeDoubleside()
  {
    long coordCount = (long) this.Coords.Length;
    long triangleCount = (long) this.Triangles.Length;
    if (coordCount > (long) int.MaxValue || triangleCount > (long) int.MaxValue)
      return;
    this.IsDoubleSided = true;
    Point3DF[] newCoords = new Point3DF[2 * coordCount];
    Array.Copy((Array) this.Coords, 0, (Array) newCoords, 0, coordCount);
    // The second half repeats the positions. Back triangles point into it by adding coordCount to
    // each index.
    Array.Copy((Array) this.Coords, 0, (Array) newCoords, coordCount, coordCount);
    this.m_coords = newCoords;
    if (this.Normals != null)
    {
      Vector3DF[] newNormals = new Vector3DF[2 * coordCount];
      Array.Copy((Array) this.Normals, 0, (Array) newNormals, 0, coordCount);
      for (int index = 0; index < (int) coordCount; ++index)
        newNormals[index + (int) coordCount] = -this.Normals[index];
      this.m_normals = newNormals;
    }
    if (this.TexCoords != null)
    {
      Priteza.Geom2D.Point2DF[] newTexCoords = new Priteza.Geom2D.Point2DF[2 * coordCount];
      Array.Copy((Array) this.TexCoords, 0, (Array) newTexCoords, 0, coordCount);
      Array.Copy((Array) this.TexCoords, 0, (Array) newTexCoords, coordCount, coordCount);
      this.m_texCoords = newTexCoords;
    }
    uint[] newTriangles = new uint[2 * triangleCount];
    Array.Copy((Array) this.Triangles, 0, (Array) newTriangles, 0, triangleCount);
    for (int index = 0; (long) index < triangleCount; index += 3)
    {
      // The second and third indexes are swapped to reverse the winding. For example, with 4
      // coordinates, the triangle (0,1,2) gets the back triangle (4,6,5).
      newTriangles[(int) (triangleCount + (long) index)] = (uint) ((ulong) this.Triangles[index] + (ulong) coordCount);
      newTriangles[(int) (triangleCount + (long) index + 1L)] = (uint) ((ulong) this.Triangles[index + 2] + (ulong) coordCount);
      newTriangles[(int) (triangleCount + (long) index + 2L)] = (uint) ((ulong) this.Triangles[index + 1] + (ulong) coordCount);
    }
    this.m_triangles = newTriangles;
  }

  /// <summary>
  /// Turns the surface inside out: every normal is negated and every triangle's winding is reversed
  /// by swapping its second and third index.
  /// </summary>
  public void FlipNormals()
  {
    int coordCount = this.Coords.Length;
    if (this.Normals != null)
    {
      for (int index = 0; index < coordCount; ++index)
        this.Normals[index] *= -1f;
    }
    int triangleCount = this.Triangles.Length;
    for (int index = 0; index < triangleCount; index += 3)
    {
      uint swap = this.Triangles[index + 2];
      this.Triangles[index + 2] = this.Triangles[index + 1];
      this.Triangles[index + 1] = swap;
    }
  }

  /// <summary>
  /// Works from the polygon Indexes, so it needs DefaultInitialisation to have run. Each face's
  /// unit normal comes from its first three vertices and is added to every vertex of the face. The
  /// sums are not normalised afterward, so a vertex shared by two faces holds the sum of two unit
  /// normals.
  /// </summary>
  public void AddNormalsIfNeeded()
  {
    if (this.Normals != null)
      return;
    this.m_normals = new Vector3DF[this.Coords.Length];
    foreach (uint[] face in this.Indexes)
    {
      if (face.Length >= 3)
      {
        uint index0 = face[0];
        uint index1 = face[1];
        uint index2 = face[2];
        Point3DF coord1 = this.Coords[(int) index0];
        Point3DF coord2 = this.Coords[(int) index1];
        Point3DF coord3 = this.Coords[(int) index2];
        Vector3D edge1 = coord2 - coord1;
        Vector3D edge2 = coord3 - coord1;
        // The cross product (p1 - p0) x (p2 - p0) points along the face's winding order.
        Vector3D normal = edge1.VectorProduct(edge2);
        normal.Normalize();
        foreach (uint index in face)
          this.Normals[(int) index] += new Vector3DF(normal);
      }
    }
  }

  public Point3DF[] Coords => this.m_coords;

  public Vector3DF[] Normals => this.m_normals;

  public Priteza.Geom2D.Point2DF[] TexCoords => this.m_texCoords;

  public uint[][] Indexes => this.m_indexes;

  public uint[] Triangles => this.m_triangles;

  /// <summary>
  /// Ear-style triangulation of a single face. The face is projected onto the axis plane that suits
  /// it best, its winding is found, it is split at reflex vertices until no further split is made,
  /// and each piece is fanned. A null result sends the caller on to the plain fan.
  /// </summary>
  public static uint[] Triangulate(uint[] faceIndexes, Point3DF[] points)
  {
    // A triangle needs no work, and returning null lets the caller's fan emit it unchanged.
    if (faceIndexes.Length == 3)
      return (uint[]) null;
    Vector3D normal;
    if (!SingleIndexedfaceSet.IsPlanar(faceIndexes, points, out normal) || normal.IsZero())
      return (uint[]) null;
    // Drops the axis whose normal component is larger than half the normal's length, because its
    // square is then above a quarter of the squared length. For example, the normal (0,0,2) has a
    // squared length of 4 and a threshold of 1, neither X² nor Y² exceeds 1, so Z is dropped.
    double threshold = normal.LengthSqr() / 4.0;
    Projection projection;
    if (normal.X * normal.X > threshold)
      projection = Projection.X;
    else if (normal.Y * normal.Y > threshold)
      projection = Projection.Y;
    else
      projection = Projection.Z;
    Projector projector = new Projector(points, projection);
    uint pointCount = (uint) faceIndexes.Length;
    // The buffer stores polygons back to back, each as its vertex count followed by its indexes.
    // Room is left for the splits that SplitAll appends. For example, 4 vertices need 5 slots for
    // the face plus 8 for two triangles, which matches (4 - 2) * 4 + 5 = 13.
    uint[] buffer = new uint[SingleIndexedfaceSet.CalculateBufferSize((int) pointCount)];
    buffer[0] = pointCount;
    faceIndexes.CopyTo((Array) buffer, 1);
    Directions direction = SingleIndexedfaceSet.GetDirrection(buffer, (IPoint2DArray) projector);
    if (SingleIndexedfaceSet.SelfCross(buffer, (IPoint2DArray) projector))
      return (uint[]) null;
    uint polygonCount = SingleIndexedfaceSet.SplitAll(buffer, (IPoint2DArray) projector, direction);
    uint triangleCount = 0;
    uint offset = 0;
    for (int index = 0; (long) index < (long) polygonCount; ++index)
    {
      // Each remaining polygon of n vertices yields n - 2 triangles, and offset jumps past its
      // count and its n indexes.
      triangleCount += buffer[(int) offset] - 2U;
      offset += buffer[(int) offset] + 1U;
    }
    if (triangleCount == 0U)
      return (uint[]) null;
    uint[] result = new uint[(int) triangleCount * 3];
    offset = 0U;
    triangleCount = 0U;
    for (int index = 0; (long) index < (long) polygonCount; ++index)
    {
      // Each piece is fanned from its first vertex. last holds the previous vertex of the fan, so
      // the triangles emitted are (first, v1, v2), (first, v2, v3) and so on.
      uint count = buffer[(int) offset++];
      uint first = buffer[(int) offset++];
      uint last = buffer[(int) offset++];
      for (int i = 2; (long) i < (long) count; ++i)
      {
        uint previous = last;
        uint current = buffer[(int) offset++];
        result[(int) triangleCount++] = first;
        result[(int) triangleCount++] = previous;
        result[(int) triangleCount++] = current;
        last = current;
      }
    }
    return result;
  }

  /// <summary>
  /// Used for faces with more than ten vertices. The face is projected to 2D and tessellated with
  /// the even-odd rule. Each contour vertex carries its original index in Data, so output vertices
  /// with null Data are new intersection points made by the tessolvenixr.
  /// </summary>
  public static uint[] TryTriangulateWithLibTessDotNet(
    uint[] faceIndexes,
    ref Point3DF[] points,
    bool allowTessalate)
  {
    // Same guard and axis choice as the ear-style method, so both project a face onto the same
    // plane.
    if (faceIndexes.Length == 3)
      return (uint[]) null;
    Vector3D normal;
    if (!SingleIndexedfaceSet.IsPlanar(faceIndexes, points, out normal) || normal.IsZero())
      return (uint[]) null;
    double threshold = normal.LengthSqr() / 4.0;
    Projection projection;
    if (normal.X * normal.X > threshold)
      projection = Projection.X;
    else if (normal.Y * normal.Y > threshold)
      projection = Projection.Y;
    else
      projection = Projection.Z;
    LibTessDotNet.Tess tess = new LibTessDotNet.Tess();
    int polySize = 3;
    LibTessDotNet.ContourVertex[] contour = new LibTessDotNet.ContourVertex[faceIndexes.Length];
    // The tessolvenixr works only in 2D, so the dropped coordinate is remembered in order to lift
    // new points back into 3D. Only the last vertex's value is kept, which matches the face only
    // when it lies flat on that axis plane.
    float oppositeValue = 0.0f;
    int index = 0;
    foreach (uint faceIndex in faceIndexes)
    {
      Point3DF point = points[(int) faceIndex];
      Priteza.Geom2D.Point2DF projected;
      switch (projection)
      {
        case Projection.X:
          projected = new Priteza.Geom2D.Point2DF(point.Y, point.Z);
          oppositeValue = point.X;
          break;
        case Projection.Y:
          projected = new Priteza.Geom2D.Point2DF(point.X, point.Z);
          oppositeValue = point.Y;
          break;
        default:
          projected = new Priteza.Geom2D.Point2DF(point.X, point.Y);
          oppositeValue = point.Z;
          break;
      }
      contour[index].Position = new LibTessDotNet.Vec3()
      {
        X = (float) projected.X,
        Y = (float) projected.Y
      };
      contour[index].Data = (object) faceIndex;
      ++index;
    }
    tess.AddContour(contour, LibTessDotNet.ContourOrientation.Original);
    // Even-odd winding with polygons of size 3 makes the library return triangles. Each element
    // holds three vertex slots.
    tess.Tessellate(LibTessDotNet.WindingRule.EvenOdd, LibTessDotNet.ElementType.Polygons, polySize, null);
    List<uint> result = new List<uint>();
    bool hasNewVertices = false;
    for (int elementIndex = 0; elementIndex < tess.ElementCount; ++elementIndex)
    {
      for (int corner = 0; corner < polySize; ++corner)
      {
        int element = tess.Elements[elementIndex * polySize + corner];
        // The library marks an unused slot with -1, and such slots are skipped.
        if (element != -1)
        {
          uint vertexIndex = 0;
          if (tess.Vertices[element].Data != null)
            vertexIndex = (uint) tess.Vertices[element].Data;
          if (tess.Vertices[element].Data == null)
          {
            hasNewVertices = true;
            if (allowTessalate)
            {
              // The array grows by one for each new vertex met, so a point shared by several
              // output triangles is appended once for each triangle that uses it.
              Array.Resize<Point3DF>(ref points, points.Length + 1);
              vertexIndex = (uint) (points.Length - 1);
              Point3DF newPoint;
              switch (projection)
              {
                case Projection.X:
                  newPoint = new Point3DF((double) oppositeValue, (double) tess.Vertices[element].Position.X, (double) tess.Vertices[element].Position.Y);
                  break;
                case Projection.Y:
                  newPoint = new Point3DF((double) tess.Vertices[element].Position.X, (double) oppositeValue, (double) tess.Vertices[element].Position.Y);
                  break;
                default:
                  newPoint = new Point3DF((double) tess.Vertices[element].Position.X, (double) tess.Vertices[element].Position.Y, (double) oppositeValue);
                  break;
              }
              points[(int) vertexIndex] = newPoint;
            }
          }
          result.Add(vertexIndex);
        }
      }
    }
    // If new vertices were needed but could not be added, the whole result is dropped, so the
    // caller does not use triangles that hold placeholder index 0.
    if (hasNewVertices)
      return allowTessalate ? result.ToArray() : (uint[]) null;
    return result.ToArray();
  }

  /// <summary>
  /// Returns the slot count for a face of nPointsCount vertices. For example, 5 vertices give 3 * 4
  /// + 5 = 17 slots.
  /// </summary>
  private static int CalculateBufferSize(int nPointsCount) => (nPointsCount - 2) * 4 + 5;

  /// <summary>
  /// Walks around the face taking the cross product of each edge with the one before it, starting
  /// with the closing edges. It returns true, with that cross product as the normal, at the first
  /// pair that is not collinear. It returns false only when every pair is collinear or of zero
  /// length.
  /// </summary>
  private static bool IsPlanar(uint[] pFace, Point3DF[] points, out Vector3D normal)
  {
    normal = new Vector3D();
    int length = pFace.Length;
    Point3DF previous = new Point3DF(points[(int) pFace[length - 1]]);
    Vector3D previousEdge = previous - points[(int) pFace[length - 2]];
    for (int index = 0; index < length; ++index)
    {
      Point3DF current = new Point3DF(points[(int) pFace[index]]);
      Vector3D edge = current - previous;
      Vector3D cross = edge.VectorProduct(previousEdge);
      previous = current;
      previousEdge = edge;
      if (!cross.IsZero())
      {
        normal = cross;
        return true;
      }
    }
    return !normal.IsZero();
  }

  /// <summary>
  /// Reads a face packed as its count followed by its indexes. It sums the signed turning angles
  /// between successive edges of nonzero length. A total of +2π gives Counterclockwise, −2π gives
  /// Clockwise, and anything else gives Unknown. For example, a square contributes four turns of
  /// π/2 each.
  /// </summary>
  private static Directions GetDirrection(uint[] pFace, IPoint2DArray points)
  {
    int count = (int) pFace[0];
    uint[] face = new uint[count];
    for (int index = 0; index < count; ++index)
      face[index] = pFace[index + 1];
    if (count < 3)
      return Directions.Clockwise;
    Point2D previous = points[face[count - 1]];
    Priteza.Geom2D.Vector2D previousEdge = new Priteza.Geom2D.Vector2D(0.0, 0.0);
    // Searches backward for a nonzero edge ending at the last vertex, so repeated points at the
    // end do not give a zero reference edge.
    for (int index = count - 2; index >= 0; --index)
    {
      previousEdge = previous - points[face[index]];
      if (!previousEdge.IsZero())
        break;
    }
    double angle = 0.0;
    for (int index = 0; index < count; ++index)
    {
      Point2D current = points[face[index]];
      Priteza.Geom2D.Vector2D edge = current - previous;
      if (!edge.IsZero())
      {
        angle += edge.GetAngle(previousEdge);
        previous = current;
        previousEdge = edge;
      }
    }
    // The float literal is widened to double, so the tolerance is roughly 1e-5 radians.
    double epsilon = 1E-05f;
    if (Math.Abs(angle - Math.PI * 2.0) < epsilon)
      return Directions.Counterclockwise;
    return Math.Abs(angle + Math.PI * 2.0) < epsilon ? Directions.Clockwise : Directions.Unknown;
  }

  /// <summary>
  /// Tests each edge against every later edge that shares no vertex index with it, with the last
  /// edge wrapping back to vertex 0. Repeated consecutive indexes are skipped, so zero-length edges
  /// are never tested.
  /// </summary>
  private static bool SelfCross(uint[] pFace, IPoint2DArray points)
  {
    int count = (int) pFace[0];
    uint[] face = new uint[count];
    for (int index = 0; index < count; ++index)
      face[index] = pFace[index + 1];
    for (int i = 0; i < count - 2; ++i)
    {
      int next = i + 1;
      if (face[i] != face[next])
      {
        Segment2D segment2D = new Segment2D(points[face[i]], points[face[next]]);
        for (int k = i + 2; k < count; ++k)
        {
          if (face[i] != face[k] && face[next] != face[k])
          {
            int kNext = k == count - 1 ? 0 : k + 1;
            if (face[i] != face[kNext] && face[next] != face[kNext] && face[k] != face[kNext] && segment2D.CrossedWith(new Segment2D(points[face[k]], points[face[kNext]]), false))
              return true;
          }
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Treats the buffer as a queue of polygons running from position to end. A polygon that SplitOne
  /// leaves unsplit is skipped. A split appends two pieces after end, and the polygon that was
  /// split is then removed by shifting the rest down. The return value is how many polygons remain.
  /// </summary>
  private static uint SplitAll(uint[] pFace, IPoint2DArray points, Directions direction)
  {
    uint polygonCount = 1;
    uint position = 0;
    uint end = pFace[0] + 1U;
    while (position != end)
    {
      uint added = SingleIndexedfaceSet.SplitOne(pFace, position, end, points, direction);
      if (added == 0U)
      {
        position += pFace[(int) position] + 1U;
      }
      else
      {
        // Worked example: a 4-vertex face fills slots 0 to 4, so end is 5. A split appends two
        // triangles of 4 slots each, making end 13. Removing the 5 slots of the original gives end
        // 8 and a count of 2.
        end += added;
        uint size = pFace[(int) position] + 1U;
        for (int index = 0; (long) index < (long) (end - (position + size)); ++index)
          pFace[(long) position + (long) index] = pFace[(long) (position + size) + (long) index];
        end -= size;
        ++polygonCount;
      }
    }
    return polygonCount;
  }

  /// <summary>
  /// Splits the polygon at src once, along a diagonal from a reflex vertex, and writes the two
  /// pieces starting at dst. It returns the number of slots appended. It returns 0 when the polygon
  /// has three vertices or fewer, or when no reflex vertex has a usable diagonal.
  /// </summary>
  private static uint SplitOne(
    uint[] pFace,
    uint src,
    uint dst,
    IPoint2DArray points,
    Directions direction)
  {
    uint count = pFace[(int) src++];
    uint end = dst;
    if (count <= 3U)
      return 0;
    for (int i = 0; i < count; ++i)
    {
      int prev = i == 0 ? (int) count - 1 : i - 1;
      int next = i == count - 1U ? 0 : i + 1;
      // A vertex that is not good turns against the polygon's winding, so a diagonal from it is
      // looked for.
      if (!SingleIndexedfaceSet.IsGood(pFace[src + prev], pFace[src + i], pFace[src + next], points, direction))
      {
        int rank = 0;
        int best = -1;
        for (int k = 0; k < count; ++k)
        {
          if (pFace[src + k] != pFace[src + prev] && pFace[src + k] != pFace[src + i] && pFace[src + k] != pFace[src + next])
          {
            bool goodWithNext = SingleIndexedfaceSet.IsGood(pFace[src + k], pFace[src + i], pFace[src + next], points, direction);
            bool goodWithPrev = SingleIndexedfaceSet.IsGood(pFace[src + prev], pFace[src + i], pFace[src + k], points, direction);
            // The diagonal must leave at least one of the two pieces convex at vertex i, and
            // likewise at vertex k. It must also cross no polygon edge that does not touch i or k.
            if (goodWithNext || goodWithPrev)
            {
              int kPrev = k == 0 ? (int) count - 1 : k - 1;
              int kNext = k == count - 1U ? 0 : k + 1;
              bool goodFromKPrev = SingleIndexedfaceSet.IsGood(pFace[src + kPrev], pFace[src + k], pFace[src + i], points, direction);
              bool goodToKNext = SingleIndexedfaceSet.IsGood(pFace[src + i], pFace[src + k], pFace[src + kNext], points, direction);
              if (goodFromKPrev || goodToKNext)
              {
                Segment2D diagonal = new Segment2D(points[pFace[src + i]], points[pFace[src + k]]);
                int s = 0;
                for (; s < count; ++s)
                {
                  int sNext = s == count - 1U ? 0 : s + 1;
                  if (pFace[src + s] != pFace[src + i] && pFace[src + s] != pFace[src + k] && pFace[src + sNext] != pFace[src + i] && pFace[src + sNext] != pFace[src + k] && diagonal.CrossedWith(new Segment2D(points[pFace[src + s]], points[pFace[src + sNext]]), true))
                    break;
                }
                if (s == count)
                {
                  bool kIsGood = SingleIndexedfaceSet.IsGood(pFace[src + kPrev], pFace[src + k], pFace[src + kNext], points, direction);
                  // Candidates are ranked, and the search keeps the highest rank. Higher ranks
                  // prefer a k that is itself reflex and a split that is convex on both sides at
                  // both ends. Rank 7 meets every test, so the search stops there.
                  if (rank < 1)
                  {
                    best = k;
                    rank = 1;
                  }
                  if (rank < 3 && !kIsGood)
                  {
                    best = k;
                    rank = 3;
                  }
                  if (rank < 4 && !kIsGood && goodFromKPrev && goodToKNext)
                  {
                    best = k;
                    rank = 4;
                  }
                  if (rank < 5 && goodWithNext && goodWithPrev)
                  {
                    best = k;
                    rank = 5;
                  }
                  if (rank < 6 && !kIsGood && goodWithNext && goodWithPrev)
                  {
                    best = k;
                    rank = 6;
                  }
                  if (rank < 7 && !kIsGood && goodFromKPrev && goodToKNext && goodWithNext && goodWithPrev)
                  {
                    best = k;
                    rank = 7;
                  }
                  if (rank == 7)
                    break;
                }
              }
            }
          }
        }
        if (best != -1)
        {
          uint first = end;
          // Both pieces include vertices i and best. For example, with count 6, i = 1 and best =
          // 4, the first piece has 6 - 3 + 1 = 4 vertices (0, 1, 4, 5) and the second has 3 + 1 =
          // 4 vertices (1, 2, 3, 4).
          pFace[(int) first] = count - (uint) Math.Abs(i - best) + 1U;
          end += pFace[(int) first] + 1U;
          ++first;
          uint second = end;
          pFace[(int) second] = (uint) (Math.Abs(i - best) + 1);
          end += pFace[(int) second] + 1U;
          ++second;
          bool inFirst = true;
          for (int w = 0; w < count; ++w)
          {
            uint value = pFace[(int) src++];
            // The walk switches output piece at i and at best, and those two vertices are written
            // to both pieces.
            if (w == i || w == best)
            {
              inFirst = !inFirst;
              pFace[(int) first++] = value;
              pFace[(int) second++] = value;
            }
            else if (inFirst)
              pFace[(int) first++] = value;
            else
              pFace[(int) second++] = value;
          }
          break;
        }
      }
    }
    return end - dst;
  }

  /// <summary>
  /// Checks the turn made at n2 going from n1 to n3. The vertex counts as good unless the turn's
  /// direction value is the negation of the polygon's winding value.
  /// </summary>
  private static bool IsGood(
    uint n1,
    uint n2,
    uint n3,
    IPoint2DArray points,
    Directions direction)
  {
    Priteza.Geom2D.Point2D first = points[n1];
    Priteza.Geom2D.Point2D middle = points[n2];
    Priteza.Geom2D.Point2D last = points[n3];
    return (int) (middle - first).CalculateDirection(last - middle) != -(int) direction;
  }
}
