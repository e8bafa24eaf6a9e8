/*
 * Translates a SetTypeVariations value into the SanitarySubCategoryTypes value used by sanitary
 * sets, with one switch case per variation.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    public static class TypeConverter
    {
        /// <summary>
        /// A pure mapping with no state. Each handled variation returns exactly one subcategory,
        /// and distinct variations map to distinct subcategories.
        /// </summary>
        public static SanitarySubCategoryTypes Convert(SetTypeVariations type)
        {
            switch (type)
            {
                // Unidentified becomes Unknown rather than failing, so unrecognised set entries
                // still get a subcategory.
                case SetTypeVariations.Unidentified:
                    return SanitarySubCategoryTypes.Unknown;
                case SetTypeVariations.AllTypes:
                    throw new System.NotImplementedException();
                // Accessory variations drop the Accessory suffix and map to their own fixture
                // subcategory, for example BathHandleAccessory to BathHandle and
                // HookForTowelsAccessory to TowelHook.
                case SetTypeVariations.BathHandleAccessory:
                    return SanitarySubCategoryTypes.BathHandle;
                case SetTypeVariations.BathHeatingAccessory:
                    return SanitarySubCategoryTypes.BathHeating;
                case SetTypeVariations.Bathtub:
                    return SanitarySubCategoryTypes.Bath;
                // Armature variations map to subcategories that put the Armature prefix in front
                // of the fixture name.
                case SetTypeVariations.BathtubArmature:
                    return SanitarySubCategoryTypes.ArmatureBath;
                case SetTypeVariations.Bidet:
                    return SanitarySubCategoryTypes.Bidet;
                case SetTypeVariations.BidetArmature:
                    return SanitarySubCategoryTypes.ArmatureBidet;
                // CornerShelfAccessory is the one accessory that maps to a furniture subcategory,
                // Cupboard, which SanitarySet supports only for a single object ID.
                case SetTypeVariations.CornerShelfAccessory:
                    return SanitarySubCategoryTypes.Cupboard;
                case SetTypeVariations.GlassHolderAccessory:
                    return SanitarySubCategoryTypes.GlassHolder;
                case SetTypeVariations.HookForTowelsAccessory:
                    return SanitarySubCategoryTypes.TowelHook;
                case SetTypeVariations.Mirror:
                    return SanitarySubCategoryTypes.Mirror;
                // Shower maps to ShowerTray and Bathtub to Bath, the names SanitarySet uses for
                // its groups.
                case SetTypeVariations.Shower:
                    return SanitarySubCategoryTypes.ShowerTray;
                case SetTypeVariations.ShowerArmature:
                    return SanitarySubCategoryTypes.ArmatureShower;
                case SetTypeVariations.SpongeHolderAccessory:
                    return SanitarySubCategoryTypes.SpongeHolder;
                case SetTypeVariations.SoapDishAccessory:
                    return SanitarySubCategoryTypes.SoapDish;
                case SetTypeVariations.ToiletBrushAccessory:
                    return SanitarySubCategoryTypes.ToiletBrush;
                case SetTypeVariations.ToiletPaperHolderAccessory:
                    return SanitarySubCategoryTypes.ToilerPaperHolder;
                case SetTypeVariations.TowelsHolderAccessory:
                    return SanitarySubCategoryTypes.TowelHolder;
                case SetTypeVariations.WC:
                    return SanitarySubCategoryTypes.WC;
                case SetTypeVariations.Washbasin:
                    return SanitarySubCategoryTypes.WashBasin;
                case SetTypeVariations.WashbasinArmature:
                    return SanitarySubCategoryTypes.ArmatureWashBasin;
                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
