/*
 * Builds the fixed decoration catalog as a three-level tree of category, subcategories and object
 * types, each child holding a back-reference to its parent. The category and each subcategory are
 * given read-only wrappers over lists that are still empty when passed in. Those lists are filled
 * afterwards, and the wrappers show the added entries. This lets parents be created before their
 * children, so each child can receive a reference to an already existing parent.
 */
using System.Collections.Generic;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Sanitary
{
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {
        /// <summary>
        /// Returns the Decoration category with 14 subcategories and 16 object types in total. All
        /// subcategories use SizeFormats.Unspecified, and each type is tagged FreeStanding, Wall or
        /// Floor mounting.
        /// </summary>
        private SanitaryCategory CreateDecorationCategory()
        {
            List<SanitarySubCategory> subCategories = new List<SanitarySubCategory>();
            // The category must exist before any subcategory, because each subcategory constructor
            // takes it as parent. AsReadOnly gives a live view of subCategories, so the Adds below
            // still appear in the category without rebuilding it.
            SanitaryCategory category = new SanitaryCategory(SanitaryCategoryTypes.Decoration, FrameworkStrings.DECORATION, subCategories.AsReadOnly());
            List<SanitaryObjectType> unknownTypes = new List<SanitaryObjectType>();
            // The same deferred-fill pattern applies one level down: unknownTypes is handed over
            // as a read-only view while empty and is populated on the next lines.
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.UnknownDecoration, FrameworkStrings.UNKNOWN_DECORATION, category, unknownTypes.AsReadOnly(), SizeFormats.Unspecified));
            // This picks up the subcategory just added so it can serve as the parent of the types
            // created next. It must come after the Add; read earlier, it would return the previous
            // block's subcategory.
            SanitarySubCategory subCategory = subCategories[subCategories.Count - 1];
            // In this method, ids encode block and position. For example, 201003U is the third
            // type in the block after the first, and 200001U is the first type in the first block.
            unknownTypes.Add(new SanitaryObjectType(200001U, FrameworkStrings.DECO_DEFAULT, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> plantTypes = new List<SanitaryObjectType>();
            // Flowers and plants is the only subcategory here with more than one type; its three
            // entries share the same parent reference.
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.FlowersAndPlants, FrameworkStrings.FLOWERS_AND_PLANTS, category, plantTypes.AsReadOnly(), SizeFormats.Unspecified));
            // Reassigning the shared subCategory variable is what moves the following Adds to the
            // new parent. A missed reassignment would attach types to the wrong subcategory.
            subCategory = subCategories[subCategories.Count - 1];
            plantTypes.Add(new SanitaryObjectType(201001U, FrameworkStrings.FLOWERPOT, subCategory, MountingTypes.FreeStanding));
            plantTypes.Add(new SanitaryObjectType(201002U, FrameworkStrings.FLOWER, subCategory, MountingTypes.FreeStanding));
            plantTypes.Add(new SanitaryObjectType(201003U, FrameworkStrings.PLANT, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> candleTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Candles, FrameworkStrings.CANDLES, category, candleTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            candleTypes.Add(new SanitaryObjectType(202001U, FrameworkStrings.CANDLE, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> vaseTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Vases, FrameworkStrings.VASES, category, vaseTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            vaseTypes.Add(new SanitaryObjectType(203001U, FrameworkStrings.VASE, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> paintingTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Paintings, FrameworkStrings.PAINTINGS, category, paintingTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            // Paintings, curtains and blinds are the wall-mounted entries, while fireplaces and
            // carpets use Floor; the others are free-standing.
            paintingTypes.Add(new SanitaryObjectType(204001U, FrameworkStrings.PAINTING_WITH_RECTANGULAR_FRAME, subCategory, MountingTypes.Wall));
            List<SanitaryObjectType> curtainTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Curtains, FrameworkStrings.CURTAINS, category, curtainTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            curtainTypes.Add(new SanitaryObjectType(205001U, FrameworkStrings.CURTAIN, subCategory, MountingTypes.Wall));
            List<SanitaryObjectType> blindTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Blinds, FrameworkStrings.BLINDS, category, blindTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            // BLINDS serves both as the subcategory name and as the type name here.
            blindTypes.Add(new SanitaryObjectType(206001U, FrameworkStrings.BLINDS, subCategory, MountingTypes.Wall));
            List<SanitaryObjectType> fireplaceTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.FirePlaces, FrameworkStrings.FIREPLACES, category, fireplaceTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            fireplaceTypes.Add(new SanitaryObjectType(207001U, FrameworkStrings.FIRE_PLACE, subCategory, MountingTypes.Floor));
            List<SanitaryObjectType> pillowTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Pillows, FrameworkStrings.PILLOWS, category, pillowTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            pillowTypes.Add(new SanitaryObjectType(208001U, FrameworkStrings.PILLOW, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> musicTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Music, FrameworkStrings.MUSIC, category, musicTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            musicTypes.Add(new SanitaryObjectType(209001U, FrameworkStrings.INSTRUMENTS, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> sculptureTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Sculptures, FrameworkStrings.SCULPTURES, category, sculptureTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            sculptureTypes.Add(new SanitaryObjectType(210001U, FrameworkStrings.SCULPTURE, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> clockTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Clocks, FrameworkStrings.CLOCKS, category, clockTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            clockTypes.Add(new SanitaryObjectType(211001U, FrameworkStrings.CLOCK, subCategory, MountingTypes.FreeStanding));
            List<SanitaryObjectType> carpetTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Carpets, FrameworkStrings.CARPETS, category, carpetTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            carpetTypes.Add(new SanitaryObjectType(212001U, FrameworkStrings.CARPET, subCategory, MountingTypes.Floor));
            List<SanitaryObjectType> towelTypes = new List<SanitaryObjectType>();
            subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Towels, FrameworkStrings.TOWELS, category, towelTypes.AsReadOnly(), SizeFormats.Unspecified));
            subCategory = subCategories[subCategories.Count - 1];
            // The towels type id is given explicitly like the others. Lookups by id depend on
            // whatever number is written here.
            towelTypes.Add(new SanitaryObjectType(15001U, FrameworkStrings.TOWEL, subCategory, MountingTypes.FreeStanding));
            // All lists are complete by this point, so the returned category already exposes every
            // subcategory and type through its read-only views.
            return category;
        }
    }
}
