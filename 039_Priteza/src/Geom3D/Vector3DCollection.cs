using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Parameterless collection of 3D vectors
    /// </summary>
    public class Vector3DCollection : List<Vector3D>
    {
        /// <summary>
        /// Writes vector list to the specified writer.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="half">If <b>true</b>, only a half of list will be writen.</param>
        public void WriteTo(BinaryWriter writer, bool half)
        {
            // Integer division rounds down, so 5 vectors write 2.
            WriteTo(writer, half ? Count / 2 : Count);
        }

        /// <summary>
        /// Writes this list to the specified writer, but with defined size.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="count">Number of elements to write.</param>
        public void WriteTo(BinaryWriter writer, int count)
        {
            writer.Write(count);

            for (int i = 0; i < count; i++)
            {
                Vector3D vector = this[i];
                // Doubles are narrowed to float so the stream layout matches the float
                // collections; precision beyond single is lost.
                writer.Write((float)vector.X);
                writer.Write((float)vector.Y);
                writer.Write((float)vector.Z);
            }
        }

        /// <summary>
        /// Writes vector list to the specified writer.
        /// </summary>
        public void WriteTo(BinaryWriter writer)
        {
            // Layout is an Int32 count followed by X, Y, Z as singles per vector.
            writer.Write(Count);
            foreach (Vector3D v in this)
            {
                writer.Write((float)v.X);
                writer.Write((float)v.Y);
                writer.Write((float)v.Z);
            }
        }

        /// <summary>
        /// Reads vector list from specified reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadFrom(BinaryReader reader)
        {
            // Read values are appended to existing contents; nothing is cleared first.
            int count = reader.ReadInt32();

            for (int i = 0; i < count; i++)
                Add(new Vector3D(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
        }
    }
}
