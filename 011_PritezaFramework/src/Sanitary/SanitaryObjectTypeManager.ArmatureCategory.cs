/*
 * Builds the armature sanitary category as a three-level tree: one SanitaryCategory at the root,
 * six SanitarySubCategory nodes below it, and SanitaryObjectType leaves under those. Each leaf
 * holds a numeric code, a display string, its parent subcategory and a mounting type. Every parent
 * is created before its children and is given a read-only view of a list that is filled
 * afterwards. This lets each child take its parent as a constructor argument while the parent
 * still sees every child. The shared local sanitarySubCategory carries the current parent from
 * each subcategory block into the object types added after it, and every subcategory uses
 * SizeFormats.DN.
 */
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Sanitary
{
	public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
	{
		/// <summary>
		/// Each call builds a new, separate object graph, and nothing is cached here. The category
		/// object exists from the start, but its tree is only complete when the method returns,
		/// because the lists behind its views are filled in step by step below.
		/// </summary>
		private static SanitaryCategory CreateArmatureCategory()
		{
			List<SanitarySubCategory> subCategories = new List<SanitarySubCategory>();
			// The category receives a read-only view of subCategories before any subcategory exists.
			// AsReadOnly wraps the list and does not copy it, so subcategories added later still
			// appear through the category.
			SanitaryCategory sanitaryCategory = new SanitaryCategory(SanitaryCategoryTypes.Armature, FrameworkStrings.ARMATURE, subCategories.AsReadOnly());
			// Holds the subcategory that was just added, so each SanitaryObjectType can refer back
			// to its parent. It is reassigned after every subCategories.Add of a subcategory.
			SanitarySubCategory sanitarySubCategory = null;
			// The list for bath object types is created before its subcategory, because the
			// subcategory constructor below needs its read-only view.
			List<SanitaryObjectType> bathTypes = new List<SanitaryObjectType>();
			// The same live-view pattern applies one level down. bathTypes is handed over empty and
			// filled afterwards, so the items must go into this same list instance and not a
			// replacement.
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ArmatureBath, FrameworkStrings.ARMATURE_BATH, sanitaryCategory, bathTypes.AsReadOnly(), SizeFormats.DN));
			// This reads the subcategory back from the end of subCategories rather than keeping the
			// constructor result, so the Add above must come before this line.
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// Bath codes read as a leading 1, then 01 for the bath subcategory, then a three-digit
			// running number, from 101001 to 101015. A new bath entry would take 101016. Nothing
			// in this method checks codes for duplicates, so the number passed here is the only
			// thing that sets it.
			bathTypes.Add(new SanitaryObjectType(101001u, FrameworkStrings.BATH_SHOWER_MIXER_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101002u, FrameworkStrings.BATH_BLENDER_BURIED_WIRING, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101003u, FrameworkStrings.BATH_BLENDERS_ROUND_FLUSH_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101004u, FrameworkStrings.HAND_SHOWER_SHOWER_BATH, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101005u, FrameworkStrings.SHOWER_BATH_SWITCH, sanitarySubCategory, MountingTypes.Surface));
			bathTypes.Add(new SanitaryObjectType(101006u, FrameworkStrings.THERMOSTATIC_MIXER_SURFACE_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101007u, FrameworkStrings.THERMOSTATIC_MIXER_CONCEALED_BATH_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101008u, FrameworkStrings.VALVE_SHOWER_BATH_FLUSH_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101009u, FrameworkStrings.BATH_MIXER_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			bathTypes.Add(new SanitaryObjectType(101010u, FrameworkStrings.MIXER_FOR_BATH, sanitarySubCategory, MountingTypes.Bath));
			bathTypes.Add(new SanitaryObjectType(101011u, FrameworkStrings.BATH_FILLER, sanitarySubCategory, MountingTypes.Bath));
			bathTypes.Add(new SanitaryObjectType(101012u, FrameworkStrings.BATH_FILTER_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			// The last three bath entries use MountingTypes.FreeStanding, while the others use WALL,
			// SURFACE or BATH.
			bathTypes.Add(new SanitaryObjectType(101013u, FrameworkStrings.BATH_ARMATURE_FREE_STANDING, sanitarySubCategory, MountingTypes.FreeStanding));
			bathTypes.Add(new SanitaryObjectType(101014u, FrameworkStrings.BATH_4_HOLES, sanitarySubCategory, MountingTypes.FreeStanding));
			bathTypes.Add(new SanitaryObjectType(101015u, FrameworkStrings.BATH_3_HOLES, sanitarySubCategory, MountingTypes.FreeStanding));
			// Every later subcategory repeats the same three steps in this order: create the empty
			// list, add the subcategory that wraps its view, then read that subcategory back into
			// sanitarySubCategory. Adding types before the read-back would attach them to the
			// previous subcategory while they sit in the new list.
			List<SanitaryObjectType> bidetTypes = new List<SanitaryObjectType>();
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ArmatureBidet, FrameworkStrings.ARMATURE_BIDET, sanitaryCategory, bidetTypes.AsReadOnly(), SizeFormats.DN));
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// Bidet codes use 02 in the middle digits, running from 102001 to 102006. All six
			// bidet entries use MountingTypes.Bidet.
			bidetTypes.Add(new SanitaryObjectType(102001u, FrameworkStrings.MONOBLOC_BIDET_MIXER, sanitarySubCategory, MountingTypes.Bidet));
			bidetTypes.Add(new SanitaryObjectType(102002u, FrameworkStrings.BIDET_TAP, sanitarySubCategory, MountingTypes.Bidet));
			bidetTypes.Add(new SanitaryObjectType(102003u, FrameworkStrings.THERMOSTATIC_MIXER_FOR_BIDET, sanitarySubCategory, MountingTypes.Bidet));
			bidetTypes.Add(new SanitaryObjectType(102004u, FrameworkStrings.BIDET_3_HOLE, sanitarySubCategory, MountingTypes.Bidet));
			bidetTypes.Add(new SanitaryObjectType(102005u, FrameworkStrings.BIDET_FILLER, sanitarySubCategory, MountingTypes.Bidet));
			bidetTypes.Add(new SanitaryObjectType(102006u, FrameworkStrings.BIDET_SPRAY, sanitarySubCategory, MountingTypes.Bidet));
			// Shower object types follow the same pattern: create the list first, then the
			// subcategory, then the read-back.
			List<SanitaryObjectType> showerTypes = new List<SanitaryObjectType>();
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ArmatureShower, FrameworkStrings.ARMATURE_SHOWER, sanitaryCategory, showerTypes.AsReadOnly(), SizeFormats.DN));
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// Shower codes use 03 in the middle digits, so they start at 103001.
			showerTypes.Add(new SanitaryObjectType(103001u, FrameworkStrings.HOLDER_FOR_OLD_FASHIONED_SHOWERS, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103002u, FrameworkStrings.SHOWER_THRUST_BATH_SHOWER, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103003u, FrameworkStrings.TWO_HANDLE_SHOWER_FAUCET_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103004u, FrameworkStrings.SHOWER_BLENDER_OPEN_WIRING, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103005u, FrameworkStrings.SHOWER_BLENDER__CONCEALED_INSTALLATION, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103006u, FrameworkStrings.SHOWER_BLENDER_ROUND_FLUSH_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103007u, FrameworkStrings.SHOWER_HEAD_SHOWER_BATH, sanitarySubCategory, MountingTypes.Surface));
			showerTypes.Add(new SanitaryObjectType(103008u, FrameworkStrings.ADJUSTABLE_SHOWER_BODY_SPRAY, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103009u, FrameworkStrings.SURFACE_MOUNTED_THERMOSTATIC_MIXER_SHOWER, sanitarySubCategory, MountingTypes.Wall));
			// The numbering jumps from 103009 to 103011 here. As a result, the last three digits
			// of a shower code no longer match its position in showerTypes: this entry sits at
			// index 9 but carries code 103011.
			showerTypes.Add(new SanitaryObjectType(103011u, FrameworkStrings.THERMOSTATIC_MIXER_SHOWER_FLUSH_MOUNTING, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103012u, FrameworkStrings.WALL_HOLDER_FOR_SHOWER_SHOWER_BATH, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103013u, FrameworkStrings.ARMATURE_SHOWER_SET, sanitarySubCategory, MountingTypes.Surface));
			showerTypes.Add(new SanitaryObjectType(103014u, FrameworkStrings.SHOWER_ARMATURE_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103015u, FrameworkStrings.HAND_SHOWER, sanitarySubCategory, MountingTypes.Wall));
			showerTypes.Add(new SanitaryObjectType(103016u, FrameworkStrings.FREE_STANDING_SHOWER, sanitarySubCategory, MountingTypes.FreeStanding));
			// This last shower entry is the only type in the whole category with
			// MountingTypes.BAR.
			showerTypes.Add(new SanitaryObjectType(103017u, FrameworkStrings.SHOWER_HEAD_ARM, sanitarySubCategory, MountingTypes.BAR));
			List<SanitaryObjectType> washbasinTypes = new List<SanitaryObjectType>();
			// Washbasin armatures form the fourth subcategory added to subCategories, after bath,
			// bidet and shower.
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ArmatureWashBasin, FrameworkStrings.ARMATURE_WASHBASIN, sanitaryCategory, washbasinTypes.AsReadOnly(), SizeFormats.DN));
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// Washbasin codes use 04 in the middle digits and run from 104001 to 104014 without
			// gaps. Mounting types vary within the subcategory: WashBasin, Surface, Wall and Bidet
			// all appear.
			washbasinTypes.Add(new SanitaryObjectType(104001u, FrameworkStrings.THREE_HOLE_WASHBASIN_FAUCET_THREE_HOLE_MOUNTING, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104002u, FrameworkStrings.CORNER_TAPS, sanitarySubCategory, MountingTypes.Surface));
			washbasinTypes.Add(new SanitaryObjectType(104003u, FrameworkStrings.SINGLE_HOLE_BASIN_MIXER, sanitarySubCategory, MountingTypes.WashBasin));
			// An electronic bidet tap appears in the washbasin subcategory with
			// MountingTypes.Bidet. The subcategory decides the code range (1040xx), and the
			// mounting type does not.
			washbasinTypes.Add(new SanitaryObjectType(104004u, FrameworkStrings.ELECTRONIC_BIDET_TAP, sanitarySubCategory, MountingTypes.Bidet));
			washbasinTypes.Add(new SanitaryObjectType(104005u, FrameworkStrings.SIPHON_BASIN_BIDET, sanitarySubCategory, MountingTypes.Surface));
			washbasinTypes.Add(new SanitaryObjectType(104006u, FrameworkStrings.STANDVENTIL_HIGH_SPOUT, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104007u, FrameworkStrings.PILLAR_TAP_FIXED, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104008u, FrameworkStrings.THERMOSTATIC_MIXER_BASIN, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104009u, FrameworkStrings.TWO_HANDLE_TAP_WITH_ADJUSTABLE_OUTFLOW, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104010u, FrameworkStrings.TWO_HANDLE_TAP_FOR_WASHBASIN, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104011u, FrameworkStrings.ARMATURE_WASHBASIN_WALL_MOUNTED, sanitarySubCategory, MountingTypes.Wall));
			washbasinTypes.Add(new SanitaryObjectType(104012u, FrameworkStrings.ELECTRONIC_ARMATURE, sanitarySubCategory, MountingTypes.WashBasin));
			washbasinTypes.Add(new SanitaryObjectType(104013u, FrameworkStrings.WALL_MOUNTED_CONCEILING, sanitarySubCategory, MountingTypes.Wall));
			washbasinTypes.Add(new SanitaryObjectType(104014u, FrameworkStrings.WALL_MOUNTED_TERMOSTATIC_MIXER, sanitarySubCategory, MountingTypes.Wall));
			List<SanitaryObjectType> waterConnectionTypes = new List<SanitaryObjectType>();
			// The water connections subcategory takes its display name from
			// FrameworkStrings.WATER_CONNECTIONS. Its first object type below reuses that same
			// string.
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.WaterConnections, FrameworkStrings.WATER_CONNECTIONS, sanitaryCategory, waterConnectionTypes.AsReadOnly(), SizeFormats.DN));
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// This first entry shares its display string with its own subcategory, so the two show
			// the same text and differ only in code and type.
			waterConnectionTypes.Add(new SanitaryObjectType(105001u, FrameworkStrings.WATER_CONNECTIONS, sanitarySubCategory, MountingTypes.Floor));
			// All seven water connection entries, 105001 to 105007, use MountingTypes.Floor. The
			// code's middle digits, 05, give the subcategory.
			waterConnectionTypes.Add(new SanitaryObjectType(105002u, FrameworkStrings.WATER_COLD, sanitarySubCategory, MountingTypes.Floor));
			waterConnectionTypes.Add(new SanitaryObjectType(105003u, FrameworkStrings.WATER_WARM, sanitarySubCategory, MountingTypes.Floor));
			waterConnectionTypes.Add(new SanitaryObjectType(105004u, FrameworkStrings.WATER_OUT, sanitarySubCategory, MountingTypes.Floor));
			waterConnectionTypes.Add(new SanitaryObjectType(105005u, FrameworkStrings.WATER_MIX, sanitarySubCategory, MountingTypes.Floor));
			waterConnectionTypes.Add(new SanitaryObjectType(105006u, FrameworkStrings.WC_WATER_OUT, sanitarySubCategory, MountingTypes.Floor));
			waterConnectionTypes.Add(new SanitaryObjectType(105007u, FrameworkStrings.WC_WATER_IN, sanitarySubCategory, MountingTypes.Floor));
			List<SanitaryObjectType> unknownArmatureTypes = new List<SanitaryObjectType>();
			// The unknown-armature subcategory is added last and still uses SizeFormats.DN, like
			// the five subcategories before it.
			subCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.UnknownArmature, FrameworkStrings.UNKNOWN_ARMATURE, sanitaryCategory, unknownArmatureTypes.AsReadOnly(), SizeFormats.DN));
			sanitarySubCategory = subCategories[subCategories.Count - 1];
			// 100000 sits below every other code and does not follow the 1SSNNN pattern. It is the
			// only type with MountingTypes.Unknown.
			unknownArmatureTypes.Add(new SanitaryObjectType(100000u, FrameworkStrings.ARMATURE_DEFAULT, sanitarySubCategory, MountingTypes.Unknown));
			// The root is returned with all six subcategories reachable through its read-only
			// view. In order they hold 15, 6, 16, 14, 7 and 1 object types, which makes 59 in all.
			return sanitaryCategory;
		}
	}
}
