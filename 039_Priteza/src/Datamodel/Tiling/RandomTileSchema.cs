/*
 * Picks each cell's tile from a RandomMap that maps cell coordinates to an index into Tiles.
 * DoTileRegion initializes the map with Seed and the tile count before the base class lays tiles,
 * so the indexes match the current Tiles. AllowSameTilesNear passes straight through to the map.
 * The map is serialized and deep-copied with the schema.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling
{
	/// <summary>
	/// Summary description for RandomTileSchema.
	/// </summary>
    [Serializable]
    public class RandomTileSchema : SimpleSchema
    {
        /// <summary>
        /// Assigned here and again only in the deserialization and clone constructors, which
        /// readonly allows.
        /// </summary>
        private readonly RandomMap m_rnd = new RandomMap();

        public RandomTileSchema() : base() { }

        /// <summary>
        /// Returns Tiles itself when no tile is inserted, otherwise a new collection with the
        /// inserted tile appended.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            if (InsertedTile == null)
                return this.Tiles;
            TileCollection tiles = new TileCollection();
            tiles.AddRange(this.Tiles);
            tiles.Add(InsertedTile);
            return tiles;
        }

        /// <summary>
        /// tile by x,y
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected override Tile GetTileIndexAt(int x, int y)
        {
            // The index comes from the map as last initialized in DoTileRegion with the tile count
            // at that time.
            return this.Tiles[Rnd[x, y]];
        }

        public bool AllowSameTilesNear
        {
            get { return Rnd.AllowSameTilesNear; }
            set { Rnd.AllowSameTilesNear = value; }
        }

        private RandomMap Rnd
        {
            get
            {
                return m_rnd;
            }
        }

        /// <summary>
        /// filled tile region
        /// </summary>
        /// <param name="region"> tiled region</param>
        /// <param name="surface"> base surface</param>
        protected override void DoTileRegion(TiledRegion region, Surface surface)
        {
            // Init runs before each fill so the map follows Seed and the current number of tiles.
            Rnd.Init(Seed, Tiles.Count);
            base.DoTileRegion(region, surface);
        }

        #region Serealization code
        protected RandomTileSchema(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // A new RandomMap is passed as the default value for m_rnd.
            this.m_rnd = infoEx.GetValue("m_rnd", new RandomMap());
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
            info.AddValue("m_rnd", this.m_rnd);
        }
        #endregion

        #region DeepCloning
        protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            return new RandomTileSchema(this, mapDict);
        }

        private RandomTileSchema(RandomTileSchema s, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict) :
            base(s, mapDict)
        {
            this.m_rnd = (RandomMap)DeepCloneable.CopyIfNotNull(s.m_rnd, mapDict);
        }
        #endregion
    }
}
