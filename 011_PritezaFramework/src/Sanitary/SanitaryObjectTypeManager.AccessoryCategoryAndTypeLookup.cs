/*
 * Builds the fixed accessory catalogue as a tree of one category, its subcategories and their
 * numbered object types, and works out which catalogue type a placed sanitary object has. The
 * lookup goes through the class's ID maps. IDM objects are first translated to sanitary IDs.
 * Drametro objects use an override ID or their native ID. Every other object uses its own type ID,
 * and an ID lookup that finds nothing returns the shared UnknownType. Unmatched Drametro IDs also
 * leave a named placeholder in loadedTypesByID, and the remaining methods build image paths from
 * descriptions and read the subcategory of a resolved type.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace Priteza.Framework.Sanitary
{
	public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
	{
		/// <summary>
		/// Returns a newly built Accessory tree on each call and touches no instance state. Each
		/// subcategory and each object type gets a back reference to its parent, so a parent is
		/// always constructed before its children. Its child list is passed in as a read-only view
		/// that is filled afterwards. List.AsReadOnly wraps the list rather than copying it, so
		/// items added later are visible through the view.
		/// </summary>
		private static SanitaryCategory CreateAccessoryCategory()
		{
			var typeList = new List<SanitarySubCategory>();
			// The category is created with an empty view of typeList, because every subcategory
			// below needs the category as its parent.
			SanitaryCategory category = new SanitaryCategory(SanitaryCategoryTypes.Accessory, FrameworkStrings.ACCESSORY, typeList.AsReadOnly());
			// This variable is reused by every region and reassigned before any use, so each type
			// is parented to the subcategory of its own region.
			SanitarySubCategory subCategory = null;
			{
				#region AshTray
				{
					// Each region creates its own list. The subcategory receives a view of that
					// list while it is still empty, and the types are added after the subcategory
					// exists, since they must reference it.
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();

					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.AshTray, FrameworkStrings.ASH_TRAY, category, types.AsReadOnly(), SizeFormats.SSSection));
					// Reads back the element just appended, which is the new subcategory, so the
					// types below can name it as their parent.
					subCategory = typeList[typeList.Count - 1];

					// The numeric IDs here fall into a block per subcategory, for example 2001 for
					// the ash tray, 3001 and 3002 for bath handles, and 4001 and 4002 for glass
					// holders.
					types.Add(new SanitaryObjectType(2001u, FrameworkStrings.ASH_TRAY_WITH_CIGAR, subCategory, MountingTypes.CornerMount));
				}
				#endregion

				#region BathHandle
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.BathHandle, FrameworkStrings.BATH_HANDLE, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(3001u, FrameworkStrings.BATH_HANDLE, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(3002u, FrameworkStrings.BATH_HANDLE_DIAGONAL, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region GlassHolder
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.GlassHolder, FrameworkStrings.GLASS_HOLDER, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(4001u, FrameworkStrings.GLASS_HOLDERS_FOR_A_GLASS, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(4002u, FrameworkStrings.GLASS_HOLDERS_FOR_TWO_GLASSES, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region GlassAndCup
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.GlassAndCup, FrameworkStrings.GLASS_AND_CUP, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(4501u, FrameworkStrings.GLASS, subCategory, MountingTypes.CornerMount));
					types.Add(new SanitaryObjectType(4502u, FrameworkStrings.CUP, subCategory, MountingTypes.CornerMount));
				}
				#endregion

				#region Hook
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					// This region registers the TowelHook subcategory type under the HOOK text,
					// and its IDs begin at 5003.
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.TowelHook, FrameworkStrings.HOOK, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(5003u, FrameworkStrings.BATHROBE_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(5004u, FrameworkStrings.TOWEL_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(5005u, FrameworkStrings.BATH_TOWEL_HOOK_HOLDER, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region Accessories
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					// This catch-all accessory subcategory holds the default type 1000. It is a
					// different subcategory from the Unknown one that GetOrCreateUnknownType
					// attaches its placeholders to.
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.UnknownAccessory, FrameworkStrings.UNKNOWN_ACCESSORY, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(1000u, FrameworkStrings.ACCESSORIES_DEFAULT, subCategory, MountingTypes.CornerMount));
				}
				#endregion

				#region SoapDispenser
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.SoapDispencer, FrameworkStrings.SOAP_DISPENCER, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(7001u, FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region SoapHolder
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.SoapDish, FrameworkStrings.SOAP_HOLDER, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(8001u, FrameworkStrings.SOAP_HOLDER, subCategory, MountingTypes.Wall));
					// This is the only type in the category mounted with CornerMountWithNiche.
					types.Add(new SanitaryObjectType(8002u, FrameworkStrings.SOAP_DISH_CORNER_MOUNTED, subCategory, MountingTypes.CornerMountWithNiche));
					types.Add(new SanitaryObjectType(8003u, FrameworkStrings.SOAP_DISH_SHOWER_BATH, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(8004u, FrameworkStrings.SOAP_HOLDER_STANDING, subCategory, MountingTypes.CornerMount));
					types.Add(new SanitaryObjectType(8005u, FrameworkStrings.SOAP_HOLDER_WITH_MAGNET, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region Sponges
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();

					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Sponges, FrameworkStrings.SPONGES, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					// The Sponges subcategory holds 9002, while 9001 and 9003 belong to
					// SpongeHolder below, so one ID block can be split across subcategories.
					types.Add(new SanitaryObjectType(9002u, FrameworkStrings.SPONGE, subCategory, MountingTypes.CornerMount));
				}
				#endregion

				#region SpongeHoldersBathType
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();

					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.SpongeHolder, FrameworkStrings.SPONGE_HOLDERS, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(9001u, FrameworkStrings.SPONGE_HOLDER, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(9003u, FrameworkStrings.CORNER_SPONGE_HOLDER, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region ToiletBrush
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ToiletBrush, FrameworkStrings.TOILET_BRUSH, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(10001u, FrameworkStrings.WC_BRUSH_FLOOR_STANDING, subCategory, MountingTypes.Floor));
					types.Add(new SanitaryObjectType(10002u, FrameworkStrings.WC_BRUSH_WALL_MOUNTED, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region ToiletPaperHolder
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.ToilerPaperHolder, FrameworkStrings.TOILET_PAPER_HOLDER, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(11002u, FrameworkStrings.HOLDER_FOR_TOILET_PAPER, subCategory, MountingTypes.Wall));
					// FloorFixing and Floor are separate mounting values. These paper holders use
					// FloorFixing, while the towel baskets use Floor.
					types.Add(new SanitaryObjectType(11003u, FrameworkStrings.VESSEL_FOR_TOILET_PAPER, subCategory, MountingTypes.FloorFixing));
					types.Add(new SanitaryObjectType(11004u, FrameworkStrings.RESERVE_PAPER_HOLDER, subCategory, MountingTypes.FloorFixing));
				}
				#endregion

				#region TowelBasket
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Baskets, FrameworkStrings.TOWEL_BASKET, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(12001u, FrameworkStrings.GUEST_TOWEL_BASKET, subCategory, MountingTypes.Floor));
					types.Add(new SanitaryObjectType(12002u, FrameworkStrings.TOWEL_BASKET_WIRE_MODEL, subCategory, MountingTypes.Floor));
					types.Add(new SanitaryObjectType(12003u, FrameworkStrings.LAUNDRY_BASKET, subCategory, MountingTypes.Floor));
				}
				#endregion

				#region BathTowel
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.TowelHolder, FrameworkStrings.TOWEL_HOLDER, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(13001u, FrameworkStrings.TOWEL_HOLDER, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13002u, FrameworkStrings.SIMPLE_TOWEL_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13003u, FrameworkStrings.DOUBLE_TOWEL_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13004u, FrameworkStrings.EXPANDING_SIMPLE_TOWEL_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13005u, FrameworkStrings.EXPANDING_DOUBLE_TOWEL_HOOK, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13006u, FrameworkStrings.TOWEL_RING, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13007u, FrameworkStrings.GUEST_TOWEL_HOLDER, subCategory, MountingTypes.FloorFixing));
					types.Add(new SanitaryObjectType(13008u, FrameworkStrings.TOWEL_HOLDER_WALL, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13009u, FrameworkStrings.TOWEL_HOLDER_BATH, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13010u, FrameworkStrings.FREE_STANDING_TOWEL_HOLDER, subCategory, MountingTypes.Floor));
					types.Add(new SanitaryObjectType(13011u, FrameworkStrings.DOUBLE_TOWEL_HOLDER, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(13012u, FrameworkStrings.SQUARE_TOWEL_RING, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region Glass
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.GlassShelf, FrameworkStrings.GLASS_SHELF, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(14001u, FrameworkStrings.GLASS_PANEL, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14002u, FrameworkStrings.GLASS_SHELF, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14003u, FrameworkStrings.GLASS_BLOCK, subCategory, MountingTypes.Wall));
				}
				#endregion

				#region Niches
				{
					List<SanitaryObjectType> types = new List<SanitaryObjectType>();
					typeList.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Niches, FrameworkStrings.NICHES, category, types.AsReadOnly(), SizeFormats.SSSection));
					subCategory = typeList[typeList.Count - 1];

					types.Add(new SanitaryObjectType(14501u, FrameworkStrings.FRAMELESS_WALL_NICHES, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14502u, FrameworkStrings.FRAMED_WALL_NICHES, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14503u, FrameworkStrings.WALL_NICHES_WITH_TILEABLE_DOOR, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14504u, FrameworkStrings.WALL_NICHES_FOR_TOILET_BRUSH, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14505u, FrameworkStrings.WALL_NICHES_FOR_TOILET_PAPER, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14506u, FrameworkStrings.WALL_NICHES_WITH_TOILET_WASTE_BIN, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14507u, FrameworkStrings.COMBINED_WALL_NICHES, subCategory, MountingTypes.Wall));
					types.Add(new SanitaryObjectType(14508u, FrameworkStrings.WALL_NICHES_WITH_MIRROR, subCategory, MountingTypes.Wall));
					// The inspection hatch is the only type in this category mounted with
					// FloorNiche.
					types.Add(new SanitaryObjectType(14509u, FrameworkStrings.INSPECTION_HATCH, subCategory, MountingTypes.FloorNiche));
				}
				#endregion

			}
			// All subcategories and types are in place by now, and the caller sees them through
			// the read-only views handed out earlier.
			return category; 
		}

		/// <summary>
		/// Resolves the type of a placed object from whichever catalogue it came from. The branches
		/// are tried in order, and the IDM check tests the runtime type rather than DatabaseType,
		/// so an IDM object is always handled by the first branch. Every branch except the DrametroProD
		/// one finishes in GetObjectType(uint), which returns UnknownType when an ID has no match.
		/// </summary>
		public SanitaryObjectType GetObjectType(ISanitary sanitaryObject)
		{
			// The runtime type is checked before DatabaseType, so an IDM object never reaches the
			// DatabaseType branches.
			if(sanitaryObject is IDMObjectData)
			{
				// BaseType is cast to uint to serve as the map key. A mapped ID goes through
				// GetObjectType(uint), so the 6001 remap applies to it too. An IDM ID that is not
				// in the map yields UnknownType without recording a placeholder.
				var idmTypeId = (uint)(sanitaryObject as IDMObjectData).IDMObject.BaseType;
				if(MapIDMTypeIDToSaniTypeID.ContainsKey(idmTypeId))
				{
					return GetObjectType(MapIDMTypeIDToSaniTypeID[idmTypeId]);
				}
				return UnknownType;
			}
			else if(sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Drametro)
			{
				// This branch relies on every object of the Drametro database type being a
				// DrametroObjectData, because the result is dereferenced on the next line.
				DrametroObjectData drametroObjectData = sanitaryObject as DrametroObjectData;
				SanitaryObjectType sot = null;
				var id = drametroObjectData.DrametroObject.GetOverridedSaniObjectTypeID();
				// An override that is missing or zero counts as no override, and the code falls
				// through to the native Drametro ID.
				if(id != null && id.Value != 0)
				{
					sot = GetObjectType(id.Value);
					if(sot == null)
						sot = GetOrCreateUnknownType(id.Value);															
				}
				else
				{
					// With no override, the native type ID of the Drametro object is used.
					var nativeId = drametroObjectData.DrametroObject.GetObjectTypeID();
					// When the native ID is not available yet, the required data is loaded once
					// and the ID is read again. If it is still missing, 0 is used, so the lookup
					// below always receives a value.
					if(nativeId == null)
					{
						drametroObjectData.LoadRequiredData();
						nativeId = drametroObjectData.DrametroObject.GetObjectTypeID();
						if(nativeId == null)
							nativeId = 0;
					}
					// Native IDs are resolved through the Drametro-specific lookup instead of
					// GetObjectType(uint), so the 6001 remap is not applied on this path.
					sot = GetObjectTypeByDrametroTypeID(nativeId.Value);
					if(sot == null)
					{
						// On a miss, a placeholder is recorded for the ID and the caller receives
						// the shared UnknownType.
						sot = GetOrCreateUnknownType(nativeId.Value);
					}					
				}
				return sot;
			}
			else if(sanitaryObject.DatabaseType == SanitaryDatabaseTypes.Sani)
			{
				// The object is assumed to be a SaniObjectData, and its stored ObjectTypeID is
				// resolved like any other sanitary ID.
				var sa = sanitaryObject as SaniObjectData;
				return GetObjectType(sa.SaniObject.ObjectTypeID);
			}
			else
			{
				// Every other database type supplies its own type ID through the ISanitary
				// interface.
				return GetObjectType(sanitaryObject.GetObjectTypeID());
			}
		}

		public SanitaryObjectType GetObjectType(uint sanitaryTypeID)
		{
			// The ID is normalised before the lookup, so a stored 6001 and a stored 304013 resolve
			// to the same entry.
			sanitaryTypeID = GetUniversalSaniTypeID(sanitaryTypeID);
			if(MapObjectTypes.ContainsKey(sanitaryTypeID))
				return MapObjectTypes[sanitaryTypeID];
			else
				return UnknownType;
		}
		/// <summary>
		/// Maps 6001 onto 304013 and returns every other ID unchanged. For example, 6001 becomes
		/// 304013 and 2001 stays 2001.
		/// </summary>
		private static uint GetUniversalSaniTypeID(uint typeID)
		{
			if(typeID == 6001)
				typeID = 304013;
			return typeID;
		}

		public string GetImageFileName(SanitaryCategory sanitaryCategory)
		{
			// The file name is the category's Description plus ".jpg", so a category described as
			// "X" maps to the data path followed by ObjectType\Images\Category\X.jpg. Changing a
			// description text changes which file is looked for.
			return System.IO.Path.Combine(Get.PritezaSettings.PritezaDataPath, "ObjectType\\Images\\Category\\", sanitaryCategory.Description + ".jpg");
		}

		public string GetImageFileName(SanitarySubCategory sanitarySubCategory)
		{
			// This uses the same pattern as the category overload but under the SubCategory
			// folder, keyed by the subcategory's Description.
			return System.IO.Path.Combine(Get.PritezaSettings.PritezaDataPath, "ObjectType\\Images\\SubCategory\\", sanitarySubCategory.Description + ".jpg");
		}

		public string GetImageFileName(SanitaryObjectType sanitaryObjectType)
		{
			// This uses the same pattern under the ObjectTypes folder, keyed by the object type's
			// Description.
			return System.IO.Path.Combine(Get.PritezaSettings.PritezaDataPath, "ObjectType\\Images\\ObjectTypes\\", sanitaryObjectType.Description + ".jpg");
		}

		/// <summary>
		/// Records a placeholder type for each unmatched ID in loadedTypesByID. The ContainsKey check is needed
		/// because Dictionary.Add throws on a duplicate key, and the same ID can be resolved many
		/// times. The placeholder is placed under the UnknownType default subcategory and uses
		/// MountingTypes.Unknown.
		/// </summary>
		private SanitaryObjectType GetOrCreateUnknownType(uint typeID)
		{
			if(!loadedTypesByID.ContainsKey(typeID))
			{
				// The placeholder's description is "Unknown type" followed directly by the ID with
				// no space, so ID 9999 gives "Unknown type9999".
				var unknown = new SanitaryObjectType(typeID, "Unknown type" + typeID, TypesBySubCategory[SanitarySubCategoryTypes.Unknown],MountingTypes.Unknown);
				loadedTypesByID.Add(typeID, unknown);
			}
			// The shared UnknownType is returned whether the placeholder was just created or
			// already existed. The placeholder itself is only reachable through loadedTypesByID.
			return UnknownType;
		}

		public SanitarySubCategoryTypes GetObjectSubcategory(ISanitary sanitary)
		{
			// A null result from the lookup is reported as the Unknown subcategory. Otherwise the
			// subcategory type of the resolved object type is returned.
			var so = GetObjectType(sanitary);
			if(so == null)
				return SanitarySubCategoryTypes.Unknown;
			return so.SubCategory.Type;
		}
	}
}
