/*
 * Integer list used for index data. It adds triangles in a chosen winding, widens unsigned arrays,
 * converts to int[], and reads or writes a count followed by Int32 values.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Geom2D
{
	public class Int32Collection : List<int>
	{
		/// <summary>
		/// With reversed false the last two indices are swapped (i1, i3, i2); with true they keep
		/// the given order.
		/// </summary>
		public void AddTriangle(int i1, int i2, int i3, bool reversed)
		{
			Add(i1);
			if (reversed)
			{
				Add(i2);
				Add(i3);
			}
			else
			{
				Add(i3);
				Add(i2);
			}
		}

		public void AddRange(ushort[] values)
		{
			foreach (var value in values)
			{
				Add(value);
			}
		}

		public void AddRange(uint[] values)
		{
			foreach (var value in values)
			{
				// In an unchecked context, values above Int32.MaxValue become negative.
				Add((int) value);
			}
		}
		public static implicit operator int[](Int32Collection collection)
		{
			var result = new int[collection.Count];
			collection.CopyTo(result);
			return result;
		}

		public void WriteTo(BinaryWriter writer)
		{
			writer.Write(Count);
			foreach (var value in this)
			{
				writer.Write(value);
			}
		}

		public void WriteTo(BinaryWriter writer, bool half)
		{
			// With half true only the first Count/2 items are written, so 7 items give 3.
			WriteTo(writer, half ? Count/2 : Count);
		}

		public void WriteTo(BinaryWriter writer, int count)
		{
			writer.Write(count);
			for (var h = 0; h < count; h++)
			{
				writer.Write(this[h]);
			}
		}

		/// <summary>
		/// Reads the format WriteTo produces and appends it after any existing items, reserving
		/// capacity for all of them first.
		/// </summary>
		public void ReadFrom(BinaryReader reader)
		{
			var count = reader.ReadInt32();
			Capacity = Count + count;
			for (var h = 0; h < count; h++)
			{
				var value = reader.ReadInt32();
				Add(value);
			}
		}
	}
}
