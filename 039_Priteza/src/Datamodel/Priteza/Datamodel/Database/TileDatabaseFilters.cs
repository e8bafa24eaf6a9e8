/*
 * Holds tile search criteria and exposes them through the generic filter interface. Brand and
 * series are kept as tile model objects and are translated to and from database wrappers in
 * DatabaseBrand and DatabaseSeries. Selected tiles are converted to database objects on each read.
 * Equality compares a fixed subset of the criteria.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class TileDatabaseFilters : IDatabaseFilters, IDBCommonProperties
	{
		public Brand Brand { get; set; }

		public Series Series { get; set; }
        
		public TileType TileType { get; set; }
        
		/// <summary>
		/// TileQuality and TileSurface are public fields rather than properties, unlike the other
		/// criteria.
		/// </summary>
		public TileFilterQualityTypes TileQuality;
		
		public Destination Destination { get; set; }

		public TileColor TileColor { get; set; }

		public Material Material { get; set; }

		public Format Format { get; set; }

		public UsageArea UsageArea { get; set; }
        
		public Tile.MaterialTemplateTypes TileSurface;
		
		public TileStyle TileStyle { get; set; }
		
		public List<TileSelectedColor> Colors { get; set; }

		public string SearchText { get; set; }

		public TileCollection SelectedTiles { get; set; }

		public double? Thickness { get; set; }

		public bool IsFavorite { get; set; }

        /// <summary>
        /// Compares ID and twelve criteria using each type's ==. TileType, Colors, SelectedTiles,
        /// IsFavorite and Name are not compared, so filters that differ only in those count as
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TileDatabaseFilters filters = obj as TileDatabaseFilters;

            if (filters == null)
            {
                return false;
            }

            // ID is the same for every instance, so its term never tells two filters apart.
            // Thickness compares as a nullable value, so two nulls are equal.
            return ID == filters.ID &&
					Brand == filters.Brand &&
					Series == filters.Series &&
					SearchText == filters.SearchText &&
					Format == filters.Format &&
					Thickness == filters.Thickness &&
					TileColor == filters.TileColor &&
					Destination == filters.Destination &&
					UsageArea == filters.UsageArea &&
					TileSurface == filters.TileSurface &&
					TileStyle == filters.TileStyle && 
					TileQuality == filters.TileQuality &&
					Material == filters.Material;
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Tile;
            }
        }

        public string ID
        {
            get
            {
                // The enum value formats as its member name, giving "Tile_Filters".
                return DatabaseType + "_Filters";
            }
        }

        public string Name { get; set; }

        public IDatabaseBrand DatabaseBrand
        {
            get
            {
                if (Brand == null)
                {
                    return null;
                }
                else
                {
                    return new TileDatabaseBrand(Brand);
                }
            }
            set
            {
                TileDatabaseBrand brand = value as TileDatabaseBrand;

                // Any value that is not a TileDatabaseBrand, null included, clears the brand
                // criterion.
                if (brand != null)
                {
                    Brand = brand.Brand;
                }
                else
                {
                    Brand = null;
                }
            }
        }

        public IDatabaseSeries DatabaseSeries
        {
            get
            {
                if (Series == null)
                {
                    return null;
                }
                else
                {
                    // Wrapped without the favorite flag, so the wrapper's Name is the plain series
                    // name.
                    return new TileDatabaseSeries(Series);
                }
            }
            set
            {
                TileDatabaseSeries series = value as TileDatabaseSeries;

                if (series != null)
                {
                    Series = series.Series;
                }
                else
                {
                    Series = null;
                }
            }
        }

        public List<IDatabaseObject> SelectedObjects
        {
            get
            {
                if (SelectedTiles == null)
                {
                    return null;
                }
                else
                {
                    // A new list is built on every read. An empty selection gives an empty list,
                    // no selection gives null, and each tile object is created without a tooltip.
                    List<IDatabaseObject> tileDatabaseObjects = new List<IDatabaseObject>();

                    foreach (Tile tile in SelectedTiles)
                    {
                        tileDatabaseObjects.Add(new TileDatabaseObject(tile));
                    }

                    return tileDatabaseObjects;
                }
            }
        }
    }
}
