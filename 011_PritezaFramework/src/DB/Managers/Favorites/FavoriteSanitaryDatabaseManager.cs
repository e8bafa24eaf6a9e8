/*
 * Wraps favorite sanitary records (brand, object and series) in the database interfaces, so
 * favorites can be listed like other sanitary database entries. Each wrapper keeps the favorite
 * record it was built from and copies or forwards its fields. The object wrapper builds its series
 * wrapper in the constructor but resolves the actual sanitary object through
 * FavoriteSanitaryHelper only on first access. All three report DatabaseTypes.Sanitary.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers.Favorites
{
    public class FavoriteSanitaryDatabaseBrand : IDatabaseBrand
    {
        /// <summary>
        /// brand must be non-null. ID and BrandID are both set from brand.BrandID, so either one
        /// gives the same value.
        /// </summary>
        public FavoriteSanitaryDatabaseBrand(FavoriteSanitaryBrand brand)
        {
            this.FavoriteBrand = brand;
            this.BrandID = brand.BrandID;
            this.ID = brand.BrandID;
            this.Name = brand.BrandName;
        }

        public string Name
        {
            get;
            private set;
        }

        public string ID
        {
            get;
            private set;
        }

        public FavoriteSanitaryBrand FavoriteBrand
        {
            get;
            private set;
        }

        public string BrandID { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Sanitary;
            }
        }
    }

    public class FavoriteSanitaryDatabaseObject : ISanitaryDatabaseObject
    {
        private ISanitary santaryObject;
        private IDatabaseSeries series;

        public FavoriteSanitaryDatabaseObject(FavoriteSanitaryObject item)
        {
            this.FavoriteSanitary = item;

            // Series is optional. When the favorite has none, the series field stays null, Series
            // returns null and SeriesName returns null.
            if (item.Series != null)
                series = new FavoriteSanitaryDatabaseSeries(item.Series);
		}

        public ISanitary SanitaryObject
        {
            get
            {
                // The resolved object is cached after the first lookup. If the helper returns
                // null, the lookup runs again on the next access.
                if (santaryObject == null)
                    santaryObject = FavoriteSanitaryHelper.GetSantaryObject(FavoriteSanitary);
                return santaryObject;
            }
        }

        public string ID
        {
            get
            {
                return this.FavoriteSanitary.ObjectID;
            }
        }

        public string OrderNumber
        {
            get
            {
                return this.FavoriteSanitary.OrderNumber;
            }
        }

        public string BrandName
        {
            get
            {
                // Reads FavoriteSanitary.Brand with no null check, so the favorite must have a
                // brand. Series is the only optional part.
                return this.FavoriteSanitary.Brand.BrandName;
            }
        }

        public string SeriesName
        {
            get
            {
                return this.FavoriteSanitary.Series?.SeriesName;
            }
        }

        public string Name
        {
            get
            {
                return this.FavoriteSanitary.Name;
            }
        }

        /// <summary>
        /// Name keeps returning FavoriteSanitary.Name after this call, because the argument is
        /// discarded.
        /// </summary>
        public void SetName(string name)
        {
            // not supported
        }

        public string Description
        {
            get
            {
                return this.FavoriteSanitary.Description;
            }
        }

        public string ThumbnailFileName
        {
            get
            {
                return this.FavoriteSanitary.ThumbnailFileName;
            }
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Sanitary;
            }
        }

        public IDatabaseSeries Series
        {
            get
            {
                return this.series;
            }
        }

        public FavoriteSanitaryObject FavoriteSanitary
        {
            get;
            private set;
        }

        /// <summary>
        /// Gives "B" when there is no series name and "B/S" otherwise. For example, brand "B" and
        /// series "S" give "B/S".
        /// </summary>
        public string GetToolTipText()
        {
            if (string.IsNullOrEmpty(SeriesName))
                return this.BrandName;
            return this.BrandName + "/" + SeriesName;
        }
    }

    public class FavoriteSanitaryDatabaseSeries : IDatabaseSeries
    {
        public FavoriteSanitaryDatabaseSeries(FavoriteSanitarySeries series)
        {
            this.FavoriteSeries = series;

            // series.Brand must be non-null. The brand and ID values are copied once here, so
            // later changes to the favorite series are not picked up.
            this.BrandName = series.Brand.BrandName;
            this.BrandID = series.Brand.BrandID;
            this.ID = series.SeriesID;

            string name = FavoriteSeries.SeriesName;

            // collectionName starts empty, so the series name is always used. Brand "B" and series
            // "S" give Name "B / S", with spaces around the slash, unlike the tooltip format.
            string collectionName = string.Empty;
            if (string.IsNullOrEmpty(collectionName))
                collectionName = name;

            this.Name = this.BrandName + " / " + collectionName;
        }

        public string Name
        {
            get;
            private set;
        }

        public string ID
        {
            get;
            private set;
        }

        public FavoriteSanitarySeries FavoriteSeries { get; private set; }

        public string BrandName { get; private set; }

        public string BrandID { get; private set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Sanitary;
            }
        }
    }
}
