/*
 * Holds a named basket of tiles, tiling boards, room objects, textures and group objects, and
 * controls how the basket is written to and read from a serialization stream. The reading
 * constructor accepts older streams: optional entries fall back to empty collections or an empty
 * name. When the texture entry is absent, it rebuilds the textures from the older material list,
 * wrapping each material in a RegionMaterial. GetObjectData writes the name, tiles, textures, room
 * objects and groups under the same keys the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Materials;

using Priteza.Datamodel.Architect.GroupObjects;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;

using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Util;
using Material = Priteza.Datamodel.Materials.Material;
using MaterialCollection = Priteza.Datamodel.Materials.MaterialCollection;

namespace Priteza.Datamodel.Document;

[Serializable]
public class SelectionBasketData : ISerializable
{
	public string Name
	{
		get { return m_name; }
		set { m_name = value; }
	}

	public TileCollection Tiles
	{
		get { return m_tileCollection; }
		set { m_tileCollection = value; }
	}

	public List<TilingBoard> TilingBoards
	{
		get { return m_boardsCollection; }
		set { m_boardsCollection = value; }
	}

	public RoomObjectCollection Sanitary
	{
		get { return m_roomObjectCollection; }
		set { m_roomObjectCollection = value; }
	}

	public RegionMaterialCollection Textures
	{
		get { return  m_texturesCollectionNew; }
		set { m_texturesCollectionNew = value; }	
	}

	public GroupObjectCollection Groups
	{
		get { return m_groupObjectCollection; }
		set { m_groupObjectCollection = value; }
	}

	public SelectionBasketData()
	{
	}

	#region Serialization
	/// <summary>
	/// Field initializers also run in this constructor, so any field it doesn't assign keeps its
	/// initial value. Every field it does assign is replaced by the stream's value or by the
	/// fallback.
	/// </summary>
	protected SelectionBasketData(SerializationInfo info, StreamingContext context)
	{
		SerializationInfoEx exInfo = new SerializationInfoEx(info);

		// The 'm_name' value is not required, see managed constructor and settings 
		m_name = exInfo.GetValue<string>("m_name", "");

		// Unlike the entries around it, this one is read without a fallback value.
		m_tileCollection = exInfo.GetValue<TileCollection>("m_tileCollection");

		// Added first in context of additive model protocol. Nonrequired value
		m_roomObjectCollection = exInfo.GetValue<RoomObjectCollection>("m_roomObjectCollection", new RoomObjectCollection());

		// Added as extended details, not compulsory saving.
		m_groupObjectCollection = exInfo.GetValue<GroupObjectCollection>("m_groupObjectCollection", new GroupObjectCollection());

		// The 'm_texturesCollectionNew' value is not required.
		// Legacy format case when texture list was deserialized.
		m_texturesCollectionNew = exInfo.GetValue<RegionMaterialCollection>("m_texturesCollectionNew", new SerializationInfoEx.NoValueCallback<RegionMaterialCollection>(() => 
		{
			// For back compatibility of the tiled wall textures.
			try
			{
				// Falls back to the older key. SerializationInfo.GetValue throws
				// SerializationException when no entry has that name, and the catch below turns
				// that into an empty collection.
				var materialCollection = 
					(MaterialCollection) info.GetValue("m_texturesCollection", typeof(MaterialCollection));

				var regionMaterialCollection = new RegionMaterialCollection();
				// A stored null gives an empty collection. Otherwise each Material becomes one
				// RegionMaterial in the same order, so three stored materials give three region
				// materials.
				if (materialCollection != null)
				{
					foreach (Material material in materialCollection)
					{
						regionMaterialCollection.Add(new RegionMaterial(material));
					}
				}

				return regionMaterialCollection;
			}
			catch (SerializationException)
			{
			}

			return new RegionMaterialCollection();
		}));
	}

	/// <summary>
	/// Always writes the texture entry under the newer key, so streams written here carry
	/// m_texturesCollectionNew rather than the older material list.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("m_name", m_name);
		info.AddValue("m_tileCollection", m_tileCollection);
		info.AddValue("m_texturesCollectionNew", m_texturesCollectionNew);
		info.AddValue("m_roomObjectCollection", m_roomObjectCollection);
		info.AddValue("m_groupObjectCollection", m_groupObjectCollection);
	}
	#endregion

	/// <summary>
	/// These defaults give a freshly built basket an empty name and empty collections instead of
	/// nulls.
	/// </summary>
	private string m_name = "";
	private TileCollection m_tileCollection = new TileCollection();
	private List<TilingBoard> m_boardsCollection = new ();
	private RoomObjectCollection m_roomObjectCollection = new RoomObjectCollection();
	private RegionMaterialCollection m_texturesCollectionNew = new RegionMaterialCollection();
	private GroupObjectCollection m_groupObjectCollection = new GroupObjectCollection();
}
