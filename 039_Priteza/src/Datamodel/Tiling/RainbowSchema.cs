/*
 * Colors cells in stripes: each cell's tile index is x*m_kx + y*m_ky wrapped into the tile count,
 * so the pair (m_kx, m_ky) sets the stripe direction. With Solid (0,0), the first tile is laid
 * everywhere. Dirrection converts between the enum and that pair, the constructor requires at
 * least one tile, and the pair is serialized and cloned with the schema.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling
{
	/// <summary>
	/// Summary description for RainbowSchema.
	/// </summary>
    [Serializable]
    public class RainbowSchema : SimpleSchema
    {
        #region Properties
        public LinesDirrection Dirrection
        {
            get
            {
                // Encodes the pair as m_kx + 10*m_ky, so BackDiagonal (1,-1) gives 1 - 10 = -9 and
                // Vertical (0,1) gives 10; any other pair throws.
                int k = m_kx + m_ky * 10;
                switch (k)
                {
                    case 11:
                        return LinesDirrection.Diagonal;
                    case 10:
                        return LinesDirrection.Vertical;
                    case 1:
                        return LinesDirrection.Horisontal;
                    case -9:
                        return LinesDirrection.BackDiagonal;
                    case 0:
                        return LinesDirrection.Solid;
                    default:
                        throw new InvalidOperationException("unexpacted stae");
                }
            }
            set
            {
                switch (value)
                {
                    case LinesDirrection.Solid:
                        m_kx = 0;
                        m_ky = 0;
                        break;
                    case LinesDirrection.Diagonal:
                        m_kx = 1;
                        m_ky = 1;
                        break;
                    case LinesDirrection.Horisontal:
                        m_kx = 1;
                        m_ky = 0;
                        break;
                    case LinesDirrection.Vertical:
                        m_kx = 0;
                        m_ky = 1;
                        break;
                    case LinesDirrection.BackDiagonal:
                        m_kx = 1;
                        m_ky = -1;
                        break;
                    default:
                        throw new ArgumentException("unsupported value");
                }
            }
        }
        #endregion
        /// <summary>
        /// These values are not the codes the getter switches on; the setter maps each one to its
        /// pair.
        /// </summary>
        public enum LinesDirrection
        {
            Solid = 0,
            Horisontal = 1,
            Vertical = 2,
            Diagonal = 3,
            BackDiagonal = 4
        }
        private int m_kx, m_ky;

        public RainbowSchema(TileCollection tiles, LinesDirrection dirrection) : base()
        {
            // An empty collection is refused because GetTileIndexAt takes the index modulo the
            // tile count.
            if (tiles.Count == 0)
                throw new System.ArgumentException("collection is empty");
            Tiles.AddRange(tiles);
            this.Dirrection = dirrection;
        }

        /// <summary>
        /// With no inserted tile, the schema's own Tiles collection is returned rather than a copy;
        /// otherwise a new collection with the inserted tile appended.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            if (InsertedTile == null)
                return Tiles;
            TileCollection tiles = new TileCollection();
            tiles.AddRange(Tiles);
            tiles.Add(InsertedTile);
            return tiles;
        }

        /// <summary>
        /// tile number
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected override Tile GetTileIndexAt(int x, int y)
        {
            // A negative index is wrapped: with 3 tiles, -4 gives -4 % 3 + 3 = 2, while -3 gives 0
            // + 3 = 3, which the final modulo brings back to 0.
            int ci = x * m_kx + y * m_ky;
            if (ci < 0)
                ci = ci % Tiles.Count + Tiles.Count;
            return Tiles[ci % Tiles.Count];
        }

        #region Serialization code
        protected RainbowSchema(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
            // Restores the direction pair written by GetObjectData.
            m_kx = info.GetInt32("m_kx");
            m_ky = info.GetInt32("m_ky");
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
            info.AddValue("m_kx", m_kx);
            info.AddValue("m_ky", m_ky);
        }
        #endregion

        #region DeepCloning
        protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            return new RainbowSchema(this, mapDict);
        }

        private RainbowSchema(RainbowSchema s, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict) :
            base(s, mapDict)
        {
            this.m_kx = s.m_kx;
            this.m_ky = s.m_ky;
        }
        #endregion
    }
}
