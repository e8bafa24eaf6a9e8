/*
 * Wraps a GroutBrand as a Grout-category brand. The name, and the numeric brand ID converted to
 * text, are read from the current Brand on each access, so replacing Brand changes both.
 */
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class GroutDatabaseBrand : IDatabaseBrand
    {
        public GroutDatabaseBrand(GroutBrand brand)
        {
            Brand = brand;
        }

        public GroutBrand Brand { get; set; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Grout;
            }
        }

        #region IDBCommonProperties

        public string Name
        {
            get { return Brand.Name; }
        }

        public string ID
        {
            get { return Brand.BrandID.ToString(); }
        }

        #endregion IDBCommonProperties
    }
}
