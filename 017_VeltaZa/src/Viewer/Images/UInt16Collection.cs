/*
 * A list of ushort values with a compact binary form: an Int32 count followed by two bytes per
 * value, so [1, 2] takes eight bytes.
 */
using System.Collections.Generic;
using System.IO;
namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class UInt16Collection : List<ushort>
    {
        public void WriteTo( BinaryWriter writer )
        {
            writer.Write(Count);
            foreach ( var value in this )
            {
                writer.Write(value);
            }
        }

        /// <summary>
        /// Appends to the existing items instead of replacing them; clear the list first to load a
        /// fresh one.
        /// </summary>
        public void ReadFrom( BinaryReader reader )
        {
            var count = reader.ReadInt32();
            for ( var i = 0; i < count; i++ )
            {
                Add(reader.ReadUInt16());
            }
        }
    }
}
