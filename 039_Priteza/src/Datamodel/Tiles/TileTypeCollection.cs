using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
	[Serializable]
	public sealed class TileTypeCollection : CollectionBaseEx<TileType>
	{
		public TileTypeCollection()
		{
		}

		/// <summary>
		/// Matches by TyleTypeID, not by reference; null is never contained.
		/// </summary>
		public bool Contains(TileType value)
		{
			return value != null && ContainsID(value.TyleTypeID);
		}

		public bool ContainsID(uint id)
		{
			return this.Any(type => type.TyleTypeID == id);
		}

		/// <summary>
		/// Returns null when no type has the ID.
		/// </summary>
		public TileType GetByID(uint id)
		{
			return this.FirstOrDefault(type => type.TyleTypeID == id);
		}

		private TileTypeCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
