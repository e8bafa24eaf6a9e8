/*
 * Holds a tile shape's id and its outline text, and carries both through .NET serialization and
 * DeepCloneable copying.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Custom outline of a tile from the catalogue; Data holds it in the text form of IndexedShape.
	/// </summary>
	[Serializable]
	public class TileShape : DeepCloneable, ISerializable
	{
		private uint m_tileShapeID;
		private string m_data;

		public TileShape() { }

		public TileShape(uint id)
		{
			m_tileShapeID = id;
		}

		public uint TileShapeID
		{
			get { return m_tileShapeID; }
			set { m_tileShapeID = value; }
		}

		public string Data
		{
			get { return m_data; }
			set { m_data = value; }
		}

		#region ISerializable Members
		/// <summary>
		/// The key names here match GetObjectData and must stay unchanged so that stored data still
		/// loads.
		/// </summary>
		protected TileShape(SerializationInfo info, StreamingContext context)
		{
			m_tileShapeID = info.GetUInt32("m_tileShapeID");
			m_data = info.GetString("m_data");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_tileShapeID", m_tileShapeID);
			info.AddValue("m_data", m_data);
		}
		#endregion

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			// Passing mapDict to the base lets the cloning scheme track this copy; the id is a
			// value and the string is immutable, so both are copied directly.
			return new TileShape(this, mapDict);
		}

		private TileShape(TileShape s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			m_tileShapeID = s.m_tileShapeID;
			m_data = s.m_data;
		}
	}
}
