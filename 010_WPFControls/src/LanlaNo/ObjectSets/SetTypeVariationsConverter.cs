using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Icon = System.Drawing.Icon;

namespace WPFControls.LanlaNo.ObjectSets
{
    /// <summary>
    /// Name and icon of an object type (sanitary subcategory) in the object set lists. SubCategory_Default
    /// stands for the "all objects" entry.
    /// </summary>
    public static class SetTypeVariationsConverter
    {
        /// <summary>
        /// The subcategory's description; the enum name for a subcategory that is not registered.
        /// </summary>
        public static string GetTypeName(SanitarySubCategoryTypes type)
        {
            if (type == SanitarySubCategoryTypes.SubCategory_Default)
                return FrameworkStrings.ALL_OBJECT_TYPES;
            SanitarySubCategory subcategory = SanitaryObjectTypeManager.Instance.GetSubcategory(type);
            return subcategory != null ? subcategory.Description : type.ToString();
        }

        /// <summary>
        /// The skin's icon Sanitary\Types\&lt;type&gt;.ico, or null when the skin has none.
        /// </summary>
        public static Icon GetTypeIconFileName(SanitarySubCategoryTypes type)
        {
            return Get.SkinManager.GetIconById(@"Sanitary\Types\" + type + ".ico", 32);
        }
    }
}
