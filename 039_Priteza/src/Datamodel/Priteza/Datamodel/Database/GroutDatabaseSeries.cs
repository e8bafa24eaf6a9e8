/*
 * Exposes a GroutProduct as an IDatabaseSeries, using the product name and its ProductID converted
 * to a string; GroutDatabaseObject creates one only when its grout has a product.
 */
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class GroutDatabaseSeries : IDatabaseSeries
    {
        public GroutDatabaseSeries(GroutProduct product)
        {
            Product = product;
        }

        #region Public properties
        public GroutProduct Product { get; private set; }
        #endregion

        #region IDatabaseSeries
        public DatabaseTypes DatabaseType => DatabaseTypes.Grout;
        public string ID => Product.ProductID.ToString();
        public string Name => Product.Name;
        #endregion
    }
}
