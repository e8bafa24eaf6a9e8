/*
 * Forwards language switching and translation lookups to a MaterialLibrarySQLAdapter held by the
 * base manager. InitializeAdapter should receive that adapter before other calls, since the mla
 * property casts base.Adapter and any other adapter type fails with InvalidCastException.
 */
using Priteza.Utils;

namespace Priteza.Framework.DB.MaterialLibrary
{
    public class MaterialLibrarySQLManufacturerDBManager : MaterialLibraryManufacturerDBManager
    {
        private MaterialLibrarySQLAdapter mla
        {
            get
            {
                return (MaterialLibrarySQLAdapter)base.Adapter;
            }
        }
        public void InitializeAdapter(MaterialLibrarySQLAdapter adapter)
        {
            base.InitializeAdapter(adapter);
        }
        public void SetLanguage(string language)
        {
            mla.SetLanguage(language);
        }
        public string GetMaterialNameTranslation(uint materialObjectId)
        {
            return mla.GetMaterialNameTranslation(materialObjectId);
        }
        public string GetMaterialBrandNameTranslation(uint materialBrandId)
        {
            return mla.GetBarandNameTranslation(materialBrandId);
        }
    }
}
