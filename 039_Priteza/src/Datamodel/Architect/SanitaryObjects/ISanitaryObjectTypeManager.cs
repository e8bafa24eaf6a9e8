/*
 * External manager that maps sanitary products and numeric type IDs to SanitaryObjectType and
 * subcategory, and converts type IDs to and from Drametro numbering.
 */
using Priteza.Datamodel.ExternalManagment;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryObjectTypeManager : IExternalManager
    {
        SanitaryObjectType GetObjectType(ISanitary sanitaryObject);

        /// <summary>
        /// Overload of the above for a bare numeric type ID.
        /// </summary>
        SanitaryObjectType GetObjectType(uint objectTypeID);

        /// <summary>
        /// Converts in both directions; ConvertSanitaryTypeIDToDrametro is the reverse of
        /// ConvertDrametroTypeIDToSanitary.
        /// </summary>
        uint ConvertDrametroTypeIDToSanitary(uint typeID);

        uint ConvertSanitaryTypeIDToDrametro(uint sanitaryTypeID);

        SanitarySubCategoryTypes GetObjectSubcategory(ISanitary sanitary);
    }
}
