/*
 * Writes and reads a list of 2D vectors as an Int32 count followed by X,Y float pairs, so three
 * vectors take 4 + 3·8 = 28 bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace VeltaZa.Viewer.Images
{
    public class Vector2ImageCollection : List<Vector2Image>
    {
        public void WriteTo(BinaryWriter writer)
        {
            writer.Write(Count);

            foreach (Vector2Image vector in this)
            {
                writer.Write(vector.X);
                writer.Write(vector.Y);
            }
        }

        /// <summary>
        /// Appends to the current contents rather than replacing them, which is why readers start
        /// from a fresh collection.
        /// </summary>
        public void ReadFrom(BinaryReader reader)
        {
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
            {
                float x = reader.ReadSingle();
                float y = reader.ReadSingle();

                Add(new Vector2Image(x, y));
            }
        }
    }
}
