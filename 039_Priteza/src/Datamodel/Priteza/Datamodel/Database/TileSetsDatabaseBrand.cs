/*
 * Wraps a tile Brand as a TileSets-category brand. It shows the ShortName as its name and the
 * numeric BrandID as text, both read from the current, replaceable Brand on each access.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class TileSetsDatabaseBrand : IDatabaseBrand
    {
        public TileSetsDatabaseBrand(Brand brand)
        {
            Brand = brand;
        }

        public Brand Brand { get; set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.TileSets;
            }
        }

        #region IDBCommonProperties

        public string Name
        {
            get { return Brand.ShortName; }
        }

        public string ID
        {
            get { return Brand.BrandID.ToString(); }
        }

        #endregion IDBCommonProperties
    }
}
