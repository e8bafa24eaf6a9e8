/*
 * Wraps an EBrand as an Edges-category brand. The name, and the numeric brand ID converted to
 * text, are read on each access, and Brand can be replaced after construction.
 */
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class EdgeDatabaseBrand : IDatabaseBrand
    {
        public EdgeDatabaseBrand(EBrand brand)
        {
            Brand = brand;
        }

        public EBrand Brand { get; set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Edges;
            }
        }

        #region IDBCommonProperties

        public string ID
        {
            get { return Brand.EBrandID.ToString(); }
        }

        public string Name
        {
            get { return Brand.Name; }
        }

        #endregion IDBCommonProperties
    }
}
