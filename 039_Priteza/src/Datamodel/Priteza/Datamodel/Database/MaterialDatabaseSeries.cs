/*
 * Presents either a material brand or a material series as an IDatabaseSeries. Whichever
 * constructor was used decides where Name and ID come from.
 */
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class MaterialDatabaseSeries : IDatabaseSeries
    {
        public MaterialDatabaseSeries(MaterialBrand brand)
        {
            MaterialBrand = brand;
        }

        public MaterialDatabaseSeries(MaterialSeries series)
        {
            MaterialSeries = series;
        }

        #region Public properties
        public MaterialBrand MaterialBrand { get; private set; }
        public MaterialSeries MaterialSeries { get; private set; }
        #endregion

        #region IDatabaseSeries
        /// <summary>
        /// The brand constructor takes precedence; the series is read only when no brand was given.
        /// </summary>
        public string Name => MaterialBrand != null ? MaterialBrand.Name : MaterialSeries.Name;
        /// <summary>
        /// A brand gives its BrandID string, while a series gives its SeriesID converted to a
        /// string.
        /// </summary>
        public string ID => MaterialBrand != null ? MaterialBrand.BrandID : MaterialSeries.SeriesID.ToString();
        public DatabaseTypes DatabaseType => DatabaseTypes.Materials;

        #endregion
    }
}
