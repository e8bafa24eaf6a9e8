/*
 * Stores a catalogue tile type's id, names and description, supports .NET serialization and
 * DeepCloneable copying, and keeps the id fixed after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Tile type of the catalogue (UNI, DEK, BOR ...): id, names and description.
	/// </summary>
	[Serializable]
	public class TileType : DeepCloneable, ISerializable
	{
		private uint m_tileTypeID;
		private string m_name;
		private string m_shortName;
		private string m_description;

		public TileType() { }

		public TileType(uint id)
		{
			m_tileTypeID = id;
		}

		/// <summary>
		/// The TileTypes value is cast to its number, so this is the same as new
		/// TileType((uint)type).
		/// </summary>
		public TileType(TileTypes type) : this((uint)type) { }

		/// <summary>ID; the values of TileTypes are the known ones.</summary>
		public uint TyleTypeID
		{
			// There is no setter: the id comes only from a constructor, deserialization or a
			// clone.
			get { return m_tileTypeID; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>Short name, for example "UNI"; Tile.GetTileType maps it to TileTypes.</summary>
		public string ShortName
		{
			get { return m_shortName; }
			set { m_shortName = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public override string ToString()
		{
			// Returns null when Name was never set, so code that displays a type receives null in
			// that case.
			return Name;
		}

		#region ISerializable Members
		/// <summary>
		/// The keys mirror GetObjectData; renaming either side stops data written earlier from
		/// loading.
		/// </summary>
		protected TileType(SerializationInfo info, StreamingContext context)
		{
			m_tileTypeID = info.GetUInt32("m_tileTypeID");
			m_name = info.GetString("m_name");
			m_shortName = info.GetString("m_shortName");
			m_description = info.GetString("m_description");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_tileTypeID", m_tileTypeID);
			info.AddValue("m_name", m_name);
			info.AddValue("m_shortName", m_shortName);
			info.AddValue("m_description", m_description);
		}
		#endregion

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TileType(this, mapDict);
		}

		/// <summary>
		/// Copies all four fields; the strings are immutable, so the copy and the source cannot
		/// change each other through them.
		/// </summary>
		private TileType(TileType s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
		{
			m_tileTypeID = s.m_tileTypeID;
			m_name = s.m_name;
			m_shortName = s.m_shortName;
			m_description = s.m_description;
		}
	}
}
