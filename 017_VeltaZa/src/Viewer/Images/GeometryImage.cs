/*
 * Carries mesh data (16-bit indices, positions, optional normals and texture coordinates, and a
 * transform) and writes it in a compact, versioned binary layout. SaveToStream and ReadFromStream
 * must keep the same order: version, two presence flags, indices, points, the optional blocks in
 * flag order, then the matrix. The ISerializable constructor can still rebuild an instance from
 * key/value data. GetObjectData refuses to write that way, so callers such as DrawingObjectImage
 * embed the SaveToStream bytes instead.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class GeometryImage : ISerializable
    {
        /// <summary>
        /// SaveToStream writes this first, and ReadFromStream accepts only this value; any other
        /// value throws NotImplementedException.
        /// </summary>
        const int BINARY_VERSION = 1;

        public UInt16Collection Indices { get; set; }
        public Vector3ImageCollection Points { get; set; }

        /// <summary>
        /// Normals and TexCoords may be null, and a null one is left out of the binary form
        /// entirely.
        /// </summary>
        public Vector3ImageCollection Normals { get; set; }
        public Vector2ImageCollection TexCoords { get; set; }

        public MatrixImage TransformMatrix { get; set; }

        public GeometryImage() { }

        /// <summary>
        /// Indices and Points must be present and non-null here, because the foreach and AddRange
        /// would throw otherwise. A null Normals or TexCoords array leaves that property null.
        /// </summary>
        protected GeometryImage(SerializationInfo info, StreamingContext context)
        {
            //пока оставим совместимость с бинарной сериализацией
            ushort[] indices = (ushort[])info.GetValue("Indices", typeof(ushort[]));
            Indices = new UInt16Collection();
            foreach (ushort index in indices)
            {
                Indices.Add(index);
            }

            Vector3Image[] points = (Vector3Image[])info.GetValue("Points", typeof(Vector3Image[]));
            Points = new Vector3ImageCollection();
            Points.AddRange(points);

            Vector3Image[] normals = (Vector3Image[])info.GetValue("Normals", typeof(Vector3Image[]));
            if (normals != null)
            {
                Normals = new Vector3ImageCollection();
                Normals.AddRange(normals);
            }

            Vector2Image[] texCoords = (Vector2Image[])info.GetValue("TexCoords", typeof(Vector2Image[]));
            if (texCoords != null)
            {
                TexCoords = new Vector2ImageCollection();
                TexCoords.AddRange(texCoords);
            }

            TransformMatrix = (MatrixImage)info.GetValue("TransformMatrix", typeof(MatrixImage));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new InvalidOperationException("Not supported anymore. Serialize with SaveToStream.");
        }

        public void SaveToStream(Stream stream)
        {
            // Disposing the writer also closes the stream passed in, so the caller cannot write
            // more to it afterwards.
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(BINARY_VERSION);

                // The two flags come before any data so the reader knows which optional blocks
                // follow. For example, a mesh with normals but no texture coordinates gives 1,
                // true, false, indices, points, normals, matrix.
                writer.Write(Normals != null);
                writer.Write(TexCoords != null);

                Indices.WriteTo(writer);
                Points.WriteTo(writer);

                if (Normals != null)
                {
                    Normals.WriteTo(writer);
                }

                if (TexCoords != null)
                {
                    TexCoords.WriteTo(writer);
                }

                // TransformMatrix must be non-null, because it is always written.
                TransformMatrix.WriteTo(writer);
            }
        }

        public static GeometryImage ReadFromStream(Stream stream)
        {
            // As in SaveToStream, disposing the reader closes the stream it was given.
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int version = reader.ReadInt32();

                if (version == BINARY_VERSION)
                {
                    bool hasNormals = reader.ReadBoolean();
                    bool hasTexCoords = reader.ReadBoolean();

                    UInt16Collection indices = new UInt16Collection();
                    indices.ReadFrom(reader);

                    Vector3ImageCollection points = new Vector3ImageCollection();
                    points.ReadFrom(reader);

                    Vector3ImageCollection normals = null;
                    if (hasNormals)
                    {
                        normals = new Vector3ImageCollection();
                        normals.ReadFrom(reader);
                    }

                    Vector2ImageCollection texCoords = null;
                    if (hasTexCoords)
                    {
                        texCoords = new Vector2ImageCollection();
                        texCoords.ReadFrom(reader);
                    }

                    MatrixImage transformMatrix = new MatrixImage();
                    transformMatrix.ReadFrom(reader);

                    // The instance is built only after every block has been read, so a stream that
                    // ends early throws before any GeometryImage is returned.
                    GeometryImage geometryImage = new GeometryImage();
                    geometryImage.Indices = indices;
                    geometryImage.Points = points;
                    geometryImage.Normals = normals;
                    geometryImage.TexCoords = texCoords;
                    geometryImage.TransformMatrix = transformMatrix;

                    return geometryImage;
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }
    }
}
