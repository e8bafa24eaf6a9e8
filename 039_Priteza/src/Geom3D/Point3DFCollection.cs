using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Represents list of Point3DF
    /// </summary>
    public class Point3DFCollection : List<Point3DF>
    {
        /// <summary>
        /// Point added event handler
        /// </summary>
        public delegate void PointAddHandler();

        /// <summary>
        /// Hides List.Add to return the index of the new element, which is always the last
        /// position.
        /// </summary>
        public new int Add(Point3DF point)
        {
            base.Add(point);
            return this.Count - 1;
        }

        /// <summary>
        /// The double-precision point is narrowed to float before it is stored.
        /// </summary>
        public int Add(Point3D point)
        {
            base.Add(new Point3DF(point));
            return this.Count - 1;
        }

        /// <summary>
        /// Writes point list to the specified writer.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="half">If <b>true</b>, only a half of list will be writen.</param>
        public void WriteTo(BinaryWriter writer, bool half)
        {
            // Integer division rounds down, so a list of 5 writes 2 points.
            WriteTo(writer, half ? Count / 2 : Count);
        }

        /// <summary>
        /// Writes this list to the specified writer, but with defined size.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="count">Number of elements to write.</param>
        public void WriteTo(BinaryWriter writer, int count)
        {
            // The count prefix must equal the number of triples written, because ReadFrom trusts
            // it; a count above Count throws partway after the prefix is already written.
            writer.Write(count);

            for (int i = 0; i < count; i++)
            {
                Point3DF point = this[i];
                writer.Write(point.X);
                writer.Write(point.Y);
                writer.Write(point.Z);
            }
        }

        /// <summary>
        /// Writes point list to the specified writer.
        /// </summary>
        public void WriteTo(BinaryWriter writer)
        {
            // Layout is an Int32 count followed by X, Y, Z as singles for each point, 4 + 12 *
            // Count bytes in all.
            writer.Write(Count);
            foreach (Point3DF p in this)
            {
                writer.Write(p.X);
                writer.Write(p.Y);
                writer.Write(p.Z);
            }
        }

        /// <summary>
        /// Reads point list from specified reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadFrom(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Points are appended to any existing contents, so capacity is sized for old plus new
            // elements.
            Capacity = Count + count;

            for (int i = 0; i < count; i++)
                Add(new Point3DF(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
        }
    }
}
