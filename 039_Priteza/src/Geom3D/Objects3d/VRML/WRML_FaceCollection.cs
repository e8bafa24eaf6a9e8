/*
 * Rebuilds polygon faces from indexed coordinate, normal and texture data and flattens them again
 * into per-corner buffers. Index lists are flat, with -1 ending each face. InitFaceCollection
 * fills points and normals first, computing flat normals when none are given, and then adds
 * texture coordinates to the faces already made. Flags record which data are present and are
 * cleared when an index is out of range. ConvertToCollections emits the data in face order, with
 * fresh sequential indexes passed to SingleIndexedfaceSet.Triangulate.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d.VRML
{
    class WRML_FaceCollection : List<WRML_Face>
    {
        /// <summary>
        /// Set in InitFaceCollection and lowered on index errors; ConvertToCollections emits only
        /// the data whose flag is still true.
        /// </summary>
        bool hasCoordinateIndexes;
        bool hasCoordinates;
        bool hasNormals;
        bool hasTextureCoordinates;

        /// <summary>
        /// Flattens the jagged index arrays into -1-terminated lists, so faces {0,1,2} and {2,3,0}
        /// become 0,1,2,-1,2,3,0,-1. Normals and NormalIndexes must be non-null here, and so must
        /// TexCoordIndexes when TexCoords is set. It passes ccw as false, so corner order is kept
        /// as read whatever the set's CCW flag says.
        /// </summary>
        public WRML_FaceCollection(VRML_IndexedFaceSet indexedFaceSet)
        {
            Int32Collection coordsIndexes = new Int32Collection();
            Int32Collection normalIndexes = new Int32Collection();
            Int32Collection textureIndexes = null;
            foreach (uint[] indexes in indexedFaceSet.CoordIndexes)
            {
                coordsIndexes.AddRange(indexes.ToArray());
                coordsIndexes.Add(-1);
            }
            foreach (uint[] indexes in indexedFaceSet.NormalIndexes)
            {
                normalIndexes.AddRange(indexes.ToArray());
                normalIndexes.Add(-1);
            }
            Point3DFCollection corods = new Point3DFCollection();
            corods.AddRange(indexedFaceSet.Coords.ToArray());
            Vector3DFCollection normals = new Vector3DFCollection();
            // Converts each Vector3D to the single-precision Vector3DF.
            foreach (Vector3D normal in indexedFaceSet.Normals)
                normals.Add(new Vector3DF(normal));
            Point2DFCollection texCoords = null;
            if (indexedFaceSet.TexCoords != null)
            {
                texCoords = new Point2DFCollection();
                textureIndexes = new Int32Collection();
                foreach (uint[] indexes in indexedFaceSet.TexCoordIndexes)
                {
                    textureIndexes.AddRange(indexes.ToArray());
                    textureIndexes.Add(-1);
                }
                texCoords.AddRange(indexedFaceSet.TexCoords.ToArray());
            }
            InitFaceCollection(corods, coordsIndexes, normals, normalIndexes, true, false, texCoords, textureIndexes);
        }

        public WRML_FaceCollection(Point3DFCollection coordinates, Int32Collection coordinateIndexes, Vector3DFCollection normals, Int32Collection normalIndexes, bool normalPerVertex, bool ccw, Point2DFCollection texCoords, Int32Collection texCoordIndexes)
        {
            InitFaceCollection(coordinates, coordinateIndexes, normals, normalIndexes, normalPerVertex, ccw, texCoords, texCoordIndexes);
        }

        /// <summary>
        /// Without coordinates or coordinate indexes it builds no faces. Missing normal or texture
        /// indexes fall back to the coordinate indexes, so those attributes then share the
        /// coordinate numbering.
        /// </summary>
        void InitFaceCollection(Point3DFCollection coordinates, Int32Collection coordinateIndexes, Vector3DFCollection normals,
            Int32Collection normalIndexes, bool normalPerVertex, bool ccw, Point2DFCollection texCoords, Int32Collection texCoordIndexes)
        {
            hasNormals = normals != null;
            hasTextureCoordinates = texCoords != null;
            hasCoordinates = coordinates != null;
            hasCoordinateIndexes = coordinateIndexes != null;
            if (!hasCoordinates || !hasCoordinateIndexes) return;
            if (hasNormals)
            {
                AssignCoordinates(coordinates, coordinateIndexes, normalIndexes ?? coordinateIndexes, normals, ccw);
            }
            else
            {
                AssignCoordinates(coordinates, coordinateIndexes, ccw);
                // Called only after the faces exist, because CreateNormals reads their points.
                CreateNormals();
            }
            if (hasTextureCoordinates)
            {
                // Runs last because it fills the faces that AssignCoordinates created.
                AssignTexCoords(texCoords, texCoordIndexes ?? coordinateIndexes, ccw);
            }
        }

        /// <summary>
        /// Walks the -1-separated list, filling faces in order; each -1 closes the current face,
        /// reversing it when ccw, and starts the next. Index groups beyond the face count are
        /// ignored. If indexing throws ArgumentOutOfRangeException, texture coordinates are dropped
        /// from the output.
        /// </summary>
        void AssignTexCoords(Point2DFCollection texCoords, Int32Collection texCoordIndexes, bool ccw)
        {
            try
            {
                if (Count > 0) this[0].TexCoords = new Point2DFCollection();
                // A missing final -1 is appended so the last face closes; this changes the
                // caller's list.
                if (texCoordIndexes[texCoordIndexes.Count - 1] != -1) texCoordIndexes.Add(-1);
                for (int i = 0, faceIndex = 0; i < texCoordIndexes.Count && faceIndex < Count; i++)
                {
                    if (texCoordIndexes[i] == -1)
                    {
                        if (ccw) this[faceIndex].TexCoords.Reverse();
                        faceIndex++;
                        if (faceIndex < Count) this[faceIndex].TexCoords = new Point2DFCollection();
                    }
                    else
                    {
                        this[faceIndex].TexCoords.Add(texCoords[texCoordIndexes[i]]);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                hasTextureCoordinates = false;
            }
        }

        /// <summary>
        /// Every corner of a face gets the same normal: the vector product of the vectors built
        /// from points 0 and 1 and from points 0 and 2, not normalized. Faces with fewer than three
        /// points get a zero normal.
        /// </summary>
        void CreateNormals()
        {
            Vector3DF vector1, vector2, normal;
            foreach (WRML_Face face in this)
            {
                face.Normals = new Vector3DFCollection();
                if (face.Points.Count < 3) normal = new Vector3DF(0.0f, 0.0f, 0.0f);
                else
                {
                    vector1 = new Vector3DF(face.Points[0], face.Points[1]);
                    vector2 = new Vector3DF(face.Points[0], face.Points[2]);
                    normal = vector1.VectorProduct(vector2);
                }
                for (int i = 0; i < face.Points.Count; i++)
                    face.Normals.Add(normal);
            }
            hasNormals = true;
        }


        /// <summary>
        /// Splits the flat list at each -1 into faces of looked-up points, reversing each face when
        /// ccw. Example: 0,1,2,-1,2,3,0 gets a -1 appended and yields (p0,p1,p2) and (p2,p3,p0);
        /// two -1 in a row add an empty face. An out-of-range index clears hasCoordinates, so
        /// ConvertToCollections returns nothing.
        /// </summary>
        void AssignCoordinates(Point3DFCollection coordinates, Int32Collection coordinateIndexes, bool ccw)
        {
            try
            {
                WRML_Face _face = new WRML_Face();
                _face.Points = new Point3DFCollection();
                if (coordinateIndexes[coordinateIndexes.Count - 1] != -1) coordinateIndexes.Add(-1);
                for (int i = 0; i < coordinateIndexes.Count; i++)
                {
                    if (coordinateIndexes[i] == -1)
                    {
                        if (ccw) _face.Points.Reverse();
                        Add(_face);
                        _face = new WRML_Face();
                        _face.Points = new Point3DFCollection();
                    }
                    else
                    {
                        _face.Points.Add(coordinates[coordinateIndexes[i]]);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                hasCoordinates = false;
                return;
            }
        }

        /// <summary>
        /// Same split, but each normal is looked up at the same position i in normalIndexes, so
        /// that list needs at least as many entries as the coordinate list, with its -1s in the
        /// same places.
        /// </summary>
        void AssignCoordinates(Point3DFCollection coordinates, Int32Collection coordinateIndexes, Int32Collection normalIndexes, Vector3DFCollection normals, bool ccw)
        {
            try
            {
                WRML_Face _face = new WRML_Face();
                _face.Points = new Point3DFCollection();
                _face.Normals = new Vector3DFCollection();
                if (coordinateIndexes[coordinateIndexes.Count - 1] != -1) coordinateIndexes.Add(-1);
                for (int i = 0; i < coordinateIndexes.Count; i++)
                {
                    if (coordinateIndexes[i] == -1)
                    {
                        if (ccw)
                        {
                            _face.Points.Reverse();
                            _face.Normals.Reverse();
                        }
                        Add(_face);
                        _face = new WRML_Face();
                        _face.Points = new Point3DFCollection();
                        _face.Normals = new Vector3DFCollection();
                    }
                    else
                    {
                        _face.Points.Add(coordinates[coordinateIndexes[i]]);
                        _face.Normals.Add(normals[normalIndexes[i]]);
                    }
                }

            }
            catch (System.ArgumentOutOfRangeException)
            {
                hasCoordinates = false;
                return;
            }
        }

        /// <summary>
        /// All outputs start null and stay null when coordinates are missing. Points, normals and
        /// texture coordinates are concatenated face by face, so position k refers to the same
        /// corner in each list when every face has equal counts.
        /// </summary>
        public void ConvertToCollections(out Point3DFCollection coordinates, out Int32Collection coordinateIndexes, out Vector3DFCollection normals, out Point2DFCollection texCoords)
        {
            coordinates = null;
            coordinateIndexes = null;
            normals = null;
            texCoords = null;
            if (hasCoordinates)
            {
                coordinates = new Point3DFCollection();
                for (int i = 0; i < Count; i++)
                    coordinates.AddRange(this[i].Points);
            }
            else return;
            if (hasNormals)
            {
                normals = new Vector3DFCollection();
                for (int i = 0; i < Count; i++)
                    normals.AddRange(this[i].Normals);
            }
            if (hasCoordinateIndexes)
            {
                coordinateIndexes = new Int32Collection();
                // Gives each corner a fresh sequential index: a triangle followed by a quad gives
                // {0,1,2} and {3,4,5,6}, matching the flattened coordinates that Triangulate
                // receives.
                uint[][] temp = new uint[Count][];
                uint index = 0;
                for (int i = 0; i < Count; i++)
                {
                    temp[i] = new uint[this[i].Points.Count];
                    for (int j = 0; j < this[i].Points.Count; j++)
                        temp[i][j] = index++;
                }
                coordinateIndexes.AddRange(SingleIndexedfaceSet.Triangulate(temp,coordinates.ToArray()));
            }
            if (hasTextureCoordinates)
            {
                texCoords = new Point2DFCollection();
                for (int i = 0; i < Count; i++)
                    texCoords.AddRange(this[i].TexCoords);
            }
        }
    }
}
