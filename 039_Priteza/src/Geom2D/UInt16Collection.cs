/*
 * UInt16Collection is a typed list of 16-bit values over CollectionBase's InnerList, with triangle
 * appends and binary read and write. The binary form is an Int32 count followed by that many
 * UInt16 values, and ReadFrom appends to the existing contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;

namespace Priteza.Geom2D
{
	[Serializable()]
	public class UInt16Collection: CollectionBase
	{
		public UInt16Collection()
		{}
		public UInt16 this[int index]
		{
			get { return (UInt16)InnerList[index]; }
			set { InnerList[index] = value; }
		}
		public int Add(UInt16 value)
		{
			return InnerList.Add(value);
		}
		/// <summary>
		/// If reversed is true, the order is i1, i2, i3; otherwise it is i1, i3, i2.
		/// </summary>
		public void AddTriangle(UInt16 i1, UInt16 i2, UInt16 i3, bool reversed)
		{
			InnerList.Add(i1);
			if (reversed)
			{
				InnerList.Add(i2);
				InnerList.Add(i3);
			}
			else
			{
				InnerList.Add(i3);
				InnerList.Add(i2);
			}
		}
		public void AddRange(UInt16Collection value)
		{
			InnerList.AddRange(value);
		}
		public void AddRange(UInt16[] values)
		{
			InnerList.AddRange(values);
		}
		public bool Contains(UInt16 item)
		{
			return InnerList.Contains(item);
		}
		public void Insert(int index, UInt16 value) 
		{
			InnerList.Insert(index, value);
		}	
		public void Remove(UInt16 obj) 
		{
			InnerList.Remove(obj);
		}	
		public void CopyTo(UInt16[] array)
		{
			InnerList.CopyTo(array, 0);
		}
		public static implicit operator UInt16[](UInt16Collection collection)
		{
			UInt16[] retVal = new UInt16[collection.Count];
			collection.CopyTo(retVal);
			return retVal;
		}
		public void WriteTo(BinaryWriter writer)
		{
			writer.Write(this.Count);
			foreach (UInt16 i in this)
			{
				writer.Write(i);
			}
		}
		public void WriteTo(BinaryWriter writer, bool half)
		{
			// half writes the first Count/2 values, rounding down, so 7 values give 3.
			WriteTo(writer, half ? Count/2 : Count);
		}
		/// <summary>
		/// count must not exceed Count, since this[i] is read for each index below it.
		/// </summary>
		public void WriteTo(BinaryWriter writer, int count)
		{
			writer.Write(count);
			for (int i = 0; i < count; i++)
			{
				writer.Write(this[i]);
			}
		}
		public void ReadFrom(BinaryReader reader)
		{
			Int32 count = reader.ReadInt32();
			// Sizes capacity once for the existing items plus the incoming ones before the reads.
			Capacity = Count + count;
			for (int i = 0; i < count; i++)
			{
				Add(reader.ReadUInt16());
			}
		}

		public UInt16[] ToArray()
		{
			return (UInt16[])InnerList.ToArray(typeof(UInt16));
		}

		public Int32[] ToInt32Array()
		{
			Int32[] retVal = new Int32[Count];
			for (int i = 0; i < Count; ++i)
			{
				retVal[i] = this[i];
			}
			return retVal;
		}
	}
}
