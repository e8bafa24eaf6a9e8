/*
 * Chooses each cell's tile from a RegularPattern, using the pattern's matrix entry at that cell as
 * an index into Tiles. A single tile bypasses the pattern, and entries above the last index fall
 * to the last tile. The pattern is required at construction, serialized with the schema and
 * deep-copied when cloned.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Tiling
{
	/// <summary>
	/// Summary description for RegularPatternSchema.
	/// </summary>
    [Serializable]
    public class RegularPatternSchema : SimpleSchema
    {
        public RegularPatternSchema(RegularPattern pattern) : base()
        {
            // Null is refused because GetTileIndexAt reads the pattern whenever the schema has
            // more than one tile.
            if (pattern == null)
                throw new System.ArgumentNullException("Pattern acnnot be null");
            m_pattern = pattern;
        }

        /// <summary>
        /// Reports every tile of the schema that the pattern can draw on.
        /// </summary>
        public override TileCollection GetUsedTiles()
        {
            // A new collection is built on each call, so changing it leaves Tiles untouched.
            TileCollection tileColl = new TileCollection();

            for (int i = 0; i < this.Tiles.Count; i++)
                tileColl.Add(this.Tiles[i]);
            if (InsertedTile != null)
                tileColl.Add(InsertedTile);
            return tileColl;
        }

        public RegularPattern Pattern
        {
            get { return m_pattern; }
            set { m_pattern = value; }
        }
        private RegularPattern m_pattern;

        protected override Tile GetTileIndexAt(int x, int y)
        {
            // One tile is returned directly, without consulting the pattern.
            if (this.Tiles.Count == 1)
                return this.Tiles[0];

            int ci = Pattern.GetTileIndexAt(x, y);
            // Entries past the end are clamped: with 2 tiles, an entry of 3 gives Tiles[1].
            if (ci > this.Tiles.Count - 1)
                ci = this.Tiles.Count - 1;
            return this.Tiles[ci];
        }

        #region Serealization code
        protected RegularPatternSchema(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			this.m_pattern = (RegularPattern)info.GetValue("m_pattern", typeof(RegularPattern));
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("m_pattern", this.m_pattern);
        }
        #endregion

        #region DeepCloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RegularPatternSchema((RegularPatternSchema)this, mapDict);
        }

        protected RegularPatternSchema(RegularPatternSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
            base(s, mapDict)
        {
            // Deep-copies the pattern through mapDict.
            this.m_pattern = (RegularPattern)DeepCloneable.CopyIfNotNull(s.m_pattern, mapDict);
        }
        #endregion
    }
}
