using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Represents list of Vector3DF
    /// </summary>
    public class Vector3DFCollection : List<Vector3DF>
    {
        /// <summary>
        /// Hides List.Add to return the index of the added vector, always the last position.
        /// </summary>
        public new int Add(Vector3DF vector)
        {
            base.Add(vector);
            return this.Count - 1;
        }

        /// <summary>
        /// Writes vector list to the specified writer.
        /// </summary>
        public void WriteTo(BinaryWriter writer)
        {
            // Layout is an Int32 count followed by X, Y, Z as singles per vector, the same as the
            // point collection.
            writer.Write(Count);
            foreach (Vector3DF v in this)
            {
                writer.Write(v.X);
                writer.Write(v.Y);
                writer.Write(v.Z);
            }
        }

        /// <summary>
        /// Writes vector list to the specified writer.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="half">If <b>true</b>, only a half of list will be writen.</param>
        public void WriteTo(BinaryWriter writer, bool half)
        {
            WriteTo(writer, half ? Count / 2 : Count);
        }

        /// <summary>
        /// Writes this list to the specified writer, but with defined size.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="count">Number of elements to write.</param>
        public void WriteTo(BinaryWriter writer, int count)
        {
            // The count prefix is written before any element, so a count above Count leaves a
            // partial record when the indexer throws.
            writer.Write(count);

            for (int i = 0; i < count; i++)
            {
                Vector3DF vector = this[i];
                writer.Write(vector.X);
                writer.Write(vector.Y);
                writer.Write(vector.Z);
            }
        }

        /// <summary>
        /// Reads vector list from specified reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadFrom(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Capacity covers existing plus incoming vectors because reading appends.
            Capacity = Count + count;

            for (int i = 0; i < count; i++)
                Add(new Vector3DF(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
        }
    }
}
