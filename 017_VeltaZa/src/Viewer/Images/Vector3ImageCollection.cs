/*
 * Writes and reads a list of 3D vectors as an Int32 count followed by X, Y, Z floats per vector,
 * so two vectors take 4 + 2·12 = 28 bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace VeltaZa.Viewer.Images
{
    public class Vector3ImageCollection : List<Vector3Image>
    {
        public void WriteTo(BinaryWriter writer)
        {
            writer.Write(Count);

            foreach (Vector3Image vector in this)
            {
                writer.Write(vector.X);
                writer.Write(vector.Y);
                writer.Write(vector.Z);
            }
        }

        /// <summary>
        /// Appends exactly count vectors to any existing items; a stream that ends early throws
        /// EndOfStreamException.
        /// </summary>
        public void ReadFrom(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                float x = reader.ReadSingle();
                float y = reader.ReadSingle();
                float z = reader.ReadSingle();

                Add(new Vector3Image(x, y, z));
            }
        }
    }
}
