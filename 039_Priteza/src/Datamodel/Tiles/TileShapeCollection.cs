using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
	#region TileShapeCollection

	/// <summary>
	/// The tile shapes read from the tile database; tiles find their shape here by ID.
	/// </summary>
	[Serializable]
	public sealed class TileShapeCollection : CollectionBaseEx<TileShape>
	{
		public TileShapeCollection()
		{
		}

		/// <summary>
		/// Returns the first shape with the ID, or null when none has it.
		/// </summary>
		public TileShape GetByID(uint id)
		{
			return this.FirstOrDefault(tileShape => tileShape.TileShapeID == id);
		}

		private TileShapeCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	#endregion
}
