/*
 * Lays out two tiles in a checkerboard on top of SimpleSchema, so cells sharing an edge get
 * different tiles. SwapTiles flips which tile sits on the cells where x+y is even. The swap flag
 * is kept through serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling {
	[Serializable]
	public class CheckboardSchema : SimpleSchema, ISerializable {
		private int m_swapped;

		public CheckboardSchema(Tile main, Tile secondary) {
			if (main == null) {
				throw new ArgumentNullException("main");
			}
			if(secondary==null){
				throw new ArgumentNullException("secondary");
			}
			this.Tiles.Add(main);
			this.Tiles.Add(secondary);
            
		}

		/// <summary>
		/// Returns the first two tiles, as many as exist, plus InsertedTile when it is set.
		/// </summary>
		public override TileCollection GetUsedTiles() {
			TileCollection ret = new TileCollection();
			if (Tiles.Count > 0)
				ret.Add(Tiles[0]);
			if (Tiles.Count > 1)
				ret.Add(Tiles[1]);
			if (InsertedTile != null)
				ret.Add(InsertedTile);
			return ret;
		}

		protected override Tile GetTileIndexAt(int x, int y) {
			// With one tile there is no second tile to alternate with, so that tile fills every
			// cell.
			if (this.Tiles.Count == 1) return Tiles[0];

			// Math.Abs keeps the index non-negative, because C# % keeps the sign of a negative
			// sum. For (-1,0), |-1|=1 selects Tiles[1], and with SwapTiles on it selects Tiles[0].
			return Tiles[(Math.Abs(x+y)+m_swapped)%2];
		}

		public bool SwapTiles {
			get {
				return (m_swapped == 1);
			}
			set {
				m_swapped = value ? 1 : 0;
			}
		}

		protected CheckboardSchema(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			m_swapped = info.GetInt32("m_swapped");
		}

		public override void GetObjectData(
			SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("m_swapped", m_swapped);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
			return new CheckboardSchema(this, mapDict);
		}

		private CheckboardSchema(CheckboardSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
			base(s, mapDict) {
			this.m_swapped = s.m_swapped;
			}
	}
}
