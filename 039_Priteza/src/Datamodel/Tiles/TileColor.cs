/*
 * Describes a tile color by numeric ID, word ID, name, two RGB colors and texture strings, and
 * keeps such colors in a collection keyed by ID. TileColor supports binary serialization through
 * named entries. It supports deep cloning through a copy constructor, which DeepCloneable reaches
 * via DeepCloneHelper. TileColorCollection stores colors in the DictionaryBase hashtable under
 * TileColorID, so each ID holds at most one color.
 */
namespace Priteza.Datamodel.Tiles
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.Serialization;
	using global::Priteza.Datamodel.Util;
	using global::Priteza.Datamodel.Details.Common;

	#region TileColor
	/// <summary>
	/// Summary description for TileColor.
	/// </summary>
	[Serializable]
	public class TileColor : DeepCloneable, ISerializable
	{
		#region fields
		/// <summary>
		/// Can be set only by a constructor, and it is the key that TileColorCollection stores the
		/// color under.
		/// </summary>
		private uint	m_tileColorID;
		private uint	m_wordID;
		string	m_name;
		Color	m_primaryRGBColor;
		Color	m_secondaryRGBColor;
		string	m_texture;
		string	m_textureDescription;
		#endregion

		#region constructors
		public TileColor()
		{
		}
		public TileColor(uint id)
		{
			m_tileColorID = id;
		}
		#endregion

		#region properties
		public uint TileColorID
		{
			get { return m_tileColorID; }
		}
		public uint WordID
		{
			get{return m_wordID;}
			set{m_wordID = value;}
		}
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public Color PrimaryRGBColor
		{
			get { return m_primaryRGBColor; }
			set { m_primaryRGBColor = value; }
		}
		public Color SecondaryRGBColor
		{
			get { return m_secondaryRGBColor; }
			set { m_secondaryRGBColor = value; }
		}
		public string Texture
		{
			get { return m_texture; }
			set { m_texture = value; }
		}
		public string TextureDescription
		{
			get { return m_textureDescription; }
			set { m_textureDescription = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Returns Name, which is null until it is set.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region serialization

		// Deserialization Constructor
		protected TileColor( SerializationInfo info , StreamingContext context )
		{
			// The typed reads throw when a key is missing, so every entry read directly here must
			// be present.
			m_name = info.GetString( "m_name" );
			m_primaryRGBColor = (Color)info.GetValue( "m_primaryRGBColor" , typeof( Color ) );
			m_secondaryRGBColor = (Color)info.GetValue( "m_secondaryRGBColor" , typeof( Color ) );
			m_texture = info.GetString( "m_texture" );
			m_textureDescription = info.GetString( "m_textureDescription" );
			m_tileColorID = info.GetUInt32( "m_tileColorID" );

			//-- Recent addition
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			// Passes the field's current value, zero at this point, as the second argument, unlike
			// the direct reads above.
			m_wordID = infoEx.GetValue<uint>("m_wordID", m_wordID);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue( "m_name" , m_name );
			info.AddValue( "m_primaryRGBColor" , m_primaryRGBColor );
			info.AddValue( "m_secondaryRGBColor" , m_secondaryRGBColor );
			info.AddValue( "m_texture" , m_texture );
			info.AddValue( "m_textureDescription" , m_textureDescription );
			info.AddValue( "m_tileColorID" , m_tileColorID );
			info.AddValue( "m_wordID", m_wordID);
		}

		#endregion

		#region deepcopy

		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper( System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict )
		{
			return new TileColor( this , mapDict );
		}

		/// <summary>
		/// Copies every field by value. Color is a struct and strings are immutable, so these
		/// fields share no mutable state with the source.
		/// </summary>
		protected TileColor( TileColor s , System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base( s , mapDict )
		{
			m_name = s.m_name;
			m_primaryRGBColor = s.m_primaryRGBColor;
			m_secondaryRGBColor = s.m_secondaryRGBColor;
			m_texture = s.m_texture;
			m_textureDescription = s.m_textureDescription;
			m_tileColorID = s.m_tileColorID;
			m_wordID = s.m_wordID;
		}


		#endregion

	}
	#endregion

	#region TileColorCollection
	/// <summary>
	/// Summary description for TileColorCollection.
	/// </summary>
	[Serializable]
	public class TileColorCollection : DictionaryBase
	{
		#region constructors
		public TileColorCollection()
		{
		}
		#endregion

		#region indexers
		/// <summary>
		/// Getting a missing ID returns null, and setting adds or replaces the entry for that ID.
		/// </summary>
		public TileColor this[uint index]
		{
			get
			{
				return ((TileColor)(InnerHashtable[index]));
			}
			set
			{
				InnerHashtable[index] = value;
			}
		}
		#endregion

		#region methods
		public void Add(TileColor resource)
		{
			// Throws if a color with the same TileColorID is already stored, because Hashtable.Add
			// rejects duplicate keys.
			InnerHashtable.Add(resource.TileColorID, resource);
		}

		public void AddRange(TileColor[] value)
		{
		}

		public void AddRange(TileColorCollection value)
		{
		}

		public bool Contains(TileColor value)
		{
			return InnerHashtable.Contains(value.TileColorID);
		}

		public int IndexOf(TileColor value)
		{
			return 0;
		}

		public void Remove(TileColor value)
		{
			// Removing an ID that is not present does nothing.
			InnerHashtable.Remove(value.TileColorID); 
		}

		public TileColor GetByID(uint id)
		{
			return (InnerHashtable.Contains(id) ? ((TileColor)(this.InnerHashtable[id])) : ((TileColor)(null)));
		}

        /// <summary>
        /// Copies the colors in hashtable order, which is not sorted by ID.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            InnerHashtable.Values.CopyTo(array, index);
        }
		#endregion
	}
	#endregion
}
