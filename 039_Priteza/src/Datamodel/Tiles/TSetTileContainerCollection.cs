/*
 * Keeps an ordered list of tile containers for a tile set and refuses a second container whose
 * tile has the same TileID. It also offers filtered views and in-place reordering. The Tiles
 * property builds a fresh TileCollection from the containers on each read, and Add and Contains
 * rely on it, so each of those calls walks the whole list. Single-step moves swap neighbours,
 * type-aware moves jump past the nearest container whose tile has the same tile type, and
 * ReorderTileSetTiles applies one of four moves to each container it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// Serializable list of TSetTileContainer whose order matters, because the sorts and move
    /// methods rearrange it in place.
    /// </summary>
    [Serializable]
    public sealed class TSetTileContainerCollection : CollectionBaseEx<TSetTileContainer>
    {

        #region Constructors

        /// <summary>
        /// Creates an empty container.
        /// </summary>
        public TSetTileContainerCollection() { }

        /// <summary>
        /// Creates a container based on the specified collection.
        /// </summary>
        /// <param name="collection"></param>
        /// <exception cref="NullReferenceException">Is thrown if <paramref name="collection"/> is null.</exception>
        public TSetTileContainerCollection(IEnumerable<TSetTileContainer> collection)
        {
            // Items go through this class's Add, so containers whose tile repeats a TileID already
            // present are dropped; a null collection fails in the foreach.
            foreach (var item in collection)
                Add(item);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Checks that the same tile
        /// does not already exist in the collection.
        /// </summary>
        /// <param name="resource">Resource to be added to
        /// the collection.</param>
        public void Add(TSetTileContainer resource)
        {
            // A container with a null Tile never matches and is appended, and existing containers
            // with a null tile are ignored in the comparison.
            if (Tiles.Any(tile => resource.Tile != null && tile != null && tile.TileID == resource.Tile.TileID))
            {
                return;
            }
            base.Add(resource);
        }

        /// <summary>
        /// Returns true if the specified tile is included
        /// in the <see cref="TSetTileContainerCollection"/>.
        /// </summary>
        /// <param name="value">The tile to be checked for inclusion</param>
        public bool Contains(Tile value)
        {
            return Tiles.Contains(value);
        }

        /// <summary>
        /// Sorts the collection based on the tile priority.
        /// </summary>
        public void SortByPriority(TSetTileContainer value)
        {
            Sort();
        }

        /// <summary>
        /// Orders containers by tile height, lowest first, counting heights closer than 0.00001 as
        /// equal.
        /// </summary>
        public void SortByHeight()
        {
            Sort(new SortTilesByHeight());
        }

        #endregion Public Methods

        #region Public Properties



        /// <summary>
        /// Built anew on every access, so adding to or removing from the returned collection leaves
        /// this collection unchanged.
        /// </summary>
        public TileCollection Tiles
        {
            get
            {
                TileCollection tiles = new TileCollection();
                foreach (TSetTileContainer cont in this)
                    tiles.Add(cont.Tile);
                return tiles;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Keeps container order; every container's Tile must be non-null here because GetTileType
        /// is called on it.
        /// </summary>
        public TileCollection GetTilesByType(TileTypes type)
        {
            TileCollection tiles = new TileCollection();

            foreach (TSetTileContainer tilecont in this)
                if (tilecont.Tile.GetTileType() == type)
                    tiles.Add(tilecont.Tile);

            return tiles;
        }

        /// <summary>
        /// The result is filled through Add, so the TileID check applies to it as well.
        /// </summary>
        public TSetTileContainerCollection GetSubset(TileTypes type)
        {
            TSetTileContainerCollection tilesCont = new TSetTileContainerCollection();

            foreach (TSetTileContainer tilecont in this)
                if (tilecont.Tile.GetTileType() == type)
                    tilesCont.Add(tilecont);

            return tilesCont;
        }

        /// <summary>
        /// Besides the type match, a container is kept only when Destination.IsCompatible accepts
        /// its tile's destination against the requested one.
        /// </summary>
        public TSetTileContainerCollection GetSubset(TileTypes type, Destinations destination)
        {
            TSetTileContainerCollection tilesCont = new TSetTileContainerCollection();

            foreach (TSetTileContainer tilecont in this)
                if (tilecont.Tile.GetTileType() == type
                    && Destination.IsCompatible(tilecont.Tile.GetDestination(), destination))
                    tilesCont.Add(tilecont);

            return tilesCont;
        }

        /// <summary>
        /// Returns the RelatedTiles of the first container whose tile has the same TileID as tile,
        /// or null when none matches.
        /// </summary>
        public TileCollection GetRelatedTiles(Tile tile)
        {
            TileCollection tiles = null;

            foreach (TSetTileContainer tilecont in this)
            {
                if (tilecont.Tile.TileID != tile.TileID)
                    continue;

                tiles = tilecont.RelatedTiles;
                break;
            }

            return tiles;
        }

        #region Moving specified tile.

        /// <summary>
        /// Swaps value with its predecessor and returns false when value is absent (index -1) or
        /// already first; for example, at index 3, Reverse(2, 2) exchanges positions 2 and 3.
        /// </summary>
        public bool MoveUp(TSetTileContainer value)
        {
            int indexOfTile = IndexOf(value);
            if (indexOfTile <= 0)
                return false;

            Reverse(indexOfTile - 1, 2);
            return true;
        }

        /// <summary>
        /// Moves value to just before the nearest earlier container whose tile has the same tile
        /// type.
        /// </summary>
        public bool MoveUpByType(TSetTileContainer value)
        {
            return MoveByType(value, this);
        }
        /// <summary>
        /// Runs MoveByType over a reversed copy, so the "earlier" same-type containers are those
        /// after value here. For example, in [A1, X, A2], moving A1 gives the copy [A2, X, A1] and
        /// the nearest match A2 at index 2; removing A1 leaves [X, A2], and inserting at 2 gives
        /// [X, A2, A1].
        /// </summary>
        public bool MoveDownByType(TSetTileContainer value)
        {
            TSetTileContainerCollection subset = new TSetTileContainerCollection(this);
            subset.Reverse();
            return MoveByType(value, subset);
        }
        /// <summary>
        /// tSetTiles only sets the scan order, and positions are always taken from this collection.
        /// Returns true when value is already first of its type in that order, false when value is
        /// not here.
        /// </summary>
        public bool MoveByType(TSetTileContainer value, TSetTileContainerCollection tSetTiles)
        {
            if (Contains(value) == false)
                return false;

            TSetTileContainerCollection preTiles = new TSetTileContainerCollection();
            foreach (TSetTileContainer tileCont in tSetTiles)
            {
                if (tileCont.Equals(value))
                    break;

                // Tile types are compared by TyleTypeID, so every container walked needs a
                // non-null Tile and TileType.
                if (tileCont.Tile.TileType.TyleTypeID == value.Tile.TileType.TyleTypeID)
                    preTiles.Add(tileCont);
            }

            if (preTiles.Count == 0 && IndexOf(value) >= 0) //The item is already at the front, so nothing to do.
                return true;

            if (preTiles.Count > 0)
            {
                // The nearest same-type container is the last one collected. When moving up it
                // sits before value, so removing value keeps lastIndex valid and value lands in
                // front of it. When moving down, the removal shifts it left by one, so value lands
                // right after it.
                int lastIndex = IndexOf(preTiles[preTiles.Count - 1]);
                Remove(value);
                Insert(lastIndex, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Swaps value with the next container; returns false when value is absent or already last.
        /// </summary>
        public bool MoveDown(TSetTileContainer value)
        {
            if (Contains(value) == false)
                return false;

            int indexOfTile = IndexOf(value);
            if (indexOfTile + 1 == Count)
                return false;

            Reverse(indexOfTile, 2);
            return true;
        }

        /// <summary>
        /// Returns false when value is missing or already at index 0.
        /// </summary>
        public bool MoveToTop(TSetTileContainer value)
        {
            if (IndexOf(value) <= 0)
                return false;

            Remove(value);
            Insert(0, value);
            return true;
        }

        public bool MoveToBottom(TSetTileContainer value)
        {
            if (IndexOf(value) < 0)
                return false;

            Remove(value);
            Add(value);
            return true;
        }

        /// <summary>
        /// Moves TSetTiles in container according to the specified collection.
        /// </summary>
        /// <param name="tiles">Tiles to move.</param>
        /// <param name="how"></param>
        public void ReorderTileSetTiles(TSetTileContainerCollection tiles, OrderDirections how)
        {
            if (tiles == null)
                return;

            if (tiles.Count == 0)
                return;

            // Containers are moved one at a time in the order given, so for Top the last one
            // processed ends up first: moving [B, C] to the top leaves C before B. Any direction
            // other than the four handled does nothing.
            foreach (TSetTileContainer tile in tiles)
            {
                if (how == OrderDirections.Top)
                    MoveToTop(tile);
                else if (how == OrderDirections.Up)
                    MoveUpByType(tile);
                else if (how == OrderDirections.Down)
                    MoveDownByType(tile);
                else if (how == OrderDirections.Bottom)
                    MoveToBottom(tile);
            }
        }
        #endregion Moving specified tile.

        #region Serialization support (deserialization)

        /// <summary>
        /// Deserialization constructor used by the formatter; the base class restores the list
        /// contents.
        /// </summary>
        private TSetTileContainerCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion Serialization support (deserialization)

        /// <summary>
        /// Ascending height order with a tolerance; both containers and their tiles must be
        /// non-null.
        /// </summary>
        class SortTilesByHeight : IComparer<TSetTileContainer>
        {
            #region IComparer<TSetTileContainer> Members

            public int Compare(TSetTileContainer x, TSetTileContainer y)
            {
                // Example: heights 10.0 and 10.000005 compare as 0, while 10 against 12 gives -1.
                if (Math.Abs(x.Tile.Height - y.Tile.Height) < 0.00001)
                    return 0;

                return x.Tile.Height > y.Tile.Height ? 1 : -1;
            }

            #endregion
        }
    }
}
