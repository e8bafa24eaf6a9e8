/*
 * Builds the kitchen branch of the sanitary type tree: one SanitaryCategory, its subcategories,
 * and the object types in each. The category is created first over a read-only view of a list that
 * is still empty. The local AddSubCategory then appends to that list, so the category sees every
 * subcategory added later. Each subcategory is set up the same way with its own object-type list,
 * because every object type needs a reference to its parent subcategory before it can be built.
 * The order of the AddSubCategory calls is the order the subcategories appear in the category.
 */
using Priteza.Datamodel;

using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Sanitary;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;


namespace Priteza.Framework.Sanitary {
	 public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager {
	
		/// <summary>
		/// Each call builds a new, separate tree of 32 subcategories and 41 object types; nothing
		/// here caches it.
		/// </summary>
		private static SanitaryCategory CreateKitchenCategory() {
			// This list is filled only by AddSubCategory below; the category reaches it through
			// the AsReadOnly wrapper.
			List<SanitarySubCategory> subCategories = new List<SanitarySubCategory>();
			// The category must exist before any subcategory, since each subcategory is given this
			// reference as its parent. AsReadOnly wraps the list instead of copying it, so later
			// Adds show up through the category.
			SanitaryCategory category = new SanitaryCategory(SanitaryCategoryTypes.Kitchen, FrameworkStrings.KITCHEN, subCategories.AsReadOnly());

			// Captures subCategories and category from the enclosing method. If no factories are
			// passed, the subcategory is still added with an empty type list. Every kitchen
			// subcategory uses the WidthThicknessHeight size format.
			void AddSubCategory(SanitarySubCategoryTypes type, string name, params Func<SanitarySubCategory, SanitaryObjectType>[] objectTypeFactories) {
				List<SanitaryObjectType> objectTypes = new List<SanitaryObjectType>();
				// The subcategory gets a read-only view of objectTypes while it is still empty;
				// the loop below fills it in place.
				subCategories.Add(new SanitarySubCategory(type, name, category, objectTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
				// Reads back the entry just added, which is the same object built on the line
				// above, so the factories can receive their parent.
				SanitarySubCategory subCategory = subCategories[subCategories.Count - 1];
				// Factories run in argument order, and that order becomes the order of the types.
				// If a factory throws, the subcategory stays in the list with only the types built
				// before the failure.
				foreach (Func<SanitarySubCategory, SanitaryObjectType> factory in objectTypeFactories) {
					objectTypes.Add(factory(subCategory));
				}
			}

			// Type IDs use a three-digit block per subcategory followed by a three-digit index
			// that starts at 001. For example, 801001 is the first type in the 801 block. The
			// blocks rise in call order but skip some values, such as 816 and 823; no two types
			// here share an ID.
			AddSubCategory(SanitarySubCategoryTypes.BaseCabinet, FrameworkStrings.BASE_CABINET, c => new SanitaryObjectType(801001, FrameworkStrings.BASE_CABINET, c, MountingTypes.Floor));
			AddSubCategory(SanitarySubCategoryTypes.TallCabinet, FrameworkStrings.TALL_CABINET, c => new SanitaryObjectType(802001, FrameworkStrings.TALL_CABINET, c, MountingTypes.Floor));
			AddSubCategory(SanitarySubCategoryTypes.WallCabinet, FrameworkStrings.WALL_CABINET, c => new SanitaryObjectType(803001, FrameworkStrings.WALL_CABINET, c, MountingTypes.Wall));
			AddSubCategory(SanitarySubCategoryTypes.WorktopTopCabinet, FrameworkStrings.WORKTOP_TOP_CABINET, c => new SanitaryObjectType(804001, FrameworkStrings.WORKTOP_TOP_CABINET, c, MountingTypes.Wall));
			AddSubCategory(SanitarySubCategoryTypes.RecessElements, FrameworkStrings.RECESS_ELEMENTS, c => new SanitaryObjectType(805001, FrameworkStrings.RECESS_ELEMENTS, c, MountingTypes.Wall));
			// Mounting type is set per object type, not per subcategory, and kitchen entries use
			// Floor, Wall, BUILT, OWN and FreeStanding.
			AddSubCategory(SanitarySubCategoryTypes.Highboard, FrameworkStrings.HIGHBOARD, c => new SanitaryObjectType(806001, FrameworkStrings.HIGHBOARD, c, MountingTypes.BUILT));
			AddSubCategory(SanitarySubCategoryTypes.RecessCabinet, FrameworkStrings.RECESS_CABINET, c => new SanitaryObjectType(807001, FrameworkStrings.RECESS_CABINET, c, MountingTypes.BUILT));
			AddSubCategory(SanitarySubCategoryTypes.SolitaireFurniture, FrameworkStrings.SOLITAIRE_FURNITURE, c => new SanitaryObjectType(808001, FrameworkStrings.SOLITAIRE_FURNITURE, c, MountingTypes.BUILT));
			AddSubCategory(SanitarySubCategoryTypes.FrontElement, FrameworkStrings.FRONT_ELEMENT, c => new SanitaryObjectType(809001, FrameworkStrings.FRONT_ELEMENT, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.ModuleElement, FrameworkStrings.MODULE_ELEMENT, c => new SanitaryObjectType(810001, FrameworkStrings.MODULE_ELEMENT, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.CorniceProfile, FrameworkStrings.CORNICE_PROFILE, c => new SanitaryObjectType(811001, FrameworkStrings.CORNICE_PROFILE, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.LightPelmet, FrameworkStrings.LIGHT_PELMET, c => new SanitaryObjectType(812001, FrameworkStrings.LIGHT_PELMET, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.CeilingFiller, FrameworkStrings.CEILING_FILLER, c => new SanitaryObjectType(813001, FrameworkStrings.CEILING_FILLER, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.PlinthBlind, FrameworkStrings.PLINTH_BLIND, c => new SanitaryObjectType(814001, FrameworkStrings.PLINTH_BLIND, c, MountingTypes.Floor));
			AddSubCategory(SanitarySubCategoryTypes.PlinthBoard, FrameworkStrings.PLINTH_BOARD, c => new SanitaryObjectType(815001, FrameworkStrings.PLINTH_BOARD, c, MountingTypes.Floor));
			AddSubCategory(SanitarySubCategoryTypes.Worktop, FrameworkStrings.WORKTOP, c => new SanitaryObjectType(817001, FrameworkStrings.WORKTOP, c, MountingTypes.Wall));
			AddSubCategory(SanitarySubCategoryTypes.WorktopUpstandProfile, FrameworkStrings.WORKTOP_UPSTAND_PROFILE, c => new SanitaryObjectType(818001, FrameworkStrings.WORKTOP_UPSTAND_PROFILE, c, MountingTypes.Wall));
			AddSubCategory(SanitarySubCategoryTypes.CoverShelf, FrameworkStrings.COVER_SHELF, c => new SanitaryObjectType(819001, FrameworkStrings.COVER_SHELF, c, MountingTypes.Wall));
			AddSubCategory(SanitarySubCategoryTypes.GalleryShelfCanopy, FrameworkStrings.GALLERY_SHELF_CANOPY, c => new SanitaryObjectType(820001, FrameworkStrings.GALLERY_SHELF_CANOPY, c, MountingTypes.FreeStanding));
			AddSubCategory(SanitarySubCategoryTypes.GalleryShelfOverShelf, FrameworkStrings.GALLERY_SHELF_OVERSHELF, c => new SanitaryObjectType(821001, FrameworkStrings.GALLERY_SHELF_OVERSHELF, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.ConstructionShelf, FrameworkStrings.CONSTRUCTION_SHELF, c => new SanitaryObjectType(822001, FrameworkStrings.CONSTRUCTION_SHELF, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.Chimney, FrameworkStrings.CHIMNEY, c => new SanitaryObjectType(824001, FrameworkStrings.CHIMNEY, c, MountingTypes.BUILT));
			// This is the only subcategory with more than one type: ten types, 826001 through
			// 826010. The first one reuses the subcategory name, and the rest are specific
			// appliances, all mounted as OWN.
			AddSubCategory(SanitarySubCategoryTypes.ElectricalAppliance, FrameworkStrings.ELECTRICAL_APPLIANCE,
				c => new SanitaryObjectType(826001, FrameworkStrings.ELECTRICAL_APPLIANCE,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826002,FrameworkStrings.OVEN,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826003,FrameworkStrings.HOB,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826004,FrameworkStrings.FOR_EXTRACTOR_HOOD,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826005,FrameworkStrings.MICROWAVE,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826006,FrameworkStrings.DISHWASHER,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826007,FrameworkStrings.FRIDGE,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826008,FrameworkStrings.FREEZER,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826009,FrameworkStrings.FRIDGE_FREEZER_COMBINATION,c,MountingTypes.OWN),
				c => new SanitaryObjectType(826010,FrameworkStrings.OVEN_MICROWAVE_COMBINATION,c,MountingTypes.OWN));
			// The rest of the calls go back to one type per subcategory, named after the
			// subcategory, with index 001.
			AddSubCategory(SanitarySubCategoryTypes.GasAppliance, FrameworkStrings.GAS_APPLIANCE, c => new SanitaryObjectType(827001, FrameworkStrings.GAS_APPLIANCE, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.SmallAppliance, FrameworkStrings.SMALL_APPLIANCE, c => new SanitaryObjectType(828001, FrameworkStrings.SMALL_APPLIANCE,c,MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.Sink, FrameworkStrings.SINK, c => new SanitaryObjectType(829001, FrameworkStrings.SINK, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.Fitting, FrameworkStrings.FITTING, c => new SanitaryObjectType(830001, FrameworkStrings.FITTING, c, MountingTypes.OWN));
			// Lighting is mounted as Floor, the same as the base cabinet and plinth entries.
			AddSubCategory(SanitarySubCategoryTypes.Lighting, FrameworkStrings.LIGHTING, c => new SanitaryObjectType(835001, FrameworkStrings.LIGHTING, c, MountingTypes.Floor));
			AddSubCategory(SanitarySubCategoryTypes.GeneralAccesories, FrameworkStrings.GENERAL_ACCESSORIES, c => new SanitaryObjectType(837001, FrameworkStrings.GENERAL_ACCESSORIES, c, MountingTypes.OWN));
			AddSubCategory(SanitarySubCategoryTypes.Miscellaneous, FrameworkStrings.MISCELLANAEOUS, c => new SanitaryObjectType(838001, FrameworkStrings.MISCELLANAEOUS, c, MountingTypes.FreeStanding));
			AddSubCategory(SanitarySubCategoryTypes.Block, FrameworkStrings.BLOCK, c => new SanitaryObjectType(841001, FrameworkStrings.BLOCK, c, MountingTypes.OWN));
			// This is the last call, so AdditionalEquipment is the final subcategory in the
			// category's list.
			AddSubCategory(SanitarySubCategoryTypes.AdditionalEquipment, FrameworkStrings.ADDITIONA_EQUPMENT, c => new SanitaryObjectType(842001, FrameworkStrings.ADDITIONA_EQUPMENT, c, MountingTypes.FreeStanding));

			// The returned category already holds every subcategory through the wrapper created
			// when it was constructed.
			return category;
		}
	}
}
