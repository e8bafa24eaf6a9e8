/*
 * Presents either a material library group or a material brand as an IDatabaseBrand, depending on
 * which constructor was used. Name and ID come from the group's category when a group was given,
 * otherwise from the brand.
 */
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class MaterialDatabaseBrand : IDatabaseBrand
    {
        public MaterialDatabaseBrand(MaterialLibraryGroup materialGroup)
        {
            MaterialGroup = materialGroup;
        }

        public MaterialDatabaseBrand(MaterialBrand materialBrand)
        {
            MaterialBrand = materialBrand;
        }

        public MaterialLibraryGroup MaterialGroup { get; private set; }
        public MaterialBrand MaterialBrand { get; private set; }

        public DatabaseTypes DatabaseType => DatabaseTypes.Materials;
        /// <summary>
        /// A group takes precedence: its category description is used, and the brand is read only
        /// when no group is set.
        /// </summary>
        public string Name => MaterialGroup != null ? MaterialGroup.MaterialCategory.Description : MaterialBrand.Name;
        /// <summary>
        /// The category's numeric CategoryID becomes a string, while a brand supplies its BrandID
        /// string directly.
        /// </summary>
        public string ID => MaterialGroup != null ? MaterialGroup.MaterialCategory.CategoryID.ToString() : MaterialBrand.BrandID;   
    }
}
