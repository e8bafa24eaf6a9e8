/*
 * Turns an indexed polygon mesh, where each face is a run of indices ended by -1, into one FaceEx
 * per face holding its own points, normals and texture coordinates, and can flatten those faces
 * back into plain collections. The constructor builds the faces from coordinates first, then
 * attaches normals and texture coordinates to the faces already in the list, so those later steps
 * depend on the face count set by the coordinate pass. Four flags record which data are present. A
 * pass that hits an ArgumentOutOfRangeException clears its flag, and ConvertToCollections then
 * leaves that data null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Priteza.Geom3D;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d {
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  class FaceCollection : List<FaceEx> {

    /// <summary>
    /// Set from null checks in the constructor and cleared by a failing pass; ConvertToCollections
    /// reads them to decide which outputs to fill.
    /// </summary>
    private bool hasCoordinates, hasNormals, hasTextureCoordinates, hasCoordinateIndexes;

    public FaceCollection(Point3DFCollection coordinates, Int32Collection coordinateIndexes,
      Vector3DFCollection normals, Int32Collection normalIndexes, bool normalPerVertex, bool ccw,
                          Point2DFCollection texCoords, Int32Collection texCoordIndexes) {
      hasNormals = normals != null;
      hasTextureCoordinates = texCoords != null;
      hasCoordinates = coordinates != null;
      hasCoordinateIndexes = coordinateIndexes != null;
      // Without both coordinates and their indexes no face is built and the list stays empty.
      if (!hasCoordinates || !hasCoordinateIndexes) return;

      // Per-vertex normals are read in the same loop as the points, position by position. The
      // normal indexes fall back to the coordinate indexes when none are given.
      if (hasNormals && normalPerVertex) {
        AssignCoordinates(
          coordinates, 
          coordinateIndexes,
          normalIndexes ?? coordinateIndexes,
          normals, 
          ccw);
      } else {
        AssignCoordinates(coordinates, coordinateIndexes, ccw);
        if (hasNormals && hasCoordinates) AssignNormals(normals, normalIndexes ?? coordinateIndexes, normalPerVertex, ccw);
      }

      if (!hasTextureCoordinates) return;
      AssignTexCoords(texCoords, texCoordIndexes ?? coordinateIndexes, ccw);
    }

    /// <summary>
    /// Walks the index list with i while j counts faces, starting a new TexCoords list at each -1,
    /// so index groups beyond the last face are ignored.
    /// </summary>
    private void AssignTexCoords(Point2DFCollection texCoords, Int32Collection texCoordIndexes, bool ccw) {
      try {
        if (Count > 0) this[0].TexCoords = new Point2DFCollection();

        if (texCoordIndexes[texCoordIndexes.Count-1] != -1) texCoordIndexes.Add(-1);

        for (int i = 0, j = 0; i < texCoordIndexes.Count && j < Count; i++)
          if (texCoordIndexes[i] == -1) {
            if(ccw) this[j].TexCoords.Reverse();
            if (++j < Count) this[j].TexCoords = new Point2DFCollection();
          } else {
            if (texCoords.Count == 0) continue;
            // When an index equals or exceeds the count, the element one lower is taken: with four
            // coordinates, index 4 yields texCoords[3], while index 5 throws and the catch drops
            // all texture coordinates.
            if (texCoords.Count <= texCoordIndexes[i])
              this[j].TexCoords.Add(texCoords[texCoordIndexes[i] - 1]);
            else
              this[j].TexCoords.Add(texCoords[texCoordIndexes[i]]);
          }
      }
      catch (ArgumentOutOfRangeException) {
        hasTextureCoordinates = false;
      }
    }

    private void CreateNormals() {
      Vector3DF v11, v12, pr11;
      foreach (FaceEx face in this) {
        face.Normals = new Vector3DFCollection();
        if (face.Points.Count < 3) {
          pr11 = new Vector3DF(0, 0, 0);
        } else {
          v11 = new Vector3DF(face.Points[0], face.Points[1]);
          v12 = new Vector3DF(face.Points[0], face.Points[2]);
          pr11 = v11.VectorProduct(v12); //v11 X v12
        }
        for (int i = 0; i < face.Points.Count; i++) face.Normals.Add(pr11);
      }
      hasNormals = true;
    }

    private void AssignCoordinates(Point3DFCollection coordinates, Int32Collection coordinateIndexes, bool ccw) {
      FaceEx face;
      try {
        face = new FaceEx {
          Points = new Point3DFCollection()
        };

        // Appends a -1 to the caller's own index collection when it is missing, so the last face
        // is also closed and added.
        if (coordinateIndexes[coordinateIndexes.Count-1] != -1) coordinateIndexes.Add(-1);

        for (int i = 0; i < coordinateIndexes.Count; i++)
          if (coordinateIndexes[i] == -1) {
            // With ccw set, each face's point order is reversed before the face is stored.
            if(ccw) face.Points.Reverse();
            Add(face);
            face = new FaceEx {
              Points = new Point3DFCollection()
            };
          } else {
            face.Points.Add(coordinates[coordinateIndexes[i]]);
          }
      }
      catch (ArgumentOutOfRangeException) {
        hasCoordinates = false;
      }
    }

    private void AssignCoordinates(
      Point3DFCollection coordinates,
      Int32Collection coordinateIndexes,
      Int32Collection normalIndexes,
      Vector3DFCollection normals,
      bool ccw
    ) {
      FaceEx face;
      try {
        face = new FaceEx {
          Points = new Point3DFCollection(),
          Normals = new Vector3DFCollection()
        };

        if (coordinateIndexes[coordinateIndexes.Count - 1] != -1) coordinateIndexes.Add(-1);

        for (int i = 0; i < coordinateIndexes.Count; i++)
          if (coordinateIndexes[i] == -1) {
            if (ccw) {
              face.Points.Reverse();
              face.Normals.Reverse();
            }
            Add(face);
            face = new FaceEx {
              Points = new Point3DFCollection(),
              Normals = new Vector3DFCollection()
            };
          } else {
            face.Points.Add(coordinates[coordinateIndexes[i]]);

            // Here a bad normal index throws inside the same try, so the catch clears
            // hasCoordinates rather than hasNormals.
            if (normals.Count != 0) face.Normals.Add(normals[normalIndexes[i]]);
          }
      }
      catch (ArgumentOutOfRangeException) {
        hasCoordinates = false;
      }
    }

    private void AssignNormals(Vector3DFCollection normals, Int32Collection indexes, bool normalPerVertex, bool ccw) {
      try {
        if (Count > 0) this[0].Normals = new Vector3DFCollection();

        if (indexes[indexes.Count-1] != -1) indexes.Add(-1);

        for (int i = 0, j = 0; i < indexes.Count && j < Count; i++)
          if (indexes[i] == -1) {
            if (ccw)
              for (int index = 0; index < this[j].Normals.Count; index++) {
                this[j].Normals[index] = this[j].Normals[index];
              }
            if (++j < Count) this[j].Normals = new Vector3DFCollection();
          } else {
            // Without per-vertex normals, each face index stands for one normal repeated once per
            // point, so a four-point face gets that normal four times. With per-vertex normals the
            // do-while adds it once.
            int k = 0;
            do {
              this[j].Normals.Add(normals[indexes[i]]);
              k++;
            } while (k < this[j].Points.Count && !normalPerVertex);
          }
      }
      catch (ArgumentOutOfRangeException) {
        hasNormals = false;
      }
    }

    /// <summary>
    /// Concatenates the faces' points, normals and texture coordinates in face order. If
    /// coordinates were lost, all four outputs stay null.
    /// </summary>
    public void ConvertToCollections(out Point3DFCollection coordinates, out uint[][] coordinateIndexes, out Vector3DFCollection normals, out Point2DFCollection texCoords) {
      coordinates = null;
      coordinateIndexes = null;
      normals = null;
      texCoords = null;

      if (hasCoordinates) {
        coordinates = new Point3DFCollection();
        for (int i = 0; i < Count; i++)
          coordinates.AddRange(this[i].Points);
      } else {
        return;
      }

      if (hasNormals) {
        normals = new Vector3DFCollection();
        for (int i = 0; i < Count; i++)
          normals.AddRange(this[i].Normals);
      }

      if (hasCoordinateIndexes) {
        coordinateIndexes = new uint[Count][];
        var ci = new uint[Count][];
        uint j = 0;
        // Because points are flattened in order, the indexes are just a running counter: faces of
        // three and four points give {0,1,2} and {3,4,5,6}.
        for (int i = 0; i < Count; i++) {
          ci[i] = new uint[this[i].Points.Count];
          for (int k = 0; k < this[i].Points.Count; k++)
            ci[i][k] = j++;
        }
        coordinateIndexes = ci;
      }

      if (!hasTextureCoordinates) return;
      texCoords = new Point2DFCollection();
      for (int i = 0; i < Count; i++)
        texCoords.AddRange(this[i].TexCoords);
    }

  }

  [SuppressMessage("ReSharper", "InconsistentNaming")]
  class FaceEx {
    private Point3DFCollection m_points;

    public Point3DFCollection Points {
      get { return m_points; }
      set { m_points = value; }
    }

    private Vector3DFCollection m_normals;

    public Vector3DFCollection Normals {
      get { return m_normals; }
      set { m_normals = value; }
    }

    private Point2DFCollection m_texCoords;

    public Point2DFCollection TexCoords {
      get { return m_texCoords; }
      set { m_texCoords = value; }
    }
  }
}
