using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
    /// <summary>
    /// List of tile sets (database, tile set files, favourites, history of the day).
    /// </summary>
    [Serializable]
    public class TileSetCollection : CollectionBaseEx<TileSet>
    {
        public TileSetCollection() { }

        /// <summary>
        /// The sets whose main series has the SeriesID of <paramref name="series"/>; a null series is all.
        /// </summary>
        public TileSetCollection GetSubset(Series series)
        {
            if (series == null)
                return this;

            TileSetCollection subset = new TileSetCollection();
            foreach (TileSet set in this)
            {
                if (set.MainSeries != null && set.MainSeries.SeriesID == series.SeriesID)
                    subset.Add(set);
            }
            return subset;
        }

        /// <summary>
        /// The sets whose main series belongs to the brand with the BrandID of <paramref name="brand"/>;
        /// a null brand is all.
        /// </summary>
        public TileSetCollection GetSubset(Brand brand)
        {
            if (brand == null)
                return this;

            TileSetCollection subset = new TileSetCollection();
            foreach (TileSet set in this)
            {
                if (set.MainSeries != null && set.MainSeries.Brand != null && set.MainSeries.Brand.BrandID == brand.BrandID)
                    subset.Add(set);
            }
            return subset;
        }

        /// <summary>
        /// The sets whose destination is compatible with <paramref name="destination"/> (a WallFloor set
        /// belongs to Wall and to Floor); sets without a destination are left out.
        /// </summary>
        public TileSetCollection GetSubset(Destinations destination)
        {
            TileSetCollection subset = new TileSetCollection();
            foreach (TileSet set in this)
            {
                if (set.Destination != null && Destination.IsCompatible(set.Destination.Enum, destination))
                    subset.Add(set);
            }
            return subset;
        }

        #region Serialization support (deserialization)

        protected TileSetCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion Serialization support (deserialization)
    }
}
